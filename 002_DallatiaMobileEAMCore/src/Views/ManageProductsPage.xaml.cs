using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The products the user manages. Its view model needs the page's navigation service, so the
    /// XAML autowires it.
    /// </summary>
    public partial class ManageProductsPage : ContentPage
    {
        public ManageProductsPage()
        {
            InitializeComponent();
        }
    }
}
