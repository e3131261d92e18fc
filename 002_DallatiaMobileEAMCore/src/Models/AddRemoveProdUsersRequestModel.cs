/*
 * JSON request body holding only a "users" object with a "userId" list; SerialNumber travels with
 * the object but is kept out of the JSON.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class AddRemoveProdUsers
    {
        [JsonProperty("userId")]
        public System.Collections.Generic.List<string> UserId { get; set; }
    }

    public class AddRemoveProdUsersRequestModel
    {
        [JsonProperty("users")]
        public AddRemoveProdUsers Users { get; set; }
        [JsonIgnore]
        public string SerialNumber { get; set; }
    }
}
