/*
 * Loads the current user's group invitations from the web service, sorts them into recency buckets
 * for a grouped list, and handles accepting, rejecting and, for the group's master user, deleting
 * one or all invitations. GetGroupInvitations is the entry point: it replaces GroupInviteList,
 * fills display names through GetInviteMemberInfo, then rebuilds GroupInviteCollection through
 * MakeGroupingInvitations. The command handlers share GroupInviteList, GroupInvite and the menu
 * and popup flags, and raise ActivityView around each web call. Accept, reject and delete-all act
 * on the first entry of GroupInviteList.GroupInvitations, so the list must have been loaded before
 * those commands are used.
 */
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

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class GroupInvitationsViewModel : BaseViewModel
    {
        /// <summary>
        /// Latest response from the web service; handlers read MasterUserId and GroupInvitations
        /// from it rather than from the grouped collection.
        /// </summary>
        GroupInviteListModel _groupInviteList;
        /// <summary>
        /// Bound list of heading groups; after a load it holds only the non-empty buckets, at most
        /// four, newest first.
        /// </summary>
        ObservableCollection<GroupInviteSortModel> _groupInviteCollection;
        bool _noInvitations;
        bool _showAcceptRejectMenu;
        string _groupName;
        bool _isAdmin;
        bool _showAdminMenu;
        bool _showAcceptRejectPopup;
        string _groupDesc;
        string _displayName;
        string _groupAdminName;
        FormattedString _joinGroupText;
        /// <summary>
        /// Busy flag: handlers set it to true before a web call and back to false once the response
        /// has been handled.
        /// </summary>
        private bool _activityView;

        public bool ActivityView
        {
            get { return _activityView; }
            set
            {
                // Notifies only on a real change, so assigning the same value again raises no
                // PropertyChanged; the other bindable properties follow the same pattern.
                if (_activityView != value)
                {
                    _activityView = value;
                    RaisePropertyChanged(nameof(ActivityView));
                }
            }
        }

        /// <summary>
        /// Filled only by GetInviteMemberInfo, when a looked-up user matches MasterUserId;
        /// JoinGroupClicked uses a fallback name while it is null.
        /// </summary>
        public MultiUserModel GroupAdminInfo { get; set; }

        public bool ShowAdminMenu
        {
            get { return _showAdminMenu; }
            set
            {
                if (_showAdminMenu != value)
                {
                    _showAdminMenu = value;
                    RaisePropertyChanged(nameof(ShowAdminMenu));
                }
            }
        }

        public GroupInviteListModel GroupInviteList
        {
            get { return _groupInviteList; }
            set
            {
                if (_groupInviteList != value)
                {
                    _groupInviteList = value;
                    RaisePropertyChanged(nameof(GroupInviteList));
                }
            }
        }

        public ObservableCollection<GroupInviteSortModel> GroupInviteCollection
        {
            get { return _groupInviteCollection; }
            set
            {
                if (_groupInviteCollection != value)
                {
                    _groupInviteCollection = value;
                    RaisePropertyChanged(nameof(GroupInviteCollection));
                }
            }
        }
        public bool NoInvitations
        {
            get { return _noInvitations; }
            set
            {
                if (_noInvitations != value)
                {
                    _noInvitations = value;
                    RaisePropertyChanged(nameof(NoInvitations));
                }
            }
        }

        public bool ShowAcceptRejectMenu
        {
            get { return _showAcceptRejectMenu; }
            set
            {
                if (_showAcceptRejectMenu != value)
                {
                    _showAcceptRejectMenu = value;
                    RaisePropertyChanged(nameof(ShowAcceptRejectMenu));
                }
            }
        }

        public string GroupName
        {
            get { return _groupName; }
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                    RaisePropertyChanged(nameof(GroupName));
                }
            }
        }

        public string GroupDesc
        {
            get { return _groupDesc; }
            set
            {
                if (_groupDesc != value)
                {
                    _groupDesc = value;
                    RaisePropertyChanged(nameof(GroupDesc));
                }
            }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    RaisePropertyChanged(nameof(DisplayName));
                }
            }
        }

        public string GroupAdminName
        {
            get { return _groupAdminName; }
            set
            {
                if (_groupAdminName != value)
                {
                    _groupAdminName = value;
                    RaisePropertyChanged(nameof(GroupAdminName));
                }
            }
        }

        public FormattedString JoinGroupText
        {
            get { return _joinGroupText; }
            set
            {
                if (_joinGroupText != value)
                {
                    _joinGroupText = value;
                    RaisePropertyChanged(nameof(JoinGroupText));
                }
            }
        }


        /// <summary>
        /// Each read builds a new Command, and none of them has a CanExecute check, so the buttons
        /// are always enabled and the handlers do their own checks.
        /// </summary>
        public ICommand ClosePopupCommand { get => new Command(ClosePopupClicked); }

        public ICommand JoinGroupCommand { get => new Command(JoinGroupClicked); }
        public ICommand RejectGroupInviteCommand { get => new Command(RejectGroupInvitationClicked); }
        public ICommand OpenAdminMenuCommand { get => new Command(OpenAdminMenuClicked); }
        public ICommand DeleteGroupInvitationCommand { get => new Command(DeleteGroupInvitationClicked); }
        public ICommand DeleteAllGroupInvitationCommand { get => new Command(DeleteAllGroupInvitationClicked); }
        public ICommand AcceptGroupInviteCommand { get => new Command(AcceptGroupInviteClicked); }

        /// <summary>
        /// Binding Properties
        /// </summary>
        /// 
        public bool IsAdmin
        {
            get { return _isAdmin; }
            set
            {
                if (_isAdmin != value)
                {
                    _isAdmin = value;
                    RaisePropertyChanged(nameof(IsAdmin));
                }
            }
        }

        public bool ShowAcceptRejectPopup
        {
            get { return _showAcceptRejectPopup; }
            set
            {
                if (_showAcceptRejectPopup != value)
                {
                    _showAcceptRejectPopup = value;
                    RaisePropertyChanged(nameof(ShowAcceptRejectPopup));
                }
            }
        }

        /// <summary>
        /// Invitation sent by DeleteGroupInvitationClicked; nothing in this class assigns it, so it
        /// must be set before that command runs.
        /// </summary>
        public GroupInvitationModel GroupInvite { get; set; }

        public INavigation Navigation { get; set; }
        public Page Page { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// View Constructor
        /// </summary>
        public GroupInvitationsViewModel(Page page)
        {
            // The page must be non-null; its Navigation is used for PopAsync after accept or
            // reject, and the page itself shows the confirmation alerts.
            Navigation = page.Navigation;
            Page = page;
            ActivityView = false;
            // Both are created here so later Clear, Add and member lookups do not meet a null
            // before the first load.
            GroupInviteCollection = new ObservableCollection<GroupInviteSortModel>();
            GroupInviteList = new GroupInviteListModel();
        }

        /// <summary>
        /// Public Methods
        /// </summary>
        public async Task GetGroupInvitations()
        {
            try
            {
                // Replaces the whole model; the flags below are all derived from this one
                // response.
                GroupInviteList = await WebService.GetGroupInvitations(App.CurrentUser.EpicId);
                // The success branch needs both the ERRCD00 code and a non-null list; a null
                // ErrorCode throws here and ends in the catch below with the error dialog.
                if (GroupInviteList.ErrorCode.Equals("ERRCD00") && GroupInviteList.GroupInvitations != null)
                {
                    if (GroupInviteList.GroupInvitations.Count > 0)
                    {
                        NoInvitations = false;
                        // Compared case-insensitively; IsAdmin is only set to true here and is not
                        // cleared in this branch, so a true value from an earlier load remains.
                        if (App.CurrentUser.EpicId.Equals(GroupInviteList.MasterUserId, StringComparison.OrdinalIgnoreCase))
                        {
                            IsAdmin = true;
                        }
                        // Passes a new list of invitee ids, which GetInviteMemberInfo extends with
                        // the master id; display names are written into the invitations before the
                        // collection is rebuilt from them.
                        await GetInviteMemberInfo((from s in GroupInviteList.GroupInvitations select s.UserId).ToList());

                        // Cleared before regrouping so repeated loads do not stack duplicate
                        // heading groups.
                        GroupInviteCollection.Clear();
                        MakeGroupingInvitations(GroupInviteList);
                    }
                    else
                    {
                        GroupInviteCollection.Clear();
                        NoInvitations = true;
                        IsAdmin = false;
                    }
                }
                else
                {
                    GroupInviteCollection.Clear();
                    NoInvitations = true;
                    IsAdmin = false;
                }
            }
            catch (Exception e)
            {
                // Any failure, including one from the web call, is logged and reported with a
                // generic dialog; NoInvitations and IsAdmin keep their previous values.
                System.Console.WriteLine(" In GetGroupInvitations method... :  " + e.Message);
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, String.Format(AppResource.ErrGrpInviteText), AppResource.OKText);
            }
        }


        private void MakeGroupingInvitations(GroupInviteListModel groupInviteListToSort)
        {
            // Four buckets, each with its own heading and InviteCount; every invitation lands in
            // exactly one of them.
            GroupInviteSortModel past24 = new GroupInviteSortModel() { Heading = AppResource.Past24HrsText, IsHeadingVisible = true };
            GroupInviteSortModel thisWeek = new GroupInviteSortModel() { Heading = AppResource.ThisWeekText, IsHeadingVisible = true };
            GroupInviteSortModel lastWeek = new GroupInviteSortModel() { Heading = AppResource.LastWeekText, IsHeadingVisible = true };
            GroupInviteSortModel twoWeeksOld = new GroupInviteSortModel() { Heading = AppResource.More2WeeksText, IsHeadingVisible = true };

            foreach (GroupInvitationModel invite in groupInviteListToSort.GroupInvitations)
            {
                // Age is local now minus LastUpdateDate. Example: 30 hours gives TotalHours 30 and
                // Days 1, so this week; 10 days goes to last week; exactly 14 days gives Days 14
                // and falls into the oldest bucket. A future date yields a negative span and
                // counts as past 24 hours.
                var subtractTime = DateTime.Now.Subtract(invite.LastUpdateDate);
                if (subtractTime.TotalHours <= 24)
                {
                    past24.Add(invite);
                    past24.InviteCount++;
                }
                else if (subtractTime.Days < 7)
                {
                    thisWeek.Add(invite);
                    thisWeek.InviteCount++;
                }
                else if (subtractTime.Days < 14)
                {
                    lastWeek.Add(invite);
                    lastWeek.InviteCount++;
                }
                else
                {
                    twoWeeksOld.Add(invite);
                    twoWeeksOld.InviteCount++;
                }
            }

            // The order of these calls fixes the display order, newest bucket first.
            AddListToCollection(past24);
            AddListToCollection(thisWeek);
            AddListToCollection(lastWeek);
            AddListToCollection(twoWeeksOld);
        }

        /// <summary>
        /// Empty buckets are dropped so no heading shows without invitations beneath it.
        /// </summary>
        private void AddListToCollection(GroupInviteSortModel model)
        {
            if (model.Count > 0)
            {
                GroupInviteCollection.Add(model);
            }
        }

        /// <summary>
        /// Looks up all ids in one call and applies each returned user either as an invitee's
        /// display name or as the admin's details. The caller's list is modified by appending the
        /// master id.
        /// </summary>
        public async Task GetInviteMemberInfo(List<string> userList)
        {
            try
            {
                if (!string.IsNullOrEmpty(GroupInviteList.MasterUserId))
                {
                    userList.Add(GroupInviteList.MasterUserId); 
                }

                // The response is read only through the Success key; any other key leaves names
                // and GroupAdminInfo unchanged.
                Dictionary<string, object> response = await WebService.MultiUserLookUp(userList);
                if (response.ContainsKey("Success"))
                {
                    // Each element is cast to MultiUserModel; an element of another type throws
                    // and ends the loop in the catch.
                    foreach (MultiUserModel user in (System.Collections.IList)response["Success"])
                    {
                        // Invitee matches are checked first, so if the master user is also an
                        // invitee GroupAdminInfo is not set from this entry.
                        if (GroupInviteList.GroupInvitations.Any(x => x.UserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase)))
                        {
                            // FindIndex returns the first matching invitation, so with duplicate
                            // UserIds only the first receives the name from Cn.
                            GroupInviteList.GroupInvitations[GroupInviteList.GroupInvitations.FindIndex(ind => ind.UserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase))].DisplayName = user.Cn;
                        }
                        else if(GroupInviteList.MasterUserId.Equals(user.DallatiaEpicIdentifier, StringComparison.OrdinalIgnoreCase))
                        {
                            GroupAdminInfo = user;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; the caller goes on to group invitations whose names
                // may be unset.
                System.Console.WriteLine(" In GetGroupMemberInfo Method  :  " + e.Message);
            }
        }

        /// <summary>
        /// Hides every overlay at once; the delete handlers call it too before their web call.
        /// </summary>
        public void ClosePopupClicked(object sender)
        {
            try
            {
                ShowAcceptRejectMenu = false;
                ShowAdminMenu = false;
                ShowAcceptRejectPopup = false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("ClosePopupClicked : " + e.Message);
            }
        }

        private void JoinGroupClicked(object sender)
        {
            try
            {
                // Swaps the action menu for the confirmation popup in one step.
                ShowAcceptRejectMenu = false;
                ShowAcceptRejectPopup = true;

                if(GroupAdminInfo != null && !string.IsNullOrEmpty(GroupAdminInfo.Cn))
                {
                    GroupAdminName = GroupAdminInfo.Cn;
                }
                else
                {
                    // This fallback is a literal string rather than an AppResource entry.
                    GroupAdminName = "Group Admin";
                }

                // Builds the popup sentence as invited text, bold group name, manage text and bold
                // admin name; GroupName is not set anywhere in this class, so it must be assigned
                // beforehand.
                JoinGroupText = new FormattedString();
                JoinGroupText.Spans.Add(new Span { Text = AppResource.InvitdToJoinText });
                JoinGroupText.Spans.Add(new Span { Text = GroupName, FontAttributes = FontAttributes.Bold, FontSize = 14 });
                JoinGroupText.Spans.Add(new Span { Text = AppResource.GrpManageText });
                JoinGroupText.Spans.Add(new Span { Text = GroupAdminName, FontAttributes = FontAttributes.Bold, FontSize = 14 });

            }
            catch (Exception e)
            {
                System.Console.WriteLine("JoinGroupClicked : " + e.Message);
            }

        }

        private void RejectGroupInvitationClicked(object sender)
        {
            try
            {
                // The work is scheduled on the main thread and this method returns at once;
                // exceptions raised inside the lambda occur after this try block has exited and
                // are not handled by its catch.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (await Page.DisplayAlert(AppResource.ConfirmText, AppResource.RejectInviteText, AppResource.OKText, AppResource.CancelText))
                    {
                        ActivityView = true;
                        ShowAcceptRejectMenu = false;
                        // The request carries the first invitation of the loaded list, not a
                        // selected item.
                        GroupInvitationModel model = GroupInviteList.GroupInvitations.FirstOrDefault();
                        Dictionary<string, object> response = await WebService.AcceptRejectGroupInvite("2", model);
                        if (response.ContainsKey("errorcode") && string.Equals("ERRCD00", response["errorcode"].ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            ShowAcceptRejectPopup = false;
                            // On success the first heading group is removed from the collection
                            // and the page is closed.
                            GroupInviteCollection.RemoveAt(0);
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            ShowAcceptRejectPopup = false;
                            await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, String.Format(AppResource.ErrorOccuredText), AppResource.OKText);
                        }
                        ActivityView = false;
                    }
                });
            }
            catch (Exception e)
            {
                System.Console.WriteLine("RejectGroupInvitationClicked : " + e.Message);
            }

        }

        private void DeleteGroupInvitationClicked(object obj)
        {
            try
            {
                // Only the master user, compared case-insensitively, gets the confirmation; anyone
                // else gets the admin-only message.
                if (App.CurrentUser.EpicId.Equals(GroupInviteList.MasterUserId, StringComparison.OrdinalIgnoreCase))
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (await Page.DisplayAlert(AppResource.ConfirmationTitle, AppResource.DelInvitGrpText, AppResource.OKText, AppResource.CancelText))
                        {
                            ClosePopupClicked(obj);
                            ActivityView = true;
                            // Sends GroupInvite, not an entry from the loaded list.
                            Dictionary<string, object> response = await WebService.AcceptRejectGroupInvite("4", GroupInvite);
                            if (response.ContainsKey("errorcode") && string.Equals("ERRCD00", response["errorcode"].ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                ShowAcceptRejectPopup = false;
                                // On success the list is fetched again, which rebuilds the groups
                                // and recomputes NoInvitations and IsAdmin.
                                await GetGroupInvitations();
                            }
                            else
                            {
                                ShowAcceptRejectPopup = false;
                                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, String.Format(AppResource.ErrorOccuredText), AppResource.OKText);
                            }
                            ActivityView = false;
                        }
                    });
                }
                else
                {
                    ShowAcceptRejectMenu = false;
                    PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.OnlyAdminGrpInviteText, AppResource.OKText);
                }

            }
            catch (Exception e)
            {
                System.Console.WriteLine("DeleteGroupInvitationClicked : " + e.Message);
            }
        }

        /// <summary>
        /// Admin-only like the single delete, but the success path updates the screen locally
        /// instead of reloading.
        /// </summary>
        private void DeleteAllGroupInvitationClicked(object obj)
        {
            try
            {
                if (App.CurrentUser.EpicId.Equals(GroupInviteList.MasterUserId, StringComparison.OrdinalIgnoreCase))
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (await Page.DisplayAlert(AppResource.ConfirmationTitle, AppResource.DelAllInvitGrpText, AppResource.OKText, AppResource.CancelText))
                        {
                            ClosePopupClicked(obj);
                            ActivityView = true;
                            GroupInvitationModel model = GroupInviteList.GroupInvitations.FirstOrDefault();
                            // Overwrites UserId on the first loaded invitation with the master id
                            // before sending, so that in-memory entry changes even if the request
                            // fails.
                            model.UserId = GroupInviteList.MasterUserId;
                            Dictionary<string, object> response = await WebService.AcceptRejectGroupInvite("3", model);
                            if (response.ContainsKey("errorcode") && string.Equals("ERRCD00", response["errorcode"].ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                                // GroupInviteList still holds the old entries after this; only the
                                // bound collection and NoInvitations change.
                                GroupInviteCollection.Clear();
                                NoInvitations = true;
                            }
                            else
                            {
                                ShowAdminMenu = false;
                                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.ErrorOccuredText, AppResource.OKText);
                            }
                            ActivityView = false;
                        }
                    });
                }
                else
                {
                    ShowAdminMenu = false;
                    PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.OnlyAdminDelInvtText, AppResource.OKText);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("DeleteAllGroupInvitationClicked : " + e.Message);
            }
        }

        /// <summary>
        /// Toggles the admin menu for admins; for other users the command does nothing.
        /// </summary>
        private void OpenAdminMenuClicked(object obj)
        {
            try
            {
                if (IsAdmin)
                {
                    if (ShowAdminMenu)
                    {
                        ShowAdminMenu = false;
                    }
                    else
                    {
                        ShowAdminMenu = true;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("OpenAdminMenuClicked : " + e.Message);
            }

        }

        /// <summary>
        /// Unlike reject, accept asks for no confirmation before calling the service with the first
        /// loaded invitation.
        /// </summary>
        private void AcceptGroupInviteClicked(object obj)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ActivityView = true;
                    GroupInvitationModel model = GroupInviteList.GroupInvitations.FirstOrDefault();
                    Dictionary<string, object> response = await WebService.AcceptRejectGroupInvite("1", model);
                    if (response.ContainsKey("errorcode") && string.Equals("ERRCD00", response["errorcode"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        ShowAcceptRejectPopup = false;
                        // Mirrors the reject path: the first heading group is removed and the page
                        // popped on success.
                        GroupInviteCollection.RemoveAt(0);
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        ShowAcceptRejectPopup = false;
                        await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, AppResource.ErrorOccuredText, AppResource.OKText);
                    }
                    ActivityView = false;
                }
                );
            }
            catch (Exception e)
            {
                // Resets the busy flag if scheduling fails; failures inside the lambda do not
                // reach this catch.
                ActivityView = false;
                System.Console.WriteLine(" AcceptGroupInviteClicked : " + e.Message);
            }
        }

    }
}
