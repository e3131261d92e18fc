using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    /// <summary>
    /// Shows a project's notes; the pen enables editing and the disk saves them through
    /// UpdateEpasProjects.
    /// </summary>
    public class NoteViewModel : BaseViewModel
    {
        #region
        private ProjectModel project;
        private string notes;
        private bool isEditing;
        public ICommand EditCommand => new Command(() => IsEditing = true);
        public ICommand SaveCommand => new Command(SaveNotes);
        #endregion

        #region-----properties-----
        public string Notes {
            get => notes;
            set {
                if (notes != value) {
                    notes = value; RaisePropertyChanged("Notes");
                }
            }
        }

        public bool IsEditing {
            get => isEditing;
            set {
                if (isEditing != value) {
                    isEditing = value; RaisePropertyChanged("IsEditing");
                }
            }
        }
        #endregion

        #region------constructor for used initilization---
        public NoteViewModel(ProjectModel projectModel)
        {
            project = projectModel;
            Notes = project.notes;
            Title = AppResource.NotesText;
        }
        #endregion

        #region -----------Methods---------
        /// <summary>
        /// The whole project is sent again with action "UPDATE", carrying the new notes.
        /// </summary>
        private async void SaveNotes()
        {
            ActivityView = true;
            project.notes = Notes;
            var response = await WebService.UpdateEpasProjects(project, "UPDATE");
            ActivityView = false;
            if ((response.ContainsKey("errorCode") && response["errorCode"].ToString() == "ERRCD00") || (response.ContainsKey("statusCD") && response["statusCD"].ToString() == "ERRCD00"))
            {
                IsEditing = false;
                await PopupDialogService.ShowDialogAsync(AppResource.SuccessText, AppResource.ProjSuccAddProjText, AppResource.OKText);
            }
            else {
                var msg = response.ContainsKey("errorMessage") ? response["errorMessage"]?.ToString() : AppResource.StandardError;
                await PopupDialogService.ShowDialogAsync(AppResource.ErrorText, msg, AppResource.OKText);
            }
        }
        #endregion
    }
}
