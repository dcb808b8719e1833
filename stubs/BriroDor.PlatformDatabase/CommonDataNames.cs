// Stand-in for the host platform's services: CommonDataNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class CommonDataNames
    {
        public static object LOMapping { get; set; }
        public static object UWStartFreqMin { get; set; }
        public static object UWStopFreqMin { get; set; }
    }
}
