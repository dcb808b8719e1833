/*
 * Keeps the absolute X value of each of the twelve markers in step with the parameters around it:
 * a frequency for spectrum traces and a time for the other traces. The dependency resolver calls
 * Adjust after a superior changes. Adjust reads the name of the resolver's Instigator to find the
 * cause, then rebuilds the absolute value from one of these: the relative X value, the marker
 * position, a trace switch, the band function edges, or a default (center frequency or half the
 * capture time). It hands its work back to MarkerXValueDepInfo through that object's
 * NeedAllSyncWithXValAbs, RefMarkerActivated and IsActuallyNORM flags, which that class reads in
 * its own Adjust to write the relative X values. InitRelatedDepInfo must run before Adjust,
 * because Adjust uses the three dep infos it fetches.
 */
namespace BriroDor.Measurements.ComplexSpectrum
{
    using System;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class MarkerXValueAbsDepInfo : MarkerIndexBaseDepInfo
    {
        /// <summary>
        /// These types are handed to the base constructor as this dep info's superiors; Adjust then
        /// picks its branch by matching the Instigator's name against type names.
        /// </summary>
        private static Type[] _superiors = new Type[]
        {
            typeof(MarkerXValueDepInfo),
            typeof(MarkerXPositionAbsDepInfo),
            typeof(MarkerTraceDepInfo),
            typeof(MarkerModeDepInfo),
            typeof(MarkerRelativeToDepInfo),
            typeof(ResultsUpdatedDepInfo),
            typeof(MarkerSelectedDepInfo),
            typeof(MarkerCenterFreqDepInfo),
            typeof(MarkerFunctionSpanDepInfo)
        };

        /// <summary>
        /// These are set in InitRelatedDepInfo and stay null until then; Adjust reads their
        /// HasChanged and sets flags on _MarkerXValueDepInfo.
        /// </summary>
        private MarkerXValueDepInfo _MarkerXValueDepInfo;
        private MarkerStateDepInfo _StateDepInfo;
        private MarkerModeDepInfo _MarkerModeDepInfo;

        /// <summary>
        /// The absolute X value array owned by this dep info; the same parameter is passed to the
        /// base constructor.
        /// </summary>
        private ITimeFreqParameterArray _MarkerXValueAbs;
        private ITimeFreqParameterArray _MarkerXValue;

        private IDoubleParameterArray _MarkerXPositionAbs;
        private IEnumParameterArray _MarkerTrace;
        private IBooleanParameterArray _MarkerState;
        private IBooleanParameter _MarkerCoupleState;
        private IEnumParameterArray _MarkerMode;
        private IIntParameterArray _RelativeTo;
        private IBooleanParameterArray _Is_A_RelativeMarker;
        private ITimeFreqParameterArray _BandFunctionSpan;
        private ITimeFreqParameterArray _BandFunctionLeft;
        private ITimeFreqParameterArray _BandFunctionRight;

        /// <summary>
        /// Center frequency and half the capture time are the default positions; span and used
        /// capture time turn a trace point position into an X value.
        /// </summary>
        private InputFreqSetParameter _CenterFrequency;
        private IFrequencyParameter _Span;
        private ITimeParameter _CaptureTime;
        private ITimeParameter _UsedCaptureTime;

        /// <summary>
        /// Adjust uses only the lengths of _SpectrumTrace and _ITrace, to scale marker positions.
        /// </summary>
        private NativeSingleListParameter _SpectrumTrace;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;

        /// <summary>
        /// Raised by SetMarkerXValAfterXValChange when a delta marker's relative value moves
        /// because its reference marker moved.
        /// </summary>
        public event EventHandler MarkerXValueAbsChanged;

        /// <summary>
        /// Looks up every parameter by its key in the data dictionary; the base class receives
        /// SPEC_MarkerXValueAbs as the parameter it tracks.
        /// </summary>
        public MarkerXValueAbsDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs"),
                   data, _superiors, app, theDR)
        {
            _MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            _MarkerXValue = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValue");
            _MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            _MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            _MarkerCoupleState = data.SafeGet<IBooleanParameter>("SPEC_MarkerCoupleState");
            _MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            _RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            _Is_A_RelativeMarker = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");
            _BandFunctionSpan = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth");
            _BandFunctionLeft = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeft");
            _BandFunctionRight = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight");

            _CenterFrequency = data.SafeGet<InputFreqSetParameter>("Center Frequency");

            _CaptureTime = data.SafeGet<ITimeParameter>("SPEC_SweepTime");
            _UsedCaptureTime = data.SafeGet<ITimeParameter>("SPEC_Used_SweepTime");
            _Span = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");

            _SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            _AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
            _ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
            _QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
        }

