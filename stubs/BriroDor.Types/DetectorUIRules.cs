// Stand-in for the host platform's data model: DetectorUIRules (BriroDor.Types).
namespace BriroDor.Types
{
    public class DetectorUIRules
    {
        public static bool IsDetectorCispr(object trace, global::BriroDor.Types.Detector[] detectors) { return default; }
        public static bool IsDetectorMil(object trace, global::BriroDor.Types.Detector[] detectors) { return default; }
    }
}
