// Stand-in for the host platform's services: LimFail (Keysight.SA.Measurements.HardwareEngine.Interop).
namespace Keysight.SA.Measurements.HardwareEngine.Interop
{
    public class LimFail
    {
        public static int High { get; set; }
    }
}
