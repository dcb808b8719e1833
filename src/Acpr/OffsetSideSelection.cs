using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Offset to which side to measure
    /// </summary>
    public enum OffsetSideSelection
    {
        /// <summary>
        /// On the Lower side
        /// </summary>
        [ScpiName("NEGative")]
        [EnumGuiName("CommonNegative")]
        Neg,

        /// <summary>
        /// On both sides
        /// </summary>
        [ScpiName("BOTH")]
        [EnumGuiName("CommonBoth")]
        Both,

        /// <summary>
        /// On the upper side
        /// </summary>
        [ScpiName("POSitive")]
        [EnumGuiName("CommonPositive")]
        Pos
    }
}
