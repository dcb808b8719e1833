// Stand-in for the host platform's measurement engines and signal processing: SpectralFlatnessWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class SpectralFlatnessWlan : MacEngineBase
    {
        public void Dispose() { }
        public void ReCalcaulteLimits() { }
        public void ReProcessResults() { }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCounter { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool CaptureSuccess { get; set; }
        public object ChannelFilterShape { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqRawDataVr { get; set; }
        public object LOMode { get; set; }
        public double LimitALower { get; set; }
        public double LimitAUpper { get; set; }
        public double LimitBLower { get; set; }
        public double LimitBUpper { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MCSIndex { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxDeltaToUpperInSegA { get; set; }
        public double MaxDeltaToUpperInSegB { get; set; }
        public double MaxValueInSegA { get; set; }
        public double MaxValueInSegB { get; set; }
        public int MaxValueIndexSegA { get; set; }
        public int MaxValueIndexSegB { get; set; }
        public static int[] Max_Subcarr { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public double MinDeltaToLowerInSegA { get; set; }
        public double MinDeltaToLowerInSegB { get; set; }
        public double MinValueInSegA { get; set; }
        public double MinValueInSegB { get; set; }
        public int MinValueIndexInSegA { get; set; }
        public int MinValueIndexInSegB { get; set; }
        public double OFDM11AXDataSubcarrierSpacing { get; set; }
        public int OFDM11AXHELtfMode { get; set; }
        public int OFDM11AXHELtfModeSel { get; set; }
        public int OFDMFFTLength { get; set; }
        public double OFDMGuardIntervalLength { get; set; }
        public int OFDMGuardIntervalSel { get; set; }
        public bool OFDMMirrorFreq { get; set; }
        public int OFDMStdOut { get; set; }
        public double OFDMSubcarrierSpacing { get; set; }
        public double OFDMSymTimeAdj { get; set; }
        public int OFDMSyncType { get; set; }
        public bool PassFail { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public BriroDor.MAC.IRFInputPowerRange RFInputPowerRange { get; set; }
        public enum RadioStandType
        {
            OFDM11GSpect,
            OFDM11ADSpect,
            Ofdm11AGP,
            Ofdm11J,
            Ofdm11ANOr11GN,
            Ofdm11ANOr11GNMIMO,
            VhtAC,
            AH11CM,
            OFDMAApreAC,
            VhtAApre11N,
            AD11AvhtAvApre,
            HeAX,
            EhtBE,
            AF11,
            EdmgAY,
            UhrBN,
        }
        public BriroDor.MAC.SpectralFlatnessWlan.RadioStandType RadioStd { get; set; }
        public static int[][] Segment1_subCarr { get; set; }
        public static int[][] Segment2_subCarr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectralFlatnessV { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool UsePreSelector { get; set; }
    }
}
