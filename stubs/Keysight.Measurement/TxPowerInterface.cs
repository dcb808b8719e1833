// Stand-in for the host platform's services: TxPowerInterface (Keysight.Measurement).
namespace Keysight.Measurement
{
    public class TxPowerInterface : global::BriroDor.MAC.Sequencer.MeasInterfaceBase
    {
        public object DetectorMode { get; set; }
        public double IntegrationBW { get; set; }
        public object LimitOn { get; set; }
        public double NoiseBwRatio { get; set; }
        public object PSDLimit { get; set; }
        public object PwrLimit { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public double Span { get; set; }
        public double VideoBW { get; set; }
        public bool WLANTxpEnablePeakDensityPerMHz { get; set; }
    }
}
