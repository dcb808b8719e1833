/*
 * Defines a flat set of string constants, each the name of one dependency-info entry, grouped by
 * the setting they go with. The class has no state and no methods, so no call order applies;
 * callers only read the constants. Because they are const, C# copies each value into every
 * assembly that uses it at compile time, so a changed value takes effect in those callers only
 * after they are rebuilt.
 */
using System.Web;

namespace BriroDor.Measurements
{
    public static partial class LteCevmNameStringDepInfo
    {
        /// <summary>
        /// The value carries a Cevm prefix that the identifier lacks, so code that compares against
        /// the raw string must use the prefixed form.
        /// </summary>
        public const string ModeBWDepInfo = "CevmModeBWDepInfo";
        /// <summary>
        /// Here the value differs from the identifier by more than a prefix: InfoBwDepInfo holds
        /// "CevmSpanDepInfo". A text search for the identifier will not find places that use the
        /// literal string, and the reverse.
        /// </summary>
        public const string InfoBwDepInfo = "CevmSpanDepInfo";
        /// <summary>
        /// Most values from here on are spelled exactly like their identifiers. Keeping that match
        /// lets a string seen at run time be traced straight back to its constant.
        /// </summary>
        public const string CevmUlDlAllocDepInfo = "CevmUlDlAllocDepInfo";
        public const string CevmDwGPUpLenConfigDepInfo = "CevmDwGPUpLenConfigDepInfo";
        public const string MeasMethodDepInfo = "MeasMethodDepInfo";
        public const string ResLenInSlotsDepInfo = "ResLenInSlotsDepInfo";
        public const string MeasIntInSlotsDepInfo = "MeasIntInSlotsDepInfo";
        public const string MeasIntInSymbolsDepInfo = "MeasIntInSymbolsDepInfo";
        public const string MeasOffsetInSlotsDepInfo = "MeasOffsetInSlotsDepInfo";
        public const string MeasOffsetInSymbolsDepInfo = "MeasOffsetInSymbolsDepInfo";
        public const string AnalysisBoundaryDepInfo = "AnalysisBoundaryDepInfo";
        public const string MultiCarrierFilterDepInfo = "MultiCarrierFilterDepInfo";

        public const string UlSyncTypeDepInfo = "UlSyncTypeDepInfo";

        /// <summary>
        /// From here through the SRS pair, each of four groups gets an Auto...Active name paired
        /// with an ...AutoInclude name. The casing of the group name varies between pairs (PUSCH,
        /// Pucch, Prach, SRS), so copy each string exactly rather than building it from a pattern.
        /// </summary>
        public const string UlAutoPuschActiveDepInfo = "UlAutoPuschActiveDepInfo";
        public const string PUSCHAutoIncludeDepInfo = "PUSCHAutoIncludeDepInfo";

        public const string UlAutoPucchActiveDepInfo = "UlAutoPucchActiveDepInfo";
        public const string PucchAutoIncludeDepInfo = "PucchAutoIncludeDepInfo";

        public const string UlAutoPrachActiveDepInfo = "UlAutoPrachActiveDepInfo";
        public const string PrachAutoIncludeDepInfo = "PrachAutoIncludeDepInfo";

        public const string UlAutoSRSActiveDepInfo = "UlAutoSRSActiveDepInfo";
        public const string SRSAutoIncludeDepInfo = "SRSAutoIncludeDepInfo";

        /// <summary>
        /// The per-user counterparts of the pairs above carry an Array suffix. Only the PUSCH group
        /// has a third name, for Dmrs include, so the four groups are not symmetric.
        /// </summary>
        public const string UlUserPuschActiveArrayDepInfo = "UlUserPuschActiveArrayDepInfo";
        public const string PUSCHUserIncludeArrayDepInfo = "PUSCHUserIncludeArrayDepInfo";
        public const string PUSCHUserDmrsIncludeArrayDepInfo = "PUSCHUserDmrsIncludeArrayDepInfo";

        public const string UlUserPucchActiveArrayDepInfo = "UlUserPucchActiveArrayDepInfo";
        public const string PucchUserIncludeArrayDepInfo = "PucchUserIncludeArrayDepInfo";

        public const string UlUserPrachActiveArrayDepInfo = "UlUserPrachActiveArrayDepInfo";
        public const string PrachUserIncludeArrayDepInfo = "PrachUserIncludeArrayDepInfo";

        public const string UlUserSRSActiveArrayDepInfo = "UlUserSRSActiveArrayDepInfo";
        public const string SRSUserIncludeArrayDepInfo = "SRSCHUserIncludeArrayDepInfo";

