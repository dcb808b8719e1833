// Stand-in for the host platform's services: LicenseUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class LicenseUtil
    {
        public static object GetLicenseInfo(string a0) => default;
        public static bool IsAnyFeatureLicensed(string[] a0) => default;
        public static bool IsFeatureLicensed(string a0) => default;
        public static bool IsFlagLicensed(string a0, global::BriroDor.LogicalLicenseInterfaces.WLANType a1) => default;
        public static bool IsFlagLicensed(string a0, global::BriroDor.LogicalLicenseInterfaces.PhaseNoiseType a1) => default;
        public static bool IsFlagLicensed(string a0, global::BriroDor.LogicalLicenseInterfaces.WCDMAType a1) => default;
        public static bool IsFlagLicensed(string a0, global::BriroDor.LogicalLicenseInterfaces.TDSCDMAType a1) => default;
        public static bool IsFlagLicensed(string a0, global::BriroDor.LogicalLicenseInterfaces.BluetoothType a1) => default;
        public static bool IsFlagLicensed<T>(string a0, T a1) => default;
        public static bool IsNf2Valid() => default;
        public static bool TryGetLicensePropertyValue(string a0, out global::BriroDor.LogicalLicenseInterfaces.IMsrLicenseState a1, bool a2) { a1 = default; return default; }
        public static bool TryGetLicensePropertyValue<T>(string a0, out T a1, bool a2) { a1 = default; return default; }
        public static object InstrumentProductFamily { get; set; }
        public static bool IsDiskAccessAllowed { get; set; }
        public static bool IsInputOutputDifFreqSupport { get; set; }
    }
}
