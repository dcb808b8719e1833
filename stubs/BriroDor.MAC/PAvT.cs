// Stand-in for the host platform's measurement engines and signal processing: PAvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PAvT : BriroDor.MAC.MacEngineBase
    {
        public int AcquisitionPoints { get; set; }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public object AmplitudeArray { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object FilterShape { get; set; }
        public double FreqOffset { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public object IFType { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double InitAmplitude { get; set; }
        public double InitPhase { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public object PhaseArray { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        public BriroDor.MAC.RFInputPowerRange RFInputPowerRange { get; set; }
        public double SampleTime { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int StepCount { get; set; }
        public object TimeArray { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
