/*
 * Declares the enumerations that hold WiMAX measurement settings. Every member carries a ScpiName
 * attribute that gives the token naming that choice on the SCPI command interface. A new member
 * therefore needs both a numeric value and a token.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Wimax
{
    public enum WimaxStandards
    {
        [ScpiName("WM80216A03")]
        Sta80216a = 0,
        [ScpiName("WM80216D04")]
        Sta80216d = 1,
    }

    /// <summary>
    /// Values run without gaps from 0 to 17 in declaration order, so each member's value is its
    /// position in the list. Inserting a bandwidth in the middle would shift every later value.
    /// </summary>
    public enum WimaxStdBWs
    {
        [ScpiName("B1M25")]
        Bw1_25 = 0,
        [ScpiName("B1M5")]
        Bw1_5 = 1,
        [ScpiName("B1M75")]
        Bw1_75 = 2,
        [ScpiName("B2M5")]
        Bw2_5 = 3,
        [ScpiName("B3M")]
        Bw3 = 4,
        [ScpiName("B3M5")]
        Bw3_5 = 5,
        [ScpiName("B5M")]
        Bw5 = 6,
        [ScpiName("B5M5")]
        Bw5_5 = 7,
        [ScpiName("B6M")]
        Bw6 = 8,
        [ScpiName("B7M")]
        Bw7 = 9,
        [ScpiName("B10M")]
        Bw10 = 10,
        [ScpiName("B11M")]
        Bw11 = 11,
        [ScpiName("B12M")]
        Bw12 = 12,
        [ScpiName("B14M")]
        Bw14 = 13,
        [ScpiName("B15M")]
        Bw15 = 14,
        [ScpiName("B20M")]
        Bw20 = 15,
        [ScpiName("B24M")]
        Bw24 = 16,
        [ScpiName("B28M")]
        Bw28 = 17,
    }
    public enum WimaxResLenSel
    {
        [ScpiName("AUTO")]
        Auto = 0,
        [ScpiName("MANual")]
        Manual = 1,
        [ScpiName("FCH")]
        FCH = 2,
    }
    public enum WimaxSubCarrierSet
    {
        [ScpiName("ALL")]
        All = 0,
        [ScpiName("SINGle")]
        OneChan = 1,
        [ScpiName("PILot")]
        Pilots = 2,
    }
    public enum WimaxEqTraining
    {
        [ScpiName("CHANnel")]
        ChanEst=0,
        [ScpiName("CDATa")]
        ChanEstData=1,
    }
    
    /// <summary>
    /// Values are 0, 2, 4 and 8 rather than consecutive, so they must not be used as a contiguous
    /// index. For example, QPSK is 4, not 2.
    /// </summary>
    public enum WimaxSubCarrierFormat
    {
        [ScpiName("QAM16")]
        QAM16=0,
        [ScpiName("QAM64")]
        QAM64=2,
        [ScpiName("QPSK")]
        QPSK=4,
        [ScpiName("BPSK")]
        BPSK=8,
    }

    /// <summary>
    /// Has the same member names, values and tokens as WimaxResLenSel, yet it is a distinct type. A
    /// value of one becomes the other only through an explicit cast.
    /// </summary>
    public enum WimaxSubCarrierModType
    {
        [ScpiName("AUTO")]
        Auto = 0,
        [ScpiName("MANual")]
        Manual = 1,
        [ScpiName("FCH")]
        FCH = 2,
    }

    public enum ViewPresets
    {
        [ScpiName("BASic")]
        Basic = 0,
        [ScpiName("EVM")]
        EVM = 1,
        [ScpiName("POWer")]
        Power = 2,
        [ScpiName("DIAGnostic")]
        Diagnostic = 3
    }
}
