namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Body of the validateSerial and productValidation requests; the member names are the JSON
    /// keys, and members left unset go out as null.
    /// </summary>
    public class ValidationModel
    {
        public string serialNumber { get; set; }
        public string catalogNumber { get; set; }
        public string authCode { get; set; }
        public string geolocationCountry { get; set; }
        public string geolocationCity { get; set; }
        public string gpsLocation { get; set; }
        public string scanImage { get; set; }
        public string registeredUser { get; set; }
        public string userId { get; set; }
        public string language { get; set; }
        public string ipAddress4 { get; set; }
        public string ipAddress6 { get; set; }
    }
}
