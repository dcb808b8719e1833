/*
 * Holds the marker logic shared by every marker kind of a measurement, one instance per marker
 * slot picked by a zero-based index. Each marker setting lives in the measurement's data
 * dictionary as one element of a per-marker parameter array. ConnectEvents subscribes to those
 * elements, and the change handlers push new values into the abstract members (X, Y, Z,
 * IsTrackPeak, SetBandMode and others) that a subclass binds to a display marker. CanValueChange
 * gates every handler except the two SCPI ones, and changes made inside a change group are
 * replayed later through RestoreIfValueChange. The rest converts units, steps and relative values
 * for the subclass and for SCPI access.
 */
using System;
using System.Windows.Forms;

using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Types;
using Keysight.SA.Data;

using AgtVsaDisplayLib;
using AgtVsaStepsLib;

namespace BriroDor.Measurements.VSA
{
    public abstract class MarkerViewBase : VsaMeasInterfaceBase, IMarkerView
    {
        /// <summary>
        /// Only a VsaMeasurementBase counts as connected, which makes CanValueChange also consider
        /// booting and change-group state. InitializeMarker is abstract and is called here, so the
        /// subclass override runs before the subclass constructor body has run.
        /// </summary>
        public MarkerViewBase(IVsaMeasurementBase app, int index0)
            : base(app.ScpiName)
        {
            _meas = app;
            if (_meas is VsaMeasurementBase)
            {
                _isConnectedWithMeas = true;
            }
            _index0 = index0;
            InitializeMarker();
        }

        public delegate void UpdateMarkerHandler(int iMkr);
        public event UpdateMarkerHandler OnUpdateMarker;
        /// <summary>
        /// Raises OnUpdateMarker with this marker's index, but only when at least one marker is on
        /// and the marker collection does not report IsZeroDelta. Subscribers therefore get no
        /// notification in either of those states.
        /// </summary>
        protected void FireOnUpdateMarker()
        {
            if (OnUpdateMarker != null && !_meas.Markers.IsAllOffMarkers && !_meas.Markers.IsZeroDelta)
            {
                OnUpdateMarker(_index0);
            }
        }
        public event UpdateMarkerHandler OnUpdateMarkerPosition;
        /// <summary>
        /// Unlike FireOnUpdateMarker this has no marker-state condition, so position listeners are
        /// notified whenever they are subscribed.
        /// </summary>
        protected void FireOnUpdateMarkerPosition()
        {
            if (OnUpdateMarkerPosition != null)
            {
                OnUpdateMarkerPosition(_index0);
            }
        }

        public abstract object MkrControl { get; }
        public abstract IMarkerView MkrRef { get; }
        public abstract bool IsSelected { get; set; }
        public abstract bool IsVisible { get; set; }
        public abstract MarkerPolar PolarFormat { get; set; }
        public abstract bool IsTrackPeak { get; set; }

        public abstract void InitializeMarker();
        public abstract void UpdateMarkerPosition(int iTrace1);

        protected abstract bool IsYMag { get; }
        public abstract bool IsRelative { get; }
        protected abstract int TryPointNearest(int iBin, int nIncr, int iMin, int iMax);
        protected abstract int DataCount { get; }
        public abstract int PointNearest(int iBin, int nIncr, int iMin, int iMax);
        public abstract double XStep(int count, bool isBigStep);
        public abstract int Point { get; set; }
        public abstract double ZStep(int count, bool isBigStep);
        public abstract double XData { get; set; }
        public abstract double XDataResolution { get; }
        public abstract bool IsXData { get; }
        public abstract double XDataRelative { get; }
        public abstract double XAxis { get; set; }
        public abstract double X { get; set; }
        public abstract double Y { get; set; }
        public abstract double YImag { get; set; }
        protected abstract double WrapPhase(double phs);
        public abstract double YRelative { get; }
        public abstract double YImagRelative { get; }
        public abstract double Z { get; set; }
        public abstract double ZResolution { get; }
        public abstract double RawX { get; set; }
        public abstract string RawXUnit { get; }
        public abstract double RawXDelta { get; }
        public abstract double RawXOffset { get; }
        public abstract double RawXGapStart { get; }
        public abstract double RawXGapWidth { get; }
        public abstract double RawZ { get; set; }
        public abstract string RawZUnit { get; }
        public abstract void SetPixValue(int xPix, int yPix);
        public abstract void MoveTo(object mkrMove);
        public abstract void RawMoveTo(object mkrMove);
        public abstract void SetBandMode(MarkerBandType bandType, MarkerBandCalc powerCalc, MarkerBandCalc densityCalc);
        public abstract double BandSpan { get; set; }

        public abstract void UpdateMarker(bool checkOtherTraces);

        /// <summary>
        /// Fractions of an axis span used by the step helpers (1% and 10% per count). SmallStep
        /// also sets the tolerance, in units of RawXDelta, that XAbsToRel and XRelToAbs use at the
        /// gap start.
        /// </summary>
        protected const double SmallStep = 0.01;
        protected const double BigStep = 0.1;

