// Stand-in for the host platform's data model: PowerSpectralDensityUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PowerSpectralDensityUnit
    {
    }
}
