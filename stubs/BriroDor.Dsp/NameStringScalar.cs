// Stand-in for the host platform's measurement engines and signal processing: NameStringScalar (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class NameStringScalar
    {
        public static string FrameSummaryScalareResults { get; set; }
        public static string ScalarCrossCCResults { get; set; }
        public static string ScalarIQOffsetResults { get; set; }
        public static string ScalarResults { get; set; }
    }
}
