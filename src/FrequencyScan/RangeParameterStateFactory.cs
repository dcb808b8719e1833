/*
 * Builds and holds the parameter set for a frequency scan of ten ranges. Each per-range setting
 * (start, stop, centre, span, RBW variants, step, dwell, scan points, scan time, attenuation,
 * preamp and input) is an array indexed 0 to 9, and a few single-valued selectors and counters sit
 * alongside them. The constructor reads platform limits from the shared data dictionary and
 * derives the default stop frequencies and point counts. InitializeObjects then creates every
 * parameter, binds most arrays to SCPI paths under the measurement node and fills limits,
 * providers and defaults in one loop. ConnectScpi adds hand-built SCPI nodes whose setters and
 * getters turn a 1-based range suffix into a 0-based array index. DoRangeToSASCPI and
 * DoSelectedRangeToSA decide whether DoRangeToSA may run; DoRangeToSA copies one range into the
 * "SA Range" parameters and switches to the SAMS application's GPSA measurement.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Instrument.Shared;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Instrument.Shared.Utils;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.FrequencyScan
{

    /// <summary>
    /// RangeParameterStateFactory
    /// </summary>
    /// 
    [SuppressMessage("Microsoft.Performance", "CA1812:RemoveClass", Justification = "Not needed; instantiated by MeasurementService", Scope = "member", Target = "BriroDor.Measurements.FrequencyScan.RangeParameterStateFactory")]
    [DesignerCategory("")]
    public class RangeParameterStateFactory : StateFactoryBase
    {
        // Constants.        
        /// <summary>
        /// number of range
        /// </summary>
        public static readonly int numberOfRanges = 10;

        /// <summary>
        /// Minimum range rbw
        /// </summary>
        internal static readonly double c_RangeRbwMin = 1.0;
        /// <summary>
        /// Maximum range rbw
        /// </summary>
        internal static readonly double c_RangeRbwMax = 8.0e6;
        /// <summary>
        /// Maximum range dwell time step in second
        /// </summary>
        public static readonly double MAX_RANGE_DWELLTIME_STEP = 100; //Seconds
        /// <summary>
        /// Maximum range dwell time in second
        /// </summary>
        public static readonly double MAX_RANGE_DWELLTIME = 4000.0; // seconds
        /// <summary>
        /// Minimum range dwell time in second
        /// </summary>
        public static readonly double MIN_RANGE_DWELLTIME = 1e-6;
        /// <summary>
        /// Minimum range dwell time TDS
        /// </summary>
        public static readonly double MIN_RANGE_DWELLTIME_TDS = 0.01;
        /// <summary>
        /// Maximum sweep time in second
        /// </summary>
        public static readonly double MAX_RANGE_SCANTIME_STEP_TDS = FreqScanMeasurement.MAX_TRACE_POINT * RangeParameterStateFactory.MAX_RANGE_DWELLTIME_STEP;
        /// <summary>
        /// Maximum range scan time in second
        /// </summary>
        public static readonly double MAX_RANGE_SCANTIME = 4000;  // seconds
        /// <summary>
        /// Default range stop frequency
        /// </summary>
        public double[] DefaultRangeStopFrequencyArray
        {
            get
            {
                // Returns the array field itself rather than a copy, so a caller that writes into
                // the returned array changes the defaults this instance holds.
                return m_defaultRangeStopFrequencyArray;
            }
        }

        #region Delegates
        /// <summary>
        /// Only index 4 (range 5) is on by default, which matches the default value 5 given to both
        /// selected-range parameters in InitializeObjects.
        /// </summary>
        private static readonly bool[] DefaultRangeStateArray = { false, false, false, false, true, false, false, false, false, false };
        /// <summary>
        /// Default start frequency array in hertz
        /// </summary>
        public static readonly double[] DefaultRangeStartFrequencyArray = { 9e3, 150e3, 30e6, 300e6, 30e6, 1e9, 1e9, 1.0001e9, 1.0002e9, 1.0003e9 };
        /// <summary>
        /// Default RBW per range, paired by index with the start and stop defaults: 200 Hz for
        /// range 1 and 120 kHz for the enabled default range 5. Both m_rangeRbw and m_rangeMAMRbw
        /// take these values.
        /// </summary>
        private static readonly double[] DefaultRangeResBwArray = { 200, 9e3, 120e3, 120e3, 120e3, 1e6, 1e6, 1e6, 1e6, 1e6 };
        /// <summary>
        /// Defaults for the RBWX and MAMRBWX arrays, indexed by range. Each entry is smaller than
        /// the matching entry in DefaultRangeResBwArray, for example 150 against 200 and 680e3
        /// against 1e6.
        /// </summary>
        private static readonly double[] DefaultRangeResBwXArray = { 150, 6.2e3, 91e3, 91e3, 91e3, 680e3, 680e3, 680e3, 680e3, 680e3 };
        /// <summary>
        /// Default scan time per range, in seconds. InitializeObjects uses each entry as the
        /// scan-time default and, divided by (points − 1), as the dwell default. For range 1 that
        /// gives 5.784008 / 1410 ≈ 4.10 ms per point.
        /// </summary>
        private static readonly double[] DefaultRangeScanTimeArray = { 5.784008, 0.71691426666666661, 0.030300000000000001, 0.078551066666666672, 0.10885106666666667, 0.22666666666666666, 0.001, 0.001, 0.001, 0.001 };

        /// <summary>
        /// Delegate for immediate action
        /// </summary>
        public delegate void ImmediateActionDelegate();
        /// <summary>
        /// Delegate pass a range
        /// </summary>
        /// <param name="range"></param>
        public delegate void Delegate_int(int range);

        /// <summary>
        /// Delegate shapes used only by ConnectScpi. In each one the int is the 1-based range
        /// number that the SCPI numeric suffix supplies, and the private setters and getters below
        /// match these signatures.
        /// </summary>
        private delegate void SetFeedDelegateInput(int range, RFInput si);
        private delegate RFInput GetFeedDelegateInput(int range);
        private delegate void SetRangeStepDelegate(int range, double step);
        private delegate double GetRangeStepDelegate(int range);
        private delegate void SetRangeRbwDelegate(int range, double rbw);
        private delegate double GetRangeRbwDelegate(int range);

        #endregion

        // Members
        private double[] m_defaultRangeStopFrequencyArray;
        /// <summary>
        /// Default scan-point count per range, built in the constructor. Index 5 depends on the
        /// platform's nominal stop frequency, and indices 6 to 9 hold the minimum of 2 points.
        /// </summary>
        private int[] m_defaultRangeSweepPointArray;
        /// <summary>
        /// Single-valued selectors. Their limits are 1 to numberOfRanges, except m_rangeCounter,
        /// which allows 0 to 20.
        /// </summary>
        private IIntParameter m_rangeNum;
        private IIntParameter m_rangeCounter;
        private IIntParameter m_selectedRange;       
        private IIntParameter _selectedDisplayRange;
        /// <summary>
        /// Every array field from here on gets Size numberOfRanges, and element i holds the setting
        /// for range i + 1.
        /// </summary>
        private IBooleanParameterArray m_rangeState;
        private IIntParameter m_rangeNumStateOn;
        private IFrequencyParameterArray m_rangeStartFreq;
        private IFrequencyParameterArray m_rangeStopFreq;
        /// <summary>
        /// Per-range knob increment. InitializeObjects gives it no SaveRecallType and no SCPI path,
        /// only limits, a default and providers.
        /// </summary>
        private IFrequencyParameterArray m_rangeFreqRPG;
        /// <summary>
        /// Centre and span are marked SaveRecallType.None, so they are neither saved nor recalled
        /// with the state.
        /// </summary>
        private IFrequencyParameterArray m_rangeCentFreq;
        private IFrequencyParameterArray m_rangeSpan;
        private IFrequencyParameterArray m_rangeRbw;
        private IBooleanParameterArray m_rangeRbwMode;
        private IFrequencyParameterArray m_rangeRbwx;
        private IFrequencyParameterArray m_rangeMAMRbw;
        private IFrequencyParameterArray m_rangeMAMRbwx;
        private IFrequencyParameterArray m_rangeStep;
        /// <summary>
        /// Step size for swept operation. It is not saved, and DoStepMaximizationForEMC32 copies it
        /// into m_rangeStep for each enabled range.
        /// </summary>
        private IFrequencyParameterArray m_rangeStepSweptEMC;
        private IBooleanParameterArray m_rangeStepMode;
        private ITimeParameterArray m_rangeMeasTime;
        private IBooleanParameterArray m_rangeMeasTimeMode;
        private IIntParameterArray m_rangeScanPoints;
        private IBooleanParameterArray m_rangeScanPointsMode;
        private ITimeParameterArray m_rangeScanTime;
        private IBooleanParameterArray m_rangeScanTimeMode;
        /// <summary>
        /// Decides whether the hand-built SCAN:STEP SCPI node reads and writes m_rangeStep or
        /// m_rangeLogPercentScan for a range.
        /// </summary>
        private IEnumParameterArray m_rangeAutoStepMode;
        private IBooleanParameterArray _isRangePprbwMode;
        private IBooleanParameterArray _isRangeLogPercentMode;
        private IEnumParameterArray _rangeIntPreampMode;
        private IIntParameterArray m_rangePPRBW;
        private IDoubleParameterArray m_rangeLogPercentScan;
        private IRelativeAmplitudeParameterArray m_rangeAtten;
        private IBooleanParameterArray m_rangeIntPreampState;
        private IEnumParameterArray m_rangeIntPreampBand;
        private IEnumParameterArray m_rangeInput;
        private IBooleanParameterArray m_rangeAutorange;
        private IBooleanParameterArray m_rangeAutoPreamp;

        /// <summary>
        /// Immediate actions that are triggered from the front panel and from SCPI. Both end up
        /// calling DoRangeToSA.
        /// </summary>
        private ImmediateAction m_selectedRangeToSA;
        private ImmediateAction m_rangeToSA;

        /// <summary>
        /// The resource manager supplies the error and disabled-state message texts. m_platform
        /// holds platform values whose entries are unboxed with direct casts.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        private IMessageService m_msgService;
        private Hashtable m_platform;

        private IDataDictionary m_data;
        private string m_measNode;
        /// <summary>
        /// Flag keyed "Recall" that starts false and is excluded from save and recall.
        /// </summary>
        private IBooleanParameter m_recall;
        /// <summary>
        /// RangeParameterStateFactory Constructor
        /// </summary>
        public RangeParameterStateFactory(IDataDictionary data, string measNode)
            : base("RangeParameterStateFactory")
        {
            m_data = data;
            m_measNode = measNode;

            // Services come from InstrumentServiceProvider. The resource manager named
            // "EMIReceiver" provides every message key used in this class.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // The platform table must already be in the data dictionary under "PlatformDatabase".
            // Its numeric entries are unboxed with (double) casts, so each one must be stored as a
            // double, or the cast throws InvalidCastException.
            m_platform = m_data.SafeGet<Hashtable>("PlatformDatabase");

            double stopDefaultNominal = (double)m_platform["StopDefaultNominal"];
            // Range 6 stops at the smaller of 18 GHz and the platform's nominal default stop. A
            // nominal 26.5 GHz gives 18 GHz, and a nominal 7 GHz gives 7 GHz. Ranges 7 to 10 are
            // 100 kHz-wide slices just above 1 GHz.
            m_defaultRangeStopFrequencyArray = new double[]	{150e3, 30e6, 300e6, 1e9, 1e9, Math.Min(18e9, stopDefaultNominal), 1.0001e9, 1.0002e9, 1.0003e9, 1.0004e9 };

            int defaultSweepPointFor1GHzAndAbove = EmiUtilities.GetCisprEorMILStd_More1GHzDefaultSweepPoint(stopDefaultNominal);
            // Range 6's point count comes from EmiUtilities for the same nominal stop frequency.
            // The other counts are fixed, and ranges 7 to 10 use 2 points, so their step equals
            // their whole 100 kHz span.
            m_defaultRangeSweepPointArray = new int[] { 1411, 6635, 4501, 11667, 16167, defaultSweepPointFor1GHzAndAbove, 2, 2, 2, 2 };

            // This call must come last. InitializeObjects reads m_defaultRangeStopFrequencyArray
            // and m_defaultRangeSweepPointArray, which would still be null if it ran before they
            // were assigned.
            InitializeObjects();
        }

        /// <summary>
        /// Creates parameters in a fixed order: single values first, then each array with its key,
        /// save type, Size and SCPI path, then the two immediate actions, and finally one loop that
        /// sets per-range limits, providers and defaults. Every Size must be set before that loop
        /// indexes the arrays.
        /// </summary>
        private void InitializeObjects()
        {
            // The platform RBW list is wrapped in one ExplicitSequenceProvider instance. That same
            // instance becomes the EntryQuantizer of every RBW, RBWX, MAMRBW and MAMRBWX element
            // in the loop below.
            double[] values = (double[])m_platform["RbwSetTenPercent"];

            // INITIALIZE OBJECTS
            ExplicitSequence rbwSetSeq = new ExplicitSequence(values);
            ExplicitSequenceProvider rbwSetProvider = new ExplicitSequenceProvider(rbwSetSeq);

            // The recall flag starts false and uses SaveRecallType.None, so saving a state never
            // records it.
            m_recall = new BooleanParameter();
            m_recall.Value = false;
            m_recall.SaveRecallType = SaveRecallType.None;
            m_recall.Key = "Recall";

            m_selectedRange = new IntParameter();
            // Defaults to 5, the one range that DefaultRangeStateArray turns on. It is limited to
            // 1 to numberOfRanges and saved with the default state.
            m_selectedRange.DefaultValue = m_selectedRange.Value = 5;
            m_selectedRange.DisplayName = "Select Range";
            m_selectedRange.Key = NameStrings.SelectedRange;
            m_selectedRange.SaveRecallType = SaveRecallType.Default;
            m_selectedRange.MinValue = 1;
            m_selectedRange.MaxValue = numberOfRanges;

            // Same default and limits as m_selectedRange, but it is given no DisplayName.
            _selectedDisplayRange = new IntParameter();
            _selectedDisplayRange.DefaultValue = _selectedDisplayRange.Value = 5;
            _selectedDisplayRange.Key = NameStrings.SelectedDisplayRange;
            _selectedDisplayRange.SaveRecallType = SaveRecallType.Default;
            _selectedDisplayRange.MinValue = 1;
            _selectedDisplayRange.MaxValue = numberOfRanges;

            m_rangeNum = new IntParameter();
            m_rangeNum.DefaultValue = m_rangeNum.Value = 1;
            m_rangeNum.Key = NameStrings.RangeNumber;
            m_rangeNum.SaveRecallType = SaveRecallType.Measurement;
            m_rangeNum.MinValue = 1;
            m_rangeNum.MaxValue = numberOfRanges;

            // The counter allows 0 to 20, a wider range than the ten ranges, and it is saved with
            // the measurement rather than the default state.
            m_rangeCounter = new IntParameter();
            m_rangeCounter.Key = NameStrings.RangeCounter;
            m_rangeCounter.Value = m_rangeCounter.DefaultValue = 1;
            m_rangeCounter.SaveRecallType = SaveRecallType.Measurement;
            m_rangeCounter.MinValue = 0;
            m_rangeCounter.MaxValue = 20;

            m_rangeState = new BooleanParameterArray();
            m_rangeState.Key = NameStrings.RangeState;
            m_rangeState.SaveRecallType = SaveRecallType.Default;
            m_rangeState.Size = numberOfRanges;
            // Each array SCPI pattern carries the <10> numeric suffix, the same count as
            // numberOfRanges, and the path is built from m_measNode.
            SetScpiCommand(m_rangeState, "[:SENSe]:" + m_measNode + ":SCAN<10>:STATe");

            m_rangeNumStateOn = new IntParameter();
            m_rangeNum.DefaultValue = m_rangeNumStateOn.Value = 1;
            m_rangeNumStateOn.Key = NameStrings.RangeNumberStateOn;
            m_rangeNumStateOn.SaveRecallType = SaveRecallType.Default;
            m_rangeNumStateOn.MinValue = 1;
            m_rangeNumStateOn.MaxValue = numberOfRanges;

            m_rangeStartFreq = new FrequencyParameterArray();
            m_rangeStartFreq.Key = NameStrings.RangeStartFreq;
            m_rangeStartFreq.SaveRecallType = SaveRecallType.Default;
            m_rangeStartFreq.Size = numberOfRanges;
            SetScpiCommand(m_rangeStartFreq, "[:SENSe]:" + m_measNode + ":SCAN<10>:STARt");
            // The alias registers the same parameter under the shorter [:SENSe]:SCAN path without
            // the measurement node. Stop, dwell time, attenuation, autorange and auto preamp get
            // aliases as well.
            SetScpiCommandAlias(m_rangeStartFreq, "[:SENSe]:SCAN<10>:STARt");

            m_rangeStopFreq = new FrequencyParameterArray();
            m_rangeStopFreq.Key = NameStrings.RangeStopFreq;
            m_rangeStopFreq.SaveRecallType = SaveRecallType.Default;
            m_rangeStopFreq.Size = numberOfRanges;
            SetScpiCommand(m_rangeStopFreq, "[:SENSe]:" + m_measNode + ":SCAN<10>:STOP");
            SetScpiCommandAlias(m_rangeStopFreq, "[:SENSe]:SCAN<10>:STOP");

            // No SaveRecallType or SCPI path is set for the knob-increment array.
            m_rangeFreqRPG = new FrequencyParameterArray();
            m_rangeFreqRPG.Key = NameStrings.RangeFreqRPG;
            m_rangeFreqRPG.Size = numberOfRanges;

            m_rangeCentFreq = new FrequencyParameterArray();
            m_rangeCentFreq.Key = NameStrings.RangeCentFreq;
            // Centre frequency is excluded from save and recall, and so is span below.
            m_rangeCentFreq.SaveRecallType = SaveRecallType.None;
            m_rangeCentFreq.Size = numberOfRanges;

            m_rangeSpan = new FrequencyParameterArray();
            m_rangeSpan.Key = NameStrings.RangeSpan;
            m_rangeSpan.SaveRecallType = SaveRecallType.None;
            m_rangeSpan.Size = numberOfRanges;

            m_rangeRbw = new FrequencyParameterArray();
            m_rangeRbw.Key = NameStrings.RangeRBW;
            m_rangeRbw.SaveRecallType = SaveRecallType.Default;
            m_rangeRbw.Size = numberOfRanges;
            // RBW is reachable through this array binding and also through the BANDwidth and
            // BWIDth nodes that ConnectScpi adds under [:SENSe]:SCAN.
            SetScpiCommand(m_rangeRbw, "[:SENSe]:" + m_measNode + ":SCAN<10>:BANDwidth[:RESolution]");

            m_rangeRbwx = new FrequencyParameterArray();
            m_rangeRbwx.Key = NameStrings.RangeRBWX;
            m_rangeRbwx.SaveRecallType = SaveRecallType.Default;
            m_rangeRbwx.Size = numberOfRanges;

            m_rangeMAMRbw = new FrequencyParameterArray();
            m_rangeMAMRbw.Key = NameStrings.RangeMAMRBW;
            m_rangeMAMRbw.SaveRecallType = SaveRecallType.Default;
            m_rangeMAMRbw.Size = numberOfRanges;

            m_rangeMAMRbwx = new FrequencyParameterArray();
            m_rangeMAMRbwx.Key = NameStrings.RangeMAMRBWX;
            m_rangeMAMRbwx.SaveRecallType = SaveRecallType.Default;
            m_rangeMAMRbwx.Size = numberOfRanges;

            m_rangeRbwMode = new BooleanParameterArray();
            m_rangeRbwMode.Key = NameStrings.RangeRBWMode;
            m_rangeRbwMode.SaveRecallType = SaveRecallType.Default;
            m_rangeRbwMode.Size = numberOfRanges;
            SetScpiCommand(m_rangeRbwMode, "[:SENSe]:" + m_measNode + ":SCAN<10>:BANDwidth[:RESolution]:AUTO");

            m_rangeStep = new FrequencyParameterArray();
            m_rangeStep.Key = NameStrings.RangeStep;
            m_rangeStep.SaveRecallType = SaveRecallType.Default;
            m_rangeStep.Size = numberOfRanges;
            // Step gets an array SCPI binding here, and ConnectScpi separately adds a STEP node
            // under [:SENSe]:SCAN that routes through SetRangeStep.
            SetScpiCommand(m_rangeStep, "[:SENSe]:" + m_measNode + ":SCAN<10>:STEP", true, true, false);

            m_rangeStepSweptEMC = new FrequencyParameterArray();
            m_rangeStepSweptEMC.Key = NameStrings.RangeStepSweptEMC;
            // The swept step array has no SCPI path and is not saved.
            m_rangeStepSweptEMC.SaveRecallType = SaveRecallType.None;
            m_rangeStepSweptEMC.Size = numberOfRanges;

            m_rangeStepMode = new BooleanParameterArray();
            m_rangeStepMode.Key = NameStrings.RangeStepMode;
            m_rangeStepMode.SaveRecallType = SaveRecallType.Default;
            m_rangeStepMode.Size = numberOfRanges;
            SetScpiCommand(m_rangeStepMode, "[:SENSe]:" + m_measNode + ":SCAN<10>:STEP:AUTO");

            m_rangeMeasTime = new TimeParameterArray();
            m_rangeMeasTime.Key = NameStrings.RangeMeasTime;
            m_rangeMeasTime.SaveRecallType = SaveRecallType.Default;
            m_rangeMeasTime.Size = numberOfRanges;
            SetScpiCommand(m_rangeMeasTime, "[:SENSe]:" + m_measNode + ":SCAN<10>:TIME");
            SetScpiCommandAlias(m_rangeMeasTime, "[:SENSe]:SCAN<10>:TIME");

            m_rangeMeasTimeMode = new BooleanParameterArray();
            m_rangeMeasTimeMode.Key = NameStrings.RangeMeasTimeMode;
            m_rangeMeasTimeMode.SaveRecallType = SaveRecallType.Default;
            m_rangeMeasTimeMode.Size = numberOfRanges;
            SetScpiCommand(m_rangeMeasTimeMode, "[:SENSe]:" + m_measNode + ":SCAN<10>:TIME:AUTO");

            m_rangeScanPoints = new IntParameterArray();
            m_rangeScanPoints.Key = NameStrings.RangeScanPoints;
            m_rangeScanPoints.SaveRecallType = SaveRecallType.Default;
            m_rangeScanPoints.Size = numberOfRanges;
            SetScpiCommand(m_rangeScanPoints, "[:SENSe]:" + m_measNode + ":SCAN<10>:POINts");

            m_rangeScanPointsMode = new BooleanParameterArray();
            m_rangeScanPointsMode.Key = NameStrings.RangeScanPointsMode;
            m_rangeScanPointsMode.SaveRecallType = SaveRecallType.Default;
            m_rangeScanPointsMode.Size = numberOfRanges;
            SetScpiCommand(m_rangeScanPointsMode, "[:SENSe]:" + m_measNode + ":SCAN<10>:POINts:AUTO");

            m_rangeScanTime = new TimeParameterArray();
            m_rangeScanTime.Key = NameStrings.RangeScanTime;
            m_rangeScanTime.SaveRecallType = SaveRecallType.Default;
            m_rangeScanTime.Size = numberOfRanges;
            SetScpiCommand(m_rangeScanTime, "[:SENSe]:" + m_measNode + ":SCAN<10>:STIMe");

            m_rangeScanTimeMode = new BooleanParameterArray();
            m_rangeScanTimeMode.Key = NameStrings.RangeScanTimeMode;
            m_rangeScanTimeMode.SaveRecallType = SaveRecallType.Default;
            m_rangeScanTimeMode.Size = numberOfRanges;
            SetScpiCommand(m_rangeScanTimeMode, "[:SENSe]:" + m_measNode + ":SCAN<10>:STIMe:AUTO");

            // Enum arrays are created through EasyCreateEnumParameterArray with a start value,
            // then sized like the other arrays. LogPercent is disabled per element in the loop.
            m_rangeAutoStepMode = EnumParameterArray<RangeAutoStepMode>.EasyCreateEnumParameterArray(RangeAutoStepMode.Auto, true);
            m_rangeAutoStepMode.Key = NameStrings.RangeAutoStepMode;
            m_rangeAutoStepMode.SaveRecallType = SaveRecallType.Default;
            m_rangeAutoStepMode.Size = numberOfRanges;

            // One message, from the resource key NoLogPercentInSweptScan, is the disabled text for
            // the step-mode array, its LogPercent member and the log-percent array.
            string logStepDisabledMsg = m_resources.GetMessage("EMIReceiver.NoLogPercentInSweptScan");
            m_rangeAutoStepMode.DisabledErrorMessage = logStepDisabledMsg;
            SetScpiCommand(m_rangeAutoStepMode, "[:SENSe]:" + m_measNode + ":SCAN<10>:RULes");

            _isRangePprbwMode = new BooleanParameterArray();
            // These mode arrays and the preamp-mode array use literal string keys instead of
            // NameStrings constants, and none of them is given a SCPI path here.
            _isRangePprbwMode.Key = "RangePprbwMode";
            _isRangePprbwMode.SaveRecallType = SaveRecallType.Default;
            _isRangePprbwMode.Size = numberOfRanges;

            _isRangeLogPercentMode = new BooleanParameterArray();
            _isRangeLogPercentMode.Key = "RangeLogPercentMode";
            _isRangeLogPercentMode.SaveRecallType = SaveRecallType.Default;
            _isRangeLogPercentMode.Size = numberOfRanges;

            _rangeIntPreampMode = EnumParameterArray<PreampMode>.EasyCreateEnumParameterArray(PreampMode.Off, true);
            _rangeIntPreampMode.Key = "RangeIntPreampMode";
            _rangeIntPreampMode.SaveRecallType = SaveRecallType.Default;
            _rangeIntPreampMode.Size = numberOfRanges;

            m_rangePPRBW = new IntParameterArray();
            m_rangePPRBW.Key = NameStrings.RangePPRBW;
            m_rangePPRBW.SaveRecallType = SaveRecallType.Default;
            m_rangePPRBW.Size = numberOfRanges;
            SetScpiCommand(m_rangePPRBW, "[:SENSe]:" + m_measNode + ":SCAN<10>:PRBW");

            m_rangeLogPercentScan = new DoubleParameterArray();
            m_rangeLogPercentScan.Size = numberOfRanges;
            m_rangeLogPercentScan.Key = NameStrings.RangeLogPercent;
            m_rangeLogPercentScan.SaveRecallType = SaveRecallType.Default;
            // Log percent starts disabled for the whole array, and the loop disables each element
            // as well.
            m_rangeLogPercentScan.Enabled = false;
            m_rangeLogPercentScan.DisabledErrorMessage = logStepDisabledMsg;
            SetScpiCommand(m_rangeLogPercentScan, "[:SENSe]:" + m_measNode + ":SCAN<10>:LPCT");

            m_rangeAtten = new RelativeAmplitudeParameterArray();
            m_rangeAtten.Key = NameStrings.RangeAtten;
            m_rangeAtten.SaveRecallType = SaveRecallType.Default;
            m_rangeAtten.Size = numberOfRanges;
            SetScpiCommand(m_rangeAtten, "[:SENSe]:" + m_measNode + ":SCAN<10>:INPut:ATTenuation");
            SetScpiCommandAlias(m_rangeAtten, "[:SENSe]:SCAN<10>:INPut:ATTenuation");

            double maxFreq = (double)m_platform["PreampMaxFreq"];
            // A PreampMaxFreq of exactly 0.0 means usePreampValue is false. The preamp mode, state
            // and band elements then start disabled, and disabled is also their default enable
            // state.
            bool usePreampValue = maxFreq != 0.0 ? true : false;

            m_rangeIntPreampState = new BooleanParameterArray();
            m_rangeIntPreampState.Key = NameStrings.RangeIntPreampState;
            m_rangeIntPreampState.SaveRecallType = SaveRecallType.Default;
            m_rangeIntPreampState.Size = numberOfRanges;
            SetScpiCommand(m_rangeIntPreampState, "[:SENSe]:" + m_measNode + ":SCAN<10>:POWer:GAIN[:STATe]");

            m_rangeIntPreampBand = EnumParameterArray<PreampBand>.EasyCreateEnumParameterArray(PreampBand.Low, true);
            m_rangeIntPreampBand.Key = NameStrings.RangeIntPreampBand;
            m_rangeIntPreampBand.SaveRecallType = SaveRecallType.Default;
            m_rangeIntPreampBand.Size = numberOfRanges;
            SetScpiCommand(m_rangeIntPreampBand, "[:SENSe]:" + m_measNode + ":SCAN<10>:POWer:GAIN:BAND");

            m_rangeInput = EnumParameterArray<RFInput>.EasyCreateEnumParameterArray(RFInput.Input1, true);
            m_rangeInput.DefaultValue = RFInput.Input1;
            m_rangeInput.Key = NameStrings.RangeInput;
            m_rangeInput.SaveRecallType = SaveRecallType.Default;
            m_rangeInput.Size = numberOfRanges;
            // The input array gets no array command or query path. It is reached through the
            // FEED:RF:PORT:[INPut] node that ConnectScpi builds, whose delegates read and write
            // this array.
            _scpiExtender.SetArrayScpiCommand(m_rangeInput, null);
            _scpiExtender.SetArrayScpiQuery(m_rangeInput, null);

            m_rangeAutorange = new BooleanParameterArray();
            m_rangeAutorange.Key = NameStrings.RangeAutorange;
            m_rangeAutorange.SaveRecallType = SaveRecallType.Default;
            m_rangeAutorange.Size = numberOfRanges;
            SetScpiCommand(m_rangeAutorange, "[:SENSe]:" + m_measNode + ":SCAN<10>:INPut:ATTenuation:AUTO");
            SetScpiCommandAlias(m_rangeAutorange, "[:SENSe]:SCAN<10>:INPut:ATTenuation:AUTO");

            m_rangeAutoPreamp = new BooleanParameterArray();
            m_rangeAutoPreamp.Key = NameStrings.RangeAutoPreamp;
            m_rangeAutoPreamp.SaveRecallType = SaveRecallType.Default;
            m_rangeAutoPreamp.Size = numberOfRanges;
            SetScpiCommand(m_rangeAutoPreamp, "[:SENSe]:" + m_measNode + ":SCAN<10>:POWer:GAIN:AUTO");
            // The alias here is INPut:GAIN:AUTO, while the main path is POWer:GAIN:AUTO.
            SetScpiCommandAlias(m_rangeAutoPreamp, "[:SENSe]:SCAN<10>:INPut:GAIN:AUTO");

            m_selectedRangeToSA = new ImmediateAction();
            m_data.Add(NameStrings.SelectedRangeToSA, m_selectedRangeToSA);
            // Registered in the data dictionary under SelectedRangeToSA. When triggered, it runs
            // DoSelectedRangeToSA, which uses the current m_selectedRange value as the range
            // number.
            m_selectedRangeToSA.CallbackDelegate = new ImmediateActionDelegate(DoSelectedRangeToSA);

            m_rangeToSA = new ImmediateAction();
            m_data.Add(NameStrings.RangeToSA, m_rangeToSA);
            // The action comes from HppCclUtil.ImmediateActionArray around DoRangeToSASCPI, which
            // takes the range number as its int argument.
            m_rangeToSA = HppCclUtil.ImmediateActionArray(DoRangeToSASCPI);

            // With numberOfRanges at 10, the concatenation yields the path
            // ...:RANGe<10>:SANalyzer[:IMMediate] under the measurement node.
            SetScpiCommand(m_rangeToSA, "[:SENSe]:" + m_measNode + ":RANGe<" + numberOfRanges + ">:SANalyzer[:IMMediate]");

            // Element i configures range i + 1. All defaults are read at the same index from the
            // static arrays and from the arrays built in the constructor.
            for (int i = 0; i < numberOfRanges; i++)
            {
                // Range State
                m_rangeState[i].Value = m_rangeState[i].DefaultValue = DefaultRangeStateArray[i];
                m_rangeState[i].WrapAround = true;

                // Range Start Frequency.
                m_rangeStartFreq[i].DisplayName = "Start Freq";
                m_rangeStartFreq[i].FormatString = "{0:A13}Hz";
                m_rangeStartFreq[i].Accuracy = AccuracyFactory.Complex(12, 0);
                m_rangeStartFreq[i].MinValue = 1.0;
                // Start spans 1 Hz to FreqMax − 10, and stop spans 11 Hz to FreqMax, so both
                // limits sit 10 Hz apart.
                m_rangeStartFreq[i].MaxValue = (double)m_platform["FreqMax"] - 10;
                m_rangeStartFreq[i].Value = m_rangeStartFreq[i].DefaultValue = DefaultRangeStartFrequencyArray[i];
                m_rangeStartFreq[i].NanAllowed = false;
                m_rangeStartFreq[i].RpgTicksPerRevolution = 48;
                // Each range gets its own provider instances, built with the index i and the data
                // dictionary.
                m_rangeStartFreq[i].RpgProvider = new StartFrequencyRpgProvider(i, m_data);
                m_rangeStartFreq[i].StepProvider = new StartFrequencyStepProvider(i, m_data);

                // Range Stop Frequency.
                m_rangeStopFreq[i].DisplayName = "Stop Freq";
                m_rangeStopFreq[i].FormatString = "{0:A13}Hz";
                m_rangeStopFreq[i].Accuracy = AccuracyFactory.Complex(12, 0);
                m_rangeStopFreq[i].MinValue = 11.0;
                m_rangeStopFreq[i].MaxValue = (double)m_platform["FreqMax"];
                m_rangeStopFreq[i].Value = m_rangeStopFreq[i].DefaultValue = m_defaultRangeStopFrequencyArray[i];
                m_rangeStopFreq[i].NanAllowed = false;
                m_rangeStopFreq[i].RpgTicksPerRevolution = 48;
                m_rangeStopFreq[i].RpgProvider = new StopFrequencyRpgProvider(i, m_data);
                m_rangeStopFreq[i].StepProvider = new StopFrequencyStepProvider(i, m_data);

                // Range Frequency RPG.
                m_rangeFreqRPG[i].MaxValue = (double)m_platform["FreqMax"];
                m_rangeFreqRPG[i].MinValue = (double)m_platform["FreqMin"];
                m_rangeFreqRPG[i].DefaultValue = (m_rangeStopFreq[i].DefaultValue - m_rangeStartFreq[i].DefaultValue) / 200.0; // 200 ticks per full rotation (when it sweeps the range)
                // For range 1 the default increment is (150 kHz − 9 kHz) / 200 = 705 Hz; for range
                // 5 it is 970 MHz / 200 = 4.85 MHz. The knob and step providers are the
                // stop-frequency ones.
                m_rangeFreqRPG[i].RpgProvider = new StopFrequencyRpgProvider(i, m_data);
                m_rangeFreqRPG[i].StepProvider = new StopFrequencyStepProvider(i, m_data);

                // Range Center Frequency.
                m_rangeCentFreq[i].Accuracy = AccuracyFactory.Complex(12, 0);
                m_rangeCentFreq[i].MaxValue = (double)m_platform["FreqMax"] + 5; // Unchecked + allows greater than for VIC apps
                m_rangeCentFreq[i].MinValue = (double)m_platform["FreqMin"] - 5; // Unchecked - allows less than for VIC apps
                // The centre is the midpoint of the defaults: (9 kHz + 150 kHz) / 2 = 79.5 kHz for
                // range 1, and 515 MHz for range 5.
                m_rangeCentFreq[i].Value = m_rangeCentFreq[i].DefaultValue = (DefaultRangeStartFrequencyArray[i] + m_defaultRangeStopFrequencyArray[i]) / 2;
                m_rangeCentFreq[i].NanAllowed = false;

                // Range Span.
                m_rangeSpan[i].Accuracy = AccuracyFactory.Complex(12, 0);
                m_rangeSpan[i].MinValue = (double)m_platform["FreqMin"];  // Allow Zero Span.
                m_rangeSpan[i].MaxValue = (double)m_platform["FreqMax"];
                // Span is stop minus start: 141 kHz for range 1 and 970 MHz for range 5.
                m_rangeSpan[i].Value =  m_rangeSpan[i].DefaultValue =  m_defaultRangeStopFrequencyArray[i] - DefaultRangeStartFrequencyArray[i];
                m_rangeSpan[i].NanAllowed = false;

                // Range RBW.
                m_rangeRbw[i].DisplayName = "RBW";
                m_rangeRbw[i].FormatString = "{0:A2}Hz";
                // Displayed RBW spans 10 Hz to 10 MHz. The default comes from
                // DefaultRangeResBwArray, and the entered value goes through the shared platform
                // quantizer.
                m_rangeRbw[i].MinValue = 10.0;
                m_rangeRbw[i].MaxValue = 1e7;
                m_rangeRbw[i].Value = m_rangeRbw[i].DefaultValue = DefaultRangeResBwArray[i];

                m_rangeRbw[i].StepProvider = new RangeRbwStepProvider(i, m_data);
                m_rangeRbw[i].EntryQuantizer = rbwSetProvider;
                m_rangeRbw[i].RpgProvider = new RangeRbwRpgProvider(i, m_data);
                m_rangeRbw[i].RpgTicksPerRevolution = 24;

                // Range RBWX.
                m_rangeRbwx[i].MinValue = c_RangeRbwMin;
                m_rangeRbwx[i].MaxValue = 1e7;
                m_rangeRbwx[i].EntryQuantizer = rbwSetProvider;
                m_rangeRbwx[i].Value = m_rangeRbwx[i].DefaultValue = DefaultRangeResBwXArray[i];

                // Range MAMRBW.
                m_rangeMAMRbw[i].DisplayName = "RBW";
                m_rangeMAMRbw[i].FormatString = "{0:A2}Hz";
                m_rangeMAMRbw[i].MinValue = 10.0;
                m_rangeMAMRbw[i].MaxValue = 1e7;
                m_rangeMAMRbw[i].Value = m_rangeMAMRbw[i].DefaultValue = DefaultRangeResBwArray[i];
                // MAMRBW uses the same step, knob and quantizer setup as RBW, with new provider
                // instances per range.
                m_rangeMAMRbw[i].StepProvider = new RangeRbwStepProvider(i, m_data);
                m_rangeMAMRbw[i].EntryQuantizer = rbwSetProvider;
                m_rangeMAMRbw[i].RpgProvider = new RangeRbwRpgProvider(i, m_data);
                m_rangeMAMRbw[i].RpgTicksPerRevolution = 24;

                // Range MAMRBWX.
                m_rangeMAMRbwx[i].MinValue = 10d;
                m_rangeMAMRbwx[i].MaxValue = 1e7;
                m_rangeMAMRbwx[i].EntryQuantizer = rbwSetProvider;
                m_rangeMAMRbwx[i].Value = m_rangeMAMRbwx[i].DefaultValue = DefaultRangeResBwXArray[i];

                // Range RBW mode
                m_rangeRbwMode[i].DefaultValue = m_rangeRbwMode[i].Value = true;
                m_rangeRbwMode[i].WrapAround = true;

                // Range Step Size
                m_rangeStep[i].FormatString = "{0:A13}Hz";
                m_rangeStep[i].Accuracy = AccuracyFactory.Complex(12, 0);
                m_rangeStep[i].DisplayName = "Step Size";
                m_rangeStep[i].EntryQuantizer = null;
                m_rangeStep[i].MaxValue = (double)m_platform["FreqMax"];
                m_rangeStep[i].MinValue = 1.0;
                // Default step is span / (points − 1). Range 1 gives 141000 / 1410 = 100 Hz; range
                // 5 gives 970e6 / 16166 ≈ 60.0 kHz; range 7 gives 100 kHz / 1 = 100 kHz.
                m_rangeStep[i].DefaultValue = m_rangeStep[i].Value = ((m_defaultRangeStopFrequencyArray[i] - DefaultRangeStartFrequencyArray[i])) / (m_defaultRangeSweepPointArray[i] - 1.0);
                m_rangeStep[i].NanAllowed = false;
                m_rangeStep[i].RpgProvider = new StepSizeRpgProvider(i, m_data);
                m_rangeStep[i].StepProvider = new StepSizeStepProvider(i, m_data);
                m_rangeStep[i].RpgTicksPerRevolution = 160;

                // Range Step Size for swept EMC
                m_rangeStepSweptEMC[i].FormatString = "{0:A13}Hz";
                m_rangeStepSweptEMC[i].Accuracy = AccuracyFactory.Complex(12, 0);
                m_rangeStepSweptEMC[i].DisplayName = "Step Size";
                m_rangeStepSweptEMC[i].EntryQuantizer = null;
                m_rangeStepSweptEMC[i].MaxValue = (double)m_platform["FreqMax"];
                m_rangeStepSweptEMC[i].MinValue = 1.00;
                m_rangeStepSweptEMC[i].DefaultValue = m_rangeStep[i].Value = ((m_defaultRangeStopFrequencyArray[i] - DefaultRangeStartFrequencyArray[i])) / (m_defaultRangeSweepPointArray[i] - 1.0);
                m_rangeStepSweptEMC[i].NanAllowed = false;
                m_rangeStepSweptEMC[i].RpgProvider = new StepSizeRpgProvider(i, m_data);
                m_rangeStepSweptEMC[i].StepProvider = new StepSizeStepProvider(i, m_data);
                m_rangeStepSweptEMC[i].RpgTicksPerRevolution = 160;

                // Step Mode
                m_rangeStepMode[i].DefaultValue = m_rangeStepMode[i].Value = true;
                m_rangeStepMode[i].WrapAround = true;

                // Range Dwellt Time
                m_rangeMeasTime[i].FormatString = "{0:A3}s";
                m_rangeMeasTime[i].DisplayName = "Dwell Time";
                m_rangeMeasTime[i].MaxValue = MAX_RANGE_DWELLTIME;
                m_rangeMeasTime[i].MinValue = MIN_RANGE_DWELLTIME;
                // Dwell is the default scan time spread over the point intervals. Range 1 gives ≈
                // 4.10 ms; range 5 gives 0.108851 / 16166 ≈ 6.73 µs, above the 1 µs minimum; range
                // 7 gives 0.001 / 1 = 1 ms.
                m_rangeMeasTime[i].DefaultValue = m_rangeMeasTime[i].Value = DefaultRangeScanTimeArray[i] / (m_defaultRangeSweepPointArray[i] - 1.0);
                m_rangeMeasTime[i].NanAllowed = false;
                m_rangeMeasTime[i].StepProvider = new RangeMeasTimeStepProvider(i, m_data);
                m_rangeMeasTime[i].RpgProvider = new RangeMeasTimeRpgProvider(i, m_data);
                m_rangeMeasTime[i].EntryQuantizer = new RangeMeasTimeSetProvider(i, m_data);
                m_rangeMeasTime[i].RpgTicksPerRevolution = 48;

                // Measurement Time Mode
                m_rangeMeasTimeMode[i].DefaultValue = m_rangeMeasTimeMode[i].Value = true;
                m_rangeMeasTimeMode[i].WrapAround = true;

                // Scan Points
                m_rangeScanPoints[i].DisplayName = "Scan Points";
                // Points run from 2 up to FreqScanMeasurement.MAX_TRACE_POINT. The default is the
                // constructor count, for example 1411 for range 1.
                m_rangeScanPoints[i].Value = m_rangeScanPoints[i].DefaultValue = m_defaultRangeSweepPointArray[i];
                m_rangeScanPoints[i].MinValue = 2;
                m_rangeScanPoints[i].MaxValue = FreqScanMeasurement.MAX_TRACE_POINT;
                m_rangeScanPoints[i].FormatString = "{0:G}";
                // Scan points get DeniedStepProvider for both the step keys and the knob, unlike
                // the other numeric arrays.
                m_rangeScanPoints[i].StepProvider = new DeniedStepProvider();
                m_rangeScanPoints[i].RpgProvider = new DeniedStepProvider();
                m_rangeScanPoints[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");

                // Scan Points Mode
                m_rangeScanPointsMode[i].DefaultValue = m_rangeScanPointsMode[i].Value = true; // default to Auto ON
                m_rangeScanPointsMode[i].WrapAround = true;
                m_rangeScanPointsMode[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");

                // Range Scan Time
                m_rangeScanTime[i].FormatString = "{0:A3}s";
                m_rangeScanTime[i].DisplayName = "Scan Time";
                m_rangeScanTime[i].MaxValue = MAX_RANGE_DWELLTIME;
                m_rangeScanTime[i].MinValue = MIN_RANGE_DWELLTIME;
                // The scan-time default is the table entry itself, for example 5.784008 s for
                // range 1.
                m_rangeScanTime[i].DefaultValue = m_rangeScanTime[i].Value = DefaultRangeScanTimeArray[i];
                m_rangeScanTime[i].NanAllowed = false;
                m_rangeScanTime[i].StepProvider = new RangeScanTimeStepProvider(i, m_data);
                m_rangeScanTime[i].RpgProvider = new RangeScanTimeRpgProvider(i, m_data);
                m_rangeScanTime[i].EntryQuantizer = new RangeScanTimeSetProvider(i, m_data);
                m_rangeScanTime[i].RpgTicksPerRevolution = 48;
                m_rangeScanTime[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");

                // Scan Time Mode
                m_rangeScanTimeMode[i].DefaultValue = m_rangeScanTimeMode[i].Value = true; // default to Auto ON
                m_rangeScanTimeMode[i].WrapAround = true;
                m_rangeScanTimeMode[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoScanTimePoints");

                m_rangeAutoStepMode[i].DefaultValue = m_rangeAutoStepMode[i].Value = RangeAutoStepMode.Auto;
                m_rangeAutoStepMode[i].WrapAround = true;
                // Only the LogPercent member is disabled, so Auto and the other step rules stay
                // selectable. Choosing LogPercent reports logStepDisabledMsg.
                m_rangeAutoStepMode[i].GetEnumMemberInfo(RangeAutoStepMode.LogPercent).Enabled = false;
                m_rangeAutoStepMode[i].GetEnumMemberInfo(RangeAutoStepMode.LogPercent).DisabledErrorMessage = logStepDisabledMsg;
                m_rangeAutoStepMode[i].DisabledErrorMessage = logStepDisabledMsg;

                _isRangePprbwMode[i].DefaultValue = _isRangePprbwMode[i].Value = true;
                _isRangePprbwMode[i].WrapAround = true;
                // Points-per-RBW mode starts true but disabled, and the log-percent mode below
                // starts false and disabled. DefaultEnableState is false for both.
                _isRangePprbwMode[i].Enabled = false;
                _isRangePprbwMode[i].DefaultEnableState = false;

                _isRangeLogPercentMode[i].DefaultValue = _isRangeLogPercentMode[i].Value = false;
                _isRangeLogPercentMode[i].WrapAround = true;
                _isRangeLogPercentMode[i].Enabled = false;
                _isRangeLogPercentMode[i].DefaultEnableState = false;

                _rangeIntPreampMode[i].DefaultValue = _rangeIntPreampMode[i].Value = PreampMode.Off;
                _rangeIntPreampMode[i].WrapAround = true;
                // Preamp mode is enabled only when the platform reports a nonzero PreampMaxFreq.
                _rangeIntPreampMode[i].DefaultEnableState = _rangeIntPreampMode[i].Enabled = usePreampValue;

                // Range Points Per Resolution Bandwidth.
                m_rangePPRBW[i].DisplayName = "Points/ RBW";
                // Points per RBW ranges 1 to 4 with default 2. Both the step keys and the knob
                // move it in whole steps of 1.
                m_rangePPRBW[i].Value = m_rangePPRBW[i].DefaultValue = 2;
                m_rangePPRBW[i].MinValue = 1;
                m_rangePPRBW[i].MaxValue = 4;
                m_rangePPRBW[i].RpgTicksPerRevolution = 24;
                m_rangePPRBW[i].StepProvider = new LinearSequenceProvider(1.0);
                m_rangePPRBW[i].RpgProvider = new LinearSequenceProvider(1.0);

                m_rangeLogPercentScan[i].Accuracy = AccuracyFactory.Fixed(2);
                m_rangeLogPercentScan[i].DisplayName = "Log % of Freq";
                m_rangeLogPercentScan[i].FormatString = "{0:A4}";
                m_rangeLogPercentScan[i].FormattedValueSuffix = "%";
                // Log percent ranges 0.1 to 100 with default 10. The knob moves it in 0.1 steps
                // and the step keys use ThreePPDStepProvider.
                m_rangeLogPercentScan[i].DefaultValue = m_rangeLogPercentScan[i].Value = 10;
                m_rangeLogPercentScan[i].MinValue = 0.1;
                m_rangeLogPercentScan[i].MaxValue = 100;
                m_rangeLogPercentScan[i].RpgTicksPerRevolution = 48;
                m_rangeLogPercentScan[i].StepProvider = new ThreePPDStepProvider();
                m_rangeLogPercentScan[i].RpgProvider = new LinearSequenceProvider(0.1);
                m_rangeLogPercentScan[i].Enabled = false;
                m_rangeLogPercentScan[i].DisabledErrorMessage = logStepDisabledMsg;

                // Range Attenuator.
                m_rangeAtten[i].FormatString = "{0:F0} dB";
                m_rangeAtten[i].Accuracy = AccuracyFactory.Fixed(0);
                m_rangeAtten[i].DisplayName = "Mech Atten";
                m_rangeAtten[i].MinValue = 0.0;
                // The maximum comes from the platform's MaxMechAttenuation. The quantizer, step
                // and knob providers each look up the "Mechanical Atten Step Size" parameter,
                // which must already be in the data dictionary. The default is 10 dB.
                m_rangeAtten[i].MaxValue = (double)m_platform["MaxMechAttenuation"];
                m_rangeAtten[i].RpgTicksPerRevolution = 24;
                m_rangeAtten[i].EntryQuantizer = new MechAttenQuantizationProvider(m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size"));
                m_rangeAtten[i].StepProvider = new MechAttenStepProvider(m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size"));
                m_rangeAtten[i].RpgProvider = new MechAttenRpgProvider(m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size"));
                m_rangeAtten[i].Value = m_rangeAtten[i].DefaultValue = 10.0;

                // Range Internal Preamp State.
                m_rangeIntPreampState[i].DefaultValue = m_rangeIntPreampState[i].Value = false;
                m_rangeIntPreampState[i].WrapAround = true;
                m_rangeIntPreampState[i].DefaultEnableState = m_rangeIntPreampState[i].Enabled = usePreampValue;
                // The preamp state and band share the English preamp-disabled message from
                // CommonResources.
                m_rangeIntPreampState[i].DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.PreampDisabledMessage);

                // Range Preamp Band.
                m_rangeIntPreampBand[i].DefaultValue = m_rangeIntPreampBand[i].Value = PreampBand.Low;
                m_rangeIntPreampBand[i].WrapAround = true;
                m_rangeIntPreampBand[i].DefaultEnableState = m_rangeIntPreampBand[i].Enabled = usePreampValue;
                m_rangeIntPreampBand[i].DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.PreampDisabledMessage);

                // Input State
                m_rangeInput[i].FormatProvider = null;
                m_rangeInput[i].DefaultValue = m_rangeInput[i].Value = RFInput.Input1;
                m_rangeInput[i].WrapAround = true;

                // Range Autorange RF Atten
                m_rangeAutorange[i].DefaultValue = m_rangeAutorange[i].Value = false;
                // Auto attenuation and auto preamp both start off for every range.
                m_rangeAutorange[i].WrapAround = true;

                // Reset RF Preamp Gain
                m_rangeAutoPreamp[i].DefaultValue = m_rangeAutoPreamp[i].Value = false;
                m_rangeAutoPreamp[i].WrapAround = true;
            }
        }

        /// <summary>
        /// SCPI setter for the FEED:RF:PORT:[INPut] node. range is the 1-based suffix, and si is
        /// the requested input.
        /// </summary>
        private void SetFeedInput(int range, RFInput si)
        {
            // All state parameters are looked up by name on every call, so the checks see current
            // run states.
            IBooleanParameter isScanStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            IBooleanParameter isFMStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
            IBooleanParameter isRemeasStopped = m_data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
            IIntParameter rangeNumberStateOn = m_data.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
            IEnumParameter scanSequence = m_data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);

            // First check: a stepped scan that is running with more than one range on rejects the
            // change with MultipleRangeScanning, and no later check runs.
            if (!isScanStopped.Value && rangeNumberStateOn.Value > 1 && (ScanSequence)(scanSequence.Value) == ScanSequence.Stepped)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));

                return;
            }

            // Second check: a running FM or remeasure rejects the change with MeasurementRunning.
            // This applies even when the scan itself is stopped.
            if (!isFMStopped.Value || !isRemeasStopped.Value)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MeasurementRunning"));

                return;
            }

            // "RF Preselector Avail" must be a boxed bool in the platform table, or the cast
            // throws.
            bool rpfa = (bool)m_platform["RF Preselector Avail"];

            if (!rpfa)
            {
                // Without a preselector, only Input2 posts a HardwareMissing error. Any other
                // choice returns quietly and leaves the stored input unchanged.
                if (si == RFInput.Input2)
                {
                    m_msgService.PostErrorMsg(ScpiStatusNumber.HardwareMissing, CommonResources.InputNotAvailableNoRFPFA);
                }
            }

            else
            {
                // Stored only when a preselector is present. range must be 1 to 10, because no
                // bounds check is made before indexing.
                m_rangeInput[range - 1].Value = si;
            }
        }

        private RFInput GetFeedInput(int range)
        {
            // Reads the element for the 1-based range and casts its value to RFInput.
            return (RFInput)(m_rangeInput[range-1].Value);
        }

        /// <summary>
        /// Routes SCAN:STEP by step rule. Under LogPercent, a command such as SCAN3:STEP 5 sets
        /// range 3's log percent to 5; otherwise it sets range 3's step to 5 Hz.
        /// </summary>
        private void SetRangeStep(int range, double step)
        {
            if ((RangeAutoStepMode)m_rangeAutoStepMode[range - 1].Value == RangeAutoStepMode.LogPercent)
            {
                m_rangeLogPercentScan[range - 1].Value = step;
            }
            else
            {
                m_rangeStep[range - 1].Value = step;
            }
        }

        /// <summary>
        /// Mirrors SetRangeStep, so a query returns the log percent or the frequency step depending
        /// on the range's current rule.
        /// </summary>
        private double GetRangeStep(int range)
        {
            if ((RangeAutoStepMode)m_rangeAutoStepMode[range - 1].Value == RangeAutoStepMode.LogPercent)
            {
                return m_rangeLogPercentScan[range - 1].Value;
            }
            else
            {
                return m_rangeStep[range - 1].Value;
            }
        }

        /// <summary>
        /// SCPI RBW setter for a range. The EMC standard may change as a side effect before the RBW
        /// is written.
        /// </summary>
        private void SetRangeRbw(int range, double rbw)
        {
            IEnumParameter EmcStandardParam = m_data.SafeGet<IEnumParameter>(Names.EmcStandard);
            IBooleanParameter RbwPulseModeParam = m_data.SafeGet<IBooleanParameter>(NameStrings.RbwPulseMode);

            // In pulse mode, the RBW truncated to int selects the standard. 10000.9 becomes 10000
            // and picks Vde0873PulseRbw, while 9999.99 becomes 9999 and picks PulseRbw.
            if (RbwPulseModeParam.Value)
            {
                if ((int)rbw == 10000 || (int)rbw == 100000)
                {
                    EmcStandardParam.Value = EmcStandard.Vde0873PulseRbw;
                }
                else
                {
                    EmcStandardParam.Value = EmcStandard.PulseRbw;
                }
            }

            // The RBW is written whether or not pulse mode is on, and only after any standard
            // change.
            m_rangeRbw[range - 1].Value = rbw;
        }

        private double GetRangeRbw(int range)
        {
            // Returns the stored RBW for the 1-based range, without quantizing it again.
            return m_rangeRbw[range - 1].Value;
        }

        /// <summary>
        /// DoStepMaximizationForEMC32
        /// </summary>
        public void DoStepMaximizationForEMC32()
        {
            // Only ranges whose state is on are changed. Each gets its swept step copied into
            // m_rangeStep, with step auto mode set on; ranges that are off keep their values.
            for (int i = 0; i < numberOfRanges; i++)
            {
                if (m_rangeState[i].Value)
                {
                    m_rangeStep[i].Value = m_rangeStepSweptEMC[i].Value;
                    m_rangeStepMode[i].Value = true;
                }
            }

        }

        /// <summary>
        /// ConnectScpi
        /// </summary>
        /// <param name="tree"></param>
        public void ConnectScpi(ScpiTree tree)
        {
            // The tree must already contain [:SENSe]:FSCan:SCAN, because FindNode's result is used
            // directly. The FEED:RF:PORT chain is added beneath it.
            ScpiNode scanNode = tree.FindNode("[:SENSe]:FSCan:SCAN");
            // This numeric-suffix element is passed to both the command and the query. It supplies
            // the range number that becomes the first delegate argument.
            NumericSuffixDataElement ele1 = scanNode.NumericSuffix;

            ScpiNode feedNode = scanNode.AddChild("FEED");
            ScpiNode rfNode = feedNode.AddChild("RF");
            ScpiNode portNode = rfNode.AddChild("PORT");

            EnumParameter enumParam = new EnumParameter(new EnumDataElement(RFInput.Input1));

            // The command action calls SetFeedInput with the suffix value and the parsed enum data
            // element, in that order.
            CommandUIAction scpiCmd = new CommandUIAction(new SetFeedDelegateInput(SetFeedInput), null, ele1, enumParam.DataElement);
            ScpiCommand scpiFm = new ScpiCommand(new ScpiParameter[] { enumParam }, scpiCmd);

            EnumParameter enumParamQ = new EnumParameter(new EnumDataElement(RFInput.Input1));

            // The query calls GetFeedInput with the suffix and returns its RFInput through
            // enumParamQ. enumParamQ is a separate instance from the command's parameter.
            QueryUIAction scpiQ = new QueryUIAction(new GetFeedDelegateInput(GetFeedInput), enumParamQ.DataElement, ele1);
            ScpiQuery scpiFmQ = new ScpiQuery(null, scpiQ, new ScpiParameter[] { enumParamQ });

            // The node is named "[INPut]" and hung under PORT, completing the FEED:RF:PORT:[INPut]
            // path.
            ScpiNode InputNode = new ScpiNode("[INPut]", scpiFm, scpiFmQ);
            portNode.AddChild(InputNode);

            // ele1 now refers to the suffix of [:SENSe]:SCAN, so the STEP and RBW nodes below take
            // their range from that node.
            scanNode = tree.FindNode("[:SENSe]:SCAN");
            ele1 = scanNode.NumericSuffix;

            // Range Step.
            FrequencyDataElement freqStep = new FrequencyDataElement(0, AccuracyFactory.Fixed(15));
            DecimalNumericParameter<double> decCmdFreqStep = new DecimalNumericParameter<double>(freqStep);

            scpiCmd = new CommandUIAction(new SetRangeStepDelegate(SetRangeStep), null, ele1, freqStep);
            scpiFm = new ScpiCommand(new ScpiParameter[] { decCmdFreqStep }, scpiCmd);

            scpiQ = new QueryUIAction(new GetRangeStepDelegate(GetRangeStep), freqStep, ele1);
            scpiFmQ = new ScpiQuery(null, scpiQ, new ScpiParameter[] { decCmdFreqStep });
            ScpiNode chan = new ScpiNode("STEP", scpiFm, scpiFmQ);
            scanNode.AddChild(chan);

            FrequencyDataElement freqRBW = new FrequencyDataElement(0, AccuracyFactory.Fixed(15));
            DecimalNumericParameter<double> decCmdFreqRBW = new DecimalNumericParameter<double>(freqRBW);


            // The RBW command and query objects are built once and attached under both
            // BANDwidth[:RESolution] and BWIDth[:RESolution], so both spellings reach SetRangeRbw
            // and GetRangeRbw.
            scpiCmd = new CommandUIAction(new SetRangeRbwDelegate(SetRangeRbw), null, ele1, freqRBW);
            scpiFm = new ScpiCommand(new ScpiParameter[] { decCmdFreqRBW }, scpiCmd);

            scpiQ = new QueryUIAction(new GetRangeRbwDelegate(GetRangeRbw), freqRBW, ele1);
            scpiFmQ = new ScpiQuery(null, scpiQ, new ScpiParameter[] { decCmdFreqRBW });

            ScpiNode bw = scanNode.AddChild("BANDwidth");
            bw.AddChild("[RESolution]", scpiFm, scpiFmQ);

            ScpiNode bwItem = scanNode.AddChild("BWIDth");
            bwItem.AddChild("[RESolution]", scpiFm, scpiFmQ);

        }
        #region Functions

        /// <summary>
        /// DoSelectedRangeToSA
        /// </summary>
        public void DoSelectedRangeToSA()
        {
            // Passes the 1-based selected range straight through, with none of the run-state
            // checks that DoRangeToSASCPI makes.
            DoRangeToSA(m_selectedRange.Value);
        }

        /// <summary>
        /// DoRangeToSASCPI
        /// </summary>
        /// <param name="rangeIndex"></param>       
        public void DoRangeToSASCPI(int rangeIndex)
        {
            // Parameters are fetched with direct indexer casts, so a stored value of another type
            // throws InvalidCastException.
            IBooleanParameter isScanStopped = (IBooleanParameter)m_data[NameStrings.IsScanStopped];
            IBooleanParameter isFMStopped = (IBooleanParameter)m_data[NameStrings.IsFMStopped];
            IBooleanParameter isRemeasStopped = (IBooleanParameter)m_data[NameStrings.IsRemeasStopped];
            IIntParameter rangeNumberStateOn = (IIntParameter)m_data[NameStrings.RangeNumberStateOn];
            IEnumParameter scanSequence = (IEnumParameter)m_data[NameStrings.ScanSequence];

            // When FM, remeasure and scan are all stopped, the copy runs unconditionally.
            if (isFMStopped.Value && isRemeasStopped.Value && isScanStopped.Value)
            {
                DoRangeToSA(rangeIndex);
                return;
            }

            // A running stepped scan with exactly one range on is still allowed to copy.
            if ((ScanSequence)(scanSequence.Value) == ScanSequence.Stepped && rangeNumberStateOn.Value == 1 && !isScanStopped.Value)
            {
                DoRangeToSA(rangeIndex);
                return;
            }

            // A running stepped scan with more than one range on is refused with
            // MultipleRangeScanning.
            if ((ScanSequence)(scanSequence.Value) == ScanSequence.Stepped && rangeNumberStateOn.Value > 1 && !isScanStopped.Value)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                return;
            }

            // Every other case ends here, for example a running non-stepped scan, or a running FM
            // or remeasure while the scan is stopped. All of these post MeasurementRunning.
            m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
        }

        /// <summary>
        /// DoRangeToSA
        /// </summary>
        /// <param name="rangeIndex"></param>        
        public void DoRangeToSA(int rangeIndex)
        {
            // Converts the 1-based rangeIndex to the array index, so range 5 reads element 4.
            // Values outside 1 to 10 are not checked here.
            int rangeIndexAWGPhysicsBases = rangeIndex - 1;
            // The target "SA Range" parameters and the flag are fetched by name and must already
            // exist in the data dictionary.
            IBooleanParameter sasetting = m_data.SafeGet<IBooleanParameter>("SA Use Range Settings");
            IFrequencyParameter sacenterFrequency = m_data.SafeGet<IFrequencyParameter>("SA Range Cent Freq");
            IFrequencyParameter sarangeSpan = m_data.SafeGet<IFrequencyParameter>("SA Range Span");
            IFrequencyParameter sarbw = m_data.SafeGet<IFrequencyParameter>("SA Range RBW");
            IIntParameter sasweepPoints = m_data.SafeGet<IIntParameter>("SA Range Sweep Point");
            ITimeParameter sasweepTime = m_data.SafeGet<ITimeParameter>("SA Range Sweep Time");
            IRelativeAmplitudeParameter saatten = m_data.SafeGet<IRelativeAmplitudeParameter>("SA Range Atten");
            IBooleanParameter sapreamp = m_data.SafeGet<IBooleanParameter>("SA Range Preamp State");
            IEnumParameter sapreampband = m_data.SafeGet<IEnumParameter>("SA Range Preamp Band");
            IEnumParameter saemcstandard = m_data.SafeGet<IEnumParameter>("SA Range EMC Standard");
            IAmplitudeParameter saamp = m_data.SafeGet<IAmplitudeParameter>("SA Range Ref Level");
            EmcStandard emcState = (EmcStandard)m_data.SafeGet<IEnumParameter>(Names.EmcStandard).Value;
            IAmplitudeParameter refLvl = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel");

            // The use-range-settings flag is set before the values are copied.
            sasetting.Value = true;
            // Centre, span, RBW, points, scan time, attenuation and preamp state and band come
            // from the chosen range; step, dwell and input are not copied.
            sacenterFrequency.Value = m_rangeCentFreq[rangeIndexAWGPhysicsBases].Value;
            sarangeSpan.Value = m_rangeSpan[rangeIndexAWGPhysicsBases].Value;
            sarbw.Value = m_rangeRbw[rangeIndexAWGPhysicsBases].Value;
            sasweepPoints.Value = m_rangeScanPoints[rangeIndexAWGPhysicsBases].Value;
            sasweepTime.Value = m_rangeScanTime[rangeIndexAWGPhysicsBases].Value;
            saatten.Value = m_rangeAtten[rangeIndexAWGPhysicsBases].Value;
            sapreamp.Value = m_rangeIntPreampState[rangeIndexAWGPhysicsBases].Value;
            sapreampband.Value = m_rangeIntPreampBand[rangeIndexAWGPhysicsBases].Value;
            // The EMC standard and reference level are measurement-wide values, so every range
            // copies the same ones.
            saemcstandard.Value = emcState;
            saamp.Value = refLvl.Value;


            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();

            // The loading message is shown only when a container exists and SAMS is not yet
            // preloaded.
            if (appContainer != null && !appContainer.IsPreloaded("SAMS"))
            {
                SAWindowsMessages.LoadingApplicationMessage();

            }

            // After the application loads, the "as" cast yields null for a non-IApplication
            // result. The current measurement is then switched to GPSA.
            appContainer.LoadApplication("SAMS");
            IApplication app = appContainer.GetApplication("SAMS") as IApplication;
            app.CurrentMeasurement = app.GetMeasurement("GPSA");
        }

        #endregion
    }
}
