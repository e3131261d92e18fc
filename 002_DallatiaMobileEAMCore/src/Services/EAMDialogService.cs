using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Dallatia.Mobile.EAM.Core.Helpers;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Views;

namespace Dallatia.Mobile.EAM.Core.Services
{
    /// <summary>
    /// Dialog service.
    /// </summary>
    public class EAMDialogService : IEAMDialogService
    {
        /// <summary>
        /// Every dialog here pushes onto this shared popup stack.
        /// </summary>
        readonly Rg.Plugins.Popup.Contracts.IPopupNavigation _popupNavigation;

        /// <summary>
        /// Initializes a new instance of the <see cref="EAMDialogService" /> class.
        /// </summary>
        public EAMDialogService()
        {
            _popupNavigation = Rg.Plugins.Popup.Services.PopupNavigation.Instance;
        }

        /// <summary>
        /// Gets the current main page.
        /// </summary>
        /// <value>The current main page.</value>
        protected Page CurrentMainPage
        {
            // Plain alerts go through the main page; the other dialogs use the popup stack.
            get { return Application.Current.MainPage; }
        }

        /// <summary>
        /// Shows the dialog asynchronous.
        /// </summary>
        /// <returns>The dialog asynchronous.</returns>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="buttonText">Button text.</param>
        public async Task ShowDialogAsync(string title, string message, string buttonText)
        {
            await CurrentMainPage.DisplayAlert(title, message, buttonText);
        }

        /// <summary>
        /// Shows the information dialog asynchronous.
        /// </summary>
        /// <returns>The information dialog asynchronous.</returns>
        /// <param name="message">Message.</param>
        public async Task ShowInformationDialogAsync(string message)
        {
            // The icon names are image resource names that the popup resolves.
            Alert alert = new Alert
            {
                PrimaryText = message,
                OKText = "OK",
                PopUpIcon = "InSufficientTokenPageIcon"
            };
            await ShowAlertAsync(alert);
        }

        /// <summary>
        /// Shows the success dialog asynchronous.
        /// </summary>
        /// <returns>The success dialog asynchronous.</returns>
        /// <param name="message">Message.</param>
        public async Task ShowSuccessDialogAsync(string message)
        {
            Alert alert = new Alert
            {
                PrimaryText = message,
                OKText = "OK",
                PopUpIcon = "SuccessPopupIcon"
            };
            await ShowAlertAsync(alert);
        }

        /// <summary>
        /// Shows the error dialog asynchronous.
        /// </summary>
        /// <returns>The error dialog asynchronous.</returns>
        /// <param name="message">Message.</param>
        public async Task ShowErrorDialogAsync(string message)
        {
            Alert alert = new Alert()
            {
                PrimaryText = message,
                OKText = "OK",
                PopUpIcon = "ScanErrorIcon"
            };
            await ShowAlertAsync(alert);
        }

        /// <summary>
        /// Close opend dialogs asynchronous.
        /// </summary>
        /// <returns>The opend dialogs asynchronous.</returns>
        public async Task CloseOpendDialogsAsync()
        {
            // Removes every popup, not just the top one.
            await _popupNavigation.PopAllAsync();
        }

        /// <summary>
        /// Shows the alert asynchronous.
        /// </summary>
        /// <returns>The alert asynchronous.</returns>
        /// <param name="alert">Alert.</param>
        public async Task<bool> ShowAlertAsync(Alert alert)
        {
            // Waits until the popup reports a result, then clears all popups, including any that
            // were open before this one.
            AlertPopup confirmationDialog = new AlertPopup(alert);
            await _popupNavigation.PushAsync(confirmationDialog);
            object result = await confirmationDialog.GetResult();
            await _popupNavigation.PopAllAsync();
            // The cast assumes AlertPopup always completes with a bool; any other value throws
            // InvalidCastException.
            return (bool)result;
        }

        /// <summary>
        /// Same push, await, pop-all sequence as ShowAlertAsync. The result must be an
        /// AuthenticationEventArgs or the cast throws.
        /// </summary>
        public async Task<AuthenticationEventArgs> ShowAuthenticationDialogAsync(ProductModel product, List<string> buttonOptions = null)
        {
            ProductAuthenticationPage authDialog = new ProductAuthenticationPage(product, buttonOptions);
            await _popupNavigation.PushAsync(authDialog);
            object result = await authDialog.GetResult();
            await _popupNavigation.PopAllAsync();
            return (AuthenticationEventArgs)result;
        }
        /// <summary>
        /// Shows the authentication dialog asynchronous.
        /// </summary>
        /// <returns>The authentication dialog asynchronous.</returns>
        /// <param name="serialNumber">Serial number.</param>
        /// <param name="buttonOptions">Button options.</param>
        public async Task<AuthenticationEventArgs> ShowAuthenticationDialogAsync(string serialNumber, List<string> buttonOptions = null)
        {
            ProductAuthenticationPage authDialog = new ProductAuthenticationPage(serialNumber, buttonOptions);
            await _popupNavigation.PushAsync(authDialog);
            object result = await authDialog.GetResult();
            await _popupNavigation.PopAllAsync();
            return (AuthenticationEventArgs)result;
        }

        /// <summary>
        /// The popup result is cast to SerialValidationEventArgs, so the page must complete with
        /// that type.
        /// </summary>
        public async Task<SerialValidationEventArgs> AskSerialNumberDialogAsync(ProductModel product, List<string> buttonOptions = null)
        {
            SerialValidationPage serialDialog = new SerialValidationPage(product, buttonOptions);
            await _popupNavigation.PushAsync(serialDialog);
            object result = await serialDialog.GetResult();
            await _popupNavigation.PopAllAsync();
            return (SerialValidationEventArgs)result;
        }

        /// <summary>
        /// The alert argument is ignored; a fresh RegionalNoticePopup is always shown.
        /// </summary>
        public async Task<bool> ShowAlertAsync(RegionalNoticePopup alert)
        {
            RegionalNoticePopup confirmationDialog = new RegionalNoticePopup();
            await _popupNavigation.PushAsync(confirmationDialog);
            object result = await confirmationDialog.GetResult();
            await _popupNavigation.PopAllAsync();
            return (bool)result;
        }
    }
}
