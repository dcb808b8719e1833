/*
 * Defines the enumerations that the TxPower measurement uses for its public methods, display
 * settings and UI: threshold type, X and Y reference positions, TD-SCDMA time slots, measurement
 * method and marker trace. Most members carry a SCPI keyword and a GUI label, and most also carry
 * one or more resource keys through EnumGuiName. By SCPI convention the uppercase letters of a
 * keyword mark its short form, so RELative accepts REL or RELATIVE. None of the types holds logic,
 * and every value is positional unless it is set explicitly.
 */
namespace BriroDor.Measurements.TxPower
{
    #region Constants and enums for public methods

    /// <summary>
    /// Relative is the first member, so it is the value 0 and the default for an unset field of
    /// this type.
    /// </summary>
    public enum eThresholdType
    {
        [Keysight.Ccl.Api.UI.ScpiName("RELative")][Keysight.Ccl.Api.UI.GuiName("Relative")][BriroDor.Types.EnumGuiName("CommonRelative")] Relative,
        [Keysight.Ccl.Api.UI.ScpiName("ABSolute")][Keysight.Ccl.Api.UI.GuiName("Absolute")][BriroDor.Types.EnumGuiName("CommonAbsolute")] Absolute
    }
    #endregion

    #region Constants and enums for OpenXMl

    /// <summary>
    /// Center and Bottom pass two resource keys each to EnumGuiName, while Top passes one. The
    /// middle member uses the SCPI keyword CENTer here and in XRefPosition.
    /// </summary>
    public enum YRefPosition
    {
        [Keysight.Ccl.Api.UI.GuiName("Top")]
        [Keysight.Ccl.Api.UI.ScpiName("TOP")]
        [BriroDor.Types.EnumGuiName("PositionTop")]
        Top,   
        [Keysight.Ccl.Api.UI.GuiName("Center")]
        [Keysight.Ccl.Api.UI.ScpiName("CENTer")]
        [BriroDor.Types.EnumGuiName("PositionCtr","PositionCenter")]
        Center,
        [Keysight.Ccl.Api.UI.GuiName("Bottom")]
        [Keysight.Ccl.Api.UI.ScpiName("BOTTom")]
         [BriroDor.Types.EnumGuiName("PositionBot","PositionBottom")]
        Bottom,
    };

    /// <summary>
    /// Left, Center and Right take 0, 1 and 2, in the same order as Top, Center and Bottom in
    /// YRefPosition, so Center has the value 1 in both enums.
    /// </summary>
    public enum XRefPosition
    {
        [Keysight.Ccl.Api.UI.GuiName("Left")]
        [Keysight.Ccl.Api.UI.ScpiName("LEFT")]
        [BriroDor.Types.EnumGuiName("PositionLeft")]
        Left,   
        [Keysight.Ccl.Api.UI.GuiName("Center")]
        [Keysight.Ccl.Api.UI.ScpiName("CENTer")]
         [BriroDor.Types.EnumGuiName("PositionCtr","PositionCenter")]
        Center,
        [Keysight.Ccl.Api.UI.GuiName("Right")]
        [Keysight.Ccl.Api.UI.ScpiName("RIGHt")]
        [BriroDor.Types.EnumGuiName("PositionRight")]
        Right,
    };


    #endregion

    /// <summary>
    /// TS0 to TS6 take the values 0 to 6, so a slot's value equals its number; DwPTS and UpPTS
    /// follow as 7 and 8. No SCPI or GUI names are attached.
    /// </summary>
    public enum TdscdmaTimeSlotType
    {
        TS0,
        TS1,
        TS2,
        TS3,
        TS4,
        TS5,
        TS6,
        DwPTS,
        UpPTS
    }

    /// <summary>
    /// AboveAvgTh and MeasBwidth pair UIUsage flags with resource keys, one key per usage, where a
    /// combination such as Keypad|B16 shares one key. SingleTimeSlot passes two plain keys, and the
    /// last two members have no EnumGuiName. Values run from AboveAvgTh 0 to CalculatedDualTS 4.
    /// </summary>
    public enum MeasMethod
    {
        [Keysight.Ccl.Api.UI.ScpiName("THReshold")][Keysight.Ccl.Api.UI.GuiName("Threshold")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B16,"MeasMethAboveThreshRB",
                                    BriroDor.Types.UIUsage.Keypad|BriroDor.Types.UIUsage.B16, "MeasMethAboveThresLabel",
                                    BriroDor.Types.UIUsage.ProgressDisplayShortDescription, "TxpMeasMethodAboveThresholdLevelShort",
                                    BriroDor.Types.UIUsage.ProgressDisplayLongDescription, "TxpMeasMethodAboveThresholdLevelLong")]
        AboveAvgTh, 
        [Keysight.Ccl.Api.UI.ScpiName("BWIDth")][Keysight.Ccl.Api.UI.GuiName("Bwidth")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B16,"MeasMethBurstWidthRB",
                                    BriroDor.Types.UIUsage.Keypad|BriroDor.Types.UIUsage.B16, "MeasMethBurstWidthLabel",
                                    BriroDor.Types.UIUsage.ProgressDisplayShortDescription, "TxpMeasMethodMeasuredBurstWidthShort",
                                    BriroDor.Types.UIUsage.ProgressDisplayLongDescription, "TxpMeasMethodMeasuredBurstWidthLong")]
        MeasBwidth,
        [Keysight.Ccl.Api.UI.ScpiName("SINGle")][Keysight.Ccl.Api.UI.GuiName("SingleTS")]
        [BriroDor.Types.EnumGuiName("MeasMethSingleTsRB", "MeasMethSingleTsLabel")]
        SingleTimeSlot,
        // The methods the TD-SCDMA task rule sets: Optimized for the UE, CalculatedDualTS otherwise.
        [Keysight.Ccl.Api.UI.ScpiName("OPTimized")][Keysight.Ccl.Api.UI.GuiName("Optimized")]
        Optimized,
        [Keysight.Ccl.Api.UI.ScpiName("CDTS")][Keysight.Ccl.Api.UI.GuiName("Calculated Dual TS")]
        CalculatedDualTS
    }

    /// <summary>
    /// Numbering starts at 1, so Rfenvelope is 1, Maxhold 2 and Minhold 3, and
    /// default(MarkerTraceType), which is 0, matches no member. Rfenvelope uses one key for B12 and
    /// the long description together, while the hold types give separate short and long keys.
    /// </summary>
    public enum MarkerTraceType
    {
        [Keysight.Ccl.Api.UI.ScpiName("RFENvelope")][Keysight.Ccl.Api.UI.GuiName("RF Envelope")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B12 | BriroDor.Types.UIUsage.ProgressDisplayLongDescription, "TxpMarkerTraceTypeRFEnvelope")]
        Rfenvelope = 1,
        [Keysight.Ccl.Api.UI.ScpiName("MAXHold")][Keysight.Ccl.Api.UI.GuiName("Max Hold")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B12, "TxpMarkerTraceTypeMaxHoldShort", BriroDor.Types.UIUsage.ProgressDisplayLongDescription, "TxpMarkerTraceTypeMaxHoldLong")]
        Maxhold,
        [Keysight.Ccl.Api.UI.ScpiName("MINHold")][Keysight.Ccl.Api.UI.GuiName("Min Hold")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.B12, "TxpMarkerTraceTypeMinHoldShort", BriroDor.Types.UIUsage.ProgressDisplayLongDescription, "TxpMarkerTraceTypeMinHoldLong")]
        Minhold
    }

}
