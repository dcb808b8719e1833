/*
 * Keeps the analyzer's sweep time parameter consistent with the frequency span, bandwidths,
 * detectors, gating, source tracking and input path settings listed as superiors, and decides
 * whether the current setting is uncalibrated or out of range. FirstChange and Adjust first apply
 * the zero-span and sweep-type transitions. They then ask a SweepTimeRule for the auto sweep time,
 * either writing it into the sweep time parameter or comparing the user's value against it, and
 * update the estimate parameter. Status bits are raised and cleared through the message service.
 * Private flags remember which bit this object has set, so repeated non-forced calls send nothing
 * new.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.GPSA.Rules;
using BriroDor.Measurements;
using BriroDor.Measurements.Rtsa;
using Agilent.SAPhysics.ExternalMixing;
using BriroDor.Application.ResourceCatalog.files.Common;
using Agilent.SAPhysics;
using BriroDor.InstInterfaces;
using Agilent.Physics;
namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency node for the "Sweep Time" entry. The base class receives that entry as its
    /// external object, and every write to the sweep time goes through it.
    /// </summary>
    public class SweepTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Dependency types whose changes feed into the sweep time; the one-argument constructor
        /// passes this list to the base.
        /// </summary>
        private static Type[] _superiors = { 
            typeof(StartDepInfo),typeof(StopDepInfo),typeof(SpanDepInfo),
            typeof(ZeroSpanDepInfo), typeof(RbwDepInfo), typeof(RbwShapeDepInfo), typeof(WideBandwidthDepInfo), typeof(VbwDepInfo), typeof(AverageTypeDepInfo),
            typeof(SweepPointsDepInfo),typeof(DetectorDepInfo), typeof(TraceMathTypeDepInfo),typeof(TraceUpdateDepInfo), 
            typeof(SweepTypeHWDepInfo), typeof(SweepTimeAutoDepInfo),typeof(SweepTimeAutoRuleDepInfo), typeof(SweepTimeFftDepInfo),
            typeof(PhaseNoiseOptDepInfo),typeof(PresetEventDepInfo),
            typeof(GateMethodDepInfo), typeof(GateStateDepInfo), typeof(GateDelayDepInfo), typeof(GateMinFastDepInfo), typeof(GateControlDepInfo),
            typeof(EscTrackingEnabledDepInfo), typeof(SourceTriggerTypeDepInfo), typeof(RFPreselectorDepInfoSA), typeof(RFPreselBandLockDepInfo), 
            typeof(SignalInputDepInfo), typeof(RFInputPortDepInfo),typeof(HarmonicDepInfo),typeof(ExtMixFreqLimitDepInfo),
            typeof(MicrowavePathControlDepInfo), typeof(ImageProtectStateDepInfo), typeof(ImageProtectDepInfo), typeof(TriggerSourceDepInfo),
            typeof(IfDitheringDepInfo),typeof(ImageProtectionDepInfo),
        };

        IFrequencyParameter _span;      // Hz
        IFrequencyParameter _startF;    // Hz
        IFrequencyParameter _stopF;     // Hz
        /// <summary>
        /// Only used to compute the minimum sweep time in wide zero span mode; the rule calls use
        /// _rbwx.
        /// </summary>
        IFrequencyParameter _rbw;
        IFrequencyParameter _rbwx;      // Hz
        IFrequencyParameter _vbw;
        IEnumParameter _rbwShape;
        IIntParameter _points;
        IBooleanParameter _sweepTimeAuto;
        IBooleanParameter _zeroSpan;
        IBooleanParameter _wideBandwidth;
        IEnumParameterArray _detArray;
        IBooleanParameterArray _traceUpdate;
        IEnumParameterArray _traceMath;
        IEnumParameter _averageType;

        SweepTypeHWEnumParam _sweepTypeHW;
        SweepTimeAutoRuleEnumParam _sweepTimeAutoRule;
        ITimeParameter _sweepTime;      // s
        ITimeParameter _fftSweepTime;   // s

        /// <summary>
        /// True while this object has set the MeasUncal status bit, so that non-forced set and
        /// clear calls can skip sending it again.
        /// </summary>
        bool _uncal = false;
        /// <summary>
        /// At most one of these two flags is true after any alert method returns, because setting
        /// one alert clears the other first.
        /// </summary>
        bool _settingsAlertFft = false;
        bool _settingsAlertSwept = false;
        IMessageService _messageService;
        SweepTimeRule _sweepTimeRule;
        /// <summary>
        /// Simulated-location rule that SweepRule returns instead of _sweepTimeRule when the skip
        /// or force-simulation flag is on.
        /// </summary>
        SweepTimeRule _sweepTimeRuleFake;

        /// <summary>
        /// Last zero-span state, wide state and sweep type seen by the transition methods; a
        /// transition only runs its body when the current value differs from these, unless a start
        /// transition is forced.
        /// </summary>
        bool _lastZeroSpan = false;
        bool _lastWide     = false;
        /// <summary>
        /// Starts as SegmentedSwept, so a first Adjust with that sweep type makes no sweep-type
        /// transition.
        /// </summary>
        AcquisitionTech _lastSweepType = AcquisitionTech.SegmentedSwept;

        IEnumParameter _gateMethod;
        IBooleanParameter _gateState;
        IEnumParameter _gateControl;
        ITimeParameter _gateDelay;

        IIntParameter _phNoiseOpt;
        IEnumParameter _rfSignalInput;
        IEnumParameter _rfInputPort;

        private IBooleanParameter _settingsAlertSet;

        private IBooleanParameter _escTrackingEnabled;
        private IEnumParameter _sourceTriggerType;
        private IFrequencyParameter _sourceFreqStart;
        private IFrequencyParameter _sourceFreqStop;
        private IAmplitudeParameter _sourceAmptStart;
        private IAmplitudeParameter _sourceAmptStop;
        /// <summary>
        /// Both values come from the platform database and are handed to CalcTgSweepTime when
        /// source tracking is on.
        /// </summary>
        private double _tgOverSweptLimitFreq;
        private double _tgCutOffPoint;
        /// <summary>
        /// Reused for every rule call; GetAutoSweepTime refreshes its RBW shape and average types
        /// before each computation.
        /// </summary>
        private ChirpSweepParams _chirp;

        private IBooleanParameter _rfpreselState;
        private IEnumParameter _rfpreselBandLock;
        ILoMapping _loMap;

        /// <summary>
        /// Swept sweep time saved on entering FFT and written back on returning to a swept type.
        /// </summary>
        private double _oldSweptTime;

        private string _noSweTimeAutoInZeroSpan;
        private string _noFftSweepTime;
        private string _noSweTimeAutoInFFT;

        /// <summary>
        /// Two sets of entry quantizer, step and knob providers: ZerospanTransition installs the
        /// wide set in wide zero span mode and the normal set otherwise. The wide set exists only
        /// when a WideZSpanCalc is present.
        /// </summary>
        private WideZSpanCalc _wzCalc;
        private INumericQuantizationProvider _normalSetProvider;
        private IStepProvider _normalStepProvider, _normalRpgProvider;
        private WideZSpanEntryQuantizer _wideZSetProvider;
        private IStepProvider _wideZStepProvider, _wideZRpgProvider;
        private ITimeParameter _sweepTimeEst;
        /// <summary>
        /// When true, HandleAsSwept treats every sweep type as swept, so the FFT branches are not
        /// taken.
        /// </summary>
        private bool _fftSweepByPhysics;

        private IBooleanParameter _imageProtectState;
        private IEnumParameter _imageProtect;

        /// <summary>
        /// Changes the non-swept handling in Adjust and the minimum sweep time and format outside
        /// zero span.
        /// </summary>
        private bool _steppedBucketAvail;
        private IBooleanParameter _imageProtection;
        private IBooleanParameter _ifDithering;

        public SweepTimeDepInfo(IDataDictionary info) : this(info, _superiors) { }

        /// <summary>
        /// The base call must come first, because _sweepTime is taken from _externalObj, which the
        /// base sets from info["Sweep Time"].
        /// </summary>
        public SweepTimeDepInfo(IDataDictionary info, Type[] superiors)
            : base(info["Sweep Time"], info, superiors, null)
        {
            _data = info;
            ConnectDataTouchedEvent();

            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _startF = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            _stopF = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            _rbwx = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            _rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _vbw = _data.SafeGet<IFrequencyParameter>("Video Bandwidth");
            _rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            _wideBandwidth = _data.SafeGet<IBooleanParameter>("WideBandwidth");
            _points = _data.SafeGet<IIntParameter>("Sweep Points");
            _zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");

            _detArray = _data.SafeGet<IEnumParameterArray>("Detector");
            _traceUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceMath = _data.SafeGet<IEnumParameterArray>("TraceMathType");

            _sweepTimeAuto = _data.SafeGet<IBooleanParameter>("Sweep Time Auto");
            // Direct casts throw if the dictionary entry has another type, unlike SafeGet.
            _sweepTypeHW = (SweepTypeHWEnumParam)_data["Sweep Type"];
            _averageType = _data.SafeGet<IEnumParameter>("Average Type");
            _sweepTimeAutoRule = (SweepTimeAutoRuleEnumParam)_data["Sweep Time Auto Rule"];
            _sweepTime = (ITimeParameter)_externalObj;
            _fftSweepTime = _data.SafeGet<ITimeParameter>("SweepTimeFft");

            _gateState = _data.SafeGet<IBooleanParameter>("GateState");
            _gateMethod = _data.SafeGet<IEnumParameter>("GateMethod");
            _gateDelay = _data.SafeGet<ITimeParameter>("GateDelay");
            _gateControl = _data.SafeGet<IEnumParameter>("GateControl");
            // The sweep time's own providers are captured before any transition replaces them, so
            // ZerospanTransition can restore them later.
            _normalSetProvider = _sweepTime.EntryQuantizer;
            _normalRpgProvider = _sweepTime.RpgProvider;
            _normalStepProvider = _sweepTime.StepProvider;
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _noFftSweepTime = ApplicationResourceHelper.GetMessage(CommonResources.NoSweepTimeInFFt);
            _noSweTimeAutoInZeroSpan = ApplicationResourceHelper.GetMessage(CommonResources.AutoNotAvailInZeroSpan);
            _noSweTimeAutoInFFT = ApplicationResourceHelper.GetMessage(CommonResources.AutoNotAvailInFFT);
            _phNoiseOpt = _data.SafeGet<IIntParameter>("Phase Noise Opt");
            _escTrackingEnabled = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _sourceTriggerType = _data.SafeGet<IEnumParameter>("SourceTriggerType");
            _sourceFreqStart = _data.SafeGet<IFrequencyParameter>("SourceStartFrequency");
            _sourceFreqStop = _data.SafeGet<IFrequencyParameter>("SourceStopFrequency");
            _sourceAmptStart = _data.SafeGet<IAmplitudeParameter>("SourceStartAmplitude");
            _sourceAmptStop = _data.SafeGet<IAmplitudeParameter>("SourceStopAmplitude");
            _rfpreselState = _data.SafeGet<IBooleanParameter>("EMIPreselectorState");
            _rfpreselBandLock = _data.SafeGet<IEnumParameter>("RF Presel Band Lock");

            var physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var physicsRequestFactory = (PhysicsRequestFactory)physicsRequestFactories.SAPhysicsRequestFactory;
            // The real rule learns whether stepped-bucket mode is supported; the simulated one
            // below always gets false.
            _sweepTimeRule = new SweepTimeRule(physicsRequestFactory, Utils.DataSource.LocationType.Wrapped, Measurements.InputOutputUtility.IsSteppedBucketsModeSupported(_data));
            _sweepTimeRuleFake = new SweepTimeRule(physicsRequestFactory, Utils.DataSource.LocationType.Simulated, false);

            Hashtable platformDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            _loMap = (ILoMapping)platformDB["LOMapping"];

            _rfSignalInput = _data.SafeGet<IEnumParameter>("RF Signal Input");
            _rfInputPort = _data.SafeGet<IEnumParameter>("RF Input Port");
            // Unboxing casts, which require the platform database to hold boxed doubles under
            // these keys.
            _tgCutOffPoint = (double)platformDB["TGCutOffPoint"];
            _tgOverSweptLimitFreq = (double)platformDB["TGOverSweptLimitFreq"];
            // Seeds the saved swept time, so a transition back from FFT before any save restores
            // the construction-time value.
            _oldSweptTime = _sweepTime.Value;
            _chirp = new ChirpSweepParams();

            _settingsAlertSet = _data.SafeGet<IBooleanParameter>("SettingsAlertSet");

            Hashtable data = (Hashtable)info["PlatformDatabase"];
            _fftSweepByPhysics = data.SafeGet<bool>("PhysicsFftSweepEngine");

            // With no WideZSpanCalc entry the wide providers stay null.
            _wzCalc = _data["WideZSpanCalc"] as WideZSpanCalc;
            if (_wzCalc != null) {
                _wideZSetProvider = new WideZSpanEntryQuantizer(_wzCalc, _data);
                _wideZStepProvider = new RtsaSixPPDStepProvider();
                _wideZRpgProvider = new SixPPDRpgProvider();
            }
            _sweepTimeEst = _data.SafeGet<ITimeParameter>("SweepTimeEstimated");
            _imageProtect = _data.SafeGet<IEnumParameter>("ImageProtect");
            _imageProtectState = _data.SafeGet<IBooleanParameter>("ImageProtectState");

            _steppedBucketAvail = data.SafeGet<bool>("SteppedBucketsAvailable");
            _imageProtection = _data.SafeGet<IBooleanParameter>("Image Protection");

            _ifDithering = _data.SafeGet<IBooleanParameter>("IF Dithering");
        }

        /// <summary>
        /// Picks the rule on every access, so toggling SANSkip or ForceSimulation takes effect on
        /// the next computation without rebuilding anything.
        /// </summary>
        SweepTimeRule SweepRule
        {
            get
            {
                var skipParam = _data.SafeGet<IBooleanParameter>("SANSkip");
                var simulationParam = _data.SafeGet<IBooleanParameter>("ForceSimulation");
                if (skipParam.Value || simulationParam.Value)
                {
                    return _sweepTimeRuleFake;
                }

                return _sweepTimeRule;
            }
        }

        /// <summary>
        /// Does nothing for non-swept handling or during a recall. Otherwise it turns sweep time
        /// auto off, so the current value is treated as a manual setting, and then checks it
        /// against the minimum it must meet.
        /// </summary>
        public override void FirstChange()
        {
            var recall = _data.SafeGet<IBooleanParameter>("Recall");
            if (!HandleAsSwept() || recall.Value)
                return;

            var sweepRule = this.SweepRule;
            _sweepTimeAuto.Value = false;
            // External source, or internal source without the swept tracking-generator license:
            // the sweep time is raised to the source-control minimum, and the estimate mirrors it
            // and is marked not useful.
            if (_escTrackingEnabled.Value)
            {
                if (!EscUtils.InternalSource() || !EscUtils.SweptTgLicensed)
                {
                    var source = EscUtils.GetCompatibleSource();
                    var minTime = sweepRule.CalcSourceControlMinTime(_span.Value, _rbwx.Value, _points.Value, source, _sourceAmptStart.Value, _sourceAmptStop.Value, _sourceFreqStart.Value, _sourceFreqStop.Value, (ExternalSourceTrigger)_sourceTriggerType.Value, MicrowavePathStateUtility.SetupUsePreselector(_data));
                    if (_sweepTime.Value < minTime)
                        _sweepTime.Value = minTime;
                    _sweepTimeEst.Value = _sweepTime.Value;
                    _data["SweepTimeEstimatedUseful"] = false;
                    return;
                }
            }

            // For zero or negative span there is no auto time to compare against, so the estimate
            // simply mirrors the sweep time.
            var span = _stopF.Value - _startF.Value;
            if (span > 0)
            {
                // Passing the current value seeds result.SweepTime before the rule calls fill in
                // the result. For example, a manual 10 ms against an auto time of 25 ms sets
                // uncal; 30 ms clears it. Both calls are forced so the bit is re-sent.
                var result = GetAutoSweepTime(_sweepTime.Value);
                var autoTime = result.SweepTime;
                if (_sweepTime.Value < autoTime)
                {
                    SetMeasUncal(force: true);
                }
                else
                {
                    ClearMeasUncal(force: true);
                }
                _sweepTimeEst.Value = result.Estimated;
                _data["SweepTimeEstimatedUseful"] = result.EstimatedIsUseful;
            }
            else
            {
                _sweepTimeEst.Value = _sweepTime.Value;
                _data["SweepTimeEstimatedUseful"] = false;
            }
        }

        /// <summary>
        /// Order matters: transitions first, so that limits, enablement, providers and saved auto
        /// state are in place before any value is computed or compared.
        /// </summary>
        public override void Adjust()
        {
            var resolveType = ResolveType;
            
            // A preset only resets the local alert flags; the status bits and the SettingsAlertSet
            // parameter are left as they are here.
            if (resolveType == DependencyResolveType.PresetEvent)
            {
                _settingsAlertFft = false;
                _settingsAlertSwept = false;
            }
            var instigator = _dependencyResolver.Instigator;
            var span = _stopF.Value - _startF.Value;

            ZerospanTransition(_span);  
            SweepTypeTransition(this, EventArgs.Empty);                  
            
            var rule = _sweepTimeAutoRule.Value;
            // Stops if no trace that updates and has trace math off reaches a maximum error below
            // 5 dB under the current auto rule.
            var valid = ValidTraces(rule);
            if (!valid)
                return;

            var gateView = _data.SafeGet<IBooleanParameter>("GateView");
            // While the gate view is on, the node is marked not visited and nothing else is
            // recomputed.
            if (gateView.Value)
            {
                Visited = false;
                return;
            }

            // Manual sweep time with source tracking on an external or unlicensed source is raised
            // to the source-control minimum, the same clamp FirstChange applies.
            if (!_sweepTimeAuto.Value)
            {
                if (_escTrackingEnabled.Value)
                {
                    if (!EscUtils.InternalSource() || !EscUtils.SweptTgLicensed)
                    {
                        var source = EscUtils.GetCompatibleSource();
                        var minTime = SweepRule.CalcSourceControlMinTime(_span.Value, _rbwx.Value, _points.Value, source, _sourceAmptStart.Value, _sourceAmptStop.Value, _sourceFreqStart.Value, _sourceFreqStop.Value, (ExternalSourceTrigger)_sourceTriggerType.Value, MicrowavePathStateUtility.SetupUsePreselector(_data));
                        if (_sweepTime.Value < minTime)
                            _sweepTime.Value = minTime;
                    }
                }
            }

            // A change of sweep points with manual sweep time requantizes the current value
            // against the new point count and span; the write happens only when the value changes.
            if (instigator is SweepPointsDepInfo && !_sweepTimeAuto.Value)
            {
                var quantized = SweepTimeRule.CalcQuantizedSweepTime(_sweepTime.Value, _points.Value, span);
                ParamSetter.SetIfDifferent(_externalObj as IDoubleParameter, quantized);
            }

            // Non-swept handling. Without stepped buckets the sweep time mirrors the FFT sweep
            // time: the parameter is enabled only around the write and disabled again, and uncal
            // or the FFT alert follows from that comparison.
            if (!HandleAsSwept())
            {
                if (!_steppedBucketAvail)
                {
                    _sweepTime.Enabled = true;
                    ParamSetter.SetIfDifferent(_sweepTime, _fftSweepTime.Value);
                    _sweepTime.Enabled = false;
                    if (!_sweepTimeAuto.Value && _sweepTime.Value < _fftSweepTime.Value)
                    {
                        SetMeasUncal(force: false);
                    }
                    else if (_sweepTimeAuto.Value && _fftSweepTime.Value > _sweepTime.MaxValue)
                    {
                        SetSettingsAlertFft();
                    }
                    else
                    {
                        ClearMeasUncal(force: false);
                        ClearSettingsAlert();
                    }
                }
                else if (_zeroSpan.Value)
                {
                    _sweepTime.Enabled = true;
                }
                else
                {
                    _sweepTime.Enabled = true;
                    var autoResult = GetAutoSweepTime();
                    var autoTime = autoResult.SweepTime;
                    _sweepTime.Value = autoTime;
                    _sweepTime.Enabled = false;
                    _sweepTimeAuto.Enabled = false;
                }
                
                // In every non-swept case the estimate equals the sweep time and is flagged not
                // useful.
                _sweepTimeEst.Value = _sweepTime.Value;
                _data["SweepTimeEstimatedUseful"] = false;
                
                return;
            }

            // FastSwept is not checked for uncal; with auto on it just takes the parameter's
            // default value.
            if (_sweepTypeHW.Value == AcquisitionTech.FastSwept)
            {
                if (_sweepTimeAuto.Value)
                {
                    ParamSetter.SetIfDifferent(_sweepTime, _sweepTime.DefaultValue);
                }
                _sweepTimeEst.Value = _sweepTime.Value;
                _data["SweepTimeEstimatedUseful"] = false;
                ClearMeasUncal(force: false);
                return;
            }

            // When span is zero, the auto sweep time is not available
            double autoSweepTime;
            SweepTimeRule.SweepTimeResult sweepTimeAutoResult;
            if (span > 0 && HandleAsSwept())
            {
                sweepTimeAutoResult = GetAutoSweepTime();
                autoSweepTime = sweepTimeAutoResult.SweepTime;
            }
            else
            {
                // Wide zero span: the minimum sweep time depends on RBW and points, and the
                // current value is re-rounded by the active entry quantizer so it stays on an
                // allowed step.
                if (WideZSpanMode()) {
                    var minSweepTime = _wzCalc.MinSweepTime(_rbw.Value, _points.Value);
                    if (_sweepTime.MinValue != minSweepTime) {
                        _sweepTime.MinValue = minSweepTime;
                    }
                    var roundedTime = _sweepTime.EntryQuantizer.AdjustValue(_sweepTime.Value);
                    if (roundedTime != _sweepTime.Value) {
                        _sweepTime.Value = roundedTime;
                    }
                }
                // Tiny placeholder for span of zero or less: no manual value is below it and no
                // maximum is below it, so the comparisons below cannot raise uncal or an alert.
                autoSweepTime = 1e-20;
                sweepTimeAutoResult = new SweepTimeRule.SweepTimeResult { SweepTime = autoSweepTime, Estimated = autoSweepTime, EstimatedIsUseful = false };
            }

            // The auto time is written only for a positive span; in zero span the user's value is
            // kept.
            if (_sweepTimeAuto.Value && span > 0)
            {
                ParamSetter.SetIfDifferent(_externalObj as ITimeParameter, autoSweepTime);
            }
            ParamSetter.SetIfDifferent(_sweepTimeEst, sweepTimeAutoResult.Estimated);
            _data["SweepTimeEstimatedUseful"] = sweepTimeAutoResult.EstimatedIsUseful;
            // Zero span always clears uncal. Otherwise, for example, a manual 5 ms against an auto
            // time of 20 ms sets uncal, while auto mode with an auto time above MaxValue raises
            // the swept settings alert instead of clamping.
            if (span == 0)
            {
                ClearMeasUncal(force: false);
                if (_sweepTimeAuto.Value && autoSweepTime > _sweepTime.MaxValue)
                {
                    SetSettingsAlertSwept();
                }
                else
                {
                    ClearMeasUncal(force: false);
                    ClearSettingsAlert();
                }
            }
            else if(!_sweepTimeAuto.Value && _sweepTime.Value < autoSweepTime)
            {
                    SetMeasUncal(force: false);
            }
            else if(_sweepTimeAuto.Value && autoSweepTime > _sweepTime.MaxValue)
            {
                    SetSettingsAlertSwept();
            }
            else
            {
                ClearMeasUncal(force: false);
                ClearSettingsAlert();            
            }

            // Zero span shows the A4 format and positive span the A3 format; the A2 format applies
            // only to non-swept handling.
            bool spanIsZero = span == 0;
            if(!HandleAsSwept())
            {
                _sweepTime.FormatString = "{0:A2}s";
            }
            else if (spanIsZero)
            {
                _sweepTime.FormatString = "{0:A4}s";
            }
            else
            {
                _sweepTime.FormatString = "{0:A3}s";
            }
        }
        
        /// <summary>
        /// Segmented swept is always swept; FFT and FastSwept count as swept only when the
        /// platform's physics FFT engine flag is set.
        /// </summary>
        bool HandleAsSwept() {
            if (_sweepTypeHW.Value == AcquisitionTech.SegmentedSwept) {
                return true;
            }
            return _fftSweepByPhysics;
        }

        /// <summary>
        /// Repeats the uncal and alert decisions of Adjust without changing the sweep time. Every
        /// path is forced, so the bits are re-sent even if the cached _uncal flag already matches.
        /// </summary>
        public void CheckMeasUncal()
        {
            if (!HandleAsSwept())
            {
                if (!_sweepTimeAuto.Value && _sweepTime.Value < _fftSweepTime.Value)
                {
                    SetMeasUncal(force: true);
                }
                else if (_sweepTimeAuto.Value && _fftSweepTime.Value > _sweepTime.MaxValue)
                {
                    SetSettingsAlertFft();
                }
                else
                {
                    ClearMeasUncal(force: true);
                    ClearSettingsAlert();
                }
            }
            else if (_sweepTypeHW.Value == AcquisitionTech.FastSwept)
            {
                ClearMeasUncal(force: true);
                ClearSettingsAlert();
            }
            else
            {
                var span = _stopF.Value - _startF.Value;
                if (span == 0)
                {
                    ClearMeasUncal(force: true);
                    ClearSettingsAlert();
                    return;
                }
                var sweepTimeAutoResult = GetAutoSweepTime();
                var autoTime = sweepTimeAutoResult.SweepTime;

                if (!_sweepTimeAuto.Value && _sweepTime.Value < autoTime)
                {
                    SetMeasUncal(force: true);
                }
                else if (_sweepTimeAuto.Value && autoTime > _sweepTime.MaxValue)
                {
                    SetSettingsAlertSwept();
                }
                else
                {
                    ClearMeasUncal(force: true);
                    ClearSettingsAlert();
                }
            }
        }

        /// <summary>
        /// CISPR shape scales the Gaussian 3 dB RBW by 0.37, for example 120 kHz gives 44.4 kHz.
        /// Only the swept calculation uses this; the source-control and source calls pass the raw
        /// value.
        /// </summary>
        double EffectiveRbwx()
        {
            if ((RbwShape)_rbwShape.Value == RbwShape.Cispr)
                return _rbwx.Value * 0.37;
            else
                return _rbwx.Value;
        }

        /// <summary>
        /// Returns true once any updating trace with trace math off has a maximum error below the 5
        /// dB start value. The loop is bounded by the detector array size, so the update and math
        /// arrays must be at least that long. It always uses the real rule, not SweepRule.
        /// </summary>
        bool ValidTraces(SwpTimeAutoRule rule)
        {
            var found = false;
            var traceGood = 5.0;
            for (int nIndex = 0; nIndex < _detArray.Size; nIndex++)
            {
                if (_traceUpdate[nIndex].Value)
                {
                    if ((TraceMathMode)_traceMath[nIndex].Value == TraceMathMode.off)
                    {
                        var det = (Detector)_detArray[nIndex].Value;

                        var maxErrdB = _sweepTimeRule.GetMaxErrdB(det, rule);
                        if (maxErrdB < traceGood)
                        {
                            traceGood = maxErrdB;
                            found = true;
                        }
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// A nonzero targetTime only seeds the result object passed to the rule calls; the returned
        /// fields are always overwritten at the end.
        /// </summary>
        SweepTimeRule.SweepTimeResult GetAutoSweepTime(double targetTime = 0)
        {
            var result = new SweepTimeRule.SweepTimeResult();
            if (targetTime != 0)
            {
                result.SweepTime = targetTime;
            }
            var sweepRule = SweepRule;

            var startFreq = _startF.Value;
            var stopFreq = _stopF.Value;
            var span = stopFreq - startFreq;
            var rbw = EffectiveRbwx();
            var vbw = _vbw.Value;
            // The LO mode is mapped as if the sweep were segmented swept, regardless of the actual
            // sweep type.
            LOMode loMode = _loMap.Mapping(_phNoiseOpt.Value, AcquisitionTech.SegmentedSwept, span);
            var displayPoints = _points.Value;
            var gateMethod = (GateMethod)_gateMethod.Value;
            var gateState = _gateState.Value;
            var gateDelay = _gateDelay.Value;
            var gateControl = (GateControl)_gateControl.Value;

            var swpTimeAutoRule = _sweepTimeAutoRule.Value;

            // The source-control time is placed in the shared result before the per-trace calls,
            // which receive the same result object.
            if (_escTrackingEnabled.Value)
            {
                if (!EscUtils.InternalSource() || !EscUtils.SweptTgLicensed)
                {
                    var source = EscUtils.GetCompatibleSource();
                    var sourceSweepTime = sweepRule.CalcSourceControlSweepTime(span, _rbwx.Value, displayPoints, source, _sourceAmptStart.Value, _sourceAmptStop.Value, _sourceFreqStart.Value, _sourceFreqStop.Value, (ExternalSourceTrigger)_sourceTriggerType.Value, MicrowavePathStateUtility.SetupUsePreselector(_data));
                    result.SweepTime = sourceSweepTime;
                    result.Estimated = sourceSweepTime;
                    result.EstimatedIsUseful = false;
                }
            }

            double sweepTime = 0, estimated = 0;
            bool useful = false;

            _chirp.RbwShape = (RbwShape)_rbwShape.Value;
            _chirp.VbwAverageType1 = (AverageType)_averageType.Value;
            _chirp.VbwAverageType2 = (AverageType)_averageType.Value;
            _chirp.VbwAverageType3 = (AverageType)_averageType.Value;

            var mixerSetup = _data.SafeGet<MixerSetup>("MixerSetup");
            // One rule call per updating trace with trace math off. The final time and estimate
            // are the maxima, for example traces needing 12 ms and 30 ms give 30 ms, and
            // usefulness is true if any call reports it. With no qualifying trace all three stay 0
            // and false.
            for (int nIndex = 0; nIndex < _detArray.Size; nIndex++)
            {
                if (_traceUpdate[nIndex].Value)
                {
                    if ((TraceMathMode)_traceMath[nIndex].Value == TraceMathMode.off)
                    {
                        var det = (Detector)_detArray[nIndex].Value;

                        sweepRule.CalcSweptAcqSweepTime(result, startFreq, stopFreq, rbw, vbw, displayPoints, det, swpTimeAutoRule, gateMethod, gateState, gateDelay, gateControl,
                            loMode, _rfpreselState.Value, (RFPreselBandLock)_rfpreselBandLock.Value, (RFSignalInput)_rfSignalInput.Value, (RfInputPort)_rfInputPort.Value, mixerSetup,
                            MicrowavePathStateUtility.SetupUsePreselector(_data), _chirp, PhysicsTypeRules.ToPhysics((SWPreselectionEnum) _imageProtect.Value,
                            _imageProtectState.Value), _ifDithering?.Value ?? false, _imageProtection?.Value ?? false);
                        
                        sweepTime = Math.Max(sweepTime, result.SweepTime);
                        estimated = Math.Max(estimated, result.Estimated);
                        useful |= result.EstimatedIsUseful;
                    }
                    
                }
            }

            // Source tracking reshapes the combined time through the tracking-generator rule, and
            // the estimate then equals it and is not useful.
            if (_escTrackingEnabled.Value)
            {
                sweepTime = sweepRule.CalcTgSweepTime(sweepTime, startFreq, span, rbw, vbw, displayPoints, _tgCutOffPoint, _tgOverSweptLimitFreq);
                estimated = sweepTime;
                useful = false;
            }

            result.SweepTime = sweepTime;
            result.Estimated = estimated;
            result.EstimatedIsUseful = useful;
            return result;
        }

        /// <summary>
        /// Uncal and the settings alerts are kept exclusive: setting uncal clears any alert first.
        /// Non-forced calls return early when uncal is already set.
        /// </summary>
        private void SetMeasUncal(bool force)
        {
            if (_uncal && !force)
            {
                return;
            }
            ClearSettingsAlert();
            _uncal = true;
            _messageService.SetStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
        }

        /// <summary>
        /// Non-forced calls return early when this object has not set uncal; forced calls clear the
        /// bit anyway.
        /// </summary>
        private void ClearMeasUncal(bool force)
        {
            if (!_uncal && !force)
            {
                return;
            }
            _uncal = false;
            _messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
        }

        /// <summary>
        /// Does nothing while the shared SettingsAlertSet flag is already true, whoever set it. A
        /// pending swept alert is cleared before the FFT one is raised.
        /// </summary>
        private void SetSettingsAlertFft()
        {
            if (_settingsAlertSet.Value)
                return;
            if (_settingsAlertFft && !_settingsAlertSwept)
                return;
            if (_settingsAlertSwept)
            {
                ClearSettingsAlert();
            }
            _settingsAlertFft = true;
            _settingsAlertSet.Value = true;
            _messageService.SetStatusBit(StatusQuestionableIntegrity.SpanRBWRatioTooBig);            
        }

        /// <summary>
        /// Also clears uncal without forcing, and replaces a pending FFT alert, so only the
        /// sweep-rate alert remains.
        /// </summary>
        private void SetSettingsAlertSwept()
        {
            if (_settingsAlertSet.Value)
                return;
            if (_settingsAlertSwept && !_settingsAlertFft)
                return;
            ClearMeasUncal(false);
            if (_settingsAlertFft)
            {
                ClearSettingsAlert();
            }
            _settingsAlertSwept = true;
            _settingsAlertSet.Value = true;
            _messageService.SetStatusBit(StatusQuestionableIntegrity.SweepRateUnavailable);
        }

        /// <summary>
        /// Clears both alert bits together, but only when this object set one of them; the shared
        /// SettingsAlertSet flag is reset with them.
        /// </summary>
        private void ClearSettingsAlert()
        {
            if (!_settingsAlertFft && !_settingsAlertSwept)
                return;
            _settingsAlertFft = false;
            _settingsAlertSwept = false;
            _settingsAlertSet.Value = false;
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.SweepRateUnavailable);
            _messageService.ClearStatusBit(StatusQuestionableIntegrity.SpanRBWRatioTooBig);
        }

        /// <summary>
        /// Runs only when the sweep type changed since the last call. Entering swept handling
        /// re-enables the sweep time, re-enables auto when span is nonzero, and restores the saved
        /// swept time. Entering FFT saves the current time and locks both parameters with
        /// explanatory messages. Other non-swept types only update the remembered type.
        /// </summary>
        void SweepTypeTransition(object sender, EventArgs args)
        {
            var currSweepType = _sweepTypeHW.Value;
            if (currSweepType == _lastSweepType)
                return;
            if (HandleAsSwept())
            {
                _sweepTime.Enabled = true;
                if (_span.Value != 0)
                    _sweepTimeAuto.Enabled = true;
                _sweepTime.Value = _oldSweptTime;
            }
            else if (currSweepType == AcquisitionTech.FFT)
            {
                _oldSweptTime = _sweepTime.Value;
                _sweepTime.Enabled = false;
                _sweepTimeAuto.Enabled = false;
                _sweepTime.DisabledErrorMessage = _noFftSweepTime;
                _sweepTimeAuto.DisabledErrorMessage = _noSweTimeAutoInFFT;
            }
            _lastSweepType = currSweepType;
        }

        void ZerospanTransition(IFrequencyParameter span)
        {
            var savedSweepTimeAuto = _data.SafeGet<IBooleanParameter>("SavedSweepTimeAuto");

            // && binds tighter than ||, so this is true for a preset, or for a UI resolve with no
            // instigator; either one forces the transition even when the span state has not
            // changed.
            bool allowStartTransition =
                 _dependencyResolver.Instigator == null && _dependencyResolver.ResolveType.Equals(DependencyResolveType.UI) ||
                _dependencyResolver.ResolveType.Equals(DependencyResolveType.Preset);

            if (span.Value == 0.0)               //Zero || Wide Span
            {
                bool wide = WideZSpanMode();
                // Already in zero span with the same wide mode: nothing to redo unless a start
                // transition is forced.
                if (_lastZeroSpan && _lastWide == wide && !allowStartTransition)
                {
                    return;
                }
                
                // Auto is saved only on entry from a non-zero span, so repeated zero-span passes
                // keep the value saved at the first entry.
                if (!_lastZeroSpan)  // keep the users Zero span sweep time setting
                {
                    savedSweepTimeAuto.Value = _sweepTimeAuto.Value;
                }
                
                _sweepTimeAuto.Value = false;
                _sweepTimeAuto.DisabledErrorMessage = _noSweTimeAutoInZeroSpan;
                _sweepTimeAuto.Enabled = false;

                _sweepTime.MinValue = SweepTimeRule.MIN_SWEEPTIME_ZEROSPAN;
                _sweepTime.MaxValue = SweepTimeRule.MAX_SWEEPTIME_ZEROSPAN;

                _sweepTime.FormatString = "{0:A4} s";
                // Wide mode swaps in the wide quantizer, knob and step providers; otherwise the
                // providers captured in the constructor are restored.
                if (wide) {
                    _sweepTime.EntryQuantizer = _wideZSetProvider;
                    _sweepTime.RpgProvider = _wideZRpgProvider;
                    _sweepTime.StepProvider = _wideZStepProvider;
                } else {
                    _sweepTime.EntryQuantizer = _normalSetProvider;
                    _sweepTime.RpgProvider = _normalRpgProvider;
                    _sweepTime.StepProvider = _normalStepProvider;
                }
                _lastZeroSpan = true;
                _lastWide = wide;
                
            }
            else         // Anything But Zero or Wide Span
            {
                // Leaving zero span: nothing to do if we were not in it, unless forced. A forced
                // start transition keeps the current auto value instead of restoring the saved
                // one.
                if (!_lastZeroSpan && !allowStartTransition)
                    return;
                
                _sweepTimeAuto.Enabled = true;
                if (!allowStartTransition)
                {
                    _sweepTimeAuto.Value = savedSweepTimeAuto.Value;       // update auto from the zero span mode stored in savedSweepTimeAuto
                }

                // With stepped buckets the lower limit becomes 100 ns and the display uses the A4
                // format instead of A3.
                _sweepTime.MinValue = _steppedBucketAvail ? 100 * 1e-9 : SweepTimeRule.MIN_SWEEPTIME;
                _sweepTime.MaxValue = SweepTimeRule.MAX_SWEEPTIME;

                _sweepTime.FormatString = _steppedBucketAvail ? "{0:A4} s" : "{0:A3} s";

                // Only the entry quantizer is restored here; the knob and step providers keep
                // whatever zero span installed.
                _sweepTime.EntryQuantizer = _normalSetProvider;                
                _lastZeroSpan = false;
            }
        }
        /// <summary>
        /// Wide zero span mode is decided by the WideBandwidth flag alone; the span check is done
        /// by the callers.
        /// </summary>
        bool WideZSpanMode() {
            return _wideBandwidth.Value;
        }
    }
}
