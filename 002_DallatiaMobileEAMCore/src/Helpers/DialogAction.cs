/*
 * Dialog outcomes; members count from zero, so default(DialogAction) is Ok.
 */
namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public enum DialogAction
    {
        Ok,
        Yes,
        No,
        TryAgain,
        Cancel
    }
}
