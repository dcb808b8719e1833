// Stand-in for the host platform's measurement engines and signal processing: MeasurementDescriptorBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementDescriptorBase
    {
        public string GetFormattedMeasurementResult(int resultId, object optionalParameter) { return default; }
        // The results the engine filled, by result number: scalars and arrays.
        internal readonly System.Collections.Generic.Dictionary<int, double> Results = new System.Collections.Generic.Dictionary<int, double>();
        internal readonly System.Collections.Generic.Dictionary<int, float[]> ResultArrays = new System.Collections.Generic.Dictionary<int, float[]>();
        public double GetMeasurementResult(object resultId) { return Results.TryGetValue(System.Convert.ToInt32(resultId), out var v) ? v : 0; }
        public double GetMeasurementResult(int resultId, object optionalParameter) { return GetMeasurementResult(resultId); }
        public float[] GetMeasurementResultArray(int resultId) { return ResultArrays.TryGetValue(resultId, out var a) ? a : new float[0]; }
        public bool ResultsIsArray(int resultId) { return ResultArrays.ContainsKey(resultId); }
        public BriroDor.MAC.Sequencer.AnalysisStepDescriptor AnalysisStep { get; set; }
        public BriroDor.MAC.IntegrityResult MeasurementIntegrity { get; set; }
        public string MeasurementName { get; set; }
        public object ModeName { get; set; }
        public BriroDor.Types.ListSequencerMeasBitMap NumericMeasurementType { get; set; }
    }
}
