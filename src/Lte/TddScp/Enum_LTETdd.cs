using System;

namespace BriroDor.Measurements.Lte.TddScp
{
    #region Enums
    /// <summary>
    /// Values 1 to 6 with the same ordering as the frequency-division enum, but the 1.4 MHz member
    /// has a different name.
    /// </summary>
    public enum TransmissionBandwidth
    {
        /// <summary>
        /// F1.4MH (PRBs=6, FFT = 128)
        /// </summary>
        F1p4MHz = 1,
        /// <summary>
        /// F3MHz (PRBs=15, FFT =256)
        /// </summary>
        F3MHz_15RB = 2,
        /// <summary>
        /// F5MHz (PRBs=25, FFT= 512)
        /// </summary>
        F5MHz_25RB = 3,
        /// <summary>
        /// F10MHz (PRBs=50, FFT = 1024)
        /// </summary>
        F10MHz_50RB = 4,
        /// <summary>
        /// F15MHz (PRBs=75, FFT = 1536)
        /// </summary>
        F15MHz_75RB = 5,
        /// <summary>
        /// F20MHz (PRBs=100, FFT=2048)
        /// </summary>
        F20MHz_100RB = 6
    }

    /// <summary>
    /// Numbered 2 and 3 to match the frequency-division enum.
    /// </summary>
    public enum CyclicPrefix
    {
        Normal = 2,
        Extended = 3
    }

    /// <summary>
    /// AT4 is 3 and AT8 is 4, so the value is not the antenna count.
    /// </summary>
    public enum NumberOfAntenna
    {
        /// <summary>
        /// AT1
        /// </summary>
        AT1 = 1,
        /// <summary>
        /// AT2
        /// </summary>
        AT2 = 2,
        /// <summary>
        /// AT4
        /// </summary>
        AT4 = 3,
        /// <summary>
        /// AT8
        /// </summary>
        AT8 = 4
    }

    /// <summary>
    /// The value equals the antenna's 1-based number.
    /// </summary>
    public enum AntennaNumber
    {
        /// <summary>
        /// AT1
        /// </summary>
        Antenna1 = 1,
        /// <summary>
        /// AT2
        /// </summary>
        Antenna2 = 2,
        /// <summary>
        /// AT3
        /// </summary>
        Antenna3 = 3,
        /// <summary>
        /// AT4
        /// </summary>
        Antenna4 = 4
    }

    public enum CellIdSector
    {
        /// <summary>
        /// Transmitter cell ID
        /// </summary>
        CellID_Sector0 = 0,
        CellID_Sector1 = 1,
        CellID_Sector2 = 2
    }

    /// <summary>
    /// Same ordering as the frequency-division preset list, so values can be mapped one to one.
    /// </summary>
    public enum ChConfigSet
    {
        /// <summary>
        /// Full QPSK1.4
        /// </summary>
        FullQPSK1p4M = 0,
        /// <summary>
        /// Full16QAM1.4/
        /// </summary>
        Full16QAM1p4M,
        /// <summary>
        /// Full64QAM1.4
        /// </summary>
        Full64QAM1p4M,
        /// <summary>
        /// Full QPSK3
        /// </summary>
        FullQPSK3M,
        /// <summary>
        /// Full16QAM3
        /// </summary>
        Full16QAM3M,
        /// <summary>
        /// Full64QAM3
        /// </summary>
        Full64QAM3M,
        /// <summary>
        /// Full QPSK5
        /// </summary>
        FullQPSK5M,
        /// <summary>
        /// Full16QAM5
        /// </summary>
        Full16QAM5M,
        /// <summary>
        /// Full64QAM5
        /// </summary>
        Full64QAM5M,
        /// <summary>
        /// Full QPSK10
        /// </summary>
        FullQPSK10M,
        /// <summary>
        /// Full16QAM10
        /// </summary>
        Full16QAM10M,
        /// <summary>
        /// Full64QAM10
        /// </summary>
        Full64QAM10M,
        /// <summary>
        /// Full QPSK15
        /// </summary>
        FullQPSK15M,
        /// <summary>
        /// Full16QAM15
        /// </summary>
        Full16QAM15M,
        /// <summary>
        /// Full64QAM15
        /// </summary>
        Full64QAM15M,
        /// <summary>
        /// Full QPSK20
        /// </summary>
        FullQPSK20M,
        /// <summary>
        /// Full16QAM20
        /// </summary>
        Full16QAM20M,
        /// <summary>
        /// Full64QAM20
        /// </summary>
        Full64QAM20M
    }

