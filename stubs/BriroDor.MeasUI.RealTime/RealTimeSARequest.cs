// Stand-in for the host platform's services: RealTimeSARequest (BriroDor.MeasUI.RealTime).
namespace BriroDor.MeasUI.RealTime
{
    public class RealTimeSARequest
    {
        public global::Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings() => default;
        public global::Agilent.SAPhysics.RealTimeSA.ActiveResults ActiveResults { get; set; }
        public object CenterFrequency { get; set; }
        public object ExtendIfFlatness { get; set; }
        public bool FFTOverlapEnabled { get; set; }
        public object FFTWindow { get; set; }
        public object FFTWindowLength { get; set; }
        public object IFBW { get; set; }
        public object IFType { get; set; }
        public double[] ResultsUpdateRate { get; set; } = new double[3];
        public object TriggerSource { get; set; }
    }
}
