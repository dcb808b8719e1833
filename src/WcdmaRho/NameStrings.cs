/*
 * Gathers the fixed text names for the Rho WCDMA measurement in one class: logging and trace
 * names, marker and display names, dependency names and graph names. Nothing here holds state, and
 * each member is a string, so the text can be read through a field rather than retyped.
 */
namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>Name strings.</summary>
    public class NameStrings
    {
		public static readonly string IfBw = "RhoIfBw";								// data logging, uses the same name as MeasRho to keep them in sync

		/// <summary>
		/// Trace and marker names carry a RhoWcdma prefix in their text, except
		/// SresFirstSlotNumber.
		/// </summary>
		public static readonly string TraceArray = "RhoWcdmaTraceArray";
        public static readonly string TraceSymbolWidth = "RhoWcdmaTraceSymbolWidth";
        public static readonly string SresFirstSlotNumber = "SresFirstSlotNumber"; // Keep the same name for CM backward-compatibility.

        public static readonly string MarkerAbsXPosition = "RhoWcdmaMarkerAbsXPosition";

		public static readonly string IsAnyMarkerOn = "RhoWcdmaIsAnyMarkerOn";
		public static readonly string IsMarkerFctnOn = "RhoWcdmaIsMarkerFctnOn";
		public static readonly string FakeCenterFreq = "RhoWcdmaFakeCenterFreq";
		public static readonly string FakeSpan = "RhoWcdmaFakeSpan";
		public static readonly string FakeMarkerTrace = "RhoWcdmaFakeMarkerTrace";
		
		// Dependencies
		public const string RadioDeviceDepInfo = "RadioDeviceDepInfo";
		/// <summary>
		/// These dependency names are const, so their text is copied into calling code when it is
		/// compiled. A changed value therefore needs those callers rebuilt. Unlike the static
		/// readonly fields, they can also serve as attribute arguments and switch labels.
		/// </summary>
		public const string SyncTypeBtsDepInfo = "SyncTypeBtsDepInfo";
        public const string FrameCaptureIntervalSuperiorDepInfo = "FrameCaptureIntervalSuperiorDepInfo";
        public const string PrimaryScrambleCodeAutoDepInfo = "PrimaryScrambleCodeAutoDepInfo";
        public const string EvmMinByIQImbalanceDepInfo = "EvmMinByIQImbalanceDepInfo";
		public const string IQImbalanceFreqCompDepInfo = "IQImbalanceFreqCompDepInfo";
        public const string CaptureBufferOffsetDepInfo = "CaptureBufferOffsetDepInfo";

        /// <summary>
        /// Each graph value equals its field name letter for letter, including the spelling of
        /// GraphCompostieEvm.
        /// </summary>
        public static readonly string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
        public static readonly string GraphIqMeasuredMetrics = "GraphIqMeasuredMetrics";
        public static readonly string GraphCompositeMagError = "GraphCompositeMagError";
        public static readonly string GraphCompositePhaseError = "GraphCompositePhaseError";
        public static readonly string GraphCompostieEvm = "GraphCompostieEvm";
        public static readonly string GraphCodeDomainPower = "GraphCodeDomainPower";
        public static readonly string GraphCodeDomainMetrics = "GraphCodeDomainMetrics";
        public static readonly string GraphCaptureTimeSummary = "GraphCaptureTimeSummary";
        public static readonly string GraphSlotEvm = "GraphSlotEvm";
        public static readonly string GraphSlotPeakCde = "GraphSlotPeakCde";
        public static readonly string GraphSlotFreqError = "GraphSlotFreqError";
	}
}
