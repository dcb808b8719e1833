// Stand-in for the host platform's command (SCPI) and UI layer: WaveSaveRecall (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum WaveSaveRecall
    {
        RecallTrace,
    }
}
