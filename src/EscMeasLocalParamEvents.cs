/*
 * Keeps a measurement's source parameters consistent and runs the blocking handshake with an
 * external source when the source state changes. The constructor caches parameters from the data
 * dictionary and, only when one of the three EscUtils license flags is set, subscribes to output
 * and state changes and to the dictionary's Presetted, Recalling and Recalled events. Setting the
 * state to Tracking runs VerifySelectedSource, then GetSourceCapabilities, GetSourceInfo and
 * ResetSourceFreqAndAmplitude in turn. Any other state widens the source limits and, through
 * SetSourceModeToOff, sends a restore request. Each request method resets the shared m_wait event,
 * processes the request and blocks until its completion handler sets the event or a timeout
 * passes, so the requests run strictly one after another.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Threading;

using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;
using BriroDor.Types;
using BriroDor.SystemInternal;

using Agilent.SAPhysics.CompatibleSources;
using Agilent.Physics;
using Agilent.SAPhysics.SourceCapability;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class EscMeasLocalParamEvents
    {
        /// <summary>
        /// Taken once when the object is built; PostSourceLostMessage posts through it.
        /// </summary>
        private IMessageService m_msg = InstrumentServiceProvider.GetService<IMessageService>();
        protected IMeasurement _theMeas;

        protected IDataDictionary _data;

        /// <summary>
        /// Fetched with SafeGetIfExists, unlike the other cached parameters, which use SafeGet.
        /// </summary>
        protected IEnumParameter _sourceState;

        private IBooleanParameter _trackingEnabled;

        protected IBooleanParameter _sourceOutputOn;

        /// <summary>
        /// Holds the source mode that ReleaseResources saves and UpdateTrackingState puts back,
        /// kept in the dictionary as "SourceModeOld".
        /// </summary>
        private IEnumParameter _sourceModeBeforeSwitch;

        /// <summary>
        /// Holds the RF output state saved alongside _sourceModeBeforeSwitch, kept as
        /// "SourceRfOuputOld".
        /// </summary>
        private IBooleanParameter _rfOutputBeforeSwitch;

        /// <summary>
        /// Cast to the concrete factory in the constructor; requests are built from it by name
        /// ("CompatibleSources", "SourceCapability").
        /// </summary>
        private PhysicsRequestFactory m_fact = null; 

        /// <summary>
        /// Manual-reset event shared by all three requests: each method calls Reset before Process,
        /// and the completion handlers call Set. Because it stays signalled until the next Reset,
        /// leaving out a Reset would let WaitOne return at once on an earlier request's signal.
        /// </summary>
        private ManualResetEvent m_wait = new ManualResetEvent(false);

        /// <summary>
        /// Last capability result, written by OnSourceCapabilityComplete and read by
        /// GetSourceCapabilities and GetSourceInfo.
        /// </summary>
        private Agilent.SAPhysics.SweptBuckets.CompleteEventArgs m_scEventArgs = null;

        /// <summary>
        /// First source reported by the last CompatibleSources request, or null when none was found
        /// or the wait timed out. SetSourceModeToOff does nothing while it is null, so it also
        /// marks whether a source is connected.
        /// </summary>
        private CompatibleSource m_sourceCompatible = null;

        //For recall, it will not do verify compatible source and will not recall or turn off ext source.
        private bool m_recallState = false;

        protected EventConnectionManager _eventMgr;

        /// <summary>
        /// Parameters are looked up once here and cached; without a license the handlers are never
        /// registered, so the change and preset/recall handlers only run when called directly.
        /// </summary>
        public EscMeasLocalParamEvents(IMeasurement meas, IDataDictionary data, EventConnectionManager ec)
        {
            _data = data;
            _theMeas = meas;
            _eventMgr = ec;

            IPhysicsRequestFactories fact = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            m_fact = (PhysicsRequestFactory)(fact.SAPhysicsRequestFactory); 
            _sourceOutputOn = _data.SafeGet<IBooleanParameter>("SourceOutputOn");
            _sourceState = _data.SafeGetIfExists<IEnumParameter>("SourceState");
            _sourceModeBeforeSwitch = _data.SafeGet<IEnumParameter>("SourceModeOld");
            _rfOutputBeforeSwitch = _data.SafeGet<IBooleanParameter>("SourceRfOuputOld");
            _trackingEnabled = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");

            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                _eventMgr.Add(_sourceOutputOn, new EventHandler(this.SourceOutputValueChanged));
                _eventMgr.Add(_sourceState, new EventHandler(this.SourceStateValueChanged));
                // The dictionary's own named events: a preset reapplies the enable rules, and a
                // recall is bracketed by Recalling and Recalled.
                _eventMgr.Add(_data, new EventHandler(this.OnPresetted), "Presetted");
                _eventMgr.Add(_data, new EventHandler(this.OnRecalled), "Recalled");
                _eventMgr.Add(_data, new EventHandler(this.OnRecalling), "Recalling");
            }
        }

        /// <summary>
        /// Counterpart of ReleaseResources: reapplies the preset enable rules, then for GPSA puts
        /// back the saved mode and output and clears the saved copies to Off and false. The state
        /// is set before the output, so with the handlers registered a saved pair of Off and output
        /// on ends with the output handler switching the state to Tracking.
        /// </summary>
        public void UpdateTrackingState()
        {
            DoPresetted();
            if (_theMeas.Name == AppName.GPSA)
            {
                _sourceState.Value = _sourceModeBeforeSwitch.Value;
                _sourceOutputOn.Value = _rfOutputBeforeSwitch.Value;
                _sourceModeBeforeSwitch.Value = SourceMode.Off;
                _rfOutputBeforeSwitch.Value = false;
            }
        }

        /// <summary>
        /// Saves the current mode and RF output for GPSA, then sets the state to Off; through
        /// SourceStateValueChanged that clears tracking and sends the restore request to any
        /// connected external source.
        /// </summary>
        public void ReleaseResources()
        {
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                if (_theMeas.Name == AppName.GPSA)
                {
                    _sourceModeBeforeSwitch.Value = (SourceMode)_sourceState.Value;
                    _rfOutputBeforeSwitch.Value = _sourceOutputOn.Value;
                    _sourceState.Value = SourceMode.Off;
                }
            }
        }

        /// <summary>
        /// Raised before a recall loads values; the flag makes both change handlers return at once
        /// so the handshake does not run for each intermediate value.
        /// </summary>
        private void OnRecalling(object sender, EventArgs e)
        {
            m_recallState = true;
        }

        private void OnRecalled(object sender, EventArgs e)
        {
            DoRecalled();
        }

        /// <summary>
        /// Clears the recall flag, then for GPSA replays both handlers once on the final recalled
        /// values. The output handler runs first so that a recalled "output on, state Off" pair
        /// becomes Tracking before the state handler looks at the state.
        /// </summary>
        protected virtual void DoRecalled()
        {
            m_recallState = false;
	
            if (_theMeas.Name == AppName.GPSA)
            {
                SourceOutputValueChanged(this, EventArgs.Empty);
                SourceStateValueChanged(this, EventArgs.Empty);
            }
        }

        private void OnPresetted(object sender, EventArgs e)
        {
            DoPresetted();
        }

        /// <summary>
        /// Decides whether the state and output parameters can be used. The External item is
        /// disabled in every case. Licensed and GPSA with a source address: both are enabled.
        /// Licensed and GPSA with an empty address: both disabled with the missing-connection
        /// message. Licensed but not GPSA, or not licensed: both disabled with the not-licensed
        /// message.
        /// </summary>
        protected virtual void DoPresetted()
        {
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                EnumMemberInfo externalItem = _sourceState.GetEnumMemberInfo(SourceMode.External);

                //----always initially set the External item to disabled---//
                externalItem.Enabled = false;

                if (_theMeas.Name == AppName.GPSA)
                {
                    IStringParameter sourceAddress = _data.SafeGet<IStringParameter>("SourceAddress");
                    // Compared only with string.Empty; any other value, including a null, takes
                    // the enabling branch.
                    if (sourceAddress.Value == string.Empty)
                    {
                        _sourceState.Enabled = false;
                        _sourceState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.AmpOffDueToLackOfConnectionInformation);
                        _sourceOutputOn.Enabled = false;
                        _sourceOutputOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.AmpOffDueToLackOfConnectionInformation);
                    }
                    else
                    {
                        _sourceState.Enabled = true;
                        _sourceOutputOn.Enabled = true;                        
                    }
                    

                }
                else
                {
                    _sourceState.Enabled = false;
                    _sourceState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.OptionNotLicensed);
                    _sourceOutputOn.Enabled = false;
                    _sourceOutputOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.OptionNotLicensed);
                }

            }
            else
            {
                _sourceState.Enabled = false;
                _sourceState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.OptionNotLicensed);
                _sourceOutputOn.Enabled = false;
                _sourceOutputOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.OptionNotLicensed);
            }
            
        }

        /// <summary>
        /// Turning the output on while the state is Off switches the state to Tracking; turning it
        /// off, or turning it on in any other state, changes nothing here.
        /// </summary>
        protected void SourceOutputValueChanged(object sender, EventArgs e)
        {
            if (m_recallState)
                return;

            if (_sourceOutputOn.Value.Equals(true) && (_sourceState.Value).Equals(SourceMode.Off))
            {
                _sourceState.Value = SourceMode.Tracking;
            }
        }

        /// <summary>
        /// Tracking with an empty address is forced back to Off; Tracking with an address runs the
        /// verify-and-connect handshake. Every other state lifts the source limits, clears tracking
        /// and drops the connected source.
        /// </summary>
        protected  void SourceStateValueChanged(object sender, EventArgs e)
        {
            if (m_recallState)
                return;

            IStringParameter sourceAddress = _data.SafeGet<IStringParameter>("SourceAddress");

            if ((SourceMode)_sourceState.Value == SourceMode.Tracking)//if Tracking
            {
                if (sourceAddress.Value == string.Empty)//if Source address is not been set
                {
                    // Setting Off lands in this method's else branch if the change event fires for
                    // it.
                    _sourceState.Value = SourceMode.Off;//set state to Off item                    
                }
                else
                {
                    SetSourceModeToTracking();//do compatible source, and set the UI states                    
                }
            }
            else
            {
                IFrequencyParameter srcStartFreq = _data.SafeGet<IFrequencyParameter>("SourceStartFrequency");
                IFrequencyParameter srcStopFreq = _data.SafeGet<IFrequencyParameter>("SourceStopFrequency");
                IAmplitudeParameter srcStartAmp = _data.SafeGet<IAmplitudeParameter>("SourceStartAmplitude");
                IAmplitudeParameter srcStopAmp = _data.SafeGet<IAmplitudeParameter>("SourceStopAmplitude");
                // Limits are opened to the full double range so no value is clamped while no
                // source defines them; GetSourceInfo narrows them again after a successful
                // connect.
                srcStartFreq.MaxValue = Double.MaxValue;
                srcStartFreq.MinValue = Double.MinValue;
                srcStopFreq.MaxValue = Double.MaxValue;
                srcStopFreq.MinValue = Double.MinValue;
                srcStartAmp.MaxValue = Double.MaxValue;
                srcStartAmp.MinValue = Double.MinValue;
                srcStopAmp.MaxValue = Double.MaxValue;
                srcStopAmp.MinValue = Double.MinValue;
                _trackingEnabled.Value = false;
                SetSourceModeToOff();
            }
        }

        /// <summary>
        /// Capabilities are requested only when verification matched. On any failure the state
        /// returns to Off, the selected list entry is marked Need_Verified, the selection goes back
        /// to 0 and tracking is cleared; on success the entry is marked Available and settings
        /// outside the source limits are reset.
        /// </summary>
        private void SetSourceModeToTracking()
        {
            bool matchedSourceFound = false;
            bool connectCurrentSource = false;
            matchedSourceFound = VerifySelectedSource();//verify if current source is matched with selected source
            if (matchedSourceFound == true)
            {
                connectCurrentSource = GetSourceCapabilities();
            }

            IEnumParameterArray srcListVerifyState = _data.SafeGet<IEnumParameterArray>("SourceListVerifyState");
            IIntParameter srcSelectedOrder = _data.SafeGet<IIntParameter>("SourceOrderSelected");

            if ((!matchedSourceFound) || (!connectCurrentSource))
            {
                _sourceState.Value = SourceMode.Off;
                // The entry is marked before srcSelectedOrder is set to 0, so it is the entry that
                // was selected; swapping these lines would mark entry 0 instead.
                srcListVerifyState[srcSelectedOrder.Value].Value = ExternallSourceState.Need_Verified;
                srcSelectedOrder.Value = 0;
                
               _trackingEnabled.Value = false;

            }
            else
            {
                srcListVerifyState[srcSelectedOrder.Value].Value = ExternallSourceState.Available;
                ResetSourceFreqAndAmplitude();
                
                _trackingEnabled.Value = true;//Tracking enabled
            }
        }

        /// <summary>
        /// Returns at once when no source is connected. m_sourceCompatible is cleared before
        /// anything else, so a second call does nothing. An internal source sends no request;
        /// otherwise a CompatibleSources request with an empty VISA address carries the
        /// SourceStateRestore flag, and the call waits up to 90 seconds.
        /// </summary>
        private void SetSourceModeToOff()
        {
            if (m_sourceCompatible == null)
                return;

            m_sourceCompatible = null;

            if (EscUtils.InternalSource())
                return;

            m_wait.Reset();
            CompatibleSourcesRequest request = (CompatibleSourcesRequest)m_fact.ConstructRequest("CompatibleSources");
            Agilent.SAPhysics.CompatibleSources.CompleteEventHandler handler = Agilent.SAPhysics.CompatibleSources.EventShim.Create(OnResotreSourceComplete);
            request.Complete += handler;
            request.RequestType = CompatibleSourcesRequestType.On;
            request.VisaAddress = string.Empty;
            request.RestoreSource = _data.SafeGet<IBooleanParameter>("SourceStateRestore").Value;
            request.Process(true);
            _theMeas.AbortAndRestart();
            // The wait result is not checked; after a timeout the method still removes its handler
            // and returns.
            m_wait.WaitOne(TimeSpan.FromSeconds(90), false);
            request.Complete -= handler;
        }

        /// <summary>
        /// Asks for the source at the stored address and waits up to 60 seconds. A timeout forces
        /// m_sourceCompatible to null. Null posts the source-lost error and returns false; a
        /// different address or serial number returns false without a message; a match copies the
        /// source's identity back into the selection parameters and returns true.
        /// </summary>
        private bool VerifySelectedSource()
        {
            IStringParameter srcSelectedManu = _data.SafeGet<IStringParameter>("SrcSlctManufacture");
            IStringParameter srcSelectedModel = _data.SafeGet<IStringParameter>("SrcSlctModel");
            IStringParameter srcSelectedSerialNum = _data.SafeGet<IStringParameter>("SrcSlctSerialNumber");
            IStringParameter srcType = _data.SafeGet<IStringParameter>("SourceSlctType");
            IStringParameter srcAddress = _data.SafeGet<IStringParameter>("SourceAddress");

            CompatibleSourcesRequest request = (CompatibleSourcesRequest)m_fact.ConstructRequest("CompatibleSources");
            Agilent.SAPhysics.CompatibleSources.CompleteEventHandler handler = Agilent.SAPhysics.CompatibleSources.EventShim.Create(OnCompatibleSourcesComplete);
            request.Complete += handler;
            m_wait.Reset();
            request.RequestType = CompatibleSourcesRequestType.On;
            request.VisaAddress = srcAddress.Value;
            request.Process(true);
            _theMeas.AbortAndRestart();
            bool isComplete = m_wait.WaitOne(TimeSpan.FromSeconds(60), false);//if the request takes more than 60 seconds, no source is found.
            if (isComplete == false)
                m_sourceCompatible = null;
            request.Complete -= handler;

            // Stored even when null, so the dictionary entry always reflects the last
            // verification.
            _data["CompatibleSource"] = m_sourceCompatible;

            if (m_sourceCompatible == null)
            {
                PostSourceLostMessage();
                return false;
            }
            else if ((m_sourceCompatible.VisaAddress != srcAddress.Value) || (m_sourceCompatible.SerialNumber != srcSelectedSerialNum.Value))
            {
                // A mismatch leaves m_sourceCompatible set, so a later SetSourceModeToOff still
                // sends the restore request.
                return false;
            }

            // Address and serial number already equal these values, so in effect only manufacturer
            // and model change here.
            srcAddress.Value = m_sourceCompatible.VisaAddress;
            srcSelectedManu.Value = m_sourceCompatible.Manufacturer;
            srcSelectedModel.Value = m_sourceCompatible.Model;
            srcSelectedSerialNum.Value = m_sourceCompatible.SerialNumber;

            return true;
        }

        /// <summary>
        /// Requests the capabilities of m_sourceCompatible and waits up to 90 seconds. Success
        /// needs all three: the wait completed, a result arrived, and its ResultInformation is
        /// empty; the outcome then depends on GetSourceInfo. Otherwise it posts the source-lost
        /// error and returns false. The handler is removed on both paths.
        /// </summary>
        private bool GetSourceCapabilities()
        {
            m_wait.Reset();
            SourceCapabilityRequest request = (SourceCapabilityRequest)m_fact.ConstructRequest("SourceCapability");
            Agilent.SAPhysics.CompatibleSources.CompleteEventHandler handler = Agilent.SAPhysics.CompatibleSources.EventShim.Create(OnSourceCapabilityComplete);
            request.Complete += handler;
            request.SelectedSource = m_sourceCompatible;


            request.Process(true);
            _theMeas.AbortAndRestart();
            bool isComplete = m_wait.WaitOne(TimeSpan.FromSeconds(90), false);//if the request takes more than 90 seconds, do not connect, return.
            if (isComplete && (m_scEventArgs != null) && (m_scEventArgs.ResultInformation.Length == 0))
            {
                request.Complete -= handler;
                return GetSourceInfo();
            }
            else
            {
                request.Complete -= handler;
                PostSourceLostMessage();
                return false;
            }
        }

        /// <summary>
        /// Works out the source's start and stop frequency with EscUtils.CalcSourceFreq and its
        /// start and stop amplitude from the current settings, then resets whatever GetConfict
        /// reports out of range. Example: amplitude -10, offset 2, power range 5: with power sweep
        /// on, start is -12 and stop -7; with it off, both are -12.
        /// </summary>
        private void ResetSourceFreqAndAmplitude()
        {
            IFrequencyParameter freqOffset = _data.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter sweepSrcStartFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter sweepSrcStopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            IAmplitudeParameter ampEdit = _data.SafeGet<IAmplitudeParameter>("SourceAmplitude");
            IRelativeAmplitudeParameter powerRange = _data.SafeGet<IRelativeAmplitudeParameter>("SourcePowerRange");
            IRelativeAmplitudeParameter ampOffset = _data.SafeGet<IRelativeAmplitudeParameter>("SourceAmplitudeOffset");
            IBooleanParameter ampSweepState = _data.SafeGet<IBooleanParameter>("SourcePowerSweepState");
            IIntParameter freqMulNumerator = _data.SafeGet<IIntParameter>("SourceFreqMultiNumerator");
            IIntParameter freqMulDenominator = _data.SafeGet<IIntParameter>("SourceFreqMultiDenominator");
            IFrequencyParameter freqOff = _data.SafeGet<IFrequencyParameter>("SourceFreqOffset");
            IBooleanParameter freqOffState = _data.SafeGet<IBooleanParameter>("SourceFreqOffsetState");
            IEnumParameter trigger = _data.SafeGet<IEnumParameter>("SourceTriggerType");
            IBooleanParameter sweepReverse = _data.SafeGet<IBooleanParameter>("SourceSweepReverseState");
            IBooleanParameter extTriggerCapable = _data.SafeGet<IBooleanParameter>("SourceExtTriggerCapable");
            // The source frequency offset counts only while its state is on; otherwise 0 is
            // passed.
            double freqOffset2 = freqOffState.Value ? freqOff.Value : 0;

            double srcStartFreq = EscUtils.CalcSourceFreq(sweepSrcStartFreq.Value,
                                                   freqMulNumerator.Value,
                                                    freqMulDenominator.Value, freqOffset2);
            double srcStopFreq = EscUtils.CalcSourceFreq(sweepSrcStopFreq.Value,
                                                  freqMulNumerator.Value, freqMulDenominator.Value, freqOffset2);
            double srcStartAmp = ampEdit.Value - ampOffset.Value;
            double srcStopAmp;
            if (ampSweepState.Value)
                srcStopAmp = ampEdit.Value - ampOffset.Value + powerRange.Value;
            else
                srcStopAmp = ampEdit.Value - ampOffset.Value;


            bool ampC, freqC, triggerC;
            GetConfict(srcStartFreq, srcStopFreq, srcStartAmp, srcStopAmp, out ampC, out freqC, out triggerC);
            // One advisory message covers all three kinds of conflict; the resets then run in the
            // order trigger, amplitude, frequency.
            if (ampC || freqC || triggerC)
            {
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                ms.PostAdvisoryMsg("Some source settings changed to match source limits.");

                if (triggerC)
                {
                    // Returns to the parameter's default when the source supports an external
                    // trigger, and otherwise falls back to Bus.
                    if (extTriggerCapable.Value)
                        trigger.Value = (ExternalSourceTrigger)trigger.DefaultValue;
                    else
                        trigger.Value = ExternalSourceTrigger.Bus;
                }
                if (ampC)
                    ResetAmplitudeForSource();
                if (freqC)
                    ResetFrequencyForSource();
            }
        }

        /// <summary>
        /// Fills three flags, all false on entry. Frequency conflicts when either endpoint lies
        /// outside the control min/max (the bounds themselves are allowed); amplitude likewise
        /// against the source min/max amplitude. Example: control range 10 MHz to 6 GHz and a start
        /// of 9 MHz gives freqConflict.
        /// </summary>
        private void GetConfict(double startFreq, double stopFreq,
                                              double startAmplitude, double stopAmplitude,
                                              out bool ampConflict,
                                              out bool freqConflict,
                                              out bool triggerConflict)
        {
            IAmplitudeParameter ampMin = _data.SafeGet<IAmplitudeParameter>("SourceMinAmplitude");
            IAmplitudeParameter ampMax = _data.SafeGet<IAmplitudeParameter>("SourceMaxAmplitude");
            IFrequencyParameter freqMin = _data.SafeGet<IFrequencyParameter>("SourceControlMinFrequency");
            IFrequencyParameter freqMax = _data.SafeGet<IFrequencyParameter>("SourceControlMaxFrequency");
            IBooleanParameter caplbReverse = _data.SafeGet<IBooleanParameter>("SourceReverseSweepCapable");
            IBooleanParameter sweepReverse = _data.SafeGet<IBooleanParameter>("SourceSweepReverseState");
            IEnumParameter trigger = _data.SafeGet<IEnumParameter>("SourceTriggerType");
            IBooleanParameter capbBusTrigger = _data.SafeGet<IBooleanParameter>("SourceBusTriggerCapable");
            IBooleanParameter capbExtTrigger = _data.SafeGet<IBooleanParameter>("SourceExtTriggerCapable");

            ampConflict = false;
            freqConflict = false;
            triggerConflict = false;
            if (startFreq < freqMin.Value || startFreq > freqMax.Value || stopFreq < freqMin.Value || stopFreq > freqMax.Value)
            {
                freqConflict = true;
            }
            if (startAmplitude < ampMin.Value || startAmplitude > ampMax.Value || stopAmplitude < ampMin.Value || stopAmplitude > ampMax.Value)
            {
                ampConflict = true;
            }
            // With the internal source the reverse-sweep and trigger checks are skipped, so only
            // the range checks count.
            if (!EscUtils.InternalSource())
            {
                // Reverse sweep that the source cannot do is reported as a frequency conflict,
                // which leads to ResetFrequencyForSource resetting the reverse state.
                if (sweepReverse.Value && !caplbReverse.Value)
                    freqConflict = true;
                // Bus trigger without bus capability, or any other trigger without
                // external-trigger capability, is a trigger conflict.
                if ((ExternalSourceTrigger)trigger.Value == ExternalSourceTrigger.Bus && !capbBusTrigger.Value)
                {
                    triggerConflict = true;
                    return;
                }
                else if ((ExternalSourceTrigger)trigger.Value != ExternalSourceTrigger.Bus && !capbExtTrigger.Value)
                {
                    triggerConflict = true;
                }
            }
        }

        /// <summary>
        /// Returns power range, power sweep state, amplitude and amplitude offset to their defaults
        /// while dependency resolution is deferred, so dependents are resolved once after all four
        /// change.
        /// </summary>
        private void ResetAmplitudeForSource()
        {
            IAmplitudeParameter ampEdit = _data.SafeGet<IAmplitudeParameter>("SourceAmplitude");
            IRelativeAmplitudeParameter powerRange = _data.SafeGet<IRelativeAmplitudeParameter>("SourcePowerRange");
            IRelativeAmplitudeParameter ampOffset = _data.SafeGet<IRelativeAmplitudeParameter>("SourceAmplitudeOffset");
            IBooleanParameter ampSweepState = _data.SafeGet<IBooleanParameter>("SourcePowerSweepState");

            // Records whether a caller already holds the deferral; Resolve runs only when this
            // method started it, so an outer batch is not resolved early.
            bool deferred = ((MeasurementBase)_theMeas).DependencyResolver.IsDeferResolve;

            ((MeasurementBase)_theMeas).DependencyResolver.DeferResolve();

            powerRange.Value = powerRange.DefaultValue;
            ampSweepState.Value = ampSweepState.DefaultValue;

            ampEdit.Value = ampEdit.DefaultValue;
            ampOffset.Value = ampOffset.DefaultValue;

            if (!deferred)
            {
                ((MeasurementBase)_theMeas).DependencyResolver.Resolve();
            }
        }

        /// <summary>
        /// For an external source, resets frequency offset, multiplier and reverse state to
        /// defaults under a deferred resolve. Then sets the UI start and stop to the widest range
        /// both the start/stop bounds and the source control limits allow, each shifted by
        /// Frequency Offset.
        /// </summary>
        private void ResetFrequencyForSource()
        {
            IFrequencyParameter freqOffset = _data.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter sweepSrcStartFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
            IFrequencyParameter sweepSrcStopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");

            IFrequencyParameter srcStart = _data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter srcStop = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            IFrequencyParameter srcMinFreq = _data.SafeGet<IFrequencyParameter>("SourceControlMinFrequency");
            IFrequencyParameter srcMaxFreq = _data.SafeGet<IFrequencyParameter>("SourceControlMaxFrequency");
            IIntParameter freqMulNumerator = _data.SafeGet<IIntParameter>("SourceFreqMultiNumerator");
            IIntParameter freqMulDenominator = _data.SafeGet<IIntParameter>("SourceFreqMultiDenominator");
            IFrequencyParameter freqOff = _data.SafeGet<IFrequencyParameter>("SourceFreqOffset");
            IBooleanParameter freqOffState = _data.SafeGet<IBooleanParameter>("SourceFreqOffsetState");

            IBooleanParameter sweepReverse = _data.SafeGet<IBooleanParameter>("SourceSweepReverseState");

            bool deferred = ((MeasurementBase)_theMeas).DependencyResolver.IsDeferResolve;

            ((MeasurementBase)_theMeas).DependencyResolver.DeferResolve();
            if (!EscUtils.InternalSource())
            {
                freqOff.Value = freqOff.DefaultValue;
                freqOffState.Value = freqOffState.DefaultValue;

                freqMulDenominator.Value = freqMulDenominator.DefaultValue;
                freqMulNumerator.Value = freqMulNumerator.DefaultValue;

                sweepReverse.Value = sweepReverse.DefaultValue;
            }
            // Resolve runs before the range is read, so the start and stop bounds are read after
            // dependents are resolved, unless an outer caller holds the deferral.
            if (!deferred)
            {
                ((MeasurementBase)_theMeas).DependencyResolver.Resolve();
            }

            double rangeMinValue = Math.Max(srcStart.MinValue, srcMinFreq.Value);
            double rangeMaxValue = Math.Min(srcStop.MaxValue, srcMaxFreq.Value);
            // For the internal source the top of the range is floored to a whole multiple of 1e9:
            // 6.5e9 becomes 6e9.
            if (EscUtils.InternalSource())
                rangeMaxValue = Math.Floor(rangeMaxValue / 1e9) * 1e9;

            sweepSrcStartFreq.Value = rangeMinValue + freqOffset.Value;
            sweepSrcStopFreq.Value = rangeMaxValue + freqOffset.Value;
        }

        /// <summary>
        /// Only wakes the waiter in SetSourceModeToOff; the restore result is not examined.
        /// </summary>
        private void OnResotreSourceComplete(object sender, object args)
        {
            m_wait.Set();
        }

        /// <summary>
        /// An empty or null source list, or a non-empty ResultInformation, leaves no source;
        /// otherwise the first entry is taken. The finally block sets the event even when the cast
        /// throws, so the waiter is not held for the full 60 seconds; after a logged exception
        /// m_sourceCompatible keeps its earlier value.
        /// </summary>
        private void OnCompatibleSourcesComplete(object sender, object args)
        {
            try
            {
                Agilent.SAPhysics.SweptBuckets.CompleteEventArgs theArgs = (Agilent.SAPhysics.SweptBuckets.CompleteEventArgs)args;
                if (theArgs.CompatibleSources == null || theArgs.CompatibleSources.Length == 0 || theArgs.ResultInformation.Length != 0)
                {
                    m_sourceCompatible = null;
                }
                else
                {
                    m_sourceCompatible = theArgs.CompatibleSources[0];
                }
            }
            catch (Exception myException)
            {
                MessageLogger.Instance.PublishException(myException);
            }
            finally
            {
                m_wait.Set();
            }
        }

        /// <summary>
        /// Stores the result for GetSourceCapabilities, which reads it after the wait returns.
        /// </summary>
        private void OnSourceCapabilityComplete(object sender, object args)
        {
            m_scEventArgs = (Agilent.SAPhysics.SweptBuckets.CompleteEventArgs)args;
            m_wait.Set();
        }

        /// <summary>
        /// Copies the reported capabilities into the source parameters, caps the maximum frequency
        /// for the internal source at the platform database value, applies the limits to the
        /// start/stop frequency and amplitude parameters, and mirrors them into the control
        /// min/max. Returns true only when the control span is at least 10: min 9000 and max 9005
        /// returns false, which makes SetSourceModeToTracking fall back to Off.
        /// </summary>
        private bool GetSourceInfo()
        {
            IFrequencyParameter srcStartFreq = _data.SafeGet<IFrequencyParameter>("SourceStartFrequency");
            IFrequencyParameter srcStopFreq = _data.SafeGet<IFrequencyParameter>("SourceStopFrequency");
            IAmplitudeParameter srcStartAmp = _data.SafeGet<IAmplitudeParameter>("SourceStartAmplitude");
            IAmplitudeParameter srcStopAmp = _data.SafeGet<IAmplitudeParameter>("SourceStopAmplitude");
            IFrequencyParameter srcMinFreq = _data.SafeGet<IFrequencyParameter>("SourceMinFrequency");
            IFrequencyParameter srcMaxFreq = _data.SafeGet<IFrequencyParameter>("SourceMaxFrequency");
            IFrequencyParameter srcFreqRes = _data.SafeGet<IFrequencyParameter>("SourceFrequencyResolution");
            IAmplitudeParameter srcMinAmp = _data.SafeGet<IAmplitudeParameter>("SourceMinAmplitude");
            IAmplitudeParameter srcMaxAmp = _data.SafeGet<IAmplitudeParameter>("SourceMaxAmplitude");
            IRelativeAmplitudeParameter srcAmpRes = _data.SafeGet<IRelativeAmplitudeParameter>("SourceAmplitudeResolution");
            IIntParameter srcMaxPoint = _data.SafeGet<IIntParameter>("SourceMaxPoint");
            IBooleanParameter srcIsSweepRev = _data.SafeGet<IBooleanParameter>("SourceReverseSweepCapable");
            IBooleanParameter srcIsBusTrig = _data.SafeGet<IBooleanParameter>("SourceBusTriggerCapable");
            IBooleanParameter srcIsExtTrig = _data.SafeGet<IBooleanParameter>("SourceExtTriggerCapable");
            IBooleanParameter srcIsStepSweep = _data.SafeGet<IBooleanParameter>("SourceStepSweepCapable");
            IFrequencyParameter minControl = _data.SafeGet<IFrequencyParameter>("SourceControlMinFrequency");
            IFrequencyParameter maxControl = _data.SafeGet<IFrequencyParameter>("SourceControlMaxFrequency");

            srcMaxAmp.Value = m_scEventArgs.AmplitudeMaximum;
            srcMinAmp.Value = m_scEventArgs.AmplitudeMinimum;
            srcAmpRes.Value = m_scEventArgs.AmplitudeResolution;
            srcIsBusTrig.Value = m_scEventArgs.BusTriggerCapable;
            srcIsExtTrig.Value = m_scEventArgs.ExtTriggerCapable;
            srcMaxFreq.Value = m_scEventArgs.FrequencyMaximum;
            srcMinFreq.Value = m_scEventArgs.FrequencyMinimum;
            srcFreqRes.Value = m_scEventArgs.FrequencyResolution;
            srcIsStepSweep.Value = m_scEventArgs.StepSweepCapable;
            srcMaxPoint.Value = m_scEventArgs.StepSweepPointsMaximum;
            srcIsSweepRev.Value = m_scEventArgs.SweepReverseCapable;

            Hashtable platformDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            if (EscUtils.InternalSource())
            {
                double TgMaxFreq = (double)platformDB["InternalTgStopFreq"]; ;
                double MaxFreq = (double)srcMaxFreq.Value;
                // The cap only lowers the maximum; a source reporting less than the platform value
                // keeps its own.
                if (TgMaxFreq < MaxFreq)
                {
                    srcMaxFreq.Value = TgMaxFreq;
                }
            }

            srcStartFreq.MaxValue = srcMaxFreq.Value;
            srcStartFreq.MinValue = srcMinFreq.Value;
            srcStopFreq.MaxValue = srcMaxFreq.Value;
            srcStopFreq.MinValue = srcMinFreq.Value;
            srcStartAmp.MaxValue = srcMaxAmp.Value;
            srcStartAmp.MinValue = srcMinAmp.Value;
            srcStopAmp.MaxValue = srcMaxAmp.Value;
            srcStopAmp.MinValue = srcMinAmp.Value;

            // The control limits are what GetConfict and ResetFrequencyForSource check against.
            maxControl.Value = srcMaxFreq.Value;
            minControl.Value = srcMinFreq.Value;

            if (maxControl.Value >= minControl.Value + 10)
                return true;
            return false;
        }

        /// <summary>
        /// Posts a fixed error text under ScpiStatusNumber.ExternalSourceErrorMessage; called when
        /// verification finds no source and when the capability request fails.
        /// </summary>
        internal void PostSourceLostMessage()
        {
            string message = "Source connection lost, check interface connection";
            m_msg.PostErrorMsg(ScpiStatusNumber.ExternalSourceErrorMessage, message);
        }
    }
}
