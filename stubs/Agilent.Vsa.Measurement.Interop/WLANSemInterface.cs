// Stand-in for the host platform's VSA engine: WLANSemInterface (Agilent.Vsa.Measurement.Interop).
namespace Agilent.Vsa.Measurement.Interop
{
    public class WLANSemInterface : BriroDor.MAC.Sequencer.MeasInterfaceBase
    {
        public object SemChanFilterType { get; set; }
        public int SemChanIntegBw { get; set; }
        public double SemChanNoiseBwRatio { get; set; }
        public int SemChanPeakRef { get; set; }
        public int SemChanPsdRef { get; set; }
        public int SemChanPwrRef { get; set; }
        public bool SemChanPwrRefState { get; set; }
        public int SemChanResBw { get; set; }
        public int SemChanSpan { get; set; }
        public double SemChanSweepTime { get; set; }
        public int SemChanVideoBw { get; set; }
        public object SemMeasType { get; set; }
        public double[] SemOffsetMinMargin { get; set; }
        public double[] SemOffsetMinMarginFrequency { get; set; }
        public double[] SemOffsetMinMarginLevel { get; set; }
        public BriroDor.MAC.Sem.OffsetParameters[] SemOffsetParametersTable { get; set; } = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, 12), i => new BriroDor.MAC.Sem.OffsetParameters()));
        public bool WLANSEMLimitOn { get; set; }
    }
}
