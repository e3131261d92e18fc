using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Group header for a grouped list view; the grouping is the inherited list itself.
    /// </summary>
    public class GroupInviteSortModel : List<GroupInvitationModel>
    {
        public List<GroupInvitationModel> GroupInviteModels => this; //this refers to list that is beig inherited
        public string Heading { get; set; }
        public bool IsHeadingVisible { get; set; }
        /// <summary>
        /// InviteCount is stored separately from Count, so callers must keep the two in step.
        /// </summary>
        public int InviteCount { get; set; }
    }
}
