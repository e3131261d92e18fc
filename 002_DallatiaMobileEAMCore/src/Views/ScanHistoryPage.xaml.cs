/*
 * Shows the saved scan history and opens a ZXing camera scanner with a custom overlay. Each
 * scanned code or tapped history entry is resolved to a product page, an in-app web page view or
 * the system browser. The constructor connects the view model's commands to page methods, so the
 * view model can open the scanner, switch the scanning indicator, set the status text and close
 * the action sheets. Each scan rebuilds the shared overlay and creates a new ZXingScannerPage. Its
 * result handler stops scanning, validates the code through the view model, pops to the root page
 * and then pushes the destination page.
 */
using Dallatia.Mobile.EAM.Core.CustomControls;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ScanHistoryPage : ContentPage
    {
        public string BarCodeResult;
        /// <summary>
        /// Created in the constructor with this page's Navigation and used as the binding context;
        /// it supplies the list collection and all lookups, deletes and permission checks.
        /// </summary>
        ScanHistoryViewModel vm;
        /// <summary>
        /// Holds the view model returned by ValidateSerial for the latest scan; null means nothing
        /// was resolved, and then the registration alert may be shown.
        /// </summary>
        ProductViewModel productVM;
        /// <summary>
        /// One grid reused for every scan; AddOverlay refills it after ScanBtnClicked clears its
        /// children.
        /// </summary>
        Grid customOverlay;
        /// <summary>
        /// Replaced on every scan and set to null once a result is handled; ShowScanner shows an
        /// error alert instead of navigating while it is null.
        /// </summary>
        ZXingScannerPage scanPage;
        /// <summary>
        /// Rebuilt by every AddOverlay call; ShowScanningActivityIndicator does nothing until it
        /// exists.
        /// </summary>
        StackLayout activityStackLayout;
        /// <summary>
        /// Created lazily on the first AddOverlay call and reused afterwards; updateStatusLabelText
        /// ignores calls made before then.
        /// </summary>
        Label statusLabel;
        /// <summary>
        /// When true, the next OnAppearing opens the scanner once and clears the flag.
        /// </summary>
        public bool shouldAutoLaunchScanner = false;

        public ScanHistoryPage()
        {
            InitializeComponent();

            // Only the dark theme changes this text color; the other themes keep the color set in
            // XAML.
            if (AppInfo.RequestedTheme == AppTheme.Dark)
            {
                txtIssueDescription.TextColor = Color.White;
            }

            vm = new ScanHistoryViewModel(this.Navigation);
            this.BindingContext = vm;
            // ItemsSource refers to the collection instance the view model has at this moment, so
            // the list would not follow if the view model later replaced that instance.
            listView.ItemsSource = this.vm.ScanHistoryListCollection;

            // These commands let the view model reach UI that exists only in code here, such as
            // the overlay's indicator and status label, which are not in the XAML.
            vm.ShowScannerActivityCommand = new Command<bool>(ShowScanningActivityIndicator);
            vm.ShowScannerCommand = new Command<Dictionary<string, string>>(ShowScanner);
            vm.UpdateScannerStatusCommand = new Command<string>(updateStatusLabelText);
            vm.CloseActionSheetCommand = new Command(CloseActionSheet);

            // Rows are 1:1:1:4:3 stars, so on a 700-unit-high screen they come to 70, 70, 70, 280
            // and 210. Row 3 is the clear scanning window.
            customOverlay = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, RowSpacing = 0, ColumnSpacing = 0 };
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star)});
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star)});
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star)});
            customOverlay.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star)});

            // The side columns are 40 units wide; AddOverlay leaves the middle column of row 3
            // unshaded to form the frame.
            customOverlay.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            customOverlay.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            customOverlay.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The history is regrouped every time the page appears, and also when FromHomeBtn
            // calls this method directly.
            vm.GroupScanHistory();

            if (shouldAutoLaunchScanner)
            {
                ActivityView.IsVisible = true;
                // The flag is cleared before the launch, so returning from the scanner page does
                // not open the scanner again.
                shouldAutoLaunchScanner = false;
                // ScanBtnClicked is async void and is not awaited, so updateScanHistoryUI runs
                // before the scanner is shown.
                ScanBtnClicked(null, null);
            }
            updateScanHistoryUI();
        }

        public void updateScanHistoryUI()
        {
            // With an empty collection the separators are hidden and the "no records" label is
            // shown instead.
            if (vm.ScanHistoryListCollection.Count > 0)
            {
                listView.SeparatorColor = Color.Black;
                noRecordsLbl.IsVisible = false;
            }
            else
            {
                listView.SeparatorColor = Color.Transparent;
                noRecordsLbl.IsVisible = true;
            }
        }

        /// <summary>
        /// reload scan history page through on case navigate back
        /// </summary>
        public void FromHomeBtn()
        {
            OnAppearing();
        }

        void MoreToolBarItemClicked(System.Object sender, System.EventArgs e)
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

        void BlankAreaTapped(System.Object sender, System.EventArgs e)
        {
            CloseActionSheet();
        }

        /// <summary>
        /// Hides every overlay panel, including ActivityView; the view model calls it through
        /// CloseActionSheetCommand, and the blank-area tap calls it too.
        /// </summary>
        void CloseActionSheet()
        {
            ActivityView.IsVisible = false;
            MainActionSheetView.IsVisible = false;
            RowActionSheetView.IsVisible = false;
            PopupWarningView.IsVisible = false;
            PopupReportIssueView.IsVisible = false;
        }

        void RowMenuClicked(System.Object sender, System.EventArgs e)
        {
            var s = sender as ImageButton;

            // The row's ClassId goes into the sheet title, and DeleteClicked later reads that text
            // as the key of the record to delete.
            RowActionSheetTitleLabel.Text = s.ClassId;

            RowActionSheetView.IsVisible = true;
        }

        /// <summary>
        /// Picks one of three routes: a catalog or serial number leads to a product lookup; a URL
        /// starting with http opens in the app or in the browser; any other entry searches by its
        /// title.
        /// </summary>
        async void ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {

            var scanModel = (ScanHistoryModel)e.Item;
            // The dictionary always carries "url"; the other keys are added only for non-null
            // values, so an empty SerialNo string is still sent.
            Dictionary<string, string> alertDict = new Dictionary<string, string> { { "url", scanModel.Url } };

            if (scanModel.SerialNo != null)
            {
                alertDict.Add("SerialNo", scanModel.SerialNo);
            }

            if (scanModel.CatalogNo != null)
            {
                alertDict.Add("CatNo", scanModel.CatalogNo);
            }

            // The view model's current item state is set before the lookup, and SerialInfo is
            // reset to null for the new item.
            vm.IsAssembly = scanModel.IsAssembly;
            vm.SerialInfo = null;
            vm.SerialNum = scanModel.SerialNo;
            vm.CatalogNum = scanModel.CatalogNo;

            ActivityView.IsVisible = true;

            ProductViewModel productVMObj = new ProductViewModel();

            if (!string.IsNullOrEmpty(scanModel.CatalogNo) || !string.IsNullOrEmpty(scanModel.SerialNo))
            {
                productVMObj = await vm.GetProductDetails(alertDict);

                if (productVMObj != null)
                {
                    // An empty AlternateUrl means a normal product: it is stamped with the serial
                    // number and the current time, and IsRegionalProduct decides whether the
                    // product page opens at all.
                    if (string.IsNullOrEmpty(productVMObj.AlternateUrl))
                    {
                        productVMObj.Product.SerialNumber = scanModel.SerialNo;
                        productVMObj.Product.dateTime = DateTime.Now;

                        ProductHelper productHelper = new ProductHelper();
                        IsRegionalProduct result = await productHelper.IsRegionalProduct(productVMObj.Product);

                        if (result.NavigateToProdDetails)
                        {
                            productVMObj.Product.IsRegional = result.IsRegional;
                            await Navigation.PushAsync(new ProductPage(productVMObj));
                        }
                    }
                    else
                    {
                        // When an alternate URL exists, it opens in the in-app web view and also
                        // serves as the page title.
                        WebPageView webPageView = new WebPageView();
                        webPageView.pageUrl = productVMObj.AlternateUrl;
                        webPageView.titleStr = productVMObj.AlternateUrl;
                        await Navigation.PushAsync(webPageView);
                    }
                }
            }
            else if (scanModel.Url.ToLower().StartsWith("http", StringComparison.Ordinal) == true)
            {
                // Only URLs that contain "skuPage" (case-sensitive) stay inside the app; all other
                // URLs go to the system's URI handler.
                if (scanModel.Url.Contains("skuPage"))
                {
                    WebPageView webPageView = new WebPageView();
                    webPageView.pageUrl = scanModel.Url;
                    webPageView.titleStr = scanModel.Url;
                    await Navigation.PushAsync(webPageView);
                }
                else
                {
                    Device.OpenUri(new Uri(scanModel.Url));
                }
            }
            else
            {
                // A title that contains a space is not added as searchTxt, so the lookup then gets
                // only the url key.
                if (scanModel.Title.Contains(" ") == false)
                {
                    alertDict.Add("searchTxt", scanModel.Title);
                }
                productVMObj = await vm.GetProductDetails(alertDict);

                if (productVMObj != null)
                {
                    productVMObj.Product.dateTime = DateTime.Now;

                    ProductHelper productHelper = new ProductHelper();
                    IsRegionalProduct result = await productHelper.IsRegionalProduct(productVMObj.Product);
                    if (result.NavigateToProdDetails)
                    {
                        productVMObj.Product.IsRegional = result.IsRegional;
                        await Navigation.PushAsync(new ProductPage(productVMObj));
                    }
                }
            }

            // The busy view is hidden after every route, including when the lookup returns null or
            // the regional check stops navigation.
            ActivityView.IsVisible = false;
        }

        /// <summary>
        /// Pushes the scanner page prepared by ScanBtnClicked; the dictionary argument is not read.
        /// </summary>
        async void ShowScanner(Dictionary<string, string> alertDict)
        {
            if (scanPage != null)
            {
                ActivityView.IsVisible = false;
                await Navigation.PushAsync(scanPage);
            }
            else
            {
                await DisplayAlert("Error", "We found some issue while loading Scanner. Please try again.", "Ok");
            }
        }

        async void DeleteClicked(System.Object sender, System.EventArgs e)
        {
            // Closing the sheet leaves RowActionSheetTitleLabel.Text set, and the delete below
            // relies on that key.
            CloseActionSheet();

            var response = await DisplayAlert("Confirmation", "Do you really want to delete this scan record?", "Ok", "Cancel");
            if (response)
            {
                await vm.DeleteScanHistory(RowActionSheetTitleLabel.Text);
                updateScanHistoryUI();
            }
        }

        async void DeleteAllClicked(System.Object sender, System.EventArgs e)
        {
            MainActionSheetView.IsVisible = false;

            var response = await DisplayAlert("Confirmation", "Do you really want to delete all scan records?", "Ok", "Cancel");
            if(response)
            {
                // The call is not awaited, so the UI refresh uses the collection as it stands when
                // the call returns.
                vm.DeleteAllScanHistoryClicked();
                updateScanHistoryUI();
            }
        }

        void ScanAgainBtnClicked(System.Object sender, System.EventArgs e)
        {
            PopupWarningView.IsVisible = false;
            PopupReportIssueView.IsVisible = false;
            ScanBtnClicked(null, null);
        }

        /// <summary>
        /// Hides the indicator, rebuilds the overlay, creates a new scanner page with its result
        /// handler and then pushes it if camera permission is granted.
        /// </summary>
        async void ScanBtnClicked(System.Object sender, System.EventArgs e)
        {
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

                // The front camera setting is read from a new SettingsViewModel at every scan, and
                // continuous scans are spaced 10000 ms (10 s) apart.
                scanPage = new ZXingScannerPage(
                    new MobileBarcodeScanningOptions { AutoRotate = true, DelayBetweenContinuousScans = 10000, UseFrontCameraIfAvailable = new SettingsViewModel().UseFrontCamera }, customOverlay);
                scanPage.OnScanResult += (result) =>
                {
                    // Scanning and analysis stop at once, so no further results are handled while
                    // the lookup runs; the UI work below is then moved to the main thread.
                    scanPage.IsScanning = false;
                    scanPage.IsAnalyzing = false;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        App.BoMComponent = null;
                        // Text that parses as an int, such as "12345", goes to the error branch. A
                        // 13-digit EAN such as "0012345678901" exceeds the int range, so it
                        // continues: it is trimmed to "12345678901" and becomes "1234567890" once
                        // its check digit is dropped.
                        if (result != null && !int.TryParse(result.Text, out _))
                        {
                            Console.WriteLine("Entered Result != null and BarcodeFormat: " + result.BarcodeFormat);

                            string serialNumber = result.Text;
                            if (CommonHelperUtility.IsDigitsOnly(serialNumber))
                            {
                                serialNumber = serialNumber.TrimStart('0');
                            }
                            // For a 13-character EAN-13, the last (check) digit is removed, e.g.
                            // "4006381333931" becomes "400638133393", also after zero trimming.
                            if (result.BarcodeFormat == ZXing.BarcodeFormat.EAN_13)
                            {
                                if (result.Text.Length == 13 && serialNumber.Length > 0)
                                {
                                    serialNumber = serialNumber.Remove(serialNumber.Length - 1, 1);
                                }
                            }
                             var pv = await vm.ValidateSerial(serialNumber);
                            productVM = pv;

                            ShowScanningActivityIndicator(true);

                            Console.WriteLine("Entered validate Serial");
                            Console.WriteLine("Entered PopToRootAsync");

                            ShowScanningActivityIndicator(false);

                            // A failure to switch the flashlight off is only logged, so navigation
                            // still goes ahead.
                            try
                            {
                                await Flashlight.TurnOffAsync();
                            }
                            catch
                            {
                                Console.WriteLine("TorchStatus: " + scanPage.IsTorchOn);
                            }

                            // Popping to the root removes the scanner page before any result page
                            // is pushed; the reference is then dropped so the next scan builds a
                            // new scanner.
                            await Navigation.PopToRootAsync();

                            if (scanPage != null)
                            {
                                scanPage = null;
                            }

                            if (productVM != null)
                            {
                                ShowScanningActivityIndicator(false);
                                Console.WriteLine("Entered Push to Product Page");

                                if (string.IsNullOrEmpty(productVM.AlternateUrl))
                                {
                                    ProductHelper productHelper = new ProductHelper();
                                    IsRegionalProduct regionalResult = await productHelper.IsRegionalProduct(productVM.Product);
                                    if (regionalResult.NavigateToProdDetails)
                                    {
                                        productVM.Product.IsRegional = regionalResult.IsRegional;
                                        await Navigation.PushAsync(new ProductPage(productVM));
                                    }
                                }
                                else
                                {
                                    WebPageView webPageView = new WebPageView();
                                    webPageView.pageUrl = productVM.AlternateUrl;
                                    webPageView.titleStr = productVM.AlternateUrl;
                                    await Navigation.PushAsync(webPageView);
                                }
                            }
                            else
                            {
                                if(scanPage != null)
                                {
                                    scanPage.IsAnalyzing = false;
                                }

                                // When no product was resolved, an alert appears only if there is
                                // no current user; otherwise the page returns to root without a
                                // message.
                                if (App.CurrentUser == null)
                                {
                                    await DisplayAlert("Sorry", "Kindly register to use this functionality.", "Ok");
                                }
                            }
                        }
                        else
                        {
                            // Null results and integer-only codes return to the root page, drop
                            // the scanner and show a retry alert.
                            await Navigation.PopToRootAsync();
                            if (scanPage != null)
                            {
                                scanPage.IsAnalyzing = false;
                            }
                            scanPage = null;
                            await DisplayAlert("Error", "We found some issue while scanning. Please try again.", "Ok");
                        }
                        Console.WriteLine("Entered Else3");
                    });
                };
                Console.WriteLine("Entered Else4");

                if (await vm.RequestPermission() == true)
                {
                    ShowScanner(null);
                }
                else
                {
                    // With permission denied, the busy view that OnAppearing may have shown is
                    // hidden and no scanner opens.
                    ActivityView.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Each box shades its grid cell with black at 30 percent opacity around the clear scanning
        /// window.
        /// </summary>
        BoxView CreateBoxView()
        {
            var boxView = new BoxView
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.3),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            return boxView;

        }

        void ShowScanningActivityIndicator(bool show)
        {

            // Does nothing until AddOverlay has created the layout; visibility also goes through
            // the TwoWay binding set there.
            if (activityStackLayout != null)
            {
                activityStackLayout.IsVisible = show;
            }
        }

        void updateStatusLabelText(string statusText)
        {

            if (statusLabel != null)
            {
                statusLabel.Text = statusText;
            }
        }

        /// <summary>
        /// Add Scanner Overlay
        /// </summary>
        void AddOverlay()
        {

            // The flash button toggles the torch on whichever scanPage the field holds when the
            // button is tapped.
            var flashImageButton = new ImageButton
            {
                Source = "FlashIcon",
                BackgroundColor = Color.Transparent
            };

            flashImageButton.Clicked += (sender, e) =>
            {
                scanPage.ToggleTorch();
            };

            var closeImageButton = new ImageButton
            {
                Source = "WhiteCloseIcon",
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            closeImageButton.Clicked += (sender, e) =>
            {
                // PopAsync is not awaited; it removes the scanner page without producing a scan
                // result.
                Navigation.PopAsync();
            };
            if (statusLabel == null)
            {
                statusLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.End
                };
            }
            // The status text resets to the scanning message on each overlay build, since the
            // label survives between scans.
            statusLabel.Text = Dallatia.Mobile.EAM.Core.Resources.AppResource.ScanningText + "...";

            var bottomLabel = new Label
            {
                Text = "Place the Barcode/QR code inside the frame",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // This shade spans columns 0 to 2 and rows 0 to 2, behind the flash button, status
            // label, close button and hint.
            customOverlay.Children.Add(CreateBoxView(), 0, 3, 0, 3);
            customOverlay.Children.Add(statusLabel, 1, 0);
            customOverlay.Children.Add(closeImageButton, 2, 0);
            customOverlay.Children.Add(flashImageButton, 0, 0);
            customOverlay.Children.Add(bottomLabel, 1, 2);

            // In row 3 only the side columns are shaded, which leaves the middle cell as the
            // visible frame.
            customOverlay.Children.Add(CreateBoxView(), 0, 3);
            customOverlay.Children.Add(CreateBoxView(), 2, 3);

            // All of row 4 is shaded below the frame.
            customOverlay.Children.Add(CreateBoxView(), 0, 4);
            customOverlay.Children.Add(CreateBoxView(), 1, 4);
            customOverlay.Children.Add(CreateBoxView(), 2, 4);

            if (activityStackLayout != null)
            {
                activityStackLayout = null;
            }
            activityStackLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Transparent, IsVisible = false };

            // IsVisible is bound TwoWay to isScannerActivityViewVisible on whatever binding
            // context the overlay inherits.
            activityStackLayout.SetBinding(StackLayout.IsVisibleProperty, "isScannerActivityViewVisible", BindingMode.TwoWay);

            ShowScanningActivityIndicator(false);

            var indicatorLayout = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, BackgroundColor = Color.Transparent };

            var activityIndicator = new ActivityIndicator { Color = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryColor"], IsRunning = true };
            indicatorLayout.Children.Add(activityIndicator);

            activityStackLayout.Children.Add(indicatorLayout);

            // Added last, so the indicator lies above the other overlay children across all 3
            // columns and 5 rows.
            customOverlay.Children.Add(activityStackLayout, 0, 3, 0, 5);
        }

        void MyProfileClicked(System.Object sender, System.EventArgs e)
        {
            // The push is not awaited.
            Navigation.PushAsync(new MyProfilePage());
        }
    }
}