        public const string AcquisitionModeDepInfo = "AcquisitionModeDepInfo";
        
        /// <summary>
        /// One bitmask name sits beside separate include names for modes 1 through 9 and two
        /// general names.
        /// </summary>
        public const string TransmissionModeIncludeBitMaskDepInfo = "TransmissionModeIncludeBitMaskDepInfo";
        public const string GeneralTMIncludeDepInfo = "GeneralTMIncludeDepInfo";
        public const string TransmissionMode1IncludeDepInfo = "TransmissionMode1IncludeDepInfo";
        public const string TransmissionMode2IncludeDepInfo = "TransmissionMode2IncludeDepInfo";
        public const string TransmissionMode3IncludeDepInfo = "TransmissionMode3IncludeDepInfo";
        public const string TransmissionMode4IncludeDepInfo = "TransmissionMode4IncludeDepInfo";
        public const string TransmissionMode5IncludeDepInfo = "TransmissionMode5IncludeDepInfo";
        public const string TransmissionMode6IncludeDepInfo = "TransmissionMode6IncludeDepInfo";
        public const string TransmissionMode7IncludeDepInfo = "TransmissionMode7IncludeDepInfo";
        public const string TransmissionMode8IncludeDepInfo = "TransmissionMode8IncludeDepInfo";
        public const string TransmissionMode9IncludeDepInfo = "TransmissionMode9IncludeDepInfo";
        /// <summary>
        /// GeneralTransmissionModeIncludeDepInfo and GeneralTMIncludeDepInfo are distinct strings,
        /// so one cannot stand in for the other where names are matched.
        /// </summary>
        public const string GeneralTransmissionModeIncludeDepInfo = "GeneralTransmissionModeIncludeDepInfo";
        
        public const string TddConfigRelativeToComponentCarrierDepInfo = "TddConfigRelativeToComponentCarrierDepInfo";
        public const string CarrierNonAllocatedDepInfo = "CarrierNonAllocatedDepInfo";

        /// <summary>
        /// CellIdDepInfo, NewCellIdModeDepInfo and CellIdModeDepInfo below are three separate
        /// names; the two mode names differ only by the New prefix.
        /// </summary>
        public const string CellIdDepInfo = "CellIdDepInfo";
        public const string NewCellIdModeDepInfo = "NewCellIdModeDepInfo";

        public const string DLSyncTypeDepInfo = "DLSyncTypeDepInfo";
        public const string CellIdModeDepInfo = "CellIdModeDepInfo";
        public const string DlPilotPRSTypeDepInfo = "DlPilotPRSTypeDepInfo";

        public const string DLAutoUserCountDepInfo = "DLAutoUserCountDepInfo";
        public const string HOMEnabledDepInfo = "HOMEnabledDepInfo";

        public const string EqTrainingDepInfo = "EqTrainingDepInfo";

        public const string NumTxAntennaDepInfo = "NumTxAntennaDepInfo";
        
        /// <summary>
        /// The Dl names from here come as Auto/User pairs for precoding, code word count and
        /// codebook index, the same split into an Auto name and a User name used by the groups
        /// above.
        /// </summary>
        public const string DlAutoPrecodingDepInfo = "DlAutoPrecodingDepInfo";
        public const string DlUserPrecodingDepInfo = "DlUserPrecodingDepInfo";

        public const string DlAutoNumCodeWordsDepInfo = "DlAutoNumCodeWordsDepInfo";
        public const string DlUserNumCodeWordsDepInfo = "DlUserNumCodeWordsDepInfo";

        public const string DlAutoCodeBookIndexDepInfo = "DlAutoCodeBookIndexDepInfo";
        public const string DlUserCodeBookIndexDepInfo = "DlUserCodeBookIndexDepInfo";

        /// <summary>
        /// RbAutoDetectEnabledDepInfo has no Dl prefix, while DlRbAutoDetectModeDepInfo does, so
        /// the two do not share a common stem.
        /// </summary>
        public const string RbAutoDetectEnabledDepInfo = "RbAutoDetectEnabledDepInfo";
        public const string DlRbAutoDetectModeDepInfo = "DlRbAutoDetectModeDepInfo";
        public const string MultiFrameAnalysisEnabledDepInfo = "MultiFrameAnalysisEnabledDepInfo";

        public const string UlAutoGroupHoppingDepInfo = "UlAutoGroupHoppingDepInfo";
        public const string UlAutoSeqHoppingDepInfo = "UlAutoSeqHoppingDepInfo";

        /// <summary>
        /// Four modulation orders, QPSK through QAM256, each get an Active name and an Include
        /// name, the same pairing used for the groups above.
        /// </summary>
        public const string QPSKUERSActiveDepInfo = "QPSKUERSActiveDepInfo";
        public const string QPSKUERSIncludeDepInfo = "QPSKUERSIncludeDepInfo";

