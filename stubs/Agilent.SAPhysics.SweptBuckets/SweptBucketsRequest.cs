// Stand-in for the host platform's physics and hardware layer: SweptBucketsRequest (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    public partial class SweptBucketsRequest
    {
        /// <summary>
        /// Settings are plain auto-properties with no range checks or coupling, and only
        /// CenterFrequency, Span and ResolutionBW shape the simulated sweep; ChangeParameters,
        /// Dispose, ParsePropertyFromString, Recall and Save do nothing, and GetRequestInterface
        /// gives null.
        /// </summary>
        public event BriroDor.InstInterfaces.AbortCompleteEventHandler AbortComplete;
        public event BriroDor.InstInterfaces.BaseCompleteEventHandler BaseComplete;
        public event Agilent.SAPhysics.SweptBuckets.NewDataEventHandler NewData;
        public event System.EventHandler Trigger;
        public event BriroDor.InstInterfaces.WaitForTriggerEventHandler WaitForTrigger;
        public void ChangeParameters() { }
        public void Dispose() { }
        public object GetRequestInterface(System.Type interfaceType) { return default; }
        public void ParsePropertyFromString(string p0, string p1) { }
        // The simulated hardware sweeps the request's settings as they are: its preview adds no gate delay reference,
        // minimum gate time or other constraint.
        public Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings() { return new Agilent.SAPhysics.SweptBuckets.CompleteEventArgs(); }
        public void Recall(string fileName) { }
        public void Save(string fileName) { }
        public Agilent.Physics.ADCAutoRangeMode ADCAutoRangeMode { get; set; }
        public Agilent.Physics.ADCDitherMode ADCDither { get; set; }
        public Agilent.Physics.IPhysicsAlgorithm Algorithm { get; set; }
        public Agilent.Physics.AnalogOutType AnalogOutType { get; set; }
        public double ArbIFOutFreq { get; set; }
        public double AutoFeGain { get; set; }
        public bool AutoFeGainMode { get; set; }
        public bool AutoTriggerMode { get; set; }
        public double AutoTriggerTime { get; set; }
        public Agilent.Physics.AuxIFOutType AuxIFOutType { get; set; }
        public int BandLock { get; set; }
        public double CenterFrequency { get; set; }
        public Agilent.Physics.Version ClientVersion { get; set; }
        public bool CompensateZeroSpanTriggerDelay { get; set; }
        public event Agilent.SAPhysics.CompatibleSources.CompleteEventHandler Complete;
        public bool CustomUserPortEnabled { get; set; }
        public bool DCCoupled { get; set; }
        /// <summary>
        /// DataRead takes its own offset and length, so DataAmount and DataOffset do not limit what
        /// it returns.
        /// </summary>
        public int DataAmount { get; set; }
        /// <summary>
        /// DataReadFloat narrows to float whatever this is set to.
        /// </summary>
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public Agilent.SAPhysics.DataMarshalling.DataMarshallingObject DataMarshallingObject { get; set; }
        public int DataOffset { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.Utils.DataSource.LocationType DataSourceLocationType { get; set; }
        public BriroDor.Utils.DataSource.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode1 { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode2 { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode3 { get; set; }
        public bool EMIDetInitialSettlingMode { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalReferenceFrequency { get; set; }
        public Agilent.Physics.ExternalReferenceLockBWType ExternalReferenceLockBWType { get; set; }
        public Agilent.Physics.ExternalSignalInput ExternalRxInSwitch { get; set; }
        public bool ExternalRxPreampOn { get; set; }
        public bool ForceFrameTrigSync { get; set; }
        public double FrameTrigOffsetOnce { get; set; }
        public double FrameTrigPeriod { get; set; }
        public BriroDor.Types.PeriodTrigSyncSource FrameTrigSync { get; set; }
        public double FrameTrigSyncGlitchMaskHigh { get; set; }
        public double FrameTrigSyncGlitchMaskLow { get; set; }
        public Agilent.Physics.FrequencyReferenceType FrequencyReferenceSource { get; set; }
        public string GainBalanceMode { get; set; }
        public Agilent.Physics.GateCompensationMode GateCompensationMode { get; set; }
        public double GateDelay { get; set; }
        public double GateDuration { get; set; }
        public double GateGlitchMaskHigh { get; set; }
        public double GateGlitchMaskLow { get; set; }
        public double GateHoldOff { get; set; }
        public Agilent.Physics.GateHoldOffMode GateHoldOffMode { get; set; }
        public double GateLevel { get; set; }
        public Agilent.Physics.GateMethod GateMethod { get; set; }
        public double GateRecovery { get; set; }
        public Agilent.Physics.GateRecoveryMode GateRecoveryMode { get; set; }
        public Agilent.Physics.GateSlope GateSlope { get; set; }
        public BriroDor.MAC.PhysicsEnums.GateSource GateSource { get; set; }
        public Agilent.Physics.GateType GateType { get; set; }
        public BriroDor.InstInterfaces.HWAccListSweepInfo[] HWAccListSweepConfig { get; set; }
        public bool HighPassFilterMode { get; set; }
        public double IFGain { get; set; }
        public bool IFMixACPFilter { get; set; }
        public bool IFWideMax { get; set; }
        public Keysight.Physics.ImageProtectMode ImageProtect { get; set; }
        public bool ImageShiftMixing { get; set; }
        public int InternalTGAttenuatorValue { get; set; }
        public int InternalTGBandLock { get; set; }
        public int InternalTGBridgeChannel { get; set; }
        public int InternalTGDACValue { get; set; }
        public bool InternalTGState { get; set; }
        public bool InternalTGTemperatureGainSwitch { get; set; }
        public Agilent.Physics.LISNType LISNType { get; set; }
        public int LOBandLock { get; set; }
        public Agilent.Physics.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double ManualTrackDelayTime { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuatorBypass { get; set; }
        public Agilent.SAPhysics.ExternalMixing.MixerSetup MixerSetup { get; set; }
        public bool NarrowBurstTrigger { get; set; }
        public double NoiseCorrectionLimit { get; set; }
        public bool NoiseCorrectionOn { get; set; }
        public bool NoiseFactorBucketsRequested { get; set; }
        /// <summary>
        /// DataRead ignores its channel argument, so every detector reads the same buckets.
        /// </summary>
        public int NumDetectors { get; set; }
        public Agilent.Physics.ParkLOMode ParkLO { get; set; }
        public double ParkLOFrequency { get; set; }
        public bool ParkPreselector { get; set; }
        public BriroDor.InstInterfaces.SweptBucketsParameters PhysicsParameters { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public Agilent.Physics.LISNPEarth ProtectiveEarthMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType RBWType { get; set; }
        public bool RFPreselStepMode { get; set; }
        public Agilent.Physics.RFPresel_BandLockEnum RFPresel_BandLock { get; set; }
        public Agilent.Physics.RFPresel_CalPathEnum RFPresel_CalPath { get; set; }
        public double RFPresel_DDSFrequency { get; set; }
        public double RFPresel_FilterTuningFrequency { get; set; }
        public double RefLevel { get; set; }
        public bool RelativeWBBurstTrigger { get; set; }
        public double RelativeWBBurstTriggerPeakHoldTime { get; set; }
        public bool Repeat { get; set; }
        public double ResolutionBW { get; set; }
        /// <summary>
        /// DataRead ignores the handle it is passed.
        /// </summary>
        public System.Guid ResourceHandle { get; set; }
        public double ScalePerDiv { get; set; }
        public BriroDor.Types.ScaleType ScaleType { get; set; }
        public Agilent.Physics.Version ServerVersion { get; set; }
        public BriroDor.Types.SignalInput SignalInput { get; set; }
        public double Span { get; set; }
        public bool StripChartMode { get; set; }
        public bool SweepAccuracyMode { get; set; }
        public System.Guid SweepIdentifier { get; set; }
        public double SweepTime { get; set; }
        public double TGAmplitudeStart { get; set; }
        public double TGAmplitudeStop { get; set; }
        public double TGFrequencyStart { get; set; }
        public double TGFrequencyStop { get; set; }
        public double TGOffset { get; set; }
        public bool TGRFOn { get; set; }
        public Agilent.SAPhysics.CompatibleSource TGSelectedSource { get; set; }
        public bool TGState { get; set; }
        public Agilent.Physics.SourceTriggerSource TGTriggerSource { get; set; }
        public Agilent.Physics.TVTriggerField TVTriggerField { get; set; }
        public int TVTriggerLine { get; set; }
        public Agilent.Physics.TVTriggerSource TVTriggerSource { get; set; }
        public Agilent.Physics.TVTriggerStandard TVTriggerStandard { get; set; }
        public Agilent.Physics.LISNTransceiverMode Transceiver1Mode { get; set; }
        public Agilent.Physics.TriggerOutType Trigger1Output { get; set; }
        public Agilent.Physics.TriggerOutPolarity Trigger1OutputPolarity { get; set; }
        public Agilent.Physics.TriggerOutType Trigger2Output { get; set; }
        public Agilent.Physics.TriggerOutPolarity Trigger2OutputPolarity { get; set; }
        public double TriggerDelay { get; set; }
        public bool TriggerDelayMode { get; set; }
        public double TriggerGlitchMaskHigh { get; set; }
        public double TriggerGlitchMaskLow { get; set; }
        public double TriggerHoldoff { get; set; }
        public bool TriggerHoldoffMode { get; set; }
        public double TriggerLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.TriggerSlope TriggerSlope { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public double UpdateInterval { get; set; }
        public bool UseACP { get; set; }
        public bool UseExternalSwitchBox { get; set; }
        public bool UsePreSelector { get; set; }
        public bool UseRFPreselector { get; set; }
        public Agilent.Physics.LISNUserPortDirection UserPort1Direction { get; set; }
        public Agilent.Physics.UserPortLine UserPortLine { get; set; }
        public Agilent.Physics.VBWAverageType VBWAverageType1 { get; set; }
        public Agilent.Physics.VBWAverageType VBWAverageType2 { get; set; }
        public Agilent.Physics.VBWAverageType VBWAverageType3 { get; set; }
        public double VideoBW1 { get; set; }
        public double VideoBW2 { get; set; }
        public double VideoBW3 { get; set; }
        public bool YtfLowNoise { get; set; }
    }
}
