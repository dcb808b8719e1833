// Stand-in for the host platform's measurement engines and signal processing: SequenceDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class SequenceDescriptor : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler Aborted;
        public BriroDor.MAC.Sequencer.AcquisitionDescriptor Acquisition(int p0) { return default; }
        public void AddAcquisition(object p0) { }
        public void ConstructCooperation() { }
        public void Dispose() { }
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurement(object p0, object p1, object p2) { return default; }
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurementAndVerifyRadioStandard(int p0, int p1, BriroDor.Types.ListSequencerMeasBitMap p2, BriroDor.Types.ListSequencerRadioStandard p3) { return default; }
        public void Reset() { }
        public float NumberOfAcquisitions { get; set; }
        public BriroDor.MAC.IntegrityResult SequenceIntegrity { get; set; }
        public double SequencePassFail { get; set; }
        public SequenceDescriptor(object p0, BriroDor.MAC.IVariables p1) { }
        public SequenceDescriptor() { }
        public SequenceDescriptor(BriroDor.MAC.ArrayManagerObserver p0, BriroDor.MAC.IVariables p1) { }
    }
}
