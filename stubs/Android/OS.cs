// Stand-in for Android.OS of Mono.Android: Bundle, the build version, the external storage (a folder under the
// app's local data folder) and the main thread's Looper and Handler, which stubs/AndroidHost runs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        public string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value as string : null;
        }
    }

    public enum BuildVersionCodes
    {
        LollipopMr1 = 22,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The phone stand-in runs Android 10.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public static class Environment
    {
        public static bool IsExternalStorageEmulated => true;

        /// <summary>
        /// The app's local data folder, where the phone keeps all the app's files.
        /// </summary>
        internal static string DataFolder =>
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create);

        /// <summary>
        /// The phone's shared storage: the folder "sdcard" in the app's local data folder.
        /// </summary>
        [Obsolete("deprecated")]
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = Path.Combine(DataFolder, "sdcard");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }

    /// <summary>
    /// One thread's message queue. The phone host prepares the main looper on its main thread and runs Loop there;
    /// Handler posts run in due order, and awaits on that thread come back to it through its SynchronizationContext.
    /// </summary>
    public sealed class Looper
    {
        [ThreadStatic]
        static Looper current;

        readonly object gate = new object();
        readonly List<KeyValuePair<long, Action>> queue = new List<KeyValuePair<long, Action>>();
        readonly List<Action> idleHandlers = new List<Action>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        bool quitting;
        bool dispatching;
        bool idlePending;
        long ticks;

        Looper(Thread thread)
        {
            Thread = thread;
        }

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        /// <summary>
        /// For the host: counts every message and idle pass run, so it can tell whether anything ran meanwhile.
        /// </summary>
        public long Ticks
        {
            get { lock (gate) return ticks; }
        }

        public static Looper MyLooper()
        {
            return current;
        }

        public static void PrepareMainLooper()
        {
            current = new Looper(Thread.CurrentThread);
            MainLooper = current;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(current));
        }

        /// <summary>
        /// Runs the calling thread's queue until Quit.
        /// </summary>
        public static void Loop()
        {
            current.Run();
        }

        public void Quit()
        {
            lock (gate)
            {
                quitting = true;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// For the host: nothing runs, the idle handlers have seen the last message, and nothing is due within the horizon.
        /// </summary>
        public bool IsQuiet(TimeSpan horizon)
        {
            lock (gate)
            {
                return !dispatching && !idlePending
                    && (queue.Count == 0 || queue[0].Key > clock.ElapsedMilliseconds + (long)horizon.TotalMilliseconds);
            }
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (gate)
            {
                var due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis);
                var i = queue.Count;
                while (i > 0 && queue[i - 1].Key > due)
                {
                    i--;
                }
                queue.Insert(i, new KeyValuePair<long, Action>(due, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Like MessageQueue.IdleHandler: runs each time the queue has run dry after a message.
        /// </summary>
        internal void AddIdleHandler(Action handler)
        {
            lock (gate)
            {
                idleHandlers.Add(handler);
            }
        }

        internal void RemoveIdleHandler(Action handler)
        {
            lock (gate)
            {
                idleHandlers.Remove(handler);
            }
        }

        void Run()
        {
            while (true)
            {
                Action next = null;
                Action[] idle = null;
                lock (gate)
                {
                    while (true)
                    {
                        if (quitting)
                        {
                            return;
                        }
                        var now = clock.ElapsedMilliseconds;
                        if (queue.Count > 0 && queue[0].Key <= now)
                        {
                            next = queue[0].Value;
                            queue.RemoveAt(0);
                            break;
                        }
                        if (idlePending)
                        {
                            idlePending = false;
                            idle = idleHandlers.ToArray();
                            break;
                        }
                        Monitor.Wait(gate, queue.Count > 0 ? (int)Math.Min(int.MaxValue, queue[0].Key - now) : Timeout.Infinite);
                    }
                    dispatching = true;
                }
                try
                {
                    if (next != null)
                    {
                        next();
                    }
                    else
                    {
                        foreach (var handler in idle)
                        {
                            handler();
                        }
                    }
                }
                catch (Exception e)
                {
                    if (!AndroidEnvironment.Raise(e))
                    {
                        // Nothing handled it: the app crashes, as on the phone.
                        ExceptionDispatchInfo.Capture(e).Throw();
                    }
                }
                finally
                {
                    lock (gate)
                    {
                        dispatching = false;
                        idlePending |= next != null;
                        ticks++;
                    }
                }
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public Looper Looper => looper;

        public bool Post(Action action)
        {
            looper.Enqueue(action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(action, delayMillis);
            return true;
        }
    }

    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper looper;

        public LooperSynchronizationContext(Looper looper)
        {
            this.looper = looper;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            looper.Enqueue(() => d(state), 0);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == looper.Thread)
            {
                d(state);
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                looper.Enqueue(() =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0);
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
