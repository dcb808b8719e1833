using System;
using System.Linq;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    //-------------------------------------------------------------------------
    // Spectrum Analyzer marker search functions.
    //-------------------------------------------------------------------------
    public class MarkerImmediate
    {
        public MarkerImmediate()
        {
        }

        /// <summary>
        /// Sets every entry of the SPEC_MarkerMode array to Off. Marker state, trace and position
        /// are left as they are.
        /// </summary>
        public static void DoMarkerAllOff(IDataDictionary data)
        {
            IEnumParameterArray array = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            foreach (IEnumParameter mark in array)
            {
                mark.Value = eMarkerMode.Off;
            }
        }

        /// <summary>
        /// Perform the Marker->Max functionality
        /// RULE 1: If PeakCriterion = max peak or ExcursionOn = off:
        ///		    Search the complete data set for the peak amplitude.
        /// RULE 2: Otherwise:
        ///		    Build peaks from data set. Within list look for peak amplitude.
        /// </summary>
        public static void DoMarkerMax(IDataDictionary data, int indexOne)
        {
            //Data needed to support these rules
            bool excursionOn = data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
            PeakCriteriaType peakCriterion = (PeakCriteriaType)(Enum)data.SafeGet<IEnumParameter>("PeakSearchCriteria").Value;
 
            // MaxPeak, or excursion switched off, gives a plain maximum scan over the whole trace.
            // Only the other criteria with excursion on go through the peak list.
            if((peakCriterion == PeakCriteriaType.MaxPeak) || (excursionOn == false))
            {
                PeakSearch_NoExcursion(data, indexOne, true);
            }
            else
            {
                PeakSearch_WithExcursion(data, indexOne);
            }                
       }

        /// <summary>
        /// Perform the Marker-> Next functionality
        /// RULE 1: If there are no peaks above the amptlitude limits do nothing.
        /// RULE 2: Find the next peak, the next peak to the left or the next peak to the right.
        /// </summary>
        /// <param name="nextPeakType">;Next Peak, Next Peak Left, or Next Peak Right</param>
        public static void DoMarkerNext(IDataDictionary data, int indexOne, NextPeakType nextPeakType)
        {
            // All three next-peak variants use the excursion peak list, whatever the
            // PeakSearchCriteria setting is.
            NextPeak_WithExcursion(data, indexOne, nextPeakType);
        }

        /// <summary>
        /// Perform the Marker->Pk-Pk functionality
        /// The peak being pointed to by the specified marker becomes the reference.
        /// Turn the specified marker in as delta.
        /// Center the delta marker around that peak.
        /// </summary>
        /// <param name="indexOne">;The marker index plus 1 for the Pk-Pk operation.</param>
        public static void DoMarkerPkToPk(IDataDictionary data, int indexOne)
        {
            // indexOne is 1-based and every parameter array is 0-based, so marker 1 reads element
            // 0.
            int indexZero = indexOne - 1;
            IIntParameterArray specRelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
            // The search result is written to the marker this one is relative to. That value is
            // passed on as a 1-based index, the same as indexOne.
            int markerRelativeTo = specRelativeTo[indexZero].Value;

            //Data needed to support these rules
            bool excursionOn = data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
            PeakCriteriaType peakCriterion = (PeakCriteriaType)(Enum)data.SafeGet<IEnumParameter>("PeakSearchCriteria").Value;

            //Search for the peak and save the results back to the Marker being pointed to
            //  by the RelativeTo parameter
            bool foundPeak = false;
            if ((peakCriterion == PeakCriteriaType.MaxPeak) || (excursionOn == false))
            {
                foundPeak = PeakSearch_NoExcursion(data, markerRelativeTo, true );
            }
            else
            {
                foundPeak = PeakSearch_WithExcursion(data, markerRelativeTo);
            }

            //Set this marker to delta and the relative to to be the same as the source marker
            IIntParameter selectedMarker = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            // The selected marker is stored 1-based, unlike the array indexes used below.
            selectedMarker.Value = indexOne; 
            IEnumParameterArray markerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            // The marker becomes a delta marker even when no reference peak was found.
            markerMode[indexZero].Value = eMarkerMode.Delta;

            //Center this marker around the peak
            if (foundPeak)
            {
                // A minimum search is run on this marker, so the delta marker lands on the trace
                // minimum and pairs with the reference maximum.
                PeakSearch_NoExcursion(data, indexOne, false);
            }
        }

        /// <summary>
        /// Perform the Marker->Min functionality
        /// </summary>
        public static void DoMarkerMin(IDataDictionary data, int indexOne)
        {
            // A minimum search ignores the LO feed-through start offset. See
            // FindMaxMinIndex_NoExcursion, whose minimum branch scans from index 0.
            PeakSearch_NoExcursion(data, indexOne, false);
        }

        /// <summary>
        /// Searches a spectrum trace for a peak that is in bounds of the PeakThreshold.
        /// </summary>
        private static bool PeakSearch_NoExcursion(IDataDictionary data, int indexOne, bool isMaxSearch)
        {
            int indexZero = indexOne - 1;
            //Turn the current marker on
            IBooleanParameterArray markerOn = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            // Searching turns the marker on, even if the search then fails.
            markerOn[indexZero].Value = true;
            IDoubleParameterArray markerXPosAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            IEnumParameterArray markerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            MarkerTraceType theTrace = (MarkerTraceType)(Enum)markerTrace[indexZero].Value;
            // This must run before the marker position is read below. A NaN or out-of-int-range
            // position would make Convert.ToInt32 throw.
            GetXPosAbsXValAbs(data, markerXPosAbs, theTrace, indexZero);

            //Get the Peak threshold
            bool peakThresholdOn = false;
            IEnumParameter peakSearchCriteria = data.SafeGet<IEnumParameter>("PeakSearchCriteria");
            // The threshold only applies when the criterion is UseExcThresh and PeakThresholdOn is
            // set. Otherwise the search is unbounded.
            if ((PeakCriteriaType)(Enum)peakSearchCriteria.Value == PeakCriteriaType.UseExcThresh)
            {
                peakThresholdOn = data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value;
            }

            // For a max search the unbounded default is Double.MinValue, and for a min search it
            // is Double.MaxValue, so any sample passes.
            double thresholdNoLim = GetDefaultThreshold(isMaxSearch);
            double threshold = thresholdNoLim;
            if (peakThresholdOn)
            {
                threshold = data.SafeGet<IAmplitudeParameter>("PeakThreshold").Value;
            }

            //SPECTRUM TRACE:  Get the marker displayed x position.  This may have been
            //calibrated for the LO feed through.  We will first get the startIndex by
            //checking to see if there is LO feed through
            int endIndex = CheckLOFeedThrough(data, markerXPosAbs, theTrace, indexZero);
            // Rounds the stored double position. If the LO feed-through offset is larger, it
            // replaces this value.
            int startIndex = Convert.ToInt32(markerXPosAbs[indexZero].Value);
            if(endIndex > startIndex)
            {
                startIndex = endIndex;
            }

            bool foundPeak = false;
            // startIndex is only an out value here. The search itself starts at endIndex for
            // spectrum traces and at 0 for I/Q traces.
            switch (theTrace)
            {
                case MarkerTraceType.I:
                case MarkerTraceType.IQ:
                    {
                        NativeSingleListParameter inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
                        // I/Q traces have no LO feed-through region and never use the amplitude
                        // threshold.
                        foundPeak = FindMaxMinIndex_NoExcursion(inputTrace.Value, out startIndex, isMaxSearch, 0, thresholdNoLim);
                    }
                    break;
                case MarkerTraceType.Q:
                    {
                        NativeSingleListParameter inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
                        foundPeak = FindMaxMinIndex_NoExcursion(inputTrace.Value, out startIndex, isMaxSearch, 0, thresholdNoLim);
                    }
                    break;
                case MarkerTraceType.SpectrumAvg:
                    {
                        NativeSingleListParameter inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
                        // Spectrum traces skip the bins up to the LO feed-through offset and
                        // honour the threshold.
                        foundPeak = FindMaxMinIndex_NoExcursion(inputTrace.Value, out startIndex, isMaxSearch, endIndex, threshold);
                    }
                    break;
                case MarkerTraceType.Spectrum:
                default:
                    {
                        NativeSingleListParameter inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
                        foundPeak = FindMaxMinIndex_NoExcursion(inputTrace.Value, out startIndex, isMaxSearch, endIndex, threshold);
                    }
                    break;
            }            

            // When the search fails the marker keeps its old position, and an error is posted.
            if (foundPeak)
            {
                //Set the new x position
                markerXPosAbs[indexZero].Value = startIndex;
            }
            else
            {
                ShowPeakNotFoundError();
            }

            return foundPeak;
        }


        /// <summary>
        /// Searches a spectrum trace for a peak by first finding all the peaks in the spectrum trace and then
        /// picking the highest value peak that is inside the limits set by the threshold + excursions.
        /// </summary>
        /// <returns>
        /// True if a peak was found
        /// </returns>
        public static bool PeakSearch_WithExcursion(IDataDictionary data, int indexOne)
        {

            int indexZero = indexOne - 1;

            //Turn this marker on
            IBooleanParameterArray markerOn = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            markerOn[indexZero].Value = true;

            NativeSingleListParameter inputTrace; 
            int[] peakList;
            bool success = BuildPeakList_WithExcursion(data, indexZero, out inputTrace, out peakList);
            if (success == false)
            {
                return success;
            }

            int peakLen = peakList.Length;
            bool foundMax = false;
            // Starts at Single.MinValue so the first listed peak always wins the first comparison.
            float maxVal = Single.MinValue;
            int xPosIndex = 0;
            for (int index = 0; index < peakLen; index++)
            {
                // The peak list is zero-padded after the last peak. Two zeros in a row end the
                // scan. A single leading 0 can still be a real peak at bin 0.
                if (index + 1 < peakLen)
                {
                    if (peakList[index] == 0 && peakList[index + 1] == 0)
                    {
                        break;
                    }
                }

                int tempIndex = peakList[index];
                if (inputTrace.Value[tempIndex] > maxVal)
                {
                    xPosIndex = tempIndex;
                    maxVal = inputTrace.Value[tempIndex];
                    foundMax = true;
                }
            }

            if (foundMax)
            {
                IDoubleParameterArray markerXPosAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
                markerXPosAbs[indexZero].Value = xPosIndex;
                success = true;
            }
            else
            {
                ShowPeakNotFoundError();
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Searches a spectrum trace for a peak that is in bounds or left/right of the current marker.
        /// </summary>
        /// <param name="nextPeakType">
        /// If this enum is "NextPeak" then the highest peak below the current marker amplitude is found
        /// If this enum is "NextPeakRight" then the peak to the right of the current marker is found
        /// If this enum is "NextPeakLeft" then the peak to the left of the current marker is found
        /// </param>
        private static void NextPeak_WithExcursion(IDataDictionary data, int indexOne, NextPeakType nextPeakType)
        {

            int indexZero = indexOne - 1;

            //Turn this marker on
            IBooleanParameterArray markerOn = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
            markerOn[indexZero].Value = true;

            NativeSingleListParameter inputTrace;
            int[] peakList;
            bool success = BuildPeakList_WithExcursion(data, indexZero, out inputTrace, out peakList);
            if (success == false)
            {
                return;
            }

            int peakLen = peakList.Length;
            bool foundMax = false;
            float maxVal = Single.MinValue;
            int xPosIndex = 0;
            IDoubleParameterArray markerYPos = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
            // The reference amplitude for NextPeak is the marker's current Y value, narrowed to
            // float to match the trace samples.
            float markerAmplitude = Convert.ToSingle(markerYPos[indexZero].Value);

            IDoubleParameterArray markerXPosAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            IEnumParameterArray markerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            GetXPosAbsXValAbs(data, markerXPosAbs, (MarkerTraceType)(Enum)markerTrace[indexZero].Value, indexZero);
            int markerIndex = Convert.ToInt32(markerXPosAbs[indexZero].Value);

            // A list that begins with 0 but is not "0, 0" (that case was rejected while building
            // the list) is taken as a peak at bin 0. The marker goes there whatever nextPeakType
            // is.
            if ((success == true) && (peakList[0] == 0))
            {
                xPosIndex = peakList[0];
                maxVal = inputTrace.Value[xPosIndex];
                foundMax = true;
            }
            else
            {
                for (int index = 0; index < peakLen; index++)
                {
                    // Uses index + 2, so the last pair of entries is never checked for the
                    // end-of-list zeros.
                    if (index + 2 < peakLen)
                    {
                        if (peakList[index] == 0 && peakList[index + 1] == 0)
                            break;
                    }

                    int tempIndex = peakList[index];

                    if (nextPeakType == NextPeakType.NextPeakRight)
                    {
                        // The list is ascending, so the first peak past the marker is the nearest
                        // one on the right.
                        if (tempIndex > markerIndex) 
                        {
                            xPosIndex = tempIndex;
                            maxVal = inputTrace.Value[tempIndex];
                            foundMax = true;
                            break;
                        }
                    }
                    else if (nextPeakType == NextPeakType.NextPeakLeft)
                    {
                        // Keeps overwriting with each peak before the marker, so the last one kept
                        // is the nearest on the left.
                        if (tempIndex >= markerIndex)
                        {
                            break; //peakList is monotonically increasing, second 0 marks the end.
                        }

                        xPosIndex = tempIndex;
                        maxVal = inputTrace.Value[tempIndex];
                        foundMax = true;
                    }
                    else
                    {
                        // NextPeak only considers peaks strictly lower than the current marker
                        // amplitude. Peaks of equal or greater height are skipped.
                        if(inputTrace.Value[tempIndex] >= markerAmplitude)
                            continue;

                        if ( (inputTrace.Value[tempIndex] > maxVal)
                             && (tempIndex != markerIndex) )
                        {
                            xPosIndex = tempIndex;
                            maxVal = inputTrace.Value[tempIndex];
                            foundMax = true;
                        }
                    }
                }
            }

            if (foundMax)
            {
                //Set the new x position
                markerXPosAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
                markerXPosAbs[indexZero].Value = xPosIndex;
            }
            else
            {
                ShowPeakNotFoundError();
            }
        }

        /// <summary>
        /// Carry out Marker->CF
        /// </summary>
        public static void DoCenterFreqToMarker(IDataDictionary data, int indexOne)
        {
            IEnumParameterArray markerModeArray = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            IEnumParameterArray traceArray = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            IDoubleParameterArray markerXValueAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXValueAbs");
            IFrequencyParameter cf = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IAmplitudeParameter refLevelSA = data.SafeGet<IAmplitudeParameter>("YRefValue");
            IAmplitudeParameter refLevelComplexSG = data.SafeGet<IAmplitudeParameter>("SPEC_YRefLevelIQ");

            int index0 = indexOne - 1;

            // An Off marker is turned to Normal before the trace check. It stays Normal even if
            // the I/Q error returns early.
            eMarkerMode markerMode = (eMarkerMode)(Enum)(markerModeArray[index0].Value);
            if (markerMode == eMarkerMode.Off)
            {
                markerModeArray[index0].Value = eMarkerMode.Normal;
            }

            MarkerTraceType markerTrace = (MarkerTraceType)(Enum)(traceArray[index0].Value);
            // Center frequency can only follow a marker on a spectrum or averaged spectrum trace.
            // I/Q traces post a settings-conflict error.
            if (!MarkerCommon.IsTraceSpecOrSpecAvg(markerTrace))
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Mkr->CF not available for I/Q trace");
                return;
            }

            cf.Value = markerXValueAbs[index0].Value;
        }
 
        /// <summary>
        /// Carry out RefLevMarker
        /// </summary>
        public static void DoRefLevelToMarker(IDataDictionary data, int indexOne)
        {
            IEnumParameterArray markerModeArray = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            IEnumParameterArray traceArray = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            IDoubleParameterArray markerYValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
            IAmplitudeParameter refLevelSA = data.SafeGet<IAmplitudeParameter>("YRefValue");
            IAmplitudeParameter refLevelComplexSG = data.SafeGet<IAmplitudeParameter>("SPEC_YRefLevelIQ");

            int index0 = indexOne - 1;

            eMarkerMode markerMode = (eMarkerMode)(Enum)(markerModeArray[index0].Value);
            if (markerMode == eMarkerMode.Off)
            {
                markerModeArray[index0].Value = eMarkerMode.Normal;
            }

            MarkerTraceType markerTrace = (MarkerTraceType)(Enum)(traceArray[index0].Value);
            double markerYValueNum = (double)markerYValue[index0].Value;

            bool isOverloadedValue = false;
            // NaN, infinity, or anything above 1E20 is treated as an overloaded reading. The
            // reference level then goes to its default instead.
            if (Double.IsNaN(markerYValueNum) || Double.IsInfinity(markerYValueNum) || markerYValueNum > 1E20)
            {
                isOverloadedValue = true;
            }

            // Spectrum traces set the analyzer reference level, and I/Q traces set the separate IQ
            // reference level.
            if(MarkerCommon.IsTraceSpecOrSpecAvg(markerTrace))
            {
                if (isOverloadedValue)
                {
                    refLevelSA.Value = refLevelSA.DefaultValue;
                }
                else
                {
                    refLevelSA.Value = markerYValueNum;
                }
            }
            else
            {
                if (isOverloadedValue)
                {
                    refLevelComplexSG.Value = refLevelComplexSG.DefaultValue;
                }
                else
                {
                    refLevelComplexSG.Value = markerYValueNum;
                }
            }
        }

        /// <summary>
        /// Builds a list of peaks in a given trace.  These peaks will be above the noise floor, and an
        /// potentially useful peaks.
        /// </summary>
        /// <returns>
        /// True if at least one valid peak found.  Otherwise false, indicating that an error occurred
        /// when trying to create list of peaks, or that the list of peaks is empty.
        /// </returns>
        private static bool BuildPeakList_WithExcursion(IDataDictionary data, int indexZero, out NativeSingleListParameter inputTrace, out int[] peakList)
        {
            bool returnVal = false;
            IEnumParameterArray markerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            MarkerTraceType theTrace = (MarkerTraceType)(Enum)markerTrace[indexZero].Value;
            IBooleanParameterArray continuousPeakOn = data.SafeGet<IBooleanParameterArray>("ContinuousPeak");
            switch (theTrace)
            {
                case MarkerTraceType.I:
                case MarkerTraceType.IQ:
                    inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
                    break;
                case MarkerTraceType.Q:
                    inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
                    break;
                case MarkerTraceType.SpectrumAvg:
                    inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
                    break;
                case MarkerTraceType.Spectrum:
                default:
                    inputTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
                    break;
            }

            //Build the peak list
            peakList = PeakList.BuiildPeakList(inputTrace, data);
            int peakLen = peakList.Length;
            // A list with a leading "0, 0" pair has no peaks, and the error respects
            // ContinuousPeak duplicate suppression. A list of length 0 or 1 is reported as
            // success.
            if (peakLen > 1)
            {
                if ((peakList[0] == 0) && (peakList[1] == 0))
                {
                    ShowPeakNotFoundError(continuousPeakOn[indexZero].Value);
                    returnVal = false;
                }
                else
                {
                    returnVal = true;  //The list of peaks built nominally and at least one valid peak was found.
                }
            }
            else
            {
                returnVal = true;  //Armed with an index in the list, we can find the additional information we need.
            }
            return returnVal;
        }


        /// <summary>
        /// Find Max or Min in a floating point or integer type NativeSingleListValue
        /// </summary>
        /// <param name="inputTrace">IN: Trace data</param>
        /// <param name="xPos">OUT: Index of maximum or minimum in list or zero if none found.</param>
        /// <param name="IsMax">IN: true for maximum false for minimum</param>
        /// <param name="startIndex">IN: search starting index</param>
        /// <param name="threshold">IN: function will not return a index if the maximum (minimum) data is less (greater) than this</param>
        /// <returns>true if the data inside the threshold was found</returns>
        private static bool FindMaxMinIndex_NoExcursion(NativeSingleListValue inputTrace, out int xPos, bool IsMax, int startIndex, double threshold)
        {
            // Only single-precision native arrays are searched. Any other backing store is
            // reported as not found, with xPos 0.
            Keysight.NativeMemory.Arrays.SingleArray dataArray = inputTrace.RefArray as Keysight.NativeMemory.Arrays.SingleArray;
            if (dataArray == null)
            {
                xPos = 0;
                return false;
            }
            bool success = false;
            int length = dataArray.Length;

            Utils.AssertUtil.DebugAssert("ComplexSpectrum MarkerImmediate.FindMaxMinIndex()", startIndex <= length,
                "startIndex needs to be less/equal to array length",
                "startIndex: " + startIndex.ToString() + "  length: " + length.ToString());

            // A start at or past the end, for example after a large LO offset, is treated as not
            // found rather than read out of range.
            if (startIndex >= length)
            {
                xPos = 0;
                return success;
            }

            float thresholdFloat = Convert.ToSingle(threshold);
            // The running best starts at the threshold, so only samples beyond it can be chosen.
            float dataVal = thresholdFloat;
            int currentPeakIndex = 0;

            if (IsMax == false)
            {
                // The minimum search always starts at index 0 and ignores startIndex.
                for (int count = 0; count < length; count++)
                {
                    if (Keysight.NativeMemory.Arrays.NativeArray.At(dataArray, count) < dataVal)
                    {
                        dataVal = Keysight.NativeMemory.Arrays.NativeArray.At(dataArray,count);
                        currentPeakIndex = count;
                    }
                }
                // If index 0 is the best sample, the value must still beat the threshold. This
                // distinguishes it from "nothing found", which also leaves the index at 0.
                if (currentPeakIndex != 0 || dataVal < thresholdFloat)
                {
                    success = true;
                }
            }
            else
            {
                for (int count = startIndex; count < length; count++)
                {
                    if (Keysight.NativeMemory.Arrays.NativeArray.At(dataArray, count) > dataVal)
                    {
                        dataVal = Keysight.NativeMemory.Arrays.NativeArray.At(dataArray, count);
                        currentPeakIndex = count;
                    }
                }
                if (currentPeakIndex != 0 || dataVal > thresholdFloat)
                {
                    success = true;
                }
            }

            xPos = currentPeakIndex;
            return success;
        }



        /// <summary>
        /// If a peak marker, check to see if need to block peak
        /// search for signals within the LO feed through
        /// </summary>
        /// <param name="markerXPosAbs">IN:  X data array</param>
        /// <param name="theTrace">IN:  current trace for marker</param>
        /// <param name="index">IN:  trace array idex</param>
        private static int CheckLOFeedThrough(IDataDictionary data, IDoubleParameterArray markerXPosAbs,
            MarkerTraceType theTrace, int index)
        {
            int startIndexOffset = 0;
            // On the Ext_swr input there is no LO feed-through region to skip.
            if ((BriroDor.Types.SignalInput)(Enum)BriroDor.Utils.IoUtils.InputPort.Value == BriroDor.Types.SignalInput.Ext_swr)
            {
                return startIndexOffset;
            }
            IFrequencyParameter start = data.SafeGet<IFrequencyParameter>("SPEC_StartFreq");
            IFrequencyParameter resBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            IFrequencyParameter span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
            InputFreqSetParameter cf = data.SafeGet<InputFreqSetParameter>("Center Frequency");
            NativeSingleListParameter spectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");

            if (MarkerCommon.IsTraceSpecOrSpecAvg(theTrace))
            {
                //SPECTRUM TRACE
                //Three res bw wide LO beat tone offset from edge of span
                double threeRbwFreqWidth = 2.5 * resBw.Value + 0.001 * span.Value;
                if (spectrumTrace.Value.Length > 1)
                    threeRbwFreqWidth += 2.0 * (span.Value / Math.Max(1.0, (double)(spectrumTrace.Value.Length - 1)));
                // This applies only when the span starts inside the guard band, and never in zero
                // span.
                if (start.Value < threeRbwFreqWidth && span.Value > 0.0)
                {
                    ITimeFreqParameterArray markerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
                    // The marker's absolute X value is moved to the guard-band edge frequency.
                    markerXValueAbs[index].Value = threeRbwFreqWidth;
                    double startFreq = ((DoubleParameter)cf).Value - span.Value / 2.0;
                    // Converts the guard-band frequency to a bin using length / span. Example:
                    // start 0 Hz, 5500 Hz, 1001 points, 1 MHz span gives about 5.5, which rounds
                    // to 6.
                    double dB = (Math.Abs((threeRbwFreqWidth - startFreq)
                        * (spectrumTrace.Value.Length)) / span.Value);
                    startIndexOffset = Convert.ToInt32(dB);
                }
            }
            return startIndexOffset;
        }


        /// <summary>
        /// When LO Feed Through, the X value will just be a converted screen X position
        /// We need to determine the X value in abs Hz terms and update the X position
        /// </summary>
        /// <param name="markerXPosAbs">IN:  X data array</param>
        private static void GetXPosAbsXValAbs(IDataDictionary data, IDoubleParameterArray markerXPosAbs, MarkerTraceType theTrace, int indexZero)
        {
            // Repairs a position that is NaN or would overflow Convert.ToInt32. For spectrum
            // traces the marker is placed at the middle bin and at the center frequency. I/Q
            // traces are left unchanged.
            if (Double.IsNaN(markerXPosAbs[indexZero].Value) || markerXPosAbs[indexZero].Value > (double)(Int32.MaxValue) || markerXPosAbs[indexZero].Value <= (double)(Int32.MinValue))
            {
                if (MarkerCommon.IsTraceSpecOrSpecAvg(theTrace))
                {
                    NativeSingleListParameter spectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
                    markerXPosAbs[indexZero].Value = Math.Round((double)((double)spectrumTrace.Value.Length / 2.0));
                    IFrequencyParameter cf = data.SafeGet<IFrequencyParameter>("Center Frequency");
                    ITimeFreqParameterArray markerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
                    markerXValueAbs[indexZero].Value = cf.Value;
                }
            }
        }



        /// <summary>
        /// Based on where we are searching for, the minimum threshold will either
        /// be the maximum values or the minimimum values.
        /// </summary>
        /// <param name="isMaxSearch">
        /// If this is a maximum search, the default threshold will be:  MinValue
        /// If this is a minimum search, the default threshold will be:  MaxValue
        /// </param>
        static double GetDefaultThreshold(bool isMaxSearch)
        {
            double threshold = Double.MinValue;
            if (isMaxSearch == false)
            {
                threshold = Double.MaxValue;
            }

            return threshold;
        }

        /// <summary>
        /// Called when a peak is not found within a given trace.
        /// </summary>
        /// <param name="continuousPeakOn">
        /// If ContinuousPeak is on for a given marker, the -200 error is only posted if it is not a duplicate.
        /// Otherwise the -200 error "Marker search cannot be performed" is always posted.
        /// </param>
        private static void ShowPeakNotFoundError(bool continuousPeakOn=false)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (continuousPeakOn)
            {
                // With continuous peak search on, repeated failures post the message only once
                // rather than on every search.
                messageService.PostErrorMsgIfNotDuplicate(ScpiStatusNumber.ExecutionError, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.v2976PeakNotFound);
                return;
            }
            
            messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.v2976PeakNotFound);
        }

        public enum NextPeakType
        {
            NextPeak=0,
            NextPeakLeft,
            NextPeakRight
        }
    }
}
