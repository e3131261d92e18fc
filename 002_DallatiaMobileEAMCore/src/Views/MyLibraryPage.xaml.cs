/*
 * Library menu page: with no signed-in user it hides its table and asks the user to register, and
 * otherwise it opens the product list, document list, product management or profile pages.
 */
using System;
using Dallatia.Mobile.EAM.Core.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class MyLibraryPage : ContentPage
    {
        public MyLibraryPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Checked on every appearance, so the table returns once a user exists.
            if (App.CurrentUser == null)
            {
                DisplayAlert("Sorry", "Kindly register to use this functionality.", "Ok");
                MyLibraryTableView.IsVisible = false;
            }
            else
            {
                MyLibraryTableView.IsVisible = true;
            }
        }

        async void ProductCellTapped(object sender, EventArgs args)
        {
            // An empty operation gives MyLibProdListPage its products title, and that page opens
            // outside bill-of-materials mode.
            App.CurrentOperation = string.Empty;
            await Navigation.PushAsync(new MyLibProdListPage());
        }

        async void DocumentCellTapped(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new DocumentListPage());
        }


        void MyProfileClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MyProfilePage());
        }

        async void ManageProductsTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ManageProductsPage());
        }

    }
}
