/*
 * Keeps the instrument's status register bits in step with engine events: waiting for trigger, LO
 * unlock, frequency-reference unlock, ADC, RF preselector and USB preamp overload, and invalid
 * data. Sweep events set per-sweep flags, and BeginNewSweep clears them at the start of each
 * sweep. SweepCompleted then releases any overload that was not reported again during that sweep.
 * The physics status provider's Complete event feeds the LO and reference-lock states, and each is
 * published only when it changes. The overload Publish methods share _lastOverload, so only the
 * most recently set overload bit stays raised.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Agilent.Physics;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.GPSA
{
    public class StatusBits
    {
        private readonly IMessageService _messageService;
        private readonly GpsaEngine _engine;
        /// <summary>
        /// _triggered and _triggerArmed record whether a trigger or arm event has already been seen
        /// in the current sweep; BeginNewSweep resets both.
        /// </summary>
        private bool _triggered;
        private bool _triggerArmed;
        private bool _loUnLock;
        private bool _adcOverload;
        private readonly IBooleanParameter _dirtyMarker;
        private readonly IDataDictionary _state;
        private readonly IBooleanParameterArray _beenActive;
        private readonly IBooleanParameterArray _traceUpdate;
        private readonly IBooleanParameterArray _traceDisplay;
        /// <summary>
        /// Set while the DirtyMarker parameter is true, so SweepCompleted knows it should try to
        /// clear the marker.
        /// </summary>
        private bool _checkDirty;
        private IIntParameter _dirtyInactiveTrace;
        private IBooleanParameter _rfpreselState;
        /// <summary>
        /// Backs AllowMultipleTriggersPerSweep. When true, repeated trigger and arm events within
        /// one sweep are acted on instead of ignored.
        /// </summary>
        private bool _directTriggerBit;
        /// <summary>
        /// Remember which reference-unlock bit was raised, so PublishFreqRefStatus can clear it
        /// once the reference locks again.
        /// </summary>
        private bool _refOsc100Set;
        private bool _refOsc4800Set;
        private bool _rFPreselOverload;
        /// <summary>
        /// The _thisSweep flags record whether each overload kind was reported in the current
        /// sweep. BeginNewSweep clears them, and SweepCompleted uses them to release overloads that
        /// were not reported again.
        /// </summary>
        private bool _thisSweepRfPreselOverloaded;
        /// <summary>
        /// The _update flags make the next overload event of that kind publish even when the
        /// overload is already latched. They are set by ForceResetOverloadParams,
        /// RefreshUpdateOverloadParams and the input-overload-error event.
        /// </summary>
        private bool _updateRFPreselOverload;
        private bool _usbPreampOverload;
        private bool _updateUsbPreampOverload;
        private bool _thisSweepUsbPreampOverloaded;
        private FrequencyReferenceLockStatus _freqRefLock;
        private bool _updateAdcOverload;
        private bool _thisSweepOverloaded;
        /// <summary>
        /// Which overload bit the Publish methods last set, so the next Publish call clears it
        /// before deciding whether to set its own.
        /// </summary>
        private LastOverload _lastOverload;

        private readonly TraceSwitch _debug;
        private const string Name = "StatusBits";

        public StatusBits(GpsaEngine engine, IMessageService msgService, IDataDictionary state)
        {
            this._state = state;
            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }
            if (msgService == null)
            {
                throw new ArgumentNullException("msgService");
            }

            this._engine = engine;
            this._messageService = msgService;
            this._messageService.PublishInputOverloadErrorChanged += OnPublishInputOverloadErrorChanged;

            _debug = new TraceSwitch("Gpsa.StatusBits", "Status bit manager");

            this._engine.PhysicsStatusProvider.Complete += OnPhysicsStatusProviderComplete;

            this._engine.Sweep.WaitForTrigger += SweepTriggerArmed;
            this._engine.Sweep.Triggered += SweepTriggered;
            this._engine.Sweep.Overload += SweepOverload;
            this._engine.Sweep.RFPreselOverload += Sweep_RFPreselOverload;
            this._engine.Sweep.UsbPreampOverload += Sweep_UsbPreampOverload;
            this._engine.Completed += SweepCompleted;
            this._engine.Sweep.OverloadSetup += SweepOverloadSetup;

            // DirtyMarker raises InvalidDataChanged both when its value changes and when it is
            // touched, so rewriting the same value still republishes the InvalidData bit.
            this._dirtyMarker = state.SafeGet<IBooleanParameter>("DirtyMarker");
            this._dirtyMarker.ValueChanged += InvalidDataChanged;
            this._dirtyMarker.DataTouched += InvalidDataChanged;

            this._beenActive = state.SafeGet<IBooleanParameterArray>("TraceBeenActive");
            this._traceUpdate = state.SafeGet<IBooleanParameterArray>("Trace Update");
            this._traceDisplay = state.SafeGet<IBooleanParameterArray>("Trace Display");

            this._rfpreselState = state.SafeGet<IBooleanParameter>("EMIPreselectorState");
            this._dirtyInactiveTrace = state.SafeGet<IIntParameter>("DirtyInactiveTrace");

            this._rfpreselState.ValueChanged += m_rfpreselState_ValueChanged;

            // The PlatformDatabase entry must exist and hold a bool, because the cast unboxes it.
            // When the RF preselector is available, the overload update flags start set, so the
            // first overload events publish.
            Hashtable htable = state.SafeGet<Hashtable>("PlatformDatabase");
            
            if ((bool)htable["RF Preselector Avail"])
            {
                ForceResetOverloadParams();
            }
        }

        /// <summary>
        /// Clear any status bits that should be cleared every sweep (ie some questionable status bits)
        /// </summary>
        public void BeginNewSweep()
        {
            // Outside multiple-trigger mode, a WaitingForTrigger bit left from the previous sweep
            // is cleared here. In multiple-trigger mode the bit is left as it is, although the
            // armed flag is still reset below.
            if (this._triggerArmed && !this._directTriggerBit)
            {
                this._triggerArmed = false;
                _messageService.ClearStatusBit(StatusOperation.WaitingForTrigger);
            }
            this._triggered = false;
            this._triggerArmed = false;
            this._thisSweepOverloaded = false;
            this._thisSweepRfPreselOverloaded = false;
            this._thisSweepUsbPreampOverloaded = false;
        }

        //Only the errors will be published, signaling there is a problem
        public void PublishFreqRefStatus()
        {
            // Both 10 MHz and 100 MHz unlock raise the same HundredMhzRefUnlocked bit.
            if (FreqRefLockState == FrequencyReferenceLockStatus.TenMhzRefUnlocked ||
                FreqRefLockState == FrequencyReferenceLockStatus.HundredMhzRefUnlocked)
            {
                if (_messageService != null)
                {
                    _messageService.SetStatusBit(StatusQuestionableFreq.HundredMhzRefUnlocked);
                    _refOsc100Set = true;
                }
            }
            else if (FreqRefLockState == FrequencyReferenceLockStatus.FourPointEightGhzRefUnlocked)
            {
                if (_messageService != null)
                {
                    _messageService.SetStatusBit(StatusQuestionableFreq.FortyEightHundredMhzRefUnlocked);
                    _refOsc4800Set = true;
                }
            }
            else
            {
                // When the reference is locked, each call clears at most one bit, the 100 MHz one
                // first if both flags were set.
                if (_refOsc100Set)
                {
                    if (_messageService != null)
                    {
                        _messageService.ClearStatusBit(StatusQuestionableFreq.HundredMhzRefUnlocked);
                        _refOsc100Set = false;
                    }
                }
                else if (_refOsc4800Set)
                {
                    if (_messageService != null)
                    {
                        _messageService.ClearStatusBit(StatusQuestionableFreq.FortyEightHundredMhzRefUnlocked);
                        _refOsc4800Set = false;
                    }
                }
            }
        }

        public void PublishLoUnlockStatus()
        {
            if (this.LoUnLockState)
            {
                _messageService.SetStatusBit(StatusQuestionableFreq.LOUnlocked);
            }
            else
            {
                _messageService.ClearStatusBit(StatusQuestionableFreq.LOUnlocked);
            }
        }

        public void PublishAdcOverloadStatus()
        {
            // This clears whichever overload bit was last set, which may belong to another
            // overload type. When ADC is not overloaded, RefreshUpdateOverloadParams then marks
            // every overload that is still latched, so its next event restores any bit cleared
            // here.
            ClearPreviousOverload();

            if (this.AdcOverloadState)
            {
                _messageService.SetStatusBit(StatusQuestionableIntegrity.ADCOverRange);
                _lastOverload = LastOverload.ADC;
            }
            else
            {
                RefreshUpdateOverloadParams();
            }
        }

        public void PublishRfPreselOverloadStatus()
        {
            ClearPreviousOverload();
            
            if (RFPreselOverloadState)
            {
                _messageService.SetStatusBit(StatusQuestionableIntegrity.RFPreselectorOverRange);
                _lastOverload = LastOverload.PreselCal;
            }
            else
            {
                RefreshUpdateOverloadParams();
            }
        }

        public void PublishUsbPreampOverloadStatus()
        {
            ClearPreviousOverload();
            if (UsbPreampOverloadState)
            {
                _messageService.SetStatusBit(StatusQuestionableIntegrity.UsbPreampOverload);
                _lastOverload = LastOverload.UsbPreamp;
            }
            else
            {
                RefreshUpdateOverloadParams();
            }
        }

        /// <summary>
        /// Setting this or the other state properties only stores the value; a Publish method has
        /// to be called for the status bit to follow.
        /// </summary>
        public FrequencyReferenceLockStatus FreqRefLockState
        {
            get
            {
                return this._freqRefLock;
            }
            set
            {
                this._freqRefLock = value;
            }
        }

        public bool LoUnLockState
        {
            get
            {
                return this._loUnLock;
            }
            set
            {
                this._loUnLock = value;
            }
        }

        public bool AdcOverloadState
        {
            get
            {
                return this._adcOverload;
            }
            set
            {
                this._adcOverload = value;
            }
        }

         public bool RFPreselOverloadState
         {
             get
             {
                 return this._rFPreselOverload;
             }
             set
             {
                 this._rFPreselOverload = value;
             }
         }


         public bool UsbPreampOverloadState
         {
             get 
             {
                 return this._usbPreampOverload;
             }
             set 
             {
                 this._usbPreampOverload = value;
             }
         }

        /// <summary>
        /// Clear previous Overload
        /// </summary>
        public void ClearPreviousOverload()
        {
            // Each call clears at most one bit. _lastOverload is not reset here, so a later call
            // clears the same bit again.
            if (_lastOverload.Equals(LastOverload.ADC))
            {
                _messageService.ClearStatusBit(StatusQuestionableIntegrity.ADCOverRange);
            }
            else if (_lastOverload.Equals(LastOverload.PreselCal))
            {
                _messageService.ClearStatusBit(StatusQuestionableIntegrity.RFPreselectorOverRange);
            }
            else if (_lastOverload.Equals(LastOverload.UsbPreamp))
            {
                _messageService.ClearStatusBit(StatusQuestionableIntegrity.UsbPreampOverload);
            }
        }
        /// <summary>
        /// Whether to allow multiple triggers per sweep
        /// </summary>
        public bool AllowMultipleTriggersPerSweep
        {
            get
            {
                return this._directTriggerBit;
            }
            set
            {
                this._directTriggerBit = value;
            }
        }

        /// <summary>
        /// Reads all five states straight from the physics status provider without publishing them.
        /// The status bits stay as they were until a Publish method runs.
        /// </summary>
        public void ForcePhysicsStatusUpdate()
        {
            this.LoUnLockState = this._engine.PhysicsStatusProvider.LOUnlockStatus();
            this.AdcOverloadState = this._engine.PhysicsStatusProvider.AdcOverloadStatus();
            this.FreqRefLockState = (FrequencyReferenceLockStatus)this._engine.PhysicsStatusProvider.FreqRefLock();
            this.RFPreselOverloadState = this._engine.PhysicsStatusProvider.RFPreselInputOverload();
            this.UsbPreampOverloadState = this._engine.PhysicsStatusProvider.UsbPreampOverloadStatus();
        }

        private void OnPhysicsStatusProviderComplete(object sender, EventArgs e)
        {
            // whether Lock bit needs to be set
            bool tlockbit = this._engine.PhysicsStatusProvider.LOUnlockStatus();
            // Only the LO lock and the reference lock are polled here, and each is published only
            // when the reading differs from the stored state.
            object tfreqlockbit = this._engine.PhysicsStatusProvider.FreqRefLock();

            if (tlockbit != this.LoUnLockState)
            {
                this.LoUnLockState = tlockbit;
                this.PublishLoUnlockStatus();
            }

            if (!tfreqlockbit.Equals(this.FreqRefLockState))
            {
                this.FreqRefLockState = (FrequencyReferenceLockStatus)tfreqlockbit;
                this.PublishFreqRefStatus();
            }
        }

        private void SweepTriggered(object sender, EventArgs e)
        {
            // Outside multiple-trigger mode, only the first trigger of a sweep is acted on. Later
            // triggers are ignored until BeginNewSweep resets _triggered.
            if (!this._directTriggerBit && this._triggered)
            {
                //Already triggered this sweep, we're in some type of test mode,
                //so don't change anything
                return;
            }

            this._triggered = true;
            this._messageService.ClearStatusBit(StatusOperation.WaitingForTrigger);
        }

        private void SweepTriggerArmed(object sender, EventArgs e)
        {
            if (!this._directTriggerBit && this._triggerArmed)
            {
                //Already armed this sweep, we're in some type of test mode,
                //so don't change anything
                return;
            }

            this._triggerArmed = true;
            //This can be used to block for SRQs
            this._messageService.SetStatusBit(StatusOperation.WaitingForTrigger);
        }

        private void SweepOverload(object sender, EventArgs e)
        {
            // The first overload of a run sets _adcOverload and publishes it. Further overload
            // events are only recorded for this sweep, unless an update flag has been set since,
            // in which case the bit is published again.
            this._thisSweepOverloaded = true;
            if (!this._adcOverload || this._updateAdcOverload)
            {
                this._adcOverload = true;
                this._updateAdcOverload = false;
                this.PublishAdcOverloadStatus();
            }
        }

        private void SweepOverloadSetup(object sender, EventArgs e)
        {
            ForceResetOverloadParams();
        }

        private void Sweep_RFPreselOverload(object sender, EventArgs e)
        {
            // Applies the same latch-and-publish rule as SweepOverload to the RF preselector bit.
            this._thisSweepRfPreselOverloaded = true;
            if (!this._rFPreselOverload || this._updateRFPreselOverload)
            {
                this._rFPreselOverload = true;
                this._updateRFPreselOverload = false;
                this.PublishRfPreselOverloadStatus();
            }
        }

        private void Sweep_UsbPreampOverload(object sender, EventArgs e)
        {
            this._thisSweepUsbPreampOverloaded = true;
            if (!this._usbPreampOverload || this._updateUsbPreampOverload)
            {
                this._usbPreampOverload = true;
                this._updateUsbPreampOverload = false;
                this.PublishUsbPreampOverloadStatus();
            }
        }

        private void InvalidDataChanged(object sender, EventArgs e)
        {
            // The InvalidData bit follows the marker's current value, so this handler serves both
            // the change event and the touch event.
            if (this._dirtyMarker.Value)
            {
                this._messageService.SetStatusBit(StatusQuestionableIntegrity.InvalidData);
                this._checkDirty = true;
            }
            else
            {
                this._messageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
                this._checkDirty = false;
            }
        }
        /// <summary>
        /// At least one trace has been active, is no longer updating and is still displayed
        /// </summary>
        private bool AreThereInactiveVisibleTraces()
        {

            // Assumes the update and display arrays are at least as long as TraceBeenActive,
            // because they are indexed using its size.
            for (int i = 0; i < this._beenActive.Size; i++)
            {
                if (this._beenActive[i].Value && !this._traceUpdate[i].Value && this._traceDisplay[i].Value)
                {
                    return true;
                }
            }

            return false;
        }

        public void SweepCompleted(object sender, EventArgs e)
        {
            // While invalid data is pending, the marker is cleared only when no trace that has
            // been active is left not updating but still displayed. Otherwise DirtyInactiveTrace
            // is written instead and the marker stays set.
            if (this._checkDirty)
            {
                if (!AreThereInactiveVisibleTraces())
                {
                    this._dirtyMarker.Value = false;
                }
                else
                {
                    this._dirtyInactiveTrace.Value = 20;
                }
            }

            // An overload latched in an earlier sweep but not reported during this one is released
            // and published as cleared. For example, if ADC overloaded in sweep 1 and not in sweep
            // 2, the ADC state goes false at the end of sweep 2.
            if (this._adcOverload && !this._thisSweepOverloaded)
            {
                this._adcOverload = false;
                this.PublishAdcOverloadStatus();
            }

            if (this._rFPreselOverload && !this._thisSweepRfPreselOverloaded)
            {
                this._rFPreselOverload = false;
                this.PublishRfPreselOverloadStatus();
            }

            if (this._usbPreampOverload && !this._thisSweepUsbPreampOverloaded)
            {
                this._usbPreampOverload = false;
                this.PublishUsbPreampOverloadStatus();
            }

        }

        private void OnPublishInputOverloadErrorChanged(object sender, EventArgs e)
        {
            // The event arguments must be PublishInputOverloadErrorEventArgs, or this cast throws.
            // When publishing is requested, the update flags make the next overload events
            // republish; the preselector flag is set only while the EMI preselector state is on.
            PublishInputOverloadErrorEventArgs args = (PublishInputOverloadErrorEventArgs)e;
            if (args.m_publishInputOverloadError)
            {
                this._updateAdcOverload = true;
                if (_rfpreselState.Value)
                {
                    this._updateRFPreselOverload = true;
                }
                this._updateUsbPreampOverload = true;
            }

        }

        public TraceLevel DebugLevel
        {
            get
            {
                return _debug.Level;
            }
            set
            {
                _debug.Level = value;
            }
        }

        /// <summary>
        /// Marks all three overload types, so their next overload event publishes even if the
        /// overload is already latched.
        /// </summary>
        public void ForceResetOverloadParams()
        {
            this._updateAdcOverload = true;
            this._updateRFPreselOverload = true;
            this._updateUsbPreampOverload = true;
        }

        /// <summary>
        /// Marks only the overloads that are still latched, so their next event republishes a bit
        /// that ClearPreviousOverload may have cleared.
        /// </summary>
        private void RefreshUpdateOverloadParams()
        {
            if (this._adcOverload)
            {
                this._updateAdcOverload = true;
            }
            if (this._rFPreselOverload)
            {
                this._updateRFPreselOverload = true;
            }
            if (this._usbPreampOverload)
            {
                this._updateUsbPreampOverload = true;
            }
        }

        /// <summary>
        /// Turning the EMI preselector on or off makes all overloads republish on their next event.
        /// </summary>
        private void m_rfpreselState_ValueChanged(object sender, EventArgs e)
        {
            ForceResetOverloadParams();
        }
    }
}
