// Stand-in for the host platform's services: MeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public class MeasConfig
    {
    }
}
