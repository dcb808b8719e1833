// Stand-in for the host platform's command (SCPI) and UI layer: DigitalBusMark2StateDepInfo (Keysight.Ccl.Api).
namespace Keysight.Ccl.Api
{
    public class DigitalBusMark2StateDepInfo
    {
        public DigitalBusMark2StateDepInfo(object a0) { }
    }
}
