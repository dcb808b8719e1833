/*
 * Data channel choices whose SCPI names match the member names. Values are B4 0, Q4 1, Q2 2, Q4Q2
 * 3, E4E2 4 and Off 5.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23
    {
        [ScpiName("B4")]
        B4 = 0,
        [ScpiName("E4E2")]
        E4E2 = 4,
        [ScpiName("OFF")]
        Off = 5,
        [ScpiName("Q2")]
        Q2 = 2,
        [ScpiName("Q4")]
        Q4 = 1,
        [ScpiName("Q4Q2")]
        Q4Q2 = 3
    }
}
