// Stand-in for the host platform's measurement engines and signal processing: FinalPhaseL3DepInfo (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class FinalPhaseL3DepInfo
    {
    }
}
