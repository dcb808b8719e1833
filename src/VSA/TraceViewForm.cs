/*
 * Binds one trace of a VSA measurement to a DrawEngineCtl. InitTraceView builds a
 * DrawEngineAdapter, configures the control, creates the trace, vector-display, multiscan, OBW,
 * ACP and limit step objects, each inside its own ComUtil.Context scope, and wires them to the
 * adapter. The property overrides turn scale, reference, coordinate and demod settings into writes
 * on the control's CScale, CDraw and CData and on the display object Custom, usually followed by a
 * Refresh. Mouse and draw events from the control feed back into the measurement's markers and
 * active trace. UI work goes through ConditionalInvoke, and the draw-after-data handler and
 * SetTrcMinSize share the table size and a pending flag under lock(this).
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BriroDor.Application.Controls;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA;
using Keysight.SA.Data;
using DrawAfterMarkerEventHandler = BriroDor.Graph.DrawEngine.DrawAfterMarkerEventHandler;
using DrawAfterBackgroundEventHandler = BriroDor.Graph.DrawEngine.DrawAfterBackgroundEventHandler;
using DrawAfterDataEventHandler = BriroDor.Graph.DrawEngine.DrawAfterDataEventHandler;
using AgtVsaStepsLib;

namespace BriroDor.Measurements.VSA
{
	using TallalorTrace;
	using TallalorVsaStepsLib;
	using TallalorVsaDataLib;
	using TallalorVsaDisplayLib;
	using DsAnnotStyle = AgtVsaDisplayLib.DsAnnotStyle;
	using DsChg_Type = AgtVsaDisplayLib.DsChg_Type;
	using DsFixPos_Type = AgtVsaDisplayLib.DsFixPos_Type;
	using DsPos_Type = AgtVsaDisplayLib.DsPos_Type;
	using IDisplayTraceInfo = AgtVsaDisplayLib.IDisplayTraceInfo;
	using VsaVectorTraceClass = AgtVsaDisplayLib.VsaVectorTraceClass;

	/// <summary>
	/// summary description for TraceViewForm. mustn't access controls from property accesses
	/// </summary>
	public class TraceViewForm : TraceViewBase
	{
		// trace control form
		public DrawEngineCtl ControlForm { get { return (DrawEngineCtl)_control; } }

		/// <summary>
		/// Like ControlForm, this casts a base-class field; InitTraceView stores a
		/// DrawEngineAdapter in _adapter, so the cast holds once construction has run.
		/// </summary>
		public DrawEngineAdapter AdapterForm { get { return (DrawEngineAdapter)_adapter; } }

		/// <summary>Constructor for TraceView objects</summary>
		public TraceViewForm(IVsaMeasurementBase meas, ResultControl resultCtl, DrawEngineCtl control, int index0)
			: base(meas, null)
		{
			// The base constructor gets null as its second argument, and all real setup happens in
			// InitTraceView; index0 is zero-based and becomes the one-based _index1 there.
			InitTraceView(meas, resultCtl, control, index0);
		}

		/// <summary>
		/// The order of steps matters: the adapter must exist before the steps take its
		/// ITraceThread, Custom must exist before it becomes the adapter's IfcTraceDraw, and
		/// control events are hooked only at the end, after everything they touch has been created.
		/// </summary>
		private void InitTraceView(IVsaMeasurementBase meas, ResultControl resultCtl, object control, int index0)
		{
			// meas is dereferenced on the next lines regardless of the assert, so a null argument
			// fails there.
			AssertUtil.DebugAssert(DebugKey, meas != null, "Measurement instance is NULL!");

			_meas = meas;

            // Only a VsaMeasurementBase counts as connected; otherwise Data() waits for the
            // measurement to finish before reading, and the constructor creates its own data
            // vectors.
            if (_meas is VsaMeasurementBase)
            {
                _isConnectedWithMeas = true;
            }

            _control = control;
			// For example, index0 0 gives _index1 1, which yields the names "Trace1",
			// "Multiscan1", "OBW1", "ACP1" and "Limit1" and the step parameter "Trace" = 1.
			_index1 = index0 + 1;
			// The cast to DrawEngineCtl throws if control is of another type, because the
			// parameter is typed object.
			_adapter = new DrawEngineAdapter((DrawEngineCtl)control, meas);

            // The marker count is unboxed from the data dictionary and is used both for the
            // control's CMarkers.Count and for the display info's MkrCount, so the two agree.
            int numMkr = (int)_meas.DataDictionary[NameStringMarker.NumMarkers];

			ControlForm.DebugName = "Trace_" + _index1;
			ControlForm.Visible = true;
			// The control's own mouse handling of markers is off; marker dragging is handled
			// instead by TrcMouseDown and TrcMouseMove, which go through the measurement's marker
			// objects.
			ControlForm.CMarkers.IsMouseEnable = false;
			// The Y axis starts out manual; DoYScaleAuto later switches it to Limit, and every
			// explicit Y setter switches it back to Manual.
			ControlForm.CScale.YStyle = YAxisType.Manual;
			ControlForm.CScale.LimitData = ScaleLimitType.DataMinMax;

			ControlForm.CDraw.ShapeSize = 45;
			ControlForm.CDraw.AvgLineWidth = 1.5F;
			ControlForm.CDraw.IsMinMaxConnect = true;
			ControlForm.CDraw.SymColor = Color.Red;
			ControlForm.CDraw.SymType = SymbolDrawType.Line;
			ControlForm.CDraw.SymStateShape = StateType.Ellipse;
			ControlForm.CDraw.SymStateSize = 5;
			ControlForm.CDraw.SymPilotShape = StateType.Square;
			ControlForm.CDraw.SymPilotSize = 5;

			ControlForm.CMarkers.Count = numMkr;
			ControlForm.CMarkers.LineWidth = 0.5F;
			ControlForm.CMarkers.IsAnnotVisible = false;

			// trace step
			using (new ComUtil.Context())
			{
				_step = new VsaTraceStepClass();
				Step.Name = "Trace" + _index1;
				// The trace step, Custom and (through Custom) the limit step all share the
				// adapter's ITraceThread interface.
				Step.IfcTraceThread = _adapter as ITraceThread;
				Step.index = _index1;
			}

			// draw trace
			using (new ComUtil.Context())
			{
				_custom = new VsaVectorTraceClass();
				_customInfo = _custom as IDisplayTraceInfo;

				_markerTable = new TextTableAdapter(new TextTable());
				Custom.IfcTraceThread = _adapter as ITraceThread;
				Custom.Index = (short)_index1;
				Custom.MkrTblText = _markerTable;
				// Custom counts markers through the trace step object and writes the marker table
				// into _markerTable.
				Custom.MkrCounter = _step;
				Custom.MkrMagPhs = false;

				_customInfo.MkrCount = (short)numMkr;
				_customInfo.XFixPosition = DsFixPos_Type.DisplayCenter;
			}

			// must do after drawing trace and before multiscan step created
			using (new ComUtil.Context())
			{
				// MarkerCountChanged is called only after IfcTraceDraw is set, so the adapter's
				// marker wrapper sees the new draw interface; the as-cast assumes Markers is a
				// DrawEngineAdapter.CMarkers.
				AdapterForm.IfcTraceDraw = _custom as ITraceDraw;

				(AdapterForm.Markers as DrawEngineAdapter.CMarkers).MarkerCountChanged();
			}

			// multiscan step
			using (new ComUtil.Context())
			{
				_multiScan = new VsaMultiScanStepClass();
				MultiScanStep.Name = "Multiscan" + _index1;
			}

			// occupied bw step
			using (new ComUtil.Context())
			{
				_obw = new VsaObwStepClass();
				Obw.Name = "OBW" + _index1;
				// The "Trace" parameter ties the OBW, ACP and limit steps to this trace's
				// one-based index.
				Obw.set_Parameter("Trace", _index1);
			}

			// adjacent channel power step
			using (new ComUtil.Context())
			{
				_acp = new VsaAcpStepClass();
				Acp.Name = "ACP" + _index1;
				Acp.set_Parameter("Trace", _index1);
			}

			// limit step
			using (new ComUtil.Context())
			{
				_limit = new VsaLimitStepClass();
				Limit.Name = "Limit" + _index1;
				Limit.set_Parameter("Trace", _index1);
				// Limit reuses Custom's trace thread, which was itself taken from the adapter
				// above.
				Limit.IfcTraceThread = Custom.IfcTraceThread;
			}

			// trace and annotations
			_isSystemAnnotations = ((IParameter<bool>)(_meas.DataDictionary["SystemAnnotations"] as IBooleanParameter)).Value;
			// _isSystemAnnotations, read just above, must be set before ResizeFonts, because
			// DoResizeFonts chooses the annotation text perimeter from it; _isSmallFonts false
			// means a 14 pt base font until the first TrcResize.
			_isSmallFonts = false;
			ResizeFonts();
			// DoResizeFonts sets AnnotStyle too, but it may run later through BeginInvoke, so it
			// is also set here directly.
			_customInfo.AnnotStyle = DsAnnotStyle.LowerLeft;
			ControlForm.CAnnotation.XVisible = false;
			ControlForm.CAnnotation.YVisible = false;
			ControlForm.CAnnotation.IsLinesTopAuto = false;
			Custom.XPosition = DsPos_Type.DisplayCenter;

            ControlForm.CData.IsDrawOnDataSet = true;
            ControlForm.IsRefreshOnChanged = true;

			// The spectrogram form receives this trace view together with the measurement.
			_spectrogram = new SpectrogramForm(_meas,this);

			// Each theme change reruns ApplyMetrics with the new colors, and the call below
			// applies the current colors once at construction.
			resultCtl.DefaultMetrics.OnThemeChanged += new MetricsDisplayBase.ThemeChangedHandler(DefaultMetrics_OnThemeChanged);
			ApplyMetrics(resultCtl.DefaultMetrics);

            // For an unconnected measurement, two data vectors are created only when DataVector is
            // still unset, and _dataVector and DataVector end up sharing the first one.
            if (!_isConnectedWithMeas)
            {
                if (DataVector == null)
                {
                    _dataVector = DataVector = MeasData.NewDataVector;
                    _dataVectorB = MeasData.NewDataVector;
                }
            }
           
			// loop after control creation
			InitializeEvents ();
			// The flag is raised only after InitializeEvents, so the connected state is never
			// reported before the handlers exist.
			IsConnectedWithCtrl = true;
		}

		/// <summary>
		/// If sender is not a MetricsDisplayBase, the cast yields null and ApplyMetrics returns
		/// without doing anything.
		/// </summary>
		private void DefaultMetrics_OnThemeChanged(object sender, EventArgs e)
		{
			MetricsDisplayBase metrics = sender as MetricsDisplayBase;
			ApplyMetrics(metrics);
		}

		// must be called inside ComContext
		protected override void ReleaseAdapter(bool disposeAdapter = false)
		{
            // This detaches the adapter from its scan, draw and marker-link interfaces and clears
            // the area below it; _adapter itself stays assigned.
            if (AdapterForm != null)
            {
                AdapterForm.IfcDataScan = null;
                AdapterForm.IfcTraceDraw = null;
                AdapterForm.IfcMarkerLink = null;
                AdapterForm.CtlBelowClear();
            }
		}

		public override int DrawTraceNumber
		{
			get {return _drawTraceNumber;}
			set
			{
				// Setting the same value returns without redrawing; a new value repaints the
				// background, where TrcDrawAfterBackground draws the label, and a negative value
				// turns the label off.
				if (_drawTraceNumber == value) return;
				_drawTraceNumber = value;
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override void ConnectControlEvents()
		{
			// DisconnectControlEvents removes handlers by building new delegates; this works
			// because delegates for the same method and target compare equal.
			ControlForm.DrawAfterMarker += new DrawAfterMarkerEventHandler(TrcDrawAfterMarker);
			ControlForm.DrawAfterBackground += new DrawAfterBackgroundEventHandler(TrcDrawAfterBackground);
			ControlForm.DrawAfterData += new DrawAfterDataEventHandler(TrcDrawAfterData);
			ControlForm.Resize += new EventHandler(TrcResize);
			ControlForm.MouseDown += new MouseEventHandler(TrcMouseDown);
			ControlForm.MouseMove += new MouseEventHandler(TrcMouseMove);
			ControlForm.DoubleClick += new EventHandler(TrcDoubleClick);
		}

		protected override void DisconnectControlEvents()
		{
			ControlForm.DrawAfterMarker -= new DrawAfterMarkerEventHandler(TrcDrawAfterMarker);
			ControlForm.DrawAfterBackground -= new DrawAfterBackgroundEventHandler(TrcDrawAfterBackground);
			ControlForm.DrawAfterData -= new DrawAfterDataEventHandler(TrcDrawAfterData);
			ControlForm.Resize -= new EventHandler(TrcResize);
			ControlForm.MouseDown -= new MouseEventHandler(TrcMouseDown);
			ControlForm.MouseMove -= new MouseEventHandler(TrcMouseMove);
			ControlForm.DoubleClick -= new EventHandler(TrcDoubleClick);
		}

		public override void ReleaseResources()
		{
			// Only the control's data is dropped here; PrepareResources later forces a full
			// refresh.
			ControlForm.CData.Clear();
		}

		public override void PrepareResources()
		{
			ControlForm.Refresh(RefreshType.AllTotal);
		}

		public override void Clear()
		{
			// Resets to a real Y coordinate with empty units, an X range of 0..0 and a Y range of
			// -1..1, then clears the data and does a full refresh.
			ControlForm.CScale.YCoordinate = YCoordType.Real;
			ControlForm.CData.XUnit = "";
			ControlForm.CData.XFirst = 0.0;
			ControlForm.CData.XDelta = 0.0;
			ControlForm.CScale.XDataMin = 0.0;
			ControlForm.CScale.XDataMax = 0.0;
			ControlForm.CData.YUnit = "";
			ControlForm.CScale.YMax = 1.0;
			ControlForm.CScale.YMin = -1.0;

			ControlForm.CData.Clear();
			ControlForm.Refresh(RefreshType.AllTotal);
		}

		protected override void ResizeFonts()
		{
			// Routed through ConditionalInvoke so that the font and CreateGraphics work happen on
			// the measurement's UI thread.
			ConditionalInvoke(DoResizeFonts);
		}

		private void DoResizeFonts()
		{
            // Normal fonts give 14 → small 10, big 18; small fonts give 12 → small max(8.57, 10) =
            // 10, big 15.43.
            double fontSize = _isSmallFonts ? 12.0 : 14.0;
			double smallSize = Math.Max(fontSize * 10.0 / 14.0, 10.0);
			double bigSize = Math.Max(fontSize * 18.0 / 14.0, 10.0);

			Font font = new Font(FontName, (float)fontSize);
			if (font != null)
				ControlForm.Font = font;
			else
				MessageLogger.Instance.Publish("TraceView.ResizeFont: new Font is null", EventLogEntryType.Error);

			// With system annotations, normal fonts give the perimeter 3.786, 2.771, 0.8, 2.2
			// divisions, and small fonts 4.417, 2.771; the second value stays the same because
			// bigSize/fontSize is 18/14 in both cases.
			if (_isSystemAnnotations)
				ControlForm.CAnnotation.TextPerimeter = new Perimeter(
					5.3 * smallSize / fontSize, 2.0 * bigSize / fontSize + 0.2, 0.8, 2.2, PerimeterUnit.Divs);
			else
				ControlForm.CAnnotation.TextPerimeter = new Perimeter(0.4, 0.25, 0.4, 0.25, PerimeterUnit.Divs);
			_customInfo.AnnotStyle = DsAnnotStyle.LowerLeft;

			// The same lock guards _drawWidth, _drawHeight and the pending flag in SetTrcMinSize
			// and TrcDrawAfterData.
			lock (this)
			{
				Graphics g = null;
				try
				{
					// The width and height of a single "0" in the control font give _charSize; the
					// Graphics object is disposed in finally even when measuring throws.
					g = ControlForm.CreateGraphics();
					Font controlFont = ControlForm.Font;
                    if (g != null && controlFont != null)
						_charSize = g.MeasureString("0", controlFont);
					else
					{
						if (controlFont == null)
							MessageLogger.Instance.Publish("TraceView.ResizeFont: control Font is null", EventLogEntryType.Error);
						if (g == null)
							MessageLogger.Instance.Publish("TraceView.ResizeFont: control graphics is null", EventLogEntryType.Error);
					}
				}
				catch (Exception caught)
				{
					// On an exception only a trace line is printed, and _charSize keeps its
					// previous value.
					TracePrint(TraceLevel.Info, "TraceView.ResizeFont: Exception - " + caught.Message);
				}
				finally
				{
					if (g != null)  g.Dispose();
				}
			}
		}

		// ----------------------------------------- limit items -----------------------------------------

		protected override bool IsGraticule
		{
			get {return Custom.GridVisible;}
			set {Custom.GridVisible = value;}
		}

		protected override double[] YData
		{
			// Part index 0 of the Limit data, unlike Data(), which uses 1 and 2 for the upper and
			// lower limits.
			get {return ControlForm.CScale.CInfo.Data(true, DataPartType.Limit, 0);}
		}

		// ----------------------------------------- data waveform ---------------------------------------

		public override double[] Data(CalcDataPartType dataPart, bool isScaleLimit)
		{
			// Scale and offset are captured before any wait and are applied to every X value
			// below.
			double xScale = Custom.XAxisScale;
			double xOffset = Custom.XAxisOffset;

            double[] retVals = null;
            // An unconnected measurement is waited on so the read below sees finished data.
            if(!_isConnectedWithMeas)
            {
                _meas.WaitMeasureDone();
            }

            try
            {
                // UL and LL read channel 1 or 2 of the Y part; because dataPart is rewritten to Y,
                // the X transform below is skipped for them.
                if (dataPart == CalcDataPartType.UL)
                {
                    dataPart = CalcDataPartType.Y;
                    retVals = ControlForm.CScale.CInfo.Data(isScaleLimit, dataPart, 1);
                }
                else if (dataPart == CalcDataPartType.LL)
                {
                    dataPart = CalcDataPartType.Y;
                    retVals = ControlForm.CScale.CInfo.Data(isScaleLimit, dataPart, 2);
                }
                else
                {
                    retVals = ControlForm.CScale.CInfo.Data(isScaleLimit, dataPart, 0);
                }
            }
            catch
            {
            }

            // The values come back untouched when the read failed or returned null (exceptions
            // above are swallowed), when only Y is requested, for vector XY, or for the identity
            // transform of scale 1 and offset 0.
            if(retVals == null || dataPart == CalcDataPartType.Y || IsVectorXY || (xScale == 1.0 && xOffset == 0.0))
            {
                return retVals;
            }

			if (double.IsNaN(xScale) || double.IsNaN(xOffset))
				throw new System.IO.InvalidDataException(string.Format("bad xScale = {0}, xOffset = {1}", xScale, xOffset));
			// XY data is interleaved as x, y, so a step of 2 transforms only the even indices; for
			// example [x0, y0, x1, y1] changes indices 0 and 2.
			int delta = dataPart == CalcDataPartType.XY ? 2 : 1;

			for (int index = 0; index < retVals.Length; index += delta)
				retVals[index] = XExternal(retVals[index], xScale, xOffset);

			return retVals;
		}

		// ------------------------------------------ Y scale stuffs ------------------------------------
		protected override bool TriggerRefLine
		{
			get
			{
				// The display stores this flag as an int; any nonzero value counts as visible, and
				// the setter writes 1 or 0.
				return (Custom.TrgRefLineVisible != 0);
			}
			set
			{
				Custom.TrgRefLineVisible = value ? 1 : 0;
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override double YLogRatio
		{
			get
			{
				double bottom = YBottom;
				// A zero bottom leaves the ratio at float.MaxValue; the result is then clamped up
				// to MIN_LOG_RATIO, and a linear scale always reports MIN_LOG_RATIO. For example,
				// top 1 and bottom 0.001 give 1000.
				double ratio = float.MaxValue;  // 3.402823e+38;
				if (bottom != 0)
					ratio = YTop / YBottom;
				if (ratio < MIN_LOG_RATIO)
					ratio = MIN_LOG_RATIO;
				if (!IsYLog)
					ratio = MIN_LOG_RATIO;
				return CheckValue(ratio);
			}
			set
			{
				CheckValue(value);
				// In linear mode, or when the ratio is unchanged, nothing is written.
				if (!IsYLog || value == YLogRatio)  return;
				if (value < MIN_LOG_RATIO)
					value = MIN_LOG_RATIO;

				Custom.YChanged(DsChg_Type.Auto);
				ControlForm.CScale.YStyle = YAxisType.Manual;
				double refLevel = YRefLevel;

				// Range tracking is switched off only for LinMag, Real and Imag; other coordinates
				// keep it.
				switch (YCoordinate)
				{
					case YCoordinateType.LinMag:
					case YCoordinateType.Real:
					case YCoordinateType.Imag:
						YRefTrackRange = false;
						break;
				}
				try
				{
					// top = ref × ratio^((100 − pos)/100); with ref 1 and ratio 1000, pos 100
					// gives top 1 and bottom 0.001, and pos 0 gives top 1000 and bottom 1. The
					// YTop setter also rewrites YMin, which is why both ends are written again
					// right after.
					YTop = CheckValue(Math.Pow(10.0, Math.Log10(refLevel) + Math.Log10(value) * (100.0 - YRefPosition) / 100.0));
				}
				catch
				{
					YTop = 0;  // log(0) trap
				}
				ControlForm.CScale.YMax = YTop;
				ControlForm.CScale.YMin = YTop / value;
			}
		}

		public override double YPerDiv
		{
			get
			{
				// In log mode the full top-minus-bottom span is returned, not a per-division
				// value; in linear mode, for example, top 10, bottom −90 and 10 ticks give 10 per
				// division.
				double delta = YTop - YBottom;
				if (IsYLog)
					return delta;
				return CheckValue(delta / ControlForm.CGrid.YTicks);
			}
			set
			{
				CheckValue(value);
				if (value == YPerDiv)  return;
				Custom.YChanged(DsChg_Type.Auto);
				ControlForm.CScale.YStyle = YAxisType.Manual;

				// The span is placed around the reference level by YRefPosition percent; ref 0, 10
				// per division and 10 ticks give a span of 100, so pos 100 yields 0/−100 and pos
				// 50 yields 50/−50.
				double delta = IsYLog ? value : value * ControlForm.CGrid.YTicks;
				double refLevel = YRefLevel;

				switch (YCoordinate)
				{
					case YCoordinateType.LinMag:
					case YCoordinateType.Real:
					case YCoordinateType.Imag:
						YRefTrackRange = false;
						break;
				}

				ControlForm.CScale.YMax = refLevel + delta * (100.0 - YRefPosition) / 100.0;
				ControlForm.CScale.YMin = refLevel + delta * (0.0 - YRefPosition) / 100.0;

				RefreshTraceScale();
			}
		}

		protected override YUnitType YUnit
		{
			get
			{
				// Rms and MilliRms on a Watt base both report Power; any other peak style reports
				// Auto.
				switch (ControlForm.CScale.YPeakStyle)
				{
					case PeakType.Pk:
						return YUnitType.Peak;
					case PeakType.Rms:
						return ControlForm.CScale.YBaseStyle == BaseType.Watt ? YUnitType.Power : YUnitType.Rms;
					case PeakType.MilliRms:
						return ControlForm.CScale.YBaseStyle == BaseType.Watt ? YUnitType.Power : YUnitType.MilliRms;
				}
				return YUnitType.Auto;
			}
			set
			{
				// Auto, and any value not listed, ends up as Volt with PeakType.Auto.
				BaseType base1 = BaseType.Volt;
				PeakType peak = PeakType.Auto;
				switch (value)
				{
					case YUnitType.Peak:
						base1 = BaseType.Volt;
						peak = PeakType.Pk;
						break;
					case YUnitType.Rms:
						base1 = BaseType.Volt;
						peak = PeakType.Rms;
						break;
					case YUnitType.Power:
						base1 = BaseType.Watt;
						peak = PeakType.Rms;
						break;
					case YUnitType.MilliRms:
						base1 = BaseType.Volt;
						peak = PeakType.MilliRms;
						break;
				}
				ControlForm.CScale.YBaseStyle = base1;
				ControlForm.CScale.YPeakStyle = peak;
				ControlForm.Refresh(RefreshType.Scale);
				RefreshTraceScale();
			}
		}

		protected override bool YRefVisible
		{
			get {return Custom.RefLineVisible;}
			set
			{
				if (value == YRefVisible) return;
				// The current position is copied into the step before the line is toggled, so the
				// line appears where the scale already places the reference.
				CustomStep.RefLinePos = YRefPosition;
				Custom.RefLineVisible = value;
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override double YRefPosition
		{
			// The position is a percent of the span measured from the bottom: YMin + span ×
			// pos/100 is the reference, so 0 is the bottom and 100 the top.
			get {return CustomStep.RefLinePos;}
			set
			{
				if (value == YRefPosition)  return;
				Custom.YChanged(DsChg_Type.RefValue);
				ControlForm.CScale.YStyle = YAxisType.Manual;

				// Level, ratio and span are captured before RefLinePos changes, because YRefLevel
				// and the others are derived from the current position.
				double refLevel = YRefLevel;
				double logRatio = 0;
				double delta = 0;

				if (IsYLog)
					logRatio = YLogRatio;
				else
					delta = YDelta;
				CustomStep.RefLinePos = value;

				if (YRefTrackRange && YCoordinate == YCoordinateType.LinMag)
				{
					// LinMag tracking pins YMin at 0 and sets YMax = ref/fraction; ref 2 at pos 50
					// gives YMax 4. A position of 0 only sets YMax to float.MaxValue and leaves
					// YMin as it is.
					double fraction = value / 100.0;
					if (fraction == 0.0)
						ControlForm.CScale.YMax = float.MaxValue;   // 3.402823e+38;
					else
					{
						ControlForm.CScale.YMax = refLevel / fraction;
						ControlForm.CScale.YMin = 0.0;
					}
				}
				else if (IsYLog)
				{
					// The same formula as in the YLogRatio setter, which keeps the ratio while
					// moving the reference to the new position.
					double top = Math.Pow(10.0, Math.Log10(refLevel) + Math.Log10(logRatio) * (100.0 - value) / 100.0);
					ControlForm.CScale.YMax = top;
					ControlForm.CScale.YMin = top / logRatio;
				}
				else
				{
					ControlForm.CScale.YMax = refLevel + delta * (100.0 - value) / 100.0;
					ControlForm.CScale.YMin = refLevel + delta * (0.0 - value) / 100.0;
				}
			}
		}

		protected override double YPerDivCalc(double top, double bottom, bool isYLog)
		{
			// Does the same as the YPerDiv getter, but for a caller-supplied top, bottom and log
			// flag rather than the current scale.
			double delta = top - bottom;
			if (isYLog)  return delta;
			return CheckValue(delta / ControlForm.CGrid.YTicks);
		}

		protected override bool IsRefreshOnChanged
		{
			get {return ControlForm.IsRefreshOnChanged;}
			set {ControlForm.IsRefreshOnChanged = value;}
		}

		// ------------------------------------------ X scale stuffs ------------------------------------
		protected override bool XScaleAuto
		{
			get {return ControlForm.CScale.XStyle == XAxisType.Auto;}
			set {ControlForm.CScale.XStyle = value ? XAxisType.Auto : XAxisType.Manual;}
		}

		protected override bool XCenterFreq
		{
			get {return Custom.XPosition == DsPos_Type.DisplayCenter;}
			set
			{
				Custom.XPosition = value ?	DsPos_Type.DisplayCenter : DsPos_Type.DataCenter;
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		public override double XDelta
		{
			// The data spacing multiplied by the display's X scale, without the offset, since a
			// spacing is not shifted.
			get {return ControlForm.CData.XDelta * Custom.XAxisScale;}
		}

		public override double XLeft
		{
			get
			{
				double xMin = 0.0, xMax = 0.0;
				_customInfo.ZStartStop(ref xMin, ref xMax);		// start/stop translated if needed
				return ZExternal(xMin, double.NaN, double.NaN);	  // no inverse translation
			}
			set
			{
				if (!_meas.IsRecalling)
                {
                    StateIndex(NameStringTrace.XScaleAuto).Value = false;
                }
                // The state's X-auto flag is cleared unless a recall is in progress, so a recalled
                // state keeps its own auto setting; the value is converted with ZInternal before
                // it is stored.
                ControlForm.CScale.XDataMin = ZInternal(value);
			}
		}

		public override double XAxisLeft
		{
			get
			{
				// && binds tighter than ||, so this reads IsVectorXY || (IsEye && IsXSymOk); those
				// cases use the axis minimum the control computed.
				if (IsVectorXY || IsEye && IsXSymOk)
					return ControlForm.CScale.CInfo.XAxisMin;
				return XLeft;
			}
		}

		public override double XRight
		{
			get
			{
				double xMin = 0.0, xMax = 0.0;
				_customInfo.ZStartStop(ref xMin, ref xMax);		// start/stop translated if needed
				return ZExternal(xMax, double.NaN, double.NaN);		// no inverse translation
			}
			set
			{
				if (!_meas.IsRecalling)
                {
                    StateIndex(NameStringTrace.XScaleAuto).Value = false;
                }
                // Mirrors the XLeft setter for the right end.
                ControlForm.CScale.XDataMax = ZInternal(value);
			}
		}

		public override double XAxisRight
		{
			get
			{
				if (IsVectorXY || IsEye && IsXSymOk)
					return ControlForm.CScale.CInfo.XAxisMax;
				return XRight;
			}
		}

		protected override bool XLog
		{
			get
			{
				return ControlForm.CScale.XCoordinate == XCoordType.Log;
			}
			set
			{
				ControlForm.CScale.XCoordinate = value ? (XCoordType.Log) : (XCoordType.Linear);
			}
		}

		// V-Grid Center, Polar/Smith Chart only
		protected override double VectorXCenter
		{
			get {return ControlForm.CScale.PolarXCenter;}
			set
			{
				if (value == VectorXCenter)  return;
				// Moving the polar center also forces the Y style to Manual.
				ControlForm.CScale.YStyle = YAxisType.Manual;
				ControlForm.CScale.PolarXCenter = value;
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override XReferencePos XRefPosition
		{
			// The two enums are offset by one: XReferencePos n corresponds to DsFixPos_Type n + 1.
			get {return (XReferencePos)((int)_customInfo.XFixPosition - 1);}
			set
			{
				if (XRefPosition == value)  return;
				_customInfo.XFixPosition = (DsFixPos_Type)((int)value + 1);
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override double YRefLevel
		{
			// There is no stored reference level; it is always recomputed from top, bottom, log
			// mode and position.
			get {return CheckValue(YRefLevelCalc(YTop, YBottom, IsYLog, YRefPosition));}
			set
			{
				CheckValue(value);
				if (value == YRefLevel)  return;
				// In log mode, values below MIN_LOG_REF are raised to it, so the logarithms stay
				// finite.
				if (IsYLog && value < MIN_LOG_REF) value = MIN_LOG_REF;
				Custom.YChanged(DsChg_Type.RefValue);
				ControlForm.CScale.YStyle = YAxisType.Manual;

				// LinMag tracking with a nonzero position: for example, value 3 at pos 75 gives
				// YMax 4 and YMin 0.
				if (YRefTrackRange && IsYRefTrackRangeEnable && !IsEqual(YRefPosition, 0.0) && YCoordinate == YCoordinateType.LinMag)
				{
					double fraction = YRefPosition / 100.0;
					if (fraction == 0.0)
						ControlForm.CScale.YMax = float.MaxValue;  // 3.402823e+38;
					else
					{
						ControlForm.CScale.YMax = value / fraction;
						ControlForm.CScale.YMin = 0.0;
					}
				}
				else if (IsYLog)
				{
					// Both ends are scaled by new/old level, which keeps the log ratio; going from
					// ref 1 to ref 10 multiplies top and bottom by 10.
					double ratio = value / YRefLevel;

					ControlForm.CScale.YMax = YTop * ratio;
					ControlForm.CScale.YMin = YBottom * ratio;
				}
				else
				{
					// move Y-scale without changing Y/Div
					double delta = value - YRefLevel;
					// Both ends shift by the difference, and the "E6" round trip keeps seven
					// significant digits, so sums like 0.30000000000000004 come back as 0.3; both
					// ToString and Parse use the current culture.
					double top = double.Parse((YTop + delta).ToString("E6"));
					double bottom = double.Parse((YBottom + delta).ToString("E6"));
					ControlForm.CScale.YMax = top;
					ControlForm.CScale.YMin = bottom;
				}

				RefreshTraceScale();
			}
		}

		protected override bool YRefTrackRange
		{
			get {return CustomStep.RangeTrack;}
			set
			{
				// Setting the same flag returns without a refresh.
				if (CustomStep.RangeTrack == value)  return;
				CustomStep.RangeTrack = value;
				ControlForm.Refresh(RefreshType.Background);
				RefreshTraceScale();
			}
		}

		public override YCoordinateType YCoordinate
		{
			get
			{
				// The index of DispCord in _cordXlate is the YCoordinateType value; index 6 with
				// only symbols drawn reports Const, and an unmatched value reports Real.
				TrcYCoord ycoord = (TrcYCoord)Custom.DispCord;
				for (int index = 0; index < _cordXlate.Length; index++)
				{
					if (ycoord == _cordXlate[index])
					{
						if (index == 6 && ControlForm.CDraw.IsOnlySymbols)
							return YCoordinateType.Const;
						return (YCoordinateType)index;
					}
				}
				return YCoordinateType.Real;
			}
			set
			{
				// The enum value indexes _cordXlate directly, so every settable value needs an
				// entry there. DispTrackCord reports whether tracking changed.
				bool trackRangeChanged =
					Custom.DispTrackCord((short)_cordXlate[(int)value]);

				ControlForm.CDraw.IsOnlySymbols = (value == YCoordinateType.Const);
				ControlForm.Refresh(RefreshType.Background);

				// The flag is captured before YScaleAuto, which turns tracking off, so it can be
				// restored afterwards.
				bool trackRange = YRefTrackRange;

				if (trackRangeChanged)
				{
					YScaleAuto();
					YRefTrackRange = trackRange;
				}
				else if (trackRange)
				{
					CustomStep.CheckRangeTracking();
				}
				RefreshTraceScale();
			}
		}

		protected override double PhaseOffset
		{
			get {return ControlForm.CScale.PhaseOffset;}
			set
			{
				ControlForm.CScale.PhaseOffset = value;
				// Offset and center always move together through this setter.
				ControlForm.CScale.PhaseCenter = value;  // set both concurrently
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override double UnwrapRef
		{
			// The wrap point is stored in internal Z units; the NaN arguments apply no scale or
			// offset when reading it back.
			get {return ZExternal(ControlForm.CScale.PhaseWrap, double.NaN, double.NaN);}
			set
			{
				ControlForm.CScale.PhaseWrap = ZInternal(value);
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override double Aperture
		{
			get {return ControlForm.CScale.AperturePct;}
			set
			{
				// The value is snapped by ApertureNearest and narrowed to float, so reading it
				// back can differ from what was set.
				ControlForm.CScale.AperturePct = (float)(ApertureNearest(value));
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		public override void YScaleAuto()
		{
			ConditionalInvoke(DoYScaleAuto);
		}

		private void DoYScaleAuto()
		{
			// Limit style lets the control fit the axis to the data; tracking is turned off, and
			// the trace scale is refreshed.
			Custom.YChanged(DsChg_Type.Auto);
			ControlForm.CScale.YStyle = YAxisType.Limit;
			YRefTrackRange = false;
			RefreshTraceScale();
		}

		// ------------------------------------------ allow user to check values. used mainly for limit line script commands --

		protected override bool IsXSegment
		{
			// This is true only when there are segments but fewer than the data points, i.e. 1 ≤
			// SegCount ≤ Count − 1.
			get {return ControlForm.CData.SegCount > 0 && ControlForm.CData.SegCount < ControlForm.CData.Count;}
		}

		// ------------------------------------------- values in MeasData (need Lock) -------------------------------

		public override bool IsDataMinMax
		{
			get {return ControlForm.CData.IsMinMax;}
		}

		// independent Y Range Values

		public override double YTop
		{
			get
			{
				double top = ControlForm.CScale.YMax;
				double bottom = ControlForm.CScale.YMin;
				// Equal ends are widened to top + 1 and bottom − 1 (5/5 reads as 6/4), so spans
				// and ratios derived from them never divide by zero.
				if (top == bottom)
					return top + 1.0;
				CheckValue(top);  // internal value virtually cannot be NaN because of the two above lines
				return top;
			}
			set
			{
				CheckValue(value);
				// The ratio or span is captured before YMax changes and then kept; in linear mode,
				// top 0 and bottom −100 set to top 20 give bottom −80. LinMag tracking leaves YMin
				// alone.
				if (IsYLog && value < MIN_LOG_VAL) value = MIN_LOG_VAL;
				Custom.YChanged(DsChg_Type.Top);
				ControlForm.CScale.YStyle = YAxisType.Manual;

				double ratio = 0.0;
				double delta = 0.0;

				if (IsYLog)
				{
					ratio = YLogRatio;  // keep ratio
				}
				else
				{
					delta = YDelta;  // keep delta
				}
				ControlForm.CScale.YMax = value;
				if (!YRefTrackRange || YCoordinate != YCoordinateType.LinMag)
				{
					ControlForm.CScale.YMin = IsYLog ? (value / ratio) : (value - delta);
				}
			}
		}

		public override double YBottom
		{
			get
			{
				double top = ControlForm.CScale.YMax;
				double bottom = ControlForm.CScale.YMin;
				if (top == bottom)
					return bottom - 1.0;
				CheckValue(bottom);  // internal value virtually cannot be NaN because of the two above lines
				return bottom;
			}
			set
			{
				CheckValue(value);
				// Setting the bottom turns LinMag tracking off, then YMax follows from the kept
				// span or ratio.
				if (IsYLog && value < MIN_LOG_VAL) value = MIN_LOG_VAL;
				Custom.YChanged(DsChg_Type.Bottom);
				ControlForm.CScale.YStyle = YAxisType.Manual;

				double ratio = 0.0;
				double delta = 0.0;

				if (IsYLog)
				{
					ratio = YLogRatio;  // keep ratio
				}
				else
				{
					delta = YDelta;  // keep delta
				}
				if (YCoordinate == YCoordinateType.LinMag)
					YRefTrackRange = false;
				ControlForm.CScale.YMin = value;
				ControlForm.CScale.YMax = IsYLog ? (value * ratio) : (value + delta);
			}
		}

		protected override void YTopBottom(double top, double bottom)
		{
			double delta = 0.0;
			double ratio = 0.0;

			// In log mode each end is raised to at least MIN_LOG_VAL before both are written,
			// bottom first.
			if (IsYLog)
			{
				if (top < MIN_LOG_VAL) top = MIN_LOG_VAL;
				if (bottom < MIN_LOG_VAL) bottom = MIN_LOG_VAL;
				ratio = top / bottom;  // keep ratio constant
			}
			else
			{
				delta = top - bottom;  // keep delta constant
			}
			Custom.YChanged(DsChg_Type.Auto);
			ControlForm.CScale.YStyle = YAxisType.Manual;
			ControlForm.CScale.YMin = bottom;
			ControlForm.CScale.YMax = top;
		}

		protected override bool IsInGrid(int xPix, int yPix)
		{
			// With CDraw visible, the control's grid decides the hit; otherwise the display
			// object's hit test does.
			return ControlForm.CDraw.Visible ? ControlForm.CGrid.IsInGrid(new Point(xPix, yPix)) : Custom.get_InGrid(xPix, yPix);
		}

		public override int ZPoints
		{
			get {return ControlForm.CData.SegCount;}
		}

		public override double ZFirst
		{
			get {return SegExternal(ControlForm.CData.SegFirst);}
		}

		public override double ZLast
		{
			get
			{
				// The last segment is SegFirst + (n − 1) × SegDelta, passed through SegExternal;
				// for example first 0, delta 0.5 and 5 segments give 2.0. With no segments it
				// falls back to ZFirst.
				if (ZPoints < 1) return ZFirst;  // not any segments
				return SegExternal(ControlForm.CData.SegFirst + (ZPoints - 1) * ControlForm.CData.SegDelta);
			}
		}

		protected override bool IsXScaleAuto
		{
			get {return ControlForm.CScale.XStyle == XAxisType.Auto;}
			set {ControlForm.CScale.XStyle = value ? XAxisType.Auto : XAxisType.Manual;}
		}

		protected override bool IsTraceFreq
		{
			get {return IsFreqUnit(ControlForm.CData.XUnit);}
		}

		protected override bool IsTraceTime
		{
			get {return IsTimeUnit(ControlForm.CData.XUnit);}
		}

		protected override bool IsXSymOk
		{
			get
			{
				// This needs at least one point per symbol and an X axis in time units.
				if (ControlForm.CData.PointsPerSymbol < 1) return false;
				return ControlForm.CData.PointsPerSymbol >= 1 && IsTraceTime;
			}
		}

		// ------------------------------------------- demod properties ------------------

		protected override CodeOrder DemodCodeOrder
		{
			// The casts through int assume that matching members of the two enums share numeric
			// values, as do the shape and symbol casts below.
			get {return (CodeOrder)(int)ControlForm.CScale.CodeOrder;}
			set {ControlForm.CScale.CodeOrder = (TallalorTrace.TrcCodeOrder)(int)value;}
		}

		protected override FrequencyUnit DemodFreqUnit
		{
			get {return Custom.XAxisUnitChan ? FrequencyUnit.Carrier : FrequencyUnit.Hz;}
			set
			{
				Custom.XAxisUnitChan = (value == FrequencyUnit.Carrier);
				ControlForm.Refresh(RefreshType.Background);
				XAxisUnitsChanged();
			}
		}

		protected override StateShape DemodStateShape
		{
			get
			{
				return (StateShape)(int)ControlForm.CDraw.SymStateShape;
			}
			set
			{
				ControlForm.CDraw.SymStateShape = (TallalorTrace.TrcStateType)(int)value;
			}
		}

		protected override double DemodStateSize
		{
			get {return ControlForm.CDraw.SymStateSize;}
			set {ControlForm.CDraw.SymStateSize = (float)value;}
		}

		protected override SymbolShape DemodSymbolShape
		{
			get {return (SymbolShape)(int)ControlForm.CDraw.SymType;}
			set {ControlForm.CDraw.SymType = (TallalorTrace.TrcSymbolDrawType)(int)value;}
		}

		protected override TableFormat DemodTblFormat
		{
			get {return Custom.TableHex ? TableFormat.Hexadecimal : TableFormat.Binary;}
			set
			{
				Custom.TableHex = (value == TableFormat.Hexadecimal);
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override TimeUnit DemodTimeUnit
		{
			get {return Custom.XAxisUnitSym ? TimeUnit.Symbol : TimeUnit.Second;}
			set
			{
				Custom.XAxisUnitSym = (value == TimeUnit.Symbol);
				ControlForm.Refresh(RefreshType.Background);
				XAxisUnitsChanged();
			}
		}

		protected override double XEyeLength
		{
			get {return ControlForm.CScale.EyeLength;}
			set
			{
				// Values of 1 and above round to whole numbers, smaller ones to one decimal (0.46
				// → 0.5); Math.Round rounds midpoints to even, so 2.5 becomes 2.
				value = (value >= 1.0) ? Math.Round(value) : Math.Round(value, 1);
				ControlForm.CScale.EyeLength = (float)value;
				ControlForm.Refresh(RefreshType.Background);
			}
		}

		protected override int[] SegColorsArgb
		{
			get
			{
				// The control colors are converted to ARGB ints and passed through InitSegColors
				// before they are returned.
				return InitSegColors(ColorArgbConverter.ToArgbArray(ControlForm.CDraw.SegColors));
			}

			set
			{
				ControlForm.CDraw.SegColors = ColorArgbConverter.ToFormsColorArray(value);
			}
		}

		protected override int SymColorArgb
		{
			get
			{
				return ControlForm.CDraw.SymColor.ToArgb();
			}
			set
			{
				ControlForm.CDraw.SymColor = ColorArgbConverter.ToFormsColor(value);
			}
		}

		protected override bool IsDataValid
		{
			get
			{
				// All three must hold: a state flagged DataValid, a data vector with points, and
				// data loaded in the control.
				IState state = DataState;

				// need the state to exist and to be valid
				if (state == null || !state.get_BoolItem("DataValid", true)) return false;

				// need vector points
				IDataVector temp = state as IDataVector;
				if (temp == null || temp.Points < 1) return false;

				// need control data
				if (ControlForm.CData.DataCount < 1) return false;

				return true;
			}
		}

		private void ApplyMetrics(MetricsDisplayBase metrics)
		{
            // A null metrics object leaves every color unchanged.
            if(metrics == null)
            {
                return;
            }
			// control fore/back
			ControlForm.BackColor = metrics.MetricsBackColor;
			ControlForm.ForeColor = metrics.MetricsTextColor;
			ControlForm.CAnnotation.XColor = metrics.MetricsTextColor;
			ControlForm.CAnnotation.YColor = metrics.MetricsTextColor;

			ControlForm.CDraw.AltColor = new[]{Color.Yellow};

            Color[] colors = metrics.MetricsTraceColors;
			Color[] symbols = {Color.Red, Color.Red, Color.Lime, Color.Red, Color.LightBlue, Color.Red};
			Color[] pilots = {Color.White, Color.White, Color.White, Color.White, Color.White,
				Color.LightBlue};

			// The zero-based trace index is clamped to the last entry of each table; with 6 symbol
			// colors, trace 8 (index 7) uses symbols[5].
			const int TraceOne = 1;
			int index = _index1 - TraceOne;
			ControlForm.CDraw.Color = new[] {colors[Math.Min(index, colors.Length - TraceOne)]};

			// graticule goes with Theme and TSR Metrics
			ControlForm.CGrid.BackColor = metrics.MetricsBackColor;
			// Grid lines are black for the Cobalt theme and gray otherwise, and the border follows
			// the grid color.
			ControlForm.CGrid.Color = metrics.Theme == Themes.Cobalt ? Color.Black : Color.Gray;

			ControlForm.CGrid.BorderColor = ControlForm.CGrid.Color;
			_customInfo.MkrTextColor = (int)UintFromColor(metrics.MetricsSelectColor);

			SymColorArgb = symbols[Math.Min(index, symbols.Length - TraceOne)].ToArgb();
			PilotColorArgb = pilots[Math.Min(index, pilots.Length - TraceOne)].ToArgb();

            // These marker colors are stored first, so the loop below runs after they have
            // changed.
            _colorSelectedMarkerArgb = metrics.MetricsSelectColor.ToArgb();
            _colorInactiveMarkerArgb = metrics.MetricsTextColor.ToArgb();

            if(_meas.Markers != null)
            {
                for(int mkrIndex = 0;mkrIndex<_meas.Markers.Length;mkrIndex++)
                {
                    IMarkerView  mkr = _meas.Markers[mkrIndex];
                    // Reassigning IsSelected to its own value runs the marker's setter again for
                    // each visible marker on this trace.
                    if(mkr.IsVisible && mkr.Trace == this)
                    {
                         mkr.IsSelected = mkr.IsSelected;
                    }
                }
            }
		}

		protected override void SetTrcMinSize()
		{
			lock (this)
			{
				// Clearing the pending flag lets the next TrcDrawAfterData post again; the extra 5
				// pixels of width match the comparison made there.
				_isDrawAfterDataPending = false;
				ControlForm.AutoScrollMinSize = new Size(_drawWidth + 5, _drawHeight);
				ControlForm.AutoScroll = (_drawHeight > 0) || (_drawWidth > 0);
			}
		}

		private void TrcResize(object sender, EventArgs e)
		{
			using (Graphics graphics = ControlForm.CreateGraphics())
			{
				using (Font font14 = new Font(FontName, 14))
				{
					SizeF charSize14 = graphics.MeasureString("0", font14);
					// Small fonts apply when fewer than 15 rows or 30 columns of a 14 pt "0" fit;
					// for example, a 20 px tall character in a 280 px tall control gives 14 rows,
					// so small fonts are used.
					double numYTestChars = ControlForm.Height / charSize14.Height;
					double numXTestChars = ControlForm.Width / charSize14.Width;
					_isSmallFonts = (numYTestChars < 15.0) || (numXTestChars < 30.0);
				}
			}

			ResizeFonts();
		}

		// meas control functions

		// mSync: MouseMove   ---> MarkerSetValue ---> Invoke      ---> Adapter.SetMarkerPosition ---> mAdapter &&
		// mAsync: MouseDown  ---> ...            ---> BeginInvoke ---> Meas active marker change --->           mMeas
		private void TrcMouseMove(object sender, MouseEventArgs e)
		{
			// A move changes a marker only with the left button held, an active marker index of 0
			// or more, and a mouse-down that started marker movement.
			if (e.Button == MouseButtons.Left && ControlForm.CMarkers.Active >= 0 && _isMouseMarker)
			{
				IMarkerView marker = _meas.Markers[ControlForm.CMarkers.Active];
				if (marker.IsVisible && marker.Trace == this) 
					marker.SetPixValue(e.X, e.Y);
			}
		}

		private void TrcMouseDown(object sender, MouseEventArgs e)
		{
			// A first click on a trace that is not active only activates it; _isMouseMarker then
			// stays false, so dragging does not move a marker.
			_isMouseChangeActive = false;
			if (_meas.Traces.ActiveTrace != _index1 - 1)
			{
				_isMouseChangeActive = true;  // at this point, we do not know if we are going to change the markers..
				_meas.Traces.ActiveTrace = _index1 - 1;
			}
			if (e.Button == MouseButtons.Left)
			{
				// A click on the indicator text shows the indicator reason instead of placing a
				// marker.
				_eMouseDownText = FilterTextType(Custom.HitTest(e.X, e.Y));
				_isMouseMarker = false;

				if (_eMouseDownText == DsTxt_Type.Indicators)
					DisplayIndicatorReason();
				else
				{
					if (IsInGrid(e.X, e.Y))
					{
						_isMouseMarker = !_isMouseChangeActive;  // if active trace changed, it's not marker movement
						// The immediate move places the marker at the click point, before any
						// drag.
						TrcMouseMove(sender, e);
					}
				}
			}
		}

		/// <summary>
		/// A double-click runs the zoom-window action stored in the measurement's data dictionary.
		/// </summary>
		private void TrcDoubleClick(object sender, EventArgs e)
		{
			(_meas.DataDictionary[NameStringTraces.ZoomWindow] as VsaImmediateAction).DoCallback();
		}

		private void TrcDrawAfterMarker(object sender, DrawTraceEventArgs e)
		{
			// Markers are re-checked against this trace's one-based index after each marker draw;
			// errors are only logged, so painting goes on.
			if (_meas == null || _meas.Markers == null) return;

			try
			{
				// check marker coordinates
				_meas.Markers.UpdateMarkerPosition(_index1);
			}
			catch (Exception caught)
			{
				TracePrint(TraceLevel.Error, "TrcDrawAfterMarker error: {0}", caught.Message);
			}
		}

		private void TrcDrawAfterBackground(object sender, DrawTraceEventArgs e)
		{
			if (_drawTraceNumber < 0) return;  // not drawing trace numbers

			Graphics graphics = e.Graphics;
			// The label is green for the active trace, i.e. when _drawTraceNumber equals this
			// trace's zero-based index.
			bool isActive = (_drawTraceNumber == _index1 - 1);

			using (Font font = new Font(e.Font.FontFamily, e.Font.SizeInPoints * 2))
			{
				using (Brush brush = new SolidBrush(isActive ? Color.Lime : Color.White))
				{
					string trcNumber = "Trace " + _index1.ToString();
					SizeF szLabel = graphics.MeasureString(trcNumber, font);
					Rectangle rectClient = ControlForm.ClientRectangle;
					// The label is centred in the client area: left = (L + R − width)/2, and top
					// likewise.
					float bigLeft = (rectClient.Left + rectClient.Right - szLabel.Width) / 2.0F;
					float bigTop = (rectClient.Top + rectClient.Bottom - szLabel.Height) / 2.0F;
					graphics.DrawString(trcNumber, font, brush, bigLeft, bigTop);
				}
			}
		}

		// has to wait for data set state for scrollbar
		private void TrcDrawAfterData(object sender, DrawTraceEventArgs e)
		{
			lock (this)
			{
				// The table size is read on every draw; while an earlier SetTrcMinSize is still
				// queued, nothing more is posted, and nothing is posted when size and AutoScroll
				// already match.
				CustomInfo.TableSize(out _drawWidth, out _drawHeight);
				if (_isDrawAfterDataPending)  // do NOT call any controls' even setting
					return;
				Size currentMinSize = ControlForm.AutoScrollMinSize;
				if (_drawHeight == currentMinSize.Height && _drawWidth + 5 == currentMinSize.Width)
				{
					bool isActive = (_drawHeight > 0) || (_drawWidth > 0);
					if (isActive == ControlForm.AutoScroll)
						return;
				}
				_isDrawAfterDataPending = true;

                // The posted call changes the scroll properties later on the UI thread instead of
                // inside the draw handler.
                ControlsHelper.SafeBeginInvoke(ControlForm,
					new MethodInvoker(() => SetTrcMinSize()));
			}
		}

        public void ConditionalInvoke(Action action)
        {
            // Off the UI thread the action is posted and the caller returns before it runs;
            // otherwise it runs inline.
            if(_meas != null && _meas.UISync != null && _meas.UISync.InvokeRequired)
            {
                _meas.UISync.BeginInvoke(action, null);
            }
            else
            {
                action();
            }
        }

        public override void DebugPrint(string indent)
        {
            // One line per trace: indent, one-based index, name and the control's data count.
            TracePrint(TraceLevel.Info,
                "{0}Trace[{1}]: {2}; cnt {3}",
                indent, _index1, Name, ControlForm.CData.DataCount);
        }
	}
}
