/*
 * Limit presets that pair active or idle with severe or normal limits. In each pair the severe
 * preset has the lower value, for example ActiveSevere 0 and ActiveNormal 1.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum LimitPresetEnum
    {
        [ScpiName("ANORmal")]
        ActiveNormal = 1,
        [ScpiName("ASEVere")]
        ActiveSevere = 0,
        [ScpiName("INORmal")]
        IdleNormal = 3,
        [ScpiName("ISEVere")]
        IdleSevere = 2
    }
}
