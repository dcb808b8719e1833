// Stand-in for the host platform's services: NameStringLteAdvEvm (BriroDor.Application).
namespace BriroDor.Application
{
    public class NameStringLteAdvEvm
    {
        public static string CCFrequencyOffsetArray => nameof(CCFrequencyOffsetArray);
        public static string CarrierAllocated => nameof(CarrierAllocated);
        public static string CarrierRefFreq => nameof(CarrierRefFreq);
        public static string InfoBw => nameof(InfoBw);
        public static string LTEAdvAcquisitionMode => nameof(LTEAdvAcquisitionMode);
        public static string LTEAdvAggregatedBW => nameof(LTEAdvAggregatedBW);
        public static string LTEDemodLTELinkType => nameof(LTEDemodLTELinkType);
        public static string NumberOfCarriersAtSetup => nameof(NumberOfCarriersAtSetup);
    }
}
