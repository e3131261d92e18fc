// Stand-in for Xamarin.Forms.Forms of Xamarin.Forms.Platform.Android: Init does the platform's part on the phone
// stand-in. It installs Device.PlatformServices (main-thread posts and timers on the main Looper, RuntimePlatform
// "Android"), the device info and the system resources, and registers the [assembly: Dependency, ExportRenderer,
// ExportCell, ExportEffect] attributes of the loaded assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init(Context activity, Bundle bundle)
        {
            Init(activity, bundle, Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// resourceAssembly names the app's Resource class for images; the stand-in draws none.
        /// </summary>
        public static void Init(Context activity, Bundle bundle, Assembly resourceAssembly)
        {
            if (Looper.MainLooper == null)
            {
                throw new InvalidOperationException("The phone's main looper is not running.");
            }
#pragma warning disable CS0618
            Context = activity;
#pragma warning restore CS0618
            Device.PlatformServices = new AndroidPlatformServices(activity);
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportCellAttribute) });
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target)
            : base(handler, target)
        {
        }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals)
            : base(handler, target, supportedVisuals)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportCellAttribute : HandlerAttribute
    {
        public ExportCellAttribute(Type handler, Type target)
            : base(handler, target)
        {
        }
    }

    sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly Context context;
        readonly Handler handler = new Handler(Looper.MainLooper);

        public AndroidPlatformServices(Context context)
        {
            this.context = context;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != Looper.MainLooper.Thread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            handler.Post(action);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            handler.PostDelayed(() =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
            }, (long)interval.TotalMilliseconds);
        }

        public Ticker CreateTicker()
        {
            return new AndroidTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Android's text sizes in sp.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new FolderStorage(Path.Combine(global::Android.OS.Environment.DataFolder, ".isolated"));
        }

        public void OpenUriAction(Uri uri)
        {
            var intent = new Intent(Intent.ActionView).SetData(global::Android.Net.Uri.Parse(uri.ToString()));
            context.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
        }

        public void QuitApplication()
        {
            (context as Activity)?.Finish();
        }

        /// <summary>
        /// Nothing is drawn: a native view asks for a line of the screen's width.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var width = double.IsInfinity(widthConstraint) ? AndroidDeviceInfo.Width : Math.Min(widthConstraint, AndroidDeviceInfo.Width);
            return new SizeRequest(new Size(width, Math.Min(heightConstraint, 48)));
        }
    }

    /// <summary>
    /// The phone has its animations turned off, so Forms finishes each animation at once.
    /// </summary>
    sealed class AndroidTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    sealed class AndroidDeviceInfo : DeviceInfo
    {
        internal const double Width = 360;
        internal const double Height = 640;
        const double Density = 3;

        public override Size PixelScreenSize => new Size(Width * Density, Height * Density);

        public override Size ScaledScreenSize => new Size(Width, Height);

        public override double ScalingFactor => Density;
    }

    sealed class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey, Device.Styles.CaptionStyleKey })
            {
                resources[key] = new Style(typeof(Label));
            }
            return resources;
        }
    }

    /// <summary>
    /// Keeps Application.Properties in a file of the app's data folder between runs.
    /// </summary>
    sealed class Deserializer : IDeserializer
    {
        static string Path => System.IO.Path.Combine(global::Android.OS.Environment.DataFolder, "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(Path))
            {
                return Task.FromResult<IDictionary<string, object>>(null);
            }
            using (var stream = File.OpenRead(Path))
            {
                return Task.FromResult((IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(Path))
            {
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
            }
            return Task.CompletedTask;
        }
    }

    sealed class FolderStorage : IIsolatedStorageFile
    {
        readonly string root;

        public FolderStorage(string root)
        {
            this.root = root;
        }

        string Full(string path)
        {
            return Path.Combine(root, path);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(root);
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
