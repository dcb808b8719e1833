/*
 * Gathers string constants shared across measurements into plain classes grouped by area: trigger
 * and marker settings, X and Y axis scale settings, unit labels, result and parameter names,
 * filter labels and phase-noise tracking settings. Every member is a compile-time const string, so
 * code in other assemblies gets the text copied in when it builds, and a change here reaches that
 * code only after it is rebuilt. Nothing holds state or runs. The classes relate only in that some
 * texts recur, such as the trigger names held identically in two of them.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// Trigger setting names. Each value equals its field name, and all seven also appear with the
    /// same text in CommonKeyStrings, so either class yields the same string.
    /// </summary>
    public class CommonUiNames
    {
        public const string TriggerSource = "TriggerSource";
        public const string AutoTriggerState = "AutoTriggerState";
        public const string AutoTrigger = "AutoTrigger";

        public const string RfBurstTriggerLevel = "RfBurstTriggerLevel";
        public const string RfBurstTriggerSlope = "RfBurstTriggerSlope";
        public const string RfBurstTriggerDelay = "RfBurstTriggerDelay";
        public const string RfBurstTriggerDelayState = "RfBurstTriggerDelayState";
    }

    /// <summary>
    /// Marker setting names. Most values equal their field name, but anything comparing strings
    /// sees only the text, never the field name.
    /// </summary>
    public class CommonMarkerNames
    {
        public const string MarkerAbsX = "MarkerAbsX";
        public const string MarkerChip = "MarkerChip";
        public const string MarkerSymbol = "MarkerSymbol";
        /// <summary>
        /// MarkerX is the one marker field whose text differs from its name: it holds
        /// "MarkerXValue", matching the spelling of MarkerYValue.
        /// </summary>
        public const string MarkerX = "MarkerXValue";
        public const string MarkerXPosition = "MarkerXPosition";
        public const string SelectedMarker = "SelectedMarker";
        public const string MarkerYValue = "MarkerYValue";
        public const string MarkerYImagValue = "MarkerYImagValue";  // Keep for now since NFC needs.
        public const string MarkerTypeEnum = "MarkerTypeEnum";
        public const string MarkerTraceEnum = "MarkerTraceEnum";


        public const string ReferenceTo = "ReferenceTo";
        public const string MarkerState = "MarkerState";
        public const string IsAnyMarkerOn = "IsAnyMarkerOn";
        public const string CoupleMarkers = "CoupleMarkers";
        public const string ContinuousPeakSearch = "ContinuousPeakSearch";
        public const string MarkerOnOff = "MarkerOnOff"; // Now param for GlobalMarkerOn/Off

    }

    /// <summary>
    /// Axis scale names come in sets of four (Div, Ref, RefPos, Auto), one set each for Mag, Phase
    /// and Evm, followed by the Y-axis set.
    /// </summary>
    public class CommonKeyStrings
    {
        public const string XScaleDivMag = "XScaleDivMag";
        public const string XScaleRefMag = "XScaleRefMag";
        public const string XScaleRefPosMag = "XScaleRefPosMag";
        public const string XScaleAutoMag = "XScaleAutoMag";

        public const string XScaleDivPhase = "XScaleDivPhase";
        public const string XScaleRefPhase = "XScaleRefPhase";
        public const string XScaleRefPosPhase = "XScaleRefPosPhase";
        public const string XScaleAutoPhase = "XScaleAutoPhase";

        public const string XScaleDivEvm = "XScaleDivEvm";
        public const string XScaleRefEvm = "XScaleRefEvm";
        public const string XScaleRefPosEvm = "XScaleRefPosEvm";
        public const string XScaleAutoEvm = "XScaleAutoEvm";

        // Y-Axis Scale
        public const string YRefValue = "YRefValue";
        public const string YScalePerDiv = "YScalePerDiv";
        public const string YRefPosition = "YRefPosition";
        public const string YAutoScaling = "YAutoScaling";

        // Guiding Expected Markers key
        public const string YExpectedValue = "YExpectedValue";

        /// <summary>
        /// These are the same seven trigger texts as in CommonUiNames. Editing one copy without the
        /// other would make the two classes give different strings for one setting.
        /// </summary>
        public const string TriggerSource = "TriggerSource";
        public const string AutoTriggerState = "AutoTriggerState";
        public const string AutoTrigger = "AutoTrigger";

        public const string RfBurstTriggerLevel = "RfBurstTriggerLevel";
        public const string RfBurstTriggerSlope = "RfBurstTriggerSlope";
        public const string RfBurstTriggerDelay = "RfBurstTriggerDelay";
        public const string RfBurstTriggerDelayState = "RfBurstTriggerDelayState";

        /// <summary>
        /// The value drops the Flag suffix: the text is "DirtyMarker".
        /// </summary>
        public const string DirtyMarkerFlag = "DirtyMarker";

        public const string IFGain = "IFGain";
        public const string IFGainAuto = "IFGainAuto";
        /// <summary>
        /// From here several values hold spaces or slashes, such as "Integ BW", "Data Storage" and
        /// "PSD Unit", so the text is not the field name.
        /// </summary>
        public const string IntegBw = "Integ BW";
        public const string GateMethod = "GateMethod";
        /// <summary>
        /// The text is "MeasSweepTypeUI", which carries a Meas prefix that the field name lacks.
        /// </summary>
        public const string SweepTypeUI = "MeasSweepTypeUI";
        public const string DataStorage = "Data Storage";
        public const string PsdUnit = "PSD Unit";


        /// <summary>
        /// The text keeps its slashes and space exactly: "MEAS/READ/FETC Results".
        /// </summary>
        public const string MeasReadFetchResults = "MEAS/READ/FETC Results";

        public const string FilterAlpha = "Filter Alpha";
        public const string FilterType = "Filter Type";
        public const string InfoBw = "Info BW";
        public const string RrcFilter = "RRC Filter";

        public const string MEqualizerMode = "MEqualizer Mode";
        public const string IQImbalanceFreqComp = "IQ Imbalance Freq Comp";
    }

    /// <summary>
    /// Use the below stings when one has to use Execute SCPI using the Afun
    /// </summary>
    public class CommonAfunStrings
    {
        /// <summary>
        /// The slash and spaces are part of the value: "Avg/Hold Number".
        /// </summary>
        public const string AverageHoldNumber = "Avg/Hold Number";
    }

    public class CommonResultKeyStrings
    {
        public const string ResultTraceArray = "ResultTraceArray";
    }

    public class CommonUnitStrings
    {
        // Common Unit strings

        public const string Degrees = "\u00B0";
        /// <summary>
        /// Degrees is the single character U+00B0. DegreesRms and DegreesPeak append "rms" and "Pk"
        /// to that same sign, while PercentPeak uses lowercase "pk", so the casing of peak differs
        /// between the two families.
        /// </summary>
        public const string DegreesRms = "\u00B0rms";
        public const string DegreesPeak = "\u00B0Pk";
        public const string Chips = "chips";
        public const string Percent = "%";
        public const string PercentRms = "%rms";
        public const string PercentPeak = "%pk";
        public const string Bits = "bits";
        public const string Symbols = "symbols";
        public const string Symb = "symb";
        public const string Sps = "sps";
        public const string Ppm = "ppm";
        public const string Slots = "slots";
        public const string Frames = "frames";
        public const string Db = "dB";
        public const string Dbc = "dBc";
        public const string Dbm = "dBm";
        public const string DbmHz = "dBm/Hz";
        public const string DbmMhz = "dBm/MHz";
        public const string DbcHz = "dBc/Hz";
        /// <summary>
        /// DbUs places U+00B5 before "s", giving a per-microsecond label after "dB/".
        /// </summary>
        public const string DbUs = "dB/\u00B5s";
        public const string Blocks = "Blocks";
        public const string Rad = "rad";
        public const string Ma = "mA";
        public const string Hertz = "Hz";
        public const string MHertz = "MHz";
        /// <summary>
        /// Ohm holds the literal Ω character rather than an escape, so the source file's encoding
        /// must preserve it.
        /// </summary>
        public const string Ohm = "Ω";
        public const string Sec = "s";
        public const string Carrier = "carr";
        public const string Subcarriers = "subcarriers";
        public const string Samples = "samples";
    }

    /// <summary>
    /// ScrambleCode and ScrambleCodeHex differ only by the trailing word "Hex" in their texts.
    /// </summary>
    public class CommonParameterStrings
    {
        public const string IsCaptureBufferValid = "IsCaptureBufferValid";
        public const string ScrambleCode = "Scramble Code";
        public const string ScrambleCodeHex = "Scramble Code Hex";
    }


    public class CommonFilterValuesAsText
    {
        public const string Gaussian = "Gaussian";
        /// <summary>
        /// FlatTop holds "Flattop" with a lowercase t, so display and any comparison see that
        /// spelling.
        /// </summary>
        public const string FlatTop = "Flattop";
    }

    /// <summary>
    /// Strings Used in Common UI
    /// </summary>
    public class PhaseNoiseCommonNames
    {
        // signal tracking state
        public const string SignalTracking = "SignalTracking";

        // Tracking Span In Hz
        public const string TrackingSpan = "TrackingSpan";
        /// <summary>
        /// Every phase-noise value equals its field name, including this Auto companion to
        /// TrackingSpan.
        /// </summary>
        public const string TrackingSpanAuto = "TrackingSpanAuto";

        // Tracking Method
        public const string TrackingAccuracy = "TrackingAccuracy";

        // DANL Method
        public const string DANLMethod = "DANLMethod";

        // Auto Tune Action
        public const string AutoTuneAction = "AutoTuneAction";

    }
}