        /// <summary>
        /// Fetches the related dep infos from the resolver; until this has run, Adjust would
        /// dereference null fields.
        /// </summary>
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();
            _MarkerXValueDepInfo = (MarkerXValueDepInfo) _dependencyResolver.GetDependencyInfo(typeof (MarkerXValueDepInfo));
            _StateDepInfo = (MarkerStateDepInfo) _dependencyResolver.GetDependencyInfo(typeof (MarkerStateDepInfo));
            _MarkerModeDepInfo = (MarkerModeDepInfo) _dependencyResolver.GetDependencyInfo(typeof (MarkerModeDepInfo));
        }

        /// <summary>
        /// After the base preset, sets the internal unit of all twelve absolute values to Hz.
        /// </summary>
        protected override void app_Presetted(object sender, EventArgs e)
        {
            base.app_Presetted(sender, e);
            // Initialized as HZ unit is better instead of overlapping with base class  
            for (int i = 0; i < 12; i++)
            {
                _MarkerXValueAbs[i].InternalUnit = TimeFrequencyUnit.HZ;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // A negative index means no single element changed, so every marker whose state is on
            // is resynced from its relative value.
            int index = _IndexInAdjust;

            if (index < 0)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (_MarkerState[i].Value)
                        SyncXValAndXAbsVal(i);
                }
                return;
            }

            // During preset the absolute value is cleared to NaN; unless the relative value has
            // already changed, MarkerXValueDepInfo is asked to copy every absolute value back into
            // the relative values on its next Adjust.
            if (_IsPresettingFlag)
            {
                // Consider the measurement replot which will cause X abs keep stable 
                _MarkerXValueAbs[_IndexInAdjust].Value = Double.NaN;
                if (!_MarkerXValueDepInfo.HasChanged)
                {
                    _MarkerXValueDepInfo.NeedAllSyncWithXValAbs = true;
                }
                return;
            }

            // With no instigator, the cause of the change is unknown, so nothing is recomputed.
            if (_dependencyResolver.Instigator == null)
                return;
            
            String dependencyStr = _dependencyResolver.Instigator.Name;

            // A new relative value produces the absolute value: the plain value, or the value plus
            // the reference's absolute value for a delta marker.
            if (dependencyStr == typeof(MarkerXValueDepInfo).Name)
            {
                // sync the new XVal abs with XVal
                SyncXValAndXAbsVal(index);
                return;
            }
            
            // A state toggle that comes from a mode or relative-to change is left to those
            // branches below; a direct toggle gives a default when the marker is on and NaN when
            // it is off.
            if (_StateDepInfo.HasChanged && 
                dependencyStr != typeof(MarkerModeDepInfo).Name &&
                dependencyStr != typeof(MarkerRelativeToDepInfo).Name)
            {
                if (_MarkerState[index].Value)
                    SetDefaultXValueAbs(index);
                else
                    _MarkerXValueAbs[index].Value = double.NaN;
                return;
            }

            // A trace change that comes with a mode change is handled first, so the unit and
            // position suit the new trace before the mode logic runs.
            if (_MarkerModeDepInfo.HasChanged)
            {
                if (dependencyStr == typeof(MarkerTraceDepInfo).Name)
                    ResetXonTraceChange(index);
                if ((eMarkerMode) _MarkerMode[index].PreviousValue == eMarkerMode.Off)
                {
                    // Off-->any other mode
                    // Set default value
                    SetDefaultXValueAbs(index);
                    if ((eMarkerMode) _MarkerMode[index].Value == eMarkerMode.Delta)
                    {
                        // We use the trace of the reference marker
                        int indexRef = _RelativeTo[index].Value - 1;
                        MarkerTraceType traceCurr = (MarkerTraceType) _MarkerTrace[index].Value;
                        MarkerTraceType traceRefer = (MarkerTraceType) _MarkerTrace[indexRef].Value;
                        // For refer marker, we use its own trace
                        if ((eMarkerMode)_MarkerMode[indexRef].Value == eMarkerMode.Off)
                        {
                            if (traceCurr != traceRefer)
                            {
                                SetDefaultXValueAbs(indexRef, traceCurr);
                            }
                            else
                            {
                                SetDefaultXValueAbs(indexRef);
                            }
                        }
                        else
                        {
                            // A reference that is already on keeps its position unless its trace
                            // kind differs or it has no position (NaN).
                            double xValRef = _MarkerXValueAbs[indexRef].Value;
                            if (traceCurr != traceRefer || Double.IsNaN(xValRef))
                            {
                                SetDefaultXValueAbs(indexRef, traceCurr);
                            }
                        }
                    
                        // Tells MarkerXValueDepInfo to write the reference marker's relative value
                        // as well as this marker's.
                        _MarkerXValueDepInfo.RefMarkerActivated = true;
                    }
                }
                else
                {
                    // Any other mode -->
                    if ((eMarkerMode) _MarkerMode[index].Value != eMarkerMode.Off)
                    {
                        // Any other mode --> other modes, do NORM
                        if ((eMarkerMode) _MarkerMode[index].Value == eMarkerMode.Delta)
                        {
                            int indexRef = _RelativeTo[index].Value - 1;

                            double xValRef = _MarkerXValueAbs[indexRef].Value;
                            // If the reference has no position yet, it is placed on this marker,
                            // which gives a delta of zero.
                            if (Double.IsNaN(xValRef))
                            {
                                _MarkerXValueAbs[indexRef].Value = _MarkerXValueAbs[index].Value;
                                _MarkerXValueDepInfo.RefMarkerActivated = true;
                            }
                        }
                        else
                        {
                            // Tells MarkerXValueDepInfo to copy the absolute value straight into
                            // the relative value instead of taking a difference.
                            _MarkerXValueDepInfo.IsActuallyNORM = true;
                        }
                        // Writing val + 1 and then val leaves the value unchanged but counts as a
                        // write, so dependents re-run even when the marker did not move.
                        double val = _MarkerXValueAbs[index].Value;
                        _MarkerXValueAbs[index].Value = val + 1;
                        _MarkerXValueAbs[index].Value = val;
                    }
                    else
                    {
                        // Switching the mode to Off clears the absolute value to NaN.
                        _MarkerXValueAbs[index].Value = Double.NaN;
                    }
                }
            }
            else if (dependencyStr == typeof(MarkerSelectedDepInfo).Name)
            {
                // Selecting a marker whose state is off gives it the default position.
                if (!_MarkerState[index].Value)
                {
                    SetDefaultXValueAbs(index);
                }
            }
            else if (dependencyStr == typeof(MarkerTraceDepInfo).Name)
            {
                ResetXonTraceChange(index);
            }
            else if (dependencyStr == typeof(MarkerRelativeToDepInfo).Name)
            {
                // The new reference is turned into a valid position if it is off, and
                // MarkerXValueDepInfo is asked to write its relative value.
                var refMarker = _RelativeTo[index].Value - 1;
                if (!_MarkerState[refMarker].Value) SetDefaultXValueAbs(refMarker);

                _MarkerXValueDepInfo.RefMarkerActivated = true;

                // Because && binds tighter than ||, the default is used when the state just
                // changed and the marker is on, or when the state did not change and the marker is
                // off.
                if (_StateDepInfo.HasChanged && _MarkerState[index].Value || 
                    !_StateDepInfo.HasChanged && !_MarkerState[index].Value)
                    SetDefaultXValueAbs(index);
            }
            else if (dependencyStr == typeof(MarkerXPositionAbsDepInfo).Name ||
                     dependencyStr == typeof(MarkerXPositionDepInfo).Name)
            {
                // Maps a spectrum point index to a frequency around the center. Example: 1001
                // points gives half 500 and divisor 1000; position 750 with center 1 GHz and span
                // 100 MHz gives 1 GHz + 250 × 100 MHz / 1000 = 1.025 GHz.
                if (MarkerCommon.IsTraceSpecOrSpecAvg(_data, index))
                {
                    int fullTraceLen = _SpectrumTrace.Value.Length;
                    int halfNumTrace = fullTraceLen / 2;
                    int numTrace = fullTraceLen - 1; 
                    // A NaN position or one at the limits of double cannot be converted to an int,
                    // so the absolute value becomes NaN.
                    if (double.IsNaN(_MarkerXPositionAbs[index].Value) || 
                        _MarkerXPositionAbs[index].Value >= double.MaxValue || 
                        _MarkerXPositionAbs[index].Value <= double.MinValue)
                    {
                        _MarkerXValueAbs[index].Value = double.NaN;
                        return;
                    }
                    var XPosVal = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);
                    _MarkerXValueAbs[index].Value = _CenterFrequency.Value + (XPosVal - halfNumTrace) * _Span.Value / numTrace;
                }
                else
                {
                    double xVal = 0;
                    if (_ITrace.Value != null && _ITrace.Value.Length > 1)
                    {
                        int i_q_len = _ITrace.Value.Length;
                        int valInt = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);
                        xVal = valInt * (_UsedCaptureTime.Value) / (i_q_len - 1);
                    }
                    _MarkerXValueAbs[index].Value = xVal;
                }
            }
            else if (dependencyStr == typeof(MarkerFunctionLeftDepInfo).Name)
            {
                // CAUTION - Be aware of the Band functions moved to different center or span between timming of changed XFunXXX and set U_MarkXFunc*.
                double XvalRelative = _MarkerXValue[index].Value;
                // Left edge plus half the band width is the band center. Example: left 990 MHz and
                // width 20 MHz give 1 GHz.
                double XvalLeftNew = _BandFunctionLeft[index].Value + _BandFunctionSpan[index].Value / 2;
                _MarkerXValueAbs[index].Value = XvalLeftNew;
            }
            else if (dependencyStr == typeof(MarkerFunctionRightDepInfo).Name)
            {
                // CAUTION - Be aware of the Band functions moved to different center or span between timming of changed XFunXXX and set U_MarkXFunc*.
                double XvalRelative = _MarkerXValue[index].Value;
                // Right edge minus half the band width is the band center. Example: right 1010 MHz
                // and width 20 MHz give 1 GHz.
                double XvalRightNew = _BandFunctionRight[index].Value - _BandFunctionSpan[index].Value / 2;
                _MarkerXValueAbs[index].Value= XvalRightNew;
            }
        }

        /// <summary>
        /// A relative value smaller in size than 1e-9 is snapped to exactly zero first. A delta
        /// marker's absolute value is its relative value plus the reference's absolute value; for
        /// example 5 MHz + 1 GHz = 1.005 GHz. Delta markers that use this marker as their reference
        /// are then updated.
        /// </summary>
        private void SyncXValAndXAbsVal(int index)
        {
            // check -1E-09
            if (Math.Abs(_MarkerXValue[index].Value) < 1.0e-9 && _MarkerXValue[index].Value != 0)
                _MarkerXValue[index].Value = 0.0;
            if ((eMarkerMode) _MarkerMode[index].Value == eMarkerMode.Delta) 
            {
                int indexRef = _RelativeTo[index].Value - 1;
                _MarkerXValueAbs[index].Value = _MarkerXValue[index].Value + _MarkerXValueAbs[indexRef].Value;
            }
            else
            {
                // if NORM or Off mode, simply set the XVal
                _MarkerXValueAbs[index].Value = _MarkerXValue[index].Value;
            }
            
            // Check if we need to update other delta markers
            CheckRelativeMarkerUpdate(index);
        }

        /// <summary>
        /// Uses the marker's own trace to choose the default.
        /// </summary>
        private void SetDefaultXValueAbs(int index)
        {
            var traceCurr = (MarkerTraceType) _MarkerTrace[index].Value;
            SetDefaultXValueAbs(index, traceCurr);
        }

        /// <summary>
        /// A non-spectrum trace defaults to the middle of the capture time, and a spectrum or
        /// average spectrum trace defaults to the center frequency.
        /// </summary>
        private void SetDefaultXValueAbs(int index, MarkerTraceType traceCurr)
        {
            if (!MarkerCommon.IsTraceSpecOrSpecAvg(traceCurr))
                _MarkerXValueAbs[index].Value = _CaptureTime.Value / 2.0;
            else
                _MarkerXValueAbs[index].Value = _CenterFrequency.Value;
        }

        private void DoMarkerCoupling()
        {
            double delta = _MarkerXValueAbs[_IndexInAdjust].Value - _MarkerXValueAbs[_IndexInAdjust].PreviousValue;
            if (delta == 0) return;

            if (MarkerCommon.IsTraceSpecOrSpecAvg(_data, _IndexInAdjust))
            {
                for (int i = 0; i < 12; i++)
                {
                    if (_MarkerState[_IndexInAdjust].Value &&
                        _IndexInAdjust != i)
                        _MarkerXValueAbs[i].Value = _MarkerXValueAbs[i].Value + delta;
                }
            }
            else
            {
                for (int i = 0; i < 12; i++)
                {
                    if (_MarkerState[_IndexInAdjust].Value &&
                        _IndexInAdjust != i)
                        _MarkerXValueAbs[i].Value = _MarkerXValueAbs[i].Value + delta;
                }
            }
        }

        /// <summary>
        /// Only matters when this marker is the reference of others. Each delta marker whose
        /// one-based RelativeTo equals index + 1 gets a relative value equal to its absolute value
        /// minus this marker's absolute value.
        /// </summary>
        private void CheckRelativeMarkerUpdate(int index)
        {
            if (_Is_A_RelativeMarker[index].Value) // If the marker is a reference marker for other marker
            {
                for (int i = 0; i < 12; i++)
                {
                    if (i != index && 
                        (eMarkerMode) _MarkerMode[i].Value == eMarkerMode.Delta &&
                        _RelativeTo[i].Value == index + 1)
                    {
                        double newValueAbs = _MarkerXValueAbs[i].Value - _MarkerXValueAbs[index].Value;
                        _MarkerXValue[i].Value = newValueAbs;
                        SetMarkerXValAfterXValChange(i, newValueAbs);
                    }
                }
            }
        }

        /// <summary>
        /// Raises MarkerXValueAbsChanged only if the relative value differs from its previous value
        /// and a handler is attached; the final argument is false.
        /// </summary>
        private void SetMarkerXValAfterXValChange(int index, double xVal)
        {
            var traceCurr = (MarkerTraceType) _MarkerTrace[index].Value;
            var markerMode = (eMarkerMode) _MarkerMode[index].Value;
            double xValAbsOld = _MarkerXValueAbs[index].Value;

            if ((_MarkerXValue[index].Value != _MarkerXValue[index].PreviousValue) &&
                MarkerXValueAbsChanged != null)
                MarkerXValueAbsChanged(this, new MarkerXValueEventArgs(index, xVal, xValAbsOld, 
                                        markerMode, traceCurr, false));
        }

        // If the trace is switched from non-spec to Spec, reset to center freq
        // From Spec to non-spec, reset to center time
        // Otherwise we keep previous value
        private void ResetXonTraceChange(int index)
        {
            // Besides the reset described above, the internal unit of the absolute value follows
            // the new trace kind: Hz for spectrum traces and seconds for the others.
            var tracePrev = (MarkerTraceType)_MarkerTrace[index].PreviousValue;
            var traceCurr = (MarkerTraceType)_MarkerTrace[index].Value;
            if (!MarkerCommon.IsTraceSpecOrSpecAvg(tracePrev) && MarkerCommon.IsTraceSpecOrSpecAvg(traceCurr))
            {
                _MarkerXValueAbs[index].InternalUnit = TimeFrequencyUnit.HZ;
                _MarkerXValueAbs[index].Value = _CenterFrequency.Value;
            }
            else if (MarkerCommon.IsTraceSpecOrSpecAvg(tracePrev) && !MarkerCommon.IsTraceSpecOrSpecAvg(traceCurr))
            {
                _MarkerXValueAbs[index].InternalUnit = TimeFrequencyUnit.SEC;
                _MarkerXValueAbs[index].Value = _CaptureTime.Value / 2.0;
            }

            // Makes the next Adjust of MarkerXValueDepInfo copy the absolute value straight into
            // the relative value, whatever the marker's mode.
            _MarkerXValueDepInfo.IsActuallyNORM = true;
            // For precise value, we want to display at 9.9e6 rather than 9999999.995 even if XAxbs is 10e6
            double val = _MarkerXValueAbs[index].Value;
            _MarkerXValueAbs[index].Value = val + 1;
            _MarkerXValueAbs[index].Value = val;
        }
    }
}
