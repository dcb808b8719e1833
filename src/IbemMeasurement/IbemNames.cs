/*
 * Gathers the string keys for the IBEM measurement state, grouped by comments into SCPI and trace
 * keys, spec results, limits, markers, display and acquisition settings. Most keys are const, and
 * their text equals their name. The marker keys are static readonly and carry a "MonitorSpec"
 * prefix, except for MarkerIntTraceArray. A few other values differ from their names, such as
 * AcquisitionTime, whose value is "BTModeAcqTime", and Used_Span, whose value contains a space.
 */
using System;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary> string definitions for the IbemMeasurement
    /// </summary>
    public class IbemNames
    {
        // for scpi 
		public const string MeasMethod = "MeasMethod";
        public const string FftMeasMethod = "FftMeasMethod";

		/// <summary>
		/// These four keys identify the trace types the measurement exposes: RF envelope, spectrum,
		/// demodulated waveform and raw IQ data.
		/// </summary>
		public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string SpectrumTrace = "SpectrumTrace";
        public const string DemodWaveform = "DemodWaveform";
        public const string IqRawDataTrace = "IqRawDataTrace";

        public const string DetectType = "DetectType";
        public const string FftOverlapFactor = "FftOverlapFactor";
        public const string StandSetting = "StandSetting";

        public const string TxFrequency = "TxFrequency";

        // IBEM Spec Parameters
        public const string StartFrequency = "StartFrequency";

        /// <summary>
        /// Each key names one value, so ClearPeakHold and GuardInterval are separate entries.
        /// </summary>
        public const string ClearPeakHold = "ClearPeakHold";
        public const string GuardInterval = "GuardInterval";

        /// <summary>
        /// The band powers key is paired with per-band start and stop frequency keys further down,
        /// and with the Tx reference power and the ±1 MHz Tx power results.
        /// </summary>
        public const string BandPowers = "BandPowers";
        public const string TxRefPower = "TxRefPower";
        public const string Pos1MHzTxPower = "Pos1MHzTxPower";
        public const string Neg1MHzTxPower = "Neg1MHzTxPower";

        public const string BandPowersStartFreq = "BandPowersStartFreq";
        public const string BandPowersStopFreq = "BandPowersStopFreq";

        /// <summary>
        /// TxRefIndex and NumOfExceptions are keys for scalar results that sit beside the band
        /// power arrays.
        /// </summary>
        public const string TxRefIndex = "TxRefIndex";
        public const string NumOfExceptions = "NumOfExceptions";

        /// <summary>
        /// Each Max-prefixed key names its own entry, separate from the same-named key without the
        /// prefix, such as MaxTxRefPower beside TxRefPower.
        /// </summary>
        public const string MaxRFEnvPower = "MaxRFEnvPower";
        public const string MaxTxRefPower = "MaxTxRefPower";
        public const string MaxPos1MHzTxPower = "MaxPos1MHzTxPower";
        public const string MaxNeg1MHzTxPower = "MaxNeg1MHzTxPower";
        public const string MaxNumOfExceptions = "MaxNumOfExceptions";

        // Limit Parameters Description
        public const string LimitTestState = "LimitTestState";
        /// <summary>
        /// These limit keys cover a far limit, three near-limit variants and a relative limit. They
        /// are separate from the keys for the band-powers limit array and its test.
        /// </summary>
        public const string FarLimit = "FarLimit";
        public const string NearLimit = "NearLimit";
        public const string NearLimit4M = "NearLimit4M";
        public const string NearLimit5M = "NearLimit5M";
        public const string RelativeLimit = "RelativeLimit";
        public const string LimitBandPowers = "LimitBandPowers";
        public const string BandPowersLimitTest = "BandPowersLimitTest";

        // Marker Parameters
        public static readonly string MarkerIntTraceArray = "MarkerIntTraceArray";
        /// <summary>
        /// AcpMarkerParamsStateFactory uses MarkerIntTraceArray, MarkerFunctionType,
        /// MarkerBandSpan, MarkerBandLeft and MarkerBandRight as the Key of its arrays. Because
        /// these are static readonly rather than const, their values are read at run time and are
        /// not copied into callers at compile time.
        /// </summary>
        public static readonly string MarkerFunctionType = "MonitorSpecMarkerFunctionType";
        public static readonly string MarkerFunctionDispY = "MonitorSpecMarkerDunctionDispY";
        public static readonly string MarkerBandSpan = "MonitorSpecMarkerBandSpan";
        public static readonly string MarkerBandLeft = "MonitorSpecMarkerBandLeft";
        public static readonly string MarkerBandRight = "MonitorSpecMarkerBandRight";
        public static readonly string IsMarkerFctnOn = "MonitorSpecIsMarkerFctnOn";
        /// <summary>
        /// MarkerTraceNum is const and has no "MonitorSpec" prefix, unlike the static readonly
        /// marker keys above it.
        /// </summary>
        public const string MarkerTraceNum = "MarkerTraceNum";

        // spectorgram display state 
        public const string DisplayCF = "DisplayCF";
        /// <summary>
        /// DisplayCF and DisplayTime are grouped under the spectrogram display state.
        /// </summary>
        public const string DisplayTime = "DisplayTime";

        public const string PacketLength = "PacketLength";
        public const string Payload = "Payload";
        public const string PacketType = "PacketType";
        /// <summary>
        /// The key text is "BTModeAcqTime", not "AcquisitionTime", so any lookup must use the
        /// constant rather than the member name.
        /// </summary>
        public const string AcquisitionTime = "BTModeAcqTime";
        public const string SweepPointsAuto = "SweepPointsAuto";
        public const string CenterOfAcquisition = "CenterOfAcquisition";
        public const string SampleInterval = "SampleInterval";
        public const string SampleRate = "SampleRate";
        public const string ViewSelect = "ViewSelect";
        public const string ViewSelectNum = "ViewSelectNum";

        public const string EnvelopePoints = "EnvelopePoints";

        // PC2 span and delta frequency replacements
        public const string Used_Span = "Used Span";
        /// <summary>
        /// Both replacement keys contain spaces ("Used Span", "Delta Freq"), unlike the other keys
        /// in this class.
        /// </summary>
        public const string DeltaFreq = "Delta Freq";

        public const string FftPoints = "FftPoints";

        public const string DemodPoints = "DemodPoints";
        public const string DecimationRate = "DecimationRate";
        public const string CurrentBurst = "CurrentBurst";

        // Display Settings
        public const string ReferenceLevel_RF = "ReferenceLevel_RF";
        /// <summary>
        /// The suffixes _RF, _FFT and _Demod keep separate reference level, scale and auto-scale
        /// keys for each view.
        /// </summary>
        public const string ScalePerDivision_RF = "ScalePerDivision_RF";
        public const string YRefPosition_RF = "YRefPosition_RF";

        public const string DoYAutoScale_RF = "DoYAutoScale_RF";
        public const string YAutoScale_RF = "YAutoScale_RF";
        public const string DoYAutoScale_FFT = "DoYAutoScale_FFT";
        public const string YAutoScale_FFT = "YAutoScale_FFT";

        public const string ReferenceLevel_Demod = "ReferenceLevel_Demod";
        public const string ScalePerDivision_Demod = "ScalePerDivision_Demod";
        public const string YRefPosition_Demod = "YRefPosition_Demod";

        /// <summary>
        /// The X-axis keys are shared across views, except for the RF-envelope reference position
        /// and auto-scale keys, which carry their own _RfEnv suffix.
        /// </summary>
        public const string XReferenceValue = "XReferenceValue";
        public const string XScalePerDivision = "XScalePerDivision";
        public const string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "XAutoScale_RfEnv";
    }
}
