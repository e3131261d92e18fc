namespace Dallatia.Mobile.EAM.Core.Resources {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResource_pt {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResource_pt() {
        }

        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dallatia.Mobile.EAM.Core.Resources.AppResource.pt", typeof(AppResource_pt).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos usando esta classe de recurso fortemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string OnboardingHeader {
            get {
                return ResourceManager.GetString("OnboardingHeader", resourceCulture);
            }
        }
        
        internal static string OnboardingText {
            get {
                return ResourceManager.GetString("OnboardingText", resourceCulture);
            }
        }
        
        internal static string OnboardingOption1MainText {
            get {
                return ResourceManager.GetString("OnboardingOption1MainText", resourceCulture);
            }
        }
        
        internal static string OnboardingOption2MainText {
            get {
                return ResourceManager.GetString("OnboardingOption2MainText", resourceCulture);
            }
        }
        
        internal static string OnboardingOption3MainText {
            get {
                return ResourceManager.GetString("OnboardingOption3MainText", resourceCulture);
            }
        }
        
        internal static string OnboardingOption1SubText {
            get {
                return ResourceManager.GetString("OnboardingOption1SubText", resourceCulture);
            }
        }
        
        internal static string OnboardingOption2SubText {
            get {
                return ResourceManager.GetString("OnboardingOption2SubText", resourceCulture);
            }
        }
        
        internal static string OnboardingOption3SubText {
            get {
                return ResourceManager.GetString("OnboardingOption3SubText", resourceCulture);
            }
        }
        
        internal static string UsernameText {
            get {
                return ResourceManager.GetString("UsernameText", resourceCulture);
            }
        }
        
        internal static string PasswordText {
            get {
                return ResourceManager.GetString("PasswordText", resourceCulture);
            }
        }
        
        internal static string LoginButtonText {
            get {
                return ResourceManager.GetString("LoginButtonText", resourceCulture);
            }
        }
        
        internal static string RememberMeText {
            get {
                return ResourceManager.GetString("RememberMeText", resourceCulture);
            }
        }
        
        internal static string RegisterButtonText {
            get {
                return ResourceManager.GetString("RegisterButtonText", resourceCulture);
            }
        }
        
        internal static string RequestAccessButtonText {
            get {
                return ResourceManager.GetString("RequestAccessButtonText", resourceCulture);
            }
        }
        
        internal static string ForgotPasswordButtonText {
            get {
                return ResourceManager.GetString("ForgotPasswordButtonText", resourceCulture);
            }
        }
        
        internal static string GuestLoginButtonText {
            get {
                return ResourceManager.GetString("GuestLoginButtonText", resourceCulture);
            }
        }
        
        internal static string HomeText {
            get {
                return ResourceManager.GetString("HomeText", resourceCulture);
            }
        }
        
        internal static string TypeNameSerialText {
            get {
                return ResourceManager.GetString("TypeNameSerialText", resourceCulture);
            }
        }
        
        internal static string RecentText {
            get {
                return ResourceManager.GetString("RecentText", resourceCulture);
            }
        }
        
        internal static string WhatsNewText {
            get {
                return ResourceManager.GetString("WhatsNewText", resourceCulture);
            }
        }
        
        internal static string HelpText {
            get {
                return ResourceManager.GetString("HelpText", resourceCulture);
            }
        }
        
        internal static string SettingsText {
            get {
                return ResourceManager.GetString("SettingsText", resourceCulture);
            }
        }
        
        internal static string ChangePasswordText {
            get {
                return ResourceManager.GetString("ChangePasswordText", resourceCulture);
            }
        }
        
        internal static string ScanningText {
            get {
                return ResourceManager.GetString("ScanningText", resourceCulture);
            }
        }
        
        internal static string ValidatingText {
            get {
                return ResourceManager.GetString("ValidatingText", resourceCulture);
            }
        }
        
        internal static string FetchingDetailsText {
            get {
                return ResourceManager.GetString("FetchingDetailsText", resourceCulture);
            }
        }
        
        internal static string OverviewText {
            get {
                return ResourceManager.GetString("OverviewText", resourceCulture);
            }
        }
        
        internal static string AuthenticateText {
            get {
                return ResourceManager.GetString("AuthenticateText", resourceCulture);
            }
        }
        
        internal static string RegisterText {
            get {
                return ResourceManager.GetString("RegisterText", resourceCulture);
            }
        }
        
        internal static string BuyDataText {
            get {
                return ResourceManager.GetString("BuyDataText", resourceCulture);
            }
        }
        
        internal static string SpecificationText {
            get {
                return ResourceManager.GetString("SpecificationText", resourceCulture);
            }
        }
        
        internal static string GeneralSpecificationText {
            get {
                return ResourceManager.GetString("GeneralSpecificationText", resourceCulture);
            }
        }
        
        internal static string ProdSpecificationText {
            get {
                return ResourceManager.GetString("ProdSpecificationText", resourceCulture);
            }
        }
        
        internal static string ResourcesText {
            get {
                return ResourceManager.GetString("ResourcesText", resourceCulture);
            }
        }
        
        internal static string EPASHierarchyText {
            get {
                return ResourceManager.GetString("EPASHierarchyText", resourceCulture);
            }
        }
        
        internal static string AuthenticationText {
            get {
                return ResourceManager.GetString("AuthenticationText", resourceCulture);
            }
        }
        
        internal static string AuthenticationFailedText {
            get {
                return ResourceManager.GetString("AuthenticationFailedText", resourceCulture);
            }
        }
        
        internal static string ReportIssueText {
            get {
                return ResourceManager.GetString("ReportIssueText", resourceCulture);
            }
        }
        
        internal static string TryAgainText {
            get {
                return ResourceManager.GetString("TryAgainText", resourceCulture);
            }
        }
        
        internal static string ReportText {
            get {
                return ResourceManager.GetString("ReportText", resourceCulture);
            }
        }
        
        internal static string ScanMoreText {
            get {
                return ResourceManager.GetString("ScanMoreText", resourceCulture);
            }
        }
        
        internal static string SendReportText {
            get {
                return ResourceManager.GetString("SendReportText", resourceCulture);
            }
        }
        
        internal static string ProducNameDescText {
            get {
                return ResourceManager.GetString("ProducNameDescText", resourceCulture);
            }
        }
        
        internal static string AdditionalCommentText {
            get {
                return ResourceManager.GetString("AdditionalCommentText", resourceCulture);
            }
        }
        
        internal static string AddToProjectText {
            get {
                return ResourceManager.GetString("AddToProjectText", resourceCulture);
            }
        }
        
        internal static string GenuineProductText {
            get {
                return ResourceManager.GetString("GenuineProductText", resourceCulture);
            }
        }
        
        internal static string ProductsText {
            get {
                return ResourceManager.GetString("ProductsText", resourceCulture);
            }
        }
        
        internal static string MyLibraryText {
            get {
                return ResourceManager.GetString("MyLibraryText", resourceCulture);
            }
        }
        
        internal static string MyProjectsText {
            get {
                return ResourceManager.GetString("MyProjectsText", resourceCulture);
            }
        }
        
        internal static string MyProfileText {
            get {
                return ResourceManager.GetString("MyProfileText", resourceCulture);
            }
        }
        
        internal static string SearchLibraryText {
            get {
                return ResourceManager.GetString("SearchLibraryText", resourceCulture);
            }
        }
        
        internal static string ThisWeekText {
            get {
                return ResourceManager.GetString("ThisWeekText", resourceCulture);
            }
        }
        
        internal static string LastWeekText {
            get {
                return ResourceManager.GetString("LastWeekText", resourceCulture);
            }
        }
        
        internal static string CreateNewProjText {
            get {
                return ResourceManager.GetString("CreateNewProjText", resourceCulture);
            }
        }
        
        internal static string SortLocationText {
            get {
                return ResourceManager.GetString("SortLocationText", resourceCulture);
            }
        }
        
        internal static string EditText {
            get {
                return ResourceManager.GetString("EditText", resourceCulture);
            }
        }
        
        internal static string ShareText {
            get {
                return ResourceManager.GetString("ShareText", resourceCulture);
            }
        }
        
        internal static string ProjectDetailsText {
            get {
                return ResourceManager.GetString("ProjectDetailsText", resourceCulture);
            }
        }
        
        internal static string NotesText {
            get {
                return ResourceManager.GetString("NotesText", resourceCulture);
            }
        }
        
        internal static string ProjectInfoText {
            get {
                return ResourceManager.GetString("ProjectInfoText", resourceCulture);
            }
        }
        
        internal static string ProjectNameText {
            get {
                return ResourceManager.GetString("ProjectNameText", resourceCulture);
            }
        }
        
        internal static string StartDateText {
            get {
                return ResourceManager.GetString("StartDateText", resourceCulture);
            }
        }
        
        internal static string EndDateText {
            get {
                return ResourceManager.GetString("EndDateText", resourceCulture);
            }
        }
        
        internal static string ProjectDescText {
            get {
                return ResourceManager.GetString("ProjectDescText", resourceCulture);
            }
        }
        
        internal static string InstallTypeText {
            get {
                return ResourceManager.GetString("InstallTypeText", resourceCulture);
            }
        }
        
        internal static string LocationInfoText {
            get {
                return ResourceManager.GetString("LocationInfoText", resourceCulture);
            }
        }
        
        internal static string LocationNameText {
            get {
                return ResourceManager.GetString("LocationNameText", resourceCulture);
            }
        }
        
        internal static string AddrsLine1Text {
            get {
                return ResourceManager.GetString("AddrsLine1Text", resourceCulture);
            }
        }
        
        internal static string AddrsLine2Text {
            get {
                return ResourceManager.GetString("AddrsLine2Text", resourceCulture);
            }
        }
        
        internal static string CityText {
            get {
                return ResourceManager.GetString("CityText", resourceCulture);
            }
        }
        
        internal static string CountryStateRegionText {
            get {
                return ResourceManager.GetString("CountryStateRegionText", resourceCulture);
            }
        }
        
        internal static string SaveText {
            get {
                return ResourceManager.GetString("SaveText", resourceCulture);
            }
        }
        
        internal static string PersonalInfoText {
            get {
                return ResourceManager.GetString("PersonalInfoText", resourceCulture);
            }
        }
        
        internal static string PaymentInfoText {
            get {
                return ResourceManager.GetString("PaymentInfoText", resourceCulture);
            }
        }
        
        internal static string DocumentsText {
            get {
                return ResourceManager.GetString("DocumentsText", resourceCulture);
            }
        }
        
        internal static string ScanConfirmationText {
            get {
                return ResourceManager.GetString("ScanConfirmationText", resourceCulture);
            }
        }
        
        internal static string VibrateFeedbackText {
            get {
                return ResourceManager.GetString("VibrateFeedbackText", resourceCulture);
            }
        }
        
        internal static string SoundText {
            get {
                return ResourceManager.GetString("SoundText", resourceCulture);
            }
        }
        
        internal static string UseSecondCameraText {
            get {
                return ResourceManager.GetString("UseSecondCameraText", resourceCulture);
            }
        }
        
        internal static string MyGroupText {
            get {
                return ResourceManager.GetString("MyGroupText", resourceCulture);
            }
        }
        
        internal static string GroupMembersText {
            get {
                return ResourceManager.GetString("GroupMembersText", resourceCulture);
            }
        }
        
        internal static string MakeNewGroupText {
            get {
                return ResourceManager.GetString("MakeNewGroupText", resourceCulture);
            }
        }
        
        internal static string GroupInvitationsText {
            get {
                return ResourceManager.GetString("GroupInvitationsText", resourceCulture);
            }
        }
        
        internal static string GroupNameText {
            get {
                return ResourceManager.GetString("GroupNameText", resourceCulture);
            }
        }
        
        internal static string GroupDescriptionText {
            get {
                return ResourceManager.GetString("GroupDescriptionText", resourceCulture);
            }
        }
        
        internal static string SubmitText {
            get {
                return ResourceManager.GetString("SubmitText", resourceCulture);
            }
        }
        
        internal static string JoinGroupText {
            get {
                return ResourceManager.GetString("JoinGroupText", resourceCulture);
            }
        }
        
        internal static string RejectInvitationText {
            get {
                return ResourceManager.GetString("RejectInvitationText", resourceCulture);
            }
        }
        
        internal static string DeleteText {
            get {
                return ResourceManager.GetString("DeleteText", resourceCulture);
            }
        }
        
        internal static string AcceptText {
            get {
                return ResourceManager.GetString("AcceptText", resourceCulture);
            }
        }
        
        internal static string RejectText {
            get {
                return ResourceManager.GetString("RejectText", resourceCulture);
            }
        }
        
        internal static string LeaveGroupText {
            get {
                return ResourceManager.GetString("LeaveGroupText", resourceCulture);
            }
        }
        
        internal static string LeaveGroupMemberText {
            get {
                return ResourceManager.GetString("LeaveGroupMemberText", resourceCulture);
            }
        }
        
        internal static string LeaveGroupConfirmationText {
            get {
                return ResourceManager.GetString("LeaveGroupConfirmationText", resourceCulture);
            }
        }
        
        internal static string LeaveGroupAdminText {
            get {
                return ResourceManager.GetString("LeaveGroupAdminText", resourceCulture);
            }
        }
        
        internal static string LeaveGroupAdminWarningText {
            get {
                return ResourceManager.GetString("LeaveGroupAdminWarningText", resourceCulture);
            }
        }
        
        internal static string LeaveGroupSuccessText {
            get {
                return ResourceManager.GetString("LeaveGroupSuccessText", resourceCulture);
            }
        }
        
        internal static string AddMemberText {
            get {
                return ResourceManager.GetString("AddMemberText", resourceCulture);
            }
        }
        
        internal static string EditGroupDetailsText {
            get {
                return ResourceManager.GetString("EditGroupDetailsText", resourceCulture);
            }
        }
        
        internal static string SortMembersByAZText {
            get {
                return ResourceManager.GetString("SortMembersByAZText", resourceCulture);
            }
        }
        
        internal static string CloseText {
            get {
                return ResourceManager.GetString("CloseText", resourceCulture);
            }
        }
        
        internal static string ContactEmailText {
            get {
                return ResourceManager.GetString("ContactEmailText", resourceCulture);
            }
        }
        
        internal static string ContactMemberText {
            get {
                return ResourceManager.GetString("ContactMemberText", resourceCulture);
            }
        }
        
        internal static string MakeAdministratorText {
            get {
                return ResourceManager.GetString("MakeAdministratorText", resourceCulture);
            }
        }
        
        internal static string RemoveMemberText {
            get {
                return ResourceManager.GetString("RemoveMemberText", resourceCulture);
            }
        }
        
        internal static string MessageText {
            get {
                return ResourceManager.GetString("MessageText", resourceCulture);
            }
        }
        
        internal static string SendText {
            get {
                return ResourceManager.GetString("SendText", resourceCulture);
            }
        }
        
        internal static string ApplyText {
            get {
                return ResourceManager.GetString("ApplyText", resourceCulture);
            }
        }
        
        internal static string CancelText {
            get {
                return ResourceManager.GetString("CancelText", resourceCulture);
            }
        }
        
        internal static string SortByDateText {
            get {
                return ResourceManager.GetString("SortByDateText", resourceCulture);
            }
        }
        
        internal static string SortByAZText {
            get {
                return ResourceManager.GetString("SortByAZText", resourceCulture);
            }
        }
        
        internal static string DeleteAllText {
            get {
                return ResourceManager.GetString("DeleteAllText", resourceCulture);
            }
        }
        
        internal static string LeaveText {
            get {
                return ResourceManager.GetString("LeaveText", resourceCulture);
            }
        }
        
        internal static string OKText {
            get {
                return ResourceManager.GetString("OKText", resourceCulture);
            }
        }
        
        internal static string YesText {
            get {
                return ResourceManager.GetString("YesText", resourceCulture);
            }
        }
        
        internal static string NoText {
            get {
                return ResourceManager.GetString("NoText", resourceCulture);
            }
        }
        
        internal static string SuccessText {
            get {
                return ResourceManager.GetString("SuccessText", resourceCulture);
            }
        }
        
        internal static string ErrorText {
            get {
                return ResourceManager.GetString("ErrorText", resourceCulture);
            }
        }
        
        internal static string AlertText {
            get {
                return ResourceManager.GetString("AlertText", resourceCulture);
            }
        }
        
        internal static string ConfirmationTitle {
            get {
                return ResourceManager.GetString("ConfirmationTitle", resourceCulture);
            }
        }
        
        internal static string EndGroupText {
            get {
                return ResourceManager.GetString("EndGroupText", resourceCulture);
            }
        }
        
        internal static string EndGroupConfirmationText {
            get {
                return ResourceManager.GetString("EndGroupConfirmationText", resourceCulture);
            }
        }
        
        internal static string GroupEndedText {
            get {
                return ResourceManager.GetString("GroupEndedText", resourceCulture);
            }
        }
        
        internal static string EndGroupRestrictionText {
            get {
                return ResourceManager.GetString("EndGroupRestrictionText", resourceCulture);
            }
        }
        
        internal static string TransferedAdminRights {
            get {
                return ResourceManager.GetString("TransferedAdminRights", resourceCulture);
            }
        }
        
        internal static string TransferAdminRightsRestrictionText {
            get {
                return ResourceManager.GetString("TransferAdminRightsRestrictionText", resourceCulture);
            }
        }
        
        internal static string TransferAdminRightsConfirmationText {
            get {
                return ResourceManager.GetString("TransferAdminRightsConfirmationText", resourceCulture);
            }
        }
        
        internal static string RemoveUserConfirmationText {
            get {
                return ResourceManager.GetString("RemoveUserConfirmationText", resourceCulture);
            }
        }
        
        internal static string MemberAddedText {
            get {
                return ResourceManager.GetString("MemberAddedText", resourceCulture);
            }
        }
        
        internal static string MemberRemovedText {
            get {
                return ResourceManager.GetString("MemberRemovedText", resourceCulture);
            }
        }
        
        internal static string NoInternetText {
            get {
                return ResourceManager.GetString("NoInternetText", resourceCulture);
            }
        }
        
        internal static string ErrorOccuredText {
            get {
                return ResourceManager.GetString("ErrorOccuredText", resourceCulture);
            }
        }
        
        internal static string RemoveUserRestrictionText {
            get {
                return ResourceManager.GetString("RemoveUserRestrictionText", resourceCulture);
            }
        }
        
        internal static string LeftGroupText {
            get {
                return ResourceManager.GetString("LeftGroupText", resourceCulture);
            }
        }
        
        internal static string SuccessMakeNewGroupText {
            get {
                return ResourceManager.GetString("SuccessMakeNewGroupText", resourceCulture);
            }
        }
        
        internal static string SuccessEditGroupDetailsText {
            get {
                return ResourceManager.GetString("SuccessEditGroupDetailsText", resourceCulture);
            }
        }
        
        internal static string BoM {
            get {
                return ResourceManager.GetString("BoM", resourceCulture);
            }
        }
        
        internal static string StandardError {
            get {
                return ResourceManager.GetString("StandardError", resourceCulture);
            }
        }
        
        internal static string ManageAccessProduct {
            get {
                return ResourceManager.GetString("ManageAccessProduct", resourceCulture);
            }
        }
        
        internal static string ManagedAccess {
            get {
                return ResourceManager.GetString("ManagedAccess", resourceCulture);
            }
        }
        
        internal static string ManagedProdPlaceHolderText {
            get {
                return ResourceManager.GetString("ManagedProdPlaceHolderText", resourceCulture);
            }
        }
        
        internal static string GenericError {
            get {
                return ResourceManager.GetString("GenericError", resourceCulture);
            }
        }
        
        internal static string ProdUserCtrlText {
            get {
                return ResourceManager.GetString("ProdUserCtrlText", resourceCulture);
            }
        }
        
        internal static string DocAccessCtrlText {
            get {
                return ResourceManager.GetString("DocAccessCtrlText", resourceCulture);
            }
        }
        
        internal static string BocAccessCtrlText {
            get {
                return ResourceManager.GetString("BocAccessCtrlText", resourceCulture);
            }
        }
        
        internal static string ProductUsersText {
            get {
                return ResourceManager.GetString("ProductUsersText", resourceCulture);
            }
        }
        
        internal static string ProductUserSearchText {
            get {
                return ResourceManager.GetString("ProductUserSearchText", resourceCulture);
            }
        }
        
        internal static string SortByNameText {
            get {
                return ResourceManager.GetString("SortByNameText", resourceCulture);
            }
        }
        
        internal static string AddProductUsersText {
            get {
                return ResourceManager.GetString("AddProductUsersText", resourceCulture);
            }
        }
        
        internal static string SearchMyGrpMemText {
            get {
                return ResourceManager.GetString("SearchMyGrpMemText", resourceCulture);
            }
        }
        
        internal static string SelectMemAddText {
            get {
                return ResourceManager.GetString("SelectMemAddText", resourceCulture);
            }
        }
        
        internal static string PurchaseAccessCtrlText {
            get {
                return ResourceManager.GetString("PurchaseAccessCtrlText", resourceCulture);
            }
        }
        
        internal static string MkProdOwnrText {
            get {
                return ResourceManager.GetString("MkProdOwnrText", resourceCulture);
            }
        }
        
        internal static string RmvProdUsrText {
            get {
                return ResourceManager.GetString("RmvProdUsrText", resourceCulture);
            }
        }
        
        internal static string MkProdAdminConfirmPrimaryText {
            get {
                return ResourceManager.GetString("MkProdAdminConfirmPrimaryText", resourceCulture);
            }
        }
        
        internal static string MkProdAdminConfirmSecondaryText {
            get {
                return ResourceManager.GetString("MkProdAdminConfirmSecondaryText", resourceCulture);
            }
        }
        
        internal static string RmProdUsrConfirmPrimaryText {
            get {
                return ResourceManager.GetString("RmProdUsrConfirmPrimaryText", resourceCulture);
            }
        }
        
        internal static string RmProdUsrConfirmSecondaryText {
            get {
                return ResourceManager.GetString("RmProdUsrConfirmSecondaryText", resourceCulture);
            }
        }
        
        internal static string ChangeUsrAccessLevelText {
            get {
                return ResourceManager.GetString("ChangeUsrAccessLevelText", resourceCulture);
            }
        }
        
        internal static string ChangeAccessText {
            get {
                return ResourceManager.GetString("ChangeAccessText", resourceCulture);
            }
        }
        
        internal static string ChangeAccessUserText {
            get {
                return ResourceManager.GetString("ChangeAccessUserText", resourceCulture);
            }
        }
        
        internal static string ChangeUsrAccessMsgText {
            get {
                return ResourceManager.GetString("ChangeUsrAccessMsgText", resourceCulture);
            }
        }
        
        internal static string ReadOnlyRoleTypeText {
            get {
                return ResourceManager.GetString("ReadOnlyRoleTypeText", resourceCulture);
            }
        }
        
        internal static string TechnicianRoleTypeText {
            get {
                return ResourceManager.GetString("TechnicianRoleTypeText", resourceCulture);
            }
        }
        
        internal static string ContractorRoleTypeText {
            get {
                return ResourceManager.GetString("ContractorRoleTypeText", resourceCulture);
            }
        }
        
        internal static string GroupMemberRoleTypeText {
            get {
                return ResourceManager.GetString("GroupMemberRoleTypeText", resourceCulture);
            }
        }
        
        internal static string UserRoleTypeText {
            get {
                return ResourceManager.GetString("UserRoleTypeText", resourceCulture);
            }
        }
        
        internal static string HelpUserRoleTypeText {
            get {
                return ResourceManager.GetString("HelpUserRoleTypeText", resourceCulture);
            }
        }
        
        internal static string ChangeUsrAccessText {
            get {
                return ResourceManager.GetString("ChangeUsrAccessText", resourceCulture);
            }
        }
        
        internal static string ChangeUsrAccessMessageText {
            get {
                return ResourceManager.GetString("ChangeUsrAccessMessageText", resourceCulture);
            }
        }
        
        internal static string SelectedUsrAccessText {
            get {
                return ResourceManager.GetString("SelectedUsrAccessText", resourceCulture);
            }
        }
        
        internal static string SelectedUsrAccessMessageText {
            get {
                return ResourceManager.GetString("SelectedUsrAccessMessageText", resourceCulture);
            }
        }
        
        internal static string TransferAdminText {
            get {
                return ResourceManager.GetString("TransferAdminText", resourceCulture);
            }
        }
        
        internal static string TransferAdminMessageText {
            get {
                return ResourceManager.GetString("TransferAdminMessageText", resourceCulture);
            }
        }
        
        internal static string RemoveUserText {
            get {
                return ResourceManager.GetString("RemoveUserText", resourceCulture);
            }
        }
        
        internal static string RemoveUserMessageText {
            get {
                return ResourceManager.GetString("RemoveUserMessageText", resourceCulture);
            }
        }
        
        internal static string ProductUserAddErrorText {
            get {
                return ResourceManager.GetString("ProductUserAddErrorText", resourceCulture);
            }
        }
        
        internal static string ProductUserAddSuccessText {
            get {
                return ResourceManager.GetString("ProductUserAddSuccessText", resourceCulture);
            }
        }
        
        internal static string BoMAddConfirmText {
            get {
                return ResourceManager.GetString("BoMAddConfirmText", resourceCulture);
            }
        }
        
        internal static string BoMAddCautionTextText {
            get {
                return ResourceManager.GetString("BoMAddCautionTextText", resourceCulture);
            }
        }
        
        internal static string BoMAddAddComponentSuccessText {
            get {
                return ResourceManager.GetString("BoMAddAddComponentSuccessText", resourceCulture);
            }
        }
        
        internal static string ManufacturingText {
            get {
                return ResourceManager.GetString("ManufacturingText", resourceCulture);
            }
        }
        
        internal static string ManufacturingDocText {
            get {
                return ResourceManager.GetString("ManufacturingDocText", resourceCulture);
            }
        }
        
        internal static string ManufacturingDocPlaceHolderText {
            get {
                return ResourceManager.GetString("ManufacturingDocPlaceHolderText", resourceCulture);
            }
        }
        
        internal static string GroupAdminText {
            get {
                return ResourceManager.GetString("GroupAdminText", resourceCulture);
            }
        }
        
        internal static string GroupMemberText {
            get {
                return ResourceManager.GetString("GroupMemberText", resourceCulture);
            }
        }
        
        internal static string NoProdDecText {
            get {
                return ResourceManager.GetString("NoProdDecText", resourceCulture);
            }
        }
        
        internal static string RequestAccessText {
            get {
                return ResourceManager.GetString("RequestAccessText", resourceCulture);
            }
        }
        
        internal static string RequestAccessMsgText {
            get {
                return ResourceManager.GetString("RequestAccessMsgText", resourceCulture);
            }
        }
        
        internal static string SuperUserText {
            get {
                return ResourceManager.GetString("SuperUserText", resourceCulture);
            }
        }
        
        internal static string BoMReplaceText {
            get {
                return ResourceManager.GetString("BoMReplaceText", resourceCulture);
            }
        }
        
        internal static string AccountNotFoundText {
            get {
                return ResourceManager.GetString("AccountNotFoundText", resourceCulture);
            }
        }
        
        internal static string NoDocFoundText {
            get {
                return ResourceManager.GetString("NoDocFoundText", resourceCulture);
            }
        }
        
        internal static string InSufficientTokenText {
            get {
                return ResourceManager.GetString("InSufficientTokenText", resourceCulture);
            }
        }
        
        internal static string RequestAccessRequiredMsgText {
            get {
                return ResourceManager.GetString("RequestAccessRequiredMsgText", resourceCulture);
            }
        }
        
        internal static string NTLTNoInfoText {
            get {
                return ResourceManager.GetString("NTLTNoInfoText", resourceCulture);
            }
        }
        
        internal static string InfoText {
            get {
                return ResourceManager.GetString("InfoText", resourceCulture);
            }
        }
        
        internal static string FileDownloadedText {
            get {
                return ResourceManager.GetString("FileDownloadedText", resourceCulture);
            }
        }
        
        internal static string FileDownloadStartedText {
            get {
                return ResourceManager.GetString("FileDownloadStartedText", resourceCulture);
            }
        }
        
        internal static string OpenFileText {
            get {
                return ResourceManager.GetString("OpenFileText", resourceCulture);
            }
        }
        
        internal static string NoticeText {
            get {
                return ResourceManager.GetString("NoticeText", resourceCulture);
            }
        }
        
        internal static string RegisterWarrantyText {
            get {
                return ResourceManager.GetString("RegisterWarrantyText", resourceCulture);
            }
        }
        
        internal static string TryNewPasswordText {
            get {
                return ResourceManager.GetString("TryNewPasswordText", resourceCulture);
            }
        }
        
        internal static string LegalText {
            get {
                return ResourceManager.GetString("LegalText", resourceCulture);
            }
        }
        
        internal static string AboutText {
            get {
                return ResourceManager.GetString("AboutText", resourceCulture);
            }
        }
        
        internal static string LogoutText {
            get {
                return ResourceManager.GetString("LogoutText", resourceCulture);
            }
        }
        
        internal static string LocationErrorText {
            get {
                return ResourceManager.GetString("LocationErrorText", resourceCulture);
            }
        }
        
        internal static string ProdAddedLibraryText {
            get {
                return ResourceManager.GetString("ProdAddedLibraryText", resourceCulture);
            }
        }
        
        internal static string ProdAddLibErrorText {
            get {
                return ResourceManager.GetString("ProdAddLibErrorText", resourceCulture);
            }
        }
        
        internal static string FetchErrorText {
            get {
                return ResourceManager.GetString("FetchErrorText", resourceCulture);
            }
        }
        
        internal static string ProdAlreadyAuthText {
            get {
                return ResourceManager.GetString("ProdAlreadyAuthText", resourceCulture);
            }
        }
        
        internal static string ScanText {
            get {
                return ResourceManager.GetString("ScanText", resourceCulture);
            }
        }
        
        internal static string ScanHistoryText {
            get {
                return ResourceManager.GetString("ScanHistoryText", resourceCulture);
            }
        }
        
        internal static string RegionalNoticeText {
            get {
                return ResourceManager.GetString("RegionalNoticeText", resourceCulture);
            }
        }
        
        internal static string ViewProductText {
            get {
                return ResourceManager.GetString("ViewProductText", resourceCulture);
            }
        }
        
        internal static string ProductNotMarketedText {
            get {
                return ResourceManager.GetString("ProductNotMarketedText", resourceCulture);
            }
        }
        
        internal static string SelectCountryText {
            get {
                return ResourceManager.GetString("SelectCountryText", resourceCulture);
            }
        }
        
        internal static string DocumentLanguageText {
            get {
                return ResourceManager.GetString("DocumentLanguageText", resourceCulture);
            }
        }
        
        internal static string CurrentPasswordText {
            get {
                return ResourceManager.GetString("CurrentPasswordText", resourceCulture);
            }
        }
        
        internal static string PasswordOnlyText {
            get {
                return ResourceManager.GetString("PasswordOnlyText", resourceCulture);
            }
        }
        
        internal static string TypePasswordText {
            get {
                return ResourceManager.GetString("TypePasswordText", resourceCulture);
            }
        }
        
        internal static string NewPasswordText {
            get {
                return ResourceManager.GetString("NewPasswordText", resourceCulture);
            }
        }
        
        internal static string ConfirmNewPasswordText {
            get {
                return ResourceManager.GetString("ConfirmNewPasswordText", resourceCulture);
            }
        }
        
        internal static string MissInfoText {
            get {
                return ResourceManager.GetString("MissInfoText", resourceCulture);
            }
        }
        
        internal static string AccRecoveryText {
            get {
                return ResourceManager.GetString("AccRecoveryText", resourceCulture);
            }
        }
        
        internal static string ForgotPasswordText {
            get {
                return ResourceManager.GetString("ForgotPasswordText", resourceCulture);
            }
        }
        
        internal static string AccRecText {
            get {
                return ResourceManager.GetString("AccRecText", resourceCulture);
            }
        }
        
        internal static string TypeEmailEnumText {
            get {
                return ResourceManager.GetString("TypeEmailEnumText", resourceCulture);
            }
        }
        
        internal static string PlzValidEmailText {
            get {
                return ResourceManager.GetString("PlzValidEmailText", resourceCulture);
            }
        }
        
        internal static string AddText {
            get {
                return ResourceManager.GetString("AddText", resourceCulture);
            }
        }
        
        internal static string DntShowAgainText {
            get {
                return ResourceManager.GetString("DntShowAgainText", resourceCulture);
            }
        }
        
        internal static string AppSettingText {
            get {
                return ResourceManager.GetString("AppSettingText", resourceCulture);
            }
        }
        
        internal static string UseFrontCameraText {
            get {
                return ResourceManager.GetString("UseFrontCameraText", resourceCulture);
            }
        }
        
        internal static string UseFrontCameraForScannerText {
            get {
                return ResourceManager.GetString("UseFrontCameraForScannerText", resourceCulture);
            }
        }
        
        internal static string RegionalText {
            get {
                return ResourceManager.GetString("RegionalText", resourceCulture);
            }
        }
        
        internal static string HideRegionalText {
            get {
                return ResourceManager.GetString("HideRegionalText", resourceCulture);
            }
        }
        
        internal static string ProdNotFoundText {
            get {
                return ResourceManager.GetString("ProdNotFoundText", resourceCulture);
            }
        }
        
        internal static string ProdNotFoundScanText {
            get {
                return ResourceManager.GetString("ProdNotFoundScanText", resourceCulture);
            }
        }
        
        internal static string KnownSuspectText {
            get {
                return ResourceManager.GetString("KnownSuspectText", resourceCulture);
            }
        }
        
        internal static string ScanRecordsText {
            get {
                return ResourceManager.GetString("ScanRecordsText", resourceCulture);
            }
        }
        
        internal static string PlzTryAgainText {
            get {
                return ResourceManager.GetString("PlzTryAgainText", resourceCulture);
            }
        }
        
        internal static string IssueReportText {
            get {
                return ResourceManager.GetString("IssueReportText", resourceCulture);
            }
        }
        
        internal static string NoNewItemText {
            get {
                return ResourceManager.GetString("NoNewItemText", resourceCulture);
            }
        }
        
        internal static string NoRecentItemText {
            get {
                return ResourceManager.GetString("NoRecentItemText", resourceCulture);
            }
        }
        
        internal static string NoBoMText {
            get {
                return ResourceManager.GetString("NoBoMText", resourceCulture);
            }
        }
        
        internal static string AddCompText {
            get {
                return ResourceManager.GetString("AddCompText", resourceCulture);
            }
        }
        
        internal static string ReplaceCompText {
            get {
                return ResourceManager.GetString("ReplaceCompText", resourceCulture);
            }
        }
        
        internal static string RemoveCompText {
            get {
                return ResourceManager.GetString("RemoveCompText", resourceCulture);
            }
        }
        
        internal static string SecurityCodeText {
            get {
                return ResourceManager.GetString("SecurityCodeText", resourceCulture);
            }
        }
        
        internal static string EnterSecurityCodeText {
            get {
                return ResourceManager.GetString("EnterSecurityCodeText", resourceCulture);
            }
        }
        
        internal static string SerialNumText {
            get {
                return ResourceManager.GetString("SerialNumText", resourceCulture);
            }
        }
        
        internal static string InvalidItemText {
            get {
                return ResourceManager.GetString("InvalidItemText", resourceCulture);
            }
        }
        
        internal static string InvalidBoMText {
            get {
                return ResourceManager.GetString("InvalidBoMText", resourceCulture);
            }
        }
        
        internal static string BackText {
            get {
                return ResourceManager.GetString("BackText", resourceCulture);
            }
        }
        
        internal static string ReplaceBoMSuccessText {
            get {
                return ResourceManager.GetString("ReplaceBoMSuccessText", resourceCulture);
            }
        }
        
        internal static string BomErrorText {
            get {
                return ResourceManager.GetString("BomErrorText", resourceCulture);
            }
        }
        
        internal static string MyLibDocText {
            get {
                return ResourceManager.GetString("MyLibDocText", resourceCulture);
            }
        }
        
        internal static string DelDocText {
            get {
                return ResourceManager.GetString("DelDocText", resourceCulture);
            }
        }
        
        internal static string NoInviFndText {
            get {
                return ResourceManager.GetString("NoInviFndText", resourceCulture);
            }
        }
        
        internal static string NotMemGrpText {
            get {
                return ResourceManager.GetString("NotMemGrpText", resourceCulture);
            }
        }
        
        internal static string TypNamGrpText {
            get {
                return ResourceManager.GetString("TypNamGrpText", resourceCulture);
            }
        }
        
        internal static string TypShrtDescText {
            get {
                return ResourceManager.GetString("TypShrtDescText", resourceCulture);
            }
        }
        
        internal static string TypEmlECInvtText {
            get {
                return ResourceManager.GetString("TypEmlECInvtText", resourceCulture);
            }
        }
        
        internal static string HomeScreenText {
            get {
                return ResourceManager.GetString("HomeScreenText", resourceCulture);
            }
        }
        
        internal static string ScannerText {
            get {
                return ResourceManager.GetString("ScannerText", resourceCulture);
            }
        }
        
        internal static string BoMNoteText {
            get {
                return ResourceManager.GetString("BoMNoteText", resourceCulture);
            }
        }
        
        internal static string ByLogAgreeText {
            get {
                return ResourceManager.GetString("ByLogAgreeText", resourceCulture);
            }
        }
        
        internal static string TermsCondPolText {
            get {
                return ResourceManager.GetString("TermsCondPolText", resourceCulture);
            }
        }
        
        internal static string EntrDescText {
            get {
                return ResourceManager.GetString("EntrDescText", resourceCulture);
            }
        }
        
        internal static string FrstLnAddrText {
            get {
                return ResourceManager.GetString("FrstLnAddrText", resourceCulture);
            }
        }
        
        internal static string SecndLnAddrText {
            get {
                return ResourceManager.GetString("SecndLnAddrText", resourceCulture);
            }
        }
        
        internal static string StCountryText {
            get {
                return ResourceManager.GetString("StCountryText", resourceCulture);
            }
        }
        
        internal static string PersonalInformText {
            get {
                return ResourceManager.GetString("PersonalInformText", resourceCulture);
            }
        }
        
        internal static string FNameText {
            get {
                return ResourceManager.GetString("FNameText", resourceCulture);
            }
        }
        
        internal static string TypeFNameText {
            get {
                return ResourceManager.GetString("TypeFNameText", resourceCulture);
            }
        }
        
        internal static string LNameText {
            get {
                return ResourceManager.GetString("LNameText", resourceCulture);
            }
        }
        
        internal static string TypeLNameText {
            get {
                return ResourceManager.GetString("TypeLNameText", resourceCulture);
            }
        }
        
        internal static string BusinessPhText {
            get {
                return ResourceManager.GetString("BusinessPhText", resourceCulture);
            }
        }
        
        internal static string TwnCtText {
            get {
                return ResourceManager.GetString("TwnCtText", resourceCulture);
            }
        }
        
        internal static string ProStRegText {
            get {
                return ResourceManager.GetString("ProStRegText", resourceCulture);
            }
        }
        
        internal static string PostZipText {
            get {
                return ResourceManager.GetString("PostZipText", resourceCulture);
            }
        }
        
        internal static string CountryOnlyText {
            get {
                return ResourceManager.GetString("CountryOnlyText", resourceCulture);
            }
        }
        
        internal static string EdtPersInfoText {
            get {
                return ResourceManager.GetString("EdtPersInfoText", resourceCulture);
            }
        }
        
        internal static string ChangeEmailText {
            get {
                return ResourceManager.GetString("ChangeEmailText", resourceCulture);
            }
        }
        
        internal static string NoChangeEmailText {
            get {
                return ResourceManager.GetString("NoChangeEmailText", resourceCulture);
            }
        }
        
        internal static string ConfrmNewEmailText {
            get {
                return ResourceManager.GetString("ConfrmNewEmailText", resourceCulture);
            }
        }
        
        internal static string ReEntrNewEmailText {
            get {
                return ResourceManager.GetString("ReEntrNewEmailText", resourceCulture);
            }
        }
        
        internal static string EntrPswdText {
            get {
                return ResourceManager.GetString("EntrPswdText", resourceCulture);
            }
        }
        
        internal static string EntrPswdOnlyText {
            get {
                return ResourceManager.GetString("EntrPswdOnlyText", resourceCulture);
            }
        }
        
        internal static string ContinueText {
            get {
                return ResourceManager.GetString("ContinueText", resourceCulture);
            }
        }
        
        internal static string EmailUsrNameText {
            get {
                return ResourceManager.GetString("EmailUsrNameText", resourceCulture);
            }
        }
        
        internal static string TypEmailText {
            get {
                return ResourceManager.GetString("TypEmailText", resourceCulture);
            }
        }
        
        internal static string NameText {
            get {
                return ResourceManager.GetString("NameText", resourceCulture);
            }
        }
        
        internal static string MissingInfoText {
            get {
                return ResourceManager.GetString("MissingInfoText", resourceCulture);
            }
        }
        
        internal static string Use2FingersText {
            get {
                return ResourceManager.GetString("Use2FingersText", resourceCulture);
            }
        }
        
        internal static string ReprImgText {
            get {
                return ResourceManager.GetString("ReprImgText", resourceCulture);
            }
        }
        
        internal static string AddProdProjText {
            get {
                return ResourceManager.GetString("AddProdProjText", resourceCulture);
            }
        }
        
        internal static string RmFrProjText {
            get {
                return ResourceManager.GetString("RmFrProjText", resourceCulture);
            }
        }
        
        internal static string RegistrationText {
            get {
                return ResourceManager.GetString("RegistrationText", resourceCulture);
            }
        }
        
        internal static string TypeCompText {
            get {
                return ResourceManager.GetString("TypeCompText", resourceCulture);
            }
        }
        
        internal static string TypePhText {
            get {
                return ResourceManager.GetString("TypePhText", resourceCulture);
            }
        }
        
        internal static string AddressText {
            get {
                return ResourceManager.GetString("AddressText", resourceCulture);
            }
        }
        
        internal static string TypeAddrssText {
            get {
                return ResourceManager.GetString("TypeAddrssText", resourceCulture);
            }
        }
        
        internal static string TypeTwnCtText {
            get {
                return ResourceManager.GetString("TypeTwnCtText", resourceCulture);
            }
        }
        
        internal static string ConfirmText {
            get {
                return ResourceManager.GetString("ConfirmText", resourceCulture);
            }
        }
        
        internal static string ProdToRemText {
            get {
                return ResourceManager.GetString("ProdToRemText", resourceCulture);
            }
        }
        
        internal static string SelectProdText {
            get {
                return ResourceManager.GetString("SelectProdText", resourceCulture);
            }
        }
        
        internal static string EnterItemsText {
            get {
                return ResourceManager.GetString("EnterItemsText", resourceCulture);
            }
        }
        
        internal static string AddngItmsText {
            get {
                return ResourceManager.GetString("AddngItmsText", resourceCulture);
            }
        }
        
        internal static string ReplcProdText {
            get {
                return ResourceManager.GetString("ReplcProdText", resourceCulture);
            }
        }
        
        internal static string RemItmText {
            get {
                return ResourceManager.GetString("RemItmText", resourceCulture);
            }
        }
        
        internal static string ChangingText {
            get {
                return ResourceManager.GetString("ChangingText", resourceCulture);
            }
        }
        
        internal static string EntrSerScnText {
            get {
                return ResourceManager.GetString("EntrSerScnText", resourceCulture);
            }
        }
        
        internal static string ItmToAddText {
            get {
                return ResourceManager.GetString("ItmToAddText", resourceCulture);
            }
        }
        
        internal static string NoScnRecText {
            get {
                return ResourceManager.GetString("NoScnRecText", resourceCulture);
            }
        }
        
        internal static string ScnAgnText {
            get {
                return ResourceManager.GetString("ScnAgnText", resourceCulture);
            }
        }
        
        internal static string RptIsseText {
            get {
                return ResourceManager.GetString("RptIsseText", resourceCulture);
            }
        }
        
        internal static string TypeNameText {
            get {
                return ResourceManager.GetString("TypeNameText", resourceCulture);
            }
        }
        
        internal static string CommentsText {
            get {
                return ResourceManager.GetString("CommentsText", resourceCulture);
            }
        }
        
        internal static string SearchText {
            get {
                return ResourceManager.GetString("SearchText", resourceCulture);
            }
        }
        
        internal static string ScnQRCdText {
            get {
                return ResourceManager.GetString("ScnQRCdText", resourceCulture);
            }
        }
        
        internal static string PlzEntrSerialText {
            get {
                return ResourceManager.GetString("PlzEntrSerialText", resourceCulture);
            }
        }
        
        internal static string EntrValidSerialText {
            get {
                return ResourceManager.GetString("EntrValidSerialText", resourceCulture);
            }
        }
        
        internal static string InValidSerialText {
            get {
                return ResourceManager.GetString("InValidSerialText", resourceCulture);
            }
        }
        
        internal static string TestReportsText {
            get {
                return ResourceManager.GetString("TestReportsText", resourceCulture);
            }
        }
        
        internal static string SerialNoText {
            get {
                return ResourceManager.GetString("SerialNoText", resourceCulture);
            }
        }
        
        internal static string AvailCrdText {
            get {
                return ResourceManager.GetString("AvailCrdText", resourceCulture);
            }
        }
        
        internal static string CreditsText {
            get {
                return ResourceManager.GetString("CreditsText", resourceCulture);
            }
        }
        
        internal static string SelctRptTypText {
            get {
                return ResourceManager.GetString("SelctRptTypText", resourceCulture);
            }
        }
        
        internal static string ByTestRptText {
            get {
                return ResourceManager.GetString("ByTestRptText", resourceCulture);
            }
        }
        
        internal static string PurchsAsGrpDocText {
            get {
                return ResourceManager.GetString("PurchsAsGrpDocText", resourceCulture);
            }
        }
        
        internal static string PurchsSnglDocText {
            get {
                return ResourceManager.GetString("PurchsSnglDocText", resourceCulture);
            }
        }
        
        internal static string BuyText {
            get {
                return ResourceManager.GetString("BuyText", resourceCulture);
            }
        }
        
        internal static string NtTstDtaNtFndText {
            get {
                return ResourceManager.GetString("NtTstDtaNtFndText", resourceCulture);
            }
        }
        
        internal static string PurchsTermsText {
            get {
                return ResourceManager.GetString("PurchsTermsText", resourceCulture);
            }
        }
        
        internal static string LoadingText {
            get {
                return ResourceManager.GetString("LoadingText", resourceCulture);
            }
        }
        
        internal static string ForwardText {
            get {
                return ResourceManager.GetString("ForwardText", resourceCulture);
            }
        }
        
        internal static string CautionText {
            get {
                return ResourceManager.GetString("CautionText", resourceCulture);
            }
        }
        
        internal static string IssueLoadScanrText {
            get {
                return ResourceManager.GetString("IssueLoadScanrText", resourceCulture);
            }
        }
        
        internal static string InvalidQRMsgText {
            get {
                return ResourceManager.GetString("InvalidQRMsgText", resourceCulture);
            }
        }
        
        internal static string ProbQRMsgText {
            get {
                return ResourceManager.GetString("ProbQRMsgText", resourceCulture);
            }
        }
        
        internal static string PlcQRFrmText {
            get {
                return ResourceManager.GetString("PlcQRFrmText", resourceCulture);
            }
        }
        
        internal static string ErrGrpInviteText {
            get {
                return ResourceManager.GetString("ErrGrpInviteText", resourceCulture);
            }
        }
        
        internal static string Past24HrsText {
            get {
                return ResourceManager.GetString("Past24HrsText", resourceCulture);
            }
        }
        
        internal static string More2WeeksText {
            get {
                return ResourceManager.GetString("More2WeeksText", resourceCulture);
            }
        }
        
        internal static string RejectInviteText {
            get {
                return ResourceManager.GetString("RejectInviteText", resourceCulture);
            }
        }
        
        internal static string DelInvitGrpText {
            get {
                return ResourceManager.GetString("DelInvitGrpText", resourceCulture);
            }
        }
        
        internal static string OnlyAdminGrpInviteText {
            get {
                return ResourceManager.GetString("OnlyAdminGrpInviteText", resourceCulture);
            }
        }
        
        internal static string DelAllInvitGrpText {
            get {
                return ResourceManager.GetString("DelAllInvitGrpText", resourceCulture);
            }
        }
        
        internal static string OnlyAdminDelInvtText {
            get {
                return ResourceManager.GetString("OnlyAdminDelInvtText", resourceCulture);
            }
        }
        
        internal static string InvitdToJoinText {
            get {
                return ResourceManager.GetString("InvitdToJoinText", resourceCulture);
            }
        }
        
        internal static string GrpManageText {
            get {
                return ResourceManager.GetString("GrpManageText", resourceCulture);
            }
        }
        
        internal static string MemAddGrpText {
            get {
                return ResourceManager.GetString("MemAddGrpText", resourceCulture);
            }
        }
        
        internal static string AddNewMemText {
            get {
                return ResourceManager.GetString("AddNewMemText", resourceCulture);
            }
        }
        
        internal static string AlreadyGrpMemText {
            get {
                return ResourceManager.GetString("AlreadyGrpMemText", resourceCulture);
            }
        }
        
        internal static string AlreadyDiffGrpText {
            get {
                return ResourceManager.GetString("AlreadyDiffGrpText", resourceCulture);
            }
        }
        
        internal static string PleaseContactText {
            get {
                return ResourceManager.GetString("PleaseContactText", resourceCulture);
            }
        }
        
        internal static string DirectJoinText {
            get {
                return ResourceManager.GetString("DirectJoinText", resourceCulture);
            }
        }
        
        internal static string NotAdminUsrText {
            get {
                return ResourceManager.GetString("NotAdminUsrText", resourceCulture);
            }
        }
        
        internal static string OnlyAdminAddNewUsrText {
            get {
                return ResourceManager.GetString("OnlyAdminAddNewUsrText", resourceCulture);
            }
        }
        
        internal static string PlzContactAdminAddUsrText {
            get {
                return ResourceManager.GetString("PlzContactAdminAddUsrText", resourceCulture);
            }
        }
        
        internal static string UsrNotExistsText {
            get {
                return ResourceManager.GetString("UsrNotExistsText", resourceCulture);
            }
        }
        
        internal static string GrpCrdtBalText {
            get {
                return ResourceManager.GetString("GrpCrdtBalText", resourceCulture);
            }
        }
        
        internal static string AlreadyInvitdgrpText {
            get {
                return ResourceManager.GetString("AlreadyInvitdgrpText", resourceCulture);
            }
        }
        
        internal static string AlreadyPartgrpText {
            get {
                return ResourceManager.GetString("AlreadyPartgrpText", resourceCulture);
            }
        }
        
        internal static string ProdSearchText {
            get {
                return ResourceManager.GetString("ProdSearchText", resourceCulture);
            }
        }
        
        internal static string LibProdsText {
            get {
                return ResourceManager.GetString("LibProdsText", resourceCulture);
            }
        }
        
        internal static string ValidCredText {
            get {
                return ResourceManager.GetString("ValidCredText", resourceCulture);
            }
        }
        
        internal static string TouchAuthFailText {
            get {
                return ResourceManager.GetString("TouchAuthFailText", resourceCulture);
            }
        }
        
        internal static string BioNotSupportText {
            get {
                return ResourceManager.GetString("BioNotSupportText", resourceCulture);
            }
        }
        
        internal static string EmailNotMatchText {
            get {
                return ResourceManager.GetString("EmailNotMatchText", resourceCulture);
            }
        }
        
        internal static string PasswordIncorrectText {
            get {
                return ResourceManager.GetString("PasswordIncorrectText", resourceCulture);
            }
        }
        
        internal static string PersInfoUpdateText {
            get {
                return ResourceManager.GetString("PersInfoUpdateText", resourceCulture);
            }
        }
        
        internal static string NewRemedyTcktText {
            get {
                return ResourceManager.GetString("NewRemedyTcktText", resourceCulture);
            }
        }
        
        internal static string TypeCountryText {
            get {
                return ResourceManager.GetString("TypeCountryText", resourceCulture);
            }
        }
        
        internal static string TypeZipText {
            get {
                return ResourceManager.GetString("TypeZipText", resourceCulture);
            }
        }
        
        internal static string ProjDelSuccText {
            get {
                return ResourceManager.GetString("ProjDelSuccText", resourceCulture);
            }
        }
        
        internal static string ProjSuccAddProjText {
            get {
                return ResourceManager.GetString("ProjSuccAddProjText", resourceCulture);
            }
        }
        
        internal static string ProdSerialNumText {
            get {
                return ResourceManager.GetString("ProdSerialNumText", resourceCulture);
            }
        }
        
        internal static string AuthentictProdText {
            get {
                return ResourceManager.GetString("AuthentictProdText", resourceCulture);
            }
        }
        
        internal static string ProdSeriNtAvaText {
            get {
                return ResourceManager.GetString("ProdSeriNtAvaText", resourceCulture);
            }
        }
        
        internal static string GuestUserText {
            get {
                return ResourceManager.GetString("GuestUserText", resourceCulture);
            }
        }
        
        internal static string GuestAccessDenyText {
            get {
                return ResourceManager.GetString("GuestAccessDenyText", resourceCulture);
            }
        }
        
        internal static string RptPrchsFailText {
            get {
                return ResourceManager.GetString("RptPrchsFailText", resourceCulture);
            }
        }
        
        internal static string PlzPrchsOptText {
            get {
                return ResourceManager.GetString("PlzPrchsOptText", resourceCulture);
            }
        }
        
        internal static string PlzSelectBuyText {
            get {
                return ResourceManager.GetString("PlzSelectBuyText", resourceCulture);
            }
        }
        
        internal static string AddProductsText {
            get {
                return ResourceManager.GetString("AddProductsText", resourceCulture);
            }
        }
        
        internal static string PasswordGuidLinesText {
            get {
                return ResourceManager.GetString("PasswordGuidLinesText", resourceCulture);
            }
        }
        
        internal static string PasswordMatchText {
            get {
                return ResourceManager.GetString("PasswordMatchText", resourceCulture);
            }
        }
        
        internal static string SorryText {
            get {
                return ResourceManager.GetString("SorryText", resourceCulture);
            }
        }
        
        internal static string PasswordUpdateSuccessText {
            get {
                return ResourceManager.GetString("PasswordUpdateSuccessText", resourceCulture);
            }
        }
        
        internal static string CurrentPasswordIncorrectText {
            get {
                return ResourceManager.GetString("CurrentPasswordIncorrectText", resourceCulture);
            }
        }
        
        internal static string EmptyPasswordText {
            get {
                return ResourceManager.GetString("EmptyPasswordText", resourceCulture);
            }
        }
        
        internal static string GuidlineFollowPasswordText {
            get {
                return ResourceManager.GetString("GuidlineFollowPasswordText", resourceCulture);
            }
        }
        
        internal static string Password9CharText {
            get {
                return ResourceManager.GetString("Password9CharText", resourceCulture);
            }
        }
        
        internal static string PasswordUpperCaseText {
            get {
                return ResourceManager.GetString("PasswordUpperCaseText", resourceCulture);
            }
        }
        
        internal static string PasswordLowerCaseText {
            get {
                return ResourceManager.GetString("PasswordLowerCaseText", resourceCulture);
            }
        }
        
        internal static string PasswordNumericalText {
            get {
                return ResourceManager.GetString("PasswordNumericalText", resourceCulture);
            }
        }
        
        internal static string PasswordSpecialCharText {
            get {
                return ResourceManager.GetString("PasswordSpecialCharText", resourceCulture);
            }
        }
        
        internal static string PasswordLast6Text {
            get {
                return ResourceManager.GetString("PasswordLast6Text", resourceCulture);
            }
        }
    }
}