        /// <summary>
        /// One-based trace number, so Trace reads Traces[_traceNumValue - 1]. The default of 1
        /// selects the first trace.
        /// </summary>
        protected int _traceNumValue = 1;
        protected IVsaMeasurementBase _meas;
        protected string _prefix;
        protected int _index0;
        protected bool _isRefreshing;
        /// <summary>
        /// Set by CanValueChange when a change arrives during a change group. RestoreIfValueChange
        /// consumes it to replay the skipped update.
        /// </summary>
        protected bool _isValueChange;
        protected bool _isSelected;
        /// <summary>
        /// Absolute X and raw Z captured by CoupleSave and exposed through CoupleX and CoupleZ.
        /// </summary>
        protected double _coupleX;
        protected double _coupleZ;
        /// <summary>
        /// Re-entry guards that keep the handlers for the X/XScpi pair and the Z/ZScpi pair from
        /// feeding each other in a loop.
        /// </summary>
        protected bool _isXScpiUpdating;
        protected bool _isZScpiUpdating;
        protected bool _isUpdating;
        protected bool _isMarkerPositionDirty;
        protected bool _isConnectedWithMeas;

        public virtual void Refresh()
        {
            // do nothing.
        }
        /// <summary>
        /// Looks up the named parameter array and returns this marker's element. It returns null
        /// when the name is missing or is not an IParameterArray. Every caller dereferences the
        /// result at once, so each name it is given must resolve to an array with at least _index0
        /// + 1 elements.
        /// </summary>
        protected IParameter State(string value)
        {
            IParameterArray a = _meas.DataDictionary[value] as IParameterArray;
            return (a == null) ? null : a[_index0];
        }

        /// <summary>
        /// Subscribes to the same sixteen parameters that DisconnectEvents removes, and the two
        /// must stay in step. A second ConnectEvents call without a DisconnectEvents in between
        /// adds duplicate handlers, so each change would be applied twice. Band type, power calc
        /// and density calc share MarkerBand_ValueChanged because each of them re-applies all three
        /// values at once.
        /// </summary>
        public void ConnectEvents()
        {
            State(NameStringMarker.MarkerMode).ValueChanged += MarkerMode_ValueChanged;
            State(NameStringMarker.MarkerPolar).ValueChanged += MarkerPolar_ValueChanged;
            State(NameStringMarker.MarkerRef).ValueChanged += MarkerRef_ValueChanged;
            State(NameStringMarker.MarkerTraceNum).ValueChanged += MarkerTraceNum_ValueChanged;
            State(NameStringMarker.MarkerX).ValueChanged += MarkerX_ValueChanged;
            State(NameStringMarker.MarkerXScpi).ValueChanged += MarkerXScpi_ValueChanged;
            State(NameStringMarker.MarkerY).ValueChanged += MarkerY_ValueChanged;
            State(NameStringMarker.MarkerYImag).ValueChanged += MarkerYImag_ValueChanged;
            State(NameStringMarker.MarkerZ).ValueChanged += MarkerZ_ValueChanged;
            State(NameStringMarker.MarkerZScpi).ValueChanged += MarkerZScpi_ValueChanged;
            State(NameStringMarker.MarkerTrackPeak).ValueChanged += MarkerTrackPeak_ValueChanged;
            State(NameStringMarker.MarkerCount).ValueChanged += MarkerCount_ValueChanged;
            State(NameStringMarker.MarkerBandType).ValueChanged += MarkerBand_ValueChanged;
            State(NameStringMarker.MarkerBandPowerCalc).ValueChanged += MarkerBand_ValueChanged;
            State(NameStringMarker.MarkerBandDensityCalc).ValueChanged += MarkerBand_ValueChanged;
            State(NameStringMarker.MarkerBandSpan).ValueChanged += MarkerBandSpan_ValueChanged;
        }
        public void DisconnectEvents()
        {
            State(NameStringMarker.MarkerMode).ValueChanged -= MarkerMode_ValueChanged;
            State(NameStringMarker.MarkerPolar).ValueChanged -= MarkerPolar_ValueChanged;
            State(NameStringMarker.MarkerRef).ValueChanged -= MarkerRef_ValueChanged;
            State(NameStringMarker.MarkerTraceNum).ValueChanged -= MarkerTraceNum_ValueChanged;
            State(NameStringMarker.MarkerX).ValueChanged -= MarkerX_ValueChanged;
            State(NameStringMarker.MarkerXScpi).ValueChanged -= MarkerXScpi_ValueChanged;
            State(NameStringMarker.MarkerY).ValueChanged -= MarkerY_ValueChanged;
            State(NameStringMarker.MarkerYImag).ValueChanged -= MarkerYImag_ValueChanged;
            State(NameStringMarker.MarkerZ).ValueChanged -= MarkerZ_ValueChanged;
            State(NameStringMarker.MarkerZScpi).ValueChanged -= MarkerZScpi_ValueChanged;
            State(NameStringMarker.MarkerTrackPeak).ValueChanged -= MarkerTrackPeak_ValueChanged;
            State(NameStringMarker.MarkerCount).ValueChanged -= MarkerCount_ValueChanged;
            State(NameStringMarker.MarkerBandType).ValueChanged -= MarkerBand_ValueChanged;
            State(NameStringMarker.MarkerBandPowerCalc).ValueChanged -= MarkerBand_ValueChanged;
            State(NameStringMarker.MarkerBandDensityCalc).ValueChanged -= MarkerBand_ValueChanged;
            State(NameStringMarker.MarkerBandSpan).ValueChanged -= MarkerBandSpan_ValueChanged;
        }

