/*
 * Gathers, as named string constants, the keys for this measurement's results, trace and carrier
 * settings, offset and inner-offset settings, general settings, flags and view selection, so each
 * key's text is written once and referred to by field. The comment headings group the keys, and
 * most offset and carrier settings come as a ListArray key plus BS and MS variants. Most values
 * begin with "Acp", but several do not. A field name and its value do not always match letter for
 * letter, so search by the value when tracing where a key is stored.
 */
namespace BriroDor.Measurements.Acpr
{
/// <summary>
/// Holds only static members and no instance state; every key is reached through the type name, for
/// example AcprNameStrings.LimitTest.
/// </summary>
public class AcprNameStrings
{
    // Results For Acp
    public static readonly string SelectedTrace      = "AcpSelectedTrace";
    /// <summary>
    /// Most keys are const, whose text is copied at compile time into each assembly that uses it,
    /// so a changed value reaches other assemblies only after they are rebuilt. The three static
    /// readonly keys here (SelectedTrace, TraceUpdateArray and TraceVisibleArray) are read at run
    /// time instead, but cannot serve as switch case labels, attribute arguments or default
    /// parameter values.
    /// </summary>
    public const string CarrierResult                = "AcpCarrierResult";
    public const string LimitTest                    = "AcpLimitTest";
    public const string LimitTestResult              = "AcpLimitTestResult";
    public const string EnforceAutoAtten             = "AcpEnforceAutoAtten";
    public const string AutoScaling                  = "AcpAutoScaling";
    /// <summary>
    /// Its value has no "Acp" prefix, unlike the other keys in this section, so the stored text is
    /// exactly XAutoScaling.
    /// </summary>
    public const string XAutoScaling                 = "XAutoScaling";
    public const string BarGraph                     = "AcpBarGraph";
    public const string StoredBarGraphState          = "AcpStoredBarGraphState";
    /// <summary>
    /// Static readonly like SelectedTrace and TraceVisibleArray, so code that uses it picks up this
    /// value at run time rather than at compile time.
    /// </summary>
    public static readonly string TraceUpdateArray   = "AcpTraceUpdateArray";
    public const string TraceTypeArray               = "AcpTraceTypeArray";
    public static readonly string TraceVisibleArray  = "AcpTraceVisibleArray";
    public const string MarkerDataHandler            = "AcpMarkerDataHandler";
    /// <summary>
    /// The field abbreviates ResolutionBandwidth to ResBw while the value spells it out. The same
    /// shortening (Freq, Integ, Pwr, CarRelLim, Meas) runs through the class, so a field name is
    /// not the stored text.
    /// </summary>
    public const string ResBwHW                      = "AcpResolutionBandwidthHW";
    public const string FilterBw                     = "AcpFilterBandwidth";

