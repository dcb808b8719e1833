// Stand-in for the host platform's data model: SystemRfHalfDuplexInputPortDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SystemRfHalfDuplexInputPortDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
