using System;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Views.Base;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// Popup that authenticates a product with its security code. It completes with the view
    /// model's AuthenticationEventArgs for the button the user chose; only the buttons named in
    /// buttonOptions are shown, and the close button cancels.
    /// </summary>
    public partial class ProductAuthenticationPage : DialogBase
    {
        ProductAuthenticationPageViewModel vm;

        public ProductAuthenticationPage(ProductModel product, List<string> buttonOptions)
        {
            InitializeComponent();
            vm = BindingContext as ProductAuthenticationPageViewModel;
            vm.ProductToAuthenticate = product;
            vm.Buttons = buttonOptions;
            List<string> buttons = buttonOptions ?? new List<string>();
            OKButton.IsVisible = buttons.Contains("OK");
            RegisterProductButton.IsVisible = buttons.Contains("RegisterProduct");
            BuyTestDataButton.IsVisible = buttons.Contains("BuyTestData");
            TryAgainButton.IsVisible = buttons.Contains("TryAgain");
            ReportIssueButton.IsVisible = buttons.Contains("ReportIssue");
        }

        /// <summary>
        /// Only the serial number is known: the product is looked up from it.
        /// </summary>
        public ProductAuthenticationPage(string serialNumber, List<string> buttonOptions)
            : this(new ProductModel { SerialNumber = serialNumber }, buttonOptions)
        {
            vm.UpdateProduct(serialNumber);
        }

        void Complete(string button)
        {
            Proccess.TrySetResult(vm.GetClickResult(button));
        }

        void OKClicked(object sender, EventArgs e)
        {
            Complete("OK");
        }

        void CancelClicked(object sender, EventArgs e)
        {
            Complete("Cancel");
        }

        void RegisterProductClicked(object sender, EventArgs e)
        {
            Complete("RegisterProduct");
        }

        void BuyTestDataClicked(object sender, EventArgs e)
        {
            Complete("BuyTestData");
        }

        async void SendReportClicked(object sender, EventArgs e)
        {
            if (await vm.ReportIssueAsync())
            {
                ReportErrorLabel.IsVisible = false;
                Complete("ReportIssue");
            }
            else
            {
                vm.ShowProgress = false;
                ReportErrorLabel.IsVisible = true;
            }
        }
    }
}
