// Stand-in for the host platform's command (SCPI) and UI layer: ScpiCommand (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class ScpiCommand
    {
    }
}
