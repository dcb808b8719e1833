/*
 * Handles markers on a plot whose x axis is offset frequency on a log scale. Marker positions are
 * converted between offset frequency and fractional display-point index. Band functions keep a
 * marker's left edge, right edge and span consistent, and read results by integrating the trace
 * over the band. Markers can also step through a spur table of display index to level.
 * InitializeEvents subscribes to parameter arrays cached by InitializeLocal, so those fields must
 * be resolved before the handlers can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Specialises the time-domain marker handler so that its "time" range is the offset-frequency
    /// range of a log plot, and x positions map to display points logarithmically rather than
    /// linearly.
    /// </summary>
    public class LogPlotMarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        public const int MARKER_NUM = 12;
        /// <summary>
        /// Trace number found by the last RawTraceSearch call for use in advisory messages; -1
        /// means no Raw trace was found, or the marker's own trace was the lowest-numbered Raw one.
        /// </summary>
        public int RawTrace { get; set; }

        private IEnumParameterArray m_markerFuncTypeArray;
        private IEnumParameterArray m_markerRmsNoiseTypeArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandRightArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IBooleanParameter m_dirtyFlag;
        private IDoubleParameter m_carrierFrequency;

        /// <summary>
        /// Spur levels keyed by display-point index; because keys stay sorted ascending,
        /// NextSpurRight and NextSpurLeft can stop at the first key past the marker.
        /// </summary>
        private SortedDictionary<int, double> m_spurTable = new SortedDictionary<int, double>();
        /// <summary>
        /// Looked up from the data dictionary on every access instead of being cached in
        /// InitializeLocal like the other arrays.
        /// </summary>
        protected virtual IEnumParameterArray m_deltaMarkerScale
        {
            get { return _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DeltaMarkerScale); }
        }

        public LogPlotMarkerDataHandler(int markerCount, IDataDictionary dic) : base(markerCount, dic) { }

        /// <summary>
        /// Returns the live dictionary, not a copy, so entries added through this property are
        /// exactly what the spur searches iterate.
        /// </summary>
        public SortedDictionary<int, double> SpurTable { get { return m_spurTable; } }

        /// <summary>
        /// Points the base class's start bound at the start-offset parameter, so inherited range
        /// logic works on offset frequency.
        /// </summary>
        protected override IDoubleParameter m_startTime
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StartOffset); }
        }

        protected override IDoubleParameter m_stopTime
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.StopOffset); }
        }
        /// <summary>
        /// Caches the parameter arrays used by the band, RMS-noise and jitter calculations; later
        /// handlers index into them without null checks.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);
            m_markerRmsNoiseTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType);
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight);
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft);
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            m_carrierFrequency = _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency");
        }

        /// <summary>
        /// The right and left band handlers are attached to both value-changed and data-touched, so
        /// re-entering an unchanged edge value still recentres the marker.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventConnectionManager.Add(m_deltaMarkerScale, DeltaMarkerScaleValueChanged);
            _eventConnectionManager.Add(m_markerFuncTypeArray, MarkerFuncTypeValueChanged);
            _eventConnectionManager.Add(m_bandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.Add(m_bandLeftArray, BandLeftDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandLeftArray, BandLeftDataTouchedOrChanged);
        }

        #region markerFunction and and markerFuncType/Band for Log Plot
        /// <summary>
        /// Turning a function on gives the marker a default band, resets the readout format, and
        /// forces the marker to Absolute type; MarkerTypeValueChanged does the reverse by turning
        /// the function Off when the type becomes Delta.
        /// </summary>
        private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int markerIndex = m_markerFuncTypeArray.FindIndex(sender);

            // if marker function is turned On, set default zone
            if (m_markerFuncTypeArray[markerIndex].PreviousValue.Equals(MarkerFunctionType.Off) &&
                double.IsNaN(m_bandSpanArray[markerIndex].Value))
            {
                // The default band spans 20 display points either side of the middle point,
                // converted to offsets on the marker's own trace; a span is written only when none
                // is set (NaN).
                int indexMiddle = (LogPlotMeasurement.DISPLAY_POINTS - 1) / 2;
                LogPlotListValue trace = (LogPlotListValue)m_resultTraceArray[GetMarkerTrace(markerIndex) - 1].Value;
                double xIndexLow = LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, indexMiddle - 20);
                double xIndexHigh = LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, indexMiddle + 20);
                m_bandSpanArray[markerIndex].Value = xIndexHigh - xIndexLow;
            }
            
            // Off stores NaN as the span, so GetBandLeft and GetBandRight return NaN until a new
            // band is assigned.
            if (m_markerFuncTypeArray[markerIndex].Value.Equals(MarkerFunctionType.Off))
            {
                m_bandSpanArray[markerIndex].Value = double.NaN;
            #region Revert formatting for turn off func
                MarkerYDataArray[markerIndex].FormatString = "{0:F2}";
            #endregion
            }
            else
            {
                MarkerStateDataArray[markerIndex].Value = true;

            #region Set the readout(result) formatting
                MarkerYDataArray[markerIndex].FormatString = "{0:A4}";
            #endregion

                if (GetMarkerType(markerIndex) != MarkerType.Absolute)
                {
                    MarkerTypeDataArray[markerIndex].Value = MarkerType.Absolute;

                }
            }
        }
        #endregion

        #region Log Plot Band Right/Left
        /// <summary>
        /// Takes the new right edge, keeps the current left edge (centre minus half span), and
        /// stores the result as a new centre and span. For example, centre 1000 and span 200 give
        /// left 900; a right of 1300 gives centre 1100 and span 400. A right of 800 is clamped to
        /// 900, giving span 0.
        /// </summary>
        private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int markerIndex = m_bandRightArray.FindIndex(sender);
            if (GetMarkerState(markerIndex) && (GetMarkerFunctionType(markerIndex) != MarkerFunctionType.Off))
            {
                double Right = m_bandRightArray[markerIndex].Value;
                double Left = GetBandLeft(markerIndex);

                // Clamping keeps the span from going negative; the clamped value is written back
                // so the displayed edge matches.
                if (Right < Left)
                {
                    m_bandRightArray[markerIndex].Value = Left;
                    Right = Left;
                }

                // The centre must move before the span is written, because GetBandLeft and
                // GetBandRight derive the edges from both.
                SetMarkerAbsXPosition(markerIndex, (Left + Right) / 2);
                m_bandSpanArray[markerIndex].Value = Right - Left;
            }
        }

        /// <summary>
        /// Mirror of BandRightDataTouchedOrChanged: the right edge is held and the left edge is
        /// clamped so it never passes it.
        /// </summary>
        private void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            int markerIndex = m_bandLeftArray.FindIndex(sender);
            if (GetMarkerState(markerIndex) && (GetMarkerFunctionType(markerIndex) != MarkerFunctionType.Off))
            {
                double Right = GetBandRight(markerIndex);
                double Left = m_bandLeftArray[markerIndex].Value;

                if (Left > Right)
                {
                    m_bandLeftArray[markerIndex].Value = Right;
                    Left = Right;
                }

                SetMarkerAbsXPosition(markerIndex, (Left + Right) / 2);
                m_bandSpanArray[markerIndex].Value = Right - Left;
            }
        }
        #endregion Log Plot Band Right/Left

        #region value changed and data handling
        /// <summary>
        /// Only Delta markers show a scaled x readout, so a scale change on any other marker leaves
        /// its format untouched.
        /// </summary>
        private void DeltaMarkerScaleValueChanged(object sender, EventArgs args)
        {
            int markerIndex = m_deltaMarkerScale.FindIndex(sender);
            if (GetMarkerType(markerIndex) == MarkerType.Delta)
            {
                // set the readout(result) formatting
                if (m_deltaMarkerScale[markerIndex].Value.Equals(DeltaMarkerScale.Absolute))
                    MarkerXDataArray[markerIndex].FormatString = "{0:A10}Hz";
                else
                    MarkerXDataArray[markerIndex].FormatString = "{0:F3}Hz";

            }
        }

        /// <summary>
        /// Converts the entered x value to an absolute offset. A Delta marker's value is relative
        /// to its reference marker (numbers are 1-based, hence the -1). For example, with the
        /// reference at 1000 Hz, Absolute 500 gives 1500, DecadeSlope 0.5 gives 10^0.5·1000 ≈ 3162,
        /// and OctaveSlope 1 gives 2000.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = MarkerXDataArray.FindIndex(sender);
            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerType.Delta))
                {
                    int refer = GetMarkerReference(index) - 1;
                    if (m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.Absolute))
                        SetMarkerAbsXPosition(index, GetMarkerAbsXPosition(refer) + MarkerXDataArray[index].Value);
                    else if (m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.DecadeSlope))
                    {
                        SetMarkerAbsXPosition(index
                            , Math.Pow(10, MarkerXDataArray[index].Value) * GetMarkerAbsXPosition(refer) );
                    }
                    else if (m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.OctaveSlope))
                        SetMarkerAbsXPosition(index
                            , Math.Pow(2, MarkerXDataArray[index].Value) * GetMarkerAbsXPosition(refer));
                }

                else
                    SetMarkerAbsXPosition(index, MarkerXDataArray[index].Value);
            }
        }

        /// <summary>
        /// The base handler runs first; only then are the x format and function state adjusted for
        /// the new type.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);

            int markerIndex = MarkerTypeDataArray.FindIndex(sender);

            if (GetMarkerType(markerIndex) == MarkerType.Delta)
            {
                if (m_deltaMarkerScale[markerIndex].Value.Equals(DeltaMarkerScale.Absolute))
                    MarkerXDataArray[markerIndex].FormatString = "{0:A10}Hz";
                else if (m_deltaMarkerScale[markerIndex].Value.Equals(DeltaMarkerScale.DecadeSlope))
                    MarkerXDataArray[markerIndex].FormatString = "{0:F3}Hz";
                else if (m_deltaMarkerScale[markerIndex].Value.Equals(DeltaMarkerScale.OctaveSlope))
                    MarkerXDataArray[markerIndex].FormatString = "{0:F3}Hz";

                // Band functions cannot coexist with Delta markers; MarkerFuncTypeValueChanged
                // likewise forces Absolute when a function is turned on.
                m_markerFuncTypeArray[markerIndex].Value = MarkerFunctionType.Off;
            }
            else
                MarkerXDataArray[markerIndex].FormatString = "{0:A3}Hz";

        }
        #endregion


        #region Peak/ Spur Search
        /// <summary>
        /// Parameterless variants act on the currently selected marker number.
        /// </summary>
        public void PeakSpurSearch()
        {
            PeakSpurSearch(SelectedMarker.Value);
        }

        /// <summary>
        /// Turns the marker on and moves it to the table entry with the highest level. The strict
        /// &gt; comparison over ascending keys means ties resolve to the lowest index. An empty
        /// table only posts the no-spur advisory.
        /// </summary>
        public void PeakSpurSearch(int markerNumber)
        {
            if (m_spurTable.Count != 0)
            {
                int my_index = markerNumber - 1;
                MarkerStateDataArray[my_index].Value = true;

                int maxIndex = 0;
                double maxValue = double.MinValue;
                lock (((ICollection)m_spurTable).SyncRoot)
                {
                    foreach (KeyValuePair<int, double> trace in m_spurTable)
                    {
                        if (trace.Value > maxValue)
                        {
                            maxIndex = trace.Key;
                            maxValue = trace.Value;
                        }
                    }
                }
                // The position is set by display index; the absolute offset follows from the
                // index, e.g. through MarkerAbsXFromXIndex.
                MarkerXIndexDataArray[my_index].Value = maxIndex;
            }
            if (m_spurTable.Count == 0)
                ShowNoSpurMessage();
        }

        public void NextSpurSearch()
        {
            NextSpurSearch(SelectedMarker.Value);
        }

        /// <summary>
        /// Moves to the highest level strictly below the level at the marker's current index. The
        /// marker must be on and sitting exactly on a table key. Otherwise, or when no lower level
        /// exists, the advisory is posted. Equal levels are skipped, so with levels {10:-50,
        /// 40:-60, 90:-60} at index 40 the next spur is none.
        /// </summary>
        public void NextSpurSearch(int markerNumber)
        {
            bool isNextSpurExist = false;
            int my_index = markerNumber - 1;
            if (m_spurTable.Count != 0 && MarkerStateDataArray[my_index].Value)
            {
                // Index values may be fractional; rounding matches them against the integer keys.
                int xIndex = (int)Math.Round(MarkerXIndexDataArray[my_index].Value);

                if (m_spurTable.Keys.Contains(xIndex))
                {
                    double currentValue = m_spurTable[xIndex];
                    double nextValue = double.MinValue;
                    int nextIndex = xIndex;

                    lock (((ICollection)m_spurTable).SyncRoot)
                    {
                        foreach (KeyValuePair<int, double> trace in m_spurTable)
                        {
                            if ((trace.Value < currentValue) && (trace.Value > nextValue))
                            {
                                isNextSpurExist = true;
                                nextIndex = trace.Key;
                                nextValue = trace.Value;
                            }
                        }
                    }
                    // With no lower spur, nextIndex is still the rounded current index, so the
                    // marker snaps onto that point.
                    MarkerXIndexDataArray[my_index].Value = nextIndex;
                }
            }
            if (isNextSpurExist == false || m_spurTable.Count == 0)
                ShowNoSpurMessage();
        }

        public void NextSpurRight()
        {
            NextSpurRight(SelectedMarker.Value);
        }

        /// <summary>
        /// Relies on ascending key order: the first key greater than the marker's rounded index is
        /// the nearest spur to the right. With keys {10, 40, 90} at index 40 this picks 90. When
        /// there is none, the marker snaps to its rounded index and the advisory is posted.
        /// </summary>
        public void NextSpurRight(int markerNumber)
        {
            bool isNextSpurExist = false;
            int my_index = markerNumber - 1;
            if (m_spurTable.Count != 0 && MarkerStateDataArray[my_index].Value)
            {
                int xIndex = (int)Math.Round(MarkerXIndexDataArray[my_index].Value);
                int nextIndex = xIndex;

                lock (((ICollection)m_spurTable).SyncRoot)
                {
                    foreach (KeyValuePair<int, double> trace in m_spurTable)
                    {
                        if (trace.Key > xIndex)
                        {
                            isNextSpurExist = true;
                            nextIndex = trace.Key;
                            break;
                        }
                    }
                }
                MarkerXIndexDataArray[my_index].Value = nextIndex;
            }
            if (isNextSpurExist == false || m_spurTable.Count == 0)
                ShowNoSpurMessage();
        }

        public void NextSpurLeft()
        {
            NextSpurLeft(SelectedMarker.Value);
        }
        /// <summary>
        /// Walks keys upward and stops at the first key not below the marker, so the last key
        /// passed is the nearest spur to the left. With keys {10, 40, 90} at index 40 this picks
        /// 10.
        /// </summary>
        public void NextSpurLeft(int markerNumber)
        {
            bool isNextSpurExist = false;
            int my_index = markerNumber - 1;
            if (m_spurTable.Count != 0 && MarkerStateDataArray[my_index].Value)
            {
                int xIndex = (int)Math.Round(MarkerXIndexDataArray[my_index].Value);
                int nextIndex = xIndex;

                lock (((ICollection)m_spurTable).SyncRoot)
                {
                    foreach (KeyValuePair<int, double> trace in m_spurTable)
                    {
                        if (trace.Key >= xIndex)
                            break;
                        isNextSpurExist = true;
                        nextIndex = trace.Key;
                    }
                }
                MarkerXIndexDataArray[my_index].Value = nextIndex;
            }
            if (isNextSpurExist == false || m_spurTable.Count == 0)
                ShowNoSpurMessage();
        }
        #endregion

        /// <summary>
        /// Resets the log-plot extras after the base turn-off, so re-enabled markers start with no
        /// band function and an Absolute delta scale.
        /// </summary>
        public override void MarkerAllOff()
        {
            base.MarkerAllOff();
            for (int markerNumber = 0; markerNumber < _numOfMarkers; markerNumber++)
            {
                m_markerFuncTypeArray[markerNumber].Value = MarkerFunctionType.Off;
                m_deltaMarkerScale[markerNumber].Value = DeltaMarkerScale.Absolute;
            }
        }
        #region SCPI control for button function for peak/ spur search
        /// <summary>
        /// The SCPI entry points take an explicit 1-based marker number and go through the
        /// raw-trace check, unlike the parameterless panel methods.
        /// </summary>
        public void NextSpurSearchFromScpi(int markerNumber)
        {
            MoveToNextSpur(markerNumber, PeakSpurPanelEnum.NextSpur);
        }

        public void NextSpurLeftFromScpi(int markerNumber)
        {
            MoveToNextSpur(markerNumber, PeakSpurPanelEnum.NextSpurLeft);
        }

        public void NextSpurRightFromScpi(int markerNumber)
        {
            MoveToNextSpur(markerNumber, PeakSpurPanelEnum.NextSpurRight);
        }

        /// <summary>
        /// Spur stepping is only allowed on a marker placed on a Raw trace. Otherwise the user is
        /// told which trace to use, taken from the RawTrace value that the check leaves behind.
        /// </summary>
        private void MoveToNextSpur( int markerNumber, PeakSpurPanelEnum button)
        {
            if (IsMarkerTraceRaw(markerNumber))
            {
                switch (button)
                {
                    case PeakSpurPanelEnum.NextSpur:
                        NextSpurSearch(markerNumber);
                        break;
                    case PeakSpurPanelEnum.NextSpurLeft:
                        NextSpurLeft(markerNumber);
                        break;
                    case PeakSpurPanelEnum.NextSpurRight:
                        NextSpurRight(markerNumber);
                        break;
                }
            }
            else
            {
                ShowMessageToMarkerTrace(RawTrace);
            }
         
        }


        /// <summary>
        /// Reads the marker's trace number from "MarkerTraceEnum"; if that array is absent, -1 is
        /// passed, which never matches, so the result is false.
        /// </summary>
        public bool IsMarkerTraceRaw(int markerNumber)
        {
            int traceIndex = -1;
            int my_index = markerNumber - 1;
            IEnumParameterArray markTrace = _dataDictionary.SafeGet("MarkerTraceEnum") as IEnumParameterArray;

            if (markTrace != null)
            {
                traceIndex = (int)markTrace[my_index].Value;
            }
            return RawTraceSearch(traceIndex);
        }
        /// <summary>
        /// Scans trace numbers 3 down to 1 and returns true when the given trace is Raw. As a side
        /// effect, RawTrace keeps the lowest-numbered Raw trace passed before any match. For
        /// example, with traces 1 and 3 Raw and the marker on trace 2, the result is false and
        /// RawTrace is 1.
        /// </summary>
        public bool RawTraceSearch(int traceIndex)
        {
            RawTrace = -1;
            bool  isMarkerRawTrace = false;
            IEnumParameterArray traceType = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceType);
            for (int i = 3; i > 0; i--)
            {
                if (traceType[i - 1].Value.Equals(TraceType.Raw))
                {
                    if (i == traceIndex)
                    {
                        isMarkerRawTrace = true;
                        break;
                    }
                    RawTrace = i;
                }
            }

            return isMarkerRawTrace;
        }

        private void IsSpuriousFound(bool isNextSpurExist)
        {
            if(( m_spurTable.Count == 0) || isNextSpurExist == false)
                ShowNoSpurMessage();
        }

        public void ShowNoSpurMessage()
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostAdvisoryMsg("No Spurs have been found");
        }
        public void ShowMessageToMarkerTrace(int rawTrace)
        {
            // RawTrace -1 selects the generic wording; otherwise the message names the trace
            // number.
            string msg = rawTrace==-1 ? "Change Marker to Raw Trace for Spur Marker reading" : "Change Marker to Trace " + rawTrace.ToString()+" for Spur Marker reading"; 
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostAdvisoryMsg(msg);
        }
        #endregion

        /// <summary>
        /// With coupling on and not skipped, the other markers are shifted as well. Under the
        /// Absolute scale of the moved marker they shift by the same Hz. Under any other scale they
        /// scale by the same ratio: moving 1000 to 2000 takes another marker at 500 to 500 +
        /// 500/1000·1000 = 1000.
        /// </summary>
        public override void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple)
        {
            lock (DataObject.SyncRoot)
            {
                if (MarkerCoupling != null && (!skipAutoCouple && MarkerCoupling.Value))
                {
                    double deltaX = val - MarkerAbsXArray[index].Value;

                    for (int markerIndex = 0; markerIndex < _numOfMarkers; markerIndex++)
                    {
                        if (markerIndex != index)
                        {
                            if (m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.Absolute))
                                MarkerAbsXArray[markerIndex].Value = MarkerAbsXArray[markerIndex].Value + deltaX;
                            else
                                MarkerAbsXArray[markerIndex].Value = MarkerAbsXArray[markerIndex].Value + MarkerAbsXArray[markerIndex].Value / MarkerAbsXArray[index].Value * deltaX;
                        }
                    }
                }
                // Written last because deltaX and the ratio above both depend on this marker's old
                // position.
                MarkerAbsXArray[index].Value = val;
            }
        }

        /// <summary>
        /// Returns NaN when the marker is off, the trace is empty, or the position falls outside
        /// the display points or the trace's offset range. Otherwise it returns the trace value at
        /// the nearest display point.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            lock (DataObject.SyncRoot)
            {
                LogPlotListValue traceArray = (LogPlotListValue)m_resultTraceArray[GetMarkerTrace(index) - 1].Value;
                if (!GetMarkerState(index) || traceArray.Length == 0)
                    return double.NaN;

                double xIndex = GetMarkerXIndex(index);
                if (double.IsNaN(xIndex)
                    || !MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetMarkerAbsXPosition(index), traceArray.StartOffset, traceArray.StopOffset))
                {
                    return double.NaN;
                }
                return traceArray[(int)Math.Round(xIndex)];
            }
        }

        /// <summary>
        /// Inverse of MarkerXDataTouchedOrChanged. A Delta marker reports its offset from the
        /// reference: rounded to whole Hz for Absolute, or as a decade or octave count to 3
        /// decimals for the slope scales, e.g. 3162/1000 gives 0.5 decades.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            double returnValue;
            lock (DataObject.SyncRoot)
            {
                if (GetMarkerType(index) == MarkerType.Absolute)
                    returnValue = GetMarkerAbsXPosition(index);
                else
                {
                    int refer = GetMarkerReference(index) - 1;
                    if (m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.Absolute))
                        returnValue = Math.Round(GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refer));
                    else if (m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.DecadeSlope))
                        returnValue = Math.Round(Math.Log10(GetMarkerAbsXPosition(index) / GetMarkerAbsXPosition(refer)), 3);
                    else
                        returnValue = Math.Round(Math.Log(GetMarkerAbsXPosition(index) / GetMarkerAbsXPosition(refer), 2), 3);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps an offset to a fractional display index with log base stop/start. For example,
        /// start 10 and stop 1e6 put 1000 at 0.4 of the span, which is 160 if DISPLAY_POINTS - 1
        /// were 400. Positions before the first or after the last point give NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            lock (DataObject.SyncRoot)
            {
                if (!GetMarkerState(index))
                    return double.NaN;

                LogPlotListValue traceArray = (LogPlotListValue)m_resultTraceArray[GetMarkerTrace(index) - 1].Value;

                double start = traceArray.StartOffset;
                double stop = traceArray.StopOffset;
                double xIndex = Math.Log(GetMarkerAbsXPosition(index) / start, stop / start) * (LogPlotMeasurement.DISPLAY_POINTS - 1);
                if (xIndex > (LogPlotMeasurement.DISPLAY_POINTS - 1) || xIndex < 0)
                    return double.NaN;
                return xIndex;
            }
        }

        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }

        /// <summary>
        /// The band is centred on the marker position; with the span NaN (function Off) or the
        /// marker off, the edge is NaN.
        /// </summary>
        public double GetBandRight(int index)
        {
            lock (DataObject.SyncRoot)
            {
                if (GetMarkerState(index))
                    return GetMarkerAbsXPosition(index) + m_bandSpanArray[index].Value / 2;

                return double.NaN;
            }
        }

        public double GetBandLeft(int index)
        {
            if (GetMarkerState(index))
                return GetMarkerAbsXPosition(index) - m_bandSpanArray[index].Value / 2;

            return double.NaN;
        }

        public MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return (MarkerFunctionType)m_markerFuncTypeArray[index].Value;
        }

        /// <summary>
        /// With no band function, a Delta marker on a slope scale reports the base y value divided
        /// by its decade or octave count, e.g. a base value of -20 over 0.5 decade gives -40. A
        /// zero count gives NaN instead of dividing by zero.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            double returnValue;
            lock (DataObject.SyncRoot)
            {
                if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
                {
                    if (GetMarkerType(index) == MarkerType.Delta && !m_deltaMarkerScale[index].Value.Equals(DeltaMarkerScale.Absolute))
                    {
                        double xTermNumber = GetMarkerScpiX(index);
                        if (xTermNumber == 0)
                            returnValue = double.NaN;
                        else
                        {
                            double temp = base.GetMarkerScpiY(index);
                            returnValue = base.GetMarkerScpiY(index) / xTermNumber;
                        }
                    }
                    else
                        returnValue = base.GetMarkerScpiY(index);

                    return returnValue;
                }

                // A band result needs the marker on, a non-empty trace, both band edges inside the
                // trace's offset range, and the DirtyMarker flag clear; otherwise it is NaN.
                LogPlotListValue traceArray = (LogPlotListValue)m_resultTraceArray[GetMarkerTrace(index) - 1].Value;
                if (!GetMarkerState(index) || traceArray.Length == 0)
                    return double.NaN;

                if (!MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetBandLeft(index), traceArray.StartOffset, traceArray.StopOffset) || 
                    !MarkerDepInfos.HelperFunctions.IsInTheTimeRange(GetBandRight(index), traceArray.StartOffset, traceArray.StopOffset)
                    || m_dirtyFlag.Value)
                {
                    return double.NaN;
                }


                double result = 0;
                // Degree, Jitter and dBc are all derived from the same band integration as Radian,
                // so they stay consistent with one another.
                if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.RMSNoise))
                {
                    if (m_markerRmsNoiseTypeArray[index].Value.Equals(MarkerRmsNoiseType.Degree))
                        result = GetRMSNoiseRadianFromTrace(traceArray, GetBandLeft(index), GetBandRight(index)) * (180 / Math.PI);
                    else if (m_markerRmsNoiseTypeArray[index].Value.Equals(MarkerRmsNoiseType.Radian))
                        result = GetRMSNoiseRadianFromTrace(traceArray, GetBandLeft(index), GetBandRight(index));
                    else if (m_markerRmsNoiseTypeArray[index].Value.Equals(MarkerRmsNoiseType.Jitter))
                        result = GetRMSJitterFromNoise(GetRMSNoiseRadianFromTrace(traceArray, GetBandLeft(index), GetBandRight(index)));
                    else if (m_markerRmsNoiseTypeArray[index].Value.Equals(MarkerRmsNoiseType.dBc))
                        result = 10 * Math.Log10(GetTotalNoiseFromTraceInWatt(traceArray, GetBandLeft(index), GetBandRight(index)));
                }
                else if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.ResidualFM))
                    result = GetRMSFreqFromTrace(traceArray, GetBandLeft(index), GetBandRight(index));
                else
                    result = GetAverageNoiseFromTrace(traceArray, GetBandLeft(index), GetBandRight(index));

                returnValue = result;
            }
            return returnValue;
        }

        /// <summary>
        /// Default placement is the middle display point of the start/stop offset parameters, not
        /// of any trace.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return LogPlotMeasurement.ConvertIndexToFreq(m_startTime.Value, m_stopTime.Value, (LogPlotMeasurement.DISPLAY_POINTS - 1) / 2);
        }

        /// <summary>
        /// Uses the offset range of the marker's own trace, so the same index can map to different
        /// offsets on different traces.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            LogPlotListValue traceArray = (LogPlotListValue)m_resultTraceArray[GetMarkerTrace(markerIndex) - 1].Value;
            return LogPlotMeasurement.ConvertIndexToFreq(traceArray.StartOffset, traceArray.StopOffset, xIndex);
        }
     
        /// <summary>
        /// Converts each point from dB to a linear ratio and integrates over frequency between the
        /// rounded band indices with the trapezoid rule, then returns sqrt(2·area). For example, a
        /// flat -100 dB over 1000 Hz gives 1e-7 and sqrt(2e-7) ≈ 4.47e-4. An empty band (start ≥
        /// stop) returns 0.
        /// </summary>
        public double GetRMSNoiseRadianFromTrace(LogPlotListValue trace, double bandLeft, double bandRight)
        {
            int startIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandLeft));
            int stopIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandRight));

            double sumArea = 0;
            double segmentArea = 0;

            double pn1 = 0;
            double pn2 = 0;
            if (trace.Length != 0)
            {
                for (int i = startIndex; i < stopIndex; i++)
                {
                    pn1 = Math.Pow(10.0, trace[i] / 10.0);
                    pn2 = Math.Pow(10.0, trace[i + 1] / 10.0);



                    segmentArea = (pn1 + pn2) / 2;
                    // Each segment width is measured in frequency, not in points, because point
                    // spacing grows along a log axis.
                    segmentArea *= LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i + 1) - 
                         LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i);

                    sumArea += segmentArea;
                }

                // The square root is applied only to a positive sum; a zero area is returned as 0.
                if (sumArea > 0)
                    sumArea = Math.Sqrt(2 * sumArea);
            }

            return sumArea;
        }

        /// <summary>
        /// Divides the RMS phase by 2π times the carrier value; 4.47e-4 rad with a carrier value of
        /// 1e8 gives about 7.1e-13.
        /// </summary>
        public double GetRMSJitterFromNoise(double rmsRadian)
        {
            double jitter = rmsRadian;
            jitter = jitter / m_carrierFrequency.Value;
            jitter = jitter / 2;
            jitter = jitter / Math.PI;
            return jitter;
        }

        /// <summary>
        /// Same trapezoid integration as GetRMSNoiseRadianFromTrace, except each linear point is
        /// weighted by the square of its offset frequency before averaging the segment ends. The
        /// result is again sqrt(2·area).
        /// </summary>
        public double GetRMSFreqFromTrace(LogPlotListValue trace, double bandLeft, double bandRight)
        {
            int startIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandLeft));
            int stopIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandRight));

            double sumArea = 0;
            double segmentArea = 0;

            double pn1 = 0;
            double pn2 = 0;
            double f1 = 0;
            double f2 = 0;
            if (trace.Length != 0)
            {
                for (int i = startIndex; i < stopIndex; i++)
                {
                    pn1 = Math.Pow(10.0, trace[i] / 10.0);
                    pn2 = Math.Pow(10.0, trace[i + 1] / 10.0);

                    f1 = LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i);
                    f2 = LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i + 1);
                    segmentArea = (pn1 * (f1 * f1) + pn2 * (f2 * f2)) / 2;
                    segmentArea *= f2 - f1;

                    sumArea += segmentArea;
                }

                if (sumArea > 0)
                    sumArea = Math.Sqrt(2 * sumArea);

            }

            return sumArea;
        }

        /// <summary>
        /// Total power of trace(dBm/Hz) in target freq span, return with unit Watt
        /// </summary>
        private double GetTotalNoiseFromTraceInWatt(LogPlotListValue trace, double bandLeft, double bandRight)
        {
            // Points startIndex through stopIndex - 1 each cover half a point either side,
            // converted to frequency, so the widths telescope from startIndex - 0.5 to stopIndex -
            // 0.5.
            int startIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandLeft));
            int stopIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandRight));

            double powerWatt = 0;
            if (trace.Length != 0)
            {
                for (int i = startIndex; i < stopIndex; i++)
                {
                    powerWatt += Math.Pow(10.0, trace[i] / 10.0) * (LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i + 0.5)
                                        - LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i - 0.5));
                }
            }
            return powerWatt;
        }

        /// <summary>
        /// Total linear power divided by the band width in Hz, converted back to dB. A flat trace
        /// at -100 therefore averages to exactly -100, because the summed widths equal the divisor.
        /// </summary>
        private double GetAverageNoiseFromTrace(LogPlotListValue trace, double bandLeft, double bandRight)
        {
            int startIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandLeft));
            int stopIndex = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset, trace.StopOffset, bandRight));
            // The averaging width spans from half an index below startIndex to half an index below
            // stopIndex. This matches the summed range, since stopIndex itself is excluded.
            double hzleft = LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, startIndex - 0.5);
            double hzright = LogPlotMeasurement.ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, stopIndex - 0.5);

            return 10 * Math.Log10(GetTotalNoiseFromTraceInWatt(trace, bandLeft, bandRight) / (hzright - hzleft));
        }
    }
}
