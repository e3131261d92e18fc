/*
 * Lists the app's pages. Values are implicit ints counted from zero, so inserting or reordering a
 * member shifts every later number and changes the meaning of any value kept as a number.
 */
namespace Dallatia.Mobile.EAM.Core.Helpers
{
    public enum PageList
    {
        AccountRecovery,
        AddProductsToProject,
        AppInfo,
        BillOfMaterial,
        DocumentList,
        GroupInvitations,
        Group,
        Help,
        Home,
        Landing,
        LegalInfo,
        Login,
        MyLibProdList,
        MyLibrary,
        MyProfile,
        NewProject,
        Note,
        Onboarding,
        PersonalInfo,
        ProductList,
        Product,
        ProductRegistration,
        ProjectList,
        Project,
        Registration,
        RemoveComponent,
        ReplaceComponent,
        ResourceDetails,
        ScanHistory,
        Settings,
        SpecificationDetails,
        TestReports,
        WebPage
    }
}
