// Stand-in for the host platform's measurement engines and signal processing: IQAcqConfigWithAtten (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class IQAcqConfigWithAtten : Keysight.SA.Data.AcqConfigBase
    {
        public int AcquisitionPoints { get; set; }
        public string DataSourceLocation { get; set; }
        public double AcquisitionTime { get; set; }
        public double CenterFrequency { get; set; }
        public int DiagHardbopOutputSelect { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableHardbop { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public object LOMode { get; set; }
        public double MechAttenuation { get; set; }
        public int RunNumber { get; set; }
        public double TriggerDelay { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
        public IQAcqConfigWithAtten() { }
    }
}
