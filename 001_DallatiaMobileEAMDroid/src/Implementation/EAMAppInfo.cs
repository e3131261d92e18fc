/*
 * Reads the installed package's version details from the Android package manager through the
 * application context, querying the package afresh on each call.
 */
#region

using AndroidNetwork = global::Android.Net;
using Dallatia.Mobile.EAM.Core.Interfaces;
using EaAndroid = global::Android;

#endregion

namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    public class EAMAppInfo : IEAMAppInfo
    {
        /// <summary>
        /// Returns the version name, the display string set in the manifest.
        /// </summary>
        public string GetBuildNumber()
        {
            var context = EaAndroid.App.Application.Context;
            return
                context.PackageManager.GetPackageInfo(context.PackageName, EaAndroid.Content.PM.PackageInfoFlags.MetaData).VersionName;
        }

        /// <summary>
        /// Returns the integer version code, converted to text.
        /// </summary>
        public string GetVersionNumber()
        {
            var context = EaAndroid.App.Application.Context;
            return
                context.PackageManager.GetPackageInfo(context.PackageName, EaAndroid.Content.PM.PackageInfoFlags.MetaData).VersionCode.ToString();
        }
    }
}
