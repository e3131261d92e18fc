/*
 * Holds the app's compile-time constants: service keys, endpoint path names, permission and error
 * messages, event names, JSON field names, tab indices, icon names, report labels and role names.
 * Every member is const, so the compiler copies its value into each caller, and changing one means
 * rebuilding every assembly that uses it.
 */
using System;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public static class Constants
    {
        #region API Constants

        public const string ApiKey = "YOUR_API_KEY";

        public const string ApiSecret = "YOUR_API_SECRET";

        /// <summary>
        /// The form id is a string rather than a number, so it can be joined into a path without
        /// conversion.
        /// </summary>
        public const string ProductRegistrationFormId = "4975";

        public const string SearchApplicationKey = "YOUR_SEARCH_APPLICATION_KEY";

        public const string ClientID = "YOUR_CLIENT_ID";

        public const string ClientSecret = "YOUR_CLIENT_SECRET";



        public const string Cipher = "YOUR_CIPHER_KEY";



        public const string SyncfusionLicenceKey = "YOUR_SYNCFUSION_LICENCE_KEY";

        public const string EPAS_Key = "YOUR_EPAS_KEY";

        /// <summary>
        /// ResourceId below is this value followed by ".AppResource"; the two are separate
        /// literals, so renaming the namespace means editing both.
        /// </summary>
        public const string NameSpace = "Dallatia.Mobile.EAM.Core.Resources";

        public const string AppSettingsFileName = "DevAppSettings.json";

        #endregion

        #region Application Status Code

        /// <summary>
        /// The four tab indices are consecutive from 0, so each names a distinct position;
        /// inserting a tab between them means renumbering every index after it.
        /// </summary>
        public const int HOME_TAB_INDEX = 0;

        public const int MY_PROJECTS_TAB_INDEX = 1;

        public const int MY_LIBRARY_TAB_INDEX = 2;

        public const int SCAN_HISTORY_TAB_INDEX = 3;

        /// <summary>
        /// Spelled exactly as HttpStatusCode.BadRequest.ToString() returns it, so a string
        /// comparison against that status name matches.
        /// </summary>
        public const string BadRequest = "BadRequest";

        public const string EmailFake = "report_fakes@vendor.example";      

        
        public const string ResourceId = "Dallatia.Mobile.EAM.Core.Resources.AppResource";

        public const string GuestAlertMsg = "Kindly register to use this functionality.";

        /// <summary>
        /// The embedded \n puts the settings hint on a line of its own.
        /// </summary>
        public const string CameraPermissionDeniedMsg = "Access to the camera is required for barcode scanning. \nPlease allow access in settings.";

        public const string LocationPermissionDeniedMsg =
            "Location information is used during the scan, product look-up and product authentication steps to help us detect potentially suspect counterfeit products.";

        public const string StoragePermissionDeniedMsg = "Access to your Storage is required for barcode scanning. \nPlease allow access in settings.";

        public const string LocationAccessDeniedMsg =
            "Please allow location permission from settings while using the application.";

        #endregion

        #region Event Names
        /// <summary>
        /// Sender and receiver must use the same exact string. Most values equal their field names,
        /// but SpeachToText is "STT" and FinalSpeech is "Final", so always use the constant, never
        /// the field name as text.
        /// </summary>
        public const string LocationNotEnabled = "LocationNotEnabled";

        public const string PermissionDenied = "PermissionDenied";

        public const string PermissionGranted = "PermissionGranted";

        public const string RequestPermission = "RequestPermission";

        public const string Error = "Error";

        public const string PhotoClicked = "PhotoClicked";

        public const string Camera = "Camera";

        public const string SpeachToText = "STT";

        public const string FinalSpeech = "Final";

        public const string RecentProductsChanged = "RecentProductsChanged";

        public const string ProductUpdated = "ProductUpdated";


        public const string ProjectUpdated = "ProjectUpdated";
        #endregion


        #region EPAS Document Popup Signing Popup Text
        /// <summary>
        /// DocTitle keeps its label and a run of spaces inside one literal, so that spacing is part
        /// of the value itself.
        /// </summary>
        public const String DirectorSignature = "Signed by";
        public const String SignDate = "Date";
        public const String DocTitle = "Title:           QUALITY MANAGER";
        public const String SignLocation = "Location";
        #endregion

        #region googleScanStrings

        /// <summary>
        /// Both markers are two-character strings, so splitting on them needs the string overloads
        /// of Split or IndexOf, not a char.
        /// </summary>
        public const string SerialNoStringSeparator = "s=";

        public const string CatNoStringSeparator = "c=";

        #endregion

        #region serial Validation 

        /// <summary>
        /// These names differ in case ("errorCode" versus "SUCCESS"), and ordinary string equality
        /// is case-sensitive, so the exact spelling matters.
        /// </summary>
        public const string KeyErrorCode= "errorCode";

        public const string KeyErrorMessage= "errorMessage";

        public const string KeyURL = "url";

        public const string KeySUCCESS = "SUCCESS";

        /// <summary>
        /// SuccessCode and SerialNoValidCode hold the same value, so a code equal to one always
        /// equals the other and the two cannot be told apart.
        /// </summary>
        public const string SuccessCode= "ERRCD00";

        public const string SerialNoValidCode= "ERRCD00";

        /// <summary>
        /// Codes ERRCD01 to ERRCD03 have messages below with matching names, but nothing in this
        /// class ties a code to its message; the pairing is by name only.
        /// </summary>
        public const string SerialNoNotFoundCode= "ERRCD01";

        public const string SerialNoKnownSuspectCode= "ERRCD02";

        public const string SerialNoNotMatchedCode= "ERRCD03";



        public const string SerialNoNotFoundMsg= "The serial number you entered was not found, please try again or report this issue for further assistance.";

        public const string SerialNoKnownSuspectMsg= "The serial number is known to Dallatia to be suspect, please try again or report this issue for further assistance.";

        public const string SerialNoNotMatchedMsg= "The serial number you entered does not match the product. Check the product’s serial number and try again.";


        #endregion

        public const string NoResultFoundMsg= "No result found.";

        public const string NoInternetAccessMsg= "No internet connection.";

        /// <summary>
        /// ErrorCode shares the ERRCD prefix of the validation codes but has a three-digit suffix
        /// rather than two.
        /// </summary>
        public const string  ErrorCode= "ERRCD100";

        #region search constants

        public const string SkuPage= "skuPage";

        /// <summary>
        /// SkuPageWithDot is SkuPage plus a trailing dot; the literals are independent, so edit
        /// both together.
        /// </summary>
        public const string SkuPageWithDot= "skuPage.";

        /// <summary>
        /// SearchApplication is a prefix of both SearchApplicationSKUs and SearchApplicationBPF, so
        /// a StartsWith check cannot separate them and only whole-value comparison tells the three
        /// apart.
        /// </summary>
        public const string SearchApplication= "dallatiaMCCB";
        public const string SearchApplicationSKUs= "dallatiaMCCBSKUs";
        public const string SearchApplicationBPF= "dallatiaMCCBPF";

        public const string Function = "search";



        /// <summary>
        /// The record start and count are strings, not ints, so they can go straight into query
        /// text; any arithmetic on them needs int.Parse first.
        /// </summary>
        public const string StartingRecordNumber= "0";

        public const string NumberOfRecordsToReturn = "10";

        public const string SecondaryLanguage = "secondaryLanguage";

        public const string SearchApplicationKeyBPF= "YOUR_SEARCH_APPLICATION_KEY_BPF";

        public const string SearchApplicationPFIds= "PFIds";

        public const string SearchAppSKUs = "SKUs";

        #endregion

        /// <summary>
        /// GlobalCountry is upper case and GlobalLanguage is title case, so a case-sensitive
        /// comparison of one against the other's value fails.
        /// </summary>
        public const string GlobalCountry = "GLOBAL";

        public const string GlobalLanguage = "Global";

        public const string RegionalSettingCheckBox = "ShowRegionalPopup";

        #region Json Parsing
        /// <summary>
        /// Several of these values contain spaces and the ATR_ names are upper snake case; under
        /// case-sensitive comparison each must be copied exactly as written.
        /// </summary>
        public const string KeySearchResults = "searchResults";
        public const string KeyDocument = "document";
        public const string KeyContent = "content";
        public const string KeyName = "name";
        public const string KeyValue = "value";
        public const string KeyAtrGrpType= "ATR_GRP_TYPE";
        public const string KeyAtrGrp= "ATR_GRP";
        public const string KeyLabel = "Label";
        public const string KeyAtrNm = "ATR_NM";
        public const string KeyAtrMultiRow = "ATR_MULTI_ROW";
        public const string ValueMktgDesc = "Mktg_Desc";
        public const string ValueGlobalAttrs = "Global_Attrs";
        public const string ValueTaxonomyAttrs = "Taxonomy_Attrs";
        public const string ValueImage = "Images";
        public const string ValueProductNameDetails = "Product Name Details";
        public const string ValueProductIdentifiers = "Product Identifiers";
        public const string ValueDimensionalDetails = "Dimensional Details";
        public const string ValueProductHeight = "Product Height";
        public const string ValueProductLength = "Product Length";
        public const string ValueProductWidth = "Product Width";
        public const string ValueProductWeight = "Product Weight";
        public const string ValueWarrantyDetails = "Warranty Details";
        public const string ValueWarranty = "Warranty";
        public const string ValueComplianceDetails = "Compliance Details";
        public const string ValueCertificationDetails = "Certification Details";
        public const string ValueImageLeft = "Image Left";
        public const string ValueImagePrimary = "Image Primary";
        public const string ValueImageRight = "Image Right";
        public const string ValueProductName = "Product Name";
        public const string KeyCertifications= "Certifications";
        public const string KeyInterruptRatingRange = "Interrupt Rating Range";

        #endregion


        #region TabBar Icons
        /// <summary>
        /// Each tab icon value equals its field name, so nameof on the field gives the same string;
        /// inactive and active variants exist for Home, MyProject and MyLibrary.
        /// </summary>
        public const string TabBarHomeInactiveIcon = "TabBarHomeInactiveIcon";

        public const string TabBarMyProjectInactiveIcon = "TabBarMyProjectInactiveIcon";

        public const string TabBarMyLibraryInactiveIcon = "TabBarMyLibraryInactiveIcon";

        public const string TabBarHomeActiveIcon = "TabBarHomeActiveIcon";

        public const string TabBarMyProjectActiveIcon = "TabBarMyProjectActiveIcon";

        public const string TabBarMyLibraryActiveIcon = "TabBarMyLibraryActiveIcon";
        #endregion

        #region Checkbox Icons
        /// <summary>
        /// Unlike the tab icons, these values drop the Icon suffix of their field names.
        /// </summary>
        public const string RememberMeSelectedIcon = "RememberMeSelected";

        public const string RememberMeUnselectedIcon = "RememberMeUnselected";
        #endregion


        #region group names
        /// <summary>
        /// The two literals joined with + fold into one compile-time constant, and the embedded
        /// line breaks separate the two sentences.
        /// </summary>
        public const string AlreadyMemberOfGroupMsg = "You are already a member of a group and can only belong to one group at any one time.\n\r\n\r"
            + "To make a new group first leave your existing group.";
        #endregion

        #region email type
        /// <summary>
        /// Both values are lower case, unlike their field names, so a case-sensitive check against
        /// "Username" or "Password" fails.
        /// </summary>
        public const string Username = "username";

        public const string Password = "password";
        #endregion


        /// <summary>
        /// Same text as PageList.ReplaceComponent.ToString(), so the constant and that enum
        /// member's name compare equal as strings.
        /// </summary>
        public const string ReplaceComponent = "ReplaceComponent";


        /// <summary>
        /// The value begins with '?', so it forms a valid URL only when appended to one that has no
        /// query string yet.
        /// </summary>
        public const string AkamaiRule = "?appID=YOUR_APP_ID";

        public const string DallatiaCorp = "Sample Vendor Company";

        public const string DallatiaCorpAddrs1 = "100 Example Street";

        public const string DallatiaCorpAddrs2 = "Sample City, ST 00000";

        /// <summary>
        /// A manifest resource name: the assembly namespace, the Assets folder and the file name
        /// joined by dots, so moving or renaming the image changes it.
        /// </summary>
        public const string DallatiaCorpLogo = "Dallatia.Mobile.EAM.Core.Assets.Dallatia_Logo.jpg";

        public const string DallatiaBusiness = "Electrical Business";

        public const string PrivacyStatement = "DallatiaAssetManagerPrivacyPolicy";

        public const string SellingPolicy ="GeneralSellingPolicy";
        #region report content and name
        /// <summary>
        /// Report labels are fixed upper-case text except ReportTestName, which is title case.
        /// </summary>
        public const string ReportHeader = "MANUFACTURING TEST REPORT";
        public const string ReportCreatedFor = "REPORT CREATED FOR";
        public const string ReportDate = "DATE";
        public const string ReportProdSpecs = "PRODUCT SPECIFICATIONS";
        public const string ReportProdId = "SERIAL NUMBER";
        public const string ReportProdCatNum = "CATALOG NUMBER";
        public const string ReportProdName = "PRODUCT NAME";
        public const string ReportTestEquiptments = "TESTING EQUIPMENT";
        public const string ReportTestSequence = "REPORT TEST SEQUENCE";
        public const string ReportProdTesting = "PRODUCT TESTING";
        public const string ReportTestName = "Test Name";
        public const string ReportText1 = "THIS PRODUCT WAS TESTED DURING MANUFACURING USING PRIMARY INJECTION TEST EQUIPMENT.";
        public const string ReportText2 = "OVERALL TEST RESULTS: PASSED";

        public const  string CopyRight = "Copyright © @ Dallatia. All rights reserved.";
        #endregion

        public const string ManufactDate = "Date of Manufacture";


        #region urls for api
        /// <summary>
        /// Values are path segments with no leading slash; the three MCS entries end with '/', so
        /// an id appended to them lands after the slash.
        /// </summary>
        public const string QueryGPAS = "validateSerial";
        public const string Search = "DallatiaSearchServlet";
        public const string Login = "mobileLogin";
        public const string PortalUserLookup = "PostportalUserLookup";
        public const string QueryEPASLibraryData = "queryEpasLibraryData";
        public const string UpdateEPASLibraryData = "updateEpasLibraryData";
        public const string QueryEPASProjects = "queryEpasProjects";
        public const string EpasProductValidation = "productValidation";
        public const string UpdateEpasProject = "updateEpasProject";
        public const string UpdateEpasProjectProducts = "updateEpasProjectProducts";
        public const string ReportIssue = "EpasInsertBrandProtection";
        public const string GetEpasGroupInfo = "GetEpasGroupInfo";
        public const string UpdateEPASGroup = "UpdateEPASGroup";
        public const string MultiUserLookup = "portalUsersLookup";
        public const string GetEpasGroupInvitation = "GetEpasGroupInvitation";
        public const string UpdateEpasExternalUser = "UpdateEpasExternalUser";
        public const string AcceptRejectInvitation = "EPASAcceptRejectGroupInvitation";
        public const string SubmitSelfRegistration = "portalSelfRegistration";
        public const string ForgotPasssword = "forgotPassword";
        public const string ChangePassword = "newupdatePassword";
        public const string GetEPASTestResult = "GetEPASTestResult";
        public const string GetProductRegistrationElements = "MCS/assetsform/";
        public const string GetProductRegElementsOptionList= "MCS/assetsoptionList/";
        public const string SubmitProductReg = "MCS/dataform/";
        public const string CreateEPASUser= "CreateEPASUser";
        public const string PortalUpdateRequest = "portalUpdateRequest";
        public const string GetWhatsNewProducts= "WhatsNewProducts";
        public const string GetTestReportNames = "TestReportNames";
        public const string EpasEmailService = "EPASEmailService";
        public const string GetChildProdSerial = "getEpasHierarchy";

        public const string PurchaseUpdateRequest= "GetEPASTestReportDataTrans";

		/// <summary>
		/// PortalUserToken holds the same value as Login, so both name the same path.
		/// </summary>
		public const string PortalUserToken = "mobileLogin";

		/// <summary>
		/// SingleUserLookup ("portalUserLookup"), PortalUserLookup ("PostportalUserLookup") and
		/// MultiUserLookup ("portalUsersLookup") differ by only a few letters, so check the value
		/// when choosing one.
		/// </summary>
		public const string SingleUserLookup = "portalUserLookup";

		/// <summary>
		/// Unlike the relative entries above, this is an absolute address and it ends in '/'.
		/// </summary>
		public const string MyDallatiaUrl = "https://portal.vendor.example/";

		public const string UpdateEPASParents = "UpdateEPASParents";

		public const string QuerySerialInfo = "SerialInfo";


		#endregion

		#region Access Manager Constants

        public const string ManagedProducts = "managed-products";
        public const string UpdateEPASProduct = "UpdateGPASProduct";

        public const string ManagedProductsAccessList = "access-list";

        public const string UserEntitlements = "entitlements";

        public const string Users = "users";

        /// <summary>
        /// Each literal holds its marker exactly once ('@' ending EnoviaHost, '#' after
        /// order-number=), so Replace on that character changes only that spot; Replace("#", "123")
        /// on the list path gives
        /// "/documents?order-number=123&amp;type=viewablePDF&amp;lang=en&amp;revision=LastRevision".
        /// </summary>
        public const string EnoviaHost = "order-documents/enovia/@";
        public const string EnoviaDocumentList = "/documents?order-number=#&type=viewablePDF&lang=en&revision=LastRevision";

        /// <summary>
        /// Role values are exact strings; ReadOnlyUser contains a space, so it is "Read Only", not
        /// "ReadOnly".
        /// </summary>
        public const string AdminUser = "Admin";

        public const string BuyerUser = "Buyer";

        public const string TechnicianUser = "Technician";

        public const string ContractorUser = "Contractor";

        public const string ReadOnlyUser = "Read Only";
        #endregion
    }
}
