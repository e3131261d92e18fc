/*
 * Backs a personal-information screen for the signed-in user, reading App.CurrentUser directly
 * through PersonalInfo, Email and CurrentEmail. EnableEditing puts the screen into edit mode,
 * which changes the title, shows an asterisk marker and turns on the field placeholders. A save
 * goes either straight to CommitPersonalInfo, or through ContinueClick, which first checks a
 * re-entered email and the password in a confirmation popup. CommitPersonalInfo copies the user's
 * fields into a PersonalInfoModel, sends it through WebService, reports the outcome in a dialog
 * and leaves edit mode. Menu, popup and error visibility are bindable flags that raise
 * PropertyChanged only when their value actually changes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Windows.Input;

using Dallatia.Mobile.EAM.Core.Models;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class PersonalInfoViewModel : BaseViewModel
    {
        private bool isEditable;
        private bool showMenu;
        private string strPageTitle;
        private string strAsterisk;
        private CountryModel selectedCountry = null;
        private bool showInfoAlertPopUp;
        private String currentEmail;
        private string newEmail;
        private bool showConfirmPopUp;
        private string reEnteredEmail;
        private string password;
        private bool showError;
        private string errorMessage;
        public bool ShowError
        {
            get
            {
                return showError;
            }
            set
            {
                if (showError != value)
                {
                    showError = value;
                    RaisePropertyChanged("ShowError");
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
        /// <summary>
        /// The six placeholder properties are computed from this flag and have no setters of their
        /// own. Each change must raise their notifications here, or bound entries keep showing the
        /// old placeholder text.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return this.isEditable;
            }
            set
            {
                if (this.isEditable != value)
                {
                    this.isEditable = value;
                    RaisePropertyChanged("IsEditable");
                    RaisePropertyChanged("CompanyPlaceholder");
                    RaisePropertyChanged("StreetPlaceholder");
                    RaisePropertyChanged("CityPlaceholder");
                    RaisePropertyChanged("StatePlaceholder");
                    RaisePropertyChanged("ZipPlaceholder");
                    RaisePropertyChanged("CountryPlaceholder");
                }
            }
        }

        public bool ShowPopUpMenu
        {
            get
            {
                return this.showMenu;
            }
            set
            {
                if (this.showMenu != value)
                {
                    this.showMenu = value;
                    RaisePropertyChanged("ShowPopUpMenu");
                }
            }
        }

        public string PageTitle
        {
            get { return this.strPageTitle; }
            set
            {
                if (this.strPageTitle != value)
                {
                    this.strPageTitle = value;
                    RaisePropertyChanged("PageTitle");
                }
            }
        }
        /// <summary>
        /// Suffix for field labels: EnableEditing sets it to " *", and every path that ends edit
        /// mode resets it to an empty string.
        /// </summary>
        public string Asterisk
        {
            get { return this.strAsterisk; }
            set
            {
                if (this.strAsterisk != value)
                {
                    this.strAsterisk = value;
                    RaisePropertyChanged("Asterisk");
                }
            }
        }

        public string ImageSource
        {
            get { return "GroupMemberPageIcon"; }
        }
        /// <summary>
        /// Address that the re-entered email is compared against in ContinueClick. The constructor
        /// and EnableEditing both refresh it from App.CurrentUser.
        /// </summary>
        public string CurrentEmail
        {
            get
            {
                return currentEmail;
            }
            set
            {
                if (currentEmail != value)
                {
                    currentEmail = value;
                    RaisePropertyChanged("CurrentEmail");
                }
            }
        }
        public string ReEnteredEmail
        {
            get { return reEnteredEmail; }
            set
            {
                if (reEnteredEmail != value)
                {
                    reEnteredEmail = value;
                    RaisePropertyChanged("ReEnteredEmail");
                }
            }
        }
        public string Password
        {
            get { return password; }
            set
            {
                if (password != value)
                {
                    password = value;
                    RaisePropertyChanged("Password");
                }
            }
        }
        public string NewEmail
        {
            get { return newEmail; }
            set
            {
                if (newEmail != value)
                {
                    newEmail = value;
                    RaisePropertyChanged("NewEmail");
                }
            }
        }
        /// <summary>
        /// Read live from App.CurrentUser with no change notification, so a binding sees a new
        /// value only when it reads the property again.
        /// </summary>
        public string Email
        {
            get { return (App.CurrentUser.Email); }
        }
        /// <summary>
        /// Empty outside edit mode, so read-only fields show no hint. In edit mode this returns the
        /// TypeCompText resource, and the five sibling properties follow the same pattern with
        /// their own resources.
        /// </summary>
        public string CompanyPlaceholder
        {
            get
            {
                if (this.IsEditable)
                    return Resources.AppResource.TypeCompText;
                else
                    return "";
            }
        }
        public string StreetPlaceholder
        {
            get
            {
                if (this.IsEditable)
                    return Resources.AppResource.TypeAddrssText;
                else
                    return "";
            }
        }
        public string CityPlaceholder
        {
            get
            {
                if (this.IsEditable)
                    return Resources.AppResource.TypeTwnCtText;
                else
                    return "";
            }
        }
        public string StatePlaceholder
        {
            get
            {
                if (this.IsEditable)
                    return Resources.AppResource.TypeCountryText;
                else
                    return "";
            }
        }
        public string ZipPlaceholder
        {
            get
            {
                if (this.IsEditable)
                    return Resources.AppResource.TypeZipText;
                else
                    return "";
            }
        }
        public string CountryPlaceholder
        {
            get
            {
                if (this.IsEditable)
                    return Resources.AppResource.SelectCountryText;
                else
                    return "";
            }
        }
        /// <summary>
        /// Country chosen from CountryList. CommitPersonalInfo sends its Value, not Value2, and
        /// sends an empty string when nothing is selected.
        /// </summary>
        public CountryModel SelectedCountry
        {
            get { return selectedCountry; }
            set
            {
                if (this.selectedCountry != value)
                {
                    this.selectedCountry = value;
                    RaisePropertyChanged("SelectedCountry");
                }
            }
        }
        /// <summary>
        /// Always returns App.CurrentUser, so edits bound to its members change that shared user
        /// object directly.
        /// </summary>
        public GroupMemberModel PersonalInfo
        {
            get { return App.CurrentUser; }
            set
            {
            }
        }
        /// <summary>
        /// Set by EnableEditing to whatever PersonalInfo returned when editing began.
        /// </summary>
        public GroupMemberModel LastPersonalInfo { get; set; }
        public List<CountryModel> CountryList
        {
            get
            {
                return CountryDataModel.CountryList;
            }
        }
        public bool ShowInfoAlertPopUp
        {
            get
            {
                return this.showInfoAlertPopUp;
            }
            set
            {
                if (this.showInfoAlertPopUp != value)
                {
                    this.showInfoAlertPopUp = value;
                    RaisePropertyChanged("ShowInfoAlertPopUp");
                }
            }
        }
        public bool ShowConfirmPopUp
        {
            get
            {
                return this.showConfirmPopUp;
            }
            set
            {
                if (this.showConfirmPopUp != value)
                {
                    this.showConfirmPopUp = value;
                    RaisePropertyChanged("ShowConfirmPopUp");
                }
            }
        }

        /// <summary>
        /// App.CurrentUser must already be set, because PersonalInfo and CurrentEmail read it here
        /// without a null check.
        /// </summary>
        public PersonalInfoViewModel()
        {
           ActivityView = false;
            this.PageTitle = Resources.AppResource.PersonalInfoText;

            // Matches the stored country against either code field of each entry. List.Find
            // returns null when no entry matches, which leaves no country selected.
            if (!string.IsNullOrEmpty(PersonalInfo.Country))
            {
                SelectedCountry = this.CountryList.Find(x => x.Value == this.PersonalInfo.Country || x.Value2 == this.PersonalInfo.Country);
            }
            this.ShowInfoAlertPopUp = false;
            this.ShowConfirmPopUp = false;
            this.ShowError = false;
            this.Password = string.Empty;
            this.CurrentEmail = App.CurrentUser.Email;
        }
        /// <summary>
        /// Each read of a command property here builds a new Command instance.
        /// </summary>
        public ICommand SavePersonalInfoCommand => new Command(SavePersonalInfo);
        public ICommand ShowMenuCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (ShowPopUpMenu)
                    {
                        ShowPopUpMenu = false;
                    }
                    else
                    {
                        ShowPopUpMenu = true;
                    }
                });
            }
        }
        public ICommand CloseCommand
        {
            get
            {
                return new Command(ClosePopupClick);
            }
        }

        public ICommand ContinueCommand
        {
            get
            {
                return new Command(ContinueClick);
            }
        }

        public ICommand EnableEditingCommand => new Command(EnableEditing);
        /// <summary>
        /// Saves directly, skipping the email and password confirmation that ContinueClick
        /// performs.
        /// </summary>
        private void SavePersonalInfo()
        {
            try
            {
                CommitPersonalInfo();
            }
            catch (Exception e)
            {
                Console.WriteLine(" SavePersonalInfo - " + e.Message);
            }
        }

        private async void CommitPersonalInfo()
        {
            try
            {
                // ActivityView comes from BaseViewModel. Both the normal path and the catch block
                // clear it only after the awaited dialog returns.
                ActivityView = true;
                // Field names differ between the models: GivenName maps to FirstName, Street to
                // CompanyAddress and TelephoneNumber to BusinessPhone.
                PersonalInfoModel personalInfo = new PersonalInfoModel
                {
                    UserType = this.PersonalInfo.UserType,
                    FirstName = this.PersonalInfo.GivenName,
                    LastName = this.PersonalInfo.LastName,
                    CustomerNumber = this.PersonalInfo.CustomerNumber,
                    CompanyName = this.PersonalInfo.CompanyName,
                    CompanyAddress = this.PersonalInfo.Street,
                    City = this.PersonalInfo.City,
                    StateProvince = this.PersonalInfo.StateProvince,
                    PostalCode = this.PersonalInfo.PostalCode,
                    Country = this.SelectedCountry != null ? this.SelectedCountry.Value : string.Empty,
                    BusinessPhone = this.PersonalInfo.TelephoneNumber
                };

                 var response = await WebService.UpdatePersonalInfo(personalInfo);
                 // The reply is upper-cased before the comparison, so success, Success and SUCCESS
                 // all count as success. Any other reply is parsed as a JSON object.
                 if(response.ToString().ToUpper().Equals("SUCCESS")){
                      await PopupDialogService.ShowDialogAsync(Resources.AppResource.SuccessText,
                             Resources.AppResource.PersInfoUpdateText, Resources.AppResource.OKText);
                 }else{
                     // If the reply is not a JSON object, deserialisation or the key lookup
                     // throws, and the catch block shows the generic error dialog instead.
                     var resultDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(response.ToString());
                     // A reply with a remedyTicketID key gets the informational NewRemedyTcktText
                     // dialog. Any other JSON reply gets the generic error dialog.
                     if(resultDict.ContainsKey("remedyTicketID")){
                         await PopupDialogService.ShowDialogAsync(Resources.AppResource.InfoText,
                            Resources.AppResource.NewRemedyTcktText, Resources.AppResource.OKText);
                     }else{
                         await PopupDialogService.ShowDialogAsync(Resources.AppResource.ErrorText,
                                     Resources.AppResource.ErrorOccuredText, Resources.AppResource.OKText);
                     }
                     PersonalInfo = LastPersonalInfo;
                 }

                // Edit mode ends whatever the server answered: the title is restored, fields are
                // locked, the asterisk is cleared and the activity indicator is hidden.
                this.PageTitle = Resources.AppResource.PersonalInfoText;
                this.IsEditable = false;
                this.Asterisk = string.Empty;
                ActivityView = false;
            }
            catch (Exception ex)
            {
                // On an exception only the asterisk and the activity indicator are reset.
                // IsEditable and PageTitle keep their current values.
                this.Asterisk = string.Empty;
                ActivityView = false;
                await PopupDialogService.ShowDialogAsync(Resources.AppResource.ErrorText,
                             Resources.AppResource.ErrorOccuredText, Resources.AppResource.OKText);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Enters edit mode. It records PersonalInfo in LastPersonalInfo, closes the menu, swaps
        /// the title and asterisk, and refreshes CurrentEmail for the confirmation check. Setting
        /// IsEditable also raises the placeholder notifications.
        /// </summary>
        private void EnableEditing()
        {
            LastPersonalInfo = PersonalInfo;
            ShowPopUpMenu = false;
            PageTitle = Resources.AppResource.EditText;
            IsEditable = true;
            Asterisk = " *";
            CurrentEmail = App.CurrentUser.Email;
        }
        /// <summary>
        /// Dismisses both popups and also ends edit mode, so cancelling the confirmation leaves
        /// editing without saving.
        /// </summary>
        public void ClosePopupClick()
        {
            ShowInfoAlertPopUp = false;
            ShowConfirmPopUp = false;
            IsEditable = false;
            Asterisk = string.Empty;
        }
        public void ContinueClick(Object obj)
        {
            try
            {
                // A null ReEnteredEmail or Password throws here. The catch only logs the
                // exception, so no error message appears on screen.
                if (!ReEnteredEmail.Equals(CurrentEmail, StringComparison.OrdinalIgnoreCase))
                {
                    ErrorMessage = Resources.AppResource.EmailNotMatchText;
                    ShowError = true;
                }
                else if (!Password.Equals(App.CurrentUser.Password))
                {
                    ErrorMessage = Resources.AppResource.PasswordIncorrectText;
                    ShowError = true;
                }
                else
                {
                    // The error state is cleared before the popups close, so a reopened popup
                    // starts without the previous message.
                    ErrorMessage = string.Empty;
                    ShowError = false;
                    IsEditable = false;
                    Asterisk = string.Empty;
                    ClosePopupClick();
                    // CommitPersonalInfo is async void and is not awaited, so ContinueClick
                    // returns while the upload is still running.
                    CommitPersonalInfo();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


    }
}
