// Stand-in for the host platform's command (SCPI) and UI layer: DisableGroup (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class DisableGroup
    {
    }
}
