/*
 * Code-behind for a project's detail page, which shows the project's products and offers actions
 * on the project and on each product. The caller supplies the ProjectViewModel, and this page
 * passes it on to the pages it opens. A row menu picks a product by its title, and register,
 * authenticate and remove then act on vm.SelectedProduct. Project-level actions cover edit, delete
 * through an in-page popup, notes, and adding products.
 */
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ProjectPage : ContentPage
    {
        private ProjectViewModel vm;


        public ProjectPage(ProjectViewModel projectVM)
        {
            InitializeComponent();
            vm = projectVM;
            BindingContext = vm;
            ProductListView.ItemsSource = vm.Products;
            // The height is set once, at 100 per product; for example, four products give 400.
            // Changes to Products made afterwards do not resize the list.
            ProductListView.HeightRequest = 100 * vm.Products.Count;
        }

        //Tap methods

        private void NotesTapped(object sender, EventArgs e)
        {
            var noteVM = new NoteViewModel(vm.Project);
            Navigation.PushAsync(new NotePage(noteVM));
        }

        private void ProductTapped(object sender, ItemTappedEventArgs e)
        {

            // Each tap builds a fresh ProductViewModel around the tapped item.
            var productVM = new ProductViewModel { Product = (ProductModel)(e.Item) };
            Navigation.PushAsync(new ProductPage(productVM));

        }

        private void MoreToolBarItemClicked(object sender, EventArgs e)
        {
            if(MainActionSheetView.IsVisible){
                MainActionSheetView.IsVisible = false;
            }else{
                MainActionSheetView.IsVisible = true;
            }
        }

        private void BlankAreaTapped(object sender, EventArgs e)
        {
            closeActionSheet();
        }



        private void EditTapped(object sender, EventArgs e)
        {
            var newProjVM = new NewProjectViewModel(vm.Project);
            Navigation.PushAsync(new NewProjectPage(newProjVM));
            closeActionSheet();
        }

        void closeActionSheet()
        {
            RowActionSheetView.IsVisible = false;
            MainActionSheetView.IsVisible = false;
        }
        async private void DeleteProjectClicked(object sender, EventArgs e)
        {
            try
            {
                // The menus are closed first so only the popup remains. The header reads "Delete
                // ", then the project name in bold, then " project?".
                closeActionSheet();
                FormattedString formString = new FormattedString();
                formString.Spans.Add(new Span { Text = "Delete " });
                formString.Spans.Add(new Span { Text = vm.Project.projectName, FontAttributes = FontAttributes.Bold, FontSize = 14 });
                formString.Spans.Add(new Span { Text = " project?" });
                ProjectDeletePopHeaderLbl.FormattedText = formString;
                PopupDeleteProject.IsVisible = true;
            }
            catch (Exception ex) { Console.WriteLine(" DeleteTapped " + ex.Message); }
        }

        async private void PopUpDeleteBtnClicked(object sender, EventArgs e)
        {
            ActivityView.IsVisible = true;
            // The overlay covers the awaited call. On success the page pops back; on failure an
            // alert is shown and the page stays open.
            var isSuccess = await vm.DeleteMyProject(vm.Project, "DELETE");

            ActivityView.IsVisible = false;
            if (isSuccess)
            {
                await Navigation.PopAsync();
            }
            else { await DisplayAlert("Alert", "We are facing some issue to complete this request. Please try again later.", "Ok"); }
        }

        private void PopUpCancelBtnClicked(object sender, EventArgs e)
        {
            closeActionSheet();
            PopupDeleteProject.IsVisible = false;
        }

        async private void DeleteProductTapped(object sender, EventArgs e)
        {
            try
            {
                bool answer = await DisplayAlert("Confirmation", "Do you really want to remove this product?", "Ok", "Cancel");
                if (answer)
                {
                    // After the removal this returns to the root page, not just the previous one.
                    await vm.DeleteProductFromProjectCall();
                    closeActionSheet();
                    await Navigation.PopToRootAsync();
                }
            }
            catch (Exception ex) { Console.WriteLine(" DeleteProductTapped " + ex.Message); }
        }


        private void RegisterProductTapped(object sender, EventArgs e)
        {
            // Catalog number, serial number and registration form id are copied from the selected
            // product into the registration page's view model before it is pushed.
            string productNumber = vm.SelectedProduct.catalogNumber;
            string serialNumber = vm.SelectedProduct.SerialNumber;
            string regFormId = vm.SelectedProduct.RegFormId;

            ProductRegistrationPage prodVM = new ProductRegistrationPage();
            prodVM.vm.ProductCatNo = productNumber;
            prodVM.vm.ProductSerialNo = serialNumber;
            prodVM.vm.ProductRegFormId = regFormId;
            Navigation.PushAsync(prodVM);
        }

        private void RowMenuClicked(object sender, EventArgs e)
        {
            string selectedTitle = (sender as ImageButton).ClassId;
            RowActionSheetTitleLabel.Text = selectedTitle;
            // The product's title from ClassId selects the product that the row actions work on.
            vm.SetSelectedProduct(selectedTitle);
            RowActionSheetView.IsVisible = true;
        }

        private async void AuthenticationTapped(object sender, EventArgs e){

            // A product already marked authenticated locally gets an info alert instead of the
            // dialog.
            if(vm.SelectedProduct.localAuthStatus==true)
            {
                await DisplayAlert("Info.", "Prouct is already authenticated.", "Ok");
            }else{

                // With no serial number, the user is asked for one, and authentication goes ahead
                // only if that dialog's ValidationResult is true.
                bool shouldProceed = !string.IsNullOrEmpty(vm.SelectedProduct.SerialNumber);
                var dialogSrvc = new EAMDialogService();

                if (!shouldProceed)
                {
                    var result = await dialogSrvc.AskSerialNumberDialogAsync(vm.SelectedProduct);
                    shouldProceed = result.ValidationResult;
                }

                if (shouldProceed)
                {
                    await dialogSrvc.ShowAuthenticationDialogAsync(vm.SelectedProduct.SerialNumber, new System.Collections.Generic.List<string>() { "OK", "TryAgain", "ReportIssue", "RegisterProduct" });

                }

            }
        }

        async private void AddProductsTapped(object sender, EventArgs e)
        {
            try
            {
                MainActionSheetView.IsVisible = false;
                var page = new AddProductsToProjectPage();
                // The project is stored on App as well as passed as senderProjectVM, so the new
                // page can reach it both ways.
                App.SelectedProject = vm.Project;
                page.senderProjectVM = vm;
                await Navigation.PushAsync(page);
            }
            catch (Exception ex) { Console.WriteLine(" AddProductsTapped " + ex.Message); }
        }
    }
}
