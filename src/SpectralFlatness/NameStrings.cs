/*
 * Gathers fixed strings for a spectral flatness measurement: parameter and result names, limit and
 * pass names, trace axis and marker settings, and display view names. Each value is a plain
 * literal, so other code receives the text of the value rather than the member's name, and several
 * values carry spaces or prefixes that their member names lack. No member holds changing state,
 * and no call order is needed, because static fields are set when their type is first used.
 */
namespace BriroDor.Measurements.SpectralFlatness
{
    public class NameStrings
    {
        /// <summary>
        /// These three are const, so they can serve as case labels or attribute arguments and are
        /// compiled into code that uses them. The static readonly fields below cannot be used in
        /// those places and are read from this type at run time.
        /// </summary>
        public const string AdcDitherState = "AdcDitherState";

        public const string TriggerStep = "TriggerStep";
        public const string TriggerStepLevel = "TriggerStepLevel";

        public static readonly string PassFail = "PassFail";
        public static readonly string SpectralFlatnessResult = "SpectralFlatnessResult";
        public static readonly string SpectralFlatnessResult_Mean = "SpectralFlatnessResult_Mean";
        public static readonly string MaxCurrentRfEnvPwr = "MaxCurrentRfEnvPwr";
        public static readonly string PreselCenter = "Presel Center";
        public static readonly string PreselAdjust = "Presel Adjust";

        public static readonly string RfEnvelopeOn = "RfEnvelopeOn";
        public static readonly string RfEnvelopeTrace = "RfEnvelopeTrace";

        public static readonly string RfEnvTraceLength = "RfEnvTraceLength";

        public static readonly string ActualSampleInterval = "ActualSampleInterval";
        public static readonly string ActualIFBW = "SampleInterval";
        public static readonly string ActualNumOfSamples = "ActualNumOfSamples";
        public static readonly string ActualAcqTime = "ActualAcqTime";
        public static readonly string RadioDevice = "Radio Device";
        public static readonly string IsDirty = "TXP_IsDirty";

        public static readonly string ModScalerReslutsArray = "ModScalerReslutsArray";
        public static readonly string AverageCount = "AverageCount";
        public static readonly string AverageMode = "AverageMode";
        public static readonly string AverageState = "AverageState";

        public static readonly string TimeSearchLength = "TimeSearchLength";
        public static readonly string TimeAdj = "Symbol Timing Adjust";
        public static readonly string SycnSequence = "SyncSequece";

        public static readonly string BWResolution = "BWResolution";
        public static readonly string FilterType = "FilterType";
        public static readonly string NFormat = "NForMat";
        public static readonly string GuardIntervalSel = "GuardIntervalSel";
        public static readonly string Spectrum = "Spectrum";
        public static readonly string GuardIntervalDouble = "GuardIntervalDouble";
        public static readonly string NFFT = "NFFT";
        public static readonly string SubcarrierSpacing = "SubcarrierSpacing";
        public static readonly string HESubCarrierSpacing = "HESubCarrierSpacing";
        public static readonly string HELtfMode = "HELtfMode";
        public static readonly string HELtfModeSel = "HELtfModeSel";
        public static readonly string MirrorSpectrum = "MirrorSpectrum";

        /// <summary>
        /// Sets A and B each have an upper and a lower limit name. The two groups that follow give
        /// each set the same six result names, differing only in the final letter.
        /// </summary>
        public static readonly string UpperLimitA = "UpperLimitA";
        public static readonly string LowerLimitA = "LowerLimitA";
        public static readonly string UpperLimitB = "UpperLimitB";
        public static readonly string LowerLimitB = "LowerLimitB";

        public static readonly string MeanPowerBand = "MeanPowerBand";

        public static readonly string MaxValueInUpperA = "MaxValueInUpperA";
        public static readonly string MinValueInLowerA = "MinValueInLowerA";
        public static readonly string MaxDeltaToUpperA = "MaxDeltaToUpperA";
        public static readonly string MinDeltaToLowerA = "MinDeltaToLowerA";
        public static readonly string MaxIndexInUpperA = "MaxIndexInUpperA";
        public static readonly string MinIndexInLowerA = "MinIndexInLowerA";

