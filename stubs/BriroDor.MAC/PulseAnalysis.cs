// Stand-in for the host platform's measurement engines and signal processing: PulseAnalysis (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PulseAnalysis : MacIQMeasBase
    {
        public event System.EventHandler ProgressChanged;
        public object Abort() { return default; }
        public object BebopSetupLock() { return _bebopSetupLock; }
        private readonly object _bebopSetupLock = new object();
        public void CalculateResults() { }
        public bool CheckVectorLength(string p0, object p1) { return default; }
        public object Dispose() { return default; }
        public double GetDemodOutputVector(int p0) { return default; }
        public void GetHistogramBinParameters(string p0, out float p1, out float p2) { p1 = default; p2 = default; }
        public void GetHistogramTrace(string p0, Agilent.Common.MemoryManager.ArraySegmentEx<float> p1, out int p2, out float p3, out float p4) { p2 = default; p3 = default; p4 = default; }
        public T GetOutputVectorData<T>(string p0) { return default; }
        public void GetTrendTrace(string p0, Agilent.Common.MemoryManager.ArraySegmentEx<float> p1) { }
        public void ReadAllData(System.Action<float, float> readAction)
        {
            var data = IqRawData;
            if (data == null) return;
            for (int n = 0; n + 1 < data.Count; n += 2) readAction(data[n], data[n + 1]);
        }
        // Each pair of floats holds the bits of one double, low word first.
        public static System.Collections.Generic.IEnumerable<double> ReadAsDoubleValues(System.Collections.Generic.IEnumerable<float> values)
        {
            var bytes = new byte[8];
            int k = 0;
            foreach (var f in values)
            {
                System.Array.Copy(System.BitConverter.GetBytes(f), 0, bytes, k, 4);
                k += 4;
                if (k == 8) { k = 0; yield return System.BitConverter.ToDouble(bytes, 0); }
            }
        }
        public void SetVectorParameter(string p0, float[] p1, bool p2) { }
        public void StoreBebopAdhXml(string p0) { }
        public void StoreBebopOutputs(string p0) { }
        public void StoreBebopParams(string p0) { }
        public int ActualHWSettlingLengthInSample { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public object CorrelationReference { get; set; }
        public double CurrentPosition { get; set; }
        public System.Collections.Generic.Dictionary<string, object> DemodOutputData { get; set; }
        public System.Collections.Hashtable DemodParameterData { get; set; } = new System.Collections.Hashtable();
        public BriroDor.Types.FastCaptureDataFormatType FastCaptureDataFormat { get; set; }
        public double FixedGateLength { get; set; }
        public Agilent.SAPhysics.FrequencyMaskTrigger.FrequencyMaskTriggerSetup FrequencyMaskTriggerSetup { get; set; }
        public double GateEndTime { get; set; }
        public double GateEndTriggerDelay { get; set; }
        public int GateEventsCount { get; set; }
        public Agilent.SAPhysics.IQPairs.SegmentedCaptureTagBuffer[] GateInfo { get; set; }
        public BriroDor.Types.TriggerSource GateSource { get; set; }
        public double GateSourceLevel { get; set; }
        public double GateStartTriggerDelay { get; set; }
        public double GateTimeout { get; set; }
        public double IFGain { get; set; }
        public object IFType { get; set; }
        public System.Collections.Generic.IList<float> IqRawData { get; set; }
        public bool IsAborted { get; set; }
        public bool IsAllMetricsFullRangeAnalysisEnabled { get; set; }
        public bool IsFixedGateLength { get; set; }
        public bool IsFullRangeAnalysisEnabled { get; set; }
        public bool IsGatedCapture { get; set; }
        public bool IsHistogramAutoRange { get; set; }
        public bool IsPlaying { get; set; }
        public bool IsRecording { get; set; }
        public bool IsTrendMeanRemoved { get; set; }
        public bool IsTrendSecondOrderRemoved { get; set; }
        public bool IsTrendSlopeRemoved { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<float>> LongPulseTable { get; set; }
        public int MaxAcqPoints { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> PdfTrace { get; set; }
        public double PdfXRange { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PlaybackStart { get; set; }
        public double PlaybackStop { get; set; }
        public double ProgressPercentage { get; set; }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<float>> PulseTable { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> RawTimeTrace { get; set; }
        public double RecordLength { get; set; }
        public int RecordPoints { get; set; }
        public object RecordingFileLockObject { get; set; }
        public string RecordingFilename { get; set; }
        public System.Guid ResourceLock { get; set; }
        public System.Collections.Generic.Dictionary<string, object> SpectrumOutputData { get; set; }
        public System.Collections.Generic.Dictionary<string, int> SpectrumParameterData { get; set; }
        public int TrendBufferLength { get; set; }
        public Agilent.Physics.TriggerTimeQualificationCriteria TriggerTimeQualificationCriterion { get; set; }
        public double TriggerTimeQualifyDuration1 { get; set; }
        public double TriggerTimeQualifyDuration2 { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
        public double WindowLength { get; set; }
    }
}
