// Stand-in for the host platform's command (SCPI) and UI layer: ActionAbortedException (Keysight.Ccl.Api.UI.Scpi.ScpiCore).
namespace Keysight.Ccl.Api.UI.Scpi.ScpiCore
{
    public class ActionAbortedException : System.Exception
    {
    }
}
