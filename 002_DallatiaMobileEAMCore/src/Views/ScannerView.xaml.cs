/*
 * Code-behind for the scanner content view; it only loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class ScannerView : ContentView
    {
        public ScannerView()
        {
            InitializeComponent();
        }
    }
}
