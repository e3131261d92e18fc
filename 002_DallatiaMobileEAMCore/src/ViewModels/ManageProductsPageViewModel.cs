/*
 * Loads managed products from the web service, enriches each with a shortened overview and image
 * from a SKU search, and serves the list to the page with search, sort and item-tap navigation.
 * The constructor starts GetManagedProducts through InitializeAsync and keeps the task in
 * Initialization. ManagedProductCollection is the bound list; ManagedProductUnFilteredCollection
 * keeps the loaded list so clearing the search restores it, while filtering and sorting replace
 * only ManagedProductCollection with new collections. Tapping an item rebuilds App.BoMComponent
 * from it, turning its Y/N control strings into booleans, before opening ProductPage.
 */
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Prism.Common;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Dallatia.Mobile.EAM.Core.Helpers;
using System.Runtime.CompilerServices;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ManageProductsPageViewModel : BaseViewModel, IAsyncInitialization
    {
        #region Declarations
        
        /// <summary>
        /// Three views of the same items: the filtered one is rebuilt on each search, the
        /// unfiltered one is the loaded list, and managedProductCollection is whichever the page
        /// shows.
        /// </summary>
        ObservableCollection<ManageProductModel> managedProductFilteredCollection;
        ObservableCollection<ManageProductModel> managedProductUnFilteredCollection;
        ObservableCollection<ManageProductModel> managedProductCollection;
        string searchBarText;
        bool showProgress, showMainMenu;
        ManageProductModel selectedItem;
        /// <summary>
        /// Number of loaded products; reset to 0 at the start of each load and set only when the
        /// collection is populated.
        /// </summary>
        int prodCount = 0;

        #endregion
        #region  Properties
        /// <summary>
        /// Last raw reply from GetManageProducts; set to null when loading throws.
        /// </summary>
        public ManageProductListModel ManageProductList { get; set; }

        public ObservableCollection<ManageProductModel> ManagedProductFilteredCollection
        {
            get { return managedProductFilteredCollection; }
            set
            {
                if (managedProductFilteredCollection != value) { managedProductFilteredCollection = value; RaisePropertyChanged(nameof(ManagedProductFilteredCollection)); }
            }
        }

        public ObservableCollection<ManageProductModel> ManagedProductUnFilteredCollection
        {
            get { return managedProductUnFilteredCollection; }
            set
            {
                if (managedProductUnFilteredCollection != value) { managedProductUnFilteredCollection = value; RaisePropertyChanged(nameof(ManagedProductUnFilteredCollection)); }
            }
        }

        public ObservableCollection<ManageProductModel> ManagedProductCollection
        {
            get { return managedProductCollection; }
            set
            {
                if (managedProductCollection != value) { managedProductCollection = value; RaisePropertyChanged(nameof(ManagedProductCollection)); }
            }
        }

        public string SearchBarText
        {
            get
            { return searchBarText; }
            set { if (searchBarText != value) { searchBarText = value; RaisePropertyChanged(nameof(SearchBarText)); } }
        }

        /// <summary>
        /// Each get returns a new Command bound to the matching private handler.
        /// </summary>
        public ICommand FilterManagedProductCommand { get { return new Xamarin.Forms.Command(FilterProducts); } }
        public ICommand MyProfileCommand { get { return new Xamarin.Forms.Command(MyProfileClicked); } }
        public ICommand ItemTappedCommand { get { return new Xamarin.Forms.Command(ItemClicked); } }

        //Navigation Service from Prism Library
        public INavigationService Navigation { get; set; }

        public bool ShowProgress
        {
            get { return showProgress; }
            set { if (showProgress != value) { showProgress = value; RaisePropertyChanged(nameof(ShowProgress)); } }
        }

        public bool ShowMainMenu
        {
            get { return showMainMenu; }
            set { if (showMainMenu != value) { showMainMenu = value; RaisePropertyChanged(nameof(ShowMainMenu)); } }
        }

        /// <summary>
        /// True means the next sort is ascending by serial number; starts true and flips after each
        /// sort that runs.
        /// </summary>
        public bool SortDirection { get; set; }

        public ManageProductModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    RaisePropertyChanged(nameof(SelectedItem));
                }
            }
        }

        public int ProdCount
        {
            get { return prodCount; }
            set
            {
                if (prodCount != value)
                {
                    prodCount = value;
                    RaisePropertyChanged(nameof(ProdCount));
                }
            }
        }

        /// <summary>
		/// Constructor to access services passed to ViewModel through  
		/// Constructor Injection by Prism    
		/// </summary>        
        public ManageProductsPageViewModel(INavigationService navigationService)
        {
            ProdCount = 0;
            ShowProgress = true;
            // Loading starts here without awaiting; the task is kept in Initialization so callers
            // can await it.
            this.Initialization = InitializeAsync();
            Navigation = navigationService;
            SortDirection = true;
        }

        /// <summary>
        /// Fills the collections only when ManagedProductCollection is null or empty, so a later
        /// call with items already loaded leaves the list and its enrichment unchanged. Every path,
        /// including an exception, ends with ShowProgress false.
        /// </summary>
        public async Task GetManagedProducts()
        {
            try
            {
                ProdCount = 0;
                ShowProgress = true;
                ManageProductList =  await ManagedWebService.GetManageProducts();
                if (ManageProductList != null)
                {
                    if (ManageProductList.ManageProducts != null && ManageProductList.ManageProducts.Count > 0)
                     {
                        if (ManagedProductCollection == null || ManagedProductCollection.Count == 0 )
                        {
                            ManagedProductCollection = ManageProductList.ManageProducts;
                            //Assigning ManagedProductUnFilteredCollection to some other model just becuase we need to display this data as it is when user removes Search Text.

                            ManagedProductUnFilteredCollection = ManagedProductCollection;

                            // Only catalog number and assembly flag go to the SKU search; these
                            // copies are lookups, and the results are written onto the loaded
                            // items.
                            List<ManageProductModel> products = ManagedProductCollection.Select(s => new ManageProductModel
                            {
                               ProductCatalogNum= s.ProductCatalogNum,
                               AssemblyFlag= s.AssemblyFlag
                            }).ToList();

                            await GetProductFamilyDetailInfo(products);

                            // Set after enrichment, so the count appears once the detail lookup
                            // finishes.
                            ProdCount = ManagedProductCollection.Count;
                        }
                        ShowProgress = false;
                        return;
                    }
                    else
                    {
                        ShowProgress = false;
                        return;
                    }
                }
                else
                {
                    ShowProgress = false;
                }
            }
            catch (Exception Mex)
            {
                ShowProgress = false;
                Console.WriteLine(Mex.Message);
                ManageProductList = null;
            }
        }

        /// <summary>
        /// Matches SKU search results to items in ManagedProductCollection by catalog number,
        /// ignoring case, and copies overview and image onto each match; items without a match keep
        /// their values. It updates whichever collection ManagedProductCollection holds at the
        /// time.
        /// </summary>
        public async Task GetProductFamilyDetailInfo(List<ManageProductModel> catalogs)
        {
            try
            {
                ShowProgress = true;
                ProductHelper productHelper = new ProductHelper();
                List<ProductModel> productFinalList = await productHelper.SearchSKUs(catalogs);
                if (productFinalList != null && productFinalList.Count > 0)
                {
                    for (int i = 0; i < ManagedProductCollection.Count; i++)
                    {
                        if (productFinalList.Any(p => p.catalogNumber.Equals(ManagedProductCollection[i].ProductCatalogNum, StringComparison.OrdinalIgnoreCase)))
                        {
                            // Any has already confirmed a match, so this is not null; when several
                            // SKUs share a catalog number, the first one wins.
                            ProductModel product = productFinalList.FirstOrDefault(x => x.catalogNumber.Equals(ManagedProductCollection[i].ProductCatalogNum, StringComparison.OrdinalIgnoreCase));
                            // Overviews over 100 characters are cut to 100 plus "...": a
                            // 250-character overview becomes 103 characters, an 80-character one
                            // stays whole, and a null one stays null.
                            ManagedProductCollection[i].ProductFamilyName = product.Overview != null ?
                                                                product.Overview.Substring(0, product.Overview.Length > 100 ? 100 : product.Overview.Length) +
                                                                (product.Overview.Length > 100 ? "..." : "") : product.Overview;
                                ManagedProductCollection[i].ProductImage = product.productImage;
                        }
                    }
                    // Also cleared when the search finds nothing; the caller clears it again after
                    // this returns.
                    ShowProgress = false;
                    return;
                }
                else
                {
                    ShowProgress = false;
                }
            }
            catch (Exception ex)
            {
                ShowProgress = false;
                System.Console.WriteLine(" In GetProductFamilyDetailInfo Method  :  " + ex.Message);
            }
        }

        /// <summary>
        /// Does nothing until products have loaded. A blank or whitespace search restores the
        /// loaded list, which also undoes any sort; otherwise it keeps items whose serial or
        /// catalog number contains the text, ignoring case, so "ab1" matches serial "XAB12".
        /// </summary>
        private void FilterProducts(object obj)
        {
            if (ManagedProductUnFilteredCollection != null && ManagedProductUnFilteredCollection.Count > 0)
            {
                ShowProgress = true;
                if (String.IsNullOrWhiteSpace(SearchBarText))
                {
                    ManagedProductCollection = ManagedProductUnFilteredCollection;
                }
                else
                {
                    // A new collection is built each time, so filtering never changes the loaded
                    // list.
                    ManagedProductFilteredCollection = new ObservableCollection<ManageProductModel>(ManagedProductUnFilteredCollection
                                                         .Where(x => x.ProductSerialNum.ToLower().Contains(SearchBarText.ToLower())
                                                         || x.ProductCatalogNum.ToLower().Contains(SearchBarText.ToLower())));
                    ManagedProductCollection = ManagedProductFilteredCollection;
                }
                ShowProgress = false;
            }
        }

        private void MyProfileClicked(object sender)
        {
            // Navigation is started without awaiting, and its result is not checked.
            Navigation.NavigateAsync("MyProfilePage");            
        }

        /// <summary>
        /// Replaces App.BoMComponent with a product built from the tapped item, marked as managed
        /// and as a parent, so ProductPage reads this item. Control strings equal to "Y" in any
        /// case become true, and anything else false. A wrong parameter type or a null control
        /// string throws before navigation, and the catch only logs it.
        /// </summary>
        private void ItemClicked(object obj)
        {
            try
            {
                ManageProductModel product = (ManageProductModel)obj;

                App.BoMComponent = null;
                App.BoMComponent = new ProductModel()
                {
                    catalogNumber = product.ProductCatalogNum,
                    SerialNumber = product.ProductSerialNum,
                    IsManagedProduct = true,
                    ParentFlag=true,
                    productImage=product.ProductImage,
                    BomControl = product.BomControl.Equals("Y", StringComparison.OrdinalIgnoreCase)==true? true : false,
                    DocControl = product.DocControl.Equals("Y", StringComparison.OrdinalIgnoreCase) == true ? true : false,
                    PurchaseControl = product.PurchaseControl.Equals("Y", StringComparison.OrdinalIgnoreCase) == true ? true : false,
                    AssemblyFlag = product.AssemblyFlag,
                };

                Navigation.NavigateAsync("ProductPage");
            }
            catch (Exception itemException)
            {
                Console.WriteLine(itemException.Message);
            }

        }

        #endregion

        #region Initialize
        /// <summary>
        /// Task of the initial load started by the constructor, exposed through
        /// IAsyncInitialization.
        /// </summary>
        public Task Initialization { get; private set; }
        private async Task InitializeAsync()
        {
            await GetManagedProducts();            
        }

        #endregion

        #region Commands

        /// <summary>
        /// Opens the main menu overlay; CloseMainMenuCommand and sorting close it.
        /// </summary>
        public ICommand ShowMainMenuCommand
        {
            get
            {
                return new Command(() =>
                {
                    ShowMainMenu = true;
                });
            }
        }

        // this will be the BackgroundBox command
        public ICommand CloseMainMenuCommand
        {
            get
            {
                return new Command(() =>
                {
                    ShowMainMenu = false;
                });
            }
        }

        /// <summary>
        /// Closes the menu first. Lists of 0 or 1 items are left alone and the direction does not
        /// flip. Otherwise the shown list is replaced by a new ordered copy, so the first tap sorts
        /// ascending by serial number and the next descending.
        /// </summary>
        public ICommand SortManagedProductsCommand
        {
            get
            {
                return new Command(() =>
                {
                    ShowMainMenu = false;
                    if (ManagedProductCollection != null && ManagedProductCollection.Count>1)
                    {
                        if (SortDirection)
                        {
                            ManagedProductCollection = new ObservableCollection<ManageProductModel>(ManagedProductCollection.OrderBy(x => x.ProductSerialNum));
                        }
                        else
                        {
                            ManagedProductCollection = new ObservableCollection<ManageProductModel>(ManagedProductCollection.OrderByDescending(x => x.ProductSerialNum));
                        }
                        SortDirection = !SortDirection;
                    }
                });
            }
        }

        #endregion
    }
}
