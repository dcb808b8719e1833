// Stand-in for the host platform's command (SCPI) and UI layer: ScpiNumberFormat (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class ScpiNumberFormat
    {
    }
}
