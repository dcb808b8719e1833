// Stand-in for the host platform's services: VsaBaseMeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public class VsaBaseMeasConfig : MeasConfig
    {
    }
}
