/*
 * Implements the state-machine callbacks that drive a swept spectrum measurement. OnAcquisition
 * applies pending settings to the engine under the _stateLock then _engine locks and starts a
 * sweep. OnEngineComplete copies counter results and signals completion back to the state machine.
 * Setup changes raise _configureSweep and RestartPending on the engine and abort and restart an
 * active measurement. _acgChunkCounter steps through the AMPCOR chunk list, one chunk per
 * acquisition, and OnProcessResults and OnDone read it to detect a full pass. Recall runs in two
 * steps: RecallingState sets the "Recall" flag and restores limits and zone data, and
 * RecalledState pushes noise-source settings to the engine and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;



using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.GPSA.Rules;
using BriroDor.Application;
using StateMachine = BriroDor.StateMachine.MeasStateMachine;
using BriroDor.StateMachine;
using BriroDor.Utils;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using Agilent.SAPhysics.NoiseSource;
using BriroDor.Types;
using BriroDor.Measurements.StateFactories;
using BriroDor.SystemInternal;
using Agilent.Physics;


using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using MeasStateMachine = BriroDor.StateMachine.MeasStateMachine;
using IDataObject = Keysight.SA.Data.IDataObject;
namespace BriroDor.Measurements
{
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler
    {
        /// <summary>
        /// After the base ready handling, drops the engine's stored traces. The null check skips
        /// this when no engine is assigned yet.
        /// </summary>
        protected override void OnReady()
        {
            base.OnReady();
            if (_engine != null)
                _engine.ClearStoredTraces();
        }


        /// <summary>
        /// Empty hook in this class. Derived measurements can override it to add their own sweep
        /// setup.
        /// </summary>
        protected virtual void CustomSweepSetup()
        {
        }

        /// <summary>
        /// Presets the measurement with the meas preset state set for the duration of the preset.
        /// </summary>
        public void MeasPreset(object sender, EventArgs e)
        {
            // "MeasPresetState" reads true only while Preset runs, so code reached from Preset can
            // tell a measurement preset apart from other presets.
            IBooleanParameter demodPreset = _dataDictionary.SafeGet<IBooleanParameter>("MeasPresetState");
            demodPreset.Value = true;
            Preset();
            demodPreset.Value = false;
        }
        /// <summary>
        /// Copies the demod settings from the data dictionary into the engine's analog demod. It is
        /// turned on only when a demod type is selected and analog out is not Off; otherwise it is
        /// deactivated.
        /// </summary>
        protected void SetupAnalogDemod()
        {
            var ad = _engine.AnalogDemod;
            DemodType demodType = (DemodType)(_dataDictionary.SafeGet<IEnumParameter>("DemodType").Value);

            IEnumParameter analogOut = _dataDictionary["Analog Out"] as IEnumParameter;
            // A missing "Analog Out" parameter, or one that is not an enum parameter, counts as
            // enabled, so demod can still turn on without it.
            bool analogOutstate = analogOut == null || (AnalogOutMode) analogOut.Value != AnalogOutMode.Off;

            if (demodType != DemodType.Off && analogOutstate)
            {
                ad.Active = true;
                ad.AudioEnable = true;
                ad.AnalogOut = true;
                double Span = _spanUI.Span.Value;

                // In zero span the demod channel bandwidth follows the current RBW. In a nonzero
                // span each demod type has its own channel bandwidth parameter. The switch has no
                // default, so any other type keeps the previous bandwidth.
                if (Span == 0.0)
                {
                    ad.ChannelBandwidth = _bandGroup.RbwX.Value;
                }
                else
                {
                    switch (demodType)
                    {
                        case DemodType.AM:
                            ad.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("AMChannelBW").Value;
                            break;
                        case DemodType.FM:
                            ad.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("FMChannelBW").Value;
                            break;
                        case DemodType.PM:
                            ad.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("PMChannelBW").Value;
                            break;
                    }
                }
                ad.RbwShape = (RbwShape)_dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value;
                // Continuous demod is used only in zero span. DemodTypeChanged executes the demod
                // at once when this is true.
                ad.Continuous = Span == 0.0;
                Deemphasis deem = (Deemphasis)_dataDictionary.SafeGet<IEnumParameter>("Deemphasis").Value;
                // De-emphasis is enabled for any setting other than Off, and the time constant
                // comes from PhysicsTypeRules for the chosen setting.
                ad.DeEmphasisEnable = (deem != Deemphasis.Off);
                ad.DeEmphasis = PhysicsTypeRules.DeEmphasisToTime(deem);
                ad.DemodTime = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                ad.DemodType = demodType;
                ad.RFSignalInput = (RFSignalInput)(_dataDictionary.SafeGet<IEnumParameter>("RF Signal Input")).Value;
                ad.RfInputPort = (RfInputPort)(_dataDictionary.SafeGet<IEnumParameter>("RF Input Port")).Value;
                ad.MixerSetup = ExtMixUtil.GetUIMixerSetup();
            }
            else _engine.AnalogDemod.Active = false;
        }


        /// <summary>
        /// A pause started by OnAcquisition for an AMPCOR chunk change sets _isAcgPaused. Here that
        /// marker is consumed and the break flag is raised. A pause from anywhere else leaves the
        /// break flag untouched.
        /// </summary>
        protected override void DoWorkAfterPaused()
        {
            base.DoWorkAfterPaused();
            if (_isAcgPaused)
            {
                _isAcgPaused = false;
                _isAcgBreak.Value = true;
            } // break out of while loop if in acg mode
        }
        protected override void DoWorkAfterResumed()
        {
            base.DoWorkAfterResumed();
            // Every resume lowers the break flag, whatever caused the pause.
            _isAcgBreak.Value = false; // get rid of break statement in while loop
        }

        protected override void OnDone()
        {
            // Continuous mode is switched back off only after a full AMPCOR pass, when the chunk
            // counter has wrapped to 0, and only if _contModeChanged is set. The flag is then
            // cleared so this runs once.
            if ((_acgChunkCounter == 0) && (_contModeChanged == true))
            {
                ContinuousMode.Value = false; // toggle back the continuous mode
                _contModeChanged = false;     // get ready for next time
            }
        }


        protected override void OnAcquisition()
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "OnAcquisition()", _name);

            // Until the measurement is prepped nothing runs, not even the sweep-start event.
            if (!_prepped) return;

            if (SweepStartEvent != null)
                SweepStartEvent(this, EventArgs.Empty);

            // With skip set, no sweep is made. Completion is signalled at once, so the state
            // machine moves on without engine data.
            if (_skip.Value)
            {
                s_signaledDone = true;
                SignalMeasControlEv(MeasControlEv.Complete);
                return;
            }

            // Blocks until the engine is idle. The disposal flag is checked afterwards because
            // Dispose may have set it during the wait.
            _engine.IdleWait.WaitOne();
            if (_disposing) return;
            s_signaledDone = false;
            // Locks are taken in the order _stateLock, then _engine. OnEngineComplete,
            // DemodTypeChanged and ConfigureSetupAfterChange use the same order.
            lock (_stateLock)
            {

                lock (_engine)
                {

                    // Call into derived class's OnSetup method
                    // to update settings
                    if (_forceSetup) OnSetup();
                    // In CPU-shift signal ID with image-shift mixing locked, sweeps alternate
                    // between the two traces. A normal sweep updates trace 1 and an image-shifted
                    // sweep updates trace 2. _secondSweep is flipped in OnEngineComplete after
                    // each finished sweep.
                    if (_sigId.Value && ((SigIDMode)_sigIdMode.Value == SigIDMode.CpuShift))
                    {

                        if (_engine.Sweep.Inputs.ImageShiftMixingLock.Equals(ImageShiftMixingLockEnum.RunShiftMixingLocked))
                        {
                            _engine.UserTraces[0].Update = !_secondSweep;
                            _engine.UserTraces[1].Update = _secondSweep;
                            _engine.Sweep.Inputs.ImageShiftMixing = _secondSweep;

                            {

                                IIntParameter selectTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTraceDisplayOnly");

                                if (_secondSweep)
                                {
                                    // The displayed-trace selector is 1-based, so 2 selects the
                                    // image-shifted trace.
                                    selectTrace.Value = 2;
                                }
                                else
                                {
                                    selectTrace.Value = 1;
                                }
                            }
                        }
                    }

                    SweepParms parms = _engine.Sweep.Inputs;


                    // AMPCOR 
                    if (_acgParams.Count > 1)
                    {
                        // Each acquisition sweeps one AMPCOR chunk. For example, a chunk from 1
                        // GHz to 3 GHz gives a center of 2 GHz and a span of 2 GHz, with the
                        // chunk's own point count and sweep time.
                        AmpcorGroupParams p = (AmpcorGroupParams)_acgParams[_acgChunkCounter];

                        double cf = (p.StartFreq + p.StopFreq) / 2;
                        double span = p.StopFreq - p.StartFreq;

                        parms.CenterFrequency = cf;
                        parms.Span = span;
                        parms.DataAmount = p.Points;
                        parms.SweepTime = p.SweepTime;
                        parms.AmpcorGroupCounter = _acgChunkCounter;

                        // The counter advances and wraps. With three chunks it goes 0→1→2→0, so
                        // the chunk at index 2 leaves the counter at 0 for OnProcessResults and
                        // OnDone.
                        if (_acgChunkCounter < _acgParamsLength - 1)
                        {
                            // once done a chunck, increment it
                            _acgChunkCounter++;
                        }
                        else
                        {
                            _acgChunkCounter = 0;
                        }
                        // p now refers to the chunk for the next acquisition. If AMPCOR is on for
                        // that chunk, the measurement pauses, and DoWorkAfterPaused then raises
                        // the break flag.
                        p = (AmpcorGroupParams)_acgParams[_acgChunkCounter];

                        if (p.IsAmpCorOn)
                        {
                            _isAcgBreak.Value = false; // get rid of break statement in while loop
                            _acgRangeNum.Value = p.AmpcorGroupRangeNum; //counter of how many acgrun done.

                            _isAcgPaused = true; // mark that we are 'paused' on purpose .. because AmpCorGroup is changing
                            base.Pause(); // first do a pause	
                        }


                    }

                    // Inputs are read again after the chunk block, and the rest of the method
                    // works on this instance.
                    parms = _engine.Sweep.Inputs;

                    if (_engine.AnalogDemod.Active)
                    {
                        // In zero span the demod tunes to the sweep center. Otherwise it tunes to
                        // the X value of the selected marker, where SelectedMarker is 1-based: a
                        // value of 1 reads MarkerX[0]. A NaN X falls back to the sweep center.
                        if (parms.Span == 0.0)
                            _engine.AnalogDemod.CenterFrequency = parms.CenterFrequency;
                        else
                        {
                            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
                            ITimeFreqParameterArray markerXes = _dataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerX");
                            double adCf = markerXes[selectedMarker.Value - 1].Value;
                            if (Double.IsNaN(adCf))
                            {
                                adCf = parms.CenterFrequency;
                            }
                            _engine.AnalogDemod.CenterFrequency = adCf;
                        }
                    }

                    // With analog out in Ref mode, the display's reference level, scale per
                    // division and log/linear scale type are copied into the sweep parameters.
                    if (parms.SAInputOutputs.AnalogOut == AnalogOutMode.Ref)
                    {
                        parms.RefLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("ReferenceLevel").Value;
                        parms.ScalePerDiv = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv").Value;
                        parms.ScaleTypeLog =
                            (((EnumParameter<ScaleType>)_dataDictionary.SafeGet<ScaleTypeEnumParam>("Y Scale Type")).Value == ScaleType.Log);
                    }

                    // The hold count takes the raw counter, but the parameter count is at least 1.
                    // A counter of 0 becomes 1, and 5 stays 5.
                    _engine.Sweep.AverHoldCount = _measSM.AverageCounterNoLimit;
                    parms.AverageCountNoLimit = Math.Max(1, _measSM.AverageCounterNoLimit);



                }
            }

            // Status bits are reset for the new sweep before Execute. Both calls run after the
            // locks are released.
            _statusBits.BeginNewSweep();
            _engine.Execute();
        }


        protected override void OnProcessResults()
        {


            // The average counter moves only when the chunk counter is 0. With one entry, the
            // chunk branch in OnAcquisition never runs, so every result counts. With several
            // entries, only the result after the last chunk counts. With an empty list, nothing is
            // counted here.
            if ((_acgParams.Count > 0) && (_acgChunkCounter == 0))
            {
                // increment AverageCounter for with AMPCOR off ,or after done with a set of AMPCOR chunks acquired
                AverageCounter.Value = AverageCounter.Value + 1;
            }


            Trace.WriteLineIf(_debug.TraceVerbose, "OnProcessResults()", _name);
            if (ProcessResultsEvent != null) ProcessResultsEvent(this, EventArgs.Empty);

        }

        protected override void ExitProcessResults()
        {
            // Leaving result processing always clears the open/short calculating flag.
            _escCalculatingOpenShort.Value = false;
        }

        protected override void OnMeasInvalidProcessResults()
        {

            // For invalid data, each trace that is set to update is cleared. Listeners then get
            // the same results event as a valid sweep, before the base handling runs.
            for (int i = 0; i < _userTraceUI.TraceUpdates.Size; ++i)
            {
                if (_userTraceUI.TraceUpdates[i].Value) { _userTraceUI.DoClearTrace((WhichTrace)i); }
            }
            if (ProcessResultsEvent != null) ProcessResultsEvent(this, EventArgs.Empty);
            base.OnMeasInvalidProcessResults();


        }

        protected override int MeasInvalidIdleWait { get { return 5; } }

        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "OnAbort() calling engine.Abort()", _name);
            // The engine is aborted first, then any running auto-level. An abort reached from the
            // DataInvalid state is also counted in _acquisitionsAborted.
            _engine.Abort();

            if (_autoLevel != null)
                _autoLevel.Abort();

            if (lastState == MeasStateMachine.MeasState.DataInvalid)
                _acquisitionsAborted++;
        }

        public virtual void ResetDynamicLimits()
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "ResetDynamicLimits()", _name);

            // Ref value has max and min dependant upon scale type.
            IAmplitudeParameter yref = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            yref.MaxValue = 2000;
            yref.MinValue = -2000;
            // Frequency range sources are checked in order. Platform data gives the defaults, port
            // 2 of the RF input replaces the maximum, and an external mixer replaces both, so the
            // mixer limits win whenever they apply.
            double freqMin = (double)_platform["FreqMin"];
            double freqMax = (double)_platform["FreqMax"];

            IFrequencyParameter cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");

            //
            // if using Port 2 of MechTuned preselector then change the stop freq to value from platform data (the
            // preselector tunes to a higher freq range for Port 2).
            //
            var inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
            var rfInputPort = _dataDictionary.SafeGet<IEnumParameter>("RF Input Port");
            if (inputPort.Value.Equals(SignalInput.RF) && rfInputPort.Value.Equals(RfInputPort.Port2))
            {
                freqMax = (double)_platform["RFPreselFreqRangePort2"];
            }
            // change the min and max limits for Center Frequency, now that we have multiple
            // types of external mixer architectures available.
            if (inputPort.Value.Equals(SignalInput.ExternalMixer)) // SignalInput.ExternalMixer
            {
                IFrequencyParameter freqLimits = _dataDictionary.SafeGet<IFrequencyParameter>("ExtMixFreqLimits");
                freqMin = freqLimits.MinValue;
                freqMax = freqLimits.MaxValue;
            }
            // Start, stop and center limits are only widened here, never narrowed. For example, if
            // the stop limit is already at or above freqMax, all three maxima stay as they are.
            if (freqMin < _freqGroup.StartUI.MinValue)
            {
                _freqGroup.StartUI.MinValue = freqMin;
                cf.MinValue = freqMin;
                _freqGroup.StopUI.MinValue = freqMin;
            }
            if (freqMax > _freqGroup.StopUI.MaxValue)
            {
                _freqGroup.StopUI.MaxValue = freqMax;
                cf.MaxValue = freqMax;
                _freqGroup.StartUI.MaxValue = freqMax;
            }


            _peakSearchUI.Threshold.MinValue = -2000;
            _peakSearchUI.Threshold.MaxValue = 2000;


            var gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            var accumulate = gateMethod.GetEnumMemberInfo(GateMethod.Accumulated);
            var tracking = gateMethod.GetEnumMemberInfo(GateMethod.Tracking);
            var stepped = gateMethod.GetEnumMemberInfo(GateMethod.SteppedBuckets);

            // When stepped buckets are available, it becomes the only enabled gate method and the
            // default. Otherwise all three methods are enabled and Accumulated is the default.
            if (IoUtils.IsSteppedBucketsAvailable)
            {
                accumulate.Enabled = false;
                tracking.Enabled = false;
                stepped.Enabled = true;
                gateMethod.DefaultValue = GateMethod.SteppedBuckets;
            }
            else
            {
                accumulate.Enabled = true;
                tracking.Enabled = true;
                stepped.Enabled = true;
                gateMethod.DefaultValue = GateMethod.Accumulated;
            }
        }


        protected virtual void ValidateMeasGlobals()
        {
            // Check for specific conditions before applying changes to meas globals
            IEnumParameter burstTrigLvlType = _dataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");
            bool trigRelAvailable = (bool)_dataDictionary["RFBurst Trigger Rel Available"];
            // A relative burst trigger level that the hardware cannot provide is forced back to
            // absolute.
            if (((RfBurstTriggerLevelType)burstTrigLvlType.Value == RfBurstTriggerLevelType.Relative) && !trigRelAvailable)
            {
                burstTrigLvlType.Value = RfBurstTriggerLevelType.absolute;
            }
        }

        public override void Preset()
        {

            // The noise source is set up after the base preset, and the SNS-attached parameter is
            // refreshed from the current attachment state.
            base.Preset();


            NoiseSourceSetup();
            _snsAttached.Value = SNSAttachedState;

        }

        public void PostPreset()
        {
            IBooleanParameter demodExists = _dataDictionary.SafeGet<IBooleanParameter>("ADemodExists");
            // If no analog demod is present, its parameters are disabled.
            if (!demodExists.Value)
            {
                _ademodUiFunctions.DisableDemodParameters();
            }

            // Perform any measurement specific post preset work here
            Hashtable platformDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The High ADC dither choice is enabled only if the platform database reports it as
            // available.
            bool adcDitherHighAvail = (bool)platformDb["ADCDitherHighAvail"];

            AdcDitherEnumParam ditherMode = _dataDictionary.SafeGet<AdcDitherEnumParam>("Adc Dither");
            ditherMode.HighEnabled = adcDitherHighAvail;

            NoiseSourceSetup();

            // Parameter lockouts are reset after the preset values are in place.
            GpsaLimitParamFactory.ResetLockouts(_dataDictionary);

            // Assuming standard for multi input architecture instruments is that the default 
            // input is the RF input port
            if (base.DataDictionary.Contains("Frequency Offset") &&
                base.DataDictionary.Contains("Input Port"))
            {

                // Both parameters must exist, because not every instrument has multiple inputs.
                // The frequency offset is disabled while the external mixer is the input.
                IFrequencyParameter frequencyOffset = base.DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                IEnumParameter inputPort = base.DataDictionary.SafeGet<IEnumParameter>("Input Port");

                // ExtMix will always have a toggle for the frequency offset not the RF
                frequencyOffset.Enabled = !inputPort.Value.Equals(SignalInput.ExternalMixer);
            }
        }

        protected static NuType Extract<NuType>(
            IDataDictionary dic,
            string varName,
            NuType defaultValue)
        {
            // Returns the parameter's value cast to NuType. A missing name, or an entry that is
            // not an IParameter, gives defaultValue instead. A value of a different type fails the
            // cast.
            IParameter param = dic[varName] as IParameter;
            return param != null ? (NuType)param.Value : defaultValue;
        }

        /// <summary>
        /// Release the managed resources used by the measurement
        /// </summary>
        /// <param name="disposing">If true then release managed resources</param>
        protected override void Dispose(bool disposing)
        {
            // Setting _disposing under the engine lock keeps it from interleaving with a locked
            // acquisition section. OnAcquisition returns once it sees the flag after waiting for
            // idle.
            lock (_engine)
            {
                _disposing = true; // important for the view measurement worker thread

            }

            // Owned components are released only when disposing is true. Base disposal runs in
            // both cases.
            if (disposing)
            {
                SweepTimeFftDepInfo timeAnalysisInfo = _dependencyResolver.GetDependencyInfo(typeof(SweepTimeFftDepInfo)) as SweepTimeFftDepInfo;
                if (timeAnalysisInfo != null)
                    timeAnalysisInfo.Dispose();

                if (_engine != null)
                    _engine.Dispose();

                if (_autoTune != null)
                    _autoTune.Dispose();

                if (_autoLevel != null)
                    _autoLevel.Dispose();

                if (_wzCalc != null) _wzCalc.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Perform auto coupling  
        /// - in non-GPSA spectrum analysis architectures each measurement has its own autocouple logic   
        /// </summary>
        /// <param name="option">Auto coupling direction</param>
        public override void DoAutoCouple(CoupleType option)
        {
            // Auto coupling is delegated to the shared auto-couple action instead of being done
            // per measurement.
            _autoCoupleAction.DoAutoCouple(option);
        }

        protected virtual void OnEngineComplete(object sender, EventArgs e)
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "OnEngineComplete()", _name);
            try
            {


                lock (_stateLock)
                {
                    lock (_engine)
                    {
                        if (_engine.FreqCntHandler != null)
                        {
                            // With the counter on, delta markers get the raw counted value. Every
                            // other marker also gets the frequency offset added. For example, a
                            // count of 100 MHz with a 10 MHz offset reads 110 MHz, while a delta
                            // marker reads 100 MHz.
                            if (_engine.FreqCntHandler.CounterOn.Equals(true))
                            {
                                IFrequencyParameter centerFrequencyDataObject = base.DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                                double centerFrequency = centerFrequencyDataObject.Value;
                                IEnumParameterArray markerMode = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode");

                                for (int index = 0; index < _markerGroup.MarkerCountResults.Size; index++)
                                {
                                    // Delta markers do not need to offset with center frequency offset
                                    if ((MarkerMode)markerMode[index].Value == MarkerMode.Delta)
                                    {
                                        _markerGroup.MarkerCountResults[index].Value = _engine.FreqCntHandler.Results[index];
                                    }
                                    else
                                    {
                                        _markerGroup.MarkerCountResults[index].Value =
                                            _engine.FreqCntHandler.Results[index] + centerFrequency;

                                    }
                                }

                            }
                        }
                    }
                }
            }
            finally
            {

                // Runs even if the counter update throws, so the state machine always hears about
                // the sweep. While signal-track zoom is active, the next zoom step starts instead
                // of completion being signalled, and _secondSweep keeps its value.
                IBooleanParameter signalTrkZmActive = base.DataDictionary.SafeGet<IBooleanParameter>("SignalTrackZoomState");
                bool zoomState = signalTrkZmActive.Value;


                if (zoomState)
                {
                    _engineAdapters.SignalTrack.NextZoom();
                }
                else
                {
                    s_signaledDone = true;
                    // This flip is the toggle that OnAcquisition uses to alternate the signal-ID
                    // sweeps.
                    _secondSweep = !_secondSweep;
                    SignalEngineCompleted();
                }
            }

        }

        protected virtual void SignalEngineCompleted()
        {
            // Virtual, so derived measurements can change how completion reaches the state
            // machine.
            SignalMeasControlEv(MeasControlEv.Complete);
        }

        public void OnEngineException(object sender, UnhandledExceptionEventArgs e)
        {
            // Without a message service the exception is neither logged nor shown. Otherwise it is
            // published and a hardware-irregularity warning is posted.
            if (_messageService != null)
            {
                MessageLogger.Instance.PublishException((Exception)e.ExceptionObject);
                _messageService.PostWarningMsg(ScpiStatusNumber.HardwareIrregularity, ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.InstrumentError));


            }
        }

        private void DemodTypeChanged(object sender, EventArgs e)
        {
            DemodType demodType = (DemodType)_dataDictionary.SafeGet<IEnumParameter>("DemodType").Value;
            bool abort = false;
            lock (_stateLock)
            {
                lock (_engine)
                {
                    // Turning demod off signals an abort, but only after both locks are released.
                    // Any other type reconfigures the demod and, in continuous mode, runs it right
                    // away.
                    if (demodType == DemodType.Off)
                    {
                        abort = true;
                    }

                    else
                    {
                        SetupAnalogDemod();
                        if (_engine.AnalogDemod.Continuous)
                        {
                            _engine.AnalogDemod.Execute();
                        }

                    }
                }
            }
            if (abort && _measSM != null)
            {
                _measSM.SignalAbortMeas();
            }
        }

        private void LOUnlockChanged(object sender, EventArgs e)
        {
            // Each diagnostic handler copies its value into the status bits and then publishes
            // that status.
            _statusBits.LoUnLockState = _diagFunctionality.LOUnlock.Value;
            _statusBits.PublishLoUnlockStatus();
        }

        private void AdcOverloadChanged(object sender, EventArgs e)
        {
            _statusBits.AdcOverloadState = _diagFunctionality.AdcOverload.Value;
            _statusBits.PublishAdcOverloadStatus();
        }

        private void FreqRefUnlockChanged(object sender, EventArgs e)
        {
            bool freqRefLocked = _diagFunctionality.FreqRefUnlock.Value;
            // A FreqRefUnlock value of true is reported as Unlocked, and false as Locked.
            if (!freqRefLocked)
            {
                _statusBits.FreqRefLockState = FrequencyReferenceLockStatus.Locked;
            }
            else
            {
                _statusBits.FreqRefLockState = FrequencyReferenceLockStatus.Unlocked;
            }
            _statusBits.PublishFreqRefStatus();
        }

        private void UpdateDRTrace(object sender, EventArgs e)
        {
            IBooleanParameter driveOn = _dataDictionary.SafeGet<IBooleanParameter>("DRTrace");
            if (driveOn.Value)
            {
                // The "DRTrace" flag switches dependency-resolver tracing on or off.
                _dependencyResolver.TracingOn();
            }
            else
            {
                _dependencyResolver.TracingOff();
            }
        }

        private void DiagAcqDataChanged(object sender, EventArgs e)
        {
            // Changed diagnostic acquisition data is handled like a setup change, so current
            // results are invalidated.
            SetupChanged(this, null); // tell users the results are no good
        }

        protected void SetupChanged(object o, EventArgs e)
        {
            ConfigureSetupAfterChange();
        }

        protected virtual void ConfigureSetupAfterChange()
        {
            lock (_stateLock)
            {
                lock (_engine)
                {
                    // These flags are set even when the measurement is skipped or inactive, so the
                    // next acquisition still sees the change.
                    _configureSweep = true;
                    _engine.RestartPending = true;
                }
                if (_skip.Value) return;
                if (!_active) return;

                // An active, non-skipped measurement is aborted and restarted while _stateLock is
                // still held.
                AbortAndRestart();


            }

        }


        public override void RecallingState(Hashtable data)
        {
            {
                // The preview zone-span states are restored only when the saved state holds their
                // keys, so older saved states leave them unchanged.
                IBooleanParameter previewZoneSpanViewOnState = _dataDictionary.SafeGet<IBooleanParameter>("PreviewZoneSpanViewOnState");
                IBooleanParameter previewZoneSpanZoomWindowOnState = _dataDictionary.SafeGet<IBooleanParameter>("PreviewZoneSpanZoomWindowOnState");
                if (data["ZoneSpanViewOn"] != null)
                    previewZoneSpanViewOnState.Value = (bool)data["ZoneSpanViewOn"];
                if (data["ZoneSpanZoomWindowOn"] != null)
                    previewZoneSpanZoomWindowOnState.Value = (bool)data["ZoneSpanZoomWindowOn"];
            }
            IBooleanParameter recalledBoolVar = _dataDictionary.SafeGet<IBooleanParameter>("Recall");
            // This flag stays true until RecalledState clears it after the recall completes.
            recalledBoolVar.Value = true;



            IRelativeAmplitudeParameter eaAttenParam = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            IBooleanParameter eaAttenState = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            PreampModeEnumParam iaPreampModeParam = _dataDictionary.SafeGet<PreampModeEnumParam>("Internal Preamp Mode");
            IBooleanParameter iaPreampState = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            eaAttenParam.Enabled = true;
            eaAttenState.Enabled = true;
            // The attenuator controls are always re-enabled. The preamp controls are re-enabled
            // only when the platform's "PreampMaxFreq" is nonzero.
            double pca_freqmin = (double)_platform["PreampMaxFreq"];
            bool pca_available = pca_freqmin != 0;
            if (pca_available)
            {
                iaPreampModeParam.Enabled = true;
                iaPreampState.Enabled = true;
            }

            ITimeParameter stParam = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            // Sweep time goes back to the zero-span range, with quantization removed and a
            // four-significant-digit seconds format, undoing zone-span mode settings.
            stParam.MinValue =SweepTimeRule.MIN_SWEEPTIME_ZEROSPAN;
            stParam.MaxValue = SweepTimeRule.MAX_SWEEPTIME_ZEROSPAN;
            stParam.EntryQuantizer = null; // restore sweeptime quantization from zone span mode      
            ((IDataObject)stParam).FormatString = "{0:A4} s";

            ResetDynamicLimits();

            Hashtable tsz = data["ZoneSaveTop"] as Hashtable;
            Hashtable bsz = data["ZoneSaveBottom"] as Hashtable;
            var zone = _dataDictionary.SafeGet<Dictionary<string, Object>>("ZoneSaveTop");
            var bzone = _dataDictionary.SafeGet<Dictionary<string, Object>>("ZoneSaveBottom");
            List<string> zoneParamList = _dataDictionary.SafeGet<List<string>>("ZoneParamList");
            if (tsz != null)
            {
                // Each parameter listed in "ZoneParamList" is copied from the saved top zone.
                // Saved traces are rebuilt through HandleRecallingZoneSpanSaveArrays rather than
                // copied directly.
                foreach (string pn in zoneParamList)
                {
                    if (pn == "ZoneSavedTraces")
                    {
                        HandleRecallingZoneSpanSaveArrays(tsz, zone, GpsaEngine);
                    }
                    else
                    {
                        zone[pn] = tsz[pn];
                    }
                }
            }
            if (bsz != null)
            {
                // The bottom zone is restored the same way, with the same parameter list.
                foreach (string pn in zoneParamList)
                {
                    if (pn == "ZoneSavedTraces")
                    {
                         HandleRecallingZoneSpanSaveArrays(bsz, bzone, GpsaEngine);
                    }
                    else
                    {
                        bzone[pn] = bsz[pn];
                    }
                }
            }

            // get rid of the rbw quantization if in swept sa mode for backwards compatibility
            IFrequencyParameter FRB = _dataDictionary["Resolution Band Width"] as IFrequencyParameter;
            IFrequencyParameter G3db = _dataDictionary["Gaussian3dBRbw"] as IFrequencyParameter;
            if (FRB != null)
            {
                // RBW loses its quantization and gets an open range from 0 to 1e11, so the
                // recalled value is taken as stored.
                FRB.EntryQuantizer = null;
                FRB.MinValue = 0;
                FRB.MaxValue = 100000000000;
            }
            if (G3db != null)
            {
                G3db.EntryQuantizer = null;
            }
        }
        private void RecalledState(object sender, EventArgs e)
        {
            IBooleanParameter recalledBoolVar = _dataDictionary.SafeGet<IBooleanParameter>("Recall");

            IEnumParameter noiseSourceOn = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceState");
            IEnumParameter noiseSourceEnumType = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceType");

            // The ENR type is passed through as is. Any other stored type is sent to the engine as
            // Python.
            if ((NoiseSourceEnumType)noiseSourceEnumType.Value == NoiseSourceEnumType.ENRType)
            {
                _engine.NoiseSourceTypeUpdate(NoiseSourceType.ENR);
            }
            else
            {
                _engine.NoiseSourceTypeUpdate(NoiseSourceType.Python); //defaulting to Python otherwise.
            }
            _engine.NoiseSourceStateUpdate((OnOffValue)noiseSourceOn.Value);

            // After the engine gets the noise source settings, lockouts are reset and the "Recall"
            // flag set in RecallingState is cleared.
            GpsaLimitParamFactory.ResetLockouts(_dataDictionary);

            recalledBoolVar.Value = false;
        }
    }

}
