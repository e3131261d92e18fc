using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// The signed-in user's role and access controls on one managed product; failures are
    /// reported through ResultCode and ResultMessage.
    /// </summary>
    public class UserEntitlements
    {
        [JsonProperty("userType")]
        public string UserType { get; set; }
        [JsonProperty("accessControls")]
        public ManageProductModel AccessControls { get; set; }
        [JsonProperty("resultCode")]
        public string ResultCode { get; set; }
        [JsonProperty("resultMessage")]
        public string ResultMessage { get; set; }
    }
}
