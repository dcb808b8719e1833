// Stand-in for the host platform's data model: MPAdapterInputPortDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MPAdapterInputPortDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
