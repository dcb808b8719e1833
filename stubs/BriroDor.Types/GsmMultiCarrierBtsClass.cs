// Stand-in for the host platform's data model: GsmMultiCarrierBtsClass (BriroDor.Types).
namespace BriroDor.Types
{
    public class GsmMultiCarrierBtsClass
    {
    }
}
