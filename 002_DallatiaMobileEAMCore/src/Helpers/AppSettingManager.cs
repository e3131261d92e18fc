using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// The settings embedded from DevAppSettings.json: the gateway's scheme, host, port and path,
    /// and the base addresses of the MCS forms. Read once, on first use.
    /// </summary>
    public static class AppSettingManager
    {
        static IDictionary<string, string> settings;

        public static IDictionary<string, string> Settings
        {
            get
            {
                if (settings == null)
                {
                    var assembly = typeof(AppSettingManager).Assembly;
                    using (var reader = new StreamReader(assembly.GetManifestResourceStream("Dallatia.Mobile.EAM.Core." + Constants.AppSettingsFileName)))
                    {
                        settings = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                    }
                }
                return settings;
            }
        }
    }
}
