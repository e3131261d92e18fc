/*
 * Lists a specification dictionary in `SpecificationListView` under the given title. When the
 * title is exactly "General Specifications", only the keys named in `Prod_Specifications` are
 * shown. Any other title shows every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpecificationDetailsPage : ContentPage
    {
        /// <summary>
        /// Whitelist of keys kept for the general view. `List.Contains` uses exact, case-sensitive
        /// string equality, so "upc" would not match "UPC".
        /// </summary>
        List<string> Prod_Specifications = new List<string>()
        { "Product Name","Catalog Number","UPC","Model Code","EAN","Product Height","Product Width",
        "Product Weight","Volume","Product Length/Depth","Certifications","Compliances","Warranty",
        "Manufacturing Id","Product Diameter","Warranty_Map","Certifications_Map","Catalog_Notes"  };
      

        public SpecificationDetailsPage(Dictionary<string, string> specifications, string title)
        {
            InitializeComponent();

            switch (title)
            {
                case "General Specifications":
                    // Example: {"UPC":"123", "Voltage":"120"} becomes {"UPC":"123"}.
                    // `ToDictionary` cannot hit a duplicate key here because the source keys are
                    // already unique.
                    Dictionary<string, string> items =  specifications
                                                        .Where(kvp => Prod_Specifications.Contains(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                    SpecificationListView.ItemsSource = items;
                    break;
                default:
                    // Unmatched titles, including differently cased ones, bind the caller's
                    // dictionary as it is.
                    SpecificationListView.ItemsSource = specifications;
                    break;
            }
            Title = title;
        }
    }
}
