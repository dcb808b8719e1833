/*
 * Holds the parameters, result vectors and helper objects of a digital demodulation measurement,
 * and adds the range setup that runs before a capture: automatic attenuation, measurement-driven
 * power ranging and front-end gain selection. AutoAtten and AutoPowerRanging first ask
 * AttenParamFactory whether their step is needed. Only then do DoAutoAttenation or DoPowerRanging
 * load an operation object under DataObject.SyncRoot, run it outside the lock and copy its results
 * back. AutoFeGain subtracts the external gain chosen by GetExtGainValue from the power range;
 * that gain comes from references that GetReferenceOfExtGains must have fetched beforehand. All
 * three paths write _peakPowerHolder, so whichever ran last sets its value;
 * UpdateMeasReadFetchData maps a result index to scalar, pass/fail or vector lists.
 */
namespace BriroDor.Measurements.DDemod
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Keysight.Ccl.Api.UI;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared;
    using BriroDor.MAC;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.PlatformDatabase;
    using Keysight.SA.Data;
    using BriroDor.Types;

    /// <summary>
    /// Implementation of the Digital Demodulator Measurement.
    /// </summary>
    public partial class DDemodMeasurement:MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        /// <summary>
        /// Declared volatile so a write made on an event-handler thread is seen by the reading
        /// thread without taking a lock.
        /// </summary>
        private volatile bool _statusForUpdate = false; // this value is set to true at event handler when something that needs update status happens. 
        private volatile bool _isAborted = false;
        
        private DDemodMeasResultSerializer _mrs;
        private RawIqDataSerializer _rds;

        protected IMessageService _messageService;
        protected Hashtable _statusBits;
        protected Hashtable _combinedStatusBits;

        //flag to indicate when the settings alert is displayed
        private bool _settingsAlert = false;

        /// <summary>
        /// Square root of two written to five decimal places.
        /// </summary>
        private const double Sqrt2 = 1.41421;

        public const int MaxNumberOfSyncPatternBits = 320;
        public const int MaxNumberOfAcqPoints = 4000000;
        public const int MaxNumberOfConstlnStates = 4096;
        /// <summary>
        /// Equals 2 to the power 20.
        /// </summary>
        public const int MaxNumberOfFftSize = 1048576;

        public const int MaxNumberOfChanFreqResponsePoints = 2048;

        public const int MaxNumberOfEqResponsePoints = 1980;

        public const int NumberOfWindows = 6;

        public const double AcqTimeMeasIntervalRatio = 1.0;

        public const double AcqTimeSearchTimeRatio = 1.0;
        public const double BurstSearchMeasIntervalRatio = 1.2;

        /// <summary>
        /// These limits are readonly rather than const, so they can only be assigned in an
        /// initializer or a constructor of this class.
        /// </summary>
        public readonly int MaxNumberOfSymbols;
        public readonly int MaxNumberOfPoints;
        public readonly int MaxNumberOfDemodBits;
        public readonly int MaxNumberOfDecodeBits;

        private Dictionary<ModulationFormat, int[]> _stateDefs;

        // Param Event Handlers
        protected UserDefinedConstlnStateParamEvents _udConstlnStateParamEvents;
        protected UserDefinedSyncPatternParamEvents _udSyncPatternParamEvents;
        protected UserDefinedFilterCoefParamEvents _udFilterCoefParamEvents;

        protected TriggerParamEvents _triggerParamEvents;
        protected VmaLimitParamEvents _limitParamEvents;
        protected VmaLimitsHandler _limitsHandler;

        // MAC measurement
        protected DigitalDemod _macMeas;

         // Svc parameters
        protected IFrequencyParameter _centerFreq;
        protected IFrequencyParameter _centerFreqStep;
        protected IBooleanParameter _centerFreqStepAuto;
        protected IFrequencyParameter _infoBw;
        protected IBooleanParameter _ifGain;
        protected IBooleanParameter _ifGainAuto;
        protected IIntParameter _phaseNoiseOpt;
        protected IBooleanParameter _phaseNoiseOptAuto;

        // Add new parameters
        protected IEnumParameter _modulationFormat;
        protected IFrequencyParameter _symbolRate;
        protected IIntParameter _measInterval;
        protected IIntParameter _pointsPerSymbol;
        protected IBooleanParameter _gainImbQuadSkewCoupling;

        protected IEnumParameter _measFilterType;

        protected IEnumParameter _refFilterType;
        protected IDoubleParameter _filterAlpha;
        protected IDoubleParameter _filterBt;

        protected IDoubleParameter _clockAdjustInSymbol;
        protected IDoubleParameter _iqRotationInDegree;

        protected IBooleanParameter _iqNormalize;
        protected IDoubleParameter _r2r1RatioApsk;
        protected IDoubleParameter _r3r1RatioApsk;
        protected IBooleanParameter _lowSnrEnhancement;

        protected IBooleanParameter _cpmIndexAuto;
        protected IEnumParameter _cpmIndex;
        protected IFrequencyParameter _fskDeviationRef;
        protected IBooleanParameter _fskDeviationRefAuto;

        protected IBooleanParameter _isLeastSignificantBitFirst; //I000, Q000, I001, Q001, ...
        protected IBooleanParameter _useClientCodeWords;

        protected IBooleanParameter _ifFilterState;
        protected IFrequencyParameter _ifFilterBw;
        protected IBooleanParameter _antiAlisingFilterState;

        protected IEnumParameter _askEncodeType;
        protected IDoubleParameter _askModDepthRef;

        protected IBooleanParameter _compensateIqOffset;

        protected IBooleanParameter _compensateDroop;

        protected ITimeParameter _burstSearchLength;
        protected IBooleanParameter _burstSearchState;
        protected IDoubleParameter _burstSearchThreshold;

        protected IIntParameter _minBurstLengthInSymbol;
        protected IIntParameter _maxBurstLengthInSymbol;

        protected IBooleanParameter _syncSearchState;
        protected IIntParameter _syncSearchOffset;

        protected IBooleanParameter _eqFilterState;
        protected IIntParameter _eqFilterLength;                  //Integer number
        protected IDoubleParameter _eqFilterConvergence;
        protected IBooleanParameter _eqFilterHoldState;

        protected IBooleanParameter _eqFilterReset;
        protected ImmediateAction _eqFilterResetImmeAction;

        protected IEnumParameter _fftWindowType;

        protected IEnumParameter _spectrumInversionType;

        protected IBooleanParameter _enableArbitrarySampleRate;

        protected IEnumParameter _normalizeConstlnType;
        protected IEnumParameter _evmNormalizationRef;

        //For limit test
        protected IBooleanParameter _isLimitTestOn;

        protected IDoubleParameter  _txPowerAvgLimit;
        protected IDoubleParameter  _rmsEvmAvgLimit;
        protected IDoubleParameter  _rmsOffsetEvmAvgLimit;

        protected IEnumParameter _freqErrLimitUnit;
        protected IDoubleParameter  _freqErrAvgLimitInHz;
        protected IDoubleParameter  _freqErrAvgLimitInPpm;

        protected IEnumParameter _clkErrLimitUnit;
        protected IDoubleParameter  _clkErrAvgLimitInHz;
        protected IDoubleParameter  _clkErrAvgLimitInPpm;

        protected IDoubleParameter  _deviationAccuracyLimit;

        // Diag parameters
        private DiagAcqParamEventHandlers _diagAcqParamsEvents;

        // ADRW Support
        private SetupAssistant _setupAssistant;

        // Needed to hold peakpower of Autoranging and Auto-attenuator.
        private IDoubleParameter _peakPowerHolder;

        //Preselector 
        private IFrequencyParameter _preselAdjust;
        private PreselectorParamEvents _preselectorEvents;

        // Auto Atten
        private IEnumParameter _triggerSource;
        private IBooleanParameter _triggerDelayState;
        private ITimeParameter _triggerDelay;
        private IRelativeAmplitudeParameter _mechanicalAtten;
        private IDoubleParameter _autoCalcMechAtten;
        private IBooleanParameter _enableElectricalAtten;
        private IRelativeAmplitudeParameter _electricalAtten;
        private IDoubleParameter _autoCalcElecAtten;
        private IBooleanParameter _elecAttBypass;
        
        private IBooleanParameter _internalPreampOnOff;
        private IEnumParameter    _internalPreampBand;

        //Atten adjust sub-menu 
        private IEnumParameter _preAdjustAtten;
        private IEnumParameter _optAttenMinClip;
        private IBooleanParameter _enforceAutoAtten;
        private IRelativeAmplitudeParameter _peakToMeanRatio;

        // For Elec_Att_Availability
        private IBooleanParameter _elecAttenAvailable;

        // These are for making My Sync Engine Calls
        private IMacSyncEngine _commonIqAcq;

        // These are for Auto Atten
        private AutoAttenuator _autoAtten;
        /// <summary>
        /// Result of the most recent AutoAttenuator.Operate call; kept as a field so AutoAtten can
        /// read its PeakPower after DoAutoAttenation returns.
        /// </summary>
        private AutoAttenuator.AttenAndMaxPowerValueResult _attenAndMaxPower;

        // Auto FE Gain (auto ranging)
        private IRelativeAmplitudeParameter _feGain;
        private IEnumParameter _feGainMode;

        /// <summary>
        /// Passed to both AttenParamFactory checks, so it affects whether auto attenuation and auto
        /// power ranging run.
        /// </summary>
        private bool _isAutoRangingEnabled;

        private AutoPowerRanging _autoPowerRangingMop;
        /// <summary>
        /// Last result of AutoFeGain.CalcFeGain, which AutoFeGain copies into the FE gain, MPA
        /// preamp and peak power parameters.
        /// </summary>
        private AutoFeGain.AutoRangeResults _autoRangeResults;
        private AutoFeGain _autoFeGainMop;

        /// <summary>
        /// Power range minus the selected external gain, computed in AutoFeGain; _rfPowerRange
        /// holds the range it was computed from.
        /// </summary>
        private double _estiPeakPower;
        private double _rfPowerRange;

        // Ext Gains
        private IBooleanParameter _mpaPreamp;
        private IRelativeAmplitudeParameter _extGainPreamp;
        private IRelativeAmplitudeParameter _extGainMS;
        private IRelativeAmplitudeParameter _extGainBTS;
        private IEnumParameter _extGainValueSelection;

        // Used to show if there is a data or not.
        private IEnumParameter _dataSource;
        private IBooleanParameter _isCaptureBufferValid;

        // Used for Peak Search.
        private PeakSearchHandlerDDemod _peakSearchHandler;
        private DDemodMarkerDataHandler _markerDataHandler;

        // Measurement Result Parameters
        private IBooleanParameter _isBurstFound;
        private IBooleanParameter _isInsufficientInputData;
        private IBooleanParameter _isSyncWordFound;

        private IStringParameter _syncPattern;

        private IIntParameter _syncWordFoundStartIndex;
        private IIntParameter _syncWordFoundEndIndex;

        private IDoubleParameter _resTxPowerInWatt;
        private IDoubleParameter _resNormFactorForDisplay;

        /// <summary>
        /// Created inline, so it is non-null before any constructor code runs.
        /// </summary>
        protected Hashtable _resultsVectorsCollection = new Hashtable();
        protected SAListParameter<float> _resIqModulationMapV;
        
        private SAListParameter<float> _resIqDecisionDataV;
        private SAListParameter<float> _resIqMeasDataV;
        private SAListParameter<float> _resIqRefDataV;
        private SAListParameter<float> _resIqNormalizedMeasDataV;
        private SAListParameter<float> _resIqNormalizedRefDataV;

        private SAListParameter<float> _resSymbolMagErrorV;
        private SAListParameter<float> _resSymbolMagErrorAbsV;
        private SAListParameter<float> _resSymbolPhaseErrorV;
        private SAListParameter<float> _resSymbolEvmV;

        private SAListParameter<float> _resSymbolErrorV;

        private SAListParameter<float> _resSymbolCfrAmptdV;
        private SAListParameter<float> _resSymbolCfrPhaseV;
        private SAListParameter<float> _resSymbolCfrGroupDelayV;

        private SAListParameter<float> _resEqResponseV;

        private SAListParameter<float> _resDecisionIDataV;
        private SAListParameter<float> _resDecisionQDataV;

        private SAListParameter<float> _resMeasPointIDataV;
        private SAListParameter<float> _resMeasPointQDataV;
        private SAListParameter<float> _resRefPointIDataV;
        private SAListParameter<float> _resRefPointQDataV;
        private SAListParameter<float> _resMeasPointINormDataV;
        private SAListParameter<float> _resMeasPointQNormDataV;
        private SAListParameter<float> _resRefPointINormDataV;
        private SAListParameter<float> _resRefPointQNormDataV;

        private SAListParameter<float> _resMeasSymbolIDataV;
        private SAListParameter<float> _resMeasSymbolQDataV;
        private SAListParameter<float> _resRefSymbolIDataV;
        private SAListParameter<float> _resRefSymbolQDataV;
        private SAListParameter<float> _resMeasSymbolINormDataV;
        private SAListParameter<float> _resMeasSymbolQNormDataV;
        private SAListParameter<float> _resRefSymbolINormDataV;
        private SAListParameter<float> _resRefSymbolQNormDataV;

        private SAListParameter<float> _resIqRawDataV;
        private SAListParameter<float> _resIqRawDataEnvelopeV;
        private SAListParameter<float> _resIqSearchTimeEnvelopeV;
        private SAListParameter<float> _resIqTimeEnvelopeV;

        private ITimeParameter _resRfEnvelopeTraceOffset;
        private ITimeParameter _resRfEnvelopeTraceLength;
        private ITimeParameter _resSearchTimeTraceOffset;
        private ITimeParameter _resSearchTimeTraceLength;
        private ITimeParameter _resTimeTraceOffset;
        private ITimeParameter _resTimeTraceLength;

        private SAListParameter<float> _resIqRawSpectrumV;
        private IFrequencyParameter _resIqRawSpectrumRbw;
        private IFrequencyParameter _resIqRawSpectrumEnbw;

        private SAListParameter<float> _resIqMeasSpectrumV;
        private SAListParameter<float> _resNormalizedIqMeasSpectrumV;
        private IFrequencyParameter _resIqMeasSpectrumRbw;

        private SAListParameter<float> _resIqRefSpectrumV;
        private SAListParameter<float> _resNormalizedIqRefSpectrumV;
        private IFrequencyParameter _resIqRefSpectrumRbw;

        private SAListParameter<float> _resEvmSpectrumV;
        private SAListParameter<float> _resNormalizedEvmSpectrumV;
        private IFrequencyParameter _resEvmSpectrumRbw;

        private SAListParameter<float> _resDemodBitsV;

        private IBooleanParameter _decodeState;
        private SAListParameter<float> _resDecodeBitsV;

        private double _rmsRefAmptd;

        /// <summary>
        /// Use this dictionary to figure out the window type.
        /// </summary>
        protected Dictionary<int, WindowTraceType> _winTypes = new Dictionary<int, WindowTraceType>();

        private IMeasParamsConfig _measParamsConfig;

        /// <summary>
        /// Gets the peak search handler of this measurement.
        /// </summary>
        public PeakSearchHandlerDDemod PeakSearchHandler
        {
            get { return _peakSearchHandler; }
        }

        /// <summary>
        /// Gets the marker data handler of this measurement.
        /// </summary>
        public DDemodMarkerDataHandler MarkerDataHandler
        {
            get { return _markerDataHandler; }
        }

        /// <summary>
        /// Gets the measurement parameter configuration.
        /// </summary>
        public IMeasParamsConfig MeasParamsConfig
        {
            get { return _measParamsConfig; }
        }

        /// <summary>
        /// Sets up automatic attenuation in this measurement.
        /// </summary>
        private void AutoAtten()
        {
            // The factory combines the platform database, the availability and enable state of the
            // electrical attenuator, the enforce flag, the pre-adjust method, the internal preamp
            // state and the auto-ranging flag into one yes/no answer; the cast shows the enum
            // parameter holds a PreAdjustAttenMethod value.
            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(
                _platformDatabase,
                _elecAttenAvailable.Value,
                _enableElectricalAtten.Value,
                _enforceAutoAtten.Value,
                (PreAdjustAttenMethod)_preAdjustAtten.Value,
                _internalPreampOnOff.Value,
                _isAutoRangingEnabled);

            if (autoAttenRequired)
            {
                // Only four of the inputs above pick the combination, so the preamp state and the
                // auto-ranging flag affect whether the step runs but not which attenuators it
                // adjusts.
                MeasurementOperation.AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(
                    _elecAttenAvailable.Value, 
                    _enableElectricalAtten.Value,
                    _enforceAutoAtten.Value, 
                    (PreAdjustAttenMethod)_preAdjustAtten.Value);

                DoAutoAttenation(attCombType);
                // This must stay after DoAutoAttenation, because its write-back test reads the
                // enforce flag; clearing it afterwards means the next call is no longer forced by
                // this flag. The peak power stored just below comes from the result that
                // DoAutoAttenation saved in _attenAndMaxPower.
                _enforceAutoAtten.Value = false;

                //Peak Power needed for Auto Mech Atten control
                _peakPowerHolder.Value = _attenAndMaxPower.PeakPower;
            }
        }

        /// <summary>
        /// Performs the actual auto attenuation.
        /// </summary>
        /// <param name="attCombType">The attenuation combination to be used in this measurement.</param>
        private void DoAutoAttenation(MeasurementOperation.AttenCombinationType attCombType)
        {
            // Bandwidth is read from the data dictionary by key, not from _infoBw, and the same
            // value feeds both IfBw and InfoBw below.
            IFrequencyParameter infoBandwidth = this.DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth");

            // All inputs are set inside one lock on DataObject.SyncRoot, so code holding the same
            // lock never sees a partly configured attenuator.
            lock (DataObject.SyncRoot)
            {
                _autoAtten.CentFreq             = _centerFreq.Value;
                _autoAtten.IfBw                 = infoBandwidth.Value;
                _autoAtten.MAttenInitValue      = _mechanicalAtten.Value;
                _autoAtten.IfGainHigh           = _ifGain.Value;
                _autoAtten.InfoBw               = infoBandwidth.Value;
                _autoAtten.PeakToMeanRatio      = _peakToMeanRatio.Value;
                // Passing false to GetExtGainValue selects which external gain InputOutputUtility
                // returns; this path does not use the local GetExtGainValue method.
                _autoAtten.AmplitudeAdjustment  = InputOutputUtility.GetExtGainValue(_dataDictionary, false);
                _autoAtten.AcqDataType          = AcquisitionDataType.IQPairs;
                _autoAtten.PowerSearchMode      = PowerSearchModeType.modePEAK;
                _autoAtten.IqAcqTime            = 0.005;
                _autoAtten.AttenCombination     = attCombType;
                _autoAtten.IsDitherOn           = false;
                _autoAtten.ExtAttenValue        = 0.0;
                _autoAtten.IsPartialCalc        = false;
                _autoAtten.PeakToMeanMode       = PeakToMeanType.Measured;
                _autoAtten.RangeType            = AttenRangeType.TOI;
                _autoAtten.MixerInputLevel      = -10;
            }
            // Operate runs outside the lock, so the lock is not held while the attenuator does its
            // work.
            _attenAndMaxPower = _autoAtten.Operate();

                  lock (DataObject.SyncRoot)
            {
                // Results are written back when the pre-adjust value does not Equals
                // MECHANICAL_AND_ELECTRICAL, or when enforcement is set. So with that method only
                // an enforced run updates the two auto-calculated attenuation values.
                if (!_preAdjustAtten.Value.Equals(PreAdjustAttenMethod.MECHANICAL_AND_ELECTRICAL) || _enforceAutoAtten.Value)
                {
                    _autoCalcElecAtten.Value = _attenAndMaxPower.EAttenValue;
                    _autoCalcMechAtten.Value = _attenAndMaxPower.MAttenValue;
                }
            }
        }

        /// <summary>
        /// Executes the measurement-driven auto power ranging.
        /// </summary>
        private void AutoPowerRanging()
        {
            // Unlike AutoAtten, this path reads its inputs from the data dictionary by key at each
            // call instead of using the cached fields.
            Hashtable platformDatabase = this.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter preAdjustAtten = this.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = this.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // Takes the enforce flag, the pre-adjust method and the auto-ranging flag, but not the
            // attenuator availability inputs that AutoAtten uses.
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(
                platformDatabase,
                enforceAutoAtten.Value,
                (PreAdjustAttenMethod)preAdjustAtten.Value,
                _isAutoRangingEnabled);

            if (autoPowerRangingRequired)
            {
                // The peak power becomes the shared peak value, then the enforce entry is cleared,
                // so later calls are no longer forced by it.
                _peakPowerHolder.Value = this.DoPowerRanging();

                enforceAutoAtten.Value = false;
            }
        }

        /// <summary>
        /// Does auto power ranging.
        /// </summary>
        /// <returns>The calculated peak power from the auto power ranging operation.</returns>
        private double DoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                // The setup, acquisition time and starting peak all go inside one lock. The
                // starting peak comes from the current RangeInDbm value, so ranging begins from
                // the user's range.
                _autoPowerRangingMop.GeneralSetup(this.CurrentMeasMode, _centerFreq.Value, _ifGain.Value, _infoBw.Value);
                _autoPowerRangingMop.AcquisitionTime = 0.001;
                _autoPowerRangingMop.PeakPower = this.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            // Operate is called outside the lock, as in DoAutoAttenation.
            AutoPowerRanging.AutoRangeResults autoRangeResults = _autoPowerRangingMop.Operate();

            // The same peak is also published as AutoCalcRFInputPowerRange, besides being returned
            // to AutoPowerRanging.
            IDoubleParameter autoCalcRFInputPowerRange = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcRFInputPowerRange.Value = autoRangeResults.PeakPower;

            return autoRangeResults.PeakPower;
        }

        /// <summary>
        /// This method is used to set the MPA gain value during autoranging.
        /// </summary>
        private void AutoFeGain()
        {
            // Reads the same RangeInDbm entry as DoPowerRanging, here through IAmplitudeParameter
            // instead of SafeGetValue<double>.
            _rfPowerRange = this.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;

            // get the diplexer loss value and amplitude value
            double extGainValue = this.GetExtGainValue();

            // Example: a 5 dBm range with 20 dB of external gain gives an estimated peak of 5 - 20
            // = -15 dBm; with no external gain selected the estimate equals the range.
            _estiPeakPower = _rfPowerRange - extGainValue;

            // When the FE gain operation is missing, the method reports through a debug assert and
            // returns. The FE gain, MPA preamp and peak power parameters keep their old values,
            // but _rfPowerRange and _estiPeakPower have already been updated.
            if (_autoFeGainMop == null)
            {
	       BriroDor.Utils.AssertUtil.DebugAssert(
                  "Unable to create m_AutoFeGainMop in the Digital Demod Meas.", _autoFeGainMop != null, "", "", null);

                return;
            }

            // Center frequency and the gain calculation share one lock, so CalcFeGain uses the
            // frequency just set.
            lock (DataObject.SyncRoot)
            {
                _autoFeGainMop.CentFreq = _centerFreq.Value;

                _autoRangeResults = _autoFeGainMop.CalcFeGain(_estiPeakPower);
            }

            // Copies the calculated FE gain, the MPA preamp state and the resulting peak power
            // into their parameters.
            _feGain.Value = _autoRangeResults.FeGain;

            _mpaPreamp.Value = _autoRangeResults.MpaPreAmpState;

            _peakPowerHolder.Value = _autoRangeResults.PeakPower;
        }

        /// <summary>
        /// Gets Ext Gain references.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            // The as casts leave a field null when an entry is not of the expected type, and
            // GetExtGainValue then treats that gain as 0 dB.
            _extGainPreamp = _dataDictionary["ExtGainPreampDb"]        as IRelativeAmplitudeParameter;
            _extGainMS = _dataDictionary["ExtGainMsDb"]                  as IRelativeAmplitudeParameter;
            _extGainBTS = _dataDictionary["ExtGainBtsDb"]                as IRelativeAmplitudeParameter;
            _extGainValueSelection = _dataDictionary["ExternalGainValueSelection"]  as IEnumParameter;
        }

        /// <summary>
        /// Gets the status of the ext gain.
        /// </summary>
        /// <returns>The ext gain value.</returns>
        private double GetExtGainValue()
        {
            // Preamp picks the preamp gain and Bts picks the BTS gain; any other selection value
            // falls through to the MS gain. A null selection or a null chosen reference gives 0.0,
            // as it does before GetReferenceOfExtGains has run.
            if (_extGainValueSelection != null)
            {
                if ((ExtGain)_extGainValueSelection.Value == ExtGain.Preamp) 
                {
                    if (_extGainPreamp == null)
                    {
                        return 0.0;
                    }

                    return _extGainPreamp.Value;
                }
                else if ((ExtGain)_extGainValueSelection.Value == ExtGain.Bts)
                {
                    if (_extGainBTS == null)
                    {
                        return 0.0;
                    }

                    return _extGainBTS.Value;
                }

                if (_extGainMS == null)
                {
                    return 0.0;
                }

                return _extGainMS.Value;
            }

            return 0.0;
        }

        /// <summary>
        /// The measurment UpdateMeasReadFetchData method.
        /// Use only scalar data.
        /// </summary>
        /// <param name="index">0 if for read.</param>
        /// <returns>A result value of either scalar, pass/fail, or vector type.</returns>
        protected virtual ListValue UpdateMeasReadFetchData(int index)
        {
            // Index 1 gives scalar results and 2 gives pass/fail results; any other index up to
            // the maximum vector index goes to the vector lookup. That includes 0 and negative
            // values, whenever they do not exceed that maximum.
            const int ScalarResults = 1;
            const int PassFailResults = 2;
            ListValue count;

            if (index == ScalarResults)
            {
                count = DDemodResultUtils.GetScalarResultsList(this.DataDictionary);

                return count;
            }
            else if (index == PassFailResults)
            {
                count = DDemodResultUtils.GetPassFailResultsList(this.DataDictionary);

                return count;
            }
            else if (index <= DDemodResultUtils.GetMaxVectorResultIndex(this.DataDictionary))
            {
                // The index is passed on unchanged, so the vector lookup receives the same number
                // the caller used.
                count = DDemodResultUtils.GetVectorResultsList(index, this.DataDictionary);

                return count;
            }
            else
            {
                // An index above the maximum vector index returns a one-element list holding NaN
                // instead of throwing.
                return new SAListValue<float>(new float[] { float.NaN });
            }
        }
    }
}
