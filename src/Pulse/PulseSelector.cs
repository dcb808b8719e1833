/*
 * Works out the time span that pulse demodulation analyzes, based on the pulse-selection settings.
 * PulseSelector reads the pulse start and stop time lists named by
 * PulseMeasurement.GetStartStopTimeDataKey and turns the 1-based selection settings into clamped
 * array indexes. It then applies one rule per analysis part: edge-based trimming through
 * PulseMeasurement.AdjustStartTime/AdjustStopTime, modulation-dependent region or chip timing, or
 * a window around rise, center or fall points. Finally it optionally widens the span by an eighth
 * and clamps it to the acquired length. Every setting is reread from the dictionary on each call;
 * the only state kept is the dictionary reference.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System;
using System.Linq;
using IDataDict = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Pulse
{
    public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
	{
        //----------------------------------------------------------------------
        //Results Tables
        //----------------------------------------------------------------------
        #region Results Tables

        #endregion
	}

    public class PulseSelector : IPulseSelector
    {
        public IDataDictionary DataDictionary { get; private set; }

        public PulseSelector(IDataDictionary dataDictionary)
        {
            this.DataDictionary = dataDictionary;
        }

        /// <summary>
        /// Calculates the start and stop times based on pulse selection settings.
        /// </summary>
        public void GetStartStopTime(out double startTime, out double stopTime)
        {
            // These defaults are returned as they are, without AdjustStartStopTime, when either
            // time list is null or empty.
            startTime = 0;
            stopTime = Double.MaxValue;

            var pulsesPart = DataDictionary.SafeGetValue<SelectedPulsesPart>(DataDictionaryProperties.DemodPulseSelPulsesPart);
            var usePulseToPulse = DataDictionary.SafeGetValue<bool>(DataDictionaryProperties.DemodPulsePulseToPulseSameAsFreqPhaseAnalPart);

            string startTimesDataKey, stopTimesDataKey;
            PulseMeasurement.GetStartStopTimeDataKey(out startTimesDataKey, out stopTimesDataKey, pulsesPart, usePulseToPulse);

            var startTimes = (float[])DataDictionary.SafeGet<SAListParameter<float>>(startTimesDataKey).Value.RefArray;
            var stopTimes = (float[])DataDictionary.SafeGet<SAListParameter<float>>(stopTimesDataKey).Value.RefArray;

            if (startTimes == null || startTimes.Length < 1 || stopTimes == null || stopTimes.Length < 1) {
                return;
            }

            int startPulseIndex, stopPulseIndex;
            GetStartStopIndexes(out startPulseIndex, out stopPulseIndex, startTimes.Length);

            // The pulse-to-pulse part uses the frequency/phase rule when its same-as flag is set,
            // and its own window otherwise.
            switch (pulsesPart) {
                case SelectedPulsesPart.RippleAnalysis:
                    GetRippleAnalysisStartStopTime(out startTime, out stopTime, startPulseIndex, stopPulseIndex, startTimes, stopTimes);
                    break;
                case SelectedPulsesPart.FrequencyPhaseAnalysis:
                case SelectedPulsesPart.PulseToPulseAnalysis:
                    if (pulsesPart == SelectedPulsesPart.FrequencyPhaseAnalysis || usePulseToPulse) {
                        GetFrequencyePhaseAnalysisStartStopTime(out startTime, out stopTime, startPulseIndex, stopPulseIndex, startTimes, stopTimes);
                    } else {
                        GetPulseToPulseAnalysisStartStopTime(out startTime, out stopTime, startPulseIndex, stopPulseIndex, startTimes, stopTimes);
                    }
                    break;
                default:
                    // For other parts, the span runs from the start time of the first selected
                    // pulse to the stop time of the last.
                    startTime = startTimes[startPulseIndex];
                    stopTime = stopTimes[stopPulseIndex];
                    break;
            }

            AdjustStartStopTime(ref startTime, ref stopTime);
        }

        /// <summary>
        /// Example: with 10 pulses, start 3 and count 4, the start index is 2 and the stop index is
        /// min(2+4-1, 9) = 5. With use-all set, a start of 1 and a count of Int32.MaxValue give
        /// indexes 0 and 9.
        /// </summary>
        private void GetStartStopIndexes(out int startPulseIndex, out int stopPulseIndex, int totalPulseCount)
        {
            int startPulse, stopPulse;

            if (DataDictionary.SafeGetValue<bool>(DataDictionaryProperties.DemodPulseSelPulsesUseAll)) {
                startPulse = 1;
                stopPulse = Int32.MaxValue;
            } else {
                startPulse = DataDictionary.SafeGetValue<int>(DataDictionaryProperties.DemodPulseSelPulsesStart);
                stopPulse = DataDictionary.SafeGetValue<int>(DataDictionaryProperties.DemodPulseSelPulsesCount);
            }

            startPulseIndex = Math.Min(startPulse - 1, totalPulseCount - 1);
            stopPulseIndex = Math.Min(startPulseIndex + stopPulse - 1, totalPulseCount - 1);
        }

        private void GetRippleAnalysisStartStopTime(out double adjustedStartTime, out double adjustedStopTime
            , int startPulseIndex, int stopPulseIndex, float[] startTimeData, float[] stopTimeData)
        {
            // The start is trimmed within the first selected pulse (its own start and stop) and
            // the stop within the last; the percent setting is divided by 100 to give a fraction.
            double startTime = startTimeData[startPulseIndex];
            double stopTime = stopTimeData[stopPulseIndex];

            double deltaTime = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.ActualSampleInterval);
            var measWidth = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulseRippleMeasWidth) / 100;
            var measReference = DataDictionary.SafeGetValue<AnalysisRegionReference>(DataDictionaryProperties.DemodPulseRippleMeasReference);

            var edgeStart = DataDictionary.SafeGet<ITimeParameter>(DataDictionaryProperties.DemodPulseRippleMeasEdgeStart).Value;
            var edgeStop = DataDictionary.SafeGet<ITimeParameter>(DataDictionaryProperties.DemodPulseRippleMeasEdgeStop).Value;

            adjustedStartTime = PulseMeasurement.AdjustStartTime(startTime, stopTimeData[startPulseIndex], measWidth, deltaTime, edgeStart, measReference);
            adjustedStopTime = PulseMeasurement.AdjustStopTime(startTimeData[stopPulseIndex], stopTime, measWidth, deltaTime, edgeStop, measReference);
        }

        private void GetFrequencyePhaseAnalysisStartStopTime(out double adjustedStartTime, out double adjustedStopTime
            , int startPulseIndex, int stopPulseIndex, float[] startTimeData, float[] stopTimeData)
        {
            var pulseTable = DataDictionary.SafeGet<SAListParameterArray<float>>(DataDictionaryProperties.PulseTableResultArray);

            double startTime = startTimeData[startPulseIndex];
            double stopTime = stopTimeData[stopPulseIndex];
            var deltaTime = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.ActualSampleInterval);
            double measWidth;
            var measReference = DataDictionary.SafeGetValue<AnalysisRegionReference>(DataDictionaryProperties.DemodPulseFreqPhaseMeasReference);

            var edgeStart = DataDictionary.SafeGet<ITimeParameter>(DataDictionaryProperties.DemodPulseFreqPhaseMeasEdgeStart).Value;
            var edgeStop = DataDictionary.SafeGet<ITimeParameter>(DataDictionaryProperties.DemodPulseFreqPhaseMeasEdgeStop).Value;

            // These codes are compared with the Modulation column for each end pulse: 2 selects
            // region width, 3 or more selects chip-based timing, and anything else uses the plain
            // edge adjustment.
            const int FpRegionValue = 2;
            const int FpChipsValue = 3;

            // The first selected pulse's Modulation code decides how the start is placed; the last
            // pulse's code decides the stop independently further down.
            float fpStartValue = pulseTable[(int)TableMetric.Modulation].Value[startPulseIndex];

            if (fpStartValue == FpRegionValue) {
                measWidth = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulseFreqPhaseRegionMeasWidth) / 100;
                // Region mode: the width is half the pulse duration plus this pulse's
                // ModulationOffset entry, and the start moves later by half the excluded share.
                // Example: width 10 µs at 80% gives an offset of 1 µs.
                var width = (stopTimeData[startPulseIndex] - startTime) / 2 + DataDictionary.SafeGet<SAListParameter<float>>(DataDictionaryProperties.ModulationOffset).Value[startPulseIndex];
                var offset = width * (1 - measWidth) / 2;

                adjustedStartTime = startTime + offset;
            } else if (fpStartValue >= FpChipsValue) {
                double center, width, offset;
                GetChipsCenterWidthOffset(out center, out width, out offset, startPulseIndex, startTimeData, stopTimeData, pulseTable);
                // The chip span is centered on the chip center and shortened by offset on the
                // leading side.
                adjustedStartTime = center - width / 2 + offset;
            } else {
                measWidth = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulseFreqPhaseMeasWidth) / 100;
                adjustedStartTime = PulseMeasurement.AdjustStartTime(startTime, stopTimeData[startPulseIndex], measWidth, deltaTime, edgeStart, measReference);
            }

            float fpStopValue = pulseTable[(int)TableMetric.Modulation].Value[stopPulseIndex];

            if (fpStopValue == FpRegionValue) {
                measWidth = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulseFreqPhaseRegionMeasWidth) / 100;
                // At the stop end, the ModulationOffset entry is subtracted from half the
                // duration, and the stop is pulled earlier by the same formula.
                var width = (stopTime - startTimeData[stopPulseIndex]) / 2 - DataDictionary.SafeGet<SAListParameter<float>>(DataDictionaryProperties.ModulationOffset).Value[stopPulseIndex];
                var offset = width * (1 - measWidth) / 2;

                adjustedStopTime = stopTime - offset;
            } else if (fpStopValue >= FpChipsValue) {
                double center, width, offset;
                GetChipsCenterWidthOffset(out center, out width, out offset, stopPulseIndex, startTimeData, stopTimeData, pulseTable);
                adjustedStopTime = center + width / 2 - offset;
            } else {
                measWidth = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulseFreqPhaseMeasWidth) / 100;
                adjustedStopTime = PulseMeasurement.AdjustStopTime(startTimeData[stopPulseIndex], stopTime, measWidth, deltaTime, edgeStop, measReference);
            }
        }

        private void GetChipsCenterWidthOffset(out double center, out double width, out double offset, int pulseIndex
            , float[] startTimeData, float[] stopTimeData, SAListParameterArray<float> pulseTable)
        {
            // A NaN ChipOffset is treated as 0, which leaves the center at the pulse midpoint.
            var chipsInteger = pulseTable[(int)TableMetric.ChipCount].Value[pulseIndex];
            var chipsOffset = pulseTable[(int)TableMetric.ChipOffset].Value[pulseIndex];
            var modClkRate = pulseTable[(int)TableMetric.ChipWidth].Value[pulseIndex];
            if (float.IsNaN(chipsOffset)) {
                chipsOffset = 0;
            }
            var measWidth = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulseFreqPhaseChipMeasWidth) / 100;

            // Example: a pulse from 0 to 10 µs with 5 chips of 1 µs and 80% width gives center 5,
            // width 5 and offset 0.5, so the start is 3 µs and the stop is 7 µs.
            center = (startTimeData[pulseIndex] + stopTimeData[pulseIndex]) / 2 + chipsOffset;
            // Chip span is the chip count times the ChipWidth column, which holds a time per
            // chip.
            width = chipsInteger * modClkRate;
            offset = width * (1 - measWidth) / 2;
        }

        private void GetPulseToPulseAnalysisStartStopTime(out double adjustedStartTime, out double adjustedStopTime
            , int startPulseIndex, int stopPulseIndex, float[] startTimeData, float[] stopTimeData)
        {
            double startTime = startTimeData[startPulseIndex];
            double stopTime = stopTimeData[stopPulseIndex];

            double deltaTime = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.ActualSampleInterval);

            double start, stop;

            var reference = DataDictionary.SafeGetValue<PulseToPulseAnalysisReference>(DataDictionaryProperties.DemodPulsePulseToPulseAnalRef);

            // Rise uses the start times, Fall uses the stop times, and Center (also used for any
            // other value) uses the pulse midpoints.
            switch (reference) {
                case PulseToPulseAnalysisReference.Rise:
                    start = startTime;
                    stop = startTimeData[stopPulseIndex];
                    break;
                case PulseToPulseAnalysisReference.Center:
                default:
                    start = (startTime + stopTimeData[startPulseIndex]) / 2;
                    stop = (startTimeData[stopPulseIndex] + stopTime) / 2;
                    break;
                case PulseToPulseAnalysisReference.Fall:
                    start = stopTimeData[startPulseIndex];
                    stop = stopTime;
                    break;
            }

            // The window is never shorter than one sample interval.
            var windowLength = Math.Max(DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulsePulseToPulseAnalWndLen), deltaTime);
            var offset = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.DemodPulsePulseToPulseAnalOffset);

            // The window is shifted by offset around the reference points, then clamped so it
            // stays between the first pulse's start and the last pulse's stop, leaving at least
            // one sample at each end.
            adjustedStartTime = start + offset - windowLength / 2;
            adjustedStartTime = Math.Max(adjustedStartTime, startTime);
            adjustedStartTime = Math.Min(adjustedStartTime, stopTime - deltaTime);

            adjustedStopTime = stop + offset + windowLength / 2;
            adjustedStopTime = Math.Max(adjustedStopTime, startTime + deltaTime);
            adjustedStopTime = Math.Min(adjustedStopTime, stopTime);

            if (adjustedStopTime < adjustedStartTime + deltaTime) {
                // Adjust start/stop if they are too close.  Use mid-point as guide.
                double mid = (adjustedStartTime + adjustedStopTime) / 2;
                adjustedStartTime = mid - deltaTime / 2;
                adjustedStopTime = mid + deltaTime / 2;
            }
        }

        private void AdjustStartStopTime(ref double adjustedStartTime, ref double adjustedStopTime)
        {
            // Widening happens before clamping, so the clamps below see the widened span.
            bool includeExtra = DataDictionary.SafeGetValue<bool>(DataDictionaryProperties.DemodPulseSelPulsesIncludeExtra);

            if (includeExtra) {
                // Set the start/stop by adding/subtracting one eighth of the oberserved pulse time period
                var extra = (adjustedStopTime - adjustedStartTime) / 8;
                // Example: a span from 0.8 to 1.6 ms gives extra = 0.1 ms, so the span becomes 0.7
                // to 1.7 ms.
                adjustedStartTime = adjustedStartTime - extra;
                adjustedStopTime = adjustedStopTime + extra;
            }

            bool belowLimit = false;
            // A negative start is clipped to 0; when extra was added, the stop is pulled in by a
            // ninth of the overshoot, because adding a negative start/9 lowers it.
            if (adjustedStartTime < 0) {
                if (includeExtra) {
                    adjustedStopTime = adjustedStopTime + adjustedStartTime / 9;
                }
                adjustedStartTime = 0;
                belowLimit = true;
            }

            // The upper limit is the result length plus the extra acquisition length.
            double actualLength = DataDictionary.SafeGetValue<double>(DataDictionaryProperties.ActualResultLength) + DataDictionary.SafeGetValue<double>(DataDictionaryProperties.ActualExtraAcquisitionLength);

            // A stop past the limit is clipped. The start is moved later by a ninth of the
            // overshoot only if extra was added and the start was not already clipped, so at most
            // one end is shifted this way.
            if (adjustedStopTime > actualLength) {
                if (includeExtra && !belowLimit) {
                    adjustedStartTime = adjustedStartTime + (adjustedStopTime - actualLength) / 9;
                }
                adjustedStopTime = actualLength;
            }
        }
    }
}
