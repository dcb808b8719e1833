/*
 * Runs audio measurements as a state-machine measurement built around one audio MAC object. Setup
 * copies filter, range and input settings into the MAC, acquisition executes it, and its Completed
 * event feeds averaging, ratio/reference conversion and the results signal. Parameters are fetched
 * by key from the shared data dictionary, and a dependency resolver locked on DataObject.SyncRoot
 * links the filter, range and ratio settings. ConstructRelationWithMac must run before resources
 * are prepared, before setup and before any getter, because all of them dereference _audioMac. A
 * separate blocking gain/Vrms request reuses the same MAC and keeps its result out of averaging.
 */
using BriroDor.Measurements.VSA;
using BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.Audio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    using Agilent.Physics;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.Instrument.Shared;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using Agilent.SAPhysics.MMRXInputDigitizer;
    using BriroDor.Serialize;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using Agilent.TMFramework;
    using global::Common.DR;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.NativeMemory.Arrays;
    using Keysight.SA.Data;
    using LOG = Xsa.Measurement.Core;
    
    public abstract class AudioMeasurement : BriroDor.Application.MeasurementBase
    {
        /// <summary>
        /// Upper bound for the averaging count; InitAverageSCPI applies it as MaxValue.
        /// </summary>
        public const int MAX_AVER_NUM = 8192;
        /// <summary>
        /// Hardware ceiling in Hz. Low-pass filter choices above it are disabled while the
        /// measurement runs.
        /// </summary>
        public const double MAX_LOW_PASS_FILTER_FREQ = 275e3;
        /// <summary>
        /// Records which low-pass entries Start disabled, so that Stop re-enables exactly those
        /// entries.
        /// </summary>
        protected List<EnumMemberInfo> _disabledLpfEnumList;
        protected BriroDor.MAC.Audio _audioMac;
        AudioAveraging _audioAveraging;
        /// <summary>
        /// OnMacCompleted signals this event for a gain/Vrms run, and DoVrmsRequest blocks on it.
        /// </summary>
        AutoResetEvent m_vrmsAutoReset = new AutoResetEvent(false);

        public AudioConversionHandler AudioConversionHandler { get; set; }
        /// <summary>
        /// Reset to 0 in OnSetup and incremented on every MAC completion, gain/Vrms runs included.
        /// </summary>
        public int NumOfMacComplete { get; private set; }
        
        protected IEnumParameter<DisplayMode> _displayMode;

        protected IEnumParameter<LowPassFilter> _lowPassFilter;
        protected IEnumParameter<HighPassFilter> _highPassFilter;
        protected IEnumParameter<BandPassFilter> _bandPassFilter;
        protected IEnumParameter<MmrDeEmphasis> _deEmphasis;
        protected IEnumParameter<AudioRange> _audioRange;
        protected IBooleanParameter _audioInputRanging;
        protected IIntParameter _decimation;
        private IBooleanParameter _dcPathState;
        /// <summary>
        /// Holds the input selected before Start forced audio mono, so that Stop can put it back.
        /// </summary>
        private SignalInput _prevSignalInput;

        protected IFrequencyParameter _audioFreq;
        protected IAmplitudeParameter _audioLevel;
        protected IDoubleParameter _audioDist;
        protected IDoubleParameter _audioSinad;

        protected IDoubleParameter _audioRatioFreq;
        protected IDoubleParameter _audioRatioLevel;
        protected IDoubleParameter _audioRatioDist;
        protected IDoubleParameter _audioRatioSinad;

        private static bool _dataFromFile = false;

        private IBooleanParameter _bebopLogState;

        /// <summary>
        /// Supplies the values for the read/fetch callback registered in Initialize; each subclass
        /// chooses what each index returns.
        /// </summary>
        public abstract ListValue UpdateMeasReadFetchData(int index);

        public AudioMeasurement(string name, IApplication parent, LOG.IMeasConfig measConfig, string scpiName, string displayName)
            : base(name, parent, measConfig)
        {
            this.ScpiName = scpiName;
            this.DisplayName = displayName;
        }

        /// <summary>
        /// The MAC is disposed only on the disposing path, but the field is nulled on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)                                     
        {
            if (disposing)
            {
                if (_audioMac != null)
                    _audioMac.Dispose();
            }
            _audioMac = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The state factories are added with the data dictionary before the resolver and
        /// InitCommonDataObjects look up parameters by key. The serializer comes last because its
        /// data lambda reads _audioMac lazily.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            CreateStateFactories();
            InitAverageSCPI();
            InitializeDR();
            InitCommonDataObjects();

            _measReadFetch = new MeasReadFetch(this.ScpiName, 1, true, UpdateMeasReadFetchData);

            SetSerializerBase();
        }

        void InitializeDR()
        {
            // Sharing DataObject.SyncRoot as the resolver lock means dependency resolution and
            // data object access take the same lock.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            DependencyResolver.TracingOff();
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "LPFilter", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "HPFilter", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "BPFilter", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Deemphasis", false));
            DependencyResolver.Add(new AudioRangeDepInfo(_dataDictionary, this));
            DependencyResolver.Add(new RatioRefDepInfo(_dataDictionary));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "AudioDcPath", false));
            DependencyResolver.Add(new RatioModeDepInfo(_dataDictionary));
            // A change to any key listed in GetAbortAndRestartSuperiorKeys is handed to this
            // restart dependency.
            DependencyResolver.Add(new AudioAbortAndRestartDepInfo(this, GetAbortAndRestartSuperiorKeys()));
            DependencyResolver.Init();
        }
        string[] GetAbortAndRestartSuperiorKeys()
        {
            return new string[]
            {
                "LPFilter",
                "HPFilter",
                "BPFilter",
                "Deemphasis",
                "AudioDcPath"
            };
        }
        /// <summary>
        /// Creates the MAC under the name appName + "." + _name, for example "App.AUDL". It
        /// subscribes OnMacCompleted and hands the MAC both a double and a float array manager plus
        /// the physics host and server.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory gyro = MacMetaFactory.Create();
            _audioMac = (BriroDor.MAC.Audio)gyro.CreateMeasurement("BriroDor.MAC.Audio", appName + "." + _name, "MeasScience");
            _audioMac.Completed += OnMacCompleted;
            _audioMac.SetArrayManagerMac(GetArrayManagerMac<double>());
            _audioMac.SetArrayManagerMac(GetArrayManagerMac<float>());
            IPhysicsRequestFactories physicsRequestFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            _audioMac.PhysicsServerLocation = physicsRequestFactory.HostName;
            _audioMac.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            _audioMac.Initialize(null);

            // Selects the MAC flow from the short name; "AUDD" and "AUDS" both choose the
            // distortion flow. Any other name leaves CurrentMeasurement as the MAC set it.
            switch (_name)
            {
                case "AUDF":                    
                    _audioMac.CurrentMeasurement = BriroDor.MAC.Audio.MeasFlow.MeasAudioFreq;
                    break;
                case "AUDL":                    
                    _audioMac.CurrentMeasurement = BriroDor.MAC.Audio.MeasFlow.MeasAudioLevel;
                    break;
                case "AUDD":                    
                    _audioMac.CurrentMeasurement = BriroDor.MAC.Audio.MeasFlow.MeasAudioDistortion;
                    break;
                case "AUDS":
                    _audioMac.CurrentMeasurement = BriroDor.MAC.Audio.MeasFlow.MeasAudioDistortion;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The manager is disposed at the end of the using block, after all five factories have
        /// been added.
        /// </summary>
        protected void CreateStateFactories()
        {
            using (StateFactoryManager manager = new StateFactoryManager(_dataDictionary, this.ScpiExtender))
            {
                manager.Add(new DiagnosticsStateFactory(this.DataDictionary, this));
                manager.Add(new AudioInputStateFactory(this.DataDictionary));
                manager.Add(new AudioAmptdStateFactory(this.DataDictionary, this.ScpiName));
                manager.Add(new FilterStateFactory(this.DataDictionary, this.ScpiName));
                manager.Add(new ResultStateFactory(this.DataDictionary, this.ScpiName));

            }
        }

        /// <summary>
        /// Binds averaging type, state and count to SCPI paths built from ScpiName. For "AUDLevel"
        /// the count path is "[:SENSe]:AUDLevel:AVERage:COUNt". The count is limited to
        /// 1..MAX_AVER_NUM and starts at 25.
        /// </summary>
        protected void InitAverageSCPI()
        {
            _averageMode.Value = _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.SaveRecallType = 22;
            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TYPE");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TYPE");

            _averageState.Value = _averageState.DefaultValue = false;
            _averageState.SaveRecallType = 22;
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");

            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.FormatString = "{0:G}";
            _averageNumber.MaxValue = MAX_AVER_NUM;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 25;
            _averageNumber.Value = _averageNumber.DefaultValue;
            _averageNumber.SaveRecallType = 22;

            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
        }

        protected void InitCommonDataObjects()
        {
            _lowPassFilter = this.DataDictionary.SafeGet<IEnumParameter<LowPassFilter>>("LPFilter");
            _highPassFilter = this.DataDictionary.SafeGet<IEnumParameter<HighPassFilter>>("HPFilter");
            _bandPassFilter = this.DataDictionary.SafeGet<IEnumParameter<BandPassFilter>>("BPFilter");
            _deEmphasis = this.DataDictionary.SafeGet<IEnumParameter<MmrDeEmphasis>>("Deemphasis");
            _audioRange = this.DataDictionary.SafeGet<IEnumParameter<AudioRange>>("AudioRange");
            _audioInputRanging = this.DataDictionary.SafeGet<IBooleanParameter>("AudioInputRanging");
            _dcPathState = this.DataDictionary.SafeGet<IBooleanParameter>("AudioDcPath");
            _decimation = this.DataDictionary.SafeGet<IIntParameter>("Decimation");
            _bebopLogState = this.DataDictionary.SafeGet<IBooleanParameter>("BebopLogState");

            _audioFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("AudioFreq");
            _audioLevel = this.DataDictionary.SafeGet<IAmplitudeParameter>("AudioLevel");
            _audioDist = this.DataDictionary.SafeGet<IDoubleParameter>("AudioDist");
            _audioSinad = this.DataDictionary.SafeGet<IDoubleParameter>("AudioSinad");

            _audioRatioFreq = this.DataDictionary.SafeGet<IDoubleParameter>("AudioRatioFreq");
            _audioRatioLevel = this.DataDictionary.SafeGet<IDoubleParameter>("AudioRatioLevel");
            _audioRatioDist = this.DataDictionary.SafeGet<IDoubleParameter>("AudioRatioDist");
            _audioRatioSinad = this.DataDictionary.SafeGet<IDoubleParameter>("AudioRatioSinad");

            // Registers DoDeferResolveAction under "DeferResolveAction", so other data objects can
            // run a batch of changes with resolution held until the batch ends.
            this.DataDictionary.Add("DeferResolveAction", (Action<Action>)DoDeferResolveAction);
            
            // The conversion handler is built from the same averaging instance that OnMacCompleted
            // fills, so ratio and reference values come from averaged results.
            _audioAveraging = new AudioAveraging(this.DataDictionary);
            this.AudioConversionHandler = new AudioConversionHandler(this.DataDictionary, _audioAveraging, ScpiName);
            _displayMode = this.DataDictionary.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
        }
        public void SetSerializerBase()
        {
            // These keys name the top-level items passed to the audio serializer.
            string[] listOfTopLevel = { "AudioFreq", "AudioLevel",
                                        "AudioDist", "AudioSinad",
                                        "LPFilter", "HPFilter",
                                        "BPFilter", "Deemphasis",
                                        "AudioRange", "AudioInputRanging",
                                        "AudioDcPath"};
            // The acquisition data is passed as a lambda, so the serializer reads
            // _audioMac.AudioAcqData when it serializes rather than when it is built.
            var audioSR = new AudioTraceSerializer(DataObject.SyncRoot, listOfTopLevel, (DataDictionary)this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName,
                                                        this.ScpiName, () => _audioMac.AudioAcqData);
            this.DataSerializers.Add(DataContainerType.Audio, audioSR);
        }
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            if (theTree != null)
                MmemScpiHandler.AddScpiMmemNode(theTree);
        }

        /// <summary>
        /// Start disables the low-pass entries the hardware cannot use, then saves the current
        /// input and forces audio mono.
        /// </summary>
        public override void Start()
        {
            base.Start();
            DisableLPFilterEnum();
            _prevSignalInput = _inputSignal.Value; // Save the current signal input
            _inputSignal.Value = SignalInput.AUDIOMONO;
        }

        public override void Stop()
        {
            EnableLPFilterEnum();
            // The saved input is restored only while an audio input is still selected; if the
            // input was changed to a non-audio one during the run, that choice is kept.
            if (_inputSignal.Value == SignalInput.AUDIOMONO || _inputSignal.Value == SignalInput.AUDIOSTEREO)
                _inputSignal.Value = _prevSignalInput;
            base.Stop();
        }

        /// <summary>
        /// The base resources are prepared before the MAC is enabled, and ReleaseResources works in
        /// the opposite order.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _audioMac.Enabled = true;
            _audioMac.PrepareResources();
        }

        public override void ReleaseResources()
        {
            _audioMac.Enabled = false;
            _audioMac.ReleaseResources();
            base.ReleaseResources();
        }

        private void DisableLPFilterEnum()
        {
            // For each entry above 275 kHz, if it is the current selection the value first drops
            // to Off, and only then is the entry disabled, so the parameter never keeps a disabled
            // value. The object casts make this a reference comparison.
            _disabledLpfEnumList = AudioUtils.GetLpfEnumsAboveHwMax(MAX_LOW_PASS_FILTER_FREQ, _lowPassFilter);
            foreach (EnumMemberInfo emi in _disabledLpfEnumList)
            {
                if ((object)_lowPassFilter.GetEnumMemberInfo(_lowPassFilter.Value) == (object)emi)
                    _lowPassFilter.Value = LowPassFilter.Off;

                emi.Enabled = false;
            }
        }

        private void EnableLPFilterEnum()
        {
            // If no enums were disabled
            if (_disabledLpfEnumList == null)
            {
                // When Start has never recorded a list, every LowPassFilter member is enabled
                // rather than none.
                foreach (LowPassFilter lpf in Enum.GetValues(typeof(LowPassFilter)))
                    _lowPassFilter.GetEnumMemberInfo(lpf).Enabled = true;
            }
            else
            {
                foreach (EnumMemberInfo enumMemberInfo in _disabledLpfEnumList)
                    enumMemberInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the completion count and the averaging counter. In NORMAL display mode it also
        /// marks the reference value invalid, so a run in that mode does not reuse an earlier
        /// reference.
        /// </summary>
        protected override void OnSetup()
        {
            NumOfMacComplete = 0;
            _audioAveraging.ClearCounter();
            if (_displayMode.Value == DisplayMode.NORMAL)
                AudioConversionHandler.HasValidRefValue = false;

            if (_dataFromFile)
            {
                _audioMac.DataSourceLocationType = AudioAcquisition.DataSourceLocationType;
            
                _audioMac.DataSourceLocation = "simdata.txt";

                int nPoints = 0;
                string fileLocation = Directory.GetCurrentDirectory() + "\\" + _audioMac.DataSourceLocation;
                using (StreamReader sr = File.OpenText(fileLocation))
                {
                    nPoints = Convert.ToInt32(sr.ReadLine());
                }
                _audioMac.NumPoints = nPoints - 1;

                _audioMac.DataFormat = AudioAcquisition.DataFormat;
            
                _audioMac.SamplingRate = 625000d;
                
                _audioMac.EstimatedFreq = 200000d;
            }
            else
            {
                SetupPhysicsForEstimatedFreq();
            }

            float lpfVal = 0;
            // Each helper returns the filter on/off state and writes the bandwidth or time
            // constant through the ref argument. An off filter therefore still sends the value the
            // helper left in the variable.
            _audioMac.LowPassFilterState = AudioUtils.GetLpfValue(_lowPassFilter.Value, ref lpfVal);
            _audioMac.LowPassFilterBW = lpfVal;

            float hpfVal = 0;
            _audioMac.HighPassFilterState = AudioUtils.GetHpfValue(_highPassFilter.Value, ref hpfVal);
            _audioMac.HighPassFilterBW = hpfVal;

            _audioMac.BandPassFilterType = AudioUtils.GetBpfBebopTypeNumber(_bandPassFilter.Value);

            float deepVal = 0;
            _audioMac.DeEmphasisState = AudioUtils.GetDeEmphasisValue(_deEmphasis.Value, ref deepVal);
            _audioMac.DeEmphasisTao = deepVal;

            // Setup is called only after every field has been copied, so the MAC is configured
            // with this run's values.
            _audioMac.BebopLogOn = _bebopLogState.Value;
            _audioMac.Setup();
        }
        protected override void OnAcquisition()
        {
            _audioMac.Execute();
        }

        protected override void OnProcessResults()
        {
            // Resolution is deferred while the range is overwritten with the gain the MAC actually
            // used, so dependents resolve once at Resolve.
            DependencyResolver.DeferResolve();
            this._audioRange.Value = AudioUtils.GetAudioRangeFromPhysicsRange(_audioMac.GainSetting);
            DependencyResolver.Resolve();
            // Decimation is read back from the MAC after resolution and is not set by the user.
            this._decimation.Value = _audioMac.RequestedDecimation;
        }

        protected override void OnAbort(StateMachine.MeasStateMachine.MeasState lastState)
        {
            _audioMac.Abort();
        }

        protected virtual void OnMacCompleted(object sender, EventArgs e)        
        {
            NumOfMacComplete++;
            // A gain/Vrms request wakes DoVrmsRequest, which is waiting, and its result is kept
            // out of averaging and results signalling.
            if (_audioMac.MeasurementMode == MMRXInputMeasurementMode.GetSetTheGain)
            {
                m_vrmsAutoReset.Set();
                return;
            }

            // Frequency, level and distortion are passed as raw MAC values, while SINAD is passed
            // already converted to dB. The reference and ratio are assigned from the updated
            // averages before results are signalled.
            _audioAveraging.DoAverage(GetFrequencyResultFromBebop(), GetLevelResultFromBebop(), GetDistortionResultFromBebop(), GetSinadDbResult());
            AudioConversionHandler.AssignInitRefValue();
            AudioConversionHandler.AssignRatioValue();

            SignalMeasControlEv(MeasControlEv.IQStartResults);
        }

        public override void Abort()
        {
            base.Abort();
        }

        /// <summary>
        /// Configures a physics-server capture of 32768 points at decimation 1, using the current
        /// range, autorange and DC-coupling settings.
        /// </summary>
        void SetupPhysicsForEstimatedFreq()
        {
            _audioMac.DataSourceLocationType = LocationType.PhysicsServer;
            _audioMac.MeasurementMode = MMRXInputMeasurementMode.MeasureEstimatedFreq;
            _audioMac.RequestedDecimation = 1;
            _audioMac.NumPoints = 32768;
            _audioMac.GainSetting = AudioUtils.GetPhyAudioRange(_audioRange.Value);
            _audioMac.AudioAutorangeOn = _audioInputRanging.Value;
            _audioMac.AudioDCCoupled = _dcPathState.Value;

            // InputMode is written only for the two audio inputs; for any other input the MAC
            // keeps its previous mode.
            if (_inputSignal.Value == SignalInput.AUDIOMONO || _inputSignal.Value == SignalInput.AUDIOSTEREO)
                _audioMac.InputMode = _inputSignal.Value == SignalInput.AUDIOMONO ? MMRXInputMode.AudioMonoInput : MMRXInputMode.AudioStereoInput;
        }

        /// <summary>
        /// Maps the gain enum to an audio range, and any unlisted gain falls back to M25. It then
        /// runs the blocking request and returns two values: measured Vrms, then DC offset.
        /// </summary>
        public ListValue GetVrmsFromPhysics(AudioGain gainSetting, int calibrationOn)
        {
            AudioRange ar = AudioRange.M25;
            switch (gainSetting)
            {
                case AudioGain.Low25:
                    ar = AudioRange.M25;
                    break;
                case AudioGain.High024:
                    ar = AudioRange.PN024;
                    break;
                case AudioGain.High254:
                    ar = AudioRange.P0254;
                    break;
                case AudioGain.High22:
                    ar = AudioRange.P022;
                    break;
                case AudioGain.High424:
                    ar = AudioRange.P4224;
                    break;
                default:
                    ar = AudioRange.M25;
                    break;
            }
            DoVrmsRequest(ar, calibrationOn);
            return new ListValue(new double[] { _audioMac.MeasuredVrms, _audioMac.MeasuredDcOffset });
        }
        /// <summary>
        /// Prepares resources if they are not already prepared, and aborts the running measurement
        /// with SkipInitiate set. It then runs one gain-mode MAC cycle and waits, with no timeout,
        /// for OnMacCompleted to signal. Afterwards it restores estimated-frequency mode and mono
        /// input, and releases resources only if it prepared them itself.
        /// </summary>
        public void DoVrmsRequest(AudioRange gain, int calibrationOn)
        {
            bool wasPrepared = true;

            if (!this.IsPrepared)
            {
                wasPrepared = false;
                this.PrepareResources();
            }

            _measSM.SkipInitiate = true;
            this.Abort();

            _audioMac.MeasurementMode = MMRXInputMeasurementMode.GetSetTheGain;            
            _audioMac.GainSetting = AudioUtils.GetPhyAudioRange(gain);
            // A calibrationOn value of exactly 1 selects the calibration input; any other value
            // selects audio mono.
            _audioMac.InputMode = calibrationOn == 1 ? MMRXInputMode.CalibrationInput : MMRXInputMode.AudioMonoInput;
            _audioMac.Setup();
            _audioMac.Execute();
            m_vrmsAutoReset.WaitOne();            

            _audioMac.MeasurementMode = MMRXInputMeasurementMode.MeasureEstimatedFreq;
            _audioMac.InputMode = MMRXInputMode.AudioMonoInput;
            _measSM.SkipInitiate = false;
            if (!wasPrepared)
            {
                ReleaseResources();
            }
        }
        
        /// <summary>
        /// Runs the action between DeferResolve and Resolve, so dependents are resolved once after
        /// all of its changes.
        /// </summary>
        public void DoDeferResolveAction(Action action)
        {
            DependencyResolver.DeferResolve();
            action.Invoke();
            DependencyResolver.Resolve();
        }

        public float GetFrequencyResultFromBebop()
        {
            return _audioMac.AudioFrequencyCounter;
        }

        public float GetLevelResultFromBebop()
        {
            return _audioMac.AudioLevel;
        }

        public float GetDistortionResultFromBebop()
        {
            return _audioMac.AudioDistortion;
        }

        public float GetSinadResultFromBebop()
        {
            return _audioMac.AudioSINAD;
        }
        
        /// <summary>
        /// Converts linear SINAD to dB: 100 gives 20 × log10(100) = 40 dB. A negative input gives
        /// NaN, which is reported as -999. Zero gives negative infinity, which is returned
        /// unchanged.
        /// </summary>
        public float GetSinadDbResult()
        {
            float result = (float)(20 * Math.Log10(_audioMac.AudioSINAD));
            if (float.IsNaN(result))
            {
                result = -999f;
            }
            
            return result;
        }

        /// <summary>
        /// Linear to dB with 20 × log10, for example 10 gives 20 dB; it is the inverse of
        /// GetRatioResult.
        /// </summary>
        public double GetDbResult(double input)
        {
            return 20 * Math.Log10(input);
        }

        /// <summary>
        /// dB back to linear with 10^(x/20): 40 dB gives 100.
        /// </summary>
        public double GetRatioResult(double input)
        {
            //log = 20*log10(lin)
            return Math.Pow(10, input / 20);
        }

        public bool GetAdcOverRange()
        {
            return _audioMac.ADCOverload;
        }

        public bool GetFirOutOfRange()
        {
            return _audioMac.FIROutOfRange;
        }

        public bool GetSigLow()
        {
            return _audioMac.SigLow;
        }

        public bool GetSigHi()
        {
            return _audioMac.SigHi;
        }

        public BriroDor.MAC.Audio.MeasFlow GetCurrentMeas()
        {
            return _audioMac.CurrentMeasurement;
        }

        public int GetNumOfPoints()
        {
            return _audioMac.NumPoints;
        }

        /// <summary>
        /// Returns the parameter value, which OnProcessResults copies from the MAC after each run.
        /// </summary>
        public int GetDecimation()
        {
            return _decimation.Value;
        }

        public double GetSamplingRate()
        {
            return _audioMac.SamplingRate;
        }

        public float GetCaptureTime()
        {
            return _audioMac.CaptureTime;
        }

        public bool GetAutorangeState()
        {
            return _audioMac.AudioAutorangeOn;
        }

        public GainRangeSetting GetMacAudioRange()
        {
            return _audioMac.GainSetting;
        }

        public MMRXInputMeasurementMode GetMacMeasMode()
        {
            return _audioMac.MeasurementMode;
        } 

        public int GetBebopWarning()
        {
            return _audioMac.BebopWarning;
        }

        public int GetBebopInitWarning()
        {
            return _audioMac.BebopInitWarning;
        }

        /// <summary>
        /// Returns the count held by the averaging object, which OnSetup resets to 0 through
        /// ClearCounter.
        /// </summary>
        public int GetAudioAverageCounter()
        {
            return _audioAveraging.AvgCounter;
        }
    } 
}    
