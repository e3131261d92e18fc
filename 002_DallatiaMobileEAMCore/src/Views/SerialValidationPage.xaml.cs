/*
 * Shows a dialog that asks for a product's serial number and completes `Proccess` with a result
 * for the button the user pressed. The constructor passes the product and the button labels into
 * the view model that the XAML binding context supplies. Each button handler asks that view model
 * for a result keyed by a label ("OK", "Close", "reportissue") and passes it to
 * `Proccess.SetResult`. The validate and report handlers await the view model first and only set a
 * result when it returns true. The validate button ignores taps while the serial entry is empty.
 */
using System;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Views.Base;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SerialValidationPage : DialogBase
    {
        public SerialValidationPage(ProductModel product, List<string> buttonOptions)
        {
            // `InitializeComponent` must run first, because the view model comes from the XAML's
            // BindingContext and the casts below depend on it.
            InitializeComponent();
            (BindingContext as SerialValidationPageViewModel).SelectedProduct = product;
            (BindingContext as SerialValidationPageViewModel).Buttons = buttonOptions;
        }

        private async void ValidateSerialButton_Clicked(object sender, EventArgs e)
        {
            // A false validation sets no result, so the user can correct the serial and try again.
            if (await (BindingContext as SerialValidationPageViewModel).ValidateSerialProduct())
            {
                Proccess.SetResult((BindingContext as SerialValidationPageViewModel).GetResult("OK"));
            }
        }

        void CloseButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Proccess.SetResult((BindingContext as SerialValidationPageViewModel).GetResult("Close"));
        }

        private async void ReportIssueButton_Clicked(object sender, EventArgs e)
        {
            bool issueReported = await (BindingContext as SerialValidationPageViewModel).ReportIssueAsync();
            // A failed report keeps the dialog unresolved and shows `grError`. A later success
            // hides `grError` again before setting the result.
            if (issueReported)
            {
                grError.IsVisible = false;
                Proccess.SetResult((BindingContext as SerialValidationPageViewModel).GetResult("reportissue"));
            }
            else
            {
                grError.IsVisible = true;
            }
        }

        void SerialNumEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // `IsNullOrEmpty` treats only "" or null as empty. A serial of "  " therefore still
            // enables the button.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                // The button stays enabled but `InputTransparent` makes it ignore taps, and the
                // gray colour shows that state.
                ValidateSerialButton.InputTransparent = true;
                ValidateSerialButton.BackgroundColor = Color.Gray;
            }
            else
            {
                ValidateSerialButton.InputTransparent = false;
                ValidateSerialButton.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
            }
        }
    }
}
