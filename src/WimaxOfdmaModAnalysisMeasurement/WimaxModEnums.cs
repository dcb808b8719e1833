/*
 * Enumerations for WiMAX OFDMA modulation analysis settings. Most members carry ScpiName and
 * GuiName attributes that pair each choice with its command token and display label. Members
 * without them, such as every LimitTestResult entry and several DcdModCodeType entries, have no
 * token or label attached.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public enum LOMode
    {
        [ScpiName("SLN")]
        SLN = 0,
        [ScpiName("SLW")]
        SLW = 1,
        [ScpiName("DLN")]
        DLN = 2,
        [ScpiName("DLW")]
        DLW = 3
    };

    public enum LimitOffsetSide
    {
        [ScpiName("NEGative"), GuiName("Negative")]
        Neg = 0,
        [ScpiName("BOTH"), GuiName("Both")]
        Both = 1,
        [ScpiName("POSitive"), GuiName("Positive")]
        Pos = 2
    };

    /// <summary>
    /// Carries no attributes, so its values are not tied to any command token. Fail is 0, so a
    /// default-initialized field of this type reads as Fail rather than NoTest.
    /// </summary>
    public enum LimitTestResult
    {
        Fail = 0,
        Pass = 1,
        NoTest = 2
    }
    public enum ManualAuto
    {
        [ScpiName("MANual"), GuiName("Manual")]
        Manual = 0,
        [ScpiName("AUTO"), GuiName("Auto")]
        Auto = 1
    }
    public enum BurstMapSelection
    {
        [ScpiName("AUTO"), GuiName("Auto Det Map")]
        AutoDetectedMap = 0,
        [ScpiName("CUSTom"), GuiName("Custom Map")]
        CustomMap = 1,
        [ScpiName("FCH"), GuiName("FCH")]
        FchOnly = 2
    }
    public enum BurstAnalysisMethod
    {
        [ScpiName("MAP"), GuiName("Burst Map")]
        BurstMap = 0,
        [ScpiName("SINGle"), GuiName("Single Burst")]
        SingleBurst = 1,
        [ScpiName("UZONe"), GuiName("Uniform Zone")]
        UniformZone = 2,
        /// <summary>
        /// All takes no explicit value, so it becomes 3, one past UniformZone. Unlike the other
        /// members, it has no ScpiName or GuiName attribute.
        /// </summary>
        All,
    }

    public enum EqualizerTraining
    {
        [ScpiName("SEQuence"), GuiName("SEQ")]
        Preamble = 0,
        [ScpiName("SDATa"), GuiName("SDAT")]
        PreambleData = 1,
        [ScpiName("SPILot"), GuiName("SPIL")]
        PreamblePilot = 2
    }
    public enum InactiveSubchan
    {
        [ScpiName("INCLude"), GuiName("Include")]
        Include = 0,
        [ScpiName("EXCLude"), GuiName("Exclude")]
        Exclude = 1
    }
    public enum DcdModCodeType
    {
        [ScpiName("QPSKCC1BY2"), GuiName("QPSK CC 1/2")]
        QpskCc1_2 = 0,
        [ScpiName("QPSKCC3BY4"), GuiName("QPSK CC 3/4")]
        QpskCc3_4 = 1,
        [ScpiName("QAM16CC1BY2"), GuiName("16QAM CC 1/2")]
        Qam16Cc1_2 = 2,
        [ScpiName("QAM16CC3BY4"), GuiName("16QAM CC 3/4")]
        Qam16Cc3_4 = 3,
        [ScpiName("QAM64CC1BY2"), GuiName("64QAM CC 1/2")]
        Qam64Cc1_2 = 4,
        [ScpiName("QAM64CC2BY3"), GuiName("64QAM CC 2/3")]
        Qam64Cc2_3 = 5,
        [ScpiName("QAM64CC3BY4"), GuiName("64QAM CC 3/4")]
        Qam64Cc3_4 = 6,
        /// <summary>
        /// The entries valued 7 through 12, and the later ones from 22 on, have no attributes. They
        /// therefore carry no command token and no display label.
        /// </summary>
        QpskBtc1_2 = 7,
        QpskBtc3_4_2_3 = 8,
        Qam16Btc3_5 = 9,
        Qam16Btc4_5 = 10,
        Qam64Btc2_3_5_8 = 11,
        Qam64Btc5_6_4_5 = 12,
        [ScpiName("QPSKCTC1BY2"), GuiName("QPSK CTC 1/2")]
        QpskCtc1_2 = 13,
        /// <summary>
        /// Value 14 is skipped, so QpskCtc3_4 is 15 rather than directly following 13. The values
        /// are not a dense index.
        /// </summary>
        [ScpiName("QPSKCTC3BY4"), GuiName("QPSK CTC 3/4")]
        QpskCtc3_4 = 15,
        [ScpiName("QAM16CTC1BY2"), GuiName("16QAM CTC 1/2")]
        Qam16Ctc1_2 = 16,
        [ScpiName("QAM16CTC3BY4"), GuiName("16QAM CTC 3/4")]
        Qam16Ctc3_4 = 17,
        [ScpiName("QAM64CTC1BY2"), GuiName("64QAM CTC 1/2")]
        Qam64Ctc1_2 = 18,
        [ScpiName("QAM64CTC2BY3"), GuiName("64QAM CTC 2/3")]
        Qam64Ctc2_3 = 19,
        [ScpiName("QAM64CTC3BY4"), GuiName("64QAM CTC 3/4")]
        Qam64Ctc3_4 = 20,
        [ScpiName("QAM64CTC5BY6"), GuiName("64QAM CTC 5/6")]
        Qam64Ctc5_6 = 21,
        QpskZtcc1_2 = 22,
        QpskZtcc3_4 = 23,
        Qam16Ztcc1_2 = 24,
        Qam16Ztcc3_4 = 25,
        Qam64Ztcc1_2 = 26,
        Qam64Ztcc2_3 = 27,
        Qam64Ztcc3_4 = 28,
        /// <summary>
        /// Values jump from 28 to 44 here, leaving 29 through 43 unassigned. Casting an integer in
        /// that gap gives a value with no named member.
        /// </summary>
        QpskCcwoi1_2 = 44,
        QpskCcwoi3_4 = 45,
        Qam16Ccwoi1_2 = 46,
        Qam16Ccwoi3_4 = 47,
        Qam64Ccwoi2_3 = 48,
        Qam64Ccwoi3_4 = 49,
    }
    public enum AutoDetectCodingType
    {
        [ScpiName("CC"), GuiName("CC")]
        CC = 0,
        [ScpiName("CTC"), GuiName("CTC")]
        CTC = 1
    };
}
