// Stand-in for the host platform's data model: LicenseUtilWrapper (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class LicenseUtilWrapper : global::BriroDor.Dsp.ILicenseUtilWrapper
    {
        // The licence service refuses every feature.
        public bool IsFeatureLicensed(string p0) { return false; }
    }
}
