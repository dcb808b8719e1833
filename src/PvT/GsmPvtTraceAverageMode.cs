/*
 * GSM PvT trace averaging modes. Normal maps to ALL and PickUpActives maps to ACTive.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum GsmPvtTraceAverageMode
    {
        [ScpiName("ALL"), GuiName("Normal")]
        Normal = 0,
        [GuiName("ActiveOnly"), ScpiName("ACTive")]
        PickUpActives = 1
    }
}