    /// <summary>
    /// Selects between downlink and uplink.
    /// </summary>
    public enum LinkType
    {
        Downlink,
        Uplink
    }

    /// <summary>
    /// Values are fixed from 0 to 3; keep them if new logical channels are added.
    /// </summary>
    public enum LogicChannelType
    {
        /// <summary>
        /// Logic channel for storing system information
        /// </summary>
        SystemInfo = 0,

        /// <summary>
        /// Logic channel for storing paging information
        /// </summary>
        PagingInfo = 1,

        /// <summary>
        /// Logic channel for storing Random Access Response information
        /// </summary>
        RandomAccessResponse = 2,

        /// <summary>
        /// Logic channel for storing Dedicated Traffic information
        /// </summary>
        DedicatedTraffic = 3
    }

    /// <summary>
    /// Starts at 0, so the layer count is the value plus one, unlike the frequency-division enum.
    /// </summary>
    public enum NumberOfLayers
    {
        OneLayer = 0,
        TwoLayers,
        ThreeLayers,
        FourLayers
    }

    /// <summary>
    /// The codeword count is the value plus one.
    /// </summary>
    public enum NumberOfCodewords
    {
        OneCodeword = 0,
        TwoCodewords
    }

    /// <summary>
    /// OV_AUTO lets the ratio be chosen; the other members fix it at 1 or 2.
    /// </summary>
    public enum OversampleRatioType
    {
        OV_AUTO = 0,
        OV_1,
        OV_2
    }

    /// <summary>
    /// Channel kinds for both links; PUCCH and ULSCH are the uplink ones.
    /// </summary>
    public enum ChannelType
    {
        PDCCH = 0,
        DLSCH,
        BCH,
        DLCCH,
        DCI,
        CFI,
        HI,
        PUCCH,
        ULSCH
    }

    /// <summary>
    /// Whether the DCI follows the downlink shared channel or is set manually.
    /// </summary>
    public enum DciTxCouple
    {
        DLSCH,
        Manual
    }

    /// <summary>
    /// Member order is positional, so new formats go at the end to keep stored values.
    /// </summary>
    public enum DciFormat
    {
        Format_0,
        Format_1,
        Format_1A,
        Format_1B,
        Format_1C,
        Format_1D,
        Format_2,
        Format_2A,
        Format_2B,
        Format_3,
        Format_3A
    }

    /// <summary>
    /// Chooses the first or second gap value for distributed allocation.
    /// </summary>
    public enum DlschRBGap
    {
        Ngap_1,
        Ngap_2
    }

    /// <summary>
    /// Off keeps the 3 dB offset default; the others fix pA in dB, and their pB pairing is in the
    /// member comments.
    /// </summary>
    public enum DlschP_AType
    {
        /// <summary>
        /// pB = 1 or 5;pA value is including 3dB power offset
        /// </summary>
        Off = 0,
        /// <summary>
        /// pB = 2;pA value is -6 dB
        /// </summary>
        M_6dB,
        /// <summary>
        /// pB = 2;pA value is -4.77 dB
        /// </summary>
        M_4_77dB,
        /// <summary>
        /// pB = 1 or 5;pA value is -3 dB
        /// </summary>
        M_3dB,
        /// <summary>
        /// pB = 2;pA value is -1.77 dB
        /// </summary>
        M_1_77dB,
        /// <summary>
        /// pB = 1 or 5;pA value is 0 dB
        /// </summary>
        ZerodB,
        /// <summary>
        /// pB = 1 or 5;pA value is 1 dB
        /// </summary>
        P_1dB,
        /// <summary>
        /// pB = 1 or 5;pA value is 2 dB
        /// </summary>
        P_2dB,
        /// <summary>
        /// pB = 1 or 5;pA value is 3 dB
        /// </summary>
        P_3dB
    }

