// Stand-in for the host platform's services: LicenseUtil (BriroDor.Utils).
// The licence stand-in always refuses: no feature, flag or licence property is ever granted.
namespace BriroDor.Utils
{
    public class LicenseUtil
    {
        public static global::BriroDor.LogicalLicenseInterfaces.ILogicalLicenseInfo GetLicenseInfo(string application) => global::BriroDor.LicenseHandlerInterfaces.LicenseHandlerHelper.GetLicenseHandler().GetLicenseInfo(application);
        public static bool IsFeatureLicensed(string feature) => false;
        public static bool IsAnyFeatureLicensed(string[] features) => false;
        public static bool IsFlagLicensed<T>(string application, T flag) => false;
        public static bool IsNf2Valid() => false;
        public static bool TryGetLicensePropertyValue<T>(string application, out T value, bool refresh) { value = default; return false; }
        public static bool IsDiskAccessAllowed => false;
        public static bool IsInputOutputDifFreqSupport => false;
        public static global::Keysight.SA.InstConfInterfaces.ProductFamilyEnum InstrumentProductFamily { get; set; }
    }
}
