using System;

namespace BriroDor.Measurements.CustomOfdm
{
	/// <summary>
	/// Provides VSA-format names
	/// </summary>
	public static class CustomOfdmNames
	{
		#region Generic names

		/// <summary>
		/// Measurement prefix
		/// </summary>
		public const string Prefix = "DemodFlexOfdm";

		/// <summary>
		/// ParamSet instance prefix
		/// </summary>
		public const string ParamSetPrefix = "DemodFlexOfdmParamSet";

		/// <summary>
		/// ResultSet instance prefix
		/// </summary>
		public const string ResultSetPrefix = "DemodFlexOfdmResultSet";

		#endregion

		#region ParamSet names

		/// <summary>
		/// Equalizer mode
		/// </summary>
		public const string EqualizerMode = Prefix + "EqMode";

		/// <summary>
		/// Extend frequency lock range width
		/// </summary>
		public const string ExtendFreqLockRangeWidth = Prefix + "ExtendFreqLockRangeWidth";

		/// <summary>
		/// FFT length
		/// </summary>
		public const string FftLength = Prefix + "FFTLen";

		/// <summary>
		/// Guard interval per symbol (T2 of P1 or preamble symbol)
		/// </summary>
		public const string GuardIntervalPerSymbol = Prefix + "GuardIntPerSym";

		/// <summary>
		/// Guard interval repeat index
		/// </summary>
		public const string GuardIntervalRepeatIndex = Prefix + "GuardIntRepeatIdx";

		/// <summary>
		/// Guard lower subcarriers
		/// </summary>
		public const string GuardLowerSubcarriers = Prefix + "GuardSubcarsLower";

		/// <summary>
		/// Guard upper subcarriers
		/// </summary>
		public const string GuardUpperSubcarriers = Prefix + "GuardSubcarsUpper";

		/// <summary>
		/// Half subcarrier shift
		/// </summary>
		public const string HalfSubcarrierShift = Prefix + "EnableHalfSubcarrierShift";

		/// <summary>
		/// Initial equalizer mode
		/// </summary>
		public const string InitialEqualizerMode = Prefix + "InitEqModeManual";

		/// <summary>
		/// Initial equalizer symbols
		/// </summary>
		public const string InitialEqualizerSymbols = Prefix + "InitEqModeSymbolIndex";

		/// <summary>
		/// Data subcarrier display
		/// </summary>
		public const string IsDataSubcarriersDisplayed = Prefix + "DisplayData";

		/// <summary>
		/// Is display color by user
		/// </summary>
		public const string IsDisplayColorByUser = Prefix + "DisplayColorByUser";

		/// <summary>
		/// Turn on/off EVM in percent
		/// </summary>
		public const string IsDisplayEvmInPercent = Prefix + "DisplayEVMPct";

		/// <summary>
		/// Turn on/off sync correction in percent
		/// </summary>
		public const string IsDisplaySyncCorrelationInPercent = Prefix + "DisplaySyncCorrPct";

		/// <summary>
		/// Equalizer use data
		/// </summary>
		public const string IsEqualizerUseData = Prefix + "EqUseData";

		/// <summary>
		/// Equalizer use dc pilot
		/// </summary>
		public const string IsEqualizerUseDCPilot = Prefix + "EqUseDCPilot";

		/// <summary>
		/// Equalizer use pilots
		/// </summary>
		public const string IsEqualizerUsePilots = Prefix + "EqUsePilot";

		/// <summary>
		/// Equalizer use preamble
		/// </summary>
		public const string IsEqualizerUsePreamble = Prefix + "EqUsePmbl";

		/// <summary>
		/// Normalize EVM by reference
		/// </summary>
		public const string IsEvmNormalizeByReference = Prefix + "EVMNormRef";

		/// <summary>
		/// Extend frequency lock range
		/// </summary>
		public const string IsExtendFreqLockRange = Prefix + "ExtendFreqLockRange";

		/// <summary>
		/// Is frequency mirrored
		/// </summary>
		public const string IsFrequencyMirrored = Prefix + "MirrorFreq";

