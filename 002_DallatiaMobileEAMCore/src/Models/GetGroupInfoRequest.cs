/*
 * Request body naming a group and the current user, serialized with the "v"-prefixed keys.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GetGroupInfoRequest
    {
        /// <summary>
        /// Serialized as a JSON number, unlike the string GroupId in the response.
        /// </summary>
        [JsonProperty("vGroupId")]
        public int GroupId { get; set; }
        [JsonProperty("vCurrentUserID")]
        public string CurrentUserId { get; set; }
    }
}
