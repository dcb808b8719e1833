// Stand-in for the host platform's services: NameStringLteAdvEvm (BriroDor.Application), the keys of the
// LTE-Advanced modulation analysis's settings, as the rest of its code spells them.
namespace BriroDor.Application
{
    public class NameStringLteAdvEvm
    {
        public static string CCFrequencyOffsetArray => "ComponentCarrierFreqOffsetArray";
        public static string CarrierAllocated => "DemodLTECarrierAllocated";
        public static string CarrierRefFreq => "CarrierRefFreq";
        public static string InfoBw => "InfoBw";
        public static string LTEAdvAcquisitionMode => "LteAdvAcquisitionMode";
        public static string LTEAdvAggregatedBW => "LteAdvEvmAggregatedBW";
        public static string LTEDemodLTELinkType => "DemodLTELinkType";
        public static string NumberOfCarriersAtSetup => "NumComponentCarriersAtSetup";
    }
}
