using Dallatia.Mobile.EAM.Core.Helpers;

namespace Dallatia.Mobile.EAM.Core.Common
{
    public static class WebserviceConstants
    {
        public const string SearchResults = Constants.KeySearchResults;
    }
}
