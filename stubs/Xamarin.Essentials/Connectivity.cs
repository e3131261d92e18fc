// Stand-in for Xamarin.Essentials.Connectivity: network access from the machine's network interfaces,
// or none when the device file says "offline" (DeviceFile.cs). The gateway stand-in sits on this
// machine, so the loopback counts as a network. Android tells the app when access changes; here the
// device looks once a second while someone listens, and raises ConnectivityChanged on the thread
// (synchronization context) that subscribed first.
using System;
using System.Net.NetworkInformation;
using System.Threading;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        static readonly object sync = new object();
        static EventHandler<ConnectivityChangedEventArgs> changed;
        static Timer timer;
        static NetworkAccess last;
        static SynchronizationContext context;

        public static NetworkAccess NetworkAccess
        {
            get
            {
                if (DeviceFile.Read("offline") != null)
                {
                    return NetworkAccess.None;
                }
                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.OperationalStatus == OperationalStatus.Up
                        || (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback && nic.OperationalStatus != OperationalStatus.Down))
                    {
                        return NetworkAccess.Internet;
                    }
                }
                return NetworkAccess.None;
            }
        }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                lock (sync)
                {
                    if (changed == null)
                    {
                        last = NetworkAccess;
                        context = SynchronizationContext.Current;
                        timer = new Timer(_ => Look(), null, 1000, 1000);
                    }
                    changed += value;
                }
            }
            remove
            {
                lock (sync)
                {
                    changed -= value;
                    if (changed == null)
                    {
                        timer?.Dispose();
                        timer = null;
                    }
                }
            }
        }

        static void Look()
        {
            var now = NetworkAccess;
            EventHandler<ConnectivityChangedEventArgs> handlers;
            lock (sync)
            {
                if (now == last || changed == null)
                {
                    return;
                }
                last = now;
                handlers = changed;
            }
            var args = new ConnectivityChangedEventArgs(now);
            if (context != null)
            {
                context.Post(_ => handlers(null, args), null);
            }
            else
            {
                handlers(null, args);
            }
        }
    }
}
