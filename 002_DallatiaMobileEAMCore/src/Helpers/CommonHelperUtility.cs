using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Device look-ups, checks of typed or scanned text, and the alert popup, shared by the
    /// pages and view models.
    /// </summary>
    public static class CommonHelperUtility
    {
        /// <summary>
        /// "latitude,longitude", each rounded to six decimals and written with a decimal point
        /// whatever the device's culture, for example "45.4642,9.19".
        /// </summary>
        public static string GpsText(Location location)
        {
            return FormattableString.Invariant($"{Math.Round(location.Latitude, 6)},{Math.Round(location.Longitude, 6)}");
        }

        /// <summary>
        /// The last known location, else a new fix; null when the device gives none or location
        /// is denied.
        /// </summary>
        public static async Task<Location> GetLocation()
        {
            try
            {
                return await Geolocation.GetLastKnownLocationAsync() ?? await Geolocation.GetLocationAsync();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static async Task<Placemark> GetPlacemark(Location loc)
        {
            try
            {
                var placemarks = await Geocoding.GetPlacemarksAsync(loc.Latitude, loc.Longitude);
                return placemarks?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks for the camera when it is not allowed yet; true when it is allowed.
        /// </summary>
        public static async Task<bool> CheckCameraPermissions()
        {
            return await Permissions.RequestAsync<Permissions.Camera>() == PermissionStatus.Granted;
        }

        /// <summary>
        /// Returns true for an empty string, since no character fails the check.
        /// </summary>
        public static bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True only for an absolute http or https address.
        /// </summary>
        public static bool IsUrlValid(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static bool ValidateEmail(string email)
        {
            Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
            if (string.IsNullOrWhiteSpace(email))
                return false;

            return regex.IsMatch(email);
        }

        /// <summary>
        /// Splits scanned text into "SerialNum" and "CatalogNum"; a number that could not be read
        /// has no key, so text with neither gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> ParseScanResult(string qrString)
        {
            string serialNo = "";
            string catNo = "";

            // The separators split the scanned text into pieces. For "s=ABC&c=123" the result is
            // "", "ABC", "", "123", so index 1 holds the serial and the last piece holds the
            // catalogue number. The catalogue or "a=" value must therefore come last in the code.
            string[] strArray = qrString.Split(new string[] { "s=", "&", "c=", "a=", "i=" }, StringSplitOptions.None);

            // Combined serial-and-catalogue forms are checked before the single-key forms, so a
            // code holding both keys never falls into a single-key branch.
            if (qrString.Contains("s=") && qrString.Contains("c="))
            {
                serialNo = strArray[1];
                var concatString = strArray.LastOrDefault();
                catNo = concatString;
            }
            else if (qrString.Contains("s=") && qrString.Contains("a="))
            {
                serialNo = strArray[1];
                var concatString = strArray.LastOrDefault();
                catNo = concatString;
            }
            else if (qrString.Contains("s="))
            {
                // A lone "s=" is read through the query string only when the whole text is a valid
                // URL. Otherwise serialNo stays empty.
                if (IsUrlValid(qrString))
                {
                    Uri myUri = new Uri(qrString);
                    var query = HttpUtility.ParseQueryString(myUri.Query);
                    serialNo = query.Get("s");
                }
            }
            else if (qrString.Contains("c="))
            {
                var concatString = strArray.LastOrDefault();
                catNo = concatString;
            }
            else if (qrString.Contains("a="))
            {
                var concatString = strArray.LastOrDefault();
                catNo = concatString;
            }
            else if (qrString.Length < 16)
            {
                catNo = qrString;

            }
            else if (!(string.IsNullOrEmpty(qrString)) || qrString.Length != 16)
            {
                serialNo = qrString;
            }

            var result = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(serialNo))
            {
                result.Add("SerialNum", serialNo);
            }
            if (!string.IsNullOrEmpty(catNo))
            {
                result.Add("CatalogNum", catNo);
            }
            return result;
        }

        /// <summary>
        /// Shows the alert popup on the main thread and returns true when OK was chosen. An alert
        /// with no OK, Cancel or close button gets an OK button, so it can always be closed.
        /// </summary>
        public static Task<bool> ShowAlertAsync(Alert alert)
        {
            if (string.IsNullOrEmpty(alert.OKText) && string.IsNullOrEmpty(alert.CancelText) && !alert.ShowCloseButton)
            {
                alert.OKText = AppResource.OKText;
            }
            return Device.InvokeOnMainThreadAsync(() => new EAMDialogService().ShowAlertAsync(alert));
        }
    }
}
