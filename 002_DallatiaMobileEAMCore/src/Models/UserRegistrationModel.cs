namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Body of the self-registration request; the member names are the JSON keys.
    /// </summary>
    public class UserRegistrationModel
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string country { get; set; }
        public string emailAddress { get; set; }
        public string companyName { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string stateProvince { get; set; }
        public string postalCode { get; set; }
        public string businessPhoneNumber { get; set; }
    }
}
