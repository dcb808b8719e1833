/*
 * Enumerations for scan type, search criteria, traces, detectors, display updates, frequency
 * choice and marker adjustment. Most members carry a ScpiName string and some carry GuiName or
 * EnumGuiName text, while members left without attributes have no such string. Several enums start
 * at 1, so their default value of 0 names no member.
 */
using System.Diagnostics;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FrequencyScan
{
    public enum TimeDomainScanType
    {
        [ScpiName("IMPulse")]
        Impulse,

        [ScpiName("CWAve")]
        CW,
        /// <summary>
        /// Only member of this enum with no ScpiName.
        /// </summary>
        FullBandwidth,
    }

    public enum SearchCriteria
    {
       [BriroDor.Types.EnumGuiName("PeakCriteriaOnly")] 
        [ScpiName("PONLy")]
        PeakCriteriaOnly,

        [BriroDor.Types.EnumGuiName("PeakCriteriaAndLimits")]
        [ScpiName("PLIMits")]
        PeakCriteriaAndLimits,

        [BriroDor.Types.EnumGuiName("SubrangesAndLimits")]
        [ScpiName("SLIMits")]
        SubrangesAndLimits,
        /// <summary>
        /// Implicitly 3, so default(SearchCriteria) is PeakCriteriaOnly (0), not None; None and
        /// LimitsAndListLimits carry no attributes.
        /// </summary>
        None,
        LimitsAndListLimits,
    }

    public enum TraceNames
    {
        [ScpiName("TRACE1")]
        [GuiName("Trace 1")]
        Trace1 = 1,

        [ScpiName("TRACE2")]
        [GuiName("Trace 2")]
        Trace2 = 2,

        [ScpiName("TRACE3")]
        [GuiName("Trace 3")]
        Trace3 = 3
    }

    public enum TracePointLimit
    {
        [ScpiName("LIMit")]
        Limit,

        [ScpiName("NONE")]
        DoNothing
    }

    public enum TraceDetector
    {
        [ScpiName("POSitive")]
        [GuiName("Peak")]
        Peak,

        /// <summary>
        /// Named Pit in code but tagged NEGative and shown as Negative Peak.
        /// </summary>
        [ScpiName("NEGative")]
        [GuiName("Negative Peak")]
        Pit,

        [ScpiName("QPEak")]
        [GuiName("Quasi Peak")]
        QuasiPeak,

        [ScpiName("EAVerage")]
        [GuiName("EMI Average")]
        EmiAverage,

        [ScpiName("RAVerage")]
        [GuiName("RMS Average")]
        RmsAverage,

        [ScpiName("AVERage")]
        [GuiName("Average")]
        Average
    }

    public enum TraceWOAll
    {
        [ScpiName("TRACE1")]
        Trace1 = 1,

        [ScpiName("TRACE2")]
        Trace2 = 2,

        [ScpiName("TRACE3")]
        Trace3 = 3,

        None
    }

    public enum TraceWAll
    {
        [ScpiName("TRACE1")]
        Trace1 = 1,

        [ScpiName("TRACE2")]
        Trace2 = 2,

        [ScpiName("TRACE3")]
        Trace3 = 3,

        /// <summary>
        /// Implicitly 4, following Trace3 = 3; None then becomes 5.
        /// </summary>
        [ScpiName("ALL")]
        All,

        None
    }

    public enum UpdateDisplayType
    {
        TraceOn,
        View,
        Blank,
        Background
    }

    public enum WhichFreq
    {
        None,
        Center,
        Start,
        Stop,
        Span
    }

    public enum fixedMarkerAdjType
    {
        [ScpiName("XPOS")]
        XPos = 1,

        [ScpiName("YPOS")]
        YPos = 2
    }
}
