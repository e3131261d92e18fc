// The phone stand-in's core, for the program and for in-process tests: it plays the system for the Android head
// (creates its Application and launcher activity and runs their lifecycle on a main thread with a Looper), waits
// until the app is idle, and stands in for the screen (Screen) and the user's touches (Do).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Threading;
using Android.App;
using Activity = Android.App.Activity;
using Android.OS;
using Android.Runtime;
using Rg.Plugins.Popup.Services;

namespace AndroidHost
{
    public sealed class Phone : IDisposable
    {
        static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(250);
        static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(60);

        readonly List<Exception> crashes = new List<Exception>();
        Thread mainThread;
        Looper looper;
        Activity activity;
        ScreenView last;
        bool asleep;

        Phone()
        {
        }

        /// <summary>
        /// True once the app has ended (back from its first page, the app quit itself, or Dispose).
        /// </summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Exceptions nothing in the app caught on its main thread; each was printed as a "[crash]" line.
        /// </summary>
        public IReadOnlyList<Exception> Crashes => crashes;

        /// <summary>
        /// Once the app is idle: what the screen shows, its elements numbered as the commands name them.
        /// </summary>
        public string Screen
        {
            get
            {
                var busy = !WaitIdle();
                CloseIfFinishing();
                if (IsClosed)
                {
                    return "(the app has closed)";
                }
                if (asleep)
                {
                    return "(the app is in the background)";
                }
                last = OnMain(() => ScreenView.Build(activity)) ?? last;
                return (busy ? "(still busy)\n" : "") + last?.Text;
            }
        }

