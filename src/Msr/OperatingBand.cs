/*
 * Defines the operating-band choices as an enum whose members carry a SCPI keyword and a GUI label
 * through attributes, so the same value can be shown in the interface and sent as a remote-command
 * token.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

namespace BriroDor.Measurements.Msr
{
    public enum OperatingBand
    {
        [ScpiName("NONE"), GuiName("None")]
        None = 0,
        [ScpiName("BAND1"), GuiName("Band 1")]
        Band1 = 1,
        [ScpiName("BAND2"), GuiName("Band 2")]
        Band2 = 2,
        [ScpiName("BAND3"), GuiName("Band 3")]
        Band3 = 3,
        [ScpiName("BAND4"), GuiName("Band 4")]
        Band4 = 4,
        [ScpiName("BAND5"), GuiName("Band 5")]
        Band5 = 5,
        [ScpiName("BAND6"), GuiName("Band 6")]
        Band6 = 6,
        [ScpiName("BAND7"), GuiName("Band 7")]
        Band7 = 7,
        [ScpiName("BAND8"), GuiName("Band 8")]
        Band8 = 8,
        [ScpiName("BAND9"), GuiName("Band 9")]
        Band9 = 9,
        [ScpiName("BAND10"), GuiName("Band 10")]
        Band10 = 10,
        [ScpiName("BAND11"), GuiName("Band 11")]
        Band11 = 11,
        [ScpiName("BAND12"), GuiName("Band 12")]
        Band12 = 12,
        [ScpiName("BAND13"), GuiName("Band 13")]
        Band13 = 13,
        [ScpiName("BAND14"), GuiName("Band 14")]
        Band14 = 14,
        /// <summary>
        /// From here the underlying numbers stop matching the band number: Band17 is 15 and Band25
        /// is 23, since there is no Band15 or Band16. Casting a band number such as 17 to this enum
        /// therefore yields Band19, not Band17.
        /// </summary>
        [ScpiName("BAND17"), GuiName("Band 17")]
        Band17 = 15,
        [ScpiName("BAND18"), GuiName("Band 18")]
        Band18 = 16,
        [ScpiName("BAND19"), GuiName("Band 19")]
        Band19 = 17,
        [ScpiName("BAND20"), GuiName("Band 20")]
        Band20 = 18,
        [ScpiName("BAND21"), GuiName("Band 21")]
        Band21 = 19,
        [ScpiName("BAND22"), GuiName("Band 22")]
        Band22 = 20,
        [ScpiName("BAND23"), GuiName("Band 23")]
        Band23 = 21,
        [ScpiName("BAND24"), GuiName("Band 24")]
        Band24 = 22,
        [ScpiName("BAND25"), GuiName("Band 25")]
        Band25 = 23,
        /// <summary>
        /// Custom, User and Auto all equal None (0) and reuse its attributes, so at run time they
        /// cannot be told apart from None.
        /// </summary>
        [ScpiName("NONE"), GuiName("None")]
        Custom = None,
        [ScpiName("NONE"), GuiName("None")]
        User = None,
        [ScpiName("NONE"), GuiName("None")]
        Auto = None,
    }
}
