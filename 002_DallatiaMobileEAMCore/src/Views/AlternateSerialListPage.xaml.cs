using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The alternate serials a search found. The view model takes them, and the navigation to
    /// open a product with, from App, where the caller left them just before the push.
    /// </summary>
    public partial class AlternateSerialListPage : ContentPage
    {
        public AlternateSerialListPage()
        {
            InitializeComponent();
            BindingContext = new AlternateSerialListViewModel(null);
        }
    }
}
