using System;

namespace BriroDor.Measurements
{
    ///<summary>
    /// This class contains a statically defined list of measurement specific names.
    ///</summary>
    public static class LteNames
    {
        ///<summary>Demodulation analysis slot</summary>
        public const string AnalysisSlot = "AnalysisSlot";
        
		/// <summary>Channel bandwidth</summary>
        public const string DemodBW = "DemodLTEBW";
        
		/// <summary>Specifies LTE TDD or FDD.</summary>
		public const string DuplexMode = "DemodLTEDuplexMode";

        /// <summary>Specifies LTE TDD Special Subframe Configuration for Normal or Extended CP.</summary>
        public const string DwGPUpLengthConfig = "DemodLTEDwGPUpLengthConfig";

        /// <summary>Defines the direction of the link being analyzed.</summary>
		public const string LinkType = "DemodLTELinkType";

		/// <summary>LTE power measurement interval</summary>
		public const string MeasureInterval = "LTEPowerMeasureInterval";

        /// <summary>PRACH Preamble Format for which Physical Channel PRACH are to be generated.</summary>
        public const string PRACHPreambleFormat = "PredefPRACHFormat";

		/// <summary>Specify Regular CP flag</summary>
		public const string PreCpLengthMode = "PredefCpLengthMode";

		/// <summary>Preset to standard state</summary>
		public const string PresetToStandard = "ModeLTEPresetToStandardState";

		/// <summary>Specifies the UL/DL slot allocation in the LTE frame.</summary>
		public const string UlDlAllocation = "DemodLTEUlDlAllocation";

		/// <summary>NB IOT subcarrier specing</summary>
		public const string NbIotSubCarrierSpacing = "NbIotSubCarrierSpacing";

        /// <summary>Mode of operation</summary>
        public const string ModeOfOperationsArray = "ModeOfOperationsArray";

        /// <summary>InfoBW</summary>
        public const string InfoBw = "InfoBw";
        
        /// <summary>InfoBw mode</summary>
        public const string InfoBwMode = "InfoBwMode";
		/// <summary>
		/// Type of measurement
		/// </summary>
		public const string MeasMethod = "MeasMethod";

        /// <summary>
        /// Diag hardbop do save file iq rawdata
        /// </summary>
        public const string DiagHardbopDoSaveFileIQRawdata = "DiagHardbopDoSaveFileIQRawdata";

        /// <summary>
        /// Save the iq rawdata to the file if evm is more than threshold 
        /// </summary>
        public const string DiagHardbopThresholdToSaveIQRawdata = "DiagHardbopThresholdToSaveIQRawdata";

        /// <summary>
        /// Flag to indicate use of input scaling.
        /// </summary>
        public const string HardbopRegInputScale = "HardbopRegInputScale";

        /// <summary>
        /// Use auto scaling
        /// </summary>
        public const string HardbopRegAutoScale = "HardbopRegAutoScale";

        /// <summary>
        /// FFT backoff/scaling.
        /// </summary>
        public const string HardbopRegFFTScale = "HardbopRegFFTScale";

        /// <summary>
        /// Flag for PSS/SSS symbol alignment.
        /// </summary>
        public const string HardbopRegSSSAlign = "HardbopRegSSSAlign";

        /// <summary>
        /// Flag to control reference symbol tracking for rough symbol timing recovery.
        /// </summary>
        public const string HardbopRegRSTracking = "HardbopRegRSTracking";

        /// <summary>
        /// Flag to indicate use of equalizer.
        /// </summary>
        public const string HardbopRegEq = "HardbopRegEq";

        /// <summary>
        /// Flag to indicate that equalizer is adaptive.
        /// </summary>
        public const string HardbopRegEqAdapt = "HardbopRegEqAdapt";

        /// <summary>
        /// Adaptive equalizer step size.
        /// </summary>
        public const string HardbopRegEqStepSize = "HardbopRegEqStepSize";

        /// <summary>
        /// Flag to select between equalized output(0) or DMRS estimated channel output.
        /// </summary>
        public const string HardbopRegOutputSelect = "HardbopRegOutputSelect";

        /// <summary>
        /// 6 bit channel decoder scaling Control field, lower byte.
        /// </summary>
        public const string HardbopReg1 = "HardbopReg1";

        /// <summary>
        /// 6 bit channel decoder scaling Control field, upper byte.
        /// </summary>
        public const string HardbopReg2 = "HardbopReg2";

        /// <summary>
        /// ECO region for future spare registers and status field.
        /// </summary>
        public const string HardbopReg3 = "HardbopReg3";

        /// <summary>
        /// ECO region for future spare registers and status field.
        /// </summary>
        public const string HardbopReg4 = "HardbopReg4";

        #region Downlink Frame Sync Parameters
        /// <summary>
        /// DLSyncType
        /// </summary>
        public const string DLSyncType = "DLSyncType";

        /// <summary>
        /// PilotPRS
        /// </summary>
        public const string PilotPRS = "DemodLTEPilotPRS";
        #endregion Downlink Frame Sync Parameters

        #region MPDCCH

        /// <summary>
        /// EMTC Enhanced mtcAanalysis Enabled
        /// </summary>
        public const string EmtcAnalysisEnabled = "DemodEMTCAnalysis";

        /// <summary>
        /// When Multi-PUSCH feature is enabled, specify here the number of consecutive subframes allocated to this UE. Note even if “Multiple PUSCH” is enabled, must still be able to support scheduling with only one PUSCH per DCI as well.
        /// </summary>
        public const string EmtcConsecutiveSubframeNum = "DemodEmtcConsecutiveSubframeNum";

        /// <summary>
        /// Specify how many TDD band special subframes and multiple SSF repetitions this UE can support.
        /// </summary>
        public const string EmtcPuschTxSpan = "DemodEmtcPuschTxSpan";
        
        /// <summary>
        /// Select the physical layer behavior mode of the UE or the UE configured with link enhancements.
        /// </summary>
        public const string EmtcCeModeUplink = "DemodEmtcCeModeUplink";

        /// <summary>
        /// If this is enabled,DCI format 6-1A detection will be attempted before Preamble Detection
        /// </summary>
        public const string EmtcGpAutoDetectModeUplink = "DemodEmtcAutoDetectMode";

        /// <summary>
        /// EMTC PUSCH ABS SubFrame Num
        /// </summary>
        public const string EmtcPuschAbsSubframeNum = "DemodEmtcPuschAbsSubFrameNum";

        /// <summary>
        /// EMTC PDSCH Tx Span
        /// </summary>
        public const string EmtcPdschTxSpan = "DemodEmtcPdschTxSpan";

        /// <summary>
        /// EMTC PDSCH ABS SubFrame Num
        /// </summary>
        public const string EmtcPdschAbsSubframeNum = "DemodEmtcPdschAbsSubFrameNum";

        /// <summary>
        /// Select the physical layer behavior mode of the UE or the UE configured with link enhancements.
        /// </summary>
        public const string EmtcCeModeDownlink = "DemodEmtcCeModeDownlink";

        /// <summary>
        /// MPDCCH start symbol number
        /// </summary>
        public const string MpdcchStartSymbolNumber = "MpdcchStartSymbolNumber";

        /// <summary>
        /// MPDCCH Set 0 NbIdx array
        /// </summary>
        public const string MpdcchSet0NbIdxArray = "MpdcchSet0NbIdx";

        /// <summary>
        /// MPDCCH Set 1 NbIdx array
        /// </summary>
        public const string MpdcchSet1NbIdxArray = "MpdcchSet1NbIdx";

        /// <summary>
        /// MPDCCH Set 0 PrbNum array
        /// </summary>
        public const string MpdcchSet0PrbNumArray = "MpdcchSet0PrbNum";

        /// <summary>
        /// MPDCCH Set 1 PrbNum array
        /// </summary>
        public const string MpdcchSet1PrbNumArray = "MpdcchSet1PrbNum";
        
        /// <summary>
        /// MPDCCH Set 0 RbIdx array
        /// </summary>
        public const string MpdcchSet0RbIdxArray = "MpdcchSet0RbIdx";

        /// <summary>
        /// MPDCCH Set 1 RbIdx array
        /// </summary>
        public const string MpdcchSet1RbIdxArray = "MpdcchSet1RbIdx";
        
        /// <summary>
        /// MPDCCH Set 1 Enabled array
        /// </summary>
        public const string MpdcchSet1EnabledArray = "MpdcchSet1Active";

        /// <summary>
        /// MPDCCH Count
        /// </summary>
        public const string MpdcchCount = "MpdcchCount";

        /// <summary>
        /// MPDCCH Set 0 Tx Type Array
        /// </summary>
        public const string MpdcchSet0TxTypeArray = "MpdcchSet0TxType";

        /// <summary>
        /// MPDCCH Set 1 Tx Type Array
        /// </summary>
        public const string MpdcchSet1TxTypeArray = "MpdcchSet1TxType";

        /// <summary>
        /// MPDCCH Set 0 Scrambling seq array
        /// </summary>
        public const string MpdcchSet0ScramblingSeqArray = "MpdcchSet0ScramblingSeq";

        /// <summary>
        /// MPDCCH Set 1 Scrambling seq array
        /// </summary>
        public const string MpdcchSet1ScramblingSeqArray = "MpdcchSet1ScramblingSeq";

        /// <summary>
        /// MPDCCH Active array
        /// </summary>
        public const string MpdcchActiveArray = "MpdcchActiveArray";

        /// <summary>
        /// MPDCCH Include
        /// </summary>
        public const string MpdcchInclude = "MpdcchInclude";

        /// <summary>
        /// MPDCCH Include Alias
        /// </summary>
        public const string MpdcchIncludeAlias = "MpdcchIncludeAlias";

        /// <summary>
        /// Pbch Repetition Enable
        /// </summary>
        public const string PbchRepetitionActive = "PbchRepetitionActive";

        /// <summary>
        /// Pbch Repetition Enable Alias
        /// </summary>
        public const string PbchRepetitionActiveAlias = "PbchRepetitionActiveAlias";

        /// <summary>
        /// Selected Mpdcch Index
        /// </summary>
        public const string SelectedMpdcchIndex = "SelectedMpdcchIndex";

        /// <summary>
        /// Selected Mpdcch Set 0 RbAlloc Index
        /// </summary>
        public const string SelectedMpdcchSet0RbAllocIndex = "SelectedMpdcchSet0RbAllocIndex";

        /// <summary>
        /// Selected Mpdcch Set 1 RbAlloc Index
        /// </summary>
        public const string SelectedMpdcchSet1RbAllocIndex = "SelectedMpdcchSet1RbAllocIndex";

        /// <summary>
        /// Selected Mpdcch Set 0 RbPairs Num
        /// </summary>
        public const string SelectedMpdcchSet0RbPairsNum = "SelectedMpdcchSet0RbPairsNum";

        /// <summary>
        /// Selected Mpdcch Set 1 RbPairs Num
        /// </summary>
        public const string SelectedMpdcchSet1RbPairsNum = "SelectedMpdcchSet1RbPairsNum";

        #endregion MPDCCH

        #region LTE Util Analysis Segment Params

