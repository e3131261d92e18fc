/*
 * Represents one group invitation read from JSON, plus a DisplayName that is never serialized.
 */
using System;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GroupInvitationModel
    {
        private string userId;

        [JsonProperty("userId")]
        public string UserId
        {
            get => userId;
            // A changed UserId is also copied into DisplayName, so a freshly deserialized
            // invitation shows its user id; re-setting the same id leaves a custom DisplayName
            // untouched.
            set
            {
                if (value != userId)
                {
                    userId = value;
                    DisplayName = value;
                }
            }
        }

        [JsonProperty("groupId")]
        public string GroupId { get; set; }
        [JsonProperty("groupName")]
        public string GroupName { get; set; }
        [JsonProperty("groupdescription")]
        public string GroupDesc { get; set; }
        /// <summary>
        /// Json.NET parses these date strings into DateTime values; a missing key leaves
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("createDate")]
        public DateTime CreateDate { get; set; }
        [JsonProperty("lastupdateDate")]
        public DateTime LastUpdateDate { get; set; }
        [JsonIgnore]
        public string DisplayName { get; set; }
    }
}
