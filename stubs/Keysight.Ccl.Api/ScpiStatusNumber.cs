// Stand-in for the host platform's command (SCPI) and UI layer: ScpiStatusNumber (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class ScpiStatusNumber
    {
    }
}
