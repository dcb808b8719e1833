// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoDownlink (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdp1xEvdoDownlink
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void Setup() { }
        public object ADCDither { get; set; }
        public int ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public object ActiveStateData { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public object AvgInactivePow { get; set; }
        public object AvgactivePow { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public string BurstSelection { get; set; }
        public object CaptureBuffer { get; set; }
        public object ChanDemodBitLength { get; set; }
        public object ChanDemodBitList { get; set; }
        public object ChanDemodBitStartp { get; set; }
        public object ChannelType { get; set; }
        public object ChipPower { get; set; }
        public object CodeDomainErrorVr { get; set; }
        public object CodeDomainIQPowerVr { get; set; }
        public object DataFormat { get; set; }
        public object DataModScheme { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DemodBitsTriState { get; set; }
        public BriroDor.MAC.EVDO.DemodExecutionMode DemodExecutionMode { get; set; }
        public object DesiredSlotIndex { get; set; }
        public BriroDor.MAC.EVDO.CodeOrder DispCodeOrder { get; set; }
        public int EVDODownSubtype { get; set; }
        public object EVDOPreambleAutoDetect { get; set; }
        public object EVDOPreambleLength { get; set; }
        public object ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool Enabled { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public object FirstSlotNum { get; set; }
        public object FrameOffset { get; set; }
        public object IAvgActivePow { get; set; }
        public object IFBW { get; set; }
        public int IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public object IMaxActivePow { get; set; }
        public object IMaxInactivePow { get; set; }
        public object IMinActivePow { get; set; }
        public BriroDor.MAC.EVDO.IQBranch IQBranchv { get; set; }
        public bool IQCombined { get; set; }
        public object IQSymble { get; set; }
        public object IqRawDataVr { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public object MacIndex { get; set; }
        public object MacIndexTrace { get; set; }
        public int MacPos { get; set; }
        public object MaxInactivePow { get; set; }
        public object MaxactivePow { get; set; }
        public object MeasInterval { get; set; }
        public object MeasOffset { get; set; }
        public BriroDor.MAC.EVDO.MeasResultsType MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public object MinActivePow { get; set; }
        public int ModFormatIDMode { get; set; }
        public object ModFormatResultList { get; set; }
        public float ModFormatUserEntryV { get; set; }
        public object MuxDataDemodBitLength { get; set; }
        public object MuxDataDemodBitList { get; set; }
        public object MuxDataDemodBitStartp { get; set; }
        public object NofActiveChannel { get; set; }
        public object PackedChanDemodBitLength { get; set; }
        public object PackedChanDemodBitList { get; set; }
        public object PackedChanDemodBitStartp { get; set; }
        public object PackedMuxDataDemodBitLength { get; set; }
        public object PackedMuxDataDemodBitList { get; set; }
        public object PackedMuxDataDemodBitStartp { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PlatformDatabase { get; set; }
        public object PnOffset { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public object PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public object PreambleLength { get; set; }
        public object PreambleLengthTrace { get; set; }
        public object QAvgActivePow { get; set; }
        public object QMaxActivePow { get; set; }
        public object QMaxInactivePow { get; set; }
        public object QMinActivePow { get; set; }
        public double SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public object SlotPower { get; set; }
        public bool SpectralInversion { get; set; }
        public object StatusBits { get; set; }
        public object SymbolRateVr { get; set; }
        public object SymbolWidthVr { get; set; }
        public object TotalActivePow { get; set; }
        public object TotalNumSlots { get; set; }
        public object TotalPower { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
        public object WalshCodeNum { get; set; }
    }
}
