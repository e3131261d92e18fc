/*
 * Reply listing managed products as an observable collection, together with its result code and
 * message.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManageProductListModel
    {
        [JsonProperty("managedProducts")]
        public ObservableCollection<ManageProductModel> ManageProducts { get; set; }
        [JsonProperty("resultCode")]
        public string ResponseCode { get; set; }
        [JsonProperty("resultMessage")]
        public string ResponseMessage { get; set; }
    }
}
