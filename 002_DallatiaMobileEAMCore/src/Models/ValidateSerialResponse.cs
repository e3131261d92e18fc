using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    /// <summary>
    /// Reply of validateSerial; AlternateSerialList is filled only with ERRCD15.
    /// </summary>
    public class ValidateSerialResponse
    {
        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
        [JsonProperty("url")]
        public string URL { get; set; }
        [JsonProperty("eventId")]
        public string EventId { get; set; }
        [JsonProperty("alternateSerialList")]
        public ObservableCollection<AlternateSerialModel> AlternateSerialList { get; set; }
    }
}
