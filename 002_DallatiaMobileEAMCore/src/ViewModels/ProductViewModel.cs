/*
 * Loads and manages one product's detail screen: it fills in catalog data, favourite and library
 * state, serial information and the user's entitlements, and it runs the authentication,
 * registration and document-navigation flows. GetProductDetails replaces Product with a merged
 * copy and then calls checkFavouriteStatus. That method starts GetSerialInfo when the product has
 * a serial. GetSerialInfo caches SerialInfo and sets IsBoM, IsEnovia and the user's control flags,
 * which AuthenticateProduct and NavigateToEnoviaPage read later. The product is shared with
 * App.Database, with App.CurrentUser and, on navigation, with App.BoMComponent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.Views;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// Every bindable property raises its change event only when the new value differs from the
    /// stored one, so assigning the same value twice notifies once.
    /// </summary>
    public class ProductViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for Product. FavoriteStatus and LocalAuthStatus read and write flags on
        /// this object instead of keeping their own fields.
        /// </summary>
        private ProductModel product;
        private string failMessage;
        /// <summary>
        /// This is a public field, not a property, so assigning it raises no change event.
        /// checkFavouriteStatus executes it with the favourite flag it computed.
        /// </summary>
        public ICommand SetFavouriteCommand;
        private string failSerialMessage;
        private bool showProgress;
        private bool isBoM;
        private Thickness margin;
        private bool isEnovia;
        /// <summary>
        /// Mirrors product.localAuthStatus for binding. Code that changes one assigns the other
        /// next to it.
        /// </summary>
        private bool authStatus;
        private UserEntitlements entitlements;
        private string altSerialNum;

        public INavigation Navigation { get; set; }
        public bool AuthStatus
        {
            get
            {
                return authStatus;
            }

            set
            {
                if (authStatus != value)
                {
                    authStatus = value;
                    RaisePropertyChanged("AuthStatus");
                }
            }
        }
        public Thickness Margin
        {
            get
            {
                return margin;
            }

            set
            {
                if (margin != value)
                {
                    margin = value;
                    RaisePropertyChanged("Margin");
                }
            }
        }
        public bool IsBoM
        {
            get
            {
                return isBoM;
            }

            set
            {
                if (isBoM != value)
                {
                    isBoM = value;
                    RaisePropertyChanged("IsBoM");
                }
            }
        }
        public bool IsEnovia
        {
            get
            {
                return isEnovia;
            }

            set
            {
                if (isEnovia != value)
                {
                    isEnovia = value;
                    RaisePropertyChanged("IsEnovia");
                }
            }
        }
        /// <summary>
        /// Turned on at the start of GetSerialInfo and back off only at its end.
        /// </summary>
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

        /// <summary>
        /// Holds the latest non-empty event id returned by ValidateSerial. A response without one
        /// leaves the previous id in place.
        /// </summary>
        public string EventId { get; set; }

        /// <summary>
        /// GetProductDetails replaces the whole object here, which raises Product once instead of
        /// an event per field.
        /// </summary>
        public ProductModel Product
        {
            get { return product; }
            set
            {
                if (product != value)
                {
                    product = value;
                    RaisePropertyChanged("Product");
                }
            }
        }

        /// <summary>
        /// Reads and writes the flag on the current product, so Product must be set before this is
        /// used.
        /// </summary>
        public bool FavoriteStatus
        {
            get
            {
                return product.favoriteStatus;
            }
            set
            {
                if (product.favoriteStatus != value)
                {
                    product.favoriteStatus = value;
                    RaisePropertyChanged("FavoriteStatus");
                }
            }
        }

        /// <summary>
        /// The getter returns false while there is no product. Changes raise LocalAuthStatus but
        /// not AuthStatus.
        /// </summary>
        public bool LocalAuthStatus
        {
            get
            {
                if (product == null)
                {
                    return false;
                }

                return product.localAuthStatus;
            }
            set
            {
                if (product.localAuthStatus != value)
                {
                    product.localAuthStatus = value;
                    RaisePropertyChanged("LocalAuthStatus");
                }
            }
        }

        /// <summary>
        /// ValidateSerialProduct sets this on the location, geocoding and server-error failure
        /// paths.
        /// </summary>
        public string FailMessage
        {
            get { return failMessage; }
            set
            {
                if (failMessage != value)
                {
                    failMessage = value;
                    RaisePropertyChanged("FailMessage");
                }
            }
        }
        public string FailSerialMessage
        {
            get { return failSerialMessage; }
            set
            {
                if (failSerialMessage != value)
                {
                    failSerialMessage = value;
                    RaisePropertyChanged("FailSerialMessage");
                }
            }
        }


        public string AlternateUrl { get; set; }
        /// <summary>
        /// Cached result of the serial query. GetSerialInfo and GotoEnoviaDocumentsCommand query
        /// only while this is null.
        /// </summary>
        public SerialInfoResponseModel SerialInfo { get; set; }
        public UserEntitlements Entitlements
        {
            get
            {
                return entitlements;
            }
            set
            {
                if (entitlements != value)
                {
                    entitlements = value;
                    RaisePropertyChanged("Entitlements");
                }
            }
        }
        /// <summary>
        /// Taken from the first Serial_Info entry in GetSerialInfo.
        /// </summary>
        public string AltSerialNum
        {
            get
            {
                return altSerialNum;
            }
            set
            {
                if (altSerialNum != value)
                {
                    altSerialNum = value;
                    RaisePropertyChanged("AltSerialNum");
                }
            }
        }
        public ProductViewModel()
        {
            ShowProgress = false;
            Margin = new Thickness(0);
        }

        /// <summary>
        /// Expression-bodied, so each read of the property builds a new Command around
        /// AuthenticateProduct.
        /// </summary>
        public ICommand AuthenticateProductCommand => new Command(AuthenticateProduct);

        /// <summary>
        /// Searches by the current catalog number, then merges the first hit into a new
        /// ProductModel that keeps the locally known fields.
        /// </summary>
        public async Task GetProductDetails()
        {
            // Keeps the pre-search product, because Product is reassigned below and the local
            // fields must be copied from the old object.
            ProductModel tempProduct = Product;

            SearchModel search = new SearchModel();
            search.searchTerms = Product.catalogNumber;
            // A case-insensitive "Y" assembly flag switches the search to a different application.
            // Otherwise the SearchModel default is used.
            if (!string.IsNullOrEmpty(Product.AssemblyFlag) && Product.AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                search.searchApplication = "dallatiaMCCBPF";
            }
            var results = await WebService.Search(search);
            // The "searchResults" key marks a successful search. Without it, the service's own
            // errorMessage text is shown.
            if (results.ContainsKey("searchResults"))
            {
                List<ProductModel> resultProducts = Helpers.SearchResultParser.ParseSearchResult(results);

                // Only the first parsed result is used. Any further matches are ignored.
                if (resultProducts.Count > 0)
                {
                    ProductModel resProduct = resultProducts.FirstOrDefault();
                    // Identity and library fields come from the old product, and catalog content
                    // and flags come from the search result. A null AssemblyFlag becomes "N".
                    // IsRegional is true if either side is true: an old value of false and a
                    // result value of true gives true.
                    Product = new ProductModel
                    {
                        localAuthStatus = tempProduct.localAuthStatus,
                        libraryProductId = tempProduct.libraryProductId,
                        SerialNumber = tempProduct.SerialNumber,
                        catalogNumber = tempProduct.catalogNumber,
                        libraryType = tempProduct.libraryType,
                        favoriteStatus = tempProduct.favoriteStatus,
                        dateTime = tempProduct.dateTime,
                        Overview = resProduct.Overview,
                        GeneralSpecifications = resProduct.GeneralSpecifications,
                        ProductSpecification = resProduct.ProductSpecification,
                        Resources = resProduct.Resources,
                        ImageLeft = resProduct.ImageLeft,
                        productImage = resProduct.productImage,
                        ImageRight = resProduct.ImageRight,
                        ParentFlag = resProduct.ParentFlag,
                        SerialAuthFlag = resProduct.SerialAuthFlag,
                        RegFlag = resProduct.RegFlag,
                        RptFlag = resProduct.RptFlag,
                        RegFormId = resProduct.RegFormId,
                        AssemblyFlag = tempProduct.AssemblyFlag != null ? tempProduct.AssemblyFlag : "N",
                        NTLTFlag = resProduct.NTLTFlag,
                        NTLTUrl = resProduct.NTLTUrl,
                        UrlUsage = resProduct.UrlUsage,
                        OpenType = resProduct.OpenType,
                        ButtonName = resProduct.ButtonName,
                        UrlLink = resProduct.UrlLink,
                        IsRegional = tempProduct.IsRegional ? tempProduct.IsRegional : resProduct.IsRegional,
                        CountryList = resProduct.CountryList,
                        DocLanguageList = resProduct.DocLanguageList,
                    };
                    // Syncs the bindable flag with the preserved local status before the library
                    // check can raise it further.
                    AuthStatus = Product.localAuthStatus;

                    // Awaited, so favourite and auth state from the library are applied before
                    // GetProductDetails returns.
                    await checkFavouriteStatus();
                }
                else
                {
                    // The search succeeded but parsed to no products, so a generic fetch error is
                    // shown instead of the service message.
                    CommonHelperUtility.ShowAlertAsync(new Alert()
                    {
                        Type = AppResource.ErrorText,
                        PrimaryText = AppResource.FetchErrorText
                    });
                }
            }
            else
            {
                CommonHelperUtility.ShowAlertAsync(new Alert()
                {
                    Type = AppResource.ErrorText,
                    PrimaryText = results["errorMessage"].ToString()
                });
            }
        }

        /// <summary>
        /// Scans the user's saved library for an entry matching this product. It marks the product
        /// as favourite and, where the entry says so, as authenticated.
        /// </summary>
        public async Task checkFavouriteStatus()
        {
            try
            {
                var queryData = await WebService.QueryLibraryData();
                // When the query reports an error or has no products, the favourite state is left
                // untouched, but the serial lookup below still runs.
                if (!queryData.ContainsKey("errorMessage") && queryData.ContainsKey("products"))
                {
                    // Each library item is a flat string dictionary indexed by the keys
                    // serialNumber, catalogNumber and localAuthStatus.
                    var library = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(queryData["products"].ToString());
                    bool favoriteStatus = false;
                    foreach (var item in library)
                    {
                        // Serial match: the catalog number compares exactly and the serial ignores
                        // case. For example, product serial "ab12" matches entry "AB12" with the
                        // same catalog number.
                        if (!string.IsNullOrEmpty(Product.SerialNumber) && !string.IsNullOrEmpty(item["serialNumber"]) && item["catalogNumber"] == Product.catalogNumber && item["serialNumber"].Equals(Product.SerialNumber, StringComparison.OrdinalIgnoreCase))
                        {
                            favoriteStatus = true;
                            // A "Y" only ever raises AuthStatus to true. Nothing in this loop
                            // lowers it.
                            if (item["localAuthStatus"] == "Y")
                            {
                                AuthStatus = true;
                                Product.localAuthStatus = AuthStatus;
                            }
                        }
                        // Serial-less match: both serials must be empty. A serialised product
                        // never matches a serial-less entry, and the reverse also holds.
                        if (string.IsNullOrEmpty(Product.SerialNumber) && string.IsNullOrEmpty(item["serialNumber"]) && item["catalogNumber"] == Product.catalogNumber)
                        {
                            favoriteStatus = true;
                            if (item["localAuthStatus"] == "Y")
                            {
                                AuthStatus = true;
                                Product.localAuthStatus = AuthStatus;
                            }
                        }
                    }

                    // The field is written first, so the FavoriteStatus setter below finds no
                    // change and raises nothing. The new value is passed on through
                    // SetFavouriteCommand.
                    product.favoriteStatus = favoriteStatus;
                    FavoriteStatus = favoriteStatus;
                    SetFavouriteCommand.Execute(favoriteStatus);
                }
                // GetSerialInfo is started without await, so this method can return while serial
                // info and entitlements are still loading.
                if (product != null && !string.IsNullOrEmpty(product.SerialNumber))
                {
                    GetSerialInfo();
                }

            }
            catch (Exception e)
            {
                // Any failure is only logged and swallowed, and favourite state keeps whatever was
                // set before the failure.
                Console.WriteLine("checkFavouriteStatus - " + e.Message);
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await the save or observe its errors.
        /// </summary>
        public async void SaveRecentProduct()
        {
            await App.Database.SaveRecentProduct(Product);
        }

        /// <summary>
        /// Sends "add" when FavoriteStatus is already true and "delete" otherwise, so callers set
        /// FavoriteStatus to the desired state before calling.
        /// </summary>
        public async Task UpdateFavoriteStatus()
        {
            Dictionary<string, object> res = new Dictionary<string, object>();
            string userAction = "delete";

            if (FavoriteStatus)
            {
                userAction = "add";
            }
            Product.userAction = userAction;
            // The assembly flag sent to the server follows IsBoM, overwriting whatever the product
            // carried.
            Product.AssemblyFlag = IsBoM ? "Y" : "N";
            res = await WebService.UpdateEpasLibraryData(Product);

            // "ERRCD00" under the lowercase key errormessage means success. For an add, the new
            // library id is read from the first LibraryProductItems entry. Both adds and deletes
            // are then saved locally.
            if (res.ContainsKey("errormessage") && res["errormessage"].ToString() == "ERRCD00")
            {
                if (FavoriteStatus)
                {
                    var libraryProducts = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(res["LibraryProductItems"].ToString());
                    Product.libraryProductId = libraryProducts.FirstOrDefault()["libraryProductId"];
                    await PopupDialogService.ShowSuccessDialogAsync(AppResource.ProdAddedLibraryText);
                }
                await App.Database.SaveProduct(Product);
            }
            else if (res.ContainsKey("errormessage") && res["errormessage"].ToString().Contains("internet"))
            {
                CommonHelperUtility.ShowAlertAsync(new Alert()
                {
                    Type = AppResource.ErrorText,
                    PrimaryText = res["errormessage"].ToString()
                });
            }
            else
            {
                CommonHelperUtility.ShowAlertAsync(new Alert()
                {
                    Type = AppResource.ErrorText,
                    PrimaryText = AppResource.ProdAddLibErrorText
                });
            }
        }

        /// <summary>
        /// Returns true only when the server answers ERRCD00. It needs a device location and a
        /// reverse-geocoded placemark to build the request.
        /// </summary>
        public async Task<bool> ValidateSerialProduct(string SerialNoStr)
        {
            // No location means no request is sent. The location error text is set instead.
            var location = await CommonHelperUtility.GetLocation();
            if (location != null)
            {
                // A null placemark, which includes any geocoding exception, is reported with the
                // no-internet text.
                Placemark plcm = await GetPlacemark(location);
                if (plcm != null)
                {
                    // Coordinates are rounded to six decimals, e.g. 52.3702157 gives "52.370216".
                    // The text uses the invariant culture, so the decimal separator is always a point.
                    ValidationModel validation = new ValidationModel
                    {
                        serialNumber = SerialNoStr,
                        catalogNumber = Product.catalogNumber,
                        geolocationCountry = plcm.CountryCode,
                        geolocationCity = plcm.SubAdminArea,
                        gpsLocation = CommonHelperUtility.GpsText(location),
                        userId = (App.CurrentUser != null && App.CurrentUser.EpicId != null) ? App.CurrentUser.EpicId : "",
                        language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName

                    };

                    // Sends the serial, catalog number, country, sub-admin area, coordinates, user
                    // id or an empty string, and the UI language's three-letter code.
                    ValidateSerialResponse serialNotNull = await WebService.ValidateSerial(validation);
                    if (!string.IsNullOrEmpty(serialNotNull.EventId))
                    {
                        EventId = serialNotNull.EventId;
                    }
                    // An empty error code falls through to return false without setting
                    // FailMessage.
                    if (!string.IsNullOrEmpty(serialNotNull.ErrorCode))
                    {
                        switch (serialNotNull.ErrorCode)
                        {
                            case "ERRCD00":
                                // Only on success is the validated serial stored on the product.
                                product.SerialNumber = SerialNoStr;
                                return true;
                            // ERRCD03 is handled the same way as any other non-success code.
                            case "ERRCD03":
                                FailMessage = serialNotNull.ErrorMessage;
                                return false;
                            default:
                                FailMessage = serialNotNull.ErrorMessage;
                                return false;
                        }

                    }
                    return false;
                }
                else
                {
                    FailMessage = AppResource.NoInternetText;
                    return false;
                }
            }
            else
            {
                FailMessage = AppResource.LocationErrorText;
                return false;
            }
        }
        /// <summary>
        /// Returns the first reverse-geocoded placemark, or null when there is none or geocoding
        /// throws.
        /// </summary>
        private async Task<Placemark> GetPlacemark(Location loc)
        {
            try
            {
                IEnumerable<Placemark> placemarks = await Geocoding.GetPlacemarksAsync(loc.Latitude, loc.Longitude);
                return placemarks?.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches serial info at most once per view model, then applies the user's entitlements
        /// and sets the BoM and document flags. Callers that read the values next await it. Needs
        /// a serial of at least three characters, or Substring throws.
        /// </summary>
        public async Task GetSerialInfo()
        {
            ShowProgress = true;
            if (SerialInfo == null)
            {
                // The plant code is the first three characters of the serial, so "ABC12345" gives
                // "ABC".
                SerialInfoRequestModel serialInfoRequest = new SerialInfoRequestModel()
                {
                    SerialNumbers = new List<string> { product.SerialNumber },
                    PlantCode = product.SerialNumber.Substring(0, 3),
                    SerializationType = "1"
                };
                SerialInfo = await WebService.QuerySerialInfo(serialInfoRequest);
            }

            // Only the first Serial_Info entry is read for the TDM number and the alternate
            // serial.
            if (SerialInfo != null && SerialInfo.Serial_Info != null)
            {
                Product.TDMRefNum = SerialInfo.Serial_Info[0].TDMNum;
                AltSerialNum = SerialInfo.Serial_Info[0].AltSerialNum;
            }
            // Unlike SerialInfo, entitlements are fetched again on every call.
            Entitlements = await ManagedWebService.GetUserEntitlements(product.SerialNumber);
            // A non-empty UserType means entitlements apply. Missing control values become "N",
            // and the product flags are true only for an exact, case-sensitive "Y". For example, a
            // null BomControl gives "N" and then false.
            if (Entitlements != null && !string.IsNullOrEmpty(Entitlements.UserType))
            {
                if (App.CurrentUser != null)
                {
                    App.CurrentUser.UserType = Entitlements.UserType;
                }
                // When AccessControls is null, the user type is updated but the previous control
                // values and product flags stay as they were.
                if (Entitlements.AccessControls != null)
                {
                    App.CurrentUser.BoMControl = string.IsNullOrEmpty(Entitlements.AccessControls.BomControl) ? "N" : Entitlements.AccessControls.BomControl;
                    App.CurrentUser.DocControl = string.IsNullOrEmpty(Entitlements.AccessControls.DocControl) ? "N" : Entitlements.AccessControls.DocControl;
                    App.CurrentUser.PurchaseControl = string.IsNullOrEmpty(Entitlements.AccessControls.PurchaseControl) ? "N" : Entitlements.AccessControls.PurchaseControl;
                    Product.BomControl = App.CurrentUser.BoMControl == "Y" ? true : false;
                    Product.DocControl = App.CurrentUser.DocControl == "Y" ? true : false;
                    Product.PurchaseControl = App.CurrentUser.PurchaseControl == "Y" ? true : false;
                }
            }
            else
            {
                // Without usable entitlements, all controls reset to "N" and false, but only when
                // a current user exists. Otherwise the product flags are left unchanged.
                if (App.CurrentUser != null)
                {
                    App.CurrentUser.UserType = string.Empty;
                    App.CurrentUser.BoMControl = "N";
                    App.CurrentUser.DocControl = "N";
                    App.CurrentUser.PurchaseControl = "N";
                    Product.BomControl = false;
                    Product.DocControl = false;
                    Product.PurchaseControl = false;
                }
            }
            // BoM applies when the product flag is exactly "Y", or when the first serial entry's
            // flag is "Y" in any case.
            if (Product.AssemblyFlag == "Y" || (SerialInfo != null && SerialInfo.Serial_Info != null && !string.IsNullOrEmpty(SerialInfo.Serial_Info[0].AssemblyFlag) && SerialInfo.Serial_Info[0].AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase)))
            {
                SetBomMargin(true);
                IsBoM = true;
            }
            else
            {
                SetBomMargin(false);
                IsBoM = false;
            }
            // Reads DocControl after the entitlement step above, so it may reflect this call or an
            // earlier one.
            if (App.CurrentUser?.DocControl == "Y")
            {
                IsEnovia = true;
            }
            else
            {
                IsEnovia = false;
            }
            ShowProgress = false;
        }

        /// <summary>
        /// Runs from a command as async void. It collects a serial if needed, shows the
        /// authentication dialog, then follows the chosen next action.
        /// </summary>
        private async void AuthenticateProduct()
        {
            // Falls back to the catalog image when no authentication image is set yet.
            Product.ProdAuthImage = string.IsNullOrEmpty(Product.ProdAuthImage) ? Product.productImage : Product.ProdAuthImage;
            if (!Product.localAuthStatus)
            {

                bool validationSuccess = false;

                // Without a serial, the dialog collects one. GetSerialInfo is awaited, so the
                // result actions below can use SerialInfo.
                if (string.IsNullOrEmpty(Product.SerialNumber))
                {
                    //Show serial popup
                    SerialValidationEventArgs result = await PopupDialogService.AskSerialNumberDialogAsync(Product, null);
                    // The dialog's own result decides success. Serial info is loaded only if the
                    // dialog returns a non-empty serial.
                    validationSuccess = result.ValidationResult;

                    if (result.SelectedProduct != null)
                    {
                        Product.SerialNumber = result.SelectedProduct.SerialNumber;
                        if (!string.IsNullOrEmpty(Product.SerialNumber))
                        {
                            await GetSerialInfo();
                        }
                    }
                }
                else
                {
                    // An already-known serial is treated as validated here without another server
                    // check.
                    validationSuccess = true;
                }

                if (validationSuccess)
                {
                    // TryAgain and ReportIssue are always offered, RegisterProduct only with
                    // RegFlag, and BuyTestData only with RptFlag. With neither flag the list is
                    // TryAgain, ReportIssue, OK, and with either flag no OK is added.
                    List<string> actionList = new List<string>();
                    actionList.Add("TryAgain");
                    actionList.Add("ReportIssue");
                    if (Product.RegFlag)
                    {
                        actionList.Add("RegisterProduct");
                    }

                    if (Product.RptFlag)
                    {
                        //Report
                        actionList.Add("BuyTestData");
                    }

                    if (actionList.Count == 2)
                    {
                        actionList.Add("OK");
                    }

                    AuthenticationEventArgs result = await PopupDialogService.ShowAuthenticationDialogAsync(Product, actionList);
                    // A successful dialog only ever sets the local status to true. A failed one
                    // leaves it as it was.
                    if (result.AuthenticationResult)
                    {
                        Product.localAuthStatus = true;
                    }

                    AuthStatus = Product.localAuthStatus;

                    // NavigateToEnovia is set only by GotoEnoviaDocumentsCommand and never
                    // cleared, so once set every later authentication ends at the document page.
                    if (!NavigateToEnovia)
                    {
                        if (result.NextAction.Equals("BuyTestData"))
                        {
                            if (SerialInfo != null && !String.IsNullOrEmpty(SerialInfo.Serial_Info[0].Date))
                            {
                                // The server date is parsed with the current culture and
                                // reformatted as day, abbreviated month and four-digit year.
                                Product.ManufactDate = DateTime.Parse(SerialInfo.Serial_Info[0].Date).ToString("dd-MMM-yyyy");
                            }
                            await Navigation.PushAsync(new TestReportsPage(Product));
                        }
                        else if (result.NextAction.Equals("RegisterProduct"))
                        {
                            await RegisterProduct();
                        }
                    }
                    else
                    {
                        // Not awaited. NavigateToEnoviaPage itself returns early unless the
                        // product is locally authenticated.
                        NavigateToEnoviaPage();
                    }
                }
            }
            else
            {
                await PopupDialogService.ShowDialogAsync("Info.", AppResource.ProdAlreadyAuthText, "Ok");

            }
        }

        /// <summary>
        /// With flag true, iOS gets a vertical margin of -10 with zero horizontal margin, Android
        /// gets zero, and other platforms keep the current margin. With flag false, every platform
        /// gets zero.
        /// </summary>
        public void SetBomMargin(bool flag)
        {
            if (flag)
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        Margin = new Thickness(0, -10);
                        return;
                    case Device.Android:
                        Margin = new Thickness(0);
                        return;
                    default:
                        return;
                }
            }
            Margin = new Thickness(0);
        }

        private bool NavigateToEnovia
        {
            get;
            set;
        }

        /// <summary>
        /// Opens the document list only for an authenticated product whose user has DocControl "Y".
        /// Otherwise it shows a request-access alert.
        /// </summary>
        private async void NavigateToEnoviaPage()
        {
            // if product is not qualified then no need to navigate to the enovia screen
            if (!Product.localAuthStatus)
                return;

            if (!string.IsNullOrEmpty(App.CurrentUser.DocControl) && App.CurrentUser.DocControl == "Y")
            {
                App.BoMComponent = Product;
                var serialEntry = SerialInfo?.Serial_Info?.FirstOrDefault();
                // Joins the first serial entry's ERP order and line numbers and appends "*". Order
                // "4500" and line "10" give "450010*", and no serial info gives just "*".
                App.BoMComponent.ERPOrderNumber = (serialEntry?.ERPOrderNum ?? string.Empty) + (serialEntry?.ERPLineNum ?? string.Empty) + "*";
                await Navigation.PushAsync(new EnoviaDocumentListPage());
            }
            else
            {
                await PopupDialogService.ShowAlertAsync(new Alert() { PopUpHeader = AppResource.RequestAccessText, PopUpIcon = "AlertTrianglePageIcon", Title = AppResource.RequestAccessText, PrimaryText = AppResource.RequestAccessMsgText, SecodaryText = AppResource.RequestAccessMsgText, OKText = "Ok" });
            }
        }

        /// <summary>
        /// Sets the navigation flag first, so an unauthenticated product goes through
        /// AuthenticateProduct, which then routes to the document page.
        /// </summary>
        public ICommand GotoEnoviaDocumentsCommand => new Command(async () =>
        {
            NavigateToEnovia = true;
            if (Product != null && Product.localAuthStatus)
            {
                // GetSerialInfo is awaited, so the navigation below reads the filled-in SerialInfo.
                if (SerialInfo == null)
                    await GetSerialInfo();
                NavigateToEnoviaPage();
             }
            else
             { 
                 // Not awaited, so the command returns while the authentication dialogs are still
                 // open.
                 AuthenticateProduct();
             } 
        });

        /// <summary>
        /// Appends the first serial entry's alternate serial directly to the product's NTLT URL,
        /// with no separator. A launch failure shows the generic error dialog.
        /// </summary>
        public ICommand OpenNTLTUrlCommand => new Command(async () =>
        {
            if (!String.IsNullOrEmpty(Product.NTLTUrl) && SerialInfo != null && SerialInfo.Serial_Info != null)
            {
                try
                {
                    await Browser.OpenAsync(Product.NTLTUrl + SerialInfo.Serial_Info[0].AltSerialNum, BrowserLaunchMode.SystemPreferred); ;
                }
                catch (Exception)
                {
                    await PopupDialogService.ShowDialogAsync("Error", AppResource.GenericError, "Ok");
                }

            }
            else
            {
                //show error: Product doesn't have specific URL 
                await PopupDialogService.ShowDialogAsync("Error", AppResource.NTLTNoInfoText, "Ok");
            }
        });

        /// <summary>
        /// Chooses among three OpenType values: the first opens the in-app registration form
        /// preloaded with the catalog number, serial number and form id, "iFrame" opens the link
        /// in-app, and "Browser" opens it externally. Any other value does nothing.
        /// </summary>
        public async Task RegisterProduct()
        {
            if (Product.OpenType == "Eloqua")
            {
                ProductRegistrationPage productRegistrationPage = new ProductRegistrationPage();
                productRegistrationPage.vm.ProductCatNo = Product.catalogNumber;
                productRegistrationPage.vm.ProductSerialNo = Product.SerialNumber;
                productRegistrationPage.vm.ProductRegFormId = Product.RegFormId;
                await Navigation.PushAsync(productRegistrationPage);
            }
            else if (Product.OpenType == "iFrame")
            {
                WebPageView webPageView = new WebPageView();
                webPageView.pageUrl = Product.UrlLink;
                webPageView.titleStr = AppResource.RegisterText;
                await Navigation.PushAsync(webPageView);
            }
            else if (Product.OpenType == "Browser")
            {
                await Browser.OpenAsync(Product.UrlLink, BrowserLaunchMode.SystemPreferred);
            }
        }

        /// <summary>
        /// Uses a fresh EAMDialogService instance for each call instead of PopupDialogService.
        /// </summary>
        public ICommand ShowRegionalPopUp => new Command(async () =>
        {
            EAMDialogService dialogService = new EAMDialogService();

            await dialogService.ShowAlertAsync(new Alert
            {
                PopUpIcon = "WarningYellowPageIcon",
                Title = AppResource.NoticeText,
                PrimaryText = AppResource.RegionalNoticeText,
                OKText = AppResource.CloseText
            });
        });
    }
}
