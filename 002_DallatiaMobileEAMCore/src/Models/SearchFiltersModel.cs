/*
 * A search filter that defaults to the name "Country" with the single value "US".
 */
namespace Dallatia.Mobile.EAM.Core.Models
{
    public class SearchFiltersModel
    {
        #region Properties
        public string filterName { get; set; } = "Country";
        public string[] filterValue { get; set; } = new string[] { "US" };
        #endregion
    }
}
