/*
 * Runs a preselector-centering alignment at the current centering frequency and stores the offset
 * it returns in the Preselector Adjust parameter. Either constructor picks the data dictionary,
 * then Initialize creates the wait event and the completion handler that DoPreselectorCenter
 * relies on. DoPreselectorCenter first checks the platform database, the microwave path, the
 * spectrogram and powergram states and the frequency band, and returns early with an error or
 * advisory when centering does not apply. Otherwise it starts an asynchronous alignment request,
 * restarts the measurement and blocks until PreselectorCenterCompleted records the adjustment and
 * signals the shared ManualResetEvent.
 */
using System;
using System.Threading;
using System.Collections;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Types;
using Agilent.SAPhysics.Alignment;
using BriroDor.Data;
using Agilent.Physics;
using BriroDor.SystemInternal;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Agilent.SAPhysics.CompatibleSources;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements
{
    public class CommonPreselectorCenter
    {
        protected IMeasurement _meas;

        protected IApplication _iapp;

        protected IDataDictionary _state;

        /// <summary>
        /// Signaled while no request is pending; DoPreselectorCenter resets it before starting a
        /// request and the completion handler sets it again.
        /// </summary>
        protected ManualResetEvent _wait;

        protected IMessageService _msg;

        /// <summary>
        /// Zeroed at the start of every DoPreselectorCenter call, so AdjustmentOffsetFrequency
        /// reads 0 after any early return and holds the alignment result only after a completed
        /// request.
        /// </summary>
        protected double _adjustment = 0;

        protected CompleteEventHandler _complete;

        protected IEnumParameter _microwavePathCtrl;

        /// <summary>
        /// Read from the dictionary on the first DoPreselectorCenter call and then kept, so
        /// PreselHwExists is evaluated once per instance.
        /// </summary>
        protected Hashtable _pdb;

        protected bool _preselHwExists = true;
        protected IBooleanParameter _spectrogramOn;
        protected IBooleanParameter _powergramOn;

        public double AdjustmentOffsetFrequency
        {
            get { return _adjustment; }
        }

        public CommonPreselectorCenter(IApplication iapp)
        {
            _iapp    = iapp;
            _state   = iapp.DataDictionary;

            Initialize();
        }

        public CommonPreselectorCenter(IMeasurement meas)
        {
            _meas    = meas;
            _iapp    = _meas.ParentApplication;
            _state   = meas.DataDictionary;

            Initialize();
        }

        protected void Initialize()
        {
            // Created signaled (true), so nothing blocks until a request actually resets it.
            _wait = new ManualResetEvent(true);
            _msg = InstrumentServiceProvider.GetService<IMessageService>();
            // The shim-wrapped handler is stored once so the same delegate can be added to and
            // later removed from each request's Complete event.
            _complete   = EventShim.Create(PreselectorCenterCompleted);
        }

        public virtual void DoPreselectorCenter()
        {
            IIntParameter bandlock = null;
            _adjustment = 0;
            // Later calls skip this lookup and reuse the cached hardware flag.
            if (_pdb == null)
            {
                _pdb = _state.SafeGet<Hashtable>("PlatformDatabase");
                _preselHwExists = (bool)_pdb["PreselHwExists"];
            }

            if(!_preselHwExists)
                return;
            
            // These fields keep the parameter found on this or an earlier call when the key is
            // missing now.
            if (_iapp.CurrentMeasurement.DataDictionary.Contains("Microwave Path Control"))
            {
                _microwavePathCtrl = _iapp.CurrentMeasurement.DataDictionary["Microwave Path Control"] as IEnumParameter;
            }

            if (_microwavePathCtrl != null && _microwavePathCtrl.Enabled)
            {
                // Only an enabled path control set to High or Low blocks centering; any other
                // value falls through to the next checks.
                if (_microwavePathCtrl.Value.Equals(MicrowavePathEnum.High) ||
                    _microwavePathCtrl.Value.Equals(MicrowavePathEnum.Low))
                {
                    IMessageService _msg = InstrumentServiceProvider.GetService<IMessageService>();
                    _msg.PostErrorMsg((ScpiStatusNumber)(-221),
                        ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.NotAvailableInCurrentMode));

                    return;
                }
            }

            if (_iapp.CurrentMeasurement.DataDictionary.Contains("SpectrogramResultState"))
            {
                _spectrogramOn = _iapp.CurrentMeasurement.DataDictionary["SpectrogramResultState"] as IBooleanParameter;
            }
            if (_spectrogramOn != null && _spectrogramOn.Value)
            {
                IMessageService _msg = InstrumentServiceProvider.GetService<IMessageService>();
                _msg.PostErrorMsg((ScpiStatusNumber)(-221),
                    ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.NotAvailableWhenSpectrogramOn));
                return;
            }

            // SafeGetIfExists gives null when there is no powergram parameter, so the null check
            // below lets centering continue.
            _powergramOn = _iapp.CurrentMeasurement.DataDictionary.SafeGetIfExists<IBooleanParameter>("PvtPowergram");
            if (_powergramOn != null && _powergramOn.Value)
            {
                IMessageService _msg = InstrumentServiceProvider.GetService<IMessageService>();
                _msg.PostErrorMsg((ScpiStatusNumber)(-221), ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.NotAvailableWhenSpectrogramOn));
                return;
            }

            IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory factory = (PhysicsRequestFactory)physicsRequestFactories.SAPhysicsRequestFactory;
            AlignmentRequest request = (AlignmentRequest)factory.ConstructAlignment("PreselectorCenterAlgorithm");

            double[] cf = new double[1];
            // The frequency comes from the virtual GetPreselectorCenteringFrequency, so a subclass
            // can centre somewhere other than the center frequency.
            cf[0] = GetPreselectorCenteringFrequency();

            bandlock = _state["Bandlock"] as IIntParameter;

            // Below 3.5 GHz centering runs only with Bandlock set to Hyrax; for example 2e9 Hz
            // with any other bandlock ends with the advisory (or silently when MAMActive is true),
            // while 5e9 Hz goes on whatever the bandlock is.
            if (cf[0] < 3.5e9)
            {
                if (bandlock == null || bandlock.Value != (int)BandLockSelectionEnum.Hyrax)
                {
                    //if MAM is ON, then allow HYRAX preselector center to go through
                    if (_state.Contains("MAMActive"))
                    {
                        var mamActive = _state["MAMActive"] as IBooleanParameter;
                        if (mamActive.Value)
                        {
                            return;
                        }
                    }

                    string messageString = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.CenterByHardwareAtTheseFrequencies);
                    _msg.PostAdvisoryMsg(messageString);
                    return;
                }
            }

            request.Data = cf;

            // Reset comes before subscribing and processing so WaitOne waits for this request's
            // completion and not a stale signal.
            _wait.Reset();
            request.Complete += _complete;
            request.Process(false);

            // The measurement is restarted after the request has been started and before waiting
            // for its result.
            AbortAndRestart();

            // WaitOne has no timeout, so the caller stays blocked until the handler's finally
            // block sets the event.
            _wait.WaitOne();
            // Unsubscribing after the wait keeps handlers from piling up on the request across
            // repeated calls.
            request.Complete -= _complete;
        }
       
        protected virtual double GetPreselectorCenteringFrequency()
        {
            return _state.SafeGet<IFrequencyParameter>("Center Frequency").Value;
        }

        protected virtual void AbortAndRestart()
        { _iapp.CurrentMeasurement.AbortAndRestart(); }

        //Adjustments are read back from the Preselector Alignment Data Package
        //and then updated in the Preselector Adjust parameter.
        //Adjustments being calculated here are only for the preselector center
        //alignment command which resides outisde of alignments in the UI.
        public void PreselectorCenterCompleted(object sender, object args)
        {
            // Any exception from the cast or the parameter write is only logged, and the finally
            // block still sets the event so the blocked DoPreselectorCenter resumes.
            try
            {
                 CompleteEventArgs completeEventArgs = (CompleteEventArgs)args;
                                
                if (completeEventArgs.Data is double[] )
                {
                    // Only the first element of the returned array is used, matching the
                    // one-element frequency array sent as request data.
                    _adjustment = ((double[])(completeEventArgs.Data))[0];
                    IFrequencyParameter preselAdj;
                    // A Preselector Adjust in the parent dictionary takes precedence over one in
                    // this dictionary.
                    if (_state.Parent.Contains("Preselector Adjust"))
                    {
                        preselAdj = (IFrequencyParameter)_state.Parent["Preselector Adjust"];
                    }
                    else
                    {
                        preselAdj = _state.SafeGet<IFrequencyParameter>("Preselector Adjust");
                    }

                    preselAdj.Value = _adjustment;
                }
            }
            catch(Exception ex)
            {
                MessageLogger.Instance.PublishException(ex);
            }
            finally
            {
                _wait.Set();    
            }
        }

        /// <summary>
        /// Matches the parameterless signature of DoPreselectorCenter so it can be invoked through
        /// a delegate.
        /// </summary>
        public delegate void DoPreselectorCenterDelegate();
    }
}
