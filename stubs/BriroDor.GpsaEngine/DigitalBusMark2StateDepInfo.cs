// Stand-in for the host platform's measurement engines and signal processing: DigitalBusMark2StateDepInfo (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class DigitalBusMark2StateDepInfo
    {
    }
}