        /// <summary>
        /// This getter has a side effect. When connected, it returns false while refreshing or
        /// booting. Inside a change group that is not forced, it also records _isValueChange before
        /// returning false, so a handler that is suppressed there is not lost. A marker that is not
        /// connected is blocked only by _isRefreshing.
        /// </summary>
        private bool CanValueChange
        {
            get
            {
                if (_isConnectedWithMeas)
                {
                    if (_isRefreshing || _meas.IsBooting) return false;

                    // if Meas is in changeGroup, mark as value change.
                    if (_meas.IsChangeGroup && _meas.IsForceChange == false)
                    {
                        _isValueChange = true;
                        return false;
                    }
                }
                else
                {
                    if (_isRefreshing) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Replays the update only if a handler was suppressed during a change group. If nothing
        /// was recorded, it does nothing.
        /// </summary>
        public void RestoreIfValueChange()
        {
            if (!_isValueChange) return;

            Restore();
        }

        /// <summary>
        /// Clears the pending flag before calling UpdateMarker(true), so a change recorded again
        /// during that update stays pending rather than being wiped out afterwards.
        /// </summary>
        public void Restore()
        {
            _isValueChange = false;
            UpdateMarker(true);
        }

        public ITraceView Trace
        {
            get { return _meas.Traces[_traceNumValue - 1]; }
        }
        protected IDisplayTraceInfo CustomInfo
        {
            get { return Trace.CustomInfo; }
        }
        protected VsaVectorTrace Custom
        {
            get { return Trace.Custom; }
        }

        public int Index0
        {
            get { return _index0; }
        }

        /// <summary>
        /// The frequency counter belongs to the trace's step and tracks a single marker index. A
        /// marker therefore reports counting only while the counter is enabled and points at this
        /// marker.
        /// </summary>
        public bool IsCount
        {
            get
            {
                ICounter counter = Trace.Step as ICounter;
                return counter.CounterEnable && counter.CounterMarker == _index0;
            }
            set
            {
                // Do not do anything if no change
                ICounter counter = Trace.Step as ICounter;
                // This skips redundant writes. Requesting false while this marker is not counting
                // returns at once, so turning counting off on marker 1 leaves a counter running on
                // marker 3 untouched. Requesting true while already counting on this marker also
                // returns. Otherwise, true moves the counter to this marker before enabling it,
                // and false disables it.
                if (value == IsCount && (value == false || counter.CounterMarker == _index0))
                    return;

                if (value == true)
                    counter.CounterMarker = (short)_index0;
                counter.CounterEnable = value;
                _meas.Markers.CountUpdate();
            }
        }

        /// <summary>
        /// Each read queries the counter again, and it ignores the validity flag and the error
        /// string. Use IsCountValid to check the value, which makes a second query.
        /// </summary>
        public double CountResult
        {
            get
            {
                ICounter counter = Trace.Step as ICounter;
                double res;
                bool valid;
                string strError;
                counter.getFrequencyResults(out res, out valid, out strError);
                return res;
            }
        }

        public bool IsCountValid
        {
            get
            {
                ICounter counter = Trace.Step as ICounter;
                double res;
                bool valid;
                string strError;
                counter.getFrequencyResults(out res, out valid, out strError);
                return valid;
            }
        }

        public void TrackPeakOff()
        {
            if (!IsTrackPeak) return;

            IsTrackPeak = false;
        }


        public bool IsMarkerPositionDirty
        {
            get { return _isMarkerPositionDirty; }
        }

        /// <summary>
        /// Clears the dirty flag without doing any work when nothing is pending or the marker is
        /// hidden. Otherwise it asks the subclass to recompute the position on the current trace,
        /// and this method does not clear the flag on that path.
        /// </summary>
        public void RefreshMarkerPosition()
        {
            if (!_isMarkerPositionDirty || !IsVisible)
            {
                _isMarkerPositionDirty = false;
                return;
            }

            UpdateMarkerPosition(_traceNumValue);
        }

        /// <summary>
        /// Convenience overload that passes -1 as both the minimum and the maximum to the abstract
        /// PointNearest.
        /// </summary>
        public int PointNearest(int iBin, int nIncr)
        {
            return PointNearest(iBin, nIncr, -1, -1);
        }

        public void MarkerChanged()
        {
        }

        public double CoupleX
        {
            get { return _coupleX; }
        }

        public double CoupleZ
        {
            get { return _coupleZ; }
        }

        /// <summary>
        /// Stores X in absolute form by adding back the gap and offset that RawX excludes (see
        /// XRelToAbs). Z is stored as raw.
        /// </summary>
        public void CoupleSave()
        {
            _coupleX = XRelToAbs(RawX);
            _coupleZ = RawZ;
        }

        /// <summary>
        /// The step is count times a fraction of the visible x-axis width. For example, an axis
        /// from 0 to 1000 with a small step gives 10 per count, so count 3 from XAxis 500 proposes
        /// 530. The proposed value is passed to LimitMinMax together with the axis edges.
        /// </summary>
        protected double XAxisStep(int count, bool isBigStep)
        {
            double stepSize = ((Trace.XAxisRight - Trace.XAxisLeft) * (isBigStep ? BigStep : SmallStep));
            return MeasUtil.LimitMinMax(XAxis + count * stepSize, Trace.XAxisLeft, Trace.XAxisRight);
        }

        /// <summary>
        /// For a vector XY trace the real part is plotted along the x axis, so the x-axis span and
        /// edges are used. Otherwise the y-axis span and edges are used. The limited result is then
        /// made relative to the reference marker's Y when this marker is relative.
        /// </summary>
        public double YStep(int count, bool isBigStep)
        {
            double value = 0;
            if (IsYImag)
            {
                double stepSize = ((Trace.XAxisRight - Trace.XAxisLeft) * (isBigStep ? BigStep : SmallStep));
                value = MeasUtil.LimitMinMax(Y + count * stepSize, Trace.XAxisLeft, Trace.XAxisRight);
            }
            else
            {
                double stepSize = ((Trace.YTop - Trace.YBottom) * (isBigStep ? BigStep : SmallStep));
                value = MeasUtil.LimitMinMax(Y + count * stepSize, Trace.YBottom, Trace.YTop);
            }
            value -= IsRelative ? MkrRef.Y : 0;
            return value;
        }

        /// <summary>
        /// Returns 0 for traces that are not vector XY. For vector XY traces the imaginary part is
        /// plotted vertically and is stepped over the y-axis span. Unlike YStep, the result is
        /// never made relative.
        /// </summary>
        public double YImagStep(int count, bool isBigStep)
        {
            if (!IsYImag)
                return 0;

            double stepSize = ((Trace.YTop - Trace.YBottom) * (isBigStep ? BigStep : SmallStep));
            return MeasUtil.LimitMinMax(YImag + count * stepSize, Trace.YBottom, Trace.YTop);
        }

        /// <summary>
        /// True when the subclass reports X data, or when the trace is not vector XY.
        /// </summary>
        public bool IsXDataUnits
        {
            get { return IsXData || !Trace.IsVectorXY; }
        }

        public string XDataUnit
        {
            get { return Trace.ZUnit; }
        }


        /// <summary>
        /// Delta position along the x axis measured from the reference marker. When the marker is
        /// not relative, this is the plain axis value.
        /// </summary>
        public double XAxisRelative
        {
            get { return IsRelative ? (XAxis - MkrRef.XAxis) : XAxis; }
        }

        public static char DeltaChar = 'Δ';

        public double XRelative
        {
            get { return IsRelative ? X - MkrRef.X : X; }
        }

        public string XAxisUnit
        {
            get { return Trace.XAxisUnit; }
        }

        public string XUnit
        {
            get { return XDataUnit; }
        }

        /// <summary>
        /// Reads this marker's band-power result from the trace's custom display info.
        /// BandPowerUnit makes the same call and keeps only the unit.
        /// </summary>
        public double BandPower
        {
            get
            {
                double p;
                string u;
                CustomInfo.BndPwrResultAt((short)_index0, out p, out u);
                return p;
            }
        }

        public string BandPowerUnit
        {
            get
            {
                double p;
                string u;
                CustomInfo.BndPwrResultAt((short)_index0, out p, out u);
                return u;
            }
        }


        /// <summary>
        /// The getter first brings a stale position up to date. When band power is being calculated
        /// it returns that result and does not subtract the reference. Otherwise it subtracts the
        /// reference marker's YValue, so with a reference at -20 and this marker at -35 it returns
        /// -15. The setter always adds the reference back, so setting -10 stores YValue -30, and it
        /// does so even in band mode.
        /// </summary>
        public double YScpi
        {
            get
            {
                RefreshMarkerPosition();
                return IsBandCalculate ? BandPower : YValue - (IsRelative ? MkrRef.YValue : 0);
            }
            set
            {
                YValue = value + (IsRelative ? MkrRef.YValue : 0);
            }
        }

        public bool IsYImag
        {
            get { return Trace.IsVectorXY; }
        }

        public string YUnit
        {
            get { return Trace.YAxisUnit; }
        }

        public string YScpiUnit
        {
            get
            {
                return IsBandCalculate ? BandPowerUnit : YUnit;
            }
        }

        /// <summary>
        /// A relative marker on a magnitude axis reports "x". A relative dB-family unit collapses
        /// to "dB", so "dBm" becomes "dB" through a case-insensitive test. Other units pass through
        /// unchanged.
        /// </summary>
        public string YRelativeUnit
        {
            get
            {
                if (!IsRelative)
                    return YUnit;

                if (IsYMag)
                    return "x";

                // cdma data sheet : dBm/relative dB
                return (YUnit.ToUpper().StartsWith("DB")) ? "dB" : YUnit;
            }
        }

        /// <summary>
        /// A trace with more than one Z point has a Z dimension.
        /// </summary>
        public bool IsZ
        {
            get { return Trace.ZPoints > 1; }
        }

        public double ZRelative
        {
            get { return IsRelative ? Z - MkrRef.Z : Z; }
        }

        /// <summary>
        /// Removes RawXOffset. When a gap exists and the value is at or past the gap start,
        /// allowing a tolerance of one hundredth of RawXDelta, it then also removes the gap width
        /// and clamps the result to the gap start. Example with offset 100, gap start 50, width 20,
        /// delta 1: 180 becomes 80, then 60; 160 becomes 60, then 40, clamped to 50; 140 becomes
        /// 40, which is below 49.99, so it stays 40.
        /// </summary>
        public double XAbsToRel(double value)
        {
            value -= RawXOffset;
            if (RawXGapWidth > 0 && value + SmallStep * RawXDelta >= RawXGapStart)
            {
                value -= RawXGapWidth;
                if (value < RawXGapStart)
                    value = RawXGapStart;
            }
            return value;
        }

        /// <summary>
        /// The inverse of XAbsToRel for values outside the clamped region. With the same numbers,
        /// 60 reaches the gap start, so it becomes 80 and then 180, and 40 stays 40 and becomes
        /// 140.
        /// </summary>
        public double XRelToAbs(double value)
        {
            if (RawXGapWidth > 0 && value + SmallStep * RawXDelta >= RawXGapStart)
            {
                value += RawXGapWidth;
            }
            return value + RawXOffset;
        }

        public string ZUnit
        {
            get { return Trace.ZAxisUnit; }
        }

        public bool IsBandVisible
        {
            get { return CustomInfo.get_BndPwrVisibleAt((short)_index0); }
        }

        /// <summary>
        /// If IsRelative, marker must check whether ref marker calc band power.
        /// </summary>
        public bool IsBandCalculate
        {
            get { return IsBandVisible || (IsRelative && MkrRef.IsBandVisible); }
        }

        /// <summary>
        /// Subtracts the conversion of 0 from the conversion of the value, which removes whatever
        /// the conversion yields at zero. ZDiffExternal does the same, passing NaN for its two
        /// extra arguments.
        /// </summary>
        protected double ZDiffInternal(double value)
        {
            return Trace.ZInternal(value) - Trace.ZInternal(0);
        }

        protected double ZDiffExternal(double value)
        {
            return Trace.ZExternal(value, Double.NaN, Double.NaN) - Trace.ZExternal(0, Double.NaN, Double.NaN);
        }

        /// <summary>
        /// Brings the display formatting of this marker's dictionary entries into line with the
        /// current trace units. Each block runs only when the stored suffix differs from the
        /// current unit, so repeating the call with unchanged units changes nothing. Every lookup
        /// is dereferenced directly, so each name must resolve to a double-parameter array.
        /// </summary>
        public void UpdateUnits()
        {
            IDataDictionary data = _meas.DataDictionary;

            IDoubleParameterArray x = data[NameStringMarker.MarkerX] as IDoubleParameterArray;
            IDoubleParameterArray xScpi = data[NameStringMarker.MarkerXScpi] as IDoubleParameterArray;
            IDoubleParameterArray y = data[NameStringMarker.MarkerY] as IDoubleParameterArray;
            IDoubleParameterArray yImag = data[NameStringMarker.MarkerYImag] as IDoubleParameterArray;
            IDoubleParameterArray z = data[NameStringMarker.MarkerZ] as IDoubleParameterArray;
            IDoubleParameterArray zScpi = data[NameStringMarker.MarkerZScpi] as IDoubleParameterArray;
            IDoubleParameterArray span = data[NameStringMarker.MarkerBandSpan] as IDoubleParameterArray;
            IDoubleParameterArray left = data[NameStringMarker.MarkerBandLeft] as IDoubleParameterArray;
            IDoubleParameterArray right = data[NameStringMarker.MarkerBandRight] as IDoubleParameterArray;

            IDoubleParameter xData = x[_index0];
            IDoubleParameter xNormal = xScpi[_index0];
            IDoubleParameter yData = y[_index0];
            IDoubleParameter yiData = yImag[_index0];
            IDoubleParameter zData = z[_index0];
            IDoubleParameter zNormal = zScpi[_index0];
            IDoubleParameter spanData = span[_index0];
            IDoubleParameter leftData = left[_index0];
            IDoubleParameter rightData = right[_index0];

            // The band span, left and right entries share the X unit. They are reformatted both
            // here and in the XScpi block below, and when both suffixes are stale they are set
            // twice to the same result.
            if (xData.FormattedValueSuffix != XUnit)
            {
                xData.FormattedValueSuffix = XUnit;
                spanData.FormattedValueSuffix = XUnit;
                leftData.FormattedValueSuffix = XUnit;
                rightData.FormattedValueSuffix = XUnit;

                // need to refresh all the dependent parameters with new format string.
                if (IsSelected)
                {
                    xData.FormatString = "{0:F1}"; // For ConnectedState.ValueChanged     
                    spanData.FormatString = "{0:F1}";
                    leftData.FormatString = "{0:F1}";
                    rightData.FormatString = "{0:F1}";
                }

                // Unit-specific formatting: "s" gets A4 with Complex(4, 10), "Hz" gets A11 with
                // Complex(11, 0), and any other unit gets F4 with Relative(4).
                switch (XUnit)
                {
                    case "s":
                        xData.FormatString = "{0:A4}";
                        xData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        spanData.FormatString = "{0:A4}";
                        spanData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        leftData.FormatString = "{0:A4}";
                        leftData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        rightData.FormatString = "{0:A4}";
                        rightData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        break;
                    case "Hz":
                        xData.FormatString = "{0:A11}";
                        xData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        spanData.FormatString = "{0:A11}";
                        spanData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        leftData.FormatString = "{0:A11}";
                        leftData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        rightData.FormatString = "{0:A11}";
                        rightData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        break;
                    default:
                        xData.FormatString = "{0:F4}";
                        xData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        spanData.FormatString = "{0:F4}";
                        spanData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        leftData.FormatString = "{0:F4}";
                        leftData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        rightData.FormatString = "{0:F4}";
                        rightData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        break;
                }
            }

            if (xNormal.FormattedValueSuffix != XUnit)
            {
                xNormal.FormattedValueSuffix = XUnit;
                spanData.FormattedValueSuffix = XUnit;
                leftData.FormattedValueSuffix = XUnit;
                rightData.FormattedValueSuffix = XUnit;

                // need to refresh all the dependent parameters with new format string.
                if (IsSelected)
                {
                    xNormal.FormatString = "{0:F1}"; // For ConnectedState.ValueChanged     
                    spanData.FormatString = "{0:F1}";
                    leftData.FormatString = "{0:F1}";
                    rightData.FormatString = "{0:F1}";
                }

                switch (XUnit)
                {
                    case "s":
                        xNormal.FormatString = "{0:A4}";
                        xNormal.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        spanData.FormatString = "{0:A4}";
                        spanData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        leftData.FormatString = "{0:A4}";
                        leftData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        rightData.FormatString = "{0:A4}";
                        rightData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                        break;
                    case "Hz":
                        xNormal.FormatString = "{0:A11}";
                        xNormal.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        spanData.FormatString = "{0:A11}";
                        spanData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        leftData.FormatString = "{0:A11}";
                        leftData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        rightData.FormatString = "{0:A11}";
                        rightData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
                        break;
                    default:
                        xNormal.FormatString = "{0:F4}";
                        xNormal.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        spanData.FormatString = "{0:F4}";
                        spanData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        leftData.FormatString = "{0:F4}";
                        leftData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        rightData.FormatString = "{0:F4}";
                        rightData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                        break;
                }
            }

            if (yData.FormattedValueSuffix != YUnit)
            {
                yData.FormattedValueSuffix = YUnit;

                 // need to refresh all the dependent parameters with new format string.
                if (IsSelected)
                {
                    yData.FormatString = "{0:F1}"; // For ConnectedState.ValueChanged     
                }

                // Units starting with "dB" (a case-sensitive test here) and "deg" use fixed F4
                // with Relative(4). All other Y units use A4 with Complex(4, 10). The
                // imaginary-part block below applies the same rule.
                if ((YUnit.StartsWith("dB") || YUnit == "deg"))
                {
                    yData.FormatString = "{0:F4}";
                    yData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                }
                else
                {
                    yData.FormatString = "{0:A4}";
                    yData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                }    
            }

            if (yiData.FormattedValueSuffix != YUnit)
            {
                yiData.FormattedValueSuffix = YUnit;

                 // need to refresh all the dependent parameters with new format string.
                if (IsSelected)
                {
                    yiData.FormatString = "{0:F1}"; // For ConnectedState.ValueChanged     
                }

                if ((YUnit.StartsWith("dB") || YUnit == "deg"))
                {
                    yiData.FormatString = "{0:F4}";
                    yiData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
                }
                else
                {
                    yiData.FormatString = "{0:A4}";
                    yiData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(4, 10);
                }    
            }

            // Z and Z SCPI use F4 with Relative(4) whatever the unit is, and only the suffix
            // depends on ZUnit.
            if (zData.FormattedValueSuffix != ZUnit)
            {
                zData.FormattedValueSuffix = ZUnit;

                // need to refresh all the dependent parameters with new format string.
                if (IsSelected)
                {
                    zData.FormatString = "{0:F1}"; // For ConnectedState.ValueChanged     
                }

                zData.FormatString = "{0:F4}";
                zData.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
            }

            if (zNormal.FormattedValueSuffix != ZUnit)
            {
                zNormal.FormattedValueSuffix = ZUnit;

                // need to refresh all the dependent parameters with new format string.
                if (IsSelected)
                {
                    zNormal.FormatString = "{0:F1}"; // For ConnectedState.ValueChanged     
                }

                zNormal.FormatString = "{0:F4}";
                zNormal.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(4);
            }
        }

        /// <summary>
        /// A band type set on the marker itself takes precedence. Otherwise only a delta marker
        /// inherits one, from its reference marker. RefValue is one-based, so a reference of 2
        /// reads Markers[1]. If that reference marker is off, the result is Off.
        /// </summary>
        public MarkerBandType CalcBandTypeValue
        {
            get
            {
                // If band type is set, use it.
                MarkerBandType value = BandTypeValue;
                if (value != MarkerBandType.Off) return value;

                // if marker is normal, marker is off.
                if (ModeValue != MarkerMode.Delta) return MarkerBandType.Off;

                // if marker is off, marker should ask to ref marker.
                IMarkerView mkr = _meas.Markers[RefValue - 1];
                if (mkr.ModeValue == MarkerMode.Off) 
                    return MarkerBandType.Off;
                return mkr.BandTypeValue;
            }
        }
   
        /// <summary>
        /// The typed accessors below read and write this marker's dictionary element. These
        /// elements hold the marker state, and a write raises the ValueChanged handlers wired by
        /// ConnectEvents. Each cast must match the parameter type registered under the name, or the
        /// access fails with a null dereference.
        /// </summary>
        public int RefValue
        {
            get { return (State(NameStringMarker.MarkerRef) as IIntParameter).Value; }
            set { (State(NameStringMarker.MarkerRef) as IIntParameter).Value = value; }
        }

        public int TraceNumValue
        {
            get { return (State(NameStringMarker.MarkerTraceNum) as IIntParameter).Value; }
            set { (State(NameStringMarker.MarkerTraceNum) as IIntParameter).Value = value; }
        }

        public MarkerMode ModeValue
        {
            get { return (MarkerMode)(State(NameStringMarker.MarkerMode) as IEnumParameter).Value; }
            set { (State(NameStringMarker.MarkerMode) as IEnumParameter).Value = value; }
        }

        public MarkerPolar PolarValue
        {
            get { return (MarkerPolar)(State(NameStringMarker.MarkerPolar) as IEnumParameter).Value; }
            set { (State(NameStringMarker.MarkerPolar) as IEnumParameter).Value = value; }
        }

        public double XValue
        {
            get { return (State(NameStringMarker.MarkerX) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerX) as IDoubleParameter).Value = value; }
        }

        public double XScpiValue
        {
            get { return (State(NameStringMarker.MarkerXScpi) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerXScpi) as IDoubleParameter).Value = value; }
        }

        public double YValue
        {
            get { return (State(NameStringMarker.MarkerY) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerY) as IDoubleParameter).Value = value; }
        }

