/*
 * Builds the digital demodulation measurement's parameter set when InitDataObjects runs. A
 * StateFactoryManager built over DataDictionary and ScpiExtender receives factories one after
 * another, and the method then reads typed parameters back out of DataDictionary into fields that
 * the rest of the class uses. The order matters in places: the attenuator factory comes before the
 * front-end gain factory, and the marker handler is initialized only after its state factory has
 * been added. Along the way it fills the per-window trace type table, registers an SCPI immediate
 * action for the equalizer reset, and publishes shared objects such as the sync pattern
 * serializer. It ends by creating the raw IQ data serializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.MacUtilities;
using System.Windows.Forms;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// The measurement class for the digital demodulation measurement.
    /// </summary>
    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        /// <summary>
        /// InitDataObjects
        /// </summary>
        protected virtual void InitDataObjects()
        {
            // Every factory below goes through this one manager, and each Add call passes true as
            // its second argument. The manager is a local, so once this method returns, the class
            // reaches its state only through DataDictionary and the fields assigned here.
            StateFactoryManager stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);

            // initialize the active IF path database
            DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(DataDictionary, IFPathSelection.Main, false);

            // Initialize AttenParam before PLGainBoxStateFactory because the later will refer atten mode
            stateFactoryManager.Add(new AttenParamFactory(DataDictionary), true);

            // FrontEnd Gain params must be initialized after attenuator
            stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);

            // Disable ATauto mode
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto")).DefaultValue = false;
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto")).Value = false;

            // Initialize Electrical attenuation.
            _electricalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");

            // Initialize Auto Calc Elec Atten value.
            _autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");

            // Initialize Electrical attenuation state.
            _enableElectricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");

            // Initialize Electrical attenuation bypass.
            _elecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");

            // Initialize Mechanical attenuation.
            _mechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");

            // Initialize Auto Calc Mech Atten value.
            _autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            // Initialize enforce auto Attenuation
            _enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // Initialize ElecAttenuationAvailable flag.
            _elecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");

            // Initialize to Pre-Adjust Atten parameter
            _preAdjustAtten = DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            // The lookup above uses an as-cast instead of SafeGet, so an entry of another type, or
            // a null result, leaves the field null and is handled here rather than failing the
            // cast.
            if (_preAdjustAtten == null)
            {
                // The fallback parameter is only assigned to the field and is not added to
                // DataDictionary, so other readers of the "Pre-Adjust Atten" key do not see it. It
                // exists so that the default and value assignments below always have an object to
                // work on.
                _preAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true,
                    null);
            }

            ((IDataObject)_preAdjustAtten).DefaultValue = PreAdjustAttenMethod.Off;

            ((IDataObject)_preAdjustAtten).Value = PreAdjustAttenMethod.Off;

            // Initialize Auto Ranging Parameters
            _peakToMeanRatio = DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            // Both auto-ranging inputs are read with as-casts, so a missing or differently typed
            // entry yields null instead of an exception, and the check below can detect it.
            _optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            // If either input is null, auto ranging is switched off. This branch only ever sets
            // the flag to false and never to true, so when both parameters are present the field
            // keeps whatever value it already had.
            if ((_peakToMeanRatio == null) || (_optAttenMinClip == null))
            {
                // Code that uses _peakToMeanRatio or _optAttenMinClip should test this flag first,
                // because either field may be null when it is false.
                _isAutoRangingEnabled = false;
            }

            // Unlike most factories here, this one receives _platformDatabase rather than
            // DataDictionary, so that database must already be assigned before InitDataObjects
            // runs.
            stateFactoryManager.Add(new MeasLocalStateFactory(_platformDatabase), true);

            // Initialize Preamp
            _internalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            // The preamp on/off switch and its band are separate parameters, fetched one after the
            // other.
            _internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

            // Create Meas Setup parameters
            stateFactoryManager.Add(new
                MeasSetupStateFactory(DataDictionary, ScpiName, this.MeasParamsConfig, // uses the MeasParamsConfig interface
                                                     ConfigModulationFormat(), 
                                                     CurrentMeasMode,
                                                     MaxNumberOfSymbols),
                true);

            // From here to the burst search group, each line caches one measurement setup
            // parameter in a field. This keeps later code from repeating the string lookup and the
            // typed retrieval. The lookups come after MeasSetupStateFactory has been added.
            _ifGain = DataDictionary.SafeGet<IBooleanParameter>("IFGain");

            _ifGainAuto = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // The modulation format is fetched as a generic IEnumParameter, so callers must
            // convert its value themselves.
            _modulationFormat = DataDictionary.SafeGet<IEnumParameter>("ModulationFormat");

            _symbolRate = DataDictionary.SafeGet<IFrequencyParameter>("SymbolRate");

            _measInterval = DataDictionary.SafeGet<IIntParameter>("MeasInterval");

            _pointsPerSymbol = DataDictionary.SafeGet<IIntParameter>("PointsPerSymbol");

            _gainImbQuadSkewCoupling = DataDictionary.SafeGet<IBooleanParameter>("GainImbQuadSkewCouple");

            _measFilterType = DataDictionary.SafeGet<IEnumParameter>("MeasFilterType");

            _refFilterType = DataDictionary.SafeGet<IEnumParameter>("RefFilterType");

            // Filter alpha and filter BT are held as two independent double parameters, and both
            // are fetched whatever the filter type.
            _filterAlpha = DataDictionary.SafeGet<IDoubleParameter>("FilterAlpha");

            _filterBt = DataDictionary.SafeGet<IDoubleParameter>("FilterBT");

            _clockAdjustInSymbol = DataDictionary.SafeGet<IDoubleParameter>("ClockAdjustInSymbol");

            _iqRotationInDegree = DataDictionary.SafeGet<IDoubleParameter>("IqRotation");

            _iqNormalize = DataDictionary.SafeGet<IBooleanParameter>("IqNormalizeState");
            
            _lowSnrEnhancement = DataDictionary.SafeGet<IBooleanParameter>("LowSNRFlag");
            
            // The two ring-ratio parameters are fetched together and are read back by the same
            // field naming, one for the second ring and one for the third.
            _r2r1RatioApsk = DataDictionary.SafeGet<IDoubleParameter>("R2R1Ratio");
            
            _r3r1RatioApsk = DataDictionary.SafeGet<IDoubleParameter>("R3R1Ratio");
            
            // The CPM index follows the same pattern as the FSK deviation and IF gain groups: a
            // value parameter paired with a boolean Auto parameter, fetched as two separate
            // objects.
            _cpmIndexAuto = DataDictionary.SafeGet<IBooleanParameter>("CpmIndexAuto");
            
            _cpmIndex = DataDictionary.SafeGet<IEnumParameter>("CpmIndex");
            
            _fskDeviationRef = DataDictionary.SafeGet<IFrequencyParameter>("FskDeviationRef");

            _fskDeviationRefAuto = DataDictionary.SafeGet<IBooleanParameter>("FskDeviationRefAuto");
          
            _askEncodeType = DataDictionary.SafeGet<IEnumParameter>("AskEncodeType");
            
            _askModDepthRef = DataDictionary.SafeGet<IDoubleParameter>("AskModulationDepthRef");

            _compensateIqOffset = DataDictionary.SafeGet<IBooleanParameter>("IsCompensateIqOffset");

            _compensateDroop = DataDictionary.SafeGet<IBooleanParameter>("IsCompensateDroop");
            
            _useClientCodeWords = DataDictionary.SafeGet<IBooleanParameter>("UseClientCodeWords");

            _isLeastSignificantBitFirst = DataDictionary.SafeGet<IBooleanParameter>("IsLeastSignificantBitFirst");

            _antiAlisingFilterState = DataDictionary.SafeGet<IBooleanParameter>("AntiAliasingFilterState");

            _ifFilterState = DataDictionary.SafeGet<IBooleanParameter>("IfFilterState");
            
            _ifFilterBw = DataDictionary.SafeGet<IFrequencyParameter>("IfFilterBandwidth");

            // Burst Search parameters
            _burstSearchLength = DataDictionary.SafeGet<ITimeParameter>("BurstSearchLength");

            // The burst search group combines one time parameter, the search length, with a state
            // flag, a threshold, and minimum and maximum burst lengths counted in symbols as
            // integers.
            _burstSearchState = DataDictionary.SafeGet<IBooleanParameter>("BurstSearchState");

            _burstSearchThreshold = DataDictionary.SafeGet<IDoubleParameter>("BurstSearchThreshold");

            _minBurstLengthInSymbol = DataDictionary.SafeGet<IIntParameter>("MinBurstLengthInSymbol");

            _maxBurstLengthInSymbol = DataDictionary.SafeGet<IIntParameter>("MaxBurstLengthInSymbol");

            // SyncSearch parameters
            _syncSearchState = DataDictionary.SafeGet<IBooleanParameter>("SyncSearchState");

            // The sync search offset is an integer parameter, while the pattern itself is a string
            // parameter fetched on the next line.
            _syncSearchOffset = DataDictionary.SafeGet<IIntParameter>("SyncSearchOffset");

            _syncPattern = DataDictionary.SafeGet<IStringParameter>("SyncPattern");

            // Equalizer parameters.
            _eqFilterState = DataDictionary.SafeGet<IBooleanParameter>("EqualizerState");

            // The equalizer length is an integer parameter; its state, hold state and reset flag
            // are booleans, and its convergence is a double.
            _eqFilterLength = DataDictionary.SafeGet<IIntParameter>("EqualizerLength");

            _eqFilterHoldState = DataDictionary.SafeGet<IBooleanParameter>("EqualizerHoldState");

            _eqFilterConvergence = DataDictionary.SafeGet<IDoubleParameter>("EqualizerConvergence");

            _eqFilterReset = DataDictionary.SafeGet<IBooleanParameter>("EqualizerReset");

            // Besides the boolean reset parameter, an immediate action is built so that an SCPI
            // reset command calls DoResetEqualizerCoeffs directly.
            _eqFilterResetImmeAction = new ImmediateAction();
            // IsArray is set to false, so the action is registered as a single command and not as
            // an array form.
            _eqFilterResetImmeAction.IsArray = false;
            _eqFilterResetImmeAction.CallbackDelegate = new MethodInvoker(DoResetEqualizerCoeffs);
            // The command path is built from ScpiName. For example, a ScpiName of "DDEMod" gives
            // "[:SENSe]:DDEMod:EQUalization:RESet". The bracketed node is optional in SCPI syntax,
            // so a client may send the command with or without ":SENSe".
            ScpiExtender.SetImmediateActionCommand(_eqFilterResetImmeAction, "[:SENSe]:" + ScpiName + ":EQUalization:RESet");

            // The FFT window and the spectrum inversion types are enum parameters and are fetched
            // one after the other.
            _fftWindowType = DataDictionary.SafeGet<IEnumParameter>("FftWindowType");
            _spectrumInversionType = DataDictionary.SafeGet<IEnumParameter>("SpectrumInversionType");
           
            _normalizeConstlnType = DataDictionary.SafeGet<IEnumParameter>("ConstlnNormalizeType");
            // The arbitrary sample rate switch and the EVM normalization reference are fetched
            // alongside the constellation normalization type.
            _enableArbitrarySampleRate = DataDictionary.SafeGet<IBooleanParameter>("EnableArbitrarySampleRate");
            _evmNormalizationRef = DataDictionary.SafeGet<IEnumParameter>("EvmNormalizationReference");

            // Limit lines
            _isLimitTestOn = DataDictionary.SafeGet<IBooleanParameter>("IsLimitTestOn");
            // These limit values are fetched unconditionally, while CreateLimitLineParams further
            // down runs only when IsLimitLineAvailable is true.
            _rmsEvmAvgLimit = DataDictionary.SafeGet<IDoubleParameter>("RmsEvmAvgLimit");
            _txPowerAvgLimit = DataDictionary.SafeGet<IDoubleParameter>("TxPowerAvgLimit");
            _rmsOffsetEvmAvgLimit = DataDictionary.SafeGet<IDoubleParameter>("RmsOffsetEvmAvgLimit");
            // Frequency error and clock error limits each come with a unit enum and two separate
            // limit values, one in Hz and one in ppm. The unit parameter indicates which of the
            // pair applies.
            _freqErrLimitUnit = DataDictionary.SafeGet<IEnumParameter>("FreqErrorTestUnit");
            _freqErrAvgLimitInHz = DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInHz");
            _freqErrAvgLimitInPpm = DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrorAvgLimitInPpm");
            _clkErrLimitUnit = DataDictionary.SafeGet<IEnumParameter>("ClockErrorTestUnit");
            _clkErrAvgLimitInHz = DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInHz");
            _clkErrAvgLimitInPpm = DataDictionary.SafeGet<IDoubleParameter>("RmsClockErrorAvgLimitInPpm");
            _deviationAccuracyLimit = DataDictionary.SafeGet<IDoubleParameter>("DeviationAccuracyLimit");

            // The options table has two entries, "Center Frequency UI" and "Frequency Offset",
            // both set to true, and it is handed to the frequency factory together with
            // ParentApplication.
            Hashtable options = new Hashtable();
            options.Add("Center Frequency UI", true);
            options.Add("Frequency Offset", true);
            // ParentApplication is cast to ApplicationBase here. If it is any other type, the cast
            // throws InvalidCastException and the rest of the initialization does not run.
            stateFactoryManager.Add(new FrequencyStateFactory(DataDictionary, ScpiName, (ApplicationBase)ParentApplication, options, false, true),
                true);

            // Center frequency params
            _centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            // The center frequency step has a value parameter and a separate boolean state
            // parameter, both fetched after the frequency factory has been added.
            _centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            _centerFreqStepAuto = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            // The information bandwidth is fetched here, next to the center frequency parameters.
            _infoBw = DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth");

            // This factory receives no DataDictionary, only the SCPI name, the measurement
            // configuration and the current mode.
            stateFactoryManager.Add(new ViewDisplayStateFactory(ScpiName, this.MeasParamsConfig, CurrentMeasMode), true);

            // Initialize the trace property types which are used in any window for either time data raw/processed, spectrum-fdomain or RF.
            _winTypes = new Dictionary<int, WindowTraceType>(6);

            // The keys are window numbers 1 to 6, and each entry pairs a trace data type with a
            // display format. Window 1 shows measured IQ time data in IQ format, and window 2
            // shows raw main time data in log magnitude.
            _winTypes.Add(1, new WindowTraceType() { TraceDataType = TraceDataType.IqMeasTime, TraceFormatType = TraceFormatType.IQ });
            // Window 2's raw main time data uses log magnitude.
            _winTypes.Add(2, new WindowTraceType() { TraceDataType = TraceDataType.RawMainTime, TraceFormatType = TraceFormatType.LogMag });
            // Window 3 shows the spectrum in log magnitude.
            _winTypes.Add(3, new WindowTraceType() { TraceDataType = TraceDataType.Spectrum, TraceFormatType = TraceFormatType.LogMag });
            // Window 4 shows demodulation results in log magnitude.
            _winTypes.Add(4, new WindowTraceType() { TraceDataType = TraceDataType.DemodResults, TraceFormatType = TraceFormatType.LogMag });
            // Windows 5 and 6 carry TraceDataType.NoData, so they start with no trace data
            // assigned, although they still have a format.
            _winTypes.Add(5, new WindowTraceType() { TraceDataType = TraceDataType.NoData, TraceFormatType = TraceFormatType.LogMag });
            // This sixth entry fills the capacity of 6 given to the dictionary above.
            _winTypes.Add(6, new WindowTraceType() { TraceDataType = TraceDataType.NoData, TraceFormatType = TraceFormatType.LogMag });

            // The same Dictionary instance is stored in DataDictionary, so later changes made
            // through _winTypes are visible to anything reading "WindowTraceTypes".
            // DataDictionary.Add is used here rather than indexer assignment.
            DataDictionary.Add("WindowTraceTypes", _winTypes);

            // Scale params
            stateFactoryManager.Add(new ScaleStateFactory(DataDictionary, _platformDatabase, ScpiName, MaxNumberOfSymbols), true);
            // The literal 6 passed here equals the number of window entries built above.
            stateFactoryManager.Add(new WpfScaleStateFactory(DataDictionary, 6, ScpiName,
                  ScpiExtender), true);

            // Trigger Params
            CreateTriggerParams(stateFactoryManager);
            // The trigger parameters are read only after CreateTriggerParams has run with the same
            // manager.
            _triggerSource = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            // The trigger delay value and its on/off state are separate parameters.
            _triggerDelay = DataDictionary.SafeGet<ITimeParameter>("Trigger Delay");
            _triggerDelayState = DataDictionary.SafeGet<IBooleanParameter>("Trigger Delay State");

            // For Markers, Table, Peak Search
            _markerDataHandler = new DDemodMarkerDataHandler(12, DataDictionary);

            // The marker factory is given the same count of 12 as the DDemodMarkerDataHandler
            // above, along with that handler instance. It also receives the IqMeasPolar marker
            // trace, and both marker value types are ExtendedDoubleParameterArray.
            stateFactoryManager.Add(new DDemodMarkerStateFactory(ScpiExtender, ScpiName, 12,
                typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray),
                MarkerTrace.IqMeasPolar, 6, _markerDataHandler, DataDictionary), true);

            // Initialize is called only after the marker state factory has been added with this
            // handler; keep that order if these lines are moved.
            _markerDataHandler.Initialize();

            // Initialize IDDemodMarkerHandler
            InterfaceDictionary.Add(typeof(IDDemodMarkerHandler), this);

            // Create Peak search
            _peakSearchHandler = new PeakSearchHandlerDDemod(_markerDataHandler, DataDictionary, ResultTracesCollection);
            // The action factory gets the peak search handler and a delegate bound to this
            // _markerDataHandler instance. Replacing _markerDataHandler later would leave the "all
            // markers off" action calling the old instance.
            stateFactoryManager.Add(new DDemodMarkerActionFactory(ScpiName, _peakSearchHandler, new Action(_markerDataHandler.MarkerAllOff)), true);

            // FrontEnd Gain
            _feGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");

            // The front-end gain mode is an enum parameter that sits beside the front-end gain
            // amplitude fetched above.
            _feGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            // MPA Preamp
            _mpaPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            // Results
            _peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // Diagnostics 
            stateFactoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);
            // The diagnostic event handlers are created after DiagAcqParamFactory and kept in a
            // field, so their lifetime follows the measurement.
            _diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

            // Phase noise optimization
            stateFactoryManager.Add(new PhaseNoiseOptionStateFactory(DataDictionary, ScpiName, false), true);

            // Both phase noise parameters have their DefaultValue set as well as their Value, so a
            // reset to defaults keeps 2 and Auto off instead of returning to the factory's own
            // defaults.
            _phaseNoiseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            ((IParameter<int>)_phaseNoiseOpt).DefaultValue = 2;
            ((IParameter<int>)_phaseNoiseOpt).Value = 2;
            // Phase Noise Opt Auto is forced off here, the same way Use Mech Atten Auto is forced
            // off near the top of the method.
            _phaseNoiseOptAuto = DataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
            ((IParameter<bool>)_phaseNoiseOptAuto).DefaultValue = false;
            ((IParameter<bool>)_phaseNoiseOptAuto).Value = false;

            // Preselector
            stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);

            // The preselector adjust parameter is a frequency and is fetched after the preselector
            // factory has been added.
            _preselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            // Unlike most handlers here, the preselector event object is given EventsManager as
            // well as DataDictionary.
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // Microwave path
            stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);

            // The decode factory takes CurrentMeasMode, and its state flag and decoded bits list
            // are fetched straight after it.
            stateFactoryManager.Add(new DecodeStateFactory(DataDictionary, ScpiName, CurrentMeasMode), true);
            _decodeState = DataDictionary.SafeGet<IBooleanParameter>("DecodeState");
            // The result vectors in this method are SAListParameter<float> lists fetched with
            // SafeGet by their exact type.
            _resDecodeBitsV = DataDictionary.SafeGet<SAListParameter<float>>("ResDecodeBitsV");
          
            // Results
            stateFactoryManager.Add(new ResultsStateFactory(DataDictionary, ScpiName), true);
            // These boolean and integer results report on the last demodulation: whether a burst
            // or a sync word was found, whether the input data was insufficient, and where the
            // sync word starts and ends.
            _isBurstFound = DataDictionary.SafeGet<IBooleanParameter>("IsBurstFound");
            _isInsufficientInputData = DataDictionary.SafeGet<IBooleanParameter>("IsInsufficientInputData");
            _isSyncWordFound = DataDictionary.SafeGet<IBooleanParameter>("IsSyncWordFound");
            _syncWordFoundStartIndex = DataDictionary.SafeGet<IIntParameter>("ResSyncWordFoundStartIndex");
            _syncWordFoundEndIndex = DataDictionary.SafeGet<IIntParameter>("ResSyncWordFoundEndIndex");

            // The transmit power result is held in watts, and a separate normalization factor is
            // stored for display.
            _resTxPowerInWatt = DataDictionary.SafeGet<IDoubleParameter>("ResTxPowerInWatt");
            _resNormFactorForDisplay = DataDictionary.SafeGet<IDoubleParameter>("ResNormFactorForDisplay");
            
            _resIqModulationMapV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqModulationMapDataV");

            _resIqDecisionDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV");
            _resDecisionIDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIDecisionDataV");
            _resDecisionQDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResQDecisionDataV");

            _resIqMeasDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataV");
            _resMeasPointIDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIMeasDataV");
            _resMeasPointQDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResQMeasDataV");

            _resIqRefDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataV");
            _resRefPointIDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIRefDataV");
            _resRefPointQDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResQRefDataV");

            _resIqNormalizedMeasDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalizedMeasDataV");
            _resMeasPointINormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedMeasDataV");
            _resMeasPointQNormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedMeasDataV");

            _resIqNormalizedRefDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalziedRefDataV");
            _resRefPointINormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedRefDataV");
            _resRefPointQNormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedRefDataV");
            
            _resMeasSymbolIDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResMeasSymbolIDataV");
            _resMeasSymbolQDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResMeasSymbolQDataV");
            _resRefSymbolIDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResRefSymbolIDataV");
            _resRefSymbolQDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResRefSymbolQDataV");

            _resMeasSymbolINormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResMeasSymbolINormDataV");
            _resMeasSymbolQNormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResMeasSymbolQNormDataV");
            _resRefSymbolINormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResRefSymbolINormDataV");
            _resRefSymbolQNormDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResRefSymbolQNormDataV");

            // The per-symbol error lists (magnitude, absolute magnitude, phase, EVM and symbol
            // error) are followed by the amplitude, phase and group delay versus frequency lists
            // and the equalizer impulse response.
            _resSymbolMagErrorV = DataDictionary.SafeGet<SAListParameter<float>>("ResMagErrV");
            _resSymbolMagErrorAbsV = DataDictionary.SafeGet<SAListParameter<float>>("ResMagErrAbsV");
            _resSymbolPhaseErrorV = DataDictionary.SafeGet<SAListParameter<float>>("ResPhaseErrV");
            _resSymbolEvmV = DataDictionary.SafeGet<SAListParameter<float>>("ResEvmV");
            _resSymbolErrorV = DataDictionary.SafeGet<SAListParameter<float>>("ResSymbolErrorV");
            _resSymbolCfrAmptdV = DataDictionary.SafeGet<SAListParameter<float>>("ResAmptdVsFreqV");
            _resSymbolCfrPhaseV = DataDictionary.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV");
            _resSymbolCfrGroupDelayV = DataDictionary.SafeGet<SAListParameter<float>>("ResGroupDelayVsFreqV");
            _resEqResponseV = DataDictionary.SafeGet<SAListParameter<float>>("ResEqImpulseResponseV");

            // The raw IQ list and its envelope are fetched together.
            _resIqRawDataV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataV");
            // Each envelope list from here on is paired with a time offset parameter and a time
            // length parameter.
            _resIqRawDataEnvelopeV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV");
            _resRfEnvelopeTraceOffset = DataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset");
            _resRfEnvelopeTraceLength = DataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength");
            // The search-time envelope has its own offset and length parameters, separate from the
            // RF envelope pair above.
            _resIqSearchTimeEnvelopeV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV");
            _resSearchTimeTraceOffset = DataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset");
            _resSearchTimeTraceLength = DataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceLength");
            // The time envelope follows the same three-parameter pattern as the RF and search-time
            // envelopes.
            _resIqTimeEnvelopeV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqTimeDataEnvelopeV");
            _resTimeTraceOffset = DataDictionary.SafeGet<ITimeParameter>("ResTimeTraceOffset");
            _resTimeTraceLength = DataDictionary.SafeGet<ITimeParameter>("ResTimeTraceLength");
            // Each spectrum list below is paired with a resolution bandwidth parameter, and the
            // raw spectrum also has an ENBW parameter.
            _resIqRawSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataSpectrumV");
            _resIqRawSpectrumRbw = DataDictionary.SafeGet<IFrequencyParameter>("ResIqRawDataSpectrumRbw");
            _resIqRawSpectrumEnbw = DataDictionary.SafeGet<IFrequencyParameter>("ResIqRawDataSpectrumEnbw");
            // Measured and reference spectra each have a plain list and a normalized list, and
            // they share one RBW parameter per pair.
            _resIqMeasSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataSpectrumV");
            _resNormalizedIqMeasSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV");
            _resIqMeasSpectrumRbw = DataDictionary.SafeGet<IFrequencyParameter>("ResIqMeasDataSpectrumRbw");
            _resIqRefSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataSpectrumV");
            _resNormalizedIqRefSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV");
            _resIqRefSpectrumRbw = DataDictionary.SafeGet<IFrequencyParameter>("ResIqRefDataSpectrumRbw");
            // The EVM spectrum follows the same plain and normalized pairing, with its RBW under
            // the key "ResSymbolEvmSpectrumRbw".
            _resEvmSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResEvmSpectrumV");
            _resNormalizedEvmSpectrumV = DataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedEvmSpectrumV");
            _resEvmSpectrumRbw = DataDictionary.SafeGet<IFrequencyParameter>("ResSymbolEvmSpectrumRbw");
            // The demodulated bits list is the last result fetched before the result vectors are
            // gathered into one collection.
            _resDemodBitsV = DataDictionary.SafeGet<SAListParameter<float>>("ResDemodBitsV");

            // create an array of all of the results vectors
            CollectResultVectors();

            // One directory path, derived from the parent application's SCPI name, is shared by
            // the user-defined filter factory, the sync pattern serializer, the user-defined
            // constellation factory and the raw IQ serializer.
            string filesDirPath = SaveRecallHelper.GetDataDefaultDirectory(ParentApplication.ApplicationInfo.ScpiName);
            
            // user-defined-filter samples
            UserDefinedFilterStateFactory factoryFilter = new UserDefinedFilterStateFactory(this, DataDictionary, ScpiName, filesDirPath);
            // The filter factory receives this measurement instance itself as well as
            // DataDictionary and the file directory.
            stateFactoryManager.Add(factoryFilter, true);

            // wire up events for the user defined filter factory
            if (_measParamsConfig.IsUserDefinedFilterAvailable) // uses MeasParamsConfig
            {
                // The filter coefficient events are created only when IsUserDefinedFilterAvailable
                // is true; otherwise the field stays unassigned by this method.
                _udFilterCoefParamEvents = new UserDefinedFilterCoefParamEvents(DataDictionary);
            }
 
            // sync patterns
            SyncPatternSerializer syncPatternSerializer = new SyncPatternSerializer(filesDirPath);
            // The sync pattern serializer is created unconditionally and published under a fixed
            // key, even though its event object below is gated by a flag.
            DataDictionary.Add("SyncPatternSerializer", syncPatternSerializer);
            // This is the same IsUserDefinedFilterAvailable flag that gates the filter events, so
            // sync pattern events are wired only when that flag is true.
            if (_measParamsConfig.IsUserDefinedFilterAvailable) // uses MeasParamsConfig
            {
                // The sync pattern events are built from DataDictionary alone.
                _udSyncPatternParamEvents = new UserDefinedSyncPatternParamEvents(DataDictionary);
            }

            // user-defined constellations
            UserDefinedConstlnStateFactory factoryConstlnState = new UserDefinedConstlnStateFactory(this, DataDictionary, ScpiName, filesDirPath);
            // The constellation state definitions are read from DataDictionary only after this
            // factory has been added. The as-cast leaves _stateDefs null if the entry is absent or
            // of another type.
            stateFactoryManager.Add(factoryConstlnState, true);

            // need to get the stateDefs from the datadictionary setup by the factory as the user constellations 
            // can add to them
            _stateDefs = DataDictionary["ConstlnStateDefs"] as Dictionary<ModulationFormat, int[]>;

            // wire up events for the user defined constellation factory
            if (_measParamsConfig.IsUserDefinedFilterAvailable) // uses MeasParamsConfig
            {
                // The constellation state events are also gated by IsUserDefinedFilterAvailable
                // and are created only after _stateDefs has been read.
                _udConstlnStateParamEvents = new UserDefinedConstlnStateParamEvents(DataDictionary);
            }
            
            // we use a different min/max for certain modulation format (filters with IF < 1)
            // so we need a new factory to allocate these params
            stateFactoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName),
                true);

            // Limit line parameters are created only when the configuration reports limit lines as
            // available, while the limit value fields above are fetched in every case.
            if (_measParamsConfig.IsLimitLineAvailable) // uses MeasParamsConfig
            {
                // CreateLimitLineParams receives the same manager, so its factories are added in
                // order after the BB IQ range factory.
                CreateLimitLineParams(stateFactoryManager);
            }

            // Set up the serializer for Raw IQ data 
            _rds = new RawIqDataSerializer(DataDictionary, ScpiName, filesDirPath);
        }
    }
}
