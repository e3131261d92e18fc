/*
 * One managed product read from JSON (serial number, catalog number, master user, three controls,
 * assembly flag), plus two display-only properties filled locally. ProductFamilyName and
 * ProductImage are JsonIgnore and notify only on real changes. Before code sets them, they hold
 * AppResource.NoProdDecText and an empty string.
 */
using System.ComponentModel;
using Dallatia.Mobile.EAM.Core.Resources;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ManageProductModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Not part of the JSON, so deserializing never overwrites the default text.
        /// </summary>
        [JsonIgnore]        
        public string ProductFamilyName { 
            get => productFamilyName; 
            set
            {
                if (productFamilyName != value)
                {
                    productFamilyName = value;
                    // Invoked without a null check; this works because PropertyChanged starts as
                    // an empty delegate.
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(ProductFamilyName)));
                }
            }
        }
        [JsonIgnore]
        public string ProductImage
        {
            get => productImage;
            set
            {
                if (productImage != value)
                {
                    productImage = value;
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(ProductImage)));
                }
            }
        }
        [JsonProperty("epasSerialNo")]
        public string ProductSerialNum { get; set; }
        [JsonProperty("catalogNo")]
        public string ProductCatalogNum { get; set; }
        [JsonProperty("masterUser")]
        public string MasterUserId { get; set; }
        [JsonProperty("docControl")]
        public string DocControl { get; set; }
        [JsonProperty("bomControl")]
        public string BomControl { get; set; }
        [JsonProperty("purchaseControl")]
        public string PurchaseControl { get; set; }
        [JsonProperty("assemblyFlag")]
        public string AssemblyFlag { get; set; }
        /// <summary>
        /// The default comes from the localized resources and is evaluated when each instance is
        /// created.
        /// </summary>
        [JsonIgnore]
        string productFamilyName = AppResource.NoProdDecText;
        [JsonIgnore]
        string productImage = string.Empty;
        /// <summary>
        /// An empty delegate keeps the setters safe to call before any view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
