/*
 * Gives the fixed string names of the NR5G EVM settings and results as constants in one static
 * class, plus three two-member enums for the result length, sync mode and sync region choices.
 * Nothing here builds or reads these strings at run time. Each public name is written out in full
 * as a literal, and the private prefix and suffix pieces, grouped by feature, spell the same text
 * in parts. Settings names begin with the text in Prefix; the component carrier and result names
 * do not.
 */
namespace BriroDor.Measurements.NR5GEvm
{
	/// <summary>
	/// Every member is a const string, so each value is fixed at compile time. Code in another
	/// assembly that uses a public constant keeps the value it was built with until it is
	/// recompiled, so editing a string here means rebuilding those dependents too.
	/// </summary>
	public static class NR5GEvmNames
	{
		/// <summary>
		/// Every public settings name from EqualizerMode through ScmaSpreadingFactor starts with
		/// this text; for example, FftLength is "NR5GEvm" followed by "FFTLen".
		/// </summary>
		public const string Prefix = "NR5GEvm";
		public const string EqualizerMode = "NR5GEvmEqMode";
		public const string ExtendFreqLockRangeWidth = "NR5GEvmExtendFreqLockRangeWidth";
		public const string FftLength = "NR5GEvmFFTLen";
		public const string GuardIntervalPerSymbol = "NR5GEvmGuardIntPerSym";
		public const string GuardIntervalRepeatIndex = "NR5GEvmGuardIntRepeatIdx";
		public const string GuardLowerSubcarriers = "NR5GEvmGuardSubcarsLower";
		public const string GuardUpperSubcarriers = "NR5GEvmGuardSubcarsUpper";
		public const string InitialEqualizerMode = "NR5GEvmInitEqModeManual";
		public const string InitialEqualizerSymbols = "NR5GEvmInitEqModeSymbolIndex";
		/// <summary>
		/// Member names and their strings are worded differently: IsNullSubcarriersDisplayed holds
		/// "NR5GEvmDisplayZero" and TransmitterAntennas holds "NR5GEvmNumTxAnt". The string is the
		/// value, so renaming a member leaves it unchanged, while editing the text changes it.
		/// </summary>
		public const string IsDataSubcarriersDisplayed = "NR5GEvmDisplayData";
		public const string IsDisplayColorByUser = "NR5GEvmDisplayColorByUser";
		public const string IsDisplayEvmInPercent = "NR5GEvmDisplayEVMPct";
		public const string IsDisplaySyncCorrelationInPercent = "NR5GEvmDisplaySyncCorrPct";
		public const string IsEqualizerUseData = "NR5GEvmEqUseData";
		public const string IsEqualizerUseDCPilot = "NR5GEvmEqUseDCPilot";
		public const string IsEqualizerUsePilots = "NR5GEvmEqUsePilot";
		public const string IsEqualizerUsePreamble = "NR5GEvmEqUsePmbl";
		public const string IsEvmNormalizeByReference = "NR5GEvmEVMNormRef";
		public const string IsExtendFreqLockRange = "NR5GEvmExtendFreqLockRange";
		public const string IsFrequencyMirrored = "NR5GEvmMirrorFreq";
		public const string IsNormalized = "NR5GEvmNormalize";
		public const string IsNullSubcarriersDisplayed = "NR5GEvmDisplayZero";
		public const string IsPilotSubcarriersDisplayed = "NR5GEvmDisplayPilot";
		public const string IsPreambleSubcarriersDisplayed = "NR5GEvmDisplayPmbl";
		public const string IsPulsedSignal = "NR5GEvmPulseSig";
		public const string IsPulseSearchEnabled = "NR5GEvmPulseSrch";
		public const string IsPulseSearchThresholdAutomatic = "NR5GEvmPulseThreshAuto";
		public const string IsSampleClockCompensated = "NR5GEvmSampleClockCompensated";
		public const string IsTrackAmplitude = "NR5GEvmTrkAmp";
		public const string IsTrackPhase = "NR5GEvmTrkPhase";
		public const string IsTrackTiming = "NR5GEvmTrkTiming";
		public const string MeasurementInterval = "NR5GEvmMeasInt";
		public const string MeasurementOffset = "NR5GEvmMeasOffset";
		public const string ModulationScheme = "NR5GEvmModScheme";
		public const string MultipleAccessScheme = "NR5GEvmMultiAccessScheme";
		public const string OfdmSystemSampleFrequency = "NR5GEvmSysSmpFreq";
		public const string PilotValues = "NR5GEvmPilotVals";
		public const string PreambleValues = "NR5GEvmPmblVals";
		public const string PulseSearchThreshold = "NR5GEvmPulseThresh";
		public const string QamLevels = "NR5GEvmQAMLevel";
		public const string QamIdentifierBoostLevels = "NR5GEvmBoostQAMModIDs";
		public const string QamIdentifiers = "NR5GEvmQAMModID";
		public const string ResultLength = "NR5GEvmResLen";
		public const string ResultLengthSelection = "NR5GEvmResLenSel";
		public const string ResourceMap = "NR5GEvmRUMap";
		public const string ResourceModulation = "NR5GEvmRUMod";
		public const string ResourceRepeatIndex = "NR5GEvmRURepeatIdx";
		public const string SearchLength = "NR5GEvmSrchLen";
		public const string SymbolTimeAdjustment = "NR5GEvmSymTimeAdj";
		public const string SynchronizationMode = "NR5GEvmSyncMode";
		public const string SynchronizationReferenceInterval = "NR5GEvmSyncRefInterval";
		public const string SynchronizationReferenceOffset = "NR5GEvmSyncRefOffset";
		public const string SynchronizationRegionSelection = "NR5GEvmSyncRegSel";
		public const string SynchronizationSearchInterval = "NR5GEvmSyncSearchInterval";
		public const string SynchronizationSearchOffset = "NR5GEvmSyncSearchOffset";
		public const string TimeGaps = "NR5GEvmTimeGaps";
		public const string TimeGapsRepeatIndex = "NR5GEvmTimeGapsRepeatIdx";
		public const string TransmitterAntennas = "NR5GEvmNumTxAnt";
		public const string TransmitterWindowBeta = "NR5GEvmWndBeta";
		public const string UnknownPilotBoostLevel = "NR5GEvmBoostUnknownPilots";
		public const string UserBoostLevels = "NR5GEvmBoostUsers";
		public const string UserNames = "NR5GEvmUserNames";
		
