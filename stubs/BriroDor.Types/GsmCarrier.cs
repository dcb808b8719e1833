// Stand-in for the host platform's data model: GsmCarrier (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmCarrier
    {
        EdgeBts,
        NarrowBand,
        ECCH,
        Multi,
        BpskOnly,
    }
}
