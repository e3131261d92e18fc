/*
 * Shapes the reply to a portal user lookup: a result code and message, plus one PortalUser record
 * read from the JSON key "root". PortalUser maps short attribute keys onto readable property
 * names, so trace a field by its attribute string rather than its property name.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class PortalUserLookupResponse
    {
        #region Property
        /// <summary>
        /// ResponseCode and ResponseMessage carry no attribute, so Newtonsoft matches them by
        /// property name, ignoring case when reading.
        /// </summary>
        public string ResponseCode { get; set; }

        public string ResponseMessage { get; set; }

        [JsonProperty("root")]
        public PortalUser PortalUser { get; set; }
        #endregion
    }

    public class PortalUser
    {
        #region Property
        [JsonProperty("dn")]
        public string DomainName { get; set; }

        [JsonProperty("dallatiaPersonType")]
        public string UserType { get; set; }

        [JsonProperty("mail")]
        public string Email { get; set; }

        [JsonProperty("cn")]
        public string FullName { get; set; }

        [JsonProperty("givenName")]
        public string GivenName { get; set; }

        [JsonProperty("sn")]
        public string LastName { get; set; }

        /// <summary>
        /// Single-letter keys such as "c" and "l" fill Country and City, and a reply without them
        /// leaves those properties null.
        /// </summary>
        [JsonProperty("c")]
        public string Country { get; set; }

        [JsonProperty("preferredLanguage")]
        public string PreferredLanguage { get; set; }

        [JsonProperty("dallatiaEpicIdentifier")]
        public string EpicID { get; set; }

        [JsonProperty("telephonenumber")]
        public string TelephoneNumber { get; set; }

        [JsonProperty("street")]
        public string Street { get; set; }

        [JsonProperty("l")]
        public string City { get; set; }

        [JsonProperty("st")]
        public string StateProvince { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }
        #endregion
    }
}
