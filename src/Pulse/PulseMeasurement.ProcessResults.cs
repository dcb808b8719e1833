/*
 * Runs the pulse measurement's acquisition and result processing. After the engine held in
 * _macMeas executes and calculates, OnProcessResults copies its pulse counts, timing, tables,
 * traces and spectrum scans into DataDictionary parameters while holding DisplaySyncRoot, then
 * sets playback scaling and clears the pending full-range flag. Demod, full-range and trend
 * settings are loaded onto the engine around the calculation, and AutoScale fills per-result axis
 * limits once until ResetAutoScaledStatus clears _isAutoScaled. Preset and state-recall handlers
 * enable or disable trigger-source choices depending on IsAuxWbDifSelected, and ExitProcessResults
 * may pause when a pulse-table metric meets the configured condition.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections; 
using System.Windows.Forms;
using System.Drawing.Design; 
using System.Collections.Generic; 
using Agilent.Physics;
using BriroDor;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements;
using BriroDor.Measurements.Common;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Steps.Interop;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Data;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using static BriroDor.MAC.Utilities;
using BriroDor.Serialize;
using Keyin = Keysight.SA;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Pulse
{
    public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
    {
        #region Calculation
        /// <summary>
        /// Full-range analysis is enabled only when a pending request or a recording is active and
        /// the mode is not None. The all-metrics flag follows the mode alone, so it can be true
        /// while full-range analysis itself is off.
        /// </summary>
        private void SetupFullRangeAnalysisParameters()
        {
            bool isFullRangeAnalysisPending = GetBooleanValue("IsFullRangeAnalysisPending");
            bool isRecording = GetBooleanValue("IsRecording");
            FullRangeAnalysisMode mode = DataDictionary.SafeGetValue<FullRangeAnalysisMode>("FullRangeAnalysisMode");

            _macMeas.IsFullRangeAnalysisEnabled = (isFullRangeAnalysisPending || isRecording) && mode != FullRangeAnalysisMode.None;
            _macMeas.IsAllMetricsFullRangeAnalysisEnabled = mode == FullRangeAnalysisMode.AllMetrics;
        }

        /// <summary>
        /// This check and the two after it treat a missing platform database key as unavailable. A
        /// present key must hold a boxed bool, or the cast throws.
        /// </summary>
        private bool IsLevelTqtAvailable()
        {
            return _platformDatabase.ContainsKey("LevelTqtAvailable")
                && (bool)_platformDatabase["LevelTqtAvailable"];
        }

        private bool IsFmtTqtAvailable()
        {
            return _platformDatabase.ContainsKey("FmtTqtAvailable")
                && (bool)_platformDatabase["FmtTqtAvailable"];
        }

        private bool IsFmtAvailable()
        {
            return _platformDatabase.ContainsKey("FmtAvailable")
                && (bool)_platformDatabase["FmtAvailable"];
        }

        /// <summary>
        /// Maps the preamp switch and band to one engine mode: off gives PreAmpNone, on with band
        /// High gives PreAmpHigh, and on with any other band gives PreAmpLow.
        /// </summary>
        private BriroDor.MAC.PhysicsEnums.PreAmpMode GetPreampMode()
        {
            PhysicsEnums.PreAmpMode preAmpMode = PhysicsEnums.PreAmpMode.PreAmpNone;
            if (DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                PreampBand preAmpBand = (PreampBand)DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band").Value;
                if (preAmpBand == PreampBand.High)
                {
                    preAmpMode = PhysicsEnums.PreAmpMode.PreAmpHigh;
                }
                else
                {
                    preAmpMode = PhysicsEnums.PreAmpMode.PreAmpLow;
                }
            }

            return preAmpMode;
        }

        /// <summary>
        /// Binds each demod trace to the engine output vector at the same position, so the order of
        /// this array decides which vector each trace gets: AmplitudeMeas takes vector 0 and
        /// PowerCorrelation takes vector 7.
        /// </summary>
        private void SetupOutputVectors()
        {
            TimeTraceData[] parameters = new TimeTraceData[] {
                TimeTraceData.AmplitudeMeas
                , TimeTraceData.AmplitudeRef
                , TimeTraceData.AmplitudeError
                , TimeTraceData.PhaseMeas
                , TimeTraceData.PhaseRef
                , TimeTraceData.PhaseError
                , TimeTraceData.Rho
                , TimeTraceData.PowerCorrelation
            };

            for (int i = 0; i < parameters.Length; i++)
            {
                _macMeas.DemodOutputData[GetDemodKey(parameters[i])] = _macMeas.GetDemodOutputVector(i);
            }
        }

        /// <summary>
        /// Restarts the time origin used to stamp each spectrum scan in OnProcessResults. The scans
        /// are cleared under DisplaySyncRoot, the same lock OnProcessResults holds while adding
        /// scans, so the two never overlap.
        /// </summary>
        private void ResetScans()
        {
            _scanStartTime = DateTime.Now;
            lock (DisplaySyncRoot)
            {
                _spectrumScans.Clear();
            }
        }

        /// <summary>
        /// Clearing these flags makes the next AutoScale pass recompute axis limits for every
        /// result; until then each result keeps the limits from its first scaled pass.
        /// </summary>
        private void ResetAutoScaledStatus()
        {
            for (int i = 0; i < PulseMeasurement.NumberOfResults; ++i)
            {
                _isAutoScaled[i] = false;
            }
        }
        #endregion //Calculation

        #region Overridden
        /// <summary>
        /// Acquisition is handed entirely to the engine; its results are read later in
        /// OnProcessResults.
        /// </summary>
        protected override void OnAcquisition()
        {
            _macMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            // Status bits are published before the abort check, so they reach the status manager
            // even when processing stops early.
            _statusBitsManager.SetStatusBits(_macMeas.StatusBits);
            
            CalcResults();
            // After an aborted calculation nothing is copied, and the dictionary, the scans and
            // the pending full-range flag keep their previous values.
            if(_macMeas.IsAborted)
            {
                return;
            }

			lock (DisplaySyncRoot)
			{
				// Trend-line and histogram settings are handed to the engine inside the lock,
				// after this pass's CalculateResults has already run.
				SetupTrendLineParameters();
				
				// The detected count arrives boxed in the demod output and is unboxed to int. It
				// is passed on to the pulse table and to auto-grouping below.
				int numberOfPulses = (int)_macMeas.DemodOutputData["pulseAcqDetectedPulseCount"];

				double sampleInterval = _macMeas.SampleInterval;
				// For example, a 10 ns sample interval gives 1 / 1e-8 / 1.28 = 78.125 MHz. That
				// value becomes ActualSpan and sets the spectrum scan X axis below.
				double samplingFrequency = 1.0 / sampleInterval / 1.28f; // convert the sampling frequency from real-time into analysis time;
				SetDoubleValue("ActualSampleInterval", sampleInterval);
				// The result length spans N-1 intervals between N samples, so 1001 samples at 10
				// ns give 10 µs.
				SetDoubleValue("ActualResultLength", ((_macMeas.RawTimeTrace.Length - 1) * sampleInterval));
				SetDoubleValue("ActualRbw", (float)_macMeas.SpectrumOutputData["resBW3dB"]); 
				SetDoubleValue("ActualSpan", samplingFrequency);
				// Converts the engine's settling length from samples to seconds.
				SetDoubleValue("ActualExtraAcquisitionLength", _macMeas.ActualHWSettlingLengthInSample * sampleInterval);

				DataDictionary.SafeGet<IIntParameter>("DetectedPulseCount").Value = numberOfPulses;
				SetDoubleValue("DetectedThresholdLevel", (float)_macMeas.DemodOutputData["pulseAcqDetectedThreshDbm"]);
				SetDoubleValue("PdfRange", _macMeas.PdfXRange);

				GetPulseTableResults(numberOfPulses);
				GetTimeData();
				GetOutputVectors();
				GetLongPulseTableResults();
				GetSummaryResult();

				ImportLongPulseTableResults();
				AutoGroupPulses(numberOfPulses);

				TimeSpan interval = DateTime.Now - _scanStartTime;

				var arraySegment = (ArraySegmentEx<float>)_macMeas.SpectrumOutputData["AcquisitionSpectrum"];

				// Each scan is stored with the seconds elapsed since ResetScans last set
				// _scanStartTime.
				_spectrumScans.Add(arraySegment.ToArray(), interval.TotalSeconds);
				
                // The X axis is centred on the center frequency. XFirst lies half the span below
                // it, and XDelta divides the span over Length-1 gaps, so the last bin lands half
                // the span above. With a 78.125 MHz span and 1001 bins, XDelta is 78.125 kHz.
                _spectrumScans.XFirst = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency").Value - samplingFrequency / 2;
                _spectrumScans.XDelta = samplingFrequency / (arraySegment.Length - 1);

                // A finished recording ends continuous mode and prepares playback. The recording
                // is marked available, the long pulse table is marked unavailable, and the
                // playback X reference is set to zero.
                if (_macMeas.IsRecording)
				{
					_macMeas.IsRecording = false;
					DataDictionary.SafeGet<IBooleanParameter>("IsRecording").Value = false;
					ContinuousMode.Value = false;
					DataDictionary.SafeGet<IBooleanParameter>("IsRecordingAvailable").Value = true;
					DataDictionary.SafeGet<IBooleanParameter>("IsLongPulseTableAvailable").Value = false;

					SetDoubleValue("PlaybackXRefValue", 0.0);
					double recordLength;
		            // Gated captures take the record length from the gate end time, which is also
		            // published. Otherwise the configured RecordLength is used. The playback X
		            // axis then shows the record over ten divisions.
		            if( _macMeas.IsGatedCapture)
		            {
		                recordLength = _macMeas.GateEndTime;
			            SetDoubleValue("GateEndTIme", recordLength);
		            }
		            else
		            {
			            recordLength = DataDictionary.SafeGetValue<double>("RecordLength");
		            }

	                SetDoubleValue("PlaybackXScalePerDiv", recordLength / 10.0);
				}

				// A non-empty recording file name also marks the recording available, even when no
				// recording finished in this pass.
				if(!string.IsNullOrEmpty(_macMeas.RecordingFilename))
				{
					DataDictionary.SafeGet<IBooleanParameter>("IsRecordingAvailable").Value = true;
				}
			}
			
			// This block runs outside the display lock. It marks the long table available and
			// derives the playback Y axis from the pulse levels: the reference sits 10% of the
			// range above the maximum, and the scale spreads 120% of the range over ten divisions.
			if (_macMeas.IsFullRangeAnalysisEnabled)
			{
				DataDictionary.SafeGet<IBooleanParameter>("IsLongPulseTableAvailable").Value = true;

				var longPulseTableResultArray = DataDictionary.SafeGet<IListParameterArray>("LongPulseTableResultArray");
				// The pulse levels are the TopLevel column, the one the long table also counts its pulses by.
				var enumerable = ((IParameter<ListValue>)longPulseTableResultArray[(int)TableMetric.TopLevel]).Value.Cast<float>();

				// An empty column leaves the previous playback Y scaling unchanged. The range is
				// floored at 10, so levels from -30 to -25 give a range of 10, a reference of
				// RoundYScaleValue(-24) = -24 and a scale of about 1.2 per division.
				if (enumerable.Any())
				{
					double max = enumerable.Max();
					double min = enumerable.Min();
					double range = Math.Max(max - min, 10.0);

					SetDoubleValue("PlaybackYRefValueArray", RoundYScaleValue(max + range * 0.1));
					SetDoubleValue("PlaybackYScalePerDivArray", RoundYScaleValue(range * 1.2 / 10.0));
				}
			}

			// The flag is cleared after every pass that was not aborted, so a full-range request
			// is served once. The next pass runs full-range analysis only if it is requested again
			// or recording is active.
			DataDictionary.SafeGet<IBooleanParameter>("IsFullRangeAnalysisPending").Value = false;

			// When TriggerUtils.IsRfBurstRel holds, the raw IQ data are passed to AdjustRfBurstRel
			// as an IQ trace after all other results are published.
			if(BriroDor.Measurements.Misc.TriggerUtils.IsRfBurstRel(DataDictionary))
			{
				BriroDor.Measurements.Misc.TriggerUtils.AdjustRfBurstRel<float>(_macMeas, DataDictionary, _macMeas.IqRawData, isIQtrace:true);
			}

            DataDictionary.SafeGet<IDoubleParameter>("CurrentPositionUI").Value = _macMeas.CurrentPosition;
		}

		/// <summary>
		/// Demod and full-range settings are set on the engine before CalculateResults runs, so the
		/// calculation uses this pass's settings.
		/// </summary>
		private void CalcResults()
		{
			SetupDemodParameters();
			SetupFullRangeAnalysisParameters();
			_macMeas.CalculateResults();
		}

		/// <summary>
		/// Pausing happens after the base exit step, and only when pause is enabled and at least
		/// one value of the chosen pulse-table metric meets the pause condition.
		/// </summary>
		protected override void ExitProcessResults()
		{
			base.ExitProcessResults();

			if (GetBooleanValue("DemodMeasPauseEnable") && IsMeasurementPauseTriggered())
			{
				Pause();
			}
		}

        /// <summary>
        /// After a preset, WidebandIFPower is disabled and every source in
        /// _unavailableTriggerSourcesForAuxWbdif is enabled again.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            bool isAuxWbdifSelected = false;
            SetTriggerSourceEnumMemberStateForAuxWbDif(isAuxWbdifSelected);
        }

        /// <summary>
        /// The two groups are toggled in opposite directions. With the aux path, WidebandIFPower is
        /// enabled and the listed sources are disabled; without it, the reverse applies.
        /// </summary>
        private void SetTriggerSourceEnumMemberStateForAuxWbDif(bool isAuxWbdifSelected)
        {
            IEnumParameter triggerSourceParameter = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            triggerSourceParameter.GetEnumMemberInfo(TriggerSource.WidebandIFPower).Enabled = isAuxWbdifSelected;
            foreach (TriggerSource unavailableTriggerSource in _unavailableTriggerSourcesForAuxWbdif)
            {
                triggerSourceParameter.GetEnumMemberInfo(unavailableTriggerSource).Enabled = !isAuxWbdifSelected;
            }
        }

        protected override void OnStateRecalling(object sender, EventArgs e)
        {
            base.OnStateRecalling(sender, e);

            // Recall events that carry no values table are ignored once the base handler has run.
            SaveRecallValuesTableArgs event_args = e as SaveRecallValuesTableArgs;
            if (event_args == null || event_args.ValuesTable == null)
            {
                return;
            }

            CancelTriggerSourceWhenNotValid(event_args.ValuesTable);
        }

        private void CancelTriggerSourceWhenNotValid(Hashtable valuesTable)
        {
            if (!valuesTable.Contains("TriggerSource"))
            {
                return;
            }

            // The recalled entry is read as a nested object array whose first element holds the
            // enum value at position 1; any other shape throws here. IQCommon_InfoBw must also be
            // present in the table as a boxed double.
            TriggerSource triggerSource = (TriggerSource)((object[])((object[])valuesTable["TriggerSource"])[0])[1];
            // The bandwidth taken from the recalled table, not the current one, chooses which
            // validity rule applies.
            bool isTriggerSourceInvalid = IsAuxWbDifSelected((double)valuesTable["IQCommon_InfoBw"]) 
                ? IsTriggerSourceNotValidForAuxWbDif(triggerSource)
                : IsTriggerSourceNotValidForNormalDif(triggerSource);
            // An invalid source is removed from the values table. A valid one has its enum member
            // enabled, because SetTriggerSourceEnumMemberStateForAuxWbDif may have disabled it for
            // the previous path selection.
            if (isTriggerSourceInvalid)
            {
                valuesTable.Remove("TriggerSource");
            }
            else
            {
                DataDictionary.SafeGet<IEnumParameter>("TriggerSource").GetEnumMemberInfo(triggerSource).Enabled = true;
            }
        }

        private bool IsTriggerSourceNotValidForNormalDif(TriggerSource triggerSource)
        {
            return triggerSource == TriggerSource.WidebandIFPower;
        }

        /// <summary>
        /// After recall, the enabled trigger sources are recomputed from the information bandwidth
        /// that is now current.
        /// </summary>
        protected override void OnStateRecalled(object sender, EventArgs e)
        {
            base.OnStateRecalled(sender, e);

            bool isAuxWbdifSelected = IsAuxWbDifSelected(DataDictionary.SafeGet<IFrequencyParameter>("IQCommon_InfoBw").Value);
            SetTriggerSourceEnumMemberStateForAuxWbDif(isAuxWbdifSelected);
        }

        /// <summary>
        /// The aux path counts as selected only when it is available and the bandwidth strictly
        /// exceeds MaxInfoBandwidthWBDIF. A bandwidth equal to the maximum stays on the normal
        /// path.
        /// </summary>
        private bool IsAuxWbDifSelected(double infoBw)
        {
            bool isAuxWbDifAvailable = DataDictionary.SafeGet<IBooleanParameter>("IsAuxWBDIFAvailable").Value;
            double maxInfoBwWbdif = DataDictionary.SafeGet<IFrequencyParameter>("MaxInfoBandwidthWBDIF").Value;
            return isAuxWbDifAvailable && infoBw > maxInfoBwWbdif;
        }

        private bool IsTriggerSourceNotValidForAuxWbDif(TriggerSource value)
        {
            foreach(var incompatibleValue in _unavailableTriggerSourcesForAuxWbdif)
            {
                if (value == incompatibleValue)
                {
                    return true;
                }
            }

            return false;
        }
		#endregion
        #region Pause
        /// <summary>
        /// The metric setting is cast to an index that selects one column of the pulse table. The
        /// pause fires if any pulse value in that column matches, so an empty column never triggers
        /// it.
        /// </summary>
        private bool IsMeasurementPauseTriggered()
		{
			int triggerMetricsIndex = (int)DataDictionary.SafeGet<IParameter>("DemodMeasPauseMetric").Value;
			var pulseTableResultArray = DataDictionary.SafeGet<SAListParameterArray<float>>("PulseTableResultArray");
			MeasurementPauseOperator op = DataDictionary.SafeGetValue<MeasurementPauseOperator>("DemodMeasPauseOper");
			double threshold1 = DataDictionary.SafeGetValue<double>("DemodMeasPauseThresh");
			double threshold2 = DataDictionary.SafeGetValue<double>("DemodMeasPauseThresh2");

			return pulseTableResultArray[triggerMetricsIndex].Value.Cast<float>()
				.Any(value => IsMetricsPauseTriggered(value, op, threshold1, threshold2));
		}

		/// <summary>
		/// The Absolute single-threshold operators compare magnitudes on both sides, but
		/// AbsoluteBetween compares |value| with the raw thresholds. Only the Between variants use
		/// threshold2. NaN fails every ordered comparison, so on NaN only NotEqual,
		/// AbsoluteNotEqual, NotBetween, AbsoluteNotBetween and IsNotValid return true. Unknown
		/// operators return false.
		/// </summary>
		private static bool IsMetricsPauseTriggered(float value, MeasurementPauseOperator op, double threshold1, double threshold2)
		{
			switch (op)
			{
				case MeasurementPauseOperator.Greater:
					return value > threshold1;
				case MeasurementPauseOperator.GreaterEqual:
					return value >= threshold1;
				case MeasurementPauseOperator.Less:
					return value < threshold1;
				case MeasurementPauseOperator.LessEqual:
					return value <= threshold1;
				case MeasurementPauseOperator.Equal:
					return value == threshold1;
				case MeasurementPauseOperator.NotEqual:
					return value != threshold1;
				case MeasurementPauseOperator.AbsoluteGreater:
					return Math.Abs(value) > Math.Abs(threshold1);
				case MeasurementPauseOperator.AbsoluteGreaterEqual:
					return Math.Abs(value) >= Math.Abs(threshold1);
				case MeasurementPauseOperator.AbsoluteLess:
					return Math.Abs(value) < Math.Abs(threshold1);
				case MeasurementPauseOperator.AbsoluteLessEqual:
					return Math.Abs(value) <= Math.Abs(threshold1);
				case MeasurementPauseOperator.AbsoluteEqual:
					return Math.Abs(value) == Math.Abs(threshold1);

				case MeasurementPauseOperator.AbsoluteNotEqual:
					return Math.Abs(value) != Math.Abs(threshold1);
				case MeasurementPauseOperator.IsNotValid:
					return float.IsNaN(value);
				case MeasurementPauseOperator.IsValid:
					return !float.IsNaN(value);
				case MeasurementPauseOperator.Between:
					return threshold1 <= value && value <= threshold2;
				case MeasurementPauseOperator.NotBetween:
					return !(threshold1 <= value && value <= threshold2);
				case MeasurementPauseOperator.AbsoluteBetween:
					return (threshold1 <= Math.Abs(value) && Math.Abs(value) <= threshold2);
				case MeasurementPauseOperator.AbsoluteNotBetween:
					return !((threshold1 <= Math.Abs(value) && Math.Abs(value) <= threshold2));
				default:
					break;
			}

			return false;
		}
		#endregion
        /// <summary>
        /// Passes the trend removal options, the trend buffer length and whether the histogram
        /// range is automatic to the engine.
        /// </summary>
        private void SetupTrendLineParameters()
        {
            _macMeas.IsTrendMeanRemoved = GetBooleanValue("DemodPulseTrendRemoveMean");
            _macMeas.IsTrendSlopeRemoved = GetBooleanValue("DemodPulseTrendRemoveSlope");
            _macMeas.IsTrendSecondOrderRemoved = GetBooleanValue("DemodPulseTrendRemove2Order");

            _macMeas.TrendBufferLength = GetInt32Value("DemodTrendBufLen");
            _macMeas.IsHistogramAutoRange = IsEnumValue("DemodPulseHistRangeSel", HistogramRangeSelection.Automatic);
        }

        private void SetDoubleValue(string key, double value)
        {
            DataDictionary.SafeGet<IDoubleParameter>(key).Value = value;
        }

        /// <summary>
        /// Converts each pulse-edge metric from a sample position to seconds by multiplying by the
        /// sample interval. For example, an edge at sample 250 with 10 ns samples becomes 2.5 µs.
        /// </summary>
        private void GetTimeData()
        {
            var keyResultsKeyDictionary = new Dictionary<string, string>
            {
                { "RiseStartTime", "pulseMetricRiseStartSampDblV" },
                { "RiseStopTime", "pulseMetricRiseStopSampDblV" },
                { "FallStartTime", "pulseMetricFallStartSampDblV" },
                { "FallStopTime", "pulseMetricFallStopSampDblV" },
                { "TopStartTime", "pulseMetricTopStartSampDblV" },
                { "TopStopTime", "pulseMetricTopStopSampDblV" },
                { "OnStartTime", "pulseMetricOnStartSampDblV" },
                { "OffStartTime", "pulseMetricOffStartSampDblV" },
                { "AcqTimeOffset", "pulseMetricAcqTimeOffsetSampDblV" }
            };

            double sampleInterval = _macMeas.SampleInterval;
            foreach(var keyResultKeyPair in keyResultsKeyDictionary)
            {
                float[] sampleValues = GetOutputVectorData<float[]>(keyResultKeyPair.Value);
                IEnumerable<float> timeValues = MAC.PulseAnalysis.ReadAsDoubleValues(sampleValues)
                    .Select(value => (float)( value * sampleInterval ));

                DataDictionary.SafeGet<SAListParameter<float>>(keyResultKeyPair.Key).Value =
                                                        new SAListValue<float>(timeValues.ToArray());
            }

            // Segment starts are kept as sample numbers, truncated toward zero by the int cast, so
            // 12.7 becomes 12.
            float[] segmentStartValues = GetOutputVectorData<float[]>("pulseTraceResultSegmentStartSampDblV");
            IEnumerable<int> segmentStartsSampleValues = MAC.PulseAnalysis.ReadAsDoubleValues(segmentStartValues)
                .Select(value => (int)value);
            DataDictionary.SafeGet<SAListParameter<int>>("SegmentStartSample").Value =
                                                new SAListValue<int>(segmentStartsSampleValues.ToArray());

            // Segment start times are already in seconds and are only narrowed to float.
            float[] segmentStartTimeValues = GetOutputVectorData<float[]>("pulseTraceResultSegmentStartTimeDblV");
            IEnumerable<float> segmentStartsTimeValues = MAC.PulseAnalysis.ReadAsDoubleValues(segmentStartTimeValues)
                .Select(value => (float)value);
            DataDictionary.SafeGet<SAListParameter<float>>("SegmentStartTime").Value =
                                                new SAListValue<float>(segmentStartsTimeValues.ToArray());

            // Modulation offsets are read directly as floats, without ReadAsDoubleValues, before
            // being scaled to seconds.
            float[] modulationOffsetSampleValues = GetOutputVectorData<float[]>("pulseMetricModulationOffsetSampV");
            DataDictionary.SafeGet<SAListParameter<float>>("ModulationOffset").Value =
                new SAListValue<float>(modulationOffsetSampleValues.Select(sample => (float)(sample * sampleInterval)).ToArray());

            // OnStartTime was written in the loop above, so it already holds this pass's values.
            // The offset falls back to 0 when no pulse was found.
            var onStartTimes = DataDictionary.SafeGet<SAListParameter<float>>("OnStartTime").Value;
            float firstPulseTimeOffset = onStartTimes.Length > 0 ? onStartTimes[0] : 0f;
            SetDoubleValue("FirstPulseTimeOffset", firstPulseTimeOffset);

            // Gated captures report a zero trigger offset. Otherwise the offset is the negated
            // raw-time acquisition offset minus the last trigger delay shown in the UI.
            double triggerTimeOffset = _macMeas.IsGatedCapture
                ? 0
                : -GetAcquisitionTimeOffset(DataDictionary, TraceData.RawTime) - _lastTriggerDelayUI;
            SetDoubleValue("TriggerTimeOffset", triggerTimeOffset);
            SetDoubleValue("FirstPulseTimeOffsetFromTrigger", 
                (double)_macMeas.DemodOutputData["pulseAcqTimeOffsetSec"]);
        }

        private void GetOutputVectors()
        {
            GetTimeTraces();
            GetSpectrumTraces();
            GetPdfTrace();
            GetTrendLineTraces();
            GetHistogramTraces();
            GetTargetEmitterTrace();

            // AutoScale runs last because it reads the array segments that the trace getters above
            // have just filled.
            AutoScale();
        }

		/// <summary>
		/// Each non-table result is scaled once, until its _isAutoScaled flag is cleared, and only
		/// when its primary trace yields a segment.
		/// </summary>
		private void AutoScale()
		{
			var xAutoScaleMax = DataDictionary.SafeGet<IDoubleParameterArray>("XAutoScaleMax");
			var xAutoScaleMin = DataDictionary.SafeGet<IDoubleParameterArray>("XAutoScaleMin");
			var yAutoScaleMax = DataDictionary.SafeGet<IDoubleParameterArray>("YAutoScaleMax");
			var yAutoScaleMin = DataDictionary.SafeGet<IDoubleParameterArray>("YAutoScaleMin");

			for (int i = 0; i < NumberOfResults; i++)
			{
				var resultData = (ResultData)i;

				if (!_isAutoScaled[i] && !IsTable(resultData))
				{
					TraceData traceData = GetPrimaryTrace(resultData);
					ArraySegmentEx<float> data = GetArraySegment(traceData);

					if (data != null)
					{
						float maxAxisRange;
						float minAxisRange;

						if (!IsHistogram(traceData))
						{
							double maxData, minData;
							
							// Power correlation copies its X limits from entry 0 of the X
							// auto-scale arrays instead of computing its own.
							if(traceData == TraceData.PowerCorrelation)
							{
								int index = 0;
								maxData = xAutoScaleMax[index].Value;
								minData = xAutoScaleMin[index].Value;
							}
							else
							{
								GetXAutoScaleMaxMin(out maxData, out minData, traceData, data.Length);
							}
							xAutoScaleMax[i].Value = maxData;
							xAutoScaleMin[i].Value = minData;
						}

						GetTraceMaxMin(out maxAxisRange, out minAxisRange, data);  
						
						// For these results the two following traces are merged in, so one Y range
						// covers all three.
						if (resultData == ResultData.AmplitudeTime || resultData == ResultData.PhaseTime ||
						    resultData == ResultData.FMTime || resultData == ResultData.FMSpectrum)
						{
							for (int j = 1; j <= 2; j++) // traceData corresponds to meas, and +1, and +2 correspond to ref and error
							{
								TraceData traceData1 = (TraceData)((int)traceData + j);
								float maxAxisIter, minAxisIter;
								GetTraceMaxMin(out maxAxisIter, out minAxisIter, GetArraySegment(traceData1));
								maxAxisRange = Math.Max(maxAxisRange, maxAxisIter);
								minAxisRange = Math.Min(minAxisRange, minAxisIter);
							}
						}

						// GetTraceMaxMin leaves its sentinels in place when no sample is finite,
						// and a span wider than float.MaxValue overflows. Either case falls back
						// to a 0 to 0.1 axis.
						if (float.IsInfinity(maxAxisRange) || float.IsInfinity(minAxisRange) ||
							maxAxisRange == float.MinValue || minAxisRange == float.MaxValue ||
							maxAxisRange - minAxisRange > float.MaxValue)
						{
							yAutoScaleMax[i].Value = 0.1;
							yAutoScaleMin[i].Value = 0.0;
						}
						else if (IsHistogram(traceData))
						{
							yAutoScaleMax[i].Value = maxAxisRange * 1.1;
							yAutoScaleMin[i].Value = 0.0;
						}
						else
						{
							// Other traces get ten rounded divisions covering 120% of the span,
							// with the top 10% above the maximum. For example, data from 0 to 50
							// give a scale of 6, a top of 55 and a bottom of -5.
							double axisScaling = maxAxisRange - minAxisRange;

                            double yScalePerDiv = RoundYScaleValue(axisScaling * 1.2 / 10.0);
							double yRefValue = RoundYScaleValue(maxAxisRange + axisScaling * 0.10);
							
                            yAutoScaleMax[i].Value = yRefValue;
							yAutoScaleMin[i].Value = yRefValue - yScalePerDiv * 10.0;
						}

						_isAutoScaled[i] = true;
					}
				}
			}
		}

        /// <summary>
        /// Rounds toward positive infinity to two significant digits, using a step of one tenth of
        /// the value's power of ten. So 1234 uses step 100 and becomes 1300, and -24.3 uses step 1
        /// and becomes -24. Zero is returned directly because its logarithm is undefined.
        /// </summary>
        private static double RoundYScaleValue(double value)
        {
            if(value == 0.0)
            {
                return 0.0;
            }

            double digit = Math.Pow(10.0, Math.Floor(Math.Log10(Math.Abs(value))))/10.0;
            return Math.Ceiling(value / digit) * digit;
        }

        /// <summary>
        /// Time and spectrum traces are found by the index from GetTraceKeyAndIndex. Trend and
        /// histogram traces are found through FindResultIndex, and a negative result gives null.
        /// Histogram data go into the shared _temporaryArraySegment, so the next histogram lookup
        /// overwrites it.
        /// </summary>
        private ArraySegmentEx<float> GetArraySegment(TraceData traceData)
        {
            string key;
            int index;
            GetTraceKeyAndIndex(out key, out index, traceData);

            switch (key)
            {
                case "TimeTraces":      return _timeTraceArraySegments[index];
                case "SpectrumTraces":  return _spectrumTraceArraySegments[index];
                case "PdfTrace":        return _pdfTraceArraySegment;
                case "TrendLineTraces":
                    index = FindResultIndex(traceData, DataDictionary);
                    if (index >= 0) return _trendLineArraySegments[index];
                    break;
                case "HistogramTraces":
                    index = FindResultIndex(traceData, DataDictionary);
                    if (index < 0) break;

                    _temporaryArraySegment.CopyFrom(_histogramArrays[index]);
                    return _temporaryArraySegment;
                default:
                    return null;
            }

            return null;
        }


        /// <summary>
        /// Scans only the segment's window of the inner array and skips NaN and infinite samples.
        /// With no finite sample, max stays float.MinValue and min stays float.MaxValue.
        /// </summary>
        private static void GetTraceMaxMin(out float max, out float min, ArraySegmentEx<float> arraySegment)
        {
            max = float.MinValue;
            min = float.MaxValue;
            float[] array = arraySegment.InnerArray();
            for (int upperBound = arraySegment.InnerUpperBound, index = arraySegment.InnerLowerBound; index < upperBound; ++index)
            {
                float value = array[index];

                if (!float.IsInfinity(value) && !float.IsNaN(value))
                {
                    max = Math.Max(max, value);
                    min = Math.Min(min, value);
                }
            }
        }

        /// <summary>
        /// Time-axis limits are shifted left by DisplayTimeOffset. Spectra span the center
        /// frequency ± half ActualSpan, FM spectra run from 0 to half the span, and any other trace
        /// uses indexes 0 to DemodTrendDispLen-1.
        /// </summary>
        private void GetXAutoScaleMaxMin(out double max, out double min, TraceData dataSelection, int dataLength)
        {
            double displayTimeOffset = DataDictionary.SafeGet<IDoubleParameter>("DisplayTimeOffset").Value;

            switch (dataSelection)
            {
                case TraceData.RawTime:
                    displayTimeOffset += GetAcquisitionTimeOffset(DataDictionary, TraceData.RawTime);
                    max = DataDictionary.SafeGet<IDoubleParameter>("ActualResultLength").Value - displayTimeOffset;
                    min = -displayTimeOffset;
                    break;
                case TraceData.FMMeasSpectrum:
                case TraceData.FMRefSpectrum:
                case TraceData.FMErrorSpectrum:
                    max = DataDictionary.SafeGet<IDoubleParameter>("ActualSpan").Value / 2;
                    min = 0;
                    break;
                case TraceData.Spectrum:
                case TraceData.Spectrogram:
                case TraceData.SpectrumDensity:
                    double cf = DataDictionary.SafeGet<IDoubleParameter>("Center Frequency").Value;
                    double span = DataDictionary.SafeGet<IDoubleParameter>("ActualSpan").Value;
                    max = cf + span / 2;
                    min = cf - span / 2;
                    break;
                case TraceData.Pdf:
                    max = DataDictionary.SafeGet<IDoubleParameter>("PdfRange").Value;
                    min = 0;
                    break;
                case TraceData.AmplitudeMeasTime:
                case TraceData.AmplitudeRefTime:
                case TraceData.AmplitudeErrorTime:
                case TraceData.PhaseMeasTime:
                case TraceData.PhaseRefTime:
                case TraceData.PhaseErrorTime:
                case TraceData.FMMeasTime:
                case TraceData.FMRefTime:
                case TraceData.FMErrorTime:

                    // Demod time traces are clipped to the selected pulse window and to the data's
                    // own duration. For example, with a stop time of 5 µs, 400 samples at 10 ns (4
                    // µs) and no display offset, max is 4 µs.
                    double startTime, stopTime;
                    _pulseSelector.GetStartStopTime(out startTime, out stopTime);
                    max = Math.Min(stopTime, dataLength * _macMeas.SampleInterval) - displayTimeOffset;
                    min = Math.Max(startTime, 0) - displayTimeOffset;
                    break;
                case TraceData.PowerCorrelation:
                    max = 0;
                    min = 0;
                    break;
                default:
                    max = DataDictionary.SafeGet<IIntParameter>("DemodTrendDispLen").Value - 1;
                    min = 0;
                    break;
            }
        }

        private void GetTimeTraces()
        {
            GetRawTimeTrace();

            // Only the FM meas and ref traces receive this frequency offset; the FM error and
            // phase traces are taken without one.
            float freqOffset = GetFrequencyOffset(TraceData.FMMeasTime);
            AmplitudeTraceUnit unit = (AmplitudeTraceUnit)(_dataDictionary.SafeGet<IParameter>("AmplitudeTraceUnit").Value);

            GetTimeTrace(TimeTraceData.AmplitudeMeas, unit);           
            GetTimeTrace(TimeTraceData.AmplitudeRef, unit);            
            GetTimeTrace(TimeTraceData.AmplitudeError, unit);
            GetTimeTrace(TimeTraceData.PhaseMeas);                      
            GetTimeTrace(TimeTraceData.PhaseRef);                       
            GetTimeTrace(TimeTraceData.PhaseError);                     
            GetTimeTrace(TimeTraceData.FMMeas, freqOffset);          
            GetTimeTrace(TimeTraceData.FMRef, freqOffset);          
            GetTimeTrace(TimeTraceData.FMError);                      

            // Power correlation and rho are filled by their own methods after the demod traces.
            GetPowerCorrelationTrace();   
            GetRhoTrace();
        }

        private void GetRawTimeTrace()
        {
            var timeTraceParameterArray = DataDictionary.SafeGet<SAListParameterArray<float>>("TimeTraces");

            // The engine's raw trace fills the Acq segment, which becomes the Acq entry of the
            // TimeTraces list.
            timeTraceParameterArray[(int)TimeTraceData.Acq].Value = ListValueUtil.CopyAndGetSAListValue(_macMeas.RawTimeTrace, _timeTraceArraySegments[(int)TimeTraceData.Acq]);
        }

        private void GetTimeTrace(TimeTraceData traceData, float offset = 0.0f)
        {
            var timeTraceParameterArray = DataDictionary.SafeGet<SAListParameterArray<float>>("TimeTraces");

            // The offset is applied after the value is assigned, to the segment held in
            // _timeTraceArraySegments for this trace.
            timeTraceParameterArray[(int)traceData].Value = ListValueUtil.CopyAndGetSAListValue(this.GetOutputVectorData<ArraySegmentEx<float>>(GetDemodKey(traceData)), _timeTraceArraySegments[(int)traceData]);
            ApplyOffset(_timeTraceArraySegments[(int)traceData], offset);
        }
    }
}
