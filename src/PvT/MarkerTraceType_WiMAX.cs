/*
 * WiMAX PvT marker traces with SCPI and GUI names. Values match the GSM/EDGE marker enum, but the
 * hold mnemonics are MAXHold and MINHold.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum MarkerTraceType_WiMAX
    {
        [ScpiName("LMASk"), GuiName("Lower Mask")]
        LowerLimitMask = 4,
        [GuiName("Max Hold"), ScpiName("MAXHold")]
        Maxhold = 1,
        [ScpiName("MINHold"), GuiName("Min Hold")]
        Minhold = 2,
        [ScpiName("RFENvelope"), GuiName("RF Envelope")]
        Rfenvelope = 0,
        [ScpiName("UMASk"), GuiName("Upper Mask")]
        UpperLimitMask = 3
    }
}
