/*
 * Holds the fixed label text for an EVM measurement's settings and results: general, subframe and
 * demodulation options, downlink and uplink per-user and auto-detect channel parameters, equalizer
 * and synchronization choices, bit error rate setup, and the names of summary and BER results.
 * Every member is a public const string, so there is no instance, no mutable state and no order of
 * calls to respect. Within many regions the text shares a prefix such as 'DL User, ', 'UL Auto, '
 * or 'Downlink, ', so related labels sit next to each other when sorted ordinally. Four values are
 * composite format strings with a {0} item that the caller must fill.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// Each member is a C# const, so the compiler copies its value into every assembly that
    /// references it. Editing a value therefore reaches another assembly only after that assembly
    /// is rebuilt against this one. Because const strings are interned literals, two members with
    /// identical text are the same string instance and compare equal by value and by reference.
    /// </summary>
    public static class NR5GEvmNameStringDisp
    {
        #region General tab Strings
        /// <summary>
        /// General-tab labels mark their link in the text itself: downlink entries start with
        /// 'Downlink, ' or the shorter 'DL, ', uplink entries with 'Uplink, '. Someone reading only
        /// the label can tell which link a setting belongs to. A new entry should keep the same
        /// prefix as its neighbours so the grouping still holds.
        /// </summary>
        public const string InfoBwDisp = "Info BW";
        /// <summary>
        /// Spacing and case differ from InfoBwDisp ('InfoBw' against 'Info BW'). Exact, ordinal
        /// comparisons therefore never confuse the two, but a search on the text 'Info BW' does not
        /// find this mode label.
        /// </summary>
        public const string InfoBwModeDisp = "InfoBw Mode";
        public const string CaptureTimeDisp = "Capture Time";
        public const string MirrorSpectrumDisp = "Mirror Spectrum";
        public const string DemodBWDisp = "Demod Bandwidth";
        public const string DLSyncTypeDisp = "Downlink, Sync Type";
        public const string PilotPRSDisp = "Downlink, Pilot PRS";
        public const string CellIdDisp = "Downlink, Cell ID";
        public const string CellIdModeDisp = "Downlink, Cell ID Mode";
        public const string NumTxAntennaDisp = "DL, Nummber of C-RS Ports";
        public const string AntennaPortDisp = "Downlink, Ref C-RS Port";
        /// <summary>
        /// Differs from AntennaPortDisp only by the trailing ' Auto'. A prefix match on
        /// AntennaPortDisp's text would therefore also hit this label, while an exact match tells
        /// the two apart.
        /// </summary>
        public const string AntennaPortAutoDisp = "Downlink, Ref C-RS Port Auto";
        public const string AntDetThreshDisp = "DL, Ant Detector Thres";
        public const string SyncSigAntennaPortDisp = "DL, Sync Signal Antenna Port";
        public const string PdschCellSpecificRatioDisp = "DL, PDSCH Cell Specific Ratio";
        public const string MimoDecodingDisp = "Downlink, MIMO Decoding";
        public const string IncludeInactivePathsDisp = "DL, Include Inactive Paths";
        public const string DlSyncStartSlotDisp = "Downlink, Sync Start Slot";
        public const string ULSyncTypeDisp = "Uplink, Sync Type";
        public const string ULHalfSubcarShiftDisp = "Uplink, Half Subcarrier Shift";
        public const string PuschDftSwapDisp = "Uplink, PUSCH DFT Swap";
        /// <summary>
        /// The eMTC members drop the Disp suffix from their names, but their text keeps the
        /// 'Uplink, ' or 'Downlink, ' prefix used by the rest of this region. The uplink set has
        /// five labels and the downlink set has three.
        /// </summary>
        public const string EMTCAnalysisEnabled = "Uplink, eMTC Analysis Enabled";
        /// <summary>
        /// At 69 characters this is the longest label in the class. Any fixed-width column that
        /// shows every label has to fit at least that many characters.
        /// </summary>
        public const string EmtcConsecutiveSubframeNum = "Uplink, eMTC Number of Consecutive Absolute Subframes for Narrow Band";
        public const string EmtcPuschTxSpan = "Uplink, eMTC PUSCH Transmission Span";
        public const string EmtcCeModeUplink = "Uplink, eMTC Coverage Enhancement Mode";
        public const string EmtcAutoDetectMode = "Uplink, eMTC Guard Period Auto Detection Mode";
        public const string EmtcPuschAbsSubframeNum = "Uplink, eMTC PUSCH Absolute Subframe Number";
        /// <summary>
        /// The downlink coverage-enhancement label mirrors EmtcCeModeUplink word for word except
        /// for its link prefix. The PDSCH span and absolute-subframe labels likewise mirror the
        /// PUSCH ones.
        /// </summary>
        public const string EmtcCeModeDownlink = "Downlink, eMTC Coverage Enhancement Mode";
        public const string EmtcPdschTxSpan = "Downlink, eMTC PDSCH Transmission Span";
        public const string EmtcPdschAbsSubframeNum = "Downlink, eMTC PDSCH Absolute Subframe Number";
        #endregion

        #region Subframe tab Strings
        /// <summary>
        /// Result length, measurement interval and measurement offset are each given in slots.
        /// Interval and offset also have a symbol form whose text differs only in its final word
        /// ('Slots' against 'Symbols').
        /// </summary>
        public const string ResLenInSlotsDisp = "Result Length in Slots";
        public const string MeasIntInSlotsDisp = "Meas Interval in Slots";
        public const string MeasIntInSymbolsDisp = "Meas Interval in Symbols";
        public const string MeasOffsetInSlotsDisp = "Meas Offset in Slots";
        public const string MeasOffsetInSymbolsDisp = "Meas Offset in Symbols";
        public const string AnalysisBoundaryDisp = "Analysis Boundary";

        // RB auto detect
        public const string RbAutoDetectEnabledDisp = "RB Auto Detection";

        // Include non allocation
        public const string NonAllocIncludeDisp = "Include Non Allocation";

        // Downlink Channel Auto Detection
        public const string DlRbAutoDetectModeDisp = "DL RB Auto Det Mode";
        /// <summary>
        /// The downlink auto-detection labels use the compressed 'DL RB Auto Det' or 'DL Auto Det'
        /// wording instead of the 'Downlink, ' prefix. A prefix search on 'Downlink, ' does not
        /// reach them.
        /// </summary>
        public const string DlRbAutoDetectPowerLevelsDisp = "DL RB Auto Det Power";
        public const string DlRbAutoDetectPowerLevelsInPowerModeDisp = "DL RB Auto Det Power In Pwr Mode";
        public const string DlAutoDetectCtlChPowerLevelsDisp = "DL Auto Det Ctrl Chan Levels";
        /// <summary>
        /// The '#' is plain text. It has no meaning inside a C# string literal and none inside a
        /// composite format string; it only matters in custom numeric format strings, which this is
        /// not.
        /// </summary>
        public const string DlAutoDecodeUserCountDisp = "DL Auto Det # Users";

        #endregion

        #region Demod tab Strings
        // Synchronization Signals
        public const string PSSIncludeDisp = "Downlink, Include P-SS";
        /// <summary>
        /// Include flags for the synchronization signals follow the pattern 'Downlink, Include X',
        /// one per signal. The PBCH, PCFICH, PHICH, C-RS and PDCCH labels below repeat the same
        /// pattern.
        /// </summary>
        public const string SSSIncludeDisp = "Downlink, Include S-SS";

        // PBCH
        public const string PBCHIncludeDisp = "Downlink, Include PBCH";

        // PCFICH
        public const string PCFICHIncludeDisp = "Downlink, Include PCFICH";
        
        // PHICH
        public const string PHICHIncludeDisp = "Downlink, Include PHICH";
        /// <summary>
        /// Sits under the PHICH heading, but its text names the C-RS reference signal. Region and
        /// heading comments only group the source; they have no effect on any value.
        /// </summary>
        public const string RSIncludeDisp = "Downlink, Include C-RS";

        // PDCCH
        public const string PDCCHIncludeDisp = "Downlink, Include PDCCH";

        // PDSCH
        public const string DlUserIncludeArrayDisp = "DL User, Include PDSCH";
        /// <summary>
        /// The per-user and auto-decode PDSCH include labels share the suffix ', Include PDSCH' and
        /// differ only in their 'DL User' or 'DL Auto Decode' prefix.
        /// </summary>
        public const string DlAutoDecodeIncludeArrayDisp = "DL Auto Decode, Include PDSCH";
        /// <summary>
        /// One include label per modulation order, from QPSK through 256QAM. Each writes the order
        /// as '16QAM', '64QAM' or '256QAM' rather than the 'QAM16' form used by the UE-RS labels
        /// further down.
        /// </summary>
        public const string QPSKIncludeDisp = "Downlink, Include QPSK";
        public const string QAM16IncludeDisp = "Downlink, Include 16QAM";
        public const string QAM64IncludeDisp = "Downlink, Include 64QAM";
        public const string QAM256IncludeDisp = "Downlink, Include 256QAM";

        // Others
        public const string PRSIncludeDisp = "Downlink, Include P-RS";
        /// <summary>
        /// MBSFN reference-signal and PMCH include labels follow the same 'Downlink, Include X'
        /// pattern as the channel include flags above.
        /// </summary>
        public const string MBSFNRSIncludeDisp = "Downlink, Include MBSFN-RS";
        public const string PMCHIncludeDisp = "Downlink, Include PMCH";

        // Power Boosts
        public const string DlPowerBoostRoundingFlagDisp = "DL, Power Boost Round";
        public const string UsePerAntennaEpreDisp = "Use Per Antenna EPRE";

        // Synchronization Signals
        public const string PSSScaleFactorDisp = "DL, P-SS Power Boost";
        public const string SSSScaleFactorDisp = "DL, S-SS Power Boost";

        // PBCH
        public const string PBCHScaleFactorDisp = "DL, PBCH Power Boost";

        // PCFICH
        public const string PCFICHScaleFactorDisp = "DL, PCFICH Power Boost";
        
        /// <summary>
        /// Its text says 'RS', while the matching include label says 'C-RS'. The two labels do not
        /// share a common substring for the signal name.
        /// </summary>
        public const string RSScaleFactorDisp = "DL, RS Power Boost";

        // PDCCH
        public const string PDCCHScaleFactorDisp = "DL, PDCCH Power Boost";
        /// <summary>
        /// 'Step' labels name the increment that goes with a power boost. PHICHScaleFactorIncrDisp
        /// follows the same form, the base label plus ' Step'.
        /// </summary>
        public const string PDCCHScaleFactorIncrDisp = "DL, PDCCH Power Boost Step";
        public const string PDCCHAllocAutoDetectDisp = "Downlink, PDCCH Alloc Auto Det";
        /// <summary>
        /// The three PDCCH allocation labels share the stem 'Downlink, PDCCH Alloc'. A prefix match
        /// on that stem returns the auto-detect, constant and allocation labels together.
        /// </summary>
        public const string PDCCHAllocConstDisp = "Downlink, PDCCH Alloc Constant";
        public const string PDCCHAllocDisp = "Downlink, PDCCH Allocation";

        // PHICH
        public const string PHICHScaleFactorDisp = "DL, PHICH Power Boost";
        public const string PHICHScaleFactorIncrDisp = "DL, PHICH Power Boost Step";
        /// <summary>
        /// The despread, allocation and duration labels keep the 'Downlink, ' prefix, while the
        /// PHICH power-boost pair just above uses 'DL, '.
        /// </summary>
        public const string PHICHDespreadDisp = "Downlink, PHICH Despread";
        public const string PHICHAllocDisp = "Downlink, PHICH Allocation";
        public const string PHICHDurationDisp = "Downlink, PHICH Duration";

        // Others
        public const string PrsActiveDisp = "P-RS Active";
        public const string PrsBandwidthDisp = "P-RS Bandwidth";
        public const string PrsScaleFactorDisp = "P-RS Power Boost";
        public const string PrsConfigIndexDisp = "P-RS Config Index";
        /// <summary>
        /// 'NPRS' is the whole label, with no spaces and no prefix.
        /// </summary>
        public const string PrsNprsDisp = "NPRS";
        public const string MbsfnActiveDisp = "MBSFN Active";
        public const string MbsfnAreaIdDisp = "MBSFN Area ID";
        /// <summary>
        /// The text reads 'Non-MBSFN REG LEN' even though the member name says RegionLength. Label
        /// searches must use the text as written.
        /// </summary>
        public const string MbsfnRegionLengthDisp = "Non-MBSFN REG LEN";
        public const string MbsfnScaleFactorDisp = "MBSFN RS Power Boost";
        /// <summary>
        /// Composite format string: string.Format(MbsfnSubframeConfigArrayDisp, 3) yields 'MBSFN
        /// Subframe3 Config', with no space before the number. A literal brace added to this or the
        /// three PMCH labels below must be written as '{{' or '}}', or string.Format throws a
        /// FormatException. Shown without formatting, the text keeps the '{0}'.
        /// </summary>
        public const string MbsfnSubframeConfigArrayDisp = "MBSFN Subframe{0} Config";
        /// <summary>
        /// Same {0} form: string.Format(PmchScaleFactorArrayDisp, 2) gives 'PMCH Subframe2 Power
        /// Boost'. The index is inserted directly after 'Subframe'.
        /// </summary>
        public const string PmchScaleFactorArrayDisp = "PMCH Subframe{0} Power Boost";
        public const string PmchActiveArrayDisp = "PMCH Subframe{0} Active";
        public const string PmchModTypeArrayDisp = "PMCH Subframe{0} Mod Type";
        /// <summary>
        /// CSI-RS has both an 'Active' and an 'Include' label. Their texts differ in the last word
        /// only.
        /// </summary>
        public const string CsiRsActiveDisp = "CSI-RS Active";
        public const string CsiRsIncludedDisp = "CSI-RS Include";
        public const string CsiRsNumPortsDisp = "CSI-RS Num Antenna Ports";
        public const string CsiRsScaleFactorDisp = "CSI-RS Power Boost";
        public const string CsiRsNonZeroConfigIndexDisp = "CSI-RS Non-Zero Config Index";
        public const string CsiRsNonzeroSubframeConfigIndexDisp = "CSI-RS Subframe Config Index";

        // CA
        public const string ServingCellIdxDisp = "Serving Cell Index";
        public const string CrossCarrierSchedulingEnabledDisp = "Cross Carrier Scheduling Enabled";
        public const string CarrierIndicatorFieldPresentDisp = "Carrier Indicator Field Present";
        public const string SchedulingCellIDDisp = "Scheduling Cell ID";
        public const string PdschStartOfdmSymDisp = "PDSCH Start OFDM Symbol";
        /// <summary>
        /// Its text, 'Carrier Allocated', equals that of CarrierAllocated in the PDSCH region, so
        /// the two constants are the same interned string. Changing one of them does not change the
        /// other.
        /// </summary>
        public const string IsCarrierAllocated = "Carrier Allocated";
        /// <summary>
        /// The value 'MaxRbIndex' has no spaces, unlike the other labels in this region.
        /// </summary>
        public const string MaxRbIndexDisp = "MaxRbIndex";
        #endregion

        #region PDSCH  (Down Link User Strings)

        // Max Users
        public const string DlUserCountDisp = "Downlink, Number of Users";
        public const string DlUserIndexDisp = "Downlink, Index of User";
        public const string DlAutoUserIndexDisp = "Downlink, Index of Expected User";

        // Allocation Strings
        public const string DlAllocCountArrayDisp = "DL User, Num of PDSCH Alloc";
        public const string DlAllocIndexArrayDisp = "DL User, Index of PDSCH Alloc";
        public const string DlAllocRbStartDisp = "DL User, Alloc RB Start";
        public const string DlAllocRbEndDisp = "DL User, Alloc RB End";
        public const string DlAllocSlotStartDisp = "DL User, Alloc Slot Start";
        public const string DlAllocSlotEndDisp = "DL User, Alloc Slot End";
        public const string DlAllocCW0ModTypeDisp = "DL User, Alloc CW0 Mod Type";
        public const string DlAllocCW1ModTypeDisp = "DL User, Alloc CW1 Mod Type";
        /// <summary>
        /// Codeword power labels shorten 'Power Boost' to 'Pow'. Searches for 'Power Boost' miss
        /// them.
        /// </summary>
        public const string DlAllocCW0PowerBoostDisp = "DL User, Alloc CW0 Pow";
        public const string DlAllocCW1PowerBoostDisp = "DL User, Alloc CW1 Pow";
        public const string DlAllocPerAntennaEpreDisp = "DL User, Allocation EPRE";

        // Normal Allocation Strings
        public const string DlUserCW0ModTypeArrayDisp = "DL User, CW0 Mod Type";
        public const string DlUserCW1ModTypeArrayDisp = "DL User, CW1 Mod Type";
        public const string DlUserCW0ModTypeCoupleArrayDisp = "DL User, CW0 Mod Type Couple";
        public const string DlUserCW1ModTypeCoupleArrayDisp = "DL User, CW1 Mod Type Couple";
        public const string DlUserCW0PowerBoostArrayDisp = "DL User, CW0 Pow Boost";
        public const string DlUserCW1PowerBoostArrayDisp = "DL User, CW1 Pow Boost";
        /// <summary>
        /// The EPRE partner does not follow the append rule. Adding ' Couple' to this text gives
        /// 'DL User, Common EPRE Couple', which matches no constant here; the partner's text is 'DL
        /// User, Couple for EPRE'.
        /// </summary>
        public const string DlUserPerAntennaEpreArrayDisp = "DL User, Common EPRE";
        public const string DlUserCW0PowerBoostCoupleArrayDisp = "DL User, CW0 Pow Boost Couple";
        public const string DlUserCW1PowerBoostCoupleArrayDisp = "DL User, CW1 Pow Boost Couple";
        public const string DlUserPerAntennaEpreCoupleArrayDisp = "DL User, Couple for EPRE";

        /// <summary>
        /// Power boost per codeword and modulation up to 64QAM. The 256QAM counterparts are defined
        /// further down under their own heading, so all four orders are only covered when both
        /// blocks are taken together.
        /// </summary>
        public const string QPSKCW0PowerBoostDisp = "CW0 QPSK Power Boost";
        public const string QAM16CW0PowerBoostDisp = "CW0 16QAM Power Boost";
        public const string QAM64CW0PowerBoostDisp = "CW0 64QAM Power Boost";
        public const string QPSKCW1PowerBoostDisp = "CW1 QPSK Power Boost";
        public const string QAM16CW1PowerBoostDisp = "CW1 16QAM Power Boost";
        public const string QAM64CW1PowerBoostDisp = "CW1 64QAM Power Boost";
        /// <summary>
        /// The per-antenna EPRE labels read 'PDSCH X EPRE', one for each modulation up to 64QAM.
        /// The 256QAM one is listed with the other 256QAM labels.
        /// </summary>
        public const string QPSKPerAntennaEpreDisp = "PDSCH QPSK EPRE";
        public const string QAM16PerAntennaEpreDisp = "PDSCH 16QAM EPRE";
        public const string QAM64PerAntennaEpreDisp = "PDSCH 64QAM EPRE";

        /// <summary>
        /// Per-user codeword enable labels. Their text contains 'PDSCH', which the per-modulation
        /// enables below do not.
        /// </summary>
        public const string DlUserCW0EnabledArrayDisp = "DL User, PDSCH CW0 Enable";
        public const string DlUserCW1EnabledArrayDisp = "DL User, PDSCH CW1 Enable";

        /// <summary>
        /// Enable flags per codeword and modulation, using the same 'CWn XQAM' word order as the
        /// power-boost labels above.
        /// </summary>
        public const string QPSKCW0EnabledDisp = "CW0 QPSK Enable";
        public const string QAM16CW0EnabledDisp = "CW0 16QAM Enable";
        public const string QAM64CW0EnabledDisp = "CW0 64QAM Enable";
        public const string QPSKCW1EnabledDisp = "CW1 QPSK Enable";
        public const string QAM16CW1EnabledDisp = "CW1 16QAM Enable";
        public const string QAM64CW1EnabledDisp = "CW1 64QAM Enable";

        // Auto Decode Allocation
        public const string DlAutoDecodeCW0EnabledArrayDisp = "DL Auto Decode, CW0 Enable";
        public const string DlAutoDecodeCW1EnabledArrayDisp = "DL Auto Decode, CW1 Enable";
        public const string DlAutoDecodeCW0PowerBoostArrayDisp = "DL Auto Dec, CW0 Pow";
        public const string DlAutoDecodeCW1PowerBoostArrayDisp = "DL Auto Dec, CW1 Pow";
        public const string DlAutoDecodeEpreArrayDisp = "DL Auto Dec, EPRE";

        // Downlink Auto Detect User Settings
        public const string DlAutoPrecodingDisp = "DL Auto, PDSCH Precoding";
        public const string DlAutoNumLayersDisp = "DL Auto, Number of Layers";
        public const string DlAutoNumCodeWordsDisp = "DL Auto, Number of Codewords";
        public const string DlAutoCyclicDelayDiversityDisp = "DL Auto, PDSCH Precoding CDD";
        public const string DlAutoCodeBookIndexDisp = "DL Auto, PDSCH Codebook Index";

        // Precoding
        public const string DlUserPrecodingTypeArrayDisp = "DL User, PDSCH Precoding";
        public const string DlUserNumLayersArrayDisp = "DL User, Number of Layers";
        public const string DlUserNumCodeWordsArrayDisp = "DL User, Number of Codewords";
        public const string DlUserCDDArrayDisp = "DL User, PDSCH Precoding CDD";
        public const string DlUserCodeBookIndexArrayDisp = "DL User, PDSCH Codebook Index";

        // ue-rs QPSK
        public const string QPSKUERSActive = "QPSK UE-RS Active";
        public const string QPSKUERSInclude = "QPSK UE-RS Include";
        public const string QPSKUERSBoost = "QPSK UE-RS Power Boost";
        public const string QPSKUERSTxPortNo = "QPSK UE-RS Tx Port Number";
        public const string QPSKUERSNScId = "QPSK UE-RS NScId";
        public const string QPSKRNTI = "QPSK RNTI";

        // ue-rs 16QAM
        public const string QAM16UERSActive = "QAM16 UE-RS Active";
        public const string QAM16UERSInclude = "QAM16 UE-RS Include";
        public const string QAM16UERSBoost = "QAM16 UE-RS Power Boost";
        public const string QAM16UERSTxPortNo = "QAM16 UE-RS Tx Port Number";
        public const string QAM16UERSNScId = "QAM16 UE-RS NScId";
        public const string QAM16RNTI = "QAM16 RNTI";

        // ue-rs 64QAM
        public const string QAM64UERSActive = "QAM64 UE-RS Active";
        public const string QAM64UERSInclude = "QAM64 UE-RS Include";
        public const string QAM64UERSBoost = "QAM64 UE-RS Power Boost";
        public const string QAM64UERSTxPortNo = "QAM64 UE-RS Tx Port Number";
        public const string QAM64UERSNScId = "QAM64 UE-RS NScId";
        public const string QAM64RNTI = "QAM64 RNTI";

        // 256QAM
        public const string QAM256CW0PowerBoostDisp = "CW0 256QAM Power Boost";
        public const string QAM256CW1PowerBoostDisp = "CW1 256QAM Power Boost";
        public const string QAM256PerAntennaEpreDisp = "PDSCH 256QAM EPRE";
        public const string QAM256CW0EnabledDisp = "CW0 256QAM Enable";
        public const string QAM256CW1EnabledDisp = "CW1 256QAM Enable";

        // ue-rs 256QAM
        public const string QAM256UERSActive = "QAM256 UE-RS Active";
        public const string QAM256UERSInclude = "QAM256 UE-RS Include";
        public const string QAM256UERSBoost = "QAM256 UE-RS Power Boost";
        public const string QAM256UERSTxPortNo = "QAM256 UE-RS Tx Port Number";
        public const string QAM256UERSNScId = "QAM256 UE-RS NScId";
        public const string QAM256RNTI = "QAM256 RNTI";

        // Per User ue-rs strings
        public const string DlUserRNTIArrayDisp = "DL User, RNTI";
        public const string DlUserUERSIncludeArrayDisp = "DL User, UE-RS Include";
        public const string DlUserUERSActiveArrayDisp = "DL User, UE-RS Active";
        public const string DlUserUERSPowerBoostArrayDisp = "DL User, UE-RS Power Boost";
        public const string DlUserUERSTxPortNumberArrayDisp = "DL User, UE-RS TxPortNo";
        public const string DlUserUERSNScIdArrayDisp = "DL User, UE-RS NScId";
        /// <summary>
        /// The labels from here to the end of the region carry no link prefix and cover antenna
        /// geometry, carrier and DCI settings.
        /// </summary>
        public const string UersWeightsCompensateChannelResponse = "Compensate Channel Response for UERS";
        public const string AntennaElementSpacing = "Ant Element Spacing";
        public const string NumElementsPerAntennaGroup = "Number of Ant Elements";
        /// <summary>
        /// Same text as IsCarrierAllocated, so the two constants are one interned string. Code that
        /// compares labels by value cannot tell them apart.
        /// </summary>
        public const string CarrierAllocated = "Carrier Allocated";
        public const string TransmissionModeInclude = "TransmissionMode Include";
        public const string DciFormat1Format1ADetect = "Dci Format1 Format1A Detect";
        public const string ULBWForDciDecoding = "UL BW For Dci Decoding";
        #endregion

        #region Up Link User Strings

        // PUSCH,PUCCH,PRACH, SRS Includes strings
        public const string PUSCHUserIncludeArrayDisp = "UL User, PUSCH Include";
        public const string PUSCHUserDmrsIncludeArrayDisp = "UL User, PUSCH DMRS Include";
        public const string PUCCHUserIncludeArrayDisp = "UL User, PUCCH Include";
        public const string PUCCHUserDmrsIncludeArrayDisp = "UL User, PUCCH DMRS Include";
        public const string PRACHUserIncludeArrayDisp = "UL User, PRACH Include";
        public const string SRSUserIncludeArrayDisp = "UL User, SRS Include";

        public const string PUSCHAutoIncludeDisp = "UL Auto, PUSCH Include";
        public const string PUSCHAutoDmrsIncludeDisp = "UL Auto, PUSCH DMRS Include";
        public const string PUCCHAutoIncludeDisp = "UL Auto, PUCCH Include";
        public const string PUCCHAutoDmrsIncludeDisp = "UL Auto, PUCCH DMRS Include";
        public const string PRACHAutoIncludeDisp = "UL Auto, PRACH Include";
        public const string SRSAutoIncludeDisp = "UL Auto, SRS Include";

        // UplinkAutoDetectUserSetting User
        public const string UlUserCellIdArrayDisp = "UL User, Cell ID";
        public const string UlUserRNTIArrayDisp = "UL User, RNTI";
        public const string UlUserSysFrameNoArrayDisp = "UL User, System Frame Num";
        public const string UlUserGroupHoppingArrayDisp = "UL User, Group Hopping";
        public const string UlUserSeqHoppingArrayDisp = "UL User, Seq Hopping";

        // UplinkAutoDetectUserSetting Auto
        public const string UlAutoCellIdDisp = "UL Auto, Cell ID";
        public const string UlAutoRNTIDisp = "UL Auto, RNTI";
        public const string UlAutoSysFrameNoDisp = "UL Auto, System Frame Num";
        public const string UlAutoGroupHoppingDisp = "UL Auto, Group Hopping";
        public const string UlAutoSeqHoppingDisp = "UL Auto, Seq Hopping";
        public const string UlAutoDetectPowerLevelsDisp = "UL Auto, Detect Pow Level";

        // Up Link Users
        // Max Users
        public const string UlUserCountDisp = "Uplink Number of Users";
        public const string UlUserIndexDisp = "Uplink Index of Users";
        /// <summary>
        /// Slot count and index labels per user, one pair for PUSCH and one for PUCCH.
        /// </summary>
        public const string UlPuschSlotCountArrayDisp = "UL User, Num of PUSCH Slots";
        public const string UlPuschSlotIndexArrayDisp = "UL User, Index of PUSCH Slots";
        public const string UlPucchSlotCountArrayDisp = "UL User, Num of PUCCH Slots";
        public const string UlPucchSlotIndexArrayDisp = "UL User, Index of PUCCH Slots";

        //PUSCH 
        #region PUSCH

        // Auto PUSCH Setting
        public const string UlAutoPuschActiveDisp = "UL Auto, PUSCH Active";
        /// <summary>
        /// Its text equals that of UlUserPuschUseChParamsArrayDisp. Both constants resolve to
        /// 'PUSCH Auto Calc Params', so the label alone does not show whether it is the auto or the
        /// per-user setting.
        /// </summary>
        public const string UlAutoPuschUseChParamsDisp = "PUSCH Auto Calc Params";
        public const string UlAutoPuschNDmrs1Disp = "UL Auto, PUSCH nDMRS1";
        public const string UlAutoPuschNDmrs2Disp = "UL Auto, PUSCH nDMRS2";
        public const string UlAutoPuschDeltaSSDisp = "UL Auto, PUSCH Delta SS";
        public const string UlAutoPuschFreqHoppingDisp = "UL Auto, PUSCH Freq Hopping";
        public const string UlAutoPuschFreqHopOffsetDisp = "UL Auto, PUSCH Freq Hop Offset";
        public const string UlAutoPuschFreqHopNsbDisp = "UL Auto, PUSCH Freq Hop Nsb";
        public const string UlAutoPuschSyncSlotDisp = "UL Auto, PUSCH Sync Slot";
        public const string UlAutoPuschAutoSyncDisp = "UL Auto, PUSCH Auto Sync";
        public const string UlAutoPuschRBStartDisp = "UL Auto, PUSCH RB Start";
        public const string UlAutoPuschRBEndDisp = "UL Auto, PUSCH RB End";
        public const string UlAutoPuschPowerBoostDisp = "UL Auto, PUSCH Power Boost";
        public const string UlAutoPuschDmrsGroupDisp = "UL Auto, PUSCH DMRS Group";
        public const string UlAutoPuschDmrsSeqDisp = "UL Auto, PUSCH DMRS Seq";
        public const string UlAutoPuschDmrsCyclicShiftDisp = "UL Auto, PUSCH DMRS CS";
        /// <summary>
        /// Text is 'PUSCH DMRS Power Boost', while the per-user form reads 'PUSCH DMRS Pow Boost'.
        /// The auto and per-user labels differ here in wording, not only in prefix.
        /// </summary>
        public const string UlAutoPuschDmrsPowerBoostDisp = "PUSCH DMRS Power Boost";
        public const string UlAutoPuschModTypeDisp = "UL Auto, PUSCH Modulation Format";
        public const string UlAutoPuschUseCSFromDCIDisp = "UL Auto, PUSCH Use CS From Dci";
        public const string UlAutoPuschCSFieldFromDCIDisp = "UL Auto, PUSCH CS Field";
        public const string UlAutoPuschLayerIdxDisp = "UL Auto, PUSCH Layer Index";
        public const string UlAutoPuschOccDisp = "UL Auto, PUSCH OCC";
        // Up Link User PUSCH
        public const string UlUserPuschActiveArrayDisp = "UL User, PUSCH Active";
        /// <summary>
        /// Same text as UlAutoPuschUseChParamsDisp.
        /// </summary>
        public const string UlUserPuschUseChParamsArrayDisp = "PUSCH Auto Calc Params";
        public const string UlUserPuschNDmrs1ArrayDisp = "UL User, PUSCH nDMRS1";
        public const string UlUserPuschNDmrs2ArrayDisp = "UL User, PUSCH nDMRS2";
        public const string UlUserPuschDeltaSSArrayDisp = "UL User, PUSCH Delta SS";
        public const string UlUserPuschFreqHoppingArrayDisp = "UL User, PUSCH Freq Hopping";
        public const string UlUserPuschFreqHopOffsetArrayDisp = "UL User, PUSCH Freq Hop Offset";
        public const string UlUserPuschFreqHopNsbArrayDisp = "UL User, PUSCH Freq Hop Nsb";
        public const string UlUserPuschSyncSlotArrayDisp = "UL User, PUSCH Sync Slot";
        public const string UlUserPuschAutoSyncArrayDisp = "UL User, PUSCH Auto Sync";
        public const string UlUserPuschRBStartArrayDisp = "UL User, PUSCH RB Start";
        /// <summary>
        /// Most partner labels in this block append ' Cpl'. The DMRS sequence, cyclic shift and
        /// power boost partners append ' Couple' instead. A partner built by string concatenation
        /// has to use the suffix that each label actually carries.
        /// </summary>
        public const string UlUserPuschRBStartCoupleArrayDisp = "UL User, PUSCH RB Start Cpl";
        public const string UlUserPuschRBEndArrayDisp = "UL User, PUSCH RB End";
        public const string UlUserPuschRBEndCoupleArrayDisp = "UL User, PUSCH RB End Cpl";
        public const string UlUserPuschModTypeArrayDisp = "UL User, PUSCH Mod Type";
        public const string UlUserPuschModTypeCoupleArrayDisp = "UL User, PUSCH Mod Type Cpl";
        public const string UlUserPuschPowerBoostArrayDisp = "UL User, PUSCH Pow Boost";
        public const string UlUserPuschPowerBoostCoupleArrayDisp = "UL User, PUSCH Pow Boost Cpl";
        public const string UlUserPuschDmrsGroupArrayDisp = "UL User, PUSCH DMRS Group";
        /// <summary>
        /// The DMRS group, sequence, cyclic shift and power boost labels, and their partners, have
        /// no 'UL User, ' prefix.
        /// </summary>
        public const string UlUserPuschDmrsGroupCoupleArrayDisp = "PUSCH DMRS Group Cpl";
        public const string UlUserPuschDmrsSeqArrayDisp = "UL User, PUSCH DMRS Seq";
        public const string UlUserPuschDmrsSeqCoupleArrayDisp = "PUSCH DMRS Seq Couple";
        public const string UlUserPuschDmrsCyclicShiftArrayDisp = "PUSCH DMRS Cyclic Shift";
        public const string UlUserPuschDmrsCyclicShiftCoupleArrayDisp = "PUSCH DMRS CS Couple";
        public const string UlUserPuschDmrsPowerBoostArrayDisp = "PUSCH DMRS Pow Boost";
        public const string UlUserPuschDmrsPowerBoostCoupleArrayDisp = "PUSCH DMRS Pow Boost Couple";
        public const string UlUserPuschMirroringArrayDisp = "UL User, PUSCH Mirroring";
        public const string UlUserPuschMirroringCoupleArrayDisp = "UL User, PUSCH Mirroring Cpl";
        public const string UlUserPuschUseCSFromDCIArrayDisp = "UL User, PUSCH Use CS From Dci";
        public const string UlUserPuschCSFieldFromDCIArrayDisp = "UL User, PUSCH CS Field";
        public const string UlUserPuschLayerIdxArrayDisp = "UL User, PUSCH Layer Index";
        public const string UlUserPuschOccArrayDisp = "UL User, PUSCH OCC";

        // Up Link Slot PUSCH
        public const string UlPuschSlotRbStartDisp = "UL User, PUSCH Slot RB Start";
        public const string UlPuschSlotRbEndDisp = "UL User, PUSCH Slot RB End";
        public const string UlPuschSlotSlotStartDisp = "PUSCH Slot, Slot Start";
        public const string UlPuschSlotModTypeDisp = "UL User, PUSCH Slot Mod Type";
        public const string UlPuschSlotPowerBoostDisp = "UL User, PUSCH Slot Pow Boost";
        public const string UlPuschSlotDmrsGroupDisp = "PUSCH Slot DMRS Group";
        public const string UlPuschSlotDmrsSeqDisp = "UL User, PUSCH Slot DMRS Seq";
        public const string UlPuschSlotDmrsCyclicShiftDisp = "UL User, PUSCH Slot DMRS CS";
        public const string UlPuschSlotDmrsPowerBoostDisp = "PUSCH Slot DMRS Pow Boost";
        public const string UlPuschSlotMirroringDisp = "UL User, PUSCH Slot Mirroring";

        #endregion 

        //PUCCH
        #region PUCCH

        public const string UlAutoPucchActiveDisp = "UL Auto, PUCCH Active";
        /// <summary>
        /// Same text as UlUserPucchUseChParamsArrayDisp: both are 'PUCCH Auto Calc Params'.
        /// </summary>
        public const string UlAutoPucchUseChParamsDisp = "PUCCH Auto Calc Params";
        public const string UlAutoPucchNRB2Disp = "UL Auto, PUCCH Nrb2";
        public const string UlAutoPucchNCS1Disp = "UL Auto, PUCCH Ncs1";
        public const string UlAutoPucchN1Disp = "UL Auto, N PUCCH 1";
        public const string UlAutoPucchN2Disp = "UL Auto, N PUCCH 2";
        public const string UlAutoPucchN3Disp = "UL Auto, N PUCCH 3";
        
        public const string UlAutoPucchDeltaShiftDisp = "UL Auto, PUCCH Shift";
        public const string UlAutoPucchSyncSlotDisp = "UL Auto, PUCCH Sync Slot";
        public const string UlAutoPucchAutoSyncDisp = "UL Auto, PUCCH Auto Sync";
        public const string UlAutoPucchFirstRBDisp = "UL Auto, PUCCH First RB";
        public const string UlAutoPucchFormatDisp = "UL Auto, PUCCH Format";
        /// <summary>
        /// The auto label spells out 'Cyclic Shift'. The per-user partner label shortens it to 'CS
        /// Cpl', while the base per-user label keeps the full words.
        /// </summary>
        public const string UlAutoPucchCyclicShiftDisp = "UL Auto, PUCCH Cyclic Shift";
        public const string UlAutoPucchOSDisp = "UL Auto, PUCCH OS";
        public const string UlAutoPucchPowerBoostDisp = "UL Auto, PUCCH Pow Boost";
        public const string UlAutoPucchDmrsGroupDisp = "UL Auto, PUCCH DMRS Group";
        public const string UlAutoPucchDmrsPowerBoostDisp = "PUCCH DMRS Power Boost";

        public const string UlAutoPucchAutoDetectDisp = "UL Auto, PUCCH Auto Det Fmt";

        // Uplink Array

        public const string UlUserPucchActiveArrayDisp = "UL User, PUCCH Active";
        public const string UlUserPucchUseChParamsArrayDisp = "PUCCH Auto Calc Params";
        public const string UlUserPucchNRB2ArrayDisp = "UL User, PUCCH Nrb2";
        public const string UlUserPucchNCS1ArrayDisp = "UL User, PUCCH Ncs1";
        public const string UlUserPucchN1ArrayDisp = "UL User, N PUCCH 1";
        /// <summary>
        /// Partner labels for N1 and N3 append ' Cpl'. N2 has no partner in this block.
        /// </summary>
        public const string UlUserPucchN1CoupleArrayDisp = "UL User, N PUCCH 1 Cpl";
        public const string UlUserPucchN3ArrayDisp = "UL User, N PUCCH 3";
        public const string UlUserPucchN3CoupleArrayDisp = "UL User, N PUCCH 3 Cpl";
        public const string UlUserPucchN2ArrayDisp = "UL User, N PUCCH 2";
        public const string UlUserPucchDeltaShiftArrayDisp = "UL User, PUCCH Shift";
        public const string UlUserPucchSyncSlotArrayDisp = "UL User, PUCCH Sync Slot";
        public const string UlUserPucchAutoSyncArrayDisp = "UL User, PUCCH Auto Sync";
        public const string UlUserPucchFirstRBArrayDisp = "UL User, PUCCH First RB";
        public const string UlUserPucchFirstRBCoupleArrayDisp = "UL User, PUCCH First RB Cpl";
        public const string UlUserPucchFormatArrayDisp = "UL User, PUCCH Format";
        public const string UlUserPucchFormatCoupleArrayDisp = "UL User, PUCCH Format Cpl";
        public const string UlUserPucchCyclicShiftArrayDisp = "UL User, PUCCH Cyclic Shift";
        public const string UlUserPucchCyclicShiftCoupleArrayDisp = "UL User, PUCCH CS Cpl";
        public const string UlUserPucchOSArrayDisp = "UL User, PUCCH OS";
        public const string UlUserPucchOSCoupleArrayDisp = "UL User, PUCCH OS Cpl";
        public const string UlUserPucchPowerBoostArrayDisp = "UL User, PUCCH Pow Boost";
        public const string UlUserPucchPowerBoostCoupleArrayDisp = "UL User, PUCCH Pow Boost Cpl";
        public const string UlUserPucchDmrsGroupArrayDisp = "UL User, PUCCH DMRS Group";
        /// <summary>
        /// The DMRS partner labels append ' Couple' and start with 'PUCCH' rather than 'UL User, ',
        /// matching the PUSCH DMRS pattern above.
        /// </summary>
        public const string UlUserPucchDmrsGroupCoupleArrayDisp = "PUCCH DMRS Group Couple";
        public const string UlUserPucchDmrsPowerBoostArrayDisp = "PUCCH DMRS Power Boost";
        public const string UlUserPucchDmrsPowerBoostCoupleArrayDisp = "PUCCH DMRS Pow Boost Couple";

        // ULUserSlotSCSR Array
        public const string UlPucchSlotFirstRbDisp = "UL User, PUCCH Slot First RB";
        public const string UlPucchSlotSlotStartDisp = "PUCCH Slot, Slot Start";
        public const string UlPucchSlotFormatDisp = "UL User, PUCCH Slot Format";
        public const string UlPucchSlotCyclicShiftDisp = "UL User, PUCCH Slot CS";
        public const string UlPucchSlotOSDisp = "UL User, PUCCH Slot OS";
        public const string UlPucchSlotPowerBoostDisp = "UL User, PUCCH Slot Pow Boost";
        public const string UlPucchSlotDmrsGroupDisp = "PUCCH Slot DMRS Group";
        public const string UlPucchSlotDmrsPowerBoostDisp = "PUCCH Slot DMRS Pow Boost";
        public const string UlPucchSlotN1Disp = "UL User, PUCCH Slot N1";
        public const string UlPucchSlotN3Disp = "UL User, PUCCH Slot N3";
        #endregion

        //PRACH
        #region PRACH

        public const string UlAutoPrachActiveDisp = "UL Auto, PRACH Active";
        public const string UlAutoPrachNRAprbDisp = "UL Auto, PRACH NRAprb";
        public const string UlAutoPrachConfigIdxDisp = "UL Auto, PRACH Config Index";
        public const string UlAutoPrachRootSeqIdxDisp = "UL Auto, PRACH Root Seq Index";
        public const string UlAutoPrachCSSetDisp = "UL Auto, PRACH CS Set";
        public const string UlAutoPrachCSConfigDisp = "UL Auto, PRACH CS Config";
        public const string UlAutoPrachPreambleIDDisp = "UL Auto, PRACH Preamble ID";
        public const string UlAutoPrachPowerBoostDisp = "UL Auto, PRACH Power Boost";

        public const string UlUserPrachActiveArrayDisp = "UL User, PRACH Active";
        public const string UlUserPrachNRAprbArrayDisp = "UL User, PRACH NRAprb";
        public const string UlUserPrachConfigIdxArrayDisp = "UL User, PRACH Config Index";
        public const string UlUserPrachRootSeqIdxArrayDisp = "UL User, PRACH Root Seq Index";
        public const string UlUserPrachCSSetArrayDisp = "UL User, PRACH CS Set";
        public const string UlUserPrachCSConfigArrayDisp = "UL User, PRACH CS Config";
        public const string UlUserPrachPreambleIDArrayDisp = "UL User, PRACH Preamble ID";
        public const string UlUserPrachPowerBoostArrayDisp = "UL User, PRACH Power Boost";
        #endregion

        // SRS
        #region SRS
        // UplinkUserAutoSrs
        public const string UlAutoSRSActiveDisp = "UL Auto, SRS Active";
        public const string UlAutoSRSSyncSlotDisp = "UL Auto, SRS Sync Slot";
        public const string UlAutoSRSAutoSyncDisp = "UL Auto, SRS Auto Sync";
        public const string UlAutoSRSCyclicShiftDisp = "UL Auto, SRS Cyclic Shift";
        public const string UlAutoSRSBWConfigDisp = "UL Auto, SRS BW Config";
        public const string UlAutoSRSBandwidthDisp = "UL Auto, SRS Bandwidth";
        public const string UlAutoSRSSubCarrierOffsetDisp = "UL Auto, SRS Subcarrier Offset";
        public const string UlAutoSRSHoppingBWDisp = "UL Auto, SRS Hopping BW";
        public const string UlAutoSRSFreqDomainPositionDisp = "UL Auto, SRS Freq Domain Pos";
        public const string UlAutoSRSSubFrameConfigDisp = "UL Auto, SRS Subframe Config";
        public const string UlAutoSRSPowerBoostDisp = "UL Auto, SRS Power Boost";
        public const string UlAutoSRSConfigIdxDisp = "UL Auto, SRS Config Index";
        // UplinkUserArraySRS
        public const string UlUserSRSActiveArrayDisp = "UL User, SRS Active";
        public const string UlUserSRSSyncSlotArrayDisp = "UL User, SRS Sync Slot";
        public const string UlUserSRSAutoSyncArrayDisp = "UL User, SRS Auto Sync";
        public const string UlUserSRSCyclicShiftArrayDisp = "UL User, SRS Cyclic Shift";
        public const string UlUserSRSBWConfigArrayDisp = "UL User, SRS BW Config";
        public const string UlUserSRSBandwidthArrayDisp = "UL User, SRS Bandwidth";
        public const string UlUserSRSSubCarrierOffsetArrayDisp = "UL User, SRS Subcarrier Offset";
        public const string UlUserSRSHoppingBWArrayDisp = "UL User, SRS Hopping BW";
        public const string UlUserSRSFreqDomainPositionArrayDisp = "UL User, SRS Freq Domain Pos";
        public const string UlUserSRSSubFrameConfigArrayDisp = "UL User, SRS Subframe Config";
        public const string UlUserSRSPowerBoostArrayDisp = "UL User, SRS Power Boost";
        public const string UlUserSRSConfigIdxArrayDisp = "UL User, SRS Config Index";

        #endregion
        #endregion
        #region Down Link Settings strings

        // Equalizer and Sync
        public const string CpLengthModeDisp = "Cyclic Prefix Length";
        public const string ExtendFreqLockRangeDisp = "Extended Freq Lock Range";
        public const string EqTrainingDisp = "Equalizer Training";
        public const string EqTrainingMovingAvgDisp = "EQ Trng, Moving Average Filter";
        public const string EqTrainingMovingAvgLengthDisp = "EQ Training, MA Filter Len";
        public const string DLEqTrainMimoChFreqNormDisp = "DL MIMO Chan Freq Norm";
        /// <summary>
        /// The source line ends with trailing spaces after the semicolon, outside the string
        /// literal. They do not change the value.
        /// </summary>
        public const string ULEqTrainingModeDisp = "UL EQ Training Mode";      

        // Demodulation
        public const string SymTimeAdjModeDisp = "Symbol Timing Adjust";
        public const string SymTimeAdjustDisp = "User Symbol Timing Adjust";
        public const string EvmWindowLengthModeDisp = "EVM Window Length";
        public const string EvmWindowLengthSampDisp = "EVM Window Length Custom";
        public const string PowerBoostNormalizeDisp = "Power Boost Normalize";

        // Algorithm optimization
        public const string EvmMinimizationDisp = "EVM Minimization";
        public const string EvmMinimizationTimingDisp = "EVM Minimization by Timing";
        public const string EvmMinimizationFreqDisp = "EVM Minimization by Freq/Phase";
        public const string EvmMinimizationAmpDisp = "EVM Minimization by Amplitude";
        public const string EvmMinimizationIqOffsetDisp = "EVM Minimization by IQ Offset";
        public const string EvmMinimizationIqImbDisp = "EVM Min by IQ Imbalance";
        public const string IQImbalanceFreqCompDisp = "IQ Imbalance Frequency Compensation";
        public const string MultiCarrierFilterDisp = "Multi Carrier Filter";
        public const string PhaseNoiseOptDisp = "Phase Noise Opt";
        public const string EvmExcludeTranTimeDisp = "EVM Exclude Trans Time";
        #endregion

        #region Up Link Settings

        // UplinkCommon
        public const string ChannelConditionDisp = "UL Channel Condition";
        public const string FreqUlCenterDisp = "F_UL_Center";
        public const string FreqUlLowDisp = "F_UL_Low";
        public const string FreqUlHighDisp = "F_ UL_High";
        public const string HOMEnabledDisp = "Enable High Order Modulation";
        public const string PdschIqRefGenModeDisp = "PDSCH IQ Ref Mode";

        // Bit Error Rate
        public const string EnableBerDisp = "Uplink BER Test Enable";
        public const string BerOperationDisp = "Uplink BER Resync Mode";
        public const string BerOpLengthDisp = "Uplink BER Resync Length";
        public const string BerInitialSyncAutoDisp = "Uplink BER Initial Sync Auto";
        public const string NR5GManualSyncIndexDisp = "UL BER Initial Sync Location";
        public const string NR5GManualSyncFreqOffsetDisp = "Manual Freq Offset";
        public const string BerPNDataDisp = "Uplink BER PRBS Type";
        public const string BerPNSyncAutoDisp = "Uplink BER PRBS Sync Auto";
        public const string BerPNSyncInitStateDisp = "UL BER PRBS Sync Initial State";
        public const string BerDecoderEnableDisp = "UL BER Turbo Decoder Enable";
        public const string BerDecoderConfigDisp = "UL BER Turbo Decoder Conf";
        public const string BerDecoderIterDisp = "UL BER Turbo Decoder Iteration";
        public const string NR5GResamplingRateDisp = "BER Oversampling Ratio";

        // Up Link Data For Save
        public const string BerFilePathDisp = "BER File Path";
        public const string BerFilenameDisp = "BER Filename";
        public const string BerFilenameQDisp = "BER Filename for Q Sequence";
        public const string BerFileIQSeparatedDisp = "BER Filename IQ Separated";
        public const string BerFileFormatDisp = "BER File Format";
        #endregion

        #region Results Summary
        // Error Vector Magnitude
        public const string EVMDisp = "EVM";
        public const string ResSymTimeAdjustDisp = "EVM Sym Time Adjust";
        public const string EVMPkDisp = "EVM Pk";
        public const string EVMPkIdxDisp = "EVM Pk Index";
        public const string EVMSubcarPkIdxDisp = "EVM Peak Sub Car Index";
        public const string DataEVMDisp = "Data EVM";
        /// <summary>
        /// The four modulation-specific EVM result labels share the form '3GPP-defined X EVM' and
        /// cover QPSK through 256QAM.
        /// </summary>
        public const string TgppQpskEVMDisp = "3GPP-defined QPSK EVM";
        public const string TgppQam16EVMDisp = "3GPP-defined 16QAM EVM";
        public const string TgppQam64EVMDisp = "3GPP-defined 64QAM EVM";
        public const string TgppQam256EVMDisp = "3GPP-defined 256QAM EVM";

        public const string RSEVMDisp = "RS EVM";
        public const string RSTxPowerDisp = "RS Tx Power";
        /// <summary>
        /// Trailing spaces after the semicolon here, and after SymClkErrDisp below, lie outside the
        /// literal and do not affect the values.
        /// </summary>
        public const string OSTxPowerDisp = "OFDM Symbol Tx Power";        

        public const string FreqErrDisp = "Freq Err";
        public const string SyncCorrDisp = "Sync Correlation";
        public const string ResSyncTypeDisp = "Sync Type";
        public const string CommonTrackingErrorDisp = "Common Tracking Error";
        public const string SymClkErrDisp = "Symbol Clock Error";        
        public const string TimeOffsetDisp = "Time Offset";
        public const string IQOffsetDisp = "IQ Offset";
        public const string IQGainImbalanceDisp = "IQ Gain Imbalance";
        public const string IQQuadErrorDisp = "IQ Quad. Error";
        public const string IQTimingSkewDisp = "IQ Timing Skew";

        // Formats
        public const string ResCpLengthModeDisp = "CP Length Mode";
        public const string ResCellIdGroSecDisp = "Cell ID Group/Sector";
        public const string ResCellIdDisp = "Cell ID";
        public const string ResPilotPRSDisp = "RS-OS / PRS";

        // Power results
        public const string RefRxPowerDisp = "Reference Signal Rx Power";
        public const string RefRxQualityDisp = "Reference Signal Rx Quality";

        public const string ResRSSIDisp = "Received Signal Strength Indicator";
        public const string ResChannelPowerDisp = "Channel Power";
        
        // Uplink Result Strings
        public const string InBandEmissionPassFailDisp = "In-band Emissions Result";
        public const string InBandEmissionMarginDisp = "In-band Emissions worst Margin";
        public const string InBandEmissionSlotDisp = "In-band Emissions worst Slot";
        public const string InBandEmissionRBDisp = "In-band Emissions worst RB";

        public const string SpectralFlatnessPassFailDisp = "Spectral Flatness Result";
        public const string SpectralFlatnessMarginDisp = "Spectral Flatness worst Margin";
        public const string SpectralFlatnessSlotDisp = "Spectral Flatness worst Slot";
        public const string SpectralFlatnessSCDisp = "Spectral Flatness worst Subcarrier";
        /// <summary>
        /// The two time-alignment labels share the prefix 'TAE (max)'. The parentheses are plain
        /// text here, since only braces are special in a format string.
        /// </summary>
        public const string TimeAlignmentErrorMax = "TAE (max)";
        public const string TimeAlignmentErrorMaxIsBetween = "TAE (max) is between";

        /// <summary>
        /// A category tag rather than a display label; its text is 'Component Carrier CC'.
        /// </summary>
        public const string CevmResultCategoryTag = "Component Carrier CC";
        #endregion

        #region Results BER
        /// <summary>
        /// The 'BER: ' prefix keeps these two distinct from the summary labels EVMDisp ('EVM') and
        /// FreqErrDisp ('Freq Err'). An exact match on 'EVM' never returns the BER form.
        /// </summary>
        public const string BerEVMDisp = "BER: EVM";
        public const string BerFreqErrDisp = "BER: Freq Err";
        /// <summary>
        /// Bit and block error results each come as a rate, a total count and an error count.
        /// </summary>
        public const string BerResultDisp = "Bit Error Rate";
        public const string BerTotalTestBitsDisp = "Total Test Bits";
        public const string BerErrorBitsDisp = "Error Bits";
        public const string BerBlerResultDisp = "Block Error Rate";
        public const string BerTotalBlocksDisp = "Total Test Blocks";
        public const string BerBlockErrorsDisp = "Error Blocks";
        public const string BerNumOfResyncDisp = "Num of Re-synchronization";
        public const string BerFirstSyncLocDisp = "Location of the First Frame Sync";
        #endregion

        #region SA 1663 SAMM strings
               
        public const string SammGeneralMeasEnableDisp = "Dummy";
        #endregion

        #region Result Setup


        /// <summary>
        /// Per-link result output selection labels, with a 'Set All' label for each link. The
        /// downlink selection label uses 'DL' while the uplink one spells out 'Uplink'.
        /// </summary>
        public const string DlResultSelectionArrayDisp = "DL Result Output Selection";
        public const string UlResultSelectionArrayDisp = "Uplink Result Output Selection";
        public const string DlSetAllResultsDisp = "Set All Dl Results";
        public const string UlSetAllResultsDisp = "Set All Ul Results";
        public const string BerResultSelectionArrayDisp = "BER Result Output Selection";

        #endregion

        #region Internal Common Variables

        /// <summary>
        /// The value ends with a space after 'Enable'. The space is part of the string, so an exact
        /// or ordinal comparison against 'Multi-Frame Analysis Enable' without it does not match.
        /// </summary>
        public const string MultiFrameAnalysisEnabledDisp = "Multi-Frame Analysis Enable ";
        #endregion

        public const string PHICHMiDefinitionDisp = "DL, PHICH Mi Definition";

        /// <summary>
        /// Its text, 'UL Auto, SRS MaxUpPTS', is identical to that of UlAutoSRSMaxUpPTS. Both
        /// constants are the same interned string despite their different name casing.
        /// </summary>
        public const string ULAutoSrsMaxUpPTS = "UL Auto, SRS MaxUpPTS";
        /// <summary>
        /// Frame index labels for a DL user, its allocation, and the couple form. The couple form
        /// appends ' Couple' to the per-user text.
        /// </summary>
        public const string DlUserFrameIndexArrayDisp = "DL User, Frame Index";
        public const string DlAllocCFrameIndexDisp = "DL User, Alloc Frame Index";
        public const string DlUserFrameIndexCoupleArrayDisp = "DL User, Frame Index Couple";

        public const string UlAutoPrachSyncResource = "UL Auto, PRACH Sync Resource";
        /// <summary>
        /// The per-user text drops 'PRACH', so it reads 'UL User, Sync Resource' while the auto
        /// label reads 'UL Auto, PRACH Sync Resource'.
        /// </summary>
        public const string UlUserPrachSyncResourceArray = "UL User, Sync Resource";

        public const string UlAutoSRSMaxUpPTS = "UL Auto, SRS MaxUpPTS";
        public const string UlUserSRSMaxUpPTSArray = "UL User, SRS MaxUpPTS";

        /// <summary>
        /// These slot-1 labels have no space after the comma ('UL Auto,SRS'), while the slot-6 pair
        /// below has one. A prefix match on 'UL Auto, SRS' finds the slot-6 labels but not these.
        /// </summary>
        public const string UlAutoSRSNraS1 = "UL Auto,SRS Nra for Slot1";
        public const string UlUserSRSNraS1Array = "UL User,SRS Nra for Slot1";

        public const string UlAutoSRSNraS6 = "UL Auto, SRS Nra for Slot6";
        public const string UlUserSRSNraS6Array = "UL User, SRS Nra for Slot6";

        /// <summary>
        /// Unlike most labels, this one has no Disp suffix in its member name and no link prefix in
        /// its text.
        /// </summary>
        public const string OppositeDirectionPresent = "Opposite Direction Present";
    }
}