    /// <summary>
    /// Same values as the frequency-division enum of the same name.
    /// </summary>
    public enum PDSCHCellSpecificRatio
    {
        /// <summary>
        /// pB = 1 or 5;pA value is including 6dB power offset
        /// </summary>
        pB_pA_1 = 1,
        /// <summary>
        /// P_B = 0;pA value is including 6dB power offset
        /// </summary>
        P_B_0 = 2,
        /// <summary>
        /// P_B = 1;pA value is including 6dB power offset
        /// </summary>
        P_B_1 = 3,
        /// <summary>
        /// P_B = 2;pA value is including 6dB power offset
        /// </summary>
        P_B_2 = 4,
        /// <summary>
        /// P_B = 3;pA value is including 6dB power offset
        /// </summary>
        P_B_3 = 5
    }

    /// <summary>
    /// A list position: SixSubframes is 3, not 6.
    /// </summary>
    public enum PRSNumOfConsecutiveDLSubframesType
    {
        OneSubframe = 1,
        TwoSubframes,
        FourSubframes,
        SixSubframes
    }

    /// <summary>
    /// idicates for 16QAM 64QAM modulation type
    /// </summary>
    public enum DLPowerOffset
    {
        M10_Log10_2_dB = 0,
        Zero_dB
    }

    /// <summary>
    /// One or two HARQ acknowledgement bits.
    /// </summary>
    public enum HarqAckBitType
    {
        OneBit = 0,
        TwoBits
    }

    /// <summary>
    /// PDCCH formats 0 to 3; the value equals the format number.
    /// </summary>
    public enum PdcchFormat
    {
        Format_0 = 0,
        Format_1,
        Format_2,
        Format_3
    }

    public enum PdcchSearchSpace
    {
        Common = 0,
        UESpecific
    }

    public enum PdcchUETxAntenna
    {
        UEPort_0 = 0,
        UEPort_1
    }

    /// <summary>
    /// A list position: AggLevel_8 is 3, so the aggregation level is two raised to the value, for
    /// example two cubed is 8.
    /// </summary>
    public enum PdcchAggregationLevel
    {
        AggLevel_1 = 0,
        AggLevel_2,
        AggLevel_4,
        AggLevel_8
    }

    /// <summary>
    /// A single member, because these control channels only use QPSK.
    /// </summary>
    public enum PcfichModulationType
    {
        /// <summary>
        /// Modulation is QPSK
        /// </summary>
        QPSK = 0
    }

    public enum PdcchModulationType
    {
        /// <summary>
        /// Modulation is QPSK
        /// </summary>
        QPSK = 0
    }

    public enum PbchModulationType
    {
        /// <summary>
        /// Modulation is QPSK
        /// </summary>
        QPSK = 0
    }

    /// <summary>
    /// Starts at 0, unlike the frequency-division enum of the same name.
    /// </summary>
    public enum PhichDuration
    {
        /// <summary>
        /// (DCI Format is 0/0A/0B/1A/1B/1C/1D/2/2A/2B/3/3A)
        /// </summary>
        Normal = 0,
        /// <summary>
        /// (DCI Format is 7/10)
        /// </summary>
        Extended
    }

    /// <summary>
    /// Starts at 0, unlike the frequency-division enum of the same name.
    /// </summary>
    public enum PhichAllocation
    {
        Alloc1_6 = 0,
        Alloc1_2,
        Alloc1,
        Alloc2
    }

