// Stand-in for the host platform's data model: MccMeasComponentCarrier (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MccMeasComponentCarrier
    {
        CC0,
    }
}
