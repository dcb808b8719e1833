// Stand-in for the host platform's measurement engines and signal processing: AcqPoints (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class AcqPoints
    {
    }
}
