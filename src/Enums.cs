/*
 * Enumerations for LTE measurement settings, where each member pairs an integer value with a
 * ScpiName string and, except in the duplex mode enum, a display label.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Values start at 1, so a default-initialized field (0) matches neither member.
    /// </summary>
    public enum LteDuplexDivisionMode
    {
        [ScpiName("FDD")]
        FDD = 1,
        [ScpiName("TDD")]
        TDD = 2,
    }

    /// <summary>
    /// Values run 0 to 9, each equal to the digit in its CONF token and its label.
    /// </summary>
    public enum LteDwGPUpConfigType
    {
        [ScpiName("CONF0")][EnumGuiName("Config0")]Config0 = 0,
        [ScpiName("CONF1")][EnumGuiName("Config1")]Config1 = 1,
        [ScpiName("CONF2")][EnumGuiName("Config2")]Config2 = 2,
        [ScpiName("CONF3")][EnumGuiName("Config3")]Config3 = 3,
        [ScpiName("CONF4")][EnumGuiName("Config4")]Config4 = 4,
        [ScpiName("CONF5")][EnumGuiName("Config5")]Config5 = 5,
        [ScpiName("CONF6")][EnumGuiName("Config6")]Config6 = 6,
        [ScpiName("CONF7")][EnumGuiName("Config7")]Config7 = 7,
        [ScpiName("CONF8")][EnumGuiName("Config8")]Config8 = 8,
        [ScpiName("CONF9")][EnumGuiName("Config9")]Config9 = 9,

    }


    /// <summary>
    /// Numbering starts at 2, so 0 and 1 name no member.
    /// </summary>
    public enum LteCevmUlSyncType
    {
        [ScpiName("RS"), GuiName("PUSCH DM-RS")]
        RS = 2,
        [ScpiName("PUCCh"), GuiName("PUCCH DM-RS")]
        PUCCH = 3,
        [ScpiName("SRS"), GuiName("S-RS")]
        SRS = 4,
        [ScpiName("PRACh"), GuiName("PRACH")]
        PRACH = 5
    }


    /// <summary>
    /// Values start at 1, so the default 0 matches neither mode.
    /// </summary>
    public enum LteEMTCCEMode
    {
        [ScpiName("A"), GuiName("CEModeA")]
        A=1,
        [ScpiName("B"), GuiName("CEModeB")]
        B=2
    }
}
