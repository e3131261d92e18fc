using System;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The profile menu: the account pages for a signed-in user, sign in or register for a guest,
    /// and the settings and help for both.
    /// </summary>
    public partial class MyProfilePage : ContentPage
    {
        public MyProfilePage()
        {
            InitializeComponent();

            bool signedIn = App.CurrentUser != null;
            UserView.IsVisible = signedIn;
            SignOutButton.IsVisible = signedIn;
            GuestView.IsVisible = !signedIn;
            if (signedIn)
            {
                NameLabel.Text = App.CurrentUser.FullName;
                EmailLabel.Text = App.CurrentUser.Email;
            }
        }

        void PersonalInfoClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PersonalInfoPage());
        }

        void MyGroupClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new GroupPage());
        }

        void GroupInvitationsClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new GroupInvitationsPage());
        }

        /// <summary>
        /// With a signed-in user the account recovery page opens on its change-password form.
        /// </summary>
        void ChangePasswordClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AccountRecoveryPage());
        }

        void RegisterClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new RegistrationPage());
        }

        void SettingsClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SettingsPage());
        }

        void ScanSettingsClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ScanSettingsPage());
        }

        void HelpClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new HelpPage());
        }

        /// <summary>
        /// Forgets the user and the token and goes back to the login page; a guest signs in the
        /// same way.
        /// </summary>
        void SignOutClicked(object sender, EventArgs e)
        {
            App.CurrentUser = null;
            App.UserToken = null;
            Application.Current.MainPage = new NavigationPage(new NewLoginPage());
        }
    }
}
