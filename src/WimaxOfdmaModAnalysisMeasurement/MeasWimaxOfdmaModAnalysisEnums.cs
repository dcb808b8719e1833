using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    #region ENUMS for MeasWimaxOfdmaModulationAnalysis class
    /// <summary>
    /// Value for WimaxOfdmaMeasurement.MarkerTrace.
    /// </summary>
    public enum MarkerTrace
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.SYMBol'</summary>
        [ScpiName("SYMBol")]
        [GuiName("Symbol")]
        Symbol = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.POLar'</summary>
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar = 1,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.EVCarrier'</summary>
        [ScpiName("EVCarrier")]
        [GuiName("Err vs. Carrier")]
        ErrVsCarr = 2,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.RECarrier'</summary>
        [ScpiName("RECarrier")]
        [GuiName("RMS Err vs. Carrier")]
        RmsErrVsCarr = 3,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.EVSymbol'</summary>
        [ScpiName("EVSymbol")]
        [GuiName("Err vs. Symbol")]
        ErrVsSym = 4,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.RESymbol'</summary>
        [ScpiName("RESymbol")]
        [GuiName("RMS Err vs. Symbol")]
        RmsErrVsSym = 5,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.PCARrier'</summary>
        [ScpiName("PCARrier")]
        [GuiName("Power vs. Carrier")]
        PowerVsCarr = 6,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.RPCarrier'</summary>
        [ScpiName("RPCarrier")]
        [GuiName("RMS Power vs. Carrier")]
        RmsPowerVsCarr = 7,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.PSYMbol'</summary>
        [ScpiName("PSYMbol")]
        [GuiName("Power vs. Symbol")]
        PowerVsSym = 8,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.RPSymbol'</summary>
        [ScpiName("RPSymbol")]
        [GuiName("RMS Power vs. Symbol")]
        RmsPowerVsSym = 9,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.FLATness'</summary>
        [ScpiName("FLATness")]
        [GuiName("Abs Flatness")]
        AbsFlatness = 10,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.DFLatness'</summary>
        [ScpiName("DFLatness")]
        [GuiName("Diff Flatness")]
        DiffFlatness = 11,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.PVT'</summary>
        [ScpiName("PVT")]
        [GuiName("Power vs. Time")]
        PvT = 12,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.SPECtrum'</summary>
        [ScpiName("SPECtrum")]
        [GuiName("Spectrum")]
        Spectrum = 13,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.PilotInRceResult.
    /// </summary>
    public enum PilotInRceResult
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.INCLude'</summary>
        [ScpiName("INCLude")]
        [GuiName("Include")]
        Include = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.EXCLude'</summary>
        [ScpiName("EXCLude")]
        [GuiName("Exclude")]
        Exclude = 1,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.ScaleType.
    /// </summary>
    public enum ScaleType
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.LOGarithmic'</summary>
        [ScpiName("LOGarithmic")]
        [GuiName("Log")]
        Log = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.LINear'</summary>
        [ScpiName("LINear")]
        [GuiName("Lin")]
        Lin = 1,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.SingleBurstModType.
    /// </summary>
    public enum SingleBurstModType
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QPSKR1BY2'</summary>
        [ScpiName("QPSKR1BY2")]
        [GuiName("QPSK-1/2")]
        Qpsk_1by2 = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QPSKR3BY4'</summary>
        [ScpiName("QPSKR3BY4")]
        [GuiName("QPSK-3/4")]
        Qpsk_3by4 = 1,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QAM16R1BY2'</summary>
        [ScpiName("QAM16R1BY2")]
        [GuiName("16QAM-1/2")]
        Qam16_1by2 = 2,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QAM16R3BY4'</summary>
        [ScpiName("QAM16R3BY4")]
        [GuiName("16QAM-3/4")]
        Qam16_3by4 = 3,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QAM64R1BY2'</summary>
        [ScpiName("QAM64R1BY2")]
        [GuiName("64QAM-1/2")]
        Qam64_1by2 = 4,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QAM64R2BY3'</summary>
        [ScpiName("QAM64R2BY3")]
        [GuiName("64QAM-2/3")]
        Qam64_2by3 = 5,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QAM64R3BY4'</summary>
        [ScpiName("QAM64R3BY4")]
        [GuiName("64QAM-3/4")]
        Qam64_3by4 = 6,
    }
    /// <summary>
    /// Value for WimaxOfdmaMeasurement.SingleBurstShape.
    /// </summary>
    public enum SingleBurstShape
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.WRAPped'</summary>
        [ScpiName("WRAPped")]
        [GuiName("Wrapped")]
        Wrapped = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.RECTangle'</summary>
        [ScpiName("RECTangle")]
        [GuiName("Rectangle")]
        Rectangle = 1,
    }
    /// <summary>
    /// Value for WimaxOfdmaMeasurement.SpecFlatnessMeasInterval.
    /// </summary>
    public enum SpecFlatnessMeasInterval
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.PAMBle'</summary>
        [ScpiName("PAMBle")]
        [GuiName("Preamble")]
        Preamble = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.ALL'</summary>
        [ScpiName("ALL")]
        [GuiName("All")]
        All = 1,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.SpecFlatnessOffset.
    /// </summary>
    public enum SpecFlatnessOffset
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.A'</summary>
        [ScpiName("A")]
        [GuiName("A")]
        OffsetA = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.B'</summary>
        [ScpiName("B")]
        [GuiName("B")]
        OffsetB = 1,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.C'</summary>
        [ScpiName("C")]
        [GuiName("C")]
        OffsetC = 2,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.D'</summary>
        [ScpiName("D")]
        [GuiName("D")]
        OffsetD = 3,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.E'</summary>
        [ScpiName("E")]
        [GuiName("E")]
        OffsetE = 4,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.F'</summary>
        [ScpiName("F")]
        [GuiName("F")]
        OffsetF = 5,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.SpectrumInversion.
    /// </summary>
    public enum SpectrumInversion
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.NORMal'</summary>
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.INVert'</summary>
        [ScpiName("INVert")]
        [GuiName("Invert")]
        Invert = 1,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.UcdModCodeType.
    /// </summary>
    public enum UcdModCodeType
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQpskCc1_2'</summary>
        UMcsQpskCc1_2 = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQpskCc3_4'</summary>
        UMcsQpskCc3_4 = 1,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam16Cc1_2'</summary>
        UMcsQam16Cc1_2 = 2,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam16Cc3_4'</summary>
        UMcsQam16Cc3_4 = 3,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam64Cc1_2'</summary>
        UMcsQam64Cc1_2 = 4,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam64Cc2_3'</summary>
        UMcsQam64Cc2_3 = 5,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam64Cc3_4'</summary>
        UMcsQam64Cc3_4 = 6,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQpskBtc1_2'</summary>
        UMcsQpskBtc1_2 = 7,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQpskBtc3_4'</summary>
        UMcsQpskBtc3_4 = 8,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam16Btc3_5'</summary>
        UMcsQam16Btc3_5 = 9,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam16Btc4_5'</summary>
        UMcsQam16Btc4_5 = 10,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam64Btc5_8'</summary>
        UMcsQam64Btc5_8 = 11,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.UMcsQam64Btc4_5'</summary>
        UMcsQam64Btc4_5 = 12,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskCtc1_2'</summary>
        QpskCtc1_2 = 13,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskCtc3_4'</summary>
        QpskCtc3_4 = 15,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ctc1_2'</summary>
        Qam16Ctc1_2 = 16,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ctc3_4'</summary>
        Qam16Ctc3_4 = 17,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ctc1_2'</summary>
        Qam64Ctc1_2 = 18,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ctc2_3'</summary>
        Qam64Ctc2_3 = 19,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ctc3_4'</summary>
        Qam64Ctc3_4 = 20,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ctc5_6'</summary>
        Qam64Ctc5_6 = 21,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskZtcc1_2'</summary>
        QpskZtcc1_2 = 22,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskZtcc3_4'</summary>
        QpskZtcc3_4 = 23,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ztcc1_2'</summary>
        Qam16Ztcc1_2 = 24,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ztcc3_4'</summary>
        Qam16Ztcc3_4 = 25,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ztcc1_2'</summary>
        Qam64Ztcc1_2 = 26,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ztcc2_3'</summary>
        Qam64Ztcc2_3 = 27,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ztcc3_4'</summary>
        Qam64Ztcc3_4 = 28,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskLdpc1_2'</summary>
        QpskLdpc1_2 = 29,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskLdpc2_3_A'</summary>
        QpskLdpc2_3_A = 30,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskLdpc3_4_A'</summary>
        QpskLdpc3_4_A = 31,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ldpc1_2'</summary>
        Qam16Ldpc1_2 = 32,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ldpc2_3_A'</summary>
        Qam16Ldpc2_3_A = 33,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ldpc3_4_A'</summary>
        Qam16Ldpc3_4_A = 34,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ldpc1_2'</summary>
        Qam64Ldpc1_2 = 35,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ldpc2_3_A'</summary>
        Qam64Ldpc2_3_A = 36,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ldpc3_4_A'</summary>
        Qam64Ldpc3_4_A = 37,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskLdpc2_3_B'</summary>
        QpskLdpc2_3_B = 38,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskLdpc3_4_B'</summary>
        QpskLdpc3_4_B = 39,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ldpc2_3_B'</summary>
        Qam16Ldpc2_3_B = 40,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ldpc3_4_B'</summary>
        Qam16Ldpc3_4_B = 41,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ldpc2_3_B'</summary>
        Qam64Ldpc2_3_B = 42,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ldpc3_4_B'</summary>
        Qam64Ldpc3_4_B = 43,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskCcwoi1_2'</summary>
        QpskCcwoi1_2 = 44,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskCcwoi3_4'</summary>
        QpskCcwoi3_4 = 45,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ccwoi1_2'</summary>
        Qam16Ccwoi1_2 = 46,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ccwoi3_4'</summary>
        Qam16Ccwoi3_4 = 47,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ccwoi2_3'</summary>
        Qam64Ccwoi2_3 = 48,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ccwoi3_4'</summary>
        Qam64Ccwoi3_4 = 49,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.QpskLdpc5_6'</summary>
        QpskLdpc5_6 = 50,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam16Ldpc5_6'</summary>
        Qam16Ldpc5_6 = 51,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.Qam64Ldpc5_6'</summary>
        Qam64Ldpc5_6 = 52,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.ViewType.
    /// </summary>
    public enum ViewType
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.POLar'</summary>
        [ScpiName("POLar")]
        [GuiName("Polar")]
        Polar = 0,

        /// <summary>corresponds to 'WimaxOfdmaMeasurement.ZMAP'</summary>
        [ScpiName("ZMAP")]
        [GuiName("Zone Map")]
        ZoneMap = 1,

        /// <summary>corresponds to 'WimaxOfdmaMeasurement.SERRor'</summary>
        [ScpiName("SERRor")]
        [GuiName("Symbol Error")]
        SymbolError = 2,

        /// <summary>corresponds to 'WimaxOfdmaMeasurement.SPOWer'</summary>
        [ScpiName("SPOWer")]
        [GuiName("Symbol Power")]
        SymbolPower = 3,

        /// <summary>corresponds to 'WimaxOfdmaMeasurement.SUMMary'</summary>
        [ScpiName("SUMMary")]
        [GuiName("Result Summary")]
        Summary = 4,

        /// <summary>corresponds to 'WimaxOfdmaMeasurement.FLATness'</summary>
        [ScpiName("FLATness")]
        [GuiName("Flatness")]
        Flatness = 5,

        /// <summary>corresponds to 'WimaxOfdmaMeasurement.PVT'</summary>
        [ScpiName("PVT")]
        [GuiName("Power vs Time & Spectrum")]
        PvT = 6,
    }

    /// <summary>
    /// Value for WimaxOfdmaMeasurement.YRefPosition.
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.TOP'</summary>
        [ScpiName("TOP")]
        [GuiName("Top")]
        Top = 0,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.CENTer'</summary>
        [ScpiName("CENTer")]
        [GuiName("Ctr")]
        Center = 5,
        /// <summary>corresponds to 'WimaxOfdmaMeasurement.BOTTom'</summary>
        [ScpiName("BOTTom")]
        [GuiName("Bottom")]
        Bottom = 10,
    }
    #endregion
}
