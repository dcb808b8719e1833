// Stand-in for the host platform's data model: BandPassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BandPassFilter
    {
        None,
        Off,
        On,
    }
}
