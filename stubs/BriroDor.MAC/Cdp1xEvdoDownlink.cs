// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoDownlink (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Cdp1xEvdoDownlink : BriroDor.StateMachine.FwdDemodMacBase
    {
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public object ActiveStateData { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public double AvgInactivePow { get; set; }
        public double AvgactivePow { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public string BurstSelection { get; set; }
        public double[] ChanDemodBitLength { get; set; }
        public object ChanDemodBitList { get; set; }
        public double[] ChanDemodBitStartp { get; set; }
        public object ChannelType { get; set; }
        public double ChipPower { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainIQPowerVr { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public int DataModScheme { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DemodBitsTriState { get; set; }
        public BriroDor.MAC.EVDO.CodeOrder DispCodeOrder { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int FirstSlotNum { get; set; }
        public int FrameOffset { get; set; }
        public double IAvgActivePow { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double IMaxActivePow { get; set; }
        public double IMaxInactivePow { get; set; }
        public double IMinActivePow { get; set; }
        public BriroDor.MAC.EVDO.IQBranch IQBranchv { get; set; }
        public bool IQCombined { get; set; }
        public object IQSymble { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MacIndex { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> MacIndexTrace { get; set; }
        public int MacPos { get; set; }
        public double MaxInactivePow { get; set; }
        public double MaxactivePow { get; set; }
        public double MeasInterval { get; set; }
        public BriroDor.MAC.EVDO.MeasResultsType MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public double MinActivePow { get; set; }
        public int ModFormatIDMode { get; set; }
        public object ModFormatResultList { get; set; }
        public float ModFormatUserEntryV { get; set; }
        public double[] MuxDataDemodBitLength { get; set; }
        public object MuxDataDemodBitList { get; set; }
        public double[] MuxDataDemodBitStartp { get; set; }
        public int NofActiveChannel { get; set; }
        public double[] PackedChanDemodBitLength { get; set; }
        public object PackedChanDemodBitList { get; set; }
        public double[] PackedChanDemodBitStartp { get; set; }
        public double[] PackedMuxDataDemodBitLength { get; set; }
        public object PackedMuxDataDemodBitList { get; set; }
        public double[] PackedMuxDataDemodBitStartp { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreambleLength { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> PreambleLengthTrace { get; set; }
        public double QAvgActivePow { get; set; }
        public double QMaxActivePow { get; set; }
        public double QMaxInactivePow { get; set; }
        public double QMinActivePow { get; set; }
        public double SampleTime { get; set; }
        public double SlotPower { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolWidthVr { get; set; }
        public double TotalActivePow { get; set; }
        public double TotalPower { get; set; }
        public bool UsePreSelector { get; set; }
        public int WalshCodeNum { get; set; }
    }
}
