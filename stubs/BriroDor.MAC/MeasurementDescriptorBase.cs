// Stand-in for the host platform's measurement engines and signal processing: MeasurementDescriptorBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementDescriptorBase
    {
        public string GetFormattedMeasurementResult(int p0, object p1) { return default; }
        public double GetMeasurementResult(object p0) { return default; }
        public double GetMeasurementResult(int p0, object p1) { return default; }
        public float[] GetMeasurementResultArray(int p0) { return default; }
        public bool ResultsIsArray(int p0) { return default; }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor AnalysisStep { get; set; }
        public BriroDor.MAC.IntegrityResult MeasurementIntegrity { get; set; }
        public string MeasurementName { get; set; }
        public object ModeName { get; set; }
        public BriroDor.Types.ListSequencerMeasBitMap NumericMeasurementType { get; set; }
    }
}
