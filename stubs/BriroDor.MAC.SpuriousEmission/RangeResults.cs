// Stand-in for the host platform's measurement engines and signal processing: RangeResults (BriroDor.MAC.SpuriousEmission).
namespace BriroDor.MAC.SpuriousEmission
{
    public class RangeResults
    {
    }
}
