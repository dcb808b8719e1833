// Stand-in for the host platform's measurement engines and signal processing: ILicenseUtilWrapper (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public interface ILicenseUtilWrapper
    {
        bool IsFeatureLicensed(string p0);
    }
}