		// FBMC settings 
		private const string FbmcSettingsPrefix = "Fbmc";
		private const string FilterOverlapFactorSuffix = "FiltOvlpFactor";
		private const string FrequencyDomainFilterCoefficientsSuffix = "FreqFiltCoefs";
		/// <summary>
		/// These names equal Prefix + FbmcSettingsPrefix + a suffix from above; for example,
		/// "NR5GEvm" + "Fbmc" + "FiltOvlpFactor" gives FbmcFilterOverlapFactor. They are written as
		/// literals, so changing one of the private pieces does not change them.
		/// </summary>
		public const string FbmcFilterOverlapFactor = "NR5GEvmFbmcFiltOvlpFactor";
		public const string FbmcFreqDomainFilterCoefs = "NR5GEvmFbmcFreqFiltCoefs";
		
		// Multi-carrier filter settings
		private const string MulticarrierFilterPrefix = "MulticarrierFilt";
		private const string ArbitraryCoefficientsSuffix = "ArbCoefs";
		private const string ArbitraryCoefficientsSampleRatioSuffix = "ArbCoefsSmpRatio";
		private const string IsWindowedSincLengthAutomaticSuffix = "WndSincLenAuto";
		private const string PassBandwidthSuffix = "PassBW";
		private const string RemezAttenuationSuffix = "RemezAtten";
		private const string RemezRippleSuffix = "RemezRipple";
		private const string SelectionSuffix = "Sel";
		private const string TransitionBandwidthSuffix = "TransBW";
		private const string WindowedSincLengthSuffix = "WndSincLen";
		private const string WindowedSincWindowSuffix = "WndSincWnd";
		
		/// <summary>
		/// Each filter name is Prefix + MulticarrierFilterPrefix + the matching suffix above; for
		/// example, "NR5GEvm" + "MulticarrierFilt" + "Sel" gives FilterSelection.
		/// </summary>
		public const string FilterSelection = "NR5GEvmMulticarrierFiltSel";
		public const string FilterArbitraryCoefficients = "NR5GEvmMulticarrierFiltArbCoefs"; 
		public const string FilterArbitraryCoefficientsSampleRatio = "NR5GEvmMulticarrierFiltArbCoefsSmpRatio"; 
		public const string FilterRemezAtten = "NR5GEvmMulticarrierFiltRemezAtten";
		public const string FilterRemezRipple = "NR5GEvmMulticarrierFiltRemezRipple";
		public const string FilterPassBandwidth = "NR5GEvmMulticarrierFiltPassBW";
		public const string FilterTransitionBandwidth = "NR5GEvmMulticarrierFiltTransBW";
		public const string FilterIsWindowedSincLengthAutomatic = "NR5GEvmMulticarrierFiltWndSincLenAuto";
		public const string FilterWindowedSincLength = "NR5GEvmMulticarrierFiltWndSincLen";
		public const string FilterWindowedSincWindow = "NR5GEvmMulticarrierFiltWndSincWnd";
		
