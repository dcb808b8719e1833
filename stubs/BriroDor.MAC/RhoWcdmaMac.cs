// Stand-in for the host platform's measurement engines and signal processing: RhoWcdmaMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RhoWcdmaMac : MacEngineBase
    {
        public enum DemodFlowModeType
        {
            PhysicsExample,
            Normal,
            PrachPreambleEVM,
        }
        public void ChangeDeviceType() { }
        public void Dispose() { }
        public float[] ActiveChannelListAdjusted { get; set; }
        public float[] ActiveChannelListV { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ActiveStateVr { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public int AnalysisMode { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public BriroDor.MAC.DemodBebopTrace[] BebopTraces { get; set; }
        public bool CalculateEVMWithoutHeadAndTail { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double CaptureBufferOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainPowerVr { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        public bool CompensateIQImpairments { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public BriroDor.MAC.RhoWcdmaMac.DemodExecutionModeType DemodExecutionMode { get; set; }
        public enum DemodExecutionModeType
        {
            RunBebop,
            Measurement,
        }
        public BriroDor.MAC.RhoWcdmaMac.DemodFlowModeType DemodFlowMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public bool DisableSlotBySlotFreqCompen { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public int DownlinkPrimaryScramblingCodeNumber { get; set; }
        public int DpcchSlotFormatSr { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableEHSPAFeatures { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EqualizerOn { get; set; }
        public bool EstimateIQImpairments { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public bool FineTimingFlag { get; set; }
        public int HSDPCCHBurst { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public BriroDor.MAC.WcdmaDemodCommon.InitializeModeType InitializeMode { get; set; }
        public int IorQBurst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool[] IsActiveSlotVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public double MechAttenuation { get; set; }
        public bool MichCodeEnable { get; set; }
        public int MichCodeIndex { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public bool MirrorSpectrumOn { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public bool MultiCarrierFilter { get; set; }
        public int NumOfActiveSlotsSr { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PowerBurst { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreambleSignature { get; set; }
        public int PreambleSignatureSr { get; set; }
        public bool Preamp { get; set; }
        public string RadioLink { get; set; }
        public bool ReceiverMode { get; set; }
        public bool RunSCHProjection { get; set; }
        public int SCCPCHCodeIndex { get; set; }
        public int SCCPCHCodeLevel { get; set; }
        public double SampleRateSr { get; set; }
        public int SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public bool ScramblerAutoDetectionFlag { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Generic.Dictionary<string, object> StatusBits { get; set; }
        public bool SttdDiffResultValid { get; set; }
        public bool SttdMode { get; set; }
        public bool SuppressSCHFlag { get; set; }
        public int SymbolBasedSyncCodeIndex { get; set; }
        public int SymbolBasedSyncCodeLevel { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolWidthVr { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelectionDownlink { get; set; }
        public int SyncModeSelectionUplink { get; set; }
        public string SyncSlotFormat { get; set; }
        public bool SyncWithInvertedSCH { get; set; }
        public BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TestModelId { get; set; }
        public double TimeOffset { get; set; }
        public int TotalNumSlots { get; set; }
        public double TriggerInterpolatorTimeSr { get; set; }
        public int UplinkLongScramblingCodeNumber { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
