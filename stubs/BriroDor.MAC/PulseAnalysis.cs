// Stand-in for the host platform's measurement engines and signal processing: PulseAnalysis (BriroDor.MAC), the
// pulse analysis engine. A plain stand-in: it captures the simulated signal (SimulatedInput) in its IF bandwidth
// around the centre frequency for its acquisition time (the carrier where it falls in the band, and the noise
// floor), gives its power against time and its spectrum, and detects pulses as the signal rising through the
// detection threshold and falling back through it. The simulated carrier is always on, so it has no edges and
// no pulse: the count is zero, the pulse tables and metric vectors are empty, and the levels are the signal's
// (mean, peak and top level the carrier's power, base level the same, amplitude 0 dB); the threshold follows the
// detection settings (absolute, or relative to the top, base or range).
namespace BriroDor.MAC
{
    public class PulseAnalysis : MacIQMeasBase
    {
        const int MaxSimulatedPoints = 100000, SpectrumPoints = 1001;

        public override void Execute()
        {
            double ifbw = IFBW > 0 ? IFBW : 10e6;
            SampleInterval = 1 / (1.28 * ifbw);
            double length = AcquisitionTime > 0 ? AcquisitionTime : RecordLength > 0 ? RecordLength : 1000 * SampleInterval;
            int points = (int)System.Math.Min(System.Math.Max(2, length / SampleInterval), MaxAcqPoints > 0 ? System.Math.Min(MaxAcqPoints, MaxSimulatedPoints) : MaxSimulatedPoints);
            double offset = SimulatedInput.CarrierHz - Center;
            double carrier = System.Math.Abs(offset) < ifbw / 2 ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) : 0;
            double noise = System.Math.Pow(10, SimulatedInput.NoiseDbm(ifbw) / 10);
            double volts = System.Math.Sqrt(carrier * 1e-3 * 50);
            var iq = new float[2 * points];
            var power = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            power.Resize(points);
            for (int n = 0; n < points; n++)
            {
                double phase = 2 * System.Math.PI * offset * n * SampleInterval;
                iq[2 * n] = (float)(volts * System.Math.Cos(phase));
                iq[2 * n + 1] = (float)(volts * System.Math.Sin(phase));
                power[n] = (float)(10 * System.Math.Log10(carrier + noise));
            }
            IqRawData = iq;
            RawTimeTrace = power;
            OnCompleted();
        }

        // The analysis of the last capture with the settings the measurement gave (DemodParameterData).
        public void CalculateResults()
        {
            IsAborted = false;
            double level = RawTimeTrace.Length > 0 ? RawTimeTrace[0] : SimulatedInput.NoiseDbm(IFBW > 0 ? IFBW : 10e6);
            double threshold = Setting("pulseDetectThreshDb", -10);
            // 3: absolute; otherwise relative to the top (0), the base (1) or the range (2), all the signal's level.
            if (Setting("pulseDetectRefSel", 0) != 3) threshold += level;
            DemodOutputData["pulseAcqDetectedPulseCount"] = 0;
            DemodOutputData["pulseAcqTimeOffsetSec"] = 0.0;
            DemodOutputData["pulseAcqMeanLevelDbm"] = (float)level;
            DemodOutputData["pulseAcqPeakLevelDbm"] = (float)level;
            DemodOutputData["pulseAcqDetectedThreshDbm"] = (float)threshold;
            DemodOutputData["pulseAcqTopLevelDbm"] = (float)level;
            DemodOutputData["pulseAcqBaseLevelDbm"] = (float)level;
            DemodOutputData["pulseAcqAmplitudeDb"] = 0f;
            foreach (var key in new System.Collections.Generic.List<string>(DemodOutputData.Keys))
                if (DemodOutputData[key] == null && key.EndsWith("V")) DemodOutputData[key] = new float[0];
            SpectrumOutputData["resBW3dB"] = (float)(1 / (SampleInterval * SpectrumPoints));
            var spectrum = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            double span = 1 / SampleInterval / 1.28;
            var dbm = SimulatedInput.SpectrumDbm(Center, span, span / SpectrumPoints, SpectrumPoints);
            spectrum.Resize(SpectrumPoints);
            for (int i = 0; i < SpectrumPoints; i++) spectrum[i] = (float)dbm[i];
            SpectrumOutputData["AcquisitionSpectrum"] = spectrum;
            foreach (var key in new[] { "MeasFmSpectrum", "RefFmSpectrum", "ErrFmSpectrum" })
                SpectrumOutputData[key] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        }

