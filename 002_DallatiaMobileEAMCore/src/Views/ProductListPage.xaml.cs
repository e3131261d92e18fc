using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ProductListPage : ContentPage
    {
        #region Fields

        ProductListViewModel vm;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for page
        /// </summary>
        /// <param name="productListVM">ProductListViewModel object</param>
        public ProductListPage(ProductListViewModel productListVM = null)
        {
            InitializeComponent();
            // A null view model means this page is the library tab. It loads every product and
            // reloads whenever the app sends "ProductUpdated". A view model that is passed in is
            // used as it is, for serial search, with no load and no subscription.
            if (productListVM == null)
            {
                vm = new ProductListViewModel(null);
                vm.PlaceholderTxt = Core.Resources.AppResource.SearchLibraryText;
                GetProducts();
                // The page itself is the subscriber, so the subscription ends with the page.
                MessagingCenter.Subscribe<App>(this, "ProductUpdated", (sender) =>
                {
                    GetProducts();
                });
            }
            else
            {
                vm = productListVM;
                vm.PlaceholderTxt = Core.Resources.AppResource.TypeNameSerialText;
            }
            BindingContext = vm;
            vm.CloseActionSheetCommand = new Command(CloseActionSheet);
            // The list is bound straight to the view model's collection. Clearing or adding groups
            // there changes the rows shown.
            listView.ItemsSource = vm.ProductListModelCollection;
        }
        /// <summary>
        /// Gets product list
        /// </summary>
        void GetProducts()
        {
            // This runs on the main thread because it shows the spinner and clears a bound
            // collection. The old rows are cleared before the fetch so the results are not
            // appended to them.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                ActivityView.IsVisible = true;
                vm.ProductListModelCollection.Clear();
                await vm.GetProducts();
                ActivityView.IsVisible = false;
            });

        }
        #endregion

        #region Methods
        /// <summary>
        /// called when item is tapped from the list
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Item tapped event argument</param>
        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is always a ProductModel. The detail page loads the full details
            // itself when Overview is empty.
            ProductViewModel prodVM = new ProductViewModel
            {
                Product = (Models.ProductModel)e.Item                
            };
            Navigation.PushAsync(new ProductPage(prodVM));
        }

        /// <summary>
        /// Call when search text changed on page
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Changed event argument</param>
        void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text is filtered as the user types only on the product tab. On other tabs the search
            // runs when the search button is pressed.
            if (((LandingTabbedPage)Xamarin.Forms.Application.Current.MainPage).selectedTabIndex == (int)TabbedPageEnum.ProductPage)
            {
                vm.FilterProducts(e.NewTextValue);
            }

        }
        /// <summary>
        /// Called when more toolbar item clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arg</param>
        void MoreToolBarItemClicked(object sender, EventArgs e)
        {
            MainActionSheetView.IsVisible = true;
        }
        /// <summary>
        /// called when blank area clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arg</param>
        void BlankAreaTapped(object sender, EventArgs e)
        {
            CloseActionSheet();
        }
        /// <summary>
        /// Call when action sheet image clicked from reccently viewed list
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arg</param>
        void RowMenuClicked(object sender, EventArgs e)
        {
            Xamarin.Forms.ImageButton menuRowBtn = sender as Xamarin.Forms.ImageButton;
            // The row button's ClassId holds the identifier of the product it belongs to.
            vm.SetSelectedProduct(menuRowBtn.ClassId);
        }
        /// <summary>
        /// To close the product actin sheet
        /// </summary>
        void CloseActionSheet()
        {
            MainActionSheetView.IsVisible = false;
        }
        /// <summary>
        /// Called when search button clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arg</param>
        async void SearchButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // The search button only searches on tabs other than the product tab, because the
                // product tab filters as the user types.
                if (((LandingTabbedPage)Xamarin.Forms.Application.Current.MainPage).selectedTabIndex != (int)TabbedPageEnum.ProductPage)
                {
                    ActivityView.IsVisible = true;
                    List<Models.ProductModel> productList = new List<Models.ProductModel>();
                    // The search runs on a worker thread. The UI changes below happen after the
                    // await, back in the handler's context.
                    await Task.Run(async () =>
                    {
                        productList = await vm.Search();
                    });
                    if (productList != null)
                    {
                        if (productList.Count > 0)
                        {
                            // A single match opens the product straight away and carries over the
                            // serial number the user searched for.
                            if (productList.Count == 1)
                            {
                                ProductViewModel prodVM = new ProductViewModel
                                {
                                    Product = productList.FirstOrDefault()
                                };
                                // The serial number entered for the search is set on the result,
                                // so the detail page can verify that unit.
                                prodVM.Product.SerialNumber = vm.SerialNo;
                                await Navigation.PushAsync(new ProductPage(prodVM));
                            }
                            else
                            {
                                // Several matches are shown as one group with no heading,
                                // replacing the current list.
                                Models.ProductListModel productListModel = new Models.ProductListModel { Heading = "", IsHeadingVisible = false };
                                foreach (Models.ProductModel model in productList)
                                {
                                    productListModel.Add(model);
                                }
                                vm.ProductListModelCollection.Clear();
                                vm.ProductListModelCollection.Add(productListModel);
                                // The count is capped for display. For example, 9 results show "9"
                                // and 12 results show "10+".
                                vm.TotalProducts = (productList.Count > 9) ? "10+" : productList.Count.ToString();
                                listView.ItemsSource = vm.ProductListModelCollection;
                            }
                        }
                        else
                        {
                            await DisplayAlert("Error", "No result found.", "Ok");
                        }

                    }
                    ActivityView.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // If the search fails, the error is written to the console, the spinner is
                // hidden and the user is told.
                System.Console.WriteLine(" SearchButtonClicked : " + ex.Message);
                ActivityView.IsVisible = false;
                await DisplayAlert("Error", ex.Message, "Ok");
            }

        }

        void MyProfileClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MyProfilePage());
        }

        #endregion

    }
}