		/// <summary>
		/// Is normalized
		/// </summary>
		public const string IsNormalized = Prefix + "Normalize";

		/// <summary>
		/// Null subcarrier display
		/// </summary>
		public const string IsNullSubcarriersDisplayed = Prefix + "DisplayZero";

		/// <summary>
		/// Pilot subcarrier display
		/// </summary>
		public const string IsPilotSubcarriersDisplayed = Prefix + "DisplayPilot";

		/// <summary>
		/// Preamble subcarrier display
		/// </summary>
		public const string IsPreambleSubcarriersDisplayed = Prefix + "DisplayPmbl";

		/// <summary>
		/// Is pulsed signal
		/// </summary>
		public const string IsPulsedSignal = Prefix + "PulseSig";

		/// <summary>
		/// Is pulse search enabled
		/// </summary>
		public const string IsPulseSearchEnabled = Prefix + "PulseSrch";

		/// <summary>
		/// Is pulse search threshold automatic
		/// </summary>
		public const string IsPulseSearchThresholdAutomatic = Prefix + "PulseThreshAuto";

		/// <summary>
		/// Is sampling clock compensated
		/// </summary>
		public const string IsSampleClockCompensated = Prefix + "SampleClockCompensated";

		/// <summary>
		/// Turn on/off amplitude tracking
		/// </summary>
		public const string IsTrackAmplitude = Prefix + "TrkAmp";

		/// <summary>
		/// Is track data subcarriers
		/// </summary>
		public const string IsTrackDataSubcarriers = Prefix + "TrkData";

		/// <summary>
		/// Turn on/off phase tracking
		/// </summary>
		public const string IsTrackPhase = Prefix + "TrkPhase";

		/// <summary>
		/// Turn on/off symbol clock tracking
		/// </summary>
		public const string IsTrackTiming = Prefix + "TrkTiming";

		/// <summary>
		/// Measurement interval
		/// </summary>
		public const string MeasurementInterval = Prefix + "MeasInt";

		/// <summary>
		/// Measurement offset
		/// </summary>
		public const string MeasurementOffset = Prefix + "MeasOffset";

		/// <summary>
		/// Modulation scheme
		/// </summary>
		public const string ModulationScheme = Prefix + "ModScheme";

		/// <summary>
		/// Multiple access scheme
		/// </summary>
		public const string MultipleAccessScheme = Prefix + "MultiAccessScheme";

		/// <summary>
		/// OFDM system sample frequency
		/// </summary>
		public const string OfdmSystemSampleFrequency = Prefix + "SysSmpFreq";

		/// <summary>
		/// Pilot values
		/// </summary>
		public const string PilotValues = Prefix + "PilotVals";

		/// <summary>
		/// Preamble values
		/// </summary>
		public const string PreambleValues = Prefix + "PmblVals";

		/// <summary>
		/// Pulse search threshold
		/// </summary>
		public const string PulseSearchThreshold = Prefix + "PulseThresh";

		/// <summary>
		/// QAM levels
		/// </summary>
		public const string QamLevels = Prefix + "QAMLevel";

		/// <summary>
		/// QAM MOD identifier boost levels
		/// </summary>
		public const string QamIdentifierBoostLevels = Prefix + "BoostQAMModIDs";

		/// <summary>
		/// QAM identifier
		/// </summary>
		public const string QamIdentifiers = Prefix + "QAMModID";

		/// <summary>
		/// Result length
		/// </summary>
		public const string ResultLength = Prefix + "ResLen";

		/// <summary>
		/// Result length selection
		/// </summary>
		public const string ResultLengthSelection = Prefix + "ResLenSel";

		/// <summary>
		/// Resource mapping
		/// </summary>
		public const string ResourceMap = Prefix + "RUMap";

		/// <summary>
		/// Resource modulation
		/// </summary>
		public const string ResourceModulation = Prefix + "RUMod";

