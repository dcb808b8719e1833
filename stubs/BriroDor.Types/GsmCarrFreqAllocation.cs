// Stand-in for the host platform's data model: GsmCarrFreqAllocation (BriroDor.Types).
namespace BriroDor.Types
{
    public class GsmCarrFreqAllocation
    {
    }
}