        // The RF centre frequency of the capture (an IQ engine is given its RF and baseband centres apart).
        double Center => RFCenterFrequency != 0 ? RFCenterFrequency : CenterFrequency;

        double Setting(string key, double fallback)
        {
            try { return DemodParameterData[key] == null ? fallback : System.Convert.ToDouble(DemodParameterData[key], System.Globalization.CultureInfo.InvariantCulture); }
            catch (System.Exception) { return fallback; }
        }

        // An output vector of the analysis; one the analysis did not give is empty.
        public T GetOutputVectorData<T>(string key)
        {
            if (DemodOutputData.TryGetValue(key, out object value) && value is T t) return t;
            if (typeof(T) == typeof(float[])) return (T)(object)new float[0];
            if (typeof(T) == typeof(Agilent.Common.MemoryManager.ArraySegmentEx<float>)) return (T)(object)new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            return default;
        }
        public event System.EventHandler ProgressChanged;
        public object Abort() { return default; }
        public object BebopSetupLock() { return _bebopSetupLock; }
        private readonly object _bebopSetupLock = new object();
        public bool CheckVectorLength(string name, object count) { return default; }
        public object Dispose() { return default; }
        public double GetDemodOutputVector(int index) { return default; }
        public void GetHistogramBinParameters(string name, out float xAxisMin, out float xAxisMax) { xAxisMin = default; xAxisMax = default; }
        public void GetHistogramTrace(string name, Agilent.Common.MemoryManager.ArraySegmentEx<float> trace, out int binCount, out float p3, out float p4) { binCount = default; p3 = default; p4 = default; }
        public void GetTrendTrace(string name, Agilent.Common.MemoryManager.ArraySegmentEx<float> trace) { }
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
        public void SetVectorParameter(string name, float[] values, bool p2) { }
        public void StoreBebopAdhXml(string filename) { }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
        public int ActualHWSettlingLengthInSample { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public object CorrelationReference { get; set; }
        public double CurrentPosition { get; set; }
        public System.Collections.Generic.Dictionary<string, object> DemodOutputData { get; set; } = new System.Collections.Generic.Dictionary<string, object>();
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
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<float>> LongPulseTable { get; set; } = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<float>>();
        public int MaxAcqPoints { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> PdfTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double PdfXRange { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PlaybackStart { get; set; }
        public double PlaybackStop { get; set; }
        public double ProgressPercentage { get; set; }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<float>> PulseTable { get; set; } = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<float>>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> RawTimeTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double RecordLength { get; set; }
        public int RecordPoints { get; set; }
        public object RecordingFileLockObject { get; set; }
        public string RecordingFilename { get; set; }
        public System.Guid ResourceLock { get; set; }
        public System.Collections.Generic.Dictionary<string, object> SpectrumOutputData { get; set; } = new System.Collections.Generic.Dictionary<string, object>();
        public System.Collections.Generic.Dictionary<string, int> SpectrumParameterData { get; set; } = new System.Collections.Generic.Dictionary<string, int>();
        public int TrendBufferLength { get; set; }
        public Agilent.Physics.TriggerTimeQualificationCriteria TriggerTimeQualificationCriterion { get; set; }
        public double TriggerTimeQualifyDuration1 { get; set; }
        public double TriggerTimeQualifyDuration2 { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
        public double WindowLength { get; set; }
    }
}
