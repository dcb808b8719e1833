/*
 * Keeps the X position of each marker in step between the parameter arrays of a MarkerGroup and
 * the matching markers in GpsaEngine, in both directions. The constructor wires change events for
 * position, bucket, readout type, base X and frequency offset. Handlers take the state lock before
 * the engine lock. They route either through XUnitConvertToBasic, which turns an entered readout
 * value into a base X, or through XUnitConvertToReadOut, which turns the engine position back into
 * the shown value; both leave the unit arithmetic to MarkerXConversion. The _xUnitChanged and
 * _recalling flags change how these conversions behave while a unit switch or a state recall is
 * under way.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    /// <summary>
    /// This class supports marker X value functionality. It uses the parameter
    /// event handler to monitor marker x value parameters for changes and then
    /// updates the appropriate parameters.
    /// </summary>
    public class MarkerXAdapter
    {
        /// <summary>
        /// Parameter arrays here are indexed by marker index, the same index used for
        /// _engine.Markers.
        /// </summary>
        private readonly MarkerGroup _marker;
        private readonly GpsaEngine _engine;
        /// <summary>
        /// Does the actual unit arithmetic between readout values and base X values; this class
        /// only chooses which conversion to call and with what inputs.
        /// </summary>
        private readonly MarkerXConversion _markerXUnit;
        private IDataDictionary _data;
        private object _stateLock;
        private IFrequencyParameter _freqOffset;
        private IBooleanParameter _enable;
        /// <summary>
        /// True only while OnMarkerReadOutChanged switches the unit of a MarkerXPos entry, so that
        /// the value events raised by that switch are not treated as user input and converted back
        /// into a base position.
        /// </summary>
        private bool _xUnitChanged;
        private IBooleanParameter _displayEnable;

        // True if we are doing a recall
        private bool _recalling = false;
        // For recording GUI update supression.
        private static bool _noXPosUpdate = false;

        /// <summary>
        /// The frequency offset is passed into every readout conversion, so each marker that is not
        /// Off gets its shown X value recomputed.
        /// </summary>
        private void FreqOffsetValueChanged(object sender, EventArgs eva)
        {
            for (int index = 0; index < _marker.MarkerModes.Size; index++)
            {
                if (!_marker.MarkerModes[index].Value.Equals(MarkerMode.Off))
                {
                    XUnitConvertToReadOut(index);
                }
            }
        }
        // This is passed to the MarkerActivateAdapter
        public bool Recalling
        {
            // Write-only; while true, both conversion methods pass a domain state derived from the
            // stored MarkerXPos unit instead of NotRecalled.
            set { _recalling = value; }
        }
        /// <summary>
        /// The loop runs to MarkerModes.Size, so MarkerXPos, MarkerXBucketBase, MarkerXReadOut and
        /// MarkerXBase need at least that many entries.
        /// </summary>
        public MarkerXAdapter(MarkerGroup marker, GpsaEngine engine, object stateLock)
        {
            _marker = marker;
            _engine = engine;
            _stateLock = stateLock;
            _data = _marker.DataList;
            _enable = _data.SafeGet<IBooleanParameter>("SelectMarkerEnableState");
            _recalling = false;
            _markerXUnit = new MarkerXConversion();

            for (int i = 0; i < _marker.MarkerModes.Size; i++)
            {
                _marker.MarkerXPos[i].ValueChanged += MarkerXPositionChanged;
                _marker.MarkerXPos[i].FormattedValueChanged += MarkerXFormatValueChanged;

                _marker.MarkerXBucketBase[i].ValueChanged += OnMarkerBucketBaseChanged;

                _marker.MarkerXBucketBase[i].DataTouched += OnMarkerBucketBaseChanged;

                _marker.MarkerXReadOut[i].ValueChanged += OnMarkerReadOutChanged;

                _marker.MarkerXBase[i].ValueChanged += OnBaseMarkerXChanged;
            }

            _freqOffset =
                _data.SafeGet<IFrequencyParameter>("Frequency Offset");
            _freqOffset.ValueChanged += FreqOffsetValueChanged;

            _displayEnable = _data["DisplayEnable"] as IBooleanParameter;
        }
   
        /// <summary>
        /// The annotation's unit is copied before its value, so the value is stored under the new
        /// unit. Each copy is made only on a mismatch, which keeps redundant change events from
        /// firing.
        /// </summary>
        public void FormatXResult(int theIndex)
        {
            lock (_stateLock)
            {           
                // Modify code to prevent unit flip-flop, and change values
                // while unit change.
                // If the Annotation unit doesn't match the Marker unit, update it.
                if (_marker.MarkerXPosAnnot[theIndex].InternalUnit !=
                    _marker.MarkerXPos[theIndex].InternalUnit)
                {
                    _marker.MarkerXPosAnnot[theIndex].InternalUnit =
                        _marker.MarkerXPos[theIndex].InternalUnit;
                }

                // If the Annot value doesn't match the Marker value, update it
                if (_marker.MarkerXPosAnnot[theIndex].Value !=
                    _marker.MarkerXPos[theIndex].Value)
                {
                    _marker.MarkerXPosAnnot[theIndex].Value =
                        _marker.MarkerXPos[theIndex].Value;
                }                                

                // With the display off, the annotation is still kept in sync; only the
                // significant-digit formatting below is skipped.
                if (!_displayEnable.Value)
                    return;
                
                lock (_engine)
                {
                    bool DisplayDigits = true;
                    MarkerReadOutType tempReadOut =
                    (MarkerReadOutType) _marker.MarkerXReadOut[theIndex].Value;
                    // Frequency and AmplitudePointNumber readouts format with digits enabled;
                    // every other readout type formats with them disabled.
                    if (tempReadOut == MarkerReadOutType.Frequency ||
                        tempReadOut == MarkerReadOutType.AmplitudePointNumber)
                        DisplayDigits = true;
                    else 
                        DisplayDigits = false;
                    ISpectrum spectrum = (ISpectrum)_engine.Markers[theIndex].Trace;
                    XSigDigits.Format(spectrum, _marker.MarkerXPosAnnot[theIndex], DisplayDigits);
                }
            }
        }

        private void MarkerXFormatValueChanged(object sender, EventArgs e)
        {
            int index = _marker.MarkerXPos.FindIndex(sender);
            FormatXResult(index);
        }

        /// <summary>
        /// Handles a value entered in readout units and converts it into the marker's base X.
        /// </summary>
        public void MarkerXPositionChanged(object sender, EventArgs e)
        {
            int index = _marker.MarkerXPos.FindIndex(sender);

            lock (_stateLock)
            {
                // toss out change if marker is off, or if band is being changed in another handler
                IEnumParameterArray bandFuncs =
                    _data.SafeGet<IEnumParameterArray>("MarkerFunction");

                // An Off marker has no position to update, so the entry is dropped.
                if ((MarkerMode) _marker.MarkerModes[index].Value == MarkerMode.Off)
                {
                    return;
                }
                // A Band marker with an active band function has its position driven by the band
                // handlers, so a direct X entry is ignored here.
                if ((MarkerMode)_marker.MarkerModes[index].Value == MarkerMode.Band
                    && (BandFunctionMode) bandFuncs[index].Value != BandFunctionMode.Off)
                {
                    return;
                }

                // Supress value update in such a  situation as below:
                //    1. Unit changed while no marker position parameter changed.
                if (_xUnitChanged)
                    return;
                this.XUnitConvertToBasic(index);
            }
        }
        
        /// <summary>
        /// Also subscribed to DataTouched. It copies the bucket value into the engine marker and
        /// then raises a marker data change while still holding the state lock.
        /// </summary>
        private void OnMarkerBucketBaseChanged(object sender, EventArgs e)
        {
            int index = _marker.MarkerXBucketBase.FindIndex(sender);
            lock (_stateLock)
            {
                lock (_engine)
                {
                    _engine.Markers[index].XBucket =
                        _marker.MarkerXBucketBase[index].Value;
                }
                _engine.DataChanged(GpsaEngine.Data.Markers);
            }
        }

        /// <summary>
        /// Frequency and AmplitudePointNumber readouts show X in hertz with an A15 format; all
        /// other readout types show seconds with an A6 format.
        /// </summary>
        private void OnMarkerReadOutChanged(object sender, EventArgs e)
        {
            int index = _marker.MarkerXReadOut.FindIndex(sender);
            lock (_stateLock)
            {
                _xUnitChanged = false;
                MarkerReadOutType curType =
                    ((MarkerReadOutType) _marker.MarkerXReadOut[index].Value);
                // If it's not X Axis Frequency mode, try to switch MarkPos unit.
                ITimeFreqParameter markerX = _marker.MarkerXPos[index];
                if (curType == MarkerReadOutType.Frequency ||
                    curType == MarkerReadOutType.AmplitudePointNumber)
                {
                    if (markerX.InternalUnit != TimeFrequencyUnit.Frequency)
                    {
                        // The flag is set before the unit is switched, so that
                        // MarkerXPositionChanged ignores the value events this switch triggers.
                        _xUnitChanged = true;
                        markerX.InternalUnit = TimeFrequencyUnit.Frequency;
                        markerX.FormatString = "{0:A15}Hz";
                    }
                }
                else // meaning XAxisMode = MarkerReadOutType.Second. 
                     //It is the same procedure as mode "TimeLength".
                {
                    if (markerX.InternalUnit != TimeFrequencyUnit.TimeSpan)
                    {
                        _xUnitChanged = true;
                        markerX.InternalUnit = TimeFrequencyUnit.TimeSpan;
                        markerX.FormatString = "{0:A6}s";
                    }
                }
                // The shown value is then rebuilt from the engine position in the new unit, which
                // avoids converting a stale number.
                if (((MarkerMode)_marker.MarkerModes[index].Value) != MarkerMode.Off)
                {
                    // Convert the values for all types of domain mode
                    this.XUnitConvertToReadOut(index);
                }
                // Cleared on every path, so later user edits convert normally.
                _xUnitChanged = false;
            }
        }

        /// <summary>
        /// Moves every other marker by the same amount as the moved one. For example, a current
        /// value of 1.5e9 and a previous value of 1.0e9 give a delta of 5e8, added to each other
        /// marker that is not Off, not Band and has a non-NaN X. Returns true only if at least one
        /// marker moved. Returns false when the values are equal, coupling is off, or either value
        /// is NaN.
        /// </summary>
        private bool CoupleMarkers(double curVal, double prevVal, int movedIndex)
        {
            bool valueUpdated = false;
            if (curVal == prevVal)
                return valueUpdated;

            if (_marker.MarkerCoupledState.Value && !(double.IsNaN(curVal) || double.IsNaN(prevVal)))
            {
                double delta = curVal - prevVal;
                for (int j = 0; j < _marker.MarkerXBase.Size; j++)
                {
                    // engine marker may not be initialized
                    if (_engine.Markers[j].Mode != MarkerMode.Off && _engine.Markers[j].Mode != MarkerMode.Band
                        && (j != movedIndex) && !double.IsNaN(_engine.Markers[j].X))
                    {
                        _engine.Markers[j].X += delta;
                        valueUpdated = true;
                    }
                }
            }
            return valueUpdated;
        }

        /// <summary>
        /// NaN on either side counts as different. The frequency domain uses a 1e-3 tolerance: 1e9
        /// and 1e9+0.0005 match, but 1e9 and 1e9+0.002 do not. The time domain uses 5e-14.
        /// </summary>
        private bool IsXSame(double x1, double x2, bool isFreqDomain)
        { 
            double criterion = 5E-1; // 0.5 Hz     
            bool isSame = true;

            if( double.IsNaN(x1) || double.IsNaN(x2) )
            {
              return false;
            }

            if (isFreqDomain)
            {
                criterion = 1E-3; // 1 mHz
                isSame = Math.Abs(x1 - x2) <= criterion;

            }
            else
            {
                criterion = 5E-14;
                isSame = Math.Abs(x1 - x2) <= criterion;
            }
            return isSame;
        }

        /// <summary>
        /// Acts only when the parameter's unit does not match the domain. Its limits are first
        /// widened to infinity so that writing newVal is not clamped by limits set in the old unit.
        /// SelectMarkerEnableState is cleared for the duration and then restored.
        /// </summary>
        private void UpdateBandParamUnits(bool isFreqDomain, ITimeFreqParameter param, double newVal)
        {
            IBooleanParameter enable = _data.SafeGet<IBooleanParameter>("SelectMarkerEnableState");

            bool temp = enable.Value;
            enable.Value = false;

            if (isFreqDomain)
            {
                if (param.InternalUnit != TimeFrequencyUnit.Frequency)
                {
                    param.MinValue = double.NegativeInfinity;
                    param.MaxValue = double.PositiveInfinity;
                    param.InternalUnit = TimeFrequencyUnit.Frequency;
                    param.Value = newVal;
                }
            }
            else
            {
                if (param.InternalUnit != TimeFrequencyUnit.TimeSpan)
                {
                    param.MinValue = double.NegativeInfinity;
                    param.MaxValue = double.PositiveInfinity;
                    param.InternalUnit = TimeFrequencyUnit.TimeSpan;
                    param.Value = newVal;
                }
            }

            enable.Value = temp;
        }

        /// <summary>
        /// For recording GUI update surpression.
        /// </summary>
        internal static bool NoXPosUpdate
        {
            // The flag is static, so setting it affects every instance. While true, UpdateMarkerX
            // skips refreshing delta markers that reference the moved marker.
            set
            {
                _noXPosUpdate = value;
            }
        }

        private void OnBaseMarkerXChanged(object sender, EventArgs e)
        {
            lock (_stateLock)
            {
                int index = _marker.MarkerXBase.FindIndex(sender);
                this.UpdateMarkerX(index);
            }
        }

        /// <summary>
        /// There are two cases. If the base X differs from the engine X beyond tolerance, the
        /// engine marker is moved to it. Otherwise the engine already holds this position, so the
        /// band edges are recomputed around it. A marker data change is raised only when some
        /// engine marker moved.
        /// </summary>
        public void UpdateMarkerX(int theIndex)
        {
            bool updated = false;
            lock (_engine)
            {
                bool isFreqDomain = ((ISpectrum)_engine.Markers[theIndex].Trace).IsFreqDomain;
                if (!IsXSame(_engine.Markers[theIndex].X, _marker.MarkerXBase[theIndex].Value, isFreqDomain))
                {
                    updated = true;
                    // Coupling runs before the assignment because the delta is measured against
                    // the engine's old X.
                    if (_marker.MarkerCoupledState.Value)
                        CoupleMarkers(_marker.MarkerXBase[theIndex].Value, _engine.Markers[theIndex].X, theIndex);
                    _engine.Markers[theIndex].X = _marker.MarkerXBase[theIndex].Value;
                }
                else
                {
                    double curBase = _marker.MarkerXBase[theIndex].Value;
                    double prevBase = _marker.MarkerXBase[theIndex].PreviousValue;
                    // SelectMarker is 1-based, so only the currently selected marker drives
                    // coupling when the base X changes without moving this engine marker.
                    if (_marker.MarkerCoupledState.Value 
                        && _marker.SelectMarker.Value - 1 == theIndex
                        && !IsXSame(curBase, prevBase, isFreqDomain))
                    {
                        updated = CoupleMarkers(curBase, prevBase, theIndex);                        
                    }
                     //allow user to enter value from marker X position
                    IDataDictionary data = _data; 
                    ITimeFreqParameterArray bandLeft = data.SafeGet<ITimeFreqParameterArray>("BandLeft");
                    ITimeFreqParameterArray bandRight = data.SafeGet<ITimeFreqParameterArray>("BandRight");
                    // Both band edges are put into the domain's unit before they receive values,
                    // so the values below are stored in the right unit.
                    UpdateBandParamUnits(isFreqDomain, bandLeft[theIndex], _engine.Markers[theIndex].X);
                    UpdateBandParamUnits(isFreqDomain, bandRight[theIndex], _engine.Markers[theIndex].X);

                    // Also update the band endpoints

                    double theValue = _engine.Markers[theIndex].X - _engine.Markers[theIndex].Width / 2.0;
                    // The band edges are X ± Width/2. For example, X = 1e9 and Width = 2e6 give a
                    // left edge of 0.999e9 and a right edge of 1.001e9.
                    bool tempState = _enable.Value;
                    _enable.Value = false;  // don't broadcast changes to engine while updating band params
                    if (bandLeft[theIndex].Value != theValue)
                    {
                        bandLeft[theIndex].Value = theValue;
                    }
                    theValue = _engine.Markers[theIndex].X + _engine.Markers[theIndex].Width / 2.0;
                    if (bandRight[theIndex].Value != theValue)
                    {
                        bandRight[theIndex].Value = theValue;
                    }
                    _enable.Value = tempState;
                }
                MarkerMode curMode = (MarkerMode)_marker.MarkerModes[theIndex].Value;
                // When markers are coupled, a delta marker's readout is not refreshed here.
                if (!_marker.MarkerCoupledState.Value ||
                    curMode != MarkerMode.Delta)
                {
                    XUnitConvertToReadOut(theIndex);
                }
                // If it's first marker and delta mode, its reference marker may be moved.
                // If it's not coupled, we need to update the marker that has it as a reference.
                // Other cases are dealt on UI control side.
                if (!_marker.MarkerCoupledState.Value)
                {
                    for (int i = 0; i < _marker.RefMarker.Size; i++)
                    {
                        curMode = (MarkerMode)_marker.MarkerModes[i].Value;
                        // RefMarker holds 1-based numbers, so the comparison is against theIndex +
                        // 1.
                        if (_marker.RefMarker[i].Value == theIndex + 1 &&
                            curMode == MarkerMode.Delta && MarkerXAdapter._noXPosUpdate == false)
                        {
                            XUnitConvertToReadOut(i);
                        }
                    }
                }
            }
            if (updated)
            {
                _engine.DataChanged(GpsaEngine.Data.Markers);
            }
        }

        // converts the entered value from the read out/delta unit to X base unit
        public void XUnitConvertToBasic(int mrkIndex)
        {
            // Without an engine there is no position to convert against, so the method does
            // nothing.
            if (_engine == null)
            {
                return;
            }

            lock (_stateLock)
            {
                lock (_engine)
                {
                    ITimePlots curPlot = (ITimePlots)_engine.Markers[mrkIndex].Plot;
                    // RefMarker stores a 1-based marker number; a value of 1 selects engine marker
                    // 0.
                    int refIndex = _marker.RefMarker[mrkIndex].Value - 1;
                    ITimePlots refPlot = (ITimePlots)_engine.Markers[refIndex].Plot;
                    MarkerReadOutType readOut = (MarkerReadOutType)_marker.MarkerXReadOut[mrkIndex].Value;
                    MarkerMode markerMode = (MarkerMode)_marker.MarkerModes[mrkIndex].Value;
                    // During a recall, the unit stored in MarkerXPos tells the converter which
                    // domain the recalled value belongs to.
                    MarkerDomainRecallState curDomainState =
                        _recalling ? this.ConvertUnitToRecallState(_marker.MarkerXPos[mrkIndex].InternalUnit) :
                        MarkerDomainRecallState.NotRecalled;
                    MarkerDomainRecallState refDomainState =
                        _recalling ? this.ConvertUnitToRecallState(_marker.MarkerXPos[refIndex].InternalUnit) :
                        MarkerDomainRecallState.NotRecalled;

                    // A delta marker converts relative to its reference marker's plot; any other
                    // mode converts as an absolute position on its own plot.
                    if (markerMode == MarkerMode.Delta)
                    {
                        _markerXUnit.ConvertDeltaToBasic
                            (mrkIndex, refIndex, curPlot, refPlot,
                            readOut,
                            _marker.MarkerXPos, 
                            _marker.MarkerXBase,
                            _freqOffset.Value,
                            curDomainState, refDomainState);
                    }
                    else // absolute
                    {
                        _markerXUnit.ConvertToBasic
                            (mrkIndex, (ISpectrum)curPlot, readOut, _marker.MarkerXPos, 
                            _marker.MarkerXBase,
                            _freqOffset.Value,
                            curDomainState);
                    }
                }
            }
        }

        // converts the marker X base unit to read out unit after a change in the engine marker position (chart click)
        // and if the read out unit was changed while the X position value is the same (mixed case)
        public void XUnitConvertToReadOut(int mrkIndex)
        {
            if (_engine == null)
            {
                return;
            }

            // The enable state is cleared only if it was set, and restored after the conversion
            // writes the readout parameters.
            bool temp = _enable.Value;
            lock (_stateLock)
            {
                if (temp)
                {
                    _enable.Value = false;
                }
                lock (_engine)
                {
                    ISpectrum curSpectrum = (ISpectrum)_engine.Markers[mrkIndex].Trace;
                    int refIndex = _marker.RefMarker[mrkIndex].Value - 1;
                    ISpectrum refSpectrum = (ISpectrum)_engine.Markers[refIndex].Trace;
                    MarkerReadOutType readOut = (MarkerReadOutType)_marker.MarkerXReadOut[mrkIndex].Value;
                    MarkerMode markerMode = (MarkerMode)_marker.MarkerModes[mrkIndex].Value;
                    MarkerDomainRecallState curDomainState =
                        _recalling ? this.ConvertUnitToRecallState(_marker.MarkerXPos[mrkIndex].InternalUnit) :
                        MarkerDomainRecallState.NotRecalled;
                    MarkerDomainRecallState refDomainState =
                        _recalling ? this.ConvertUnitToRecallState(_marker.MarkerXPos[refIndex].InternalUnit) :
                        MarkerDomainRecallState.NotRecalled;

                    if (markerMode == MarkerMode.Delta)
                    {
                        // The delta readout is derived from the engine X positions of both this
                        // marker and its reference marker.
                        _markerXUnit.ConvertDeltaToRead
                            (mrkIndex, curSpectrum, refSpectrum, readOut, _marker.MarkerXPos,
                            _engine.Markers[mrkIndex].X, _engine.Markers[refIndex].X,
                            _freqOffset.Value,
                            curDomainState, refDomainState);
                    }                    
                    else // absolute
                    {
                        _markerXUnit.ConvertToRead
                            (mrkIndex, curSpectrum, readOut, _marker.MarkerXPos, _marker.MarkerXBase,
                            _freqOffset.Value,
                            curDomainState);
                    }
                }
                if (_enable.Value != temp)
                {
                    _enable.Value = temp;
                }
            }
        }

        /// <summary>
        /// Frequency maps to Hertz and TimeSpan maps to Second; any other unit maps to NotRecalled.
        /// </summary>
        private MarkerDomainRecallState ConvertUnitToRecallState(TimeFrequencyUnit domainUnit)
        {
            MarkerDomainRecallState state;
            if (domainUnit == TimeFrequencyUnit.Frequency)
                state = MarkerDomainRecallState.Hertz;
            else if (domainUnit == TimeFrequencyUnit.TimeSpan)
                state = MarkerDomainRecallState.Second;
            else
                state = MarkerDomainRecallState.NotRecalled;

            return state;
        }       
    }
}
