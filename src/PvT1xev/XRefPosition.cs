/*
 * Horizontal reference positions Left (0), Center (1) and Right (2), each with a SCPI name and a
 * short GUI label.
 */
namespace BriroDor.Measurements.PvT1xev
{
    using Keysight.Ccl.Api.UI;

    public enum XRefPosition
    {
        [ScpiName("LEFT"), GuiName("Left")]
        Left = 0,
        [ScpiName("CENTer"), GuiName("Ctr")]
        Center = 1,
        [ScpiName("RIGHt"), GuiName("Right")]
        Right = 2
    }
}
