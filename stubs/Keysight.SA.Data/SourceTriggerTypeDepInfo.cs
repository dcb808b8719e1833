// Stand-in for the host platform's data model: SourceTriggerTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SourceTriggerTypeDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
