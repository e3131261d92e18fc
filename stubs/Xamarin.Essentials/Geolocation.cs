// Stand-in for Xamarin.Essentials' Geolocation and Geocoding: the position and its place come from the
// device file (DeviceFile.cs); without it the device knows neither (no location, no placemark).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class Placemark
    {
        public string CountryCode { get; set; }

        public string SubAdminArea { get; set; }

        public string Locality { get; set; }
    }

    public enum GeolocationAccuracy
    {
        Default,
        Lowest,
        Low,
        Medium,
        High,
        Best
    }

    public class GeolocationRequest
    {
        public GeolocationRequest()
        {
        }

        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }

        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync()
        {
            return Task.FromResult(Read());
        }

        public static Task<Location> GetLocationAsync()
        {
            return Task.FromResult(Read());
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            return Task.FromResult(Read());
        }

        static Location Read()
        {
            var parts = DeviceFile.Read("location")?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts == null || parts.Length < 2)
            {
                return null;
            }
            return new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }

    public static class Geocoding
    {
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
        {
            var places = new List<Placemark>();
            var line = DeviceFile.Read("place");
            if (line != null)
            {
                var parts = line.Split('|');
                places.Add(new Placemark
                {
                    CountryCode = parts[0].Trim(),
                    SubAdminArea = parts.Length > 1 ? parts[1].Trim() : null,
                    Locality = parts.Length > 2 ? parts[2].Trim() : null
                });
            }
            return Task.FromResult<IEnumerable<Placemark>>(places);
        }
    }
}
