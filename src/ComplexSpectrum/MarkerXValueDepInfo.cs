namespace BriroDor.Measurements.ComplexSpectrum
{
    using System;
    using System.Diagnostics;

    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Keeps the relative x-value each marker shows in step with its absolute value, and raises
    /// MarkerXValueChanged when it changes.
    /// </summary>
    public class MarkerXValueDepInfo : MarkerIndexBaseDepInfo
    {
        private static Type[] _superiors = new[] 
            {typeof(MarkerXValueAbsDepInfo), typeof(DeltaFreqDepInfo), typeof(DeltaTimeDepInfo)};

        // If the measurement replot or any other case that cause X abs stay the same,
        // We need to sync the Abs with the XVal, Because Abs is RT, but XVal is not
        private bool _NeedAllSyncWithXValAbs;
        // If a REF marker exists when a NORM  mode changed into DELTA mode
        // We need to write back the Ref Marker value change in Adjust section
        private bool _RefMarkerActivated;
        // We need some special handling when trace changed from \ to Spec
        // And while no any xml keywords bound to the parameters, the replot is needed
        // even there is no value changed. So we have to apply a small trick to 
        // determine whether the value change happened even if there is no value actually changed
        private bool _IsActuallyNORM;
        private ITimeFreqParameterArray _MarkerXValue;
        private ITimeFreqParameterArray _MarkerXValueAbs;
        private IIntParameterArray _RelativeTo;
        private IBooleanParameterArray _Is_A_RelativeMarker;
        private IEnumParameterArray _MarkerTrace;
        private IEnumParameterArray _MarkerMode;

        public event EventHandler MarkerXValueChanged;

        public MarkerXValueDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValue"),
                   data, _superiors, app, theDR)
        {
            _MarkerXValue = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValue");
            _MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            _RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            _Is_A_RelativeMarker = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");
            _MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");

            // Only marker 7 (index 6) is watched; its handler just traces when the value becomes
            // NaN.
            _MarkerXValue[6].ValueChanged += MarkerXValueDepInfo_ValueChanged;
        }

        void MarkerXValueDepInfo_ValueChanged(object sender, EventArgs e)
        {
            if (Double.IsNaN(_MarkerXValue[6].Value))
            {
                Trace.Write(sender);
                Trace.WriteLine("Marker6 XVal: " + _MarkerXValue[5].Value);
                Trace.WriteLine("Marker7 XVal: " + _MarkerXValue[6].Value);
            }
        }

        #region Public Property
        /// <summary>
        /// Set by MarkerXValueAbsDepInfo during preset; consumed and cleared at the next Adjust.
        /// </summary>
        public bool NeedAllSyncWithXValAbs
        {
            get { return _NeedAllSyncWithXValAbs; }
            set { _NeedAllSyncWithXValAbs = value; }
        }

        /// <summary>
        /// Set when a reference marker was placed for a delta marker; cleared once the reference's
        /// value is written back.
        /// </summary>
        public bool RefMarkerActivated
        {
            get { return _RefMarkerActivated; }
            set { _RefMarkerActivated = value; }
        }

        /// <summary>
        /// Forces the next Adjust to copy the absolute value as is, even for a delta marker;
        /// cleared once used.
        /// </summary>
        public bool IsActuallyNORM
        {
            get { return _IsActuallyNORM; }
            set { _IsActuallyNORM = value; }
        }
        #endregion

        protected override void app_Presetted(object sender, EventArgs e)
        {
            base.app_Presetted(sender, e);
            // Initialized as HZ unit is better instead of overlapping with base class  
            for (int i = 0; i < 12; i++)
            {
                _MarkerXValue[i].InternalUnit = TimeFrequencyUnit.HZ;
            }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            SetFirstChange(indexThatChanged);
        }

        public override void Adjust()
        {
            base.Adjust();

            // The flag is cleared before the loop so that writes made inside it do not repeat the
            // full resync.
            if (_NeedAllSyncWithXValAbs)
            {
                _NeedAllSyncWithXValAbs = false;
                for (int i = 0; i < 12; i++)
                {
                    double val = _MarkerXValueAbs[i].Value;
                    // set to Abs incase the auto set will reset the switchtime when trace switched between Plot and FFT
                    // This will cause a problem to the tracepoint markers.
                    SetMarkerXVal(i, val);
                }
                return;
            }

            int index = _IndexInAdjust;
            if (index < 0)
            {
                return;
            }

            if (_dependencyResolver.Instigator == null)
                return;

            String dependencyStr = _dependencyResolver.Instigator.Name;

            // Changes from the center frequency or from inputs not named after markers leave
            // relative values alone.
            if (dependencyStr == typeof(MarkerCenterFreqDepInfo).Name ||
                !dependencyStr.Contains("Marker"))
                return;

            if (dependencyStr == typeof(MarkerTraceDepInfo).Name)
            {
                var tracePrev = (MarkerTraceType)_MarkerTrace[index].PreviousValue;
                var traceCurr = (MarkerTraceType)_MarkerTrace[index].Value;  
                if (!MarkerCommon.IsTraceSpecOrSpecAvg(tracePrev) && MarkerCommon.IsTraceSpecOrSpecAvg(traceCurr))
                {
                    _MarkerXValue[index].InternalUnit = TimeFrequencyUnit.HZ;
                }
                else if (MarkerCommon.IsTraceSpecOrSpecAvg(tracePrev) && !MarkerCommon.IsTraceSpecOrSpecAvg(traceCurr))
                {
                    _MarkerXValue[index].InternalUnit = TimeFrequencyUnit.SEC;
                }
            }

            // Non-delta markers show the absolute value, unless a reference was just activated;
            // IsActuallyNORM overrides both.
            if (((eMarkerMode) _MarkerMode[index].Value != eMarkerMode.Delta && !_RefMarkerActivated) || _IsActuallyNORM)
            {
                _IsActuallyNORM = false;
                double val = _MarkerXValueAbs[index].Value;
                SetMarkerXVal(index, val);
            }
            else
            {
                int indexRef = _RelativeTo[index].Value - 1;
                // A delta marker shows its offset from the reference.
                double val = _MarkerXValueAbs[index].Value - _MarkerXValueAbs[indexRef].Value;
                SetMarkerXVal(index, val);          
                if (_RefMarkerActivated)
                {
                    _RefMarkerActivated = false;
                    val = _MarkerXValueAbs[indexRef].Value;
                    SetMarkerXVal(indexRef, val);
                }         
            }

            // Delta markers that point at this one have their relative values rebuilt from the
            // absolute values.
            if (_Is_A_RelativeMarker[index].Value) // If the marker change is a reference marker for other marker
            {
                for (int i = 0; i < 12; i++)
                {
                    if (i != index && 
                        (eMarkerMode) _MarkerMode[i].Value == eMarkerMode.Delta &&
                        _RelativeTo[i].Value == index + 1)
                    {
                        double val = _MarkerXValueAbs[i].Value - _MarkerXValueAbs[index].Value;
                        SetMarkerXVal(i, val);
                    }
                }
            }
        }

        /// <summary>
        /// Announces the first change of a non-delta marker, with the event's last argument set to
        /// true.
        /// </summary>
        private void SetFirstChange(int index)
        {
            var traceCurr = (MarkerTraceType)_MarkerTrace[index].Value;
            var markerMode = (eMarkerMode)_MarkerMode[index].Value;
            double xValOld = _MarkerXValue[index].Value;
            double xValAbsOld = _MarkerXValueAbs[index].Value;
            if ((_MarkerXValue[index].Value != _MarkerXValue[index].PreviousValue) &&
                (markerMode != eMarkerMode.Delta) &&
                (MarkerXValueChanged != null))
                MarkerXValueChanged(this, new MarkerXValueEventArgs(
                                    index, xValOld, xValAbsOld, markerMode, traceCurr, true));
        }

        /// <summary>
        /// Writes the relative value, then notifies only if it really differs from the previous
        /// one.
        /// </summary>
        private void SetMarkerXVal(int index, double val)
        {
            var traceCurr = (MarkerTraceType)_MarkerTrace[index].Value;
            var markerMode = (eMarkerMode)_MarkerMode[index].Value;

            _MarkerXValue[index].Value = val;
            double xValAbsOld = _MarkerXValueAbs[index].Value;

            if ((_MarkerXValue[index].Value != _MarkerXValue[index].PreviousValue) && 
                (MarkerXValueChanged != null))
                MarkerXValueChanged(this, new MarkerXValueEventArgs(
                                    index, val, xValAbsOld, markerMode, traceCurr, false));
        }
    }
}
