// Stand-in for the host platform's data model: FmtAmplitudeType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FmtAmplitudeType
    {
        Fft,
        Absolute,
        Relative,
    }
}
