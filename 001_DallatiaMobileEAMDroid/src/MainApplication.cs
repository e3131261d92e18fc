/*
 * Registers the Android application as its own activity lifecycle listener, so the CurrentActivity
 * plugin points at the last activity that was created, started or resumed. Pause, stop, destroy
 * and save-state callbacks do nothing, so the plugin keeps that activity.
 */
using Android.App;
using Android.Runtime;
using Plugin.CurrentActivity;
using System;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
namespace Dallatia.Mobile.EAM.Droid
{
    [Application]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Xamarin.Android uses this handle constructor when the runtime creates the managed object
        /// for the Java application instance.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer)
            : base(handle, transer) { }

        public override void OnCreate()
        {
            base.OnCreate();
            // Registering in OnCreate comes before any activity is created, so the first
            // activity's callbacks also arrive here.
            RegisterActivityLifecycleCallbacks(this);
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            this.UnregisterActivityLifecycleCallbacks(this);
        }

        public void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity) { }

        public void OnActivityPaused(Activity activity) { }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState) { }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity) { }
    }
}
