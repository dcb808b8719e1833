/*
 * Keeps a marker group's user-facing parameters and the drawing engine's marker objects in step in
 * both directions. Parameter change handlers push modes, traces, reference numbers, Y bases, Z
 * positions and frequency-count settings into _engine.Markers and then call DataChanged. The
 * engine's ResultsChanged handler copies computed X, Y, bucket and Z values back into the
 * parameters. Delta markers get extra handling: turning one on or reselecting it moves its
 * reference marker onto it, and turning a selected delta marker off can switch its reference
 * marker off when no other delta marker still uses it. Save and recall events bracket a recall
 * with a flag that steers the handlers onto short paths, all serialized on a caller-supplied lock
 * shared with a MarkerXAdapter.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Vsa.Data;

using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.GpsaEngine;
using System.Linq;
using System.Xml.Linq;

using PlatformDatabase = BriroDor.PlatformDatabase;
using BriroDor.MacUtilities;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.GPSA
{
    /// <summary>
    /// One instance serves one MarkerGroup. Every handler finds its marker by looking up the
    /// sender's position in the matching parameter array, so array index i, engine marker i and
    /// 1-based marker number i+1 all refer to the same marker.
    /// </summary>
    public class MarkerAdapter
    {
        /// <summary>
        /// Order matters here. The fields read by YTypeChanged (_func, _yContainer, _yRel, _yPerc,
        /// _yType) are fetched before it is called directly. The count limit handlers are run once
        /// right after subscribing, so the engine's counter starts with the current limits.
        /// </summary>
        public MarkerAdapter(MarkerGroup marker, BriroDor.Measurements.GPSAMeasurement gpsaMeas, Object stateLock)
        {
            _gpsaMeas = gpsaMeas;
            _marker = marker;
            _engine = gpsaMeas.Engine;
            _stateLock = stateLock;
            _data = _marker.DataList;

            // Cleared and restored around the multi-parameter updates in MoveRefMarker and
            // DeltaModeOffHandler.
            _enable = _data.SafeGet<IBooleanParameter>("SelectMarkerEnableState");
            // Built on the same lock object, so X updates made there and the handlers below
            // serialize on one monitor.
            _markerXAdpt = new MarkerXAdapter(marker, _engine, stateLock);

            // attach callback handlers to mode scpi change
            _numMarkers = (int)_data["NumMarkers"];
            // NumMarkers sets the size of every per-marker loop and cache in this class, so each
            // parameter array indexed below must hold at least that many elements.
            for (int i = 0; i < _numMarkers; i++)
            {
                // A mode parameter gets two handlers: ValueChanged for real changes, and
                // DataTouched, which MarkerModeTouched uses to detect a delta marker being
                // selected again with its mode unchanged.
                _marker.MarkerModes[i].ValueChanged += new EventHandler(ModeChanged);
                _marker.MarkerModes[i].DataTouched += new EventHandler(MarkerModeTouched);
                _marker.RefMarker[i].ValueChanged += new EventHandler(RefMarkerNumChanged);
                _marker.MarkerTrace[i].ValueChanged += new EventHandler(MarkerTraceNumChanged);
                _marker.MarkerYBase[i].ValueChanged += new EventHandler(MarkerYBaseChanged);

                _marker.MarkerCountState[i].ValueChanged += new EventHandler(MarkerCountStateChanged);
                _marker.MarkerCountGateTime[i].ValueChanged += new EventHandler(MarkerCountGateTimeChanged);
            }

            for (int i = 0; i < _numMarkers; i++)
            {
                // MarkerCountResultsChanged compares against the engine before copying, so a
                // result that already matches is not written back.
                _marker.MarkerCountResults[i].ValueChanged += new EventHandler(MarkerCountResultsChanged);
            }


            // Outside recall, UpdateDataResults casts its event args to DataChangeEventArgs, so
            // the engine must raise this event with that type.
            _engine.ResultsChanged += new EventHandler(UpdateDataResults);
            _bucketSize = new double[_numMarkers];
            for (int i = 0; i < _numMarkers; i++)
            {
                // A value of -1 means no bucket size has been seen yet, so the first on-marker
                // refresh always formats the X result.
                _bucketSize[i] = -1; //-1 indicates that marker bucket size hasn't been initialized
            }

            // Per-trace caches of the last span and sweep time, seeded from the current results.
            // SyncComputedXStates compares against them to notice when a trace's X scale changes
            // and reconvert readouts.
            _span = new double[_engine.UserTraces.Length];
            _sweepTime = new double[_engine.UserTraces.Length];
            for (int i = 0; i < _engine.UserTraces.Length; i++)
            {
                _span[i] = _engine.UserTraces[i].Result.Span;
                _sweepTime[i] = _engine.UserTraces[i].Result.SweepTime;
            }

            // StateRecalling sets the recall flag before parameters are restored, and
            // StateRecalled clears it after the engine has been refreshed. The handlers in between
            // rely on that pairing.
            gpsaMeas.ParentApplication.StateRecalling += new EventHandler(OnRecalling);
            gpsaMeas.ParentApplication.StateRecalled += new EventHandler(OnRecall);
            gpsaMeas.ParentApplication.StateSaving += new EventHandler(OnSave);

            _width = _data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
            _left = _data.SafeGet<ITimeFreqParameterArray>("BandLeft");
            _right = _data.SafeGet<ITimeFreqParameterArray>("BandRight");
            _func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
            _spanPt = _data.SafeGet<IDoubleParameterArray>("BandSpanPoint");
            _leftPt = _data.SafeGet<IDoubleParameterArray>("BandLeftPoint");
            _rightPt = _data.SafeGet<IDoubleParameterArray>("BandRightPoint");

            _yUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            _yRel = _data.SafeGet<IRelativeAmplitudeParameter>("MarkerYRelative");
            _yRel.ValueChanged += new EventHandler(YRelativeChanged);
            _yPerc = _data.SafeGet<IDoubleParameter>("MarkerYPercent");
            _yPerc.ValueChanged += new EventHandler(YPercentChanged);
            _yType = _data.SafeGet<IIntParameter>("MarkerYType");
            _yContainer = _data.SafeGet<ISwitchableParameterArray>("MarkerYContainer");
            _yType.ValueChanged += new EventHandler(YTypeChanged);
            // Run once so the Y container's active parameter matches the stored Y type before any
            // change arrives.
            YTypeChanged(this, null);
            _traceMarker = _data.SafeGet<IIntParameterArray>("TraceMarkers");
            _selectedMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            _traceNumberDisplayTrace = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            _markerZ = _data.SafeGet<ITimeFreqParameterArray>("MarkerZ");
            _markerZAnnot = _data.SafeGet<ITimeFreqParameterArray>("MarkerZAnnot");
            _markerZBase = _data.SafeGet<IDoubleParameterArray>("MarkerZBase");
            _markerZPos = _data.SafeGet<IIntParameterArray>("MarkerZPos");
            _markerZPosUI = _data.SafeGet<IIntParameterArray>("MarkerZPosUI");
            _markerZSlotNumber = _data.SafeGet<IIntParameterArray>("MarkerZSlotNumber");
            // All four view switches share one handler that reworks the Z position limits. The
            // real-time pair may not exist in every data dictionary, so they are fetched with
            // SafeGetIfExists and checked for null wherever they are read.
            _spectrogramOn = _data.SafeGet<IBooleanParameter>("SpectrogramResultState");
            _spectrogramOn.AfterValueChanged += new EventHandler(OnSpectrogramOn_AfterValueChanged);

            _powergramOn = _data.SafeGet<IBooleanParameter>("PvtPowergram");
            _powergramOn.AfterValueChanged += new EventHandler(OnSpectrogramOn_AfterValueChanged);

            _rtSpectrogramOn = _data.SafeGetIfExists<IBooleanParameter>("RtSpectrogramResultState");
            if (_rtSpectrogramOn != null)
            {
                _rtSpectrogramOn.AfterValueChanged += new EventHandler(OnSpectrogramOn_AfterValueChanged);
            }
            _rtPowergramOn = _data.SafeGetIfExists<IBooleanParameter>("RtPowergramResultState");
            if (_rtPowergramOn != null)
            {
                _rtPowergramOn.AfterValueChanged += new EventHandler(OnSpectrogramOn_AfterValueChanged);
            }

            // Z position changes go straight to the engine's ZIndex through MarkerZPosChanged.
            for (int i = 0; i < _numMarkers; i++)
            {
                _markerZPos[i].ValueChanged += new EventHandler(MarkerZPosChanged);
            }

            _extMixFreqLimit = _data["ExtMixFreqLimitChanged"] as IEnumParameter;
            _signalInput = _data["Input Port"] as IEnumParameter;
            // The count limit parameters are optional. The as-casts leave a field null when the
            // entry is not an IFrequencyParameter, and only a non-null parameter is subscribed and
            // applied.
            _markerCountMinFreq = _data["MarkerCountMinFreq"] as IFrequencyParameter;
            if (_markerCountMinFreq != null)
            {
                _markerCountMinFreq.AfterValueChanged += new EventHandler(MarkerCountMinFreqLimitChange);
                MarkerCountMinFreqLimitChange(this, EventArgs.Empty);
            }
            _markerCountMaxFreq = _data["MarkerCountMaxFreq"] as IFrequencyParameter;
            if (_markerCountMaxFreq != null)
            {
                _markerCountMaxFreq.AfterValueChanged += new EventHandler(MarkerCountMaxFreqLimitChange);
                MarkerCountMaxFreqLimitChange(this, EventArgs.Empty);
            }

        }

        #region callback functions

        private readonly MarkerGroup _marker;
        private readonly GpsaEngine _engine;
        private MarkerXAdapter _markerXAdpt;
        private IDataDictionary _data;
        /// <summary>
        /// Caller-supplied lock guarding this adapter's state. Wherever this file nests it with
        /// lock(_engine), _stateLock is taken first. C# locks are reentrant for the owning thread,
        /// so a handler raised on the same thread while it is held can take it again.
        /// </summary>
        private Object _stateLock;

        private IBooleanParameter _enable;
        private IEnumParameterArray _func;
        private ITimeFreqParameterArray _width;
        private ITimeFreqParameterArray _left;
        private ITimeFreqParameterArray _right;
        private IDoubleParameterArray _spanPt;
        private IDoubleParameterArray _leftPt;
        private IDoubleParameterArray _rightPt;
        private int _numMarkers;
        /// <summary>
        /// Last trace bucket size seen per marker. A difference triggers FormatXResult.
        /// </summary>
        private double[] _bucketSize;
        private IIntParameter _yType;
        private IIntParameterArray _traceMarker;
        private IIntParameter _selectedMarker;
        private IIntParameterArray _traceNumberDisplayTrace;
        private ISwitchableParameterArray _yContainer;
        private IRelativeAmplitudeParameter _yRel;
        private IDoubleParameter _yPerc;
        private IAmplitudeUnitParameter _yUnit;
        private ITimeFreqParameterArray _markerZ;
        private ITimeFreqParameterArray _markerZAnnot;
        private IDoubleParameterArray _markerZBase;
        private IIntParameterArray _markerZPos;
        private IIntParameterArray _markerZPosUI;
        private IIntParameterArray _markerZSlotNumber;
        private IBooleanParameter _spectrogramOn;
        private IBooleanParameter _powergramOn;
        private IBooleanParameter _rtSpectrogramOn;
        private IBooleanParameter _rtPowergramOn;
        private IEnumParameter _extMixFreqLimit;
        private IEnumParameter _signalInput;
        private IFrequencyParameter _markerCountMinFreq;
        private IFrequencyParameter _markerCountMaxFreq;
        /// <summary>
        /// Both caches are indexed by trace number minus one, not by marker.
        /// </summary>
        private double[] _span;
        private double[] _sweepTime;
        private BriroDor.Measurements.GPSAMeasurement _gpsaMeas;

        /// <summary>
        /// True from StateRecalling until the end of OnRecall. ModeChanged, MarkerTraceNumChanged,
        /// MarkerModeTouched and UpdateDataResults check it to skip locking and cross-marker logic
        /// while parameters are being restored.
        /// </summary>
        private bool m_recalling; // Have to handle a Recall in a special way
        /// <summary>
        /// Set by MoveRefMarker while it writes the reference marker's Y base. MarkerYBaseChanged
        /// then returns early instead of writing that base back over the engine Y already copied.
        /// </summary>
        private bool m_internalYChanged = false;

        /// <summary>
        /// Enables or disables one marker's band controls as a group: width, left and right edges,
        /// their point counterparts and the marker function.
        /// </summary>
        private void SetEnable(bool state, int index)
        {
            _width[index].Enabled = state;
            _left[index].Enabled = state;
            _right[index].Enabled = state;
            _spanPt[index].Enabled = state;
            _leftPt[index].Enabled = state;
            _rightPt[index].Enabled = state;
            IEnumParameter pEnum = _func[index];
            pEnum.Enabled = state;
        }

        /// <summary>
        /// Takes the width parameter's flag as the state of the whole band group.
        /// </summary>
        private bool GetEnableState(int index)
        {
            return _width[index].Enabled;
        }

        private void OnRecalling(object sender, EventArgs e)
        {
            //we have to set enable to true otherwise UpdateMarkerX will not be called in OnRecall
            m_recalling = true;
            _markerXAdpt.Recalling = m_recalling;
            //Update the entire marker, because values of the table doesnt trigger callback
            lock (_stateLock)
            {
                // Only markers whose group is disabled are touched, so enabled ones see no
                // redundant writes.
                for (int i = 0; i < _numMarkers; i++)
                {
                    if (!GetEnableState(i))
                    {
                        SetEnable(true, i);
                    }
                }
            }
        }

        /// <summary>
        /// This event handler is subscribed to the StateRecalled event to restore the engine markers from MarkerYSym.
        /// </summary>
        ///
        private void OnRecall(object sender, EventArgs e)
        {
            // MarkerYSymbol holds what OnSave copied from the engine, so this is the return half
            // of that round trip. The engine lock is held only for these writes.
            lock (_stateLock)
            {
                lock (_engine) //Need the thread sync to run before stuffing values to MarkerY.
                {
                    for (int i = 0; i < _numMarkers; i++)
                    {
                        _engine.Markers[i].Y = (double)_marker.MarkerYSymbol[i].Value;
                    }
                }

                // The engine is notified before the X passes below run.
                _engine.DataChanged(GpsaEngine.Data.Settings);
                for (int i = 0; i < _numMarkers; i++)
                {
                    _markerXAdpt.UpdateMarkerX(i);
                }

                // A separate pass, so readout conversion for any marker starts only after every
                // marker's X has been updated.
                for (int i = 0; i < _numMarkers; i++)
                {
                    _markerXAdpt.XUnitConvertToReadOut(i);
                }
            }
            // Cleared outside the lock and mirrored to the X adapter, which ends the recall path
            // in every handler.
            m_recalling = false;
            _markerXAdpt.Recalling = m_recalling;
        }

        /// <summary>
        /// This event handler is subscribed to the SaveState event to save _engine.Markers to MarkerYSym
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                lock (_engine)
                {
                    // The loop is bounded by MarkerYSymbol.Size, so the engine must hold at least
                    // that many markers. A NaN Y is stored as it is.
                    for (int i = 0; i < _marker.MarkerYSymbol.Size; i++)
                    {
                        _marker.MarkerYSymbol[i].Value = _engine.Markers[i].Y;
                    }
                }
            }
        }


        /// <summary>
        /// This event handler is subscribed to the ValueChanged delegate of the MarkerYRelative parameter.
        /// </summary>
        ///
        void YRelativeChanged(object sender, EventArgs e)
        {
            // Only marker 0's Y base is written, and only when the Y type is above zero. At zero
            // or below the relative value is not passed on here.
            lock (_stateLock)
            {
                if (_yType.Value > 0)
                {
                    _marker.MarkerYBase[0].Value = _yRel.Value;
                }
            }
        }

        void YPercentChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                if (_yType.Value == 2)
                {
                    // Y type 2 is the percent form. The percent value is converted to dB and
                    // written to _yRel, whose handler YRelativeChanged carries it on to marker 0's
                    // Y base.
                    _yRel.Value = ConvertY.PercentWTodB(_yPerc.Value);
                }
            }
        }

        /// <summary>
        /// Also run once from the constructor with null event args.
        /// </summary>
        void YTypeChanged(object sender, EventArgs e)
        {
            // The container is switched only while marker 0 is a fixed normal marker with a Normal
            // band function, or when the type is zero or below. Other combinations leave the
            // active Y parameter as it was.
            if (((MarkerMode)_marker.MarkerModes[0].Value == MarkerMode.NormalFix && (BandFunctionMode)_func[0].Value == BandFunctionMode.Normal) || _yType.Value <= 0)
            {
                lock (_stateLock)
                {
                    //Switch y format
                    _yContainer[0].ActiveParameterIndex = _yType.Value;

                    //Convert to appropriate type if switching between selections
                    if (_yType.Value == 2) //PercentW
                    {
                        // This is the reverse of YPercentChanged. The current dB value is
                        // expressed as a percentage, so both forms agree when the percent
                        // parameter becomes active.
                        _yPerc.Value = ConvertY.DBToPercentW(_yRel.Value);
                    }
                }
            }
        }

        /// <summary>
        /// A delta marker was touched; the reference marker takes over the delta marker's trace, position,
        /// band settings and readouts.
        /// </summary>
        /// <param name="theIndex"></param>
        private void MoveRefMarker(int theIndex)
        {
            // Runs under _stateLock for the whole move. The engine lock is taken only around
            // direct writes to engine markers, with DataChanged called between them.
            lock (_stateLock)
            {
                _enable.Value = false;
                int refMkrIndex = _marker.RefMarker[theIndex].Value - 1; // -1 because the index is zero based

                // The reference marker first moves to the delta marker's trace, so the X, band and
                // Z values copied below apply to that trace.
                _marker.MarkerTrace[refMkrIndex].Value = _marker.MarkerTrace[theIndex].Value;
                

                // With counting on for the delta marker, a numeric count result is added to the
                // reference's. For example, a reference result of 1.0e9 and a delta result of
                // 2.5e6 give 1.0025e9. A NaN delta result makes the reference take the delta
                // marker's X base instead.
                if (_marker.MarkerCountState[theIndex].Value)
                {
                    if (!double.IsNaN(_marker.MarkerCountResults[theIndex].Value))
                    {
                        double freq = _marker.MarkerCountResults[refMkrIndex].Value + _marker.MarkerCountResults[theIndex].Value;
                        _marker.MarkerCountResults[refMkrIndex].Value = freq;
                    }
                    else
                    {
                        _marker.MarkerCountResults[refMkrIndex].Value = _marker.MarkerXBase[theIndex].Value;
                    }
                }

                lock (_engine)
                {
                    // The engine reference marker takes the delta marker's X base position.
                    _engine.Markers[refMkrIndex].X = _marker.MarkerXBase[theIndex].Value;
                }

                _engine.DataChanged(GpsaEngine.Data.Settings);

                //Hide/Display on the screen later
                var _width = _data.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
                // These locals shadow the fields of the same name and fetch the same dictionary
                // entries.
                var _left = _data.SafeGet<ITimeFreqParameterArray>("BandLeft");
                var _right = _data.SafeGet<ITimeFreqParameterArray>("BandRight");
                // The width flag stands for the band group. A disabled reference group is enabled
                // just long enough to accept the copied values and is then disabled again.
                bool enableState = _width[refMkrIndex].Enabled;
                if (!enableState)
                {
                    _width[refMkrIndex].Enabled = true;
                    _left[refMkrIndex].Enabled = true;
                    _right[refMkrIndex].Enabled = true;
                }
                _width[refMkrIndex].Value = _width[theIndex].Value;
                _left[refMkrIndex].Value = _left[theIndex].Value;
                _right[refMkrIndex].Value = _right[theIndex].Value;

                if (!enableState)
                {
                    _width[refMkrIndex].Enabled = false;
                    _left[refMkrIndex].Enabled = false;
                    _right[refMkrIndex].Enabled = false;
                }

                //Marker Function
                var _func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");

                // A reference marker that is off is turned on as a fixed normal marker, first in
                // the engine and then in the parameter. The engine therefore already matches when
                // the parameter change reaches ModeChanged, and that handler returns early.
                if ((MarkerMode)_marker.MarkerModes[refMkrIndex].Value == MarkerMode.Off)
                {
                    //turn on marker normal in engine
                    lock (_engine)
                    {
                        _engine.Markers[refMkrIndex].Mode = MarkerMode.NormalFix;
                    }
                    //turn it on in MIP as well
                    _marker.MarkerModes[refMkrIndex].Value = MarkerMode.NormalFix;
                }

                // The function parameter follows the same pattern: it is enabled for the copy and
                // restored to its earlier flag afterwards. The engine's band function mode is
                // copied directly, and the parameter is written only when it differs.
                bool enableBandState = _func[refMkrIndex].Enabled;
                if (!enableBandState)
                {
                    _func[refMkrIndex].Enabled = true;
                }
                // bandfunctionMode copied over from engine.
                _engine.BandFunctionModes[refMkrIndex] = _engine.BandFunctionModes[theIndex];
                // update mip if it's not the same as marker normal in mip as well
                if (_func[refMkrIndex].Value != _func[theIndex].Value)
                {
                    _func[refMkrIndex].Value = _func[theIndex].Value;
                }
                _func[refMkrIndex].Enabled = enableBandState;

                lock (_engine)
                {
                    // The flag stops MarkerYBaseChanged from pushing this base back into the
                    // engine while the engine Y copied on the next line is in place.
                    m_internalYChanged = true;
                    _engine.Markers[refMkrIndex].Y = _engine.Markers[theIndex].Y;
                    _marker.MarkerYBase[refMkrIndex].Value = _marker.MarkerYBase[theIndex].Value;
                }

                // The Z slot follows the delta marker too.
                lock (_engine)
                {
                    _engine.Markers[refMkrIndex].ZIndex = _engine.Markers[theIndex].ZIndex;
                }

                // A second notification covering the function, Y and Z changes.
                _engine.DataChanged(GpsaEngine.Data.Settings);

                // The readout and line state come last. _enable goes back on and the Y flag clears
                // only at the very end.
                _markerXAdpt.XUnitConvertToReadOut(refMkrIndex);

                _marker.MarkerLines[refMkrIndex].Value = _marker.MarkerLines[theIndex].Value;

                _enable.Value = true;

                m_internalYChanged = false;
            }
        }

        private void MarkerModeTouched(object sender, EventArgs e)
        {
            // During recall the mode parameters are restored wholesale, so a touch is not treated
            // as a user reselection.
            if (m_recalling)
                return;

            // FindIndex maps the sender to its position in MarkerModes, and the same index
            // addresses every other per-marker array.
            int theIndex = _marker.MarkerModes.FindIndex(sender);
            MarkerMode _paramMode = (MarkerMode)_marker.MarkerModes[theIndex].Value;
            MarkerMode _prevparamMode = (MarkerMode)_marker.MarkerModes[theIndex].PreviousValue;
            if (_paramMode == MarkerMode.DeltaFix && _prevparamMode == _paramMode)//reselect delta marker, which means touch delta marker
            {
                MoveRefMarker(theIndex);
            }
        }

        /// <summary>
        /// This event handler is subscribed to the ValueChanged delegate of the MarkerTrace parameters.
        /// </summary>
        private void MarkerTraceNumChanged(object sender, EventArgs e)
        {
            // TraceNum is 1-based, so trace 1 uses UserTraces[0].
            int theIndex = _marker.MarkerTrace.FindIndex(sender);
            Graph.DrawEngine.Marker pMarker = _engine.Markers[theIndex];
            // The recall path only attaches the marker to its new trace output, without locks,
            // bucket rescaling or Z slot changes.
            if (m_recalling)
            {
                //First we need to hook up the trace else error is generated
                pMarker.TraceNum = _marker.MarkerTrace[theIndex].Value;
                int index = pMarker.TraceNum - 1;
                pMarker.Plot = _engine.UserTraces[index].Output;
                return;
            }

            lock (_stateLock)
            {
                MarkerMode paramMode = (MarkerMode)_marker.MarkerModes[theIndex].Value;

                lock (_engine)
                {
                    pMarker.TraceNum = _marker.MarkerTrace[theIndex].Value;

                    int curIndex = pMarker.TraceNum - 1;
                    // Read before Plot is replaced, because the rescale below needs the old
                    // trace's point count.
                    int oldNumPoints = pMarker.Plot.NumPoints;
                    pMarker.Plot = _engine.UserTraces[curIndex].Output;

                    // Rescale the bucket to the new trace and set the Z slot number.
                    if (paramMode != MarkerMode.Off && pMarker.Trace != null)
                    {
                        // The bucket keeps its relative position across traces of different
                        // lengths. A bucket base of 500 on a 1001-point trace moved to a 401-point
                        // trace gives 401 * 500 / 1001 = 200.3, rounded to 200.
                        float tempVal = pMarker.Plot.NumPoints * (float)_marker.MarkerXBucketBase[theIndex].Value / oldNumPoints;
                        pMarker.XBucket = (int)System.Math.Round((double)tempVal);

                        // Entries 0 to 3 of TraceNumberDisplayTraces are read for the spectrogram,
                        // powergram, real-time spectrogram and real-time powergram, in that order.
                        // The first switched-on view whose entry equals this trace's index
                        // supplies the Z index from TraceMarkers at that trace. With no match the
                        // Z index is 0.
                        if (_spectrogramOn.Value && _traceNumberDisplayTrace[0].Value == curIndex)
                        {
                            pMarker.ZIndex = _traceMarker[_traceNumberDisplayTrace[0].Value].Value;
                        }
                        else if (_powergramOn.Value && _traceNumberDisplayTrace[1].Value == curIndex)
                        {
                            pMarker.ZIndex = _traceMarker[_traceNumberDisplayTrace[1].Value].Value;
                        }
                        else if (_rtSpectrogramOn != null && _rtSpectrogramOn.Value && _traceNumberDisplayTrace[2].Value == curIndex)
                        {
                            pMarker.ZIndex = _traceMarker[_traceNumberDisplayTrace[2].Value].Value;
                        }
                        else if (_rtPowergramOn != null && _rtPowergramOn.Value && _traceNumberDisplayTrace[3].Value == curIndex)
                        {
                            pMarker.ZIndex = _traceMarker[_traceNumberDisplayTrace[3].Value].Value;
                        }
                        else
                        {
                            pMarker.ZIndex = 0;
                        }
                    }
                }
                _engine.DataChanged(GpsaEngine.Data.Settings);
            }
        }

        /// <summary>
        /// This event handler is subscribed to the ValueChanged delegate of the RefMarker parameters.
        /// </summary>
        private void RefMarkerNumChanged(object sender, EventArgs e)
        {
            // The engine marker's RefMarkerNum and the parameter share the same 1-based numbering,
            // so they are compared directly.
            int theIndex = _marker.RefMarker.FindIndex(sender);


            // The value may have been set from user input or by the engine itself,
            // so check the equality of the values to avoid infinite recursion.
            if (_engine.Markers[theIndex].RefMarkerNum == _marker.RefMarker[theIndex].Value)
            {
                return;
            }

            lock (_stateLock)
            {
                lock (_engine)
                {
                    _engine.Markers[theIndex].RefMarkerNum = _marker.RefMarker[theIndex].Value;
                }

                _engine.DataChanged(GpsaEngine.Data.Settings);
                // This marker's readout is reconverted after the engine is notified of the new
                // reference.
                _markerXAdpt.XUnitConvertToReadOut(theIndex);
            }
        }


        /// <summary>
        /// This method handles the case where the user switches off a reference marker (while in reference mode). It identifies
        /// the situation and turns the otherwise normal marker off as well
        /// </summary>
        private void DeltaModeOffHandler(int mrkIndex)
        {
            // the user must select the reference marker before turning ref mode off, verify that that is being done.
            int curMarkerIndex = _marker.SelectMarker.Value - 1;
            // Only the selected marker is handled. SelectMarker is 1-based, so selected marker 2
            // gives index 1.
            if (mrkIndex != curMarkerIndex)
            {
                return;
            }

            MarkerMode _paramMode = (MarkerMode)_marker.MarkerModes[mrkIndex].Value;
            MarkerMode _prevparamMode = (MarkerMode)_marker.MarkerModes[mrkIndex].PreviousValue;

            // Acts only on a transition out of DeltaFix. For example, marker 2 leaving DeltaFix
            // with RefMarker 1 turns marker 1 off, provided marker 1 is NormalFix and no other
            // marker is in DeltaFix with reference 1.
            if (_paramMode != MarkerMode.DeltaFix && _prevparamMode == MarkerMode.DeltaFix)
            {
                int refMrkIndex = _marker.RefMarker[mrkIndex].Value - 1;
                if ((MarkerMode)_marker.MarkerModes[refMrkIndex].Value == MarkerMode.NormalFix)
                {
                    bool ismultiDeltaRef = false;
                    for (int i = 0; i < _marker.MarkerModes.Size; i++) // check multi delta reference marker
                    {
                        if (refMrkIndex == _marker.RefMarker[i].Value - 1 && (MarkerMode)_marker.MarkerModes[i].Value == MarkerMode.DeltaFix)
                        {
                            ismultiDeltaRef = true;
                            break;
                        }
                    }

                    if (!ismultiDeltaRef)
                    {
                        // The reference marker is switched off in its State, engine mode, mode
                        // parameter and BWCC mode, and its Y and X base are set to NaN. The engine
                        // mode is written before the mode parameter, so ModeChanged for the
                        // reference marker finds the two equal and returns.
                        _enable.Value = false;
                        _marker.State[refMrkIndex].Value = false;
                        lock (_engine)
                        {
                            _engine.Markers[refMrkIndex].Mode = MarkerMode.Off;
                        }
                        _marker.MarkerModes[refMrkIndex].Value = MarkerMode.Off;
                        _marker.BWCCMode[refMrkIndex].Value = MarkerBWCCMode.Off;
                        _engine.Markers[refMrkIndex].Y = double.NaN;
                        _marker.MarkerXBase[refMrkIndex].Value = double.NaN;
                        _engine.DataChanged(GpsaEngine.Data.Settings);
                        // The readout refreshed here belongs to the marker leaving delta mode.
                        _markerXAdpt.XUnitConvertToReadOut(mrkIndex);
                        _enable.Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// This event handler is subscribed to the ValueChanged delegate of each of the markers in the MarkerModes array.
        /// </summary>
        public void ModeChanged(object sender, EventArgs e)
        {
            // The early exit below also ends the nested calls from MoveRefMarker and
            // DeltaModeOffHandler, which set the engine mode before the parameter.
            int theIndex = _marker.MarkerModes.FindIndex(sender);

            // exit early if the engine is already up to date
            if (_engine.Markers[theIndex].Mode == (MarkerMode)_marker.MarkerModes[theIndex].Value)
            {
                return;
            }

            // While recalling, only the engine mode is copied. Centring, reference moves and
            // delta-off handling are skipped.
            if (m_recalling)
            {
                _engine.Markers[theIndex].Mode = (MarkerMode)_marker.MarkerModes[theIndex].Value;
                return;
            }
            lock (_stateLock)
            {
                // PreviousValue is read because the parameter already holds the new mode.
                MarkerMode prevMode = (MarkerMode)_marker.MarkerModes[theIndex].PreviousValue;
                MarkerMode _paramMode = (MarkerMode)_marker.MarkerModes[theIndex].Value;

                lock (_engine)
                {
                    _engine.Markers[theIndex].Mode = (MarkerMode)_marker.MarkerModes[theIndex].Value;

                    // setting the marker normal value to the middle screen.  Need to use the default Xbase
                    // value while keeping engine states updated
                    if (prevMode == MarkerMode.Off)
                    {
                        // Turning a marker on from Off places it: X at the centre of the screen, Y
                        // at the centre only for a fixed normal marker, and Z on its trace's slot.
                        // These steps run inside the engine lock because they read engine traces.
                        SetMarkerXToCenter(theIndex);
                        if (_engine.Markers[theIndex].Mode == MarkerMode.NormalFix)
                        {
                            SetMarkerYToCenter(theIndex);
                        }
                        SetMarkerToSlotNum(theIndex);
                    }
                }

                _engine.DataChanged(GpsaEngine.Data.Settings);

                // RefMarker is 1-based, so a marker whose reference is marker 1 reads index 0.
                int refMkrIndex = _marker.RefMarker[theIndex].Value - 1;
                MarkerMode oldRefMarkerMode = (MarkerMode)_marker.MarkerModes[refMkrIndex].Value;
                // delta mode was just turned on and reference marker is off
                if (_paramMode == MarkerMode.DeltaFix && oldRefMarkerMode == MarkerMode.Off)
                {
                    // Turning delta on while the reference marker is off pulls the reference onto
                    // this marker, which also turns the reference on.
                    MoveRefMarker(theIndex);
                }

                _markerXAdpt.XUnitConvertToReadOut(theIndex);

                // Runs last so the handler sees the completed mode change. It acts only for the
                // selected marker leaving DeltaFix.
                DeltaModeOffHandler(theIndex);
            }
        }

        private void MarkerCountStateChanged(object sender, EventArgs e)
        {
            // Every counter handler does nothing when the engine has no frequency counter handler.
            if (_engine.FreqCntHandler != null)
            {
                int theIndex = _marker.MarkerCountState.FindIndex(sender);
                // SelectedMarker is 1-based, and only switching a count on moves the selection.
                if (_marker.MarkerCountState[theIndex].Value.Equals(true))
                {
                    _engine.FreqCntHandler.SelectedMarker = theIndex + 1;
                }

                // The counter stays on while any marker has counting on. With markers 1 and 3
                // counting, turning 3 off leaves CounterOn true and SelectedMarker unchanged.
                bool freqCountState = false;
                for (int i = 0; i < _marker.MarkerCountState.Size; i++)
                {
                    if (_marker.MarkerCountState[i].Value.Equals(true))
                    {
                        freqCountState = true;
                        break;
                    }
                }
                _engine.FreqCntHandler.CounterOn = freqCountState;
            }
        }

        void MarkerCountFreqLimitChange(object sender, EventArgs e)
        {
            if (_engine.FreqCntHandler != null)
            {
                _engine.FreqCntHandler.MaxFreq = InputFreqSetParameter.LookupPlatformMaxFrequency(_data);
                _engine.FreqCntHandler.MinFreq = (SignalInput)_signalInput.Value == SignalInput.Rf ? InputFreqSetParameter.LookupPlatformMinFrequency(_data) : 1;
            }
        }

        /// <summary>
        /// Copies the count minimum straight into the handler; it is also run once from the
        /// constructor.
        /// </summary>
        private void MarkerCountMinFreqLimitChange(object sender, EventArgs e)
        {
            if (_engine.FreqCntHandler != null)
            {
                _engine.FreqCntHandler.MinFreq = _markerCountMinFreq.Value;
            }
        }

        /// <summary>
        /// Mirrors the minimum handler for the count maximum.
        /// </summary>
        private void MarkerCountMaxFreqLimitChange(object sender, EventArgs e)
        {
            if (_engine.FreqCntHandler != null)
            {
                _engine.FreqCntHandler.MaxFreq = _markerCountMaxFreq.Value;
            }
        }

        private void MarkerCountResultsChanged(object sender, EventArgs e)
        {
            if (_engine.FreqCntHandler != null)
            {
                int theIndex = _marker.MarkerCountResults.FindIndex(sender);
                // The engine result is rounded to three decimals before the comparison, so a
                // parameter that matches it to that precision is not written back. An engine
                // result of 1000000.0004 rounds to 1000000.0 and equals a parameter holding
                // 1000000.0.
                if (Math.Round(_engine.FreqCntHandler.Results[theIndex], 3) != _marker.MarkerCountResults[theIndex].Value)
                {
                    _engine.FreqCntHandler.Results[theIndex] = _marker.MarkerCountResults[theIndex].Value;
                }
            }
        }

        private void MarkerCountGateTimeChanged(object sender, EventArgs e)
        {
            if (_engine.FreqCntHandler != null)
            {
                int theIndex = _marker.MarkerCountGateTime.FindIndex(sender);
                // The handler holds one gate time, so the most recent change from any marker sets
                // it.
                _engine.FreqCntHandler.GateTime = _marker.MarkerCountGateTime[theIndex].Value;
            }
        }

        private void MarkerYBaseChanged(object sender, EventArgs e)
        {
            // Suppressed while MoveRefMarker writes Y bases.
            if (m_internalYChanged)
            {
                return;
            }

            int theIndex = _marker.MarkerYBase.FindIndex(sender);

            lock (_stateLock)
            {
                IEnumParameterArray _func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
                BandFunctionMode _BmType = (BandFunctionMode)_func[theIndex].Value;

                // Only a fixed normal marker with a Normal band function takes its Y from the
                // parameter. For other modes or functions the engine's computed Y is left alone.
                if ((MarkerMode)_marker.MarkerModes[theIndex].Value != MarkerMode.NormalFix)
                {
                    return;
                }

                if (_BmType != BandFunctionMode.Normal)
                {
                    return;
                }

                // When UpdateDataResults writes an engine Y back into this parameter, the values
                // already match, so nothing is sent to the engine again.
                if (_marker.MarkerYBase[theIndex].Value != _engine.Markers[theIndex].Y)
                {
                    lock (_engine)
                    {
                        _engine.Markers[theIndex].Y = _marker.MarkerYBase[theIndex].Value;
                    }
                    _engine.DataChanged(GpsaEngine.Data.Settings);
                }
            }
        }

        //Hide or Show Back plane
        private void MarkerZPosChanged(object sender, EventArgs e)
        {
            int theIndex = _marker.MarkerZPos.FindIndex(sender);
            UpdateMarkerZInEngine(theIndex);
            // The engine is notified whether or not the Z index changed.
            _engine.DataChanged(GpsaEngine.Data.Settings);
        }

        private bool UpdateMarkerZInEngine(int theIndex)
        {
            bool zPosChanged = false;

            lock (_engine)
            {
                // Returns true only when the engine's Z index was actually rewritten, which lets
                // callers send a single DataChanged for a batch.
                if (_engine.Markers[theIndex].ZIndex != _markerZPos[theIndex].Value)
                {
                    _engine.Markers[theIndex].ZIndex = _markerZPos[theIndex].Value;
                    zPosChanged = true;
                }
            }

            return zPosChanged;
        }

        /// <summary>
        /// This method is to be called upon a mode change from Normal and sets the Markers X value to the middle of the screen 
        /// based upon the current trace settings. 
        /// </summary>
        private void SetMarkerXToCenter(int mkrIndex)
        {
            // Centring is skipped whenever a measurement name is set.
            if (_gpsaMeas.CurrentMeasurementName != string.Empty)
            {
                return;
            }
            // Only a marker with no X position yet (NaN) is placed.
            if (Double.IsNaN(_marker.MarkerXPos[mkrIndex].Value))
            {
                var markerTrace = _marker.MarkerTrace[mkrIndex].Value - 1;

                var updateOnSweep = _data.SafeGet<IBooleanParameterArray>("Trace Update");
                var pX = _marker.MarkerXBase[mkrIndex];
                // Is trace type NET?
                bool isNET = !updateOnSweep[markerTrace].Value;

                // A trace whose Trace Update flag is false is handled as NET and centred on its
                // own X range, so XStart 0 and XStop 10 give 5.
                if (isNET)
                {
                    lock (_engine)
                    {
                        // NET doesn't do freq/time domains, go direct to trace.
                        var pTrace = _engine.Markers[mkrIndex].Trace;
                        if (pTrace != null)
                        {
                            var centerX = (pTrace.XStart + pTrace.XStop) / 2.0;
                            if (pX.Value != centerX)
                            {
                                pX.Value = centerX;
                            }
                        }
                    }
                }
                else
                {
                    // Are we in freq or time domain?
                    var isFreqDomain = true;
                    lock (_engine)
                    {
                        isFreqDomain = _engine.UserTraces[markerTrace].Result.IsFreqDomain;
                    }

                    // default to center frequency or center time
                    var startFreq = _data.SafeGet<IDoubleParameter>("Start Frequency").Value;
                    var stopFreq = _data.SafeGet<IDoubleParameter>("Stop Frequency").Value;
                    var traceSweepTime = _data.SafeGet<IDoubleParameterArray>("TraceSweepTime");
                    var centerTime = traceSweepTime[markerTrace].Value;
                    double val;

                    // Other traces use the measurement settings. In the frequency domain X goes to
                    // the midpoint of start and stop, so 1 GHz and 3 GHz give 2 GHz. In the time
                    // domain it goes to half the trace's sweep time, so 10 ms gives 5 ms.
                    if (isFreqDomain)
                    {
                        val = (startFreq + stopFreq) / 2.0;
                    }
                    else
                    {
                        val = centerTime / 2.0;
                    }

                    // Written only on change, so an equal value is not rewritten.
                    if (pX.Value != val)
                    {
                        pX.Value = val;
                    }
                }
            }
        }

        private void OnSpectrogramOn_AfterValueChanged(object sender, EventArgs e)
        {
            bool dataChanged = false;

            // One pass over every marker, with at most one DataChanged at the end.
            for (int i = 0; i < _numMarkers; i++)
            {
                // With any of the four views on, the Z position's minimum returns to the UI
                // parameter's minimum and the engine Z index is resynced.
                if (_spectrogramOn.Value || _powergramOn.Value || (_rtSpectrogramOn != null && _rtSpectrogramOn.Value) || (_rtPowergramOn != null && _rtPowergramOn.Value))
                {
                    _markerZPos[i].MinValue = _markerZPosUI[i].MinValue;  //set it back to UI min value. Used for marker symbol calculation.
                    if (UpdateMarkerZInEngine(i))
                    {
                        dataChanged = true;
                    }
                }
                else
                {
                    // With all views off, the minimum is taken from the slot number parameter. A
                    // value that sat on the old minimum follows a lower new minimum down: old
                    // minimum 0, value 0 and new minimum -1 give value -1, and the engine index is
                    // resynced. Any other value is left to the parameter.
                    if (_markerZPos[i].MinValue != _markerZSlotNumber[i].MinValue)
                    {
                        int orgMin = _markerZPos[i].MinValue;
                        int orgVal = _markerZPos[i].Value;
                        _markerZPos[i].MinValue = _markerZSlotNumber[i].MinValue;
                        if (_markerZPos[i].MinValue < orgMin && orgVal == orgMin)
                        {
                            _markerZPos[i].Value = _markerZPos[i].MinValue;
                            if (UpdateMarkerZInEngine(i))
                            {
                                dataChanged = true;
                            }
                        }
                    }
                }
            }
            if (dataChanged)
            {
                _engine.DataChanged(GpsaEngine.Data.Settings);
            }
        }

        /// <summary>
        /// This method is to be called upon a mode change from Normal to Fixed and sets the Markers Y value to the middle of the screen 
        /// based upon the current trace settings. 
        /// </summary>
        private void SetMarkerYToCenter(int mkrIndex)
        {
            // Only a marker with no Y position yet (NaN) gets a default Y base.
            if (Double.IsNaN(_marker.MarkerYPos[mkrIndex].Value))
            {
                var paramScaleType = _data.SafeGet<BriroDor.Measurements.ScaleTypeEnumParam>("Y Scale Type");
                var yRefValue = _data.SafeGet<IAmplitudeParameter>("YRefValue");

                // On a log scale the default sits five divisions below the reference. A reference
                // of -10 dBm at 10 dB per division gives -10 - 5 * 10 = -60 dBm.
                if (paramScaleType.Value == ScaleType.Log)
                {
                    var YScalePerDiv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
                    _marker.MarkerYBase[mkrIndex].Value = yRefValue.Value - (5 * YScalePerDiv.Value);
                }
                else
                {
                    // On a linear scale the reference is converted to volts RMS at the current
                    // impedance, halved and converted back, which is about 6.02 dB below it, so 0
                    // dBm gives roughly -6.02 dBm. Without an impedance parameter the Y base is
                    // left unchanged.
                    var pImpedance = _data["Impedance"] as IImpedanceParameter;
                    if (pImpedance != null)
                    {
                        double impedance = pImpedance.Value;
                        double refLevelVrms = (Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmToVrms(yRefValue.Value, impedance) * 0.5);
                        _marker.MarkerYBase[mkrIndex].Value = Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.VrmsToDbm(refLevelVrms, impedance);
                    }
                }
            }
        }

        private bool SetMarkerToSlotNum(int mkrIndex)
        {
            bool retcode = false;

            lock (_engine)
            {
                int curIndex = _marker.MarkerTrace[mkrIndex].Value - 1;
                // The engine Z index takes the slot number of the marker's trace output. The
                // return value reports whether it changed.
                int curTraceZSlotNumber = _engine.UserTraces[curIndex].Output.SlotNumber;
                if (_engine.Markers[mkrIndex].ZIndex != curTraceZSlotNumber)
                {
                    _engine.Markers[mkrIndex].ZIndex = curTraceZSlotNumber;
                    retcode = true;
                }
            }
            return retcode;
        }


        /// <summary>
        /// Handler of the engine's ResultsChanged event; updates the marker parameters from the engine markers.
        /// </summary>
        private void UpdateDataResults(object sender, EventArgs e)
        {
            // Either the Recall parameter or the recall flag sends results down the short path.
            // Display Y and X states are synced there, without locks, band functions, Z values or
            // the advisory message.
            IBooleanParameter pRecall = _data.SafeGet<IBooleanParameter>("Recall");
            if (m_recalling || pRecall.Value)
            {
                var pDispY = _data.SafeGet<IMarkerYParameterArray>("MarkerDispY");
                for (int i = 0, count = _marker.MarkerYBase.Size; i < count; ++i)
                {
                    var curMarker = _engine.Markers[i];
                    double y = curMarker.Y;
                    if (!double.IsNaN(y))
                    {
                        pDispY[i].Value = y;
                    }

                    SyncComputedXStates(i, curMarker);
                }
                return;
            }

            try
            {
                lock (_stateLock)
                {
                    // update ALL engine markers to update our marker instrument mip.
                    lock (_engine)
                    {
                        // Outside recall the args must be DataChangeEventArgs. Changes that rank
                        // above MarkerYPos in the Data enumeration are ignored, so only that value
                        // and those before it refresh the markers.
                        GpsaEngine.DataChangeEventArgs args = (GpsaEngine.DataChangeEventArgs)e;
                        if (args.ChangedData > GpsaEngine.Data.MarkerYPos)
                        {
                            return;
                        }
                        var pDispY = _data.SafeGet<IMarkerYParameterArray>("MarkerDispY");

                        // Set when any marker's engine Y is positive infinity. It decides at the
                        // end whether the advisory is posted or cleared.
                        bool bPosInf = false;

                        for (int i = 0, count = _marker.MarkerYBase.Size; i < count; ++i)
                        {
                            var bandFuncMode = _engine.BandFunctionModes[i];
                            var curMarker = _engine.Markers[i];

                            double y = curMarker.Y; // We need this local Y result to modify below, we can't modify the engine results
                            // MarkerDispY gets the raw engine Y unless it is NaN, before any band
                            // function result replaces y.
                            if (!double.IsNaN(y))
                            {
                                pDispY[i].Value = y;
                            }

                            if (double.IsPositiveInfinity(y))
                                bPosInf = true;

                            // With a band function active, the parameter shows the band function's
                            // result, or NaN when that result is invalid. A fixed normal marker
                            // instead keeps its own Y base, so the write below leaves it
                            // unchanged.
                            if (bandFuncMode != BandFunctionMode.Normal)
                            {
                                var curBandFunc = _engine.BandFunctions[i];
                                if (curBandFunc.Valid)
                                {
                                    y = curBandFunc.Result;
                                }
                                else
                                {
                                    y = double.NaN;
                                }

                                // Fixed markers keep their base value
                                if (curMarker.Mode == MarkerMode.NormalFix)
                                {
                                    y = _marker.MarkerYBase[i].Value;
                                }
                            }

                            // Written only on change. For fixed normal markers MarkerYBaseChanged
                            // then finds the parameter equal to the engine Y.
                            var pY = _marker.MarkerYBase[i];
                            if (pY.Value != y)
                            {
                                pY.Value = y;
                            }

                            // # of bucket update logic
                            try
                            {
                                // An exception here is traced under its own category and rethrown,
                                // then traced again by the outer handler.
                                SyncComputedXStates(i, curMarker);
                            }
                            catch (System.Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLineIf(true, ("Exception caught: " + ex.Message), ("Marker X Base Update"));
                                throw;
                            }

                            //SPA-3863 - Sync MarkerZ to MarkerZBase
                            if (curMarker.Mode != MarkerMode.Off)
                            {
                                // Z values are copied only while a marker is on and one of the
                                // four views is on. A delta marker reports DeltaZ and the others
                                // Z. The same value goes to the Z base, annotation and Z
                                // parameters, with the slot number taken from ZIndex.
                                if (_spectrogramOn.Value || _powergramOn.Value || (_rtPowergramOn != null && _rtPowergramOn.Value) || (_rtSpectrogramOn != null && _rtSpectrogramOn.Value)) //Freq cnt is trace agnostic, do not use xgram check for traceindex
                                {
                                    if (curMarker.Mode == MarkerMode.DeltaFix)
                                    {
                                        _markerZBase[i].Value = curMarker.DeltaZ;
                                    }
                                    else
                                    {
                                        _markerZBase[i].Value = curMarker.Z;
                                    }
                                    _markerZSlotNumber[i].Value = curMarker.ZIndex;
                                    _markerZAnnot[i].Value = _markerZBase[i].Value;
                                    _markerZ[i].Value = _markerZBase[i].Value;
                                }
                            }
                        }

                        // Posted or cleared on every full refresh, so the advisory disappears once
                        // no marker reads positive infinity.
                        if (bPosInf)
                        {
                            var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                            msgSvc.PostAdvisoryMsg("Signal Off Top Of Screen; increase Reference Level");
                        }
                        else
                        {
                            var msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                            msgSvc.ClearAdvisoryMsg("Signal Off Top Of Screen; increase Reference Level");
                        }
                    }
                }
            }
            catch (System.Exception myException)
            {
                System.Diagnostics.Trace.WriteLineIf(true, ("Exception caught: " + myException.Message), ("Marker Result Update"));
                throw;
            }
        }

        /// <summary>
        /// Sync-ups X computed states (bucket size, span and sweep time)
        /// </summary>
        private void SyncComputedXStates(int i, Marker curMarker)
        {
            // Only markers that are on sync X, taking the engine X, bucket and trace from
            // curMarker.
            if (curMarker.Mode != MarkerMode.Off)
            {
                var pX = _marker.MarkerXBase[i];
                double x = curMarker.X;
                if (pX.Value != x)
                {
                    pX.Value = x;
                }

                SyncBucketBase(i, curMarker);

                // This assumes a marker that is on always has a trace, and that the trace is a
                // Spectrum, as the cast below requires.
                var markerBucketSize = curMarker.Trace.BucketSize;
                // The cache is updated after FormatXResult runs. Its -1 start value makes the
                // first comparison always differ.
                if (markerBucketSize != _bucketSize[i])
                {
                    _markerXAdpt.FormatXResult(i);
                    _bucketSize[i] = markerBucketSize;
                }

                var spec = (Spectrum)curMarker.Trace;

                // A span or sweep time that differs from the cache for this marker's trace
                // reconverts the readout and refreshes that trace's cache entry.
                if (_span[curMarker.TraceNum - 1] != spec.Span || _sweepTime[curMarker.TraceNum - 1] != spec.SweepTime)
                {
                    _markerXAdpt.XUnitConvertToReadOut(i);
                    _span[curMarker.TraceNum - 1] = spec.Span;
                    _sweepTime[curMarker.TraceNum - 1] = spec.SweepTime;
                }
            }
            else
            {
                // A marker that is off resets to the uninitialised size so its X result is formatted
                // again when it turns back on.
                _bucketSize[i] = -1;
            }
        }

        /// <summary>
        /// Copies the engine marker's bucket index into MarkerXBucketBase, the value
        /// MarkerTraceNumChanged rescales when the marker's trace changes.
        /// </summary>
        private void SyncBucketBase(int i, Marker curMarker)
        {
            var bucketBase = _marker.MarkerXBucketBase[i];
            double bucket = curMarker.XBucket;
            // For example, a base of 118 and a bucket of 120 write 120. NaN on both sides skips
            // the write even though the != test is true.
            if (bucketBase.Value != bucket)
            {
                // need to avoid double.NaN != double.NaN, always true
                if (!double.IsNaN(bucketBase.Value) || !double.IsNaN(bucket))
                {
                    bucketBase.Value = bucket;
                }
            }
        }

        #endregion
    }
}
