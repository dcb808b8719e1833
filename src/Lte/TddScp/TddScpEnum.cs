/*
 * Declares the TDD signal configuration choices used by the TddScp measurements: modulation,
 * PHICH/PUCCH/PUSCH signaling fields, PRACH preamble settings, sampling rates, test models,
 * transmission modes and UE options. Most enums number their members from 0 in declared order, so
 * a stored int maps back to a member by position. Several groups share identical numbering, such
 * as the three TPC enums, and UECategory with UECategoryType. They are still separate types that
 * convert only by cast.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    #region Enumeration modal
    public enum PdschModulationType
    {
        QPSK = 0,
        QAM16 = 1,
        QAM64 = 2
    }

    /// <summary>
    /// PRB_2 and PRB_3 are stored as 0 and 1, so the value is not the number in the member name.
    /// </summary>
    public enum PdschN_1A_PRBType
    {
        PRB_2 = 0,
        PRB_3 = 1
    }

    public enum PhichHiType
    {
        ACK = 0,
        NACK = 1,
        DTX = 2
    }

    /// <summary>
    /// This enum has a single member, so BPSK (0) is also the default value of a field of this
    /// type.
    /// </summary>
    public enum PhichModulationType
    {
        BPSK = 0
    }

    public enum PmiConfirmationType
    {
        TPC_0 = 0,
        TPC_1 = 1,
        TPC_2 = 2,
        TPC_3 = 3
    }

    /// <summary>
    /// Format n is stored as n for formats 0 to 4, and None follows at 5.
    /// </summary>
    public enum PreambleFormat
    {
        Format0 = 0,
        Format1 = 1,
        Format2 = 2,
        Format3 = 3,
        Format4 = 4,
        None = 5
    }

    public enum PreambleFrameType
    {
        All = 0,
        Even = 1,
        Odd = 2,
        None = 3
    }

    /// <summary>
    /// Members start at 1, not 0, so an int taken from a zero-based list must be incremented before
    /// casting. For example, the first entry maps to WithoutCDD only as value 1.
    /// </summary>
    public enum PrecodingMethod
    {
        WithoutCDD = 1,
        LargeDelayCDD = 2,
        DualLayer = 3
    }

    public enum PucchDataType
    {
        HARQ_ACK = 0,
        CQI = 1,
        SR = 2,
        CQI_HARQ_ACK_1BIT = 3,
        CQI_HARQ_ACK_2BITS = 4
    }

    public enum PucchModulationType
    {
        BPSK = 0,
        QPSK = 1,
        QPSK_BPSK = 2,
        QPSK_QPSK = 3,
        NA = 4
    }

    public enum PucchTpc
    {
        TPC_0 = 0,
        TPC_1 = 1,
        TPC_2 = 2,
        TPC_3 = 3
    }

    /// <summary>
    /// Values are positions, not the numbers in the names: Dmrs_6 is 4 and Dmrs_10 is 7, and no
    /// member carries 1, 5 or 7 in its name.
    /// </summary>
    public enum PuschDMRS2Type
    {
        Dmrs_0 = 0,
        Dmrs_2 = 1,
        Dmrs_3 = 2,
        Dmrs_4 = 3,
        Dmrs_6 = 4,
        Dmrs_8 = 5,
        Dmrs_9 = 6,
        Dmrs_10 = 7
    }

    public enum PuschModulationType
    {
        QPSK = 0,
        QAM16 = 1,
        QAM64 = 2
    }

    public enum PuschTpc
    {
        TPC_0 = 0,
        TPC_1 = 1,
        TPC_2 = 2,
        TPC_3 = 3
    }

    public enum RAType
    {
        Type_0 = 0,
        Type_1 = 1,
        Type_2 = 2
    }

    /// <summary>
    /// This has the same members and values as LteTdd3Baseic.RBPosition but is a distinct type.
    /// </summary>
    public enum RBPosition
    {
        LowerEnd = 0,
        UppderEnd = 1
    }

    /// <summary>
    /// Values 0-1 are the single-bit patterns and 2-5 the two-bit patterns, matching RiInfoType
    /// OneBit and TwoBits.
    /// </summary>
    public enum RiInfoDataType
    {
        Zero = 0,
        One = 1,
        Zero_Zero = 2,
        Zero_One = 3,
        One_Zero = 4,
        One_One = 5
    }

    public enum RiInfoType
    {
        OneBit = 0,
        TwoBits = 1
    }

    /// <summary>
    /// SampleRate_Fixed is 0, and the named rates follow from 30_72MHZ at 1 down to 1_92MHZ at 6.
    /// </summary>
    public enum SamplingRateType
    {
        SampleRate_Fixed = 0,
        SampleRate_30_72MHZ = 1,
        SampleRate_23_04MHZ = 2,
        SampleRate_15_36MHZ = 3,
        SampleRate_7_68MHZ = 4,
        SampleRate_3_84MHZ = 5,
        SampleRate_1_92MHZ = 6
    }

    public enum ScramblingType
    {
        On = 0,
        Off = 1,
        Manual = 2
    }

    public enum SubcarrierSpacing
    {
        F7_5kHz = 0,
        F15kHz = 1
    }

    public enum SubframeType
    {
        Downlink = 0,
        Uplink = 1,
        Special = 2
    }

    /// <summary>
    /// Value = 6 × TMType position + bandwidth position, with bandwidths ordered 1_4MHZ, 3, 5, 10,
    /// 15, 20 as in ChConfigSet. For example, E_TM3_2_10MHZ = 6×4 + 3 = 27, and Nothing = 6×6 = 36
    /// lines up with TMType.None.
    /// </summary>
    public enum TMConfigurationType
    {
        E_TM1_1_1_4MHZ = 0,
        E_TM1_1_3MHZ = 1,
        E_TM1_1_5MHZ = 2,
        E_TM1_1_10MHZ = 3,
        E_TM1_1_15MHZ = 4,
        E_TM1_1_20MHZ = 5,
        E_TM1_2_1_4MHZ = 6,
        E_TM1_2_3MHZ = 7,
        E_TM1_2_5MHZ = 8,
        E_TM1_2_10MHZ = 9,
        E_TM1_2_15MHZ = 10,
        E_TM1_2_20MHZ = 11,
        E_TM2_1_4MHZ = 12,
        E_TM2_3MHZ = 13,
        E_TM2_5MHZ = 14,
        E_TM2_10MHZ = 15,
        E_TM2_15MHZ = 16,
        E_TM2_20MHZ = 17,
        E_TM3_1_1_4MHZ = 18,
        E_TM3_1_3MHZ = 19,
        E_TM3_1_5MHZ = 20,
        E_TM3_1_10MHZ = 21,
        E_TM3_1_15MHZ = 22,
        E_TM3_1_20MHZ = 23,
        E_TM3_2_1_4MHZ = 24,
        E_TM3_2_3MHZ = 25,
        E_TM3_2_5MHZ = 26,
        E_TM3_2_10MHZ = 27,
        E_TM3_2_15MHZ = 28,
        E_TM3_2_20MHZ = 29,
        E_TM3_3_1_4MHZ = 30,
        E_TM3_3_3MHZ = 31,
        E_TM3_3_5MHZ = 32,
        E_TM3_3_10MHZ = 33,
        E_TM3_3_15MHZ = 34,
        E_TM3_3_20MHZ = 35,
        Nothing = 36
    }

    public enum TMType
    {
        E_TM1_1 = 0,
        E_TM1_2 = 1,
        E_TM2 = 2,
        E_TM3_1 = 3,
        E_TM3_2 = 4,
        E_TM3_3 = 5,
        None = 6
    }

    /// <summary>
    /// Mode_n is stored as n − 1, e.g. Mode_4 = 3.
    /// </summary>
    public enum TransmissionMode
    {
        Mode_1 = 0,
        Mode_2 = 1,
        Mode_3 = 2,
        Mode_4 = 3,
        Mode_5 = 4,
        Mode_6 = 5,
        Mode_7 = 6,
        Mode_8 = 7
    }

    public enum TxSettingMode
    {
        MCS = 0,
        Manual = 1
    }

    public enum UECategory
    {
        UECategory_1 = 0,
        UECategory_2 = 1,
        UECategory_3 = 2,
        UECategory_4 = 3,
        UECategory_5 = 4
    }

    /// <summary>
    /// This has the same names and values as UECategory, so a cast between them keeps the number.
    /// </summary>
    public enum UECategoryType
    {
        UECategory_1 = 0,
        UECategory_2 = 1,
        UECategory_3 = 2,
        UECategory_4 = 3,
        UECategory_5 = 4
    }

    /// <summary>
    /// Port_7_8 selects both ports as one member with value 3, and NA at 4 follows all port
    /// choices.
    /// </summary>
    public enum UESpecificRefSigPort
    {
        Port_5 = 0,
        Port_7 = 1,
        Port_8 = 2,
        Port_7_8 = 3,
        NA = 4
    }

    public enum UlschRVIndexConfiguration
    {
        Auto = 0,
        Manual = 1
    }

    public enum VRBType
    {
        Localized = 0,
        Distributed = 1
    }

    public enum WaveformGenerationLength
    {
        OneFrame = 0,
        TwoFrames = 1,
        FourFrames = 2
    }
    #endregion
}
