/*
 * Code-behind for a page that lists the user's projects in one of two modes. In browse mode,
 * tapping a project opens its detail page. In pick mode, tapping a project asks the user to
 * confirm adding a product to it. The constructor gives the view model commands that call back
 * into the page, so the view model can refresh the count label, show alerts, toggle the busy
 * overlay and close menus. Each time the page appears it clears the list and reloads it, unless no
 * user is signed in. Row menus pass the project title to the view model, which then supplies
 * SelectedProject for editing and deleting.
 */
using System;
using System.Collections.Generic;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ProjectListPage : ContentPage
    {
        private ProjectListViewModel vm;
        /// <summary>
        /// Callers set this and productModelToAdd before the page appears. OnAppearing reads it to
        /// choose the title and show the selector, and ItemTapped reads it to choose between the
        /// confirm popup and navigation.
        /// </summary>
        public bool shouldAddProductToProj = false;
        public ProductModel productModelToAdd;
        public ProjectModel selectedProjectModel;


        public ProjectListPage()
        {
            InitializeComponent();
            vm = new ProjectListViewModel();

            BindingContext = vm;
            // The list is bound to the view model's own collection, so clearing and refilling it
            // in OnAppearing shows up without resetting ItemsSource.
            listView.ItemsSource = vm.ProjectModelCollection;

            // These commands are how the view model reaches back into the page, because it holds
            // no reference to the page's controls.
            vm.CloseActionSheetCommand = new Command(CloseActionSheet);
            vm.UpdateProjectsCount = new Command(updateProjectsListCount);
            vm.ShowAlertCommand = new Command<Dictionary<string, string>>(ShowAlert);
            vm.ShowActivityViewCommand = new Command<bool>(ShowActivityView);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (shouldAddProductToProj)
            {
                Title = "Add to Project";
                SelectProjectView.IsVisible = true;
            }
            else
            {
                Title = "My Projects";
                SelectProjectView.IsVisible = false;
            }

            // Without a signed-in user the method returns before clearing or fetching, so whatever
            // the list already held stays on screen.
            if (App.CurrentUser == null)
            {
                DisplayAlert("Sorry", "Kindly register to use this functionality.", "Ok");
                return;
            }
            // The list is emptied before GetProjects runs, so each appearance starts the fetch
            // from an empty list.
            vm.ProjectModelCollection.Clear();
            Device.BeginInvokeOnMainThread(async () =>
            {
                await vm.GetProjects();
            });
        }

        private void updateProjectsListCount()
        {
            // Shows the current number of items as text; for example, three loaded projects show
            // "3".
            CountLabel.Text = vm.ProjectModelCollection.Count.ToString();
        }

        private void ShowAlert(Dictionary<string, string> alertDict)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                ActivityView.IsVisible = false;
                // The dictionary must hold the keys "type" and "errorMessage", or the indexer
                // throws. The page is popped after the alert is closed, so any result reported
                // this way also leaves this page.
                await DisplayAlert(alertDict["type"].ToString(), alertDict["errorMessage"].ToString(), "Ok");
                await Navigation.PopAsync();
            });
        }

        private void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Kept in a field because PopUpAddBtnClicked sends it later, once the user confirms
            // the popup.
            selectedProjectModel = (ProjectModel)e.Item;
            if (shouldAddProductToProj)
            {
                ProductProjectDetailLbl.Text = "Product " + productModelToAdd.catalogNumber + " will be added to the " + selectedProjectModel.projectName + ".";
                PopupAddToProject.IsVisible = true;
                return;
            }
            // This local vm hides the page's field and is handed to the new ProjectPage.
            var vm = new ProjectViewModel(selectedProjectModel);
            Navigation.PushAsync(new ProjectPage(vm));
        }

        //Menus tap

        private void MoreToolBarItemClicked(object sender, EventArgs e)
        {
            if (App.CurrentUser == null)
            {
                DisplayAlert("Sorry", "Kindly register to use this functionality.", "Ok");
                return;
            }
            // The same toolbar button both opens and closes the main menu.
            if (MainActionSheetView.IsVisible)
            {
                MainActionSheetView.IsVisible = false;
            }
            else
            {
                MainActionSheetView.IsVisible = true;
            }
        }

        private void BlankAreaTapped(object sender, EventArgs e)
        {
            CloseActionSheet();
        }

        private async void PopUpAddBtnClicked(object sender, EventArgs e)
        {
            ActivityView.IsVisible = true;
            // The overlay is shown here but not hidden here; it goes away only when the view model
            // calls ShowActivityViewCommand or ShowAlertCommand.
            await vm.AddProductToProjectCall(selectedProjectModel, productModelToAdd);
        }

        private void ShowActivityView(bool show)
        {
            // The view model may call this from a background thread, so the change is marshalled
            // to the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                ActivityView.IsVisible = show;                
            });

        }
        private void PopUpCancelBtnClicked(object sender, EventArgs e)
        {
            PopupAddToProject.IsVisible = false;
        }

        private void RowMenuClicked(object sender, EventArgs e)
        {
            // The tapped ImageButton carries the project title in ClassId, and the view model
            // resolves that title to SelectedProject, which EditTapped and DeleteTapped then use.
            string selectedTitle = (sender as ImageButton).ClassId;
            RowActionSheetTitleLabel.Text = selectedTitle;
            vm.SetSelectedProject(selectedTitle);
            RowActionSheetView.IsVisible = true;
        }
        private void ShowRowActionSheet(string title)
        {
            RowActionSheetTitleLabel.Text = title;
            RowActionSheetView.IsVisible = true;
        }

        private void EditTapped(object sender, EventArgs e)
        {
            // The selected project goes to the edit page, whereas CreateNewProjectTapped passes
            // null.
            var newProjVM = new NewProjectViewModel(vm.SelectedProject);
            Navigation.PushAsync(new NewProjectPage(newProjVM));
            CloseActionSheet();
        }
        async private void DeleteTapped(object sender, EventArgs e)
        {
            try
            {
                bool answer = await DisplayAlert("Confirmation", "Do you really want to delete this project?", "Ok", "Cancel");
                if (answer)
                {
                    // Errors from the confirm or the delete are only written to the console, and
                    // the menus then stay open.
                    await vm.DeleteMyProject(vm.SelectedProject, "DELETE");
                    CloseActionSheet();
                }
            }
            catch (Exception ex) { Console.WriteLine(" DeleteTapped " + ex.Message); }
        }


        private void CloseActionSheet()
        {
            MainActionSheetView.IsVisible = false;
            RowActionSheetView.IsVisible = false;
        }
        private void CreateNewProjectTapped(object sender, EventArgs e)
        {
            // Passes null where EditTapped passes a view model built from a project.
            Navigation.PushAsync(new NewProjectPage(null));
            CloseActionSheet();
        }
        private void MyProfileClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MyProfilePage());
        }
    }
}
