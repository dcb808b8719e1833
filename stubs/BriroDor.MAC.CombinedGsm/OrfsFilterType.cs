// Stand-in for the host platform's measurement engines and signal processing: OrfsFilterType (BriroDor.MAC.CombinedGsm).
namespace BriroDor.MAC.CombinedGsm
{
    public class OrfsFilterType
    {
    }
}
