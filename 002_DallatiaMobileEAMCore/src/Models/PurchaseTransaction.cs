/*
 * Carries one purchase record; every value, cost included, is a string written under the key in
 * its attribute.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class PurchaseTransaction
    {
        #region Property
        /// <summary>
        /// The JSON key is the attribute text exactly as written, so it stays "serailnum" whatever
        /// the property is called.
        /// </summary>
        [JsonProperty("serailnum")]
        public string SerialNumber { get; set; }

        [JsonProperty("userId")]
        public string UserID { get; set; }

        [JsonProperty("catalognum")]
        public string CatNum { get; set; }

        [JsonProperty("reportid")]
        public string ReportID { get; set; }

        [JsonProperty("cost")]
        public string Cost { get; set; }

        [JsonProperty("tokentype")]
        public string TokenType { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
        #endregion
    }
}