    // Trace Settings
    public const string NumberOfCarriers             = "AcpNumberOfCarriers";
    /// <summary>
    /// The four reference-carrier keys share the "AcpReferenceCarrier" stem. The frequency one
    /// comes in UI, plain and State forms, a split that recurs below for resolution bandwidth (UI
    /// and HW) and method (plain and _UI).
    /// </summary>
    public const string RefCarrierArray              = "AcpReferenceCarrierArray";
    public const string RefCarrierModeArray          = "AcpReferenceCarrierModeArray";
    public const string RefCarrierFreqUiArray        = "AcpReferenceCarrierFrequencyUiArray";
    public const string RefCarrierFreqArray          = "AcpReferenceCarrierFrequencyArray";
    public const string RefCarrierFreqStateArray     = "AcpReferenceCarrierFrequencyStateArray";
    /// <summary>
    /// Unlike PowRefArray and PowRefModeArray just below, this value carries no "Acp" prefix.
    /// </summary>
    public const string PowerReferenceType           = "PowerReferenceType";
    public const string PowRefArray                  = "AcpPowerReferenceArray";
    public const string PowRefModeArray              = "AcpPowerReferenceModeArray";
    public const string PsdRefArray                  = "AcpPsdReferenceArray";
    public const string SelectedCarrier              = "AcpSelectedCarrier";
    /// <summary>
    /// From here on, many settings come as a triple: a ListArray key plus BS and MS variants, such
    /// as CarrierCouplingListArray with CarrierCouplingArrayBS and CarrierCouplingArrayMS. Nothing
    /// in this class links the three; they are related only by naming.
    /// </summary>
    public const string CarrierCouplingListArray     = "AcpCarrierCouplingListArray";
    public const string CarrierCouplingArrayBS       = "AcpCarrierCouplingArrayBS";
    public const string CarrierCouplingArrayMS       = "AcpCarrierCouplingArrayMS";
    public const string CarrierPwrPresentListArray   = "AcpCarrierPowerPresentListArray";
    public const string CarrierPwrPresentArrayBS     = "AcpCarrierPowerPresentArrayBS";
    public const string CarrierPwrPresentArrayMS     = "AcpCarrierPowerPresentArrayMS";
    /// <summary>
    /// Spacing and measurement-noise-bandwidth keys have BS and MS variants but no ListArray key.
    /// Suffixes are spelled _BS in some keys and BS in others, in field names and values alike, so
    /// match the exact text.
    /// </summary>
    public const string CarrierSpacingArray_BS       = "AcpCarrierSpacingArray_BS";
    public const string CarrierSpacingArray_MS       = "AcpCarrierSpacingArray_MS";
    public const string CarrierMeasNoiseBwArray_BS   = "AcpCarrierMeasurementNoiseBandwidthArray_BS";
    public const string CarrierMeasNoiseBwArray_MS   = "AcpCarrierMeasurementNoiseBandwidthArray_MS";
    public const string CarrierMethodListArray       = "AcpCarrierMethodListArray";
    public const string CarrierMethodArray_BS        = "AcpCarrierMethodArray_BS";
    public const string CarrierMethodArray_MS        = "AcpCarrierMethodArray_MS";
    public const string CarrierFilterAlphaListArray  = "AcpCarrierFilterAlphaListArray";
    public const string CarrierFilterAlphaArray_BS   = "AcpCarrierFilterAlphaArray_BS";
    public const string CarrierFilterAlphaArray_MS   = "AcpCarrierFilterAlphaArray_MS";

