/*
 * Backs a page that lists the users with access to the product in App.BoMComponent, and lets the
 * user search, sort, add, remove or make one of them admin. InitializeAsync fetches the access
 * list by serial number into ProductUsersCollection. GetProductUserInfo then fills in names and
 * emails from a multi-user lookup and points ProductUsersUnFilteredCollection at that same
 * collection, which searching and sorting later draw from or replace. Row actions run in a fixed
 * order: a tap sets SelectedItem and opens the row menu, ModifyUserPrivilagesCommand records
 * CurrentActionContext and fills the confirmation texts, and RowActionCommand reads both, calls
 * the service and patches the list in place on success.
 */
using Dallatia.Mobile.EAM.Core.Interfaces;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static Dallatia.Mobile.EAM.Core.Common.Enums;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// Implements IAsyncInitialization through the Initialization task, and INavigatedAware so that
    /// a true LoadPage parameter on arrival reloads the list.
    /// </summary>
    public class ProductUsersPageViewModel : BaseViewModel, IAsyncInitialization, INavigatedAware
    {
        #region Public Properties
        public ProductUserListModel ProductUserList { get; set; }
        private ObservableCollection<ProductUserModel> productUsersFilteredCollection;
        /// <summary>
        /// Result of the last non-empty search, built as a new collection from the unfiltered list
        /// each time FilterProductUsers runs with text.
        /// </summary>
        public ObservableCollection<ProductUserModel> ProductUsersFilteredCollection
        {
            get { return productUsersFilteredCollection; }
            set
            {
                if (productUsersFilteredCollection != value)
                {
                    productUsersFilteredCollection = value;
                    RaisePropertyChanged(nameof(ProductUsersFilteredCollection));
                }
            }
        }
        private ObservableCollection<ProductUserModel> productUsersUnFilteredCollection;
        /// <summary>
        /// Full list as loaded, set once GetProductUserInfo has finished, either on success or in
        /// its catch. Until then it is null and FilterProductUsers does nothing. After loading it
        /// is the same instance as ProductUsersCollection, until a search or sort assigns a new
        /// collection to the latter.
        /// </summary>
        public ObservableCollection<ProductUserModel> ProductUsersUnFilteredCollection
        {
            get { return productUsersUnFilteredCollection; }
            set
            {
                if (productUsersUnFilteredCollection != value)
                {
                    productUsersUnFilteredCollection = value;
                    RaisePropertyChanged(nameof(ProductUsersUnFilteredCollection));
                }
            }
        }


        private ObservableCollection<ProductUserModel> productUsersCollection;
        /// <summary>
        /// The list that the commands act on. Filtering, clearing the search and sorting each
        /// assign another collection here instead of editing it, so the setter raises a change
        /// notification.
        /// </summary>
        public ObservableCollection<ProductUserModel> ProductUsersCollection
        {
            get { return productUsersCollection; }
            set
            {
                if (productUsersCollection != value)
                {
                    productUsersCollection = value;
                    RaisePropertyChanged(nameof(ProductUsersCollection));
                }
            }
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
                    RaisePropertyChanged(nameof(SearchBarText));
                }
            }
        }

        /// <summary>
        /// Each read of these expression-bodied command properties builds a new Command; the
        /// handlers keep no state of their own, only the view model's properties.
        /// </summary>
        public ICommand FilterProductUsersCommand => new Command<object>(FilterProductUsers);

        public ICommand ItemTappedCommand => new Command<object>(ItemClicked);
        public INavigationService Navigation { get; set; }

        private bool showProgress;

        public bool ShowProgress
        {
            get { return showProgress; }
            set {
                if (showProgress != value)
                {
                    showProgress = value;
                    RaisePropertyChanged(nameof(ShowProgress));
                }
            }
        }

        private bool showActionMenu;
        public bool ShowActionMenu
        {
            get { return showActionMenu; }
            set
            {
                if (showActionMenu != value)
                {
                    showActionMenu = value;
                    RaisePropertyChanged(nameof(ShowActionMenu));
                }
            }
        }
        private bool showRowMenu;
        public bool ShowRowMenu
        {
            get { return showRowMenu; }
            set
            {
                if (showRowMenu != value)
                {
                    showRowMenu = value;
                    RaisePropertyChanged(nameof(ShowRowMenu));
                }
            }
        }
        private bool showConfirmationPopUp;
        public bool ShowConfirmationPopUp
        {
            get { return showConfirmationPopUp; }
            set
            {
                if (showConfirmationPopUp != value)
                {
                    showConfirmationPopUp = value;
                    RaisePropertyChanged(nameof(ShowConfirmationPopUp));
                }
            }
        }

        private string confirmationPopUpHeader;

        public string ConfirmationPopUpHeader
        {
            get { return confirmationPopUpHeader; }
            set
            {
                if (confirmationPopUpHeader != value)
                {
                    confirmationPopUpHeader = value;
                    RaisePropertyChanged(nameof(ConfirmationPopUpHeader));
                }
            }
        }
        private string confirmationImageSource;

        public string ConfirmationImageSource
        {
            get { return confirmationImageSource; }
            set
            {
                if (confirmationImageSource != value)
                {
                    confirmationImageSource = value;
                    RaisePropertyChanged(nameof(ConfirmationImageSource));
                }
            }
        }
        private string primaryText;

        public string PrimaryText
        {
            get { return primaryText; }
            set
            {
                if (primaryText != value)
                {
                    primaryText = value;
                    RaisePropertyChanged(nameof(PrimaryText));
                }
            }
        }
        private string secondaryText;

        public string SecondaryText
        {
            get { return secondaryText; }
            set
            {
                if (secondaryText != value)
                {
                    secondaryText = value;
                    RaisePropertyChanged(nameof(SecondaryText));
                }
            }
        }

        /// <summary>
        /// Holds "Change" or "Delete" as set by ModifyUserPrivilagesCommand; RowActionCommand reads
        /// it to pick both the alert and the service call.
        /// </summary>
        public string CurrentActionContext { get; set; }


        private ProductUserModel selectedItem;

        public ProductUserModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;

                    RaisePropertyChanged(nameof(SelectedItem));

                    // Only a change to a different non-null item runs ItemTappedCommand. Selecting
                    // the same item again or setting null does not open the row menu.
                    if (selectedItem != null)
                    { ItemTappedCommand.Execute(selectedItem); }

                }
            }
        }

        /// <summary>
        /// 1 until the first sort; after that 0 means the last sort was ascending and 1 descending.
        /// </summary>
        public int SortAscDsc { get; set; }

        #endregion

        #region Constructor
        public ProductUsersPageViewModel(INavigationService navigationService)
        {
            // SortAscDsc starts at 1 so the first sort toggles to 0 and orders ascending.
            // ShowProgress is raised before loading, and the load task is kept in Initialization
            // instead of being awaited, since a constructor cannot await.
            SortAscDsc = 1;
            ShowProgress = true;
            Navigation = navigationService;
            Initialization = InitializeAsync();
        }

        #endregion

        #region PUBLIC COMMANDS

        /// <summary>
        /// Navigate to profile page
        /// </summary>
        public ICommand MyProfileCommand => new Command(async () =>
        {
            await Navigation.NavigateAsync("MyProfilePage");
        });


        public ICommand ShowOverflowMenuCommand => new Command(() =>
        {
            
        });

        private void FilterProductUsers(object obj)
        {
            // The filter runs whenever the unfiltered list has items, so a search with no hits
            // does not stop the next search text from being applied.
            if (ProductUsersUnFilteredCollection != null && ProductUsersUnFilteredCollection.Count > 0)
            {
                ShowProgress = true;
                if (string.IsNullOrWhiteSpace(SearchBarText))
                {
                    // An empty or whitespace search restores the full list in load order, dropping
                    // any sort that had been applied to a filtered view.
                    ProductUsersCollection = ProductUsersUnFilteredCollection;
                    
                }
                else
                {
                    // The match is a case-insensitive substring on either UserId or UserName. Users
                    // without a name, when GetProductUserInfo found none, are matched on id only.
                    ProductUsersFilteredCollection = new ObservableCollection<ProductUserModel>(ProductUsersUnFilteredCollection.Where(x => x.UserId.ToLower().Contains(SearchBarText.ToLower()) || (x.UserName != null && x.UserName.ToLower().Contains(SearchBarText.ToLower()))));
                    // Example: with user IDs AB12 and CD34, the text "B1" lowercases to "b1" and
                    // matches only "ab12". ProductUsersCollection becomes a one-item list while
                    // the unfiltered list keeps both.
                    ProductUsersCollection = ProductUsersFilteredCollection;
                    
                }

                ShowProgress = false;
            }
        }

        /// <summary>
        /// Reached through ItemTappedCommand from the SelectedItem setter; the argument is ignored
        /// and only the row menu is opened.
        /// </summary>
        private void ItemClicked(object obj)
        {
            ShowRowMenu = true;
        }

        public ICommand HideActionMenuCommand => new Command(() =>
        {
            // Closes all three overlays together; RowActionCommand runs this once the user accepts
            // its alert, before the service call.
            ShowActionMenu = false;
            ShowRowMenu = false;
            ShowConfirmationPopUp = false;
        });

        public ICommand ShowActionMenuCommand => new Command(() =>
        {
            ShowActionMenu = true;
        });

        public ICommand AddProductUserCommand => new Command(async () =>
        {
            ShowActionMenu = false;
            if (ProductUsersCollection != null)
            {
                NavigationParameters paramList = new NavigationParameters();
                // The IDs of people already on the product go to AddProductUsersPage so it can
                // leave them out. The full unfiltered list is used when present, so a search does
                // not narrow what is passed.
                paramList.Add("existingProductUsers", (ProductUsersUnFilteredCollection ?? ProductUsersCollection).Select(x=>x.UserId).ToList());
                await Navigation.NavigateAsync("AddProductUsersPage",paramList);
            }
            else
            {
                // Without a loaded list the add page opens with no parameters, so it receives no
                // IDs to leave out.
                await Navigation.NavigateAsync("AddProductUsersPage");
            }
        });

        public ICommand SortByNameCommand => new Command(() =>
        {
            ShowActionMenu = false;
            // Sorting needs at least two rows; with zero or one, the direction flag is not
            // toggled. It sorts whatever ProductUsersCollection holds, so a filtered view is
            // sorted on its own and the unfiltered list keeps its order.
            if (ProductUsersCollection != null && ProductUsersCollection.Count > 1)
            {
                if(SortAscDsc == 1)
                SortAscDsc = 0;
                else
                    SortAscDsc = 1;



                // Example: starting from SortAscDsc 1, the first tap sets 0 and orders by UserName
                // ascending, and the second sets 1 and orders descending. With the default string
                // comparer, users whose UserName is null come first in ascending order and last in
                // descending order.
                if (SortAscDsc == 0)
                {
                    ProductUsersCollection = new ObservableCollection<ProductUserModel>(ProductUsersCollection.OrderBy(x => x.UserName));
                }
                else
                {
                    ProductUsersCollection = new ObservableCollection<ProductUserModel>(ProductUsersCollection.OrderByDescending(x => x.UserName));                    
                }
                
                
            }
        });

        #endregion

        #region Methods

        #region Interface Implementation
        public Task Initialization { get; private set; }

        private async Task InitializeAsync()
        {
            // With no App.BoMComponent nothing is fetched, and ShowProgress keeps its current
            // value.
            if (App.BoMComponent != null)
            {
                ShowProgress = true;
                ManageProductAccessListModel prodResp = await ManagedWebService.GetManageProductAccessList(App.BoMComponent.SerialNumber);
               
                if (prodResp != null)
                {
                    // If the response has no users, the previous list stays as it was,
                    // GetProductUserInfo is not called and ProductUsersUnFilteredCollection is not
                    // updated.
                    if (prodResp.UserList != null && prodResp.UserList.Users != null && prodResp.UserList.Users.Count > 0)
                    {
                        if(ProductUsersCollection != null)
                        {
                            // Clearing empties the old instance itself. On a reload,
                            // ProductUsersUnFilteredCollection may still point at that instance,
                            // and it stays empty until GetProductUserInfo repoints it.
                            ProductUsersCollection.Clear();
                        }
                        ProductUsersCollection = prodResp.UserList.Users;
                        if (ProductUsersCollection.Count > 0)
                        {
                            // The lookup runs after the assignment because GetProductUserInfo
                            // edits the rows of ProductUsersCollection by index.
                            await GetProductUserInfo(ProductUsersCollection.Select(x=>x.UserId).ToList());
                            
                        }
                    }

                    ShowProgress = false;
                }
                else
                {
                    ShowProgress = false;                
                }
            }
        }

        /// <summary>
        /// Asks WebService.MultiUserLookUp about the given IDs and copies each returned entry's Cn
        /// and Mail into the matching row's UserName and UserEmail, matching DallatiaEpicIdentifier
        /// to UserId without regard to case. Rows the lookup does not return keep the name they
        /// came with. It only edits rows already in ProductUsersCollection, and on every path it
        /// ends by making that collection the unfiltered list and clearing ShowProgress.
        /// </summary>
        public async Task GetProductUserInfo(List<string> userList)
        {
            try
            {
                Dictionary<string, object> response = await WebService.MultiUserLookUp(userList);

                // Without a Success entry no rows change, but the list is still made the
                // unfiltered list. A null response throws at ContainsKey and goes to the catch.
                if (response.ContainsKey("Success"))
                { 
                    // The "as" cast gives null if the entry is another type, and the loop then
                    // throws into the catch below. In that case the catch still points the
                    // unfiltered list at the new collection.
                    foreach (MultiUserModel user in (response["Success"] as List<MultiUserModel>))
                    {
                        if (ProductUsersCollection.Any(x => x.UserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase)))
                        {
                            // Only the first row with that ID is updated; IndexOf locates that
                            // same object within the collection.
                            ProductUserModel SerricePersonnel = ProductUsersCollection.FirstOrDefault(x => x.UserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase));
                            int targetIndex = ProductUsersCollection.IndexOf(SerricePersonnel);
                            ProductUsersCollection[targetIndex].UserName = user.Cn;
                            ProductUsersCollection[targetIndex].UserEmail = user.Mail;
                        }
                        
                    }
                }
                ProductUsersUnFilteredCollection = ProductUsersCollection;

                ShowProgress = false;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(" In GetProductUserInfo Method  :  " + ex.Message);
                ProductUsersUnFilteredCollection = ProductUsersCollection;
                ShowProgress = false;
            }

        }

        #endregion Interface Implementation


        #endregion
		
		public void OnNavigatedFrom(INavigationParameters parameters)
        {
     
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Convert.ToBoolean accepts a bool or the strings True and False in any case; any
            // other string throws a FormatException here. A true value starts a fresh load and
            // replaces Initialization.
            if (parameters != null && parameters.ContainsKey("LoadPage"))
            {
                bool isPersonnelListedUpdated = Convert.ToBoolean(parameters["LoadPage"]);
                if (isPersonnelListedUpdated)
                {
                    Initialization = this.InitializeAsync();
                }
            }
        }

        public ICommand ShowProdUserCommand => new Command<object>(param =>
        {
            // The cast throws InvalidCastException if the parameter is not a ProductUserModel. The
            // row menu is opened directly, so it also opens when this user was already selected
            // and the setter did nothing.
            ProductUserModel user = (ProductUserModel)param;
            SelectedItem = user;
            ShowRowMenu = true;
        });

        public ICommand ModifyUserPrivilagesCommand => new Command<object>(param =>
        {
            if (param != null)
            {
                // Only "Change" and "Delete" set the context and texts; any other value still
                // opens the popup with the context and texts left from before. SelectedItem must
                // be set, since its UserName fills the {{UserName}} placeholder; a null UserName
                // simply removes the placeholder.
                switch (param.ToString())
                {
                    case "Change":

                        CurrentActionContext = "Change";
                        ConfirmationPopUpHeader = AppResource.MkProdOwnrText;
                        ConfirmationImageSource = "MakeAdminPopupIcon";
                        PrimaryText = AppResource.MkProdAdminConfirmPrimaryText.Replace("{{UserName}}", SelectedItem.UserName);
                        SecondaryText = AppResource.MkProdAdminConfirmSecondaryText;

                        break;
                    case "Delete":

                        CurrentActionContext = "Delete";
                        ConfirmationPopUpHeader = AppResource.RmvProdUsrText;
                        ConfirmationImageSource = "MemberDeletePopupIcon";
                        PrimaryText = AppResource.RmProdUsrConfirmPrimaryText.Replace("{{UserName}}", SelectedItem.UserName);
                        SecondaryText = AppResource.RmProdUsrConfirmSecondaryText;
                        break;
                }


                ShowConfirmationPopUp = true;
            }
        });

        public ICommand RowActionCommand => new Command<object>(async param =>
        {
            // Runs from the confirmation popup. It shows a second alert chosen by
            // CurrentActionContext and acts only if the user accepts it. On cancel, no menus are
            // hidden and only ShowProgress is cleared.
            ShowProgress = true;
            EAMDialogService dialogService = new EAMDialogService();
            Alert popUpAlert = null;
            switch (CurrentActionContext)
            {
                case "Change":
                    popUpAlert = new Alert { PopUpHeader = AppResource.TransferAdminText, Title = AppResource.TransferAdminText, PrimaryText = AppResource.TransferAdminMessageText, OKText = AppResource.OKText, CancelText = AppResource.CancelText };
                    break;
                case "Delete":
                    popUpAlert = new Alert { PopUpHeader = AppResource.RemoveUserText, Title = AppResource.RemoveUserText, PrimaryText = AppResource.RemoveUserMessageText, OKText = AppResource.OKText, CancelText = AppResource.CancelText };
                    break;
            }

            if (await dialogService.ShowAlertAsync(popUpAlert))
            {

                HideActionMenuCommand.Execute(null);
                
                ManageAccessResponseModel response = null;


                if (CurrentActionContext == "Delete")
                {
                    // Removal sends a one-element ID list holding the selected user, together with
                    // the component serial number, tagged DataOperationType.Remove.
                    AddRemoveProdUsers users = new AddRemoveProdUsers();
                    users.UserId = new List<string>();
                    users.UserId.Add(selectedItem.UserId);

                    AddRemoveProdUsersRequestModel removeProdUserRequest = new AddRemoveProdUsersRequestModel
                    {
                        SerialNumber = App.BoMComponent.SerialNumber,
                        Users = users
                    };

                    response = await ManagedWebService.AddDeleteManageAccessProductUsers(removeProdUserRequest, (int)DataOperationType.Remove);
                }
                else if (CurrentActionContext == "Change")
                {
                    ManagedProdAccessRequest managedProdAccessRequest = new ManagedProdAccessRequest();
                    // Making a user admin resends the component's current BomControl, DocControl
                    // and PurchaseControl flags as "Y" or "N", together with the new MasterUserId
                    // and the serial number, in one request.
                    managedProdAccessRequest.BomControl = App.BoMComponent.BomControl ? "Y" : "N";
                    managedProdAccessRequest.DocControl = App.BoMComponent.DocControl ? "Y" : "N";
                    managedProdAccessRequest.PurchaseControl = App.BoMComponent.PurchaseControl ? "Y" : "N";
                    managedProdAccessRequest.MasterUserId = SelectedItem.UserId;
                    managedProdAccessRequest.SerialNumber = App.BoMComponent.SerialNumber;
                    response =  await ManagedWebService.UpdateManageAccessProductControl(managedProdAccessRequest);
                }

                
                // Only the response code ERRCD00, in any case, counts as success. A null response
                // or any other code shows the standard error alert and leaves the list unchanged.
                if ( response != null && response.ResponseCode.Equals("ERRCD00", StringComparison.OrdinalIgnoreCase))
                {
                    ProductUserModel selectedProdUser = ProductUsersCollection.FirstOrDefault(x => x.UserId.Equals(SelectedItem.UserId, StringComparison.OrdinalIgnoreCase));
                    int targetIndex = ProductUsersCollection.IndexOf(selectedProdUser);

                    switch (CurrentActionContext)
                    {
                        case "Change":
                            // Only the selected row is marked Admin locally; all other rows keep
                            // their UserTypeName and UserImage until the next load.
                            ProductUsersCollection[targetIndex].UserTypeName = "Admin";
                            ProductUsersCollection[targetIndex].UserImage = "GroupAdminIcon";
                            break;
                        case "Delete":
                            // After a search or sort the two properties hold different
                            // collections, so the user is removed from both. When they are the
                            // same instance, the second Remove finds nothing and returns false.
                            ProductUsersCollection.Remove(SelectedItem);
                            ProductUsersUnFilteredCollection?.Remove(SelectedItem);
                            break;
                    }
                }

                else
                {
                    popUpAlert = new Alert { PopUpHeader = AppResource.ErrorText, Title = AppResource.ErrorText, PrimaryText = AppResource.StandardError, OKText = "OK" };
                    await dialogService.ShowAlertAsync(popUpAlert);
                }
            }

            // Cleared on both the accept and cancel paths, after the awaited dialog and service
            // calls have finished.
            ShowProgress = false;

        });
        

    }
}
