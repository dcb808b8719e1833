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
        public double[] ModulationOffsetAbsLimitDelta { get; set; }
        public bool[] ModulationOffsetApplyLimitDelta { get; set; }
        public double[] ModulationOffsetFrequency { get; set; }
        public double[] ModulationOffsetRbw { get; set; }
        public double[] ModulationOffsetRelLimitDelta { get; set; }
        public bool[] ModulationOffsetState { get; set; }
        public double[] SwitchingOffsetAbsLimitDelta { get; set; }
        public bool[] SwitchingOffsetApplyLimitDelta { get; set; }
        public double[] SwitchingOffsetFrequency { get; set; }
        public double[] SwitchingOffsetRbw { get; set; }
        public double[] SwitchingOffsetRelLimitDelta { get; set; }
        public bool[] SwitchingOffsetState { get; set; }
    }
}
