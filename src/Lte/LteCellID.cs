using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Signal's cell ID </summary>
    public enum LteCellID
    {
        /// <summary> auto mode </summary>
        [ScpiName("AUTO")]
        [EnumGuiName("CommonAuto")]
        Auto = 0,
        /// <summary> cell id 0 </summary>
        [ScpiName("ZERO")]
        Zero=1,
        /// <summary> cell id 1 </summary>
        [ScpiName("ONE")]
        One=2,
        /// <summary> cell id 2 </summary>
        [ScpiName("TWO")]
        Two=3
    }
}
