/*
 * Lists six full channel configuration choices, numbered 0 to 5 in order from Full1p4M to Full20M.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Prach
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
    #endregion
}
