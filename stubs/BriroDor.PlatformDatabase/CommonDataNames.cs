// Stand-in for the host platform's services: CommonDataNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class CommonDataNames
    {
        public static string PlatformDatabase => nameof(PlatformDatabase);
        public static string LOMapping => nameof(LOMapping);
        public static string UWStartFreqMin => nameof(UWStartFreqMin);
        public static string UWStopFreqMin => nameof(UWStopFreqMin);
    }
}
