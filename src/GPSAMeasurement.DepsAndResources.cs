/*
 * Builds the measurement's dependency graph and runs its activation, start/stop and resource
 * lifecycle hooks. CreateDependencies fills `_dependencyResolver` with dependency-info objects
 * built over the shared `_dataDictionary`. Some of them are added only when a license, platform
 * flag or dictionary entry is present. PrepareResources runs before acquisition: it prepares the
 * engine, subscribes engine events, caches parameters and ends by setting `_prepped`.
 * ReleaseResources runs after acquisition has stopped and mirrors those steps, clearing `_prepped`
 * and removing the same handlers. Start copies a saved set of range settings into the live
 * parameters once when asked to, and both Start and Stop update the "MeasurementStarted" flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Reflection;

using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.NoiseSource;
using Agilent.SAPhysics.ResourceLock;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Common.DR;
using Xsa.InstConfiguration;
using BriroDor.Measurements.VSA;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler
    {
    /// <summary>
    /// The two strings are passed unchanged to BuildDependencies. Order matters in this method:
    /// InitializeCfMinMaxDep looks up a dep by name, so it must run after the calls that register
    /// it.
    /// </summary>
    protected void CreateDependencies(string primaryNs, string secondaryNs) {
        object[] dependencyData = new object[] { _dataDictionary }; // put the objects you need for injection into the constructor here

        // Trigger deps are added before the reflection-based build. Video trigger and the
        // Ext3/Ext4 inputs are enabled, and the trigger holdoff type is not supported.
        TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, useVideoTrig: true, supportTriggerHoldoffType:false, useExt3: true, useExt4:true);
        
        // Dependencies are built from the executing assembly by reflection, with `dependencyData`
        // as the pool of constructor arguments.
        BriroDor.SmiTools.DependencyBuilder.BuildDependencies(
            _dependencyResolver,
            System.Reflection.Assembly.GetExecutingAssembly(),
            dependencyData,
            primaryNs, secondaryNs);

        // Fetches "CurrentCFMinMaxDepInfo" by name and casts it directly. If it was not registered
        // above, the call inside throws a NullReferenceException.
        InitializeCfMinMaxDep();

        // Handler for TMF presets
        DependencyInfo presetEvent = new BriroDor.GPSA.Deps.PresetEventDepInfo(this);
        // Unlike most deps here, the preset handler receives the measurement itself rather than
        // the data dictionary.
        _dependencyResolver.Add(presetEvent);

        // Handler for TMF recall
        _dependencyResolver.Add(new RecallEventDepInfo(_dataDictionary));

        //EXT FREQ REF
        _dependencyResolver.Add(new ExtFreqRefDepInfo(_dataDictionary));
        _dependencyResolver.Add(new RefOscDepInfo(_dataDictionary));
        
        NfeDepInfoFactory.AddDeps(this._dependencyResolver, _dataDictionary, null);
        
        #region ShadowBand Resolution BW
        // The shadow RBW dep is added only when this entry is an IFrequencyParameter. If the entry
        // has another type, the `as` cast yields null and the dep is skipped.
        IFrequencyParameter shadow = _dataDictionary["Shadow Resolution Band Width"] as IFrequencyParameter;
        if (shadow != null)
        {
            _dependencyResolver.Add(new ShadowRbwDepInfo(_dataDictionary));
        }
        #endregion

        _dependencyResolver.Add(new SignalInputPortDepInfo(_dataDictionary));
        _dependencyResolver.Add(new FeGainDepInfo(_dataDictionary));
        _dependencyResolver.Add(new FeGainModeDepInfo(_dataDictionary));
        _dependencyResolver.Add(new CenterFrequencyUIDepInfo(_dataDictionary));
        _dependencyResolver.Add(new FrequencyOffsetDepInfo(_dataDictionary));

        // For CommonPreselectorAdjust and IsBandZero
        Type[] superiors = new Type[] { typeof(BriroDor.GPSA.Deps.BandlockDepInfo), typeof(BriroDor.GPSA.Deps.SpectrogramViewDepInfo), typeof(BriroDor.GPSA.Deps.SpectrogramResultDepInfo) };
        // `superiors` is rebuilt as a new array before each use, so each dep keeps its own
        // superior list even though the variable is reused below.
        _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(_dataDictionary, this._spanUI.Span, superiors));
        _dependencyResolver.Add(new CommonPreselectorDepInfo(_dataDictionary));
        superiors = new Type[] { typeof(BriroDor.GPSA.Deps.StopDepInfo), typeof(BriroDor.GPSA.Deps.SpanDepInfo) };
        _dependencyResolver.Add(new IsBandZeroDepInfo(_dataDictionary, this._spanUI.Span, superiors, false));
        this._dependencyResolver.Add(new IsHyraxBandDepInfo(base.DataDictionary, this._spanUI.Span,
            new Type[] { typeof(BriroDor.GPSA.Deps.StartDepInfo), typeof(BriroDor.GPSA.Deps.SpanDepInfo),
            typeof(BriroDor.GPSA.Deps.CenterFreqDepInfo),typeof(RFInputPortDepInfo)}, false));  // Due to GPSA's particular use of CFLinkDepInfo, we need to declare superiors explicitly.
        // Amplitude-correction deps are added in three separate groups, each built from this
        // measurement and its resolver.
        AmplitudeCorrectionUtilities.AddDepInfos(this, this.DependencyResolver);
        AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, this.DependencyResolver);
        AmplitudeCorrectionUtilities.AddAmpCorGroupDepInfos(this, this.DependencyResolver);

        _dependencyResolver.Add(new BriroDor.GPSA.Deps.LowerDepInfo(_dataDictionary,this));
        _dependencyResolver.Add(new BriroDor.GPSA.Deps.UpperDepInfo(_dataDictionary,this));
        // The three ChannelBWDepInfo objects share one type. They differ only in the parameter
        // name and the dep name passed in, so they can only be told apart by name, not by type.
        _dependencyResolver.Add(new BriroDor.GPSA.Deps.ChannelBWDepInfo(_dataDictionary, "AMChannelBW", "AMChannelBWDepInfo"));
        _dependencyResolver.Add(new BriroDor.GPSA.Deps.ChannelBWDepInfo(_dataDictionary, "FMChannelBW", "FMChannelBWDepInfo"));
        _dependencyResolver.Add(new BriroDor.GPSA.Deps.ChannelBWDepInfo(_dataDictionary, "PMChannelBW", "PMChannelBWDepInfo"));

        _dependencyResolver.Add(new BriroDor.GPSA.Deps.MechAttenDepInfo(_dataDictionary, true, null, 6.0));
        
        // These four superiors belong only to the LowBandSwitchBypassCFSpanDepInfo passed into
        // AddMACSpecificDepInfos.
        superiors = new Type[] { typeof(BriroDor.GPSA.Deps.ScpiPreampBandDepInfo), typeof(BriroDor.GPSA.Deps.ScpiPreampOnDepInfo), typeof(BriroDor.GPSA.Deps.CenterFreqDepInfo), typeof(BriroDor.GPSA.Deps.SpanDepInfo) };
        MicrowavePathStateUtility.AddMACSpecificDepInfos(_dependencyResolver, this, null, true, true, new LowBandSwitchBypassCFSpanDepInfo(_dataDictionary, superiors));


        // The deferred output deps are added here. The initial ones are added separately by
        // AddSystemIOPropertyDepInfos.
        AddDeferredSystemIOPropertyDepInfos();
        // ESC deps are added if any one of the three licenses is held. TrackDelay and TrackingPeak
        // are added only under the swept TG license.
        if (EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed || EscUtils.EscLicensed)
        {
            AddEscDepInfos();
            if (EscUtils.SweptTgLicensed)
            {
                _dependencyResolver.Add(new TrackDelayDepInfo(_dataDictionary));

                _dependencyResolver.Add(new TrackingPeakDepInfo(_dataDictionary));

            }
        }

        // Add span abort triggers
        IFrequencyParameter param1 = _dataDictionary["Center Frequency"] as Keysight.SA.Data.IFrequencyParameter;
        // Both parameters go to SubscribeToFrequencyChangeEvents. If either entry is not a
        // frequency parameter, its `as` cast passes null.
        IFrequencyParameter param2 = _dataDictionary["Span"] as Keysight.SA.Data.IFrequencyParameter;
        SubscribeToFrequencyChangeEvents(param1, param2);

        // Each PureSuperiorDepInfo wraps one named dictionary entry with a false flag. These are
        // interleaved with typed deps such as MixerPathDepInfo and InputPortDepInfo.
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "TraceZoomWindowActive", false));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExtMixBand", false));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Harmonic", false));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExtMixCableIFLoss", false));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "LoDoubler", false));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExtMixBiasState", false));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExtMixBias", false));
        _dependencyResolver.Add(new MixerPathDepInfo(_dataDictionary));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExternalMixerUserIFFreq", false));
        _dependencyResolver.Add(new UsbExternalMixerDepInfo(_dataDictionary));
        _dependencyResolver.Add(new InputPortDepInfo(_dataDictionary));
        _dependencyResolver.Add(new ExtMixIFTypeDepInfo(_dataDictionary));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RF Input Port", false));
        _dependencyResolver.Add(new SecondInputAttenDepInfo(_dataDictionary));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "SNS Attached", false));

        // ConnectEvents is called on the same instance after it has been added to the resolver.
        BriroDor.GPSA.Deps.ZoneSpanZoomWindowOnDepInfo zoomWindowOn = new BriroDor.GPSA.Deps.ZoneSpanZoomWindowOnDepInfo(_dataDictionary, this);
        _dependencyResolver.Add(zoomWindowOn);
        zoomWindowOn.ConnectEvents(); 

        // The platform value is unboxed directly to bool. A null entry throws
        // NullReferenceException, and a non-bool entry throws InvalidCastException.
        if ((bool)_platform["RF Preselector Avail"])
        {
            _dependencyResolver.Add(new BriroDor.GPSA.Deps.StopUIMessageDepInfo(this, _dataDictionary));
        }
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "LegacyAverageHold", false)); 
        _dependencyResolver.Add(new BriroDor.GPSA.Deps.InternalPreampWarningDepInfo(_dataDictionary, this));

        EmiUtilities.AddLISNDepInfos(this, DependencyResolver);
        DependencyResolver.Add(new SetupOnlyDepInfo(this, this.DataDictionary));
        DependencyResolver.Add(new RefLevelOffsetStateDepInfo(this.DataDictionary));
        DependencyResolver.Add(new BandLimitExtensionDepInfo(this.DataDictionary));
        _dependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "SettingsAlertSet", false));
        DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Max Mixer Level Rule", false));

        // ImageProtectState and ImageProtect are the parameters that
        // GetRequiredPhysicsResourceList later reads to decide on the low band bypass switch lock.
        DependencyResolver.Add(new ImageProtectStateDepInfo(_dataDictionary));
        DependencyResolver.Add(new ImageProtectDepInfo(_dataDictionary, this));

        DependencyResolver.Add(new PureSuperiorDepInfo(this.DataDictionary, "LegacyPeakDetector", false));


        }
        #region "RevB.01 update (NP Development)"
        /// <summary>
        /// Hands the names "SpanDefault" and "SpanMax" to the CF min/max dep. Being virtual, a
        /// subclass can replace this step, but CreateDependencies still calls it right after
        /// BuildDependencies.
        /// </summary>
        protected virtual void InitializeCfMinMaxDep()
        {
            BriroDor.GPSA.Deps.CurrentCFMinMaxDepInfo currentMinMaxCF = (BriroDor.GPSA.Deps.CurrentCFMinMaxDepInfo)(Object)_dependencyResolver.GetDependencyInfo("CurrentCFMinMaxDepInfo");
            currentMinMaxCF.LoadSpanStuff("SpanDefault", "SpanMax");
        }
        #endregion
        #region "RevB.01 update (NP Development)"
        /// <summary>
        /// Adds only the initial output deps, with NoResultsBitsManager. The analog-out deps come
        /// later from AddDeferredSystemIOPropertyDepInfos.
        /// </summary>
        protected override void AddSystemIOPropertyDepInfos()
        {
            // Add all Output (SystemIOProperty) DepInfos.  
            
            OutputDepFactory.AddInitialDeps(this, _dependencyResolver, NoResultsBitsManager);
        }
        /// <summary>
        /// Registers the demod-type dep, then analog-out and analog-out-conflict deps, each driven
        /// by a GPSA engine object and that engine's extra superiors.
        /// </summary>
        protected virtual void AddDeferredSystemIOPropertyDepInfos()
        {
            //
            // Add AnalogOut control DepInfo (GPSA specific)
            //
            _dependencyResolver.Add(new
                AnalogOutDemodTypeDepInfo(_dataDictionary, "DemodType"));

            // AddDeferredDeps returns the abort/restart dep that it created. Its handle is kept
            // here only to hook its OnAdjust event.
            SystemIOPropertiesAbortRestartDepInfo sioAbortRestart = OutputDepFactory.AddDeferredDeps(this, _dependencyResolver, new AnalogOutDepInfo(this, BriroDor.Types.AnalogOutMode.None, new BriroDor.GPSA.Deps.GpsaAnalogOutDepInfoEngine(this._dataDictionary), BriroDor.GPSA.Deps.GpsaAnalogOutDepInfoEngine.AdditionalSuperiors), new AnalogOutConflictDepInfo(this, new BriroDor.GPSA.Deps.GpsaAnalogOutConflictDepInfoEngine(this._dataDictionary), BriroDor.GPSA.Deps.GpsaAnalogOutConflictDepInfoEngine.AdditionalSuperiors));

            // Whenever the abort/restart dep adjusts, SetupChanged runs. Each call of this method
            // adds one more handler.
            sioAbortRestart.OnAdjust += new EventHandler(SetupChanged);
        }
        /// <summary>
        /// The obsolete ESC factory is still called, with its compiler warning suppressed around
        /// that call only. The mode-level deps are added after it.
        /// </summary>
        protected virtual void AddEscDepInfos()
        {
            
#pragma warning disable CS0618 // Type or member is obsolete
            EscDepFactory.AddDeps(this, _dependencyResolver);
#pragma warning restore CS0618 // Type or member is obsolete
            EscModeLevelDepFactory.AddDeps(base.DataDictionary, _dependencyResolver);
        }
        #endregion

        /// <summary>
        /// Returns the `_paramGroups` Hashtable itself, so callers can change the shared table.
        /// </summary>
        public Hashtable ParamGroups { get { return _paramGroups; } }

        /// <summary>
        /// Gives access to the engine adapter.
        /// </summary>
        public CreateEngineAdapters EngineAdapter { get { return _engineAdapters; } }

        /// <summary>
        /// Various features can be overridden here, to replace hardware for simulated data.
        /// </summary>
        void DoDeveloperOverrides()
        {
            // Override the measurement's use of SpecAn for DCL collection, when registry key is enabled
            if (!RegHelper.TryGetKeyValue<int>(RegistryKeys.Debug, "SimWhenHwMissing", out int sim) || sim == 0)
                return;

            // Both guards must pass before the override happens: the registry value must be
            // nonzero and the engine's physics server must report being simulated.
            if (_engine.PhysicsStatusProvider.IsSimulatedServer == false)
                return;

            // Do override (only when SpecAn engine server is actually simulated)
            var physicsSourceLocationTypeParam = base.DataDictionary.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType);
            // Value and DefaultValue are set together, so resetting this parameter to its default
            // keeps the digital-capture location.
            physicsSourceLocationTypeParam.Value = physicsSourceLocationTypeParam.DefaultValue = PhysicsEnums.LocationType.UseDigitalCaptureLocation; // simulate
        }

        #region MeasurementBase

        /// <summary>
        /// Executing measurement wasn't the active measurement, and has been switched away from. 
        /// Override and shut down anything that acquisition or computation related, since we'll no
        /// longer be used to control the App.
        /// </summary>
        protected override void OnMeasOff()
        {
            // Base shutdown runs first, then `_active` is cleared.
            base.OnMeasOff();

            _active = false;

            // The preamp warning is cleared only if it is currently set. The minimum frequency is
            // fetched, wrapped by GetPreampMinFreqObj and passed to ClearPreampWarning.
            IBooleanParameter preampWarning = base.DataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
            if (preampWarning.Value)
                BriroDor.GPSA.Deps.InternalPreampWarningDepInfo.ClearPreampWarning(preampWarning, BriroDor.GPSA.Deps.InternalPreampWarningDepInfo.GetPreampMinFreqObj(BriroDor.GPSA.Deps.InternalPreampWarningDepInfo.GetPreampMinFreq(base.DataDictionary)));
        }

        /// <summary>
        /// Executing measurement is the active measurement. Override and prepare anything that
        /// acquisition or computation related, since we'll be in control of the App.
        /// </summary>
        protected override void ExitMeasOff()
        {
            // `_configureSweep` and `_active` are set on every activation, before the globals are
            // validated.
            base.ExitMeasOff();
            
            _configureSweep = true;

            _active = true;
            ValidateMeasGlobals();

            // The warning is raised only if the preamp is not Off and the start frequency is
            // strictly below the minimum. Example: with a minimum of 1e6 Hz, a start of 5e5 sets
            // the warning, but a start of exactly 1e6 does not.
            if (base.DataDictionary.SafeGet<PreampModeEnumParam>("Internal Preamp Mode").Value != PreampMode.Off)  // No need to start if 'OFF'
            {
                double minAllowedFreq = BriroDor.GPSA.Deps.InternalPreampWarningDepInfo.GetPreampMinFreq(base.DataDictionary);
                double startFreq = base.DataDictionary.SafeGet<IFrequencyParameter>("Start Frequency").Value;
                if (startFreq < minAllowedFreq)
                {
                    IBooleanParameter preampWarning = base.DataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
                    BriroDor.GPSA.Deps.InternalPreampWarningDepInfo.SetPreampWarning(preampWarning, BriroDor.GPSA.Deps.InternalPreampWarningDepInfo.GetPreampMinFreqObj(minAllowedFreq));
                }
            }

        }

        public override void Stop()
        {
            // Base stop runs first. The started flag is then cleared only if the entry exists as a
            // boolean parameter.
            base.Stop();

            // alert user that measurement has been stopped
            Keysight.SA.Data.IBooleanParameter measStarted = this._dataDictionary["MeasurementStarted"] as Keysight.SA.Data.IBooleanParameter;
            if (measStarted != null)
            {
                measStarted.Value = false;
            }
        }

        public override void Start()
        {
            // The SNS-attached state is copied from its thread-side parameter before base.Start,
            // as PrepareResources also does.
            _snsAttached.Value = _threadSnsAttached.Value;

            base.Start();

            IBooleanParameter useRangeSettings = base.DataDictionary.SafeGet<IBooleanParameter>("SA Use Range Settings");
            // This is a one-shot copy of the ten saved "SA Range" values into the live center,
            // span, RBW, points, time, atten, preamp, EMC standard and reference level parameters.
            if (useRangeSettings.Value)
            {
                IFrequencyParameter centerFreqParam = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                IFrequencyParameter spanParam = base.DataDictionary.SafeGet<IFrequencyParameter>("Span");
                IFrequencyParameter rbwParam = base.DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
                IIntParameter sweepPointsParam = base.DataDictionary.SafeGet<IIntParameter>("Sweep Points");
                ITimeParameter sweepTimeParam = base.DataDictionary.SafeGet<ITimeParameter>("Sweep Time");
                IRelativeAmplitudeParameter attenParam = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
                IBooleanParameter preampParam = base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
                IEnumParameter preampBandParam = base.DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
                IEnumParameter emcStandardParam = base.DataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
                IAmplitudeParameter refLevParam = base.DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                IFrequencyParameter rangeCenterFreqParam = base.DataDictionary.SafeGet<IFrequencyParameter>("SA Range Cent Freq");
                IFrequencyParameter rangeSpanParam = base.DataDictionary.SafeGet<IFrequencyParameter>("SA Range Span");
                IFrequencyParameter rangeRbwParam = base.DataDictionary.SafeGet<IFrequencyParameter>("SA Range RBW");
                IIntParameter rangeSweepPointsParam = base.DataDictionary.SafeGet<IIntParameter>("SA Range Sweep Point");
                ITimeParameter rangeSweepTimeParam = base.DataDictionary.SafeGet<ITimeParameter>("SA Range Sweep Time");
                IRelativeAmplitudeParameter rangeAttenParam = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SA Range Atten");
                IBooleanParameter rangePreampState = base.DataDictionary.SafeGet<IBooleanParameter>("SA Range Preamp State");
                IEnumParameter rangePreampBand = base.DataDictionary.SafeGet<IEnumParameter>("SA Range Preamp Band");
                IEnumParameter rangeEmcStandard = base.DataDictionary.SafeGet<IEnumParameter>("SA Range EMC Standard");
                IAmplitudeParameter rangeRefLev = base.DataDictionary.SafeGet<IAmplitudeParameter>("SA Range Ref Level");

                centerFreqParam.Value = rangeCenterFreqParam.Value;
                spanParam.Value = rangeSpanParam.Value;
                rbwParam.Value = rangeRbwParam.Value;
                sweepPointsParam.Value = rangeSweepPointsParam.Value;
                sweepTimeParam.Value = rangeSweepTimeParam.Value;
                attenParam.Value = rangeAttenParam.Value;
                preampParam.Value = rangePreampState.Value;
                preampBandParam.Value = rangePreampBand.Value;
                emcStandardParam.Value = rangeEmcStandard.Value;
                refLevParam.Value = rangeRefLev.Value;
                // Clearing the flag means later Starts leave the live settings alone until
                // something sets it again.
                useRangeSettings.Value = false;
            }

            // Corrections need to be checked for cal validity for certain (such as T&G) measurements
            if (EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed || EscUtils.EscLicensed)
                CheckTgUncal();

            // alert user that measurement has started
            Keysight.SA.Data.IBooleanParameter measStarted = this._dataDictionary["MeasurementStarted"] as Keysight.SA.Data.IBooleanParameter;
            // The started flag is raised last, after base.Start, the range copy and the TG uncal
            // check.
            if (measStarted != null)
            {
                measStarted.Value = true;
            }
        }

        /// <summary>
        /// This is called AFTER the Acquistion has been stopped.
        /// Called by ReleaseResources
        /// 
        /// Each major subclass measurement should override ReleaseEngineResources() instead of modifying ReleaseResources()
        /// </summary>
        protected virtual void ReleaseEngineResources()
        {
            // ReleaseResources calls this only while holding `_stateLock`, after the engine state
            // machine has been stopped.
            _engine.ReleaseResources();
        }

        /// <summary>
        /// Teardown mirrors PrepareResources. Local ESC events are released and SweptSAActive is
        /// cleared before base release. The engine state machine is stopped before engine resources
        /// are released under the lock.
        /// </summary>
        public override void ReleaseResources()
        {
            _escMeasLocalParamEvents.ReleaseResources();
            IBooleanParameter sweptSAActiveParam = _dataDictionary["SweptSAActive"] as IBooleanParameter;
            if (sweptSAActiveParam != null)
            {
                sweptSAActiveParam.Value = false;
            }

            

            base.ReleaseResources();

            _engine.StopStateMachine();
            lock (_stateLock)
            {
                ReleaseEngineResources();
            }
            // `_prepped` is cleared only after the engine resources are released.
            _prepped = false;

            // The delegate being removed compares equal to the one added in PrepareResources,
            // since both name the same target and method.
            _engine.EEPROMReadFailure -= new EventHandler(EventHandle_EEPROMReadFailure);

            // The noise source is put back into the state NoiseSourceSetup produces; see that
            // method.
            NoiseSourceSetup();
            if (EscUtils.EscLicensed)
            {
                // This removal is guarded by the same ESC license check as the matching addition
                // in PrepareResources.
                _engine.Sweep.AcquisitionError -= AcquisitionErrorHandler;

            }

            if (null != _ademodUiFunctions) _ademodUiFunctions.ReleaseResources();

            IMessageService messageService = InstrumentServiceProvider.GetService< IMessageService>();

            // The LO-overload status bit and the settings alert are both cleared so neither
            // outlives the measurement.
            messageService.ClearStatusBit(BriroDor.Types.StatusQuestionableIntegrity.LOMayOverloadIF);
            IBooleanParameter tbSettingsAlert = _dataDictionary.SafeGet<IBooleanParameter>("SettingsAlertSet");
            tbSettingsAlert.Value = false;
            
        }

        /// <summary>
        /// This is called BEFORE the Acquisition Begins.
        /// Acquire resources as needed by acquisition environment and/or computation environment.
        /// </summary>
        public override void PrepareResources()
        {
            // Base preparation runs first, then the engine. The ADC overload state is reset and
            // published, so an earlier overload is not still reported.
            base.PrepareResources();

            _engine.PrepareResources();
            _statusBits.AdcOverloadState = false;
            _statusBits.PublishAdcOverloadStatus();

            IBooleanParameter sweptSAActiveParam = _dataDictionary["SweptSAActive"] as IBooleanParameter;
            if (sweptSAActiveParam != null)
            {
                sweptSAActiveParam.Value = true;
            }

            // If SNS is attached, an advisory is posted and ENRRead runs before NoiseSourceSetup
            // chooses the noise source type.
            _snsAttached.Value = _threadSnsAttached.Value;
            if (_snsAttached.Value)
            {                
                _messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.SNSAutoEnable));
                ENRRead();
            }
            NoiseSourceSetup();

            // Adds one EEPROM-failure handler per PrepareResources call. ReleaseResources removes
            // it again.
            _engine.EEPROMReadFailure += new EventHandler(EventHandle_EEPROMReadFailure);
            IEnumParameter noiseSourceStateParam = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceState");
            noiseSourceStateParam.Value = OnOffValue.On;
            // Parameter references are cached here for later use. The SigID parameters below are
            // cached the same way.
            _escCalculatingOpenShort = _dataDictionary.SafeGet<IBooleanParameter>("EscCalculatingOpenShort");

            _trackingPeakParamEvents.PrepareResources();
            if (EscUtils.EscLicensed)
            {
                _engine.Sweep.AcquisitionError += AcquisitionErrorHandler;
            }

            _sigId = _dataDictionary.SafeGet<IBooleanParameter>("SigID");
            _sigIdMode = _dataDictionary.SafeGet<IEnumParameter>("SigIDMode");
            _sigIdSupported = _dataDictionary.SafeGet<IBooleanParameter>("SidIDSupported");


            // `_forceSetup` is raised on every preparation. `_prepped` follows once all caching
            // and event wiring is done.
            _forceSetup = true;

            _prepped = true;


            if (null != _ademodUiFunctions) _ademodUiFunctions.PrepareResources();

            #region Swept Abort
            // Trigger parameter events are prepared last.
            _triggerParamEvents.PrepareResources();
            #endregion
        }


        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            // Adds external-gain step providers for the Y scale per division, together with the Y
            // scale type parameter, on top of the base providers.
            this.SetupExtGainStepRpgProviders("YScalePerDiv", "Y Scale Type");
        }


        /// <summary>
        /// First forces the state On and the engine type Internal. It then reads whether the engine
        /// reports SNS connected. If not, the type parameter is forced to Internal. The final
        /// engine type always follows the type parameter. Example: if SNS is connected but the
        /// parameter says Internal, the engine briefly gets SNS and is then set back to Internal.
        /// </summary>
        private void NoiseSourceSetup()
        {
            _noiseSourceState.Value = OnOffValue.On; // Non-Persistent State=ON
            _engine.NoiseSourceTypeUpdate(NoiseSourceType.Internal);
            _engine.NoiseSourceStateUpdate(OnOffValue.On);
            if (_engine.SNSConnectedState)
            {
                _engine.NoiseSourceTypeUpdate(NoiseSourceType.SNS);
                _engine.NoiseSourceStateUpdate(OnOffValue.On);
            }
            else
            {
                _noiseSourceType.Value = NoiseSourceEnumType.Internal;
            }

            if (_noiseSourceType.Value.Equals(NoiseSourceEnumType.Internal))
            {
                _engine.NoiseSourceTypeUpdate(NoiseSourceType.Internal);
            }
            else
            {
                _engine.NoiseSourceTypeUpdate(NoiseSourceType.SNS);
            }
        }

        /// <summary>
        /// Delegates to the sweep-time dep when the lookup yields that GPSA type. If the lookup
        /// returns null or another type, the `as` cast gives null and the base check runs instead.
        /// </summary>
        public override void CheckMeasUncal()
        {
            BriroDor.GPSA.Deps.SweepTimeDepInfo sweepTime = _dependencyResolver.GetDependencyInfo(typeof(SweepTimeDepInfo)) as BriroDor.GPSA.Deps.SweepTimeDepInfo;
            if (sweepTime == null)
            {
                // default to parent check meas uncal                 
                base.CheckMeasUncal();
            }
            else
            {
                sweepTime.CheckMeasUncal();
            }
        }

        /// <summary>
        /// Adjusts the TG uncal dep only when one is registered; otherwise this does nothing. Start
        /// calls it only under the ESC/TG licenses.
        /// </summary>
        private void CheckTgUncal()
        {
            DependencyInfo tgUncalDepInfo = this._dependencyResolver.GetDependencyInfo(typeof(TgUncalDepInfo));
            if (tgUncalDepInfo != null)
            {
                tgUncalDepInfo.Adjust();
            }
        }
         #region "RevB.01 update (NP Development)"
        /// <summary>
        /// Adds the low band bypass switch lock when image protection is in use.
        /// </summary>
        /// <param name="requiredPhysicsResourceList"></param>
        /// <returns></returns>
        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            // Starts from the base list and replaces a null result with an empty list, so callers
            // always get a list back.
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            if (requiredPhysicsResourceList == null)
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();

            // The short-circuiting `&&` skips both dictionary reads when standard physics locks
            // are off. The switch lock is added only when image protect is on and set to
            // ImageProtection.
            if (UseStandardPhysicsLocks && DataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value &&
                DataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value.Equals(SWPreselectionEnum.ImageProtection))
                requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.LowBandBypassSwitch);
            return requiredPhysicsResourceList;
        }
        #endregion

        /// <summary>
        /// This method is what gets run when the Sweep task is excecuted.
        /// </summary>
        protected override void OnIdle()
        {
            // Writes only a verbose trace line tagged with `_name`; nothing else happens on idle.
            Trace.WriteLineIf(_debug.TraceVerbose, "OnIdle()", _name);
        }

        #endregion
    }

//namespace
}
