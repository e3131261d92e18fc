/*
 * Code-behind for a component removal page, retitled for replacement when the current operation is
 * "ReplaceComponent". The constructor gives the view model from BindingContext its scanner
 * commands, the bill of material and navigation, then starts loading its product list. Scanner
 * views are added to or cleared from ScannerFrame on command, and scan results and button taps are
 * passed to the view model.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoveComponentPage : ContentPage
    {
        /// <summary>
        /// False on the first appearance, so the list the constructor already requested is not
        /// loaded twice; set true afterwards so every later appearance reloads it.
        /// </summary>
        public bool LoadHierarchy { get; set; }

        RemoveComponentViewModel viewModel;

        public RemoveComponentPage(BillOfMaterial BoM)
        {
            InitializeComponent();
            if (App.CurrentOperation == "ReplaceComponent")
            {
                Title = "Replace Component";
            }
            // If BindingContext is not a RemoveComponentViewModel, no commands or bill of material
            // are set and viewModel stays null.
            viewModel = BindingContext as RemoveComponentViewModel;
            if (viewModel != null)
            { viewModel.AddScannerCommand = new Command(AddScanner);
                viewModel.RemoveScannerCommand = new Command(RemoveScanner);
                viewModel.BoMObject = BoM;
                viewModel.Navigation = Navigation;
                // Not awaited, so the constructor returns while the list loads.
                viewModel.UpdateEpasProductsList();
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if(LoadHierarchy == true)
            {
                await viewModel.UpdateEpasProductsList();
            }
            
            LoadHierarchy = true;
        }

        #region Methods

        public void AddScanner()
        {
            ScannerView sv = new ScannerView();
            var viewmodel = sv.BindingContext as ScannerViewModel;
            if (viewmodel != null)
                viewmodel.OnScanCompleted += viewModel.ProcessScanResult;

            if (viewModel == null)
                viewModel = BindingContext as RemoveComponentViewModel;

            ScannerFrame.Children.Add(sv);
        }

        private void RemoveScanner()
        {
            // Removes every child of ScannerFrame, not only scanner views.
            ScannerFrame.Children.Clear();
        }

        private void TogglePanelClicked(object sender, EventArgs e)
        {
            // Fetches the view model again in case it was not available when the constructor ran.
            if (viewModel == null)
                viewModel = BindingContext as RemoveComponentViewModel;
            viewModel.HeaderTapped(sender);
        }

        private void ItemToRemoveTapped(object sender, EventArgs e)
        {
            Button buttonTapped = sender as Button;
            if (buttonTapped == null) return;
            
            if (viewModel == null)
                viewModel = BindingContext as RemoveComponentViewModel;
            // The button's text is taken as the serial, so buttons must show it; taps from
            // anything but a Button are ignored.
            viewModel.SetSerialToRemove(buttonTapped.Text);          
        }

        #endregion
    }
}
