// Stand-in for the host platform's measurement engines and signal processing: ScpiStatusError (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class ScpiStatusError
    {
    }
}
