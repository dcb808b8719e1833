// Stand-in for the host platform's data model: BtAcpInterface (BriroDor.Types).
namespace BriroDor.Types
{
    public class BtAcpInterface : global::BriroDor.MAC.Sequencer.MeasInterfaceBase
    {
        public double Span { get; set; }
        public int TotalChannel { get; set; }
        public object FftMeasMethod { get; set; }
        public object TraceAverageType { get; set; }
        public bool LimitTestState { get; set; }
        public double FarLimit { get; set; }
        public double NearLimit { get; set; }
    }
}
