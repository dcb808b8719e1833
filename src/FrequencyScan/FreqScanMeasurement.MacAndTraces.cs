/*
 * Ties the frequency-scan measurement to its MAC engines and works on the per-trace result arrays.
 * ConstructRelationWithMac builds a scan engine, a monitor-spectrum engine when _isT2Enabled is
 * set, and a MAM engine, routes their events to this class, and gives each engine a setup
 * assistant with the same operations. Trace copy, exchange and recall adjustment write
 * full-resolution data into _traceSegmentArray through the shared scratch segments _srcArraySeg
 * and _destArraySeg, then re-decimate for display, so these scratch buffers hold only transient
 * data. UpdateResultTraceHolder copies per-range settings from _macParam into _resultTraceHolder,
 * and calls CheckForResetViewTrace first so it can compare against the previous copy.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using ListValue = Keysight.Ccl.Api.UI.ListValue;
using NumberFormat = Keysight.Ccl.Api.ScpiNumberFormat;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Frequency scan measurement class.
    /// </summary>
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        /// <summary>
        /// Construct relationship with MAC engine.
        /// </summary>
        /// <param name="appName">The measure name providing to MAC to construct the corresponding physics session.</param>
        public void ConstructRelationWithMac(string appName)
        {
            // The `as` casts in this method give null when the factory returns another type, so
            // every later call on these engines depends on the factory producing exactly these
            // types.
            MacFactory macFactory = MacMetaFactory.Create() as MacFactory;
            _freqScanEngine = macFactory.CreateMeasurement("BriroDor.MAC.FreqScan", appName, "MeasScience") as FreqScan;
            // The monitor-spectrum engine gets the same observer, database and handlers as the
            // scan engine. NewDataReady, Completed and overload events therefore land in the same
            // methods whichever of the two engines raised them.
            if (_isT2Enabled)
            {
                _monSpecEngine = macFactory.CreateMeasurement("BriroDor.MAC.MonitorSpectrumIFMode", appName, "MeasScience") as MonitorSpectrumIFMode;
                _monSpecEngine.AddParentArrayManagerObserver(ArrayManagerObserver);
                _monSpecEngine.PlatformDatabase = _platformDatabase;
                EventsManager.Add(_monSpecEngine, EventHandlerFactory.Create(OnNewDataReady, true), "NewDataReady");
                EventsManager.Add(_monSpecEngine, EventHandlerFactory.Create(OnMacCompleted, true), "Completed");
                // ADC and RF preselector overloads both go to OnMacOverload, so that handler
                // cannot tell them apart from the subscription alone.
                EventsManager.Add(_monSpecEngine, EventHandlerFactory.Create(OnMacOverload, true), "ADCOverload");
                EventsManager.Add(_monSpecEngine, EventHandlerFactory.Create(OnMacOverload, true), "RFPreselOverload");
                _monSpecEngine.PhysicsServerLocation = _iprf.HostName;
                // Unlike the scan and MAM engines, this engine is initialized with no acquisition
                // handler (null).
                _monSpecEngine.Initialize(null);
            }

            // construct EMI measurement MAC
            _freqScanEngine.AddParentArrayManagerObserver(ArrayManagerObserver);
            // As with the other engines, the server location is assigned before Initialize; the
            // same order is kept for all three engines.
            _freqScanEngine.PlatformDatabase = _platformDatabase;
            EventsManager.Add(_freqScanEngine, EventHandlerFactory.Create(OnNewDataReady, true), "NewDataReady");
            EventsManager.Add(_freqScanEngine, EventHandlerFactory.Create(OnMacCompleted, true), "Completed");
            EventsManager.Add(_freqScanEngine, EventHandlerFactory.Create(OnMacOverload, true), "ADCOverload");
            EventsManager.Add(_freqScanEngine, EventHandlerFactory.Create(OnMacOverload, true), "RFPreselOverload");

            // The scan engine acquires with DECIMATED_TRACE_POINT points, while the MAM engine
            // below uses a fixed 1000.
            IMac acqSweptHandler = new SASweepAcqHandler(_iprf.HostName, DECIMATED_TRACE_POINT, DataFormatSwept.Real, false);
            _freqScanEngine.PhysicsServerLocation = _iprf.HostName;
            _freqScanEngine.Initialize(acqSweptHandler);

            // The MAM engine has its own data, completion and ADC-overload handlers and no RF
            // preselector overload subscription.
            _mamEngine = macFactory.CreateMeasurement("BriroDor.MAC.MAMEngine", appName, "MeasScience") as MAMEngine;
            _mamEngine.AddParentArrayManagerObserver(ArrayManagerObserver);
            _mamEngine.PlatformDatabase = _platformDatabase;
            EventsManager.Add(_mamEngine, EventHandlerFactory.Create(OnMAMEngineNewData, true), "NewDataReady");
            EventsManager.Add(_mamEngine, EventHandlerFactory.Create(OnMAMEngineCompleted, true), "Completed");
            EventsManager.Add(_mamEngine, EventHandlerFactory.Create(OnMAMEngineADCOverload, true), "ADCOverload");

            IMac acqSweptHandler2 = new SASweepAcqHandler(_iprf.HostName, 1000, DataFormatSwept.Real, false);
            _mamEngine.PhysicsServerLocation = _iprf.HostName;
            _mamEngine.Initialize(acqSweptHandler2);

            //Initialize to the defaults
            _diagParamGroup.SignalInput = SignalInput.CalibratedSource;
        	_diagParamGroup.SimulationType = SimulationType.SignalAnalyzerSource;
            _diagParamGroup.PhysicsSourceLocationType = LocationType.Hardware;

            // signal list data handler to listen to the changes of parameters associated with signal list and
            // rebuild the signal list.
            _signalListDataHandler = new FreqScanSignalListDataHandler(this, DataDictionary, _freqScanEngine);
            // With T2 enabled the handler bound to the scan engine is replaced before use, so only
            // the monitor-spectrum handler is initialized and subscribed below.
            if (_isT2Enabled)
            {
                _signalListDataHandler = new FreqScanSignalListDataHandler(this, DataDictionary, _monSpecEngine);
            }
            _signalListDataHandler.InitializeDataObjects();
            _signalListDataHandler.SubscribeEvents(EventsManager);

            // All three assistants receive the same operations in the same order, and each
            // DiagAcqParameterAssignOperation shares the one _diagParamGroup whose defaults were
            // set just above. A change to that group is seen by every engine's setup.
            _setupAssistant = new SetupAssistant(this, _freqScanEngine);
            // setup SA system parameter assign
            _setupAssistant.AddOperation(new SystemParameterAssignOperation());
            // setup diagnostics parameter assign
            _setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(_diagParamGroup));
            // setup EMI measurement parameter assign
            _setupAssistant.AddOperation(new FreqScanAssignOperation());
            // setup ampcor assign
            _setupAssistant.AddOperation(new AmpcorAssignOperation(_setupAssistant, _freqScanEngine.AmpcorHandler, "Span"));
            // setup ampcor group assign
            _setupAssistant.AddOperation(new AmpcorGroupAssignOperation(
            	_setupAssistant, _freqScanEngine.AmpcorGroupHandler, "Span", EventsManager));
            // setup path control parameter assignment
            _setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            // Added last, matching the order used for the monitor-spectrum and MAM assistants.
            _setupAssistant.AddOperation(new NfeParameterAssignOperation());
            
            if (_isT2Enabled)
            {
                _setupAssistantMonSpec = new SetupAssistant(this, _monSpecEngine);
                // setup SA system parameter assign
                _setupAssistantMonSpec.AddOperation(new SystemParameterAssignOperation());
                // setup diagnostics parameter assign
                _setupAssistantMonSpec.AddOperation(new DiagAcqParameterAssignOperation(_diagParamGroup));
                // setup EMI measurement parameter assign
                _setupAssistantMonSpec.AddOperation(new FreqScanAssignOperation());
                // setup ampcor assign
                _setupAssistantMonSpec.AddOperation(new AmpcorAssignOperation(_setupAssistantMonSpec, (IAmpcorHandler)_monSpecEngine.AmpcorHandler, "Span"));
                // setup ampcor group assign
                _setupAssistantMonSpec.AddOperation(new AmpcorGroupAssignOperation(
                	_setupAssistantMonSpec, _monSpecEngine.AmpcorGroupHandler, "Span", EventsManager));
                // setup path control parameter assignment
                _setupAssistantMonSpec.AddOperation(new PathControlParameterAssignOperation());
                _setupAssistantMonSpec.AddOperation(new NfeParameterAssignOperation());
            }

            // The MAM assistant is created unconditionally, like the scan assistant, and gets the
            // same operation list.
            _setupAssistantMAM = new SetupAssistant(this, _mamEngine);
            // setup SA system parameter assign
            _setupAssistantMAM.AddOperation(new SystemParameterAssignOperation());
            // setup diagnostics parameter assign
            _setupAssistantMAM.AddOperation(new DiagAcqParameterAssignOperation(_diagParamGroup));
            // setup EMI measurement parameter assign
            _setupAssistantMAM.AddOperation(new FreqScanAssignOperation());
            // setup ampcor assign
            _setupAssistantMAM.AddOperation(new AmpcorAssignOperation(_setupAssistantMAM, _mamEngine.AmpcorHandler, "Span"));
            // setup ampcor group assign
            _setupAssistantMAM.AddOperation(new AmpcorGroupAssignOperation(_setupAssistantMAM, _mamEngine.AmpcorGroupHandler, "Span", EventsManager));
            // setup path control parameter assignment
            _setupAssistantMAM.AddOperation(new PathControlParameterAssignOperation());
            _setupAssistantMAM.AddOperation(new NfeParameterAssignOperation());
        }

        /// <summary>
        /// Resets continuous mode.
        /// </summary>
        public void ResetContinuousMode()
        {
            // Saves the current bargraph and scan continuous defaults and then forces both to
            // false. UndoContinuousMode restores them, so calls must be paired: a second Reset
            // before Undo would save the forced false values and lose the originals.
            _mdef = _bargraphCont.DefaultValue;
            _sdef = _scanCont.DefaultValue;
            _bargraphCont.DefaultValue = false;
            _scanCont.DefaultValue = false;
        }
        
        /// <summary>
        /// Undoes continuous mode.
        /// </summary>
        public void UndoContinuousMode()
        {
            // Restores only what the last ResetContinuousMode saved; calling it without a prior
            // Reset writes whatever _mdef and _sdef last held.
            _bargraphCont.DefaultValue = _mdef;
            _scanCont.DefaultValue = _sdef;
        }

        /// <summary>
        /// This function copies the data from one trace to another trace.
        /// </summary>
        /// <param name="source">The source trace name to be copied.</param>
        /// <param name="dest">The destination trace name to be copied to.</param>
        public void CopyTrace(TraceNames source, TraceNames dest)
        {
            // Trace data may not be modified while a scan or final measurement runs; an error is
            // posted and nothing changes.
            if (IsScanOrFinalMeasRunning())
            {
                _messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }

            // TraceNames values are treated as 1-based, so a value of 1 maps to array index 0.
            var srcTraceIndex = (int)source - 1;
            var dstTraceIndex = (int)dest - 1;

            // The source is staged in _srcArraySeg, then copied both to the destination's display
            // value (via _destArraySeg) and to its full-resolution segment, so a later
            // re-decimation from _traceSegmentArray shows the copied data.
            BriroDor.Instrument.Shared.Utils.ListValueUtil.Copy(_spectrumTraceArray[srcTraceIndex].Value, _srcArraySeg);
            _srcArraySeg.CopyTo(_destArraySeg);
            _srcArraySeg.CopyTo(_traceSegmentArray[dstTraceIndex]);
            _spectrumTraceArray[dstTraceIndex].Value = ListValueUtil.GetSAListValue(_destArraySeg);
            DecimateIfNeeded(dstTraceIndex, _traceXArraySeg, _destArraySeg);

            // TraceState stays null until UpdateResultTraceHolder has run once, hence the check.
            if (_resultTraceHolder.TraceState != null)
            {
                _resultTraceHolder.TraceState[dstTraceIndex] = true;
            }
            // Update is turned off for the destination. Display is cleared and then set so
            // listeners see a change even when display was already on.
            _traceUpdate[dstTraceIndex].Value = false;
            _traceDisplay[dstTraceIndex].Value = false;
            _traceDisplay[dstTraceIndex].Value = true;
        }

        /// <summary>
        /// This function exchanges the data from one trace to another trace.
        /// </summary>
        /// <param name="source">The source trace name to be moved.</param>
        /// <param name="dest">The destination trace name to be moved to.</param>
        public void ExchangeTrace(TraceNames source, TraceNames dest)
        {
            // Same running-measurement guard as CopyTrace.
            if (IsScanOrFinalMeasRunning())
            {
                _messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            var srcTraceIndex = (int)source - 1;
            var dstTraceIndex = (int)dest - 1;
            // Both scratch segments are sized to the full point count of all ranges before the
            // copies below.
            var totalRangePoints = _totalRangePoints.Value;

            // Marks scan, final measurement and remeasure as stopped before the trace data is
            // swapped.
            _isScanStopped.Value = true;
            _isFMStopped.Value = true;
            _isRemeasStopped.Value = true;

            _destArraySeg.Resize(totalRangePoints);
            _srcArraySeg.Resize(totalRangePoints);

            // The buffers are crossed on purpose. With Trace1 holding A and Trace2 holding B,
            // _destArraySeg gets A and _srcArraySeg gets B, so the source segment receives B and
            // the destination segment receives A.
            BriroDor.Instrument.Shared.Utils.ListValueUtil.Copy(_spectrumTraceArray[srcTraceIndex].Value, _destArraySeg);
            BriroDor.Instrument.Shared.Utils.ListValueUtil.Copy(_spectrumTraceArray[dstTraceIndex].Value, _srcArraySeg);

            _srcArraySeg.CopyTo(_traceSegmentArray[srcTraceIndex]);
            _destArraySeg.CopyTo(_traceSegmentArray[dstTraceIndex]);

            _spectrumTraceArray[srcTraceIndex].Value = ListValueUtil.GetSAListValue(_srcArraySeg);
            // Each side is decimated from its own scratch buffer; both share the same x-axis
            // segment.
            DecimateIfNeeded(srcTraceIndex, _traceXArraySeg, _srcArraySeg);

            _spectrumTraceArray[dstTraceIndex].Value = ListValueUtil.GetSAListValue(_destArraySeg);
            DecimateIfNeeded(dstTraceIndex, _traceXArraySeg, _destArraySeg);

            if (_resultTraceHolder.TraceState != null)
            {
                _resultTraceHolder.TraceState[srcTraceIndex] = true;
                _resultTraceHolder.TraceState[dstTraceIndex] = true;
            }
            // Both traces get update off and a display toggle, as in CopyTrace, so both redraw.
            _traceUpdate[srcTraceIndex].Value = false;
            _traceDisplay[srcTraceIndex].Value = false;
            _traceDisplay[srcTraceIndex].Value = true;

            _traceUpdate[dstTraceIndex].Value = false;
            _traceDisplay[dstTraceIndex].Value = false;
            _traceDisplay[dstTraceIndex].Value = true;
        }

        /// <summary>
        /// This function aborts and sends run/cont to restart the measurement.
        /// </summary>
        /// <param name="forceRestart">Set to whether it is forced to restart.</param>
        public void UIAbortAndRestart(bool forceRestart)
        {
            // A forced restart sets the sequence-trigger-by-start flag before aborting and
            // restarting; otherwise the measurement is only aborted.
            if (forceRestart)
            {
                _seqTriggerByStart.Value = true;
                _sweepControlFactory.DoAbortAndRestart(false);
            }
            else
            {
                _sweepControlFactory.DoAbort();
            }
        }

        /// <summary>
        /// This function waits the current measurement complete.
        /// </summary>
        public void WaitAbortDone()
        {
            // Only waits for the running measurement to finish; it does not issue an abort itself.
            WaitMeasureDone();
        }

        /// <summary>
        /// This public function decimates the traceXArray and several data arrays for the plotting
        /// use.
        /// call after the data arrays are full of data.
        /// </summary>
        public void DecimateIfNeeded()
        {
            // With an empty x-axis there is nothing to map or decimate.
            if (_traceXArraySeg.Length <= 0)
            {
                return;
            }

            // Defaults to the whole x-axis, from index 0 to the last point.
            _startFreqTraceIndex.Value = 0;
            _stopFreqTraceIndex.Value = _traceXArraySeg.Length - 1;

            // FindBucketNumber returns -1 when the frequency is not found. A start above the last
            // x value is clamped to the last index, while a start below the first keeps index 0.
            var startIndex = FindBucketNumber(_startFreq.Value, 0);
            if (startIndex != -1)
            {
                _startFreqTraceIndex.Value = startIndex;
            }
            else if (_startFreq.Value > _traceXArraySeg[_traceXArraySeg.Length - 1])
            {
                _startFreqTraceIndex.Value = _traceXArraySeg.Length - 1;
            }

            // Mirrors the start logic: a stop below the first x value clamps to 0, and one above
            // the last keeps the last index.
            var stopIndex = FindBucketNumber(_stopFreq.Value, 0);
            if (stopIndex != -1)
            {
                _stopFreqTraceIndex.Value = stopIndex;
            }
            else if (_stopFreq.Value < _traceXArraySeg[0])
            {
                _stopFreqTraceIndex.Value = 0;
            }

            // An empty or inverted window skips decimation. If start and stop both lie above the
            // x-axis, both indices become the last point and nothing is redrawn.
            if (_startFreqTraceIndex.Value >= _stopFreqTraceIndex.Value)
            {
                return;
            }

            // Group indices are built once for the window and shared by every trace decimated in
            // the loop, then cleared afterwards.
            InitializeDecimatedGroupIndex(_traceXArraySeg, _startFreqTraceIndex.Value, _stopFreqTraceIndex.Value);

            for (int traceNum = 0; traceNum < TRACE_NUM; traceNum++)
            {
                // Only traces still updating are re-decimated; held traces keep their current
                // display data.
                if (_traceUpdate[traceNum].Value)
                {
                    DecimateIfNeeded(traceNum);
                }
            }

            ResetDecimationIndex();
        }

        /// <summary>
        /// This public function decimates the traceXArray and several data arrays for the plotting
        /// use.
        /// </summary>
        /// <param name="traceNum">The trace number.</param>
        public void DecimateIfNeeded(int traceNum)
        {
            // Rebuilds the trace's display value from its full-resolution segment, then stages a
            // copy in the shared _srcArraySeg for decimation, overwriting whatever that buffer
            // held.
            _spectrumTraceArray[traceNum].Value = ListValueUtil.GetSAListValue(_traceSegmentArray[traceNum]);
            BriroDor.Instrument.Shared.Utils.ListValueUtil.Copy(_spectrumTraceArray[traceNum].Value, _srcArraySeg);
            DecimateIfNeeded(traceNum, _traceXArraySeg, _srcArraySeg);
            // Clearing ResultDrawn marks the result as needing to be drawn again.
            ResultDrawn = false;
        }

        /// <summary>
        /// Set function for IBW CC support for EMI Receiver
        /// </summary>
        /// <param name="val">The span value.</param>
        public void SetSpan(double val)
        {
            // Range count is read up front because it decides whether a span change is allowed
            // during a scan.
            var rangeNumberStateNode = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);

            if (IsScanOrFinalMeasRunning())
            {
                // While running, only one case gets past this block: overlap sequence, exactly one
                // range, and the scan not stopped. Overlap with more than one active range reports
                // the multiple-range conflict. Any other running state, including zero ranges,
                // reports that the measurement is running.
                if (_scanSequence.Value == ScanSequence.Overlap && rangeNumberStateNode.Value > 1 && !_isScanStopped.Value)
                {
                    _messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, _resources.GetMessage("EMIReceiver.MultipleRangeScanning"));
                    return;
                }
                else if (_scanSequence.Value != ScanSequence.Overlap || rangeNumberStateNode.Value != 1 || _isScanStopped.Value)
                {
                    _messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
                    return;
                }
            }

            var spanNode = DataDictionary.SafeGet<IFrequencyParameter>("Span");
            // Out-of-range values only post a warning here; the raw value is still assigned below,
            // and any clamping is left to the span parameter.
            if (val < spanNode.MinValue)
            {
                EmiUtilities.PostWarningValueClippedToMin(val, spanNode.MinValue);
            }
            else if (val > spanNode.MaxValue)
            {
                EmiUtilities.PostWarningValueClippedToMax(val, spanNode.MaxValue);
            }
            spanNode.Value = val;
        }

        /// <summary>
        /// Get function for IBW CC support for EMI Receiver
        /// </summary>
        /// <returns>The span value.</returns>
        public double GetSpan()
        {
            var spanNode = DataDictionary.SafeGet<IFrequencyParameter>("Span");
            return spanNode.Value;
        }

        /// <summary>
        /// This function applies the per MHz adjustments to a recalled trace.
        /// </summary>
        /// <param name="tracenum">The trace num.</param>
        public void DoPerMHzAdjustOnRecallTrace(int tracenum)
        {
            // Each range starts at the previous start plus the previous point count minus one,
            // because adjacent ranges share their boundary point. For RangePoints {101, 201, 51}
            // the starts are {0, 100, 300}. An empty RangePoints array would fail on the first
            // assignment.
            var rangeAccPoints = new int[_recallTraceHolder.RangePoints.Length];
            rangeAccPoints[0] = 0; // first range points start from 0
            for (var i = 1; i < _recallTraceHolder.RangePoints.Length; i++)
            {
                // This adds the previous range's points to the running total of start offsets.
                rangeAccPoints[i] = rangeAccPoints[i - 1] + _recallTraceHolder.RangePoints[i - 1] - 1; // other range points start from previous range ending point index
            }
            _recallTraceHolder.RangeAccPoints = rangeAccPoints;
            // The loop runs over RangeRBW, so RangeRBW and RangePoints must have the same length.
            for (var i = 0; i < _recallTraceHolder.RangeRBW.Length; i++)
            {
                var points = _recallTraceHolder.RangePoints[i];
                // Dropping the shared boundary point keeps it from being converted twice. In the
                // example above, ranges cover indices 0–99, 100–299 and 300–350.
                if (i != _recallTraceHolder.RangeRBW.Length - 1) // except last range, all other range numpoints minus 1 for V-A side handling
                {
                    points--;
                }

                // Each range is converted in place in the stored segment with its own RBW, and the
                // current per-MHz state selects the conversion.
                PerMHzUtilities.ConvertToOrFromPerMHzValue(_recallTraceHolder.RangeRBW[i],
                                                _traceSegmentArray[tracenum], points, _recallTraceHolder.RangeAccPoints[i], _perMHzState.Value);                
            }
            // Re-decimates from the adjusted segment so the display reflects the converted values.
            DecimateIfNeeded(tracenum);
        }

        /// <summary>
        /// Function for updating delt limit values after each sweep.
        /// </summary>
        public void UpdateDeltaLimits()
        {
            // Delegates to the signal list handler, which holds the delta limit logic.
            this.SignalListDataHandler.UpdateDeltaLimits();
        }

        /// <summary>
        /// Return true if limit test is failed.
        /// </summary>
        /// <param name="limitNum">Limit number(Limit1 to Limit6)</param>
        /// <returns>True if the limit test failed.</returns>
        public bool QueryLimitFail(int limitNum)
        {
            // limitNum is 1-based. Any PassFail value other than Pass counts as a failure.
            return ((LimitPassFail)(LimitHandler[limitNum - 1].PassFail) != LimitPassFail.Pass);
        }

        /// <summary>
        /// Return true if limit line within the specified trace has been failed.
        /// </summary>
        /// <param name="traceNum">Trace number(Trace1 to Trace6)</param>
        /// <returns>True if a limit associated with the trace failed.</returns>
        public bool QueryTraceFail(int traceNum)
        {
            //Check if the limit is associated with the trace and is failed
            var limitTraceNodesArray = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
            int traceIndex = traceNum - 1;
            bool outputValue = false;

            // Checks all six limits without stopping early. LimitTrace stores 1-based trace
            // numbers, so it is compared with traceNum minus one.
            for (int i = 0; i < 6; i++)
            {
                if ((limitTraceNodesArray[i].Value - 1 == traceIndex)
                    && ((LimitPassFail)(LimitHandler[i].PassFail) != LimitPassFail.Pass))
                {
                    outputValue = true;
                }
            }

            return outputValue;
        }

        #region Private Method
        /// <summary>
        /// A null table leaves the accumulated status untouched.
        /// </summary>
        private void SetScanStatusBits(Hashtable statusbits)
        {
            if (statusbits == null)
            {
                return;
            }

            // The first value seen for a key during the scan is kept, and later values for the
            // same key are ignored.
            foreach (DictionaryEntry srd in statusbits)
            {
                if (!scanStatusBit.ContainsKey(srd.Key))
                {
                    scanStatusBit.Add(srd.Key, srd.Value);
                }
            }
            // Works on a clone so that the previous-scan bits merged below never enter
            // scanStatusBit. Current-scan values win over previous ones for the same key.
            Hashtable combinedStatusbits = (Hashtable)scanStatusBit.Clone();

            foreach (DictionaryEntry srd in scanPrevStatusBit)
            {
                if (!combinedStatusbits.ContainsKey(srd.Key))
                {
                    combinedStatusbits.Add(srd.Key, srd.Value);
                }
            }

            EmiUtilities.ProcessStatusBits(combinedStatusbits, _statusBitsManager);
        }

        /// <summary>
        /// Clears both the current and previous tables, so the next SetScanStatusBits reports only
        /// new bits.
        /// </summary>
        private void ClearScanStatusBits()
        {
            scanStatusBit.Clear();
            scanPrevStatusBit.Clear();
        }

        /// <summary>
        /// Translates the UI scan type into the engine's enum; any unlisted value falls back to
        /// Swept.
        /// </summary>
        private FreqScan.ScanType MapScanMode(ScanType scanType)
        {
            switch (scanType)
            {
                case ScanType.Stepped:
                    return FreqScan.ScanType.Step;
                case ScanType.Swept:
                    return FreqScan.ScanType.Swept;
                case ScanType.TimeDomain:
                    return FreqScan.ScanType.TimeDomain;
                default:
                    return FreqScan.ScanType.Swept;
            }
        }

        /// <summary>
        /// Pushes the RF preselector band lock, calibrator path (converted to the physics type),
        /// DDS frequency and filter tuning frequency from the data dictionary into the scan engine.
        /// </summary>
        private void SetMacRfPreselParams()
        {
            _freqScanEngine.RFPresel_BandLock = (BriroDor.Types.RFPreselBandLock)_rfPreselBandLock.Value;
            // set RF presel cal path
            BriroDor.Types.RfPreselCalibratorType rfPreselCalPath = (BriroDor.Types.RfPreselCalibratorType)_dataDictionary.SafeGet<IEnumParameter>("Rf Presel Calibrator").Value;
            _freqScanEngine.RFPresel_CalPath = PhysicsTypeRules.ToPhysics(rfPreselCalPath);

            IFrequencyParameter ddsFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("RF Presel DDS Frequency");
            _freqScanEngine.RFPresel_DDSFrequency = ddsFrequency.Value;
            //also adjust the bandpass filter tuning frequency
            IFrequencyParameter tunedFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("RF Presel TunedFrequency");
            _freqScanEngine.RFPresel_FilterTuningFrequency = tunedFrequency.Value;
        }

        /// <summary>
        /// helper function to set the range parameters and the trace arrays limits. ex: start and
        /// stop freq are used to determine the percent point displayed along the x-axis
        /// </summary>
        private void UpdateResultTraceHolder()
        {
            // Per-range values are gathered into fresh arrays, one slot per entry of
            // RangeParameterArray, and assigned to the holder together at the end.
            int numberOfRanges = _macParam.RangeParameterArray.Count;
            var tmpStart = new double[numberOfRanges];
            var tmpStop = new double[numberOfRanges];
            var tmpRBW = new double[numberOfRanges];
            var tmpRBWX = new double[numberOfRanges];
            var tmpStep = new double[numberOfRanges];
            var tmpMT = new double[numberOfRanges];
            var tmpMech = new double[numberOfRanges];
            var tmpRBWMode = new bool[numberOfRanges];
            var tmpMeasTimeMode = new bool[numberOfRanges];
            var tmpStepSizeMode = new bool[numberOfRanges];
            var tmpPreamp = new bool[numberOfRanges];
            var tmpAtten = new bool[numberOfRanges];
            var tmpIntPreamp = new bool[numberOfRanges];
            var tmpPoints = new int[numberOfRanges];
            var tmpNum = new int[numberOfRanges];
            var tmpScanPointsMode = new bool[numberOfRanges];
            var tmpSweepTime = new double[numberOfRanges];
            var tmpScanTimeMode = new bool[numberOfRanges];
            var tmpAccPoints = new int[numberOfRanges];
            // The detector and state arrays have three slots and are filled by the TRACE_NUM loop
            // below.
            var traceDetectorArray = new Detector[3];
            var traceState = new bool[3];
            var isRangeInLogScan = new bool[numberOfRanges];
            var tmpRangeLogPercent = new double[numberOfRanges];

            //Setup traces

            for (int i = 0; i < TRACE_NUM; i++)
            {
                // Valid point counts are reset only for traces that will receive new data; held
                // traces keep theirs.
                if (_traceUpdate[i].Value)
                {
                    _validNumberOfPoints[i] = 0;
                }

                traceDetectorArray[i] = _traceDetector[i].Value;
                traceState[i] = _traceUpdate[i].Value;
                
				// A trace is searchable only when it is both displayed and updating.
				_traceSearchStateArray[i].Value = _traceDisplay[i].Value && _traceUpdate[i].Value;	
            }

            // set result trace arrays
            _resultTraceHolder.TraceDetector = traceDetectorArray;
            // Replacing TraceState with a non-null array lets CopyTrace and ExchangeTrace mark
            // traces from here on.
            _resultTraceHolder.TraceState = traceState;

            int arrayIndex = 0;
            // Starting with the first range makes the first iteration take the plain branch, so
            // arrayIndex - 1 is never negative in the gap branch.
            FreqScan.RangeParameters oldRangeParameters = (_macParam.RangeParameterArray.Count > 0) ? (FreqScan.RangeParameters)_macParam.RangeParameterArray[0] : null;
            foreach (FreqScan.RangeParameters rangeParameters in _macParam.RangeParameterArray)
            {
                // When a range starts above the previous stop, the gap is widened by 10 on each
                // side. With previous stop 1,000,000 and next start 1,000,500, the stored values
                // become 1,000,010 and 1,000,490. The previous stop was already stored, so +=
                // adjusts it.
                if (_macParam.RangeParameterArray.Count > 1 && (rangeParameters != oldRangeParameters) &&
                    (rangeParameters.StartFrequency > oldRangeParameters.StopFrequency))
                {
                    tmpStart[arrayIndex] = rangeParameters.StartFrequency - 10;
                    tmpStop[arrayIndex] = rangeParameters.StopFrequency;
                    tmpStop[arrayIndex - 1] += 10;
                }
                else
                {
                    tmpStart[arrayIndex] = rangeParameters.StartFrequency;
                    tmpStop[arrayIndex] = rangeParameters.StopFrequency;
                }
                tmpRBW[arrayIndex] = rangeParameters.ResolutionBW;
                tmpRBWX[arrayIndex] = rangeParameters.ResolutionBWX; 
                tmpStep[arrayIndex] = rangeParameters.StepSize;
                tmpMT[arrayIndex] = rangeParameters.StepMeasTime;
                tmpScanPointsMode[arrayIndex] = rangeParameters.ScanPointsMode;
                tmpSweepTime[arrayIndex] = rangeParameters.SweepTime;
                tmpScanTimeMode[arrayIndex] = rangeParameters.ScanTimeMode;
                tmpNum[arrayIndex] = rangeParameters.RangeNumber;
                tmpMech[arrayIndex] = rangeParameters.MechAttenuation;
                tmpAtten[arrayIndex] = rangeParameters.AutoAttenuationMode;
                tmpPreamp[arrayIndex] = rangeParameters.AutoPreampMode;
                tmpIntPreamp[arrayIndex] = (rangeParameters.PreAmpMode != PreAmpMode.Off);
                tmpRBWMode[arrayIndex] = rangeParameters.ResolutionBWMode;
                tmpMeasTimeMode[arrayIndex] = rangeParameters.MeasTimeMode;
                tmpStepSizeMode[arrayIndex] = rangeParameters.StepSizeMode;
                tmpPoints[arrayIndex] = rangeParameters.Points;
                // Start index derived from the end index. End index 299 with 200 points gives 100.
                tmpAccPoints[arrayIndex] = rangeParameters.RangeEndPointIndex - rangeParameters.Points + 1;
                // A range counts as log scan when step auto rules are off and step size mode is
                // on.
                isRangeInLogScan[arrayIndex] = !rangeParameters.StepAutoRules && rangeParameters.StepSizeMode;
                tmpRangeLogPercent[arrayIndex] = rangeParameters.RangeLogPercent;

                arrayIndex++;
                oldRangeParameters = rangeParameters;
            }

            // Must run before the holder fields below are overwritten, because it compares the new
            // arrays against the previous snapshot.
            CheckForResetViewTrace(tmpStart, tmpStop, tmpStep);
            
            _resultTraceHolder.TotalNumberOfPoints = _totalRangePoints.Value;
            _resultTraceHolder.ValidTotalNumberOfPoints = 0;
            _startFreqTraceIndex.Value = 0;
            // Resets the display window to the full x-axis; DecimateIfNeeded narrows it again
            // later.
            _stopFreqTraceIndex.Value = _traceX.Value.Length - 1;

            _resultTraceHolder.RangeStartFreq = tmpStart;
            _resultTraceHolder.RangeStopFreq = tmpStop;
            _resultTraceHolder.RangeRBW = tmpRBW;
            _resultTraceHolder.RangeRBWX = tmpRBWX;
            _resultTraceHolder.RangeMeasTime = tmpMT;
            _resultTraceHolder.RangeStepSize = tmpStep;
            _resultTraceHolder.RangeScanTime = tmpSweepTime;
            _resultTraceHolder.RangeScanTimeMode = tmpScanTimeMode;
            _resultTraceHolder.RangeScanPointsMode = tmpScanPointsMode;
            _resultTraceHolder.RangeAtten = tmpMech;
            _resultTraceHolder.RangeIntPreamp = tmpIntPreamp;
            _resultTraceHolder.RangePoints = tmpPoints;
            _resultTraceHolder.RangeNum = tmpNum;
            _resultTraceHolder.RangeAccPoints = tmpAccPoints;
            _resultTraceHolder.RangeRBWMode = tmpRBWMode;
            _resultTraceHolder.RangeMeasTimeMode = tmpMeasTimeMode;
            _resultTraceHolder.RangeStepSizeMode = tmpStepSizeMode;
            _resultTraceHolder.TotalSweepTime = _macParam.TotalRangeTime;
            _resultTraceHolder.ScanType = (ScanType)_scanType.Value;

            _resultTraceHolder.EMCStandard = EmiUtilities.GetSigListEmcStd(_emcStandard.Value, _rbwFiltBw.Value);
            _resultTraceHolder.UseAntennaUnit = EmiUtilities.IsAntennaUnit(_yAxisUnit);

            _resultTraceHolder.IsRangeInLogScan = isRangeInLogScan;
            _resultTraceHolder.RangeLogPercentage = tmpRangeLogPercent;
        }

        /// <summary>
        /// Check whether we need to reset (autorange) the viewing trace
        /// </summary>
        /// <param name="startFreq">Range start frequencies</param>
        /// <param name="stopFreq">Range stop frequencies</param>
        /// <param name="stepSize">Range step sizes</param>
        private void CheckForResetViewTrace(double[] startFreq, double[] stopFreq, double[] stepSize)
        {
            // No previous ranges or a different range count always forces a view reset.
            int numOfRanges = ResultTraceHolder.RangeStartFreq.Length;
            if (numOfRanges == 0 || numOfRanges != startFreq.Length)
            {
                _isResetViewTrace = true;
                return;
            }

            // Otherwise a change in total points, first start or last stop forces a reset. These
            // arrays include the ±10 gap padding on both sides, so padded values are compared with
            // padded values.
            if ((ResultTraceHolder.TotalNumberOfPoints != _totalRangePoints.Value) ||
                (ResultTraceHolder.RangeStartFreq[0] != startFreq[0]) ||
                (ResultTraceHolder.RangeStopFreq[numOfRanges - 1] != stopFreq[numOfRanges - 1]))
            {
                _isResetViewTrace = true;
                return;
            }

            // With matching bounds, only a step size change in any range still forces a reset.
            _isResetViewTrace = false;
            for (int i = 0; i < numOfRanges; i++)
            { 
                _isResetViewTrace = _isResetViewTrace || (ResultTraceHolder.RangeStepSize[i] != stepSize[i]);
            }
        }

        #endregion
    }
}
