// Stand-in for Android.Content (Context, Intent), Android.Content.PM and Android.Content.Res of Mono.Android.
// The package's name and version come from the app's AndroidManifest.xml beside the program, its assets from
// the Assets folder there. An activity started with an Intent is not run: the phone prints it as a line.
using System;
using System.IO;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";

        static readonly Lazy<XElement> manifest = new Lazy<XElement>(() =>
        {
            var path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            return File.Exists(path) ? XElement.Load(path) : new XElement("manifest");
        });

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual string PackageName => (string)manifest.Value.Attribute("package") ?? "";

        public virtual PackageManager PackageManager => new ManifestPackageManager(manifest.Value);

        public virtual Context ApplicationContext => global::Android.App.Application.Context;

        public virtual AssetManager Assets => new AssetManager(Path.Combine(AppContext.BaseDirectory, "Assets"));

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return name == LocationService ? new global::Android.Locations.LocationManager() : null;
        }

        /// <summary>
        /// Another app's screen would open: the phone prints the intent instead (a chooser shows what it offers).
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            var shown = intent.Target ?? intent;
            Console.WriteLine("[intent] " + shown.Action + (shown.Data == null ? "" : " " + shown.Data));
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        const string ActionChooser = "android.intent.action.CHOOSER";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; set; }

        public global::Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        internal Intent Target { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser) { Target = target };
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetData(global::Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetDataAndType(global::Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }
    }

    public interface IDialogInterface
    {
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MetaData = 0x80
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }

        [Obsolete("deprecated")]
        public int VersionCode { get; set; }
    }

    /// <summary>
    /// Knows the one installed package: the app, as its manifest describes it.
    /// </summary>
    sealed class ManifestPackageManager : PackageManager
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly XElement manifest;

        public ManifestPackageManager(XElement manifest)
        {
            this.manifest = manifest;
        }

        public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != (string)manifest.Attribute("package"))
            {
                throw new InvalidOperationException("NameNotFoundException: " + packageName);
            }
#pragma warning disable CS0618
            return new PackageInfo
            {
                VersionName = (string)manifest.Attribute(android + "versionName"),
                VersionCode = (int?)manifest.Attribute(android + "versionCode") ?? 0
            };
#pragma warning restore CS0618
        }
    }
}

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        readonly string folder;

        internal AssetManager(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// Opens a file the app ships in its Assets folder; throws FileNotFoundException when there is none.
        /// </summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(folder, fileName));
        }
    }
}
