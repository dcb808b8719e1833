// Stand-in for the host platform's measurement engines and signal processing: FreqScan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FreqScan : MacSweptMeasBase
    {
        public class RangeParameters
        {
            public int AmpCorRangeNum { get; set; }
            public bool AutoAttenuationMode { get; set; }
            public bool AutoPreampMode { get; set; }
            public BriroDor.MAC.PhysicsEnums.DetectorMode Detector2Mode { get; set; }
            public BriroDor.MAC.PhysicsEnums.DetectorMode Detector3Mode { get; set; }
            public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
            public bool IsAmpCorGroupBreak { get; set; }
            public bool MeasTimeMode { get; set; }
            public double MechAttenuation { get; set; }
            public int Points { get; set; }
            public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
            public int RangeEndPointIndex { get; set; }
            public double RangeLogPercent { get; set; }
            public int RangeNumber { get; set; }
            public double ResolutionBW { get; set; }
            public bool ResolutionBWMode { get; set; }
            public double ResolutionBWX { get; set; }
            public bool ScanPointsMode { get; set; }
            public bool ScanTimeMode { get; set; }
            public object SignalInput { get; set; }
            public int SimultaneousTraces { get; set; }
            public double StartFrequency { get; set; }
            public bool StepAutoRules { get; set; }
            public double StepMeasTime { get; set; }
            public double StepSize { get; set; }
            public bool StepSizeMode { get; set; }
            public BriroDor.Dsp.ScanEngineType SteppedType { get; set; }
            public double StopFrequency { get; set; }
            public int SubrangeCount { get; set; }
            public double SweepTime { get; set; }
            public int TraceMap { get; set; }
            public int TraceMap2 { get; set; }
            public int TraceMap3 { get; set; }
            public BriroDor.Types.AverageType VbwAvgType { get; set; }
            public BriroDor.Types.AverageType VbwAvgType2 { get; set; }
            public BriroDor.Types.AverageType VbwAvgType3 { get; set; }
            public double VideoBandwidth { get; set; }
            public RangeParameters() { }
            public object Clone() { return MemberwiseClone(); }
        }
        public enum ScanType
        {
            ZeroSpanScan,
            Step,
            Swept,
            TimeDomain,
        }
        public void Dispose() { }
        public void StartTuneListen() { }
        public BriroDor.MAC.IAmpcorGroupHandler[] AmpcorGroupHandler { get; set; }
        public BriroDor.GPSA.AnalogDemodListen AnalogDemod { get; set; } = new BriroDor.GPSA.AnalogDemodListen(null); // the engine's own audio demodulation (listen)
        public int AverageCounter { get; set; }
        public bool AverageState { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector2Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector3Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public bool EMIDetInitialSettlingMode { get; set; }
        public BriroDor.Types.EmcStandard EmcStandard { get; set; }
        public int IndexToExecute { get; set; }
        public int NumValidPoints { get; set; }
        public double PercentOverlap { get; set; }
        public int PhaseNoiseOpt { get; set; }
        public BriroDor.Types.RFPreselBandLock RFPresel_BandLock { get; set; }
        public Agilent.Physics.RFPresel_CalPathEnum RFPresel_CalPath { get; set; }
        public double RFPresel_DDSFrequency { get; set; }
        public double RFPresel_FilterTuningFrequency { get; set; }
        public System.Collections.ArrayList RangeParametersArray { get; set; }
        public BriroDor.MAC.FreqScan.RangeResults[] RangeResultsTable { get; set; }
        public string ResolutionBWType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] ResultTrace { get; set; }
        public object SaSweepAcqHandler { get; set; }
        public BriroDor.MAC.FreqScan.ScanType ScanMode { get; set; }
        public bool SetupOnly { get; set; }
        public int SimultaneousTraces { get; set; }
        public int Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.Types.StepTimeControl StepTimeControl { get; set; }
        public double SweepTime { get; set; }
        public double UncompensatedRBW { get; set; }
        public object VbwAvgType { get; set; }
        public object VbwAvgType2 { get; set; }
        public object VbwAvgType3 { get; set; }
        public double VideoBW2 { get; set; }
        public double VideoBW3 { get; set; }
        public class RangeResults
        {
            public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] ResultTrace { get; set; }
            public int ValidPoints { get; set; }
        }
    }
}
