/*
 * Carries a user's personal and company profile as plain strings that Newtonsoft.Json reads and
 * writes under fixed camelCase keys. No property validates or formats its value, so postal codes,
 * phone numbers and country values pass through exactly as given.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
	public class PersonalInfoModel
    {
        #region Properties

        /// <summary>
        /// Unset properties stay null, and with Newtonsoft's default settings they are written as
        /// JSON nulls rather than left out of the payload.
        /// </summary>
        [JsonProperty("userType")]
        public string UserType { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        /// <summary>
        /// Serialized as "dallatiaContact"; renaming this property does not change the wire name.
        /// </summary>
        [JsonProperty("dallatiaContact")]
        public string DallatiaContact { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("customerNumber")]
        public string CustomerNumber { get; set; }

        [JsonProperty("companyAddress")]
        public string CompanyAddress { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("stateProvince")]
        public string StateProvince { get; set; }

        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("businessPhone")]
        public string BusinessPhone { get; set; }

        #endregion
    }
}
