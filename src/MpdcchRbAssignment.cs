/*
 * Lists PRB set indexes 0 through 14, each with a matching SCPI token and display label.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// PRB set index.
    /// </summary>
    public enum MpdcchRbAssignment
    {
        /// <summary>
        /// Unlike the narrow band index, value, token suffix and label agree here: RBA0 is 0, sends
        /// RBA0 and shows "0", so an int index casts directly.
        /// </summary>
        [ScpiName("RBA0")]
        [GuiName("0")]
        RBA0 = 0,

        [ScpiName("RBA1")]
        [GuiName("1")]
        RBA1 = 1,

        [ScpiName("RBA2")]
        [GuiName("2")]
        RBA2 = 2,

        [ScpiName("RBA3")]
        [GuiName("3")]
        RBA3 = 3,

        [ScpiName("RBA4")]
        [GuiName("4")]
        RBA4 = 4,

        [ScpiName("RBA5")]
        [GuiName("5")]
        RBA5 = 5,

        [ScpiName("RBA6")]
        [GuiName("6")]
        RBA6 = 6,

        [ScpiName("RBA7")]
        [GuiName("7")]
        RBA7 = 7,

        [ScpiName("RBA8")]
        [GuiName("8")]
        RBA8 = 8,

        [ScpiName("RBA9")]
        [GuiName("9")]
        RBA9 = 9,

        [ScpiName("RBA10")]
        [GuiName("10")]
        RBA10 = 10,

        [ScpiName("RBA11")]
        [GuiName("11")]
        RBA11 = 11,

        [ScpiName("RBA12")]
        [GuiName("12")]
        RBA12 = 12,

        /// <summary>
        /// RBA14 is the highest of the fifteen members, so 15 cast to this type names no member.
        /// </summary>
        [ScpiName("RBA13")]
        [GuiName("13")]
        RBA13 = 13,

        [ScpiName("RBA14")]
        [GuiName("14")]
        RBA14 = 14
    }
}
