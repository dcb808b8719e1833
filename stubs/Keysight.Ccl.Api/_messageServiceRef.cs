// Stand-in for the host platform's command (SCPI) and UI layer: _messageServiceRef (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class _messageServiceRef
    {
    }
}
