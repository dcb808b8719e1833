// Stand-in for the host platform's measurement engines and signal processing: ListPowerStep (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListPowerStep : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public int Actual_AcquisitionPoints { get; set; }
        public double Actual_AcquisitionTime { get; set; }
        public double Actual_SampleInterval { get; set; }
        public int AverageCount { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public Keysight.SA.Data.ListIqInfo[] HWAccListIqConfig { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public float[] IQ_Volts { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IQ_dBm_Avg { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxCurRfEnvPwr { get; set; }
        public double MeanAvgPwr { get; set; }
        public double MeanCurPwr { get; set; }
        public double MechAttenuation { get; set; }
        public double MinCurRfEnvPwr { get; set; }
        public double PeakToMeanRatio { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public double PreSelectorOffset { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
