// Stand-in for the host platform's measurement engines and signal processing: InternalParameterNames (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class InternalParameterNames
    {
        public static string PulseTableResultArray { get; set; }
        public static string ScoringReferencePdwRecalled { get; set; }
        public static string ScoringReferenceTableArray { get; set; }
        public static string SpectrumDetectorType { get; set; }
    }
}
