/*
 * Gathers the string keys that name each dependent-info item, as public const fields on a static
 * class so that every user shares one spelling. Because they are const, the strings can serve as
 * switch case labels and attribute arguments. Each value is also copied into the compiled code of
 * whatever uses it, so a changed string reaches other assemblies only once they are rebuilt. The @
 * verbatim prefix changes nothing here, since no value contains a backslash or quote; each key is
 * exactly the text shown.
 */
namespace BriroDor.Measurements
{
    // Measurements' DependentInfo Name Strings
    public static class NR5GEvmNameStringDepInfo
    {
        /// <summary>
        /// The key text carries a Cevm prefix that the field name lacks. Renaming a field leaves
        /// its key unchanged, while editing the string changes the key itself.
        /// </summary>
        public const string ModeBWDepInfo = @"CevmModeBWDepInfo";
        /// <summary>
        /// Here the field name and key text differ further: the key reads CevmSpanDepInfo.
        /// </summary>
        public const string InfoBwDepInfo = @"CevmSpanDepInfo";
        /// <summary>
        /// Measurement method, result length, interval and offset keys follow. Interval and offset
        /// each have a slot-based and a symbol-based variant.
        /// </summary>
        public const string MeasMethodDepInfo = @"MeasMethodDepInfo";
        public const string ResLenInSlotsDepInfo = @"ResLenInSlotsDepInfo";
        public const string MeasIntInSlotsDepInfo = @"MeasIntInSlotsDepInfo";
        public const string MeasIntInSymbolsDepInfo = @"MeasIntInSymbolsDepInfo";
        public const string MeasOffsetInSlotsDepInfo = @"MeasOffsetInSlotsDepInfo";
        public const string MeasOffsetInSymbolsDepInfo = @"MeasOffsetInSymbolsDepInfo";
        public const string AnalysisBoundaryDepInfo = @"AnalysisBoundaryDepInfo";
        public const string MultiCarrierFilterDepInfo = @"MultiCarrierFilterDepInfo";
        /// <summary>
        /// Uplink keys come in pairs per channel, an Active key followed by an Include key. They
        /// appear first for the automatic case and then for per-user entries whose names end in
        /// Array, where PUSCH also has a DMRS include array.
        /// </summary>
        public const string UlSyncTypeDepInfo = @"UlSyncTypeDepInfo";
        public const string UlAutoPuschActiveDepInfo = @"UlAutoPuschActiveDepInfo";
        public const string PUSCHAutoIncludeDepInfo = @"PUSCHAutoIncludeDepInfo";
        public const string UlAutoPucchActiveDepInfo = @"UlAutoPucchActiveDepInfo";
        public const string PucchAutoIncludeDepInfo = @"PucchAutoIncludeDepInfo";
        public const string UlAutoPrachActiveDepInfo = @"UlAutoPrachActiveDepInfo";
        public const string PrachAutoIncludeDepInfo = @"PrachAutoIncludeDepInfo";
        public const string UlAutoSRSActiveDepInfo = @"UlAutoSRSActiveDepInfo";
        public const string SRSAutoIncludeDepInfo = @"SRSAutoIncludeDepInfo";
        public const string UlUserPuschActiveArrayDepInfo = @"UlUserPuschActiveArrayDepInfo";
        public const string PUSCHUserIncludeArrayDepInfo = @"PUSCHUserIncludeArrayDepInfo";
        public const string PUSCHUserDmrsIncludeArrayDepInfo = @"PUSCHUserDmrsIncludeArrayDepInfo";
        public const string UlUserPucchActiveArrayDepInfo = @"UlUserPucchActiveArrayDepInfo";
        public const string PucchUserIncludeArrayDepInfo = @"PucchUserIncludeArrayDepInfo";
        public const string UlUserPrachActiveArrayDepInfo = @"UlUserPrachActiveArrayDepInfo";
        public const string PrachUserIncludeArrayDepInfo = @"PrachUserIncludeArrayDepInfo";
        public const string UlUserSRSActiveArrayDepInfo = @"UlUserSRSActiveArrayDepInfo";
        public const string SRSUserIncludeArrayDepInfo = @"SRSCHUserIncludeArrayDepInfo";
        /// <summary>
        /// Transmission-mode keys follow: one bit-mask key, a general include key, then one include
        /// key for each mode from 1 to 9.
        /// </summary>
        public const string AcquisitionModeDepInfo = @"AcquisitionModeDepInfo";
        public const string TransmissionModeIncludeBitMaskDepInfo = @"TransmissionModeIncludeBitMaskDepInfo";
        public const string GeneralTMIncludeDepInfo = @"GeneralTMIncludeDepInfo";
        public const string TransmissionMode1IncludeDepInfo = @"TransmissionMode1IncludeDepInfo";
        public const string TransmissionMode2IncludeDepInfo = @"TransmissionMode2IncludeDepInfo";
        public const string TransmissionMode3IncludeDepInfo = @"TransmissionMode3IncludeDepInfo";
        public const string TransmissionMode4IncludeDepInfo = @"TransmissionMode4IncludeDepInfo";
        public const string TransmissionMode5IncludeDepInfo = @"TransmissionMode5IncludeDepInfo";
        public const string TransmissionMode6IncludeDepInfo = @"TransmissionMode6IncludeDepInfo";
        public const string TransmissionMode7IncludeDepInfo = @"TransmissionMode7IncludeDepInfo";
        public const string TransmissionMode8IncludeDepInfo = @"TransmissionMode8IncludeDepInfo";
        public const string TransmissionMode9IncludeDepInfo = @"TransmissionMode9IncludeDepInfo";
        /// <summary>
        /// GeneralTransmissionModeIncludeDepInfo and GeneralTMIncludeDepInfo are separate keys,
        /// since their strings differ.
        /// </summary>
        public const string GeneralTransmissionModeIncludeDepInfo = @"GeneralTransmissionModeIncludeDepInfo";
        /// <summary>
        /// Downlink configuration keys follow. Several come as Auto and User pairs, such as
        /// precoding, codeword count and codebook index, with the Auto key listed first.
        /// </summary>
        public const string ConfigRelativeToComponentCarrierDepInfo = @"ConfigRelativeToComponentCarrierDepInfo";
        public const string CarrierNonAllocatedDepInfo = @"CarrierNonAllocatedDepInfo";
        /// <summary>
        /// CellIdDepInfo, NewCellIdModeDepInfo and CellIdModeDepInfo are three distinct keys.
        /// </summary>
        public const string CellIdDepInfo = @"CellIdDepInfo";
        public const string NewCellIdModeDepInfo = @"NewCellIdModeDepInfo";
        public const string DLSyncTypeDepInfo = @"DLSyncTypeDepInfo";
        public const string CellIdModeDepInfo = @"CellIdModeDepInfo";
        public const string DlPilotPRSTypeDepInfo = @"DlPilotPRSTypeDepInfo";
        public const string DLAutoUserCountDepInfo = @"DLAutoUserCountDepInfo";
        public const string HOMEnabledDepInfo = @"HOMEnabledDepInfo";
        public const string EqTrainingDepInfo = @"EqTrainingDepInfo";
        public const string NumTxAntennaDepInfo = @"NumTxAntennaDepInfo";
        public const string DlAutoPrecodingDepInfo = @"DlAutoPrecodingDepInfo";
        public const string DlUserPrecodingDepInfo = @"DlUserPrecodingDepInfo";
        public const string DlAutoNumCodeWordsDepInfo = @"DlAutoNumCodeWordsDepInfo";
        public const string DlUserNumCodeWordsDepInfo = @"DlUserNumCodeWordsDepInfo";
        public const string DlAutoCodeBookIndexDepInfo = @"DlAutoCodeBookIndexDepInfo";
        public const string DlUserCodeBookIndexDepInfo = @"DlUserCodeBookIndexDepInfo";
        /// <summary>
        /// RB auto-detection has both an enable key and a separate mode key.
        /// </summary>
        public const string RbAutoDetectEnabledDepInfo = @"RbAutoDetectEnabledDepInfo";
        public const string DlRbAutoDetectModeDepInfo = @"DlRbAutoDetectModeDepInfo";
        public const string MultiFrameAnalysisEnabledDepInfo = @"MultiFrameAnalysisEnabledDepInfo";
        /// <summary>
        /// Uplink group and sequence hopping keys sit here, between the downlink keys.
        /// </summary>
        public const string UlAutoGroupHoppingDepInfo = @"UlAutoGroupHoppingDepInfo";
        public const string UlAutoSeqHoppingDepInfo = @"UlAutoSeqHoppingDepInfo";
        /// <summary>
        /// Each modulation order (QPSK, 16QAM, 64QAM and 256QAM) has an Active key followed by its
        /// Include key. Per-user Active and Include array keys follow them.
        /// </summary>
        public const string QPSKUERSActiveDepInfo = @"QPSKUERSActiveDepInfo";
        public const string QPSKUERSIncludeDepInfo = @"QPSKUERSIncludeDepInfo";
        public const string QAM16UERSActiveDepInfo = @"QAM16UERSActiveDepInfo";
        public const string QAM16UERSIncludeDepInfo = @"QAM16UERSIncludeDepInfo";
        public const string QAM64UERSActiveDepInfo = @"QAM64UERSActiveDepInfo";
        public const string QAM64UERSIncludeDepInfo = @"QAM64UERSIncludeDepInfo";
        public const string QAM256UERSActiveDepInfo = @"QAM256UERSActiveDepInfo";
        public const string QAM256UERSIncludeDepInfo = @"QAM256UERSIncludeDepInfo";
        public const string DlUserUERSActiveArrayDepInfo = @"DlUserUERSActiveArrayDepInfo";
        public const string DlUserUERSIncludeArrayDepInfo = @"DlUserUERSIncludeArrayDepInfo";
        /// <summary>
        /// The PUSCH block starts with a slot-count array key, then has one CoupleArray key for
        /// each per-user PUSCH field: RB start and end, modulation, power boost, DMRS group,
        /// sequence, cyclic shift and power boost, and mirroring.
        /// </summary>
        public const string UlPuschSlotCountArrayDepInfo = @"UlPuschSlotCountArrayDepInfo";
        public const string UlUserPuschRBStartCoupleArrayDepInfo = @"UlUserPuschRBStartCoupleArrayDepInfo";
        public const string UlUserPuschRBEndCoupleArrayDepInfo = @"UlUserPuschRBEndCoupleArrayDepInfo";
        public const string UlUserPuschModTypeCoupleArrayDepInfo = @"UlUserPuschModTypeCoupleArrayDepInfo";
        public const string UlUserPuschPowerBoostCoupleArrayDepInfo = @"UlUserPuschPowerBoostCoupleArrayDepInfo";
        public const string UlUserPuschDmrsGroupCoupleArrayDepInfo = @"UlUserPuschDmrsGroupCoupleArrayDepInfo";
        public const string UlUserPuschDmrsSeqCoupleArrayDepInfo = @"UlUserPuschDmrsSeqCoupleArrayDepInfo";
        public const string UlUserPuschDmrsCyclicShiftCoupleArrayDepInfo = @"UlUserPuschDmrsCyclicShiftCoupleArrayDepInfo";
        public const string UlUserPuschDmrsPowerBoostCoupleArrayDepInfo = @"UlUserPuschDmrsPowerBoostCoupleArrayDepInfo";
        public const string UlUserPuschMirroringCoupleArrayDepInfo = @"UlUserPuschMirroringCoupleArrayDepInfo";
        /// <summary>
        /// The PUCCH block has the same shape: a slot-count array key, then CoupleArray keys for
        /// first RB, format, cyclic shift, OS, power boost, DMRS group and power boost, and the N1
        /// and N3 fields.
        /// </summary>
        public const string UlPucchSlotCountArrayDepInfo = @"UlPucchSlotCountArrayDepInfo";
        public const string UlUserPucchFirstRBCoupleArrayDepInfo = @"UlUserPucchFirstRBCoupleArrayDepInfo";
        public const string UlUserPucchFormatCoupleArrayDepInfo = @"UlUserPucchFormatCoupleArrayDepInfo";
        public const string UlUserPucchCyclicShiftCoupleArrayDepInfo = @"UlUserPucchCyclicShiftCoupleArrayDepInfo";
        public const string UlUserPucchOSCoupleArrayDepInfo = @"UlUserPucchOSCoupleArrayDepInfo";
        public const string UlUserPucchPowerBoostCoupleArrayDepInfo = @"UlUserPucchPowerBoostCoupleArrayDepInfo";
        public const string UlUserPucchDmrsGroupCoupleArrayDepInfo = @"UlUserPucchDmrsGroupCoupleArrayDepInfo";
        public const string UlUserPucchDmrsPowerBoostCoupleArrayDepInfo = @"UlUserPucchDmrsPowerBoostCoupleArrayDepInfo";
        public const string UlUserPucchN1CoupleArrayDepInfo = @"UlUserPucchN1CoupleArrayDepInfo";
        public const string UlUserPucchN3CoupleArrayDepInfo = @"UlUserPucchN3CoupleArrayDepInfo";
    }
}
