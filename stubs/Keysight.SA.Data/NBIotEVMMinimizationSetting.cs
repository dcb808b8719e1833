// Stand-in for the host platform's data model: NBIotEVMMinimizationSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NBIotEVMMinimizationSetting
    {
        public static int Off { get; set; }
        public static int PerCarrier { get; set; }
        public static int Tracking { get; set; }
    }
}
