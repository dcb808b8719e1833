/*
 * Declares the option sets for the OFDMA MAC layer: zones, modulation and FEC coding, power boost,
 * HARQ, MAP, STC, sounding, PDU and channel choices. No member sets a value, so each integer is
 * its position from 0, and inserting or reordering members shifts every later integer. Some names
 * repeat separate types in the OFDMA_PHY namespace.
 */
namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC
{

    #region OFDMA MAC Enumerations

    public enum DLMSource
    {
        Auto,
        User_Defined,
    }

    public enum UCType
    {
        AUTO,
        MANUAL,
    }

    public enum ModulationType
    {
        QPSK,
        QAM16,
        QAM64,
    }

    public enum CodingType
    {
        RAW,
        CC,
        CTC
    }

    /// <summary>
    /// D5 comes last with value 6, so values do not follow the number after D; D2 through D64 are 0
    /// through 5.
    /// </summary>
    public enum DecimationValueType
    {
        D2,
        D4,
        D8,
        D16,
        D32,
        D64,
        D5
    }

    /// <summary>
    /// After No (0), value n stands for frame_2^(n-1): frame_8 is 4 and frame_64 is 7.
    /// </summary>
    public enum PeriodicityType
    {
        No,
        frame_1,
        frame_2,
        frame_4,
        frame_8,
        frame_16,
        frame_32,
        frame_64
    }

    /// <summary>
    /// PUSC, OPUSC and AMC match the OFDMA_PHY UlZoneType at 0–2; Sounding (3) exists only here.
    /// </summary>
    public enum UlZoneType
    {
        PUSC,
        OPUSC,
        AMC,
        Sounding
    }

    /// <summary>
    /// AMC is 3 here but 4 in the OFDMA_PHY DlZoneType, which puts TUSC at 3, so the two do not
    /// match by integer.
    /// </summary>
    public enum DlZoneType
    {
        PUSC,
        FUSC,
        OFUSC,
        AMC
    }

    public enum RepetitionType
    {
        REPETITION_NONE,
        REPETITION_2,
        REPETITION_4,
        REPETITION_6
    }

    public enum FFBType
    {
        FFB_NORMAL,
        FFB_ENHANCED,
        FFB_3MIMO,
        ACK
    }

    public enum PilotPattern
    {
        Pattern_A,
        Pattern_B,
        Normal
    }

    public enum PilotPatternSounding
    {
        PatternA,
        PatternB,
        PatternC,
        PatternD
    }

    public enum PowerAssignmentMethodType
    {
        Equal,
        PerSubcarrier,
        Total
    }

    /// <summary>
    /// Steps of 3 dB downward, where value v means 9 − 3v dB: ZERO is 3 and MINUS_12DB is 7 (9 − 21
    /// = −12).
    /// </summary>
    public enum PowerBoostType
    {
        PLUS_9DB,
        PLUS_6DB,
        PLUS_3DB,
        ZERO,
        MINUS_3DB,
        MINUS_6DB,
        MINUS_9DB,
        MINUS_12DB
    }

    public enum RangingMethod
    {
        INITIAL_2,
        BWREQUEST_1
    }

    public enum SeparabilityType
    {
        All,
        Decimated
    }

    /// <summary>
    /// The first 15 members match FECCodingWONocodeType in both name and value, and the three
    /// NOCODE members take 15–17.
    /// </summary>
    public enum FECCodingType
    {
        QPSK_CC_1_2,
        QPSK_CC_3_4,
        QAM16_CC_1_2,
        QAM16_CC_3_4,
        QAM64_CC_1_2,
        QAM64_CC_2_3,
        QAM64_CC_3_4,
        QPSK_CTC_1_2,
        QPSK_CTC_3_4,
        QAM16_CTC_1_2,
        QAM16_CTC_3_4,
        QAM64_CTC_1_2,
        QAM64_CTC_2_3,
        QAM64_CTC_3_4,
        QAM64_CTC_5_6,
        QPSK_NOCODE,
        QAM16_NOCODE,
        QAM64_NOCODE
    }

    /// <summary>
    /// QPSK_CTC_1_2 is 1 here but 7 in FECCodingType, so values differ between the two.
    /// </summary>
    public enum FECCodingDLMAPType
    {
        QPSK_CC_1_2,
        QPSK_CTC_1_2
    }
	public enum FECCodingWONocodeType
	{
		QPSK_CC_1_2,
        QPSK_CC_3_4,
        QAM16_CC_1_2,
        QAM16_CC_3_4,
        QAM64_CC_1_2,
        QAM64_CC_2_3,
        QAM64_CC_3_4,
        QPSK_CTC_1_2,
        QPSK_CTC_3_4,
        QAM16_CTC_1_2,
        QAM16_CTC_3_4,
        QAM64_CTC_1_2,
        QAM64_CTC_2_3,
        QAM64_CTC_3_4,
        QAM64_CTC_5_6,
    }

    public enum MapType
    {
        OFF,
        NORMAL,
        COMPRESSED
    }

    public enum RCIDType
    {
        Normal,
        RCID11,
        RCID7,
        RCID3
    }

    public enum STCType
    {
        MatrixA,
        MatrixB,
        None
    }

    public enum STCOutputType
    {
        STC_ANTENNA0,
        STC_ANTENNA1
    }

    public enum SoundingFeedbackType
    {
        No,
        ChannelCoefficients,
        PilotCoefficients,
        FeedbackMessage
    }

    public enum MACPDUModeType
    {
        RAW,
        MAC_NOCRC,
        MAC_CRC,
        CRC
    }

    public enum MACCRCOrderType
    {
        MSB_FIRST,
        LSB_FIRST,
    }

    public enum SubMapLocation
    {
        None,
        SUB_MAP_1,
        SUB_MAP_2,
        SUB_MAP_3,
    }

    public enum HARQMode
    {
        Chase_HARQ,
        IR_CTC_HARQ,
        IR_CC_HARQ,
        MIMO_Chase_HARQ,
        MIMO_IR_HARQ,
        MIMO_IR_CC_HARQ,
        MIMO_STC_HARQ,
    }

    public enum ChannelModelType
    {
        Pedestrian_A,
        Pedestrian_B,
        Vehicular_A,
        Vehicular_A_Extended,
        Vehicular_B,
        UserDefined
    }

    public enum PRBSMethodType
    {
        D2,
        D3
    }

    public enum ChannelType
    {
        Static,
        Mobile,
    }

    #endregion

}
