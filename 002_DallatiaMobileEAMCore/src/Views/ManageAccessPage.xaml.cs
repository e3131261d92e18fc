using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The access switches of the product in App.BoMComponent. Its view model needs the page's
    /// navigation service, so the XAML autowires it.
    /// </summary>
    public partial class ManageAccessPage : ContentPage
    {
        public ManageAccessPage()
        {
            InitializeComponent();
        }
    }
}
