/*
 * Manages the markers of a frequency-scan measurement: it turns marker frequencies into trace
 * bucket indexes and amplitudes, looks up the RBW of the range a marker falls in, runs marker peak
 * searches and the peak-table search, and keeps marker type, state, reference and X parameters
 * consistent when any of them changes. InitializeDataObjects must run before the search and
 * position methods, because it fetches the spectrum, trace-X and decimated arrays they read. Peak
 * searches share m_pkList: FindFullTracePeaks and FindSubrangeMaxima fill it, FindPeaksOnFullTrace
 * copies it into m_peakYVal and m_peakYIndex, and the marker commands and ExecuteSearch read those
 * lists. The field named array is a scratch list used by both UpdateTraceActiveLimitNum and
 * FindSubrangeMaxima, and each clears it after use. After marker X, index or state changes,
 * CoupleSelectedMarkerToCF can push the selected marker's frequency into the center frequency.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Builds on MarkerDataHandlerBase, which supplies the per-marker parameter arrays, the data
    /// dictionary and the event connection manager that the overrides here use.
    /// </summary>
    public class FreqScanMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Comes from an "as" cast in the constructor, so it is null when the measurement passed in
        /// is not a FreqScanMeasurement; nearly every search and RBW method dereferences it.
        /// </summary>
        private FreqScanMeasurement m_freqScanMeas;
        private ISAResourceManager m_resources;
        private IMessageService m_msgService;

        /// <summary>
        /// When true, changes to the selected marker are copied into m_centFreqUI by
        /// CoupleSelectedMarkerToCF.
        /// </summary>
        private IBooleanParameter m_coupleMetersToMarker;
        private IFrequencyParameter m_centFreqUI;
        private IBooleanParameter m_selectedFreqMatchMeters;
        /// <summary>
        /// Created here rather than fetched from the dictionary; one entry per trace holding the
        /// numbers of the limit lines that are on for that trace, refreshed by
        /// UpdateTraceActiveLimitNum before each use.
        /// </summary>
        private IListParameterArray m_traceLimitNum;

        /// <summary>
        /// The full-resolution amplitude arrays, one per trace, indexed by the same bucket index
        /// that MarkerXIndexDataArray holds.
        /// </summary>
        private SAListParameterArray<float> m_fullSpectrum;
        private SAListParameterArray<float> m_maxDecSpectrum;
        private SAListParameter<double> m_fullTraceX;
        private SAListParameterArray<double> m_maxDecTraceX;
        private SAListParameterArray<int> m_maxDecTraceXIndex;
        private SAListParameter<int> m_maxDecTraceXGroupLastIndex;

        private IFrequencyParameter m_startFreq;
        private IFrequencyParameter m_stopFreq;
        private IBooleanParameterArray m_limitMarginState;

        /// <summary>
        /// Parallel lists rebuilt by FindPeaksOnFullTrace from m_pkList: entry i holds the Y value
        /// and the trace index of the same peak, in m_pkList's sort order.
        /// </summary>
        private ArrayList m_peakYVal = new ArrayList();
        private ArrayList m_peakYIndex = new ArrayList();
        /// <summary>
        /// Output of FindFullTracePeaks and FindSubrangeMaxima; each call clears it first, so it
        /// only reflects the most recent search.
        /// </summary>
        private ArrayList m_pkList = new ArrayList();
        /// <summary>
        /// Scratch list reused by UpdateTraceActiveLimitNum and FindSubrangeMaxima; both clear it
        /// once done so the next user starts empty.
        /// </summary>
        private ArrayList array = new ArrayList();

        /// <summary>
        /// Only stores the measurement and fetches services; the data dictionary lookups wait for
        /// InitializeDataObjects.
        /// </summary>
        public FreqScanMarkerDataHandler(IMeasurement theMeas, IDataDictionary dic)
            : base(MarkerStateFactory.c_NumberOfMarkers, dic)
        {
            m_freqScanMeas = theMeas as FreqScanMeasurement;

            ISAResourceManagerFactory resourceMngFactory =
                 InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // The "EMIReceiver" resource manager supplies the localized text for the no-peak-found
            // errors posted by the search commands.
            m_resources = resourceMngFactory.GetResourceManager("EMIReceiver");
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Fetches every parameter the handler reads and wires the center-frequency coupling
        /// events, so it must run before any marker search or position query.
        /// </summary>
        public void InitializeDataObjects()
        {
            m_coupleMetersToMarker = _dataDictionary.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Marker");
            m_centFreqUI = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_selectedFreqMatchMeters = _dataDictionary.SafeGet<IBooleanParameter>("Selected Freq Match Meters");

            // Both the coupling switch and a change of selected marker re-run the coupling, so the
            // center frequency follows whichever marker becomes selected.
            _eventConnectionManager.Add(m_coupleMetersToMarker, new EventHandler(OnCoupleMetersToMarkerChanged));
            _eventConnectionManager.Add(SelectedMarker, new EventHandler(OnCoupleMetersToMarkerChanged));

            // Sized to one entry per trace, each starting as an empty integer list, so a trace
            // with no active limits reads as length zero in ExecuteSearch.
            m_traceLimitNum = new ListParameterArray();
            m_traceLimitNum.Size = FreqScanMeasurement.TRACE_NUM;
            m_traceLimitNum.DefaultValue = new ListValue(new int[0]);

            m_fullSpectrum = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.SpectrumTraceArray);
            m_fullTraceX = _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            m_maxDecSpectrum = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.MaxDecimatedSpectrum);
            m_maxDecTraceX = _dataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.MaxDecimatedTraceX);
            m_maxDecTraceXIndex = _dataDictionary.SafeGet<SAListParameterArray<int>>(NameStrings.MaxDecimatedTraceXIndex);
            m_maxDecTraceXGroupLastIndex = _dataDictionary.SafeGet<SAListParameter<int>>(NameStrings.MaxDecimatedTraceXGroupLastIndex);

            m_startFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Start Frequency");
            m_stopFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_limitMarginState = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState");
        }
        
        /// <summary>
        /// Converts the marker's absolute X (NaN when the marker is off) into a trace bucket index
        /// through GetMarkerAbsXIndex, which clamps values the bucket lookup cannot place.
        /// </summary>
        public int GetMarkerAbsXArrayIndex(int index)
        {
            return GetMarkerAbsXIndex(index, GetMarkerAbsXPosition(index));
        }

        /// <summary>
        /// Finds which measurement range the marker's X index falls in by walking RangeAccPoints,
        /// the accumulated start point of each range, and returns the RBW of the range before the
        /// first boundary above the index. Example: points {0, 100, 250}, rbw {a, b, c}; index 150
        /// fails 150&lt;0 and 150&lt;100, passes 150&lt;250 at i=2, and returns rbw[1] = b; index
        /// 300 passes none and gets the last entry, c.
        /// </summary>
        public double GetMarkerAbsXArrayRbw(int index)
        {
            int idx = (int)MarkerXIndexDataArray[index].Value;
            double[] rbw = m_freqScanMeas.ResultTraceHolder.RangeRBW;
            int[] points = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;
            for (int i = 0; i < points.Length; i++)
            {
                if (idx < points[i] && idx != 0)
                {
                    return rbw[i - 1]; ;
                }
            }
            return rbw[points.Length - 1];
        }

        /// <summary>
        /// Same range lookup as GetMarkerAbsXArrayRbw but returns from the RangeRBWX array, which
        /// shares the RangeAccPoints boundaries.
        /// </summary>
        public double GetMarkerAbsXArrayRbwx(int index)
        {
            int idx = (int)MarkerXIndexDataArray[index].Value;
            double[] rbw = m_freqScanMeas.ResultTraceHolder.RangeRBWX;
            int[] points = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;
            for (int i = 0; i < points.Length; i++)
            {
                if (idx < points[i] && idx != 0)
                {
                    return rbw[i - 1]; ;
                }
            }
            return rbw[points.Length - 1];
        }

        /// <summary>
        /// Returns the first trace X value, or 0 when the trace has no points;
        /// MarkerDefaultPosition uses it as the low end of its midpoint.
        /// </summary>
        public double GetTraceXStartValue(int index)
        {
            if (m_fullTraceX.Value.Length > 0)
            {
                return (double)m_fullTraceX.Value[0];
            }

            return 0;
        }

        /// <summary>
        /// Returns the last trace X value, or 0 when the trace is empty.
        /// </summary>
        public double GetTraceXStopValue(int index)
        {
            int traceLength = m_fullTraceX.Value.Length;
            if (m_fullTraceX.Value.Length > 0)
            {
                return (double)m_fullTraceX.Value[traceLength - 1];
            }

            return 0;
        }

        #region Marker Search

        public delegate void PeakSearchDelegate(int markerNum);

        /// <summary>
        /// Takes a one-based SCPI marker number, turns the marker on if needed, then places it by
        /// the PeakSearchCriteria setting: the highest decimated point for AllTraces, otherwise the
        /// first peak after sorting the full-trace peaks by Y.
        /// </summary>
        public void MarkerMax(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            IEnumParameter peakSearchCriteria = _dataDictionary.SafeGet<IEnumParameter>("PeakSearchCriteria");
            // AllTraces searches the max-decimated spectrum and maps the winning point back to a
            // full-trace index, so no peak list is built on this path.
            if ((PeakSearchCriteria)peakSearchCriteria.Value == PeakSearchCriteria.AllTraces)
            {
                MarkerXIndexDataArray[index].Value = (double)FindDecimatedMax(index);
            }
            else
            {
                // Sorting by Y makes entry 0 the peak MarkerMax takes; if the window lies beyond
                // the trace, the list stays empty and the error below is posted with the marker
                // left where it was.
                FindPeaksOnFullTrace(index, true);
                if (m_pkList.Count == 0)
                {
                    m_msgService.PostErrorMsg(
                            ScpiStatusNumber.EXECUTION_ERROR_NONSPECIFIC,
                            m_resources.GetMessage("EMIReceiver.NoPeakFound"));
                    return;
                }

                MarkerXIndexDataArray[index].Value = ((PSXYPair)m_pkList[0]).Index;
            }
        }

        /// <summary>
        /// Moves the marker to the peak whose amplitude is the largest one still strictly below the
        /// amplitude of the peak the marker sits on. Example: peak Y values {-10, -20, -15} with
        /// the marker on the -10 peak; -20 and -15 are both lower, -15 is the larger of the two, so
        /// the marker moves to that peak's index.
        /// </summary>
        public void MarkerNextLower(int scpiIndex)
        {
            int index = scpiIndex - 1;

            FindPeaksOnFullTrace(index, true);

            // The value used here is the marker's bucket index, not an amplitude; it is matched
            // against the stored peak indexes to find which peak the marker is on.
            double ampl = GetMarkerAbsXArrayIndex(index);
            if (Double.IsNaN(ampl))
            {
                return;
            }

            // Pos stays -1 when the marker's index is not one of the peak indexes, which leaves
            // valid false and ends in the no-peak error.
            double Pos = m_peakYIndex.IndexOf(ampl);

            bool valid = false;

            // Starting max at Double.MinValue lets any lower peak win the first comparison; Pos is
            // reused to hold the chosen peak's trace index instead of a list position.
            if (m_pkList.Count != 0 && Pos != -1)
            {
                double refAmpl = (double)m_peakYVal[(int)Pos];
                double max = Double.MinValue;
                for (int i = 0; i < m_peakYVal.Count; i++)
                {
                    if (((double)m_peakYVal[i] < refAmpl) && ((double)m_peakYVal[i] > max))
                    {
                        max = (double)m_peakYVal[i];

                        Pos = (double)m_peakYIndex[i];

                        valid = true;
                    }
                }
            }

            // The move happens only if a lower peak was found; otherwise the marker stays and an
            // execution error is posted.
            if (m_peakYIndex.Contains(Pos) && valid)
            {
                MarkerXIndexDataArray[index].Value = Pos;
            }
            else
            {
                m_msgService.PostErrorMsg(
                       ScpiStatusNumber.EXECUTION_ERROR_NONSPECIFIC,
                       m_resources.GetMessage("EMIReceiver.NoPeakFound"));
            }
        }

        /// <summary>
        /// Peaks are sorted by X here, and the marker moves to the list neighbor at position Pos-1
        /// of the peak it sits on. Example: sorted indexes [a0, a1, a2] with the marker on a1 moves
        /// it to a0; on a0 there is no position -1, so the error is posted.
        /// </summary>
        public void MarkerNextRight(int scpiIndex)
        {
            int index = scpiIndex - 1;

            // Sorting by X makes neighboring list positions neighboring peaks in frequency, which
            // the Pos-1 step relies on.
            FindPeaksOnFullTrace(index, false);
            double ampl = GetMarkerAbsXArrayIndex(index);

            if (Double.IsNaN(ampl))
            {
                return;
            }

            // Finds the marker's list position among the peak indexes; -1 sends the search to the
            // fallback branch below.
            double Pos = m_peakYIndex.IndexOf(ampl);

            bool valid = false;

            // The bounds test rejects the first list position, which has no neighbor at Pos-1.
            if (m_pkList.Count != 0 && Pos != -1)
            {
                if (((int)Pos - 1 < m_peakYVal.Count) && ((int)Pos - 1 > -1))
                {
                    int thePos = (int)Pos - 1;
                    Pos = (double)m_peakYIndex[thePos];
                    valid = true;
                }
            }
            else
            {
                // When the marker is not on a peak, the loop keeps the last list position whose
                // peak index exceeds the marker's index and moves there.
                int temp = -1;
                for (int i = 0; i < m_peakYIndex.Count; i++)
                {
                    if ((double)m_peakYIndex[i] > ampl)
                    {
                        temp = i;
                    }
                }

                // temp stays -1 when no peak index exceeds the marker's, so nothing is chosen and
                // the error path runs.
                if ((temp != -1) && (temp < m_peakYVal.Count) && (temp > -1))
                {
                    int thePos = temp;
                    Pos = (double)m_peakYIndex[thePos];
                    valid = true;
                }
            }

            if (m_peakYIndex.Contains(Pos) && valid)
            {
                MarkerXIndexDataArray[index].Value = Pos;
            }
            else
            {
                m_msgService.PostErrorMsg(
                       ScpiStatusNumber.EXECUTION_ERROR_NONSPECIFIC,
                       m_resources.GetMessage("EMIReceiver.NoPeakFound"));
            }
        }

        /// <summary>
        /// Mirror of MarkerNextRight: the marker moves to the list neighbor at position Pos+1 of
        /// the peak it sits on, using the same X-sorted peak list.
        /// </summary>
        public void MarkerNextLeft(int scpiIndex)
        {
            int index = scpiIndex - 1;

            FindPeaksOnFullTrace(index, false);

            double ampl = GetMarkerAbsXArrayIndex(index);

            if (Double.IsNaN(ampl))
            {
                return;
            }

            // A marker on the last list position has no Pos+1 neighbor, so the bounds test below
            // leaves valid false and the error is posted.
            double Pos = m_peakYIndex.IndexOf(ampl);

            bool valid = false;

            if (m_pkList.Count != 0 && Pos != -1)
            {
                if (((int)Pos + 1 < m_peakYVal.Count) && ((int)Pos + 1 > -1))
                {
                    int thePos = (int)Pos + 1;
                    Pos = (double)m_peakYIndex[thePos];
                    valid = true;
                }
            }
            else
            {
                // When the marker is not on a peak, this finds the last list position whose peak
                // index exceeds the marker's index and then steps one further, to temp+1.
                int temp = -1;
                for (int i = 0; i < m_peakYIndex.Count; i++)
                {
                    if ((double)m_peakYIndex[i] > ampl)
                    {
                        temp = i;
                    }
                }

                // temp+1 must still be inside the list, so if the last qualifying peak is the
                // final entry nothing moves.
                if ((temp != -1) && ((temp + 1) < m_peakYVal.Count) && ((temp + 1) > -1))
                {
                    int thePos = temp + 1;
                    Pos = (double)m_peakYIndex[thePos];
                    valid = true;
                }
            }

            if (m_peakYIndex.Contains(Pos) && valid)
            {
                MarkerXIndexDataArray[index].Value = Pos;
            }
            else
            {
                m_msgService.PostErrorMsg(
                       ScpiStatusNumber.EXECUTION_ERROR_NONSPECIFIC,
                       m_resources.GetMessage("EMIReceiver.NoPeakFound"));
            }
        }

        /// <summary>
        /// Turns the marker on if needed, then sets its X index to the lowest full-trace sample in
        /// the start/stop window, or to 0 when the window cannot be searched.
        /// </summary>
        public void MarkerMin(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            MarkerXIndexDataArray[index].Value = (double)FindFullTraceMin(index);
        }

        /// <summary>
        /// Appends to the caller's pkList, without clearing it, the peaks for one trace chosen by
        /// the SearchCriteria setting; the peak-count limit is applied to the two peak-criteria
        /// modes only.
        /// </summary>
        public void ExecuteSearch(ArrayList pkList, int traceNum)
        {
            IEnumParameter searchCriteria = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);
            IBooleanParameter numOfPeaksNow = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.NumOfPeaksState);
            IIntParameter numOfPeaksToFind = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumOfPeaks);
            FreqScanLimitHandler limitHandler = m_freqScanMeas.LimitHandler;

            // Get limit numbers applied to current trace
            UpdateTraceActiveLimitNum(traceNum);
            // Read after the refresh above, so it lists the limit lines that are on for this trace
            // right now; an empty list switches the limit branches to plain peak output.
            ListValue limitArray = m_traceLimitNum[traceNum].Value;

            switch ((SearchCriteria)(searchCriteria.Value))
            {
                case SearchCriteria.PeakCriteriaOnly:
                {
                    // Peaks sorted by Y with zoom set; when the peak-count switch is on,
                    // everything past the first NumOfPeaks entries is removed. Example: 12 peaks
                    // with NumOfPeaks 5 removes 7 entries starting at position 5.
                    this.FindFullTracePeaks(traceNum, true, true);
                    pkList.AddRange(m_pkList);
                    if (numOfPeaksNow.Value && pkList.Count > numOfPeaksToFind.Value)
                    {
                        pkList.RemoveRange(numOfPeaksToFind.Value, pkList.Count - numOfPeaksToFind.Value);
                    }

                    break;
                }
                case SearchCriteria.PeakCriteriaAndLimits:
                {
                    if (limitArray.Length > 0)
                    {
                        // Peaks are fetched in X order, filtered against the limits, and sorted by
                        // Y only after filtering.
                        FindFullTracePeaks(traceNum, false, true);

                        foreach (PSXYPair thePair in m_pkList)
                        {
                            for (int j = 0; j < limitArray.Length; j++)
                            {
                                int limitNum = (int)limitArray[j];
                                bool limitMargin = m_limitMarginState[limitNum].Value;
                                double limitY = m_freqScanMeas.GetLimitYAtFreq(limitNum, thePair.X);
                                double yDelta = thePair.Y - limitY;
                                // A peak is kept if it exceeds any active limit, or, with margin
                                // on, comes within the margin below it. Example: peak -40, limit
                                // -35, margin 6: yDelta is -5, which is above -6, so the peak is
                                // kept; the break stops one peak from being added once for each
                                // limit it fails.
                                if ((yDelta > 0) || (limitMargin && (yDelta > -limitHandler[limitNum].Margin)))
                                {
                                    pkList.Add(thePair);
                                    break;
                                }
                            }
                        }

                        // The sort covers the whole pkList, including anything the caller put in
                        // it before this call.
                        pkList.Sort(new PSXYPair.SortByY());
                    }
                    else
                    {
                        this.FindFullTracePeaks(traceNum, true, true);
                        pkList.AddRange(m_pkList);
                    }

                    if (numOfPeaksNow.Value && pkList.Count > numOfPeaksToFind.Value)
                    {
                        pkList.RemoveRange(numOfPeaksToFind.Value, pkList.Count - numOfPeaksToFind.Value);
                    }

                    break;
                }
                // Takes one maximum per subrange from the decimated trace and, with limits active,
                // keeps those that fail any limit; no peak-count trimming is done in this mode.
                case SearchCriteria.SubrangesAndLimits:
                {
                    FindSubrangeMaxima(traceNum);
                    if (limitArray.Length > 0)
                    {
                        foreach (PSXYPair thePair in m_pkList)
                        {
                            for (int j = 0; j < limitArray.Length; j++)
                            {
                                int limitNum = (int)limitArray[j];
                                bool limitMargin = m_limitMarginState[limitNum].Value;
                                // Unlike the peak branch, the limit Y is read by the peak's Index
                                // straight from the limit's Y array instead of interpolated at the
                                // peak frequency.
                                double yDelta = (double)(thePair.Y) - limitHandler[limitNum].Y[(int)(thePair.Index)];
                                if ((yDelta > 0) || (limitMargin && (yDelta > -limitHandler[limitNum].Margin)))
                                {
                                    pkList.Add(thePair);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no active limits, every subrange maximum is reported.
                        pkList.AddRange(m_pkList);
                    }

                    break;
                }
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// NaN for a marker that is off, otherwise the RBW of the range its X index falls in.
        /// </summary>
        public double GetMarkerXRbw(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }
            return (GetMarkerAbsXArrayRbw(index));
        }

        public double GetMarkerXRbwx(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }
            return (GetMarkerAbsXArrayRbwx(index));
        }

        #region Property Functions

        /// <summary>
        /// Also routes Y-parameter events to MarkerXDataTouchedOrChanged, which is why that handler
        /// falls back to looking the sender up in MarkerYDataArray.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventConnectionManager.Add(MarkerYDataArray, new EventHandler(MarkerXDataTouchedOrChanged));
        }

        // SCPI type arguments

        public override int GetMarkerTrace(int index)
        {
            // The stored trace number is one-based; subtracting one gives the index into the
            // per-trace spectrum arrays.
            return (int)(MarkerTraceDataArray[index].Value) - 1;
        }

        /// <summary>
        /// Normal markers report their absolute amplitude; delta markers report the difference to
        /// the reference, converted from a dB difference to a linear ratio for the log units below;
        /// NaN when off or when either marker lies outside the trace.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            MarkerType type = GetMarkerType(index);
            switch (type)
            {
                case MarkerType.Normal:
                    return GetMarkerAbsYPosition(index);

                case MarkerType.Delta:
                    {
                        IAmplitudeUnitParameter YUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        int refMkr = GetMarkerReference(index) - 1;

                        if (IsInTraceRange(index) && IsInTraceRange(refMkr))
                        {
                            double markerYDelta = GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refMkr);
                            // LogmV_m and LogmicroV_m use 20 dB per decade and Dbm uses 10.
                            // Example: a 6 dB delta gives 10^(6/20) ≈ 2.0 for the first two and
                            // 10^(6/10) ≈ 3.98 for Dbm; other units return the plain difference.
                            if (EmiUtilities.GetYUnitType(YUnit) == YUnitType.LogmV_m
                                || EmiUtilities.GetYUnitType(YUnit) == YUnitType.LogmicroV_m)
                            {
                                return Math.Pow(10.0, markerYDelta / 20.0);
                            }
                            else if (EmiUtilities.GetYUnitType(YUnit) == YUnitType.Dbm)
                            {
                                return Math.Pow(10.0, markerYDelta / 10.0);
                            }
                            else
                            {
                                return markerYDelta;
                            }
                        }
                        return Double.NaN;
                    }

                case MarkerType.Off:
                    return Double.NaN;
            }

            return Double.NaN;
        }

        /// <summary>
        /// Delta markers report their X as the difference between their absolute position and the
        /// reference's, both read through GetMarkerAbsXPosition.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            MarkerType type = GetMarkerType(index);
            switch (type)
            {
                case MarkerType.Normal:
                    return GetMarkerAbsXPosition(index);

                case MarkerType.Delta:
                    {
                        double delta = GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(GetMarkerReference(index) - 1);
                        return delta;
                    }

                case MarkerType.Off:
                    return Double.NaN;
            }

            return Double.NaN;
        }

        /// <summary>
        /// The lock on DataObject.SyncRoot keeps the state check and the read of MarkerAbsXArray
        /// together while another thread may be changing marker data.
        /// </summary>
        public override double GetMarkerAbsXPosition(int index)
        {
            lock (DataObject.SyncRoot)
            {
                if (!GetMarkerState(index))
                {
                    return Double.NaN;
                }
                return MarkerAbsXArray[index].Value;
            }
        }

        public override double GetMarkerXIndex(int index)
        {
            if (!GetMarkerState(index))
            {
                return double.NaN;
            }
            return GetMarkerAbsXArrayIndex(index);
        }

        /// <summary>
        /// Returns NaN when the spectrum array is missing, the marker is off, the trace has no
        /// samples or the marker's index lies outside the trace X range.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (m_fullSpectrum == null)
            {
                return double.NaN;
            }
            ListValue Samples = m_fullSpectrum[GetMarkerTrace(index)].Value;

            if (!GetMarkerState(index) || Samples.Length == 0)
            {
                return double.NaN;
            }
            if (IsInTraceRange(index))
            {
                try
                {
                    // Any failure converting or indexing the sample is swallowed and the method
                    // falls through to NaN.
                    return Convert.ToDouble(Samples[GetMarkerAbsXArrayIndex(index)]);
                }
                catch { }
            }
            return double.NaN;
        }

        #endregion

        #region Handle Data Change

        /// <summary>
        /// Reacts to a marker's type change by setting its state, display name and X data, and by
        /// turning its reference marker on or off to match.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, System.EventArgs args)
        {
            int sIndex = MarkerTypeDataArray.FindIndex(sender);
            int ref_marker_index = GetMarkerReference(sIndex) - 1;

            //this is to set delta marker to off
            if (MarkerTypeDataArray[sIndex].Value.Equals(MarkerType.Off))
            {
                // The reference marker is switched off only if no other delta marker points at it
                // and it is a plain Normal marker.
                if (!IsRefMarkerUsedInOtherDeltaMarker(sIndex, ref_marker_index))
                {
                    if (MarkerTypeDataArray[ref_marker_index].Value.Equals(MarkerType.Normal))
                    {
                        MarkerStateDataArray[ref_marker_index].Value = false;
                    }
                }
                MarkerStateDataArray[sIndex].Value = false;
                return;
            }

            // Becoming Normal drops the delta suffix from the display name and selects the marker,
            // then SetMarkerXData writes its absolute X.
            if (MarkerTypeDataArray[sIndex].Value.Equals(MarkerType.Normal))
            {
                MarkerStateDataArray[sIndex].Value = true;
                MarkerXDataArray[sIndex].DisplayName = "Marker " + (sIndex + 1).ToString();
                SelectedMarker.Value = sIndex + 1;

                if (!IsRefMarkerUsedInOtherDeltaMarker(sIndex, ref_marker_index))
                {
                    if (MarkerTypeDataArray[ref_marker_index].Value.Equals(MarkerType.Normal))
                    {
                        MarkerStateDataArray[ref_marker_index].Value = false;
                    }
                }
                SetMarkerXData(sIndex);
            }
            else if (MarkerTypeDataArray[sIndex].Value.Equals(MarkerType.Delta))
            {
                MarkerStateDataArray[sIndex].Value = true;
                MarkerXDataArray[sIndex].DisplayName = "Marker " + (sIndex + 1).ToString() + " Δ";
                // A delta marker needs a live reference: an off reference is turned on as Normal
                // on the same trace, and moved onto this marker if it still sits at the default
                // position.
                if (!MarkerStateDataArray[ref_marker_index].Value)
                {
                    MarkerTypeDataArray[ref_marker_index].Value = MarkerType.Normal;
                    MarkerStateDataArray[ref_marker_index].Value = true;
                    MarkerTraceDataArray[ref_marker_index].Value = MarkerTraceDataArray[sIndex].Value;
                    if (GetMarkerAbsXPosition(ref_marker_index) == MarkerDefaultPosition())
                    {
                        SetMarkerAbsXPosition(ref_marker_index, GetMarkerAbsXPosition(sIndex));
                    }
                }
                SelectedMarker.Value = sIndex + 1;
                SetMarkerXData(sIndex);
            }
        }

        /// <summary>
        /// When a marker that is on gets a reference that is off, the reference is turned on as a
        /// Normal marker on the same trace and the marker becomes selected.
        /// </summary>
        protected override void MarkerRefDataValueChanged(object sender, System.EventArgs args)
        {
            int index = MarkerRefDataArray.FindIndex(sender);
            int refIndex = MarkerRefDataArray[index].Value - 1;

            if (MarkerStateDataArray[index].Value && !MarkerStateDataArray[refIndex].Value)
            {
                MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
                MarkerStateDataArray[refIndex].Value = true;
                MarkerTraceDataArray[refIndex].Value = MarkerTraceDataArray[index].Value;

                // The reference is moved onto the marker only while it still sits at its default
                // position, so a reference the user has already placed keeps its frequency.
                if (GetMarkerAbsXPosition(refIndex) == MarkerDefaultPosition(index))
                {
                    SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);
                }
                SelectedMarker.Value = index + 1;
            }
        }

        /// <summary>
        /// Snaps a user-entered X to an actual trace point and stores the absolute position; for
        /// delta markers the entry is relative, so it is turned into an absolute value, snapped,
        /// and turned back into a delta.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, System.EventArgs args)
        {
            int index = MarkerXDataArray.FindIndex(sender);
            // Y-parameter events also land here, so when the sender is not in the X array it is
            // looked up in the Y array.
            if (index < 0) index = MarkerYDataArray.FindIndex(sender);
            bool ascendingOrder = true;

            if (GetMarkerState(index))
            {
                // ascendingOrder records whether the new value is at or above the previous one; it
                // is passed on to FindNewXValue.
                if ((MarkerXDataArray[index].PreviousValue - MarkerXDataArray[index].Value) > 0)
                {
                    ascendingOrder = false;
                }

                if (GetMarkerType(index).Equals(MarkerType.Delta))
                {
                    int refIndex = GetMarkerReference(index) - 1;

                    // Example: reference at 100 MHz and a typed delta of 5 MHz; 105 MHz is snapped
                    // to the nearest trace point, say 105.02 MHz, and 5.02 MHz is stored back as
                    // the delta.
                    if (!Double.IsNaN(MarkerXDataArray[index].Value))
                    {
                        MarkerXDataArray[index].Value = FindNewXValue(index,
                                     GetMarkerAbsXPosition(refIndex) + MarkerXDataArray[index].Value, ascendingOrder)
                                  - GetMarkerAbsXPosition(refIndex);
                    }
                    SetMarkerAbsXPosition(index, GetMarkerAbsXPosition(refIndex) + MarkerXDataArray[index].Value);
                }
                else
                {
                    // A NaN entry skips the snap and is passed through to SetMarkerAbsXPosition as
                    // it is.
                    if (!Double.IsNaN(MarkerXDataArray[index].Value))
                    {
                        MarkerXDataArray[index].Value= FindNewXValue(index,
                                     MarkerXDataArray[index].Value, ascendingOrder);
                    }
                    SetMarkerAbsXPosition(index, MarkerXDataArray[index].Value);
                }
            }

            // Runs even when the marker is off, so coupling still checks the currently selected
            // marker.
            CoupleSelectedMarkerToCF();
        }

        protected override void MarkerXIndexDataTouchedOrChanged(object sender, System.EventArgs args)
        {
            base.MarkerXIndexDataTouchedOrChanged(sender, args);

            CoupleSelectedMarkerToCF();
        }

        /// <summary>
        /// Turning a marker on selects it, makes an Off type Normal and moves it to the default
        /// position; turning it off sets its type to Off and turns every delta marker that
        /// referenced it into Normal.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = MarkerStateDataArray.FindIndex(sender);

            if (GetMarkerState(index))
            {
                SelectedMarker.Value = (index + 1);
                if (GetMarkerType(index) == MarkerType.Off)
                {
                    MarkerTypeDataArray[index].Value = MarkerType.Normal;
                }
                // The default position is the selected signal-list frequency or the snapped trace
                // midpoint, computed by MarkerDefaultPosition(int).
                SetMarkerAbsXPosition(index, MarkerDefaultPosition(index), true);
                SetMarkerXData(index);
            }
            else
            {
                MarkerTypeDataArray[index].Value = MarkerType.Off;
                // Converting dependents to Normal keeps delta markers from referencing a marker
                // that is off.
                for (int i = 0; i < this._numOfMarkers; i++)
                {
                    if (GetMarkerType(i) == MarkerType.Delta && GetMarkerReference(i) == (index + 1))
                    {
                        MarkerTypeDataArray[i].Value = MarkerType.Normal;
                    }
                }
            }

            CoupleSelectedMarkerToCF();
        }
        #endregion

        #region Utility Methods
        protected override double MarkerDefaultPosition()
        {
            return MarkerDefaultPosition(0);
        }

        /// <summary>
        /// Clamps indexes past the end to the last trace X and returns 0 for an empty trace; the
        /// index is truncated toward zero when cast.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            if (m_fullTraceX.Value.Length == 0)
            {
                return 0;
            }

            if (xIndex > (m_fullTraceX.Value.Length - 1))
            {
                return (double)m_fullTraceX.Value[m_fullTraceX.Value.Length - 1];
            }

            return (double)m_fullTraceX.Value[(int)xIndex];
        }
        #endregion
        #region Private Methods

        private void OnCoupleMetersToMarkerChanged(object sender, EventArgs args)
        {
            CoupleSelectedMarkerToCF();
        }

        /// <summary>
        /// Maps a position in the decimated trace back to its index in the full trace through the
        /// stored decimated-index table.
        /// </summary>
        private int GeFullTraceIndex(int trace, int index)
        {
            return m_maxDecTraceXIndex[trace].Value[index];
        }

        /// <summary>
        /// This finds nothing when the start/stop window runs past the trace. In that case m_pkList
        /// is left empty, because the Clear comes before the return.
        /// </summary>
        private void FindFullTracePeaks(int traceNum, bool sortByY, bool zoom)
        {
            // The search window covers trace indexes startIndex to stopIndex inclusive. Example:
            // start 100 and stop 199 give 100 points, which needs a spectrum of at least 200
            // samples.
            IIntParameter startIndex = _dataDictionary.SafeGet<IIntParameter>(NameStrings.StartFreqTraceIndex);
            IIntParameter stopIndex = _dataDictionary.SafeGet<IIntParameter>(NameStrings.StopFreqTraceIndex);
            int traceLength = stopIndex.Value - startIndex.Value + 1;

            m_pkList.Clear();

            // Returning here after the Clear leaves callers with an empty m_pkList rather than
            // stale peaks.
            if (startIndex.Value + traceLength > m_fullSpectrum[traceNum].Value.Length)
            {
                return;
            }

            // Build the temporary arrays of the valid length range (windowed arrays).
            ListValueUtil.Copy<float, float>(m_fullSpectrum[traceNum].Value, m_freqScanMeas.SrcArraySeg);
            // DestArraySeg is resized to the window length and filled from SrcArraySeg starting at
            // startIndex, so the peak search sees only the window.
            m_freqScanMeas.DestArraySeg.Resize(traceLength);
            m_freqScanMeas.SrcArraySeg.CopyTo(m_freqScanMeas.DestArraySeg, startIndex.Value, 0, traceLength);

            // startIndex is passed with the windowed trace so the search has the window's offset
            // in the full trace; zoom is forwarded unchanged.
            m_freqScanMeas.PeakSearchHandler.TargetTrace = m_freqScanMeas.DestArraySeg;
            m_freqScanMeas.PeakSearchHandler.FindPeaks(m_pkList, traceNum, startIndex.Value, zoom);

            // Callers rely on the order: MarkerMax and MarkerNextLower take Y order, the next-left
            // and next-right commands take X order.
            if (sortByY)
            {
                m_pkList.Sort(new PSXYPair.SortByY());
            }
            else
            {
                m_pkList.Sort(new PSXYPair.SortByX());
            }
        }

        /// <summary>
        /// Runs the full-trace peak search on the marker's trace without zoom and rebuilds the
        /// parallel Y and index lists in the same order as m_pkList.
        /// </summary>
        private void FindPeaksOnFullTrace(int markerIndex, bool sortByY)
        {
            int traceNum =  GetMarkerTrace(markerIndex);
            FindFullTracePeaks(traceNum, sortByY, false);

            // Cleared after the search so the lists match the new m_pkList even when it came back
            // empty.
            m_peakYVal.Clear();
            m_peakYIndex.Clear();

            foreach (PSXYPair thePair in m_pkList)
            {
                m_peakYVal.Add(thePair.Y);
                m_peakYIndex.Add(thePair.Index);
            }
        }

        /// <summary>
        /// Scans the spectrum window for the lowest sample and returns its full-trace index; ties
        /// keep the first one because of the strict comparison; returns 0 when the window runs past
        /// the spectrum or nothing is found.
        /// </summary>
        private int FindFullTraceMin(int markerIndex)
        {
            IIntParameter startIndex = _dataDictionary.SafeGet<IIntParameter>(NameStrings.StartFreqTraceIndex);
            IIntParameter stopIndex = _dataDictionary.SafeGet<IIntParameter>(NameStrings.StopFreqTraceIndex);
            int traceLength = stopIndex.Value - startIndex.Value + 1;
            ListValue fullSpectrum = m_fullSpectrum[GetMarkerTrace(markerIndex)].Value;

            // Same window test as FindFullTracePeaks; a window that runs past the spectrum gives
            // index 0 instead of an error.
            if (startIndex.Value + traceLength > fullSpectrum.Length)
            {
                return 0;
            }

            int theIndex = -1;

            // Starting from float.MaxValue lets the first sample scanned become the first
            // candidate.
            if (fullSpectrum != null && fullSpectrum.Length != 0 && (traceLength != 0))
            {
                Single tempFloat = float.MaxValue;
                for (int i = startIndex.Value; i < stopIndex.Value; i++)
                {
                    if ((float)fullSpectrum[i] < tempFloat)
                    {
                        tempFloat = (float)fullSpectrum[i];
                        theIndex = i;
                    }
                }

                if (theIndex != -1)
                {
                    return theIndex;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scans the max-decimated spectrum of the marker's trace for its highest point and returns
        /// the matching full-trace index; an empty decimated trace gives 0.
        /// </summary>
        private int FindDecimatedMax(int markerIndex)
        {
            int theIndex = -1;
            int trace = GetMarkerTrace(markerIndex);
            ListValue maxDecSpectrum = m_maxDecSpectrum[trace].Value;

            if ((maxDecSpectrum != null) && (maxDecSpectrum.Length != 0))
            {
                // Starting from float.MinValue makes the first sample the first candidate; equal
                // later values do not replace it.
                Single tempFloat = float.MinValue;
                for (int i = 0; i < maxDecSpectrum.Length; i++)
                {
                    if ((float)maxDecSpectrum[i] > tempFloat)
                    {
                        tempFloat = (float)maxDecSpectrum[i];
                        theIndex = i;
                    }
                }

                if (theIndex != -1)
                {
                    // The winning position is a decimated position, so it is translated through
                    // the decimated-index table before being used as a full-trace index.
                    return GeFullTraceIndex(trace, theIndex);
                }
            }

            return 0;
        }

        /// <summary>
        /// Collects the numbers of limit lines that are on and assigned to this trace into
        /// m_traceLimitNum[traceNum], replacing what was there.
        /// </summary>
        private void UpdateTraceActiveLimitNum(int traceNum)
        {
            FreqScanLimitHandler limitHandler = m_freqScanMeas.LimitHandler;

            // Example: limits 0, 2 and 3 on, with 0 and 3 assigned to this trace, store the list
            // {0, 3}.
            for (int i = 0; i < limitHandler.Length; i++)
            {
                if ((limitHandler[i].On) && (limitHandler[i].TraceNum == traceNum))
                {
                    array.Add(i);
                }
            }

            int[] limitArray = new int[array.Count];
            for(int i = 0; i < array.Count; i++)
            {
                limitArray[i] = (int)array[i];
            }

            // Clearing the scratch list afterwards leaves it empty for FindSubrangeMaxima, which
            // reuses it.
            m_traceLimitNum[traceNum].Value = new ListValue(limitArray);
            array.Clear();
        }

        /// <summary>
        /// Returns true when any marker other than curMarker is a delta marker whose one-based
        /// reference number points at refMarker.
        /// </summary>
        private bool IsRefMarkerUsedInOtherDeltaMarker(int curMarker, int refMarker)
        {
            for (int i = 0; i < 12; i++)
            {
                if (i != curMarker)
                {
                    if ((MarkerTypeDataArray[i].Value).Equals(MarkerType.Delta))
                    {
                        if (MarkerRefDataArray[i].Value == (refMarker + 1)) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the X shown to the user: the absolute X for Normal markers, or the offset from
        /// the reference for delta markers; nothing is written while the reference is off.
        /// </summary>
        private void SetMarkerXData(int index)
        {
            lock (DataObject.SyncRoot)
            {
                if ((MarkerType)(MarkerTypeDataArray[index].Value) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal)
                {
                    MarkerXDataArray[index].Value = MarkerAbsXArray[index].Value;
                }
                else
                {
                    // GetMarkerReference is one-based, hence the subtraction when indexing the
                    // state and position arrays.
                    if (MarkerStateDataArray[GetMarkerReference(index) - 1].Value)
                    {
                        double scpiVal = MarkerAbsXArray[index].Value - MarkerAbsXArray[(GetMarkerReference(index) - 1)].Value;
                        MarkerXDataArray[index].Value = scpiVal;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the measurement for the bucket holding the frequency; when it reports -1,
        /// frequencies at or beyond the last trace X map to the last index and everything else to
        /// 0.
        /// </summary>
        private int GetMarkerAbsXIndex(int index, double markerAbsValue, bool ascendingOrder = true)
        { 
            // The returned bucket index is used directly as the index into the full trace arrays.
            int theIndex = m_freqScanMeas.FindBucketNumber(markerAbsValue,0);
            if (theIndex != -1)
            {
                return theIndex;
            }

            // Example of the fallback: a trace of 501 points and a value above the last X gives
            // 500; a value the bucket lookup cannot place below that gives 0.
            int traceLength = m_fullTraceX.Value.Length;

            if (traceLength != 0)
            {
                if (markerAbsValue >= (double)m_fullTraceX.Value[traceLength - 1])
                {
                    return (traceLength - 1);
                }

                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Snaps a frequency to the X of the trace point whose bucket contains it, or returns 0
        /// when the trace is empty.
        /// </summary>
        private double FindNewXValue(int index, double value, bool ascendingOrder)
        { 
            if (m_fullTraceX.Value.Length == 0)
            {
                return 0;
            }

            double theIndex = GetMarkerAbsXIndex(index, value, ascendingOrder);
            return (double)m_fullTraceX.Value[(int)theIndex];
        }

        /// <summary>
        /// Splits the decimated trace into NumOfSubranges pieces at band break frequencies and puts
        /// the first entry of each piece, after sorting its points by Y, into m_pkList.
        /// </summary>
        private void FindSubrangeMaxima(int traceNum)
        {
            IIntParameter numOfSubranges = _dataDictionary.SafeGet<IIntParameter>(NameStrings.NumOfSubranges);
            IEnumParameter SweepScaleType = _dataDictionary.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);
            // One break per subrange: every break but the last comes from GetBandBreakFreq for the
            // start, stop and scale type, and the last is the stop frequency.
            double[] breakFreq = new double[numOfSubranges.Value];
            int[] breakIndex = new int[numOfSubranges.Value];
            int maxTraceLength = m_maxDecTraceX[traceNum].Value.Length;

            m_pkList.Clear();

            // find the break frequency of sub-ranges
            for (int i = 0; i < numOfSubranges.Value; i++)
            {
                if (i < (numOfSubranges.Value - 1))
                {
                    breakFreq[i] = EmiUtilities.GetBandBreakFreq(i, m_startFreq.Value, m_stopFreq.Value,
                        numOfSubranges.Value, (ScaleType)SweepScaleType.Value);
                }
                else
                {
                    breakFreq[i] = m_stopFreq.Value;
                }

                // find the nearest point in m_maxDecTraceX[traceNum] to the break freq
                for (int j = 0; j < maxTraceLength; j++)
                {
                    // The loop keeps overwriting breakIndex, so it ends on the last decimated
                    // point whose X does not exceed the break; if none qualifies it stays 0.
                    if (breakFreq[i] >= (double)m_maxDecTraceX[traceNum].Value[j])
                    {
                        breakIndex[i] = j;
                    }
                }
            }

            // The whole decimated spectrum is staged once, and each subrange is cut from it below.
            ListValueUtil.Copy<float, float>(m_maxDecSpectrum[traceNum].Value, m_freqScanMeas.SrcArraySeg);

            int startIndex = 0;
            for (int i = 0; i < numOfSubranges.Value; i++)
            {
                // Each subrange covers startIndex through breakIndex inclusive; a break that does
                // not move past startIndex is skipped without advancing. Example: breaks {9, 9,
                // 30} give points 0 to 9 (10 points), then a skip, then 10 to 30 (21 points).
                if (breakIndex[i] > startIndex)
                {
                    m_freqScanMeas.DestArraySeg.Resize(breakIndex[i] - startIndex + 1);
                    m_freqScanMeas.SrcArraySeg.CopyTo(m_freqScanMeas.DestArraySeg, startIndex, 0, breakIndex[i] - startIndex + 1);

                    m_freqScanMeas.PeakSearchHandler.TargetTrace = m_freqScanMeas.DestArraySeg;
                    m_freqScanMeas.PeakSearchHandler.BuildSubrangeArray(this.array, traceNum, startIndex);
                    // The next subrange starts just after this break so no point falls in two
                    // subranges.
                    startIndex = breakIndex[i] + 1;

                    // Only the first entry after the Y sort is kept for each subrange; the scratch
                    // list is then cleared for the next one.
                    array.Sort(new PSXYPair.SortByY());

                    foreach (PSXYPair thePair in array) // just find out the max value in each sub-range
                    {
                        m_pkList.Add(thePair);
                        break;
                    }
                    array.Clear();
                }
            }
        }
        #endregion

        /// <summary>
        /// SelectedMarker holds a one-based marker number, so one is subtracted before indexing the
        /// state and position arrays.
        /// </summary>
        private void CoupleSelectedMarkerToCF()
        {
            // If meas setup & selected marker is on, push it to CF
            if (m_coupleMetersToMarker.Value && MarkerStateDataArray[SelectedMarker.Value - 1].Value)
            {
                // Clearing Selected Freq Match Meters happens together with the center-frequency
                // update.
                m_centFreqUI.Value = MarkerAbsXArray[SelectedMarker.Value - 1].Value;
                m_selectedFreqMatchMeters.Value = false;
            }
        }

        /// <summary>
        /// Prefers the selected entry of the signal list; with no signals it takes the midpoint of
        /// the trace X span, snapped to a trace point.
        /// </summary>
        private double MarkerDefaultPosition(int index)
        {
            IIntParameter numOfSignals = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            IIntParameter selectedSignal = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            SAListParameter<double> freqComponents = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            // A selected signal of 0 or less falls back to the first list entry.
            int StartFreq = (selectedSignal.Value <= 0) ? 0 : (selectedSignal.Value - 1);

            if (numOfSignals.Value != 0)
            {
                return freqComponents.Value[StartFreq];
            }
            else
            {
                // Example: trace X from 30 MHz to 1000 MHz gives 515 MHz, which is mapped to a
                // bucket index and back to that point's exact X.
                double foundFreq = (GetTraceXStartValue(index) + GetTraceXStopValue(index)) / 2;
                int tIndex = GetMarkerAbsXIndex(index, foundFreq);
                return MarkerAbsXFromXIndex(index, tIndex);
            }
        }

        /// <summary>
        /// True only when the trace X has points, its first and last X are real numbers and the
        /// marker's X index lies in 0 to length-1.
        /// </summary>
        private bool IsInTraceRange(int index)
        {
            if (m_fullTraceX != null)
            {
                int traceLength = m_fullTraceX.Value.Length;
                if (m_fullTraceX.Value.Length > 0)
                {
                    if (double.IsNaN((double)m_fullTraceX.Value[0])) return false;
                    if (double.IsNaN((double)m_fullTraceX.Value[traceLength - 1])) return false;
                    // The X index is a double, so fractional values inside the range also pass.
                    if ((MarkerXIndexDataArray[index].Value >= 0) && (MarkerXIndexDataArray[index].Value < traceLength))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
