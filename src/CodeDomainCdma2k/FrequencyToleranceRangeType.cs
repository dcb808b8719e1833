using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Frequency tolerance range type
    /// </summary>
    public enum FrequencyToleranceRangeType
    {
        /// <summary>Wide range</summary>
        [ScpiName("WIDE")]
        WIDE = 0,
        /// <summary>Normal range</summary>
        [ScpiName("NORMal")]
        NORMAL = 1
    }
}
