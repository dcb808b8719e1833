// Stand-in for the host platform's data model: NBIotEVMMinimizationSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NBIotEVMMinimizationSetting
    {
    }
}
