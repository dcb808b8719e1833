/*
 * Declares channel configuration choices, Full1p4M through Full20M as 0 to 5, and a two-way mode
 * choice between RandomAccess and PerformanceTest.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Prach
{
    #region Enumeration modal
    public enum ChConfigSet
    {
        Full1p4M = 0,
        Full3M = 1,
        Full5M = 2,
        Full10M = 3,
        Full15M = 4,
        Full20M = 5
    }
    public enum ConfigurationMode
    {
        RandomAccess = 0,
        PerformanceTest = 1,
    }
    #endregion
}
