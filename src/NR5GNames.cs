/*
 * Gives the measurement's setting and trace-result keys one shared spelling: each public const
 * string pairs a C# identifier with the text stored under that key. The class holds no state and
 * no methods, so all behaviour comes from the code that reads these strings. The identifier and
 * its value often differ, for example DuplexMode holds "DemodDuplexMode", so search by the quoted
 * value when tracing where a setting is read or written. Because these are const, the C# compiler
 * copies each literal into every assembly that uses it, so a changed value reaches those
 * assemblies only after they are rebuilt.
 */
using System.Linq;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class contains the property name constants used in the 5G measurement.
    /// </summary>
    public static class NR5GNames
    {
        /// <summary>
        /// Identifier and value are the same text here, unlike most keys in the group below, which
        /// carry a prefix such as Demod, Predef or Mode that the identifier leaves out.
        /// </summary>
        public const string AnalysisSlot = "AnalysisSlot";

        //Modes
        public const string DemodBW = "DemodBW";
        /// <summary>
        /// The value adds a Demod prefix the identifier lacks, so any text compared against this
        /// key must be "DemodDuplexMode", not "DuplexMode".
        /// </summary>
        public const string DuplexMode = "DemodDuplexMode";
        public const string DwGPUpLengthConfig = "DemodDwGPUpLengthConfig";
        public const string LinkType = "DemodLinkType";
        /// <summary>
        /// The value starts with Power, which the identifier does not show; renaming the identifier
        /// leaves the stored key unchanged.
        /// </summary>
        public const string MeasureInterval = "PowerMeasureInterval";
        /// <summary>
        /// This key and the next use a Predef prefix rather than Demod, so they belong to a
        /// different naming family than most keys in this group.
        /// </summary>
        public const string PRACHPreambleFormat = "PredefPRACHFormat";
        /// <summary>
        /// This is a separate key from CpLengthMode further down, whose value is
        /// "DemodCpLengthMode"; the two names hold different strings and do not reach the same
        /// setting.
        /// </summary>
        public const string PreCpLengthMode = "PredefCpLengthMode";
        /// <summary>
        /// The value wraps the identifier's words in a Mode prefix and a State suffix.
        /// </summary>
        public const string PresetToStandard = "ModePresetToStandardState";
        public const string UlDlAllocation = "DemodUlDlAllocation";
        public const string NbIotSubCarrierSpacing = "NbIotSubCarrierSpacing";
        /// <summary>
        /// The identifier and the value are the same text, Array suffix included.
        /// </summary>
        public const string ModeOfOperationsArray = "ModeOfOperationsArray";
        
        //Info BW
        public const string InfoBw = "InfoBw";
        /// <summary>
        /// InfoBw and InfoBwMode are distinct keys; the second is not derived from the first at run
        /// time, since both are fixed literals.
        /// </summary>
        public const string InfoBwMode = "InfoBwMode";
        public const string MirrorSpectrum = "MirrorSpectrum";
        public const string MeasMethod = "MeasMethod";  // C-V2X
        /// <summary>
        /// This key and the next form a pair that differ only in their last words,
        /// DoSaveFileIQRawdata and ThresholdToSaveIQRawdata; each value matches its identifier
        /// exactly.
        /// </summary>
        public const string DiagHardbopDoSaveFileIQRawdata = "DiagHardbopDoSaveFileIQRawdata";
        public const string DiagHardbopThresholdToSaveIQRawdata = "DiagHardbopThresholdToSaveIQRawdata";
        /// <summary>
        /// The Hardbop register keys from here down to HardbopReg4 all keep value equal to
        /// identifier, so a rename of either must change both to keep that match.
        /// </summary>
        public const string HardbopRegInputScale = "HardbopRegInputScale";
        public const string HardbopRegAutoScale = "HardbopRegAutoScale";
        public const string HardbopRegFFTScale = "HardbopRegFFTScale";
        public const string HardbopRegSSSAlign = "HardbopRegSSSAlign";
        public const string HardbopRegRSTracking = "HardbopRegRSTracking";
        public const string HardbopRegEq = "HardbopRegEq";
        public const string HardbopRegEqAdapt = "HardbopRegEqAdapt";
        public const string HardbopRegEqStepSize = "HardbopRegEqStepSize";
        public const string HardbopRegOutputSelect = "HardbopRegOutputSelect";
        /// <summary>
        /// HardbopReg1 to HardbopReg4 are four separate keys numbered 1 to 4 in both identifier and
        /// value; no zero-numbered key exists in this set.
        /// </summary>
        public const string HardbopReg1 = "HardbopReg1";
        public const string HardbopReg2 = "HardbopReg2";
        public const string HardbopReg3 = "HardbopReg3";
        public const string HardbopReg4 = "HardbopReg4";

        //Sync
        public const string DLSyncType = "DLSyncType";
        /// <summary>
        /// The identifier drops the Demod prefix that the stored value carries.
        /// </summary>
        public const string PilotPRS = "DemodPilotPRS";
        public const string CellId = "DemodCellId";
        public const string ManualCellId = "ManualCellId";
        /// <summary>
        /// The value ends in Local and has no Demod prefix, while NewCellIdMode below holds
        /// "DemodCellIdMode"; the two identifiers name different stored keys.
        /// </summary>
        public const string CellIdMode = "CellIdModeLocal";
        /// <summary>
        /// Shares its words with CellIdMode but not its text, so code that reads one of the two
        /// keys will not see values written under the other.
        /// </summary>
        public const string NewCellIdMode = "DemodCellIdMode";
        public const string NumTxAntenna = "DemodNumTxAntenna";
        public const string AntennaPort = "DemodAntennaPort";
        /// <summary>
        /// The value reorders the words to "AntennaAutoLocal" and, like CellIdMode, ends in Local
        /// with no Demod prefix.
        /// </summary>
        public const string AntennaPortAuto = "AntennaAutoLocal";
        public const string AntDetThresh = "DemodAntDetThresh";
        public const string SyncSigAntennaPort = "DemodSyncSigAntennaPort";
        public const string PdschCellSpecificRatio = "DemodPDSCHCellSpecificRatio";
        public const string MimoDecoding = "DemodMIMODecoding";
        /// <summary>
        /// The value puts the words in a different order from the identifier,
        /// "InactiveAntPathInclude", so a text search for the identifier's wording will not find
        /// the stored key.
        /// </summary>
        public const string IncludeInactivePaths = "InactiveAntPathInclude";
        /// <summary>
        /// The value drops the word Start that the identifier has, giving "DemodDlSyncSlot".
        /// </summary>
        public const string DlSyncStartSlot = "DemodDlSyncSlot";
		
		// UL Sync
        public const string ULSyncType = "ULSyncType";
        public const string ULHalfSubcarShift = "DemodULHalfSubcarShift";
        public const string PuschDftSwap = "DemodPuschDftSwap";
        /// <summary>
        /// The value drops the word Enabled that the identifier ends with.
        /// </summary>
        public const string EMTCAnalysisEnabled = "DemodEMTCAnalysis";
        public const string EmtcConsecutiveSubframeNum = "DemodEmtcConsecutiveSubframeNum";
        public const string EmtcPuschTxSpan = "DemodEmtcPuschTxSpan";
        public const string EmtcCeModeUplink = "DemodEmtcCeModeUplink";

        public const string EmtcAutoDetectMode = "DemodEmtcAutoDetectMode";
        /// <summary>
        /// The value spells SubFrame with a capital F where the identifier writes Subframe; default
        /// .NET string equality is case-sensitive, so the exact casing of the value is what must be
        /// matched.
        /// </summary>
        public const string EmtcPuschAbsSubframeNum = "DemodEmtcPuschAbsSubFrameNum";

        public const string EmtcPdschTxSpan = "DemodEmtcPdschTxSpan";
        /// <summary>
        /// Same SubFrame casing as the PUSCH key above; only the channel word differs between the
        /// two values.
        /// </summary>
        public const string EmtcPdschAbsSubframeNum = "DemodEmtcPdschAbsSubFrameNum";
        public const string EmtcCeModeDownlink = "DemodEmtcCeModeDownlink";

        //Analysis
        public const string ResLenInSlots = "DemodResLen";
        /// <summary>
        /// Slot and symbol variants come in pairs here: this key and MeasOffsetInSlots end in Slot,
        /// the other two in Sym.
        /// </summary>
        public const string MeasIntInSlots = "DemodMeasIntSlot";
        public const string MeasIntInSymbols = "DemodMeasIntSym";
        public const string MeasOffsetInSlots = "DemodMeasOffsetSlot";
        public const string MeasOffsetInSymbols = "DemodMeasOffsetSym";
        /// <summary>
        /// The value matches the identifier with a Demod prefix added.
        /// </summary>
        public const string AnalysisBoundary = "DemodAnalysisBoundary";

        //Units
        public const string RbAutoDetectEnabled = "DemodRbAutoDetectEnabled";
        public const string NonAllocInclude = "NonAllocInclude";
        /// <summary>
        /// The identifier starts with Dl but the value does not contain DL.
        /// </summary>
        public const string DlRbAutoDetectMode = "DemodRbAutoDetectMode";
        /// <summary>
        /// Like the key above, the value has no DL marker; the UL counterpart further down,
        /// UlAutoDetectPowerLevels, holds "DemodAutoDetectULPowerLevels", so the two directions
        /// differ only by the UL inside the value.
        /// </summary>
        public const string DlRbAutoDetectPowerLevels = "DemodAutoDetectPowerLevels";
        public const string DlRbAutoDetectPowerLevelsInPowerMode = "DemodAutoDetectPowerLevelsInPowerMode";
        public const string DlAutoDetectCtlChPowerLevels = "DemodAutoDetectCtlChPowerLevels";
        /// <summary>
        /// From here the values switch to an underscore-separated style such as
        /// "Demod_Auto_Decode_DL_Count", unlike the Pascal-case values earlier in the file.
        /// </summary>
        public const string DlAutoDecodeUserCount = "Demod_Auto_Decode_DL_Count";
        /// <summary>
        /// The Include keys from here through CsiRsInclude keep value equal to identifier with no
        /// prefix.
        /// </summary>
        public const string PSSInclude = "PSSInclude";
        public const string SSSInclude = "SSSInclude";
        public const string PBCHInclude = "PBCHInclude";
        public const string PCFICHInclude = "PCFICHInclude";
        public const string PHICHInclude = "PHICHInclude";
        public const string RSInclude = "RSInclude";
        public const string PDCCHInclude = "PDCCHInclude";
        /// <summary>
        /// This key and the next differ only by the Auto_Decode part inside the value; both end in
        /// _Include_Array.
        /// </summary>
        public const string DlUserIncludeArray = "Demod_DL_U_Include_Array";
        public const string DlAutoDecodeIncludeArray = "Demod_Auto_Decode_DL_U_Include_Array";
        public const string QPSKInclude = "QPSKInclude";
        public const string QAM16Include = "QAM16Include";
        public const string QAM64Include = "QAM64Include";
        public const string QAM256Include = "QAM256Include";
        public const string PRSInclude = "PRSInclude";
        public const string MBSFNRSInclude = "MBSFNRSInclude";
        public const string PMCHInclude = "PMCHInclude";
        public const string CsiRsInclude = "CsiRsInclude";
        /// <summary>
        /// The value names a rounding to standard, "DemodRoundPowerToStd", and does not contain the
        /// words Boost or Flag from the identifier.
        /// </summary>
        public const string DlPowerBoostRoundingFlag = "DemodRoundPowerToStd";
        public const string UsePerAntennaEpre = "DemodUsePerAntennaEPRE";

        // Power measurements
        public const string PSSScaleFactor = "DemodPSCHScaleFactor";
        public const string SSSScaleFactor = "DemodSSCHScaleFactor";
        public const string PBCHScaleFactor = "DemodPBCHScaleFactor";
        public const string PCFICHScaleFactor = "DemodPCFICHScaleFactor";
        /// <summary>
        /// The value inserts DL before RS, which the identifier leaves out.
        /// </summary>
        public const string RSScaleFactor = "DemodDLRSScaleFactor";
        public const string PDCCHScaleFactor = "DemodPDCCHScaleFactor";
        /// <summary>
        /// Each scale factor with an Incr partner forms a pair of keys whose values differ only by
        /// that Incr suffix; the same holds for the PHICH pair below.
        /// </summary>
        public const string PDCCHScaleFactorIncr = "DemodPDCCHScaleFactorIncr";
        public const string PDCCHAllocAutoDetect = "DemodPDCCHAllocAutoDetect";
        /// <summary>
        /// The value writes Pdcch in mixed case, while the neighbouring PDCCH keys use upper case,
        /// and string matching is case-sensitive by default.
        /// </summary>
        public const string PDCCHAllocConst = "DemodPdcchAllocConst";        
        /// <summary>
        /// The value ends in AllocV rather than Alloc; the V suffix also appears on the MBSFN
        /// subframe config and PMCH keys below.
        /// </summary>
        public const string PDCCHAlloc = "DemodPDCCHAllocV";
        public const string PHICHScaleFactor = "DemodPHICHScaleFactor";
        public const string PHICHScaleFactorIncr = "DemodPHICHScaleFactorIncr";
        public const string PHICHDespread = "DemodPHICHDespread";
        /// <summary>
        /// The value writes Phich in mixed case, unlike PHICHScaleFactor and PHICHDespread above.
        /// </summary>
        public const string PHICHAlloc = "DemodPhichAlloc";
        /// <summary>
        /// The value adds DurationMode where the identifier has only Duration.
        /// </summary>
        public const string PHICHDuration = "DemodPhichDurationMode";

        //PRS
        public const string PrsActive = "DemodPRSActive";
        public const string PrsBandwidth = "DemodPRSBandwidth";
        public const string PrsScaleFactor = "DemodPRSScaleFactor";
        public const string PrsConfigIndex = "DemodPRSConfigIndex";
        /// <summary>
        /// The identifier's Nprs becomes "NumSubframes" in the value, so the two texts share only
        /// the PRS prefix.
        /// </summary>
        public const string PrsNprs = "DemodPRSNumSubframes";

        //MBSFN
        public const string MbsfnActive = "DemodMBSFNActive";
        public const string MbsfnAreaId = "DemodMBSFNAreaId";
        /// <summary>
        /// The value contains the word Non, "DemodNonMBSFNRegionLength", which the identifier does
        /// not show.
        /// </summary>
        public const string MbsfnRegionLength = "DemodNonMBSFNRegionLength";
        public const string MbsfnScaleFactor = "DemodMBSFNRSScaleFactor";
        /// <summary>
        /// Ends in V, the same suffix used by PDCCHAlloc and the PMCH keys below.
        /// </summary>
        public const string MbsfnSubframeConfigArray = "DemodMBSFNSubframeConfigV";

        //PMCH
        public const string PmchScaleFactorArray = "DemodPMCHScaleFactorV";
        public const string PmchActiveArray = "DemodPMCHPresentV";
        public const string PmchModTypeArray = "DemodPMCHModTypeV";

        //CSI RS
        public const string CsiRsActive = "DemodCSIRSActive";
        /// <summary>
        /// CsiRsActive above and this key are separate keys whose values differ only in Active
        /// versus Enabled.
        /// </summary>
        public const string CsiRsEnabled = "DemodCSIRSEnabled"; // indicates CSI-RS is enabled from system config menu
        public const string CsiRsNumPorts = "DemodCSIRSNumPorts";
        public const string CsiRsScaleFactor = "DemodCsiRscaleFactor";
        /// <summary>
        /// The value writes NonZero where the identifier writes NonZero, while the next identifier
        /// writes Nonzero in lower case; the stored values of both use NonZero.
        /// </summary>
        public const string CsiRsNonZeroConfigIndex = "DemodCSIRSNonZeroConfigIndex";
        public const string CsiRsNonzeroSubframeConfigIndex = "DemodCSIRSNonZeroSubframeConfigIndex";

        //Carrier aggregation group
        public const string ServingCellIdx = "DemodServingCellIdx";
        public const string CrossCarrierSchedulingEnabled = "DemodCrossCarrierSchedulingEnabled";
        public const string CarrierIndicatorFieldPresent = "DemodCarrierIndicatorFieldPresent";
        public const string SchedulingCellID = "DemodSchedulingCellID";
        public const string PdschStartOfdmSym = "DemodPdschStartOfdmSym";
        /// <summary>
        /// Holds the same text as CarrierAllocated further down, so the two identifiers name one
        /// stored key and either one can be used to read or write it.
        /// </summary>
        public const string IsCarrierAllocated = "DemodCarrierAllocated";
        /// <summary>
        /// No Demod prefix, unlike its neighbours in this group.
        /// </summary>
        public const string MaxRbIndex = "MaxRbIndex";

        //General -- used by UL and DL
        public const string DlUserCount = "Demod_DL_Count";
        public const string DlUserIndex = "Demod_DL_Index";
        public const string DlUserIndexVisible = "Demod_DL_Index_Visible";
        public const string DlAutoUserIndex = "Demod_DL_Auto_Index";
        /// <summary>
        /// The U_Count and U_Index arrays hold separate keys from the plain DL Count and Index
        /// above.
        /// </summary>
        public const string DlAllocCountArray = "Demod_DL_U_Count_Array";
        public const string DlAllocIndexArray = "Demod_DL_U_Index_Array";
        //DL PDSCH (PDCCH DCI Format 1, 1A, 2, 2A)
        public const string DlAllocRbStart = "Demod_DL_U_Alloc_RbStart_Array";
        public const string DlAllocRbEnd = "Demod_DL_U_Alloc_RbEnd_Array";
        public const string DlAllocSlotStart = "Demod_DL_U_Alloc_SlotStart_Array";
        public const string DlAllocSlotEnd = "Demod_DL_U_Alloc_SlotEnd_Array";

        //Data
        public const string DlAllocCW0ModType = "Demod_DL_U_Alloc_ModType_Array";
        public const string DlAllocCW1ModType = "Demod_DL_U_Alloc_CW1_ModType_Array";
        public const string DlAllocCW0PowerBoost = "Demod_DL_U_Alloc_Boost_Array";
        public const string DlAllocCW1PowerBoost = "Demod_DL_U_Alloc_CW1_Boost_Array";
        /// <summary>
        /// The value spells EPRE in upper case while the identifier writes Epre.
        /// </summary>
        public const string DlAllocPerAntennaEpre = "Demod_DL_U_Alloc_PerAntennaEPRE_Array";

        // User
        //Data
        public const string DlUserCW0ModTypeArray = "Demod_DL_U_ModType_Array";
        public const string DlUserCW1ModTypeArray = "Demod_DL_U_CW1_ModType_Array";
        /// <summary>
        /// Couple variants add Cpl to the field name just before _Array, for example "ModType"
        /// becomes "ModTypeCpl"; the same rule holds for every Couple key in this file.
        /// </summary>
        public const string DlUserCW0ModTypeCoupleArray = "Demod_DL_U_ModTypeCpl_Array";
        public const string DlUserCW1ModTypeCoupleArray = "Demod_DL_U_CW1_ModTypeCpl_Array";
        public const string DlUserCW0PowerBoostArray = "Demod_DL_U_Boost_Array";
        public const string DlUserCW1PowerBoostArray = "Demod_DL_U_CW1_Boost_Array";
        public const string DlUserPerAntennaEpreArray = "Demod_DL_U_PerAntennaEPRE_Array";
        public const string DlUserCW0PowerBoostCoupleArray = "Demod_DL_U_BoostCpl_Array";
        public const string DlUserCW1PowerBoostCoupleArray = "Demod_DL_U_CW1_BoostCpl_Array";
        public const string DlUserPerAntennaEpreCoupleArray = "Demod_DL_U_PerAntennaEPRECpl_Array";

        // preset mode displayed in this name
        public const string QPSKCW0PowerBoost = "Demod_Auto_DL_U1_Boost";
        public const string QAM16CW0PowerBoost = "Demod_Auto_DL_U2_Boost";
        public const string QAM64CW0PowerBoost = "Demod_Auto_DL_U3_Boost";
        public const string QPSKCW1PowerBoost = "Demod_Auto_DL_U1_CW1_Boost";
        public const string QAM16CW1PowerBoost = "Demod_Auto_DL_U2_CW1_Boost";
        public const string QAM64CW1PowerBoost = "Demod_Auto_DL_U3_CW1_Boost";
        /// <summary>
        /// The PerAntennaEpre presets keep the same U1 to U3 mapping, with PerAntennaEPRE in upper
        /// case in the value.
        /// </summary>
        public const string QPSKPerAntennaEpre = "Demod_Auto_DL_U1_PerAntennaEPRE";
        public const string QAM16PerAntennaEpre = "Demod_Auto_DL_U2_PerAntennaEPRE";
        public const string QAM64PerAntennaEpre = "Demod_Auto_DL_U3_PerAntennaEPRE";

        /// <summary>
        /// Unlike the ModType and Boost arrays, the Enabled arrays name CW0 in the value as well as
        /// CW1.
        /// </summary>
        public const string DlUserCW0EnabledArray = "Demod_DL_U_CW0_Enabled_Array";
        public const string DlUserCW1EnabledArray = "Demod_DL_U_CW1_Enabled_Array";

        /// <summary>
        /// Enabled presets put the codeword after the number, for example QPSK CW0 gives
        /// "Demod_Auto_DL_U1_CW0_Enabled".
        /// </summary>
        public const string QPSKCW0Enabled = "Demod_Auto_DL_U1_CW0_Enabled";
        public const string QAM16CW0Enabled = "Demod_Auto_DL_U2_CW0_Enabled";
        public const string QAM64CW0Enabled = "Demod_Auto_DL_U3_CW0_Enabled";
        public const string QPSKCW1Enabled = "Demod_Auto_DL_U1_CW1_Enabled";
        public const string QAM16CW1Enabled = "Demod_Auto_DL_U2_CW1_Enabled";
        public const string QAM64CW1Enabled = "Demod_Auto_DL_U3_CW1_Enabled";

        /// <summary>
        /// QAM256 uses U4 in the value, continuing the U1 to U3 numbering above.
        /// </summary>
        public const string QAM256CW0PowerBoost = "Demod_Auto_DL_U4_Boost";
        public const string QAM256CW1PowerBoost = "Demod_Auto_DL_U4_CW1_Boost";
        public const string QAM256PerAntennaEpre = "Demod_Auto_DL_U4_PerAntennaEPRE";

        public const string QAM256CW0Enabled = "Demod_Auto_DL_U4_CW0_Enabled";
        public const string QAM256CW1Enabled = "Demod_Auto_DL_U4_CW1_Enabled";

        //Auto Data
        public const string DlAutoDecodeCW0EnabledArray = "Demod_Auto_Decode_DL_U_CW0_Enabled_Array";
        public const string DlAutoDecodeCW1EnabledArray = "Demod_Auto_Decode_DL_U_CW1_Enabled_Array";
        public const string DlAutoDecodeCW0PowerBoostArray = "Demod_Auto_Decode_DL_U_Boost_Array";
        public const string DlAutoDecodeCW1PowerBoostArray = "Demod_Auto_Decode_DL_U_CW1_Boost_Array";
        public const string DlAutoDecodeEpreArray = "Demod_Auto_Decode_DL_U_PerAntennaEPRE_Array";

        // Auto preset mode displayed in demod panel
        public const string DlAutoPrecoding = "Demod_Auto_DL_U1_Precoding";
        public const string DlAutoNumLayers = "Demod_Auto_DL_U1_NumLayers";
        public const string DlAutoNumCodeWords = "Demod_Auto_DL_U1_NumCodewords";
        /// <summary>
        /// The value uses CDD where the identifier spells out CyclicDelayDiversity.
        /// </summary>
        public const string DlAutoCyclicDelayDiversity = "Demod_Auto_DL_U1_CDD";
        public const string DlAutoCodeBookIndex = "Demod_Auto_DL_U1_CodebookIdx";
        public const string DlUserPrecodingTypeArray = "Demod_DL_U_Precoding_Array";
        public const string DlUserNumLayersArray = "Demod_DL_U_NumLayers_Array";
        public const string DlUserNumCodeWordsArray = "Demod_DL_U_NumCodewords_Array";
        public const string DlUserCDDArray = "Demod_DL_U_CDD_Array";
        public const string DlUserCodeBookIndexArray = "Demod_DL_U_CodebookIdx_Array";
        /// <summary>
        /// The UERS arrays from here to UERSNScId put UERS before the field name in the value, for
        /// example "UERSBoost" for the power boost array.
        /// </summary>
        public const string DlUserRNTIArray = "Demod_DL_U_RNTI_Array";
        public const string DlUserUERSIncludeArray = "Demod_DL_U_UERSInclude_Array";
        public const string DlUserUERSActiveArray = "Demod_DL_U_UERSActive_Array";
        public const string DlUserUERSPowerBoostArray = "Demod_DL_U_UERSBoost_Array";
        public const string DlUserUERSTxPortNumberArray = "Demod_DL_U_UERSTxPortNo_Array";
        public const string DlUserUERSNScIdArray = "Demod_DL_U_UERSNScId_Array";
        /// <summary>
        /// Same text as IsCarrierAllocated in the carrier aggregation group, so both identifiers
        /// name one stored key.
        /// </summary>
        public const string CarrierAllocated = "DemodCarrierAllocated";

        //Ue-Specific Reference Signal (UERS)
        public const string TransmissionModeInclude = "DemodTransmissionModeInclude";
        public const string DciFormat1Format1ADetect = "DemodDciFormat1Format1ADetect";
        public const string ULBWForDciDecoding = "DemodULBWForDciDecoding";
        /// <summary>
        /// TM1Include to TM9Include are nine keys, numbered 1 to 9, with values equal to
        /// identifiers.
        /// </summary>
        public const string TM1Include = "TM1Include";
        public const string TM2Include = "TM2Include";
        public const string TM3Include = "TM3Include";
        public const string TM4Include = "TM4Include";
        public const string TM5Include = "TM5Include";
        public const string TM6Include = "TM6Include";
        public const string TM7Include = "TM7Include";
        public const string TM8Include = "TM8Include";
        public const string TM9Include = "TM9Include";

        //NR5G-Specific UL Resource Block Allocation
        public const string NR5GULRbAutoDetectMode = "NR5GULRbAutoDetectMode";

        //Include
        public const string PUSCHUserIncludeArray = "Demod_UL_U_PUSCH_Include_Array";
        public const string PUSCHUserDmrsIncludeArray = "Demod_UL_U_PUSCH_IncludeDmrs_Array";

        public const string PUCCHUserIncludeArray = "Demod_UL_U_PUCCH_Include_Array";
        public const string PUCCHUserDmrsIncludeArray = "Demod_UL_U_PUCCH_IncludeDmrs_Array";

        public const string PRACHUserIncludeArray = "Demod_UL_U_PRACH_Include_Array";

        public const string SRSUserIncludeArray = "Demod_UL_U_SRS_Include_Array";

        /// <summary>
        /// The auto include values write Pusch and Pucch in mixed case, and the Dmrs variants
        /// reorder the words, for example "PuschDmrsAutoInclude" for PUSCHAutoDmrsInclude.
        /// </summary>
        public const string PUSCHAutoInclude = "PuschAutoInclude";
        public const string PUSCHAutoDmrsInclude = "PuschDmrsAutoInclude";
        public const string PUCCHAutoInclude = "PucchAutoInclude";
        public const string PUCCHAutoDmrsInclude = "PucchDmrsAutoInclude";
        public const string PRACHAutoInclude = "PrachAutoInclude";
        public const string SRSAutoInclude = "SrsAutoInclude";

        //General
        public const string UlUserCellIdArray = "Demod_UL_U_CellID_Array";
        public const string UlUserRNTIArray = "Demod_UL_U_RNTI_Array";
        public const string UlUserSysFrameNoArray = "Demod_UL_U_SysFrameNo_Array";
        public const string UlUserGroupHoppingArray = "Demod_UL_U_GroupHop_Array";
        public const string UlUserSeqHoppingArray = "Demod_UL_U_SeqHop_Array";

        // Auto
        public const string UlAutoCellId = "Demod_Auto_UL_U1_CellID";
        public const string UlAutoRNTI = "Demod_Auto_UL_U1_RNTI";
        public const string UlAutoSysFrameNo = "Demod_Auto_UL_U1_SysFrameNo";
        public const string UlAutoGroupHopping = "Demod_Auto_UL_U1_GroupHop";
        public const string UlAutoSeqHopping = "Demod_Auto_UL_U1_SeqHop";
        /// <summary>
        /// Unlike the other auto keys around it, this value uses the Pascal-case Demod style, not
        /// the underscore style.
        /// </summary>
        public const string UlAutoDetectPowerLevels = "DemodAutoDetectULPowerLevels";

        //General -- for slot summary
        public const string UlUserCount = "Demod_UL_Count";
        public const string UlUserIndex = "Demod_UL_Index";

        /// <summary>
        /// PUSCH and PUCCH each have a Count array and an Index array, in that order.
        /// </summary>
        public const string UlPuschSlotCountArray = "Demod_UL_U_PUSCH_Count_Array";
        public const string UlPuschSlotIndexArray = "Demod_UL_U_PUSCH_Index_Array";
        public const string UlPucchSlotCountArray = "Demod_UL_U_PUCCH_Count_Array";
        public const string UlPucchSlotIndexArray = "Demod_UL_U_PUCCH_Index_Array";

        // UL User

        // preset mode displayed in this name
        public const string UlAutoPuschActive = "Demod_Auto_UL_U1_PUSCH_Active";
        public const string UlAutoPuschUseChParams = "Demod_Auto_UL_U1_PUSCH_UseChParams";
        /// <summary>
        /// The values write nDMRS with a lower-case n and upper-case DMRS, while the identifiers
        /// write NDmrs.
        /// </summary>
        public const string UlAutoPuschNDmrs1 = "Demod_Auto_UL_U1_PUSCH_nDMRS1";
        public const string UlAutoPuschNDmrs2 = "Demod_Auto_UL_U1_PUSCH_nDMRS2";
        /// <summary>
        /// The value writes Delta_ss with an underscore, which the identifier does not have.
        /// </summary>
        public const string UlAutoPuschDeltaSS = "Demod_Auto_UL_U1_PUSCH_Delta_ss";
        public const string UlAutoPuschFreqHopping = "Demod_Auto_UL_U1_PUSCH_FreqHopping";
        public const string UlAutoPuschFreqHopOffset = "Demod_Auto_UL_U1_PUSCH_FreqHopOffset";
        public const string UlAutoPuschFreqHopNsb = "Demod_Auto_UL_U1_PUSCH_FreqHopNsb";
        public const string UlAutoPuschSyncSlot = "Demod_Auto_UL_U1_PUSCH_SyncSlot";
        public const string UlAutoPuschAutoSync = "Demod_Auto_UL_U1_PUSCH_AutoSync";
        /// <summary>
        /// The value writes Rb in mixed case where the identifier writes RB; the same holds for
        /// RBEnd.
        /// </summary>
        public const string UlAutoPuschRBStart = "Demod_Auto_UL_U1_PUSCH_RbStart";
        public const string UlAutoPuschRBEnd = "Demod_Auto_UL_U1_PUSCH_RbEnd";
        
        //Data
        public const string UlAutoPuschPowerBoost = "Demod_Auto_UL_U1_PUSCH_Boost";
        public const string UlAutoPuschDmrsGroup = "Demod_Auto_UL_U1_PUSCH_DmrsGroup";
        public const string UlAutoPuschDmrsSeq = "Demod_Auto_UL_U1_PUSCH_DmrsSeq";
        /// <summary>
        /// The value names the cyclic shift "DmrsAlpha", and the PUSCH user, slot and PUCCH keys
        /// below use Alpha in the same way.
        /// </summary>
        public const string UlAutoPuschDmrsCyclicShift = "Demod_Auto_UL_U1_PUSCH_DmrsAlpha";
        /// <summary>
        /// The value ends in DmrsPower rather than Boost, unlike the PUSCH data boost key above.
        /// </summary>
        public const string UlAutoPuschDmrsPowerBoost = "Demod_Auto_UL_U1_PUSCH_DmrsPower";
        public const string UlAutoPuschModType = "Demod_Auto_UL_U1_PUSCH_ModType";

        public const string UlAutoPuschUseCSFromDCI = "Demod_Auto_UL_U1_PUSCH_UseCSFromDCI";
        public const string UlAutoPuschCSFieldFromDCI = "Demod_Auto_UL_U1_PUSCH_CSFieldFromDCI";
        /// <summary>
        /// The value repeats the channel name, "PUSCH_PuschLayerIdx", where the identifier has
        /// LayerIdx once.
        /// </summary>
        public const string UlAutoPuschLayerIdx = "Demod_Auto_UL_U1_PUSCH_PuschLayerIdx";
        public const string UlAutoPuschOcc = "Demod_Auto_UL_U1_PUSCH_OCC";

        //PUSCH Users
        public const string UlUserPuschActiveArray = "Demod_UL_U_PUSCH_Active_Array";
        public const string UlUserPuschUseChParamsArray = "Demod_UL_U_PUSCH_UseChParams_Array";
        public const string UlUserPuschNDmrs1Array = "Demod_UL_U_PUSCH_nDMRS1_Array";
        public const string UlUserPuschNDmrs2Array = "Demod_UL_U_PUSCH_nDMRS2_Array";
        public const string UlUserPuschDeltaSSArray = "Demod_UL_U_PUSCH_Delta_ss_Array";
        public const string UlUserPuschFreqHoppingArray = "Demod_UL_U_PUSCH_FreqHopping_Array";
        public const string UlUserPuschFreqHopOffsetArray = "Demod_UL_U_PUSCH_FreqHopOffset_Array";
        public const string UlUserPuschFreqHopNsbArray = "Demod_UL_U_PUSCH_FreqHopNsb_Array";
        public const string UlUserPuschSyncSlotArray = "Demod_UL_U_PUSCH_SyncSlot_Array";
        public const string UlUserPuschAutoSyncArray = "Demod_UL_U_PUSCH_AutoSync_Array";
        public const string UlUserPuschRBStartArray = "Demod_UL_U_PUSCH_RbStart_Array";
        /// <summary>
        /// Couple variants here follow the Cpl rule, so RbStart becomes "RbStartCpl" before _Array.
        /// </summary>
        public const string UlUserPuschRBStartCoupleArray = "Demod_UL_U_PUSCH_RbStartCpl_Array";
        public const string UlUserPuschRBEndArray = "Demod_UL_U_PUSCH_RbEnd_Array";
        public const string UlUserPuschRBEndCoupleArray = "Demod_UL_U_PUSCH_RbEndCpl_Array";

        //Data
        public const string UlUserPuschModTypeArray = "Demod_UL_U_PUSCH_ModType_Array";
        public const string UlUserPuschModTypeCoupleArray = "Demod_UL_U_PUSCH_ModTypeCpl_Array";
        public const string UlUserPuschPowerBoostArray = "Demod_UL_U_PUSCH_Boost_Array";
        public const string UlUserPuschPowerBoostCoupleArray = "Demod_UL_U_PUSCH_BoostCpl_Array";
        public const string UlUserPuschDmrsGroupArray = "Demod_UL_U_PUSCH_DmrsGroup_Array";
        public const string UlUserPuschDmrsGroupCoupleArray = "Demod_UL_U_PUSCH_DmrsGroupCpl_Array";
        public const string UlUserPuschDmrsSeqArray = "Demod_UL_U_PUSCH_DmrsSeq_Array";
        public const string UlUserPuschDmrsSeqCoupleArray = "Demod_UL_U_PUSCH_DmrsSeqCpl_Array";
        public const string UlUserPuschDmrsCyclicShiftArray = "Demod_UL_U_PUSCH_DmrsAlpha_Array";
        public const string UlUserPuschDmrsCyclicShiftCoupleArray = "Demod_UL_U_PUSCH_DmrsAlphaCpl_Array";
        public const string UlUserPuschDmrsPowerBoostArray = "Demod_UL_U_PUSCH_DmrsPower_Array";
        public const string UlUserPuschDmrsPowerBoostCoupleArray = "Demod_UL_U_PUSCH_DmrsPowerCpl_Array";

        public const string UlUserPuschMirroringArray = "Demod_UL_U_PUSCH_Mirroring_Array";
        public const string UlUserPuschMirroringCoupleArray = "Demod_UL_U_PUSCH_MirroringCpl_Array";

        // For slot summary
        public const string UlPuschSlotRbStart = "Demod_UL_U_Slot_PUSCH_RbStart_Array";
        public const string UlPuschSlotRbEnd = "Demod_UL_U_Slot_PUSCH_RbEnd_Array";
        public const string UlPuschSlotSlotStart = "Demod_UL_U_Slot_PUSCH_SlotStart_Array";
        public const string UlPuschSlotModType = "Demod_UL_U_Slot_PUSCH_ModType_Array";
        public const string UlPuschSlotPowerBoost = "Demod_UL_U_Slot_PUSCH_Boost_Array";
        public const string UlPuschSlotDmrsGroup = "Demod_UL_U_Slot_PUSCH_DmrsGroup_Array";
        public const string UlPuschSlotDmrsSeq = "Demod_UL_U_Slot_PUSCH_DmrsSeq_Array";
        public const string UlPuschSlotDmrsCyclicShift = "Demod_UL_U_Slot_PUSCH_DmrsAlpha_Array";
        public const string UlPuschSlotDmrsPowerBoost = "Demod_UL_U_Slot_PUSCH_DmrsPower_Array";
        public const string UlPuschSlotMirroring = "Demod_UL_U_Slot_PUSCH_Mirroring_Array";

        /// <summary>
        /// These four DCI and layer arrays have no Couple partners, unlike the PUSCH arrays above.
        /// </summary>
        public const string UlUserPuschUseCSFromDCIArray = "Demod_UL_U_PUSCH_UseCSFromDCI_Array";
        public const string UlUserPuschCSFieldFromDCIArray = "Demod_UL_U_PUSCH_CSFieldFromDCI_Array";
        public const string UlUserPuschLayerIdxArray = "Demod_UL_U_PUSCH_PuschLayerIdx_Array";
        public const string UlUserPuschOccArray = "Demod_UL_U_PUSCH_OCC_Array";

        //PUCCH
        public const string UlAutoPucchActive = "Demod_Auto_UL_U1_PUCCH_Active";
        public const string UlAutoPucchUseChParams = "Demod_Auto_UL_U1_PUCCH_UseChParams";
        /// <summary>
        /// The values put underscores inside N_RB2 and N_CS1, which the identifiers leave out.
        /// </summary>
        public const string UlAutoPucchNRB2 = "Demod_Auto_UL_U1_PUCCH_N_RB2";
        public const string UlAutoPucchNCS1 = "Demod_Auto_UL_U1_PUCCH_N_CS1";
        public const string UlAutoPucchN1 = "Demod_Auto_UL_U1_PUCCH_N1";
        public const string UlAutoPucchN2 = "Demod_Auto_UL_U1_PUCCH_N2";
        public const string UlAutoPucchN3 = "Demod_Auto_UL_U1_PUCCH_N3";
        /// <summary>
        /// The value writes Delta_shift with an underscore and lower-case shift.
        /// </summary>
        public const string UlAutoPucchDeltaShift = "Demod_Auto_UL_U1_PUCCH_Delta_shift";
        public const string UlAutoPucchSyncSlot = "Demod_Auto_UL_U1_PUCCH_SyncSlot";
        public const string UlAutoPucchAutoSync = "Demod_Auto_UL_U1_PUCCH_AutoSync";
        /// <summary>
        /// The identifier says FirstRB but the value says RbStart, so it lines up with the PUSCH
        /// RbStart keys by text rather than by identifier.
        /// </summary>
        public const string UlAutoPucchFirstRB = "Demod_Auto_UL_U1_PUCCH_RbStart";

        //Data
        public const string UlAutoPucchFormat = "Demod_Auto_UL_U1_PUCCH_PucchFormat";
        /// <summary>
        /// As for PUSCH, the cyclic shift is stored under Alpha; OS becomes Os in the value.
        /// </summary>
        public const string UlAutoPucchCyclicShift = "Demod_Auto_UL_U1_PUCCH_Alpha";
        public const string UlAutoPucchOS = "Demod_Auto_UL_U1_PUCCH_Os";
        public const string UlAutoPucchPowerBoost = "Demod_Auto_UL_U1_PUCCH_Boost";
        public const string UlAutoPucchDmrsGroup = "Demod_Auto_UL_U1_PUCCH_DmrsGroup";
        public const string UlAutoPucchDmrsPowerBoost = "Demod_Auto_UL_U1_PUCCH_DmrsPower";
        
        /// <summary>
        /// The value ends in AutoDetectParams, which the identifier shortens to AutoDetect.
        /// </summary>
        public const string UlAutoPucchAutoDetect = "Demod_Auto_UL_U1_PUCCH_AutoDetectParams";
        
        //PUCCH Users
        public const string UlUserPucchActiveArray = "Demod_UL_U_PUCCH_Active_Array";
        public const string UlUserPucchUseChParamsArray = "Demod_UL_U_PUCCH_UseChParams_Array";
        public const string UlUserPucchNRB2Array = "Demod_UL_U_PUCCH_N_RB2_Array";
        public const string UlUserPucchNCS1Array = "Demod_UL_U_PUCCH_N_CS1_Array";
        public const string UlUserPucchN1Array = "Demod_UL_U_PUCCH_N1_Array";
        /// <summary>
        /// N1 and N3 have Couple partners but N2 does not.
        /// </summary>
        public const string UlUserPucchN1CoupleArray = "Demod_UL_U_PUCCH_N1Cpl_Array";
        public const string UlUserPucchN3Array = "Demod_UL_U_PUCCH_N3_Array";
        public const string UlUserPucchN3CoupleArray = "Demod_UL_U_PUCCH_N3Cpl_Array";
        public const string UlUserPucchN2Array = "Demod_UL_U_PUCCH_N2_Array";
        public const string UlUserPucchDeltaShiftArray = "Demod_UL_U_PUCCH_Delta_shift_Array";
        public const string UlUserPucchSyncSlotArray = "Demod_UL_U_PUCCH_SyncSlot_Array";
        public const string UlUserPucchAutoSyncArray = "Demod_UL_U_PUCCH_AutoSync_Array";
        public const string UlUserPucchFirstRBArray = "Demod_UL_U_PUCCH_RbStart_Array";
        public const string UlUserPucchFirstRBCoupleArray = "Demod_UL_U_PUCCH_RbStartCpl_Array";

        //Data
        public const string UlUserPucchFormatArray = "Demod_UL_U_PUCCH_PucchFormat_Array";
        public const string UlUserPucchFormatCoupleArray = "Demod_UL_U_PUCCH_PucchFormatCpl_Array";
        public const string UlUserPucchCyclicShiftArray = "Demod_UL_U_PUCCH_Alpha_Array";
        public const string UlUserPucchCyclicShiftCoupleArray = "Demod_UL_U_PUCCH_AlphaCpl_Array";
        public const string UlUserPucchOSArray = "Demod_UL_U_PUCCH_Os_Array";
        public const string UlUserPucchOSCoupleArray = "Demod_UL_U_PUCCH_OsCpl_Array";
        public const string UlUserPucchPowerBoostArray = "Demod_UL_U_PUCCH_Boost_Array";
        public const string UlUserPucchPowerBoostCoupleArray = "Demod_UL_U_PUCCH_BoostCpl_Array";
        public const string UlUserPucchDmrsGroupArray = "Demod_UL_U_PUCCH_DmrsGroup_Array";
        public const string UlUserPucchDmrsGroupCoupleArray = "Demod_UL_U_PUCCH_DmrsGroupCpl_Array";
        public const string UlUserPucchDmrsPowerBoostArray = "Demod_UL_U_PUCCH_DmrsPower_Array";
        public const string UlUserPucchDmrsPowerBoostCoupleArray = "Demod_UL_U_PUCCH_DmrsPowerCpl_Array";
        // For slot summary
        public const string UlPucchSlotFirstRb = "Demod_UL_U_Slot_PUCCH_RbStart_Array";
        public const string UlPucchSlotSlotStart = "Demod_UL_U_Slot_PUCCH_SlotStart_Array";
        public const string UlPucchSlotFormat = "Demod_UL_U_Slot_PUCCH_PucchFormat_Array";
        public const string UlPucchSlotCyclicShift = "Demod_UL_U_Slot_PUCCH_Alpha_Array";
        public const string UlPucchSlotOS = "Demod_UL_U_Slot_PUCCH_Os_Array";
        public const string UlPucchSlotPowerBoost = "Demod_UL_U_Slot_PUCCH_Boost_Array";
        public const string UlPucchSlotDmrsGroup = "Demod_UL_U_Slot_PUCCH_DmrsGroup_Array";
        public const string UlPucchSlotDmrsPowerBoost = "Demod_UL_U_Slot_PUCCH_DmrsPower_Array";
        public const string UlPucchSlotN1 = "Demod_UL_U_Slot_PUCCH_N1_Array";
        public const string UlPucchSlotN3 = "Demod_UL_U_Slot_PUCCH_N3_Array";

        //PRACH
        public const string UlAutoPrachActive = "Demod_Auto_UL_U1_PRACH_Active";
        /// <summary>
        /// The identifier says NRAprb but the value says FirstRB, and the user array below follows
        /// the same mapping.
        /// </summary>
        public const string UlAutoPrachNRAprb = "Demod_Auto_UL_U1_PRACH_FirstRB";
        public const string UlAutoPrachConfigIdx = "Demod_Auto_UL_U1_PRACH_ConfigIdx";
        public const string UlAutoPrachRootSeqIdx = "Demod_Auto_UL_U1_PRACH_RootSeqIdx";
        public const string UlAutoPrachCSSet = "Demod_Auto_UL_U1_PRACH_CSSet";
        public const string UlAutoPrachCSConfig = "Demod_Auto_UL_U1_PRACH_CSConfig";
        public const string UlAutoPrachPreambleID = "Demod_Auto_UL_U1_PRACH_PreambleID";
        public const string UlAutoPrachPowerBoost = "Demod_Auto_UL_U1_PRACH_Boost";

        //Data
        public const string UlUserPrachActiveArray = "Demod_UL_U_PRACH_Active_Array";
        public const string UlUserPrachNRAprbArray = "Demod_UL_U_PRACH_FirstRB_Array";
        public const string UlUserPrachConfigIdxArray = "Demod_UL_U_PRACH_ConfigIdx_Array";
        public const string UlUserPrachRootSeqIdxArray = "Demod_UL_U_PRACH_RootSeqIdx_Array";
        public const string UlUserPrachCSSetArray = "Demod_UL_U_PRACH_CSSet_Array";
        public const string UlUserPrachCSConfigArray = "Demod_UL_U_PRACH_CSConfig_Array";
        public const string UlUserPrachPreambleIDArray = "Demod_UL_U_PRACH_PreambleID_Array";
        public const string UlUserPrachPowerBoostArray = "Demod_UL_U_PRACH_Boost_Array";

        //SRS
        public const string UlAutoSRSActive = "Demod_Auto_UL_U1_SRS_Active";
        public const string UlAutoSRSSyncSlot = "Demod_Auto_UL_U1_SRS_SyncSlot";
        public const string UlAutoSRSAutoSync = "Demod_Auto_UL_U1_SRS_AutoSync";

        //Data
        public const string UlAutoSRSCyclicShift = "Demod_Auto_UL_U1_SRS_CyclicShift";
        public const string UlAutoSRSBWConfig = "Demod_Auto_UL_U1_SRS_BWConfig";
        /// <summary>
        /// The value shortens Bandwidth to BW.
        /// </summary>
        public const string UlAutoSRSBandwidth = "Demod_Auto_UL_U1_SRS_BW";
        /// <summary>
        /// The value shortens SubCarrier to Subcar and FreqDomainPosition to FreqDomainPos on the
        /// next line.
        /// </summary>
        public const string UlAutoSRSSubCarrierOffset = "Demod_Auto_UL_U1_SRS_SubcarOffset";
        public const string UlAutoSRSHoppingBW = "Demod_Auto_UL_U1_SRS_HoppingBW";
        public const string UlAutoSRSFreqDomainPosition = "Demod_Auto_UL_U1_SRS_FreqDomainPos";
        public const string UlAutoSRSSubFrameConfig = "Demod_Auto_UL_U1_SRS_SubframeConfig";
        public const string UlAutoSRSPowerBoost = "Demod_Auto_UL_U1_SRS_Boost";
        public const string UlAutoSRSConfigIdx = "Demod_Auto_UL_U1_SRS_ConfigIdx";

        //Data
        public const string UlUserSRSActiveArray = "Demod_UL_U_SRS_Active_Array";
        public const string UlUserSRSSyncSlotArray = "Demod_UL_U_SRS_SyncSlot_Array";
        public const string UlUserSRSAutoSyncArray = "Demod_UL_U_SRS_AutoSync_Array";
        public const string UlUserSRSCyclicShiftArray = "Demod_UL_U_SRS_CyclicShift_Array";
        public const string UlUserSRSBWConfigArray = "Demod_UL_U_SRS_BWConfig_Array";
        public const string UlUserSRSBandwidthArray = "Demod_UL_U_SRS_BW_Array";
        public const string UlUserSRSSubCarrierOffsetArray = "Demod_UL_U_SRS_SubcarOffset_Array";
        public const string UlUserSRSHoppingBWArray = "Demod_UL_U_SRS_HoppingBW_Array";
        public const string UlUserSRSFreqDomainPositionArray = "Demod_UL_U_SRS_FreqDomainPos_Array";
        public const string UlUserSRSSubFrameConfigArray = "Demod_UL_U_SRS_SubframeConfig_Array";
        public const string UlUserSRSPowerBoostArray = "Demod_UL_U_SRS_Boost_Array";
        public const string UlUserSRSConfigIdxArray = "Demod_UL_U_SRS_ConfigIdx_Array";

        //PHICH/PDCCH DCI Decoding
        public const string PUSCHDecodeType = "DemodPUSCHBitVectorSelect";
        /// <summary>
        /// Min and max keys come in pairs for each RNTI range, differing only in MinVal versus
        /// MaxVal.
        /// </summary>
        public const string RaRntiRangeMinVal = "DemodRaRntiRangeMinVal";
        public const string RaRntiRangeMaxVal = "DemodRaRntiRangeMaxVal";
        public const string TpcRntiRangeMinVal = "DemodTpcRntiRangeMinVal";
        public const string TpcRntiRangeMaxVal = "DemodTpcRntiRangeMaxVal";
        /// <summary>
        /// The value writes Dci in mixed case while the identifier writes DCI.
        /// </summary>
        public const string DCIDetectInclude = "DemodDciDetectInclude";

        //Analysis
        public const string EnableBer = "EnableBer";
        public const string BerOperation = "BerOperation";
        public const string BerOpLength = "BerOpLength";
        public const string BerInitialSyncAuto = "BerInitialSyncAuto";
        /// <summary>
        /// The NR5G-prefixed keys in this group, including NR5GResamplingRate, also keep value
        /// equal to identifier.
        /// </summary>
        public const string NR5GManualSyncIndex = "NR5GManualSyncIndex";
        public const string NR5GManualSyncFreqOffset = "NR5GManualSyncFreqOffset";
        public const string BerPNData = "BerPNData";
        public const string BerPNSyncAuto = "BerPNSyncAuto";
        public const string BerPNSyncInitState = "BerPNSyncInitState";
        public const string BerDecoderEnable = "BerDecoderEnable";
        public const string BerDecoderConfig = "BerDecoderConfig";
        public const string BerDecoderIter = "BerDecoderIter";
        public const string NR5GResamplingRate = "NR5GResamplingRate";
        public const string BerFilePath = "BerFilePath";
        public const string BerFilename = "BerFilename";
        /// <summary>
        /// BerFilename and BerFilenameQ are separate keys; the second differs only by the trailing
        /// Q.
        /// </summary>
        public const string BerFilenameQ = "BerFilenameQ";
        public const string BerFileIQSeparated = "BerFileIQSeparated";
        public const string BerFileFormat = "BerFileFormat";

        //Adv
        public const string CpLengthMode = "DemodCpLengthMode";
        public const string ExtendFreqLockRange = "DemodExtendFreqLockRange";
        public const string EqTraining = "DemodEqTraining";
        public const string EqTrainingMovingAvg = "DemodEqTrainingMovingAvg";
        public const string EqTrainingMovingAvgLength = "DemodEqTrainingMovingAvgLength";
        /// <summary>
        /// The value names a normalisation, "DemodNormalizeEqChanFreqResp", and drops the DL and
        /// Mimo words from the identifier.
        /// </summary>
        public const string DLEqTrainMimoChFreqNorm = "DemodNormalizeEqChanFreqResp";
        /// <summary>
        /// The value has no UL marker, so it is "DemodEqTrainingMode" even though the identifier
        /// starts with UL.
        /// </summary>
        public const string ULEqTrainingMode = "DemodEqTrainingMode";
        public const string SymTimeAdjMode = "DemodSymTimeAdjMode";
        public const string SymTimeAdjust = "DemodSymTimeAdjust";
        public const string EvmWindowLengthMode = "DemodEvmWindowLengthMode";
        public const string EvmWindowLengthSamp = "DemodEvmWindowLengthSamp";
        public const string PowerBoostNormalize = "DemodPowerBoostNormalize";
        /// <summary>
        /// The EVM minimisation values write EVM in upper case, and the IQ offset and imbalance
        /// values write IQ in upper case too.
        /// </summary>
        public const string EvmMinimization = "DemodEVMMinimization";
        public const string EvmMinimizationTiming = "DemodEVMMinimizationTiming";
        public const string EvmMinimizationFreq = "DemodEVMMinimizationFreq";
        public const string EvmMinimizationAmp = "DemodEVMMinimizationAmp";
        public const string EvmMinimizationIqOffset = "DemodEVMMinimizationIQOffset";
        public const string EvmMinimizationIqImb = "DemodEVMMinimizationIQImb";
        public const string IQImbalanceFreqComp = "DemodIQImbalanceFreqComp";
        /// <summary>
        /// The value adds Use and changes Filter's place, "DemodUseMulticarrierFilter", and writes
        /// Multicarrier in lower case c.
        /// </summary>
        public const string MultiCarrierFilter = "DemodUseMulticarrierFilter";
        /// <summary>
        /// No Demod prefix, and the value shortens Phase to Ph.
        /// </summary>
        public const string PhaseNoiseOpt = "PhNoiseOpt";
        /// <summary>
        /// The value reorders the words to "DemodEvmTransTimeExclude" and shortens Tran to Trans.
        /// </summary>
        public const string EvmExcludeTranTime = "DemodEvmTransTimeExclude";
        public const string ChannelCondition = "DemodChannelCondition";
        /// <summary>
        /// The three UL frequency keys differ only by Center, Low and High at the end of the value.
        /// </summary>
        public const string FreqUlCenter = "DemodFreqULCenter";
        public const string FreqUlLow = "DemodFreqULLow";
        public const string FreqUlHigh = "DemodFreqULHigh";
        public const string HOMEnabled = "DemodHOMEnabled";
        public const string PdschIqRefGenMode = "DemodPdschIqRefGenMode"; // this setting is not programming-visible


        //Trace result names

        public const string EVM = "EVM";
        public const string FreqErr = "FreqErr";
        /// <summary>
        /// The BER result keys come in groups: a result plus its total and error counts, once for
        /// bits and once for blocks.
        /// </summary>
        public const string BerResult = "BerResult";
        public const string BerTotalTestBits = "BerTotalTestBits";
        public const string BerErrorBits = "BerErrorBits";
        public const string BerBlerResult = "BerBlerResult";
        public const string BerTotalBlocks = "BerTotalBlocks";
        public const string BerBlockErrors = "BerBlockErrors";
        public const string BerNumOfResync = "BerNumOfResync";
        public const string BerFirstSyncLoc = "BerFirstSyncLoc";


        // for BER command
        public const string SammBerCategory = "SammBerCategory";  // for bit PER (PDSCH)
        /// <summary>
        /// Value matches the identifier; it is listed under the BER command heading with
        /// SammBerCategory.
        /// </summary>
        public const string BerResultSelectionArray = "BerResultSelectionArray";

    }
}
