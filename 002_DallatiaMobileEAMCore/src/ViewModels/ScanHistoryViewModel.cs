/*
 * Manages the scan-history screen and turns a scanned code or typed search into a product result.
 * Scan records are read from App.Database and regrouped into ScanHistoryListCollection after every
 * sort or delete. For a scan, ValidateSerial parses the code, sends it for validation with the
 * device location, saves a history row and sets warning text when the scan fails. On success it
 * passes the reply to GetProductDetails, which chooses among catalog, serial, assembly and URL
 * lookups through WebService. IsAssembly, SerialInfo, EventId and the cached location are shared
 * between these methods, so the order of calls decides which lookup runs.
 */
using Dallatia.Mobile.EAM.Core.Common;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using System.Web;

using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Dallatia.Mobile.EAM.Core.Resources;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// View model bound by the scanner and history pages. Bindable properties raise change
    /// notifications, and WebService, App.Database and the popup helpers do the work.
    /// </summary>
    public class ScanHistoryViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds at most one group, because each rebuild clears it and AddListToCollection adds a
        /// single list only when that list has items.
        /// </summary>
        public ObservableCollection<ScanHistoryListModel> ScanHistoryListCollection;
        bool isWarningViewVisible;
        bool isReportIssueViewVisible;
        bool isActivityViewVisible;
        bool isScannerActivityViewVisible;
        string name;
        string email;
        string comments;
        string warningText;
        /// <summary>
        /// Device location cached across calls. RequestPermission sets it, and the lookup methods
        /// fill it only when it is still null. ValidateSerial does not fetch it, so that method
        /// stops early while it is null.
        /// </summary>
        Location location;
        bool showError;
        string emailName;
        /// <summary>
        /// These four are public fields that the owning view assigns. SortScanHistory runs
        /// CloseActionSheetCommand and ValidateSerial runs UpdateScannerStatusCommand without
        /// checking for null, so both must be set before those methods run.
        /// </summary>
        public ICommand ShowScannerActivityCommand;
        public ICommand ShowScannerCommand;
        public ICommand UpdateScannerStatusCommand;
        public ICommand CloseActionSheetCommand;

        /// <summary>
        /// Like the other bindable properties here, the setter raises PropertyChanged only when the
        /// value actually changes, so setting the same value again does not refresh the UI.
        /// </summary>
        public bool IsWarningViewVisible
        {
            get { return isWarningViewVisible; }
            set
            {
                if (isWarningViewVisible != value)
                {
                    isWarningViewVisible = value;
                    RaisePropertyChanged("IsWarningViewVisible");
                }
            }
        }
        /// <summary>
        /// Each read returns a new Command that forwards its string parameter to SortScanHistory as
        /// the sort criterion.
        /// </summary>
        public ICommand SortCommand => new Command<string>(SortScanHistory);
        /// <summary>
        /// Holds the last sort chosen and starts as "Date". GroupScanHistory reads it, so the
        /// history keeps the user's order when it is rebuilt after a delete. Any value other than
        /// "Date" sorts by Title.
        /// </summary>
        string SortCriteria = "Date";

        public bool IsReportIssueViewVisible
        {
            get { return isReportIssueViewVisible; }
            set
            {
                if (isReportIssueViewVisible != value)
                {
                    isReportIssueViewVisible = value;
                    RaisePropertyChanged("IsReportIssueViewVisible");
                }
            }
        }

        public bool IsActivityViewVisible
        {
            get => isActivityViewVisible;
            set
            {
                if (isActivityViewVisible != value)
                {
                    isActivityViewVisible = value;
                    RaisePropertyChanged("IsActivityViewVisible");
                }
            }
        }

        public bool IsScannerActivityViewVisible
        {
            get => isScannerActivityViewVisible;
            set
            {
                if (isScannerActivityViewVisible != value)
                {
                    isScannerActivityViewVisible = value;
                    RaisePropertyChanged("IsScannerActivityViewVisible");
                }
            }
        }

        /// <summary>
        /// Set to "Y" or "N" by GetSerialInfo and cleared to empty at the start of ValidateSerial.
        /// It picks the searchApplication for product searches, sends GetProductDetails to
        /// GetAssemblyInfo when it is "Y", and is stored on each history row.
        /// </summary>
        public string IsAssembly { get; set; }
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                if (email != value)
                {
                    email = value;
                    RaisePropertyChanged("Email");
                }
            }
        }
        public string Comments
        {
            get { return comments; }
            set
            {
                if (comments != value)
                {
                    comments = value;
                    RaisePropertyChanged("Comments");
                }
            }
        }

        public string WarningText
        {
            get { return warningText; }
            set
            {
                if (warningText != value)
                {
                    warningText = value;
                    RaisePropertyChanged("WarningText");
                }
            }
        }
        /// <summary>
        /// EventId comes from the validation reply, and ValidateSerial copies CatalogNum and
        /// SerialNum from the parsed scan. SendReportClicked later puts all three into the issue
        /// report.
        /// </summary>
        public string EventId { get; set; }
        public string CatalogNum { get; set; }
        public string SerialNum { get; set; }

        public string EmailName
        {
            get { return emailName; }
            set
            {
                if (emailName != value)
                {
                    emailName = value;
                    RaisePropertyChanged("EmailName");
                }
            }
        }

        /// <summary>
        /// Set when a validation or scan reply holds a well-formed absolute URL without "skuPage".
        /// The same string goes on the returned ProductViewModel.
        /// </summary>
        public string AlternateUrl { get; set; }
        /// <summary>
        /// Opens the report-issue form through ReportClicked, and a new Command is created on each
        /// read. SendReportCommand submits the form.
        /// </summary>
        public ICommand ReportCommand
        {
            get { return new Command(ReportClicked); }
        }
        public ICommand SendReportCommand
        {
            get { return new Command(SendReportClicked); }
        }
        public bool ShowError
        {
            get { return showError; }
            set
            {
                if (showError != value)
                {
                    showError = value;
                    RaisePropertyChanged("ShowError");
                }
            }
        }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Serial details from GetSerialInfo, attached to every ProductViewModel built here.
        /// GetAssemblyInfo fetches it only when it is still null.
        /// </summary>
        public SerialInfoResponseModel SerialInfo { get; set; }

        /// <summary>
        /// Navigation is optional and only stored. The collection is created here so that later
        /// Clear and Add calls always have a target.
        /// </summary>
        public ScanHistoryViewModel(INavigation navigation = null)
        {
            ScanHistoryListCollection = new ObservableCollection<ScanHistoryListModel>();
            Navigation = navigation;
        }

        /// <summary>
        /// Rebuilds the grouped history from the database using the stored SortCriteria. All
        /// records go into one ScanHistoryListModel whose Heading names the sort. When history is
        /// empty, AddListToCollection skips the group and the collection stays empty, with no
        /// heading.
        /// </summary>
        public void GroupScanHistory()
        {
            ScanHistoryListCollection.Clear();

            var history = App.Database.GetScanHistory();
            var scanListModel = new ScanHistoryListModel();

            // Both branches sort descending: "Date" orders by the Date value and anything else
            // orders by Title.
            if (SortCriteria == "Date")
            {
                scanListModel.Heading = AppResource.ScanRecordsText+" "+AppResource.SortByDateText;

                foreach (ScanHistoryModel scanhistory in history.OrderByDescending(x => x.Date))
                {
                    scanListModel.Add(scanhistory);
                }
            }
            else
            {
                scanListModel.Heading = AppResource.ScanRecordsText + " " + AppResource.SortByNameText;

                foreach (ScanHistoryModel scanhistory in history.OrderByDescending(x => x.Title))
                {
                    scanListModel.Add(scanhistory);
                }
            }
            AddListToCollection(scanListModel);
        }

        /// <summary>
        /// Handler for SortCommand. It stores the criterion first so that later GroupScanHistory
        /// calls keep it, then rebuilds the single group the same way GroupScanHistory does.
        /// </summary>
        void SortScanHistory(string sortCriteria)
        {
            SortCriteria = sortCriteria;
            ScanHistoryListCollection.Clear();

            var history = App.Database.GetScanHistory();
            var scanListModel = new ScanHistoryListModel();

            if (sortCriteria == "Date")
            {
                scanListModel.Heading = AppResource.ScanRecordsText+" "+AppResource.SortByDateText;

                foreach (ScanHistoryModel scanhistory in history.OrderByDescending(x => x.Date))
                {
                    scanListModel.Add(scanhistory);
                }
            }
            else
            {
                scanListModel.Heading = AppResource.ScanRecordsText + " " + AppResource.SortByNameText;

                foreach (ScanHistoryModel scanhistory in history.OrderByDescending(x => x.Title))
                {
                    scanListModel.Add(scanhistory);
                }
            }
            AddListToCollection(scanListModel);
            // Dismisses the sort sheet after the list is rebuilt, so the user sees the new order
            // as soon as the sheet closes.
            CloseActionSheetCommand.Execute(null);
        }

        /// <summary>
        /// Empty groups are never added. For example, zero history rows leave
        /// ScanHistoryListCollection with zero groups rather than one empty heading.
        /// </summary>
        void AddListToCollection(ScanHistoryListModel model)
        {
            if (model.Count > 0)
            {
                ScanHistoryListCollection.Add(model);
            }
        }

        /// <summary>
        /// Clears the bound list before the database delete so the UI empties at once. It then
        /// regroups from whatever the database now returns. Because this is async void, callers
        /// cannot await it or catch its exceptions.
        /// </summary>
        public async void DeleteAllScanHistoryClicked()
        {
            ScanHistoryListCollection.Clear();
            await App.Database.DeleteAllScanHistory();
            GroupScanHistory();
        }

        /// <summary>
        /// The list is regrouped only when the database reports more than zero rows deleted. The
        /// result is true in every case, so it does not tell the caller whether anything was
        /// removed.
        /// </summary>
        public async Task<bool> DeleteScanHistory(string title)
        {
            if (await App.Database.DeleteScanHistory(title) > 0)
            {
                GroupScanHistory();
            }
            return true;
        }

        /// <summary>
        /// Same as DeleteScanHistory, but it matches records by URL instead of title.
        /// </summary>
        public async Task<bool> DeleteScanHistoryWithUrl(string url)
        {
            if (await App.Database.DeleteScanHistoryWithUrl(url) > 0)
            {
                GroupScanHistory();
            }
            return true;
        }

        /// <summary>
        /// Picks one lookup from the keys in dict, in this order: a "url" containing "skuPage",
        /// then IsAssembly "Y", then a non-empty "CatNo", then a non-empty "SerialNo" or
        /// "searchTxt", then any other non-empty "url". When ValidateSerial calls it, dict holds
        /// only url, eventId, errorCode and errorMessage, so only the URL and assembly branches can
        /// apply. Null means no product; most null paths first show an alert.
        /// </summary>
        public async Task<ProductViewModel> GetProductDetails(Dictionary<string, string> dict)
        {
            // The product token is taken from the URL. For example, "a/skuPage.X1.html" is split
            // on "skuPage." to give "X1.html", then on "." to give "X1", which becomes the search
            // term.
            if (dict.ContainsKey("url") && dict["url"].Contains("skuPage"))
            {
                String urlWithSKUPage = dict["url"];
                var completeStrings = urlWithSKUPage.Split(new string[] { "skuPage." }, StringSplitOptions.None);

                var userId = completeStrings.Last().Split(new string[] { "." }, StringSplitOptions.None).FirstOrDefault();

                var postModel = new SearchModel()
                {
                    searchTerms = userId
                };

                var responseDict = await WebService.Search(postModel);

                // A reply without the search-results key is treated as an error, and its
                // "errorMessage" entry is shown. An empty result list gets the product-not-found
                // notice instead.
                if (responseDict.ContainsKey(WebserviceConstants.SearchResults))
                {
                    var productList = SearchResultParser.ParseSearchResult(responseDict);

                    if (productList.Count > 0)
                    {
                        var product = productList.FirstOrDefault();
                        return new ProductViewModel() { Product = product, SerialInfo = SerialInfo };
                    }
                    CommonHelperUtility.ShowAlertAsync(new Alert
                    {
                        PopUpIcon = "AlertTrianglePageIcon",
                        Title = AppResource.NoticeText,
                        PrimaryText = AppResource.ProdNotFoundText,
                        OKText = AppResource.CloseText
                    });
                    return null;
                }
                else
                {
                    CommonHelperUtility.ShowAlertAsync(new Alert
                    {
                        Type = "Error",
                        PrimaryText = responseDict["errorMessage"].ToString()
                    });
                    return null;
                }
            }

            else if (IsAssembly == "Y")
            {
                // Reached only when the URL has no "skuPage". GetSerialInfo, called earlier in
                // ValidateSerial, must already have set IsAssembly to "Y" for this branch to run.
                return await GetAssemblyInfo();
            }

            else if (dict.ContainsKey("CatNo") && dict["CatNo"].ToString().Length > 0)
            {
                // The location is fetched only once and then reused by later lookups and by
                // Search.
                if (location == null)
                {
                    location = await CommonHelperUtility.GetLocation();
                }

                var placemark = await GetPlacemark(location);

                if (placemark != null)
                {
                    App.AppPlaceMark = placemark;
                }

                // SerialNo is sent only when present and non-empty, otherwise as an empty string.
                // The user id is the current user's EpicId, or empty when no user is signed in.
                var validateModel = new ValidationModel
                {
                    catalogNumber = dict["CatNo"],
                    serialNumber = dict.ContainsKey("SerialNo") && dict["SerialNo"].ToString().Length > 0 ? dict["SerialNo"] : string.Empty,
                    geolocationCountry = !string.IsNullOrEmpty(placemark.CountryCode) ? placemark.CountryCode : string.Empty,
                    geolocationCity = !string.IsNullOrEmpty(placemark.Locality) ? placemark.Locality : string.Empty,
                    gpsLocation = CommonHelperUtility.GpsText(location),
                    scanImage = "",
                    registeredUser = "Yes",
                    userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "",
                    language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName

                };

                var postModel = validateModel;

                var dictionary = await WebService.ValidateSerial(postModel);
                // A validation reply that carries its own non-"skuPage" URL wins over a catalog
                // search. It is returned only if it forms a well-formed absolute URI; otherwise
                // the result is null with no alert.
                if (!string.IsNullOrEmpty(dictionary.URL) && !dictionary.URL.Contains("skuPage"))
                {
                    var url = dictionary.URL.GetUri();
                    if (url != null && Uri.IsWellFormedUriString(url.ToString(), UriKind.Absolute))
                    {
                        AlternateUrl = url.ToString();
                        return new ProductViewModel()
                        {
                            AlternateUrl = url.ToString(),
                            SerialInfo = SerialInfo
                        };
                    }
                    return null;
                }

                else if (!string.IsNullOrEmpty(dictionary.ErrorCode) && dictionary.ErrorCode == "ERRCD16")
                {
                    // ERRCD16 gets the scan-specific not-found alert and stops before any catalog
                    // search.
                    CommonHelperUtility.ShowAlertAsync(new Alert
                    {
                        Type = "Error",
                        PrimaryText = AppResource.ProdNotFoundScanText
                    });
                    return null;
                }

                else
                {
                    // Otherwise the raw catalog number is searched. A missing results key and an
                    // empty result list both end in the same not-found notice.
                    var model = new SearchModel()
                    {
                        searchTerms = dict["CatNo"].ToString(),
                        searchApplication = IsAssembly == "Y" ? "dallatiaMCCBPF" : "dallatiaMCCB"
                    };

                    var responseDict = await WebService.Search(model);

                    if (responseDict.ContainsKey(WebserviceConstants.SearchResults))
                    {
                        var productList = SearchResultParser.ParseSearchResult(responseDict);

                        if (productList.Count > 0)
                        {
                            var product = productList.FirstOrDefault();
                            return new ProductViewModel() { Product = product, SerialInfo = SerialInfo };
                        }
                        CommonHelperUtility.ShowAlertAsync(new Alert
                        {
                            PopUpIcon = "AlertTrianglePageIcon",
                            Title = AppResource.NoticeText,
                            PrimaryText = AppResource.ProdNotFoundText,
                            OKText = AppResource.CloseText
                        });
                        return null;
                    }
                    else
                    {
                        CommonHelperUtility.ShowAlertAsync(new Alert
                        {
                            PopUpIcon = "AlertTrianglePageIcon",
                            Title = AppResource.NoticeText,
                            PrimaryText = AppResource.ProdNotFoundText,
                            OKText = AppResource.CloseText
                        });
                        return null;
                    }
                }
            }

            else if (dict.ContainsKey("SerialNo") && dict["SerialNo"].ToString().Length > 0 || dict.ContainsKey("searchTxt") && dict["searchTxt"].ToString().Length > 0)
            {
                // Serial-number or free-text path. It validates first and then searches through
                // Search, which may validate a second time for 16- or 17-character terms.
                if (location == null)
                {
                    location = await CommonHelperUtility.GetLocation();
                }

                var placemark = await GetPlacemark(location);

                if (placemark != null)
                {
                    App.AppPlaceMark = placemark;
                }

                var validateModel = new ValidationModel
                {
                    serialNumber = dict.ContainsKey("SerialNo") ? dict["SerialNo"] : string.Empty,
                    geolocationCountry = !string.IsNullOrEmpty(placemark.CountryCode) ? placemark.CountryCode : string.Empty,
                    geolocationCity = !string.IsNullOrEmpty(placemark.Locality) ? placemark.Locality : string.Empty,
                    gpsLocation = CommonHelperUtility.GpsText(location),
                    scanImage = "",
                    registeredUser = "Yes",
                    userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "",
                    language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName

                };

                var postModel = validateModel;
                var dictionary = await WebService.ValidateSerial(postModel);
                // ERRCD02 stops with the known-suspect dialog before any URL or search handling.
                // Equals is called on ErrorCode directly here.
                if (dictionary.ErrorCode.Equals("ERRCD02", StringComparison.OrdinalIgnoreCase))
                {
                    await PopupDialogService.ShowDialogAsync(AppResource.ErrorText,
                        string.Format(AppResource.KnownSuspectText),
                        AppResource.OKText);
                    return null;
                }
                else if (!string.IsNullOrEmpty(dictionary.URL) && !dictionary.URL.Contains("skuPage"))
                {
                    var url = dictionary.URL.GetUri();
                    if (url != null && Uri.IsWellFormedUriString(url.ToString(), UriKind.Absolute))
                    {
                        AlternateUrl = url.ToString();
                        return new ProductViewModel()
                        {
                            AlternateUrl = url.ToString(),
                            SerialInfo = SerialInfo
                        };
                    }
                    return null;
                }
                else
                {
                    // A non-empty SerialNo takes priority over searchTxt as the search string.
                    var searchStr = "";

                    if (dict.ContainsKey("SerialNo") && dict["SerialNo"].ToString().Length > 0)
                    {
                        searchStr = dict["SerialNo"].ToString();
                    }
                    else
                    {
                        searchStr = dict["searchTxt"].ToString();
                    }

                    var productList = new List<ProductModel>();
                    // The search is awaited through Task.Run, so productList is assigned before it
                    // is checked below.
                    await Task.Run(async () =>
                    {
                        productList = await Search(searchStr);
                    });

                    // Search returns null after it has already shown an error or logged an
                    // exception, so null returns quietly. An empty list shows the not-found
                    // notice.
                    if (productList != null)
                    {
                        if (productList.Count > 0)
                        {
                            var productVM = new ProductViewModel() { Product = productList.FirstOrDefault(), SerialInfo = SerialInfo };
                            if (dict.ContainsKey("SerialNo") && dict["SerialNo"].ToString().Length > 0)
                            {
                                // The first search hit gets the scanned serial number written onto
                                // it, so the product carries the serial that was actually scanned.
                                productVM.Product.SerialNumber = dict["SerialNo"];
                            }
                            return productVM;
                        }
                        else
                        {
                            CommonHelperUtility.ShowAlertAsync(new Alert
                            {
                                PopUpIcon = "AlertTrianglePageIcon",
                                Title = AppResource.NoticeText,
                                PrimaryText = AppResource.ProdNotFoundText,
                                OKText = AppResource.CloseText
                            });
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            else if (!string.IsNullOrEmpty(dict["url"]) && !dict["url"].Contains("skuPage"))
            {
                // Last branch: a plain non-"skuPage" URL becomes an AlternateUrl result, without
                // any search.
                var url = dict["url"].GetUri();
                if (url != null && Uri.IsWellFormedUriString(url.ToString(), UriKind.Absolute))
                {
                    AlternateUrl = url.ToString();
                    return new ProductViewModel()
                    {
                        AlternateUrl = url.ToString(),
                        SerialInfo = SerialInfo
                    };
                }
            }

            // Reached when no branch matched or the final URL was not well formed.
            return null;
        }

        /// <summary>
        /// Upper-cases the term before anything else. Only terms of exactly 16 or 17 characters are
        /// validated as serials first, and every other length goes straight to the product search.
        /// Any exception is written to the console and null is returned.
        /// </summary>
        public async Task<List<ProductModel>> Search(string searchStr)
        {
            try
            {
                var searchTerm = searchStr.ToUpper();
                // Validation here also updates EventId and App.AppPlaceMark, just as
                // ValidateSerial does.
                if (searchTerm.Length == 16 || searchTerm.Length == 17)
                {
                    if (location == null)
                    {
                        location = await CommonHelperUtility.GetLocation();
                    }

                    var placemark = await GetPlacemark(location);

                    if (placemark != null)
                    {
                        App.AppPlaceMark = placemark;
                    }

                    var validateModel = new ValidationModel
                    {
                        serialNumber = searchTerm,
                        geolocationCountry = !string.IsNullOrEmpty(placemark.CountryCode) ? placemark.CountryCode : string.Empty,
                        geolocationCity = !string.IsNullOrEmpty(placemark.Locality) ? placemark.Locality : string.Empty,
                        gpsLocation = CommonHelperUtility.GpsText(location),
                        scanImage = "",
                        registeredUser = "Yes",
                        userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "",
                        language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName
                    };

                    var postModel = validateModel;
                    var dictionary = await WebService.ValidateSerial(postModel);
                    if (dictionary != null && !string.IsNullOrEmpty(dictionary.EventId))
                    {
                        EventId = dictionary.EventId;
                    }
                    // The outer check ignores case but the inner one does not. For example, a
                    // reply of "errcd00" passes the outer test but keeps the original search term.
                    // Exact "ERRCD00" with a "skuPage" URL replaces the term with the token from
                    // that URL.
                    if (!string.IsNullOrEmpty(dictionary.ErrorCode) && dictionary.ErrorCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                    {
                        if (dictionary.ErrorCode == "ERRCD00")
                        {
                            var urlWithSKUPage = dictionary.URL;
                            if (urlWithSKUPage.Contains("skuPage"))
                            {
                                var completeStrings = urlWithSKUPage.Split(new string[] { "skuPage." }, StringSplitOptions.None);
                                var userId = completeStrings.Last().Split(new string[] { "." }, StringSplitOptions.None).FirstOrDefault();
                                searchTerm = userId;
                            }
                        }

                    }
                    else
                    {
                        // Any other error code, or an empty one, shows the service's error message
                        // and returns null without searching.
                        CommonHelperUtility.ShowAlertAsync(new Alert
                        {
                            Type = "Error",
                            PrimaryText = dictionary.ErrorMessage
                        });
                        return null;
                    }

                }

                // The searchApplication is chosen from IsAssembly. A reply without the results key
                // gives null, with no alert.
                var model = new SearchModel()
                {
                    searchTerms = searchTerm,
                    searchApplication = IsAssembly == "Y" ? "dallatiaMCCBPF" : "dallatiaMCCB"
                };

                var responseDict = await WebService.Search(model);

                if (responseDict.ContainsKey(WebserviceConstants.SearchResults))
                {
                    return SearchResultParser.ParseSearchResult(responseDict);
                }
                return null;
            }
            catch (Exception e)
            {
                // Exceptions from validation, geocoding or search end here, so callers only see
                // null.
                Console.WriteLine( " Search  :  " + e.Message);
                return null;
            }
        }


        /// <summary>
        /// Fetches the location and caches it in the shared field that ValidateSerial depends on.
        /// Camera permission is checked only when a location was obtained, so the result is false
        /// without a location even if the camera is allowed.
        /// </summary>
        public async Task<bool> RequestPermission()
        {
            bool IsGranted = false;
            location = await CommonHelperUtility.GetLocation();
            if (location != null)
            {
                IsGranted = await CommonHelperUtility.CheckCameraPermissions();
            }

            return IsGranted;
        }

        /// <summary>
        /// Handles one scanned code. The steps are: show the status, reset IsAssembly, parse the
        /// code, reverse-geocode the cached location, and then either search the raw text or
        /// validate the serial and catalog. Every failure saves a history row and sets WarningText
        /// with IsWarningViewVisible rather than throwing. Only an ERRCD00 reply goes on to
        /// GetProductDetails.
        /// </summary>
        public async Task<ProductViewModel> ValidateSerial(string qrString)
        {
            // Sends "Validating..." to the view through the command the view supplied.
            UpdateScannerStatusCommand.Execute(AppResource.ValidatingText + "...");

            // Cleared so an assembly flag from an earlier scan cannot steer this scan's lookup.
            // GetSerialInfo sets it again below.
            IsAssembly = string.Empty;


            // Missing "SerialNum" or "CatalogNum" keys become empty strings, so the length checks
            // below never see null.
            var scan = CommonHelperUtility.ParseScanResult(qrString);
            string serialNo = scan.ContainsKey("SerialNum") ? scan["SerialNum"] : "";
            string catNo = scan.ContainsKey("CatalogNum") ? scan["CatalogNum"] : "";

            // ValidateSerial does not fetch a location itself. It relies on RequestPermission or
            // an earlier lookup having filled it; otherwise the scan is saved and reported as not
            // found.
            if (location != null)
            {
                var placemark = await GetPlacemark(location);

                if (placemark != null)
                {
                    App.AppPlaceMark = placemark;

                    var validateModel = new ValidationModel
                    {
                        serialNumber = serialNo,
                        catalogNumber = catNo,
                        geolocationCountry = !string.IsNullOrEmpty(placemark.CountryCode) ? placemark.CountryCode : string.Empty,
                        geolocationCity = !string.IsNullOrEmpty(placemark.Locality) ? placemark.Locality : string.Empty,
                        gpsLocation = CommonHelperUtility.GpsText(location),
                        scanImage = "",
                        registeredUser = "Yes",
                        userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "",
                        language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName

                    };

                    var postModel = validateModel;

                    CatalogNum = catNo;
                    SerialNum = serialNo;

                    // A code with neither serial nor catalog number is saved, then searched as
                    // free text without validation. Any exception while reading the reply gives
                    // the not-found notice. The product returned on this path carries no
                    // SerialInfo.
                    if (serialNo.Length == 0 && catNo.Length == 0)
                    {
                        SaveScanHistory(qrString, catNo, serialNo);

                        var postUrlModel = new SearchModel()
                        {
                            searchTerms = qrString,
                        };

                        var responseUrlDict = await WebService.Search(postUrlModel);
                        try
                        {
                            if (responseUrlDict.ContainsKey(WebserviceConstants.SearchResults))
                            {
                                var productListUrl = SearchResultParser.ParseSearchResult(responseUrlDict);
                                if (productListUrl.Count > 0)
                                {
                                    var product = productListUrl.FirstOrDefault();
                                    return new ProductViewModel() { Product = product };
                                }
                                CommonHelperUtility.ShowAlertAsync(new Alert
                                {
                                    PopUpIcon = "AlertTrianglePageIcon",
                                    Title = AppResource.NoticeText,
                                    PrimaryText = AppResource.ProdNotFoundText,
                                    OKText = AppResource.CloseText
                                });
                                return null;
                            }
                            else
                            {
                                CommonHelperUtility.ShowAlertAsync(new Alert
                                {
                                    Type = "Error",
                                    PrimaryText = responseUrlDict["errorMessage"].ToString()
                                });
                                return null;
                            }
                        }
                        catch
                        {
                            CommonHelperUtility.ShowAlertAsync(new Alert
                            {
                                PopUpIcon = "AlertTrianglePageIcon",
                                Title = AppResource.NoticeText,
                                PrimaryText = AppResource.ProdNotFoundText,
                                OKText = AppResource.CloseText
                            });
                            return null;
                        }

                    }

                    // Validation runs only when the scan has a serial or catalog number. The
                    // returned EventId is kept for a later issue report.
                    var dictionary = await WebService.ValidateSerial(postModel);

                    if (dictionary != null && !string.IsNullOrEmpty(dictionary.EventId))
                    {
                        EventId = dictionary.EventId;
                    }

                    // Serial info is fetched before the history row is saved. That fetch sets
                    // IsAssembly, so the saved row and the GetProductDetails branch both see the
                    // right assembly flag. It needs a serial number and a signed-in user with an
                    // EpicId.
                    if (!string.IsNullOrEmpty(serialNo) && App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.EpicId))
                    {
                        SerialInfo = await GetSerialInfo(serialNo);
                    }

                    // An empty error code is treated as failure and handled by the final else.
                    if (!string.IsNullOrEmpty(dictionary.ErrorCode))
                    {
                        string title = "";
                        // ERRCD03 saves no history row, and ERRCD02 saves the row without the
                        // catalog number. Any other code saves both numbers and keeps the returned
                        // title for UpdateScanHistory.
                        if (dictionary.ErrorCode != "ERRCD03")
                        {
                            if (dictionary.ErrorCode == "ERRCD02")
                            {
                                title = SaveScanHistory(qrString, string.Empty, serialNo);
                            }
                            else
                            {
                                title = SaveScanHistory(qrString, catNo, serialNo);
                            }
                        }

                        // Only ERRCD00 leaves the switch. Every other code sets the warning text
                        // and returns null, so the code after the switch runs only for a
                        // successful validation.
                        switch (dictionary.ErrorCode)
                        {
                            case ("ERRCD00"):
                                {
                                    break;
                                }
                            case ("ERRCD01"):
                                {
                                    WarningText = AppResource.ProdNotFoundScanText + AppResource.PlzTryAgainText;
                                    IsWarningViewVisible = true;
                                    return null;
                                }
                            case ("ERRCD02"):
                                {
                                    WarningText = AppResource.KnownSuspectText + AppResource.PlzTryAgainText;
                                    IsWarningViewVisible = true;
                                    return null;
                                }
                            case ("ERRCD03"):
                                {
                                    WarningText = AppResource.ProdNotFoundScanText;
                                    IsWarningViewVisible = true;
                                    return null;
                                }

                            default:
                                {
                                    WarningText = AppResource.ProdNotFoundScanText;
                                    IsWarningViewVisible = true;
                                    return null;
                                }
                        }


                        // The reply is repackaged under the keys GetProductDetails reads, mainly
                        // "url".
                        var responseDict = new Dictionary<string, string>();

                        responseDict.Add("url", dictionary.URL);
                        responseDict.Add("eventId", dictionary.EventId);
                        responseDict.Add("errorCode", dictionary.ErrorCode);
                        responseDict.Add("errorMessage", dictionary.ErrorMessage);


                        var productVM = await GetProductDetails(responseDict);

                        // Only a real product result with a scanned serial is stored locally,
                        // stamped with the serial and the current time. URL-only results are not
                        // saved as products.
                        if (productVM != null && string.IsNullOrEmpty(productVM.AlternateUrl) && !string.IsNullOrEmpty(serialNo))
                        {
                            productVM.Product.SerialNumber = serialNo;
                            productVM.Product.dateTime = DateTime.Now;
                            await App.Database.SaveProduct(productVM.Product);
                        }

                        // Marks the history row from this scan as complete and records the
                        // assembly flag and any alternate URL. This runs even when productVM is
                        // null.
                        UpdateScanHistory(title, productVM);

                        return productVM;
                    }
                    else
                    {

                        // Reached when the reply has no error code.
                        SaveScanHistory(qrString, catNo, serialNo);
                        WarningText = AppResource.ProdNotFoundScanText;
                        IsWarningViewVisible = true;
                        return null;
                    }
                }
                else
                {
                    // A null placemark is treated as having no connection, so the scan is saved
                    // and the no-internet warning is shown.
                    SaveScanHistory(qrString, catNo, serialNo);
                    WarningText = AppResource.NoInternetText;
                    IsWarningViewVisible = true;
                    return null;
                }
            }
            else
            {
                SaveScanHistory(qrString, catNo, serialNo);
                WarningText = AppResource.ProdNotFoundScanText;
                IsWarningViewVisible = true;
                return null;
            }
        }


        /// <summary>
        /// Stores a new incomplete history row stamped with the current time, the current
        /// IsAssembly and an empty AlternateUrl. It returns the string App.Database gives back,
        /// which ValidateSerial later passes to UpdateScanHistory to find this row by title.
        /// </summary>
        string SaveScanHistory(string qrString, string catNo, string serialNo)
        {
            var model = new ScanHistoryModel()
            {
                Url = qrString,
                Date = DateTime.Now.ToString(),
                IsScanComplete = false,
                CatalogNo = catNo,
                SerialNo = serialNo,
                AlternateUrl = string.Empty,
                IsAssembly = IsAssembly
            };

            return App.Database.SaveScanHistory(model);
        }

        /// <summary>
        /// Reverse-geocodes through Xamarin.Essentials and returns the first placemark. Any
        /// exception, including one caused by a null loc, gives null. Callers read null as no
        /// network in ValidateSerial.
        /// </summary>
        async Task<Placemark> GetPlacemark(Location loc)
        {
            try
            {
                var placemarks = await Geocoding.GetPlacemarksAsync(loc.Latitude, loc.Longitude);

                return placemarks?.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Switches from the warning to the report form and clears every field. The form is
        /// pre-filled only when the signed-in user has both an email and a full name; otherwise the
        /// fields stay empty.
        /// </summary>
        void ReportClicked()
        {
            IsWarningViewVisible = false;
            IsReportIssueViewVisible = true;
            ShowError = false;
            Email = string.Empty;
            Comments = string.Empty;
            EmailName = string.Empty;

            if (App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.Email) && !string.IsNullOrEmpty(App.CurrentUser.FullName))
            {
                Email = App.CurrentUser.Email;
                EmailName = App.CurrentUser.FullName;
            }
        }

        /// <summary>
        /// Shows the activity view for the whole submit and hides it at the end on both the valid
        /// and invalid paths. An email that is empty or fails validation only sets ShowError and
        /// leaves the form open.
        /// </summary>
        async void SendReportClicked()
        {
            IsActivityViewVisible = true;
            if (Email.Length > 0 && CommonHelperUtility.ValidateEmail(Email))
            {
                IsReportIssueViewVisible = false;

                var model = new ReportIssueModel
                {
                    eventId = EventId,
                    authenticationCode = "None",
                    serialNumber = SerialNum,
                    catalogNumber = CatalogNum,
                    comments = Comments,
                    contactEmail = Email

                };

                // The issue report and the confirmation email are both sent before either reply is
                // checked, so the email goes out even if the report fails.
                var dict = await WebService.SendReport(model);

                // The placeholders are filled by index, not by the order written: {4} is Comments
                // and {5} is EmailName. The authentication code is the literal "None".
                var body = string.Format("Thank you for reporting the Dallatia product below for authentication. We will respond to your inquiry as soon as possible.\n\nFollowing are the details : \n\n Serial Number : {0}\n Catalog Number : {1}\n Report ID : {2}\n Authentication Code : {3}\n Name : {5} \n Email Address : report_fakes@brand-protection.example\n Comments : {4}\n\n DO NOT REPLY! THIS IS SYSTEM GENERATED MAIL \n\nThank You\nDallatia Brand Protection Team",
                SerialNum, CatalogNum, EventId, "None", Comments, EmailName);

                var sendEmailModel = new SendEmailModel
                {
                    ReportTo = "report_fakes@brand-protection.example",
                    ReportBody = body,
                    ReportFrom = "report_fakes@brand-protection.example",
                    ReportSubject = "Report Id - " + EventId + " Report to Dallatia Brand Protection Team",
                    ReportCc = Email

                };

                // The user's email is copied on the confirmation email as ReportCc.
                Dictionary<string, string> emailDict = await WebService.SendEmail(sendEmailModel);

                // Success requires both replies: errorCode "ERRCD00" from the report and "200"
                // from the email. Anything else, including a missing key, shows the standard error
                // dialog.
                if (dict.ContainsKey("errorCode") && dict["errorCode"].Equals("ERRCD00") && emailDict.ContainsKey("errorCode") && emailDict["errorCode"].Equals("200"))
                {
                    await PopupDialogService.ShowDialogAsync(AppResource.SuccessText, string.Format(AppResource.IssueReportText), AppResource.OKText);
                }
                else
                {
                    await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, string.Format(AppResource.StandardError), AppResource.OKText);
                }
            }
            else
            {
                ShowError = true;
            }
            IsActivityViewVisible = false;
        }

        /// <summary>
        /// Finds the history row by the title that SaveScanHistory returned and marks it complete.
        /// An empty AlternateUrl on the product becomes an empty string. A missing row is skipped,
        /// and exceptions are only logged, so a failed update never stops the scan result.
        /// </summary>
        void UpdateScanHistory(string title, ProductViewModel productVM)
        {
            try
            {
                var model = App.Database.GetScanHistoryWithTitle(title);
                if (model != null)
                {
                    model.IsScanComplete = true;
                    model.IsAssembly = IsAssembly;
                    if (productVM != null)
                    {
                        model.AlternateUrl = string.IsNullOrEmpty(productVM.AlternateUrl) ? string.Empty : productVM.AlternateUrl;
                    }
                    App.Database.UpdateScanHistory(model);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Resolves an assembly product by searching the catalog number from the first Serial_Info
        /// entry. SerialInfo is fetched first if still null, which also refreshes IsAssembly. The
        /// result is null with no alert when serial info cannot be obtained.
        /// </summary>
        public async Task<ProductViewModel> GetAssemblyInfo()
        {
            if (SerialInfo == null)
            {
                SerialInfo = await GetSerialInfo(SerialNum);
            }

            if (SerialInfo != null)
            {
                // Because IsAssembly normally reads "Y" on this path, the assembly search
                // application is used.
                var model = new SearchModel()
                {
                    searchTerms = SerialInfo.Serial_Info[0].PDHCatNum,
                    searchApplication = IsAssembly == "Y" ? "dallatiaMCCBPF" : "dallatiaMCCB"
                };

                var responseDict = await WebService.Search(model);

                if (responseDict.ContainsKey(WebserviceConstants.SearchResults))
                {
                    var productList = SearchResultParser.ParseSearchResult(responseDict);
                    
                    if (productList != null && productList.Count > 0)
                    {
                        var product = productList.FirstOrDefault();
                        return new ProductViewModel() { Product = product, SerialInfo = SerialInfo };
                    }
                    CommonHelperUtility.ShowAlertAsync(new Alert
                    {
                        PopUpIcon = "AlertTrianglePageIcon",
                        Title = AppResource.NoticeText,
                        PrimaryText = AppResource.ProdNotFoundText,
                        OKText = AppResource.CloseText
                    });
                    return null;
                }
                else
                {
                    CommonHelperUtility.ShowAlertAsync(new Alert
                    {
                        Type = "Error",
                        PrimaryText = responseDict["errorMessage"].ToString()
                    });
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Requests details for a single serial and sets IsAssembly as a side effect. The first
        /// three characters of the serial are sent as PlantCode, so a serial shorter than three
        /// characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public async Task<SerialInfoResponseModel> GetSerialInfo(string serialNumber)
        {
            var requestModel = new SerialInfoRequestModel()
            {
                SerialNumbers = new List<string> { serialNumber },
                PlantCode = serialNumber.Substring(0, 3),
                SerializationType = "1"
            };

            var responseModel = await WebService.QuerySerialInfo(requestModel);

            // IsAssembly becomes "Y" only when the first Serial_Info entry has an AssemblyFlag of
            // "Y" in any case. A null response, a missing list or any other flag gives "N", and
            // the response is returned either way.
            if (responseModel != null && responseModel.Serial_Info != null && !string.IsNullOrEmpty(responseModel.Serial_Info[0].AssemblyFlag) && responseModel.Serial_Info[0].AssemblyFlag.Equals("Y", StringComparison.OrdinalIgnoreCase))
            {
                IsAssembly = "Y";
            }
            else
            {
                IsAssembly = "N";
            }
            return responseModel;
        }
    }
}
