// Stand-in for the host platform's measurement engines and signal processing: RangeParameters (BriroDor.MAC.SpuriousEmission).
namespace BriroDor.MAC.SpuriousEmission
{
    public class RangeParameters
    {
    }
}
