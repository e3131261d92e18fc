/*
 * Carries a file name and the file's contents as a base64 string, bound to camelCase JSON keys.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class EnoviaDocAttachment
    {
        [JsonProperty("fileName")]
        public string FileName { get; set; }
        [JsonProperty("fileAsBase64String")]
        public string FileAsBase64String { get; set; }
    }
}
