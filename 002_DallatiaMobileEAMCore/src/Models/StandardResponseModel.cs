/*
 * Holds a result code and message; ResponseCode is a public field, which Newtonsoft maps through
 * its attribute just as it does a property.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class StandardResponseModel
    {
        #region Property
        [JsonProperty("resultCode")]
        public string ResponseCode;

        [JsonProperty("resultMessage")]
        public string ResponseMessage { get; set; }
        #endregion
    }
}
