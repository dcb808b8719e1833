// Stand-in for the host platform's measurement engines and signal processing: IntegrityResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IntegrityResult
    {
        public static object AutorangeNotDone { get; set; }
        public static float Complete { get; set; }
        public static float ListSequence_Fine { get; set; }
        public static object NoValidMeasurement { get; set; }
        public static object ProbeOverDriven { get; set; }
        public static object RFOverlpod { get; set; }
        public static object SweepNotAvailableYet { get; set; }
        public static object TimeInterleavedGlitch { get; set; }
        public static BriroDor.MAC.IntegrityResult Valid { get; set; }
    }
}
