/*
 * Drives a serial-number validation popup whose visible part is picked by VisiblePopUpContentView:
 * "AskSerialNumber", "SerialValidationFailed" or "ReportIssueView". ValidateSerialProduct gathers
 * the serial, the catalog number, the device location and a reverse-geocoded placemark, then calls
 * WebService.ValidateSerial. It keeps any returned EventId, and on "ERRCD00" replaces
 * SelectedProduct; otherwise it shows the failure view. ReportIssueCommand prefills the contact
 * fields and opens the report view. ReportIssueAsync then sends the report and an email built from
 * EventId, SerialNumber and SelectedProduct, so it expects a product to be set. GetResult maps a
 * dialog button's text to event args.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class SerialValidationPageViewModel : BaseViewModel
    {
        private string failMessage;
        private List<string> buttons;
        private ProductModel selectedProduct;
        private string userName;
        private string name;
        private string comments;
        private bool showProgress;

        public SerialValidationPageViewModel()
        {
            // Starts on the serial-entry view; ValidateSerialAgainCommand returns here after a
            // failure.
            VisiblePopUpContentView = "AskSerialNumber";
        }

        #region public properties
        /// <summary>
        /// Cached after the first successful lookup, so later validations on the same instance
        /// reuse that first position; a null lookup is retried on the next call.
        /// </summary>
        private Location Location { get; set; }
        public string SerialNumber { get; set; }
        public string EventId { get; set; }

        public string UserName
        {
            get { return userName; }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged();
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
                    RaisePropertyChanged();
                }
            }
        }
        
        public bool ShowProgress
        {
            get { return showProgress; }
            set
            {
                if (showProgress != value)
                {
                    showProgress = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string FailMessage
        {
            get { return failMessage; }
            set
            {
                if (failMessage != value)
                {
                    failMessage = value;
                    RaisePropertyChanged();
                }
            }
        }

        public List<string> Buttons
        {
            get { return buttons; }
            set
            {
                if (buttons != value)
                {
                    buttons = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ProductModel SelectedProduct
        {
            get { return selectedProduct; }
            set
            {
                if (selectedProduct != value)
                {
                    selectedProduct = value;
                    RaisePropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// The bool returned by the validation is discarded here; the outcome shows only through
        /// VisiblePopUpContentView and the bound properties.
        /// </summary>
        public ICommand ValidateSerialCommand => new Command(async () => {
            await ValidateSerialProduct();
        });

        public ICommand ValidateSerialAgainCommand => new Command(() => {
            VisiblePopUpContentView = "AskSerialNumber";
        });

        public async Task<bool> ValidateSerialProduct()
        {
            // Every return path below clears ShowProgress again before returning.
            ShowProgress = true;
            // "CatalogNum" is the product the dialog was opened for, so the service can tell a serial
            // of another product; with no product it stays empty.
            Dictionary<string, string> Prod = new Dictionary<string, string>();

            Prod.Add("SerialNum", SerialNumber);
            Prod.Add("CatalogNum", SelectedProduct?.catalogNumber ?? string.Empty);

            if (Location == null)
                Location = await CommonHelperUtility.GetLocation();

            if (Location != null)
            {
                // Null here means geocoding threw or found nothing, and that case is reported to
                // the user as a missing internet connection.
                var placemark = await GetPlacemark(Location);

                if (placemark != null)
                {                    
                    ShowProgress = true;

                    // Country and city come from the placemark's CountryCode and SubAdminArea.
                    // userId falls back to "" when there is no current user or EpicId. language is
                    // the UI culture's three-letter code, for example "eng" for English.
                    ValidationModel validationModel = new ValidationModel()
                    {
                        serialNumber = Prod["SerialNum"],
                        catalogNumber = Prod.ContainsKey("CatalogNum") ? Prod["CatalogNum"] : string.Empty,
                        geolocationCountry = placemark.CountryCode,
                        geolocationCity = placemark.SubAdminArea,
                        gpsLocation = CommonHelperUtility.GpsText(Location),
                        userId = App.CurrentUser !=null && App.CurrentUser.EpicId !=null ? App.CurrentUser.EpicId : "",
                        language = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName                       
                    };
                    
                    var response = await WebService.ValidateSerial(validationModel);
                    // EventId is overwritten only by a non-empty value, so an earlier id survives
                    // a response without one and is later used by ReportIssueAsync.
                    if (!string.IsNullOrEmpty(response.EventId))
                    {
                        this.EventId = response.EventId;
                    }
                    // A response with no ErrorCode shows the failure view without setting
                    // FailMessage, so whatever message was set before stays on screen.
                    if (!string.IsNullOrEmpty(response.ErrorCode))
                    {
                        ShowProgress = false;
                        switch (response.ErrorCode)
                        {
                            case "ERRCD00":
                                // The success path replaces the product with a new model that
                                // holds only the serial, the catalog number and a placeholder
                                // image; fields of the previous SelectedProduct, such as RepEmail,
                                // are not copied over.
                                SelectedProduct = new ProductModel {
                                    SerialNumber = Prod["SerialNum"],
                                    catalogNumber = Prod.ContainsKey("CatalogNum") ? Prod["CatalogNum"] : string.Empty,
                                    productImage = "PlaceHolderImage"
                                };
                                return true;

                            // Handled the same way as the default branch: the service's message is
                            // shown in the failure view.
                            case "ERRCD03":
                                FailMessage = response.ErrorMessage;
                                VisiblePopUpContentView = "SerialValidationFailed";
                                return false;

                            default:
                                FailMessage = response.ErrorMessage;
                                VisiblePopUpContentView = "SerialValidationFailed";
                                return false;
                        }
                    }
                    else
                    {
                        VisiblePopUpContentView = "SerialValidationFailed";
                        ShowProgress = false;
                        return false;
                    }
                }
                else
                {
                    FailMessage = "No internet connection.";
                    VisiblePopUpContentView = "SerialValidationFailed";
                    ShowProgress = false;
                    return false;
                }
            }
            else
            {
                FailMessage = "Could not get location";
                VisiblePopUpContentView = "SerialValidationFailed";
                ShowProgress = false;
                return false;
            }
        }

        public async Task<bool> ReportIssueAsync()
        {
            ShowProgress = true;
            // Contact fields are overwritten from the signed-in user only when both the email and
            // the full name are present; otherwise the values typed in the report view are kept.
            if (App.CurrentUser != null 
                && !string.IsNullOrEmpty(App.CurrentUser.Email)
                && !string.IsNullOrEmpty(App.CurrentUser.FullName))
            {
                UserName = App.CurrentUser.Email;
                Name = App.CurrentUser.FullName;
            }
            // SelectedProduct is dereferenced here and below without a null check, so this method
            // needs a product set before it is called.
            ReportIssueModel reportIssue = new ReportIssueModel
            {
                eventId = EventId,
                // Curretly auth token is empy as we do not get one from Service
                authenticationCode = string.Empty,
                serialNumber = SerialNumber,
                catalogNumber = SelectedProduct.catalogNumber,
                comments = Comments,
                contactEmail = UserName
            };

            // The response is read as a dictionary, and its "errorCode" key decides which dialog
            // appears below.
            var response = await WebService.SendReport(reportIssue);

            // Placeholders are numbered by argument position rather than by line order: {6} is
            // Name, {5} is the email and {4} is the comments.
            string template = "Thank you for reporting the Dallatia product below for authentication. We will respond to your inquiry as soon as possible. \n" +
                "\n" +
                "Following are the details : \n" +
                "\n" +
                " Serial Number : {0}\n" +
                " Catalog Number : {1}\n" +
                " Report ID : {2}\n" +
                " Authentication Code : {3}\n" +
                " Name : {6} \n" +
                " Email Address : {5}\n" +
                " Comments : {4}\n" +
                "\n" +
                " DO NOT REPLY! THIS IS SYSTEM GENERATED MAIL \n" +
                "\n" +
                "Thank you,\n" +
                "Dallatia Brand Protection Team";

            // Argument order fixes the mapping: 0 serial, 1 catalog number, 2 EventId, 3
            // authentication code (always empty here), 4 Comments, 5 UserName, 6 Name.
            string reportMailBody = string.Format(template,
                SerialNumber,
                SelectedProduct.catalogNumber,
                EventId,
                string.Empty,
                Comments,
                UserName,
                Name);

            // The mail goes to the user's contact email, with the selected product's RepEmail as
            // both sender and CC.
            SendEmailModel sendEmailModel = new SendEmailModel
            {
                ReportTo = UserName,
                ReportBody = reportMailBody,
                ReportFrom = SelectedProduct.RepEmail,
                ReportSubject = $"Report ID - {(string.IsNullOrEmpty(EventId) ? string.Empty : EventId)} Report to Dallatia Brand Protection Team",
                ReportCc = SelectedProduct.RepEmail
            };

            // The email is sent before the report response is checked, so it goes out even when
            // the report failed, and the result of the send is not inspected.
            await WebService.SendEmail(sendEmailModel);

            // Only a response that carries "errorCode" equal to "ERRCD00" counts as success; a
            // missing key or any other code shows the error dialog.
            if (response.ContainsKey("errorCode") && response["errorCode"].Equals("ERRCD00"))
            {
                await PopupDialogService.ShowDialogAsync("Success",
                                               "The issue reported successfully.",
                                               "Ok"
                                               );
            }
            else
            {
                await PopupDialogService.ShowDialogAsync("Error",
                                               "Problem occured while reporting the issue. Please try after sometime.",
                                               "Ok"
                                               );
            }

            ShowProgress = false;
            // Returns true whichever dialog was shown, so the return value does not report whether
            // the report succeeded.
            return true;
        }

        /// <summary>
        /// Returns the first placemark for the coordinates; any exception from geocoding is
        /// swallowed into null, as is an empty or null result list.
        /// </summary>
        private async Task<Placemark> GetPlacemark(Location loc)
        {
            try
            {
                var placemarks = await Geocoding.GetPlacemarksAsync(loc.Latitude, loc.Longitude);

                var placemark = placemarks?.FirstOrDefault();
                return placemark;
            }
            catch (Exception)
            {                
                return null;
            }            
        }

        public Dallatia.Mobile.EAM.Core.Helpers.SerialValidationEventArgs GetResult(string buttonText)
        {
            // Lower-casing makes the match case-insensitive, so "OK" and "Ok" both hit the first
            // case. "reportissue" yields the same args as "cancel", and unknown text falls through
            // with the first flag false.
            switch (buttonText.ToLower())
            {
                case "ok":
                    return new Dallatia.Mobile.EAM.Core.Helpers.SerialValidationEventArgs(true, true, SelectedProduct);
                case "cancel":
                    return new Dallatia.Mobile.EAM.Core.Helpers.SerialValidationEventArgs(true, false, SelectedProduct);
                case "reportissue":
                    return new Dallatia.Mobile.EAM.Core.Helpers.SerialValidationEventArgs(true, false, SelectedProduct);
            }

            return new Dallatia.Mobile.EAM.Core.Helpers.SerialValidationEventArgs(false, false, SelectedProduct);
        }

        public ICommand ReportIssueCommand => new Command(() => {
            // Clears the previous report's text first, so fields do not carry over when the
            // current user lacks an email or full name.
            UserName = string.Empty;
            Comments = string.Empty;
            Name = string.Empty;
            if (App.CurrentUser != null
                && !string.IsNullOrEmpty(App.CurrentUser.Email)
                && !string.IsNullOrEmpty(App.CurrentUser.FullName))
            {
                UserName = App.CurrentUser.Email;
                Name = App.CurrentUser.FullName;
            }
            VisiblePopUpContentView = "ReportIssueView";
        });
    }
}
