// Stand-in for the host platform's data model: SideBandTypes (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SideBandTypes
    {
        Upper,
        Double,
        Lower,
        High,
        UpperSideBand,
        Either,
        Dsb,
        Low,
        USB,
    }
}
