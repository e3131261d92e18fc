// Stand-in for Xamarin.Essentials.Preferences and SecureStorage, kept in files in the app's data
// folder (PreferenceFile.cs). Android encrypts secure storage with a key from its keystore; the stand-in
// device has no keystore, so those values sit unencrypted in a file of their own.
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly PreferenceFile file = new PreferenceFile("essentials.preferences.xml");

        public static bool ContainsKey(string key)
        {
            return file.Get(key) != null;
        }

        public static void Remove(string key)
        {
            file.Set(key, null);
        }

        public static string Get(string key, string defaultValue)
        {
            var entry = file.Get(key);
            return entry?.Name == "string" ? entry.Value : defaultValue;
        }

        public static bool Get(string key, bool defaultValue)
        {
            var entry = file.Get(key);
            return entry?.Name == "boolean" ? (bool)entry.Attribute("value") : defaultValue;
        }

        public static void Set(string key, string value)
        {
            file.Set(key, value == null ? null : new XElement("string", value));
        }

        public static void Set(string key, bool value)
        {
            file.Set(key, new XElement("boolean", new XAttribute("value", value)));
        }
    }

    public static class SecureStorage
    {
        static readonly PreferenceFile file = new PreferenceFile("essentials.securestorage.xml");

        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(file.Get(key)?.Value);
        }

        public static Task SetAsync(string key, string value)
        {
            file.Set(key, new XElement("string", value));
            return Task.CompletedTask;
        }
    }
}
