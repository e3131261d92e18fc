/*
 * Deserialization target for a group-information reply, mapping the camelCase and "v"-prefixed
 * keys onto readable names. Every scalar arrives as a string, including GroupId and
 * RemainingTokens, so callers parse them where they need numbers.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GetGroupInfoResponse
    {
        [JsonProperty("errorCode")]
        public string ResponseCode { get; set; }
        [JsonProperty("errorMessage")]
        public string ResponseMessage { get; set; }
        [JsonProperty("vGroupId")]
        public string GroupId { get; set; }
        [JsonProperty("vGroupName")]
        public string GroupName { get; set; }
        [JsonProperty("vGroupDescription")]
        public string GroupDescription { get; set; }
        [JsonProperty("vMasterUserID")]
        public string MasterUserID { get; set; }
        [JsonProperty("vRemainingTokens")]
        public string RemainingTokens { get; set; }
        /// <summary>
        /// A nested object whose Users list holds the members; it is null when the key is absent.
        /// </summary>
        [JsonProperty("userList")]
        public GroupUserList UserList { get; set; }
    }
}
