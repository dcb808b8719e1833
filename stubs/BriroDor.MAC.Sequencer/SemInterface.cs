// Stand-in for the host platform's measurement engines and signal processing: SemInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class SemInterface : MeasInterfaceBase
    {
        public BriroDor.MAC.Sem.FilterType SemChanFilterType { get; set; }
        public object SemChanIntegBw { get; set; }
        public double SemChanNoiseBwRatio { get; set; }
        public object SemChanPeakRef { get; set; }
        public object SemChanPsdRef { get; set; }
        public object SemChanPwrRef { get; set; }
        public bool SemChanPwrRefState { get; set; }
        public object SemChanResBw { get; set; }
        public double SemChanSpan { get; set; }
        public double SemChanSweepTime { get; set; }
        public object SemChanVideoBw { get; set; }
        public bool SemIsWlan { get; set; }
        public BriroDor.MAC.Sem.RefType SemMeasType { get; set; }
        public double[] SemOffsetMinMargin { get; set; }
        public double[] SemOffsetMinMarginFrequency { get; set; }
        public double[] SemOffsetMinMarginLevel { get; set; }
        public BriroDor.MAC.Sem.OffsetParameters[] SemOffsetParametersTable { get; set; }
        public bool SemWlanLimitState { get; set; }
        public object SemWlanRadioStd { get; set; }
    }
}
