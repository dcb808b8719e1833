// Stand-in for the host platform's measurement engines and signal processing: RFAutoRangingRequest (BriroDor.MACServices).
namespace BriroDor.MACServices
{
    public class RFAutoRangingRequest
    {
        public Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings() { return default; }
        public double[] CenterFrequency { get; set; }
        public int NumAcquisitions { get; set; }
        public double[] PeakPower { get; set; }
        public Agilent.SAPhysics.RFAutoRanging.AutoRangingMode RFRangingMode { get; set; }
    }
}
