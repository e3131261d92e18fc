/*
 * Lets the user pick users from the current user's group and add them to the current product.
 * OnNavigatedTo reads the ids of users already on the product, then starts InitializeAsync.
 * InitializeAsync loads the group, leaves out those ids, and fills ProductUsersCollection.
 * GetProductUserInfo then adds names and emails and keeps the loaded list as the unfiltered source
 * for searching. Tapping a row or using select-all keeps the row flags and
 * AddUsersToProduct.UserId in step. AddSelectedProductsCommand sends those ids and goes back on
 * success.
 */
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;
using Prism.Navigation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class AddProductUsersPageViewModel : BaseViewModel, IAsyncInitialization, INavigatedAware
    {
        public INavigationService Navigation { get; set; }

        private bool showProgress;
        /// <summary>
        /// Raises a change only when the value really changes. It starts true in the constructor
        /// and is cleared when loading, filtering or submitting finishes.
        /// </summary>
        public bool ShowProgress
        {
            get { return showProgress; }
            set
            {
                if (showProgress != value)
                {
                    showProgress = value;
                    RaisePropertyChanged("ShowProgress");
                }
            }
        }

        public ProductUserListModel ProductUserList { get; set; }

        private ObservableCollection<ProductUserModel> productUsersCollection;
        /// <summary>
        /// This is the list the page shows, and the one the select commands work on. The search
        /// swaps it between the unfiltered instance and a freshly built filtered collection. Both
        /// hold the same model objects, so selection flags survive a search.
        /// </summary>
        public ObservableCollection<ProductUserModel> ProductUsersCollection
        {
            get
            {
                return productUsersCollection;
            }
            set
            {
                if (productUsersCollection != value)
                {
                    productUsersCollection = value;
                    RaisePropertyChanged("ProductUsersCollection");
                }
            }
        }

        private ObservableCollection<ProductUserModel> productUsersFilteredCollection;
        /// <summary>
        /// Rebuilt on each non-empty search and then assigned to ProductUsersCollection.
        /// </summary>
        public ObservableCollection<ProductUserModel> ProductUsersFilteredCollection
        {
            get
            {
                return productUsersFilteredCollection;
            }
            set
            {
                if (productUsersFilteredCollection != value)
                {
                    productUsersFilteredCollection = value;
                    RaisePropertyChanged("ProductUsersFilteredCollection");
                }
            }
        }

        private ObservableCollection<ProductUserModel> productUsersUnFilteredCollection;
        /// <summary>
        /// Stays null until GetProductUserInfo runs. Until then FilterProductUsers does nothing.
        /// </summary>
        public ObservableCollection<ProductUserModel> ProductUsersUnFilteredCollection
        {
            get
            {
                return productUsersUnFilteredCollection;
            }
            set
            {
                if (productUsersUnFilteredCollection != value)
                {
                    productUsersUnFilteredCollection = value;
                    RaisePropertyChanged("ProductUsersUnFilteredCollection");
                }
            }
        }

        public ICommand FilterProductUsersCommand
        {
            // Each read of the property returns a new Command around FilterProductUsers.
            get { return new Command(FilterProductUsers); }
        }

        private string searchBarText;
        public string SearchBarText
        {
            get { return searchBarText; }
            set
            {
                if (searchBarText != value)
                {
                    searchBarText = value;
                    RaisePropertyChanged("SearchBarText");
                }
            }
        }

        public int SortAscDsc { get; set; }

        /// <summary>
        /// These image names double as the select-all state. SelectAllCommand decides by comparing
        /// SelectAllUsersButtonSource against them.
        /// </summary>
        public string SelectedCheckBoxImage { get; set; }
        public string UnSelectedCheckBoxImage { get; set; }

        private string selectAllUsersButtonSource;
        public string SelectAllUsersButtonSource
        {
            get { return selectAllUsersButtonSource; }
            set
            {
                if (selectAllUsersButtonSource != value)
                {
                    selectAllUsersButtonSource = value;
                    RaisePropertyChanged("SelectAllUsersButtonSource");
                }
            }
        }

        private ProductUserModel selectedProductUser;
        /// <summary>
        /// The setter has no equality check, so setting the same user again still runs the toggle.
        /// </summary>
        public ProductUserModel SelectedProductUser
        {
            get { return selectedProductUser; }
            set
            {
                selectedProductUser = value;
                RaisePropertyChanged("SelectedProductUser");
                if (selectedProductUser != null)
                {
                    // Each tap is routed through the toggle command, and the value is then cleared
                    // and raised again so the same row can be tapped again.
                    SelectUserCommand.Execute(selectedProductUser);
                    selectedProductUser = null;
                    RaisePropertyChanged("SelectedProductUser");
                }
            }
        }

        /// <summary>
        /// The UserId list is created here so the select commands can add to it and remove from it
        /// without null checks.
        /// </summary>
        public AddProductUsersPageViewModel(INavigationService navigationService)
        {
            ShowProgress = true;
            SortAscDsc = 1;
            Navigation = navigationService;
            SelectedCheckBoxImage = "RememberMeSelected";
            UnSelectedCheckBoxImage = "RememberMeUnselected";
            SelectAllUsersButtonSource = UnSelectedCheckBoxImage;
            AddUsersToProduct = new AddRemoveProdUsers();
            AddUsersToProduct.UserId = new List<string>();
        }

        /// <summary>
        /// Case-insensitive substring match on id or name. For example, the search "ab" matches the
        /// id "xABc". An empty or whitespace search shows the full loaded list again.
        /// </summary>
        private void FilterProductUsers(object obj)
        {
            if (ProductUsersUnFilteredCollection != null && ProductUsersUnFilteredCollection.Count > 0)
            {
                ShowProgress = true;
                if (string.IsNullOrWhiteSpace(SearchBarText))
                {
                    ProductUsersCollection = ProductUsersUnFilteredCollection;
                }
                else
                {
                    // Users without a name are matched on id only. Names come only from the lookup
                    // in GetProductUserInfo.
                    ProductUsersFilteredCollection = new ObservableCollection<ProductUserModel>(ProductUsersUnFilteredCollection.Where(x => x.UserId.ToLower().Contains(SearchBarText.ToLower()) || (x.UserName != null && x.UserName.ToLower().Contains(SearchBarText.ToLower()))));
                    ProductUsersCollection = ProductUsersFilteredCollection;
                }
                ShowProgress = false;
            }
        }

        public ICommand SelectAllCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (ProductUsersCollection == null)
                    {
                        return;
                    }
                    // Flips the image first, and the new image then picks whether all shown rows
                    // are selected or cleared.
                    SelectAllUsersButtonSource = SelectAllUsersButtonSource.Equals(UnSelectedCheckBoxImage) ? SelectedCheckBoxImage : UnSelectedCheckBoxImage;
                    if (SelectAllUsersButtonSource.Equals(SelectedCheckBoxImage))
                    {
                        // The flags are set on the shared model objects, so the unfiltered list
                        // sees them too.
                        ProductUsersCollection.ToList().ForEach(x => { x.IsSelectedToAddInProduct = true; });
                        if (AddUsersToProduct.UserId.Count > 0)
                        {
                            // Removes the ids of the shown rows first, so the AddRange below adds
                            // no duplicates. For example, a selection of [a,b] with rows [b,c]
                            // shown becomes [a], then [a,b,c].
                            AddUsersToProduct.UserId.RemoveAll(id => ProductUsersCollection.Any(x => x.UserId == id));
                        }
                        // Only the rows currently shown are selected; ids picked earlier that are
                        // hidden by a search are kept.
                        AddUsersToProduct.UserId.AddRange(ProductUsersCollection.Select(x => x.UserId));
                    }
                    else
                    {
                        // Deselecting clears the ids of the rows shown; ids picked earlier that are
                        // hidden by a search are kept.
                        ProductUsersCollection.ToList().ForEach(x => { x.IsSelectedToAddInProduct = false; });
                        if (AddUsersToProduct.UserId.Count > 0)
                        {
                            AddUsersToProduct.UserId.RemoveAll(id => ProductUsersCollection.Any(x => x.UserId == id));
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Holds the task started by OnNavigatedTo, so the loading can be awaited from outside.
        /// </summary>
        public Task Initialization { get; private set; }
        /// <summary>
        /// Comes from the "existingProductUsers" navigation parameter. These users are left out of
        /// the list.
        /// </summary>
        public List<string> ExistingUsers { get; set; }
        private async Task InitializeAsync()
        {
            ShowProgress = true;

            var groupUser = await WebService.GetGroupInfo(App.CurrentUser.EpicId);
            // If the group has no users, ProductUsersCollection stays null. The search and
            // select-all commands then do nothing.
            if (groupUser.UserList != null && groupUser.UserList.Users != null && groupUser.UserList.Users.Count > 0)
            {
                ProductUsersCollection = new ObservableCollection<ProductUserModel>();
                foreach (var item in groupUser.UserList.Users)
                {
                    // Exclusion uses List.Contains, so ids must match exactly, including case.
                    if (ExistingUsers != null && ExistingUsers.Count > 0)
                    {
                        if (!ExistingUsers.Contains(item.UserId))
                        {
                            ProductUsersCollection.Add(new ProductUserModel { UserId = item.UserId, UserTypeName = item.UserType });
                        }
                    }
                    else
                    {
                        ProductUsersCollection.Add(new ProductUserModel { UserId = item.UserId, UserTypeName = item.UserType });
                    }
                }
                // Every group id is looked up, including excluded ones. Excluded ids find no row
                // and are skipped below.
                await GetProductUserInfo(groupUser.UserList.Users.Select(x => x.UserId).ToList());
            }
            else
            {
                ShowProgress = false;
            }
        }

        public AddRemoveProdUsers AddUsersToProduct { get; set; }
        /// <summary>
        /// Fills in name and email by matching each returned user's DallatiaEpicIdentifier to a row
        /// id, ignoring case. Users missing from the "Success" entry keep a null name, which the
        /// search allows for.
        /// </summary>
        public async Task GetProductUserInfo(List<string> userList)
        {
            try
            {
                var multiUser = await WebService.MultiUserLookUp(userList);
                if (multiUser.ContainsKey("Success"))
                {
                    foreach (MultiUserModel user in (IList)multiUser["Success"])
                    {
                        // Only the first matching row is updated, because FirstOrDefault and
                        // IndexOf stop at the first hit.
                        if (ProductUsersCollection.Any(x => x.UserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase)))
                        {
                            var item = ProductUsersCollection.FirstOrDefault(x => x.UserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase));
                            var idx = ProductUsersCollection.IndexOf(item);
                            ProductUsersCollection[idx].UserName = user.Cn;
                            ProductUsersCollection[idx].UserEmail = user.Mail;
                        }
                    }
                }
                // The unfiltered list is the same instance as the loaded list, not a copy. It is
                // set here, and also on an exception.
                ProductUsersUnFilteredCollection = ProductUsersCollection;
                ShowProgress = false;
            }
            catch (Exception ex)
            {
                // On failure the rows keep their ids and types but get no names. The page still
                // becomes searchable.
                Console.WriteLine(" In GetProductUserInfo Method  :  " + ex.Message);
                ProductUsersUnFilteredCollection = ProductUsersCollection;
                ShowProgress = false;
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // The value must be a List<string>. Any other type gives null through "as", and then
            // nobody is excluded.
            if (parameters != null && parameters.ContainsKey("existingProductUsers"))
            {
                ExistingUsers = parameters["existingProductUsers"] as List<string>;
            }
            // Loading starts once the parameters have arrived, so the current users are left out.
            Initialization = InitializeAsync();
        }

        public ICommand SelectUserCommand
        {
            get
            {
                // The row is found ignoring case, but the id list is matched exactly. The id is
                // added only if it is absent, and removed (its first copy) only if it is present.
                return new Command(async param =>
                {
                    var selectedUser = (ProductUserModel)param;
                    if (ProductUsersCollection.Any(x => x.UserId.Equals(selectedUser.UserId, StringComparison.OrdinalIgnoreCase)))
                    {
                        var user = ProductUsersCollection.FirstOrDefault(x => x.UserId.Equals(selectedUser.UserId, StringComparison.OrdinalIgnoreCase));
                        var idx = ProductUsersCollection.IndexOf(user);
                        ProductUsersCollection[idx].IsSelectedToAddInProduct = !ProductUsersCollection[idx].IsSelectedToAddInProduct;
                        if (ProductUsersCollection[idx].IsSelectedToAddInProduct)
                        {
                            // For a List<string>, FirstOrDefault returns null when there is no
                            // match, which is how absence is tested.
                            if (AddUsersToProduct.UserId.FirstOrDefault(x => x == ProductUsersCollection[idx].UserId) == null)
                            {
                                AddUsersToProduct.UserId.Add(ProductUsersCollection[idx].UserId);
                            }
                        }
                        else
                        {
                            if (AddUsersToProduct.UserId.FirstOrDefault(x => x == ProductUsersCollection[idx].UserId) != null)
                            {
                                AddUsersToProduct.UserId.Remove(ProductUsersCollection[idx].UserId);
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Sends the selected ids together with the serial number of App.BoMComponent. An empty
        /// selection shows ProductUserAddErrorText and sends nothing.
        /// </summary>
        public ICommand AddSelectedProductsCommand
        {
            get
            {
                return new Command(async param =>
                {
                    EAMDialogService ds = new EAMDialogService();
                    Alert ale = null;
                    if (AddUsersToProduct.UserId.Count > 0)
                    {
                        ShowProgress = true;
                        AddRemoveProdUsersRequestModel addUser = new AddRemoveProdUsersRequestModel
                        {
                            SerialNumber = App.BoMComponent.SerialNumber,
                            Users = AddUsersToProduct,
                        };
                        // A null response and any response code other than "ERRCD00" both show the
                        // standard error, and the page stays open.
                        var added = await ManagedWebService.AddDeleteManageAccessProductUsers(addUser, 1);
                        if (added != null)
                        {
                            // The code is compared ignoring case.
                            if (added.ResponseCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                            {
                                ale = new Alert
                                {
                                    PopUpHeader = AppResource.SuccessText,
                                    Title = AppResource.SuccessText,
                                    PrimaryText = AppResource.ProductUserAddSuccessText,
                                    OKText = AppResource.OKText,
                                };
                                await ds.ShowAlertAsync(ale);
                                var navigationParameters = new NavigationParameters();
                                // Sends LoadPage = true back to the page being returned to.
                                navigationParameters.Add("LoadPage", true);
                                await Navigation.GoBackAsync(navigationParameters);
                            }
                            else
                            {
                                ale = new Alert
                                {
                                    PopUpHeader = AppResource.ErrorText,
                                    Title = AppResource.ErrorText,
                                    PrimaryText = AppResource.StandardError,
                                    OKText = AppResource.OKText,
                                };
                                await ds.ShowAlertAsync(ale);
                            }
                        }
                        else
                        {
                            ale = new Alert
                            {
                                PopUpHeader = AppResource.ErrorText,
                                Title = AppResource.ErrorText,
                                PrimaryText = AppResource.StandardError,
                                OKText = AppResource.OKText,
                            };
                            await ds.ShowAlertAsync(ale);
                        }
                    }
                    else
                    {
                        ale = new Alert
                        {
                            PopUpHeader = AppResource.ErrorText,
                            Title = AppResource.ErrorText,
                            PrimaryText = AppResource.ProductUserAddErrorText,
                            OKText = AppResource.OKText,
                        };
                        await ds.ShowAlertAsync(ale);
                    }
                    // Runs at the end of every branch that completes without an exception.
                    ShowProgress = false;
                });
            }
        }
    }
}
