// Stand-in for the host platform's services: WaveformMeasConfig (Xsa.Measurement.Core), the configuration of
// the waveform (signal versus time) measurements: they support the external mixer input (whether one is
// connected is the instrument's matter).
namespace Xsa.Measurement.Core
{
    public class WaveformMeasConfig : MeasConfig
    {
        public WaveformMeasConfig() { SupportExternalMixing = true; }
    }
}
