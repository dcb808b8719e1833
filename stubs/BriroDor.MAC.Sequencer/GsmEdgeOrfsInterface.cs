// Stand-in for the host platform's measurement engines and signal processing: GsmEdgeOrfsInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class GsmEdgeOrfsInterface : MeasInterfaceBase
    {
        public double BurstThresholdInDB { get; set; }
        public bool FastAverage { get; set; }
        public bool GsmOrfsFastAlgorithm { get; set; }
        public BriroDor.MAC.Orfs.ModAverage GsmOrfsModAvgAmgBursts { get; set; }
        public bool GsmOrfsSwRMSAvg { get; set; }
        public BriroDor.MAC.Orfs.MeasType MeasTypeSelection { get; set; }
        public BriroDor.MAC.Orfs.ModAverage ModAverageMethod { get; set; }
        public object ModulationOffsetAbsLimitDelta { get; set; }
        public object ModulationOffsetApplyLimitDelta { get; set; }
        public double ModulationOffsetFrequency { get; set; }
        public object ModulationOffsetRbw { get; set; }
        public object ModulationOffsetRelLimitDelta { get; set; }
        public bool ModulationOffsetState { get; set; }
        public object SwitchingOffsetAbsLimitDelta { get; set; }
        public object SwitchingOffsetApplyLimitDelta { get; set; }
        public double SwitchingOffsetFrequency { get; set; }
        public object SwitchingOffsetRbw { get; set; }
        public object SwitchingOffsetRelLimitDelta { get; set; }
        public bool SwitchingOffsetState { get; set; }
    }
}
