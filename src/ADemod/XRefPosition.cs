using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Position of the Cross Hair Reference Marker, used by AM, FM/PM and Analog Demod
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>
        /// Left of the center
        /// </summary>
        [ScpiName("LEFT")]
        [GuiName("Left")]
        [EnumGuiName("PositionLeft")]
        Left,

        /// <summary>
        /// Center of the trace
        /// </summary>
        [ScpiName("CENTer")]
        [GuiName("Center")]
        [EnumGuiName("PositionCtr", "PositionCenter")]
        Center,

        /// <summary>
        /// Right of the center
        /// </summary>
        [ScpiName("RIGHt")]
        [GuiName("Right")]
        [EnumGuiName("PositionRight")]
        Right
    }
}
