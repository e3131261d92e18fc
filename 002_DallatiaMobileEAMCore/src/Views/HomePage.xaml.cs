/*
 * Home tab page that shows cards for recent and new products, runs product searches, and hands
 * scanning over to the scan history tab. The constructor creates one view model for the page's
 * lifetime. It points that view model's alert and busy-indicator commands back at the page,
 * because only the page can show dialogs and toggle ActivityView. Each time the page appears, it
 * rebuilds both card rows. New products are fetched only while the cached list is missing or
 * empty. Search results lead to a product page, a list page or a not-found alert, depending on how
 * many come back.
 */
using Dallatia.Mobile.EAM.Core.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.ViewModels;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Resources;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// The page creates this once, so its recent and new product lists survive between
        /// appearances of the page.
        /// </summary>
        private HomeViewModel vm;
        public HomePage()
        {
            InitializeComponent();

            // The view model gets this page's Navigation so it can push pages on the same stack.
            vm = new HomeViewModel(this.Navigation);
            BindingContext = vm;

            // These two commands let the view model ask the page to show alerts and the busy
            // indicator.
            vm.ShowAlertCommand = new Command<Dictionary<string,object>>(ShowAlert);
            vm.ShowActivityViewCommand = new Command<bool>(ShowActivityView);
            
        }
        protected override void OnAppearing()
        {
            
            base.OnAppearing();
            // This call is async void and is not awaited. The recent cards below may be built
            // while new products are still loading, and the try block below does not catch its
            // exceptions.
            GetLatestProducts();
            

            try
            {
                // Old cards are cleared only when there is something to replace them. With an
                // empty list, the existing cards and NoRecentItemLabel stay as they were.
                if (vm.RecentProducts.Count > 0)
                {
                    RecentStackView.Children.Clear();
                    foreach (ProductModel p in vm.RecentProducts)
                    {
                        AddFrames(RecentStackView, p);
                        NoRecentItemLabel.IsVisible = false;
                    }
                }
            }
            catch
            {
                // Any exception while rebuilding is only logged, so the page still appears. For
                // example, this happens when RecentProducts is null.
                Console.WriteLine("Issue in Home Page OnAppearing");
            }
        }

        /// <summary>
        /// Fetches new products only when nothing is cached. Once the list holds items, later
        /// appearances redraw the same items without calling GetNewProducts.
        /// </summary>
        async void GetLatestProducts()
        {
            if ((vm.NewProductsList == null)||(vm.NewProductsList.Count==0))
            {
                await vm.GetNewProducts();
            }

            if (vm.NewProductsList.Count>0)
            {
                // Clearing first keeps cards from piling up on every appearance.
                NewStackView.Children.Clear();
                foreach (NewProductModel p in vm.NewProductsList)
                {
                    AddFramesForNew(NewStackView, p);
                    NoNewItemLabel.IsVisible = false;
                }
            }
        }
        private void NewScanClicked(object sender, EventArgs args)
        {
            // Assumes this page is wrapped in a NavigationPage that sits directly inside the root
            // TabbedPage.
            TabbedPage rootPage = (TabbedPage)this.Parent.Parent;
            // The scan history tab must hold the scan history navigation stack; reordering the
            // tabs breaks this lookup.
            NavigationPage historyPage = (NavigationPage)rootPage.Children[Constants.SCAN_HISTORY_TAB_INDEX];
            // The scanner flag is set only when ScanHistoryPage is on top of that tab. If another
            // page was pushed over it, the tab is still selected but the scanner is not launched.
            if (historyPage.CurrentPage.GetType().Name == "ScanHistoryPage")
            {
                ScanHistoryPage sp = (ScanHistoryPage)historyPage.CurrentPage;
                sp.shouldAutoLaunchScanner = true;

                // Android additionally calls FromHomeBtn directly. Other platforms rely only on
                // the flag being read when the page shows.
                if(Device.RuntimePlatform=="Android")
                    sp.FromHomeBtn();
            }
            
            rootPage.CurrentPage = historyPage;
        }

        private void MyProfileClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MyProfilePage());
        }

        async void SearchButtonClicked(object sender, EventArgs e)
        {
            // The indicator is hidden at the end on every path that returns normally, including a
            // null result.
            ActivityView.IsVisible = true;
            List<ProductModel> productList = new List<ProductModel>();
            // Search runs on a background thread, and productList is replaced by its result. If
            // the result is null, nothing is shown.
            await Task.Run(async () =>
            {
                productList = await vm.Search();
            });
            if (productList != null)
            {
                if (productList.Count > 0)
                {
                    // Worked cases: 1 result opens ProductPage, 3 results open ProductListPage,
                    // and 0 results show the not-found alert.
                    if (productList.Count == 1)
                    {
                        ProductViewModel productVM = new ProductViewModel { Product = productList.FirstOrDefault(), SerialInfo = vm.SerialInfo };
                        // The single result takes the serial number entered on the home page, and
                        // the serial info is copied into its view model.
                        productVM.Product.SerialNumber = vm.SerialNo;
                        ProductHelper productHelper = new ProductHelper();
                        IsRegionalProduct regionalInfo = await productHelper.IsRegionalProduct(productVM.Product);
                        // When the regional check says not to navigate, the user stays here. This
                        // method shows no message in that case.
                        if (regionalInfo.NavigateToProdDetails)
                        {
                            productVM.Product.IsRegional = regionalInfo.IsRegional;
                            await Navigation.PushAsync(new ProductPage(productVM));
                        }
                    }
                    else
                    {
                        ProductListViewModel productListVM = new ProductListViewModel(productList);
                        await Navigation.PushAsync(new ProductListPage(productListVM));
                    }
                }
                else
                {
                    EAMDialogService dialogService = new EAMDialogService();
                    await dialogService.ShowAlertAsync(new Alert()
                    {
                        PopUpIcon = "AlertTrianglePageIcon",
                        Title = AppResource.NoticeText,
                        PrimaryText = AppResource.ProdNotFoundText,
                        OKText = AppResource.CloseText
                    });
                }

            }
            ActivityView.IsVisible = false;
        }

        /// <summary>
        /// The dictionary must contain an "errorMessage" entry. The alert is shown on the main
        /// thread because the view model may trigger it from the background search.
        /// </summary>
        private void ShowAlert(Dictionary<string, object> dict)
        {
            Device.BeginInvokeOnMainThread(async()=> {
                
                    await DisplayAlert("Error", dict["errorMessage"].ToString(), "Ok");
                
            });
            
        }

        private void ShowActivityView(bool show)
        {
            // Marshalling to the main thread lets the view model toggle the indicator from any
            // thread.
            Device.BeginInvokeOnMainThread(async () => {
                ActivityView.IsVisible = show;
                
            });
        }

        /// <summary>
        /// Builds one tappable card for a recent product. ClassId holds the catalog number, which
        /// the tap handler uses to look the product up in the view model.
        /// </summary>
        private void AddFrames(StackLayout stackView, ProductModel product)
        {
            StackLayout itemStack = new StackLayout
            {
                Padding = 5,
                HeightRequest = 200,
                WidthRequest = 150,
                ClassId = product.catalogNumber
            };

            Image img = new Image
            {
                WidthRequest = 90,
                HeightRequest = 90
            };

            if (product.productImage != null)
            {
                img.Source = product.productImage;
            }
            else
            {
                img.Source = "PlaceHolderImage";
            }

            Label lblModelNumber = new Label
            {
                Text = ""
            };

            lblModelNumber.Style = (Style)Application.Current.Resources["BodyStyle"];
            lblModelNumber.HorizontalOptions = LayoutOptions.Start;
            lblModelNumber.TextColor = (Color)Application.Current.Resources["TertiaryColor"];

            Label lblBrandProductName = new Label
            {
                Text = ""
            };

            lblBrandProductName.Style = (Style)Application.Current.Resources["ListViewHeader"];

            lblBrandProductName.HorizontalOptions = LayoutOptions.Start;
            lblBrandProductName.TextColor = (Color)Application.Current.Resources["TertiaryColor"];

            // The title comes from the "Product Name" specification, otherwise from Overview. A
            // 60-character name becomes its first 50 characters plus "...". A 50-character name is
            // kept whole, but a 50-character Overview still gets "..." because that test uses "<
            // 50".
            if (product.GeneralSpecifications.ContainsKey("Product Name"))
            {
                if (product.GeneralSpecifications["Product Name"].Length > 50)
                {
                    lblModelNumber.Text = product.GeneralSpecifications["Product Name"].Substring(0, 50) + "...";
                }
                else
                {
                    lblModelNumber.Text = product.GeneralSpecifications["Product Name"];
                }
            }
            else if (!string.IsNullOrEmpty(product.Overview))
            {
                lblModelNumber.Text = product.Overview.Length < 50 ? product.Overview : product.Overview.Substring(0, 50) + "...";
            }

            

            // An empty catalog number leaves the bold label blank.
            if (product.catalogNumber.Length != 0)
            {
                lblBrandProductName.Text = product.catalogNumber;
            }
            else
                lblBrandProductName.Text = string.Empty;

            TapGestureRecognizer tapProduct = new TapGestureRecognizer();
            tapProduct.Tapped += async (s, e) =>
            {
                // s is itemStack, the view the recognizer is attached to, so its ClassId is this
                // card's catalog number.
                ProductViewModel productVM = vm.ViewRecentProductClicked(((StackLayout)s).ClassId);
                ProductHelper productHelper = new ProductHelper();
                IsRegionalProduct regionalInfo = await productHelper.IsRegionalProduct(productVM.Product);
                if (regionalInfo.NavigateToProdDetails)
                {
                    // Regional status is stored on the product only when navigation goes ahead.
                    productVM.Product.IsRegional = regionalInfo.IsRegional;
                    await Navigation.PushAsync(new ProductPage(productVM));
                }
            };

            itemStack.GestureRecognizers.Add(tapProduct);
            // Top-to-bottom order is image, then catalog number, then name.
            itemStack.Children.Add(img);
            itemStack.Children.Add(lblBrandProductName);
            itemStack.Children.Add(lblModelNumber);

            Frame productFrame = new Frame
            {

                Content = itemStack,
                CornerRadius = 5,

                Margin = 10,
                Padding = 0,
                HeightRequest = 200,
                BackgroundColor = Color.White
            };

            productFrame.HasShadow = true;
            productFrame.BorderColor = Color.LightGray;
            stackView.Children.Add(productFrame);
        }

        /// <summary>
        /// Builds a card for a new product. Unlike recent cards, it has no ClassId. The tap handler
        /// captures newProduct itself and opens its ItemUrl in a web page instead of a product
        /// page.
        /// </summary>
        private void AddFramesForNew(StackLayout stackView, NewProductModel newProduct)
        {
            StackLayout itemStack = new StackLayout
            {
                Padding = 5,
                HeightRequest = 200,
                WidthRequest = 150
            };

            Image img = new Image
            {
                WidthRequest = 90,
                HeightRequest = 90
            };

            if (newProduct.ItemImage != null)
            {
                // An appID query parameter is appended to the image URL before loading.
                img.Source = (newProduct.ItemImage + "?appID=YOUR_APP_ID");
            }
            else
            {
                img.Source = "PlaceHolderImage";
            }

            // A null ItemName shows as an empty label.
            Label lblModelNumber = new Label()
            {
                Text = newProduct.ItemName != null ? newProduct.ItemName : ""
            };
       
            lblModelNumber.Style = (Style)Application.Current.Resources["BodyStyle"];
            lblModelNumber.HorizontalOptions = LayoutOptions.Start;
            lblModelNumber.TextColor = (Color)Application.Current.Resources["TertiaryColor"];

            TapGestureRecognizer tapProduct = new TapGestureRecognizer();
            tapProduct.Tapped += async (s, e) =>
            {
                // The page title reuses the card's item name.
                WebPageView webPage = new WebPageView();
                webPage.pageUrl = newProduct.ItemUrl;
                webPage.titleStr = newProduct.ItemName;
                await Navigation.PushAsync(webPage);
            };

            itemStack.GestureRecognizers.Add(tapProduct);
            itemStack.Children.Add(img);
            itemStack.Children.Add(lblModelNumber);
       
            Frame productFrame = new Frame
            {
                Content = itemStack,
                CornerRadius = 5,
                Margin = 10,
                Padding = 0,
                HeightRequest = 200,
                BackgroundColor = Color.White
            };
            productFrame.HasShadow = true;
            productFrame.BorderColor = Color.LightGray;
            stackView.Children.Add(productFrame);
        }


        /// <summary>
        /// The mic button is shown only while the search text is empty, and hidden as soon as any
        /// text is typed.
        /// </summary>
        private void SearchBarTextChanged(object sender, TextChangedEventArgs e)
        {
            if (String.IsNullOrEmpty(e.NewTextValue))
            {
                MicButton.IsVisible = true;
            }
            else
            {
                MicButton.IsVisible = false;
            }
        }
    }
}
