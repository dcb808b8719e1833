using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// DemodBitsFormatType
    /// </summary>
    public enum DemodBitsFormatType
    {
        /// <summary>Hex Format</summary>
        [ScpiName("HEX")]
        HEX_FORMAT = 0,
        /// <summary>Binary Format</summary>
        [ScpiName("BIN")]
        BINARY_FORMAT = 1
    }
}
