/*
 * Builds a search request whose paging defaults to a start of "0" and a count of "10", both held
 * as strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class SearchModel
    {
        #region Properties
        public string searchApplication { get; set; } = "YOUR_SEARCH_APPLICATION";
        public string searchApplicationKey { get; set; } = "YOUR_SEARCH_APPLICATION_KEY";
        public string function { get; set; } = "search";
        /// <summary>
        /// Always computed from the current UI culture with hyphens turned into underscores, so
        /// "en-US" becomes "en_US"; the empty setter discards any assigned or deserialized value.
        /// </summary>
        public string language { get => CultureInfo.CurrentUICulture.Name.Replace("-", "_");
            set { } }
        public string startingRecordNumber { get; set; } = "0";
        public string numberOfRecordsToReturn { get; set; } = "10";
        public string searchTerms { get; set; }
        /// <summary>
        /// filters is a public field, not a property; Newtonsoft still serializes it by default.
        /// </summary>
        public List<SearchFiltersModel> filters = new List<SearchFiltersModel>();
        [JsonIgnore]
        public bool flag { get; set; }
        #endregion
    }
}
