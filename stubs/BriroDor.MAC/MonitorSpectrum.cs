// Stand-in for the host platform's measurement engines and signal processing: MonitorSpectrum (BriroDor.MAC).
// It sweeps the simulated input (SimulatedInput) across its span in as many points as its data amount and
// fills each of its result traces with that spectrum (the simulated carrier reads the same through every
// detector).
namespace BriroDor.MAC
{
    public class MonitorSpectrum : BriroDor.MAC.MacEngineBase
    {
        private const int Traces = 6;
        public override void Execute()
        {
            int points = DataAmount > 1 ? DataAmount : 1001;
            double[] trace = SimulatedInput.SpectrumDbm(CenterFrequency, Span, ResolutionBW, points);
            var spectrum = new float[points];
            for (int i = 0; i < points; i++) spectrum[i] = (float)trace[i];
            if (ResultTrace == null || ResultTrace.Length < Traces)
            {
                ResultTrace = new ResultTraceSegment[Traces];
                for (int t = 0; t < Traces; t++) ResultTrace[t] = new ResultTraceSegment();
            }
            foreach (var segment in ResultTrace) segment.InnerObject.CopyFrom(spectrum);
            NumValidBuckets = points;
            Newdata?.Invoke(this, System.EventArgs.Empty);
            OnCompleted();
        }
        public event System.EventHandler Newdata;
        public event System.EventHandler SyncTraceReady;
        public event System.EventHandler ZeroSpanTraceReady;
        public void Dispose() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public double CenterFrequency { get; set; }
        public int DataAmount { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector2Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector3Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double FrameTrigSyncHoldoff { get; set; }
        public double FrameTriggerOffsetOnce { get; set; }
        public double FrameTriggerPeriod { get; set; }
        public object FrameTriggerSyncSource { get; set; }
        public object GateControl { get; set; }
        public double GateDelay { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateDelayCompensation GateDelayCompensation { get; set; }
        public double GateHoldoff { get; set; }
        public bool GateHoldoffAuto { get; set; }
        public double GateLength { get; set; }
        public double GateLevel { get; set; }
        public Agilent.Physics.GateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.GateSource GateSource { get; set; }
        public bool GateState { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MechanicalAttenuation { get; set; }
        public bool NeedZeroSpanTrace { get; set; }
        public bool NoiseCorrections { get; set; }
        public int NumValidBuckets { get; set; }
        public int NumberOfDetectors { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public ResultTraceSegment[] ResultTrace { get; set; }
        public double SecondInputAttenuation { get; set; }
        public bool SignalIdActive { get; set; }
        public Agilent.Physics.SignalPathOptimizationMode SignalPathOptMode { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public double[] SyncTrace { get; set; }
        public double TriggerHoldoff { get; set; }
        public bool TriggerHoldoffMode { get; set; }
        public bool UsePreselector { get; set; }
        public double VideoBW { get; set; }
        public double ZeroSpanStartTime { get; set; }
        public double ZeroSpanSweepTime { get; set; }
        public double[] ZeroSpanTrace { get; set; }
        // One result trace: the engine's segment it fills, held so the measurement can read it.
        public class ResultTraceSegment
        {
            public Agilent.Common.MemoryManager.ArraySegmentEx<float> InnerObject { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            public int Length => InnerObject.Length;
        }
    }
}
