/*
 * Shows one product's details and sends the user on to related pages such as projects, test
 * reports, bill of materials, resources, specifications and access management. The constructor
 * binds the given view model and either fetches full details (when the product has no overview
 * text) or only refreshes its favourite status, then records the product as recently viewed. The
 * static App.BoMComponent is shared with the manage-access flow: ManageAccessClicked stores a
 * managed product there, OnAppearing copies its control flags back, and a managed component found
 * at construction replaces the passed product. Actions that need a verified product call
 * VerifyProductDetails, which asks for a serial number if none is set and then shows an
 * authentication dialog whose buttons depend on the product's flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.CustomControls;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ProductPage : ContentPage
    {
        public Dictionary<string, string>[] ProductDict;
        ProductViewModel productVM { get; set; }
        /// <summary>
        /// Set to true by EpasHierarchyTapped when a signed-in user taps the hierarchy for a
        /// product that has no serial number.
        /// </summary>
        public bool ShowHierarchy { get; set; }

        /// <summary>
        /// Constructor for Product page
        /// </summary>
        /// <param name="prodVM">Product viewmodel object</param>
        public ProductPage(ProductViewModel prodVM)
        {
            InitializeComponent();
            // A managed component left in App.BoMComponent takes the place of the product inside
            // the passed view model, so the page shows that component instead of the caller's
            // product.
            if (App.BoMComponent != null && App.BoMComponent.IsManagedProduct)
            {
                prodVM.Product = App.BoMComponent;
            }
            // The action sheet starts hidden; MenuClicked toggles it and BlankAreaTapped and every
            // action handler hide it again.
            ActionSheetView.IsVisible = false;
            productVM = prodVM;
            productVM.Navigation = Navigation;
            BindingContext = productVM;
            productVM.SetFavouriteCommand = new Command<bool>(SetFavouriteStatus);
            // With no product nothing is fetched or saved and the resources list is left without
            // items.
            if (productVM.Product != null)
            {
                // An empty or null overview is the cue that full details have not been loaded yet.
                if (string.IsNullOrEmpty(productVM.Product.Overview))
                {
                    // The fetch is queued on the main thread and runs after the constructor has
                    // returned, with the spinner shown for its duration.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        ActivityView.IsVisible = true;
                        await productVM.GetProductDetails();
                        ActivityView.IsVisible = false;
                        // Saved again once details have arrived; the synchronous call further down
                        // has already saved the product as it was before the fetch.
                        productVM.SaveRecentProduct();
                        // Reassigned after the fetch so the list shows the resources now held on
                        // the product.
                        ResourcesListView.ItemsSource = productVM.Product.Resources;
                        // The managed state and the three control flags are copied again onto the
                        // fetched product so the component's settings stay on it after the fetch.
                        if (App.BoMComponent != null && App.BoMComponent.IsManagedProduct)
                        {
                            productVM.Product.IsManagedProduct = App.BoMComponent.IsManagedProduct;
                            productVM.Product.ParentFlag = App.BoMComponent.IsManagedProduct;
                            productVM.Product.BomControl = App.BoMComponent.BomControl;
                            productVM.Product.DocControl = App.BoMComponent.DocControl;
                            productVM.Product.PurchaseControl = App.BoMComponent.PurchaseControl;
                        }
                        base.BindingContext = productVM;
                        // Clearing the shared component here keeps a later ProductPage from taking
                        // it over; the branch for already-loaded products does not clear it.
                        App.BoMComponent = null;
                    });
                }
                else
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        await productVM.checkFavouriteStatus().ConfigureAwait(false);
                    });
                }
                // Runs in both branches before any queued work, so the product is recorded as
                // recent straight away.
                productVM.SaveRecentProduct();
                ResourcesListView.ItemsSource = productVM.Product.Resources;
            }

            // Only one of the two separator lines is shown on iOS and Android; any other platform
            // keeps the visibility set in XAML.
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Device.iOS:
                    DownLine.IsVisible = false;
                    UpLine.IsVisible = true;
                    break;
                case Device.Android:
                    DownLine.IsVisible = true;
                    UpLine.IsVisible = false;
                    break;
            }
        }

        /// <summary>
		/// My profile button clicked
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event argument</param>
		void MyProfileClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MyProfilePage());
        }
        /// <summary>
        /// Called when Menu tapped
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void MenuClicked(object sender, EventArgs e)
        {
            if (ActionSheetView.IsVisible == true)
            {
                ActionSheetView.IsVisible = false;
            }
            else
            {
                ActionSheetView.IsVisible = true;
            }
        }
        /// <summary>
        /// Called when black area is tapped
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void BlankAreaTapped(object sender, EventArgs e)
        {
            ActionSheetView.IsVisible = false;
        }
        /// <summary>
        /// Called when AddToProject is tapped on action sheet
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void AddToProjectTapped(object sender, EventArgs e)
        {
            ActionSheetView.IsVisible = false;
            // The project list page gets the add flag and the product before it is pushed.
            ProjectListPage projectListPage = new ProjectListPage() { shouldAddProductToProj = true };
            if (productVM.IsBoM)
            {
                // Bill-of-materials products are marked with AssemblyFlag "Y" before they are
                // handed to the project list.
                productVM.Product.AssemblyFlag = "Y";
            }
            projectListPage.productModelToAdd = productVM.Product;
            Navigation.PushAsync(projectListPage);
        }
        /// <summary>
        /// Called when TestReportsClicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        async void TestReportClickedAsync(object sender, EventArgs e)
        {
            ActionSheetView.IsVisible = false;
            if (App.CurrentUser == null)
            {
                await DisplayAlert("Sorry", "Kindly register to use this functionality.", "Ok");
                return;
            }

            // The status is read once; when false, VerifyProductDetails starts without being
            // awaited and this method ends without navigating, so any move to test reports then
            // comes from the dialog's BuyTestData choice.
            bool authStatus = productVM.Product.localAuthStatus;
            if (!authStatus)
            {
                VerifyProductDetails();
            }
            if (authStatus)
            {
                // Hides the enlarged image overlay before leaving the page.
                CloseClicked(sender, e);
                // The manufacture date comes from the first serial info entry and is reformatted
                // as dd-MMM-yyyy, a two-digit day, abbreviated month name and four-digit year;
                // DateTime.Parse uses the current culture.
                if (productVM.SerialInfo != null && !string.IsNullOrEmpty(productVM.SerialInfo.Serial_Info[0].Date))
                {
                    productVM.Product.ManufactDate = DateTime.Parse(productVM.SerialInfo.Serial_Info[0].Date).ToString("dd-MMM-yyyy");
                }

                await Navigation.PushAsync(new TestReportsPage(productVM.Product));
            }
        }
        /// <summary>
        /// Called when Register tapped
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        async void RegisterProductTappedAsync(object sender, EventArgs e)
        {
            ActionSheetView.IsVisible = false;
            // Only signed-in users with a non-empty EpicId may register; unverified products go
            // through verification first, which can itself offer registration.
            if (App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.EpicId))
            {
                if (!productVM.Product.localAuthStatus)
                {
                    VerifyProductDetails();
                }
                else
                {
                    productVM.RegisterProduct();
                }
            }
            else
            {
                await DisplayAlert("Guest", string.Format("This functionality is not available for guest user."), "Ok");
            }
        }
        /// <summary>
        /// Called when specification image clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void SpecificationTapped(object sender, EventArgs e)
        {
            // Each tap flips the section's visibility and turns the arrow a further 180 degrees,
            // so it alternates direction; ForceUpdateSize makes the cell resize to the new
            // content.
            SpecificationDetailsStackLayout.IsVisible = !SpecificationDetailsStackLayout.IsVisible;
            SpecificationDownArrow.Rotation = SpecificationDownArrow.Rotation + 180;
            SpecificationViewCell.ForceUpdateSize();
        }
        /// <summary>
        /// Called when resources clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void ResourcesTapped(object sender, EventArgs e)
        {
            ResourceDetailsStackLayout.IsVisible = !ResourceDetailsStackLayout.IsVisible;
            ResourcesDownArrow.Rotation = ResourcesDownArrow.Rotation + 180;
            ResourcesViewCell.ForceUpdateSize();

        }

        void EpasHierarchyTapped(object sender, EventArgs e)
        {
            // The same signed-in rule as registration: a user with an EpicId is required.
            if (App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.EpicId))
            {
                if (string.IsNullOrEmpty(productVM.Product.SerialNumber))
                {
                    ShowHierarchy = true;
                }
                else
                {
                    Navigation.PushAsync(new BillOfMaterialPage(productVM.Product));
                }
            }
            else
            {
                DisplayAlert("Sorry", string.Format("Kindly register to use this functionality."), "Ok");
            }
        }

        /// <summary>
        /// Called when Specification details clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void SpecificationDetailsTapped(object sender, EventArgs e)
        {
            try
            {
                Label label = (Label)sender;
                // The tap parameter picks which specification set to open and the tapped label's
                // text becomes the title; any other parameter does nothing, and exceptions such as
                // a failed cast are only written to the console.
                switch (((TappedEventArgs)e).Parameter as string)
                {
                    case "General":
                        Navigation.PushAsync(new SpecificationDetailsPage(productVM.Product.GeneralSpecifications, label.Text));
                        break;
                    case "Product":
                        Navigation.PushAsync(new SpecificationDetailsPage(productVM.Product.ProductSpecification, label.Text));
                        break;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(" SpecificationDetailsTapped " + ex.Message);
            }

        }
        /// <summary>
        /// Returns details of resource tapped
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void ResourceDetailsTapped(object sender, ItemTappedEventArgs e)
        {
            ResourceModel resource = (ResourceModel)e.Item;
            // The resource's documents and name go to the details view model together with the
            // product's document language list.
            ResourceDetailsViewModel resourceVM = new ResourceDetailsViewModel(resource.DocumentList, resource.ResourceName, productVM.Product.DocLanguageList);
            Navigation.PushAsync(new ResourceDetailsPage(resourceVM));
        }
        /// <summary>
        /// Called when image tapped
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void ImageTapped(object sender, EventArgs e)
        {
            Image tappedImage = (Image)sender;
            EnlargedImageView.IsVisible = true;
            EnlargedImage.Source = tappedImage.Source;
        }
        /// <summary>
        /// Called when close is tapped
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        void CloseClicked(object sender, EventArgs e)
        {
            EnlargedImageView.IsVisible = false;
        }
        /// <summary>
        /// To set favourite icon status
        /// </summary>
        /// <param name="status">true or false</param>
        void SetFavouriteStatus(bool status)
        {
            // Only a true status changes the icon; false leaves whatever icon is already shown.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                if (status == true)
                {
                    FavouriteBtn.Source = "FavouriteIcon";
                }
            });
        }
        /// <summary>
        /// Updatws favorite status on click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        async void FavouriteClicked(object sender, EventArgs e)
        {
            if (App.CurrentUser == null)
            {
                await DisplayAlert("Sorry", "Kindly register to use this functionality.", "Ok");
                return;
            }
            ActivityView.IsVisible = true;
            // The icon and flag are flipped first and then saved through UpdateFavoriteStatus,
            // with the spinner shown until that finishes.
            if (productVM.FavoriteStatus == true)
            {
                productVM.FavoriteStatus = false;
                FavouriteBtn.Source = "NotFavouriteIcon";
            }
            else
            {
                productVM.FavoriteStatus = true;
                FavouriteBtn.Source = "FavouriteIcon";
            }
            await productVM.UpdateFavoriteStatus();
            ActivityView.IsVisible = false;
        }

        void ManageAccessClicked(object sender, EventArgs e)
        {
            if (productVM.Product.IsManagedProduct)
            {
                // Managed products are handed over through App.BoMComponent so that OnAppearing
                // can pick up access changes made on the next page.
                App.BoMComponent = productVM.Product;
            }
            Navigation.PushAsync(new ManageAccessPage());
        }

        /// <summary>
        /// refresh the access flags on appearing
        /// </summary>
        protected override void OnAppearing()
        {
            // On returning to this page the document, purchase and BoM control flags are copied
            // from the shared component onto the shown product.
            if (App.BoMComponent != null && productVM.Product != null)
            {
                productVM.Product.BomControl = App.BoMComponent.BomControl;
                productVM.Product.DocControl = App.BoMComponent.DocControl;
                productVM.Product.PurchaseControl = App.BoMComponent.PurchaseControl;
            }
        }

        /// <summary>
		/// Method to verify product details
		/// </summary>
		private async void VerifyProductDetails()
        {
            EAMDialogService ds = new EAMDialogService();
            // Without a serial number the user is first asked for one; if the dialog returns no
            // selected product the serial stays empty and the authentication step is skipped.
            if (string.IsNullOrEmpty(productVM.Product.SerialNumber))
            {
                SerialValidationEventArgs feedback = await ds.AskSerialNumberDialogAsync(productVM.Product, null);
                if (feedback.SelectedProduct != null)
                {
                    productVM.Product.SerialNumber = feedback.SelectedProduct.SerialNumber;
                }
            }
            if (!string.IsNullOrEmpty(productVM.Product.SerialNumber))
            {
                // TryAgain and ReportIssue are always offered and the other two follow the
                // product's flags; when neither flag is set OK is added, so the dialog always has
                // at least three buttons.
                List<string> buttons = new List<string>();
                buttons.Add("TryAgain");
                buttons.Add("ReportIssue");
                if (productVM.Product.RegFlag)
                {
                    buttons.Add("RegisterProduct");
                }
                if (productVM.Product.RptFlag)
                {
                    buttons.Add("BuyTestData");
                }
                if (buttons.Count == 2)
                {
                    buttons.Add("OK");
                }
                AuthenticationEventArgs feedback = await ds.ShowAuthenticationDialogAsync(productVM.Product, buttons);
                // Only a successful result sets the local status; a failed one leaves the earlier
                // value, which is then mirrored into the view model.
                if (feedback.AuthenticationResult)
                {
                    productVM.Product.localAuthStatus = true;
                }
                productVM.AuthStatus = productVM.Product.localAuthStatus;
                // BuyTestData opens the test reports page and RegisterProduct starts registration;
                // any other chosen action ends here.
                if (feedback.NextAction.Equals("BuyTestData"))
                {
                    await Navigation.PushAsync(new TestReportsPage(productVM.Product));
                }
                else if (feedback.NextAction.Equals("RegisterProduct"))
                {
                    productVM.RegisterProduct();
                }
            }


        }
    }
}
