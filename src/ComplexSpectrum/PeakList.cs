/*
 * Finds the peaks of a trace for marker searches that use peak excursion and threshold.
 * BuiildPeakList walks the trace by calling FindRisingSlope and then FindFallingSlope in turn, and
 * the two pass their rise start, rise end, fall end and peak positions through a shared
 * string-keyed dictionary. Each confirmed peak above the LO feed-through index from
 * GetLOFeedThroughIndex is written into a zero-filled int array. Threshold and excursion settings
 * are read again from the data dictionary on every slope search. Unused slots stay 0, so readers
 * of the list treat two adjacent zeros as its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Holds no state of its own; all search state lives in a dictionary created for each
    /// BuiildPeakList call.
    /// </summary>
    public class PeakList
    {
        /// <summary>
        /// Keys into the dictionary that carries search positions between BuiildPeakList and the
        /// slope finders.
        /// </summary>
        public const string RiseStart = "RiseStart";
        public const string RiseEnd = "RiseEnd";
        public const string FallEnd = "FallEnd";
        public const string PkIndex = "PkIndex";
        public const string CurrentPeaksIndex = "CurrentPeaksIndex";
        public const string EndSearchIndex = "EndSearchIndex";

        /// <summary>
        /// Within a given spectrum trace, find all the peaks that are greater than the 
        /// noise floor, as indicated by the noise compensation function.
        /// </summary>
        /// <returns>
        /// The first 0 index in an int array indicates the number of peaks that were found.
        /// </returns>
        public static int[] BuiildPeakList(NativeSingleListParameter inputTrace, IDataDictionary data)
        {
            // Sizes the list for at most one peak per rise-and-fall pair of points: 1001 points
            // give 998 / 2 + 1 = 500 slots, a 2-point trace gets 1 slot, and shorter traces get
            // none.
            int arrayLen = Math.Max(0, (inputTrace.Value.Length - 3) / 2 + 1);
            int[] peakList = new int[arrayLen];

            // Starting search positions; they are copied into peakParams, which the slope finders
            // read and update.
            int riseStart = 0;
            int riseEnd = 0;
            int fallEnd = inputTrace.Value.Length - 1;
            int pkIndex = 0;
            int currentPeaksIndex = 0;
            int lastSlopeIndex = inputTrace.Value.Length - 1;
            Dictionary<string, int> peakParams = new Dictionary<string, int>();
            peakParams.Add(RiseStart, riseStart);
            peakParams.Add(RiseEnd, riseEnd);
            peakParams.Add(FallEnd, fallEnd);
            peakParams.Add(PkIndex, pkIndex);
            peakParams.Add(CurrentPeaksIndex, currentPeaksIndex);

            int LOFeedThroughIndex = GetLOFeedThroughIndex(data);
            // When the feed-through lies above the stop frequency, the zero-filled list is
            // returned without any search.
            if (LOFeedThroughIndex == -999)
                return peakList;

            // For a trace of one point or none this loop does not run; otherwise it ends when
            // either slope search fails to complete a peak.
            while (pkIndex < lastSlopeIndex)
            {
                // Order matters: the falling search starts from the RiseEnd that the rising search
                // has just stored, so it runs only after a rising edge is confirmed.
                if (   FindRisingSlope(inputTrace.Value, data, peakParams)
                    && FindFallingSlope(inputTrace.Value, data, peakParams))
                {
                    int currentPeakIndex = peakParams[PkIndex];
                    // Peaks at or below the feed-through index are dropped; an index of -1 keeps
                    // every peak.
                    if (currentPeakIndex > LOFeedThroughIndex)
                    {
                        peakList[currentPeaksIndex++] = currentPeakIndex;
                    }
                    // The next rising search begins where this peak's fall was confirmed, so the
                    // same peak is not found twice.
                    peakParams[RiseStart] = peakParams[FallEnd];
                }
                else
                {
                    break;
                }
            }

            return peakList;
        }

        private static bool FindRisingSlope(NativeSingleListValue inputTrace, IDataDictionary data, Dictionary<string, int> peakParams)
        {
            int riseStart = peakParams[RiseStart];
            int riseEnd = peakParams[RiseEnd];
            int endSearchIndex = inputTrace.Length - 1;

            // Threshold off becomes Single.MinValue, so the Math.Max below leaves the running
            // minimum unchanged.
            float peakThreshold = Convert.ToSingle(data.SafeGet<IAmplitudeParameter>("PeakThreshold").Value);
            bool peakThresholdOn = data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value;
            if (peakThresholdOn == false)
            {
                peakThreshold = Single.MinValue;
            }
            
            float peakExcursion = Convert.ToSingle(data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value);
            bool peakExcursionOn = data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
            if (peakExcursionOn == false)
            {
                peakExcursion = 0;
            }
            
            float test;


            // With the threshold on, a start point below it is moved forward to the first point at
            // or above it, and the rise is then measured from the threshold itself; reaching the
            // last index first means no more peaks.
            if (peakThresholdOn)
            {
                if (inputTrace[riseStart] >= peakThreshold)
                {
                    test = inputTrace[riseStart];
                }
                else
                {
                    while (true)
                    {
                        riseStart++;
                        if (riseStart >= endSearchIndex)
                        {
                            UpdateRiseStartEnd(peakParams, riseStart, riseEnd);
                            return false;
                        }
                        if (inputTrace[riseStart] >= peakThreshold)
                        {
                            break;
                        }
                    }
                    test = peakThreshold;
                }
            }
            else
            {
                test = inputTrace[riseStart];
            }

            // A rise is confirmed when a point exceeds the lowest level seen so far, floored at
            // the threshold, plus the excursion. Example: excursion 6 dB, threshold off, trace
            // -80, -85, -78: the minimum moves to -85, and -78 > -79 ends the rise at index 2.
            for (int i = riseStart; i <= endSearchIndex; i++)
            {
                if (inputTrace[i] > test + peakExcursion)
                {
                    riseEnd = i;
                    UpdateRiseStartEnd(peakParams, riseStart, riseEnd);
                    return true;
                }

                // The last point cannot be followed by a fall, so reaching it without a rise
                // returns false.
                if (i >= endSearchIndex)
                {
                    UpdateRiseStartEnd(peakParams, riseStart, riseEnd);
                    return false;
                }
                if (inputTrace[i] < inputTrace[riseStart])
                {
                    riseStart = i;
                    test = Math.Max(inputTrace[riseStart], peakThreshold);
                }
            }

            UpdateRiseStartEnd(peakParams, riseStart, riseEnd);
            return false;
        }

        private static bool FindFallingSlope(NativeSingleListValue inputTrace, IDataDictionary data, Dictionary<string, int> peakParams)
        {
            // The fall search starts at the point that completed the rise and keeps track of the
            // highest point after it; this running maximum becomes the peak.
            int riseStart = peakParams[RiseEnd];
            int fallEnd = peakParams[FallEnd];
            int pkIndex = peakParams[PkIndex];
            int endSearchIndex = inputTrace.Length - 1;

            float peakExcursion = Convert.ToSingle(data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value);
            bool peakExcursionOn = data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
            if (peakExcursionOn == false)
            {
                peakExcursion = 0;
            }

            fallEnd = riseStart + 1;
            for (; fallEnd <= endSearchIndex; fallEnd++)
            {
                // A fall is confirmed when a point drops below the running maximum minus the
                // excursion. Example: maximum -40 at index 50 and excursion 6 dB: a later -47 is
                // below -46, so index 50 becomes the peak and fallEnd is that later index. With
                // the excursion off, any strictly lower point confirms the fall.
                if (inputTrace[fallEnd] < inputTrace[riseStart] - peakExcursion)
                {
                    pkIndex = riseStart;
                    UpdatePeakParamsForFallingSlope(peakParams, riseStart, fallEnd, pkIndex);
                    return true;
                }

                if (inputTrace[fallEnd] > inputTrace[riseStart])
                {
                    riseStart = fallEnd;
                }
            }

            UpdatePeakParamsForFallingSlope(peakParams, riseStart, fallEnd, pkIndex);
            return false;
        }

        private static void UpdateRiseStartEnd(Dictionary<string, int> peakParams, int riseStart, int riseEnd)
        {
            peakParams[RiseStart] = riseStart;
            peakParams[RiseEnd] = riseEnd;
        }

        private static void UpdatePeakParamsForFallingSlope(Dictionary<string, int> peakParams,int riseEnd, int fallEnd, int pkIndex)
        {
            peakParams[PkIndex] = pkIndex;
            peakParams[RiseEnd] = riseEnd;
            peakParams[FallEnd] = fallEnd;
        }

        /// <summary>
        /// Determine the index of the LO feed through, if there is any.  This code is repeated in multiple places,
        /// so it was erected as a separate API function.
        /// </summary>
        /// <returns>
        /// -1: Invalid input
        /// -999: Invalid LO feed through, i.e the LO feed through is not part of the spectrum trace in view
        ///       This case is tracked separately so the calling code can know to continue finding additional
        ///       peaks in the trace.
        /// index: The index of the LO feed through in the trace.
        /// </returns>
        public static int GetLOFeedThroughIndex(IDataDictionary data)
        {
            // External SWR input has no feed-through to exclude, and -1 keeps every peak index.
            if ((BriroDor.Types.SignalInput)(Enum)BriroDor.Utils.IoUtils.InputPort.Value == BriroDor.Types.SignalInput.Ext_swr)
            {
                return -1;
            }

            //LO Feed Through corrections
            InputFreqSetParameter cf = data.SafeGet<InputFreqSetParameter>("Center Frequency");
            IFrequencyParameter span = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");

            NativeSingleListParameter spectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            IFrequencyParameter resBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            double cfFreq = ((DoubleParameter)cf).Value;
            double spanWidth = span.Value;
            int arrLength = spectrumTrace.Value.Length;

            // A zero span or a trace of fewer than 2 points has no frequency axis to map the
            // region onto.
            if (spanWidth == 0 || arrLength < 2)
            {
                return -1;
            }

            int xPosIndex = (int)(arrLength - 1);
            // The feed-through region is taken as the 2.5 resolution bandwidths just above 0 Hz.
            double threeRbwFreqWidth = 2.5 * resBw.Value;
            double startFreq = cfFreq - spanWidth / 2.0;
            double stopFreq = cfFreq + spanWidth / 2.0;
            if (startFreq > threeRbwFreqWidth)
            {//LOFree through is not on the display.  Skip it.
                return -1;
            }
            // Returning -999 makes BuiildPeakList return the zero-filled list instead of
            // searching.
            if (stopFreq < threeRbwFreqWidth)
            {//LOFree through is not on the display.  Skip it.
                return -999;
            }
            int startIndex = 0;
            double Hz = 0;

            // Maps the region's upper edge linearly onto trace indices: center 1 MHz, span 2 MHz,
            // RBW 20 kHz and 1001 points give (50000 - 0) * 1000 / 2e6 = 25.
            Hz = (threeRbwFreqWidth - startFreq) * xPosIndex / spanWidth;
            startIndex = (int)Math.Round(Hz);
            return startIndex;
        }
    }
}
