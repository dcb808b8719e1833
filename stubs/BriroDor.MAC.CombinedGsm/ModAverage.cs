// Stand-in for the host platform's measurement engines and signal processing: ModAverage (BriroDor.MAC.CombinedGsm).
namespace BriroDor.MAC.CombinedGsm
{
    public class ModAverage
    {
    }
}
