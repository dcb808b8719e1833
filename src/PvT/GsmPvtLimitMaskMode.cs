/*
 * GSM PvT limit mask modes. LatestActives is the zero value and ActiveHold is 1.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum GsmPvtLimitMaskMode
    {
        [ScpiName("ACCumlated"), GuiName("ActiveHold")]
        ActiveHold = 1,
        [ScpiName("LATest"), GuiName("Latest")]
        LatestActives = 0
    }
}
