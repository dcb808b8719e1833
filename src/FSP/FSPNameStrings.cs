/*
 * Defines a single class of fixed text keys for FSP-style settings and results, so other code can
 * refer to each key through a named field instead of repeating the literal. The groups cover delta
 * and normal markers, acquisition and IQ data, RF envelope display, trigger, statistics, ACP,
 * display, hardcopy, input and limit settings. The first block uses const fields and all later
 * blocks use static readonly fields. The class has no methods and no instance state, so the only
 * contract it carries is the exact text of each value. A field's name and its value often differ
 * in spelling, spacing, casing or prefix, so code must use the field rather than rebuild a string
 * from the field name.
 */
namespace BriroDor.Measurements.FSP
{
    /// <summary>
    /// The class is not static, so it can be instantiated, but each member is a const or static
    /// field reached through the class name and an instance adds nothing. Every value is compared
    /// as ordinary text, so an ordinal comparison treats case, spaces and prefixes as significant.
    /// </summary>
    public class FSPNameStrings
    {
        //FSP Delta Marker
        public const string FSPDeltaMarkerPeakSearch = "FSP Delta Marker Peak Search";
        /// <summary>
        /// These const values are copied into each assembly that references them when that assembly
        /// is compiled, so changing one requires recompiling those callers as well as this one.
        /// </summary>
        public const string FSPDeltaMarkerNextPeak = "FSP Delta Marker Next Peak";
        public const string FSPDeltaMarkerNextRight = "FSP Delta Marker Next Right";
        public const string FSPDeltaMarkerNextLeft = "FSP Delta Marker Next Left";
        //FSP Delta Marker Min
        public const string FSPDeltaMarkerMinPeakSearch = "FSP Delta Marker Min Peak Search";
        public const string FSPDeltaMarkerMinNextPeak = "FSP Delta Marker Min Next Peak";
        public const string FSPDeltaMarkerMinNextRight = "FSP Delta Marker Min Next Right";
        public const string FSPDeltaMarkerMinNextLeft = "FSP Delta Marker Min Next Left";
        /// <summary>
        /// This is the last const field; from the next region onward the fields are static readonly
        /// and are read at run time, so editing those values needs only this assembly rebuilt.
        /// </summary>
        public const string FSPMarker1PeakSearch = "FSP Marker1 Peak Search";
        

        #region RSA Instrtionalization
        /// <summary>
        /// Each value in this region is the exact key text; the characters inside the quotes
        /// matter, not the field name, so callers should always go through the field.
        /// </summary>
        public static readonly string TwoSeperatedWindowsLicense = "Two Seperated Windows License";
        public static readonly string OtherDisplayLicense = "Other Display License";
        public static readonly string CurrentMeasurement = "Current Measurement";
        public static readonly string UseIQHandler = "Use IQ Handler";
        public static readonly string SystemDisplayUpdate = "System Display Update";
        public static readonly string DisplayWindowA = "Display Window A";
        /// <summary>
        /// Unlike most neighbours, these two values have no spaces, and NumValidBucket's value
        /// carries an "FSP" prefix that the field name lacks.
        /// </summary>
        public static readonly string CCDFMeasOnOff = "CCDFMeasOnOff";
        public static readonly string NumValidBucket = "FSPNumValidBucket";
        // Added for DcmPower
        public static readonly string Unit4Power = "Unit For Power";
        /// <summary>
        /// The value is written without spaces and matches the field name exactly, unlike the
        /// spaced style of the keys around it.
        /// </summary>
        public static readonly string IQHandlerSwitchDepInfo = "IQHandlerSwitchDepInfo";
        // For the decision of whether save raw data
        public static readonly string SaveRawData = "Save Raw Data";

        // New acquisition parameters for FSP
        public static readonly string AcquisitionPoints = "Acquisition Points";
        /// <summary>
        /// Requested and actual acquisition points and time are kept under separate keys, so a
        /// requested value and the value actually applied can be stored side by side without one
        /// overwriting the other.
        /// </summary>
        public static readonly string AcquisitionTime = "Acquisition Time";
        public static readonly string ActualAcquisitionPoints = "Actual Acquisition Points";
        public static readonly string ActualAcquisitionTime = "Actual Acquisition Time";
        public static readonly string SampleInterval = "Sample Interval";
        public static readonly string SampleRate = "Sample Rate";
        /// <summary>
        /// SampleRate and FspSampleRate are two distinct keys with different text, so a value
        /// stored under one is not visible under the other.
        /// </summary>
        public static readonly string FspSampleRate = "Fsp Sample Rate";
		public static readonly string StartTime = "Start Time";
        public static readonly string StopTime = "Stop Time";
		public static readonly string DeltaTime = "Delta Time";
		
