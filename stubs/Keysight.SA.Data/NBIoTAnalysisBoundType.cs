// Stand-in for the host platform's data model: NBIoTAnalysisBoundType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NBIoTAnalysisBoundType
    {
        Frame,
        HalfFrame,
        Slot,
        SubFrame,
        TwoFrames,
    }
}
