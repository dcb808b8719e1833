/*
 * Pulse measurement view choices, each tied through attributes to a SCPI mnemonic and a GUI name
 * key. By SCPI convention the uppercase letters are the short form, so BASic accepts BAS or BASIC.
 */
namespace BriroDor.Measurements.Pulse
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    public enum ViewSelection
    {
        [ScpiName("BASic"), EnumGuiName("CommonBasic", (string) null, (string) null, (string) null)]
        Basic = 0,
        [ScpiName("FREQuency"), EnumGuiName("CommonFrequency", (string) null, (string) null, (string) null)]
        Frequency = 1,
        /// <summary>
        /// Values are explicit, so Raster is 4 even though it is declared before Scatter (3) and
        /// Table (2).
        /// </summary>
        [ScpiName("RASTer"), EnumGuiName("PulseViewSelectionRaster", (string) null, (string) null, (string) null)]
        Raster = 4,
        [ScpiName("SCATter"), EnumGuiName("CommonScatter", (string) null, (string) null, (string) null)]
        Scatter = 3,
        [ScpiName("TABLe"), EnumGuiName("CommonTable", (string) null, (string) null, (string) null)]
        Table = 2
    }
}
