// Stand-in for the host platform's data model: AuxIfOutDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AuxIfOutDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
