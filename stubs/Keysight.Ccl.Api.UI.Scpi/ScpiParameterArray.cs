// Stand-in for the host platform's command (SCPI) and UI layer: ScpiParameterArray (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class ScpiParameterArray : ScpiParameter
    {
    }
}
