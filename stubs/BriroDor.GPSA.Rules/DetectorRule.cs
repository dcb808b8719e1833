// Stand-in for the host platform's services: DetectorRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class DetectorRule
    {
        public static bool IsEmi(global::BriroDor.Types.Detector detector) => default;
        public static global::BriroDor.Types.Detector LowestNumberedDetector(bool[] traceUpdate, global::BriroDor.Types.Detector[] detectors) => default;
    }
}
