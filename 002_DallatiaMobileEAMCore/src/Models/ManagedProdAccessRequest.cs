/*
 * Request body for changing a product's access controls.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManagedProdAccessRequest
    {
        [JsonProperty("masterUser")]
        public string MasterUserId { get; set; }
        [JsonProperty("documentControl")]
        public string DocControl { get; set; }
        [JsonProperty("bomControl")]
        public string BomControl { get; set; }
        [JsonProperty("purchaseControl")]
        public string PurchaseControl { get; set; }
        /// <summary>
        /// JsonIgnore keeps the serial number out of the serialized body while the request still
        /// carries it.
        /// </summary>
        [JsonIgnore]
        public string SerialNumber { get; set; }
    }
}