		/// <summary>
		/// Resource repeat index
		/// </summary>
		public const string ResourceRepeatIndex = Prefix + "RURepeatIdx";

		/// <summary>
		/// Symbol search window length
		/// </summary>
		public const string SearchLength = Prefix + "SrchLen";

		/// <summary>
		/// Symbol time adjustment
		/// </summary>
		public const string SymbolTimeAdjustment = Prefix + "SymTimeAdj";

		/// <summary>
		/// Indicate the synchronization method used
		/// </summary>
		public const string SynchronizationMode = Prefix + "SyncMode";

		/// <summary>
		/// Synchronization reference interval
		/// </summary>
		public const string SynchronizationReferenceInterval = Prefix + "SyncRefInterval";

		/// <summary>
		/// Synchronization reference offset
		/// </summary>
		public const string SynchronizationReferenceOffset = Prefix + "SyncRefOffset";

		/// <summary>
		/// Synchronization region seleciton
		/// </summary>
		public const string SynchronizationRegionSelection = Prefix + "SyncRegSel";

		/// <summary>
		/// Synchronization search interval
		/// </summary>
		public const string SynchronizationSearchInterval = Prefix + "SyncSearchInterval";

		/// <summary>
		/// Synchronization search offset
		/// </summary>
		public const string SynchronizationSearchOffset = Prefix + "SyncSearchOffset";

		/// <summary>
		/// Time gaps in ranges
		/// </summary>
		public const string TimeGaps = Prefix + "TimeGaps";

		/// <summary>
		/// Time gaps repeat index
		/// </summary>
		public const string TimeGapsRepeatIndex = Prefix + "TimeGapsRepeatIdx";

		/// <summary>
		/// Transmitter antennas
		/// </summary>
		public const string TransmitterAntennas = Prefix + "NumTxAnt";

		/// <summary>
		/// Transmitter window beta
		/// </summary>
		public const string TransmitterWindowBeta = Prefix + "WndBeta";

		/// <summary>
		/// Boost level for the unknown pilots
		/// </summary>
		public const string UnknownPilotBoostLevel = Prefix + "BoostUnknownPilots";

		/// <summary>
		/// User boost level
		/// </summary>
		public const string UserBoostLevels = Prefix + "BoostUsers";

		/// <summary>
		/// User mapping
		/// </summary>
		public const string UserNames = Prefix + "UserNames";
		#endregion

		#region Filter Bank Multicarrier names
		/// <summary>
		/// Segment placed between Prefix and each suffix, so both FBMC keys start with
		/// "DemodFlexOfdmFbmc". It is private, but its text ends up in public const values, and
		/// const values are copied into compiled callers. After editing it, assemblies that read
		/// those keys must be rebuilt or they keep the old text.
		/// </summary>
		private const string FbmcSettingsPrefix = "Fbmc";
		/// <summary>
		/// Used only by FbmcFilterOverlapFactor, giving "DemodFlexOfdmFbmcFiltOvlpFactor". Renaming
		/// it renames that key.
		/// </summary>
		private const string FilterOverlapFactorSuffix = "FiltOvlpFactor";
		/// <summary>
		/// Used only by FbmcFreqDomainFilterCoefs, giving "DemodFlexOfdmFbmcFreqFiltCoefs".
		/// </summary>
		private const string FrequencyDomainFilterCoefficientsSuffix = "FreqFiltCoefs";

		/// <summary>
		/// Filter overlap factor
		/// </summary>
		public const string FbmcFilterOverlapFactor = Prefix + FbmcSettingsPrefix + FilterOverlapFactorSuffix;

		/// <summary>
		/// Filter coefficients
		/// </summary>
		public const string FbmcFreqDomainFilterCoefs = Prefix + FbmcSettingsPrefix + FrequencyDomainFilterCoefficientsSuffix;
		#endregion

