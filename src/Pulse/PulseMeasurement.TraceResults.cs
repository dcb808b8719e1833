/*
 * Copies and converts results from the MAC pulse analysis object (_macMeas) and from demodulator
 * output vectors into named DataDictionary parameters. Those results are time, spectrum, PDF,
 * emitter, trend-line and histogram traces, per-pulse tables with current and cumulative
 * statistics, and a summary list. Most trace methods fetch a source buffer and apply a unit
 * conversion, frequency offset or sample-interval scaling. They then copy the result into a
 * preallocated segment held in this class's fields and wrap it in an SAListValue. Trend and
 * histogram methods scan nine window result selections and act only on non-table windows whose
 * primary trace matches. Table methods fill a set of three tables (per-pulse values, current
 * statistics, cumulative statistics) and then recompute the scatter axis ranges from the filled
 * columns.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.Linq;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// A measurement that analyzes the results of a MAC pulse measurement.
    /// </summary>
    public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
    {
        #region Results Proxy Methods

        /// <summary>
        /// Publishes one demodulator time trace into its slot of the TimeTraces array, converting
        /// the raw samples to the requested amplitude unit first; the slot index is the numeric
        /// value of traceData.
        /// </summary>
        private void GetTimeTrace(TimeTraceData traceData, AmplitudeTraceUnit unit)
        {
            // The conversion below writes into this returned segment, so it must run before the
            // copy into the slot's own buffer.
            var outputTrace = GetOutputVectorData<ArraySegmentEx<float>>(GetDemodKey(traceData));

            // apply unit transform
            switch (unit)
            {
                // Squares each sample and divides by 50, e.g. a sample of 10 becomes 100 / 50 = 2.
                case AmplitudeTraceUnit.W:
                    for (int i = 0; i < outputTrace.Length; i++)
                    {
                        outputTrace[i] = outputTrace[i] * outputTrace[i] / 50f;
                    }
                    break;
                // Converts each sample to dBm as 10·log10(v²) plus the volts-squared reference, so
                // v = 1 gives exactly logRef; a zero sample gives negative infinity. Any unit
                // without a case here leaves the samples unchanged.
                case AmplitudeTraceUnit.Dbm:
                    float logRef = IoUtils.GetVoltsSqToDbmForInputAsFloat();
                    for (int i = 0; i < outputTrace.Length; i++)
                    {
                        outputTrace[i] = (float)(10 * Math.Log10(outputTrace[i]*outputTrace[i]) + logRef);
                    }
                    break;
            }

            // read AMP_V/PHS_RAD from demod output, and copy to oversized buffer segment
            var traceParam = DataDictionary.SafeGet<SAListParameterArray<float>>("TimeTraces");
            // The copy goes into the preallocated segment kept for this trace slot, and the
            // returned list value is what the parameter exposes.
            traceParam[(int)traceData].Value =
                ListValueUtil.CopyAndGetSAListValue(outputTrace, _timeTraceArraySegments[(int)traceData]);
        }

        /// <summary>
        /// Converts the power-correlation trace to dBm while trimming the settling margins. Unlike
        /// the dBm case in GetTimeTrace, the log is taken of the sample itself without squaring,
        /// and the double-precision reference is used.
        /// </summary>
        private void GetPowerCorrelationTrace()
        {
            GetTimeTraceWithMargins(
                TimeTraceData.PowerCorrelation,
                (sourceTrace, destinationTrace, length, offset) =>
                {
                    destinationTrace.Resize(length);
                    double logRef = IoUtils.GetVoltsSqToDbmForInput();
                    for (int i = 0; i < length; i++)
                    {
                        // Source index i + offset skips the leading settling samples, so
                        // destination index 0 holds the first analysed sample.
                        destinationTrace[i] = (float)(10 * Math.Log10(sourceTrace[i + offset]) + logRef);
                    }
                }
            );
        }

        /// <summary>
        /// Publishes the Rho trace unconverted, copying length samples from the source starting at
        /// offset into the start of the destination segment.
        /// </summary>
        private void GetRhoTrace()
        {
            GetTimeTraceWithMargins(
                TimeTraceData.Rho,
                (sourceTrace, destinationTrace, length, offset) => sourceTrace.CopyTo(destinationTrace, offset, 0, length, true)
            );
        }

        /// <summary>
        /// Get time trace with hardware settling time excluded
        /// </summary>
        private void GetTimeTraceWithMargins(TimeTraceData traceData, Action<ArraySegmentEx<float>, ArraySegmentEx<float>, int, int> converter)
        {
            // The enum value doubles as the index into both _timeTraceArraySegments and the
            // TimeTraces parameter array.
            int traceIndex = (int)traceData;
            ArraySegmentEx<float> outputTrace = GetOutputVectorData<ArraySegmentEx<float>>(GetDemodKey(traceData));

            // calculate excluded samples of settling period
            int excludedSettlingSample = _macMeas.ActualHWSettlingLengthInSample;
            // Settling samples are split between both ends, so the analysed span is the total
            // minus all of them, starting at half the excluded count. For example, 1000 samples
            // with 101 settling samples give 899 samples starting at index 50, which drops 50 from
            // the front and 51 from the end.
            int rfAnalyzedSample = outputTrace.Length - excludedSettlingSample;

            // read AMP_V/PHS_RAD from demod output,
            // convert linear voltage to dBm as required (not is acquisition centric for correlation trace)
            // and copy to oversized buffer segment
            ArraySegmentEx<float> traceArraySegment = _timeTraceArraySegments[traceIndex];
            // When the settling length equals or exceeds the trace length there is nothing to
            // analyse, so the slot is published as an empty trace instead of calling the
            // converter.
            if (rfAnalyzedSample > 0)
            {
                 converter(outputTrace, traceArraySegment, rfAnalyzedSample, excludedSettlingSample/2);
            }
            else
            {
                traceArraySegment.Resize(0);
            }
            // The converter has already resized and filled the slot's segment, so it is wrapped
            // directly without a further copy.
            var traceParam = DataDictionary.SafeGet<SAListParameterArray<float>>("TimeTraces");
            traceParam[traceIndex].Value = new SAListValue<float>(traceArraySegment);
        }

        /// <summary>
        /// Fills the four spectrum slots before the format-editor spectrum, because
        /// GetFmtSpectrumTrace reads slot 0 of SpectrumTraces and must see this update's values.
        /// </summary>
        private void GetSpectrumTraces()
        {
            GetSpectrumTrace(SpectrumTraceData.Acq);
            GetSpectrumTrace(SpectrumTraceData.FMMeas);
            GetSpectrumTrace(SpectrumTraceData.FMRef);
            GetSpectrumTrace(SpectrumTraceData.FMError);
            GetFmtSpectrumTrace();
        }

        private void GetFmtSpectrumTrace()
        {
            var fmtSpectrum = DataDictionary.SafeGet<SAListParameter<float>>("FmtEditorSpectrumTrace");
            var spectrumTraces = DataDictionary.SafeGet<SAListParameterArray<float>>("SpectrumTraces");

            // Points the format-editor spectrum at the value held in spectrum slot 0.
            fmtSpectrum.Value = spectrumTraces[0].Value;
        }

        /// <summary>
        /// Builds an XY spectrum from the format-editor trace, with its frequency axis centred on
        /// the centre frequency and spread over the actual span. The trace must already have been
        /// set by GetFmtSpectrumTrace.
        /// </summary>
        private IXYData CreateSpectrumForBuildMask()
        {
            //create spectrum 
            var fmtSpectrum = DataDictionary.SafeGet<SAListParameter<float>>("FmtEditorSpectrumTrace");
            // For example, a centre of 1 GHz and a span of 100 MHz place the points from 0.95 GHz
            // to 1.05 GHz.
            double centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            double span = DataDictionary.SafeGet<IDoubleParameter>("ActualSpan").Value;
            //get spectrum amplitude
            Spectrum iq_mask = new Spectrum(fmtSpectrum.Value.Length)
            {
                StartFreq = centerFreq - span / 2.0,
                StopFreq = centerFreq + span / 2.0
            };
            // The Spectrum was sized to the trace length, so every trace point maps to one Y
            // entry.
            for (int i = 0; i < fmtSpectrum.Value.Length; i++)
            {
                iq_mask.Y[i] = fmtSpectrum.Value[i];
            }
            
            return iq_mask;
        }

        private void GetSpectrumTrace(SpectrumTraceData traceData)
        {
            var traceParam = DataDictionary.SafeGet<SAListParameterArray<float>>("SpectrumTraces");
            // The MAC spectrum output is looked up by the key for this trace kind and copied into
            // the slot's preallocated segment.
            traceParam[(int)traceData].Value = ListValueUtil.CopyAndGetSAListValue((ArraySegmentEx<float>)_macMeas.SpectrumOutputData[GetSpectrumKey(traceData)], _spectrumTraceArraySegments[(int)traceData]);
        }

        private void GetPdfTrace()
        {
            var pdfTrace = DataDictionary.SafeGet<SAListParameter<float>>("PdfTrace");
            // Copies the MAC PDF trace into its dedicated buffer and publishes it.
            pdfTrace.Value = ListValueUtil.CopyAndGetSAListValue(_macMeas.PdfTrace, _pdfTraceArraySegment); 
        }
        /// <summary>
        /// Publishes the per-pulse emitter ID vector and derives the list of pulse indices that
        /// belong to the target emitter; a NaN entry marks a pulse that does not belong to it.
        /// </summary>
        private void GetTargetEmitterTrace()
        {
            var emitterId = GetOutputVectorData<float[]>("pulseMetricDeinterleaveEmitterIdV");
            var traceParam = DataDictionary.SafeGet<SAListParameter<float>>("DetectedEmitterIdTraces");
            // With no deinterleave output, a single NaN is published so the trace is never empty.
            traceParam.Value = new SAListValue<float>(emitterId ?? new[] { float.NaN });
           
            int numberOfPulsesForTargetEmitter = 0;
            if (emitterId != null)
            {
                
                // The non-NaN count sizes the index buffer exactly, so the loop below fills every
                // slot. For example, IDs [NaN, 3, NaN, 3] give a count of 2 and indices 1 and 3.
                numberOfPulsesForTargetEmitter = emitterId.Count(value => !float.IsNaN(value));
                _detectedEmitterPulseIndexArraySegment.Resize((numberOfPulsesForTargetEmitter));
                var numberOfPulsesInCurrentAcq = emitterId.Length;
                int index = 0;
                for(int i=0;i<numberOfPulsesInCurrentAcq;i++)
                {
                    if(!float.IsNaN(emitterId[i]))
                    {
                        _detectedEmitterPulseIndexArraySegment[index++] = i;
                    }
                }
            }
            else
            {
                // With no emitter data, the index trace is cleared and the count stays zero.
                _detectedEmitterPulseIndexArraySegment.Resize(0);
            }
            DataDictionary.SafeGet<IntParameter>("NumberOfPulsesForTargetEmitter").Value = numberOfPulsesForTargetEmitter;
            // Pulse indices are stored as floats because the trace parameter is a float list.
            DataDictionary.SafeGet<SAListParameter<float>>("DetectedEmitterPulseIndexTrace").Value = new SAListValue<float>(_detectedEmitterPulseIndexArraySegment);
        }

        /// <summary>
        /// For each of the nine window result selections that shows a trend-line trace, fetches the
        /// MAC trend for that metric and publishes its most recent points in the window's
        /// TrendLineTraces slot.
        /// </summary>
        private void GetTrendLineTraces()
        {
            var resultSelection = DataDictionary.SafeGet<IParameterArray>("WindowResultSelection");

            for (int index = 0; index < 9; index++)
            {
                var resultData = (ResultData)resultSelection[index].Value;
                // Table windows have no primary trace, so they are skipped before GetPrimaryTrace
                // is called.
                if (!IsTable(resultData))
                {
                    var traceData = GetPrimaryTrace(resultData);

                    if(IsTrendLine(traceData))
                    {
                        // The trend is first fetched into the shared temporary segment, which is
                        // then copied into the window's own segment; later windows reuse the
                        // temporary segment.
                        _macMeas.GetTrendTrace(GetMetricKey(GetTableMetric(traceData)), _temporaryArraySegment);

                        // Keeps only the newest points up to the display length. For example, 500
                        // trend points with a display length of 200 give offset 300, so points 300
                        // to 499 are copied.
                        int length = Math.Min(_temporaryArraySegment.Length, DataDictionary.SafeGet<IIntParameter>("DemodTrendDispLen").Value);
                        int offset = _temporaryArraySegment.Length - length;
                        _temporaryArraySegment.CopyTo(_trendLineArraySegments[index], offset, 0, length, true);

                        var frequencyOffset = GetFrequencyOffset(traceData);
                        // Only a positive frequency offset is added; GetFrequencyOffset returns
                        // either zero or the centre frequency.
                        if (frequencyOffset > 0)
                        {
                            ApplyOffset(_trendLineArraySegments[index], frequencyOffset);
                        }
                        if (IsSampleUnitData(traceData))
                        {
                            // Metrics counted in samples are multiplied by the actual sample
                            // interval, so they are shown in the same units as that interval.
                            var sampleInterval = (float)DataDictionary.SafeGetValue<double>("ActualSampleInterval");
                            ApplyRatio(_trendLineArraySegments[index], sampleInterval);
                        }
                        
                        var traceParam = DataDictionary.SafeGet<SAListParameterArray<float>>("TrendLineTraces");
                        traceParam[index].Value = ListValueUtil.GetSAListValue(_trendLineArraySegments[index]);
                    }
                }
            }
        }

        /// <summary>
        /// For each of the nine window selections that shows a histogram, fetches the MAC histogram
        /// and publishes its counts together with the bin start, bin width and point count, and the
        /// X autoscale limits that these imply.
        /// </summary>
        private void GetHistogramTraces()
        {
            var xScaleMaximumArray = DataDictionary.SafeGet<IDoubleParameterArray>("XAutoScaleMax");
            var xScaleMinimumArray = DataDictionary.SafeGet<IDoubleParameterArray>("XAutoScaleMin");
            var histogramStartArray = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramStart");
            var histogramDeltaArray = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramDelta");
            var histogramNumberOfPointsArray = DataDictionary.SafeGet<IDoubleParameterArray>("HistogramNumberOfPoints");
            var resultSelection = DataDictionary.SafeGet<IParameterArray>("WindowResultSelection");

            for (int index = 0; index < 9; index++)
            {
                var resultData = (ResultData)resultSelection[index].Value;
                if (!IsTable(resultData))
                {
                    var traceData = GetPrimaryTrace(resultData);
                    if(IsHistogram(traceData))
                    {
                        int numberOfPoints;
                        float start, delta;
                        // Bin start and width are returned in the metric's raw units and are
                        // adjusted below before being published.
                        _macMeas.GetHistogramTrace(GetMetricKey(GetTableMetric(traceData)), _temporaryArraySegment, out numberOfPoints, out start, out delta);

                        var histogramTraces = DataDictionary.SafeGet<SAListParameterArray<float>>("HistogramTraces");
                        // Each window gets its own array copied out of the shared temporary
                        // segment, so later windows do not overwrite it.
                        _histogramArrays[index] = _temporaryArraySegment.ToArray();
                        histogramTraces[index].Value = new SAListValue<float>(_histogramArrays[index]);

                        // Unlike the trend-line case, the offset is added unconditionally here; a
                        // zero offset simply leaves start unchanged.
                        start += GetFrequencyOffset(traceData);
                        if (IsSampleUnitData(traceData))
                        {
                            var sampleInterval = (float)DataDictionary.SafeGetValue<double>("ActualSampleInterval");
                            start *= sampleInterval;
                            delta *= sampleInterval;
                        }

                        // The autoscale limits are indexed by the result kind, while the histogram
                        // parameters use the window index. The maximum is the start of the last
                        // bin, e.g. start 10, delta 2 and 5 points give 10 + 2·4 = 18.
                        xScaleMinimumArray[(int)resultData].Value = start;
                        xScaleMaximumArray[(int)resultData].Value = start + delta * (numberOfPoints - 1);
                        histogramStartArray[index].Value = start;
                        histogramDeltaArray[index].Value = delta;
                        histogramNumberOfPointsArray[index].Value = numberOfPoints;
                    }
                }
            }
        }

        #endregion

        #region Pulse Table Methods

        /// <summary>
        /// Returns the centre frequency as the offset only for the phase-mean and frequency-mean
        /// trend and histogram traces, and only when the frequency report mode is Absolute; every
        /// other case yields 0.
        /// </summary>
        private float GetFrequencyOffset(TraceData dataSelection)
        {
            if (dataSelection == TraceData.TrendLinePhaseMean || dataSelection == TraceData.HistogramPhaseMean || dataSelection == TraceData.TrendLineFrequencyMean || dataSelection == TraceData.HistogramFrequencyMean)
            {
                return (IsEnumValue("DemodPulseFreqReportMode", FrequencyReportMode.Absolute) ? GetSingleValue("Center Frequency") : 0);
            }
            return 0;
        }

        /// <summary>
        /// Adds a constant to every element in place; a zero offset returns at once without
        /// touching the data.
        /// </summary>
        private static void ApplyOffset(ArraySegmentEx<float> arraySegment, float offset)
        {
            if (offset == 0)
            {
                return;
            }
            for (int i = 0; i < arraySegment.Length; i++)
            {
                arraySegment[i] += offset;
            }
        }

        /// <summary>
        /// Multiplies every element in place by ratio.
        /// </summary>
        private static void ApplyRatio(ArraySegmentEx<float> arraySegment, float ratio)
        {
            for (int i = 0; i < arraySegment.Length; i++)
            {
                arraySegment[i] *= ratio;
            }
        }

        /// <summary>
        /// Fills the per-pulse table, the current statistics table and the cumulative statistics
        /// table for every table metric, then rebuilds the pulse-number column and the scatter axis
        /// ranges.
        /// </summary>
        private void GetPulseTableResults(int pulseCount)
        {
            var selectedTablePulseTraceParam = DataDictionary.SafeGet<SAListParameterArray<float>>("PulseTableResultArray");
            var currentStatsTableResultArray = DataDictionary.SafeGet<SAListParameterArray<float>>("CurrentStatsTableResultArray");
            // With no pulses, per-pulse columns become empty and current statistics become six
            // NaNs, matching the six entries from GetCurrentStatsList. Cumulative statistics are
            // left unchanged.
            if (pulseCount < 1)
            {
                foreach (SAListParameter<float> pulseTableParam in selectedTablePulseTraceParam)
                {
                    pulseTableParam.Value = new SAListValue<float>(new float[0]);
                }
                foreach (SAListParameter<float> currentStatsTableParam in currentStatsTableResultArray)
                {
                    currentStatsTableParam.Value =
                        new SAListValue<float>(new[]
                        {
                            float.NaN, float.NaN, float.NaN, float.NaN, float.NaN,
                            float.NaN
                        });
                }
                return;
            }
            var cumulativeStatsTableResultArray = DataDictionary.SafeGet<SAListParameterArray<float>>("CumulativeStatsTableResultArray");
            // The order of this set matters: the Set methods write index 0 as per-pulse values,
            // index 1 as current statistics and index 2 as cumulative statistics.
            var tableSet = new[] { selectedTablePulseTraceParam, currentStatsTableResultArray, cumulativeStatsTableResultArray };

            // Walks every table metric by its numeric value from 0 up to NumberOfTableMetrics - 1.
            foreach (var tableMetric in Enumerable.Range(0, NumberOfTableMetrics).Select(n => (TableMetric)n))
            {
                switch (tableMetric)
                {
                    case TableMetric.Modulation:
                        // Modulation fills only the per-pulse column; it has no statistics.
                        SetTableInfoResult(tableSet, tableMetric);
                        break;
                    case TableMetric.ChipWidth:
                    case TableMetric.ChipOffset:
                        // Chip width and offset are in samples and are scaled by the MAC sample
                        // interval in both the values and the statistics.
                        SetTableSampleResult(tableSet, tableMetric, (float)_macMeas.SampleInterval);
                        break;
                    case TableMetric.FrequencyMean:
                        var freqReference = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                        var freqReportMode = DataDictionary.SafeGet<IEnumParameter>("DemodPulseFreqReportMode");
                        // In Absolute mode, frequency values are shifted by the centre frequency;
                        // otherwise they stay relative.
                        var offsetValue = ((FrequencyReportMode)freqReportMode.Value == FrequencyReportMode.Absolute)
                                ? (float)freqReference.Value
                                : 0f;
                        SetTableResult(tableSet, tableMetric, offsetValue);
                        break;
                    case TableMetric.PulseNumber:
                    case TableMetric.SegmentIndex:
                        // these metrics are not the result of DemodPulse.
                        break;
                    default:
                        SetTableResult(tableSet, tableMetric);
                        break;
                }
            }

            // Pulse Table uses soft-coded data type (list) parameter
            selectedTablePulseTraceParam[0].Value = new SAListValue<float>(Enumerable.Range(1, pulseCount).Select(n => (float)n).ToArray());

            // Runs after column 0 is rebuilt, because the scatter X range is taken from that
            // column's length.
            AutoScaleScatterRange(selectedTablePulseTraceParam, "ScatterMax", "ScatterMin");
        }

        /// <summary>
        /// Computes per-metric scatter axis limits from the table columns, ignoring NaNs, and
        /// writes them to the named max and min list parameters. Column 0 always gets the
        /// pulse-number range.
        /// </summary>
        private void AutoScaleScatterRange(SAListParameterArray<float> pulseTable, string scatterMaxKey, string scatterMinKey)
        {
            var maxArray = new float[NumberOfTableMetrics];
            var minArray = new float[NumberOfTableMetrics];
            // Calculate zoom range for each metric
            for (int index = 0; index < NumberOfTableMetrics; index++)
            {
                // Metrics without a MAC key keep 0 as both limits.
                if (!string.IsNullOrEmpty(GetMetricKey((TableMetric)index)))
                {
                    // get min, max
                    // NaN values won't be applied
                    var maxValue = float.MinValue;
                    var minValue = float.MaxValue;
                    foreach (float value in pulseTable[index].Value)
                    {
                        if (!float.IsNaN(value))
                        {
                            maxValue = Math.Max(value, maxValue);
                            minValue = Math.Min(value, minValue);
                        }
                    }
                    // This is true for an all-NaN or empty column, where the sentinels are left in
                    // place, and for a column whose values are all equal. In both cases the limits
                    // stay 0.
                    if (maxValue <= minValue)
                    {
                        continue;
                    }
                    // span = max - mix
                    // max_range = max+0.1*span
                    // min_range = min-0.1*span
                    var span = maxValue - minValue;
                    // For example, values 10 and 12 with a minimum span of 20 give a centre of 11
                    // and limits from 1 to 21.
                    var minimumSpan = GetScatterMinimumAutoScaleRange((TableMetric)index);
                    if (span < minimumSpan)
                    {
                        // use minimum_span instead
                        // max_range = avg + minimum_span/2;
                        // min_range = avg - minimum_span/2;
                        var center = (maxValue + minValue) / 2;
                        maxArray[index] = center + (minimumSpan * 0.5f);
                        minArray[index] = center - (minimumSpan * 0.5f);
                    }
                    else
                    {
                        // Otherwise a 10 % margin is added on each side, e.g. values 10 and 20
                        // give limits from 9 to 21.
                        maxArray[index] = maxValue + span * 0.1f;
                        minArray[index] = minValue - span * 0.1f;
                    }
                }
            }

            // the scatter x range covers all pulse numbers
            maxArray[0] = Math.Max(1, pulseTable[0].Value.Length + 1);
            // For n pulses the X range is 0 to n + 1, so pulses 1 to n sit inside it; an empty
            // table still gets a maximum of 1.
            minArray[0] = 0;

            DataDictionary.SafeGet<SAListParameter<float>>(scatterMaxKey).Value = new SAListValue<float>(maxArray);
            DataDictionary.SafeGet<SAListParameter<float>>(scatterMinKey).Value = new SAListValue<float>(minArray);
        }

        /// <summary>
        /// Fills the long pulse table from the MAC long pulse table, but only while full-range
        /// analysis or recording is active.
        /// </summary>
        private void GetLongPulseTableResults()
        {
            if(!_macMeas.IsFullRangeAnalysisEnabled && !_macMeas.IsRecording)
            {
                return;
            }

            SAListParameterArray<float> array =
                DataDictionary.SafeGet<SAListParameterArray<float>>("LongPulseTableResultArray");

            for (int i = 0; i < NumberOfTableMetrics; i++)
            {
                // Column 0 is rebuilt below, so whatever GetLongPulseTableColumn returns for it is
                // replaced.
                array[i].Value = new SAListValue<float>(GetLongPulseTableColumn((TableMetric)i));
            }
            // The pulse count is taken from the length of the top-level column.
            var pulseNumberValue = _macMeas.LongPulseTable[GetMetricKey(TableMetric.TopLevel)].Count;
            // Pulse Table uses soft-coded data type (list) parameter
            array[0].Value = new SAListValue<float>(Enumerable.Range(1, pulseNumberValue).Select(n => (float)n).ToArray());

            AutoScaleScatterRange(array, "FullRangeAnalysisScatterMax", "FullRangeAnalysisScatterMin");
        }

        /// <summary>
        /// Loads a long pulse table from the configured CSV file when a path is set and the file
        /// exists, and then marks the long table as available. Otherwise nothing changes.
        /// </summary>
        private void ImportLongPulseTableResults()
        {
            var filename = DataDictionary.SafeGetValue<string>("LongPulseTableFilename");
            if (!string.IsNullOrEmpty(filename) && System.IO.File.Exists(filename))
            {
                var array = DataDictionary.SafeGet<SAListParameterArray<float>>("LongPulseTableResultArray");
                ImportPulseTableResults(array, filename);
                AutoScaleScatterRange(array, "FullRangeAnalysisScatterMax", "FullRangeAnalysisScatterMin");
                DataDictionary.SafeGet<IBooleanParameter>("IsLongPulseTableAvailable").Value = true;
            }
        }

        /// <summary>
        /// Reads a CSV whose header names table metrics, then writes each metric's column into the
        /// slot matching its enum value, trimmed to the shortest column.
        /// </summary>
        private static void ImportPulseTableResults(SAListParameterArray<float> pulseTable, string path)
        {
            TableMetric[] columnTitles;
            System.Collections.Generic.List<float>[] columnDataTemp;
            int pulseCount;
            using (var reader = new System.IO.StreamReader(path))
            {
                var headerline = reader.ReadLine();
                var headerString = headerline.Split(',');
                columnTitles = new TableMetric[headerString.Length];
                columnDataTemp = new System.Collections.Generic.List<float>[headerString.Length];
                for (int i = 0; i < headerString.Length; i++)
                {
                    TableMetric table;
                    // A header that does not parse keeps the enum's zero value, which the lookup
                    // below never matches because column 0 is rebuilt rather than searched.
                    if (Enum.TryParse(headerString[i], out table))
                    {
                        columnTitles[i] = table;
                    }
                    columnDataTemp[i] = new System.Collections.Generic.List<float>();
                }
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int column = 0;
                    // Each value that does not parse is stored as NaN, so a blank cell keeps the
                    // row aligned.
                    foreach (var valueString in line.Split(','))
                    {
                        float value;
                        if(float.TryParse(valueString, out value))
                        {
                            columnDataTemp[column].Add(float.Parse(valueString));
                        }
                        else
                        {
                            // add missing valuess
                            columnDataTemp[column].Add(float.NaN);
                        }
                        column++;
                        // maximum column length of data table is limited to buffer size
                        if (column >= columnDataTemp.Length)
                        {
                            // Values beyond the header's column count are dropped.
                            break;
                        }
                    }
                }
            }
            // A short row leaves its later columns with fewer entries, so the pulse count is the
            // shortest column length. For example, rows of 3, 3 and 2 values under a 3-column
            // header give 2 pulses.
            pulseCount = columnDataTemp.Select(list => list.Count).Min();

            for (int metricIndex = 0; metricIndex < NumberOfTableMetrics; metricIndex++)
            {
                float[] copiedData;
                if (metricIndex == 0)
                {
                    copiedData = Enumerable.Range(1, pulseCount).Select(n => (float)n).ToArray();
                }
                else
                {
                    var traceDataIndex = Array.FindIndex<TableMetric>(columnTitles, metric => (int)metric == metricIndex);
                    // A metric missing from the file gets a column of zeros with the same pulse
                    // count.
                    copiedData = traceDataIndex >=0 ? columnDataTemp[traceDataIndex].Take(pulseCount).ToArray() : new float[pulseCount];
                }
                pulseTable[metricIndex].Value = new SAListValue<float>(copiedData);
            }
        }

        /// <summary>
        /// Builds one long-table column from the MAC long pulse table, applying the same
        /// sample-interval scaling and absolute-frequency offset as the current pulse table; a
        /// missing key gives an empty column.
        /// </summary>
        private float[] GetLongPulseTableColumn(TableMetric metric)
        {
            var macKey = GetMetricKey(metric);
            if (!_macMeas.LongPulseTable.ContainsKey(macKey))
            {
                return new float[0];
            }

            switch (metric)
            {
                case TableMetric.PulseNumber:
                case TableMetric.SegmentIndex:
                    // These metrics do not come from the MAC table, so they are returned empty.
                    return new float[0];
                case TableMetric.ChipWidth:
                case TableMetric.ChipOffset:
                    float sampleInterval = (float)_macMeas.SampleInterval;
                    return _macMeas.LongPulseTable[macKey].Select(sample => sample * sampleInterval).ToArray();
                case TableMetric.FrequencyMean:
                    {
                        var freqReference = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                        var freqReportMode = DataDictionary.SafeGetValue<FrequencyReportMode>("DemodPulseFreqReportMode");
                        float offset = 0;
                        if (freqReportMode == FrequencyReportMode.Absolute)
                        {
                            offset = (float) freqReference.Value;
                        }
                        return _macMeas.LongPulseTable[macKey].Select(value => value + offset).ToArray();
                    }
                default:
                    return _macMeas.LongPulseTable[macKey].ToArray();
            }
        }

        /// <summary>
        /// Sets only the per-pulse column, copied as-is from the MAC pulse table; the statistics
        /// tables are not touched.
        /// </summary>
        private void SetTableInfoResult(SAListParameterArray<float>[] tableArray, TableMetric tableMetric)
        {
            // the metrics within this section are not based on a DemodPulse output.
            tableArray[0][(int)tableMetric].Value = new SAListValue<float>(
                    _macMeas.PulseTable[GetMetricKey(tableMetric)].ToArray());
        }

        /// <summary>
        /// Scales per-pulse values and both statistics lists by the sample interval, so sample
        /// counts become time.
        /// </summary>
        private void SetTableSampleResult(SAListParameterArray<float>[] tableArray, TableMetric tableMetric, float sampleInterval)
        {

            // calculate chip width/offset
            var key = GetMetricKey(tableMetric);
            tableArray[0][(int)tableMetric].Value = new SAListValue<float>(
                _macMeas.PulseTable[key].Select(sample => sample * sampleInterval).ToArray());

            // Current statistics
            tableArray[1][(int)tableMetric].Value = GetCurrentStatsList(key, sampleInterval);

            // Cumulative statistics
            tableArray[2][(int)tableMetric].Value = GetCumulativeStatsList(key, sampleInterval);
        }

        /// <summary>
        /// Publishes a metric's per-pulse values and statistics, shifted by offset. A metric
        /// without a MAC key is skipped.
        /// </summary>
        private void SetTableResult(SAListParameterArray<float>[] tableArray, TableMetric tableMetric, float offset = 0)
        {
            var key = GetMetricKey(tableMetric);
            if (String.IsNullOrEmpty(key))
            {
                return;
            }
            float[] outputArray;
            // A zero offset copies the values directly instead of adding zero to each one.
            if (offset == 0)
            {
                outputArray = _macMeas.PulseTable[key].ToArray();
            }
            else
            {
                outputArray = _macMeas.PulseTable[key].Select(value => value + offset).ToArray();
            }

            // Pulse Table uses soft-coded data type (list) parameter
            tableArray[0][(int)tableMetric].Value = new SAListValue<float>(outputArray);

            // Current statistics
            tableArray[1][(int)tableMetric].Value = GetCurrentStatsList(key, 1f, offset);

            // Cumulative statistics
            tableArray[2][(int)tableMetric].Value = GetCumulativeStatsList(key, 1f, offset);
        }

        /// <summary>
        /// Builds the six current statistics in the order min, max, RMS, average, standard
        /// deviation and count, each transformed as value·scaling + offset. The standard deviation
        /// is only scaled, because a constant shift does not change spread, and the count is
        /// neither scaled nor shifted.
        /// </summary>
        private SAListValue<float> GetCurrentStatsList(string name, float scaling = 1f, float offset = 0f)
        {
            var rms_raw = (float)_macMeas.DemodOutputData[name + "RMS"];
            var avg_raw = (float)_macMeas.DemodOutputData[name + "Average"];
            var result = new[]
            {
                (float)_macMeas.DemodOutputData[name + "Min"]*scaling + offset,
                (float)_macMeas.DemodOutputData[name + "Max"]*scaling + offset,
                ConvertRmsToScaledOffsetValue(rms_raw, avg_raw, scaling, offset),
                avg_raw*scaling + offset, // AVG
                (float)_macMeas.DemodOutputData[name + "StdDev"]*scaling,
                (int)_macMeas.DemodOutputData[name + "Count"]
            };
            return new SAListValue<float>(result);
        }

        /// <summary>
        /// Same transform as GetCurrentStatsList for accumulated values, with median and mode
        /// appended as entries 7 and 8.
        /// </summary>
        private SAListValue<float> GetCumulativeStatsList(string name, float scaling = 1f, float offset = 0f)
        {
            var rms_raw = (float)_macMeas.DemodOutputData[name + "RMSAccumulated"];
            var avg_raw = (float)_macMeas.DemodOutputData[name + "AverageAccumulated"];
            var result = new[]
            {
                (float)_macMeas.DemodOutputData[name + "MinAccumulated"]*scaling + offset,
                (float)_macMeas.DemodOutputData[name + "MaxAccumulated"]*scaling + offset,
                ConvertRmsToScaledOffsetValue(rms_raw, avg_raw, scaling, offset),
                avg_raw*scaling + offset, // AVG
                (float)_macMeas.DemodOutputData[name + "StdDevAccumulated"]*scaling,
                (int)_macMeas.DemodOutputData[name+"CountAccumulated"],
                (float)_macMeas.DemodOutputData[name + "Median"]*scaling + offset,
                (float)_macMeas.DemodOutputData[name + "Mode"]*scaling + offset,
            };
            return new SAListValue<float>(result);
        }

        /// <summary>
        /// Computes the RMS of value·scaling + offset from the raw RMS and mean as sqrt(rms² +
        /// offset² + 2·offset·avg) after scaling. For example, rms 2, avg 1, scaling 1 and offset 3
        /// give sqrt(4 + 9 + 6) ≈ 4.36.
        /// </summary>
        private static float ConvertRmsToScaledOffsetValue(float rmsRaw, float avgRaw, float scaling, float offset)
        {
            // convert raw rms value (signal relative) to scaled offset value

            double rmsScaled = (double)rmsRaw * scaling;
            double avgScaled = (double)avgRaw * scaling;

            // The sum is formed in double to limit rounding when a large offset such as a centre
            // frequency is added.
            return (float)Math.Sqrt(rmsScaled*rmsScaled + (double)offset*offset + 2*offset*avgScaled);
        }

        /// <summary>
        /// Publishes eight acquisition-level results in the fixed order of keySelections, each
        /// converted to double whatever its stored type.
        /// </summary>
        private void GetSummaryResult()
        {
            var keySelections = new[] { "pulseAcqDetectedPulseCount", "pulseAcqMeanLevelDbm", "pulseAcqPeakLevelDbm", "pulseAcqDetectedThreshDbm", "pulseAcqTopLevelDbm", "pulseAcqBaseLevelDbm", "pulseAcqAmplitudeDb", "pulseAcqTimeOffsetSec" };
            DataDictionary.SafeGet<SAListParameter<double>>("SummaryResult").Value =
                new SAListValue<double>(keySelections.Select(key => Convert.ToDouble(_macMeas.DemodOutputData[key])).ToArray());
        }

        #endregion
    }
}
