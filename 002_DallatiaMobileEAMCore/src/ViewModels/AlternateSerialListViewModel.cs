/*
 * Shows a list of alternate serial entries and fills in each entry's product image and short
 * description from a product search. The constructor takes the list and the old-style navigation
 * object from static App fields, then clears those fields. It starts the async enrichment, which
 * calls GetProductDetailInfo and copies the matching product data onto the entries.
 * FilterAlternateSerialsCommand swaps the displayed collection between the full list and a
 * filtered copy. ItemTappedCommand opens a product page for the tapped entry through the captured
 * navigation object.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Page = Xamarin.Forms.Page;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class AlternateSerialListViewModel : BaseViewModel, IAsyncInitialization
    {

        #region Private fields

        private string searchBarText;
        /// <summary>
        /// AlternateSerialCollection is the collection the page displays, the unfiltered collection
        /// keeps the full list so filtering can be undone, and the filtered collection holds the
        /// latest search result.
        /// </summary>
        private ObservableCollection<AlternateSerialModel> alternateSerialCollection;
        private ObservableCollection<AlternateSerialModel> alternateSerialFilteredCollection;
        private ObservableCollection<AlternateSerialModel> alternateSerialUnFilteredCollection;
        private bool showProgress;
        #endregion

        public string SearchBarText
        {
            get
            {
                return searchBarText;
            }
            set
            {
                if (searchBarText != value)
                {
                    searchBarText = value;
                    RaisePropertyChanged("SearchBarText");
                }
            }
        }

        public ObservableCollection<AlternateSerialModel> AlternateSerialCollection
        {
            get
            {
                return alternateSerialCollection;
            }
            set
            {
                if (alternateSerialCollection != value)
                {
                    alternateSerialCollection = value;
                    RaisePropertyChanged("AlternateSerialCollection");
                }
            }
        }

        public ObservableCollection<AlternateSerialModel> AlternateSerialFilteredCollection
        {
            get
            {
                return alternateSerialFilteredCollection;
            }
            set
            {
                if (alternateSerialCollection != value)
                {
                    alternateSerialFilteredCollection = value;
                    RaisePropertyChanged("AlternateSerialFilteredCollection");
                }
            }
        }

        public ObservableCollection<AlternateSerialModel> AlternateSerialUnFilteredCollection
        {
            get
            {
                return alternateSerialUnFilteredCollection;
            }
            set
            {
                if (alternateSerialUnFilteredCollection != value)
                {
                    alternateSerialUnFilteredCollection = value;
                    RaisePropertyChanged("AlternateSerialUnFilteredCollection");
                }
            }
        }

        public bool ShowProgress
        {
            get
            {
                return showProgress;
            }
            set
            {
                if (showProgress != value)
                {
                    showProgress = value;
                    RaisePropertyChanged("ShowProgress");
                }
            }
        }

        #region Constructor

        /// <summary>
        /// The handed-over App values are read once and then set to null, so a later page cannot
        /// pick up the same list or navigation object. The unfiltered property refers to the same
        /// collection instance, so the enrichment below also changes the items seen through it.
        /// InitializeAsync is started without awaiting; callers can await the Initialization task.
        /// </summary>
        public AlternateSerialListViewModel(INavigationService _navigation)
        {
            Navigation = _navigation;
            _OldNavigation = App.OldNavigation;
            App.OldNavigation = null;
            AlternateSerialCollection = App.AlternateSerialList;
            AlternateSerialUnFilteredCollection = AlternateSerialCollection;
            App.AlternateSerialList = null;
            Initialization = InitializeAsync();
        }

        public Task Initialization { get; private set; }
        private async Task InitializeAsync()
        {
            // An empty or null list skips the search entirely, and a null or empty search result
            // leaves the entries unchanged.
            if (AlternateSerialCollection != null && AlternateSerialCollection.Count > 0)
            {
                List<ProductModel> productList = await GetProductDetailInfo();
                if (productList != null && productList.Count > 0)
                {
                    for (int i = 0; i < AlternateSerialCollection.Count; i++)
                    {
                        // Catalog numbers match case-insensitively, so "ab-1" matches "AB-1". The
                        // Any check guarantees that FirstOrDefault finds a product, and when
                        // several products match, only the first is used.
                        if (productList.Any(p => p.catalogNumber.Equals(AlternateSerialCollection[i].CatalogNum, StringComparison.OrdinalIgnoreCase)))
                        {
                            ProductModel product = productList.FirstOrDefault(x => x.catalogNumber.Equals(AlternateSerialCollection[i].CatalogNum, StringComparison.OrdinalIgnoreCase));

                            AlternateSerialCollection[i].ProdImage = product.productImage;
                            // Overview text is cut to 75 characters and marked with "...": a
                            // 100-character overview becomes 75 characters plus "..." (78 in
                            // total), a 40-character one is kept whole, and a null overview stays
                            // null.
                            AlternateSerialCollection[i].ProductName = product.Overview != null ? product.Overview.Substring(0, product.Overview.Length > 75 ? 75 : product.Overview.Length) + (product.Overview.Length > 75 ? "..." : "") : product.Overview;

                        }
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to fetch the product details through the search API
        /// </summary>
        /// <returns>List of products</returns>
        public async Task<List<ProductModel>> GetProductDetailInfo()
        {

            // ShowProgress is turned on here and turned off again on each of the three exit paths
            // below.
            ShowProgress = true;
            WebServices webServices = new WebServices();
            try
            {

                SearchModel searchModel = new SearchModel
                {
                    searchApplication = "dallatiaMCCBSKUs",
                    searchTerms = "ignore"
                };

                // Entries are split by whether IsAssembly contains "Y". Entries without it go to
                // the "SKUs" filter and entries with it go to the "PFIds" filter. For example, A
                // (N), A (N) and B (Y) give SKUs [A] and PFIds [B] after Distinct.
                List<AlternateSerialModel> alternateSerialDetailsBottom = AlternateSerialCollection.Select(s => new AlternateSerialModel
                {
                    CatalogNum = s.CatalogNum,
                    IsAssembly = s.IsAssembly
                }).Where(x => !x.IsAssembly.Contains(("Y"))).ToList();

                List<AlternateSerialModel> alternateSerialDetailsTop = AlternateSerialCollection.Select(s => new AlternateSerialModel
                {
                    CatalogNum = s.CatalogNum,
                    IsAssembly = s.IsAssembly
                }).Where(x => x.IsAssembly.Contains(("Y"))).ToList();

                //assembly flag "SKUs"
                SearchFiltersModel filtersModel = new SearchFiltersModel
                {
                    filterName = "SKUs",
                    filterValue = alternateSerialDetailsBottom.Select(x => x.CatalogNum).Distinct().ToArray()
                };
                // Both filters are added to the request even when one of their value arrays is
                // empty.
                searchModel.filters.Add(filtersModel);

                //assembly flag "PF"
                SearchFiltersModel filtersModelPF = new SearchFiltersModel
                {
                    filterName = "PFIds",
                    filterValue = alternateSerialDetailsTop.Select(x => x.CatalogNum).Distinct().ToArray()
                };
                searchModel.filters.Add(filtersModelPF);

                // The response is a dictionary: a "searchResults" key means success and is parsed
                // into products, otherwise the "errorMessage" entry is shown to the user and null
                // is returned.
                Dictionary<string, object> resultsSearchResults = await webServices.Search(searchModel);
                if (resultsSearchResults.ContainsKey("searchResults"))
                {
                    List<ProductModel> searchResults = SearchResultParser.ParseSearchResult(resultsSearchResults);
                    ShowProgress = false;
                    return searchResults;
                }
                else
                {
                    ShowProgress = false;
                    // The alert is not awaited, so null reaches InitializeAsync while the alert
                    // may still be open.
                    CommonHelperUtility.ShowAlertAsync(new Alert { Title = "Alert", PrimaryText = resultsSearchResults["errorMessage"].ToString() });
                    return null;
                }




            }
            catch (Exception ex)
            {

                // Any exception is written to the console and turned into a null result, so the
                // list still shows, but without product images or descriptions.
                Console.WriteLine(" Search  :  " + ex.Message);
                ShowProgress = false;
                return null;
            }

        }



        #endregion

        #region Commands

        public ICommand FilterAlternateSerialsCommand
        {
            get
            {
                // A new Command is created each time the property is read, so it keeps no state of
                // its own.
                return new Command(() =>
                {

                    // Filtering runs whenever the unfiltered list has items, so a search with no
                    // hits does not stop the next search text from being applied.
                    if (AlternateSerialUnFilteredCollection != null && AlternateSerialUnFilteredCollection.Count > 0)
                    {
                        ShowProgress = true;
                        // Empty or whitespace-only search text restores the full list instead of
                        // filtering.
                        if (string.IsNullOrWhiteSpace(SearchBarText))
                        {
                            AlternateSerialCollection = AlternateSerialUnFilteredCollection;
                        }
                        else
                        {
                            // Matching is a case-insensitive substring test on the alternate
                            // serial, catalog number and serial number. For example, "ab" matches
                            // "XAB12" in any of the three fields.
                            AlternateSerialFilteredCollection = new ObservableCollection<AlternateSerialModel>(AlternateSerialUnFilteredCollection.Where(
                            x => x.AlternateSerial.ToLower().Contains(SearchBarText.ToLower())
                            || x.CatalogNum.ToLower().Contains(SearchBarText.ToLower())
                            || x.EpasSerialNum.ToLower().Contains(SearchBarText.ToLower())));
                            AlternateSerialCollection = AlternateSerialFilteredCollection;
                        }

                        ShowProgress = false;
                    }

                });
            }
        }
        public ICommand ItemTappedCommand
        {
            get
            {
                // The command parameter must be an AlternateSerialModel, because the cast below
                // fails for any other type.
                return new Command(async (param) =>
                {
                    AlternateSerialModel selectedItem = (AlternateSerialModel)param;

                    // Only catalog number, serial number and assembly flag are passed on, and the
                    // product page loads the rest from these values.
                    ProductModel product = new ProductModel
                    {
                        catalogNumber = selectedItem.CatalogNum,
                        SerialNumber = selectedItem.EpasSerialNum,
                        AssemblyFlag = selectedItem.IsAssembly
                    };

                    ProductViewModel viewModel = new ProductViewModel
                    {
                        Product = product,
                        AltSerialNum = selectedItem.AlternateSerial
                    };
                    // Navigation goes through the INavigation captured in the constructor, not
                    // through the Prism service, so this fails if no navigation object was handed
                    // over.
                    await _OldNavigation.PushAsync(new Views.ProductPage(viewModel));
                });
            }
        }

        /// <summary>
        /// Navigation holds the injected Prism service, while _OldNavigation holds the
        /// Xamarin.Forms navigation that the tap handler uses.
        /// </summary>
        public INavigationService Navigation { get; set; }
        public INavigation _OldNavigation { get; set; }

        #endregion
        
    }
}
