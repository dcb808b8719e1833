/*
 * Maps channel-power markers onto three CMMB traces: the RF spectrum and the left and right
 * shoulder-attenuation windows. It converts between a marker's absolute frequency, its trace-point
 * index and its Y value. The trace chosen for each marker in MarkerTraceDataArray decides two
 * things: the frequency origin (span start, or center + usefulBW/2 - 500 kHz for the right
 * shoulder) and which result trace array Y is read from; point spacing is span / (sweep points -
 * 1). Opening a marker or changing its trace resets its X to that trace's default, and X changes
 * recompute the stored point index that Y readouts use; peak searches write a found index straight
 * into MarkerXIndexDataArray. Delta readouts need the marker and its reference on the same trace,
 * otherwise they give NaN; marker numbers taken by the peak-search methods and SelectedMarker are
 * 1-based, while array indices are 0-based.
 */
using System;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.Common;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Application;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Measurements.ChannelPower;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// MarkerTraceDataArray, MarkerXDataArray, MarkerAbsXArray and MarkerXIndexDataArray are not
    /// declared here, so they come from the base class; all are indexed by 0-based marker index.
    /// </summary>
    public class CMMBChpMarkerDataHandler : MarkerDataHandlerBase
    {

        #region Constants and Fields
        static public readonly int MARKER_NUM = 12;
        /// <summary>
        /// Amount subtracted from the upper edge of the useful band (center + usefulBW/2) to get
        /// the right shoulder window's start; for example, center 100 MHz and usefulBW 8 MHz give
        /// 103.5 MHz.
        /// </summary>
        private const double REDUNDANCY_CMMB_SHOULDERATTEN = 500e3;
        private MeasMode m_measMode;

        /// <summary>
        /// Picks the range and ceiling GetPeakIndex uses. AllMax and AllMin scan the whole trace.
        /// NextAll finds the highest point below the marker's current value anywhere. NextRight and
        /// NextLeft do the same, but only to the right or left of the marker.
        /// </summary>
        public enum MarkerNextPeakSearchMode
        {
            AllMax = 0,
            AllMin = 1,
            NextAll = 2,
            NextRight = 3,
            NextLeft = 4,
        }
        #endregion

        #region Constructors

        public CMMBChpMarkerDataHandler(MeasMode measMode, int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
            m_measMode = measMode;
        }

        #endregion

        #region Members

        /// <summary>
        /// The base subscriptions are made first; MarkerTraceValueChanged is then hooked to
        /// MarkerTraceDataArray so that a marker moved to another trace is repositioned.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
        }

        /// <summary>
        /// Default X for the selected marker (SelectedMarker, converted from 1-based) depends on
        /// its trace. RF spectrum sits at the center frequency, left shoulder at center - span/2,
        /// and right shoulder at center + usefulBW/2 - 500 kHz; any other trace value gives NaN.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CenterFrequency);
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IIntParameter sweeppoints = _dataDictionary.SafeGet<IIntParameter>(DataName.SweepPoints);
            IFrequencyParameter usefulBW = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CMMBUsefulSignalBW);
            double redundancy = REDUNDANCY_CMMB_SHOULDERATTEN;
            int rawNumberOfTrace = GetMarkerTrace(SelectedMarker.Value - 1);
            ChpMarkerTrace3 traceType = (ChpMarkerTrace3)rawNumberOfTrace;
            double xAxis = double.NaN;
            switch (traceType)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    xAxis = centerFreq.Value;
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    xAxis = centerFreq.Value-span.Value/2;
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    xAxis = centerFreq.Value + usefulBW.Value / 2 - redundancy;
                    break;
                default:
                    xAxis = double.NaN;
                    break;
            }             
            return xAxis;
        }

        /// <summary>
        /// Normal markers report absolute X, and other non-delta types give NaN. Delta markers
        /// report their X minus the reference's X, but only when both are on the same trace; for
        /// example, 97.5 MHz against a reference at 96 MHz returns 1.5 MHz.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPosition(index);
            }
            else if (GetMarkerType(index) == MarkerType.Delta)
            {
                // Reference numbers are 1-based, hence the - 1 before indexing the trace array.
                int refMarkerInd = GetMarkerReference(index) - 1;
                IEnumParameter traceData = MarkerTraceDataArray[index];
                IEnumParameter refTraceData = MarkerTraceDataArray[refMarkerInd];
                ChpMarkerTrace3 traceType = (ChpMarkerTrace3)traceData.Value;
                ChpMarkerTrace3 refTraceType = (ChpMarkerTrace3)refTraceData.Value;
                if (CheckXDiffMarkerValid(traceType, refTraceType))
                {
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refMarkerInd);
                }
                return double.NaN;
            }
            return double.NaN;
        }

        /// <summary>
        /// Fixed markers have no trace index. For the others the index is recomputed from absolute
        /// X before it is read, so this getter also writes MarkerXIndexDataArray.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (GetMarkerType(index) == MarkerType.Fixed)
            {
                return double.NaN;
            }

            UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            return MarkerXIndexDataArray[index].Value;
        }

        /// <summary>
        /// Inverse of UpdateMarkerXIndexDataArrayFromMarkerAbsXArray: the trace origin plus xIndex
        /// points of width span / (sweep points - 1). For example, center 100 MHz, span 8 MHz and
        /// 801 points give 10 kHz per point, so index 150 on the RF trace maps to 96 MHz + 1.5 MHz
        /// = 97.5 MHz. An unknown trace leaves the origin NaN, so the result is NaN.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CenterFrequency);
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IIntParameter sweeppoints = _dataDictionary.SafeGet<IIntParameter>(DataName.SweepPoints);
            IFrequencyParameter usefulBW = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CMMBUsefulSignalBW);
            double redundancy = REDUNDANCY_CMMB_SHOULDERATTEN;
            double xAxis = double.NaN;
            double rpg = span.Value / (sweeppoints.Value-1);
            IEnumParameter traceData = MarkerTraceDataArray[markerIndex];
            ChpMarkerTrace3 traceType = (ChpMarkerTrace3)traceData.Value;
            double markerPosition = double.NaN;
            switch (traceType)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    // The RF spectrum and the left shoulder share the span start as index origin,
                    // even though their default marker positions differ.
                    xAxis = centerFreq.Value-span.Value/2;
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    xAxis = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    xAxis = centerFreq.Value + usefulBW.Value / 2 - redundancy;
                    break;
                default:
                    break;

            }
            markerPosition = xAxis + rpg * xIndex;
            return markerPosition;
        }

        /// <summary>
        /// update markerXArray if markerstatechanged
        /// </summary>
        /// <param name="index"></param> 
        public void UpdateXArrayFromMarkerTrace(int index)
        {
            // Places the marker at its trace's default X, the same positions MarkerDefaultPosition
            // gives for the selected marker; an unrecognised trace leaves X unchanged.
            // MarkerTraceValueChanged calls this after a trace switch.
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CenterFrequency);
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IFrequencyParameter usefulBW = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CMMBUsefulSignalBW);
            double redundancy = REDUNDANCY_CMMB_SHOULDERATTEN;
            IEnumParameter markerTrace = MarkerTraceDataArray[index];
            var chpTrace = (ChpMarkerTrace3)markerTrace.Value;
            switch (chpTrace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    MarkerXDataArray[index].Value = centerFreq.Value;
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value + usefulBW.Value / 2 - redundancy;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// initialize markerXArray if marker open
        /// </summary>
        /// <param name="index"></param>
        public void InitializeXArrayFromMarkerTrace(int index)
        {
            // Same per-trace placement as UpdateXArrayFromMarkerTrace; MarkerStateValueChanged
            // calls it when a marker goes from off to on, before the base handler runs.
            IEnumParameter markerTrace = MarkerTraceDataArray[index];
            ChpMarkerTrace3 chpTrace = (ChpMarkerTrace3)markerTrace.Value;
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CenterFrequency);
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IFrequencyParameter usefulBW = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CMMBUsefulSignalBW);
            double redundancy = REDUNDANCY_CMMB_SHOULDERATTEN;
            switch (chpTrace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    MarkerXDataArray[index].Value = centerFreq.Value;
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    MarkerXDataArray[index].Value = centerFreq.Value + usefulBW.Value / 2 - redundancy;
                    break;
                default:
                    break;
            }
        }

        private double TraceIndexFromAbsX(ChpMarkerTrace3 trace, double absX)
        {
            double indexX = 0.0;
            return indexX;
        }

        #region GUI dependency

        /// <summary>
        /// Get the X axis step value of the selected marker depends on the trace it is on.
        /// </summary>
        /// <returns>The step</returns>
        public double GetMarkerXStep()
        {
            // The step is a tenth of a per-trace width. On the RF spectrum that width is the span;
            // on either shoulder it is (span - usefulBW)/2 + 500 kHz. For example, span 10 MHz and
            // usefulBW 8 MHz give 1 MHz on RF and 150 kHz on a shoulder; other trace values keep
            // the 1000 fallback.
            int index = SelectedMarker.Value - 1;
            IEnumParameter markerTrace = MarkerTraceDataArray[index];
            ChpMarkerTrace3 chpTrace = (ChpMarkerTrace3)markerTrace.Value;
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CenterFrequency);
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IFrequencyParameter usefulBW = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CMMBUsefulSignalBW);
            double redundancy = REDUNDANCY_CMMB_SHOULDERATTEN;
            double step = 1000;
            switch (chpTrace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    step = span.Value / 10;
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    step = ((span.Value-usefulBW.Value)/2+redundancy) / 10;
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    step = ((span.Value - usefulBW.Value) / 2 + redundancy) / 10;
                    break;
                default:
                    break;
            }
            return step;
        }


        /// <summary>
        /// Get the X axis RPG value
        /// </summary>
        /// <returns>The RPG</returns>
        public double GetMarkerXRpgStep()
        {
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IIntParameter sweepPoints = _dataDictionary.SafeGet<IIntParameter>(DataName.SweepPoints);
            // Span divided by the number of gaps between sweep points; for example, 8 MHz over 801
            // points gives 10 kHz.
            double rpg = span.Value / (sweepPoints.Value-1);
            return rpg;
        }

        /// <summary>
        /// Get the Y value(in dBm) of the selected marker
        /// </summary>
        /// <param name="index">The index of marker</param>
        /// <returns>Y value(in dBm) of the selected marker</returns>
        public double GetMarkerAbsYValue(int index)
        {
            // Each of the three result trace arrays is fetched whatever the marker's trace, and
            // element 0 of each is used.
            IListParameterArray rfResultTrace = _dataDictionary.SafeGet<IListParameterArray>(DataName.ChannelPowerResultTraceArray);
            IListParameterArray leftShoulderTrace = _dataDictionary.SafeGet<IListParameterArray>(DataName.CMMBShoulderLeftWindowSpecTraceArray);
            IListParameterArray rightShoulderTrace = _dataDictionary.SafeGet<IListParameterArray>(DataName.CMMBShoulderRightWindowSpecTraceArray);
            IListParameter rfSpectrum = rfResultTrace[0];
            IListParameter leftSpectrum = leftShoulderTrace[0];
            IListParameter rightSpectrum = rightShoulderTrace[0];
            IEnumParameter markerTrace = MarkerTraceDataArray[index];

            ChpMarkerTrace3 trace = (ChpMarkerTrace3)markerTrace.Value;

            // The stored point index, truncated to int, selects the sample; out-of-range indices
            // and unrecognised traces end up as NaN.
            int rpg = (int)MarkerXIndexDataArray[index].Value;
            double markerY;
            switch (trace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    markerY = CheckTraceLengthAndGetData(rfSpectrum.Value, rpg);
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    markerY = CheckTraceLengthAndGetData(leftSpectrum.Value, rpg);
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    markerY = CheckTraceLengthAndGetData(rightSpectrum.Value, rpg);
                    break;
                default:
                    markerY = double.NaN;
                    break;
            }
            return markerY;

        }

        private double CheckTraceLengthAndGetData(ListValue trace, int index)
        {
            double markerY = double.NaN;
            // Any index outside 0..Length-1 yields NaN rather than an out-of-range read.
            if (index < trace.Length && index >= 0)
                markerY = Convert.ToDouble(trace[index]);
            else
                markerY = double.NaN;
            return markerY;
        }

        /// <summary>
        /// Get the deltaY value(in dB) of the selected marker
        /// </summary>
        /// <param name="index">The index of marker</param>
        /// <returns> deltaY value(in dB) of the selected marker</returns>
        public double GetMarkerDeltaYValue(int index)
        {
            // Gives current Y minus reference Y only when both markers share a trace; for example,
            // -20 dBm against a reference at -35 dBm gives 15. Mixed traces give NaN.
            int refIndex = GetMarkerReference(index) - 1;
            IEnumParameter markerTrace = MarkerTraceDataArray[index];
            IEnumParameter refMarkerTrace = MarkerTraceDataArray[refIndex];

            ChpMarkerTrace3 traceType = (ChpMarkerTrace3)markerTrace.Value; 
            ChpMarkerTrace3 refTraceType = (ChpMarkerTrace3)refMarkerTrace.Value;

            if (CheckYDiffMarkerValid(traceType, refTraceType))
            {   
                double currentY = double.NaN;
                double refY = double.NaN;
                double deltaY = double.NaN;
                currentY = GetMarkerAbsYValue(index);
                refY = GetMarkerAbsYValue(refIndex);
                deltaY =  currentY - refY;
                return deltaY;
            }
            return double.NaN;
        }

        /// <summary>
        /// Get the y value of the selected marker depends on the marker type.
        /// </summary>
        /// <param name="index">Which marker to get value</param>
        /// <returns>The Y value(dB) of the selected marker</returns>
        public double GetMarkerYList(int index)
        {
            // Normal markers return absolute Y, delta markers the difference from their reference,
            // and any other type NaN.
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                return GetMarkerAbsYValue(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                return GetMarkerDeltaYValue(index);
            }
            else
            {
                return double.NaN;
            }
        }

        public override double GetMarkerScpiY(int index)
        {
            return GetMarkerYList(index);
        }

        public override Keysight.Ccl.Api.UI.ListValue GetMarkerScpiYList(int index)
        {
            // Returns the same single value as GetMarkerScpiY, converted to the ListValue return
            // type.
            return GetMarkerYList(index);
        }

        /// <summary>
        /// Each trace has its own X origin, so a delta X is only computed within one trace. The
        /// check returns true only when both markers are on the same one of the three known traces.
        /// </summary>
        private bool CheckXDiffMarkerValid(ChpMarkerTrace3 traceType, ChpMarkerTrace3 refTraceType)
        {
            bool returnVal = false;
            switch (traceType)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    if (refTraceType == ChpMarkerTrace3.RFSpectrum)
                    {
                        returnVal = true;
                    }
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    if (refTraceType == ChpMarkerTrace3.LeftShouAtten)
                    {
                        returnVal = true;
                    }
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    if (refTraceType == ChpMarkerTrace3.RightShouAtten)
                    {
                        returnVal = true;
                    }
                    break;
                default:
                    returnVal = false;
                    break;
            }
            
            return returnVal;
        }

        /// <summary>
        /// Same rule as CheckXDiffMarkerValid, applied before Y values are subtracted.
        /// </summary>
        private bool CheckYDiffMarkerValid(ChpMarkerTrace3 traceType, ChpMarkerTrace3 refTraceType)
        {
            bool returnVal = false;
            switch (traceType)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    if (refTraceType == ChpMarkerTrace3.RFSpectrum)
                    {
                        returnVal = true;
                    }
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    if (refTraceType == ChpMarkerTrace3.LeftShouAtten)
                    {
                        returnVal = true;
                    }
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    if (refTraceType == ChpMarkerTrace3.RightShouAtten)
                    {
                        returnVal = true;
                    }
                    break;
                default:
                    returnVal = false;
                    break;
            }
            
            return returnVal;
        }


        #endregion

        #region Peak Search API

        /// <summary>
        /// Searches for the points where the trace has its maximum value and move the selected marker to the maximum peak point.
        /// </summary>
        /// <param name="selectedMkr">The selected marker.</param>
        public void PeakSearchMax(int selectedMkr)
        {
            // Turns the marker on first if it is off; the search then covers the whole trace
            // starting from position 0.
            if (!GetMarkerState(selectedMkr - 1))
            {
                MarkerStateDataArray[selectedMkr - 1].Value = true;
            }

            int startSearchPos = 0;
            PeakSearch(selectedMkr, startSearchPos, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// Searches for the next trace peak of the selected marker.
        /// </summary>
        /// <param name="markNum">The selected marker.</param>
        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            // A marker with no valid absolute X gives no starting point, so the search is
            // abandoned.
            double markerPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markerPos))
            {
                return;
            }
            ChpMarkerTrace3 trace = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
            // The marker's frequency is turned into a trace point index and rounded to the nearest
            // int before searching.
            double indexToStartPeakSearch = TraceIndexFromAbsX(trace, markerPos);
            PeakSearch(markNum, (int)Math.Round(indexToStartPeakSearch), MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// Searches for the next trace peak to the right of the selected marker.
        /// </summary>
        /// <param name="markNum">The selected marker.</param>
        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            double markerPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markerPos))
            {
                return;
            }
            ChpMarkerTrace3 trace = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
            double indexToStartPeakSearch = TraceIndexFromAbsX(trace, markerPos);
            // Only points right of the start index are searched, for the highest value below the
            // marker's current level.
            PeakSearch(markNum, (int)Math.Round(indexToStartPeakSearch), MarkerNextPeakSearchMode.NextRight);
        }

        /// <summary>
        /// Searches for the next trace peak to the left of the selected marker.
        /// </summary>
        /// <param name="markNum">The selected marker.</param>
        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            double markerPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markerPos))
            {
                return;
            }
            ChpMarkerTrace3 trace = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
            double indexToStartPeakSearch = TraceIndexFromAbsX(trace, markerPos);
            // Only points left of the start index are searched, for the highest value below the
            // marker's current level.
            PeakSearch(markNum, (int)Math.Round(indexToStartPeakSearch), MarkerNextPeakSearchMode.NextLeft);
        }

        /// <summary>
        /// Searches for the points where the trace has its minimum power and move the selected marker to the minimum peak point.
        /// </summary>
        /// <param name="markNum">The selected marker</param>
        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }

            int startSearchPos = 0;
            PeakSearch(markNum, startSearchPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// Searches for the peak to peak on a trace of the selected marker.
        /// </summary>
        /// <param name="markNum">The selected marker</param>
        public void PeakSearchPkToPk(int markNum)
        {
            // Makes the marker a delta marker and copies its trace to the reference. The reference
            // then goes to the trace maximum and this marker to the minimum, so delta Y reads
            // minimum minus maximum. The trace must be copied before PeakSearchMax because
            // PeakSearch chooses data by the marker's trace.
            MarkerTypeDataArray[markNum - 1].Value = MarkerType.Delta;
            int refMark = GetMarkerReference(markNum - 1);
            MarkerTraceDataArray[refMark - 1].Value = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
            PeakSearchMax(refMark);
            PeakSearchMin(markNum);
        }

        private void PeakSearch(int selectedMkr, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            // Chooses the result trace array from the marker's trace, and runs GetPeakIndex on the
            // entry GetResultTraceIndex picks. The found point index goes into
            // MarkerXIndexDataArray, which GetMarkerAbsYValue reads.
            int rawNumberOfTrace = GetMarkerTrace(selectedMkr - 1);
            var markTrace = (ChpMarkerTrace3)rawNumberOfTrace;
            IListParameterArray traceArray =null;
            switch (markTrace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    traceArray = _dataDictionary.SafeGet<IListParameterArray>(DataName.ChannelPowerResultTraceArray);
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    traceArray = _dataDictionary.SafeGet<IListParameterArray>(DataName.CMMBShoulderLeftWindowSpecTraceArray);
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    traceArray = _dataDictionary.SafeGet<IListParameterArray>(DataName.CMMBShoulderRightWindowSpecTraceArray);
                    break;
            }
            int resultTraceIndex = GetResultTraceIndex(selectedMkr - 1);
            ListValue trace = traceArray[resultTraceIndex].Value;
            double peakX = GetPeakIndex(markPos, searchMode, trace);
            MarkerXIndexDataArray[selectedMkr - 1].Value = peakX;
        }

        private int GetResultTraceIndex(int index)
        {
            int resultIdx = 0;
           
            return resultIdx;
        }



        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            // A null or empty trace gives 0. A start at or past the end gives trace.Length, which
            // GetMarkerAbsYValue then maps to NaN. A negative start gives 0.
            if (trace == null || trace.Length == 0)
            {
                return 0;
            }
            if (index >= trace.Length)
            {
                return trace.Length;
            }

            if (index < 0)
            {
                return 0;
            }

            int beginIdx = 0;
            int endIdx = 0;
            double peakY = 0.0;
            double markY = 0.0;
            bool bMin = false;
            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    beginIdx = 0;
                    endIdx = trace.Length;
                    markY = double.MaxValue;
                    break;

                case MarkerNextPeakSearchMode.AllMin:
                    bMin = true;
                    beginIdx = 0;
                    endIdx = trace.Length;
                    markY = double.MaxValue;
                    break;

                case MarkerNextPeakSearchMode.NextAll:
                    beginIdx = 0;
                    endIdx = trace.Length;
                    // Next modes use the value under the marker as a ceiling, so each search steps
                    // down to the next lower level.
                    markY = Convert.ToDouble(trace[index]);
                    break;

                case MarkerNextPeakSearchMode.NextRight:
                    beginIdx = index + 1;
                    endIdx = trace.Length;
                    markY = Convert.ToDouble(trace[index]);
                    break;

                case MarkerNextPeakSearchMode.NextLeft:
                    beginIdx = 0;
                    endIdx = index;
                    markY = Convert.ToDouble(trace[index]);
                    break;
            }

            // If no point qualifies, the start index is returned, so a Next search with nothing
            // lower leaves the marker where it is.
            int peakIndex = index;

            // Minimum search ignores markY and keeps the first occurrence of the lowest value,
            // because the comparison is strict.
            if (bMin)
            {
                peakY = double.MaxValue;
                for (int i = beginIdx; i < endIdx; i++)
                {
                    if (Convert.ToDouble(trace[i]) < peakY)
                    {
                        peakIndex = i;
                        peakY = Convert.ToDouble(trace[i]);
                    }
                }
            }
            else
            {
                // Keeps the highest value strictly below markY; with markY at double.MaxValue
                // (AllMax) this is the plain maximum. For example, with values 3, 7, 5, 9 and the
                // marker on index 1, NextAll and NextRight both return index 2, and NextLeft scans
                // only index 0 and returns 0.
                peakY = double.MinValue;
                for (int i = beginIdx; i < endIdx; i++)
                {
                    if (Convert.ToDouble(trace[i]) > peakY && Convert.ToDouble(trace[i]) < markY)
                    {
                        peakIndex = i;
                        peakY = Convert.ToDouble(trace[i]);
                    }
                }
            }

            return peakIndex;
        }

        #endregion

        #region Handler

        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = MarkerStateDataArray.FindIndex(sender);
            // A false PreviousValue means the marker is being turned on, so it is placed at its
            // trace's default X before the base handler runs.
            if (!MarkerStateDataArray[index].PreviousValue)     // open marker
            {
                InitializeXArrayFromMarkerTrace(index);
            }
            base.MarkerStateValueChanged(sender, args);
        }

        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            // Base handling runs first, then the point index is recomputed from absolute X. For a
            // delta marker the reference's index is refreshed first, so both indices used by delta
            // readouts are current.
            base.MarkerXDataTouchedOrChanged(sender, args);
            int index = MarkerXDataArray.FindIndex(sender);

            if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int refMarkInd = GetMarkerReference(index) - 1;
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(refMarkInd);
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            }
            else
            {
                UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
            }
        }

        /// <summary>
        /// Update marker x index when the absx change
        /// </summary>
        /// <param name="index">Marker index</param>
        private void UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(int index)
        {
            // Point index = (absolute X - trace origin) / point width, truncated toward zero by
            // the int cast. For example, 97.5 MHz on the RF trace with center 100 MHz, span 8 MHz
            // and 801 points gives 1.5 MHz / 10 kHz = 150. Right-shoulder markers measure from
            // center + usefulBW/2 - 500 kHz instead.
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CenterFrequency);
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.Span);
            IIntParameter sweeppoints = _dataDictionary.SafeGet<IIntParameter>(DataName.SweepPoints);
            IFrequencyParameter usefulBW = _dataDictionary.SafeGet<IFrequencyParameter>(DataName.CMMBUsefulSignalBW);
            double redundancy = REDUNDANCY_CMMB_SHOULDERATTEN;
            double xAxis = double.NaN;
            double rpg = span.Value / (sweeppoints.Value-1);
            double mkAbsX = MarkerAbsXArray[index].Value;
            int rawNumberOfTrace = GetMarkerTrace(index);
            ChpMarkerTrace3 traceType = (ChpMarkerTrace3)rawNumberOfTrace;
            switch ((ChpMarkerTrace3)rawNumberOfTrace)
            {
                case ChpMarkerTrace3.RFSpectrum:
                    xAxis = centerFreq.Value-span.Value/2;
                    break;
                case ChpMarkerTrace3.LeftShouAtten:
                    xAxis = centerFreq.Value - span.Value / 2;
                    break;
                case ChpMarkerTrace3.RightShouAtten:
                    xAxis = centerFreq.Value + usefulBW.Value / 2 - redundancy;
                    break;
                default:
                    break;
            }
            double deltaAbsX = mkAbsX - xAxis;
            int indexX = (int)(deltaAbsX / rpg);
            int value = indexX;

            MarkerXIndexDataArray[index].Value = value;
            if (MarkerCoupling != null && MarkerCoupling.Value)
            {
                for (int i = 0; i < _numOfMarkers; i++)
                {
                    if (i != index)
                    {
                        rawNumberOfTrace =GetMarkerTrace(i);
                        traceType = (ChpMarkerTrace3)rawNumberOfTrace;
                    }
                }
            }

        }
        #endregion

        #region MarkerTrace handler

        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            // The sender is located in MarkerTraceDataArray to get the 0-based marker index, then
            // the marker is reset to the new trace's default X.
            int index = MarkerTraceDataArray.FindIndex(sender);
            UpdateXArrayFromMarkerTrace(index);
        }

        #endregion

        #endregion
        #region scpi handler
        public double GetMarkerXData(int index)
        {
            // Raw X entry for a 0-based marker index, with no trace or marker-type conversion.
            return MarkerXDataArray[index].Value;
        }
        #endregion
    }
}
