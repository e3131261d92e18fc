/*
 * Holds one group member's profile for binding. FullName, UserType, Email and UserImage raise
 * PropertyChanged, and the UserType setter also picks the icon name stored behind UserImage. The
 * static GetGroupUserFromLDAP builds an instance by calling WebServices.GetPoratlUserInfo and
 * copying the returned PortalUser fields into the model. It reports failure either by returning
 * null or by returning a model with default fields.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using Dallatia.Mobile.EAM.Core.Services;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class GroupMemberModel : INotifyPropertyChanged
    {
        private string fullName;
        private string userType;
        private string email;
        private string userImage;

        public string EpicId { get; set; }

        [JsonProperty("cn")]
        public string FullName
        {
            get => fullName;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                fullName = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(FullName)));
            }
        }

        public string GivenName { get; set; }

        public string LastName { get; set; }

        public string UserType
        {
            get => userType;
            set
            {
                // Equal values exit early, so the icon is recomputed only when the type actually
                // changes.
                if (userType != value)
                {
                    userType = value;
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(UserType)));
                    // The match is case-sensitive on the raw string: "Buyer" gives
                    // "ProductUsersIcon", while "buyer", an unknown type or null falls to default
                    // and gives "ReadOnlyIcon". The backing field is written directly, so no
                    // UserImage notification is raised here.
                    switch (userType)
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
                }
            }
        }

        public string UserName { get; set; }
        public string UserSubType { get; set; }
        public string BusinessUnit { get; set; }

        [JsonProperty("mail")]
        public string Email
        {
            get => email;
            set
            {
                email = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(Email)));
            }
        }

        public string LanguagePreference { get; set; }
        public string Country { get; set; }
        public string LocalePreference { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public string PostalCode { get; set; }
        public string CustomerNumber { get; set; }
        public string TelephoneNumber { get; set; }
        public string CompanyName { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsActive { get; set; }
        public bool IsLoggedInUserAdmin { get; set; }

        public string Password { get; set; }

        public string UserImage
        {
            get => userImage;
            set
            {
                userImage = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(UserImage)));
            }
        }
        /// <summary>
        /// Starts as an empty delegate, so the setters can invoke it without a null check when
        /// nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public string BoMControl { get; set; }
        public string DocControl { get; set; }
        public string PurchaseControl { get; set; }

        #region Static Methods
        /// <summary>
        /// Returns a new model filled from the portal user reply. It returns null only when the
        /// first code check passes but the Success.Value check fails. Any other outcome returns the
        /// model, blank where nothing was copied.
        /// </summary>
        public static async Task<GroupMemberModel> GetGroupUserFromLDAP(string paramType, string username)
        {
            GroupMemberModel groupUser = new GroupMemberModel();
            try
            {
                // A new WebServices instance is created on each call.
                WebServices webServices = new WebServices();
                var epsRes = await webServices.GetPoratlUserInfo(paramType, username);
                // When ResponseCode differs from this literal, nothing is copied and the blank
                // model is returned.
                if (epsRes.ResponseCode.Equals("ERRCD00"))
                {
                    PortalUser userRes = new PortalUser();
                    if (epsRes.ResponseCode.Equals(Helpers.ResponseCodes.Success.Value))
                    {
                        // A successful reply without a PortalUser also yields the blank model.
                        if (epsRes.PortalUser != null)
                        {
                            userRes = epsRes.PortalUser;
                            groupUser.EpicId = userRes.EpicID;
                            groupUser.FullName = userRes.FullName;
                            groupUser.GivenName = userRes.GivenName;
                            groupUser.LastName = userRes.LastName;
                            // Going through the setter here also selects UserImage via its switch.
                            groupUser.UserType = userRes.UserType;
                            groupUser.Email = userRes.Email;
                            groupUser.LanguagePreference = userRes.PreferredLanguage;
                            groupUser.Country = userRes.Country;
                            groupUser.UserName = username; //setting username as we are making use username to input in mail though it says email
                            groupUser.Street = userRes.Street;
                            groupUser.City = userRes.City;
                            groupUser.StateProvince = userRes.StateProvince;
                            groupUser.PostalCode = userRes.PostalCode;
                            groupUser.TelephoneNumber = userRes.TelephoneNumber;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                // A null reply or a null ResponseCode throws on the Equals call and ends up here.
                // The exception is only written to the console, and the model, complete or partly
                // filled, is still returned.
                Console.WriteLine(" GetGroupUserFromLDAP :  " + e.Message);
            }
            return groupUser;
        }
        #endregion
    }
}
