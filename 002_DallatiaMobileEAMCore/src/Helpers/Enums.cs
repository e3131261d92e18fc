/*
 * Holds the fixed string values the app sends, stores and compares. Most option types wrap one
 * string in a class with a private constructor, so instances come only from their static
 * properties. Each property read builds a new object, and code such as the purchase helper
 * compares the Value strings rather than the objects. Other types expose plain string constants,
 * used for purchase record status and for naming content views and buttons. Two types are data
 * holders: popup text with default button labels, and an access token read from JSON.
 */
using System.Collections.Generic;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public class EnumCollection
    {
        public EnumCollection()
        {
        }
    }

    /// <summary>
    /// Each read of Admin or ReadOnly returns a fresh instance, so two reads are distinct objects
    /// and equality has to be checked on Value; Value also has a public setter, so changing it
    /// alters only that one instance.
    /// </summary>
    public class UserPrivilage
    {
        private UserPrivilage(string value) { Value = value; }
        public string Value { get; set; }
        public static UserPrivilage Admin { get { return new UserPrivilage("Admin"); } }
        public static UserPrivilage ReadOnly { get { return new UserPrivilage("Read Only"); } }
    }

    public class UserType
    {
        private UserType(string value) { Value = value; }
        public string Value { get; set; }
        public static UserType Internal { get { return new UserType("Internal"); } }
        public static UserType External { get { return new UserType("External"); } }
    }

    public class MasterUser
    {
        private MasterUser(string value) { Value = value; }
        public string Value { get; set; }
        /// <summary>
        /// Yes and No map to the single-letter codes Y and N, the same strings ActiveStatus uses,
        /// but the two types stay separate.
        /// </summary>
        public static MasterUser Yes { get { return new MasterUser("Y"); } }
        public static MasterUser No { get { return new MasterUser("N"); } }
    }

    public class LanguagePreference
    {
        private LanguagePreference(string value) { Value = value; }
        public string Value { get; set; }
        public static LanguagePreference English { get { return new LanguagePreference("ENG"); } }
        public static LanguagePreference French { get { return new LanguagePreference("FR"); } }
    }

    public class UserCountry
    {
        private UserCountry(string value) { Value = value; }
        public string Value { get; set; }
        public static UserCountry Britain { get { return new UserCountry("GBR"); } }
        public static UserCountry France { get { return new UserCountry("FRA"); } }
        public static UserCountry India { get { return new UserCountry("IND"); } }
    }
    public class ActiveStatus
    {
        private ActiveStatus(string value) { Value = value; }
        public string Value { get; set; }
        public static ActiveStatus Yes { get { return new ActiveStatus("Y"); } }
        public static ActiveStatus No { get { return new ActiveStatus("N"); } }
    }

    public class ResponseCodes
    {
        private ResponseCodes(string value) { Value = value; }
        public string Value { get; set; }
        /// <summary>
        /// CompleteServerTransactionAsync treats both of these codes as a finished server
        /// transaction, comparing the response code against Value.
        /// </summary>
        public static ResponseCodes Success { get { return new ResponseCodes("ERRCD00"); } }
        public static ResponseCodes Error { get { return new ResponseCodes("ERRCD01"); } }
    }
    public class UserGroupActionType
    {
        /// <summary>
        /// These names are plain string constants, so they can be compared with == and used as case
        /// labels in switch statements.
        /// </summary>
        public const string LeaveGroup = "LeaveGroup", AddMember = "AddMember", DeleteGroup = "DeleteGroup", ChangeGroupAdmin = "ChangeGroupAdmin", RemoveMember = "RemoveMember";
    }

    public class PopUpParams
    {
        public string Header;
        public string Icon;
        public string PrimaryText;
        /// <summary>
        /// SecondaryText starts as an empty list and the button labels default to OK and Cancel, so
        /// callers need set only what differs.
        /// </summary>
        public List<string> SecondaryText = new List<string>();
        public string OKText = "OK";
        public string CancelText = "Cancel";
    }
    public class PurchaseStatus
    {
        /// <summary>
        /// A purchase record moves from Initiated to ServerPending to ServerCompleted, or from
        /// Initiated to Cancelled; the purchase helper deletes Cancelled and ServerCompleted
        /// records when it purges.
        /// </summary>
        public const string Initiated = "Initiated";
        public const string ServerPending = "ServerPending";
        public const string ServerCompleted = "ServerCompleted";
        public const string Cancelled = "Cancelled";
    }
    public class PortalUserToken
    {
        /// <summary>
        /// Returning the access token lets the object stand in wherever a token string is formatted
        /// or concatenated.
        /// </summary>
        public override string ToString()
        {
            return AccessToken;
        }
        [Newtonsoft.Json.JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }
        /// <summary>
        /// expires_in is kept as a string, so any numeric use needs parsing by the caller.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "expires_in")]
        public string ExpiresIn { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "scope")]
        public string Scope { get; set; }
    }
    public class ContentViewType
    {
        public const string ReplaceComponent = "ReplaceComponent", RemoveComponent = "RemoveComponent", Scanner = "Scanner", AuthenticationPrompt = "AuthenticationPrompt", ConfirmationPrompt = "ConfirmationPrompt", AlertPrompt = "AlertPrompt", InvalidItemPrompt = "InvalidItemPrompt", SuccessPrompt = "SuccessPrompt", AuthenticationView = "AuthenticationView", AuthenticationFailedView = "AuthenticationFailedView", AuthenticationSuccessView = "AuthenticationSuccessView", ReportIssueView = "ReportIssueView", AskSerialNumber = "AskSerialNumber", SerialValidationFailed = "SerialValidationFailed";
    }
    public class ButtonOptions
    {
        public const string OK = "OK", Close = "Close", Cancel = "Cancel", TryAgain = "TryAgain", ReportIssue = "ReportIssue", RegisterProduct = "RegisterProduct", BuyTestData = "BuyTestData";
    }
}