        /// <summary>
        /// Resloution length in slots
        /// </summary>
        public const string ResLenInSlots = "DemodLTEResLen";
        /// <summary>
        /// Meas interval in slots
        /// </summary>
        public const string MeasIntInSlots = "DemodLTEMeasIntSlot";
        /// <summary>
        /// Meas interval in symbols
        /// </summary>
        public const string MeasIntInSymbols = "DemodLTEMeasIntSym";
        /// <summary>
        /// Meas offset in slots
        /// </summary>
        public const string MeasOffsetInSlots = "DemodLTEMeasOffsetSlot";
        /// <summary>
        /// Meas offset in symbols
        /// </summary>
        public const string MeasOffsetInSymbols = "DemodLTEMeasOffsetSym";
        /// <summary>
        /// Analysis boundary
        /// </summary>
        public const string AnalysisBoundary = "DemodLTEAnalysisBoundary";

        #endregion LTE Util Analysis Segment Params

        #region Downlink Enumeration parameters

        /// <summary>
        /// PDSCH cell specific ratio
        /// </summary>
		public const string PdschCellSpecificRatio = "DemodLTEPDSCHCellSpecificRatio";

        /// <summary>
        /// Number of tx antennas
        /// </summary>
		public const string NumTxAntenna = "DemodLTENumTxAntenna";

        /// <summary>
        /// Antenna Port
        /// </summary>
		public const string AntennaPort = "DemodLTEAntennaPort";
        /// <summary>
        /// Antenna Port Auto
        /// </summary>
        public const string AntennaPortAuto = "LTEAntennaAutoLocal";
        /// <summary>
        /// Antenna detection threshold
        /// </summary>
		public const string AntDetThresh = "DemodLTEAntDetThresh";

        /// <summary>
        /// Cell ID
        /// </summary>
        public const string CellId = "DemodLTECellId";

        /// <summary>
        /// Manual Cell ID
        /// </summary>
        public const string ManualCellId = "ManualCellId";
        
		/// <summary>
        /// Cell ID Mode
        /// </summary>
		public const string CellIdMode = "CellIdModeLocal";

        /// <summary>
        /// New Cell ID Mode
        /// </summary>
        public const string NewCellIdMode = "DemodLTECellIdMode";

        /// <summary>
        /// Sync signal antenna port
        /// </summary>
		public const string SyncSigAntennaPort = "DemodLTESyncSigAntennaPort";

        /// <summary>
        /// MIMO decoding
        /// </summary>
		public const string MimoDecoding = "DemodLTEMIMODecoding";

        /// <summary>
        /// Include Inactive Paths
        /// </summary>
		public const string IncludeInactivePaths = "InactiveAntPathInclude";

        /// <summary>
        /// RB auto detect enabled
        /// </summary>
        public const string RbAutoDetectEnabled = "DemodLTERbAutoDetectEnabled";

        /// <summary>
        /// Non allocated include
        /// </summary>
        public const string NonAllocInclude = "NonAllocInclude";

        /// <summary>
        /// DL RB auto detect mode
        /// </summary>
        public const string DlRbAutoDetectMode = "DemodLTERbAutoDetectMode";

        /// <summary>
        /// DL RB auto detect power levels
        /// </summary>
        public const string DlRbAutoDetectPowerLevels = "DemodLTEAutoDetectPowerLevels";

        /// <summary>
        /// DL RB auto detect power levels in power mode
        /// </summary>
        public const string DlRbAutoDetectPowerLevelsInPowerMode = "DemodLTEAutoDetectPowerLevelsInPowerMode";

        /// <summary>
        /// DL auto detect control channel power levels
        /// </summary>
        public const string DlAutoDetectCtlChPowerLevels = "DemodLTEAutoDetectCtlChPowerLevels";

        /// <summary>
        /// DL auto decode user count
        /// </summary>
        public const string DlAutoDecodeUserCount = "DemodLTE_Auto_Decode_DL_Count";

        #region Downlink Module Include Parameters

        /// <summary>
        /// PSS Include
        /// </summary>
        public const string PSSInclude = "PSSInclude";

        /// <summary>
        /// SSS Include
        /// </summary>
        public const string SSSInclude = "SSSInclude";

        /// <summary>
        /// PBCH Include
        /// </summary>
        public const string PBCHInclude = "PBCHInclude";

        /// <summary>
        /// PCFICH Include
        /// </summary>
        public const string PCFICHInclude = "PCFICHInclude";

        /// <summary>
        /// PHICH Include
        /// </summary>
        public const string PHICHInclude = "PHICHInclude";

        /// <summary>
        /// RS Include
        /// </summary>
        public const string RSInclude = "RSInclude";

        /// <summary>
        /// PDCCH Include
        /// </summary>
        public const string PDCCHInclude = "PDCCHInclude";

        /// <summary>
        /// DL Users Include
        /// </summary>
        public const string DlUserIncludeArray = "DemodLTE_DL_U_Include_Array";

        /// <summary>
        /// DL Decode Include
        /// </summary>
        public const string DlAutoDecodeIncludeArray = "DemodLTE_Auto_Decode_DL_U_Include_Array";

        /// <summary>
        /// QPSK Include
        /// </summary>
        public const string QPSKInclude = "QPSKInclude";

        /// <summary>
        /// QAM16 Include
        /// </summary>
        public const string QAM16Include = "QAM16Include";

        /// <summary>
        /// QAM64 Include
        /// </summary>
        public const string QAM64Include = "QAM64Include";

        /// <summary>
        /// QAM256 Include
        /// </summary>
        public const string QAM256Include = "QAM256Include";

        /// <summary>
        /// PRS Include
        /// </summary>
        public const string PRSInclude = "PRSInclude";

        /// <summary>
        /// MBSFNRS Include
        /// </summary>
        public const string MBSFNRSInclude = "MBSFNRSInclude";

        /// <summary>
        /// PMCH Include
        /// </summary>
        public const string PMCHInclude = "PMCHInclude";

        /// <summary>
        /// CSIRS Include
        /// </summary>
        public const string CsiRsInclude = "CsiRsInclude";

        #endregion Downlink Module Include Parameters

        #region Downlink Scale Factor Parameters

        /// <summary>
        /// DL Power boost rounding flag
        /// </summary>
        public const string DlPowerBoostRoundingFlag = "DemodLTERoundPowerToStd";
        /// <summary>
        /// Use per antenna EPRE 
        /// </summary>
        public const string UsePerAntennaEpre = "DemodLTEUsePerAntennaEPRE";

        /// <summary>
        /// PSS - specified in dB.
        /// </summary>
        public const string PSSScaleFactor = "DemodLTEPSCHScaleFactor";

        /// <summary>
        /// SSS - specified in dB.
        /// </summary>
        public const string SSSScaleFactor = "DemodLTESSCHScaleFactor";

        /// <summary>
        /// PBCH - specified in dB.
        /// </summary>
        public const string PBCHScaleFactor = "DemodLTEPBCHScaleFactor";

        /// <summary>
        /// PCFICH - specified in dB.
        /// </summary>
        public const string PCFICHScaleFactor = "DemodLTEPCFICHScaleFactor";

        /// <summary>
        /// RS - specified in dB.
        /// </summary>
        public const string RSScaleFactor = "DemodLTEDLRSScaleFactor";

        /// <summary>
        /// PDCCH - specified in dB.
        /// </summary>
        public const string PDCCHScaleFactor = "DemodLTEPDCCHScaleFactor";

        /// <summary>
        /// Per-symbol power offset
        /// </summary>
        public const string PDCCHScaleFactorIncr = "DemodLTEPDCCHScaleFactorIncr";
        /// <summary>
        /// PDCCH Allocation autodetect
        /// </summary>
        public const string PDCCHAllocAutoDetect = "DemodLTEPDCCHAllocAutoDetect";
        /// <summary>
        /// PDCCH Allocation Const
        /// </summary>
        public const string PDCCHAllocConst = "DemodLTEPdcchAllocConst";
        /// <summary>
        /// PDCCH Alloc Vector
        /// </summary>
        public const string PDCCHAlloc = "DemodLTEPDCCHAllocV";

        /// <summary>
        /// PHICH - specified in dB.
        /// </summary>
        public const string PHICHScaleFactor = "DemodLTEPHICHScaleFactor";
        /// <summary>
        /// Per-symbol power offset
        /// </summary>
        public const string PHICHScaleFactorIncr = "DemodLTEPHICHScaleFactorIncr";
        /// <summary>
        /// PHICH despread enable / disable
        /// </summary>
        public const string PHICHDespread = "DemodLTEPHICHDespread";
        /// <summary>
        /// PHICH Allocation
        /// </summary>
        public const string PHICHAlloc = "DemodLTEPhichAlloc";
        /// <summary>
        /// PHICH Duration
        /// </summary>
        public const string PHICHDuration = "DemodLTEPhichDurationMode";

        /// <summary>
        /// PRS Parameters
        /// </summary>
        public const string PrsActive = "DemodLTEPRSActive";
        /// <summary>
        /// Bandwidth of the PRS. Like every key here it is a const, so its text is copied into each
        /// assembly that uses it; a changed value only reaches those assemblies once they are
        /// rebuilt.
        /// </summary>
        public const string PrsBandwidth = "DemodLTEPRSBandwidth";
        /// <summary>
        /// Scale factor for the PRS, kept alongside the other per-signal scale factor keys.
        /// </summary>
        public const string PrsScaleFactor = "DemodLTEPRSScaleFactor";
        /// <summary>
        /// Configuration index for the PRS.
        /// </summary>
        public const string PrsConfigIndex = "DemodLTEPRSConfigIndex";
        /// <summary>
        /// Number of PRS subframes. The key text ends in NumSubframes, so code that looks it up by
        /// string must use that spelling, not the member name.
        /// </summary>
        public const string PrsNprs = "DemodLTEPRSNumSubframes";

        /// <summary>
        /// MBSFN subframe parameters
        /// </summary>
        public const string MbsfnActive = "DemodLTEMBSFNActive";
        /// <summary>
        /// Area ID for the MBSFN subframes.
        /// </summary>
        public const string MbsfnAreaId = "DemodLTEMBSFNAreaId";
        /// <summary>
        /// The key text names the non-MBSFN region length. Code that reads it by string sees that
        /// meaning, whatever the member name suggests.
        /// </summary>
        public const string MbsfnRegionLength = "DemodLTENonMBSFNRegionLength";
        /// <summary>
        /// Scale factor for the MBSFN reference signal; the key text says RS even though the member
        /// name does not.
        /// </summary>
        public const string MbsfnScaleFactor = "DemodLTEMBSFNRSScaleFactor";
        /// <summary>
        /// Array of MBSFN subframe configurations. The trailing V in the key marks a vector value,
        /// as it does for the PMCH keys below.
        /// </summary>
        public const string MbsfnSubframeConfigArray = "DemodLTEMBSFNSubframeConfigV";

        /// <summary>
        /// PMCH subframe parameters
        /// </summary>
        public const string PmchScaleFactorArray = "DemodLTEPMCHScaleFactorV";
        /// <summary>
        /// Array of PMCH presence flags; the key text uses Present where the member name uses
        /// Active.
        /// </summary>
        public const string PmchActiveArray = "DemodLTEPMCHPresentV";
        /// <summary>
        /// Array of PMCH modulation types. It pairs with the scale factor and presence arrays
        /// above.
        /// </summary>
        public const string PmchModTypeArray = "DemodLTEPMCHModTypeV";

