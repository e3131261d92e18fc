/*
 * Code-behind that only loads the page's XAML. Its ListView selection handler is empty, so
 * selecting an item runs no code here.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddProductUsersPage : ContentPage
    {
        public AddProductUsersPage()
        {
            InitializeComponent();
        }
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
    }

}
