// Stand-in for the host platform's measurement engines and signal processing: ListSweepPowerStep (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSweepPowerStep : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public double AmplitudeAdjustment { get; set; }
        public int AverageCount { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public object AverageType { get; set; }
        public double CenterFrequency { get; set; }
        public int DataAmount { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double GateHoldoff { get; set; }
        public BriroDor.Types.TriggerHoldoffType GateHoldoffType { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public BriroDor.Utils.ListInfo.ListSweepInfo[] HWAccListSweepConfig { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> LinerResultTrace { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxCurRfEnvPwr { get; set; }
        public int MaxSweepPoints { get; set; }
        public double MeanAvgPwr { get; set; }
        public double MeanCurPwr { get; set; }
        public double MechanicalAttenuation { get; set; }
        public double MinCurRfEnvPwr { get; set; }
        public double PeakToMeanRatio { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType ResolutionBWType { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ResultTrace { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public bool UsePreselector { get; set; }
        public bool ValidHwAccListSweep { get; set; }
        public double VideoBW { get; set; }
    }
}
