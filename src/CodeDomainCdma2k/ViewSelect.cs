using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// View selection
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>Code domain power and metrics</summary>
        [ScpiName("PGRaph")]
        CdpAndMetricsView = 1,
        /// <summary>Code domain power and code domain error</summary>
        [ScpiName("CDE")]
        CdpAndCdeView = 2,
        /// <summary>I/Q error</summary>
        [ScpiName("SEVM")]
        IqErrorView = 3,
        /// <summary>I/Q symbol polar</summary>
        [ScpiName("QUAD")]
        IqSymbolPolarView = 4,
        /// <summary>Demod bits</summary>
        [ScpiName("DBITs")]
        DemodBitsView = 5
    }
}
