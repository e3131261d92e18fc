// Stand-in for the phone's sensors and radio, for Xamarin.Essentials: an optional device file,
// <LocalApplicationData>/device.txt, read afresh on every call. One setting a line, '#' starts a comment:
//   location LAT LON                          where the device is, invariant decimals (location 45.4642 9.1900)
//   place COUNTRYCODE|SUBADMINAREA|LOCALITY   the place the geocoder gives for it (place IT|Milano|Milan)
//   offline                                   the device has lost its network
// Without the file, or without a line, the device knows no position and no place, and is online when the
// machine is.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    static class DeviceFile
    {
        internal static string DataFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        // The text after the first line that starts with the word ("" for the bare word), or null without one.
        internal static string Read(string word)
        {
            var path = Path.Combine(DataFolder, "device.txt");
            if (!File.Exists(path))
            {
                return null;
            }
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int space = line.IndexOf(' ');
                var first = space < 0 ? line : line.Substring(0, space);
                if (first == word)
                {
                    return space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                }
            }
            return null;
        }
    }
}
