// Stand-in for the host platform's command (SCPI) and UI layer: WlanPvTSaveRecall (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum WlanPvTSaveRecall
    {
        Instrument,
        Not,
    }
}