    /// <summary>
    /// Starts at 1; only OneBitOnTDD is used, and Reserved is a placeholder.
    /// </summary>
    public enum PhichMiDefinition
    {
        /// <summary>
        /// Reserved and not Used.
        /// </summary>
        Reserved = 1,
        /// <summary>
        /// if PRBs is more than 10,two PHICH resources need to send the same ACK/NACK one by its M_i is 0 and the other by 1 in TDD.
        /// </summary>
        OneBitOnTDD
    }

    /// <summary>
    /// Starts at 0, one below the frequency-division PucchFormat, so convert by name and not by
    /// value.
    /// </summary>
    public enum PucchFormat
    {
        /// <summary>
        /// Normal CP Format_1
        /// </summary>
        Format_1 = 0,
        /// <summary>
        /// Normal CP Format_1a
        /// </summary>
        Format_1a,
        /// <summary>
        /// Normal CP Format_1b
        /// </summary>
        Format_1b,
        /// <summary>
        /// Normal CP Format_2
        /// </summary>
        Format_2,
        /// <summary>
        /// Normal CP Format_2a
        /// </summary>
        Format_2a,
        /// <summary>
        /// Normal CP Format_2b
        /// </summary>
        Format_2b,
        /// <summary>
        /// Extened CP Format_1
        /// </summary>
        Format_1_Short,
        /// <summary>
        /// Extened CP Format_1a
        /// </summary>
        Format_1a_Short,
        /// <summary>
        /// Extened CP Format_1b
        /// </summary>
        Format_1b_Short
    }
    public enum HoppingType
    {
        Off = 0,
        GroupHopping,
        SequenceHopping
    }

    /// <summary>
    /// Static or mobile fading channel model.
    /// </summary>
    public enum FadingChannelType
    {
        Static,
        Mobile
    }

    /// <summary>
    /// HARQ feedback mode for time-division duplex: bundling or multiplexing.
    /// </summary>
    public enum FeedbackMode
    {
        Bundling,
        Multiplexing,
    }

    /// <summary>
    /// NONE is 0, so a default value means no filter.
    /// </summary>
    public enum FilterType
    {
        NONE = 0,
        ROOT_NYQUIST,
        NYQUIST,
        RECTANGLE,
        GAUSSIAN
    }

    /// <summary>
    /// Adds beamforming to the frequency-division set.
    /// </summary>
    public enum DiversityMethod
    {
        Off,
        TxDiversity,
        SpatialMultiplexing,
        Beamforming
    }

    public enum PhichDefinition
    {
        OneBit,
        Reserved
    }

    /// <summary>
    /// Same member order as the frequency-division ModulationType, so values match.
    /// </summary>
    public enum ModulationType
    {
        /// <summary>
        /// Modulation is BPSK
        /// </summary>
        BPSK = 0,
        /// <summary>
        /// Modulation is QPSK
        /// </summary>
        QPSK,
        /// <summary>
        /// modulaiton is 16QAM
        /// </summary>
        QAM16,
        /// <summary>
        /// modulaiton is 64QAM
        /// </summary>
        QAM64,
        /// <summary>
        /// modulaiton is QPSK_BPSK
        /// </summary>
        QPSK_BPSK,
        /// <summary>
        /// modulaiton is QPSK_QPSK
        /// </summary>
        QPSK_QPSK,
        /// <summary>
        /// modulaiton is NA
        /// </summary>
        NA
    }

    public enum DlschRVIndexConfiguration
    {
        Auto,
        Manual
    }

    /// <summary>
    /// Each member pairs a step with its maximum, always four times the step, for example two up to
    /// 8.
    /// </summary>
    public enum RepetitionNumberNumerator
    {
        OneToMax4, TwoToMax8, FourToMax16, SixToMax24
    }

    public enum RepetitionNumberDenominator
    {
        OneToMax4, TwoToMax8, FourToMax16, SixToMax24
    }

    /// <summary>
    /// Factor maxima are sixteen times the step, for example four up to 64.
    /// </summary>
    public enum RepetitionFactorNumerator
    {
        OneToMax16, TwoToMax32, FourToMax64, SixToMax96
    }

    public enum RepetitionFactorDenominator
    {
        OneToMax4Times, TwoToMax8Times, FourToMax16Times, SixToMax24Times
    }