		#region Multicarrier filter names
		/// <summary>
		/// Shared segment for all ten multicarrier filter keys, so every one of them begins with
		/// "DemodFlexOfdmMulticarrierFilt". Changing this text renames the whole group at once.
		/// </summary>
		private const string MulticarrierFilterPrefix = "MulticarrierFilt";
		/// <summary>
		/// This text is also the leading part of the sample ratio suffix below. The two full keys
		/// differ only by a trailing "SmpRatio", so they can be told apart only by comparing whole
		/// names.
		/// </summary>
		private const string ArbitraryCoefficientsSuffix = "ArbCoefs";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltArbCoefsSmpRatio", the arbitrary coefficients key
		/// plus "SmpRatio".
		/// </summary>
		private const string ArbitraryCoefficientsSampleRatioSuffix = "ArbCoefsSmpRatio";
		/// <summary>
		/// "WndSincLen" starts this suffix as well. The automatic flag key is the windowed sinc
		/// length key plus "Auto", so the two share everything up to that ending.
		/// </summary>
		private const string IsWindowedSincLengthAutomaticSuffix = "WndSincLenAuto";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltPassBW".
		/// </summary>
		private const string PassBandwidthSuffix = "PassBW";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltRemezAtten". It sits next to the ripple key and
		/// shares the "Remez" part of its suffix.
		/// </summary>
		private const string RemezAttenuationSuffix = "RemezAtten";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltRemezRipple".
		/// </summary>
		private const string RemezRippleSuffix = "RemezRipple";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltSel", which is the shortest key in this group.
		/// </summary>
		private const string SelectionSuffix = "Sel";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltTransBW".
		/// </summary>
		private const string TransitionBandwidthSuffix = "TransBW";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltWndSincLen". This is the leading part of the
		/// automatic flag key.
		/// </summary>
		private const string WindowedSincLengthSuffix = "WndSincLen";
		/// <summary>
		/// Gives "DemodFlexOfdmMulticarrierFiltWndSincWnd". It differs from the length key only in
		/// its last three letters.
		/// </summary>
		private const string WindowedSincWindowSuffix = "WndSincWnd";
		/// <summary>
		/// Filter selection
		/// </summary>
		public const string FilterSelection = Prefix + MulticarrierFilterPrefix + SelectionSuffix;

		/// <summary>
		/// Filter arbitrary coefficients
		/// </summary>
		public const string FilterArbitraryCoefficients = Prefix + MulticarrierFilterPrefix + ArbitraryCoefficientsSuffix;

		/// <summary>
		/// Filter arbitrary coefficients sample ratio
		/// </summary>
		public const string FilterArbitraryCoefficientsSampleRatio = Prefix + MulticarrierFilterPrefix + ArbitraryCoefficientsSampleRatioSuffix;

		/// <summary>
		/// Filter Remez atten
		/// </summary>
		public const string FilterRemezAtten = Prefix + MulticarrierFilterPrefix + RemezAttenuationSuffix;

		/// <summary>
		/// Filter Remez ripple
		/// </summary>
		public const string FilterRemezRipple = Prefix + MulticarrierFilterPrefix + RemezRippleSuffix;

		/// <summary>
		/// Filter pass bandwidth
		/// </summary>
		public const string FilterPassBandwidth = Prefix + MulticarrierFilterPrefix + PassBandwidthSuffix;

		/// <summary>
		/// Filter transition bandwidth
		/// </summary>
		public const string FilterTransitionBandwidth = Prefix + MulticarrierFilterPrefix + TransitionBandwidthSuffix;

		/// <summary>
		/// Filter is windowed sinc length automatic
		/// </summary>
		public const string FilterIsWindowedSincLengthAutomatic = Prefix + MulticarrierFilterPrefix + IsWindowedSincLengthAutomaticSuffix;

		/// <summary>
		/// Filter windowed sinc length
		/// </summary>
		public const string FilterWindowedSincLength = Prefix + MulticarrierFilterPrefix + WindowedSincLengthSuffix;

		/// <summary>
		/// Filter windowed sinc window
		/// </summary>
		public const string FilterWindowedSincWindow = Prefix + MulticarrierFilterPrefix + WindowedSincWindowSuffix;

