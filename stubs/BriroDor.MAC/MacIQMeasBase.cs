// Stand-in for the host platform's measurement engines and signal processing: MacIQMeasBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacIQMeasBase : MacEngineBase
    {
        public bool GetFastCaptureData(System.Collections.Hashtable captureRequestTable, Agilent.Common.MemoryManager.ArraySegmentEx<float> captureBuffer) { return default; }
        public int AcquisitionPoints { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public double ActualIFBw { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public double BBCenterFrequency { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public Keysight.SA.Data.ListIqInfo[] HWAccListIqConfig { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        public double SampleInterval { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double TriggerDelay { get; set; }
        public bool UsePreSelector { get; set; }
        public int VideoDecimation { get; set; }
    }
}
