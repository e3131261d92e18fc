/*
 * Shows a regional notice as a dialog whose Proccess result gives the choice back to whoever
 * awaits it: OK sets true and Cancel sets false.
 */
using System;
using Dallatia.Mobile.EAM.Core.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dallatia.Mobile.EAM.Core.ViewModels;




namespace Dallatia.Mobile.EAM.Core.Views
{
    public partial class RegionalNoticePopup : DialogBase
    {
        RegionalNoticeViewModel vm { get; set; }

        public RegionalNoticePopup()
        {
            InitializeComponent();

            vm = new RegionalNoticeViewModel();
            BindingContext = vm;
            OKButton.Clicked += (object sender, EventArgs args) =>
            {
                Proccess.SetResult(true);
            };
            CancelButton.Clicked += (object sender, EventArgs args) =>
            {
                Proccess.SetResult(false);
            };
        }
    }
}
