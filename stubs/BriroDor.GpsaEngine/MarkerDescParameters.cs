// Stand-in for the host platform's measurement engines and signal processing: MarkerDescParameters (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class MarkerDescParameters
    {
    }
}
