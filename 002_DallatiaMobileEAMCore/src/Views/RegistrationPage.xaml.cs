/*
 * A Xamarin.Forms page collects a user's name, email, company, address and phone, plus a country
 * chosen from a picker, and submits them as a self-registration request. The save handler first
 * calls IsValid, which shows an alert for the first bad field and returns false. Only when IsValid
 * returns true does the handler build a UserRegistrationModel and show the activity overlay while
 * it awaits WebServices.submitSelfRegistration. The returned dictionary then decides between a
 * success alert that pops the page and an error alert. A separate handler opens a bundled PDF
 * through a platform service.
 */
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class RegistrationPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and reused for every save.
        /// </summary>
        WebServices webServices;
        public List<CountryModel> CountryList { get; }
        public RegistrationPage()
        {
            InitializeComponent();
            // SelectedItem is later cast to CountryModel, so this source list is expected to hold
            // CountryModel items.
            Countries.ItemsSource = CountryDataModel.CountryList;
            webServices = new WebServices();
        }

        private async void SaveButtonClicked(object sender, EventArgs args)
        {
            try
            {
                // IsValid shows its own alert, so a false result ends the handler with no further
                // message.
                if (IsValid())
                {
                    ActivityView.IsVisible = true;
                    // The phone number is sent without any check. Country sends the selected
                    // item's Value2, or an empty string when nothing is selected, though IsValid
                    // already rejects a missing selection.
                    UserRegistrationModel users = new UserRegistrationModel
                    {
                        firstName = FNameEntry.Text,
                        lastName = LNameEntry.Text,
                        country = ((CountryModel)Countries.SelectedItem)?.Value2 ?? string.Empty,
                        emailAddress = EmailEntry.Text,
                        companyName = CompanyEntry.Text,
                        address = Add1Entry.Text,
                        city = TownCityEntry.Text,
                        stateProvince = CountryRegionEntry.Text,
                        postalCode = ZipCodeEntry.Text,
                        businessPhoneNumber = PhoneEntry.Text
                    };

                    // If this call throws, the catch below hides the overlay.
                    var responseDict = await webServices.submitSelfRegistration(users);
                    // The overlay is hidden before either alert is shown.
                    ActivityView.IsVisible = false;
                    // Success needs both the "response" key and the exact value "SUCCESS". Any
                    // other reply takes the error branch.
                    if (responseDict.ContainsKey("response") && responseDict["response"] == "SUCCESS")
                    {

                        await DisplayAlert("Success", "We have sent you an email. \nPlease verify by clicking on link provided in Email.", "Ok");
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert("Error", responseDict["errorMessage"].ToString(), "Ok");
                        // An exact match on the already-registered message also pops the page,
                        // just as success does.
                        if (responseDict["errorMessage"].ToString() == "This user is already registered.")
                        {
                            await Navigation.PopAsync();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers the web call, both alerts and navigation. It shows a generic
                // message and discards the exception details.
                ActivityView.IsVisible = false;
                await DisplayAlert("Sorry", "We are facing some issues. Please try again later.", "Ok");
            }
        }
        /// <summary>
        /// Checks run in a fixed order: email, first name, last name, company, address, town,
        /// region, zip, then country. Only the first failure is reported. DisplayAlert is not
        /// awaited here, so false is returned before the user dismisses the alert.
        /// </summary>
        bool IsValid()
        {
            try
            { 

                if (Regex.IsMatch(EmailEntry.Text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase))
                {
                    // A whitespace-only entry passes this length check. A null Text throws here,
                    // which sends control to the catch below.
                    if (FNameEntry.Text.Length > 0)
                    {
                        if (LNameEntry.Text.Length > 0)
                        {
                            if (CompanyEntry.Text.Length > 0)
                            {
                                if (Add1Entry.Text.Length > 0)
                                {
                                    if (TownCityEntry.Text.Length > 0)
                                    {
                                        if (CountryRegionEntry.Text.Length > 0)
                                        {
                                            if (ZipCodeEntry.Text.Length > 0)
                                            {
                                                if (((CountryModel)Countries.SelectedItem) != null)
                                                {
                                                    return true;
                                                }
                                                else
                                                {
                                                    // This branch does not return, so control falls
                                                    // through to the final return false.
                                                    DisplayAlert("Sorry", "Please select Country.", "Ok");
                                                }
                                            }
                                            else
                                            {
                                                DisplayAlert("Sorry", "Please enter Post / Zip code.", "Ok");
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            DisplayAlert("Sorry", "Please enter Country / State / Region name.", "Ok");
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        DisplayAlert("Sorry", "Please enter Town / City name.", "Ok");
                                        return false;
                                    }
                                }
                                else
                                {
                                    DisplayAlert("Sorry", "Please enter Address Line 1.", "Ok");
                                    return false;
                                }

                            }
                            else
                            {
                                DisplayAlert("Sorry", "Please enter Company Name.", "Ok");
                                return false;
                            }
                        }
                        else
                        {
                            DisplayAlert("Sorry", "Please enter Last Name.", "Ok");
                            return false;
                        }
                    }
                    else
                    {
                        DisplayAlert("Sorry", "Please enter First Name.", "Ok");
                        return false;
                    }

                }
                else
                {
                    DisplayAlert("Sorry", "Please enter valid Email.", "Ok");
                    return false;
                }
            }
            catch (Exception e)
            {
                // This is reached when an entry was never typed in and its Text is null, including
                // the email passed to Regex.IsMatch.
                DisplayAlert("Sorry", "Please enter missing values.", "Ok");
                return false;
            }
            return false;
        }

        void TermsCondition_Clicked(object sender, System.EventArgs e)
        {
            // The platform's IPdfViewer implementation is resolved through DependencyService on
            // every tap.
            DependencyService.Get<IPdfViewer>().OpenResourcePDF("DallatiaAssetManagerPrivacyPolicy", "Privacy Policy");
        }
    }
}
