/*
 * Builds the product list a view binds to, grouped by how many days ago each product was added,
 * and lets the user filter, sort, delete and search. GetProducts loads products from the web
 * service and mirrors them into the local database, or reads the database when the service returns
 * an error. It then groups them into week buckets and keeps a snapshot in TemporaryCollection.
 * FilterProducts rebuilds the visible groups from that snapshot, and SortProducts regroups
 * whatever is currently visible. Both end by running CloseActionSheetCommand, so it must be
 * assigned first. Search turns a 16 or 17 character serial number into a catalog number before
 * calling the search service.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ProductListViewModel : BaseViewModel
    {
        private string totalProducts;
        private ProductModel selectedProduct;
        // Close Action Sheet 
        public ICommand CloseActionSheetCommand;
        private string authCode;

        /// <summary>
        /// Groups the view shows; each ProductListModel is a list of products with its own heading.
        /// </summary>
        public ObservableCollection<ProductListModel> ProductListModelCollection { get; set; }
        /// <summary>
        /// Snapshot of the groups as loaded. It holds references to the same group objects, and
        /// FilterProducts restores or searches from it. Later sorting builds new groups, so the
        /// snapshot stays unchanged.
        /// </summary>
        private ObservableCollection<ProductListModel> TemporaryCollection { get; set; }

        /// <summary>
        /// Count text for the view. Any count above 9 is shown as "10+", so 12 products give "10+"
        /// and 9 give "9".
        /// </summary>
        public string TotalProducts
        {
            get
            {
                return totalProducts;
            }
            set
            {
                if (totalProducts != value)
                {
                    totalProducts = value;
                    RaisePropertyChanged("TotalProducts");
                }
            }
        }

        private string failMessage;
        public string FailMessage
        {
            get
            {
                return failMessage;
            }
            set
            {
                if (failMessage != value)
                {
                    failMessage = value;
                    RaisePropertyChanged("FailMessage");
                }
            }
        }
       
        public ProductModel SelectedProduct
        {
            get 
            {
                return selectedProduct;  
            }
            set 
            {
                if (selectedProduct != value)
                {
                    selectedProduct = value;
                    RaisePropertyChanged("SelectedProduct");
                }
            }
        }

        private string searchBarText;

        /// <summary>
        /// A new Command is made on each read. Its parameter is the sort criteria: "Date" regroups
        /// by age, and any other value sorts by catalog number.
        /// </summary>
        public ICommand SortCommand
        {
            get { return new Command<string>(SortProducts);}
        }


        public ICommand DeleteCommand
        {
            get { return new Command(DeleteProduct); }
        }
        
        public string SearchBarText
        {
            get
            {
                return searchBarText;
            }
            set
            {
                if (searchBarText != value)
                {
                    searchBarText = value;
                    RaisePropertyChanged("SearchBarText");
                }
            }
        }

        public string PlaceholderTxt { get; set; }

        /// <summary>
        /// Last criteria used, so that FilterProducts can apply the same sort again after
        /// rebuilding the list.
        /// </summary>
        private string SortCriteria = "Date";
        public List<ProductModel> favouriteProductsList;
        /// <summary>
        /// Holds the serial number the user entered when Search resolves it to a catalog number.
        /// </summary>
        public string SerialNo = "";
        /// <summary>
        /// Puts every given product into one group with a hidden heading. Without a list, the
        /// collection starts empty and TemporaryCollection stays null until GetProducts runs.
        /// </summary>
        public ProductListViewModel(List<ProductModel> productList = null)
        {
            ProductListModelCollection = new ObservableCollection<ProductListModel>();
            if (productList != null)
            {
                ProductListModel model = new ProductListModel
                {
                    Heading = "",
                    IsHeadingVisible = false
                };
               
                foreach (ProductModel product in productList)
                {
                    model.Add(product);
                }
                ProductListModelCollection.Add(model);
                TemporaryCollection = new ObservableCollection<ProductListModel>(ProductListModelCollection);
                TotalProducts = productList.Count > 9 ? "10+" : productList.Count.ToString();
            }
        }

        public async Task GetProducts()
        {
            try
            {
                var ResponseDict = await WebService.QueryLibraryData();
                favouriteProductsList = new List<ProductModel>();
                if (!ResponseDict.ContainsKey("errorMessage"))
                {
                    App.Database.GetAllProducts();
                    // The database is cleared before the fresh list is saved, so after a good
                    // response it holds only what the service returned.
                    await App.Database.DeleteAllProducts();
                    if (ResponseDict.ContainsKey("products"))
                    {
                        // Each product is a dictionary of strings. A missing key throws, and the
                        // catch below ends the load with the products saved so far.
                        var products = JsonConvert.DeserializeObject<Dictionary<string, string>[]>(ResponseDict["products"].ToString());
                        foreach (var product in products)
                        {
                            ProductModel singleProduct = new ProductModel
                            {
                                SerialNumber = product["serialNumber"],
                                catalogNumber = product["catalogNumber"],
                                libraryProductId = product["libraryProductId"],
                                productImage = product["productImage"],
                            };
                            // Only the exact value "Y" counts as authorised; anything else,
                            // including "y", is false.
                            if (product["localAuthStatus"] == "Y")
                            {
                                singleProduct.localAuthStatus = true;
                            }
                            else
                            {
                                singleProduct.localAuthStatus = false;
                            }
                            favouriteProductsList.Add(singleProduct);
                            await App.Database.SaveProduct(singleProduct);
                        }
                    }

                }
                else
                {
                    // When the service reports an error, the cached products from the last good
                    // load are shown instead.
                    favouriteProductsList = App.Database.GetAllProducts();
                }

                GroupProducts(favouriteProductsList);
                // Taken after grouping so that clearing a filter shows the week groups again.
                TemporaryCollection = new ObservableCollection<ProductListModel>(ProductListModelCollection);
                TotalProducts = favouriteProductsList.Count > 9 ? "10+" : favouriteProductsList.Count.ToString();
            }
            catch (Exception e)
            {
                // Failures are only logged, and the view keeps whatever the collection and count
                // held before.
                System.Console.WriteLine(" GetProducts " + e.Message);
            }
        }

        /// <summary>
        /// Buckets by whole days elapsed (TimeSpan.Days truncates): 0 to 6 days go to this week, 7
        /// to 13 to last week, and 14 or more to older. For example, a product added 10 days and 5
        /// hours ago has Days 10 and lands in last week. A future date gives negative days, which
        /// count as this week. The groups are appended in that order, after any groups already in
        /// the collection.
        /// </summary>
        private void GroupProducts(List<ProductModel> productList)
        {
            ProductListModel thisWeekModel = new ProductListModel
            {
                Heading = AppResource.ThisWeekText,
                IsHeadingVisible = true,
            };
            ProductListModel lastWeekModel = new ProductListModel
            {
                Heading = AppResource.LastWeekText,
                IsHeadingVisible = true,
            };
            ProductListModel last2WeekModel = new ProductListModel
            {
                Heading = AppResource.More2WeeksText,
                IsHeadingVisible = true,
            };

            foreach (var product in productList)
            {
                var getDateDifference = DateTime.Now.Subtract(product.dateTime);
                if (getDateDifference.Days < 7)
                {
                    thisWeekModel.Add(product);
                }
                else if (getDateDifference.Days < 14) // this actually means 1 week.
                {
                    lastWeekModel.Add(product);
                }
                else // this actually is > 2 weeks scenario.
                {
                    last2WeekModel.Add(product);
                }
            }
            AddListToCollection(thisWeekModel);
            AddListToCollection(lastWeekModel);
            AddListToCollection(last2WeekModel);
        }

        /// <summary>
        /// Empty buckets are skipped so that no heading appears without items under it.
        /// </summary>
        private void AddListToCollection(ProductListModel model)
        {
            if (model.Count > 0)
            {
                ProductListModelCollection.Add(model);
            }
        }

        /// <summary>
        /// An empty or null filter restores every snapshot group and recounts. Otherwise every
        /// match goes into one new group. A product matches if its catalog number or serial number
        /// contains the filter, ignoring case; for example, "ab" matches catalog "XAB1".
        /// </summary>
        public void FilterProducts(string filterString)
        {
            ProductListModelCollection.Clear();
            if (string.IsNullOrEmpty(filterString))
            {
                int totalCount = 0;
                foreach (ProductListModel model in TemporaryCollection)
                {
                    ProductListModelCollection.Add(model);
                    totalCount += model.Count;
                }
                TotalProducts = totalCount > 9 ? "10+" : totalCount.ToString();
            }
            else
            {
                ProductListModel model = new ProductListModel();
                foreach (ProductListModel pModel in TemporaryCollection)
                {
                    foreach (ProductModel product in pModel)
                    {
                        if (product.catalogNumber.ToLower().Contains(filterString.ToLower()) || (!string.IsNullOrEmpty(product.SerialNumber) && product.SerialNumber.ToLower().Contains(filterString.ToLower())))
                        {
                            model.Add(product);
                        }
                    }
                }
                ProductListModelCollection.Add(model);
                TotalProducts = model.Count > 9 ? "10+" : model.Count.ToString();

            }
            // The stored sort runs last, so with "Date" the filtered matches are split into week
            // groups again.
            SortProducts(SortCriteria);
        }

        /// <summary>
        /// Flattens all visible groups into one list and then rebuilds the collection. "Date" sorts
        /// by ascending time (oldest first), so each week group keeps that order. Other criteria
        /// give a single group in ordinal catalog order, where uppercase sorts before lowercase
        /// ("Z1" before "a1").
        /// </summary>
        private void SortProducts(string sortCriteria)
        {
            SortCriteria = sortCriteria;
            ProductListModel model = new ProductListModel();
            foreach (ProductListModel pModel in ProductListModelCollection)
            {
                foreach (ProductModel product in pModel)
                {
                    model.Add(product);
                }
            }

            ProductListModelCollection.Clear();

            if (sortCriteria == "Date")
            {
                model.Sort((first, second) => first.dateTime.CompareTo(second.dateTime));
                GroupProducts(model);
            }
            else
            {
                model.Sort((first, second) => string.Compare(first.catalogNumber, second.catalogNumber, StringComparison.Ordinal));
                ProductListModelCollection.Add(model);
            }

            // Throws a NullReferenceException if the view has not assigned this command.
            CloseActionSheetCommand.Execute(null);
        }

        /// <summary>
        /// Looks only in the visible, possibly filtered, groups. It selects the first match and
        /// returns its catalog number. If nothing matches, it returns null and leaves
        /// SelectedProduct null.
        /// </summary>
        public string SetSelectedProduct(string libraryProductId)
        {
            SelectedProduct = null;
            foreach (ProductListModel pModel in ProductListModelCollection)
            {
                foreach (ProductModel product in pModel)
                {
                    if (product.libraryProductId == libraryProductId)
                    {
                        SelectedProduct = product;
                        return SelectedProduct.catalogNumber;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// SelectedProduct must already be set, for example through SetSelectedProduct, or the
        /// first line throws.
        /// </summary>
        private async void DeleteProduct()
        {
            SelectedProduct.userAction = "delete";
            var ResponseDict =  await WebService.UpdateEpasLibraryData(SelectedProduct);
            // "ERRCD00" under the lowercase key is treated as success, and the visible list is
            // emptied.
            if (ResponseDict.ContainsKey("errormessage") && ResponseDict["errormessage"].ToString() == "ERRCD00")
            {
                ProductListModelCollection.Clear();
            }
            else if(ResponseDict.ContainsKey("errormessage") && ResponseDict["errormessage"].ToString().Contains("internet"))
            {
                // Only service messages that mention "internet" reach the user as an alert.
                CommonHelperUtility.ShowAlertAsync(new Alert { Type = "Error", PrimaryText = ResponseDict["errormessage"].ToString() });
            }
            else
            {
                // This sets the local response dictionary only (replacing any "errorMessage" the
                // service sent) and is not shown to the user.
                ResponseDict["errorMessage"] = AppResource.ProdAddLibErrorText;
            }
            // Runs on every path so that the action sheet closes whatever the result.
            CloseActionSheetCommand.Execute(null);
        }

        public async Task<List<ProductModel>> Search()
        {
            // MainPage must be a LandingTabbedPage; this cast is outside the try, so any other
            // page makes it throw to the caller.
            var tabIndex = ((LandingTabbedPage)Xamarin.Forms.Application.Current.MainPage).selectedTabIndex;
            try
            {
                // A null search text throws here, and the catch shows the generic error alert.
                var searchTerm = SearchBarText.ToUpper();
                // Only a term of 16 or 17 characters is first checked as a serial number; any
                // other length is searched as typed.
                if (searchTerm.Length == 16 || searchTerm.Length == 17)
                {
                    var serialModel = new ValidationModel
                    {
                        serialNumber = searchTerm
                    };
                    var validateResp = await WebService.ValidateSerial(serialModel);
                    if (!string.IsNullOrEmpty(validateResp.ErrorCode) && validateResp.ErrorCode == "ERRCD00")
                    {
                        var url = validateResp.URL;
                        if (url.Contains("skuPage"))
                        {
                            // For a URL ending in "skuPage.1234-AB.html", the text after
                            // "skuPage." is "1234-AB.html", and its part before the first "."
                            // gives the catalog number "1234-AB".
                            var urlSplit = url.Split(new[] { "skuPage." }, StringSplitOptions.None);
                            var catNo = urlSplit.Last().Split(new[] { "." }, StringSplitOptions.None).FirstOrDefault();
                            SerialNo = searchTerm;
                            searchTerm = catNo;
                        }
                    }
                }

                var searchModel = new SearchModel
                {
                    searchTerms = searchTerm
                };
                var ResponseDict = await WebService.Search(searchModel);
                if (ResponseDict.ContainsKey("searchResults"))
                {
                    // A response carrying "searchResults" is handed to the parser, and no alert is
                    // shown.
                    return SearchResultParser.ParseSearchResult(ResponseDict);
                }

                // Without results the response must carry "errorMessage"; if it does not, the
                // lookup throws and the generic error alert is shown.
                CommonHelperUtility.ShowAlertAsync(new Alert
                {
                    Type = "Error",
                    PrimaryText = ResponseDict["errorMessage"].ToString(),
                });
                return null;
            }
            catch (Exception ex)
            {
                // Any failure, whether in validation, search or parsing, ends with the generic
                // alert and a null result.
                Console.WriteLine(" Search : " + ex.Message);
                CommonHelperUtility.ShowAlertAsync(new Alert
                {
                    Type = "Error",
                    Title = AppResource.ProdSearchText,
                    PrimaryText = AppResource.ErrorOccuredText,
                });
                return null;
            }
        }
    }
}
