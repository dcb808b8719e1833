/*
 * Turns spurious-emission engine events and results into display traces, markers, result records
 * and remote-query lists, and handles preset, state recall, coupling and auto-attenuation for the
 * measurement. Engine events arrive in order: sync and zero-span traces, then per-range result
 * traces in OnEngineNewData, then OnEngineCompleted, which signals MeasDone. Trace publishing and
 * result processing both run under DisplaySyncRoot. The m_isRangeHold flag is shared by both
 * paths: while it is set, GetSpuriousResults reuses its cached per-range table and
 * OnMeasInvalidProcessResults leaves records untouched. AutoAtten and AutoPowerRanging read the
 * _EnforceAutoAtten flag, which OnAdjustAttenDataTouched sets, and clear it once a forced pass has
 * run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Agilent.TMFramework.DataAnalysis;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using ResultRecord = BriroDor.MAC.SpuriousEmissionEngine.ResultRecord;
using RangeResults = BriroDor.MAC.SpuriousEmission.RangeResults;
using RangeParameters = BriroDor.MAC.SpuriousEmission.RangeParameters;

namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
    {
        private void OnPreExecuteCompleted(object sender, EventArgs e)
        {
            //Copy sync trace to the Trace1 of Zero Span window. 
            m_zeroSpanSyncTrace.Value = ListValueUtil.CopyAndGetSAListValue(
                (IArraySegmentEx<double>)m_spuriousEmissionEngine.SyncTrace, m_zeroSpanSyncTraceSegment);
            // The unseen trace of the zero-span holder is turned on only when the engine produced
            // at least one sync sample; a null or empty sync trace turns it off.
            if (m_spuriousEmissionEngine.SyncTrace == null || m_spuriousEmissionEngine.SyncTrace.Length == 0)
            {
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;
                return;
            }

            m_zeroSpanTraceHolder.EnableUnseenTrace = true;
        }

        // this event is not fired in premeasurement mode
        private void OnZeroSpanCompleted(object source, EventArgs args)
        {
            // this must be set first!!! or else scheduling of happy arrows fails.
            m_zeroSpanTraceHolder.DataAmount = m_spuriousEmissionEngine.GateViewSweepPoints;
            m_zeroSpanTraceHolder.NumberOfValidPoints = m_spuriousEmissionEngine.GateViewSweepPoints;

            // The engine trace is copied into the preallocated m_zeroSpanTraceSegment, and the
            // resulting list value is published as the zero-span trace.
            m_zeroSpanTrace.Value = ListValueUtil.CopyAndGetSAListValue((IArraySegmentEx<double>)m_spuriousEmissionEngine.ZeroSpanTrace,
                m_zeroSpanTraceSegment);
            // The sweep time is set from the engine so the zero-span x axis matches the trace just
            // copied.
            m_zeroSpanTraceHolder.SweepTime = m_spuriousEmissionEngine.ZeroSpanSweepTime;
        }


        /// <summary>
        /// Builds the result set for one report mode. MinimumMargin keeps one record per enabled
        /// range: the one with the largest amplitude minus limit. LimitTest keeps only failing
        /// records. Any other mode keeps every record. In every mode, any failing record clears
        /// LimitTestResult. Ranges are scanned 1 to c_NumberOfRanges in order, so records are
        /// grouped by range.
        /// </summary>
        private SpuriousResults GetSpuriousResults(ReportMode reportMode)
        {
            SpuriousResults spuriousResults = new SpuriousResults();
            List<ResultRecord> results = spuriousResults.Records;
            // set test results to pass by default
            spuriousResults.LimitTestResult = true;
            // These defaults stand when no enabled range holds records; a WorstRangeNum of 0 then
            // tells UpdateMarkerDisplayRangeNumAndSpurNum to leave the markers alone.
            spuriousResults.WorstSpurFreq = double.NegativeInfinity;
            spuriousResults.WorstRangeNum = 0;
            spuriousResults.WorstSpurNum = 0;

            // highestAmp is used by MinimumMargin and signal-list modes; highestExcess is used
            // only by LimitTest. Both start at negative infinity so the first record examined
            // always becomes the worst.
            double highestAmp = double.NegativeInfinity;
            double highestExcess = double.NegativeInfinity;

            // copy the results from measurement's engine only when Autorange should update
            if (!m_isRangeHold)
            {
                // The local table is keyed by range number and holds each range's record list, so
                // later calls while range hold is on report the same snapshot even if the engine
                // changes.
                m_rangeResultsTable.Clear();
                // update all the range results table
                foreach (DictionaryEntry entry in m_spuriousEmissionEngine.RangeResultsTable)
                {
                    RangeResults rangeResults = (RangeResults)entry.Value;
                    m_rangeResultsTable.Add((int)entry.Key, rangeResults.ResultsRecords);
                }
            }

            for (int i = 1; i <= SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                // Ranges missing from the table or switched off in m_rangeStateArray add nothing.
                // m_rangeStateArray is zero-based, hence i - 1.
                if (m_rangeResultsTable.ContainsKey(i))
                {
                    ArrayList rangeResultsRecords = m_rangeResultsTable[i];
                    if (m_rangeStateArray[i - 1].Value)
                    {
                        // Starting at double.MinValue lets the first record of the range replace
                        // rr, so rr holds a real record whenever the range has at least one.
                        double amplitudeOverLimit = double.MinValue;
                        ResultRecord rr = default(ResultRecord);
                        
                        for (int j = 0; j < rangeResultsRecords.Count; j++)
                        {
                            ResultRecord rangeRr = (ResultRecord)rangeResultsRecords[j];
                            // Each record is stamped with its range number before it is compared
                            // or added. UpdateMeasReadFetchData later reports this number for each
                            // record.
                            rangeRr.RangeNumber = i;

                            if (reportMode == ReportMode.MinimumMargin)
                            {
                                // Margin example: records (-40 dBm, limit -30) and (-20 dBm, limit
                                // -30) give -10 and +10, so the second record is kept for this
                                // range.
                                double amplitudeOverLimit2 = rangeRr.Amplitude - rangeRr.LimitValue;
                                if (amplitudeOverLimit2 > amplitudeOverLimit)
                                {
                                    amplitudeOverLimit = amplitudeOverLimit2;
                                    rr = rangeRr;
                                }
                                // In MinimumMargin mode the pass/fail and worst-spur checks run
                                // once per range on the chosen record, after the loop, not on each
                                // record.
                                continue;
                            }

                            // for limit test and signal list,
                            //      from each range, filter failures from results
                            if (!rangeRr.TestResult)
                            {
                                spuriousResults.LimitTestResult = false;
                            }

                            // filter results for limit test and signal list
                            if (reportMode == ReportMode.LimitTest)
                            {
                                // only add failures
                                if (!rangeRr.TestResult)
                                {
                                    results.Add(rangeRr);
                                }

                                // The worst spur here is judged by excess over the limit across
                                // all records, passing ones included. WorstSpurNum takes the
                                // number of failures added so far, so it is a 1-based position in
                                // results.
                                if (rangeRr.Amplitude - rangeRr.LimitValue > highestExcess)
                                {
                                    spuriousResults.WorstSpurFreq = rangeRr.Frequency;
                                    highestExcess = rangeRr.Amplitude - rangeRr.LimitValue;
                                    spuriousResults.WorstRangeNum = i;
                                    spuriousResults.WorstSpurNum = results.Count;
                                }
                            }
                            else
                            {
                                // add all points for signal list
                                results.Add(rangeRr);
                                // In signal-list mode the worst spur is the highest absolute
                                // amplitude. Because the record was just added, results.Count is
                                // its 1-based position.
                                if (rangeRr.Amplitude > highestAmp)
                                {
                                    spuriousResults.WorstSpurFreq = rangeRr.Frequency;
                                    highestAmp = rangeRr.Amplitude;
                                    spuriousResults.WorstRangeNum = i;
                                    spuriousResults.WorstSpurNum = results.Count;
                                }
                            }
                        }

                        // Runs once per range after its records are scanned. The Count check keeps
                        // the default rr from being added when the range returned no records.
                        if (rangeResultsRecords.Count > 0 && reportMode == ReportMode.MinimumMargin)
                        {
                            results.Add(rr);
                            // if fail, add to results. 
                            if (!rr.TestResult)
                            {
                                spuriousResults.LimitTestResult = false;
                            }

                            // always check and update worst spur
                            if (rr.Amplitude > highestAmp)
                            {
                                spuriousResults.WorstSpurFreq = rr.Frequency;
                                highestAmp = rr.Amplitude;
                                spuriousResults.WorstRangeNum = i;
                                spuriousResults.WorstSpurNum = results.Count;
                            }
                        }
                    }
                }
            }

            return spuriousResults;
        }
        /// <summary>
        /// Moves marker 1 to the worst spur found by GetSpuriousResults and points the range and
        /// spur displays at it. This happens only in the Examine measurement type and only when a
        /// worst range exists.
        /// </summary>
        private void UpdateMarkerDisplayRangeNumAndSpurNum(int worstRangeNum, double worstSpurFreq, int worstSpurNum)
        {
            // Check markers to prevent marker peakdetect failure.  In limit test mode, we expect there are failures.
            if (worstRangeNum != 0)
            {
                if ((MeasTypeSelection)DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.MeasType).Value == MeasTypeSelection.Examine)
                {


                    // Marker 1 is selected and turned on first, so the trace and X settings that
                    // follow apply to a visible marker.
                    DataDictionary.SafeGet<IIntParameter>("SelectedMarker").Value = 1;

                    DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState")[0].Value = true;
                    // Marker trace values map to ranges with a zero-based offset; for example,
                    // worst range 3 selects the third trace enum value (index 2).
                    DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[0].Value = (SpuriousEmissionMarkerStateFactory.MarkerTraceEnum)(worstRangeNum - 1);

                    double freqOffset = 0;
                    // In SAMS mode the marker X gets the global frequency offset added, so it
                    // matches the offset frequencies reported by UpdateMeasReadFetchData. If the
                    // parameter is absent, the offset stays 0.
                    if (m_measMode == MeasMode.SAMS)
                    {
                        IFrequencyParameter freqOffsetParam = DataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                        if (freqOffsetParam != null)
                        {
                            freqOffset = freqOffsetParam.Value;
                        }
                    }
                    DataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX")[0].Value = worstSpurFreq + freqOffset;
                    DataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.DisplayRangeNumber).Value = worstRangeNum;
                    DataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.Spur).Value = worstSpurNum;
                }

            }
        }


        /// <summary>
        /// Resets the current range's display traces and, unless range hold is on, clears the
        /// result records and limit state. Both early returns exit before
        /// base.OnMeasInvalidProcessResults, so the base step runs only when all the code inside
        /// the lock completes.
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
            lock (DisplaySyncRoot)
            {
              
                if (m_spuriousEmissionEngine.RangeParametersArray.Count < 1)
                {
                    return;
                }
                // IndexToExecute selects the range the engine is working on; RangeNumber is
                // 1-based, so trace holders and array entries use RangeNumber - 1.
                RangeParameters rp = (RangeParameters)m_spuriousEmissionEngine.RangeParametersArray[m_spuriousEmissionEngine.IndexToExecute];

                // the first one is range one trace and the second on is range2 trace                
                // trace holder is a 501 array, so array size does not change for number of range
                SAListParameterArray<float> resultTrace1 = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);

                // Filling the holder with -999 and republishing it replaces the previous sweep's
                // data for this range on the display.
                ListValueUtil.Fill(m_trace1HolderArray[rp.RangeNumber - 1], -999f);
                resultTrace1[rp.RangeNumber - 1].Value = ListValueUtil.GetSAListValue(m_trace1HolderArray[rp.RangeNumber - 1]);

                SAListParameterArray<float> resultTrace2 = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace2Array);
                ListValueUtil.Fill(m_trace2HolderArray[rp.RangeNumber - 1], -999f);
                resultTrace2[rp.RangeNumber - 1].Value = ListValueUtil.GetSAListValue(m_trace2HolderArray[rp.RangeNumber - 1]);

                
                // in autorange mode, don't update any results. just continue the sweep
                if (m_isRangeHold)
                {
                    // Marking results ready while holding lets the existing records, which are not
                    // cleared, still be served.
                    m_isResultsReady = true;
                    return;
                }

                ResultRecords.Clear();
                DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = false;
                m_limitTestResult.Value = true;
                // The record count and ready flag are finalised only on the last set point
                // (counter equals total) or when there is a single set point. For example, with 3
                // set points this block runs only when the counter reaches 3.
                if (_numSetPoints.Value == _setPointCounter.Value || _numSetPoints.Value == 1)
                {
                    m_messageService.ClearMsgLine();
                    // if this not preemption measurement, then disable autoranging.
                    if (ContinuousMode.Value && ((MeasTypeSelection)DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.MeasType).Value == MeasTypeSelection.Examine))
                    {
                        // Once range hold is set, the next GetSpuriousResults call reuses the
                        // cached range table instead of copying from the engine.
                        m_isRangeHold = true;
                    }
                    m_inExecute.Value = false;

                    // ResultRecords was cleared above, so this publishes the count as it stands at
                    // this point.
                    DataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.NumberOfSpur).Value = ResultRecords.Count;
                    m_isResultsReady = true;

                    // Clears the dirty mark set by AbortAndRestart.
                    _dirtyMarker.Value = false;
                }

            }          
            base.OnMeasInvalidProcessResults();
        }

        /// <summary>
        /// Publishes the current range's result traces as soon as the engine has them. Per-range
        /// traces are published in this handler; OnEngineCompleted only signals MeasDone.
        /// </summary>
        private void OnEngineNewData(object source, EventArgs args)
        {
            lock (DisplaySyncRoot)
            {
                if (m_spuriousEmissionEngine.RangeParametersArray.Count < 1)
                {
                    return;
                }
                RangeParameters rp = (RangeParameters)m_spuriousEmissionEngine.RangeParametersArray[m_spuriousEmissionEngine.IndexToExecute];
                RangeResults rr = (RangeResults)m_spuriousEmissionEngine.RangeResultsTable[rp.RangeNumber];
                // The engine may report new data before a range's results or its first trace
                // exist; nothing is published then.
                if (rr == null || rr.ResultTrace == null)
                {
                    return;
                }
                int i = rp.RangeNumber - 1;
                SAListParameterArray<float> resultTrace1 = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace1Array);
                // The trace is copied into the range's own holder so the published list does not
                // share the engine buffer. ResultTrace2 is published only once the engine has
                // produced it.
                resultTrace1[i].Value = ListValueUtil.CopyAndGetSAListValue(rr.ResultTrace, m_trace1HolderArray[i]);
                if (rr.ResultTrace2 != null)
                {
                    SAListParameterArray<float> resultTrace2 = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.ResultTrace2Array);
                    resultTrace2[i].Value = ListValueUtil.CopyAndGetSAListValue(rr.ResultTrace2, m_trace2HolderArray[i]);
                }
                // Updating the timestamp while still inside the lock lets display readers see that
                // traces changed together with the new data.
                UpdateDisplaySyncRootTimeStamp();
            }
        }

        private void OnEngineCompleted(object source, EventArgs args)
        {
            // Completion is passed to the measurement state machine as MeasDone instead of being
            // handled here.
            SignalMeasControlEv(MeasControlEv.MeasDone);
        }

        internal void ForceRestart(object source, EventArgs args)
        {
            AbortAndRestart();
        }

        // AFTER xVal was changed then we need to change limitTrace only
        //
        internal void reportMode_ValueChanged(object source, EventArgs args)
        {
            // m_isReprocess marks the next results pass as a reprocess of the existing data;
            // MeasSndRslts requests a new results pass without restarting the sweep.
            m_isReprocess = true;
            SignalMeasControlEv(MeasControlEv.MeasSndRslts);
        }

        public override void AbortAndRestart()
        {
            // Clearing the ready flag and dirtying the marker before the base restart means
            // fetches and markers do not treat stale records as current until a new pass finishes.
            m_isResultsReady = false;
            _dirtyMarker.Value = true;
            base.AbortAndRestart();
        }

        public override void DoAutoCouple(CoupleType option)
        {
            // Only the Resolution coupling option switches auto modes on; every other option
            // switches them off.
            bool enable = (option == CoupleType.Resolution);
            // Resolution is deferred so the eight per-range mode arrays below change as one batch
            // and dependencies resolve once, at Resolve. Any array missing from the dictionary
            // fails the as-cast and is skipped.
            DependencyResolver.DeferResolve();
            IBooleanParameterArray resBwModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeResBwModeArray] as IBooleanParameterArray;
            if (resBwModeParamArray != null)
            {
                foreach (IBooleanParameter resBwModeParam in resBwModeParamArray)
                {
                    resBwModeParam.Value = enable;
                }
            }
            IBooleanParameterArray videoBwModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeVideoBwModeArray] as IBooleanParameterArray;
            if (videoBwModeParamArray != null)
            {
                foreach (IBooleanParameter videoBWModeParam in videoBwModeParamArray)
                {
                    videoBWModeParam.Value = enable;
                }
            }
            IBooleanParameterArray limitModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeLimitModeArray] as IBooleanParameterArray;
            if (limitModeParamArray != null)
            {
                foreach (IBooleanParameter limitModeParam in limitModeParamArray)
                {
                    limitModeParam.Value = enable;
                }
            }
            IBooleanParameterArray attenModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeAttenuationModeArray] as IBooleanParameterArray;
            if (attenModeParamArray != null)
            {
                foreach (IBooleanParameter attenModeParam in attenModeParamArray)
                {
                    attenModeParam.Value = enable;
                }
            }
            IBooleanParameterArray rfPwrRangeModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray] as IBooleanParameterArray;
            if (rfPwrRangeModeParamArray != null)
            {
                foreach (IBooleanParameter rfPwrRangeModeParam in rfPwrRangeModeParamArray)
                {
                    rfPwrRangeModeParam.Value = enable;
                }
            }
            IBooleanParameterArray sweepTimeModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeSweepTimeModeArray] as IBooleanParameterArray;
            if (sweepTimeModeParamArray != null)
            {
                foreach (IBooleanParameter sweepTimeModeParam in sweepTimeModeParamArray)
                {
                    sweepTimeModeParam.Value = enable;
                }
            }
            IBooleanParameterArray pointsModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangePointsModeArray] as IBooleanParameterArray;
            if (pointsModeParamArray != null)
            {
                foreach (IBooleanParameter pointsModeParam in pointsModeParamArray)
                {
                    pointsModeParam.Value = enable;
                }
            }
            IBooleanParameterArray ifGainAutoModeParamArray = DataDictionary[SpuriousEmissionNameStrings.RangeIfGainAutoArray] as IBooleanParameterArray;
            if (ifGainAutoModeParamArray != null)
            {
                foreach (IBooleanParameter ifGainAutoModeParam in ifGainAutoModeParamArray)
                {
                    ifGainAutoModeParam.Value = enable;
                }
            }
            // Resolve must follow every array update; dependent values are recalculated here from
            // the new mode settings.
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (enable)
                {
                    // An advisory message is posted when auto modes are enabled; otherwise the
                    // message line is cleared. Nothing is shown if no message service exists.
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.HardwareLocked));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// External hardware preamp attenuation is adjusted. Measurement should be restarted with Pre-Adjust Atten.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAdjustAttenDataTouched(object sender, EventArgs e)
        {
            // Setting _EnforceAutoAtten makes the next AutoAtten or AutoPowerRanging call run its
            // adjustment. Those methods clear the flag after a forced pass.
            var enforceAutoAttenParam = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            this.m_isResultsReady = false;
            enforceAutoAttenParam.Value = true;
            this.AbortAndRestart(true);
        }
        /// <summary>
        /// The base preset runs first, so the settings below override whatever it leaves.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            // Enable the Electrical Atten State parameter so it can be reported on the UI dialog.
            var attenStateParam = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            attenStateParam.Enabled = true;

            // Use legacy limits for reference level Y param.
            var yValue = this.DataDictionary["YRefValue"] as IAmplitudeParameter;
            // Reference level limits are set to ±250 after preset; RecallingState widens them to
            // ±2000 when the dictionary still contains ReferenceLevelOffset.
            yValue.MaxValue = 250.0;
            yValue.MinValue = -250.0;

            // Reset CF HW clip max/min.
            this.ResetDynamicLimits();
        }

        /// <summary>
        /// Changes limits and renames keys in the recalled table before base.RecallingState loads
        /// it, so the base load sees the current key names and ranges wide enough for the stored
        /// values.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            // An existance of reference level offset indicate the state file is saved before 4.20 release.
            if (this.DataDictionary.Contains("ReferenceLevelOffset"))
            {
                // Use legacy limits for reference level Y param.
                var yValue = this.DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                yValue.MaxValue = 2000.0;
                yValue.MinValue = -2000.0;
            }

            // Reset CF HW clip max/min.
            this.ResetDynamicLimits();

            // Restore marker values for legacy state files.
            this.SwapKey(data, "SpurMarkerAbsXArray", "MarkerAbsX");
            this.SwapKey(data, "SpurMarkerTypeArray", "MarkerTypeEnum");
            this.SwapKey(data, "SpurMarkerTraceArray", "MarkerTraceEnum");
            this.SwapKey(data, "SpurRelativeToMarkerArray", "ReferenceTo");
            this.SwapKey(data, "SpurMarkerStateArray", "MarkerState");
            this.SwapKey(data, "SpurSelectedMarker", "SelectedMarker");
            this.SwapKey(data, "SpurMarkerCoupling", "CoupleMarkers");
            this.SwapKey(data, "SpurIsAnyMarkerOn", "IsAnyMarkerOn");

            // Reset center freq and span min/max for state files that have invalid center freq and span vaues.
            // (e.g. OSC state files)
            if (!data.ContainsKey(SpuriousEmissionNameStrings.RangeCenterFrequencyArray))
            {
                var cf = this.DataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyArray);
                FreqAdjUtilities.SafeSetMinMaxValue(cf, double.MinValue, double.MaxValue);
            }
            
            if (!data.ContainsKey(SpuriousEmissionNameStrings.RangeSpanArray))
            {
                var span = this.DataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeSpanArray);
                FreqAdjUtilities.SafeSetMinMaxValue(span, double.MinValue, double.MaxValue);
            }


            // load the data in the state file into the data dictionary
            base.RecallingState(data);
        }

        /// <summary>
        /// Sets the center frequency limits to the hardware clip range, pulled in by 5 at each end.
        /// For example, clip limits of 10 and 1000 give 15 and 995. It does nothing when the
        /// measurement has no "Center Frequency UI" parameter.
        /// </summary>
        private void ResetDynamicLimits()
        {
            if (this.DataDictionary.Contains("Center Frequency UI"))
            {
                var cfParam = this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
                var platformDb = this.DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
                double hwMin = (double)platformDb["CurrentCfHwClipMin"] + 5.0;
                double hwMax = (double)platformDb["CurrentCfHwClipMax"] - 5.0;
                FreqAdjUtilities.SafeSetMinMaxValue(cfParam, hwMin, hwMax);
            }
        }

        /// <summary>
        /// Swap marker settings to the latest format.
        /// We changed the marker values to be shared between measurements (only in Sep. 2010) to facilitate
        /// making it easy to share settings between measurements.
        /// Load old state files.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="oldKey"></param>
        /// <param name="newKey"></param>
        private void SwapKey(Hashtable data, string oldKey, string newKey)
        {
            // If both keys exist, the new key's value is overwritten by the old one. For example,
            // a table holding SpurSelectedMarker = 2 ends with SelectedMarker = 2 and no
            // SpurSelectedMarker entry.
            if (data.Contains(oldKey))
            {
                data[newKey] = data[oldKey];
                data.Remove(oldKey);
            }
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            // The base preset completes first, then radio-standard defaults are applied on top of
            // it in SAMS mode when a standard parameter exists.
            base.OnPresetted(sender, e);

            if (m_measMode == MeasMode.SAMS)
            {
                if (m_radioStandard != null)
                {
                    m_RadioStandardSettings.SetMeasurementDefault((RadioStandard)m_radioStandard.Value);
                }                
            }

            // RF input support.
            if (this.DataDictionary.Contains("Frequency Offset") && this.DataDictionary.Contains("Input Port"))
            {
                IFrequencyParameter freqOffsetParam = DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                var inputPortParam = DataDictionary.SafeGet<IEnumParameter>("Input Port");

                // Frequency offset is editable only when the input port is not the RF input; both
                // parameters must exist for this to run.
                freqOffsetParam.Enabled = !inputPortParam.Value.Equals(SignalInput.Rf);
            }
        }

        /// <summary>
        /// This is the new UpdateMeasReadFetchData
        /// should be used only by MeasUic and not be ASL
        /// </summary>
        /// <returns></returns>
        public ListValue UpdateMeasReadFetchData(int index)
        {
            // list vlaue always has the following format: npoints, val1, val2, val3, ....
            if (index == 1) // Spurious Result
            {
                ArrayList results = new ArrayList();

                // Point numbers start at 1 and increase over the records in ResultRecords order.
                int indexCounter = 1;
                double freqOffset = 0;
                
                // Get global frequency offset value              
                if (m_measMode == MeasMode.SAMS)
                {
                    // PDR check: freqOffsetParam is NULL cuz Frequency Offset param is not exist in measurement's local database.
                    IFrequencyParameter freqOffsetParam = DataDictionary.SafeGet("Frequency Offset") as IFrequencyParameter;
                    if (freqOffsetParam != null)
                    {
                        freqOffset = freqOffsetParam.Value;
                    }
                }
                
                // Records are read under their own SyncRoot so the list stays stable while each
                // record adds six values.
                lock (ResultRecords.SyncRoot)
                {
                    foreach (ResultRecord rr in ResultRecords)
                    {
                        results.Add((double)indexCounter++); // point number
                        results.Add((double)rr.RangeNumber);
                        results.Add(rr.Frequency + freqOffset);
                        results.Add(rr.Amplitude);
                        results.Add(rr.LimitValue);
                        double testRes = rr.TestResult ? 1 : 0;
                        results.Add(testRes);
                    }
                }

                // now fill the contigous array with the points
                double[] resultsArray = new double[results.Count + 1];
                // Each record contributes six doubles, so dividing by 6 gives the record count.
                // For example, two records give 12 values, a 13-element array, and a first element
                // of 2.
                resultsArray[0] = results.Count / 6; // number of points
                for (int i = 0; i < results.Count; i++)
                {
                    resultsArray[i + 1] = (double)results[i];
                }

                return new ListValue(resultsArray);
            }
            else if ((index >= 2) && (index <= 21))  // Range 1 thru 20 Amptd
            {
                // Index 2 maps to range 1 and index 21 to range 20. A range the engine has no
                // results for returns a single-element list holding 9.91E+37.
                int rangeIndex = index - 1;  // range values are 1 to 20, albeit null if not used
                RangeResults rr = (RangeResults)m_spuriousEmissionEngine.RangeResultsTable[rangeIndex];
                ListValue ret;
                if (rr == null)
                {
                    ret = new ListValue(new double[] { 9.91E+37 });
                }
                else
                {
                    ret = ListValueUtil.GetSAListValue(rr.ResultTrace);
                }
                return ret;
            }
            else if (index == 22) // Number of spurs
            {                
                return new ListValue(new double[] { this.ResultRecords.Count });
            }
            else if ((index >= 23) && (index <= 42)) // Range 1 thru 20 Excess (Limit - Trace)
            {
                // Index 23 maps to range 1 and index 42 to range 20. The single-value 9.91E+37
                // list is returned both when the range has no results and when its second trace is
                // not yet computed.
                int rangeIndex = index - 22;  // range values are 1 to 20, albeit null if not used
                RangeResults rr = (RangeResults)m_spuriousEmissionEngine.RangeResultsTable[rangeIndex];
                ListValue ret;
                if (rr == null)
                {
                    ret = new ListValue(new double[] { 9.91E+37 });
                    // measurement has not yet finished.
                }
                else
                {
                    if (rr.ResultTrace2 == null)
                    {
                        // rr has been initialized but not yet calculated the Trace2
                        ret = new ListValue(new double[] { 9.91E+37 });
                    }
                    else
                    {
                        ret = ListValueUtil.GetSAListValue(rr.ResultTrace2);
                    }
                }
                return ret;
            }

            return null;
        }

        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier,
                                                      out bool isComplex)
        {
            // This measurement reports no calc-data parameters: it returns false, with a magnifier
            // of 1 and real data.
            xMagnifier = 1;
            isComplex = false;
            return false;
        }

        /// <summary>
        /// Perform auto attenuation
        /// </summary>
        /// <returns>peak power level at adjusted attenuator values</returns>
        private double AutoAtten()
        {
            Hashtable hardwareDb = this.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter electricalAttenAvail = this.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter attenState = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter preampState = this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preAdjustAttenMethod = this.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = this.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(hardwareDb, electricalAttenAvail.Value,
                attenState.Value, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAttenMethod.Value, preampState.Value, this.m_isAutoRangingEnabled);

            double promPeakPowerLevel;
            if (autoAttenRequired)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(electricalAttenAvail.Value,
                    attenState.Value, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAttenMethod.Value);

                promPeakPowerLevel = DoAutoAttenuation(attCombType);
                // Clearing the enforce flag after a forced run means one touch of the adjust-atten
                // data causes one adjustment, not one per sweep.
                enforceAutoAtten.Value = false;
            }
            else
            {
                // Use the peak power to level power similar to what will be done in autoatten
                promPeakPowerLevel = this.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return promPeakPowerLevel;          
        }

        // Note: InstrumentState is not updated here!!! this is done after finishing sweep.
        //       Also we don't set the Electrical Atten State here.
        private double DoAutoAttenuation(AttenCombinationType attCombType)
        {
            // Setup values are read under DataObject.SyncRoot so they form one consistent
            // snapshot; Operate then runs outside the lock.
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.GeneralSetup(m_measMode,
                    this.DataDictionary.SafeGetValue<double>("Center Frequency"),
                    this.DataDictionary.SafeGetValue<double>("Mechanical Atten"),
                    this.DataDictionary.SafeGetValue<double>("Peak To Mean Ratio For Standard"), false,
                    InputOutputUtility.GetExtGainValue(this.DataDictionary), 8000000);
            }

            AutoAttenuator.AttenAndMaxPowerValueResult attenAndMaxPowerValue = m_autoAttenMop.Operate();

            lock (DataObject.SyncRoot)
            {
                PreAdjustAttenMethod preAdjustAttenMethod = this.DataDictionary.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
                // This runs before AutoAtten clears _EnforceAutoAtten, so a forced run still
                // stores its calculated attenuator values here.
                bool enforceAutoAttenValue = this.DataDictionary.SafeGetValue<bool>("_EnforceAutoAtten");
                // Calculated electrical and mechanical values are stored only when a pre-adjust
                // method is chosen or an adjustment is being forced.
                if( preAdjustAttenMethod != PreAdjustAttenMethod.None || enforceAutoAttenValue )
                {
                    this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = attenAndMaxPowerValue.EAttenValue;
                    this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = attenAndMaxPowerValue.MAttenValue;
                }
            }

            return attenAndMaxPowerValue.PeakPower;
        }

        /// <summary>
        /// Perform automatic power ranging.
        /// </summary>
        /// <returns>peak power level at adjusted attenuator values</returns>
        private double AutoPowerRanging()
        {
            Hashtable hardwareDb = this.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter preAdjustAttenMethod = this.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = this.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(hardwareDb, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAttenMethod.Value, this.m_isAutoRangingEnabled);

            double promPeakPowerLevel;
            if (autoPowerRangingRequired)
            {
                promPeakPowerLevel = DoAutoPowerRanging();

                // The enforce flag is cleared only after a forced ranging pass has run, just as in
                // AutoAtten.
                enforceAutoAtten.Value = false;
            }
            else
            {
                promPeakPowerLevel = this.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return promPeakPowerLevel;
        }

        // Note: InstrumentState is not updated here!!!
        private double DoAutoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                m_autoPowerRangingMop.GeneralSetup(m_measMode, this.DataDictionary.SafeGetValue<double>("Center Frequency"), false, 8000000);
                // The operation's starting peak power is seeded from RangeInDbm, read in the same
                // locked snapshot as the center frequency.
                m_autoPowerRangingMop.PeakPower = this.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            AutoPowerRanging.AutoRangeResults autoRangeResults = m_autoPowerRangingMop.Operate();
            IDoubleParameter varRFInputPowerRange = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            // The resulting peak power is stored in AutoCalcRFInputPowerRange and also returned to
            // AutoPowerRanging.
            varRFInputPowerRange.Value = autoRangeResults.PeakPower;

            return autoRangeResults.PeakPower;
        }      

        #region Preamp

        /// <summary>
        /// Handlers are attached only when the gain-selection parameter exists, and only to the
        /// gain parameters that exist. Each handler restarts the measurement only if its own gain
        /// source is the one selected.
        /// </summary>
        private void InitializeExtGainEvents()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
                }
                if (m_extGainMS != null)
                {
                    m_extGainMS.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
                }
                if (m_extGainBTS != null)
                {
                    m_extGainBTS.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
                }
            }
        }

        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            // A change to a gain source that is not selected leaves the running measurement alone.
            if (m_extGainValueSelection.Value == ExtGain.Preampiflier)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if (m_extGainValueSelection.Value == ExtGain.MicrowavePreselector)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if (m_extGainValueSelection.Value == ExtGain.BaseStationPreselector)
            {
                AbortAndRestart();
            }
        }

        #endregion

        #region LowFreqSwpNonIFALogUtil
        /// <summary>
        /// This method loops through the m_rangeStateArray and m_rangeStartFrequencyArray
        /// to identify the Range Start Frequency < 10MHz for an active state.
        /// </summary>
        /// <returns> True if the spur meas has a range with start freq. < than 10Mhz
        ///           and that range is active. </returns>
        protected override bool IsACFrequencyLowerThan10MHz()
        {
            // Returns true at the first enabled range whose start frequency is below 1e7 Hz. For
            // example, range 4 enabled and starting at 9 MHz returns true, even if ranges 1 to 3
            // start higher.
            for (int counter = 0; counter < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; counter++)
            {
                if (this.m_rangeStateArray[counter].Value &&
                    this.m_rangeStartFrequencyArray[counter].Value < 1e7)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        protected override void SwappedIn()
        {
            // Base swap-in runs first; microwave path settings are then revalidated against the
            // "Microwave Path Implemented" table.
            base.SwappedIn();
            Hashtable section = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, section);

            // update traking source state. MP support.
            if (m_measMode == MeasMode.SAMS)
            {
                // Tracking state is refreshed only in SAMS mode.
                _escMeasLocalParamEvents.UpdateTrackingState();
            }
        }
    }
}
