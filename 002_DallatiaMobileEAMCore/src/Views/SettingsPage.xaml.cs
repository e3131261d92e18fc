/*
 * Settings screen that creates its own `SettingsViewModel` in the constructor and binds it as
 * BindingContext, keeping the instance in `vm`.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Dallatia.Mobile.EAM.Core.Services;
using Dallatia.Mobile.EAM.Core.ViewModels;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dallatia.Mobile.EAM.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        SettingsViewModel vm;

        public SettingsPage()
        {
            InitializeComponent();
            vm = new SettingsViewModel();
            BindingContext = vm;
        }
    }
}
