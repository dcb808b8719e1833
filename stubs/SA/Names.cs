// Stand-in for the host platform's services: Names (SA).
namespace SA
{
    public class Names
    {
        public static string DigitalDemodPresetTo => nameof(DigitalDemodPresetTo);
        public static string EmcStandard => nameof(EmcStandard);
        public static string EmcStandardMonitor => nameof(EmcStandardMonitor);
        public static string RadioStandard => nameof(RadioStandard);
    }
}
