// Stand-in for Syncfusion's licence provider (Syncfusion.Licensing). It keeps the key the app registers and
// never reports a licence as valid: the licence check stays in force and no key is made or accepted here.
namespace Syncfusion.Licensing
{
    public enum Platform { Android }

    public static class SyncfusionLicenseProvider
    {
        static string registeredKey;

        public static void RegisterLicense(string licenseKey)
        {
            registeredKey = licenseKey;
        }

        public static bool ValidateLicense(Platform platform)
        {
            return false;
        }
    }
}
