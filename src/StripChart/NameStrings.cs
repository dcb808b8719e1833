/*
 * Holds the text keys under which strip chart settings, trace data, marker state and zoom history
 * are stored in, and looked up from, the measurement's data dictionary.
 * StripChartMarkerDataHandler, for example, indexes that dictionary with XRefLevel, XScalePerDiv,
 * SchMaxDuration, DataTrace, AcqPoints, CurrentSegment, MarkerYScpi and the zoom keys. Each key is
 * matched by its exact string, so editing a value moves the entry to a different key for every
 * reader and writer. Most members are static readonly fields, a few are compile-time constants,
 * and IsStop and Span are plain static fields that code could reassign at run time.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using BriroDor.Measurements;

namespace BriroDor.Measurements.StripChart
{
    public class NameStrings
    {
        public static readonly String YReferenceLevelUI = "Y Ref Level UI";
        /// <summary>
        /// XRefLevel is the time at the right edge of the visible chart window, and the marker
        /// handler derives its search window and zoom from it.
        /// </summary>
        public static readonly String XRefLevel = "X Ref Level";

        /// <summary>
        /// XScalePerDiv is the time per division; the visible window spans ten divisions and ends
        /// at XRefLevel.
        /// </summary>
        public static readonly String XScalePerDiv = "X Scale Per Div";
        /// <summary>
        /// SchMaxDuration is the length of the stored history, which the marker handler maps onto
        /// the trace from minus this value up to zero.
        /// </summary>
        public static readonly String SchMaxDuration = "Strip Chart Max Duration";

        public static readonly String XRefPosition = "X Ref Position";
        public static readonly String XAutoScale = "X Auto Scale";
        public static readonly String TotalSegment = "Total Segment";
        public static readonly String CurrentSegment = "Current Segment";
        public static readonly String FullScale = "Full Scale for X Scale";
        public static readonly String MaxReferenceLevel = "Max Reference Level";

        /// <summary>
        /// The marker handler reads its used capture time through a key from another class, so
        /// changing Used_CaptureTime here does not affect it.
        /// </summary>
        public static readonly String StartTime = "Start Time";
        public static readonly String StopTime = "Stop Time";
        public static readonly String CaptureTime = "CaptureTime";
        public static readonly String Used_CaptureTime = "Used CaptureTime";
        public static readonly String DeltaTime = "DeltaTime";
        public static readonly String StripChartTime = "Strip Chart History Time";
        public static readonly String ExpandMeter = "Expand Meter";


        /// <summary>
        /// DataTrace holds one float list per trace, and markers index into it by trace and point.
        /// </summary>
        public static readonly String DataTrace = "Data Trace";
        public static readonly String CurrentDataTrace = "Current Data Trace";
        public static readonly String DataTraceLength = "Data Trace Length";

        public static readonly String MaxDetectorPower = "Max Detector Power";
        public static readonly String CurrMaxDetectorPower = "Current Max Detector Power";
        public static readonly String CurrentDetectorPower = "Current Detector Power";
        public static readonly String AcqPoints = "Acq Points";
        /// <summary>
        /// Used_SweepTime and SweepTime hold strings that differ from those of Used_CaptureTime and
        /// CaptureTime, so all four name separate entries.
        /// </summary>
        public static readonly String Used_SweepTime = "Use Capture Time";
        public static readonly String SweepTime = "Capture Time";

        public static readonly String SelectedTrace = "Selected Trace";

        //TRACE_DATA
        public static readonly String TraceState = "Trace State";
        public static readonly String TraceDetectorMapping = "Trace Detector Mapping";

        //TRACE_QUERY
        public static readonly String BargraphState = "Bargraph State";
        public static readonly String BargraphDetectorMapping = "Bargraph Detector Mapping";

        //Limit Settings
        public static readonly String LimitAmplitude = "Limit Amplitude";
        public static readonly String LimitFail = "Limit Fail";
        public static readonly String LimitTest = "Limit Test";

        /// <summary>
        /// Lookups use the string value, not the field name, and these marker values differ from
        /// their field names.
        /// </summary>
        public static readonly String MarkerAbsXPosition = "SCHMarkerAbsXPosition";
        public static readonly String MarkerXIndex = "SCHMarkerXIndex";
        public static readonly String MarkerYPosition = "SCHMarkerYPosition";
        public static readonly String MarkerState = "SCHMarkerState";
        public static readonly String SelectedMarker = "RDTSelectedMarker";
        public static readonly String MarkerType = "SCHMarkerType";
        public static readonly String MarkerTrace = "SCHMarkerTrace";
        public static readonly String MarkerIntTraceArray = "Marker Int Trace Array";
        public static readonly String MarkerRefTrace = "SCHMarkerRefTrace";
        public static readonly String MarkerCoupling = "SCHMarkerCoupling";
        public static readonly String IsAnyMarkerOn = "SCHIsAnyMarkerOn";
        public static readonly String IsMarkerFctnOn = "SCHIsMarkerFctnOn";
        public static readonly String IsMarkerFctnOnArray = "Is Marker Function On Array";
        public static readonly String ContinuousPeakSearch = "Continuous Peak Search";
        /// <summary>
        /// MarkerYScpi receives a copy of the marker Y values when the handler syncs them.
        /// </summary>
        public static readonly String MarkerYScpi = "Marker Y Scpi";
        
        /// <summary>
        /// IsStop and Span lack readonly, so any assignment changes the key that every later lookup
        /// uses.
        /// </summary>
        public static String IsStop = "m_isPausing";
        public static readonly String StartStop = "Start Stop meas";
        public static String Span = "Span";


        /// <summary>
        /// MarkerZoomNum counts the zoom levels in use, while PrevXScalePerDiv and PrevXRef are
        /// arrays of the scale and reference saved before each zoom; slot 0 keeps the state from
        /// before the first zoom.
        /// </summary>
        public static readonly String MarkerZoomNum = "SCH Marker Zoom Number";
        public static readonly String PrevXScalePerDiv = "SCH Prev ScalePerDiv";
        public static readonly String PrevXRef = "SCH Prev XRef";
        public static readonly String MarkerZoom = "SCH Marker Zoom";
        public static readonly String PrevMarkerZoom = "SCH Previous Marker Zoom";
        public static readonly String MarkerZoomOff = "SCH Marker Zoom Off";

        /// <summary>
        /// Constants are copied into each compiled caller, so a change here reaches only code that
        /// is rebuilt. This value also contains non-ASCII characters that must match exactly.
        /// </summary>
        public const String MarkerDeltaToSpan = "Mkr∆→Span";

        public static readonly String ResetMaxHoldTime = "Reset Max Hold";
        public static readonly String InfiniteMaxHoldTime = "Infinite Max Hold Time";
        public static readonly String MaxHoldTime = "Max Hold Time";
        public static readonly String MaxHoldTimeType = "Max Hold Time Type";

        /// <summary>
        /// These search keys are constants as well, with the same rebuild rule.
        /// </summary>
        public const String MinSearch = "m_minSearch";
        public const String PeakSearch = "m_peakSearch";
        public const String NextPeak = "m_nextPeak";
        public const String NextPeakLeft = "m_nextLeft";
        public const String NextPeakRight = "m_nextRight";
        public static readonly String AutoAlignTypeSetting = "Auto Align Type Setting";
        /// <summary>
        /// The export keys and the import keys below come in parallel sets for amplitude
        /// corrections, limits, signal lists and traces.
        /// </summary>
        public static readonly String SCHExportSelectedAmptdCorr = "SCH Export Selected Amptd Corr";
        public static readonly String SCHExportSelectedLimit = "SCH Export Selected Limit";
        public static readonly String SCHExportSelectedSignalList = "SCH Export Selected Signal List";
        public static readonly String SCHExportSelectedTrace = "SCH Export Selected Trace";

        public static readonly String SCHImportSelectedAmptdCorr = "SCH Import Selected Amptd Corr";
        public static readonly String SCHImportSelectedLimit = "SCH Import Selected Limit";
        public static readonly String SCHImportSelectedSignalList = "SCH Import Selected Signal List";
        public static readonly String SCHImportSelectedTrace = "SCH Import Selected Trace";

        /// <summary>
        /// ClearTrace acts on the selected trace, while each numbered key names one fixed trace.
        /// </summary>
        public static readonly String ClearTrace = "Clear Selected Trace";
        public static readonly String ClearTrace1 = "Clear Trace 1";
        public static readonly String ClearTrace2 = "Clear Trace 2";
        public static readonly String ClearTrace3 = "Clear Trace 3";
        public static readonly String ClearAllTraces = "Clear All Traces";
        public static readonly String ClearTraces = "Clear Traces";

        public static readonly String StripChartCont = "Strip Chart Cont";

    }
}
