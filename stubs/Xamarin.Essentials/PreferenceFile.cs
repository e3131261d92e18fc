// Stand-in for the phone's shared-preferences storage behind Xamarin.Essentials' Preferences and
// SecureStorage: one XML file per store in the app's data folder, shaped like Android's
// (<map><string name="key">text</string><boolean name="key" value="true" /></map>).
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    class PreferenceFile
    {
        readonly string fileName;

        internal PreferenceFile(string fileName)
        {
            this.fileName = fileName;
        }

        string FilePath => Path.Combine(DeviceFile.DataFolder, fileName);

        internal XElement Get(string key)
        {
            lock (this)
            {
                return Find(Load(), key);
            }
        }

        // Replaces the key's entry with the given one; null removes it.
        internal void Set(string key, XElement entry)
        {
            lock (this)
            {
                var map = Load();
                Find(map, key)?.Remove();
                if (entry != null)
                {
                    entry.SetAttributeValue("name", key);
                    map.Add(entry);
                }
                Directory.CreateDirectory(DeviceFile.DataFolder);
                map.Save(FilePath);
            }
        }

        XElement Load()
        {
            return File.Exists(FilePath) ? XElement.Load(FilePath) : new XElement("map");
        }

        static XElement Find(XElement map, string key)
        {
            return map.Elements().FirstOrDefault(e => (string)e.Attribute("name") == key);
        }
    }
}