    public enum R10RepetitionNumberNumerator
    {
        OneToMax16, TwoToMax32, FourToMax64, SixToMax96
    }

    public enum R10RepetitionNumberDenominator
    {
        OneToMax4, TwoToMax8, FourToMax16, SixToMax24
    }

    /// <summary>
    /// This set has no six-step member, so it has only three values.
    /// </summary>
    public enum R13RepetitionNumberNumerator
    {
        OneToMax16, TwoToMax32, FourToMax64
    }

    public enum R13RepetitionNumberDenominator
    {
        OneToMax4, TwoToMax8, FourToMax16
    }

    /// <summary>
    /// Maxima are sixty-four times the step, for example six up to 384.
    /// </summary>
    public enum R13RepetitionFactorNumerator
    {
        OneToMax64, TwoToMax128, FourToMax256, SixToMax384
    }

    public enum R13RepetitionFactorDenominator
    {
        OneToMax4Times, TwoToMax8Times, FourToMax16Times, SixToMax24Times
    }

    /// <summary>
    /// Starts at 0, unlike the frequency-division enum of the same name.
    /// </summary>
    public enum SSTransmitAntennaPort
    {
        Port0 = 0,
        Port1,
        Port2,
        Port3,
        AllPort
    }

    #region premeasurement
    /// <summary>
    /// Flat list of every fixed reference channel; A6 is absent, and Nothing marks no preset.
    /// </summary>
    public enum FRCConfigurationType
    {
        FRC_A1_1 = 0,
        FRC_A1_2,
        FRC_A1_3,
        FRC_A1_4,
        FRC_A1_5,
        FRC_A2_1,
        FRC_A2_2,
        FRC_A2_3,
        FRC_A3_1,
        FRC_A3_2,
        FRC_A3_3,
        FRC_A3_4,
        FRC_A3_5,
        FRC_A3_6,
        FRC_A3_7,
        FRC_A4_1,
        FRC_A4_2,
        FRC_A4_3,
        FRC_A4_4,
        FRC_A4_5,
        FRC_A4_6,
        FRC_A4_7,
        FRC_A4_8,
        FRC_A5_1,
        FRC_A5_2,
        FRC_A5_3,
        FRC_A5_4,
        FRC_A5_5,
        FRC_A5_6,
        FRC_A5_7,
        FRC_A7_1,
        FRC_A7_2,
        FRC_A7_3,
        FRC_A7_4,
        FRC_A7_5,
        FRC_A7_6,
        FRC_A8_1,
        FRC_A8_2,
        FRC_A8_3,
        FRC_A8_4,
        FRC_A8_5,
        FRC_A8_6,
        Nothing
    }

    /// <summary>
    /// Per-group sublists; each starts at 0, so the value is the position within the group, not the
    /// value in FRCConfigurationType.
    /// </summary>
    public enum FRCRefChannelTypeA1
    {
        A1_1 = 0,
        A1_2,
        A1_3,
        A1_4,
        A1_5
    }

    public enum FRCRefChannelTypeA2
    {
        A2_1 = 0,
        A2_2,
        A2_3
    }

    public enum FRCRefChannelTypeA3
    {
        A3_1 = 0,
        A3_2,
        A3_3,
        A3_4,
        A3_5,
        A3_6,
        A3_7
    }

    public enum FRCRefChannelTypeA4
    {
        A4_1 = 0,
        A4_2,
        A4_3,
        A4_4,
        A4_5,
        A4_6,
        A4_7,
        A4_8
    }

    public enum FRCRefChannelTypeA5
    {
        A5_1 = 0,
        A5_2,
        A5_3,
        A5_4,
        A5_5,
        A5_6,
        A5_7
    }

    public enum FRCRefChannelTypeA7
    {
        A7_1 = 0,
        A7_2,
        A7_3,
        A7_4,
        A7_5,
        A7_6
    }

    public enum FRCRefChannelTypeA8
    {
        A8_1 = 0,
        A8_2,
        A8_3,
        A8_4,
        A8_5,
        A8_6
    }

