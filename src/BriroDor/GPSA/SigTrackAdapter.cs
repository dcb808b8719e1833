/*
 * Keeps the dictionary's signal-track switch, the engine's signal tracking and the center
 * frequency in step, so that the center follows marker 1's X base while tracking is on. The
 * constructor wires parameter change events and the engine's ResultsChanged to private handlers,
 * so nearly all work happens in response to events. The shared _stateLock is always taken before
 * the engine lock, so paths that take both agree on order. NextZoom shrinks the span step by step
 * while auto zoom is on. ResetSpanZoom clears the zoom bookkeeping.
 */
using System;

using BriroDor.InstInterfaces;
using Agilent.Vsa;
using Keysight.SA.Data;
using GpsaError = BriroDor.Application.ResourceCatalog.files.GpsaError.GpsaError;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Holds only references and a cached state flag; it owns none of the parameters it reads or
    /// writes.
    /// </summary>
    public class SigTrackAdapter
    {
        IDataDictionary _data;
        GpsaEngine _engine;
        IBooleanParameter _sigTrackState;
        IBooleanParameter _sigTrackValid;
        IDoubleParameter _mrk1XBase;
        IDoubleParameter _mrk1YBase;
        /// <summary>
        /// A lock object supplied by the caller; handlers here lock it before locking _engine.
        /// </summary>
        object _stateLock;
        IBooleanParameter _autoZoomState;
        /// <summary>
        /// Copy of the track state taken under the engine lock; ResultsChanged reads it without
        /// taking any lock.
        /// </summary>
        bool _sigStateCache;
        IBooleanParameter _saapiSigTrackOff;

        public SigTrackAdapter(GpsaEngine engine, IDataDictionary data, object stateLock)
        {
            _engine = engine;
            _data = data;
            _stateLock = stateLock;
            _sigTrackState = _data.SafeGet<IBooleanParameter>("SignalTrackState");
            _sigTrackState.ValueChanged += SigTrackStateChanged;
            _sigTrackValid = _data.SafeGet<IBooleanParameter>("SignalTrackResState");
            _sigTrackValid.ValueChanged += SigTrackResChanged;
            IDoubleParameterArray x = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
            // Only the first element, marker 1, is tracked.
            _mrk1XBase = x[0];
            IDoubleParameterArray y = _data.SafeGet<IDoubleParameterArray>("MarkerYBase");
            _mrk1YBase = y[0];
            _mrk1XBase.ValueChanged += SigXChanged;
            // DataTouched also re-runs the center-frequency check when validity is written, even
            // if its value did not change.
            _sigTrackValid.DataTouched += SigXChanged;
            _engine.ResultsChanged += ResultsChanged;
            _autoZoomState = _data.SafeGet<IBooleanParameter>("SignalTrackZoomState");
            // Turning auto zoom on or off both recenters and updates the advisory message, through
            // two separate handlers.
            _autoZoomState.ValueChanged += SigXChanged;
            _autoZoomState.ValueChanged += AutoZoom_ValueChanged;
            _saapiSigTrackOff = _data.SafeGet<IBooleanParameter>("SAAPISigTrackOff");
        }

        /// <summary>
        /// Each call divides the span once by SpanZoomRatio; a ratio of zero or less leaves the
        /// span unchanged.
        /// </summary>
        public void NextZoom()
        {
            lock (_stateLock)
            {
                // acquire the gpsa engine lock to prevent corruption
                lock (_engine)
                {
                    IFrequencyParameter span = (IFrequencyParameter)_data.SafeGet<IFrequencyParameter>("Span");
                    IDoubleParameter minSpan = (IDoubleParameter)_data.SafeGet<IDoubleParameter>("SpanRequested");
                    if (_autoZoomState.Value)
                    {
                        IDoubleParameter ratio = (IDoubleParameter)_data.SafeGet<IDoubleParameter>("SpanZoomRatio");
                        double spanRatio = ratio.Value;
                        if (spanRatio > 0.0)
                        {
                            // Example: span 10 MHz, ratio 2, requested 1 MHz gives 5, then 2.5,
                            // then 1.25; on the next call 0.625 <= 1, so the span is clamped to 1
                            // MHz and auto zoom ends.
                            if ((span.Value / spanRatio) <= minSpan.Value)
                            {
                                span.Value = minSpan.Value;
                                _autoZoomState.Value = false;
                                IIntParameter swp = (IIntParameter)_data.SafeGet<IIntParameter>("Sweep Points");
                                IIntParameter svpts = (IIntParameter)_data.SafeGet<IIntParameter>("SavedPoints");
                                // Sweep points are restored only when a positive saved count
                                // differs from the current one; a saved count of 0 means none was
                                // stored.
                                if (svpts.Value != swp.Value)
                                {
                                    if (svpts.Value > 0)
                                    {
                                        swp.Value = svpts.Value;
                                    }
                                }
                                // Clears the ratio and saved points so the next zoom sequence
                                // starts fresh.
                                ResetSpanZoom();
                            }
                            else
                            {
                                span.Value = (span.Value / spanRatio);
                            }

                        }
                    }
                    else
                    {
                        ResetSpanZoom();
                    }
                }
            }
        }
        /// <summary>
        /// Takes no lock of its own; callers here already hold _stateLock. The null checks let it
        /// run when a parameter is absent.
        /// </summary>
        public void ResetSpanZoom()
        {

            IDoubleParameter ratio = (IDoubleParameter)_data.SafeGet<IDoubleParameter>("SpanZoomRatio");
            if (ratio != null)
                ratio.Value = 0.0;
            IIntParameter svpts = (IIntParameter)_data.SafeGet<IIntParameter>("SavedPoints");
            if (svpts != null)
                svpts.Value = 0;
            if (_autoZoomState != null)
                _autoZoomState.Value = false;
        }

        void SigTrackStateChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                // acquire the gpsa engine lock to prevent corruption
                lock (_engine)
                {
                    _sigStateCache = _sigTrackState.Value;
                    // Cache and engine flag are set together under the engine lock so
                    // ResultsChanged sees a value matching the engine.
                    _engine.SignalTrack.Active = _sigStateCache;
                }
                if (!_sigStateCache)
                {
                    // Marks the result valid when tracking stops, and zoom state is cleared.
                    _sigTrackValid.Value = true;
                    ResetSpanZoom();
                    return;  // algorithm turned off.
                }
                IIntParameter selectedMarker = (IIntParameter)_data.SafeGet<IIntParameter>("SelectedMarker");
                if (selectedMarker.Value != 1) // don't know why SA Api would set to "All"
                {
                    selectedMarker.Value = 1;
                }
                IEnumParameterArray mMode = (IEnumParameterArray)_data.SafeGet<IEnumParameterArray>("MarkerMode");
                MarkerMode mode = (MarkerMode)mMode[0].Value;
                // When marker 1 is off it is switched on, and the X base comes from a fresh track
                // run, or from the center frequency if that run is not valid.
                if (mode == MarkerMode.none || mode == MarkerMode.off)
                {
                    // pass to SA api & marker presenter to enable
                    _engine.Markers[0].Mode = MarkerMode.normal;
                    mMode[0].Value = MarkerMode.normal;
                    // compute a location anyway.
                    lock (_engine)
                    {
                        _engine.SignalTrack.Execute();
                        if (_engine.SignalTrack.Valid)
                        {
                            _mrk1XBase.Value = _engine.SignalTrack.XReference;
                        }
                        else
                        {
                            IFrequencyParameter cf = (IFrequencyParameter)_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                            _mrk1XBase.Value = cf.Value;
                        }
                    }
                } else
                {
                    // set signal track reference to current settings on marker 1.
                    lock (_engine)
                    {
                        // With marker 1 already on, its current position becomes the track
                        // reference instead.
                        _engine.SignalTrack.XReference = _engine.Markers[0].X;
                        _engine.SignalTrack.YReference = _engine.Markers[0].YFromTrace;
                    }
                    // C# locks are re-entrant, so this direct call can take _stateLock again on
                    // the same thread.
                    SigXChanged(this, null); // accidental loss of change event because markers are already =
                }
            }
        }

        /// <summary>
        /// Reacts only while tracking is on and a message service is available.
        /// </summary>
        void SigTrackResChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                if (!_sigTrackState.Value)
                    return;   // if we're turned off, it doesn't matter what track is doing.
                IMessageService msgs = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgs == null)
                    return;
                if (!_sigTrackValid.Value)
                {
                    // A failed track turns tracking off only when SAAPISigTrackOff is set;
                    // otherwise an invalid result is left as is.
                    if (_saapiSigTrackOff.Value)
                    {
                        msgs.PostErrorMsg(GpsaError.SigTrackFail, "");
                        _sigTrackState.Value = false;
                        lock (_engine)
                        {
                            _engine.SignalTrack.Active = _sigTrackState.Value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// An empty advisory is posted when auto zoom is turned off.
        /// </summary>
        void AutoZoom_ValueChanged(object sender, EventArgs e)
        {
            IMessageService msgs = InstrumentServiceProvider.GetService<IMessageService>();
            if (_autoZoomState.Value)
                msgs.PostAdvisoryMsg("Auto Zoom");
            else
                msgs.PostAdvisoryMsg("");
        }
        /// <summary>
        /// Moves the center frequency to marker 1's X base while tracking is on; a NaN base is
        /// ignored.
        /// </summary>
        void SigXChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                if (_sigTrackState.Value)
                {
                    IFrequencyParameter cf = (IFrequencyParameter)_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                    if (!double.IsNaN(_mrk1XBase.Value))
                    {
                        if (_autoZoomState.Value)
                            cf.Value = _mrk1XBase.Value;
                        else
                        {
                            // Without auto zoom, small drifts are ignored: with a 100 MHz trace
                            // span the limit is 1 MHz, so a 0.5 MHz difference leaves the center
                            // alone.
                            if (Math.Abs(cf.Value - _mrk1XBase.Value) > 0.01 * (_engine.Markers[0].Trace as ISpectrum).Span)
                                cf.Value = _mrk1XBase.Value;  // SA API keeps re-assigning our x in case effective limits are different (reserve space)
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the engine's validity into the result parameter, whose handlers then react;
        /// nothing happens while tracking is off.
        /// </summary>
        void ResultsChanged(object sender, EventArgs e)
        {
            if (_sigStateCache)
            {
                _sigTrackValid.Value = _engine.SignalTrack.Valid;
            }
        }
    }
}
