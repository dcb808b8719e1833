using BriroDor.Types;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Horizontal reference position
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>
        /// Left
        /// </summary>
        [EnumGuiName(UIUsage.All, "PositionLeft")]
        Left = 0,

        /// <summary>
        /// Center
        /// </summary>
        [EnumGuiName(UIUsage.All, "PositionCenter")]
        Center = 1,

        /// <summary>
        /// Right
        /// </summary>
        [EnumGuiName(UIUsage.All, "PositionRight")]
        Right = 2
    }
}
