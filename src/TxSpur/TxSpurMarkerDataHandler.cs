/*
 * Handles markers for the TxSpur measurement, whose results are four frequency regions with their
 * own traces. Marker frequencies are mapped to trace points using the per-region start and stop
 * lists. In the result trace array, a region's entries start at region*2+4 and the marker's trace
 * number is added. Y values and peak searches look across all regions, while X index, default
 * position and index-to-frequency conversion use the region chosen by ViewSelection. Delta markers
 * report values relative to a 1-based reference marker, and MaxSearch and MinSearch move a marker
 * to the extreme point found in any non-empty region.
 */
using System;
using BriroDor.InstInterfaces;       
using Keysight.SA.Data;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.TxSpur
{
    public class TxSpurMarkerDataHandler : MarkerDataHandlerBase
    {
        #region Members

        protected IListParameterArray m_resultTraceArray;
        protected IEnumParameter m_viewSelection;
        protected IListParameter m_startFreqList;
        protected IListParameter m_stopFreqList;
        private const int InvalidPeakIndex = -1;

        #endregion

        public TxSpurMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }

        /// <summary>
        /// Base initialization runs first, then the trace array, view selection and region
        /// frequency lists are looked up by name.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_resultTraceArray = _dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
            m_viewSelection = _dataDictionary.SafeGet<IEnumParameter>("ViewSelection");
            m_startFreqList = _dataDictionary.SafeGet<IListParameter>("SetupSpurStartFreqList");
            m_stopFreqList = _dataDictionary.SafeGet<IListParameter>("SetupSpurStopFreqList");
        } 

        #region Overrides of MarkerDataHandlerBase

        /// <summary>
        /// Returns NaN when the marker is off or its frequency lies in no enabled region. Otherwise
        /// it reads the trace of the region that contains the marker, not the viewed region.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (!GetMarkerState(index))
                return double.NaN;

            ListValue startList = m_startFreqList.Value;
            ListValue stopList = m_stopFreqList.Value;
            double xPos = GetMarkerAbsXPosition(index);

            int region = FindContainRegion(startList, stopList, xPos);
            if (region >= 0)
            {
                double value = GetTraceYValue(
                    m_resultTraceArray[GetResultTraceIndex(region, index)].Value,
                    startList[region], stopList[region], xPos);
                return value;
            }
            return double.NaN;
        }

        /// <summary>
        /// Skips regions where start equals stop, which is how disabled regions are stored. The
        /// first region whose closed range holds xPos wins, so a frequency shared by two adjacent
        /// regions goes to the lower index.
        /// </summary>
        private int FindContainRegion(ListValue startList, ListValue stopList, double xPos)
        {
            for (int i = 0; i < startList.Length; ++i)
            {
                double start = startList[i];
                double stop = stopList[i];
                if (start == stop)
                    continue;
                if (start <= xPos && xPos <= stop)
                    return i;
            }
            return -1;
        }

        private double GetTraceYValue(ListValue trace, double startFreq, double stopFreq, double xPos)
        {
            double span = stopFreq - startFreq;
            if (span == 0 || xPos < startFreq || xPos > stopFreq)
                return double.NaN;

            // Maps a frequency to the nearest trace point. With 1001 points over 925 to 928.2 MHz,
            // 926.6 MHz gives round(1000 * 1.6e6 / 3.2e6) = 500.
            int peakIndex = (int)Math.Round((trace.Length - 1) * (xPos - startFreq) / span);
            return trace[peakIndex];
        }

        /// <summary>
        /// Normal markers report their own level. Delta markers report their level minus the
        /// reference marker's level, which is NaN if either is NaN. Any other marker type gives
        /// NaN.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Normal))
                return GetMarkerAbsYPosition(index);

            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta))
            {
                // References are 1-based, so one is subtracted to get the marker index.
                int refIndex = GetMarkerReference(index) - 1;
                double delta = GetMarkerAbsYPosition(index);
                double reference = GetMarkerAbsYPosition(refIndex);
                if (Double.IsNaN(delta) || Double.IsNaN(reference))
                    return double.NaN;
                return delta - reference;
            }

            return double.NaN;
        }

        /// <summary>
        /// Unlike the Y value, every non-Normal marker type is reported as a frequency difference
        /// from its reference marker.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal)
                return GetMarkerAbsXPosition(index);

            int refIndex = GetMarkerReference(index) - 1;
            return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
        }

        /// <summary>
        /// Gives a fractional point index within the viewed region's trace, or NaN outside it. For
        /// 925 to 928.2 MHz with 1001 points the spacing is 3200 Hz, so 926.6 MHz gives 500.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
                return double.NaN;

            double traceLength = m_resultTraceArray[GetResultTraceIndex(index)].Value.Length;
            double startFreq = GetStartFreq();
            double stopFreq = GetStopFreq();
            double pointSpacing = (stopFreq - startFreq) / (traceLength - 1);
            double indexValue = (GetMarkerAbsXPosition(index) - startFreq) / pointSpacing;

            if (indexValue > traceLength - 1 || indexValue < 0)
                return double.NaN;

            return indexValue;
        }

        /// <summary>
        /// A new marker is placed at the center of the viewed region.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            double start = GetStartFreq();
            double stop = GetStopFreq();
            return (start + stop) / 2;
        }

        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            return TraceAbsXFromIndex(GetRegionNum(), markerIndex, xIndex);
        }

        #endregion

        #region Local Method

        /// <summary>
        /// Inverse of the point mapping: frequency = start + index * (span / (points - 1)).
        /// </summary>
        private double TraceAbsXFromIndex(int region, int markerIndex, double xIndex)
        {
            double startFreq = GetStartFreq(region);
            double stopFreq = GetStopFreq(region);
            double pointSpacing = (stopFreq - startFreq) / (GetResultTrace(region, markerIndex).Length - 1);
            return startFreq + pointSpacing * xIndex;
        }

        private double GetSpan(int region)
        {
            return GetStopFreq(region) - GetStartFreq(region);
        }

        /// <summary>
        /// A span smaller in magnitude than double.Epsilon means start and stop are equal, which is
        /// how disabled regions are stored.
        /// </summary>
        private bool IsZeroSpan(int region)
        {
            return Math.Abs(GetSpan(region)) < double.Epsilon;
        }

        private double GetStartFreq()
        {
            return GetStartFreq(GetRegionNum());
        }

        private double GetStartFreq(int region)
        {
            return m_startFreqList.Value[region];
        }

        private double GetStopFreq()
        {
            return GetStopFreq(GetRegionNum());
        }

        private double GetStopFreq(int region)
        {
            return m_stopFreqList.Value[region];
        }

        /// <summary>
        /// Maps the view selection to a region 0 to 3, and any other value falls back to region 0.
        /// </summary>
        private int GetRegionNum()
        {
            int region = 0;
            switch ((ViewSelect)m_viewSelection.Value)
            {
                case ViewSelect.Lowest:
                    region = 0;
                    break;
                case ViewSelect.LowerAdj:
                    region = 1;
                    break;
                case ViewSelect.UpperAdj:
                    region = 2;
                    break;
                case ViewSelect.Highest:
                    region = 3;
                    break;
            }
            return region;
        }

        private ListValue GetResultTrace(int region, int markerIndex)
        {
            return m_resultTraceArray[GetResultTraceIndex(region, markerIndex)].Value;
        }

        private int GetResultTraceIndex(int markerIndex)
        {
            return GetResultTraceIndex(GetRegionNum(), markerIndex);
        }

        private int GetResultTraceIndex(int region, int markerIndex)
        {
            // For example, region 2 and marker trace 1 give entry 2*2 + 4 + 1 = 9.
            return region * 2 + 4 + GetMarkerTrace(markerIndex);
        }

        /// <summary>
        /// Turns the marker on, finds each non-empty region's extreme point and picks the region
        /// with the overall highest or lowest value.
        /// </summary>
        private double FindPeakPositionInAllSegments(int markerIndex, bool isMaxSearch)
        {
            if (MarkerStateDataArray[markerIndex].Value == false)
                MarkerStateDataArray[markerIndex].Value = true;

            double[] peak = new double[4];
            int[] peakIndex = new int[4];

            // Both arrays are filled with sentinels, so skipped regions keep a value that loses to
            // any real sample and an index of -1.
            double peakVal = isMaxSearch ? double.MinValue : double.MaxValue;
            MathUtilities.Memset(peak, peakVal, peak.Length, 0);
            MathUtilities.Memset(peakIndex, InvalidPeakIndex, peakIndex.Length, 0);

            for (int r = 0; r < 4; ++r)
            {
                if (IsZeroSpan(r)) continue;

                ListValue trace = GetResultTrace(r, markerIndex);
                int index = FindPeakIndex(trace, isMaxSearch);
                if (index != InvalidPeakIndex)
                {
                    peakIndex[r] = index;
                    peak[r] = trace[index];
                }
            }
            int maxRegion = isMaxSearch ? MathUtilities.MaxIndex(peak) : MathUtilities.MinIndex(peak);
            // If every region was skipped, the chosen region still has index -1 and the result is
            // NaN.
            if (peakIndex[maxRegion] >= 0)
                return TraceAbsXFromIndex(maxRegion, markerIndex, peakIndex[maxRegion]);
            return double.NaN;
        }

        private int FindPeakIndex(ListValue trace, bool isMaxSearch)
        {
            if (trace.Length == 0)
                return InvalidPeakIndex;

            return isMaxSearch ? MathUtilities.MaxIndex(trace) : MathUtilities.MinIndex(trace);
        } 

        #endregion

        #region Public Method

        /// <summary>
        /// scpiIndex is 1-based. The marker moves to the frequency of the highest sample only if
        /// some region produced a peak.
        /// </summary>
        public void MaxSearch(int scpiIndex)
        {
            int index = scpiIndex - 1;
            double xPos = FindPeakPositionInAllSegments(index, true);
            if (!Double.IsNaN(xPos))
                SetMarkerAbsXPosition(index, xPos);
        }

        /// <summary>
        /// Same as MaxSearch, but for the lowest sample across the regions.
        /// </summary>
        public void MinSearch(int scpiIndex)
        {
            int index = scpiIndex - 1;
            double xPos = FindPeakPositionInAllSegments(index, false);
            if (!Double.IsNaN(xPos))
                SetMarkerAbsXPosition(index, xPos);
        } 

        #endregion
    }
}
