// Stand-in for the host platform's data model: MccMeasComponentCarrier (BriroDor.Types).
namespace BriroDor.Types
{
    public class MccMeasComponentCarrier
    {
    }
}
