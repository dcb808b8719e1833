/*
 * Builds, when constructed, the parameter objects that hold a modulation-analysis measurement's
 * results: scalar readings with average, maximum and standard-deviation companions, pass/fail
 * verdicts, list results and a 25-slot float vector array. Nothing is computed here; each object
 * only receives its lookup key, a display format or unit suffix, a save-recall category, NaN
 * permission and, for some, a default. The constructor runs three initializers in a fixed order.
 * The last of them rewrites keys set by the first, so the order decides which key string some
 * objects end with.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	/// <summary>
	/// Derives from StateFactoryBase and passes its own name to the base constructor. All state
	/// lives in private parameter fields configured by the three initializers. The class declares
	/// no member other than its constructor that outside code can call.
	/// </summary>
	[DesignerCategory("")]
	public class ResultsStateFactory : StateFactoryBase
	{
        /// <summary>
        /// These twelve list fields have no initializer and start null. InitializeListParameters
        /// assigns each one from a numbered slot of m_ResultsVectors and then sets its key: the
        /// error and power vectors take slots 2 to 7, and the flatness traces and masks take slots
        /// 9 to 14. Reading them before the constructor finishes gives null.
        /// </summary>
        private SAListParameter<float> SymbolErrorInDBVec;
        private SAListParameter<float> SymbolPowerIndBmVec;
        private SAListParameter<float> RmsSymbolErrVsSubcarr;
        private SAListParameter<float> RmsSymbolErrVsSymbol;
        private SAListParameter<float> RmsSymbolPwrVsSubcarr;
        private SAListParameter<float> RmsSymbolPwrVsSymbol;
        /// <summary>
        /// Absolute and differential flatness each come as a trace plus an upper and a lower mask,
        /// taken from slots 9–11 and 12–14. The scalar extremes and limits are separate double and
        /// int fields, set up near the end of InitializeDataObjects.
        /// </summary>
        private SAListParameter<float> AbsSpecFlatnessVec;
        private SAListParameter<float> AbsSpecFlatnessUpperMaskVec;
        private SAListParameter<float> AbsSpecFlatnessLowerMaskVec;
        private SAListParameter<float> DiffSpecFlatnessVec;
        private SAListParameter<float> DiffSpecFlatnessUpperMaskVec;
        private SAListParameter<float> DiffSpecFlatnessLowerMaskVec;
        /// <summary>
        /// Created in InitializeComponent rather than by a field initializer, so both stay null
        /// until the constructor's first step has run. InitializeListParameters sets their keys
        /// again later, which depends on that step having run first.
        /// </summary>
        private IAmplitudeParameter m_ChannelPower;
        private IFrequencyParameter m_OccupiedBw;
        /// <summary>
        /// The two map-info lists are built only in InitializeListParameters. Each gets string
        /// elements, is hidden from the customer and is given its own SCPI command string.
        /// </summary>
        private ListParameter m_DlMapInfo;
        private ListParameter m_UlMapInfo;
        /// <summary>
        /// Flag for results having been updated. InitializeListParameters sets both its default and
        /// its current value to false, so a new factory starts with the flag false and not just a
        /// false reset default.
        /// </summary>
        private IBooleanParameter m_IsResultsUpdated = new BooleanParameter();
        /// <summary>
        /// The instance made by this initializer is thrown away: InitializeListParameters assigns a
        /// fresh array before setting its size and reading slots. Anything configured on this first
        /// instance would be lost.
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors = new SAListParameterArray<float>();
        /// <summary>
        /// From here most readings come in groups of four fields: the current value and its Avg,
        /// Max and SD (or Sd) companions. Within a group the four usually share one format and
        /// unit. The exceptions are noted where InitializeDataObjects configures them.
        /// </summary>
        private IDoubleParameter RmsRCE = new DoubleParameter();
        private IDoubleParameter RmsRCEAvg = new DoubleParameter();
        private IDoubleParameter RmsRCEMax = new DoubleParameter();
        private IDoubleParameter RmsRCESD = new DoubleParameter();
        private IDoubleParameter RmsEVM = new DoubleParameter();
        private IDoubleParameter RmsEVMAvg = new DoubleParameter();
        private IDoubleParameter RmsEVMMax = new DoubleParameter();
        private IDoubleParameter RmsEVMSD = new DoubleParameter();
        private IDoubleParameter PkRCE = new DoubleParameter();
        private IDoubleParameter PkRCEAvg = new DoubleParameter();
        private IDoubleParameter PkRCEMax = new DoubleParameter();
        private IDoubleParameter PkRCESD = new DoubleParameter();
        private IDoubleParameter PkEVM = new DoubleParameter();
        private IDoubleParameter PkEVMAvg = new DoubleParameter();
        private IDoubleParameter PkEVMMax = new DoubleParameter();
        private IDoubleParameter PkEVMSD = new DoubleParameter();
        /// <summary>
        /// Integer positions of the peak RCE: a carrier index and a symbol index, each with a Max
        /// companion but no Avg or SD. They are formatted with {0:D}, so 17 shows as 17, and they
        /// do not set NanAllowed.
        /// </summary>
        private IIntParameter PkRCE_Carr = new IntParameter();
        private IIntParameter PkRCECarrMax = new IntParameter();
        private IIntParameter PkRCE_Symbl = new IntParameter();
        private IIntParameter PkRCESymblMax = new IntParameter();
        /// <summary>
        /// Pilot and unmodulated RCE/EVM groups follow the same four-field pattern as the RMS
        /// groups above and are configured the same way, with dB for RCE and percent for EVM.
        /// </summary>
        private IDoubleParameter RmsPilotRCE = new DoubleParameter();
        private IDoubleParameter RmsPilotRCEAvg = new DoubleParameter();
        private IDoubleParameter RmsPilotRCEMax = new DoubleParameter();
        private IDoubleParameter RmsPilotRCESD = new DoubleParameter();
        private IDoubleParameter RmsPilotEVM = new DoubleParameter();
        private IDoubleParameter RmsPilotEVMAvg = new DoubleParameter();
        private IDoubleParameter RmsPilotEVMMax = new DoubleParameter();
        private IDoubleParameter RmsPilotEVMSD = new DoubleParameter();
        private IDoubleParameter RmsUnmodRCE = new DoubleParameter();
        private IDoubleParameter RmsUnmodRCEAvg = new DoubleParameter();
        private IDoubleParameter RmsUnmodRCEMax = new DoubleParameter();
        private IDoubleParameter RmsUnmodRCESD = new DoubleParameter();
        private IDoubleParameter RmsUnmodEVM = new DoubleParameter();
        private IDoubleParameter RmsUnmodEVMAvg = new DoubleParameter();
        private IDoubleParameter RmsUnmodEVMMax = new DoubleParameter();
        private IDoubleParameter RmsUnmodEVMSD = new DoubleParameter();
        /// <summary>
        /// RSSI readings are doubles, and all four carry a dBm suffix set in InitializeDataObjects,
        /// including the standard-deviation field.
        /// </summary>
        private IDoubleParameter RSSI = new DoubleParameter();
        private IDoubleParameter RSSIAvg = new DoubleParameter();
        private IDoubleParameter RSSIMax = new DoubleParameter();
        private IDoubleParameter RSSISD = new DoubleParameter();
        /// <summary>
        /// Frequency error uses frequency parameters rather than doubles, so its unit is written at
        /// the end of the format string ("Hz") instead of through a suffix property.
        /// </summary>
        private IFrequencyParameter FreqError = new FrequencyParameter();
        private IFrequencyParameter FreqErrorAvg = new FrequencyParameter();
        private IFrequencyParameter FreqErrorMax = new FrequencyParameter();
        private IFrequencyParameter FreqErrorSD = new FrequencyParameter();
        private IDoubleParameter IqOffset = new DoubleParameter();
        private IDoubleParameter IqOffsetAvg = new DoubleParameter();
        private IDoubleParameter IqOffsetMax = new DoubleParameter();
        private IDoubleParameter IqOffsetSD = new DoubleParameter();
        /// <summary>
        /// Timing skew and, further down, time offset use time parameters, whose format strings end
        /// in " s" with a space before the unit.
        /// </summary>
        private ITimeParameter IqTimingSkew = new TimeParameter();
        private ITimeParameter IqTimingSkewAvg = new TimeParameter();
        private ITimeParameter IqTimingSkewMax = new TimeParameter();
        private ITimeParameter IqTimingSkewSd = new TimeParameter();
        private IDoubleParameter IqQuadError = new DoubleParameter();
        private IDoubleParameter IqQuadErrorAvg = new DoubleParameter();
        private IDoubleParameter IqQuadErrorMax = new DoubleParameter();
        private IDoubleParameter IqQuadErrorSd = new DoubleParameter();
        /// <summary>
        /// Gain imbalance, and preamble boosting below, use relative-amplitude parameters. Their dB
        /// unit is part of the format string with no space before it.
        /// </summary>
        private IRelativeAmplitudeParameter IqGainImbalance = new RelativeAmplitudeParameter();
        private IRelativeAmplitudeParameter IqGainImbalanceAvg = new RelativeAmplitudeParameter();
        private IRelativeAmplitudeParameter IqGainImbalanceMax = new RelativeAmplitudeParameter();
        private IRelativeAmplitudeParameter IqGainImbalanceSd = new RelativeAmplitudeParameter();
        private IDoubleParameter SymbClockErr = new DoubleParameter();
        private IDoubleParameter SymbClockErrAvg = new DoubleParameter();
        private IDoubleParameter SymbClockErrMax = new DoubleParameter();
        private IDoubleParameter SymbClockErrSD = new DoubleParameter();
        private IDoubleParameter SyncCorr = new DoubleParameter();
        private IDoubleParameter SyncCorrAvg = new DoubleParameter();
        private IDoubleParameter SyncCorrMax = new DoubleParameter();
        private IDoubleParameter SyncCorrSD = new DoubleParameter();
        private ITimeParameter TimeOffset = new TimeParameter();
        private ITimeParameter TimeOffsetAvg = new TimeParameter();
        private ITimeParameter TimeOffsetMax = new TimeParameter();
        private ITimeParameter TimeOffsetSD = new TimeParameter();
        /// <summary>
        /// A lone flag beside the time-offset group. It defaults to false and has no Avg/Max/SD
        /// companions.
        /// </summary>
        private IBooleanParameter TimeOffsetValid = new BooleanParameter();
        private IDoubleParameter PreambleRce = new DoubleParameter();
        private IDoubleParameter PreambleRceAvg = new DoubleParameter();
        private IDoubleParameter PreambleRceMax = new DoubleParameter();
        private IDoubleParameter PreambleRceSd = new DoubleParameter();
        private IDoubleParameter PreambleRceIndB = new DoubleParameter();
        private IDoubleParameter PreambleRceIndBAvg = new DoubleParameter();
        private IDoubleParameter PreambleRceIndBMax = new DoubleParameter();
        private IDoubleParameter PreambleRceIndBSd = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR1 = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR1Avg = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR1Max = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR1Sd = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR3 = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR3Avg = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR3Max = new DoubleParameter();
        private IDoubleParameter PreamblePcinrR3Sd = new DoubleParameter();
        private IRelativeAmplitudeParameter PreambleBoosting = new RelativeAmplitudeParameter();
        private IRelativeAmplitudeParameter PreambleBoostingAvg = new RelativeAmplitudeParameter();
        private IRelativeAmplitudeParameter PreambleBoostingMax = new RelativeAmplitudeParameter();
        private IRelativeAmplitudeParameter PreambleBoostingSd = new RelativeAmplitudeParameter();
        /// <summary>
        /// The error count and its maximum are integers, while the Avg and Sd companions are
        /// doubles. Only those two doubles get a one-decimal format and NaN permission in
        /// InitializeDataObjects.
        /// </summary>
        private IIntParameter PreambleNumOfErrors = new IntParameter();
        private IDoubleParameter PreambleNumOfErrorsAvg = new DoubleParameter();
        private IIntParameter PreambleNumOfErrorsMax = new IntParameter();
        private IDoubleParameter PreambleNumOfErrorsSd = new DoubleParameter();
        /// <summary>
        /// Limit-test state: one overall boolean, a list for per-data-burst verdicts, and twelve
        /// single verdicts. Each verdict is built as an enum parameter over LimitTestResult and
        /// defaulted to NoTest in InitializeDataObjects.
        /// </summary>
        private IBooleanParameter LimitTest = new BooleanParameter();
        private IListParameter LimitTestDataBurstList = new ListParameter();
        private IEnumParameter LimitTestRmsRce = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestPeakRce = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestPilotRce = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestFreqErr = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestTimeOffset = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestIqOffset = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestSpecFlatAbsMax = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestSpecFlatAbsMin = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestSpecFlatDiffMax = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestSpecFlatDiffMin = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestPreambleBoosting = new EnumParameter<LimitTestResult>(true, null);
        private IEnumParameter LimitTestPreambleNumErrors = new EnumParameter<LimitTestResult>(true, null);
        /// <summary>
        /// Scalar spectral-flatness figures. Absolute flatness has a maximum and a minimum, each as
        /// dBm, dBc, a limit and an index. Differential flatness has a maximum and a minimum, each
        /// as dB, a limit and an index.
        /// </summary>
        private IDoubleParameter MeanTransmitPower = new DoubleParameter();
        private IDoubleParameter NominalBwForDisplay = new DoubleParameter();
        private IDoubleParameter MaxAbsFlatness_dBm = new DoubleParameter();
        private IDoubleParameter MaxAbsFlatness_dBc = new DoubleParameter();
        private IDoubleParameter MaxAbsFlatness_dBLimit = new DoubleParameter();
        private IIntParameter MaxAbsFlatness_Index = new IntParameter();
        private IDoubleParameter MinAbsFlatness_dBm = new DoubleParameter();
        private IDoubleParameter MinAbsFlatness_dBc = new DoubleParameter();
        private IDoubleParameter MinAbsFlatness_dBLimit = new DoubleParameter();
        private IIntParameter MinAbsFlatness_Index = new IntParameter();
        private IDoubleParameter MaxDiffFlatness_dB = new DoubleParameter();
        private IDoubleParameter MaxDiffFlatness_dBLimit = new DoubleParameter();
        private IIntParameter MaxDiffFlatness_Index = new IntParameter();
        private IDoubleParameter MinDiffFlatness_dB = new DoubleParameter();
        private IDoubleParameter MinDiffFlatness_dBLimit = new DoubleParameter();
        private IIntParameter MinDiffFlatness_Index = new IntParameter();
        /// <summary>
        /// Seed detection, seed, cell id and segment get only a key and the ResultsView save-recall
        /// type. Every other property keeps the library default.
        /// </summary>
        private IBooleanParameter PrbsSeedDetected = new BooleanParameter();
        private IIntParameter PrbsSeed = new IntParameter();
        private IIntParameter CellId = new IntParameter();
        private IIntParameter Segment = new IntParameter();
        /// <summary>
        /// Total power and its companions are amplitude parameters. Each gets its own dBm unit
        /// object in InitializeDataObjects instead of a text suffix.
        /// </summary>
        private IAmplitudeParameter TotalPower = new AmplitudeParameter();
        private IAmplitudeParameter TotalPowerAvg = new AmplitudeParameter();
        private IAmplitudeParameter TotalPowerMax = new AmplitudeParameter();
        private IAmplitudeParameter TotalPowerSd = new AmplitudeParameter();
        /// <summary>
        /// Gets only a key in InitializeListParameters, with no save-recall type.
        /// </summary>
        private IIntParameter AntennaIndex = new IntParameter();
        private SAListParameter<float> IqMeas = new SAListParameter<float>();
        private SAListParameter<float> IqMeasI = new SAListParameter<float>();
        private SAListParameter<float> IqMeasQ = new SAListParameter<float>();
        private SAListParameter<float> IqRef = new SAListParameter<float>();
        private SAListParameter<float> IqRefI = new SAListParameter<float>();
        private SAListParameter<float> IqRefQ = new SAListParameter<float>();
        /// <summary>
        /// These two keep the objects created here and only receive keys. The dB-scaled error and
        /// power vectors come instead from slots 2 and 5 of the results array.
        /// </summary>
        private SAListParameter<float> SymbolErrorVec = new SAListParameter<float>();
        private SAListParameter<float> SymbolPowerVec = new SAListParameter<float>();
        /// <summary>
        /// Bebop burst and zone data: integer-element lists, float lists and integer scalars. The
        /// measurement-region interval and offset are keyed with a "Setup" prefix even though they
        /// sit among the results.
        /// </summary>
        private IListParameter BebopDataBurstV = new ListParameter();
        private IIntParameter BebopNumSubcarrier = new IntParameter();
        private IIntParameter BebopSubcarrMin = new IntParameter();
        private IIntParameter BebopSubCarrMax = new IntParameter();
        private SAListParameter<float> BebopEvmBurstV = new SAListParameter<float>();
        private SAListParameter<float> BebopStatePosV = new SAListParameter<float>();
        private IIntParameter BebopMeasRegInterval = new IntParameter();
        private IIntParameter BebopMeasRegOffset = new IntParameter();
        /// <summary>
        /// Integer-element list; its element type is set in InitializeListParameters.
        /// </summary>
        private IListParameter ActiveBurstIndex = new ListParameter();
        /// <summary>
        /// Re-created in InitializeListParameters, so this initializer's object is not the one that
        /// ends up keyed "DataBurstModFmt".
        /// </summary>
        private IListParameter BebopDataBurstModFmt = new ListParameter();
        private SAListParameter<float> BebopBurstPowerV = new SAListParameter<float>();
        private SAListParameter<float> BebopBurstPilotPowerV = new SAListParameter<float>();
        /// <summary>
        /// Symbol offset and interval are saved as MeasSetup rather than ResultsView, so they are
        /// grouped with measurement setup rather than with the results when saving and recalling.
        /// </summary>
        private IIntParameter m_SymbolOffset = new IntParameter();
        private IIntParameter m_SymbolInterval = new IntParameter();

	    /// <summary>
	    /// Passes its own name to the base class and then runs the three initializers. Their order
	    /// matters only where one step touches objects that another step created or keyed.
	    /// </summary>
	    public ResultsStateFactory()
            : base("ResultsStateFactory")
        {
            // Must run before InitializeListParameters. That method sets keys on m_ChannelPower
            // and m_OccupiedBw, which stay null until this call creates them; without it that
            // assignment would throw NullReferenceException.
            InitializeComponent();
            // Works only on objects created by field initializers. Nothing it sets is read or
            // reset by the other two steps, so its position between them is not required by the
            // code shown.
            InitializeDataObjects();
            // Runs last, so its key assignments win. m_OccupiedBw ends as "ResOccupiedBw",
            // replacing "ResOccupiedBW" from InitializeComponent, and m_ChannelPower is set to the
            // "ResChannelPower" it already had.
            InitializeListParameters();
        }

        /// <summary>
        /// Creates the channel-power and occupied-bandwidth parameters and sets every property
        /// explicitly, including empty strings and nulls. Both are customer visible, allow NaN and
        /// are saved as ProjectSave rather than ResultsView. Only channel power gets an internal
        /// unit (dBm). The base class's _scpiExtender registers each one with null for both the
        /// SCPI command and the query.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ChannelPower = new Keysight.SA.Data.AmplitudeParameter();
            this.m_OccupiedBw = new Keysight.SA.Data.FrequencyParameter();
            // 
            // m_ChannelPower
            // 
            this.m_ChannelPower.CustomerVisible = true;
            this.m_ChannelPower.DisabledErrorMessage = "";
            this.m_ChannelPower.DisplayName = "";
            this.m_ChannelPower.DynamicMax = null;
            this.m_ChannelPower.DynamicMin = null;
            this.m_ChannelPower.EntryQuantizer = null;
            this.m_ChannelPower.FormatString = "{0:A3}dBm";
            this.m_ChannelPower.FormattedValue = "0.00 dBm";
            this.m_ChannelPower.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
            this.m_ChannelPower.Key = "ResChannelPower";
            this.m_ChannelPower.NanAllowed = true;
            this.m_ChannelPower.SaveRecallType = Keysight.SA.Data.SettingSaveRecall.ProjectSave;
            this._scpiExtender.SetScpiCommand(this.m_ChannelPower, null);
            this._scpiExtender.SetScpiQuery(this.m_ChannelPower, null);
            // 
            // m_OccupiedBw
            // 
            this.m_OccupiedBw.CustomerVisible = true;
            this.m_OccupiedBw.DisabledErrorMessage = "";
            this.m_OccupiedBw.DisplayName = "";
            this.m_OccupiedBw.DynamicMax = null;
            this.m_OccupiedBw.DynamicMin = null;
            this.m_OccupiedBw.EntryQuantizer = null;
            this.m_OccupiedBw.FormatString = "{0:A3}Hz";
            this.m_OccupiedBw.FormattedValue = "0.00 Hz";
            this.m_OccupiedBw.Key = "ResOccupiedBW";
            this.m_OccupiedBw.NanAllowed = true;
            this.m_OccupiedBw.SaveRecallType = Keysight.SA.Data.SettingSaveRecall.ProjectSave;
            this._scpiExtender.SetScpiCommand(this.m_OccupiedBw, null);
            this._scpiExtender.SetScpiQuery(this.m_OccupiedBw, null);
        }

        /// <summary>
        /// Configures every scalar result and verdict field created by a field initializer. Each
        /// block gives the key under which the value is stored and looked up and a display format,
        /// and most blocks set ResultsView save-recall and allow NaN. Limit-test verdicts instead
        /// get a NoTest default. Only properties are set; no values are computed or read.
        /// </summary>
        private void InitializeDataObjects()
        {
            // {0:F2} is the standard .NET fixed-point format with two decimals, so 1.5 formats as
            // 1.50. The suffix on the next lines supplies the unit shown with it.
            this.RmsRCE.FormatString = "{0:F2}";
            this.RmsRCE.Key = "ResRmsRce";
            this.RmsRCE.FormattedValueSuffix = "dB";
            this.RmsRCE.SaveRecallType = SettingSaveRecall.ResultsView;
            // NanAllowed is set true on nearly every double, time, frequency and amplitude reading
            // in this method. The integer positions, counts and flags do not set it.
            this.RmsRCE.NanAllowed = true;

            this.RmsRCEAvg.FormatString = "{0:F2}";
            this.RmsRCEAvg.Key = "ResRmsRceAvg";
            this.RmsRCEAvg.FormattedValueSuffix = "dB";
            this.RmsRCEAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsRCEAvg.NanAllowed = true;

            this.RmsRCEMax.FormatString = "{0:F2}";
            this.RmsRCEMax.Key = "ResRmsRceMax";
            this.RmsRCEMax.FormattedValueSuffix = "dB";
            this.RmsRCEMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsRCEMax.NanAllowed = true;

            this.RmsRCESD.FormatString = "{0:F2}";
            // RCE and EVM standard-deviation keys end in "SD" in capitals. Several later groups
            // use "Sd", so keys must be matched exactly as written.
            this.RmsRCESD.Key = "ResRmsRceSD";
            this.RmsRCESD.FormattedValueSuffix = "dB";
            this.RmsRCESD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsRCESD.NanAllowed = true;

            this.RmsEVM.FormatString = "{0:F2}";
            this.RmsEVM.Key = "ResRmsEvm";
            // The current RMS EVM carries the suffix "% rms" while its Avg, Max and SD use plain
            // "%". Peak EVM below does the same with "% pk".
            this.RmsEVM.FormattedValueSuffix = "% rms";
            this.RmsEVM.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsEVM.NanAllowed = true;

            this.RmsEVMAvg.FormatString = "{0:F2}";
            this.RmsEVMAvg.Key = "ResRmsEvmAvg";
            this.RmsEVMAvg.FormattedValueSuffix = "%";
            this.RmsEVMAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsEVMAvg.NanAllowed = true;

            this.RmsEVMMax.FormatString = "{0:F2}";
            this.RmsEVMMax.Key = "ResRmsEvmMax";
            this.RmsEVMMax.FormattedValueSuffix = "%";
            this.RmsEVMMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsEVMMax.NanAllowed = true;

            this.RmsEVMSD.FormatString = "{0:F2}";
            // This key keeps "EVM" in capitals, unlike "ResRmsEvm", "ResRmsEvmAvg" and
            // "ResRmsEvmMax" above. A lookup by key has to use this exact casing.
            this.RmsEVMSD.Key = "ResRmsEVMSD";
            this.RmsEVMSD.FormattedValueSuffix = "%";
            this.RmsEVMSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsEVMSD.NanAllowed = true;

            this.PkRCE.FormatString = "{0:F2}";
            this.PkRCE.Key = "ResPkRce";
            this.PkRCE.FormattedValueSuffix = "dB";
            this.PkRCE.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkRCE.NanAllowed = true;

            this.PkRCEAvg.FormatString = "{0:F2}";
            this.PkRCEAvg.Key = "ResPkRceAvg";
            this.PkRCEAvg.FormattedValueSuffix = "dB";
            this.PkRCEAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkRCEAvg.NanAllowed = true;

            this.PkRCEMax.FormatString = "{0:F2}";
            this.PkRCEMax.Key = "ResPkRceMax";
            this.PkRCEMax.FormattedValueSuffix = "dB";
            this.PkRCEMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkRCEMax.NanAllowed = true;

            this.PkRCESD.FormatString = "{0:F2}";
            this.PkRCESD.Key = "ResPkRceSD";
            this.PkRCESD.FormattedValueSuffix = "dB";
            this.PkRCESD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkRCESD.NanAllowed = true;

            this.PkEVM.FormatString = "{0:F2}";
            this.PkEVM.Key = "ResPkEvm";
            // Only the current peak EVM is marked "% pk". Its three companions below fall back to
            // "%".
            this.PkEVM.FormattedValueSuffix = "% pk";
            this.PkEVM.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkEVM.NanAllowed = true;

            this.PkEVMAvg.FormatString = "{0:F2}";
            this.PkEVMAvg.Key = "ResPkEvmAvg";
            this.PkEVMAvg.FormattedValueSuffix = "%";
            this.PkEVMAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkEVMAvg.NanAllowed = true;

            this.PkEVMMax.FormatString = "{0:F2}";
            this.PkEVMMax.Key = "ResPkEvmMax";
            this.PkEVMMax.FormattedValueSuffix = "%";
            this.PkEVMMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkEVMMax.NanAllowed = true;

            this.PkEVMSD.FormatString = "{0:F2}";
            this.PkEVMSD.Key = "ResPkEvmSD";
            this.PkEVMSD.FormattedValueSuffix = "%";
            this.PkEVMSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PkEVMSD.NanAllowed = true;

            // The four integer position fields get {0:D}, so carrier 42 shows as 42. They set no
            // suffix and no NaN permission.
            this.PkRCE_Carr.FormatString = "{0:D}";
            this.PkRCE_Carr.Key = "ResPkRcePosCarr";
            this.PkRCE_Carr.SaveRecallType = SettingSaveRecall.ResultsView;

            this.PkRCECarrMax.FormatString = "{0:D}";
            this.PkRCECarrMax.Key = "ResPkRcePosCarrMax";
            this.PkRCECarrMax.SaveRecallType = SettingSaveRecall.ResultsView;

            this.PkRCE_Symbl.FormatString = "{0:D}";
            this.PkRCE_Symbl.Key = "ResPkRcePosSymb";
            this.PkRCE_Symbl.SaveRecallType = SettingSaveRecall.ResultsView;

            this.PkRCESymblMax.FormatString = "{0:D}";
            this.PkRCESymblMax.Key = "ResPkRcePosSymbMax";
            this.PkRCESymblMax.SaveRecallType = SettingSaveRecall.ResultsView;

            // Pilot RCE uses dB and pilot EVM uses "%". Unlike RMS EVM, the current pilot EVM has
            // no "rms" wording in its suffix.
            this.RmsPilotRCE.FormatString = "{0:F2}";
            this.RmsPilotRCE.FormattedValueSuffix = "dB";
            this.RmsPilotRCE.Key = "ResRmsPilotRce";
            this.RmsPilotRCE.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotRCE.NanAllowed = true;

            this.RmsPilotRCEAvg.FormatString = "{0:F2}";
            this.RmsPilotRCEAvg.FormattedValueSuffix = "dB";
            this.RmsPilotRCEAvg.Key = "ResRmsPilotRceAvg";
            this.RmsPilotRCEAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotRCEAvg.NanAllowed = true;

            this.RmsPilotRCEMax.FormatString = "{0:F2}";
            this.RmsPilotRCEMax.FormattedValueSuffix = "dB";
            this.RmsPilotRCEMax.Key = "ResRmsPilotRceMax";
            this.RmsPilotRCEMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotRCEMax.NanAllowed = true;

            this.RmsPilotRCESD.FormatString = "{0:F2}";
            this.RmsPilotRCESD.FormattedValueSuffix = "dB";
            this.RmsPilotRCESD.Key = "ResRmsPilotRceSD";
            this.RmsPilotRCESD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotRCESD.NanAllowed = true;

            this.RmsPilotEVM.FormatString = "{0:F2}";
            this.RmsPilotEVM.FormattedValueSuffix = "%";
            this.RmsPilotEVM.Key = "ResRmsPilotEvm";
            this.RmsPilotEVM.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotEVM.NanAllowed = true;

            this.RmsPilotEVMAvg.FormatString = "{0:F2}";
            this.RmsPilotEVMAvg.FormattedValueSuffix = "%";
            this.RmsPilotEVMAvg.Key = "ResRmsPilotEvmAvg";
            this.RmsPilotEVMAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotEVMAvg.NanAllowed = true;

            this.RmsPilotEVMMax.FormatString = "{0:F2}";
            this.RmsPilotEVMMax.FormattedValueSuffix = "%";
            this.RmsPilotEVMMax.Key = "ResRmsPilotEvmMax";
            this.RmsPilotEVMMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotEVMMax.NanAllowed = true;

            this.RmsPilotEVMSD.FormatString = "{0:F2}";
            this.RmsPilotEVMSD.FormattedValueSuffix = "%";
            this.RmsPilotEVMSD.Key = "ResRmsPilotEvmSD";
            this.RmsPilotEVMSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsPilotEVMSD.NanAllowed = true;

            // Unmodulated RCE and EVM repeat the pilot layout: dB for RCE, "%" for EVM, two
            // decimals and NaN allowed throughout.
            this.RmsUnmodRCE.FormatString = "{0:F2}";
            this.RmsUnmodRCE.FormattedValueSuffix = "dB";
            this.RmsUnmodRCE.Key = "ResRmsUnmodRce";
            this.RmsUnmodRCE.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodRCE.NanAllowed = true;

            this.RmsUnmodRCEAvg.FormatString = "{0:F2}";
            this.RmsUnmodRCEAvg.FormattedValueSuffix = "dB";
            this.RmsUnmodRCEAvg.Key = "ResRmsUnmodRceAvg";
            this.RmsUnmodRCEAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodRCEAvg.NanAllowed = true;

            this.RmsUnmodRCEMax.FormatString = "{0:F2}";
            this.RmsUnmodRCEMax.FormattedValueSuffix = "dB";
            this.RmsUnmodRCEMax.Key = "ResRmsUnmodRceMax";
            this.RmsUnmodRCEMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodRCEMax.NanAllowed = true;

            this.RmsUnmodRCESD.FormatString = "{0:F2}";
            this.RmsUnmodRCESD.FormattedValueSuffix = "dB";
            this.RmsUnmodRCESD.Key = "ResRmsUnmodRceSD";
            this.RmsUnmodRCESD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodRCESD.NanAllowed = true;

            this.RmsUnmodEVM.FormatString = "{0:F2}";
            this.RmsUnmodEVM.FormattedValueSuffix = "%";
            this.RmsUnmodEVM.Key = "ResRmsUnmodEvm";
            this.RmsUnmodEVM.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodEVM.NanAllowed = true;

            this.RmsUnmodEVMAvg.FormatString = "{0:F2}";
            this.RmsUnmodEVMAvg.FormattedValueSuffix = "%";
            this.RmsUnmodEVMAvg.Key = "ResRmsUnmodEvmAvg";
            this.RmsUnmodEVMAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodEVMAvg.NanAllowed = true;

            this.RmsUnmodEVMMax.FormatString = "{0:F2}";
            this.RmsUnmodEVMMax.FormattedValueSuffix = "%";
            this.RmsUnmodEVMMax.Key = "ResRmsUnmodEvmMax";
            this.RmsUnmodEVMMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodEVMMax.NanAllowed = true;

            this.RmsUnmodEVMSD.FormatString = "{0:F2}";
            this.RmsUnmodEVMSD.FormattedValueSuffix = "%";
            this.RmsUnmodEVMSD.Key = "ResRmsUnmodEvmSD";
            this.RmsUnmodEVMSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RmsUnmodEVMSD.NanAllowed = true;

            // All four RSSI fields, the SD included, carry the dBm suffix with two decimals.
            this.RSSI.FormatString = "{0:F2}";
            this.RSSI.FormattedValueSuffix = "dBm";
            this.RSSI.Key = "ResRssi";
            this.RSSI.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RSSI.NanAllowed = true;

            this.RSSIAvg.FormatString = "{0:F2}";
            this.RSSIAvg.FormattedValueSuffix = "dBm";
            this.RSSIAvg.Key = "ResRssiAvg";
            this.RSSIAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RSSIAvg.NanAllowed = true;

            this.RSSIMax.FormatString = "{0:F2}";
            this.RSSIMax.FormattedValueSuffix = "dBm";
            this.RSSIMax.Key = "ResRssiMax";
            this.RSSIMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RSSIMax.NanAllowed = true;

            this.RSSISD.FormatString = "{0:F2}";
            this.RSSISD.FormattedValueSuffix = "dBm";
            this.RSSISD.Key = "ResRssiSD";
            this.RSSISD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.RSSISD.NanAllowed = true;

            // The current frequency error uses format argument A2 while its Avg, Max and SD use
            // A5. Companions therefore do not share the live value's format string. Each statement
            // on these lines configures one field fully.
            this.FreqError.Key = "ResFreqError"; this.FreqError.FormatString = "{0:A2}Hz"; this.FreqError.SaveRecallType = SettingSaveRecall.ResultsView; this.FreqError.NanAllowed = true;
            this.FreqErrorAvg.Key = "ResFreqErrorAvg"; this.FreqErrorAvg.FormatString = "{0:A5}Hz"; this.FreqErrorAvg.SaveRecallType = SettingSaveRecall.ResultsView; this.FreqErrorAvg.NanAllowed = true;
            this.FreqErrorMax.Key = "ResFreqErrorMax"; this.FreqErrorMax.FormatString = "{0:A5}Hz"; this.FreqErrorMax.SaveRecallType = SettingSaveRecall.ResultsView; this.FreqErrorMax.NanAllowed = true;
            this.FreqErrorSD.Key = "ResFreqErrorSD"; this.FreqErrorSD.FormatString = "{0:A5}Hz"; this.FreqErrorSD.SaveRecallType = SettingSaveRecall.ResultsView; this.FreqErrorSD.NanAllowed = true;

            // I/Q offset is shown in dB with two decimals, with the same settings for all four
            // fields.
            this.IqOffset.FormatString = "{0:F2}";
            this.IqOffset.FormattedValueSuffix = "dB";
            this.IqOffset.Key = "ResIqOffset";
            this.IqOffset.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqOffset.NanAllowed = true;

            this.IqOffsetAvg.FormatString = "{0:F2}";
            this.IqOffsetAvg.FormattedValueSuffix = "dB";
            this.IqOffsetAvg.Key = "ResIqOffsetAvg";
            this.IqOffsetAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqOffsetAvg.NanAllowed = true;

            this.IqOffsetMax.FormatString = "{0:F2}";
            this.IqOffsetMax.FormattedValueSuffix = "dB";
            this.IqOffsetMax.Key = "ResIqOffsetMax";
            this.IqOffsetMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqOffsetMax.NanAllowed = true;

            this.IqOffsetSD.FormatString = "{0:F2}";
            this.IqOffsetSD.FormattedValueSuffix = "dB";
            this.IqOffsetSD.Key = "ResIqOffsetSD";
            this.IqOffsetSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqOffsetSD.NanAllowed = true;

            // The unit is written into the format string after a space, so there is no
            // FormattedValueSuffix for these time fields.
            this.IqTimingSkew.FormatString = "{0:A3} s";
            this.IqTimingSkew.Key = "ResIqTimingSkew";
            this.IqTimingSkew.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqTimingSkew.NanAllowed = true;

            this.IqTimingSkewAvg.FormatString = "{0:A3} s";
            this.IqTimingSkewAvg.Key = "ResIqTimingSkewAvg";
            this.IqTimingSkewAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqTimingSkewAvg.NanAllowed = true;

            this.IqTimingSkewMax.FormatString = "{0:A3} s";
            this.IqTimingSkewMax.Key = "ResIqTimingSkewMax";
            this.IqTimingSkewMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqTimingSkewMax.NanAllowed = true;

            this.IqTimingSkewSd.FormatString = "{0:A3} s";
            this.IqTimingSkewSd.Key = "ResIqTimingSkewSd";
            this.IqTimingSkewSd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.IqTimingSkewSd.NanAllowed = true;

            // Quadrature error uses three decimals and a degree sign, so 0.25 formats as 0.250
            // followed by °.
            this.IqQuadError.FormatString = "{0:F3}";
            this.IqQuadError.FormattedValueSuffix = "°";
            this.IqQuadError.Key = "ResIqQuadErr";
            this.IqQuadError.NanAllowed = true;
            this.IqQuadError.SaveRecallType = SettingSaveRecall.ResultsView;

            this.IqQuadErrorAvg.FormatString = "{0:F3}";
            this.IqQuadErrorAvg.FormattedValueSuffix = "°";
            this.IqQuadErrorAvg.Key = "ResIqQuadErrAvg";
            this.IqQuadErrorAvg.NanAllowed = true;
            this.IqQuadErrorAvg.SaveRecallType = SettingSaveRecall.ResultsView;

            this.IqQuadErrorMax.FormatString = "{0:F3}";
            this.IqQuadErrorMax.FormattedValueSuffix = "°";
            this.IqQuadErrorMax.Key = "ResIqQuadErrMax";
            this.IqQuadErrorMax.NanAllowed = true;
            this.IqQuadErrorMax.SaveRecallType = SettingSaveRecall.ResultsView;

            this.IqQuadErrorSd.FormatString = "{0:F3}";
            this.IqQuadErrorSd.FormattedValueSuffix = "°";
            this.IqQuadErrorSd.Key = "ResIqQuadErrSd";
            this.IqQuadErrorSd.NanAllowed = true;
            this.IqQuadErrorSd.SaveRecallType = SettingSaveRecall.ResultsView;

            // The dB unit is part of the format string with no space, so 0.1 formats as 0.100dB.
            this.IqGainImbalance.FormatString = "{0:F3}dB";
            this.IqGainImbalance.Key = "ResIqGainImb";
            this.IqGainImbalance.NanAllowed = true;
            this.IqGainImbalance.SaveRecallType = SettingSaveRecall.ResultsView;

            this.IqGainImbalanceAvg.FormatString = "{0:F3}dB";
            this.IqGainImbalanceAvg.Key = "ResIqGainImbAvg";
            this.IqGainImbalanceAvg.NanAllowed = true;
            this.IqGainImbalanceAvg.SaveRecallType = SettingSaveRecall.ResultsView;

            this.IqGainImbalanceMax.FormatString = "{0:F3}dB";
            this.IqGainImbalanceMax.Key = "ResIqGainImbMax";
            this.IqGainImbalanceMax.NanAllowed = true;
            this.IqGainImbalanceMax.SaveRecallType = SettingSaveRecall.ResultsView;

            this.IqGainImbalanceSd.FormatString = "{0:F3}dB";
            this.IqGainImbalanceSd.Key = "ResIqGainImbSd";
            this.IqGainImbalanceSd.NanAllowed = true;
            this.IqGainImbalanceSd.SaveRecallType = SettingSaveRecall.ResultsView;

            // Symbol clock error is shown in ppm with three decimals, so 1.2 formats as 1.200
            // before the ppm suffix.
            this.SymbClockErr.FormatString = "{0:F3}";
            this.SymbClockErr.FormattedValueSuffix = "ppm";
            this.SymbClockErr.Key = "ResSymbClockErr";
            this.SymbClockErr.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SymbClockErr.NanAllowed = true;

            this.SymbClockErrAvg.FormatString = "{0:F3}";
            this.SymbClockErrAvg.FormattedValueSuffix = "ppm";
            this.SymbClockErrAvg.Key = "ResSymbClockErrAvg";
            this.SymbClockErrAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SymbClockErrAvg.NanAllowed = true;

            this.SymbClockErrMax.FormatString = "{0:F3}";
            this.SymbClockErrMax.FormattedValueSuffix = "ppm";
            this.SymbClockErrMax.Key = "ResSymbClockErrMax";
            this.SymbClockErrMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SymbClockErrMax.NanAllowed = true;

            this.SymbClockErrSD.FormatString = "{0:F3}";
            this.SymbClockErrSD.FormattedValueSuffix = "ppm";
            this.SymbClockErrSD.Key = "ResSymbClockErrSD";
            this.SymbClockErrSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SymbClockErrSD.NanAllowed = true;

            // Sync correlation has four decimals and no unit suffix; 0.5 formats as 0.5000.
            this.SyncCorr.FormatString = "{0:F4}";
            this.SyncCorr.Key = "ResSyncCorr";
            this.SyncCorr.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SyncCorr.NanAllowed = true;

            this.SyncCorrAvg.FormatString = "{0:F4}";
            this.SyncCorrAvg.Key = "ResSyncCorrAvg";
            this.SyncCorrAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SyncCorrAvg.NanAllowed = true;

            this.SyncCorrMax.FormatString = "{0:F4}";
            this.SyncCorrMax.Key = "ResSyncCorrMax";
            this.SyncCorrMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SyncCorrMax.NanAllowed = true;

            this.SyncCorrSD.FormatString = "{0:F4}";
            this.SyncCorrSD.Key = "ResSyncCorrSD";
            this.SyncCorrSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.SyncCorrSD.NanAllowed = true;

            // Time offset uses the same A3-plus-seconds format as the skew fields for all four
            // members.
            this.TimeOffset.FormatString = "{0:A3} s";
            this.TimeOffset.Key = "ResTimeOffset";
            this.TimeOffset.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TimeOffset.NanAllowed = true;

            this.TimeOffsetAvg.FormatString = "{0:A3} s";
            this.TimeOffsetAvg.Key = "ResTimeOffsetAvg";
            this.TimeOffsetAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TimeOffsetAvg.NanAllowed = true;

            this.TimeOffsetMax.FormatString = "{0:A3} s";
            this.TimeOffsetMax.Key = "ResTimeOffsetMax";
            this.TimeOffsetMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TimeOffsetMax.NanAllowed = true;

            this.TimeOffsetSD.FormatString = "{0:A3} s";
            this.TimeOffsetSD.Key = "ResTimeOffsetSD";
            this.TimeOffsetSD.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TimeOffsetSD.NanAllowed = true;

            // The validity flag only gets a key, ResultsView and a false default; it sets no
            // format and no NaN permission.
            this.TimeOffsetValid.Key = "ResTimeOffsetValid";
            this.TimeOffsetValid.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TimeOffsetValid.DefaultValue = false;

            // Each total-power field gets its own new AmplitudeUnitParameter. It must be assigned
            // before the next line, which writes dBm through AmplitudeUnit and would throw
            // NullReferenceException if it were still null.
            this.TotalPower.Key = "ResTotalPower";
            this.TotalPower.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TotalPower.AmplitudeUnit = new AmplitudeUnitParameter();
            this.TotalPower.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            // The current total power and its SD use {0:A2} dBm, while Avg and Max below use
            // {0:F2} dBm, so the group does not share one format.
            this.TotalPower.FormatString = "{0:A2} dBm";
            this.TotalPower.NanAllowed = true;

            this.TotalPowerAvg.Key = "ResTotalPowerAvg";
            this.TotalPowerAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TotalPowerAvg.AmplitudeUnit = new AmplitudeUnitParameter();
            this.TotalPowerAvg.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            this.TotalPowerAvg.FormatString = "{0:F2} dBm";
            this.TotalPowerAvg.NanAllowed = true;

            this.TotalPowerMax.Key = "ResTotalPowerMax";
            this.TotalPowerMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TotalPowerMax.AmplitudeUnit = new AmplitudeUnitParameter();
            this.TotalPowerMax.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            this.TotalPowerMax.FormatString = "{0:F2} dBm";
            this.TotalPowerMax.NanAllowed = true;

            this.TotalPowerSd.Key = "ResTotalPowerSD";
            this.TotalPowerSd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.TotalPowerSd.AmplitudeUnit = new AmplitudeUnitParameter();
            this.TotalPowerSd.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            this.TotalPowerSd.FormatString = "{0:A2} dBm";
            this.TotalPowerSd.NanAllowed = true;

            // Preamble RCE is kept twice: as a percentage here and as a dB value in the
            // ResPmblRceIndB group that follows, each with its own four fields.
            this.PreambleRce.Key = "ResPmblRce";
            this.PreambleRce.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRce.FormattedValueSuffix = "%";
            this.PreambleRce.FormatString = "{0:F2}";
            this.PreambleRce.NanAllowed = true;

            this.PreambleRceAvg.Key = "ResPmblRceAvg";
            this.PreambleRceAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceAvg.FormattedValueSuffix = "%";
            this.PreambleRceAvg.FormatString = "{0:F2}";
            this.PreambleRceAvg.NanAllowed = true;

            this.PreambleRceMax.Key = "ResPmblRceMax";
            this.PreambleRceMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceMax.FormattedValueSuffix = "%";
            this.PreambleRceMax.FormatString = "{0:F2}";
            this.PreambleRceMax.NanAllowed = true;

            this.PreambleRceSd.Key = "ResPmblRceSd";
            this.PreambleRceSd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceSd.FormattedValueSuffix = "%";
            this.PreambleRceSd.FormatString = "{0:F2}";
            this.PreambleRceSd.NanAllowed = true;

            // dB form of the preamble RCE, with the same two-decimal format as the percentage
            // group.
            this.PreambleRceIndB.Key = "ResPmblRceIndB";
            this.PreambleRceIndB.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceIndB.FormattedValueSuffix = "dB";
            this.PreambleRceIndB.FormatString = "{0:F2}";
            this.PreambleRceIndB.NanAllowed = true;

            this.PreambleRceIndBAvg.Key = "ResPmblRceIndBAvg";
            this.PreambleRceIndBAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceIndBAvg.FormattedValueSuffix = "dB";
            this.PreambleRceIndBAvg.FormatString = "{0:F2}";
            this.PreambleRceIndBAvg.NanAllowed = true;

            this.PreambleRceIndBMax.Key = "ResPmblRceIndBMax";
            this.PreambleRceIndBMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceIndBMax.FormattedValueSuffix = "dB";
            this.PreambleRceIndBMax.FormatString = "{0:F2}";
            this.PreambleRceIndBMax.NanAllowed = true;

            this.PreambleRceIndBSd.Key = "ResPmblRceIndBSd";
            this.PreambleRceIndBSd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleRceIndBSd.FormattedValueSuffix = "dB";
            this.PreambleRceIndBSd.FormatString = "{0:F2}";
            this.PreambleRceIndBSd.NanAllowed = true;

            // PCINR for R1 and R3 each have a separate four-field group in dB with two decimals.
            this.PreamblePcinrR1.Key = "ResPmblPcinrR1";
            this.PreamblePcinrR1.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR1.FormattedValueSuffix = "dB";
            this.PreamblePcinrR1.FormatString = "{0:F2}";
            this.PreamblePcinrR1.NanAllowed = true;

            this.PreamblePcinrR1Avg.Key = "ResPmblPcinrR1Avg";
            this.PreamblePcinrR1Avg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR1Avg.FormattedValueSuffix = "dB";
            this.PreamblePcinrR1Avg.FormatString = "{0:F2}";
            this.PreamblePcinrR1Avg.NanAllowed = true;

            this.PreamblePcinrR1Max.Key = "ResPmblPcinrR1Max";
            this.PreamblePcinrR1Max.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR1Max.FormattedValueSuffix = "dB";
            this.PreamblePcinrR1Max.FormatString = "{0:F2}";
            this.PreamblePcinrR1Max.NanAllowed = true;

            this.PreamblePcinrR1Sd.Key = "ResPmblPcinrR1Sd";
            this.PreamblePcinrR1Sd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR1Sd.FormattedValueSuffix = "dB";
            this.PreamblePcinrR1Sd.FormatString = "{0:F2}";
            this.PreamblePcinrR1Sd.NanAllowed = true;

            this.PreamblePcinrR3.Key = "ResPmblPcinrR3";
            this.PreamblePcinrR3.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR3.FormattedValueSuffix = "dB";
            this.PreamblePcinrR3.FormatString = "{0:F2}";
            this.PreamblePcinrR3.NanAllowed = true;

            this.PreamblePcinrR3Avg.Key = "ResPmblPcinrR3Avg";
            this.PreamblePcinrR3Avg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR3Avg.FormattedValueSuffix = "dB";
            this.PreamblePcinrR3Avg.FormatString = "{0:F2}";
            this.PreamblePcinrR3Avg.NanAllowed = true;

            this.PreamblePcinrR3Max.Key = "ResPmblPcinrR3Max";
            this.PreamblePcinrR3Max.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR3Max.FormattedValueSuffix = "dB";
            this.PreamblePcinrR3Max.FormatString = "{0:F2}";
            this.PreamblePcinrR3Max.NanAllowed = true;

            this.PreamblePcinrR3Sd.Key = "ResPmblPcinrR3Sd";
            this.PreamblePcinrR3Sd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreamblePcinrR3Sd.FormattedValueSuffix = "dB";
            this.PreamblePcinrR3Sd.FormatString = "{0:F2}";
            this.PreamblePcinrR3Sd.NanAllowed = true;

            // Boosting has its unit inside the format string, like gain imbalance, so 3 formats as
            // 3.000dB.
            this.PreambleBoosting.Key = "ResPmblBoosting";
            this.PreambleBoosting.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleBoosting.FormatString = "{0:F3}dB";
            this.PreambleBoosting.NanAllowed = true;

            this.PreambleBoostingAvg.Key = "ResPmblBoostingAvg";
            this.PreambleBoostingAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleBoostingAvg.FormatString = "{0:F3}dB";
            this.PreambleBoostingAvg.NanAllowed = true;

            this.PreambleBoostingMax.Key = "ResPmblBoostingMax";
            this.PreambleBoostingMax.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleBoostingMax.FormatString = "{0:F3}dB";
            this.PreambleBoostingMax.NanAllowed = true;

            this.PreambleBoostingSd.Key = "ResPmblBoostingSd";
            this.PreambleBoostingSd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleBoostingSd.FormatString = "{0:F3}dB";
            this.PreambleBoostingSd.NanAllowed = true;

            // The integer count and its Max set only key and save-recall type, leaving format and
            // NaN handling at the library defaults.
            this.PreambleNumOfErrors.Key = "ResPmblNumOfErrors";
            this.PreambleNumOfErrors.SaveRecallType = SettingSaveRecall.ResultsView;

            // One decimal for the double companions, so 1.5 formats as 1.5 and 2 as 2.0. NaN is
            // allowed for these two, unlike the integer count.
            this.PreambleNumOfErrorsAvg.Key = "ResPmblNumOfErrorsAvg";
            this.PreambleNumOfErrorsAvg.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleNumOfErrorsAvg.FormatString = "{0:F1}";
			this.PreambleNumOfErrorsAvg.NanAllowed = true;

            this.PreambleNumOfErrorsMax.Key = "ResPmblNumOfErrorsMax";
            this.PreambleNumOfErrorsMax.SaveRecallType = SettingSaveRecall.ResultsView;

            this.PreambleNumOfErrorsSd.Key = "ResPmblNumOfErrorsSd";
            this.PreambleNumOfErrorsSd.SaveRecallType = SettingSaveRecall.ResultsView;
            this.PreambleNumOfErrorsSd.FormatString = "{0:F1}";
            this.PreambleNumOfErrorsSd.NanAllowed = true;

            // Mean transmit power is a plain double with a dBm suffix rather than an amplitude
            // parameter with a unit object.
            this.MeanTransmitPower.FormatString = "{0:F2}";
            this.MeanTransmitPower.Key = "ResMeanTransmitPower";
            this.MeanTransmitPower.FormattedValueSuffix = "dBm";
            this.MeanTransmitPower.SaveRecallType = SettingSaveRecall.ResultsView;
            this.MeanTransmitPower.NanAllowed = true;

            // The MHz suffix is only a display label; the two-decimal format does not convert the
            // value.
            this.NominalBwForDisplay.FormatString = "{0:F2}";
            this.NominalBwForDisplay.FormattedValueSuffix = "MHz";
            this.NominalBwForDisplay.Key = "ResNominalBwForDisplay";
            this.NominalBwForDisplay.SaveRecallType = SettingSaveRecall.ResultsView;
            this.NominalBwForDisplay.NanAllowed = true;

            // The dBm and dBc flatness figures have no suffix, so the unit appears only in the
            // field and key names.
            this.MaxAbsFlatness_dBm.FormatString = "{0:F2}";
            this.MaxAbsFlatness_dBm.Key = "ResMaxAbsFlatness_dBm";
            this.MaxAbsFlatness_dBm.SaveRecallType = SettingSaveRecall.ResultsView;
            this.MaxAbsFlatness_dBm.NanAllowed = true;

            this.MaxAbsFlatness_dBc.FormatString = "{0:F2}";
            this.MaxAbsFlatness_dBc.Key = "ResMaxAbsFlatness_dBc";
            this.MaxAbsFlatness_dBc.SaveRecallType = SettingSaveRecall.ResultsView;
            this.MaxAbsFlatness_dBc.NanAllowed = true;

            // The limit sets CustomerVisible and a null entry quantizer explicitly, which the two
            // level fields above do not.
            this.MaxAbsFlatness_dBLimit.CustomerVisible = true;
            this.MaxAbsFlatness_dBLimit.EntryQuantizer = null;
            this.MaxAbsFlatness_dBLimit.FormatString = "{0:F2}";
            this.MaxAbsFlatness_dBLimit.Key = "ResMaxAbsFlatness_dBLimit";
            this.MaxAbsFlatness_dBLimit.NanAllowed = true;
            this.MaxAbsFlatness_dBLimit.SaveRecallType = SettingSaveRecall.ResultsView;

            // FormattedValue "0" is what {0:D} gives for zero, so the display text matches the
            // format before any result arrives. The Min and Diff index blocks do the same.
            this.MaxAbsFlatness_Index.CustomerVisible = true;
            this.MaxAbsFlatness_Index.DisabledErrorMessage = "";
            this.MaxAbsFlatness_Index.DisplayName = "";
            this.MaxAbsFlatness_Index.EntryQuantizer = null;
            this.MaxAbsFlatness_Index.FormatString = "{0:D}";
            this.MaxAbsFlatness_Index.FormattedValue = "0";
            this.MaxAbsFlatness_Index.Key = "ResMaxAbsFlatness_Index";
            this.MaxAbsFlatness_Index.SaveRecallType = SettingSaveRecall.ResultsView;

            // The minimum and differential blocks set every property explicitly, including empty
            // messages and null dynamic limits. Each starts with the text "0.00", which is {0:F2}
            // for zero.
            this.MinAbsFlatness_dBm.CustomerVisible = true;
            this.MinAbsFlatness_dBm.DisabledErrorMessage = "";
            this.MinAbsFlatness_dBm.DisplayName = "";
            this.MinAbsFlatness_dBm.DynamicMax = null;
            this.MinAbsFlatness_dBm.DynamicMin = null;
            this.MinAbsFlatness_dBm.EntryQuantizer = null;
            this.MinAbsFlatness_dBm.FormatString = "{0:F2}";
            this.MinAbsFlatness_dBm.FormattedValue = "0.00";
            this.MinAbsFlatness_dBm.Key = "ResMinAbsFlatness_dBm";
            this.MinAbsFlatness_dBm.NanAllowed = true;
            this.MinAbsFlatness_dBm.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MinAbsFlatness_dBc.CustomerVisible = true;
            this.MinAbsFlatness_dBc.DisabledErrorMessage = "";
            this.MinAbsFlatness_dBc.DisplayName = "";
            this.MinAbsFlatness_dBc.DynamicMax = null;
            this.MinAbsFlatness_dBc.DynamicMin = null;
            this.MinAbsFlatness_dBc.EntryQuantizer = null;
            this.MinAbsFlatness_dBc.FormatString = "{0:F2}";
            this.MinAbsFlatness_dBc.FormattedValue = "0.00";
            this.MinAbsFlatness_dBc.Key = "ResMinAbsFlatness_dBc";
            this.MinAbsFlatness_dBc.NanAllowed = true;
            this.MinAbsFlatness_dBc.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MinAbsFlatness_dBLimit.CustomerVisible = true;
            this.MinAbsFlatness_dBLimit.DisabledErrorMessage = "";
            this.MinAbsFlatness_dBLimit.DisplayName = "";
            this.MinAbsFlatness_dBLimit.DynamicMax = null;
            this.MinAbsFlatness_dBLimit.DynamicMin = null;
            this.MinAbsFlatness_dBLimit.EntryQuantizer = null;
            this.MinAbsFlatness_dBLimit.FormatString = "{0:F2}";
            this.MinAbsFlatness_dBLimit.FormattedValue = "0.00";
            this.MinAbsFlatness_dBLimit.Key = "ResMinAbsFlatness_dBLimit";
            this.MinAbsFlatness_dBLimit.NanAllowed = true;
            this.MinAbsFlatness_dBLimit.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MinAbsFlatness_Index.CustomerVisible = true;
            this.MinAbsFlatness_Index.DisabledErrorMessage = "";
            this.MinAbsFlatness_Index.DisplayName = "";
            this.MinAbsFlatness_Index.EntryQuantizer = null;
            this.MinAbsFlatness_Index.FormatString = "{0:D}";
            this.MinAbsFlatness_Index.FormattedValue = "0";
            this.MinAbsFlatness_Index.Key = "ResMinAbsFlatness_Index";
            this.MinAbsFlatness_Index.SaveRecallType = SettingSaveRecall.ResultsView;

            // Differential flatness has no dBm/dBc pair: one dB value, its limit and an index, for
            // the maximum here and the minimum below.
            this.MaxDiffFlatness_dB.CustomerVisible = true;
            this.MaxDiffFlatness_dB.DisabledErrorMessage = "";
            this.MaxDiffFlatness_dB.DisplayName = "";
            this.MaxDiffFlatness_dB.DynamicMax = null;
            this.MaxDiffFlatness_dB.DynamicMin = null;
            this.MaxDiffFlatness_dB.EntryQuantizer = null;
            this.MaxDiffFlatness_dB.FormatString = "{0:F2}";
            this.MaxDiffFlatness_dB.FormattedValue = "0.00";
            this.MaxDiffFlatness_dB.Key = "ResMaxDiffFlatness_dB";
            this.MaxDiffFlatness_dB.NanAllowed = true;
            this.MaxDiffFlatness_dB.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MaxDiffFlatness_dBLimit.CustomerVisible = true;
            this.MaxDiffFlatness_dBLimit.DisabledErrorMessage = "";
            this.MaxDiffFlatness_dBLimit.DisplayName = "";
            this.MaxDiffFlatness_dBLimit.DynamicMax = null;
            this.MaxDiffFlatness_dBLimit.DynamicMin = null;
            this.MaxDiffFlatness_dBLimit.EntryQuantizer = null;
            this.MaxDiffFlatness_dBLimit.FormatString = "{0:F2}";
            this.MaxDiffFlatness_dBLimit.FormattedValue = "0.00";
            this.MaxDiffFlatness_dBLimit.Key = "ResMaxDiffFlatness_dBLimit";
            this.MaxDiffFlatness_dBLimit.NanAllowed = true;
            this.MaxDiffFlatness_dBLimit.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MaxDiffFlatness_Index.CustomerVisible = true;
            this.MaxDiffFlatness_Index.DisabledErrorMessage = "";
            this.MaxDiffFlatness_Index.DisplayName = "";
            this.MaxDiffFlatness_Index.EntryQuantizer = null;
            this.MaxDiffFlatness_Index.FormatString = "{0:D}";
            this.MaxDiffFlatness_Index.FormattedValue = "0";
            this.MaxDiffFlatness_Index.Key = "ResMaxDiffFlatness_Index";
            this.MaxDiffFlatness_Index.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MinDiffFlatness_dB.CustomerVisible = true;
            this.MinDiffFlatness_dB.DisabledErrorMessage = "";
            this.MinDiffFlatness_dB.DisplayName = "";
            this.MinDiffFlatness_dB.DynamicMax = null;
            this.MinDiffFlatness_dB.DynamicMin = null;
            this.MinDiffFlatness_dB.EntryQuantizer = null;
            this.MinDiffFlatness_dB.FormatString = "{0:F2}";
            this.MinDiffFlatness_dB.FormattedValue = "0.00";
            this.MinDiffFlatness_dB.Key = "ResMinDiffFlatness_dB";
            this.MinDiffFlatness_dB.NanAllowed = true;
            this.MinDiffFlatness_dB.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MinDiffFlatness_dBLimit.CustomerVisible = true;
            this.MinDiffFlatness_dBLimit.DisabledErrorMessage = "";
            this.MinDiffFlatness_dBLimit.DisplayName = "";
            this.MinDiffFlatness_dBLimit.DynamicMax = null;
            this.MinDiffFlatness_dBLimit.DynamicMin = null;
            this.MinDiffFlatness_dBLimit.EntryQuantizer = null;
            this.MinDiffFlatness_dBLimit.FormatString = "{0:F2}";
            this.MinDiffFlatness_dBLimit.FormattedValue = "0.00";
            this.MinDiffFlatness_dBLimit.Key = "ResMinDiffFlatness_dBLimit";
            this.MinDiffFlatness_dBLimit.NanAllowed = true;
            this.MinDiffFlatness_dBLimit.SaveRecallType = SettingSaveRecall.ResultsView;

            this.MinDiffFlatness_Index.CustomerVisible = true;
            this.MinDiffFlatness_Index.DisabledErrorMessage = "";
            this.MinDiffFlatness_Index.DisplayName = "";
            this.MinDiffFlatness_Index.EntryQuantizer = null;
            this.MinDiffFlatness_Index.FormatString = "{0:D}";
            this.MinDiffFlatness_Index.FormattedValue = "0";
            this.MinDiffFlatness_Index.Key = "ResMinDiffFlatness_Index";
            this.MinDiffFlatness_Index.SaveRecallType = SettingSaveRecall.ResultsView;

            // Identity results get only a key and ResultsView, with no format, so the library's
            // default display applies.
            this.PrbsSeedDetected.Key = "ResPrbsSeedDetected";
            this.PrbsSeedDetected.SaveRecallType = SettingSaveRecall.ResultsView;

            this.PrbsSeed.Key = "ResPrbsSeed";
            this.PrbsSeed.SaveRecallType = SettingSaveRecall.ResultsView;

            this.CellId.Key = "ResCellId";
            this.CellId.SaveRecallType = SettingSaveRecall.ResultsView;

            this.Segment.Key = "ResSegment";
            this.Segment.SaveRecallType = SettingSaveRecall.ResultsView;

            // The overall limit-test flag and the verdicts below set no SaveRecallType, unlike the
            // results in this method.
            this.LimitTest.Key = "LimitTest";
            this.LimitTest.DefaultValue = false;

            // Every single verdict starts at NoTest. It keeps that default until something writes
            // a pass or fail result.
            this.LimitTestRmsRce.Key = "LimitTestRmsRce";
            this.LimitTestRmsRce.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestPeakRce.Key = "LimitTestPeakRce";
            this.LimitTestPeakRce.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestPilotRce.Key = "LimitTestPilotRce";
            this.LimitTestPilotRce.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestFreqErr.Key = "LimitTestFreqErr";
            this.LimitTestFreqErr.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestTimeOffset.Key = "LimitTestTimeOffset";
            this.LimitTestTimeOffset.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestIqOffset.Key = "LimitTestIqOffset";
            this.LimitTestIqOffset.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestSpecFlatAbsMax.Key = "LimitTestSpecFlatAbsMax";
            this.LimitTestSpecFlatAbsMax.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestSpecFlatAbsMin.Key = "LimitTestSpecFlatAbsMin";
            this.LimitTestSpecFlatAbsMin.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestSpecFlatDiffMax.Key = "LimitTestSpecFlatDiffMax";
            this.LimitTestSpecFlatDiffMax.DefaultValue = LimitTestResult.NoTest;

            this.LimitTestSpecFlatDiffMin.Key = "LimitTestSpecFlatDiffMin";
            this.LimitTestSpecFlatDiffMin.DefaultValue = LimitTestResult.NoTest;

            // Per-data-burst verdicts are a list whose element type is the same LimitTestResult
            // enum parameter used for the single verdicts.
            this.LimitTestDataBurstList.Key = "LimitTestDataBurstList";
            this.LimitTestDataBurstList.ElementType = new EnumParameter<LimitTestResult>(true, null);

            this.LimitTestPreambleBoosting.Key = "LimitTestPreambleBoosting";
            this.LimitTestPreambleBoosting.DefaultValue = LimitTestResult.NoTest;

            // The key here is "LimitTestPreambleErrors", which differs from the field name, so a
            // search by field name will not find the key.
            this.LimitTestPreambleNumErrors.Key = "LimitTestPreambleErrors";
            this.LimitTestPreambleNumErrors.DefaultValue = LimitTestResult.NoTest;
        }

        /// <summary>
        /// Rebuilds the 25-slot results array, binds list fields to fixed slots and keys them, keys
        /// the separately built lists and scalars, and creates the map-info lists with their SCPI
        /// commands. It runs after InitializeComponent because it writes to m_ChannelPower and
        /// m_OccupiedBw.
        /// </summary>
        private void InitializeListParameters()
        {
            // Both default and current value are set, so the flag reads false right away and also
            // resets to false.
            this.m_IsResultsUpdated.Key = "IsResultsUpdated";
            this.m_IsResultsUpdated.DefaultValue = false;
            this.m_IsResultsUpdated.Value = false;

            // Replaces the array built by the field initializer. Size is set before any slot is
            // indexed, and every slot used below (1 to 14, 21 and 22) lies within 0..24.
            this.m_ResultsVectors = new SAListParameterArray<float>();
            this.m_ResultsVectors.Key = "MeasReadFetch";
            this.m_ResultsVectors.Size = 25;
            // Slot 1 gets a default and a value that are each a new 105-element float array. The
            // language fills these with zeros, so the slot starts as 105 zero samples.
            this.m_ResultsVectors[1].DefaultValue = new SAListValue<float>(new float[105]);
            this.m_ResultsVectors[1].Value = new SAListValue<float>(new float[105]);
            
            // IqMeas is rebound from its own object to slot 8 before its key is set. The other I/Q
            // lists are not taken from the array.
            this.IqMeas = this.m_ResultsVectors[8];
            this.IqMeas.Key = "ResIqMeas";
            this.IqMeasI.Key = "ResIqMeasI";
            this.IqMeasQ.Key = "ResIqMeasQ";
            this.IqRef.Key = "ResIqRef";
            this.IqRefI.Key = "ResIqRefI";
            this.IqRefQ.Key = "ResIqRefQ";

            this.SymbolErrorVec.Key = "ResSymbolErrorVec";
            this.SymbolPowerVec.Key = "ResSymbolPowerVec";

            // Slot map for the error and power data: 2 dB symbol error, 3 and 4 RMS error against
            // subcarrier and symbol, 5 symbol power in dBm, 6 and 7 RMS power against subcarrier
            // and symbol.
            this.SymbolErrorInDBVec = this.m_ResultsVectors[2];
            this.SymbolErrorInDBVec.Key = "ResSymbolErrorInDBVec";

            this.SymbolPowerIndBmVec = this.m_ResultsVectors[5];
            this.SymbolPowerIndBmVec.Key = "ResSymbolPowerInDBMVec";

            this.RmsSymbolErrVsSubcarr = this.m_ResultsVectors[3];
            this.RmsSymbolErrVsSubcarr.Key = "ResRmsSymbolErrVsSubcarr";

            this.RmsSymbolErrVsSymbol = this.m_ResultsVectors[4];
            this.RmsSymbolErrVsSymbol.Key = "ResRmsSymbolErrVsSymbol";

            this.RmsSymbolPwrVsSubcarr = this.m_ResultsVectors[6];
            this.RmsSymbolPwrVsSubcarr.Key = "ResRmsSymbolPwrVsSubcarr";

            this.RmsSymbolPwrVsSymbol = this.m_ResultsVectors[7];
            this.RmsSymbolPwrVsSymbol.Key = "ResRmsSymbolPwrVsSymbol";

            // Slots 9 to 14 hold absolute flatness (trace, upper mask, lower mask) followed by
            // differential flatness in the same order.
            this.AbsSpecFlatnessVec = this.m_ResultsVectors[9];
            this.AbsSpecFlatnessVec.Key = "ResAbsSpecFlatnessVec";

            this.AbsSpecFlatnessUpperMaskVec = m_ResultsVectors[10];
            // This key reads "Flatnes" with one s, unlike the lower-mask key below, so lookups
            // must use this exact spelling.
            this.AbsSpecFlatnessUpperMaskVec.Key = "ResAbsSpecFlatnesUpperMaskVec";

            this.AbsSpecFlatnessLowerMaskVec = m_ResultsVectors[11];
            this.AbsSpecFlatnessLowerMaskVec.Key = "ResAbsSpecFlatnessLowerMaskVec";

            this.DiffSpecFlatnessVec = m_ResultsVectors[12];
            this.DiffSpecFlatnessVec.Key = "ResDiffSpecFlatnessVec";

            this.DiffSpecFlatnessUpperMaskVec = m_ResultsVectors[13];
            this.DiffSpecFlatnessUpperMaskVec.Key = "ResDiffSpecFlatnessUpperMaskVec";

            this.DiffSpecFlatnessLowerMaskVec = m_ResultsVectors[14];
            this.DiffSpecFlatnessLowerMaskVec.Key = "ResDiffSpecFlatnessLowerMaskVec";

            // Burst and active-index lists hold integer elements. The float lists and integer
            // scalars here only receive keys.
            this.BebopDataBurstV.Key = "ResBebopDataBurstV";
            this.BebopDataBurstV.ElementType = new IntParameter();
            this.BebopNumSubcarrier.Key = "ResBebopZoneNumSubcarriers";
            this.BebopSubcarrMin.Key = "ResBebopZoneSubcarMin";
            this.BebopSubCarrMax.Key = "ResBebopZoneSubcarMax";
            this.BebopEvmBurstV.Key = "ResBebopEvmBurstV";
            this.BebopStatePosV.Key = "ResBebopStatePosV";
            // These two are keyed with a "Setup" prefix although every other key in this group
            // starts with "Res", and no save-recall type is set for them.
            this.BebopMeasRegInterval.Key = "SetupBebopMeasRegInterval";
            this.BebopMeasRegOffset.Key = "SetupBebopMeasRegOffset";
            this.BebopBurstPowerV.Key = "ResBebopBurstPowerV";
            this.BebopBurstPilotPowerV.Key = "ResBebopBurstPilotPowerV";
            this.ActiveBurstIndex.Key = "ResActiveBurstIndex";
            this.ActiveBurstIndex.ElementType = new IntParameter();

            // Overwrites the keys from InitializeComponent. Channel power keeps "ResChannelPower",
            // and occupied bandwidth changes from "ResOccupiedBW" to "ResOccupiedBw".
            this.m_ChannelPower.Key = "ResChannelPower";
            this.m_OccupiedBw.Key = "ResOccupiedBw";

            // The downlink map list is built here with string elements and hidden from the
            // customer. The SCPI command string is registered through the base class's
            // SetScpiCommand.
            this.m_DlMapInfo = new ListParameter();
            this.m_DlMapInfo.Key = "DlMapInfo";
            this.m_DlMapInfo.ElementType = new StringParameter();
            this.m_DlMapInfo.CustomerVisible = false;
            // In SCPI notation the bracketed ":BTS" node is optional and upper-case letters mark
            // the short form, so ":CALC:EVM:MAP:INFO" reaches the same command.
            this.SetScpiCommand(this.m_DlMapInfo, ":CALCulate:EVM:MAP[:BTS]:INFOrmation");

            this.m_UlMapInfo = new ListParameter();
            this.m_UlMapInfo.Key = "UlMapInfo";
            this.m_UlMapInfo.ElementType = new StringParameter();
            this.m_UlMapInfo.CustomerVisible = false;
            // The uplink list mirrors the downlink one but uses a required ":MS" node in its
            // command string.
            this.SetScpiCommand(this.m_UlMapInfo, ":CALCulate:EVM:MAP:MS:INFOrmation");

            // Replaces the list from the field initializer and gives it integer elements. Its key
            // has no "Res" prefix.
            this.BebopDataBurstModFmt = new ListParameter();
            this.BebopDataBurstModFmt.Key = "DataBurstModFmt";
            this.BebopDataBurstModFmt.ElementType = new IntParameter();

            // Symbol interval and offset are saved as MeasSetup, so they belong to the measurement
            // setup rather than to the results view.
            this.m_SymbolInterval.Key = "SymbolInterval"; this.m_SymbolInterval.SaveRecallType = SettingSaveRecall.MeasSetup;
            this.m_SymbolOffset.Key = "SymbolOffset"; this.m_SymbolOffset.SaveRecallType = SettingSaveRecall.MeasSetup;
            this.AntennaIndex.Key = "AntennaIndex";

            // Slots 21 and 22 only receive keys here. They are not bound to fields and get no
            // default value.
            this.m_ResultsVectors[21].Key = "ResSpecFlatnessOffsetInfo";
            this.m_ResultsVectors[22].Key = "ResSpecFlatnessOffsetInfoDigest";
        }
        
    }
}
