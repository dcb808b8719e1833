// Stand-in for the host platform's measurement engines and signal processing: AcquisitionDescriptor (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class AcquisitionDescriptor
    {
        public void AddAnalysisStep(BriroDor.MAC.Sequencer.AnalysisStepDescriptor p0) { Steps.Add(p0); }
        internal System.Collections.Generic.List<AnalysisStepDescriptor> Steps { get; } = new System.Collections.Generic.List<AnalysisStepDescriptor>();
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor LogicalAnalysisStep(int p0) { return p0 >= 0 && p0 < Steps.Count ? Steps[p0] : null; }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor PhysicalAnalysisStep(int p0) { return default; }
        public void WaitForResults() { }
        public double AcquisitionDuration { get; set; }
        public BriroDor.MAC.IntegrityResult AcquisitionIntegrity { get; set; }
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
