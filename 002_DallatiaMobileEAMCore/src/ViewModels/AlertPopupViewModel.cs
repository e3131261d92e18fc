/*
 * Backs an alert popup whose bound Alert holds the text shown. When the popup is opened, a
 * "message" parameter replaces the alert's primary text. The back command closes the popup and
 * returns a message parameter.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class AlertPopupViewModel : BindableBase, INavigationAware, INavigatedAware
    {
        public AlertPopupViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            NavigateBackCommand = new DelegateCommand(OnNavigateBackCommandExecuted);
        }

        /// <summary>
        /// With this constructor the navigation service and NavigateBackCommand stay unset.
        /// </summary>
        public AlertPopupViewModel()
        {
        }

        private Alert alert;
        public Alert Alert
        {
            get => alert;
            set => SetProperty(ref alert, value);
        }

        public DelegateCommand NavigateBackCommand { get; }
        private INavigationService _navigationService { get; }

        public Command OKCommand;
        public Command CancelCommand;

        public void OnNavigatingTo(INavigationParameters parameters)
        {
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Alert must already be assigned, because only its PrimaryText is replaced here. A
            // null parameters object would throw.
            if (parameters.ContainsKey("message"))
            {
                Alert.PrimaryText = parameters["message"].ToString();
            }
        }

        private async void OnNavigateBackCommandExecuted()
        {
            await _navigationService.GoBackAsync(new NavigationParameters { { "message", "Hello from the Popup View" } });
        }
    }
}
