// Stand-in for the host platform's services: VsaNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class VsaNames
    {
        public static string BargraphDetector => nameof(BargraphDetector);
        public static string BargraphState => nameof(BargraphState);
        public static string CurrDetectorPower => nameof(CurrDetectorPower);
        public static string MaxDetectorPower => nameof(MaxDetectorPower);
        public static string MaxDetectorPowerFreq => nameof(MaxDetectorPowerFreq);
        public static string MaxHoldTime => nameof(MaxHoldTime);
        public static string MaxHoldTimeType => nameof(MaxHoldTimeType);
        public static string MeasTime => nameof(MeasTime);
    }
}
