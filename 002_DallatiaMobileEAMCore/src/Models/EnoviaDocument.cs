/*
 * Wraps one attachment under the "enoviaDocumentAttachment" JSON key.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class EnoviaDocument
    {
        [JsonProperty("enoviaDocumentAttachment")]
        public EnoviaDocAttachment enoviaDocAttachment { get; set; }
        /// <summary>
        /// The response fields are JsonIgnore, so they are filled in by code rather than read from
        /// or written to the JSON.
        /// </summary>
        [JsonIgnore]
        public string ResponseCode { get; set; }
        [JsonIgnore]
        public string ResponseMessage { get; set; }
    }
}
