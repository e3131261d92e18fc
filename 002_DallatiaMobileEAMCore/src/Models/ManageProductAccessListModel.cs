/*
 * Access settings for a managed product: the user list, three control values as strings, and the
 * result code and message from the same reply.
 */
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManageProductAccessListModel
    {
        /// <summary>
        /// A nested object whose Users collection holds the product users; it is null if the key is
        /// missing.
        /// </summary>
        [JsonProperty("userList")]
        public ManageProductUserListModel UserList { get; set; }
        [JsonProperty("documentControl")]
        public string DocumentControl { get; set; }
        [JsonProperty("bomControl")]
        public string BomControl { get; set; }
        [JsonProperty("purchaseControl")]
        public string PurchaseControl { get; set; }
        [JsonProperty("resultCode")]
        public string ResultCode { get; set; }
        [JsonProperty("resultMessage")]
        public string ResultMessage { get; set; }
    }
}
