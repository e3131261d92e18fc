/*
 * Holds the state behind password entry screens: three flag-and-icon pairs for the existing, new
 * and retyped password fields, flipped through one tap command that a string parameter steers. It
 * also has two pass-through calls to WebService for forgot-password and change-password requests.
 * Every property raises a change notification by name so bound views refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dallatia.Mobile.EAM.Core.Models;
using Dallatia.Mobile.EAM.Core.Resources;
using Newtonsoft.Json;
using Prism.Navigation;
using Xamarin.Forms;
using System.Windows.Input;
using System;

namespace Dallatia.Mobile.EAM.Core.ViewModels
{
    public class AccountRecoveryViewModel : BaseViewModel
    {
        /// <summary>
        /// All three pairs start with the flag true and the "ShowPass.png" icon. This is the same
        /// pairing the tap command sets whenever a flag flips back to true.
        /// </summary>
        public AccountRecoveryViewModel()
        {
            IsPasswordExisting = true;
            ShowHideExistingIcon = "ShowPass.png";
            IsPasswordNew = true;
            ShowHideNewIcon = "ShowPass.png";
            IsPasswordRetype = true;
            ShowHideRetypeIcon = "ShowPass.png";
        }

        /// <summary>
        /// The WebService dictionary is returned as is, so callers read its error or status keys
        /// themselves. Any exception from the service call reaches the awaiting caller.
        /// </summary>
        public async Task<Dictionary<string, string>> ForgotPasswordCall(string email)
        {
            var dict = await WebService.forgotPassword(email);
            return dict;
        }

        /// <summary>
        /// Works the same way as ForgotPasswordCall, with the old password passed before the new
        /// one.
        /// </summary>
        public async Task<Dictionary<string, string>> ChangePasswordCall(string oldPasswrd, string newPasswrd)
        {
            var dict = await WebService.changePassword(oldPasswrd, newPasswrd);
            return dict;
        }

        /// <summary>
        /// Flag for the existing-password field, kept in step with ShowHideExistingIcon by
        /// ShowHideTapCommand.
        /// </summary>
        private bool _isPasswordExisting;
        public bool IsPasswordExisting
        {
            get { return _isPasswordExisting; }
            set
            {
                _isPasswordExisting = value;
                this.RaisePropertyChanged("IsPasswordExisting");
            }
        }

        private string showHideExistingIcon;
        public string ShowHideExistingIcon
        {
            get { return showHideExistingIcon; }
            set
            {
                showHideExistingIcon = value;
                this.RaisePropertyChanged("ShowHideExistingIcon");
            }
        }

        private bool _isPasswordNew;
        public bool IsPasswordNew
        {
            get { return _isPasswordNew; }
            set
            {
                _isPasswordNew = value;
                this.RaisePropertyChanged("IsPasswordNew");
            }
        }

        private string showHideNewIcon;
        public string ShowHideNewIcon
        {
            get { return showHideNewIcon; }
            set
            {
                showHideNewIcon = value;
                this.RaisePropertyChanged("ShowHideNewIcon");
            }
        }

        private bool _isPasswordRetype;
        public bool IsPasswordRetype
        {
            get { return _isPasswordRetype; }
            set
            {
                _isPasswordRetype = value;
                this.RaisePropertyChanged("IsPasswordRetype");
            }
        }

        private string showHideRetypeIcon;
        public string ShowHideRetypeIcon
        {
            get { return showHideRetypeIcon; }
            set
            {
                showHideRetypeIcon = value;
                this.RaisePropertyChanged("ShowHideRetypeIcon");
            }
        }

        /// <summary>
        /// Unlike the other setters here, this one raises the notification only when the value
        /// actually changes.
        /// </summary>
        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command. The parameter picks the pair to flip
        /// and is matched case-sensitively against "Existing", "New" and "ReType". A non-string
        /// parameter becomes null through "as", and it does nothing, just like any other unmatched
        /// value.
        /// </summary>
        public ICommand ShowHideTapCommand
        {
            get
            {
                return new Command((param) =>
                {
                    var s = param as string;
                    switch (s)
                    {
                        case "Existing":
                            IsPasswordExisting = !IsPasswordExisting;
                            // The icon follows the new flag value: true gives "ShowPass.png" and
                            // false gives "HidePass.png".
                            ShowHideExistingIcon = IsPasswordExisting ? "ShowPass.png" : "HidePass.png";
                            break;
                        case "New":
                            IsPasswordNew = !IsPasswordNew;
                            ShowHideNewIcon = IsPasswordNew ? "ShowPass.png" : "HidePass.png";
                            break;
                        case "ReType":
                            IsPasswordRetype = !IsPasswordRetype;
                            ShowHideRetypeIcon = IsPasswordRetype ? "ShowPass.png" : "HidePass.png";
                            break;
                    }
                });
            }
        }
    }

}
