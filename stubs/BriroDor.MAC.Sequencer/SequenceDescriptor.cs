// Stand-in for the host platform's measurement engines and signal processing: SequenceDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class SequenceDescriptor : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler Aborted;
        public BriroDor.MAC.Sequencer.AcquisitionDescriptor Acquisition(int p0) { return p0 >= 0 && p0 < Acquisitions.Count ? Acquisitions[p0] : null; }
        public void AddAcquisition(object p0) { if (p0 is AcquisitionDescriptor acquisition) Acquisitions.Add(acquisition); }
        public void ConstructCooperation() { }
        public void Dispose() { }
        // The measurement of a type in an analysis step of an acquisition, both numbered from 1.
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurement(object p0, object p1, object p2) { return Acquisitions.Find(a => a.AcquisitionNumber == System.Convert.ToInt32(p0))?.LogicalAnalysisStep(System.Convert.ToInt32(p1) - 1)?.GetMeasurement((BriroDor.Types.ListSequencerMeasBitMap)System.Convert.ToInt32(p2)); }
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurementAndVerifyRadioStandard(int p0, int p1, BriroDor.Types.ListSequencerMeasBitMap p2, BriroDor.Types.ListSequencerRadioStandard p3) { return default; }
        public void Reset() { Acquisitions.Clear(); }
        internal System.Collections.Generic.List<AcquisitionDescriptor> Acquisitions { get; } = new System.Collections.Generic.List<AcquisitionDescriptor>();
        public float NumberOfAcquisitions { get; set; }
        public BriroDor.MAC.IntegrityResult SequenceIntegrity { get; set; }
        public double SequencePassFail { get; set; }
        public SequenceDescriptor(object p0, BriroDor.MAC.IVariables p1) { }
        public SequenceDescriptor() { }
        public SequenceDescriptor(BriroDor.MAC.ArrayManagerObserver p0, BriroDor.MAC.IVariables p1) { }
    }
}
