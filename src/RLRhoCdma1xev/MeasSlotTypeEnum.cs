/*
 * Slot type to measure: Active (0) maps to ACTive and Idle (1) maps to IDLE.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum MeasSlotTypeEnum
    {
        [ScpiName("ACTive")]
        Active = 0,
        [ScpiName("IDLE")]
        Idle = 1
    }
}
