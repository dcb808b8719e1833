// Stand-in for the host platform's services: ListSequencerObwResults (Keysight.SA.Hooks), the results of one measurement
// in the list sequencer's result vector: first those its remote result registers, MaxValue their count.
namespace Keysight.SA.Hooks
{
    public enum ListSequencerObwResults
    {
        Status,
        TotalAvgPower,
        Obw,
        Frequency,
        MaxValue,
        // Those the display reads.
        ObwPassFail,
        ObwOccupiedBw,
        ObwTransmitFreqError,
        ObwXdBBwith,
    }
}
