/*
 * Horizontal reference positions for PvT, with SCPI names, short GUI labels and GsmQS GUI keys.
 */
namespace BriroDor.Measurements.PvT
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    public enum XRefPosition
    {
        /// <summary>
        /// Center is 1, Left is 0 and Right is 2, so values follow left-to-right order rather than
        /// declaration order.
        /// </summary>
        [EnumGuiName(UIUsage.GsmQS, "PositionCenter", 0, null, 0, null, 0, null, 0, null, 0, null, 0, null), ScpiName("CENTer"), GuiName("Ctr")]
        Center = 1,
        [GuiName("Left"), EnumGuiName(UIUsage.GsmQS, "PositionLeft", 0, null, 0, null, 0, null, 0, null, 0, null, 0, null), ScpiName("LEFT")]
        Left = 0,
        [EnumGuiName(UIUsage.GsmQS, "PositionRight", 0, null, 0, null, 0, null, 0, null, 0, null, 0, null), ScpiName("RIGHt"), GuiName("Right")]
        Right = 2
    }
}
