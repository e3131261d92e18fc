using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// A project's free-text notes, edited and saved through the view model.
    /// </summary>
    public partial class NotePage : ContentPage
    {
        public NotePage(NoteViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }
    }
}
