// Stand-in for the host platform's data model: MarkAllPeaksDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkAllPeaksDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
