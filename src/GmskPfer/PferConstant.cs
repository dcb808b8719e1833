/*
 * Holds the string keys and numeric constants shared by the GMSK PFER measurement code. These
 * cover setup and limit parameter names, result names, display keys, dependency-info keys, and the
 * trace and scaling numbers. Every member is a public const field, so its value is compiled into
 * any code that uses it, and a change only takes effect once that code is rebuilt. The marker
 * handler in this document reads TraceDelayTime from the data dictionary. It also uses
 * IQ_TRACE_OFFSET and IQ_POINTS_PER_SYMBOL to convert between marker positions and trace point
 * indices, in both directions.
 */
using System;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// Setup and limit parameter names. The phase error limits come in BTS and MS pairs, while the
    /// frequency error limit is split further into BTS, mBTS, pBTS and MS entries.
    /// </summary>
    public class NameString
    {
        public const string InfoBw = "Pfer InfoBw";
        public const string LimitTest = "Limit Test";
        public const string LimitRmsPhaseErrBts = "RMS Phase Error Limit for BTS";
        public const string LimitRmsPhaseErrMs = "RMS Phase Error Limit for MS";
        public const string LimitPeakPhaseErrBts = "Peak Phase Error Limit for BTS";
        public const string LimitPeakPhaseErrMs = "Peak Phase Error Limit for MS";
        public const string LimitFreqErrBts = "Frequency Error Limit for BTS";
        public const string LimitFreqErrMBts = "Frequency Error Limit for mBTS";
        public const string LimitFreqErrPBts = "Frequency Error Limit for pBTS";
        public const string LimitFreqErrMs = "Frequency Error Limit for MS";
        public const string LoMode = "LoMode";
    }

    /// <summary>
    /// Result key names. The Avg and Max scalar keys form matching pairs for RMS phase, peak phase,
    /// peak symbol position, frequency error, I/Q offset and T0 offset. Some keys, such as the used
    /// burst offset and width, are camelCase identifiers rather than spaced phrases, so lookups
    /// must use these constants rather than retyped text.
    /// </summary>
    public class NameStringResult
    {
        public const string AvgRmsPhaseError = "Average RMS Phase Error";
        public const string AvgPeakPhaseError = "Average Peak Phase Error";
        public const string AvgPeakPhaseErrSymbol = "Average Peak Phase Error Symbol Position";
        public const string AvgFrequencyError = "Average Frequency Error";
        public const string AvgIqOffset = "I/Q Origin Offset";
        public const string TracePhaseSample = "Trace Phase Sample";
        public const string TraceBit0Offset = "Trace Bit0 Decision Offset";
        public const string TraceSyncStart = "Trace Sync Start";
        public const string TraceTimeSample = "Trace Time Sample";
        public const string AvgT0OffsetTime = "Average T0 Offset";
        public const string MaxRmsPhaseError = "Maximum RMS Phase Error";
        public const string MaxPeakPhaseError = "Maximum Peak Phase Error";
        public const string MaxPeakPhaseErrSymbol = "Maximum Peak Phase Error Symbol Position";
        public const string MaxFrequencyError = "Maximum Frequency Error";
        public const string MaxIqOffset = "Maximum I/Q Origin Offset";        
        public const string MaxT0OffsetTime = "Maximum T0 Offset";
        public const string TscAutoDetected = "TscAutoDetected";
        public const string UsedBurstOffsetInSamples = "usedBurstOffsetInSamples";
        public const string UsedBurstWidthInSamples = "usedBurstWidthInSamples";
        public const string MidambleOffset = "MidambleOffset";
        public const string MidambleLength = "MidambleLength";
        public const string ScalarResults1 = "Scalar Results n=1";
        public const string PhaseErrorTrace = "Phase Error Trace";
        public const string PhaseErrorWithFreqTrace = "Phase Error with Freq Trace";
        public const string LogMagnitudeTrace = "Log Magnitude Trace";
        public const string IQTrace = "I/Q Trace";
        public const string DemodBits = "Demod Bits";
        public const string PassFailArray = "Pass Fail Array";
        public const string ScalarResults8 = "Scalar Results n=8";
		public const string PassFail = "Total Pass Fail";
		public const string PassFailRmsPhaseErr = "PassFailRmsPhaseErr";
		public const string PassFailPeakPhaseErr = "PassFailPeakPhaseErr";
		public const string PassFailFreqErr = "PassFailFreqErr";
		/// <summary>
		/// PferMarkerDataHandler reads this key as a double parameter. It subtracts the value from
		/// RF envelope marker positions before scaling them to sample indices, and adds it back
		/// after a peak search, so both directions depend on this one key.
		/// </summary>
		public const string TraceDelayTime = "TraceDelayTime";		
    }

    /// <summary>
    /// Display state keys. The X and Y scale keys come in parallel sets for reference,
    /// per-division, reference position and auto, and each of those values ends with an underscore.
    /// </summary>
    public class NameStringDisplay
    {
        public const string ViewSelect = "Current View";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string VecConstln = "VectConstln";
        public const string BitDots = "BitDots";
        public const string YScaleRef = "YScaleRef_";
        public const string YScaleDiv = "YScaleDiv_";
        public const string YScaleRefPos = "YScaleRefPos_";
        public const string YScaleAuto = "YScaleAuto_";
        public const string XScaleRef = "XScaleRef_";
        public const string XScaleDiv = "XScaleDiv_";
        public const string XScaleRefPos = "XScaleRefPos_";
        public const string XScaleAuto = "XScaleAuto_";
        public const string GraphIqMeasuredPolarVector = "GraphIqMeasuredPolarVector";
        public const string GraphIqMeasuredResultMetrics = "GraphIqMeasuredResultMetrics";

        /// <summary>
        /// These quad-view entries hold readable titles such as "Phase Error", whereas
        /// GraphQuadResultMetrics and GraphDataBits hold identifier-style names.
        /// </summary>
        public const string GraphQuadPhaseError = "Phase Error";
        public const string GraphQuadPhaseErrorWithFreq = "Phase Error w/Freq";
        public const string GraphQuadRfEnvelope = "RF Envelope";
        public const string GraphQuadResultMetrics = "GraphQuadResultMetrics";
        public const string GraphDataBits = "GraphDataBits";
        
        public const string PolarGraphTitle = "I/Q Measured Polar Vector";                
        public const string LimitRmsPhaseErrLabel = "RMS Phase Error";
        public const string LimitPeakPhaseErrLabel = "Peak Phase Error";
        public const string LimitFreqErrLabel = "Freq Error";
        public const string YScaleRefLabel = "Y Ref Value";
        public const string YScaleDivLabel = "Y Scale/Div";
        public const string XScaleRefLabel = "X Ref Value";
        public const string XScaleDivLabel = "X Scale/Div";
        public const string YScaleDivNewValue = "YScaleDivNewValue_";
        public const string YScaleRefNewValue = "YScaleRefNewValue_";
        public const string YNeedScaleChange = "YNeedScaleChange_";
        public const string RestartAutoScale = @"RestartAutoScale";
    }

    /// <summary>
    /// Dependency-info keys; each value is the same text as its member name.
    /// </summary>
    public class NameStringDepInfo
    {
        public const string RadioDeviceDepInfo = "RadioDeviceDepInfo";
        public const string PreselAdjustDepInfo = "PreselAdjustDepInfo";
        public const string SignalInputDepInfo = "SignalInputDepInfo";
        public const string InputCouplingDepInfo = "InputCouplingDepInfo";
        public const string AverageStateDepInfo = "AverageStateDepInfo";
        public const string AverageNumberDepInfo = "AverageNumberDepInfo";
        public const string AverageModeDepInfo = "AverageModeDepInfo";
        public const string AverageTypeDepInfo = "AverageTypeDepInfo";
        public const string BurstSyncTypeDepInfo = "BurstSyncTypeDepInfo";
    }

    public class PferConstant
    {
        public const int NUM_OF_MEAS_TRACES = 9;

		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.005;
        public const double TIME_SLOT_ON_CAPTURE_TIME = 0.0009;

        /// <summary>
        /// Three invalid-result values: a double and an int of equal magnitude, and a separate,
        /// much larger negative double for frequency results.
        /// </summary>
        public const double INVALID_RESULT_VALUE = -999.0;
        public const int INVALID_RESULT_INT_VALUE = -999;
        public const double INVALID_FREQ_RESULT_VALUE = -9.99e9;

        // 0.5 for middle of symbol
        public const double IQ_TRACE_OFFSET = 0.5;

        /// <summary>
        /// Together with IQ_TRACE_OFFSET this maps a symbol position to an I/Q trace point as
        /// (symbol - 0.5) * 10, so symbol 3.5 becomes point 30, and peak searches apply the
        /// inverse. It is declared double, so the marker arithmetic stays floating-point.
        /// </summary>
        public const double IQ_POINTS_PER_SYMBOL = 10;

        // t0 is at middle of symbol type
        // points shall be 5.5, 5 will average back and forwards 0.5 symbol        
        public const int FIRST_DECISION_POINT_OFFSET = 5;

        // some good old days magic numbers for traces
        public const int INDEX_PHASE_ERROR_TRACE = 2;
        public const int INDEX_PHASE_ERROR_WITH_FREQ_TRACE = 3;
        public const int INDEX_LOG_MAGNITUDE_TRACE = 4;
        public const int INDEX_IQ_CONSTELLATION_TRACE = 5;
        public const int INDEX_DEMOD_BITS = 6;

        public const int NUM_OF_DIVS = 10;
        /// <summary>
        /// The marker handler's SCPI paths spell out this same count as the literal
        /// MARKer&lt;12&gt;.
        /// </summary>
        public const int NUM_OF_MARKERS = 12;
    }
}
