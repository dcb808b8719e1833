// Stand-in for the host platform's services: LimDisplay (Keysight.SA.Measurements.Application.Resources.Interop).
namespace Keysight.SA.Measurements.Application.Resources.Interop
{
    public class LimDisplay
    {
        public static int Line { get; set; }
    }
}
