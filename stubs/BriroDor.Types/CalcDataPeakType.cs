// Stand-in for the host platform's data model: CalcDataPeakType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CalcDataPeakType
    {
        Amplitude,
    }
}
