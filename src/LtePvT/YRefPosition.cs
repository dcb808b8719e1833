using BriroDor.Types;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Vertical reference position
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>
        /// Top
        /// </summary>
        [EnumGuiName(UIUsage.All, "PositionTop")]
        Top = 0,

        /// <summary>
        /// Center
        /// </summary>
        [EnumGuiName(UIUsage.All, "PositionCenter")]
        Center = 1,

        /// <summary>
        /// Bottom
        /// </summary>
        [EnumGuiName(UIUsage.All, "PositionBottom")]
        Bottom = 2
    }
}
