// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoReverselink (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdp1xEvdoReverselink : BriroDor.StateMachine.RevDemodMacBase
    {
        public enum RLMeasType
        {
        }
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ActiveStateVr { get; set; }
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public double AvgChanPowerSr { get; set; }
        public int BaseCodeLevelUplink { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public int ChanDemodBitLength { get; set; }
        public double ChannelCdeSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ChipPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CorrectedIqVr { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public string DemodAnalysisIQPart { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsAllVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsPackedVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsVr { get; set; }
        public BriroDor.MAC.EVDO.DemodExecutionMode DemodExecutionMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public bool DisableFrequencyCompensation { get; set; }
        public bool DisablePhaseCompensation { get; set; }
        public object DispCodeOrder { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public bool[] EVDOUpLongCodeMaskBV { get; set; }
        public int EVDOUpSubtype { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int FirstPcgIndex { get; set; }
        public double IChanAvgActivePowerSr { get; set; }
        public double IChanMaxInactivePowerSr { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQCombined { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public BriroDor.MAC.Cdp1xEvdoReverselink.RLMeasType MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public int MinimumCodeLevel { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ModSchemeSlotVr { get; set; }
        public int ModSchemeSr { get; set; }
        public int NumOfActiveChannelsSr { get; set; }
        public string PhysicsServerLocation { get; set; }
        public double PilotPowerSr { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double QChanAvgActivePowerSr { get; set; }
        public double QChanMaxInactivePowerSr { get; set; }
        public double SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SymbolEvmPeakSr { get; set; }
        public double SymbolEvmRmsSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolEvmVr { get; set; }
        public double SymbolMagErrorSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolMagErrorVr { get; set; }
        public double SymbolPhaseErrorSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPhaseErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public float[] SymbolWidthVr { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelection { get; set; }
        public double TotalActivePowerSr { get; set; }
        public int TotalNumSlots { get; set; }
        public double TotalPowerByChipSr { get; set; }
        public double TotalSlotPowerByChipSr { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
