/*
 * Holds the state of the regional notice checkbox and saves it as the "ShowRegionalPopup"
 * preference each time the check command runs.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class RegionalNoticeViewModel : BaseViewModel
    {
        private bool isSelected;
        public RegionalNoticeViewModel()
        {
        }

        public bool IsSelected {
            get => isSelected;
            set {
                if (isSelected != value) {
                    isSelected = value; RaisePropertyChanged("IsSelected");
                }
            }
        }

        public ICommand ShowRegionalNoticeCheckCommand {
            get {
                return new Xamarin.Forms.Command(() => {
                    // Each execution flips IsSelected and then writes the new value, so after a
                    // tap the stored preference matches the checkbox.
                    IsSelected = !IsSelected;
                    Preferences.Remove("ShowRegionalPopup");
                    Preferences.Set("ShowRegionalPopup", IsSelected);
                });
            }
        }
    }
}