        public double YImagValue
        {
            get { return (State(NameStringMarker.MarkerYImag) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerYImag) as IDoubleParameter).Value = value; }
        }

        public double ZValue
        {
            get { return (State(NameStringMarker.MarkerZ) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerZ) as IDoubleParameter).Value = value; }
        }

        public double ZScpiValue
        {
            get { return (State(NameStringMarker.MarkerZScpi) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerZScpi) as IDoubleParameter).Value = value; }
        }

        public bool TrackPeakValue
        {
            get { return (State(NameStringMarker.MarkerTrackPeak) as IBooleanParameter).Value; }
            set { (State(NameStringMarker.MarkerTrackPeak) as IBooleanParameter).Value = value; }

        }

        public bool CountValue
        {
            get { return (State(NameStringMarker.MarkerCount) as IBooleanParameter).Value; }
            set { (State(NameStringMarker.MarkerCount) as IBooleanParameter).Value = value; }

        }

        public MarkerBandType BandTypeValue
        {
            get { return (MarkerBandType)(State(NameStringMarker.MarkerBandType) as IEnumParameter).Value; }
            set { (State(NameStringMarker.MarkerBandType) as IEnumParameter).Value = value; }
        }

        public MarkerBandCalc BandPowerCalcValue
        {
            get { return (MarkerBandCalc)(State(NameStringMarker.MarkerBandPowerCalc) as IEnumParameter).Value; }
            set { (State(NameStringMarker.MarkerBandPowerCalc) as IEnumParameter).Value = value; }
        }

        public MarkerBandCalc BandDensityCalcValue
        {
            get { return (MarkerBandCalc)(State(NameStringMarker.MarkerBandDensityCalc) as IEnumParameter).Value; }
            set { (State(NameStringMarker.MarkerBandDensityCalc) as IEnumParameter).Value = value; }
        }

        public double BandSpanValue
        {
            get { return (State(NameStringMarker.MarkerBandSpan) as IDoubleParameter).Value; }
            set { (State(NameStringMarker.MarkerBandSpan) as IDoubleParameter).Value = value; }
        }

        /// <summary>
        /// When a marker is switched on from Off, it is placed on the active trace, converting the
        /// zero-based ActiveTrace to the one-based trace number. Its X is set to the middle of
        /// XLeft and XRight, so 0 to 10 MHz puts it at 5 MHz. The positioning writes come before
        /// UpdateMarker, so any handlers they raise run first.
        /// </summary>
        private void MarkerMode_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;
            if ((MarkerMode)((IEnumParameter)sender).PreviousValue == MarkerMode.Off)
            {
                TraceNumValue = _meas.Traces.ActiveTrace + 1;
                XValue = (Trace.XRight + Trace.XLeft) / 2.0;
            }
            UpdateMarker(false);
        }

        private void MarkerRef_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;
            UpdateMarker(false);
        }

        /// <summary>
        /// The new trace can have different units, so the marker is updated first and the display
        /// formats are then refreshed for the new trace.
        /// </summary>
        private void MarkerTraceNum_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            UpdateMarker(true);
            UpdateUnits();
        }

        /// <summary>
        /// This pushes X into the marker only while the trace is connected to its control. It then
        /// mirrors the value into XScpi as a delta from the reference X. With a reference at 1 MHz,
        /// an XValue of 1.5 MHz gives an XScpi of 0.5 MHz. The mirror is skipped when the change
        /// itself came from the XScpi handler.
        /// </summary>
        private void MarkerX_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange || !Trace.IsConnectedWithCtrl) return;
         
            // 1. update X;
            X = XValue;
            // 2. update XScpi
            if (_isXScpiUpdating) return;    
            XScpiValue= XValue - (IsRelative ? MkrRef.XValue : 0);           
        }

        /// <summary>
        /// This handler has no CanValueChange check, so a SCPI write is always translated into an
        /// absolute XValue. For example, 0.5 MHz plus a reference at 1 MHz gives 1.5 MHz. The flag
        /// stops the X handler from writing XScpi back during this assignment, and the X handler's
        /// own gate still decides whether the marker moves.
        /// </summary>
        private void MarkerXScpi_ValueChanged(object sender, EventArgs e)
        {  
            // make sure markerX and markerXScpi are updated at same time.
            if (_isXScpiUpdating || !Trace.IsConnectedWithCtrl) return;

            _isXScpiUpdating = true;
            XValue = XScpiValue + (IsRelative ? MkrRef.XValue : 0);
            _isXScpiUpdating = false;
        }

        private void MarkerY_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            Y = YValue;
        }

        private void MarkerYImag_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            YImag = YImagValue;
        }

        /// <summary>
        /// Mirrors MarkerX_ValueChanged, but it does not require the trace to be connected to its
        /// control.
        /// </summary>
        private void MarkerZ_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            // 1. Changed to actual Z.
            Z = ZValue;
            // 2. Update ZScpi.
            if (_isZScpiUpdating) return;
            ZScpiValue = ZValue - (IsRelative ? MkrRef.ZValue : 0);
        }

        /// <summary>
        /// Like the XScpi handler, this has no CanValueChange gate and converts the delta to an
        /// absolute ZValue under the re-entry flag.
        /// </summary>
        private void MarkerZScpi_ValueChanged(object sender, EventArgs e)
        {
            // make sure markerZ and markerZScpi are updated at same time.
            if (_isZScpiUpdating) return;

            _isZScpiUpdating = true;
            ZValue = ZScpiValue + (IsRelative ? MkrRef.ZValue : 0);
            _isZScpiUpdating = false;
        }

        /// <summary>
        /// Turning peak tracking on first switches an Off marker to Normal, which raises the mode
        /// handler and positions the marker. The tracking state is then applied. Turning it off
        /// leaves the mode as it is.
        /// </summary>
        private void MarkerTrackPeak_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            bool value = TrackPeakValue;
            if (value == true)
            {
                if (ModeValue == MarkerMode.Off)
                    ModeValue = MarkerMode.Normal;
            }
            IsTrackPeak = value;
        }

        private void MarkerCount_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            IsCount = CountValue;
        }

        private void MarkerPolar_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            PolarFormat = PolarValue;
        }

        /// <summary>
        /// BandType, PowerCalc, DensityCalc.
        /// Note that, when these value are changed, SetBandMode() is called.
        /// </summary>
        private void MarkerBand_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;
            SetBandMode(BandTypeValue, BandPowerCalcValue, BandDensityCalcValue);           
        }

        private void MarkerBandSpan_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            BandSpan = BandSpanValue;
        }
    }
}
