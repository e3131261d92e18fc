/*
 * A search filter named "SKUs" whose values stay null until the caller assigns them.
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class SearchFilterSKUsModel
    {
        #region Properties
        public string filterName { get; set; } = "SKUs";
        public string[] filterValue { get; set; }
        #endregion
    }
}
