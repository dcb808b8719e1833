/*
 * 1xEV PvT marker traces with SCPI and GUI names. Values run from Rfenvelope (0) to LowerLimitMask
 * (4), declared out of numeric order.
 */
namespace BriroDor.Measurements.PvT1xev
{
    using Keysight.Ccl.Api.UI;

    public enum MarkerTraceTypeEvdo
    {
        [ScpiName("LMASk"), GuiName("Lower Mask")]
        LowerLimitMask = 4,
        [ScpiName("MAXHold"), GuiName("Max Hold")]
        Maxhold = 1,
        [ScpiName("MINHold"), GuiName("Min Hold")]
        Minhold = 2,
        [GuiName("RF Envelope"), ScpiName("RFENvelope")]
        Rfenvelope = 0,
        [GuiName("Upper Mask"), ScpiName("UMASk")]
        UpperLimitMask = 3
    }
}
