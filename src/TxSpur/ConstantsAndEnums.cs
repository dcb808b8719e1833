/*
 * Defines the enumerations and two small interfaces of the TxSpur measurement: result trace slots,
 * the four spur regions, view choices, limit and averaging types, marker traces and band type.
 * ResultTraceIndex gives one index per result. For each region it holds a display trace and its
 * limit trace, in the same Lowest, LowerAdj, UpperAdj, Highest order that RegionIndex and
 * ViewSelect use. The using directive lets AverageType write UIUsage without the namespace prefix.
 */
using BriroDor.Types;

namespace BriroDor.Measurements.TxSpur
{
    #region Constants for UI

    /// <summary>
    /// Values run upward from 0, and each region trace is directly followed by its limit trace. A
    /// region r from RegionIndex therefore has its trace at 4 + 2r and its limit at 5 + 2r;
    /// UpperAdj, which is 2, gives 8 and 9.
    /// </summary>
    public enum ResultTraceIndex
    {
        IqCapturedSignal = 0,

        ScalarResult,

        // traces for display
        CurrentSegmentTrace,
        CurrentLimitTrace,

        LowestTrace,
        LowestLimitTrace,
        LowerAdjTrace,
        LowerAdjLimitTrace,
        UpperAdjTrace,
        UpperAdjLimitTrace,
        HighestTrace,
        HighestLimitTrace,

        /// <summary>
        /// RegionSpurResults is 12, leaving LastIndex at 13. That equals the number of members
        /// before it, so it can size an array indexed by this enum, and adding a member before it
        /// raises it by one.
        /// </summary>
        RegionSpurResults,

        //Current Maximum value
        LastIndex
    }
    #endregion

    #region enums for public methods

    /// <summary>
    /// Plain positional values GSM 0, EDGE 1 and CDMA1X 2, with no SCPI or GUI names.
    /// </summary>
    public enum MeasFormat
    {
        GSM,
        EDGE,
        CDMA1X
    }

    /// <summary>
    /// Calc returns nothing, so an implementation must keep whatever it derives from the region
    /// number and start and stop values itself.
    /// </summary>
    public interface ICalcRegionSweepTime
    {
        void Calc(int region, double start, double stop);
    }

    /// <summary>
    /// The GUI labels carry the unit of each choice: absolute limits in dBm, relative ones in dBc.
    /// </summary>
    public enum LimitValueType
    {
        [Keysight.Ccl.Api.UI.GuiName ("Absolute (dBm)")]
        [Keysight.Ccl.Api.UI.ScpiName("ABSolute")]
        ABSolute,

        [Keysight.Ccl.Api.UI.GuiName("Relative (dBc)")]
        [Keysight.Ccl.Api.UI.ScpiName("RELative")]
        RELative
    };

    /// <summary>
    /// Setup takes a lower and an upper band bound as doubles and returns nothing; the interface
    /// sets no rule on their order.
    /// </summary>
    public interface ISetupRegionParams
    {
        void Setup(double minBand, double maxBand);
    }
    /// <summary>
    /// Lowest to Highest take 0 to 3. ViewSelect repeats the same names in the same order, so
    /// casting between the two keeps the region.
    /// </summary>
    public enum RegionIndex
    {
        Lowest,

        LowerAdj,
        UpperAdj,

        Highest
    }

    public enum ViewSelect
    {
        Lowest,
        LowerAdj,
        UpperAdj,
        Highest
    }

    /// <summary>
    /// Both members combine the SpectumSpurKeys usage with B12 and give a single resource key for
    /// that combination.
    /// </summary>
    public enum MarkerTraces
    {
        [Keysight.Ccl.Api.UI.GuiName("Spectrum")]
        [Keysight.Ccl.Api.UI.ScpiName("SPECtrum")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B12 | BriroDor.Types.UIUsage.SpectumSpurKeys,
  "Spectrum")]
        Spectrum,

