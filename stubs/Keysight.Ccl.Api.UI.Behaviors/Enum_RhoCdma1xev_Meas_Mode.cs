// Stand-in for the host platform's command (SCPI) and UI layer: Enum_RhoCdma1xev_Meas_Mode (Keysight.Ccl.Api.UI.Behaviors).
namespace Keysight.Ccl.Api.UI.Behaviors
{
    public enum Enum_RhoCdma1xev_Meas_Mode
    {
    }
}
