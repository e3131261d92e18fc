/*
 * Wraps the "users" array so the nested JSON object maps onto a list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GroupUserList
    {
        [JsonProperty("users")]
        public List<GroupUser> Users { get; set; }
    }
}
