// Stand-in for the host platform's services: VsaNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class VsaNames
    {
        public static object BargraphDetector { get; set; }
        public static object BargraphState { get; set; }
        public static object CurrDetectorPower { get; set; }
        public static object MaxDetectorPower { get; set; }
        public static object MaxDetectorPowerFreq { get; set; }
        public static object MaxHoldTime { get; set; }
        public static object MaxHoldTimeType { get; set; }
        public static object MeasTime { get; set; }
    }
}