    // Carrier Freq Offset Settings
    public const string CarrierFreqOffsetArrayBS     = "CarrierFreqOffsetArrayBS";
    /// <summary>
    /// Both carrier frequency offset values lack the "Acp" prefix that the rest of this section
    /// uses.
    /// </summary>
    public const string CarrierFreqOffsetArrayMS     = "CarrierFreqOffsetArrayMS";
    public const string SelectedOffset               = "AcpSelectedOffset";
    public const string OffsetFreqArray_BS           = "AcpOffsetFrequencyArray_BS";
    public const string OffsetFreqArray_MS           = "AcpOffsetFrequencyArray_MS";
    public const string OffsetFreqStateListArray     = "AcpOffsetFrequencyStateListArray";
    public const string OffsetFreqStateArrayBS       = "AcpOffsetFrequencyStateArrayBS";
    public const string OffsetFreqStateArrayMS       = "AcpOffsetFrequencyStateArrayMS";
    public const string OffsetIntegBwArray_BS        = "AcpOffsetIntegrationBandwidthArray_BS";
    public const string OffsetIntegBwArray_MS        = "AcpOffsetIntegrationBandwidthArray_MS";
    /// <summary>
    /// Resolution bandwidth per offset uses four per-side keys, UI and HW for each of BS and MS,
    /// plus the mode triple that follows them.
    /// </summary>
    public const string OffsetResBwArrayUI_BS        = "AcpOffsetResolutionBandwidthArrayUI_BS";
    public const string OffsetResBwArrayUI_MS        = "AcpOffsetResolutionBandwidthArrayUI_MS";
    public const string OffsetResBwArrayHW_BS        = "AcpOffsetResolutionBandwidthArrayHW_BS";
    public const string OffsetResBwArrayHW_MS        = "AcpOffsetResolutionBandwidthArrayHW_MS";
    public const string OffsetResBwModeListArray     = "AcpOffsetResolutionBandwidthModeListArray";
    public const string OffsetResBwModeArrayBS       = "AcpOffsetResolutionBandwidthModeArrayBS";
    public const string OffsetResBwModeArrayMS       = "AcpOffsetResolutionBandwidthModeArrayMS";
    public const string OffsetVideoBwArray_BS        = "AcpOffsetVideoBandwidthArray_BS";
    public const string OffsetVideoBwArray_MS        = "AcpOffsetVideoBandwidthArray_MS";
    public const string OffsetVideoBwStateListArray  = "AcpOffsetVideoBandwidthStateListArray";
    public const string OffsetVideoBwStateArrayBS    = "AcpOffsetVideoBandwidthStateArrayBS";
    public const string OffsetVideoBwStateArrayMS    = "AcpOffsetVideoBandwidthStateArrayMS";
    public const string OffsetFilterTypeListArray    = "AcpOffsetFilterTypeListArray";
    public const string OffsetFilterTypeArrayBS      = "AcpOffsetFilterTypeArrayBS";
    public const string OffsetFilterTypeArrayMS      = "AcpOffsetFilterTypeArrayMS";
    public const string OffsetFilterBwListArray      = "AcpOffsetFilterBandwidthListArray";
    public const string OffsetFilterBwArrayBS        = "AcpOffsetFilterBandwidthArrayBS";
    public const string OffsetFilterBwArrayMS        = "AcpOffsetFilterBandwidthArrayMS";
    /// <summary>
    /// The absolute, carrier-relative, Psd-relative, positive and negative limit keys each have
    /// only a BS and an MS key. The fail-condition setting among them has a full triple with a
    /// ListArray key.
    /// </summary>
    public const string OffsetAbsLimitArrayBS        = "AcpOffsetAbsoluteLimitArrayBS";
    public const string OffsetAbsLimitArrayMS        = "AcpOffsetAbsoluteLimitArrayMS";
    public const string OffsetFailConditionListArray = "AcpOffsetFailConditionListArray";
    public const string OffsetFailConditionArrayBS   = "AcpOffsetFailConditionArrayBS";
    public const string OffsetFailConditionArrayMS   = "AcpOffsetFailConditionArrayMS";
    public const string OffsetCarRelLimArrayBS       = "AcpOffsetCarrierRelativeLimitArrayBS";
    public const string OffsetCarRelLimArrayMS       = "AcpOffsetCarrierRelativeLimitArrayMS";
    public const string OffsetPsdRelLimArrayBS       = "AcpOffsetPsdRelativeLimitArrayBS";
    public const string OffsetPsdRelLimArrayMS       = "AcpOffsetPsdRelativeLimitArrayMS";
    public const string PositiveOffsetLimitArrayBS   = "AcpPositiveOffsetLimitArrayBS";
    public const string PositiveOffsetLimitArrayMS   = "AcpPositiveOffsetLimitArrayMS";
    public const string NegativeOffsetLimitArrayBS   = "AcpNegativeOffsetLimitArrayBS";
    public const string NegativeOffsetLimitArrayMS   = "AcpNegativeOffsetLimitArrayMS";
    /// <summary>
    /// A single key with no BS or MS split, unlike the per-side method keys after it.
    /// </summary>
    public const string MeasMethod                   = "AcpMeasurementMethod";
    public const string OffsetMethodListArray        = "AcpOffsetMethodListArray";
    public const string OffsetMethodArrayBS          = "AcpOffsetMethodArrayBS";
    /// <summary>
    /// The method setting adds _UI variants beside the plain BS and MS keys, so one setting spans
    /// five keys including its ListArray.
    /// </summary>
    public const string OffsetMethodArrayBS_UI       = "AcpOffsetMethodArrayBS_UI";
    public const string OffsetMethodArrayMS          = "AcpOffsetMethodArrayMS";
    public const string OffsetMethodArrayMS_UI       = "AcpOffsetMethodArrayMS_UI";
    public const string OffsetFilterAlphaListArray   = "AcpOffsetFilterAlphaListArray";
    /// <summary>
    /// The field names end in _BS and _MS, but the values end in BS and MS without the underscore.
    /// </summary>
    public const string OffsetFilterAlphaArray_BS    = "AcpOffsetFilterAlphaArrayBS";
    public const string OffsetFilterAlphaArray_MS    = "AcpOffsetFilterAlphaArrayMS";
    public const string OffsetSideListArray          = "AcpOffsetSideListArray";
    public const string OffsetSideArrayBS            = "AcpOffsetSideArrayBS";
    public const string OffsetSideArrayMS            = "AcpOffsetSideArrayMS";
    public const string OffsetFreqDefineArray        = "AcpOffsetFreqDefineArray";
    public const string ResetMeasMethod              = "AcpResetMeasMethod";
    public const string MeasType                     = "AcpMeasurementType";
    /// <summary>
    /// Single keys with no list or per-side form, separate from the method and filter-alpha arrays
    /// above.
    /// </summary>
    public const string OffsetMethod = "AcpOffsetMethod";
    public const string OffsetFilterAlpha = "AcpOffsetFilterAlpha";
    /// <summary>
    /// The only field name here that starts with a lower-case letter; refer to it exactly as
    /// selectedOffsFreqDefMode.
    /// </summary>
    public const string selectedOffsFreqDefMode      = "AcpSelectedOffsetFreqDefineMode";

