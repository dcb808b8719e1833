using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Data result format type.
    /// </summary>
    public enum BitsFormatType
    {
        /// <summary>
        /// Hex
        /// </summary>
        [ScpiName("HEX")]
        [EnumGuiName("SymbolTblFmt_Hex")]
        HEX_FORMAT,

        /// <summary>
        /// Binary
        /// </summary>
        [ScpiName("BINary")]
        [EnumGuiName("SymbolTblFmt_Bin")]
        BINARY_FORMAT
    }
}
