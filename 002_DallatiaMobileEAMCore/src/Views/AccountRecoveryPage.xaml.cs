/*
 * Code-behind for a page that serves two flows, chosen by whether App.CurrentUser is set. With no
 * user it is a forgot-password form: the email goes to the view model's ForgotPasswordCall, and a
 * success dialog closes the page. With a user it is a change-password form: the fields are
 * validated, the current password is checked by signing in again through WebServices.Login, and
 * only then does ChangePasswordCall run. Validation errors go to the view model's ErrorMessage,
 * while this code toggles ActivityView and the alert views around each awaited call.
 */
using Dallatia.Mobile.EAM.Core.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dallatia.Mobile.EAM.Core.Resources;
using System.Text.RegularExpressions;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class AccountRecoveryPage : ContentPage
    {
        AccountRecoveryViewModel vm;
        /// <summary>
        /// The password needs at least one lowercase letter, one uppercase letter, one digit and
        /// one of @$!%*?&amp;, no other characters, and at least nine characters. Abcdefg1! passes,
        /// Abcdef1! fails on length, and Abcdefg1# fails on the #.
        /// </summary>
        string passwordRegex = "^(?=.*[a-z])(?=.*[A-Z])(?=.*\\d)(?=.*[@$!%*?&])[A-Za-z\\d@$!%*?&]{9,}$";
        string passwordGuideline = AppResource.PasswordGuidLinesText;
        public AccountRecoveryPage()
        {
            InitializeComponent();

            vm = new AccountRecoveryViewModel();

            BindingContext = vm;

            Title = "Forgot Password";

            if (App.CurrentUser != null) //If the user is logged in then it is PCR Else it is Forgot password recovery
            {
                Title = "Change Password";
                PopupForgotPasswordView.IsVisible = false;
            }
        }
        /// <summary>
        /// Shows or hides the current-password label, its entry and their grid together.
        /// </summary>
        private void showCurrentPasswordField(bool show)
        {
            currentPassGrid.IsVisible = show;
            currentPassLbl.IsVisible = show;
            CurrentPasswordEntry.IsVisible = show;
        }
        private void CloseClicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
           
        }
        private void DoneClicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        private async void SubmitClicked(object sender, EventArgs e)
        {
            // An empty email only reveals AlertButton, and no call is made.
            if (string.IsNullOrEmpty(EmailEntry.Text))
            {

                AlertButton.IsVisible = true;
            }
            else
            {
                AlertButton.IsVisible = false;
                ActivityView.IsVisible = true;
                Dictionary<string, string> dataReturned = new Dictionary<string, string>();

                dataReturned = await vm.ForgotPasswordCall(EmailEntry.Text);
                ActivityView.IsVisible = false;
                // Success needs a response entry equal to SUCCESS. A missing key or any other
                // value falls through to the account-not-found alert.
                if (dataReturned.ContainsKey("response") && dataReturned["response"] == "SUCCESS")
                {
                    Alert alert = new Alert()
                    {
                        PopUpHeader = "Account Recovery",
                        PopUpIcon = "SuccessPopIconBlue",
                        Title = "Forgotten Password",
                        PrimaryText = "An email has been sent to your account email address with an account recovery link. Please follow the link in the email to recover your account.",
                        OKText = "Done",
                    };
                    EAMDialogService dialogService = new EAMDialogService();
                    await dialogService.ShowAlertAsync(alert);
                        // The page closes only after the ShowAlertAsync task has completed.
                        await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Error", AppResource.AccountNotFoundText, AppResource.OKText);
                }
            }

        }

        async void SavePasswordClicked(object sender, EventArgs e)
        {
            vm.ErrorMessage = string.Empty;
            ChangePasswordAlert.IsVisible = false;
            // IsValidValuesFilled has already written the reason to vm.ErrorMessage, so this only
            // reveals the alert view.
            if (!IsValidValuesFilled())
            {
                ChangePasswordAlert.IsVisible = true;
                return;
            }
            ChangePasswordAlert.IsVisible = false;
            if (NewPasswordEntry.Text == RetypePasswordEntry.Text)
            {
                AlertButton.IsVisible = false;
                ActivityView.IsVisible = true;
                //To varify the user's current password
                var userName = App.CurrentUser.UserName;
                var password = CurrentPasswordEntry.Text;

                WebServices webService = new WebServices();
                // The typed current password is checked by signing in with it under the current
                // user's name. The change call runs only when the result has an IsAuthorised entry
                // that converts to true.
                Dictionary<string, object> data = await webService.Login(userName, password);

                if (data.ContainsKey("IsAuthorised")
                    && Convert.ToBoolean(data["IsAuthorised"]))
                {
                    Dictionary<string, string> dataReturned = new Dictionary<string, string>();

                    dataReturned = await vm.ChangePasswordCall(CurrentPasswordEntry.Text, NewPasswordEntry.Text);
                    ActivityView.IsVisible = false;
                    if (dataReturned.ContainsKey("response") && dataReturned["response"] == "SUCCESS")
                    {
                        await DisplayAlert(AppResource.SuccessText, AppResource.PasswordUpdateSuccessText, AppResource.OKText);

                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // Any reply other than SUCCESS is expected to carry an errorMessage entry,
                        // which is shown as it is.
                        await DisplayAlert("Error", dataReturned["errorMessage"].ToString(), AppResource.OKText);
                    }
                }
                else
                {
                    await DisplayAlert(AppResource.SorryText, AppResource.CurrentPasswordIncorrectText, AppResource.OKText);
                }

            }
            else
            {
                await DisplayAlert(AppResource.SorryText, AppResource.PasswordMatchText, AppResource.OKText);
            }
            // This line is reached on every path after validation, including the mismatch and
            // rejected-login branches, which never hid ActivityView themselves.
            ActivityView.IsVisible = false;
        }
        /// <summary>
        /// Returns whether the form can be submitted and, when it can't, leaves the reason in
        /// vm.ErrorMessage. With a signed-in user, all three fields must be non-empty and the new
        /// password must match passwordRegex. Without one, the same three fields only need to be
        /// non-empty.
        /// </summary>
        private bool IsValidValuesFilled()
        {
            vm.ErrorMessage = string.Empty;
            if (App.CurrentUser != null)
            {
                if (!String.IsNullOrEmpty(CurrentPasswordEntry.Text) && !String.IsNullOrEmpty(NewPasswordEntry.Text) && !String.IsNullOrEmpty(RetypePasswordEntry.Text))
                {
                    if (Regex.IsMatch(NewPasswordEntry.Text, passwordRegex))
                    {
                        return true;
                    }
                    else
                    {
                        vm.ErrorMessage = AppResource.PasswordGuidLinesText;
                        return false;
                    }
                }
                else
                {
                    vm.ErrorMessage = AppResource.EmptyPasswordText;
                    return false;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(CurrentPasswordEntry.Text) && !String.IsNullOrEmpty(NewPasswordEntry.Text) && !String.IsNullOrEmpty(RetypePasswordEntry.Text))
                {
                    return true;

                }
                else
                {
                    vm.ErrorMessage = AppResource.MissInfoText;
                    return false;
                }
            }
        }

        /// <summary>
        /// Hooked to text changes, so the error and its alert disappear as soon as the user edits a
        /// field.
        /// </summary>
        void ClearErrorMessageText(object sender, TextChangedEventArgs e)
        {
            vm.ErrorMessage = string.Empty;
            ChangePasswordAlert.IsVisible = false;
        }

	}
}