		// For IQ data 
		public static readonly string ActualInfoBw = "Actual InfoBw";
		/// <summary>
		/// The field is named IFFilterShape, but its key text reads "IF Filter Type".
		/// </summary>
		public static readonly string IFFilterShape = "IF Filter Type";
		// for ADC dither
		public static readonly string AdcDitherState = "FSP Adc Dither";
		/// <summary>
		/// State and auto flags for ADC dither are separate keys, both prefixed "FSP " in their
		/// values.
		/// </summary>
		public static readonly string AdcDitherAuto = "FSP Adc Dither Auto";
		// For RF Envelope view in Measure =Waveform
		public static readonly string RfEnvelopeView = "Rf Envelope View";
		public static readonly string RfEnvelopeGraph = "Rf Envelope Graph";
		public static readonly string RfEnvelopeControl = "Rf Envelope Control";
		public static readonly string RfEnvelopeTextControl = "Rf Envelope Text Control";
		/// <summary>
		/// The "_RfEnv" suffix is part of each of these six values, so they are distinct from any
		/// key spelled the same without that suffix.
		/// </summary>
		public static readonly string XRefLevel_RfEnv = "X Ref Level_RfEnv";
		public static readonly string XScalePerDiv_RfEnv = "X Scale Per Div_RfEnv";
		public static readonly string XRefPosition_RfEnv = "X Ref Position_RfEnv";
		public static readonly string YRefLevel_RfEnv = "Y Ref Level_RfEnv";
		public static readonly string YScalePerDiv_RfEnv = "Y Scale Per Div_RfEnv";
		public static readonly string YRefPosition_RfEnv = "Y Ref Position_RfEnv";
		// Added for Wavefor Statistics
		public static readonly string MaxCurPwr = "Max Cur Pwr";
		/// <summary>
		/// The value "Min CUr Pwr" has a capital U where MaxCurPwr's value has "Cur", so a
		/// case-sensitive comparison treats the two styles as different text.
		/// </summary>
		public static readonly string MinCurPwr = "Min CUr Pwr";
		public static readonly string MeanPwr = "Mean Pwr";
		public static readonly string PeakToMean = "Peak To Mean";
		
		// Added for DcmPower
		public static readonly string MeanCurrentPwr = "Mean Current Pwr";
		/// <summary>
		/// MaxCurrentIQPwr and MaxCurPwr are different keys; "Max Current IQ Pwr" does not match
		/// "Max Cur Pwr".
		/// </summary>
		public static readonly string MaxCurrentIQPwr = "Max Current IQ Pwr";
        public static readonly string IQSetPretriggerSamples = "IQ Set Pretrigger Samples";
        public static readonly string IQSetSampleCount = "IQ Set Sample Count";

		// Save the common impedance value
		public static readonly string CommonImpedance = "Common Impedance";
		public static readonly string RawIQDataTrace = "Raw IQ Data Trace";
		public static readonly string RfEnvelopeTrace = "Rf Envelope Trace";
		public static readonly string ITraceLength = "I Trace Length";
		public static readonly string QTraceLength = "Q Trace Length";
		
		public static readonly string FspMathState = "Fsp Math State";
		
        public static readonly string AutoAlign = "Auto Align";
        #endregion RSA Instrtionalization

