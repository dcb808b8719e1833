// Stand-in for the host platform's data model: NonContiguousMeasRegionDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NonContiguousMeasRegionDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
