// Stand-in for the host platform's services: DetectorRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class DetectorRule
    {
        public static bool IsEmi(global::BriroDor.Types.Detector a0) => default;
        public static global::BriroDor.Types.Detector LowestNumberedDetector(bool[] a0, global::BriroDor.Types.Detector[] a1) => default;
    }
}
