/*
 * Lists the sixteen narrow band index choices, each tied to a SCPI token and a display label
 * through attributes.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Narrow Band (NB) index with SCPI command name.
    /// </summary>
    public enum MpdcchNarrowBandIndex
    {
        /// <summary>
        /// Numeric values are zero-based while the SCPI token and label are one-based: NI1 is 0 and
        /// shows as "1", so casting a stored index of 0 yields NI1.
        /// </summary>
        [ScpiName("NI1")]
        [GuiName("1")]
        NI1 = 0,

        [ScpiName("NI2")]
        [GuiName("2")]
        NI2 = 1,

        [ScpiName("NI3")]
        [GuiName("3")]
        NI3 = 2,

        [ScpiName("NI4")]
        [GuiName("4")]
        NI4 = 3,

        [ScpiName("NI5")]
        [GuiName("5")]
        NI5 = 4,

        [ScpiName("NI6")]
        [GuiName("6")]
        NI6 = 5,

        [ScpiName("NI7")]
        [GuiName("7")]
        NI7 = 6,

        [ScpiName("NI8")]
        [GuiName("8")]
        NI8 = 7,

        [ScpiName("NI9")]
        [GuiName("9")]
        NI9 = 8,

        [ScpiName("NI10")]
        [GuiName("10")]
        NI10 = 9,

        [ScpiName("NI11")]
        [GuiName("11")]
        NI11 = 10,

        [ScpiName("NI12")]
        [GuiName("12")]
        NI12 = 11,

        [ScpiName("NI13")]
        [GuiName("13")]
        NI13 = 12,

        [ScpiName("NI14")]
        [GuiName("14")]
        NI14 = 13,

        [ScpiName("NI15")]
        [GuiName("15")]
        NI15 = 14,

        /// <summary>
        /// The last member, NI16, has value 15 and label "16", and an int above 15 cast to this
        /// type is not a named member.
        /// </summary>
        [ScpiName("NI16")]
        [GuiName("16")]
        NI16 = 15
    }
}
