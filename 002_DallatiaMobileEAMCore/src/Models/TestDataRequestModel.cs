namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Request for a test report; it has no JsonProperty attributes, so the property names
    /// themselves are the keys.
    /// </summary>
    public class TestDataRequestModel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the catalog number.
        /// </summary>
        /// <value>The catalog number.</value>
        public string CatalogNumber { get; set; }

        /// <summary>
        /// Gets or sets the report identifier.
        /// </summary>
        /// <value>The report identifier.</value>
        public string ReportId { get; set; }

        /// <summary>
        /// Gets or sets the report cost.
        /// </summary>
        /// <value>The report cost.</value>
        public float ReportCost { get; set; }

        /// <summary>
        /// Gets or sets the type of the token.
        /// </summary>
        /// <value>The type of the token.</value>
        public string TokenType { get; set; }
        #endregion
    }
}
