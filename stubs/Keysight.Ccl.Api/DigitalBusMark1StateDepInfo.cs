// Stand-in for the host platform's command (SCPI) and UI layer: DigitalBusMark1StateDepInfo (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class DigitalBusMark1StateDepInfo
    {
    }
}
