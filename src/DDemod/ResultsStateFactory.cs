/*
 * Builds and holds the results of a digital demodulation measurement: scalar metrics, pass/fail
 * flags, acquisition details and trace vectors, each given a key, a display format, a default and
 * a save/recall type. The constructor hands a fixed name to StateFactoryBase and then runs
 * CreateParameters, which sets up the configured fields in one pass; no other member of the class
 * changes them. Integers start at -999, configured flags start false, and most doubles start at
 * -999 and accept NaN, with the sync word start time starting at NaN instead. Trace vectors come
 * from two places: some are slots of a 27-entry list array picked out by VectorResultType, the
 * rest are standalone list parameters. A second 27-entry array has its first twelve slots set to a
 * one-element NaN list.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// StateFactory to get and store the measurement results
    /// </summary>
    [DesignerCategory("")]      // We don’t want the designer to run on this object.
    internal class ResultsStateFactory : StateFactoryBase
    {
        #region Parameters
        // For state
        private readonly IBooleanParameter _isResultsUpdated = new BooleanParameter();
        /// <summary>
        /// Each search-state flag gets a false default, a matching start value and a key in
        /// CreateParameters. These keys start with Is, not the Res prefix used by the numeric
        /// results. The flags are plain booleans, so they carry no format string and no NaN
        /// setting.
        /// </summary>
        private readonly IBooleanParameter _isBurstFound = new BooleanParameter();
        private readonly IBooleanParameter _isSyncWordFound = new BooleanParameter();
        private readonly IBooleanParameter _isInsufficientInputData = new BooleanParameter();

        // For SCPI query
        private readonly IIntParameter _burstStartIndex = new IntParameter();
        /// <summary>
        /// The index pairs cover the burst, the EVM calculation span and the sync word. All are
        /// integers that start at -999 and print with {0:D}. CreateParameters sets no rule tying a
        /// start index to its end index, so any ordering between them depends on the code that
        /// writes them.
        /// </summary>
        private readonly IIntParameter _burstEndIndex = new IntParameter();
        private readonly IIntParameter _evmCalcStartIndex = new IntParameter();
        private readonly IIntParameter _evmCalcEndIndex = new IntParameter();
        private readonly IIntParameter _syncWordFoundStartIndex = new IntParameter();
        private readonly IIntParameter _syncWordFoundEndIndex = new IntParameter();
        /// <summary>
        /// This is the only result whose default is NaN rather than -999. A check for the unwritten
        /// default must therefore use double.IsNaN, because NaN never compares equal to anything,
        /// itself included.
        /// </summary>
        private readonly IDoubleParameter _syncWordStartTime = new DoubleParameter();
        /// <summary>
        /// EVM, MER, magnitude error and phase error each come as an RMS, peak and peak-position
        /// triple. The RMS and peak members accept NaN and print with two decimals, while each
        /// position member prints with no decimals and has no NaN setting.
        /// </summary>
        private readonly IDoubleParameter _rmsEvm = new DoubleParameter();
        private readonly IDoubleParameter _pkEvm = new DoubleParameter();
        private readonly IDoubleParameter _pkEvmPos = new DoubleParameter();
        private readonly IDoubleParameter _merRms = new DoubleParameter();
        private readonly IDoubleParameter _merPk = new DoubleParameter();
        private readonly IDoubleParameter _merPkPos = new DoubleParameter();
        private readonly IDoubleParameter _rmsMagErr = new DoubleParameter();
        private readonly IDoubleParameter _pkMagErr = new DoubleParameter();
        private readonly IDoubleParameter _pkMagErrPos = new DoubleParameter();
        private readonly IDoubleParameter _rmsPhaseErr = new DoubleParameter();
        private readonly IDoubleParameter _pkPhaseErr = new DoubleParameter();
        private readonly IDoubleParameter _pkPhaseErrPos = new DoubleParameter();
        /// <summary>
        /// Frequency error is kept as two separate parameters, one in hertz and one in parts per
        /// million, both with two-decimal formats. Nothing in this class converts one into the
        /// other, so each one must be written on its own.
        /// </summary>
        private readonly IDoubleParameter _freqErrInHz = new DoubleParameter();
        private readonly IDoubleParameter _freqErrInPpm = new DoubleParameter();
        /// <summary>
        /// IQ offset prints with two decimals. Quadrature error, gain imbalance, SNR, rho and droop
        /// rate print with three.
        /// </summary>
        private readonly IDoubleParameter _iqOffset = new DoubleParameter();
        private readonly IDoubleParameter _quadErr = new DoubleParameter();
        private readonly IDoubleParameter _gainErr = new DoubleParameter();
        private readonly IDoubleParameter _snr = new DoubleParameter();
        private readonly IDoubleParameter _rho = new DoubleParameter();
        private readonly IDoubleParameter _droopRate = new DoubleParameter();
        private readonly IDoubleParameter _txPower = new DoubleParameter();
        /// <summary>
        /// CreateParameters reads this parameter's start value from _txPower.DefaultValue, not from
        /// its own default. Both defaults are -999, so they agree, but a change to the _txPower
        /// default would also move this start value.
        /// </summary>
        private readonly IDoubleParameter _txPowerInWatt = new DoubleParameter();
        /// <summary>
        /// Clock error in hertz prints with two decimals and in ppm with three. Frequency error, by
        /// contrast, uses two decimals for both of its forms.
        /// </summary>
        private readonly IDoubleParameter _clkErr = new DoubleParameter();
        private readonly IDoubleParameter _clkErrInPpm = new DoubleParameter();
        private readonly IDoubleParameter _fskZeroCrossErrRms = new DoubleParameter();
        private readonly IDoubleParameter _fskZeroCrossErrPeak = new DoubleParameter();
        private readonly IDoubleParameter _fskDevOffsetRms = new DoubleParameter();
        private readonly IDoubleParameter _fskDevOffsetPeak = new DoubleParameter();
        /// <summary>
        /// The two CPM values print with five decimals, so 0.5 shows as 0.50000. No other scalar in
        /// this class uses a finer format.
        /// </summary>
        private readonly IDoubleParameter _cpmH1 = new DoubleParameter();
        private readonly IDoubleParameter _cpmH2 = new DoubleParameter();
        private readonly IDoubleParameter _evm95Percent = new DoubleParameter();
        /// <summary>
        /// Both ratio values print with four decimals, so 0.123456 shows as 0.1235 after rounding.
        /// </summary>
        private readonly IDoubleParameter _r2R1Ratio = new DoubleParameter();
        private readonly IDoubleParameter _r3R1Ratio = new DoubleParameter();
        private readonly IDoubleParameter _pilotLevel = new DoubleParameter();
        private readonly IDoubleParameter _modDepth = new DoubleParameter();
        private readonly IDoubleParameter _estCarrAmptd = new DoubleParameter();

        // For results count
        private readonly IIntParameter _actResultLength = new IntParameter();

        // For actual info
        private readonly IFrequencyParameter _actAcqIfBw = new FrequencyParameter();
        /// <summary>
        /// The acquisition figures mix three parameter kinds: frequency values whose formats append
        /// Hz, time values whose formats append s, and an integer point count. Every double in this
        /// group accepts NaN.
        /// </summary>
        private readonly IFrequencyParameter _actAcqSamplingFrequency = new FrequencyParameter();
        private readonly ITimeParameter _actAcqSampleInterval = new TimeParameter();
        private readonly ITimeParameter _actAcqTime = new TimeParameter();
        private readonly IIntParameter _actAcqPoints = new IntParameter();
        /// <summary>
        /// The demodulation bandwidth and centre frequency are the only scalars whose defaults are
        /// not -999. CreateParameters gives them 7.8125e6 and 0.
        /// </summary>
        private readonly IFrequencyParameter _demodBandwidth = new FrequencyParameter();
        private readonly IFrequencyParameter _demodCenterFreq = new FrequencyParameter();
        private readonly ITimeParameter _hwSettlingTime = new TimeParameter();
        private readonly ITimeParameter _rfEnvelopeTraceLength = new TimeParameter();
        private readonly ITimeParameter _rfEnvelopeTraceOffset = new TimeParameter();
        /// <summary>
        /// Length and offset come in pairs for three traces: the RF envelope, the search-time trace
        /// and the time trace. All six start at -999 and print in seconds with three decimals.
        /// </summary>
        private readonly ITimeParameter _searchTimeTraceLength = new TimeParameter();
        private readonly ITimeParameter _searchTimeTraceOffset = new TimeParameter();
        private readonly ITimeParameter _timeTraceLength = new TimeParameter();
        private readonly ITimeParameter _timeTraceOffset = new TimeParameter();
        /// <summary>
        /// Each spectrum RBW value prints in hertz with two decimals and accepts NaN. Only the
        /// raw-data spectrum also has an ENBW companion.
        /// </summary>
        private readonly IFrequencyParameter _iqRawDataSpectrumRbw = new FrequencyParameter();
        private readonly IFrequencyParameter _iqRawDataSpectrumEnbw = new FrequencyParameter();
        private readonly IFrequencyParameter _iqMeasDataSpectrumRbw = new FrequencyParameter();
        private readonly IFrequencyParameter _iqRefDataSpectrumRbw = new FrequencyParameter();
        private readonly IFrequencyParameter _symbolEvmSpectrumRbw = new FrequencyParameter();

        // For test limit
        private readonly IBooleanParameter _isAllTestsPass = new BooleanParameter();
        /// <summary>
        /// The overall flag and each per-test flag start false, so every one of them reports false
        /// until some code writes a result to it.
        /// </summary>
        private readonly IBooleanParameter _isRmsEvmAvgPass = new BooleanParameter();
        private readonly IBooleanParameter _isRmsOffsetEvmAvgPass = new BooleanParameter();
        private readonly IBooleanParameter _isTxPowerAvgPass = new BooleanParameter();
        private readonly IBooleanParameter _isFreqErrorAvgPass = new BooleanParameter();
        private readonly IBooleanParameter _isClkErrorAvgPass = new BooleanParameter();
        private readonly IBooleanParameter _isDevAccuracyPass = new BooleanParameter();

        // For result vectors
        private SAListParameterArray<Single> _resultsVectors = new SAListParameterArray<Single>();
        /// <summary>
        /// This is a second 27-slot array, kept under its own key next to _resultsVectors.
        /// CreateParameters fills its first twelve slots with a one-element NaN list.
        /// </summary>
        private SAListParameterArray<Single> _invalidResults = new SAListParameterArray<Single>();

        // For offset EVM
        private readonly IDoubleParameter _rmsOffsetEvm = new DoubleParameter();
        /// <summary>
        /// Offset EVM follows the plain EVM pattern: RMS and peak print with two decimals and
        /// accept NaN, and the peak position prints with none.
        /// </summary>
        private readonly IDoubleParameter _pkOffsetEvm = new DoubleParameter();
        private readonly IDoubleParameter _pkOffsetEvmPos = new DoubleParameter();
        private readonly IDoubleParameter _rmsOffsetEvmMax = new DoubleParameter();
        private readonly IDoubleParameter _pkOffsetEvmMax = new DoubleParameter();

        // For FSK deviation
        private readonly IDoubleParameter _carrFreqOffset = new DoubleParameter();
        /// <summary>
        /// The carrier offset and deviation values print with two decimals and no unit suffix. The
        /// acquisition frequencies, by contrast, have formats that append Hz.
        /// </summary>
        private readonly IDoubleParameter _freqDeviation = new DoubleParameter();
        private readonly IDoubleParameter _freqDeviationAccuracy = new DoubleParameter();

        /// <summary>
        /// The display normalization factor prints with three decimals and starts at -999, like the
        /// other scalar results.
        /// </summary>
        private readonly IDoubleParameter _normFactorForDisplay = new DoubleParameter();
        /// <summary>
        /// This enum parameter over DDemodResults is keyed ResultSelection. CreateParameters sets
        /// both its default and its start value to DDemodResults.NoData.
        /// </summary>
        private readonly IEnumParameter _resultTrace = new EnumParameter<DDemodResults>(true, (EnumDisplayNameDelegate)null);
        #endregion Parameters


        #region Result Vectors
        /// <summary>
        /// These vector fields cannot be readonly, because a readonly field may only be assigned in
        /// a constructor or initializer, and CreateParameters is an ordinary method. They stay null
        /// until CreateParameters assigns them.
        /// </summary>
        private SAListParameter<Single> _iqRawDataV;                  // raw data of search process
        private SAListParameter<Single> _iqSearchTimeDataV;           // filtered search data
        private SAListParameter<Single> _iqRawDataEnvelopeV;          // raw envelope data of search process
        private SAListParameter<Single> _iqSearchTimeDataEnvelopeV;   // filtered envelope search data
        private SAListParameter<Single> _iqTimeDataEnvelopeV;         // filtered envelope time data
        private SAListParameter<Single> _iqRawDataSpectrumV;          // spectrum of raw data of search process
        private SAListParameter<Single> _iqMeasDataSpectrumV;         // spectrum of measured IQ
        private SAListParameter<Single> _normalizedMeasSpectrumV;     // symbol normalized measured spectrum
        private SAListParameter<Single> _iqRefDataSpectrumV;          // spectrum of reference IQ
        /// <summary>
        /// CreateParameters creates this one with new rather than taking it from _resultsVectors,
        /// so it sits outside the 27-slot array.
        /// </summary>
        private SAListParameter<Single> _normalizedRefSpectrumV;
        private SAListParameter<Single> _evmSpectrumV;                // spectrum of evm
        private SAListParameter<Single> _normalizedEvmSpectrumV;      // symbol normalized evm spectrum
        private SAListParameter<Single> _demodBitsV;                  // demod bits data
        private SAListParameter<Single> _iqModulationMapV;            // constellation diagram
        private SAListParameter<Single> _iqDecisionDataV;
        private SAListParameter<Single> _iDecisionDataV;
        private SAListParameter<Single> _qDecisionDataV;
        private SAListParameter<Single> _iqMeasDataV;                 // measured symobol value
        private SAListParameter<Single> _iMeasDataV;
        private SAListParameter<Single> _qMeasDataV;
        private SAListParameter<Single> _iqRefMeasDataV;              // reference symbol value
        private SAListParameter<Single> _iRefDataV;
        private SAListParameter<Single> _qRefDataV;
        private SAListParameter<Single> _iqNormMeasDataV;             // normalized measured symbol value
        private SAListParameter<Single> _iNormalizedMeasDataV;
        private SAListParameter<Single> _qNormalizedMeasDataV;
        private SAListParameter<Single> _iqNormRefDataV;              // normalized reference symbol value
        private SAListParameter<Single> _iNormalizedRefDataV;
        private SAListParameter<Single> _qNormalizedRefDataV;
        /// <summary>
        /// All eight decoded symbol vectors, measured and reference, raw and normalized, are
        /// created with new and belong to no array.
        /// </summary>
        private SAListParameter<Single> _iMeasSymDataV;               // decoded measured I value
        private SAListParameter<Single> _qMeasSymDataV;               // decoded measured Q value
        private SAListParameter<Single> _iRefSymDataV;                // decoded ref I value
        private SAListParameter<Single> _qRefSymDataV;                // decoded ref Q value
        private SAListParameter<Single> _iNormMeasSymDataV;           // decoded normalized measured I value
        private SAListParameter<Single> _qNormMeasSymDataV;           // decoded normalized measured Q value
        private SAListParameter<Single> _iNormRefSymDataV;            // decoded normalized ref I value
        private SAListParameter<Single> _qNormRefSymDataV;            // decoded normalized ref Q value
        /// <summary>
        /// EVM, magnitude error and phase error versus time are slots of _resultsVectors. The
        /// symbol error and absolute magnitude error vectors are standalone.
        /// </summary>
        private SAListParameter<Single> _evmV;                        // EVM value versus time
        private SAListParameter<Single> _symbolErrorV;                // symbol error versus time
        private SAListParameter<Single> _magErrV;                     // Mag error versus time
        private SAListParameter<Single> _magErrAbsV;                  // Absolute Mag error versus time
        private SAListParameter<Single> _phaseErrV;                   // Phase error versus time
        /// <summary>
        /// The amplitude, phase and group delay frequency responses are all bound to slots of
        /// _resultsVectors.
        /// </summary>
        private SAListParameter<Single> _amptdVsFreqV;                // amptd vs freq response
        private SAListParameter<Single> _phaseVsFreqV;                // phase vs freq response
        private SAListParameter<Single> _groupDelayVsFreqV;           // group delay vs frequency response
        /// <summary>
        /// The channel response is standalone, while the equalizer impulse response below it is a
        /// slot of _resultsVectors.
        /// </summary>
        private SAListParameter<Single> _chanImpulseRespV;            // channel response
        private SAListParameter<Single> _eqImpulseRespV;              // equalizer impulse response
        /// <summary>
        /// None of the three offset vectors belongs to _resultsVectors; each is created separately
        /// near the end of CreateParameters.
        /// </summary>
        private SAListParameter<Single> _offsetEvmV;                  // Offset EVM value versus time
        private SAListParameter<Single> _offsetMagErrV;               // Offset Mag error versus time
        private SAListParameter<Single> _offsetPhaseErrV;             // Offset Phase error versus time
        #endregion Result Vectors


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="state">Measurement state</param>
        /// <param name="measNode">measurement node</param>
        public ResultsStateFactory(IDataDictionary state, string measNode)
            : base("ResultsStateFactory")
        {
            // Every vector field is assigned during this call. The vector fields are null only
            // until it returns.
            CreateParameters();
        }

        /// <summary>
        /// Each parameter is configured in place in a fixed sequence: key, optional format string,
        /// default, start value, save/recall type, and for most doubles NanAllowed. The method then
        /// builds the two 27-slot arrays, binds each vector field either to a slot of
        /// _resultsVectors or to a new standalone parameter, and gives each vector a key. Running
        /// it again would reset the scalars to their defaults and replace both arrays and the
        /// standalone vectors with new instances.
        /// </summary>
        private void CreateParameters()
        {
            #region Create Parameters
            // State
            _isInsufficientInputData.Key = "IsInsufficientInputData";
            // The start value is seeded from DefaultValue rather than repeating the literal, so
            // editing the default alone keeps the start value in step.
            _isInsufficientInputData.DefaultValue = false;
            _isInsufficientInputData.Value = _isInsufficientInputData.DefaultValue;
            // Every parameter configured in this method uses RecallableForAllModes.
            _isInsufficientInputData.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _isBurstFound.Key = "IsBurstFound";
            _isBurstFound.DefaultValue = false;
            _isBurstFound.Value = _isBurstFound.DefaultValue;
            _isBurstFound.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The Res prefix on this key sets the numeric results apart from the Is-prefixed state
            // flags.
            _burstStartIndex.Key = "ResBurstStartIndex";
            // The D format prints an integer in plain decimal, so the default shows as -999 and a
            // value of 1024 as 1024.
            _burstStartIndex.FormatString = "{0:D}";
            _burstStartIndex.DefaultValue = -999;
            _burstStartIndex.Value = _burstStartIndex.DefaultValue;
            _burstStartIndex.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _burstEndIndex.Key = "ResBurstEndIndex";
            _burstEndIndex.FormatString = "{0:D}";
            _burstEndIndex.DefaultValue = -999;
            _burstEndIndex.Value = _burstEndIndex.DefaultValue;
            _burstEndIndex.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _isSyncWordFound.Key = "IsSyncWordFound";
            _isSyncWordFound.DefaultValue = false;
            _isSyncWordFound.Value = _isSyncWordFound.DefaultValue;
            _isSyncWordFound.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _syncWordFoundStartIndex.Key = "ResSyncWordFoundStartIndex";
            _syncWordFoundStartIndex.FormatString = "{0:D}";
            _syncWordFoundStartIndex.DefaultValue = -999;
            _syncWordFoundStartIndex.Value = _syncWordFoundStartIndex.DefaultValue;
            _syncWordFoundStartIndex.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _syncWordFoundEndIndex.Key = "ResSyncWordFoundEndIndex";
            _syncWordFoundEndIndex.FormatString = "{0:D}";
            _syncWordFoundEndIndex.DefaultValue = -999;
            _syncWordFoundEndIndex.Value = _syncWordFoundEndIndex.DefaultValue;
            _syncWordFoundEndIndex.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _syncWordStartTime.Key = "ResSyncWordStartTime";
            // NanAllowed is set before the NaN default and start value are assigned. The -999
            // doubles below use the reverse order and set it last.
            _syncWordStartTime.NanAllowed = true;
            _syncWordStartTime.DefaultValue = double.NaN;
            _syncWordStartTime.Value = _syncWordStartTime.DefaultValue;
            _syncWordStartTime.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _evmCalcStartIndex.Key = "ResEvmCalcStartIndex";
            _evmCalcStartIndex.FormatString = "{0:D}";
            _evmCalcStartIndex.DefaultValue = -999;
            _evmCalcStartIndex.Value = _evmCalcStartIndex.DefaultValue;
            _evmCalcStartIndex.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _evmCalcEndIndex.Key = "ResEvmCalcEndIndex";
            _evmCalcEndIndex.FormatString = "{0:D}";
            _evmCalcEndIndex.DefaultValue = -999;
            _evmCalcEndIndex.Value = _evmCalcEndIndex.DefaultValue;
            _evmCalcEndIndex.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // With F2 the default prints as -999.00, and a value of 3.14159 would print as 3.14.
            _rmsEvm.Key = "ResRmsEvm";
            _rmsEvm.FormatString = "{0:F2}";
            _rmsEvm.DefaultValue = -999;
            _rmsEvm.Value = _rmsEvm.DefaultValue;
            _rmsEvm.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            // Here NanAllowed comes after the start value. That start value is -999, so no NaN is
            // stored before NaN is allowed.
            _rmsEvm.NanAllowed = true;


            _pkEvm.Key = "ResPkEvm";
            _pkEvm.FormatString = "{0:F2}";
            _pkEvm.DefaultValue = -999;
            _pkEvm.Value = _pkEvm.DefaultValue;
            _pkEvm.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _pkEvm.NanAllowed = true;


            // This position is a double printed with no decimals, "{0:F0}". It has no
            // NanAllowed line, unlike the metric it goes with.
            _pkEvmPos.Key = "ResPkEvmPos";
            // With F0, a position of 42.7 prints as 43 and the default as -999.
            _pkEvmPos.FormatString = "{0:F0}";
            _pkEvmPos.DefaultValue = -999;
            _pkEvmPos.Value = _pkEvmPos.DefaultValue;
            _pkEvmPos.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // RMS offset EVM uses the same format, default and NaN setting as RMS EVM.
            _rmsOffsetEvm.Key = "ResRmsOffsetEvm";
            _rmsOffsetEvm.FormatString = "{0:F2}";
            _rmsOffsetEvm.DefaultValue = -999;
            _rmsOffsetEvm.Value = _rmsOffsetEvm.DefaultValue;
            _rmsOffsetEvm.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _rmsOffsetEvm.NanAllowed = true;


            _pkOffsetEvm.Key = "ResPkOffsetEvm";
            _pkOffsetEvm.FormatString = "{0:F2}";
            _pkOffsetEvm.DefaultValue = -999;
            _pkOffsetEvm.Value = _pkOffsetEvm.DefaultValue;
            _pkOffsetEvm.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _pkOffsetEvm.NanAllowed = true;


            // Like _pkEvmPos, this position uses F0 and has no NanAllowed line.
            _pkOffsetEvmPos.Key = "ResPkOffsetEvmPos";
            _pkOffsetEvmPos.FormatString = "{0:F0}";
            _pkOffsetEvmPos.DefaultValue = -999;
            _pkOffsetEvmPos.Value = _pkOffsetEvmPos.DefaultValue;
            _pkOffsetEvmPos.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The key reads ResRmsMer while the field is _merRms, so match on the key text, not
            // the field name, when looking for this parameter elsewhere.
            _merRms.Key = "ResRmsMer";
            _merRms.FormatString = "{0:F2}";
            _merRms.DefaultValue = -999;
            _merRms.Value = _merRms.DefaultValue;
            _merRms.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _merRms.NanAllowed = true;


            // ResPkMer likewise reverses the word order of the field name _merPk.
            _merPk.Key = "ResPkMer";
            _merPk.FormatString = "{0:F2}";
            _merPk.DefaultValue = -999;
            _merPk.Value = _merPk.DefaultValue;
            _merPk.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _merPk.NanAllowed = true;


            _merPkPos.Key = "ResPkMerPos";
            _merPkPos.FormatString = "{0:F0}";
            _merPkPos.DefaultValue = -999;
            _merPkPos.Value = _merPkPos.DefaultValue;
            _merPkPos.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _rmsMagErr.Key = "ResRmsMagErr";
            _rmsMagErr.FormatString = "{0:F2}";
            _rmsMagErr.DefaultValue = -999;
            _rmsMagErr.Value = _rmsMagErr.DefaultValue;
            _rmsMagErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _rmsMagErr.NanAllowed = true;


            _pkMagErr.Key = "ResPkMagErr";
            _pkMagErr.FormatString = "{0:F2}";
            _pkMagErr.DefaultValue = -999;
            _pkMagErr.Value = _pkMagErr.DefaultValue;
            _pkMagErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _pkMagErr.NanAllowed = true;


            _pkMagErrPos.Key = "ResPkMagErrPos";
            _pkMagErrPos.FormatString = "{0:F0}";
            _pkMagErrPos.DefaultValue = -999;
            _pkMagErrPos.Value = _pkMagErrPos.DefaultValue;
            _pkMagErrPos.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _rmsPhaseErr.Key = "ResRmsPhaseErr";
            _rmsPhaseErr.FormatString = "{0:F2}";
            _rmsPhaseErr.DefaultValue = -999;
            _rmsPhaseErr.Value = _rmsPhaseErr.DefaultValue;
            _rmsPhaseErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _rmsPhaseErr.NanAllowed = true;


            _pkPhaseErr.Key = "ResPkPhaseErr";
            _pkPhaseErr.FormatString = "{0:F2}";
            _pkPhaseErr.DefaultValue = -999;
            _pkPhaseErr.Value = _pkPhaseErr.DefaultValue;
            _pkPhaseErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _pkPhaseErr.NanAllowed = true;


            _pkPhaseErrPos.Key = "ResPkPhaseErrPos";
            _pkPhaseErrPos.FormatString = "{0:F0}";
            _pkPhaseErrPos.DefaultValue = -999;
            _pkPhaseErrPos.Value = _pkPhaseErrPos.DefaultValue;
            _pkPhaseErrPos.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // Both forms of frequency error default to -999, so an unwritten hertz value and an
            // unwritten ppm value read the same.
            _freqErrInHz.Key = "ResFreqErrInHz";
            _freqErrInHz.FormatString = "{0:F2}";
            _freqErrInHz.DefaultValue = -999;
            _freqErrInHz.Value = _freqErrInHz.DefaultValue;
            _freqErrInHz.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _freqErrInHz.NanAllowed = true;


            _freqErrInPpm.Key = "ResFreqErrInPpm";
            _freqErrInPpm.FormatString = "{0:F2}";
            _freqErrInPpm.DefaultValue = -999;
            _freqErrInPpm.Value = _freqErrInPpm.DefaultValue;
            _freqErrInPpm.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _freqErrInPpm.NanAllowed = true;


            _iqOffset.Key = "ResIqOffset";
            _iqOffset.FormatString = "{0:F2}";
            _iqOffset.DefaultValue = -999;
            _iqOffset.Value = _iqOffset.DefaultValue;
            _iqOffset.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _iqOffset.NanAllowed = true;


            // Quadrature error and gain imbalance print with three decimals, so 0.0124 shows as
            // 0.012.
            _quadErr.Key = "ResQuadErr";
            _quadErr.FormatString = "{0:F3}";
            _quadErr.DefaultValue = -999;
            _quadErr.Value = _quadErr.DefaultValue;
            _quadErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _quadErr.NanAllowed = true;


            // The key says GainImb, while the field is named _gainErr.
            _gainErr.Key = "ResGainImb";
            _gainErr.FormatString = "{0:F3}";
            _gainErr.DefaultValue = -999;
            _gainErr.Value = _gainErr.DefaultValue;
            _gainErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _gainErr.NanAllowed = true;

            // SNR, rho and droop rate also use three decimals and the shared -999 default.
            _snr.Key = "ResSNR";
            _snr.FormatString = "{0:F3}";
            _snr.DefaultValue = -999;
            _snr.Value = _snr.DefaultValue;
            _snr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _snr.NanAllowed = true;

            _rho.Key = "ResRho";
            _rho.FormatString = "{0:F3}";
            _rho.DefaultValue = -999;
            _rho.Value = _rho.DefaultValue;
            _rho.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _rho.NanAllowed = true;

            _droopRate.Key = "ResDroopRate";
            _droopRate.FormatString = "{0:F3}";
            _droopRate.DefaultValue = -999;
            _droopRate.Value = _droopRate.DefaultValue;
            _droopRate.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _droopRate.NanAllowed = true;

            _txPower.Key = "ResTxPower";
            _txPower.FormatString = "{0:F2}";
            _txPower.DefaultValue = -999;
            _txPower.Value = _txPower.DefaultValue;
            _txPower.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _txPower.NanAllowed = true;


            _txPowerInWatt.Key = "ResTxPowerInWatt";
            _txPowerInWatt.FormatString = "{0:F2}";
            _txPowerInWatt.DefaultValue = -999;
            // The start value comes from _txPower's default rather than this parameter's own; both
            // are -999.
            _txPowerInWatt.Value = _txPower.DefaultValue;
            _txPowerInWatt.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _txPowerInWatt.NanAllowed = true;


            // The key ResClkErrInHz carries the unit, which the field name _clkErr does not.
            _clkErr.Key = "ResClkErrInHz";
            _clkErr.FormatString = "{0:F2}";
            _clkErr.DefaultValue = -999;
            _clkErr.Value = _clkErr.DefaultValue;
            _clkErr.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _clkErr.NanAllowed = true;


            // The ppm form uses three decimals where the hertz form uses two, so 1.23456 shows as
            // 1.235 here and as 1.23 in the hertz form.
            _clkErrInPpm.Key = "ResClkErrInPpm";
            _clkErrInPpm.FormatString = "{0:F3}";
            _clkErrInPpm.DefaultValue = -999;
            _clkErrInPpm.Value = _clkErrInPpm.DefaultValue;
            _clkErrInPpm.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _clkErrInPpm.NanAllowed = true;

            // With F5 a value of 0.5 prints as 0.50000 and the default as -999.00000.
            _cpmH1.Key = "ResCpmH1";
            _cpmH1.FormatString = "{0:F5}";
            _cpmH1.DefaultValue = -999;
            _cpmH1.Value = _cpmH1.DefaultValue;
            _cpmH1.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _cpmH1.NanAllowed = true;

            _cpmH2.Key = "ResCpmH2";
            _cpmH2.FormatString = "{0:F5}";
            _cpmH2.DefaultValue = -999;
            _cpmH2.Value = _cpmH2.DefaultValue;
            _cpmH2.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _cpmH2.NanAllowed = true;

            _evm95Percent.Key = "Res95PercentEvm";
            _evm95Percent.FormatString = "{0:F2}";
            _evm95Percent.DefaultValue = -999;
            _evm95Percent.Value = _evm95Percent.DefaultValue;
            _evm95Percent.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _evm95Percent.NanAllowed = true;

            // With F4 a ratio of 0.123456 prints as 0.1235.
            _r2R1Ratio.Key = "ResR2R1Ratio";
            _r2R1Ratio.FormatString = "{0:F4}";
            _r2R1Ratio.DefaultValue = -999;
            _r2R1Ratio.Value = _r2R1Ratio.DefaultValue;
            _r2R1Ratio.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _r2R1Ratio.NanAllowed = true;

            _r3R1Ratio.Key = "ResR3R1Ratio";
            _r3R1Ratio.FormatString = "{0:F4}";
            _r3R1Ratio.DefaultValue = -999;
            _r3R1Ratio.Value = _r3R1Ratio.DefaultValue;
            _r3R1Ratio.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _r3R1Ratio.NanAllowed = true;

            _pilotLevel.Key = "ResPilotLevel";
            _pilotLevel.FormatString = "{0:F2}";
            _pilotLevel.DefaultValue = -999;
            _pilotLevel.Value = _pilotLevel.DefaultValue;
            _pilotLevel.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _pilotLevel.NanAllowed = true;

            // The key spells out ResModulationDepth, while the field is _modDepth.
            _modDepth.Key = "ResModulationDepth";
            _modDepth.FormatString = "{0:F2}";
            _modDepth.DefaultValue = -999;
            _modDepth.Value = _modDepth.DefaultValue;
            _modDepth.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _modDepth.NanAllowed = true;

            // The key ResEstimatedCarrierAmplitude is the long form of the field name
            // _estCarrAmptd.
            _estCarrAmptd.Key = "ResEstimatedCarrierAmplitude";
            _estCarrAmptd.FormatString = "{0:F2}";
            _estCarrAmptd.DefaultValue = -999;
            _estCarrAmptd.Value = _estCarrAmptd.DefaultValue;
            _estCarrAmptd.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _estCarrAmptd.NanAllowed = true;

            // Limit result
            _isAllTestsPass.Key = "IsAllTestsPass";
            // Limit flags set Value with a literal false instead of copying DefaultValue. If the
            // default changes, the next line must change with it, or the start value and the
            // default will differ.
            _isAllTestsPass.DefaultValue = false;
            _isAllTestsPass.Value = false;
            _isAllTestsPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _isRmsOffsetEvmAvgPass.Key = "IsRmsOffsetEvmAvgPass";
            _isRmsOffsetEvmAvgPass.DefaultValue = false;
            _isRmsOffsetEvmAvgPass.Value = false;
            _isRmsOffsetEvmAvgPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _isRmsEvmAvgPass.Key = "IsRmsEvmAvgPass";
            _isRmsEvmAvgPass.DefaultValue = false;
            _isRmsEvmAvgPass.Value = false;
            _isRmsEvmAvgPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _isTxPowerAvgPass.Key = "IsTxPowerAvgPass";
            _isTxPowerAvgPass.DefaultValue = false;
            _isTxPowerAvgPass.Value = false;
            _isTxPowerAvgPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _isFreqErrorAvgPass.Key = "IsFreqErrorAvgPass";
            _isFreqErrorAvgPass.DefaultValue = false;
            _isFreqErrorAvgPass.Value = false;
            _isFreqErrorAvgPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The key spells out Clock, while the field is _isClkErrorAvgPass.
            _isClkErrorAvgPass.Key = "IsClockErrorAvgPass";
            _isClkErrorAvgPass.DefaultValue = false;
            _isClkErrorAvgPass.Value = false;
            _isClkErrorAvgPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The key IsDeviationAccuracyPass is the long form of the field name
            // _isDevAccuracyPass.
            _isDevAccuracyPass.Key = "IsDeviationAccuracyPass";
            _isDevAccuracyPass.DefaultValue = false;
            _isDevAccuracyPass.Value = false;
            _isDevAccuracyPass.SaveRecallType = SaveRecallTypes.RecallableForAllModes;


            // Actual info
            _actResultLength.Key = "ResActualLengthInSymbol";
            // The key ResActualLengthInSymbol differs from the field name _actResultLength. The
            // value is an integer printed with D that starts at -999.
            _actResultLength.FormatString = "{0:D}";
            _actResultLength.DefaultValue = -999;
            _actResultLength.Value = _actResultLength.DefaultValue;
            _actResultLength.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _actAcqTime.Key = "ResActualAcqTime";
            // The format appends a unit to three decimals, so 0.0012345 prints as 0.001 s and
            // 0.0004 as 0.000 s.
            _actAcqTime.FormatString = "{0:F3} s";
            _actAcqTime.DefaultValue = -999;
            _actAcqTime.Value = _actAcqTime.DefaultValue;
            _actAcqTime.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _actAcqTime.NanAllowed = true;


            // The default prints as -999.000 s under this format.
            _hwSettlingTime.Key = "ResHwSettlingTime";
            _hwSettlingTime.FormatString = "{0:F3} s";
            _hwSettlingTime.DefaultValue = -999;
            _hwSettlingTime.Value = _hwSettlingTime.DefaultValue;
            _hwSettlingTime.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _hwSettlingTime.NanAllowed = true;


            // The three length and offset pairs below share this same block shape: three decimals
            // with an s suffix, a -999 default and NaN allowed.
            _rfEnvelopeTraceLength.Key = "ResRfEnvelopeTraceLength";
            _rfEnvelopeTraceLength.FormatString = "{0:F3} s";
            _rfEnvelopeTraceLength.DefaultValue = -999;
            _rfEnvelopeTraceLength.Value = _rfEnvelopeTraceLength.DefaultValue;
            _rfEnvelopeTraceLength.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _rfEnvelopeTraceLength.NanAllowed = true;


            _rfEnvelopeTraceOffset.Key = "ResRfEnvelopeTraceOffset";
            _rfEnvelopeTraceOffset.FormatString = "{0:F3} s";
            _rfEnvelopeTraceOffset.DefaultValue = -999;
            _rfEnvelopeTraceOffset.Value = _rfEnvelopeTraceOffset.DefaultValue;
            _rfEnvelopeTraceOffset.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _rfEnvelopeTraceOffset.NanAllowed = true;


            _searchTimeTraceLength.Key = "ResSearchTimeTraceLength";
            _searchTimeTraceLength.FormatString = "{0:F3} s";
            _searchTimeTraceLength.DefaultValue = -999;
            _searchTimeTraceLength.Value = _searchTimeTraceLength.DefaultValue;
            _searchTimeTraceLength.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _searchTimeTraceLength.NanAllowed = true;


            _searchTimeTraceOffset.Key = "ResSearchTimeTraceOffset";
            _searchTimeTraceOffset.FormatString = "{0:F3} s";
            _searchTimeTraceOffset.DefaultValue = -999;
            _searchTimeTraceOffset.Value = _searchTimeTraceOffset.DefaultValue;
            _searchTimeTraceOffset.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _searchTimeTraceOffset.NanAllowed = true;


            _timeTraceLength.Key = "ResTimeTraceLength";
            _timeTraceLength.FormatString = "{0:F3} s";
            _timeTraceLength.DefaultValue = -999;
            _timeTraceLength.Value = _timeTraceLength.DefaultValue;
            _timeTraceLength.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _timeTraceLength.NanAllowed = true;


            _timeTraceOffset.Key = "ResTimeTraceOffset";
            _timeTraceOffset.FormatString = "{0:F3} s";
            _timeTraceOffset.DefaultValue = -999;
            _timeTraceOffset.Value = _timeTraceOffset.DefaultValue;
            _timeTraceOffset.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _timeTraceOffset.NanAllowed = true;


            // The acquisition point count is an integer, so it has no NanAllowed line and prints
            // with D.
            _actAcqPoints.Key = "ResActualAcqPoints";
            _actAcqPoints.FormatString = "{0:D}";
            _actAcqPoints.DefaultValue = -999;
            _actAcqPoints.Value = _actAcqPoints.DefaultValue;
            _actAcqPoints.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _actAcqIfBw.Key = "ResActualAcqIfBandwidth";
            // The IF bandwidth prints with two decimals and Hz, so 1e6 shows as 1000000.00 Hz.
            _actAcqIfBw.FormatString = "{0:F2} Hz";
            _actAcqIfBw.DefaultValue = -999;
            _actAcqIfBw.Value = _actAcqIfBw.DefaultValue;
            _actAcqIfBw.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _actAcqIfBw.NanAllowed = true;


            _actAcqSamplingFrequency.Key = "ResActualAcqSamplingFrequency";
            // The sampling frequency uses three decimals with Hz, one more decimal than the IF
            // bandwidth above.
            _actAcqSamplingFrequency.FormatString = "{0:F3} Hz";
            _actAcqSamplingFrequency.DefaultValue = -999;
            _actAcqSamplingFrequency.Value = _actAcqSamplingFrequency.DefaultValue;
            _actAcqSamplingFrequency.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _actAcqSamplingFrequency.NanAllowed = true;


            // The sample interval prints in seconds with three decimals, so an interval of 1e-7
            // shows as 0.000 s.
            _actAcqSampleInterval.Key = "ResActualAcqSampleInterval";
            _actAcqSampleInterval.FormatString = "{0:F3} s";
            _actAcqSampleInterval.DefaultValue = -999;
            _actAcqSampleInterval.Value = _actAcqSampleInterval.DefaultValue;
            _actAcqSampleInterval.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _actAcqSampleInterval.NanAllowed = true;

            // The normalization factor uses three decimals, so 1.23456 shows as 1.235.
            _normFactorForDisplay.Key = "ResNormFactorForDisplay";
            _normFactorForDisplay.FormatString = "{0:F3}";
            _normFactorForDisplay.DefaultValue = -999;
            _normFactorForDisplay.Value = _normFactorForDisplay.DefaultValue;
            _normFactorForDisplay.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _normFactorForDisplay.NanAllowed = true;

            _demodBandwidth.Key = "ResDemodBandwidth";
            _demodBandwidth.FormatString = "{0:F2} Hz";
            // Under F2 with Hz, this default prints as 7812500.00 Hz. It is the only default set
            // with a non-integer literal.
            _demodBandwidth.DefaultValue = 7.8125e6;
            _demodBandwidth.Value = _demodBandwidth.DefaultValue;
            _demodBandwidth.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _demodBandwidth.NanAllowed = true;


            _demodCenterFreq.Key = "ResDemodCenterFreq";
            _demodCenterFreq.FormatString = "{0:F2} Hz";
            // The centre frequency defaults to 0 rather than -999 and prints as 0.00 Hz.
            _demodCenterFreq.DefaultValue = 0;
            _demodCenterFreq.Value = _demodCenterFreq.DefaultValue;
            _demodCenterFreq.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _demodCenterFreq.NanAllowed = true;

            // These FSK and carrier values use F2 with no unit suffix, so 1250.5 shows as 1250.50.
            _carrFreqOffset.Key = "ResCarrierFreqOffset";
            _carrFreqOffset.FormatString = "{0:F2}";
            _carrFreqOffset.DefaultValue = -999;
            _carrFreqOffset.Value = _carrFreqOffset.DefaultValue;
            _carrFreqOffset.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _carrFreqOffset.NanAllowed = true;


            _freqDeviation.Key = "ResFreqDeviation";
            _freqDeviation.FormatString = "{0:F2}";
            _freqDeviation.DefaultValue = -999;
            _freqDeviation.Value = _freqDeviation.DefaultValue;
            _freqDeviation.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _freqDeviation.NanAllowed = true;


            _freqDeviationAccuracy.Key = "ResFreqDeviationAccuracy";
            _freqDeviationAccuracy.FormatString = "{0:F2}";
            _freqDeviationAccuracy.DefaultValue = -999;
            _freqDeviationAccuracy.Value = _freqDeviationAccuracy.DefaultValue;
            _freqDeviationAccuracy.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _freqDeviationAccuracy.NanAllowed = true;


            // Zero-crossing error has an RMS and a peak form. Both use the same format, default
            // and NaN setting.
            _fskZeroCrossErrRms.Key = "ResFskZeroCrossErrRms";
            _fskZeroCrossErrRms.FormatString = "{0:F2}";
            _fskZeroCrossErrRms.DefaultValue = -999;
            _fskZeroCrossErrRms.Value = _fskZeroCrossErrRms.DefaultValue;
            _fskZeroCrossErrRms.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _fskZeroCrossErrRms.NanAllowed = true;


            _fskZeroCrossErrPeak.Key = "ResFskZeroCrossErrPeak";
            _fskZeroCrossErrPeak.FormatString = "{0:F2}";
            _fskZeroCrossErrPeak.DefaultValue = -999;
            _fskZeroCrossErrPeak.Value = _fskZeroCrossErrPeak.DefaultValue;
            _fskZeroCrossErrPeak.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _fskZeroCrossErrPeak.NanAllowed = true;

            // Deviation offset also has an RMS and a peak form, configured exactly like the
            // zero-crossing pair above.
            _fskDevOffsetRms.Key = "ResFskDevOffsetRms";
            _fskDevOffsetRms.FormatString = "{0:F2}";
            _fskDevOffsetRms.DefaultValue = -999;
            _fskDevOffsetRms.Value = _fskDevOffsetRms.DefaultValue;
            _fskDevOffsetRms.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _fskDevOffsetRms.NanAllowed = true;

            _fskDevOffsetPeak.Key = "ResFskDevOffsetPeak";
            _fskDevOffsetPeak.FormatString = "{0:F2}";
            _fskDevOffsetPeak.DefaultValue = -999;
            _fskDevOffsetPeak.Value = _fskDevOffsetPeak.DefaultValue;
            _fskDevOffsetPeak.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _fskDevOffsetPeak.NanAllowed = true;

            // Each spectrum RBW prints in hertz with two decimals and starts at -999.
            _iqRawDataSpectrumRbw.Key = "ResIqRawDataSpectrumRbw";
            _iqRawDataSpectrumRbw.FormatString = "{0:F2} Hz";
            _iqRawDataSpectrumRbw.DefaultValue = -999;
            _iqRawDataSpectrumRbw.Value = _iqRawDataSpectrumRbw.DefaultValue;
            _iqRawDataSpectrumRbw.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _iqRawDataSpectrumRbw.NanAllowed = true;

            // ENBW exists only for the raw-data spectrum; the other spectra have an RBW alone.
            _iqRawDataSpectrumEnbw.Key = "ResIqRawDataSpectrumEnbw";
            _iqRawDataSpectrumEnbw.FormatString = "{0:F2} Hz";
            _iqRawDataSpectrumEnbw.DefaultValue = -999;
            _iqRawDataSpectrumEnbw.Value = _iqRawDataSpectrumEnbw.DefaultValue;
            _iqRawDataSpectrumEnbw.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _iqRawDataSpectrumEnbw.NanAllowed = true;

            _iqMeasDataSpectrumRbw.Key = "ResIqMeasDataSpectrumRbw";
            _iqMeasDataSpectrumRbw.FormatString = "{0:F2} Hz";
            _iqMeasDataSpectrumRbw.DefaultValue = -999;
            _iqMeasDataSpectrumRbw.Value = _iqMeasDataSpectrumRbw.DefaultValue;
            _iqMeasDataSpectrumRbw.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _iqMeasDataSpectrumRbw.NanAllowed = true;

            _iqRefDataSpectrumRbw.Key = "ResIqRefDataSpectrumRbw";
            _iqRefDataSpectrumRbw.FormatString = "{0:F2} Hz";
            _iqRefDataSpectrumRbw.DefaultValue = -999;
            _iqRefDataSpectrumRbw.Value = _iqRefDataSpectrumRbw.DefaultValue;
            _iqRefDataSpectrumRbw.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _iqRefDataSpectrumRbw.NanAllowed = true;

            _symbolEvmSpectrumRbw.Key = "ResSymbolEvmSpectrumRbw";
            _symbolEvmSpectrumRbw.FormatString = "{0:F2} Hz";
            _symbolEvmSpectrumRbw.DefaultValue = -999;
            _symbolEvmSpectrumRbw.Value = _symbolEvmSpectrumRbw.DefaultValue;
            _symbolEvmSpectrumRbw.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _symbolEvmSpectrumRbw.NanAllowed = true;

            #region Result
            // This replaces the instance created by the field initializer, so every slot binding
            // below refers to this new array.
            _resultsVectors = new SAListParameterArray<Single>();
            _resultsVectors.Key = "MeasReadFetchResults";
            // The size is set before any slot is read. Every VectorResultType value cast to an
            // index below must fall within these 27 slots.
            _resultsVectors.Size = 27;
            _resultsVectors.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _invalidResults = new SAListParameterArray<Single>();
            // The invalid-results array gets its own key and the same size as the results array.
            _invalidResults.Key = "MeasReadFetchInvalidResults";
            _invalidResults.Size = 27;
            _invalidResults.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            // This is a single list holding one float.NaN, and the same object is passed to each
            // slot assignment below.
            var list = new SAListValue<Single>(new[] { float.NaN });
            // Slots 0 through 11 receive the NaN list; slots 12 to 26 are not assigned in this
            // method.
            _invalidResults[0].Value = list;
            _invalidResults[1].Value = list;
            _invalidResults[2].Value = list;
            _invalidResults[3].Value = list;
            _invalidResults[4].Value = list;
            _invalidResults[5].Value = list;
            _invalidResults[6].Value = list;
            _invalidResults[7].Value = list;
            _invalidResults[8].Value = list;
            _invalidResults[9].Value = list;
            _invalidResults[10].Value = list;
            _invalidResults[11].Value = list;

            // Each of these fields is taken from _resultsVectors by casting a VectorResultType
            // member to an int index, rather than being created with new. The key set on each one
            // further down is set on the object the indexer returned.
            _iqRawDataV = _resultsVectors[(int)VectorResultType.RawData];
            _iqSearchTimeDataV = _resultsVectors[(int)VectorResultType.SearchTimeData];
            _iqMeasDataV = _resultsVectors[(int)VectorResultType.MeasData];
            _evmV = _resultsVectors[(int)VectorResultType.Evm];
            _magErrV = _resultsVectors[(int)VectorResultType.MagError];
            _phaseErrV = _resultsVectors[(int)VectorResultType.PhaseError];
            _amptdVsFreqV = _resultsVectors[(int)VectorResultType.AmptdVsFreq];
            _phaseVsFreqV = _resultsVectors[(int)VectorResultType.PhaseVsFreq];
            _groupDelayVsFreqV = _resultsVectors[(int)VectorResultType.GroupDelayVsFreq];
            _eqImpulseRespV = _resultsVectors[(int)VectorResultType.EqImpulseResp];
            _demodBitsV = _resultsVectors[(int)VectorResultType.DemodBits];
            _iqRawDataSpectrumV = _resultsVectors[(int)VectorResultType.RawDataSpectrum];
            _iqMeasDataSpectrumV = _resultsVectors[(int)VectorResultType.MeasDataSpectrum];
            _iqRefDataSpectrumV = _resultsVectors[(int)VectorResultType.RefDataSpectrum];
            _evmSpectrumV = _resultsVectors[(int)VectorResultType.EvmSpectrum];
            _iqRawDataEnvelopeV = _resultsVectors[(int)VectorResultType.RawDataEnvelope];
            _iqSearchTimeDataEnvelopeV = _resultsVectors[(int)VectorResultType.SearchTimeDataEnvelope];
            _iqTimeDataEnvelopeV = _resultsVectors[(int)VectorResultType.TimeDataEnvelope];
            _iMeasDataV = _resultsVectors[(int)VectorResultType.IMeasData];
            _qMeasDataV = _resultsVectors[(int)VectorResultType.QMeasData];
            _iNormalizedMeasDataV = _resultsVectors[(int)VectorResultType.INormalizedMeasData];
            _qNormalizedMeasDataV = _resultsVectors[(int)VectorResultType.QNormalizedMeasData];
            _iRefDataV = _resultsVectors[(int)VectorResultType.IRefData];
            _qRefDataV = _resultsVectors[(int)VectorResultType.QRefData];
            _iNormalizedRefDataV = _resultsVectors[(int)VectorResultType.INormalizedRefData];
            _qNormalizedRefDataV = _resultsVectors[(int)VectorResultType.QNormalizedRefData];


            // Keys for the slot-bound vectors follow a Res prefix and a V suffix, as the
            // standalone vectors do.
            _iqRawDataV.Key = "ResIqRawDataV";
            _iqRawDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqRawDataEnvelopeV.Key = "ResIqRawDataEnvelopeV";
            _iqRawDataEnvelopeV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqRawDataSpectrumV.Key = "ResIqRawDataSpectrumV";
            _iqRawDataSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqSearchTimeDataV.Key = "ResIqSearchTimeDataV";
            _iqSearchTimeDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqSearchTimeDataEnvelopeV.Key = "ResIqSearchTimeDataEnvelopeV";
            _iqSearchTimeDataEnvelopeV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqTimeDataEnvelopeV.Key = "ResIqTimeDataEnvelopeV";
            _iqTimeDataEnvelopeV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _evmSpectrumV.Key = "ResEvmSpectrumV";
            _evmSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // From here on, any vector created with new is standalone and not part of
            // _resultsVectors.
            _normalizedEvmSpectrumV = new SAListParameter<float>();
            _normalizedEvmSpectrumV.Key = "ResNormalizedEvmSpectrumV";
            _normalizedEvmSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqDecisionDataV = new SAListParameter<float>();
            _iqDecisionDataV.Key = "ResIqDecisionDataV";
            _iqDecisionDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iDecisionDataV = new SAListParameter<float>();
            _iDecisionDataV.Key = "ResIDecisionDataV";
            _iDecisionDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qDecisionDataV = new SAListParameter<float>();
            _qDecisionDataV.Key = "ResQDecisionDataV";
            _qDecisionDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqMeasDataV.Key = "ResIqMeasDataV";
            _iqMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iMeasDataV.Key = "ResIMeasDataV";
            _iMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qMeasDataV.Key = "ResQMeasDataV";
            _qMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqMeasDataSpectrumV.Key = "ResIqMeasDataSpectrumV";
            _iqMeasDataSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _normalizedMeasSpectrumV = new SAListParameter<float>();
            _normalizedMeasSpectrumV.Key = "ResNormalizedIqMeasDataSpectrumV";
            _normalizedMeasSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqRefDataSpectrumV.Key = "ResIqRefDataSpectrumV";
            _iqRefDataSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _normalizedRefSpectrumV = new SAListParameter<float>();
            _normalizedRefSpectrumV.Key = "ResNormalizedIqRefDataSpectrumV";
            _normalizedRefSpectrumV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The key ResIqRefDataV does not mirror the field name _iqRefMeasDataV. This vector is
            // standalone, while _iRefDataV and _qRefDataV are slots.
            _iqRefMeasDataV = new SAListParameter<float>();
            _iqRefMeasDataV.Key = "ResIqRefDataV";
            _iqRefMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iRefDataV.Key = "ResIRefDataV";
            _iRefDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qRefDataV.Key = "ResQRefDataV";
            _qRefDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The modulation map is standalone, and its key adds Data to the field name:
            // ResIqModulationMapDataV.
            _iqModulationMapV = new SAListParameter<float>();
            _iqModulationMapV.Key = "ResIqModulationMapDataV";
            _iqModulationMapV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqNormMeasDataV = new SAListParameter<float>();
            _iqNormMeasDataV.Key = "ResIqNormalizedMeasDataV";
            _iqNormMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iNormalizedMeasDataV.Key = "ResINormalizedMeasDataV";
            _iNormalizedMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qNormalizedMeasDataV.Key = "ResQNormalizedMeasDataV";
            _qNormalizedMeasDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iqNormRefDataV = new SAListParameter<float>();
            _iqNormRefDataV.Key = "ResIqNormalziedRefDataV";
            _iqNormRefDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iNormalizedRefDataV.Key = "ResINormalizedRefDataV";
            _iNormalizedRefDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qNormalizedRefDataV.Key = "ResQNormalizedRefDataV";
            _qNormalizedRefDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // All eight decoded symbol vectors are created here. Their keys begin with
            // ResMeasSymbol or ResRefSymbol, with Norm before DataV for the normalized ones.
            _iMeasSymDataV = new SAListParameter<float>();
            _iMeasSymDataV.Key = "ResMeasSymbolIDataV";
            _iMeasSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qMeasSymDataV = new SAListParameter<float>();
            _qMeasSymDataV.Key = "ResMeasSymbolQDataV";
            _qMeasSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iRefSymDataV = new SAListParameter<float>();
            _iRefSymDataV.Key = "ResRefSymbolIDataV";
            _iRefSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qRefSymDataV = new SAListParameter<float>();
            _qRefSymDataV.Key = "ResRefSymbolQDataV";
            _qRefSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iNormMeasSymDataV = new SAListParameter<float>();
            _iNormMeasSymDataV.Key = "ResMeasSymbolINormDataV";
            _iNormMeasSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qNormMeasSymDataV = new SAListParameter<float>();
            _qNormMeasSymDataV.Key = "ResMeasSymbolQNormDataV";
            _qNormMeasSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _iNormRefSymDataV = new SAListParameter<float>();
            _iNormRefSymDataV.Key = "ResRefSymbolINormDataV";
            _iNormRefSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _qNormRefSymDataV = new SAListParameter<float>();
            _qNormRefSymDataV.Key = "ResRefSymbolQNormDataV";
            _qNormRefSymDataV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The EVM trace is bound to a slot of _resultsVectors; only its key and save/recall
            // type are set here.
            _evmV.Key = "ResEvmV";
            _evmV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The symbol error trace is standalone, next to slot-bound neighbours.
            _symbolErrorV = new SAListParameter<float>();
            _symbolErrorV.Key = "ResSymbolErrorV";
            _symbolErrorV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _magErrV.Key = "ResMagErrV";
            _magErrV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The absolute magnitude error trace is standalone, while the signed one above is a
            // slot of _resultsVectors.
            _magErrAbsV = new SAListParameter<float>();
            _magErrAbsV.Key = "ResMagErrAbsV";
            _magErrAbsV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _phaseErrV.Key = "ResPhaseErrV";
            _phaseErrV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _amptdVsFreqV.Key = "ResAmptdVsFreqV";
            _amptdVsFreqV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _phaseVsFreqV.Key = "ResPhaseVsFreqV";
            _phaseVsFreqV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _groupDelayVsFreqV.Key = "ResGroupDelayVsFreqV";
            _groupDelayVsFreqV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The channel response is standalone and keyed ResChannelResponseV, while the
            // equalizer impulse response is a slot of _resultsVectors.
            _chanImpulseRespV = new SAListParameter<float>();
            _chanImpulseRespV.Key = "ResChannelResponseV";
            _chanImpulseRespV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            _eqImpulseRespV.Key = "ResEqImpulseResponseV";
            _eqImpulseRespV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The demodulated bits vector is a slot of _resultsVectors, like the other
            // VectorResultType-bound fields.
            _demodBitsV.Key = "ResDemodBitsV";
            _demodBitsV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // The result selection is configured among the vectors but is a scalar enum parameter.
            // Both its default and its start value are NoData.
            _resultTrace.Key = "ResultSelection";
            _resultTrace.DefaultValue = DDemodResults.NoData;
            _resultTrace.Value = _resultTrace.DefaultValue;
            _resultTrace.SaveRecallType = SaveRecallTypes.RecallableForAllModes;

            // Offset EVM
            _offsetEvmV = new SAListParameter<float>();
            // The three offset vectors are standalone list parameters, so none of them is
            // reachable through _resultsVectors or _invalidResults.
            _offsetEvmV.Key = "ResOffsetEvmV";
            _offsetEvmV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _offsetMagErrV = new SAListParameter<float>();
            _offsetMagErrV.Key = "ResOffsetMagErrV";
            _offsetMagErrV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            _offsetPhaseErrV = new SAListParameter<float>();
            _offsetPhaseErrV.Key = "ResOffsetPhaseErrV";
            _offsetPhaseErrV.SaveRecallType = SaveRecallTypes.RecallableForAllModes;
            #endregion
            #endregion
        }
        #endregion Constructor
    }
}
