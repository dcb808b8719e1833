/*
 * Turns pulse-measurement settings held in the shared DataDictionary into the numeric selections,
 * bit masks and window names passed to the analysis engine `_macMeas`. It also converts times
 * between the UI and trace time axes when the capture is split into segments with gaps. It
 * post-processes the pulse table: it widens playback around a chosen pulse range, copies a
 * correlation reference from raw IQ samples, groups pulses into up to four emitters, and keeps a
 * scoring reference table in step with the engine. CopyScoringReferenceFromTable fills the
 * reference table, UpdateScoringReference sends it to the engine, and ReferenceTableHasValue
 * checks either a recall flag or the engine's vector lengths. AddScpi registers the command tree,
 * including the Store* debug hooks.
 */
using System;
using System.Linq;
using System.IO;

using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Application;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

using BriroDor.BackusDsp;
using BriroDor.MacUtilities;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Vsa;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Vsa.PdwDataInterfaces;
using BriroDor.Instrument.Interfaces;
using Agilent.SAPhysics.IQPairs;
using BriroDor.Utils;
using BriroDor.Utils.Plotting;

#pragma warning disable 1591  // the summary warnings are excessive
namespace BriroDor.Measurements.Pulse
{
	/// <summary>
	/// Pulse Measurement
	/// </summary>
    public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
	{
        #region Load Parameters

        // From DetectionThresholdReference to selection number in Pulse MAC
        private int GetPulseDetectRefSel()
        {
            // Absolute and Trigger both map to selection 3, so the engine cannot tell them apart.
            // Any unlisted enum value falls back to 0, the same as RelativeToTop.
            switch ((DetectionThresholdReference)DataDictionary.SafeGet<IEnumParameter>(DataParameterNames.DemodPulseDetectionThreshRef).Value)
            {
                case DetectionThresholdReference.RelativeToTop:
                    return 0;
                case DetectionThresholdReference.RelativeToBase:
                    return 1;
                case DetectionThresholdReference.RelativeToRange:
                    return 2;
                case DetectionThresholdReference.Absolute:
                case DetectionThresholdReference.Trigger:
                    return 3;
                default:
                    return 0;
            }
        }

        // From TopBaseCalculationMethod to selection
        private int GetPulseTopBaseCalcMethodSel()
        {
            // Same values exist on both spaces. No mapping needed.
            return (int)DataDictionary.SafeGetValue<TopBaseCalculationMethod>(DataParameterNames.DemodPulseTopBaseCalcMethod);
        }

        // From PulseToPulseAnalysisReference to selection
        private int GetPulseAnalysisPointReferenceSel()
        {
            // Same values exist on both spaces. No mapping needed.
            return (int)DataDictionary.SafeGetValue<PulseToPulseAnalysisReference>(DataParameterNames.DemodPulsePulseToPulseAnalRef);
        }

        // From AmplitudeDomain to selection
        private int GetPulseAmplitudeUnitSel()
        {
            // Only selections 0 and 2 can come out of this method; Voltage and any unlisted domain
            // both give 0.
            switch ((AmplitudeDomain)DataDictionary.SafeGet<IEnumParameter>(DataParameterNames.DemodPulseAmplDomain).Value)
            {
                case AmplitudeDomain.Voltage:      // mV
                    return 0;
                case AmplitudeDomain.Power:      // dBm
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds a bit mask with one fixed bit per assumed modulation flag, in the order checked
        /// below: CW is bit 0 and P4 code is bit 10. For example, CW plus BPSK gives 1 | 16 = 17.
        /// With all eleven flags false the result is 0. Reordering these checks or changing a bit
        /// value changes what the engine reads.
        /// </summary>
        private int GetPulseModulationTypeSel()
        {
            int value = 0;

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsContinuousWaveAssumed).Value)
            {
                value = value | 1;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsLinearFMAssumed).Value)
            {
                value = value | 2;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsTriangularFMAssumed).Value)
            {
                value = value | 4;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsBarkerPhaseAssumed).Value)
            {
                value = value | 8;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsBpskAssumed).Value)
            {
                value = value | 16;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsQpskAssumed).Value)
            {
                value = value | 32;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsFrankCodeAssumed).Value)
            {
                value = value | 64;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsP1CodeAssumed).Value)
            {
                value = value | 128;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsP2CodeAssumed).Value)
            {
                value = value | 256;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsP3CodeAssumed).Value)
            {
                value = value | 512;
            }

            if (DataDictionary.SafeGet<IBooleanParameter>(DataParameterNames.IsP4CodeAssumed).Value)
            {
                value = value | 1024;
            }

            return value;
        }

        // From PulseTimeStartReportMode to selection
        private int GetPulseTimeStartReportSel()
        {
            // Same values exist on both spaces. No mapping needed.
            return (int)DataDictionary.SafeGetValue<PulseTimeStartReportMode>(DataParameterNames.DemodPulseTimeStartReportMode);
        }

        // From SpectrumDetectorType to selection
        private int GetSpectrumDetectorType()
        {
            // Rms and any unlisted detector both map to 0, so an unknown detector acts like RMS.
            // Maximum, Minimum and Sample take 1, 2 and 3.
            switch (DataDictionary.SafeGetValue<SpectrumDetectorType>(InternalParameterNames.SpectrumDetectorType))
            {
                case SpectrumDetectorType.Maximum:
                    return 1;
                case SpectrumDetectorType.Minimum:
                    return 2;
                case SpectrumDetectorType.Rms:
                    return 0;
                case SpectrumDetectorType.Sample:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns window names as strings rather than numbers, unlike the correlation window
        /// mapping below. Any unlisted window type gives the Hann name.
        /// </summary>
        private string GetSpectrumFftWindowType()
        {
            switch (DataDictionary.SafeGetValue<WindowType>(DataParameterNames.DemodPulseSpecWnd))
            {
                case WindowType.Uniform:
                    return "UNIFORM";
                case WindowType.Hanning:
                    return "HANN";
                case WindowType.GaussianTop:
                    return "GAUSSTOP";
                case WindowType.FlatTop:
                    return "FLATTOP";
                case WindowType.BlackmanHarris:
                    return "ORIG_BLACKMAN_HARRIS4";
                case WindowType.KaiserBessel:
                    return "KAISER89";
                case WindowType.Gaussian:
                    return "GAUSS73";
                default:
                    return "HANN";
            }
        }

        /// <summary>
        /// Packs the first four booleans of the array into the low four bits, with entry i going to
        /// bit i. For example, entries 0 and 2 enabled gives 1 + 4 = 5. The array must hold at
        /// least four entries; any entries after the fourth are ignored.
        /// </summary>
        private int GetTargetEmitterEnabledFlags(string key)
        {
            var flags = 0;

            var enabledArray = DataDictionary.SafeGet<IBooleanParameterArray>(key);
            for (var i = 0; i < 4; ++i)
            {
                if (enabledArray[i].Value)
                {
                    flags |= 1 << i;
                }
            }

            return flags;
        }

        /// <summary>
        /// With no converter given, each boxed value is unboxed as a double and then narrowed to
        /// float. That unboxing throws InvalidCastException if the stored value is boxed as any
        /// other type, so callers with non-double arrays must pass their own converter.
        /// </summary>
        private float[] GetTargetEmitterRuleValues(string key, Func<object, float> converter = null)
        {
            if (converter == null)
            {
                converter = (value) => (float)(double)value;
            }

            // OfType drops any element that is not an IParameter, so the result can be shorter
            // than the array. Element order is kept.
            return DataDictionary.SafeGet<IParameterArray>(key).OfType<IParameter>().Select(parameter => converter(parameter.Value)).ToArray();
        }

        /// <summary>
        /// Uses a numbering separate from the FFT window mapping: FlatTop is 0 and Uniform is 6.
        /// Any unlisted window type falls back to 6, the same as Uniform.
        /// </summary>
        private int GetCorrelationWindowType()
        {
            switch (DataDictionary.SafeGetValue<WindowType>(DataParameterNames.CorrelationWindowType))
            {
                case WindowType.Uniform:
                    return 6;
                case WindowType.Hanning:
                    return 1;
                case WindowType.GaussianTop:
                    return 4;
                case WindowType.FlatTop:
                    return 0;
                case WindowType.BlackmanHarris:
                    return 2;
                case WindowType.KaiserBessel:
                    return 5;
                case WindowType.Gaussian:
                    return 3;
                default:
                    return 6;
            }
        }
        #endregion
        #region Importing and exporting

        /// <summary>
        /// Only an empty string is replaced with the default directory. A null path is not equal to
        /// string.Empty and is passed on unchanged.
        /// </summary>
        private void StoreBebopParams(string filePath)
        {
            if (filePath == string.Empty)
            {
                filePath = @"C:\temp";
            }

            _macMeas.StoreBebopParams(filePath);
        }

        /// <summary>
        /// Applies the same empty-path default as StoreBebopParams, then forwards to the engine.
        /// </summary>
        public void StoreBebopOutputs(string filePath)
        {
            if (filePath == string.Empty)
            {
                filePath = @"C:\temp";
            }

            _macMeas.StoreBebopOutputs(filePath);
        }

        /// <summary>
        /// Unlike the two directory-based stores, this default is a full file name rather than a
        /// folder.
        /// </summary>
        public void StoreBebopAdhXml(string filename)
        {
            if (filename == string.Empty)
            {
                filename = @"C:\temp\pulseMeasurement.xml";
            }

            _macMeas.StoreBebopAdhXml(filename);
        }

        /// <summary>
        /// Writes the first `length` floats as text, one per line, with the default ToString
        /// formatting of the current culture. CreateText creates the file or overwrites an existing
        /// one. `length` must not exceed the segment's element count.
        /// </summary>
        private void DumpDataArrayFloat(ArraySegmentEx<float> floatArray, int length, string pathAndName)
        {
            FileInfo fi = new FileInfo(pathAndName);
            StreamWriter writer = fi.CreateText();
            for (int i = 0; i < length; i++)
            {
                writer.WriteLine(floatArray[i].ToString());
            }
            writer.Close();
        }
        #endregion

        #region MeasurementBase

        /// <summary>
        /// Explicit interface implementation: the spectrum scan collection is reachable only
        /// through an IPulseScanCollectionProvider reference.
        /// </summary>
        IScanCollection IPulseScanCollectionProvider.GetSpectrumScans()
        {
            return _spectrumScans;
        }

        /// <summary>
        /// Both this method and Is2FpLicenseAvailable query the same Pulse2 SegmentedCapture flag,
        /// so they always return the same value.
        /// </summary>
        public static bool IsSegmentedCaptureLicensed()
        {
            return LicenseUtil.IsFlagLicensed(LogicalOptionIds.Pulse2, PulseType.SegmentedCapture);
        }

        public static bool Is2FpLicenseAvailable()
        {
            return LicenseUtil.IsFlagLicensed(LogicalOptionIds.Pulse2, PulseType.SegmentedCapture);
        }

        /// <summary>
        /// Returns true when fast-capture hardware is present or when it can be added by upgrade.
        /// </summary>
        public static bool SupportsRecordAndPlayback(IDataDictionary data)
        {
            return FastCaptureCommon.IsFastCaptureHWAvailable(data) ||
                   FastCaptureCommon.IsFastCaptureAvailableForUpgrade(data);
        }

        /// <summary>
        /// Maps a UI time to the trace time axis. The trace axis lays segments end to end by sample
        /// index, while the UI axis keeps real start times with gaps between segments. For example,
        /// with segment start times [0, 1.0] s, start samples [0, 1000] and a 1e-4 s interval, a UI
        /// time of 1.02 falls in segment 1 and gives 1000*1e-4 + 0.02 = 0.12. The acquisition time
        /// offset is added at the end.
        /// </summary>
        public static double ConvertToTraceTime(IDataDictionary data, double uiTime, TraceData traceData, bool roundMiddlePoint)
        {
            double timeInModelSpace;
            // UI and MAC time are same for Pulse start time but different for Pulse time start
            if ((PulseTimeStartReportMode)data.SafeGetValue<PulseTimeStartReportMode>(DataParameterNames.DemodPulseTimeStartReportMode) ==
                PulseTimeStartReportMode.RelativeToFirstPulse)
            {
                timeInModelSpace = uiTime + data.SafeGetValue<double>(DataParameterNames.FirstPulseTimeOffsetFromTrigger);
            }
            else
            {
                timeInModelSpace = uiTime;
            }

            // If no segment starts at or before the time, the index stays -1 and the start sample
            // stays 0, but the start time keeps the last value the loop read, startTimes[0]. With
            // no segments at all, the time passes through unchanged.
            var targetSegmentIndex = -1;
            var targetSegmentStartTime = 0.0;
            var targetSegmentStartSample = 0;
            var sampleInterval = data.SafeGetValue<double>(DataParameterNames.ActualSampleInterval);

            var startTimes = data.SafeGet<SAListParameter<float>>(DataParameterNames.SegmentStartTime).Value;
            var startSamples = data.SafeGet<SAListParameter<int>>(DataParameterNames.SegmentStartSample).Value;

            // The two lists are trusted only up to the shorter of their lengths.
            var numberOfSegments = Math.Min(startTimes.Length, startSamples.Length);
            // Scans from the last segment backwards, so the first hit is the latest segment that
            // starts at or before the time.
            for (var segmentIndex = numberOfSegments - 1; segmentIndex >= 0; --segmentIndex)
            {
                targetSegmentStartTime = startTimes[segmentIndex];
                if (targetSegmentStartTime <= timeInModelSpace)
                {
                    targetSegmentStartSample = startSamples[segmentIndex];
                    targetSegmentIndex = segmentIndex;
                    break;
                }
            }

            var ret = targetSegmentStartSample * sampleInterval + timeInModelSpace - targetSegmentStartTime;
            // Times past the end of a segment's samples fall in the gap before the next segment.
            // In the example, 0.5 s in segment 0 exceeds its length of 1000*1e-4 = 0.1 s. With
            // roundMiddlePoint set, such a time snaps to the next segment's start on the trace
            // axis (0.1); otherwise it becomes NaN. The last segment has no such check.
            if (targetSegmentIndex + 1 < numberOfSegments)
            {
                var nextSegmentStartTime = startTimes[targetSegmentIndex + 1];
                var nextSegmentStartSample = startSamples[targetSegmentIndex + 1];
                var segmentTimeLength = (nextSegmentStartSample - targetSegmentStartSample) * sampleInterval;
                if (timeInModelSpace - targetSegmentStartTime > segmentTimeLength)
                {
                    if (roundMiddlePoint)
                    {
                        ret = nextSegmentStartSample * sampleInterval;
                    }
                    else
                    {
                        ret = double.NaN;
                    }
                }
            }

            return ret + GetAcquisitionTimeOffset(data, traceData);
        }

        /// <summary>
        /// Inverse of ConvertToTraceTime. It removes the acquisition offset, finds the segment by
        /// sample-based start time, and rebuilds the real time from that segment's start time. With
        /// the example segments, a trace time of 0.12 hits segment 1 at 0.1 and gives 1.0 + 0.02 =
        /// 1.02. Gap times that ConvertToTraceTime rounded forward come back as the next segment's
        /// start.
        /// </summary>
        public static double ConvertToUITime(IDataDictionary data, double traceTime, TraceData traceData)
        {
            // Need to "undo" the acqTimeOffset
            double putTimeBack = traceTime - GetAcquisitionTimeOffset(data, traceData);

            // In the default this will make no change. But if segmented capture
            // occured (typically involving a gap), add in the start time of the 
            // segment that contains the measurement

            // Defaults
            double outputTime = putTimeBack;

            var sampleInterval = data.SafeGetValue<double>(DataParameterNames.ActualSampleInterval);

            var startTimes = data.SafeGet<SAListParameter<float>>(DataParameterNames.SegmentStartTime).Value;
            var startSamples = data.SafeGet<SAListParameter<int>>(DataParameterNames.SegmentStartSample).Value;

            // With no segments, the loop does nothing and the output stays equal to the trace time
            // minus the offset.
            var numberOfSegments = Math.Min(startTimes.Length, startSamples.Length);

            // Segment 0 is taken as a fallback even when the time comes before its start sample,
            // so early times are placed relative to the first segment.
            for (int segmentIndex = numberOfSegments - 1; segmentIndex >= 0; --segmentIndex)
            {
                double hitTime = startSamples[segmentIndex] * sampleInterval;

                if (hitTime <= putTimeBack || segmentIndex == 0)
                {
                    outputTime = startTimes[segmentIndex] + putTimeBack - hitTime;
                    break;
                }
            }

            // Removes the first-pulse offset that ConvertToTraceTime added, so that time start
            // stays measured from the first pulse in that mode.
            if ((PulseTimeStartReportMode)data.SafeGetValue<PulseTimeStartReportMode>(DataParameterNames.DemodPulseTimeStartReportMode) == PulseTimeStartReportMode.RelativeToFirstPulse)
            {
                return outputTime - data.SafeGetValue<double>(DataParameterNames.FirstPulseTimeOffsetFromTrigger);
            }
            else
            {
                return outputTime;
            }
        }
        #region Pulse Mode
        /// <summary>
        /// Depends on TraceData ordering: every member whose value is at or below PhaseResidual
        /// qualifies, plus RawTime and PowerCorrelation. Inserting new members before PhaseResidual
        /// silently changes this result.
        /// </summary>
        public static bool IsSegmentedCaptureSupportedTrace(TraceData traceData)
        {
            return (traceData <= TraceData.PhaseResidual || traceData == TraceData.RawTime || traceData == TraceData.PowerCorrelation);
        }

        /// <summary>
        /// Gives the smallest span a scatter plot's auto-scale may use for each metric, so that
        /// nearly constant values do not collapse the axis. Unlisted metrics get float.Epsilon,
        /// which in effect sets no minimum.
        /// </summary>
        private static float GetScatterMinimumAutoScaleRange(TableMetric metric)
        {
            switch (metric)
            {
                case TableMetric.PeakLevel:
                    return 0.1f;
                case TableMetric.FrequencyMean:
                    return 1000f;
                case TableMetric.PulseWidth:
                case TableMetric.Pri:
                    return 1e-06f;
                case TableMetric.Prf:
                    return 10f;
                case TableMetric.RiseTime:
                case TableMetric.FallTime:
                    return 1e-08f;
                default:
                    return float.Epsilon;
            }
        }

        /// <summary>
        /// Widens the playback range to cover the pulses from the start pulse number to the stop
        /// pulse number, then restarts acquisition. Rise times come from the table column at index
        /// NumberOfMeasReadFetchResults and fall times from column 21. The method returns without
        /// changes if either column is missing, the columns differ in length, they are empty, or
        /// the stop pulse lies beyond the table.
        /// </summary>
        private void ApplyStartStopPulseNumbers()
        {
            var startPulseRisingEdge = 0.0;
            var stopPulseFallingEdge = 0.0;

            var pulseTable = DataDictionary.SafeGet<SAListParameterArray<float>>("LongPulseTableResultArray");

            var riseTime = pulseTable[NumberOfMeasReadFetchResults].Value;
            var fallTime = pulseTable[21].Value;
            if (riseTime == null || fallTime == null)
            {
                return;
            }

            var riseTimes = (float[])riseTime.ToArray();
            var fallTimes = (float[])fallTime.ToArray();
            if (riseTimes.Length != fallTimes.Length || riseTimes.Length == 0)
            {
                return;
            }

            // Pulse numbers are 1-based in the settings and 0-based in the arrays.
            var startPulse = GetInt32Value(DataParameterNames.StartPulseNumber) - 1;
            var stopPulse = GetInt32Value(DataParameterNames.StopPulseNumber) - 1;
            if (riseTimes.Length <= stopPulse)
            {
                return;
            }

            startPulseRisingEdge = riseTimes[startPulse];
            stopPulseFallingEdge = fallTimes[stopPulse];

            var sampleInterval = _macMeas.SampleInterval;

            double playbackStart;
            double playbackWindow;
            // In a gated capture, playback must start on a gate boundary. Each gate starts at its
            // trigger sample times the sample interval, minus the pre-trigger time. The start tag
            // is the last gate beginning before the start pulse's rising edge, and the stop tag is
            // the last gate beginning before the stop pulse's falling edge.
            if (_macMeas.IsGatedCapture)
            {
                var preTriggerTime = -_macMeas.GateStartTriggerDelay;
                var startTag = _macMeas.GateInfo.LastOrDefault(tag => tag.TriggerTime * sampleInterval - preTriggerTime < startPulseRisingEdge);
                if (startTag == null)
                {
                    return;
                }
                var stopTag = _macMeas.GateInfo.LastOrDefault(tag => tag.TriggerTime * sampleInterval - preTriggerTime < stopPulseFallingEdge);
                if (stopTag == null)
                {
                    return;
                }

                playbackStart = startTag.TriggerTime * sampleInterval - preTriggerTime;
                // Counts samples from the start gate's trigger to the stop gate's trigger, then
                // adds the stop gate's own length (EndSample - StartSample), so the window ends
                // where the stop gate ends.
                var numberOfGatedSamples = (stopTag.TriggerTime - startTag.TriggerTime) + stopTag.EndSample - stopTag.StartSample;
                playbackWindow = numberOfGatedSamples * sampleInterval;
            }
            else
            {
                // Without gating, both edges are padded by ten times the larger of the
                // extra-sample setting and 50 samples. For example, 20 extra samples at a 1e-8 s
                // interval give max(20, 50) * 1e-8 * 10 = 5e-6 s on each side.
                var preEdgeSamples = GetInt32Value(DataParameterNames.DemodPulseAcqExtraSmp);

                var extraAcqIntoRecord = Math.Max(preEdgeSamples, 50) * sampleInterval * 10;
                playbackStart = startPulseRisingEdge - extraAcqIntoRecord;
                var playbackStop = stopPulseFallingEdge + extraAcqIntoRecord;
                playbackWindow = playbackStop - playbackStart;
            }

            // We need to set the WindowLength to zero so that it can't limit the MoveResolutionPoints setting, 
            // which puts the moment under the cursor.
            var windowLengthParameter = DataDictionary.SafeGet<IDoubleParameter>(DataParameterNames.WindowLength);
            windowLengthParameter.Value = 0;

            {
                // Playback start is only ever moved earlier and playback stop only later, so an
                // existing wider range is kept.
                var playbackStartParameter = DataDictionary.SafeGet<IDoubleParameter>(DataParameterNames.PlaybackStart);
                if (playbackStart < playbackStartParameter.Value)
                {
                    playbackStartParameter.Value = playbackStart;
                }
                var playbackStop = DataDictionary.SafeGet<IDoubleParameter>(DataParameterNames.PlaybackStop);
                if (playbackStop.Value < playbackStart + playbackWindow)
                {
                    playbackStop.Value = playbackStart + playbackWindow;
                }
            }


            // This seems to be the only way to move an analysis line
            DataDictionary.SafeGet<IDoubleParameter>(DataParameterNames.CurrentPosition).Value = playbackStart;
            // The window length is restored only after the position has moved, so the zeroed
            // length cannot constrain the move.
            windowLengthParameter.Value = playbackWindow;

			// We need to request a new acquisition, since all we changed was the playback settings. There may be more efficient ways to do this, but since we are processing segmented capture, we know that the whole window is there, so the longest look back is the full window. And this will immediate start a new capture with full debug (iqRawData) turned on.
            AbortAndRestart(true);
        }

        /// <summary>
        /// Builds a correlation reference from the raw IQ of one measured pulse, trimmed by the
        /// start and end offsets. The pulse number is 1-based. The start time is pushed later by
        /// the start offset, and the stop time is pulled earlier by the end offset. Both times
        /// include the pulse's acquisition time offset so they index into IqRawData. Table values
        /// are read under the data lock, and IQ is copied under the engine setup lock.
        /// </summary>
        private void CopyCorrelationReferenceFromMeasured()
        {
            double startTime;
            double stopTime;

            lock (DataObject.SyncRoot)
            {
                var pulseIndex = DataDictionary.SafeGetValue<int>("CorrelationPulseNumber") - 1;
                var topStartTimes = DataDictionary.SafeGet<SAListParameter<float>>("TopStartTime").Value;
                var topStopTimes = DataDictionary.SafeGet<SAListParameter<float>>("TopStopTime").Value;
                var acqTimeOffsets = DataDictionary.SafeGet<SAListParameter<float>>("AcqTimeOffset").Value;

                // The three lists are used only up to the shortest of their lengths; a pulse
                // beyond that range posts an error and changes nothing.
                var numberOfPulses = Math.Min(topStartTimes.Length, Math.Min(topStopTimes.Length, acqTimeOffsets.Length));
                if (numberOfPulses <= pulseIndex)
                {
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Pulse not found");
                    return;
                }

                var startOffset = DataDictionary.SafeGetValue<double>("CorrelationStartOffset");
                startTime = topStartTimes[pulseIndex] + acqTimeOffsets[pulseIndex] + startOffset;
                var endOffset = DataDictionary.SafeGetValue<double>("CorrelationEndOffset");
                stopTime = topStopTimes[pulseIndex] + acqTimeOffsets[pulseIndex] - endOffset;
            }

            // Times are rounded to the nearest sample. For example, 10e-6 s at a 1e-8 s interval
            // gives sample 1000. A stop sample that is not after the start sample is rejected.
            var startSample = (int)Math.Round(startTime / _macMeas.SampleInterval);
            var stopSample = (int)Math.Round(stopTime / _macMeas.SampleInterval);
            if (stopSample - startSample <= 0)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Data too short");
                return;
            }

            var correlationReference = DataDictionary.SafeGet<NativeSingleListParameter>("CorrelationReference");
            lock (_macMeas.BebopSetupLock())
            {
                var referenceArray = correlationReference.Value.RefArray;
                // The stop sample is included, so the reference holds (stop - start + 1) I/Q
                // pairs, stored interleaved as two floats per sample. That is why the buffer size
                // doubles the count and why source indexes use sample*2 and sample*2+1.
                referenceArray.Resize((stopSample - startSample + 1) * 2);

                var index = 0;
                for (var sample = startSample; sample <= stopSample; sample++)
                {
                    NativeArray.At(referenceArray, index, _macMeas.IqRawData[sample * 2]);
                    index++;
                    NativeArray.At(referenceArray, index, _macMeas.IqRawData[sample * 2 + 1]);
                    index++;
                }

                // Assigning a new list value wrapping the filled array publishes the result to the
                // parameter.
                correlationReference.Value = new NativeSingleListValue(referenceArray);
            }
        }

        /// <summary>
        /// The registry flag is read once and cached in the static nullable; later registry changes
        /// are not seen until the process restarts. Whatever value the lookup leaves in the out
        /// variable is cached, even if the key is absent.
        /// </summary>
        public static bool SupportsAutoGrouping()
        {
            if (!_supportsAutoGrouping.HasValue)
            {
                Xsa.InstConfiguration.RegHelper.TryGetKeyValue(Xsa.InstConfiguration.RegistryKeys.InstallDbDefaultKey,
                    "EnablePulseAutoGrouping", out bool value);
                _supportsAutoGrouping = value;
            }
            return _supportsAutoGrouping.Value;
        }

        /// <summary>
        /// Use this for testing autogrouping or emitters user interface.
        /// </summary>
        /// <param name="pulseCount"></param>
        private void AlterPulseTableResults(int pulseCount)
        {
            // Overwrites the top-level column (index 2) for the first pulseCount pulses with
            // Gaussian values of standard deviation 0.2. The mean is normally -10, 0 when index %
            // 13 == 1, and -20 when index % 23 == 1 but not % 13 == 1. For example, index 1 and
            // index 14 get 0, and index 24 gets -20. pulseCount must not exceed the column length.
            var pulseTable = DataDictionary.SafeGet<SAListParameterArray<float>>(InternalParameterNames.PulseTableResultArray);
            var topLevels = (float[])pulseTable[2].Value.ToArray();
            for (var pulseIndex = 0; pulseIndex < pulseCount; pulseIndex++)
            {
                var shift = -10.0;
                if (pulseIndex % 13 == 1)
                {
                    shift = 0.0;
                }
                else if (pulseIndex % 23 == 1)
                {
                    shift = -20.0;
                }

                topLevels[pulseIndex] = (float)GetGaussianRandomNumber(shift, 0.2);
            }
            pulseTable[2].Value = new SAListValue<float>(topLevels);
        }

        /// <summary>
        /// Box-Muller transform turning two uniform draws into one normally distributed sample.
        /// </summary>
        private static double GetGaussianRandomNumber(double mean, double standardDeviation)
        {
            // Uses the Box-Muller transform. Doesn't look very clean but doing it for testing.
            var r1 = 1.0 - _random.NextDouble();
            // Subtracting from 1.0 moves NextDouble's [0, 1) range to (0, 1], so Math.Log never
            // receives zero.
            var r2 = 1.0 - _random.NextDouble();

            var normalRandom = Math.Sqrt(-2.0 * Math.Log(r1)) * Math.Sin(2.0 * Math.PI * r2);
            return mean + standardDeviation * normalRandom;
        }

        /// <summary>
        /// Assigns emitter IDs 1 to 4 to pulses by clustering on the enabled criteria. If every
        /// criterion is off, the emitter ID trace is left untouched.
        /// </summary>
        private void AutoGroupPulses(int pulseCount)
        {
            // Nothing to do if auto grouping is disabled
            var isAutoGroupingEnabled =
                GetBooleanValue(BooleanParameterNames.AutoGroupTopLevelEnable) ||
                GetBooleanValue(BooleanParameterNames.AutoGroupFrequencyMeanEnable) ||
                GetBooleanValue(BooleanParameterNames.AutoGroupWidthEnable) ||
                GetBooleanValue(BooleanParameterNames.AutoGroupModulationEnable);
            if (!isAutoGroupingEnabled)
            {
                return;
            }

            var pulseTable = DataDictionary.SafeGet<SAListParameterArray<float>>(InternalParameterNames.PulseTableResultArray);
            // Each pulse starts in its own group, labelled with its own index.
            var groupIndexes = Enumerable.Range(0, pulseCount).ToArray();

            // For each pair i < j judged close, pulse j takes pulse i's current label. Because
            // later i values are processed afterwards, they can relabel j again. The result
            // therefore depends on pulse order and is not a full transitive merge.
            for (var pulseIndex = 0; pulseIndex < pulseCount; pulseIndex++)
            {
                for (var emitterPulseIndex = pulseIndex + 1; emitterPulseIndex < pulseCount; emitterPulseIndex++)
                {
                    if (AreInSameGroup(pulseIndex, emitterPulseIndex, pulseTable))
                    {
                        groupIndexes[emitterPulseIndex] = groupIndexes[pulseIndex];
                    }
                }
            }

            // Groups are ranked by member count, largest first. Distinct keeps first-appearance
            // order and OrderBy is stable, so groups of equal size stay in the order they first
            // appear.
            var targetGroups = (from groupIndex in groupIndexes.Distinct()
                                orderby groupIndexes.Count(value => value == groupIndex) descending
                                select groupIndex).ToArray();

            // Pulses outside the four largest groups keep NaN, meaning no emitter.
            var emitterIdTraceValues = Enumerable.Repeat(float.NaN, pulseCount).ToArray();
            for (var pulseIndex = 0; pulseIndex < pulseCount; ++pulseIndex)
            {
                // The group's rank is its position in the sorted list, so only ranks 0 to 3 map to
                // IDs 1 to 4.
                var targetGroup = Array.FindIndex(targetGroups, value => value == groupIndexes[pulseIndex]);

                // Emitter IDs are 1-indexed (1st=1, 2nd=2, 3rd=3, etc)
                if (0 <= targetGroup && targetGroup < 4)
                {
                    emitterIdTraceValues[pulseIndex] = targetGroup + 1; // +1 since the target group ids are 1-indexed
                }
            }

            DataDictionary.SafeGet<SAListParameter<float>>(DataParameterNames.DetectedEmitterIdTraces).Value = new SAListValue<float>(emitterIdTraceValues);
        }

        /// <summary>
        /// Decides whether two pulses are close enough to share a group. Each enabled numeric
        /// criterion adds the squared difference divided by its normalization: top level (column
        /// 2), frequency mean (column 27) and width (column 22). A modulation mismatch (column 45)
        /// adds a fixed distance. For example, with top level and width enabled, differences of 0.5
        /// and 1.0 normalizations give 0.25 + 1.0 = 1.25. With a threshold multiplier of 1, that is
        /// below 2 * 1, so the pulses group together.
        /// </summary>
        private bool AreInSameGroup(int pulseIndex1, int pulseIndex2, SAListParameterArray<float> pulseTable)
        {
            var judgementCount = 0;
            double distance = 0;

            if (GetBooleanValue(BooleanParameterNames.AutoGroupTopLevelEnable))
            {
                var normalizationFactor = DataDictionary.SafeGetValue<double>(DoubleParameterNames.AutoGroupTopLevelNormalization);
                var topLevels = pulseTable[2].Value;
                distance += Square((topLevels[pulseIndex1] - topLevels[pulseIndex2]) / normalizationFactor);
                ++judgementCount;
            }

            if (GetBooleanValue(BooleanParameterNames.AutoGroupFrequencyMeanEnable))
            {
                var normalizationFactor = DataDictionary.SafeGetValue<double>(DoubleParameterNames.AutoGroupFrequencyMeanNormalization);
                var frequencyMeans = pulseTable[27].Value;
                distance += Square((frequencyMeans[pulseIndex1] - frequencyMeans[pulseIndex2]) / normalizationFactor);
                ++judgementCount;
            }

            if (GetBooleanValue(BooleanParameterNames.AutoGroupWidthEnable))
            {
                var normalizationFactor = DataDictionary.SafeGetValue<double>(DoubleParameterNames.AutoGroupWidthNormalization);
                var widths = pulseTable[22].Value;
                distance += Square((widths[pulseIndex1] - widths[pulseIndex2]) / normalizationFactor);
                ++judgementCount;
            }

            if (GetBooleanValue(BooleanParameterNames.AutoGroupModulationEnable))
            {
                var modulations = pulseTable[45].Value;
                distance += modulations[pulseIndex1] == modulations[pulseIndex2] ? 0 : DataDictionary.SafeGetValue<double>(DoubleParameterNames.AutoGroupModulaionDistance);
                ++judgementCount;
            }

            // The limit grows with the number of enabled criteria. A zero normalization factor
            // produces infinity or NaN, and the comparison then returns false, so the pulses are
            // not grouped.
            return distance < judgementCount * DataDictionary.SafeGetValue<double>(DoubleParameterNames.AutoGroupDistanceThresholdMultiplier);
        }

        private static double Square(double value)
        {
            return value * value;
        }

        /// <summary>
        /// Returns true at once if the reference came from a recalled PDW file. Otherwise it checks
        /// that all five engine reference vectors hold exactly the inclusive pulse count. Here
        /// `numberOfPulses` holds the zero-based start index, so start 3 and stop 7 give 7 - 2 = 5.
        /// </summary>
        private bool ReferenceTableHasValue()
        {
            if (DataDictionary.SafeGetValue<bool>(InternalParameterNames.ScoringReferencePdwRecalled))
            {
                return true;
            }

            var numberOfPulses = DataDictionary.SafeGetValue<int>(DataParameterNames.ScoringStartPulseNumber) - 1;
            var count = DataDictionary.SafeGetValue<int>(DataParameterNames.ScoringStopPulseNumber) - numberOfPulses;
            return _macMeas.CheckVectorLength("pulseScoreRefTopLevelDBmV", count)
                && _macMeas.CheckVectorLength("pulseScoreRefWidthSecV", count)
                && _macMeas.CheckVectorLength("pulseScoreRefPriSecV", count)
                && _macMeas.CheckVectorLength("pulseScoreRefFreqMeanHzV", count)
                && _macMeas.CheckVectorLength("pulseScoreRefFmSlopeHzUsecV", count);
        }

        /// <summary>
        /// Copies the inclusive pulse range from table columns 2, 22, 24, 27 and 43 into reference
        /// rows 0 to 4. It uses the same zero-based start and inclusive count as
        /// ReferenceTableHasValue.
        /// </summary>
        private void CopyScoringReferenceFromTable()
        {
            var numberOfPulses = DataDictionary.SafeGetValue<int>(DataParameterNames.ScoringStartPulseNumber) - 1;
            var numberOfPulsesStop = DataDictionary.SafeGetValue<int>(DataParameterNames.ScoringStopPulseNumber);
            var count = numberOfPulsesStop - numberOfPulses;

            var pulseTable = DataDictionary.SafeGet<SAListParameterArray<float>>(InternalParameterNames.PulseTableResultArray);
            var topLevels = pulseTable[2].Value;
            var widths = pulseTable[22].Value;
            var risePeaks = pulseTable[24].Value;
            var frequencyMeans = pulseTable[27].Value;
            var frequencyModulationSlopes = pulseTable[43].Value;

            // Only the top-level column is checked for length; the other four columns are read
            // over the same range. A range larger than MaxScoringReferencePulses also aborts with
            // a warning and leaves the reference table unchanged.
            if (count > MaxScoringReferencePulses || topLevels.Length < numberOfPulsesStop)
            {
                var message = string.Format(ApplicationResourceHelper.GetMessage(CommonResources.PulseScoringReferenceTableNotUpdated));
                MessageService.PostWarningMsg(ScpiStatusNumber.SettingsConflict, message);
                return;
            }

            var referenceTable = DataDictionary.SafeGet<SAListParameterArray<float>>(InternalParameterNames.ScoringReferenceTableArray);

            // For those pulses we will not change the scored values of these pulses
            var scoringTopLevels = new float[count];
            // ToArray is taken on the whole column before the slice is copied, so each row holds
            // its own array.
            Array.Copy(topLevels.ToArray(), numberOfPulses, scoringTopLevels, 0, count);
            referenceTable[0].Value = new SAListValue<float>(scoringTopLevels);

            var scoringWidths = new float[count];
            Array.Copy(widths.ToArray(), numberOfPulses, scoringWidths, 0, count);
            referenceTable[1].Value = new SAListValue<float>(scoringWidths);

            var scoringRisePeaks = new float[count];
            Array.Copy(risePeaks.ToArray(), numberOfPulses, scoringRisePeaks, 0, count);
            referenceTable[2].Value = new SAListValue<float>(scoringRisePeaks);

            var scoringFrequencyMeans = new float[count];
            Array.Copy(frequencyMeans.ToArray(), numberOfPulses, scoringFrequencyMeans, 0, count);
            referenceTable[3].Value = new SAListValue<float>(scoringFrequencyMeans);

            var scoringFrequencyModulationSlopes = new float[count];
            Array.Copy(frequencyModulationSlopes.ToArray(), numberOfPulses, scoringFrequencyModulationSlopes, 0, count);
            referenceTable[4].Value = new SAListValue<float>(scoringFrequencyModulationSlopes);

            var referencePdwRecalled = DataDictionary.SafeGet<BooleanParameter>(InternalParameterNames.ScoringReferencePdwRecalled);
            // Clearing the recall flag makes ReferenceTableHasValue check the engine vectors again
            // rather than returning true.
            referencePdwRecalled.Value = false;
        }

        /// <summary>
        /// Sends reference rows 0 to 4, in order, to the five engine vectors that
        /// ReferenceTableHasValue checks. It should run after the reference table changes, so the
        /// engine scores against the current rows.
        /// </summary>
        private void UpdateScoringReference()
        {
            var referenceTable = DataDictionary.SafeGet<SAListParameterArray<float>>(InternalParameterNames.ScoringReferenceTableArray);
            _macMeas.SetVectorParameter("pulseScoreRefTopLevelDBmV", (float[])referenceTable[0].Value.ToArray(), true);
            _macMeas.SetVectorParameter("pulseScoreRefWidthSecV", (float[])referenceTable[1].Value.ToArray(), true);
            _macMeas.SetVectorParameter("pulseScoreRefPriSecV", (float[])referenceTable[2].Value.ToArray(), true);
            _macMeas.SetVectorParameter("pulseScoreRefFreqMeanHzV", (float[])referenceTable[3].Value.ToArray(), true);
            _macMeas.SetVectorParameter("pulseScoreRefFmSlopeHzUsecV", (float[])referenceTable[4].Value.ToArray(), true);
        }
        #endregion
        #endregion

        #region Scpi

        /// <summary>
        /// Registers the measurement's commands on top of the base set: trace enables, table
        /// queries and accumulated-trace commands under the CALCulate pulse node, import and
        /// export, then the debug store commands.
        /// </summary>
        public override void AddScpi( ScpiTree tree )
        {
            // Pull in base behaviors for Init, FETCh, etc, but there might not be a FETCh:SUMMary or other children.
            base.AddScpi( tree );
            AddTraceEnableScpi( tree );

            // Maybe limit this to just those measurements that support the table queries?
            ScpiNode parentNodeA = ParameterSetScpiBase.GetScpiNode( tree.Root, ScpiNodeName.CALCulatePulse, null );
            AddTableQueries( parentNodeA );

            // Maybe limit this to just those measurements that support the table queries?
            AddScpiCalcAccumulatedTrace(parentNodeA);

            // The diagnostic store commands that follow are wired to StoreBebopParams,
            // StoreBebopOutputs and StoreBebopAdhXml, so their empty-path defaults apply to
            // command input.
            AddImportExportCommands(tree);

            // Bebop analysis output
            StoreBebopInfo.AddDiagStoreBebopCommands( tree, base.ScpiName, StoreBebopParams, StoreBebopOutputs, null, StoreBebopAdhXml );

            // Pick up parameters for commands that add the pulsematch ":SDEFine" commands
            _fmtFeature.ConnectScpi( tree );
        }

        #endregion
    }
}
#pragma warning restore 1591
