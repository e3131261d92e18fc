using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The manufacturing documents of the order of the product in App.BoMComponent. Its view model
    /// needs the page's navigation service, so the XAML autowires it.
    /// </summary>
    public partial class EnoviaDocumentListPage : ContentPage
    {
        public EnoviaDocumentListPage()
        {
            InitializeComponent();
        }
    }
}
