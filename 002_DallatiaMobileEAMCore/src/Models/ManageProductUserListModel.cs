/*
 * Wraps the "users" array of product users as an observable collection.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManageProductUserListModel
    {
        [JsonProperty("users")]
        public ObservableCollection<ProductUserModel> Users { get; set; }
    }
}
