// Stand-in for the host platform's measurement engines and signal processing: SemInterface (BriroDor.MAC.Sequencer).
using System.Linq;
namespace BriroDor.MAC.Sequencer
{
    public class SemInterface : MeasInterfaceBase
    {
        public BriroDor.MAC.Sem.FilterType SemChanFilterType { get; set; }
        public double SemChanIntegBw { get; set; }
        public double SemChanNoiseBwRatio { get; set; }
        public double SemChanPeakRef { get; set; }
        public double SemChanPsdRef { get; set; }
        public double SemChanPwrRef { get; set; }
        public bool SemChanPwrRefState { get; set; }
        public double SemChanResBw { get; set; }
        public double SemChanSpan { get; set; }
        public double SemChanSweepTime { get; set; }
        public double SemChanVideoBw { get; set; }
        public bool SemIsWlan { get; set; }
        public BriroDor.MAC.Sem.RefType SemMeasType { get; set; }
        public double[] SemOffsetMinMargin { get; set; }
        public double[] SemOffsetMinMarginFrequency { get; set; }
        public double[] SemOffsetMinMarginLevel { get; set; }
        // The engine's table of offsets, one entry an offset the measurement sets up.
        public BriroDor.MAC.Sem.OffsetParameters[] SemOffsetParametersTable { get; set; } = System.Linq.Enumerable.Range(0, 12).Select(i => new BriroDor.MAC.Sem.OffsetParameters()).ToArray();
        public BriroDor.MAC.Sem.LimitState SemWlanLimitState { get; set; }
        public BriroDor.Types.WLANRadioStandard SemWlanRadioStd { get; set; }
    }
}
