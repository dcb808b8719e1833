/*
 * Declares measurement setting enums. Most members carry a ScpiName keyword and a GuiName or
 * EnumGuiName label in attributes, while some enums have no attributes and are plain codes.
 * Numbering varies: some enums start at 0, the index enums start at 1, and one enum lists aliases
 * that share a value. Code that casts integers to these enums or compares them by number must use
 * the values as declared here. An integer with no matching member still casts without error, and
 * the result is no named member.
 */
using System;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// PRACH preamble format
    /// </summary>
    public enum PRACHPreambleFormat
    {
        /// <summary>
        /// OFF takes 0, so each numbered preamble sits one above its number: P0 is 1 and P4 is 5.
        /// </summary>
        [ScpiName("OFF")]
        [EnumGuiName("CommonOff", null, null, null)]
        OFF = 0,
        [ScpiName("PPF0")]
        [EnumGuiName("Preamble0", null, null, null)]
        P0,
        [ScpiName("PPF1")]
        [EnumGuiName("Preamble1", null, null, null)]
        P1,
        [ScpiName("PPF2")]
        [EnumGuiName("Preamble2", null, null, null)]
        P2,
        [ScpiName("PPF3")]
        [EnumGuiName("Preamble3", null, null, null)]
        P3,
        [ScpiName("PPF4")]
        [EnumGuiName("Preamble4", null, null, null)]
        P4,
        /// <summary>
        /// SRS and DSRS follow the numbered preambles at 6 and 7.
        /// </summary>
        [ScpiName("SRS")]
        [EnumGuiName("PreambleSRS", null, null, null)]
        SRS,
        [ScpiName("DSRS")]
        [EnumGuiName("PreambleDSRS", null, null, null)]
        DSRS
    }

    /// <summary>
    /// Peak table readout type
    /// </summary>
    public enum PkTblReadoutType
    {
        /// <summary>
        /// These members have no attributes; All is 0 and Marker is 4.
        /// </summary>
        All = 0,
        AboveDL,
        BelowDL,
        Off,
        Marker
    }

    /// <summary>
    /// Preamble cyclic prefix length mode
    /// </summary>
    public enum PreCpLengthMode
    {
        [ScpiName("NORMal")]
        Normal = 0,
        [ScpiName("EXTended")]
        Extended
    }

    /// <summary>
    /// Scale type
    /// </summary>
    public enum ScaleTypeEnum
    {
        [ScpiName("LOGarithmic")]
        [GuiName("Log")]
        Log = 0,
        [ScpiName("LINear")]
        [GuiName("Lin")]
        Lin
    }

    /// <summary>
    /// Type of a SCPI command value
    /// </summary>
    public enum ScpiCommandType
    {
        /// <summary>
        /// Plain codes with no SCPI or GUI names; Frequency is 0 and Enum is 6.
        /// </summary>
        Frequency = 0,
        AbsAmplitude,
        RelAmplitude,
        Time,
        Boolean,
        Integer,
        Enum
    }

    /// <summary>
    /// Detector selection
    /// </summary>
    public enum SelectDetector
    {
        /// <summary>
        /// Detector1 is 0, so each value is one less than the digit in its SCPI name: DET3 is 2.
        /// </summary>
        [ScpiName("DET1")]
        Detector1 = 0,
        [ScpiName("DET2")]
        Detector2,
        [ScpiName("DET3")]
        Detector3
    }

    /// <summary>
    /// Sequence type
    /// </summary>
    public enum SequenceTypeEnum
    {
        SixPPD = 0,
        ThreePPD,
        TwoPPD,
        /// <summary>
        /// Rpg24PPD gets 3 from implicit numbering, not 24. Unlike the Rpg members with explicit
        /// values, its number is not its tick count.
        /// </summary>
        Rpg24PPD,
        PowerOfTwo,
        /// <summary>
        /// HighResolution is 5. A member inserted after it takes 6, and a fifth such member would
        /// take 10 and become an alias of Rpg10PPD.
        /// </summary>
        HighResolution,
        // Knob sequences whose value is their ticks per revolution.
        Rpg10PPD = 10,
        Rpg12PPD = 12,
        Rpg48PPD = 48
    }

    /// <summary>
    /// EMC standard of the signal list
    /// </summary>
    public enum SignalListEMCStd
    {
        /// <summary>
        /// Only GuiName labels are given here; ThreedB is 0 and MIL is 5.
        /// </summary>
        [GuiName("-3 dB")]
        ThreedB = 0,
        [GuiName("-6 dB")]
        SixdB,
        [GuiName("Noise")]
        Noise,
        [GuiName("Impulse")]
        Impulse,
        [GuiName("CISPR")]
        CISPR,
        [GuiName("MIL")]
        MIL
    }

    /// <summary>
    /// Allocation index
    /// </summary>
    public enum SlotIndex
    {
        /// <summary>
        /// Alloc01 is 1, so each value equals the number in its GUI name, and 0, the enum default,
        /// names no allocation.
        /// </summary>
        [GuiName("Alloc 01")]
        Alloc01 = 1,
        [GuiName("Alloc 02")]
        Alloc02,
        [GuiName("Alloc 03")]
        Alloc03,
        [GuiName("Alloc 04")]
        Alloc04,
        [GuiName("Alloc 05")]
        Alloc05,
        [GuiName("Alloc 06")]
        Alloc06,
        [GuiName("Alloc 07")]
        Alloc07,
        [GuiName("Alloc 08")]
        Alloc08,
        [GuiName("Alloc 09")]
        Alloc09,
        [GuiName("Alloc 10")]
        Alloc10,
        [GuiName("Alloc 11")]
        Alloc11,
        [GuiName("Alloc 12")]
        Alloc12,
        [GuiName("Alloc 13")]
        Alloc13,
        [GuiName("Alloc 14")]
        Alloc14,
        [GuiName("Alloc 15")]
        Alloc15,
        [GuiName("Alloc 16")]
        Alloc16,
        [GuiName("Alloc 17")]
        Alloc17,
        [GuiName("Alloc 18")]
        Alloc18,
        [GuiName("Alloc 19")]
        Alloc19,
        [GuiName("Alloc 20")]
        Alloc20
    }

    /// <summary>
    /// Sort key
    /// </summary>
    public enum SortBy
    {
        Freq = 0,
        Time,
        /// <summary>
        /// Per-detector keys sit in blocks: amplitude for detector n is n + 1 and delta is n + 4,
        /// so DetectorDelta2 is 6.
        /// </summary>
        DetectorAmplitude1,
        DetectorAmplitude2,
        DetectorAmplitude3,
        DetectorDelta1,
        DetectorDelta2,
        DetectorDelta3
    }

    /// <summary>
    /// Sort order
    /// </summary>
    public enum SortOrder
    {
        /// <summary>
        /// Ascending is 0, so a default SortOrder is Ascending.
        /// </summary>
        [ScpiName("ASCending")]
        [EnumGuiName("Ascending", null, null, null)]
        Ascending = 0,
        [ScpiName("DESCending")]
        [EnumGuiName("Descending", null, null, null)]
        Descending
    }

    /// <summary>
    /// Sort key of the signal list
    /// </summary>
    public enum SortSignals
    {
        /// <summary>
        /// Holds the same kinds of keys as SortBy, in another order and with no per-detector split.
        /// Time is 3 here and 1 in SortBy, so SortBy.Time cast to this enum gives
        /// DetectorAmplitude.
        /// </summary>
        [ScpiName("FREQuency")]
        Freq = 0,
        [ScpiName("DAMPlitude")]
        DetectorAmplitude,
        [ScpiName("DLDelta")]
        DetectorDelta,
        [ScpiName("TIME")]
        Time
    }

    /// <summary>
    /// Spectral inversion
    /// </summary>
    public enum SpectralInversion
    {
        [ScpiName("NORMal")]
        Normal = 0,
        [ScpiName("INVert")]
        Invert
    }

    /// <summary>
    /// Step direction
    /// </summary>
    public enum StepDirection
    {
        /// <summary>
        /// Only two values exist, 0 and 1; every other member is an alias of one of them.
        /// Enum.Parse matches case by default, and listing Up, up and UP lets each of those
        /// spellings parse. ToString on a value may return any of its alias names, so compare
        /// values rather than names.
        /// </summary>
        StepUp = 0,
        StepDown,
        Up = StepUp,
        Down = StepDown,
        up = StepUp,
        down = StepDown,
        Ascending = StepUp,
        Descending = StepDown,
        UP = StepUp,
        DOWN = StepDown
    }

    /// <summary>
    /// Step provider type
    /// </summary>
    public enum StepProviderType
    {
        /// <summary>
        /// Values do not equal the step counts their names give: Two is 0, Three is 1 and Six is 2.
        /// </summary>
        Two = 0,
        Three,
        Six
    }

    /// <summary>
    /// Analysis slot of TDD LTE
    /// </summary>
    public enum TddLteAnalysisSlotSelection
    {
        /// <summary>
        /// S0 is 0 and S1 is 1, then DwPTS1 and UpPTS1 take 2 and 3. From S4 on, each value equals
        /// its slot number, and no S2 or S3 member exists.
        /// </summary>
        [ScpiName("TS0")]
        [EnumGuiName("TS0", null, null, null)]
        S0 = 0,
        [ScpiName("TS1")]
        [EnumGuiName("TS1", null, null, null)]
        S1,
        [ScpiName("DPTS1")]
        [EnumGuiName("DwPTS1", null, null, null)]
        DwPTS1,
        [ScpiName("UPTS1")]
        [EnumGuiName("UpPTS1", null, null, null)]
        UpPTS1,
        [ScpiName("TS4")]
        [EnumGuiName("TS4", null, null, null)]
        S4,
        [ScpiName("TS5")]
        [EnumGuiName("TS5", null, null, null)]
        S5,
        [ScpiName("TS6")]
        [EnumGuiName("TS6", null, null, null)]
        S6,
        [ScpiName("TS7")]
        [EnumGuiName("TS7", null, null, null)]
        S7,
        [ScpiName("TS8")]
        [EnumGuiName("TS8", null, null, null)]
        S8,
        [ScpiName("TS9")]
        [EnumGuiName("TS9", null, null, null)]
        S9,
        [ScpiName("TS10")]
        [EnumGuiName("TS10", null, null, null)]
        S10,
        [ScpiName("TS11")]
        [EnumGuiName("TS11", null, null, null)]
        S11,
        /// <summary>
        /// S12 and S13 use the GUI keys TddTS12 and TddTS13, while the other slots use TS or
        /// DwPTS/UpPTS keys.
        /// </summary>
        [ScpiName("TS12")]
        [EnumGuiName("TddTS12", null, null, null)]
        S12,
        [ScpiName("TS13")]
        [EnumGuiName("TddTS13", null, null, null)]
        S13,
        [ScpiName("TS14")]
        [EnumGuiName("TS14", null, null, null)]
        S14,
        [ScpiName("TS15")]
        [EnumGuiName("TS15", null, null, null)]
        S15,
        [ScpiName("TS16")]
        [EnumGuiName("TS16", null, null, null)]
        S16,
        [ScpiName("TS17")]
        [EnumGuiName("TS17", null, null, null)]
        S17,
        [ScpiName("TS18")]
        [EnumGuiName("TS18", null, null, null)]
        S18,
        [ScpiName("TS19")]
        [EnumGuiName("TS19", null, null, null)]
        S19
    }

    /// <summary>
    /// Trace type
    /// </summary>
    public enum TraceType
    {
        /// <summary>
        /// Write is 0, so a default TraceType is Write; MinHold is 3.
        /// </summary>
        [ScpiName("WRITe")]
        Write = 0,
        [ScpiName("AVERage")]
        Average,
        [ScpiName("MAXHold")]
        MaxHold,
        [ScpiName("MINHold")]
        MinHold
    }

    /// <summary>
    /// User channel index
    /// </summary>
    public enum UserChannelIndex
    {
        /// <summary>
        /// User01 is 1, so each value equals the number in its GUI name, from 1 to 50.
        /// </summary>
        [GuiName("User 01")]
        User01 = 1,
        [GuiName("User 02")]
        User02,
        [GuiName("User 03")]
        User03,
        [GuiName("User 04")]
        User04,
        [GuiName("User 05")]
        User05,
        [GuiName("User 06")]
        User06,
        [GuiName("User 07")]
        User07,
        [GuiName("User 08")]
        User08,
        [GuiName("User 09")]
        User09,
        [GuiName("User 10")]
        User10,
        [GuiName("User 11")]
        User11,
        [GuiName("User 12")]
        User12,
        [GuiName("User 13")]
        User13,
        [GuiName("User 14")]
        User14,
        [GuiName("User 15")]
        User15,
        [GuiName("User 16")]
        User16,
        [GuiName("User 17")]
        User17,
        [GuiName("User 18")]
        User18,
        [GuiName("User 19")]
        User19,
        [GuiName("User 20")]
        User20,
        [GuiName("User 21")]
        User21,
        [GuiName("User 22")]
        User22,
        [GuiName("User 23")]
        User23,
        [GuiName("User 24")]
        User24,
        [GuiName("User 25")]
        User25,
        [GuiName("User 26")]
        User26,
        [GuiName("User 27")]
        User27,
        [GuiName("User 28")]
        User28,
        [GuiName("User 29")]
        User29,
        [GuiName("User 30")]
        User30,
        [GuiName("User 31")]
        User31,
        [GuiName("User 32")]
        User32,
        [GuiName("User 33")]
        User33,
        [GuiName("User 34")]
        User34,
        [GuiName("User 35")]
        User35,
        [GuiName("User 36")]
        User36,
        [GuiName("User 37")]
        User37,
        [GuiName("User 38")]
        User38,
        [GuiName("User 39")]
        User39,
        [GuiName("User 40")]
        User40,
        [GuiName("User 41")]
        User41,
        [GuiName("User 42")]
        User42,
        [GuiName("User 43")]
        User43,
        [GuiName("User 44")]
        User44,
        [GuiName("User 45")]
        User45,
        [GuiName("User 46")]
        User46,
        [GuiName("User 47")]
        User47,
        [GuiName("User 48")]
        User48,
        [GuiName("User 49")]
        User49,
        [GuiName("User 50")]
        User50
    }

    /// <summary>
    /// Vector and constellation view selection
    /// </summary>
    public enum VecConstlnEnum
    {
        /// <summary>
        /// VecAndConstln is 0, so it is the default value of this enum.
        /// </summary>
        [ScpiName("VCONstln")]
        [GuiName("Vec && Constln")]
        VecAndConstln = 0,
        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector,
        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln
    }
}
