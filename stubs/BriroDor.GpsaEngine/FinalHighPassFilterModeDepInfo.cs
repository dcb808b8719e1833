// Stand-in for the host platform's measurement engines and signal processing: FinalHighPassFilterModeDepInfo (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class FinalHighPassFilterModeDepInfo
    {
    }
}
