/*
 * Supplies the frequency-scan measurement's overrides of its base measurement lifecycle, together
 * with its SCPI, marker, limit and trace helper entry points. Initialize builds the view
 * parameters and then the handlers, data dictionary, dependencies and serializer, while
 * InitializeEvents wires parameter changes to restart or adjustment handlers. Stop and Start share
 * _measRestartTriggeredByAlign and the scan, remeasure and FM stop flags, which decide whether the
 * next Start resumes, restarts or does neither. Stop also saves the per-MHz state, and Start
 * compares against it before converting stored traces and MAM values. Measure, fetch and read
 * commands resume the measurement and return _MRFValue, which OnMeasureCompleted fills.
 * WaitMeasureDone blocks on a wait handle chosen by view mode and scan sequence, and Abort and
 * Stop release the one for the Normal view.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight;
using Keysight.SA.InstConfInterfaces;
using BriroDor.MAC;
using System.Linq;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Physics;
using BriroDor.StateMachine;
using BriroDor.SystemInternal;
using Keysight.SA.Hooks;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.FrequencyScan
{
	public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
	{
        /// <summary>
        /// Registers change handlers with EventsManager: input, coupling and reference settings
        /// force a restart, a recalled state goes to RecalledState under the name StateRecalled,
        /// and the per-MHz state goes to PerMHzStateChanged.
        /// </summary>
        private void InitializeEvents()
        {
            EventsManager.Add(_rfSignalInput, ForceRestart);
            EventsManager.Add(_inputCoupling, ForceRestart);
            EventsManager.Add(_refOscSrc, ForceRestart);
            EventsManager.Add(_refFreq, ForceRestart);
            EventsManager.Add(ParentApplication, RecalledState, "StateRecalled");
            EventsManager.Add(_perMHzState, PerMHzStateChanged);
            // The three external-gain handlers are registered only when the gain-selection
            // parameter exists, and each only when its own parameter is non-null; otherwise that
            // change has no handler here.
            if (_extGainValueSelection != null)
            {
                if (_extGainPreamp != null)
                {
                    EventsManager.Add(_extGainPreamp, ExtGainPreamp_ValueChanged);
                }
                if (_extGainMS != null)
                {
                    EventsManager.Add(_extGainMS, ExtGainMs_ValueChanged);
                }
                if (_extGainBTS != null)
                {
                    EventsManager.Add(_extGainBTS, ExtGainBts_ValueChanged);
                }
            }
            if (_preselAdjust != null)
            {
                EventsManager.Add(_preselAdjust, PreselAdjust_ValueChanged);
            }

            // One handler instance is shared by the detector-bar state, center and start frequency
            // and view mode, the same four values IsACFrequencyLowerThan10MHz reads.
            var frequencyChangedHandler = new EventHandler(OnFrequencyChanged);
            EventsManager.Add(_detectorBarOn, frequencyChangedHandler);
            EventsManager.Add(_centFreq, frequencyChangedHandler);
            EventsManager.Add(_startFreq, frequencyChangedHandler);
            EventsManager.Add(_viewMode, frequencyChangedHandler);
        }

        /// <summary>
        /// Converts the result traces to or from per-MHz units range by range, using each range's
        /// RBW, and then redraws them; Start calls it only when the per-MHz state differs from the
        /// one saved by Stop.
        /// </summary>
        private void PerMHzAdjustTrace()
        {
            // The null check reads the ResultTraceHolder property while the loop reads the
            // _resultTraceHolder field; with no trace state, no trace is converted or redrawn.
            if (ResultTraceHolder.TraceState == null)
            {
                return;
            }

            // Only the first three traces are examined; a trace is converted only if its
            // TraceState entry is set, but it is redrawn whenever its display parameter is on.
            for (int i = 0; i < 3; ++i)
            {
                if (_resultTraceHolder.TraceState[i])
                {
                    for (int range = 0; range < _resultTraceHolder.RangeRBW.Length; range++)
                    {
                        int points = _resultTraceHolder.RangePoints[range];
                        // Every range but the last is converted with one point fewer than its
                        // RangePoints count, starting at its RangeAccPoints offset; for
                        // RangePoints {101, 201} the first range converts 100 points and the
                        // second all 201.
                        if (range != _resultTraceHolder.RangeRBW.Length - 1)
                        {
                            points--;
                        }
                        PerMHzUtilities.ConvertToOrFromPerMHzValue(_resultTraceHolder.RangeRBW[range], _traceSegmentArray[i], points, _resultTraceHolder.RangeAccPoints[range], _perMHzState.Value);
                    }
                    // Decimation runs after all ranges of trace i are converted, so the decimated
                    // copies are built from the converted values.
                    DecimateIfNeeded(i);
                }

                if (_traceDisplay[i].Value)
                {
                    // Toggle true false to force redraw
                    _traceDisplay[i].Value = false;
                    _traceDisplay[i].Value = true;
                }
            }

        }
        /// <summary>
        /// Converts each MAM detector value using the current RBW and per-MHz state; entries equal
        /// to -999 are left as they are.
        /// </summary>
        private void PerMHzAdjustMamValue()
        {
            for (int i = 0; i < TRACE_NUM; ++i)
            {
                if (_mamDetValue[i].Value != -999)
                {
                    _mamDetValue[i].Value = BriroDor.Measurements.PerMHzUtilities.ConvertToOrFromPerMHzValue(_rbw.Value, _mamDetValue[i].Value, _perMHzState.Value);
                }
            }
        }

        /// <summary>
        /// Builds a SCPI command with two trace-name enum parameters defaulting to Trace1 and
        /// Trace2; the same two data elements are handed to the action that wraps del. AddScpi uses
        /// it for both COPY and EXCHange.
        /// </summary>
        private ScpiCommand CreateCopyExchangeTraceCommand(Delegate del)
        {
            EnumDataElement firstArg = new EnumDataElement(TraceNames.Trace1);
            EnumParameter firstParam = new EnumParameter(firstArg);

            EnumDataElement secondArg = new EnumDataElement(TraceNames.Trace2);
            EnumParameter secondParam = new EnumParameter(secondArg);


            UIAdapters.CommandUIAction action = new UIAdapters.CommandUIAction(del, null, firstArg, secondArg);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { firstParam, secondParam }, action);

            return command;
        }

        /// <summary>
        /// Marker routines take a one-based SCPI suffix, so suffix 1 addresses index 0. Turning the
        /// state off sets the marker to Off even if it was a Delta marker.
        /// </summary>
        public void MarkerNormalStateUIAction(int intSuffix, bool bState)
        {
            if (bState)
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Normal;
            else
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Off;
        }

        /// <summary>
        /// True only when the marker type is Normal; a Delta or Off marker reports false.
        /// </summary>
        public bool MarkerNormalStateQueryUIAction(int intSuffix)
        {
            if (_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Querying Y switches the marker to Normal first, so the query itself can turn an Off or
        /// Delta marker into a Normal one before the marker factory reads the value.
        /// </summary>
        public double markerNormalYQueryUIAction(int intSuffix)
        {
            if (!_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Normal;
            }
            return _markerFactory.QueryScpiY(intSuffix);
        }

        /// <summary>
        /// Setting X also forces the marker to Normal before storing the value.
        /// </summary>
        public void markerNormalXNodeUIAction(int intSuffix, double value)
        {
            if (!_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Normal;
            }
            _markerX[intSuffix - 1].Value = value;
        }

        /// <summary>
        /// Like the Y query, reading X has the side effect of making the marker Normal.
        /// </summary>
        public double markerNormalXQueryUIAction(int intSuffix)
        {
            if (!_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Normal;
            }
            return _markerX[intSuffix - 1].Value;
        }

		/* Marker Delta Routines */
        public void MarkerDeltaStateUIAction(int intSuffix, bool bState)
        {
            // Delta counterpart of MarkerNormalStateUIAction: false turns the marker Off whatever
            // its current type.
            if (bState)
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Delta;
            else
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Off;
        }

        /// <summary>
        /// True only for a Delta marker.
        /// </summary>
        public bool MarkerDeltaStateQueryUIAction(int intSuffix)
        {
            if (_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Forces the marker to Delta before storing X; the Delta queries below do the same, so a
        /// query can change the marker type.
        /// </summary>
        public void markerDeltaXNodeUIAction(int intSuffix, double value)
        {
            if (!_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Delta;
            }
            _markerX[intSuffix - 1].Value = value;
        }

        public double markerDeltaXQueryUIAction(int intSuffix)
        {
            if (!_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Delta;
            }
            return _markerX[intSuffix - 1].Value;
        }

        /// <summary>
        /// Y for a Delta marker comes from the same marker factory query that the Normal Y query
        /// uses, after the type is set to Delta.
        /// </summary>
        public double markerDeltaYQueryUIAction(int intSuffix)
        {
            if (!_markerType[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                _markerType[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Delta;
            }

            return _markerFactory.QueryScpiY(intSuffix);
        }

        #region IEMIMeasurement Members
        /// <summary>
        /// Trace loading and trace queries are passed straight to the result state factory.
        /// </summary>
        public void DoLoadTrace(EmiWhichTrace traceNum, ListValue traceData)
        {
            _resultStateFactory.DoLoadTrace(traceNum, traceData);
        }

        public ListValue TraceQueryCallback(EmiWhichTrace traceNum)
        {
            return _resultStateFactory.TraceQueryCallback(traceNum);
        }

        /// <summary>
        /// Called when a limit on/off softkey is toggled.
        /// </summary>
        public void SetLimitHandler(int index, bool state)
        {
            // for legacy interface, do nothing here.
        }


        /// <summary>
        /// Reads the fixed-frequency limit through the LimitHandler property, whereas the other
        /// limit accessors use the _limitHandler field directly.
        /// </summary>
        public double GetLimitYAtFreq(int limit, double freq)
        {
            return LimitHandler[limit].GetFixedFrequencyLimit(freq);
        }

        /// <summary>
        /// These accessors index the limit handlers directly without range checks of their own.
        /// </summary>
        public bool GetLimitOn(int index)
        {
            return _limitHandler[index].On;
        }

        public List<int> GetDisplayRegion(int index)
        {
            return _limitHandler[index].DisplayRegions;
        }

        public int GetTraceNum(int index)
        {
            return _limitHandler[index].TraceNum;
        }
        #endregion

        /// <summary>
        /// Re-enables the meter and trace detector choices before deferring dependency resolution;
        /// Resolve later re-couples both detectors once the batch is resolved.
        /// </summary>
        public override void DeferResolve()
        {
            
			DetectorCoupling.ModifyEnableState(_bargraphDet, true, "");
            DetectorCoupling.ModifyEnableState(_traceDetector, true, "");
            
            base.DeferResolve();
        }

        public override void Resolve()
        {
            base.Resolve();

            // Coupling runs after base.Resolve, so it works on the parameter values the resolver
            // has just settled.
            DetectorCoupling.CoupleMeterDetector(DataDictionary);
            DetectorCoupling.CoupleTraceDetector(DataDictionary);
        }

        /// <summary>
        /// After the base allocation, reserves each per-trace buffer at full or decimated size and
        /// resizes it to zero so it starts with no points; the shared X, Y, source and destination
        /// segments are handled the same way.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            for (uint i = 0; i < TRACE_NUM; ++i)
            {
                AllocSegment(_traceSegmentArray[i], MAX_TRACE_POINT).Resize(0);
                AllocSegment(_previousTraceSegmentArray[i], MAX_TRACE_POINT).Resize(0);
                AllocSegment(_avgTraceSegmentArray[i], MAX_TRACE_POINT).Resize(0);
                AllocSegment(_tempTraceSegmentArray[i], MAX_TRACE_POINT).Resize(0);
                AllocSegment(_maxDecTraceYSegArray[i], DECIMATED_TRACE_POINT).Resize(0);
                AllocSegment(_maxDecTraceXSegArray[i], DECIMATED_TRACE_POINT).Resize(0);
                AllocSegment(_minMaxDecTraceYSegArray[i], DECIMATED_TRACE_POINT).Resize(0);
                AllocSegment(_minMaxDecTraceXSegArray[i], DECIMATED_TRACE_POINT).Resize(0);
            }

            AllocSegment(_traceXArraySeg, MAX_TRACE_POINT).Resize(0);
            AllocSegment(_traceYArraySeg, MAX_TRACE_POINT).Resize(0);
            AllocSegment(_srcArraySeg, MAX_TRACE_POINT).Resize(0);
            AllocSegment(_destArraySeg, MAX_TRACE_POINT).Resize(0);
        }

        /// <summary>
        /// In the Normal view with the detector bar on, the center frequency decides; otherwise the
        /// start frequency does. With the 10 MHz threshold (10e6), Normal view, bar on and center 5
        /// MHz returns true, while a non-Normal view with start 30 MHz returns false.
        /// </summary>
        protected override bool IsACFrequencyLowerThan10MHz()
        {
            if ((ViewMode)(object)_viewMode.Value == ViewMode.Normal && _detectorBarOn.Value)
            {
                if (_centFreq.Value < 10e6)
                {
                    return true;
                }
            }
            else
            {
                if (_startFreq.Value < 10e6)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only a swept scan clears _measUncal and rechecks it; for other scan types the flag keeps
        /// its value.
        /// </summary>
        public override void CheckMeasUncal()
        {
            if ((ScanType)(object)_scanType.Value == ScanType.Swept)
            {
                _measUncal = false;
                CheckIfMeasUncalOrSweepRateUnavailable();
            }
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            // Brings the bargraph continuous setting in line with the measurement's continuous
            // mode when swapped in, writing only when the two differ.
            if (_bargraphCont.Value != ContinuousMode.Value)
            {
                _bargraphCont.Value = ContinuousMode.Value;
            }
        }

        protected override void AddSystemIOPropertyDepInfos()
        {
            // Registers the initial output dependencies with the resolver and the no-results bits
            // manager.
            OutputDepFactory.AddInitialDeps(this, _dependencyResolver, NoResultsBitsManager);
        }

        public override void Abort()
        {
            // After the base abort, clears autorange and immediate-pause state, then signals
            // _meterWaitMeasExit so a WaitMeasureDone blocked in the Normal view returns.
            base.Abort();
            _autorangeMode = AutorangeMode.Off;
            _immPauseTriggered = false;
            _isImmPaused = false;
            _meterWaitMeasExit.Set();
        }

        public override void WaitMeasureDone()
        {
            // The Normal view waits on the meter exit handle, which Abort and Stop set; other
            // views wait on the handle matching the scan sequence.
            if ((BriroDor.Types.ViewMode)(object)_viewMode.Value == BriroDor.Types.ViewMode.Normal)
            {
                _meterWaitMeasExit.WaitOne();
            }
            else
            {
                switch ((ScanSequence)(object)_scanSequence.Value)
                {
                    case ScanSequence.SSearch:
                        _sweepControlFactory.ScanSearchEvent.WaitOne();
                        break;

                    case ScanSequence.ScanOnly:
                        _waitMeasExit.WaitOne();
                        break;

                    case ScanSequence.SearchOnly:
                        _sweepControlFactory.SearchEvent.WaitOne();
                        break;

                    case ScanSequence.SSMeasure:
                    case ScanSequence.SMeasure:
                        _sweepControlFactory.SearchMeasEvent.WaitOne();
                        break;

                    case ScanSequence.Remeasure:
                        _sweepControlFactory.RemeasEvent.WaitOne();
                        break;

                    // Any sequence not listed above returns without waiting.
                    default:
                        break;
                }
            }
        }

        public override void DoAutoCouple(CoupleType option)
        {
            // Only CoupleType.All makes everything auto; any other option sets every listed mode
            // to manual.
            bool auto = ((option == CoupleType.All) ? true : false);

			// All mode changes are made inside one deferred batch, so dependencies are resolved
			// once, at the Resolve call below.
			DependencyResolver.DeferResolve();

            foreach (IBooleanParameter rangeRBWMode in _rangeRBWMode)
            {
                rangeRBWMode.Value = auto;
            }
            foreach (IBooleanParameter rangeMeasTimeMode in _rangeMeasTimeMode)
            {
                rangeMeasTimeMode.Value = auto;
            }
            foreach (IBooleanParameter rangeStepSizeMode in _rangeStepSizeMode)
            {
                rangeStepSizeMode.Value = auto;
            }
            foreach (IBooleanParameter rangeScanTimeMode in _rangeScanTimeMode)
            {
                rangeScanTimeMode.Value = auto;
            }
            foreach (IBooleanParameter rangeScanPointsMode in _rangeScanPointsMode)
            {
                rangeScanPointsMode.Value = auto;
            }

            // Dictionary entries that are missing or not boolean parameters come back null from
            // the cast and are skipped.
            IBooleanParameter rbwMode = DataDictionary["RbwMode"] as IBooleanParameter;
            if (rbwMode != null)
            {
                rbwMode.Value = auto;
            }

            _startFreqAuto.Value = auto;
            _stopFreqAuto.Value = auto;

            var stepStateFactory = DataDictionary["Center Frequency Step State"] as IBooleanParameter;
            if (stepStateFactory != null)
            {
                stepStateFactory.Value = auto;
            }
			DependencyResolver.Resolve();
            // Switching to auto posts the changes-on-restart advisory, and switching to manual
            // clears the message line; without a message service neither happens.
            if (_messageService != null)
            {
                if (auto)
                {
                    _messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(
                            BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ChangesWillBeMadeOnRestart));
                }
                else
                {
                    _messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Measure, fetch and read each resume the measurement, run the matching Do command and
        /// return _MRFValue, the value OnMeasureCompleted last stored.
        /// </summary>
        protected override ListValue MeasCommand(int index)
        {
            Resume();
            DoMeasCommand(index);
            return _MRFValue;
        }

        protected override ListValue FetchCommand(int index)
        {
            Resume();
            DoFetchCommand(index);
            return _MRFValue;
        }

        protected override ListValue ReadCommand(int index)
        {
            Resume();
            DoReadCommand(index);
            return _MRFValue;
        }

        protected override void OnMeasureCompleted(object sender, EventArgs e)
        {
            // Runs only for an FSC measure/read/fetch. It computes _MRFValue from the update
            // callback and then sets _waitMeasCompleted in every outcome, including failures.
            if (_isFscMrf)
            {
                var mrfUpdateFunction = _measReadFetch.OnUpdate;
                if (mrfUpdateFunction != null)
                {
                    // These two texts are appended to the first and second out-of-memory log
                    // entries respectively.
                    string tryforContinue = "Trying to run garbage collection to reclaim memory. There is a 5 second wait involved.";
                    string processingStops = "If you continue to experience problems, please restart the xSA.exe application.";
                    try
                    {
                        // If this call or the retry throws, _MRFValue is not assigned and keeps
                        // its previous value.
                        _MRFValue = mrfUpdateFunction(_fscMrfIndex);
                    }
                    catch (OutOfMemoryException ex)
                    {
                        MessageLogger.Instance.PublishException("MeasurementBase::OnMeasureCompleted: System out of memory for the requested operation. " + tryforContinue, ex);
                        // inform the user
                        if (_messageServiceRef != null)
                        {
                            _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiExecutionError, "Execution Error; See details in Windows Event Log under SA");  /* HTML ALLOW */
                        }
                        // call Garbage-Collection, then wait a few seconds, in the hope that system has processed it and made memory available.
                        GC.Collect(GC.MaxGeneration);
                        // A single retry follows a full collection and a 5000 ms sleep that blocks
                        // this thread; a second out-of-memory or any other error is only logged
                        // and posted, with no further retry.
                        Thread.Sleep(5000);

                        // now try again, in case it works
                        try
                        {
                            _MRFValue = _measReadFetch.OnUpdate(_fscMrfIndex);  // here's whare the error gets detected.
                        }
                        catch (OutOfMemoryException ex2)
                        {
                            MessageLogger.Instance.PublishException("MeasurementBase::OnMeasureCompleted: System out of memory for the requested operation. " + processingStops, ex2);
                            // inform the user
                            if (_messageServiceRef != null)
                            {
                                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiExecutionError, "Execution Error; See details in Windows Event Log under SA");  /* HTML ALLOW */
                            }
                        }
                        catch (Exception exception2)
                        {
                            MessageLogger.Instance.PublishException("MeasurementBase::OnMeasureCompleted", exception2);
                            if (_messageServiceRef != null)
                            {
                                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiExecutionError, "Execution Error; See details in Windows Event Log under SA");  /* HTML ALLOW */
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageLogger.Instance.PublishException("MeasurementBase::OnMeasureCompleted", exception);
                        if (_messageServiceRef != null)
                        {
                            _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiExecutionError, "Execution Error; See details in Windows Event Log under SA");  /* HTML ALLOW */
                        }
                    }
                }
                else
                {
                    // With no update callback, the result is cleared to null.
                    _MRFValue = null;
                }
                _waitMeasCompleted.Set();
            }
        }

        public override void Stop()
        {
            // Because && binds tighter than ||, Remeasure and SMeasure always take this branch,
            // while SSMeasure takes it only when the remeasure or FM stage is still running.
            if ((ScanSequence)(object)_scanSequence.Value == ScanSequence.Remeasure ||
                (ScanSequence)(object)_scanSequence.Value == ScanSequence.SMeasure ||
                (ScanSequence)(object)_scanSequence.Value == ScanSequence.SSMeasure &&
                (!_isRemeasStopped.Value || !_isFMStopped.Value))
            {
                // A running remeasure or FM stage is paused, and the flag tells Start to resume
                // it; when both are stopped, the sequence is aborted through the UI path and the
                // base stop runs.
                if (!_isRemeasStopped.Value || !_isFMStopped.Value)
                {
                    _measRestartTriggeredByAlign.Value = true;
                    _sweepControlFactory.DoPauseResume(true);
                }
                else
                {
                    _measRestartTriggeredByAlign.Value = false;
                    _sweepControlFactory.DoAbortRestartUI(true, false, true, false);
                    base.Stop();
                }
            }
            else
            {
                // For scan sequences the flag records whether the scan was still running. Stopping
                // during a ScanOnly scan sets it true, so the next Start restarts the scan, while
                // stopping after the scan finished sets it false.
                if ((ScanSequence)(object)_scanSequence.Value == ScanSequence.ScanOnly ||
                    (ScanSequence)(object)_scanSequence.Value == ScanSequence.SSearch ||
                    (ScanSequence)(object)_scanSequence.Value == ScanSequence.SSMeasure)
                {
                    if (!_isScanStopped.Value)
                    {
                        _measRestartTriggeredByAlign.Value = true;
                    }
                    else
                    {
                        _measRestartTriggeredByAlign.Value = false;
                    }
                }
                _sweepControlFactory.DoAbortRestartUI(true, false, true, false);
                base.Stop();
            }
            // Both branches release a Normal-view waiter and save the per-MHz state that Start
            // compares against.
            _meterWaitMeasExit.Set();
            _lastPerMHzState = _perMHzState.Value; 
        }

        public override void Start()
        {
            // base.Start runs first; the code after it chooses resume or restart from the flags
            // Stop left.
            base.Start();
            if ((ScanSequence)(object)_scanSequence.Value == ScanSequence.Remeasure ||
                (ScanSequence)(object)_scanSequence.Value == ScanSequence.SMeasure ||
                (ScanSequence)(object)_scanSequence.Value == ScanSequence.SSMeasure)
            {
                // With remeasure or FM still running, Start resumes after a pause from Stop, or
                // otherwise aborts and restarts. It then returns early, skipping the CXA, meter,
                // per-MHz and limit steps below.
                if (!_isRemeasStopped.Value || !_isFMStopped.Value)
                {
                    if (_measRestartTriggeredByAlign.Value)
                    {
                        SweepControlStateFactory.DoPauseResume(false);
                    }
                    else
                    {
                        SweepControlStateFactory.DoAbortRestartUI(true, false, true, false);
                    }
                    _measRestartTriggeredByAlign.Value = true;
                    return;
                }
            }
            if ((ScanSequence)(object)_scanSequence.Value == ScanSequence.ScanOnly ||
                (ScanSequence)(object)_scanSequence.Value == ScanSequence.SSearch ||
                (ScanSequence)(object)_scanSequence.Value == ScanSequence.SSMeasure)
            {
                // A stopped scan is restarted only if Stop found it running; in either case the
                // flag is set back to true.
                if (_isScanStopped.Value)
                {
                    if (_measRestartTriggeredByAlign.Value)
                    {
                        SweepControlStateFactory.DoAbortAndRestart(true);
                    }
                    _measRestartTriggeredByAlign.Value = true;
                }
            }


            if (_doPreset)
            {
                _doPreset = false;
            }

            // Waiting for support of CXA from the old ADC architecture group
            if (_measSetupStateFactory.IsCXA())
            {
                // On a CXA, the Stepped scan type is disabled for selection.
                _scanType.GetEnumMemberInfo(ScanType.Stepped).Enabled = false;
            }

            ResultDrawn = false;  // clear flag set on entermeasurementResults handler

            // FSC D3.2.0
            if (IsPendingFscMeterUpdate && (DemodType)(object)_demodType.Value != DemodType.None)
            {
                // The pending meter update is applied only when a demodulation type is selected;
                // with demodulation None the pending flag stays set for a later Start.
                DependencyResolver.GetDependencyInfo(typeof(MeterUpdateDepInfo).Name).Adjust();
                IsPendingFscMeterUpdate = false;
            }
            // Traces and MAM values are converted only when the per-MHz state differs from the
            // value Stop saved, so a Start with no per-MHz change does not convert them.
            if (_perMHzState.Value != _lastPerMHzState)
            {
                PerMHzAdjustTrace();
                PerMHzAdjustMamValue();
            }

            // Limit swapping for the per-MHz state runs inside its own deferred batch.
            DependencyResolver.DeferResolve();
            PerMHzUtilities.SwapLimitsIfNeeded(_dataDictionary);
            DependencyResolver.Resolve();
        }

		public override void AddScpi(ScpiTree theTree)
		{
			// After the base tree is built, adds COPY and EXCHange commands under TRACe:FSCan,
			// each skipped if that node is not found, then lets each state factory attach its own
			// commands.
			base.AddScpi(theTree);
			if (theTree != null)
			{
                ScpiCommand command = CreateCopyExchangeTraceCommand(new TraceCopyExchangeDelegate(CopyTrace));
                ScpiNode node = new ScpiNode("COPY", command, null);

                ScpiNode tempNode = theTree.FindNode("TRACe:FSCan");
                if (tempNode != null)
                {
                    tempNode.AddChild(node);
                }

                command = CreateCopyExchangeTraceCommand(new TraceCopyExchangeDelegate(ExchangeTrace));
                node = new ScpiNode("EXCHange", command, null);

                tempNode = theTree.FindNode("TRACe:FSCan");
                if (tempNode != null)
                {
                    tempNode.AddChild(node);
                }

				//Add a few state class scpi:
				_bwStateFactory.ConnectScpi(theTree);
                _markerFactory.ConnectScpi(theTree);
                _rangeParameterStateFactory.ConnectScpi(theTree);
                _rangePresetsFactory.ConnectScpi(theTree);
                _sweepControlFactory.ConnectScpi(theTree);
				_limitStateFactory.ConnectSpiderman(theTree);				
                _esuBwccFactory.ConnectScpi(theTree);
                // The LISN commands are added only when that license is present.
                if (_lisnLicense)
                {
                    _esuLisnStateFactory.ConnectScpi(theTree);
                }
				_signalListFactory.ConnectScpi(theTree);
                _resultStateFactory.ConnectScpi(theTree);
                _traceDetStateFactory.ConnectScpi(theTree);
                _mamMarkerStateFactory.ConnectScpi(theTree);
                _mmemStateFactory.AddScpiMmemdNode(theTree);
			}
		}

        /// <summary>
        /// Adds three view index parameters (Normal 1 to 3, MAM 1 to 4, Scan 1 to 2), each starting
        /// at 1 and excluded from save and recall. It then creates handlers, fills the data
        /// dictionary, configures data objects, adds dependency information and sets the
        /// serializer, in that order.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Frequency Scan", MeasurementViewAdapter.DisplayTitleScpi.None);
            ViewAdapter.Add("Normal", new IntParameter()
            {
                Key = "Normal",
                MinValue = 1,
                MaxValue = 3,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.Ignore
            });
            ViewAdapter.Add("MAM", new IntParameter()
            {
                Key = "MAM",
                MinValue = 1,
                MaxValue = 4,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.Ignore
            });
            ViewAdapter.Add("Scan", new IntParameter()
            {
                Key = "Scan",
                MinValue = 1,
                MaxValue = 2,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.Ignore
            });
            CreateHandlers();
            AddDataDictionaryToStateFactory();
            ConfigureDataObjects();
            AddDependencyInformation();

            SetSerializer();
        }

		/// <summary>
		/// Continuous mode changes get no handling in this override; SwappedIn copies the
		/// continuous mode to the bargraph instead.
		/// </summary>
		public override void ContModeChange(bool contMode)
        {
        }

        /// <summary>
        /// Raises OnAbortState first, clears the sweeping flag, then aborts the engines. With T2
        /// enabled, the monitor spectrum engine is always aborted and the frequency scan engine
        /// only if it has a sweep acquisition handler; otherwise only the frequency scan engine is
        /// aborted.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            OnAbortState.SafeInvokeEvent(this, EventArgs.Empty);

            if (_acqStatusNotifier.SweepingState)
            {
                _acqStatusNotifier.SweepingState = false;
            }

            if (_isT2Enabled)
            {
                _monSpecEngine.Abort();
                if (_freqScanEngine.SaSweepAcqHandler != null)
                {
                    _freqScanEngine.Abort();
                }
            }
            else
            {
                _freqScanEngine.Abort();
            }
        }

        protected override void LeaveDone(object sender, EventArgs e)
        {
            // Listeners on OnExitDoneState, and on OnEnterIdleState below, run before the base
            // handlers.
            OnExitDoneState.SafeInvokeEvent(this, EventArgs.Empty);
            base.LeaveDone(sender, e);
        }

        protected override void EnterIdle(object sender, EventArgs e)
        {
            OnEnterIdleState.SafeInvokeEvent(this, EventArgs.Empty);
            base.EnterIdle(sender, e);
        }
    }
}
