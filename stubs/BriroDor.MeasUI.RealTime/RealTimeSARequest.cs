// Stand-in for the host platform's services: RealTimeSARequest (BriroDor.MeasUI.RealTime). Its preview is
// that of the simulated digitizer: samples at 1.25 times the IF bandwidth, 1024-point FFTs (half overlapped
// when overlap is on) whose 821 bins cover the bandwidth, results at the update rate asked for.
namespace BriroDor.MeasUI.RealTime
{
    public class RealTimeSARequest
    {
        public global::Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings()
        {
            double ifbw = System.Convert.ToDouble(IFBW ?? 0.0), interval = ifbw > 0 ? 1 / (1.25 * ifbw) : 0;
            int overlap = FFTOverlapEnabled ? 512 : 0;
            return new global::Agilent.SAPhysics.SweptBuckets.CompleteEventArgs
            {
                ActualIFBW = ifbw, SampleInterval = interval, ActualFFTOverlapPoints = overlap, MinNumberOfFFTs = 1, ActualFrequencyBins = 821,
                MinSignalDurationForFullPOI = (2 * 1024 - overlap) * interval, ActualResultsUpdateRate = ResultsUpdateRate[0],
            };
        }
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
