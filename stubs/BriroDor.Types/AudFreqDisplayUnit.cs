// Stand-in for the host platform's data model: AudFreqDisplayUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AudFreqDisplayUnit
    {
        Hertz,
    }
}
