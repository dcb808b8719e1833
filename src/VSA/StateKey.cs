/*
 * Defines the fixed string keys that the measurement code uses to name stored state, result data,
 * trace, marker, limit and display settings, plus one helper that extends a key with a channel
 * suffix. Every member except the constructor and KeyCh is a string constant, grouped by the
 * region and summary comments above each block. Nothing here ties a key to the type or range of
 * the value stored under it, so every writer and reader of a key must agree on that themselves.
 * Some keys are built from others by compile-time concatenation, and several different constants
 * hold identical text. KeyCh is the only method and keeps no state.
 */
using System;
using System.Collections;
using System.Diagnostics;


namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Summary description for StateKey.
	/// </summary>
	public class StateKey
	{
		//-----------------------------------------------------------------
		// The state data is put in the Measurement engine through the
		// ApplyState call. All data is stored in the DataSetRegister
		// class (derived from a Hashtable) through various calls.
		// The data is filtered through the above namespace and the
		// viewpoints called (through the PutData call).
		//-----------------------------------------------------------------

		#region MeasDataState keys

        /// <summary>
        /// Step and trace data register keys
        /// </summary>
        public const string STEP_DATAREG = "StepDataReg";
        /// <summary>
        /// The value is "StepDataRegChanged", joined at compile time from STEP_DATAREG and a
        /// literal, so renaming the STEP_DATAREG text renames this key too. Because these are const
        /// fields, C# copies their values into every assembly that uses them when that assembly is
        /// compiled. Changing any key text therefore takes effect elsewhere only after those
        /// assemblies are rebuilt.
        /// </summary>
        public const string STEP_DATAREG_CHG = STEP_DATAREG + "Changed";
        public const string DISPLAY_NAME_LIST_CHANGED = "DisplayNameListChanged";

        /// <summary>
        /// Span/center/RBW key
        /// </summary>
        public const string START_FREQ = "StartFrequency";
        /// <summary>
        /// Start and stop frequency are kept as two separate keys with no span or center key in
        /// this block, so a span or center has to be derived from these two values wherever it is
        /// needed.
        /// </summary>
        public const string STOP_FREQ = "StopFrequency";
        /// <summary>
        /// The text "ResBW" is also the start of RBW_ARB's text "ResBWArb", so an exact-case prefix
        /// test on "ResBW" matches both keys, while a full-string lookup tells them apart.
        /// </summary>
        public const string RBW = "ResBW";
        public const string RBW_TYPE = "RbwType";
        public const string RBW_ARB = "ResBWArb";
        public const string DISP_POINTS = "DisplayPoints";

        /// <summary>
        /// Swept/stepped key
        /// </summary>
        public const string SEGMENTS = "SegmentInfo";
        /// <summary>
        /// These sweep keys and SPECTRUM_FLIP are distinct from HW_SPECTRUM_FLIP ("HwSpectrumFlip")
        /// further down, so code that reads one flip setting does not see the other.
        /// </summary>
        public const string SWP_PARAMS = "SweepParameters";
        public const string SPECTRUM_FLIP = "SpectrumFlip";
        public const string SWP_OVLD = "SweepOverload";
        public const string SWP_DONE = "SweepDone";

        /// <summary>
        /// Range control and frequency downconverter keys
        /// </summary>
        public const string RANGE_CONTROL = "RangeControlObject";
        /// <summary>
        /// The text of CONVERTER_ROLE starts with "Role", like ROLE_ADC, PLAYBACK_ROLE and
        /// ROLE_SOURCE, even though the constant names put "ROLE" in different places; any code
        /// that groups keys by text should go by the values, not the names.
        /// </summary>
        public const string SCALE_FACTOR = "ScaleFactor";
        public const string CONVERTER_ROLE = "RoleFreqConverter";

        /// <summary>
        /// Power measurement key
        /// </summary>
        public const string PWR_DATA = "PowerData";

        /// <summary>
        /// Pass Through sweep key
        /// </summary>
        public const string PASS_THRU = "PassThru";

        /// <summary>
        /// Time capture keys
        /// </summary>
		public const string ROLE_ADC = "RoleTimeInput";
		/// <summary>
		/// The value "ChanConfig" has no "Input" prefix, unlike most keys in this block, so a text
		/// match on "Input" does not include it.
		/// </summary>
		public const string INPUT_CHAN_CONFIG = "ChanConfig";
		public const string INPUT_CHAN_COMBINING = "InputChannelCombining";
		public const string INPUT_CHAN_LIST = "InputChannelList";
		public const string INPUT_COUPLE = "InputCouple";
		public const string INPUT_IMPEDANCE = "InputImpedance";
		public const string INPUT_REFIMP = "InputRefImped";		
		public const string INPUT_CONNECTOR = "InputConnector";		
		/// <summary>
		/// Key texts in this block are plain names with no channel part; per-channel variants come
		/// from KeyCh, which appends ".InChN" to one of these texts for every channel after the
		/// first.
		/// </summary>
		public const string INPUT_RANGE = "InputRange";
		public const string INPUT_MIXER_LEVEL = "InputMixerLevel";
		public const string INPUT_BLOCK_SIZE = "InputBlockSize";
		public const string INPUT_ZOOM = "InputZoom";
		public const string INPUT_CENTER = "InputCenter";
		public const string INPUT_CENTER_CPL = "InputCenterCoupling";
		/// <summary>
		/// USING_EXT_CONV and the EXT_* keys below it share no common text prefix ("UsingExtConv"
		/// versus "Ext..."), so they cannot be picked out together by a single prefix test.
		/// </summary>
		public const string USING_EXT_CONV = "UsingExtConv";
		public const string EXT_CENTER = "ExtCenterFreq";
		public const string EXT_IF = "ExtIF";
		public const string EXT_BW = "ExtBW";
        public const string EXT_MIRROR = "ExtMirror";
		public const string INPUT_SPAN = "InputSpan";
        /// <summary>
        /// Each key in this block is its own entry, so a value set under one, such as the
        /// resample-disable flag, has no effect on the entries under any other key.
        /// </summary>
        public const string INPUT_RSMP_DISABLE = "InputRsmpDisable";
        public const string INPUT_OVLD_REJ = "InputOverloadReject";
        /// <summary>
        /// The digital-input keys use the shortened text "InpDig" rather than "Input", so a prefix
        /// test on "Input" leaves them out, while one on "InpDig" finds exactly these seven keys.
        /// </summary>
        public const string INPUT_DIG_SAMPLE_RATE = "InpDigSampleRate";
        public const string INPUT_DIG_CENTER = "InpDigCenter";
        public const string INPUT_DIG_DATA_SCALE = "InpDigDataScale";
        public const string INPUT_DIG_DATA_SIGN = "InpDigDataSign";
        public const string INPUT_DIG_DATA_PART = "InpDigDataPart";
        public const string INPUT_DIG_DATA_BUS = "InpDigDataBus";
        public const string INPUT_DIG_DATA_MODULE = "InpDigDataModule";

        /// <summary>
        /// The record keys all start with "Record"; RECORD_SIZE and RECORD_SIZE_UNIT are separate
        /// keys, so a stored size has to be read with its unit key to be interpreted.
        /// </summary>
        public const string RECORD_FILE = "RecordFile";
        public const string RECORD_MAX_SIZE = "RecordMaxSize";
        public const string RECORD_SETTLE = "RecordSettle";
        public const string RECORD_SIZE = "RecordSize";
        public const string RECORD_SIZE_UNIT = "RecordSizeUnit";
        public const string RECORD_PRESETTLE_PTS = "RecordPreSettlePts";
        public const string RECORD_HW_CENTER = "RecordHwCenter";
        public const string RECORD_SW_ZOOM_FREQ = "RecordSwZoomFreq";
        public const string RECORD_ON = "RecordOn";

        /// <summary>
        /// PLAYBACK_ON ("PlaybackOn") and PLAY_ON ("PlayOn") are different keys, as are
        /// PLAYBACK_ROLE ("RolePlayback") and PLAY_LOOP; none of these texts is a prefix of
        /// another.
        /// </summary>
        public const string PLAYBACK_ON = "PlaybackOn";
        public const string PLAYBACK_ROLE = "RolePlayback";
        public const string PLAY_ON = "PlayOn";
        public const string PLAY_LOOP = "PlayLoop";

        /// <summary>
        /// Private, and used only by KeyCh as the channel tag. Its text "InCh" is the same as the
        /// public SUBIN_CHAN, so keys built by KeyCh contain that same tag.
        /// </summary>
        private const string SUBKEY_IN_CHAN = "InCh"; // Channel number if multiple

        /// <summary>
        /// TIME_MAIN_LEN and TIME_RES_AUTO share the "Time" text prefix with TIME_STR and TIME_SEC
        /// in the data-state region, so a prefix test on "Time" collects keys from both regions.
        /// </summary>
        public const string TIME_MAIN_LEN = "TimeMainLength";
        public const string TIME_RES_AUTO = "TimeResolutionAuto";
		/// <summary>
		/// The two overlap keys differ only in the "Average" part of their text
		/// ("OverlapMaxPercentage" versus "OverlapAverageMaxPercentage"), so one is not a prefix of
		/// the other.
		/// </summary>
		public const string OVLP_MAX = "OverlapMaxPercentage";
		public const string OVLP_AVG_MAX = "OverlapAverageMaxPercentage";
        public const string RT_FORCE = "RealTimeForce";
        public const string RT_OFF = "RealTimeOff";

        /// <summary>
        /// Trigger keys (and components)
        /// </summary>
        public const string TRIG_CHAN = "TriggerChannel";
        /// <summary>
        /// Eleven trigger keys are defined here, all with text starting "Trigger"; the playback
        /// trigger block below has only seven and uses the text prefix "RecTrig", so it has no
        /// counterpart for the external-level or periodic keys.
        /// </summary>
        public const string TRIG_DELAY = "TriggerDelay";
        public const string TRIG_HOLDOFF = "TriggerHoldoff";
        public const string TRIG_LEVEL = "TriggerLevel";
        public const string TRIG_EXT_LEVEL = "TriggerExtLevel";
        public const string TRIG_MAG_LEVEL = "TriggerMagLevel";
        public const string TRIG_SLOPE = "TriggerSlope";
        public const string TRIG_TYPE = "TriggerType";
        /// <summary>
        /// The three periodic-trigger keys share the text prefix "TriggerPeriodic", which lets them
        /// be matched as a group apart from the other trigger keys.
        /// </summary>
        public const string TRIG_PER_PERIOD = "TriggerPeriodicPeriod";
        public const string TRIG_PER_SYNC = "TriggerPeriodicSyncSrc";
        public const string TRIG_PER_OFFSET = "TriggerPeriodicSyncOffset";

        /// <summary>
        /// Playback Trigger keys
        /// </summary>
        public const string REC_TRIG_CHAN = "RecTrigChannel";
        /// <summary>
        /// Each playback trigger key matches a live trigger key by suffix, for example
        /// "RecTrigDelay" and "TriggerDelay", but the texts differ, so the two sets never share
        /// stored values.
        /// </summary>
        public const string REC_TRIG_DELAY = "RecTrigDelay";
        public const string REC_TRIG_HOLDOFF = "RecTrigHoldoff";
        public const string REC_TRIG_LEVEL = "RecTrigLevel";
        public const string REC_TRIG_MAG_LEVEL = "RecTrigMagLevel";
        public const string REC_TRIG_SLOPE = "RecTrigSlope";
        public const string REC_TRIG_TYPE = "RecTrigType";

        /// <summary>
        /// Time signal processing keys
        /// </summary>
		public const string HW_PTS = "HwPoints";
		/// <summary>
		/// The hardware keys in this block all have text starting "Hw", matching the constant
		/// names' "HW_" prefix.
		/// </summary>
		public const string HW_PROC_DELAY = "HwProcDelay";
        public const string HW_SETTLE_PTS = "HwSettlePoints";
        public const string HW_RSMP_MAX_OFST = "HwRsmpMaxOfst";
        public const string HW_RSMP_TRIG_OFST = "HwRsmpTrigOfst";
        public const string HW_RSMP_TRIG_PHS = "HwRsmpTrigPhs";
        public const string HW_DELAY_PTS = "HwDelayPoints";
        public const string HW_ZOOM = "HwZoom";
		public const string HW_SPAN = "HwSpan";
        public const string HW_SPECTRUM_FLIP = "HwSpectrumFlip";
        public const string HW_TIME_DELTA = "HwTimeDelta";
        /// <summary>
        /// MAX_SPAN, UNDEC_MIN_SPAN and MIN_SPAN are three independent keys; nothing in this class
        /// relates their values to each other or to INPUT_SPAN or HW_SPAN.
        /// </summary>
        public const string MAX_SPAN = "MaxSpan";
        public const string UNDEC_MIN_SPAN = "UndecMinSpan";
        public const string MIN_SPAN = "MinSpan";
        public const string MAX_TIME_PTS = "MaxTimePoints";
        public const string TUNERS_SLAVED = "TunersSlaved";

        public const string DISP_ALL_LINES = "DisplayAllLines";
        /// <summary>
        /// SWZOOM_FREQ ("SwZoomFreq") is distinct from RECORD_SW_ZOOM_FREQ ("RecordSwZoomFreq") in
        /// the record block, so they are separate settings.
        /// </summary>
        public const string SWZOOM_ON = "SwZoomOn";
        public const string SWZOOM_FREQ = "SwZoomFreq";
        public const string ZOOM_CRTN_ON = "ZoomCorrectionOn";
        public const string ZOOM_CRTN = "ZoomCorrection";
		/// <summary>
		/// Its value "ResampContig" does not start with "Resample" like the other resample keys
		/// next to it, so a prefix test on "Resample" leaves it out.
		/// </summary>
		public const string RSMP_CONTIG = "ResampContig";
        public const string RSMP_CRTN_MAX = "ResampleCrtnMax";
        public const string RSMP_DO_OFFSET = "ResampleDoOffset";
        public const string RSMP_OFFSET = "ResampleOffset";
		public const string RSMP_RATIO = "ResampleRatio";

		public const string IJQ_IS_ITIMESCONJQ = "IJQIsITimesConjQ";
		/// <summary>
		/// The text "MirrorSpectrum" is separate from the per-family mirror keys further down (for
		/// example "DemodMirrorSpectrum", "Demod3GMirrorSpectrum", "DemodOFDMMirrorFreq"), so each
		/// family's mirror setting is stored under its own key.
		/// </summary>
		public const string MIRROR_FREQ = "MirrorSpectrum";

        /// <summary>
        /// Gating keys
        /// </summary>
        public const string GATE_DATA = "GateData";
        /// <summary>
        /// GATE_DATA's text "GateData" is a prefix of GATE_DATA_SET's "GateDataSet", so only a
        /// full-string comparison tells these two keys apart.
        /// </summary>
        public const string GATE_DATA_SET = "GateDataSet";
        public const string GATE_ENABLE = "GateEnable";
        public const string GATE_WND = "GateWindow";
        /// <summary>
        /// GATE_WND_SAME is its own key, separate from GATE_WND, so the window type and the
        /// same-as-main flag are stored side by side rather than in one value.
        /// </summary>
        public const string GATE_WND_SAME = "GateWindowSameAsMain";
        public const string GATE_LEN = "GateLength";
        public const string GATE_DLY = "GateDelay";
        public const string GATE_PTS = "GatePoints";
        public const string GATE_START = "GateStart";
        public const string GATE_MAIN_PTS = "GateMainPoints";
        public const string GATE_ZERO_PADDING = "GateZeroPadding";
        public const string GATE_X_START_OVERRIDE = "GateXStartOverride";

        /// <summary>
        /// Averages: number, type and restart keys
        /// </summary>
        public const string CUR_AVG = "CurrentNumAverages";
		/// <summary>
		/// CUR_AVG ("CurrentNumAverages") and NUM_AVG ("NumberOfAverages") are separate keys, so
		/// the current count and the configured count are stored independently.
		/// </summary>
		public const string NUM_AVG = "NumberOfAverages";
		public const string AVG_TYPE = "AverageType";
        public const string AVG_UPDATE = "AverageUpdate";
        public const string AVG_RESTART = "AverageRestart";
		/// <summary>
		/// AVG_FAST's text "AverageFast" is a prefix of AVG_FAST_HW's "AverageFastHw", so a prefix
		/// test on the first also matches the second.
		/// </summary>
		public const string AVG_FAST = "AverageFast";
		public const string AVG_EXPWT = "AverageExpWeight";
		public const string AVG_REJ = "AverageReject";
        public const string AVG_COMP = "AverageComplete";
        public const string AVG_DISP = "AverageDisplay";
        public const string AVG_DISP_REJ = "AverageDisplayReject";
        public const string AVG_STOP = "AverageStop";
        public const string AVG_WT = "AverageWeight";
		public const string AVG_FAST_HW = "AverageFastHw";

        /// <summary>
        /// Windowing keys
        /// </summary>
		public const string FREQ_VALID_MAX = "FreqValidMax";
		/// <summary>
		/// These frequency-valid keys use text distinct from X_VALID_MAX and X_VALID_MIN in the
		/// data-state region, so they are separate entries even though the names look alike.
		/// </summary>
		public const string FREQ_VALID_MIN = "FreqValidMin";
		public const string WINDOW = "WindowType";
        public const string WINDOW_APPLIED = "WindowApplied";
        public const string ZERO_PADDING = "ZeroPadding";

        /// <summary>
        /// Questionable Keys/PDF keys
        /// </summary>
		public const string ALLOW_QUEST = "AllowQuestionableSetups";
		/// <summary>
		/// The PDF keys share the text prefix "Pdf" except PDF_PTS, whose value is
		/// "TotalPdfPoints", so a prefix test on "Pdf" does not include it.
		/// </summary>
		public const string PDF_PTS = "TotalPdfPoints";
		public const string PDF_RMS = "PdfRmsLevel";
		public const string PDF_RNG_ERR = "PdfRangeError";
		public const string PDF_UNIT = "PdfUnit";

        /// <summary>
        /// Correction Keys
        /// </summary>
        public const string CRTN_DATA = "CrtnData";
		/// <summary>
		/// CRTN_SVR ("TcapCorrectionSvr") and CRTN_SVR_HW ("HWCorrectionServer") follow different
		/// text patterns, so a test on either "CorrectionSvr" or "CorrectionServer" finds only one
		/// of them.
		/// </summary>
		public const string CRTN_PATH = "CrtnPath";
		public const string CRTN_TIME_OFF = "TimeCorrectionsOff";
		public const string CRTN_FREQ_OFF = "FreqCorrectionsOff";
		public const string CRTN_SVR = "TcapCorrectionSvr";
        public const string CRTN_SVR_HW = "HWCorrectionServer";
        public const string CRTN_REFRESH = "RefreshCorrection";

        /// <summary>
        /// User/Internal Calibration keys
        /// </summary>
        public const string CAL_USER_GAIN = "UserGain";
        /// <summary>
        /// The user calibration keys all start with "User"; the on/off flags (UserCalConstsOn,
        /// UserRfCalOn, UserIfCalOn) are separate from the values and file names they control.
        /// </summary>
        public const string CAL_USER_DC_OFFSET = "UserDcOffset";
        public const string CAL_USER_DELAY = "UserDelay";
        public const string CAL_USER_RF_FILE = "UserRfCalFile";
        public const string CAL_USER_IF_FILE = "UserIfCalFile";
        public const string CAL_USER_CONST_ON = "UserCalConstsOn";
        public const string CAL_USER_RF_ON = "UserRfCalOn";
        public const string CAL_USER_IF_ON = "UserIfCalOn";
        public const string CAL_INTRNL_ANLG_ON = "IntrnlAnalogCalOn";
		/// <summary>
		/// These equalize keys start with "Equalize", which is not the text of the demod equalizer
		/// keys ("DemodEqualizer..."), so the two sets are kept apart.
		/// </summary>
		public const string CAL_EQUALIZE_ON = "EqualizeOn";
		public const string CAL_EQUALIZE_INV = "EqualizeInvert";
		public const string CAL_EQUALIZE_REG = "EqualizeReg";
		public const string CAL_EQUALIZE_VECT = "EqualizeVector";
		public const string CAL_EQ_FREQ_REL = "EqualizeFreqRel";
        public const string CAL_AUTO = "AutoCalOn";
        public const string CAL_DUE = "CalibrationDue";
        public const string CAL_DISABLE_TUNER = "CalDisableTuner";

        /// <summary>
        /// Demod keys
        /// </summary>
        public const string DEMOD_CONFIG = "ConfigDemod";

        /// <summary>
        /// The analog demod keys share the text prefix "AnDemod", and the AM units key begins with
        /// the AM key's text "AnDemodAM", so a prefix test on "AnDemodAM" matches both.
        /// </summary>
        public const string AN_DEMOD_AM = "AnDemodAM";
        public const string AN_DEMOD_FM = "AnDemodFM";
        public const string AN_DEMOD_PM = "AnDemodPM";
        public const string AN_DEMOD_AM_UNITS = "AnDemodAMUnits";
        public const string AN_DEMOD_AUTO_PHASE = "AnDemodAutoPhase";
        public const string AN_DEMOD_AUTO_FREQ = "AnDemodAutoFreq";
        public const string AN_DEMOD_CARRIER_FREQ = "AnDemodCarrierFreq";

        public const string DEMOD_TYPE = "DemodType";
        /// <summary>
        /// Measurement and reference filters each have a type key and a separate "Reg" key with
        /// their own text, so changing one filter's keys does not affect the other.
        /// </summary>
        public const string DEMOD_MEAS_FILTER_TYPE = "DemodMeasFilterType";
        public const string DEMOD_MEAS_FILTER_REG = "DemodMeasFilterReg";
        public const string DEMOD_REF_FILTER_TYPE = "DemodRefFilterType";
        public const string DEMOD_REF_FILTER_REG = "DemodRefFilterReg";

        public const string DEMOD_NUM_SYMBOLS = "DemodNumSymbols";
        /// <summary>
        /// Its value "DemodOutputPtsPerSymbol" is a different key from DEMOD_OUT_PTS_PER_SYM
        /// ("DemodOutPtsPerSym") in the demod state data block, even though the names are close.
        /// </summary>
        public const string DEMOD_OUTPUT_PTS_PER_SYMBOL = "DemodOutputPtsPerSymbol";

        // symbol defines
        public const string DEMOD_SYMBOL_RATE = "DemodSymbolRate";
        public const string DEMOD_SYMBOL_START = "DemodSymbolStart";
        public const string DEMOD_FILTER_ALPHA = "DemodFilterAlpha";
        public const string DEMOD_MAX_SAMPLES = "DemodMaxSamples";
        public const string DEMOD_SYNC_OFFSET = "DemodSyncOffset";
        public const string DEMOD_SUB_CHAN = "DemodSubChan";
        public const string DEMOD_DEBUG_MASK = "DemodDebugMask";

        public const string DEMOD_MQAM_TYPE = "DemodMqamType";
        public const string DEMOD_SLOT_FORMAT = "DemodSlotFormat";
        public const string DEMOD_BER_USED = "DemodBerUsed";
        /// <summary>
        /// DEMOD_TABLE's text "DemodTbl" is not the same key as DEMOD_ERR_TABLE ("DemodErrTbl") in
        /// the extra data block.
        /// </summary>
        public const string DEMOD_TABLE = "DemodTbl";
        public const string DEMOD_CLOCK_DELAY_ADJUST = "DemodClockDelayAdjust";
        /// <summary>
        /// The text "DemodNormalize" does not contain "IQ" even though the constant name does;
        /// stored data is keyed by the text alone.
        /// </summary>
        public const string DEMOD_IQ_NORMALIZE = "DemodNormalize";
        /// <summary>
        /// The texts "DemodPulseSearch" and "DemodSyncSearch" differ from their constant names'
        /// "MODE" endings, so anything that reads keys by their text must use these strings.
        /// </summary>
        public const string DEMOD_PULSED_MODE = "DemodPulseSearch";
        public const string DEMOD_SYNC_MODE = "DemodSyncSearch";
        public const string DEMOD_SEARCH_TIME_LENGTH = "DemodSearchLength";
        /// <summary>
        /// The search length and its unit are separate keys, and the unit key's text begins with
        /// the length key's text "DemodSearchLength".
        /// </summary>
        public const string DEMOD_SEARCH_TIME_LENGTH_UNIT = "DemodSearchLengthUnit";
        public const string DEMOD_SYNC_WORD_PATTERN = "DemodSyncPattern";
        public const string DEMOD_MIRROR_FREQ = "DemodMirrorSpectrum";

        public const string DEMOD_EQUALIZE = "DemodEqualizerState";
        /// <summary>
        /// The equalizer keys share the text prefix "DemodEqualizer"; DEMOD_EQ_FILT_TAPS and
        /// DEMOD_EQ_FILT_CENTER in the data-state region also start with it, so a prefix test on
        /// that text matches both regions.
        /// </summary>
        public const string DEMOD_EQ_ADAPT = "DemodEqualizerAdapt";
        public const string DEMOD_EQ_FILT_LEN = "DemodEqualizerFilterLength";
        public const string DEMOD_EQ_RESET = "DemodEqualizerReset";
        public const string DEMOD_EQ_MU = "DemodEqualizerConvergence";

        public const string DEMOD_PRESET_TO_STANDARD = "DemodPresetToStandard";
        public const string DEMOD_USER_ROTATE = "DemodUserRotate";
		/// <summary>
		/// The text "DemodPPSCoupled" is stored as given; no other key here begins with it.
		/// </summary>
		public const string DEMOD_GIQS_PPS_COUPLED = "DemodPPSCoupled";

        // Velo defines
        public const string DEMOD_BAUD_RATE = "DemodBaudRate";

        // ACP defines
        public const string DEMOD_ACP_ALPHA = "DemodACPAlpha";
        /// <summary>
        /// These keys start with "DemodACP", unlike the marker ACP keys further down whose text
        /// starts with "Acp", so the demod ACP settings and the marker ACP settings are stored
        /// apart.
        /// </summary>
        public const string DEMOD_ACP_BANDWIDTH = "DemodACPBandwidth";
        public const string DEMOD_ACP_OFFSET = "DemodACPOffset";

        // Symbol type keys
        public const string DEMOD_SYM_FSK2 = "S_2FSK_2";
        /// <summary>
        /// Each symbol-type text has the form "S_", a name, an underscore and a number; the numbers
        /// are part of the text and are not parsed by anything in this class. The texts start with
        /// the same two characters as SCAN_PREFIX.
        /// </summary>
        public const string DEMOD_SYM_FSK4 = "S_4FSK_4";
        public const string DEMOD_SYM_QAM16 = "S_16QAM_4";
        public const string DEMOD_SYM_QAM32 = "S_32QAM_6";
        public const string DEMOD_SYM_QAM64 = "S_64QAM_8";
        public const string DEMOD_SYM_QAM256 = "S_256QAM_16";
        public const string DEMOD_SYM_QAM128 = "S_128QAM_12";
        public const string DEMOD_SYM_QAM512 = "S_512QAM_24";
        public const string DEMOD_SYM_QAM1024 = "S_1024QAM_32";
        public const string DEMOD_SYM_QPSK = "S_QPSK_2";
        public const string DEMOD_SYM_DQPSK = "S_DQPSK_2";
        public const string DEMOD_SYM_OQPSK = "S_OQPSK_2";
        public const string DEMOD_SYM_PSK8 = "S_8PSK_4";
        public const string DEMOD_SYM_D8PSK = "S_D8PSK_4";
        public const string DEMOD_SYM_BPSK = "S_BPSK_1";
        public const string DEMOD_SYM_VSB8 = "S_8VSB_8";
        public const string DEMOD_SYM_VSB16 = "S_16VSB_8";
		public const string DEMOD_SYM_PSKEDGE = "S_PSKEDGE_4";
		public const string DEMOD_SYM_FSK8  = "S_8FSK_8";
		public const string DEMOD_SYM_FSK16 = "S_16FSK_16";

        // Shared CDMA/EV keys
        public const string DEMOD_AVG_DATA_POWER = "DemodAvgDataPower";

		/////////////////// 3GPP defines //////////////////

		// Single CDL keys
        public const string DEMOD3G_BASE_CODE_LEN = "Demod3GBaseCodeLen";
        /// <summary>
        /// Every "Demod3G..." text here is also the start of the matching "Demod3GPP..." text below
        /// (for example "Demod3GChipRate" and "Demod3GPPChipRate"), so a prefix test on "Demod3G"
        /// matches both sets.
        /// </summary>
        public const string DEMOD3G_CDL_SPR_CODE_LEN = "Demod3GCDLSprCodeLen";
        public const string DEMOD3G_CHIP_RATE = "Demod3GChipRate";
        public const string DEMOD3G_CODE_CHAN = "Demod3GCodeChan";
        public const string DEMOD3G_DIR = "Demod3GDir";
        public const string DEMOD3G_FILTER_ALPHA = "Demod3GFilterAlpha";
        public const string DEMOD3G_IQ_BRANCH = "Demod3GIQBranch";
        public const string DEMOD3G_LONG_CODE_MASK = "Demod3GLongCodeMask";
        public const string DEMOD3G_MEAS_INT = "Demod3GMeasInt";
        public const string DEMOD3G_MEAS_OFFSET = "Demod3GMeasOffset";
        public const string DEMOD3G_MIRROR_FREQ = "Demod3GMirrorSpectrum";
        public const string DEMOD3G_NORM = "Demod3GNormalize";
        public const string DEMOD3G_RES_LEN = "Demod3GResLen";
        public const string DEMOD3G_SCR_CODE = "Demod3GScrCode";
        public const string DEMOD3G_SCR_CODE_OFFSET = "Demod3GScrCodeOffset";
        public const string DEMOD3G_SCR_CODE_TYPE = "Demod3GScrCodeType";
        public const string DEMOD3G_SPR_CODE_LEN = "Demod3GSprCodeLen";
        public const string DEMOD3G_SYNC_TYPE = "Demod3GSyncType";
		public const string DEMOD3G_STD = "Demod3GStd";

        // 3GPP keys
		public const string DEMOD_3GPP_CDL_SPR_CODE_LEN = "Demod3GPPCDLSprCodeLen";
		/// <summary>
		/// The 3GPP keys include DEMOD_3GPP_RES_UNIT, which has no "Demod3G" counterpart, and lack
		/// the base-code-length and long-code-mask keys that the block above has.
		/// </summary>
		public const string DEMOD_3GPP_CHIP_RATE = "Demod3GPPChipRate";
		public const string DEMOD_3GPP_CODE_CHAN = "Demod3GPPCodeChan";
		public const string DEMOD_3GPP_DIR = "Demod3GPPDir";
		public const string DEMOD_3GPP_FILTER_ALPHA = "Demod3GPPFilterAlpha";
		public const string DEMOD_3GPP_IQ_BRANCH = "Demod3GPPIQBranch";
		public const string DEMOD_3GPP_MEAS_INT = "Demod3GPPMeasInt";
		public const string DEMOD_3GPP_MEAS_OFFSET = "Demod3GPPMeasOffset";
		public const string DEMOD_3GPP_MIRROR_FREQ = "Demod3GPPMirrorSpectrum";
		public const string DEMOD_3GPP_NORM = "Demod3GPPNormalize";
		public const string DEMOD_3GPP_RES_LEN = "Demod3GPPResLen";
		public const string DEMOD_3GPP_RES_UNIT = "Demod3GPPResUnit";
		public const string DEMOD_3GPP_SCR_CODE = "Demod3GPPScrCode";
		public const string DEMOD_3GPP_SCR_CODE_OFFSET = "Demod3GPPScrCodeOffset";
		public const string DEMOD_3GPP_SCR_CODE_TYPE = "Demod3GPPScrCodeType";
		public const string DEMOD_3GPP_SPR_CODE_LEN = "Demod3GPPSprCodeLen";
		public const string DEMOD_3GPP_SYNC_TYPE = "Demod3GPPSyncType";

		/// <summary>
		/// These extended 3GPP keys share the "Demod3GPP" prefix, so their values live next to the
		/// core 3GPP keys and can be collected with them.
		/// </summary>
		public const string DEMOD_3GPP_ACT_CHAN_AUTO = "Demod3GPPActiveChanAuto";
		public const string DEMOD_3GPP_ACT_CHAN_THRESH = "Demod3GPPActiveChanThresh";
		public const string DEMOD_3GPP_CHAN_MOD_SCHEME = "Demod3GPPChModSch";
		public const string DEMOD_3GPP_CHAN_MOD_SCHEME_AUTO = "Demod3GPPChModSchAuto";
		public const string DEMOD_3GPP_CHAN_SUPPRESS_SCH = "Demod3GPPChanSuppressSCH";
		public const string DEMOD_3GPP_DPCCH_SLOT_FMT = "Demod3GPPDPCCHSlotFmt";
		public const string DEMOD_3GPP_ENABLE_HSDPA = "Demod3GPPEnableHSDPA";
		public const string DEMOD_3GPP_GATE_ACT_DET = "Demod3GPPGatedActChanDet";
		public const string DEMOD_3GPP_GATE_MOD_DET = "Demod3GPPGatedModDet";
		public const string DEMOD_3GPP_INCL_IQ_OFFSET = "Demod3GPPIncludeIQOffset";
		public const string DEMOD_3GPP_INCL_SCH = "Demod3GPPIncludeSCH";
		public const string DEMOD_3GPP_MEAS_FILT_BYPASS = "Demod3GPPMeasFiltBypass";
		public const string DEMOD_3GPP_PRACH_PRE_SIG = "Demod3GPPPRACHPreSig";
		public const string DEMOD_3GPP_PRACH_PRE_SIG_AUTO = "Demod3GPPPRACHPreSigAuto";
		public const string DEMOD_3GPP_SYNC_CODE_CHAN = "Demod3GPPSyncCodeChan";
		public const string DEMOD_3GPP_SYNC_SPR_CODE_LEN = "Demod3GPPSyncSprCodeLen";
		public const string DEMOD_3GPP_TDPCH = "Demod3GPPTDPCH";
		public const string DEMOD_3GPP_TDPCH_AUTO = "Demod3GPPTDPCHAuto";
		public const string DEMOD_3GPP_TEST_MODEL = "Demod3GPPTestModel";
		public const string DEMOD_3GPP_TRI_STATE = "Demod3GPPTriState";
		public const string DEMOD_3GPP_TRI_STATE_THRESH = "Demod3GPPTriStateThresh";
		public const string DEMOD_3GPP_UP_SYNC_TYPE = "Demod3GPPUpSyncType";

		////////////////// CDMA2000 (cdma one) defines //////////////////

		// cdma one keys
        public const string DEMOD_C2K_BASE_CODE_LEN = "DemodC2kBaseCodeLen";
        /// <summary>
        /// The cdma keys all begin with "DemodC2k"; DEMOD_C2K_WALSH_CODE_LEN's text is also the end
        /// of DEMOD_C2K_CDL_WALSH_CODE_LEN's, but neither is a prefix of the other.
        /// </summary>
        public const string DEMOD_C2K_CDL_WALSH_CODE_LEN = "DemodC2kCDLWalshCodeLen";
        public const string DEMOD_C2K_CHIP_RATE = "DemodC2kChipRate";
        public const string DEMOD_C2K_DIR = "DemodC2kDir";
        public const string DEMOD_C2K_IQ_BRANCH = "DemodC2kIQBranch";
        public const string DEMOD_C2K_LONG_CODE_MASK = "DemodC2kLongCodeMask";
        public const string DEMOD_C2K_MEAS_INT = "DemodC2kMeasInt";
        public const string DEMOD_C2K_MEAS_OFFSET = "DemodC2kMeasOffset";
        public const string DEMOD_C2K_MIRROR_FREQ = "DemodC2kMirrorSpectrum";
        public const string DEMOD_C2K_NORM = "DemodC2kNormalize";
        public const string DEMOD_C2K_RES_LEN = "DemodC2kResLen";
        public const string DEMOD_C2K_RES_UNIT = "DemodC2kResUnit";
        public const string DEMOD_C2K_WALSH_CODE_LEN = "DemodC2kWalshCodeLen";
        public const string DEMOD_C2K_WALSH_CODE_NUM = "DemodC2kWalshCodeNum";

        public const string DEMOD_C2K_ACT_CHAN_AUTO = "DemodC2kActiveChanAuto";
        public const string DEMOD_C2K_ACT_CHAN_THRESH = "DemodC2kActiveChanThresh";
        /// <summary>
        /// The FPDCH0 and FPDCH1 modulation-scheme keys differ only in the digit inside the text,
        /// as do DEMOD_C2K_NUM_FPDCH0 and DEMOD_C2K_NUM_FPDCH1 below.
        /// </summary>
        public const string DEMOD_C2K_CHAN_FPDCH0_MOD_SCHEME = "DemodC2kFpdCh0ModSch";
        public const string DEMOD_C2K_CHAN_FPDCH1_MOD_SCHEME = "DemodC2kFpdCh1ModSch";
        public const string DEMOD_C2K_CHAN_MOD_SCHEME = "DemodC2kChModSch";
        public const string DEMOD_C2K_CHAN_MOD_SCHEME_AUTO = "DemodC2kChModSchAuto";
        public const string DEMOD_C2K_ENABLE_1xEVDV = "DemodC2kEnable1xEVDV";
        public const string DEMOD_C2K_GATE_ACT_DET = "DemodC2kGatedActChanDet";
        public const string DEMOD_C2K_GATE_MOD_DET = "DemodC2kGatedModDet";
        public const string DEMOD_C2K_INCL_IQ_OFFSET = "DemodC2kIncludeIQOffset";
        public const string DEMOD_C2K_MULTI_CAR_FILT = "DemodC2kMultiCarFilt";
        public const string DEMOD_C2K_NUM_FPDCH0 = "DemodC2kNumFpdCh0";
        public const string DEMOD_C2K_NUM_FPDCH1 = "DemodC2kNumFpdCh1";
        public const string DEMOD_C2K_PN_OFFSET = "DemodC2kPNOffset";
        public const string DEMOD_C2K_USE_CODE_CHAN = "DemodC2kUseDefCodeChan";
        public const string DEMOD_C2K_WALSH_CODE_COL_IND = "DemodC2kWalshCodeColInd";
        public const string DEMOD_C2K_WALSH_CODE_MASK = "DemodC2kWalshCodeMask";
        public const string DEMOD_C2K_WALSH_CODE_QOF = "DemodC2kWalshCodeQOF";
        public const string DEMOD_C2K_WALSH_MASK_ENABLE = "DemodC2kWalshMaskEnable";

        /////////////// CDMA-related data //////////////

        public const string DEMOD3G_CHAN_ERR_INFO = "Demod3GChanErrInfo";
        public const string DEMOD3G_COMP_ERR_INFO = "Demod3GCompErrInfo";
        public const string DEMOD3G_ACT_BASE_CLASS = "Demod3GActBaseClass";
        public const string DEMOD3G_ACT_CHANS = "Demod3GActChans"; // active chans list
		// these keys are obsolete?
        public const string DEMOD3G_CODE_ORDER = "Demod3GCodeOrder";
        public const string DEMOD3G_CD_COMP = "Demod3GCDComposite";

        ///////////////  EV-DO obsolete ///////////////
        public const string DEMOD_1xEV_DIR = "Demod1xEVDir";
        public const string DEMOD_1xEV_CHIP_RATE = "Demod1xEVChipRate";
        public const string DEMOD_1xEV_NORM = "Demod1xEVNormalize";
        public const string DEMOD_1xEV_MIRROR_FREQ = "Demod1xEVMirrorSpectrum";
        public const string DEMOD_1xEV_WALSH_CODE_LEN = "Demod1xEVWalshCodeLen";
        public const string DEMOD_1xEV_WALSH_CODE_NUM = "Demod1xEVWalshCodeNum";
        public const string DEMOD_1xEV_CDL_WALSH_CODE_LEN = "Demod1xEVCDLWalshCodeLen";
        public const string DEMOD_1xEV_LONG_CODE_MASKI = "Demod1xEVLongCodeMask";
        public const string DEMOD_1xEV_LONG_CODE_MASKQ = "Demod1xEVLongCodeMaskQ";
        public const string DEMOD_1xEV_IQ_BRANCH = "Demod1xEVIQBranch";
        public const string DEMOD_1xEV_RES_LEN = "Demod1xEVResLen";
        public const string DEMOD_1xEV_MEAS_OFFSET = "Demod1xEVMeasOffset";
        public const string DEMOD_1xEV_MEAS_INT = "Demod1xEVMeasInt";
        public const string DEMOD_1xEV_FILTER_ALPHA = "Demod1xEVFilterAlpha";
        public const string DEMOD_1xEV_IQ_COMBINED = "Demod1xEVIQCombined";
        public const string DEMOD_1xEV_OVL_COMP_FWD = "Demod1xEVOvlForCompFwd";
        public const string DEMOD_1xEV_INCL_IQOFFSET = "Demod1xEVIncludeIQOffset";
        /// <summary>
        /// The text "Demod1xEVIncludePreamble" does not contain "Ovl" even though the constant name
        /// does.
        /// </summary>
        public const string DEMOD_1xEV_PREAMBLE_IN_OVL = "Demod1xEVIncludePreamble";
        public const string DEMOD_1xEV_FWD_CDP_CHAN = "Demod1xEVFwdCDPChan";
        public const string DEMOD_1xEV_FWD_COMP_MEAS_CHAN = "Demod1xEVFwdCompMeasChan";
        // v3.0 keys
        public const string DEMOD_1xEV_FORMAT = "Demod1xEVFormat";
        /// <summary>
        /// DEMOD_1xEV_PREAMBLE_AUTO_DETECT and DEMOD_1xEV_PREAMBLE_LEN share the text prefix
        /// "Demod1xEVPreamble", but DEMOD_1xEV_PREAMBLE_IN_OVL ("Demod1xEVIncludePreamble") does
        /// not.
        /// </summary>
        public const string DEMOD_1xEV_PREAMBLE_AUTO_DETECT = "Demod1xEVPreambleAutoDetect";
        public const string DEMOD_1xEV_PREAMBLE_LEN = "Demod1xEVPreambleLen";
        public const string DEMOD_1xEV_PNOFFSET = "Demod1xEVPNOffset";
        public const string DEMOD_1xEV_FWD_ACTIVE_CHANNEL = "Demod1xEVFwdActiveChannel";
        public const string DEMOD_1xEV_REV_ACTIVE_CHANNEL = "Demod1xEVRevActiveChannel";
        public const string DEMOD_1xEV_ACTIVE_DETECT_MODE = "Demod1xEVActiveChanDetectMode";
        public const string DEMOD_1xEV_MULTI_CAR_FILT = "Demod1xEVMultiCarFilt";
        public const string DEMOD_1xEV_RES_UNIT = "Demod1xEVResUnit";

        ///////////////// TDS (TD-SCDMA) defines ////////////////

		public const string DEMOD_TDS_ACT_CHAN_AUTO = "DemodTDSActiveChanAuto";
		/// <summary>
		/// The TDS keys all begin with "DemodTDS"; several come as a value key plus an "...Auto"
		/// key whose text starts with the value key's text, for example "DemodTDSScrCode" and
		/// "DemodTDSScrCodeAuto".
		/// </summary>
		public const string DEMOD_TDS_ACT_CHAN_THRESH = "DemodTDSActiveChanThresh";
		public const string DEMOD_TDS_ACT_SLOT_THRESH = "DemodTDSActiveSlotThresh";
		public const string DEMOD_TDS_BM_CODE = "DemodTDSBasicMidambleCode";
		public const string DEMOD_TDS_BM_CODE_AUTO = "DemodTDSBasicMidambleCodeAuto";
		public const string DEMOD_TDS_BM_CODE_GROUP = "DemodTDSBasicMidambleCodeGroup";
		public const string DEMOD_TDS_CDL_SPR_CODE_LEN = "DemodTDSCDLSprCodeLen";
		public const string DEMOD_TDS_CHIP_RATE = "DemodTDSChipRate";

		public const string DEMOD_TDS_CODE_CHAN = "DemodTDSCodeChan";
		public const string DEMOD_TDS_CODE_ID_SINGLE_AUTO = "DemodTDSCodeIDSingleAuto";
		public const string DEMOD_TDS_DW_PILOT = "DemodTDSDwPilotCode";
		public const string DEMOD_TDS_DW_PILOT_AUTO = "DemodTDSDwPilotCodeAuto";
		public const string DEMOD_TDS_FILTER_ALPHA = "DemodTDSFilterAlpha";
		public const string DEMOD_TDS_FORCE_CODE_GROUP = "DemodTDSForceCodeGroup";
		public const string DEMOD_TDS_INCL_IQOFFSET = "DemodTDSIncludeIQOffset";
		public const string DEMOD_TDS_K = "DemodTDSK";
		public const string DEMOD_TDS_MID_SHIFT = "DemodTDSMidambleShift";
		public const string DEMOD_TDS_MID_SHIFT_AUTO = "DemodTDSMidambleShiftAuto";
		public const string DEMOD_TDS_MIRROR_FREQ = "DemodTDSMirrorSpectrum";
		public const string DEMOD_TDS_NORM = "DemodTDSNormalize";
		public const string DEMOD_TDS_NORM_TYPE = "DemodTDSNormalizeType";
		public const string DEMOD_TDS_RAW_QPSK = "DemodTDSRawQPSK";
		public const string DEMOD_TDS_RES_LEN = "DemodTDSResLen";
		public const string DEMOD_TDS_SCR_CODE = "DemodTDSScrCode";
		public const string DEMOD_TDS_SCR_CODE_AUTO = "DemodTDSScrCodeAuto";
		public const string DEMOD_TDS_SCR_CODE_GROUP = "DemodTDSScrCodeGroup";
		public const string DEMOD_TDS_SLOT_FREQ_REF = "DemodTDSSlotFreqRef";
		public const string DEMOD_TDS_SPR_CODE_LEN = "DemodTDSSprCodeLen";
		public const string DEMOD_TDS_START_BOUND = "DemodTDSStartBound";
		public const string DEMOD_TDS_STD = "DemodTDSStd";
		public const string DEMOD_TDS_SUBFRAMES = "DemodTDSSubFrames";
		public const string DEMOD_TDS_SUBFRAME_SYNC = "DemodTDSSubframeSync";
		public const string DEMOD_TDS_TIME_REF = "DemodTDSTimeRef";
		public const string DEMOD_TDS_TIMESLOTS = "DemodTDSTimeSlots";
		public const string DEMOD_TDS_UL_SWITCH_POINT = "DemodTDSULSwitchPoint";
		public const string DEMOD_TDS_UP_PILOT = "DemodTDSUpPilotCode";
		public const string DEMOD_TDS_UP_PILOT_AUTO = "DemodTDSUpPilotCodeAuto";
		public const string DEMOD_TDS_UP_PILOT_GROUP = "DemodTDSUpPilotCodeGroup";

		////////////// Generic demod keys ////////////

		public const string DEMOD_SLOT_START_IDX = "DemodSlotStartIndex";
		/// <summary>
		/// The generic slot keys start with "DemodSlot", as does DEMOD_SLOT_FORMAT
		/// ("DemodSlotFormat") in the symbol block, so a prefix test on "DemodSlot" also matches
		/// it.
		/// </summary>
		public const string DEMOD_SLOT_ID = "DemodSlotID";
		public const string DEMOD_SLOT_ATTRIB = "DemodSlotAttrib";

		////////////// DSSS keys ///////////

		public const string DEMOD_DSSS_CHIP_RATE = "DemodDSSSChipRate";
		/// <summary>
		/// The DSSS keys all begin with "DemodDSSS"; the resolution-length key's text is a prefix
		/// of the "...Auto" and "...Max" keys that follow it.
		/// </summary>
		public const string DEMOD_DSSS_CLK_ADJ = "DemodDSSSClkAdjust";
		public const string DEMOD_DSSS_DATA_MOD_AUTO = "DemodDSSSDataModAuto";
		public const string DEMOD_DSSS_DATA_MOD_FMT = "DemodDSSSDataModFmt";
		public const string DEMOD_DSSS_DESCR = "DemodDSSSDescr";
		public const string DEMOD_DSSS_EQ_FILT = "DemodDSSSEqFilt";
		public const string DEMOD_DSSS_EQ_FILT_LEN = "DemodDSSSEqFiltLen";
		public const string DEMOD_DSSS_FILTER_BT = "DemodDSSSFilterBT";
		public const string DEMOD_DSSS_MEAS_INT = "DemodDSSSMeasInt";
		public const string DEMOD_DSSS_MEAS_OFFSET = "DemodDSSSMeasOffset";
		public const string DEMOD_DSSS_MIRROR_FREQ = "DemodDSSSMirrorFreq";
		public const string DEMOD_DSSS_NORM = "DemodDSSSNormalize";
		public const string DEMOD_DSSS_PRE_SYNC_SKIP = "DemodDSSSPreSyncSkip";
		public const string DEMOD_DSSS_REF_FILTER_TYPE = "DemodDSSSRefFilterType";
		public const string DEMOD_DSSS_RES_LEN = "DemodDSSSResLen";
		public const string DEMOD_DSSS_RES_LEN_AUTO = "DemodDSSSResLenAuto";
		public const string DEMOD_DSSS_RES_LEN_MAX = "DemodDSSSResLenMax";
		public const string DEMOD_DSSS_SRCH_LEN = "DemodDSSSSrchLen";
		public const string DEMOD_DSSS_TRK_PHASE = "DemodDSSSTrkPhase";
		public const string DEMOD_DSSS_ERR_INFO = "DemodDSSSErrInfo";

		////////////// OFDM keys ///////////

		public const string DEMOD_OFDM_DATA_MOD_AUTO = "DemodOFDMDataModAuto";
		/// <summary>
		/// These texts start with "DemodOFDM" in upper case; the OFDMA keys below use "DemodOfdma",
		/// so an exact-case prefix test on "DemodOFDM" misses them but does match the two obsolete
		/// "DemodOFDMA..." burst keys.
		/// </summary>
		public const string DEMOD_OFDM_DATA_MOD_FMT = "DemodOFDMDataModFmt";
		public const string DEMOD_OFDM_EQ_TRAINING = "DemodOFDMEqTraining";
		public const string DEMOD_OFDM_GUARD_INT = "DemodOFDMGuardInt";
		public const string DEMOD_OFDM_MEAS_INT = "DemodOFDMMeasInt";
		public const string DEMOD_OFDM_MEAS_OFFSET = "DemodOFDMMeasOffset";
		public const string DEMOD_OFDM_MIRROR_FREQ = "DemodOFDMMirrorFreq";
		public const string DEMOD_OFDM_NORM = "DemodOFDMNormalize";
		public const string DEMOD_OFDM_RES_LEN = "DemodOFDMResLen";
		public const string DEMOD_OFDM_RES_LEN_AUTO = "DemodOFDMResLenAuto";
		public const string DEMOD_OFDM_RES_LEN_MAX = "DemodOFDMResLenMax";
		public const string DEMOD_OFDM_SRCH_LEN = "DemodOFDMSrchLen";
		public const string DEMOD_OFDM_STD = "DemodOFDMStd";
		public const string DEMOD_OFDM_SUBCAR_NUM = "DemodOFDMSubcarNum";
		public const string DEMOD_OFDM_SUBCAR_SEL = "DemodOFDMSubcarSel";
		public const string DEMOD_OFDM_SUBCAR_SPACING = "DemodOFDMSubcarSpacing";
		public const string DEMOD_OFDM_SYM_TIME_ADJ = "DemodOFDMSymTimeAdjust";
		public const string DEMOD_OFDM_SYNC_TYPE = "DemodOFDMSyncType";
		public const string DEMOD_OFDM_TRK_AMP = "DemodOFDMTrkAmp";
		public const string DEMOD_OFDM_TRK_PHASE = "DemodOFDMTrkPhase";
		public const string DEMOD_OFDM_TRK_TIMING = "DemodOFDMTrkTiming";
		public const string DEMOD_OFDM_UNDO_EQ = "DemodOFDMUndoEq";
		public const string DEMOD_OFDM_ERR_INFO = "DemodOFDMErrInfo";
		/// <summary>
		/// Its text is "DemodOFDMSubcarDelt", and DEMOD_OFDM_SUBCAR_START's is
		/// "DemodOFDMSubcarStrt"; stored data is keyed by these shortened texts.
		/// </summary>
		public const string DEMOD_OFDM_SUBCAR_DELTA = "DemodOFDMSubcarDelt";
		public const string DEMOD_OFDM_SUBCAR_START = "DemodOFDMSubcarStrt";
		public const string DEMOD_OFDM_SUBCAR_TYPE = "DemodOFDMSubcarType";


        //////// WiMAN 802.16d (OFDM WMAN) keys ////////////

		public const string DEMOD_WMAN_BW = "DemodWMANBW";
		/// <summary>
		/// The WMAN keys begin with "DemodWMAN"; DEMOD_WMAN_BW's text is a prefix of both
		/// bandwidth-ratio keys, so only full-string lookup separates them.
		/// </summary>
		public const string DEMOD_WMAN_BW_RATIO = "DemodWMANBWRatio";
		public const string DEMOD_WMAN_BW_RATIO_AUTO = "DemodWMANBWRatioAuto";
		public const string DEMOD_WMAN_DATA_MOD_256QAM = "DemodWMANDataMod256QAM";
		public const string DEMOD_WMAN_DATA_MOD_FMT = "DemodWMANDataModFmt";
		public const string DEMOD_WMAN_DATA_MOD_SEL = "DemodWMANDataModSel";
		public const string DEMOD_WMAN_EQ_TRAINING = "DemodWMANEqTraining";
		public const string DEMOD_WMAN_GUARD_INT = "DemodWMANGuardInt";
		public const string DEMOD_WMAN_MEAS_INT = "DemodWMANMeasInt";
		public const string DEMOD_WMAN_MEAS_OFFSET = "DemodWMANMeasOffset";
		public const string DEMOD_WMAN_MIRROR_FREQ = "DemodWMANMirrorFreq";
		public const string DEMOD_WMAN_NORM = "DemodWMANNormalize";
		public const string DEMOD_WMAN_PULSE_SRCH = "DemodWMANPulseSrch";
		public const string DEMOD_WMAN_RES_LEN = "DemodWMANResLen";
		public const string DEMOD_WMAN_RES_LEN_MAX = "DemodWMANResLenMax";
		public const string DEMOD_WMAN_RES_LEN_SEL = "DemodWMANResLenSel";
		public const string DEMOD_WMAN_SRCH_LEN = "DemodWMANSrchLen";
		public const string DEMOD_WMAN_STD = "DemodWMANStd";
		public const string DEMOD_WMAN_SUBCAR_NUM = "DemodWMANSubcarNum";
		public const string DEMOD_WMAN_SUBCAR_SEL = "DemodWMANSubcarSel";
		public const string DEMOD_WMAN_SUBCHAN_IDX = "DemodWMANSubchanIdx";
		public const string DEMOD_WMAN_SYM_TIME_ADJ = "DemodWMANSymTimeAdjust";
		public const string DEMOD_WMAN_TRK_AMP = "DemodWMANTrkAmp";
		public const string DEMOD_WMAN_TRK_PHASE = "DemodWMANTrkPhase";
		public const string DEMOD_WMAN_TRK_TIMING = "DemodWMANTrkTiming";
		public const string DEMOD_WMAN_UNDO_EQ = "DemodWMANUndoEq";

		////////// OFDMA keys ///////////////

		public const string DEMOD_OFDMA_BURST_AN = "DemodOfdmaBurstAn";
		/// <summary>
		/// The OFDMA keys begin with "DemodOfdma", which is also DEMOD_OFDMA_MANUAL_ZONE_PREFIX, so
		/// a prefix test on that text matches every key in this block and every manual zone key.
		/// </summary>
		public const string DEMOD_OFDMA_BW = "DemodOfdmaBW";
		public const string DEMOD_OFDMA_BW_RATIO = "DemodOfdmaBWRatio";	
		public const string DEMOD_OFDMA_DATA_MOD_256QAM = "DemodOfdmaDataMod256QAM";	
		public const string DEMOD_OFDMA_DATA_MOD_FMT = "DemodOfdmaDataModFmt";	
		public const string DEMOD_OFDMA_DATA_MOD_FMT_AUTO = "DemodOfdmaDataModFmtAuto";	
		public const string DEMOD_OFDMA_EQ_TRAINING = "DemodOfdmaEqTraining";	
		public const string DEMOD_OFDMA_FFTSIZE = "DemodOfdmaFFTSize";	
		public const string DEMOD_OFDMA_FRAME_LEN = "DemodOfdmaFrameLen";	
		public const string DEMOD_OFDMA_FRAME_NUM_INDEX = "DemodOfdmaFrameNumIndex";	
		public const string DEMOD_OFDMA_GUARD_INT = "DemodOfdmaGuardInt"; 
		public const string DEMOD_OFDMA_IDCELL = "DemodOfdmaIDCell";	
		public const string DEMOD_OFDMA_INC_INACT_SUBCH = "DemodOfdmaIncInactSubch";	
		/// <summary>
		/// The value "DemodOfdmaMap_Count" is exactly DEMOD_OFDMA_MAP_PREFIX followed by
		/// DEMOD_OFDMA_COUNT_SUFFIX, written out as a literal, so the two must be changed together
		/// to stay equal.
		/// </summary>
		public const string DEMOD_OFDMA_MAP_COUNT = "DemodOfdmaMap_Count";	
		public const string DEMOD_OFDMA_MEAS_INT = "DemodOfdmaMeasInt";	
		public const string DEMOD_OFDMA_MEAS_OFFSET = "DemodOfdmaMeasOffset";	
		public const string DEMOD_OFDMA_MIRROR_FREQ = "DemodOfdmaMirrorFreq";	
		public const string DEMOD_OFDMA_NORM = "DemodOfdmaNormalize";
		public const string DEMOD_OFDMA_DEF = "DemodOfdmaDef";
		public const string DEMOD_OFDMA_TRK_AMP = "DemodOfdmaTrkAmp";	
		public const string DEMOD_OFDMA_TRK_PHASE = "DemodOfdmaTrkPhase";	
		public const string DEMOD_OFDMA_TRK_TIMING = "DemodOfdmaTrkTiming";	
		public const string DEMOD_OFDMA_PREAMBLE_IDX = "DemodOfdmaPreIdx";	
		public const string DEMOD_OFDMA_PREAMBLE_IDX_AUTO = "DemodOfdmaPreIdxAuto";	
		public const string DEMOD_OFDMA_PREAMBLE_IDX_OVR = "DemodOfdmaPreOvr";	
		public const string DEMOD_OFDMA_PREDEM_INC_XTRA = "DemodOfdmaPreDemIncXtra";	
		public const string DEMOD_OFDMA_PREDEM_REG = "DemodOfdmaPreDemReg";	
		public const string DEMOD_OFDMA_PULSE_SRCH = "DemodOfdmaPulseSrch";	
		public const string DEMOD_OFDMA_RES_LEN = "DemodOfdmaResLen";	
		public const string DEMOD_OFDMA_FRAME_OFFSET = "DemodOfdmaFrameOffset";	
		public const string DEMOD_OFDMA_SEGMENT = "DemodOfdmaSegment";	
		public const string DEMOD_OFDMA_STD = "DemodOfdmaStd";	
		public const string DEMOD_OFDMA_SUBCAR_INT = "DemodOfdmaSubcarInterval";	
		/// <summary>
		/// Its text is "DemodOfdmaSubcarNum"; lookups go by this text, not by the "OFF" in the
		/// constant name.
		/// </summary>
		public const string DEMOD_OFDMA_SUBCAR_OFF = "DemodOfdmaSubcarNum";	
		public const string DEMOD_OFDMA_SUBCAR_SEL = "DemodOfdmaSubcarSel";	
		public const string DEMOD_OFDMA_SUBCH_BITMASK = "DemodOfdmaSubchBitMask";	
		public const string DEMOD_OFDMA_SUBFRAME_TYPE = "DemodOfdmaSubframeType";	
		public const string DEMOD_OFDMA_SYM_TIME_ADJ = "DemodOfdmaSymTimeAdjust";	
		public const string DEMOD_OFDMA_SYNC_SRCH_LEN = "DemodOfdmaSyncSrchLen";	
		public const string DEMOD_OFDMA_SYNC_SRCH_LEN_AUTO = "DemodOfdmaSyncSrchLenAuto";
		public const string DEMOD_OFDMA_SYNC_SRCH_OFFSET = "DemodOfdmaSyncSrchOffset";	
		public const string DEMOD_OFDMA_USE_BOOST = "DemodOfdmaUseBoost";	
		public const string DEMOD_OFDMA_USE_PFE = "DemodOfdmaUsePFE";	
		public const string DEMOD_OFDMA_USE_MEAS_REG = "DemodOfdmaUseMeasReg";	
		public const string DEMOD_OFDMA_UNDO_EQ = "DemodOfdmaUndoEq";

        // These are used internally for legacy burstmap scripts
		public const string DEMOD_OFDMA_MAP_PREFIX = "DemodOfdmaMap";
		/// <summary>
		/// The parts below join into burst-map key texts. DEMOD_OFDMA_MANUAL_ZONE_DL_ACTIVE reads
		/// as "DemodOfdma" + "_F" + "1" + "_DL" + "_Z" + "1" + "_Active", which shows the frame,
		/// direction and zone parts in that order.
		/// </summary>
		public const string DEMOD_OFDMA_FRAME_PREFIX = "_F";
		public const string DEMOD_OFDMA_DL_PREFIX = "_DL";
		public const string DEMOD_OFDMA_UL_PREFIX = "_UL";
		public const string DEMOD_OFDMA_ZONE_PREFIX = "_Z";
		public const string DEMOD_OFDMA_BURST_PREFIX = "_B";

		/// <summary>
		/// Every suffix here starts with an underscore, so it can be appended straight after a
		/// frame, zone or burst number without a separator.
		/// </summary>
		public const string DEMOD_OFDMA_ACTIVE_SUFFIX = "_Active";
		public const string DEMOD_OFDMA_COUNT_SUFFIX = "_Count";
		public const string DEMOD_OFDMA_LOCKED_SUFFIX = "_Locked";
		public const string DEMOD_OFDMA_NAME_SUFFIX = "_Name";
		public const string DEMOD_OFDMA_IDCELL_SUFFIX = "_IDCell";
		public const string DEMOD_OFDMA_IDCELLCPL_SUFFIX = "_IDCellCouple";
		public const string DEMOD_OFDMA_LEN_SUFFIX = "_Len";
		/// <summary>
		/// DEMOD_OFDMA_OFFSET_SUFFIX ("_SymOffset") and DEMOD_OFDMA_SYM_OFF_SUFFIX
		/// ("_SymbolOffset") are different texts and produce different keys.
		/// </summary>
		public const string DEMOD_OFDMA_OFFSET_SUFFIX = "_SymOffset";
		public const string DEMOD_OFDMA_PRBSID_SUFFIX = "_PrbsID";
		public const string DEMOD_OFDMA_USEALLSC_SUFFIX = "_UseAllSC";
		public const string DEMOD_OFDMA_TYPE_SUFFIX = "_ZoneType";
		public const string DEMOD_OFDMA_GAP_SUFFIX = "_Gap";
		public const string DEMOD_OFDMA_ALLOC_TYPE_SUFFIX = "_AllocType";
		public const string DEMOD_OFDMA_BURST_TYPE_SUFFIX = "_BurstType";
		public const string DEMOD_OFDMA_BOOST_SUFFIX = "_Boost";
		public const string DEMOD_OFDMA_COLOR_SUFFIX = "_ColorIndex";
		public const string DEMOD_OFDMA_MOD_TYPE_SUFFIX = "_ModType";
		public const string DEMOD_OFDMA_SUBCH_INT_SUFFIX = "_SubchannelInterval";
		public const string DEMOD_OFDMA_SUBCH_OFF_SUFFIX = "_SubchannelOffset";
		public const string DEMOD_OFDMA_SYM_INT_SUFFIX = "_SymbolInterval";
		public const string DEMOD_OFDMA_SYM_OFF_SUFFIX = "_SymbolOffset";
		
		/// <summary>
		/// The text "DemodOfdma" is a prefix of DEMOD_OFDMA_MAP_PREFIX ("DemodOfdmaMap"), so keys
		/// built from either prefix start the same way.
		/// </summary>
		public const string DEMOD_OFDMA_MANUAL_ZONE_PREFIX = "DemodOfdma";

		/// <summary>
		/// The DL and UL keys differ only in the "_DL" or "_UL" segment; both are fixed at frame 1
		/// and zone 1.
		/// </summary>
		public const string DEMOD_OFDMA_MANUAL_ZONE_DL_ACTIVE = "DemodOfdma_F1_DL_Z1_Active";
		public const string DEMOD_OFDMA_MANUAL_ZONE_UL_ACTIVE = "DemodOfdma_F1_UL_Z1_Active";
		
		// Obsolete
		public const string DEMOD_OFDMA_BURST_COLORS = "DemodOFDMABurstColors";
		public const string DEMOD_OFDMA_BURST_NAMES = "DemodOFDMABurstNames";

		//////// SAM defines ////////////

		public const string DEMOD_SAM_CHAN_BW = "DemodSAMChanBW";
		/// <summary>
		/// Seventeen SAM keys are listed; the HPD block below has no channel-bandwidth key, and the
		/// TEDS block after it has no sync-pilot-code-set key.
		/// </summary>
		public const string DEMOD_SAM_EXT_FREQ_LOCK_RANGE = "DemodSAMExtFreqLockRange";
		public const string DEMOD_SAM_FILTER_ALPHA = "DemodSAMFilterAlpha";
		public const string DEMOD_SAM_INCL_DROOP = "DemodSAMInclDroop";
		public const string DEMOD_SAM_INCL_HEADER_SYMS = "DemodSAMInclHeaderSyms";
		public const string DEMOD_SAM_INCL_SYNC_PILOT_SYMS = "DemodSAMInclSyncPilotSyms";
		public const string DEMOD_SAM_MIRROR_FREQ = "DemodSAMMirrorSpectrum";
		public const string DEMOD_SAM_MOD_TYPE = "DemodSAMModType";
		public const string DEMOD_SAM_NORM = "DemodSAMNormalize";
		public const string DEMOD_SAM_PILOT_TRK = "DemodSAMPilotTrk";
		public const string DEMOD_SAM_RES_LEN = "DemodSAMResLen";
		public const string DEMOD_SAM_SEARCH_LEN = "DemodSAMSearchLen";
		public const string DEMOD_SAM_SLOT = "DemodSAMSlot";
		public const string DEMOD_SAM_SLOT_FORMAT = "DemodSAMSlotFormat";
		public const string DEMOD_SAM_SUBCHAN = "DemodSAMSubchan";
		public const string DEMOD_SAM_SYNC_PILOT_CODE_SET = "DemodSAMSyncPilotCodeSet";
		public const string DEMOD_SAM_TIME_SCALE_FACTOR = "DemodSAMTimeScaleFactor";
		
		//////// HPD defines ////////////

		public const string DEMOD_HPD_EXT_FREQ_LOCK_RANGE = "DemodHPDExtFreqLockRange";
		public const string DEMOD_HPD_FILTER_ALPHA = "DemodHPDFilterAlpha";
		public const string DEMOD_HPD_INCL_DROOP = "DemodHPDInclDroop";
		public const string DEMOD_HPD_INCL_HEADER_SYMS = "DemodHPDInclHeaderSyms";
		public const string DEMOD_HPD_INCL_SYNC_PILOT_SYMS = "DemodHPDInclSyncPilotSyms";
		public const string DEMOD_HPD_MIRROR_FREQ = "DemodHPDMirrorSpectrum";
		public const string DEMOD_HPD_MOD_TYPE = "DemodHPDModType";
		public const string DEMOD_HPD_NORM = "DemodHPDNormalize";
		public const string DEMOD_HPD_PILOT_TRK = "DemodHPDPilotTrk";
		public const string DEMOD_HPD_RES_LEN = "DemodHPDResLen";
		public const string DEMOD_HPD_SEARCH_LEN = "DemodHPDSearchLen";
		public const string DEMOD_HPD_SLOT = "DemodHPDSlot";
		public const string DEMOD_HPD_SLOT_FORMAT = "DemodHPDSlotFormat";
		public const string DEMOD_HPD_SUBCHAN = "DemodHPDSubchan";
		public const string DEMOD_HPD_SYNC_PILOT_CODE_SET = "DemodHPDSyncPilotCodeSet";
		public const string DEMOD_HPD_TIME_SCALE_FACTOR = "DemodHPDTimeScaleFactor";
		
		//////// TEDS defines ////////////

		public const string DEMOD_TEDS_CHAN_BW = "DemodTEDSChanBW";
		public const string DEMOD_TEDS_EXT_FREQ_LOCK_RANGE = "DemodTEDSExtFreqLockRange";
		public const string DEMOD_TEDS_FILTER_ALPHA = "DemodTEDSFilterAlpha";
		public const string DEMOD_TEDS_INCL_DROOP = "DemodTEDSInclDroop";
		public const string DEMOD_TEDS_INCL_HEADER_SYMS = "DemodTEDSInclHeaderSyms";
		public const string DEMOD_TEDS_INCL_SYNC_PILOT_SYMS = "DemodTEDSInclSyncPilotSyms";
		public const string DEMOD_TEDS_MIRROR_FREQ = "DemodTEDSMirrorSpectrum";
		public const string DEMOD_TEDS_MOD_TYPE = "DemodTEDSModType";
		public const string DEMOD_TEDS_NORM = "DemodTEDSNormalize";
		public const string DEMOD_TEDS_PILOT_TRK = "DemodTEDSPilotTrk";
		public const string DEMOD_TEDS_RES_LEN = "DemodTEDSResLen";
		public const string DEMOD_TEDS_SEARCH_LEN = "DemodTEDSSearchLen";
		public const string DEMOD_TEDS_SLOT = "DemodTEDSSlot";
		public const string DEMOD_TEDS_SLOT_FORMAT = "DemodTEDSSlotFormat";
		public const string DEMOD_TEDS_SUBCHAN = "DemodTEDSSubchan";
		public const string DEMOD_TEDS_TIME_SCALE_FACTOR = "DemodTEDSTimeScaleFactor";

        /// <summary>
        /// 2D Averaging keys
        /// </summary>
        public const string AVG2D_TYPE = "Avg2DType";
        /// <summary>
        /// The two 2D averaging keys start with "Avg2D", not "Average", so they fall outside a
        /// prefix test on the averaging block's text.
        /// </summary>
        public const string AVG2D_COUNT = "Avg2DCount";

        /// <summary>
        /// Pulse meas keys
        /// </summary>
        public const string PULSE_TYPE = "PulseType";
        /// <summary>
        /// PULSE_MAX_LEN's text "PulseMaxLen" and PULSE_LEN's "PulseLen" are distinct; neither is a
        /// prefix of the other.
        /// </summary>
        public const string PULSE_MAX_LEN = "PulseMaxLen";
        public const string PULSE_TRUNCATE = "PulseTruncate";
        public const string PULSE_SETUP = "PulseSetup";
        public const string PULSE_START = "PulseStart";
        public const string PULSE_LEN = "PulseLen";
        public const string PULSE_SEARCH_OFFSET = "PulseSearchOffset";

        /// <summary>
        /// Counter keys
        /// </summary>
        public const string COUNTER_ON = "CounterOn";

        /// <summary>
        /// List of traces keys
        /// </summary>
        public const string TRACE_PTRS = "TraceStepArray";

		/// <summary>
		/// Signal track keys
		/// </summary>
		public const string SIGTRACK = "SigTrk";
		/// <summary>
		/// The text "SigTrk" is a prefix of "SigTrkChan", so a prefix test on it matches both
		/// signal-track keys.
		/// </summary>
		public const string SIGTRK_CHAN = "SigTrkChan";

		// User center frequency key
		public const string USER_CENTER_FREQ = "UserCenterFreq";

		#endregion

		#region DataState keys (raw, aliased and result data)

        /// <summary>
        /// Dot notations (internal and external)
        /// </summary>
        public const string DOT_INTERNAL = ".";
        /// <summary>
        /// KeyCh joins keys with DOT_INTERNAL; DOT_EXTERNAL is a separate two-character text that
        /// KeyCh does not use.
        /// </summary>
        public const string DOT_EXTERNAL = "__";

        /// <summary>
        /// X & Y "tag" data names
        /// </summary>
        public const string X_PTS_PER_SYMBOL = "XPtsPerSymbol";
        /// <summary>
        /// The X tag keys all begin with "X"; the segment keys share "XSegment", so a prefix test
        /// on that text collects all six of them.
        /// </summary>
        public const string X_OFFSET = "XOffset";
        public const string X_START = "XStart";
        public const string X_GAP_START = "XGapStart";
        public const string X_GAP_WIDTH = "XGapWidth";
        public const string X_CENTER_HACK_DISABLE = "XCenterHackDisable";
        public const string X_DELTA = "XDelta";
        public const string X_UNIT = "XUnit";
        public const string X_VALID_MAX = "XValidMax";
        public const string X_VALID_MIN = "XValidMin";
        public const string X_VALUE_NAMES = "XValueNames";
        public const string X_SEGMENT_LEN = "XSegmentLen";
        public const string X_SEGMENT_DELTA = "XSegmentDelta";
        public const string X_SEGMENT_UNIT = "XSegmentUnit";
        public const string X_SEGMENT_START = "XSegmentStart";
        public const string X_SEGMENT_DOMAIN = "XSegmentDomain";
        public const string X_SEGMENT_NAMES = "XSegmentNames";
        public const string Y_UNIT = "YUnit";

        /// <summary>
        /// Extra data bents
        /// </summary>
		public const string ALIASED_DATA = "AliasedData";
        /// <summary>
        /// Each text in this block is its own key; DEMOD_STATE_POS and DEMOD_STATE_DRAW share the
        /// prefix "DemodState" with DEMOD_STATE_DOMAIN further down.
        /// </summary>
        public const string MINMAX_DATA = "MinMax";
        public const string DEMOD_STATE_POS = "DemodStatePos";
		public const string DEMOD_SYM_STAT = "DemodSymStat";
		public const string DEMOD_SYNC_PILOT_POS = "DemodSyncPilotPos";
		public const string DEMOD_STATE_DRAW = "DemodStateDraw";
		public const string DEMOD_ERR_TABLE = "DemodErrTbl";

		/// <summary>
		/// Meas data key
		/// </summary>
		public const string X_DOMAIN = "XDomain";
        /// <summary>
        /// X_DOMAIN's text "XDomain" is the same as LIMIT_XDOMAIN's, so both constants name one
        /// key.
        /// </summary>
        public const string SWP_TIME = "SwpTime";
        public const string MEASURED_DATA = "MeasData";
        public const string LIVE_DATA = "LiveData";
        public const string CHANNEL_NUM = "ChannelNum";

        /// <summary>
        /// Trace Y scale auto/hint related keys
        /// </summary>
        public const string TRC_HINT_Y_MAX = "TraceHintYMax";
        /// <summary>
        /// The trace hint keys share the text prefix "TraceHintY", which lets them be found as a
        /// group.
        /// </summary>
        public const string TRC_HINT_Y_MIN = "TraceHintYMin";
        public const string TRC_HINT_Y_COORD = "TraceHintYCoord";
        public const string TRC_HINT_Y_REFPOS = "TraceHintYRefPos";
		public const string TRC_HINT_Y_ONLY_SYMS = "TraceHintYOnlySyms";

        /// <summary>
        /// For each channel - results can be "OK" or contain an error
        /// </summary>
        public const string DATA_RECORDED = "DataRecorded";
        /// <summary>
        /// The status keys share the text prefix "Data"; DATA_RAW and DATA_XFER_FUNC in other
        /// blocks also start with it, so a prefix test on "Data" matches more than this block.
        /// </summary>
        public const string DATA_OVLD = "DataOverload";
        public const string DATA_QUEST = "DataQuestionable";
        public const string DATA_RT = "DataRealTime";
        public const string DATA_VALID = "DataValid";
        public const string DATA_DISABLED = "DataDisabled";
        public const string DATA_IGNORE = "DataIgnore";
        public const string REQ_POINTS = "RequiredPoints";
        /// <summary>
        /// REQ_DELAY's text is "RequiredDelayPts" and REQ_SETTLE's is "RequiredSettlePts";
        /// REQ_POINTS uses "Points" in full, so the three do not share a "Pts" ending.
        /// </summary>
        public const string REQ_DELAY = "RequiredDelayPts";
        public const string REQ_SETTLE = "RequiredSettlePts";

        public const string GATE_MKR_START = "GateMarkerStart";
        /// <summary>
        /// These gate marker keys start with "GateMarker", which sets them apart from the gate
        /// settings whose texts start "Gate" without it.
        /// </summary>
        public const string GATE_MKR_LENGTH = "GateMarkerLength";

        /// <summary>
        /// Demod state data keys
        /// </summary>
        public const string DEMOD_MOD_STATUS = "DemodModStatus";
        public const string DEMOD_BITS_PER_SYMBOL = "DemodBitsPerSymbol";
        public const string DEMOD_ERRORS = "DemodErrors";
        public const string DEMOD_SYNC_LENGTH = "DemodSyncLength";  // Syncword length + delay + guard time
        public const string DEMOD_OUT_PTS_PER_SYM = "DemodOutPtsPerSym";

		/// <summary>
		/// Time key
		/// </summary>
		public const string TIME_STR = "TimeString";
		/// <summary>
		/// TIME_STR and TIME_SEC are separate keys; nothing in this class keeps them consistent
		/// with each other.
		/// </summary>
		public const string TIME_SEC = "TimeSec";

		//DPC Keys fow scans
		public const string SCAN_PREFIX = "S_";

		/// <summary>
		/// Data transfer function key
		/// </summary>
		public const string DATA_XFER_FUNC = "DataXferFunc";

		/// <summary>
		/// Cached demod state domain (report from VSA)
		/// </summary>
        public const string DEMOD_STATE_DOMAIN = "DemodStateDomain";
        /// <summary>
        /// DEMOD_STATE_DOMAIN and DEMOD_SUBFRAME_TIME are distinct keys; only the first shares the
        /// "DemodState" text prefix with the keys in the extra data block.
        /// </summary>
        public const string DEMOD_SUBFRAME_TIME = "DemodSubFrameTime";

		/// <summary>
		/// Data atrributes
		/// </summary>
		public const string DEMOD_ATTRIB = "DemodAttrib";

		/// <summary>
		/// Time equalizer filter keys
		/// </summary>
		public const string DEMOD_EQ_FILT_TAPS = "DemodEqualizerFilterTaps";
		/// <summary>
		/// Both texts begin with "DemodEqualizerFilter", as does DEMOD_EQ_FILT_LEN's
		/// "DemodEqualizerFilterLength".
		/// </summary>
		public const string DEMOD_EQ_FILT_CENTER = "DemodEqualizerFilterCenter";

        #endregion

        #region Measurement Data keys (OBW & Limit test)

        /// <summary>
        /// OBW data keys
        /// </summary>
        public const string OBW_TOTPWR = "ObwTotalPwr";
        /// <summary>
        /// The OBW keys start with "Obw"; OBW_OBW's text "Obw" is a prefix of every other one, so
        /// it can only be found by full-string comparison.
        /// </summary>
        public const string OBW_LOWER_FREQ = "ObwLowerF";
        public const string OBW_UPPER_FREQ = "ObwUpperF";
        public const string OBW_OBW = "Obw";
        public const string OBW_OBWPWR = "ObwPwr";
        public const string OBW_OBWPWRRATIO = "ObwPwrRatio";
        public const string OBW_CENTROID = "ObwCentroid";
        public const string OBW_OFFSET = "ObwOffset";
        public const string OBW_REASON = "ObwReason";	//See ObwMath.cs for values.

        /// <summary>
        /// ACP reason key
        /// </summary>
        public const string ACP_REASON = "AcpReason";
        /// <summary>
        /// ACP_REASON and ACP_RESULT_ARRAY share the "Acp" prefix with the marker ACP keys further
        /// down, so a prefix test on "Acp" mixes results with settings.
        /// </summary>
        public const string ACP_RESULT_ARRAY = "AcpResults";

        /// <summary>
        /// Math bent keys
        /// </summary>
        public const string MATH_ATTRIB = "MathAttrib";

        /// <summary>
        /// Limit key prefix
        /// </summary>
        public const string LIMIT_TEST_PREFIX = "TstLim";
        /// <summary>
        /// LIMIT_TEST_COUNT's text "TstLimCount" is LIMIT_TEST_PREFIX followed by "Count", written
        /// out as a literal, so it must be kept in step with LIMIT_TEST_PREFIX by hand.
        /// </summary>
        public const string LIMIT_PREFIX = "Lim";
        public const string LIMIT_PREFIX2 = "_";

        /// <summary>
        /// Limit keys
        /// </summary>
        public const string LIMIT_TEST_ON = "Enable";
        /// <summary>
        /// The limit key texts are short plain words, and several match other constants exactly,
        /// for example LIMIT_TEST_ON's "Enable", LIMIT_NAME's "Name" and LIMIT_YUNIT's "YUnit".
        /// </summary>
        public const string LIMIT_DRAW = "Draw";
        public const string LIMIT_FAIL = "Fail";
        public const string LIMIT_XREF = "XRef";
        public const string LIMIT_YREF = "YRef";
        public const string LIMIT_YREF_USER = LIMIT_YREF + "User";  // obsolete
        /// <summary>
        /// The value "YRefTrace" is joined at compile time from LIMIT_YREF and a literal, like
        /// LIMIT_YREF_USER above.
        /// </summary>
        public const string LIMIT_YREF_TRACE = LIMIT_YREF + "Trace";
        public const string LIMIT_YSIDE = "YSide";
        public const string LIMIT_XINTERP = "XInterp";
        public const string LIMIT_YINTERP = "YInterp";

        // CNR --> XDomain
        // CNR --> other units with Peak in the middle

        //PEAK --> Display domain with Peak in middle
        //AVG --> point average

        //CENTRE_FREQ --> Centre frequency in display units (for display??)
        //PEAK_FREQ --> Frequency of peak in display units (for passing/display)
        public const string LIMIT_XDOMAIN = "XDomain";
        /// <summary>
        /// LIMIT_XDOMAIN holds the same text as X_DOMAIN, and LIMIT_YUNIT the same as Y_UNIT and
        /// TRACE_YUNIT, so each pair names a single key.
        /// </summary>
        public const string LIMIT_YUNIT = "YUnit";
        public const string LIMIT_YFORMAT = "YFormat";
        public const string LIMIT_DISPLAY = "Display";
        public const string LIMIT_YMARGIN = "YMargin";
        public const string LIMIT_X = "X";
        public const string LIMIT_Y = "Y";

        /// <summary>
        /// Test results keys
        /// </summary>
        public const string LIMIT_RESULT_POINTS = "ResultPoints";
        /// <summary>
        /// LIMIT_RESULT's text "Result" is a prefix of LIMIT_RESULT_POINTS' "ResultPoints", so a
        /// prefix test on the first matches both.
        /// </summary>
        public const string LIMIT_CONNECT = "Connect";
        public const string LIMIT_NAME = "Name";
        public const string LIMIT_RESULT = "Result";
        public const string LIMIT_REASON = "Reason";

        // System limit test
        public const string TEST_PASS = "TestPass";

        #endregion

        #region Other data keys

        /// <summary>
        /// Raw data (ints vs doubles)
        /// </summary>
        public const string DATA_RAW = "DataRaw";

        /// <summary>
        /// Zoom/Segmented sweep keys
        /// </summary>
        public const string DISP_SEGMENT_ENABLE = "DispSegmentEnable";

        /// <summary>
        /// Summary table values
        /// </summary>
        //
        public const string SUMMARY_VALUE = "SummaryValue";
        /// <summary>
        /// SUMMARY_VALUE's text "SummaryValue" starts every other summary value key here, for
        /// example "SummaryValueAttrib" and "SummaryValueIdxs".
        /// </summary>
        public const string SUMMARY_VALUE_ATTR = "SummaryValueAttrib";
        public const string SUMMARY_HASSYMBOLS = "SummaryHasSymbols";
        // "SummaryValue" was renamed from "SummaryTable". There are 2 "SummaryValue" items:
        // one is SiglistItem string and one is rawData (Dictionary<string,object>), both are done by SA application person.
        // Viewpoint accesses "SummaryValue" via XYTraceHdr.GeneralData, and since when Viewpoint loads a instruction file it
        // will only load the first "SummaryValue" item it gets, so we now have "SummaryValueAttrib" plus our readdata add-in
        // to handles this.
        //
        public const string INDEX_STR = "Idx";
        /// <summary>
        /// INDEX_STR's text "Idx" is the same as SUBINDEX's further down, so both constants name
        /// the same tag.
        /// </summary>
        public const string SUMMARY_VALUE_IDX = "SummaryValueIdxs";
        public const string SUMMARY_VALUE_NAMES = "SummaryValueNames";
        public const string SUMMARY_VALUE_UNITS = "SummaryValueUnits";
        public const string SUMMARY_ROWS_NARROW = "SummaryRowsNarrow";
        public const string SUMMARY_ROWS_WIDE = "SummaryRowsWide";
        public const string SUMMARY_VALUE_LBLWIDTH = "SummaryValueLblWidth";
        public const string SUMMARY_VALUE_DATAWIDTH = "SummaryValueDataWidth";
        public const string SUMMARY_VALUE_ALL_LBLS_WIDTH = "SummaryValueAllLblsWidth";

        /// <summary>
        /// Datamarker labels
        /// </summary>
        public const string DATA_MKR_LABEL = "DataLabel";
        /// <summary>
        /// DATA_MKR_LABEL's text "DataLabel" is a prefix of DATA_MKR_IDX's "DataLabelIdxs".
        /// </summary>
        public const string DATA_MKR_IDX = "DataLabelIdxs";

        /// <summary>
        /// Measurement Expert key
        /// </summary>
        public const string ME_PPFREQ = "PostProcFreq";
        /// <summary>
        /// Each of these keys stands alone; ME_RESTART_MEAS ("RestartMeas") and ME_USER_RESTART
        /// ("UserRestart") share no text prefix.
        /// </summary>
        public const string ME_CONTINUOUS = "ContinuousSweep";
        public const string ME_PROFILE = "EnableProfiling";
        public const string ME_RESTART_MEAS = "RestartMeas";
        public const string ME_USER_RESTART = "UserRestart";

        #endregion // Other data keys

        #region Data Tag keys

        /// <summary>
        /// LM data keys
        /// </summary>
        public const string SEC_KEY = "SecKey";
        /// <summary>
        /// SUBIN_CHAN repeats the private SUBKEY_IN_CHAN text "InCh", and SUBTRACE repeats TRACE's
        /// "Trace", so code can use these public names to match the channel tag that KeyCh adds.
        /// </summary>
        public const string SUBIN_CHAN = "InCh";
        public const string SUBTRACE = "Trace";
        public const string SUBINDEX = "Idx";

        /// <summary>
        /// Trace LED data keys
        /// </summary>
        public const string TRC_LED_BITS = "TrcLedBits";
        /// <summary>
        /// The trace LED keys share the text prefix "TrcLed", so they can be collected as a group.
        /// </summary>
        public const string TRC_LED_STRING = "TrcLedStr";
        public const string TRC_LED_REASON = "TrcLedReason";
        public const string TRC_LED_BOLD = "TrcLedBold";

        /// <summary>
        /// Trace title data keys
        /// </summary>
        public const string TRC_TITLE = "TrcTtl";
        /// <summary>
        /// Every title key here starts with "TrcTtl"; TRC_TITLE's text "TrcTtl" is a prefix of all
        /// the others, so it is found only by full-string comparison.
        /// </summary>
        public const string TRC_TITLE_BITS = "TrcTtlBits";
        public const string TRC_TITLE_INST_RESOURCE = "TrcTtlInstResource";
        public const string TRC_TITLE_CH_PREFIX = "TrcTtlChPrefix";
        public const string TRC_TITLE_MOD_PREFIX = "TrcTtlModPrefix";
        public const string TRC_TITLE_INST_PREFIX = "TrcTtlInstPrefix";
        public const string TRC_TITLE_CODE_PREFIX = "TrcTtlCodePrefix";
        public const string TRC_TITLE_GATE_PREFIX = "TrcTtlGatePrefix";
        public const string TRC_TITLE_SUBCARRIER_PREFIX = "TrcTtlSubCarPrefix";
        public const string TRC_TITLE_DATA_TYPE_PREFIX = "TrcTtlDataTypPrefix";
        public const string TRC_TITLE_DATA_TYPE = "TrcTtlDataType";

		/// <summary>
		/// TRC_TITLE_PREFIX and the two suffix keys also start with "TrcTtl", so a prefix test on
		/// it includes them with the title keys above.
		/// </summary>
		public const string TRC_TITLE_PREFIX = "TrcTtlPrefix";
		public const string TRC_TITLE_SUBF_SUFFIX = "TrcTtlSubSuffix";
		public const string TRC_TITLE_TS_SUFFIX = "TrcTtlTsSuffix";

        #endregion

        #region Instrument data keys

        /// <summary>
        /// Input channel roles and names
        /// </summary>
        public const string ROLE_SOURCE = "RoleSource";

        #endregion

        /// <summary>
        /// Trace keys (displayed in list in parentheses)
        /// </summary>
        public const string TRACE_SHORT = "T_";
        /// <summary>
        /// TRACE_SHORT is "T_", which is not a prefix of SPEC_SHORT's "TS_", so an exact prefix
        /// test on one never matches the other.
        /// </summary>
        public const string TRACE = "Trace";

        //Resuable state setters
        public const string TRACE_DEF_DATA_NAME = "DefDataName";
        /// <summary>
        /// TRACE_DATA_NAME and the obsolete TRACE_DATANAME hold the same text "DataName", so they
        /// name one key; TRACE_DEF_DATA_NAME's "DefDataName" is a different key.
        /// </summary>
        public const string TRACE_DATA_NAME = "DataName";

        public const string TRACE_ACTIVE = "Active";
        /// <summary>
        /// The text "Visible" is also held by MKR_VISIBLE and SPEC_VISIBLE, so all three constants
        /// name the same key text.
        /// </summary>
        public const string TRACE_VISIBLE = "Visible";
        public const string TRACE_PHSOFFSET = "PhsOffset";
        public const string TRACE_UNWRAPREF = "UnwrapRef";
        public const string TRACE_YREFPOS = "YRefPos";
        public const string TRACE_YREF_VISIBLE = "YRefVisible";
		public const string TRACE_XCENTERFREQ = "XCenterFreq";
        public const string TRACE_XSCALEAUTO = "XScaleAuto";
        public const string TRACE_XLOG = "XLog";
        public const string TRACE_XLEFT = "XLeft";
        public const string TRACE_XRIGHT = "XRight";
        public const string TRACE_YTOP = "YTop";
        public const string TRACE_YBOTTOM = "YBottom";
        public const string TRACE_VECTXCTR = "VectXCtr";
		public const string TRACE_YREFTRACKRANGE = "YRefTrackRange";
        public const string TRACE_YCOORDINATE = "YCoordinate";
        public const string TRACE_YUNIT = "YUnit";
        /// <summary>
        /// The value is "Aperture"; it has no "Pct" part even though the constant name does.
        /// </summary>
        public const string TRACE_APERTUREPCT = "Aperture";
        public const string TRACE_XEYELENGTH = "XEyeLength";
        public const string TRACE_DEMODTBLFORMAT = "DemodTblFormat";
        public const string TRACE_DEMODSYMBOLSHAPE = "DemodSymbolShape";
		public const string TRACE_DEMODSTATESHAPE = "DemodStateShape";
		public const string TRACE_DEMODSTATESIZE = "DemodStateSize";
        public const string TRACE_DEMODTIMEUNIT = "DemodTimeUnit";
        public const string TRACE_DEMODFREQUNIT = "DemodFreqUnit";
        public const string TRACE_DEMODCODEORDER = "DemodCodeOrder";

        //Obsolete
        public const string TRACE_DATANAME = "DataName";

        /// <summary>
        /// Trace Set keys (only used by JSIS)
        /// </summary>
        public const string TRACE_TRIGREFVISIBLE = "TrigRefLineVis";

        /// <summary>
        /// Offset keys
        /// </summary>
        public const string MKR_OFFSETVISIBLE = "OffsetVisible";
        /// <summary>
        /// The two offset keys share the text prefix "Offset" with MKR_OFFSETX, MKR_OFFSETY and
        /// MKR_OFFSETZ below.
        /// </summary>
        public const string MKR_OFFSETDELTA = "OffsetDelta";

        /// <summary>
        /// Marker keys/values
        /// </summary>
        public const string MKR_COUPLE = "Couple";
        /// <summary>
        /// MKR_VALUE ("Value") and MKR_POINT ("Point") are short generic texts; they are distinct
        /// from SUMMARY_VALUE and the other longer keys that contain them.
        /// </summary>
        public const string MKR_VISIBLE = "Visible";
        public const string MKR_PEAK = "PeakTrack";
        public const string MKR_POINT = "Point";
        public const string MKR_VALUE = "Value";
        public const string MKR_Z = "Z";
        public const string MKR_POLAR_FMT = "PolarFmt";
        public const string MKR_OFFSETX = "OffsetX";
        public const string MKR_OFFSETY = "OffsetY";
        public const string MKR_OFFSETZ = "OffsetZ";
        public const string MKR_FREQCOUNT = "FreqCount";
        public const string MKR_CARRIER = "Carrier";
        public const string MKR_CONSOLIDATE = "Consolidate";
        public const string MKR_BANDPOWER = "BandPower";
        /// <summary>
        /// MKR_BANDPOWER's text "BandPower" is a prefix of "BandPowerCalc" and of the three
        /// readback keys below, so only full-string comparison separates them.
        /// </summary>
        public const string MKR_BANDPOWERCALC = "BandPowerCalc";
        // Mkr function readback keys (user can't set)
        public const string MKR_BANDPOWERLEFT = "BandPowerLeft";
        public const string MKR_BANDPOWERRIGHT = "BandPowerRight";
        public const string MKR_BANDPOWERISCTR = "BandPowerIsCtr";
		/// <summary>
		/// Both texts begin with "TrcSel", so they can be found together by that prefix.
		/// </summary>
		public const string MKR_TRC_SEL_UNIT = "TrcSelUnit";
        public const string MKR_TRC_SEL_VISIBLE = "TrcSelVisible";

        // Marker OBW keys
        public const string MKR_OBW_VISIBLE = "ObwVisible";
        /// <summary>
        /// OBW_PERCENT's text starts with "Obw", so it is also matched by a prefix test meant for
        /// the OBW result keys.
        /// </summary>
        public const string OBW_PERCENT = "ObwPercent";

        // Marker ACP keys
        public const string MKR_ACP_VISIBLE = "AcpVisible";
        /// <summary>
        /// The array keys are named in their constants with "ARRAY", but their texts ("AcpOn",
        /// "AcpOffset", "AcpBw", "AcpAlpha") do not say so; the stored value's shape is not set by
        /// anything in this class.
        /// </summary>
        public const string ACP_REF_BW = "AcpRefBw";
        public const string ACP_ON_ARRAY = "AcpOn";
        public const string ACP_OFFSET_ARRAY = "AcpOffset";
        public const string ACP_BW_ARRAY = "AcpBw";
        public const string ACP_RRC_ENABLED = "AcpRrcEnabled";
        public const string ACP_REF_ALPHA = "AcpRefAlpha";
        public const string ACP_ALPHA_ARRAY = "AcpAlpha";
        /// <summary>
        /// The text is "AcpAcRrcEnabled", which differs from ACP_RRC_ENABLED's "AcpRrcEnabled" only
        /// by the inner "Ac".
        /// </summary>
        public const string ACP_ADJ_RRC_ENABLED = "AcpAcRrcEnabled";
        public const string ACP_REF_OFFSET_FREQ = "AcpRefOffsetFreq";

        // Mkr Limit Test keys
        public const string MKR_LIM_VISIBLE = "LimVisible";
        public const string MKR_LIM_FROM = "LimFrom";
        public const string MKR_LIM_NAME = "LimName";
        /// <summary>
        /// The value equals LIMIT_TEST_PREFIX followed by "Count".
        /// </summary>
        public const string LIMIT_TEST_COUNT = "TstLimCount";

        /// <summary>
        /// Spec keys
        /// </summary>
        public const string SPEC_SHORT = "TS_";
        /// <summary>
        /// SPEC_COUNT's text "Count" and SPEC_VISIBLE's "Visible" repeat generic words used by
        /// other keys, so these texts can collide with them.
        /// </summary>
        public const string SPEC = "Spec";
        public const string SPEC_VISIBLE = "Visible";
        public const string SPEC_COUNT = "Count";
		public const string SPEC_THRESHOLD = "Threshold";
		public const string SPEC_ENHANCE = "Enhance";
        public const string SPEC_COLOR_COUNT = "ColorCount";
        public const string SPEC_COLOR_MAP = "ColorMap";
        public const string SPEC_HEIGHT_AUTO = "HeightAuto";
        /// <summary>
        /// SPEC_HEIGHT's text "Height" is a prefix of "HeightAuto", "HeightMax" and "HeightUnit".
        /// </summary>
        public const string SPEC_HEIGHT = "Height";
        public const string SPEC_HEIGHT_MAX = "HeightMax";
        public const string SPEC_HEIGHT_UNIT = "HeightUnit";
        public const string SPEC_FIRST_AUTO = "FirstAuto";
        public const string SPEC_FIRST = "First";

        /// <summary>
        /// The only constructor is private, so no code outside this class can create an instance;
        /// every member is reached through the type name.
        /// </summary>
        private StateKey()
        {
        }

        #region Private helper methods

        /// <summary>
        /// Append channel number to key
        /// </summary>
        /// <param name="key">Raw key</param>
        /// <param name="channel">Channel zero based</param>
        /// <returns></returns>
		public static string KeyCh( string key, int channel )
		{
			// Only channels above zero get a suffix; channel 0 and any negative value return the
			// key unchanged. For example, KeyCh("InputRange", 0) returns "InputRange".
			if (channel > 0)
			{
				// Adds one so the zero-based channel becomes a one-based tag: KeyCh("InputRange",
				// 1) gives "InputRange.InCh2", and channel 2 gives "InputRange.InCh3". Only the
				// local parameter changes; the caller's string is untouched.
				key += DOT_INTERNAL + SUBKEY_IN_CHAN + ( channel + 1 );
			}
            return key;
		}
        #endregion Private helper methods
    }
}
