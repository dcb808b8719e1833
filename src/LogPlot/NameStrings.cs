/*
 * Holds the string keys used to look up parameters in the measurement's data dictionary, such as
 * the start and stop offsets, trace types and the ResultsUpdated flag that the serializer reads
 * and writes. Lookups use each string value, not the field name. Some values differ in spelling
 * from their field names, for example DisplayPoits holds "DisplayPoints" and MarkerRmsNoiseType
 * holds "MakerRmsNoiseType". These values must stay exactly as written to keep matching the
 * registered parameters. As static readonly fields, they are read at run time rather than inlined
 * into callers the way const values are.
 */
namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// A list of parameter names defined in FrameworkCore dependence
    /// </summary>
    public class NameStrings
    {
        #region FrameworkCore Parameters
        public static readonly string AutoTune = "AutoTune";
        public static readonly string CarrierPower = "CarrierPower";
        public static readonly string DecadeTable = "DecadeTable";
        /// <summary>
        /// Read by the serializer for AM compensation and SA conversion, and overwritten with a
        /// file's offsets on Log Plot import.
        /// </summary>
        public static readonly string StartOffset = "StartOffset";
        public static readonly string StopOffset = "StopOffset";
        /// <summary>
        /// Names an enum array parameter with one entry per trace; import sets the loaded trace's
        /// entry to View.
        /// </summary>
        public static readonly string TraceType = "TraceType";
        public static readonly string SelectedTrace = "SelectedTrace";
        public static readonly string FromTrace = "FromTrace";
        public static readonly string ToTrace = "ToTrace";
        public static readonly string TraceCopy = "TraceCopy";
        public static readonly string TraceExchange = "TraceExchange";
        public static readonly string Rbw = "Rbw";
        public static readonly string Vbw = "Vbw";
        public static readonly string RbwAuto = "RbwAuto";
        public static readonly string VbwAuto = "VbwAuto";
        public static readonly string VbwRbwRatio = "VbwRbwRatio";
        /// <summary>
        /// The stored value is "VbwRbwRationAuto", which differs from the field name; the
        /// dictionary lookup uses this value.
        /// </summary>
        public static readonly string VbwRbwRatioAuto = "VbwRbwRationAuto";
        public static readonly string SpanRbwRatio = "SpanRbwRatio";
        public static readonly string SpanRbwRatioAuto = "SpanRbwRatioAuto";
        public static readonly string SweepTime = "SweepTime";
        /// <summary>
        /// The value is "SweeTimeAuto"; the lookup uses this value, not the field name.
        /// </summary>
        public static readonly string SweepTimeAuto = "SweeTimeAuto";
        public static readonly string Detector = "Detector";
        /// <summary>
        /// Exported under the label "Meas Type". The serializer also writes that label from the
        /// trace's DANL flag, and import reads it back from that label.
        /// </summary>
        public static readonly string MeasType = "MeasType";
        public static readonly string Smoothing = "Smoothing";
        public static readonly string Filtering = "Filtering";
        public static readonly string Cancellation = "Cancellation";
        /// <summary>
        /// Exported with the label "Reference Trace".
        /// </summary>
        public static readonly string RefTrace = "RefTrace";
        public static readonly string Threshold = "Threshold";
        public static readonly string Overdrive = "Overdrive";

        /// <summary>
        /// Exported with the label "AM Rejection", the same label the trace's own AM rejection flag
        /// is written under.
        /// </summary>
        public static readonly string EnableAMRejection = "EnableAMRejection";
        public static readonly string AllowZeroAtten = "AllowZeroAtten";
        #endregion

        #region Log Plot Parameters
        public static readonly string TracePointsUI = "TracePointsUI";
        public static readonly string RefLockBwCrossover = "RefLockBwCrossover";

        public static readonly string SpuriousOffsetFrequencyList = "SpuriousOffsetFrequencyList";
        public static readonly string SpuriousPowerList = "SpuriousPowerList";
        public static readonly string SpuriousJitterList = "SpuriousJitterList";
        public static readonly string SpuriousYPositionList = "SpuriousYPositionList";
        public static readonly string SpuriousTableSelectedRowIndex = "SpuriousTableSelectedRowIndex";

        /// <summary>
        /// The value is "DisplayPoints" even though the field is named DisplayPoits.
        /// </summary>
        public static readonly string DisplayPoits = "DisplayPoints";
        public static readonly string LogPlotMarkerTrace = "LogPlotMarkerTrace";
        public static readonly string MarkerTable = "MarkerTable";
        public static readonly string DeltaMarkerScale = "DeltaMarkerScale";
        public static readonly string MarkerFunctionType = "MarkerFunctionType";
        public static readonly string MarkerRmsNoiseType = "MakerRmsNoiseType";
        public static readonly string MarkerBandSpan = "MarkerBandSpan";
        public static readonly string MarkerBandLeft = "MarkerBandLeft";
        public static readonly string MarkerBandRight = "MarkerBandRight";
        public static readonly string PeakSpurSearch = "PeakSpurSearch";
        public static readonly string NextSpurSearch = "NextSpurSearch";
        public static readonly string NextSpurRight = "NextSpurRight";
        public static readonly string NextSpurLeft = "NextSpurLeft";
        /// <summary>
        /// Set to true after a successful import to signal new results.
        /// </summary>
        public static readonly string ResultsUpdated = "ResultsUpdated";

        // LogPlot session
        public static readonly string MultiplierHandler = "MultiplierHandler";
        public static readonly string FftAvgNumFactor = "FftAvgNumFactor";
        public static readonly string DisplayBucketWidthLimit = "DisplayBucketWidthLimit";
        public static readonly string StaticLoMode = "StaticLoMode";
        public static readonly string LOModeList = "LOModeList";
        /// <summary>
        /// The value is "SpurRejectionFuctor"; callers must use this field rather than retyping the
        /// string.
        /// </summary>
        public static readonly string SpurRejectnFactor = "SpurRejectionFuctor";
        public static readonly string CombineFftRegionZeroAndOne = "CombineFftRegionZeroAndOne";

        // Low pass filter settings
        public static readonly string LowPassFilterState = "LowPassFilterState";
        public static readonly string LowPassFilterMargin = "LowPassFilterMargin";
        public static readonly string LowPassFilterMode = "LowPassFilterMode";

        /// <summary>
        /// Upper offset of the range that receives the 3.01 dB adjustment when an AM-compensated
        /// reference trace is exported.
        /// </summary>
        public static readonly string AmRejectionOffset = "AmRejectionOffset";

        public static readonly string SpurTable = "SpurTable";
        public static readonly string SpurThresholdFactor = "SpurThresholdFactor";
        public static readonly string SpurMinThreshold = "SpurMinThreshold";
        public static readonly string SpurSearchState = "SpurSearchState";

        public static readonly string ViewSwitch = "ViewSwitch";
        public static readonly string ViewSwitchNum = "ViewSwitchNum";

        /// <summary>
        /// Key for the limit trace array; no code here reads it.
        /// </summary>
        public static readonly string LimitTraceArray = "LimitTraceArray";
        
        #endregion
    }
}