        // Added for FSPDeltaMarker
        public static readonly string FSPDeltaMarkerAllOff = "FSP Delta Marker All Off";
        public static readonly string FSPDeltaMarkerTraceNum = "FSP Delta Marker Trace Num";
        public static readonly string FSPDeltaMarkerX = "FSP Delta Marker X";
        public static readonly string FSPDeltaMarkerY = "FSP Delta Marker Y";
        public static readonly string FSPDeltaMarkerMode = "FSP Delta Marker Mode";
        public static readonly string FSPDeltaMarkerLink = "FSP Delta Marker Link";
        public static readonly string FSPDeltaMarkerFuncPnoiseState = "FSP Delta Marker Func Pnoise State";
        /// <summary>
        /// The field names shorten the word to "Rpo", but the values spell out "Rpoint", so the key
        /// text is longer than the name suggests.
        /// </summary>
        public static readonly string FSPDeltaMarkerFuncFixedRpoX = "FSP Delta Marker Func Fixed Rpoint X";
        public static readonly string FSPDeltaMarkerFuncFixedRpoY = "FSP Delta Marker Func Fixed Rpoint Y";
        public static readonly string FSPDeltaMarkerFuncFixedRpoYOffset = "FSP Delta Marker Func Fixed Rpoint Y Offset";
        public static readonly string FSPDeltaMarkerFuncPnoiseAuto = "FSP Delta Marker Func Pnoise Auto";
        /// <summary>
        /// The off and on variants are two separate keys with their own values, not one key holding
        /// a boolean.
        /// </summary>
        public static readonly string SystemNoUseOffBoolean = "System No Use Off Boolean";
        public static readonly string SystemNoUseOnBoolean = "System No Use On Boolean";
        public static readonly string SystErrList = "Syst Err List";
        public static readonly string SystCommGpibSelfRter = "Syst Comm Gpib Self Rter";
        public static readonly string SystPresComp = "Syst Pres Comp";
        public static readonly string UnitProbe = "Unit Probe";
        // For TDF
        public static readonly string FSPTriggerSource = "FSP Trigger Source";
        /// <summary>
        /// The field names say "TrigSeq", but the values say "Trigger Level", so searching the
        /// value text for "Seq" finds nothing.
        /// </summary>
        public static readonly string FSPTrigSeqLevelIFPower = "FSP Trigger Level IFPower";
        public static readonly string FSPTrigSeqLevelRFPower = "FSP Trigger Level RFPower";
        public static readonly string FSPTrigSeqLevelVideo = "FSP Trigger Level Video";
        public static readonly string FSPTrigSeqHoldOff = "FSP Trigger Hold Off";
        /// <summary>
        /// These values have no "FSP" prefix even though the field names do; each one is the name
        /// without the prefix, ending in "2".
        /// </summary>
        public static readonly string FSPTriggerHoldoff2 = "TriggerHoldoff2";
        public static readonly string FSPTriggerHoldoffState2 = "TriggerHoldoffState2";
        public static readonly string FSPPeriodicTimerSyncHoldoff2 = "PeriodicTimerSyncHoldoff2";
        public static readonly string FSPPeriodicTimerSyncHoldoffState2 = "PeriodicTimerSyncHoldoffState2";
        public static readonly string FSPPeriodicTimerPeriod2 = "PeriodicTimerPeriod2";
        public static readonly string FSPPeriodicTimerOffsetMUI2 = "PeriodicTimerOffsetMUI2";
        public static readonly string FSPPeriodicTimerOffsetMUIsave2 = "PeriodicTimerOffsetMUIsave2";
        public static readonly string CalcStatScalXRlev = "Calc Stat Scal X Rlev";
        public static readonly string CalcStatScalXRang = "Calc Stat Scal X Rang";
        public static readonly string CalcStatScalYUpp = "Calc Stat Scal Y Upp";
        public static readonly string CalcStatScalYLow = "Calc Stat Scal Y Low";
        public static readonly string CalcStatApdStat = "Calc Stat Apd Stat";
        public static readonly string CalcStatPres = "Calc Stat Pres";
        /// <summary>
        /// This value spells out "Calculate Statistics Scale Auto" in full, while the neighbouring
        /// CalcStat values keep the short forms such as "Calc Stat".
        /// </summary>
        public static readonly string CalcStatScalAuto = "Calculate Statistics Scale Auto";
        public static readonly string AverageStateArray = "FSPAverageStateArray";
        public static readonly string FSPAverageTypePrevious = "FSPAverageTypePrevious";
        public static readonly string FSPTraceMode = "FSPTraceMode";
        public static readonly string FSPDetector = "FSPDetector";
        public static readonly string FSPFreqMode = "FSPFreqMode";
        public static readonly string FSPSpanPrevious = "FSPSpanPrevious";
        public static readonly string FSPCFStepPrevious = "FSPCFStepPrevious";
        public static readonly string FSPRbwSpanRatio = "FSPRbwSpanRatio";
        public static readonly string FSPRbwType = "FSPRbwType";
        // For ACP
        public static readonly string FSPAcpAcPairsNumber = "FSPAcpAcPairsNumber";
        public static readonly string FSPAcpAdjChannelBandwidth = "FSPAcpAdjChannelBandwidth";
        public static readonly string FSPAcpAltChannelBandwidth = "FSPAcpAltChannelBandwidth";
        public static readonly string FSPAcpChannelBandwidth = "FSPAcpChannelBandwidth";
        public static readonly string FSPAcpChannelSpacing = "FSPAcpChannelSpacing";
        public static readonly string FSPAcpAltChannelSpacing = "FSPAcpAltChannelSpacing";
        public static readonly string FSPAcpAdjChannelSpacing = "FSPAcpAdjChannelSpacing";
        public static readonly string FSPAcpMode = "FSPAcpMode";
        public static readonly string FSPAcpPreset = "FSPAcpPreset";
        public static readonly string FSPAcpRefTxCHannelAuto = "FSPAcpRefTxCHannelAuto";
        public static readonly string FSPAcpRefAuto = "FSPAcpRefAuto";
        public static readonly string FSPAcpRefTxCHannelManual = "FSPAcpRefTxCHannelManual";
        /// <summary>
        /// Unlike the other ACP keys, which run words together, this value has spaces and says
        /// "Power Results".
        /// </summary>
        public static readonly string FSPAcpPowResPhz = "FSP Acp Power Results Phz";
        // For MC ACP
        public static readonly string FSPMacpTxCHannelCount = "FSPMacpTxCHannelCount";
        // For Power
        public static readonly string FSPPowerNCorrection = "FSPPowerNCorrection";
        public static readonly string FSPPowerHSpeed = "FSPPowerHSpeed";

