/*
 * Collects named string values for a disturbance analyzer measurement: axis and scale settings,
 * trace and marker settings, start and pause controls, import and export choices, and
 * result-header fields. It also covers the sorted, unsorted and exception disturbance lists, plus
 * sorting, zoom, click-rate and limit settings. Every member is static: most are static readonly,
 * four are const, and Stop and Span are writable static fields. Code can refer to a setting
 * through a field here instead of retyping its text, so the text is defined once and every reader
 * gets the same value.
 */
using System;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// An ordinary, non-static class, so it can be instantiated or inherited even though it
    /// declares only static members; its static fields are initialized before any of them is first
    /// read.
    /// </summary>
    public class NameStrings
    {
        public static readonly string YReferenceLevelUI = "Y Ref Level UI";
        public static readonly string XRefLevel = "X Ref Level";

        /// <summary>
        /// X-axis scale, reference and auto-scale settings, plus a maximum duration. String
        /// equality in C# is ordinal and case-sensitive, so text typed elsewhere as "x scale per
        /// div" would not equal XScalePerDiv.
        /// </summary>
        public static readonly string XScalePerDiv = "X Scale Per Div";
        public static readonly string DanMaxDuration = "Dan Max Duration";
        public static readonly string XRefPosition = "X Ref Position";
        public static readonly string XAutoScale = "X Auto Scale";

        /// <summary>
        /// Segment counters and timing values. FullScale's text is "Full Scale for X Scale", which
        /// differs from its field name, so search by the text when tracing where it appears.
        /// </summary>
        public static readonly string TotalSegment = "Total Segment";
        public static readonly string CurrentSegment = "Current Segment";
        public static readonly string FullScale = "Full Scale for X Scale";
        public static readonly string MaxReferenceLevel = "Max Reference Level";
        public static readonly string Duration = "Duration";
        public static readonly string RemainingTime = "Remaining Time";

        // Define a name for the dan data trace.
        public static readonly string DataTrace = "Dan Data Trace";
        public static readonly string SmoothTrace = "Smooth Data Trace";

        /// <summary>
        /// Trace length, acquisition and detector settings. IsAnyMarkerOn is one of several values
        /// that start with "SCH"; that prefix is part of the text and must be kept in any copy of
        /// it.
        /// </summary>
        public static readonly string DataTraceLength = "Data Trace Length";
        public static readonly string AcqPoints = "Acq Points";
        public static readonly string MeasTime = "Meas Time";
        public static readonly string TraceState = "Trace State";
        public static readonly string TraceDetector = "Trace Detector";
        public static readonly string MarkerIntTraceArray = "Marker Int Trace Array";
        public static readonly string IsAnyMarkerOn = "SCHIsAnyMarkerOn";
        public static readonly string IsMarkerFctnOnArray = "Is Marker Function On Array";
        public static readonly string ContinuousPeakSearch = "Continuous Peak Search";

        /// <summary>
        /// Marker readout and marker zoom values; PrevXScalePerDiv and PrevXRef sit beside the zoom
        /// entries as separate values from XScalePerDiv and XRefPosition above.
        /// </summary>
        public static readonly string MarkerYScpi = "Marker Y Scpi";
        public static readonly string MarkerZoomNum = "SCH Marker Zoom Number";
        public static readonly string PrevXScalePerDiv = "SCH Prev ScalePerDiv";
        public static readonly string PrevXRef = "SCH Prev XRef";
        public static readonly string MarkerZoom = "SCH Marker Zoom";
        public static readonly string PrevMarkerZoom = "SCH Previous Marker Zoom";
        public static readonly string MarkerZoomOff = "SCH Marker Zoom Off";

        /// <summary>
        /// Unlike its neighbours, Stop is neither readonly nor const, so any code may reassign it,
        /// and every later read sees the new text. Its value is "m_isPausing", not the word Stop.
        /// </summary>
        public static string Stop = "m_isPausing";
        public static readonly string StartStop = "Start Stop meas";
        public static readonly string ResumePause = "Resume Pause meas";
        public static readonly string StartAnalysis = "Start Analysis";
        /// <summary>
        /// These field names begin with m_ while their values do not; the reverse holds for Stop
        /// and the three constants below, whose values begin with m_ and whose names do not.
        /// </summary>
        public static readonly string m_isResume = "Resume";
        public static readonly string m_isStart = "Start";
        public static readonly string ShowAnalysisGraph = "Show Analysis Graph";

        /// <summary>
        /// These are const, so their text is compiled into every assembly that uses them and can
        /// appear in switch case labels or attribute arguments. Changing one requires recompiling
        /// those assemblies, unlike the static readonly fields, which are read at run time.
        /// </summary>
        public const string MinSearch = "m_minSearch";
        public const string NextPeak = "m_nextPeak";
        public const string PeakSearch = "m_peakSearch";

        /// <summary>
        /// Contains the non-ASCII characters ∆ and →, so the source file must be saved in an
        /// encoding that keeps them, such as UTF-8, or the constant's text changes.
        /// </summary>
        public const string MarkerDeltaToSpan = "Mkr∆→Span";

        /// <summary>
        /// Writable like Stop; reassigning Span changes the value for all code that reads it
        /// afterwards.
        /// </summary>
        public static string Span = "Span";

        /// <summary>
        /// Data type, amplitude correction and trace choices kept separately for export and for
        /// import, so each direction holds its own selection.
        /// </summary>
        public static readonly string DANExportDataType = "DAN Export Data Type";
        public static readonly string DANExportSelectedAmptdCorr = "DAN Export Selected Amptd Corr";
        public static readonly string DANExportSelectedTrace = "DAN Export Selected Trace";
        public static readonly string DANImportDataType = "DAN Import Data Type";
        public static readonly string DANImportSelectedAmptdCorr = "DAN Import Selected Amptd Corr";
        public static readonly string DANImportSelectedTrace = "DAN Import Selected Trace";

        /// <summary>
        /// Header text fields and on/off states for the parts a measurement result includes: setup,
        /// disturbance list and disturbance trace.
        /// </summary>
        public static readonly string MeasResultHeaderTitle = "Meas Result Header Title";
        public static readonly string MeasResultHeaderClient = "Meas Result Header Client";
        public static readonly string MeasResultHeaderOperator = "Meas Result Header Operator";
        public static readonly string MeasResultHeaderProductDesc = "Meas Result Header Product Desc";
        public static readonly string MeasResultHeaderComment = "Meas Result Header Comment";
        public static readonly string MeasResultMeasSetupState = "Meas Result Meas Setup State";
        public static readonly string MeasResultDisturbanceListState = "Meas Result Disturbance List State";
        public static readonly string MeasResultDisturbanceTraceState = "Meas Result Disturbance Trace State";

        /// <summary>
        /// Per-disturbance list fields. DisturbanceAnalyzerCont's text is "Strip Chart Cont", which
        /// shares no words with its name.
        /// </summary>
        public static readonly string DisturbanceAnalyzerCont = "Strip Chart Cont";
        public static readonly string SelectedDist = "Selected Disturbance";
        public static readonly string DistListLoaded = "Disturbance List Loaded";
        public static readonly string NumberOfDists = "Number Of Disturbance";
        public static readonly string DistListPkAmptd = "Disturbance List Peak Amptd";
        public static readonly string DistListQpdAmptd = "Disturbance List Qpd Amptd";
        public static readonly string DistListComment = "Disturbance List Comment";
        public static readonly string DistListTime = "Disturbance List Time";
        public static readonly string DistListDate = "Disturbance List Date";
        public static readonly string DistDuration = "Disturbance Duration";
        public static readonly string TypeOfDist = "Type Of Disturbance";
        public static readonly string DistListSelect = "Disturbance List Select";
        public static readonly string DistLocation = "Disturbance Location";
        public static readonly string TraceLength = "Disturbance Trace Length";
        public static readonly string ExceptionKey = "Disturbance Exception Key";
        public static readonly string Milisecond = "Disturbance Milisecond";
        public static readonly string DistRelativeTime = "Disturbance Relative Time";

        /// <summary>
        /// Fourteen values mirroring fields of the list above, each with "Unsorted" in front of the
        /// matching text; SelectedDist, DistListLoaded and DisturbanceAnalyzerCont have no unsorted
        /// counterpart.
        /// </summary>
        public static readonly string UnsortedDistListComment = "Unsorted Disturbance List Comment";
        public static readonly string UnsortedDistListTime = "Unsorted Disturbance List Time";
        public static readonly string UnsortedDistListDate = "Unsorted Disturbance List Date";
        public static readonly string UnsortedDistListSelect = "Unsorted Disturbance List Select";
        public static readonly string UnsortedNumberOfDists = "Unsorted Number Of Disturbance";
        public static readonly string UnsortedDistListPkAmptd = "Unsorted Disturbance List Peak Amptd";
        public static readonly string UnsortedDistListQpdAmptd = "Unsorted Disturbance List Qpd Amptd";
        public static readonly string UnsortedDistDuration = "Unsorted Disturbance Duration";
        public static readonly string UnsortedTypeOfDist = "Unsorted Type Of Disturbance";
        /// <summary>
        /// These two values begin with a space, unlike every other value in the class. Ordinal
        /// comparison counts that space, so "Unsorted Disturbance Location" without it would not
        /// equal UnsortedDistLocation.
        /// </summary>
        public static readonly string UnsortedDistLocation = " Unsorted Disturbance Location";
        public static readonly string UnsortedTraceLength = " Unsorted Disturbance Trace Length";
        public static readonly string UnsortedExceptionKey = "Unsorted Disturbance Exception Key";
        public static readonly string UnsortedMilisecond = "Unsorted Disturbance Milisecond";
        public static readonly string UnsortedDistRelativeTime = "Unsorted Disturbance Relative Time";

        /// <summary>
        /// Sorting options and actions: automatic sorting, sort order, sort key, and the values for
        /// sorting or deleting every entry.
        /// </summary>
        public static readonly string AutoSort = "Auto Sort";
        public static readonly string SortOrder = "Sort Order";
        public static readonly string SortDisturbances = "Sort Disturbances";
        public static readonly string SortByDetectorAmptd = "Sort By Detector Amptd";
        public static readonly string PerformDistSorting = "Perform Disturbance Sorting";
        public static readonly string SortBy = "Sort By";
        public static readonly string DeleteAllDists = "Delete All Diturbances";

        /// <summary>
        /// Zoom on a selected disturbance; DistZoomOutPrevStart and DistZoomOutPrevStop form a
        /// start and stop pair.
        /// </summary>
        public static readonly string SelectedDistZoom = "Selected Disturbance Zoom";
        public static readonly string DistZoomOut = "Disturbance Zoom Out";
        public static readonly string DistAtFullZoom = "Disturbance At Full Zoom";
        public static readonly string DistZoomNum = "Disturbance Zoom Num";
        public static readonly string DistZoomOutPrevStart = "Disturbance Zoom Out Prev Start";
        public static readonly string DistZoomOutPrevStop = "Disturbance Zoom Out Prev Stop";
        public static readonly string Correction = "Amplitude Correction";
        /// <summary>
        /// Click-rate Lq settings with factor f and click limit. Each is paired with a separate
        /// State value, so the setting and whether it is on are held apart.
        /// </summary>
        public static readonly string ClickRateLq = "Click Rate Lq";
        public static readonly string ClickRateLqType = "Click Rate Lq Type";
        public static readonly string ClickRateLqState = "Click Rate Lq State";
        public static readonly string Factorf = "Factor f";
        public static readonly string ClickLimit = "Click Limit";
        public static readonly string ClickLimitState = "Click Limit State";
        /// <summary>
        /// Limit choice between CISPR and user limits, with frequency range and terminal type.
        /// SavedLimitState sits beside LimitState as a second on/off value.
        /// </summary>
        public static readonly string LimitSelection = "Limit Selection";
        public static readonly string CisprLimit = "Cispr Limit";
        public static readonly string UserLimit = "User Limit";
        public static readonly string FrequencyRange = "Frequency Range";
        public static readonly string TerminalType = "Terminal Type";
        public static readonly string Limit = "Limit";
        public static readonly string LimitState = "Limit State";
        public static readonly string SavedLimitState = "Saved Limit State";
        public static readonly string LqLimit = "Lq Limit";
        public static readonly string AttenuationState = "Attenuation State";
        public static readonly string Frequency = "Frequency";
        public static readonly string Attenuation = "Attenuation";
        public static readonly string DisplaySetupTable = "Display Setup Table";

        /// <summary>
        /// Time units as plain words; each text equals its field name.
        /// </summary>
        public static readonly string Hours = "Hours";
        public static readonly string Minutes = "Minutes";
        public static readonly string Seconds = "Seconds";

        /// <summary>
        /// Indicator line and view selection for the disturbance display.
        /// </summary>
        public static readonly string DistIndicatorLine = "Disturbance Indicator Line";
        public static readonly string View = "View";

        // Exception Disturbance
        public static readonly string ExceptionDistListPkAmptd = "Exception Disturbance List Peak Amptd";
        /// <summary>
        /// With ExceptionDistListPkAmptd above, nine values whose texts start with "Exception" and
        /// cover amplitude, duration, location, trace length, relative time, date, time and
        /// milliseconds. Unlike the main list, there are no comment, select, type, count or key
        /// values.
        /// </summary>
        public static readonly string ExceptionDistListQpdAmptd = "Exception Disturbance List Qpd Amptd";
        public static readonly string ExceptionDistDuration = "Exception Disturbance Duration";
        public static readonly string ExceptionDistLocation = "Exception Disturbance Location";
        public static readonly string ExceptionTraceLength = "Exception Disturbance Trace Length";
        public static readonly string ExceptionDistRelativeTime = "Exception Disturbance Relative Time";
        public static readonly string ExceptionDistDate = "Exception Disturbance Date";
        public static readonly string ExceptionDistTime = "Exception Disturbance Time";
        public static readonly string ExceptionDistMilisecond = "Exception Disturbance Milisecond";

        /// <summary>
        /// Unit of the Y axis, standing alone at the end of the class.
        /// </summary>
        public static readonly string YAxisUnit = "Y Axis Unit";
    }
}
