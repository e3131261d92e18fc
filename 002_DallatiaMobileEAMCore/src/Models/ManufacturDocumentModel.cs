/*
 * One viewable document entry from JSON. The raw "downloadAccess" string also drives the
 * IsDownloadAccess bool.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManufacturDocumentModel
    {
        private string downloadAccess;

        [JsonProperty("documentName")]
        public string DocumentName { get; set; }
        [JsonProperty("documentDescription")]
        public string DocumentDesc { get; set; }
        [JsonProperty("viewableDocumentName")]
        public string ViewableDocumentName { get; set; }
        [JsonProperty("viewableDocumentType")]
        public string ViewableDocumentType { get; set; }
        [JsonProperty("viewableDocumentRevision")]
        public string ViewableDocumentRevision { get; set; }
        [JsonProperty("viewableFileName")]
        public string ViewableFileName { get; set; }
        [JsonProperty("viewableDocumentId")]
        public string ViewableDocumentId { get; set; }
        [JsonProperty("viewableFileId")]
        public string ViewableFileId { get; set; }
        [JsonProperty("downloadAccess")]
        public string DownloadAccess
        {
            get => downloadAccess;
            // Only the exact string "TRUE" sets IsDownloadAccess to true; "true", "True", an empty
            // string and null all give false.
            set
            {
                downloadAccess = value;
                if (value == "TRUE")
                {
                    IsDownloadAccess = true;
                }
                else
                {
                    IsDownloadAccess = false;
                }
            }
        }
        /// <summary>
        /// Setting this directly does not change DownloadAccess, so the two can diverge if written
        /// separately.
        /// </summary>
        public bool IsDownloadAccess { get; set; }
    }
}
