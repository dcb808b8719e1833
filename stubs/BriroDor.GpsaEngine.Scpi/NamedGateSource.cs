// Stand-in for the host platform's measurement engines and signal processing: NamedGateSource (BriroDor.GpsaEngine.Scpi).
namespace BriroDor.GpsaEngine.Scpi
{
    public class NamedGateSource
    {
    }
}
