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
        public BriroDor.MAC.Sequencer.AcquisitionDescriptor Acquisition(int index) { return index >= 0 && index < _acquisitions.Count ? _acquisitions[index] : null; }
        public void AddAcquisition(object acquisition) { if (acquisition is AcquisitionDescriptor a) { _acquisitions.Add(a); NumberOfAcquisitions = _acquisitions.Count; } }
        public void ConstructCooperation() { }
        public void Dispose() { }
        // The measurement of an acquisition's analysis step (both 1-based) for one measurement bit.
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurement(object acquisitionNumber, object analysisStepNumber, object measBitMap) { return Acquisition(System.Convert.ToInt32(acquisitionNumber) - 1)?.LogicalAnalysisStep(System.Convert.ToInt32(analysisStepNumber) - 1)?.GetMeasurement((BriroDor.Types.ListSequencerMeasBitMap)measBitMap); }
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurementAndVerifyRadioStandard(int acquisitionNumber, int analysisStepNumber, BriroDor.Types.ListSequencerMeasBitMap measBitMap, BriroDor.Types.ListSequencerRadioStandard radioStandard) { return Acquisition(acquisitionNumber - 1)?.RadioStandard == radioStandard ? GetMeasurement(acquisitionNumber, analysisStepNumber, measBitMap) : null; }
        public void Reset() { _acquisitions.Clear(); NumberOfAcquisitions = 0; SequenceIntegrity = BriroDor.MAC.IntegrityResult.NoValidMeasurement; }
        public float NumberOfAcquisitions { get; set; }
        public BriroDor.MAC.IntegrityResult SequenceIntegrity { get; set; }
        public double SequencePassFail { get; set; }
        public SequenceDescriptor(object arrayManagerObserver, BriroDor.MAC.IVariables variables) { }
        public SequenceDescriptor() { }
        public SequenceDescriptor(BriroDor.MAC.ArrayManagerObserver arrayManagerObserver, BriroDor.MAC.IVariables variables) { }
    }
}