        /// <summary>
        /// CSI-RS parameters
        /// </summary>
        public const string CsiRsActive = "DemodLTECSIRSActive";
        /// <summary>
        /// Enabled flag for CSI-RS. It is a separate key from CsiRsActive, so the two values are
        /// stored and read independently.
        /// </summary>
        public const string CsiRsEnabled = "DemodLTECSIRSEnabled";
        /// <summary>
        /// Number of CSI-RS ports.
        /// </summary>
        public const string CsiRsNumPorts = "DemodLTECSIRSNumPorts";
        /// <summary>
        /// Scale factor for CSI-RS. The key text keeps its own mixed casing, and a lookup by string
        /// has to reproduce it exactly.
        /// </summary>
        public const string CsiRsScaleFactor = "DemodLTECsiRscaleFactor";
        /// <summary>
        /// Configuration index for the non-zero-power CSI-RS.
        /// </summary>
        public const string CsiRsNonZeroConfigIndex = "DemodLTECSIRSNonZeroConfigIndex";
        /// <summary>
        /// Subframe configuration index for the non-zero-power CSI-RS. Its key text is distinct
        /// from the configuration index key above.
        /// </summary>
        public const string CsiRsNonzeroSubframeConfigIndex = "DemodLTECSIRSNonZeroSubframeConfigIndex";

        /// <summary>
        /// Cross carrier scheduling parameters
        /// </summary>
        public const string ServingCellIdx = "DemodLTEServingCellIdx";
        /// <summary>
        /// Flag that turns cross carrier scheduling on or off.
        /// </summary>
        public const string CrossCarrierSchedulingEnabled = "DemodLTECrossCarrierSchedulingEnabled";
        /// <summary>
        /// Flag telling whether the carrier indicator field is present.
        /// </summary>
        public const string CarrierIndicatorFieldPresent = "DemodLTECarrierIndicatorFieldPresent";
        /// <summary>
        /// Cell ID of the scheduling cell when cross carrier scheduling is in use.
        /// </summary>
        public const string SchedulingCellID = "DemodLTESchedulingCellID";
        /// <summary>
        /// OFDM symbol at which the PDSCH starts, grouped with the cross carrier scheduling
        /// parameters.
        /// </summary>
        public const string PdschStartOfdmSym = "DemodLTEPdschStartOfdmSym";

        /// <summary>
        /// Is carrier allocated
        /// </summary>
        public const string IsCarrierAllocated = "DemodLTECarrierAllocated";

        /// <summary>
        /// Max RB index
        /// </summary>
        public const string MaxRbIndex = "MaxRbIndex";

        #endregion Downlink Scale Factor Parameters

        #region Downlink PDSCH per User allocation parameters

        /// <summary>
        /// DL User Count
        /// </summary>
        public const string DlUserCount = "DemodLTE_DL_Count";
        /// <summary>
        /// DL User Index
        /// </summary>
        public const string DlUserIndex = "DemodLTE_DL_Index";
        /// <summary>
        /// DL User Index Visible
        /// </summary>
        public const string DlUserIndexVisible = "DemodLTE_DL_Index_Visible";
        /// <summary>
        /// DL Auto User Index
        /// </summary>
        public const string DlAutoUserIndex = "DemodLTE_DL_Auto_Index";
        /// <summary>
        /// DL Allocation Count Array
        /// </summary>
        public const string DlAllocCountArray = "DemodLTE_DL_U_Count_Array";
        /// <summary>
        /// DL Allocation Index Array
        /// </summary>
        public const string DlAllocIndexArray = "DemodLTE_DL_U_Index_Array";
        /// <summary>
        /// DL Allocation Rb Start
        /// </summary>
        public const string DlAllocRbStart = "DemodLTE_DL_U_Alloc_RbStart_Array";
        /// <summary>
        /// DL Allocation End.
        /// </summary>
        public const string DlAllocRbEnd = "DemodLTE_DL_U_Alloc_RbEnd_Array";
        /// <summary>
        /// DL Allocaion Slot Start
        /// </summary>
        public const string DlAllocSlotStart = "DemodLTE_DL_U_Alloc_SlotStart_Array";
        /// <summary>
        /// DL Allocaion Slot End
        /// </summary>
        public const string DlAllocSlotEnd = "DemodLTE_DL_U_Alloc_SlotEnd_Array";
        /// <summary>
        /// DL Allocation Codeword 0 Mod Type
        /// </summary>
        public const string DlAllocCW0ModType = "DemodLTE_DL_U_Alloc_ModType_Array";
        /// <summary>
        /// DL Allocation Codeword 1 Mod Type
        /// </summary>
        public const string DlAllocCW1ModType = "DemodLTE_DL_U_Alloc_CW1_ModType_Array";
        /// <summary>
        /// DL Allocation Codeword 0 power boost
        /// </summary>
        public const string DlAllocCW0PowerBoost = "DemodLTE_DL_U_Alloc_Boost_Array";
        /// <summary>
        /// DL Allocation Codeword 1 power boost
        /// </summary>
        public const string DlAllocCW1PowerBoost = "DemodLTE_DL_U_Alloc_CW1_Boost_Array";
        /// <summary>
        /// DL Allocation Per antenna EPRE
        /// </summary>
        public const string DlAllocPerAntennaEpre = "DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array";

        /// <summary>
        /// DL User Codeword 0 Modulation Type Array
        /// </summary>
        public const string DlUserCW0ModTypeArray = "DemodLTE_DL_U_ModType_Array";
        /// <summary>
        /// DL User Codeword 1 Modulation Type Array
        /// </summary>
        public const string DlUserCW1ModTypeArray = "DemodLTE_DL_U_CW1_ModType_Array";
        /// <summary>
        /// DL User Codeword 0 Modulation Type Couple Array
        /// </summary>
        public const string DlUserCW0ModTypeCoupleArray = "DemodLTE_DL_U_ModTypeCpl_Array";
        /// <summary>
        /// DL User Codeword 1 Modulation Type Couple Array
        /// </summary>
        public const string DlUserCW1ModTypeCoupleArray = "DemodLTE_DL_U_CW1_ModTypeCpl_Array";
        /// <summary>
        /// DL User Codeword 0 Power Boost Array
        /// </summary>
        public const string DlUserCW0PowerBoostArray = "DemodLTE_DL_U_Boost_Array";
        /// <summary>
        /// DL User Codeword 1 Power Boost Array
        /// </summary>
        public const string DlUserCW1PowerBoostArray = "DemodLTE_DL_U_CW1_Boost_Array";
        /// <summary>
        /// DL User Per Antenna EPRE Array
        /// </summary>
        public const string DlUserPerAntennaEpreArray = "DemodLTE_DL_U_PerAntennaEPRE_Array";
        /// <summary>
        /// DL User Codeword 0 Power Boost Couple Array
        /// </summary>
        public const string DlUserCW0PowerBoostCoupleArray = "DemodLTE_DL_U_BoostCpl_Array";
        /// <summary>
        /// DL User Codeword 1 Power Boost Couple Array
        /// </summary>
        public const string DlUserCW1PowerBoostCoupleArray = "DemodLTE_DL_U_CW1_BoostCpl_Array";
        /// <summary>
        /// DL User Per Antenna EPRE Couple Array
        /// </summary>
        public const string DlUserPerAntennaEpreCoupleArray = "DemodLTE_DL_U_PerAntennaEPRECpl_Array";

        /// <summary>
        /// DL User QPSK Codeword 0 Power Boost
        /// </summary>
        public const string QPSKCW0PowerBoost = "DemodLTE_Auto_DL_U1_Boost";
        /// <summary>
        /// DL User 16QAM Codeword 0 Power Boost
        /// </summary>
        public const string QAM16CW0PowerBoost = "DemodLTE_Auto_DL_U2_Boost";
        /// <summary>
        /// DL User 64QAM Codeword 0 Power Boost
        /// </summary>
        public const string QAM64CW0PowerBoost = "DemodLTE_Auto_DL_U3_Boost";
        
        /// <summary>
        /// DL User QPSK Codeword 1 Power Boost
        /// </summary>
        public const string QPSKCW1PowerBoost = "DemodLTE_Auto_DL_U1_CW1_Boost";
        /// <summary>
        /// DL User 16QAM Codeword 1 Power Boost
        /// </summary>
        public const string QAM16CW1PowerBoost = "DemodLTE_Auto_DL_U2_CW1_Boost";
        /// <summary>
        /// DL User 64QAM Codeword 1 Power Boost
        /// </summary>
        public const string QAM64CW1PowerBoost = "DemodLTE_Auto_DL_U3_CW1_Boost";

        /// <summary>
        /// DL User QPSK Per Antenna EPRE
        /// </summary>
        public const string QPSKPerAntennaEpre = "DemodLTE_Auto_DL_U1_PerAntennaEPRE";
        /// <summary>
        /// DL User 16QAM Per Antenna EPRE
        /// </summary>
        public const string QAM16PerAntennaEpre = "DemodLTE_Auto_DL_U2_PerAntennaEPRE";
        /// <summary>
        /// DL User 64QAM Per Antenna EPRE
        /// </summary>
        public const string QAM64PerAntennaEpre = "DemodLTE_Auto_DL_U3_PerAntennaEPRE";

        /// <summary>
        /// DL User Codeword 0 Enabled Array
        /// </summary>
        public const string DlUserCW0EnabledArray = "DemodLTE_DL_U_CW0_Enabled_Array";
        /// <summary>
        /// DL User Codeword 1 Enabled Array
        /// </summary>
        public const string DlUserCW1EnabledArray = "DemodLTE_DL_U_CW1_Enabled_Array";
        /// <summary>
        /// DL User QPSK Codeword 0 Enabled
        /// </summary>
        public const string QPSKCW0Enabled = "DemodLTE_Auto_DL_U1_CW0_Enabled";
        /// <summary>
        /// DL User 16QAM Codeword 0 Enabled
        /// </summary>
        public const string QAM16CW0Enabled = "DemodLTE_Auto_DL_U2_CW0_Enabled";
        /// <summary>
        /// DL User 64QAM Codeword 0 Enabled
        /// </summary>
        public const string QAM64CW0Enabled = "DemodLTE_Auto_DL_U3_CW0_Enabled";
        /// <summary>
        /// DL User QPSK Codeword 1 Enabled
        /// </summary>
        public const string QPSKCW1Enabled = "DemodLTE_Auto_DL_U1_CW1_Enabled";
        /// <summary>
        /// DL User 16QAM Codeword 1 Enabled
        /// </summary>
        public const string QAM16CW1Enabled = "DemodLTE_Auto_DL_U2_CW1_Enabled";
        /// <summary>
        /// DL User 64QAM Codeword 1 Enabled
        /// </summary>
        public const string QAM64CW1Enabled = "DemodLTE_Auto_DL_U3_CW1_Enabled";

