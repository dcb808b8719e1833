/*
 * Holds the dependency nodes for the span-related parameters: span, the zero-span flag, full span,
 * last span, forced time domain and the span/RBW ratio. Each class hands one parameter from the
 * data dictionary to its DataObjDepInfo base along with a static list of superior nodes.
 * FirstChange handles the parameter's own change, and Adjust re-checks it when other nodes change.
 * SpanDepInfo and ZeroSpanDepInfo feed each other: a span of 0 sets the zero-span flag through
 * InternalChange. Turning the flag on sets span to 0 and re-runs the span node's FirstChange, and
 * turning it off restores LastSpan through DoLastSpan.
 */
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.MethodMgr;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using System;

namespace BriroDor.GPSA.Deps
{
    #region Span Dependency

    /// <summary>
    /// Keeps span consistent with zero-span state, the non-zero minimum, the start/stop limits
    /// around center, and signal-tracking auto zoom.
    /// </summary>
    public class SpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// _lastSpan stores the span from before the latest change, so it can be restored when zero
        /// span is switched off.
        /// </summary>
        IFrequencyParameter _span,
            _lastSpan;
        IBooleanParameter _zeroSpan;
        IFrequencyParameter _center,
            _start,
            _stop;
        IDoubleParameter _spanReq;
        /// <summary>
        /// Signal tracking state and its auto-zoom state, which FirstChange may switch off or on
        /// when span changes.
        /// </summary>
        IBooleanParameter _sigTrackState,
            _autoZoomState;
        /// <summary>
        /// _savedPts holds the user's sweep point count while GetRatio raises it; FirstChange
        /// copies it back when a narrowing is accepted.
        /// </summary>
        IIntParameter _savedPts,
            _sweepPts;
        /// <summary>
        /// Floor for any span above zero; FirstChange and Adjust raise smaller positive spans to
        /// this value.
        /// </summary>
        double _nonZeroSpanMin;
        GpsaDataInjector _dataInjector;

        public SpanDepInfo(IDataDictionary info)
            : base(info.SafeGet<IFrequencyParameter>("Span"), info, _superiors)
        {
            // _externalObj is the Span parameter passed to the base constructor, so this cast
            // matches it.
            _span = (IFrequencyParameter)_externalObj;
            _lastSpan = info.SafeGet<IFrequencyParameter>("LastSpan");
            _zeroSpan = info.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _center = info.SafeGet<IFrequencyParameter>("Center Frequency");
            _start = info.SafeGet<IFrequencyParameter>("Start Frequency");
            _stop = info.SafeGet<IFrequencyParameter>("Stop Frequency");
            _savedPts = info.SafeGet<IIntParameter>("SavedPoints");
            _sweepPts = info.SafeGet<IIntParameter>("Sweep Points");
            _dataInjector = _data.SafeGet<GpsaDataInjector>("GpsaDataInjector");

            ConnectDataTouchedEvent();
            _spanReq = info.SafeGet<IDoubleParameter>("SpanRequested");
            _sigTrackState = info.SafeGet<IBooleanParameter>("SignalTrackState");
            _autoZoomState = info.SafeGet<IBooleanParameter>("SignalTrackZoomState");
            _nonZeroSpanMin = DepInfoUtility.GetNonZeroSpanMin(_data);
        }

        #region function helpers for auto zoom

        /// <summary>
        /// Must run only after _spanReq is set, because that value and the span before the change
        /// are inputs to the ratio.
        /// </summary>
        double GetRatio()
        {
            // The current point count is saved before the floor of 100 is applied, so 51 points is
            // saved as 51 while sweeping uses 100.
            _savedPts.Value = _sweepPts.Value;
            if (_sweepPts.Value < 100)
                _sweepPts.Value = 100;
            IDoubleParameter resBWRatio = _data.SafeGet<IDoubleParameter>("Span Rbw Ratio");
            IBooleanParameter rbwratiomode = _data.SafeGet<IBooleanParameter>("SpanRbwRatioMode");

            double ratio = SpanZoomRules.Ratio(
                _sweepPts.Value,
                _spanReq.Value,
                _span.PreviousValue,
                resBWRatio.Value,
                rbwratiomode.Value);

            return ratio;
        }


        #endregion

        #region FirstChange override

