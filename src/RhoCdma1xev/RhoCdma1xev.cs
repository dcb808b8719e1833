using System;
using System.Linq;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RhoCdma1xev
{
    #region SCPI Commands

    //Enum for Dispaly Channel Type SCPI: 19-8-2009
    public enum DisplayChTypeEnum
    {
        [ScpiName("PILot")]
        [GuiName("Pilot")]
        pilot=0,

        [ScpiName("MAC")]
        [GuiName("MAC")]
        mac=1,

        [ScpiName("DATA")]
        [GuiName("Data")]
        data=2,

        [ScpiName("PREamble")]
        [GuiName("Preamble")]
        preamble=3,

        [ScpiName("ALL1")]
        [GuiName("Overall1")]
        overall1=4,

        [ScpiName("ALL2")]
        [GuiName("Overall2")]
        overall2 = 5,
    }

    //Enum for Measurement Details Detailed Display Options SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Disp_CodeOrder
    {
        [ScpiName("HADamard")]
        Hadamard,

        [ScpiName("BREVerse")]
        BitReverse
    }

    //Enum for Dispaly Channel Type SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Disp_DiaplayChannelType
    {
        [ScpiName("PILot")]
        Pilot,

        [ScpiName("MAC")]
        MAC,

        [ScpiName("DATA")]
        Data,

        [ScpiName("PREamble")]
        Preamble,

        [ScpiName("ALL1")]
        Overall1,

        [ScpiName("ALL2")]
        Overall2
    }

    public enum Enum_RhoCdma1xev_Disp_IQPolarVecConstln
    {
        [ScpiName("VCONstln")]
        VecConstln,

        [ScpiName("VECTor")]
        Vector,

        [ScpiName("CONStln")]
        Constellation
    }

    //Enum for View Display SCPI: 19-8-2009
    /// <summary>
    /// X axes of the measurement's result traces; the value is the trace index (0 to 5).
    /// </summary>
    public enum Enum_RhoCdma1xev_Disp_DiaplayXAxis
    {
        IQChipXAxis = 0,
        QPowerXAxis = 1,
        HData = 2,
        HPilot = 3,
        TService = 4,
        SampleNumber = 5
    }

    public enum Enum_RhoCdma1xev_Disp_ViewDisplay
    {
        [ScpiName("POLar")]
        IQMeasuredPolarGraph = 1,

        [ScpiName("TABLe")]
        ResultMetrics = 2,

        [ScpiName("CPATable")]
        ChannelPeakAvgMetrics = 3,

        [ScpiName("SPATable")]
        SummaryPeakAvgMetrics = 4,

        [ScpiName("ERRor")]
        IQErrorQuadView = 5,

        [ScpiName("QUAD")]
        IQMeasuredQuadVeiw = 6,

        [ScpiName("CDPower")]
        CodeDomainPower = 7
    }

    //Enum for Quad Mode Active Channel Select: 19-8-2009
    public enum Enum_RhoCdma1xev_Meas_ActiveDataChan
    {
        [ScpiName("AUTO")]
        Auto,

        [ScpiName("PREDefined")]
        Predef
    }

    //Enum for Datat Modulation SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Meas_DataModScheme
    {
        [ScpiName("AUTO")]
        Auto,

        [ScpiName("QPSK")]
        QPSK,

        [ScpiName("OPSK")]
        OPSK,

        [ScpiName("QAM")]
        QAM,

        [ScpiName("QAM64")]
        QAM64
    }

    //Enum for Limits Preset SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Meas_LimitsPreset
    {
        [ScpiName("ASEVere")]
        ActiveSevere,

        [ScpiName("ANORmal")]
        ActiveNormal,

        [ScpiName("ISEVere")]
        IdleSevere,

        [ScpiName("INORmal")]
        IdleNormal,

        [ScpiName("DNORmal")]
        DefaultNormal
    }

    //Eenum for MAC Position SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Meas_MacPosition
    {
        [ScpiName("FULL")]
        FULL = 0,

        [ScpiName("HS1")]
        FIR,

        [ScpiName("HS2")]
        SEC
    }

    //Enum for Type of MeaSlot SCPI
    //The scpi command values changed from IrREgular to ACTive and RegULar to IDLE
    public enum Enum_RhoCdma1xev_Meas_MeasSlotType
    {
        [ScpiName("ACTive")]
        Active = 0,

        [ScpiName("IDLE")]
        Idle
    }

    public enum Enum_RhoCdma1xev_Meas_MeasType
    {
        [ScpiName("RLOG")]
        RelativeLog = 0,

        [ScpiName("RLINear")]
        RelativeLinear,

        [ScpiName("ALOG")]
        AbsoluteLog,

        [ScpiName("ALINear")]
        AbsoluteLinear
    }

    //Enum for Spectrum Selection SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Meas_Spectrum
    {
        [ScpiName("NORMal")]
        Normal,

        [ScpiName("INVert")]
        Invert
    }

    //Enum for Timing Estimation SCPI: 19-8-2009
    public enum Enum_RhoCdma1xev_Meas_TimingEstination
    {
        [ScpiName("GLOBal")]
        Global,

        [ScpiName("CHANnel")]
        Channel
    }

    //Enum for Marker Trace
    public enum MarkerTrace
    {
        [ScpiName("POLar")]
        Polar = 74,

        [ScpiName("EVM")]
        Evm = 62,

        [ScpiName("MERRor")]
        MagError = 63,

        [ScpiName("PERRor")]
        PhaseError = 64,

        [ScpiName("IQ")]
        IQWaveform = 65,

        [ScpiName("CHIP")]
        ChipPower = 66,

        [ScpiName("CDPower")]
        CDPower = 78,

        XAxis
    }


    //Enum for MeasSlotType SCPI 23-8-2009
    public enum MeasSlotTypeEnum
    {
        [ScpiName("ACTive")]
        Active,

        [ScpiName("IDLE")]
        Idle
    }

    public enum VecConstlnEnum
    {
        [ScpiName("VC")]
        [GuiName("Vec & Constln")]
        VecAndConstln = 0,

        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector = 1,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln = 2
    }

    //Defines Scpi names corrsponding to the enums specified in GUI.
    public enum XRefPosition
    {
        [ScpiName("LEFT")]
        Left = 0,

        [ScpiName("CENTer")]
        Center = 5,

        [ScpiName("RIGHt")]
        Right = 10
    }

    //Added for making Center,Right,Left and Top, Bottom  consistent across different measurements
    public enum YRefPosition
    {
        [ScpiName("TOP")]
        Top = 0,

        [ScpiName("CENTer")]
        Center = 5,

        [ScpiName("BOTTom")]
        Bottom = 10,
    }
    #endregion

}