        /// <summary>
        /// DL User 256QAM Codeword 0 Power Boost
        /// </summary>
        public const string QAM256CW0PowerBoost = "DemodLTE_Auto_DL_U4_Boost";
        /// <summary>
        /// DL User 256QAM Codeword 1 Power Boost
        /// </summary>
        public const string QAM256CW1PowerBoost = "DemodLTE_Auto_DL_U4_CW1_Boost";
        /// <summary>
        /// DL User 256QAM Per Antenna EPRE
        /// </summary>
        public const string QAM256PerAntennaEpre = "DemodLTE_Auto_DL_U4_PerAntennaEPRE";
        /// <summary>
        /// DL User 256QAM Codeword 0 Enabled
        /// </summary>
        public const string QAM256CW0Enabled = "DemodLTE_Auto_DL_U4_CW0_Enabled";
        /// <summary>
        /// DL User 256QAM Codeword 1 Enabled
        /// </summary>
        public const string QAM256CW1Enabled = "DemodLTE_Auto_DL_U4_CW1_Enabled";

        /// <summary>
        /// DL Auto Decode Codeword 0 Enabled Array
        /// </summary>
        public const string DlAutoDecodeCW0EnabledArray = "DemodLTE_Auto_Decode_DL_U_CW0_Enabled_Array";
        /// <summary>
        /// DL Auto Decode Codeword 1 Enabled Array
        /// </summary>
        public const string DlAutoDecodeCW1EnabledArray = "DemodLTE_Auto_Decode_DL_U_CW1_Enabled_Array";
        /// <summary>
        /// DL Auto Decode Codeword 0 Power Boost Array
        /// </summary>
        public const string DlAutoDecodeCW0PowerBoostArray = "DemodLTE_Auto_Decode_DL_U_Boost_Array";
        /// <summary>
        /// DL Auto Decode Codeword 1 Power Boost Array
        /// </summary>
        public const string DlAutoDecodeCW1PowerBoostArray = "DemodLTE_Auto_Decode_DL_U_CW1_Boost_Array";
        /// <summary>
        /// DL Auto Decode Per Antenna EPRE
        /// </summary>
        public const string DlAutoDecodeEpreArray = "DemodLTE_Auto_Decode_DL_U_PerAntennaEPRE_Array";

        /// <summary>
        /// DL Auto Precoding
        /// </summary>
        public const string DlAutoPrecoding = "DemodLTE_Auto_DL_U1_Precoding";
        /// <summary>
        /// DL Auto Number of Layers
        /// </summary>
        public const string DlAutoNumLayers = "DemodLTE_Auto_DL_U1_NumLayers";
        /// <summary>
        /// DL Auto Number of Codewords
        /// </summary>
        public const string DlAutoNumCodeWords = "DemodLTE_Auto_DL_U1_NumCodewords";
        /// <summary>
        /// DL Auto Cyclic Delay Diversity
        /// </summary>
        public const string DlAutoCyclicDelayDiversity = "DemodLTE_Auto_DL_U1_CDD";
        /// <summary>
        /// DL Auto Code Book Index
        /// </summary>
        public const string DlAutoCodeBookIndex = "DemodLTE_Auto_DL_U1_CodebookIdx";

        /// <summary>
        /// DL User Precoding Type Array
        /// </summary>
        public const string DlUserPrecodingTypeArray = "DemodLTE_DL_U_Precoding_Array";
        /// <summary>
        /// DL User Number of Layers Array
        /// </summary>
        public const string DlUserNumLayersArray = "DemodLTE_DL_U_NumLayers_Array";
        /// <summary>
        /// DL User Number of Codewords Array
        /// </summary>
        public const string DlUserNumCodeWordsArray = "DemodLTE_DL_U_NumCodewords_Array";
        /// <summary>
        /// DL User Cyclic Delay Diversity Array
        /// </summary>
        public const string DlUserCDDArray = "DemodLTE_DL_U_CDD_Array";
        /// <summary>
        /// DL User Codebook Index Array
        /// </summary>
        public const string DlUserCodeBookIndexArray = "DemodLTE_DL_U_CodebookIdx_Array";

        /// <summary>
        /// DL User RNTI Array
        /// </summary>
        public const string DlUserRNTIArray = "DemodLTE_DL_U_RNTI_Array";

        /// <summary>
        /// DL User UERS Include Array
        /// </summary>
        public const string DlUserUERSIncludeArray = "DemodLTE_DL_U_UERSInclude_Array";
        /// <summary>
        /// DL User UERS Active Array
        /// </summary>
        public const string DlUserUERSActiveArray = "DemodLTE_DL_U_UERSActive_Array";
        /// <summary>
        /// DL User UERS Power Boost Array
        /// </summary>
        public const string DlUserUERSPowerBoostArray = "DemodLTE_DL_U_UERSBoost_Array";
        /// <summary>
        /// DL User UERS Tx Port Number Array
        /// </summary>
        public const string DlUserUERSTxPortNumberArray = "DemodLTE_DL_U_UERSTxPortNo_Array";
        /// <summary>
        /// DL User UERS NScId Array
        /// </summary>
        public const string DlUserUERSNScIdArray = "DemodLTE_DL_U_UERSNScId_Array";
        /// <summary>
        /// Carrier Allocated List
        /// </summary>
        public const string CarrierAllocated = "DemodLTECarrierAllocated";
        #endregion Downlink PDSCH per User allocation parameters

        #region DCI Format Detection Params
        /// <summary>
        /// Transmission Mode Include
        /// </summary>
        public const string TransmissionModeInclude = "DemodLTETransmissionModeInclude";
        
        /// <summary>
        /// DC Format 1 Format 1 A Detect 
        /// </summary>
        public const string DciFormat1Format1ADetect = "DemodLTEDciFormat1Format1ADetect";

        /// <summary>
        /// UL BW For Dci Decoding
        /// </summary>
        public const string ULBWForDciDecoding = "DemodLTEULBWForDciDecoding";

        /// <summary>
        /// Search for Transmission mode 1 PDCCH
        /// </summary>
        public const string TM1Include = "TM1Include";

        /// <summary>
        /// Search for Transmission mode 2 PDCCH
        /// </summary>
        public const string TM2Include = "TM2Include";

        /// <summary>
        /// Search for Transmission mode 3 PDCCH
        /// </summary>
        public const string TM3Include = "TM3Include";

        /// <summary>
        /// Search for Transmission mode 4 PDCCH
        /// </summary>
        public const string TM4Include = "TM4Include";

        /// <summary>
        /// Search for Transmission mode 5 PDCCH
        /// </summary>
        public const string TM5Include = "TM5Include";

        /// <summary>
        /// Search for Transmission mode 6 PDCCH
        /// </summary>
        public const string TM6Include = "TM6Include";

        /// <summary>
        /// Search for Transmission mode 7 PDCCH
        /// </summary>
        public const string TM7Include = "TM7Include";

        /// <summary>
        /// Search for Transmission mode 8 PDCCH
        /// </summary>
        public const string TM8Include = "TM8Include";

        /// <summary>
        /// Search for Transmission mode 9 PDCCH
        /// </summary>
        public const string TM9Include = "TM9Include";
                
        #endregion DCI Format Detection Params

        #endregion Downlink Enumeration parameters

        #region Uplink Enumeration Parameters

        #region Uplink Scale Factor Parameters

        /// <summary>
        /// LTE UL RB Auto Detect Mode
        /// </summary>
        public const string LteULRbAutoDetectMode = "LteULRbAutoDetectMode";

        #endregion Uplink Scale Factor Parameters

        #region Uplink Auto Detect Parameters

        /// <summary>
        /// UL PUSCH User Include Array
        /// </summary>
        public const string PUSCHUserIncludeArray = "DemodLTE_UL_U_PUSCH_Include_Array";
        
        /// <summary>
        /// UL PUSCH User DMRS Include Array
        /// </summary>
        public const string PUSCHUserDmrsIncludeArray = "DemodLTE_UL_U_PUSCH_IncludeDmrs_Array";
        
        /// <summary>
        /// UL PUCCH User Include Array
        /// </summary>
        public const string PUCCHUserIncludeArray = "DemodLTE_UL_U_PUCCH_Include_Array";

        /// <summary>
        /// UL PUCCH User DMRS Include Array
        /// </summary>
        public const string PUCCHUserDmrsIncludeArray = "DemodLTE_UL_U_PUCCH_IncludeDmrs_Array";

        /// <summary>
        /// UL PRACH User Include Array
        /// </summary>
        public const string PRACHUserIncludeArray = "DemodLTE_UL_U_PRACH_Include_Array";
        
        /// <summary>
        /// UL SRS User Include Array
        /// </summary>
        public const string SRSUserIncludeArray = "DemodLTE_UL_U_SRS_Include_Array";

        /// <summary>
        /// UL PUSCH Auto Include
        /// </summary>
        public const string PUSCHAutoInclude = "PuschAutoInclude";

        /// <summary>
        /// UL PUSCH Auto Include DMRS
        /// </summary>
        public const string PUSCHAutoDmrsInclude = "PuschDmrsAutoInclude";
        
        /// <summary>
        /// UL PUCCH Auto Include
        /// </summary>
        public const string PUCCHAutoInclude = "PucchAutoInclude";

        /// <summary>
        /// UL PUCCH Auto Include DMRS
        /// </summary>
        public const string PUCCHAutoDmrsInclude = "PucchDmrsAutoInclude";
        
        /// <summary>
        /// UL PRACH Auto Include
        /// </summary>
        public const string PRACHAutoInclude = "PrachAutoInclude";
        
        /// <summary>
        /// UL SRS Auto Include
        /// </summary>
        public const string SRSAutoInclude = "SrsAutoInclude";

        #endregion Uplink Auto Detect Parameters

        #region Uplink Manual User Allocation Parameters

        /// <summary>
        /// UL User Cell ID Array
        /// </summary>
        public const string UlUserCellIdArray = "DemodLTE_UL_U_CellID_Array";
        /// <summary>
        /// UL User RNTI Array
        /// </summary>
		public const string UlUserRNTIArray = "DemodLTE_UL_U_RNTI_Array";

        /// <summary>
        /// UL User System Frame Number Array
        /// </summary>
		public const string UlUserSysFrameNoArray = "DemodLTE_UL_U_SysFrameNo_Array";

        /// <summary>
        /// UL User Group Hopping Array
        /// </summary>
		public const string UlUserGroupHoppingArray = "DemodLTE_UL_U_GroupHop_Array";
        
        /// <summary>
        /// UL User Sequence Hopping Array
        /// </summary>
        public const string UlUserSeqHoppingArray = "DemodLTE_UL_U_SeqHop_Array";

        /// <summary>
        /// UL Auto Cell Id
        /// </summary>
		public const string UlAutoCellId = "DemodLTE_Auto_UL_U1_CellID";

        /// <summary>
        /// UL Auto RNTI
        /// </summary>
		public const string UlAutoRNTI = "DemodLTE_Auto_UL_U1_RNTI";

        /// <summary>
        /// UL Auto System Frame Number
        /// </summary>
		public const string UlAutoSysFrameNo = "DemodLTE_Auto_UL_U1_SysFrameNo";

        /// <summary>
        /// UL Auto Group Hopping
        /// </summary>
		public const string UlAutoGroupHopping = "DemodLTE_Auto_UL_U1_GroupHop";

        /// <summary>
        /// UL Auto Sequence Hopping
        /// </summary>
        public const string UlAutoSeqHopping = "DemodLTE_Auto_UL_U1_SeqHop";

        /// <summary>
        /// UL Auto Detect Power Levels
        /// </summary>
        public const string UlAutoDetectPowerLevels = "DemodLTEAutoDetectULPowerLevels";

