// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoReverselink (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdp1xEvdoReverselink
    {
        public enum RLMeasType
        {
        }
        public event System.EventHandler Completed;
        public void Abort() { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void Setup() { }
        public object ADCDither { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public object ActiveStateVr { get; set; }
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public object AvgChanPowerSr { get; set; }
        public int BaseCodeLevelUplink { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public object BebopServer { get; set; }
        public object CaptureBuffer { get; set; }
        public object ChanDemodBitLength { get; set; }
        public object ChannelCdeSr { get; set; }
        public object ChipPowerVr { get; set; }
        public object CodeDomainErrorVr { get; set; }
        public object CodeDomainPowerVr { get; set; }
        public object CorrectedIqVr { get; set; }
        public object DataFormat { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public object DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public string DemodAnalysisIQPart { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public object DemodBitsAllVr { get; set; }
        public object DemodBitsPackedVr { get; set; }
        public object DemodBitsVr { get; set; }
        public BriroDor.MAC.EVDO.DemodExecutionMode DemodExecutionMode { get; set; }
        public object DesiredSlotIndex { get; set; }
        public object DisableFrequencyCompensation { get; set; }
        public object DisablePhaseCompensation { get; set; }
        public object DispCodeOrder { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public bool[] EVDOUpLongCodeMaskBV { get; set; }
        public int EVDOUpSubtype { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool Enabled { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public object FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public object FirstPcgIndex { get; set; }
        public object IChanAvgActivePowerSr { get; set; }
        public object IChanMaxInactivePowerSr { get; set; }
        public object IFBW { get; set; }
        public int IFGain { get; set; }
        public object IFTypeAuto { get; set; }
        public System.Collections.Generic.Dictionary<string, double> IQAcquisitionTable { get; set; }
        public bool IQCombined { get; set; }
        public object IqRawDataVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public BriroDor.MAC.Cdp1xEvdoReverselink.RLMeasType MeasType { get; set; }
        public object MechAttenuation { get; set; }
        public int MinimumCodeLevel { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public object ModSchemeSlotVr { get; set; }
        public object ModSchemeSr { get; set; }
        public object NumOfActiveChannelsSr { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PilotPowerSr { get; set; }
        public object PlatformDatabase { get; set; }
        public double PreFilterBW { get; set; }
        public object PreFilterEnable { get; set; }
        public object PreSelectorOffset { get; set; }
        public object QChanAvgActivePowerSr { get; set; }
        public object QChanMaxInactivePowerSr { get; set; }
        public double SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SpectralInversion { get; set; }
        public object StatusBits { get; set; }
        public object SymbolEvmPeakSr { get; set; }
        public object SymbolEvmRmsSr { get; set; }
        public object SymbolEvmVr { get; set; }
        public object SymbolMagErrorSr { get; set; }
        public object SymbolMagErrorVr { get; set; }
        public object SymbolPhaseErrorSr { get; set; }
        public object SymbolPhaseErrorVr { get; set; }
        public object SymbolPowerVr { get; set; }
        public object SymbolRateVr { get; set; }
        public object SymbolWidthVr { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelection { get; set; }
        public object TotalActivePowerSr { get; set; }
        public object TotalNumSlots { get; set; }
        public object TotalPowerByChipSr { get; set; }
        public object TotalSlotPowerByChipSr { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
