// Stand-in for the host platform's services: LteAdvAcquisitionNames (Agilent.MeasApplications.SA).
namespace Agilent.MeasApplications.SA
{
    public class LteAdvAcquisitionNames
    {
        public static object CarrierRefFreq { get; set; }
        public static object ChanFilterType { get; set; }
        public static object ChanLOMode { get; set; }
        public static object ChanResBW { get; set; }
        public static object ChanSpan { get; set; }
        public static object ChanSweepTimeLimit { get; set; }
        public static object ChanVideoBW { get; set; }
        public static object ChannelDetector { get; set; }
        public static object CompensatedGateDelay { get; set; }
        public static object GateControl { get; set; }
        public static object GateState { get; set; }
    }
}
