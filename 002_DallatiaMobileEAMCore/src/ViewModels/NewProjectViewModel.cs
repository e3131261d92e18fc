using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// Creates a project when given none, else edits the given one, and saves it through
    /// UpdateEpasProjects.
    /// </summary>
    public class NewProjectViewModel : BaseViewModel
    {
        #region
        private ProjectModel project;
        private bool isNewProject;
        /// <summary>
        /// Set by the page; closes it after a successful save.
        /// </summary>
        public ICommand PopNavigationCommand;
        public ICommand SaveCommand => new Command(SaveProject);
        #endregion

        #region-----properties-----
        //used to bind the project fields on ui
        public ProjectModel Project {
            get => project;
            set {
                if (project != value) {
                    project = value; RaisePropertyChanged("Project");
                }
            }
        }
        #endregion

        #region------constructor for used initilization---
        public NewProjectViewModel(ProjectModel projectModel)
        {
            isNewProject = projectModel == null;
            Project = projectModel ?? new ProjectModel { startDate = DateTime.Today, endDate = DateTime.Today };
            Title = isNewProject ? AppResource.CreateNewProjText : AppResource.EditText;
        }
        #endregion

        #region -----------Methods---------
        /// <summary>
        /// A new project is sent with action "ADD", an edited one with "UPDATE"; on success the
        /// service sends "ProjectUpdated", which reloads the project list.
        /// </summary>
        private async void SaveProject()
        {
            ActivityView = true;
            var response = await WebService.UpdateEpasProjects(Project, isNewProject ? "ADD" : "UPDATE");
            ActivityView = false;
            if ((response.ContainsKey("errorCode") && response["errorCode"].ToString() == "ERRCD00") || (response.ContainsKey("statusCD") && response["statusCD"].ToString() == "ERRCD00"))
            {
                PopNavigationCommand.Execute(null);
            }
            else {
                var msg = response.ContainsKey("errorMessage") ? response["errorMessage"]?.ToString() : AppResource.StandardError;
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, msg, AppResource.OKText);
            }
        }
        #endregion
    }
}