        public static readonly string MaxValueInUpperB = "MaxValueInUpperB";
        public static readonly string MinValueInLowerB = "MinValueInLowerB";
        public static readonly string MaxDeltaToUpperB = "MaxDeltaToUpperB";
        public static readonly string MinDeltaToLowerB = "MinDeltaToLowerB";
        public static readonly string MaxIndexInUpperB = "MaxIndexInUpperB";
        public static readonly string MinIndexInLowerB = "MinIndexInLowerB";

        /// <summary>
        /// There is one pass name for each limit side of each set, matching the upper and lower
        /// groups above.
        /// </summary>
        public static readonly string MaxAPass = "MaxAPass";
        public static readonly string MinAPass = "MinAPass";
        public static readonly string MaxBPass = "MaxBPass";
        public static readonly string MinBPass = "MinBPass";

        public static readonly string IQOffsetPass = "IQOffsetPass";
        public static readonly string IQOffSet = "IQOffSet";

        public static readonly string MaxDeviation = "MaxDeviation";
        public static readonly string OFDMStdOut = "OFDMStdOut";
        public static readonly string SubCarrierCount = "SubCarrierCount";
        public static readonly string MCSIndex = "MCSIndex";
        public static readonly string OFDMRaidoInfo = "OFDMRaidoInfo";

        public static readonly string ViewSelect = "View Selection";
        public static readonly string InfoBw = "Wlan SF InfoBw";
        public static readonly string ViewBurstIndex = "ViewBurstIndex";

        public static readonly string CommonImpedance = "LPS_CommonImpedance";

        /// <summary>
        /// The envelope trace axis settings share the _RfEnv suffix, with one X and one Y set of
        /// reference level, scale per division, reference position and auto scale. Only the Y auto
        /// scale action value carries the LPS_ prefix.
        /// </summary>
        public static readonly string XRefLevel_RfEnv = "XRefLevel_RfEnv";
        public static readonly string XScalePerDiv_RfEnv = "XScalePerDiv_RfEnv";
        public static readonly string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public static readonly string XAutoScale_RfEnv = "XAutoScale_RfEnv";
        public static readonly string YRefLevel_RfEnv = "YRefLevel_RfEnv";
        public static readonly string YScalePerDiv_RfEnv = "YScalePerDiv_RfEnv";
        public static readonly string YRefPosition_RfEnv = "YRefPosition_RfEnv";
        public static readonly string YAutoScale_RfEnv = "YAutoScale_RfEnv";
        public static readonly string DoYAutoScale_RfEnv = "LPS_DoYAutoScale_RfEnv";

        /// <summary>
        /// Several marker values differ from their member names, such as MarkerType holding
        /// "MarkerTypeEnum" and MarkerCouple holding "CoupleMarkers", so a search for a marker
        /// string has to use the value.
        /// </summary>
        public static readonly string MarkerType = "MarkerTypeEnum";
        public static readonly string MarkerXValue = "MarkerXValue";
        public static readonly string MarkerXValueAbs = "MarkerAbsX";
        public static readonly string MarkerXPos = "MarkerXPosition";
        public static readonly string MarkerYValue = "MarkerYValue";
        public static readonly string MarkerRelativeTo = "ReferenceTo";
        public static readonly string MarkerCouple = "CoupleMarkers";
        public static readonly string MarkerSelected = "SelectedMarker";
        public static readonly string MarkerState = "MarkerState";
        public static readonly string MarkerIsRelativeTo = "MarkerIsRelaytiveTo";
        public static readonly string MarkerTable = "MarkerTable";
        public static readonly string MarkerYType = "MarkerYType";
        /// <summary>
        /// The first three of these members start with a lower-case letter, and all four values are
        /// spaced phrases rather than single words.
        /// </summary>
        public static readonly string maxHoldTraceVisible = "MaxHold Trace Visible";
        public static readonly string minHoldTraceVisible = "MinHold Trace Visible";
        public static readonly string titleDataName = "Title Data Name";
        public static readonly string LimitLineName = "Limit Line";
    }

    /// <summary>
    /// Display names are kept apart from the parameter names above. ViewName holds the measurement
    /// name, and the two trace views are spaced phrases for absolute and differential flatness.
    /// </summary>
    public class NameStringDisplay
    {
        static public readonly string ViewName = "SpectralFlatness";
        static public readonly string AbsTraceView = "Absolute Flatness";
        static public readonly string DiffTraceView = "Differential Flatness";
        static public readonly string TextView = "TextView";
        static public readonly string ResultUpdate = "ResultUpdate";
        static public readonly string DisplayLength = "DisplayLength";
    }
}
