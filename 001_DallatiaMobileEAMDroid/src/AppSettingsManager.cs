/*
 * Opens Android system settings screens from shared code: the app-details page for a fixed package
 * id, and the location-source page only when the GPS provider is off. Both start from the
 * application context, not from an activity.
 */
using Android.Content;
using Android.Locations;
using Dallatia.Mobile.EAM.Core.Interfaces;

namespace Dallatia.Mobile.EAM.Droid
{
    public class AppSettingsManager : IAppSettingsManager
    {
        public void OpenAppSettings()
        {
            Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
            // Starting an activity from a non-activity context requires the NewTask flag, so both
            // methods add it.
            intent.AddFlags(ActivityFlags.NewTask);
            var uri = Android.Net.Uri.FromParts("package", "com.dallatia.corp.assetmanagerenterprise", null);
            intent.SetData(uri);
            Android.App.Application.Context.StartActivity(intent);
        }

        public void OpenLocationSettings()
        {
            var manager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
            if (!manager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                Android.App.Application.Context.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings)
                    .AddFlags(ActivityFlags.NewTask));
            }

        }
    }
}
