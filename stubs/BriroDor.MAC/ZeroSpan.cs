// Stand-in for the host platform's measurement engines and signal processing: ZeroSpan (BriroDor.MAC).
// Execute records the simulated signal (SimulatedInput) at the centre frequency in the resolution bandwidth over the
// sweep time (its average power); CalcPower and CalcPeakPower give the trace's mean and peak power.
namespace BriroDor.MAC
{
    public class ZeroSpan : MacSweptMeasBase
    {
        public override void Execute()
        {
            double level = SimulatedInput.SegmentDbm(CenterFrequency, CenterFrequency, ResolutionBandwidth > 0 ? ResolutionBandwidth : 300e3, 2)[0];
            TraceData = new double[System.Math.Max(DataAmount, 2)];
            for (int i = 0; i < TraceData.Length; i++) TraceData[i] = level;
            AvgPower = level;
            base.Execute();
        }
        public void CalcPeakPower() { PeakPower = TraceData == null ? double.NaN : System.Linq.Enumerable.Max(TraceData); }
        public void CalcPower()
        {
            if (TraceData == null) { Power = double.NaN; return; }
            double sum = 0;
            foreach (double p in TraceData) sum += System.Math.Pow(10, p / 10);
            Power = 10 * System.Math.Log10(sum / TraceData.Length);
        }
        public void Dispose() { }
        public double AmplitudeAdjustment { get; set; }
        public bool AutoTrigger { get; set; }
        public int AverageCount { get; set; }
        public object AverageMode { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public double AvgPower { get; set; }
        public double CenterFrequency { get; set; }
        public int DataAmount { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public bool ElecAttenBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public int FrameTrigOffsetOnce { get; set; }
        public double FrameTrigPeriod { get; set; }
        public BriroDor.Types.PeriodTrigSyncSource FrameTrigSync { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public double PeakPower { get; set; }
        public int PhaseNoiseOption { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double Power { get; set; }
        public bool PowerCalcEnable { get; set; }
        public double PowerCalcThresh { get; set; }
        public double ResolutionBandwidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType ResolutionBandwidthType { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SweepAllowFft { get; set; }
        public double SweepTime { get; set; }
        public double[] TraceData { get; set; }
        public bool TrigGlitchMaskToFrameTrigSyncGlitchMask { get; set; }
        public double TriggerDelay { get; set; }
        public bool TriggerDelayState { get; set; }
        public double TriggerHoldoff { get; set; }
        public bool TriggerHoldoffMode { get; set; }
        public BriroDor.Types.TriggerHoldoffType TriggerHoldoffType { get; set; }
        public double TriggerLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.TriggerSlope TriggerSlope { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public bool UsePreSelector { get; set; }
        public double VideoBandwidth { get; set; }
    }
}
