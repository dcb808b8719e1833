using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Base station sync type
    /// </summary>
    public enum DemodSyncTypeBs
    {
        /// <summary>Forward pilot channel</summary>
        [ScpiName("PICH")]
        FPICH = 0,
        /// <summary>Dedicated pilot channel</summary>
        [ScpiName("DPICh")]
        DPICH = 3,
        Forced = 4
    }
}
