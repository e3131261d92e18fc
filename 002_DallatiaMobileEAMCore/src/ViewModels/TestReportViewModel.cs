/*
 * Lists the test reports that can be bought for one product, takes payment with either account
 * tokens or an in-app store purchase, fetches the product's test results and renders them as a PDF
 * that is saved, opened and recorded in the local database. The constructor turns a ProductModel
 * into the list request; GetTestReportNames then loads the list, uses the token balance to choose
 * between token and store payment, marks locally pending purchases, attaches store product IDs and
 * prices, and puts a sample entry first. The buy and IAP commands read SelectedTestName and go
 * through BuyReportClicked or ProcessIAP into GenerateTestData, which queues the service call on
 * the main thread and hands the results to GenerateTestReportPDF. ShowSampleReportEvent feeds the
 * same PDF builder with placeholder rows. Product and SelectedTestName are shared by these paths
 * and must be set before the commands run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Dallatia.Mobile.EAM.Core.Common;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Newtonsoft.Json;
using Plugin.InAppBilling.Abstractions;
using Prism.Services;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Tables;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;
namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class TestReportViewModel : BaseViewModel
    {
        private string availableTokens;
        private TestNameListModel testNameListModel;
        private string reportName;
        private bool isSample;
        private bool iAPOption;
        private bool tokenOption;
        private string viewOrUseTokens;
        private bool showHidePopups;
        private ProductModel product;
        private TestNameModel selectedTestName;
        private bool showTestReportPopUp;
        private FormattedString buyReportText;
        private string reportTokenCostImage;
        private string reportIAPCostImage;
        private string reportTokenCost;
        private string reportIAPCost;
        private bool isGroupUser;
        private bool isNotGroupUser;
        private bool showInfoAlertPopUp;
        private string alertText;
        private bool showNoDataWarning;

        #region Public Properties

        public string TestLabel { get; set; }

        /// <summary>
        /// Built once by the constructor and sent unchanged by each GetTestReportNames call; its
        /// ProductSerialNum also selects the pending local purchases. GenerateTestData builds its
        /// own request from Product instead of using this one.
        /// </summary>
        public TestReportNameRequestModel TestReportNameRequest { get; set; }

        public TestNameListModel TestNameListModel
        {
            get => testNameListModel;
            set
            {
                if (testNameListModel != value)
                {
                    testNameListModel = value;
                    RaisePropertyChanged("TestNameListModel");
                }
            }
        }

        /// <summary>
        /// Holds the service's balance string, "0" when the service sends none, or the text
        /// "Available Tokens:0" when the list call returns a non-success code. BuyReportClicked
        /// parses it as a float, so after such a failure the token path finds no number and shows
        /// nothing. GetTestReportNames treats "-1" as the mark of a non-group user.
        /// </summary>
        public string AvailableTokens
        {
            get => availableTokens;
            set
            {
                if (availableTokens != value)
                {
                    availableTokens = value;
                    RaisePropertyChanged("AvailableTokens");
                }
            }
        }

        public string TestReportName
        {
            get => reportName;
            set
            {
                if (reportName != value)
                {
                    reportName = value;
                    RaisePropertyChanged("TestReportName");
                }
            }
        }

        public bool IsSample
        {
            get => isSample;
            set
            {
                if (isSample != value)
                {
                    isSample = value;
                    RaisePropertyChanged("IsSample");
                }
            }
        }

        public string ViewOrUseTokens
        {
            get => viewOrUseTokens;
            set
            {
                if (viewOrUseTokens != value)
                {
                    viewOrUseTokens = value;
                    RaisePropertyChanged("ViewOrUseTokens");
                }
            }
        }

        public bool ShowHidePopups
        {
            get => showHidePopups;
            set
            {
                if (showHidePopups != value)
                {
                    showHidePopups = value;
                    RaisePropertyChanged("ShowHidePopups");
                }
            }
        }

        /// <summary>
        /// GetTestReportNames sets TokenOption and IAPOption as opposites derived from IsGroupUser.
        /// BuyReportClicked tests TokenOption first, so if both were true the token path would run
        /// and the IAP path would be skipped.
        /// </summary>
        public bool TokenOption
        {
            get => tokenOption;
            set
            {
                if (tokenOption != value)
                {
                    tokenOption = value;
                    RaisePropertyChanged("TokenOption");
                }
            }
        }

        /// <summary>
        /// While true, BuyReportCommand and IAPCommand do nothing. The code here sets it only to
        /// false, in the constructor, so a true value has to come from outside this class.
        /// </summary>
        public bool ShowNoDataWarning
        {
            get => showNoDataWarning;
            set
            {
                if (showNoDataWarning != value)
                {
                    showNoDataWarning = value;
                    RaisePropertyChanged("ShowNoDataWarning");
                }
            }
        }

        public bool IAPOption
        {
            get => iAPOption;
            set
            {
                if (iAPOption != value)
                {
                    iAPOption = value;
                    RaisePropertyChanged("IAPOption");
                }
            }
        }

        public ProductModel Product
        {
            get => product;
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
        /// The report the user picked. ProcessIAP, BuyReportClicked, GetPurchaseObject and the PDF
        /// file naming read it directly, so the view has to set it before either purchase command
        /// or any report generation runs. ShowSampleReportEvent also depends on it, because
        /// GenerateTestReportPDF reads its IsSample flag.
        /// </summary>
        public TestNameModel SelectedTestName
        {
            get => selectedTestName;
            set
            {
                if (selectedTestName != value)
                {
                    selectedTestName = value;
                    RaisePropertyChanged("SelectedTestName");
                }
            }
        }

        private string alertMessage;
        public string AlertMessage
        {
            get => alertMessage;
            set
            {
                if (alertMessage != value)
                {
                    alertMessage = value;
                    RaisePropertyChanged("AlertMessage");
                }
            }
        }

        public bool ShowTestReportPopUp
        {
            get => showTestReportPopUp;
            set
            {
                if (showTestReportPopUp != value)
                {
                    showTestReportPopUp = value;
                    RaisePropertyChanged("ShowTestReportPopUp");
                }
            }
        }

        public FormattedString BuyReportText
        {
            get => buyReportText;
            set
            {
                if (buyReportText != value)
                {
                    buyReportText = value;
                    RaisePropertyChanged("BuyReportText");
                }
            }
        }

        public string ReportTokenCostImage
        {
            get => reportTokenCostImage;
            set
            {
                if (reportTokenCostImage != value)
                {
                    reportTokenCostImage = value;
                    RaisePropertyChanged("ReportTokenCostImage");
                }
            }
        }

        public string ReportIAPCostImage
        {
            get => reportIAPCostImage;
            set
            {
                if (reportIAPCostImage != value)
                {
                    reportIAPCostImage = value;
                    RaisePropertyChanged("ReportIAPCostImage");
                }
            }
        }

        public string ReportTokenCost
        {
            get => reportTokenCost;
            set
            {
                if (reportTokenCost != value)
                {
                    reportTokenCost = value;
                    RaisePropertyChanged("ReportTokenCost");
                }
            }
        }

        public string ReportIAPCost
        {
            get => reportIAPCost;
            set
            {
                if (reportIAPCost != value)
                {
                    reportIAPCost = value;
                    RaisePropertyChanged("ReportIAPCost");
                }
            }
        }

        public bool IsGroupUser
        {
            get => isGroupUser;
            set
            {
                if (isGroupUser != value)
                {
                    isGroupUser = value;
                    RaisePropertyChanged("IsGroupUser");
                }
            }
        }

        public bool ShowInfoAlertPopUp
        {
            get => showInfoAlertPopUp;
            set
            {
                if (showInfoAlertPopUp != value)
                {
                    showInfoAlertPopUp = value;
                    RaisePropertyChanged("ShowInfoAlertPopUp");
                }
            }
        }

        /// <summary>
        /// Filled by BuyReportClicked with the buy prompt followed by the report's store price, and
        /// shown in the info popup together with AlertMessage.
        /// </summary>
        public string AlertText
        {
            get => alertText;
            set
            {
                if (alertText != value)
                {
                    alertText = value;
                    RaisePropertyChanged("AlertText");
                }
            }
        }

        /// <summary>
        /// Each read of these command properties creates a new Command that wraps the handler. The
        /// commands carry no CanExecute check, so any gating, such as the ShowNoDataWarning test,
        /// happens inside the handlers.
        /// </summary>
        public ICommand IAPCommand
        {
            get
            {
                return new Command(IAPReportOptionClicked);
            }
        }

        public ICommand ClosePopupCommand
        {
            get
            {
                return new Command(ClosePopupClicked);
            }
        }

        public ICommand BuyReportCommand
        {
            get
            {
                return new Command(BuyReportClicked);
            }
        }
        #endregion

        #region Constructor

        public TestReportViewModel(ProductModel request)
        {
            try
            {
                ActivityView = false;
                // A missing "Product Name" key gives an empty product name. An exception caught
                // below leaves the rest of the constructor's setup undone.
                TestReportNameRequest = new TestReportNameRequestModel
                {
                    ProductName = request.GeneralSpecifications.TryGetValue("Product Name", out string requestProductName) && !string.IsNullOrEmpty(requestProductName) ? requestProductName.NullSafeToUpper() : string.Empty,
                    ProductSerialNum = request.SerialNumber,
                    ProductCatalogNum = request.catalogNumber,
                    UserId = App.CurrentUser.EpicId
                };
                // Every option flag starts false and the list model starts empty, so bindings have
                // objects to read before GetTestReportNames fills them. The choice between tokens
                // and IAP is made only after that call returns.
                IsSample = false;
                Product = request;
                TokenOption = false;
                IAPOption = false;
                IsGroupUser = false;
                ShowInfoAlertPopUp = false;
                ShowNoDataWarning = false;
                TestNameListModel = new TestNameListModel();
            }
            catch (Exception ex)
            {
                // The exception is written to the console and not rethrown, so the caller still
                // gets an instance holding whatever was set before the failure.
                Console.WriteLine(" In TestReportViewModel constructor... :  " + ex.Message);
            }
        }
        #endregion

        #region Get Test Report Names

        /// <summary>
        /// Get Test Report Names
        /// </summary>
        public async Task GetTestReportNames()
        {
            try
            {
                // The service reply replaces the whole list model, so AvailableTokens and
                // TestNames below come from this call. Only the code "ERRCD00" is handled as
                // success; any other code leaves TestNames exactly as the service sent them.
                TestNameListModel = await WebService.GetTestReportNames(TestReportNameRequest);
                if (TestNameListModel.ErrorCode.Equals("ERRCD00"))
                {
                    // Worked example: a null balance becomes "0", which is not "-1", so
                    // IsGroupUser and TokenOption become true and IAPOption false. A balance of
                    // "-1" flips all three and sends the user to store purchases.
                    AvailableTokens = TestNameListModel.AvailableTokens ?? "0";
                    IsGroupUser = AvailableTokens.Equals("-1") ? false : true;
                    TokenOption = IsGroupUser;
                    IAPOption = !IsGroupUser;

                    if (TestNameListModel.TestNames != null && TestNameListModel.TestNames.Count > 0)
                    {
                        // The items are copied into a fresh collection before the original is
                        // cleared, so clearing does not lose them. The new collection is assigned
                        // back to TestNames at the end, after all the edits below.
                        var newReportNames = new ObservableCollection<TestNameModel>();

                        foreach (var u in TestNameListModel.TestNames)
                        {
                            newReportNames.Add(u);
                        }

                        TestNameListModel.TestNames.Clear();

                        // Get purchase made whose status in pending
                        var localPurchases = await App.Database.GetAllPendingPurchasesBySerialNumber(TestReportNameRequest.ProductSerialNum);
                        // Each Select with a mutating lambda followed by ToList runs the lambda
                        // over every item for its side effect and discards the resulting list.
                        // Here, any report whose ReportId matches a pending local purchase is
                        // shown as bought and flagged as a local transaction. That flag later
                        // makes GenerateTestData fetch the report through GetTestReportData
                        // instead of sending a new result request with a cost.
                        foreach (var localPurchase in localPurchases)
                        {
                            newReportNames.Select(x =>
                            {
                                if (x.ReportId == localPurchase.ReportID)
                                {
                                    x.IsPurchased = "1";
                                    x.IsLocalTransaction = true;
                                }
                                return x;
                            }).ToList();
                        }
                        // Only the exact cost strings "50" and "250" get a store product ID, tier
                        // one and tier two respectively. Any other cost leaves AppStoreProductID
                        // as the service sent it. The costs checked here are still the service's
                        // raw values, because store prices are applied only afterwards.
                        newReportNames.Select(x =>
                        {
                            if (x.IAPCost.Equals("50"))
                            {
                                x.AppStoreProductID = "eatonassetmanagerreporttierone";
                            }
                            else if (x.IAPCost.Equals("250"))
                            {
                                x.AppStoreProductID = "eatonassetmanagerreporttiertwo";
                            }
                            return x;
                        }).ToList();



                        // Non-group users see store prices. For each price the store returns,
                        // items with that product ID have their IAPCost replaced by the localized
                        // price string. A matched item therefore no longer holds "50" or "250",
                        // which is why GenerateTestReportPDF also checks the product ID. A null
                        // price list leaves the raw costs in place.
                        if (!IsGroupUser)
                        {
                            var prices = await InAppPurchaseHelper.GetPricesFromAppStore(newReportNames.Select(x => x.AppStoreProductID).ToList());
                            if (prices != null)
                            {
                                foreach (var prod in prices)
                                {
                                    newReportNames.Select(x =>
                                    {
                                        if (x.AppStoreProductID == prod.ProductId)
                                        {
                                            x.IAPCost = prod.LocalizedPrice;
                                        }
                                        return x;
                                    }).ToList();
                                }
                            }
                        }

                        // The sample entry is built locally and inserted first. It has ReportId
                        // "-1", is already marked purchased, and has IAPCost "0" and TokenCost
                        // "View", so a token-cost parse of it gives 0. Its IsSample flag is what
                        // the PDF file naming uses to tell it apart.
                        TestNameModel testreportcontent = new TestNameModel
                        {
                            ReportId = "-1",
                            ReportName = "Sample Test Report",
                            ReportDesc = "This is the sample report.",
                            IAPCost = "0",
                            IsPurchased = "1",
                            TokenCost = "View",
                            ProductSerialNum = "0",
                            IsSample = true
                        };

                        newReportNames.Insert(0, testreportcontent);

                        // DisplayPrice is the text the list shows. Group users get, for example,
                        // "5 Credit(s)" from TokenCost "5", and the sample shows "View Credit(s)".
                        // Other users get the IAPCost string: the localized price where the store
                        // supplied one, or "0" for the sample.
                        if (IsGroupUser)
                        {
                            newReportNames.Select(x =>
                            {
                                x.DisplayPrice = x.TokenCost + " Credit(s)";
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            newReportNames.Select(x =>
                            {
                                x.DisplayPrice = x.IAPCost;
                                return x;
                            }).ToList();
                        }

                        TestNameListModel.TestNames = newReportNames;
                    }
                }
                else
                {
                    // A non-success code leaves the option flags and the report list unchanged and
                    // stores a label instead of a number, which BuyReportClicked cannot parse.
                    AvailableTokens = "Available Tokens:0";
                }
            }
            catch (Exception ex)
            {
                // Any exception in the list load, including one from the local database or the
                // store price call, ends in the generic error dialog. Edits already made to the
                // items stay as they are.
                Console.WriteLine(" In GetTestReportNames method... :  " + ex.Message);
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.ErrorOccuredText, AppResource.OKText);
            }
        }
        #endregion

        #region Generate Test Data
        /// <summary>
        /// Generate Test Data
        /// </summary>
        public void GenerateTestData(TestNameModel selectedItem, bool isIAP = false)
        {
            #region Check for FocuCode Authentication
            // Four guards run in order before any work: a signed-in user with an id, internet
            // access, a product serial number, and a locally authenticated product. The first
            // guard that fails queues its alert and returns, so a call shows at most one of these
            // alerts.
            if (App.CurrentUser == null || string.IsNullOrEmpty(App.CurrentUser.EpicId))
            {
                DisplayAlertOnMainThread(AppResource.GuestUserText, AppResource.GuestAccessDenyText);
                return;
            }
            #endregion

            #region Internet Connection Check
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                DisplayAlertOnMainThread(AppResource.ErrorText, AppResource.NoInternetText);
                return;
            }
            #endregion

            #region Product Serial Number Check
            if (String.IsNullOrEmpty(Product.SerialNumber))
            {
                DisplayAlertOnMainThread(AppResource.ProdSerialNumText, AppResource.ProdSeriNtAvaText);
                return;
            }
            #endregion

            #region Local Authentication Check
            if (!Product.localAuthStatus)
            {
                DisplayAlertOnMainThread(AppResource.ErrorText, AppResource.AuthentictProdText);
                return;
            }
            #endregion

            try
            {
                // The cost source differs by path. For IAP it is the integer read from
                // SelectedTestName.IAPCost; for tokens it is the float parse of
                // selectedItem.TokenCost. Examples: TokenCost "5" gives 5 and the sample's "View"
                // gives 0; an IAPCost of "50" gives 50, and a price string that does not parse
                // under the current culture gives 0.
                float cost = 0;
                if (isIAP)
                {
                    cost = GetNumericValueFromCurrency(SelectedTestName.IAPCost);
                }
                else
                {
                    cost = float.TryParse(selectedItem.TokenCost, out float result) ? result : 0;
                };

                // The fetch and the PDF build are queued on the main thread and the method returns
                // at once, so callers such as ProcessIAP and BuyReportClicked continue before the
                // report exists. The surrounding try covers the cost step and the queuing, not the
                // work inside the lambda.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ActivityView = true;
                    TestDataListModel testResultData = new TestDataListModel();
                    // A report already paid for locally is fetched through GetTestReportData,
                    // using the purchase object with Action "D". Otherwise a new request is sent
                    // to GetEPASTestResult, carrying the cost and TokenType "IAP" or "Token".
                    // GetPurchaseObject reads SelectedTestName, not selectedItem.
                    if (selectedItem.IsLocalTransaction)
                    {
                        PurchaseTransaction getPurchaseObject = GetPurchaseObject();
                        getPurchaseObject.Action = "D";
                        testResultData = await WebService.GetTestReportData(getPurchaseObject);
                    }
                    else
                    {
                        TestDataRequestModel testDataRequest = new TestDataRequestModel
                        {
                            SerialNumber = Product.SerialNumber,
                            UserId = App.CurrentUser.EpicId,
                            CatalogNumber = Product.catalogNumber,
                            ReportId = selectedItem.ReportId,
                            ReportCost = cost,
                            TokenType = isIAP ? "IAP" : "Token",
                        };

                        testResultData = await WebService.GetEPASTestResult(testDataRequest);
                    }
                    // PDF generation needs a code other than "ERRCD01" and at least one result
                    // row. A null ErrorCode is reported below as a generic error.
                    if (testResultData.ErrorCode != null && !testResultData.ErrorCode.Equals("ERRCD01", StringComparison.OrdinalIgnoreCase) && testResultData.TestResults != null && testResultData.TestResults.Count > 0)
                    {
                        await GenerateTestReportPDF(testResultData, selectedItem);
                    }
                    else
                    {
                        // "ERRCD00" with no rows means the call succeeded but found nothing, so an
                        // info dialog is shown. Any other code shows the service's own
                        // ErrorMessage, and a null code shows a generic text. After a failed IAP
                        // attempt the list is loaded again, so its purchase flags and prices are
                        // read afresh.
                        if (testResultData.ErrorCode != null)
                        {
                            if (testResultData.ErrorCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                                await PopupDialogService.ShowDialogAsync("Info.", string.Format("No test data found for this product"), "Ok");
                            else
                                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, string.Format(testResultData.ErrorMessage), "Ok");
                        }
                        else
                            await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, string.Format("An error occured while generating report, please try again."), "Ok");
                        if (isIAP)
                            await GetTestReportNames();
                    }
                    ActivityView = false;
                    return;
                });

            }
            catch (Exception)
            {
                DisplayAlertOnMainThread(AppResource.ErrorText, AppResource.ErrorOccuredText);
            }
        }

        #endregion

        #region Show Sample Report PDF
        /// <summary>
        /// Builds a placeholder report without any service call and renders it with the same PDF
        /// builder. Unlike GenerateTestData, it checks internet access and the serial number but
        /// not sign-in or local authentication.
        /// </summary>
        public void ShowSampleReportEvent()
        {
            // Popups are hidden before the checks, so they stay closed even when a check fails.
            ShowHidePopups = false;
            #region Internet Connection Check
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                DisplayAlertOnMainThread(AppResource.ErrorText, AppResource.NoInternetText);
                return;
            }
            #endregion

            #region Product Serial Number Check
            if (String.IsNullOrEmpty(Product.SerialNumber))
            {
                DisplayAlertOnMainThread(AppResource.ProdSeriNtAvaText, AppResource.ProdSeriNtAvaText);
                return;
            }
            #endregion

            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ActivityView = true;
                    TestDataListModel testResults = new TestDataListModel();
                    List<TestDataModel> resultsList = new List<TestDataModel>();
                    testResults.TestSeqNum = "X";
                    // Adds one placeholder row per non-sample report name, filled with "X" and "0"
                    // values. Example: names [sample, A, B] give rows A and B. A list holding only
                    // the sample entry gives no rows, and the check below then adds two "X" rows,
                    // so the table has rows in every case.
                    if (TestNameListModel != null && TestNameListModel.TestNames.Count > 0)
                    {
                        foreach (var item in TestNameListModel.TestNames)
                        {
                            if (!item.IsSample)
                            {
                                resultsList.Add(new TestDataModel { TestName = item.ReportName, Units = "X", LowerLimit = "0", UpperLimit = "0", Results = "0", Status = "X" });
                            }
                        }
                    }
                    else
                    {
                        resultsList.Add(new TestDataModel { TestName = "X", Units = "X", LowerLimit = "0", UpperLimit = "0", Results = "0", Status = "X" });
                        resultsList.Add(new TestDataModel { TestName = "X", Units = "X", LowerLimit = "0", UpperLimit = "0", Results = "0", Status = "X" });
                    }
                    if (resultsList.Count == 0)
                    {
                        resultsList.Add(new TestDataModel { TestName = "X", Units = "X", LowerLimit = "0", UpperLimit = "0", Results = "0", Status = "X" });
                        resultsList.Add(new TestDataModel { TestName = "X", Units = "X", LowerLimit = "0", UpperLimit = "0", Results = "0", Status = "X" });
                    }
                    testResults.TestResults = resultsList;
                    // An IAPCost of "250" makes GenerateTestReportPDF choose the detailed
                    // six-column table for the sample. The file name still comes from
                    // SelectedTestName, not from this model.
                    TestNameModel testNameModel = new TestNameModel()
                    {
                        IAPCost = "250"
                    };
                    await GenerateTestReportPDF(testResults, testNameModel);
                    ActivityView = false;
                    return;
                });
            }
            catch (Exception)
            {
                DisplayAlertOnMainThread(AppResource.ErrorText, AppResource.ErrorOccuredText);
            }
        }
        #endregion

        #region Event Clicks
        public void ClosePopupClicked(object sender)
        {
            // Hides both popups; it does not reset the busy indicator or the selected report.
            ShowTestReportPopUp = false;
            ShowInfoAlertPopUp = false;
        }

        private void IAPReportOptionClicked(object obj)
        {
            if (!ShowNoDataWarning)
            {
                ProcessIAP();
            }
        }

        /// <summary>
        /// Runs a store purchase for SelectedTestName and, on success, generates the report as an
        /// IAP. Because the method is async void, it returns to BuyReportClicked at its first
        /// await, so that caller goes on to hide the popup without waiting for the purchase result.
        /// </summary>
        private async void ProcessIAP()
        {
            #region Process IAP
            ActivityView = true;
            // The purchase object is built from SelectedTestName with Action "T" and TokenType
            // "IAP". It is passed to the store helper together with the report's store product ID.
            PurchaseTransaction getPurchaseObject = GetPurchaseObject();
            getPurchaseObject.Action = "T";
            getPurchaseObject.TokenType = "IAP";
            bool isPurchased = await InAppPurchaseHelper.PurchaseItem(SelectedTestName.AppStoreProductID, getPurchaseObject);
            ActivityView = false;
            ShowInfoAlertPopUp = false;
            // TokenOption is cleared around GenerateTestData and then set to true.
            // GenerateTestData returns once its work is queued, so TokenOption is true again
            // before the queued fetch finishes. It stays true afterwards, whatever it held before
            // the purchase.
            if (isPurchased)
            {
                TokenOption = false;
                GenerateTestData(SelectedTestName, true);
                TokenOption = true;
            }
            else
            {
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.RptPrchsFailText, AppResource.OKText);
            }
            #endregion
        }

        private async void BuyReportClicked(object obj)
        {
            try
            {
                // When ShowNoDataWarning is true, everything below is skipped, including the busy
                // indicator.
                if (!ShowNoDataWarning)
                {
                    #region Option For Token
                    ActivityView = true;
                    if (TokenOption)
                    {
                        // The token path needs both the balance and the report's TokenCost to
                        // parse as numbers; if either fails, no message appears and only the busy
                        // indicator is reset below. Example: balance "10", cost "5" and
                        // PurchaseControl "Y" generate the report. Balance "3" with cost "5" leads
                        // to the insufficient-token alert.
                        if (float.TryParse(AvailableTokens, out float availableTokenBalance) && float.TryParse(SelectedTestName.TokenCost, out float requiredTokens))
                        {
                            if (availableTokenBalance >= requiredTokens && App.CurrentUser.PurchaseControl == "Y")
                            {
                                GenerateTestData(SelectedTestName);
                                ShowTestReportPopUp = false;
                            }
                            else
                            {
                                // When tokens cannot be used, the report's store price is looked
                                // up and written into SelectedTestName.IAPCost so that AlertText
                                // shows it. The message says tokens are short only when
                                // PurchaseControl is "Y". Reaching this branch with "Y" means the
                                // balance is below the cost; any other PurchaseControl value gets
                                // the request-access message.
                                ShowTestReportPopUp = false;
                                var prices = await InAppPurchaseHelper.GetPricesFromAppStore(new List<string>() { SelectedTestName.AppStoreProductID });
                                if (prices != null && prices.Count() > 0)
                                {
                                    prices.Select(x =>
                                    {
                                        if (x.ProductId == SelectedTestName.AppStoreProductID)
                                        {
                                            SelectedTestName.IAPCost = x.LocalizedPrice;
                                        }
                                        return x;
                                    }).ToList();
                                }
                                AlertText = AppResource.PlzSelectBuyText + SelectedTestName.IAPCost;

                                if (availableTokenBalance < requiredTokens && App.CurrentUser.PurchaseControl == "Y")
                                    AlertMessage = AppResource.InSufficientTokenText;
                                else
                                    AlertMessage = AppResource.RequestAccessRequiredMsgText;


                                ShowInfoAlertPopUp = true;
                            }
                        }
                    }
                    #endregion
                    #region Option For IAP
                    else if (IAPOption)
                    {
                        ProcessIAP();
                        ShowTestReportPopUp = false;
                    }
                    #endregion
                    #region None
                    else
                    {
                        // Reached only when neither option flag is set. After a successful list
                        // load GetTestReportNames sets exactly one of them, so this happens only
                        // if that load has not succeeded.
                        await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.PlzPrchsOptText, AppResource.OKText);
                    }
                    #endregion
                    ActivityView = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the popup and busy indicator are reset; no dialog is shown
                // to the user.
                Console.WriteLine("In BuyReportClicked Method " + ex.Message);
                ShowTestReportPopUp = false;
                ActivityView = false;
            }
        }
        #endregion

        #region Helper Methods

        #region Add Footer

        /// <summary>
        /// Add Footer
        /// </summary>
        public static PdfPageTemplateElement AddFooter(PdfDocument doc, string footerText)
        {
            //Create page template
            PdfPageTemplateElement template = new PdfPageTemplateElement(new RectangleF(0, 0, doc.Pages[0].GetClientSize().Width, 50));


            // The template spans the first page's client width and is 50 points high, so the
            // document must already have a page. The fields below are drawn at y 40 inside it.
            PdfFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 7, PdfFontStyle.Bold);
            PdfSolidBrush brush = new PdfSolidBrush(Color.Gray);

            PdfPageNumberField pageNumber = new PdfPageNumberField(font, brush);

            PdfPageCountField count = new PdfPageCountField(font, brush);
            // Every "@" in the footer text is replaced with the current year; a null or empty text
            // is passed on unchanged.
            if (!string.IsNullOrEmpty(footerText))
            {
                footerText = footerText.Replace("@", DateTime.Now.Year.ToString());
            }
            PdfCompositeField compositeField = new PdfCompositeField(font, brush, footerText);

            // The page number and page count are automatic fields, so each page's footer shows its
            // own "Page n of m". The footer text is placed at x 200 and the page label at x 470.
            PdfCompositeField footerPageNoHeading = new PdfCompositeField(font, brush, "Page {0} of {1}", new PdfAutomaticField[] { pageNumber, count });
            footerPageNoHeading.Bounds = template.Bounds;
            compositeField.Draw(template.Graphics, new PointF(200, 40));
            footerPageNoHeading.Draw(template.Graphics, new PointF(470, 40));

            return template;
        }

        #endregion

        #region Generate Report
        /// <summary>
        /// Generate Report
        /// </summary>
        private async Task GenerateTestReportPDF(TestDataListModel testData, TestNameModel testNameModel)
        {
            try
            {
                // Nothing is drawn or saved when there are no result rows. GenerateTestData checks
                // for rows before calling, and ShowSampleReportEvent supplies at least one.
                if (testData.TestResults != null && testData.TestResults.Count > 0)
                {
                    //Create PDF document
                    PdfDocument document = new PdfDocument();
                    //Add pages
                    PdfPage page = document.Pages.Add();
                    //Create the PDF graphics.
                    PdfGraphics graphics = page.Graphics;
                    //Create the string format
                    PdfStringFormat format = new PdfStringFormat(PdfTextAlignment.Center, PdfVerticalAlignment.Middle);
                    // The logo is read from an embedded resource in the assembly that defines App
                    // and drawn at the top-left corner. The heading lines at x 383 sit to its
                    // right.
                    Stream image = typeof(App).GetTypeInfo().Assembly
                        .GetManifestResourceStream("Dallatia.Mobile.EAM.Core.Assets.Dallatia_Logo.jpg");
                    //Create a JPEG image instance from the embedded resource
                    PdfBitmap bitmap = new PdfBitmap(image);

                    //Draw the image
                    graphics.DrawImage(bitmap, 0, 0);

                    PdfFont headerFont = new PdfStandardFont(PdfFontFamily.Helvetica, 9);
                    PdfFont subHeaderFont = new PdfStandardFont(PdfFontFamily.Helvetica, 11);
                    PdfFont boldSubHeaderFont = new PdfStandardFont(PdfFontFamily.Helvetica, 11, PdfFontStyle.Bold);
                    PdfFont titleHeaderFont = new PdfStandardFont(PdfFontFamily.Helvetica, 14, PdfFontStyle.Bold);
                    graphics.DrawString("Dallatia Corporation", headerFont, PdfBrushes.Gray, new PointF(383, 0));
                    graphics.DrawString("100 Example Street", headerFont, PdfBrushes.Gray, new PointF(383, 10));
                    graphics.DrawString("Sample Town, ST 00000", headerFont, PdfBrushes.Gray, new PointF(383, 20));
                    graphics.DrawString("Electrical Business", boldSubHeaderFont, PdfBrushes.Gray, new RectangleF(0, 10, 500, 20), format);
                    page.Graphics.SetTransparency(1f);
                    graphics.DrawString("MANUFACTURING TEST REPORT", titleHeaderFont, PdfBrushes.Black, new RectangleF(0, 70, 500, 20), format);
                    // The title lines are centred in 500-wide boxes, stepping down by 20 from y
                    // 70. A missing "Product Name" key prints a fixed placeholder, and a missing
                    // user or full name prints nothing after the label.
                    graphics.DrawString(Product.GeneralSpecifications.TryGetValue("Product Name", out string productName) ? productName.NullSafeToUpper() : "Product_Name", titleHeaderFont, PdfBrushes.Black, new RectangleF(0, 90, 500, 20), format);
                    graphics.DrawString("REPORT CREATED FOR - " + ((App.CurrentUser != null && App.CurrentUser.FullName != null) ? App.CurrentUser.FullName : string.Empty), titleHeaderFont, PdfBrushes.Black, new RectangleF(0, 110, 500, 20), format);
                    graphics.DrawString("DATE - " + (DateTime.Today.ToString("dd-MMM-yyyy")), titleHeaderFont, PdfBrushes.Black, new RectangleF(0, 130, 500, 20), format);
                    graphics.DrawString("PRODUCT SPECIFICATIONS", boldSubHeaderFont, PdfBrushes.Black, new PointF(0, 180));

                    // The specification grid has a 200-wide label column and a 400-wide value
                    // column and is drawn at y 195. Fixed rows come first, then one row per
                    // ProductSpecifications key, looked up in Product.ProductSpecification with
                    // "NA" where the key is absent. The cells get white, zero-width left and right
                    // borders.
                    PdfGrid grid = new PdfGrid();
                    PdfGridColumn column = new PdfGridColumn(grid);
                    column.Width = 200;
                    PdfGridColumn column1 = new PdfGridColumn(grid);
                    column1.Width = 400;
                    grid.Columns.Add(column);
                    grid.Columns.Add(column1);

                    PdfGridRow row = grid.Rows.Add();
                    row.Cells[0].Value = ("SERIAL NUMBER".NullSafeToUpper() + ":");
                    row.Cells[1].Value = Product.SerialNumber.NullSafeToUpper();
                    PdfGridRow row1 = grid.Rows.Add();
                    row1.Cells[0].Value = ("Date of Manufacture".NullSafeToUpper() + ":");
                    row1.Cells[1].Value = Product.ManufactDate;
                    PdfGridRow row2 = grid.Rows.Add();
                    row2.Cells[0].Value = ("CATALOG NUMBER".NullSafeToUpper() + ":");
                    row2.Cells[1].Value = Product.GeneralSpecifications.TryGetValue("Catalog Number", out string cs_catalogNumber) ? cs_catalogNumber.NullSafeToUpper() : "NA";
                    PdfGridRow row3 = grid.Rows.Add();
                    row3.Cells[0].Value = ("PRODUCT NAME:");
                    row3.Cells[1].Value = Product.GeneralSpecifications.TryGetValue("Product Name", out string pd_productName) ? pd_productName.NullSafeToUpper() : "NA";
                    PdfGridRow row4 = grid.Rows.Add();
                    row4.Cells[0].Value = "TDM SERIAL NUMBER:";
                    row4.Cells[1].Value = Product.TDMRefNum.NullSafeToUpper();
                    foreach (var spec in ProductSpecifications)
                    {
                        PdfGridRow row5 = grid.Rows.Add();
                        row5.Cells[0].Value = (spec.Key.NullSafeToUpper() + ":");
                        row5.Cells[1].Value = Product.ProductSpecification.TryGetValue(spec.Key, out string specvalue) ? specvalue.NullSafeToUpper() : "NA";
                    }
                    PdfGridCellStyle cellStyle = new PdfGridCellStyle();
                    cellStyle.Borders.Right = new PdfPen(new Syncfusion.Pdf.Graphics.PdfColor(255, 255, 255), 0);
                    cellStyle.Borders.Left = new PdfPen(new Syncfusion.Pdf.Graphics.PdfColor(255, 255, 255), 0);

                    grid.Rows.ApplyStyle(cellStyle);
                    grid.Draw(page, new PointF(0, 195));

                    // These two summary lines are fixed text and do not depend on the result rows.
                    graphics.DrawString("THIS PRODUCT WAS TESTED DURING MANUFACURING USING PRIMARY INJECTION TEST EQUIPMENT.", headerFont, PdfBrushes.Black, new PointF(0, 390));
                    graphics.DrawString("OVERALL TEST RESULTS: PASSED", headerFont, PdfBrushes.Black, new PointF(0, 420));
                    MemoryStream ms = new MemoryStream();
                    PdfGrid testResultGrid = new PdfGrid();
                    // An IAPCost of exactly "250" or the tier-two store product gives the detailed
                    // table. Anything else gives the name-and-"Passed" list.
                    if (testNameModel.IAPCost.Equals("250") || testNameModel.AppStoreProductID == "eatonassetmanagerreporttiertwo")
                    {
                        // The rows are sorted by TestName and bound as the grid's data source,
                        // which creates the columns, and the first column is widened to 240.
                        // Headers 0 to 5 are then overwritten by position, so they label the right
                        // data only while the bound row type yields its columns in this order.
                        var sortData = testData.TestResults.OrderBy(x => x.TestName);
                        testResultGrid.DataSource = sortData;

                        testResultGrid.Columns[0].Width = 240;
                        //Apply header names
                        testResultGrid.Headers[0].Cells[0].Value = "TEST NAME";
                        testResultGrid.Headers[0].Cells[1].Value = "UPPER LIMIT";
                        testResultGrid.Headers[0].Cells[2].Value = "LOWER LIMIT";
                        testResultGrid.Headers[0].Cells[3].Value = "RESULTS";
                        testResultGrid.Headers[0].Cells[4].Value = "UNITS";
                        testResultGrid.Headers[0].Cells[5].Value = "STATUS";

                        PdfGridRowStyle headerStyle = new PdfGridRowStyle();
                        headerStyle.Font = new PdfStandardFont(PdfFontFamily.Helvetica, 11, PdfFontStyle.Bold);
                        PdfGridCellStyle rowStyle = new PdfGridCellStyle();
                        rowStyle.StringFormat = new PdfStringFormat(PdfTextAlignment.Left);
                        rowStyle.Borders.Right = new PdfPen(new Syncfusion.Pdf.Graphics.PdfColor(255, 255, 255), 0);
                        rowStyle.Borders.Left = new PdfPen(new Syncfusion.Pdf.Graphics.PdfColor(255, 255, 255), 0);
                        // Styles are applied in order: the bold header style first, then the
                        // left-aligned white-border style to the rows and again to the headers.
                        testResultGrid.Headers.ApplyStyle(headerStyle);
                        testResultGrid.Rows.ApplyStyle(rowStyle);
                        testResultGrid.Headers.ApplyStyle(rowStyle);
                    }
                    else
                    {
                        // The short layout draws its own headings at y 445 above a two-column grid
                        // 450 and 150 wide. It writes "Passed" in every row and takes only
                        // TestName from the data, so Status and the limits are not printed.
                        graphics.DrawString("Test Name", boldSubHeaderFont, PdfBrushes.Black, new PointF(0, 445));
                        graphics.DrawString("RESULTS", boldSubHeaderFont, PdfBrushes.Black, new PointF(450, 445));
                        PdfGridColumn tstnameColumn = new PdfGridColumn(testResultGrid);
                        tstnameColumn.Width = 450;
                        testResultGrid.Columns.Add(tstnameColumn);
                        PdfGridColumn resltColumn = new PdfGridColumn(testResultGrid);
                        resltColumn.Width = 150;
                        testResultGrid.Columns.Add(resltColumn);
                        var sortData = testData.TestResults.OrderBy(x => x.TestName).ToList();
                        try
                        {
                            foreach (var obj in sortData)
                            {
                                PdfGridRow row6 = testResultGrid.Rows.Add();
                                row6.Cells[0].Value = obj.TestName.ToString();
                                row6.Cells[1].Value = "Passed";
                            }
                        }
                        catch (Exception)
                        {

                        }
                        PdfGridCellStyle cellStyle1 = new PdfGridCellStyle();
                        cellStyle1.StringFormat = new PdfStringFormat(PdfTextAlignment.Left);
                        cellStyle1.Borders.Right = new PdfPen(new Syncfusion.Pdf.Graphics.PdfColor(255, 255, 255), 0);
                        cellStyle1.Borders.Left = new PdfPen(new Syncfusion.Pdf.Graphics.PdfColor(255, 255, 255), 0);
                        testResultGrid.Rows.ApplyStyle(cellStyle1);
                        testResultGrid.Headers.ApplyStyle(cellStyle1);
                    }
                    //Draw the data grids in PDF document page
                    PdfLayoutResult result = testResultGrid.Draw(page, new PointF(0, 460));

                    // The result grid is drawn at y 460, and its layout result gives the bottom
                    // edge. The sequence, signature and title lines are placed 20, 80 and 110
                    // points below that edge. A null or empty TestSeqNum prints the label alone.
                    graphics.DrawString("REPORT TEST SEQUENCE: " + (!string.IsNullOrEmpty(testData.TestSeqNum) ? testData.TestSeqNum.NullSafeToUpper() : string.Empty), subHeaderFont
                           , PdfBrushes.Black, new RectangleF(0, result.Bounds.Bottom + 20, page.GetClientSize().Width, page.GetClientSize().Height));
                    graphics.DrawString("Signed by:  ", subHeaderFont, PdfBrushes.Black, new RectangleF(0, result.Bounds.Bottom + 80, page.GetClientSize().Width, page.GetClientSize().Height));
                    graphics.DrawString("Title:           QUALITY MANAGER", subHeaderFont, PdfBrushes.Black, new RectangleF(0, result.Bounds.Bottom + 110, page.GetClientSize().Width, page.GetClientSize().Height));
                    //Save the document
                    document.Template.Bottom = TestReportViewModel.AddFooter(document, "Copyright © @ Dallatia. All rights reserved.");

                    // The footer is attached as the bottom template before saving. The document is
                    // then written into the memory stream and closed, releasing its resources.
                    document.Save(ms);

                    //Close the document


                    document.Close(true);


                    // File name example: serial "AB12" and catalog "C3" give "Test
                    // Report-AB12-C3", or "Test Report Sample-AB12-C3" for the sample. For the
                    // sample, the product name from the specification lookup is put in front. If
                    // that key was missing, the prefix is empty, because concatenating a null
                    // string adds nothing.
                    var FileName = string.Format("Test Report{0}-{1}-{2}", SelectedTestName.IsSample ? " Sample" : "", Product.SerialNumber ?? string.Empty, Product.catalogNumber ?? string.Empty);
                    if (SelectedTestName.IsSample)
                    {
                        FileName = pd_productName + FileName;
                    }

                    // The platform save-and-view service receives the name with ".pdf" added,
                    // while the document record stores the name without the extension. The record
                    // is written only after the save-and-view call returns.
                    await DependencyService.Get<ISave>().SaveAndView(FileName + ".pdf", "application / pdf", ms, true);

                    var Document = new DocumentModel
                    {
                        DocumentName = FileName
                    };
                    await App.Database.SaveDocument(Document);
                }
            }
            catch (Exception ex)
            {
                // A failure while building, saving or recording is logged, and the popup and busy
                // indicator are reset without showing a dialog.
                Console.WriteLine("In GenerateTestReportPDF Method " + ex.Message);
                ShowTestReportPopUp = false;
                ActivityView = false;
            }
        }

        private PurchaseTransaction GetPurchaseObject()
        {
            // Builds a transaction from SelectedTestName and Product, with Action "T" and
            // TokenType "IAP" as defaults that callers overwrite as needed; GenerateTestData sets
            // Action "D". Cost is the whole-number value of IAPCost as text: "50" gives "50", and
            // an unparsable price gives "0". The serial number comes from the report entry, not
            // from Product.
            return new PurchaseTransaction
            {
                SerialNumber = SelectedTestName.ProductSerialNum,
                UserID = App.CurrentUser.EpicId,
                CatNum = Product.catalogNumber,
                ReportID = SelectedTestName.ReportId,
                Cost = GetNumericValueFromCurrency(SelectedTestName.IAPCost).ToString(),
                TokenType = "IAP",
                Action = "T",
            };
        }

        private void DisplayAlertOnMainThread(string title, string message)
        {
            // Queues the dialog on the main thread through the Xamarin.Forms dispatcher. The busy
            // indicator is cleared only after the user dismisses the dialog.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PopupDialogService.ShowDialogAsync(title, message, AppResource.OKText);
                ActivityView = false;
                return;
            });
        }

        private int GetNumericValueFromCurrency(string currency)
        {
            // Spaces are removed and the text is parsed as a whole number with currency style
            // under the current culture, so the culture's currency symbol and grouping are
            // accepted. Any failure, including a null input, returns 0. Examples: "50" gives 50,
            // "1 000" gives 1000 and "abc" gives 0.
            int result = 0;
            try
            {
                result = int.Parse(currency.Replace(" ", ""), NumberStyles.Currency);
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        #endregion

        #region Get View Report Data

        /// <summary>
        /// View Report Data
        /// </summary>
        public async Task<TestDataListModel> GetTestReportData(PurchaseTransaction purchase)
        {
            // Passes the purchase straight to the web service and returns its result; no state on
            // this view model changes.
            return await WebService.GetTestReportData(purchase);
        }

        #endregion
        #endregion

        /// <summary>
        /// Only the keys are read here. Each key becomes an upper-case row label in the
        /// specification grid and the lookup key into Product.ProductSpecification; the values
        /// repeat the keys and are not used.
        /// </summary>
        private static Dictionary<string, string> ProductSpecifications = new Dictionary<string, string>
        {
            { "Circuit Breaker Type", "Circuit Breaker Type" },
            { "Trip Type", "Trip Type" },
            { "Amperage Rating", "Amperage Rating" },
            { "Interrupt Rating", "Interrupt Rating" },
            { "Number Of Poles", "Number Of Poles" },
            { "Voltage Rating(Max)", "Voltage Rating(Max)" },
            { "Frame Size", "Frame Size" } ,
            { "Protection", "Protection" },
        };
    }
}
