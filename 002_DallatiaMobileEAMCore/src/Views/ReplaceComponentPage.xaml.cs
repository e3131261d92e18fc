/*
 * Hands a bill of materials to the view model that the page's XAML binds, and gives that view
 * model commands to show or hide a scanner view inside ScannerFrame, with each completed scan
 * passed to the view model's ProcessScanResult.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Helpers;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ReplaceComponentPage : ContentPage
    {
        ReplaceComponentViewModel viewModel;
        public ReplaceComponentPage(BillOfMaterial BoM)
        {
            InitializeComponent();
            // InitializeComponent sets the BindingContext, so this cast must come after it; if the
            // context is another type, no commands or data are set.
            viewModel = BindingContext as ReplaceComponentViewModel;
            if (viewModel != null)
            {
                viewModel.AddScannerCommand = new Command(AddScanner);
                viewModel.RemoveScannerCommand = new Command(RemoveScanner);
                viewModel.BoMObject = BoM;
                viewModel.Navigation = Navigation;
            }
        }

        public void AddScanner()
        {  
            var scanner_view = new ScannerView();
            var scanner_vm = scanner_view.BindingContext as ScannerViewModel;
            if ( scanner_vm != null)
            {
                // Subscribed only when the scanner's view model has the expected type.
                scanner_vm.OnScanCompleted += viewModel.ProcessScanResult;
            }
            if (viewModel == null)
            {
                viewModel = BindingContext as ReplaceComponentViewModel;
            }
            // Each call adds another scanner view, and RemoveScanner clears them all.
            ScannerFrame.Children.Add(scanner_view);
        }

        void RemoveScanner()
        {
            ScannerFrame.Children.Clear();
        }
    }
}
