// Stand-in for the host platform's command (SCPI) and UI layer: ListSequencerIFGain (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum ListSequencerIFGain
    {
        Auto,
    }
}
