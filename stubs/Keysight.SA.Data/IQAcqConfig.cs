// Stand-in for the host platform's data model: IQAcqConfig (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IQAcqConfig : AcqConfigBase
    {
        public double AcquisitionTime { get; set; }
        public string DataSourceLocation { get; set; }
        public int AcquisitionPoints { get; set; }
        public object AdcDither { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public double CenterFrequency { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public global::BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public object LOMode { get; set; }
        public int RunNumber { get; set; }
        public double TriggerDelay { get; set; }
        public int VideoDecimation { get; set; }
        public object VideoDecimationMode { get; set; }
    }
}
