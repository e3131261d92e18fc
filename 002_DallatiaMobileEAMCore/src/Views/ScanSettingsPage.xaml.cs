/*
 * Code-behind for the scan settings page; it only loads the layout defined in XAML.
 */
using Dallatia.Mobile.EAM.Core.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ScanSettingsPage : ContentPage
    {
        public ScanSettingsPage()
        {
            InitializeComponent();
        }

    }
}