        public const string QAM16UERSActiveDepInfo = "QAM16UERSActiveDepInfo";
        public const string QAM16UERSIncludeDepInfo = "QAM16UERSIncludeDepInfo";

        public const string QAM64UERSActiveDepInfo = "QAM64UERSActiveDepInfo";
        public const string QAM64UERSIncludeDepInfo = "QAM64UERSIncludeDepInfo";

        public const string QAM256UERSActiveDepInfo = "QAM256UERSActiveDepInfo";
        public const string QAM256UERSIncludeDepInfo = "QAM256UERSIncludeDepInfo";

        /// <summary>
        /// These are the per-user array counterparts of the modulation pairs, following the same
        /// Active/Include split.
        /// </summary>
        public const string DlUserUERSActiveArrayDepInfo = "DlUserUERSActiveArrayDepInfo";
        public const string DlUserUERSIncludeArrayDepInfo = "DlUserUERSIncludeArrayDepInfo";

        /// <summary>
        /// The slot-count name heads a block of CoupleArray names: nine follow it here for PUSCH,
        /// and nine follow the Pucch slot-count name below.
        /// </summary>
        public const string UlPuschSlotCountArrayDepInfo = "UlPuschSlotCountArrayDepInfo";

        public const string UlUserPuschRBStartCoupleArrayDepInfo = "UlUserPuschRBStartCoupleArrayDepInfo";
        public const string UlUserPuschRBEndCoupleArrayDepInfo = "UlUserPuschRBEndCoupleArrayDepInfo";
        public const string UlUserPuschModTypeCoupleArrayDepInfo = "UlUserPuschModTypeCoupleArrayDepInfo";
        public const string UlUserPuschPowerBoostCoupleArrayDepInfo = "UlUserPuschPowerBoostCoupleArrayDepInfo";
        public const string UlUserPuschDmrsGroupCoupleArrayDepInfo = "UlUserPuschDmrsGroupCoupleArrayDepInfo";
        public const string UlUserPuschDmrsSeqCoupleArrayDepInfo = "UlUserPuschDmrsSeqCoupleArrayDepInfo";
        public const string UlUserPuschDmrsCyclicShiftCoupleArrayDepInfo = "UlUserPuschDmrsCyclicShiftCoupleArrayDepInfo";
        public const string UlUserPuschDmrsPowerBoostCoupleArrayDepInfo = "UlUserPuschDmrsPowerBoostCoupleArrayDepInfo";
        public const string UlUserPuschMirroringCoupleArrayDepInfo = "UlUserPuschMirroringCoupleArrayDepInfo";
                
        /// <summary>
        /// The Pucch block mirrors the PUSCH block's layout of one slot-count name followed by
        /// per-user CoupleArray names, but its fields differ, for example FirstRB and Format in
        /// place of RBStart and RBEnd.
        /// </summary>
        public const string UlPucchSlotCountArrayDepInfo = "UlPucchSlotCountArrayDepInfo";
        
        public const string UlUserPucchFirstRBCoupleArrayDepInfo = "UlUserPucchFirstRBCoupleArrayDepInfo";
        public const string UlUserPucchFormatCoupleArrayDepInfo = "UlUserPucchFormatCoupleArrayDepInfo";
        public const string UlUserPucchCyclicShiftCoupleArrayDepInfo = "UlUserPucchCyclicShiftCoupleArrayDepInfo";
        public const string UlUserPucchOSCoupleArrayDepInfo = "UlUserPucchOSCoupleArrayDepInfo";
        public const string UlUserPucchPowerBoostCoupleArrayDepInfo = "UlUserPucchPowerBoostCoupleArrayDepInfo";
        public const string UlUserPucchDmrsGroupCoupleArrayDepInfo = "UlUserPucchDmrsGroupCoupleArrayDepInfo";
        public const string UlUserPucchDmrsPowerBoostCoupleArrayDepInfo = "UlUserPucchDmrsPowerBoostCoupleArrayDepInfo";
        /// <summary>
        /// The N1 and N3 names close the Pucch block. A new per-user Pucch name added here would
        /// keep the UlUserPucch...CoupleArrayDepInfo form and must not repeat any value already in
        /// the class.
        /// </summary>
        public const string UlUserPucchN1CoupleArrayDepInfo = "UlUserPucchN1CoupleArrayDepInfo";
        public const string UlUserPucchN3CoupleArrayDepInfo = "UlUserPucchN3CoupleArrayDepInfo";

       
    }
}
