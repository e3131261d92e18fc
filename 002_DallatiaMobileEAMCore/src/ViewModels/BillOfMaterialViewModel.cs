/*
 * Drives a bill-of-materials screen for one product. It loads the product's component groups,
 * shows them as collapsible headers, and puts adding, replacing and removing components behind two
 * gates: a user permission check and a per-product authorisation code. Each component action
 * records itself in BoMAction. If the product is not yet authorised locally, the action opens the
 * code prompt, and AuthenticatClicked checks the code with the web service and then replays the
 * recorded action. The search box sends 16- or 17-character input through serial-number validation
 * before the catalogue search, then opens a single product page or a result list. Status, prompt
 * and alert panels are plain bindable flags set by these methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Views;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class BillOfMaterialViewModel : BaseViewModel
    {
        #region Props
        bool successView;
        private bool showActionMenus;
        bool sortOrder;
        string successError;
        string successErrorMessage;
        bool askAuthCode;
        bool failAuthentication;
        string authFailMessage;
        bool noBoM;
        public string AuthCode { get => authCode; set { if (authCode != value) { authCode = value; RaisePropertyChanged(nameof(AuthCode)); } } }

        /// <summary>
        /// Name of the component action waiting for authorisation ("Add", "Replace" or "Delete").
        /// Each action method sets it on entry and clears it once it navigates; AuthenticatClicked
        /// replays it and then clears it.
        /// </summary>
        private string BoMAction { get; set; }
        /// <summary>
        /// Set from the validation response's eventId when the authorisation code is accepted.
        /// </summary>
        public string EventId { get; set; }
        public bool SuccessView { get { return successView; } set { if (successView != value) { successView = value; RaisePropertyChanged(nameof(SuccessView)); } } }

        public bool ShowActionMenus { get => showActionMenus; set { if (showActionMenus != value) { showActionMenus = value; RaisePropertyChanged(nameof(ShowActionMenus)); } } }
        public bool NoBoM { get { return noBoM; } set { if (noBoM != value) { noBoM = value; RaisePropertyChanged(nameof(NoBoM)); } } }
        public bool AskAuthCode { get { return askAuthCode; } set { if (askAuthCode != value) { askAuthCode = value; RaisePropertyChanged(nameof(AskAuthCode)); } } }
        public bool FailAuthentication { get { return failAuthentication; } set { if (failAuthentication != value) { failAuthentication = value; RaisePropertyChanged(nameof(FailAuthentication)); } } }
        bool readOnlyUserAlert;

        public bool ReadOnlyUserAlert { get { return readOnlyUserAlert; } set { if (readOnlyUserAlert != value) { readOnlyUserAlert = value; RaisePropertyChanged(nameof(ReadOnlyUserAlert)); } } }
        public string SuccessError { get { return successError; } set { if (successError != value) { successError = value; RaisePropertyChanged(nameof(SuccessError)); } } }
        public string SuccessErrorMessage { get { return successErrorMessage; } set { if (successErrorMessage != value) { successErrorMessage = value; RaisePropertyChanged(nameof(SuccessErrorMessage)); } } }
        public string AuthFailMessage { get { return authFailMessage; } set { if (authFailMessage != value) { authFailMessage = value; RaisePropertyChanged(nameof(AuthFailMessage)); } } }
        BillOfMaterial objBOM;
        /// <summary>
        /// Created on first read, so the constructor can set SerialNumber before any product data
        /// is loaded. Assigning a different instance raises change notification; the lazy creation
        /// does not.
        /// </summary>
        public BillOfMaterial BOMObject { get { if (objBOM == null) { objBOM = new BillOfMaterial(); } return objBOM; } set { if (objBOM != value) { objBOM = value; RaisePropertyChanged(nameof(BOMObject)); } } }
        public ProductModel SelectedComponentProduct { get; set; }
        /// <summary>
        /// Serial number the user typed when it resolved to a SKU page. SearchClicked copies it
        /// onto a single found product, and searches with other input lengths reset it to empty.
        /// </summary>
        public string ClickedSerialNum { get; set; }
        private ObservableCollection<ProductGroup> allGroups;
        /// <summary>
        /// Full source of product groups, including the products of collapsed groups; the list
        /// binds to ExpandedGroups instead.
        /// </summary>
        public ObservableCollection<ProductGroup> AllGroups { get => allGroups; set { if (allGroups != value) { allGroups = value; RaisePropertyChanged(nameof(AllGroups)); } } }
        private ObservableCollection<ProductGroup> expandedGroups;
        /// <summary>
        /// Display copy of AllGroups rebuilt by UpdateListContent, index-aligned with AllGroups and
        /// holding products only for expanded groups.
        /// </summary>
        public ObservableCollection<ProductGroup> ExpandedGroups { get => expandedGroups; set { if (expandedGroups != value) { expandedGroups = value; RaisePropertyChanged(nameof(ExpandedGroups)); } } }

        private string authCode;

        public INavigation Navigation { get; set; }

        #endregion

        public BillOfMaterialViewModel(string serialNum, INavigation navigation)
        {
            Navigation = navigation;
            BOMObject.SerialNumber = serialNum;
            ShowActionMenus = false;
            // Not awaited, so the constructor returns while the groups are still loading;
            // ActivityView stays set until loading finishes.
            UpdateEpasProductsList();
        }
        #region CommandsProduct List View
        /// <summary>
        /// Expression-bodied, so every read of a command property creates a new Command instance.
        /// </summary>
        public ICommand OpenActionMenuCommand => new Command(OpenActionMenuClicked);
        public ICommand AddComponentCommand => new Command(AddComponentClicked);
        public ICommand ReplaceComponentCommand => new Command(ReplaceComponent);
        public ICommand SearchCommand => new Command<string>(SearchClicked);
        public ICommand TogglePanelCommand => new Command<object>(HeaderTapped);
        public ICommand SortCommand => new Command(SortClicked);
        public ICommand CloseCommand => new Command(CloseClicked);
        public ICommand AuthenticateAgainCommand => new Command(AuthenticateAgainClicked);
        public ICommand AuthenticatCommand => new Command(AuthenticatClicked);


        /// <summary>
        /// Submits the typed authorisation code together with the device's location, user and
        /// language, then re-runs whichever component action asked for the code. Any exception,
        /// including a BillOfMaterial with no Product, ends in the generic error panel.
        /// </summary>
        private async void AuthenticatClicked(object sender)
        {
            try
            {
                AskAuthCode = false;
                // Location and placemark are cached on App and looked up only when either is
                // missing. The code is never sent without both, because the request carries GPS
                // text, country and city.
                if (App.AppLocation == null || App.AppPlaceMark == null)
                {
                    App.AppLocation = await CommonHelperUtility.GetLocation();
                    if (App.AppLocation == null)
                    {
                        AuthCode = "";

                        ShowStatusMessage(AppResource.ErrorText, AppResource.LocationErrorText, true);
                        return;
                    }

                    App.AppPlaceMark = await CommonHelperUtility.GetPlacemark(App.AppLocation);
                    if (App.AppPlaceMark == null)
                    {
                        AuthCode = "";
                        ShowStatusMessage(AppResource.ErrorText, AppResource.LocationErrorText, true);
                        return;
                    }
                }
                ActivityView = true;
                // userId falls back to an empty string when there is no current user or no EpicId;
                // language is the UI culture's three-letter ISO code, such as "eng".
                ValidationModel validationModel = new ValidationModel
                {
                    serialNumber = BOMObject.Product.SerialNumber,
                    catalogNumber = BOMObject.Product.catalogNumber,
                    authCode = AuthCode,
                    gpsLocation = CommonHelperUtility.GpsText(App.AppLocation),
                    geolocationCountry = App.AppPlaceMark.CountryCode,
                    geolocationCity = App.AppPlaceMark.SubAdminArea,
                    userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "",
                    language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName
                };

                Dictionary<string, string> response = await WebService.ValidateProduct(validationModel);
                // handle validation response
                if (response.ContainsKey("errorCode"))
                {
                    // Only ERRCD00 counts as success. It flags the in-memory product as
                    // authorised, so later component actions skip the prompt; any other code shows
                    // the service's errorMessage in the failure panel.
                    if (response["errorCode"] == "ERRCD00")
                    {
                        BOMObject.Product.localAuthStatus = true;
                        EventId = response["eventId"];
                    }
                    else
                    {
                        AuthFailMessage = response["errorMessage"];
                        AskAuthCode = false;
                        FailAuthentication = true;
                    }
                }
                // The recorded action is replayed whatever the response was, even when it carries
                // no errorCode. The action method navigates only if localAuthStatus is now true.
                switch (BoMAction)
                {
                    case "Add":
                        AddComponentClicked(sender);
                        break;
                    case "Replace":
                        ReplaceComponent(sender);
                        break;
                    case "Delete":
                        RemoveComponentClicked(sender);
                        break;
                }
                ActivityView = false;
                BoMAction = string.Empty;
            }
            catch (Exception)
            {
                ActivityView = false;
                ShowStatusMessage(AppResource.ErrorText, AppResource.ErrorOccuredText, true);
            }
        }
        /// <summary>
        /// Switches from the failure panel back to the code prompt without touching the stored code
        /// or action.
        /// </summary>
        private void AuthenticateAgainClicked(object sender)
        {
            FailAuthentication = false;
            AskAuthCode = true;
        }
        /// <summary>
        /// Dismisses every overlay panel at once; BoMAction is left as it is.
        /// </summary>
        private void CloseClicked(object sender)
        {
            AskAuthCode = false;
            FailAuthentication = false;
            SuccessView = false;
            ReadOnlyUserAlert = false;
        }

        #endregion

        #region BoM Component Command
        public ICommand RemoveComponentCommand => new Command(RemoveComponentClicked);

        /// <summary>
        /// Three checks run in order. First, the user needs a non-empty UserType other than "Read
        /// Only" and BoMControl "Y", or the read-only alert shows. Second, the product must be
        /// authorised locally, or the code prompt opens with a blank code. Only then does it open
        /// the product picker for this BillOfMaterial. A null App.CurrentUser throws inside the try
        /// and is only written to the console.
        /// </summary>
        private async void AddComponentClicked(object sender)
        {
            ShowActionMenus = false;
            BoMAction = "Add";
            try
            {
                if (!string.IsNullOrEmpty(App.CurrentUser.UserType) && App.CurrentUser.UserType != "Read Only" && App.CurrentUser.BoMControl == "Y")
                {
                    if (BOMObject.Product.localAuthStatus)
                    {
                        App.CurrentOperation = string.Empty;
                        MyLibProdListPage myLibProdLstPage = new MyLibProdListPage(true, BOMObject);
                        // Cleared before navigating so a later authorisation does not replay an
                        // action that already ran.
                        BoMAction = string.Empty;
                        await Navigation.PushAsync(myLibProdLstPage);
                    }
                    else
                    {
                        AuthCode = "";
                        AskAuthCode = true;
                    }
                }
                else {
                    ReadOnlyUserAlert = true;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(" AddProductsTapped " + ex.Message);
            }
        }
        /// <summary>
        /// Same checks as AddComponentClicked, recorded as "Replace" so AuthenticatClicked routes
        /// back here after a successful code.
        /// </summary>
        private async void ReplaceComponent(object sender)
        {
            ShowActionMenus = false;
            BoMAction = "Replace";

            try
            {
                if (!string.IsNullOrEmpty(App.CurrentUser.UserType) && App.CurrentUser.UserType != "Read Only" && App.CurrentUser.BoMControl == "Y")
                {
                    if (BOMObject.Product.localAuthStatus)
                    {
                        // Replace and Remove open the same page. CurrentOperation is what tells
                        // the page to replace; this branch sets it, Add and Remove clear it.
                        App.CurrentOperation = "ReplaceComponent";
                        RemoveComponentPage myLibProdLstPage = new RemoveComponentPage(BOMObject);
                        BoMAction = string.Empty;
                        await Navigation.PushAsync(myLibProdLstPage);
                    }
                    else
                    {
                        AuthCode = "";
                        AskAuthCode = true;
                    }
                }
                else
                {
                    ReadOnlyUserAlert = true;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(" ReplaceProductsTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Same checks again, recorded as "Delete" so AuthenticatClicked routes back here; opens
        /// RemoveComponentPage with CurrentOperation cleared.
        /// </summary>
        private async void RemoveComponentClicked(object sender)
        {
            ShowActionMenus = false;
            BoMAction = "Delete";
            try
            {
                if (!string.IsNullOrEmpty(App.CurrentUser.UserType) && App.CurrentUser.UserType != "Read Only" && App.CurrentUser.BoMControl == "Y")
                {
                    if (BOMObject.Product.localAuthStatus)
                    {
                        App.CurrentOperation = string.Empty;
                        RemoveComponentPage myLibProdLstPage = new RemoveComponentPage(BOMObject);
                        BoMAction = string.Empty;
                        await Navigation.PushAsync(myLibProdLstPage);
                    }
                    else
                    {
                        AuthCode = "";
                        AskAuthCode = true;
                    }
                }
                else
                {
                    ReadOnlyUserAlert = true;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(" ReplaceProductsTapped " + ex.Message);
            }
        }

        /// <summary>
        /// The groups are not reordered here; the command only closes the action menu.
        /// </summary>
        private void SortClicked(object sender)
        {
            ShowActionMenus = false;
        }
        private void OpenActionMenuClicked(object sender)
        {
            this.ShowActionMenus = this.ShowActionMenus ? false : true;
        }

        #endregion

        #region SEARCH METHODS

        /// <summary>
        /// Returns null when the outcome was already handled (web page opened, error dialog or
        /// alert shown) or an exception occurred. It returns an empty list when the service found
        /// nothing, and the parsed products otherwise. SearchClicked runs it off the UI thread, so
        /// navigation and dialogs are posted to the main thread.
        /// </summary>
        public async Task<List<ProductModel>> Search(string searchBarText)
        {
            try
            {
                var searchTerm = searchBarText.ToUpper();

                bool perfectMatch = false;
                // Only input of 16 or 17 characters is treated as a serial number and checked with
                // ValidateSerial first. Any other length goes straight to the catalogue search
                // with ClickedSerialNum cleared.
                if (searchTerm.Length == 16 || searchTerm.Length == 17)
                {
                    ValidationModel vModel = new ValidationModel
                    {
                        serialNumber = searchTerm
                    };

                    ValidateSerialResponse dict = await WebService.ValidateSerial(vModel);
                    {
                        // The outer check ignores case but the inner one does not. A code such as
                        // "errcd00" therefore clears ClickedSerialNum and searches with the serial
                        // number itself.
                        if (!string.IsNullOrEmpty(dict.ErrorCode) && dict.ErrorCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                        {
                            // Handle response
                            if (dict.ErrorCode == "ERRCD00")
                            {
                                string status = dict.URL;
                                if (status.Contains("skuPage"))
                                {
                                    // The SKU is the text between the last "skuPage." and the next
                                    // dot. For a URL ending "skuPage.ABC123.html", the first split
                                    // leaves "ABC123.html" and the second gives "ABC123", which
                                    // becomes the search term with perfectMatch set.
                                    var list = status.Split(new string[] { "skuPage." }, StringSplitOptions.None);
                                    var list2 = list.Last();
                                    var list3 = list2.Split(new string[] { "." }, StringSplitOptions.None);
                                    string searchString = list3.FirstOrDefault();
                                    var searchSerialNum = searchTerm;
                                    searchTerm = searchString;
                                    perfectMatch = true;
                                    ClickedSerialNum = searchSerialNum;
                                }
                                else if (Uri.IsWellFormedUriString(status.GetUri().ToString(), UriKind.Absolute))
                                {
                                    WebPageView myLibproductlist = new WebPageView();
                                    myLibproductlist.pageUrl = status.ToString();
                                    myLibproductlist.titleStr = string.Empty;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await Navigation.PushAsync(myLibproductlist);
                                    });
                                    return null;
                                }
                            }
                            else
                            {
                                ClickedSerialNum = string.Empty;
                            }
                        }
                        else
                        {
                            // Any code other than success shows the service's message and ends the
                            // search with null.
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, string.Format(dict.ErrorMessage), AppResource.OKText);
                            });
                            return null;
                        }
                    }
                }
                else
                {
                    ClickedSerialNum = string.Empty;
                }
                // perfectMatch is true only when a serial number was resolved to a SKU through the
                // skuPage URL.
                var searchModel = new SearchModel()
                {
                    searchTerms = searchTerm,
                    flag = perfectMatch
                };
                var searchResult = await WebService.Search(searchModel);
                // A response without searchResults is treated as an error, and its errorMessage is
                // shown as an alert.
                if (searchResult.ContainsKey("searchResults"))
                {
                    return SearchResultParser.ParseSearchResult(searchResult);
                }
                else
                {
                    CommonHelperUtility.ShowAlertAsync(new Alert() { Title = AppResource.AlertText, PrimaryText = searchResult["errorMessage"].ToString() });
                    return null;
                }
            }
            catch (Exception ex)
            {
                // A null searchBarText fails at ToUpper and also ends here with null.
                System.Console.WriteLine(" Search  :  " + ex.Message);
                return null;
            }

        }



        #endregion
        /// <summary>
        /// Groups must be loaded before UpdateListContent runs, because it iterates AllGroups to
        /// build the displayed copy.
        /// </summary>
        public async Task UpdateEpasProductsList()
        {
            await GetProductsGroups();
            UpdateListContent();
            ActivityView = false;
        }

        /// <summary>
        /// Runs Search on a thread-pool thread, then continues here to navigate. Null means Search
        /// already dealt with the outcome; one product opens its page, several open a list, and
        /// zero shows a no-result alert.
        /// </summary>
        public async void SearchClicked(string searchText)
        {
            ActivityView = true;
            List<ProductModel> productList = new List<ProductModel>();
            await System.Threading.Tasks.Task.Run(async () =>
            {

                productList = await Search(searchText);
            });
            if (productList == null)
            {
                ActivityView = false;
                return;
            }
            if (productList.Count > 0)
            {
                if (productList.Count == 1)
                {
                    ProductViewModel model = new ProductViewModel
                    {
                        Product = productList.FirstOrDefault(),
                    };
                    // Overwrites the product's serial number with ClickedSerialNum, which is empty
                    // unless the search began from a serial that resolved to a SKU page.
                    model.Product.SerialNumber = ClickedSerialNum;
                    await Navigation.PushAsync(new ProductPage(model));
                }
                else
                {
                    var productListVM = new ProductListViewModel(productList);
                    await Navigation.PushAsync(new ProductListPage(productListVM));
                }
            }
            else
            {
                CommonHelperUtility.ShowAlertAsync(new Alert() { Title = AppResource.ErrorText, PrimaryText = "No result found." });
            }
            ActivityView = false;
        }
        /// <summary>
        /// The tapped header carries a group from ExpandedGroups, not from AllGroups, so its
        /// position is found there and the same index toggles the source group. This depends on
        /// UpdateListContent building exactly one display group per source group in the same order.
        /// </summary>
        public void HeaderTapped(object sender)
        {
            if (!(sender is Button button))
                return;
            if (!(button.CommandParameter is ProductGroup grp))
                return;

            var i = ExpandedGroups.IndexOf(grp);
            AllGroups[i].Expanded = !AllGroups[i].Expanded;
            UpdateListContent();
        }
        /// <summary>
        /// Every source group gets a fresh header copy whose ProductCount is the source group's
        /// full count, so a collapsed group of 5 products still reports 5 while holding none.
        /// Products are copied only into expanded groups, and the new collection replaces
        /// ExpandedGroups in one step with a single change notification.
        /// </summary>
        public void UpdateListContent()
        {
            var sortedCollection = new ObservableCollection<ProductGroup>();
            foreach (var group in AllGroups)
            {

                var sortedGroup = new ProductGroup(group.Title, group.ShortName, group.Expanded, group.IconURL, "");
                sortedGroup.ProductCount = group.Count;
                if (group.Expanded)
                {
                    foreach (var ProductObj in group)
                    {
                        sortedGroup.Add(ProductObj);
                    }
                }
                sortedCollection.Add(sortedGroup);
            }
            ExpandedGroups = sortedCollection;
        }

        #region SERVICE CALLS
        /// <summary>
        /// NoBoM is reset first and set again only when the fetched collection is empty; the
        /// previous collection is cleared before the new one is assigned.
        /// </summary>
        public async Task GetProductsGroups()
        {
            ActivityView = true;
            NoBoM = false;
            if (AllGroups != null)
            {


                AllGroups.Clear();
            }
            AllGroups = await BOMObject.GetAllProductGroups();
            if (AllGroups.Count == 0)
            {
                NoBoM = true;
            }
            ActivityView = false;

        }




        /// <summary>
        /// Looks up every child catalogue number of this bill of materials in one request. The
        /// search term is a fixed placeholder and the SKUs filter carries the numbers; like Search,
        /// it returns null on an error response or exception.
        /// </summary>
        public async Task<List<ProductModel>> SearchSKUs()
        {
            try
            {
                SearchModel searchModel = new SearchModel()
                {
                    searchApplication = "dallatiaMCCBSKUs",
                    searchTerms = "ignore"
                };
                SearchFiltersModel skuFilterModel = new SearchFiltersModel()
                {
                    filterName = "SKUs",
                    filterValue = BOMObject.ChildrenCatalog.ToArray()
                };
                searchModel.filters.Add(skuFilterModel);
                var searchResult = await WebService.Search(searchModel);
                if (searchResult.ContainsKey("searchResults"))
                {
                    return SearchResultParser.ParseSearchResult(searchResult);
                }
                else
                {
                    CommonHelperUtility.ShowAlertAsync(new Alert() { Title = "Alert", PrimaryText = searchResult["errorMessage"].ToString() });
                    return null;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(" Search  :  " + ex.Message);
                return null;
            }
        }
        #endregion




        /// <summary>
        /// Fills the status panel; passing show false hides the panel but still overwrites its
        /// texts.
        /// </summary>
        public void ShowStatusMessage(string status, string message, bool show)
        {
            SuccessError = status;
            SuccessErrorMessage = message;
            SuccessView = show;
        }
    }
}
