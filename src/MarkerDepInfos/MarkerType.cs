using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MarkerDepInfos
{
    /// <summary>
    /// The type (mode) of a marker, shared by the marker dependency infos and the marker data
    /// handlers of the measurements. Numbering starts at 1 like the marker types elsewhere, so
    /// default(MarkerType) matches no named member. The measurements name the same mode in
    /// their own words, so several names share a value: a normal marker reads the absolute
    /// value at its position, a delta marker reads relative to its reference marker, and a
    /// marker that is switched off (or null) has type Off.
    /// </summary>
    public enum MarkerType
    {
        [ScpiName("POSition")]
        [GuiName("Position")]
        [EnumGuiName("CommonNormal")]
        Normal = 1,
        [ScpiName("DELTa")]
        [GuiName("Delta")]
        [EnumGuiName("MarkerDelta")]
        Delta = 2,
        [ScpiName("FIXed")]
        [GuiName("Fixed")]
        [EnumGuiName("MarkerFixed")]
        Fixed = 3,
        [ScpiName("OFF")]
        [GuiName("Off")]
        [EnumGuiName("CommonOff")]
        Off = 4,

        Position = Normal,
        NORMAL = Normal,
        MarkerNormal = Normal,
        MARKER1 = Normal,
        Absolute = Normal,
        ABSOLUTE = Normal,
        Abs = Normal,

        DELTA = Delta,
        DELTA1 = Delta,
        DeltaToMarker = Delta,
        Relative = Delta,
        RELATIVE = Delta,
        REL = Delta,

        OFF = Off,
        MarkerOff = Off,
        Null = Off,

        FixedDelta = 5,
        FixedFrequency,
        DeltaAuto,
        DeltaManual,
        NoiseDelta,
        MarkerAtDelta,
        Difference,
        Differential,
        Reference,
        Ref,
        RefLevel,
        Peak,
        PeakSearch,
        Band,
        BandPower,
        Trace,
        TRACE_MAX,
        TRACE_MIN,
        MarkerTrace,
        MarkerUntraced,
        MarkerFunction,
        ActiveFunction,
        MeasMarker,
        MeasDeltaMarker,
        MeasPeakToPeakMarker,
        CodeDomainPower,
        CodeDomainChipPower,
        Spectrum,
        Polar,
        Discrete,
        Best,
        Standard,
        StateTransition,
        SIGNAL,
        Noun,
        Pn,
        NOnNA,
        On,
        OffArr,
        OffScreen,
        None,
        EndOfList,
    }
}
