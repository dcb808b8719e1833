// Stand-in for the host platform's command (SCPI) and UI layer: ListSequencerPvtResults (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum ListSequencerPvtResults
    {
        AvgPower,
        BurstPower,
        BurstSearchThreshAvg,
        BurstWidth,
        CarrierPower,
        DetectedModScheme,
        DetectedTSC,
        FirstBitErrorPointAvg,
        MaxPointAvg,
        MinPointAvg,
        PvtPassFail,
        SequencerResult_ArmOffset,
        SequencerResult_Droop,
        SequencerResult_DroopReferenceLevel,
        SequencerResult_DroopUpperLimit,
        SequencerResult_EnvelopePower,
        SequencerResult_EnvelopeTime,
        SequencerResult_Peak,
        SequencerResult_PeakReferenceLevel,
        SequencerResult_PvsT,
        SequencerResult_PvsTMaskLowerLimit,
        SequencerResult_PvsTMaskReferenceLevel,
        SequencerResult_PvsTMaskTime,
        SequencerResult_PvsTMaskUpperLimit,
        SequencerResult_SynchOffset,
        SequencerResult_SynchSignal,
        SequencerResult_SynchSignalMaskLowerLimit,
        SequencerResult_SynchSignalMaskUpperLimit,
        StartDataPoints,
        StopDataPoints,
        TZeroIndex,
    }
}
