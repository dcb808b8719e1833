// Stand-in for the host platform's services: IMeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public interface IMeasConfig
    {
    }
}
