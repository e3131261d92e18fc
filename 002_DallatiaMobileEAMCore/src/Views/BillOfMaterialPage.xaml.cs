using System;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The components of one product unit, grouped by catalogue number, with the add, replace and
    /// remove actions. The view model is given the product, whose authentication its actions check.
    /// </summary>
    public partial class BillOfMaterialPage : ContentPage
    {
        BillOfMaterialViewModel vm;
        bool loaded;

        public BillOfMaterialPage(ProductModel product)
        {
            InitializeComponent();
            vm = new BillOfMaterialViewModel(product.SerialNumber, Navigation);
            vm.BOMObject.Product = product;
            BindingContext = vm;
        }

        /// <summary>
        /// The constructor loads the list; coming back from adding, replacing or removing a
        /// component loads it again, so the change shows.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (loaded)
            {
                await vm.UpdateEpasProductsList();
            }
            loaded = true;
        }

        /// <summary>
        /// The view model finds the group from the tapped button's CommandParameter.
        /// </summary>
        void TogglePanelClicked(object sender, EventArgs e)
        {
            vm.HeaderTapped(sender);
        }
    }
}
