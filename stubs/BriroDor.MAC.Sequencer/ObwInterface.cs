// Stand-in for the host platform's measurement engines and signal processing: ObwInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class ObwInterface : MeasInterfaceBase
    {
        public BriroDor.Types.Detector ObwDetectorMode { get; set; }
        public double ObwLimit { get; set; }
        public bool ObwLimitOn { get; set; }
        public double ObwNoiseBwRatio { get; set; }
        public double ObwOBWPercentagePwr { get; set; }
        public double ObwResolutionBW { get; set; }
        public string ObwResolutionBWType { get; set; }
        public double ObwSpan { get; set; }
        public double ObwVideoBW { get; set; }
        public double Xdb { get; set; }
    }
}
