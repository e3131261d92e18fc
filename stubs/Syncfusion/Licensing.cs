// Stand-in for Syncfusion.Licensing: the component maker's licence. The key is kept, nothing is
// checked, and no key is valid here; nothing in this stand-in depends on it.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        internal static string LicenseKey { get; private set; }

        public static void RegisterLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }
}