        /// <summary>
        /// The order matters: apply the zero-span allowance, sync the flag, clamp to the minimum,
        /// record LastSpan, then handle RBW transitions and tracking.
        /// </summary>
        public override void FirstChange()
        {
            // The injector may replace the requested span, for example when zero span is not
            // allowed; the value is written back only if it differs.
            double newSpan = _dataInjector.CheckZeroSpanAllowed(_data);
            if (newSpan != _span.Value)
                _span.Value = newSpan;
            // The flag is synced before the minimum clamp, so an exact 0 stays zero span instead
            // of being raised to _nonZeroSpanMin.
            ZeroSpanDepInfo.InternalChange(_zeroSpan, _span.Value == 0.0);
            // Example: with a minimum of 10 Hz, a requested 5 Hz becomes 10 Hz, while 0 is left
            // alone.
            if (_span.Value > 0.0 && _span.Value < _nonZeroSpanMin)
                _span.Value = _nonZeroSpanMin;

            // The previous span is saved for every non-zero span and for a move from non-zero to
            // zero. A zero-to-zero change skips this, so LastSpan keeps its value.
            if (_span.Value != 0.0 || (_span.PreviousValue != 0.0 && _span.Value == 0.0))
            {
                double oldSpan = _span.PreviousValue;
                _lastSpan.Value = oldSpan;
            }
            checkZeroSpanTransitions();

            if (_sigTrackState.Value) //source tracking is on
            {
                // Zero span and signal tracking cannot coexist here, so tracking is switched off
                // instead of zooming.
                if (_zeroSpan.Value)
                {
                    _sigTrackState.Value = false;
                }
                else
                {
                    IDoubleParameter spanZoomRatio = _data.SafeGet<IDoubleParameter>("SpanZoomRatio");

                    // The zoom check runs only when auto zoom is off, no zoom ratio is set yet and
                    // the span got smaller.
                    if (!_autoZoomState.Value && spanZoomRatio.Value == 0.0 && _span.Value < _span.PreviousValue) //Issue happens when auto zoom off (!auto) 
                    {
                        _spanReq.Value = (double)_span.Value;
                        spanZoomRatio.Value = GetRatio();
                        // Example: previous span 10 MHz and ratio 4 give a threshold of 2.5 MHz. A
                        // request of 1 MHz is below it, so auto zoom is turned on, span returns to
                        // 10 MHz and the method ends early.
                        if (_span.Value < (_span.PreviousValue / spanZoomRatio.Value))   //need to go back to previous span					
                        {
                            if (!_autoZoomState.Value)
                            {
                                _autoZoomState.Value = true;
                            }
                            _span.Value = _span.PreviousValue;
                            return;
                        }
                        else
                        {
                            // The narrowing was accepted, so the point count that GetRatio raised
                            // is restored from the saved value.
                            if (_sweepPts.Value != _savedPts.Value && _savedPts.Value > 0.0)
                            {
                                _sweepPts.Value = _savedPts.Value;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Adjust override

        /// <summary>
        /// There are two paths. With no instigator, the minimum span and the preset tracking span
        /// are set. Otherwise the span is narrowed symmetrically about a fixed center until start
        /// and stop fit their limits.
        /// </summary>
        public override void Adjust()
        {
            double newSpan = _span.Value;
            if (_dependencyResolver.Instigator == null)
            {
                // The span minimum comes from the injector on every full resolve, not just on
                // preset.
                _span.MinValue = _dataInjector.GetMinSpan(_data);
                IBooleanParameter isTrack = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
                // Only a preset with source tracking on replaces span with the range the tracked
                // source can cover.
                if (DependencyResolveType.Preset == _dependencyResolver.ResolveType && isTrack.Value){ 
                    _span.Value = GetSpanPresetValueForTrackingState();
                }
                _dataInjector.SpanDepInfo_AdjustHook(_data);

            }
            else
            {
                // Catches RBW mode swaps when span crossed zero through a node other than this
                // one.
                checkZeroSpanTransitions();

                //check start frequency

                double trialStart = _center.Value - (newSpan / 2.0);
                // Writing the trial start lets the start parameter apply its own limits; a higher
                // value read back means it was limited.
                _start.Value = trialStart;

                if (_start.Value > trialStart)
                {
                    // Example: center 1 GHz and span 3 GHz give a trial start of -500 MHz. If
                    // start is held at 0, the new span is 2 GHz and stop becomes 2 GHz.
                    newSpan = 2.0 * (_center.Value - _start.Value);

                    if (_span.Value != newSpan)
                    {
                        if ((_span.Value != 0.0) || ((_lastSpan.Value != 0.0) && _span.Value == 0.0))
                        {
                            _lastSpan.Value = _span.Value;
                        }

                        // Narrowing may not create an accidental tiny span; below the floor it is
                        // raised unless zero span is on.
                        if (_zeroSpan.Value == false && newSpan >= 0.0 && newSpan < _nonZeroSpanMin)
                        {
                            newSpan = _nonZeroSpanMin;
                        }
                        _span.Value = newSpan;
                    }           //range of _span.Value

                    _stop.Value = _start.Value + newSpan;
                }               //range of _start.value

                // The stop check uses newSpan, which the start check may already have reduced, so
                // both limits are applied in turn.
                double trialStop = _center.Value + (newSpan / 2.0);
                _stop.Value = trialStop;

                //now if stop value has been limited, adjust
                if (_stop.Value < trialStop)
                {
                    // Same symmetric narrowing as the start side, measured from center to the
                    // limited stop.
                    newSpan = 2.0 * (_stop.Value - _center.Value);

                    if (_span.Value != newSpan)
                    {
                        if ((_span.Value != 0.0) || ((_lastSpan.Value != 0.0) && _span.Value == 0.0))
                        {
                            _lastSpan.Value = _span.Value;
                        }

                        if (_zeroSpan.Value == false && newSpan >= 0.0 && newSpan < _nonZeroSpanMin)
                        {
                            newSpan = _nonZeroSpanMin;
                        }

                        _span.Value = newSpan;
                    }               //range of _span.Value

                    // Start is recomputed from the limited stop, so start + span = stop still
                    // holds.
                    _start.Value = _stop.Value - newSpan;
                }               //range of _stop.Value
                _dataInjector.SpanDepInfo_AdjustHook(_data);
            }
        }
        #endregion
        #region checkzero
        /// <summary>
        /// Acts only when span and the zero-span flag disagree and span crossed zero. In every
        /// other case nothing changes.
        /// </summary>
        public void checkZeroSpanTransitions()
        {
            IBooleanParameter zspanParam = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            double span = _span.Value;
            double PrevSpan = _span.PreviousValue;

            if (span == 0.0 && zspanParam.Value == true)
            {
                return;
            }
            else if (span != 0.0 && zspanParam.Value == false)
            {
                return;
            }
            else if (span == 0.0 && PrevSpan != 0.0)	// oldspan != newSpan  &&  0 Span
            {
                IBooleanParameter ResRbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
                IBooleanParameter ResRbwModeZSpan = _data.SafeGet<IBooleanParameter>("Rbw ZspanMode");
                bool rbwmode = ResRbwMode.Value;
                ResRbwModeZSpan.Value = rbwmode;
            }
            else if (span != 0.0 && PrevSpan == 0.0)	//NonZero Span and oldSpan != newSpan
            {
                IBooleanParameter ResRbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
                IBooleanParameter ResRbwModeNonZSpan = _data.SafeGet<IBooleanParameter>("Rbw ZspanMode");

                IEnumParameter emcStandardParam = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
                if ((EmcStandard)emcStandardParam.Value == EmcStandard.None)
                {
                    bool RbwModeNonZSpan = ResRbwModeNonZSpan.Value;
                    ResRbwMode.Value = RbwModeNonZSpan;
                }
                TriggerDelayDepInfo.CheckNegDelay(_data);
            }

        }
        #endregion
        #region // GetSpanPresetValueForTrackingState()
        /// <summary>
        /// Maps the source's frequency range back onto the analyzer axis with (f - offset) ×
        /// denominator / numerator. The offset counts only when its state is on.
        /// </summary>
        private double GetSpanPresetValueForTrackingState()
        {
            IFrequencyParameter SourceControlMaxFrequency = _data.SafeGet<IFrequencyParameter>("SourceControlMaxFrequency");
            IFrequencyParameter SourceControlMinFrequency = _data.SafeGet<IFrequencyParameter>("SourceControlMinFrequency");
            IIntParameter MultiDen = _data.SafeGet<IIntParameter>("SourceFreqMultiDenominator");
            IIntParameter MultiNum = _data.SafeGet<IIntParameter>("SourceFreqMultiNumerator");
            IFrequencyParameter Offset = _data.SafeGet<IFrequencyParameter>("SourceFreqOffset");
            IBooleanParameter OffsetState = _data.SafeGet<IBooleanParameter>("SourceFreqOffsetState");
            double offset = OffsetState.Value ? Offset.Value : 0;

            // Example: source 10 MHz to 6 GHz, no offset, numerator 2, denominator 1 give 5 MHz to
            // 3 GHz, a span of 2.995 GHz.
            double Start = ((double)SourceControlMinFrequency.Value - offset) * MultiDen.Value / MultiNum.Value;
            double Stop = ((double)SourceControlMaxFrequency.Value - offset) * MultiDen.Value / MultiNum.Value;

            // Start and stop are clamped to the analyzer's start minimum and stop maximum before
            // the span is taken.
            Start = System.Math.Max(Start, _start.MinValue);
            Stop = System.Math.Min(Stop, _stop.MaxValue);

            double retVal = Stop - Start;

            return retVal;
        }
        #endregion
        /// <summary>
        /// Superior list passed to the base constructor; one entry is given by name as a string
        /// instead of a type name.
        /// </summary>
        static string[] _superiors = new string[] { 
            typeof(CenterFreqDepInfo).Name, 
            typeof(ZeroSpanDepInfo).Name, 
            typeof(GateViewDepInfo).Name, 
            typeof(ZoneSpanDepInfo).Name, 
            typeof(TraceZoomViewDepInfo).Name,
            typeof(ZoneSpanViewDepInfo).Name, 
            typeof(ZoneSpanZoomWindowOnDepInfo).Name, 
            typeof(ViewTypeDepInfo).Name, 
            typeof(DigitalBusWidebandDepInfo).Name, 
            typeof(PowergramViewDepInfo).Name, 
            typeof(RtPowergramViewDepInfo).Name,
            "PvtResultState"
        };
    }
    #endregion

    // ZeroSpanDepInfo - Side affect: LastSpanDepInfo
    #region ZeroSpanDepInfo
    public class ZeroSpanDepInfo : DataObjDepInfo
    {
        IFrequencyParameter _span;
        IEnumParameter _viewType;
        IBooleanParameter _zoneSpanZoom;
        IBooleanParameter _zeroSpan;

        /// <summary>
        /// This base overload is not passed the dictionary, so _data is assigned explicitly before
        /// any lookup.
        /// </summary>
        public ZeroSpanDepInfo(IDataDictionary info)
            : base((IParameter)info["ZeroSpanBoolean"], s_superiors)
        {
            _data = info;
            _zeroSpan = (IBooleanParameter)_externalObj;
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _viewType = _data.SafeGet<IEnumParameter>("ViewType");
            _zoneSpanZoom = _data.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
        }

        #region Dependency Update functions

        /// <summary>
        /// Turning zero span on calls the span node's FirstChange directly after setting span to 0.
        /// That call syncs the flag and records LastSpan.
        /// </summary>
        public override void FirstChange()
        {
            bool newvalue = _zeroSpan.Value;

            if (newvalue)			//Change to zero span
            {
                _span.Value = 0.0;        //no hooked updates, so this is an ACTUAL first change/ second in whole chain
                SpanDepInfo spanDep = (SpanDepInfo)_dependencyResolver.GetDependencyInfo(typeof(SpanDepInfo).Name);
                spanDep.FirstChange();
            }
            else					//change to non zero span
            {
                // Turning zero span off restores the span from LastSpan under the zone-span rules
                // in DoLastSpan.
                LastSpanDepInfo.DoLastSpan(_data);
            }
        }

        public override void Adjust()
        {
            bool spanOfZero = _span.Value == 0.0;
            bool zState = _zeroSpan.Value;

            // The flag follows the actual span; it is enabled before writing so the write can take
            // effect.
            if (spanOfZero != zState)
            {
                _externalObj.Enabled = true;
                _externalObj.Value = spanOfZero;
            }

            bool enableZero = true;
            // In zone-span view, zero span is allowed only while the zoom window is on; every
            // other view allows it.
            GpsaViewType mode = (GpsaViewType)_viewType.Value;
            if (mode == GpsaViewType.ZoneSpan)
                enableZero = _zoneSpanZoom.Value;

            ParameterUtility.SetEnableIfNeeded(_externalObj, enableZero);

            // An auxiliary external mixer path forces zero span on, running FirstChange so span
            // follows.
            if (_zeroSpan.Enabled && ExtMixUtil.IsMixerPathAux(_data) && !_zeroSpan.Value)
            {
                _zeroSpan.Value = true;     //change span using parameter
                FirstChange();
            }
        }

        /// <summary>
        /// Sets the flag even when it is disabled by enabling it for the write and then restoring
        /// the previous enabled state.
        /// </summary>
        public static void InternalChange(IBooleanParameter zspanParm, bool newValue)
        {
            // Do nothing if the values are the same
            if (zspanParm.Value == newValue) return;
            bool enabled = zspanParm.Enabled;
            if (!enabled) zspanParm.Enabled = true;
            zspanParm.Value = newValue;
            ParameterUtility.SetEnableIfNeeded(zspanParm, enabled);
        }

        #endregion


        static string[] s_superiors = new string[] {
            typeof(SpanDepInfo).Name, 
            typeof(ViewTypeDepInfo).Name, 
            typeof(ZoneSpanZoomWindowOnDepInfo).Name, 
            "Input Port", 
            "ExternalMixerIFPath", 
            "External Mixer Ready",
            "ExtMixBand",
            "USB Ext Mix Model"
        };
    }
    #endregion

    #region FullSpanDepInfo

    /// <summary>
    /// Node with no overrides and no superiors; it only registers the FullSpan parameter with the
    /// resolver.
    /// </summary>
    public class FullSpanDepInfo : DataObjDepInfo
    {
        public FullSpanDepInfo(IDataDictionary info)
            : base(info["FullSpan"], info, _sups)
        { }

        static Type[] _sups = new Type[0];
    }
    #endregion

    #region LastSpanDepInfo

    public class LastSpanDepInfo : DataObjDepInfo
    {
        public LastSpanDepInfo(IDataDictionary info)
            : base(info["LastSpan"], info, _sups)
        { }

        /// <summary>
        /// Copies LastSpan into Span. In zone-span view outside the zoom window a stored zero is
        /// skipped, so span keeps its current value.
        /// </summary>
        public static void DoLastSpan(IDataDictionary state)
        {
            IBooleanParameter zoneSpanParameter = state.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            IBooleanParameter zoneSpanZoomParameter = state.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
            IFrequencyParameter lastSpan = state.SafeGet<IFrequencyParameter>("LastSpan");
            IFrequencyParameter span = state.SafeGet<IFrequencyParameter>("Span");
            double oldspan = lastSpan.Value;
            //when zone span view is on but we are not on zone span zoom view
            if (zoneSpanParameter.Value == true && zoneSpanZoomParameter.Value == false)
            {
                //if oldspan is zero (from auto coupling in WBR and used to be in zone span zoom view), do not update span
                //else we continue on
                if (oldspan != 0)
                {
                    span.Value = oldspan;
                }
            }
            else
                span.Value = oldspan;//else we continue on as normal
        }

        static Type[] _sups = new Type[0];
    }

    #endregion


    #region ForceTimeDomainDepInfo
    /// <summary>
    /// Forces time-domain mode exactly when the view is Spectrogram and mirrors that state into the
    /// last Trace Update entry.
    /// </summary>
    public class ForceTimeDomainDepInfo : DataObjDepInfo
    {
        IBooleanParameter _forceTimeDomain;
        IBooleanParameterArray _traceUpdate;
        IEnumParameter _viewType;
        public ForceTimeDomainDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("ForceTimeDomain"), data, _superiors, "ForceTimeDomainDepInfo")
        {
            _forceTimeDomain = _externalObj as IBooleanParameter;
            _traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");
            _viewType = data.SafeGet<IEnumParameter>("ViewType");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            if (_forceTimeDomain.Value)
            {
                // Only the last element of the Trace Update array is tied to this flag.
                _traceUpdate[_traceUpdate.Size - 1].Value = true;
            }
            else
            {
                _traceUpdate[_traceUpdate.Size - 1].Value = false;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            if ((GpsaViewType)(_viewType.Value) == GpsaViewType.Spectrogram)
            {
                // Adjust overrides any user value: Spectrogram forces true, every other view
                // forces false.
                _forceTimeDomain.Value = true;
            }
            else
            {
                _forceTimeDomain.Value = false;
            }
        }

        static string[] _superiors = new string[] { "ViewType" };
    }
    #endregion

    #region SpanRbwRatioDepInfo - InfoRbwSwpRatioDep
    /// <summary>
    /// Manages the span/RBW ratio: it swaps in per-bandwidth saved values, disables the ratio for
    /// video-type detectors and applies the auto value.
    /// </summary>
    public class SpanRbwRatioDepInfo : DataObjDepInfo
    {
        IBooleanParameter _spanRbwRatioMode;
        IDoubleParameter _spanRbwRatio;
        IBooleanParameterArray _traceUpdate;
        IEnumParameterArray _det;
        IDoubleParameter _spanRbwSaved;
        IBooleanParameter _spanRbwModeSaved;

        public SpanRbwRatioDepInfo(IDataDictionary info)
            : base(info["Span Rbw Ratio"], info, _sups)
        {
            ConnectDataTouchedEvent();
            _spanRbwRatio = (IDoubleParameter)_externalObj;
            _spanRbwRatioMode = _data.SafeGet<IBooleanParameter>("SpanRbwRatioMode");
            // These saved copies hold the ratio and mode for the other wide-bandwidth setting.
            _spanRbwSaved = _data.SafeGetIfExists<IDoubleParameter>("SpanRbwRatioSavedWbw");
            _spanRbwModeSaved = _data.SafeGetIfExists<IBooleanParameter>("SpanRbwRatioModeSavedWbw");

            _traceUpdate = (IBooleanParameterArray)info["Trace Update"];
            _det = (IEnumParameterArray)info["Detector"];
        }

        #region Dependency Update functions

        //Changes first Span/Res rbw ratio, and does Detector affect
        void SpanRbwDetectorDep()
        {
            // On a wide-bandwidth change, the current ratio and mode swap with the saved pair, so
            // each bandwidth setting keeps its own values.
            if (WideBandwidthDepInfo.HasWideBandwidthChanged(Instigator, _data))
            {
                double rbwVal = _spanRbwSaved.Value;
                bool ratioMode = _spanRbwModeSaved.Value;
                _spanRbwSaved.Value = _spanRbwRatio.Value;
                _spanRbwModeSaved.Value = _spanRbwRatioMode.Value;
                _spanRbwRatio.Value = rbwVal;
                _spanRbwRatioMode.Value = ratioMode;
            }

            bool RBWsweep = false;
            // Only traces that are updating count; one with an AvgVideo, RMSVideo or PeakVideo
            // detector is enough to disable the ratio.
            for (int i = 0; i < _traceUpdate.Size; i++)
            {
                if (_traceUpdate[i].Value == true)
                {
                    if ((Detector)_det[i].Value == Detector.AvgVideo || (Detector)_det[i].Value == Detector.RMSVideo || (Detector)_det[i].Value == Detector.PeakVideo)
                        RBWsweep = true;
                }
            }

            if (RBWsweep == true)
            {
                // The ratio is disabled but its value is left unchanged.
                _externalObj.Enabled = false;
            }
            else
            {
                _externalObj.Enabled = true;
                if (_spanRbwRatioMode.Value == true)
                {
                    // While enabled and in auto mode, the ratio is fixed at 106.
                    _spanRbwRatio.Value = 106;
                }
            }
        }

        public override void FirstChange()
        {
            // A direct change to the ratio switches its mode to manual first, so the auto value of
            // 106 does not overwrite the user's entry.
            _spanRbwRatioMode.Value = false;
            SpanRbwDetectorDep();
        }

        public override void Adjust()
        {
            SpanRbwDetectorDep();
        }
        #endregion

        /// <summary>
        /// Resolves after RBW, detector, trace update and ratio mode, since the detector scan and
        /// mode read depend on them.
        /// </summary>
        static Type[] _sups = new Type[]
		{
			typeof( RbwDepInfo ),
			typeof( DetectorDepInfo ),
			typeof( TraceUpdateDepInfo ),
			typeof( SpanRbwRatioModeDepInfo )
		};
    }
    #endregion

    #region SpanRbwRatioModeDepInfo
    /// <summary>
    /// Node with no overrides and no superiors that registers the ratio mode parameter.
    /// </summary>
    public class SpanRbwRatioModeDepInfo : DataObjDepInfo
    {
        public SpanRbwRatioModeDepInfo(IDataDictionary info)
            : base(info["SpanRbwRatioMode"], info, _sups)
        { }

        static Type[] _sups = new Type[0];
    }
    #endregion

}
