using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Body of the users request that adds, removes or changes a group member; the JSON names
    /// follow the ones CreateEPASUser sends.
    /// </summary>
    public class UpdateMemberRequestObject
    {
        [JsonProperty("userAction")]
        public string UserAction { get; set; }
        [JsonProperty("userId")]
        public string UserID { get; set; }
        [JsonProperty("userPrvlg")]
        public string UserPrivilage { get; set; }
        [JsonProperty("groupId")]
        public string GroupID { get; set; }
        [JsonProperty("businessUnit")]
        public string BusinessUnit { get; set; }
        [JsonProperty("userType")]
        public string UserType { get; set; }
        [JsonProperty("masterUser")]
        public string MasterUser { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceID { get; set; }
        [JsonProperty("languagePreference")]
        public string LanguagePreference { get; set; }
        [JsonProperty("userCountry")]
        public string UserCountry { get; set; }
        [JsonProperty("activeStatus")]
        public string ActiveStatus { get; set; }
        [JsonProperty("userAppRole")]
        public string UserAppRole { get; set; }
    }
}
