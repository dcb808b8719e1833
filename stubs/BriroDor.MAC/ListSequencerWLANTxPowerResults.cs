// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWLANTxPowerResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ListSequencerWLANTxPowerResults
    {
        Average,
        BurstWidth,
        ListSequencerWLANTxPowerResults_AveragePower,
        Mask,
        Pass,
        PassFailOverall,
        PassFailPeakPsd,
        PassFailStatus,
        Peak,
        PeakPower,
        PeakPsd,
        Power,
        TxPower,
        TxPowerOffsetDoneOK,
    }
}
