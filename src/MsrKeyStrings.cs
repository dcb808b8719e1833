/*
 * Collects the multi-standard radio setting names as const strings in one static class. It covers
 * carrier count and selection, per-format channel spacing and carrier-preset values, parameter-set
 * selectors, interference regions, operating-band limit-preset keys and display flags. The
 * per-format groups list the same seven formats, LteFdd, Wcdma, Gsm, Cdma2k, Evdo, LteTdd and
 * Tdscdma, and their field names differ only by that suffix, while the CarrConf names carry no
 * format. Seven static readonly arrays give three parameter-set names per format. Nothing holds
 * state.
 */
namespace BriroDor.Measurements
{
    public static class MsrKeyStrings
    {
        /// <summary>
        /// The carrier keys hold their field name as text. The @ prefix changes nothing in these
        /// values, since none contains a backslash or an escape.
        /// </summary>
        public const string NumOfCarriers = @"NumOfCarriers";
        public const string CenterFrequencyAuto = "CenterFrequencyAuto";
        public const string CenterFreqOffset = "CenterFreqOffset";
        public const string SelectCarrier = @"SelectCarrier";
        public const string MeasureCarrier = @"MeasureCarrier";
        public const string CarrierFreqOffset = @"CarrierFreqOffset";
        public const string CarrierAllocation = @"CarrierAllocation";
        public const string AllocationBreakPoint = @"AllocationBreakPoint";
        public const string InterferenceRegion = @"InterferenceRegion";
        public const string CarrierConfigPreset = @"CarrierConfigPreset";

        // Carrier Preset Values
        public const string MaxBsRfBw = @"MaxBsRfBw";

        /// <summary>
        /// Channel-spacing deltas exist for all seven formats, while a raster key exists only for
        /// Wcdma.
        /// </summary>
        public const string ChanSpacingDeltaLteFdd = @"ChanSpacingDeltaLteFdd";
        public const string ChanSpacingDeltaLteTdd = @"ChanSpacingDeltaLteTdd";
        public const string ChanSpacingDeltaWcdma = @"ChanSpacingDeltaWcdma";
        public const string ChanSpacingDeltaTdscdma = @"ChanSpacingDeltaTdscdma";
        public const string ChanSpacingDeltaGsm = @"ChanSpacingDeltaGsm";
        public const string ChanSpacingDeltaCdma2k = @"ChanSpacingDeltaCdma2k";
        public const string ChanSpacingDeltaEvdo = @"ChanSpacingDeltaEvdo";

        public const string ChanRasterWcdma = @"ChanRasterWcdma";

        // The demodulation LTE bandwidth as an LTE parameter-set dictionary holds it.
        public const string DemodLteBw = @"DemodLTEBW";

        /// <summary>
        /// Maximum-carrier preset names cover all seven formats.
        /// </summary>
        public const string CarrConfPresetMaxCarriersLteFdd = @"CarrConfPresetMaxCarriersLteFdd";
        public const string CarrConfPresetMaxCarriersWcdma = @"CarrConfPresetMaxCarriersWcdma";
        public const string CarrConfPresetMaxCarriersGsm = @"CarrConfPresetMaxCarriersGsm";
        public const string CarrConfPresetMaxCarriersCdma2k = @"CarrConfPresetMaxCarriersCdma2k";
        public const string CarrConfPresetMaxCarriersEvdo = @"CarrConfPresetMaxCarriersEvdo";
        public const string CarrConfPresetMaxCarriersLteTdd = @"CarrConfPresetMaxCarriersLteTdd";
        public const string CarrConfPresetMaxCarriersTdscdma = @"CarrConfPresetMaxCarriersTdscdma";

        /// <summary>
        /// Bandwidth and location presets exist only for LteFdd and LteTdd, and LteTdd has Bw and
        /// BwNarrow but no Location key. Wcdma and GsmEdge get their own row and location keys
        /// further down.
        /// </summary>
        public const string CarrConfPresetLteFddBw = @"CarrConfPresetLteFddBw";
        public const string CarrConfPresetLteFddBwNarrow = @"CarrConfPresetLteFddBwNarrow";
        public const string CarrConfPresetLteFddLocation = @"CarrConfPresetLteFddLocation";
        public const string CarrConfPresetLteTddBw = @"CarrConfPresetLteTddBw";
        public const string CarrConfPresetLteTddBwNarrow = @"CarrConfPresetLteTddBwNarrow";

