using Dallatia.Mobile.EAM.Core.Helpers;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public enum TabbedPageEnum
    {
        ProductPage = Constants.MY_LIBRARY_TAB_INDEX
    }
}
