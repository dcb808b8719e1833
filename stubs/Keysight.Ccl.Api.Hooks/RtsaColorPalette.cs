// Stand-in for the host platform's command (SCPI) and UI layer: RtsaColorPalette (Keysight.Ccl.Api.Hooks).
namespace Keysight.Ccl.Api.Hooks
{
    public class RtsaColorPalette
    {
    }
}
