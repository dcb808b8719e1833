/*
 * Each member's value equals its PRB count, so (int)PN6 is 6, and zero, the default, names no
 * member.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Num Prbs to transmit.
    /// </summary>
    public enum MpdcchPrbNum
    {
        [ScpiName("PN2")]
        [GuiName("2")]
        PN2 = 2,

        [ScpiName("PN4")]
        [GuiName("4")]
        PN4 = 4,

        [ScpiName("PN6")]
        [GuiName("6")]
        PN6 = 6
    }
}
