/*
 * Binds one VSA marker slot to the marker object at the same index on a WPF draw-engine graph
 * control. Properties read and write that graph marker, converting between the trace's external
 * units and the control's internal ones. Setters that move the marker wrap the change in the
 * marker set's CoupleSave and CoupleUpdate calls, and usually turn off track peak and force a full
 * refresh. UpdateMarker pushes the stored settings (mode, position, polar format, band) onto the
 * graph marker. UpdateMarkerPosition goes the other way, copying the live X, Y and Z back into the
 * stored values while holding the data lock. PointNearest and TryPointNearest snap bin indices to
 * bins with a populated segment, and XStep and ZStep use them to compute step targets.
 */
using System;
using BriroDor.Data;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using BriroDor.Display;
using System.Windows.Forms;
using System.Diagnostics;
using BriroDor.Common;
using BriroDor.Plugin;

using Color = System.Windows.Media.Color;
using BriroDor.Vsa;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Summary description for MarkerViewForm.
    /// </summary>
    public class MarkerViewForm : MarkerViewBase
    {
        /// <summary>
        /// Every member below reaches the graph's data, scale and markers through this cast, so the
        /// trace's control must be a DrawEngineCtl or the cast throws.
        /// </summary>
        private Graph.DrawEngine.Wpf.DrawEngineCtl Control
        {
            get { return (Graph.DrawEngine.Wpf.DrawEngineCtl)Trace.Control; }
        }

        /// <summary>
        /// The graph marker object, looked up by the zero-based _index0 in the control's marker
        /// collection.
        /// </summary>
        public override object MkrControl
        {
            get { return Control.CMarkers[_index0]; }
        }

        public override IMarkerView MkrRef
        {
            get
            {
                // Converts the graph marker's Reference to an int and subtracts one to index the
                // measurement's marker list, so reference 2 maps to Markers[1]. IsRelative tests
                // for BASE before any relative use of this.
                return _meas.Markers[(int)(((BriroDor.Graph.DrawEngine.Marker)MkrControl).Reference) - 1];
            }
        }

        //------------------------------------------------------------------------
        public MarkerViewForm(IVsaMeasurementBase app, int index0)
            : base(app, index0)
        {
        }

        //------------------------------------------------------------------------
        public override bool IsSelected
        {
            // The getter returns only the cached flag; the graph marker's look is changed only by
            // the setter.
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // The marker is recolored with the trace's selected or inactive ARGB color on
                // every set, whatever its shape.
                BriroDor.Graph.DrawEngine.Marker mkr = MkrControl as BriroDor.Graph.DrawEngine.Marker;
                mkr.Color = ColorArgbConverter.ToFormsColor(
                    value ? Trace.ColorSelectedMarkerArgb : Trace.ColorInactiveMarkerArgb);

                // VSA Marker is selected - show it is selected by making it a
                // "thick diamond" marker - VSA style
                switch (mkr.Shape)
                {
                    // Only diamond markers change thickness on selection, so CROSS, NARROW_DIAMOND
                    // and other shapes keep their shape and only change color.
                    case BriroDor.Graph.DrawEngine.MkrShapeType.DIAMOND:
                    case BriroDor.Graph.DrawEngine.MkrShapeType.THICK_DIAMOND:
                        mkr.Shape = value ?
                            BriroDor.Graph.DrawEngine.MkrShapeType.THICK_DIAMOND :
                            BriroDor.Graph.DrawEngine.MkrShapeType.DIAMOND;
                        break;
                }
            }
        }

        //------------------------------------------------------------------------
        public override bool IsVisible
        {
            // Visibility is read straight from the graph marker, not from a cached field.
            get { return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Visible; }
            set
            {
                // The visibility change is wrapped in coupling saves, and CoupleUpdate runs only
                // when the marker is being shown.
                _meas.Markers.CoupleSave();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Visible = value;
                _meas.Markers.CoupleSave();
                if (value)
                    _meas.Markers.CoupleUpdate(_index0, false);
            }
        }
        //------------------------------------------------------------------------
        public override MarkerPolar PolarFormat
        {
            get
            {
                // The polar format is a per-marker flag in CustomInfo: true means magnitude/phase,
                // and false falls through to real/imaginary.
                if (CustomInfo.get_MkrMagPhsAt((short)_index0))
                    return MarkerPolar.MagPhase;

                return MarkerPolar.RealImag;
            }
            set
            {
                CustomInfo.set_MkrMagPhsAt((short)_index0, value == MarkerPolar.MagPhase);
                // A full refresh redraws the readout in the newly chosen format.
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //------------------------------------------------------------------------
        public override bool IsTrackPeak
        {
            // The track-peak state lives on the graph marker itself.
            get { return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsTrackPeak; }
            set
            {
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsTrackPeak = value;
                // Turning track peak on jumps to the maximum at once through RawMoveTo. RawMoveTo,
                // unlike MoveTo, does not call TrackPeakOff, so the flag just set stays on.
                if (value)
                    RawMoveTo(Graph.DrawEngine.Wpf.MkrMoveType.MAXIMUM);
            }
        }

        //------------------------------------------------------------------------
        public override void InitializeMarker()
        {
            // Default VSA markers to normal settings
            BriroDor.Graph.DrawEngine.Marker mkr = MkrControl as BriroDor.Graph.DrawEngine.Marker;
            // Resets the marker to an absolute marker that snaps to data points.
            mkr.Reference = BriroDor.Graph.DrawEngine.MkrRefType.BASE;
            mkr.IsOnDataPoint = true;
            mkr.Text = "";
            // CROSS is not toggled by IsSelected, which only swaps between the two diamond shapes.
            mkr.Shape = BriroDor.Graph.DrawEngine.MkrShapeType.CROSS;
        }
        //-----------------------------------------------------------------------
        public override void UpdateMarkerPosition(int iTrace1)
        {
            // if the Refresh call below is allowed, it disables the marker!        
            if (!IsVisible || _traceNumValue != iTrace1)
                return;

            // If the XY trace from a file is being 'normalized', we might get an interruption that 
            // leads to an exception. Ignore.
            if (_meas != null && _meas.Traces != null && _meas.Traces.IsRestoring)
                return;

            // Ignore X property changes to prevent crash in call to
            // ControlForm.MoveTo due to recursive update of button related
            // cursor marker in tandem with updatePositions
            if (_isUpdating)
                return;

            // if there is no data, just return
            if (Control.CData.DataCount < 1)
                return;

            // Data val might be getting updated in another thread, just wait for that
            if (!System.Threading.Monitor.TryEnter(DataObject.SyncRoot))
            {
                // Another thread holds the data lock, so the position is marked dirty instead of
                // blocking, and the method returns without touching the stored values.
                _isMarkerPositionDirty = true;
                return;
            }

            // The finally block releases the lock, which is only reached after TryEnter succeeded,
            // and clears _isRefreshing even if a getter throws.
            try
            {
                // Stays true for the whole copy so other code can tell these writes come from a
                // refresh and not from the user.
                _isRefreshing = true;
                _isMarkerPositionDirty = false;

                // Each stored value is written only when it differs, to avoid raising change
                // notifications for values that did not move.
                if (YValue != Y) YValue = Y;
                if (IsYImag && YImagValue != YImag) YImagValue = YImag;

                // XScpi holds X minus the reference marker's X in relative mode; for example, X
                // 1000 with reference X 400 gives 600.
                if (XValue != X) XValue = X;
                // set up the scpi value separately so we can prevent a property changed from propagating infinite loops
                double xScpi = X - (IsRelative ? MkrRef.X : 0);
                if (XScpiValue != xScpi)
                {
                    // _isXScpiUpdating is set only around this single assignment.
                    _isXScpiUpdating = true;
                    XScpiValue = xScpi;
                    _isXScpiUpdating = false;
                }

                // Z values are copied only for traces with a Z axis, using the same relative
                // subtraction and guard flag as X.
                if (IsZ)
                {
                    if (ZValue != Z) ZValue = Z;
                    // set up the scpi value separately so we can prevent a property changed from propagating infinite loops
                    double zScpi = Z - (IsRelative ? MkrRef.Z : 0);
                    if (ZScpiValue != zScpi)
                    {
                        _isZScpiUpdating = true;
                        ZScpiValue = zScpi;
                        _isZScpiUpdating = false;
                    }
                }

                // The band span is pulled from the control only while band calculation is active.
                if (IsBandCalculate)
                    BandSpanValue = BandSpan;

                // Listeners are notified after all stored values are current and before the
                // track-peak parameter is synced.
                FireOnUpdateMarkerPosition();

                // Brings the track-peak state parameter in line with the graph marker; the
                // parameter is assumed to exist and to be an IBooleanParameter.
                IBooleanParameter tracker = State(NameStringMarker.MarkerTrackPeak) as IBooleanParameter;
                if (tracker.Value != IsTrackPeak)
                    tracker.Value = IsTrackPeak;
            }
            finally
            {
                _isRefreshing = false;
                // Allow other concurrent threads to access.
                System.Threading.Monitor.Exit(DataObject.SyncRoot);
            }
        }

        //------------------------------------------------------------------------
        protected override bool IsYMag
        {
            get
            {
                // Only the two slot magnitude coordinate types count as magnitude, which makes
                // YRelative return a ratio instead of a difference.
                BriroDor.Graph.DrawEngine.YCoordType yType = Control.CScale.YCoordinate;
                return yType == BriroDor.Graph.DrawEngine.YCoordType.MAG_TIMESLOT
                    || yType == BriroDor.Graph.DrawEngine.YCoordType.MAG_MODSLOT;
            }
        }

        //------------------------------------------------------------------------
        public override bool IsRelative
        {
            // A marker is relative only when it references another marker and that marker is
            // visible; a hidden reference makes readings absolute.
            get
            {
                // a marker referenced to the base is not relative
                if (((BriroDor.Graph.DrawEngine.Marker)MkrControl).Reference == BriroDor.Graph.DrawEngine.MkrRefType.BASE)
                    return false;
                // MkrRef is indexed only after the BASE check above has passed.
                if (!MkrRef.IsVisible)
                    return false;

                return true;
            }
        }

        //------------------------------------------------------------------------
        protected override int TryPointNearest(int iBin, int nIncr, int iMin, int iMax)
        {
            // Keeps the unclamped input so the zero-increment case can return it unchanged.
            int bin0 = iBin;

            // With a single Z point per slice, or no usable upper bound, no search is done and the
            // input comes back as is.
            if (Trace.ZPoints <= 1 || iMax <= 0)
                return iBin;

            // Clamps the start bin to [iMin, iMax].
            iBin = MeasUtil.LimitMinMax(iBin, iMin, iMax);
            int iTest = 0;

            // do some checking to make sure we dont go past range
            // min or max
            if (nIncr < 0)
                iTest = iMin;
            else if (nIncr > 0)
                iTest = iMax;
            else
            {
                // With no direction, only the clamped bin is tested: the original input comes back
                // if it has a populated segment, otherwise -1.
                if (Control.CData.SegAt(iBin) > 0)
                    return bin0;        // not moving where I was
                else
                    return -1;
            }

            // Backs up one step so the loop's first increment tests the clamped bin itself.
            iBin -= nIncr;
            bool done = false;
            while (!done)
            {
                // Walks in the given direction until a bin with a positive segment is found. For
                // example, iBin 5, step +1, iMax 8, with bins 5–6 empty and 7 populated, returns
                // 7.
                iBin += nIncr;
                if (Control.CData.SegAt(iBin) > 0)
                    return iBin;
                // The bound is checked after the bin test, so the boundary bin itself is examined
                // before the search ends with -1.
                if (nIncr >= 0)
                    done = iBin >= iMax;
                else
                    done = iBin <= iMin;
            }
            return -1;
        }

        //------------------------------------------------------------------------
        protected override int DataCount
        {
            get
            {
                // Raw point count from the control's data object.
                int dataCount = Control.CData.DataCount;

                // Dual-Y scales count twice the data points, which widens the default search range
                // used by PointNearest.
                if (Control.CScale.CInfo.IsDualY)
                    dataCount *= 2;

                return dataCount;
            }
        }

        //------------------------------------------------------------------------
        public override int PointNearest(int iBin, int nIncr, int iMin, int iMax)
        {
            // Single-point Z slices or empty data skip snapping entirely.
            if (Trace.ZPoints <= 1 || DataCount <= 0)
                return iBin;

            // Negative bounds mean "no limit"; for example, DataCount 100 with iMax -1 becomes the
            // range 0..99.
            if (iMin < 0) iMin = 0;
            if (iMax < 0) iMax = DataCount - 1;

            // if nIncr == 0: examine current point first and if OK return it.
            // Otherwise we find bins above and below and go to closest one.           
            if (nIncr == 0)
            {
                // The current bin is kept if its segment is populated.
                if (Control.CData.SegAt(iBin) > 0)
                    return iBin;

                // closest bin will be the closest of plus or minus
                int binPlus = TryPointNearest(iBin, nIncr + 1, iMin, iMax);
                // Searches both directions. For example, from iBin 10, +1 finding 13 and -1
                // finding 8 gives distances 3 and 2, so 8 is chosen.
                int binMinus = TryPointNearest(iBin, nIncr - 1, iMin, iMax);

                // Ties go to the higher bin; a side that found nothing returns -1, so the side
                // that found a bin wins.
                if (binMinus < 0) return binPlus;
                if (binPlus < 0) return binMinus;
                return Math.Abs(binPlus - iBin) <= Math.Abs(binMinus - iBin) ? binPlus : binMinus;
            }

            // For stepping, try in the indicated direction first and only
            // look for opposite direction if we don't find one in current
            // direction
            int binStep = TryPointNearest(iBin, nIncr, iMin, iMax);
            // A hit in the requested direction is used without looking the other way.
            if (binStep >= 0)
                return binStep;

            // we moved one step and went too far, if we have a bin go back
            // there
            if (Control.CData.SegAt(iBin) > 0)
                return iBin;

            // we stepped one and went one too far. Not necessarily at the
            // end of the trace. somewhere in the middle...
            binStep = TryPointNearest(iBin, -nIncr, iMin, iMax);

            // if we don't find any bin just stay where we are.
            if (binStep < 0)
                return iBin;
            else
                return binStep;
        }

        //------------------------------------------------------------------------
        public override void SetPixValue(int xPix, int yPix)
        {
            // All pixel-to-point conversions below use segment 0.
            int segment = 0;
            TallalorTrace.ScaleConvert cConvert = Control.CScale.CConvert;

            // When the draw layer is hidden, the custom XY pixel-to-point mapping picks the point.
            if (!Control.CDraw.Visible)
            {
                int pt1 = Custom.get_XYPixToPnt(xPix, yPix);
                // Placing a marker by pixel turns an off marker on as Normal, here and in every
                // branch below.
                if (ModeValue == MarkerMode.Off)
                    ModeValue = MarkerMode.Normal;
                Point = pt1;
            }
            else if (Trace.IsMkrXY)        // xy trace, just set the point
            {
                // XY traces map the pixel pair directly to a point.
                int pt1 = cConvert.PntAtXYPix(new System.Drawing.Point(xPix, yPix), segment);
                if (ModeValue == MarkerMode.Off)
                    ModeValue = MarkerMode.Normal;
                Point = pt1;
            }
            else if (Trace.IsDataMinMax)    // this is the "raw data" trace - no interpolation
            {
                // Raw min/max data: the pixel's Y is compared with the Y of the mapped point and
                // of the next point, and the closer one is taken. For example, pixel Y -20, point
                // Y -30 and next Y -22 advance to the next point.
                int pt1 = cConvert.PntAtXYPix(new System.Drawing.Point(xPix, yPix), segment);
                double yVal = cConvert.YAtPix(yPix);
                double yVal2 = cConvert.YAtPnt(pt1, segment);

                double yValPlusOne = cConvert.YAtPnt(pt1 + 1, segment);
                if (Math.Abs(yVal2 - yVal) > Math.Abs(yValPlusOne - yVal))
                    pt1++;
                if (ModeValue == MarkerMode.Off)
                    ModeValue = MarkerMode.Normal;
                Point = pt1;
            }
            else if (Control.CScale.CInfo.IsDualY)
            {
                // Dual-Y scales also map the pixel pair straight to a point.
                int pt1 = cConvert.PntAtXYPix(new System.Drawing.Point(xPix, yPix), segment);
                if (ModeValue == MarkerMode.Off)
                    ModeValue = MarkerMode.Normal;
                Point = pt1;
            }
            else
            {
                // Other traces convert the pixel to an X value and assign it through X, which
                // routes to XData or XAxis depending on IsOnDataPoint.
                double xVal = cConvert.XAtPix(xPix);
                if (ModeValue == MarkerMode.Off)
                    ModeValue = MarkerMode.Normal;
                X = Trace.ZExternal(xVal);
            }

            // Band markers need a full redraw so the band follows the new position.
            if (IsBandVisible)
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
        }

        //----------------------------------------------------------------------------
        public override void MoveTo(object mkrMove)
        {
            // turn off track peak for all markers ("particular" is in
            // anticipation of 87 having a track peak per marker setting)
            TrackPeakOff();
            // MoveTo is the user-facing move and clears track peak first; RawMoveTo is the variant
            // that keeps it.
            RawMoveTo(mkrMove);
        }
        //----------------------------------------------------------------------------
        public override void RawMoveTo(object mkrMove)
        {
            // Moving an off marker switches it to Normal before the graph move.
            if (ModeValue == MarkerMode.Off)
                ModeValue = MarkerMode.Normal;
            // mkrMove must be a boxed MkrMoveType or the cast in the next line throws; the move is
            // wrapped in coupling save and update.
            _meas.Markers.CoupleSave();
            ((BriroDor.Graph.DrawEngine.Marker)MkrControl).MoveTo((Graph.DrawEngine.Wpf.MkrMoveType)mkrMove);
            _meas.Markers.CoupleUpdate(_index0, false);

            if (IsBandVisible)
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
        }

        //----------------------------------------------------------------------------
        public override void SetBandMode(MarkerBandType bandType,
            MarkerBandCalc powerCalc, MarkerBandCalc densityCalc)
        {
            // Stays 0 for any band type not listed below, and that value is still written when the
            // band is visible.
            FenbeBexDisplayLib.VsaBandPowerType pwrType = 0;
            bool pwrVisible = true;

            switch (bandType)
            {
                // Standard calculation selects plain power, and any other calculation selects
                // ACPR.
                case MarkerBandType.BandPower:
                    pwrType = (powerCalc == MarkerBandCalc.Standard) ?
                        FenbeBexDisplayLib.VsaBandPowerType.Power :
                        FenbeBexDisplayLib.VsaBandPowerType.ACPR;
                    break;

                case MarkerBandType.BandDensity:
                    // Density follows the same rule: Standard selects standard density, anything
                    // else selects ACPR density.
                    pwrType = (densityCalc == MarkerBandCalc.Standard) ?
                        FenbeBexDisplayLib.VsaBandPowerType.DensityStandard :
                        FenbeBexDisplayLib.VsaBandPowerType.DensityACPR;
                    break;

                case MarkerBandType.Off:
                    // Off is the only case that hides the band.
                    pwrVisible = false;
                    break;
            }

            if (pwrVisible)
            {
                // The power type is written only when the band is shown; turning the band off
                // keeps the previous type.
                CustomInfo.set_BndPwrTypeAt((short)_index0, pwrType);

                // if span is currently empty, set it to some reasonable value
                double span = BandSpanValue;
                // A negative span, or a zero span on a hidden band, is replaced by one twentieth
                // of the visible X axis; for example, an axis from 0 to 1e6 gives 50000.
                if (span < 0 || (span == 0 && !IsBandVisible))
                {
                    ITraceView trc = (ITraceView)Trace;
                    double x0 = trc.XAxisLeft;
                    double x1 = trc.XAxisRight;
                    BandSpanValue = (x1 - x0) / 20;
                }
            }

            // Visibility is written last, after type and span, and a full refresh follows.
            CustomInfo.set_BndPwrVisibleAt((short)_index0, pwrVisible);
            Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
        }

        //----------------------------------------------------------------------------
        public override double BandSpan
        {
            // The span is stored per marker in CustomInfo in internal units and converted with the
            // Z difference conversions in both directions.
            get { return (double)ZDiffExternal(CustomInfo.get_BndPwrSpanAt((short)_index0)); }
            set
            {
                CustomInfo.set_BndPwrSpanAt((short)_index0, ZDiffInternal(value));
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //----------------------------------------------------------------------------
        public override void UpdateMarker(bool checkOtherTraces)
        {
            // Caches the one-based trace number that UpdateMarkerPosition compares against.
            _traceNumValue = TraceNumValue;

            // Nothing is pushed to a trace that is not connected to its control.
            if (!Trace.IsConnectedWithCtrl)
                return;

            BriroDor.Graph.DrawEngine.Marker mkr = MkrControl as BriroDor.Graph.DrawEngine.Marker;

            // turn off markers on other traces displaying the same marker
            if (checkOtherTraces)
            {
                // Converts the one-based trace number to a zero-based index into the trace list.
                int traceNum = _traceNumValue - 1;
                for (int i = 0; i < _meas.Traces.Length; i++)
                {
                    // The same marker index is hidden on every other trace, so it shows on one
                    // trace at a time.
                    if (i != traceNum)
                    {
                        ((TraceViewForm)_meas.Traces[i]).ControlForm.CMarkers[_index0].Visible = false;

                        // we also need to stop a marker counter
                        FenbeBexStepsLib.ICounter counter = Trace.Step as FenbeBexStepsLib.ICounter;
                        // A counter on this trace's step that tracks this marker is disabled; the
                        // step is assumed to implement ICounter.
                        if (counter.CounterEnable && counter.CounterMarker == _index0)
                            counter.CounterEnable = false;
                    }
                }
            }

            // Remembered so a marker that only now becomes visible gets a forced refresh below.
            bool wasVisible = mkr.Visible;
            // Note: setting Visible to TRUE is dangerous within some routines
            // in particular the RefreshScan route from the data worker thread
            // because a leftover event goes to the button, which dereferences a
            // null object and crashes us. Eliminated this in 3.81
            mkr.Visible = (ModeValue != MarkerMode.Off);

            // Any mode not listed (such as Off) leaves reference, shape and text as they were.
            switch (ModeValue)
            {
                case MarkerMode.Normal:
                    // A Normal marker is absolute; an existing thick diamond is kept so the
                    // selection highlight survives.
                    mkr.Reference = BriroDor.Graph.DrawEngine.MkrRefType.BASE;
                    if (mkr.Shape != BriroDor.Graph.DrawEngine.MkrShapeType.THICK_DIAMOND &&
                        mkr.Shape != BriroDor.Graph.DrawEngine.MkrShapeType.DIAMOND)
                    {
                        mkr.Shape = BriroDor.Graph.DrawEngine.MkrShapeType.DIAMOND;
                    }
                    mkr.IsOnDataPoint = true;
                    mkr.Text = (_index0 + 1).ToString();
                    break;

                case MarkerMode.Fixed:
                    // A Fixed marker is absolute and free-positioned (not on a data point), drawn
                    // as a narrow diamond.
                    mkr.Reference = BriroDor.Graph.DrawEngine.MkrRefType.BASE;
                    mkr.Shape = BriroDor.Graph.DrawEngine.MkrShapeType.NARROW_DIAMOND;
                    mkr.IsOnDataPoint = false;
                    mkr.Text = (_index0 + 1).ToString();
                    break;

                case MarkerMode.Delta:
                    // Delta mode references the marker numbered RefValue, and the text becomes for
                    // example "1", DeltaChar, "2" for marker index 0 referenced to marker 2.
                    mkr.Reference = (BriroDor.Graph.DrawEngine.MkrRefType)(1 + (RefValue - 1));
                    if (mkr.Shape != BriroDor.Graph.DrawEngine.MkrShapeType.THICK_DIAMOND &&
                        mkr.Shape != BriroDor.Graph.DrawEngine.MkrShapeType.DIAMOND)
                    {
                        mkr.Shape = BriroDor.Graph.DrawEngine.MkrShapeType.DIAMOND;
                    }
                    mkr.IsOnDataPoint = true;
                    mkr.Text = (
                        (_index0 + 1).ToString() +
                        DeltaChar +
                        RefValue.ToString());
                    break;
            }

            // make the "X" parameter name indicate it is relative or not.
            IDoubleParameter xProp = State(NameStringMarker.MarkerX) as IDoubleParameter;
            // The SCPI X parameter takes the X display name, with DeltaChar appended in Delta
            // mode.
            IDoubleParameter xScpiProp = State(NameStringMarker.MarkerXScpi) as IDoubleParameter;
            string nameStr = xProp.DisplayName;
            if (ModeValue == MarkerMode.Delta)
                nameStr += " " + DeltaChar;
            xScpiProp.DisplayName = nameStr;
            // do the same for Z
            IDoubleParameter zProp = State(NameStringMarker.MarkerZ) as IDoubleParameter;
            IDoubleParameter zScpiProp = State(NameStringMarker.MarkerZScpi) as IDoubleParameter;
            // Same naming rule for the Z SCPI parameter.
            nameStr = zProp.DisplayName;
            if (ModeValue == MarkerMode.Delta)
                nameStr += " " + DeltaChar;
            zScpiProp.DisplayName = nameStr;

            // SelectedMarkerValue is one-based, so index 0 is selected when it equals 1.
            IsSelected = _meas.Markers.SelectedMarkerValue == _index0 + 1;

            // Force the refresh if the marker is newly visible.
            if (mkr.Visible && !wasVisible)
            {
                // UpdateMarkerPosition returns early while _isUpdating is set, so this refresh
                // does not write the graph's position back into the stored values.
                _isUpdating = true;
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
                _isUpdating = false;
            }

            // Force position stuff FIRST
            Y = YValue;
            YImag = YImagValue;
            X = XValue;
            Z = ZValue;
            PolarFormat = PolarValue;
            IsTrackPeak = TrackPeakValue;

            IsCount = CountValue;
            // The span is applied before SetBandMode so its empty-span check sees the restored
            // value.
            BandSpan = BandSpanValue;
            SetBandMode(BandTypeValue, BandPowerCalcValue, BandDensityCalcValue);

            // Notified after every setting has been pushed to the graph.
            FireOnUpdateMarker();
        }

        //----------------------------------------------------------------------------
        public override double XStep(int count, bool isBigStep)
        {
            // Markers not in data units step along the axis instead.
            if (!IsXDataUnits)
                return XAxisStep(count, isBigStep);

            // if big step, multiplier is the number of full graph widths
            int bigStepInc = isBigStep ?
                (int)Math.Round((BigStep * (Trace.XRight - Trace.XLeft)) / Trace.XDelta)
                : 1;

            // Starts from the marker's point index, or from the point nearest its axis X when it
            // is not on a data point.
            int iNext = IsXData ? ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Position
                : Control.CScale.CConvert.PntAtX(Trace.XInternal(XAxis), 0);
            int iStart, iStop;
            iStart = iStop = -1;

            // With several Z points, the search is confined to the slice holding iNext; for
            // example, 64 points per slice and iNext 130 give slice 2 and range 128..min(191,
            // DataCount-1). Otherwise the -1 bounds fall back to PointNearest's defaults.
            if (Trace.ZPoints > 1)
            {
                int iZ0 = iNext / Trace.ZPoints;
                iStart = iZ0 * Trace.ZPoints;
                iStop = Math.Min(iStart + Trace.ZPoints - 1, DataCount - 1);
            }

            // A big step moves BigStep of the visible width in points; for example, BigStep 0.1,
            // width 1000 and XDelta 10 give 10 bins. A count of 0 searches upward.
            iNext = PointNearest(iNext + count * bigStepInc,            // bin num
                count >= 0 ? 1 : -1,  // incr toward dir
                iStart, iStop);        // range

            // The snapped point is converted back to an external X value.
            double xNext = (double)Trace.ZExternal(
                Control.CScale.CConvert.ZAtPnt(iNext, 0));

            // Relative markers return the step target as an offset from the reference marker.
            xNext -= (IsRelative ? MkrRef.X : 0);
            return xNext;
        }

        /// <summary>
        /// Returns -1 for free-positioned markers, which have no point index.
        /// </summary>
        public override int Point
        {
            get
            {
                if (!((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsOnDataPoint)
                    return -1;

                return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Position;
            }
            set
            {
                // Setting a point clears track peak, snaps the value with a zero increment and
                // wraps the change in coupling save and update.
                TrackPeakOff();

                _meas.Markers.CoupleSave();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Position = PointNearest(value, 0);
                _meas.Markers.CoupleUpdate(_index0, false);
            }
        }
        //----------------------------------------------------------------------------
        public override double ZStep(int count, bool isBigStep)
        {
            // Without a Z axis the current Z is returned, which is NaN in that case.
            if (!IsZ)
                return Z;

            double zStep = Trace.ZDelta;
            double z0 = Trace.ZFirst;
            // Number of Z slices, rounding a partial slice up with integer division; for example,
            // 130 points at 64 per slice gives 3.
            double nz = (Control.CData.DataCount + Trace.ZPoints - 1) / Trace.ZPoints;
            double z1 = z0 + zStep * (nz - 1);

            // A big step is BigStep of one slice's point count, rounded and never less than 1.
            int bigStepInc = isBigStep ?
                (int)Math.Round(Trace.ZPoints * BigStep)
                : 1;
            if (bigStepInc < 1) bigStepInc = 1;

            // Index of the current Z slice, rounded to the nearest one.
            int iz = (int)Math.Round((Z - z0) / zStep);

            double newz = z0 + (iz + count * bigStepInc) * zStep;
            // The target is clamped to the first and last slice. For example, z0 0, step 1 and 3
            // slices give z1 2, so Z 1 stepped by +5 becomes 2.
            double newz0 = MeasUtil.LimitMinMax(newz, z0, z1);

            // Relative markers return the target as an offset from the reference marker's Z.
            newz0 -= (IsRelative ? MkrRef.Z : 0);

            return newz0;
        }
        //----------------------------------------------------------------------------
        public override double XData
        {
            // Uses the trace's Z conversions between external and internal units in both
            // directions.
            get
            {
                return Trace.ZExternal(((BriroDor.Graph.DrawEngine.Marker)MkrControl).Z);
            }
            set
            {
                // Need this because MkrPos can be a Nan like when marking mark or it is just
                // the incorrect position value when measuring peak search manually
                if (Double.IsNaN((Double)value))
                    value = 0;

                // Setting the data X clears track peak, wraps the move in coupling save and
                // update, and refreshes.
                TrackPeakOff();

                _meas.Markers.CoupleSave();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).X = Trace.ZInternal(value);
                _meas.Markers.CoupleUpdate(_index0, false);
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //------------------------------------------------------------------------
        public override double XDataResolution
        {
            get
            {
                // Symbol and chip units step one point per symbol fraction; for example, 4 points
                // per symbol gives 0.25, and a non-positive count gives 1.
                if (Trace.IsXUnitSymOrChip)
                {
                    int pps = ((TraceViewForm)Trace).ControlForm.CData.PointsPerSymbol;
                    double oneSym = 1d;
                    if (pps > 0)
                        oneSym /= pps;
                    return oneSym;
                }
                else if (Trace.IsXUnitChan)
                    return 1d;
                else
                    return ((TraceViewForm)Trace).ControlForm.CData.XDelta;
            }
        }

        //------------------------------------------------------------------------
        public override bool IsXData
        {
            get
            {
                // A marker that snaps to data points is treated as being in data mode.
                return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsOnDataPoint;
            }
        }

        //------------------------------------------------------------------------
        public override double XDataRelative
        {
            get
            {
                // A difference is returned only when the marker is relative and its reference also
                // sits on a data point; otherwise the absolute data X is returned.
                if (!IsRelative || !((BriroDor.Graph.DrawEngine.Marker)MkrRef.MkrControl).IsOnDataPoint)
                    return XData;

                return XData - MkrRef.XData;
            }
        }

        //----------------------------------------------------------------------------
        public override double XAxis
        {
            get
            {
                // Axis X uses the trace's X conversions; unlike XData, the setter skips coupling.
                return Trace.XExternal(((BriroDor.Graph.DrawEngine.Marker)MkrControl).X);
            }
            set
            {
                TrackPeakOff();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).X = Trace.XInternal(value);
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //----------------------------------------------------------------------------
        public override double X
        {
            get
            {
                // Data-point markers report XData; free markers on non-vector traces report XAxis.
                if (((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsOnDataPoint)
                    return XData;
                if (!Trace.IsVectorXY)
                    return XAxis;
                else
                {
                    double xVal = XValue;   // XY traces need to be able to show Nan to VSA graph
                    if (Double.IsNaN(xVal)) xVal = 0;
                    return xVal;          // but XScpi needs a number
                }
            }
            set
            {
                // On vector XY traces a free-positioned marker ignores X writes.
                if (((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsOnDataPoint)
                    XData = value;
                else if (!Trace.IsVectorXY)
                    XAxis = value;
            }
        }

        //----------------------------------------------------------------------------
        public override double Y
        {
            get
            {
                // Vector XY traces keep the marker's Y reading in the graph marker's X slot.
                if (Trace.IsVectorXY)
                    return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).X;

                return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Y;
            }
            set
            {
                // Only free-positioned markers accept a Y value; data-point markers ignore the
                // write.
                if (((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsOnDataPoint)
                    return;

                // Need this because MkrPos can be a Nan like when marking mark or it is just
                // the incorrect position value when measuring peak search manually
                if (Double.IsNaN(value))
                    value = 0;

                if (!Trace.IsVectorXY)
                    ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Y = value;
                else
                    ((BriroDor.Graph.DrawEngine.Marker)MkrControl).X = value;
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //----------------------------------------------------------------------------
        public override double YImag
        {
            get
            {
                // NaN signals that the trace has no imaginary component.
                if (!IsYImag)
                    return Double.NaN;

                return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Y;
            }
            set
            {
                // Ignored for data-point markers and for traces without an imaginary part;
                // otherwise written to the graph marker's Y.
                if (((BriroDor.Graph.DrawEngine.Marker)MkrControl).IsOnDataPoint)
                    return;
                if (!IsYImag)
                    return;
                if (Double.IsNaN(value))
                    value = 0;

                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Y = value;
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //------------------------------------------------------------------------
        protected override double WrapPhase(double phs)
        {
            // Wraps into [center-180, center+180); for example, with center 0, 190 becomes -170
            // and 180 becomes -180.
            double phaseCenter = Control.CScale.PhaseCenter;
            double minPhs = phaseCenter - 180;
            double maxPhs = phaseCenter + 180;

            while (phs < minPhs) phs += 360;
            while (phs >= maxPhs) phs -= 360;
            return phs;
        }

        //----------------------------------------------------------------------------
        public override double YRelative
        {
            get
            {
                // return the value relative to the ref
                if (!IsRelative)
                    return Y;

                // Magnitudes are compared as a ratio, for example Y 2 against reference 0.5 gives
                // 4; a zero reference returns the absolute value to avoid dividing by zero.
                if (IsYMag)
                {
                    if (MkrRef.Y == 0)
                        return Y;

                    return Y / MkrRef.Y;
                }
                else
                {
                    // Other coordinates use a difference; unwrapped phase is wrapped back around
                    // the phase center, so 170 minus -170 gives 340 and then -20 with center 0.
                    double rVal = Y - MkrRef.Y;
                    if (Control.CScale.YCoordinate ==
                        BriroDor.Graph.DrawEngine.YCoordType.PHS_UNWRAPPED)
                        rVal = WrapPhase(rVal);
                    return rVal;
                }
            }
        }
        //----------------------------------------------------------------------------
        public override double YImagRelative
        {
            get
            {
                // return the value relative to the ref
                if (!IsYImag || !IsRelative)
                    return YImag;

                // Follows the same ratio or difference rules as YRelative, applied to the
                // imaginary part.
                if (IsYMag)
                {
                    if (MkrRef.YImag == 0)
                        return YImag;

                    return YImag / MkrRef.YImag;
                }
                else
                {
                    double rVal = YImag - MkrRef.YImag;
                    if (Control.CScale.YCoordinate ==
                        BriroDor.Graph.DrawEngine.YCoordType.PHS_UNWRAPPED)
                        rVal = WrapPhase(rVal);
                    return rVal;
                }
            }
        }

        //----------------------------------------------------------------------------
        public override double Z
        {
            get
            {
                // The Z reading comes from the graph marker's segment, converted to external
                // units, and is NaN without a Z axis.
                if (!IsZ)
                    return Double.NaN;

                return Trace.SegExternal(((BriroDor.Graph.DrawEngine.Marker)MkrControl).Seg);
            }
            set
            {
                // Writes to a trace without a Z axis are ignored; otherwise the segment is set in
                // internal units inside a coupling save and update.
                if (!IsZ)
                    return;

                // Need this because MkrPos can be a Nan like when marking mark or it is just
                // the incorrect position value when measuring peak search manually
                if (Double.IsNaN((Double)value))
                    value = 0;

                _meas.Markers.CoupleSave();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Seg = Trace.SegInternal(value);
                _meas.Markers.CoupleUpdate(_index0, false);
                Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //------------------------------------------------------------------------
        public override double ZResolution
        {
            get
            {
                // The Z resolution is the control's segment spacing in external units, or NaN
                // without a Z axis.
                if (!IsZ)
                    return Double.NaN;

                return Trace.SegExternal(Control.CData.SegDelta);
            }
        }


        /*------------------ Diagnostic Properties ------------------------*/

        //----------------------------------------------------------------------------
        public override double RawX
        {
            // The raw accessors expose the graph marker's and data object's internal values
            // without unit conversion.
            get
            {
                return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Z;
            }
            set
            {
                // Writing the raw value clears track peak and sets the graph marker's X directly.
                TrackPeakOff();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).X = (Double)value;
                // this is a diagnostic - dont update unless we have to
                if (!Control.Visible && Control.IsTopWindowVisible)
                    Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //----------------------------------------------------------------------------
        public override string RawXUnit
        {
            get
            {
                // The data object's own X unit string, not the trace's display unit.
                return Control.CData.XUnit;
            }
        }

        //----------------------------------------------------------------------------
        public override double RawXDelta
        {
            get
            {
                // Spacing between data points in internal units.
                return Control.CData.XDelta;
            }
        }

        //----------------------------------------------------------------------------
        public override double RawXOffset
        {
            get
            {
                // Internal X offset of the first data point.
                return Control.CData.XOffset;
            }
        }

        //----------------------------------------------------------------------------
        public override double RawXGapStart
        {
            get
            {
                // Start of the gap region in the data, in internal units.
                return Control.CData.XGapStart;
            }
        }
        //----------------------------------------------------------------------------
        public override double RawXGapWidth
        {
            get
            {
                // Width of that gap region, in internal units.
                return Control.CData.XGapWidth;
            }
        }
        //----------------------------------------------------------------------------
        public override double RawZ
        {
            get { return ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Seg; }
            set
            {
                // Writing the raw segment clears track peak and skips the unit conversion that the
                // Z setter applies.
                TrackPeakOff();
                ((BriroDor.Graph.DrawEngine.Marker)MkrControl).Seg = (double)value;
                // this is a diagnostic - dont update unless we have to
                if (!Control.Visible && Control.IsTopWindowVisible)
                    Control.Refresh(BriroDor.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        //----------------------------------------------------------------------------
        public override string RawZUnit
        {
            // Unit string of the data object's segment (Z) axis.
            get { return Control.CData.SegUnit; }
        }
    }
}