		#endregion

		#region NOMA names
		/// <summary>
		/// NOMA segment. It keeps "DemodFlexOfdmNomaQAMModID2" apart from the plain QamIdentifiers
		/// key "DemodFlexOfdmQAMModID", although the suffix repeats that key's tail. Dropping the
		/// segment would leave the two keys differing by only the trailing "2".
		/// </summary>
		private const string NomaSettingsPrefix = "Noma";
		/// <summary>
		/// "QAMModID" from QamIdentifiers with "2" appended. Combined with Prefix and the NOMA
		/// segment it gives "DemodFlexOfdmNomaQAMModID2".
		/// </summary>
		private const string QamIdentifiers2Suffix = "QAMModID2";
		/// <summary>
		/// "BoostQAMModIDs" from QamIdentifierBoostLevels with "2" appended. It gives
		/// "DemodFlexOfdmNomaBoostQAMModIDs2".
		/// </summary>
		private const string QamIdentifierBoostLevels2Suffix = "BoostQAMModIDs2";

		/// <summary>
		/// NOMA QAM MOD identifiers
		/// </summary>
		public const string NomaQamIdentifiers2 = Prefix + NomaSettingsPrefix + QamIdentifiers2Suffix;

		/// <summary>
		/// NOMA QAM MOD identifier boost levels
		/// </summary>
		public const string NomaQamIdentifierBoostLevels2 = Prefix + NomaSettingsPrefix + QamIdentifierBoostLevels2Suffix;
		#endregion

		#region SCMA names
		/// <summary>
		/// SCMA segment, so all five SCMA keys start with "DemodFlexOfdmScma". C# resolves const
		/// references regardless of declaration order, so these lines can be moved without changing
		/// any resulting value.
		/// </summary>
		private const string ScmaSettingsPrefix = "Scma";
		/// <summary>
		/// Gives "DemodFlexOfdmScmaCodebook".
		/// </summary>
		private const string CodebookSuffix = "Codebook";
		/// <summary>
		/// Gives "DemodFlexOfdmScmaCodeWordSize".
		/// </summary>
		private const string CodeWordSizeSuffix = "CodeWordSize";
		/// <summary>
		/// Gives "DemodFlexOfdmScmaEnabledLayers".
		/// </summary>
		private const string EnabledLayersSuffix = "EnabledLayers";
		/// <summary>
		/// Gives "DemodFlexOfdmScmaNumLayers". It is the counterpart of the enabled layers key, but
		/// the two strings share no suffix text.
		/// </summary>
		private const string NumberOfLayersSuffix = "NumLayers";
		/// <summary>
		/// Gives "DemodFlexOfdmScmaSprFactor".
		/// </summary>
		private const string SpreadingFactorSuffix = "SprFactor";

		/// <summary>
		/// SCMA Code word size
		/// </summary>
		public const string ScmaCodeWordSize = Prefix + ScmaSettingsPrefix + CodeWordSizeSuffix;

		/// <summary>
		/// SCMA Codebook
		/// </summary>
		public const string ScmaCodebook = Prefix + ScmaSettingsPrefix + CodebookSuffix;

		/// <summary>
		/// SCMA Enable layers
		/// </summary>
		public const string ScmaEnabledLayers = Prefix + ScmaSettingsPrefix + EnabledLayersSuffix;

		/// <summary>
		/// SCMA Number of layers
		/// </summary>
		public const string ScmaNumberOfLayers = Prefix + ScmaSettingsPrefix + NumberOfLayersSuffix;

		/// <summary>
		/// SCMA Spreading factor
		/// </summary>
		public const string ScmaSpreadingFactor = Prefix + ScmaSettingsPrefix + SpreadingFactorSuffix;
		#endregion

		/// <summary>
		/// DFTS spread
		/// </summary>
		public const string DftSpread = Prefix + "DftSpread";

		/// <summary>
		/// Save flag for inputs which are saved into result (Used in Scpi Layer)
		/// </summary>
		public const string Saved = "Saved";

