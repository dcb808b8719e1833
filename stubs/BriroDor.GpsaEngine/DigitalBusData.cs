// Stand-in for the host platform's measurement engines and signal processing: DigitalBusData (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class DigitalBusData
    {
    }
}
