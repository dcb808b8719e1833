using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Measurement results type
    /// </summary>
    public enum MeasResultsType
    {
        /// <summary>Absolute</summary>
        [ScpiName("ABSolute")]
        ABSOLUTE = 0,
        /// <summary>Relative</summary>
        [ScpiName("RELative")]
        RELATIVE = 1
    }
}
