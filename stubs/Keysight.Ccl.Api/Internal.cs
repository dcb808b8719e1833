// Stand-in for the host platform's command (SCPI) and UI layer: Internal (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class Internal
    {
    }
}
