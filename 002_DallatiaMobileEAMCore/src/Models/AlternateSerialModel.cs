/*
 * Bindable serial-number record whose serial, catalog number, alternate serial and assembly flag
 * map to the JSON keys shown. ProdImage and ProductName are display-only, left out of JSON, and
 * notify bindings only when their value actually changes. IsAssembly is serialized but raises no
 * notification.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class AlternateSerialModel : BindableBase
    {
        [JsonProperty("serialNum")]
        public string EpasSerialNum { get; set; }
        [JsonProperty("catalogNum")]
        public string CatalogNum { get; set; }
        [JsonProperty("alternateSerialNum")]
        public string AlternateSerial { get; set; }
        [JsonProperty("assemblyFlag")]
        public string IsAssembly
        {
            get => isAssembly;
            set
            {
                if (isAssembly != value)
                {
                    isAssembly = value;
                }
            }
        }

        [JsonIgnore]

        public string ProdImage
        {
            get => prodImage;
            set
            {
                if (prodImage != value)
                {
                    prodImage = value;
                    RaisePropertyChanged(nameof(ProdImage));
                }
            }
        }

        [JsonIgnore]
        public string ProductName
        {
            get => productName;
            set
            {
                if (productName != value)
                {
                    productName = value;
                    RaisePropertyChanged(nameof(ProductName));
                }
            }
        }

        /// <summary>
        /// Defaults to "N", so a record whose JSON has no assemblyFlag still reads as "N".
        /// </summary>
        public string isAssembly = "N";
        /// <summary>
        /// Placeholder image and no-description text show until real product details are assigned.
        /// </summary>
        string prodImage = "PlaceHolderImage";
        string productName = Resources.AppResource.NoProdDecText;
    }
}
