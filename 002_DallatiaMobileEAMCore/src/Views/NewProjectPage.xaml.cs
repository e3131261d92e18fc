using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// Project form: a null view model opens it for creating a project, else it edits the view
    /// model's project.
    /// </summary>
    public partial class NewProjectPage : ContentPage
    {
        private NewProjectViewModel vm;

        public NewProjectPage(NewProjectViewModel newProjVM)
        {
            InitializeComponent();
            vm = newProjVM ?? new NewProjectViewModel(null);
            BindingContext = vm;
            vm.PopNavigationCommand = new Command(async () => await Navigation.PopAsync());
        }
    }
}
