using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Body of UpdateEPASGroup; the JSON names are the ones CreateNewGroup sends to the same
    /// endpoint.
    /// </summary>
    public class UpdateGroupRequestObject
    {
        [JsonProperty("userAction")]
        public string UserAction { get; set; }
        [JsonProperty("currentuserId")]
        public string CurrentUserId { get; set; }
        [JsonProperty("groupId")]
        public string GroupId { get; set; }
        [JsonProperty("groupName")]
        public string GroupName { get; set; }
        [JsonProperty("groupDescription")]
        public string GroupDescription { get; set; }
        [JsonProperty("masterUserId")]
        public string MasterUserId { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
        [JsonProperty("userprvlg")]
        public string Userprvlg { get; set; }
        [JsonProperty("usergroupId")]
        public string UserGroupId { get; set; }
        [JsonProperty("businessUnit")]
        public string BusinessUnit { get; set; }
        [JsonProperty("usertype")]
        public string UserType { get; set; }
        [JsonProperty("masterUser")]
        public string MasterUser { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }
        [JsonProperty("languagePrefernce")]
        public string LanguagePrefernce { get; set; }
        [JsonProperty("userCountry")]
        public string UserCountry { get; set; }
        [JsonProperty("activeStatus")]
        public string ActiveStatus { get; set; }
    }
}