        [Keysight.Ccl.Api.UI.GuiName("Upper Limit")]
        [Keysight.Ccl.Api.UI.ScpiName("ULIMit")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B12 | BriroDor.Types.UIUsage.SpectumSpurKeys,
  "UpperLimit")]
        UpperLimit
    }

    public enum MeasType
    {
        [Keysight.Ccl.Api.UI.GuiName("Examine")]
        [Keysight.Ccl.Api.UI.ScpiName("EXAMine")]
        [BriroDor.Types.EnumGuiName("MeasTypeExamine")]
        EXAMine,

        [Keysight.Ccl.Api.UI.GuiName("Full")]
        [Keysight.Ccl.Api.UI.ScpiName("FULL")]
        [BriroDor.Types.EnumGuiName("MeasTypeFull")]
        FULL
    }
    /// <summary>
    /// Only SCPI keywords are attached; Default is 0.
    /// </summary>
    public enum TxBandType
    {
        [Keysight.Ccl.Api.UI.ScpiName("DEFault")] Default,

        [Keysight.Ccl.Api.UI.ScpiName("CUSTom")] Custom
    }

    /// <summary>
    /// Starts at 1 with WorstSegment, so each single segment equals its RegionIndex value plus 2,
    /// for example LowerAdj 1 becomes LowerAdjacentSegment 3. The value 0 names no member.
    /// </summary>
    public enum ViewSelection
    {
        [Keysight.Ccl.Api.UI.GuiName("Worst Segment")]
        [Keysight.Ccl.Api.UI.ScpiName("WORSt")]
        WorstSegment = 1,

        [Keysight.Ccl.Api.UI.GuiName("Lowermost Segment")]
        [Keysight.Ccl.Api.UI.ScpiName("LMOSt")]
        LowermostSegment = 2,

        [Keysight.Ccl.Api.UI.GuiName("Lower Adjacent Segment")]
        [Keysight.Ccl.Api.UI.ScpiName("LADJacent")]
        LowerAdjacentSegment = 3,

        [Keysight.Ccl.Api.UI.GuiName("Upper Adjacent Segment")]
        [Keysight.Ccl.Api.UI.ScpiName("UADJacent")]
        UpperAdjacentSegment = 4,

        [Keysight.Ccl.Api.UI.GuiName("Uppermost Segment")]
        [Keysight.Ccl.Api.UI.ScpiName("UMOSt")]
        UppermostSegment = 5,

        [Keysight.Ccl.Api.UI.GuiName("All Segments")]
        [Keysight.Ccl.Api.UI.ScpiName("ALL")]
        AllSegments = 6
    }

    /// <summary>
    /// Only LOG and RMS carry EnumGuiName keys, each with a B12 key and a separate long-description
    /// key. MAXimum and VOLTage have only SCPI and GUI names.
    /// </summary>
    public enum AverageType
    {
       
        [Keysight.Ccl.Api.UI.GuiName("Log-Pwr Avg")]
        [Keysight.Ccl.Api.UI.ScpiName("LOG")]
        [BriroDor.Types.EnumGuiName(UIUsage.B12, "LogPwrVideo", UIUsage.ProgressDisplayLongDescription, "LogPowerAverageVideo")]
        LOG,

        [Keysight.Ccl.Api.UI.GuiName("Max Hold")]
        [Keysight.Ccl.Api.UI.ScpiName("MAXimum")]
        MAXimum,

        [Keysight.Ccl.Api.UI.GuiName("Pwr Avg")]
        [Keysight.Ccl.Api.UI.ScpiName("RMS")]
        [BriroDor.Types.EnumGuiName(UIUsage.B12, "PowerRMS", UIUsage.ProgressDisplayLongDescription, "PowerAverageRMS")]
        RMS,

        [Keysight.Ccl.Api.UI.GuiName("Voltage Avg")]
        [Keysight.Ccl.Api.UI.ScpiName("VOLTage")]
        VOLTage
    }

    /// <summary>
    /// Members have SCPI keywords and resource keys but, unlike AverageType, no GuiName; Auto is 2.
    /// </summary>
    public enum TraceAvgType
    {
        [Keysight.Ccl.Api.UI.ScpiName("AVERage")]
        [BriroDor.Types.EnumGuiName("Average")]
        AVERage,

        [Keysight.Ccl.Api.UI.ScpiName("MAXHold")]
        [BriroDor.Types.EnumGuiName("MaxHold")]
        MAXHold,

        [Keysight.Ccl.Api.UI.ScpiName("AUTO")]
        [BriroDor.Types.EnumGuiName("Auto")]
        Auto
    }
    #endregion
}
