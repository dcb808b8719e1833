// Stand-in for the host platform's data model: ExtIfOutDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExtIfOutDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
