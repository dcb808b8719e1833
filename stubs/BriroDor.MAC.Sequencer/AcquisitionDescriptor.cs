// Stand-in for the host platform's measurement engines and signal processing: AcquisitionDescriptor (BriroDor.MAC.Sequencer).
// One acquisition of the list sequencer: its settings as the factory gave them and its analysis steps.
namespace BriroDor.MAC.Sequencer
{
    public class AcquisitionDescriptor
    {
        readonly System.Collections.Generic.List<AnalysisStepDescriptor> _steps = new System.Collections.Generic.List<AnalysisStepDescriptor>();
        internal System.Collections.Generic.List<AnalysisStepDescriptor> Steps => _steps;
        // The frequency the acquisition is tuned to (Hz).
        internal double Frequency { get; set; }
        public void AddAnalysisStep(BriroDor.MAC.Sequencer.AnalysisStepDescriptor step) { _steps.Add(step); step.AcquisitionNumber = AcquisitionNumber; NumberOfLogicalAnalysisSteps = NumberOfPhysicalAnalysisSteps = _steps.Count; }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor LogicalAnalysisStep(int index) { return index >= 0 && index < _steps.Count ? _steps[index] : null; }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor PhysicalAnalysisStep(int index) { return LogicalAnalysisStep(index); }
        public void WaitForResults() { }
        public double AcquisitionDuration { get; set; }
        public BriroDor.MAC.IntegrityResult AcquisitionIntegrity { get; set; } = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
        public int AcquisitionNumber { get; set; }
        public double AcquisitionPassFail { get; set; }
        public int AcquisitionPoints { get; set; }
        public double ActualFeGain { get; set; }
        public bool ActualMPAdapterPreampOn { get; set; }
        public double ActualSampleInterval { get; set; }
        public double AverageCount { get; set; }
        public BriroDor.Types.ListSequencerCooperationType CooperationType { get; set; }
        public double InputGain { get; set; }
        public bool IsTheLastCooperatedAcquisition { get; set; }
        public object MPAdapterInputPort { get; set; }
        public bool MPAdapterPreamp { get; set; }
        public int NumberOfLogicalAnalysisSteps { get; set; }
        public int NumberOfPhysicalAnalysisSteps { get; set; }
        public object OutputTrigger { get; set; }
        public object PeakPower { get; set; }
        public object RadioBand { get; set; }
        public object RadioDevice { get; set; }
        public BriroDor.Types.ListSequencerRadioStandard RadioStandard { get; set; }
        public bool ResultAvailable { get; set; }
        public object TransitionTime { get; set; }
        public object TriggerDelay { get; set; }
        public object TriggerLevel { get; set; }
        public BriroDor.Types.ListSequencerTriggerInput TriggerSource { get; set; }
    }
}
