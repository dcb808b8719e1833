// Stand-in for the host platform's spurious emission engine (BriroDor.MAC): for each range of its
// parameter list (all of them, or the one of IndexToExecute) it sweeps the simulated input (its points peak-detected), keeps the
// trace, lists the peaks above the peak threshold that stand out by the peak excursion with their limit and pass/fail
// under the range's number, and raises NewData and Completed.
namespace BriroDor.MAC
{
    public partial class SpuriousEmission
    {
        public enum TraceAverageType
        {
            Log,
            RMS,
            Maximum,
        }

        public event System.EventHandler NewData;
        public event System.EventHandler SyncTraceReady;
        public event System.EventHandler ZeroSpanTraceReady;
        public void Dispose() { }

        public double AmplitudeAdjustment { get; set; }
        public Keysight.SA.Data.ExpRepeatParameter.ExpRepeat AverageMode { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode InternalPreAmp { get; set; }
        public double LimitOffset { get; set; }
        public bool LimitTest { get; set; }
        public bool NoiseCorrections { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public TraceAverageType TraceAvgType { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public BriroDor.Types.TraceType[] ActiveTraceTypes { get; set; }
        public int AverageCount { get; set; }
        public double FrameTrigOffsetOnce { get; set; }
        public double FrameTrigPeriod { get; set; }
        public BriroDor.Types.PeriodTrigSyncSource FrameTrigSync { get; set; }
        public BriroDor.Types.GateControl GateControl { get; set; }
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
        public double GateViewRbw { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType GateViewRbwFilterType { get; set; }
        public int GateViewSweepPoints { get; set; }
        public object ImageProtect { get; set; }
        public int IndexToExecute { get; set; } = -1;
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxStopFrequency { get; set; }
        public double MinStartFrequency { get; set; }
        public bool NeedZeroSpanTrace { get; set; }
        public string PhysicsServiceLocation { get; set; }
        public System.Collections.ArrayList RangeParametersArray { get; set; } = new System.Collections.ArrayList();
        public System.Collections.Hashtable RangeResultsTable { get; set; } = new System.Collections.Hashtable();
        public double SecondInputAttenuation { get; set; }
        public bool SignalIdActive { get; set; }
        public bool SweepModeAuto { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<double> SyncTrace { get; set; }
        public double ZeroSpanStartTime { get; set; }
        public double ZeroSpanSweepTime { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<double> ZeroSpanTrace { get; set; }

        public override void Execute()
        {
            // A pass starts anew at its first range; the ranges it sweeps one at a time keep their results until then.
            if (IndexToExecute <= 0) RangeResultsTable.Clear();
            for (int r = 0; r < RangeParametersArray.Count; r++)
            {
                if (IndexToExecute >= 0 && r != IndexToExecute) continue;
                if (!(RangeParametersArray[r] is RangeParameters rp)) continue;
                int points = rp.Points >= 2 ? (int)rp.Points : 601;
                double rbw = rp.ResolutionBandwith > 0 ? rp.ResolutionBandwith : rp.ResolutionBW > 0 ? rp.ResolutionBW : (rp.StopFrequency - rp.StartFrequency) / 1000;
                // A range's results are kept under the number its caller gives it.
                int number = rp.RangeNumber;
                double[] trace = SimulatedInput.SegmentDbm(rp.StartFrequency, rp.StopFrequency, rbw, points);
                // A peak detector: the point whose bucket holds the carrier shows the carrier, however narrow the resolution.
                int bucket = (int)System.Math.Round((SimulatedInput.CarrierHz - rp.StartFrequency) / (rp.StopFrequency - rp.StartFrequency) * (points - 1));
                if (bucket >= 0 && bucket < points) trace[bucket] = System.Math.Max(trace[bucket], 10 * System.Math.Log10(System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) + System.Math.Pow(10, SimulatedInput.NoiseDbm(rbw) / 10)));
                var records = new System.Collections.ArrayList();
                for (int i = 0; i < points; i++)
                {
                    if (trace[i] < rp.PeakThreshold || !Falls(trace, i, -1, rp.PeakExcursion) || !Falls(trace, i, 1, rp.PeakExcursion)) continue;
                    double frac = (double)i / (points - 1);
                    double limit = rp.AbsStartLimit + (rp.AbsStopLimit - rp.AbsStartLimit) * frac + LimitOffset;
                    records.Add(new BriroDor.MAC.SpuriousEmissionEngine.ResultRecord
                    {
                        Amplitude = trace[i], Frequency = rp.StartFrequency + (rp.StopFrequency - rp.StartFrequency) * frac,
                        LimitValue = limit, RangeNumber = number, TestResult = trace[i] <= limit,
                    });
                    if (rp.MaxSpuriousNumber > 0 && records.Count >= rp.MaxSpuriousNumber) break;
                }
                var segment = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();
                segment.CopyFrom(trace);
                RangeResultsTable[number] = new RangeResults { ResultTrace = segment, ResultsRecords = records, ValidPoints = points };
            }
            NewData?.Invoke(this, System.EventArgs.Empty);
            OnCompleted();
        }

        // A peak falls by the excursion on this side before the trace rises above it again; at the trace's end it has no side.
        static bool Falls(double[] trace, int i, int step, double excursion)
        {
            if (i + step < 0 || i + step >= trace.Length) return true;
            for (int j = i + step; j >= 0 && j < trace.Length; j += step)
            {
                // Of a flat top, the first point is the peak.
                if (trace[j] > trace[i] || (step > 0 && trace[j] == trace[i])) return false;
                if (trace[i] - trace[j] >= excursion) return true;
            }
            return false;
        }
    }
}