    // Carrier Freq Offset Settings - Inner Offset
    public const string SelectedInnerOffset =                     "AcpSelectedInnerOffset";
    /// <summary>
    /// The inner-offset keys mirror the offset keys above, with "Inner" added after "Acp" in the
    /// value; for example AcpOffsetFrequencyArray_BS becomes AcpInnerOffsetFrequencyArray_BS.
    /// </summary>
    public const string InnerOffsetFreqArray_BS =                 "AcpInnerOffsetFrequencyArray_BS";
    public const string InnerOffsetFreqArray_MS =                 "AcpInnerOffsetFrequencyArray_MS";
    public const string InnerOffsetFreqStateListArray =           "AcpInnerOffsetFrequencyStateListArray";
    public const string InnerOffsetFreqStateArrayBS =             "AcpInnerOffsetFrequencyStateArrayBS";
    public const string InnerOffsetFreqStateArrayMS =             "AcpInnerOffsetFrequencyStateArrayMS";
    public const string InnerOffsetIntegBwArray_BS =              "AcpInnerOffsetIntegrationBandwidthArray_BS";
    public const string InnerOffsetIntegBwArray_MS =              "AcpInnerOffsetIntegrationBandwidthArray_MS";
    public const string InnerOffsetResBwArrayUI_BS =              "AcpInnerOffsetResolutionBandwidthArrayUI_BS";
    public const string InnerOffsetResBwArrayUI_MS =              "AcpInnerOffsetResolutionBandwidthArrayUI_MS";
    public const string InnerOffsetResBwArrayHW_BS =              "AcpInnerOffsetResolutionBandwidthArrayHW_BS";
    public const string InnerOffsetResBwArrayHW_MS =              "AcpInnerOffsetResolutionBandwidthArrayHW_MS";
    public const string InnerOffsetResBwModeListArray =           "AcpInnerOffsetResolutionBandwidthModeListArray";
    public const string InnerOffsetResBwModeArrayBS =             "AcpInnerOffsetResolutionBandwidthModeArrayBS";
    public const string InnerOffsetResBwModeArrayMS =             "AcpInnerOffsetResolutionBandwidthModeArrayMS";
    public const string InnerOffsetVideoBwArray_BS =              "AcpInnerOffsetVideoBandwidthArray_BS";
    public const string InnerOffsetVideoBwArray_MS =              "AcpInnerOffsetVideoBandwidthArray_MS";
    public const string InnerOffsetVideoBwStateListArray =        "AcpInnerOffsetVideoBandwidthStateListArray";
    public const string InnerOffsetVideoBwStateArrayBS =          "AcpInnerOffsetVideoBandwidthStateArrayBS";
    public const string InnerOffsetVideoBwStateArrayMS =          "AcpInnerOffsetVideoBandwidthStateArrayMS";
    public const string InnerOffsetFilterTypeListArray =          "AcpInnerOffsetFilterTypeListArray";
    public const string InnerOffsetFilterTypeArrayBS =            "AcpInnerOffsetFilterTypeArrayBS";
    public const string InnerOffsetFilterTypeArrayMS =            "AcpInnerOffsetFilterTypeArrayMS";
    public const string InnerOffsetFilterBwListArray =            "AcpInnerOffsetFilterBandwidthListArray";
    public const string InnerOffsetFilterBwArrayBS =              "AcpInnerOffsetFilterBandwidthArrayBS";
    public const string InnerOffsetFilterBwArrayMS =              "AcpInnerOffsetFilterBandwidthArrayMS";
    public const string InnerOffsetAbsLimitArrayBS =              "AcpInnerOffsetAbsoluteLimitArrayBS";
    public const string InnerOffsetAbsLimitArrayMS =              "AcpInnerOffsetAbsoluteLimitArrayMS";
    public const string InnerOffsetFailConditionListArray =       "AcpInnerOffsetFailConditionListArray";
    public const string InnerOffsetFailConditionArrayBS =         "AcpInnerOffsetFailConditionArrayBS";
    public const string InnerOffsetFailConditionArrayMS =         "AcpInnerOffsetFailConditionArrayMS";
    public const string InnerOffsetCarRelLimArrayBS =             "AcpInnerOffsetCarrierRelativeLimitArrayBS";
    public const string InnerOffsetCarRelLimArrayMS =             "AcpInnerOffsetCarrierRelativeLimitArrayMS";
    public const string InnerOffsetPsdRelLimArrayBS =             "AcpInnerOffsetPsdRelativeLimitArrayBS";
    public const string InnerOffsetPsdRelLimArrayMS =             "AcpInnerOffsetPsdRelativeLimitArrayMS";
    /// <summary>
    /// These four place "Inner" after "Positive" or "Negative" in the value
    /// (AcpPositiveInnerOffsetLimitArrayBS), although the field names start with Inner, so the
    /// mirroring rule above does not hold for them.
    /// </summary>
    public const string InnerPositiveOffsetLimitArrayBS =         "AcpPositiveInnerOffsetLimitArrayBS";
    public const string InnerPositiveOffsetLimitArrayMS =         "AcpPositiveInnerOffsetLimitArrayMS";
    public const string InnerNegativeOffsetLimitArrayBS =         "AcpNegativeInnerOffsetLimitArrayBS";
    public const string InnerNegativeOffsetLimitArrayMS =         "AcpNegativeInnerOffsetLimitArrayMS";
    public const string InnerOffsetMethodListArray =              "AcpInnerOffsetMethodListArray";
    public const string InnerOffsetMethodArrayBS =                "AcpInnerOffsetMethodArrayBS";
    public const string InnerOffsetMethodArrayBS_UI =             "AcpInnerOffsetMethodArrayBS_UI";
    public const string InnerOffsetMethodArrayMS =                "AcpInnerOffsetMethodArrayMS";
    public const string InnerOffsetMethodArrayMS_UI =             "AcpInnerOffsetMethodArrayMS_UI";
    public const string InnerOffsetFilterAlphaListArray =         "AcpInnerOffsetFilterAlphaListArray";
    /// <summary>
    /// Same underscore mismatch as the outer filter-alpha keys: the fields end in _BS and _MS, the
    /// values in BS and MS.
    /// </summary>
    public const string InnerOffsetFilterAlphaArray_BS =          "AcpInnerOffsetFilterAlphaArrayBS";
    public const string InnerOffsetFilterAlphaArray_MS =          "AcpInnerOffsetFilterAlphaArrayMS";
    /// <summary>
    /// The power-reference-type triple here and the auto power-reference-type triple below have no
    /// counterpart among the outer offset keys of this class.
    /// </summary>
    public const string InnerOffsetPowerRefTypeListArray =        "AcpInnerOffsetPowerRefTypeListArray";
    public const string InnerOffsetPowerRefTypeArray_BS =         "AcpInnerOffsetPowerRefTypeArrayBS";
    public const string InnerOffsetPowerRefTypeArray_MS =         "AcpInnerOffsetPowerRefTypeArrayMS";
    public const string InnerOffsetSideListArray                  = "AcpInnerOffsetSideListArray";
    public const string InnerOffsetSideArrayBS                    = "AcpInnerOffsetSideArrayBS";
    public const string InnerOffsetSideArrayMS                    = "AcpInnerOffsetSideArrayMS";
    public const string InnerOffsetFreqDefineArray                = "AcpInnerOffsetFreqDefineArray";
    public const string InnerOffsetAutoPowerRefTypeListArray      = "AcpInnerOffsetAutoPowerRefTypeListArray";
    public const string InnerOffsetAutoPowerRefTypeArrayBS        = "AcpInnerOffsetAutoPowerRefTypeArrayBS";
    public const string InnerOffsetAutoPowerRefTypeArrayMS        = "AcpInnerOffsetAutoPowerRefTypeArrayMS";

