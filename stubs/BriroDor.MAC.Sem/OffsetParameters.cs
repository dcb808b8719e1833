// Stand-in for the host platform's measurement engines and signal processing: OffsetParameters (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class OffsetParameters
    {
        public int CalcTraceLength { get; set; }
        public BriroDor.MAC.Sem.FailMask FailMask { get; set; }
        public double LimitAbsStart { get; set; }
        public double LimitAbsStop { get; set; }
        public double LimitRelStart { get; set; }
        public double LimitRelStop { get; set; }
        public int MeasBw { get; set; }
        public double NegFreqDelta { get; set; }
        public double NoiseBwRatio { get; set; }
        public BriroDor.MAC.Sem.OffsetSide OffsetSide { get; set; }
        public BriroDor.MAC.Sem.FilterType RbwFilterType { get; set; }
        public int RelAtten { get; set; }
        public double ResBw { get; set; }
        public double Span { get; set; }
        public double SpanForMultiRbw { get; set; }
        public double StartFreq { get; set; }
        public double StartFreqMultiRbw { get; set; }
        public bool State { get; set; }
        public double StopFreq { get; set; }
        public double StopFreqMultiRbw { get; set; }
        public double SweepTime { get; set; }
        public bool SweepTimeState { get; set; }
        public double VideoBw { get; set; }
    }
}
