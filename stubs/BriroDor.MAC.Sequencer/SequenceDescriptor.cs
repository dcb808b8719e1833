// Stand-in for the host platform's measurement engines and signal processing: SequenceDescriptor (BriroDor.MAC.Sequencer).
// The list sequencer's sequence: the acquisitions added to it, each with its analysis steps; the list sequencer
// engine (ListSequencerMac) measures them.
namespace BriroDor.MAC.Sequencer
{
    public class SequenceDescriptor : BriroDor.MAC.MacEngineBase
    {
        readonly System.Collections.Generic.List<AcquisitionDescriptor> _acquisitions = new System.Collections.Generic.List<AcquisitionDescriptor>();
        internal System.Collections.Generic.List<AcquisitionDescriptor> Acquisitions => _acquisitions;
        public event System.EventHandler Aborted;
        public BriroDor.MAC.Sequencer.AcquisitionDescriptor Acquisition(int p0) { return p0 >= 0 && p0 < _acquisitions.Count ? _acquisitions[p0] : null; }
        public void AddAcquisition(object p0) { if (p0 is AcquisitionDescriptor a) { _acquisitions.Add(a); NumberOfAcquisitions = _acquisitions.Count; } }
        public void ConstructCooperation() { }
        public void Dispose() { }
        // The measurement of an acquisition's analysis step (both 1-based) for one measurement bit.
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurement(object p0, object p1, object p2) { return Acquisition(System.Convert.ToInt32(p0) - 1)?.LogicalAnalysisStep(System.Convert.ToInt32(p1) - 1)?.GetMeasurement((BriroDor.Types.ListSequencerMeasBitMap)p2); }
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurementAndVerifyRadioStandard(int p0, int p1, BriroDor.Types.ListSequencerMeasBitMap p2, BriroDor.Types.ListSequencerRadioStandard p3) { return Acquisition(p0 - 1)?.RadioStandard == p3 ? GetMeasurement(p0, p1, p2) : null; }
        public void Reset() { _acquisitions.Clear(); NumberOfAcquisitions = 0; SequenceIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement; }
        public float NumberOfAcquisitions { get; set; }
        public BriroDor.MAC.IntegrityResult SequenceIntegrity { get; set; }
        public double SequencePassFail { get; set; }
        public SequenceDescriptor(object p0, BriroDor.MAC.IVariables p1) { }
        public SequenceDescriptor() { }
        public SequenceDescriptor(BriroDor.MAC.ArrayManagerObserver p0, BriroDor.MAC.IVariables p1) { }
    }
}
