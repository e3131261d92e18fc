// Stand-in for Xamarin.Essentials.Connectivity: network access from the machine's network interfaces,
// or none when the device file says "offline" (DeviceFile.cs). The gateway stand-in sits on this
// machine, so the loopback counts as a network. Android tells the app when access changes; here the
// device looks once a second while someone listens, and raises ConnectivityChanged to each listener on the
// thread (synchronization context) it subscribed on.
using System;
using System.Collections.Generic;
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
        static readonly List<KeyValuePair<EventHandler<ConnectivityChangedEventArgs>, SynchronizationContext>> listeners =
            new List<KeyValuePair<EventHandler<ConnectivityChangedEventArgs>, SynchronizationContext>>();
        static Timer timer;
        static NetworkAccess last;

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
                    if (listeners.Count == 0)
                    {
                        last = NetworkAccess;
                        timer = new Timer(_ => Look(), null, 1000, 1000);
                    }
                    listeners.Add(new KeyValuePair<EventHandler<ConnectivityChangedEventArgs>, SynchronizationContext>(value, SynchronizationContext.Current));
                }
            }
            remove
            {
                lock (sync)
                {
                    var i = listeners.FindLastIndex(l => l.Key == value);
                    if (i >= 0)
                    {
                        listeners.RemoveAt(i);
                    }
                    if (listeners.Count == 0)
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
            KeyValuePair<EventHandler<ConnectivityChangedEventArgs>, SynchronizationContext>[] handlers;
            lock (sync)
            {
                if (now == last || listeners.Count == 0)
                {
                    return;
                }
                last = now;
                handlers = listeners.ToArray();
            }
            var args = new ConnectivityChangedEventArgs(now);
            foreach (var handler in handlers)
            {
                if (handler.Value != null)
                {
                    handler.Value.Post(_ => handler.Key(null, args), null);
                }
                else
                {
                    handler.Key(null, args);
                }
            }
        }
    }
}
