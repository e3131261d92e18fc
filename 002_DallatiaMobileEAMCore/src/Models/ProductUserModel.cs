/*
 * Represents one user attached to a product, read from JSON and bound to a list view. Setting
 * UserTypeName also picks the row's icon name, and setting UserId also fills UserName; both side
 * effects write the other backing field directly, so they raise no change notification of their
 * own. The selection image and the email start with non-null defaults.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class ProductUserModel : BindableBase
    {
        #region Property
        private string userId;
        [JsonProperty("userId")]
        public string UserId
        {
            get
            {
                return userId;
            }
            // UserId raises no notification for itself or for UserName, so a view already showing
            // the user sees the new name only when it reads the property again or UserName is
            // raised.
            set
            {
                if (userId != value)
                {
                    userId = value;
                    // Copies the id into the name field, so UserName equals the id until UserName
                    // is set afterwards; setting UserName first and UserId later overwrites the
                    // name.
                    userName = userId;
                }
            }
        }

        [JsonProperty("userTypeId")]
        public string UserTypeId { get; set; }

        private string userTypeName;
        [JsonProperty("userType")]
        public string UserTypeName
        {
            get
            {
                return userTypeName;
            }
            set
            {
                if (userTypeName != value)
                {
                    userTypeName = value;
                    // The match is exact and case-sensitive: "Technician" yields TechnicianIcon,
                    // while "technician" or null falls to the default and yields ReadOnlyIcon, the
                    // same icon as "Read Only".
                    switch (userTypeName)
                    {
                        case "Admin":
                            userImage = "ProductMemberIcon";
                            break;
                        case "Read Only":
                            userImage = "ReadOnlyIcon";
                            break;
                        case "Buyer":
                            userImage = "ProductUsersIcon";
                            break;
                        case "Contractor":
                            userImage = "ContractorIcon";
                            break;
                        case "Technician":
                            userImage = "TechnicianIcon";
                            break;
                        default:
                            userImage = "ReadOnlyIcon";
                            break;
                    }
                    // Only UserTypeName is announced here; UserImage changes without an event, so
                    // an already bound image updates only when its binding reads it again.
                    RaisePropertyChanged("UserTypeName");
                }
            }
        }

        private string userImage;
        public string UserImage
        {
            get
            {
                return userImage;
            }
            // Unlike the other setters, this one skips the equality check and raises on every
            // assignment.
            set
            {
                userImage = value;
                RaisePropertyChanged("UserImage");
            }
        }

        private string isSelectedImage = "RememberMeUnselected";
        public string IsSelectedImage
        {
            get
            {
                return isSelectedImage;
            }
            set
            {
                if (isSelectedImage != value)
                {
                    isSelectedImage = value;
                    RaisePropertyChanged("IsSelectedImage");
                }
            }
        }

        private string userName;
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                if (userName != value)
                {
                    userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// Starts with a fixed non-null text, so a user whose email is never set still shows this
        /// value.
        /// </summary>
        private string userEmail = "not@available.com";
        public string UserEmail
        {
            get
            {
                return userEmail;
            }
            set
            {
                if (userEmail != value)
                {
                    userEmail = value;
                    RaisePropertyChanged("UserEmail");
                }
            }
        }

        private bool isSelectedToAddInProduct;
        public bool IsSelectedToAddInProduct
        {
            get
            {
                return isSelectedToAddInProduct;
            }
            set
            {
                if (value != isSelectedToAddInProduct)
                {
                    isSelectedToAddInProduct = value;
                    RaisePropertyChanged("IsSelectedToAddInProduct");
                }
            }
        }

        /// <summary>
        /// These three control values are strings here, while ProductModel holds its DocControl,
        /// BomControl and PurchaseControl as bools.
        /// </summary>
        [JsonProperty("docControl")]
        public string DocControl { get; set; }

        [JsonProperty("bomControl")]
        public string BomControl { get; set; }

        [JsonProperty("purchaseControl")]
        public string PurchaseControl { get; set; }
        #endregion
    }
}
