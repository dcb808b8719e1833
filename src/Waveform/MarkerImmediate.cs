/*
 * Runs marker actions for the waveform measurement on values kept in an IDataDictionary: maximum
 * and minimum search, next-lower-peak search, turning every marker off, and copying a marker's
 * amplitude into the reference level. Each public method takes the shared DataObject.SyncRoot lock
 * and turns the 1-based marker number into a 0-based index into the per-marker parameter arrays.
 * The searches read that marker's trace setting to choose the I, Q or RF envelope trace, and
 * return a sample index that is written back as the marker's X position. DoMarkerNext later starts
 * from that stored position.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;
using BriroDor.Utils;

namespace BriroDor.Measurements.Waveform
{
	public class MarkerImmediate
    {
        public MarkerImmediate()
        {
        }

        /// <summary>
        /// 	The maximum of the displayed trace will be found and a marker placed on that peak.
        /// </summary>
        public static void DoMarkerMax(IDataDictionary data, int indexOne)
        {
            // The lock keeps the marker arrays and traces from changing during a search. C# locks
            // are reentrant for the same thread, so DoMarkerNext can call this method while it
            // already holds the lock.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                CommonMaxMinSearch(data, indexOne, true);
            }
        }

        /// <summary>
        /// Sets the mode of every entry in WAV_MarkerMode to Off. WAV_MarkerState is not changed
        /// here, and that flag is what DoMarkerNext checks.
        /// </summary>
        public static void DoMarkerAllOff(IDataDictionary data)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                IEnumParameterArray markerModeParam = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
                foreach (IEnumParameter markerMode in markerModeParam)
                {
                    markerMode.Value = eMarkerMode.Off;
                }
            }
        }

        /// <summary>
        /// 	The minimum of the displayed trace will be found and a marker placed on that peak.
        /// </summary>
        public static void DoMarkerMin(IDataDictionary data, int indexOne)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                CommonMaxMinSearch(data, indexOne, false);
            }
        }

        /// <summary>
        /// The caller must hold the sync lock. Turns the marker on, searches the trace picked by
        /// the marker's trace setting, and stores the found sample index as the marker's X
        /// position; indexOne is 1-based, so marker 1 uses element 0.
        /// </summary>
        private static void CommonMaxMinSearch(IDataDictionary data, int indexOne, bool isMaxSearch)
        {
            int index = indexOne - 1;

            ITimeParameterArray WAV_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            IBooleanParameterArray WAV_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            IDoubleParameterArray WAV_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
            IEnumParameterArray WAV_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");

            NativeSingleListParameter WAV_RfEnvelopeTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            NativeSingleListParameter WAV_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            NativeSingleListParameter WAV_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");

            //Set Marker ON
            WAV_MarkerState[index].Value = true;

            //get MarkerTrace
            MarkerTraceType selectedTrace = (MarkerTraceType)WAV_MarkerTrace[index].Value;
            int searchedMarkerIndex = 0;

            switch (selectedTrace)
            {
                case MarkerTraceType.IQ:
                case MarkerTraceType.I:
                    searchedMarkerIndex = FindMaxMinIndex(WAV_ITrace.Value, isMaxSearch);
                    break;
                case MarkerTraceType.Q:
                    searchedMarkerIndex = FindMaxMinIndex(WAV_QTrace.Value, isMaxSearch);
                    break;
                case MarkerTraceType.RfEnvelope:
                default:
                    searchedMarkerIndex = FindMaxMinIndex(WAV_RfEnvelopeTrace.Value, isMaxSearch);
                    break;
            }

            // The sample index is stored as the position; a maximum at sample 120 stores 120. An
            // empty trace, or one whose data is not a SingleArray, stores 0.
            WAV_MarkerXPositionAbs[index].Value = searchedMarkerIndex;
        }

        public static void DoMarkerNext(IDataDictionary data, int indexOne)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                ITimeParameterArray WAV_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
                IBooleanParameterArray WAV_MarkerState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
                IDoubleParameterArray WAV_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
                IEnumParameterArray WAV_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");

                NativeSingleListParameter WAV_RfEnvelopeTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
                NativeSingleListParameter WAV_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
                NativeSingleListParameter WAV_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");

                int index = indexOne - 1;

                // A marker that is not on has no position to start from, so it gets a full maximum
                // search instead, which also switches it on.
                if (WAV_MarkerState[index].Value == false) //marker is off
                {
                    //if this is a new marker, the current implementation does the exact same thing as the first marker -- do a max search and stop.
                    DoMarkerMax(data, indexOne);
                }
                else //marker is on
                {
                    //get current, last Trace and position values
                    MarkerTraceType selectedTrace = (MarkerTraceType)WAV_MarkerTrace[index].Value;
                    // The stored position is read back as a sample index, matching what the
                    // searches write.
                    int indexCurr = ConvertUtil.SafeConvertToInt32(WAV_MarkerXPositionAbs[index].Value);
                    // The last Y value is used as the reference amplitude only when the stored
                    // position falls outside the trace.
                    double lastRefLevel = WAV_MarkerYValue[index].Value;

                    switch (selectedTrace)
                    {
                        case MarkerTraceType.IQ:
                        case MarkerTraceType.I:
                            indexCurr = FindNextLowerPeakIndex(WAV_ITrace.Value, indexCurr, lastRefLevel);
                            break;
                        case MarkerTraceType.Q:
                            indexCurr = FindNextLowerPeakIndex(WAV_QTrace.Value, indexCurr, lastRefLevel);
                            break;
                        case MarkerTraceType.RfEnvelope:
                        default:
                            indexCurr = FindNextLowerPeakIndex(WAV_RfEnvelopeTrace.Value, indexCurr, lastRefLevel);
                            break;
                    }

                    // If no lower peak exists the search returns indexCurr, so the marker stays
                    // where it was.
                    WAV_MarkerXPositionAbs[index].Value = indexCurr;
                }
            }
        }


        /// <summary>
        /// Copies the marker's Y value into the reference level of the view its trace belongs to:
        /// the RF envelope level for RfEnvelope, and the IQ level for every other trace type.
        /// </summary>
        public static void DoRefLevelToMarker(IDataDictionary data, int indexOne)
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                IEnumParameterArray WAV_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
                IEnumParameterArray markerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
                IDoubleParameterArray markerYValue =
                    data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
                IAmplitudeParameter YRefLevelRfEnv = data.SafeGet<IAmplitudeParameter>(@"WAV_YRefLevel_RfEnv");
                IAmplitudeParameter YRefLevelRfIQ = data.SafeGet<IAmplitudeParameter>(@"WAV_YRefLevel_IQ");

                int index = indexOne - 1;

                //turn ON marker if it is OFF
                eMarkerMode mode = (eMarkerMode)WAV_MarkerMode[index].Value;
                // An Off marker is switched to Normal mode before its value is used.
                if (mode == eMarkerMode.Off)
                {
                    WAV_MarkerMode[index].Value = eMarkerMode.Normal;
                }

                //get current Trace and its amptitude (Y-value)
                MarkerTraceType selectedTrace = (MarkerTraceType)markerTrace[index].Value;
                double value = markerYValue[index].Value;

                bool defaultValue = false;
                // A NaN, infinite or above-1e20 reading counts as no valid amplitude, and the
                // reference level is reset to its default instead of taking that value.
                if (double.IsNaN(value) || double.IsInfinity(value) || value > 1e20)
                {
                    defaultValue = true;
                }

                switch (selectedTrace)
                {
                    case MarkerTraceType.RfEnvelope:
                        if (defaultValue)
                            YRefLevelRfEnv.Value = YRefLevelRfEnv.DefaultValue;
                        else
                            YRefLevelRfEnv.Value = markerYValue[index].Value;
                        break;

                    default: // I, Q, or IQ
                        if (defaultValue)
                            YRefLevelRfIQ.Value = YRefLevelRfIQ.DefaultValue;
                        else
                            YRefLevelRfIQ.Value = markerYValue[index].Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Find either max or min peak value index
        /// </summary>
        private static int FindMaxMinIndex(NativeSingleListValue inputTrace, bool IsMax)
        {
            // A trace whose data is not a SingleArray yields index 0, as does an empty array,
            // because the loops never run.
            SingleArray inputArray = inputTrace.RefArray as SingleArray;
            if (inputArray == null)
                return 0;

            int arrayLen = inputArray.Length;

            float resultPeakValue = 0;
            int resultPeakIndex = 0;

            // Comparisons are strict, so on ties the first sample wins: for [3, 7, 7, 2] the
            // maximum gives 1 and the minimum gives 3. NaN samples never compare true and are
            // skipped.
            if (!IsMax)//find peak lower amp point
            {
                resultPeakValue = float.MaxValue;
                for (int i = 0; i < arrayLen; i++)
                {
                    if (inputArray.At(i) < resultPeakValue)
                    {
                        resultPeakValue = inputArray.At(i);
                        resultPeakIndex = i;
                    }
                }
            }
            else //find peak upper amp point
            {
                resultPeakValue = float.MinValue;
                for (int i = 0; i < arrayLen; i++)
                {
                    if (inputArray.At(i) > resultPeakValue)
                    {
                        resultPeakValue = inputArray.At(i);
                        resultPeakIndex = i;
                    }
                }
            }

            return resultPeakIndex;
        }

        /// <summary>
        /// Find next lower peak value index
        /// </summary>
        private static int FindNextLowerPeakIndex(NativeSingleListValue inputTrace, int curIndex, double lastRefValue)
        {
            // A missing trace, or data that is not a SingleArray, returns 0 rather than the
            // current index.
            if (inputTrace == null)
                return 0;

            SingleArray inputArray = inputTrace.RefArray as SingleArray;
            if (inputArray == null)
                return 0;

            // The reference amplitude is the trace value at the marker's current sample when that
            // index is in range. Otherwise the last Y value is used, and a NaN there becomes
            // float.MaxValue so that every peak qualifies.
            float curAmpValue = (float)(double.IsNaN(lastRefValue) ? float.MaxValue : lastRefValue);
            if (0 <= curIndex && curIndex < inputArray.Length)
                curAmpValue = inputArray.At(curIndex);

            int arrayLen = inputArray.Length;
            int end = arrayLen - 1;
            int peakCandidateIndex = 0;
            float peakCandidateValue = float.MinValue;
            int peakValueIndex = 0;
            int peak2 = 0;
            float resultPeakValue = float.MinValue;
            int resultPeak2Index = -1;

            #region Find next lower peak case

            // Splits the trace into runs that rise to a peak and fall to the next valley, and
            // keeps the highest run peak strictly below the reference. For [1, 3, 5, 4, 2, 6, 6,
            // 1] with the marker at index 5 (value 6), the first run peaks at 5 (index 2) and ends
            // in the valley at index 4. The second run peaks at 6, which is not below 6, so index
            // 2 is returned.
            while (peakCandidateIndex < arrayLen)
            {
                peakCandidateValue = inputArray.At(peakCandidateIndex);
                peakValueIndex = peakCandidateIndex;
                peak2 = peakCandidateIndex;

                #region Look for "Peak" with equal values case

                // Climbs while samples do not fall; on a flat top, peakValueIndex ends on the last
                // sample of the plateau. When the trace falls right away, the run's first sample
                // counts as its peak, so the array's first sample can be picked.
                while (peak2 < arrayLen)
                {
                    if (inputArray.At(peak2) < peakCandidateValue)
                        break;

                    peakCandidateValue = inputArray.At(peak2);
                    peakValueIndex = peak2;
                    peak2++;
                }

                #endregion //Look for "Peak" with equal values case

                #region Walk towards peak

                // Descends while samples do not rise, stopping on the valley sample or on the last
                // sample.
                while (peak2 < end)
                {
                    if (inputArray.At(peak2) < inputArray.At(peak2 + 1))
                        break;
                    peak2++;
                }

                #endregion //Walk towards peak

                // The strict less-than means a peak exactly as high as the current one is never
                // chosen, so the search only moves to lower peaks.
                if (peakCandidateValue > resultPeakValue && 
                    peakCandidateValue < curAmpValue)
                {
                    resultPeakValue = peakCandidateValue;
                    resultPeak2Index = peakValueIndex;
                }

                peakCandidateIndex = peak2 + 1;
            } //After scanning whole array level/index should be in peakValue/peakValueIndex

            #endregion //Find next lower peak case

            // not found, return same value
            if (resultPeak2Index < 0)
                return curIndex;

            return resultPeak2Index;
        }
    }
}