		#region ResultSet names
		/// <summary>
		/// Resource allocation count
		/// </summary>
		public const string ResourceAllocCount = Prefix + "ResourceAllocCount";

		/// <summary>
		/// Resource type array
		/// </summary>
		public const string ResourceTypeArray = Prefix + "ResourceTypeArray";

		/// <summary>
		/// Symbol index array
		/// </summary>
		public const string SymbolIndexArray = Prefix + "SymbolIndexArray";

		/// <summary>
		/// Subcarrier index array
		/// </summary>
		public const string SubcarrIndexArray = Prefix + "SubcarrIndexArray";

		/// <summary>
		/// Modulation array
		/// </summary>
		public const string ModulationArray = Prefix + "ModulationArray";

		/// <summary>
		/// Boost level array
		/// </summary>
		public const string ModBoostLvlArray = Prefix + "ModBoostLvlArray";

		/// <summary>
		/// Recorded the resource allocation count when saved
		/// </summary>
		public const string ResourceAllocCountSaved = Prefix + "ResourceAllocCountSaved";

		/// <summary>
		/// Recorded the resource type array when saved
		/// </summary>
		public const string ResourceTypeArraySaved = Prefix + "ResourceTypeArraySaved";

		/// <summary>
		/// Recorded the symbol index number array when saved
		/// </summary>
		public const string SymbolIndexArraySaved = Prefix + "SymbolIndexArraySaved";

		/// <summary>
		/// Recorded the subcarrier index array when saved
		/// </summary>
		public const string SubcarrIndexArraySaved = Prefix + "SubcarrIndexArraySaved";

		/// <summary>
		/// Recorded the modulation array when saved
		/// </summary>
		public const string ModulationArraySaved = Prefix + "ModulationArraySaved";

		/// <summary>
		/// Recorded the boost level array when saved
		/// </summary>
		public const string ModBoostLvlArraySaved = Prefix + "ModBoostLvlArraySaved";

		/// <summary>
		/// User allocation count
		/// </summary>
		public const string UserAllocCount = Prefix + "UserAllocCount";

		/// <summary>
		/// User name array
		/// </summary>
		public const string UserArray = Prefix + "UsersArray";

		/// <summary>
		/// User symbol index array
		/// </summary>
		public const string UserSymbolIndexArray = Prefix + "UserSymbolIndexArray";

		/// <summary>
		/// User subcarrier index array
		/// </summary>
		public const string UserSubcarrIndexArray = Prefix + "UserSubcarrIndexArray";

		/// <summary>
		/// User boosted level array
		/// </summary>
		public const string UserBoostLvlArray = Prefix + "UserBoostLvlArray";

		/// <summary>
		/// Recorded the user allocation count when saved
		/// </summary>
		public const string UserAllocCountSaved = Prefix + "UserAllocCountSaved";

		/// <summary>
		/// Recorded the user name array when saved
		/// </summary>
		public const string UserArraySaved = Prefix + "UsersArraySaved";

		/// <summary>
		/// Recorded the user symbol index array when saved
		/// </summary>
		public const string UserSymbolIndexArraySaved = Prefix + "UserSymbolIndexArraySaved";

		/// <summary>
		/// Recorded the user subcarrier index array when saved
		/// </summary>
		public const string UserSubcarrIndexArraySaved = Prefix + "UserSubcarrIndexArraySaved";

		/// <summary>
		/// Recorded the boosted level array when saved
		/// </summary>
		public const string UserBoostLvlArraySaved = Prefix + "UserBoostLvlArraySaved";

		/// <summary>
		/// Component carrier  frequency offsets
		/// </summary>
		public const string ComponentCarrierFreqOffsetArray = "ComponentCarrierFreqOffsetArray";

		/// <summary>
		/// Component carrier bandwidths
		/// </summary>
		public const string ComponentCarrierBWArray = "ComponentCarrierBWArray";

		/// <summary>
		/// Component carrier invert spectrum
		/// </summary>
		public const string ComponentCarrierInvertSpectrumArray = "ComponentCarrierInvertSpectrumArray";

