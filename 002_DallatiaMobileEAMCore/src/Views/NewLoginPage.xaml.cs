using System;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The app's first page. Its view model, LoginPageViewModel, is wired by Prism from the mapping
    /// in App.RegisterTypes, also when the page is created with new (signing out).
    /// </summary>
    public partial class NewLoginPage : ContentPage
    {
        public NewLoginPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A remembered password is never shown: the first focus on the field clears it and only
        /// then offers the show/hide icon.
        /// </summary>
        void PasswordFocused(object sender, FocusEventArgs e)
        {
            var vm = BindingContext as LoginPageViewModel;
            if (vm != null && !vm.IsPasswordShowAvailable)
            {
                vm.MakeShowPasswordAvailableCommand.Execute(null);
            }
        }

        /// <summary>
        /// With no signed-in user the account recovery page opens on its forgot-password form.
        /// </summary>
        void ForgotPasswordClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AccountRecoveryPage());
        }

        void RegisterClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new RegistrationPage());
        }
    }
}
