/*
 * Holds the string keys under which Monitor Spectrum parameters are registered in the data
 * dictionary. Code such as the marker handler passes these to SafeGet, so each value must stay
 * exactly as registered.
 */
namespace BriroDor.Measurements.MonitorSpectrum
{
    public class NameStrings
    {
        public static readonly string AutoScale = "MonitorSpecAutoScale";
        /// <summary>
        /// These key strings are matched verbatim, so changing their spelling breaks lookup of the
        /// registered parameter.
        /// </summary>
        public static readonly string VbwRbwRatio = "MonitorSpecVbwRbwRation";
        public static readonly string VbwRbwRatioAuto = "MonitorSpecVbwRbwRatioAuto";
        public static readonly string SpanRbwRatio = "MonitorSpecSpanRbwRation";
        public static readonly string SpanRbwRatioAuto = "MonitorSpecSpanRbwRatioAuto";
        public static readonly string SelectedTrace = "MonitorSpecSelectedTrace";
        public static readonly string TraceTypeArray = "MonitorSpecTraceTypeArray";
        public static readonly string TraceUpdateArray = "MonitorSpecTraceUpdateArray";
        public static readonly string TraceVisibleArray = "MonitorSpecTraceVisibleArray";
        /// <summary>
        /// Read by the marker handler and indexed by 0-based trace number to choose the detector
        /// for noise calculations.
        /// </summary>
        public static readonly string DetectorArray = "MonitorSpecDetectorArray";
        public static readonly string DetectorAutoArray = "MonitorSpecDetectorAutoArray";
        /// <summary>
        /// Unlike most keys here, the trace action keys carry no MonitorSpec prefix.
        /// </summary>
        public static readonly string ClearTraceAction = "ClearTraceAction";
        public static readonly string ClearAllTracesAction = "ClearAllTracesAction";

        public static readonly string MarkerIntTraceArray = "MarkerIntTraceArray";

        //Band Marker -- begin --
        public static readonly string MarkerFunctionType = "MonitorSpecMarkerFunctionType";
        
        public static readonly string MarkerFunctionDispY = "MonitorSpecMarkerDunctionDispY";

        public static readonly string MarkerBandSpan = "MonitorSpecMarkerBandSpan";
        
        public static readonly string MarkerBandLeft = "MonitorSpecMarkerBandLeft";
        
        public static readonly string MarkerBandRight = "MonitorSpecMarkerBandRight";

        public static readonly string IsMarkerFctnOn = "MonitorSpecIsMarkerFctnOn";
        //Band Marker -- end --


        //Arbitrary Gating
        public static readonly string GateViewVisible = "GateViewVisible";
        public static readonly string GateViewTrace = "GateViewTrace";

        public static readonly string NumValidBucket = "MonitorSpecNumValidBucket";

    }
}
