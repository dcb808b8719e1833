using System;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Utils;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps trace normalization consistent with trace 1 and 3 update state, and locks out settings
    /// that may not change while normalization is on.
    /// </summary>
    public class TraceNormalizeDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _normState;
        private IBooleanParameterArray _traceUpdate;
        private IBooleanParameterArray _traceDisplay;
        private IEnumParameterArray _traceType;
        private IEnumParameterArray _mathType;
        private IEnumParameter _yScaleType;
        private IIntParameter _sweepPoints;

        private static Type[] _sups = new Type[]{typeof(TraceUpdateDepInfo),
                                                 typeof(PresetEventDepInfo)};
        public TraceNormalizeDepInfo(IDataDictionary info) : base(info["NormalizeState"], info, _sups)
        {
            _normState = (IBooleanParameter)_externalObj;
            _traceUpdate = (IBooleanParameterArray)info["Trace Update"];
            _traceDisplay = (IBooleanParameterArray)info["Trace Display"];
            _traceType = (IEnumParameterArray)info["Trace Type"];
            _mathType = (IEnumParameterArray)info["TraceMathType"];
            _yScaleType = (IEnumParameter)info["Y Scale Type"];
            _sweepPoints = (IIntParameter)info["Sweep Points"];
        }

        /// <summary>
        /// While normalization is on, trace math type, Y scale type and sweep points are disabled,
        /// each with its own error message; turning it off re-enables all three.
        /// </summary>
        private void UpdateEnable()
        {
            if (_normState.Value)
            {
                _mathType.Enabled = false;
                _mathType.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(CommonResources.DisablePeakDetectionUsingTraceNorm);
                _yScaleType.Enabled = false;
                _yScaleType.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(CommonResources.DisablePeakDetectionUsingSweepPoints);
                _sweepPoints.Enabled = false;
                _sweepPoints.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(CommonResources.DisableTraceNormUsingSweepPnts);
            }
            else
            {
                _mathType.Enabled = true;
                _yScaleType.Enabled = true;
                _sweepPoints.Enabled = true;
            }
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Turning normalization on forces trace 1 to update and display, and stops trace 3
            // from updating; each is written only when it differs, so no extra change is raised.
            if (_normState.Value)
            {
                if (!_traceUpdate[0].Value)
                {
                    _traceUpdate[0].Value = true;
                }

                if (!_traceDisplay[0].Value)
                {
                    _traceDisplay[0].Value = true;
                }

                // Trace index 2 only exists when the array holds more than two traces, so the
                // guard keeps the access in range.
                if (_traceUpdate.Size > 2)
                { // more than 2 traces
                    if (_traceUpdate[2].Value)
                    {
                        _traceUpdate[2].Value = false;
                    }
                }
            }

            UpdateEnable();
        }

        public override void Adjust()
        {
            base.Adjust();
            // If trace 3 is updating while normalization is on, normalization is switched off, so
            // trace 3 updating takes priority over normalization.
            if (_traceUpdate.Size > 2)
            {
                if (_traceUpdate[2].Value && _normState.Value)
                {
                    _normState.Value = false;
                }
            }

            UpdateEnable();
        }

    } // TraceNormalizeDepInfo

    /// <summary>
    /// Shared state and helpers that keep the zoom window (center frequency, span, time, points,
    /// center time) linked to the main sweep through the region ratio and center position.
    /// </summary>
    public class TraceZoomBaseDepInfo : DataObjDepInfo
    {
        protected IBooleanParameter _traceZoomViewOn;
        protected IBooleanParameter _traceZoomState;
        protected IIntParameter _zoomPoints;
        protected IFrequencyParameter _zoomCF, _zoomSpan;
        protected IFrequencyParameter _span,_cf;
        protected IIntParameter _points;
        protected IFrequencyParameter _start, _stop;
        protected IBooleanParameter _mamTotallyActive;
        protected IBooleanParameter _zeroSpan;
        protected ITimeParameter _zoomTime;
        protected ITimeParameter _zoomCenterTime;
        protected ITimeParameter _sweepTime;
        protected IDoubleParameter _zoomRegionRatio;
        protected IDoubleParameter _zoomCenterPosition;

        /// <summary>
        /// Initialize instance of TraceZoomBaseDepInfo.
        /// </summary>
        public TraceZoomBaseDepInfo(object parm, IDataDictionary info, Type[] _superiors) :
            base(parm, info, _superiors)
        {
            _traceZoomViewOn = info.SafeGet<IBooleanParameter>("TraceZoom");
            _traceZoomState = info.SafeGet<IBooleanParameter>("TraceZoomState");
            _zoomCF = info.SafeGet<IFrequencyParameter>("TraceZoomCF");
            _zoomSpan = info.SafeGet<IFrequencyParameter>("TraceZoomSpan");
            _zoomPoints = info.SafeGet<IIntParameter>("TraceZoomPoints");
            _cf = info.SafeGet<IFrequencyParameter>("Center Frequency UI");
            _span = info.SafeGet<IFrequencyParameter>("Span");
            _points = info.SafeGet<IIntParameter>("Sweep Points");
            _start = info.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _stop = info.SafeGet<IFrequencyParameter>("Stop Frequency UI");
            _mamTotallyActive = _data.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _sweepTime = _data.SafeGet<ITimeParameter>("Sweep Time");
            _zoomTime = _data.SafeGet<ITimeParameter>("TraceZoomTime");
            _zoomCenterTime = _data.SafeGet<ITimeParameter>("TraceZoomCenterTime");
            _zoomRegionRatio = _data.SafeGet<IDoubleParameter>("TraceZoomRegionRatio");
            _zoomCenterPosition = _data.SafeGet<IDoubleParameter>("TraceZoomCenterPosition");
        }

        /// <summary>
        /// Order matters: the region sets the zoom span used by the center frequency limits, and
        /// the center frequency sets the position used for center time.
        /// </summary>
        protected void InitialZoomCenterSpanPts()
        {
            InitializeZoomRegion();
            InitializeZoomCF();
            InitializeZoomCenterTime();
        }

        /// <summary>
        /// Common method that updates ZoomCF MIN/MAX values based on Span or trace zoom span value changes
        /// ZoomCF can be set arbitrarily so this is usefull when Span value is changed through softkeys/timecapture etc,
        /// to make sure value is withing the trace data screen range
        /// </summary>
        protected void NewZoomCFLimits()
        {
            if (_zeroSpan.Value)
            {
                //No span in Zero span case
                return;
            }

            // The zoom window must fit on screen. For example, with center 1 GHz, span 100 MHz and
            // zoom span 20 MHz, the zoom center can range from 960 MHz to 1040 MHz.
            double maxValue = _cf.Value + _span.Value / 2 - _zoomSpan.Value / 2;
            double minValue = _cf.Value - _span.Value / 2 + _zoomSpan.Value / 2;
            AssertUtil.DebugAssert("TraceZoom Min Max value not correct", maxValue >= minValue, "MaxValue cannot be less than the MinValue in TraceZoom view");
            
            ParameterUtility.SetMinMax(_zoomCF, minValue, maxValue);
}

        /// <summary>
        /// Common method to update TraceZoomCenterTime range
        /// </summary>
        protected void NewZoomCenterTimeLimits()
        {
            // Only zero span has a time axis, so the center time limits are set only in zero span.
            // For example, with a 10 ms sweep and 2 ms zoom time, the center time can range from 1
            // ms to 9 ms.
            if (_zeroSpan.Value)
            {
                double maxValue = _sweepTime.Value - _zoomTime.Value / 2;
                double minValue = _zoomTime.Value / 2;
                AssertUtil.DebugAssert("TraceZoom Min Max value not correct", maxValue >= minValue, "MaxValue cannot be less than the MinValue in TraceZoom view");

                ParameterUtility.SetMinMax(_zoomCenterTime, minValue, maxValue);
            }
           
        }

        protected void InitializeZoomRegion()
        {
            // Region ratio is reset first because span, time and points are all derived from it.
            _zoomRegionRatio.Value = _zoomRegionRatio.DefaultValue;
            InitializeZoomSpan();
            InitializeZoomTime();
            InitializeZoomPoints();
        }

        /// <summary>
        /// Method to iniatilize ZoomCF value.
        /// </summary>
        protected void InitializeZoomCF()
        {
            NewZoomCFLimits();
            // Limits are set before the value so the main center frequency can be assigned within
            // range.
            _zoomCF.Value = _cf.Value;
        }

        /// <summary>
        /// Intialize ZoomCenter Time Capture value
        /// </summary>
        protected void InitializeZoomCenterTime()
        {
            // Runs even in zero span so center time is always initialized.
            UpdateZoomCenterTime(ignoreZeroSpan:true);
        }

        protected void InitializeZoomSpan()
        {
            UpdateZoomSpanMaxMinValue();
            _zoomSpan.Value = _span.Value * _zoomRegionRatio.Value;
        }

        protected void InitializeZoomTime()
        {
            UpdateZoomTime();
        }

        /// <summary>
        /// Method to initialize ZoomPointsValue based on zoomSpan Ratio when zoom Active state changed to ON
        /// </summary>
        protected void InitializeZoomPoints()
        {
            _zoomPoints.MaxValue = _points.Value;
            // The +1 counts both edges of the zoomed region. For example, 1001 points at ratio 0.1
            // gives 101 zoom points.
            _zoomPoints.Value = (int)(_points.Value * _zoomRegionRatio.Value) + 1;
        }

        /// <summary>
        /// Common method to update zoomSpan MIN/MAX value when main Span and other span limits are changed during
        /// sweep time/span/pts update.
        /// </summary>
        private void UpdateZoomSpanMaxMinValue()
        {
            // Lowers the zoom span minimum to the main span minimum so a span smaller than the
            // current zoom minimum does not make the range invalid.
            if (_span.Value < _zoomSpan.MinValue)
            {
                // Span is smaller than TraceZoom span - possibly in the 
                // process of recalling a state - so ignore
                _zoomSpan.MinValue = _span.MinValue;
            }

            // Zoom span can never exceed the main span.
            _zoomSpan.MaxValue = _span.Value;
        }


        /// Common method to update TrageZoomSpan when main Span, zoomSpan Ratio values are changed
        protected void UpdateZoomSpan()
        {
            if (_zeroSpan.Value)
            {
                return;
            }

            // Restores the non zero span minimum before checking it against the main span.
            _zoomSpan.MinValue = DepInfoUtility.GetNonZeroSpanMin(_data);
            UpdateZoomSpanMaxMinValue();
            _zoomSpan.Value = _span.Value * _zoomRegionRatio.Value;
            
        }

        /// <summary>
        /// Common method to update zoomTime /SweepTime
        /// </summary>
        protected void UpdateZoomTime()
        {
            double minValue;
            double maxValue;

            double sweepTime = _sweepTime.Value;
            // Minimum capture time is based on Zoom Points.  Miminum zoom points is 2
            double minCaptureTimeStep = sweepTime / _points.Value;

            minValue = 2.0 * minCaptureTimeStep;
            maxValue = sweepTime;

            ParameterUtility.SetMinMax(_zoomTime, minValue, maxValue);
            _zoomTime.Value = (sweepTime * _zoomRegionRatio.Value);
           
        }

        /// <summary>
        /// Common method to Update Zoom Points
        /// </summary>
        protected void UpdateZoomPoints()
        {
            _zoomPoints.MaxValue = _points.Value;
            _zoomPoints.Value = (int)(_points.Value * _zoomRegionRatio.Value) + 1;
        }

        /// <summary>
        /// Common method to update ZoomCenterTime capture fields
        /// </summary>
        protected void UpdateZoomCenterTime(bool ignoreZeroSpan = false, bool updatePosition = true)
        {
            bool zoomCenterTimeEnabled = false;
            // Center time may be disabled, so it is enabled only long enough to write it, then
            // disabled again at the end.
            if (_zoomCenterTime.Enabled == false)
            {
                zoomCenterTimeEnabled = true;
                _zoomCenterTime.Enabled = true;
            }
           
            NewZoomCenterTimeLimits();
            if (!_zeroSpan.Value || ignoreZeroSpan )
            {
                // A span of 0 would divide by zero, so the position is left unchanged and the
                // stored position is used.
                if (updatePosition && _span.Value > 0)
                {
                    _zoomCenterPosition.Value = (_zoomCF.Value - _start.Value) / _span.Value;  // Expected that trace center is not shifted from 50% in VSA 
                }
                // Center time keeps the same fractional position across the sweep. For example,
                // position 0.25 on a 10 ms sweep gives 2.5 ms.
                _zoomCenterTime.Value = _sweepTime.Value * _zoomCenterPosition.Value;
            }
            if (zoomCenterTimeEnabled)
            {
                _zoomCenterTime.Enabled = false;
            }
        }

        /// <summary>
        /// Common method to update ZoomCF based on Span and ZoomRegion ratio change
        /// </summary>
        protected void UpdateZoomCF()
        {
            // Inverse of the position calculation. For example, start 950 MHz, span 100 MHz and
            // position 0.5 give 1 GHz.
            _zoomCF.Value = _span.Value * _zoomCenterPosition.Value + _start.Value;
        }
    }

    /// <summary>
    /// ParmDI responding to changes in the Trace Zoom Center Frequency with user editable RMD.
    /// </summary>
    public class TraceZoomCFDepInfo : TraceZoomBaseDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TraceZoomCFDepInfo(IDataDictionary info)
            : base(info["TraceZoomCF"], info, null)
        {
            _zoomCF = (IFrequencyParameter)_externalObj;
        }

        /// <summary>
        /// Updates the zoom center frequency limits and then the zoom center time.
        /// </summary>
        public override void FirstChange()
        {
            // Limits are updated first, then the stored position is recomputed from the new center
            // and applied to center time.
            NewZoomCFLimits();//Change min max values
            UpdateZoomCenterTime(); //update zoom center time parameter based on zoom center position
        }

    } // TraceZoomCFDepInfo


    /// <summary>
    /// ParmDI responding to changes in the Trace Zoom Center Time with user editable RMD.
    /// </summary>
    public class TraceZoomCenterTimeDepInfo : TraceZoomBaseDepInfo
    {
        public TraceZoomCenterTimeDepInfo(IDataDictionary info)
            : base(info["TraceZoomCenterTime"], info, null)
        {
            _zoomCenterTime = (ITimeParameter)_externalObj;
        }

        /// <summary>
        /// 1. Updates Trace Zoom Center Time RMD
        /// 2. Update TraceZoomCenterPosition based on updated center time value
        /// </summary>
        public override void FirstChange()
        {
            NewZoomCenterTimeLimits();
            // Stores the new center time as a fraction of the sweep so a later center frequency
            // update can restore it.
            _zoomCenterPosition.Value = _zoomCenterTime.Value / _sweepTime.Value;
        }

    }

    /// <summary>
    /// ParmDI responding to changes in the Trace Zoom Points with user editable RMD.
    /// </summary>
    public class TraceZoomPointsDepInfo : TraceZoomBaseDepInfo
    {
        public TraceZoomPointsDepInfo(IDataDictionary info)
            : base(info["TraceZoomPoints"], info, null)
        {
        }
        /// <summary>
        /// 1. Update ZoomSpan and ZoomTime based on ZoomRegionRatio value
        /// 2. Update ZoomCF limits based on ZoomSpan.
        /// </summary>
        public override void FirstChange()
        {
            // When zoom points equal sweep points, the ratio is set to exactly 1.0.
            _zoomRegionRatio.Value = (double)_zoomPoints.Value / (double)_points.Value;
            if (_zoomPoints.Value == _points.Value)
            {
                _zoomRegionRatio.Value = 1.0;
            }
            UpdateZoomSpan();
            UpdateZoomTime();
            NewZoomCFLimits();
        }

    }

    /// <summary>
    /// ParmDI responding to changes in the Trace Zoom Time with user
    /// editable RMD.
    /// </summary>
    public class TraceZoomTimeDepInfo : TraceZoomBaseDepInfo
    {
        public TraceZoomTimeDepInfo(IDataDictionary info)
            : base(info["TraceZoomTime"], info, null)
        {
        }

        /// <summary>
        /// 1. Update ZoomSpan/ZoomRegionRatio/ZoomPoints based on ZoomTime change
        /// 2. Update ZoomCF limits based on ZoomSpan
        /// </summary>
        public override void FirstChange()
        {
            // For example, a 2 ms zoom time on a 10 ms sweep gives ratio 0.2, which then drives
            // zoom span and points.
            _zoomRegionRatio.Value = _zoomTime.Value / _sweepTime.Value;
            UpdateZoomSpan();
            UpdateZoomPoints();
            NewZoomCFLimits();
        }

    } // TraceZoomTimeDepInfo

    /// <summary>
    /// ParmDI responding to changes in the Trace Zoom Span with user
    /// editable RMD.
    /// </summary>
    public class TraceZoomSpanDepInfo : TraceZoomBaseDepInfo
    {
        private static Type[] _superiors = new Type[]{typeof(SpanDepInfo),
                                                 typeof(StartDepInfo),
                                                 typeof(StopDepInfo), 
                                                 typeof(SweepPointsDepInfo),
                                                 typeof(ZeroSpanDepInfo),
                                                 typeof(SweepTimeDepInfo)
                                                 };
        public TraceZoomSpanDepInfo(IDataDictionary info)
            : base(info["TraceZoomSpan"], info, _superiors)
        {
            _zoomSpan = (IFrequencyParameter)_externalObj;
        }
        
        /// <summary>
        /// 1. Update zoomRegionRatio/zoomTime/ZoomPoints on changing zoomSpan
        /// 2. Update zoomCF based on zoomSpan changes
        /// </summary>
        public override void FirstChange()
        {
            // Max is set before the ratio is computed so the ratio stays at or below 1.
            _zoomSpan.MaxValue = _span.Value;
            _zoomRegionRatio.Value = _zoomSpan.Value / _span.Value;
            UpdateZoomPoints();
            UpdateZoomTime();
            NewZoomCFLimits();
            UpdateZoomCenterTime();
        }

        public override void Adjust()
        {
            if (Utils.ViewUtil.IsTraceZoomOn(_data))
            {
                // Nothing is adjusted while MAM is totally active, or while stop is below start
                // during an edit in progress.
                if (_mamTotallyActive.Value)
                {
                    return;
                }

                if (_stop.Value < _start.Value)
                {
                    return;
                }

                FreqAdjUtilities.SafeSetMaxValue(_zoomSpan, _span.Value);

                // View switch setups and changes with no instigator leave the zoom settings
                // unchanged.
                if (_dependencyResolver.Instigator is ViewDisplayMenuDepInfo ||
                    _dependencyResolver.Instigator is WpfGpsaGateViewSwitchDepInfo ||
                    _dependencyResolver.Instigator == null)
                {
                    // Do nothing if called from within WpGpsaGateView switch setup
                    // or the Display menu (which calls SetupAllForViewSwitch)
                    return;
                }

                // A change in sweep points resets the whole zoom region to defaults.
                if (_dependencyResolver.Instigator is SweepPointsDepInfo)
                {
                    InitializeZoomRegion();
                    return;
                }
                else if (_dependencyResolver.Instigator is SweepTimeDepInfo)
                {
                    // In zero span the ratio comes from time, because there is no span to divide
                    // by.
                    if(_span.Value == 0.0)
                    {
                        _zoomRegionRatio.Value = _zoomTime.Value / _sweepTime.Value;
                    }
                    UpdateZoomTime();
                    // Keeps the stored position so center time scales with the new sweep time.
                    UpdateZoomCenterTime(ignoreZeroSpan: true,updatePosition: false);
                }
                else if (_dependencyResolver.Instigator is ZeroSpanDepInfo || (_span.PreviousValue == 0 && _span.Value != 0))
                {
                    StateHelpers.TraceZoomEnable(_data, true);
                    if (_zeroSpan.Value)
                    {
                        return;
                    }
                    UpdateZoomSpan();
                    UpdateZoomCF();
                }
                else if (_dependencyResolver.Instigator is ZeroSpanDepInfo || (_span.PreviousValue != 0 && _span.Value == 0))
                {
                    StateHelpers.TraceZoomEnable(_data, true);
                }
                else if (_span.Value != 0)
                {
                    // For any other span change, the zoom span ratio is kept first, then span,
                    // limits, time and center time are re-derived in that order.
                    _zoomRegionRatio.Value = _zoomSpan.Value / _span.Value;
                    UpdateZoomSpan();
                    NewZoomCFLimits();
                    UpdateZoomTime();
                    UpdateZoomCenterTime();
                }
            }
        }//Adjust
    } // TraceZoomSpanDepInfo

    /// <summary>
    /// Updates the TraceZoom window on value based on TraceZoom control value and WpfView.
    /// </summary>
    public class TraceZoomWindowOnDepInfo : DataObjDepInfo
    {
        private static Type[] _sups = new Type[] { typeof(TraceZoomViewDepInfo) };

        private IBooleanParameter _traceZoomWindowOn;
        public TraceZoomWindowOnDepInfo(IDataDictionary data) :
            base(data["TraceZoomWindowActive"], data, _sups)
        {
            _traceZoomWindowOn = _externalObj as IBooleanParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // Only view change instigators sync the window state with whether trace zoom is on.
            if (_dependencyResolver.Instigator == null)
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            if (instigatorName == typeof(ViewTypeDepInfo).Name
                || instigatorName == typeof(ViewDisplayMenuDepInfo).Name
                || instigatorName == typeof(TraceZoomViewDepInfo).Name
                || instigatorName == typeof(WpfGpsaGateViewSwitchDepInfo).Name)
            {
                if (Utils.ViewUtil.IsTraceZoomOn(_data))
                    _traceZoomWindowOn.Value = true;
                else
                    _traceZoomWindowOn.Value = false;
            }
        }
    }

    /// <summary>
    /// ParmDI responding to changes in the Trace Zoom State Key with user
    /// editable RMD.
    /// </summary>
    public class TraceZoomStateDepInfo : TraceZoomBaseDepInfo
    {
        IBooleanParameter recalling;
        public TraceZoomStateDepInfo(IDataDictionary info)
            : base(info["TraceZoomState"], info, null)
        {
            _traceZoomState = (IBooleanParameter)_externalObj;
            recalling = _data.SafeGet<IBooleanParameter>("Recall");
        }

        /// <summary>
        /// Updates zoomCF,zoomRegionRatio,zoomSpan,zoomTime,zoomPoints when tracezoom key is turned ON
        /// via Softkey/Remote commands to default value.
        /// </summary>
        public override void FirstChange()
        { 
            base.FirstChange();
            StateHelpers.TraceZoomEnable(_data, true);
            //Initialize TraceZoom center span and points
            InitialZoomCenterSpanPts();
        }

        /// <summary>
        /// When TraceZoom is enabled through Span/Zero span time capture. Edges of TraceZoomGrid/UI should appear correctly.
        /// So make sure zoomCF/zoomSPan/zoomPts are initialized depending on main screen CF/span/points values.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if (_traceZoomState.Value)
            {
                StateHelpers.TraceZoomEnable(_data,true);//To enabled TraceZoom cursor on UI when enabled through span/zero -span capture
                
                //When TraceZoom is turned on through capture. Make sure Zoom Span/Cf etc. parameters are initialized correctly
                if (!recalling.Value)
                {
                    InitialZoomCenterSpanPts();
                }
            }
        }
    }//class TraceZoomStateDepInfo
}
