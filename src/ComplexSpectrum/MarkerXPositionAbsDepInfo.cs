/*
 * Converts each marker's X value (a frequency on spectrum traces, a time on I/Q traces) into an
 * absolute trace-point index in the absolute-position array. It keeps that index in step when
 * marker mode, state, trace, reference marker or trace lengths change. The dependency resolver
 * calls Adjust, which picks a branch from the instigating dependency's name and from the
 * HasChanged flags of the sibling infos fetched in InitRelatedDepInfo. Each conversion also writes
 * the fractional remainder of the exact point index into the position-difference array.
 * MarkerXPositionDepInfo and this class list each other as superiors and pass work through the
 * NeedAllSyncWithXPosAbs, RefMarkerActivated and IsActuallyNORM flags, which
 * MarkerXPositionDepInfo reads and clears in its own Adjust to derive the displayed, possibly
 * delta-relative, position.
 */
using System;
using System.Linq;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Display;


namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Marker indices run from 0 to 11, while RelativeTo holds 1-based marker numbers, so every
    /// reference index below is that value minus one.
    /// </summary>
    public class MarkerXPositionAbsDepInfo : MarkerIndexBaseDepInfo
    {
        /// <summary>
        /// Resolved in InitRelatedDepInfo; Adjust reads their HasChanged flags and sets flags on
        /// the X position info without null checks, so InitRelatedDepInfo must run before any
        /// Adjust.
        /// </summary>
        private MarkerXPositionDepInfo _MarkerXPositionDepInfo;
        private MarkerTraceDepInfo _TraceDepInfo;
        private MarkerStateDepInfo _StateDepInfo;
        private MarkerModeDepInfo _MarkerModeDepInfo;

        /// <summary>
        /// Absolute index into the marker's trace; for a delta marker it equals the displayed
        /// relative position plus the reference marker's absolute index.
        /// </summary>
        private IDoubleParameterArray _MarkerXPositionAbs;
        private IDoubleParameterArray _MarkerXPosition;
        /// <summary>
        /// Fractional part dropped by rounding: an exact index of 500.3 stored as 500 leaves 0.3
        /// here. It is zeroed whenever the position is set directly rather than derived from an X
        /// value.
        /// </summary>
        private IDoubleParameterArray _MarkerXPosDiff;
        private ITimeFreqParameterArray _MarkerXValue;
        /// <summary>
        /// Input to every conversion; NaN means the marker has no known X value, which sends
        /// SetDefaultXPosAbs to the trace center.
        /// </summary>
        private ITimeFreqParameterArray _MarkerXValueAbs;
        private IDoubleParameterArray _MarkerYValue;
        private IEnumParameterArray _MarkerTrace;
        private IBooleanParameterArray _MarkerState;
        private IEnumParameterArray _MarkerMode;
        private IIntParameterArray _RelativeTo;
        private IBooleanParameterArray _IsRelativeTo;
        private InputFreqSetParameter _CenterFrequency;
        private IFrequencyParameter _Span;
        private ITimeParameter _UsedCaptureTime;
        private IDoubleParameter _DeltaTime;
        private NativeSingleListParameter _SpectrumTrace;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;

        private string _SpectrumTraceDepName;
        private string _AvgSpectrumTraceDepName;
        private string _ITraceDepName;
        private string _QTraceDepName;

        /// <summary>
        /// Set during preset and consumed by the next marker-instigated Adjust that has a marker
        /// index, which then re-derives that marker's index from its X value.
        /// </summary>
        private bool _NeedUpdateFromXValue = false;


        /// <summary>
        /// The static _superiors array handed to the base is already initialized when this
        /// constructor runs, because static initializers complete before any instance is built.
        /// </summary>
        public MarkerXPositionAbsDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs"), data, _superiors, app, theDR)
        {
            _MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            _MarkerXPosition = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPosition");
            _MarkerXPosDiff = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionDiff");
            _MarkerXValue = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValue");
            _MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            _MarkerYValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
            _MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            _MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            _RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            _IsRelativeTo = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");

            _CenterFrequency = data.SafeGet<InputFreqSetParameter>("Center Frequency");
                
            _UsedCaptureTime = data.SafeGet<ITimeParameter>("SPEC_Used_SweepTime");
            _Span = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
            _SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            _AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
            _ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
            _QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
            _DeltaTime = (IDoubleParameter)_data["SPEC_Used_DeltaTime"];

            _SpectrumTraceDepName = typeof(SpectrumTraceDepInfo).Name;
            _AvgSpectrumTraceDepName = typeof(AvgSpectrumTraceDepInfo).Name;
            _ITraceDepName = typeof(ITraceDepInfo).Name;
            _QTraceDepName = typeof(QTraceDepInfo).Name;

        }
        
        public override void InitRelatedDepInfo()
        {
            base.InitRelatedDepInfo();

            // The casts assume the resolver returns the exact registered type for each key.
            _MarkerXPositionDepInfo = (MarkerXPositionDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerXPositionDepInfo));
            _TraceDepInfo = (MarkerTraceDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerTraceDepInfo));
            _StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
            _MarkerModeDepInfo = (MarkerModeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerModeDepInfo));
        }

        /// <summary>
        /// A directly written position no longer comes from an X value, so its remainder is cleared
        /// before the range check runs.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            _MarkerXPosDiff[indexThatChanged].Value = 0.0;
            // An index below zero or above the current trace length is rolled back to the previous
            // value.
            ClipXPosition(indexThatChanged);
        }

        public override void Adjust()
        {
            base.Adjust();

            // A negative index means the change is not tied to a single marker.
            int index = _IndexInAdjust;

            // No single marker index: update every active marker.
            if (index < 0 && _ScalarAllowed && !_IsPresettingFlag)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (_MarkerState[i].Value == true)
                    {
                        // Only active markers are converted here, so off markers keep whatever
                        // index they already had.
                        SyncXPosFromXVal(i);
                    }
                }
                return;
            }

            //handle dependency
            if (index < 0 && _ScalarAllowed == false)
            {
                // With no marker index and the all-markers path disabled, there is nothing to
                // update.
                return;
            }
            if (_IsPresettingFlag)
            {
                // Marks that the next marker-driven Adjust must re-derive its marker's index from
                // the X value.
                _NeedUpdateFromXValue = true;

                //Perform the special behavior for preset
                if (_MarkerXPositionDepInfo.HasChanged)
                {
                    // Marker 0's index is written one lower and then back to the same rounded
                    // value, and the X position info is asked to copy all twelve absolute indices
                    // into displayed positions in its next Adjust, which it does only while
                    // presetting.
                    int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[0].Value);
                    _MarkerXPositionAbs[0].Value = xPos - 1;
                    _MarkerXPositionAbs[0].Value = xPos;
                    _MarkerXPositionDepInfo.NeedAllSyncWithXPosAbs = true;
                }
            }
            else
            {
                // Without an instigator no branch can be chosen, so positions are left unchanged.
                if (_dependencyResolver.Instigator == null) return;

                string instigatorName = _dependencyResolver.Instigator.Name;
                // After a spectrum or Q trace length change, each active marker is moved to the
                // point that matches its unchanged X value on the resized trace, and the
                // all-markers scalar path is then disabled.
                if (instigatorName == typeof(MarkerSpectrumTraceLengthDepInfo).Name || instigatorName == typeof(MarkerQTraceLengthDepInfo).Name)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        if (_MarkerState[i].Value == true)
                        {
                            if (MarkerCommon.IsTraceSpecOrSpecAvg(_data, i))
                            {
                                _MarkerXPositionAbs[i].Value = (double)GetSpectrumXPosFromXVal(i);
                            }
                            else
                            {
                                _MarkerXPositionAbs[i].Value = GetIQXPosFromXVal(i);
                            }
                        }
                    }
                    _ScalarAllowed = false;
                }

                else if (instigatorName == typeof(MarkerCenterFreqDepInfo).Name || !instigatorName.Contains("Marker"))
                {
                    // Center-frequency changes, and instigators whose type name lacks "Marker",
                    // leave positions alone.
                    return;
                }
                else
                {
                    _ScalarAllowed = false;
                    if (index < 0)
                    {
                        return;
                    }
                    // The pending preset resync runs for this marker before the
                    // instigator-specific handling below can overwrite its index.
                    if (_NeedUpdateFromXValue)
                    {
                        _NeedUpdateFromXValue = false;
                        SyncXPosFromXVal(index);
                        _MarkerXPositionDepInfo.NeedAllSyncWithXPosAbs = true;
                    }
                    if (instigatorName == typeof(MarkerXPositionDepInfo).Name)
                    {
                        // The displayed position was set directly, so there is no rounding
                        // remainder left to keep.
                        _MarkerXPosDiff[index].Value = 0.0;
                        if ((eMarkerMode)_MarkerMode[index].Value == eMarkerMode.Delta)
                        {

                            //Absolute position is just the sum of marker position in delata mode and reference position.

                            int reftomkr = _RelativeTo[index].Value - 1;

                            // Example: reference absolute index 300 and displayed delta 50 give
                            // 350; MarkerXPositionDepInfo later recovers the delta as 350 minus
                            // 300.
                            _MarkerXPositionAbs[index].Value = (_MarkerXPosition[index].Value + _MarkerXPositionAbs[reftomkr].Value);
                        }
                        else
                        {
                            _MarkerXPositionAbs[index].Value = _MarkerXPosition[index].Value;
                        }
                    }
                    else if (_MarkerModeDepInfo.HasChanged)
                    {
                        // When the mode change came through a trace change, the domain reset runs
                        // first so that the code below starts from the reset index.
                        if (instigatorName == typeof(MarkerTraceDepInfo).Name)
                        {
                            ResetXonTraceChange(index);
                        }

                        if ((eMarkerMode)_MarkerMode[index].PreviousValue == eMarkerMode.Off) //delta from off
                        {
                            // A marker leaving Off starts at its converted X value, or at the
                            // trace center when that value is NaN.
                            SetDefaultXPosAbs(index);

                            if ((eMarkerMode)_MarkerMode[index].Value == eMarkerMode.Delta) //off to delta !
                            {
                                int reftomkr = _RelativeTo[index].Value - 1;

                                //initialize reference marker to the right place
                                if (!_MarkerState[reftomkr].Value) //reference marker is off
                                {

                                    // An inactive reference first takes this marker's index; the
                                    // conversion below then overwrites it from the reference's own
                                    // X value, falling back to this marker's X value when the
                                    // reference's is NaN.
                                    _MarkerXPositionAbs[reftomkr].Value = _MarkerXPositionAbs[index].Value;
                                }

                                if (MarkerCommon.IsTraceSpecOrSpecAvg(_data, reftomkr))
                                {
                                    _MarkerXPositionAbs[reftomkr].Value = GetSpectrumXPosFromXVal(reftomkr, index);
                                }
                                else
                                {
                                    _MarkerXPositionAbs[reftomkr].Value = GetIQXPosFromXVal(reftomkr, index);
                                }
                                // Tells MarkerXPositionDepInfo to copy the reference's absolute
                                // index into its displayed position in its next Adjust, after
                                // which it clears the flag.
                                _MarkerXPositionDepInfo.RefMarkerActivated = true;


                            }
                        }
                        else if ((eMarkerMode)_MarkerMode[index].Value != eMarkerMode.Off) //from normal or delta to delta or normal
                        {
                            // Switching between Normal and Delta keeps this marker's index; the
                            // reference is repositioned only when its Y value is NaN.
                            int reftomkr = _RelativeTo[index].Value - 1;

                            //initialize reference marker to the right place
                            double refTomkrY = _MarkerYValue[reftomkr].Value;
                            if (double.IsNaN(refTomkrY))
                            {

                                // The reference takes both the index and the remainder, so the two
                                // markers begin at exactly the same point.
                                _MarkerXPositionAbs[reftomkr].Value = _MarkerXPositionAbs[index].Value;
                                _MarkerXPosDiff[reftomkr].Value = _MarkerXPosDiff[index].Value;
                                _MarkerXPositionDepInfo.RefMarkerActivated = true;
                            }

                            //nudge the position so that the change propagates
                            int xPos = ConvertUtil.SafeConvertToInt32(_MarkerXPositionAbs[index].Value);
                            _MarkerXPositionAbs[index].Value = xPos + 1;
                            _MarkerXPositionAbs[index].Value = xPos;
                        }
                        else // change to off
                        {
                            // A marker turned Off is parked at its default index.
                            SetDefaultXPosAbs(index);
                        }

                    }
                    else if (_StateDepInfo.HasChanged)
                    {
                        if (_MarkerState[index].Value)
                        {
                            // Both turning on and turning off re-derive the default index, from
                            // the X value when it is known and from the trace center when it is
                            // not.
                            SetDefaultXPosAbs(index);

                            //Nothing to do for Relative to marker position.
                        }
                        else
                        {
                            SetDefaultXPosAbs(index);
                        }
                    }

                    else if (instigatorName == typeof(MarkerSelectedDepInfo).Name)
                    {
                        if (!_MarkerState[index].Value) //off
                        {
                            // Selecting a marker that is still off parks it at its default index;
                            // an active marker keeps its position.
                            SetDefaultXPosAbs(index);
                        }
                    }

                    else if (_TraceDepInfo.HasChanged)
                    {
                        // A trace change without a mode change only resets the index when it
                        // crosses between spectrum and I/Q traces.
                        ResetXonTraceChange(index);
                    }

                    else if (instigatorName == typeof(MarkerRelativeToDepInfo).Name)
                    {
                        int reftomkr = _RelativeTo[index].Value - 1;
                        if (!_MarkerState[reftomkr].Value)						// this shouldn't happen because Relative to can only point to a active marker
                        {
                            // Gives an inactive reference a defined index before it is used as the
                            // delta base.
                            SetDefaultXPosAbs(reftomkr);
                        }

                        _MarkerXPositionDepInfo.RefMarkerActivated = true;

                        // True when the state has just turned on, or when the state did not change
                        // and the marker is off.
                        if ((_StateDepInfo.HasChanged && _MarkerState[index].Value)
                           || (!_StateDepInfo.HasChanged && !_MarkerState[index].Value))	// state change, update position
                        {
                            SetDefaultXPosAbs(index);
                        }
                    }

                    else if (instigatorName == typeof(MarkerXValueAbsDepInfo).Name || instigatorName == typeof(MarkerXValueDepInfo).Name)
                    {
                        if (MarkerCommon.IsTraceSpecOrSpecAvg(_data, index))
                        {
                            // A new X value is mapped to the nearest point on the marker's current
                            // trace type.
                            _MarkerXPositionAbs[index].Value = GetSpectrumXPosFromXVal(index);
                        }
                        else
                        {
                            _MarkerXPositionAbs[index].Value = GetIQXPosFromXVal(index);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Uses the frequency mapping for Spectrum or SpectrumAvg traces and the capture-time
        /// mapping otherwise; an off marker gets the default index instead of a converted one.
        /// </summary>
        private void SyncXPosFromXVal(int index)
        {
            if (MarkerCommon.IsTraceSpecOrSpecAvg(_data, index))
            {
                if (_MarkerState[index].Value == true)
                {
                    _MarkerXPositionAbs[index].Value = (double)GetSpectrumXPosFromXVal(index);
                }
                else
                {
                    //Sync the x-position to center if it's off
                    SetDefaultXPosAbs(index);
                }
            }
            else
            {
                if (_MarkerState[index].Value == true)
                {
                    _MarkerXPositionAbs[index].Value = GetIQXPosFromXVal(index);
                }
                else
                {
                    //Sync the x-position to center if it's off
                    SetDefaultXPosAbs(index);
                }

            }
        }

        private void SetDefaultXPosAbs(int index) 
        {
            SetDefaultXPosAbs(index, false);
        }

        private void SetDefaultXPosAbs(int index, bool changedFreqTimeDomain)
        {
            MarkerTraceType trace = (MarkerTraceType) _MarkerTrace[index].Value;
            double xAbs = _MarkerXValueAbs[index].Value;

            // if changing between time-freq domains, default to center; otherwise, something changed or off->on, based off the marker's last known x-value
            if (changedFreqTimeDomain || double.IsNaN(xAbs))
            {
                if ((MarkerCommon.IsTraceSpecOrSpecAvg(trace)))
                {
                    _MarkerXPositionAbs[index].Value = Math.Round(_SpectrumTrace.Value.Length / 2.0);
                }
                else
                {
                    _MarkerXPositionAbs[index].Value = Math.Round(_ITrace.Value.Length / 2.0);
                }
                _MarkerXPosDiff[index].Value = 0;
            }
            else
            {
                if ((MarkerCommon.IsTraceSpecOrSpecAvg(trace)))
                {
                    _MarkerXPositionAbs[index].Value = GetSpectrumXPosFromXVal(index);
                }
                else
                {
                    _MarkerXPositionAbs[index].Value = (double) GetIQXPosFromXVal(index);
                }
            }
        }

        /// <summary>
        /// Even though the x-value is stored as a double, the SA tries to update the markers to match one of the trace points
        /// </summary>
        private double GetSpectrumXPosFromXVal(int index)
        {
            // -1 means there is no other marker whose X value could stand in for a NaN one.
            return GetSpectrumXPosFromXVal(index, -1);
        }

        /// <summary>
        /// Maps a frequency onto the spectrum trace, where point 0 sits at center minus half span
        /// and the last point at center plus half span; isRelToIndex names a marker whose X value
        /// replaces a NaN one.
        /// </summary>
        private double GetSpectrumXPosFromXVal(int index, int isRelToIndex)
        {
            double centerFreq =_CenterFrequency.Value;
            double sweepSpan=   _Span.Value;
            int numPoints = (_SpectrumTrace.Value == null ? 0 : _SpectrumTrace.Value.Length);
            

            // A zero span or fewer than two points would divide by zero below, so index 0 is
            // returned instead.
            if (sweepSpan == 0 || numPoints < 2) // at least have two points so every calculation afterwards shouldn't have divide by zero issue
            {
                return 0;
            }

            double spacing = sweepSpan / (numPoints - 1);
            int numPointsMinusOne = numPoints - 1;

            // With no usable X value and no fallback marker, the result is NaN rather than an
            // index.
            double xAbs = _MarkerXValueAbs[index].Value;
            if (double.IsNaN(xAbs))
            {
                if (isRelToIndex != -1)
                {
                    xAbs = _MarkerXValueAbs[isRelToIndex].Value;
                }
                else
                {
                    //Since marker is off (it's ref to another active marker (isRelToIndex != -1), we can just set the 
                    //x Abs position to any place because its position is not intend to use in calculation
                    return double.NaN;
                }
            }

            // The span is split into three bands at the quarter points. Each band measures its
            // offset from its own anchor (index 0 at start, (n-1)/2 at center, n-1 at stop) using
            // the same points-per-hertz ratio.
            double startFreq = centerFreq - sweepSpan / 2.0;
            double stopFreq = centerFreq + sweepSpan / 2.0;
            double subStartFreq = (startFreq + centerFreq) / 2.0;
            double substopFreq = (centerFreq + stopFreq) / 2.0;


            int xPos = 0;
            double xPosDouble = 0;
            // Example: center 1 GHz, span 100 MHz and 1001 points give a start of 950 MHz and band
            // limits of 975 and 1025 MHz; 960 MHz lands here as 0 + 10 MHz × 1000 / 100 MHz = 100.
            if (xAbs < subStartFreq)
            {
                int xBase = 0;
                xPosDouble = xBase + (xAbs - startFreq) * numPointsMinusOne / sweepSpan;
                xPos = (int)Math.Round(xPosDouble);
            }
            else if (xAbs > substopFreq)
            {
                int xBase = numPoints - 1;
                xPosDouble = xBase + (xAbs - stopFreq) * numPointsMinusOne / sweepSpan;
                xPos = (int)Math.Round(xPosDouble);
            }
            else
            {
                double xBase = (numPoints - 1) / 2.0; ;
                // Example: 1000.03 MHz gives 500 + 0.03 MHz × 1000 / 100 MHz = 500.3, which rounds
                // to 500.
                xPosDouble = xBase + (xAbs - centerFreq) * numPointsMinusOne / sweepSpan;
                xPos = (int)Math.Round(xPosDouble);
            }

            if (double.IsNaN((double)xPos) || double.IsNaN(xPosDouble))
            {
                return 0.0;
            }

            //xPos should be between int.MinVal & int.MaxVal
            if (xPos >= int.MaxValue || xPos <= int.MinValue || double.IsNaN((double)xPos))
            {
                return 0.0;
            }

            if (xPosDouble >= int.MaxValue || xPosDouble <= int.MinValue || double.IsNaN(xPosDouble))
            {
                return 0.0;
            }

            // The remainder, 0.3 in that example, is kept so that the exact point can be recovered
            // later; frequencies outside the span give indices below 0 or above n-1.
            _MarkerXPosDiff[index].Value = xPosDouble - xPos;
            AssertUtil.DebugAssert("(xPosDouble - xPos) should be less than 1", Math.Abs(xPosDouble - xPos) < 1);
            return (double)xPos;
        }

        /// <summary>
        /// Even though the x-value is stored as a double, the SA tries to update the markers to match one of the trace points
        /// </summary>
        private double GetIQXPosFromXVal(int index)
        {
            return GetIQXPosFromXVal(index, -1);

        }

        private double GetIQXPosFromXVal(int index, int isRelToIndex)
        {
            if ((_ITrace.Value == null) || (_ITrace.Value.Length < 2))
            {
                return 0.0;
            }

            double xAbs = _MarkerXValueAbs[index].Value;
            if (double.IsNaN(xAbs) && isRelToIndex != -1)
            {
                xAbs = _MarkerXValueAbs[isRelToIndex].Value;
            }
            double sweepInverseTime = 0;
            if (_UsedCaptureTime.Value != 0)
            {
                sweepInverseTime = ((_ITrace.Value.Length - 1) * xAbs) / _UsedCaptureTime.Value;
            }

            int xPos = 0;
            // An infinite quotient leaves the index at 0 instead of casting infinity to int.
            if (!double.IsInfinity(sweepInverseTime))
            {
                xPos = (int)Math.Round(sweepInverseTime);
            }
            // Stores the fractional part of the exact index, as the spectrum mapping does.
            _MarkerXPosDiff[index].Value = sweepInverseTime - xPos;
            AssertUtil.DebugAssert("(xPosDouble,xPos) = (" + sweepInverseTime.ToString() + "," + xPos.ToString() + ")", Math.Abs(sweepInverseTime - xPos) < 1);
            return xPos;
        }

        /// <summary>
        /// this to ensure that data are always refreshed
        /// get it forcefully from the measurement if it is out of ranged.
        /// </summary>
        /// <param name="indexThatChanged"></param>
        private void ClipXPosition(int indexThatChanged)
        {
            MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[indexThatChanged].Value;
            if (trace == MarkerTraceType.Spectrum)
            {
                int spectrumLength = _SpectrumTrace.Value.Length;
                if (_MarkerXPositionAbs[indexThatChanged].Value > spectrumLength || _MarkerXPositionAbs[indexThatChanged].Value < 0)
                {
                    _MarkerXPositionAbs[indexThatChanged].Value = _MarkerXPositionAbs[indexThatChanged].PreviousValue;
                }
            }
            else if (trace == MarkerTraceType.SpectrumAvg)
            {
                int spectrumAvgLength = _AvgSpectrumTrace.Value.Length;
                if (_MarkerXPositionAbs[indexThatChanged].Value > spectrumAvgLength || _MarkerXPositionAbs[indexThatChanged].Value < 0)
                {
                    _MarkerXPositionAbs[indexThatChanged].Value = _MarkerXPositionAbs[indexThatChanged].PreviousValue;
                }
            }
            else
            {
                int iTraceLength = _ITrace.Value.Length;
                if (_MarkerXPositionAbs[indexThatChanged].Value > iTraceLength || _MarkerXPositionAbs[indexThatChanged].Value < 0)
                {
                    _MarkerXPositionAbs[indexThatChanged].Value = _MarkerXPositionAbs[indexThatChanged].PreviousValue;
                }
            }
        }

        /// <summary>
        /// Crossing between the frequency and time domains discards the old index and centers the
        /// marker; staying within a domain keeps it.
        /// </summary>
        private void ResetXonTraceChange(int index)
        {
            //reset the position only if transitioning across spectrum and IQ trace types
            //do NOT reset position if moving between measurements that have time as the x-axis

            MarkerTraceType prevTrace = (MarkerTraceType)_MarkerTrace[index].PreviousValue;
            MarkerTraceType thisTrace = (MarkerTraceType)_MarkerTrace[index].Value;

            if (MarkerCommon.IsTraceSpecOrSpecAvg(prevTrace) && !MarkerCommon.IsTraceSpecOrSpecAvg(thisTrace))
            {
                SetDefaultXPosAbs(index, true);
            }
            else if (!MarkerCommon.IsTraceSpecOrSpecAvg(prevTrace) && MarkerCommon.IsTraceSpecOrSpecAvg(thisTrace))
            {
                SetDefaultXPosAbs(index, true);
            }

            // Set on every trace change so that MarkerXPositionDepInfo's next Adjust copies the
            // absolute index straight into the displayed position, even for a delta marker, and
            // then clears the flag.
            _MarkerXPositionDepInfo.IsActuallyNORM = true;
        }

        /// <summary>
        /// Dependencies whose changes make the resolver run this info's Adjust; the instigator
        /// checks in Adjust compare against several of these type names.
        /// </summary>
        private static Type[] _superiors  =
        { 
            typeof(MarkerXPositionDepInfo),
            typeof(MarkerTraceDepInfo),
			typeof(MarkerStateDepInfo),
			typeof(MarkerModeDepInfo),
			typeof(MarkerXValueAbsDepInfo),
			typeof(MarkerRelativeToDepInfo),
			typeof(ResultsUpdatedDepInfo),
            typeof(MarkerCenterFreqDepInfo),
            typeof(MarkerSpectrumTraceLengthDepInfo),
            typeof(MarkerAvgSpectrumTraceLengthDepInfo),
            typeof(MarkerITraceLengthDepInfo),
            typeof(MarkerQTraceLengthDepInfo),
        };

    }//End of MarkerXPositionAbs
}
