// Stand-in for the host platform's measurement engines and signal processing: MeasurementDescriptorBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementDescriptorBase
    {
        public string GetFormattedMeasurementResult(int p0, object p1) { return GetMeasurementResult(p0, p1).ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public double GetMeasurementResult(object p0) { return default; }
        public double GetMeasurementResult(int p0, object p1) { return Results.TryGetValue(p0, out double value) ? value : -999; }
        // The results the engine filled, by result id; one it did not fill reads -999.
        internal System.Collections.Generic.Dictionary<int, double> Results { get; } = new System.Collections.Generic.Dictionary<int, double>();
        public float[] GetMeasurementResultArray(int p0) { return default; }
        public bool ResultsIsArray(int p0) { return default; }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor AnalysisStep { get; set; }
        public BriroDor.MAC.IntegrityResult MeasurementIntegrity { get; set; }
        public string MeasurementName { get; set; }
        public object ModeName { get; set; }
        public BriroDor.Types.ListSequencerMeasBitMap NumericMeasurementType { get; set; }
    }
}
