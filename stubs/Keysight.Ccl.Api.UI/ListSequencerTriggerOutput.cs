// Stand-in for the host platform's command (SCPI) and UI layer: ListSequencerTriggerOutput (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum ListSequencerTriggerOutput
    {
        EndOfAnalysis,
        FLEXCAP_TRIGGER_OUT_NONE,
        None,
        Off,
    }
}
