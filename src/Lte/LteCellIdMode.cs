using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Cell measurement mode </summary>
    public enum LteCellIdMode
    {
        /// <summary> automatic mode - measurement will detect the signal cell id </summary>
        [ScpiName("AUTO")]
        [EnumGuiName("CommonAuto")]
        Auto = 1,
        /// <summary> manual in which we will run measurement only with the specific cell ID</summary>
        [ScpiName("MANual")]
        [EnumGuiName("CommonManual")]
        Man = 2,
		/// <summary> ETM - Enhanced Test Mode defined by 3GPP </summary>
		[ScpiName("ETM")]
		[EnumGuiName("ETM")]
		ETM = 3,
    }
}
