using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// IF gain state
    /// </summary>
    internal enum IfGainStateType
    {
        /// <summary>Low</summary>
        [ScpiName("LOW")]
        Low = 0,
        /// <summary>High</summary>
        [ScpiName("HIGH")]
        High = 1
    }
}
