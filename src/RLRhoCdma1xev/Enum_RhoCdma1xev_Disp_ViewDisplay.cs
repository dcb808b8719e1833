/*
 * View display choices mapped to SCPI names. Values run from 1 for the polar graph to 4 for code
 * domain power, and no member has value 0.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum Enum_RhoCdma1xev_Disp_ViewDisplay
    {
        [ScpiName("CDPower")]
        CodeDomainPower = 4,
        [ScpiName("TABLe")]
        ChannelPeakAvgMetrics = 2,
        [ScpiName("ERRor")]
        IQErrorQuadView = 3,
        [ScpiName("POLar")]
        IQMeasuredPolarGraph = 1
    }
}
