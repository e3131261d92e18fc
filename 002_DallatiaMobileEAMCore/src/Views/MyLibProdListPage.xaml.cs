/*
 * Shows the user's product list with search, favourite removal and action sheets, and in
 * bill-of-materials mode lets the user pick or scan a component to add. The constructor creates a
 * MyLibProdListViewModel, points its commands at page methods, binds the list and loads products,
 * reloading them on each "ProductUpdated" message. A tapped row either opens ProductPage or
 * becomes App.BoMComponent, which then goes through serial-number and authentication dialogs
 * before a caution alert is shown. Each scan button press builds a new ZXingScannerPage over a
 * shaded overlay grid. A scan result is normalised, parsed, validated and saved to history, and
 * then the scanner page is popped.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Dallatia.Mobile.EAM.Core.Resources;
using ZXing.Net.Mobile.Forms;
using ZXing.Mobile;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Services;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class MyLibProdListPage : ContentPage
    {
        MyLibProdListViewModel vm;
        public ProjectModel SelectedProject;
        /// <summary>
        /// Grid laid over the camera view, built once in the constructor and refilled by AddOverlay
        /// before every scan.
        /// </summary>
        Grid customOverlay;
        /// <summary>
        /// Scanner for the current scan: replaced on each scan button press and set to null after a
        /// result is handled, and ShowScanner pushes it only while it is set.
        /// </summary>
        ZXingScannerPage scanPage;
        /// <summary>
        /// Transparent spinner layer spanning the whole overlay, recreated by AddOverlay;
        /// ShowScanningActivityIndicator does nothing while it is null.
        /// </summary>
        StackLayout activityStackLayout;
        /// <summary>
        /// Created once by AddOverlay and reused across scans; its text moves from scanning to
        /// validating, or to whatever UpdateScannerStatusCommand sends.
        /// </summary>
        Label statusLabel;


        /// <summary>
        /// The view model's IsBOM, BoMObject and ParentSerialNumber are set only when objBOM is not
        /// null, while the scan button's visibility follows isBoM alone.
        /// </summary>
        public MyLibProdListPage(bool isBoM = false, BillOfMaterial objBOM = null)
        {
            InitializeComponent();

            // MyLibraryPage clears App.CurrentOperation before opening this page, so opening it
            // from there gives the products title.
            if (App.CurrentOperation == "ReplaceComponent")
            {
                Title = AppResource.ReplaceCompText;
            }
            else
            {
                Title = AppResource.ProductsText;
            }

            vm = new MyLibProdListViewModel(null, Navigation)
            {
                PlaceholderTxt = AppResource.SearchLibraryText,
            };

            // GetProducts hands the load to the main thread through Device.BeginInvokeOnMainThread
            // instead of loading inline in the constructor.
            GetProducts();
            // The list reloads whenever "ProductUpdated" is sent. The page itself is the
            // subscriber, so the subscription ends with the page.
            MessagingCenter.Subscribe<App>(this, "ProductUpdated", sender =>
            {
                GetProducts();
            });

            if (objBOM != null)
            {
                vm.BoMObject = objBOM;
                vm.ParentSerialNumber = objBOM.SerialNumber;
                vm.IsBOM = isBoM;
            }

            customOverlay = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            vm.UpdateScannerStatusCommand = new Command<string>(updateStatusLabelText);
            vm.ShowScannerCommand = new Command<Dictionary<string, string>>(ShowScanner);
            // Row heights 1:1:1:4:3 give the fourth row (index 3) 4/10 of the height. Between the
            // fixed 40-unit side columns, its middle cell is the one cell AddOverlay leaves
            // unshaded, as the scan window.
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            customOverlay.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            customOverlay.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            customOverlay.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            // SearchTextChanged also hides this button while the search box has text in
            // bill-of-materials mode.
            if (isBoM)
            {
                ScanButton.IsVisible = true;
            }
            else
            {
                ScanButton.IsVisible = false;
            }
            
            BindingContext = vm;

            vm.CloseActionSheetCommand = new Command(CloseActionSheet);

            // SearchButtonClicked refills this same collection with its results and assigns it
            // again.
            listView.ItemsSource = vm.ProductListModelCollection;
        }

        /// <summary>
        /// On the main thread, shows the activity view, empties the collection, awaits the view
        /// model's load and then hides the activity view.
        /// </summary>
        void GetProducts()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                vm.ActivityView = true;
                vm.ProductListModelCollection.Clear();
                await vm.GetProducts();
                vm.ActivityView = false;
            });
        }

        /// <summary>
        /// Any failure, such as an item that is not a ProductModel, is only written to the console.
        /// </summary>
        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (!vm.IsBOM)
                {
                    var productViewModel = new ProductViewModel()
                    {
                        Product = (ProductModel)e.Item
                    };
                    Navigation.PushAsync(new ProductPage(productViewModel));
                }
                else
                {
                    // The tapped product is stored both globally and as the view model's
                    // SelectedProduct, and InitiateAddComponentAsync reads both.
                    App.BoMComponent = (ProductModel)e.Item;
                    vm.SelectedProduct = App.BoMComponent;
                    if (App.BoMComponent != null)
                    {
                        InitiateAddComponentAsync();
                    }
                }

            }
            catch(Exception ex)
            { 
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Starts from the component's localAuthStatus. When that is false and the product has no
        /// serial number, the serial dialog is shown first. The authentication dialog appears only
        /// if a serial number exists or the dialog reports ValidationResult true, and its
        /// AuthenticationResult decides the outcome. Example: no serial and ValidationResult false
        /// means no authentication dialog and no caution alert. Once authenticated, the warning is
        /// hidden and the caution alert is shown.
        /// </summary>
        async Task InitiateAddComponentAsync()
        {
            var IsLocallyAuthenticated = App.BoMComponent.localAuthStatus;
            if (!IsLocallyAuthenticated)
            {
                var validationResult = !string.IsNullOrEmpty(vm.SelectedProduct.SerialNumber);
                EAMDialogService eamDialogs = new EAMDialogService();
                if (!validationResult)
                {
                    SerialValidationEventArgs feedback = await eamDialogs.AskSerialNumberDialogAsync(vm.SelectedProduct);
                    validationResult = feedback.ValidationResult;
                    if (validationResult)
                    {
                        // Copies the entered serial onto the selected product, so the
                        // authentication dialog receives it.
                        vm.SelectedProduct.SerialNumber = feedback.SelectedProduct.SerialNumber;
                    }
                }
                if (validationResult)
                {
                    // Only AuthenticationResult is read back from the dialog.
                    var authSettingArgs = await eamDialogs.ShowAuthenticationDialogAsync(vm.SelectedProduct, new List<string> { "OK", "Cancel", "TryAgain" });//get new authentication dialog
                    IsLocallyAuthenticated = authSettingArgs.AuthenticationResult;
                }
            }
            if (IsLocallyAuthenticated)
            {
                vm.ShowWarning = false;
                vm.SetAddComponentDetails(AppResource.CautionText, "InSufficientTokenPageIcon", AppResource.CautionText + "!", vm.CautionText, false, AppResource.ContinueText);
                // CloseClicked hides this alert again.
                vm.ShowAlert = true;
            }
        }

        /// <summary>
        /// Filters in bill-of-materials mode or when the landing page's selected tab is My Library.
        /// The cast needs the app's MainPage to be a LandingTabbedPage, even in bill-of-materials
        /// mode, because it is evaluated first.
        /// </summary>
        void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            if(vm.IsBOM)
            {
                if(string.IsNullOrEmpty(e.NewTextValue))
                {
                    ScanButton.IsVisible = true;
                }
                else
                {
                    ScanButton.IsVisible = false;
                }
            }

            if (((LandingTabbedPage)Application.Current.MainPage).selectedTabIndex == Constants.MY_LIBRARY_TAB_INDEX || vm.IsBOM)
            {
                //Products Tab selected or Bill of materials                
                vm.FilterProducts(e.NewTextValue);
            }
        }


        /// <summary>
        /// Toggles only the main sheet; CloseActionSheet hides both sheets.
        /// </summary>
        void MoreToolBarItemClicked(object sender, EventArgs e)
        {
            if (MainActionSheetView.IsVisible)
            {
                MainActionSheetView.IsVisible = false;
            }
            else
            {
                MainActionSheetView.IsVisible = true;
            }
        }

        /// <summary>
        /// The row's MenuItem carries the product as its CommandParameter. favoriteStatus is
        /// cleared on the model before the view model removes the product from favourites.
        /// </summary>
        public async void OnDelete(object sender, EventArgs e)
        {
            ProductModel product = (ProductModel)((MenuItem)sender).CommandParameter;
            product.favoriteStatus = false;
            await vm.DeleteProductFromFavourites(product);
        }

        void BlankAreaTapped(object sender, EventArgs e)
        {
            CloseActionSheet();
        }

        /// <summary>
        /// Does nothing in bill-of-materials mode. SetSelectedProduct takes the id held in ClassId
        /// and returns the title shown at the top of the row action sheet.
        /// </summary>
        void RowMenuClicked(object sender, EventArgs e)
        {
            if (!vm.IsBOM)
            {
                ImageButton imageButton = sender as ImageButton;
                string ProductNameTitle = vm.SetSelectedProduct(((VisualElement)imageButton).ClassId);//ClassId is used for Product Id
                RowActionSheetTitleLabel.Text = ProductNameTitle;
                RowActionSheetView.IsVisible = true;
            }
        }

        void ShowRowActionSheet(string title)
        {
            RowActionSheetTitleLabel.Text = title;
            RowActionSheetView.IsVisible = true;
        }

        void CloseActionSheet()
        {
            MainActionSheetView.IsVisible = false;
            RowActionSheetView.IsVisible = false;
        }

        /// <summary>
        /// Runs only when the selected tab is not My Library, and the search runs on a worker
        /// thread. Exactly one result opens ProductPage with the view model's SerialNo copied onto
        /// it. Several results replace the list with one group that has no heading; for example, 3
        /// results give one group of 3 and TotalProducts "3". An empty list shows an alert, and
        /// null leaves the list as it was.
        /// </summary>
        async void SearchButtonClicked(object sender, EventArgs e)
        {
            try
            {
                if (((LandingTabbedPage)Application.Current.MainPage).selectedTabIndex != Constants.MY_LIBRARY_TAB_INDEX)
                {
                    vm.ActivityView = true;
                    var productList = new List<ProductModel>();
                    await Task.Run(async () =>
                    {
                        productList = await vm.Search();
                    });
                    if (productList != null)
                    {
                        if (productList.Count > 0)
                        {
                            if (productList.Count == 1)
                            {
                                var productViewModel = new ProductViewModel()
                                {
                                    Product = productList.FirstOrDefault()
                                };
                                // This writes the serial number onto the returned model itself
                                // before the page opens.
                                productViewModel.Product.SerialNumber = vm.SerialNo;
                                await Navigation.PushAsync(new ProductPage(productViewModel));
                            }
                            else
                            {
                                ProductListModel productListModel = new ProductListModel()
                                {
                                    Heading = "",
                                    IsHeadingVisible = false
                                };
                                foreach (var product in productList)
                                {
                                    productListModel.Add(product);
                                }
                                vm.ProductListModelCollection.Clear();
                                vm.ProductListModelCollection.Add(productListModel);
                                vm.TotalProducts = productList.Count.ToString();
                                listView.ItemsSource = vm.ProductListModelCollection;
                            }
                        }
                        else
                        {
                            await DisplayAlert("Error", "No result found.", AppResource.OKText);
                        }

                    }
                    vm.ActivityView = false;
                }
            }
            catch(Exception ex)
            { 
                Console.WriteLine(" SearchButtonClicked : " + ex.Message);
            }
        }

        void MyProfileClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new MyProfilePage());
        }

        /// <summary>
        /// Null-safe because activityStackLayout exists only once AddOverlay has run.
        /// </summary>
        void ShowScanningActivityIndicator(bool show)
        {
            if (activityStackLayout != null)
            {
                activityStackLayout.IsVisible = show;
            }
        }

        /// <summary>
        /// Reached through the view model's ShowScannerCommand. It pushes the page prepared by
        /// ScanButton_Clicked, or shows an error when there is none: before the first scan, or
        /// after a result has been handled.
        /// </summary>
        async void ShowScanner(Dictionary<string, string> alertDict)
        {
            if (scanPage != null)
            {
                vm.ActivityView = false;
                await Navigation.PushAsync(scanPage);
            }
            else
            {
                await DisplayAlert(AppResource.ErrorText, AppResource.IssueLoadScanrText, AppResource.OKText);
            }
        }

        /// <summary>
        /// Each press clears and rebuilds the overlay and creates a new ZXingScannerPage. It uses
        /// auto-rotation, a 10000 ms delay between continuous scans and the front camera when
        /// SettingsViewModel.UseFrontCamera says so. The page is not pushed here; RequestPermission
        /// is called once the result handler is attached.
        /// </summary>
        void ScanButton_Clicked(object sender, EventArgs e)//Scan Button
        {
            vm.ActivityView = true;
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ShowScanningActivityIndicator(false);
                });

                customOverlay.Children.Clear();
                AddOverlay();
                if (scanPage != null)
                {
                    scanPage = null;
                }
                scanPage = new ZXingScannerPage(
                    new MobileBarcodeScanningOptions
                    {
                        AutoRotate = true,
                        DelayBetweenContinuousScans = 10000,
                        UseFrontCameraIfAvailable = new SettingsViewModel().UseFrontCamera
                    }, customOverlay);
                // The scanner stops before the handler switches to the main thread, so no second
                // result arrives while this one is processed.
                scanPage.OnScanResult += (result) =>
                {
                    // Stop scanning
                    scanPage.IsScanning = false;
                    scanPage.IsAnalyzing = false;

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Text that parses whole as an int is rejected and scanning resumes in the
                        // else branch. "12345" is ignored, while a 13-digit code overflows int and
                        // goes on.
                        if (result != null && int.TryParse(result.Text, out int n) != true)
                        {
                            Console.WriteLine("Entered Result != null and BarcodeFormat: " + result.BarcodeFormat.ToString());
                            var searchText = result.Text;
                            // When IsDigitsOnly accepts the text, leading zeros are removed, so
                            // "00123456789012" becomes "123456789012".
                            if (CommonHelperUtility.IsDigitsOnly(searchText))
                            {
                                searchText = searchText.TrimStart('0');
                            }
                            // An EAN-13 loses its last character (the check digit), so
                            // "4006381333931" becomes "400638133393". The length is checked on the
                            // scanned text, so an EAN-13 with leading zeros loses it too.
                            if (result.BarcodeFormat == ZXing.BarcodeFormat.EAN_13)
                            {
                                if (result.Text.Length == 13 && searchText.Length > 0)
                                {
                                    searchText = searchText.Remove(searchText.Length - 1, 1);
                                }
                            }
                            // A null dictionary skips validation and history, but the scanner page
                            // is still closed below.
                            var alertDict = CommonHelperUtility.ParseScanResult(searchText);

                            if (alertDict != null)
                            {
                                statusLabel.Text = AppResource.ValidatingText + "...";
                                // A valid serial starts the same add-component flow as a tapped
                                // row; a rejected one shows the view model's FailMessage.
                                if (alertDict.ContainsKey("SerialNum"))
                                {
                                    var validationResult = await vm.ValidateSerialProduct(alertDict);
                                    vm.ActivityView = false;
                                    if (validationResult)
                                    {
                                        InitiateAddComponentAsync();
                                    }
                                    else
                                    {
                                        vm.ShowStatusMessage(AppResource.ErrorText, vm.FailMessage, true);
                                    }                                    
                                }
                                else if (alertDict.ContainsKey("CatalogNum"))
                                {
                                    // With only a catalog number, the serial-number dialog opens
                                    // without a product.
                                    EAMDialogService eamDialogs = new EAMDialogService();
                                    await eamDialogs.AskSerialNumberDialogAsync(null, null);
                                }
                                else
                                {
                                    vm.ShowStatusMessage(AppResource.ErrorText, AppResource.InvalidQRMsgText, true);
                                }
                                // History is saved for every parsed result, valid or not, with an
                                // empty string for a missing key.
                                vm.SaveScanHistory(searchText,
                                    alertDict.ContainsKey("CatalogNum") ? alertDict["CatalogNum"] : string.Empty,
                                    alertDict.ContainsKey("SerialNum") ? alertDict["SerialNum"] : string.Empty);
                            }
                            
                            ShowScanningActivityIndicator(true);
                            ShowScanningActivityIndicator(false);
                            // Turning the torch off can throw; a failure only logs the torch
                            // state.
                            try
                            {
                                await Flashlight.TurnOffAsync();
                            }
                            catch
                            {
                                Console.WriteLine("TorchStatus: " + scanPage.IsTorchOn.ToString());
                            }
                            // Pops the scanner and sets the field to null, so the next scan needs
                            // a new press of the scan button.
                            await Navigation.PopAsync();
                            if (scanPage != null)
                            {
                                scanPage = null;
                            }
                            vm.ActivityView = false;
                        }
                        else if (scanPage != null)
                        {
                            // Restarts analysis and scanning after a rejected or null result.
                            scanPage.IsAnalyzing = true;
                            scanPage.IsScanning = true;
                        }
                    });
                };
                vm.RequestPermission();
            }
            catch (Exception ex)
            {
                // Any error while building the scanner hides the activity view and shows the
                // problem alert.
                vm.ActivityView = false;
                DisplayAlert(AppResource.ErrorText, AppResource.ProbQRMsgText, AppResource.OKText);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Puts a shaded block over rows 0–2 and shades every cell of rows 3–4 except the middle of
        /// row 3. The flash button, status label and close button sit in row 0, and the hint text
        /// is in row 2. The spinner layer is added last so it covers everything.
        /// </summary>
        void AddOverlay()
        {
            // define toolbox display elements here
            var flashImageButton = new ImageButton { Source = "FlashIcon", BackgroundColor = Color.Transparent };

            flashImageButton.Clicked += (s, e) =>
            {
                // Uses whichever scanner the field holds at click time.
                scanPage.ToggleTorch();
            };

            var camaeraCloseImageButton = new ImageButton { Source = "WhiteCloseIcon", BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            camaeraCloseImageButton.Clicked += (s, e) =>
            {
                // Pops the scanner page but leaves scanPage set.
                Navigation.PopAsync();
            };
            // Children.Clear in ScanButton_Clicked has already removed the label from the old
            // overlay before it is added again here.
            if (statusLabel == null)
            {
                statusLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.End, TextColor = Color.White };
            }
            statusLabel.Text = AppResource.ScanningText + "...";
            var messageLabel = new Label { Text = AppResource.PlcQRFrmText, HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.End, TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };

            // add elements into grid
            customOverlay.Children.Add(CreateBoxView(), 0, 3, 0, 3);
            customOverlay.Children.Add(statusLabel, 1, 0);
            customOverlay.Children.Add(camaeraCloseImageButton, 2, 0);
            customOverlay.Children.Add(flashImageButton, 0, 0);
            customOverlay.Children.Add(messageLabel, 1, 2);
            customOverlay.Children.Add(CreateBoxView(), 0, 3);
            customOverlay.Children.Add(CreateBoxView(), 2, 3);
            customOverlay.Children.Add(CreateBoxView(), 0, 4);
            customOverlay.Children.Add(CreateBoxView(), 1, 4);
            customOverlay.Children.Add(CreateBoxView(), 2, 4);

            if (activityStackLayout != null)
            {
                activityStackLayout = null;
            }
            activityStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                IsVisible = false
            };
            // Two-way binding to "isScannerActivityViewVisible" on the binding context the layout
            // inherits, so writes from ShowScanningActivityIndicator also flow back.
            activityStackLayout.SetBinding(StackLayout.IsVisibleProperty, "isScannerActivityViewVisible", BindingMode.TwoWay);
            ShowScanningActivityIndicator(false);
            StackLayout container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
            };
            container.Children.Add(new ActivityIndicator
            {
                Color = (Color)Application.Current.Resources["PrimaryColor"],
                IsRunning = true,
            });
            activityStackLayout.Children.Add(container);
            customOverlay.Children.Add(activityStackLayout, 0, 3, 0, 5);
        }

        /// <summary>
        /// Each cell of shading is its own 30%-opaque black BoxView that fills its grid span.
        /// </summary>
        BoxView CreateBoxView()
        {
            return new BoxView
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.3),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }
        /// <summary>
        /// Target of UpdateScannerStatusCommand; it is ignored until the first overlay has created
        /// statusLabel.
        /// </summary>
        void updateStatusLabelText(string statusText)
        {
            if (statusLabel != null)
            {
                statusLabel.Text = statusText;
            }

        }

        /// <summary>
        /// Hides the caution alert raised by InitiateAddComponentAsync.
        /// </summary>
        void CloseClicked(object sender, EventArgs e)
        {
            vm.ShowAlert = false;
        }
    }

}
