// Stand-in for the host platform's measurement engines and signal processing: BtACPMeasurementDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class BtACPMeasurementDescriptor : BriroDor.MAC.MeasurementDescriptorBase
    {
        public float[] GetMeasurementResultArray(int resultId) { return default; }
    }
}