        public const string NTC4Carriers = @"NTC4Carriers";
        /// <summary>
        /// Each Apply key names one target: measurement offset limits, the Spur range table, and
        /// the Acp and Sem offset limits.
        /// </summary>
        public const string ApplyToMeasOffsetLimits = @"ApplyToMeasOffsetLimits";
        public const string ApplyCarrConfToRangeTableForSpur = @"ApplyCarrConfToRangeTableForSpur";
        /// <summary>
        /// The text capitalises For, although the field name has lowercase "for": the value is
        /// "ApplyCarrConfToOffsLimitForAcp".
        /// </summary>
        public const string ApplyCarrConfToOffsLimitforAcp = @"ApplyCarrConfToOffsLimitForAcp";
        public const string ApplyCarrConfToOffsLimitForSem = @"ApplyCarrConfToOffsLimitForSem";

        /// <summary>
        /// These are the format-neutral forms of the per-format preset names above, without a
        /// format suffix.
        /// </summary>
        public const string CarrConfSpacingDelta = @"CarrConfSpacingDelta";
        public const string CarrConfPresetMaxCarriers = @"CarrConfPresetMaxCarriers";
        public const string CarrConfPresetBandwidth = @"CarrConfPresetBandwidth";
        public const string CarrConfPresetBandwidthNarrow = @"CarrConfPresetBandwidthNarrow";
        public const string CarrConfPresetLocation = @"CarrConfPresetLocation";

        public const string ConfigPresetCascadingList = @"ConfigPresetCascadingList";

        /// <summary>
        /// The LteFdd and LteTdd selector texts put the format before ParamSet
        /// ("SelectLteFddParamSet"), while the other five put it after ("SelectParamSetWcdma").
        /// </summary>
        public const string SelectParamSetLteFdd = @"SelectLteFddParamSet";
        public const string SelectParamSetWcdma = @"SelectParamSetWcdma";
        public const string SelectParamSetGsm = @"SelectParamSetGsm";
        public const string SelectParamSetCdma2k = @"SelectParamSetCdma2k";
        public const string SelectParamSetEvdo = @"SelectParamSetEvdo";
        public const string SelectParamSetLteTdd = @"SelectLteTddParamSet";
        public const string SelectParamSetTdscdma = @"SelectParamSetTdscdma";
        public const string ParamSetName = @"ParamSetName";
        /// <summary>
        /// Each Wcdma and GsmEdge key's text is its field name without the Key suffix, e.g.
        /// "BandwidthRowWcdma".
        /// </summary>
        public const string BandwidthRowWcdmaKey = @"BandwidthRowWcdma";
        public const string BandwidthRowGsmEdgeKey = @"BandwidthRowGsmEdge";
        public const string BandwidthNarrowRowWcdmaKey = @"BandwidthNarrowRowWcdma";
        public const string BandwidthNarrowRowGsmEdgeKey = @"BandwidthNarrowRowGsmEdge";
        public const string LocationWcdmaKey = "LocationWcdma";
        public const string LocationGsmEdgeKey = "LocationGsmEdge";

        /// <summary>
        /// The text is "CarrierRadioFormatAndSet", without the P that the field name has.
        /// </summary>
        public const string CarrierRadioFormatAndPSet = @"CarrierRadioFormatAndSet";
        public const string CarrierRadioFormat = @"CarrierRadioFormat";

        /// <summary>
        /// Each format array holds three names numbered from 1, so index i gives suffix i+1:
        /// LteFddParamSet[0] is "LteFddParamSet1" and [2] is "LteFddParamSet3". Indices outside 0
        /// to 2 throw IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] LteFddParamSet = new string[] { "LteFddParamSet1", "LteFddParamSet2", "LteFddParamSet3" };
        public const string LteFddFormatParamSet = @"LteFddFormatParamSet";

        public static readonly string[] GsmParamSet = new string[] { "GsmParamSet1", "GsmParamSet2", "GsmParamSet3" };
        /// <summary>
        /// Each FormatParamSet const pairs with its format's array by name, not position:
        /// WcdmaFormatParamSet follows the Gsm array, and GsmFormatParamSet follows the Wcdma
        /// array.
        /// </summary>
        public const string WcdmaFormatParamSet = @"WcdmaFormatParamSet";

