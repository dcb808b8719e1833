// Stand-in for the host platform's services: WaveformMeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public class WaveformMeasConfig : MeasConfig
    {
    }
}
