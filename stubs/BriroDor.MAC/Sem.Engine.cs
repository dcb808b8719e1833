// Stand-in for the host platform's spectrum emission mask engine (BriroDor.MAC): it sweeps the simulated
// input over the reference carrier and over each offset segment, integrates the power and density of
// each, finds the point of least margin to the absolute limit line, and raises its events and Completed.
namespace BriroDor.MAC
{
    public partial class Sem
    {
        private const int SegmentPoints = 401;

        public event System.EventHandler PartialUpdate;
        public event System.EventHandler SyncTraceReady;
        public event System.EventHandler ZeroSpanTraceReady;
        public void Dispose() { }
        public void RecalcTrace() { PartialUpdate?.Invoke(this, System.EventArgs.Empty); }

        public double AmplitudeAdjustment { get; set; }
        public int AverageCounter { get; set; }
        public double AveragePercentage { get; set; }
        public bool AverageState { get; set; }
        public double CenterFrequencySegment1 { get; set; }
        public double CenterFrequencySegment2 { get; set; }
        public double ChanPowerSegment1 { get; set; }
        public double ChanPowerSegment2 { get; set; }
        public double ChanPsdSegment1 { get; set; }
        public double ChanPsdSegment2 { get; set; }
        public double ChanPwrRefTimeDomain { get; set; }
        public double CompensatedGateDelay { get; set; }
        public bool CumulateMaskEnable { get; set; }
        public double CumulateMaskOffFreqLower { get; set; }
        public double CumulateMaskOffFreqUpper { get; set; }
        public double GapCenterFrequency { get; set; }
        public Agilent.Physics.GateMethod GateMethod { get; set; }
        public bool IsDVBTHMode { get; set; }
        public bool IsDVBTHModeB7M { get; set; }
        public bool IsDVBTHModeB8M { get; set; }
        public bool IsISDBTMode { get; set; }
        public bool IsIqMeasPerformed { get; set; }
        public bool IsJEITA { get; set; }
        public bool IsOneSeg { get; set; }
        public bool IsTSB { get; set; }
        public bool IsTdscdmaMode { get; set; }
        public bool IsThreeSeg { get; set; }
        public bool IsTmm { get; set; }
        public bool IsWlanMode { get; set; }
        public global::Common.DR.enumLimitTypeForDVBTH LimitTypeForDVBTH { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MergedTraceStartFreq { get; set; }
        public double MergedTraceStopFreq { get; set; }
        public double MsrTotalPowerLinear { get; set; }
        public double MsrTotalPsdBandwidth { get; set; }
        public double[] OffsetIntegLevel { get; set; } = new double[0];
        public double[] OffsetMinMargin { get; set; } = new double[0];
        public double[] OffsetMinMarginFrequency { get; set; } = new double[0];
        public double[] OffsetMinMarginLevel { get; set; } = new double[0];
        public double[] OffsetPSD { get; set; } = new double[0];
        public System.Collections.Generic.List<OffsetParameter> OffsetParametersTable { get; set; }
        public System.Collections.Generic.List<RefCarrier> RefCarriers { get; set; }
        public string ResolutionBWType { get; set; }
        public System.Collections.Generic.Dictionary<int, BriroDor.Types.ResultCarrier> ResultCarrierTable { get; set; }
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> ResultCopyPair { get; set; }
        public SemResultRegionTraceCollection ResultRegionTraceCollection { get; set; }
        public double ScaledTraceStartFreq { get; set; }
        public double ScaledTraceStopFreq { get; set; }
        public bool SignalIdActive { get; set; }
        public bool SlotActiveState { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SupportSteppedBucket { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SyncTrace { get; set; }
        public LimitState TdscdmaLimitState { get; set; }
        public BriroDor.Types.RadioDevice TdscdmaRadioDevice { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> TraceLimitAbsolute { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> TraceLimitCombined { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> TraceLimitRelative { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> TraceOffsetAll { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool UseCombinedSweep { get; set; }
        public bool WlanAutoLimit { get; set; }
        public BriroDor.Types.WLANRadioStandard WlanRadioStd { get; set; }
        public double ZeroSpanSweepTime { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ZeroSpanTrace { get; set; }

        public override void Execute()
        {
            var offsets = OffsetParametersTable ?? new System.Collections.Generic.List<OffsetParameter>();
            int slots = 1;
            for (int k = 0; k < offsets.Count; k++) slots = System.Math.Max(slots, (offsets[k].ResultOffsetIndex > 0 ? offsets[k].ResultOffsetIndex : k + 1) + 1);
            OffsetIntegLevel = new double[slots]; OffsetPSD = new double[slots]; OffsetMinMargin = new double[slots];
            OffsetMinMarginLevel = new double[slots]; OffsetMinMarginFrequency = new double[slots];

            // Slot 0: the reference carrier.
            RefCarrier rc = RefCarriers != null && RefCarriers.Count > 0 ? RefCarriers[0] : null;
            double carrierCenter = rc != null ? rc.CenterFrequency : CenterFrequency;
            double integBw = rc != null && rc.IntegBW > 0 ? rc.IntegBW : (Span > 0 ? Span : 1e6);
            double rbw = rc != null && rc.ResBW > 0 ? rc.ResBW : integBw / 100;
            double[] carrier = SimulatedInput.SpectrumDbm(carrierCenter, integBw, rbw, Points(integBw, rbw));
            OffsetIntegLevel[0] = SimulatedInput.BandPowerDbm(carrier, carrierCenter, integBw, rbw, rc != null ? rc.NoiseBWRatio : 1, integBw);
            OffsetPSD[0] = OffsetIntegLevel[0] - 10 * System.Math.Log10(integBw);
            Peak(carrier, carrierCenter - integBw / 2, integBw, out OffsetMinMarginLevel[0], out OffsetMinMarginFrequency[0]);
            OffsetMinMargin[0] = double.NaN;
            if (rc != null) { rc.PwrRef = OffsetIntegLevel[0]; rc.PsdRef = OffsetPSD[0]; rc.PeakRef = OffsetMinMarginLevel[0]; }
            MsrTotalPowerLinear = System.Math.Pow(10, OffsetIntegLevel[0] / 10);
            MsrTotalPsdBandwidth = integBw;

            var all = new System.Collections.Generic.List<float>();
            var absLimit = new System.Collections.Generic.List<float>();
            var relLimit = new System.Collections.Generic.List<float>();
            for (int k = 0; k < offsets.Count; k++)
            {
                OffsetParameter op = offsets[k];
                int slot = op.ResultOffsetIndex > 0 ? op.ResultOffsetIndex : k + 1;
                double start = System.Math.Min(op.StartFreq, op.StopFreq), stop = System.Math.Max(op.StartFreq, op.StopFreq);
                double span = System.Math.Max(stop - start, 1.0), center = (start + stop) / 2;
                double orbw = op.ResBW > 0 ? op.ResBW : span / 100;
                double[] trace = SimulatedInput.SegmentDbm(start, start + span, orbw, SegmentPoints);
                OffsetIntegLevel[slot] = SimulatedInput.BandPowerDbm(SimulatedInput.SegmentDbm(start, start + span, orbw, Points(span, orbw)), center, span, orbw, op.NoiseBWRatio, span);
                OffsetPSD[slot] = OffsetIntegLevel[slot] - 10 * System.Math.Log10(span);
                double margin = double.PositiveInfinity, marginLevel = double.NaN, marginFreq = center;
                for (int i = 0; i < trace.Length; i++)
                {
                    double frac = (double)i / (trace.Length - 1), f = start + span * frac;
                    double abs = op.LimitAbsStart + (op.LimitAbsStop - op.LimitAbsStart) * (op.IsNeg ? 1 - frac : frac);
                    double rel = OffsetIntegLevel[0] + op.LimitRelStart + (op.LimitRelStop - op.LimitRelStart) * (op.IsNeg ? 1 - frac : frac);
                    if (trace[i] - abs < margin) { margin = trace[i] - abs; marginLevel = trace[i]; marginFreq = f; }
                    all.Add((float)trace[i]); absLimit.Add((float)abs); relLimit.Add((float)rel);
                }
                OffsetMinMargin[slot] = margin; OffsetMinMarginLevel[slot] = marginLevel; OffsetMinMarginFrequency[slot] = marginFreq;
            }
            if (ResultCopyPair != null)
                foreach (var pair in ResultCopyPair)
                    if (pair.Key < slots && pair.Value < slots)
                    {
                        OffsetIntegLevel[pair.Value] = OffsetIntegLevel[pair.Key]; OffsetPSD[pair.Value] = OffsetPSD[pair.Key];
                        OffsetMinMargin[pair.Value] = OffsetMinMargin[pair.Key]; OffsetMinMarginLevel[pair.Value] = OffsetMinMarginLevel[pair.Key];
                        OffsetMinMarginFrequency[pair.Value] = OffsetMinMarginFrequency[pair.Key];
                    }
            Fill(TraceOffsetAll, all); Fill(TraceLimitAbsolute, absLimit); Fill(TraceLimitRelative, relLimit);
            var combined = new System.Collections.Generic.List<float>();
            for (int i = 0; i < absLimit.Count; i++) combined.Add(System.Math.Max(absLimit[i], relLimit[i]));
            Fill(TraceLimitCombined, combined);
            DataAmount = all.Count;
            PartialUpdate?.Invoke(this, System.EventArgs.Empty);
            OnCompleted();
        }

        // A segment integrates over points no farther apart than the resolution allows (a carrier between two points is
        // not lost), an odd number so that one lies at the centre; its trace keeps SegmentPoints.
        private static int Points(double span, double rbw) => (int)System.Math.Max(SegmentPoints, 2 * System.Math.Ceiling(System.Math.Min(5e5, 1.25 * span / rbw)) + 1);

        private static void Peak(double[] trace, double start, double span, out double level, out double freq)
        {
            int best = 0;
            for (int i = 1; i < trace.Length; i++) if (trace[i] > trace[best]) best = i;
            level = trace[best]; freq = start + span * best / (trace.Length - 1);
        }

        private static void Fill(Agilent.Common.MemoryManager.IArraySegmentEx<float> seg, System.Collections.Generic.List<float> values)
        {
            if (seg == null) return;
            seg.Resize(values.Count);
            for (int i = 0; i < values.Count; i++) seg[i] = values[i];
        }
    }
}