        #endregion Uplink User Allocation Parameters

        #region Uplink Auto PUSCH Allocation Parameters

        /// <summary>
        /// UL User Count
        /// </summary>
		public const string UlUserCount = "DemodLTE_UL_Count";

        /// <summary>
        /// UL User Index
        /// </summary>
		public const string UlUserIndex = "DemodLTE_UL_Index";

        /// <summary>
        /// UL PUSCH Slot Count Array
        /// </summary>
		public const string UlPuschSlotCountArray = "DemodLTE_UL_U_PUSCH_Count_Array";

        /// <summary>
        /// UL PUSCH Slot Index Array
        /// </summary>
		public const string UlPuschSlotIndexArray = "DemodLTE_UL_U_PUSCH_Index_Array";

        /// <summary>
        /// UL PUCCH Slot Count Array
        /// </summary>
		public const string UlPucchSlotCountArray = "DemodLTE_UL_U_PUCCH_Count_Array";

        /// <summary>
        /// UL PUCCH Slot Index Array
        /// </summary>
        public const string UlPucchSlotIndexArray = "DemodLTE_UL_U_PUCCH_Index_Array";

        /// <summary>
        /// UL Auto PUSCH Active
        /// </summary>
		public const string UlAutoPuschActive = "DemodLTE_Auto_UL_U1_PUSCH_Active";

        /// <summary>
        /// UL Auto PUSCH Use Channel Parameters
        /// </summary>
		public const string UlAutoPuschUseChParams = "DemodLTE_Auto_UL_U1_PUSCH_UseChParams";

        /// <summary>
        /// UL Auto PUSCH nDMRS1
        /// </summary>
		public const string UlAutoPuschNDmrs1 = "DemodLTE_Auto_UL_U1_PUSCH_nDMRS1";

        /// <summary>
        /// UL Auto PUSCH nDMRS2
        /// </summary>
		public const string UlAutoPuschNDmrs2 = "DemodLTE_Auto_UL_U1_PUSCH_nDMRS2";

        /// <summary>
        /// UL Auto PUSCH Delta Sequency Shift
        /// </summary>
		public const string UlAutoPuschDeltaSS = "DemodLTE_Auto_UL_U1_PUSCH_Delta_ss";

        /// <summary>
        /// UL Auto PUSCH Frequency Hopping
        /// </summary>
		public const string UlAutoPuschFreqHopping = "DemodLTE_Auto_UL_U1_PUSCH_FreqHopping";

        /// <summary>
        /// UL Auto PUSCH Frequency Hopping Offset
        /// </summary>
		public const string UlAutoPuschFreqHopOffset = "DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset";

        /// <summary>
        /// UL Auto PUSCH Frequencey Hopping Nsb
        /// </summary>
		public const string UlAutoPuschFreqHopNsb = "DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb";

        /// <summary>
        /// UL Auto PUSCH Sync Slot
        /// </summary>
		public const string UlAutoPuschSyncSlot = "DemodLTE_Auto_UL_U1_PUSCH_SyncSlot";

        /// <summary>
        /// UL Auto PUSCH Auto Sync
        /// </summary>
		public const string UlAutoPuschAutoSync = "DemodLTE_Auto_UL_U1_PUSCH_AutoSync";

        /// <summary>
        /// UL Auto PUSCH Rb start
        /// </summary>
		public const string UlAutoPuschRBStart = "DemodLTE_Auto_UL_U1_PUSCH_RbStart";

        /// <summary>
        /// UL Auto PUSCH RB end
        /// </summary>
		public const string UlAutoPuschRBEnd = "DemodLTE_Auto_UL_U1_PUSCH_RbEnd";

        /// <summary>
        /// UL Auto PUSCH Power Boost
        /// </summary>
		public const string UlAutoPuschPowerBoost = "DemodLTE_Auto_UL_U1_PUSCH_Boost";

        /// <summary>
        /// UL Auto PUSCH DMRS group
        /// </summary>
		public const string UlAutoPuschDmrsGroup = "DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup";

        /// <summary>
        /// UL Auto PUSCH Demodulation RS Sequence
        /// </summary>
		public const string UlAutoPuschDmrsSeq = "DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq";
       
        /// <summary>
		/// UL Auto PUSCH Demodulation RS Cyclic Shift
		/// </summary>
		public const string UlAutoPuschDmrsCyclicShift = "DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha";
			
        /// <summary>
		/// UL Auto PUSCH Demodulation RS Power Boost
		/// </summary>
		public const string UlAutoPuschDmrsPowerBoost = "DemodLTE_Auto_UL_U1_PUSCH_DmrsPower";
			
        /// <summary>
		/// UL Auto PUSCH Modulation Type
		/// </summary>
		public const string UlAutoPuschModType = "DemodLTE_Auto_UL_U1_PUSCH_ModType";

        /// <summary>
        /// UL Auto PUSCH UseCSFromDCI
        /// </summary>
        public const string UlAutoPuschUseCSFromDCI = "DemodLTE_Auto_UL_U1_PUSCH_UseCSFromDCI";

        /// <summary>
        /// UL Auto PUSCH CSFieldFromDCI
        /// </summary>
        public const string UlAutoPuschCSFieldFromDCI = "DemodLTE_Auto_UL_U1_PUSCH_CSFieldFromDCI";

        /// <summary>
        /// UL Auto PUSCH LayerIdx
        /// </summary>
        public const string UlAutoPuschLayerIdx = "DemodLTE_Auto_UL_U1_PUSCH_PuschLayerIdx";

        /// <summary>
        /// UL Auto PUSCH OCC
        /// </summary>
        public const string UlAutoPuschOcc = "DemodLTE_Auto_UL_U1_PUSCH_OCC";

        /// <summary>
        /// UL User PUSCH Active Array
        /// </summary>
		public const string UlUserPuschActiveArray = "DemodLTE_UL_U_PUSCH_Active_Array";

        /// <summary>
        /// UL User PUSCH Use Channel Parameters Array
        /// </summary>
		public const string UlUserPuschUseChParamsArray = "DemodLTE_UL_U_PUSCH_UseChParams_Array";

        /// <summary>
        /// UL User PUSCH nDMRS1 Array
        /// </summary>
		public const string UlUserPuschNDmrs1Array = "DemodLTE_UL_U_PUSCH_nDMRS1_Array";

        /// <summary>
        /// UL User PUSCH nDMRS2 Array
        /// </summary>
		public const string UlUserPuschNDmrs2Array = "DemodLTE_UL_U_PUSCH_nDMRS2_Array";

        /// <summary>
        /// UL User PUSCH Delta Sequency Shift Array
        /// </summary>
		public const string UlUserPuschDeltaSSArray = "DemodLTE_UL_U_PUSCH_Delta_ss_Array";

        /// <summary>
        /// UL User PUSCH Frequency Hopping Array
        /// </summary>
        public const string UlUserPuschFreqHoppingArray = "DemodLTE_UL_U_PUSCH_FreqHopping_Array";

        /// <summary>
        /// UL User PUSCH Frequency Hopping Offset Array
        /// </summary>
		public const string UlUserPuschFreqHopOffsetArray = "DemodLTE_UL_U_PUSCH_FreqHopOffset_Array";

        /// <summary>
        /// UL User PUSCH Frequency Hopping NSBArray
        /// </summary>
		public const string UlUserPuschFreqHopNsbArray = "DemodLTE_UL_U_PUSCH_FreqHopNsb_Array";

        /// <summary>
        /// UL User PUSCH Sync Slot Array
        /// </summary>
		public const string UlUserPuschSyncSlotArray = "DemodLTE_UL_U_PUSCH_SyncSlot_Array";

        /// <summary>
        /// UL User PUSCH Auto Sync Array
        /// </summary>
		public const string UlUserPuschAutoSyncArray = "DemodLTE_UL_U_PUSCH_AutoSync_Array";

        /// <summary>
        /// UL User PUSCH RB start array
        /// </summary>
		public const string UlUserPuschRBStartArray = "DemodLTE_UL_U_PUSCH_RbStart_Array";

        /// <summary>
        /// UL User PUSCH RB start couple array
        /// </summary>
		public const string UlUserPuschRBStartCoupleArray = "DemodLTE_UL_U_PUSCH_RbStartCpl_Array";

        /// <summary>
        /// UL User PUSCH RB end array
        /// </summary>
		public const string UlUserPuschRBEndArray = "DemodLTE_UL_U_PUSCH_RbEnd_Array";

        /// <summary>
		/// UL User PUSCH RB end couple array
        /// </summary>
		public const string UlUserPuschRBEndCoupleArray = "DemodLTE_UL_U_PUSCH_RbEndCpl_Array";

        /// <summary>
        /// UL User PUSCH Modulation Type
        /// </summary>
		public const string UlUserPuschModTypeArray = "DemodLTE_UL_U_PUSCH_ModType_Array";

        /// <summary>
        /// UL User PUSCH Modulation Type Couple
        /// </summary>
		public const string UlUserPuschModTypeCoupleArray = "DemodLTE_UL_U_PUSCH_ModTypeCpl_Array";

        /// <summary>
        /// UL User PUSCH Power Boost
        /// </summary>
		public const string UlUserPuschPowerBoostArray = "DemodLTE_UL_U_PUSCH_Boost_Array";

        /// <summary>
		/// UL User PUSCH Power Boost Couple
        /// </summary>
		public const string UlUserPuschPowerBoostCoupleArray = "DemodLTE_UL_U_PUSCH_BoostCpl_Array";

        /// <summary>
        /// UL User PUSCH DMRS Group Array
        /// </summary>
		public const string UlUserPuschDmrsGroupArray = "DemodLTE_UL_U_PUSCH_DmrsGroup_Array";

        /// <summary>
        /// UL User PUSCH DMRS Group Array Coupling
        /// </summary>
		public const string UlUserPuschDmrsGroupCoupleArray = "DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array";

        /// <summary>
        /// UL User PUSCH DMRS Sequence Array
        /// </summary>
		public const string UlUserPuschDmrsSeqArray = "DemodLTE_UL_U_PUSCH_DmrsSeq_Array";

        /// <summary>
        /// UL User PUSCH DMRS Sequence Coupling Array
        /// </summary>
		public const string UlUserPuschDmrsSeqCoupleArray = "DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array";

        /// <summary>
        /// UL User PUSCH DMSR Cyclic shift array
        /// </summary>
		public const string UlUserPuschDmrsCyclicShiftArray = "DemodLTE_UL_U_PUSCH_DmrsAlpha_Array";

        /// <summary>
        /// UL User PUSCH DMSR Cyclic shift coupling array
        /// </summary>
		public const string UlUserPuschDmrsCyclicShiftCoupleArray = "DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array";

        /// <summary>
        /// UL User PUSCH DMSR Power boost array
        /// </summary>
		public const string UlUserPuschDmrsPowerBoostArray = "DemodLTE_UL_U_PUSCH_DmrsPower_Array";

        /// <summary>
        /// UL User PUSCH DMSR Power boost coupling array
        /// </summary>
		public const string UlUserPuschDmrsPowerBoostCoupleArray = "DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array";

        /// <summary>
        /// UL User PUSCH Mirroring Array
        /// </summary>
		public const string UlUserPuschMirroringArray = "DemodLTE_UL_U_PUSCH_Mirroring_Array";

