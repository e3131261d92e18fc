using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Firebase.Analytics;
using Prism;
using Prism.Ioc;

namespace Dallatia.Mobile.EAM.Droid
{
    /// <summary>
    /// The launcher activity: it starts the platform libraries and loads the shared Forms app.
    /// </summary>
    [Activity(Label = "Dallatia Asset Manager", Icon = "@drawable/AppIcon", Theme = "@style/Theme.MaterialComponents.Light.DarkActionBar", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Read by AnalyticsManager, so it is set before the app is loaded.
        /// </summary>
        public static FirebaseAnalytics firebaseAnalytics;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs first: it reports the activity to MainApplication, which makes it the current activity.
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            // Registers the renderers, the effect and the dependencies of this assembly before any page is built.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            LoadApplication(new Dallatia.Mobile.EAM.Core.App(new AndroidInitializer()));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }

    /// <summary>
    /// Nothing in the shared code resolves a platform type through the container, so there is nothing to register.
    /// </summary>
    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }
    }
}
