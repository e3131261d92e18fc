/*
 * Bindable group record read from service JSON with "v"-prefixed keys. Id, Name, Description,
 * IsAdmin, ImageSource and Role notify only when the new value differs. The remaining properties
 * are plain, so replacing them does not refresh bound views. Error fields sit on the same type, so
 * a failed reply deserializes into a GroupModel as well.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GroupModel : BindableBase
    {
        private string id;
        private string name;
        private string description;
        private bool isAdmin;
        private string imageSource;
        private string role;

        /// <summary>
        /// The attribute maps the service key "vGroupId" onto Id; the other "v" keys work the same
        /// way.
        /// </summary>
        [JsonProperty("vGroupId")]
        public string Id
        {
            get => id;
            set
            {
                if (value != id)
                {
                    id = value;
                    RaisePropertyChanged(nameof(Id));
                }
            }
        }

        [JsonProperty("vGroupName")]
        public string Name
        {
            get => name;
            set
            {
                if (value != name)
                {
                    name = value;
                    RaisePropertyChanged(nameof(Name));
                }
            }
        }

        [JsonProperty("vGroupDescription")]
        public string Description
        {
            get => description;
            set
            {
                if (value != description)
                {
                    description = value;
                    RaisePropertyChanged(nameof(Description));
                }
            }
        }

        [JsonProperty("vMasterUserID")]
        public string MasterUserId { get; set; }
        /// <summary>
        /// Kept as the string received; it is not parsed into a number here.
        /// </summary>
        [JsonProperty("vRemainingTokens")]
        public string RemainingTokens { get; set; }

        public bool IsAdmin
        {
            get => isAdmin;
            set
            {
                if (value != isAdmin)
                {
                    isAdmin = value;
                    RaisePropertyChanged(nameof(IsAdmin));
                }
            }
        }

        public string ImageSource
        {
            get => imageSource;
            set
            {
                if (value != imageSource)
                {
                    imageSource = value;
                    RaisePropertyChanged(nameof(ImageSource));
                }
            }
        }

        public string Role
        {
            get => role;
            set
            {
                if (value != role)
                {
                    role = value;
                    RaisePropertyChanged(nameof(Role));
                }
            }
        }

        /// <summary>
        /// These properties have no JsonProperty, so Json.NET binds them only if the JSON happens
        /// to carry matching names; otherwise they keep their defaults until code sets them.
        /// </summary>
        public bool IsNotPartOfGroup { get; set; }
        public string NotPartOfGroupImg { get; set; }

        public bool ShowError { get; set; }
        /// <summary>
        /// ShowError is not derived from ErrorCode or ErrorMsg; code that reads the error sets it.
        /// </summary>
        [JsonProperty("errorMessage")]
        public string ErrorMsg { get; set; }
        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
        /// <summary>
        /// Null until assigned, and replacing it raises no notification.
        /// </summary>
        public List<GroupMemberModel> GroupMemberList { get; set; }
    }
}
