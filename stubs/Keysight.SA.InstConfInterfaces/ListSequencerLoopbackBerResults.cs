// Stand-in for the host platform's data model: ListSequencerLoopbackBerResults (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ListSequencerLoopbackBerResults
    {
        public static object Ber { get; set; }
        public static object FailedBit { get; set; }
        public static object MatchingPatternId { get; set; }
        public static int MaxValue { get; set; }
        public static global::Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults OverallBer { get; set; }
        public static global::Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults OverallErrorBits { get; set; }
        public static global::Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults OverallTestedBits { get; set; }
        public static global::Keysight.SA.InstConfInterfaces.ListSequencerLoopbackBerResults Status { get; set; }
        public static object TFCI { get; set; }
        public static object TestedBit { get; set; }
    }
}
