// Stand-in for the host platform's services: SpectrumInterface (Keysight.Dac).
namespace Keysight.Dac
{
    public class SpectrumInterface : global::BriroDor.MAC.Sequencer.MeasInterfaceBase
    {
        public object DetectorMode { get; set; }
        public double NoiseBwRatio { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public double Span { get; set; }
        public double VideoBW { get; set; }
    }
}
