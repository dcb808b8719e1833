// Stand-in for the host platform's services: CdpCdma2k (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class CdpCdma2k : global::BriroDor.MAC.MacEngineBase
    {
        public void Abort() { }
        public void AddParentArrayManagerObserver(object a0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object a0) { }
        public void Setup() { }
        public object ADCDither { get; set; }
        public object ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ActiveStateVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public double AvgActivePowerSr { get; set; }
        public double AvgChanPowerSr { get; set; }
        public double AvgInactivePowerSr { get; set; }
        public double BaseCodeLevelDownlink { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public object BebopServer { get; set; }
        public object CaptureBuffer { get; set; }
        public object CenterFrequency { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ChipPowerVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> CodeDomainErrorVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> CodeDomainPowerVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int CodeLevelForPkCDE { get; set; }
        public object CodeOrder { get; set; }
        public bool Composite { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> CorrectedIqVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public string DemodAnalysisIQPart { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsAllVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsIorQVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object DemodExecutionMode { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool Enabled { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public object FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object FilterShape { get; set; }
        public double IChanAvgActivePowerSr { get; set; }
        public double IChanAvgInactivePowerSr { get; set; }
        public double IChanMaxInactivePowerSr { get; set; }
        public object IFBW { get; set; }
        public double IFGain { get; set; }
        public object IFTypeAuto { get; set; }
        public global::System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public object InitializeMode { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool[] LongCodeMaskBitV { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxActivePowerSr { get; set; }
        public double MaxInactivePowerSr { get; set; }
        public int MaximumCodeLevelDownlink { get; set; }
        public int MaximumCodeLevelUplink { get; set; }
        public object MeasType { get; set; }
        public object MechAttenuation { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public object ModFormatIDMode { get; set; }
        public int ModSchemeSr { get; set; }
        public int NumOfActiveChannelsSr { get; set; }
        public int NumPilotBitsSr { get; set; }
        public double PSchPowerSr { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public object PhysicsServerLocation { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public double PilotPowerSr { get; set; }
        public global::System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PnOffset { get; set; }
        public object PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public object PreFilterEnable { get; set; }
        public object PreSelectorOffset { get; set; }
        public double QChanAvgActivePowerSr { get; set; }
        public double QChanAvgInactivePowerSr { get; set; }
        public double QChanMaxInactivePowerSr { get; set; }
        public int QofFunction { get; set; }
        public string RadioLink { get; set; }
        public double SampleRateSr { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public bool SpectralInversion { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public double SymbolEvmPeakSr { get; set; }
        public double SymbolEvmRmsSr { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolEvmVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double SymbolMagErrorSr { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolMagErrorVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double SymbolPhaseErrorSr { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolPhaseErrorVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolPowerVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolRateVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolWidthVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int SyncModeSelectionDownlink { get; set; }
        public double TimeOffsetSr { get; set; }
        public double TotalActivePowerSr { get; set; }
        public int TotalNumSlots { get; set; }
        public double TotalPowerByCdpSr { get; set; }
        public double TotalPowerByChipSr { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
        public event global::System.EventHandler Completed;
    }
}
