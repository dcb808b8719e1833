// Stand-in for the host platform's data model: LteCevmAnalysisBoundType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteCevmAnalysisBoundType
    {
        Frame,
        HalfFrame,
        Subframe,
        Slot,
    }
}
