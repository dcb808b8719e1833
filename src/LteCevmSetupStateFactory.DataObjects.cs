/*
 * Builds every setup parameter for an LTE modulation analysis and stores each one in a field of
 * the partial class, so other code can read and wire them afterwards. A single method first reads
 * the platform database from the supplied dictionary. It then creates scalar, array and list
 * parameters through creation helpers, passing a storage name, a display text and, for numeric
 * kinds, a lowest value, a highest value and a starting value. Flags in _settings decide whether
 * optional groups are created and, for PUCCH format, which enum type backs the same storage name.
 * Per-allocation and per-slot list arrays share a few template element parameters and default
 * lists made once in the method. The platform database also supplies the Info BW ceiling and the
 * phase noise default, so it must hold those entries before the method runs.
 */
namespace BriroDor.Measurements
{
	using System;
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using BriroDor.Measurements.Lte;
	using BriroDor.Utils;
	using Keysight.Ccl.Api.UI;
	using Keysight.SA.Data;

	public partial class LteCevmSetupStateFactory : StateFactoryBase
	{
		#region Define Data Objects

		/// <summary>
		/// Runs straight through once, with no early return. Every field it assigns stays
		/// unassigned until it has run. Fields created inside a _settings branch stay unassigned
		/// whenever that flag is false, so code reading them has to test the same flag. The
		/// dictionary is only consulted for the "PlatformDatabase" entry.
		/// </summary>
		private void DefineDataObjects(IDataDictionary data)
		{
			// The entry is cast directly, so an object of another type throws InvalidCastException
			// here. A null result is not checked at this point. The "LOMapping" lookup near the
			// end indexes this table, so a missing database fails there at the latest.
			System.Collections.Hashtable platformDatabase = (System.Collections.Hashtable)data.SafeGet("PlatformDatabase");

			// The numeric arguments run lowest, highest, initial: here 1 kHz up to 250 MHz,
			// starting at 6.144 MHz. The next statement replaces the upper bound, so 2.5e8 only
			// holds until then.
			m_InfoBw = CreateDoubleParam<FrequencyParameter>(
				"InfoBw",
				"Info BW",
				1000.0,
				2.5e8,
				6.144e6);

			// The ceiling is the platform limit reported for SignalInput.SensorModule_RF, capped
			// at 49.152 MHz. For example, a platform figure of 160 MHz gives a ceiling of 49.152
			// MHz, while a figure of 40 MHz stays 40 MHz. The first argument is passed as null and
			// the two flags as true and false.
			m_InfoBw.MaxValue = System.Math.Min(InfoBwUtils.GetMaxInfoBW(null, platformDatabase, BriroDor.Types.SignalInput.SensorModule_RF, true, false), 4.9152e7);

			// The same Complex(9, 0) accuracy is built again for the uplink frequency parameters
			// near the end. FormatString is set through an IDataObject cast here, whereas later
			// parameters set FormatString directly.
			m_InfoBw.Accuracy = AccuracyFactory.Complex(9, 0);
			((IDataObject)m_InfoBw).FormatString = "{0:A5}Hz";
			// Boolean companion to Info BW that starts true. How it relates to the Info BW value
			// is decided outside this method.
			m_InfoBwMode = CreateBooleanParam("InfoBwMode", "InfoBw Mode", true);
			// Capture time ranges from 1 ms to 50 ms and starts at 20 ms. It uses the same A5
			// pattern as Info BW, with a seconds suffix instead of hertz.
			m_CaptureTime = CreateDoubleParam<TimeParameter>(
				"CaptureTime",
				"Capture Time",
				0.001,
				0.05,
				0.02);
			((IDataObject)m_CaptureTime).FormatString = "{0:A5}s";

			// Demod bandwidth exists only when _settings.IncludeBandWidth is set; otherwise
			// m_DemodLTEBW stays unassigned. It starts at the 20 MHz member, the same start later
			// given to the P-RS bandwidth.
			if (_settings.IncludeBandWidth)
			{
				m_DemodLTEBW = CreateEnumParam<BriroDor.Types.LteBWType>(
					"DemodLTEBW",
					"Demod Bandwidth",
					BriroDor.Types.LteBWType.LTE_BW_20MHz);
			}

			// eMTC -start
			_eMtcConsecutiveSubFrameNum = CreateIntParam("DemodEmtcConsecutiveSubframeNum", "eMTC UL, Number of Consecutive Absolute Subframes for Narrow Band", 1, 32, 1);
			// PUSCH transmission span accepts 1 to 2048 and starts at 2. The downlink PDSCH span
			// below uses the same range and start.
			_eMtcPuschTxSpan = CreateIntParam("DemodEmtcPuschTxSpan", "eMTC UL, PUSCH Transmission Span", 1, 2048, 2);
			_eMtcCeModeUplink = CreateEnumParam<LteEMTCCEMode>("DemodEmtcCeModeUplink", "eMTC UL, Coverage Enhancement Mode", LteEMTCCEMode.A);
			_eMtcGpAutoDetectMode = CreateEnumParam<EmtcGuardPeriodAutoDetectMode>("DemodEmtcAutoDetectMode", "eMTC UL, Guard Period Auto Detection Mode", EmtcGuardPeriodAutoDetectMode.PowerBased);
			// Absolute subframe numbers run from 0 to 10239, which is 1024 frames of 10 subframes
			// each. That lines up with the 0 to 1023 system frame number range of the uplink
			// parameters further down. The PDSCH counterpart uses the same range.
			_eMtcPuschAbsSubFrameNum = CreateIntParam("DemodEmtcPuschAbsSubFrameNum", "eMTC UL, PUSCH Absolute Subframe Number", 0, 10239, 1);

			_eMtcPdschTxSpan = CreateIntParam("DemodEmtcPdschTxSpan", "eMTC DL, PDSCH Transmission Span", 1, 2048, 2);
			_eMtcCeModeDownlink = CreateEnumParam<LteEMTCCEMode>("DemodEmtcCeModeDownlink", "eMTC DL, Coverage Enhancement Mode", LteEMTCCEMode.A);
			_eMtcPdschAbsSubFrameNum = CreateIntParam("DemodEmtcPdschAbsSubFrameNum", "eMTC DL, PDSCH Absolute Subframe Number", 0, 10239, 1);
			// The MPDCCH start symbol is limited to 1 to 4 and starts at 2. The Rel12 PDSCH start
			// symbol uses the same 1 to 4 range but starts at 1.
			_eMtcMpdcchStartSymbolNum = CreateIntParam("MpdcchStartSymbolNumber", "eMTC DL, MPDCCH Start Symbol Number", 1, 4, 2);
			// The MPDCCH count allows 1 to 12, matching the 12 entries of each MPDCCH array below.
			// The selected-index parameter after it accepts 0 through 12 and starts at 0.
			_mpdcchCount = CreateIntParam("MpdcchCount", "eMTC DL, Number of MPDCCH", 1, 12, 1);
			_selectedMpdcchIndex = CreateIntParam("SelectedMpdcchIndex", "eMTC DL, Index of MPDCCH", 0, 12, 0);
			// These four selected-MPDCCH parameters have empty display texts. Each holds one set-0
			// or set-1 RB assignment or PRB-pair count. Their starting values, RBA0 and PN2, are
			// the same as the per-MPDCCH arrays below, so a fresh selection agrees with a fresh
			// array entry.
			_selectedMpdcchSet0RbIndex = CreateEnumParam<MpdcchRbAssignment>("SelectedMpdcchSet0RbAllocIndex", "", MpdcchRbAssignment.RBA0);
			_selectedMpdcchSet1RbIndex = CreateEnumParam<MpdcchRbAssignment>("SelectedMpdcchSet1RbAllocIndex", "", MpdcchRbAssignment.RBA0);
			_selectedMpdcchSet0RbNum = CreateEnumParam<MpdcchPrbNum>("SelectedMpdcchSet0RbPairsNum", "", MpdcchPrbNum.PN2);
			_selectedMpdcchSet1RbNum = CreateEnumParam<MpdcchPrbNum>("SelectedMpdcchSet1RbPairsNum", "", MpdcchPrbNum.PN2);

			// Each MPDCCH array has 12 entries, and set 0 and set 1 are kept in parallel arrays of
			// equal size. Code that walks them by one index relies on every one of them keeping 12
			// entries.
			_mpdcchSet0NbIdxArray = CreateEnumParamArray<MpdcchNarrowBandIndex>("MpdcchSet0NbIdx", "MPDCCH, Index of Narrow Band(Set 0)", 12, MpdcchNarrowBandIndex.NI1);
			_mpdcchSet1NbIdxArray = CreateEnumParamArray<MpdcchNarrowBandIndex>("MpdcchSet1NbIdx", "MPDCCH, Index of Narrow Band(Set 1)", 12, MpdcchNarrowBandIndex.NI1);
			_mpdcchSet0RbIdxArray = CreateEnumParamArray<MpdcchRbAssignment>("MpdcchSet0RbIdx", "MPDCCH, Index of PRB Allocation(Set 0)", 12, MpdcchRbAssignment.RBA0);
			_mpdcchSet1RbIdxArray = CreateEnumParamArray<MpdcchRbAssignment>("MpdcchSet1RbIdx", "MPDCCH, Index of PRB Allocation(Set 1)", 12, MpdcchRbAssignment.RBA0);
			_mpdcchSet0PrbNumArray = CreateEnumParamArray<MpdcchPrbNum>("MpdcchSet0PrbNum", "MPDCCH, Number of PRB Pairs(Set 0)", 12, MpdcchPrbNum.PN2);
			_mpdcchSet1PrbNumArray = CreateEnumParamArray<MpdcchPrbNum>("MpdcchSet1PrbNum", "MPDCCH, Number of PRB Pairs(Set 1)", 12, MpdcchPrbNum.PN2);
			// Set 1 starts disabled for all 12 MPDCCHs. The active-flag array at the end of this
			// block starts true for all 12, so on a fresh setup only set 0 starts enabled.
			_mpdcchSet1EnableArray = CreateBoolParamArray("MpdcchSet1Active", "MPDCCH, Enable(Set 1)", 12, false);
			// Scrambling sequence values span 0 to 503, the same span as the cell ID parameters.
			// Both sets start at 0.
			_mpdcchSet0ScramblingSeqArray = CreateIntParamArray("MpdcchSet0ScramblingSeq", "MPDCCH, Scrambling Sequence(Set 0)", 12, 0, 503, 0);
			_mpdcchSet1ScramblingSeqArray = CreateIntParamArray("MpdcchSet1ScramblingSeq", "MPDCCH, Scrambling Sequence(Set 1)", 12, 0, 503, 0);
			_mpdcchSet0TxTypeArray = CreateEnumParamArray<MpdcchTxType>("MpdcchSet0TxType", "MPDCCH, Transmission Type(Set 0)", 12, MpdcchTxType.Localized);
			_mpdcchSet1TxTypeArray = CreateEnumParamArray<MpdcchTxType>("MpdcchSet1TxType", "MPDCCH, Transmission Type(Set 1)", 12, MpdcchTxType.Localized);
			_mpdcchActiveArray = CreateBoolParamArray("MpdcchActiveArray", "MPDCCH, MPDCCH Active Flag", 12, true);

			// The MPDCCH include switch starts included, while PBCH repetition on the next
			// parameter starts inactive.
			_mpdcchInclude = CreateEnumParam<LteInclude>("MpdcchInclude", "eMTC DL, Include MPDCCH", LteInclude.Include);

			_pbchRepetitionActive = CreateBooleanParam("PbchRepetitionActive", "eMTC DL, PBCH Repetition Active Flag", false);
			// eMTC -end

			m_DLSyncType = CreateEnumParam<LteCevmDlSyncType>("DLSyncType", "Downlink, Sync Type", LteCevmDlSyncType.PSS);
			// Pilot P-RS starts at the Gpp member, and the sync type before it starts at PSS.
			m_PilotPRS = CreateEnumParam<LtePilotPRSType>(
				"DemodLTEPilotPRS",
				"Downlink, Pilot PRS",
				LtePilotPRSType.Gpp);
			// Two cell ID parameters share the 0 to 503 range, the start value 0 and the display
			// text "Downlink, Cell ID", but use different storage names. The two cell ID mode
			// parameters below are likewise kept side by side: a boolean and an LteCellIdMode
			// enum.
			m_CellId = CreateIntParam(
				"DemodLTECellId",
				"Downlink, Cell ID",
				0,
				503,
				0);
			m_ManualCellId = CreateIntParam(
				"ManualCellId",
				"Downlink, Cell ID",
				0,
				503,
				0);
			m_CellIdMode = CreateBooleanParam("CellIdModeLocal", "Downlink, Cell ID Mode", true); // Default is Auto
			// The enum form of the cell ID mode starts at Auto, consistent with the boolean before
			// it starting true.
			m_NewCellIdMode = CreateEnumParam<LteCellIdMode>("DemodLTECellIdMode", "Downlink, Cell ID Mode", LteCellIdMode.Auto);
			// The C-RS port count starts at one member and the reference port at zero, with its
			// auto flag set on the boolean below.
			m_NumTxAntenna = CreateEnumParam<LteNumTxAntenna>(
				"DemodLTENumTxAntenna",
				"DL, Nummber of C-RS Ports",
				LteNumTxAntenna.One);
			m_AntennaPort = CreateEnumParam<LteAntennaPort>(
				"DemodLTEAntennaPort",
				"Downlink, Ref C-RS Port",
				LteAntennaPort.Zero);
			m_AntennaPortAuto = CreateBooleanParam("LTEAntennaAutoLocal", "Downlink, Ref C-RS Port Auto", true); // Default is Auto

			// The antenna detector threshold is a relative amplitude from -100 to 100 that starts
			// at -10. It gets m_FixedAccuracy2, while the power boosts in this method get
			// m_FixedAccuracy3.
			m_AntDetectThreshold = CreateRelativeAmplitudeParam(
				"DemodLTEAntDetThresh",
				"DL, Ant Detector Thres",
				-100,
				100,
				-10);
			m_AntDetectThreshold.Accuracy = m_FixedAccuracy2;

			// The sync signal antenna port starts at Zero and the PDSCH cell-specific ratio at
			// One.
			m_SyncSigAntennaPort = CreateEnumParam<LteSyncSigAntennaPort>(
				"DemodLTESyncSigAntennaPort",
				"DL, Sync Signal Antenna Port",
				LteSyncSigAntennaPort.Zero);
			m_PdschCellSpecificRatio = CreateEnumParam<LtePdschCellSpecificRatio>(
				"DemodLTEPDSCHCellSpecificRatio",
				"DL, PDSCH Cell Specific Ratio",
				LtePdschCellSpecificRatio.One);
			m_MimoDecoding = CreateEnumParam<LteMimoDecoding>(
				"DemodLTEMIMODecoding",
				"Downlink, MIMO Decoding",
				LteMimoDecoding.GPPMimo);
			// JointEqualization starts disabled among the MIMO decoding choices. The starting
			// member is GPPMimo, so the disabled member is never the initial value.
			m_MimoDecoding.Members[LteMimoDecoding.JointEqualization].DefaultEnableState = false;

			// Inactive antenna paths start excluded.
			m_IncludeInactivePaths = CreateEnumParam<LteInclude>(
				"InactiveAntPathInclude",
				"DL, Include Inactive Paths",
				LteInclude.Exclude);

			// The sync start slot covers 0 to 19, the 20 slots of a 10 ms LTE frame. The same 0 to
			// 19 range recurs in the PUSCH and PUCCH sync slots and in the slot template element.
			m_DlSyncStartSlot = CreateIntParam(
				"DemodLTEDlSyncSlot",
				"Downlink, Sync Start Slot",
				0,
				19,
				0);

			// Uplink sync type starts at RS. The four lookups below fetch the member metadata so
			// each member can carry its own message for when it is disabled.
			m_ULSyncType = CreateEnumParam<LteCevmUlSyncType>("ULSyncType", "Uplink, Sync Type", LteCevmUlSyncType.RS);

			EnumMemberInfo info = m_ULSyncType.GetEnumMemberInfo(LteCevmUlSyncType.RS);
			EnumMemberInfo info1 = m_ULSyncType.GetEnumMemberInfo(LteCevmUlSyncType.PUCCH);
			EnumMemberInfo info2 = m_ULSyncType.GetEnumMemberInfo(LteCevmUlSyncType.SRS);
			EnumMemberInfo info3 = m_ULSyncType.GetEnumMemberInfo(LteCevmUlSyncType.PRACH);

			// Each message fills the shared "item not available, disabled by other setting"
			// resource text with the display name of the related signal. RS gets PUSCH DMRS, PUCCH
			// gets PUCCH DMRS, SRS gets SRS and PRACH gets PRACH. A member added to
			// LteCevmUlSyncType gets no message unless a lookup and an assignment are added here.
			info.DisabledErrorMessage = string.Format(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ItemNotAvailableDisabledByOtherSetting), ResourceCatalog.EnumDisplayNames.LtePuschDMRS);
			info1.DisabledErrorMessage = string.Format(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ItemNotAvailableDisabledByOtherSetting), ResourceCatalog.EnumDisplayNames.LtePucchDMRS);
			info2.DisabledErrorMessage = string.Format(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ItemNotAvailableDisabledByOtherSetting), ResourceCatalog.EnumDisplayNames.LteSrs);
			info3.DisabledErrorMessage = string.Format(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ItemNotAvailableDisabledByOtherSetting), ResourceCatalog.EnumDisplayNames.LtePrach);

			// Half subcarrier shift starts on, while the PUSCH DFT swap on the next parameter
			// starts off.
			m_ULHalfSubcarShift = CreateBooleanParam(
				"DemodLTEULHalfSubcarShift",
				"Uplink, Half Subcarrier Shift",
				true);
			m_PuschDftSwap = CreateBooleanParam("DemodLTEPuschDftSwap", "Uplink, PUSCH DFT Swap", false);

			// Result length spans 1 up to _settings.MaxMeasTimeInSlots and starts at 20 slots. The
			// ceiling comes from settings, so it varies with the configuration, and "{0:D}" shows
			// the value as a plain integer.
			m_ResLenInSlots = CreateIntParam(
				"DemodLTEResLen",
				"Result Length in Slots",
				1,
				_settings.MaxMeasTimeInSlots,
				20);
			m_ResLenInSlots.FormatString = "{0:D}";
			// Interval and offset each come in a slot form and a symbol form. The slot ceilings
			// come from _settings: MaxMeasTimeInSlots for the interval and MaxMeasOffsetInSlots
			// for the offset. Both symbol forms are fixed at 0 to 140, which is 20 slots of 7
			// normal-CP symbols. The interval starts at 6 slots and the offset at 0.
			m_MeasIntInSlots = CreateIntParam(
				"DemodLTEMeasIntSlot",
				"Meas Interval in Slots",
				0,
				_settings.MaxMeasTimeInSlots,
				6);
			m_MeasIntInSlots.FormatString = "{0:D}";
			m_MeasIntInSymbols = CreateIntParam(
				"DemodLTEMeasIntSym",
				"Meas Interval in Symbols",
				0,
				140,
				0);
			m_MeasIntInSymbols.FormatString = "{0:D}";
			m_MeasOffsetInSlots = CreateIntParam(
				"DemodLTEMeasOffsetSlot",
				"Meas Offset in Slots",
				0,
				_settings.MaxMeasOffsetInSlots,
				0);
			m_MeasOffsetInSlots.FormatString = "{0:D}";
			m_MeasOffsetInSymbols = CreateIntParam(
				"DemodLTEMeasOffsetSym",
				"Meas Offset in Symbols",
				0,
				140,
				0);
			m_MeasOffsetInSymbols.FormatString = "{0:D}";

			// Analysis boundary starts at Frame. The Slot member's default enable state follows
			// _settings.EnableSlotAnalysisBoundary, so with that flag false, Slot starts disabled.
			m_AnalysisBoundary = CreateEnumParam<LteAnalysisBound>("DemodLTEAnalysisBoundary", "Analysis Boundary", LteAnalysisBound.Frame);
			m_AnalysisBoundary.Members[LteAnalysisBound.Slot].DefaultEnableState = _settings.EnableSlotAnalysisBoundary;

			// RB auto detection starts on, and non-allocated resources start excluded.
			m_RbAutoDetectEnabled = CreateBooleanParam("DemodLTERbAutoDetectEnabled", "RB Auto Detection", true);
			m_NonAllocInclude = CreateEnumParam<LteInclude>("NonAllocInclude", "Include Non Allocation", LteInclude.Exclude);

			// DL RB auto detection starts power based. The three boolean flags after it, for power
			// levels, power levels in power mode and control channel levels, all start true.
			m_DlRbAutoDetectMode = CreateEnumParam<LteDLAutoDetectMode>(
				"DemodLTERbAutoDetectMode",
				"DL RB Auto Det Mode",
				LteDLAutoDetectMode.PowerBased);

			m_DlRbAutoDetectPowerLevels = CreateBooleanParam("DemodLTEAutoDetectPowerLevels", "DL RB Auto Det Power", true);
			m_DlRbAutoDetectPowerLevelsInPowerMode = CreateBooleanParam("DemodLTEAutoDetectPowerLevelsInPowerMode", "DL RB Auto Det Power In Pwr Mode", true);
			m_DlAutoDetectControlChannelLevels = CreateBooleanParam("DemodLTEAutoDetectCtlChPowerLevels", "DL Auto Det Ctrl Chan Levels", true);
			// The number of auto-decoded DL users spans 0 to 50 and starts at 3. The auto-decode
			// include, enable, boost and EPRE arrays below each have 50 entries, one per possible
			// user.
			m_DlAutoDecodeUserCount = CreateIntParam(
				"DemodLTE_Auto_Decode_DL_Count",
				"DL Auto Det # Users",
				0,
				50,
				3);

			// These per-channel include switches cover P-SS, S-SS, PBCH, PCFICH, PHICH, C-RS and
			// PDCCH, and all of them start included. P-RS, MBSFN-RS and PMCH start excluded
			// further down, matching their active flags, which also start false.
			m_PSSInclude = CreateEnumParam<LteInclude>(
				"PSSInclude",
				"Downlink, Include P-SS",
				LteInclude.Include);
			m_SSSInclude = CreateEnumParam<LteInclude>(
				"SSSInclude",
				"Downlink, Include S-SS",
				LteInclude.Include);
			m_PBCHInclude = CreateEnumParam<LteInclude>(
				"PBCHInclude",
				"Downlink, Include PBCH",
				LteInclude.Include);
			m_PCFICHInclude = CreateEnumParam<LteInclude>(
				"PCFICHInclude",
				"Downlink, Include PCFICH",
				LteInclude.Include);
			m_PHICHInclude = CreateEnumParam<LteInclude>(
				"PHICHInclude",
				"Downlink, Include PHICH",
				LteInclude.Include);
			m_RSInclude = CreateEnumParam<LteInclude>(
				"RSInclude",
				"Downlink, Include C-RS",
				LteInclude.Include);
			m_PDCCHInclude = CreateEnumParam<LteInclude>(
				"PDCCHInclude",
				"Downlink, Include PDCCH",
				LteInclude.Include);

			// Manual DL users start with PDSCH excluded, while auto-decoded users start with it
			// included. Both arrays carry 50 entries, matching the 0 to 50 user count ranges.
			m_DlUserIncludeArray = CreateEnumParamArray<LteInclude>(
				"DemodLTE_DL_U_Include_Array",
				"DL User, Include PDSCH",
				50,
				LteInclude.Exclude);

			m_DlAutoDecodeIncludeArray = CreateEnumParamArray<LteInclude>(
				"DemodLTE_Auto_Decode_DL_U_Include_Array",
				"DL Auto Decode, Include PDSCH",
				50,
				LteInclude.Include);

			// Include switches for QPSK, 16QAM, 64QAM and 256QAM all start included.
			m_QPSKInclude = CreateEnumParam<LteInclude>(
				"QPSKInclude",
				"Downlink, Include QPSK",
				LteInclude.Include);
			m_QAM16Include = CreateEnumParam<LteInclude>(
				"QAM16Include",
				"Downlink, Include 16QAM",
				LteInclude.Include);
			m_QAM64Include = CreateEnumParam<LteInclude>(
				"QAM64Include",
				"Downlink, Include 64QAM",
				LteInclude.Include);
			m_QAM256Include = CreateEnumParam<LteInclude>(
				"QAM256Include",
				"Downlink, Include 256QAM",
				LteInclude.Include);
			m_PRSInclude = CreateEnumParam<LteInclude>(
				"PRSInclude",
				"Downlink, Include P-RS",
				LteInclude.Exclude);
			m_MBSFNRSInclude = CreateEnumParam<LteInclude>(
				"MBSFNRSInclude",
				"Downlink, Include MBSFN-RS",
				LteInclude.Exclude);
			m_PMCHInclude = CreateEnumParam<LteInclude>(
				"PMCHInclude",
				"Downlink, Include PMCH",
				LteInclude.Exclude);
			// Power boost rounding to the standard and per-antenna EPRE both start true.
			m_DlPowerBoostRoundingFlag = CreateBooleanParam(
				"DemodLTERoundPowerToStd",
				"DL, Power Boost Round",
				true);
			m_UsePerAntennaEpre = CreateBooleanParam("DemodLTEUsePerAntennaEPRE", "Use Per Antenna EPRE", true);
			// Every power boost in this method uses the -100 to 100 range with m_FixedAccuracy3.
			// Channel boosts start at 0, while the PDCCH and PHICH step parameters start at 1.
			m_PssScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEPSCHScaleFactor",
				"DL, P-SS Power Boost",
				-100,
				100,
				0);
			m_PssScaleFactor.Accuracy = m_FixedAccuracy3;
			m_SssScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTESSCHScaleFactor",
				"DL, S-SS Power Boost",
				-100,
				100,
				0);
			m_SssScaleFactor.Accuracy = m_FixedAccuracy3;
			m_PbchScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEPBCHScaleFactor",
				"DL, PBCH Power Boost",
				-100,
				100,
				0);
			m_PbchScaleFactor.Accuracy = m_FixedAccuracy3;
			m_PcfichScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEPCFICHScaleFactor",
				"DL, PCFICH Power Boost",
				-100,
				100,
				0);
			m_PcfichScaleFactor.Accuracy = m_FixedAccuracy3;
			m_RsScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEDLRSScaleFactor",
				"DL, RS Power Boost",
				-100,
				100,
				0);
			m_RsScaleFactor.Accuracy = m_FixedAccuracy3;
			m_PdcchScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEPDCCHScaleFactor",
				"DL, PDCCH Power Boost",
				-100,
				100,
				0);
			m_PdcchScaleFactor.Accuracy = m_FixedAccuracy3;
			m_PdcchScaleFactorIncr = CreateRelativeAmplitudeParam(
				"DemodLTEPDCCHScaleFactorIncr",
				"DL, PDCCH Power Boost Step",
				-100,
				100,
				1);
			m_PdcchScaleFactorIncr.Accuracy = m_FixedAccuracy3;
			// PDCCH allocation auto detection and the constant flag both start true.
			m_PdcchAllocAutoDetect = CreateBooleanParam("DemodLTEPDCCHAllocAutoDetect", "Downlink, PDCCH Alloc Auto Det", true);
			m_PdcchAllocConst = CreateBooleanParam("DemodLTEPdcchAllocConst", "Downlink, PDCCH Alloc Constant", true);
			// The PDCCH allocation array holds 10 entries, each from 0 to 4 and starting at 3.
			m_PdcchAlloc = CreateIntParamArray(
				"DemodLTEPDCCHAllocV",
				"Downlink, PDCCH Allocation",
				10,
				0,
				4,
				3);
			m_PhichScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEPHICHScaleFactor",
				"DL, PHICH Power Boost",
				-100,
				100,
				0);
			m_PhichScaleFactor.Accuracy = m_FixedAccuracy3;
			m_PhichScaleFactorIncr = CreateRelativeAmplitudeParam(
				"DemodLTEPHICHScaleFactorIncr",
				"DL, PHICH Power Boost Step",
				-100,
				100,
				1);
			m_PhichScaleFactorIncr.Accuracy = m_FixedAccuracy3;
			// PHICH despreading starts off, and PHICH allocation and duration both start at
			// AutoDetect.
			m_PhichDespread = CreateBooleanParam("DemodLTEPHICHDespread", "Downlink, PHICH Despread", false);
			m_PhichAlloc = CreateEnumParam<LtePhichAlloc>(
				"DemodLTEPhichAlloc",
				"Downlink, PHICH Allocation",
				LtePhichAlloc.AutoDetect);
			m_PhichDuration = CreateEnumParam<LtePhichDuration>(
				"DemodLTEPhichDurationMode",
				"Downlink, PHICH Duration",
				LtePhichDuration.AutoDetect);
			// The P-RS group starts inactive, with a 20 MHz bandwidth, a config index of 0 to 2399
			// starting at 0, and NPRS at N1.
			m_PrsActive = CreateBooleanParam("DemodLTEPRSActive", "P-RS Active", false);
			m_PrsBandwidth = CreateEnumParam<BriroDor.Types.LteBWType>(
				"DemodLTEPRSBandwidth",
				"P-RS Bandwidth",
				BriroDor.Types.LteBWType.LTE_BW_20MHz);
			m_PrsScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEPRSScaleFactor",
				"P-RS Power Boost",
				-100,
				100,
				0);
			m_PrsScaleFactor.Accuracy = m_FixedAccuracy3;
			m_PrsConfigIndex = CreateIntParam(
				"DemodLTEPRSConfigIndex",
				"P-RS Config Index",
				0,
				2399,
				0);
			m_PrsNprs = CreateEnumParam<LteNprs>(
				"DemodLTEPRSNumSubframes",
				"NPRS",
				LteNprs.N1);
			// The MBSFN group starts inactive. The area ID spans 0 to 255, and the non-MBSFN
			// region length is 1 or 2, starting at 1.
			m_MbsfnActive = CreateBooleanParam("DemodLTEMBSFNActive", "MBSFN Active", false);
			m_MbsfnAreaId = CreateIntParam(
				"DemodLTEMBSFNAreaId",
				"MBSFN Area ID",
				0,
				255,
				0);
			m_MbsfnRegionLength = CreateIntParam(
				"DemodLTENonMBSFNRegionLength",
				"Non-MBSFN REG LEN",
				1,
				2,
				1);
			m_MbsfnScaleFactor = CreateRelativeAmplitudeParam(
				"DemodLTEMBSFNRSScaleFactor",
				"MBSFN RS Power Boost",
				-100,
				100,
				0);
			m_MbsfnScaleFactor.Accuracy = m_FixedAccuracy3;
			// The four MBSFN and PMCH arrays have 10 entries each and are created with empty
			// display texts. The loop below names every element.
			m_MbsfnSubframeConfigArray = CreateBoolParamArray(
				"DemodLTEMBSFNSubframeConfigV",
				"",
				10,
				false);
			m_PmchScaleFactorArray = CreateRelAmptdParamArray(
				"DemodLTEPMCHScaleFactorV",
				"",
				10,
				-100,
				100,
				0);
			m_PmchActiveArray = CreateBoolParamArray("DemodLTEPMCHPresentV", "", 10, false);
			m_PmchModTypeArray = CreateEnumParamArray<LteModFmt>(
				"DemodLTEPMCHModTypeV",
				"",
				10,
				LteModFmt.QPSK);

			// The bound comes from the MBSFN config array but also indexes the three PMCH arrays,
			// so all four must keep the same size. For i = 3, the texts become "MBSFN Subframe3
			// Config", "PMCH Subframe3 Power Boost", "PMCH Subframe3 Active" and "PMCH Subframe3
			// Mod Type".
			for (int i = 0; i < m_MbsfnSubframeConfigArray.Size; i++)
			{
				string sfNumberStr = i.ToString();
				m_MbsfnSubframeConfigArray[i].DisplayName = String.Format("MBSFN Subframe{0} Config", sfNumberStr);
				m_PmchScaleFactorArray[i].DisplayName = String.Format("PMCH Subframe{0} Power Boost", sfNumberStr);
				m_PmchActiveArray[i].DisplayName = String.Format("PMCH Subframe{0} Active", sfNumberStr);
				m_PmchModTypeArray[i].DisplayName = String.Format("PMCH Subframe{0} Mod Type", sfNumberStr);
			}
			// Has to stay after the loop. Element 0 of the PMCH boost array gets its own name
			// here, and the loop would overwrite it if this line ran first.
			m_PmchScaleFactorArray[0].DisplayName = "PMCH Auto Powor Boost";

			// m_MaxRbIndex defined for no reset (persistent) parameter. There's no GUI reference for this.
			m_MaxRbIndex = CreateIntParam("MaxRbIndex", "MaxRbIndex", 5, 99, 24);
			// Storage name and display text are both "MaxRbIndex". The range is 5 to 99, starting
			// at 24.
			m_MaxRbIndex.SaveRecallType = 2;

			//LTE-DL User
			m_DlUserCount = CreateIntParam(
				"DemodLTE_DL_Count",
				"Downlink, Number of Users",
				0,
				50,
				0);

			// Each DL user may have 0 to 250 PDSCH allocations, matching the 250 entries of the
			// default lists built below. The user count above spans 0 to 50 for the 50-entry
			// per-user arrays.
			m_DlAllocCountArray = CreateIntParamArray(
				"DemodLTE_DL_U_Count_Array",
				"DL User, Num of PDSCH Alloc",
				50, 0,
				250,
				0);

			// Manual users and auto users have separate index selectors, and both start at User01.
			m_DlUserIndex = CreateEnumParam<UserChannelIndex>("DemodLTE_DL_Index", "Downlink, Index of User", UserChannelIndex.User01);
			m_DlAutoUserIndex = CreateEnumParam<UserChannelIndex>(
				"DemodLTE_DL_Auto_Index",
				"Downlink, Index of User",
				UserChannelIndex.User01);

			// The per-user allocation index selects one of that user's allocations and starts at
			// Alloc001 for each of the 50 users.
			m_DlAllocIndexArray = CreateEnumParamArray<AllocationIndex>(
				"DemodLTE_DL_U_Index_Array",
				"DL User, Index of PDSCH Alloc", 50, AllocationIndex.Alloc001);

			// These are the default lists for the DL list parameter arrays. new int[250] and new
			// double[250] hold 250 zeros, so every allocation starts with RB, slot and boost
			// values of 0.
			ListValue dlAllocMaxValues = new ListValue(new int[250]);
			ListValue dlAllocMaxPowersBoost = new ListValue(new double[250]);

			// Filled explicitly so all 250 entries are QPSK. A new enum array would otherwise hold
			// whichever member has the value zero.
			LteModFmt[] tmpModTypeVals = new LteModFmt[250];
			for (int i = 0; i < tmpModTypeVals.Length; i++)
				tmpModTypeVals[i] = LteModFmt.QPSK;
			ListValue dlAllocMaxModTypeValues = new ListValue(tmpModTypeVals);

			// tmpRbElement is a template only, with a range of 0 to 99 starting at 0. It is handed
			// to both the DL RB start and RB end arrays and reused for the UL PUSCH and PUCCH slot
			// RB arrays, so changing its range changes every one of them.
			IIntParameter tmpRbElement = CreateIntParam("tmpRbElement", "", 0, 99, 0);

			// Each DL list parameter array has 50 entries, one per user, with a template element
			// and a default list. The same dlAllocMaxValues instance is passed to the RB start, RB
			// end and both slot arrays.
			m_DlAllocRbStart = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_RbStart_Array",
				"DL User, Alloc RB Start",
				50,
				tmpRbElement,
				dlAllocMaxValues);

			m_DlAllocRbEnd = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_RbEnd_Array",
				"DL User, Alloc RB End",
				50,
				tmpRbElement,
				dlAllocMaxValues);

			// The slot template uses 0 to 19, the same range as the sync start slots. It serves
			// the DL slot start and end arrays here and the UL PUSCH and PUCCH slot start arrays
			// later.
			IIntParameter tmpSlotElement = CreateIntParam("tmpSlotElement", "", 0, 19, 0);

			m_DlAllocSlotStart = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_SlotStart_Array",
				"DL User, Alloc Slot Start",
				50,
				tmpSlotElement,
				dlAllocMaxValues);

			m_DlAllocSlotEnd = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_SlotEnd_Array",
				"DL User, Alloc Slot End",
				50,
				tmpSlotElement,
				dlAllocMaxValues);

			// The modulation template starts at QPSK. It is shared by the CW0 and CW1 arrays and
			// later by the UL PUSCH slot modulation array.
			IEnumParameter tmpModTypeElement = CreateEnumParam<LteModFmt>("tmpModTypeElement", "", LteModFmt.QPSK);

			m_DlAllocCW0ModType = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_ModType_Array",
				"DL User, Alloc CW0 Mod Type",
				50,
				tmpModTypeElement,
				dlAllocMaxModTypeValues);

			m_DlAllocCW1ModType = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_CW1_ModType_Array",
				"DL User, Alloc CW1 Mod Type",
				50,
				tmpModTypeElement,
				dlAllocMaxModTypeValues);

			// The power boost template gets m_FixedAccuracy3 before it is passed on. Seven list
			// arrays in this method use it: DL CW0, CW1 and EPRE, and the UL PUSCH slot boost,
			// PUSCH slot DMRS boost, PUCCH slot boost and PUCCH slot DMRS boost.
			IRelativeAmplitudeParameter tmpPowerBoostElement = CreateRelativeAmplitudeParam(
				"tmpPowerBoostElement",
				"",
				-100,
				100,
				0);
			tmpPowerBoostElement.Accuracy = m_FixedAccuracy3;

			m_DlAllocCW0PowerBoost = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_Boost_Array",
				"DL User, Alloc CW0 Pow",
				50,
				tmpPowerBoostElement,
				dlAllocMaxPowersBoost);

			m_DlAllocCW1PowerBoost = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_CW1_Boost_Array",
				"DL User, Alloc CW1 Pow",
				50,
				tmpPowerBoostElement,
				dlAllocMaxPowersBoost);

			// The EPRE list array also takes dlAllocMaxPowersBoost, so per-allocation EPRE starts
			// at 0 like the boosts.
			m_DlAllocPerAntennaEpre = CreateListParameterArray(
				"DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array",
				"DL User, Allocation EPRE",
				50,
				tmpPowerBoostElement,
				dlAllocMaxPowersBoost);

			// Per-user modulation, boost and EPRE values are each paired with a couple flag array
			// that starts true for all 50 users. How the coupling is applied is left to code
			// outside this method.
			m_DlUserCW0ModTypeArray = CreateEnumParamArray<LteModFmt>(
				"DemodLTE_DL_U_ModType_Array",
				"DL User, CW0 Mod Type",
				50,
				LteModFmt.QPSK);
			m_DlUserCW1ModTypeArray = CreateEnumParamArray<LteModFmt>(
				"DemodLTE_DL_U_CW1_ModType_Array",
				"DL User, CW1 Mod Type",
				50,
				LteModFmt.QPSK);
			m_DlUserCW0ModTypeCoupleArray = CreateBoolParamArray(
				"DemodLTE_DL_U_ModTypeCpl_Array",
				"DL User, CW0 Mod Type Couple",
				50,
				true);
			m_DlUserCW1ModTypeCoupleArray = CreateBoolParamArray(
				"DemodLTE_DL_U_CW1_ModTypeCpl_Array",
				"DL User, CW1 Mod Type Couple",
				50,
				true);
			m_DlUserCW0PowerBoostArray = CreateRelAmptdParamArray(
				"DemodLTE_DL_U_Boost_Array",
				"DL User, CW0 Pow Boost",
				50,
				-100,
				100,
				0);
			m_DlUserCW1PowerBoostArray = CreateRelAmptdParamArray(
				"DemodLTE_DL_U_CW1_Boost_Array",
				"DL User, CW1 Pow Boost",
				50,
				-100,
				100,
				0);
			m_DlUserPerAntennaEpreArray = CreateRelAmptdParamArray(
				"DemodLTE_DL_U_PerAntennaEPRE_Array",
				"DL User, Common EPRE",
				50,
				-100,
				100,
				0);
			m_DlUserCW0PowerBoostCoupleArray = CreateBoolParamArray(
				"DemodLTE_DL_U_BoostCpl_Array",
				"DL User, CW0 Pow Boost Couple",
				50,
				true);
			m_DlUserCW1PowerBoostCoupleArray = CreateBoolParamArray(
				"DemodLTE_DL_U_CW1_BoostCpl_Array",
				"DL User, CW1 Pow Boost Couple",
				50,
				true);
			m_DlUserPerAntennaEpreCoupleArray = CreateBoolParamArray(
				"DemodLTE_DL_U_PerAntennaEPRECpl_Array",
				"DL User, Couple for EPRE",
				50,
				true);
			// The auto-decode settings are grouped by modulation. The storage names _U1, _U2 and
			// _U3 carry QPSK, 16QAM and 64QAM, as the display texts show, and _U4 appears later
			// for 256QAM. Every boost and EPRE starts at 0 with m_FixedAccuracy3.
			m_QPSKCW0PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U1_Boost",
				"CW0 QPSK Power Boost",
				-100,
				100,
				0);
			m_QPSKCW0PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM16CW0PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U2_Boost",
				"CW0 16QAM Power Boost",
				-100,
				100,
				0);
			m_QAM16CW0PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM64CW0PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U3_Boost",
				"CW0 64QAM Power Boost",
				-100,
				100,
				0);
			m_QAM64CW0PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QPSKCW1PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U1_CW1_Boost",
				"CW1 QPSK Power Boost",
				-100,
				100,
				0);
			m_QPSKCW1PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM16CW1PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U2_CW1_Boost",
				"CW1 16QAM Power Boost",
				-100,
				100,
				0);
			m_QAM16CW1PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM64CW1PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U3_CW1_Boost",
				"CW1 64QAM Power Boost",
				-100,
				100,
				0);
			m_QAM64CW1PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QPSKPerAntennaEpre = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U1_PerAntennaEPRE",
				"PDSCH QPSK EPRE",
				-100,
				100,
				0);
			m_QPSKPerAntennaEpre.Accuracy = m_FixedAccuracy3;
			m_QAM16PerAntennaEpre = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U2_PerAntennaEPRE",
				"PDSCH 16QAM EPRE",
				-100,
				100,
				0);
			m_QAM16PerAntennaEpre.Accuracy = m_FixedAccuracy3;
			m_QAM64PerAntennaEpre = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U3_PerAntennaEPRE",
				"PDSCH 64QAM EPRE",
				-100,
				100,
				0);
			m_QAM64PerAntennaEpre.Accuracy = m_FixedAccuracy3;
			// The codeword enable flags start true for every manual user, every modulation and
			// every auto-decoded user.
			m_DlUserCW0EnabledArray = CreateBoolParamArray(
				"DemodLTE_DL_U_CW0_Enabled_Array",
				"DL User, PDSCH CW0 Enable",
				50,
				true);
			m_DlUserCW1EnabledArray = CreateBoolParamArray(
				"DemodLTE_DL_U_CW1_Enabled_Array",
				"DL User, PDSCH CW1 Enable",
				50,
				true);
			m_QPSKCW0Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U1_CW0_Enabled",
				"CW0 QPSK Enable",
				true);
			m_QAM16CW0Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U2_CW0_Enabled",
				"CW0 16QAM Enable",
				true);
			m_QAM64CW0Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U3_CW0_Enabled",
				"CW0 64QAM Enable",
				true);
			m_QPSKCW1Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U1_CW1_Enabled",
				"CW1 QPSK Enable",
				true);
			m_QAM16CW1Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U2_CW1_Enabled",
				"CW1 16QAM Enable",
				true);
			m_QAM64CW1Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U3_CW1_Enabled",
				"CW1 64QAM Enable",
				true);
			m_DlAutoDecodeCW0EnabledArray = CreateBoolParamArray(
				"DemodLTE_Auto_Decode_DL_U_CW0_Enabled_Array",
				"DL Auto Decode, CW0 Enable",
				50,
				true);
			m_DlAutoDecodeCW1EnabledArray = CreateBoolParamArray(
				"DemodLTE_Auto_Decode_DL_U_CW1_Enabled_Array",
				"DL Auto Decode, CW1 Enable",
				50,
				true);
			m_DlAutoDecodeCW0PowerBoostArray = CreateRelAmptdParamArray(
				"DemodLTE_Auto_Decode_DL_U_Boost_Array",
				"DL Auto Dec, CW0 Pow",
				50,
				-100,
				100,
				0);
			m_DlAutoDecodeCW1PowerBoostArray = CreateRelAmptdParamArray(
				"DemodLTE_Auto_Decode_DL_U_CW1_Boost_Array",
				"DL Auto Dec, CW1 Pow",
				50,
				-100,
				100,
				0);
			m_DlAutoDecodeEpreArray = CreateRelAmptdParamArray(
				"DemodLTE_Auto_Decode_DL_U_PerAntennaEPRE_Array",
				"DL Auto Dec, EPRE",
				50,
				-100,
				100,
				0);

			// Auto-user precoding starts Off, without CDD, with 1 to 4 layers, 1 to 2 codewords
			// and a codebook index of 0 to 15. The per-user arrays below repeat the same ranges
			// and starts for each of 50 users.
			m_DlAutoPrecoding = CreateEnumParam<LteUserPrecodingType>("DemodLTE_Auto_DL_U1_Precoding",
							"DL Auto, PDSCH Precoding",
							LteUserPrecodingType.Off);

			m_DlAutoNumLayers = CreateIntParam(
					"DemodLTE_Auto_DL_U1_NumLayers",
					"DL Auto, Number of Layers",
					1,
					4,
					1);
			m_DlAutoNumLayers.FormatString = "{0:D}";

			m_DlAutoNumCodeWords = CreateIntParam(
					"DemodLTE_Auto_DL_U1_NumCodewords",
					"DL Auto, Number of Codewords",
					1,
					2,
					1);
			m_DlAutoNumCodeWords.FormatString = "{0:D}";

			m_DlAutoCyclicDelayDiversity = CreateEnumParam<LteCyclicDelayDiversity>("DemodLTE_Auto_DL_U1_CDD",
						"DL Auto, PDSCH Precoding CDD",
						LteCyclicDelayDiversity.WithoutCDD);

			m_DlAutoCodeBookIndex = CreateIntParam("DemodLTE_Auto_DL_U1_CodebookIdx",
					"DL Auto, PDSCH Codebook Index",
					0,
					15,
					0);
			m_DlAutoCodeBookIndex.FormatString = "{0:D}";

			m_DlUserPrecodingTypeArray = CreateEnumParamArray<LteUserPrecodingType>(
								"DemodLTE_DL_U_Precoding_Array",
								"DL User, PDSCH Precoding",
								50,
								LteUserPrecodingType.Off);

			m_DlUserNumLayersArray = CreateIntParamArray(
							"DemodLTE_DL_U_NumLayers_Array",
							"DL User, Number of Layers",
							50,
							1,
							4,
							1);

			m_DlUserNumCodeWordsArray = CreateIntParamArray(
							"DemodLTE_DL_U_NumCodewords_Array",
							"DL User, Number of Codewords",
							50,
							1,
							2,
							1);
			m_DlUserCDDArray = CreateEnumParamArray<LteCyclicDelayDiversity>(
						"DemodLTE_DL_U_CDD_Array",
						"DL User, PDSCH Precoding CDD",
						50,
						LteCyclicDelayDiversity.WithoutCDD);
			m_DlUserCodeBookIndexArray = CreateIntParamArray(
							"DemodLTE_DL_U_CodebookIdx_Array",
							"DL User, PDSCH Codebook Index",
							50,
							0,
							15,
							0);
			//for MIMO
			m_QPSKRNTI = CreateIntParam(
				"DemodLTE_Auto_DL_U1_RNTI",
				"QPSK RNTI",
				0,
				65535,
				1);
			// RNTI values span 0 to 65535, the full 16-bit range, and start at 1. This is the same
			// for every modulation, for the per-user DL and UL arrays, and for the UL auto user.
			m_QAM16RNTI = CreateIntParam(
				"DemodLTE_Auto_DL_U2_RNTI",
				"QAM16 RNTI",
				0,
				65535,
				1);
			m_QAM64RNTI = CreateIntParam(
				"DemodLTE_Auto_DL_U3_RNTI",
				"QAM64 RNTI",
				0,
				65535,
				1);
			// The UE-RS settings per modulation start with a boost of 0, excluded, inactive, port
			// Five and NScId 0. NScId is limited to 0 or 1.
			m_QPSKUERSPowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U1_UERSBoost",
				"QPSK UE-RS Power Boost",
				-100,
				100,
				0);
			m_QPSKUERSPowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM16UERSPowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U2_UERSBoost",
				"QAM16 UE-RS Power Boost",
				-100,
				100,
				0);
			m_QAM16UERSPowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM64UERSPowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U3_UERSBoost",
				"QAM64 UE-RS Power Boost",
				-100,
				100,
				0);
			m_QAM64UERSPowerBoost.Accuracy = m_FixedAccuracy3;
			m_QPSKUERSInclude = CreateEnumParam<LteInclude>(
				"DemodLTE_Auto_DL_U1_UERSInclude",
				"QPSK UE-RS Include",
				LteInclude.Exclude);
			m_QAM16UERSInclude = CreateEnumParam<LteInclude>(
				"DemodLTE_Auto_DL_U2_UERSInclude",
				"QAM16 UE-RS Include",
				LteInclude.Exclude);
			m_QAM64UERSInclude = CreateEnumParam<LteInclude>(
				"DemodLTE_Auto_DL_U3_UERSInclude",
				"QAM64 UE-RS Include",
				LteInclude.Exclude);
			m_QPSKUERSActive = CreateBooleanParam(
				"DemodLTE_Auto_DL_U1_UERSActive",
				"QPSK UE-RS Active",
				false);
			m_QAM16UERSActive = CreateBooleanParam(
				"DemodLTE_Auto_DL_U2_UERSActive",
				"QAM16 UE-RS Active",
				false);
			m_QAM64UERSActive = CreateBooleanParam(
				"DemodLTE_Auto_DL_U3_UERSActive",
				"QAM64 UE-RS Active",
				false);
			m_QPSKUERSTxPortNumber = CreateEnumParam<LteUersAntennaPort>(
				"DemodLTE_Auto_DL_U1_UERSTxPortNo",
				"QPSK UE-RS Tx Port Number",
				LteUersAntennaPort.Five);
			m_QAM16UERSTxPortNumber = CreateEnumParam<LteUersAntennaPort>(
				"DemodLTE_Auto_DL_U2_UERSTxPortNo",
				"QAM16 UE-RS Tx Port Number",
				LteUersAntennaPort.Five);
			m_QAM64UERSTxPortNumber = CreateEnumParam<LteUersAntennaPort>(
				"DemodLTE_Auto_DL_U3_UERSTxPortNo",
				"QAM64 UE-RS Tx Port Number",
				LteUersAntennaPort.Five);
			m_QPSKUERSNScId = CreateIntParam(
				"DemodLTE_Auto_DL_U1_UERSNScId",
				"QPSK UE-RS NScId",
				0,
				1,
				0);
			m_QAM16UERSNScId = CreateIntParam(
				"DemodLTE_Auto_DL_U2_UERSNScId",
				"QAM16 UE-RS NScId",
				0,
				1,
				0);
			m_QAM64UERSNScId = CreateIntParam(
				"DemodLTE_Auto_DL_U3_UERSNScId",
				"QAM64 UE-RS NScId",
				0,
				1,
				0);
			// The 256QAM group mirrors the QPSK, 16QAM and 64QAM groups one for one, with storage
			// names carrying _U4.
			m_QAM256CW0PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U4_Boost",
				"CW0 256QAM Power Boost",
				-100,
				100,
				0);
			m_QAM256CW0PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM256CW1PowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U4_CW1_Boost",
				"CW1 256QAM Power Boost",
				-100,
				100,
				0);
			m_QAM256CW1PowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM256PerAntennaEpre = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U4_PerAntennaEPRE",
				"PDSCH 256QAM EPRE",
				-100,
				100,
				0);
			m_QAM256PerAntennaEpre.Accuracy = m_FixedAccuracy3;
			m_QAM256CW0Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U4_CW0_Enabled",
				"CW0 256QAM Enable",
				true);
			m_QAM256CW1Enabled = CreateBooleanParam(
				"DemodLTE_Auto_DL_U4_CW1_Enabled",
				"CW1 256QAM Enable",
				true);
			m_QAM256RNTI = CreateIntParam(
				"DemodLTE_Auto_DL_U4_RNTI",
				"QAM256 RNTI",
				0,
				65535,
				1);
			m_QAM256UERSPowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_DL_U4_UERSBoost",
				"QAM256 UE-RS Power Boost",
				-100,
				100,
				0);
			m_QAM256UERSPowerBoost.Accuracy = m_FixedAccuracy3;
			m_QAM256UERSInclude = CreateEnumParam<LteInclude>(
				"DemodLTE_Auto_DL_U4_UERSInclude",
				"QAM256 UE-RS Include",
				LteInclude.Exclude);
			m_QAM256UERSActive = CreateBooleanParam(
				"DemodLTE_Auto_DL_U4_UERSActive",
				"QAM256 UE-RS Active",
				false);
			m_QAM256UERSTxPortNumber = CreateEnumParam<LteUersAntennaPort>(
				"DemodLTE_Auto_DL_U4_UERSTxPortNo",
				"QAM256 UE-RS Tx Port Number",
				LteUersAntennaPort.Five);
			m_QAM256UERSNScId = CreateIntParam(
				"DemodLTE_Auto_DL_U4_UERSNScId",
				"QAM64 UE-RS NScId",
				0,
				1,
				0);

			// The per-user UE-RS arrays repeat the per-modulation starts for all 50 users: RNTI 1,
			// excluded, inactive, boost 0, port Five and NScId 0.
			m_DlUserRNTIArray = CreateIntParamArray(
				"DemodLTE_DL_U_RNTI_Array",
				"DL User, RNTI",
				50,
				0,
				65535,
				1);
			m_DlUserUERSIncludeArray = CreateEnumParamArray<LteInclude>(
				"DemodLTE_DL_U_UERSInclude_Array",
				"DL User, UE-RS Include",
				50,
				LteInclude.Exclude);
			m_DlUserUERSActiveArray = CreateBoolParamArray(
				"DemodLTE_DL_U_UERSActive_Array",
				"DL User, UE-RS Active",
				50,
				false);
			m_DlUserUERSPowerBoostArray = CreateRelAmptdParamArray(
				"DemodLTE_DL_U_UERSBoost_Array",
				"DL User, UE-RS Power Boost",
				50,
				-100,
				100,
				0);
			m_DlUserUERSTxPortArray = CreateEnumParamArray<LteUersAntennaPort>(
				 "DemodLTE_DL_U_UERSTxPortNo_Array",
				 "DL User, UE-RS TxPortNo",
				 50,
				 LteUersAntennaPort.Five);
			m_DlUserUERSNScIdArray = CreateIntParamArray(
				 "DemodLTE_DL_U_UERSNScId_Array",
				 "DL User, UE-RS NScId",
				 50,
				 0,
				 1,
				 0);
			// Compensating the channel response for UE-RS weights starts on.
			m_UersWeightsCompensateChannelResponse = CreateBooleanParam(
				"DemodLTEUERSCompChannelResp",
				"Compensate Channel Response for UERS",
				true);

			// Antenna element spacing spans 0 to 100, starts at 0.5 and shows three decimals. The
			// element count per group on the next parameter spans 2 to 8 and starts at 2.
			m_AntennaElementSpacing = CreateDoubleParam<DoubleParameter>(
				"DemodLTEAntennaElementSpacing",
				"Ant Element Spacing",
				0.0,
				100.0,
				0.5);
			m_AntennaElementSpacing.Accuracy = m_FixedAccuracy3;

			m_AntennaElementSpacing.FormatString = "{0:F3}";
			m_NumElementsPerAntennaGroup = CreateIntParam("DemodLTENumElementsPerAntennaGroup",
						"Number of Ant Elements",
						2,
						8,
						2);

			// The whole Rel12 group exists only when _settings.IsPucchExtFormatEnabled is true:
			// CSI-RS, cross-carrier scheduling, serving and scheduling cell, PDSCH start symbol,
			// and the PUSCH DCI cyclic shift and OCC settings. The same flag later switches the
			// PUCCH format enum type and adds the N3 parameters.
			if (_settings.IsPucchExtFormatEnabled)
			{
				// Rel12 Params
				m_CsiRsInclude = CreateEnumParam<LteInclude>(
						"CsiRsInclude",
						"CSI-RS Include",
						LteInclude.Exclude);

				m_CsiRsActive = CreateBooleanParam(
					"DemodLTECSIRSActive",
					"CSI-RS Active",
					false);

				m_CsiRsPortNumber = CreateEnumParam<LteCsiRsAntennaPortNumber>(
					"DemodLTECSIRSNumPorts",
					"CSI-RS Num Antenna Ports",
					LteCsiRsAntennaPortNumber.One);

				// The CSI-RS non-zero config index spans 0 to 31 and the subframe config index 0
				// to 154, both starting at 0.
				m_CsiRsConfigIndex = CreateIntParam(
					"DemodLTECSIRSNonZeroConfigIndex",
					"CSI-RS Non-Zero Config Index",
					0,
					31,
					0);

				m_CsiRsSubframeConfigIndex = CreateIntParam(
					"DemodLTECSIRSNonZeroSubframeConfigIndex",
					"CSI-RS Subframe Config Index",
					0,
					154,
					0);

				// The CSI-RS boost has the usual -100 to 100 range, but no accuracy is assigned to
				// it here, unlike the other boosts in this method.
				m_CsiRsScaleFactor = CreateRelativeAmplitudeParam(
					"DemodLTECsiRscaleFactor",
					"CSI-RS Power Boost",
					-100,
					100,
					0);

				m_CrossCarrierSchedulingEnabled = CreateBooleanParam(
					"DemodLTECrossCarrierSchedulingEnabled",
					"Cross Carrier Scheduling Enabled",
					false);

				m_CIFPresent = CreateBooleanParam(
					"DemodLTECarrierIndicatorFieldPresent",
					"Cross Carrier Scheduling Enabled",
					false);

				m_IsCarrierAllocated = CreateBooleanParam(
					"DemodLTECarrierAllocated",
					"Carrier Allocated",
					true);

				// Serving cell index and scheduling cell ID both span 0 to 7 and start at 0.
				m_ServingCellId = CreateIntParam(
					"DemodLTEServingCellIdx",
					"Serving Cell Index",
					0,
					7,
					0);

				m_SchedulingCellId = CreateIntParam(
					"DemodLTESchedulingCellID",
					"Scheduling Cell ID",
					0,
					7,
					0);

				m_PdschStartSymbol = CreateIntParam(
					"DemodLTEPdschStartOfdmSym",
					"PDSCH Start OFDM Symbol",
					1,
					4,
					1);

				//PUSCH User
				m_UlAutoPuschCSFromDci = CreateBooleanParam(
						"DemodLTE_Auto_UL_U1_PUSCH_UseCSFromDCI",
						"UL Auto, PUSCH Use CS From Dci",
						false);

				// The DCI cyclic shift field spans 0 to 7, the layer index 0 to 3, and OCC starts
				// at +1+1. The per-user arrays below mirror these for 50 users.
				m_UlAutoPuschCSField = CreateIntParam(
						"DemodLTE_Auto_UL_U1_PUSCH_CSFieldFromDCI",
						"UL Auto, PUSCH CS Field",
						0,
						7,
						0);

				m_UlAutoPuschLayerIndex = CreateIntParam(
						"DemodLTE_Auto_UL_U1_PUSCH_PuschLayerIdx",
						"UL Auto, PUSCH Layer Index",
						0,
						3,
						0);

				m_UlAutoPuschOcc = CreateEnumParam<LteOcc>(
						"DemodLTE_Auto_UL_U1_PUSCH_OCC",
						"UL Auto, PUSCH OCC",
						LteOcc.OCCPlus1Plus1);

				m_UlUserPuschCSFromDciArray = CreateBoolParamArray(
						"DemodLTE_UL_U_PUSCH_UseCSFromDCI_Array",
						"UL User, PUSCH Use CS From Dci",
						50,
						false);

				m_UlUserPuschCSFieldArray = CreateIntParamArray(
						"DemodLTE_UL_U_PUSCH_CSFieldFromDCI_Array",
						"UL User, PUSCH CS Field",
						50,
						0,
						7,
						0);

				m_UlUserPuschLayerIndexArray = CreateIntParamArray(
						"DemodLTE_UL_U_PUSCH_PuschLayerIdx_Array",
						"UL User, PUSCH Layer Index",
						50,
						0,
						3,
						0);

				m_UlUserPuschOccArray = CreateEnumParamArray<LteOcc>(
						"DemodLTE_UL_U_PUSCH_OCC_Array",
						"UL User, PUSCH OCC",
						50,
						LteOcc.OCCPlus1Plus1);
			}

			// RA-RNTI bounds span 0 to 60 and TPC-RNTI bounds 0 to 65523, with every bound
			// starting at 0.
			if (_settings.IncludeDecodeRnti)
			{
				m_DLDCIFormatDetectInclude = CreateEnumParam<LteDciDetectInclude>(
						"DemodLTEDciDetectInclude",
						"DemodLTEDciDetectInclude",
						LteDciDetectInclude.Fmt1And1B);
				m_DLDecRaRntiRangeMinVal = CreateIntParam(
						"DemodLTERaRntiRangeMinVal",
						"DemodLTERaRntiRangeMinVal",
						0,
						60,
						0);
				m_DLDecRaRntiRangeMaxVal = CreateIntParam(
						"DemodLTERaRntiRangeMaxVal",
						"DemodLTERaRntiRangeMaxVal",
						0,
						60,
						0);
				m_DLDecTpcRntiRangeMinVal = CreateIntParam(
						"DemodLTETpcRntiRangeMinVal",
						"DemodLTETpcRntiRangeMinVal",
						0,
						65523,
						0);
				m_DLDecTpcRntiRangeMaxVal = CreateIntParam(
						"DemodLTETpcRntiRangeMaxVal",
						"DemodLTETpcRntiRangeMaxVal",
						0,
						65523,
						0);
			}

			// Creates the DCI format include parameter with the same name, display text and
			// default as the IncludeDecodeRnti branch, so it exists when either flag is true. With
			// both flags true, the field keeps the parameter created here.
			if (_settings.IncludeDecodeDciFormat)
			{
				m_DLDCIFormatDetectInclude = CreateEnumParam<LteDciDetectInclude>(
						"DemodLTEDciDetectInclude",
						"DemodLTEDciDetectInclude",
						LteDciDetectInclude.Fmt1And1B);
			}

			// The PUSCH decode type exists only with _settings.IncludePuschDecodeType and starts
			// at None.
			if (_settings.IncludePuschDecodeType)
			{
				m_ULPUSCHDecodeType = CreateEnumParam<LtePUSCHDecodeType>("DemodLTEPUSCHBitVectorSelect",
						"DemodLTEPUSCHBitVectorSelect",
						LtePUSCHDecodeType.None);
			}

			// For the auto user, PUSCH and its DMRS start included, while PUCCH, its DMRS, PRACH
			// and SRS start excluded. This matches the active flags below, where only PUSCH starts
			// active.
			m_PUSCHAutoInclude = CreateEnumParam<LteInclude>("PuschAutoInclude",
					"UL Auto, PUSCH Include",
					LteInclude.Include);
			m_PUSCHAutoDmrsInclude = CreateEnumParam<LteInclude>("PuschDmrsAutoInclude",
					"UL Auto, PUSCH DMRS Include",
					LteInclude.Include);
			m_PUCCHAutoInclude = CreateEnumParam<LteInclude>("PucchAutoInclude",
					"UL Auto, PUCCH Include",
					LteInclude.Exclude);
			m_PUCCHAutoDmrsInclude = CreateEnumParam<LteInclude>("PucchDmrsAutoInclude",
					"UL Auto, PUCCH DMRS Include",
					LteInclude.Exclude);
			m_PRACHAutoInclude = CreateEnumParam<LteInclude>("PrachAutoInclude",
					"UL Auto, PRACH Include",
					LteInclude.Exclude);
			m_SRSAutoInclude = CreateEnumParam<LteInclude>("SrsAutoInclude",
					"UL Auto, SRS Include",
					LteInclude.Exclude);

			// Manual users start with every uplink channel and DMRS excluded.
			m_PUSCHUserIncludeArray = CreateEnumParamArray<LteInclude>("DemodLTE_UL_U_PUSCH_Include_Array",
					"UL User, PUSCH Include",
					50,
					LteInclude.Exclude);
			m_PUSCHUserDmrsIncludeArray = CreateEnumParamArray<LteInclude>("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array",
					"UL User, PUSCH DMRS Include",
					50,
					LteInclude.Exclude);
			m_PUCCHUserIncludeArray = CreateEnumParamArray<LteInclude>("DemodLTE_UL_U_PUCCH_Include_Array",
					"UL User, PUCCH Include",
					50,
					LteInclude.Exclude);
			m_PUCCHUserDmrsIncludeArray = CreateEnumParamArray<LteInclude>("DemodLTE_UL_U_PUCCH_IncludeDmrs_Array",
					"UL User, PUCCH DMRS Include",
					50,
					LteInclude.Exclude);
			m_PRACHUserIncludeArray = CreateEnumParamArray<LteInclude>("DemodLTE_UL_U_PRACH_Include_Array",
					"UL User, PRACH Include",
					50,
					LteInclude.Exclude);
			m_SRSUserIncludeArray = CreateEnumParamArray<LteInclude>("DemodLTE_UL_U_SRS_Include_Array",
					"UL User, SRS Include",
					50,
					LteInclude.Exclude);

			// The UL cell ID spans 0 to 503 like the downlink one, and the system frame number
			// spans 0 to 1023.
			m_UlAutoCellId = CreateIntParam(
					"DemodLTE_Auto_UL_U1_CellID",
					"UL Auto, Cell ID",
					0,
					503,
					0);

			m_UlAutoRNTI = CreateIntParam(
					"DemodLTE_Auto_UL_U1_RNTI",
					"UL Auto, RNTI",
					0,
					65535,
					1);
			m_UlAutoSysFrameNo = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SysFrameNo",
					"UL Auto, System Frame Num",
					0,
					1023,
					0
					);

			// Group hopping and sequence hopping start off for the auto user and for every manual
			// user.
			m_UlAutoGroupHopping = CreateBooleanParam("DemodLTE_Auto_UL_U1_GroupHop", "UL Auto, Group Hopping", false);

			m_UlAutoSeqHopping = CreateBooleanParam("DemodLTE_Auto_UL_U1_SeqHop", "UL Auto, Seq Hopping", false);

			m_UlAutoDetectPowerLevels = CreateBooleanParam(
					"DemodLTEAutoDetectULPowerLevels",
					"UL Auto, Detect Pow Level",
					false);

			m_UlUserCellIdArray = CreateIntParamArray(
					"DemodLTE_UL_U_CellID_Array",
					"UL User, Cell ID",
					50,
					0,
					503,
					0);

			m_UlUserRNTIArray = CreateIntParamArray(
					"DemodLTE_UL_U_RNTI_Array",
					"UL User, RNTI",
					50,
					0,
					65535,
					1);

			m_UlUserSysFrameNoArray = CreateIntParamArray(
					"DemodLTE_UL_U_SysFrameNo_Array",
					"UL User, System Frame Num",
					50,
					0,
					1023,
					0);
			m_UlUserGroupHoppingArray = CreateBoolParamArray(
					"DemodLTE_UL_U_GroupHop_Array",
					"UL User, Group Hopping",
					50,
					false);
			m_UlUserSeqHoppingArray = CreateBoolParamArray(
					"DemodLTE_UL_U_SeqHop_Array",
					"UL User, Seq Hopping",
					50,
					false);

			// The UL user count spans 0 to 50. PUSCH and PUCCH slot counts span 0 to 20 per user,
			// matching the 20-entry default lists built below.
			m_UlUserCount = CreateIntParam(
					"DemodLTE_UL_Count",
					"Uplink Number of Users",
					0,
					50,
					0);

			m_UlPuschSlotCountArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_Count_Array",
					"UL User, Num of PUSCH Slots",
					50, 0,
					20,
					0);

			m_UlPucchSlotCountArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_Count_Array",
					"UL User, Num of PUCCH Slots",
					50, 0,
					20,
					0);

			// The user index and the per-user PUSCH and PUCCH slot indexes start at the first
			// entry.
			m_UlUserIndex = CreateEnumParam<UserChannelIndex>(
					"DemodLTE_UL_Index",
					"Uplink Index of Users",
					UserChannelIndex.User01);

			m_UlPuschSlotIndexArray = CreateEnumParamArray<SlotIndex>(
					"DemodLTE_UL_U_PUSCH_Index_Array",
					"UL User, Index of PUSCH Slots",
					50, SlotIndex.Alloc01);

			m_UlPucchSlotIndexArray = CreateEnumParamArray<SlotIndex>(
					"DemodLTE_UL_U_PUCCH_Index_Array",
					"UL User, Index of PUCCH Slots",
					50, SlotIndex.Alloc01);

			// The PUSCH auto user starts active, with auto-calculated parameters and auto sync on.
			m_UlAutoPuschActive = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUSCH_Active",
					"UL Auto, PUSCH Active",
					true);
			m_UlAutoPuschUseChParams = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUSCH_UseChParams",
					"PUSCH Auto Calc Params",
					true);
			// nDMRS values span 0 to 10. Delta SS spans 0 to 29, the same as the DMRS group. The
			// hopping offset spans 0 to 100, and Nsb spans 1 to 4, starting at 1.
			m_UlAutoPuschNDmrs1 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_nDMRS1",
					"UL Auto, PUSCH nDMRS1",
					0,
					10,
					0);
			m_UlAutoPuschNDmrs2 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_nDMRS2",
					"UL Auto, PUSCH nDMRS2",
					0,
					10,
					0);
			m_UlAutoPuschDeltaSS = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_Delta_ss",
					"UL Auto, PUSCH Delta SS",
					0,
					29,
					0);
			m_UlAutoPuschFreqHopping = CreateEnumParam<LtePUSCHFreqHopping>(
					"DemodLTE_Auto_UL_U1_PUSCH_FreqHopping",
					"UL Auto, PUSCH Freq Hopping",
					LtePUSCHFreqHopping.PUSCHFreqHoppingOff);
			m_UlAutoPuschFreqHopOffset = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset",
					"UL Auto, PUSCH Freq Hop Offset",
					0,
					100,
					0);
			m_UlAutoPuschFreqHopNsb = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb",
					"UL Auto, PUSCH Freq Hop Nsb",
					1,
					4,
					1);
			m_UlAutoPuschSyncSlot = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_SyncSlot",
					"UL Auto, PUSCH Sync Slot",
					0,
					19,
					0);
			m_UlAutoPuschAutoSync = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUSCH_AutoSync",
					"UL Auto, PUSCH Auto Sync",
					true);

			// RB start and end both span 0 to 99 and start at 0, the same range as tmpRbElement.
			m_UlAutoPuschRBStart = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_RbStart",
					"UL Auto, PUSCH RB Start",
					0,
					99,
					0);
			m_UlAutoPuschRBEnd = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_RbEnd",
					"UL Auto, PUSCH RB End",
					0,
					99,
					0);

			m_UlAutoPuschPowerBoost = CreateRelativeAmplitudeParam(
					"DemodLTE_Auto_UL_U1_PUSCH_Boost",
					"UL Auto, PUSCH Power Boost",
					-100,
					100,
					0);
			m_UlAutoPuschPowerBoost.Accuracy = m_FixedAccuracy3;
			m_UlAutoPuschDmrsGroup = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup",
					"UL Auto, PUSCH DMRS Group",
					0,
					29,
					0);
			// The DMRS sequence is 0 or 1 and the DMRS cyclic shift spans 0 to 11. The slot
			// templates below reuse both ranges.
			m_UlAutoPuschDmrsSeq = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq",
					"UL Auto, PUSCH DMRS Seq",
					0,
					1,
					0);
			m_UlAutoPuschDmrsCyclicShift = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha",
					"UL Auto, PUSCH DMRS CS",
					0,
					11,
					0);

			m_UlAutoPuschDmrsPowerBoost = CreateRelativeAmplitudeParam(
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsPower",
					"PUSCH DMRS Power Boost",
					-100,
					100,
					0);
			m_UlAutoPuschDmrsPowerBoost.Accuracy = m_FixedAccuracy3;

			m_UlAutoPuschModulationType = CreateEnumParam<LteModFmt>(
					"DemodLTE_Auto_UL_U1_PUSCH_ModType",
					"UL Auto, PUSCH Modulation Format",
					LteModFmt.QPSK);

			// Per-user PUSCH starts inactive, even though the auto user starts active. Each
			// per-user value array for RB start and end, modulation, boost, DMRS and mirroring has
			// a couple flag array that starts true.
			m_UlUserPuschActiveArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_Active_Array",
					"UL User, PUSCH Active",
					50,
					false);
			m_UlUserPuschUseChParamsArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_UseChParams_Array",
					"PUSCH Auto Calc Params",
					50,
					true);
			m_UlUserPuschNDmrs1Array = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_nDMRS1_Array",
					"UL User, PUSCH nDMRS1",
					50,
					0,
					10,
					0);
			m_UlUserPuschNDmrs2Array = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_nDMRS2_Array",
					"UL User, PUSCH nDMRS2",
					50,
					0,
					10,
					0);
			m_UlUserPuschDeltaSSArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_Delta_ss_Array",
					"UL User, PUSCH Delta SS",
					50,
					0,
					29,
					0);
			m_UlUserPuschFreqHoppingArray = CreateEnumParamArray<LtePUSCHFreqHopping>(
					"DemodLTE_UL_U_PUSCH_FreqHopping_Array",
					"UL User, PUSCH Freq Hopping",
					50,
					LtePUSCHFreqHopping.PUSCHFreqHoppingOff);
			m_UlUserPuschFreqHopOffsetArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_FreqHopOffset_Array",
					"UL User, PUSCH Freq Hop Offset",
					50,
					0,
					100,
					0);
			m_UlUserPuschFreqHopNsbArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_FreqHopNsb_Array",
					"UL User, PUSCH Freq Hop Nsb",
					50,
					1,
					4,
					1);
			m_UlUserPuschSyncSlotArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_SyncSlot_Array",
					"UL User, PUSCH Sync Slot",
					50,
					0,
					19,
					0);
			m_UlUserPuschAutoSyncArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_AutoSync_Array",
					"UL User, PUSCH Auto Sync",
					50,
					true);
			m_UlUserPuschRBStartArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_RbStart_Array",
					"UL User, PUSCH RB Start",
					50,
					0,
					99,
					0);
			m_UlUserPuschRBStartCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_RbStartCpl_Array",
					"UL User, PUSCH RB Start Cpl",
					50,
					true);
			m_UlUserPuschRBEndArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_RbEnd_Array",
					"UL User, PUSCH RB End",
					50,
					0,
					99,
					0);
			m_UlUserPuschRBEndCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_RbEndCpl_Array",
					"UL User, PUSCH RB End Cpl",
					50,
					true);

			m_UlUserPuschModTypeArray = CreateEnumParamArray<LteModFmt>(
					"DemodLTE_UL_U_PUSCH_ModType_Array",
					"UL User, PUSCH Mod Type",
					50,
					LteModFmt.QPSK);
			m_UlUserPuschModTypeCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_ModTypeCpl_Array",
					"UL User, PUSCH Mod Type Cpl",
					50,
					true);
			m_UlUserPuschPowerBoostArray = CreateRelAmptdParamArray(
					"DemodLTE_UL_U_PUSCH_Boost_Array",
					"UL User, PUSCH Pow Boost",
					50,
					-100,
					100,
					0);
			m_UlUserPuschPowerBoostCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_BoostCpl_Array",
					"UL User, PUSCH Pow Boost Cpl",
					50,
					true);
			m_UlUserPuschDmrsGroupArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsGroup_Array",
					"UL User, PUSCH DMRS Group",
					50,
					0,
					29,
					0);
			m_UlUserPuschDmrsGroupCoupleArray = CreateBoolParamArray(
				   "DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array",
				   "PUSCH DMRS Group Cpl",
				   50,
				   true);
			m_UlUserPuschDmrsSeqArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsSeq_Array",
					"UL User, PUSCH DMRS Seq",
					50,
					0,
					1,
					0);
			m_UlUserPuschDmrsSeqCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array",
					"PUSCH DMRS Seq Couple",
					50,
					true);
			m_UlUserPuschDmrsCyclicShiftArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsAlpha_Array",
					"PUSCH DMRS Cyclic Shift",
					50,
					0,
					11,
					0);
			m_UlUserPuschDmrsCyclicShiftCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array",
					"PUSCH DMRS CS Couple",
					50,
					true);
			m_UlUserPuschDmrsPowerBoostArray = CreateRelAmptdParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsPower_Array",
					"PUSCH DMRS Pow Boost",
					50,
					-100,
					100,
					0);
			m_UlUserPuschDmrsPowerBoostCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array",
					"PUSCH DMRS Pow Boost Couple",
					50,
					true);

			// Mirroring starts Even, per user and in the slot default list.
			m_UlUserPuschMirroringArray = CreateEnumParamArray<LteCurrentTxNbType>(
					"DemodLTE_UL_U_PUSCH_Mirroring_Array",
					"UL User, PUSCH Mirroring",
					50,
					LteCurrentTxNbType.Even);
			m_UlUserPuschMirroringCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUSCH_MirroringCpl_Array",
					"UL User, PUSCH Mirroring Cpl",
					50,
					true
					);

			// The UL default lists hold 20 entries, against 250 for DL allocations. ulMaxSlots and
			// ulMaxSlotPowerBoost start as zeros.
			ListValue ulMaxSlots = new ListValue(new int[20]);
			ListValue ulMaxSlotPowerBoost = new ListValue(new double[20]);
			LteModFmt[] ulModVals = new LteModFmt[20];
			LteCurrentTxNbType[] ulNbVals = new LteCurrentTxNbType[20];
			LteFormatType[] ulFormatVals = new LteFormatType[20];
			LteAFormatType[] ulAFormatVals = new LteAFormatType[20];
			LteOsIndexType[] ulOsVals = new LteOsIndexType[20];

			// The bound is taken from ulModVals but also indexes four other arrays, so all five
			// must keep one length (20). Each is filled explicitly rather than left at its zero
			// member.
			for (int i = 0; i < ulModVals.Length; i++)
			{
				ulModVals[i] = LteModFmt.QPSK;
				ulNbVals[i] = LteCurrentTxNbType.Even;
				ulFormatVals[i] = LteFormatType.Type1;
				ulAFormatVals[i] = LteAFormatType.Type1;
				ulOsVals[i] = LteOsIndexType.Index0;
			}

			// Wrapping happens after the loop, so the lists see the filled values whether or not
			// ListValue copies its array.
			ListValue ulModListValues = new ListValue(ulModVals);
			ListValue ulMirroringListValues = new ListValue(ulNbVals);
			ListValue ulFormatListValues = new ListValue(ulFormatVals);
			ListValue ulAFormatListValues = new ListValue(ulAFormatVals);
			ListValue ulOsListValues = new ListValue(ulOsVals);

			// The UL templates mirror the scalar ranges: DMRS group 0 to 29, DMRS sequence 0 to 1,
			// cyclic shift 0 to 11.
			IIntParameter tmpDmrsGroupElement = CreateIntParam(
					"tmpDmrsGroupElement",
					"",
					0,
					29,
					0);

			IIntParameter tmpDmrsSeqElement = CreateIntParam(
					"tmpDmrsSeqElement",
					"",
					0,
					1,
					0);

			IIntParameter tmpCyclicShiftElement = CreateIntParam(
					"tmpCyclicShiftElement",
					"",
					0,
					11,
					0);

			IEnumParameter tmpMirroringParam = CreateEnumParam<LteCurrentTxNbType>(
					"tmpMirroringParam",
					"",
					LteCurrentTxNbType.Even);

			// Two PUCCH format templates are built, one for each enum type. Only the one matching
			// IsPucchExtFormatEnabled is passed to a list array below.
			IEnumParameter tmpPucchFormatElement = CreateEnumParam<LteFormatType>(
					"tmpPucchFormatElement",
					"",
					LteFormatType.Type1);

			IEnumParameter tmpLteAPucchFormatElement = CreateEnumParam<LteAFormatType>(
					"tmpLteAPucchFormatElement",
					"",
					LteAFormatType.Type1);

			IEnumParameter tmpOsElementParam = CreateEnumParam<LteOsIndexType>(
					"tmpOsElementParam",
					"",
					LteOsIndexType.Index0);

			// Each UL slot list array has 50 entries, one per user, and starts from a 20-entry
			// default list. The RB arrays reuse tmpRbElement and the slot start reuses
			// tmpSlotElement from the DL section, so those templates must be created first.
			m_UlPuschSlotRbStart = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_RbStart_Array",
					"UL User, PUSCH Slot RB Start",
					50,
					tmpRbElement, ulMaxSlots);
			m_UlPuschSlotRbEnd = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array",
					"UL User, PUSCH Slot RB End",
					50,
					tmpRbElement, ulMaxSlots);
			m_UlPuschSlotSlotStart = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array",
					"PUSCH Slot, Slot Start",
					50,
					tmpSlotElement, ulMaxSlots);
			m_UlPuschSlotModType = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_ModType_Array",
					"UL User, PUSCH Slot Mod Type",
					50,
					tmpModTypeElement, ulModListValues);
			m_UlPuschSlotPowerBoost = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_Boost_Array",
					"UL User, PUSCH Slot Pow Boost",
					50,
					tmpPowerBoostElement, ulMaxSlotPowerBoost);
			m_UlPuschSlotDmrsGroup = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array",
					"PUSCH Slot DMRS Group",
					50,
					tmpDmrsGroupElement, ulMaxSlots);
			m_UlPuschSlotDmrsSeq = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array",
					"UL User, PUSCH Slot DMRS Seq",
					50,
					tmpDmrsSeqElement, ulMaxSlots);
			m_UlPuschSlotDmrsCyclicShift = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array",
					"UL User, PUSCH Slot DMRS CS",
					50,
					tmpCyclicShiftElement, ulMaxSlots);
			m_UlPuschSlotDmrsPowerBoost = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array",
					"PUSCH Slot DMRS Pow Boost",
					50,
					tmpPowerBoostElement, ulMaxSlotPowerBoost);
			m_UlPuschSlotMirroring = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array",
					"UL User, PUSCH Slot Mirroring",
					50,
					tmpMirroringParam, ulMirroringListValues);

			//PUCCH User
			m_UlAutoPucchActive = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUCCH_Active",
					"UL Auto, PUCCH Active",
					false);
			// The PUCCH auto user starts inactive, with auto-calculated parameters on. Nrb2 spans
			// 0 to 99, Ncs1 0 to 7, N1 0 to 3599, N2 0 to 1197, and the shift 1 to 3.
			m_UlAutoPucchUseChParams = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUCCH_UseChParams",
					"PUCCH Auto Calc Params",
					true);
			m_UlAutoPucchNRB2 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_N_RB2",
					"UL Auto, PUCCH Nrb2",
					0,
					99,
					0);
			m_UlAutoPucchNCS1 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_N_CS1",
					"UL Auto, PUCCH Ncs1",
					0,
					7,
					0);
			m_UlAutoPucchN1 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_N1",
					"UL Auto, N PUCCH 1",
					0,
					3599,
					0);
			m_UlAutoPucchN2 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_N2",
					"UL Auto, N PUCCH 2",
					0,
					1197,
					0);
			m_UlAutoPucchDeltaShift = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_Delta_shift",
					"UL Auto, PUCCH Shift",
					1,
					3,
					1);
			m_UlAutoPucchSyncSlot = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_SyncSlot",
					"UL Auto, PUCCH Sync Slot",
					0,
					19,
					0);
			// Auto sync starts false for the PUCCH auto user but true in the per-user array below.
			m_UlAutoPucchAutoSync = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUCCH_AutoSync",
					"UL Auto, PUCCH Auto Sync",
					false);
			m_UlAutoPucchFirstRB = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_RbStart",
					"UL Auto, PUCCH First RB",
					0,
					99,
					0);
			// With the flag set, the field holds an LteAFormatType parameter; otherwise it holds
			// an LteFormatType parameter under the same storage name and display text. Code
			// reading m_UlAutoPucchFormat gets values of whichever enum the flag chose. N3,
			// spanning 0 to 549, exists only on the first branch.
			if (_settings.IsPucchExtFormatEnabled)
			{
				m_UlAutoPucchFormat = CreateEnumParam<LteAFormatType>(
						"DemodLTE_Auto_UL_U1_PUCCH_PucchFormat",
						"UL Auto, PUCCH Format",
						LteAFormatType.Type1);
				// Rel10
				m_UlAutoPucchN3 = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_N3",
					"UL Auto, N PUCCH 3",
					0,
					549,
					0);
			}
			else
			{
				m_UlAutoPucchFormat = CreateEnumParam<LteFormatType>(
						"DemodLTE_Auto_UL_U1_PUCCH_PucchFormat",
						"UL Auto, PUCCH Format",
						LteFormatType.Type1);
			}

			m_UlAutoPucchCyclicShift = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PUCCH_Alpha",
					"UL Auto, PUCCH Cyclic Shift",
					0,
					11,
					0);
			// The orthogonal sequence index starts at Index0, and the PUCCH boost and DMRS boost
			// both start at 0 with m_FixedAccuracy3.
			m_UlAutoPucchOS = CreateEnumParam<LteOsIndexType>(
					"DemodLTE_Auto_UL_U1_PUCCH_Os",
					"UL Auto, PUCCH OS",
					LteOsIndexType.Index0);
			m_UlAutoPucchPowerBoost = CreateRelativeAmplitudeParam(
					"DemodLTE_Auto_UL_U1_PUCCH_Boost",
					"UL Auto, PUCCH Pow Boost",
					-100,
					100,
					0);
			m_UlAutoPucchPowerBoost.Accuracy = m_FixedAccuracy3;
			m_UlAutoPucchDmrsGroup = CreateIntParam(
				"DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup",
				"UL Auto, PUCCH DMRS Group",
				0,
				29,
				0);
			m_UlAutoPucchDmrsPowerBoost = CreateRelativeAmplitudeParam(
				"DemodLTE_Auto_UL_U1_PUCCH_DmrsPower",
				"PUCCH DMRS Power Boost",
				-100,
				100,
				0);
			m_UlAutoPucchDmrsPowerBoost.Accuracy = m_FixedAccuracy3;
			// Auto detection of the PUCCH format starts on.
			m_UlAutoPucchAutoDetect = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams",
					"UL Auto, PUCCH Auto Det Fmt",
					true);

			m_UlUserPucchActiveArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_Active_Array",
					"UL User, PUCCH Active",
					50,
					false);
			m_UlUserPucchUseChParamsArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_UseChParams_Array",
					"PUCCH Auto Calc Params",
					50,
					true);
			m_UlUserPucchNRB2Array = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_N_RB2_Array",
					"UL User, PUCCH Nrb2",
					50,
					0,
					99,
					0);
			m_UlUserPucchNCS1Array = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_N_CS1_Array",
					"UL User, PUCCH Ncs1",
					50,
					0,
					7,
					0);
			m_UlUserPucchN1Array = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_N1_Array",
					"UL User, N PUCCH 1",
					50,
					0,
					3599,
					0);
			// Couple flag for N1, starting true for all users.
			m_UlUserPucchN1CoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_N1Cpl_Array",
					"UL User, N PUCCH 1 Cpl",
					50,
					true);
			m_UlUserPucchN2Array = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_N2_Array",
					"UL User, N PUCCH 2",
					50,
					0,
					1197,
					0);
			m_UlUserPucchDeltaShiftArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_Delta_shift_Array",
					"UL User, PUCCH Shift",
					50,
					1,
					3,
					1);
			m_UlUserPucchSyncSlotArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_SyncSlot_Array",
					"UL User, PUCCH Sync Slot",
					50,
					0,
					19,
					0);
			m_UlUserPucchAutoSyncArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_AutoSync_Array",
					"UL User, PUCCH Auto Sync",
					50,
					true);
			m_UlUserPucchFirstRBArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_RbStart_Array",
					"UL User, PUCCH First RB",
					50,
					0,
					99,
					0);
			m_UlUserPucchFirstRBCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_RbStartCpl_Array",
					"UL User, PUCCH First RB Cpl",
					50,
					true);

			// The same flag splits the per-user format arrays. The N3 array and its couple flags
			// exist only with the extension.
			if (_settings.IsPucchExtFormatEnabled)
			{
				m_UlUserPucchFormatArray = CreateEnumParamArray<LteAFormatType>(
						"DemodLTE_UL_U_PUCCH_PucchFormat_Array",
						"UL User, PUCCH Format",
						50,
						LteAFormatType.Type1);

				m_UlUserPucchN3Array = CreateIntParamArray(
						"DemodLTE_UL_U_PUCCH_N3_Array",
						"UL User, N PUCCH 3",
						50,
						0,
						549,
						0);
				m_UlUserPucchN3CoupleArray = CreateBoolParamArray(
						"DemodLTE_UL_U_PUCCH_N3Cpl_Array",
						"UL User, N PUCCH 3 Cpl",
						50,
						true);
			}
			else
			{
				m_UlUserPucchFormatArray = CreateEnumParamArray<LteFormatType>(
						"DemodLTE_UL_U_PUCCH_PucchFormat_Array",
						"UL User, PUCCH Format",
						50,
						LteFormatType.Type1);
			}

			m_UlUserPucchFormatCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array",
					"UL User, PUCCH Format Cpl",
					50,
					true);
			m_UlUserPucchCyclicShiftArray = CreateIntParamArray(
					"DemodLTE_UL_U_PUCCH_Alpha_Array",
					"UL User, PUCCH Cyclic Shift",
					50,
					0,
					11,
					0);
			m_UlUserPucchCyclicShiftCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_AlphaCpl_Array",
					"UL User, PUCCH CS Cpl",
					50,
					true);
			m_UlUserPucchOSArray = CreateEnumParamArray<LteOsIndexType>(
					"DemodLTE_UL_U_PUCCH_Os_Array",
					"UL User, PUCCH OS",
					50,
					LteOsIndexType.Index0);
			m_UlUserPucchOSCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_OsCpl_Array",
					"UL User, PUCCH OS Cpl",
					50,
					true);
			m_UlUserPucchPowerBoostArray = CreateRelAmptdParamArray(
					"DemodLTE_UL_U_PUCCH_Boost_Array",
					"UL User, PUCCH Pow Boost",
					50,
					-100,
					100,
					0);
			m_UlUserPucchPowerBoostCoupleArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PUCCH_BoostCpl_Array",
					"UL User, PUCCH Pow Boost Cpl",
					50,
					true);
			m_UlUserPucchDmrsGroupArray = CreateIntParamArray(
				"DemodLTE_UL_U_PUCCH_DmrsGroup_Array",
				"UL User, PUCCH DMRS Group",
				50,
				0,
				29,
				0);
			m_UlUserPucchDmrsGroupCoupleArray = CreateBoolParamArray(
				   "DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array",
				   "PUCCH DMRS Group Couple",
				   50,
				   true);
			m_UlUserPucchDmrsPowerBoostArray = CreateRelAmptdParamArray(
				"DemodLTE_UL_U_PUCCH_DmrsPower_Array",
				"PUCCH DMRS Power Boost",
				50,
				-100,
				100,
				0);
			m_UlUserPucchDmrsPowerBoostCoupleArray = CreateBoolParamArray(
				"DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array",
				"PUCCH DMRS Pow Boost Couple",
				50,
				true);

			// The N1 and N3 templates use 0 to 3599 and 0 to 549, matching the scalar N1 and N3
			// ranges. The N3 template is created whether or not an N3 list uses it.
			IIntParameter tmpPucchN1Element = CreateIntParam(
					"tmpPucchN1Element",
					"",
					0,
					3599,
					0);

			IIntParameter tmpPucchN3Element = CreateIntParam(
					"tmpPucchN3Element",
					"",
					0,
					549,
					0);

			m_UlPucchSlotFirstRb = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_RbStart_Array",
					"UL User, PUCCH Slot First RB",
					50,
					tmpRbElement, ulMaxSlots);
			m_UlPucchSlotSlotStart = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array",
					"PUCCH Slot, Slot Start",
					50,
					tmpSlotElement, ulMaxSlots);

			// Picks the template and the default list whose enum type matches the flag, so element
			// type and defaults agree. With the extension, that is Type1 of LteAFormatType;
			// otherwise, Type1 of LteFormatType.
			if (_settings.IsPucchExtFormatEnabled)
			{
				m_UlPucchSlotFormat = CreateListParameterArray(
						"DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array",
						"UL User, PUCCH Slot Format",
						50,
						tmpLteAPucchFormatElement,
						ulAFormatListValues);
			}
			else
			{
				m_UlPucchSlotFormat = CreateListParameterArray(
						"DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array",
						"UL User, PUCCH Slot Format",
						50,
						tmpPucchFormatElement,
						ulFormatListValues);
			}

			m_UlPucchSlotCyclicShift = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_Alpha_Array",
					"UL User, PUCCH Slot CS",
					50,
					tmpCyclicShiftElement, ulMaxSlots);
			m_UlPucchSlotOS = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_Os_Array",
					"UL User, PUCCH Slot OS",
					50,
					tmpOsElementParam, ulOsListValues);
			m_UlPucchSlotPowerBoost = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_Boost_Array",
					"UL User, PUCCH Slot Pow Boost",
					50,
					tmpPowerBoostElement, ulMaxSlotPowerBoost);
			m_UlPucchSlotDmrsGroup = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array",
					"PUCCH Slot DMRS Group",
					50,
					tmpDmrsGroupElement, ulMaxSlots);
			m_UlPucchSlotDmrsPowerBoost = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array",
					"PUCCH Slot DMRS Pow Boost",
					50,
					tmpPowerBoostElement, ulMaxSlotPowerBoost);
			m_UlPucchSlotN1 = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_N1_Array",
					"UL User, PUCCH Slot N1",
					50,
					tmpPucchN1Element, ulMaxSlots);
			// m_UlPucchSlotN3 exists only with the extension, like the scalar and per-user N3
			// parameters.
			if (_settings.IsPucchExtFormatEnabled)
			{
				m_UlPucchSlotN3 = CreateListParameterArray(
					"DemodLTE_UL_U_Slot_PUCCH_N3_Array",
					"UL User, PUCCH Slot N3",
					50,
					tmpPucchN3Element, ulMaxSlots);
			}

			//PRACH User
			m_UlAutoPrachActive = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_PRACH_Active",
					"UL Auto, PRACH Active",
					false);
			// NRAprb spans 0 to 94, the config index 0 to 63, the root sequence index 0 to 837,
			// the cyclic shift config 0 to 15 and the preamble ID 0 to 63. The cyclic shift set
			// starts Unrestrict, and the PRACH auto user starts inactive.
			m_UlAutoPrachNRAprb = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PRACH_FirstRB",
					"UL Auto, PRACH NRAprb",
					0,
					94,
					0);
			m_UlAutoPrachConfigIdx = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PRACH_ConfigIdx",
					"UL Auto, PRACH Config Index",
					0,
					63,
					0);
			m_UlAutoPrachRootSeqIdx = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx",
					"UL Auto, PRACH Root Seq Index",
					0,
					837,
					0);
			m_UlAutoPrachCSSet = CreateEnumParam<LtePrachCyclicShiftSet>(
					"DemodLTE_Auto_UL_U1_PRACH_CSSet",
					"UL Auto, PRACH CS Set",
					LtePrachCyclicShiftSet.Unrestrict);
			m_UlAutoPrachCSConfig = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PRACH_CSConfig",
					"UL Auto, PRACH CS Config",
					0,
					15,
					0);
			m_UlAutoPrachPreambleID = CreateIntParam(
					"DemodLTE_Auto_UL_U1_PRACH_PreambleID",
					"UL Auto, PRACH Preamble ID",
					0,
					63,
					0);

			m_UlAutoPrachPowerBoost = CreateRelativeAmplitudeParam(
					"DemodLTE_Auto_UL_U1_PRACH_Boost",
					"UL Auto, PRACH Power Boost",
					-100,
					100,
					0);
			m_UlAutoPrachPowerBoost.Accuracy = m_FixedAccuracy3;

			// The per-user PRACH arrays repeat the auto-user ranges and starts for 50 users.
			m_UlUserPrachActiveArray = CreateBoolParamArray(
					"DemodLTE_UL_U_PRACH_Active_Array",
					"UL User, PRACH Active",
					50,
					false);
			m_UlUserPrachNRAprbArray = CreateIntParamArray(
					"DemodLTE_UL_U_PRACH_FirstRB_Array",
					"UL User, PRACH NRAprb",
					50,
					0,
					94,
					0);
			m_UlUserPrachConfigIdxArray = CreateIntParamArray(
					"DemodLTE_UL_U_PRACH_ConfigIdx_Array",
					"UL User, PRACH Config Index",
					50,
					0,
					63,
					0);
			m_UlUserPrachRootSeqIdxArray = CreateIntParamArray(
					"DemodLTE_UL_U_PRACH_RootSeqIdx_Array",
					"UL User, PRACH Root Seq Index",
					50,
					0,
					837,
					0);
			m_UlUserPrachCSSetArray = CreateEnumParamArray<LtePrachCyclicShiftSet>(
					"DemodLTE_UL_U_PRACH_CSSet_Array",
					"UL User, PRACH CS Set",
					50,
					LtePrachCyclicShiftSet.Unrestrict);
			m_UlUserPrachCSConfigArray = CreateIntParamArray(
					"DemodLTE_UL_U_PRACH_CSConfig_Array",
					"UL User, PRACH CS Config",
					50,
					0,
					15,
					0);
			m_UlUserPrachPreambleIDArray = CreateIntParamArray(
					"DemodLTE_UL_U_PRACH_PreambleID_Array",
					"UL User, PRACH Preamble ID",
					50,
					0,
					63,
					0);
			m_UlUserPrachPowerBoostArray = CreateRelAmptdParamArray(
					"DemodLTE_UL_U_PRACH_Boost_Array",
					"UL User, PRACH Power Boost",
					50,
					-100,
					100,
					0);

			//SRS User
			m_UlAutoSRSActive = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_SRS_Active",
					"UL Auto, SRS Active",
					false);
			// The SRS sync slot spans 1 to 19 and starts at 1, so unlike the PUSCH and PUCCH sync
			// slots it cannot be 0. The BW config starts at its upper bound 7, and the hopping BW
			// at its upper bound 3.
			m_UlAutoSRSSyncSlot = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_SyncSlot",
					"UL Auto, SRS Sync Slot",
					1,
					19,
					1);
			m_UlAutoSRSAutoSync = CreateBooleanParam(
					"DemodLTE_Auto_UL_U1_SRS_AutoSync",
					"UL Auto, SRS Auto Sync",
					true
					);
			m_UlAutoSRSCyclicShift = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_CyclicShift",
					"UL Auto, SRS Cyclic Shift",
					0,
					7,
					0);
			m_UlAutoSRSBWConfig = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_BWConfig",
					"UL Auto, SRS BW Config",
					0,
					7,
					7);
			m_UlAutoSRSBandwidth = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_BW",
					"UL Auto, SRS Bandwidth",
					0,
					3,
					0);
			m_UlAutoSRSSubCarrierOffset = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_SubcarOffset",
					"UL Auto, SRS Subcarrier Offset",
					0,
					1,
					0);
			m_UlAutoSRSHoppingBW = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_HoppingBW",
					"UL Auto, SRS Hopping BW",
					0,
					3,
					3);
			m_UlAutoSRSFreqDomainPosition = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_FreqDomainPos",
					"UL Auto, SRS Freq Domain Pos",
					0,
					23,
					0);
			m_UlAutoSRSSubFrameConfig = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_SubframeConfig",
					"UL Auto, SRS Subframe Config",
					0,
					15,
					0);
			m_UlAutoSRSPowerBoost = CreateRelativeAmplitudeParam(
					"DemodLTE_Auto_UL_U1_SRS_Boost",
					"UL Auto, SRS Power Boost",
					-100,
					100,
					0);
			m_UlAutoSRSPowerBoost.Accuracy = m_FixedAccuracy3;

			// The SRS config index spans 0 to 1023 and starts at 0.
			m_UlAutoSRSConfigIdx = CreateIntParam(
					"DemodLTE_Auto_UL_U1_SRS_ConfigIdx",
					"UL Auto, SRS Config Index",
					0,
					1023,
					0);

			// The per-user SRS arrays repeat the auto-user ranges and starts, including the sync
			// slot floor of 1.
			m_UlUserSRSActiveArray = CreateBoolParamArray(
					"DemodLTE_UL_U_SRS_Active_Array",
					"UL User, SRS Active",
					50,
					false);
			m_UlUserSRSSyncSlotArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_SyncSlot_Array",
					"UL User, SRS Sync Slot",
					50,
					1,
					19,
					1);
			m_UlUserSRSAutoSyncArray = CreateBoolParamArray(
					"DemodLTE_UL_U_SRS_AutoSync_Array",
					"UL User, SRS Auto Sync",
					50,
					true);
			m_UlUserSRSCyclicShiftArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_CyclicShift_Array",
					"UL User, SRS Cyclic Shift",
					50,
					0,
					7,
					0);
			m_UlUserSRSBWConfigArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_BWConfig_Array",
					"UL User, SRS BW Config",
					50,
					0,
					7,
					7);
			m_UlUserSRSBandwidthArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_BW_Array",
					"UL User, SRS Bandwidth",
					50,
					0,
					3,
					0);
			m_UlUserSRSSubCarrierOffsetArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_SubcarOffset_Array",
					"UL User, SRS Subcarrier Offset",
					50,
					0,
					1,
					0);
			m_UlUserSRSHoppingBWArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_HoppingBW_Array",
					"UL User, SRS Hopping BW",
					50,
					0,
					3,
					3);
			m_UlUserSRSFreqDomainPositionArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_FreqDomainPos_Array",
					"UL User, SRS Freq Domain Pos",
					50,
					0,
					23,
					0);
			m_UlUserSRSSubFrameConfigArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_SubframeConfig_Array",
					"UL User, SRS Subframe Config",
					50,
					0,
					15,
					0);
			m_UlUserSRSPowerBoostArray = CreateRelAmptdParamArray(
					"DemodLTE_UL_U_SRS_Boost_Array",
					"UL User, SRS Power Boost",
					50,
					-100,
					100,
					0);

			m_UlUserSRSConfigIdxArray = CreateIntParamArray(
					"DemodLTE_UL_U_SRS_ConfigIdx_Array",
					"UL User, SRS Config Index",
					50,
					0,
					1023,
					0);

			//Advanced CEVM-LTE
			m_CpLengthMode = CreateEnumParam<LteCpLengthMode>(
					"DemodLTECpLengthMode",
					"Cyclic Prefix Length",
					LteCpLengthMode.Auto);

			// The extended frequency lock range starts off, and equalizer training starts at RS.
			m_ExtendFreqLockRange = CreateBooleanParam(
					"DemodLTEExtendFreqLockRange",
					"Extended Freq Lock Range",
					false);

			m_EqTraining = CreateEnumParam<LteEqTraining>(
					"DemodLTEEqTraining",
					"Equalizer Training",
					LteEqTraining.RS);

			m_EqTrainingMovingAvg = CreateBooleanParam("DemodLTEEqTrainingMovingAvg", "EQ Trng, Moving Average Filter", true);
			// The moving average length spans 1 to 399, starts at 19 and shows an "RS" suffix. A
			// custom quantizer handles typed entries. Step and knob increments are both 2.0, so
			// stepping up from 19 gives 21, 23 and so on.
			m_EqTrainingMovingAvgLength = CreateIntParam(
					"DemodLTEEqTrainingMovingAvgLength",
					"EQ Training, MA Filter Len",
					1,
					399,
					19);
			m_EqTrainingMovingAvgLength.FormattedValueSuffix = "RS";
			m_EqTrainingMovingAvgLength.EntryQuantizer = new EQMovingAveLengthEntryQuantizer();
			m_EqTrainingMovingAvgLength.StepProvider = StepFactory.Fixed(2.0);
			m_EqTrainingMovingAvgLength.RpgProvider = StepFactory.Fixed(2.0);

			// DL MIMO channel frequency normalization starts on. UL equalizer training starts at
			// least squares, and symbol timing adjust starts at MaxWinStartEnd.
			m_DLEqTrainMimoChFreqNorm = CreateBooleanParam("DemodLTENormalizeEqChanFreqResp", "DL MIMO Chan Freq Norm", true);
			m_ULEqTrainingMode = CreateEnumParam<LteULEqTrainingMode>(
					"DemodLTEEqTrainingMode",
					"UL EQ Training Mode",
					LteULEqTrainingMode.LeastSquares);
			m_SymTimeAdjMode = CreateEnumParam<LteSymbolTimeAdj>(
					"DemodLTESymTimeAdjMode",
					"Symbol Timing Adjust",
					LteSymbolTimeAdj.MaxWinStartEnd);
			// The user timing adjust spans -25 to 0, starts at -3.125, and shows three decimals
			// with a percent sign. A step moves it by 0.01 and a knob tick by 0.001, so one
			// 12-tick knob revolution moves 0.012. Its accuracy is Relative(10).
			m_SymTimeAdjust = CreateDoubleParam<DoubleParameter>(
					"DemodLTESymTimeAdjust",
					"User Symbol Timing Adjust",
					-25.0,
					0.0,
					-3.125);
			m_SymTimeAdjust.FormattedValueSuffix = "%";
			m_SymTimeAdjust.FormatString = "{0:F3}";
			m_SymTimeAdjust.StepProvider = new FixedProvider(0.01, true);
			m_SymTimeAdjust.RpgProvider = new FixedProvider(0.001, true);
			m_SymTimeAdjust.RpgTicksPerRevolution = 12;
			m_SymTimeAdjust.Accuracy = AccuracyFactory.Relative(10);

			// The EVM window starts in Gpp mode. The custom length spans 1 to 21024 samples and
			// starts at 32.
			m_EvmWindowLengthMode = CreateEnumParam<LteEvmWindowLength>(
					"DemodLTEEvmWindowLengthMode",
					"EVM Window Length",
					LteEvmWindowLength.Gpp);
			m_EvmWindowLengthSamp = CreateIntParam(
					"DemodLTEEvmWindowLengthSamp",
					"EVM Window Length Custom",
					1,
					21024,
					32);
			m_PowerBoostNormalize = CreateBooleanParam("DemodLTEPowerBoostNormalize", "Power Boost Normalize", true);
			// EVM minimization by timing, frequency and phase, and IQ offset start on.
			// Minimization by amplitude and IQ imbalance, and IQ imbalance frequency compensation,
			// start off.
			m_EvmMinimization = CreateEnumParam<LteEvmMinimization>(
					"DemodLTEEVMMinimization",
					"EVM Minimization",
					LteEvmMinimization.GPP);
			m_EvmMinimizationTiming = CreateBooleanParam("DemodLTEEVMMinimizationTiming", "EVM Minimization by Timing", true);
			m_EvmMinimizationFrequency = CreateBooleanParam("DemodLTEEVMMinimizationFreq", "EVM Minimization by Freq/Phase", true);
			m_EvmMinimizationAmplitude = CreateBooleanParam("DemodLTEEVMMinimizationAmp", "EVM Minimization by Amplitude", false);
			m_EvmMinimizationIqOffset = CreateBooleanParam("DemodLTEEVMMinimizationIQOffset", "EVM Minimization by IQ Offset", true);
			m_EvmMinimizationIqImb = CreateBooleanParam("DemodLTEEVMMinimizationIQImb", "EVM Min by IQ Imbalance", false);
			m_IQImbalanceFreqComp = CreateBooleanParam("DemodLTEIQImbalanceFreqComp", "IQ Imbalance Frequency Compensation", false);
			// Only the multi-carrier filter takes its start value from _settings (EnableMcFilter);
			// the other booleans here use literals.
			m_MultiCarrierFilter = CreateBooleanParam("DemodLTEUseMulticarrierFilter", "Multi Carrier Filter", _settings.EnableMcFilter);

			// The Hashtable indexer returns null for a missing key, and casting null to the
			// interface also gives null. A missing "LOMapping" therefore fails with
			// NullReferenceException on the call below, while an object of another type fails at
			// the cast.
			object loMapping = platformDatabase["LOMapping"];
			BriroDor.PlatformDatabase.ILoMapping loMapping_ = ((BriroDor.PlatformDatabase.ILoMapping)loMapping);
			// The phase noise default comes from the LO mapping's auto rule for
			// ActiveInstrumentOption.OptBrOrMs, passed as an int. The parameter it seeds spans 1
			// to 3.
			int phNoiseOptDefault = loMapping_.AutoRule_PhaseNoiseOptDefaultValue((int)ActiveInstrumentOption.OptBrOrMs);
			m_PhaseNoiseOpt = CreateIntParam("PhNoiseOpt", "Phase Noise Opt", 1, 3, phNoiseOptDefault);

			m_EvmExcludeTranTime = CreateBooleanParam("DemodLTEEvmTransTimeExclude", "EVM Exclude Trans Time", false);
			// The UL channel condition starts at Normal.
			m_ChannelCondition = CreateEnumParam<LteChannelCondition>(
					"DemodLTEChannelCondition",
					"UL Channel Condition",
					LteChannelCondition.Normal);
			// UL frequencies span 0 to 5 GHz. The starts are 1.92, 1.95 and 1.98 GHz for low,
			// center and high, and center is their midpoint: (1.92 + 1.98) / 2 = 1.95. All three
			// share the one loAccuracy instance and use 1 MHz steps and 1 kHz knob steps, so a
			// 48-tick revolution moves 48 kHz.
			m_FreqUlCenter = CreateDoubleParam<FrequencyParameter>(
					"DemodLTEFreqULCenter",
					"F_UL_Center",
					0.0,
					5e9,
					1.95e9);
			ComplexAccuracy loAccuracy = AccuracyFactory.Complex(9, 0);
			m_FreqUlCenter.Accuracy = loAccuracy;
			m_FreqUlCenter.FormatString = "{0:A11}Hz";
			m_FreqUlCenter.StepProvider = new ConstantStepProvider(1e6);
			m_FreqUlCenter.RpgProvider = new ConstantStepProvider(1000.0);
			m_FreqUlCenter.RpgTicksPerRevolution = 48;

			m_FreqUlLow = CreateDoubleParam<FrequencyParameter>(
					"DemodLTEFreqULLow",
					"F_UL_Low",
					0.0,
					5e9,
					1.92e9);
			m_FreqUlLow.Accuracy = loAccuracy;
			m_FreqUlLow.FormatString = "{0:A11}Hz";
			m_FreqUlLow.StepProvider = new ConstantStepProvider(1e6);
			m_FreqUlLow.RpgProvider = new ConstantStepProvider(1000.0);
			m_FreqUlLow.RpgTicksPerRevolution = 48;

			m_FreqUlHigh = CreateDoubleParam<FrequencyParameter>(
					"DemodLTEFreqULHigh",
					"F_ UL_High",
					0.0,
					5e9,
					1.98e9);
			m_FreqUlHigh.Accuracy = loAccuracy;
			m_FreqUlHigh.FormatString = "{0:A11}Hz";
			m_FreqUlHigh.StepProvider = new ConstantStepProvider(1e6);
			m_FreqUlHigh.RpgProvider = new ConstantStepProvider(1000.0);
			m_FreqUlHigh.RpgTicksPerRevolution = 48;

			// LTE-A Parameters
			m_HOMEnabled = CreateBooleanParam("DemodLTEHOMEnabled", "Enable High Order Modulation", false);
			// The PDSCH IQ reference mode starts at Demod, and high-order modulation starts off.
			m_PdschIqRefGenMode = CreateEnumParam<PdschIQReferenceGenerationMode>(
					"DemodLTEPdschIqRefGenMode",
					"PDSCH IQ Ref Mode",
					PdschIQReferenceGenerationMode.Demod);

			// NBIOT
			_nbiotRBIndexArray = CreateIntParamArray("DemodNBIoTRBIndexArray",
										"NBIoT RB Index in Lte",
										4,
										-1,
										99,
										-1);
		}
		#endregion Define Data Objects
	}
}