        public static readonly string FreqCenterStepLink = "FreqCenterStepLink";
        public static readonly string FreqCenterStepLinkFactor = "FreqCenterStepLinkFactor";
        /// <summary>
        /// The value keeps the lower-case "p" of the field name, "FSPpowerTrace".
        /// </summary>
        public static readonly string FSPpowerTrace = "FSPpowerTrace";
        
        // For analog demod
        public static readonly string FSPEgateSource = "FSPEgateSource";

        // For Average
        public static readonly string FSPAverageCount = "FSPAverageCount";

        // For TDF
        //VertDLine
        public static readonly string MainChVertDLFreqs = "MainChVertDLFreqs";
        /// <summary>
        /// Frequencies and on/off states of the vertical display lines are kept under separate keys
        /// for the main and sub channels, four keys in all.
        /// </summary>
        public static readonly string MainChVertDLStates = "MainChVertDLStates";
        public static readonly string SubChVertDLFreqs = "SubChVertDLFreqs";
        public static readonly string SubChVertDLStates = "SubChVertDLStates";
        public static readonly string TraceType4TDF = "TraceType4TDF";
        public static readonly string MmemoryName = "Mmemory Name";
        public static readonly string MmemoryNoUseOffBoolean = "Mmemory No Use Off Boolean";
        public static readonly string MmemoryNoUseOnBoolean = "Mmemory No Use On Boolean";
        public static readonly string DisplaySplitWindow = "Display Split Window";
        public static readonly string DisplayWindowTraceYScale = "Display Window Trace Y Scale";
        public static readonly string DisplayWindowTraceYScaleMode = "Display Window Trace Y Scale Mode";
        public static readonly string DispAnnoFreq = "Disp Anno Freq";
        public static readonly string DispLogo = "Disp Logo";
        public static readonly string DispPsavStat = "Disp Psav Stat";
        public static readonly string DispPsavHold = "Disp Psav Hold";
        public static readonly string DispCmapDefArray = "Disp Cmap Def Array";
        public static readonly string DispCmapHArray = "Disp Cmap H Array";
        public static readonly string DispCmapSArray = "Disp Cmap S Array";
        public static readonly string DispCmapLArray = "Disp Cmap L Array";
        public static readonly string DispCmapPdefArray = "Disp Cmap Pdef Array";
        public static readonly string DispWindSizeArray = "Disp Wind Size Array";
        public static readonly string DispWindTextDataArray = "Disp Wind Text Data Array";
        /// <summary>
        /// This value and the next end in a space inside the quotes, so a key typed without that
        /// trailing space will not match either of them.
        /// </summary>
        public static readonly string DispWindTextStatArray = "Disp Wind Text Stat Array ";
        public static readonly string DispWindTimeArray = "Disp Wind Time Array ";
        public static readonly string HcopCmapHArray = "Hcop Cmap H Array";
        public static readonly string HcopCmapSArray = "Hcop Cmap S Array";
        public static readonly string HcopCmapLArray = "Hcop Cmap L Array";
        public static readonly string HcopyCmapDefault = "Hcopy Cmap Default";
        public static readonly string HcopyCmapPdefined = "Hcopy Cmap Pdefined";
        public static readonly string HcopyDestination = "Hcopy Destination";
        public static readonly string HcopyDeviceColor = "Hcopy Device Color";
        public static readonly string HcopyDeviceLanguage = "Hcopy Device Language";
        public static readonly string HcopyPageOrientation = "Hcopy Page Orientation";
        public static readonly string HcopyItemWindowTableState = "Hcopy Item Window Table State";
        public static readonly string HcopyItemWindowTraceState = "Hcopy Item Window Trace State";
        public static readonly string HcopyItemAll = "Hcopy Item All";
        public static readonly string HcopyImmediate = "Hcopy Immediate";
        // For other FSP compatible commands
        public static readonly string InitiateConmeas = "Initiate Continue Measurement";
        public static readonly string InitiateAverageNumber = "Initiate Average Number";
        public static readonly string InputMixerPower = "Input Mixer Power";
        public static readonly string InputMixerAuto = "Input Mixer Auto";
        public static readonly string InputGainState = "Input Gain State";
        public static readonly string InputAttProtection = "Input Att Protection";
        public static readonly string InputUportState = "Input Uport State";
        /// <summary>
        /// The field name is OututUportState, and its value is "Output Uport State"; the value is
        /// the key.
        /// </summary>
        public static readonly string OututUportState = "Output Uport State";

