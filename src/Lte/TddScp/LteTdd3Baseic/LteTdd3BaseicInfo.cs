/*
 * Declares resource-block position and UE category choices for this namespace. The same-named
 * TddScp enums are distinct types, so values pass between them only by cast.
 */
using BriroDor.Measurements.VSA;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Baseic
{
    #region Enumeration modal
    public enum RBPosition
    {
        LowerEnd = 0,
        UppderEnd = 1
    }
    public enum UECategory
    {
        UECategory_1 = 0,
        UECategory_2 = 1,
        UECategory_3 = 2,
        UECategory_4 = 3,
        UECategory_5 = 4
    }
    #endregion
}
