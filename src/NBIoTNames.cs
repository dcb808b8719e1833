namespace BriroDor.Measurements
{
    /// <summary>
    /// Preference names.
    /// </summary>
    public static class NBIoTNames
    {
        #region General

        /// <summary>
        /// Analysis Boundary
        /// </summary>
        public const string NAnalysisBoundary = "DemodNBIoTAnalysisBoundary";

        /// <summary>
        /// Exclude Resource Elements (including overlapping) used by LTE/LTE-Advanced
        /// </summary>
        public const string NExcludeLteREs = "DemodNBIoTExcludeLteREs";

        /// <summary>
        /// Half Sub-Carrier Shift
        /// </summary>
        public const string NHalfSubCarrierShift = "DemodNBIoTHalfSubCarrierShift";
        #endregion

        #region DL
        /// <summary>
        /// Cell ID
        /// </summary>
        public const string NCellId = "DemodNBIoTCellId";

        /// <summary>
        /// Cell ID mode
        /// </summary>
        public const string NCellIdMode = "DemodNBIoTCellIdMode";

        /// <summary>
        /// Downlink channel allocation type per subframe array
        /// </summary>
        public const string NChanTypePerSubframeArray = "DemodNBIoTChanTypePerSubframe";

        /// <summary>
        /// Set NPSS setting to either Include or Exclude
        /// </summary>
        public const string NPSSInclude = "NPSSInclude";

        /// <summary>
        /// Set NSSS setting to either Include or Exclude
        /// </summary>
        public const string NSSSInclude = "NSSSInclude";

        /// <summary>
        /// Set NPBCH setting to either Include or Exclude
        /// </summary>
        public const string NPBCHInclude = "NPBCHInclude";

        /// <summary>
        /// Set NRS setting to either Include or Exclude
        /// </summary>
        public const string NRSInclude = "NRSInclude";

        /// <summary>
        /// Set NPDCCH setting to either Include or Exclude
        /// </summary>
        public const string NPDCCHInclude = "NPDCCHInclude";

        /// <summary>
        /// DL Include array for all 16 Users
        /// </summary>
        public const string NDlUserIncludeArray = "DemodNBIoT_DL_U_Include_Array";

        /// <summary>
        /// User Count, unsigned integer
        /// </summary>
        public const string NDlUserCount = "DemodNBIoT_DL_Count";

        /// <summary>
        /// Specify the user to configure, unsigned integer
        /// </summary>
        public const string NDlUserIndex = "DemodNBIoT_DL_Index";

        /// <summary>
        /// Specify the user RNTI, unsigned integer
        /// </summary>
        public const string NDlUserRNTIArray = "DemodNBIoT_DL_U_RNTI_Array";

        /// <summary>
        /// Subframe if NPDSCH is selected
        /// </summary>
        public const string NDlAllocSubframeArray = "DemodNBIoT_DL_U_Alloc_Subframe_Array";

        /// <summary>
        /// Count setting if decode_mode is Manual, unsigned integer
        /// </summary>
        public const string NDlAllocCountArray = "DemodNBIoT_DL_U_Count_Array";

        /// <summary>
        ///  Index, unsigned integer
        /// </summary>
        public const string NDlAllocIndexArray = "DemodNBIoT_DL_U_Index_Array";

        /// <summary>
        /// Index Mode
        /// </summary>
        public const string NDlAutoUserIndex = "DemodNBIoT_DL_Auto_Index";

        /// <summary>
        /// Auto QPSK setting
        /// </summary>
        public const string NAutoQPSKInclude = "DemodNBIoT_QPSKInclude";

        /// <summary>
        /// Auto QPSK First NPDSCH RNTI, unsigned integer
        /// </summary>
        public const string NAutoQPSKRNTI = "DemodNBIoT_Auto_DL_U1_RNTI";

        /// <summary>
        /// Auto Count setting, unsigned integer
        /// </summary>
        public const string NDlAutoDecodeUserCount = "DemodNBIoT_Auto_Decode_DL_Count";
        #endregion

        #region UL
        /// <summary>
        /// Set uplink user count
        /// </summary>
        public const string NUlUserCount = "DemodNBIoT_UL_Count";

        /// <summary>
        /// Set index of uplink user to be configured
        /// </summary>
        public const string NUlUserIndex = "DemodNBIoT_UL_Index";

        /// <summary>
        /// Ul Active Array
        /// </summary>
        public const string NPuschActiveArray = "DemodNBIoT_UL_U_PUSCH_Active_Array";

        /// <summary>
        /// User Include Array
        /// </summary>
        public const string NPuschIncludeArray = "DemodNBIoT_UL_U_Pusch_Include_Array";

        /// <summary>
        /// Enable DMRS include in NPUSCH DMRS
        /// </summary>
        public const string NPuschDmrsIncludeArray = "DemodNBIoT_UL_U_Pusch_DmrsInclude_Array";

        /// <summary>
        /// Allow selection to choose between 15 or 3.75
        /// </summary>
        public const string NUlRUTonesTypeArray = "DemodNBIoT_UL_U_RUTones_Type_Array";

        /// <summary>
        /// changes according to RU tones type selected
        /// </summary>
        public const string NUlSubCarrierSpacingArray = "DemodNBIoT_UL_U_SubCar_Spacing_Array";

        /// <summary>
        /// User RNTI Array
        /// </summary>
        public const string NUlUserRntiArray = "DemodNBIoT_Ul_U_Rnti_Array";

        /// <summary>
        /// Channel CELL_ID Array
        /// </summary>
        public const string NUlUserCellIdArray = "DemodNBIoT_UL_U_CellID_Array";

        /// <summary>
        /// Allow selection to choose between format 1 and 2
        /// </summary>
        public const string NPuschFormatArray = "DemodNBIoT_UL_U_Pusch_Format_Array";

        /// <summary>
        /// Items from Table 10.2.3.3-9 of spec zero, one or two.
        /// </summary>
        public const string NPuschT1ModTypeArray = "DemodNBIoT_UL_U_Pusch_T1_ModType_Array";

        /// <summary>
        /// Includes slot0
        /// </summary>
        public const string NPuschAllSymbolsArray = "DemodNBIoT_UL_U_Pusch_AllSymbols_Array";

        /// <summary>
        /// Range is 0-63
        /// </summary>
        public const string NPuschThreeTonesCyclicShiftArray = "DemodNBIoT_UL_U_Pusch_ThreeTones_CyclicShift_Array";

        /// <summary>
        /// Range is 0-63
        /// </summary>
        public const string NPuschSixTonesCyclicShiftArray = "DemodNBIoT_UL_U_Pusch_SixTones_CyclicShift_Array";

        /// <summary>
        /// Checks whether Nsc is larger than 1.
        /// </summary>
        public const string NPuschGroupHoppingEnabledArray = "DemodNBIoT_UL_U_Pusch_GroupHopping_Enabled_Array";

        /// <summary>
        /// Group Hopping Enabled. Range is 0 to 29
        /// </summary>
        public const string NPuschGroupAssignmentArray = "DemodNBIoT_UL_U_Pusch_GroupAssignment_Array";

        /// <summary>
        /// 1 to 100
        /// </summary>
        public const string NPuschSlotCountArray = "DemodNBIoT_UL_U_Pusch_SlotCount_Array";

        /// <summary>
        /// 1 to 200
        /// </summary>
        public const string NPuschSlotIndexArray = "DemodNBIoT_UL_U_PUSCH_Index_Array";

        /// <summary>
        /// [0, 199]
        /// </summary>
        public const string NPuschSlotSlotStartArray = "DemodNBIoT_UL_U_Slot_PUSCH_SlotStart_Array";

        /// <summary>
        /// Set to Auto or Manual.
        /// </summary>
        public const string NPuschAutoSyncArray = "DemodNBIoT_UL_U_Pusch_SyncSlot_Mode_Array";

        /// <summary>
        /// [0, 199]
        /// </summary>
        public const string NPuschSyncSlotArray = "DemodNBIoT_UL_U_Pusch_SyncSlot_Array";

        /// <summary>
        /// Select whether to include or exclude the Base sequence index. state can be set to Include or Exclude
        /// </summary>
        public const string NPuschBaseSeqStateArray = "DemodNBIoT_UL_U_Pusch_BaseSeq_State_Array";

        /// <summary>
        /// Allow the user to enter an integer as base sequence index value. [0, 11]
        /// </summary>
        public const string NPuschBaseSeqIndexArray = "DemodNBIoT_UL_U_Pusch_BaseSeq_Index_Array";

        /// <summary>
        /// Indicates whether the information is applicable for frame structure type 2 ([0,1,2]).
        /// </summary>
        public const string NPuschSubCarrierIndFieldArray =
            "DemodNBIoT_UL_U_Pusch_SubCarrier_IndicationField_Array";

        /// <summary>
        /// Indicates the offset value. ([0,2,4,6,12,14,16,18,3,5,8,10,11,13,15,17]).
        /// </summary>
        public const string NPuschSubCarrierOffsetArray =
            "DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array";
        #endregion

        #region Auto
        /// <summary>
        /// In the Auto region, the keys hold single values. They correspond to the per-user array
        /// keys in the UL region.
        /// </summary>
        public const string NAutoPuschInclude = "DemodNBIoT_UL_U1_PUSCH_Include";

        public const string NAutoPuschDmrsInclude = "DemodNBIoT_UL_U1_PUSCHDmrs_Include";

        public const string NAutoPuschActive = "DemodNBIoT_UL_U1_PUSCH_Active";

        /// <summary>
        /// Tones type and subcarrier spacing are stored under separate keys, and both must be kept
        /// consistent.
        /// </summary>
        public const string NAutoUlRUTonesType = "DemodNBIoT_Auto_UL_U1_RUTones_Type";

        public const string NAutoUlSubCarrierSpacing = "DemodNBIoT_Auto_UL_U1_SubCar_Spacing";

        public const string NAutoUlUserRnti = "DemodNBIoT_Auto_UL_U1_RNTI";

        public const string NAutoUlCellId = "DemodNBIoT_Auto_UL_U1_CellID";

        public const string NAutoPuschFormat = "DemodNBIoT_Auto_UL_U1_Pusch_Format";

        public const string NAutoPuschT1ModType = "DemodNBIoT_Auto_UL_U1_Pusch_T1_ModType";

        public const string NAutoPuschAllSymbols = "DemodNBIoT_Auto_UL_U1_Pusch_AllSymbols";

        /// <summary>
        /// Preferences are looked up by the exact key text, so this key must be kept exactly as
        /// written, including its trailing space.
        /// </summary>
        public const string NAutoPuschThreeTonesCyclicShift =
            "DemodNBIoT_Auto_UL_U1_Pusch_ThreeTones_CyclicShift ";

        /// <summary>
        /// This key text is also matched exactly as written, including its underscores and its
        /// trailing space.
        /// </summary>
        public const string NAutoPuschSixTonesCyclicShift =
            "DemodNBIoT_Auto_UL_U1__Pusch_SixTones_CyclicShift ";

        public const string NAutoPuschGroupHoppingEnabled =
            "DemodNBIoT_Auto_UL_U1_Pusch_GroupHopping_Enabled";

        /// <summary>
        /// The naming follows the array key NPuschGroupAssignmentArray, but here there is a single
        /// Auto value.
        /// </summary>
        public const string NAutoPuschGroupAssignment = "DemodNBIoT_Auto_UL_U1_Pusch_GroupAssignment";

        /// <summary>
        /// These two keys are a pair. The first holds the Auto or Manual mode, and the second holds
        /// the sync slot value.
        /// </summary>
        public const string NAutoPuschAutoSync = "DemodNBIoT_Auto_UL_U1_Pusch_SyncSlot_Mode";
        /// <summary>
        /// The key text uses a different word order from the matching array key, so it cannot be
        /// derived from that name.
        /// </summary>
        public const string NAutoPuschSyncSlot = "DemodNBIoT_Auto_UL_U1_PuschSyncSlot";

        public const string NAutoPuschBaseSeqState = "DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_State";

        public const string NAutoPuschBaseSeqIndex = "DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_Index";

        public const string NAutoPuschSubCarrierIndField = "DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_IndicationField";

        public const string NAutoPuschSubCarrierOffset = "DemodNBIoT_Auto_UL_U1_Pusch_SubCarrier_Offset";
        #endregion

        #region Multi Carrier

        /// <summary>
        /// Multi Carrier General Meas enable
        /// </summary>
        public const string SammGeneralMeasEnable = "NBIoTSammGeneralMeasEnable";

        /// <summary>
        /// Measurement Enabled state for NPDSCH/NPDCCH in Multi-carrier context
        /// </summary>
        public const string NMeasureEnabled = "NMeasureEnabled";
        #endregion

        #region Repetition

        /// <summary>
        /// Sets the RU Count for Auto users.
        /// </summary>
        public const string NAutoPuschRUCount = "DemodNBIoT_UL_U1_PUSCH_RU_Count";

        /// <summary>
        /// Set Repetition for Auto users.
        /// </summary>
        public const string NAutoPuschRepetition = "DemodNBIoT_UL_U1_PUSCH_Repetition";

        /// <summary>
        /// Define the RU Count for Manual users
        /// </summary>
        public const string NPuschRUCountArray = "DemodNBIoT_UL_U_PUSCH_RU_Count_Array";

        /// <summary>
        /// Define the repetition for Manual users
        /// </summary>
        public const string NPuschRepetitionArray = "DemodNBIoT_UL_U_PUSCH_Repetition_Array";
        #endregion

        #region Configure

        /// <summary>
        /// Number of NRS antenna ports setting
        /// </summary>
        public const string NNumNrsPorts = "DemodNBIoTNumNrsPorts";

        /// <summary>
        /// NRS Antenna Port
        /// </summary>
        public const string NAntennaPort = "DemodNBIoTAntennaPort";

        /// <summary>
        /// Enable NRS antenna port autodetection
        /// </summary>
        public const string NAntennaPortAuto = "NBIoTAntennaAutoLocal";

        /// <summary>
        /// Threshold key used with NRS antenna port autodetection.
        /// </summary>
        public const string NAntDetThresh = "DemodNBIoTAntDetThresh";

        /// <summary>
        /// Downlink Synchronization Signal (NPSS and/or NSSS) Antenna Port
        /// </summary>
        public const string NSyncSigAntennaPort = "DemodNBIoTSyncSigAntennaPort";

        /// <summary>
        /// Demodulate In-band Anchor Carrier
        /// </summary>
        public const string NInBandAnalysis = "DemodNBIoT_InBandAnalysis";

        /// <summary>
        /// Reference Component Carrier for Demodulating D/L data channels in non-standalone In-band Anchor mode.
        /// </summary>
        public const string NReferenceCC = "DemodNBIoT_ReferenceCC";

        /// <summary>
        /// Rb Offset for DL IBanchor data channels.
        /// </summary>
        public const string NRBOffsetInCC = "DemodNBIoT_RBOffsetInCC";

        /// <summary>
        /// Maximum OFDM Symbols for LTE PDCCH
        /// </summary>
        public const string NEutraControlRegionSize = "DemodNBIoT_Eutra_ControlRegionSize";

        /// <summary>
        /// Allows to ON or OFF F0 Auto cal.
        /// </summary>
        public const string NCarrierFreqOffsetAutoCalc = "DemodNBIoT_CarrierFreqOffset_AutoCalc";

        /// <summary>
        /// Allows to enable narrower filter under Configure
        /// </summary>
        public const string NNarrowerFilterStopBand = "DemodNBIoT_NarrowerFilterStopBand";

        /// <summary>
        /// The downlink and uplink sync type are stored under separate keys.
        /// </summary>
        public const string NDLSyncType = "DemodNBIoT_DL_Sync_Type";

        /// <summary>
        /// Uplink counterpart of NDLSyncType, stored independently.
        /// </summary>
        public const string NULSyncType = "DemodNBIoT_UL_Sync_Type";
        #endregion

        #region PRACH
        /// <summary>
        /// PRACH support for NBIoT
        /// </summary>
        public const string NPRACHActive = "DemodNBIoT_PRACH_Active";

        /// <summary>
        /// Include parameter to analyze PRACH signal
        /// </summary>
        public const string NPRACHInclude = "DemodNBIoT_PRACH_Include";

        /// <summary>
        /// Preamble format based on cell range
        /// Options are: 0, 1
        /// Parameters are derived based on the preamble format selected as per 3GPP 36.211: 10.1.6.1
        /// </summary>
        public const string NPRACHPreambleFormat = "DemodNBIoT_PRACH_Preamble_Format";

        /// <summary>
        /// Sub Carrier number configured for PRACH
        /// </summary>
        public const string NPRACHNumSubcarriers = "DemodNBIoT_PRACH_Number_Subcarriers";

        /// <summary>
        /// Offset from an anchor carrier where the PRACH is transmitted.
        /// This specifies the parameter Kbar^SC = 0,1...,138 as per 3GPP 36.211: 10.1.6.1
        /// </summary>
        public const string NPRACHSubcarrierOffset = "DemodNBIoT_PRACH_Subcarrier_Offset";

        /// <summary>
        /// Number of repetitions of each symbol set of the PRACH Preamble.
        /// This specifies the parameter R-max = [1,2,4,8,16,32,64,128]
        /// </summary>
        public const string NPRACHNumReps = "DemodNBIoT_PRACH_Number_Repetitions";
        #endregion
    }
}
