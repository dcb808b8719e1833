/*
 * Maps pulse-measurement markers between absolute X values and indexes into the trace each marker
 * is attached to, reads Y values at those indexes, and runs max, next-lower and min searches.
 * GetXStartStop gives the X span of the marker's trace and GetTrace gives its Y array.
 * GetMarkerXIndex and MarkerAbsXFromXIndex scale linearly between the two, and the Y, SCPI and
 * scatter-plot readers all go through GetMarkerXIndex. Scatter traces read a pulse-table column
 * from one of two tables, chosen by a flag. Reference-type markers report differences against
 * their target marker, and the type and reference change handlers switch that target on with a
 * copied trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.SA.Data;
using XRefPositionIQ = BriroDor.Types.XRefPositionIQ;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Also implements IScatterPlotMarkerDataHandler, so a scatter plot can read both the X and the
    /// Y metric of the pulse under a marker.
    /// </summary>
    internal class PulseMarkerDataHandler : MarkerDataHandlerBase, IScatterPlotMarkerDataHandler
    {
        /// <summary>
        /// Marker count passed to the base; PulseMarkerStateFactory also uses it for its base, its
        /// SCPI header and its provider loop.
        /// </summary>
        internal const int NumberOfMarkers = 12;

        /// <summary>
        /// Supplies the start and stop time of the selected pulses, which bound peak searches on
        /// time-domain traces.
        /// </summary>
        private readonly IPulseSelector _pulseSelector;
        /// <summary>
        /// Produces the valid region of each pulse, used to limit peak searches on intermittent
        /// traces.
        /// </summary>
        private readonly PulseHighlightInfoGenerator _highlightInfoGenerator;

        private IDataDictionary DataDictionary
        {
            get { return _dataDictionary; }
        }

        public PulseMarkerDataHandler(IDataDictionary data, IPulseSelector pulseSelector)
            : base(NumberOfMarkers, data)
        {
            _pulseSelector = pulseSelector;
            _highlightInfoGenerator = new PulseHighlightInfoGenerator(data);
        }

        /// <summary>
        /// Reads the Y value at the sample nearest the marker's fractional index, so index 24.6
        /// reads element 25. Returns NaN when the marker is off or outside its trace span.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            // This is the same lock GetMarkerXIndex takes; C# locks are re-entrant, so the nested
            // call does not block.
            lock (DataObject.SyncRoot)
            {
                double x = GetMarkerXIndex(index);
                if (double.IsNaN(x))
                {
                    return double.NaN;
                }
                
                return GetTrace(index)[(int)Math.Round(x)];
            }
        }

        /// <summary>
        /// A normal marker reports its own Y value, a reference-type marker reports its value minus
        /// that of the marker it refers to, and any other type reports NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            lock (DataObject.SyncRoot)
            {
                MarkerType type = GetMarkerType(index);
                switch (type)
                {
                    case MarkerType.Normal:
                        return GetMarkerAbsYPosition(index);
                    case MarkerType.Reference:
                        // Marker references are 1-based, so one is subtracted to get the array
                        // index; reference 3 reads marker index 2.
                        int refIndex = GetMarkerReference(index) - 1;
                        return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refIndex);
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Same scheme as GetMarkerScpiY, applied to X: a reference-type marker gives its X
        /// difference to the referenced marker.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            lock (DataObject.SyncRoot)
            {
                MarkerType type = GetMarkerType(index);
                switch (type)
                {
                    case MarkerType.Normal:
                        return GetMarkerAbsXPosition(index);
                    case MarkerType.Reference:
                        int refIndex = GetMarkerReference(index) - 1;
                        return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Returns the fractional index into the data array for the given
        /// marker, or NaN if there is no data in the marker's position.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            lock (DataObject.SyncRoot)
            {
                if (!GetMarkerState(index))
                {
                    return double.NaN;
                }

                double xStart;
                double xStop;
                // xStart and xStop are the X values of the first and last sample of the marker's
                // trace.
                GetXStartStop(out xStart, out xStop, index);
                double xVal = GetMarkerAbsXPosition(index);
                TraceData traceData = (TraceData) MarkerTraceDataArray[index].Value;

                // For segmented-capture traces the stored X is in UI time. It is converted back to
                // trace time and shifted by xStart so it lines up with the span.
                // MarkerAbsXFromXIndex and GetDefaultXPosition apply ConvertToUITime in the other
                // direction.
                if (PulseMeasurement.IsSegmentedCaptureSupportedTrace(traceData))
                {
                    xVal = PulseMeasurement.ConvertToTraceTime(DataDictionary, xVal, traceData, false) + xStart;
                }

                // Scatter X values are pulse numbers, so rounding snaps the marker to a whole
                // pulse.
                if (IsScatter(index))
                {
                    xVal = Math.Round(xVal);
                }

                // Linear mapping of the span onto sample indexes. For a scatter plot of 5 pulses,
                // with span 1 to 5 and a 5-element trace, X = 3 gives 4 * 2 / 4 = 2, the third
                // pulse.
                if (xStart <= xVal && xVal <= xStop)
                {
                    var yArray = GetTrace(index);
                    double xIndex = (yArray.Length - 1) * (xVal - xStart) / (xStop - xStart);

                    // This check catches an empty trace, where Length - 1 is -1. It also catches a
                    // zero-width span, where 0/0 yields NaN, which fails both comparisons.
                    if (0 <= xIndex && xIndex <= yArray.Length - 1)
                    {
                        return xIndex;
                    }

                    return double.NaN;
                }

                return double.NaN;
            }
        }

        /// <summary>
        /// Default position the base uses for the currently selected marker; SelectedMarker is
        /// 1-based.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return GetDefaultXPosition(SelectedMarker.Value - 1);
        }

        /// <summary>
        /// Gives the X at which a marker starts. For scatter traces this is the middle pulse.
        /// Otherwise it is the center of the displayed X range of the trace's result, or 0 when the
        /// trace has no result index.
        /// </summary>
        private double GetDefaultXPosition(int markerIndex)
        {
            TraceData traceData = (TraceData) MarkerTraceDataArray[markerIndex].Value;

            if (PulseMeasurement.IsScatter(traceData))
            {
                // Integer division, so 7 pulses give 3.
                return GetPulseTable()[(int)TableMetric.PulseNumber].Value.Length / 2;
            }

            int resultIndex = GetResultIndex(traceData);
            if (resultIndex < 0)
            {
                return 0;
            }

            double xPosition;
            double xRefValue = _dataDictionary.SafeGet<IDoubleParameterArray>("XRefValue")[resultIndex].Value;
            double xScalePerDiv = _dataDictionary.SafeGet<IDoubleParameterArray>("XScalePerDiv")[resultIndex].Value;
            // The grid is ten divisions wide, so the center lies five divisions from the
            // reference. With reference 10 and 1 per division, Right gives 5, and Left or any
            // other value gives 15.
            switch ((XRefPositionIQ) _dataDictionary.SafeGet<IParameterArray>("XRefPosition")[resultIndex].Value)
            {
                case XRefPositionIQ.Center:
                    xPosition = xRefValue;
                    break;
                case XRefPositionIQ.Right:
                    xPosition = xRefValue - xScalePerDiv * 10 / 2;
                    break;
                case XRefPositionIQ.Left:
                default:
                    xPosition = xRefValue + xScalePerDiv * 10 / 2;
                    break;
            }
            
            // Segmented-capture traces add the display and acquisition offsets, then convert to UI
            // time, the form in which GetMarkerXIndex expects their stored X.
            if (PulseMeasurement.IsSegmentedCaptureSupportedTrace(traceData))
            {
                double timeOffset = GetDisplayTimeOffset() +
                                    PulseMeasurement.GetAcquisitionTimeOffset(DataDictionary, traceData);
                xPosition += timeOffset;
                return PulseMeasurement.ConvertToUITime(DataDictionary, xPosition, traceData);
            }
            
            return xPosition;
        }

        /// <summary>
        /// For histogram traces the value is snapped to the nearest bin: start 0 and bin width 0.5
        /// turn 1.3 into 0 + round(2.6) * 0.5 = 1.5. Other traces, and histograms without a result
        /// index, pass through unchanged.
        /// </summary>
        public override void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple)
        {
            double mappedValue = val;
            TraceData traceData = (TraceData)MarkerTraceDataArray[index].Value;

            if (PulseMeasurement.IsHistogram(traceData))
            {
                int resultIndex = GetResultIndex(traceData);
                if (resultIndex >= 0)
                {
                    double histogramStart = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramStart")[resultIndex].Value;
                    double histogramDelta = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramDelta")[resultIndex].Value;
                    mappedValue = histogramStart + Math.Round((val - histogramStart) / histogramDelta) * histogramDelta;
                }
            }

            base.SetMarkerAbsXPosition(index, mappedValue, skipAutoCouple);
        }

        /// <summary>
        /// A negative result means no result index exists for the trace; callers then fall back to
        /// 0 or leave the value unmapped.
        /// </summary>
        private int GetResultIndex(TraceData markerTrace)
        {
            return PulseMeasurement.FindResultIndex(markerTrace, DataDictionary);
        }

        /// <summary>
        /// Returns the optimal marker position in absolute X values from an X index (that represents
        /// the place where the marker is in the Y data trace array).  If the index is out of range
        /// then NaN will be returned.  The display range affects calculation.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            lock (DataObject.SyncRoot)
            {
                double xStart;
                double xStop;
                GetXStartStop(out xStart, out xStop, markerIndex);

                // treat xIndex as being the whole-data display scale, where the Y axis shows the correct amount of data
                double xPosition = (xStop - xStart) / (GetTrace(markerIndex).Length - 1) * xIndex;

                // Segmented-capture traces return the offset converted to UI time. Other traces
                // add the offset to xStart, so a span of 0 to 10 over 101 samples maps index 25 to
                // 10 / 100 * 25 = 2.5.
                TraceData traceData = (TraceData) MarkerTraceDataArray[markerIndex].Value;
                if (PulseMeasurement.IsSegmentedCaptureSupportedTrace(traceData))
                {
                    return PulseMeasurement.ConvertToUITime(DataDictionary, xPosition, traceData);
                }
            
                return xStart + xPosition;
            }
        }

        /// <summary>
        /// Runs when a marker's type changes. Turning the selected marker on from Off attaches it
        /// to DefaultMarkerTrace. A switch to Reference is handled here in full, and any other type
        /// goes to the base handler.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            int index = MarkerTypeDataArray.FindIndex(sender);
            MarkerType type = (MarkerType) MarkerTypeDataArray[index].Value;
            // Only the change from Off to on, and only for the selected marker (1-based), resets
            // the trace.
            if (SelectedMarker.Value == index + 1 && type != MarkerType.Off &&
                (MarkerType) MarkerTypeDataArray[index].PreviousValue == MarkerType.Off)
            {
                MarkerTraceDataArray[index].Value = DataDictionary.SafeGetValue<TraceData>("DefaultMarkerTrace");
            }

            if (type == MarkerType.Reference)
            {
                // When marker type is changed to REF, marker state has to be ON.
                MarkerStateDataArray[index].Value = true;
                MarkerXDataArray[index].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(index);

                // By default, marker trace may not be displayed.
                // To avoid the confusion to a user, marker trace needs to be displayed after the marker type is changed to REF.
                int refIndex = GetMarkerReference(index) - 1;
                // The target is switched on only if it is off. Its trace is copied first because
                // GetDefaultXPosition reads the target's trace. If the target still sits at its
                // default X, it is moved onto this marker's X with skipAutoCouple set.
                if (!MarkerStateDataArray[refIndex].Value)
                {
                    MarkerTraceDataArray[refIndex].Value = MarkerTraceDataArray[index].Value;
                    MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                    MarkerStateDataArray[refIndex].Value = true;
                    if (GetMarkerAbsXPosition(refIndex) == GetDefaultXPosition(refIndex))
                    {
                        SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);
                    }
                }

                // The reference-type marker becomes the selected one.
                SelectedMarker.Value = index + 1;
            }
            else
            {
                base.MarkerTypeValueChanged(sender, args);
            }
        }

        /// <summary>
        /// Runs whenever a type is set, even to the same value; any marker that is not Off becomes
        /// selected.
        /// </summary>
        protected override void MarkerTypeDataTouched(object sender, EventArgs args)
        {
            int index = MarkerTypeDataArray.FindIndex(sender);

            if (!MarkerTypeDataArray[index].Value.Equals(MarkerType.Off))
            {
                SelectedMarker.Value = index + 1;

                // Setting Reference again on a marker that was already Reference re-applies the
                // reference setup. Unlike MarkerTypeValueChanged, this path always overwrites the
                // target's trace and moves the target to this marker's X, wherever the target was.
                if (MarkerTypeDataArray[index].Value.Equals(MarkerType.Reference) &&
                    MarkerTypeDataArray[index].PreviousValue.Equals(MarkerType.Reference))
                {
                    // Same as MarkerTypeValueChanged method.
                    MarkerStateDataArray[index].Value = true;
                    MarkerXDataArray[index].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(index);

                    // By default, marker trace may not be displayed.
                    // Re-touching existing marker trace is also regarded as "displayed" because it leaves the marker as it is.
                    int refIndex = GetMarkerReference(index) - 1;
                    MarkerTraceDataArray[refIndex].Value = MarkerTraceDataArray[index].Value;
                    if (!MarkerStateDataArray[refIndex].Value)
                    {
                        MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                        MarkerStateDataArray[refIndex].Value = true;
                    }
                    SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);
                }
            }
        }

        /// <summary>
        /// On a change of reference number, a self-reference goes to the base. Otherwise, an on
        /// marker pointing to an off target switches the target on as in MarkerTypeValueChanged.
        /// Other cases do nothing here.
        /// </summary>
        protected override void MarkerRefDataValueChanged(object sender, EventArgs args)
        {
            int index = MarkerRefDataArray.FindIndex(sender);
            // The stored reference is 1-based.
            int refIndex = MarkerRefDataArray[index].Value - 1;

            // If index is the same as refIndex, nothing is done in this method.
            if (index == refIndex)
            {
                // If a user tries to set marker reference to itself,
                // MarkerChanged() method has to be invoked and phone badge has to be removed, etc.
                base.MarkerRefDataValueChanged(sender, args);
                return;
            }

            // Mimic the situation when the marker type is changed to REF after marker trace is updated.
            if (MarkerStateDataArray[index].Value && !MarkerStateDataArray[refIndex].Value)
            {
                MarkerTraceDataArray[refIndex].Value = MarkerTraceDataArray[index].Value;
                MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                MarkerStateDataArray[refIndex].Value = true;

                // Exact equality of doubles, so the target moves only while it still sits exactly
                // at its default.
                if (GetMarkerAbsXPosition(refIndex) == GetDefaultXPosition(refIndex))
                {
                    SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);
                }

                SelectedMarker.Value = index + 1;
            }
        }

        /// <summary>
        /// Peak search; markerNumber is 1-based. The marker is switched on, then moved to the
        /// highest sample among the searchable indexes. Because the comparison is strict, the first
        /// of equal maxima wins.
        /// </summary>
        internal void MarkerMax(int markerNumber)
        {
            int index = markerNumber - 1;
            EnableMarker(index);

            var trace = GetTrace(index);
            if (trace.Length > 0)
            {
                float max = float.MinValue;
                int argMax = -1;

                foreach (var i in GetPeakSearchTraceIndexes(index, trace))
                {
                    if (max < trace[i])
                    {
                        max = trace[i];
                        argMax = i;
                    }
                }
                
                // argMax stays -1 when no index is searchable. SetMarkerXIndex ignores negative
                // values, so the marker keeps its place.
                SetMarkerXIndex(index, argMax);
            }
        }

        /// <summary>
        /// Moves the marker to the highest sample strictly below the value under it. With values 9,
        /// 7, 7, 5 and the marker on 9, it goes to the first 7. Equal values are skipped, so
        /// repeated calls step down through distinct levels.
        /// </summary>
        internal void MarkerNextLower(int markerNumber)
        {
            int index = markerNumber - 1;
            EnableMarker(index);

            // A current index is needed; a marker outside its trace span is left where it is.
            double xIndex = GetMarkerXIndex(index);
            if (double.IsNaN(xIndex))
            {
                return;
            }

            var trace = GetTrace(index);
            if (trace.Length > 0)
            {
                // Math.Round uses banker's rounding by default, so index 2.5 reads sample 2.
                float currentTraceVal = trace[(int)Math.Round(xIndex)];
                float max = float.MinValue;
                int argMax = -1;

                foreach (var i in GetPeakSearchTraceIndexes(index, trace))
                {
                    if (max < trace[i] && trace[i] < currentTraceVal)
                    {
                        max = trace[i];
                        argMax = i;
                    }
                }

                SetMarkerXIndex(index, argMax);
            }
        }

        /// <summary>
        /// Mirror of MarkerMax: moves to the first lowest sample in the searchable range.
        /// </summary>
        internal void MarkerMin(int markerNumber)
        {
            int index = markerNumber - 1;
            EnableMarker(index);

            var trace = GetTrace(index);
            if (trace.Length > 0)
            {
                float min = float.MaxValue;
                int argMin = -1;

                foreach (var i in GetPeakSearchTraceIndexes(index, trace))
                {
                    if (min > trace[i])
                    {
                        min = trace[i];
                        argMin = i;
                    }
                }
                
                SetMarkerXIndex(index, argMin);
            }
        }

        /// <summary>
        /// Writes the state only when it is off, so an on marker's state value is not set again.
        /// </summary>
        private void EnableMarker(int markerIndex)
        {
            if (!GetMarkerState(markerIndex))
            {
                MarkerStateDataArray[markerIndex].Value = true;
            }
        }

        /// <summary>
        /// Returns the indexes a search may visit. Traces outside IsPeakSearchRangeLimitedTrace
        /// yield every sample. Other traces yield only samples inside both the selected pulses'
        /// time window and the valid regions from GenerateHighlightInfos, after shifting time by
        /// the acquisition offset.
        /// </summary>
        private IEnumerable<int> GetPeakSearchTraceIndexes(int markerIndex, SAListValue<float> trace)
        {
            TraceData traceData = (TraceData) MarkerTraceDataArray[markerIndex].Value;

            if (IsPeakSearchRangeLimitedTrace(traceData))
            {
                double startTime;
                double stopTime;
                _pulseSelector.GetStartStopTime(out startTime, out stopTime);
                double timeOffset = PulseMeasurement.GetAcquisitionTimeOffset(DataDictionary, traceData);
                double sampleInterval = DataDictionary.SafeGetValue<double>("ActualSampleInterval");

                // SelectMany concatenates the index runs of all regions in region order.
                return GenerateHighlightInfos(traceData, startTime, stopTime)
                    .SelectMany(info =>
                    {
                        // Get sample-index pair such that start <= index <= end and
                        // that idendify where the span (converted with timeOffset) and the Y data are valid.
                        double spanStart = Math.Max(info.StartTime, startTime) + timeOffset;
                        double spanEnd = Math.Min(info.StopTime, stopTime) + timeOffset;
                        // Regions that do not overlap the selected window yield no indexes.
                        if (spanStart < spanEnd)
                        {
                            // Ceiling and floor keep indexes inside the span. For example, 3.05 us
                            // to 7.98 us at a 0.1 us interval gives indexes 31 to 79. The end
                            // index is capped at the last sample, and the start index is clamped
                            // at the first sample.
                            int indexStart = Math.Max(0, (int)Math.Ceiling(spanStart / sampleInterval));
                            int indexEnd = (int)Math.Floor(Math.Min(spanEnd / sampleInterval, (double)trace.Length - 1));
                            return Enumerable.Range(indexStart, Math.Max(0, indexEnd - indexStart + 1));
                        }
                        else
                        {
                            return Enumerable.Empty<int>();
                        }
                    });
            }
            else
            {
                return Enumerable.Range(0, trace.Length);
            }
        }

        /// <summary>
        /// Continuous traces use the whole selected window as one region, and the others use
        /// per-pulse regions. Phase counts as continuous unless DemodPulseCompPhaseForFreq is set.
        /// </summary>
        private IEnumerable<PulseHighlightInfo> GenerateHighlightInfos(TraceData traceData, double startTime, double stopTime)
        {
            switch (traceData)
            {
                    case TraceData.AmplitudeMeasTime:
                    case TraceData.FMMeasTime:
                    case TraceData.PowerCorrelation:
                        return GenerateContinuousHighlightInfos(startTime, stopTime);
                    case TraceData.PhaseMeasTime:
                        return !DataDictionary.SafeGetValue<bool>("DemodPulseCompPhaseForFreq") ?
                            GenerateContinuousHighlightInfos(startTime, stopTime) :
                            GenerateIntermittentHighlightInfos(traceData);
                        
                    default:
                        return GenerateIntermittentHighlightInfos(traceData);
            }
        }

        /// <summary>
        /// An example condition is that data is converted to the frequency domain
        /// in a way that requires continuous samples.
        /// </summary>
        private IEnumerable<PulseHighlightInfo> GenerateContinuousHighlightInfos(double startTime, double stopTime)
        {
            // One region equal to the selected time window.
            return new[] { new PulseHighlightInfo { StartTime = startTime, StopTime = stopTime } };
        }

        /// <summary>
        /// An example condition is that samples inside an emitter pulse is only valid.
        /// It takes the valid regions of every pulse from <see cref="PulseHighlightInfoGenerator"/>;
        /// the caller clips them to the selected pulses.
        /// </summary>
        private IEnumerable<PulseHighlightInfo> GenerateIntermittentHighlightInfos(TraceData traceData)
        {
            SelectedPulsesPart validPart;

            if (traceData == TraceData.AmplitudeRefTime || traceData == TraceData.AmplitudeErrorTime)
            {
                // As a room for incomplete settling due to sub or auto format,
                // the top should have been excluded from the peak search range.
                validPart = SelectedPulsesPart.Top;
            }
            else
            {
                // Besides the flat part applied by demodulation and evaluation, Abstract Data Demodulator
                // generates the relatively stable section applied for FM evaluation.
                validPart = SelectedPulsesPart.FrequencyPhaseAnalysis;
            }

            // Looseness is applied for a user to easily place a marker: every pulse from the first.
            return _highlightInfoGenerator.GenerateHighlightInfos(ResultData.AmplitudeTime, startPulseNumber: 1,
                selectedPulseCount: int.MaxValue, part: validPart,
                isNumberVisible: false, treatBarkerPhaseAsTop: traceData == TraceData.PhaseMeasTime);
        }

        /// <summary>
        /// Lists the time-domain traces whose peak search is limited to the selected pulses. Any
        /// other trace, including spectra, histograms and scatter plots, searches every sample.
        /// </summary>
        private static bool IsPeakSearchRangeLimitedTrace(TraceData traceData)
        {
            switch (traceData)
            {
                // traces generated in time domain
                case TraceData.AmplitudeMeasTime:
                case TraceData.AmplitudeRefTime:
                case TraceData.AmplitudeErrorTime:
                case TraceData.PhaseMeasTime:
                case TraceData.PhaseRefTime:
                case TraceData.PhaseErrorTime:
                case TraceData.FMMeasTime:
                case TraceData.FMRefTime:
                case TraceData.FMErrorTime:
                case TraceData.PowerCorrelation:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Negative values, the no-match result of the searches, are ignored so the marker stays
        /// put.
        /// </summary>
        private void SetMarkerXIndex(int markerIndex, double value)
        {
            if (value >= 0)
            {
                MarkerXIndexDataArray[markerIndex].Value = value;
            }
        }

        /// <summary>
        /// Returns the X value of the first and last sample of the marker's trace; the units depend
        /// on the kind of trace.
        /// </summary>
        private void GetXStartStop(out double xStart, out double xStop, int markerIndex)
        {
            double offsetInTime;
            TraceData traceData = (TraceData)MarkerTraceDataArray[markerIndex].Value;

            switch (traceData)
            {
                case TraceData.AmplitudeMeasTime:
                case TraceData.AmplitudeRefTime:
                case TraceData.AmplitudeErrorTime:
                case TraceData.PhaseMeasTime:
                case TraceData.PhaseRefTime:
                case TraceData.PhaseErrorTime:
                case TraceData.FMMeasTime:
                case TraceData.FMRefTime:
                case TraceData.FMErrorTime:
                    // Time traces start at minus the display offset. With 1001 samples, a 10 ns
                    // interval and an offset of 2 us, the span is -2 us to 8 us.
                    offsetInTime = GetDisplayTimeOffset();
                    xStart = -offsetInTime;
                    xStop = (GetTrace(markerIndex).Length - 1) *
                            DataDictionary.SafeGetValue<double>("ActualSampleInterval") - offsetInTime;
                    break;
                    
                // FM spectra run from 0 to half the actual span.
                case TraceData.FMMeasSpectrum:
                case TraceData.FMRefSpectrum:
                case TraceData.FMErrorSpectrum:
                    xStart = 0;
                    xStop = DataDictionary.SafeGetValue<double>("ActualSpan") / 2;
                    break;

                // Power correlation and raw time use the raw-time acquisition offset and take
                // ActualResultLength as the span length.
                case TraceData.PowerCorrelation:
                    offsetInTime = GetDisplayTimeOffset() +
                        PulseMeasurement.GetAcquisitionTimeOffset(DataDictionary, TraceData.RawTime);
                    xStart = -offsetInTime;
                    xStop = DataDictionary.SafeGetValue<double>("ActualResultLength") - offsetInTime;
                    break;

                // Frequency traces center the actual span on the center frequency: 1 GHz with a
                // 100 MHz span gives 950 MHz to 1.05 GHz.
                case TraceData.Spectrum:
                case TraceData.Spectrogram:
                case TraceData.SpectrumDensity:
                    {
                        double fc = DataDictionary.SafeGetValue<double>("Center Frequency");
                        double actualSpan = DataDictionary.SafeGetValue<double>("ActualSpan");
                        xStart = fc - actualSpan / 2;
                        xStop = fc + actualSpan / 2;
                        break;
                    }
                    
                case TraceData.Pdf:
                    xStart = 0;
                    xStop = DataDictionary.SafeGetValue<double>("PdfRange");
                    break;
                    
                case TraceData.RawTime:
                    offsetInTime = GetDisplayTimeOffset() +
                        PulseMeasurement.GetAcquisitionTimeOffset(DataDictionary, TraceData.RawTime);
                    xStart = -offsetInTime;
                    xStop = DataDictionary.SafeGetValue<double>("ActualResultLength") - offsetInTime;
                    break;
                    
                // Pulse tables are indexed by pulse number, from 1 to the pulse count; with no
                // pulses the span collapses to 1 to 1.
                case TraceData.PulseTableTrigger:
                case TraceData.PulseTableCfe:
                    {
                        int numScatterPlots = GetPulseTable()[(int)TableMetric.PulseNumber].Value.Length;
                        if (numScatterPlots > 0)
                        {
                            xStart = 1;
                            xStop = numScatterPlots;
                        }
                        else
                        {
                            xStart = 1;
                            xStop = 1;
                        }
                        break;
                    }

                default:
                    // Trend lines are indexed by sample.
                    if (PulseMeasurement.IsTrendLine(traceData))
                    {
                        xStart = 0;
                        xStop = GetTrace(markerIndex).Length - 1;
                    }
                    else
                    {
                        // The remaining traces are read as histograms: bins start at
                        // HistogramStart and sit one HistogramDelta apart, so start 0, width 0.5
                        // and 11 bins give 0 to 5. Without a result index the span is 0 to 0.
                        int resultIndex = GetResultIndex(traceData);
                        if (resultIndex >= 0)
                        {
                            double histogramStart = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramStart")[resultIndex].Value;
                            double histogramDelta = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramDelta")[resultIndex].Value;
                            xStart = histogramStart;
                            xStop = histogramStart + histogramDelta * (GetTrace(markerIndex).Length - 1);
                        }
                        else
                        {
                            xStart = 0;
                            xStop = 0;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the marker's Y data. Scatter traces read the pulse-table column chosen by the
        /// YScatterMetric entry for their scatter index. Other traces come from
        /// PulseMeasurement.GetTrace.
        /// </summary>
        private SAListValue<float> GetTrace(int markerIndex)
        {
            TraceData traceData = (TraceData) MarkerTraceDataArray[markerIndex].Value;

            if (PulseMeasurement.IsScatter(traceData))
            {
                int scatterIndex = PulseMeasurement.GetScatterIndex(traceData);
                TableMetric tableMetric = (TableMetric)DataDictionary.SafeGet<IParameterArray>("YScatterMetric")[scatterIndex].Value;
                return GetPulseTable()[(int)tableMetric].Value;
            }

            return PulseMeasurement.GetTrace(traceData, DataDictionary);
        }

        private double GetDisplayTimeOffset()
        {
            return DataDictionary.SafeGetValue<double>("DisplayTimeOffset");
        }

        /// <summary>
        /// Coarse step for the selected marker's X: one tenth of its trace span, or 1 for scatter.
        /// MarkerXStepProvider uses it.
        /// </summary>
        public double GetXStep()
        {
            int markerIndex = SelectedMarker.Value - 1;
            // Scatter needs 1-sample step to provide easy-to-use marker control.
            if (IsScatter(markerIndex))
            {
                return 1;
            }
            
            double xStart;
            double xStop;
            GetXStartStop(out xStart, out xStop, markerIndex);
            return (xStop - xStart) / 10;
        }

        /// <summary>
        /// Fine step: the X distance between adjacent samples, so a span of 0 to 10 over 101
        /// samples gives 0.1; for scatter it is 1. MarkerXRpgProvider uses it.
        /// </summary>
        public double GetXRpgTick()
        {
            int markerIndex = SelectedMarker.Value - 1;

            // Scatter needs 1-sample step to provide easy-to-use marker control.
            if (IsScatter(markerIndex))
            {
                return 1;
            }

            double xStart, xStop;
            GetXStartStop(out xStart, out xStop, markerIndex);
            return (xStop - xStart) / (GetTrace(markerIndex).Length - 1);
        }

        private bool IsScatter(int markerIndex)
        {
            return PulseMeasurement.IsScatter((TraceData)MarkerTraceDataArray[markerIndex].Value);
        }

        #region IScatterPlotMarkerDataHandler

        public double GetScatterPlotMarkerAbsXPosition(int index)
        {
            return GetScatterPlotMarkerAbsPosition(index, "XScatterMetric");
        }

        public double GetScatterPlotMarkerAbsYPosition(int index)
        {
            return GetScatterPlotMarkerAbsPosition(index, "YScatterMetric");
        }

        /// <summary>
        /// Reads a pulse-table value at the pulse under the marker; key selects the X or the Y
        /// metric column of the marker's scatter plot.
        /// </summary>
        private double GetScatterPlotMarkerAbsPosition(int markerIndex, string key)
        {
            lock (DataObject.SyncRoot)
            {
                double x = GetMarkerXIndex(markerIndex);
                if (double.IsNaN(x))
                {
                    return double.NaN;
                }

                int scatterIndex =
                    PulseMeasurement.GetScatterIndex((TraceData) MarkerTraceDataArray[markerIndex].Value);
                // A negative scatter index marks a trace that is not a scatter plot.
                if (scatterIndex < 0)
                {
                    return double.NaN;
                }
                        
                int xIndex = (int) Math.Round(x);

                // When the plot comes from the regular table and only the target emitter is shown,
                // a pulse whose DetectedEmitterIdTraces entry is NaN or missing has no value to
                // show.
                if (!_dataDictionary.SafeGetValue<bool>("IsScatterPlotBasedOnFullRangeAnalysis") &&
                    _dataDictionary.SafeGetValue<EmitterPulseDisplayModeType>("EmitterPulseDisplayMode") ==
                                                                        EmitterPulseDisplayModeType.TargetOnly)
                {
                    var detectedEmitterIDArray = DataDictionary.SafeGet<SAListParameter<float>>("DetectedEmitterIdTraces").Value;
                    if (xIndex < 0 || detectedEmitterIDArray.Length <= xIndex || float.IsNaN(detectedEmitterIDArray[xIndex]))
                    {
                        // Display nothing because detected emitter ID of MarkerTrigger does not correspond to user-selected Emitter ID
                        return double.NaN;
                    }
                }

                TableMetric tableMetric =
                    (TableMetric) _dataDictionary.SafeGet<IParameterArray>(key)[scatterIndex].Value;

                var trace = GetPulseTable()[(int)tableMetric].Value;
                // The metric column can differ in length from the trace the index was computed on,
                // so the index is bounds-checked.
                if (xIndex < trace.Length)
                {
                    return trace[xIndex];
                }

                return double.NaN;
            }
        }

        /// <summary>
        /// SCPI X for scatter markers: a reference-type marker reports the difference of its X
        /// metric to the referenced marker's.
        /// </summary>
        public double GetScatterPlotMarkerScpiX(int index)
        {
            lock (DataObject.SyncRoot)
            {
                MarkerType type = GetMarkerType(index);
                switch (type)
                {
                    case MarkerType.Normal:
                        return GetScatterPlotMarkerAbsXPosition(index);
                    case MarkerType.Reference:
                        int refIndex = GetMarkerReference(index) - 1;
                        return GetScatterPlotMarkerAbsXPosition(index) - GetScatterPlotMarkerAbsXPosition(refIndex);
                    default:
                        return double.NaN;
                }
            }
        }

        /// <summary>
        /// Y counterpart of GetScatterPlotMarkerScpiX.
        /// </summary>
        public double GetScatterPlotMarkerScpiY(int index)
        {
            lock (DataObject.SyncRoot)
            {
                MarkerType type = GetMarkerType(index);
                switch (type)
                {
                    case MarkerType.Normal:
                        return GetScatterPlotMarkerAbsYPosition(index);
                    case MarkerType.Reference:
                        int refIndex = GetMarkerReference(index) - 1;
                        return GetScatterPlotMarkerAbsYPosition(index) - GetScatterPlotMarkerAbsYPosition(refIndex);
                    default:
                        return double.NaN;
                }
            }
        }

        #endregion

        /// <summary>
        /// Scatter data comes from the long-pulse table when IsScatterPlotBasedOnFullRangeAnalysis
        /// is set, and from the regular pulse table otherwise. GetTrace, GetDefaultXPosition,
        /// GetXStartStop and GetScatterPlotMarkerAbsPosition all follow this choice.
        /// </summary>
        private SAListParameterArray<float> GetPulseTable()
        {
            var pulseTableKey = DataDictionary.SafeGetValue<bool>("IsScatterPlotBasedOnFullRangeAnalysis") ?
                "LongPulseTableResultArray" : "PulseTableResultArray";
            return DataDictionary.SafeGet<SAListParameterArray<float>>(pulseTableKey);
        }
    }
}
