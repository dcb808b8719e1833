/*
 * Defines fixed string names as public static readonly fields on one class, in three groups: fake
 * names, graph names and other names. The class holds no state and no methods beyond these values.
 */
namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Every field is static readonly, so each value is set when the type initializes and cannot be
    /// reassigned, but none is a compile-time constant.
    /// </summary>
    public class NameStrings
    {
        // Fake names
        public static readonly string IfBw = "RhoIfBw";
        /// <summary>
        /// Most fake names carry the RhoCdma2k prefix; IfBw and SresFirstSlotNumber do not.
        /// </summary>
        public static readonly string TraceArray = "RhoCdma2kTraceArray";
        public static readonly string TraceSymbolWidth = "RhoCdma2kTraceSymbolWidth";
        public static readonly string SresFirstSlotNumber = "SresFirstSlotNumber";
        public static readonly string MarkerAbsXPosition = "RhoCdma2kMarkerAbsXPosition";
        public static readonly string IsAnyMarkerOn = "RhoCdma2kIsAnyMarkerOn";
        public static readonly string IsMarkerFctnOn = "RhoCdma2kIsMarkerFctnOn";
        public static readonly string FakeCenterFreq = "RhoCdma2kFakeCenterFreq";
        public static readonly string FakeSpan = "RhoCdma2kFakeSpan";
        public static readonly string FakeMarkerTrace = "RhoCdma2kFakeMarkerTrace";


        //graph names
        public static readonly string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
        /// <summary>
        /// Each graph field's string value is identical to its field name.
        /// </summary>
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

        // Other
        public static readonly string TriggerStep = "TriggerStepFordBm";
        /// <summary>
        /// These two values differ from their field names and end in dBm and Volt.
        /// </summary>
        public static readonly string TriggerStepLevel = "TriggerStepForVolt";
        /// <summary>
        /// This is the only value here containing spaces.
        /// </summary>
        public static readonly string AdcDitherState= "C2k rho AdcDitherState";
    }
}
