using System;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    /// <summary>
    /// This is a class supporting marker functionality whose main feature is
    /// parameter event handler used to monitor marker parameters for changes
    /// and then update the appropriate parameters.
    /// </summary>
    public class MarkerFuncAdapter
    {
        /// <summary>
        /// Each collection is indexed by marker, and the index comes from FindIndex on the sender,
        /// so every handler works on one marker only.
        /// </summary>
        private readonly MarkerFuncGroup _func;
        private readonly GpsaEngine _engine;
        private readonly object _stateLock;
        private readonly IBooleanParameter _enable;
        private bool _recalling;

        public MarkerFuncAdapter(MarkerFuncGroup markerFunc, GpsaEngine engine,
            GPSAMeasurement gpsaMeas, BriroDor.InstInterfaces.IDataDictionary data)
        {
            _func = markerFunc;
            _engine = engine;
            _stateLock = gpsaMeas.StateLock;
            // When this flag is true, UpdateParam skips markers whose mode is Off. Other code
            // clears it to stop band changes from reaching the engine.
            _enable = data.SafeGet<IBooleanParameter>("SelectMarkerEnableState");

            // MarkerFuncMode.Size sets the marker count. Every collection subscribed here must
            // have at least that many elements.
            for (int i = 0; i < _func.MarkerFuncMode.Size; i++)
            {
                _func.MarkerFuncMode[i].ValueChanged += MarkerFunctionChanged;
                _func.MarkerWidth[i].ValueChanged += MarkerWidthChanged;
                _func.MarkerWidth[i].FormattedValueChanged += MarkerWidthFormatChanged;
                _func.BandLeft[i].ValueChanged += BandLeftChanged;
                _func.BandLeft[i].FormattedValueChanged += BandLeftFormatChanged;
                _func.BandRight[i].ValueChanged += BandRightChanged;
                _func.BandRight[i].FormattedValueChanged += BandRightFormatChanged;
                // We need to know if we are recalling so we can disable certain functionality
                gpsaMeas.ParentApplication.StateRecalling += OnRecalling;
                gpsaMeas.ParentApplication.StateRecalled += OnRecall;
                _func.LeftPoint[i].ValueChanged += LeftPointChanged;
                _func.RightPoint[i].ValueChanged += RightPointChanged;
            }
        }

        /// <summary>
        /// This event handler is called when recalling is being done
        /// </summary>
        /// <param name="sender">Who is calling</param>
        /// <param name="e">Not used</param>
        private void OnRecalling(object sender, EventArgs e)
        {
            _recalling = true;
        }

        /// <summary>
        /// This event handler is called when recalling has completed
        /// </summary>
        /// <param name="sender">Who is calling</param>
        /// <param name="e">Not used</param>
        private void OnRecall(object sender, EventArgs e)
        {
            _recalling = false;
        }

        private void MarkerFunctionChanged(object sender, EventArgs e)
        {
            // The stateLock is taken before the engine lock here, matching the order used in the
            // other handlers, so the two locks cannot deadlock.
            int index = _func.MarkerFuncMode.FindIndex(sender);
            lock (_stateLock)
            {
                lock (_engine)
                {
                    // When the mode is unchanged, the method returns before DataChanged is called,
                    // so no redraw follows.
                    if (_engine.BandFunctionModes[index] == (BandFunctionMode)_func.MarkerFuncMode[index].Value)
                        return;

                    // During a recall the saved width and span are kept. Only the mode is copied
                    // to the engine.
                    if (!_recalling)
                    {
                        IXYData trace = _engine.Markers[index].Trace;
                        // Initialization is only needed when the function is turned on
                        if (trace != null && _engine.BandFunctionModes[index] == BandFunctionMode.Off)
                        {
                            double maxNumX = trace.XRange;   // assign local one anyway

                            // if band width is 0, it has not been initialized yet
                            if (_func.MarkerWidth[index].Value == (double) 0)
                            {
                                // Setting MarkerWidth or SpanPoint can clear the auto flag, so its
                                // value is saved first and restored afterwards.
                                bool bandAutoOrg = _func.BandSpanAuto[index].Value;

                                // for initialization, all 5% should be OK. bandwidths.
                                _func.MarkerWidth[index].Value = (double) (.05*maxNumX);  // band width.
                                // The span is 5% of the point intervals, and never less than one
                                // interval. For example, 1001 points give 0.05 * 1000 = 50 points.
                                _func.SpanPoint[index].Value = (double) (.05*Math.Max(1, trace.NumPoints - 1));

                                // band span shouldn't be changed
                                if (bandAutoOrg == true)
                                {
                                    _func.BandSpanAuto[index].Value = true; // re-set to auto
                                }

                                // The engine now has a non-zero width, so this initialization does
                                // not run again on a later switch-on.
                                _engine.Markers[index].Width = _func.MarkerWidth[index].Value;  // init's done
                            }
                        }
                    }
                    
                    _engine.BandFunctionModes[index] = (BandFunctionMode) _func.MarkerFuncMode[index].Value;
                }
            }
            // This call is outside both locks, so the engine redraw never runs while the state
            // lock is held.
            _engine.DataChanged(GpsaEngine.Data.Markers);
        }

        /// <summary>
        /// Updates a single parameter, including unit display.
        /// </summary>
        /// <remarks>
        /// This allows bypassing of converting to current unit of the masked parameter.
        /// </remarks>
        /// <param name="withUnit">bool</param>
        /// <param name="des">Destination parameter</param>
        /// <param name="src">Source parameter</param>
        /// <param name="index">int</param>
        private void UpdateParam(bool withUnit, ITimeFreqParameter des, ITimeFreqParameter src, int index)
        {
            // The update is skipped only when the marker is off and the enable flag is set.
            // Clearing _enable forces the update even for an off marker.
            if (_engine.Markers[index].Mode == MarkerMode.Off && _enable.Value)
            {
                return;
            }
            // Only the unit kind is copied. The value is then assigned in the copied unit, so no
            // conversion happens through the key parameter's old unit.
            if (withUnit)
            {
                if (src.InternalUnit == TimeFrequencyUnit.Frequency)
                {
                    des.InternalUnit = TimeFrequencyUnit.Frequency;
                }
                else
                {
                    des.InternalUnit = TimeFrequencyUnit.TimeSpan;
                }
            }
            des.Value = src.Value;
        }

        private void MarkerWidthFormatChanged(object sender, EventArgs e)
        {
            int index = _func.MarkerWidth.FindIndex(sender);
            lock (_stateLock)
            {
                UpdateParam(true, _func.MarkerWidthKey[index], _func.MarkerWidth[index], index);

                // Before the unit switches, the bound on the side that could clamp is opened to
                // infinity, so the converted value is not limited by a range that still uses the
                // old unit.
                if (_func.BandLeft[index].InternalUnit != _func.MarkerWidth[index].InternalUnit)
                {
                    _func.BandLeft[index].MaxValue = Double.PositiveInfinity;
                    _func.BandLeft[index].InternalUnit = _func.MarkerWidth[index].InternalUnit;
                }
                if (_func.BandRight[index].InternalUnit != _func.MarkerWidth[index].InternalUnit)
                {
                    _func.BandRight[index].MinValue = Double.NegativeInfinity;
                    _func.BandRight[index].InternalUnit = _func.MarkerWidth[index].InternalUnit;
                }
            }
        }

        private void BandLeftFormatChanged(object sender, EventArgs e)
        {
            int index = _func.BandLeft.FindIndex(sender);
            UpdateParam(true, _func.BandLeftKey[index], _func.BandLeft[index], index);
        }

        private void BandRightFormatChanged(object sender, EventArgs e)
        {
            int index = _func.BandRight.FindIndex(sender);
            UpdateParam(true, _func.BandRightKey[index], _func.BandRight[index], index);
        }

        private void MarkerWidthChanged(object sender, EventArgs e)
        {
            int index = _func.MarkerWidth.FindIndex(sender);
            // for marker functions, just change band width of its own marker.
            if (_engine.Markers[index].Mode == MarkerMode.Off && _enable.Value && !_recalling)
            {
                return;
            }

            lock (_engine)
            {
                _engine.Markers[index].Width = _func.MarkerWidth[index].Value;
            }
            _engine.DataChanged(GpsaEngine.Data.Markers);
        }

        private void BandLeftChanged(object sender, EventArgs e)
        {
            int index = _func.BandLeft.FindIndex(sender);
            // for marker functions, just change band width of its own marker.
            if (_engine.Markers[index].Mode == MarkerMode.Off)
            {
                return;
            }
            UpdateLeftPoint(index);
        }
        
        private void BandRightChanged(object sender, EventArgs e)
        {
            int index = _func.BandRight.FindIndex(sender);
            // for marker functions, just change band width of its own marker.
            if (_engine.Markers[index].Mode == MarkerMode.Off)
            {
                return;
            }
            UpdateRightPoint(index);
        }
        private void LeftPointChanged(object sender, EventArgs e)
        {
            int index = _func.LeftPoint.FindIndex(sender);
            // for marker functions, just change band width of its own marker.
            if (_engine.Markers[index].Mode == MarkerMode.Off)
            {
                return;
            }
            IXYData trace = _engine.Markers[index].Trace;
            if (trace != null)
            {
                // Turning a point index into an x value fires BandLeftChanged. That writes
                // LeftPoint back through FindBucket, so the two values must round-trip without
                // drifting.
                double dataX = trace.FindX(_func.LeftPoint[index].Value);
                _func.BandLeft[index].Value = dataX;
            }
            // A NaN value would make an unusable bound, so the right point's minimum is updated
            // only for real values.
            if (!Double.IsNaN(_func.LeftPoint[index].Value))
            {
                _func.RightPoint[index].MinValue = _func.LeftPoint[index].Value;
            }
        }
        private void RightPointChanged(object sender, EventArgs e)
        {
            int index = _func.RightPoint.FindIndex(sender);
            // for marker functions, just change band width of its own marker.
            if (_engine.Markers[index].Mode == MarkerMode.Off)
            {
                return;
            }
            IXYData trace = _engine.Markers[index].Trace;
            if (trace != null)
            {
                // Unlike the left side, the bound here is updated only when a trace exists.
                double dataX = trace.FindX(_func.RightPoint[index].Value);
                _func.BandRight[index].Value = dataX;
                if (!Double.IsNaN(_func.RightPoint[index].Value))
                {
                    _func.LeftPoint[index].MaxValue = _func.RightPoint[index].Value;
                }
            }
        }        
        private void UpdateLeftPoint(int index)
        {
            IXYData trace = _engine.Markers[index].Trace;
            if (trace != null)
            {
                // This yields a bucket index on the trace for the band edge x value. Without a
                // trace, the point stays unchanged.
                double dataIndex = trace.FindBucket(_func.BandLeft[index].Value);
                _func.LeftPoint[index].Value = dataIndex;
            }
        }
        private void UpdateRightPoint(int index)
        {
            IXYData trace = _engine.Markers[index].Trace;
            if (trace != null)
            {
                double dataIndex = trace.FindBucket(_func.BandRight[index].Value);
                _func.RightPoint[index].Value = dataIndex;
            }
        }
    }
}
