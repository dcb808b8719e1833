/*
 * Holds the string names for Bluetooth transmit analysis settings, traces, results, limit-test
 * values, marker and display scale properties, grouped by region and by comment. The class
 * computes nothing and only exposes constants, so other code can refer to each name through one
 * identifier instead of repeating literals. Most values spell the same text as their identifier,
 * but several do not. Code that matches on these names sees only the value, because identifiers do
 * not exist at run time.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Only constants live here, so no instance is needed; every member is a public name string
    /// reached as CBluetoothNames.Name.
    /// </summary>
    public class CBluetoothNames
    {
        /// <summary>
        /// The first group names trace and packet settings. For most entries the value equals the
        /// identifier text, but the exceptions below must be matched by value.
        /// </summary>
        public const string AverageType = "AverageType";
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string SpectrumTrace = "SpectrumTrace";
        public const string DemodWaveform = "DemodWaveform";
        public const string DemodBitsTrace = "DemodBitsTrace";
        public const string BlockFreqErrorTrace = "BlockFreqErrorTrace";
        public const string RmsDevmTrace = "RmsDevmTrace";
        public const string PeakDevmTrace = "PeakDevmTrace";
        public const string LEAdvATrace = "LEAdvATrace";
        public const string PayloadLength = "PayloadLength";
        public const string Payload = "Payload";
        /// <summary>
        /// The value is "DetectPacketType", not "PacketType", so a hand-typed "PacketType" will not
        /// match this entry; use the constant.
        /// </summary>
        public const string PacketType = "DetectPacketType";
        /// <summary>
        /// The value differs from the identifier by more than case. UIPacketType and PacketType
        /// hold different strings and name different entries.
        /// </summary>
        public const string UIPacketType = "UIacketType";
        public const string PacketTypeDetectAuto = "PacketTypeDetectAuto";
        public const string IQCompensation = "IQCompensation";

        /// <summary>
        /// The result names below use values that match their identifiers exactly, so for these
        /// entries the identifier and the string are interchangeable when matching.
        /// </summary>
        public const string PeakPower = "PeakPower";
        public const string AvgPower = "AvgPower";
        public const string CarrierFreq = "CarrierFreq";
        public const string DeltaF1Avg = "DeltaF1Avg";
        /// <summary>
        /// DeltaF1 and DeltaF2 each have an Avg and a Groups name, while the Passes and F1Ratio
        /// names exist only for DeltaF2. A new per-group result can follow the same pattern.
        /// </summary>
        public const string DeltaF1Groups = "DeltaF1Groups";
        public const string DeltaF2Groups = "DeltaF2Groups";
        public const string DeltaF2Avg = "DeltaF2Avg";
        public const string DeltaF2Passes = "DeltaF2Passes";
        public const string DeltaF2F1Ratio = "DeltaF2F1Ratio";
        /// <summary>
        /// Max and Min prefixes wrap the DF1Max and DF2Max stems, giving four distinct strings.
        /// </summary>
        public const string MaxDF1Max = "MaxDF1Max";
        public const string MaxDF2Max = "MaxDF2Max";
        public const string MinDF1Max = "MinDF1Max";
        public const string MinDF2Max = "MinDF2Max";
        public const string MaxDrift = "MaxDrift";
        public const string MaxDriftRate = "MaxDriftRate";
        public const string NumGroups = "NumGroups";
        public const string BER = "BER";
        public const string DEVMrms = "DEVMrms";
        public const string DEVMpeak = "DEVMpeak";
        public const string DEVM99Pc = "DEVM99Pc";
        public const string DEVM99PassPc = "DEVM99PassPc";
        public const string DPSKAvgPower = "DPSKAvgPower";
        public const string ErrorBits = "ErrorBits";
        public const string GFSKAvgPower = "GFSKAvgPower";
        public const string RelativePower = "RelativePower";
        public const string MeasuredBits = "MeasuredBits";
        /// <summary>
        /// OffsetOmegaIPlusO is a separate literal, not built from OffsetOmegaI and OffsetOmegaO at
        /// run time, so the three must be kept in step by hand if renamed.
        /// </summary>
        public const string OffsetOmegaI = "OffsetOmegaI";
        public const string OffsetOmegaO = "OffsetOmegaO";
        public const string OffsetOmegaIPlusO = "OffsetOmegaIPlusO";
        public const string GuardInterval = "GuardInterval";
        /// <summary>
        /// From here the assignments drop the spaces around the equals sign. This is layout only:
        /// the values are still plain constants equal to their identifiers.
        /// </summary>
        public const string HoldResultType="HoldResultType";
        public const string HoldDF1Avg ="HoldDF1Avg";
        public const string HoldDF2Avg ="HoldDF2Avg";
        public const string RBWShape ="RBWShape";
        public const string BurstSyncType="BurstSyncType";
        
        #region Limit Line Extend traces
        /// <summary>
        /// Unlike the const members, these are static readonly fields. Their values are read at run
        /// time rather than copied into each caller at compile time, so changing a const in this
        /// class needs callers rebuilt, while changing one of these does not.
        /// </summary>
        public static readonly string MarkerIntTraceArray = "MarkerIntTraceArray";
        /// <summary>
        /// Apart from MarkerIntTraceArray, these values carry a MonitorSpec prefix that the
        /// identifiers lack, so the identifier text alone does not give the stored name.
        /// </summary>
        public static readonly string MarkerFunctionType = "MonitorSpecMarkerFunctionType";
        /// <summary>
        /// The value reads "MonitorSpecMarkerDunctionDispY", which differs from the identifier
        /// beyond the prefix. Reference the field rather than retyping the text.
        /// </summary>
        public static readonly string MarkerFunctionDispY = "MonitorSpecMarkerDunctionDispY";
        public static readonly string MarkerBandSpan = "MonitorSpecMarkerBandSpan";
        public static readonly string MarkerBandLeft = "MonitorSpecMarkerBandLeft";
        public static readonly string MarkerBandRight = "MonitorSpecMarkerBandRight";
        public static readonly string IsMarkerFctnOn = "MonitorSpecIsMarkerFctnOn";
        #endregion

        /// <summary>
        /// Start and stop marker names come in pairs for output power, GFSK and DPSK, and each pair
        /// differs only by Start versus Stop.
        /// </summary>
        public const string OutputPowerStartMarker = "OutputPowerStartMarker";
        public const string OutputPowerStopMarker = "OutputPowerStopMarker";
        public const string GFSKStartMarker = "GFSKStartMarker";
        public const string GFSKStopMarker = "GFSKStopMarker";
        public const string DPSKStartMarker = "DPSKStartMarker";
        public const string DPSKStopMarker = "DPSKStopMarker";
        public const string LimitTestState = "LimitTestState";

        #region Limit Test
        /// <summary>
        /// The limit names follow a pattern: a bound pair ending Upper and Lower, a pair with Test
        /// before Upper or Lower, and a LimitFailStatus name per result group. Not every quantity
        /// has all four bounds; PeakPower has only Upper, Rel and TestUpper.
        /// </summary>
        public const string AvgPowerUpper = "AvgPowerUpper";
        public const string AvgPowerLower = "AvgPowerLower";
        public const string AvgPowerTestUpper = "AvgPowerTestUpper";
        public const string AvgPowerTestLower = "AvgPowerTestLower";
        public const string PeakPowerUpper = "PeakPowerUpper";
        public const string PeakPowerRel = "PeakPowerRel";
        public const string PeakPowerTestUpper = "PeakPowerTestUpper";
        public const string AvgPowerLimitFailStatus = "AvgPowerLimitFailStatus";
        public const string PeakPowerLimitFailStatus = "PeakPowerLimitFailStatus";
        public const string ICFTUpper = "ICFTUpper";
        public const string ICFTTestUpper = "ICFTTestUpper";
        public const string ICFTTestLower = "ICFTTestLower";
        public const string ICFTLower = "ICFTLower";
        public const string ICFTLimitFailStatus = "ICFTLimitFailStatus";
        public const string DF1AvgUpper = "DF1AvgUpper";
        public const string DF1AvgTestUpper = "DF1AvgTestUpper";
        public const string DF1AvgTestLower = "DF1AvgTestLower";
        public const string DF1AvgLower = "DF1AvgLower";
        /// <summary>
        /// DF2Max and the DF2/DF1 ratio carry only lower bounds, unlike DF1Avg, which carries both.
        /// </summary>
        public const string DF2MaxLower = "DF2MaxLower";
        public const string DF2MaxTestLower = "DF2MaxTestLower";
        public const string DF2DF1RatioLower = "DF2DF1RatioLower";
        public const string DF2DF1RatioTestLower = "DF2DF1RatioTestLower";
        /// <summary>
        /// ModCharLimitFailStatus sits beside the separate DF1Avg, DF2Max and ratio statuses, so
        /// the combined status and the individual ones are distinct names.
        /// </summary>
        public const string ModCharLimitFailStatus = "ModCharLimitFailStatus";
        public const string DF1AvgLimitFailStatus = "DF1AvgLimitFailStatus";
        public const string DF2MaxLimitFailStatus = "DF2MaxLimitFailStatus";
        public const string DF2DF1RatioLimitFailStatus = "DF2DF1RatioLimitFailStatus";
        /// <summary>
        /// Drift limits are split per stem (DH1, DH3, DH5 and LE), each with Drift and DriftRate
        /// bounds. The DriftTest and DriftRateTest names appear only once, in the DH1 block.
        /// </summary>
        public const string DH1DriftUpper = "DH1DriftUpper";
        public const string DriftTestUpper = "DriftTestUpper";
        public const string DriftTestLower = "DriftTestLower";
        public const string DH1DriftLower = "DH1DriftLower";
        public const string DH1DriftRateUpper = "DH1DriftRateUpper";
        public const string DriftRateTestUpper = "DriftRateTestUpper";
        public const string DriftRateTestLower = "DriftRateTestLower";
        public const string DH1DriftRateLower = "DH1DriftRateLower";
        public const string DH3DriftUpper = "DH3DriftUpper";
        public const string DH3DriftLower = "DH3DriftLower";
        public const string DH3DriftRateUpper = "DH3DriftRateUpper";
        public const string DH3DriftRateLower = "DH3DriftRateLower";
        public const string DH5DriftUpper = "DH5DriftUpper";
        public const string DH5DriftLower = "DH5DriftLower";
        public const string DH5DriftRateUpper = "DH5DriftRateUpper";
        public const string DH5DriftRateLower = "DH5DriftRateLower";
        public const string LEDriftUpper = "LEDriftUpper";
        public const string LEDriftLower = "LEDriftLower";
        public const string LEDriftRateUpper = "LEDriftRateUpper";
        public const string LEDriftRateLower = "LEDriftRateLower";
        /// <summary>
        /// CarrierDrift, FreqDrift and DriftRate fail statuses are three distinct strings, not
        /// aliases.
        /// </summary>
        public const string CarrierDriftLimitFailStatus = "CarrierDriftLimitFailStatus";
        public const string FreqDriftLimitFailStatus = "FreqDriftLimitFailStatus";
        public const string DriftRateLimitFailStatus = "DriftRateLimitFailStatus";
        public const string RelPowerUpper = "RelPowerUpper";
        public const string RelPowerTestUpper = "RelPowerTestUpper";
        public const string RelPowerTestLower = "RelPowerTestLower";
        public const string RelPowerLower = "RelPowerLower";
        /// <summary>
        /// Relative power has a combined fail status plus separate upper and lower statuses, three
        /// names in all.
        /// </summary>
        public const string RelPowerLimitFailStatus = "RelPowerLimitFailStatus";
        public const string RelPowerUpperLimitFailStatus = "RelPowerUpperLimitFailStatus";
        public const string RelPowerLowerLimitFailStatus = "RelPowerLowerLimitFailStatus";
        public const string FreqOffsetWIUpper = "FreqOffsetWIUpper";
        public const string FreqOffsetWITestUpper = "FreqOffsetWITestUpper";
        public const string FreqOffsetWITestLower = "FreqOffsetWITestLower";
        public const string FreqOffsetWILower = "FreqOffsetWILower";
        public const string FreqOffsetWOUpper = "FreqOffsetWOUpper";
        public const string FreqOffsetWOTestUpper = "FreqOffsetWOTestUpper";
        public const string FreqOffsetWOTestLower = "FreqOffsetWOTestLower";
        public const string FreqOffsetWOLower = "FreqOffsetWOLower";
        public const string TotalFreqOffsetUpper = "TotalFreqOffsetUpper";
        public const string TotalFreqOffsetTestUpper = "TotalFreqOffsetTestUpper";
        public const string TotalFreqOffsetTestLower = "TotalFreqOffsetTestLower";
        public const string TotalFreqOffsetLower = "TotalFreqOffsetLower";
        /// <summary>
        /// DEVM limits have DQPSK and D8PSK upper values but only one Test name per statistic.
        /// </summary>
        public const string RmsDevmDQPSKUpper = "RmsDevmDQPSKUpper";
        public const string RmsDevmTest = "RmsDevmTest";
        public const string RmsDevmD8PSKUpper = "RmsDevmD8PSKUpper";
        public const string PeakDevmDQPSKUpper = "PeakDevmDQPSKUpper";
        public const string PeakDevmTest = "PeakDevmTest";
        public const string PeakDevmD8PSKUpper = "PeakDevmD8PSKUpper";
        public const string Pcnt99DevmDQPSKUpper = "Pcnt99DevmDQPSKUpper";
        public const string Pcnt99DevmTest = "Pcnt99DevmTest";
        public const string Pcnt99DevmD8PSKUpper = "Pcnt99DevmD8PSKUpper";
        /// <summary>
        /// The fail-status names for the frequency offsets and DEVM are listed together after all
        /// their bound names, not next to each bound group.
        /// </summary>
        public const string FDriftModCharLimitFailStatus = "FDriftModCharLimitFailStatus";
        public const string FreqOffsetWILimitFailStatus = "FreqOffsetWILimitFailStatus";
        public const string FreqOffsetWOLimitFailStatus = "FreqOffsetWOLimitFailStatus";
        public const string TotalFreqLimitFailStatus = "TotalFreqLimitFailStatus";
        public const string PeakDevmLimitFailStatus = "PeakDevmLimitFailStatus";
        public const string RmsDevmLimitFailStatus = "RmsDevmLimitFailStatus";
        public const string Pcnt99DevmLimitFailStatus = "Pcnt99DevmLimitFailStatus";
        #endregion

        #region Limit Lines

        /// <summary>
        /// The Limit Lines region holds MarkerTraceNum and one enable-array name per result table.
        /// </summary>
        public const string MarkerTraceNum = "MarkerTraceNum";
        public const string PacketInfoEnableArray = "PacketInfoEnableArray";
        public const string OutputPowerEnableArray = "OutputPowerEnableArray";
        public const string ModCharEnableArray = "ModCharEnableArray";
        public const string CarrierDriftEnableArray = "CarrierDriftEnableArray";
        public const string ULPFreqDriftEnableArray = "ULPFreqDriftEnableArray";
        public const string ICFTEnableArray = "ICFTEnableArray";
        #endregion

        // Bluetooth Time properties
        public const string AcquisitionTime = "BTModeAcqTime";
        /// <summary>
        /// The AcquisitionTime constant just above holds "BTModeAcqTime", not its identifier. The
        /// time names from here on match their identifiers.
        /// </summary>
        public const string CenterOfAcquisition = "CenterOfAcquisition";
        public const string DemodTime = "DemodTime";
        public const string CenterDemodTime = "CenterDemodTime";
        public const string SampleInterval = "SampleInterval";
        public const string SampleRate = "SampleRate";
        public const string ViewSelect = "ViewSelect";
        public const string ViewSelectNum = "ViewSelectNum";
        public const string MaxRFEnvPower = "MaxRFEnvPower";

        // Spectrum Display equipment specific
        public const string ActualRfSpectrumRBW = "ActualRfSpectrumRBW";
        /// <summary>
        /// Used_Span and DeltaFreq hold values with a space, "Used Span" and "Delta Freq", so
        /// matching must include the space.
        /// </summary>
        public const string Used_Span = "Used Span";
        public const string DeltaFreq = "Delta Freq";
        public const string FftPoints = "FftPoints";
        public const string DemodPoints = "DemodPoints";
        public const string DemodSampleInterval = "DemodSampleInterval";
        public const string DecimationRate = "DecimationRate";
        public const string CurrentBurst = "CurrentBurst";

        // Graph Scale Constant
        public const string ReferenceLevel_RF = "ReferenceLevel_RF";
        /// <summary>
        /// Scale names are grouped per view with _RF, _FFT and _Demod suffixes. Each group has
        /// ReferenceLevel, ScalePerDivision, YRefPosition and YAutoScale, and only Demod adds
        /// DoYAutoScale.
        /// </summary>
        public const string ScalePerDivision_RF = "ScalePerDivision_RF";
        public const string YRefPosition_RF = "YRefPosition_RF";
        public const string YAutoScale_RF = "YAutoScale_RF";

        public const string ReferenceLevel_FFT = "ReferenceLevel_FFT";
        public const string ScalePerDivision_FFT = "ScalePerDivision_FFT";
        public const string YRefPosition_FFT = "YRefPosition_FFT";
        public const string YAutoScale_FFT = "YAutoScale_FFT";

        public const string ReferenceLevel_Demod = "ReferenceLevel_Demod";
        public const string ScalePerDivision_Demod = "ScalePerDivision_Demod";
        public const string YRefPosition_Demod = "YRefPosition_Demod";
        public const string DoYAutoScale_Demod = "DoYAutoScale_Demod";
        public const string YAutoScale_Demod = "YAutoScale_Demod";

        /// <summary>
        /// X scale names exist for RF and Demod only; there is no _FFT X group.
        /// </summary>
        public const string XReferenceValue_RF = "XReferenceValue_RF";
        public const string XScalePerDivision_RF = "XScalePerDivision_RF";
        public const string XRefPosition_RF = "XRefPosition_RF";
        public const string XAutoScale_RF = "XAutoScale_RF";

        public const string XReferenceValue_Demod = "XReferenceValue_Demod";
        public const string XScalePerDivision_Demod = "XScalePerDivision_Demod";
        public const string XRefPosition_Demod = "XRefPosition_Demod";
        public const string XAutoScale_Demod = "XAutoScale_Demod";

        /// <summary>
        /// From here the view name moves to the end without an underscore (FreqError, RmsDevm,
        /// PeakDevm). Each view has four X names and five Y names, including a YDoAutoScale entry.
        /// </summary>
        public const string XScaleDivFreqError = "XScaleDivFreqError";
        public const string XScaleRefFreqError = "XScaleRefFreqError";
        public const string XScaleRefPosFreqError = "XScaleRefPosFreqError";
        public const string XScaleAutoFreqError = "XScaleAutoFreqError";
        public const string YScaleDivFreqError = "YScaleDivFreqError";
        public const string YScaleRefFreqError = "YScaleRefFreqError";
        public const string YScaleRefPosFreqError = "YScaleRefPosFreqError";
        public const string YScaleAutoFreqError = "YScaleAutoFreqError";
        /// <summary>
        /// The value ends with a trailing space, so matching "YDoAutoScaleFreqError" without it
        /// fails.
        /// </summary>
        public const string YDoAutoScaleFreqError = "YDoAutoScaleFreqError ";

        public const string XScaleDivRmsDevm = "XScaleDivRmsDevm";
        public const string XScaleRefRmsDevm = "XScaleRefRmsDevm";
        public const string XScaleRefPosRmsDevm = "XScaleRefPosRmsDevm";
        public const string XScaleAutoRmsDevm = "XScaleAutoRmsDevm";
        public const string YScaleDivRmsDevm = "YScaleDivRmsDevm";
        public const string YScaleRefRmsDevm = "YScaleRefRmsDevm";
        public const string YScaleRefPosRmsDevm = "YScaleRefPosRmsDevm";
        public const string YScaleAutoRmsDevm = "YScaleAutoRmsDevm";
        public const string YDoAutoScaleRmsDevm = "YDoAutoScaleRmsDevm";

        public const string XScaleDivPeakDevm = "XScaleDivPeakDevm";
        public const string XScaleRefPeakDevm = "XScaleRefPeakDevm";
        public const string XScaleRefPosPeakDevm = "XScaleRefPosPeakDevm";
        public const string XScaleAutoPeakDevm = "XScaleAutoPeakDevm";
        public const string YScaleDivPeakDevm = "YScaleDivPeakDevm";
        public const string YScaleRefPeakDevm = "YScaleRefPeakDevm";
        public const string YScaleRefPosPeakDevm = "YScaleRefPosPeakDevm";
        public const string YScaleAutoPeakDevm = "YScaleAutoPeakDevm";
        /// <summary>
        /// The value orders the words as DoScaleAuto, unlike the identifier and the FreqError and
        /// RmsDevm counterparts.
        /// </summary>
        public const string YDoAutoScalePeakDevm = "YDoScaleAutoPeakDevm";

        public const string BlueToothPNSequenceLength = "BlueToothPNSequenceLength";
        public const string BlueToothSearchDesiredPattern = "BlueToothSearchDesiredPattern";
        public const string Iterationnumber = "Iterationnumber";

        /// <summary>
        /// YScalePerDivisionIQ has no X counterpart in this class.
        /// </summary>
        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";
    }
}
