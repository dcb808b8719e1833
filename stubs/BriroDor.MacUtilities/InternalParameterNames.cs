// Stand-in for the host platform's measurement engines and signal processing: InternalParameterNames (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class InternalParameterNames
    {
        public static object PulseTableResultArray { get; set; }
        public static object ScoringReferencePdwRecalled { get; set; }
        public static object ScoringReferenceTableArray { get; set; }
        public static object SpectrumDetectorType { get; set; }
    }
}
