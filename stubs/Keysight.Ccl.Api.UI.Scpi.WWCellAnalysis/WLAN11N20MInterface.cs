// Stand-in for the host platform's command (SCPI) and UI layer: WLAN11N20MInterface (Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis).
namespace Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis
{
    public class WLAN11N20MInterface
    {
    }
}
