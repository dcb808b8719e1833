// Stand-in for the host platform's measurement engines and signal processing: FreqScan (BriroDor.MAC). Execute scans the
// range it is given (IndexToExecute) from its start to its stop frequency at its points, and fills that range's results
// (and ResultTrace) with the level of the simulated input seen through the range's resolution bandwidth at each point,
// for each detector: an unmodulated carrier reads the same level with the peak, quasi-peak and average detectors.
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
        public override void Execute()
        {
            if (RangeParametersArray == null || IndexToExecute < 0 || IndexToExecute >= RangeParametersArray.Count) { OnCompleted(); return; }
            var range = (RangeParameters)RangeParametersArray[IndexToExecute];
            int points = System.Math.Max(range.Points, 1);
            double[] levels = SimulatedInput.SegmentDbm(range.StartFrequency, points > 1 ? range.StopFrequency : range.StartFrequency, range.ResolutionBW, System.Math.Max(points, 2));
            int traces = System.Math.Max(3, System.Math.Max(range.TraceMap, System.Math.Max(range.TraceMap2, range.TraceMap3)) + 1);
            var results = new RangeResults { ResultTrace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[traces], ValidPoints = points };
            for (int d = 0; d < traces; d++)
            {
                var trace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
                trace.Resize(points);
                for (int i = 0; i < points; i++) trace[i] = (float)levels[i];
                results.ResultTrace[d] = trace;
            }
            if (RangeResultsTable == null || RangeResultsTable.Length <= range.RangeNumber)
            {
                var table = new RangeResults[System.Math.Max(range.RangeNumber + 1, RangeParametersArray.Count)];
                RangeResultsTable?.CopyTo(table, 0);
                RangeResultsTable = table;
            }
            RangeResultsTable[range.RangeNumber] = results;
            ResultTrace = results.ResultTrace;
            NumValidPoints = points;
            OnCompleted();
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
