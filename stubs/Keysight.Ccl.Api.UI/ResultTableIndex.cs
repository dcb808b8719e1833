// Stand-in for the host platform's command (SCPI) and UI layer: ResultTableIndex (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum ResultTableIndex
    {
        FreqErrResults,
        IQOffsetResults,
        PhaseBestFitTrace,
        PhaseTrace,
        PRACHPowerResults,
        RfEnvelopeTrace,
        RMSEVMResults,
        RMSMagErrResults,
        RMSPhaseErrResults,
        ScpiIndex1,
        SlotABSResults,
        SlotDeltaResults,
        SlotPhaseDisconResults,
        SlotPhaseErrResults,
        SlotRelResults,
    }
}
