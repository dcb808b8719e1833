// Stand-in for the host platform's data model: ExtMixFreqLimitDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExtMixFreqLimitDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
