/*
 * Maps each spurious-emission marker onto one range's result trace. The marker's trace number
 * selects a range, and that range's start and stop frequencies define the x axis. Those
 * frequencies come from the UI arrays when frequency offset is supported and from the plain arrays
 * otherwise. The axis is used to convert between frequency, point index and amplitude in
 * ResultTrace1Array. Change handlers for marker state, type and reference keep delta markers and
 * their reference markers consistent. Peak searches first put the marker on the displayed range,
 * then write a point index into MarkerXIndexDataArray.
 */
using System;

using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.SpuriousEmission
{
    public class SpuriousEmissionMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Chooses which start/stop frequency arrays define each range and whether frequency offset
        /// changes shift the markers.
        /// </summary>
        readonly bool _supportFrequencyOffset;
        /// <summary>
        /// Supplies the display lock and the result record count used by SetMarkerToCurrentRange.
        /// </summary>
        readonly SpuriousEmissionMeasurement _measurement;

        /// <summary>
        /// Looked up on every access; indexed by range number, which is the value a marker's trace
        /// holds.
        /// </summary>
        protected IFrequencyParameterArray RangeStartFrequencyArray
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameterArray>(
                    _supportFrequencyOffset
                        ? SpuriousEmissionNameStrings.RangeStartFrequencyUIArray
                        : SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            }
        }

        protected IFrequencyParameterArray RangeStopFrequencyArray
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameterArray>(
                    _supportFrequencyOffset
                        ? SpuriousEmissionNameStrings.RangeStopFrequencyUIArray
                        : SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            }
        }

        /// <summary>
        /// The marker count comes from the marker state factory constant and is passed to the base
        /// class.
        /// </summary>
        public SpuriousEmissionMarkerDataHandler(SpuriousEmissionMeasurement measurement, IDataDictionary dic, bool supportFrequencyOffset)
            : base(SpuriousEmissionMarkerStateFactory.c_NumberOfMarkers, dic)
        {
            _measurement = measurement;
            _supportFrequencyOffset = supportFrequencyOffset;
        }

        /// <summary>
        /// The base subscriptions are made first; the offset subscription is added only when the
        /// frequency offset is supported.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            if (_supportFrequencyOffset)
            {
                _eventConnectionManager.Add(_dataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset"),
                    FrequencyOffsetChanged);
            }
        }

        /// <summary>
        /// Returns NaN when there is no trace list, the marker is off, the trace is empty or the
        /// marker frequency lies outside its range.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            SAListParameterArray<float> resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);

            if (resultArray == null)
            {
                return Double.NaN;
            }

            SAListValue<float> traceData = resultArray[GetMarkerTrace(index)].Value;

            if (!GetMarkerState(index) || traceData.Length == 0)
            {
                return Double.NaN;
            }

            if (IsInTraceRange(index)) //It is marker inside of span
            {
                // Linear map from frequency to the nearest point: with 1001 points, a range of 1
                // to 2 GHz and a marker at 1.25 GHz, xIndex = 1000 × 0.25 / 1 = 250, so point 250
                // is read.
                double xIndex = (traceData.Length - 1) * (GetMarkerAbsXPosition(index) - GetStartFrequency(index)) / (GetStopFrequency(index) - GetStartFrequency(index));
                return traceData[(int)Math.Round(xIndex)];
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// In the All Ranges view, the frequency picks the highest-numbered enabled range
        /// containing it, and the trace is switched before the base call stores the position. If no
        /// range contains it, the trace is left as it was.
        /// </summary>
        public override void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple)
        {
            var viewSelection = _dataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ViewSelection);

            if (viewSelection.Value.Equals(ViewSelection.AllRanges))
            {
                var selectedRangeIndex = GetRegionFromAllRangeTrace(val);
                if (selectedRangeIndex.HasValue)
                    MarkerTraceDataArray[index].Value = selectedRangeIndex.Value;
            }

            base.SetMarkerAbsXPosition(index, val, skipAutoCouple);
        }

        /// <summary>
        /// For a delta marker, returns the amplitude difference from its reference, and NaN unless
        /// both markers lie inside their ranges.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            switch (GetMarkerType(index))
            {
                case MarkerType.Normal:
                    return GetMarkerAbsYPosition(index);
                case MarkerType.Delta:
                    // References are 1-based, so 1 is subtracted to get the reference marker's
                    // index.
                    int reftoIndex = GetMarkerReference(index) - 1;
                    if (IsInTraceRange(index) && IsInTraceRange(reftoIndex))
                    {
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(reftoIndex);
                    }
                    else
                    {
                        return Double.NaN;
                    }
                case MarkerType.Off:
                    return Double.NaN;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Unlike the Y value, the delta X difference is taken without checking that either marker
        /// lies inside its range.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            switch (GetMarkerType(index))
            {
                case MarkerType.Normal:
                    return GetMarkerAbsXPosition(index);
                case MarkerType.Delta:
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(GetMarkerReference(index) - 1);
                case MarkerType.Off:
                    return Double.NaN;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Returns a fractional point index. With 501 points over 0 to 500 MHz, dF is 1 MHz, so a
        /// marker at 123.4 MHz gives 123.4. Values outside 0 to npts−1 give NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
            {
                return Double.NaN;
            }

            var resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (resultArray == null)
            {
                return Double.NaN;
            }

            var traceData = resultArray[GetMarkerTrace(index)];
            var npts = (float)traceData.Value.Length;
            var fStart = GetStartFrequency(index);
            var fStop = GetStopFrequency(index);
            var dF = (fStop - fStart) / (npts - 1);
            var fMarker = GetMarkerAbsXPosition(index);
            var val = (fMarker - fStart) / dF;
            if ((0 <= val) && (val <= npts - 1))
            {
                return val;
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Turning a marker on selects it (1-based), makes sure its type is not Off and centres it
        /// on its range. Turning it off sets its type to Off and turns every delta marker that
        /// referenced it into a Normal marker.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = MarkerStateDataArray.FindIndex(sender);
            if (GetMarkerState(index))
            {
                SelectedMarker.Value = index + 1;
                if (GetMarkerType(index) == MarkerType.Off)
                    MarkerTypeDataArray[index].Value = MarkerType.Normal;
                // skipAutoCouple is passed as true, and the centre comes from the marker's current
                // trace.
                SetMarkerAbsXPosition(index, MarkerDefaultPosition(index), true);
            }
            else
            {
                MarkerTypeDataArray[index].Value = MarkerType.Off;
                for (int i = 0; i < _numOfMarkers; i++)
                {
                    if (GetMarkerType(i) == MarkerType.Delta && GetMarkerReference(i) == index + 1)
                    {
                        MarkerTypeDataArray[i].Value = MarkerType.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Searches from the last range downwards, so where enabled ranges overlap the highest
        /// index wins. For example, with range 0 at 1–3 GHz and range 2 at 2–4 GHz, 2.5 GHz gives
        /// 2. Both bounds are inclusive, and null means no enabled range matches.
        /// </summary>
        protected virtual int? GetRegionFromAllRangeTrace(double xAxisFreq)
        {
            var rangeStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);

            for (int i = rangeStateArray.Size - 1; i >= 0; i--)
            {
                if (rangeStateArray[i].Value && RangeStartFrequencyArray[i].Value <= xAxisFreq && RangeStopFrequencyArray[i].Value >= xAxisFreq)
                    return i;
            }

            return null;
        }

        /// <summary>
        /// When a marker leaves Off, its trace is first set from the 1-based display number. Its
        /// state then follows the new type. A delta marker whose reference is off turns that
        /// reference on as a Normal marker on the same trace.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            int markerIndex = MarkerTypeDataArray.FindIndex(sender);

            if ((MarkerType)MarkerTypeDataArray[markerIndex].PreviousValue == MarkerType.Off)
            {
                int displayNumber = GetDisplayNumber(markerIndex);
                // −1 comes only from GetDisplayNumber's unknown-view branch; in that case the
                // trace is left unchanged.
                if (displayNumber == -1)
                {
                    AssertUtil.DebugAssert("SpuriousEmissionMarkerDataHandler::MarkerTypeValueChanged", false, "displayNumber was not assigned");
                }
                else
                {
                    MarkerTraceDataArray[markerIndex].Value = (int)displayNumber - 1;
                }
            }

            if (MarkerTypeDataArray[markerIndex].Value.Equals(MarkerType.Off))
            {
                MarkerStateDataArray[markerIndex].Value = false;
            }
            else if (MarkerTypeDataArray[markerIndex].Value.Equals(MarkerType.Normal))
            {
                MarkerStateDataArray[markerIndex].Value = true;
                MarkerXDataArray[markerIndex].DisplayName = "Marker " + (markerIndex + 1);
                SelectedMarker.Value = markerIndex + 1;
            }
            else if (MarkerTypeDataArray[markerIndex].Value.Equals(MarkerType.Delta))
            {
                MarkerStateDataArray[markerIndex].Value = true;
                MarkerXDataArray[markerIndex].DisplayName = "Marker " + (markerIndex + 1) + " " + "Δ";
                int refIndex = GetMarkerReference(markerIndex) - 1;

                if (!MarkerStateDataArray[refIndex].Value)
                {
                    MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                    MarkerStateDataArray[refIndex].Value = true;
                    MarkerTraceDataArray[refIndex].Value = MarkerTraceDataArray[markerIndex].Value;
                    // The reference is moved onto the delta marker only while it still sits
                    // exactly at the centre of the range they now share.
                    if (GetMarkerAbsXPosition(refIndex) == MarkerDefaultPosition(markerIndex))
                    {
                        SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(markerIndex), true);
                    }
                }
                SelectedMarker.Value = markerIndex + 1;
            }
        }

        /// <summary>
        /// Returns a 1-based range number for the current view. In Result Metrics, this is the
        /// executing range while executing or for a Full measurement type, and otherwise the
        /// displayed range. In Range Table, it is the selected range. In All Ranges, it is the
        /// range containing the marker's x, falling back to the marker's current trace plus 1.
        /// </summary>
        protected int GetDisplayNumber(int markerIndex)
        {
            var viewSelection = (ViewSelection)_dataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ViewSelection).Value;

            switch (viewSelection)
            {
                case ViewSelection.ResultMetrics:
                    if (_dataDictionary.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.InExecute).Value ||
                        (MeasTypeSelection)_dataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.MeasType).Value == MeasTypeSelection.Full)
                    {
                        return _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.ExecutingRangeNumber).Value;
                    }
                    else
                    {
                        return _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.DisplayRangeNumber).Value;
                    }
                case ViewSelection.RangeTable:
                    return _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber).Value;
                case ViewSelection.AllRanges:
                    var markerAbsXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");
                    var selectedRangeNumber = GetRegionFromAllRangeTrace(markerAbsXArray[markerIndex].Value);

                    if (!selectedRangeNumber.HasValue)
                    {
                        var markerTraceEnableArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
                        return (int)markerTraceEnableArray[markerIndex].Value + 1;
                    }
                    else
                    {
                        return selectedRangeNumber.Value + 1;
                    }
                default:
                    AssertUtil.DebugAssert("SpuriousEmissionMarkerDataHandler::MarkerTypeValueChanged", false, "Unknown View Selection",
                        "Unsupported view selection: " + viewSelection);
                    // −1 marks a view this method does not handle.
                    return -1;
            }

        }

        /// <summary>
        /// When an enabled marker chooses a reference that is off, the reference is turned on the
        /// same way MarkerTypeValueChanged does it, and the marker is selected.
        /// </summary>
        protected override void MarkerRefDataValueChanged(object sender, EventArgs args)
        {
            int markerIndex = MarkerRefDataArray.FindIndex(sender);
            int idxRef = MarkerRefDataArray[markerIndex].Value - 1;
            if (MarkerStateDataArray[markerIndex].Value && !MarkerStateDataArray[idxRef].Value)
            {
                MarkerTypeDataArray[idxRef].Value = MarkerType.Normal;
                MarkerStateDataArray[idxRef].Value = true;
                MarkerTraceDataArray[idxRef].Value = MarkerTraceDataArray[markerIndex].Value;
                if (GetMarkerAbsXPosition(idxRef) == MarkerDefaultPosition(markerIndex)) //Ensure marker reference to be same
                {
                    SetMarkerAbsXPosition(idxRef, GetMarkerAbsXPosition(markerIndex), true);
                }

                SelectedMarker.Value = markerIndex + 1;
            }
        }

        /// <summary>
        /// Centre of the marker's range: 1 GHz to 3 GHz gives 2 GHz.
        /// </summary>
        private double MarkerDefaultPosition(int index)
        {
            return (GetStartFrequency(index) + GetStopFrequency(index)) / 2;
        }

        /// <summary>
        /// Keeps the base class's parameterless default; the per-marker overload above is used
        /// inside this class.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return base.MarkerDefaultPosition();    // Use the 1 marker version
        }

        /// <summary>
        /// Inverse of GetMarkerXIndex, without a range check. With 201 points from 100 to 300 MHz,
        /// dF is 1 MHz, so xIndex 50 gives 150 MHz.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            var traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);

            if (traceArray == null)
            {
                return Double.NaN;
            }

            var traceData = traceArray[GetMarkerTrace(markerIndex)];
            var npts = (float)traceData.Value.Length;
            var fStart = GetStartFrequency(markerIndex);
            var fStop = GetStopFrequency(markerIndex);
            var dF = (fStop - fStart) / (npts - 1);
            return fStart + dF * xIndex;
        }

        /// <summary>
        /// The marker's trace number is used directly as the range index.
        /// </summary>
        public double GetStartFrequency(int index)
        {
            int trace = GetMarkerTrace(index);
            return RangeStartFrequencyArray[trace].Value;
        }

        public double GetStopFrequency(int index)
        {
            int trace = GetMarkerTrace(index);
            return RangeStopFrequencyArray[trace].Value;
        }

        /// <summary>
        /// Returns false when either range edge is NaN; both edges count as inside.
        /// </summary>
        private bool IsInTraceRange(int index)
        {
            double fStart = GetStartFrequency(index);
            if (Double.IsNaN(fStart))
            {
                return false;
            }
            double fStop = GetStopFrequency(index);
            if (Double.IsNaN(fStop))
            {
                return false;
            }
            double fMarker = GetMarkerAbsXPosition(index);
            if (fMarker >= fStart && fMarker <= fStop)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Shifts every marker by the change in offset, so going from 10 MHz to 15 MHz moves each
        /// marker up 5 MHz. Nothing happens if the entry is not a frequency parameter.
        /// </summary>
        private void FrequencyOffsetChanged(object sender, System.EventArgs e)
        {
            IFrequencyParameter newFreqOffsetParam = _dataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
            if (newFreqOffsetParam != null)
            {
                for (int i = 0; i < _numOfMarkers; ++i)
                {
                    IDoubleParameter markerX = MarkerAbsXArray[i];
                    markerX.Value += newFreqOffsetParam.Value - newFreqOffsetParam.PreviousValue;
                }
            }
        }

        internal delegate void PeakSearchDelegate(int markerNum);

        /// <summary>
        /// Done under the measurement's display lock and only when result records exist. It turns
        /// the marker on and sets its trace to the displayed range, converted from 1-based to
        /// 0-based.
        /// </summary>
        private void SetMarkerToCurrentRange(int index)
        {
            lock (_measurement.DisplaySyncRoot)
            {
                if (_measurement.ResultRecords.Count > 0)
                {
                    if (GetMarkerState(index) == false)
                    {
                        MarkerStateDataArray[index].Value = true;
                    }

                    MarkerTraceDataArray[index].Value = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.DisplayRangeNumber).Value - 1;
                }
            }
        }

        /// <summary>
        /// scpiIndex is 1-based. Writing the found point to MarkerXIndexDataArray moves the marker,
        /// and −1 from the search leaves it where it is.
        /// </summary>
        public void MarkerMax(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;
            var resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (resultArray == null)
            {
                return;
            }

            SetMarkerToCurrentRange(markerIndex);

            var result = SearchMax(resultArray[GetMarkerTrace(markerIndex)].Value);
            if (result != -1)
            {
                MarkerXIndexDataArray[markerIndex].Value = result;
            }
        }

        public void MarkerNextLower(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;
            var resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (resultArray == null)
            {
                return;
            }

            SetMarkerToCurrentRange(markerIndex);

            // A NaN index means the marker lies outside its range, so there is no current
            // amplitude to search below.
            if (Double.IsNaN(GetMarkerXIndex(markerIndex)))
                return;

            var trace = resultArray[GetMarkerTrace(markerIndex)].Value;
            int npts = trace.Length;

            if (npts != 0)
            {
                // Searches the whole trace for the next peak lower than the marker's current
                // amplitude.
                int res = SearchNextLowerPeak(trace, 0, npts, (float)GetMarkerAbsYPosition(markerIndex));
                if (res != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = res;
                }
            }
        }

        public void MarkerNextLeft(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;
            var resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (resultArray == null)
            {
                return;
            }

            SetMarkerToCurrentRange(markerIndex);

            if (Double.IsNaN(GetMarkerXIndex(markerIndex)))
                return;

            var trace = resultArray[GetMarkerTrace(markerIndex)].Value;

            if (trace.Length != 0)
            {
                // Searches from the marker's point, truncated, down to point 0.
                int res = FindPeak(trace, (int)GetMarkerXIndex(markerIndex), 0);
                if (res != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = res;
                }
            }
        }

        public void MarkerNextRight(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;
            var resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (resultArray == null)
            {
                return;
            }

            SetMarkerToCurrentRange(markerIndex);

            double xIndex = GetMarkerXIndex(markerIndex);
            if (Double.IsNaN(xIndex))
                return;

            var trace = resultArray[GetMarkerTrace(markerIndex)].Value;
            int npts = trace.Length;

            // Skipped when the marker is already on the last point, since nothing lies to its
            // right.
            if (npts != 0 && (xIndex < npts - 1))
            {
                // Starts one point right of the marker so the current peak is not found again.
                int res = FindPeak(trace, (int)xIndex + 1, npts - 1);
                if (res != -1)
                {
                    MarkerXIndexDataArray[markerIndex].Value = res;
                }
            }
        }

        public void MarkerMin(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;
            var resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
            if (resultArray == null)
            {
                return;
            }

            SetMarkerToCurrentRange(markerIndex);

            // −1 from the search leaves the marker in place.
            var result = SearchMin(resultArray[GetMarkerTrace(markerIndex)].Value);
            if (result != -1)
            {
                MarkerXIndexDataArray[markerIndex].Value = result;
            }
        }

        /// <summary>
        /// Makes the marker a delta marker and makes sure its reference is on. It then moves the
        /// delta marker to the minimum and the reference to the maximum; both calls take 1-based
        /// numbers.
        /// </summary>
        public void MarkerPkToPk(int scpiIndex)
        {
            int markerIndex = scpiIndex - 1;
            MarkerTypeDataArray[markerIndex].Value = MarkerType.Delta; //off -> delta -> reference
            int idxRef = GetMarkerReference(markerIndex) - 1;             //set state if needed
            if (!GetMarkerState(idxRef))
            {
                MarkerStateDataArray[idxRef].Value = true;
            }
            MarkerMin(markerIndex + 1); //Move Delta to min, Ref to max
            MarkerMax(idxRef + 1);
        }
    }
}
