// Stand-in for the host platform's measurement engines and signal processing: WlanFftSemMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanFftSemMac : MacEngineBase
    {
        public event System.EventHandler FftSpectrumCompleted;
        public void Dispose() { }
        public int AcquisitionNumber { get; set; }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCounter { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public double CenterFreqSeg1 { get; set; }
        public double CenterFreqSeg2 { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double ChannelSpan { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public bool ObwEnable { get; set; }
        public double ObwResult { get; set; }
        public double ObwSpan { get; set; }
        public double OccBwPctPwr { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public object PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public BriroDor.Types.WLANRadioStandard RadioStandard { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SemSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double TraceSpan { get; set; }
        public double TriggerDelay { get; set; }
        public bool TriggerDelayState { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
