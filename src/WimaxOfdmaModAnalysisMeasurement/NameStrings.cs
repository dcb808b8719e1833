/*
 * Supplies the string keys for the WiMAX OFDMA modulation analysis measurement: display axis
 * settings, setup parameters, measurement UI values, marker positions, result fields and
 * processing options. The class holds only public const string fields, with no methods and no
 * state, so callers refer to a key by field and a misspelled field name fails to compile instead
 * of quietly missing. C# inlines const values into each assembly that references them, so a
 * changed value reaches a consumer only after that consumer is rebuilt. Most values equal their
 * field names, but some differ, and the value alone is the key text.
 */
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	/// <summary>
	/// Helper File to remove hard coded strings.
	/// Note: Registers shall not contain any "/" sign!
	/// </summary>
	public class NameStrings
	{
		// ************************************************************************************
		// General Meas Settings
		// ************************************************************************************
		public const string IsResultsUpdated = "IsResultsUpdated";
		// ************************************************************************************

		// ************************************************************************************
		// Ui/X
		// ************************************************************************************
		public const string XRefValueErrVsSubcarr = "XRefValueErrVsSubcarr";
		/// <summary>
		/// X axis reference values. Four groups (RefValue, ScaleDiv, RefPosition, AutoScaling) each
		/// use the same seven view suffixes: ErrVsSubcarr, ErrVsSymbol, PowerVsSubcarr,
		/// PowerVsSymbol, AbsFlatness, DiffFlatness and PowerVsTime. Adding a view therefore needs
		/// one new key in each of the four groups.
		/// </summary>
		public const string XRefValueErrVsSymbol = "XRefValueErrVsSymbol";
		public const string XRefValuePowerVsSubcarr = "XRefValuePowerVsSubcarr";
		public const string XRefValuePowerVsSymbol = "XRefValuePowerVsSymbol";
		public const string XRefValueAbsFlatness = "XRefValueAbsFlatness";
		public const string XRefValueDiffFlatness = "XRefValueDiffFlatness";
		public const string XRefValuePowerVsTime = "XRefValuePowerVsTime";

		/// <summary>
		/// X scale-per-division keys, with the same seven view suffixes in the same order as the
		/// reference value group above. The fixed layout makes a missing view easy to spot.
		/// </summary>
		public const string XScaleDivErrVsSubcarr = "XScaleDivErrVsSubcarr";
		public const string XScaleDivErrVsSymbol = "XScaleDivErrVsSymbol";
		public const string XScaleDivPowerVsSubcarr = "XScaleDivPowerVsSubcarr";
		public const string XScaleDivPowerVsSymbol = "XScaleDivPowerVsSymbol";
		public const string XScaleDivAbsFlatness = "XScaleDivAbsFlatness";
		public const string XScaleDivDiffFlatness = "XScaleDivDiffFlatness";
		public const string XScaleDivPowerVsTime = "XScaleDivPowerVsTime";

		/// <summary>
		/// X reference position keys, one per view. They follow the same suffix order as the
		/// RefValue and ScaleDiv groups.
		/// </summary>
		public const string XRefPositionErrVsSubcarr = "XRefPositionErrVsSubcarr";
		public const string XRefPositionErrVsSymbol = "XRefPositionErrVsSymbol";
		public const string XRefPositionPowerVsSubcarr = "XRefPositionPowerVsSubcarr";
		public const string XRefPositionPowerVsSymbol = "XRefPositionPowerVsSymbol";
		public const string XRefPositionAbsFlatness = "XRefPositionAbsFlatness";
		public const string XRefPositionDiffFlatness = "XRefPositionDiffFlatness";
		public const string XRefPositionPowerVsTime = "XRefPositionPowerVsTime";

		/// <summary>
		/// X auto-scaling keys, one per view. They complete the four-by-seven grid of X axis keys.
		/// </summary>
		public const string XAutoScalingErrVsSubcarr = "XAutoScalingErrVsSubcarr";
		public const string XAutoScalingErrVsSymbol = "XAutoScalingErrVsSymbol";
		public const string XAutoScalingPowerVsSubcarr = "XAutoScalingPowerVsSubcarr";
		public const string XAutoScalingPowerVsSymbol = "XAutoScalingPowerVsSymbol";
		public const string XAutoScalingAbsFlatness = "XAutoScalingAbsFlatness";
		public const string XAutoScalingDiffFlatness = "XAutoScalingDiffFlatness";
		public const string XAutoScalingPowerVsTime = "XAutoScalingPowerVsTime";

		/// <summary>
		/// Span has neither an axis prefix nor a view suffix, unlike every other X key. Minimum and
		/// maximum keys exist only for the PowerVsTime view; none of the other six views has one.
		/// </summary>
		public const string Span = "Span";
		public const string XMinimumPowerVsTime = "XMinimumPowerVsTime";
		public const string XMaximumPowerVsTime = "XMaximumPowerVsTime";
		// ************************************************************************************

		// ************************************************************************************
		// Ui/Y
		// ************************************************************************************
		public const string YRefValueLinErrVsSubcarr = "YRefValueLinErrVsSubcarr";
		/// <summary>
		/// Y axis keys come in groups of eleven, not seven. Each error view is split into Lin and
		/// Log variants, and the flatness views are spelled Absolute and Differential instead of
		/// the Abs and Diff used on the X side. An X key and a Y key for the same view therefore
		/// cannot be built from one shared suffix string.
		/// </summary>
		public const string YRefValueLogErrVsSubcarr = "YRefValueLogErrVsSubcarr";
		public const string YRefValueLinErrVsSymbol = "YRefValueLinErrVsSymbol";
		public const string YRefValueLogErrVsSymbol = "YRefValueLogErrVsSymbol";
		public const string YRefValuePowerVsSubcarr = "YRefValuePowerVsSubcarr";
		public const string YRefValuePowerVsSymbol = "YRefValuePowerVsSymbol";
		public const string YRefValueAbsoluteFlatness = "YRefValueAbsoluteFlatness";
		public const string YRefValueDifferentialFlatness = "YRefValueDifferentialFlatness";
		/// <summary>
		/// The absolute power view has three Y variants: TimeSpectrum, Time and Spectrum. Each of
		/// the four Y groups carries all three, while the X side has only a single PowerVsTime key.
		/// </summary>
		public const string YRefValueAbsolutePowerVsTimeSpectrum = "YRefValueAbsolutePowerVsTimeSpectrum";
		public const string YRefValueAbsolutePowerVsTime = "YRefValueAbsolutePowerVsTime";
		public const string YRefValueAbsolutePowerVsSpectrum = "YRefValueAbsolutePowerVsSpectrum";

		public const string YScaleDivLinErrVsSubcarr = "YScaleDivLinErrVsSubcarr";
		/// <summary>
		/// The Log and Lin error keys alternate in the same order in every Y group, so their
		/// positions line up across groups.
		/// </summary>
		public const string YScaleDivLogErrVsSubcarr = "YScaleDivLogErrVsSubcarr";
		public const string YScaleDivLinErrVsSymbol = "YScaleDivLinErrVsSymbol";
		public const string YScaleDivLogErrVsSymbol = "YScaleDivLogErrVsSymbol";
		public const string YScaleDivPowerVsSubcarr = "YScaleDivPowerVsSubcarr";
		public const string YScaleDivPowerVsSymbol = "YScaleDivPowerVsSymbol";
		public const string YScaleDivAbsoluteFlatness = "YScaleDivAbsoluteFlatness";
		public const string YScaleDivDifferentialFlatness = "YScaleDivDifferentialFlatness";
		public const string YScaleDivAbsolutePowerVsTimeSpectrum = "YScaleDivAbsolutePowerVsTimeSpectrum";
		public const string YScaleDivAbsolutePowerVsTime = "YScaleDivAbsolutePowerVsTime";
		/// <summary>
		/// The value ends in "Spectum", not the "Spectrum" in the field name. Any code that matches
		/// on the text must use the value exactly as written. Renaming the value would break those
		/// matches.
		/// </summary>
		public const string YScaleDivAbsolutePowerVsSpectrum = "YScaleDivAbsolutePowerVsSpectum";

		public const string YRefPositionLinErrVsSubcarr = "YRefPositionLinErrVsSubcarr";
		public const string YRefPositionLogErrVsSubcarr = "YRefPositionLogErrVsSubcarr";
		public const string YRefPositionLinErrVsSymbol = "YRefPositionLinErrVsSymbol";
		public const string YRefPositionLogErrVsSymbol = "YRefPositionLogErrVsSymbol";
		public const string YRefPositionPowerVsSubcarr = "YRefPositionPowerVsSubcarr";
		public const string YRefPositionPowerVsSymbol = "YRefPositionPowerVsSymbol";
		/// <summary>
		/// Y reference position keys follow the same eleven-entry order as the RefValue and
		/// ScaleDiv Y groups.
		/// </summary>
		public const string YRefPositionAbsoluteFlatness = "YRefPositionAbsoluteFlatness";
		public const string YRefPositionDifferentialFlatness = "YRefPositionDifferentialFlatness";
		public const string YRefPositionAbsolutePowerVsTimeSpectrum = "YRefPositionAbsolutePowerVsTimeSpectrum";
		public const string YRefPositionAbsolutePowerVsTime = "YRefPositionAbsolutePowerVsTime";
		public const string YRefPositionAbsolutePowerVsSpectrum = "YRefPositionAbsolutePowerVsSpectrum";

		public const string YAutoScalingLinErrVsSubcarr = "YAutoScalingLinErrVsSubcarr";
		public const string YAutoScalingLogErrVsSubcarr = "YAutoScalingLogErrVsSubcarr";
		public const string YAutoScalingLinErrVsSymbol = "YAutoScalingLinErrVsSymbol";
		public const string YAutoScalingLogErrVsSymbol = "YAutoScalingLogErrVsSymbol";
		public const string YAutoScalingPowerVsSubcarr = "YAutoScalingPowerVsSubcarr";
		public const string YAutoScalingPowerVsSymbol = "YAutoScalingPowerVsSymbol";
		/// <summary>
		/// Y auto-scaling keys complete the four-by-eleven grid of Y axis keys.
		/// </summary>
		public const string YAutoScalingAbsoluteFlatness = "YAutoScalingAbsoluteFlatness";
		public const string YAutoScalingDifferentialFlatness = "YAutoScalingDifferentialFlatness";
		public const string YAutoScalingAbsolutePowerVsTimeSpectrum = "YAutoScalingAbsolutePowerVsTimeSpectrum";
		public const string YAutoScalingAbsolutePowerVsTime = "YAutoScalingAbsolutePowerVsTime";
		public const string YAutoScalingAbsolutePowerVsSpectrum = "YAutoScalingAbsolutePowerVsSpectrum";

		/// <summary>
		/// Scale type keys exist only for the two error views. They spell "Subcarrier" in full,
		/// while the other axis keys shorten it to "Subcarr".
		/// </summary>
		public const string YScaleTypeErrVsSubcarrier = "YScaleTypeErrVsSubcarrier";
		public const string YScaleTypeErrVsSymbol = "YScaleTypeErrVsSymbol";

		// ************************************************************************************

		// ************************************************************************************
		// Setup Settings 
		// ************************************************************************************
		public const string SetupInfoBw = "SetupInfoBw";
		/// <summary>
		/// Setup keys follow a frequent pattern: a value key paired with a matching key that ends
		/// in "State".
		/// </summary>
		public const string SetupCaptureInterval = "SetupCaptureInterval";
		public const string SetupMeasOffset = "SetupMeasOffset";
		/// <summary>
		/// The RMS RCE group has an overall state key, a composite limit with its own state, and
		/// one limit key per modulation and rate below.
		/// </summary>
		public const string SetupRmsRceLimitState = "SetupRmsRceLimitState";
		public const string SetupRmsRceCompositeLimit = "SetupRmsRceCompositeLimit";
		public const string SetupRmsRceCompositeLimitState = "SetupRmsRceCompositeLimitState";
		/// <summary>
		/// Seven per-modulation RMS RCE limits: QPSK 1by2 and 3by4, 16QAM 1by2 and 3by4, and 64QAM
		/// 1by2, 2by3 and 3by4. Writing each rate with "by" keeps these keys free of a slash.
		/// </summary>
		public const string SetupRmsRceQpsk1by2Limit = "SetupRmsRceQpsk1by2Limit";
		public const string SetupRmsRceQpsk3by4Limit = "SetupRmsRceQpsk3by4Limit";
		public const string SetupRmsRce16Qam1by2Limit = "SetupRmsRce16Qam1by2Limit";
		public const string SetupRmsRce16Qam3by4Limit = "SetupRmsRce16Qam3by4Limit";
		public const string SetupRmsRce64Qam1by2Limit = "SetupRmsRce64Qam1by2Limit";
		public const string SetupRmsRce64Qam2by3Limit = "SetupRmsRce64Qam2by3Limit";
		public const string SetupRmsRce64Qam3by4Limit = "SetupRmsRce64Qam3by4Limit";
		/// <summary>
		/// Peak RCE, pilot RCE, frequency error, time offset and IQ offset each have a Limit key
		/// followed by a LimitState key.
		/// </summary>
		public const string SetupPeakRceLimit = "SetupPeakRceLimit";
		public const string SetupPeakRceLimitState = "SetupPeakRceLimitState";
		public const string SetupPilotRceLimit = "SetupPilotRceLimit";
		public const string SetupPilotRceLimitState = "SetupPilotRceLimitState";
		public const string SetupFreqErrLimit = "SetupFreqErrLimit";
		public const string SetupFreqErrLimitState = "SetupFreqErrLimitState";
		public const string SetupTimeOffsetLimit = "SetupTimeOffsetLimit";
		public const string SetupTimeOffsetLimitState = "SetupTimeOffsetLimitState";
		public const string SetupIqOffsetLimit = "SetupIqOffsetLimit";
		public const string SetupIqOffsetLimitState = "SetupIqOffsetLimitState";
		/// <summary>
		/// The absolute spectral flatness block holds an offset, a state, start and stop
		/// subcarriers and a side, followed by upper and lower mask groups. The differential block
		/// further down mirrors this layout key for key.
		/// </summary>
		public const string SetupAbsSpecOffset = "SetupAbsSpecOffset";
		public const string SetupAbsSpecState = "SetupAbsSpecState";
		public const string SetupAbsSpecStartSubCarrier = "SetupAbsSpecStartSubCarrier";
		public const string SetupAbsSpecStopSubCarrier = "SetupAbsSpecStopSubCarrier";
		public const string SetupAbsSpecSide = "SetupAbsSpecSide";
		/// <summary>
		/// Each mask has four keys: Start, State, Stop, and StopAuto, which is an Auto companion to
		/// Stop. The upper mask set comes first and the lower mask set repeats it.
		/// </summary>
		public const string SetupAbsSpecUpperMaskStart = "SetupAbsSpecUpperMaskStart";
		public const string SetupAbsSpecUpperMaskState = "SetupAbsSpecUpperMaskState";
		public const string SetupAbsSpecUpperMaskStop = "SetupAbsSpecUpperMaskStop";
		public const string SetupAbsSpecUpperMaskStopAuto = "SetupAbsSpecUpperMaskStopAuto";
		public const string SetupAbsSpecLowerMaskStart = "SetupAbsSpecLowerMaskStart";
		public const string SetupAbsSpecLowerMaskState = "SetupAbsSpecLowerMaskState";
		public const string SetupAbsSpecLowerMaskStop = "SetupAbsSpecLowerMaskStop";
		public const string SetupAbsSpecLowerMaskStopAuto = "SetupAbsSpecLowerMaskStopAuto";
		/// <summary>
		/// This differential flatness block uses the same fourteen suffixes in the same order as
		/// the absolute block above. Adding a key to one block usually means adding the matching
		/// key to the other.
		/// </summary>
		public const string SetupDiffSpecOffset = "SetupDiffSpecOffset";
		public const string SetupDiffSpecState = "SetupDiffSpecState";
		public const string SetupDiffSpecStartSubCarrier = "SetupDiffSpecStartSubCarrier";
		public const string SetupDiffSpecStopSubCarrier = "SetupDiffSpecStopSubCarrier";
		public const string SetupDiffSpecSide = "SetupDiffSpecSide";
		public const string SetupDiffSpecUpperMaskStart = "SetupDiffSpecUpperMaskStart";
		public const string SetupDiffSpecUpperMaskState = "SetupDiffSpecUpperMaskState";
		public const string SetupDiffSpecUpperMaskStop = "SetupDiffSpecUpperMaskStop";
		public const string SetupDiffSpecUpperMaskStopAuto = "SetupDiffSpecUpperMaskStopAuto";
		public const string SetupDiffSpecLowerMaskStart = "SetupDiffSpecLowerMaskStart";
		public const string SetupDiffSpecLowerMaskState = "SetupDiffSpecLowerMaskState";
		public const string SetupDiffSpecLowerMaskStop = "SetupDiffSpecLowerMaskStop";
		public const string SetupDiffSpecLowerMaskStopAuto = "SetupDiffSpecLowerMaskStopAuto";
		/// <summary>
		/// Burst map keys: the map selection, a custom map name, coding type auto-detection, and
		/// the DIUC and UIUC profile keys.
		/// </summary>
		public const string SetupBurstMapSelect = "SetupBurstMapSelect";
		public const string SetupCustomMapName = "SetupCustomMapName";
		public const string SetupAutoDetectCodingType = "SetupAutoDetectCodingType";
		public const string SetupDiucProfiles = "SetupDiucProfiles";
		public const string SetupUiucProfiles = "SetupUiucProfiles";

        public const string SetupBurstAnalysisMethod = "SetupBurstAnalysisMethod";
		public const string SetupUseDefinedBoostingLevel = "SetupUseDefinedBoostingLevel";
		/// <summary>
		/// Zone keys: offset and interval each come with an Auto companion key, and the zone number
		/// has none.
		/// </summary>
		public const string SetupZoneNumber = "SetupZoneNumber";
		public const string SetupZoneOffset = "SetupZoneOffset";
		public const string SetupZoneOffsetAuto = "SetupZoneOffsetAuto";
		public const string SetupZoneInterval = "SetupZoneInterval";
		public const string SetupZoneIntervalAuto = "SetupZoneIntervalAuto";
		public const string SetupDataBurstSelect = "SetupDataBurstSelect";
		/// <summary>
		/// These two keys use a Panel prefix even though they sit among the Setup keys. A search by
		/// the Setup prefix alone will not find them.
		/// </summary>
		public const string PanelDataBurstSelectIndex = "PanelDataBurstSelectIndex";
		public const string PanelDataBurstSelectState = "PanelDataBurstSelectState";
		/// <summary>
		/// Single burst parameters come in Bs and Ms pairs: subchannel offset and interval, symbol
		/// offset and interval, shape, and modulation type. The uniform zone modulation type below
		/// follows the same pairing.
		/// </summary>
		public const string SetupSingleBurstSubChanOffsetBs = "SetupSingleBurstSubChanOffsetBs";
		public const string SetupSingleBurstSubChanOffsetMs = "SetupSingleBurstSubChanOffsetMs";
		public const string SetupSingleBurstSubChanIntervalBs = "SetupSingleBurstSubChanIntervalBs";
		public const string SetupSingleBurstSubChanIntervalMs = "SetupSingleBurstSubChanIntervalMs";
		public const string SetupSingleBurstSymbolOffsetBs = "SetupSingleBurstSymbolOffsetBs";
		public const string SetupSingleBurstSymbolOffsetMs = "SetupSingleBurstSymbolOffsetMs";
		public const string SetupSingleBurstSymbolIntervalBs = "SetupSingleBurstSymbolIntervalBs";
		public const string SetupSingleBurstSymbolIntervalMs = "SetupSingleBurstSymbolIntervalMs";
		public const string SetupSingleBurstShapeBs = "SetupSingleBurstShapeBs";
		public const string SetupSingleBurstShapeMs = "SetupSingleBurstShapeMs";
		public const string SetupSingleBurstModTypeBs = "SetupSingleBurstModTypeBs";
		public const string SetupSingleBurstModTypeMs = "SetupSingleBurstModTypeMs";
		public const string SetupUniformZoneModTypeBs = "SetupUniformZoneModTypeBs";
		public const string SetupUniformZoneModTypeMs = "SetupUniformZoneModTypeMs";
		public const string SetupSpecFlatnessMeasInterval = "SetupSpecFlatnessMeasInterval";
		/// <summary>
		/// The preamble index has a separate Use key. The index key and the flag are stored under
		/// different names.
		/// </summary>
		public const string SetupPreambleIndex = "SetupPreambleIndex";
		public const string SetupUsePreambleIndex = "SetupUsePreambleIndex";
		public const string SetupIDCell = "SetupIDCell";
		public const string SetupSegment = "SetupSegment";
		/// <summary>
		/// The value reads "SubChan" here. The matching Mui key further down reads "Subch", so the
		/// two keys have different text.
		/// </summary>
		public const string SetupSubChanGroupBitMask = "SetupSubChanGroupBitMask";
		public const string SetupPermBase = "SetupPermBase";
		public const string SetupPilotInRceResult = "SetupPilotInRceResult";
		public const string SetupSpectrumInvertion = "SetupSpectrumInvertion";
		public const string SetupSymbolTimingAdjust = "SetupSymbolTimingAdjust";
		public const string SetupPilotTrackAmplitude = "SetupPilotTrackAmplitude";
		public const string SetupPilotTrackPhase = "SetupPilotTrackPhase";
		public const string SetupPilotTrackTiming = "SetupPilotTrackTiming";
		public const string SetupUseEqSmoothing = "SetupUseEqSmoothing";
		public const string SetupEqSmoothingAlpha = "SetupEqSmoothingAlpha";
		public const string SetupEqualizerTraining = "SetupEqualizerTraining";
		public const string SetupIqMismatchCompensation = "SetupIqMismatchCompensation";
		public const string SetupMultiChannelFilter = "SetupMultiChannelFilter";
		/// <summary>
		/// These keys carry a Scpi infix and hold a burst count and a selected burst number.
		/// </summary>
		public const string SetupScpiNumberOfBursts = "SetupScpiNumberOfBursts";
		public const string SetupScpiSelectedBurstNumber = "SetupScpiSelectedBurstNumber";
		public const string SetupActualMeasRange = "SetupActualMeasRange";
		public const string SetupSamplingInterval = "SetupSamplingInterval";
		/// <summary>
		/// This key uses a Physics prefix instead of Setup. It is a separate key from
		/// SetupSamplingInterval.
		/// </summary>
		public const string PhysicsSamplingInterval = "PhysicsSamplingInterval";
		/// <summary>
		/// The measurement region is described twice: as offset and interval in symbols, and as
		/// offset and interval in time.
		/// </summary>
		public const string ParamRegionOffsetInSymbol = "ParamRegionOffsetInSymbol";
		public const string ParamRegionIntervalInSymbol = "ParamRegionIntervalInSymbol";
		public const string ParamRegionOffsetInTime = "ParamRegionOffsetInTime";
		public const string ParamRegionIntervalInTime = "ParamRegionIntervalInTime";
		// ************************************************************************************

		// ************************************************************************************
		// Meas UI Settings
		// ************************************************************************************
		public const string MuiAbsOffsetState = "MuiAbsOffsetState";
		public const string MuiAbsOffsetStart = "MuiAbsOffsetStart";
		public const string MuiAbsOffsetStop = "MuiAbsOffsetStop";
		public const string MuiAbsOffsetSide = "MuiAbsOffsetSide";
		public const string MuiAbsUpperMaskStart = "MuiAbsUpperMaskStart";
		/// <summary>
		/// The value is "MuiAbsUpperMaskStartState", not the field name. The other three mask State
		/// fields here also hold values ending in "MaskStartState".
		/// </summary>
		public const string MuiAbsUpperMaskState = "MuiAbsUpperMaskStartState";
		public const string MuiAbsUpperMaskStop = "MuiAbsUpperMaskStop";
		public const string MuiAbsUpperMaskStopAuto = "MuiAbsUpperMaskStopAuto";
		public const string MuiAbsLowerMaskStart = "MuiAbsLowerMaskStart";
		public const string MuiAbsLowerMaskState = "MuiAbsLowerMaskStartState";
		public const string MuiAbsLowerMaskStop = "MuiAbsLowerMaskStop";
		public const string MuiAbsLowerMaskStopAuto = "MuiAbsLowerMaskStopAuto";
		public const string MuiDiffOffsetState = "MuiDiffOffsetState";
		public const string MuiDiffOffsetStart = "MuiDiffOffsetStart";
		public const string MuiDiffOffsetStop = "MuiDiffOffsetStop";
		public const string MuiDiffOffsetSide = "MuiDiffOffsetSide";
		public const string MuiDiffUpperMaskStart = "MuiDiffUpperMaskStart";
		public const string MuiDiffUpperMaskState = "MuiDiffUpperMaskStartState";
		public const string MuiDiffUpperMaskStop = "MuiDiffUpperMaskStop";
		public const string MuiDiffUpperMaskStopAuto = "MuiDiffUpperMaskStopAuto";
		public const string MuiDiffLowerMaskStart = "MuiDiffLowerMaskStart";
		/// <summary>
		/// For the differential lower mask the field itself is named MuiDiffLowerMaskStartState.
		/// The other three mask state fields drop "Start" from the field name, though their values
		/// keep it.
		/// </summary>
		public const string MuiDiffLowerMaskStartState = "MuiDiffLowerMaskStartState";
		public const string MuiDiffLowerMaskStop = "MuiDiffLowerMaskStop";
		public const string MuiDiffLowerMaskStopAuto = "MuiDiffLowerMaskStopAuto";
		public const string MuiSubchGroupBitMask = "MuiSubchGroupBitMask";
		// ************************************************************************************

		// ************************************************************************************
		// Marker Settings
		// ************************************************************************************
		public const string MarkerXSubCarrier = "MarkerXSubCarrier";
		/// <summary>
		/// Marker keys come in two forms: one for the subcarrier axis and one for the symbol axis.
		/// </summary>
		public const string MarkerXSymbol = "MarkerXSymbol";
		// ************************************************************************************

		// ************************************************************************************
		// Result Fields
		// ************************************************************************************
		// Results fields are not allowed to contain a "/" sign
		// ************************************************************************************
		public const string ResRmsRce = "ResRmsRce";
		/// <summary>
		/// Most scalar results come as a set of four keys: the current value plus Avg, Max and SD
		/// (or Sd) variants. The suffix casing varies between groups and is part of the key text.
		/// </summary>
		public const string ResRmsRceAvg = "ResRmsRceAvg";
		public const string ResRmsRceMax = "ResRmsRceMax";
		public const string ResRmsRceSD = "ResRmsRceSD";
		public const string ResRmsEvm = "ResRmsEvm";
		public const string ResRmsEvmAvg = "ResRmsEvmAvg";
		public const string ResRmsEvmMax = "ResRmsEvmMax";
		/// <summary>
		/// The value ends in "EVMSD", with different casing from the field name. Any text match
		/// must use the value as written.
		/// </summary>
		public const string ResRmsEvmSD = "ResRmsEVMSD";
		public const string ResPkRce = "ResPkRce";
		public const string ResPkRceAvg = "ResPkRceAvg";
		public const string ResPkRceMax = "ResPkRceMax";
		public const string ResPkRceSD = "ResPkRceSD";
		public const string ResPkEvm = "ResPkEvm";
		public const string ResPkEvmAvg = "ResPkEvmAvg";
		public const string ResPkEvmMax = "ResPkEvmMax";
		public const string ResPkEvmSD = "ResPkEvmSD";
		/// <summary>
		/// Peak RCE positions are split into carrier and symbol keys. Each has only a Max variant,
		/// not the full four-key set.
		/// </summary>
		public const string ResPkRcePosCarr = "ResPkRcePosCarr";
		public const string ResPkRcePosCarrMax = "ResPkRcePosCarrMax";
		public const string ResPkRcePosSymb = "ResPkRcePosSymb";
		public const string ResPkRcePosSymbMax = "ResPkRcePosSymbMax";
		public const string ResRmsPilotRce = "ResRmsPilotRce";
		public const string ResRmsPilotRceAvg = "ResRmsPilotRceAvg";
		public const string ResRmsPilotRceMax = "ResRmsPilotRceMax";
		public const string ResRmsPilotRceSD = "ResRmsPilotRceSD";
		public const string ResRmsPilotEvm = "ResRmsPilotEvm";
		public const string ResRmsPilotEvmAvg = "ResRmsPilotEvmAvg";
		public const string ResRmsPilotEvmMax = "ResRmsPilotEvmMax";
		public const string ResRmsPilotEvmSD = "ResRmsPilotEvmSD";
		public const string ResRmsUnmodEvm = "ResRmsUnmodEvm";
		public const string ResRmsUnmodEvmAvg = "ResRmsUnmodEvmAvg";
		public const string ResRmsUnmodEvmMax = "ResRmsUnmodEvmMax";
		public const string ResRmsUnmodEvmSD = "ResRmsUnmodEvmSD";
		public const string ResRmsUnmodRce = "ResRmsUnmodRce";
		public const string ResRmsUnmodRceAvg = "ResRmsUnmodRceAvg";
		public const string ResRmsUnmodRceMax = "ResRmsUnmodRceMax";
		public const string ResRmsUnmodRceSD = "ResRmsUnmodRceSD";
		public const string ResRssi = "ResRssi";
		public const string ResRssiAvg = "ResRssiAvg";
		public const string ResRssiMax = "ResRssiMax";
		public const string ResRssiSD = "ResRssiSD";
		public const string ResFreqError = "ResFreqError";
		public const string ResFreqErrorAvg = "ResFreqErrorAvg";
		public const string ResFreqErrorMax = "ResFreqErrorMax";
		public const string ResFreqErrorSD = "ResFreqErrorSD";
		public const string ResIqOffset = "ResIqOffset";
		public const string ResIqOffsetAvg = "ResIqOffsetAvg";
		public const string ResIqOffsetMax = "ResIqOffsetMax";
		public const string ResIqOffsetSD = "ResIqOffsetSD";
		public const string ResIqTimingSkew = "ResIqTimingSkew";
		public const string ResIqTimingSkewAvg = "ResIqTimingSkewAvg";
		public const string ResIqTimingSkewMax = "ResIqTimingSkewMax";
		/// <summary>
		/// The IQ timing skew, quadrature error and gain imbalance groups end in "Sd", while most
		/// groups above end in "SD".
		/// </summary>
		public const string ResIqTimingSkewSd = "ResIqTimingSkewSd";
		public const string ResIqQuadErr = "ResIqQuadErr";
		public const string ResIqQuadErrAvg = "ResIqQuadErrAvg";
		public const string ResIqQuadErrMax = "ResIqQuadErrMax";
		public const string ResIqQuadErrSd = "ResIqQuadErrSd";
		public const string ResIqGainImb = "ResIqGainImb";
		public const string ResIqGainImbAvg = "ResIqGainImbAvg";
		public const string ResIqGainImbMax = "ResIqGainImbMax";
		public const string ResIqGainImbSd = "ResIqGainImbSd";
		public const string ResSymbClockErr = "ResSymbClockErr";
		public const string ResSymbClockErrAvg = "ResSymbClockErrAvg";
		public const string ResSymbClockErrMax = "ResSymbClockErrMax";
		public const string ResSymbClockErrSD = "ResSymbClockErrSD";
		public const string ResSyncCorr = "ResSyncCorr";
		public const string ResSyncCorrAvg = "ResSyncCorrAvg";
		public const string ResSyncCorrMax = "ResSyncCorrMax";
		public const string ResSyncCorrSD = "ResSyncCorrSD";
		public const string ResTimeOffset = "ResTimeOffset";
		public const string ResTimeOffsetAvg = "ResTimeOffsetAvg";
		public const string ResTimeOffsetMax = "ResTimeOffsetMax";
		public const string ResTimeOffsetSD = "ResTimeOffsetSD";
		/// <summary>
		/// This Valid key has no Avg, Max or SD companions, unlike the rest of the time offset
		/// group.
		/// </summary>
		public const string ResTimeOffsetValid = "ResTimeOffsetValid";
		public const string ResTotalPower = "ResTotalPower";
		public const string ResTotalPowerAvg = "ResTotalPowerAvg";
		public const string ResTotalPowerMax = "ResTotalPowerMax";
		public const string ResTotalPowerSD = "ResTotalPowerSD";
		public const string ResPmblRce = "ResPmblRce";
		public const string ResPmblRceAvg = "ResPmblRceAvg";
		public const string ResPmblRceMax = "ResPmblRceMax";
		public const string ResPmblRceSd = "ResPmblRceSd";
		/// <summary>
		/// Preamble RCE has a second four-key set with an IndB infix, separate from the set
		/// directly above.
		/// </summary>
		public const string ResPmblRceIndB = "ResPmblRceIndB";
		public const string ResPmblRceIndBAvg = "ResPmblRceIndBAvg";
		public const string ResPmblRceIndBMax = "ResPmblRceIndBMax";
		public const string ResPmblRceIndBSd = "ResPmblRceIndBSd";
		/// <summary>
		/// Preamble PCINR has R1 and R3 variants, each with its own Avg, Max and Sd keys.
		/// </summary>
		public const string ResPmblPcinrR1 = "ResPmblPcinrR1";
		public const string ResPmblPcinrR1Avg = "ResPmblPcinrR1Avg";
		public const string ResPmblPcinrR1Max = "ResPmblPcinrR1Max";
		public const string ResPmblPcinrR1Sd = "ResPmblPcinrR1Sd";
		public const string ResPmblPcinrR3 = "ResPmblPcinrR3";
		public const string ResPmblPcinrR3Avg = "ResPmblPcinrR3Avg";
		public const string ResPmblPcinrR3Max = "ResPmblPcinrR3Max";
		public const string ResPmblPcinrR3Sd = "ResPmblPcinrR3Sd";
		public const string ResPmblBoosting = "ResPmblBoosting";
		public const string ResPmblBoostingAvg = "ResPmblBoostingAvg";
		public const string ResPmblBoostingMax = "ResPmblBoostingMax";
		public const string ResPmblBoostingSd = "ResPmblBoostingSd";
		public const string ResPmblNumOfErrors = "ResPmblNumOfErrors";
		public const string ResPmblNumOfErrorsAvg = "ResPmblNumOfErrorsAvg";
		public const string ResPmblNumOfErrorsMax = "ResPmblNumOfErrorsMax";
		public const string ResPmblNumOfErrorsSd = "ResPmblNumOfErrorsSd";
		/// <summary>
		/// These two keys are single values with no statistic variants.
		/// </summary>
		public const string ResMeanTransmitPower = "ResMeanTransmitPower";
		public const string ResNominalBwForDisplay = "ResNominalBwForDisplay";
		/// <summary>
		/// Absolute flatness extremes use the suffixes _dBm, _dBc, _dBLimit and _Index. The
		/// differential extremes below have _dB in place of _dBm and _dBc.
		/// </summary>
		public const string ResMaxAbsFlatness_dBm = "ResMaxAbsFlatness_dBm";
		public const string ResMaxAbsFlatness_dBc = "ResMaxAbsFlatness_dBc";
		public const string ResMaxAbsFlatness_dBLimit = "ResMaxAbsFlatness_dBLimit";
		public const string ResMaxAbsFlatness_Index = "ResMaxAbsFlatness_Index";
		public const string ResMinAbsFlatness_dBm = "ResMinAbsFlatness_dBm";
		public const string ResMinAbsFlatness_dBc = "ResMinAbsFlatness_dBc";
		public const string ResMinAbsFlatness_dBLimit = "ResMinAbsFlatness_dBLimit";
		public const string ResMinAbsFlatness_Index = "ResMinAbsFlatness_Index";
		public const string ResMaxDiffFlatness_dB = "ResMaxDiffFlatness_dB";
		public const string ResMaxDiffFlatness_dBLimit = "ResMaxDiffFlatness_dBLimit";
		public const string ResMaxDiffFlatness_Index = "ResMaxDiffFlatness_Index";
		public const string ResMinDiffFlatness_dB = "ResMinDiffFlatness_dB";
		public const string ResMinDiffFlatness_dBLimit = "ResMinDiffFlatness_dBLimit";
		public const string ResMinDiffFlatness_Index = "ResMinDiffFlatness_Index";
		/// <summary>
		/// The field name reads "Detcted" while the value reads "Detected". Callers must use the
		/// field, and text matches must use the value.
		/// </summary>
		public const string ResPrbsSeedDetcted = "ResPrbsSeedDetected";
		public const string ResPrbsSeed = "ResPrbsSeed";
		public const string ResCellId = "ResCellId";
		public const string ResSegment = "ResSegment";
		/// <summary>
		/// Map info and data burst format keys have no Res prefix, unlike the results around them.
		/// </summary>
		public const string DlMapInfo = "DlMapInfo";
		public const string UlMapInfo = "UlMapInfo";
		public const string DataBurstModFmt = "DataBurstModFmt";
		/// <summary>
		/// LimitTest keys include one for each limit that has a Setup...Limit key, such as RmsRce,
		/// PeakRce and PilotRce. There are also four flatness max and min keys, two preamble keys,
		/// and an overall LimitTest key with a data burst list.
		/// </summary>
		public const string LimitTest = "LimitTest";
		public const string LimitTestDataBurstList = "LimitTestDataBurstList";
		public const string LimitTestRmsRce = "LimitTestRmsRce";
		public const string LimitTestPeakRce = "LimitTestPeakRce";
		public const string LimitTestPilotRce = "LimitTestPilotRce";
		public const string LimitTestFreqErr = "LimitTestFreqErr";
		public const string LimitTestTimeOffset = "LimitTestTimeOffset";
		public const string LimitTestIqOffset = "LimitTestIqOffset";
		public const string LimitTestSpecFlatAbsMax = "LimitTestSpecFlatAbsMax";
		public const string LimitTestSpecFlatAbsMin = "LimitTestSpecFlatAbsMin";
		public const string LimitTestSpecFlatDiffMax = "LimitTestSpecFlatDiffMax";
		public const string LimitTestSpecFlatDiffMin = "LimitTestSpecFlatDiffMin";
		public const string LimitTestPreambleBoosting = "LimitTestPreambleBoosting";
		public const string LimitTestPreambleErrors = "LimitTestPreambleErrors";
		public const string ResChannelPower = "ResChannelPower";
		public const string ResOccupiedBw = "ResOccupiedBw";
		/// <summary>
		/// This key has no Res prefix, though it sits among the result fields.
		/// </summary>
		public const string AntennaIndex = "AntennaIndex";
		public const string ResIqMeas = "ResIqMeas";
		public const string ResIqMeasI = "ResIqMeasI";
		public const string ResIqMeasQ = "ResIqMeasQ";
		public const string ResIqRef = "ResIqRef";
		public const string ResIqRefI = "ResIqRefI";
		public const string ResIqRefQ = "ResIqRefQ";
		public const string ResSymbolErrorVec = "ResSymbolErrorVec";
		public const string ResSymbolPowerVec = "ResSymbolPowerVec";
		/// <summary>
		/// dB and dBm vector variants sit beside the linear symbol error and power vectors.
		/// </summary>
		public const string ResSymbolErrorInDBVec = "ResSymbolErrorInDBVec";
		public const string ResSymbolPowerInDBMVec = "ResSymbolPowerInDBMVec";
		/// <summary>
		/// RMS error and power each have a per-subcarrier and a per-symbol key.
		/// </summary>
		public const string ResRmsSymbolErrVsSubcarr = "ResRmsSymbolErrVsSubcarr";
		public const string ResRmsSymbolErrVsSymbol = "ResRmsSymbolErrVsSymbol";
		public const string ResRmsSymbolPwrVsSubcarr = "ResRmsSymbolPwrVsSubcarr";
		public const string ResRmsSymbolPwrVsSymbol = "ResRmsSymbolPwrVsSymbol";
		public const string ResAbsSpecFlatnessVec = "ResAbsSpecFlatnessVec";
		/// <summary>
		/// The value reads "Flatnes" with a single s, unlike the field name and the neighbouring
		/// keys. Text matches must use the value as written.
		/// </summary>
		public const string ResAbsSpecFlatnessUpperMaskVec = "ResAbsSpecFlatnesUpperMaskVec";
		public const string ResAbsSpecFlatnessLowerMaskVec = "ResAbsSpecFlatnessLowerMaskVec";
		public const string ResDiffSpecFlatnessVec = "ResDiffSpecFlatnessVec";
		/// <summary>
		/// Differential flatness has the same trace, upper mask and lower mask trio as the absolute
		/// flatness vectors above.
		/// </summary>
		public const string ResDiffSpecFlatnessUpperMaskVec = "ResDiffSpecFlatnessUpperMaskVec";
		public const string ResDiffSpecFlatnessLowerMaskVec = "ResDiffSpecFlatnessLowerMaskVec";
		public const string ResBurstInfo = "ResBurstInfo";
		public const string ResSpectrumTrace = "ResSpectrumTrace";
		public const string ResWaveformTrace = "ResWaveformTrace";
		public const string ResSpecFlatnessOffsetInfo = "ResSpecFlatnessOffsetInfo";
		/// <summary>
		/// The Digest key is a second key next to ResSpecFlatnessOffsetInfo, not a replacement for
		/// it.
		/// </summary>
		public const string ResSpecFlatnessOffsetInfoDigest = "ResSpecFlatnessOffsetInfoDigest";
		/// <summary>
		/// This key has no Res prefix, though it closes the result field section.
		/// </summary>
		public const string MeasReadFetch = "MeasReadFetch";

		// ************************************************************************************

		// ************************************************************************************
		// BeBop Specific 
		// ************************************************************************************
		public const string ResBebopZoneNumSubcarriers = "ResBebopZoneNumSubcarriers";
		/// <summary>
		/// The zone subcarrier keys give a count plus a minimum and a maximum.
		/// </summary>
		public const string ResBebopZoneSubcarMin = "ResBebopZoneSubcarMin";
		public const string ResBebopZoneSubcarMax = "ResBebopZoneSubcarMax";
		public const string ResBebopDataBurstV = "ResBebopDataBurstV";
		public const string ResBebopEvmBurstV = "ResBebopEvmBurstV";
		public const string ResBebopStatePosV = "ResBebopStatePosV";
		/// <summary>
		/// Two Setup-prefixed keys sit in this section rather than the setup section. A search
		/// limited to that section will miss them.
		/// </summary>
		public const string SetupBebopMeasRegInterval = "SetupBebopMeasRegInterval";
		public const string SetupBebopMeasRegOffset = "SetupBebopMeasRegOffset";
		/// <summary>
		/// ResActiveBurstIndex has no Bebop infix, unlike the keys around it.
		/// </summary>
		public const string ResActiveBurstIndex = "ResActiveBurstIndex";
		public const string ResBebopBurstPowerV = "ResBebopBurstPowerV";
		public const string ResBebopBurstPilotPowerV = "ResBebopBurstPilotPowerV";
		// ************************************************************************************

		// ************************************************************************************
		// Measurement Display UI
		// ************************************************************************************
		public const string SymbolInterval = "SymbolInterval";
		/// <summary>
		/// The symbol interval and offset keys have no Setup or Mui prefix.
		/// </summary>
		public const string SymbolOffset = "SymbolOffset";
		public const string DispViewType = "DispViewType";
		/// <summary>
		/// The value begins "Dsip", not the "Disp" in the field name. Text matches must use the
		/// value as written.
		/// </summary>
		public const string DispObwLine = "DsipObwLine";
		public const string DispInactiveSubchan = "DispInactiveSubchan";
		/// <summary>
		/// DispViewTypeNum is a separate key next to DispViewType.
		/// </summary>
		public const string DispViewTypeNum = "DispViewTypeNum";
		// ************************************************************************************

		// ************************************************************************************
		// Other Measurement Settings
		// ************************************************************************************
		public const string VideoDecimation = "VideoDecimation";
		/// <summary>
		/// The video and software decimation keys are separate entries.
		/// </summary>
		public const string SoftwareDecimation = "SoftwareDecimation";
		public const string UseFastResampler = "UseFastResampler";
		public const string PreambleSyncRatio = "PreambleSyncRatio";
		public const string PauseAutoDetectBebopSetup = "PauseAutoDetectBebopSetup";
		/// <summary>
		/// The IF path selection key sits among the general processing options.
		/// </summary>
		public const string IfPathSelectionScheme = "IfPathSelectionScheme";
		/// <summary>
		/// The field is named IFFilterShape, but the value is "ChannelFilterShape", and the alpha
		/// key below follows the same split. Code matching on text must use the Channel spelling.
		/// </summary>
		public const string IFFilterShape = "ChannelFilterShape";
		public const string IFFilterAlpha = "ChannelFilterAlpha";
		/// <summary>
		/// The burst map list keys cover actual length, symbols, subchannels and indices, plus one
		/// zone subchannel count.
		/// </summary>
		public const string MapBurstActualLengthList = "MapBurstActualLengthList";
		public const string MapBurstSymbolList = "MapBurstSymbolList";
		public const string MapBurstSubchannelList = "MapBurstSubchannelList";
		public const string MapZoneNumSubchannel = "MapZoneNumSubchannel";
		public const string MapBurstIndexList = "MapBurstIndexList";
		/// <summary>
		/// The collision keys give separate symbol and subchannel lists plus a flag key.
		/// </summary>
		public const string MapBurstCollidedSymbolList = "MapBurstCollidedSymbolList";
		public const string MapBurstCollidedSubchList = "MapBurstCollidedSubchList";
		public const string IsMapCollided = "IsMapCollided";
		// ************************************************************************************
	}
}
