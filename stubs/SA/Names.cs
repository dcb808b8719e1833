// Stand-in for the host platform's services: Names (SA).
namespace SA
{
    public class Names
    {
        public static object DigitalDemodPresetTo { get; set; }
        public static object EmcStandard { get; set; }
        public static object EmcStandardMonitor { get; set; }
        public static object RadioStandard { get; set; }
    }
}
