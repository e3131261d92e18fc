/*
 * Holds the scanner screen's bindable state: scanning, analyzing, flash, front camera and the last
 * ZXing Result. It reports the outcome to subscribers through OnScanCompleted. QRScanResultCommand
 * raises the event with true and the current Result, and CloseScannerCommand raises it with false
 * and an empty string. The front-camera choice is saved in Preferences under "useFrontCamera", and
 * each setter raises a change notification only when the value actually differs.
 */
using Dallatia.Mobile.EAM.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using ZXing;
using Prism.Services;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class ScannerViewModel : BaseViewModel
    {
        private bool isScanning = true;
        private bool isFlashOn;
        private bool isAnalyzing = true;
        private bool useFrontCamera;
        /// <summary>
        /// Stays null until something assigns Result, so a scan-result command fired before that
        /// passes null to subscribers.
        /// </summary>
        private Result result = null;        

        public ScannerViewModel()
        {            
            // Reads the saved choice with false as the default. Because the field already starts
            // false, the setter writes back to Preferences only when the stored value is true.
            UseFrontCamera = Preferences.Get("useFrontCamera", false);
        }
        /// <summary>
        /// The first argument of ScannerEventArgs tells subscribers whether a scan result (true) or
        /// a close (false) ended the scanner.
        /// </summary>
        public event EventHandler<ScannerEventArgs> OnScanCompleted;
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

        public Result Result
        {
            get { return result; }
            set
            {
                if (!Equals(result, value))
                {
                    result = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsScanning
        {
            get => isScanning;
            set
            {
                if (!Equals(isScanning, value))
                {
                    isScanning = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsAnalyzing
        {
            get => isAnalyzing;
            set
            {
                if (!Equals(isAnalyzing, value))
                {
                    isAnalyzing = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsFlashOn
        {
            get => isFlashOn;
            set
            {
                if (!Equals(isFlashOn, value))
                {
                    isFlashOn = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Each read of this expression-bodied property builds a new Command instance.
        /// </summary>
        public ICommand QRScanResultCommand => new Command(() =>
        {            
            OnScanCompleted?.Invoke(this, new ScannerEventArgs(true,Result));
        });

        public ICommand ToggleFlashCommand => new Command(() =>
        {
            // Goes through the property rather than the field so the flash binding is notified.
            IsFlashOn = !isFlashOn;
        });

        public ICommand CloseScannerCommand => new Command(() =>
        {            
            OnScanCompleted?.Invoke(this, new ScannerEventArgs(false, string.Empty));            
        });
    }
}
