// Stand-in for the host platform's data model: GsmCarrierBandpassFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class GsmCarrierBandpassFilter
    {
    }
}
