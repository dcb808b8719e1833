// Stand-in for the host platform's measurement engines and signal processing: PVTMeasurementDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class PVTMeasurementDescriptor : BriroDor.MAC.MeasurementDescriptorBase
    {
        public float GetMeasurementResult(int resultId, object optionalParameter) { return default; }
    }
}
