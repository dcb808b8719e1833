/*
 * Slot portion to average: FirstHalfSlot 0 (HS1), SecondHalfSlot 1 (HS2), Fullslot 2 (FS).
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots
    {
        [ScpiName("FS")]
        Fullslot = 2,
        [ScpiName("HS1")]
        FirstHalfSlot = 0,
        [ScpiName("HS2")]
        SecondHalfSlot = 1
    }
}
