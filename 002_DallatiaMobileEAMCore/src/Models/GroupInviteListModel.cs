/*
 * Bindable wrapper around an invitation reply: the error code, the error message, the master user
 * and the list of invitations.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GroupInviteListModel : BindableBase
    {
        private List<GroupInvitationModel> groupInvitations;

        [JsonProperty("errorcode")]
        public string ErrorCode { get; set; }
        [JsonProperty("errormessage")]
        public string ErrorMessage { get; set; }
        [JsonProperty("masterUserId")]
        public string MasterUserId { get; set; }
        [JsonProperty("groupInvitation_item")]
        public List<GroupInvitationModel> GroupInvitations
        {
            get => groupInvitations;
            // The comparison is by reference, so assigning a new list raises GroupInvitations, but
            // adding to or removing from the existing list raises nothing.
            set
            {
                if (value != GroupInvitations)
                {
                    groupInvitations = value;
                    RaisePropertyChanged(nameof(GroupInvitations));
                }
            }
        }
    }
}
