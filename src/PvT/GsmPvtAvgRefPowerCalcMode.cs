/*
 * Ways to compute the GSM PvT average reference power, each with a SCPI name and a GUI name.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum GsmPvtAvgRefPowerCalcMode
    {
        [ScpiName("SLOT"), GuiName("ActiveSlot")]
        ActiveSlotBase = 1,
        [ScpiName("TRACe"), GuiName("Trace")]
        TraceBase = 0
    }
}
