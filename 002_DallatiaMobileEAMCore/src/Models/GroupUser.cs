/*
 * One group user entry with its id and user type, read from "v"-prefixed keys.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GroupUser
    {
        [JsonProperty("vUserId")]
        public string UserId { get; set; }
        [JsonProperty("vUserType")]
        public string UserType { get; set; }
    }
}
