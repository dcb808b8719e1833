// Stand-in for the host platform's measurement engines and signal processing: OffsetParameter (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class OffsetParameter
    {
        public BriroDor.Types.AcquisitionTech AcqTech { get; set; }
        public object AverageType { get; set; }
        public int CalcTraceLength { get; set; }
        public BriroDor.MAC.Sem.FailMask FailMask { get; set; }
        public bool IsInner { get; set; }
        public bool IsNeg { get; set; }
        public double LimitAbsStart { get; set; }
        public double LimitAbsStop { get; set; }
        public double LimitRelStart { get; set; }
        public double LimitRelStop { get; set; }
        public Agilent.Physics.LOMode LoMode { get; set; }
        public int MeasBW { get; set; }
        public double NoiseBWRatio { get; set; }
        public BriroDor.MAC.Sem.FilterType RbwFilterType { get; set; }
        public int RefCarrierIndex { get; set; }
        public double RelAtten { get; set; }
        public int ResBW { get; set; }
        public int ResultOffsetIndex { get; set; }
        public double StartFreq { get; set; }
        public double StartFreqMultiRbw { get; set; }
        public double StopFreq { get; set; }
        public double StopFreqMultiRbw { get; set; }
        public double SweepTime { get; set; }
        public bool SweepTimeState { get; set; }
        public double VideoBW { get; set; }
        public OffsetParameter() { }
    }
}
