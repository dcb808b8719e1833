// Stand-in for the host platform's measurement engines and signal processing: TunedRfLvl (BriroDor.MAC). Its
// Execute measures the simulated input at the centre frequency.
namespace BriroDor.MAC
{
    public class TunedRfLvl
    {
        public event System.EventHandler AutoRangeCal;
        public event System.EventHandler CalFactor1Needed;
        public event System.EventHandler CalFactorChanged;
        public event System.EventHandler Completed;
        public event System.EventHandler PreampChanged;
        public event System.EventHandler RangeSwitched;
        public event System.EventHandler RemainingTimeChanged;
        public event System.EventHandler SaRangeLevelReady;
        public event System.EventHandler SignalHighChanged;
        public event System.EventHandler SignalUnstable;
        public event System.EventHandler SwitchingLevelReady;
        public event System.EventHandler TunedFreqNeeded;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver observer) { }
        public void Dispose() { }
        // The level at the centre frequency in the integration bandwidth (chirp) or the resolution bandwidth: the
        // simulated input's carrier where it falls in that band, and its noise floor; the signal-to-noise ratio
        // against the noise at the noise offset.
        public void Execute()
        {
            double bw = IntegBw > 0 ? IntegBw : Rbw > 0 ? Rbw : 1e3;
            AveragePower = SimulatedInput.SegmentDbm(CenterFrequency, CenterFrequency, bw, 2)[0];
            RfTunedLevel = AveragePower;
            SnrMeasured = AveragePower - SimulatedInput.SegmentDbm(CenterFrequency + NoiseOffsetFreq, CenterFrequency + NoiseOffsetFreq, bw, 2)[0];
            Completed?.Invoke(this, System.EventArgs.Empty);
        }
        public void Initialize() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public BriroDor.InstInterfaces.NormalHigh AccuracyMode { get; set; }
        public double AcquisitionTime { get; set; }
        public bool AutoRangeSwitching { get; set; }
        public double AveragePower { get; set; }
        public double AverageTime { get; set; }
        public double CalFactor1 { get; set; }
        public double CalFactor2 { get; set; }
        public double CalFactor3 { get; set; }
        public double CenterFrequency { get; set; }
        public double CfOffsetFreq { get; set; }
        public bool CfOffsetFreqPendingAdjust { get; set; }
        public string CurrentMeasurement { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool Enabled { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IntegBw { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqAcqData { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public bool ManualCalibrate { get; set; }
        public BriroDor.StateMachine.TunedRfLvlMeasMode MeasMode { get; set; }
        public BriroDor.Types.FmtAmplitudeType MeasurementMode { get; set; }
        public double MechAttenuation { get; set; }
        public double MultipleAcqNoiseOffsetFreq { get; set; }
        public double NoiseOffsetFreq { get; set; }
        public bool PendingCf2AndCf3Recal { get; set; }
        public object PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public object PreampMode { get; set; }
        public bool PwrMtrReadDone { get; set; }
        public double Range1Attenuation { get; set; }
        public double Range2Attenuation { get; set; }
        public bool RangeHold { get; set; }
        public double Rbw { get; set; }
        public double RemainingTime { get; set; }
        public bool RfInputRanging { get; set; }
        public double RfTunedLevel { get; set; }
        public double SaRangeLevel { get; set; }
        public double SensorInsertionLoss { get; set; }
        public bool SignalHigh { get; set; }
        public double SnrMeasured { get; set; }
        public double SnrThreshold { get; set; }
        public double Span { get; set; }
        public double SwitchingLevel1 { get; set; }
        public double SwitchingLevel2 { get; set; }
        public double TunedFreq { get; set; }
        public int TunedRange { get; set; }
        public bool UsePreSelector { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
        public double WindowMargin { get; set; }
    }
}
