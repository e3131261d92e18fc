/*
 * Drives a group management screen: it loads the signed-in user's group and its members from the
 * web service, shows them in a bindable list, and runs the group actions (leave, end, transfer
 * admin rights, add, remove and change a member's access). A menu choice goes to ShowActionPrompt,
 * which records the action in CurrentActionContext and fills either a confirmation popup or a
 * one-button info popup through the two Set…PopupOptions helpers. Confirming runs
 * ExecuteUserAction, which dispatches on that stored context to the matching web call. Each call
 * ends in a result alert and often a GetGroupInfo reload. Group, GroupMemberCollection,
 * SelectedGroupMember, SelectedUserRole and App.CurrentUser.IsAdmin are shared by all steps, so
 * GetGroupInfo should have run before any action reads Group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;

using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class MyGroupViewModel : BaseViewModel
    {
        #region Private Variables

        /// <summary>
        /// Backing field for Group; ShowLeaveGroupPopUp and UpdateGroupDetails read it directly, so
        /// it must already hold a loaded group when they run.
        /// </summary>
        GroupModel group;
        /// <summary>
        /// Backing field for GroupMemberCollection. GetGroupInfo, RemoveMemberAsync and
        /// GetGroupMemberInfo call Clear, Remove and the indexer on it directly, so those edits
        /// reach the view through the collection's own change events, not through a property
        /// change.
        /// </summary>
        ObservableCollection<GroupMemberModel> groupMemberCollection;
        bool leaveGroupOption;
        /// <summary>
        /// Set by GetGroupInfo to the full count of users returned for the group, the signed-in
        /// user included.
        /// </summary>
        int memberCount;

        #region Alert Popup

        /// <summary>
        /// Backing state for the one-button info popup; SetInfoAlertPopupOptions fills it, except
        /// in one AddMemberAsync branch that builds the secondary text itself.
        /// </summary>
        bool showInfoAlertPopUp;
        string alertInfoHeader;
        string alertImageSource;
        FormattedString alertPrimaryText;
        FormattedString alertSecondaryText;

        #endregion

        #region Confirmation Popup

        /// <summary>
        /// Backing state for the two-button confirmation popup; SetConfirmationPopupOptions fills
        /// it before ShowConfirmationPopUp is raised.
        /// </summary>
        bool showConfirmationPopUp;
        string confirmationPopUpHeader;
        string confirmationImageSource;
        FormattedString confirmationPrimaryText;
        FormattedString confirmationSecondaryText;
        string confirmationOKText;
        string confirmationCancelText;
        /// <summary>
        /// Action key ("LeaveGroup", "AddMember", "DeleteGroup", "ChangeGroupAdmin",
        /// "RemoveMember") written by ShowActionPrompt and read later by ExecuteUserAction, so the
        /// prompt must always be shown before the confirmation runs.
        /// </summary>
        string currentActionContext;

        #endregion

        bool showGroupMenus;
        bool showMemberMenus;
        bool showAddMemberPopUp;
        bool showCreateGroupPopUp;

        string createNewGroupText;
        /// <summary>
        /// Email typed into the add-member popup; AddMemberAsync looks the user up by this value
        /// and clears it after every attempt that reaches the server.
        /// </summary>
        string newMemberEmail;
        bool showAddNewMemError;
        /// <summary>
        /// Backs AddNewMemErrorMsg; AddMemberAsync sets it to the missing-information text when the
        /// email or role is empty.
        /// </summary>
        public string addNewMemErrorMsg;

        /// <summary>
        /// Backing field for SelectedGroupMember, the member that the member menu's actions (change
        /// admin, remove, change access) act on.
        /// </summary>
        GroupMemberModel selectedGroupMember;
        List<MobileAppRole> newUserRole;

        /// <summary>
        /// Backing field for ChangeAccessPopUp, opened by ShowChangeUserAccessCommand and closed by
        /// ChangeUserAccessCommand or the default branch of ClosePopupClicked.
        /// </summary>
        bool changeAccessPopUp;
        bool showUserRoleHelpPopUp;
        string changeAccessText;

        /// <summary>
        /// Backing field for LengthRemaining; the constructor starts it at 100.
        /// </summary>
        int lengthRemaining;

        #endregion

        #region Public Properties

        /// <summary>
        /// Raises a change only when the reference differs. GetGroupInfo always assigns a new
        /// GroupModel, so each reload notifies, while edits to fields of the current instance, as
        /// in UpdateGroupDetails, do not raise Group.
        /// </summary>
        public GroupModel Group
        {
            get => group;
            set
            {
                if (this.group != value)
                {
                    group = value;
                    RaisePropertyChanged(nameof(Group));
                }
            }
        }

        /// <summary>
        /// Plain holder with no change notification, so the view is not told when the list is
        /// replaced.
        /// </summary>
        public List<MobileAppRole> NewUserRole
        {
            get => newUserRole;
            set
            {
                newUserRole = value;
            }
        }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// The setter always raises a change, even for the same instance; SortGroupMembers relies
        /// on this when it swaps in a reordered collection.
        /// </summary>
        public ObservableCollection<GroupMemberModel> GroupMemberCollection
        {
            get => groupMemberCollection;
            set
            {
                groupMemberCollection = value;
                RaisePropertyChanged(nameof(GroupMemberCollection));
            }
        }

        public bool LeaveGroupOption
        {
            get => leaveGroupOption;
            set
            {
                if (leaveGroupOption != value)
                {
                    leaveGroupOption = value;
                    RaisePropertyChanged(nameof(LeaveGroupOption));
                }
            }
        }

        public int MemberCount
        {
            get => memberCount;
            set
            {
                if (memberCount != value)
                {
                    memberCount = value;
                    RaisePropertyChanged(nameof(MemberCount));
                }
            }
        }

        /// <summary>
        /// The popup visibility flags in this group have no equality guard, so setting true while
        /// already true still sends a change event to the view.
        /// </summary>
        public bool ShowInfoAlertPopUp
        {
            get => showInfoAlertPopUp;
            set
            {
                showInfoAlertPopUp = value;
                RaisePropertyChanged(nameof(ShowInfoAlertPopUp));
            }
        }

        public bool ShowConfirmationPopUp
        {
            get => showConfirmationPopUp;
            set
            {
                showConfirmationPopUp = value;
                RaisePropertyChanged(nameof(ShowConfirmationPopUp));
            }
        }

        public bool ShowGroupMenus
        {
            get => showGroupMenus;
            set
            {
                showGroupMenus = value;
                RaisePropertyChanged(nameof(ShowGroupMenus));
            }
        }

        public bool ShowMemberMenus
        {
            get => showMemberMenus;
            set
            {
                showMemberMenus = value;
                RaisePropertyChanged(nameof(ShowMemberMenus));
            }
        }

        public bool ShowAddMemberPopUp
        {
            get => showAddMemberPopUp;

            set
            {
                showAddMemberPopUp = value;
                RaisePropertyChanged(nameof(ShowAddMemberPopUp));
            }
        }

        public bool ShowCreateGroupPopUp
        {
            get => showCreateGroupPopUp;

            set
            {
                showCreateGroupPopUp = value;
                RaisePropertyChanged(nameof(ShowCreateGroupPopUp));
            }
        }

        /// <summary>
        /// The text and image properties from here on raise a change only when the new value
        /// differs; string values compare by content.
        /// </summary>
        public string AlertInfoHeader
        {
            get => alertInfoHeader;
            set
            {
                if (alertInfoHeader != value)
                {
                    alertInfoHeader = value;
                    RaisePropertyChanged(nameof(AlertInfoHeader));
                }
            }
        }

        public string AlertImageSource
        {
            get => alertImageSource;
            set
            {
                if (alertImageSource != value)
                {
                    alertImageSource = value;
                    RaisePropertyChanged(nameof(AlertImageSource));
                }
            }
        }

        public FormattedString AlertPrimaryText
        {
            get => alertPrimaryText;
            set
            {
                // FormattedString values compare by reference here, so each newly built instance
                // from SetInfoAlertPopupOptions counts as a change and is raised.
                if(alertPrimaryText != value)
                {
                    alertPrimaryText = value;
                    RaisePropertyChanged(nameof(AlertPrimaryText));
                }
            }
        }

        public FormattedString AlertSecondaryText
        {
            get => alertSecondaryText;
            set
            {
                if(alertSecondaryText != value)
                {
                    alertSecondaryText = value;
                    RaisePropertyChanged(nameof(AlertSecondaryText));
                }
            }
        }

        public string ConfirmationPopUpHeader
        {
            get => confirmationPopUpHeader;
            set
            {
                if (confirmationPopUpHeader != value)
                {
                    confirmationPopUpHeader = value;
                    RaisePropertyChanged(nameof(ConfirmationPopUpHeader));
                }
            }
        }

        public string ConfirmationImageSource
        {
            get => confirmationImageSource;
            set
            {
                if (confirmationImageSource != value)
                {
                    confirmationImageSource = value;
                    RaisePropertyChanged(nameof(ConfirmationImageSource));
                }
            }
        }

        public FormattedString ConfirmationPrimaryText
        {
            get => confirmationPrimaryText;
            set
            {
                if(confirmationPrimaryText != value)
                {
                    confirmationPrimaryText = value;
                    RaisePropertyChanged(nameof(ConfirmationPrimaryText));
                }
            }
        }

        public FormattedString ConfirmationSecondaryText
        {
            get => confirmationSecondaryText;
            set
            {
                if(confirmationSecondaryText != value)
                {
                    confirmationSecondaryText = value;
                    RaisePropertyChanged(nameof(ConfirmationSecondaryText));
                }
            }
        }

        /// <summary>
        /// Falls back to the resource OK text when no label was set. For example,
        /// ShowDeleteGroupPopUp never assigns OKText, so SetConfirmationPopupOptions stores a null
        /// or empty value and this getter returns AppResource.OKText. The fallback is written into
        /// the field without raising a change.
        /// </summary>
        public string ConfirmationOKText
        {
            get
            {
                if (string.IsNullOrEmpty(confirmationOKText))
                    confirmationOKText = AppResource.OKText;
                return confirmationOKText;
            }
            set
            {
                if (confirmationOKText != value)
                {
                    confirmationOKText = value;
                    RaisePropertyChanged(nameof(ConfirmationOKText));
                }
            }
        }

        /// <summary>
        /// Same fallback as the OK label. No caller in this class sets PopUpParams.CancelText, so
        /// the confirmation popup's cancel button shows AppResource.CancelText unless that class
        /// gives it a default.
        /// </summary>
        public string ConfirmationCancelText
        {
            get
            {
                if (string.IsNullOrEmpty(confirmationCancelText))
                    confirmationCancelText = AppResource.CancelText;
                return confirmationCancelText;
            }
            set
            {
                if (confirmationCancelText != value)
                {
                    confirmationCancelText = value;
                    RaisePropertyChanged(nameof(ConfirmationCancelText));
                }
            }
        }

        /// <summary>
        /// Set by ShowActionPrompt and consumed by ExecuteUserAction; unknown prompt strings leave
        /// the previous value in place.
        /// </summary>
        public string CurrentActionContext
        {
            get => currentActionContext;

            set
            {
                if (currentActionContext != value)
                {
                    currentActionContext = value;
                    RaisePropertyChanged(nameof(CurrentActionContext));
                }
            }
        }

        public string CreateNewGroupText
        {
            get => createNewGroupText;
            set
            {
                if (createNewGroupText != value)
                {
                    createNewGroupText = value;
                    RaisePropertyChanged(nameof(CreateNewGroupText));
                }
            }
        }

        /// <summary>
        /// Reset to empty whenever the add-member prompt opens and after each add attempt that gets
        /// past input validation.
        /// </summary>
        public string NewMemberEmail
        {
            get => newMemberEmail;
            set
            {
                if (newMemberEmail != value)
                {
                    newMemberEmail = value;
                    RaisePropertyChanged(nameof(NewMemberEmail));
                }
            }
        }

        public bool ShowAddNewMemError
        {
            get => showAddNewMemError;
            set
            {
                if (showAddNewMemError != value)
                {
                    showAddNewMemError = value;
                    RaisePropertyChanged(nameof(ShowAddNewMemError));
                }
            }
        }

        public string AddNewMemErrorMsg
        {
            get => addNewMemErrorMsg;

            set
            {
                if (addNewMemErrorMsg != value)
                {
                    addNewMemErrorMsg = value;
                    RaisePropertyChanged(nameof(AddNewMemErrorMsg));
                }
            }
        }

        public GroupMemberModel SelectedGroupMember
        {
            get => selectedGroupMember;
            set
            {
                if (selectedGroupMember != value)
                {
                    selectedGroupMember = value;
                    RaisePropertyChanged(nameof(SelectedGroupMember));
                }
            }
        }

        /// <summary>
        /// Proxies App.CurrentUser.IsAdmin with no local state. Code that writes
        /// App.CurrentUser.IsAdmin directly, as GetGroupInfo and ChangeGroupAdminAsync do, changes
        /// this value without raising IsCurrentUserAdmin.
        /// </summary>
        public bool IsCurrentUserAdmin
        {
            get => App.CurrentUser.IsAdmin;
            set
            {
                App.CurrentUser.IsAdmin = value;
                RaisePropertyChanged(nameof(IsCurrentUserAdmin));
            }
        }

        /// <summary>
        /// Sort direction toggle read by SortGroupMembers. A value of 1 means the next sort is
        /// ascending; any other value means the next sort is descending. It starts at 0, so the
        /// first sort is descending.
        /// </summary>
        public int MemberSortAscDsc { get; set; }

        public bool ChangeAccessPopUp
        {
            get => changeAccessPopUp;
            set
            {
                if (changeAccessPopUp != value)
                {
                    changeAccessPopUp = value;
                    RaisePropertyChanged(nameof(ChangeAccessPopUp));
                }
            }
        }

        public bool ShowUserRoleHelpPopUp
        {
            get => showUserRoleHelpPopUp;
            set
            {
                if(showUserRoleHelpPopUp != value)
                {
                    showUserRoleHelpPopUp = value;
                    RaisePropertyChanged(nameof(ShowUserRoleHelpPopUp));
                }
            }
        }

        public string ChangeAccessText
        {
            get => changeAccessText;
            set
            {
                if (changeAccessText != value)
                {
                    changeAccessText = value;
                    RaisePropertyChanged(nameof(ChangeAccessText));
                }
            }
        }

        /// <summary>
        /// Role string chosen through SelectRoleCommand or SelectNewRoleCommand. The add-member
        /// flow and the change-access flow both read this one value.
        /// </summary>
        public string SelectedUserRole
        {
            get; set;
        }

        /// <summary>
        /// Raises a change only on a different value; its starting value is 100.
        /// </summary>
        public int LengthRemaining 
        {
            get => lengthRemaining;
            set
            {
                if(lengthRemaining != value)
                {
                    lengthRemaining = value;
                    RaisePropertyChanged(nameof(LengthRemaining));
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The navigation object is only stored here. The member collection is created empty so
        /// that later Clear and Add calls, which use the backing field directly, always have a
        /// target.
        /// </summary>
        public MyGroupViewModel(INavigation navigation)
        {
            Navigation = navigation;

            // Starts with the busy indicator off; each action turns it on and back off.
            ActivityView = false;
            GroupMemberCollection = new ObservableCollection<GroupMemberModel>();

            LengthRemaining = 100;
        }

        #endregion

        #region Commands
        /// <summary>
        /// These expression-bodied properties build a new Command on every read, so each binding
        /// gets its own instance and none keeps state between reads.
        /// </summary>
        public ICommand ShowActionPromptCommand => new Command<string>(ShowActionPrompt);

        /// <summary>
        /// Runs whichever action ShowActionPrompt last stored in CurrentActionContext.
        /// </summary>
        public ICommand ConfirmationOKCommand => new Command(ExecuteUserAction);

        public ICommand ConfirmationCancelCommand => new Command(CloseConfirmationPopUp);

        /// <summary>
        /// The command parameter reaches ClosePopupClicked as sender and selects which popup to
        /// close.
        /// </summary>
        public ICommand ClosePopupCommand => new Command(ClosePopupClicked);

        public ICommand CloseAddMemberPopupCommand => new Command(CloseAddMemberPopup);

        public ICommand CreateNewGroupCommand => new Command(CreateNewGroup);

        public ICommand OpenMemberMenuCommand => new Command(OpenMemberMenu);

        #endregion

        #region Private Methods

        /// <summary>
        /// Entry point for menu actions. It closes both menus, records the action key for
        /// ExecuteUserAction, then opens the popup for that action. For example, "RemoveMember"
        /// stores the key and calls ShowRemoveMemberPopUp, which reads SelectedGroupMember.
        /// </summary>
        async void ShowActionPrompt(string userAction)
        {
            ShowGroupMenus = false;
            ShowMemberMenus = false;

            switch (userAction)
            {
                case "LeaveGroup":
                    CurrentActionContext = "LeaveGroup";
                    ShowLeaveGroupPopUp();
                    break;
                // Adding a member skips the confirmation popup and opens the add-member form
                // directly, after clearing the old error and email so no earlier attempt shows
                // through.
                case "AddMember":
                    CurrentActionContext = "AddMember";
                    ShowAddNewMemError = false;
                    NewMemberEmail = string.Empty;
                    ShowAddMemberPopUp = true;
                    break;
                case "DeleteGroup":
                    CurrentActionContext = "DeleteGroup";
                    ShowDeleteGroupPopUp();
                    break;
                case "ChangeGroupAdmin":
                    CurrentActionContext = "ChangeGroupAdmin";
                    ShowChangeGroupAdminPopUp();
                    break;
                case "RemoveMember":
                    CurrentActionContext = "RemoveMember";
                    ShowRemoveMemberPopUp();
                    break;
                // Any other string only closes the menus; CurrentActionContext keeps its previous
                // value.
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when the confirmation is accepted. It hides menus and the confirmation popup, then
        /// dispatches on CurrentActionContext.
        /// </summary>
        async void ExecuteUserAction()
        {
            ShowGroupMenus = false;
            ShowMemberMenus = false;
            // Turned on here and off again below. Each handler also sets the busy flag inside its
            // own main-thread callback.
            ActivityView = true;
            ShowConfirmationPopUp = false;

            switch (CurrentActionContext)
            {
                // LeaveGroupAsync, AddMemberAsync, DeleteGroupAsync and ChangeGroupAdminAsync are
                // async void and return as soon as they queue their work on the main thread. The
                // flag reset below therefore runs before that queued work.
                case "LeaveGroup":
                    LeaveGroupAsync();
                    break;
                case "AddMember":
                    AddMemberAsync();
                    break;
                case "DeleteGroup":
                    DeleteGroupAsync();
                    break;
                case "ChangeGroupAdmin":
                    ChangeGroupAdminAsync();
                    break;
                case "RemoveMember":
                    // RemoveMemberAsync returns a Task, but it completes once
                    // BeginInvokeOnMainThread has queued the callback, not when the server call
                    // finishes.
                    await RemoveMemberAsync();
                    break;
                default:
                    break;
            }
            ActivityView = false;
        }

        /// <summary>
        /// Builds the leave prompt. An admin gets an info alert with a warning instead of a
        /// confirmation, so the "LeaveGroup" action is never confirmed from this path. A member
        /// gets a confirmation with the group name filled in.
        /// </summary>
        async void ShowLeaveGroupPopUp()
        {
            try
            {
                PopUpParams param = new PopUpParams();
                param.Header = AppResource.LeaveGroupText;
                param.Icon = "LeaveGroupPopupIcon";
                if (App.CurrentUser.IsAdmin)
                {
                    param.PrimaryText = AppResource.LeaveGroupAdminText;
                    param.SecondaryText.Add(AppResource.LeaveGroupAdminWarningText);

                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
                else
                {
                    // Replaces the "{{GroupName}}" placeholder in the resource texts with the
                    // loaded group's name; this reads the backing field, so Group must be loaded
                    // first.
                    param.PrimaryText = AppResource.LeaveGroupMemberText.Replace("{{GroupName}}", group.Name);
                    param.SecondaryText.Add(AppResource.LeaveGroupConfirmationText.Replace("{{GroupName}}", group.Name));
                    // Overrides the default OK label; the cancel label falls back to the resource
                    // text.
                    param.OKText = AppResource.LeaveText;

                    SetConfirmationPopupOptions(param);
                    ShowConfirmationPopUp = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a group that is not loaded, is only logged, and no popup
                // opens.
                Console.WriteLine("ShowLeaveGroupPopUp  :  " + ex.Message);
            }
        }

        /// <summary>
        /// Admins get a confirmation naming the group; others get an info alert. The confirmation
        /// keeps the default OK and cancel labels.
        /// </summary>
        async void ShowDeleteGroupPopUp()
        {
            try
            {
                PopUpParams param = new PopUpParams();
                param.Header = AppResource.EndGroupText;
                param.Icon = "AlertPopupIcon";
                if (App.CurrentUser.IsAdmin)
                {
                    param.PrimaryText = AppResource.DeleteText;
                    param.SecondaryText.Add(AppResource.EndGroupConfirmationText.Replace("{{GroupName}}", this.Group.Name));

                    SetConfirmationPopupOptions(param);
                    ShowConfirmationPopUp = true;
                }
                else
                {
                    // Non-admin branch: the info alert reuses the confirmation resource text as it
                    // stands, without placeholder replacement.
                    param.PrimaryText = AppResource.ErrorText;
                    param.SecondaryText.Add(AppResource.EndGroupConfirmationText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" ShowDeleteGroupPopUp :  " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the transfer-admin prompt for SelectedGroupMember. Only an admin gets the
        /// confirmation; others see a restriction message. A null selection throws and is only
        /// logged.
        /// </summary>
        async void ShowChangeGroupAdminPopUp()
        {
            try
            {
                PopUpParams param = new PopUpParams();
                param.Header = AppResource.MakeAdministratorText;
                param.Icon = "ChangeAdminPopupIcon";
                if (App.CurrentUser.IsAdmin)
                {
                    // The member's full name is shown as the primary line and also replaces
                    // "{{NewAdminName}}" in the confirmation sentence.
                    param.PrimaryText = SelectedGroupMember.FullName;
                    param.SecondaryText.Add(AppResource.TransferAdminRightsConfirmationText.Replace("{{NewAdminName}}", SelectedGroupMember.FullName));
                    param.OKText = AppResource.ApplyText;

                    SetConfirmationPopupOptions(param);
                    ShowConfirmationPopUp = true;
                }
                else
                {
                    param.PrimaryText = AppResource.ErrorText;
                    param.SecondaryText.Add(AppResource.TransferAdminRightsRestrictionText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" ShowChangeGroupAdminPopUp :  " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as the admin-transfer prompt: an admin confirms the removal of
        /// SelectedGroupMember, any other user gets a restriction alert.
        /// </summary>
        async void ShowRemoveMemberPopUp()
        {
            try
            {
                PopUpParams param = new PopUpParams();
                param.Header = AppResource.RemoveMemberText;
                param.Icon = "MemberDeletePopupIcon";
                if (App.CurrentUser.IsAdmin)
                {
                    param.PrimaryText = SelectedGroupMember.FullName;
                    // "{{UserName}}" in the resource text is replaced with the selected member's
                    // full name.
                    param.SecondaryText.Add(AppResource.RemoveUserConfirmationText.Replace("{{UserName}}", SelectedGroupMember.FullName));
                    param.OKText = AppResource.ApplyText;

                    SetConfirmationPopupOptions(param);
                    ShowConfirmationPopUp = true;
                }
                else
                {
                    param.PrimaryText = AppResource.ErrorText;
                    param.SecondaryText.Add(AppResource.RemoveUserRestrictionText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ShowRemoveMemberPopUp  :  " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the signed-in user from the group. The work is queued on the main thread, so
        /// this method returns before the server answers; errors inside the callback are caught
        /// there, not by the outer try.
        /// </summary>
        async void LeaveGroupAsync()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                    ActivityView = true;
                    PopUpParams param = new PopUpParams();
                    param.Header = AppResource.LeaveGroupText;
                    param.Icon = "AlertPopupIcon";

                    // Sends App.CurrentUser itself as the member, with 3 as the first argument of
                    // UpdateMember.
                    StandardResponseModel resp = await WebService.UpdateMember(3, this.Group.Id, App.CurrentUser);
                    // A null response code and any code other than "ERRCD00" both end in the same
                    // generic error alert; only "ERRCD00" counts as success.
                    if (resp.ResponseCode != null)
                    {
                        if (resp.ResponseCode.Equals("ERRCD00"))
                        {
                            // On success the group is reloaded before the alert is filled, so the
                            // screen shows the server's new state. A later non-success reply from
                            // GetGroupInfo resets Group to the empty "not in a group" model.
                            await GetGroupInfo();

                            param.Icon = "SuccessPopupIcon";
                            param.PrimaryText = AppResource.SuccessText;
                            param.SecondaryText.Add(AppResource.LeftGroupText);

                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                        else
                        {
                            param.PrimaryText = AppResource.ErrorText;
                            param.SecondaryText.Add(AppResource.ErrorOccuredText);
                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                    }
                    else
                    {
                        param.PrimaryText = AppResource.ErrorText;
                        param.SecondaryText.Add(AppResource.ErrorOccuredText);
                        SetInfoAlertPopupOptions(param);
                        ShowInfoAlertPopUp = true;
                    }
                    ActivityView = false;
                    }
                    catch (Exception ex)
                    {
                        // Clears the busy flag on failure so the screen is not left blocked, then
                        // only logs.
                        ActivityView = false;
                        Console.WriteLine(" LeaveGroupAsync :  " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(" LeaveGroupAsync :  " + ex.Message);
            }
        }

        /// <summary>
        /// Ends the group: it sends the whole loaded Group to UpdateGroup with 3 as the first
        /// argument and null as the third, then reloads on success.
        /// </summary>
        async void DeleteGroupAsync()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                    ActivityView = true;
                    PopUpParams param = new PopUpParams();
                    param.Header = AppResource.DeleteText;
                    param.Icon = "AlertPopupIcon";

                    UpdateGroupResponseObject resp = await WebService.UpdateGroup(3, this.Group, null);
                    // Unlike the leave flow, a null response code shows no alert here; the
                    // callback only turns the busy flag off.
                    if (resp.ResponseCode != null)
                    {
                        if (resp.ResponseCode.Equals("ERRCD00"))
                        {
                            await GetGroupInfo();

                            param.Icon = "SuccessPopupIcon";
                            param.PrimaryText = AppResource.SuccessText;
                            param.SecondaryText.Add(AppResource.GroupEndedText);

                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                        else
                        {
                            param.PrimaryText = AppResource.ErrorText;
                            param.SecondaryText.Add(AppResource.ErrorOccuredText);
                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                    }
                    ActivityView = false;
                    }
                    catch (Exception ex)
                    {
                        ActivityView = false;
                        Console.WriteLine(" DeleteGroupAsync :  " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(" DeleteGroupAsync :  " + ex.Message);
            }
        }

        /// <summary>
        /// Transfers admin rights to SelectedGroupMember. The new master id is written into the
        /// loaded Group before the call, and that Group object is what gets sent.
        /// </summary>
        async void ChangeGroupAdminAsync()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                    ActivityView = true;
                    PopUpParams param = new PopUpParams();
                    param.Header = AppResource.MakeAdministratorText;
                    param.Icon = "AlertPopupIcon";
                    // This assignment stays on the current Group object whatever the response; on
                    // success GetGroupInfo then replaces Group with the server's copy.
                    this.Group.MasterUserId = this.SelectedGroupMember.EpicId;
                    UpdateGroupResponseObject resp = await WebService.UpdateGroup(2, this.Group, null);
                    if (resp.ResponseCode != null)
                    {
                        if (resp.ResponseCode.Equals("ERRCD00"))
                        {
                            await GetGroupInfo();

                            // Set after the reload so the signed-in user ends up flagged as
                            // non-admin, whatever GetGroupInfo derived. This writes
                            // App.CurrentUser directly, so no IsCurrentUserAdmin change is raised.
                            App.CurrentUser.IsAdmin = false;
                            param.Icon = "SuccessPopupIcon";
                            param.PrimaryText = AppResource.SuccessText;
                            param.SecondaryText.Add(AppResource.TransferedAdminRights);

                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                        else
                        {
                            param.PrimaryText = AppResource.ErrorText;
                            param.SecondaryText.Add(AppResource.ErrorOccuredText);
                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                    }
                    ActivityView = false;
                    }
                    catch (Exception ex)
                    {
                        ActivityView = false;
                        Console.WriteLine("ChangeGroupAdminAsync : " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine("ChangeGroupAdminAsync : " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a member in three steps: validate the form, resolve the email to a user through
        /// MultiUserLookUp, then call UpdateMember with 1 as the first argument. Each server
        /// outcome ends in its own dialog or alert.
        /// </summary>
        async void AddMemberAsync()
        {
            try
            {
                // Both an email and a role are required; otherwise the form stays open and shows
                // the missing-information error.
                if (!string.IsNullOrEmpty(NewMemberEmail) && !string.IsNullOrEmpty(SelectedUserRole))
                {
                    // The form is closed before the lookup starts, so every result is reported
                    // through alerts rather than inside the form.
                    ShowAddMemberPopUp = false;
                    ShowAddNewMemError = false;

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                        ActivityView = true;
                        string inviteUser = string.Empty;
                        GroupMemberModel groupUser = new GroupMemberModel();

                        // Sends a one-item list. The reply dictionary's "Success" entry is
                        // expected to be an IList of MultiUserModel.
                        var response = await WebService.MultiUserLookUp(new List<string>() { NewMemberEmail });

                        // If several users come back, each loop pass overwrites groupUser, so the
                        // last one wins. If none come back, or "Success" is absent, inviteUser
                        // stays empty and the user-not-found branch below runs.
                        if (response.ContainsKey("Success"))
                            foreach (MultiUserModel user in (IList)response["Success"])
                            {
                                inviteUser = user.DallatiaEpicIdentifier;
                                groupUser.EpicId = user.DallatiaEpicIdentifier;
                                groupUser.FullName = user.Cn;
                                groupUser.GivenName = user.GivenName;
                                groupUser.LastName = user.Sn;
                                groupUser.Email = user.Mail;
                                // The new member carries the role picked in the form, taken from
                                // SelectedUserRole.
                                groupUser.UserType = SelectedUserRole;
                            }

                        // An empty inviteUser means the lookup found nobody; no add request is
                        // sent in that case.
                        if (!string.IsNullOrEmpty(inviteUser))
                        {
                            StandardResponseModel resp = await WebService.UpdateMember(1, this.Group.Id, groupUser);
                            if (resp.ResponseCode != null)
                            {
                                if (resp.ResponseCode.Equals("ERRCD00"))
                                {
                                    // On success the email is cleared and a standard dialog
                                    // replaces the info popup; the member list is not reloaded
                                    // here.
                                    this.NewMemberEmail = string.Empty;

                                    await PopupDialogService.ShowDialogAsync(AppResource.AddNewMemText, AppResource.MemAddGrpText, AppResource.OKText);
                                }
                                else if (resp.ResponseCode.Equals("ERRCD04"))
                                {
                                    // For "ERRCD04" the secondary text is built by hand so the
                                    // user's name can appear in bold twice. For that reason
                                    // SetInfoAlertPopupOptions is called with flag 1 below, which
                                    // leaves this text in place.
                                    PopUpParams param = new PopUpParams();
                                    param.Header = AppResource.AddNewMemText;
                                    param.Icon = "AlertPopupIcon";
                                    param.PrimaryText = AppResource.AlreadyGrpMemText;
                                    FormattedString formattedString = new FormattedString();
                                    formattedString.Spans.Add(new Span { Text = groupUser.FullName, FontAttributes = FontAttributes.Bold });
                                    formattedString.Spans.Add(new Span { Text = AppResource.AlreadyDiffGrpText });
                                    formattedString.Spans.Add(new Span { Text = AppResource.PleaseContactText });
                                    formattedString.Spans.Add(new Span { Text = groupUser.FullName, FontAttributes = FontAttributes.Bold });
                                    formattedString.Spans.Add(new Span { Text = AppResource.DirectJoinText });
                                    this.AlertSecondaryText = formattedString;

                                    // Flag 1 makes SetInfoAlertPopupOptions skip its own secondary
                                    // text, which would otherwise overwrite the formatted text set
                                    // just above.
                                    SetInfoAlertPopupOptions(param, 1);
                                    ShowInfoAlertPopUp = true;

                                    this.NewMemberEmail = string.Empty;
                                }
                                else if (resp.ResponseCode.Equals("ERRCD03"))
                                {
                                    // "ERRCD03" shows a two-line message about admin rights, built
                                    // from two SecondaryText entries.
                                    PopUpParams param = new PopUpParams();
                                    param.Header = AppResource.AddNewMemText;
                                    param.Icon = "AlertPopupIcon";
                                    param.PrimaryText = AppResource.NotAdminUsrText;
                                    param.SecondaryText.Add(AppResource.OnlyAdminAddNewUsrText);
                                    param.SecondaryText.Add(AppResource.PlzContactAdminAddUsrText);

                                    SetInfoAlertPopupOptions(param);
                                    ShowInfoAlertPopUp = true;

                                    this.NewMemberEmail = string.Empty;
                                }
                                else
                                {
                                    // Any other response code gets the generic error alert; the
                                    // email is still cleared.
                                    PopUpParams param = new PopUpParams();
                                    param.Header = AppResource.AddNewMemText;
                                    param.Icon = "AlertPopupIcon";
                                    param.PrimaryText = AppResource.ErrorText;
                                    param.SecondaryText.Add(AppResource.ErrorOccuredText);

                                    SetInfoAlertPopupOptions(param);
                                    ShowInfoAlertPopUp = true;

                                    this.NewMemberEmail = string.Empty;
                                }
                            }
                            else
                            {
                                PopUpParams param = new PopUpParams();
                                param.Header = AppResource.AddNewMemText;
                                param.Icon = "AlertPopupIcon";
                                param.PrimaryText = AppResource.ErrorText;
                                param.SecondaryText.Add(AppResource.ErrorOccuredText);

                                SetInfoAlertPopupOptions(param);
                                ShowInfoAlertPopUp = true;

                                this.NewMemberEmail = string.Empty;
                            }
                        }
                        else
                        {
                            // Reached when the lookup found no user; the alert reuses the
                            // leave-group header text as it stands.
                            PopUpParams param = new PopUpParams();
                            param.Header = AppResource.LeaveGroupText;
                            param.Icon = "AlertPopupIcon";
                            param.PrimaryText = AppResource.ErrorText;
                            param.SecondaryText.Add(AppResource.UsrNotExistsText);

                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;

                            this.NewMemberEmail = string.Empty;
                        }

                        ActivityView = false;
                        }
                        catch (Exception ex)
                        {
                            ActivityView = false;
                            Console.WriteLine(" AddMember  :  " + ex.Message);
                        }
                    });
                }
                else
                {
                    // Validation failure: only the inline error is shown, the form stays open and
                    // no server call is made.
                    ShowAddNewMemError = true;
                    this.AddNewMemErrorMsg = AppResource.MissInfoText;
                }
            }
            catch (Exception ex)
            {
                // Guards the synchronous part before the callback is queued; failures inside the
                // queued callback are handled by its own catch.
                ActivityView = false;
                Console.WriteLine(" AddMember  :  " + ex.Message);
            }
        }

        /// <summary>
        /// Removes SelectedGroupMember from the group through UpdateMember with 3 as the first
        /// argument. The request model carries only the EpicId.
        /// </summary>
        async Task RemoveMemberAsync()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                    ActivityView = true;
                    GroupMemberModel groupUser = new GroupMemberModel();
                    groupUser.EpicId = SelectedGroupMember.EpicId;

                    PopUpParams param = new PopUpParams();

                    // SelectedGroupMember is read again inside the callback, so it must not change
                    // before the callback runs.
                    StandardResponseModel resp = await WebService.UpdateMember(3, this.Group.Id, groupUser);
                    if (resp.ResponseCode != null)
                    {
                        param.Header = AppResource.RemoveMemberText;
                        param.Icon = "AlertPopupIcon";

                        if (resp.ResponseCode.Equals("ERRCD00"))
                        {
                            // Removes the member locally instead of reloading. The match is
                            // case-sensitive and only the bound collection changes;
                            // Group.GroupMemberList keeps the entry.
                            var existingUser = groupMemberCollection.Where(u => u.EpicId == SelectedGroupMember.EpicId);

                            // A missing match is skipped, so removal of a member not in the list
                            // still reports success.
                            if (existingUser.FirstOrDefault() != null)
                                groupMemberCollection.Remove(existingUser.FirstOrDefault());

                            param.Icon = "SuccessPopupIcon";
                            param.PrimaryText = AppResource.SuccessText;
                            param.SecondaryText.Add(AppResource.MemberRemovedText);
                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                        else
                        {
                            param.PrimaryText = AppResource.ErrorText;
                            param.SecondaryText.Add(AppResource.ErrorOccuredText);
                            SetInfoAlertPopupOptions(param);
                            ShowInfoAlertPopUp = true;
                        }
                    }
                    else
                    {
                        param.Header = AppResource.RemoveMemberText;
                        param.Icon = "AlertPopupIcon";
                        param.PrimaryText = AppResource.ErrorText;
                        param.SecondaryText.Add(AppResource.ErrorOccuredText);
                        SetInfoAlertPopupOptions(param);
                        ShowInfoAlertPopUp = true;
                    }
                    ActivityView = false;
                    }
                    catch (Exception ex)
                    {
                        ActivityView = false;
                        Console.WriteLine(" RemoveMemberAsync :  " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(" RemoveMemberAsync :  " + ex.Message);
            }
        }

        /// <summary>
        /// Copies header, icon and primary text into the alert properties. With flag 0, each
        /// SecondaryText entry becomes one span; for example, two entries become two spans shown
        /// one after the other in a single FormattedString. Any other flag value leaves
        /// AlertSecondaryText unchanged for callers that set it themselves.
        /// </summary>
        void SetInfoAlertPopupOptions(PopUpParams param, int flag = 0)
        {
            AlertInfoHeader = param.Header;
            AlertImageSource = param.Icon;
            // The primary text is always wrapped in a fresh single-span FormattedString, so the
            // alert property always sees a new instance and raises a change.
            AlertPrimaryText = new FormattedString()
            {
                Spans = { new Span { Text = param.PrimaryText } }
            };
            if (flag == 0)
            {
                FormattedString f_str = new FormattedString();
                foreach (string d in param.SecondaryText)
                {
                    f_str.Spans.Add(new Span { Text = d });
                }
                AlertSecondaryText = f_str;
            }
        }

        /// <summary>
        /// Same mapping as the alert helper, plus the two button labels. Null or empty labels are
        /// stored as they are and turned into resource defaults by the property getters.
        /// </summary>
        void SetConfirmationPopupOptions(PopUpParams param)
        {
            ConfirmationPopUpHeader = param.Header;
            ConfirmationImageSource = param.Icon;
            // Converts the string through FormattedString's conversion from string.
            ConfirmationPrimaryText = (FormattedString)param.PrimaryText;
            FormattedString f_str = new FormattedString();
            foreach (string d in param.SecondaryText)
            {
                f_str.Spans.Add(new Span { Text = d });
            }
            ConfirmationSecondaryText = f_str;
            ConfirmationOKText = param.OKText;
            ConfirmationCancelText = param.CancelText;
        }

        /// <summary>
        /// Allows creating a group only when the user has none. A non-empty Group.Id shows a
        /// one-group-only alert; otherwise the create form opens. Group must already be loaded by
        /// GetGroupInfo.
        /// </summary>
        void CreateNewGroup()
        {
            HideGroupMenus();
            // GetGroupInfo sets Id to the server group id on success and to string.Empty
            // otherwise, so an empty Id means the user is in no group.
            if (!string.IsNullOrEmpty(Group.Id))
            {
                PopUpParams param = new PopUpParams();
                param.Header = AppResource.MakeNewGroupText;
                param.Icon = param.Icon = "AlertPopupIcon";
                param.PrimaryText = AppResource.AlreadyGrpMemText;
                // This secondary text is a fixed English literal rather than a resource string.
                param.SecondaryText = new List<string> { "You are already a member of a group and can only belong to one group at any one time.\n\r\n\rTo make a new group first leave your existing group."};

                SetInfoAlertPopupOptions(param);
                ShowInfoAlertPopUp = true;
            }
            else
            {
                // Sets the form title before showing the create form.
                this.CreateNewGroupText = AppResource.MakeNewGroupText;
                this.ShowCreateGroupPopUp = true;
            }
        }

        /// <summary>
        /// Clears every other menu and popup first, so only the member menu stays open.
        /// </summary>
        void OpenMemberMenu()
        {
            HideGroupMenus();
            ShowMemberMenus = true;
        }

        /// <summary>
        /// Hides the info alert and the create form as well as both menus.
        /// </summary>
        void HideGroupMenus()
        {
            ShowGroupMenus = false;
            ShowMemberMenus = false;
            ShowCreateGroupPopUp = false;
            ShowInfoAlertPopUp = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reloads the group for App.CurrentUser. It derives admin status from the reply's master
        /// id, rebuilds Group, refills the bound member list from the reply's users, then fetches
        /// names and emails in one batch. A non-"ERRCD00" reply resets everything to the empty "not
        /// in a group" state.
        /// </summary>
        public async Task GetGroupInfo()
        {
            try
            {
                var resp = await WebService.GetGroupInfo(App.CurrentUser.EpicId);

                // Case-insensitive match of the user's id against the master id. A null master id
                // compares as not equal, so the user is not an admin.
                bool isAdmin = App.CurrentUser.EpicId.Equals(resp.MasterUserID, StringComparison.OrdinalIgnoreCase) ? true : false;

                // Computed before the response code is checked, so it applies in the failure
                // branch as well.
                this.IsCurrentUserAdmin = isAdmin;

                if (resp.ResponseCode.Equals("ERRCD00"))
                {
                    this.Group = new GroupModel
                    {
                        Id = resp.GroupId,
                        Name = resp.GroupName,
                        Description = resp.GroupDescription,
                        MasterUserId = resp.MasterUserID,
                        RemainingTokens = resp.RemainingTokens == null ? AppResource.GrpCrdtBalText + "0" : AppResource.GrpCrdtBalText + resp.RemainingTokens,
                        IsAdmin = isAdmin,
                        ImageSource = isAdmin ? "GroupAdminPageIcon" : "GroupMemberPageIcon",
                        Role = isAdmin ? AppResource.GroupAdminText : AppResource.GroupMembersText,
                        IsNotPartOfGroup = string.IsNullOrEmpty(resp.GroupId) ? true : false,
                        NotPartOfGroupImg = string.IsNullOrEmpty(resp.GroupId) ? "ScanErrorIcon" : string.Empty
                    };

                    // The leave option is offered whenever the reply code is "ERRCD00" and hidden
                    // otherwise.
                    this.LeaveGroupOption = true;

                    // The model list and the bound collection are rebuilt only when the reply has
                    // at least one user.
                    if (resp.UserList != null && resp.UserList.Users != null && resp.UserList.Users.Count > 0)
                    {
                        this.Group.GroupMemberList = new List<GroupMemberModel>();
                        // Cleared through the backing field so the existing bound instance is
                        // reused and refilled.
                        groupMemberCollection.Clear();

                        this.MemberCount = resp.UserList.Users.Count;

                        foreach (var user in resp.UserList.Users)
                        {
                            // Users other than the signed-in user inherit the group's admin flag
                            // as IsLoggedInUserAdmin; the signed-in user's own entry gets false.
                            if (!user.UserId.Equals(App.CurrentUser.EpicId, StringComparison.OrdinalIgnoreCase))
                            {
                                GroupMemberModel memb = new GroupMemberModel()
                                {
                                    EpicId = user.UserId,
                                    FullName = user.UserId,
                                    Email = "not@available.com",
                                    IsAdmin = user.UserId.Equals(this.Group.MasterUserId, StringComparison.OrdinalIgnoreCase) ? true : false,
                                    IsLoggedInUserAdmin = this.Group.IsAdmin,
                                    UserType = user.UserType
                                };

                                if (user.UserId.Equals(this.Group.MasterUserId, StringComparison.OrdinalIgnoreCase))
                                    memb.UserImage = "GroupAdminIcon";
                                // The same member object goes into both lists, so later edits
                                // through either list reach the other.
                                this.Group.GroupMemberList.Add(memb);
                                this.GroupMemberCollection.Add(memb);
                            }
                            else
                            {
                                GroupMemberModel memb = new GroupMemberModel()
                                {
                                    EpicId = user.UserId,
                                    FullName = user.UserId,
                                    Email = "not@available.com",
                                    IsAdmin = user.UserId.Equals(this.Group.MasterUserId, StringComparison.OrdinalIgnoreCase) ? true : false,
                                    IsLoggedInUserAdmin = false,
                                    UserType = user.UserType
                                };
                                this.Group.GroupMemberList.Add(memb);
                                this.GroupMemberCollection.Add(memb);

                                // Finding the signed-in user as master also sets
                                // App.CurrentUser.IsAdmin, directly and without a property change.
                                if (user.UserId.Equals(this.Group.MasterUserId, StringComparison.OrdinalIgnoreCase))
                                {
                                    memb.UserImage = "GroupAdminIcon";
                                    App.CurrentUser.IsAdmin = true;
                                }

                                // Non-admins get a role label from their own user type: "Buyer"
                                // maps to the member-role text, "Admin" to the super-user text,
                                // and any other type is shown as is.
                                if (this.Group.Role != AppResource.GroupAdminText)
                                {
                                    this.Group.Role = user.UserType == "Buyer" ? AppResource.GroupMemberRoleTypeText : (user.UserType == "Admin" ? AppResource.SuperUserText : user.UserType);
                                }
                            }
                        }
                    }

                    // Member details are fetched in one batch from the ids gathered above, the
                    // signed-in user included.
                    if (this.Group.GroupMemberList.Count > 0)
                    {
                        await GetGroupMemberInfo(this.Group.GroupMemberList.Select(s => s.EpicId).ToList());
                    }
                }
                else
                {
                    // Failure state: an empty Id, which CreateNewGroup reads as "no group", the
                    // member icon and the not-in-group flag with its error icon.
                    this.Group = new GroupModel
                    {
                        Id = string.Empty,
                        Name = null,
                        Description = null,
                        MasterUserId = null,
                        RemainingTokens = "",
                        IsAdmin = false,
                        ImageSource = "GroupMemberPageIcon",
                        Role = string.Empty,
                        IsNotPartOfGroup = true,
                        NotPartOfGroupImg = "ScanErrorIcon"
                    };

                    this.LeaveGroupOption = false;
                    this.Group.GroupMemberList = new List<GroupMemberModel>();
                    // Clears the bound list only when it exists and has items.
                    if (this.GroupMemberCollection != null && this.GroupMemberCollection.Count > 0)
                    {
                        this.GroupMemberCollection.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" In GetGroupInfo method... :  " + ex.Message);
                // Any failure, including a thrown lookup or a null reply, is logged and shown as a
                // generic error dialog.
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorOccuredText, string.Format(AppResource.ErrorOccuredText), AppResource.OKText);
            }
        }

        public void CloseConfirmationPopUp()
        {
            ShowConfirmationPopUp = false;
        }

        public void CloseAddMemberPopup()
        {
            ShowAddMemberPopUp = false;
        }

        /// <summary>
        /// Fills in FullName and Email for each user the lookup returns, matching on EpicId
        /// case-insensitively. Ids that the lookup does not return keep the values GetGroupInfo
        /// gave them.
        /// </summary>
        public async Task GetGroupMemberInfo(List<string> userList)
        {
            try
            {
                var resp = await WebService.MultiUserLookUp(userList);

                // Without a "Success" entry nothing is changed.
                if (resp.ContainsKey("Success"))
                    foreach (MultiUserModel user in (IList)resp["Success"])
                    {
                        if (this.Group.GroupMemberList.Any(x => x.EpicId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase)))
                        {
                            // Both indexer lines write to the same object that is also in the
                            // bound collection.
                            this.Group.GroupMemberList[this.Group.GroupMemberList.FindIndex(ind => ind.EpicId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase))].FullName = user.Cn;
                            this.Group.GroupMemberList[this.Group.GroupMemberList.FindIndex(ind => ind.EpicId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase))].Email = user.Mail;

                            // Writes name and email again through the bound collection. An entry
                            // missing from that collection gives index -1 and throws, which the
                            // catch below only logs.
                            var x = groupMemberCollection.FirstOrDefault(u => u.EpicId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase));
                            int i = groupMemberCollection.IndexOf(x);
                            groupMemberCollection[i].FullName = user.Cn;
                            groupMemberCollection[i].Email = user.Mail;
                        }
                    }
            }
            catch (Exception ex)
            {
                Console.WriteLine(" In GetGroupMemberInfo Method  :  " + ex.Message);
            }
        }

        /// <summary>
        /// Toggles the member list between ascending and descending order by EpicId and swaps in a
        /// new collection so the view rebinds. For example, with the toggle at 0 the list is sorted
        /// descending and the toggle becomes 1; the next call sorts ascending and sets it back to
        /// 0.
        /// </summary>
        public async void SortGroupMembers()
        {
            // Zero or one member needs no sorting, and the toggle is left unchanged.
            if (this.GroupMemberCollection != null && this.GroupMemberCollection.Count > 1)
            {
                if (MemberSortAscDsc == 1)
                {
                    MemberSortAscDsc = 0;
                    this.GroupMemberCollection = new ObservableCollection<GroupMemberModel>(GroupMemberCollection.OrderBy(x => x.EpicId));
                }
                else
                {
                    MemberSortAscDsc = 1;
                    this.GroupMemberCollection = new ObservableCollection<GroupMemberModel>(GroupMemberCollection.OrderByDescending(x => x.EpicId));
                }
            }
        }

        /// <summary>
        /// Closes the popup named by the command parameter.
        /// </summary>
        public void ClosePopupClicked(object sender)
        {
            try
            {
                // A parameter that is not a string becomes null here and falls through to the
                // default case.
                switch (sender as string)
                {
                    case "ConfirmationPopUp":
                        ShowConfirmationPopUp = false;
                        break;
                    case "InfoAlertPopUp":
                        ShowInfoAlertPopUp = false;
                        break;
                    case "MakeNewGroupPopUp":
                        ShowCreateGroupPopUp = false;
                        break;
                    // The default case closes all five popups. The change-access and role-help
                    // popups are closed only through this branch.
                    default:
                        ShowInfoAlertPopUp = false;
                        ShowCreateGroupPopUp = false;
                        ShowConfirmationPopUp = false;
                        ChangeAccessPopUp = false;
                        ShowUserRoleHelpPopUp = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ClosePopupClicked : " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a group with the signed-in user as master. It maps the reply's "errorCode" to an
        /// alert and reloads the group only on "ERRCD00".
        /// </summary>
        public async Task MakeNewGroup(string GroupName, string GroupDesc)
        {
            // This local variable shadows the group field; the new group has no Id until the
            // server assigns one.
            GroupModel group = new GroupModel()
            {
                Name = GroupName,
                Description = GroupDesc,
                MasterUserId = App.CurrentUser.EpicId
            };

            PopUpParams param = new PopUpParams();
            param.Header = AppResource.MakeNewGroupText;
            param.Icon = "AlertPopupIcon";

            Dictionary<string, object> response = await WebService.CreateNewGroup(group);

            // A reply without "errorCode" is treated the same as an unknown code: both show the
            // generic error alert.
            if (response.ContainsKey("errorCode"))
            {
                if (response["errorCode"].ToString() == "ERRCD00")
                {
                    // Reloads before the success alert so Group, the member list and the admin
                    // flag match the new group.
                    await GetGroupInfo();

                    param.Icon = "SuccessPopupIcon";
                    param.PrimaryText = AppResource.SuccessText;
                    param.SecondaryText.Add(AppResource.SuccessMakeNewGroupText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
                else if (response["errorCode"].ToString() == "ERRCD01")
                {
                    // "ERRCD01" and "ERRCD04" each get their own alert text; any other code gets
                    // the generic error alert.
                    param.PrimaryText = AppResource.AlertText;
                    param.SecondaryText.Add(AppResource.AlreadyInvitdgrpText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
                else if (response["errorCode"].ToString() == "ERRCD04")
                {
                    param.PrimaryText = AppResource.AlertText;
                    param.SecondaryText.Add(AppResource.AlreadyPartgrpText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
                else
                {
                    param.PrimaryText = AppResource.ErrorText;
                    param.SecondaryText.Add(AppResource.ErrorOccuredText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
            }
            else
            {
                param.PrimaryText = AppResource.ErrorText;
                param.SecondaryText.Add(AppResource.ErrorOccuredText);
                SetInfoAlertPopupOptions(param);
                ShowInfoAlertPopUp = true;
            }
        }

        /// <summary>
        /// Sends a new name and description for the loaded group, keeping its Id and setting the
        /// signed-in user as master id.
        /// </summary>
        public async Task UpdateGroupDetails(string GroupName, string GroupDesc)
        {
            GroupModel group = new GroupModel()
            {
                Id = this.group.Id,
                Name = GroupName,
                Description = GroupDesc,
                MasterUserId = App.CurrentUser.EpicId
            };

            PopUpParams param = new PopUpParams();
            param.Header = AppResource.EditGroupDetailsText;
            param.Icon = "AlertPopupIcon";

            Dictionary<string, object> response = await WebService.ModifyGroupDetails(group);

            // Only "ERRCD00" shows an alert. Any other code present in the reply shows nothing,
            // and a reply without "errorCode" shows the generic error alert.
            if (response.ContainsKey("errorCode"))
            {
                if (response["errorCode"].ToString() == "ERRCD00")
                {
                    // Updates the current Group's fields in place instead of reloading; no Group
                    // property change is raised for this.
                    Group.Name = GroupName;
                    Group.Description = GroupDesc;

                    param.Icon = "SuccessPopupIcon";
                    param.PrimaryText = AppResource.SuccessText;
                    param.SecondaryText.Add(AppResource.SuccessEditGroupDetailsText);
                    SetInfoAlertPopupOptions(param);
                    ShowInfoAlertPopUp = true;
                }
            }
            else
            {
                param.PrimaryText = AppResource.ErrorText;
                param.SecondaryText.Add(AppResource.ErrorOccuredText);
                SetInfoAlertPopupOptions(param);
                ShowInfoAlertPopUp = true;
            }

            // Runs for every outcome, so the next SortGroupMembers call sorts ascending.
            MemberSortAscDsc = 1;
        }

        #endregion

        #region User Admin Role Commands

        /// <summary>
        /// Opens the change-access popup for SelectedGroupMember, whose full name is appended to
        /// the prompt text. A null selection throws inside the command.
        /// </summary>
        public ICommand ShowChangeUserAccessCommand => new Command(param =>
        {
            ShowMemberMenus = false;
            ChangeAccessText = AppResource.ChangeAccessUserText + SelectedGroupMember.FullName;
            ChangeAccessPopUp = true;
        });

        /// <summary>
        /// This command and SelectNewRoleCommand both store the parameter's string form in the same
        /// SelectedUserRole, which the add-member and change-access flows share.
        /// </summary>
        public ICommand SelectRoleCommand => new Command(param =>
        {
            SelectedUserRole = param.ToString();
        });

        public ICommand SelectNewRoleCommand => new Command(param =>
        {
            SelectedUserRole = param.ToString();
        });

        /// <summary>
        /// Changes the selected member's role. It asks for confirmation through a dialog, sends
        /// UpdateMember with 4 as the first argument, and on "ERRCD00" updates the member's type
        /// and icon in the bound list.
        /// </summary>
        public ICommand ChangeUserAccessCommand => new Command(async (param) =>
        {
            EAMDialogService eAMDialogService = new EAMDialogService();

            // Without a chosen role, only a selection reminder is shown and nothing is sent.
            if (!string.IsNullOrEmpty(SelectedUserRole))
            {
                var alert = await eAMDialogService.ShowAlertAsync(new Alert
                {
                    PopUpHeader = AppResource.ChangeUsrAccessText,
                    Title = AppResource.ChangeUsrAccessText,
                    PrimaryText = AppResource.ChangeUsrAccessMessageText,
                    OKText = AppResource.OKText,
                    CancelText = AppResource.CancelText
                });
                // Cancelling the dialog leaves the change-access popup open and sends nothing.
                if (alert)
                {
                    ActivityView = true;
                    ChangeAccessPopUp = false;

                    // The request model carries only the member's id and the new role.
                    GroupMemberModel groupMember = new GroupMemberModel
                    {
                        EpicId = SelectedGroupMember.EpicId,
                        UserType = SelectedUserRole
                    };

                    PopUpParams popUpParams = new PopUpParams();
                    popUpParams.Header = AppResource.ChangeAccessText;
                    popUpParams.Icon = "AlertPopupIcon";

                    var resp = await WebService.UpdateMember(4, Group.Id, groupMember);
                    if (resp.ResponseCode != null)
                    {
                        if (resp.ResponseCode.Equals("ERRCD00"))
                        {
                            // Finds the member case-insensitively in the bound collection and
                            // updates that entry in place; the list is not reloaded.
                            var existingUser = GroupMemberCollection.FirstOrDefault(u => u.EpicId.Equals(SelectedGroupMember.EpicId, StringComparison.OrdinalIgnoreCase));

                            int i = GroupMemberCollection.IndexOf(existingUser);

                            GroupMemberCollection[i].UserType = SelectedUserRole;
                            // Picks the icon for the new role; for example, "Contractor" gives
                            // "ContractorIcon".
                            string x = GetNewMemberIcon(SelectedUserRole);
                            GroupMemberCollection[i].UserImage = x;

                            popUpParams.Icon = "SuccessPopupIcon";
                            popUpParams.PrimaryText = AppResource.SuccessText;
                            popUpParams.SecondaryText.Add(AppResource.ChangeUsrAccessMsgText);
                            SetInfoAlertPopupOptions(popUpParams);
                            ShowInfoAlertPopUp = true;
                        }
                        else
                        {
                            popUpParams.PrimaryText = AppResource.ErrorText;
                            popUpParams.SecondaryText.Add(AppResource.ErrorOccuredText);
                            SetInfoAlertPopupOptions(popUpParams);
                            ShowInfoAlertPopUp = true;
                        }
                    }
                    else
                    {
                        popUpParams.PrimaryText = AppResource.ErrorText;
                        popUpParams.SecondaryText.Add(AppResource.ErrorOccuredText);
                        SetInfoAlertPopupOptions(popUpParams);
                        ShowInfoAlertPopUp = true;
                    }
                    // The busy flag is cleared on every reply path after confirmation.
                    ActivityView = false;
                }
            }
            else
            {
                // This reminder has no cancel label, so only an OK button is offered.
                await eAMDialogService.ShowAlertAsync(new Alert
                {
                    Title = AppResource.SelectedUsrAccessText,
                    PrimaryText = AppResource.SelectedUsrAccessMessageText,
                    OKText = AppResource.OKText
                });
            }
        });

        /// <summary>
        /// Closes the group menu before opening the role help popup; ClosePopupClicked's default
        /// case closes it.
        /// </summary>
        public ICommand OpenUserRoleHelpCommand => new Command(param =>
        {
            ShowGroupMenus = false;
            ShowUserRoleHelpPopUp = true;
        });

        #endregion

        #region User Role Selection Helpers

        /// <summary>
        /// Maps a role string to its member icon name by exact, case-sensitive match. For example,
        /// "Buyer" gives "ProductUsersIcon" and "Technician" gives "TechnicianIcon".
        /// </summary>
        string GetNewMemberIcon(string role)
        {
            string k = string.Empty;
            switch (role)
            {
                case "Admin":
                    k = "ProductMemberIcon";
                    break;

                case "Read Only":
                    k = "ReadOnlyIcon";
                    break;

                case "Buyer":
                    k = "ProductUsersIcon";
                    break;

                case "Contractor":
                    k = "ContractorIcon";
                    break;

                case "Technician":
                    k = "TechnicianIcon";
                    break;

                // Unknown roles and null fall back to the read-only icon, so the method always
                // returns an icon name.
                default:
                    k = "ReadOnlyIcon";
                    break;
            }
            return k;
        }

        #endregion
    }
}
