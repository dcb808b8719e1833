// Stand-in for the host platform's services: IMeasurementConfig (BriroDor.Utils).
namespace BriroDor.Utils
{
    public interface IMeasurementConfig
    {
    }
}
