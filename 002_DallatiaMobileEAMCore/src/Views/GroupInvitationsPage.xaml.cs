using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The group invitations: the ones sent to the user, or for the group's admin the ones the
    /// group has sent.
    /// </summary>
    public partial class GroupInvitationsPage : ContentPage
    {
        GroupInvitationsViewModel vm;

        public GroupInvitationsPage()
        {
            InitializeComponent();
            vm = new GroupInvitationsViewModel(this);
            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Device.BeginInvokeOnMainThread(async () =>
            {
                vm.ActivityView = true;
                await vm.GetGroupInvitations();
                vm.ActivityView = false;
            });
        }

        /// <summary>
        /// Selects the tapped invitation: the admin gets the delete menu, an invited user the join
        /// and reject menu.
        /// </summary>
        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var invite = (GroupInvitationModel)e.Item;
            vm.GroupInvite = invite;
            vm.GroupName = invite.GroupName;
            vm.GroupDesc = invite.GroupDesc;
            vm.DisplayName = invite.DisplayName;
            if (vm.IsAdmin)
            {
                vm.ShowAdminMenu = true;
            }
            else
            {
                vm.ShowAcceptRejectMenu = true;
            }
        }
    }
}
