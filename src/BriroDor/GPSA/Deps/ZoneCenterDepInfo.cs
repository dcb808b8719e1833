/*
 * Four dependency-resolver entries keep a zone span view in step with the main sweep. ZoneCenter
 * and ZoneSpan copy values to or from Center Frequency and Span depending on whether the zoom
 * window is on, and ZoneSpanZoomWindowOn reacts to window selection, recall and measurement start
 * by writing itself. ZoneSpanDataUpdate inverts a flag whenever the window-on entry instigated the
 * resolve. Each class fetches its parameters by key from the shared data dictionary in its
 * constructor and passes a static superiors array to the base, and most Adjust methods skip their
 * work while MAMTotallyActive is true. A static flag set in Adjust is acted on later in the
 * resolver's DoneResolving event, so ConnectEvents must have been called for that deferred step to
 * run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Ties the ZoneCenter parameter to Center Frequency: it pushes zone center into the sweep when
    /// zone center itself changes, and seeds zone center and its limits and step sizes when the
    /// resolver adjusts it.
    /// </summary>
    public class ZoneCenterDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior dep infos handed to the base; ZoneSpanDataUpdateDepInfo in turn lists this
        /// class among its superiors.
        /// </summary>
        private static System.Type[] _sups = new Type[] { typeof(ZoneSpanZoomWindowOnDepInfo), typeof(CenterFreqDepInfo), typeof(ZeroSpanDepInfo) };
        private IFrequencyParameter _zoneCenter = null;
        private IFrequencyParameter _centerFreq;
        private IBooleanParameter _zoneSpanViewOn;
        private IBooleanParameter _zoneSpanWindowOn;
        private IBooleanParameter _initialViewSwitch;
        private IBooleanParameter _isZeroSpan;
        private IBooleanParameter _mamTotallyActive;
        private IEnumParameter _viewType;
        private Hashtable _pdb;
        public ZoneCenterDepInfo(IDataDictionary data)
            : base(data["ZoneCenter"], data, _sups)
        {
            // The base receives data["ZoneCenter"] as the external object; this cast yields null
            // if that object is not a frequency parameter.
            _zoneCenter = _externalObj as IFrequencyParameter;
            _centerFreq = data.SafeGet<IFrequencyParameter>("Center Frequency");
            _zoneSpanViewOn = data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _zoneSpanWindowOn = data.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
            _initialViewSwitch = data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
            _isZeroSpan = data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _mamTotallyActive = _data.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _viewType = data.SafeGet<IEnumParameter>("ViewType");
            _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        /// <summary>
        /// Runs when ZoneCenter itself is the changed value: with both the view and the zoom window
        /// on, Center Frequency takes the zone center so the main sweep follows the zone.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            if (_zoneSpanViewOn.Value && _zoneSpanWindowOn.Value)
            {
                _centerFreq.Value = _zoneCenter.Value;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            if (_mamTotallyActive.Value)
                return;

            if (_zoneSpanViewOn.Value)
            {
                // Opposite direction to FirstChange: during the initial view switch the zone
                // center is seeded from the current Center Frequency.
                if (_zoneSpanWindowOn.Value && _initialViewSwitch.Value)
                {
                    _zoneCenter.Value = _centerFreq.Value;
                }
                // If its the instigator don't call SafeSetMinMaxValue because it has already been called. 
                if (!(_dependencyResolver.Instigator is ZoneSpanZoomWindowOnDepInfo))
                {
                    // Platform frequency limits from the data dictionary bound the zone center
                    // range.
                    double minFreq = InputFreqSetParameter.LookupPlatformMinFrequency(_data);
                    double maxFreq = InputFreqSetParameter.LookupPlatformMaxFrequency(_data);
                    if (_isZeroSpan.Value)
                    {
                        FreqAdjUtilities.SafeSetMinMaxValue(_zoneCenter, minFreq, maxFreq);
                    }
                    else
                    {
                        FreqAdjUtilities.SafeSetMinMaxValue(_zoneCenter, minFreq, maxFreq);
                    }
                }

                SetStepRpg();
            }
        }

        /// <summary>
        /// Derives both step sizes from Span: with Span at 100 MHz the knob moves 500 kHz (0.005)
        /// and a step key moves 10 MHz (0.1).
        /// </summary>
        void SetStepRpg() // cloned from SetCenterFreqRpg
        {
            // spinknob step size is currently linked to Span * 0.005, changed to 0.1
            _zoneCenter.RpgProvider = new ParamStepProvider(_data, "Span", 0.005);
            _zoneCenter.StepProvider = new ParamStepProvider(_data, "Span", 0.1);
        }
    }
	
	/// <summary>
	/// Keeps ZoneSpan and Span in step: a user change to ZoneSpan drives Span, while a resolve
	/// copies Span back or derives ZoneSpan as a tenth of it.
	/// </summary>
	public class ZoneSpanDepInfo : DataObjDepInfo
    {
        private static System.Type[] _sups = new Type[] { typeof(SpanDepInfo) };
        private IFrequencyParameter _zoneSpan;
        private IFrequencyParameter _span;
        private IBooleanParameter _zoneSpanViewOn;
        private IBooleanParameter _zoneSpanWindowOn;
        private IBooleanParameter _mamTotallyActive;
        private IBooleanParameter _zeroSpanBoolean;

        public ZoneSpanDepInfo(IDataDictionary data)
            : base(data["ZoneSpan"], data, _sups)
        {
            _zoneSpan = _externalObj as IFrequencyParameter;
            _span = data.SafeGet<IFrequencyParameter>("Span");
            _zoneSpanViewOn = data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _zoneSpanWindowOn = data.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
            _mamTotallyActive = _data.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _zeroSpanBoolean = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
        }

        /// <summary>
        /// Span is overwritten from ZoneSpan only when the view and zoom window are on and this is
        /// not the initial switch; separately, a zero zone span with the zoom window on forces zero
        /// span mode.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            if (_zoneSpanViewOn.Value)
            {
                IBooleanParameter initialZoneSpanViewSwitch = _data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
                if (!initialZoneSpanViewSwitch.Value)
                {
                    if (_zoneSpanWindowOn.Value)
                    {
                        IFrequencyParameter zoneSpan = _data.SafeGet<IFrequencyParameter>("ZoneSpan");
                        _span.Value = zoneSpan.Value;
                    }
                }
                if (_zoneSpanWindowOn.Value && _zoneSpan.Value == 0)
                {
                    ZeroSpanDepInfo.InternalChange(_zeroSpanBoolean, true);
                }
            }
        }

        /// <summary>
        /// The MAMTotallyActive check sits only in the view-on branch, so with the view off
        /// ZoneSpan is still recomputed.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_zoneSpanViewOn.Value)
            {
                if (_mamTotallyActive.Value)
                    return;
                if (_zoneSpanWindowOn.Value)
                {
                    _zoneSpan.Value = _span.Value;
                }
            }
            else // No change here because if ZoneSpanViewOn were 'On', the Instigator of adjust is Span, so the code in the Span was executed continuously and it causes a problem of Data mismatching.
            {
                // Example: Span 1 GHz gives ZoneSpan 100 MHz.
                _zoneSpan.Value = _span.Value / 10;
            }
        }
    }

	/// <summary>
	/// Owns the zoom window switch: it rewrites Span when the switch changes, and toggles itself in
	/// response to window selection, recall end, measurement start and view-switch resolves.
	/// </summary>
	public class ZoneSpanZoomWindowOnDepInfo : DataObjDepInfo
    {
        private static System.Type[] _sups = new Type[] { typeof(ZoneSpanViewDepInfo), typeof(SpanDepInfo) };
        private IBooleanParameter _zoneSpanZoomWindowOn;
        private IBooleanParameter _zoneSpanViewOn;
        private IFrequencyParameter _span;
        private IBooleanParameter _zeroSpan;
        private IBooleanParameter _initialZoneSpanViewSwitch;
        private ZoneSpanDataAdapter _zoneSpanDataAdapter;
        private IBooleanParameter _mamTotallyActive;
        private IBooleanParameter _zoneSpanZeroSpanLockout;
        private IIntParameter _wpfWindowNumber;
        private IBooleanParameter _recallState;
        private IBooleanParameter _measurementStarted;
        /// <summary>
        /// Static, so it is shared by every instance; Adjust sets it and the DoneResolving handler
        /// clears it.
        /// </summary>
        private static bool _runDRAfterViewSwitch = false;
        private List<string> _zoneSpanViewInstigators;
        private BriroDor.Application.MeasurementViewAdapter _measViewAdapter;
        /// <summary>
        /// Lower Span limit applied while the zoom window is on; read from the platform database
        /// entry "SpanMin", or 0 when that entry is absent.
        /// </summary>
        private double _spanMin;

        public ZoneSpanZoomWindowOnDepInfo(IDataDictionary data, GPSAMeasurement gpsaMeas)
            : base(data["ZoneSpanZoomWindowOn"], data, _sups)
        {
            _zoneSpanZoomWindowOn = _externalObj as IBooleanParameter;
            _zoneSpanViewOn = data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _initialZoneSpanViewSwitch = data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
            _mamTotallyActive = _data.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _zoneSpanZeroSpanLockout = data.SafeGet<IBooleanParameter>("ZoneSpanZeroSpanLockout");
            _zoneSpanViewInstigators = data.SafeGet<List<string>>("ZoneSpanViewInstigators");

            // The window-number parameter is optional; the view adapter is stored and the handler
            // attached only when it exists.
            _wpfWindowNumber = data["Zone Span"] as IIntParameter;
            if (_wpfWindowNumber != null)
            {
                _measViewAdapter = gpsaMeas.ViewAdapter;
                _wpfWindowNumber.ValueChanged += OnWpfWindowNumber_ValueChanged;
            }

            _recallState = data.SafeGet<IBooleanParameter>("Recall");
            _recallState.AfterValueChanged += OnRecallState_AfterValueChanged;

            _zoneSpanDataAdapter = gpsaMeas.ZoneSpanDataAdapter;

            Hashtable pdb = data.SafeGet<Hashtable>("PlatformDatabase");

            // The stored object must be a boxed double for this unboxing cast to succeed.
            if (pdb["SpanMin"] != null)
                _spanMin = (double)pdb["SpanMin"];
            else
                _spanMin = 0.0;

            _measurementStarted = _data.SafeGet<IBooleanParameter>("MeasurementStarted");
            _measurementStarted.AfterValueChanged += measStarted_AfterValueChanged;
        }

        /// <summary>
        /// Kept apart from the constructor; if it is never called, Adjust can set
        /// _runDRAfterViewSwitch but nothing ever acts on it.
        /// </summary>
        public void ConnectEvents()
        {
            _dependencyResolver.DoneResolvingEvent += OnDependencyResolver_DoneResolvingEvent;
        }

        /// <summary>
        /// After a resolve in which a view instigator turned the view on, forces the zoom window
        /// on; with the lockout set it clears the lockout and writes off then on so the window
        /// change is processed again, then ends the initial switch phase.
        /// </summary>
        private void OnDependencyResolver_DoneResolvingEvent(object sender, EventArgs e)
        {
            if (_runDRAfterViewSwitch)
            {
                // Cleared before the writes below, so any resolve those writes start finds it
                // false and does not repeat this block.
                _runDRAfterViewSwitch = false;
                _zoneSpanZoomWindowOn.Value = true;
                if (_zoneSpanZeroSpanLockout.Value)
                {
                    _zoneSpanZeroSpanLockout.Value = false;
                    _zoneSpanZoomWindowOn.Value = false;
                    _zoneSpanZoomWindowOn.Value = true;
                }
                _initialZoneSpanViewSwitch.Value = false;
            }
        }

        void OnRecallState_AfterValueChanged(object sender, EventArgs e)
        {
            if (!_zoneSpanViewOn.Value)
                return;			// Add for feature 5219, no use running DR calc until this is on

            if (_mamTotallyActive.Value)
                return;

            if (!_recallState.Value) // only do zone span if not in the middle of recalling
                FlipFlopWindows();
        }

        void OnWpfWindowNumber_ValueChanged(object sender, EventArgs e)
        {
            if (_zoneSpanViewOn.Value)
            {
                // Selecting window 1 turns the zoom window off; any other selected window turns it
                // on.
                int winNum = _measViewAdapter.SelectedWindow;

                if (winNum == 1)
                    _zoneSpanZoomWindowOn.Value = false;
                else
                    _zoneSpanZoomWindowOn.Value = true;
            }
        }

        void measStarted_AfterValueChanged(object sender, EventArgs e)
        {
            // measurement has completed but AVG or Meas Win changed meas results so flip/flop to reapply zoom/zone span
            if (_zoneSpanViewOn.Value && _measurementStarted.Value)
            {
                FlipFlopWindows();
            }
        }

        /// <summary>
        /// Writes two opposite values that end on the original state, so the switch value is
        /// unchanged but dependency resolution runs on it twice.
        /// </summary>
        void FlipFlopWindows()
        {
            if (_zoneSpanZoomWindowOn.Value)  // if already zoom/zone mode, flip/flop the windows to trigger the DR
            {
                _zoneSpanZoomWindowOn.Value = false;
                _zoneSpanZoomWindowOn.Value = true;
            }
            else // if not zoom/zone mode, flip/flop the windows on then off so will return to normal full span view 
            {
                _zoneSpanZoomWindowOn.Value = true;
                _zoneSpanZoomWindowOn.Value = false;
            }
        }

        /// <summary>
        /// Refreshes the zone span adapter in a fixed order (force update, save, disconnect events,
        /// recall) before rewriting Span for the current view and window state.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            _zoneSpanDataAdapter.DoForceUpdate();
            _zoneSpanDataAdapter.DoZoneSpanSave();
            _zoneSpanDataAdapter.DisconnectAllEvents();
            _zoneSpanDataAdapter.DoZoneSpanRecall();

            if (_zoneSpanViewOn.Value)
            {
                if (_zoneSpanZoomWindowOn.Value)
                {
                    // While the zoom window is on, Span's minimum drops to the platform SpanMin so
                    // the narrowed spans set below can be accepted.
                    _span.MinValue = _spanMin; // not really needed, but if out of sync will prevent exception

                    IBooleanParameter initialZoneSpanViewSwitch = _data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
                    if (initialZoneSpanViewSwitch.Value)
                    {
                        // Example: Span 50 becomes 10, Span 1 GHz becomes 100 MHz; a Span between
                        // 10 and 100 is clamped to 10 rather than divided down below it.
                        if (_span.Value >= 10.0 && _span.Value <= 100.0) // ZeroSpanLockout enables jumping cleanly from freq mode to span mode  
                            _span.Value = 10;
                        else
                            _span.Value = _span.Value / 10;
                    }
                    else
                    {
                        IFrequencyParameter zoneSpan = _data.SafeGet<IFrequencyParameter>("ZoneSpan");
                        _span.Value = zoneSpan.Value;
                        if (_span.Value == 0)
                        {
                            ZeroSpanDepInfo.InternalChange(_zeroSpan, true);
                        }
                    }
                }
                else
                {
                    // Outside the zoom window Span's minimum returns to 10 and Span is written
                    // back with its own value after the limit changes.
                    _span.MinValue = 10;  // not really needed, but if out of sync will prevent exception
                    double spanValue = _span.Value;
                    _span.Value = spanValue;
                }
            }
        }

        /// <summary>
        /// Reacts only to resolves started by a name in ZoneSpanViewInstigators, and does nothing
        /// when there is no instigator.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;
            if (_mamTotallyActive.Value)
                return;
            // Instigators are matched by the type name of the instigating dep info against the
            // string list.
            string instigator = _dependencyResolver.Instigator.Name;
            if (_zoneSpanViewInstigators.Contains(instigator))
            {
                if (_zoneSpanViewOn.Value)
                {
                    // run the DR after the ZoneSpanView switch state has been resolved.
                    _runDRAfterViewSwitch = true;
                }
                else // When Zone Span View Switch was turned off, set ZoneSpanZoomWindowOn and the Span and Zone Span go back to the original.
                {
                    _zoneSpanZoomWindowOn.Value = false;
                }
            }
        }
    }

    /// <summary>
    /// Inverts ZoneSpanDataUpdate on every resolve instigated by ZoneSpanZoomWindowOnDepInfo, so
    /// each window switch produces a change of this parameter; superiors cover the span, center,
    /// start, stop and all the zone span entries.
    /// </summary>
    public class ZoneSpanDataUpdateDepInfo : DataObjDepInfo
    {
        private static System.Type[] _sups = 
			new Type[] { 
                typeof(SpanDepInfo), 
                typeof(CenterFreqDepInfo), 
                typeof(CenterFrequencyUIDepInfo), 
                typeof(StartUIDepInfo), 
                typeof(StopUIDepInfo),
				typeof(ZoneCenterDepInfo),
                typeof(ZoneSpanDepInfo),
                typeof(ZoneSpanZoomWindowOnDepInfo),
                typeof(ZoneSpanViewDepInfo)
            };
        private IBooleanParameter _zoneSpanDataUpdate;
        private IBooleanParameter _zoneSpanZoomWindowOn;
        private IBooleanParameter _initialZoneSpanViewSwitch;
        private IBooleanParameter _mamTotallyActive;
        private List<string> _zoneSpanViewInstigators;

        public ZoneSpanDataUpdateDepInfo(IDataDictionary data)
            : base(data["ZoneSpanDataUpdate"], data, _sups)
        {
            _zoneSpanDataUpdate = _externalObj as IBooleanParameter;
            _zoneSpanZoomWindowOn = data.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
            _initialZoneSpanViewSwitch = data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");
            _mamTotallyActive = _data.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _zoneSpanViewInstigators = data.SafeGet<List<string>>("ZoneSpanViewInstigators");
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
                return;
            if (_mamTotallyActive.Value)
                return;
            string instigator = _dependencyResolver.Instigator.Name;

            // View-switch resolves are left to ZoneSpanZoomWindowOnDepInfo's deferred handling and
            // do not toggle the flag.
            if (_zoneSpanViewInstigators.Contains(instigator))
                return;

            // Compared by class name, matching how instigators are named in Adjust.
            if (instigator == typeof(ZoneSpanZoomWindowOnDepInfo).Name)
            {
                if (_zoneSpanDataUpdate.Value)
                {
                    _zoneSpanDataUpdate.Value = false;
                }
                else
                {
                    _zoneSpanDataUpdate.Value = true;
                }
            }
        }
    }

}