    // ACP Settings
    public const string AutoSweepTimeRules           = "AcpAutoSweepTimeRules";
    /// <summary>
    /// A key distinct from AutoSweepTimeRules, so the saved form and the current form are stored
    /// under separate names.
    /// </summary>
    public const string AutoSweepTimeRulesSaved      = "AcpAutoSweepTimeRulesSaved";
    public const string IsMarkerFctnOnArray          = "AcpIsMarkerFunctionOnArray";
    public const string MarkerIntTraceArray          = "AcpMarkerIntTraceArray";
    public const string ContinuousPeakSearch         = "AcpContinuousPeakSearch";
    public const string SpanRbwRatio                 = "AcpSpanRbwRatio";
    public const string SpanRbwRatioAuto             = "AcpSpanRbwRatioAuto";
    public const string VbwRbwRatio                  = "AcpVbwRbwRatio";
    public const string VbwRbwRatioAuto              = "AcpVbwRbwRatioAuto";
    public const string NoiseCorrection              = "AcpNoiseCorrection";
    public const string NoisePowAcqNeeded            = "AcpNoisePowerAcquisitionNeeded";
    /// <summary>
    /// The first of several DepInfo keys. Each repeats a setting's name with a DepInfo suffix, and
    /// most carry no "Acp" prefix.
    /// </summary>
    public const string ExternalUsbPreampConnectedDepInfo  = "ExternalUsbPreampConnectedDepInfo";

