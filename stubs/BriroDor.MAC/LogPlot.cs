// Stand-in for the host platform's measurement engines and signal processing: LogPlot (BriroDor.MAC).
// The swept phase noise engine: it looks for the simulated carrier (SimulatedInput) within its search span around
// the centre, 10 dB above the noise in its resolution bandwidth, and, where found, gives its power and a trace of the noise at each offset relative to the carrier
// (dBc/Hz): a clean carrier's phase noise is the input's noise floor in 1 Hz below the carrier.
namespace BriroDor.MAC
{
    public class LogPlot : BriroDor.MAC.MacEngineBase
    {
        public override void Setup() { FindCarrier(); }
        public override void Execute()
        {
            FindCarrier();
            int points = TracePoints > 1 ? TracePoints : 601;
            var trace = new double[points];
            double level = CarrierFound ? SimulatedInput.NoiseDbm(1.0) - CarrierPower : 0;
            for (int i = 0; i < points; i++) trace[i] = level;
            RawTrace = trace;
            Newdata?.Invoke(this, System.EventArgs.Empty);
            OnCompleted();
        }
        private void FindCarrier()
        {
            double half = System.Math.Max(SearchSpan, 2 * StartOffset) / 2;
            CarrierFound = System.Math.Abs(SimulatedInput.CarrierHz - CenterFrequency) <= half && SimulatedInput.CarrierDbm >= SimulatedInput.NoiseDbm(Rbw) + 10;
            if (!CarrierFound) return;
            CarrierPower = SimulatedInput.CarrierDbm;
            if (AutoTune || CarrierTracking) CenterFrequency = SimulatedInput.CarrierHz;
        }
        public enum StaticLoModeType
        {
        }
        public void Dispose() { }
        public void DoDANLCancellation(double[] trace) { }
        public int GetBucketFromOffsetFreq(object offsetFreq) { return default; }
        public double GetOffsetFreqFromBucket(object bucket, int p1) { return default; }
        public int GetRoundedBucketFromOffsetFreq(double offsetFreq) { return default; }
        public bool AMRejection { get; set; }
        public double AmRejectionOffset { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public BriroDor.MAC.CarrierTrackingEngine.AdjustMethod AttenAdjustMethod { get; set; }
        public bool AutoDetectLOSwitchingFreq { get; set; }
        public bool AutoTune { get; set; }
        public int AverageNumber { get; set; }
        public System.Array CancelledTrace { get; set; }
        public double CaptureSpan { get; set; }
        public bool CarrierFound { get; set; }
        public double CarrierPower { get; set; }
        public bool CarrierTracking { get; set; }
        public double CenterFrequency { get; set; }
        public bool CombineFFTRegZeroAndOne { get; set; }
        public double DisplayBucketWidthLimit { get; set; }
        public double ElecAtten { get; set; }
        public bool ElecAttenEnable { get; set; }
        public int ExtRefLockSwitchFreq { get; set; }
        public double FftAvgNumFactor { get; set; }
        public double HWStartFrequency { get; set; }
        public double HWStopFrequency { get; set; }
        public System.Collections.Hashtable HwCapabilityTable { get; set; } = new System.Collections.Hashtable();
        public System.Collections.Generic.List<AcqCondition> IqAcqConditionList { get; set; } = new System.Collections.Generic.List<AcqCondition>();
        public bool IsOptimizeExtRefLockBWType { get; set; }
        public bool IsPulseMode { get; set; }
        public double LicensedMaxIFBw { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double LowPassFilterMargin { get; set; }
        public object LowPassFilterMode { get; set; }
        public bool LowPassFilterState { get; set; }
        public double MaxDriveLevel { get; set; }
        public enum MeasType
        {
            PhaseNoise,
            DANL,
        }
        public BriroDor.MAC.LogPlot.MeasType MeasurementType { get; set; }
        public double MechAtten { get; set; }
        public double MechAttenStepSize { get; set; }
        public double MinCarrierPower { get; set; }
        public double MinMAttenValue { get; set; }
        public event System.EventHandler Newdata;
        public bool NoiseCorrections { get; set; }
        public bool OverdriveMAtten { get; set; }
        public System.Collections.Generic.Dictionary<double, SpurResult> PeakOffsetFreqAndResultsDictionary { get; set; } = new System.Collections.Generic.Dictionary<double, SpurResult>();
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double PulseMaxOffset { get; set; }
        public double[] RawTrace { get; set; }
        public double Rbw { get; set; }
        public double[] ReferenceTrace { get; set; }
        public BriroDor.MAC.CarrierTrackingEngine.Accuracy SearchAccuracy { get; set; }
        public double SearchSpan { get; set; }
        public double SecondInputAtten { get; set; }
        public bool SignalIDEnable { get; set; }
        public double SpanRbwRatio { get; set; }
        public double SpurMinThreshold { get; set; }
        public bool SpurSearchState { get; set; }
        public double SpurThresholdFactor { get; set; }
        public double StartOffset { get; set; }
        public BriroDor.MAC.LogPlot.StaticLoModeType StaticLoMode { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double StopOffset { get; set; }
        public System.Collections.Generic.List<AcqCondition> SweepAcqConditionList { get; set; } = new System.Collections.Generic.List<AcqCondition>();
        public double Threshold { get; set; }
        public int TracePoints { get; set; }
        public double TracePointsMagnifyRatio { get; set; }
        public bool UsePreselector { get; set; }
        public double Vbw { get; set; }
        // One acquisition region, from its first to its last frequency bucket.
        public class AcqCondition
        {
            public int StartBucket { get; set; }
            public int StopBucket { get; set; }
        }
        // A spur found at an offset frequency: its power and the jitter it adds.
        public class SpurResult
        {
            public double Power { get; set; }
            public double Jitter { get; set; }
        }
    }
}
