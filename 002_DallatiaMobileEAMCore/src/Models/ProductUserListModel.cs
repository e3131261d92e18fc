/*
 * Deserializes a product user list reply: users go into an ObservableCollection, and resultCode
 * and resultMessage are read into ResponseCode and ResponseMessage.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace Dallatia.Mobile.EAM.Core.Models
{
	public class ProductUserListModel
	{
        #region Properties
        [JsonProperty("productUsers")]
        public ObservableCollection<ProductUserModel> ProductUsers { get; set; }

        [JsonProperty("resultCode")]
        public string ResponseCode { get; set; }

        [JsonProperty("resultMessage")]
        public string ResponseMessage { get; set; }
        #endregion
    }
}
