// Stand-in for the host platform's measurement engines and signal processing: ModeSetupParamStrings (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    // The keys of the multi-carrier modes' set-up settings in the application's data dictionary.
    public class ModeSetupParamStrings
    {
        public static string AllocationBreakPoint { get; set; } = "AllocationBreakPoint";
        public static string CarrierAllocation { get; set; } = "CarrierAllocation";
        public static string CarrierFreqOffset { get; set; } = "CarrierFreqOffset";
        public static string CarrierRadioFormat { get; set; } = "CarrierRadioFormat";
        public static string CarrierRefFreq { get; set; } = "CarrierRefFreq";
        public static string InterferenceFreqOffset { get; set; } = "InterferenceFreqOffset";
        public static string InterferenceOffsetSide { get; set; } = "InterferenceOffsetSide";
        public static string InterferencePwrPresent { get; set; } = "InterferencePwrPresent";
        public static string InterferenceRegion { get; set; } = "InterferenceRegion";
        public static string InterferenceSpan { get; set; } = "InterferenceSpan";
        public static string MeasureCarrier { get; set; } = "MeasureCarrier";
        public static string NumOfCarriers { get; set; } = "NumOfCarriers";
    }
}
