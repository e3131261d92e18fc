/*
 * Shows library products as a single ProductListModel group inside ProductListModelCollection. A
 * TemporaryCollection snapshot lets FilterProducts rebuild the list without losing the unfiltered
 * products. GetProducts fetches library data from the web service and replaces the local database
 * copy when the reply has no error; otherwise it reads the stored products instead, and
 * SortProducts then orders the group by date or catalog number. For the bill-of-material flow,
 * RequestPermission must first set Location so that ValidateSerialProduct can check a scanned
 * serial; AddComponentClicked then links the selected product under ParentSerialNumber or opens
 * the replace page. The view must assign CloseActionSheetCommand and ShowScannerCommand, because
 * sorting, filtering, deleting and scanning execute them.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Newtonsoft.Json;
using Plugin.Permissions.Abstractions;
using Prism.AppModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Dallatia.Mobile.EAM.Core.Views;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// This ViewModel is for userControl myLibProdDetails.xaml.
    /// </summary>
    public class MyLibProdListViewModel : BaseViewModel
    {
        //Holds all the ProductListModelCollection objects
        public ObservableCollection<ProductListModel> ProductListModelCollection { get; set; }

        /// <summary>
        /// Snapshot of the groups as last loaded by the constructor or GetProducts. FilterProducts
        /// reads from it, so it has to be filled before any filtering runs.
        /// </summary>
        private ObservableCollection<ProductListModel> TemporaryCollection { get; set; }
        /// <summary>
        /// Set after a component is added successfully; CloseMessage then pops the page when the
        /// status popup is dismissed.
        /// </summary>
        public bool GoBack { get; set; }

        //Holds the total count of the products
        private string totalProducts;
        /// <summary>
        /// Status heading of the message popup, set through ShowStatusMessage.
        /// AddComponentCompleteClicked compares it with "Success" to decide whether to navigate
        /// back.
        /// </summary>
        public string SuccessError
        {
            get
            {
                return successError;
            }
            set
            {
                if (successError != value)
                {
                    successError = value;
                    RaisePropertyChanged("SuccessError");
                }
            }
        }

        public string SuccessErrorMessage
        {
            get
            {
                return successErrorMessage;
            }
            set
            {
                if (successErrorMessage != value)
                {
                    successErrorMessage = value;
                    RaisePropertyChanged("SuccessErrorMessage");
                }
            }
        }

        /// <summary>
        /// Serial number sent by AddComponentToHeirarchy as the parent of the selected product's
        /// serial.
        /// </summary>
        public string ParentSerialNumber
        {
            get;
            set;
        }
        public bool SuccessView
        {
            get
            {
                return successView;
            }
            set
            {
                if (successView != value)
                {
                    successView = value;
                    RaisePropertyChanged("SuccessView");
                }
            }
        }

        /// <summary>
        /// Raised by AddComponentClicked when the scanned serial already reports a parent serial.
        /// </summary>
        public bool ShowWarning
        {
            get
            {
                return showWarning;
            }
            set
            {
                if (showWarning != value)
                {
                    showWarning = value;
                    RaisePropertyChanged("ShowWarning");
                }
            }
        }

        public bool ShowAlert
        {
            get
            {
                return showAlert;
            }
            set
            {
                if (showAlert != value)
                {
                    showAlert = value;
                    RaisePropertyChanged("ShowAlert");
                }
            }
        }
        public string ConfirmContinue
        {
            get
            {
                return confirmContinue;
            }
            set
            {
                if (confirmContinue != value)
                {
                    confirmContinue = value;
                    RaisePropertyChanged("ConfirmContinue");
                }
            }
        }

        public string CautionAddProduct
        {
            get
            {
                return cautionAddProduct;
            }
            set
            {
                if (cautionAddProduct != value)
                {
                    cautionAddProduct = value;
                    RaisePropertyChanged("CautionAddProduct");
                }
            }
        }

        public string CautionAddProductImage
        {
            get
            {
                return cautionAddProductImage;
            }
            set
            {
                if (cautionAddProductImage != value)
                {
                    cautionAddProductImage = value;
                    RaisePropertyChanged("CautionAddProductImage");
                }
            }
        }

        public string CautionCatalog
        {
            get
            {
                return cautionCatalog;
            }
            set
            {
                if (cautionCatalog != value)
                {
                    cautionCatalog = value;
                    RaisePropertyChanged("CautionCatalog");
                }
            }
        }

        public string CautionAddProductText
        {
            get
            {
                return cautionAddProductText;
            }
            set
            {
                if (cautionAddProductText != value)
                {
                    cautionAddProductText = value;
                    RaisePropertyChanged("CautionAddProductText");
                }
            }
        }

        public bool IsSerialShow
        {
            get
            {
                return isSerialShow;
            }
            set
            {
                if (isSerialShow != value)
                {
                    isSerialShow = value;
                    RaisePropertyChanged("IsSerialShow");
                }
            }
        }

        /// <summary>
        /// Lazily creates an empty BillOfMaterial on first read, so RedirectToReplaceProductPage
        /// hands ReplaceComponentPage an object even when none was assigned.
        /// </summary>
        public BillOfMaterial BoMObject
        {
            get
            {
                if (objBOM == null)
                {
                    objBOM = new BillOfMaterial();
                }
                return objBOM;
            }
            set
            {
                if (objBOM != value)
                {
                    objBOM = value;
                    RaisePropertyChanged("BoMObject");
                }
            }
        }

        /// <summary>
        /// Fills every caution popup text in one call. The ConfirmContinue value passed here also
        /// decides whether AddComponentClicked acts at all, since it only proceeds on "Continue".
        /// </summary>
        public void SetAddComponentDetails(string cautionAddProductParam, string cautionAddProductImageParam, string cautionCatalogParam, string cautionAddProductTextParam, bool isSerialShowParam, string confirmContinueParam)
        {
            CautionAddProduct = cautionAddProductParam;
            CautionAddProductImage = cautionAddProductImageParam;
            CautionCatalog = cautionCatalogParam;
            CautionAddProductText = cautionAddProductTextParam;
            IsSerialShow = isSerialShowParam;
            ConfirmContinue = confirmContinueParam;
        }

        /// <summary>
        /// Product count as text, recomputed by the constructor, GetProducts and FilterProducts.
        /// SortProducts leaves it alone because it only reorders.
        /// </summary>
        public string TotalProducts
        {
            get
            {
                return totalProducts;
            }
            set
            {
                if (totalProducts != value)
                {
                    totalProducts = value;
                    RaisePropertyChanged("TotalProducts");
                }
            }
        }

        /// <summary>
        /// Reason shown when ValidateSerialProduct rejects a scan: the service's error message, or
        /// a no-internet or location text when a check fails before the service is called.
        /// </summary>
        public string FailMessage
        {
            get
            {
                return failMessage;
            }
            set
            {
                if (failMessage != value)
                {
                    failMessage = value;
                    RaisePropertyChanged("FailMessage");
                }
            }
        }

        // Holds the selected product
        private ProductModel selectedProduct;
        public ProductModel SelectedProduct
        {
            get
            {

                return selectedProduct;
            }
            set
            {
                if (selectedProduct != value)
                {
                    selectedProduct = value;
                    RaisePropertyChanged("SelectedProduct");
                }
            }
        }

        /// <summary>
        /// When set and its first Serial_Info entry has a ParentSerialNum, adding a component also
        /// raises ShowWarning and sends a reconfiguration report.
        /// </summary>
        public SerialInfoResponseModel SerialInfo
        {
            get;
            set;
        }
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

        public bool IsBOM
        {
            get
            {
                return isBOM;
            }

            set
            {
                if (isBOM != value)
                {
                    isBOM = value;
                    RaisePropertyChanged("IsBOM");
                }
            }
        }

        /// <summary>
        /// Last sort criterion, reused by FilterProducts so the filtered list keeps the user's
        /// chosen order. Any value other than "Date" sorts by catalog number.
        /// </summary>
        private String SortCriteria = "Date";

        public Xamarin.Forms.INavigation Navigation
        {
            get;
            set;
        }

        /// <summary>
        /// Device location captured by RequestPermission. ValidateSerialProduct does not call the
        /// service while it is null.
        /// </summary>
        private Location Location
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned by the view. SortProducts and DeleteProduct execute it, so it must be set
        /// before sort, filter or delete run.
        /// </summary>
        public ICommand CloseActionSheetCommand;
        /// <summary>
        /// Holds the typed serial when Search swaps a 16- or 17-character serial for its catalog
        /// number.
        /// </summary>
        public string SerialNo = "";

        /// <summary>
        /// Flat product list from the last GetProducts call, either parsed from the service reply
        /// or read from the local database.
        /// </summary>
        public List<ProductModel> favouriteProductsList;

        /// <summary>
        /// Commands to sort the products in My Library by catalog or date
        /// on CommandParameter.
        /// </summary>
        public ICommand SortCommand => new Command<string>(SortProducts);

        /// <summary>
        /// Command to delete the selected product
        /// </summary>
        public ICommand DeleteCommand => new Command(DeleteProduct);

        /// <summary>
        /// Expression-bodied, so each read of the property creates a new Command wrapping the
        /// handler.
        /// </summary>
        public ICommand AddComponentCommand => new Command(AddComponentClicked);

        public ICommand AddComponentComplete => new Command(AddComponentCompleteClicked);

        public ICommand CloseMessageCommand => new Command(CloseMessage);

        /// <summary>
        /// Assigned by the view. RequestPermission executes it once both location and camera
        /// permission are available.
        /// </summary>
        public ICommand ShowScannerCommand;

        public ICommand UpdateScannerStatusCommand;
        private string failMessage;
        private string searchBarText;
        private string cautionAddProduct;
        private string cautionAddProductImage;
        private string cautionCatalog;
        private string cautionAddProductText;
        private bool isSerialShow;
        private string confirmContinue;
        public string EventId { get; set; }
        /// <summary>
        /// Resource texts captured when the view model is created. AddComponentSuccess is the popup
        /// message after a successful add.
        /// </summary>
        public string CautionText = AppResource.BoMAddCautionTextText;
        public string AddComponentSuccess = AppResource.BoMAddAddComponentSuccessText;

        public string ConfirmText = AppResource.BoMAddConfirmText;
        private bool showAlert;
        private bool isBOM;

        //Variables needed for the Message status popup
        private bool successView;
        private string successError;
        private string successErrorMessage;
        private bool showWarning;
        private BillOfMaterial objBOM;
        public string PlaceholderTxt { get; set; }

        /// <summary>
        /// Initialize the ViewModel for the myLibProdList. 
        /// </summary>
        public MyLibProdListViewModel(List<ProductModel> productList = null, INavigation navigation = null)
        {
            // Created first so that binding has a collection even when no product list is passed.
            ProductListModelCollection = new ObservableCollection<ProductListModel>();
            if (navigation != null)
            {
                Navigation = navigation;
            }

            if (productList != null)
            {
                // All passed products go into one group with an empty, hidden heading. For
                // example, a list of 3 products gives one group of 3 and TotalProducts "3".
                ProductListModel groupedProducts = new ProductListModel() { Heading = "", IsHeadingVisible = false };
                foreach (var product in productList)
                {
                    groupedProducts.Add(product);
                }
                ProductListModelCollection.Add(groupedProducts);
                // A new collection holding the same group references. Clearing
                // ProductListModelCollection later therefore leaves the snapshot's contents in
                // place.
                TemporaryCollection = new ObservableCollection<ProductListModel>(ProductListModelCollection);
                TotalProducts = productList.Count.ToString();
            }

            // Default confirm text, so AddComponentClicked proceeds unless SetAddComponentDetails
            // passes something else.
            ConfirmContinue = "Continue";

        }
        /// <summary>
        /// Loads library products from the web service and mirrors them into the local database.
        /// When the reply carries an errorMessage key it reads the database instead. Exceptions are
        /// only logged to the console, and grouping is skipped in that case.
        /// </summary>
        public async Task GetProducts()
        {
            try
            {
                var dict = await WebService.QueryLibraryData();
                // Reset before either branch, so a successful reply without a products key yields
                // an empty list rather than the previous one.
                favouriteProductsList = new List<ProductModel>();
                if (!dict.ContainsKey("errorMessage"))
                {
                    App.Database.GetAllProducts();
                    // Stored products are wiped before the fresh ones are saved, so the database
                    // mirrors the latest reply.
                    await App.Database.DeleteAllProducts();
                    if (dict.ContainsKey("products"))
                    {
                        // The products value is turned back into JSON text with ToString and
                        // parsed as an array of string maps. Each entry must carry every key read
                        // below, or the indexer throws and the catch ends the load.
                        var productList = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(dict["products"].ToString());
                        foreach (var entry in productList)
                        {
                            // dateTime is parsed with DateTime.Parse under the current culture;
                            // the "Date" sort orders by this value.
                            ProductModel productItem = new ProductModel()
                            {
                                SerialNumber = entry["serialNumber"],
                                catalogNumber = entry["catalogNumber"],
                                libraryProductId = entry["libraryProductId"],
                                productImage = entry["productImage"],
                                dateTime = DateTime.Parse(entry["dateTime"]),
                                AssemblyFlag = entry["assemblyFlag"]
                            };

                            // Only the exact string "Y" marks local authentication; any other
                            // value, including "y", gives false.
                            if (entry["localAuthStatus"] == "Y") productItem.localAuthStatus = true;
                            else productItem.localAuthStatus = false;

                            // Display flags follow the IsBOM mode at load time. In BOM mode a row
                            // shows the down-arrow icon rotated by 270; otherwise both are empty
                            // and the row is flagged as a library item.
                            productItem.IsBoM = IsBOM;
                            productItem.IsLib = !IsBOM;
                            productItem.RowMenuImage = IsBOM ? "DownArrowIcon" : string.Empty;
                            productItem.Rotation = IsBOM ? "270" : string.Empty;
                            favouriteProductsList.Add(productItem);
                            await App.Database.SaveProduct(productItem);
                        }
                    }
                }
                else
                {
                    favouriteProductsList = App.Database.GetAllProducts();
                }
                // GroupProducts appends to ProductListModelCollection without clearing it, and an
                // empty list adds no group.
                GroupProducts(favouriteProductsList);
                // Refreshes the filter snapshot from what was just grouped.
                TemporaryCollection = new ObservableCollection<ProductListModel>(ProductListModelCollection);
                TotalProducts = favouriteProductsList.Count.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(" GetProducts " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the service to delete the product and returns true only when the errormessage key
        /// equals ERRCD00. The key is lower case here, while GetProducts checks errorMessage. On
        /// success the product, with userAction set to "delete", is passed to SaveProduct.
        /// </summary>
        public async Task<bool> DeleteProductFromFavourites(ProductModel product)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            const string action = "delete";
            // userAction is set on the caller's own object before the call, so it reads "delete"
            // whatever the service replies.
            product.userAction = action;
            dict = await WebService.UpdateEpasLibraryData(product);
            if (dict.ContainsKey("errormessage") && dict["errormessage"].ToString() == "ERRCD00")
            {
                await App.Database.SaveProduct(product);
                return true;
            }
            else if (dict.ContainsKey("errormessage") && dict["errormessage"].ToString().Contains("internet"))
            {
                // Messages containing "internet" are shown as received; every other failure gets a
                // fixed retry message.
                CommonHelperUtility.ShowAlertAsync(new Alert() { Type = "Error", PrimaryText = dict["errormessage"].ToString() });
                return false;
            }
            else
            {
                CommonHelperUtility.ShowAlertAsync(new Alert() { Type = "Error", PrimaryText = "Could not update product. Please try later" });
                return false;
            }
        }
        /// <summary>
        /// Groups all the products into a single list.
        /// </summary>
        /// <param name="productList">Products to group</param>
        private void GroupProducts(List<ProductModel> productList)
        {
            // The heading text is set but hidden, so the list appears as one flat group.
            ProductListModel groupedProducts = new ProductListModel() { Heading = "All Products", IsHeadingVisible = false };
            foreach (var product in productList)
            {
                groupedProducts.Add(product);
            }
            AddListToCollection(groupedProducts);

        }

        /// <summary>
        /// Adds the collection to the list of collections
        /// if it has atleast one product
        /// </summary>
        /// <param name="model">Collection to be added</param>
        private void AddListToCollection(ProductListModel model)
        {
            // Skipping empty groups keeps the collection empty when there are no products, rather
            // than holding one group with no rows.
            if (model.Count > 0)
            {
                ProductListModelCollection.Add(model);
            }
        }

        /// <summary>
        /// Filter the product collection containing the filterString.
        /// </summary>
        /// <param name="filterString"></param>
        public void FilterProducts(string filterString)
        {
            // Each call starts from an empty display list rebuilt from TemporaryCollection, so
            // successive filters do not narrow one another.
            ProductListModelCollection.Clear();
            if (string.IsNullOrEmpty(filterString))
            {
                int count = 0;
                foreach (var item in TemporaryCollection)
                {
                    ProductListModelCollection.Add(item);
                    // Sums group sizes so TotalProducts shows the full count again once the filter
                    // text is cleared.
                    count += item.Count;
                }
                TotalProducts = count.ToString();
            }
            else
            {
                ProductListModel collection = new ProductListModel();
                foreach (var productList in TemporaryCollection)
                {
                    foreach (var product in productList)
                    {
                        // Matches case-insensitively on catalog number or, when present, serial
                        // number; for example, filter "ab1" matches catalog "XAB12". catalogNumber
                        // is lowercased directly, so every product needs one.
                        if ((product.catalogNumber.ToLower().Contains(filterString.ToLower())) || (!string.IsNullOrEmpty(product.SerialNumber) && product.SerialNumber.ToLower().Contains(filterString.ToLower())))
                            collection.Add(product);
                    }
                }
                // The match group is added even when empty, in which case TotalProducts reads "0".
                ProductListModelCollection.Add(collection);
                TotalProducts = collection.Count.ToString();
            }

            // Reapplies the last sort, which also executes CloseActionSheetCommand.
            SortProducts(SortCriteria);
        }

        /// <summary>
        /// Sort the added product based on the criteria.
        /// </summary>
        /// <param name="sortCriteria">
        /// Criteria used for sorting is date and the product
        /// catalog number.
        /// </param>
        private void SortProducts(string sortCriteria)
        {
            // Stored first so later filters reuse the same order.
            SortCriteria = sortCriteria;
            ProductListModel collection = new ProductListModel();
            // Flattens every group into one. After any sort the collection therefore holds exactly
            // one group, and that group is empty when there were no products.
            foreach (var productList in ProductListModelCollection)
            {
                foreach (var product in productList)
                {
                    collection.Add(product);
                }
            }
            ProductListModelCollection.Clear();

            List<ProductModel> sortedList = new List<ProductModel>();
            if (sortCriteria == "Date")
            {
                // OrderBy is stable, so equal keys keep their previous relative order. Catalog
                // numbers compare as text, not numerically: "B2", "A10", "A2" become "A10", "A2",
                // "B2".
                sortedList = collection.OrderBy(product => product.dateTime).ToList();
            }
            else
            {
                sortedList = collection.OrderBy(product => product.catalogNumber).ToList();
            }
            // Clears the ProductModels and refills them in sorted order before the group is put
            // back into the display collection.
            collection.ProductModels.Clear();
            foreach (var product in sortedList)
            {
                collection.ProductModels.Add(product);
            }
            ProductListModelCollection.Add(collection);
            // Closes the action sheet after every sort, including the one triggered from
            // FilterProducts.
            CloseActionSheetCommand.Execute(null);
        }

        /// <summary>
        /// Selects the product with the given library product id
        /// and returns its catalog number
        /// </summary>
        /// <param name="libraryProductId"></param>
        /// <returns></returns>
        public string SetSelectedProduct(string libraryProductId)
        {
            // Cleared first so a failed lookup leaves no stale selection. The first product with a
            // matching libraryProductId wins, and null is returned when none matches.
            SelectedProduct = null;
            foreach (var productCollection in ProductListModelCollection)
            {
                foreach (var product in productCollection)
                {
                    if (product.libraryProductId == libraryProductId)
                    {
                        SelectedProduct = product;
                        return SelectedProduct.catalogNumber;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the product from the product list
        /// and refreshes the list
        /// </summary>
        private void DeleteProduct()
        {
            // The dialog and service call run in a main-thread callback, so DeleteProduct returns
            // before the user answers.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (await Application.Current.MainPage.DisplayAlert("Confirmation", "Do you really want to delete this library product?", "Ok", "Cancel"))
                    {
                        // Acts on SelectedProduct, so SetSelectedProduct must have found the row
                        // beforehand. A null selection lands in the catch, which shows the generic
                        // error popup.
                        SelectedProduct.userAction = "delete";
                        var dictProductDelete = await WebService.UpdateEpasLibraryData(SelectedProduct);
                        if (dictProductDelete.ContainsKey("errormessage") && dictProductDelete["errormessage"].ToString() == "ERRCD00")
                        {
                            // On success only the displayed collection is emptied;
                            // TemporaryCollection and TotalProducts keep their previous contents.
                            ProductListModelCollection.Clear();
                        }
                        else if (dictProductDelete.ContainsKey("errormessage") && dictProductDelete["errormessage"].ToString().Contains("internet"))
                        {
                            CommonHelperUtility.ShowAlertAsync(new Alert() { Type = "Error", PrimaryText = dictProductDelete["errormessage"].ToString() });
                        }
                        else
                        {
                            CommonHelperUtility.ShowAlertAsync(new Alert() { Type = "Error", PrimaryText = "Error occured while deleting the library product. Please try again later." });
                        }
                        // Runs after every confirmed delete, whatever the service replied.
                        // Cancelling the dialog leaves the action sheet open.
                        CloseActionSheetCommand.Execute(null);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(" DeleteProduct : " + ex.Message);
                    await PopupDialogService.ShowDialogAsync(AppResource.LibProdsText, AppResource.ErrorOccuredText, AppResource.OKText);
                }
            });
        }

        /// <summary>
        /// Hides the status popup and leaves the page only when a successful add has set GoBack.
        /// </summary>
        private void CloseMessage(object obj)
        {
            SuccessView = false;
            if (GoBack)
            {
                Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Navigates back only when the popup status is exactly "Success". Because
        /// AddComponentToHeirarchy fills that status from AppResource.SuccessText, this happens
        /// only when that text equals "Success".
        /// </summary>
        void AddComponentCompleteClicked(object obj)
        {
            SuccessView = false;
            if (SuccessError.Equals("Success"))
            {
                Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Calling the function to Add component
        /// </summary>
        /// <param name="sender"></param>
        void AddComponentClicked(object sender)
        {
            try
            {
                // Any other confirm text makes the click do nothing.
                if (ConfirmContinue == "Continue")
                {
                    ShowAlert = false;
                    // App.CurrentOperation chooses the flow: "ReplaceComponent" opens the replace
                    // page, and any other value links the component directly.
                    if (App.CurrentOperation == "ReplaceComponent")
                    {
                        RedirectToReplaceProductPage();
                    }
                    else
                    {
                        // AddComponentToHeirarchy is async void, so it keeps running after this
                        // call returns, and its exceptions do not reach this catch.
                        AddComponentToHeirarchy();
                    }
                    // The warning appears as soon as the add starts, before the service replies,
                    // whenever the scanned serial already reports a parent.
                    if (SerialInfo != null && SerialInfo.Serial_Info[0].ParentSerialNum != null)
                    {
                        ShowWarning = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Sends one relation that makes the selected product's serial a child of
        /// ParentSerialNumber and shows the outcome in the status popup. ActivityView stays on when
        /// the reply has no errorCode key.
        /// </summary>
        private async void AddComponentToHeirarchy()
        {
            ShowAlert = false;
            ActivityView = true;

            BoMRelations objBomRelation = new BoMRelations();
            objBomRelation.Relation = new List<BoMRelation>();
            objBomRelation.Relation.Add(new BoMRelation() { EpasSerialNumber = SelectedProduct.SerialNumber, ParentSerialNumber = ParentSerialNumber });
            Dictionary<string, string> dictParameters = await WebService.AddComponentToBoM(objBomRelation);
            if (dictParameters.ContainsKey("errorCode"))
            {
                ActivityView = false;
                if (dictParameters["errorCode"] == "ERRCD00")
                {
                    ShowStatusMessage(AppResource.SuccessText, AddComponentSuccess, true);
                    // Only a product that already had a parent triggers the reconfiguration
                    // report, which uses the EventId kept by ValidateSerialProduct.
                    if (SerialInfo != null && SerialInfo.Serial_Info[0].ParentSerialNum != null)
                    {
                        InserRecordToBrandProtection("BoM Product reconfigured");
                    }
                    // Set after the popup is shown, so dismissing it through CloseMessage pops the
                    // page.
                    GoBack = true;
                }
                else
                {
                    ShowStatusMessage(AppResource.ErrorOccuredText, AppResource.ErrorOccuredText, true);
                }
            }
        }

        /// <summary>
        /// Search a product based on entered text
        /// Receives the result list and returns it 
        /// </summary>
        public async Task<List<ProductModel>> Search()
        {
            int index = ((LandingTabbedPage)App.Current.MainPage).selectedTabIndex;
            try
            {

                // A null SearchBarText throws here, and the catch shows the generic search error.
                string searchTerm = SearchBarText.ToUpper();
                // Terms of 16 or 17 characters are validated as serials first. On ERRCD00 with a
                // URL containing skuPage, the catalog number is cut out: a URL ending in
                // "skuPage.1234-AB.html" gives sUrl "1234-AB.html" and catNo "1234-AB". That
                // catalog number then becomes the search term, while SerialNo keeps the serial.
                if (searchTerm.Length == 16 || searchTerm.Length == 17)
                {
                    ValidationModel objSerial = new ValidationModel()
                    {
                        serialNumber = searchTerm
                    };
                    var valSerial = await WebService.ValidateSerial(objSerial);
                    if (!string.IsNullOrEmpty(valSerial.ErrorCode) && valSerial.ErrorCode == "ERRCD00")
                    {
                        string url = valSerial.URL;
                        if (url.Contains("skuPage"))
                        {
                            string sUrl = url.Split(new string[] { "skuPage." }, StringSplitOptions.None).Last();
                            string catNo = sUrl.Split(new string[] { "." }, StringSplitOptions.None).FirstOrDefault();
                            SerialNo = searchTerm;
                            searchTerm = catNo;
                        }
                    }
                }

                // Any other term, or a serial whose validation did not yield a catalog number, is
                // searched as typed in upper case.
                SearchModel objSearch = new SearchModel()
                {
                    searchTerms = searchTerm
                };
                var dict = await WebService.Search(objSearch);
                if (dict.ContainsKey("searchResults"))
                {
                    // The parser turns the searchResults entry into the returned product list.
                    return SearchResultParser.ParseSearchResult(dict);
                }
                else
                {
                    // With neither "searchResults" nor "errorMessage" in the reply, this indexer
                    // throws, and the catch shows the generic error.
                    CommonHelperUtility.ShowAlertAsync(new Alert() { Type = "Error", PrimaryText = dict["errorMessage"].ToString() });
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" Search : " + ex.Message);
                await PopupDialogService.ShowDialogAsync(AppResource.ProdSearchText, AppResource.ErrorOccuredText, AppResource.OKText);
                return null;
            }
        }

        /// <summary>
        /// Validates the Product Serial Number scanned to see if it has the set conditions.
        /// If found qualified it becomes the selected product for the User to add.
        /// </summary>
        /// <param name="Prod"></param>
        /// <returns></returns>
        public async Task<bool> ValidateSerialProduct(Dictionary<string, string> Prod)
        {
            // Returns true only for ERRCD00; every other path fills FailMessage, which callers can
            // show when false comes back.
            bool isValidSerial = false;
            // Location comes from RequestPermission; without it no service call is made.
            if (Location != null)
            {
                var placemark = await GetPlacemark(Location);
                // A null placemark, whether reverse geocoding threw or found nothing, is reported
                // as no internet.
                if (placemark != null)
                {
                    // Prod must contain SerialNum or the indexer throws, while CatalogNum is
                    // optional and defaults to empty. The language is the three-letter ISO code of
                    // the current UI culture, for example "eng" for English.
                    ValidationModel objValidate = new ValidationModel
                    {
                        serialNumber = Prod["SerialNum"],
                        catalogNumber = Prod.ContainsKey("CatalogNum") ? Prod["CatalogNum"] : string.Empty,
                        geolocationCountry = placemark.CountryCode,
                        geolocationCity = placemark.SubAdminArea,
                        gpsLocation = CommonHelperUtility.GpsText(Location),
                        userId = (App.CurrentUser != null && App.CurrentUser.EpicId != null) ? App.CurrentUser.EpicId : "",
                        language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName
                    };

                    var dictParameterss = await WebService.ValidateSerial(objValidate);
                    // EventId is kept from any reply that carries one, failing replies included,
                    // and later feeds the reconfiguration report.
                    if (!string.IsNullOrEmpty(dictParameterss.EventId))
                    {
                        EventId = dictParameterss.EventId;
                    }
                    if (!string.IsNullOrEmpty(dictParameterss.ErrorCode))
                    {
                        switch (dictParameterss.ErrorCode)
                        {
                            case "ERRCD00":
                                // A validated scan becomes the selection with a placeholder image
                                // and is also published as App.BoMComponent.
                                var _serialProduct = new ProductModel
                                {
                                    SerialNumber = Prod["SerialNum"],
                                    catalogNumber = Prod.ContainsKey("CatalogNum") ? Prod["CatalogNum"] : string.Empty
                                };
                                _serialProduct.productImage = "PlaceHolderImage";
                                SelectedProduct = _serialProduct;
                                App.BoMComponent = SelectedProduct;
                                isValidSerial = true;
                                break;
                            // ERRCD03 is handled the same as any other code. A reply with an empty
                            // ErrorCode leaves FailMessage untouched and returns false.
                            case "ERRCD03":
                                FailMessage = dictParameterss.ErrorMessage;
                                break;
                            default:
                                FailMessage = dictParameterss.ErrorMessage;
                                break;

                        }
                    }
                }
                else
                {
                    FailMessage = AppResource.NoInternetText;
                }
            }
            else
            {
                FailMessage = AppResource.LocationErrorText;
            }

            return isValidSerial;
        }

        /// <summary>
        /// Gets the location and checks the camera permission
        /// before opening the scanner.
        /// </summary>
        public void RequestPermission()
        {
            // Location is fetched before camera permission is checked. If location is null, the
            // camera check is skipped and a location-denied dialog appears instead.
            Device.BeginInvokeOnMainThread(async () =>
            {
                Location = await CommonHelperUtility.GetLocation();
                if (Location != null)
                {
                    var isPermission = await CommonHelperUtility.CheckCameraPermissions();
                    if (isPermission)
                    {
                        // Opening the scanner depends on the view having assigned
                        // ShowScannerCommand.
                        ShowScannerCommand.Execute(null);
                    }
                    else
                    {
                        await PopupDialogService.ShowDialogAsync("PermissionDenied", Permission.Camera.ToString(), "Ok");
                    }
                }
                else
                {
                    await PopupDialogService.ShowDialogAsync("PermissionDenied", Permission.Location.ToString(), "Ok");
                }
            });
        }

        private async Task<Placemark> GetPlacemark(Location loc)
        {
            try
            {
                // Returns the first placemark, or null; any geocoding exception also becomes null,
                // which the caller treats as no internet.
                var placemarks = await Geocoding.GetPlacemarksAsync(loc.Latitude, loc.Longitude);
                return placemarks?.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sets status, message and visibility together; AddComponentCompleteClicked reads the
        /// status afterwards.
        /// </summary>
        public void ShowStatusMessage(string status, string message, bool show)
        {
            SuccessError = status;
            SuccessErrorMessage = message;
            SuccessView = show;
        }

        public string SaveScanHistory(String qrString, String catNo, String serialNo)
        {
            // Stores the scan marked incomplete, with the local time as text and an empty
            // alternate URL.
            ScanHistoryModel scanResult = new ScanHistoryModel
            {
                Url = qrString,
                Date = DateTime.Now.ToString(),
                IsScanComplete = false,
                CatalogNo = catNo,
                SerialNo = serialNo,
                AlternateUrl = string.Empty
            };
            // Returns whatever the database save returns.
            return App.Database.SaveScanHistory(scanResult);
        }

        /// <summary>
        /// Fire-and-forget report tied to EventId, with App.CurrentUser.EpicId sent as the contact
        /// email. The reply is stored but never read.
        /// </summary>
        private async void InserRecordToBrandProtection(string strComments)
        {
            ReportIssueModel reportIssueModel = new ReportIssueModel()
            {
                eventId = EventId,
                authenticationCode = string.Empty,
                serialNumber = SelectedProduct.SerialNumber,
                catalogNumber = SelectedProduct.catalogNumber,
                comments = strComments,
                contactEmail = App.CurrentUser.EpicId,
            };
            var dictParameters = await WebService.SendReport(reportIssueModel);
        }

        private async void RedirectToReplaceProductPage()
        {
            // Publishes the selected serial through App.SerialToAdd before pushing the replace
            // page with the lazily created BoMObject.
            App.SerialToAdd = this.SelectedProduct.SerialNumber;
            ReplaceComponentPage objReplace = new ReplaceComponentPage(BoMObject);
            await Navigation.PushAsync(objReplace);
        }
    }
}
