// Stand-in for the host platform's services: LteAdvAcquisitionNames (Agilent.MeasApplications.SA).
namespace Agilent.MeasApplications.SA
{
    public class LteAdvAcquisitionNames
    {
        public static string CarrierRefFreq => nameof(CarrierRefFreq);
        public static string ChanFilterType => nameof(ChanFilterType);
        public static string ChanLOMode => nameof(ChanLOMode);
        public static string ChanResBW => nameof(ChanResBW);
        public static string ChanSpan => nameof(ChanSpan);
        public static string ChanSweepTimeLimit => nameof(ChanSweepTimeLimit);
        public static string ChanVideoBW => nameof(ChanVideoBW);
        public static string ChannelDetector => nameof(ChannelDetector);
        public static string CompensatedGateDelay => nameof(CompensatedGateDelay);
        public static string GateControl => nameof(GateControl);
        public static string GateState => nameof(GateState);
    }
}
