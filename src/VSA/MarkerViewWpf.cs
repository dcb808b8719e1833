/*
 * Adapts a VSA marker to a marker on a WPF draw-engine control. When the trace is connected to its
 * control, the properties read and write the control's marker at `_index0`; when it is not, most
 * getters return private fallback fields that the setters always record. Changes that move the
 * marker are usually wrapped in `CoupleSave` and `CoupleUpdate` on the measurement's marker list,
 * often turn peak tracking off first, and then request a data refresh. `UpdateMarker` pushes the
 * stored mode and values into the control marker, and `UpdateMarkerPosition` copies the control's
 * live position back into the stored values while holding the `DataObject.SyncRoot` lock.
 * `PointNearest` and `TryPointNearest` search for a bin that has segment data; the `Point` setter
 * and `XStep` use them to snap bins.
 */
using Agilent.CommonNoRefs.MathUtilities;
using BriroDor.Graph.DrawEngine.Wpf;
using Keysight.SA.Data;
using System;
using System.Linq;
using AgtVsaStepsLib;
using AgtVsaDisplayLib;
using BriroDor.Graph.DrawEngine;
using DrawEngineCtl = BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl;
using MkrMoveType = BriroDor.Graph.DrawEngine.Wpf.MkrMoveType;
using Marker = BriroDor.Graph.DrawEngine.Wpf.Marker;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Overrides the base marker view for a trace drawn by a `DrawEngineCtl`; every override with a
    /// disconnected branch checks `Trace.IsConnectedWithCtrl` before casting `MkrControl` to
    /// `Marker`.
    /// </summary>
    public class MarkerViewWpf : MarkerViewBase
    {
        #region Variables

        /// <summary>
        /// Fallback values used while the trace has no connected control. Each matching setter
        /// writes its field even when a control exists, so the last value written is kept for the
        /// disconnected case.
        /// </summary>
        private bool _isVisible = false;
        private MarkerPolar _polarFormat = MarkerPolar.MagPhase;
        private bool _isTrackPeak = false;
        private double _bandSpan = 0;
        private int _point = 0;
        private double _xData = 0;
        private double _xAxis = 0;
        private double _x = 0;
        private double _y = 0;
        private double _yImag = 0;
        private double _z = 0;
        private double _rawX = 0;
        private double _rawZ = 0;

        #endregion

        #region Constructor

        public MarkerViewWpf(IVsaMeasurementBase app, int index0)
            : base(app, index0)
        {
        }

        #endregion

        #region Control Properties

        /// <summary>
        /// Casts `Trace.Control` without checking the connection, so members that use `Control`
        /// directly (`Refresh`, `UpdateMarkerPosition`, `SetPixValue`) rely on the trace being
        /// connected.
        /// </summary>
        private DrawEngineCtl Control { get { return (DrawEngineCtl)Trace.Control; } }

        public override object MkrControl
        {
            // Returns the control's marker with the same zero-based index as this view, or null
            // while disconnected.
            get { return (Trace.IsConnectedWithCtrl) ? Control.CMarkers[_index0] : null; }
        }

        public override IMarkerView MkrRef
        {
            get
            {
                IMarkerView marker = null;
                if ( Trace.IsConnectedWithCtrl )
                {
                    // The reference enum's integer value is used as a one-based marker number, so
                    // one is subtracted to index the measurement's marker list. `UpdateMarker`
                    // writes this value as `M1 + (RefValue - 1)`.
                    int refIndex = (int)((Marker)MkrControl).Reference;
                    marker = _meas.Markers[ refIndex - 1 ];
                }
                return marker;
            }
        }

        public override void Refresh()
        {
            Control.Refresh( RefreshType.Data );
        }

        #endregion

        #region Marker Properties

        public override bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    Marker mkr = (Marker)MkrControl;
                    // A selected marker takes the trace's selected colour and any other marker
                    // takes the inactive colour. Only markers already drawn as a downward triangle
                    // change shape: selected gives the outline `TriangleDown` and unselected gives
                    // `TriangleDownFilled`, so a `Fixed` marker's `OpenTriangleUp` is left alone.
                    mkr.Color = ((value) ? Trace.ColorSelectedMarkerArgb : Trace.ColorInactiveMarkerArgb).ToWpfColor();
                    if ( mkr.Shape == MkrShapeType.TriangleDown ||
                         mkr.Shape == MkrShapeType.TriangleDownFilled )
                    {
                        mkr.Shape = (value) ? MkrShapeType.TriangleDown : MkrShapeType.TriangleDownFilled;
                    }
                }
            }
        }
        public override bool IsVisible
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ?
                    ((Marker)MkrControl).IsVisible :
                    _isVisible;
            }
            set
            {
                _isVisible = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    // The coupling state is saved both before and after visibility changes.
                    // `CoupleUpdate` for this index runs only when the marker is being shown.
                    _meas.Markers.CoupleSave();
                    ((Marker)MkrControl).IsVisible = value;
                    _meas.Markers.CoupleSave();
                    if ( value )
                    {
                        _meas.Markers.CoupleUpdate( _index0 );
                    }
                }
            }
        }
        public override MarkerPolar PolarFormat
        {
            get
            {
                // The polar format lives in a per-marker flag in `CustomInfo`: true reads as
                // `MagPhase` and false reads as `RealImag`. The setter writes the flag back and
                // refreshes the control data.
                return (Trace.IsConnectedWithCtrl) ?
                    ((CustomInfo.get_MkrMagPhsAt((short)_index0)) ? MarkerPolar.MagPhase : MarkerPolar.RealImag) :
                    _polarFormat;
            }
            set
            {
                _polarFormat = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    CustomInfo.set_MkrMagPhsAt( (short)_index0, (value == MarkerPolar.MagPhase) );
                    Control.Refresh( RefreshType.Data );
                }
            }
        }
        public override bool IsTrackPeak
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ?
                    ((Marker)MkrControl).IsTrackPeak :
                    _isTrackPeak;
            }
            set
            {
                _isTrackPeak = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    ((Marker)MkrControl).IsTrackPeak = value;
                    if ( value )
                    {
                        // Turning tracking on jumps straight to the peak. This uses `RawMoveTo`
                        // rather than `MoveTo` because `MoveTo` calls `TrackPeakOff` first, which
                        // would clear the flag that was just set.
                        RawMoveTo( MkrMoveType.Peak );
                    }
                }
            }
        }

        public override void InitializeMarker()
        {
            // The `as` cast yields null while disconnected, so initialisation does nothing until a
            // control marker exists.
            Marker mkr = MkrControl as Marker;
            if ( mkr != null )
            {
                mkr.Reference = MkrRefType.Absolute;
                mkr.IsOnDataPoint = true;
                mkr.Text = "";
                mkr.Shape = MkrShapeType.TriangleUpFilled;
            }
        }

        public override void UpdateMarkerPosition( int iTrace1 )
        {
            // The first four guards return without marking the position dirty. Only a failed
            // `TryEnter` sets `_isMarkerPositionDirty`, which leaves a pending update for a later
            // call.
            if ( !IsVisible || _traceNumValue != iTrace1 ) return; // trace not visible
            if ( _meas != null && _meas.Traces != null && _meas.Traces.IsRestoring ) return;
            // `UpdateMarker` sets `_isUpdating` around its own refresh, and this guard makes that
            // refresh skip the copy-back.
            if ( _isUpdating ) return; // avoid infinite loop
            if ( Control.CData.DataCount < 1 ) return; // no trace data

            if ( !System.Threading.Monitor.TryEnter( Keysight.SA.Data.DataObject.SyncRoot ) )
            {
                _isMarkerPositionDirty = true;
                return;
            }
            try
            {
              _isRefreshing = true;
              _isMarkerPositionDirty = false;

              // Each stored value is written only when it differs from the live control value, so
              // unchanged values cause no assignment.
              if ( YValue != Y ) YValue = Y;
              if ( IsYImag && YImagValue != YImag ) YImagValue = YImag;

              if ( XValue != X ) XValue = X;
              // The SCPI X is relative to the reference marker in delta mode. For example, a live
              // X of 1.5e6 with a reference X of 1.0e6 stores 0.5e6. `_isXScpiUpdating` is raised
              // only for the duration of that write.
              double x = X - (IsRelative ? MkrRef.X : 0.0);
              if ( XScpiValue != x )
              {
                  _isXScpiUpdating = true;
                  XScpiValue = x;
                  _isXScpiUpdating = false;
              }

              if ( IsZ )
              {
                  if ( ZValue != Z ) ZValue = Z;
                  // Same relative rule as X, applied to the segment axis and only when the trace
                  // has a Z dimension.
                  double z = Z - (IsRelative ? MkrRef.Z : 0.0);
                  if ( ZScpiValue != z )
                  {
                      _isZScpiUpdating = true;
                      ZScpiValue = z;
                      _isZScpiUpdating = false;
                  }
              }

              if ( IsBandCalculate )
              {
                  BandSpanValue = BandSpan;
              }

              // update events
              FireOnUpdateMarkerPosition();

              // update state
              IBooleanParameter state;
              // Mirrors the live track-peak flag into the `MarkerTrackPeak` boolean state
              // parameter, again writing only on change.
              state = State( NameStringMarker.MarkerTrackPeak ) as IBooleanParameter;
              if ( state.Value != IsTrackPeak )
              {
                  state.Value = IsTrackPeak;
              }

            }
            finally
            {
                // Runs even if a step above throws, so the refresh flag is cleared and the
                // `SyncRoot` lock taken by `TryEnter` is always released.
                _isRefreshing = false;
                System.Threading.Monitor.Exit( Keysight.SA.Data.DataObject.SyncRoot);
            }
        }

        #endregion

        #region Marker Methods

        /// <summary>
        /// Reports magnitude while disconnected. Otherwise it is true only for `Log` and
        /// `Y_MagnitudeSqr` coordinates, and `YRelative` and `YImagRelative` use it to choose a
        /// ratio over a difference.
        /// </summary>
        protected override bool IsYMag
        {
            get
            {
                if ( !Trace.IsConnectedWithCtrl )
                    return true;
                YCoordType coord = Control.CScale.YCoordinate;
                return coord == YCoordType.Log || coord == YCoordType.Y_MagnitudeSqr;
            }
        }

        /// <summary>
        /// A marker counts as relative only when connected, when its reference is not `Absolute`,
        /// and when the referenced marker is visible; a hidden reference makes readouts absolute.
        /// </summary>
        public override bool IsRelative
        {
            get
            {
                if ( !Trace.IsConnectedWithCtrl )
                    return false;
                if ( ((Marker)MkrControl).Reference == MkrRefType.Absolute ) return false;
                if ( !MkrRef.IsVisible ) return false;
                return true;
            }
        }

        /// <summary>
        /// Scans bins from the clamped start bin in steps of `nIncr` toward `iMin` or `iMax` and
        /// returns the first bin whose `SegAt` is positive, or -1 when none is found. For example,
        /// with `iBin` 5, `nIncr` 1 and bounds 0 to 8, where only bin 7 has data, it tests 5, 6 and
        /// 7 and returns 7. A zero step tests only the clamped bin and returns the original
        /// unclamped `iBin` or -1.
        /// </summary>
        protected override int TryPointNearest( int iBin, int nIncr, int iMin, int iMax )
        {
            int iInit = iBin;

            // error or only single data point
            if ( Trace.ZPoints <= 1 || iMax <= 0 )
                return iBin;

            // Clamps the start into the search window. `iInit` keeps the caller's value for the
            // zero-step return.
            iBin = MeasUtil.LimitMinMax( iBin, iMin, iMax );
            int iLimit = 0;
            if ( nIncr < 0 )
            {
                iLimit = iMin;
            }
            else if ( nIncr > 0 )
            {
                iLimit = iMax;
            }
            else
            {
                // not dual Y and point is Pnt data
                if ( Control.CData.SegAt( iBin ) > 0 )
                {
                    return iInit;
                }
                return -1;
            }

            // Steps back once so that the loop's first increment lands on the clamped start bin
            // itself.
            iBin -= nIncr;
            bool bFound = false;
            while ( !bFound )
            {
                iBin += nIncr;
                if ( Control.CData.SegAt(iBin) > 0 )
                {
                    return iBin;
                }

                // The loop stops after the bin at or past the limit in the search direction has
                // been tested.
                if ( nIncr >= 0 )
                    bFound = (iBin >= iMax);
                else
                    bFound = (iBin <= iMin);
            }

            return -1;
        }

        protected override int DataCount
        {
            get
            {
                if ( !Trace.IsConnectedWithCtrl ) return 0;
                int dataCount = Control.CData.DataCount;
                // In dual-Y mode the count is doubled, which widens `PointNearest`'s default upper
                // bound to `2 * DataCount - 1`.
                if ( Control.CScale.CInfo.IsDualY ) dataCount *= 2;
                return dataCount;
            }
        }

        /// <summary>
        /// Negative bounds mean the full range: `iMin` becomes 0 and `iMax` becomes `DataCount -
        /// 1`. Without a trace or data the requested bin is returned unchanged.
        /// </summary>
        public override int PointNearest( int iBin, int nIncr, int iMin, int iMax )
        {
            // no trace?
            if ( Trace.ZPoints <= 1 || DataCount <= 0 )
                return iBin;

            if ( iMin < 0 ) iMin = 0;
            if ( iMax < 0 ) iMax = DataCount - 1;

            if ( nIncr == 0 )
            {
                if ( Control.CData.SegAt( iBin ) > 0 )
                {
                    return iBin;
                }

                // When the step is zero, both sides are searched, forward and backward.
                int iPnt1 = TryPointNearest( iBin, 1, iMin, iMax );
                // Example: from bin 10, a forward hit at 13 and a backward hit at 8 give distances
                // 3 and 2, so 8 is returned.
                int iPnt2 = TryPointNearest( iBin, -1, iMin, iMax );

                // A tie goes to iPnt1. A miss of -1 on one side gives the other side's result.
                if ( iPnt1 < 0 ) return iPnt2;
                if ( iPnt2 >= 0 && Math.Abs( iPnt1 - iBin ) > Math.Abs( iPnt2 - iBin ) )
                {
                    return iPnt2;
                }
                return iPnt1;
            }

            // A directional request first searches in the given direction, then keeps the start
            // bin if it has data, and finally searches the opposite way. If all three fail it
            // returns `iBin` unchanged rather than -1.
            int iPnt = TryPointNearest( iBin, nIncr, iMin, iMax );
            if ( iPnt >= 0 )
            {
                return iPnt;
            }

            if ( Control.CData.SegAt( iBin ) > 0 )
            {
                return iBin;
            }

            iPnt = TryPointNearest( iBin, -nIncr, iMin, iMax );
            return ( iPnt < 0 ) ? iBin : iPnt;
        }

        /// <summary>
        /// Maps a pixel to a marker position using a conversion that depends on how the trace is
        /// drawn. Every branch switches an `Off` marker to `Normal` before moving it, and
        /// `segValue` stays 0, so only segment 0 is converted.
        /// </summary>
        public override void SetPixValue( int xPix, int yPix )
        {
            int segValue = 0;
            var conv = Control.CScale.CConvert;
            if ( !Control.CDraw.IsVisible )
            {
                // When the draw layer is hidden, the pixel-to-point lookup goes through the
                // display trace interface instead of the scale converter.
                int iBin = ((IDisplayTrace)Custom).get_XYPixToPnt( xPix, yPix );
                if ( ModeValue == MarkerMode.Off ) ModeValue = MarkerMode.Normal;
                Point = iBin;
            }
            else if ( Trace.IsMkrXY )
            {
                int maxPnt = conv.PntAtXYPix( new System.Windows.Point( xPix, yPix ), segValue );
                if ( ModeValue == MarkerMode.Off ) ModeValue = MarkerMode.Normal;
                Point = maxPnt;
            }
            else if ( Trace.IsDataMinMax )
            {
                // For min/max data, the point found at the pixel is compared with the next point,
                // and whichever has a y nearer the pixel's y wins.
                int iyLPnt = conv.PntAtXYPix( new System.Windows.Point( xPix, yPix ), segValue );
                double yRPix = conv.YAtPix( yPix );
                double yLPix = conv.YAtPnt( iyLPnt, segValue );
                double yNext = conv.YAtPnt( iyLPnt + 1, segValue );

                // Example: pixel y -20, current point -25 and next point -21 give distances 5 and
                // 1, so the next point is chosen.
                if ( Math.Abs( yLPix - yRPix ) > Math.Abs( yNext - yRPix ) )
                {
                    iyLPnt++;
                }
                if ( ModeValue == MarkerMode.Off ) ModeValue = MarkerMode.Normal;
                Point = iyLPnt;
            }
            else if ( Control.CScale.CInfo.IsDualY )
            {
                int iBin = conv.PntAtXYPix( new System.Windows.Point( xPix, yPix ), segValue );
                if ( ModeValue == MarkerMode.Off ) ModeValue = MarkerMode.Normal;
                Point = iBin;
            }
            else
            {
                double xAtPix = conv.XAtPix( xPix );
                if ( ModeValue == MarkerMode.Off ) ModeValue = MarkerMode.Normal;
                // The plain case sets a continuous X from the pixel's axis value, converted to
                // external units, instead of snapping to a bin.
                X = Trace.ZExternal( xAtPix, double.NaN, double.NaN );
            }

            // A visible band is redrawn after the move so its edges follow the marker.
            if ( IsBandVisible )
            {
                Control.Refresh( RefreshType.Data );
            }
        }

        /// <summary>
        /// User moves cancel peak tracking; `RawMoveTo` is the variant that leaves tracking on.
        /// </summary>
        public override void MoveTo( object mkrMove )
        {
            // turn off track peak
            TrackPeakOff();

            RawMoveTo( mkrMove );
        }

        /// <summary>
        /// The move argument must be a `MkrMoveType`, because it is cast directly. The move is
        /// bracketed by `CoupleSave` and `CoupleUpdate` so coupled markers follow.
        /// </summary>
        public override void RawMoveTo( object mkrMove )
        {
            if ( ModeValue == MarkerMode.Off ) ModeValue = MarkerMode.Normal;
            _meas.Markers.CoupleSave();
            ((Marker)MkrControl).MoveTo((MkrMoveType)mkrMove);
            _meas.Markers.CoupleUpdate(_index0);

            if ( IsBandVisible )
            {
                Control.Refresh( RefreshType.Data );
            }
        }


        /// <summary>
        /// Maps the band type and its calculation choice to a band-power type. Band power with
        /// `LogPpm` selects the normalized power type; band density with `LogPpm` selects
        /// `VsaBandDensity` and otherwise `VsaBandPowerHz`. Any band type not listed leaves the
        /// default `VsaBandPower` and turns the band on.
        /// </summary>
        public override void SetBandMode( MarkerBandType bandType, MarkerBandCalc powerCalc, MarkerBandCalc densityCalc )
        {
            VsaBandPowerType type = VsaBandPowerType.VsaBandPower; // default
            bool isOn = true;

            switch (bandType)
            {
                case MarkerBandType.BandPower:
                    type = (powerCalc == MarkerBandCalc.LogPpm) ?
                        VsaBandPowerType.VsaBandPowerNormalized :
                        VsaBandPowerType.VsaBandPower;
                    break;
                case MarkerBandType.BandDensity:
                    type = (densityCalc == MarkerBandCalc.LogPpm) ?
                        VsaBandPowerType.VsaBandDensity :
                        VsaBandPowerType.VsaBandPowerHz;
                    break;
                case MarkerBandType.Off:
                    isOn = false;
                    break;
            }

            if (isOn)
            {
                CustomInfo.set_BndPwrTypeAt((short)_index0, type);
                double span = BandSpanValue;
                // A negative span, or a zero span while the band is not yet visible, is replaced
                // by one twentieth of the axis width. For example, an axis from 0 to 10e6 gives
                // 500e3.
                if (span < 0 || (span == 0.0 && !IsBandVisible))
                {
                    ITraceView trace = Trace;
                    double xLeft = trace.XAxisLeft;
                    double xRight = trace.XAxisRight;
                    BandSpanValue = (xRight - xLeft) / 20.0;
                }
            }
            // The visibility flag is written for both on and off, but the type and span are only
            // written when the band is on.
            CustomInfo.set_BndPwrVisibleAt((short)_index0, isOn);
            Control.Refresh(RefreshType.Data);
        }

        public override double BandSpan
        {
            get
            {
                // The span is stored per marker in `CustomInfo` in internal units and is converted
                // with `ZDiffExternal` on read and `ZDiffInternal` on write.
                return (Trace.IsConnectedWithCtrl) ? 
                    ZDiffExternal(CustomInfo.get_BndPwrSpanAt( (short)_index0 )) : 
                    _bandSpan;
            }
            set
            {
                _bandSpan = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    CustomInfo.set_BndPwrSpanAt((short)_index0, ZDiffInternal(value));
                    Control.Refresh( RefreshType.Data );
                }
            }
        }


        /// <summary>
        /// Applies the stored mode and values to the control marker. The trace number is cached
        /// before the connection check, so it is refreshed even while disconnected.
        /// </summary>
        public override void UpdateMarker( bool checkOtherTraces )
        {
            _traceNumValue = TraceNumValue;
            if ( !Trace.IsConnectedWithCtrl ) return;
            Marker mkr = MkrControl as Marker;

            // turn off other markers
            if ( checkOtherTraces )
            {
                // `_traceNumValue` is one-based, so one is subtracted to skip this trace's own
                // index in the loop.
                int iThis = _traceNumValue - 1;
                for ( int j = 0; j < _meas.Traces.Length; j++ )
                {
                    if ( j != iThis && ((TraceViewWpf)_meas.Traces[ j ]).IsConnectedWithCtrl )
                    {
                        ((TraceViewWpf)_meas.Traces[ j ]).ControlWpf.CMarkers[ _index0 ].IsVisible = false;
                        // For each other connected trace, the same-index marker is hidden, and the
                        // counter on this trace's step is disabled if it is counting this marker.
                        ICounter step = Trace.Step as ICounter;
                        if ( step.CounterEnable && step.CounterMarker == _index0 )
                        {
                            step.CounterEnable = false;
                        }
                    }
                }
            }

            // The old visibility is kept so the data refresh below runs only when the marker goes
            // from hidden to shown.
            bool oldVisible = mkr.IsVisible;
            mkr.IsVisible = (ModeValue != MarkerMode.Off);

            // mode
            switch( ModeValue )
            {
                case MarkerMode.Normal:
                    mkr.Reference = MkrRefType.Absolute;
                    if ( mkr.Shape != MkrShapeType.TriangleDown &&
                         mkr.Shape != MkrShapeType.TriangleDownFilled )
                    {
                        mkr.Shape = MkrShapeType.TriangleDownFilled;
                    }
                    mkr.IsOnDataPoint = true;
                    mkr.Text = (_index0 + 1).ToString();
                    break;

                case MarkerMode.Fixed:
                    mkr.Reference = MkrRefType.Absolute;
                    mkr.Shape = MkrShapeType.OpenTriangleUp;
                    mkr.IsOnDataPoint = false;
                    mkr.Text = (_index0 + 1).ToString();
                    break;

                case MarkerMode.Delta:
                    // A delta marker references another marker through enum arithmetic. For
                    // example, `RefValue` 3 gives `M1 + 2`, and marker index 1 gets the text "2",
                    // `DeltaChar`, "3".
                    mkr.Reference = MkrRefType.M1 + (RefValue - 1);
                    if ( mkr.Shape != MkrShapeType.TriangleDown &&
                         mkr.Shape != MkrShapeType.TriangleDownFilled )
                    {
                        mkr.Shape = MkrShapeType.TriangleDownFilled;
                    }
                    mkr.IsOnDataPoint = true;
                    mkr.Text = (_index0 + 1).ToString() + DeltaChar + RefValue.ToString(); // delta marker
                    break;
            }


            // The SCPI parameters reuse the display names of the plain X and Z parameters, with
            // `DeltaChar` appended in delta mode.
            IDoubleParameter xState = State( NameStringMarker.MarkerX ) as IDoubleParameter;
            IDoubleParameter xScpi = State( NameStringMarker.MarkerXScpi ) as IDoubleParameter;
            string xDispName = xState.DisplayName;
            if ( ModeValue == MarkerMode.Delta )
            {
                xDispName += " " + DeltaChar;
            }
            xScpi.DisplayName = xDispName;

            IDoubleParameter zState = State( NameStringMarker.MarkerZ ) as IDoubleParameter;
            IDoubleParameter zScpi = State( NameStringMarker.MarkerZScpi ) as IDoubleParameter;
            string zDispName = zState.DisplayName;
            if ( ModeValue == MarkerMode.Delta )
            {
                zDispName += " " + DeltaChar;
            }
            zScpi.DisplayName = zDispName;

            IsSelected = (_meas.Markers.SelectedMarkerValue == (_index0 + 1));
            if ( mkr.IsVisible && !oldVisible )
            {
                // `_isUpdating` makes `UpdateMarkerPosition` return early during this refresh, so
                // the stored values are not overwritten before they are applied below.
                _isUpdating = true;
                Control.Refresh( RefreshType.Data );
                _isUpdating = false;
            }

            // The stored values are written through the live setters here. Setting `IsTrackPeak`
            // true last in this group moves the marker to the peak after X and Z have been
            // applied.
            Y = YValue;
            YImag = YImagValue;
            X = XValue;
            Z = ZValue;
            PolarFormat = PolarValue;
            IsTrackPeak = TrackPeakValue;

            IsCount = CountValue; // before band
            BandSpan = BandSpanValue; // before band

            SetBandMode( BandTypeValue, BandPowerCalcValue, BandDensityCalcValue );

            FireOnUpdateMarker();
        }

        public override double XStep( int count, bool isBigStep )
        {
            if ( !IsXDataUnits )
            {
                return XAxisStep( count, isBigStep );
            }

            // A big step converts the fraction `BigStep` of the axis width into bins. For example,
            // `BigStep` 0.1, a width of 1000 and an `XDelta` of 10 give 10 bins; a small step is 1
            // bin.
            int big = (isBigStep) ? (int)Math.Round( BigStep * (Trace.XRight - Trace.XLeft) / Trace.XDelta ) : 1;
            // The start bin is the marker's position when it sits on a data point, and otherwise
            // the bin at its current axis X.
            int iBin = (IsXData) ? ((Marker)MkrControl).Position : Control.CScale.CConvert.PntAtX( Trace.XInternal( XAxis ), 0 );

            int iMin = -1;
            int iMax = -1;
            if ( Trace.ZPoints > 1 )
            {
                // Limits the search to the segment holding the bin. With `ZPoints` 100 and bin
                // 250, integer division gives `iMin` 200 and `iMax` the smaller of 299 and
                // `DataCount - 1`.
                iMin = iBin / Trace.ZPoints;
                iMin *= Trace.ZPoints;
                iMax = Math.Min( iMin + Trace.ZPoints - 1, DataCount - 1 );
            }
            // The search direction follows the sign of `count`, so the result snaps to the next
            // bin with data in the direction of travel.
            iBin = PointNearest( iBin + count * big, (count >= 0) ? 1 : -1, iMin, iMax );
            double result = Trace.ZExternal( Control.CScale.CConvert.ZAtPnt( iBin, 0 ), double.NaN, double.NaN );
            result -= (IsRelative) ? MkrRef.X : 0.0;

            return result;
        }

        public override int Point
        {
            get
            {
                // Reads -1 when the marker is off the data points. The setter changes nothing
                // while disconnected and does not store a fallback value.
                return (!Trace.IsConnectedWithCtrl) ? _point :
                    (((Marker)MkrControl).IsOnDataPoint) ? ((Marker)MkrControl).Position : -1;
            }
            set
            {
                if ( Trace.IsConnectedWithCtrl )
                {
                    TrackPeakOff();
                    _meas.Markers.CoupleSave();
                    ((Marker)MkrControl).Position = (PointNearest( value, 0 ));
                    _meas.Markers.CoupleUpdate( _index0 );
                    Control.Refresh( RefreshType.Data );
                }
            }
        }

        public override double ZStep( int count, bool isBigStep )
        {
            if ( !IsZ )
            {
                // Without a Z dimension, the current Z, which is NaN when connected, is returned
                // as the step result.
                return Z;
            }

            double resolution = Trace.ZDelta;
            double min = Trace.ZFirst;
            // Ceiling division is done in integers before the conversion to double. For example,
            // 250 points at 100 per segment gives 3 segments, so `max` is `min + 2 * resolution`.
            double numberOfSegmentsInStateData = (Control.CData.DataCount + Trace.ZPoints - 1) / Trace.ZPoints;
            double max = min + (resolution * (numberOfSegmentsInStateData - 1));

            // A big step is `BigStep` as a fraction of `ZPoints`, rounded and never less than 1.
            int big = (isBigStep) ? (int)Math.Round( Trace.ZPoints * BigStep ) : 1;
            if ( big < 1 ) big = 1;

            // Rounds Z to its segment index and steps from there. For example, with `min` 0,
            // `resolution` 1 and Z 1.2, the index is 1, so a step of one gives 2 before clamping
            // to `[min, max]`.
            int iZ = (int)Math.Round( (Z - min) / resolution );
            double result = min + ((iZ + count * big) * resolution); // need limit
            result = MeasUtil.LimitMinMax( result, min, max );
            result -= (IsRelative) ? MkrRef.Z : 0.0;
            return result;
        }

        public override double XData
        {
            get
            {
                // The data-point X is the marker's Z coordinate converted with `Trace.ZExternal`.
                // The setter maps NaN to 0 and couples with the X coupling flag set.
                return (Trace.IsConnectedWithCtrl) ? 
                    Trace.ZExternal( ((Marker)MkrControl).Z, double.NaN, double.NaN ) : 
                    _xData;
            }
            set
            {
                if ( double.IsNaN( value ) ) value = 0;
                _xData = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    TrackPeakOff();
                    _meas.Markers.CoupleSave();
                    ((Marker)MkrControl).X = Trace.ZInternal( value );
                    _meas.Markers.CoupleUpdate( _index0, true ); // doCoupleX
                    Control.Refresh( RefreshType.Data );
                }
            }
        }

        public override double XDataResolution
        {
            get
            {
                if ( !Trace.IsConnectedWithCtrl )
                    return 1;

                // The `SmallStep` starting value is overwritten on every branch. Symbol or chip
                // units give 1 over `PointsPerSymbol` (4 gives 0.25); channel units give 1;
                // anything else uses the control's `XDelta`.
                double resolution = SmallStep;
                if ( Trace.IsXUnitSymOrChip )
                {
                    int periods = ((TraceViewWpf)Trace).ControlWpf.CData.PointsPerSymbol;
                    resolution = 1.0;
                    if ( periods > 0 ) resolution /= periods;
                }
                else if ( Trace.IsXUnitChan )
                {
                    resolution = 1.0;
                }
                else
                {
                    resolution = ((TraceViewWpf)Trace).ControlWpf.CData.XDelta;
                }

                return resolution;
            }
        }

        public override bool IsXData
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ? ((Marker)MkrControl).IsOnDataPoint : true;
            }
        }

        public override double XDataRelative
        {
            get
            {
                // Only a relative marker whose reference also sits on a data point reports a
                // difference; otherwise its own `XData` is returned.
                return (!Trace.IsConnectedWithCtrl) ? 0 :
                    (!IsRelative || !((Marker)MkrRef.MkrControl).IsOnDataPoint) ? XData :
                    (XData - MkrRef.XData);
            }
        }

        public override double XAxis
        {
            get
            {
                // The axis X converts the marker's X with `XExternal`. Unlike `XData`, setting it
                // does not couple markers.
                return (Trace.IsConnectedWithCtrl) ? 
                    Trace.XExternal( ((Marker)MkrControl).X, double.NaN, double.NaN ) : 
                    _xAxis;
            }
            set
            {
                _xAxis = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    TrackPeakOff();
                    ((Marker)MkrControl).X = Trace.XInternal( value );
                    Control.Refresh( RefreshType.Data );
                }
            }
        }
        public override double X
        {
            get
            {
                // The getter picks `XData` on data points, then `XAxis` for non-vector traces. A
                // vector XY marker off the data points returns the stored `XValue`, with NaN read
                // as 0. The setter writes nothing to the control in that last case.
                if ( !Trace.IsConnectedWithCtrl ) return _x;
                if ( ((Marker)MkrControl).IsOnDataPoint )
                    return XData;
                
                if ( !Trace.IsVectorXY )
                    return XAxis;

                double x = XValue;
                if ( double.IsNaN( x ) ) x = 0;
                return x;
            }
            set
            {
                _x = value;
                if ( !Trace.IsConnectedWithCtrl ) return;
                if ( ((Marker)MkrControl).IsOnDataPoint )
                    XData = value;
                else if ( !Trace.IsVectorXY )
                    XAxis = value;
            }
        }
        public override double Y
        {
            get
            {
                // On vector XY traces the marker's X coordinate carries the Y readout.
                return (!Trace.IsConnectedWithCtrl) ? _y :
                    (Trace.IsVectorXY) ? ((Marker)MkrControl).X : ((Marker)MkrControl).Y;
            }
            set
            {
                _y = value;
                if ( !Trace.IsConnectedWithCtrl ) return;

                // Setting Y is ignored while the marker sits on a data point, because there the
                // control determines Y from the data.
                if ( ((Marker)MkrControl).IsOnDataPoint )
                {
                    return;
                }

                if ( double.IsNaN( value ) )
                    value = 0;

                if ( !Trace.IsVectorXY )
                {
                    ((Marker)MkrControl).Y = value;
                }
                else
                {
                    ((Marker)MkrControl).X = value;
                }
                Control.Refresh( RefreshType.Data );
            }
        }
        public override double YImag
        {
            get
            {
                // The imaginary part reads the marker's Y only when `IsYImag` is true, and NaN
                // otherwise. Its setter follows the same data-point and NaN rules as `Y`.
                return (!Trace.IsConnectedWithCtrl) ? _yImag :
                    (!IsYImag) ? double.NaN : ((Marker)MkrControl).Y;
            }
            set
            {
                _yImag = value;
                if ( !Trace.IsConnectedWithCtrl ) return;

                if ( ((Marker)MkrControl).IsOnDataPoint )
                {
                    return;
                }

                if ( !IsYImag ) return;

                if ( double.IsNaN( value ) )
                    value = 0;

                ((Marker)MkrControl).Y = value;
                Control.Refresh( RefreshType.Data );
            }
        }

        /// <summary>
        /// Wraps into the half-open range `[PhaseCenter - 180, PhaseCenter + 180)`. For example,
        /// with center 0, an input of 200 gives -160 and -180 stays -180.
        /// </summary>
        protected override double WrapPhase(double phs)
        {
            double min = Control.CScale.PhaseCenter - 180.0;
            double max = Control.CScale.PhaseCenter + 180.0;
            while (phs < min)
                phs += 360.0;
            while (phs >= max)
                phs -= 360.0;
            return phs;
        }

        public override double YRelative
        {
            get
            {
                if ( !Trace.IsConnectedWithCtrl ) return 0;
                if ( !IsRelative ) return Y;
                // Magnitude readouts are a ratio to the reference: Y 2 against a reference of 0.5
                // gives 4. A zero reference returns Y itself.
                if ( IsYMag ) // magnitude
                {
                    return (MkrRef.Y == 0.0) ? Y :
                        Y / MkrRef.Y;
                }

                // wrap phase difference between -180 and 180 degrees
                double phaseRel = Y - MkrRef.Y;
                // Differences are wrapped only for `Phase` coordinates; other linear coordinates
                // return the raw difference.
                if (Control.CScale.YCoordinate == YCoordType.Phase)
                    phaseRel = WrapPhase(phaseRel);
                return phaseRel;
            }
        }

        public override double YImagRelative
        {
            get
            {
                if ( !Trace.IsConnectedWithCtrl ) return 0;
                // Returns the plain imaginary part when there is no imaginary axis or the marker
                // is not relative, then applies the same ratio or wrapped-difference rule as
                // `YRelative`.
                if ( !IsYImag || !IsRelative ) return YImag;
                if ( IsYMag ) // magnitude case
                {
                    return (MkrRef.YImag == 0.0) ? YImag :
                        YImag / MkrRef.YImag;
                }

                // wrap phase difference between -180 and 180 degrees
                double phaseRel = YImag - MkrRef.YImag;
                if (Control.CScale.YCoordinate == YCoordType.Phase)
                    phaseRel = WrapPhase(phaseRel);
                return phaseRel;
            }
        }

        public override double Z
        {
            get
            {
                // Z is the marker's segment converted with `SegExternal`, and NaN when the trace
                // has no Z. The setter maps NaN to 0 and couples markers around the move.
                return (!Trace.IsConnectedWithCtrl)
                    ? _z
                    : (!IsZ)
                        ? double.NaN
                        : Trace.SegExternal( ((Marker)MkrControl).Seg );
            }
            set
            {
                _z = value;
                if ( !Trace.IsConnectedWithCtrl ) return;
                if ( !IsZ ) return;
                if ( double.IsNaN( value ) )
                    value = 0;
                _meas.Markers.CoupleSave();
                ((Marker)MkrControl).Seg = Trace.SegInternal( value );
                _meas.Markers.CoupleUpdate( _index0 );
                Control.Refresh( RefreshType.Data );
            }
        }

        public override double ZResolution
        {
            get
            {
                // Reports 0 while disconnected, NaN without Z, and otherwise the control's segment
                // step in external units.
                return (!Trace.IsConnectedWithCtrl)
                    ? 0
                    : (!IsZ)
                        ? double.NaN
                        : Trace.SegExternal( Control.CData.SegDelta );
            }
        }

        public override double RawX
        {
            get
            {
                // The getter reads the marker's Z coordinate, while the setter writes its X. After
                // a write, the control is refreshed only when it is not visible but its top window
                // is.
                return (Trace.IsConnectedWithCtrl) ?
                    ((Marker)MkrControl).Z : _rawX;
            }
            set
            {
                _rawX = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    TrackPeakOff();
                    ((Marker)MkrControl).X = value;
                    if ( !Control.IsVisible && Control.IsTopWindowVisible )
                    {
                        Control.Refresh( RefreshType.Data );
                    }
                }
            }
        }

        public override string RawXUnit
        {
            get
            {
                // This and the following raw properties pass the control's data unit, delta,
                // offset and gap values straight through, giving "" or 0 while disconnected.
                return (Trace.IsConnectedWithCtrl) ? Control.CData.XUnit : "";
            }
        }
        public override double RawXDelta
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ? Control.CData.XDelta : 0;
            }
        }
        public override double RawXOffset
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ? Control.CData.XOffset : 0;
            }
        }
        public override double RawXGapStart
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ? Control.CData.XGapStart : 0;
            }
        }
        public override double RawXGapWidth
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ? Control.CData.XGapWidth : 0;
            }
        }
        public override double RawZ
        {
            get
            {
                // The raw segment is the marker's `Seg` without unit conversion. The setter uses
                // the same tracking-off and conditional-refresh rules as `RawX`.
                return (Trace.IsConnectedWithCtrl) ? 
                    ((Marker)MkrControl).Seg : _rawZ;
            }
            set
            {
                _rawZ = value;
                if ( Trace.IsConnectedWithCtrl )
                {
                    TrackPeakOff();
                    ((Marker)MkrControl).Seg = value;
                    if ( !Control.IsVisible && Control.IsTopWindowVisible )
                    {
                        Control.Refresh( RefreshType.Data );
                    }
                }
            }
        }
        public override string RawZUnit
        {
            get
            {
                return (Trace.IsConnectedWithCtrl) ? Control.CData.SegUnit : "";
            }
        }

        
        #endregion
    }
}
