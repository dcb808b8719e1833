// Stand-in for the host platform's measurement engines and signal processing: AnalysisStepDescriptor (BriroDor.MAC.Sequencer).
// One analysis step of an acquisition: its measurement bits, and the measurements the list sequencer engine made.
namespace BriroDor.MAC.Sequencer
{
    public class AnalysisStepDescriptor
    {
        internal readonly System.Collections.Generic.Dictionary<int, BriroDor.MAC.MeasurementDescriptorBase> Measurements = new System.Collections.Generic.Dictionary<int, BriroDor.MAC.MeasurementDescriptorBase>();
        public BriroDor.MAC.MeasurementDescriptorBase GetMeasurement(BriroDor.Types.ListSequencerMeasBitMap measBitMap) { return Measurements.TryGetValue((int)measBitMap, out var m) ? m : null; }
        public double ActualAverageCount { get; set; }
        public BriroDor.MAC.IntegrityResult AnalysisStepIntegrity { get; set; } = BriroDor.MAC.IntegrityResult.NoValidMeasurement;
        public int AnalysisStepNumber { get; set; }
        public double AnalysisStepPassFail { get; set; }
        public int MeasurementBitmap { get; set; }
        public double MeasurementInterval { get; set; }
        public double MeasurementOffset { get; set; }
        public AnalysisStepDescriptor(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, object p1, int p2, object p3, object p4, object p5) { AcquisitionNumber = acquisition != null ? acquisition.AcquisitionNumber : 0; }
        public int AcquisitionNumber { get; set; }
        // The power the step expects of the signal (dBm), that its limits are relative to.
        internal double ExpectedPower { get; set; }
        public AnalysisStepDescriptor() { }
        public AnalysisStepDescriptor(BriroDor.MAC.Sequencer.AcquisitionDescriptor acquisition, int measurementBitmap, int analysisStepNumber, double measurementOffset, double measurementInterval, double expectedPower)
        {
            AcquisitionNumber = acquisition != null ? acquisition.AcquisitionNumber : 0;
            MeasurementBitmap = measurementBitmap; AnalysisStepNumber = analysisStepNumber; MeasurementOffset = measurementOffset; MeasurementInterval = measurementInterval; ExpectedPower = expectedPower;
        }
    }
}
