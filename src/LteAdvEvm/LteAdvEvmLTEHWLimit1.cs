namespace BriroDor.Measurements.LteAdvEvm
{
    #region Enumeration Modal
    /// <summary>
    /// Values are listed in pairs, two options per DCI format flag.
    /// </summary>
    internal enum DigDemodLTEFmtSpecificFlag
    {
        DigDemodLTEFmtSpecificFlag1bPmiUseIndicatedTPMI = 0
        , DigDemodLTEFmtSpecificFlag1bPmiUseLatestPuschPMI = 1
        , DigDemodLTEFmtSpecificFlag1dDlPwrOffstMinus3Db = 2
        , DigDemodLTEFmtSpecificFlag1dDlPwrOffst0Db = 3
        , DigDemodLTEFmtSpecificFlag2aTransBlkCwSwapValZero = 4
        , DigDemodLTEFmtSpecificFlag2aTransBlkCwSwapValOne = 5
    }
    #endregion

    #region Enumeration Modal
    /// <summary>
    /// No explicit values: each member's value is its position, so insert new formats only at the
    /// end. Format2c and Format4 come after Format3a for that reason.
    /// </summary>
    internal enum DigDemodLTEPdcchDciFormat
    {
        DigDemodLTEPdcchDciFormat0
        , DigDemodLTEPdcchDciFormat1
        , DigDemodLTEPdcchDciFormat1a
        , DigDemodLTEPdcchDciFormat1aRaInit
        , DigDemodLTEPdcchDciFormat1b
        , DigDemodLTEPdcchDciFormat1c
        , DigDemodLTEPdcchDciFormat1d
        , DigDemodLTEPdcchDciFormat2
        , DigDemodLTEPdcchDciFormat2a
        , DigDemodLTEPdcchDciFormat2b
        , DigDemodLTEPdcchDciFormat3
        , DigDemodLTEPdcchDciFormat3a
        , DigDemodLTEPdcchDciFormat2c
        , DigDemodLTEPdcchDciFormat4
    }
    #endregion

    #region Enumeration Modal
    /// <summary>
    /// Implicit values from position; adding in the middle shifts all later ones.
    /// </summary>
    internal enum DigDemodLTERbAssignType
    {
        DigDemodLTERbAssignTypePuschHoppingOff
        , DigDemodLTERbAssignTypePuschHoppingOn
        , DigDemodLTERbAssignTypePdschType0
        , DigDemodLTERbAssignTypePdschType1
        , DigDemodLTERbAssignTypePdschLocalized
        , DigDemodLTERbAssignTypePdschDistributedNgap1
        , DigDemodLTERbAssignTypePdschDistributedNgap2
    }
    #endregion

    #region Enumeration Modal
    /// <summary>
    /// Several members share a value: PSCH and PUCCHRS are both 3, SSCH and PRACH both 5, PBCH and
    /// SRS both 6, PXCCH and PXSCH both 7. Enum.ToString and parsing cannot tell such pairs apart.
    /// </summary>
    public enum DigDemodLTESubcarType
    {
        /// <summary>
        /// Subcarrier is not used.
        /// </summary>
        DigDemodLTESubcarTypeUnused = 0,

        /// <summary>
        /// Primary sync subcarrier.
        /// </summary>
        DigDemodLTESubcarTypePSCH = 3,

        /// <summary>
        /// PUCCH reference signal.
        /// </summary>
        DigDemodLTESubcarTypePUCCHRS = 3,

        /// <summary>
        /// Subcarrier is turned off by user.
        /// </summary>
        DigDemodLTESubcarTypeInactive = 15,

        /// <summary>
        /// Positioning reference signal.
        /// </summary>
        DigDemodLTESubcarTypePRS = 4,

        /// <summary>
        /// Secondary sync subcarrier.
        /// </summary>
        DigDemodLTESubcarTypeSSCH = 5,

        /// <summary>
        /// PRACH subcarrier.
        /// </summary>
        DigDemodLTESubcarTypePRACH = 5,

        /// <summary>
        /// Broadcast Channel.
        /// </summary>
        DigDemodLTESubcarTypePBCH = 6,

        /// <summary>
        /// Sounding reference signal.
        /// </summary>
        DigDemodLTESubcarTypeSRS = 6,

        /// <summary>
        /// Physical broadcast control channel.
        /// </summary>
        DigDemodLTESubcarTypePCFICH = 12,

        /// <summary>
        /// MBSFN reference signal.
        /// </summary>
        DigDemodLTESubcarTypeMBSFNRS = 13,

        /// <summary>
        /// // Physical multicast control channel.
        /// </summary>
        DigDemodLTESubcarTypePMCH = 16,

        /// <summary>
        /// Physical hybrid ARQ indicator channel.
        /// </summary>
        DigDemodLTESubcarTypePHICH = 10,

        /// <summary>
        /// PDCCH control subcarrier.
        /// </summary>
        DigDemodLTESubcarTypePXCCH = 7,

        /// <summary>
        /// PDCCH data subcarrier.
        /// </summary>
        DigDemodLTESubcarTypePXSCH = 7,

        /// <summary>
        /// Cell-specific reference signal.
        /// </summary>
        DigDemodLTESubcarTypePilot = 8,

        /// <summary>
        /// UE specific reference signal.
        /// </summary>
        DigDemodLTESubcarTypeUERS = 11,

        /// <summary>
        /// Transmit IQ origin offset.
        /// </summary>
        DigDemodLTESubcarTypeComp = 14,

        /// <summary>
        /// CSI reference signal.
        /// </summary>
        DigDemodLTESubcarTypeCSIRS = 17,

        /// <summary>
        /// Inactive due to D/C subcarriers.
        /// </summary>
        DigDemodLTESubcarTypeInactiveDc = 19,

        /// <summary>
        /// Inactive due to Reference signal
        /// </summary>
        DigDemodLTESubcarTypeInactiveRs = 20,

        /// <summary>
        /// Burst format data subcarrier.
        /// </summary>
        DigDemodLTESubcarTypeDataBrstColBase = 33,

        /// <summary>
        /// MTC Phys downlink control channel (MPDCCH).
        /// </summary>
        DigDemodLTESubcarTypeMpdcch = 34,

        /// <summary>
        /// MPDCCH RS.
        /// </summary>
        DigDemodLTESubcarTypeMpdcchRs = 35,

        /// <summary>
        /// UE specific reference burst format.
        /// </summary>
        DigDemodLTESubcarTypeUERSColBase = 83,
    }


    #endregion
}
