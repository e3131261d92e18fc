/*
 * Reply listing viewable PDF documents.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManufacturDocumentListModel
    {
        [JsonProperty("viewablePDFFiles")]
        public ObservableCollection<ManufacturDocumentModel> EnoviaDocuments { get; set; }
        /// <summary>
        /// Not read from the JSON; code sets these after the call.
        /// </summary>
        [JsonIgnore]
        public string ResponseCode { get; set; }
        [JsonIgnore]
        public string ResponseMessage { get; set; }
    }
}
