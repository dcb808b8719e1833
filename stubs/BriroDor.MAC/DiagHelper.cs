// Stand-in for the host platform's measurement engines and signal processing: DiagHelper (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class DiagHelper
    {
        public static object DateTimeNowString() { return default; }
        public static bool ElapsTimeEnabled { get; set; }
        public static int LogLevel { get; set; }
        public static bool TimeStampEnabled { get; set; }
    }
}
