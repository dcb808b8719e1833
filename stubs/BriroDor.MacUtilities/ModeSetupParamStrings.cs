// Stand-in for the host platform's measurement engines and signal processing: ModeSetupParamStrings (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class ModeSetupParamStrings
    {
        public static string AllocationBreakPoint { get; set; }
        public static string CarrierAllocation { get; set; }
        public static string CarrierFreqOffset { get; set; }
        public static string CarrierRadioFormat { get; set; }
        public static string CarrierRefFreq { get; set; }
        public static string InterferenceFreqOffset { get; set; }
        public static string InterferenceOffsetSide { get; set; }
        public static string InterferencePwrPresent { get; set; }
        public static string InterferenceRegion { get; set; }
        public static string InterferenceSpan { get; set; }
        public static string MeasureCarrier { get; set; }
        public static string NumOfCarriers { get; set; }
    }
}
