/*
 * Defines two enums that set up an OFDM measurement. The first picks the long or short training
 * symbol for sync and carries both a SCPI mnemonic and a GUI label. The second lists 802.11 signal
 * formats, and each member carries a GUI label in which "\n" splits the text onto two lines.
 * Neither enum sets explicit values, so members are numbered from 0 in declaration order, and
 * inserting or reordering a member shifts the number of every later member.
 */
namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// LONG is 0 and SHORT is 1. The SCPI names follow the usual mixed-case form, where the
    /// upper-case letters ("SHOR") are the short form an instrument accepts and the whole word is
    /// the long form.
    /// </summary>
    public enum SyncTraininType
    {
        /// <summary>
        /// Select Long training symbol 
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("LONG")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.Everywhere, "Long")]
        LONG,

        /// <summary> 
        /// Select Short training symbol 
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("SHORt")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.Everywhere, "Short")]
        SHORT,
    }


    /// <summary>
    /// 802.11 signal format type. 
    /// </summary>
    public enum OfdmRadioFormatInfo
    {
        /// <summary> 
        /// 802.11 a/g/j/p 20M 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11 a/g/j/p 20MHz")]
        RADIO_A_G,

        /// <summary> 
        /// 802.11n 20MHz Non-HT 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 20MHz \nNon-HT")]
        RADIO_11N_20M_NONHT,

        /// <summary> 
        /// 802.11n 20MHz Green Field 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 20MHz \nHT-GreenField")]
        RADIO_11N_20M_HT_GREEN,

        /// <summary> 
        /// 802.11n 20MHz Mixed 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 20MHz \nHT-Mixed")]
        RADIO_11N_20M_HT_MIXED,

        /// <summary> 
        /// 802.11n 40MHz Non-HT Duplicate 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 40MHz \nNon-HT Duplicate")]
        RADIO_11N_40M_NONHT,

        /// <summary> 
        /// 802.11n 40MHz Green Field 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 40MHz \nHT-GreenField")]
        RADIO_11N_40M_HT_GREEN,

        /// <summary> 
        /// 802.11n 40MHz Mixed 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 40MHz \nHT-Mixed")]
        RADIO_11N_40M_HT_MIXED,

        /// <summary> 
        /// 802.11n 40MHz HT Duplicate 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11n 40MHz \nHT Duplicate")]
        RADIO_11N_40M_MCS32,

        /// <summary> 
        /// 802.11ac 20M 
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 20MHz \nVHT")]
        RADIO_11AC_20M,

        /// <summary> 
        /// 802.11ac 40MHz VHT
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 40MHz \nVHT")]
        RADIO_11AC_40M_VHT,

        /// <summary> 
        /// 802.11ac 40MHz Non-HT Duplicate
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 40MHz \nNon-HT Duplicate")]
        RADIO_11AC_40M_NONHT,

        /// <summary> 
        /// 802.11ac 80MHz VHT
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 80MHz \nVHT")]
        RADIO_11AC_80M_VHT,

        /// <summary> 
        /// 802.11ac 80MHz Non-HT Duplicate
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 80MHz \nNon-HT Duplicate")]
        RADIO_11AC_80M_NONHT,

        /// <summary> 
        /// 802.11ac 160MHz VHT
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 160MHz \nVHT")]
        RADIO_11AC_160M_VHT,

        /// <summary> 
        /// 802.11ac 160MHz Non-HT Duplicate
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ac 160MHz \nNon-HT Duplicate")]
        RADIO_11AC_160M_NONHT,

        /// <summary>
        /// The 802.11ah members have only a GuiName attribute and no doc comment. Counting the
        /// fifteen members above from 0, RADIO_11AH_1M has the numeric value 15.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ah 1MHz")]
        RADIO_11AH_1M,

        /// <summary>
        /// For 802.11ah, each label gives the channel width on its first line and the mode on its
        /// second line, either Normal or a narrower duplicate width. For example,
        /// RADIO_11AH_4M_2MDUP shows as "802.11ah 4MHz" over "2MHz Duplicate Mode".
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ah 2MHz \nNormal Mode")]
        RADIO_11AH_2M_NORMAL,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 2MHz \n1MHz Duplicate Mode")]
        RADIO_11AH_2M_1MDUP,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 4MHz \nNormal Mode")]
        RADIO_11AH_4M_NORMAL,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 4MHz \n1MHz Duplicate Mode")]
        RADIO_11AH_4M_1MDUP,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 4MHz \n2MHz Duplicate Mode")]
        RADIO_11AH_4M_2MDUP,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 8MHz \nNormal Mode")]
        RADIO_11AH_8M_NORMAL,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 8MHz \n1MHz Duplicate Mode")]
        RADIO_11AH_8M_1MDUP,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 8MHz \n2MHz Duplicate Mode")]
        RADIO_11AH_8M_2MDUP,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 16MHz \nNormal Mode")]
        RADIO_11AH_16M_NORMAL,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 16MHz \n1MHz Duplicate Mode")]
        RADIO_11AH_16M_1MDUP,

        [Keysight.Ccl.Api.UI.GuiName("802.11ah 16MHz \n2MHz Duplicate Mode")]
        RADIO_11AH_16M_2MDUP,

        /// <summary>
        /// The numbering continues through the twelve 802.11ah members (values 15 to 26), so
        /// RADIO_11JP_10M is 27 and RADIO_11P_5M is 28.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11j/p 10MHz")]
        RADIO_11JP_10M,

        [Keysight.Ccl.Api.UI.GuiName("802.11p 5MHz")]
        RADIO_11P_5M,

        /// <summary>
        /// The 802.11af members alternate VHT and Non-HT for 6, 7 and 8 MHz, which gives them the
        /// values 29 to 34.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11af 6MHz \nVHT")]
        RADIO_11AF_6M_VHT,

        [Keysight.Ccl.Api.UI.GuiName("802.11ac 6MHz \nNon-HT Duplicate")]
        RADIO_11AF_6M_NONHT,

        [Keysight.Ccl.Api.UI.GuiName("802.11af 7MHz \nVHT")]
        RADIO_11AF_7M_VHT,

        [Keysight.Ccl.Api.UI.GuiName("802.11ac 7MHz \nNon-HT Duplicate")]
        RADIO_11AF_7M_NONHT,

        [Keysight.Ccl.Api.UI.GuiName("802.11af 8MHz \nVHT")]
        RADIO_11AF_8M_VHT,

        [Keysight.Ccl.Api.UI.GuiName("802.11ac 8MHz \nNon-HT Duplicate")]
        RADIO_11AF_8M_NONHT,

        /// <summary>
        /// Unlike most earlier labels, the 802.11ax labels hold no "\n", so each one shows on a
        /// single line.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ax 20MHz")]
        RADIO_11AX_20M,

        [Keysight.Ccl.Api.UI.GuiName("802.11ax 40MHz")]
        RADIO_11AX_40M,

        [Keysight.Ccl.Api.UI.GuiName("802.11ax 80MHz")]
        RADIO_11AX_80M,

        /// <summary>
        /// RADIO_11AX_160M is the last member, with value 38, which makes 39 formats in all. Any
        /// code that indexes by these values must allow 0 to 38.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("802.11ax 160MHz")]
        RADIO_11AX_160M,
    }
}