        /// <summary>
		/// UL User PUSCH Mirroring Coupling Array
        /// </summary>
		public const string UlUserPuschMirroringCoupleArray = "DemodLTE_UL_U_PUSCH_MirroringCpl_Array";

        /// <summary>
        /// UL PUSCH Slot RB Start Array
        /// </summary>
		public const string UlPuschSlotRbStart = "DemodLTE_UL_U_Slot_PUSCH_RbStart_Array";

        /// <summary>
        /// UL PUSCH Slot RB End Array
        /// </summary>
		public const string UlPuschSlotRbEnd = "DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array";

        /// <summary>
        /// UL PUSCH Slot Slot Start Array
        /// </summary>
		public const string UlPuschSlotSlotStart = "DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array";

        /// <summary>
        /// UL PUSCH Slot Modulation Type Array
        /// </summary>
		public const string UlPuschSlotModType = "DemodLTE_UL_U_Slot_PUSCH_ModType_Array";

        /// <summary>
        /// UL PUSCH Slot Power Boost Array
        /// </summary>
		public const string UlPuschSlotPowerBoost = "DemodLTE_UL_U_Slot_PUSCH_Boost_Array";

        /// <summary>
        /// UL PUSCH Slot DMRS Group Array
        /// </summary>
		public const string UlPuschSlotDmrsGroup = "DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array";

        /// <summary>
        /// UL PUSCH Slot DMRS Sequence Array
        /// </summary>
		public const string UlPuschSlotDmrsSeq = "DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array";

        /// <summary>
        /// UL PUSCH Slot DMRS Cyclic Shift Array
        /// </summary>
		public const string UlPuschSlotDmrsCyclicShift = "DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array";

        /// <summary>
        /// UL PUSCH Slot DMRS Power Boost Array
        /// </summary>
		public const string UlPuschSlotDmrsPowerBoost = "DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array";

        /// <summary>
        /// UL PUSCH Slot Mirroring Array
        /// </summary>
		public const string UlPuschSlotMirroring = "DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array";

        /// <summary>
        /// UL User PUSCH UseCSFromDCI Array
        /// </summary>
        public const string UlUserPuschUseCSFromDCIArray = "DemodLTE_UL_U_PUSCH_UseCSFromDCI_Array";

        /// <summary>
        /// UL User PUSCH CSFieldFromDCI Array
        /// </summary>
        public const string UlUserPuschCSFieldFromDCIArray = "DemodLTE_UL_U_PUSCH_CSFieldFromDCI_Array";

        /// <summary>
        /// UL User PUSCH LayerIdx Array
        /// </summary>
        public const string UlUserPuschLayerIdxArray = "DemodLTE_UL_U_PUSCH_PuschLayerIdx_Array";

        /// <summary>
        /// UL User PUSCH OCC Array
        /// </summary>
        public const string UlUserPuschOccArray = "DemodLTE_UL_U_PUSCH_OCC_Array";

        #endregion Uplink Auto PUSCH Allocation Parameters

        #region Uplink Auto PUCCH Allocation Parameters

        /// <summary>
        /// UL Auto PUCCH Active
        /// </summary>
		public const string UlAutoPucchActive = "DemodLTE_Auto_UL_U1_PUCCH_Active";

        /// <summary>
        /// UL Auto PUCCH Use Channel Parameters
        /// </summary>
		public const string UlAutoPucchUseChParams = "DemodLTE_Auto_UL_U1_PUCCH_UseChParams";

        /// <summary>
        /// UL Auto PUCCH NRB2
        /// </summary>
		public const string UlAutoPucchNRB2 = "DemodLTE_Auto_UL_U1_PUCCH_N_RB2";

        /// <summary>
        /// UL Auto PUCCH NCS1
        /// </summary>
		public const string UlAutoPucchNCS1 = "DemodLTE_Auto_UL_U1_PUCCH_N_CS1";

        /// <summary>
        /// UL Auto PUCCH N1
        /// </summary>
		public const string UlAutoPucchN1 = "DemodLTE_Auto_UL_U1_PUCCH_N1";

        /// <summary>
        /// UL Auto PUCCH N2
        /// </summary>
		public const string UlAutoPucchN2 = "DemodLTE_Auto_UL_U1_PUCCH_N2";

        /// <summary>
        /// UL Auto PUCCH N3
        /// </summary>
		public const string UlAutoPucchN3 = "DemodLTE_Auto_UL_U1_PUCCH_N3";

        /// <summary>
        /// UL Auto PUCCH Delta Shift
        /// </summary>
		public const string UlAutoPucchDeltaShift = "DemodLTE_Auto_UL_U1_PUCCH_Delta_shift";

        /// <summary>
        /// UL Auto PUCCH Sync Slot
        /// </summary>
		public const string UlAutoPucchSyncSlot = "DemodLTE_Auto_UL_U1_PUCCH_SyncSlot";

        /// <summary>
        /// UL Auto PUCCH Auto Sync
        /// </summary>
		public const string UlAutoPucchAutoSync = "DemodLTE_Auto_UL_U1_PUCCH_AutoSync";

        /// <summary>
        /// UL Auto PUCCH First RB
        /// </summary>
		public const string UlAutoPucchFirstRB = "DemodLTE_Auto_UL_U1_PUCCH_RbStart";

        /// <summary>
        /// UL Auto PUCCH Format
        /// </summary>
		public const string UlAutoPucchFormat = "DemodLTE_Auto_UL_U1_PUCCH_PucchFormat";

        /// <summary>
        /// UL Auto PUCCH Cyclic Shift
        /// </summary>
		public const string UlAutoPucchCyclicShift = "DemodLTE_Auto_UL_U1_PUCCH_Alpha";

        /// <summary>
        /// UL Auto PUCCH OS
        /// </summary>
		public const string UlAutoPucchOS = "DemodLTE_Auto_UL_U1_PUCCH_Os";

        /// <summary>
        /// UL Auto PUCCH Power Boost
        /// </summary>
		public const string UlAutoPucchPowerBoost = "DemodLTE_Auto_UL_U1_PUCCH_Boost";

        /// <summary>
        /// UL Auto PUCCH DMRS Group
        /// </summary>
		public const string UlAutoPucchDmrsGroup = "DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup";

        /// <summary>
		/// UL Auto PUCCH DMRS Power Boost
        /// </summary>
		public const string UlAutoPucchDmrsPowerBoost = "DemodLTE_Auto_UL_U1_PUCCH_DmrsPower";

        /// <summary>
        /// UL Auto PUCCH Auto Detect
        /// </summary>
		public const string UlAutoPucchAutoDetect = "DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams";

        /// <summary>
        /// UL User PUCCH Active Array
        /// </summary>
		public const string UlUserPucchActiveArray = "DemodLTE_UL_U_PUCCH_Active_Array";

        /// <summary>
        /// UL User PUCCH Use Channel Params Array
        /// </summary>
		public const string UlUserPucchUseChParamsArray = "DemodLTE_UL_U_PUCCH_UseChParams_Array";

        /// <summary>
        /// UL User PUCCH NRB2 Array
        /// </summary>
		public const string UlUserPucchNRB2Array = "DemodLTE_UL_U_PUCCH_N_RB2_Array";

        /// <summary>
        /// UL User PUCCH NCS1 Array
        /// </summary>
		public const string UlUserPucchNCS1Array = "DemodLTE_UL_U_PUCCH_N_CS1_Array";

        /// <summary>
        /// UL User PUCCH N1 Array
        /// </summary>
		public const string UlUserPucchN1Array = "DemodLTE_UL_U_PUCCH_N1_Array";

        /// <summary>
        /// UL User PUCCH N1 Array Couple
        /// </summary>
		public const string UlUserPucchN1CoupleArray = "DemodLTE_UL_U_PUCCH_N1Cpl_Array";

        /// <summary>
        /// UL User PUCCH N3 Array
        /// </summary>
		public const string UlUserPucchN3Array = "DemodLTE_UL_U_PUCCH_N3_Array";

        /// <summary>
        /// UL User PUCCH N3 Array Couple
        /// </summary>
		public const string UlUserPucchN3CoupleArray = "DemodLTE_UL_U_PUCCH_N3Cpl_Array";

        /// <summary>
        /// UL User PUCCH N2 Array
        /// </summary>
		public const string UlUserPucchN2Array = "DemodLTE_UL_U_PUCCH_N2_Array";

        /// <summary>
        /// UL User PUCCH Delta Shift Array
        /// </summary>
		public const string UlUserPucchDeltaShiftArray = "DemodLTE_UL_U_PUCCH_Delta_shift_Array";

        /// <summary>
        /// UL User PUCCH Sync Slot Array
        /// </summary>
		public const string UlUserPucchSyncSlotArray = "DemodLTE_UL_U_PUCCH_SyncSlot_Array";

        /// <summary>
        /// UL User PUCCH Auto Sync Array
        /// </summary>
		public const string UlUserPucchAutoSyncArray = "DemodLTE_UL_U_PUCCH_AutoSync_Array";

        /// <summary>
        /// UL User PUCCH First RB Array
        /// </summary>
		public const string UlUserPucchFirstRBArray = "DemodLTE_UL_U_PUCCH_RbStart_Array";

        /// <summary>
        /// UL User PUCCH First RB Couple Array
        /// </summary>
		public const string UlUserPucchFirstRBCoupleArray = "DemodLTE_UL_U_PUCCH_RbStartCpl_Array";

        /// <summary>
        /// UL User PUCCH Format Array
        /// </summary>
		public const string UlUserPucchFormatArray = "DemodLTE_UL_U_PUCCH_PucchFormat_Array";

        /// <summary>
        /// UL User PUCCH Format Coupleded Array
        /// </summary>
		public const string UlUserPucchFormatCoupleArray = "DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array";

        /// <summary>
        /// UL User PUCCH Cyclic Shift Array
        /// </summary>
		public const string UlUserPucchCyclicShiftArray = "DemodLTE_UL_U_PUCCH_Alpha_Array";

        /// <summary>
        /// UL User PUCCH Cyclic Shift Coupled Array
        /// </summary>
		public const string UlUserPucchCyclicShiftCoupleArray = "DemodLTE_UL_U_PUCCH_AlphaCpl_Array";

        /// <summary>
        /// UL User PUCCH OS Array
        /// </summary>
		public const string UlUserPucchOSArray = "DemodLTE_UL_U_PUCCH_Os_Array";

        /// <summary>
        /// UL User PUCCH OS Coupled Array
        /// </summary>
		public const string UlUserPucchOSCoupleArray = "DemodLTE_UL_U_PUCCH_OsCpl_Array";

        /// <summary>
        /// UL User PUCCH Power Boost Array
        /// </summary>
		public const string UlUserPucchPowerBoostArray = "DemodLTE_UL_U_PUCCH_Boost_Array";

        /// <summary>
        /// UL User PUCCH Power Boost Couple Array
        /// </summary>
		public const string UlUserPucchPowerBoostCoupleArray = "DemodLTE_UL_U_PUCCH_BoostCpl_Array";

        /// <summary>
        /// UL User PUCCH DMRS Group Array
        /// </summary>
		public const string UlUserPucchDmrsGroupArray = "DemodLTE_UL_U_PUCCH_DmrsGroup_Array";

