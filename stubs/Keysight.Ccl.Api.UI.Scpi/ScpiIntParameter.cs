// Stand-in for the host platform's command (SCPI) and UI layer: ScpiIntParameter (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class ScpiIntParameter
    {
    }
}
