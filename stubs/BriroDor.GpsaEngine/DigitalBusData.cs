// Stand-in for the host platform's measurement engines and signal processing: DigitalBusData (BriroDor.GpsaEngine),
// the kind of data the wideband digital bus streams; the code reads it from an enum setting.
namespace BriroDor.GpsaEngine
{
    public enum DigitalBusData
    {
    }
}
