// Stand-in for the host platform's data model: WiMaxOfdmaModAccMac (BriroDor.Data).
namespace BriroDor.Data
{
    public class WiMaxOfdmaModAccMac : global::BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler Aborted;
        public global::BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double IFBW { get; set; }
        public object TimeCorrections { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public double MechAttenuation { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object Preamp { get; set; }
        public double ExternalAtten { get; set; }
        public bool UsePreSelector { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public object PhysicsSourceLocationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public object PhysicsDataSourceSimulationType { get; set; }
        public object LOMode { get; set; }
        public int AcquisitionPoints { get; set; }
        public double SampleTime { get; set; }
        public enum WiMaxModAccMode { Mode_SpectrumAndEvm, Mode_RceAndPower }
        public int MaxAcqPoints { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public float[] MeasV { get; set; }
        public double NormFactor { get; set; }
        public float[] ErrVectV { get; set; }
        public void Dispose() { }
        public void Initialize(global::BriroDor.MAC.IQAcqHandler p0) { }
        public void Setup() { }
        public void StoreBebopParams(string p0) { }
        public void StoreBebopOutputs(string p0) { }
        public void StoreBebopInputsAscii(string p0) { }
    }
}