        /// <summary>
        /// UL User PUCCH DMRS Group Couple Array
        /// </summary>
		public const string UlUserPucchDmrsGroupCoupleArray = "DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array";

        /// <summary>
        /// UL User PUCCH DMRS Power Boost Array
        /// </summary>
		public const string UlUserPucchDmrsPowerBoostArray = "DemodLTE_UL_U_PUCCH_DmrsPower_Array";

        /// <summary>
        /// UL User PUCCH DMRS Power Boost Couple Array
        /// </summary>
		public const string UlUserPucchDmrsPowerBoostCoupleArray = "DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array";

        /// <summary>
        /// UL PUCCH Slot First RB Array
        /// </summary>
		public const string UlPucchSlotFirstRb = "DemodLTE_UL_U_Slot_PUCCH_RbStart_Array";

        /// <summary>
        /// UL PUCCH Slot Slot Start Array
        /// </summary>
		public const string UlPucchSlotSlotStart = "DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array";

        /// <summary>
        /// UL PUCCH Slot Format Array
        /// </summary>
		public const string UlPucchSlotFormat = "DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array";

        /// <summary>
        /// UL PUCCH Slot Cyclic Shift Array
        /// </summary>
		public const string UlPucchSlotCyclicShift = "DemodLTE_UL_U_Slot_PUCCH_Alpha_Array";

        /// <summary>
        /// UL PUCCH Slot OS Array
        /// </summary>
		public const string UlPucchSlotOS = "DemodLTE_UL_U_Slot_PUCCH_Os_Array";

        /// <summary>
        /// UL PUCCH Slot Power Boost Array
        /// </summary>
		public const string UlPucchSlotPowerBoost = "DemodLTE_UL_U_Slot_PUCCH_Boost_Array";

        /// <summary>
        /// UL PUCCH Slot DMRS Group Array
        /// </summary>
		public const string UlPucchSlotDmrsGroup = "DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array";

        /// <summary>
        /// UL PUCCH Slot DMRS Power Boost Array
        /// </summary>
		public const string UlPucchSlotDmrsPowerBoost = "DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array";

        /// <summary>
        /// UL PUCCH Slot N1 Array
        /// </summary>
		public const string UlPucchSlotN1 = "DemodLTE_UL_U_Slot_PUCCH_N1_Array";

        /// <summary>
        /// UL PUCCH Slot N3 Array
        /// </summary>
		public const string UlPucchSlotN3 = "DemodLTE_UL_U_Slot_PUCCH_N3_Array";
        
        #endregion Uplink Auto PUCCH Allocation Parameters

        #region Uplink Auto PRACH Allocation Parameters

        /// <summary>
        /// UL Auto PRACH Active
        /// </summary>
        public const string UlAutoPrachActive = "DemodLTE_Auto_UL_U1_PRACH_Active";

        /// <summary>
        /// UL Auto PRACH First RB
        /// </summary>
        public const string UlAutoPrachNRAprb = "DemodLTE_Auto_UL_U1_PRACH_FirstRB";

        /// <summary>
        /// UL Auto PRACH Config Index
        /// </summary>
        public const string UlAutoPrachConfigIdx = "DemodLTE_Auto_UL_U1_PRACH_ConfigIdx";

        /// <summary>
        /// UL Auto PRACH Root Sequence Index
        /// </summary>
        public const string UlAutoPrachRootSeqIdx = "DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx";

        /// <summary>
        /// UL Auto PRACH Cyclic Shift Set
        /// </summary>
        public const string UlAutoPrachCSSet = "DemodLTE_Auto_UL_U1_PRACH_CSSet";

        /// <summary>
        /// UL Auto PRACH Cyclic Shift Config
        /// </summary>
        public const string UlAutoPrachCSConfig = "DemodLTE_Auto_UL_U1_PRACH_CSConfig";

        /// <summary>
        /// UL Auto PRACH Preamble ID
        /// </summary>
        public const string UlAutoPrachPreambleID = "DemodLTE_Auto_UL_U1_PRACH_PreambleID";

        /// <summary>
        /// UL Auto PRACH Power Boost
        /// </summary>
        public const string UlAutoPrachPowerBoost = "DemodLTE_Auto_UL_U1_PRACH_Boost";

        /// <summary>
        /// UL User PRACH Active Array
        /// </summary>
        public const string UlUserPrachActiveArray = "DemodLTE_UL_U_PRACH_Active_Array";

        /// <summary>
        /// UL User PRACH First RB Array
        /// </summary>
        public const string UlUserPrachNRAprbArray = "DemodLTE_UL_U_PRACH_FirstRB_Array";

        /// <summary>
        /// UL User PRACH Config Index Array
        /// </summary>
        public const string UlUserPrachConfigIdxArray = "DemodLTE_UL_U_PRACH_ConfigIdx_Array";

        /// <summary>
        /// UL User PRACH Root Sequence Index Array
        /// </summary>
        public const string UlUserPrachRootSeqIdxArray = "DemodLTE_UL_U_PRACH_RootSeqIdx_Array";

        /// <summary>
        /// UL User PRACH Cyclic Shift Set Array
        /// </summary>
        public const string UlUserPrachCSSetArray = "DemodLTE_UL_U_PRACH_CSSet_Array";
        
        /// <summary>
        /// UL User PRACH Cyclic Shift Config Array
        /// </summary>
        public const string UlUserPrachCSConfigArray = "DemodLTE_UL_U_PRACH_CSConfig_Array";

        /// <summary>
        /// UL User PRACH Preamble ID Array
        /// </summary>
        public const string UlUserPrachPreambleIDArray = "DemodLTE_UL_U_PRACH_PreambleID_Array";

        /// <summary>
        /// UL User PRACH Power Boost Array
        /// </summary>
        public const string UlUserPrachPowerBoostArray = "DemodLTE_UL_U_PRACH_Boost_Array";

        #endregion Uplink Auto PRACH Allocation Parameters

        #region Uplink Auto SRS Allocation Parameters

        /// <summary>
        /// UL Auto SRS Active
        /// </summary>
        public const string UlAutoSRSActive = "DemodLTE_Auto_UL_U1_SRS_Active";

        /// <summary>
        /// UL Auto SRS Sync Slot
        /// </summary>
        public const string UlAutoSRSSyncSlot = "DemodLTE_Auto_UL_U1_SRS_SyncSlot";

        /// <summary>
        /// UL Auto SRS Auto Sync
        /// </summary>
        public const string UlAutoSRSAutoSync = "DemodLTE_Auto_UL_U1_SRS_AutoSync";

        /// <summary>
        /// UL Auto SRS Cyclic Shift
        /// </summary>
        public const string UlAutoSRSCyclicShift = "DemodLTE_Auto_UL_U1_SRS_CyclicShift";

        /// <summary>
        /// UL Auto SRS BW Config
        /// </summary>
        public const string UlAutoSRSBWConfig = "DemodLTE_Auto_UL_U1_SRS_BWConfig";
        
        /// <summary>
        /// UL Auto SRS Bandwidth
        /// </summary>
        public const string UlAutoSRSBandwidth = "DemodLTE_Auto_UL_U1_SRS_BW";

        /// <summary>
        /// UL Auto SRS Subcarrier Offset
        /// </summary>
        public const string UlAutoSRSSubCarrierOffset = "DemodLTE_Auto_UL_U1_SRS_SubcarOffset";

        /// <summary>
        /// UL Auto SRS Hopping Bandwidth
        /// </summary>
        public const string UlAutoSRSHoppingBW = "DemodLTE_Auto_UL_U1_SRS_HoppingBW";

        /// <summary>
        /// UL Auto SRS Frequency Domain Position
        /// </summary>
        public const string UlAutoSRSFreqDomainPosition = "DemodLTE_Auto_UL_U1_SRS_FreqDomainPos";

        /// <summary>
        /// UL Auto SRS Subframe Config
        /// </summary>
        public const string UlAutoSRSSubFrameConfig = "DemodLTE_Auto_UL_U1_SRS_SubframeConfig";

        /// <summary>
        /// UL Auto SRS Power Boost
        /// </summary>
        public const string UlAutoSRSPowerBoost = "DemodLTE_Auto_UL_U1_SRS_Boost";

        /// <summary>
        /// UL Auto SRS Configuration Index
        /// </summary>
        public const string UlAutoSRSConfigIdx = "DemodLTE_Auto_UL_U1_SRS_ConfigIdx";

        /// <summary>
        /// UL User SRS Active Array
        /// </summary>
        public const string UlUserSRSActiveArray = "DemodLTE_UL_U_SRS_Active_Array";
        
        /// <summary>
        /// UL User SRS Sync Slot Array
        /// </summary>
        public const string UlUserSRSSyncSlotArray = "DemodLTE_UL_U_SRS_SyncSlot_Array";

        /// <summary>
        /// UL User SRS Auto Sync Array
        /// </summary>
        public const string UlUserSRSAutoSyncArray = "DemodLTE_UL_U_SRS_AutoSync_Array";

        /// <summary>
        /// UL User SRS Cyclic Shift Array
        /// </summary>
        public const string UlUserSRSCyclicShiftArray = "DemodLTE_UL_U_SRS_CyclicShift_Array";
        
        /// <summary>
        /// UL User SRS BW Config Array
        /// </summary>
        public const string UlUserSRSBWConfigArray = "DemodLTE_UL_U_SRS_BWConfig_Array";

        /// <summary>
        /// UL User SRS Bandwidth Array
        /// </summary>
        public const string UlUserSRSBandwidthArray = "DemodLTE_UL_U_SRS_BW_Array";

        /// <summary>
        /// UL User SRS Subcarrier Offset Array
        /// </summary>
        public const string UlUserSRSSubCarrierOffsetArray = "DemodLTE_UL_U_SRS_SubcarOffset_Array";

        /// <summary>
        /// UL User SRS Hopping Bandwidth Array
        /// </summary>
        public const string UlUserSRSHoppingBWArray = "DemodLTE_UL_U_SRS_HoppingBW_Array";

        /// <summary>
        /// UL User SRS Frequency Domain Position Array
        /// </summary>
        public const string UlUserSRSFreqDomainPositionArray = "DemodLTE_UL_U_SRS_FreqDomainPos_Array";

        /// <summary>
        /// UL User SRS Subframe Config Array
        /// </summary>
        public const string UlUserSRSSubFrameConfigArray = "DemodLTE_UL_U_SRS_SubframeConfig_Array";

        /// <summary>
        /// UL User SRS Power Boost Array
        /// </summary>
        public const string UlUserSRSPowerBoostArray = "DemodLTE_UL_U_SRS_Boost_Array";

        /// <summary>
        /// UL User SRS Configuration Index Array
        /// </summary>
        public const string UlUserSRSConfigIdxArray = "DemodLTE_UL_U_SRS_ConfigIdx_Array";

        #endregion Uplink Auto SRS Allocation Parameters

        #endregion Uplink Enumeration parameters


        /// <summary>
        /// PUSCH decode type
        /// </summary>
        public const string PUSCHDecodeType = "DemodLTEPUSCHBitVectorSelect";

        /// <summary>
        /// PUSCH ra rnti range min val
        /// </summary>
        public const string RaRntiRangeMinVal = "DemodLTERaRntiRangeMinVal";

