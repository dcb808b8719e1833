// Stand-in for the host platform's services: ListSequencerLoopbackBerResults (Keysight.SA.InstConfInterfaces), the results of one measurement
// in the list sequencer's result vector: first those its remote result registers, MaxValue their count.
namespace Keysight.SA.InstConfInterfaces
{
    public enum ListSequencerLoopbackBerResults
    {
        Status,
        OverallBer,
        OverallTestedBits,
        OverallErrorBits,
        Ber,
        TestedBit,
        FailedBit,
        TFCI,
        MatchingPatternId,
        MaxValue,
    }
}
