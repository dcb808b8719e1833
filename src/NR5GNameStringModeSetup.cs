/*
 * Holds the fixed key strings that name mode setup parameters. The class has no behaviour. Any
 * code that stores or looks up a parameter by one of these constants uses the string value, so
 * editing a value changes which entry is matched, while renaming a constant does not.
 */
#region -> Using Directives <-

using Keysight.Ccl.Api.UI;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// String name for mode setup parameters used in the meas setup xml file
    /// </summary>
    public static class NR5GNameStringModeSetup
    {
        /// <summary>
        /// The key is each constant's string value, not its identifier; most values repeat the
        /// identifier exactly, with the exceptions noted below.
        /// </summary>
        public const string CenterFrequencyAuto = "CenterFrequencyAuto";
        public const string CenterFreqOffset = "CenterFreqOffset";
        public const string NumComponentCarriers = "NumComponentCarriers";
        public const string NumComponentCarriersAtSetup = "NumComponentCarriersAtSetup";
        public const string SelectedComponentCarrier = "SelectedComponentCarrier";
        public const string ComponentCarrierFreqOffsetArray = "ComponentCarrierFreqOffsetArray";
        /// <summary>
        /// The identifier and value differ here: the key actually used is "MccMeasCcBWArray", so
        /// search for that text, not the constant name, when tracing stored settings.
        /// </summary>
        public const string ModeDemodBWArray = "MccMeasCcBWArray";
        public const string ModeDemodMirrorSpectrumArray = "ModeDemodMirrorSpectrumArray";
        public const string ModeDemodFixedEQModeArray = "ModeDemodFixedEQModeArray";
        public const string ModeDemodFixedEQRegArray = "ModeDemodFixedEQRegArray";
        public const string NR5GRFBW = "NR5GRFBW";
        public const string NR5GRFBWCenterFrequency = "NR5GRFBWCenterFrequency";
        /// <summary>
        /// This constant and the next drop the "Array" suffix in their values, so the keys are
        /// "ModeUlDlAlloc" and "ModeDwGPUpLenConfig".
        /// </summary>
        public const string ModeUlDlAllocArray = "ModeUlDlAlloc";
        public const string ModeDwGPUpLenConfigArray = "ModeDwGPUpLenConfig";
        public const string MeasureCarrier = "MeasureCarrier";
        public const string InterferencePwrPresent = "InterferencePwrPresent";
        public const string InterferenceFreqOffset = "InterferenceFreqOffset";
        public const string InterferenceSpan = "InterferenceSpan";
        public const string InterferenceOffsetSide = "InterferenceOffsetSide";
        public const string InterferenceRegion = "InterferenceRegion";
        public const string SubBlockBandWidth = "SubBlockBandWidth";
        public const string SubBlockCenterFreq = "SubBlockCenterFreq";
        public const string SubBlockGap = "SubBlockGap";
        public const string ImportComponentCarrier = "ImportComponentCarrier";
        public const string TddConfigRelativeToComponentCarrier = "TddConfigRelativeToComponentCarrier";
        public const string FrequencyValueFormatter = "FrequencyValueFormatter";
        /// <summary>
        /// These three values contain spaces and a hyphen, unlike the other keys, so they must be
        /// written exactly as shown rather than in the compact form of their identifiers.
        /// </summary>
        public const string MultiCarrActiveCCNumber = "Multi-Carrier Active CC Number";
        public const string CurrentComponentCarrier = "Current Component Carrier";
        public const string ActualRFCenterFrequency = "Actual RF Center Frequency";
        public const string PresetToUlDlConfig = "PresetToUlDlConfig";
        public const string PresetToDwGPUpLenConfig = "PresetToDwGPUpLenConfig";
        public const string ComponentCarrierConfigPreset = "ComponentCarrierConfigPreset";
        public const string MaxBsRfBw = "MaxBsRfBw";
        public const string ChanSpacingDelta = "ChanSpacingDelta";

        //Extended Tx Test Case 1 related
        public const string ETC1MaxCarriers = "ETC1MaxCarriers";
        public const string ETC1ChannelBw = "ETC1ChannelBw";
        public const string ETC1ChannelBwNarrow = "ETC1ChannelBwNarrow";

        //Extended Tx Test Case 2 related
        public const string ETC2MaxCarriers = "ETC2MaxCarriers";
        /// <summary>
        /// Unlike test case 1, which has two separate channel bandwidth keys, test case 2 keeps its
        /// bandwidths under a single array-named key.
        /// </summary>
        public const string ETC2CarrierBwArray = "ETC2CarrierBwArray";
        public const string ETC2CarrierSide = "ETC2CarrierSide";

        //Extended Tx Test Case 3 related
        public const string ETC3ChannelBw = "ETC3ChannelBw";
    }
}
