// Stand-in for the host platform's command (SCPI) and UI layer: LteCevmLinkDirectionType (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum LteCevmLinkDirectionType
    {
        Downlink,
        Uplink,
    }
}
