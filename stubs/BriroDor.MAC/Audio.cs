// Stand-in for the host platform's measurement engines and signal processing: Audio (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Audio
    {
        public class MeasFlow
        {
            public static object MeasAudioDistortion { get; set; }
            public static double MeasAudioFreq { get; set; }
            public static double MeasAudioLevel { get; set; }
        }
    }
}
