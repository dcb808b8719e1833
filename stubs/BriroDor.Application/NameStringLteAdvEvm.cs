// Stand-in for the host platform's services: NameStringLteAdvEvm (BriroDor.Application).
namespace BriroDor.Application
{
    public class NameStringLteAdvEvm
    {
        public static object CCFrequencyOffsetArray { get; set; }
        public static object CarrierAllocated { get; set; }
        public static object CarrierRefFreq { get; set; }
        public static object InfoBw { get; set; }
        public static object LTEAdvAcquisitionMode { get; set; }
        public static object LTEAdvAggregatedBW { get; set; }
        public static object LTEDemodLTELinkType { get; set; }
        public static object NumberOfCarriersAtSetup { get; set; }
    }
}
