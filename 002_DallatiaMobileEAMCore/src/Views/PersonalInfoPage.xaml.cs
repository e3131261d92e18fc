using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Views
{
    /// <summary>
    /// The signed-in user's personal and company details (PageList.PersonalInfo); opened from the
    /// profile page only when a user is signed in, as its view model reads App.CurrentUser.
    /// </summary>
    public partial class PersonalInfoPage : ContentPage
    {
        public PersonalInfoPage()
        {
            InitializeComponent();
            BindingContext = new PersonalInfoViewModel();
        }
    }
}
