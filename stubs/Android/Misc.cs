// Stand-in for Android.Net.Uri, Android.Provider.Settings, Android.Webkit.MimeTypeMap and
// Android.Locations.LocationManager of Mono.Android.
using System.Collections.Generic;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri FromFile(Java.IO.File file)
        {
            return new StringUri("file://" + file.AbsolutePath);
        }

        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            return new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        }

        public static Uri Parse(string uriString)
        {
            return new StringUri(uriString);
        }

        sealed class StringUri : Uri
        {
            readonly string text;

            public StringUri(string text)
            {
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            { "pdf", "application/pdf" },
            { "png", "image/png" },
            { "jpg", "image/jpeg" },
            { "txt", "text/plain" }
        };

        MimeTypeMap()
        {
        }

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        /// <summary>
        /// The extension of the URL's last path segment, without the dot; "" when there is none.
        /// </summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            var path = url.Split('?', '#')[0];
            var name = path.Substring(path.LastIndexOf('/') + 1);
            var dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot + 1);
        }

        public string GetMimeTypeFromExtension(string extension)
        {
            return extension != null && types.TryGetValue(extension.ToLowerInvariant(), out var type) ? type : null;
        }
    }
}

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        internal LocationManager()
        {
        }

        /// <summary>
        /// The phone's location providers are on.
        /// </summary>
        public bool IsProviderEnabled(string provider)
        {
            return true;
        }
    }
}
