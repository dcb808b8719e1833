/*
 * Connects one measurement trace to a WPF DrawEngineCtl. The constructor builds the per-trace COM
 * objects: a trace step, a vector display object, and multiscan, OBW, ACP and limit steps, all
 * named with the one-based trace index. ConnectDrawEngineCtrl must run next. It styles the
 * control, wires the adapter and display interfaces to each other, and subscribes the control
 * events. Almost every property uses the same pattern: a backing field holds the value while no
 * control is connected, and once connected the property reads or writes the control's scale, data
 * or draw settings, usually followed by a Refresh. The Y-axis setters hold the reference level
 * fixed and recompute YMax and YMin, using spans for linear axes and ratios for log axes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using AgtVsaCalc;
using AgtVsaCalcLib;
using AgtVsaDataLib;
using AgtVsaDisplayLib;
using AgtVsaStepsLib;

using Agilent.TMFramework.DataAnalysis;

using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Vsa.Interfaces;
using BriroDor.Graph.DrawEngine;
using DrawEngineCtl = BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl;
using DataPartType = BriroDor.Graph.DrawEngine.Wpf.DataPartType;
using DrawAfterMarkerEventHandler = BriroDor.Graph.DrawEngine.Wpf.DrawAfterMarkerEventHandler;
using DrawAfterDataEventHandler = BriroDor.Graph.DrawEngine.Wpf.DrawAfterDataEventHandler;
using DrawAfterBackgroundEventHandler = BriroDor.Graph.DrawEngine.Wpf.DrawAfterBackgroundEventHandler;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// The base class owns the _control and _adapter fields. This class reaches them through the
    /// ControlWpf and AdapterWpf casts, so both must hold the WPF types.
    /// </summary>
    public class TraceViewWpf : TraceViewBase        // Trace= Display, Vector (ItemBase/Display plugin and DisplayTrace)
    {
        // index of the translated coordinate that may also be shown as constellation only
        private const int ConstCoordIndex = 6;

        /// <summary>
        /// Casts the base _control field on each access. It is null until ConnectDrawEngineCtrl
        /// stores a control, and every caller below tests for that or checks IsConnectedWithCtrl
        /// first.
        /// </summary>
        public DrawEngineCtl ControlWpf
        {
            get
            {
                return (DrawEngineCtl)_control;
            }
        }

        /// <summary>
        /// Casts the base _adapter field. It is null until ConnectDrawEngineCtrl creates the
        /// adapter, which is why ReleaseAdapter tests it before clearing its interfaces.
        /// </summary>
        public DrawEngineAdapterWpf AdapterWpf
        {
            get
            {
                return (DrawEngineAdapterWpf)_adapter;
            }
        }

        /// <summary>
        /// index0 is zero-based. It becomes the one-based _index1 used in every step name and step
        /// parameter. No control exists yet, so until ConnectDrawEngineCtrl runs, the properties
        /// only read and write their local backing fields.
        /// </summary>
        public TraceViewWpf(IVsaMeasurementBase meas, int index0, string nameStringPrefix = null) : base(meas, nameStringPrefix)
        {
            // Initialize Trace only.  The Trace belongs to a Display.

            _colorSelectedMarkerArgb = ColorArgbConverter.ToArgb(255, 0, 255, 0);     // green
            _colorInactiveMarkerArgb = ColorArgbConverter.ToArgb(Colors.White);
            _needToRefreshYCoordinate = false;
            InitTraceViewOnly(meas, index0);
        }

        // init VSA trace object only
        private void InitTraceViewOnly(IVsaMeasurementBase meas, int index0)
        {
            _meas = meas;
            // Only a VsaMeasurementBase counts as a connected measurement. Any other
            // IVsaMeasurementBase leaves _isConnectedWithMeas false, which makes Data wait for the
            // measurement to finish and makes this method create the trace's own data vectors
            // below.
            if (_meas is VsaMeasurementBase)
            {
                _isConnectedWithMeas = true;
            }

            // For example, index0 = 0 gives _index1 = 1, which produces the names "Trace1",
            // "Multiscan1", "OBW1", "ACP1" and "Limit1".
            _index1 = index0 + 1;
            // The explicit cast unboxes the data dictionary entry, so that entry must hold an int
            // or this line throws.
            int mkrCount = (int)_meas.DataDictionary[NameStringMarker.NumMarkers];

            // Each COM object is created and configured inside its own ComUtil.Context
            // using-block, and that block is disposed as soon as the object is set up.
            using (new ComUtil.Context())
            {
                // The trace step must exist before the display object below, because that object
                // takes the step as its MkrCounter.
                _step = new AgtVsaStepsLib.VsaTraceStepClass();
                Step.Name = "Trace" + _index1;

                ((AgtVsaStepsLib.ITraceStep)_step).index = _index1;
            }

            using (new ComUtil.Context())
            {
                // _customInfo is the same display object seen through IDisplayTraceInfo. The
                // as-cast gives null if the interface is absent, and the MkrCount line below would
                // then throw.
                _custom = new AgtVsaDisplayLib.VsaVectorTraceClass();
                _customInfo = _custom as AgtVsaDisplayLib.IDisplayTraceInfo;

                _custom.Index = (short)_index1;
                _custom.MkrCounter = _step;
                _custom.MkrMagPhs = false;
                _customInfo.MkrCount = (short)mkrCount;
                // XFixPosition is the value that the XRefPosition property reads and writes,
                // offset by one against XReferencePos.
                _customInfo.XFixPosition = AgtVsaDisplayLib.DsFixPos_Type.FixPos_Start;
                _custom.XPosition = AgtVsaDisplayLib.DsPos_Type.Center;
                _custom.XPositionPowerSpectrum = AgtVsaDisplayLib.DsPos_Type.Start;
                _customInfo.AnnotStyle = AgtVsaDisplayLib.DsAnnotStyle.Depend;
            }

            using (new ComUtil.Context())
            {
                _multiScan = new AgtVsaStepsLib.VsaMultiScanStepClass();
                MultiScanStep.Name = "Multiscan" + _index1;
            }
            using (new ComUtil.Context())
            {
                _obw = new AgtVsaStepsLib.VsaObwStepClass();
                Obw.Name = "OBW" + _index1;
                // The OBW, ACP and limit steps each get the one-based trace number as their
                // "Trace" parameter, which ties each step to this trace.
                Obw.set_Parameter("Trace", _index1);
            }
            using (new ComUtil.Context())
            {
                _acp = new AgtVsaStepsLib.VsaAcpStepClass();
                Acp.Name = "ACP" + _index1;
                Acp.set_Parameter("Trace", _index1);
            }
            using (new ComUtil.Context())
            {
                _limit = new AgtVsaStepsLib.VsaLimitStepClass();
                Limit.Name = "Limit" + _index1;
                Limit.set_Parameter("Trace", _index1);
            }

            // The spectrogram receives this trace object, so it is built only after all the steps
            // and the display object exist.
            _spectrogram = new SpectrogramWpf(_meas, this);

            // A trace with no VsaMeasurementBase behind it gets fresh data vectors from MeasData.
            // This happens only if DataVector is still null, so vectors that are already assigned
            // are kept.
            if (!_isConnectedWithMeas)
            {
                if (DataVector == null)
                {
                    IDataVector dataVector = MeasData.NewDataVector;
                    _dataVector = dataVector;
                    DataVector = dataVector;
                    _dataVectorB = MeasData.NewDataVector;
                }
            }
        }

        // Hook up the DrawEngine control
        public void ConnectDrawEngineCtrl(DrawEngineCtl control)
        {
            // Both ControlWpf and AdapterWpf depend on these two assignments, so they must come
            // before any other use of the control in this method.
            _control = control;
            
            _adapter = new DrawEngineAdapterWpf(control, _meas);

            // Auto-refresh is switched off here so that each property set below does not redraw
            // the control. Both branches turn it back on before events are connected.
            ControlWpf.IsRefreshOnChanged = false;      // don't auto-refresh while changing properties

            // The "Trace_" DebugName prefix marks a control that has already been styled. A
            // control that already carries it skips all styling and only has its interfaces
            // rewired in the else branch.
            if (!ControlWpf.DebugName.StartsWith("Trace_"))
            {
                ControlWpf.DebugName = "Trace_" + _index1;
                ControlWpf.Background = new SolidColorBrush(Colors.Black);      // DrawEngineCtl;
                ControlWpf.BorderStyle = BorderType.None;

                ControlWpf.DrawLimit = DrawLimitType.FullWindow;

                ControlWpf.FontFamily = new FontFamily("Microsoft Sans Serif");
                ControlWpf.FontSize = 13.0;
                ControlWpf.Foreground = new SolidColorBrush(Colors.White);

                ControlWpf.Visibility = Visibility.Visible;

                ControlWpf.CAnnotation.TextPerimeter = new Perimeter(7, 3, 0.8, 2.2, PerimeterUnit.TenPoint); // CAnno
                ControlWpf.CAnnotation.XVisible = false;                        // CAnno
                ControlWpf.CAnnotation.YVisible = false;                        // CAnno
                ControlWpf.CAnnotation.IsLinesTopAuto = false;		            // CAnno

                Color anoText = Colors.White;                        // CAnno
                ControlWpf.Foreground = new SolidColorBrush(anoText);            // control hings on this - setting anno .ForeColor changes both
                ControlWpf.CAnnotation.XYIsForeColor = false;                   // CAnno
                ControlWpf.CAnnotation.XColor = anoText;                        // CAnno
                ControlWpf.CAnnotation.YColor = anoText;                        // CAnno

                ControlWpf.CData.IsDrawOnDataSet = true;                     // CData
                // CData.Count is what IsXSegment compares SegCount against.
                ControlWpf.CData.Count = 2;                                     // CData

                ControlWpf.CDraw.ShapeSize = 45;		                    // CDraw
                ControlWpf.CDraw.AvgLineWidth = 1.5f;                             // CDraw
                ControlWpf.CDraw.IsMinMaxConnect = true;                        // CDraw

                ControlWpf.CDraw.SymColor = Colors.White;                       // CDraw
                ControlWpf.CDraw.SymType = SymbolDrawType.SymbolTypeStates;      // CDraw
                ControlWpf.CDraw.SymStateShape = StateType.Circle;             // CDraw
                ControlWpf.CDraw.SymStateSize = 5;           // float          // CDraw
                ControlWpf.CDraw.SymPilotShape = StateType.FilledBox;          // CDraw
                ControlWpf.CDraw.SymPilotSize = 5;            // float              // CDraw

                // Each draw setting is a one-element array, one entry for the single drawn trace.
                // ApplyMetrics later replaces Color with the color chosen for this trace's index.
                ControlWpf.CDraw.AltColor = new Color[] { Colors.Yellow };       // CDraw
                ControlWpf.CDraw.Color = new Color[]{ Colors.White };          // CDraw
                ControlWpf.CDraw.GraphType = new GraphDrawType[1];  // default
                ControlWpf.CDraw.LineWidth = new float[] { 0.5f };                // CDraw
                ControlWpf.CDraw.PointType = PointDrawType.DrawAsLine;         // CDraw

                ControlWpf.CGrid.BackColor = Colors.Black;				    // LoadSettings does something similar - overrides default.
                ControlWpf.CGrid.BorderColor = Colors.Gray;                     // CGrid
                ControlWpf.CGrid.Color = Colors.Gray;                            // CGrid
                ControlWpf.CGrid.BorderLineWidth = 2;                             // CGrid	
                ControlWpf.CGrid.XLineType = GridDrawType.Line;                 // CGrid
                ControlWpf.CGrid.YLineType = GridDrawType.Line;                 // CGrid

                // Reads the control's segment colors through the getter, which passes them through
                // InitSegColors, and writes the result back to the control as WPF colors.
                SegColorsArgb = SegColorsArgb;

                // The marker count is read again here so that the control gets exactly one marker
                // slot per measurement marker.
                int mkrCount = (int)_meas.DataDictionary[NameStringMarker.NumMarkers];

                ControlWpf.CMarkers.Count = mkrCount;                      // CMarker
                ControlWpf.CMarkers.LineWidth = 0.5f;                             // CMarker
                ControlWpf.CMarkers.IsAnnotVisible = false;                     // CMarker
                // The control's own mouse and key marker handling is off. Marker dragging is done
                // instead by TrcMouseDown and TrcMouseMove, which move the active marker through
                // IMarkerView.SetPixValue.
                ControlWpf.CMarkers.IsMouseEnable = false;                      // CMarker
                ControlWpf.CMarkers.IsKeyEnable = false;                       // CMarker

                // The Y axis starts manual. Every Y setter below forces Manual again, and only
                // YScaleAuto switches it to Auto.
                ControlWpf.CScale.YStyle = YAxisType.Manual;              // CScale
                ControlWpf.CScale.XAxisStyle = YAxisType.Manual;          // CScale
                ControlWpf.CScale.LimitData = ScaleLimitType.DataAllowance; // CScale
                ControlWpf.CScale.XCoordinate = XCoordType.XScaleLinear;              // CScale       
                ControlWpf.CScale.XStyle = XAxisType.Auto;                        // CScale

                // The marker table is created only once and kept on this object, so a later
                // connection in the else branch hands the same table to the display.
                if (_markerTable == null)
                {
                    _markerTable = new TextTableAdapterWpf(new TextTableCtl());
                }

                // Rewires the interfaces in both directions. The step, the display and the limit
                // step get the adapter as ITraceThread, and the adapter draws through the
                // display's ITraceDraw. The as-casts give null if an interface is missing.
                _custom.MkrTblText = _markerTable;
                _step.IfcTraceThread = _adapter as AgtTrace.ITraceThread;
                _custom.IfcTraceThread = _adapter as AgtTrace.ITraceThread;
                AdapterWpf.IfcTraceDraw = _custom as AgtTrace.ITraceDraw;
                _limit.IfcTraceThread = _custom.IfcTraceThread;

                ControlWpf.IsRefreshOnChanged = true;
                ApplyMetrics();     // This needs to happen before the controls are loaded or 
                                    // the UI thread will complain trying to change their properties.
            }
            else
            {
                // already connected
                _custom.MkrTblText = _markerTable;
                // Same wiring as the styling branch, without restyling the control. The display
                // and adapter objects still need each other's interfaces for this connection.
                _step.IfcTraceThread = _adapter as AgtTrace.ITraceThread;
                _custom.IfcTraceThread = _adapter as AgtTrace.ITraceThread;
                AdapterWpf.IfcTraceDraw = _custom as AgtTrace.ITraceDraw;
                _limit.IfcTraceThread = _custom.IfcTraceThread;
                ControlWpf.IsRefreshOnChanged = true;
            }

            // C# events add a handler once per subscription, so a second call to
            // ConnectDrawEngineCtrl without DisconnectControlEvents in between makes every handler
            // run twice.
            ConnectControlEvents();
            // From here on, IsConnectedWithCtrl routes the property overrides to the control
            // instead of their local backing fields.
            _isConnectedWithCtrl = true;
        }
        /// <summary>
        /// Chooses the trace line color, symbol color and pilot color from twelve-entry tables,
        /// indexed by the zero-based trace index.
        /// </summary>
        private void ApplyMetrics()
        {
           // Set the color for each trace coming up.  Use the same colors as E44xx
            int[] traceColors = new int[]
                {
                    ColorArgbConverter.ToArgb(255, 255, 255, 0),    // yellow
                    ColorArgbConverter.ToArgb(255, 51, 255, 0),     // green
                    ColorArgbConverter.ToArgb(255, 51, 133, 255),   // blue
                    ColorArgbConverter.ToArgb(255, 255, 0, 92),     // pink
                    ColorArgbConverter.ToArgb(255, 0, 255, 255),    // cyan
                    ColorArgbConverter.ToArgb(255, 255, 0, 255),    // violet
                    ColorArgbConverter.ToArgb(255, 136, 64, 255),   // dk violet 136, 64, 255
                    ColorArgbConverter.ToArgb(255, 255, 96, 32),    // orange 255, 96, 32
                    ColorArgbConverter.ToArgb(255, 153, 255, 182),  // tan COLOR_TAN
                    ColorArgbConverter.ToArgb(255, 255, 196, 128),  // lt orange 255, 196, 128
                    ColorArgbConverter.ToArgb(255, 221, 118, 147),  // brt red 221, 118, 147
                    ColorArgbConverter.ToArgb(255, 192, 144, 255)   // brt violet 192, 144, 255
                };

            // Symbol and pilot colors are indexed in step with traceColors, so the symbol color
            // for each trace is paired with the line color in the same position.
            int[] symColors = new int[]
                {
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),  // red
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 0),  // green  
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 255),  // cyan - needed for visibility
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 0),  // green on violet is next hardest to see
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 0),  // green on brt red next hardest to see
                    ColorArgbConverter.ToArgb(255, 255, 0, 0)
                };

            int[] pilotColors = new int[]
                {
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),  // red
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 0),  // green  
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 255),  // cyan - needed for visibility
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 0),  // green on violet is next hardest to see
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 255, 0, 0),
                    ColorArgbConverter.ToArgb(255, 0, 255, 0),  // green on brt red next hardest to see
                    ColorArgbConverter.ToArgb(255, 255, 0, 0)
                };

            // k is the zero-based trace index. Each index is clamped to the last table entry, so
            // trace 14 gives k = 13, and Min(13, 11) = 11 picks the last color.
            int k = this._index1 - 1;
            int i = Math.Min(k, traceColors.Length - 1);
            int j = Math.Min(k, symColors.Length - 1);

            ControlWpf.CDraw.Color = new Color[] { ColorArgbConverter.ToWpfColor(traceColors[i]) };
            SymColorArgb = symColors[j];

            int j2 = Math.Min(k, pilotColors.Length - 1);
            PilotColorArgb = pilotColors[j2];
        }
        /// <summary>
        /// Detaches the adapter from the scan, draw and marker-link interfaces so that it no longer
        /// reaches the display objects. The adapter is disposed only when the caller asks for it.
        /// </summary>
        protected override void ReleaseAdapter(bool disposeAdapter = false)
        {
            if (AdapterWpf != null)
            {
                if (AdapterWpf.IfcDataScan != null)
                {
                    AdapterWpf.IfcDataScan = null;
                }
                if (AdapterWpf.IfcTraceDraw != null)
                {
                    AdapterWpf.IfcTraceDraw = null;
                }
                if (AdapterWpf.IfcMarkerLink != null)
                {
                    AdapterWpf.IfcMarkerLink = null;
                }
                if(disposeAdapter)
                {
                    AdapterWpf.Dispose();
                }
            }
        }

        /// <summary>
        /// The setter redraws only when the number actually changes, and it refreshes the trace
        /// count rather than all the data.
        /// </summary>
        public override int DrawTraceNumber
        {
            get
            {
                return _drawTraceNumber;
            }
            set
            {
                if (_drawTraceNumber == value)
                {
                    return ;
                }

                _drawTraceNumber = value;
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        /// <summary>
        /// Subscribes the seven control events. DisconnectControlEvents removes exactly this set.
        /// </summary>
        protected override void ConnectControlEvents()
        {
            if (ControlWpf != null)
            {
                ControlWpf.DrawAfterMarker += new DrawAfterMarkerEventHandler(this.TrcDrawAfterMarker);
                ControlWpf.DrawAfterBackground += new DrawAfterBackgroundEventHandler(this.TrcDrawAfterBackground);
                ControlWpf.DrawAfterData += new DrawAfterDataEventHandler(this.TrcDrawAfterData);
                ControlWpf.SizeChanged += new SizeChangedEventHandler(this.TrcResize);
                ControlWpf.MouseDown += new MouseButtonEventHandler(this.TrcMouseDown);
                ControlWpf.MouseMove += new MouseEventHandler(this.TrcMouseMove);
                ControlWpf.MouseDoubleClick += new MouseButtonEventHandler(this.TrcDoubleClick);
            }
        }

        /// <summary>
        /// Only control events are detached here, through DisconnectControlEvents.
        /// </summary>
        protected override void DisconnectEvents()
        {
            DisconnectControlEvents();
        }
        protected override void DisconnectControlEvents()
        {
            if (ControlWpf != null)
            {
                // Removing a freshly created delegate works because C# delegates compare equal
                // when they have the same target and method, so each handler subscribed in
                // ConnectControlEvents is matched and removed.
                ControlWpf.DrawAfterMarker -= new DrawAfterMarkerEventHandler(this.TrcDrawAfterMarker);
                ControlWpf.DrawAfterBackground -= new DrawAfterBackgroundEventHandler(this.TrcDrawAfterBackground);
                ControlWpf.DrawAfterData -= new DrawAfterDataEventHandler(this.TrcDrawAfterData);
                ControlWpf.SizeChanged -= new SizeChangedEventHandler(this.TrcResize);
                ControlWpf.MouseDown -= new MouseButtonEventHandler(this.TrcMouseDown);
                ControlWpf.MouseMove -= new MouseEventHandler(this.TrcMouseMove);
                ControlWpf.MouseDoubleClick -= new MouseButtonEventHandler(this.TrcDoubleClick);
            }
        }

        /// <summary>
        /// The as-cast yields null if the GraticuleState entry is not an IBooleanParameter, and
        /// reading Value would then throw.
        /// </summary>
        public override void UpdateTraceViewStatesOnConnected()
        {
            IBooleanParameter graticuleState = _meas.DataDictionary[NameStringTrace.GraticuleState] as IBooleanParameter;

            IsGraticule = graticuleState.Value;
        }

        /// <summary>
        /// Clears only the plotted data and keeps the scale settings. PrepareResources reverses
        /// this with a full data refresh.
        /// </summary>
        public override void ReleaseResources()
        {
            if (_isConnectedWithCtrl)
            {
                ControlWpf.CData.Clear();
            }
        }

        public override void PrepareResources()
        {
            if (_isConnectedWithCtrl)
            {
               Refresh(RefreshType.RefreshAllData);
            }
        }

        /// <summary>
        /// Resets the control to an empty linear plot: units are cleared, the X origin, spacing and
        /// limits are set to zero, and Y runs from -1 to 1. It then clears the data and redraws.
        /// </summary>
        public override void Clear()
        {
            if (_isConnectedWithCtrl)
            {
                ControlWpf.CScale.YCoordinate = YCoordType.YLinear;

                ControlWpf.CData.XUnit = "";
                ControlWpf.CData.XFirst = 0;
                ControlWpf.CData.XDelta = 0;
                ControlWpf.CScale.XDataMin = 0;
                ControlWpf.CScale.XDataMax = 0;

                ControlWpf.CData.YUnit = "";
                ControlWpf.CScale.YMax = 1;
                ControlWpf.CScale.YMin = -1;

                ControlWpf.CData.Clear();
                Refresh(RefreshType.RefreshAllData);
            }
        }


        /// <summary>
        /// Reads data series 0 with scale limiting on, or returns null when no control is
        /// connected.
        /// </summary>
        protected override double[] YData
        {
            get
            {
                if (_isConnectedWithCtrl)
                    return ControlWpf.CScale.CInfo.Data(true, DataPartType.YData, 0);

                return null;
            }
        }

        /// <summary>
        /// UL and LL return the Y values of data series 1 and 2, and every other part reads series
        /// 0. Any exception from the control leaves calc null. X values are converted with
        /// ZExternal only when they are not Y data, not a vector XY plot, and the axis scale or
        /// offset differs from 1 and 0.
        /// </summary>
        public override double[] Data(CalcDataPartType dataPart, bool isScaleLimit)
        {
            if (!IsConnectedWithCtrl)
                return null;

            // The axis scale and offset are read before the wait below, and all values read
            // afterwards are converted with them.
            double xScale = _custom.XAxisScale;
            double xOffset = _custom.XAxisOffset;

            // A trace may be recalled with data before the measurement is armed.  
            //  In that case MeasureProcessing and ReuseProcessing can access the 
            //  trace data before it is complete from a background thread.
            if (!_isConnectedWithMeas)
                _meas.WaitMeasureDone();

            double[] calc = null;

            try
            {
                if (dataPart == CalcDataPartType.UL)
                {
                    // dataPart is rewritten to Y so the check below returns the limit data
                    // unconverted.
                    dataPart = CalcDataPartType.Y;
                    calc = ControlWpf.CScale.CInfo.Data(isScaleLimit, dataPart, 1);
                }
                else if (dataPart == CalcDataPartType.LL)
                {
                    dataPart = CalcDataPartType.Y;
                    calc = ControlWpf.CScale.CInfo.Data(isScaleLimit, dataPart, 2);
                }
                else
                {
                    calc = ControlWpf.CScale.CInfo.Data(isScaleLimit, dataPart, 0);
                }
            }
            catch
            {
            }

            // Returns raw data when no X conversion applies. When scale is 1 and offset is 0,
            // conversion would change nothing.
            if (calc == null || dataPart == CalcDataPartType.Y || IsVectorXY || ((xScale == 1.0) && (xOffset == 0.0)))
                return calc;

            // A NaN scale or offset would spoil every converted X value, so it throws
            // InvalidDataException instead.
            if (double.IsNaN(xScale) || double.IsNaN(xOffset))
                throw new InvalidDataException(string.Format("bad xScale = {0}, xOffset = {1}", xScale, xOffset));

            // XY data alternates x and y, so a stride of 2 converts only the x entries. For [x0,
            // y0, x1, y1], ix takes the values 0 and 2.
            int xInc = (dataPart == CalcDataPartType.XY) ? 2 : 1;
            for (int ix = 0; ix < calc.Length; ix += xInc)
            {
                if (!IsVectorXY)
                {
                    calc[ix] = ZExternal(calc[ix], xScale, xOffset);
                }
            }
            return calc;
        }


        /// <summary>
        /// Reads the display object's GridVisible once a control is connected, or the local field
        /// before that.
        /// </summary>
        protected override bool IsGraticule
        {
            get
            {
                if (!IsConnectedWithCtrl)
                    return _isGraticule;

                return _custom.GridVisible;
            }
            set
            {
                // The local field is updated even while unconnected, so the value survives until a
                // control is attached.
                _isGraticule = value;

                if (!IsConnectedWithCtrl)
                    return;
                _custom.GridVisible = value;
            }

        }
        protected override bool TriggerRefLine
        {
            get
            {
                if (!IsConnectedWithCtrl)
                    return false;

                // The display object stores visibility as a short, where 0 means hidden and any
                // other value means visible.
                return _custom.TrgRefLineVisible != 0;
            }
            set
            {
                if (!IsConnectedWithCtrl)
                    return;
                _custom.TrgRefLineVisible = (short)(value ? 1 : 0);
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        private bool _isGraticule = true;
        /// <summary>
        /// The default sits just above 1, a near-zero log span, and is used while no control is
        /// connected.
        /// </summary>
        private double _localYLogRatio = 1.000001;

        /// <summary>
        /// The getter derives the ratio from the current YTop and YBottom, clamps it to
        /// MIN_LOG_RATIO, and returns MIN_LOG_RATIO on a linear axis. For example, top 1 and bottom
        /// 0.001 give 1000. The setter keeps the reference level fixed and moves top and bottom
        /// around it.
        /// </summary>
        protected override double YLogRatio
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYLogRatio;
                }
                double bottom = YBottom;
                // float.MaxValue stands in when the bottom is zero, because the division would
                // have no finite result.
                double ratio = float.MaxValue;

                if (bottom != 0)
                    ratio = YTop / YBottom;

                if (ratio < MIN_LOG_RATIO)
                    ratio = MIN_LOG_RATIO;

                if (!IsYLog)
                {
                    ratio = MIN_LOG_RATIO;
                }
                return CheckValue(ratio);
            }
            set
            {
                _localYLogRatio = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                CheckValue(value);      // pass_thru
                // The setter changes only log axes, and it skips the work when the value equals
                // the current ratio.
                if (!IsYLog || value == YLogRatio)
                    return;
                if (value < MIN_LOG_RATIO)
                    value = MIN_LOG_RATIO;

                _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_YAxis);
                ControlWpf.CScale.YStyle = YAxisType.Manual;

                // The reference level is captured before YMax or YMin changes, because YRefLevel
                // is derived from them.
                double level = YRefLevel;            // keep the reference level constant

                switch (YCoordinate)
                {
                    case YCoordinateType.Real:
                    case YCoordinateType.Imag:
                    case YCoordinateType.IQ:
                        YRefTrackRange = false;      // YRefTrackRange not allowed to be enabled
                        break;
                }
                try
                {
                    // Puts the reference level at YRefPosition percent of the log span. With level
                    // 1, ratio 1000 and position 50, the top is 10^(0 + 3 × 0.5) ≈ 31.6. Any
                    // exception in the calculation sets YTop to 0.
                    YTop = CheckValue(Math.Pow(10.0, Math.Log10(level) + Math.Log10(value) * (100.0 - YRefPosition) / 100.0));
                }
                catch
                { YTop = 0; }
                ControlWpf.CScale.YMax = YTop;              // bottomOfGrid
                // The bottom of the span is the top divided by the ratio. In the example above,
                // that is 31.6 / 1000 ≈ 0.0316.
                ControlWpf.CScale.YMin = YTop / value;      // topOfGrid
            }
        }

        private double _loaclYPerDiv;

        /// <summary>
        /// In linear mode, YPerDiv is the span divided by the grid's YTicks. For example, top 10,
        /// bottom -90 and 10 ticks give 10 per division. In log mode the whole span is returned
        /// without dividing.
        /// </summary>
        public override double YPerDiv
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _loaclYPerDiv;
                }
                double aperDiv = YTop - YBottom;
                if (IsYLog)
                {
                    return aperDiv;
                }
                return CheckValue(aperDiv / ControlWpf.CGrid.YTicks);
            }
            // PerDiv and RefPos change to limits and to fill or push the limits through graticule bottom to top divisions 
            set
            {
                _loaclYPerDiv = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                CheckValue(value);
                // Equal values return early, so setting the current value causes no rescale and no
                // refresh.
                if (value == YPerDiv)
                    return;

                _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_YAxis);
                ControlWpf.CScale.YStyle = YAxisType.Manual;

                // In linear mode the whole span is the value per division times the tick count. In
                // log mode the value is used as the span itself.
                double aperDiv = IsYLog ? value : value * ControlWpf.CGrid.YTicks;
                double level = YRefLevel;
                switch (YCoordinate)
                {
                    case YCoordinateType.Real:
                    case YCoordinateType.Imag:
                    case YCoordinateType.IQ:
                        YRefTrackRange = false;      // YRefTrackRange not allowed to be enabled
                        break;
                }
                // Places the span around the fixed reference level at YRefPosition percent from
                // the bottom. With level 0, a span of 100 and position 100, YMax is 0 and YMin is
                // -100.
                ControlWpf.CScale.YMax = level + aperDiv * (100.0 - YRefPosition) / 100.0;
                ControlWpf.CScale.YMin = level + aperDiv * (0.0 - YRefPosition) / 100.0;
                RefreshTraceScale();
            }
        }

        private YUnitType _localYUnit;
        /// <summary>
        /// Maps the control's peak style and base style to a YUnitType. An RMS style on a power
        /// base reads back as Power, and a peak style with no match reads back as Auto.
        /// </summary>
        protected override YUnitType YUnit
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYUnit;
                }

                switch (ControlWpf.CScale.YPeakStyle)
                {
                    case PeakType.AmpPeak:
                        return YUnitType.Peak;

                    case PeakType.AmpRms:
                        if (ControlWpf.CScale.YBaseStyle == BaseType.Power)
                            return YUnitType.Power;
                        return YUnitType.Rms;

                    case PeakType.MilliRms:
                        if (ControlWpf.CScale.YBaseStyle == BaseType.Power)
                            return YUnitType.Power;
                        return YUnitType.MilliRms;

                    default:
                        break;
                }

                return YUnitType.Auto;
            }
            set
            {
                _localYUnit = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                BaseType yBase = BaseType.Voltage;
                PeakType yPeak = default(PeakType);
                // A value with no case here, such as Auto, leaves the voltage base with the
                // default PeakType.
                switch (value)
                {
                    case YUnitType.Peak:
                        yBase = BaseType.Voltage;
                        yPeak = PeakType.AmpPeak;
                        break;
                    case YUnitType.Rms:
                        yBase = BaseType.Voltage;
                        yPeak = PeakType.AmpRms;
                        break;
                    case YUnitType.Power:
                        yBase = BaseType.Power;
                        yPeak = PeakType.AmpRms;
                        break;
                    case YUnitType.MilliRms:
                        yBase = BaseType.Voltage;
                        yPeak = PeakType.MilliRms;
                        break;
                }

                ControlWpf.CScale.YBaseStyle = yBase;
                ControlWpf.CScale.YPeakStyle = yPeak;

                Refresh(RefreshType.RefreshTraceCount);
                RefreshTraceScale();
            }
        }

        private bool _localYRefVisible;
        /// <summary>
        /// Visibility lives on the display object, while the line's position lives on CustomStep.
        /// </summary>
        protected override bool YRefVisible
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYRefVisible;
                }

                return ( _custom.RefLineVisible);
            }
            set
            {
                _localYRefVisible = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                if (value == YRefVisible)
                    return;

                // The current reference position is copied into the step before the line becomes
                // visible, so the line appears where YRefPosition says.
                CustomStep.RefLinePos = YRefPosition;
                _custom.RefLineVisible = (value);
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        private double _localYRefPosition;
        /// <summary>
        /// The position is a percentage from the bottom of the grid, stored on CustomStep. The
        /// setter moves the Y limits so that the current reference level stays fixed at the new
        /// position.
        /// </summary>
        protected override double YRefPosition
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYRefPosition;
                }

                return CustomStep.RefLinePos;
            }
            set
            {
                _localYRefPosition = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                if (value == YRefPosition)
                    return;

                _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_Ref);
                ControlWpf.CScale.YStyle = YAxisType.Manual;

                // The level and the span are captured before RefLinePos changes, because YRefLevel
                // and YLogRatio are computed from the position and the current limits.
                double level = YRefLevel;    // use the level to keep it constant while changing other values
                double ratio = 0, delta = 0;
                if (IsYLog)
                    ratio = YLogRatio;
                else
                    delta = YDelta;

                CustomStep.RefLinePos = value;
                if (YRefTrackRange && YCoordinate == YCoordinateType.LinMag)
                {
                    // With range tracking on a LinMag axis, the bottom is pinned at 0 and the top
                    // stretches so that the level sits at the given percent. Level 2 at position
                    // 50 gives YMax 4. Position 0 sets only YMax, to float.MaxValue, and leaves
                    // YMin unchanged.
                    double fraction = value / 100.0;
                    if (fraction == 0.0)
                    {
                        ControlWpf.CScale.YMax = float.MaxValue;
                    }
                    else
                    {
                        ControlWpf.CScale.YMax = level / fraction;
                        ControlWpf.CScale.YMin = 0.0;
                    }
                }
                else if (IsYLog)
                {
                    double bottom = Math.Pow(10.0, Math.Log10(level) + Math.Log10(ratio) * ((100.0 - value) / 100.0));
                    ControlWpf.CScale.YMax = bottom;
                    ControlWpf.CScale.YMin = bottom / ratio;
                }
                else
                {
                    // Linear case: with level 0, span 100 and position 25, YMax is 75 and YMin is
                    // -25.
                    ControlWpf.CScale.YMax = level + delta * (100.0 - value) / 100.0;
                    ControlWpf.CScale.YMin = level + delta * (0.0 - value) / 100.0;
                }
            }
        }

        /// <summary>
        /// Applies the same per-division rule as the YPerDiv getter to arbitrary limits. It returns
        /// 1.0 while no control is connected.
        /// </summary>
        protected override double YPerDivCalc(double top, double bottom, bool isYLog)
        {
            if (!IsConnectedWithCtrl)
            {
                return 1.0;
            }
            double result = top - bottom;
            return isYLog ? result : CheckValue(result / ControlWpf.CGrid.YTicks);
        }

        protected override bool IsRefreshOnChanged
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return false;
                }

                return ControlWpf.IsRefreshOnChanged;
            }
            set
            {
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.IsRefreshOnChanged = value;
            }
        }

        private bool _localXSacleAuto = true;

        /// <summary>
        /// Shares the control's XStyle with IsXScaleAuto but keeps its own local field, so the two
        /// can differ while unconnected.
        /// </summary>
        protected override bool XScaleAuto
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXSacleAuto;
                }
                return ControlWpf.CScale.XStyle == XAxisType.Auto;
            }
            set
            {
                _localXSacleAuto = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.CScale.XStyle = value ? XAxisType.Auto : XAxisType.Manual;
            }
        }

        private bool _localXCenterFreq = true;

        /// <summary>
        /// True means the X axis is positioned on its center; false switches it to start position.
        /// </summary>
        protected override bool XCenterFreq
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXCenterFreq;
                }
                return (Custom.XPosition == AgtVsaDisplayLib.DsPos_Type.Center);
            }
            set
            {
                _localXCenterFreq = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                Custom.XPosition = value ? AgtVsaDisplayLib.DsPos_Type.Center : AgtVsaDisplayLib.DsPos_Type.Start;
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        private double _localXDelta;
        /// <summary>
        /// Converts the control's internal point spacing to external units by multiplying by the
        /// display's XAxisScale.
        /// </summary>
        public override double XDelta
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXDelta;
                }

                return ControlWpf.CData.XDelta * _custom.XAxisScale;
            }
        }

        private double _localXLeft;
        /// <summary>
        /// The getter reads the start of the display's current X span and replaces an infinite or
        /// NaN start with 0 before converting it with ZExternal.
        /// </summary>
        public override double XLeft
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXLeft;
                }

                double zStart = 0, zStop = 0;
                _customInfo.ZStartStop(ref zStart, ref zStop);

                if (double.IsInfinity(zStart) || double.IsNaN(zStart))
                    zStart = 0;

                return ZExternal(zStart);
            }
            set
            {
                _localXLeft = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                // Setting an explicit limit turns X autoscale off, except while recalling.
                if (!_meas.IsRecalling)
                    // requires sa display, default to off when recalling
                    StateIndex(NameStringTrace.XScaleAuto).Value = false;

                // The control may round the new minimum. The start is therefore read back and
                // stored in _localXLeft, while the getter keeps reading the control.
                ControlWpf.CScale.XDataMin = ZInternal(value);

                // adjust the result after rounding can take place
                double zStart = 0, zStop = 0;
                _customInfo.ZStartStop(ref zStart, ref zStop);

                if (double.IsInfinity(zStart) || double.IsNaN(zStart))
                    zStart = 0;

                _localXLeft = ZExternal(zStart);
            }
        }

        private double _localXAxisLeft;
        /// <summary>
        /// Vector XY plots, and eye diagrams with a valid symbol time axis, use the control's
        /// computed axis minimum. Other plots use XLeft. Either result is cached in the local
        /// field.
        /// </summary>
        public override double XAxisLeft
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXAxisLeft;
                }

                if (IsVectorXY || (IsEye && IsXSymOk))
                {
                    _localXAxisLeft = ControlWpf.CScale.CInfo.XAxisMin;
                    return ControlWpf.CScale.CInfo.XAxisMin;
                }
                _localXAxisLeft = XLeft;
                return XLeft;
            }
        }

        private double _localXRight;
        /// <summary>
        /// Mirror of XLeft for the stop end of the span: infinite or NaN becomes 0, and the value
        /// is read back after the control rounds it.
        /// </summary>
        public override double XRight
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXRight;
                }

                double zStart = 0, zStop = 0;
                _customInfo.ZStartStop(ref zStart, ref zStop);

                if (double.IsInfinity(zStop) || double.IsNaN(zStop))
                    zStop = 0;

                return ZExternal(zStop);
            }
            set
            {
                _localXRight = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                if (!_meas.IsRecalling)
                    // requires sa display, default to off when recalling
                    StateIndex(NameStringTrace.XScaleAuto).Value = false;

                ControlWpf.CScale.XDataMax = ZInternal(value);

                // adjust the result after rounding can take place
                double zStart = 0, zStop = 0;
                _customInfo.ZStartStop(ref zStart, ref zStop);
                if (double.IsInfinity(zStop) || double.IsNaN(zStop))
                    zStop = 0;

                _localXRight = ZExternal(zStop);
            }
        }

        private double _localXAxisRight;

        /// <summary>
        /// Mirror of XAxisLeft for the right edge, with the same vector and eye cases.
        /// </summary>
        public override double XAxisRight
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXAxisRight;
                }

                if (IsVectorXY || (IsEye && IsXSymOk))
                {
                    _localXAxisRight = ControlWpf.CScale.CInfo.XAxisMax;
                    return ControlWpf.CScale.CInfo.XAxisMax;
                }
                _localXAxisRight = XRight;
                return XRight;
            }
        }

        private bool _localXLog = false;

        protected override bool XLog
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXLog;
                }
                return ControlWpf.CScale.XCoordinate == XCoordType.XScaleLog;
            }
            set
            {
                _localXLog = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                ControlWpf.CScale.XCoordinate = value ? XCoordType.XScaleLog : XCoordType.XScaleLinear;
            }
        }

        private double _localVectorXCenter;

        /// <summary>
        /// Changing the polar center forces the Y style to Manual. Repeating the current value
        /// returns early.
        /// </summary>
        protected override double VectorXCenter
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localVectorXCenter;
                }

                return ControlWpf.CScale.PolarXCenter;
            }
            set
            {
                _localVectorXCenter = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                if (value == VectorXCenter)
                    return;

                ControlWpf.CScale.YStyle = YAxisType.Manual;
                ControlWpf.CScale.PolarXCenter = value;
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        private XReferencePos _localXRefPosition = XReferencePos.Center;
        /// <summary>
        /// The display's fix-position enumeration is offset by one against XReferencePos, so both
        /// directions add or subtract 1 when converting.
        /// </summary>
        protected override XReferencePos XRefPosition
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXRefPosition;
                }

                return (XReferencePos)(_customInfo.XFixPosition - 1);
            }
            set
            {
                _localXRefPosition = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                if (XRefPosition == value)
                    return;

                _customInfo.XFixPosition = (AgtVsaDisplayLib.DsFixPos_Type)(value + 1);
                Refresh(RefreshType.RefreshTraceCount);
            }

        }

        private double _localYRefLevel;
        /// <summary>
        /// The getter derives the level from the current limits and position through YRefLevelCalc.
        /// The setter moves the limits so the level changes while the span stays the same.
        /// </summary>
        protected override double YRefLevel
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYRefLevel;
                }
                return CheckValue(YRefLevelCalc(YTop, YBottom, IsYLog, YRefPosition));
            }
            set
            {
                _localYRefLevel = value;

                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                CheckValue(value);
                if (value == YRefLevel)
                    return;

                // A log axis cannot hold a level below MIN_LOG_REF, so smaller values are raised
                // to it.
                if (IsYLog && (value < MIN_LOG_REF))
                    value = MIN_LOG_REF;

                _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_Ref);
                ControlWpf.CScale.YStyle = YAxisType.Manual;

                // The range-tracking branch applies only to LinMag with a nonzero reference
                // position. The level then sets YMax = level / fraction with the bottom at 0, so
                // level 3 at position 50 gives YMax 6.
                if (YRefTrackRange && IsYRefTrackRangeEnable &&
                    !IsEqual(YRefPosition, 0.0) && YCoordinate == YCoordinateType.LinMag)
                {
                    double fraction = YRefPosition / 100.0;
                    if (fraction == 0.0)
                    {
                        ControlWpf.CScale.YMax = float.MaxValue;
                    }
                    else
                    {
                        ControlWpf.CScale.YMax = value / fraction;
                        ControlWpf.CScale.YMin = 0.0;
                    }
                }
                else if (IsYLog)
                {
                    // On a log axis both limits are scaled by the ratio of new to old level. Going
                    // from 1 to 10 multiplies top and bottom by 10, which keeps the ratio between
                    // them.
                    double ratio = value / YRefLevel;
                    ControlWpf.CScale.YMax = YTop * ratio;
                    ControlWpf.CScale.YMin = YBottom * ratio;
                }
                else
                {
                    // On a linear axis both limits shift by the difference between new and old
                    // level. Each result is passed through a seven-significant-digit E6 round
                    // trip, so 0.1234567891 becomes 0.1234568.
                    double delta = value - YRefLevel;
                    double top = double.Parse(string.Format("{0:E6}", YTop + delta));
                    double bottom = double.Parse(string.Format("{0:E6}", YBottom + delta));

                    ControlWpf.CScale.YMax = top;
                    ControlWpf.CScale.YMin = bottom;
                }
                RefreshTraceScale();
            }
        }

        private bool _localYRefTrackRange;
        /// <summary>
        /// The flag lives on CustomStep.RangeTrack. A change refreshes the trace count and
        /// rescales.
        /// </summary>
        protected override bool YRefTrackRange
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYRefTrackRange;
                }

                return CustomStep.RangeTrack;
            }
            set
            {
                _localYRefTrackRange = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                if (CustomStep.RangeTrack == value)
                    return;

                CustomStep.RangeTrack = value;
                Refresh(RefreshType.RefreshTraceCount);
                RefreshTraceScale();
            }
        }

        private YCoordinateType _localYCoordinate = YCoordinateType.Real;
        /// <summary>
        /// The getter looks up the display's coordinate code in _cordXlate and returns the array
        /// index as the YCoordinateType. Index ConstCoordIndex reads back as Const when only
        /// symbols are drawn. A code not in the table falls back to the switch below.
        /// </summary>
        public override YCoordinateType YCoordinate
        {
            get
            {
                if (!_isConnectedWithCtrl)
                {
                    return _localYCoordinate;
                }

                YCoordinateType ycType = _localYCoordinate;
                AgtTrace.TrcYCoord ycTrace = (AgtTrace.TrcYCoord)_custom.DispCord;
                for (int trcIx = 0; trcIx < _cordXlate.Length; trcIx++)
                {
                    if (ycTrace == _cordXlate[trcIx])
                    {
                        if ((trcIx == ConstCoordIndex) && ControlWpf.CDraw.IsOnlySymbols)
                        {
                            ycType = YCoordinateType.Const;
                        }
                        else
                            ycType = (YCoordinateType)trcIx;

                        return ycType;
                    }
                }
                // Codes missing from _cordXlate are folded into the closest type. Both log
                // magnitude variants become LogMag, and anything unknown becomes Real.
                switch ((short)ycTrace)
                {
                    case (short)AgtTrace.TrcYCoord.YCoord_XReal:
                        ycType = YCoordinateType.Real;
                        break;
                    case (short)AgtTrace.TrcYCoord.YCoord_XQPhase:
                        ycType = YCoordinateType.IQ;
                        break;
                    case (short)AgtTrace.TrcYCoord.YCoord_LogMagNorm:
                    case (short)AgtTrace.TrcYCoord.YCoord_LogMagDeNorm:
                        ycType = YCoordinateType.LogMag;
                        break;
                    default:
                        ycType = YCoordinateType.Real;
                        break;
                }

                return ycType;

            }

            set
            {
                _localYCoordinate = value;
                if (!_isConnectedWithCtrl)
                {
                    return;
                }

                // DispTrackCord switches the display coordinate and reports whether range tracking
                // must be re-established. Const is drawn as symbols only.
                bool needRangeTracking = _custom.DispTrackCord((short)_cordXlate[(int)value]);
                ControlWpf.CDraw.IsOnlySymbols = (value == YCoordinateType.Const);
                Refresh(RefreshType.RefreshTraceCount);

                short xlatedYCoordinate = (short)_cordXlate[(int)value];
                short dispCord = _custom.DispCord;

                // The tracking state is saved before YScaleAuto turns tracking off, and then
                // restored, so a coordinate change does not lose the user's tracking setting.
                bool yTrackState = YRefTrackRange;
                if (needRangeTracking)
                {
                    YScaleAuto();
                    YRefTrackRange = yTrackState;
                }
                else
                {
                    if (yTrackState)
                    {
                        CustomStep.CheckRangeTracking();
                    }
                }
                RefreshTraceScale();
            }
        }

        /// <summary>
        /// Does nothing until a control is connected, so the many setters that call it are safe to
        /// use before ConnectDrawEngineCtrl.
        /// </summary>
        public void Refresh(RefreshType refreshType)
        {
            if (!_isConnectedWithCtrl || ControlWpf == null)
                return;
            ControlWpf.Refresh(refreshType);
        }

        private double _localPhaseOffset;
        protected override double PhaseOffset
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localPhaseOffset;
                }

                return ControlWpf.CScale.PhaseOffset;
            }
            set
            {
                _localPhaseOffset = value;
                if (!_isConnectedWithCtrl)
                {
                    return;
                }

                // Offset and center are set together, so the phase axis stays centered on the
                // offset.
                ControlWpf.CScale.PhaseOffset = value;
                ControlWpf.CScale.PhaseCenter = value;
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        private double _localUnwrapRef;
        /// <summary>
        /// The control holds the wrap value in internal units, and ZExternal and ZInternal convert
        /// it in each direction.
        /// </summary>
        protected override double UnwrapRef
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localUnwrapRef;
                }

                // need to convert to 'custom' units.
                return ZExternal(ControlWpf.CScale.PhaseWrap);
            }
            set
            {
                _localUnwrapRef = value;
                if (!_isConnectedWithCtrl)
                {
                    return;
                }

                // Set the yAxis wrap value - convert data to the custom wrap value
                ControlWpf.CScale.PhaseWrap = ZInternal(value);
                Refresh(RefreshType.RefreshTraceCount);
                // convert back after increment/decrement/rounding
                _localUnwrapRef = ZExternal(ControlWpf.CScale.PhaseWrap);
            }
        }

        private double _localAperture;
        protected override double Aperture
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localAperture;
                }

                return ControlWpf.CScale.AperturePct;
            }
            set
            {
                _localAperture = value;
                if (!_isConnectedWithCtrl)
                {
                    return;
                }
                // ApertureNearest snaps the request to an allowed value, and the local field then
                // records the control's resulting percentage.
                ControlWpf.CScale.AperturePct = (float)ApertureNearest(value);
                Refresh(RefreshType.RefreshTraceCount);
                _localAperture = ControlWpf.CScale.AperturePct; 
            }
        }

        /// <summary>
        /// Switches Y to autoscale, which cannot coexist with range tracking, so tracking is turned
        /// off before the scale refresh.
        /// </summary>
        public override void YScaleAuto()
        {
            if (!IsConnectedWithCtrl)
            {
                return;
            }

            _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_YAxis);
            ControlWpf.CScale.YStyle = YAxisType.Auto;
            YRefTrackRange = false;
            RefreshTraceScale();
        }

        // called from Scale.Calc() and Scale.DataFirst() from computing the best fit graticule values
        private bool _localIsXSegment;
        /// <summary>
        /// True only when the segment count is above zero and below the data count. With Count 2
        /// and SegCount 1, the trace is segmented.
        /// </summary>
        protected override bool IsXSegment
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localIsXSegment;
                }

                _localIsXSegment = (ControlWpf.CData.SegCount > 0) && (ControlWpf.CData.SegCount < ControlWpf.CData.Count);
                return _localIsXSegment;
            }
        }

        //called from PointsCalculator and PointsCalc.PointsCalculator
        private bool _localIsDataMinMax = false;
        public override bool IsDataMinMax
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localIsDataMinMax;
                }

                _localIsDataMinMax = ControlWpf.CData.IsMinMax;
                return _localIsDataMinMax;
            }
        }

        private double _localYTop;
        /// <summary>
        /// When YMax equals YMin, the getter reports max + 1 without caching it, and YBottom
        /// reports min - 1, so a span is never zero. Both at 5 read back as 6 and 4.
        /// </summary>
        public override double YTop
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYTop;
                }

                double max = ControlWpf.CScale.YMax;
                double min = ControlWpf.CScale.YMin;
                if (max == min)
                {
                    return max + 1;
                }

                CheckValue(max);
                _localYTop = max;
                return _localYTop;
            }
            set
            {
                CheckValue(value);
                // Log axes cannot go below MIN_LOG_VAL, and YBottom uses the same floor.
                if (IsYLog && value < MIN_LOG_VAL)      // set the limit for log values     // YBottom uses same limit
                    value = MIN_LOG_VAL;

                _localYTop = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_Top);
                ControlWpf.CScale.YStyle = YAxisType.Manual;
                double delta = 0;
                double ratio = 0;

                // The span is captured before YMax changes, because YLogRatio and YDelta are
                // derived from the current limits.
                if (IsYLog)
                    ratio = YLogRatio;
                else
                    delta = YDelta;

                ControlWpf.CScale.YMax = value;
                // Keeps the span by moving the bottom with the top. With top 0 and bottom -100,
                // setting top 10 gives bottom -90. Under LinMag range tracking the bottom is left
                // alone.
                if (!(YRefTrackRange && YCoordinate == YCoordinateType.LinMag))
                {
                    ControlWpf.CScale.YMin = IsYLog ? value / ratio : value - delta;
                }
            }
        }

        private double _localYBottom;
        public override double YBottom
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localYBottom;
                }

                double max = ControlWpf.CScale.YMax;
                double min = ControlWpf.CScale.YMin;
                if (max == min)
                {
                    return min - 1;
                }

                CheckValue(min);
                _localYBottom = min; return _localYBottom;
            }
            set
            {
                CheckValue(value);
                if (IsYLog && value < MIN_LOG_VAL)      // limit for log values
                    value = MIN_LOG_VAL;

                _localYBottom = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_Bottom);
                ControlWpf.CScale.YStyle = YAxisType.Manual;
                double delta = 0, ratio = 0;
                if (IsYLog)
                    ratio = YLogRatio;
                else
                    delta = YDelta;
                // Setting the bottom on a LinMag axis turns range tracking off, since tracking
                // pins the bottom at 0.
                if (YCoordinate == YCoordinateType.LinMag)
                    YRefTrackRange = false;

                ControlWpf.CScale.YMin = value;
                // Keeps the span by moving the top with the bottom. With a span of 100, a bottom
                // of -50 gives a top of 50.
                ControlWpf.CScale.YMax = IsYLog ? value * ratio : value + delta;
            }
        }
        /// <summary>
        /// Sets both limits directly in manual mode. Log limits below MIN_LOG_VAL are raised to it
        /// first.
        /// </summary>
        protected override void YTopBottom(double top, double bottom)
        {
            if (!IsConnectedWithCtrl)
            {
                return;
            }

            double delta = 0, ratio = 0;
            if (IsYLog)
            {
                if (top < MIN_LOG_VAL)
                    top = MIN_LOG_VAL;
                if (bottom < MIN_LOG_VAL)
                    bottom = MIN_LOG_VAL;
                ratio = top / bottom;
            }
            else
                delta = top - bottom;

            _custom.YChanged(AgtVsaDisplayLib.DsChg_Type.Chg_Dyn_YAxis);
            ControlWpf.CScale.YStyle = YAxisType.Manual;
            ControlWpf.CScale.YMin = bottom;
            ControlWpf.CScale.YMax = top;
        }
        private bool _localIsInGrid = true;
        /// <summary>
        /// A visible control answers from its own grid geometry. Otherwise the display object's
        /// InGrid is used. The last answer is cached for the unconnected case.
        /// </summary>
        protected override bool IsInGrid(int xPix, int yPix)
        {
            if (!IsConnectedWithCtrl)
            {
                return _localIsInGrid;
            }

            if (ControlWpf.CDraw.IsVisible)
            {
                _localIsInGrid = ControlWpf.CGrid.IsInGrid(new Point(xPix, yPix));
            }
            else
            {
                _localIsInGrid = _custom.get_InGrid(xPix, yPix);
            }
            return _localIsInGrid;
        }

        //called in Draw.Doubles,...
        private int _localZPoints;
        /// <summary>
        /// Uses the control's segment count as the number of Z points.
        /// </summary>
        public override int ZPoints
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localZPoints;
                }
                _localZPoints = ControlWpf.CData.SegCount;
                return _localZPoints;
            }
        }

        private double _localZFirst;  // xleft
        /// <summary>
        /// The first segment position is converted to external units by SegExternal.
        /// </summary>
        public override double ZFirst
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localZFirst;
                }
                _localZFirst = SegExternal(ControlWpf.CData.SegFirst);
                return _localZFirst;
            }
        }

        private double _localZLast;  // xright
        public override double ZLast
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localZLast;
                }
                // With no points, the last position equals the first. Otherwise it is SegFirst +
                // (ZPoints - 1) × SegDelta before conversion, so first 0, delta 2 and 5 points
                // give 8.
                if (ZPoints < 1)
                {
                    _localZLast = ZFirst;
                }
                else
                {
                    _localZLast = SegExternal(ControlWpf.CData.SegFirst + (ZPoints - 1) * ControlWpf.CData.SegDelta);
                }
                return _localZLast;
            }
        }

        private bool _localIsXSacleAuto = true;

        protected override bool IsXScaleAuto
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localIsXSacleAuto;
                }
                _localIsXSacleAuto = ControlWpf.CScale.XStyle == XAxisType.Auto;
                return _localIsXSacleAuto;
            }
            set
            {
                _localIsXSacleAuto = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.CScale.XStyle = value ? XAxisType.Auto : XAxisType.Manual;
            }
        }

        private bool _localIsTraceFreq;

        /// <summary>
        /// Decided by the control's X unit string through IsFreqUnit. IsTraceTime below works the
        /// same way through IsTimeUnit.
        /// </summary>
        protected override bool IsTraceFreq
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localIsTraceFreq;
                }

                _localIsTraceFreq = IsFreqUnit(ControlWpf.CData.XUnit);
                return _localIsTraceFreq;
            }
        }

        private bool _localIsTraceTime;

        protected override bool IsTraceTime
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localIsTraceTime;
                }

                _localIsTraceTime = IsTimeUnit(ControlWpf.CData.XUnit);
                return _localIsTraceTime;
            }
        }

        private bool _localIsXSymOk;
        /// <summary>
        /// Symbol X positions are usable only with at least one point per symbol on a time axis.
        /// XAxisLeft and XAxisRight rely on this for eye plots.
        /// </summary>
        protected override bool IsXSymOk
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localIsXSymOk;
                }

                if (ControlWpf.CData.PointsPerSymbol < 1)
                {
                    _localIsXSymOk = false;
                }
                else
                {
                    _localIsXSymOk = (ControlWpf.CData.PointsPerSymbol >= 1 &&
                        IsTraceTime);
                }
                return _localIsXSymOk;
            }
        }

        private CodeOrder _localDemodCodeOrder = CodeOrder.BitReverse;
        /// <summary>
        /// The public and control enumerations are converted through int, so their numeric values
        /// must stay in step. DemodStateShape and DemodSymbolShape rely on the same rule.
        /// </summary>
        protected override CodeOrder DemodCodeOrder
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodCodeOrder;
                }
                return (CodeOrder)(int)ControlWpf.CScale.CodeOrder;
            }
            set
            {
                _localDemodCodeOrder = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.CScale.CodeOrder = (TrcCodeOrder)(int)value;
            }
        }

        private FrequencyUnit _localDemodFreqUnit;
        /// <summary>
        /// Carrier units are the display's channel-unit flag. A change refreshes and then calls
        /// XAxisUnitsChanged so that dependent X values follow.
        /// </summary>
        protected override FrequencyUnit DemodFreqUnit
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodFreqUnit;
                }

                return Custom.XAxisUnitChan ? FrequencyUnit.Carrier : FrequencyUnit.Hz;
            }
            set
            {
                _localDemodFreqUnit = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                Custom.XAxisUnitChan = (value == FrequencyUnit.Carrier);
                Refresh(RefreshType.RefreshTraceCount);
                XAxisUnitsChanged();
            }
        }
        private StateShape _localDemodStateShpae = StateShape.Circle;
        protected override StateShape DemodStateShape
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodStateShpae;
                }

                _localDemodStateShpae = (StateShape)(int)ControlWpf.CDraw.SymStateShape;
                return _localDemodStateShpae;
            }
            set
            {
                _localDemodStateShpae = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.CDraw.SymStateShape = (TrcStateType)(int)value;
            }
        }

        private double _localDemodStateSize;
        protected override double DemodStateSize
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodStateSize;
                }
                _localDemodStateSize = ControlWpf.CDraw.SymStateSize;

                return _localDemodStateSize;
            }
            set
            {
                _localDemodStateSize = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.CDraw.SymStateSize = (float)value;
            }
        }
        private SymbolShape _localDemodSymbolShape = SymbolShape.Dots;
        protected override SymbolShape DemodSymbolShape
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodSymbolShape;
                }

                _localDemodSymbolShape = (SymbolShape)(int)ControlWpf.CDraw.SymType;
                return _localDemodSymbolShape;
            }
            set
            {
                _localDemodSymbolShape = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                ControlWpf.CDraw.SymType = (TrcSymbolDrawType)(int)value;
            }
        }

        private TableFormat _localDemodTblFormat;
        protected override TableFormat DemodTblFormat
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodTblFormat;
                }
                _localDemodTblFormat = Custom.TableHex ? TableFormat.Hexadecimal : TableFormat.Decimal;
                return _localDemodTblFormat;
            }
            set
            {
                _localDemodTblFormat = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                Custom.TableHex = (value == TableFormat.Hexadecimal);
                Refresh(RefreshType.RefreshTraceCount);
            }
        }

        private TimeUnit _localDemodTimeUnit;
        protected override TimeUnit DemodTimeUnit
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localDemodTimeUnit;
                }

                _localDemodTimeUnit = Custom.XAxisUnitSym ? TimeUnit.Symbol : TimeUnit.Second;
                return _localDemodTimeUnit;
            }
            set
            {
                _localDemodTimeUnit = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }

                Custom.XAxisUnitSym = (value == TimeUnit.Symbol);
                Refresh(RefreshType.RefreshTraceCount);
                XAxisUnitsChanged();
            }
        }
        private double _localXEyeLength = 1.0;
        protected override double XEyeLength
        {
            get
            {
                if (!IsConnectedWithCtrl)
                {
                    return _localXEyeLength;
                }
                _localXEyeLength = ControlWpf.CScale.EyeLength;

                return _localXEyeLength;
            }
            // Eye lengths of 1 or more round to whole numbers, and smaller ones to one decimal.
            // 2.6 becomes 3 and 0.46 becomes 0.5. Math.Round rounds halves to even, so 2.5 becomes
            // 2.
            set
            {
                _localXEyeLength = value;
                if (!IsConnectedWithCtrl)
                {
                    return;
                }
                if (value >= 1.0)
                {
                    value = Math.Round(value);
                }
                else
                {
                    value = Math.Round(value, 1);
                }

                ControlWpf.CScale.EyeLength = (float)value;
                Refresh(RefreshType.RefreshTraceCount);
                _localXEyeLength = value; 
            }
        }

        protected override int[] SegColorsArgb
        {
            // The null-conditional chain lets the getter run before a control exists, handing a
            // null array to ToArgbArray and then to InitSegColors.
            get
            {
                return InitSegColors(ColorArgbConverter.ToArgbArray(ControlWpf?.CDraw?.SegColors));
            }
            set
            {
                // Method can be called before Control is initialized.
                if (ControlWpf?.CDraw == null)
                    return;
                ControlWpf.CDraw.SegColors = ColorArgbConverter.ToWpfColorArray(value);
            }
        }

        protected override int SymColorArgb
        {
            get
            {
                // Reports white while no control is connected, and the setter is ignored in that
                // state.
                return IsConnectedWithCtrl ? ColorArgbConverter.ToArgb(ControlWpf.CDraw.SymColor) : ColorArgbConverter.ToArgb(System.Windows.Media.Colors.White);
            }
            set
            {
                if (!IsConnectedWithCtrl)
                    return;
                ControlWpf.CDraw.SymColor = ColorArgbConverter.ToWpfColor(value);
            }
        }

        /// <summary>
        /// Valid only when a control is connected, the data state exists and flags DataValid
        /// (default true), the state is a data vector with at least one point, and the control
        /// holds data.
        /// </summary>
        protected override bool IsDataValid
        {
            get
            {
                if (!IsConnectedWithCtrl)
                    return false;
                IState state = DataState;
                if (state == null || !state.get_BoolItem("DataValid", true))
                    return false;
                IDataVector vector = state as IDataVector;
                if (vector == null || vector.Points < 1)
                    return false;
                if (ControlWpf.CData.DataCount < 1)
                    return false;
                return true;
            }
        }

        protected override void SetTrcMinSize()
        {
        }

        // ***********     Events -  DrawEngine control specific ************** //

        private void TrcResize(object sender, SizeChangedEventArgs e)
        {
        }
        /// <summary>
        /// Drags the active marker while the left button is held. The drag happens only if
        /// TrcMouseDown allowed it, the control has an active marker, and that marker is visible
        /// and belongs to this trace.
        /// </summary>
        private void TrcMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && (ControlWpf != null) && ControlWpf.CMarkers.Active >= 0 && _isMouseMarker)
            {
                IMarkerView mkr = _meas.Markers[ControlWpf.CMarkers.Active];

                if (mkr.IsVisible && mkr.Trace == this)
                {
                    Point mouseLocation = e.GetPosition(ControlWpf);
                    mkr.SetPixValue((int)mouseLocation.X, (int)mouseLocation.Y);
                }
            }
        }

        /// <summary>
        /// A click on a trace that is not active first makes it active. That same click then cannot
        /// start a marker drag, because _isMouseMarker is set to the negation of
        /// _isMouseChangeActive.
        /// </summary>
        private void TrcMouseDown(object sender, MouseButtonEventArgs e)
        {
            _isMouseChangeActive = false;
            if(_meas.Traces.ActiveTrace != _index1 - 1)
            {
                _isMouseChangeActive = true;
                _meas.Traces.ActiveTrace = _index1 - 1;      // active trace is 0 based
            }

            if (e.LeftButton == MouseButtonState.Pressed && ControlWpf != null)
            {
                Point mouseLocation = e.GetPosition(ControlWpf);

                // The display object's HitTest finds the text element under the pointer, and
                // FilterTextType reduces it to the type that is checked next.
                _eMouseDownText = FilterTextType(_custom.HitTest((int)mouseLocation.X, (int)mouseLocation.Y));

                _isMouseMarker = false;

                // A click on the left indicator text shows the indicator reason and returns before
                // any marker handling.
                if (_eMouseDownText == TallalorVsaDisplayLib.DsTxt_Type.Txt_IndicLeft)
                {
                    DisplayIndicatorReason();
                    return;
                }

                // A click inside the grid on an already active trace moves the marker at once by
                // calling TrcMouseMove with the same event.
                if (IsInGrid((int)mouseLocation.X, (int)mouseLocation.Y))
                {
                    _isMouseMarker = !_isMouseChangeActive;
                    TrcMouseMove(sender, e);
                }
            }
        }

        private void TrcDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click runs the measurement's ZoomWindow action. The as-cast gives null if the
            // entry is not a VsaImmediateAction, and the call would then throw.
            VsaImmediateAction callback = _meas.DataDictionary[NameStringTraces.ZoomWindow] as VsaImmediateAction;
            callback.DoCallback();
        }



        // ********** Events used to draw to the display ************//

        private void TrcDrawAfterMarker(object sender, DrawTraceEventArgs e)
        {
            if (_meas == null || _meas.Markers == null)
                return;

            if (!IsConnectedWithCtrl)
                return;

            // Marker positions for this trace are updated after each marker draw. Failures are
            // logged and not rethrown, so they do not leave the control's draw event.
            try
            {
                _meas.Markers.UpdateMarkerPosition(_index1);
            }
            catch (Exception exc)
            {
                TracePrint(TraceLevel.Error, "TrcDrawAfterMarker error: {0}", exc.Message);
            }
        }

        private void TrcDrawAfterBackground(object sender, DrawTraceEventArgs e)
        {
        }

        private void TrcDrawAfterData(object sender, DrawTraceEventArgs e)
        {
        }


        /// <summary>
        /// Reads ControlWpf without a check, so it needs a connected control.
        /// </summary>
        public override void DebugPrint(string indent)
        {
            TracePrint(TraceLevel.Info, "{0}Trace[{1}]: {2}; cnt {3}",
                indent, _index1, Name, ControlWpf.CData.DataCount);
        }
    }
}
