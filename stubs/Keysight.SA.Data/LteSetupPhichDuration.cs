// Stand-in for the host platform's data model: LteSetupPhichDuration (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteSetupPhichDuration
    {
        public static int AutoDetect { get; set; }
        public static int Extended { get; set; }
        public static int Normal { get; set; }
    }
}
