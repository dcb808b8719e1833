/*
 * 1xEV PvT views. Only the first three members carry SCPI names.
 */
namespace BriroDor.Measurements.PvT1xev
{
    using Keysight.Ccl.Api.UI;

    public enum ViewSelect
    {
        [ScpiName("ALL")]
        Burst = 1,
        [ScpiName("BOTH")]
        RiseAndFall = 2,
        [ScpiName("MSLot")]
        RegionA = 3,
        /// <summary>
        /// RegionB through RegionE continue at 4 to 7 and have no attributes.
        /// </summary>
        RegionB = 4,
        RegionC = 5,
        RegionD = 6,
        RegionE = 7
    }
}
