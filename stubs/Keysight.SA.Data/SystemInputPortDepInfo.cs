// Stand-in for the host platform's data model: SystemInputPortDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SystemInputPortDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
