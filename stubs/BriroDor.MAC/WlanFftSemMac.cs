// Stand-in for the host platform's measurement engines and signal processing: WlanFftSemMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanFftSemMac
    {
        public event System.EventHandler FftSpectrumCompleted;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void Setup() { }
        public int AcquisitionNumber { get; set; }
        public object AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public object ArbitrarySampleRate { get; set; }
        public int AverageCounter { get; set; }
        public object AverageNumber { get; set; }
        public object AverageState { get; set; }
        public double CenterFreqSeg1 { get; set; }
        public double CenterFreqSeg2 { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public object ChannelFilterShape { get; set; }
        public double ChannelSpan { get; set; }
        public object DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public object DataSourceSimulationType { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public object ExternalAtten { get; set; }
        public double IFBW { get; set; }
        public object IFGain { get; set; }
        public object IFTypeAuto { get; set; }
        public object LOMode { get; set; }
        public object LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public object MechAttenuation { get; set; }
        public object MechanicalAttenuationBypass { get; set; }
        public bool ObwEnable { get; set; }
        public double ObwResult { get; set; }
        public double ObwSpan { get; set; }
        public double OccBwPctPwr { get; set; }
        public object PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public object PreAmpMode { get; set; }
        public object PreFilterEnable { get; set; }
        public object PreSelectorOffset { get; set; }
        public object RadioStandard { get; set; }
        public object SemSpectrumV { get; set; }
        public double TraceSpan { get; set; }
        public double TriggerDelay { get; set; }
        public bool TriggerDelayState { get; set; }
        public object UsePreSelector { get; set; }
        public System.Collections.Generic.Dictionary<string, object> Variables { get; set; }
    }
}
