using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// CodeOrderType
    /// </summary>
    public enum CodeOrderType
    {
        /// <summary>Hadamard</summary>
        [ScpiName("HADMrd")]
        HADMRD = 0,
        /// <summary>Bit Reversed</summary>
        [ScpiName("BREVerse")]
        BREVERSE = 1
    }
}
