/*
 * Code-behind for a group screen that builds one MyGroupViewModel from the page's Navigation,
 * binds it, and drives it from UI events. On the first appearance with no members loaded, it
 * fetches the group info while an activity indicator shows. Menu and popup handlers flip
 * visibility flags on the view model and close open menus before acting. One popup both creates
 * and edits a group: the view model's Group.Id decides which call runs. Radio-button handlers
 * write the chosen role into SelectedUserRole, and a text handler tracks how many description
 * characters remain.
 */
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Dallatia.Mobile.EAM.Core.Models;

namespace Dallatia.Mobile.EAM.Core.Views
{
	public partial class GroupPage : ContentPage
	{
		/// <summary>
		/// Created once in the constructor and shared by every handler, so all popups and lists
		/// read and write the same state.
		/// </summary>
		MyGroupViewModel myGroupVM;
		public GroupPage()
		{
			InitializeComponent();
			myGroupVM = new MyGroupViewModel(Navigation);
			BindingContext = myGroupVM;
			// The list is bound straight to the view model's collection; OnAppearing checks its
			// Count to decide whether a load is needed.
			lvGroupMembers.ItemsSource = myGroupVM.GroupMemberCollection;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Loading only when the collection is empty keeps a return to this page from fetching
			// again; ActivityView is raised before the await and lowered after it.
			if (myGroupVM.GroupMemberCollection.Count == 0)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					myGroupVM.ActivityView = true;
					await myGroupVM.GetGroupInfo();
					myGroupVM.ActivityView = false;
				});
			}
		}

		/// <summary>
		/// Toggles the group menu: a visible menu is hidden, a hidden one is shown.
		/// </summary>
		void Open_Group_Menu(object sender, EventArgs e)
		{
			if (myGroupVM.ShowGroupMenus)
				myGroupVM.ShowGroupMenus = false;
			else
				myGroupVM.ShowGroupMenus = true;
		}

		/// <summary>
		/// Called first by most handlers so that neither the group nor the member menu stays open
		/// behind the next action.
		/// </summary>
		void HideGroupMenus()
		{
			myGroupVM.ShowGroupMenus = false;
			myGroupVM.ShowMemberMenus = false;
		}

		void Close_Popups(object sender, EventArgs e)
		{
			HideGroupMenus();
		}

		void GotoInvitations(object sender, EventArgs e)
		{
			HideGroupMenus();
			Navigation.PushAsync(new GroupInvitationsPage());
		}

		void Sort_Group_Members(object sender, EventArgs e)
		{
			HideGroupMenus();
			myGroupVM.SortGroupMembers();
			// Points the list back at the view model's collection after sorting, so the list shows
			// whatever collection it now holds.
			lvGroupMembers.ItemsSource = myGroupVM.GroupMemberCollection;
		}

		void Open_Member_Menu(object sender, EventArgs e)
		{
			HideGroupMenus();
			// The member comes from the tapped button's parent StackLayout's BindingContext, so
			// the button must sit directly in a StackLayout bound to a GroupMemberModel, or these
			// casts throw.
			var mem = (GroupMemberModel)((StackLayout)((ImageButton)sender).Parent).BindingContext;
			myGroupVM.SelectedGroupMember = mem;
			memberNameMenu.Text = mem.FullName;
			popupMemberMenus.IsVisible = true;
		}

		void ModifyGroupDedails(object sender, EventArgs e)
		{
			HideGroupMenus();
			// Only admins get the popup prefilled with the current name and description; everyone
			// else gets an alert instead.
			if (myGroupVM.Group.IsAdmin)
			{
				mkEdtNewGroupHdr.Text = AppResource.EditGroupDetailsText;
				newGroupName.Text = myGroupVM.Group.Name;
				newGroupDesc.Text = myGroupVM.Group.Description;
				MakeNewGroupPopUp.IsVisible = true;
			}
			else
				Device.BeginInvokeOnMainThread(async () =>
				{ await DisplayAlert("Not a group admin", "Only group admin or master user can update the group details.", "Ok"); });
		}

		public async void CreateNewGroupClicked(object sender, EventArgs e)
		{
			try
			{
				// Both fields must hold non-whitespace text; the popup is hidden before the async
				// work is queued.
				if (!string.IsNullOrWhiteSpace(newGroupName.Text) && !string.IsNullOrWhiteSpace(newGroupDesc.Text))
				{
					mkNewGrpError.IsVisible = false;
					MakeNewGroupPopUp.IsVisible = false;

					Device.BeginInvokeOnMainThread(async () =>
					{
						myGroupVM.ActivityView = true;

						// An empty Id means no group exists yet, so the trimmed values create one;
						// otherwise they update the existing group.
						if (string.IsNullOrEmpty(myGroupVM.Group.Id))
							await myGroupVM.MakeNewGroup(newGroupName.Text.Trim(), newGroupDesc.Text.Trim());
						else
							await myGroupVM.UpdateGroupDetails(newGroupName.Text.Trim(), newGroupDesc.Text.Trim());

						myGroupVM.ActivityView = false;
						newGroupName.Text = "";
						newGroupDesc.Text = "";
					});
				}
				else
				{
					mkNewGrpError.IsVisible = true;
					mkNewGrpErrorMsg.Text = "Missing required information";
				}
			}
			catch (Exception)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{ await DisplayAlert("Error", "Error while capturing of the group details. Please contact system admin.", "Ok"); });
			}
		}

		private void rdReadonly_StateChanged(object sender, StateChangedEventArgs e)
		{
			// IsChecked is a nullable bool, and only a checked state writes a role, so the button
			// being unchecked does not overwrite the new choice.
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Read only";
			}
		}
		private void rdTechnician_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Technician";
			}
		}

		private void rdContractor_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Contractor";
			}
		}

		private void rdBuyer_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Buyer";
			}
		}

		void ShowChangeUserAccess_Tapped(object sender, EventArgs e)
		{
			myGroupVM.ShowMemberMenus = false;
			myGroupVM.ChangeAccessText = AppResource.ChangeAccessUserText + myGroupVM.SelectedGroupMember.FullName;
			myGroupVM.ChangeAccessPopUp = true;
			// Seeding the role from the member's current type keeps it unchanged if nothing is
			// picked; the switch then checks the matching radio button, with unknown types falling
			// to the read-only one.
			myGroupVM.SelectedUserRole = myGroupVM.SelectedGroupMember.UserType;

			switch (myGroupVM.SelectedGroupMember.UserType)
			{
				case "Read Only":
					rdReadonly.IsChecked = true;
					break;
				case "Technician":
					rdTechnician.IsChecked = true;
					break;
				case "Contractor":
					rdContractor.IsChecked = true;
					break;
				case "Buyer":
					rdBuyer.IsChecked = true;
					break;
				case "Admin":
					rdSuperUser.IsChecked = true;
					break;
				default:
					rdReadonly.IsChecked = true;
					break;
			}
		}

		/// <summary>
		/// A second set of radio buttons uses the same pattern and writes to the same
		/// SelectedUserRole.
		/// </summary>
		private void rdNewReadOnly_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Read only";
			}
		}
		private void rdNewTechnician_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Technician";
			}
		}

		private void rdNewContractor_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Contractor";
			}
		}

		private void rdNewBuyer_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Buyer";
			}
		}

		/// <summary>
		/// Both super-user buttons map to "Admin".
		/// </summary>
		private void rdNewSuperUserText_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Admin";
			}
		}

		private void rdSuperUser_StateChanged(object sender, StateChangedEventArgs e)
		{
			if (e.IsChecked != null && (bool)e.IsChecked)
			{
				myGroupVM.SelectedUserRole = "Admin";
			}
		}


		private void newGroupDesc_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The limit is 100 characters: a 30-character description leaves 70, and an empty one
			// resets the count to 100.
			if (newGroupDesc.Text.Length > 0)
			{
				myGroupVM.LengthRemaining = 100 - newGroupDesc.Text.Length;
			}
			else
			{
				myGroupVM.LengthRemaining = 100;
			}
		}
	}
}
