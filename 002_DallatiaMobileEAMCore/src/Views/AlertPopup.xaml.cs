/*
 * Shows an alert in a popup dialog bound to a view model that holds the given alert. It reports
 * the user's choice through the inherited Proccess result: true for OK, false for Cancel or Close.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Rg.Plugins.Popup.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopup : Views.Base.DialogBase
    {
        public AlertPopup( Alert alert)
        {
            InitializeComponent();
          var  vm = new AlertPopupViewModel();
            vm.Alert = alert;
            BindingContext = vm;
            OKButton.Clicked += (sender, args) =>
            {
                Proccess.SetResult(true);
            };
            CancelButton.Clicked += (sender, args) =>
            {
                Proccess.SetResult(false);
            };
            // Closing counts the same as cancelling, so callers see only two outcomes.
            CloseButton.Clicked += (sender, args) =>
            {
                Proccess.SetResult(false);
            };
        }

    }
}
