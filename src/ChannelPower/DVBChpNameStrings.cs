/*
 * Holds the string constants used as names for the data that the channel power measurement's state
 * groups and event handlers exchange. They cover per-view sweep settings for the spectrum,
 * shoulder and mask views, mask-test and shoulder-attenuation results, edge and parallel-line
 * points, and keys for each broadcast standard. The class has no behavior: code that looks data up
 * by one of these strings finds it only if both sides use the same value. Because the fields are
 * const, each value is compiled into every caller, so a changed value reaches other assemblies
 * only after they are rebuilt.
 */
namespace BriroDor.Measurements.ChannelPower
{
    public class DVBChpNameStrings
    {
        // provides record of names of data associated with each state machine and event handler
        // specific to this custom measurement other than those defined in the base class.
        // ResultStateGroup
        public const string ResultIsAvailableForDVB = "ResultIsAvailableForDVB";
        /// <summary>
        /// Most values below equal their constant's name, so searching for either one finds the
        /// same entry; the exceptions are noted where they occur.
        /// </summary>
        public const string MaskLineState = "MaskLineState";
        public const string PageType = "PageType";
        public const string ScrollClicked = "ScrollClicked";
        public const string UnitConversionForYAxisUnit = "UnitConversionForYAxisUnit";
        /// <summary>
        /// The spectrum, shoulder and mask views each get the same thirteen settings, which differ
        /// only in their suffix: span, detector and its state, trace type, sweep points, RBW and
        /// VBW with their states, integration bandwidth, and RRC filter on/off, bandwidth and
        /// alpha.
        /// </summary>
        public const string SpanForSpecView = "SpanForSpecView";
        public const string DetectorForSpecView = "DetectorForSpecView";
        public const string DetectorStateForSpecView = "DetectorStateForSpecView";
        public const string TraceTypeForSpecView = "TraceTypeForSpecView";
        public const string SweepPointsForSpecView = "SweepPointsForSpecView";
        public const string ResBWForSpecView = "ResBWForSpecView";
        public const string ResBWStateForSpecView = "ResBWStateForSpecView";
        public const string VideoBWForSpecView = "VideoBWForSpecView";
        public const string VideoBWStateForSpecView = "VideoBWStateForSpecView";
        public const string IntegBWForSpecView = "IntegBWForSpecView";
        public const string RRCFilterOnOffForSpecView = "RRCFilterOnOffForSpecView";
        public const string RRCFilterBWForSpecView = "RRCFilterBWForSpecView";
        public const string RRCFilterAlphaForSpecView = "RRCFilterAlphaForSpecView";

        /// <summary>
        /// The same thirteen settings as the spectrum view, for the shoulder view, with the suffix
        /// ShouView.
        /// </summary>
        public const string SpanForShouView = "SpanForShouView";
        public const string DetectorForShouView = "DetectorForShouView";
        public const string DetectorStateForShouView = "DetectorStateForShouView";
        public const string TraceTypeForShouView = "TraceTypeForShouView";
        public const string SweepPointsForShouView = "SweepPointsForShouView";
        public const string ResBWForShouView = "ResBWForShouView";
        public const string ResBWStateForShouView = "ResBWStateForShouView";
        public const string VideoBWForShouView = "VideoBWForShouView";
        public const string VideoBWStateForShouView = "VideoBWStateForShouView";
        public const string IntegBWForShouView = "IntegBWForShouView";
        public const string RRCFilterOnOffForShouView = "RRCFilterOnOffForShouView";
        public const string RRCFilterBWForShouView = "RRCFilterBWForShouView";
        public const string RRCFilterAlphaForShouView = "RRCFilterAlphaForShouView";

        /// <summary>
        /// The same thirteen settings again, for the mask view.
        /// </summary>
        public const string SpanForMaskView = "SpanForMaskView";
        public const string DetectorForMaskView = "DetectorForMaskView";
        public const string DetectorStateForMaskView = "DetectorStateForMaskView";
        public const string TraceTypeForMaskView = "TraceTypeForMaskView";
        public const string SweepPointsForMaskView = "SweepPointsForMaskView";
        public const string ResBWForMaskView = "ResBWForMaskView";
        public const string ResBWStateForMaskView = "ResBWStateForMaskView";
        public const string VideoBWForMaskView = "VideoBWForMaskView";
        public const string VideoBWStateForMaskView = "VideoBWStateForMaskView";
        public const string IntegBWForMaskView = "IntegBWForMaskView";
        public const string RRCFilterOnOffForMaskView = "RRCFilterOnOffForMaskView";
        public const string RRCFilterBWForMaskView = "RRCFilterBWForMaskView";
        public const string RRCFilterAlphaForMaskView = "RRCFilterAlphaForMaskView";

        /// <summary>
        /// Names for the mask-test outcome: the points that failed, and how many there were.
        /// </summary>
        public const string SpecMaskFailedPoints = "SpecMaskFailedPoints";
        public const string NumOfFailedPoints = "NumOfFailedPoints";

        /// <summary>
        /// Shoulder attenuation as one overall result plus one result for each side.
        /// </summary>
        public const string OverallShouAttenResult = "OverallShouAttenResult";
        public const string LowerShouAttenResult = "LowerShouAttenResult";
        public const string UpperShouAttenResult = "UpperShouAttenResult";

