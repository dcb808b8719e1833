/*
 * Runs the power-statistics CCDF measurement. It builds its parameters in the data dictionary,
 * passes them to a MAC Ccdf engine, and copies the engine's CCDF and Gaussian traces and
 * percentile powers back for display and SCPI fetch. The constructor calls InitializeComponent,
 * InitializeDataObjects, Initialize and InitializeArray in that order. ConstructRelationWithMac
 * must then create _macMeas and _commonIQAcq before any cycle uses them. Each cycle runs OnSetup,
 * OnReady, OnAcquisition and OnProcessResults, and the MAC Completed event signals the state
 * machine. Result fields are written under _lockValue, and most parameter changes lead to
 * AbortAndRestart, either directly or through the dependency resolver.
 */
using MiscEnums = BriroDor.MAC.MiscEnums;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.Ccdf
{
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.GPSA;
    using IFTypeParameterStateFactory = BriroDor.Measurements.StateFactories.IFTypeParameterStateFactory;
    using BriroDor.GpsaTypes;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.MAC;
    using BriroDor.Measurements;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.Misc;
    using BriroDor.PlatformDatabase;
    using BriroDor.Serialize;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using BriroDor.Application.CDMA1XEVDO;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Common;
    using global::Common.DR;
    using Keysight.SA.Hooks;

    /// <summary>
    /// Derived measurements adjust this class through protected virtual hooks:
    /// InitializeDataObjects, CreateTriggerParams, InitializeRadioStandard, SetMeasureOffset,
    /// AdjustDependencyInfosForDerivedMeas, ProcessSlotView, InitializeResultsForDerivedMeas and
    /// GetInfoBwDefault. Several of these are reached from the constructor. An override therefore
    /// runs before the derived class's own constructor body and cannot rely on fields that body
    /// sets.
    /// </summary>
    public class CcdfMeasurement : MeasurementBase
    {
        /// <summary>
        /// Number of result traces, as the code uses them: index 0 is the measured CCDF, 1 is the
        /// Gaussian curve from the MAC, and 2 is the reference copied by StoreRefTrace. It sizes
        /// _traceArraySegment and bounds the indexes GetCalcDataParameters accepts (0 to 2).
        /// </summary>
        public const int TRACE_NUM = 3;
        /// <summary>
        /// Marker count given to CcdfMarkerDataHandler and CommonMarkerStateFactory. It is also the
        /// loop bound when InitializeDataObjects formats each marker's X value.
        /// </summary>
        public const int MARKER_NUM = 12;

        /// <summary>
        /// Element count allocated for _acqMagSqr and for _acqDBm in PrepareResources.
        /// </summary>
        public const int ACQ_POINTS_MEM_LIMIT = 8388608;

        /// <summary>
        /// Fixed at construction. It selects the trigger factories, the radio-standard parameters,
        /// the dependency rules, the info BW defaults and the CDMA1XEVDO branches in setup and
        /// result processing.
        /// </summary>
        public readonly MeasMode _measMode;

        /// <summary>
        /// Float working buffers that PrepareResources allocates and InitializeArray empties. The
        /// float overload of ConvertWattToDBm writes into buffers of this type.
        /// </summary>
        protected ArraySegmentEx<float> _acqMagSqr = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> _acqDBm = new ArraySegmentEx<float>();

        protected SAListParameter<float> _rfEnvelopeTrace;

        protected IIntParameter _acquisitionPoints;
        protected MeasMode _ampcorEnabledMeasMode;
        protected BriroDor.Measurements.MeasurementOperation.AutoAttenuator _autoAttenMop;
        protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging _autoPowerRangingMop;
        protected IDoubleParameter _avgPowDbmPercent;
        protected IAmplitudeParameter _avgPowDbmValue;
        protected IFrequencyParameter _centerFreqStep;
        protected IBooleanParameter _centerFreqStepState;
        protected InputFreqSetParameter _centerFrequencyUI;

        protected IFrequencyParameter _centerFrequency;

        protected IMacSyncEngine _commonIQAcq;
        protected IIntParameter _currentCounts;
        protected ParamGroupDiagAcq _diagDataAcqParamGroup;
        protected IBooleanParameter _dirtyFlag;
        protected IDoubleParameter _dummyDoubleParam;
        protected IBooleanParameter _elecAttBypass;
        protected IRelativeAmplitudeParameter _elecAtten;
        protected IBooleanParameter _elecAttenAvailable;
        protected IBooleanParameter _elecAttenState;
        protected IBooleanParameter _enforceAutoAtten;
        protected IRelativeAmplitudeParameter _extGainBTS;
        protected IRelativeAmplitudeParameter _extGainMS;
        protected IRelativeAmplitudeParameter _extGainPreamp;
        protected IEnumParameter _extGainValueSelection;
        protected IDoubleParameter _fakeCenterFreq;
        protected IIntParameterArray _fakeMarkerTraceArray;
        protected IDoubleParameter _fakeSpan;
        protected IFrequencyParameter _frequencyOffset;
        protected IBooleanParameter _gaussTraceVisible;

        protected IBooleanParameter _ifGainAutoMan;

        protected IBooleanParameter _ifGainState;

        protected IFrequencyParameter _infoBw;
        protected IEnumParameter _ifPathSelectionScheme;
        protected IEnumParameter _inputCoupling;
        protected IBooleanParameter _internalPreampOnOff;
        /// <summary>
        /// ConstructRelationWithMac sets this to true only when it creates an AutoPowerRanging or
        /// AutoAttenuator operation. AutoAtten and AutoPowerRanging pass it to the
        /// AttenParamFactory checks that decide whether a ranging pass runs.
        /// </summary>
        protected bool _isAutoRangingEnabled;
        protected IBooleanParameterArray _isMarkerFctnOnArray;
        protected BriroDor.MAC.Ccdf _macMeas;
        protected IRelativeAmplitudeParameterArray _markerAbsXArray;
        protected ImmediateAction _markerAllOff;
        protected IBooleanParameter _markerCoupling;
        private MarkerDataHandlerTimeDomain _markerDataHandler;
        protected IIntParameterArray _markerRefArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IEnumParameterArray _markerTrace;
        protected IEnumParameterArray _markerType;
        protected IRelativeAmplitudeParameterArray _markerXArray;
        protected IDoubleParameterArray _markerXIndexArray;
        protected IDoubleParameterArray _markerYArray;
        protected IDoubleParameter _measCycles;
        protected ITimeParameter _measInterval;
        protected IRelativeAmplitudeParameter _mechAtten;
        protected IMessageService _messageService;
        protected IDoubleParameter _oneHundredthPerValue;
        protected IDoubleParameter _onePerValue;
        protected IDoubleParameter _oneTenthPerValue;
        protected IDoubleParameter _oneThousandthPerValue;

        protected IEnumParameter _adjustAttenMinClip;

        protected IDoubleParameter _peakAbsValue;
        protected IDoubleParameter _peakRelValue;
        protected IRelativeAmplitudeParameter _peakToMeanRatio;

        protected IEnumParameter _preAdjustAtten;
        protected IFrequencyParameter _preselAdjust;

        private IEnumParameter _presetProfileWimaxOfdmaIeee802_16e2005;
        private IEnumParameter _presetProfileWimaxOfdmaWibro;
        protected IEnumParameter<RadioDevice> _radioDevice;
        protected IEnumParameter _radioStd;
        protected IRelativeAmplitudeParameter _refLevelOffset;
        protected IRelativeAmplitudeParameter _refLevelOffsetUI;
        protected IBooleanParameter _refTraceVisible;
        /// <summary>
        /// Set to true under _lockValue at the end of every result pass, valid or invalid. It is
        /// volatile so a thread that polls ResultsUpdated without the lock still sees the write.
        /// </summary>
        protected volatile bool _resultsUpdated;
        protected IBooleanParameter _rfInputAutoRange;
        protected IEnumParameter _rfSignalInput;
        protected IIntParameter _selectedMarker;
        protected SetupAssistant _setupAssistant;
        protected ITimeParameter _slotViewDspMargin;
        protected ITimeParameter _slotViewSampleTime;
        protected ImmediateAction _storeRefTrace;
        protected ImmediateAction _storeRefTraceBak;
        protected IIntParameter _targetCounts;
        protected IDoubleParameter _tenPerValue;
        protected IDoubleParameter _tenThousandthPerValue;
        protected SAListParameterArray<double> _traceArray;
        protected IEnumParameter<TriggerSource> _triggerSource;
        protected IRelativeAmplitudeParameter _xScalePerDiv;
        /// <summary>
        /// Created inline, not fetched from the dictionary, so InitializeDataObjects can give it a
        /// key, a default and SCPI bindings. OnSetup reads it to choose between the low-band and
        /// high-band preamp modes.
        /// </summary>
        protected IEnumParameter<PreampBand> _internalPreampBand = new EnumParameter<PreampBand>(true);
        /// <summary>
        /// Guards the trace buffers and scalar results written in OnProcessResults and
        /// OnMeasInvalidProcessResults. It is exposed as SyncRoot and given to the result
        /// serializer, so saving reads the same set of values the lock protects.
        /// </summary>
        protected object _lockValue = new object();
        /// <summary>
        /// One growable double buffer per trace. The trace parameters are built from these through
        /// ListValueUtil. StoreRefTrace copies buffer 0 into buffer 2.
        /// </summary>
        protected ArraySegmentEx<double>[] _traceArraySegment = new ArraySegmentEx<double>[TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        /// <summary>
        /// Copy of the MAC raw samples, refreshed on every valid result pass.
        /// UpdateMeasReadFetchData widens it to doubles for the Iq fetch index. An invalid pass
        /// fills it with -999.
        /// </summary>
        protected ArraySegmentEx<float> _rawData = new ArraySegmentEx<float>();
        private PreselectorParamEvents _preselectorEvents;
        protected TriggerParamEvents _triggerParamEvents;
        protected GateParamEvents _gateParamEvents;
        protected ITimeParameter _measOffset;
        private IEnumParameter _radioBandwidth;
        private IEnumParameter _segmentNum;

        /// <summary>
        /// The order of calls matters. InitializeComponent creates the parameter objects that
        /// InitializeDataObjects configures. Initialize then subscribes to fields that
        /// InitializeDataObjects filled, such as _markerDataHandler, _preselAdjust and
        /// _measInterval. InitializeArray finally sets every buffer to length zero. No MAC object
        /// exists after construction.
        /// </summary>
        public CcdfMeasurement(IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig, MeasMode measMode)
            : base("PST", parent, measConfig)
        {
            _measMode = measMode;
            InitializeComponent();

            _messageService = InstrumentServiceProvider.GetService<IMessageService>();

            ScpiName = "PSTatistic";
            DisplayName = "Power Stat|CCDF";
            HelpContext = 7500;

            // The factory manager lives only for the InitializeDataObjects call, so every state
            // factory the measurement needs must be added inside that method.
            using (var factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                InitializeDataObjects(factoryManager);
            }

            // Registers UpdateMeasReadFetchData as the callback that supplies fetch data for each
            // index, passing TRACE_NUM + 1, that is 4, as the count argument.
            _measReadFetch = new MeasReadFetch(ScpiName, TRACE_NUM + 1, true, UpdateMeasReadFetchData);

            _diagDataAcqParamGroup = new ParamGroupDiagAcq("PSTatistic");
            _diagDataAcqParamGroup.ConnectScpi(ScpiExtender);
            // A change to the diagnostic acquisition settings redirects the MAC data source and
            // restarts the measurement through DiagDataAcqParamGroup_UpdateDiagAcqData.
            _diagDataAcqParamGroup.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

            // Dictionary keys the result serializer records with saved results. Each string must
            // match a registered key exactly, including spaces and case.
            string[] paramsToQuery = 
                { 
                    "Center Frequency", "Center Frequency Step", "Center Frequency Step State", 
                    NameStrings.XScalePerDiv, "Mechanical Atten", "Electrical Atten State", "Electrical Atten",
                    "MechanicalAttenStepEnum", 
                    "Preselector Adjust", "Internal Preamp", "Internal Preamp Band", NameStrings.RefTraceVisible,
                    NameStrings.GaussTraceVisible, NameStrings.InformationBw, NameStrings.TargetCounts, NameStrings.CurrentCounts,
                    NameStrings.MeasCycles, "IFGain", "IFGainAuto", "TriggerSource", "Line Trigger Slope", "Line Trigger Delay",
                    "Line Trigger Delay State", "External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay",
                    "External Array Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type",
                    "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State", "Periodic Timer Period",
                    "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source",
                    "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State", "Automatic Trigger Time", "Automatic Trigger Time State",
                    "Trigger Holdoff", "Trigger Holdoff State", NameStrings.MeasInterval, "Input Port"
                };

            // SyncRoot is handed over so that the serializer and OnProcessResults share one lock
            // object.
            DataSerializers.Add(DataContainerType.SettingsInFileHasScpiImplementation, new CcdfMeasResultSerializer(SyncRoot, paramsToQuery, DataDictionary, parent.ApplicationInfo.ScpiName, "PST"));

            Initialize();
            InitializeArray();

            // SAMS is the mode for which ConstructRelationWithMac adds both amplitude-correction
            // assign operations whatever MeasConfig says.
            _ampcorEnabledMeasMode = MeasMode.SAMS;

            // A third action bound to StoreRefTrace, registered under the dictionary key
            // StoreRefTrace. It has no SCPI binding, unlike the two actions wired in
            // InitializeDataObjects.
            var storeRefTraceImmediateAction = new ImmediateAction();
            storeRefTraceImmediateAction.CallbackDelegate = new Action(StoreRefTrace);
            DataDictionary.Add("StoreRefTrace", storeRefTraceImmediateAction);

            // _markerDataHandler is created in InitializeDataObjects, so this registration has to
            // follow that call. Code that looks up ICommonMarkerDataHandler gets the CCDF marker
            // handler.
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), _markerDataHandler);

            TriggerUtils.SetDisabledMessagesForIFPathSelection(DataDictionary, SetTriggerSourceNotAvailableMessage);
        }
        /// <summary>
        /// OnMacCompleted is unsubscribed before the MAC measurement is disposed, so that a late
        /// completion cannot signal the state machine. Both MAC references are set to null even
        /// when disposing is false, and only then does the base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_macMeas != null)
                {
                    _macMeas.Completed -= OnMacCompleted;
                    _macMeas.Dispose();
                }

                if (_commonIQAcq != null)
                {
                    _commonIQAcq.Dispose();
                }
            }

            _macMeas = null;
            _commonIQAcq = null;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Wraps the volatile flag. This class only ever sets it to true, after each result pass;
        /// resetting it is left to whoever reads it.
        /// </summary>
        public bool ResultsUpdated
        {
            get
            {
                return _resultsUpdated;
            }

            set
            {
                _resultsUpdated = value;
            }
        }

        public object SyncRoot
        {
            get { return _lockValue; }
        }

        public MeasMode MeasurementMode
        {
            get { return _measMode; }
        }

        public MarkerDataHandlerBase MarkerDataHandler
        {
            get { return _markerDataHandler; }
        }

        /// <summary>
        /// Creates the locally owned parameters and gives them neutral starting properties.
        /// InitializeDataObjects later overwrites the keys, defaults, save types and SCPI bindings
        /// of several of them. The inherited averaging and set-point parameters get null SCPI
        /// command and query. Their counters are saved as result data and their settings as
        /// measurement data.
        /// </summary>
        private void InitializeComponent()
        {
            _ifGainAutoMan = new BooleanParameter();
            _infoBw = new FrequencyParameter();
            _centerFreqStep = new FrequencyParameter();
            _centerFreqStepState = new BooleanParameter();
            _internalPreampOnOff = new BooleanParameter();
            _ifGainState = new BooleanParameter();
            _storeRefTrace = new ImmediateAction();
            _storeRefTraceBak = new ImmediateAction();
            _averageMode.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_averageMode, null);
            ScpiExtender.SetScpiQuery(_averageMode, null);
            _averageState.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_averageState, null);
            ScpiExtender.SetScpiQuery(_averageState, null);
            _averageNumber.MaxValue = 2000000000;
            _averageNumber.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_averageNumber, null);
            ScpiExtender.SetScpiQuery(_averageNumber, null);
            _averageCounter.SaveRecallType = SaveRecallType.ResultData;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);
            _numSetPoints.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _setPointCounter.SaveRecallType = SaveRecallType.ResultData;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _ifGainAutoMan.CustomerVisible = true;
            _ifGainAutoMan.DisabledErrorMessage = "";
            _ifGainAutoMan.DisplayName = "";
            _ifGainAutoMan.FormatProvider = null;
            _ifGainAutoMan.FormattedValue = "Off";
            _ifGainAutoMan.Key = "m_ifGainAutoMan";
            _ifGainAutoMan.SaveRecallType = SaveRecallType.DontSave;
            ScpiExtender.SetScpiCommand(_ifGainAutoMan, null);
            ScpiExtender.SetScpiQuery(_ifGainAutoMan, null);
            _ifGainAutoMan.Value = false;
            _ifGainAutoMan.WrapAround = true;
            _infoBw.CustomerVisible = true;
            _infoBw.DisabledErrorMessage = "";
            _infoBw.DisplayName = "";
            _infoBw.DynamicMax = null;
            _infoBw.DynamicMin = null;
            _infoBw.EntryQuantizer = null;
            _infoBw.FormatString = "{0:A5}Hz";
            _infoBw.FormattedValue = "0.0000 Hz";
            _infoBw.Key = "freq";
            _infoBw.NanAllowed = false;
            _infoBw.SaveRecallType = SaveRecallType.DontSave;
            ScpiExtender.SetScpiCommand(_infoBw, null);
            ScpiExtender.SetScpiQuery(_infoBw, null);
            _centerFreqStep.CustomerVisible = true;
            _centerFreqStep.DisabledErrorMessage = "";
            _centerFreqStep.DisplayName = "";
            _centerFreqStep.DynamicMax = null;
            _centerFreqStep.DynamicMin = null;
            _centerFreqStep.EntryQuantizer = null;
            _centerFreqStep.FormatString = "{0:A5}Hz";
            _centerFreqStep.FormattedValue = "0.0000 Hz";
            _centerFreqStep.Key = "freq";
            _centerFreqStep.NanAllowed = false;
            _centerFreqStep.SaveRecallType = SaveRecallType.DontSave;
            ScpiExtender.SetScpiCommand(_centerFreqStep, null);
            ScpiExtender.SetScpiQuery(_centerFreqStep, null);
            _centerFreqStepState.CustomerVisible = true;
            _centerFreqStepState.DisabledErrorMessage = "";
            _centerFreqStepState.DisplayName = "";
            _centerFreqStepState.FormatProvider = null;
            _centerFreqStepState.FormattedValue = "Off";
            _centerFreqStepState.Key = "m_centerFreqStepState";
            _centerFreqStepState.SaveRecallType = SaveRecallType.DontSave;
            ScpiExtender.SetScpiCommand(_centerFreqStepState, null);
            ScpiExtender.SetScpiQuery(_centerFreqStepState, null);
            _centerFreqStepState.Value = false;
            _centerFreqStepState.WrapAround = true;
            _internalPreampOnOff.CustomerVisible = true;
            _internalPreampOnOff.DisabledErrorMessage = "";
            _internalPreampOnOff.DisplayName = "";
            _internalPreampOnOff.FormatProvider = null;
            _internalPreampOnOff.FormattedValue = "Off";
            _internalPreampOnOff.Key = "";
            _internalPreampOnOff.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_internalPreampOnOff, null);
            ScpiExtender.SetScpiQuery(_internalPreampOnOff, null);
            _internalPreampOnOff.Value = false;
            _internalPreampOnOff.WrapAround = true;
            _ifGainState.CustomerVisible = true;
            _ifGainState.DisabledErrorMessage = "";
            _ifGainState.DisplayName = "";
            _ifGainState.FormatProvider = null;
            _ifGainState.FormattedValue = "Off";
            _ifGainState.Key = "";
            _ifGainState.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_ifGainState, null);
            ScpiExtender.SetScpiQuery(_ifGainState, null);
            _ifGainState.Value = false;
            _ifGainState.WrapAround = true;
            _storeRefTrace.CallbackDelegate = null;
            _storeRefTrace.CustomerVisible = true;
            _storeRefTrace.DisabledErrorMessage = "";
            _storeRefTrace.IsArray = false;
            _storeRefTrace.MethodParameters = null;
            _storeRefTrace.ScpiParameters = null;
            _storeRefTraceBak.CallbackDelegate = null;
            _storeRefTraceBak.CustomerVisible = true;
            _storeRefTraceBak.DisabledErrorMessage = "";
            _storeRefTraceBak.IsArray = false;
            _storeRefTraceBak.MethodParameters = null;
            _storeRefTraceBak.ScpiParameters = null;
        }

        /// <summary>
        /// Builds the measurement's parameter set. Order matters here. External-gain references are
        /// fetched before their events are hooked. Each factory is added before the parameters it
        /// provides are looked up with SafeGet or an indexer. _markerDataHandler is created here
        /// because the constructor and Initialize use it afterwards. The method is virtual and
        /// called from the constructor, so an override runs before the derived constructor body.
        /// </summary>
        protected virtual void InitializeDataObjects(StateFactoryManager factoryManager)
        {
            // Stores a new ActiveIFDatabase under ActiveIFDB, built for analyzer IF path selection
            // and for whether MeasConfig supports the aux wideband path.
            var db = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Analyzer, MeasConfig.SupportAuxWB);
            _dataDictionary["ActiveIFDB"] = db;
            var hashTable = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            
            // Averaging defaults to on, in exponential mode.
            AverageState.DefaultValue = true;
            AverageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;

            // GetReferenceOfExtGains must come first, because InitializeExtGainEvents only
            // subscribes to gain parameters that were found.
            GetReferenceOfExtGains();
            InitializeExtGainEvents();

            factoryManager.Add(new CcdfCenterFreqStateFactory(DataDictionary, ParentApplication, _measMode, _measMode == MeasMode.SAMS));

            _internalPreampOnOff.Key = "Internal Preamp";
            _internalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.INFO_INTERNAL_PREAMP_NOT_AVAILABLE);
            _internalPreampOnOff.FormattedValue = "Off";
            _internalPreampOnOff.SaveRecallType = SaveRecallType.Measurement;
            // The preamp SCPI bindings are made only when the hardware reports an internal preamp.
            // Otherwise the parameter exists but has no SCPI command or query.
            if (IoUtils.InternalPreampAvailable)
            {
                ScpiExtender.SetScpiCommand(_internalPreampOnOff, ScpiStrings.SensPowRfGainStat);
                ScpiExtender.SetScpiQuery(_internalPreampOnOff, ScpiStrings.SensPowRfGainStat);
            }
            _internalPreampOnOff.DefaultValue = false;
            _internalPreampOnOff.Value = _internalPreampOnOff.DefaultValue;

            _internalPreampBand.Key = "Internal Preamp Band";
            _internalPreampBand.DefaultValue = PreampBand.LowBand;
            _internalPreampBand.Value = _internalPreampBand.DefaultValue;
            _internalPreampBand.SaveRecallType = SaveRecallType.DontSave;
            if (IoUtils.InternalPreampAvailable)
            {
                ScpiExtender.SetScpiCommand(_internalPreampBand, ScpiStrings.SensPowRfGainBand);
                ScpiExtender.SetScpiQuery(_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }

            // Assigned to _infoBw.RpgTicksPerRevolution further down, after the step providers are
            // chosen.
            int RpgTicksPerRevolution = 24;
            _infoBw.Key = NameStrings.InformationBw;
            _infoBw.DisplayNameGetMethod = () => ResourceCatalog.SoftpanelResources.InfoBw;
            // The default comes from the virtual GetInfoBwDefault, which returns 5e6 in this
            // class. The CDMA2K and CDMA1XEVDO blocks below replace it.
            _infoBw.DefaultValue = this.GetInfoBwDefault(hashTable);
            // The minimum is fixed at 10 kHz. The maximum comes from the platform database, with
            // digitizer support passed as the inverse of SupportAuxWB.
            _infoBw.MinValue = 10000.0;
            bool supportDigitizer = !MeasConfig.SupportAuxWB;
            _infoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(hashTable, true, supportDigitizer);

            // With arbitrary sample rates, the step key and the knob follow the SixPPD and
            // Rpg24PPD sequences and no entry quantizer is set. Otherwise one
            // ExplicitSequenceProvider serves as step provider, knob provider and entry quantizer.
            // It is built from the platform table RbwSetTenPercent, extended for BBIQ.
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                _infoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                _infoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                _infoBw.EntryQuantizer = null;
            }
            else
            {
                double[] array = (double[])hashTable["RbwSetTenPercent"];
                double[] exArray = InfoBwUtils.ExtendSequenceForBBIQ(array, hashTable, CommonPPDSequence.sixPPD);

                ExplicitSequenceProvider steProvider = new ExplicitSequenceProvider(new ExplicitSequence(exArray));
                _infoBw.StepProvider = steProvider;
                _infoBw.RpgProvider = steProvider;
                _infoBw.EntryQuantizer = steProvider;
            }
            _infoBw.RpgTicksPerRevolution = RpgTicksPerRevolution;
            _infoBw.AllowReentrantCalls = true;
            _infoBw.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_infoBw, "[:SENSe]:PSTatistic:BANDwidth");
            ScpiExtender.SetScpiQuery(_infoBw, "[:SENSe]:PSTatistic:BANDwidth");
            // Adds BWIDth as a second SCPI spelling for the same parameter, next to BANDwidth.
            ScpiExtender.SetScpiAlias(_infoBw, "[:SENSe]:PSTatistic:BWIDth", true, true);
            
            #region CDMA 2K
            // Both the default and the current value are set, so preset and the live state agree:
            // 1.5e6 for CDMA2K, and 1.3e6 for CDMA1XEVDO in the next block.
            if (_measMode == MeasMode.CDMA2K)
            {
                _infoBw.DefaultValue = 1.5e6;
                _infoBw.Value = _infoBw.DefaultValue;
            }

            #endregion //CDMA 2K
            #region CDMA 1xEV-DO
            if (_measMode == MeasMode.CDMA1XEVDO)
            {
                _infoBw.DefaultValue = 1.3e6;
                _infoBw.Value = _infoBw.DefaultValue;
            }

            #endregion //CDMA 1xEV-DO
            factoryManager.Add(new IFTypeParameterStateFactory());
            // Read after IFTypeParameterStateFactory is added. OnSetup casts its value to the
            // MAC's IFPathSelectionScheme.
            _ifPathSelectionScheme = base.DataDictionary.SafeGet<IEnumParameter>("IFPathSelectionScheme");

           _ifGainAutoMan.Key = "IFGainAuto";
           _ifGainAutoMan.DefaultValue = false;
           _ifGainAutoMan.SaveRecallType = SaveRecallType.Measurement;
           // The IF gain SCPI commands exist only when IoUtils reports IF gain hardware. Both
           // parameters still default to false and are saved with the measurement.
           if (IoUtils.IFGainIsAvailable)
           {
               ScpiExtender.SetScpiCommand(_ifGainAutoMan, "[:SENSe]:PSTatistic:IF:GAIN:AUTO[:STATe]");
               ScpiExtender.SetScpiQuery(_ifGainAutoMan, "[:SENSe]:PSTatistic:IF:GAIN:AUTO[:STATe]");
           }
           _ifGainState.Key = "IFGain";
           _ifGainState.DefaultValue = false;
           _ifGainState.SaveRecallType = SaveRecallType.Measurement;
           if (IoUtils.IFGainIsAvailable)
           {
               ScpiExtender.SetScpiCommand(_ifGainState, "[:SENSe]:PSTatistic:IF:GAIN[:STATe]");
               ScpiExtender.SetScpiQuery(_ifGainState, "[:SENSe]:PSTatistic:IF:GAIN[:STATe]");
           }

            // The STORe:REFerence and SRTRace SCPI commands each get their own action, and both
            // call StoreRefTrace.
            _storeRefTrace.CallbackDelegate = new Action(StoreRefTrace);
            ScpiExtender.SetImmediateActionCommand(
                _storeRefTrace,
                ":CALCulate:PSTatistic:STORe:REFerence");
            _storeRefTraceBak.CallbackDelegate = new Action(StoreRefTrace);
            ScpiExtender.SetImmediateActionCommand(
                _storeRefTraceBak,
                "[:SENSe]:PSTatistic:SRTRace");


            // Mechanical auto attenuation defaults to off, both as default and as current value.
            // SAMS then applies its own attenuation defaults.
            factoryManager.Add(new AttenParamFactory(base.DataDictionary));
            factoryManager.Add(new FeGainStateFactory(base.DataDictionary));
            ((IBooleanParameter)base.DataDictionary["UseMechAttenAuto"]).DefaultValue = false;
            ((IBooleanParameter)base.DataDictionary["UseMechAttenAuto"]).Value = false;

            if (_measMode == MeasMode.SAMS)
            {
                AttenParamFactory.SetDefaultValuesForSAMS(base.DataDictionary);
            }            

            // These four are fetched with 'as', so a missing key gives null, and any null forces
            // _isAutoRangingEnabled to false. ConstructRelationWithMac assigns the flag again
            // later from the hardware capabilities.
            _peakToMeanRatio = base.DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            _adjustAttenMinClip = base.DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            _preAdjustAtten = base.DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            _rfInputAutoRange = base.DataDictionary["RF Input Range"] as IBooleanParameter;

            if (_peakToMeanRatio == null || _adjustAttenMinClip == null || _preAdjustAtten == null || _rfInputAutoRange == null)
            {
                _isAutoRangingEnabled = false;
            }
            _elecAttenState = base.DataDictionary["Electrical Atten State"] as IBooleanParameter;
            _elecAttenAvailable = this.DataDictionary["ElecAttenuationAvailable"] as IBooleanParameter;
            _elecAttBypass = base.DataDictionary["Electrical Atten Bypass"] as IBooleanParameter;
            _mechAtten = base.DataDictionary["Mechanical Atten"] as IRelativeAmplitudeParameter;
            _elecAtten = base.DataDictionary["Electrical Atten"] as IRelativeAmplitudeParameter;
            _enforceAutoAtten = base.DataDictionary["_EnforceAutoAtten"] as IBooleanParameter;

            // Trigger parameters must exist before TriggerSource is fetched. Its RfBurst member is
            // then disabled for this measurement.
            CreateTriggerParams(factoryManager);

            var triggerSource = base.DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            triggerSource.GetEnumMemberInfo(TriggerSource.RfBurst).Enabled = false;

            // In WCDMA mode, the HS-DPCCH trigger source is disabled and hidden, and DPCCH is
            // disabled but stays visible.
            if (MeasurementMode.Equals(MeasMode.WCDMA))
            {
                TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary, TriggerSource.HsDpcch, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
                TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary, TriggerSource.Dpcch, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            }

            // Also called again from PrepareResources. BBIQRangeParamFactory is given "PST" as the
            // measurement tag.
            BindTriggerLevelsToConstants();
            factoryManager.Add(new BBIQRangeParamFactory(base.DataDictionary, false, "PST"));

            // The result and CCDF parameter factories come before the lookups below, which fetch
            // ResultTraceArray, the count and cycle parameters, and the percentile values by
            // NameStrings keys.
            factoryManager.Add(new CcdfResultStateFactory(TRACE_NUM));
            factoryManager.Add(new CcdfParameterStateFactory(_measMode));

            // In SAMS mode only, shared amplitude parameters are added, keyed to YScalePerDiv. The
            // ref-level-offset providers below use the same key.
            if (_measMode == MeasMode.SAMS)
            {
                factoryManager.Add(new SharedAmplitudeStateFactory(
                        base.DataDictionary,
                        null,
                        null,
                        null,
                        null,
                        "YScalePerDiv"));
            }

            _acquisitionPoints = base.DataDictionary.SafeGet<IIntParameter>(NameStrings.AcquisitionPoints);
            _xScalePerDiv = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
            _currentCounts = base.DataDictionary.SafeGet<IIntParameter>(NameStrings.CurrentCounts);
            _targetCounts = base.DataDictionary.SafeGet<IIntParameter>(NameStrings.TargetCounts);
            _measCycles = base.DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MeasCycles);
            _measInterval = base.DataDictionary.SafeGet<ITimeParameter>(NameStrings.MeasInterval);
            _refTraceVisible = base.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.RefTraceVisible);
            _gaussTraceVisible = base.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.GaussTraceVisible);
            // SafeGetIfExists may return null for these. _refLevelOffset gets step and knob
            // providers only when present, and AddDependencyInfos and OnSetup check for null in
            // the same way.
            _fakeCenterFreq = base.DataDictionary.SafeGetIfExists<IDoubleParameter>(NameStrings.FakeCenterFreq);
            _fakeSpan = base.DataDictionary.SafeGetIfExists<IDoubleParameter>(NameStrings.FakeSpan);
            _dummyDoubleParam = base.DataDictionary.SafeGetIfExists<IDoubleParameter>(NameStrings.Dummy);
            _refLevelOffset = base.DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            _refLevelOffsetUI = base.DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            if (_refLevelOffset != null)
            {
                _refLevelOffset.RpgProvider = new RefValueRpgProvider(base.DataDictionary, "YScalePerDiv");
                _refLevelOffset.StepProvider = new RefValueStepProvider(base.DataDictionary, "YScalePerDiv");
            }

            // Virtual hook. This class binds the CDMA1XEVDO offset key, which OnSetup reads only
            // in CDMA1XEVDO mode.
            SetMeasureOffset();

            _traceArray = base.DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            // Hard casts through the indexer. Each key must resolve to the matching interface,
            // unlike the optional lookups above.
            _avgPowDbmValue = (IAmplitudeParameter)this.DataDictionary[NameStrings.AveragePowDbm];
            _avgPowDbmPercent = (IDoubleParameter)this.DataDictionary[NameStrings.AveragePowPercent];
            _tenPerValue = (IDoubleParameter)this.DataDictionary[NameStrings.TenPerValue];
            _oneHundredthPerValue = (IDoubleParameter)this.DataDictionary[NameStrings.OneHundredthPerValue];
            _onePerValue = (IDoubleParameter)this.DataDictionary[NameStrings.OnePerValue];
            _oneTenthPerValue = (IDoubleParameter)this.DataDictionary[NameStrings.OneTenthPerValue];
            _tenThousandthPerValue = (IDoubleParameter)this.DataDictionary[NameStrings.TenThousandthPerValue];
            _oneThousandthPerValue = (IDoubleParameter)this.DataDictionary[NameStrings.OneThousandthPerValue];
            _peakAbsValue = (IDoubleParameter)this.DataDictionary[NameStrings.PeakAbsValue];
            _peakRelValue = (IDoubleParameter)this.DataDictionary[NameStrings.PeakRelValue];

            _rfSignalInput = (IEnumParameter)this.DataDictionary["RF Signal Input"];
            _inputCoupling = (IEnumParameter)this.DataDictionary["Input Coupling"];
            // CDMA1XEVDO only: keeps a typed TriggerSource for OnSetup. It gives the periodic
            // timer period a fixed default and value, and makes Frame the default sync source.
            if (MeasurementMode.Equals(MeasMode.CDMA1XEVDO))
            {
                _triggerSource = base.DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");

                var perInterval = (ITimeParameter)DDUtil.NullCheck(_dataDictionary, "Periodic Timer Period");
                perInterval.DefaultValue = 0.02666666666666667;
                perInterval.Value = 0.02666666666666667;
                var sync = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                sync.DefaultValue = PeriodTrigSyncSource.Frame;
                sync.Value = PeriodTrigSyncSource.Frame;
            }

            factoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary));
            _preselAdjust = base.DataDictionary["Preselector Adjust"] as IFrequencyParameter;
            _preselectorEvents = new PreselectorParamEvents(base.DataDictionary, EventsManager);
            
            // WLAN passes three extra flags to MicrowavePathStateFactory. Every other mode uses
            // its single-argument form.
            if (_measMode == MeasMode.WLAN)
            {
                factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary, false, true, true));
            }
            else
            {
                factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary));
            }


            // Gate parameters and their event wiring exist only in CDMA1XEVDO mode. The
            // GateMethodDepInfo rule added in AddDependencyInfos belongs to the same mode.
            if (_measMode == MeasMode.CDMA1XEVDO)
            {
                factoryManager.Add(new GateParamFactory(base.DataDictionary, base.ScpiName, false, null));
                _gateParamEvents = new GateParamEvents(base.DataDictionary, EventsManager);
            }

            // The same handler instance goes to CommonMarkerStateFactory, the
            // ICommonMarkerDataHandler registration, the all-off action and the MarkerDataHandler
            // property.
            _markerDataHandler = new CcdfMarkerDataHandler(MARKER_NUM, base.DataDictionary);
            factoryManager.Add(new CommonMarkerStateFactory(
                base.ScpiName,
                MARKER_NUM,
                typeof(ExtendedDoubleParameterArray),
                typeof(ExtendedDoubleParameterArray),
                MarkerTrace.Measured,
                _markerDataHandler));

            IDoubleParameterArray markerXValue = base.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            IDoubleParameterArray markerAbsX = base.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            // Every marker X value shows two decimals with a dB suffix, steps by 0.1 and turns by
            // 0.01 per knob tick. The absolute X position is limited to 0 to 50, with a default of
            // 0.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                markerXValue[i].FormatString = "{0:F2}";
                markerXValue[i].FormattedValueSuffix = "dB";
                markerXValue[i].StepProvider = new LinearSequenceProvider(.1);
                markerXValue[i].RpgProvider = new LinearSequenceProvider(.01);

                markerAbsX[i].DefaultValue = 0;
                markerAbsX[i].MinValue = 0;
                markerAbsX[i].MaxValue = 50;
            }

            // Binds marker selection to CALCulate:PSTatistic:NSELect. OnPresetted resets the value
            // to 1.
            IIntParameter selectedMarker = base.DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            ScpiExtender.SetScpiCommand(selectedMarker, "CALCulate:PSTatistic:NSELect");
            ScpiExtender.SetScpiQuery(selectedMarker, "CALCulate:PSTatistic:NSELect");

            // MarkerAllOff on the handler is reachable both from SCPI AOFF and through the
            // dictionary key AllOffAction.
            _markerAllOff = new ImmediateAction();
            _markerAllOff.CallbackDelegate = new Action(_markerDataHandler.MarkerAllOff);
            ScpiExtender.SetImmediateActionCommand(_markerAllOff, ":CALCulate:PSTatistic:MARKer<>:AOFF");
            DataDictionary.Add("AllOffAction", _markerAllOff);
        }

        /// <summary>
        /// Looks up the offset parameter by its full CDMA1XEVDO key. It is virtual so a derived
        /// measurement can bind a different parameter to _measOffset.
        /// </summary>
        protected virtual void SetMeasureOffset()
        {
            this._measOffset = _dataDictionary.SafeGet<ITimeParameter>("CDMA1XEVDO_CCDF_Meas_Meas Offset");
        }

        /// <summary>
        /// Ties the external-gain step and knob providers to YScalePerDiv, after the base class has
        /// set up its own.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();

            SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        /// <summary>
        /// CDMA1XEVDO offers only DownlinkFrame, with Frame as the periodic sync source. WiMAXOFDMA
        /// offers Frame. The digital video group of modes creates neither a trigger factory nor
        /// trigger events. Every other mode uses the default trigger factory.
        /// </summary>
        protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            switch (_measMode)
            {
                case MeasMode.CDMA1XEVDO:
                    var supportedTriggerSources = new[] { TriggerSource.DownlinkFrame };
                    factoryManager.Add(new TriggerParamFactory(
                                           true,
                                           DataDictionary,
                                           ScpiName,
                                           true,
                                           true,
                                           MeasConfig.SupportBBIQ,
                                           supportedTriggerSources,
                                           PeriodTrigSyncSource.Frame));
                    _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
                    break;
                case MeasMode.WiMAXOFDMA:
                    factoryManager.Add(new TriggerParamFactory(
                                           DataDictionary,
                                           ScpiName,
                                           MeasConfig.SupportBBIQ,
                                           new[] { TriggerSource.Frame }));
                    _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
                    break;
                case MeasMode.DigitalVideo:
                case MeasMode.DTMB:
                case MeasMode.ISDBT:
                case MeasMode.CMMB:
                case MeasMode.DigitalCATV:
                    break;
                default:
                    factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, MeasConfig.SupportBBIQ));
                    _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
                    break;
            }
        }

        /// <summary>
        /// Must run after InitializeDataObjects, since it subscribes to fields assigned there. It
        /// picks the radio-standard parameters for the mode, subscribes restart and AC-coupling
        /// handlers, and initializes the dependency resolver once every rule is added.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Power Stat CCDF", MeasurementViewAdapter.DisplayTitleScpi.None);
            // The view adapter gets a parameter "Normal" limited to 1 or 2 and saved with the
            // instrument state.
            _viewAdapter.Add("Normal", new IntParameter() { Key = "Normal", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.Instrument });

            _markerDataHandler.Initialize();

            // When no radio device parameter is registered, a local, unsaved one defaulting to
            // WCDMA is created. Either way, any change to it restarts the measurement through
            // RadioDeviceValueChanged.
            _radioDevice = this.DataDictionary[NameStrings.RadioDevice] as IEnumParameter<RadioDevice>;
            if (_radioDevice == null)
            {
                _radioDevice = new EnumParameter<RadioDevice>(true);
                _radioDevice.AllowReentrantCalls = false;
                _radioDevice.CustomerVisible = true;
                _radioDevice.DefaultValue = RadioDevice.WCDMA;
                _radioDevice.DisabledErrorMessage = "";
                _radioDevice.FormatProvider = null;
                _radioDevice.Key = NameStrings.RadioDevice;
                _radioDevice.Value = RadioDevice.WCDMA;
                _radioDevice.WrapAround = true;
                _radioDevice.SaveRecallType = SaveRecallType.DontSave;
            }
            _radioDevice.ValueChanged += RadioDeviceValueChanged;

            // Chooses which dictionary parameters count as the radio standard, bandwidth, segment
            // count and WiMAX preset profiles. Fields set to null disable both the matching
            // subscriptions below and the matching branches in OnRadioStdValueChanged and
            // SetRadioStdDependentPresetValues.
            switch (_measMode)
            {
                case MeasMode.SAMS:
                    _radioStd = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.RadioStandard);
                    _presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    _presetProfileWimaxOfdmaWibro = null;
                    _radioBandwidth = null;
                    _segmentNum = null;
                    break;
                case MeasMode.WiMAXOFDMA:
                    _radioStd = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.WimaxOfdmaRadioStd);
                    _presetProfileWimaxOfdmaIeee802_16e2005 = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.WimaxOfdmaPredefY05);
                    _presetProfileWimaxOfdmaWibro = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.WimaxOfdmaPredefWiBro);
                    _radioBandwidth = null;
                    _segmentNum = null;
                    break;
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    _radioStd = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.ModeLTEPresetToStandardState);
                    _presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    _presetProfileWimaxOfdmaWibro = null;
                    break;
                case MeasMode.WLAN:
                    _radioStd = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.WLANRadioStd);
                    _presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    _presetProfileWimaxOfdmaWibro = null;
                    _radioBandwidth = null;
                    _segmentNum = null;
                    break;
                case MeasMode.DigitalVideo:
                    _radioStd = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.ChannelModeVersion);
                    _radioBandwidth = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.ChannelModeBandwidth);
                    _presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    _presetProfileWimaxOfdmaWibro = null;
                    _segmentNum = null;
                    break;
                case MeasMode.ISDBT:
                    _radioStd = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.RadioStd);
                    _radioBandwidth = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.RadioBw);
                    _segmentNum = base.DataDictionary.SafeGet<IEnumParameter>(NameStrings.SegNumEnum);
                    _presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    _presetProfileWimaxOfdmaWibro = null;
                    break;
                default:
                    _radioStd = null;
                    _presetProfileWimaxOfdmaIeee802_16e2005 = null;
                    _presetProfileWimaxOfdmaWibro = null;
                    _radioBandwidth = null;
                    _segmentNum = null;
                    break;
            }

            // Empty in this class. It runs after _radioStd is chosen but before the handlers are
            // attached.
            InitializeRadioStandard();

            // A single handler serves every radio-standard input. For WiMAXOFDMA the standard
            // itself triggers it only on ValueChanged, not on DataTouched, while its preset
            // profiles trigger on both.
            EventHandler radioStdEventHandler = OnRadioStdValueChanged;
            if (_radioStd != null)
            {
                _radioStd.ValueChanged += radioStdEventHandler;
                if (_measMode != MeasMode.WiMAXOFDMA)
                {
                    _radioStd.DataTouched += radioStdEventHandler;
                }
            }
            if (_radioBandwidth != null)
            {
                _radioBandwidth.ValueChanged += radioStdEventHandler;
                _radioBandwidth.DataTouched += radioStdEventHandler;
            }
            if (null != _segmentNum)
            {
                _segmentNum.ValueChanged += radioStdEventHandler;
                _segmentNum.DataTouched += radioStdEventHandler;
            }
            if (_presetProfileWimaxOfdmaIeee802_16e2005 != null)
            {
                _presetProfileWimaxOfdmaIeee802_16e2005.ValueChanged += radioStdEventHandler;
                _presetProfileWimaxOfdmaIeee802_16e2005.DataTouched += radioStdEventHandler;
            }
            if (_presetProfileWimaxOfdmaWibro != null)
            {
                _presetProfileWimaxOfdmaWibro.ValueChanged += radioStdEventHandler;
                _presetProfileWimaxOfdmaWibro.DataTouched += radioStdEventHandler;
            }

            // Changes to center frequency, CF step, preselector adjust, measurement interval,
            // attenuation, signal input or coupling each abort and restart the measurement.
            _centerFrequency = base.DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.CenterFrequency);
            _centerFrequency.ValueChanged += EventHandle_AbortAndRestart;
            _centerFreqStep.ValueChanged += EventHandle_AbortAndRestart;
            _centerFreqStepState.ValueChanged += EventHandle_AbortAndRestart;
            _preselAdjust.ValueChanged += EventHandle_AbortAndRestart;
            _measInterval.ValueChanged += EventHandle_AbortAndRestart;
            AttenParamFactory.RestartAttenParameterValueChanged += EventHandle_AbortAndRestart;
            AttenParamFactory.InitializeEvents(this);
            // Touching the optimize-mechanical-atten setting, even with an unchanged value, forces
            // the next setup to run auto attenuation.
            if (_adjustAttenMinClip != null)
            {
                _adjustAttenMinClip.DataTouched += OnOptAttenMinClipDataTouched;
            }
            _rfSignalInput.ValueChanged += EventHandle_AbortAndRestart;
            _inputCoupling.ValueChanged += EventHandle_AbortAndRestart;

            #region AC Coupling

            // Center frequency and info BW changes also go to OnACCouplingFrequencyChanged, and
            // both are registered with SubscribeToFrequencyChangeEvents.
            var accCoupleHandler = new EventHandler(OnACCouplingFrequencyChanged);
            _centerFrequency.ValueChanged += accCoupleHandler;
            _infoBw.ValueChanged += accCoupleHandler;
            SubscribeToFrequencyChangeEvents(_centerFrequency, _infoBw);

            #endregion //Ac Coupling

            // All rules must be added before Init. Tracing is switched off straight after.
            AddDependencyInfos();
            DependencyResolver.Init();
            DependencyResolver.TracingOff();
        }

        protected virtual void InitializeRadioStandard()
        {
        }

        /// <summary>
        /// Registers the coupling rules between parameters. The resolver's StateLock is the global
        /// DataObject lock, the same one OnSetup takes. The restartDepTypeList built below names
        /// the rules whose firing forces a restart through CcdfForceRestartDepInfo.
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            AddTriggerDependencyInfo();
            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            DependencyResolver.StateLock = DataObject.SyncRoot;
            DependencyResolver.Add(new CenterFreqDepInfo(_centerFrequency));

            if (IoUtils.IsIfioAsRfio)
            {
                CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, this.DataDictionary);
            }

            // Measurement cycles, target counts and acquisition points are linked to each other,
            // and averaging number is tied to cycles.
            DependencyResolver.Add(new MeasCyclesDepInfo(_measCycles, _targetCounts, _acquisitionPoints));
            DependencyResolver.Add(new TargetCountsDepInfo(_targetCounts, _measCycles, _acquisitionPoints));
            DependencyResolver.Add(new AcqPointsDepInfo(_acquisitionPoints));
            DependencyResolver.Add(new AverageNumberDepInfo(_averageNumber, _measCycles));
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(_centerFrequency, _infoBw));
            DependencyResolver.Add(new InfoBwDepInfo(DataDictionary, MeasConfig.SupportAuxWB));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));

            AddIFPathDependencyInfo();

            // SAMS and ZigBee add CF step rules, each given a new FrequencyParameter holding 0 as
            // the second argument. SAMS also adds CF UI, offset and min/max rules, and CDMA1XEVDO
            // adds its mode, trigger, offset, interval, preset and gate rules.
            switch (_measMode)
            {
                case MeasMode.SAMS:
                    IFrequencyParameter freqZero = new FrequencyParameter();
                    freqZero.Value = 0;
                    _dependencyResolver.Add(new CenterFrequencyUIDepInfo(DataDictionary, false));
                    _dependencyResolver.Add(new FrequencyOffsetDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CFStepDepInfo(DataDictionary, freqZero, _infoBw));
                    _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
                    _dependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
                    break;
                case MeasMode.CDMA1XEVDO:
                    BriroDor.Application.CDMA1XEVDO.CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(
                        _dependencyResolver, 
                        DataDictionary, 
                        this, 
                        false, 
                        true);
                    _dependencyResolver.Add(new CDMA1XEVDO_CCDF_TriggerSourceDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CDMA1XEVDO_CCDF_MeasOffsetDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CDMA1XEVDO_CCDF_MeasIntervalDepInfo(DataDictionary));
                    _dependencyResolver.Add(new StateFactory_CDMA1XEVDO_CCDF_RestartDepInfo(this));
                    _dependencyResolver.Add(new CDMA1XEVDO_CCDF_Mode_PresetOI_ValueDepInfo(DataDictionary));
                    _dependencyResolver.Add(new GateMethodDepInfo(DataDictionary));
                    break;
                case MeasMode.ZigBee:
                    IFrequencyParameter freqChange = new FrequencyParameter();
                    freqChange.Value = 0;
                    _dependencyResolver.Add(new CFStepDepInfo(DataDictionary, freqChange, _infoBw));
                    _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
                    break;
                case MeasMode.BASIC:
                case MeasMode.WCDMA:
                case MeasMode.WiMAXOFDMA:
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                case MeasMode.CDMA2K:
                default:
                    break;
            }

            // Adds attenuation rules tied to center frequency, info BW and internal preamp. The
            // two type arrays list the rules each one is ordered against, and the pre-adjust and
            // abort-and-restart atten rules follow.
            AttenParamFactory.AddAttenDepInfos(
                                        base.DataDictionary,
                                        _dependencyResolver,
                                        base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                                        _infoBw,
                                        base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                                        new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                                        new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) },
                                        null);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(base.DataDictionary, _dependencyResolver, _infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(base.DataDictionary, _dependencyResolver, this);
            // Front-end gain rules are added only when that hardware is present.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(
                    base.DataDictionary,
                    _dependencyResolver);

                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(
                    base.DataDictionary,
                    _dependencyResolver,
                    this);
            }

            base.DependencyResolver.Add(new RefOscDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new ExtFreqRefDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new IsBandZeroDepInfo(base.DataDictionary, _infoBw, new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(SpanDepInfo) }));
            base.DependencyResolver.Add(new IsHyraxBandDepInfo(base.DataDictionary, _infoBw, new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(SpanDepInfo), typeof(RFInputPortDepInfo) }));

            base.DependencyResolver.Add(new InternalPreampOnOffDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new InternalPreampBandDepInfo(base.DataDictionary));

            base.DependencyResolver.Add(new IfGainAutoManDepInfo(_ifGainAutoMan));
            base.DependencyResolver.Add(new IfGainStateDepInfo(_ifGainState, _ifGainAutoMan, (IRelativeAmplitudeParameter)base.DataDictionary["TotalAtten"],
                _internalPreampOnOff, _centerFrequency, _infoBw));

            // A rule of any listed type counts as a restart instigator. When the optional
            // reference-level offset exists, two more types are appended.
            List<Type> restartDepTypeList = new List<Type>(new Type[]{typeof(SpanDepInfo), typeof(IfGainAutoManDepInfo), typeof(IfGainStateDepInfo), typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), 
                                                        typeof(MeasCyclesDepInfo), typeof(RefOscDepInfo), typeof(ExtFreqRefDepInfo), typeof(TargetCountsDepInfo), typeof(TriggerRestartDepInfo), 
                                                        typeof(MicrowavePathControlDepInfo)});
            if (_refLevelOffset != null)
            {
                base.DependencyResolver.Add(new RefLevelOffsetDepInfoBase(base.DataDictionary));
                restartDepTypeList.Add(typeof(RefLevelOffsetDepInfo));
                base.DependencyResolver.Add(new RefLevelOffsetStateDepInfo(base.DataDictionary));
                restartDepTypeList.Add(typeof(RefLevelOffsetStateDepInfo));
            }
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig))
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            }

            if (_measMode == MeasMode.SAMS || _measMode == MeasMode.CDMA1XEVDO)
                AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);

            // Derived classes may append types here before the list is turned into an array. A
            // later addition would not reach CcdfForceRestartDepInfo.
            AdjustDependencyInfosForDerivedMeas(restartDepTypeList);
            base.DependencyResolver.Add(new CcdfForceRestartDepInfo(this, restartDepTypeList.ToArray()));

            // This list starts empty, so GeneralAbortAndRestartDepInfo has instigators only if a
            // derived class adds names.
            List<string> instigators = new List<string>();
            AdjustDependencyInfosForDerivedMeas(instigators);
            base.DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, instigators.ToArray()));

            DependencyResolver.Add(new BbiqQSameAsIDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqIRangeDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqQRangeDepInfo(DataDictionary));

            // Types given to LowBandSwitchBypassDepInfo: preamp state and band, the IQ center
            // frequency rule, and span.
            Type[] ifPathDepInfoTypes = new[]
            {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(CenterFreqIqMeasDepInfo),
                typeof(SpanDepInfo),
            };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(
                DependencyResolver,
                this,
                null,
                true,
                true,
                new LowBandSwitchBypassDepInfo(DataDictionary, ifPathDepInfoTypes));

            // Flags a conflict between the preselector and the information BW. The named rules are
            // passed as its dependencies.
            DependencyResolver.Add(new PreselectorMeasBwConflictDepInfo(
                DataDictionary,
                NameStrings.InformationBw,
                new string[] { "SpanDepInfo", "IsBandZeroDepInfo", "MicrowavePathControlDepInfo" }));

            DependencyResolver.Add(new ScpiViewSwitchDepInfo(
                DataDictionary.SafeGet<IParameter>(NameStrings.SlotViewState),
                "ScpiViewSwitchDepInfo"));

            // CcdfSlotViewStateDepInfo depends on ScpiViewSwitchDepInfo by name and gets
            // MeasurementInfo through its initializer.
            DependencyResolver.Add(new CcdfSlotViewStateDepInfo(
                DataDictionary,
                new string[] { "ScpiViewSwitchDepInfo" })
            {
                Measinfo = MeasurementInfo
            });
        }

        /// <summary>
        /// The lambda reads _macMeas only when it is called. That lets this run from the
        /// constructor before ConstructRelationWithMac, but the MAC must exist before IFTypeDepInfo
        /// calls it.
        /// </summary>
        private void AddIFPathDependencyInfo()
        {
            System.Func<IFCapabilities> deviceIfCapabilities = () => IQAcqHandlerHelper.GetIFCapabilities(_macMeas.HwDataHandler);

            DependencyResolver.Add(new IFTypeDepInfo(DataDictionary, _infoBw, deviceIfCapabilities));
            DependencyResolver.Add(new IFPathSelectionFromIFTypesDepInfo(DataDictionary));
            DependencyResolver.Add(new TriggerSourceEnabledStateDepInfo(DataDictionary, SetTriggerSourceNotAvailableMessage));
        }

        /// <summary>
        /// Returns the shared unexpected-error text. It serves as the disabled message for trigger
        /// sources made unavailable by the IF path selection, both here and in the constructor.
        /// </summary>
        private string SetTriggerSourceNotAvailableMessage()
        {
            return ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.INFO_UNEXPECTED_ERROR);
        }

        /// <summary>
        /// Hook for derived measurements to add rule types to the forced-restart list. It is empty
        /// here.
        /// </summary>
        protected virtual void AdjustDependencyInfosForDerivedMeas(System.Collections.Generic.List<Type> instigators)
        {
        }

        /// <summary>
        /// Hook for derived measurements to add instigator names for GeneralAbortAndRestartDepInfo.
        /// It is empty here.
        /// </summary>
        protected virtual void AdjustDependencyInfosForDerivedMeas(System.Collections.Generic.List<string> instigators)
        {
        }

        protected virtual void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, base.DataDictionary, true, false, true, true);
        }

        /// <summary>
        /// Sets the length of each trace buffer, the raw buffer and both acquisition buffers to
        /// zero. It runs at construction, at the end of PrepareResources and at the start of
        /// ReleaseResources.
        /// </summary>
        private void InitializeArray()
        {
            foreach (var traceArray in _traceArraySegment)
            {
                traceArray.Resize(0);
            }

            _rawData.Resize(0);
            _acqMagSqr.Resize(0);
            _acqDBm.Resize(0);
        }

        /// <summary>
        /// Creates the Ccdf MAC measurement and the IQ acquisition sync engine and subscribes to
        /// completion. Auto ranging is chosen in this order: auto front-end gain gives none, RF
        /// input power ranging gives AutoPowerRanging, attenuator hardware gives AutoAttenuator,
        /// anything else gives none. It then configures the setup assistant, and
        /// _macMeas.Initialize comes last, after every property is assigned.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            var physicsRequest = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var macFactory = MacMetaFactory.Create();

            _macMeas = (BriroDor.MAC.Ccdf)macFactory.CreateMeasurement("BriroDor.MAC.Ccdf", appName, "MeasScience");
            _macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            _macMeas.Completed += OnMacCompleted;

            _commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsRequest.HostName);
            if (this._commonIQAcq != null)
            {
                this._commonIQAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);

                if (IoUtils.AutoFeGainAvailable())
                {
                    _isAutoRangingEnabled = false;
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    _autoPowerRangingMop = new AutoPowerRanging(_commonIQAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
                else if (IoUtils.AttenIsAvailable)
                {
                    _autoAttenMop = new BriroDor.Measurements.MeasurementOperation.AutoAttenuator(_commonIQAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
                else
                {
                    _isAutoRangingEnabled = false;
                }
            }
            else
            {
                _isAutoRangingEnabled = false;
            }
            // Diagnostic acquisition starts from live, local RF input.
            // DiagDataAcqParamGroup_UpdateDiagAcqData can change this later.
            _diagDataAcqParamGroup.SimulationType = PhysicsEnums.SimulationType.Live;
            _diagDataAcqParamGroup.SignalInput = global::BriroDor.Types.SignalInput.RfIn;
            _diagDataAcqParamGroup.PhysicsSourceLocationType = PhysicsEnums.LocationType.Local;

            _macMeas.PhysicsServerLocation = physicsRequest.HostName;
            _macMeas.PlatformDatabase = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            _setupAssistant = new SetupAssistant(this, _macMeas);
            // Amplitude correction operations are added when MeasConfig enables them or when the
            // mode is SAMS. They are added before path control and RF range assignment, so
            // SetupAssistant.Run sees them first.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig) || _measMode == _ampcorEnabledMeasMode)
            {
                _setupAssistant.AddOperation(new AmpcorAssignOperation(_setupAssistant, _macMeas.AmpcorHandler));
            }
            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig) || _measMode == _ampcorEnabledMeasMode)
            {
                _setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(_setupAssistant, _macMeas.MPAdapterAmpcorHandler));
            }
            _setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            _macMeas.Initialize(null);
        }

        protected virtual void BindTriggerLevelsToConstants()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Mag Trigger Level", true);
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ I Trigger Level", false);
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Q Trigger Level", false);
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ I Input Trigger Level", false);
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Q Input Trigger Level", false);
            TriggerParamFactory.BindStepAndRpgProvidersToConstants(_dataDictionary, "BBIQ Aux Mag Trigger Level", true);
        }

        /// <summary>
        /// First it may run an auto ranging pass outside the lock. Then, under DataObject.SyncRoot,
        /// it runs the setup assistant and copies every acquisition setting to the MAC.
        /// _macMeas.Setup is called only after the lock is released.
        /// </summary>
        protected override void OnSetup()
        {
            InputOutputUtility.SetOutputValues(DataDictionary, _macMeas);

            // Starting value of the peak power handed to the trigger setup. It is replaced when a
            // ranging pass runs.
            double detectedPeakPowerLevelRFBurstRel = _dataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            IEnumParameter feGainMode = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            // Applies only when the hardware accepts receive frequency and power range settings.
            // Front-end gain Auto runs AutoAtten. A mode that is neither Auto nor Manual runs
            // AutoPowerRanging when power ranging hardware exists.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                if ((ManualAutoOff)feGainMode.Value == ManualAutoOff.Auto)
                {
                    detectedPeakPowerLevelRFBurstRel = AutoAtten();
                }
                else if ((ManualAutoOff)feGainMode.Value != ManualAutoOff.Manual && IoUtils.RFInputPowerRangingAvailable)
                {
                    detectedPeakPowerLevelRFBurstRel = AutoPowerRanging();
                }
            }

            lock (DataObject.SyncRoot)
            {
                _setupAssistant.Run();

                _macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(this.DataDictionary, false);
                _macMeas.IFPathSelectionScheme = (MiscEnums.IFPathSelectionScheme)_ifPathSelectionScheme.Value;
                _macMeas.IFBW = _infoBw.Value;

                _macMeas.MeasInterval = _measInterval.Value;

                AssignOperationUtility.SetupCenterFrequency(_macMeas, base.DataDictionary["Center Frequency"] as IFrequencyParameter);

                _macMeas.TargetCounts = _targetCounts.Value;
                _macMeas.MechAttenuation = ((IDoubleParameter)base.DataDictionary["Mechanical Atten"]).Value;
                _macMeas.ElecAttBypass = _elecAttBypass.Value;
                _macMeas.ElecAttenuation = ((IDoubleParameter)base.DataDictionary["Electrical Atten"]).Value;

                var SecondInputAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
                if (SecondInputAtten.Enabled)
                {
                    _macMeas.SecondInputAttenuation = SecondInputAtten.Value;
                }

                _macMeas.PreSelectorOffset = _preselAdjust.Value;

                // The MAC receives the negated sum of external gain minus reference level offset.
                // For example, 10 dB gain with a 3 dB offset gives 7, so ExternalAtten becomes -7.
                double cumulative = GetExtGainValue();
                if (_refLevelOffsetUI != null)
                {
                    cumulative = cumulative - _refLevelOffsetUI.Value;
                }
                _macMeas.ExternalAtten = - cumulative;

                IEnumParameter iRange = base.DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
                IEnumParameter qRange = base.DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
                _macMeas.BbiqIRange = (BbiqGainRange)iRange.Value;
                _macMeas.BbiqQRange = (BbiqGainRange)qRange.Value;

                // IF gain on sends the platform's MaxIfGainInDb, and off sends 0.
                if (_ifGainState.Value)
                {
                    var platformDB = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                    _macMeas.IFGain = platformDB.SafeGet<double>("MaxIfGainInDb");
                }
                else
                {
                    _macMeas.IFGain = 0;
                }

                // Preamp off gives PreAmpMode.Off. When on, LowBand maps to InternalLowBand and
                // any other band to InternalHighBand.
                if (_internalPreampOnOff.Value)
                {
                    if (_internalPreampBand.Value.Equals(PreampBand.LowBand))
                    {
                        _macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.InternalLowBand;
                    }
                    else
                    {
                        _macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.InternalHighBand;
                    }
                }
                else
                {
                    _macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
                }

                // Trigger settings use the peak level chosen above, so a fresh ranging result
                // reaches the trigger in the same setup.
                TriggerUtils.SetMacParameters(_macMeas, base.DataDictionary, detectedPeakPowerLevelRFBurstRel);

                // Only CDMA1XEVDO sets EVDO mode, a converted trigger source and the measurement
                // offset. The offset parameter comes from SetMeasureOffset.
                if (_measMode == MeasMode.CDMA1XEVDO)
                {
                    _macMeas.EvdoMode = true;
                    _macMeas.TriggerSource = TriggerUtils.ConvertTriggerSource(base.DataDictionary, _triggerSource);
                    _macMeas.MeasOffset = this._measOffset.Value;
                }

                // Clears the count and the CCDF trace, so no result from the previous setup shows
                // until new data arrives.
                _currentCounts.Value = 0;
                _traceArray[0].Value = new SAListValue<double>(new double[0]);
            }
            _macMeas.Setup();
        }

        /// <summary>
        /// In CDMA1XEVDO mode the acquisition point count is not read here. OnProcessResults copies
        /// it on each result pass instead.
        /// </summary>
        protected override void OnReady()
        {
            _macMeas.SetupCcdfEngine();
            if (_measMode == MeasMode.CDMA1XEVDO)
            {
                return;
            }
            _acquisitionPoints.Value = _macMeas.AcquisitionPoints;
        }

        /// <summary>
        /// Pipelined acquisition follows the base class's suitability flag before each Execute.
        /// </summary>
        protected override void OnAcquisition()
        {
            _macMeas.PipelinedAcqEnabled = base.PipelinedAcqSuitable;
            _macMeas.Execute();
        }

        /// <summary>
        /// Updates the overload message and status bits, then copies the MAC results under
        /// _lockValue and marks them updated. The absolute peak is average power plus the relative
        /// peak: -10 with 8.5 gives -1.5.
        /// </summary>
        protected override void OnProcessResults()
        {
            InputOverloadMessageUtil.PreviewInputOverload(_macMeas.StatusBits, StatusBitsManager, _messageService);
            _statusBitsManager.SetStatusBits(_macMeas.StatusBits);
            lock (_lockValue)
            {
                _currentCounts.Value = _macMeas.CurrentCounts;
                // The Gaussian trace is copied only when its length differs from the stored one. A
                // curve of the same length is not refreshed.
                if (_traceArray[1].Value.Length != _macMeas.GaussTrace.Length)
                {
                    _traceArray[1].Value = ListValueUtil.CopyAndGetSAListValue(_macMeas.GaussTrace, _traceArraySegment[1]);
                }
                _traceArray[0].Value = ListValueUtil.CopyAndGetSAListValue(_macMeas.CcdfTrace, _traceArraySegment[0]);

                // The buffer is resized to the MAC raw length before copying, so a shorter run
                // leaves no stale samples at the end.
                _rawData.Resize(_macMeas.RawData.Length);
                _macMeas.RawData.CopyTo(_rawData, 0, 0, _macMeas.RawData.Length);

                _avgPowDbmValue.Value = _macMeas.AveragePower;
                _avgPowDbmPercent.Value = _macMeas.AveragePowerPercent;
                _tenPerValue.Value = _macMeas.TenPercentPower;
                _onePerValue.Value = _macMeas.OnePercentPower;
                _oneTenthPerValue.Value = _macMeas.OneTenthPercentPower;
                _oneHundredthPerValue.Value = _macMeas.OneHundredthPercetPower;
                _oneThousandthPerValue.Value = _macMeas.OneThousandthPercentPower;
                _tenThousandthPerValue.Value = _macMeas.TenThousandthPercentPower;
                _peakRelValue.Value = _macMeas.PeakResPower;
                _peakAbsValue.Value = _macMeas.AveragePower + _macMeas.PeakResPower;

                // Hook for slot-view processing. It runs inside the result lock, before the
                // results are flagged as updated.
                ProcessSlotView();
                if (this.MeasurementMode == MeasMode.CDMA1XEVDO)
                {
                    _acquisitionPoints.Value = _macMeas.AcquisitionPoints;
                }

                _dirtyMarker.Value = false;
                _resultsUpdated = true;

                // The RF burst relative trigger level is adjusted from the spectrum trace. When
                // the trigger source is Frame, the same adjustment runs with its extra flag set.
                if (TriggerUtils.IsRfBurstRel(DataDictionary))
                {
                    TriggerUtils.AdjustRfBurstRel(_macMeas, DataDictionary, _macMeas.SpectrumTrace);
                }
                if (((IEnumParameter)DataDictionary["TriggerSource"]).Value.Equals(TriggerSource.Frame))
                {
                    TriggerUtils.AdjustRfBurstRel(_macMeas, DataDictionary, _macMeas.SpectrumTrace, true);
                }
            }
        }

        /// <summary>
        /// Additional processing for slot view data
        /// </summary>
        protected virtual void ProcessSlotView()
        {

        }

        /// <summary>
        /// Fills both trace buffers and the raw data with -999, keeping their current lengths. It
        /// restores the default of each scalar result, but sets the absolute peak to -999 directly.
        /// Derived results are reset through InitializeResultsForDerivedMeas before the flags are
        /// updated.
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
            lock (_lockValue)
            {
                _currentCounts.Value = _macMeas.CurrentCounts;
                ListValueUtil.Fill(_traceArraySegment[0], -999);
                _traceArray[0].Value = ListValueUtil.GetSAListValue(_traceArraySegment[0]);
                ListValueUtil.Fill(_traceArraySegment[1], -999);
                _traceArray[1].Value = ListValueUtil.GetSAListValue(_traceArraySegment[1]);
                ListValueUtil.Fill(_rawData, -999);

                _avgPowDbmValue.Value = _avgPowDbmValue.DefaultValue;
                _avgPowDbmPercent.Value = _avgPowDbmPercent.DefaultValue;
                _tenPerValue.Value = _tenPerValue.DefaultValue;
                _onePerValue.Value = _onePerValue.DefaultValue;
                _oneTenthPerValue.Value = _oneTenthPerValue.DefaultValue;
                _oneHundredthPerValue.Value = _oneHundredthPerValue.DefaultValue;
                _oneThousandthPerValue.Value = _oneThousandthPerValue.DefaultValue;
                _tenThousandthPerValue.Value = _tenThousandthPerValue.DefaultValue;
                _peakRelValue.Value = _peakRelValue.DefaultValue;
                _peakAbsValue.Value = -999;
                
                InitializeResultsForDerivedMeas();

                _dirtyMarker.Value = false;
                _resultsUpdated = true;
            }
            base.OnMeasInvalidProcessResults();
        }

        /// <summary>
        /// Hook for derived measurements to reset their own results on an invalid pass. It runs
        /// inside _lockValue.
        /// </summary>
        protected virtual void InitializeResultsForDerivedMeas()
        {
        }

        /// <summary>
        /// Any abort, whatever the previous state, goes straight to the MAC.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            _macMeas.Abort();
        }

        /// <summary>
        /// Translates MAC completion into the state machine's MeasCompleted event. It is subscribed
        /// in ConstructRelationWithMac and removed in Dispose.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            base.SignalMeasControlEv(MeasControlEv.MeasCompleted);
        }

        /// <summary>
        /// Allocates 5001 elements per trace buffer, 16777216 for raw data and ACQ_POINTS_MEM_LIMIT
        /// for each acquisition buffer. It then enables the MAC, rebinds trigger level providers,
        /// empties the buffers and saves the BBIQ range-auto shadow, which ReleaseResources
        /// restores.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            for (int i = 0; i < _traceArraySegment.Length; i++)
            {
                base.AllocSegment(_traceArraySegment[i], 5001);
            }

            base.AllocSegment(_rawData, 16777216);
            base.AllocSegment(_acqMagSqr, ACQ_POINTS_MEM_LIMIT);
            base.AllocSegment(_acqDBm, ACQ_POINTS_MEM_LIMIT);

            _macMeas.Enabled = true;
            _macMeas.PrepareResources();

            BindTriggerLevelsToConstants();

            InitializeArray();
            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);

            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Undoes PrepareResources in reverse order: empties the buffers, disables and releases the
        /// MAC, and restores the BBIQ range-auto state before the base class releases its
        /// resources.
        /// </summary>
        public override void ReleaseResources()
        {
            InitializeArray();
            _macMeas.Enabled = false;
            _macMeas.ReleaseResources();
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
            base.ReleaseResources();
        }

        /// <summary>
        /// Answers a fetch request by DataType index. Iq returns the raw samples widened to double.
        /// CcdfNumber returns ten scalars. The three trace indexes return the stored trace values,
        /// and any other index returns null.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case (int)DataType.Iq:
                    double[] psd = new double[_rawData.Length];
                    for (int i = 0; i < _rawData.Length; i++)
                    {
                        psd[i] = _rawData[i];
                    }
                    return new Keysight.Ccl.Api.UI.ListValue(psd);
                case (int)DataType.CcdfNumber:
                    // Fixed order: average power, its percent, the 10, 1, 0.1, 0.01, 0.001 and
                    // 0.0001 percent powers, the relative peak, and finally target counts.
                    double[] numbers = new double[10];
                    numbers[0] = _avgPowDbmValue.Value;
                    numbers[1] = _avgPowDbmPercent.Value;
                    numbers[2] = _tenPerValue.Value;
                    numbers[3] = _onePerValue.Value;
                    numbers[4] = _oneTenthPerValue.Value;
                    numbers[5] = _oneHundredthPerValue.Value;
                    numbers[6] = _oneThousandthPerValue.Value;
                    numbers[7] = _tenThousandthPerValue.Value;
                    numbers[8] = _peakRelValue.Value;
                    numbers[9] = _targetCounts.Value;
                    return new Keysight.Ccl.Api.UI.ListValue(numbers);
                case (int)DataType.CcdfAllTrace:
                    return _traceArray[0].Value;
                case (int)DataType.GaussianAllTrace:
                    return _traceArray[1].Value;
                case (int)DataType.CcdfRefTrace:
                    return _traceArray[2].Value;
            }
            return null;
        }

        /// <summary>
        /// Accepts an index only from 0 to TRACE_NUM - 1. On top of that, Trace requests reject
        /// CcdfNumber, and Format requests reject Iq and CcdfNumber. Index 3 is rejected for every
        /// command type. Only Iq is reported as complex, and the X magnifier is always 1.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = 1.0;
            isComplex = index == (int)DataType.Iq;
            bool result;
            if (index >= 0 && index < TRACE_NUM)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            if (commandType == CalcDataCommandType.Trace && index == (int)DataType.CcdfNumber)
            {
                result = false;
            }
            if (commandType == CalcDataCommandType.Format)
            {
                if (index == (int)DataType.Iq || index == (int)DataType.CcdfNumber)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs auto attenuation only when AttenParamFactory says it is needed for the current
        /// attenuation settings and the ranging flag. It then clears the enforce flag so the next
        /// setup does not force another pass. Otherwise it returns the stored
        /// DetectedPeakPowerLevelRFBurstRel.
        /// </summary>
        protected double AutoAtten()
        {
            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase"),
                    _elecAttenAvailable.Value, _elecAttenState.Value, _enforceAutoAtten.Value, (PreAdjustAttenMethod)_preAdjustAtten.Value, _internalPreampOnOff.Value, _isAutoRangingEnabled);

            double peakVoltSqr;
            if (autoAttenRequired)
            {
                var attCombType = AttenParamFactory.GetAttenCombinationType(this._elecAttenAvailable.Value, this._elecAttenState.Value,
                    _enforceAutoAtten.Value, (PreAdjustAttenMethod)this._preAdjustAtten.Value);
                peakVoltSqr = this.DoAutoAttenation(attCombType);
                _enforceAutoAtten.Value = false;
            }
            else
            {
                peakVoltSqr = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return peakVoltSqr;
        }

        /// <summary>
        /// Loads the attenuator operation under the data lock, runs Operate without the lock, then
        /// writes the result back under the lock. The enforce flag is still set during this call,
        /// because AutoAtten clears it only after the call returns.
        /// </summary>
        protected double DoAutoAttenation(AttenCombinationType attCombType)
        {
            lock (DataObject.SyncRoot)
            {
                this._autoAttenMop.CentFreq = FreqAdjUtilities.GetRFValue(this._centerFrequency);
                this._autoAttenMop.MAttenInitValue = this._mechAtten.Value;
                this._autoAttenMop.PeakToMeanRatio = this._peakToMeanRatio.Value;
                this._autoAttenMop.AmplitudeAdjustment = GetExtGainValue();
                this._autoAttenMop.IfGainHigh = this._ifGainState.Value;
                this._autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
                this._autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
                this._autoAttenMop.IfBw = this._infoBw.Value;
                this._autoAttenMop.IqAcqTime = 0.01;
                this._autoAttenMop.InfoBw = this._infoBw.Value;
                this._autoAttenMop.AttenCombination = attCombType;
                this._autoAttenMop.IsDitherOn = false;
                this._autoAttenMop.IsPartialCalc = false;
                this._autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
                this._autoAttenMop.RangeType = AttenRangeType.TOI;
                // Peak search uses TOI range, measured peak-to-mean, dither and partial
                // calculation off, an acquisition time of 0.01 and a mixer input level of -12.0.
                this._autoAttenMop.MixerInputLevel = -12.0;
            }

            var attenAndMaxPowerResult = this._autoAttenMop.Operate();

            lock (DataObject.SyncRoot)
            {
                // The computed electrical and mechanical values are stored only when pre-adjust is
                // not Auto or a forced pass was requested. The peak power is returned either way.
                if ((this._preAdjustAtten.Value.Equals(PreAdjustAttenMethod.Auto) == false) || (this._enforceAutoAtten.Value == true))
                {
                    IDoubleParameter autoEAtt = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                    autoEAtt.Value = attenAndMaxPowerResult.EAttenValue;
                    IDoubleParameter autoMAtt = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
                    autoMAtt.Value = attenAndMaxPowerResult.MAttenValue;
                }
            }

            return attenAndMaxPowerResult.PeakPower;
        }

        /// <summary>
        /// Works like AutoAtten for RF input power ranging. The local variables named
        /// _preAdjustAtten and _enforceAutoAtten hide the fields of the same names and are read
        /// fresh from the dictionary.
        /// </summary>
        protected double AutoPowerRanging()
        {
            Hashtable hashTable = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter _preAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter _enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            bool powerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(hashTable, _enforceAutoAtten.Value, (PreAdjustAttenMethod)_preAdjustAtten.Value, _isAutoRangingEnabled);

            double peakPower;
            if (powerRangingRequired)
            {
                peakPower = DoAutoPowerRanging();
                _enforceAutoAtten.Value = false;
            }
            else
            {
                peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return peakPower;
        }

        /// <summary>
        /// Configures the ranging operation for the mode, RF center frequency and info BW under the
        /// global data lock, runs it without the lock, and always stores the peak in
        /// AutoCalcRFInputPowerRange.
        /// </summary>
        private double DoAutoPowerRanging()
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                this._autoPowerRangingMop.GeneralSetup(this._measMode, FreqAdjUtilities.GetRFValue(this._centerFrequency), false, this._infoBw.Value);
                this._autoPowerRangingMop.AcquisitionTime = .01;
                this._autoPowerRangingMop.PowerRangingMode = BriroDor.MAC.PowerRangingMode.PeakTOI;
            }

            var info = this._autoPowerRangingMop.Operate();
            base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange").Value = info.PeakPower;

            return info.PeakPower;
        }

        /// <summary>
        /// Resolution is deferred so both coupled parameters change before a single Resolve.
        /// Coupling posts an advisory message, uncoupling clears the message line, and without a
        /// message service neither happens.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool coupleMode = (option == CoupleType.Couple);
            DependencyResolver.DeferResolve();
            DoCoupleParameters(coupleMode);
            DependencyResolver.Resolve();

            if (_messageService != null)
            {
                if (coupleMode)
                {
                    _messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.INFO_COUPLE_OPTIMIZED));
                }
                else
                {
                    _messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Coupling turns the CF step state and auto IF gain on, and uncoupling turns both off.
        /// Derived classes may couple more parameters.
        /// </summary>
        protected virtual void DoCoupleParameters(bool coupleMode)
        {
            _centerFreqStepState.Value = coupleMode;
            _ifGainAutoMan.Value = coupleMode;
        }

        /// <summary>
        /// Sets the enforce flag before restarting, so the next OnSetup runs a ranging pass even
        /// when pre-adjust settings alone would skip it.
        /// </summary>
        private void OnOptAttenMinClipDataTouched(object sender, EventArgs e)
        {
            _enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        /// <summary>
        /// Does nothing while a state recall is in progress. For SAMS, WiMAXOFDMA, the LTE modes
        /// and NR5G it needs _radioStd. DigitalVideo also needs the bandwidth, and ISDBT also needs
        /// the segment count. If the resolver is already deferred, whoever deferred it resolves;
        /// otherwise the update is wrapped in its own defer and resolve. A restart follows. Other
        /// modes ignore the event.
        /// </summary>
        protected virtual void OnRadioStdValueChanged(object sender, EventArgs e)
        {
            if (ParentApplication.IsStateRecalling)
            {
                return;
            }
            if (_measMode == MeasMode.SAMS || _measMode == MeasMode.WiMAXOFDMA || 
                _measMode == MeasMode.FDDLTEADV || _measMode == MeasMode.TDDLTEADV || _measMode == MeasMode.NR5G)
            {
                if (_radioStd != null)
                {
                    if (_dependencyResolver.IsDeferResolve)
                    {
                        SetRadioStdDependentPresetValues();
                    }
                    else
                    {
                        _dependencyResolver.DeferResolve();

                        SetRadioStdDependentPresetValues();

                        _dependencyResolver.Resolve();
                    }
                    AbortAndRestart();
                }
            }
            else if (_measMode == MeasMode.DigitalVideo)
            {
                if (_radioStd != null && _radioBandwidth != null)
                {
                    if (_dependencyResolver.IsDeferResolve)
                    {
                        SetRadioStdDependentPresetValues();
                    }
                    else
                    {
                        _dependencyResolver.DeferResolve();

                        SetRadioStdDependentPresetValues();

                        _dependencyResolver.Resolve();
                    }
                    AbortAndRestart();
                }
            }
            else if (_measMode == MeasMode.ISDBT)
            {
                if (_radioStd != null && _radioBandwidth != null && _segmentNum != null)
                {
                    if (_dependencyResolver.IsDeferResolve)
                    {
                        SetRadioStdDependentPresetValues();
                    }
                    else
                    {
                        _dependencyResolver.DeferResolve();

                        SetRadioStdDependentPresetValues();

                        _dependencyResolver.Resolve();
                    }
                    AbortAndRestart();
                }
            }
        }

        /// <summary>
        /// Shared handler that restarts on any change of the parameters it is attached to in
        /// Initialize.
        /// </summary>
        protected void EventHandle_AbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Virtual so a derived measurement can react to a radio device change differently. Here it
        /// only restarts.
        /// </summary>
        protected virtual void RadioDeviceValueChanged(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Points the MAC data source, and the IQ acquisition engine when it exists, at the
        /// location and simulation type from the event, then restarts so the next acquisition uses
        /// them.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            var args = (DiagAcqEventArgs)e;
            _macMeas.DataSourceLocationType = args.PhysicsSourceLocationType;
            _macMeas.DataSourceLocation = args.PhysicsSourceLocation;
            _macMeas.DataSourceSimulationType = args.SimulationType;
            if (_commonIQAcq != null)
            {
                _commonIQAcq.Variables["DataSourceLocation"].Value = args.PhysicsSourceLocation;
                _commonIQAcq.Variables["DataSourceLocationType"].Value = args.PhysicsSourceLocationType;
                _commonIQAcq.Variables["DataSourceSimulationType"].Value = args.SimulationType;
            }
            AbortAndRestart();
        }

        /// <summary>
        /// Ignored until resources are prepared, since the buffers exist only after
        /// PrepareResources. It copies the live CCDF buffer into buffer 2 and publishes it as the
        /// reference trace.
        /// </summary>
        public void StoreRefTrace()
        {    
            if (!this.IsPrepared)
                return;
            this._traceArray[2].Value = ListValueUtil.CopyAndGetSAListValue(this._traceArraySegment[0], this._traceArraySegment[2]);
        }

        /// <summary>
        /// Acts only when the event carries SaveRecallTypeArgs. It selects marker 1, reapplies
        /// radio-standard info BW values (SAMS only when a standard other than None is chosen), and
        /// disables frequency offset while the input port is the bypass path.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            var args = e as SaveRecallTypeArgs;
            if (args == null)
            {
                return;
            }

            IIntParameter selectedMarker = base.DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            selectedMarker.Value = 1;

            switch (_measMode)
            {
                case MeasMode.SAMS:
                    if (_radioStd != null && (RadioStandard)_radioStd.Value != RadioStandard.None)
                    {
                        SetRadioStdDependentPresetValues();
                    }
                    break;
                case MeasMode.WiMAXOFDMA:
                case MeasMode.DigitalVideo:
                case MeasMode.ISDBT:
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    SetRadioStdDependentPresetValues();
                    break;
            }
			// Front-End Path Control related parameter in Preset Operation
            if (DataDictionary.Contains("Frequency Offset") && DataDictionary.Contains("Input Port"))
            {
                IFrequencyParameter frequencyOffset = DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                IEnumParameter signalInput = DataDictionary.SafeGet<IEnumParameter>("Input Port");

                frequencyOffset.Enabled = !signalInput.Value.Equals(SignalInput.BypassPath);
            }
        }

        /// <summary>
        /// Maps the current radio standard and profile to an info BW value. _radioStd null returns
        /// with no change, and so does SAMS. A mode not listed in the switch gets 5e6. DigitalVideo
        /// and ISDBT values with no matching case leave the value as it was.
        /// </summary>
        protected virtual void SetRadioStdDependentPresetValues()
        {
            bool isN9029A = LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.NXA_CDMA;
            
            if (_radioStd == null)
            {
                return;
            }
            bool isArbSampleRateAvailable = IFPathStateHelpers.IsArbitrarySampleRateAvailable;
            switch (_measMode)
            {
                case MeasMode.SAMS:
                    break;
                case MeasMode.WiMAXOFDMA:
                    if (_presetProfileWimaxOfdmaIeee802_16e2005 == null || _presetProfileWimaxOfdmaWibro == null)
                    {
                        return;
                    }

                    // 802.16e profiles: BW5Mhz gives 10e6, and every profile from 7 to 25 MHz
                    // gives 25e6. BW28Mhz gives 30e6 only with arbitrary sample rates, otherwise
                    // 25e6. Custom uses the maximum, and an unknown standard gives 25e6.
                    switch ((WimaxOfdmaRadioStandard)_radioStd.Value)
                    {
                        case WimaxOfdmaRadioStandard.WimaxOFDMAStd802_16e:
                            switch ((WimaxOfdmaPredefBW05)_presetProfileWimaxOfdmaIeee802_16e2005.Value)
                            {
                                case WimaxOfdmaPredefBW05.BW1_75Mhz:
                                    _infoBw.Value = 2e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW3_5Mhz:
                                    _infoBw.Value = 5e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW4_38Mhz:
                                    _infoBw.Value = 6.7e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW5Mhz:
                                    _infoBw.Value = 10e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW7Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW8_75Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW10Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW20Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW25Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefBW05.BW28Mhz:
                                    _infoBw.Value = isArbSampleRateAvailable ? 30e6 : 25.0e6;
                                    break;
                                case WimaxOfdmaPredefBW05.Custom:
                                default:
                                    _infoBw.Value = _infoBw.MaxValue;
                                    break;
                            }
                            break;
                        case WimaxOfdmaRadioStandard.WimaxOFDMAStdWibro:
                            switch ((WimaxOfdmaPredefWibro)_presetProfileWimaxOfdmaWibro.Value)
                            {
                                case WimaxOfdmaPredefWibro.BW1_75Mhz:
                                    _infoBw.Value = 6.7e6;
                                    break;
                                case WimaxOfdmaPredefWibro.BW8_75Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefWibro.BW10Mhz:
                                    _infoBw.Value = 25e6;
                                    break;
                                case WimaxOfdmaPredefWibro.Custom:
                                default:
                                    _infoBw.Value = _infoBw.MaxValue;
                                    break;
                            }
                            break;
                        default:
                            _infoBw.Value = 25e6;
                            break;
                    }
                    break;
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    // When the product-family flag is set, the standard's nominal bandwidth is
                    // used, for example 10 MHz gives 10e6. Otherwise wider values apply: 10, 15
                    // and 20 MHz all give 25e6, NB_IoT gives 300e3, and unknown standards give the
                    // maximum.
                    if (isN9029A)
                    {
                        switch ((LteStandards)_radioStd.Value)
                        {
                            case LteStandards.LTE_Std_1_4Mhz:
                                _infoBw.Value = 1.4e6;
                                break;
                            case LteStandards.LTE_Std_3Mhz:
                                _infoBw.Value = 3.0e6;
                                break;
                            case LteStandards.LTE_Std_5Mhz:
                                _infoBw.Value = 5e6;
                                break;
                            case LteStandards.LTE_Std_10Mhz:
                                _infoBw.Value = 10e6;
                                break;
                            case LteStandards.LTE_Std_15Mhz:
                                _infoBw.Value = 15e6;
                                break;
                            case LteStandards.LTE_Std_20Mhz:
                                _infoBw.Value = 20e6;
                                break;
                            case LteStandards.NB_IoT:
                                _infoBw.Value = 200e3;
                                break;
                            default:
                                _infoBw.Value = 20e6;
                                break;
                        }
                    }
                    else
                    {
                        switch ((LteStandards)_radioStd.Value)
                        {
                            case LteStandards.LTE_Std_1_4Mhz:
                                _infoBw.Value = 1.5e6;
                                break;
                            case LteStandards.LTE_Std_3Mhz:
                                _infoBw.Value = 4.0e6;
                                break;
                            case LteStandards.LTE_Std_5Mhz:
                                _infoBw.Value = 6e6;
                                break;
                            case LteStandards.LTE_Std_10Mhz:
                                _infoBw.Value = 25e6;
                                break;
                            case LteStandards.LTE_Std_15Mhz:
                                _infoBw.Value = 25e6;
                                break;
                            case LteStandards.LTE_Std_20Mhz:
                                _infoBw.Value = 25e6;
                                break;
                            case LteStandards.NB_IoT:
                                _infoBw.Value = 300e3;
                                break;
                            default:
                                _infoBw.Value = _infoBw.MaxValue;
                                break;
                        }
                    }
                    break;
                // Digital video: 1.7 MHz gives 1.8e6, 7 and 8 MHz both give 8e6, and 5, 6 and 10
                // MHz map to themselves.
                case MeasMode.DigitalVideo:
                    if (_radioBandwidth != null)
                    {
                        switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)_radioBandwidth.Value)
                        {
                            case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                                _infoBw.Value = 1.8e6;
                                break;
                            case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                                _infoBw.Value = 5e6;
                                break;
                            case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                                _infoBw.Value = 6e6;
                                break;
                            case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                                _infoBw.Value = 8e6;
                                break;
                            case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                                _infoBw.Value = 8e6;
                                break;
                            case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                                _infoBw.Value = 10e6;
                                break;
                        }
                    }
                    break;
                // ISDB-T: 6 MHz gives 6e6 and 7 or 8 MHz give 8e6. ISDBTmm always gives 25e6. Any
                // other standard goes by segment count: 1 segment gives 0.43e6 and 3 give 1.3e6.
                case MeasMode.ISDBT:
                    if ((null != _radioBandwidth) && (null != _segmentNum))
                    {
                        if ((int)ISDBTModeParamStateFactory.enumRadioStd.ISDBT == (int)_radioStd.Value)
                        {
                            switch ((ISDBTModeParamStateFactory.enumRadioBW)_radioBandwidth.Value)
                            {
                                case ISDBTModeParamStateFactory.enumRadioBW.BW_6:
                                    _infoBw.Value = 6e6;
                                    break;
                                case ISDBTModeParamStateFactory.enumRadioBW.BW_7:
                                    _infoBw.Value = 8e6;
                                    break;
                                case ISDBTModeParamStateFactory.enumRadioBW.BW_8:
                                    _infoBw.Value = 8e6;
                                    break;
                            }
                        }
                        else if (ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm == (ISDBTModeParamStateFactory.enumRadioStd)_radioStd.Value)
                        {
                            _infoBw.Value = 25e6;
                        }
                        else
                        {
                            switch ((ISDBTModeParamStateFactory.enumSegNum)_segmentNum.Value)
                            {
                                case ISDBTModeParamStateFactory.enumSegNum.Seg_1:
                                    _infoBw.Value = 0.43e6;
                                    break;
                                case ISDBTModeParamStateFactory.enumSegNum.Seg_3:
                                    _infoBw.Value = 1.3e6;
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    _infoBw.Value = 5e6;
                    break;
            }
        }

        /// <summary>
        /// Indexer lookups with 'as', so a missing or differently typed gain parameter stays null.
        /// GetExtGainValue and InitializeExtGainEvents check each one before use.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            _extGainPreamp = (this.DataDictionary["ExtGainPreampDb"]) as IRelativeAmplitudeParameter;
            _extGainMS = (this.DataDictionary["ExtGainMsDb"]) as IRelativeAmplitudeParameter;
            _extGainBTS = (this.DataDictionary["ExtGainBtsDb"]) as IRelativeAmplitudeParameter;
            _extGainValueSelection = (this.DataDictionary["ExternalGainValueSelection"]) as IEnumParameter;
        }

        /// <summary>
        /// Returns the gain of the selected source: amplifier, BTS, or MS for any other selection.
        /// It returns 0 when there is no selection parameter or the selected gain parameter is
        /// missing.
        /// </summary>
        protected double GetExtGainValue()
        {
            if (_extGainValueSelection != null)
            {
                switch ((ExtGain)(_extGainValueSelection.Value))
                {
                    case ExtGain.GainInAmplifier:
                        {
                            if (_extGainPreamp == null)
                            {
                                return 0;
                            }
                            return _extGainPreamp.Value;
                        }

                    case ExtGain.GainOutBts:
                        {
                            if (_extGainBTS == null)
                            {
                                return 0;
                            }
                            return _extGainBTS.Value;
                        }

                    default:
                        {
                            if (_extGainMS == null)
                            {
                                return 0;
                            }
                            return _extGainMS.Value;
                        }
                }
            }

            return 0;
        }

        /// <summary>
        /// Subscribes only when the selection parameter exists, which the three handlers below
        /// depend on because they read its value.
        /// </summary>
        private void InitializeExtGainEvents()
        {
            if (_extGainValueSelection != null)
            {
                if (_extGainPreamp != null)
                {
                    _extGainPreamp.ValueChanged += ExtGainPreamp_ValueChanged;
                }

                if (_extGainMS != null)
                {
                    _extGainMS.ValueChanged += ExtGainMs_ValueChanged;
                }

                if (_extGainBTS != null)
                {
                    _extGainBTS.ValueChanged += ExtGainBts_ValueChanged;
                }
            }
        }

        /// <summary>
        /// Restarts only when the changed gain is the one currently selected. Editing an unselected
        /// gain has no effect on the running measurement.
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(_extGainValueSelection.Value) == ExtGain.GainInAmplifier)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(_extGainValueSelection.Value) == ExtGain.GainOutMs)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(_extGainValueSelection.Value) == ExtGain.GainOutBts)
            {
                AbortAndRestart();
            }
        }

        /// <summary>
        /// Re-enables the electrical attenuation state and restores the CF UI limits before preset
        /// values are applied.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter elecAttState = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            elecAttState.Enabled = true;
            
            ResetDynamicLimits();
        }

        /// <summary>
        /// Renames the CCDF-specific marker keys in recalled data to the common marker keys before
        /// the base class reads them. Marker trace indexes are moved up by one first, so a stored 0
        /// becomes 1.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            ResetDynamicLimits();

            SwapKey(data, "CcdfMarkerAbsXPosition", "MarkerAbsX");
            SwapKey(data, "CcdfMarkerType", "MarkerTypeEnum");
            if (data.Contains("CcdfMarkerTrace"))
            {
                object[] array = (object[])data["CcdfMarkerTrace"];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (int)array[i] + 1;
                }
            }
            SwapKey(data, "CcdfMarkerTrace", "MarkerTraceEnum");
            SwapKey(data, "CcdfMarkerRefTrace", "ReferenceTo");
            SwapKey(data, "CcdfMarkerState", "MarkerState");
            SwapKey(data, "CcdfSelectedMarker", "SelectedMarker");
            SwapKey(data, "CcdfMarkerCoupling", "CoupleMarkers");
            SwapKey(data, "CcdfIsAnyMarkerOn", "IsAnyMarkerOn");
            base.RecallingState(data);
        }

        /// <summary>
        /// Resets the CF UI minimum and maximum to the current hardware clip limits from ActiveDB.
        /// Nothing changes when no CF UI parameter is registered.
        /// </summary>
        private void ResetDynamicLimits()
        {
            if (DataDictionary.Contains("Center Frequency UI"))
            {
                InputFreqSetParameter centerFrequencyUI = DataDictionary.SafeGet<InputFreqSetParameter>("Center Frequency UI");
                ActiveDatabase db = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");

                double currCfHwClipMin = (double)db["CurrentCfHwClipMin"];
                double currCfHwClipMax = (double)db["CurrentCfHwClipMax"];

                FreqAdjUtilities.SafeSetMinMaxValue(centerFrequencyUI, currCfHwClipMin, currCfHwClipMax);
            }
        }

        /// <summary>
        /// Moves the value to the new key and removes the old one. An existing entry under the new
        /// key is overwritten, and a missing old key leaves the table unchanged.
        /// </summary>
        private void SwapKey(Hashtable data, string oldKey, string newKey)
        {
            if (data.Contains(oldKey))
            {
                data[newKey] = data[oldKey];
                data.Remove(oldKey);
            }
        }

        /// <summary>
        /// Converts each linear value to 10·log10(x) plus the input's volts-squared-to-dBm offset.
        /// An input of 0.01 gives -20 plus the offset, a zero gives negative infinity and a
        /// negative value gives NaN. The output is resized to the input length.
        /// </summary>
        protected void ConvertWattToDBm(ArraySegmentEx<float> input, ref ArraySegmentEx<double> output)
        {
            double voltsSqDbm = IoUtils.GetVoltsSqToDbmForInput();

            output.Resize(input.Length);
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = 10 * Math.Log10(input[i]) + voltsSqDbm;
            }
        }

        /// <summary>
        /// Float variant of the same conversion. The log is computed in double and narrowed to
        /// float before the float offset is added.
        /// </summary>
        protected void ConvertWattToDBm(ArraySegmentEx<float> input, ref ArraySegmentEx<float> output)
        {
            float voltsSqDbm = IoUtils.GetVoltsSqToDbmForInputAsFloat();

            output.Resize(input.Length);
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (float)(10 * Math.Log10(input[i])) + voltsSqDbm;
            }
        }

        /// <summary>
        /// Refreshes the valid microwave path settings from the implemented-path table whenever the
        /// measurement becomes active again.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            Hashtable impMicrowavePath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, impMicrowavePath);
        }

		#region Virtual members

        /// <summary>
        /// Fallback info BW default of 5e6. The platform database argument is not used in this
        /// class. It is called from InitializeDataObjects during construction, so an override must
        /// not depend on derived constructor state.
        /// </summary>
        protected virtual double GetInfoBwDefault(Hashtable platformDB)
        {
            return 5e6;
        }

        #endregion

    }
}
