/*
 * Maps the JSON keys "ErrorCode" and "ErrorMessage" onto ResponseCode and ResponseMessage.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GeneralResponceObject
    {
        /// <summary>
        /// ResponseCode is a public field rather than a property, and Json.NET still binds it
        /// through the attribute.
        /// </summary>
        [JsonProperty ("ErrorCode")]
        public string ResponseCode;
        [JsonProperty("ErrorMessage")]
        public string ResponseMessage { get; set; }
    }
}
