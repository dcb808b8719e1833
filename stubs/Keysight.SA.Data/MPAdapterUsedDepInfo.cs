// Stand-in for the host platform's data model: MPAdapterUsedDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MPAdapterUsedDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
