// Stand-in for the host platform's measurement engines and signal processing: MeasurementDescriptorBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementDescriptorBase
    {
        public string GetFormattedMeasurementResult(int p0, object p1) { return default; }
        // The results the engine filled, by result number: scalars and arrays.
        internal readonly System.Collections.Generic.Dictionary<int, double> Results = new System.Collections.Generic.Dictionary<int, double>();
        internal readonly System.Collections.Generic.Dictionary<int, float[]> ResultArrays = new System.Collections.Generic.Dictionary<int, float[]>();
        public double GetMeasurementResult(object p0) { return Results.TryGetValue(System.Convert.ToInt32(p0), out var v) ? v : 0; }
        public double GetMeasurementResult(int p0, object p1) { return GetMeasurementResult(p0); }
        public float[] GetMeasurementResultArray(int p0) { return ResultArrays.TryGetValue(p0, out var a) ? a : new float[0]; }
        public bool ResultsIsArray(int p0) { return ResultArrays.ContainsKey(p0); }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor AnalysisStep { get; set; }
        public BriroDor.MAC.IntegrityResult MeasurementIntegrity { get; set; }
        public string MeasurementName { get; set; }
        public object ModeName { get; set; }
        public BriroDor.Types.ListSequencerMeasBitMap NumericMeasurementType { get; set; }
    }
}