        /// <summary>
        /// Launches the app as the phone's launcher does: the [Application] class (through the constructor the
        /// Android runtime uses), then the activity with MainLauncher = true, created, started and resumed.
        /// </summary>
        public static Phone Start()
        {
            var (applicationType, launcherType) = FindApp();
            // An installed app has its data folder before it first starts.
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create);
            var phone = new Phone();
            HttpWatch.Start();
            AndroidEnvironment.UnhandledExceptionRaiser += phone.OnCrash;
            using (var ready = new ManualResetEventSlim())
            {
                phone.mainThread = new Thread(() =>
                {
                    Looper.PrepareMainLooper();
                    phone.looper = Looper.MyLooper();
                    ready.Set();
                    Looper.Loop();
                }) { Name = "main", IsBackground = true };
                phone.mainThread.Start();
                ready.Wait();
            }
            phone.OnMain(() =>
            {
                var application = (Application)(applicationType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)?.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                    ?? Activator.CreateInstance(applicationType, true));
                application.OnCreate();
                phone.activity = (Activity)Activator.CreateInstance(launcherType, true);
                phone.activity.PerformCreate(application, null);
                phone.activity.PerformStart();
                phone.activity.PerformResume();
                return true;
            });
            return phone;
        }

        /// <summary>
        /// Runs one command: tap N, type N TEXT, pick N TEXT, back, tab N, answer TEXT, scan FILE, sleep, resume,
        /// quit. Returns the screen once the app is idle again, after a "(...)" line when the command could not
        /// be done as asked.
        /// </summary>
        public string Do(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var verb = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            string message = null;
            if (IsClosed)
            {
                return "(the app has closed)";
            }
            if (verb == "quit")
            {
                Dispose();
                return "(the app has closed)";
            }
            if (verb == "sleep" || verb == "resume")
            {
                message = verb == "sleep" ? Sleep() : Resume();
            }
            else if (asleep)
            {
                message = "(the app is in the background: resume it first)";
            }
            else
            {
                // The numbers are those of the screen the user last saw.
                if (last == null)
                {
                    _ = Screen;
                }
                var screen = last;
                message = OnMain(() => screen == null ? "(nothing on the screen)" : screen.Act(verb, rest));
            }
            var shown = Screen;
            return message == null ? shown : message + "\n" + shown;
        }

        /// <summary>
        /// The user leaves the app (home) and it is swiped away: paused, stopped and destroyed, then its main
        /// thread ends.
        /// </summary>
        public void Dispose()
        {
            if (!IsClosed)
            {
                if (!asleep)
                {
                    Sleep();
                    WaitIdle();
                }
                Close();
            }
        }

        string Sleep()
        {
            if (asleep)
            {
                return "(the app is already in the background)";
            }
            OnMain(() =>
            {
                activity.PerformPause();
                activity.PerformSaveInstanceState(new Bundle());
                activity.PerformStop();
                return true;
            });
            asleep = true;
            return null;
        }

        string Resume()
        {
            if (!asleep)
            {
                return "(the app is already in front)";
            }
            OnMain(() =>
            {
                activity.PerformRestart();
                activity.PerformStart();
                activity.PerformResume();
                return true;
            });
            asleep = false;
            return null;
        }

        void CloseIfFinishing()
        {
            if (!IsClosed && activity != null && activity.IsFinishing)
            {
                if (!asleep)
                {
                    Sleep();
                    WaitIdle();
                }
                Close();
            }
        }

        void Close()
        {
            OnMain(() =>
            {
                activity.PerformDestroy();
                return true;
            });
            WaitIdle();
            // The process ends with the app: nothing of its popups stays.
            OnMain(() =>
            {
                PopupNavigation.Instance.PopAllAsync();
                return true;
            });
            looper.Quit();
            mainThread.Join(TimeSpan.FromSeconds(10));
            AndroidEnvironment.UnhandledExceptionRaiser -= OnCrash;
            IsClosed = true;
        }

        /// <summary>
        /// Runs func on the main thread and waits for it; an exception thrown there is a crash of the app.
        /// </summary>
        T OnMain<T>(Func<T> func)
        {
            var result = default(T);
            using (var done = new ManualResetEventSlim())
            {
                new Handler(looper).Post(() =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception e)
                    {
                        OnCrash(this, new RaiseThrowableEventArgs(e));
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            return result;
        }

        void OnCrash(object sender, RaiseThrowableEventArgs e)
        {
            if (Thread.CurrentThread != mainThread)
            {
                return;
            }
            e.Handled = true;
            lock (crashes)
            {
                crashes.Add(e.Exception);
            }
            Console.WriteLine("[crash] " + e.Exception.GetType().FullName + ": " + e.Exception.Message);
            Console.Error.WriteLine(e.Exception);
        }

        /// <summary>
        /// Waits until the main thread has had nothing to do, nothing due and no HTTP request out, for the settle
        /// time. False when it was still busy after the longest wait.
        /// </summary>
        bool WaitIdle()
        {
            if (IsClosed)
            {
                return true;
            }
            var clock = Stopwatch.StartNew();
            var quietSince = TimeSpan.Zero;
            var lastTicks = -1L;
            while (clock.Elapsed < MaxWait)
            {
                var ticks = looper.Ticks;
                if (!looper.IsQuiet(Settle) || HttpWatch.InFlight > 0 || ticks != lastTicks)
                {
                    quietSince = clock.Elapsed;
                    lastTicks = ticks;
                }
                else if (clock.Elapsed - quietSince >= Settle)
                {
                    return true;
                }
                Thread.Sleep(10);
            }
            return false;
        }

        /// <summary>
        /// Finds, in the program's folder, the app's [Application] class and its activity with MainLauncher = true,
        /// as the manifest would name them.
        /// </summary>
        static (Type, Type) FindApp()
        {
            Type application = null;
            Type launcher = null;
            foreach (var path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                if (!ReferencesAndroid(path))
                {
                    continue;
                }
                var assembly = Assembly.Load(AssemblyName.GetAssemblyName(path));
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types)
                {
                    if (type.IsDefined(typeof(ApplicationAttribute), false))
                    {
                        application = type;
                    }
                    if (type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                    {
                        launcher = type;
                    }
                }
            }
            if (launcher == null)
            {
                throw new InvalidOperationException("No activity with MainLauncher = true beside the phone program.");
            }
            return (application ?? typeof(Application), launcher);
        }

        static bool ReferencesAndroid(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                using (var pe = new PEReader(stream))
                {
                    if (!pe.HasMetadata)
                    {
                        return false;
                    }
                    var metadata = pe.GetMetadataReader();
                    return metadata.IsAssembly && metadata.AssemblyReferences
                        .Any(handle => metadata.GetString(metadata.GetAssemblyReference(handle).Name) == "Mono.Android");
                }
            }
            catch (BadImageFormatException)
            {
                return false;
            }
        }
    }
}
