/*
 * Member actions; NoAction is 0, so a default value means no action.
 */
namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public enum ExternalUserActions
    {
        NoAction,
        AddNewMember,
        UpdateMember,
        DeleteMember,
        ChangeRole
    }
}
