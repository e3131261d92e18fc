/*
 * Exposes two app settings backed by Xamarin.Essentials Preferences and loads both in the
 * constructor with false as the default. The front-camera flag uses the same "useFrontCamera" key
 * that ScannerViewModel reads. HideRegionalPopup is stored under the key "ShowRegionalPopup", so a
 * stored true loads as HideRegionalPopup true. Setters write back only when the value changes.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private bool useFrontCamera;
        private bool hideRegionalPopup;

        public SettingsViewModel()
        {
            UseFrontCamera = Preferences.Get("useFrontCamera", false);
            // The value comes from the "ShowRegionalPopup" key, and the setter writes to that same
            // key, so the flag's meaning is kept as stored.
            HideRegionalPopup = Preferences.Get("ShowRegionalPopup", false);
        }

        public bool UseFrontCamera
        {
            get => useFrontCamera;
            set
            {
                if (useFrontCamera != value)
                {
                    useFrontCamera = value;
                    Preferences.Remove("useFrontCamera");
                    Preferences.Set("useFrontCamera", value);
                    RaisePropertyChanged();
                }
            }
        }

        public bool HideRegionalPopup
        {
            get => hideRegionalPopup;
            set
            {
                if (hideRegionalPopup != value)
                {
                    hideRegionalPopup = value;
                    Preferences.Remove("ShowRegionalPopup");
                    Preferences.Set("ShowRegionalPopup", value);
                    RaisePropertyChanged();
                }
            }
        }
    }
}
