// Stand-in for the host platform's measurement engines and signal processing: Data (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public interface Data
    {
    }
}