		/// <summary>
		/// Indicate which component carrier is to be measured
		/// </summary>
		public const string MeasureCarrier = "MeasureCarrier";

		/// <summary>
		/// Indicate which component carrier is selected now
		/// </summary>
		public const string SelectedComponentCarrier = "SelectedComponentCarrier";

		/// <summary>
		/// Import component carrier
		/// </summary>
		public const string ImportComponentCarrier = "ImportComponentCarrier";

		/// <summary>
		/// Indicate which type of demod info to recall
		/// </summary>
		public const string RecallDemodInfoDataType = "RecallDemodInfoDataType";

		/// <summary>
		/// Indicate which type of demod info to save
		/// </summary>
		public const string SaveDemodInfoDataType = "SaveDemodInfoDataType";

		/// <summary>
		/// User count
		/// </summary>
		public const string ResUsers = "ResUsers";

		/// <summary>
		/// Rf envelope trace length
		/// </summary>
		public const string ResRfEnvelopeTraceLength = "ResRfEnvelopeTraceLength";

		/// <summary>
		/// Raw I and Q data
		/// </summary>
		public const string ResIqRawDataEnvelopeV = "ResIqRawDataEnvelopeV";

		/// <summary>
		/// Describes signal 
		/// </summary>
		public const string ResBurstInfoV = "ResBurstInfoV";

		/// <summary>
		/// Measured I and Q data
		/// </summary>
		public const string ResIqMeasDataV = "ResIqMeasDataV";

		/// <summary>
		/// I measured data
		/// </summary>
		public const string ResIMeasDataV = "ResIMeasDataV";

		/// <summary>
		/// Q measured data
		/// </summary>
		public const string ResQMeasDataV = "ResQMeasDataV";

		/// <summary>
		/// Ideal I and Q data
		/// </summary>
		public const string ResIqRefDataV = "ResIqRefDataV";

		/// <summary>
		/// Ideal I data
		/// </summary>
		public const string ResIRefDataV = "ResIRefDataV";

		/// <summary>
		/// Ideal Q data
		/// </summary>
		public const string ResQRefDataV = "ResQRefDataV";

		/// <summary>
		/// IQ error - RMS EVM summary
		/// </summary>
		public const string ResRmsEvm = "ResRmsEvm";

		/// <summary>
		/// IQ error - peak EVM summary
		/// </summary>
		public const string ResPkEvm = "ResPkEvm";

		/// <summary>
		/// IQ error - pilot EVM summary
		/// </summary>
		public const string ResPilotEvm = "ResPilotEvm";

		/// <summary>
		/// IQ error - data EVM summary
		/// </summary>
		public const string ResDataEvm = "ResDataEvm";

		/// <summary>
		/// IQ error - preamble EVM summary
		/// </summary>
		public const string ResPmblEvm = "ResPbmlEvm";

		/// <summary>
		/// Signal error - frequency error
		/// </summary>
		public const string ResFreqError = "ResFreqError";

		/// <summary>
		/// Signal error - symbol clock error
		/// </summary>
		public const string ResSymClkError = "ResSymClkError";

		/// <summary>
		/// Signal error - Common phase error
		/// </summary>
		public const string ResCpe = "ResCpe";

		/// <summary>
		/// Signal error - Sync correlation metric
		/// </summary>
		public const string ResSyncCorrection = "ResSyncCorrection";

		/// <summary>
		/// TDMA error - Offset (V)
		/// </summary>
		public const string ResIqOffset = "ResIqOffset";

		/// <summary>
		/// TDMA error - Quadrature error
		/// </summary>
		public const string ResIqQuadError = "ResIqQuadError";

		/// <summary>
		/// TDMA error - gain imbalance
		/// </summary>
		public const string ResIqGainImb = "ResIqGainImb";

		/// <summary>
		/// TDMA error - Time skew
		/// </summary>
		public const string ResIqTimeSkew = "ResIqTimeSkew";
		#endregion
	}
}
