/*
 * Code-behind for a product list where the user toggles products for a project and opens a
 * product's details. It either builds its own view model or reuses the one passed in. It then
 * gives that view model a command to call back with the final product list. The callback writes
 * that list into senderProjectVM, confirms it and returns to the root page.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Plugin.InAppBilling;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddProductsToProjectPage : ContentPage
    {
        AddProductsToProjectViewModel vm;
        public ProjectViewModel senderProjectVM;
        public AddProductsToProjectPage(AddProductsToProjectViewModel productListVM = null)
        {
            InitializeComponent();
            if (productListVM == null)
            {//When user selected the Library Products
                vm = new AddProductsToProjectViewModel();
            }
            else
            {//When User in the project and wants to add/update Products
                vm = productListVM;
            }
            BindingContext = vm;
            // The view model invokes this command when it finishes, so the caller must set
            // senderProjectVM before that happens.
            vm.PopNavigationCommand = new Command<List<ProductModel>>(PopNavigation);

            listView.ItemsSource = vm.Products;

        }

        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProductViewModel productVM = new ProductViewModel()
                { Product = e.Item as ProductModel };
            Navigation.PushAsync(new ProductPage(productVM));

        }
        void RowMenuClicked(object sender, EventArgs e)
        {
            // ClassId holds a product's libraryProductId. Every product with that id is toggled,
            // not just the first one found.
            string id = (sender as ImageButton).ClassId;
            foreach (ProductModel product in vm.Products)
            {
                if (product.libraryProductId == id)
                {
                    product.IsSelectedToAddInProject = !product.IsSelectedToAddInProject;
                }
            }
        }
        private void PopNavigation(List<ProductModel> productsList)
        {
            // The work is posted to the main thread, so the view changes and navigation run there
            // whichever thread invokes the command.
            Device.BeginInvokeOnMainThread(async () =>
            {
                ActivityView.IsVisible = false;
                // A new ObservableCollection replaces the Products property instead of changing
                // the old collection.
                senderProjectVM.Products = new System.Collections.ObjectModel.ObservableCollection<ProductModel>(productsList);
                await DisplayAlert("Success", "Product Successfully Updated To Project.", "Ok");
                await Navigation.PopToRootAsync();
            });

        }
    }
}