    /// <summary>
    /// Groups A1 to A8 without A6, so FRC_A7 is 5.
    /// </summary>
    public enum FRCType
    {
        FRC_A1 = 0,
        FRC_A2,
        FRC_A3,
        FRC_A4,
        FRC_A5,
        FRC_A7,
        FRC_A8,
    }

    /// <summary>
    /// Each sublist numbers its members from 0, so R4 is 1 and not 4.
    /// </summary>
    public enum FRCTypeQPSK
    {
        R2 = 0,
        R4
    }

    public enum FRCType16QAM
    {
        R3 = 0
    }

    public enum FRCType64QAM
    {
        R5 = 0,
        R6,
        R7,
        R8,
        R9
    }

    public enum FRCTypeSinglePRB
    {
        R0 = 0,
        R1
    }

    public enum FRCTypeTwoAntenna
    {
        R10 = 0,
        R11
    }

    public enum FRCTypeFourAntenna
    {
        R12 = 0,
        R13,
        R14
    }

    public enum FRCTypeFDD
    {
        R15 = 0,
        R16,
        R17
    }

    /// <summary>
    /// Six receiver-requirement bandwidths come first, then the named references; Nothing ends the
    /// list.
    /// </summary>
    public enum FRC_DownlinkConfigurationType
    {
        FRC_ReceiverRequirements_1_4MHZ = 0,
        FRC_ReceiverRequirements_3MHZ,
        FRC_ReceiverRequirements_5MHZ,
        FRC_ReceiverRequirements_10MHZ,
        FRC_ReceiverRequirements_15MHZ,
        FRC_ReceiverRequirements_20MHZ,
        FRC_QPSK_R2,
        FRC_QPSK_R4,
        FRC_16QAM_R3,
        FRC_64QAM_R5,
        FRC_64QAM_R6,
        FRC_64QAM_R7,
        FRC_64QAM_R8,
        FRC_64QAM_R9,
        FRC_SinglePRB_R0,
        FRC_SinglePRB_R1,
        FRC_TwoAntenna_R10,
        FRC_TwoAntenna_R11,
        FRC_FourAntenna_R12,
        FRC_FourAntenna_R13,
        FRC_FourAntenna_R14,
        FRC_TDD_R15,
        FRC_TDD_R16,
        FRC_TDD_R17,
        Nothing
    }

    public enum FRC_DownlinkType
    {
        FRC_ReceiverRequirements = 0,
        FRC_QPSK,
        FRC_16QAM,
        FRC_64QAM,
        FRC_SinglePRB,
        FRC_TwoAntenna,
        FRC_FourAntenna,
        FRC_FDD
    }
    #endregion

    #region multiuser
    /// <summary>
    /// The source of the precoding matrix indication.
    /// </summary>
    public enum PMIConfirm
    {
        IndicatedInTPMI,
        LatestPMIReported
    }

    /// <summary>
    /// The tested signal plus up to three interferers; Nothing means none is selected.
    /// </summary>
    public enum MultiUserPUCCHConfigurationType
    {
        TestedSignal = 0,
        Interferer1,
        Interferer2,
        Interferer3,
        Nothing
    }

    public enum MultiUserSignalInterfererType
    {
        TestedSignal = 0,
        Interferer1,
        Interferer2,
        Interferer3
    }
    #endregion

    /// <summary>
    /// Off is 0 here, so InterSubframe is 1, unlike PuschFrequencyHoppingMode.
    /// </summary>
    public enum FrequencyHoppingMode
    {
        Off,
        InterSubframe,
        IntraAndInterSubframe
    }

    /// <summary>
    /// Same order as PuschFrequencyHoppingType: plus a quarter, minus a quarter, plus a half, then
    /// Type 2.
    /// </summary>
    public enum FrequencyHoppingType
    {
        Type1_1_4,
        Type1_Minus_1_4,
        Type1_1_2,
        Type2,
    }

    #endregion
}