    public const string OffsetType                   = "AcpOffsetType";

    /// <summary>
    /// Its value follows a different format, with underscores and a prefix other than "Acp".
    /// </summary>
    public const string OffsetGateDelay              = "CDMA1xEVDO_ACP_OffsetGateDelay";
    /// <summary>
    /// From here to PartialSweep, each value equals its field name and has no "Acp" prefix.
    /// </summary>
    public const string ZeroSpanTrace                = "ZeroSpanTrace";
    public const string ZeroSpanSyncTrace            = "ZeroSpanSyncTrace";
    public const string MeasCenterFrequency          = "MeasCenterFrequency";
    public const string MeasSpan                     = "MeasSpan";
    public const string PartialSweep                 = "PartialSweep";
    /// <summary>
    /// Pairs by name with MeasSpan, yet its value keeps the "Acp" prefix that MeasSpan's value
    /// lacks; PartialSweepDepInfo below does not.
    /// </summary>
    public const string AcpMeasSpanDepInfo = "AcpMeasSpanDepInfo";
    public const string PartialSweepDepInfo = "PartialSweepDepInfo";

    /// <summary>
    /// Two setting and DepInfo pairs, neither prefixed with "Acp".
    /// </summary>
    public const string FpowRbwMode                  = "FpowRbwMode";
    public const string FpowRbwModeDepInfo           = "FpowRbwModeDepInfo";
    public const string FpowIfGainOffset             = "FpowIfGainOffset";
    public const string FpowIfGainOffsetDepInfo      = "FpowIfGainOffsetDepInfo";

    public const string RadioDeviceIndex             = "RadioDeviceIndex";

    /// <summary>
    /// The field shortens "NumberOf" to "NumOf" while the value spells it out. Neither flag value
    /// here carries the "Acp" prefix.
    /// </summary>
    public const string NumOfCarriersChangedFlag     = "NumberOfCarriersChangedFlag";
    public const string ReferenceCarrierModeChangedFlag = "ReferenceCarrierModeChangedFlag";

    // Flag parameters
    public const string MarkerCoupling = "AcpMarkerCoupling";
    /// <summary>
    /// The flag section mixes prefixes: MarkerCoupling's value has "Acp", while MeasurementMode's
    /// does not.
    /// </summary>
    public const string MeasurementMode = "MeasurementMode";

    // Implementation Strings
    public const string OffsetFrequencyArrayBS = "m_offsetFrequencyArrayBS";

    /// <summary>
    /// The value uses the stem "CommonAcpr" rather than the "Acp" prefix seen elsewhere.
    /// </summary>
    public const string ViewSelection = "CommonAcprViewSelection";
    }
}
