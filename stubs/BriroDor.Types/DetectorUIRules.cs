// Stand-in for the host platform's data model: DetectorUIRules (BriroDor.Types).
namespace BriroDor.Types
{
    public class DetectorUIRules
    {
        public static bool IsDetectorCispr(object p0, global::BriroDor.Types.Detector[] p1) { return default; }
        public static bool IsDetectorMil(object p0, global::BriroDor.Types.Detector[] p1) { return default; }
    }
}
