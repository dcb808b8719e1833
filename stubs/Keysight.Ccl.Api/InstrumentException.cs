// Stand-in for the host platform's command (SCPI) and UI layer: InstrumentException (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class InstrumentException : System.Exception
    {
    }
}
