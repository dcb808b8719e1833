/*
 * Holds string constants that serve as lookup keys for Demod LTE measurement settings and result
 * arrays, plus three static methods that build result-array keys. Most members are complete key
 * strings. The block from DLUser through SubFrameConfig holds prefixes and underscore-led suffixes
 * that combine into full keys, and many complete keys above that block equal such a combination;
 * for example, AutoULUser + PUSCH + RbStart gives the same text as ULAutoPuschRBStart. GetArrayKey
 * picks a downlink, auto-decode or uplink prefix, then appends the caller's key and the private
 * array suffix; GetAllocListArrayKey and GetSlotListArrayKey call it after prepending their own
 * private segment. No member holds mutable state, so the methods can be called in any order.
 */
namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Name string look up table for Demod Lte measurement
    /// </summary>
    public class NameStringLte
    {
        /// <summary>
        /// Every member is a public const string, so C# copies its value into each compiled caller,
        /// and callers in other assemblies keep the old text until they are rebuilt. Keys are
        /// matched as exact text, so any change to case or spelling produces a different key.
        /// </summary>
        public const string PresetToStandard = "DemodLTEPresetToStandard";

        /// <summary>
        /// The stored text reads TwoFrame while the identifier says MultiFrame, so code that
        /// matches on the string must use the value shown here rather than rebuild it from the
        /// member name.
        /// </summary>
        public const string MultiFrameAnalysisEnabled = "DemodLTETwoFrameAnalysisEnabled";
        public const string OppositeDirectionPresent = "DemodLTEOppDirectionPresent";

        public const string SyncType = "DemodLTESyncType";
        public const string AntennaPort = "DemodLTEAntennaPort";
        public const string NumTxAntenna = "DemodLTENumTxAntenna";
        /// <summary>
        /// The two MIMO sharing keys are stored as ControlChanDecoder and SharedChanDecoder. Their
        /// identifiers cannot be used to rebuild the text, so refer to the constant instead.
        /// </summary>
        public const string MimoControlChanSharing = "DemodLTEControlChanDecoder";
        public const string MimoSharedChanSharing = "DemodLTESharedChanDecoder";
        public const string MimoDecoding = "DemodLTEMIMODecoding";
        public const string CyclicDelayDiversity = "DemodLTECyclicDelayDiversity";

        /// <summary>
        /// NumLayers and NumCodewords hold whole DemodLTE keys. Per-user keys are built from
        /// NumLayersSuffix and NumCodewordsSuffix, so these two are not interchangeable with those
        /// suffixes.
        /// </summary>
        public const string NumLayers = "DemodLTENumLayers";
        public const string NumCodewords = "DemodLTENumCodewords";

        public const string AntDetThresh = "DemodLTEAntDetThresh";
        public const string AntennaElementSpacing = "DemodLTEAntennaElementSpacing";
        public const string NumElementsPerAntennaGroup = "DemodLTENumElementsPerAntennaGroup";
        public const string PilotOS = "DemodLTEPilotOS";
        public const string PilotPRS = "DemodLTEPilotPRS";

        public const string SyncSigAntennaPort = "DemodLTESyncSigAntennaPort";
        public const string CellSpecFreqShiftMode = "DemodLTECellSpecFreqShiftMode";
        public const string CellIdMode = "DemodLTECellIdMode";
        public const string CellId = "DemodLTECellId";
        public const string CodebookIndex = "DemodLTECodebookIndex";
        public const string PrsPreClockNumber = "DemodLTEPrsPreClockNumber"; // obsolete in MW
        /// <summary>
        /// RSScaleFactor and DmrsScaleFactor carry DL and UL segments in their text (DLRS, ULDMRS)
        /// that their identifiers leave out. The PSS and SSS scale factor keys below likewise store
        /// PSCH and SSCH.
        /// </summary>
        public const string RSScaleFactor = "DemodLTEDLRSScaleFactor";
        public const string DmrsScaleFactor = "DemodLTEULDMRSScaleFactor";
        public const string PuschCyclicShiftAlpha = "DemodLTEPUSCHCyclicShiftAlpha";
        public const string PSSScaleFactor = "DemodLTEPSCHScaleFactor";
        public const string SSSScaleFactor = "DemodLTESSCHScaleFactor";
        public const string PBCHScaleFactor = "DemodLTEPBCHScaleFactor";
        public const string PCFICHScaleFactor = "DemodLTEPCFICHScaleFactor";
        public const string PHICHScaleFactor = "DemodLTEPHICHScaleFactor";
        /// <summary>
        /// PHICH and PDCCH each have a base scale factor key and a second key ending in Incr. The
        /// base and Incr keys are distinct strings.
        /// </summary>
        public const string PHICHScaleFactorIncr = "DemodLTEPHICHScaleFactorIncr";
        public const string PDCCHScaleFactor = "DemodLTEPDCCHScaleFactor";
        public const string PDCCHScaleFactorIncr = "DemodLTEPDCCHScaleFactorIncr";
        public const string PDSCHScaleFactor = "DemodLTEPDSCHScaleFactor";
        public const string PUSCHScaleFactor = "DemodLTEPUSCHScaleFactor";
        public const string PDCCHAllocAutoDetect = "DemodLTEPDCCHAllocAutoDetect";
        /// <summary>
        /// The stored text ends in AllocV. MbsfnSubFrameConfig, PmchPresent, PmchScaleFactor and
        /// PmchModType also carry a trailing V that their identifiers omit, so match on the full
        /// string.
        /// </summary>
        public const string PDCCHAlloc = "DemodLTEPDCCHAllocV";
        public const string UseMatrixDecoder = "DemodLTEUseMatrixDecoder";
        public const string UseAntenna = "DemodLTEUseAntenna";
        public const string IncludeInactivePaths = "DemodLTEIncludeInactivePaths";
        public const string ULHalfSubcarShift = "DemodLTEULHalfSubcarShift"; // Obsolete as of MX6.1.0.0
        public const string EqTrainingMovingAvg = "DemodLTEEqTrainingMovingAvg";

        public const string MeasIntSlot = "DemodLTEMeasIntSlot";
        public const string MeasIntSym = "DemodLTEMeasIntSym";
        public const string MeasOffsetSlot = "DemodLTEMeasOffsetSlot";
        public const string MeasOffsetSym = "DemodLTEMeasOffsetSym";

        public const string ResLen = "DemodLTEResLen";
        public const string AnalysisBoundary = "DemodLTEAnalysisBoundary";
        public const string UseDataBurstAnalysis = "DemodLTEUseDataBurstAnalysis";

        public const string EqTraining = "DemodLTEEqTraining";

        public const string SymTimeAdjMode = "DemodLTESymTimeAdjMode";
        /// <summary>
        /// The PHICH duration, alloc and Mi keys spell Phich in mixed case, unlike the uppercase
        /// PHICH in the scale factor keys above. Ordinary .NET string comparison is case sensitive,
        /// so the two spellings are not interchangeable.
        /// </summary>
        public const string PHICHDuration = "DemodLTEPhichDurationMode";
        public const string PHICHAlloc = "DemodLTEPhichAlloc";
        public const string PHICHMiDefinition = "DemodLTEPhichMiDefinition";

        /// <summary>
        /// The identifier is spelled Analisys while the stored text is AnalysisLayerIndex, so
        /// search by the value when tracing where this key is used.
        /// </summary>
        public const string AnalisysLayerIndex = "DemodLTEAnalysisLayerIndex";
        
        public const string InputChannel = "DemodLTEInputChannel";

        public const string EvmWindowLengthMode = "DemodLTEEvmWindowLengthMode"; // obsolete as of MX6.0.0.0
        public const string EvmWindowLengthSamp = "DemodLTEEvmWindowLengthSamp"; // obsolete as of MX6.0.0.0

        public const string ULSyncSlot = "DemodLTEUlSyncSlot"; // obsolete but kept for backward compatibility

        public const string CellSpecFreqShift = "DemodLTECellSpecFreqShift";

        public const string PuschBaseZCSeqRootIndex = "DemodLTEPuschBaseZCSeqRootIndex";

        public const string EqTrainingMovingAvgLength = "DemodLTEEqTrainingMovingAvgLength";

        /// <summary>
        /// The stored text NormalizeEqChanFreqResp shares no wording with the identifier
        /// DLEqTrainMimoChFreqNorm.
        /// </summary>
        public const string DLEqTrainMimoChFreqNorm = "DemodLTENormalizeEqChanFreqResp";

        /// <summary>
        /// ULEqTrainingMode stores DemodLTEEqTrainingMode with no UL segment. EqTraining stores
        /// DemodLTEEqTraining, which is a prefix of this text, yet the two are distinct keys.
        /// </summary>
        public const string ULEqTrainingMode = "DemodLTEEqTrainingMode";

        /// <summary>
        /// These two count keys have no _U segment. DLAutoUser + Count yields
        /// DemodLTE_Auto_DL_U_Count, which is a different key from DemodLTE_Auto_DL_Count.
        /// </summary>
        public const string DLAutoUserCount = "DemodLTE_Auto_DL_Count";
        public const string ULAutoUserCount = "DemodLTE_Auto_UL_Count";

        //SPECIFIC PARAMETERS
        public const string PSSEnabled = "DemodLTEPSCHEnabled";   // obsolete in MW
        public const string SSSEnabled = "DemodLTESSCHEnabled";   // obsolete in MW
        public const string RSEnabled = "DemodLTERSEnabled";    // obsolete as of MX6.1.0.0
        public const string PDCCHEnabled = "DemodLTEPDCCHEnabled";   // obsolete as of MX6.1.0.0
        public const string PBCHEnabled = "DemodLTEPBCHEnabled";    // obsolete as of MX6.1.0.0
        public const string PCFICHEnabled = "DemodLTEPCFICHEnabled";  // obsolete as of MX6.1.0.0
        public const string PHICHEnabled = "DemodLTEPHICHEnabled";   // obsolete as of MX6.1.0.0
        public const string InactiveEnabled = "DemodLTEInactiveEnabled";
        public const string PuschDftSwap = "DemodLTEPuschDftSwap";
        public const string UseBaseZCSeqTruncation = "DemodLTEUseBaseZCSeqTruncation";
        public const string ReportEvmInDb = "DemodLTEReportEvmInDb";
        public const string UseRelPowerLevels = "DemodLTEUseRelPowerLvls";
        public const string PowerBoostNormalize = "DemodLTEPowerBoostNormalize";
        public const string PHICHDespread = "DemodLTEPHICHDespread";   // obsolete as of MX6.1.0.0
        public const string ExtendFreqLockRange = "DemodLTEExtendFreqLockRange";

        //EVM Minimization settings
        public const string EvmMinimization = "DemodLTEEVMMinimization";
        /// <summary>
        /// Each of the four minimization keys extends the EvmMinimization text by one word (Amp,
        /// Timing, Freq, IQOffset). A lookup that matches by prefix instead of whole text would
        /// therefore catch all five keys.
        /// </summary>
        public const string EvmMinimizationAmp = "DemodLTEEVMMinimizationAmp";
        public const string EvmMinimizationTiming = "DemodLTEEVMMinimizationTiming";
        public const string EvmMinimizationFreq = "DemodLTEEVMMinimizationFreq";
        public const string EvmMinimizationIqOffset = "DemodLTEEVMMinimizationIQOffset";

        //EVM Calculation
        public const string EvmTransTimeExclude = "DemodLTEEvmTransTimeExclude";

        //PDCCH Allocation
        public const string PDCCHAllocConst = "DemodLTEPdcchAllocConst";

        /// <summary>
        /// CopyAutoToManual is the DemodLTE-prefixed key. CopyAutoToManualLocal further down stores
        /// the bare text CopyAutoToManual, so the two constants are different keys despite the
        /// shared wording.
        /// </summary>
        public const string CopyAutoToManual = "DemodLTECopyAutoToManual";
        public const string AutoCopiedToManual = "DemodLTEAutoCopiedToManual";

        //PSCH
        public const string PSCHModType = "DemodLTEPSCHModType";

        //SSCH
        public const string SSCHModType = "DemodLTESSCHModType";

        //PBCH
        public const string PBCHModType = "DemodLTEPBCHModType";

        //PHICH
        public const string PHICHModType = "DemodLTEPHICHModType";

        //RS
        public const string DLRSModType = "DemodLTEDLRSModType";

        public const string SSCHDetectType = "DemodLTESSCHDetectType"; // obsolete as of MX6.0.0.0

        /// <summary>
        /// The Version keys for PDSCH, PBCH, DL RS/PRS, PUSCH and PUCCH all follow the DemodLTE
        /// plus channel plus Version pattern; only DLRSPrsVersion joins two names in its channel
        /// part.
        /// </summary>
        public const string PDSCHVersion = "DemodLTEPDSCHVersion";
        public const string PDSCHCellSpecificRatio = "DemodLTEPDSCHCellSpecificRatio";

        //PBCH
        public const string PBCHVersion = "DemodLTEPBCHVersion";

        //RS
        public const string DLRSPrsVersion = "DemodLTEDLRSPrsVersion";

        public const string PUSCHVersion = "DemodLTEPUSCHVersion";
        public const string PUCCHVersion = "DemodLTEPUCCHVersion";

        public const string SymTimeAdjust = "DemodLTESymTimeAdjust";

        /// <summary>
        /// MirrorFreqSpectrum stores MirrorFreq without Spectrum, and MultiCarrierFilter below
        /// stores UseMulticarrierFilter with a lowercase c.
        /// </summary>
        public const string MirrorFreqSpectrum = "DemodLTEMirrorFreq";

        public const string MultiCarrierFilter = "DemodLTEUseMulticarrierFilter";

        //Time Scale Factor - used to track effective sampling rate
        public const string TimeScaleFactor = "DemodLTETimeScaleFactor";

        // Max number of layers - for readback
        public const string MaxNumLayers = "DemodLTEMaxNumLayers";

        public const string ChannelCondition = "DemodLTEChannelCondition";

        /// <summary>
        /// The three UL frequency keys share the DemodLTEFreqUL stem and differ only in their Low,
        /// High or Center ending.
        /// </summary>
        public const string FreqULLow = "DemodLTEFreqULLow";

        public const string FreqULHigh = "DemodLTEFreqULHigh";

        public const string FreqULCenter = "DemodLTEFreqULCenter";

        public const string PhaseOffsetCorrectionV = "DemodLTEPhaseOffsetCorrectionV";

        /// <summary>
        /// The PRS keys store PRS in capitals, and PrsNumSubFrames stores NumSubframes with a
        /// lowercase f, so use the constants instead of reconstructing the text.
        /// </summary>
        public const string PrsActive = "DemodLTEPRSActive";
        public const string PrsEnabled = "DemodLTEPRSEnabled";
        public const string PrsBandwidth = "DemodLTEPRSBandwidth";
        public const string PrsScaleFactor = "DemodLTEPRSScaleFactor";
        public const string PrsConfigIndex = "DemodLTEPRSConfigIndex";
        public const string PrsNumSubFrames = "DemodLTEPRSNumSubframes";

        /// <summary>
        /// MbsfnRegionLength is stored as NonMBSFNRegionLength, with a Non prefix that the
        /// identifier lacks.
        /// </summary>
        public const string MbsfnActive = "DemodLTEMBSFNActive";
        public const string MbsfnAreaId = "DemodLTEMBSFNAreaId";
        public const string MbsfnRegionLength = "DemodLTENonMBSFNRegionLength";
        public const string MbsfnSubFrameConfig = "DemodLTEMBSFNSubframeConfigV";
        public const string MbsfnRSScaleFactor = "DemodLTEMBSFNRSScaleFactor";
        public const string MbsfnRSEnabled = "DemodLTEMBSFNRSEnabled";

        public const string PmchEnabled = "DemodLTEPMCHEnabled";
        public const string PmchPresent = "DemodLTEPMCHPresentV";
        public const string PmchScaleFactor = "DemodLTEPMCHScaleFactorV";
        public const string PmchModType = "DemodLTEPMCHModTypeV";

        /// <summary>
        /// UsePerAntennaEPRE is a whole key. Per-user keys instead end in the PerAntennaEPRE
        /// suffix; for example, QPSKPerAntennaEpre is DemodLTE_Auto_DL_U1_PerAntennaEPRE.
        /// </summary>
        public const string UsePerAntennaEPRE = "DemodLTEUsePerAntennaEPRE";

        // Decode Specific / Page Specific settings
        public const string PBCHDecodeType = "DemodLTEPBCHBitVectorSelect";
        /// <summary>
        /// Like PBCHDecodeType above, each of these keys is stored as channel plus BitVectorSelect.
        /// A text search for DecodeType finds none of the six values.
        /// </summary>
        public const string PCFICHDecodeType = "DemodLTEPCFICHBitVectorSelect";
        public const string PDCCHDecodeType = "DemodLTEPDCCHBitVectorSelect";
        public const string PDSCHDecodeType = "DemodLTEPDSCHBitVectorSelect";
        public const string PUSCHDecodeType = "DemodLTEPUSCHBitVectorSelect";
        public const string PUCCHDecodeType = "DemodLTEPUCCHBitVectorSelect";

        /// <summary>
        /// The RA-RNTI and TPC-RNTI ranges each use a separate MinVal key and MaxVal key. Nothing
        /// in this class ties a pair together or orders its two values.
        /// </summary>
        public const string RaRntiRangeMinVal = "DemodLTERaRntiRangeMinVal";
        public const string RaRntiRangeMaxVal = "DemodLTERaRntiRangeMaxVal";

        public const string TpcRntiRangeMinVal = "DemodLTETpcRntiRangeMinVal";
        public const string TpcRntiRangeMaxVal = "DemodLTETpcRntiRangeMaxVal";

        public const string DCIDetectInclude = "DemodLTEDciDetectInclude";

        /// <summary>
        /// These four keys differ only in the layer count, 1 to 4, placed before Layer. No method
        /// here composes them from a number, so callers must pick the constant directly.
        /// </summary>
        public const string DciFmt2PuschPmiReport1Layer = "DemodLTEDciFmt2PuschPmiReport1Layer";
        public const string DciFmt2PuschPmiReport2Layer = "DemodLTEDciFmt2PuschPmiReport2Layer";
        public const string DciFmt2PuschPmiReport3Layer = "DemodLTEDciFmt2PuschPmiReport3Layer";
        public const string DciFmt2PuschPmiReport4Layer = "DemodLTEDciFmt2PuschPmiReport4Layer";

        /// <summary>
        /// PUSCH HARQ-ACK, RI and CQI/PMI each have InfoSize, InfoSizeAuto and OffsetIndex keys.
        /// PUCCH below has only the size pair for HARQ-ACK and CQI/PMI, with no OffsetIndex key.
        /// </summary>
        public const string PuschHarqAckInfoSize = "DemodLTEPuschHarqAckInfoSize";
        public const string PuschHarqAckInfoSizeAuto = "DemodLTEPuschHarqAckInfoSizeAuto";
        public const string PuschHarqAckOffsetIndex = "DemodLTEPuschHarqAckOffsetIndex";

        public const string PuschRiInfoSize = "DemodLTEPuschRiInfoSize";
        public const string PuschRiInfoSizeAuto = "DemodLTEPuschRiInfoSizeAuto";
        public const string PuschRiOffsetIndex = "DemodLTEPuschRiOffsetIndex";

        public const string PuschCqiPmiInfoSize = "DemodLTEPuschCqiPmiInfoSize";
        public const string PuschCqiPmiInfoSizeAuto = "DemodLTEPuschCqiPmiInfoSizeAuto";
        public const string PuschCqiPmiOffsetIndex = "DemodLTEPuschCqiPmiOffsetIndex";

        public const string PucchHarqAckInfoSize = "DemodLTEPucchHarqAckInfoSize";
        public const string PucchHarqAckInfoSizeAuto = "DemodLTEPucchHarqAckInfoSizeAuto";
        public const string PucchCqiPmiInfoSize = "DemodLTEPucchCqiPmiInfoSize";
        public const string PucchCqiPmiInfoSizeAuto = "DemodLTEPucchCqiPmiInfoSizeAuto";

        /// <summary>
        /// UersWeightsCompensateChannelResponse is stored in the shorter form UERSCompChannelResp.
        /// </summary>
        public const string UersWeightsDisplayMode = "DemodLTEUERSWeightsDispMode";
        public const string UersWeightsInRealImag = "DemodLTEUERSWeightsInRealImag";
        public const string UersWeightsCompensateChannelResponse = "DemodLTEUERSCompChannelResp";

        /// <summary>
        /// The stored text contains PUXCH and Fback, neither of which appears in the identifier.
        /// </summary>
        public const string TddAckNackFeedbackMode = "DemodLTEPUXCHTddAckNackFbackMode";

        // Public for public property
        public const string NumInputChans = "DemodLTENumInputChans";

        /// <summary>
        /// MeasChanMap is stored without the DemodLTE prefix, unlike InputChannelsInclude just
        /// above.
        /// </summary>
        public const string InputChannelsInclude = "DemodLTEInputChannelsInclude";
        public const string MeasChanMap = "MeasChanMap";
        
        //AxisDisplay
        public const string XAxisSubframeTraces = "DemodLTEXAxisSubframeTraces";

        public const string LocalLteModFmt = "LocalLteModFmt";

        /// <summary>
        /// The four auto downlink user keys are DLAutoUser followed by a digit from 1 to 4; for
        /// example, DLAutoUser + "1" gives DemodLTE_Auto_DL_U1, which equals AutoDLUserQpsk. Every
        /// QPSK, QAM16, QAM64 and QAM256 key below begins with one of these four texts.
        /// </summary>
        public const string AutoDLUserQpsk   = "DemodLTE_Auto_DL_U1";
        public const string AutoDLUserQam16  = "DemodLTE_Auto_DL_U2";
        public const string AutoDLUserQam64  = "DemodLTE_Auto_DL_U3";
        public const string AutoDLUserQam256 = "DemodLTE_Auto_DL_U4";

        /// <summary>
        /// Each Name and Include key here equals its user key plus the Name or Include suffix
        /// defined later. For example, AutoDLUserQpsk + Include gives DemodLTE_Auto_DL_U1_Include,
        /// the same text as QPSKEnabled.
        /// </summary>
        public const string QPSKName  = "DemodLTE_Auto_DL_U1_Name";
        public const string QPSKEnabled = "DemodLTE_Auto_DL_U1_Include";
        public const string QAM16Name = "DemodLTE_Auto_DL_U2_Name";
        public const string QAM16Enabled = "DemodLTE_Auto_DL_U2_Include";
        public const string QAM64Name = "DemodLTE_Auto_DL_U3_Name";
        public const string QAM64Enabled = "DemodLTE_Auto_DL_U3_Include";
        
        /// <summary>
        /// The ModType, Boost and PerAntennaEPRE keys follow the same rule with their matching
        /// suffixes; QAM16ModType, for instance, equals AutoDLUserQam16 + ModType.
        /// </summary>
        public const string QPSKModType  = "DemodLTE_Auto_DL_U1_ModType";
        public const string QAM16ModType = "DemodLTE_Auto_DL_U2_ModType";
        public const string QAM64ModType = "DemodLTE_Auto_DL_U3_ModType";

        public const string QPSKPowerBoost  = "DemodLTE_Auto_DL_U1_Boost";
        public const string QAM16PowerBoost = "DemodLTE_Auto_DL_U2_Boost";
        public const string QAM64PowerBoost = "DemodLTE_Auto_DL_U3_Boost";
        public const string QPSKPerAntennaEpre  = "DemodLTE_Auto_DL_U1_PerAntennaEPRE";
        public const string QAM16PerAntennaEpre = "DemodLTE_Auto_DL_U2_PerAntennaEPRE";
        public const string QAM64PerAntennaEpre = "DemodLTE_Auto_DL_U3_PerAntennaEPRE";

        /// <summary>
        /// The CW1 keys match the CW1ModType and CW1Boost suffixes. For example, AutoDLUserQam64 +
        /// CW1Boost gives DemodLTE_Auto_DL_U3_CW1_Boost, which equals QAM64CW1PowerBoost.
        /// </summary>
        public const string QPSKCW1ModType  = "DemodLTE_Auto_DL_U1_CW1_ModType";
        public const string QAM16CW1ModType = "DemodLTE_Auto_DL_U2_CW1_ModType";
        public const string QAM64CW1ModType = "DemodLTE_Auto_DL_U3_CW1_ModType";

        public const string QPSKCW1PowerBoost  = "DemodLTE_Auto_DL_U1_CW1_Boost";
        public const string QAM16CW1PowerBoost = "DemodLTE_Auto_DL_U2_CW1_Boost";
        public const string QAM64CW1PowerBoost = "DemodLTE_Auto_DL_U3_CW1_Boost";

        public const string QPSKPrecoding  = "DemodLTE_Auto_DL_U1_Precoding";
        public const string QAM16Precoding = "DemodLTE_Auto_DL_U2_Precoding";
        public const string QAM64Precoding = "DemodLTE_Auto_DL_U3_Precoding";

        /// <summary>
        /// These keys match NumLayersSuffix and NumCodewordsSuffix. The identifiers write CodeWords
        /// with a capital W, but the stored text uses Codewords.
        /// </summary>
        public const string QPSKNumLayers  = "DemodLTE_Auto_DL_U1_NumLayers";
        public const string QAM16NumLayers = "DemodLTE_Auto_DL_U2_NumLayers";
        public const string QAM64NumLayers = "DemodLTE_Auto_DL_U3_NumLayers";

        public const string QPSKNumCodeWords  = "DemodLTE_Auto_DL_U1_NumCodewords";
        public const string QAM16NumCodeWords = "DemodLTE_Auto_DL_U2_NumCodewords";
        public const string QAM64NumCodeWords = "DemodLTE_Auto_DL_U3_NumCodewords";

        /// <summary>
        /// The CyclicDelayDiversity keys store the short CDD segment, and the CodeBookIndex keys
        /// store CodebookIdx, matching the CDD and CodebookIdx suffixes.
        /// </summary>
        public const string QPSKCyclicDelayDiversity  = "DemodLTE_Auto_DL_U1_CDD";
        public const string QAM16CyclicDelayDiversity = "DemodLTE_Auto_DL_U2_CDD";
        public const string QAM64CyclicDelayDiversity = "DemodLTE_Auto_DL_U3_CDD";

        public const string QPSKCodeBookIndex  = "DemodLTE_Auto_DL_U1_CodebookIdx";
        public const string QAM16CodeBookIndex = "DemodLTE_Auto_DL_U2_CodebookIdx";
        public const string QAM64CodeBookIndex = "DemodLTE_Auto_DL_U3_CodebookIdx";

        public const string QPSKCW0Enabled  = "DemodLTE_Auto_DL_U1_CW0_Enabled";
        public const string QAM16CW0Enabled = "DemodLTE_Auto_DL_U2_CW0_Enabled";
        public const string QAM64CW0Enabled = "DemodLTE_Auto_DL_U3_CW0_Enabled";
        
        public const string QPSKCW1Enabled  = "DemodLTE_Auto_DL_U1_CW1_Enabled";
        public const string QAM16CW1Enabled = "DemodLTE_Auto_DL_U2_CW1_Enabled";
        public const string QAM64CW1Enabled = "DemodLTE_Auto_DL_U3_CW1_Enabled";

        /// <summary>
        /// Each modulation group has six keys, UERSActive, UERSInclude, UERSBoost, UERSTxPortNo,
        /// UERSNScId and RNTI, each built from its user key and the matching suffix. For QAM256
        /// these six sit at the end of its group.
        /// </summary>
        public const string QPSKUERSActive = "DemodLTE_Auto_DL_U1_UERSActive";
        public const string QPSKUERSInclude = "DemodLTE_Auto_DL_U1_UERSInclude";
        public const string QPSKUERSBoost = "DemodLTE_Auto_DL_U1_UERSBoost";
        public const string QPSKUERSTxPortNo = "DemodLTE_Auto_DL_U1_UERSTxPortNo";
        public const string QPSKUERSNScId = "DemodLTE_Auto_DL_U1_UERSNScId";
        public const string QPSKRNTI = "DemodLTE_Auto_DL_U1_RNTI";

        public const string QAM16UERSActive = "DemodLTE_Auto_DL_U2_UERSActive";
        public const string QAM16UERSInclude = "DemodLTE_Auto_DL_U2_UERSInclude";
        public const string QAM16UERSBoost = "DemodLTE_Auto_DL_U2_UERSBoost";
        public const string QAM16UERSTxPortNo = "DemodLTE_Auto_DL_U2_UERSTxPortNo";
        public const string QAM16UERSNScId = "DemodLTE_Auto_DL_U2_UERSNScId";
        public const string QAM16RNTI = "DemodLTE_Auto_DL_U2_RNTI";

        public const string QAM64UERSActive = "DemodLTE_Auto_DL_U3_UERSActive";
        public const string QAM64UERSInclude = "DemodLTE_Auto_DL_U3_UERSInclude";
        public const string QAM64UERSBoost = "DemodLTE_Auto_DL_U3_UERSBoost";
        public const string QAM64UERSTxPortNo = "DemodLTE_Auto_DL_U3_UERSTxPortNo";
        public const string QAM64UERSNScId = "DemodLTE_Auto_DL_U3_UERSNScId";
        public const string QAM64RNTI = "DemodLTE_Auto_DL_U3_RNTI";

        /// <summary>
        /// The QAM256 keys use U4 and cover the same twenty parameters as each of the U1 to U3
        /// groups above, but they are listed one modulation at a time instead of interleaved.
        /// </summary>
        public const string QAM256Name = "DemodLTE_Auto_DL_U4_Name";
        public const string QAM256Enabled = "DemodLTE_Auto_DL_U4_Include";

        public const string QAM256ModType = "DemodLTE_Auto_DL_U4_ModType";

        public const string QAM256PowerBoost = "DemodLTE_Auto_DL_U4_Boost";
        public const string QAM256PerAntennaEpre = "DemodLTE_Auto_DL_U4_PerAntennaEPRE";

        public const string QAM256CW1ModType = "DemodLTE_Auto_DL_U4_CW1_ModType";

        public const string QAM256CW1PowerBoost = "DemodLTE_Auto_DL_U4_CW1_Boost";

        public const string QAM256Precoding = "DemodLTE_Auto_DL_U4_Precoding";

        public const string QAM256NumLayers = "DemodLTE_Auto_DL_U4_NumLayers";

        public const string QAM256NumCodeWords = "DemodLTE_Auto_DL_U4_NumCodewords";

        public const string QAM256CyclicDelayDiversity = "DemodLTE_Auto_DL_U4_CDD";
        
        public const string QAM256CodeBookIndex = "DemodLTE_Auto_DL_U4_CodebookIdx";

        public const string QAM256CW0Enabled = "DemodLTE_Auto_DL_U4_CW0_Enabled";
        
        public const string QAM256CW1Enabled = "DemodLTE_Auto_DL_U4_CW1_Enabled";

        public const string QAM256UERSActive = "DemodLTE_Auto_DL_U4_UERSActive";
        public const string QAM256UERSInclude = "DemodLTE_Auto_DL_U4_UERSInclude";
        public const string QAM256UERSBoost = "DemodLTE_Auto_DL_U4_UERSBoost";
        public const string QAM256UERSTxPortNo = "DemodLTE_Auto_DL_U4_UERSTxPortNo";
        public const string QAM256UERSNScId = "DemodLTE_Auto_DL_U4_UERSNScId";
        public const string QAM256RNTI = "DemodLTE_Auto_DL_U4_RNTI";

        // Auto PDSCH-processed UL Traces
        public const string AutoULUser                     = "DemodLTE_Auto_UL_U1";

        // Auto PUSCH
        // -- PUSCH parameters
        public const string ULAutoPuschActive                 = "DemodLTE_Auto_UL_U1_PUSCH_Active";
        /// <summary>
        /// Each of these keys, and the Active key above, is AutoULUser + PUSCH + a suffix from the
        /// auto decode region. For example, AutoULUser + PUSCH + RbStart gives
        /// DemodLTE_Auto_UL_U1_PUSCH_RbStart, which equals ULAutoPuschRBStart.
        /// </summary>
        public const string ULAutoPuschSyncSlot               = "DemodLTE_Auto_UL_U1_PUSCH_SyncSlot";
        public const string ULAutoPuschAutoSync               = "DemodLTE_Auto_UL_U1_PUSCH_AutoSync";
        public const string ULAutoPuschUseChParams            = "DemodLTE_Auto_UL_U1_PUSCH_UseChParams";
        public const string ULAutoPuschNDmrs1                 = "DemodLTE_Auto_UL_U1_PUSCH_nDMRS1";
        public const string ULAutoPuschNDmrs2                 = "DemodLTE_Auto_UL_U1_PUSCH_nDMRS2";
        public const string ULAutoPuschDeltaSS                = "DemodLTE_Auto_UL_U1_PUSCH_Delta_ss";
        public const string ULAutoPuschRBStart                = "DemodLTE_Auto_UL_U1_PUSCH_RbStart";
        public const string ULAutoPuschRBEnd                  = "DemodLTE_Auto_UL_U1_PUSCH_RbEnd";
        public const string ULAutoPuschModType                = "DemodLTE_Auto_UL_U1_PUSCH_ModType";
        public const string ULAutoPuschPowerBoost             = "DemodLTE_Auto_UL_U1_PUSCH_Boost";
        // PUSCH DMRS Parameters
        public const string ULAutoPuschDmrsGroup              = "DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup";                
        public const string ULAutoPuschDmrsSeq                = "DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq";
        /// <summary>
        /// The identifier says CyclicShift, but the stored text ends in DmrsAlpha, which is the
        /// value of the DmrsCyclicShift suffix.
        /// </summary>
        public const string ULAutoPuschDmrsCyclicShift        = "DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha";                
        public const string ULAutoPuschDmrsPowerBoost         = "DemodLTE_Auto_UL_U1_PUSCH_DmrsPower";
        public const string ULAutoPuschFreqHopping            = "DemodLTE_Auto_UL_U1_PUSCH_FreqHopping";
        public const string ULAutoPuschFreqHopOffset          = "DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset";
        public const string ULAutoPuschFreqHopNsb             = "DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb";

        // Auto PUCCH
        // -- PUCCH Parameters
        public const string ULAutoPucchActive                 = "DemodLTE_Auto_UL_U1_PUCCH_Active";
        /// <summary>
        /// The PUCCH keys follow the AutoULUser + PUCCH + suffix pattern. ULAutoPucchFormatN1 is
        /// stored with the AutoDetectParams suffix and ULAutoPucchFirstRB with RbStart, so neither
        /// identifier predicts its text.
        /// </summary>
        public const string ULAutoPucchSyncSlot               = "DemodLTE_Auto_UL_U1_PUCCH_SyncSlot";
        public const string ULAutoPucchAutoSync               = "DemodLTE_Auto_UL_U1_PUCCH_AutoSync";
        public const string ULAutoPucchFormatN1               = "DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams";
        public const string ULAutoPucchUseChParams            = "DemodLTE_Auto_UL_U1_PUCCH_UseChParams";
        public const string ULAutoPucchNRB2                   = "DemodLTE_Auto_UL_U1_PUCCH_N_RB2";
        public const string ULAutoPucchNCS1                   = "DemodLTE_Auto_UL_U1_PUCCH_N_CS1";
        public const string ULAutoPucchN1                     = "DemodLTE_Auto_UL_U1_PUCCH_N1";
        public const string ULAutoPucchN2                     = "DemodLTE_Auto_UL_U1_PUCCH_N2";
        public const string ULAutoPucchN3                     = "DemodLTE_Auto_UL_U1_PUCCH_N3";
        public const string ULAutoPucchDeltaShift             = "DemodLTE_Auto_UL_U1_PUCCH_Delta_shift";
        public const string ULAutoPucchFirstRB                = "DemodLTE_Auto_UL_U1_PUCCH_RbStart";
        public const string ULAutoPucchFormat                 = "DemodLTE_Auto_UL_U1_PUCCH_PucchFormat";
        public const string ULAutoPucchCyclicShift            = "DemodLTE_Auto_UL_U1_PUCCH_Alpha";
        public const string ULAutoPucchOS                     = "DemodLTE_Auto_UL_U1_PUCCH_Os";
        public const string ULAutoPucchPowerBoost             = "DemodLTE_Auto_UL_U1_PUCCH_Boost";
        // PUCCH Dmrs Parameters
        public const string ULAutoPucchDmrsGroup              = "DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup";
        public const string ULAutoPucchDmrsPowerBoost         = "DemodLTE_Auto_UL_U1_PUCCH_DmrsPower";

        // Auto PRACH
        // -- PRACH Parameters
        public const string ULAutoPrachActive                 = "DemodLTE_Auto_UL_U1_PRACH_Active";
        /// <summary>
        /// ULAutoPrachNRAprb is stored as AutoULUser + PRACH + FirstRB. The other PRACH keys pair
        /// with ConfigIdx, RootSeqIdx, CSSet, CSConfig, PreambleID, Boost and SyncResource in the
        /// same way.
        /// </summary>
        public const string ULAutoPrachNRAprb                 = "DemodLTE_Auto_UL_U1_PRACH_FirstRB";
        public const string ULAutoPrachConfigIdx              = "DemodLTE_Auto_UL_U1_PRACH_ConfigIdx";
        public const string ULAutoPrachRootSeqIdx             = "DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx";
        public const string ULAutoPrachCSSet                  = "DemodLTE_Auto_UL_U1_PRACH_CSSet";
        public const string ULAutoPrachCSConfig               = "DemodLTE_Auto_UL_U1_PRACH_CSConfig";
        public const string ULAutoPrachPreambleID             = "DemodLTE_Auto_UL_U1_PRACH_PreambleID";
        public const string ULAutoPrachPowerBoost             = "DemodLTE_Auto_UL_U1_PRACH_Boost";
        public const string ULAutoPrachSyncResource           = "DemodLTE_Auto_UL_U1_PRACH_SyncResource";

        // Auto SRS
        // -- SRS Parameters
        public const string ULAutoSrsActive                   = "DemodLTE_Auto_UL_U1_SRS_Active";
        /// <summary>
        /// The SRS keys combine AutoULUser + SRS with SrsCyclicShift, SrsBWConfig, SrsBW,
        /// SubCarrierOffset, HoppingBW, FreqDomainPos, SubFrameConfig, Boost, ConfigIdx, MaxUpPTS,
        /// NraS1 or NraS6. SubFrameConfig stores Subframe with a lowercase f.
        /// </summary>
        public const string ULAutoSrsSyncSlot                 = "DemodLTE_Auto_UL_U1_SRS_SyncSlot";
        public const string ULAutoSrsAutoSync                 = "DemodLTE_Auto_UL_U1_SRS_AutoSync";
        public const string ULAutoSrsCyclicShift              = "DemodLTE_Auto_UL_U1_SRS_CyclicShift";
        public const string ULAutoSrsBandwidthConfiguration   = "DemodLTE_Auto_UL_U1_SRS_BWConfig";
        public const string ULAutoSrsBandwidth                = "DemodLTE_Auto_UL_U1_SRS_BW";
        public const string ULAutoSrsSubCarrierOffset         = "DemodLTE_Auto_UL_U1_SRS_SubcarOffset";
        public const string ULAutoSrsHoppingBandwidth         = "DemodLTE_Auto_UL_U1_SRS_HoppingBW";
        public const string ULAutoSrsFrequencyDomainPosition  = "DemodLTE_Auto_UL_U1_SRS_FreqDomainPos";
        public const string ULAutoSrsSubframeConfiguration    = "DemodLTE_Auto_UL_U1_SRS_SubframeConfig";
        public const string ULAutoSrsPowerBoost               = "DemodLTE_Auto_UL_U1_SRS_Boost";
        public const string ULAutoSrsConfigIdx                = "DemodLTE_Auto_UL_U1_SRS_ConfigIdx";
        public const string ULAutoSrsMaxUpPTS                 = "DemodLTE_Auto_UL_U1_SRS_MaxUpPTS";
        public const string ULAutoSrsNraS1                    = "DemodLTE_Auto_UL_U1_SRS_NraS1";
        public const string ULAutoSrsNraS6                    = "DemodLTE_Auto_UL_U1_SRS_NraS6";

        /// <summary>
        /// These per-user keys equal AutoULUser plus CellIdSuffix, RNTI, SysFrameNo, NRbPucch,
        /// GroupHop or SeqHop. CellIdSuffix is _CellID, whereas the standalone CellId key near the
        /// top stores DemodLTECellId.
        /// </summary>
        public const string ULAutoUserCellID                  = "DemodLTE_Auto_UL_U1_CellID";
        public const string ULAutoUserRNTI                    = "DemodLTE_Auto_UL_U1_RNTI";
        public const string ULAutoUserSysFrameNo              = "DemodLTE_Auto_UL_U1_SysFrameNo";
        public const string ULAutoUserNRBPucch                = "DemodLTE_Auto_UL_U1_nPUCCHRB";
        public const string ULAutoUserGroupHopping            = "DemodLTE_Auto_UL_U1_GroupHop";
        public const string ULAutoUserSeqHopping              = "DemodLTE_Auto_UL_U1_SeqHop";

        /// <summary>
        /// Each Enabled key here equals AutoULUser plus IncludePusch, IncludePuschDmrs,
        /// IncludePucch, IncludePucchDmrs, IncludePrach or IncludeSrs. They differ from the
        /// unprefixed PuschAutoInclude family further down.
        /// </summary>
        public const string PUSCHAutoEnabled                  = "DemodLTE_Auto_UL_U1_PUSCH_Include";
        public const string PUSCHDMRSAutoEnabled              = "DemodLTE_Auto_UL_U1_PUSCH_IncludeDmrs";
        public const string PUCCHAutoEnabled                  = "DemodLTE_Auto_UL_U1_PUCCH_Include";
        public const string PUCCHDMRSAutoEnabled              = "DemodLTE_Auto_UL_U1_PUCCH_IncludeDmrs";
        public const string PRACHAutoEnabled                  = "DemodLTE_Auto_UL_U1_PRACH_Include";
        public const string SRSAutoEnabled                    = "DemodLTE_Auto_UL_U1_SRS_Include";

        /// <summary>
        /// From here to ULUserIndex most keys lack the DemodLTE prefix; only the four IncludeAll
        /// and ExcludeAll keys keep it. Prefixed and unprefixed keys are different strings even
        /// where their wording matches.
        /// </summary>
        public const string VxaGateDelay = "VxaGateDelay";
        public const string VxaGateLength = "VxaGateLength";

        /// <summary>
        /// These store Downlink and Uplink spelled out and are separate from SyncType, which stores
        /// DemodLTESyncType.
        /// </summary>
        public const string DLSyncType = "DownlinkSyncType";
        public const string ULSyncType = "UplinkSyncType";
        public const string CellIdModeLocal = "CellIdModeLocal"; // for Auto/Man CellId

        public const string CpLengthModeLocal = "CpLengthModeLocal";
        /// <summary>
        /// The identifier CpLengthModeAuto drops Local, but the stored text CpLengthModeAutoLocal
        /// keeps it.
        /// </summary>
        public const string CpLengthModeAuto = "CpLengthModeAutoLocal";

        public const string ShowMapping = "ShowMapping";

        public const string CopyAutoToManualLocal = "CopyAutoToManual";

        /// <summary>
        /// These Include keys are bare names with no prefix and no underscore, unlike the _Include
        /// suffix used to build per-user keys.
        /// </summary>
        public const string PSSInclude = "PSSInclude";
        public const string SSSInclude = "SSSInclude";
        public const string PBCHInclude = "PBCHInclude";
        public const string PCFICHInclude = "PCFICHInclude";
        public const string PHICHInclude = "PHICHInclude";
        public const string RSInclude = "RSInclude";
        public const string PDCCHInclude = "PDCCHInclude";
        public const string PRSInclude = "PRSInclude";
        public const string MBSFNRSInclude = "MBSFNRSInclude";
        public const string PMCHInclude = "PMCHInclude";
        public const string NonAllocInclude = "NonAllocInclude";
        public const string InactiveAntPathInclude = "InactiveAntPathInclude";

        // Result Selector modulation constellation inclusion parameters
        public const string QPSKInclude = "QPSKInclude";
        public const string QAM16Include = "QAM16Include";
        public const string QAM64Include = "QAM64Include";
        public const string QAM256Include = "QAM256Include";

        public const string DLIncludeAll = "DemodLTEDownlinkIncludeAll";
        public const string DLExcludeAll = "DemodLTEDownlinkExcludeAll";

        /// <summary>
        /// The user index keys spell out Downlink and Uplink instead of the DL and UL abbreviations
        /// used in their identifiers.
        /// </summary>
        public const string DLUserIndex = "DownlinkUserIndex";
        public const string DLDecodedUserIndex = "DownlinkDecodedUserIndex";

        /// <summary>
        /// This family is unprefixed and written in mixed case, so it never collides with the
        /// PUSCHAutoEnabled family, whose text contains _PUSCH_Include.
        /// </summary>
        public const string PUSCHAutoInclude = "PuschAutoInclude";
        public const string PUSCHDMRSAutoInclude = "PuschDmrsAutoInclude";

        public const string PUCCHAutoInclude = "PucchAutoInclude";
        public const string PUCCHDMRSAutoInclude = "PucchDmrsAutoInclude";

        public const string PRACHAutoInclude = "PrachAutoInclude";

        public const string SRSAutoInclude = "SrsAutoInclude";

        public const string ULExcludeAll = "DemodLTEUplinkExcludeAll";
        public const string ULIncludeAll = "DemodLTEUplinkIncludeAll";
        public const string ULUserIndex = "UplinkUserIndex";

        public const string PresetView              = "DemodLTEPresetView";
        /// <summary>
        /// AntennaPortAuto stores LTEAntennaAutoLocal, which starts with LTE instead of DemodLTE.
        /// </summary>
        public const string AntennaPortAuto         = "LTEAntennaAutoLocal";

        public const string StoreEqChanFreqResp     = "StoreEqChanFreqResp";

        // Range Logging info
        public const string LogRangInfoList = "LogRangInfoList";


        #region For PDSCH Result Arrays
        /// <summary>
        /// These four prefixes end in _U with no user number. GetArrayKey prepends DLUser,
        /// DLAutoDecodeUser or ULUser unchanged, so the keys it builds carry no number either, for
        /// example DemodLTE_DL_U_RbStart_Array.
        /// </summary>
        public const string DLUser = "DemodLTE_DL_U";
        public const string DLAutoUser = "DemodLTE_Auto_DL_U";
        public const string DLAutoDecodeUser = "DemodLTE_Auto_Decode_DL_U";
        public const string ULUser = "DemodLTE_UL_U";

        #region for DL Traces
        #region For PDSCH Result Arrays
        /// <summary>
        /// Suffixes in these regions begin with an underscore, so prefix + suffix needs no
        /// separator added. A value passed to GetArrayKey without its leading underscore is joined
        /// on directly, giving for example DemodLTE_DL_UName_Array.
        /// </summary>
        public const string Include = "_Include";
        public const string Name = "_Name";
        #endregion

        #region For PDSCH Physical Result Arrays
        /// <summary>
        /// Many physical parameters come as a plain suffix plus a twin formed by appending Cpl,
        /// such as ModType and ModTypeCpl. Each twin is its own key, and nothing here derives one
        /// from the other.
        /// </summary>
        public const string Count = "_Count";
        public const string ModType = "_ModType";
        public const string ModTypeCpl = "_ModTypeCpl";
        public const string Boost = "_Boost";
        public const string BoostCpl = "_BoostCpl";
        public const string RbStart = "_RbStart";
        public const string RbStartCpl = "_RbStartCpl";
        public const string RbEnd = "_RbEnd";
        public const string RbEndCpl = "_RbEndCpl";
        public const string SlotStart = "_SlotStart";
        public const string SlotEnd = "_SlotEnd";
        #endregion

        #region For PDSCH Encoding/Data Result Arrays
        public const string RNTI = "_RNTI";
        public const string Decode = "_Decode";
        #endregion

        #region For PDSCH MIMO Result Arrays
        public const string Precoding = "_Precoding";
        public const string NumLayersSuffix = "_NumLayers";
        public const string NumCodewordsSuffix = "_NumCodewords";
        public const string CDD = "_CDD";
        public const string CodebookIdx = "_CodebookIdx";
        public const string CW0Enabled = "_CW0_Enabled";
        public const string CW1Enabled = "_CW1_Enabled";
        public const string CW1ModType = "_CW1_ModType";
        public const string CW1ModTypeCpl = "_CW1_ModTypeCpl";
        public const string CW1Boost = "_CW1_Boost";
        public const string CW1BoostCpl = "_CW1_BoostCpl";
        public const string PerAntennaEPRE = "_PerAntennaEPRE";
        public const string PerAntennaEPRECpl = "_PerAntennaEPRECpl";
        #endregion

        #region For PDSCH-based result arrays
        /// <summary>
        /// AllocCount has the same text as Count, so GetArrayKey(AllocCount, true) and
        /// GetArrayKey(Count, true) both return DemodLTE_DL_U_Count_Array. Once built into keys,
        /// the two names cannot be told apart.
        /// </summary>
        public const string AllocCount = "_Count";
        public const string FrameIndex = "_FrameIndex";
        public const string FrameIndexCpl = "_FrameIndexCpl";

        public const string UERSActive = "_UERSActive";
        public const string UERSInclude = "_UERSInclude";
        public const string UERSBoost = "_UERSBoost";
        public const string UERSTxPortNo = "_UERSTxPortNo";
        public const string UERSNScId = "_UERSNScId";
        #endregion
        #endregion


        #region For other Demod Result Arrays
        /// <summary>
        /// These are the segments that, appended to AutoULUser, form the per-user UL keys above;
        /// for example, AutoULUser + SeqHop equals ULAutoUserSeqHopping.
        /// </summary>
        public const string Active = "_Active";
        public const string CellIdSuffix = "_CellID";
        public const string SysFrameNo = "_SysFrameNo";
        public const string NRbPucch = "_nPUCCHRB";
        public const string GroupHop = "_GroupHop";
        public const string SeqHop = "_SeqHop";
        #endregion

        #region For Auto Decode Options
        /// <summary>
        /// SyncSlot and AutoSync appear in PUSCH, PUCCH and SRS keys. For example, AutoULUser + SRS
        /// + SyncSlot gives DemodLTE_Auto_UL_U1_SRS_SyncSlot, which equals ULAutoSrsSyncSlot.
        /// </summary>
        public const string SyncSlot = "_SyncSlot";
        public const string AutoSync = "_AutoSync";
        public const string AutoDetectParams = "_AutoDetectParams";
        public const string UseChanParams = "_UseChParams";

        public const string DmrsGroup = "_DmrsGroup";
        public const string DmrsGroupCpl = "_DmrsGroupCpl";
        public const string DmrsPower = "_DmrsPower";
        public const string DmrsPowerCpl = "_DmrsPowerCpl";

        public const string ConfigIdx = "_ConfigIdx";
        public const string MaxUpPTS = "_MaxUpPTS";
        public const string NraS1 = "_NraS1";
        public const string NraS6 = "_NraS6";

        /// <summary>
        /// These Include suffixes already contain their channel segment, so they are appended
        /// straight to a user key with no PUSCH, PUCCH, PRACH or SRS segment in between; adding
        /// both would produce _PUSCH_PUSCH_Include.
        /// </summary>
        public const string IncludePusch = "_PUSCH_Include";
        public const string IncludePuschDmrs = "_PUSCH_IncludeDmrs";

        public const string IncludePucch = "_PUCCH_Include";
        public const string IncludePucchDmrs = "_PUCCH_IncludeDmrs";

        public const string IncludePrach = "_PRACH_Include";

        public const string IncludeSrs = "_SRS_Include";

        /// <summary>
        /// The Local include suffixes write the channel name in mixed case with no underscore
        /// before it, unlike the Include suffixes above.
        /// </summary>
        public const string IncludeLocal = "_IncludeLocal";
        public const string IncludePuschLocal = "_IncludePuschLocal";
        public const string IncludePuschDmrsLocal = "_IncludePuschDmrsLocal";
        public const string IncludePucchLocal = "_IncludePucchLocal";
        public const string IncludePucchDmrsLocal = "_IncludePucchDmrsLocal";
        public const string IncludePrachLocal = "_IncludePrachLocal";
        public const string IncludeSrsLocal = "_IncludeSrsLocal";

        /// <summary>
        /// PUSCH, PUCCH, PRACH and SRS are channel segments placed between a user key and a
        /// parameter suffix, as in AutoULUser + PUCCH + N1, which gives
        /// DemodLTE_Auto_UL_U1_PUCCH_N1.
        /// </summary>
        public const string PUSCH = "_PUSCH";

        public const string DeltaSS = "_Delta_ss";
        public const string NDmrs1 = "_nDMRS1";
        public const string NDmrs2 = "_nDMRS2";

        public const string FreqHopping = "_FreqHopping";

        public const string FreqHoppingOffset = "_FreqHopOffset";
        public const string FreqHoppingNsb = "_FreqHopNsb";

        /// <summary>
        /// DmrsCyclicShift holds _DmrsAlpha, while the Old pair holds the _DmrsCyclicShift text. A
        /// key built with one form will not match a lookup made with the other.
        /// </summary>
        public const string DmrsCyclicShift = "_DmrsAlpha";
        public const string DmrsCyclicShiftCpl = "_DmrsAlphaCpl";
        public const string DmrsCyclicShiftOld = "_DmrsCyclicShift";
        public const string DmrsCyclicShiftCplOld = "_DmrsCyclicShiftCpl";
        public const string DmrsSeq = "_DmrsSeq";
        public const string DmrsSeqCpl = "_DmrsSeqCpl";

        public const string Mirroring = "_Mirroring";
        public const string MirroringCpl = "_MirroringCpl";

        public const string PUCCH = "_PUCCH";
        public const string NRB2 = "_N_RB2";
        public const string NCS1 = "_N_CS1";
        public const string N1 = "_N1";
        public const string N2 = "_N2";
        public const string N3 = "_N3";

        public const string N1Cpl = "_N1Cpl";
        public const string N3Cpl = "_N3Cpl";

        public const string DeltaShift = "_Delta_shift";

        public const string PucchFormat = "_PucchFormat";
        public const string PucchFormatCpl = "_PucchFormatCpl";
        /// <summary>
        /// CyclicShift stores _Alpha, as used in ULAutoPucchCyclicShift, while SrsCyclicShift below
        /// stores _CyclicShift, as used in ULAutoSrsCyclicShift.
        /// </summary>
        public const string CyclicShift = "_Alpha";
        public const string CyclicShiftCpl = "_AlphaCpl";
        public const string Os = "_Os";
        public const string OsCpl = "_OsCpl";

        public const string PRACH = "_PRACH";
        public const string FirstRB = "_FirstRB";
        public const string RootSeqIdx = "_RootSeqIdx";
        public const string CSSet = "_CSSet";
        public const string CSConfig = "_CSConfig";
        public const string PreambleID = "_PreambleID";
        public const string SyncResource = "_SyncResource";

        public const string SRS = "_SRS";
        public const string SrsCyclicShift = "_CyclicShift";
        public const string SrsBWConfig = "_BWConfig";
        public const string SrsBW = "_BW";
        public const string SubCarrierOffset = "_SubcarOffset";
        public const string HoppingBW = "_HoppingBW";
        public const string FreqDomainPos = "_FreqDomainPos";
        public const string SubFrameConfig = "_SubframeConfig";
        #endregion


        #endregion


        #region For Logging Range Info
        /// <summary>
        /// AllocSuffix and SlotSuffix are private and reach keys only through GetAllocListArrayKey
        /// and GetSlotListArrayKey, which insert them ahead of the caller's key.
        /// </summary>
        private const string AllocSuffix = "_Alloc";
        private const string SlotSuffix = "_Slot";

        private const string ArraySuffix = "_Array"; // must use caps as per Logging conventions 
        #endregion


        #region Static Methods
        /// <summary>
        /// Passes isAutoDecode as false, so a downlink call yields the DLUser prefix and never
        /// DLAutoDecodeUser.
        /// </summary>
        public static string GetArrayKey(string parameterKey, bool isDownlink)
        {
            return GetArrayKey(parameterKey, isDownlink, false);
        }
        /// <summary>
        /// Returns prefix + parameterKey + ArraySuffix. For GetArrayKey(RbStart, true, true) that
        /// is DemodLTE_Auto_Decode_DL_U + _RbStart + _Array, giving
        /// DemodLTE_Auto_Decode_DL_U_RbStart_Array.
        /// </summary>
        public static string GetArrayKey(string parameterKey, bool isDownlink, bool isAutoDecode)
        {
            string s;

            // When isDownlink is false the auto-decode flag is ignored and ULUser is used, so
            // GetArrayKey(x, false, true) returns the same text as GetArrayKey(x, false, false).
            if (isDownlink)
                s = isAutoDecode ? DLAutoDecodeUser : DLUser;
            else
                s = ULUser;

            // C# concatenation treats a null string as empty, so a null or empty parameterKey does
            // not throw and yields only the prefix and suffix, for example DemodLTE_UL_U_Array for
            // an uplink call. No check is made on the key's content.
            return s + parameterKey + ArraySuffix;
        }

        /// <summary>
        /// For example, GetAllocListArrayKey(RbStart) calls GetArrayKey("_Alloc_RbStart", true,
        /// false) and returns DemodLTE_DL_U_Alloc_RbStart_Array.
        /// </summary>
        public static string GetAllocListArrayKey(string parameterKey)
        {
            // create an alloc list label but always as downlink/no autodecode
            return GetArrayKey(AllocSuffix + parameterKey, true, false);
        }

        /// <summary>
        /// For example, GetSlotListArrayKey(SlotStart) passes _Slot_SlotStart with isDownlink false
        /// and returns DemodLTE_UL_U_Slot_SlotStart_Array; this method cannot build a downlink slot
        /// list key.
        /// </summary>
        public static string GetSlotListArrayKey(string parameterKey)
        {
            // create a slot no array label but always uplink
            return GetArrayKey(SlotSuffix + parameterKey, false, false);
        }
        #endregion
    }
}