        /// <summary>
        /// Each side has a power name and a frequency name as a pair, and the edge results below
        /// follow the same pattern.
        /// </summary>
        public const string LowerMaxShouPowerResult = "LowerMaxShouPowerResult";
        public const string LowerMaxShouFreqResult = "LowerMaxShouFreqResult";
        public const string UpperMaxShouPowerResult = "UpperMaxShouPowerResult";
        public const string UpperMaxShouFreqResult = "UpperMaxShouFreqResult";


        public const string LowerEdgePowerResult = "LowerEdgePowerResult";
        public const string LowerEdgeFreqResult = "LowerEdgeFreqResult";
        public const string UpperEdgePowerResult = "UpperEdgePowerResult";
        public const string UpperEdgeFreqResult = "UpperEdgeFreqResult";

        /// <summary>
        /// Each parallel line is described by three frequency/power points (begin, mid and end), on
        /// the lower side here and on the upper side below.
        /// </summary>
        public const string LowerParallelLineBeginFreq = "LowerParallelLineBeginFreq";
        public const string LowerParallelLineBeginPower = "LowerParallelLineBeginPower";
        public const string LowerParallelLineEndFreq = "LowerParallelLineEndFreq";
        public const string LowerParallelLineEndPower = "LowerParallelLineEndPower";
        public const string LowerParallelLineMidFreq = "LowerParallelLineMidFreq";
        public const string LowerParallelLineMidPower = "LowerParallelLineMidPower";

        public const string UpperParallelLineBeginFreq = "UpperParallelLineBeginFreq";
        public const string UpperParallelLineBeginPower = "UpperParallelLineBeginPower";
        public const string UpperParallelLineEndFreq = "UpperParallelLineEndFreq";
        public const string UpperParallelLineEndPower = "UpperParallelLineEndPower";
        public const string UpperParallelLineMidFreq = "UpperParallelLineMidFreq";
        public const string UpperParallelLineMidPower = "UpperParallelLineMidPower";
        /// <summary>
        /// Start names for the lower and upper shoulder, one per side, kept separate from the
        /// offset names below.
        /// </summary>
        public const string LowerShoulderStart = "LowerShoulderStart";
        public const string UpperShoulderStart = "UpperShoulderStart";


        /// <summary>
        /// The values spell out Frequency while the constant names shorten it to Freq, so a search
        /// for the stored string must use the long form.
        /// </summary>
        public const string ShoulderOffsetStartFreq = "ShoulderOffsetStartFrequency";
        public const string ShoulderOffsetStopFreq = "ShoulderOffsetStopFrequency";
        public const string ShoulderOffsetFreq = "ShoulderOffsetFrequency";

        // for DVBTH-MAIN
        public const string DVBTHViewSwitch = "View Selection";
        /// <summary>
        /// This value contains a space and differs from its constant's name, unlike most keys
        /// above.
        /// </summary>
        public const string DVBTHSelectedMask = "Selected Mask";
        public const string DVBTHLeftViewShoulderTrace = "DVBTHLeftViewShoulderTrace";
        public const string DVBTHRightViewShoulderTrace = "DVBTHRightViewShoulderTrace";
        public const string DVBTHMaskViewTraceArray = "DVBTHMaskViewTraceArray";
        public const string DVBTHUsefulSignalBW = "DVBTHUsefulSignalBW";

        // for DTMB-MAIN
        public const string DTMBSelectedMask = "DTMB Selected Mask";
        public const string DTMBLeftViewShoulderTrace = "DTMBLeftViewShoulderTrace";
        public const string DTMBRightViewShoulderTrace = "DTMBRightViewShoulderTrace";
        public const string DTMBMaskViewTraceArray = "DTMBMaskViewTraceArray";
        /// <summary>
        /// This constant holds the same "View Selection" string as the DVB-T/H, ISDB-T, CMMB and
        /// digital CATV view-switch constants, so all five name one key; changing a single value
        /// would split them apart.
        /// </summary>
        public const string DTMBViewSwitch = "View Selection";
        public const string DTMBUsefulSignalBW = "DTMBUsefulSignalBW";

        //for ISDBT-MAIN
        public const string ISDBTViewSwitch = "View Selection";
        public const string ISDBTUsefulSignalBW = "ISDBTUsefulSignalBW";
        public const string ISDBTLeftViewShoulderTrace = "ISDBTLeftViewShoulderTrace";
        public const string ISDBTRightViewShoulderTrace = "ISDBTRightViewShoulderTrace";

        //for CMMB-MAIN
        public const string CMMBViewSwitch = "View Selection";
        public const string CMMBUsefulSignalBW = "CMMBUsefulSignalBW";
        /// <summary>
        /// CMMB shoulder trace names follow a WindowSpecTrace pattern instead of the
        /// ViewShoulderTrace pattern used for DVB-T/H, DTMB and ISDB-T.
        /// </summary>
        public const string CMMBShoulderLeftWindowSpecTrace = "CMMBShoulderLeftWindowSpecTrace";
        public const string CMMBShoulderRightWindowSpecTrace = "CMMBShoulderRightWindowSpecTrace";

        //for DIGITALCATV-MAIN
        public const string DigitalCATVViewSwitch = "View Selection";
        /// <summary>
        /// The value is a readable phrase rather than the constant name, unlike the other
        /// UsefulSignalBW keys.
        /// </summary>
        public const string DigitalCATVUsefulSignalBW = "Useful Signal BW";

    }

}
