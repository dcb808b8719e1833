using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;       // For parameters, etc.
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// AcprMarkerDataHandler derives from MarkerDataHandlerSpectrum
    /// </summary>
    public class AcprMarkerDataHandler : MarkerDataHandlerSpectrum
	{
        /// <summary>
        /// Delegate - equivalent to a function pointer in C/C++
        /// </summary>
        /// <param name="markerNum"></param>
        internal delegate void PeakSearchDelegate(int markerNum);

        /// <summary>
        /// A null or empty key means m_centerFrequency falls back to the base lookup.
        /// </summary>
        private string _centerFrequencyKey;

        /// <summary>
        /// construct
        /// </summary>
        /// <param name="dic">The dictionary containing Acpr measurement parameters</param>
        /// <param name="centerFrequencyKey">key for center frequency. Default is null</param>
        public AcprMarkerDataHandler(IDataDictionary dic, string centerFrequencyKey = null)
            : base(12, dic)
        {
            // The base is built for 12 markers, which matches the documented marker range of 1-12.
            _centerFrequencyKey = centerFrequencyKey;
        }

		/// <summary>
        /// This is shortcut for part of dimensioned data dictionary parameters.
        /// </summary>
        public IBooleanParameterArray ContinuousPeakSearch
        {
            get { return _dataDictionary.SafeGet<IBooleanParameterArray>("AcpContinuousPeakSearch");}
        }

        /// <summary>
        /// key for center frequency
        /// </summary>
        protected override IDoubleParameter m_centerFrequency
        {
            get
            {
                if (string.IsNullOrEmpty(_centerFrequencyKey))
                {
                    return base.m_centerFrequency;
                }
                else
                {
                    // A key that is set but not present in the dictionary makes this return
                    // whatever SafeGet yields, with no fallback to the base value.
                    return _dataDictionary.SafeGet<IDoubleParameter>(_centerFrequencyKey);
                }
            }
        }

        #region Public peak search methods; triggered from Marker Softkeys
        /// <summary>
        ///  Move designated "phantom" marker to the maximum peak of the designated trace
        /// </summary>
        /// <param name="scpiIndex">Marker 1-12</param>
        public void MarkerMax(int scpiIndex)
        {
            // A scpiIndex outside 1-12 gives an index outside the marker arrays.
            int markerNum = scpiIndex - 1;  // Convert to zero-based
            if (!GetMarkerState(markerNum))
            {
                // Searching for a peak turns the marker on if it was off.
                MarkerStateDataArray[markerNum].Value = true;
            }
            SAListParameterArray<float> traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");    // This is used for most calculations
            // The marker's trace number is one-based, so trace 1 reads element 0 of
            // "ResultTraceArray".
            SAListValue<float> traceData = traceArray[GetMarkerTrace(markerNum) - 1].Value;    // Convert to zero-based
            if (traceData.Length != 0)
            {
                // A result of -1 means no maximum was found, and the marker then stays where it
                // was.
                int maxNum = SearchMax(traceData);
                if (maxNum != -1)
                {
                    MarkerXIndexDataArray[markerNum].Value = maxNum;
                }
            }
        }

        /// <summary>
        /// Move designated "phantom" marker to next lower peak left from last marker location
        /// </summary>
        /// <param name="scpiIndex">Marker 1-12</param>
        internal void MarkerNextLower(int scpiIndex)
    {
            int markerNum = scpiIndex - 1;  // Convert to zero-based
            if (!GetMarkerState(markerNum))
            {
                MarkerStateDataArray[markerNum].Value = true;
            }
            // A marker with no X position (NaN) has no starting point to search from, so it is
            // left as it is, though it was still switched on above.
            if (double.IsNaN(GetMarkerXIndex(markerNum)))
            {
                return;
            }
            SAListParameterArray<float> traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");    // This is used for most calculations
            SAListValue<float> traceData = traceArray[GetMarkerTrace(markerNum) - 1].Value;    // Convert to zero-based
            if (traceData.Length != 0)
            {
                // Takes the marker's absolute Y value as the level that the next lower peak must
                // fall below, and searches the whole trace.
                int nextNum = SearchNextLowerPeak(traceData, 0, traceData.Length, (float)GetMarkerAbsYPosition(markerNum));
                if (nextNum != -1)
        {
                    MarkerXIndexDataArray[markerNum].Value = nextNum;
                }
            }
        }

        /// <summary>
        /// Move designated "phantom" marker to next peak to the left
        /// </summary>
        /// <param name="scpiIndex">Marker 1-12</param>
        internal void MarkerNextLeft(int scpiIndex)
        {
            int markerNum = scpiIndex - 1;  // Convert to zero-based
            if (!GetMarkerState(markerNum))
            {
                MarkerStateDataArray[markerNum].Value = true;
            }
            if (double.IsNaN(GetMarkerXIndex(markerNum)))
            {
                return;
            }
            SAListParameterArray<float> traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");    // This is used for most calculations
            SAListValue<float> traceData = traceArray[GetMarkerTrace(markerNum) - 1].Value;    // Convert to zero-based
            if (traceData.Length != 0)
            {
                // The arguments run from the marker index down to 0, so the search moves to the
                // left.
                int nextNum = FindPeak(traceData, (int)GetMarkerXIndex(markerNum), 0); ;
                if (nextNum != -1)
                {
                    MarkerXIndexDataArray[markerNum].Value = nextNum;
                }
            }
        }

        /// <summary>
        /// Move designated "phantom" marker to next peak to the right
        /// </summary>
        /// <param name="scpiIndex">Marker 1-12</param>
        internal void MarkerNextRight(int scpiIndex)
        {
            int markerNum = scpiIndex - 1;  // Convert to zero-based
            if (!GetMarkerState(markerNum))
            {
                MarkerStateDataArray[markerNum].Value = true;
            }
            if (double.IsNaN(GetMarkerXIndex(markerNum)))
            {
                return;
            }
            SAListParameterArray<float> traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");    // This is used for most calculations
            SAListValue<float> traceData = traceArray[GetMarkerTrace(markerNum) - 1].Value;    // Convert to zero-based
            // The search starts one point past the marker and stops at the last index. For
            // example, with 1001 points and the marker at 998 the range is 999 to 1000; with the
            // marker at 999 the range is empty, the start is not below the end, and the marker
            // stays put.
            int startIdx = (int)GetMarkerXIndex(markerNum) + 1;
            int endIdx = traceData.Length - 1;
            if ((traceData.Length != 0) && (startIdx < endIdx))
            {
                int nextNum = FindPeak(traceData, startIdx, endIdx);
                if (nextNum != -1)
                {
                    MarkerXIndexDataArray[markerNum].Value = nextNum;
                }
            }
        }

        /// <summary>
        /// Move designated "phantom" marker to the minimum of the designated trace
        /// </summary>
        /// <param name="scpiIndex">Marker 1-12</param>
        internal void MarkerMin(int scpiIndex)
        {
            int markerNum = scpiIndex - 1;  // Convert to zero-based
            if (!GetMarkerState(markerNum))
            {
                MarkerStateDataArray[markerNum].Value = true;
            }
            SAListParameterArray<float> traceArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");    // This is used for most calculations
            SAListValue<float> traceData = traceArray[GetMarkerTrace(markerNum) - 1].Value;    // Convert to zero-based
            if (traceData.Length != 0)
            {
                int minNum = SearchMin(traceData);
                if (minNum != -1) {
                    MarkerXIndexDataArray[markerNum].Value = minNum;
                }
            }
        }

        /// <summary>
        /// MarkerPkToPk
        /// </summary>
        /// <param name="scpiIndex"></param>
        internal void MarkerPkToPk(int scpiIndex)
        {
            // If couple marker is set to true, the delta mkr function should be deactivated, because it will not used any more. 
            // The delta mkr function will be reactivated, when couple marker is set to false again.
            IBooleanParameter coupleMarkers = _dataDictionary["CoupleMarkers"] as IBooleanParameter;
            if (coupleMarkers != null && coupleMarkers.Value)
            {
                return;
            }
            int markerNum = scpiIndex - 1;  // Convert to zero-based
            ((IDataObject)MarkerTypeDataArray[markerNum]).Value = MarkerDepInfos.MarkerType.Delta;  // Sets our mkr to type "Delta"
            int refNum = GetMarkerReference(markerNum) - 1;
            if (!GetMarkerState(refNum))
            {
                MarkerStateDataArray[refNum].Value = true;
            }
            // We want the minimum of our own data
            MarkerMin(markerNum + 1);
            // and the max of the reference
            MarkerMax(refNum + 1);
        }

        /// <summary>
        /// DoContinuousPeakSearchAll
        /// </summary>
        public void DoContinuousPeakSearchAll()
        {
            // Runs once per entry in "AcpContinuousPeakSearch". Indices past the marker count
            // would break the marker lookups, so the array size must not exceed 12.
            for (int i = 0; i < ContinuousPeakSearch.Size; i++)
            {
                DoContinuousPeakSearch(i);
            }
        }

        /// <summary>
        /// DoContinuousPeakSearch
        /// </summary>
        /// <param name="index"></param>
        public void DoContinuousPeakSearch(int index)
        {
            // Fixed markers are never moved, and a marker that is off is not switched on by the
            // continuous search.
            if (this.GetMarkerState(index) && this.GetMarkerType(index) != MarkerDepInfos.MarkerType.Fixed && ContinuousPeakSearch[index].Value)
            {
                this.MarkerMax(index + 1);  // phantom maker index is one-based
            }
        }

        #endregion  // Public peak search methods; triggered from Marker softkeys
    }
}