        public static readonly string[] WcdmaParamSet = new string[] { "WcdmaParamSet1", "WcdmaParamSet2", "WcdmaParamSet3" };
        public const string GsmFormatParamSet = @"GsmFormatParamSet";

        public static readonly string[] Cdma2kParamSet = new string[] { "Cdma2kParamSet1", "Cdma2kParamSet2", "Cdma2kParamSet3" };
        public const string Cdma2kFormatParamSet = @"Cdma2kFormatParamSet";

        public static readonly string[] EvdoParamSet = new string[] { "EvdoParamSet1", "EvdoParamSet2", "EvdoParamSet3" };
        public const string EvdoFormatParamSet = @"EvdoFormatParamSet";

        public static readonly string[] LteTddParamSet = new string[] { "LteTddParamSet1", "LteTddParamSet2", "LteTddParamSet3" };
        public const string LteTddFormatParamSet = @"LteTddFormatParamSet";

        public static readonly string[] TdscdmaParamSet = new string[] { "TdscdmaParamSet1", "TdscdmaParamSet2", "TdscdmaParamSet3" };
        public const string TdscdmaFormatParamSet = @"TdscdmaFormatParamSet";

        // Adjacent Channel Setup
        public const string AssumedAdjChan = @"AssumedAdjChan";

        // Interference TiggerState
        public const string InterferencePwrPresent = "InterferencePwrPresent";

        // MsrSEM Region keys
        public const string InterferenceFreqOffset = @"InterferenceFreqOffset";
        public const string InterferenceSpan = @"InterferenceSpan";
        public const string InterferenceOffsetSide = @"InterferenceOffsetSide";

        // LimitPreset keys
        public const string OperatingBand = "OperatingBand";
        /// <summary>
        /// OBStartFreq, OBStopFreq and BandCategory each have a companion key with an Auto suffix.
        /// </summary>
        public const string OBStartFreq = "OBStartFreq";
        public const string OBStartFreqAuto = "OBStartFreqAuto";
        public const string OBStopFreq = "OBStopFreq";
        public const string OBStopFreqAuto = "OBStopFreqAuto";
        public const string BandCategory = "BandCategory";
        public const string BandCategoryAuto = "BandCategoryAuto";

        // Power Reference
        public const string PowerReferenceType = "PowerReferenceType";

        // Multiple Carrier
        public const string CarrierIndex = "CarrierIndex";

        // Common Display
        public const string FrequencyValueFormatter = "FrequencyValueFormatter";

        public const string ParameterViewVisible = "ParameterViewVisible";

        /// <summary>
        /// The text capitalises the O in "SelectedFOrmatAndPset", unlike the field name, and any
        /// exact-case comparison sees that spelling.
        /// </summary>
        public const string SelectedFormatAndPset = "SelectedFOrmatAndPset";

        /// <summary>
        /// These three texts equal those of the same-named fields in LteAdvNameStrings, but
        /// CarrierFreqType does not: it holds "MsrCarrierFreqType".
        /// </summary>
        public const string ACPMeasurementNoiseBW = "ACP Measurement Noise BW";
        public const string SEMIntegrationBW = "SEM Integration BW";
        public const string CHPIntegrationBW = "CHP Integration BW";
        public const string CarrierFreqType = "MsrCarrierFreqType";

        public const string MsrEntireCarrierInfo = "MsrEntireCarrierInfo";
        /// <summary>
        /// The RF bandwidth centre-frequency key has a separate Query form alongside it.
        /// </summary>
        public const string MsrRFBW = "MsrRFBW";
        public const string MsrRFBWCenterFrequency = "MsrRFBWCenterFrequency";
        public const string MsrRFBWCenterFrequencyQuery = "MsrRFBWCenterFrequencyQuery";
        public const string MsrChpCenterFrequency = "MsrChpCenterFrequency";
        public const string MsrChpCompletePowerResultPerFormat = "MsrChpCompletePowerResultPerFormat";

        public const string LimitPresetState = "LimitPresetState";

        /// <summary>
        /// Sub-block keys cover bandwidth, centre frequency and gap. RadioStandardIdentifierString
        /// follows, and its text equals its name.
        /// </summary>
        public const string SubBlockBandWidth = "SubBlockBandWidth";
        public const string SubBlockCenterFreq = "SubBlockCenterFreq";
        public const string SubBlockGap = "SubBlockGap";
        public const string RadioStandardIdentifierString = "RadioStandardIdentifierString";

    }
}
