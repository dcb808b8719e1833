using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Marker handler for the noise figure measurement, where markers may only sit on frequency
    /// points that were actually measured (swept, list or fixed mode).
    /// </summary>
    public class NoiseFigureMarkerDataHandler : MarkerDataHandlerSpectrum
    {
        public const int MARKER_NUM = 4;

        IListParameter m_DisplayFreqList;
        IBooleanParameter m_ContPeakSearch;

        public NoiseFigureMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
            // A change to the displayed frequency list is wired in InitializeEvents to recompute
            // every marker's X position.
            m_DisplayFreqList = dic.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_ContPeakSearch = dic.SafeGet<IBooleanParameter>(NameStrings.ContinuousPkSearch);
        }

        /// <summary>
        /// Center frequency
        /// </summary>
        protected override IDoubleParameter m_centerFrequency
        {
            get { return NoiseFigureFunctions.GetCurrentCF(_dataDictionary); }
        }

        /// <summary>
        /// Frequency span
        /// </summary>
        protected override IDoubleParameter m_span
        {
            get { return NoiseFigureFunctions.GetCurrentSpan(_dataDictionary); }
        }

        /// <summary>
        /// Peak search
        /// </summary>
        /// <param name="scpiIndex">specified the marker index</param>
        /// <param name="type">peak search type</param>
        public void PeakSearch(int scpiIndex, MarkerPeakSearchType type)
        {
            // SCPI marker numbers start at 1 while the arrays are indexed from 0, so scpiIndex 1
            // maps to array slot 0.
            int mkrIndex = scpiIndex - 1;
            // A peak search turns the marker on first so that the X index write below goes
            // through; MarkerXIndexDataTouchedOrChanged ignores markers that are off.
            if (!GetMarkerState(mkrIndex))
            {
                MarkerStateDataArray[mkrIndex].Value = true;
            }

            // The marker trace is 1-based and m_resultTraceArray is 0-based.
            int traceNumber = GetMarkerTrace(mkrIndex) - 1;
            ListValue data = m_resultTraceArray[traceNumber].Value;
            // On an empty trace nothing is searched and the marker keeps its position.
            if (data.Length != 0)
            {
                int peakIndex = -1;
                int xIndex = (int)MarkerXIndexDataArray[mkrIndex].Value;
                // The search start is clamped to the trace, so an out-of-range or negative index
                // begins at the nearest end, for example index 600 on a 401-point trace starts at
                // 400.
                if (xIndex > data.Length - 1)
                    xIndex = data.Length - 1;
                if (xIndex < 0)
                    xIndex = 0;

                peakIndex = MarkerPeakSearch.FindPeakIndex((double[])data.ToArray(),
                    type, xIndex);

                // Writing the index raises MarkerXIndexDataTouchedOrChanged, which turns it into
                // an absolute frequency.
                MarkerXIndexDataArray[mkrIndex].Value = peakIndex;
            }
        }

        /// <summary>
        /// Implement peak search type specified in the PeakSearchType
        /// </summary>
        public void PeakSearch()
        {
            IEnumParameter peakSearchType = _dataDictionary.
                SafeGet<IEnumParameter>(NameStrings.PeakSearchType);

            // SelectedMarker holds the 1-based SCPI number, which is what the searches below
            // expect.
            int index = SelectedMarker.Value;

            if ((PeakSearchType)peakSearchType.Value == PeakSearchType.PeakToPeak)
            {
                PkToPkSearch(index);
            }
            else if ((PeakSearchType)peakSearchType.Value == PeakSearchType.Minimum)
            {
                PeakSearch(index, MarkerPeakSearchType.Min);
            }
            else
            {
                PeakSearch(index, MarkerPeakSearchType.Max);
            }
        }

        /// <summary>
        /// Delta marker of peak to peak search
        /// </summary>
        /// <param name="scpiIndex">the index of delta marker</param>
        public void PkToPkSearch(int scpiIndex)
        {
            int deltaMkrIndex = scpiIndex - 1;
            // The reference number is 1-based, so 1 is subtracted to get an array index.
            int refMkrIndex = MarkerRefDataArray[deltaMkrIndex].Value - 1;

            // Both markers are set to Normal before searching, so each one lands on an absolute
            // max or min and not on a position relative to the other.
            MarkerTypeDataArray[deltaMkrIndex].Value = MarkerType.Normal;
            MarkerTypeDataArray[refMkrIndex].Value = MarkerType.Normal;

            // Implement peak search for both delta marker and reference marker
            PeakSearch(scpiIndex, MarkerPeakSearchType.Max);
            // The reference gets the minimum and the delta the maximum, so the restored delta
            // reads the peak-to-peak span.
            PeakSearch(refMkrIndex + 1, MarkerPeakSearchType.Min);

            // Restore marker to delta type
            MarkerTypeDataArray[deltaMkrIndex].Value = MarkerType.Delta;
            // Setting the types to Normal also sets SelectedMarker (see MarkerTypeValueChanged),
            // so the delta marker is selected again here.
            SelectedMarker.Value = scpiIndex;
        }

        /// <summary>
        /// Get trace values at the specified marker X position in dBm
        /// </summary>
        /// <param name="markerNumber">the number is in the range from 1 to MAX_MARKER_NUM</param>
        /// <param name="traceNumber">the number of trace</param>
        /// <returns>trace value in dBm</returns>
        public double GetTraceValues(int markerNumber, int traceNumber)
        {
            int mkrIndex = markerNumber - 1;
            // Type, position and trace are read under the data lock so they cannot change part way
            // through the read.
            lock (DataObject.SyncRoot)
            {
                // normal marker
                if (GetMarkerType(mkrIndex).Equals(MarkerType.Normal))
                {
                    return GetMarkerAbsYPosition(mkrIndex, traceNumber);
                }
                // delta marker
                else if (GetMarkerType(mkrIndex).Equals(MarkerType.Delta))
                {
                    int refMkrIndex = GetMarkerReference(mkrIndex) - 1;
                    // A delta value is only given when both markers lie inside the current span;
                    // otherwise the result is NaN.
                    if (HelperFunctions.IsInTheFrequencyRange(
                        GetMarkerAbsXPosition(mkrIndex),
                        m_centerFrequency.Value,
                        m_span.Value) &&
                        HelperFunctions.IsInTheFrequencyRange(
                        GetMarkerAbsXPosition(refMkrIndex),
                        m_centerFrequency.Value,
                        m_span.Value))
                    {
                        return GetMarkerAbsYPosition(mkrIndex, traceNumber) -
                            GetMarkerAbsYPosition(refMkrIndex, traceNumber);
                    }
                    else
                    {
                        return double.NaN; //current values of trace are out of view
                    }
                }
                else
                {
                    return double.NaN; //markers are off
                }
            }
        }

        /// <summary>
        /// Get the selected trace value (used by mkr? :NUMeric command)
        /// </summary>
        /// <param name="markerNumber">the number is in the range from 1 to MAX_MARKER_NUM</param>
        /// <returns>trace (trace selected by :trace scpi command) value in dBm</returns>
        public double GetSelectedTraceValue(int markerNumber)
        {
            int mkrIndex = markerNumber - 1;
            // The marker's own trace is used here and traceNumber is ignored; delta markers follow
            // the same rules as GetTraceValues.
            return GetMarkerScpiY(mkrIndex);
        }

        protected override void InitializeEvents()
        {
            _eventConnectionManager.Add(
                m_DisplayFreqList,
                DisplayFreqListChanged);

            base.InitializeEvents();
        }

        private void DisplayFreqListChanged(object sender, EventArgs e)
        {
            // Re-raising the X change for every marker snaps each one to a point in the new
            // frequency list.
            for (int i = 0; i < MarkerXDataArray.Size; i++)
            {
                MarkerXDataTouchedOrChanged(MarkerXDataArray[i], EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get a default marker position
        /// </summary>
        /// <returns>marker X position</returns>
        protected override double MarkerDefaultPosition()
        {
            // The default position is the start frequency, or NaN when there is none.
            IFrequencyParameter fp = NoiseFigureFunctions.GetCurrentStartFrequency(_dataDictionary);
            if (fp == null)
            {
                return double.NaN;
            }
            else
            {
                return fp.Value;
            }
        }

        /// <summary>
        /// Calculate absolute marker position from the specified X index
        /// in current frequency settings
        /// </summary>
        /// <param name="markerIndex">marker index</param>
        /// <param name="xIndex">the X index</param>
        /// <returns>the results of absolute X position</returns>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            int numberSweepPoints = NoiseFigureFunctions.GetNumberSweepPoints(_dataDictionary);
            // Indexes inside the sweep read the real frequency list, so list mode gets its uneven
            // spacing; beyond the end the position is extrapolated with an even step.
            if (xIndex <= numberSweepPoints - 1)
            {
                double[] freqListY = GenerateCurrentFreqList();
                return freqListY[(int)xIndex];
            }
            else
            {
                double startFreq = NoiseFigureFunctions.GetCurrentStartFrequency(_dataDictionary).Value;
                // Example: a 3 GHz span over 301 points gives a 10 MHz step; numberSweepPoints
                // equal to 1 divides by zero.
                double freqStep = m_span.Value / (numberSweepPoints - 1);
                return startFreq + freqStep * xIndex;
            }
        }

        /// <summary>
        /// Get absolute y-position of the given marker in dBM
        /// </summary>
        /// <param name="index">marker index</param>
        /// <returns>absolute y-position of specified marker in dBm</returns>
        public override double GetMarkerAbsYPosition(int index)
        {
            // The marker trace is 1-based and is passed on as a 0-based trace index.
            int traceIndex = GetMarkerTrace(index) - 1;
            return GetMarkerAbsYPosition(index, traceIndex);
        }

        /// <summary>
        /// Get absolute y-position of the given marker in dBm
        /// </summary>
        /// <param name="index">marker index</param>
        /// <param name="traceNumber">trace number</param>
        /// <returns>absolute y-position of specified marker in dBm</returns>
        public double GetMarkerAbsYPosition(int index, int traceNumber)
        {
            ListValue tempListValue = m_resultTraceArray[traceNumber].Value;

            double mkrYValue;

            double mkrFreq = GetMarkerAbsXPosition(index);
            double mkrXindex = GetMarkerXIndex(index);
            bool rslt = HelperFunctions.IsInTheFrequencyRange(mkrFreq, m_centerFrequency.Value, m_span.Value);
            if (rslt)
            {
                // A fractional X index is rounded to the nearest trace point, and an index past
                // the trace end gives NaN.
                int arrayIndex = (int)Math.Round(mkrXindex);
                if (tempListValue.Length > 0 && tempListValue.Length > arrayIndex)
                {
                    mkrYValue = (double)(tempListValue[arrayIndex]);
                }
                else
                {
                    mkrYValue = double.NaN;
                }
            }
            else
            {
                mkrYValue = double.NaN;
            }
            return mkrYValue;
        }

        /// <summary>
        /// Get the Y-axis value of the given marker for SCPI query
        /// </summary>
        /// <param name="index">the marker index (0 to MAX_MARKER_NUM-1)</param>
        /// <returns>Y-axis value of the specified marker in dBm/V/W</returns>
        public override double GetMarkerScpiY(int index)
        {
            //normal marker
            if (GetMarkerType(index).Equals(MarkerType.Normal))
            {
                return GetMarkerAbsYPosition(index);
            }
            //delta marker
            else if (GetMarkerType(index).Equals(MarkerType.Delta))
            {
                int refMkrIndex = GetMarkerReference(index) - 1;
                if (HelperFunctions.IsInTheFrequencyRange(
                    GetMarkerAbsXPosition(index),
                    m_centerFrequency.Value,
                    m_span.Value) &&
                    HelperFunctions.IsInTheFrequencyRange(
                    GetMarkerAbsXPosition(refMkrIndex),
                    m_centerFrequency.Value,
                    m_span.Value))
                {
                    return GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refMkrIndex);
                }
                else
                {
                    return double.NaN; //current values of trace are out of view
                }
            }
            else
            {
                return double.NaN; //markers are off
            }
        }

        /// <summary>
        /// Calculates the current X-position of the specified marker 
        /// based on the current marker frequency value.
        /// </summary>
        /// <param name="index">the marker index (0 to MAX_MARKER_NUM-1)</param>
        /// <returns>double, the function returns the X position value based on the 
        /// current measurement and absolute X position of the marker.
        /// </returns>
        public override double GetMarkerXIndex(int index)
        {
            // An X index is only defined for markers that are on and have a start frequency.
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }
            IFrequencyParameter fp =
                NoiseFigureFunctions.GetCurrentStartFrequency(_dataDictionary);
            if (fp == null || double.IsNaN(fp.Value))
            {
                return double.NaN;
            }
            double[] freqListY = GenerateCurrentFreqList();
            double xIndex = 0.0;
            double mkrPos = GetMarkerAbsXPosition(index);
            double startFreq = fp.Value;
            // A marker at the start frequency keeps index 0 and skips the search. The start
            // frequency is cut to an integer before the compare.
            if (mkrPos != (int)startFreq)
            {
                // The list is sorted first, because list mode can hold frequencies in any order
                // and the scan needs them rising.
                Array.Sort(freqListY);
                for (int i = 0; i < freqListY.Length - 1; i++)
                {
                    // A frequency between two points maps to the lower one, for example 1.5 GHz in
                    // {1, 2, 3} GHz gives index 0.
                    if ((mkrPos >= freqListY[i]) && (mkrPos < freqListY[i + 1]))
                    {
                        xIndex = i;
                        break;
                    }
                }
                // The last point has no upper neighbour in the loop, so an exact match gets the
                // last index here.
                if (mkrPos == freqListY[freqListY.Length - 1])
                {
                    xIndex = freqListY.Length - 1;
                }
                else if (mkrPos > freqListY[freqListY.Length - 1])
                {
                    // Past the last point the index is extrapolated from an even step, matching
                    // MarkerAbsXFromXIndex.
                    int numPts = NoiseFigureFunctions.GetNumberSweepPoints(_dataDictionary);
                    double freqStep = m_span.Value / (numPts - 1);
                    // A marker below the first point keeps index 0.
                    xIndex = Math.Round((mkrPos - startFreq) / freqStep);
                }
            }
            return xIndex;
        }

        /// <summary>
        /// Marker x value changed
        /// </summary>
        /// <param name="sender">marker x parameter</param>
        /// <param name="args">event arguments</param>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            int mkrIndex = MarkerXDataArray.FindIndex(sender);
            if (GetMarkerState(mkrIndex))
            {
                double newValue;
                if (GetMarkerType(mkrIndex).Equals(MarkerType.Delta))
                {
                    int refIndex = GetMarkerReference(mkrIndex) - 1;

                    //refMkr should always be ON (set mkrRef is turning the refMkr ON)
                    if (!MarkerStateDataArray[refIndex].Value)
                    {
                        MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                    }

                    // A NaN delta offset becomes 0, which puts the delta marker on its reference.
                    if (double.IsNaN(MarkerXDataArray[mkrIndex].Value))
                    {
                        MarkerXDataArray[mkrIndex].Value = 0;
                    }

                    double refMarkerX = GetMarkerAbsXPosition(refIndex);
                    // This may rewrite MarkerXDataArray to the nearest measured point, so the
                    // value is read again below instead of kept from before.
                    CheckAndAdjustMarkerXFreq(true, mkrIndex, refMarkerX,
                        MarkerXDataArray[mkrIndex].Value);
                    // For delta markers the parameter holds an offset from the reference, so the
                    // absolute X is the reference plus the offset.
                    newValue = refMarkerX + MarkerXDataArray[mkrIndex].Value;
                }
                else //normal markers
                {
                    CheckAndAdjustMarkerXFreq(false, mkrIndex, 0, MarkerXDataArray[mkrIndex].Value);
                    newValue = MarkerXDataArray[mkrIndex].Value;
                }

                SetMarkerAbsXPosition(mkrIndex, newValue);
            }
        }

        /// <summary>
        /// Marker x index value changed
        /// </summary>
        /// <param name="sender">marker x index parameter</param> 
        /// <param name="args">event arguments</param>
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            int mkrIndex = MarkerXIndexDataArray.FindIndex(sender);

            // DO NOT do anything if the marker function is off
            if (GetMarkerState(mkrIndex) && !double.IsNaN(MarkerXIndexDataArray[mkrIndex].Value))
            {
                // A fractional index is cut to an integer before being converted to a frequency.
                double mkrXPosition = MarkerAbsXFromXIndex(
                    mkrIndex,
                    (int)(MarkerXIndexDataArray[mkrIndex].Value));

                if (!double.IsNaN(mkrXPosition))
                {
                    SetMarkerAbsXPosition(mkrIndex, mkrXPosition);
                }
            }
        }

        /// <summary>
        /// Avoid set marker on the point which frequency point is not measured
        /// </summary>
        private void CheckAndAdjustMarkerXFreq(bool isDeltaMarker, int index, double refMarkerX, double value)
        {
            double[] freqListY = GenerateCurrentFreqList();
            bool isFreqPtMeasured = false;
            int closetLeft = -1;
            //calculate actual x position from delta marker.
            if (isDeltaMarker)
            {
                value = refMarkerX + value;
            }

            // The scan expects the list in rising order and stops at the first point above the
            // value; the list is not sorted here.
            for (int i = 0; i < freqListY.Length; i++)
            {
                if (freqListY[i] > value)
                {
                    break;
                }
                else if (freqListY[i] == value)
                {
                    isFreqPtMeasured = true;
                    break;
                }
                else
                {
                    closetLeft = i;
                }
            }

            if (!isFreqPtMeasured)
            {
                // A value below the first point or above the last is left as is.
                if (closetLeft == -1 || closetLeft == freqListY.Length - 1)
                {
                    return;// The markers are out of frequency list edge. Do not need to adjust now
                }
                double adjustedX = freqListY[closetLeft];
                if (isDeltaMarker)
                {
                    adjustedX -= refMarkerX;
                }
                // This write raises MarkerXDataTouchedOrChanged again, and that pass finds an
                // exact match, so it stops.
                MarkerXDataArray[index].Value = adjustedX;
                int markerNum = index + 1;
                _messageService.PostAdvisoryMsg("Frequency point not measured. Marker" + markerNum + " is set to " + adjustedX + " Hz.");
            }
        }

        /// <summary>
        /// Marker type value changed
        /// </summary>
        /// <param name="sender">marker type parameter</param>
        /// <param name="args">event arguments</param>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            int mkrIndex = MarkerTypeDataArray.FindIndex(sender);
            if (MarkerTypeDataArray[mkrIndex].Value.Equals(MarkerType.Off))
            {
                // Turning a type on also selects that marker.
                MarkerStateDataArray[mkrIndex].Value = false;
            }
            else if (MarkerTypeDataArray[mkrIndex].Value.Equals(MarkerType.Normal))
            {
                MarkerStateDataArray[mkrIndex].Value = true;
                MarkerXDataArray[mkrIndex].DisplayName = "Marker " + (mkrIndex + 1);
                SelectedMarker.Value = mkrIndex + 1;
            }
            else if (MarkerTypeDataArray[mkrIndex].Value.Equals(MarkerType.Delta))
            {
                MarkerStateDataArray[mkrIndex].Value = true;
                MarkerXDataArray[mkrIndex].DisplayName = "Marker " + (mkrIndex + 1) + " " + NFUnicode.Delta;
                int refIndex = GetMarkerReference(mkrIndex) - 1;

                //We need provide a reference marker always.
                if (!MarkerStateDataArray[refIndex].Value)
                {
                    MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                    MarkerStateDataArray[refIndex].Value = true;
                    MarkerTraceDataArray[refIndex].Value = MarkerTraceDataArray[mkrIndex].Value;

                    //Keep the reference marker next to the delta marker instead of
                    //leaving it at the default position.
                    if (GetMarkerAbsXPosition(refIndex) == MarkerDefaultPosition())
                    {
                        SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(mkrIndex), true);
                    }
                }
                SelectedMarker.Value = mkrIndex + 1;
            }
        }

        /// <summary>
        /// Marker state value changed
        /// </summary>
        /// <param name="sender">marker state parameter</param>
        /// <param name="args">event arguments</param>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            base.MarkerStateValueChanged(sender, args);

            int mkrIndex = MarkerStateDataArray.FindIndex(sender);
            // Continuous peak search follows the selected marker, so it is switched off when that
            // marker is turned off.
            if (mkrIndex == GetSelectedMarker() - 1 && !GetMarkerState(mkrIndex) &&
                m_ContPeakSearch.Value)
            {
                m_ContPeakSearch.Value = false;
            }
        }

        /// <summary>
        /// Builds the list of measured frequencies for the current frequency mode; in list mode the
        /// array holds the list values and may differ from the sweep point count.
        /// </summary>
        private double[] GenerateCurrentFreqList()
        {
            int mNumFreqPts = NoiseFigureFunctions.GetNumberSweepPoints(_dataDictionary);
            double[] freqListY = new double[mNumFreqPts];
            NoiseFigureEnums.FreqMode freqMode = _dataDictionary.SafeGetValue<NoiseFigureEnums.FreqMode>(NameStrings.FrequencyMode); ;

            switch (freqMode)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                    double mStart = NoiseFigureFunctions.GetCurrentStartFrequency(_dataDictionary).Value;
                    double mSpan = m_span.Value;
                    // Example: start 10 MHz, span 90 MHz, 10 points gives a 10 MHz step, so the
                    // points run 10 to 100 MHz.
                    double freqStep = mSpan / (mNumFreqPts - 1);

                    //generate frequency sweep list
                    for (int i = 0; i < mNumFreqPts; i++)
                    {
                        freqListY[i] = mStart + freqStep * i;
                    }
                    break;

                case NoiseFigureEnums.FreqMode.List:
                    freqListY = (double[])NoiseFigureFunctions.GetCurrentFrequencyList(_dataDictionary).Value.ToArray();
                    break;

                case NoiseFigureEnums.FreqMode.Fixed:
                // Fixed mode and any unknown mode fill only slot 0 and leave the other points at
                // 0.
                default:
                    freqListY[0] = NoiseFigureFunctions.GetCurrentFixedFrequency(_dataDictionary).Value;
                    break;
            }
            return freqListY;
        }

        /// <summary>
        /// Put the specific marker to the location of the maximum amplitude value
        /// current associated with. It will automatically turn the marker on. If peak
        /// search is performed on a delta marker, then the absolute value of
        /// difference between the delta marker and the reference marker will
        /// be calculated.
        /// </summary>
        /// <param name="scpiMarkerIndex">The Index of Marker, range from 1 to 4</param>
        public void MarkerMaxPeakSearch(int scpiMarkerIndex)
        {
            PeakSearch(scpiMarkerIndex, MarkerPeakSearchType.Max);
        }

        /// <summary>
        /// Put the specific marker to the location of the minimum amplitude value
        /// current associated with. It will automatically turn the marker on. If peak
        /// search is performed on a delta marker, then the absolute value of
        /// difference between the delta marker and the reference marker will
        /// be calculated.
        /// </summary>
        /// <param name="scpiMarkerIndex">The Index of Marker, range from 1 to 4</param>
        public void MarkerMinPeakSearch(int scpiMarkerIndex)
        {
            PeakSearch(scpiMarkerIndex, MarkerPeakSearchType.Min);
        }

        /// <summary>
        /// Search for the next local maximum trace point to the right of
        /// the current marker position on same traces that current marker associated with.
        /// It will automatically turn the marker on. If peak search is performed on
        /// a delta marker, it will calculate the absolute value of
        /// difference between the delta marker and the reference marker.
        /// </summary>
        /// <param name="scpiMarkerIndex">The Index of Marker, range from 1 to 4</param>
        public void MarkerNextPeakSearch(int scpiMarkerIndex)
        {
            PeakSearch(scpiMarkerIndex, MarkerPeakSearchType.NextHigh);
        }

        /// <summary>
        /// Search for the next local maximum trace point to the left of
        /// the current marker position on same traces that current marker associated with.
        /// It will automatically turn the marker on. If peak search is performed on
        /// a delta marker, it will calculate the absolute value of
        /// difference between the delta marker and the reference marker.
        /// </summary>
        /// <param name="scpiMarkerIndex">The Index of Marker, range from 1 to 4</param>
        public void MarkerNextPeakLeftSearch(int scpiMarkerIndex)
        {
            PeakSearch(scpiMarkerIndex, MarkerPeakSearchType.NextLeft);
        }

        /// <summary>
        /// Search for the next local maximum trace point to the right of
        /// the current marker position on same traces that current marker associated with.
        /// It will automatically turn the marker on. If peak search is performed on
        /// a delta marker, it will calculate the absolute value of
        /// difference between the delta marker and the reference marker.
        /// </summary>
        /// <param name="scpiMarkerIndex">The Index of Marker, range from 1 to 4</param>
        public void MarkerNextPeakRightSearch(int scpiMarkerIndex)
        {
            PeakSearch(scpiMarkerIndex, MarkerPeakSearchType.NextRight);
        }
    }
}