        /// <summary>
        /// The first six limit keys have no prefix in their values; from LimitYOffset onward each
        /// value begins with "FSP ".
        /// </summary>
        public static readonly string LimitComment = "LimitComment";
        public static readonly string LimitName = "LimitName";
        public static readonly string LimitEspectrumMode = "LimitEspectrumMode";
        public static readonly string LimitEspectrumValue = "LimitEspectrumValue";
        public static readonly string LimitEspectrumRestore = "LimitEspectrumRestore";
        public static readonly string LimitYMargin = "LimitYMargin";
        public static readonly string LimitYOffset = "FSP LimitYOffset";
        public static readonly string LimitYShiftRef = "FSP LimitYShiftRef";
        public static readonly string LimitControlOffset = "FSP LimitControlOffset";
        public static readonly string LimitControlShiftRef = "FSP LimitControlShiftRef";
        public static readonly string LimitAcpState = "FSP LimitAcpState";
        // Adjacent Channel Relative
        public static readonly string LimitAcpAdjChannelRel = "FSP LimitAcpAdjChannelRel";
        public static readonly string LimitAcpAdjChannelRelState = "FSP LimitAcpAdjChannelRelState";
        // Adjacent Channel Absolute
        public static readonly string LimitAcpAdjChannelAbs = "FSP LimitAcpAdjChannelAbs";
        public static readonly string LimitAcpAdjChannelAbsState = "FSP LimitAcpAdjChannelAbsState";
        // Alternate Channel Relative
        public static readonly string LimitAcpAltChannelRel = "FSP LimitAcpAltChannelRel";
        public static readonly string LimitAcpAltChannelRelState = "FSP LimitAcpAltChannelRelState";
        // Alternate Channel Absolute
        public static readonly string LimitAcpAltChannelAbs = "FSP LimitAcpAltChannelAbs";
        public static readonly string LimitAcpAltChannelAbsState = "FSP LimitAcpAltChannelAbsState";

        // Added for Marker peak list
        public static readonly string FSPMarkerFuncFPECount = "FSP Marker Func FPE Count";
        public static readonly string FSPMarkerFuncFPESortMode = "FSP Marker Func FPE Sort Mode";
        public static readonly string FSPMarkerFuncNoiseState = "FSP Marker Func Noise State";
        public static readonly string FSPMarkerFuncSummaryState = "FSP Marker Func Summary State";
        public static readonly string FSPMarkerFuncRMSState = "FSP Marker Func RMS State";
        public static readonly string FSPMarkerCountResolution = "FSP Marker Count Resolution";
        /// <summary>
        /// These two values contain "Marker Marker", so the key must be matched as written, with
        /// the word twice.
        /// </summary>
        public static readonly string FSPMarkerLOExclude = "FSP Marker Marker LOExclude";
        public static readonly string FSPMarkerYPercent = "FSP Marker Marker Y Percent";

        // Added for FSP Marker Min
        public static readonly string FSPMarkerMinNextPeak = "FSP Marker Min Next Peak";
        public static readonly string FSPMarkerMinNextRight = "FSP Marker Min Next Right";
        public static readonly string FSPMarkerMinNextLeft = "FSP Marker Min Next Left";
        public static readonly string FSPMarkerMaxAuto = "FSP Marker Max Auto";
        public static readonly string FSPMarkerMinAuto = "FSP Marker Min Auto";
        /// <summary>
        /// The two final values have no "FSP" prefix and match their field names exactly, each
        /// ending in "2".
        /// </summary>
        public static readonly string SweepPoints2 = "SweepPoints2";
        public static readonly string GateViewSweepTime2 = "GateViewSweepTime2";
    }
}
