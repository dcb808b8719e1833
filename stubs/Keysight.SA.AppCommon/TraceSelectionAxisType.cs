// Stand-in for the host platform's services: TraceSelectionAxisType (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public enum TraceSelectionAxisType
    {
        FixedRelativeTime,
    }
}