        /// <summary>
        /// PUSCH ra rnti range max val
        /// </summary>
        public const string RaRntiRangeMaxVal = "DemodLTERaRntiRangeMaxVal";

        /// <summary>
        /// PUSCH tpc rnti range min val
        /// </summary>
        public const string TpcRntiRangeMinVal = "DemodLTETpcRntiRangeMinVal";

        /// <summary>
        /// PUSCH tpc rnti range max val
        /// </summary>
        public const string TpcRntiRangeMaxVal = "DemodLTETpcRntiRangeMaxVal";

        /// <summary>
        /// PDCCH decode type
        /// </summary>
        public const string DCIDetectInclude = "DemodLTEDciDetectInclude";

        /// <summary>
        /// LTE BER menu name
        /// </summary>
        public const string EnableBer = "EnableBer";

        /// <summary>
        /// BER operation modes names
        /// </summary>
        public const string BerOperation = "BerOperation";

        /// <summary>
        /// BER operation length
        /// </summary>
        public const string BerOpLength = "BerOpLength";

        /// <summary>
        /// BER Initial sync mode 
        /// </summary>
        public const string BerInitialSyncAuto = "BerInitialSyncAuto";

        /// <summary>
        /// LTE BER manual sync index
        /// </summary>
        public const string LteManualSyncIndex = "LteManualSyncIndex";

        /// <summary>
        /// LTE BER manual sync freq offset
        /// </summary>
        public const string LteManualSyncFreqOffset = "LteManualSyncFreqOffset";

        /// <summary>
        /// PN data enable
        /// </summary>
        public const string BerPNData = "BerPNData";

        /// <summary>
        /// PN acquisition mode
        /// </summary>
        public const string BerPNSyncAuto = "BerPNSyncAuto";

        /// <summary>
        /// PN initial state
        /// </summary>
        public const string BerPNSyncInitState = "BerPNSyncInitState";

        /// <summary>
        /// BER decoder (viterbi) enable
        /// </summary>
        public const string BerDecoderEnable = "BerDecoderEnable";

        /// <summary>
        /// BER decoder (viterbi) config
        /// </summary>
        public const string BerDecoderConfig = "BerDecoderConfig";

        /// <summary>
        /// BER decoder (viterbi) number of internal iterations
        /// </summary>
        public const string BerDecoderIter = "BerDecoderIter";

        /// <summary>
        /// LTE BER resampling rate
        /// </summary>
        public const string LteResamplingRate = "LteResamplingRate";

        /// <summary>
        /// BER data patterns location
        /// </summary>
        public const string BerFilePath = "BerFilePath";
        /// <summary>
        /// BER data patterns file name (I)
        /// </summary>
        public const string BerFilename = "BerFilename";
        /// <summary>
        /// BER data patterns file name (Q)
        /// </summary>
        public const string BerFilenameQ = "BerFilenameQ";
        /// <summary>
        /// BER data patterns file separation
        /// </summary>
        public const string BerFileIQSeparated = "BerFileIQSeparated";
        /// <summary>
        /// BER data patterns file format
        /// </summary>
        public const string BerFileFormat = "BerFileFormat";

        /// <summary>
        /// LTE CP type
        /// </summary>
        public const string CpLengthMode = "DemodLTECpLengthMode";

        /// <summary>
        /// LTE flag for extended lock range padding for F0 estimation 
        /// </summary>
        public const string ExtendFreqLockRange = "DemodLTEExtendFreqLockRange";

        /// <summary>
        /// LTE equalizer training
        /// </summary>
        public const string EqTraining = "DemodLTEEqTraining";

        /// <summary>
        /// LTE equalizer training moving average enable flag
        /// </summary>
        public const string EqTrainingMovingAvg = "DemodLTEEqTrainingMovingAvg";

        /// <summary>
        /// LTE equalizer training moving average length
        /// </summary>
        public const string EqTrainingMovingAvgLength = "DemodLTEEqTrainingMovingAvgLength";

        /// <summary>
        /// DL EVM equalizer training Mimo Channel Frequency Normalize option.
        /// </summary>
        public const string DLEqTrainMimoChFreqNorm = "DemodLTENormalizeEqChanFreqResp";

        /// <summary>
        /// LTE UL EVM equalizer training mode
        ///     Normal : normal mode
        ///     Compatible : Compatibility mode (taking phase change in UL BW into account during channel estimation)
        ///     ULDLRatio : UL fractional modulation compatibility mode
        ///</summary>
        public const string ULEqTrainingMode = "DemodLTEEqTrainingMode";

        /// <summary>
        /// LTE symbol timing fraction adjustment mode
        ///     None : no adjustment to symbol timing fraction
        ///     Linear : second order polynomial for symbol timing adjustment to compensate symbol time offset
        ///</summary>
        public const string SymTimeAdjMode = "DemodLTESymTimeAdjMode";

        /// <summary>
        /// LTE symbol timing fraction adjustment in number of samples
        /// This 3 coefficients are applicable for second order polynomial fitting to ideal time offset profile caused by TX office LO.
        /// By applying time adjustment, time profile becomes nearly flat, so that equalizer performs well to cancel that
        /// time offset.
        ///</summary>
        public const string SymTimeAdjust = "DemodLTESymTimeAdjust";

        /// <summary>
        /// Evm window length mode
        /// Short -  Max timing advence.
        /// Normal - Timing advance for extended CP hardware symbol size and Normal CP hardware symbol size ratio
        /// Off - Never advance
        /// Quick - Compressed timing advance for quick test
        /// </summary>
        public const string EvmWindowLengthMode = "DemodLTEEvmWindowLengthMode";

        /// <summary>
        /// EVM window length in CP
        /// </summary>
        public const string EvmWindowLengthSamp = "DemodLTEEvmWindowLengthSamp";
        
        /// <summary>
        /// LTE power boost normalize
        /// </summary>
        public const string PowerBoostNormalize = "DemodLTEPowerBoostNormalize";
        
        /// <summary>
        /// EVM minimization flag
        /// </summary>
        public const string EvmMinimization = "DemodLTEEVMMinimization";

        /// <summary>
        /// EVM timing minimization flag
        /// </summary>
        public const string EvmMinimizationTiming = "DemodLTEEVMMinimizationTiming";

        /// <summary>
        /// EVM frequency minimization flag
        /// </summary>
        public const string EvmMinimizationFreq = "DemodLTEEVMMinimizationFreq";

        /// <summary>
        /// Minimize Amplitude Distortion flag
        /// </summary>
        public const string EvmMinimizationAmp = "DemodLTEEVMMinimizationAmp";

        /// <summary>
        /// Include IQ Offset Minimization during EVM minimization
        /// </summary>
        public const string EvmMinimizationIqOffset = "DemodLTEEVMMinimizationIQOffset";

        /// <summary>
        /// Include IQ Imbalance Minimization during EVM minimization
        /// </summary>
        public const string EvmMinimizationIqImb = "DemodLTEEVMMinimizationIQImb";

        /// <summary>
        /// IQ Imbalance correction frequency compensation flag
        /// </summary>
        public const string IQImbalanceFreqComp = "DemodLTEIQImbalanceFreqComp";

        /// <summary>
        /// LTE flag to use multicarrier filter to emulate CA case
        /// </summary>
        public const string MultiCarrierFilter = "DemodLTEUseMulticarrierFilter";

        /// <summary>
        /// LTE phase noise optimization flag
        /// </summary>
        public const string PhaseNoiseOpt = "PhNoiseOpt";

        /// <summary>
        /// EVM transient time extlude 
        /// </summary>
        public const string EvmExcludeTranTime = "DemodLTEEvmTransTimeExclude";

        /// <summary>
        /// Channel/User condition for fading test
        /// </summary>
        public const string ChannelCondition = "DemodLTEChannelCondition";

        /// <summary>
        /// UL frequency allocations
        /// </summary>
        public const string FreqUlCenter = "DemodLTEFreqULCenter";
        /// <summary>
        /// Low edge of the UL frequency allocation; it pairs with FreqUlCenter and FreqUlHigh.
        /// </summary>
        public const string FreqUlLow = "DemodLTEFreqULLow";
        /// <summary>
        /// High edge of the UL frequency allocation.
        /// </summary>
        public const string FreqUlHigh = "DemodLTEFreqULHigh";

        /// <summary>
        /// HOM enabled
        /// </summary>
        public const string HOMEnabled = "DemodLTEHOMEnabled";
        /// <summary>
        /// Determines how the generation in 4k mode of the pdsch iq reference data that is used to null out PDSCH data is performed
        /// </summary>
        public const string PdschIqRefGenMode = "DemodLTEPdschIqRefGenMode";
        /// <summary>
        /// Array of RB indexes to use for non BIP CRS 
        /// </summary>
        public const string NBIoTRBIndexArray = "DemodNBIoTRBIndexArray";

        /// <summary>
        /// DL sync start slot
        /// </summary>
        public const string DlSyncStartSlot = "DemodLTEDlSyncSlot";

        /// <summary>
        /// Flag to mirror the spectrum. Its key text has no DemodLTE prefix and matches the member
        /// name.
        /// </summary>
        public const string MirrorSpectrum = "MirrorSpectrum";

        /// <summary>
        /// UL Sync Type
        /// </summary>
        public const string ULSyncType = "ULSyncType";
        /// <summary>
        /// UL Half Subcarrier Shift
        /// </summary>
        public const string ULHalfSubcarShift = "DemodLTEULHalfSubcarShift";

        /// <summary>
        /// PUSCH DFT Swap
        /// </summary>
        public const string PuschDftSwap = "DemodLTEPuschDftSwap";

        #region Enums for GetResults and Screen Data

        /// <summary>
        /// Evm summary results
        /// </summary>
        public const string EVM = "EVM";

        /// <summary>
        /// Frequency Error summary result
        /// </summary>
        public const string FreqErr = "FreqErr";

        /// <summary>
        /// BER Burst BER
        /// </summary>
        public const string BerResult = "BerResult";

        /// <summary>
        /// LTE BER total bits
        /// </summary>
        public const string BerTotalTestBits = "BerTotalTestBits";
        
        /// <summary>
        /// LTE BER error bits count
        /// </summary>
        public const string BerErrorBits = "BerErrorBits";
        
        /// <summary>
        /// BER burst BLER (and contbop)
        /// </summary>
        public const string BerBlerResult = "BerBlerResult";
        
        /// <summary>
        /// LTE contbop BLER total blocks
        /// </summary>
        public const string BerTotalBlocks = "BerTotalBlocks";
        
        /// <summary>
        /// LTE contbop BLER error blocks
        /// </summary>
        public const string BerBlockErrors = "BerBlockErrors";
        
        /// <summary>
        /// Contbop number of resyncs
        /// </summary>
        public const string BerNumOfResync = "BerNumOfResync";
        
        /// <summary>
        /// Contbop first sync location
        /// </summary>
        public const string BerFirstSyncLoc = "BerFirstSyncLoc";

        /// <summary>
        /// BER SAMM Init Category - it is separate from BER origial categories since SAMM needs to detect these states specially.
        /// </summary>
        public const string SammBerCategory = "SammBerCategory";

        /// <summary>
        /// BER result selection 
        /// </summary>
        public const string BerResultSelectionArray = "BerResultSelectionArray";

        #endregion Enums for GetResults and Screen Data
    }
}
