/*
 * Runs a product authentication flow inside one popup. The string VisiblePopUpContentView selects
 * its content from AuthenticationView, AuthenticationSuccessView, AuthenticationFailedView and
 * ReportIssueView. ProductToAuthenticate must be set before use, and UpdateProduct can rebuild it
 * from a serial number through ProductHelper.SearchProduct. Authenticate resolves the device
 * location, sends a ValidationModel through WebService.ValidateProduct and picks the result view
 * from the returned errorCode, storing the server's event id. That EventId is then used by
 * GetClickResult, which turns a pressed button's text into AuthenticationEventArgs, and by
 * ReportIssueAsync, which files an issue report and sends a confirmation email.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ProductAuthenticationPageViewModel : BaseViewModel
    {
        private bool isAuthCodeRequired;
        private bool isAuthenticated;
        private bool isLoading;
        private bool authenticationFailed;
        private string response;
        private string responseMessage;
        private string authenticationCode;
        private string errorMessage;
        private List<string> buttons;
        private ProductModel productToAuthenticate;
        private string userName;
        private string name;
        private string comments;
        private bool showProgress;

        /// <summary>
        /// Event id from ValidateProduct. It is a plain auto-property with no change notification,
        /// and GetClickResult and ReportIssueAsync read it.
        /// </summary>
        public string EventId { get; set; }
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                if (comments != value)
                {
                    comments = value;
                    RaisePropertyChanged("Comments");
                }
            }
        }
        /// <summary>
        /// True only from construction until the first Authenticate call, which sets it to false on
        /// every path.
        /// </summary>
        public bool IsAuthCodeRequired
        {
            get
            {
                return this.isAuthCodeRequired;
            }
            set
            {
                if (this.isAuthCodeRequired != value)
                {
                    this.isAuthCodeRequired = value;
                    RaisePropertyChanged("IsAuthCodeRequired");
                }
            }
        }
        public bool IsAuthenticated
        {
            get
            {
                return this.isAuthenticated;
            }
            set
            {
                if (this.isAuthenticated != value)
                {
                    this.isAuthenticated = value;
                    RaisePropertyChanged("IsAuthenticated");
                }
            }
        }
        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                if (this.isLoading != value)
                {
                    this.isLoading = value;
                    RaisePropertyChanged("IsLoading");
                }
            }
        }

        public bool AuthenticationFailed
        {
            get
            {
                return this.authenticationFailed;
            }
            set
            {
                if (this.authenticationFailed != value)
                {
                    this.authenticationFailed = value;
                    RaisePropertyChanged("AuthenticationFailed");
                }
            }
        }
        /// <summary>
        /// Code typed by the user. Authenticate clears it when the location lookup fails and
        /// otherwise sends it as entered. ReportIssueAsync includes it in both the report and the
        /// email.
        /// </summary>
        public string AuthenticationCode
        {
            get
            {
                return authenticationCode;
            }
            set
            {
                if (authenticationCode != value)
                {
                    authenticationCode = value;
                    RaisePropertyChanged("AuthenticationCode");
                }
            }
        }
        /// <summary>
        /// Response and ResponseMessage hold the status title and text written by
        /// ShowStatusMessage.
        /// </summary>
        public string Response
        {
            get
            {
                return response;
            }
            set
            {
                if (response != value)
                {
                    response = value;
                    RaisePropertyChanged("Response");
                }
            }
        }
        public string ResponseMessage
        {
            get
            {
                return responseMessage;
            }
            set
            {
                if (responseMessage != value)
                {
                    responseMessage = value;
                    RaisePropertyChanged("ResponseMessage");
                }
            }
        }
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        public List<string> Buttons
        {
            get
            {
                return this.buttons;
            }
            set
            {
                if (this.buttons != value)
                {
                    this.buttons = value;
                    RaisePropertyChanged("Buttons");
                }
            }
        }

        /// <summary>
        /// Returns the popup to the code-entry view. Flags and messages set by the previous attempt
        /// are left unchanged.
        /// </summary>
        public ICommand AuthenticateAgainCommand
        {
            get
            {
                return new Command(() =>
                {
                    this.VisiblePopUpContentView = "AuthenticationView";
                });
            }
        }
        public ProductModel ProductToAuthenticate
        {
            get
            {
                return this.productToAuthenticate;
            }
            set
            {
                if (this.productToAuthenticate != value)
                {
                    this.productToAuthenticate = value;
                    RaisePropertyChanged("ProductToAuthenticate");
                }
            }
        }
        /// <summary>
        /// Starts in the code-entry view with a code required.
        /// </summary>
        public ProductAuthenticationPageViewModel()
        {
            this.IsAuthCodeRequired = true;
            this.VisiblePopUpContentView = "AuthenticationView";
        }

        public ICommand AuthenticateCommand => new Command(Authenticate);


        /// <summary>
        /// Resets the report form, then pre-fills email and name only when a user is signed in with
        /// both values present. Otherwise both fields stay empty for manual entry.
        /// </summary>
        public ICommand ReportIssueCommand
        {
            get
            {
                return new Command(() =>
                {
                    this.UserName = string.Empty;
                    this.Comments = string.Empty;
                    this.Name = string.Empty;
                    if (App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.Email) && !string.IsNullOrEmpty(App.CurrentUser.FullName))
                    {
                        this.UserName = App.CurrentUser.Email;
                        this.Name = App.CurrentUser.FullName;
                    }
                    this.VisiblePopUpContentView = "ReportIssueView";
                });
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
        /// <summary>
        /// Both result flags are reset first, so the previous outcome is cleared before the
        /// location lookup runs.
        /// </summary>
        private async void Authenticate(object sender)
        {
            try
            {
                this.IsAuthCodeRequired = false;
                this.IsAuthenticated = false;

                // Location and placemark are stored on App and both must resolve before the
                // request is built. The model needs the placemark's country code and sub-admin
                // area plus the GPS text.
                App.AppLocation = await CommonHelperUtility.GetLocation();
                if (App.AppLocation == null)
                {
                    AuthenticationCode = "";
                    // ShowStatusMessage switches the popup to the success view, so the failure
                    // view is assigned after it. Reversing these two lines would show the location
                    // error in the success layout.
                    ShowStatusMessage("Error", Resources.AppResource.LocationErrorText, true);
                    VisiblePopUpContentView = "AuthenticationFailedView";
                    return;
                }
                App.AppPlaceMark = await CommonHelperUtility.GetPlacemark(App.AppLocation);
                if (App.AppPlaceMark == null)
                {
                    AuthenticationCode = "";
                    ShowStatusMessage("Error", Resources.AppResource.LocationErrorText, true);
                    VisiblePopUpContentView = "AuthenticationFailedView";
                    return;
                }

                ShowProgress = true;
                // userId falls back to an empty string when there is no user or no EpicId.
                // language is the UI culture's three-letter ISO name, for example eng for English.
                ValidationModel model = new ValidationModel()
                {
                    serialNumber = ProductToAuthenticate.SerialNumber,
                    catalogNumber = ProductToAuthenticate.catalogNumber,    
                    authCode = AuthenticationCode,
                    geolocationCountry = App.AppPlaceMark.CountryCode,
                    geolocationCity = App.AppPlaceMark.SubAdminArea,
                    gpsLocation = CommonHelperUtility.GpsText(App.AppLocation),
                    userId = App.CurrentUser != null && App.CurrentUser.EpicId != null ? App.CurrentUser.EpicId : "",
                    language = System.Globalization.CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName
                };
                var res = await WebService.ValidateProduct(model);
                // A reply without errorCode is treated as a failure and shows the generic error
                // text. ShowProgress is cleared on every branch.
                if (res.ContainsKey("errorCode"))
                {
                    ShowProgress = false;
                    // ERRCD00 is the only code treated as success. It marks the product as locally
                    // authenticated, stores the event id and shows the success view.
                    if (res["errorCode"] == "ERRCD00")
                    {
                        ProductToAuthenticate.localAuthStatus = true;
                        this.EventId = res["eventId"];
                        this.IsAuthenticated = true;
                        this.VisiblePopUpContentView = "AuthenticationSuccessView";
                    }
                    else
                    {
                        // A failure reply is read for errorMessage, while eventId is optional.
                        // When eventId is absent, EventId keeps its earlier value.
                        this.ErrorMessage = res["errorMessage"];
                        if (res.ContainsKey("eventId"))
                        {
                            this.EventId = res["eventId"];
                        }
                        this.IsAuthCodeRequired = false;
                        this.IsAuthenticated = false;
                        this.VisiblePopUpContentView = "AuthenticationFailedView";
                    }
                }
                else
                {
                    ShowProgress = false;
                    ShowStatusMessage("Error", Resources.AppResource.ErrorOccuredText, true);
                }
            }
            catch (Exception)
            {
                // Any exception, including a null ProductToAuthenticate, ends in the generic error
                // status.
                ShowProgress = false;
                ShowStatusMessage("Error", Resources.AppResource.ErrorOccuredText, true);
            }
        }
        /// <summary>
        /// Writes the serial onto the current product first, so ProductToAuthenticate must not be
        /// null. The empty catch swallows any exception, leaving the product as it was.
        /// </summary>
        public async void UpdateProduct(string serialNumber)
        {
            try
            {
                ProductToAuthenticate.SerialNumber = serialNumber;
                ProductHelper productHelper = new ProductHelper();
                List<ProductModel> productList = await productHelper.SearchProduct(serialNumber);
                // With no match, the current product keeps its other fields and gets only the new
                // serial. With one or more matches, the first result is copied into a fresh
                // ProductModel that carries the new serial.
                if (productList != null && productList.Count() > 0)
                {
                    ProductModel oldProduct = productList.FirstOrDefault();
                    // Assigned through the field, so no ProductToAuthenticate change notification
                    // is raised. AssemblyFlag defaults to "N" when the search result has none.
                    this.productToAuthenticate = new ProductModel
                    {
                        localAuthStatus = oldProduct.localAuthStatus,
                        libraryProductId = oldProduct.libraryProductId,
                        SerialNumber = serialNumber,
                        catalogNumber = oldProduct.catalogNumber,
                        libraryType = oldProduct.libraryType,
                        favoriteStatus = oldProduct.favoriteStatus,
                        dateTime = oldProduct.dateTime,
                        Overview = oldProduct.Overview,
                        GeneralSpecifications = oldProduct.GeneralSpecifications,
                        ProductSpecification = oldProduct.ProductSpecification,
                        Resources = oldProduct.Resources,
                        ImageLeft = oldProduct.ImageLeft,
                        productImage = oldProduct.productImage,
                        ImageRight = oldProduct.ImageRight,
                        ParentFlag = oldProduct.ParentFlag,                        
                        SerialAuthFlag = oldProduct.SerialAuthFlag,
                        RegFlag = oldProduct.RegFlag,
                        RptFlag = oldProduct.RptFlag,
                        RegFormId = oldProduct.RegFormId,
                        AssemblyFlag = oldProduct.AssemblyFlag != null ? oldProduct.AssemblyFlag : "N" ,
                        NTLTFlag = oldProduct.NTLTFlag,
                        NTLTUrl = oldProduct.NTLTUrl,
                        UrlUsage = oldProduct.UrlUsage,
                        OpenType = oldProduct.OpenType,
                        ButtonName = oldProduct.ButtonName,
                        UrlLink = oldProduct.UrlLink,
                        ProdAuthImage = oldProduct.ProdAuthImage
                    };
                }
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Writes the status title and message and switches to the AuthenticationSuccessView
        /// layout, which doubles as the message view. Callers that want another view assign
        /// VisiblePopUpContentView afterwards, as Authenticate does.
        /// </summary>
        public void ShowStatusMessage(string status, string message, bool show)
        {
            this.Response = status;
            this.ResponseMessage = message;
            this.VisiblePopUpContentView = "AuthenticationSuccessView";

        }
        /// <summary>
        /// Maps a button's text to AuthenticationEventArgs. OK, RegisterProduct and BuyTestData
        /// pass true as the second argument; Cancel and ReportIssue pass false. RegisterProduct and
        /// BuyTestData also pass their own name as the last argument. Any unrecognised text yields
        /// false, false and two empty strings without the EventId.
        /// </summary>
        public AuthenticationEventArgs GetClickResult(string buttonText)
        {
            switch (buttonText)
            {
                case "OK":
                    return new AuthenticationEventArgs(true, true, this.EventId, "");
                case "Cancel":
                    return new AuthenticationEventArgs(true, false, this.EventId, "");
                case "ReportIssue":
                    return new AuthenticationEventArgs(true, false, this.EventId, "");
                case "RegisterProduct":
                    return new AuthenticationEventArgs(true, true, this.EventId, "RegisterProduct");
                case "BuyTestData":
                    return new AuthenticationEventArgs(true, true, this.EventId, "BuyTestData");
                default:
                    return new AuthenticationEventArgs(false, false, "","");
            }
        }
        /// <summary>
        /// Returns false only when the form fails validation. Otherwise it returns true after both
        /// service calls and the result dialog, whatever the server answered.
        /// </summary>
        public async Task<bool> ReportIssueAsync()
        {
            ShowProgress = true;
            // UserName must pass ValidateEmail and Name must be non-empty. Comments may be empty.
            if (!CommonHelperUtility.ValidateEmail(UserName) || string.IsNullOrEmpty(Name))
            {
                return false;
            }
            ReportIssueModel reportIssue = new ReportIssueModel
            {
                eventId = this.EventId,
                authenticationCode = this.AuthenticationCode,
                serialNumber = this.productToAuthenticate.SerialNumber,
                catalogNumber = this.ProductToAuthenticate.catalogNumber,
                comments = this.Comments,
                contactEmail = this.UserName
            };
            // The report is sent before the email, and its reply picks the dialog shown
            // afterwards. The email is sent whatever that reply contains.
            Dictionary<string, string> dict = await WebService.SendReport(reportIssue);

            // Placeholders follow argument position, not line order: {4} is Comments, {5} UserName
            // and {6} Name, so the Name line is filled from the last argument.
            var emailBody = string.Format("Thank you for reporting the Dallatia product below for authentication. We will respond to your inquiry as soon as possible. \n\nFollowing are the details : \n\n Serial Number : {0}\n Catalog Number : {1}\n Report ID : {2}\n Authentication Code : {3}\n Name : {6} \n Email Address : {5}\n Comments : {4}\n\n DO NOT REPLY! THIS IS SYSTEM GENERATED MAIL \n\nThank you,\nDallatia Brand Protection Team", this.ProductToAuthenticate.SerialNumber, this.ProductToAuthenticate.catalogNumber, this.EventId, this.AuthenticationCode, this.Comments, this.UserName, this.Name);

            // The confirmation goes to the reporter's address, with the product's RepEmail as both
            // sender and copy. An empty EventId leaves nothing between "Report ID - " and the
            // fixed subject text.
            SendEmailModel sendMail = new SendEmailModel
            {
                ReportTo = this.UserName,
                ReportBody = emailBody,
                ReportFrom = this.ProductToAuthenticate.RepEmail,
                ReportSubject = "Report ID - " + (!string.IsNullOrEmpty(this.EventId) ? this.EventId : string.Empty) + " Report to Dallatia Brand Protection Team",
                ReportCc = ProductToAuthenticate.RepEmail
            };
            await WebService.SendEmail(sendMail);

            // Success needs errorCode equal to ERRCD00, the same code Authenticate treats as
            // success. A missing errorCode leads to the error dialog.
            if (dict.ContainsKey("errorCode") && dict["errorCode"].Equals("ERRCD00"))
            {
                await PopupDialogService.ShowDialogAsync(Resources.AppResource.SuccessText,
        Resources.AppResource.IssueReportText, Resources.AppResource.OKText);
            }
            else
            {
                await PopupDialogService.ShowDialogAsync(Resources.AppResource.ErrorText,
Resources.AppResource.StandardError, Resources.AppResource.OKText);
            }

            ShowProgress = false;
            return true;
        }
    }
}
