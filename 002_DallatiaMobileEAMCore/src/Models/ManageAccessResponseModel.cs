/*
 * Reply to an access change, mapping "resultCode" and "resultMessage".
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManageAccessResponseModel
    {
        [JsonProperty("resultCode")]
        public string ResponseCode { get; set; }
        [JsonProperty("resultMessage")]
        public string ResponseMessage { get; set; }
    }
}