		// NOMA settings 
		private const string NomaSettingsPrefix = "Noma";
		private const string QamIdentifiers2Suffix = "QAMModID2";
		private const string QamIdentifierBoostLevels2Suffix = "BoostQAMModIDs2";
		/// <summary>
		/// These follow the same pattern with NomaSettingsPrefix: "NR5GEvm" + "Noma" + "QAMModID2".
		/// Compare QamIdentifiers, whose string has neither the "Noma" part nor the trailing 2.
		/// </summary>
		public const string NomaQamIdentifiers2 = "NR5GEvmNomaQAMModID2";
		public const string NomaQamIdentifierBoostLevels2 = "NR5GEvmNomaBoostQAMModIDs2";
		
		// SCMA settings
		private const string ScmaSettingsPrefix = "Scma";
		private const string CodebookSuffix = "Codebook";
		private const string CodeWordSizeSuffix = "CodeWordSize";
		private const string EnabledLayersSuffix = "EnabledLayers";
		private const string NumberOfLayersSuffix = "NumLayers";
		private const string SpreadingFactorSuffix = "SprFactor";
		/// <summary>
		/// The SCMA names follow the pattern too; for example, "NR5GEvm" + "Scma" + "SprFactor"
		/// gives ScmaSpreadingFactor. The member order here differs from the suffix order above,
		/// which has no effect on the values.
		/// </summary>
		public const string ScmaCodeWordSize = "NR5GEvmScmaCodeWordSize";
		public const string ScmaCodebook = "NR5GEvmScmaCodebook";
		public const string ScmaEnabledLayers = "NR5GEvmScmaEnabledLayers";
		public const string ScmaNumberOfLayers = "NR5GEvmScmaNumLayers";
		public const string ScmaSpreadingFactor = "NR5GEvmScmaSprFactor";

		/// <summary>
		/// Unlike the settings names, these two have no Prefix, and each string matches its member
		/// name exactly.
		/// </summary>
		public const string ComponentCarrierFreqOffsetArray = "ComponentCarrierFreqOffsetArray";
		public const string ComponentCarrierBWArray = "ComponentCarrierBWArray";

		// NR5G Measurement Results
		public const string ResRfEnvelopeTraceLength = "ResRfEnvelopeTraceLength";
		public const string ResIqRawDataEnvelopeV = "ResIqRawDataEnvelopeV"; // Added for IQ Interface data
		public const string ResBurstInfoV = "ResBurstInfoV"; // Added for IQ measurement
		public const string ResIqMeasDataV = "ResIqMeasDataV";
		public const string ResIMeasDataV = "ResIMeasDataV";
		public const string ResQMeasDataV = "ResQMeasDataV";
		public const string ResIqRefDataV = "ResIqRefDataV";
		public const string ResIRefDataV = "ResIRefDataV";
		public const string ResQRefDataV = "ResQRefDataV";
		public const string ResRmsEvm = "ResRmsEvm";
		public const string ResPkEvm = "ResPkEvm";
		public const string ResPilotEvm = "ResPilotEvm";
		public const string ResDataEvm = "ResDataEvm";
		public const string ResPmblEvm = "ResPbmlEvm";
		public const string ResFreqError = "ResFreqError";
		public const string ResSymClkError = "ResSymClkError";
		public const string ResCpe = "ResCpe";
		public const string ResSyncCorrection = "ResSyncCorrection";
		public const string ResIqOffset = "ResIqOffset";
		public const string ResIqQuadError = "ResIqQuadError";
		public const string ResIqGainImb = "ResIqGainImb";
		public const string ResIqTimeSkew = "ResIqTimeSkew";
	}


	/// <summary>
	/// This enum is internal, while the other two are public. Inside NR5GEvmNames, the simple name
	/// ResultLengthSelection means the string constant of that name, not this enum, because members
	/// of the enclosing class are found first. The same holds for SynchronizationMode and
	/// SynchronizationRegionSelection.
	/// </summary>
	internal enum ResultLengthSelection
	{
		Automatic,
		Manual
	}

	/// <summary>
	/// No member has an explicit value, so TimeCorrelation is 0 and is the default, and
	/// CyclicPrefix is 1.
	/// </summary>
	public enum SynchronizationMode
	{
		TimeCorrelation,
		CyclicPrefix
	}

	/// <summary>
	/// This has the same shape as ResultLengthSelection (Automatic 0, Manual 1) but is a separate
	/// type, so one can't be assigned to the other without a cast.
	/// </summary>
	public enum SynchronizationRegionSelection
	{
		Automatic,
		Manual
	}
}
