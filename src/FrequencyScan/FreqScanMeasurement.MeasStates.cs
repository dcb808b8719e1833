/*
 * Runs the frequency scan measurement's state-machine callbacks: acquisition, result processing,
 * pause and resume, completion, measurement off and disposal. In normal view, each acquisition
 * picks one range from the range parameter array, runs the swept engine on it and advances a
 * shared range counter that wraps at the range count. It pauses the sweep before a range marked as
 * an amplitude-correction group break. In meter view, acquisition runs either the monitor-spectrum
 * engine or the swept engine after starting tune-listen. Result processing then reduces the traces
 * to bargraph detector values and steps attenuation or preamp to autorange. The input-change
 * handlers reset max hold and mark markers dirty before passing the event on.
 */
using System;
using BriroDor.Measurements.FrequencyScan;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Hooks;
using OM=BriroDor.Vsa.LTE.UI.ObjectModel;
using static BriroDor.Measurements.EmiUtilities;
using Agilent.Common.MemoryManager;
using BriroDor;
using static BriroDor.Measurements.FrequencyScan.AxisConversionUtilities;
using static BriroDor.Measurements.FrequencyScan.ApplicationConstants;
using static BriroDor.Measurements.FrequencyScan.CommonSAUtilities;
using BriroDor.Application.ResourceCatalog;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Frequency Scan measurement class.
    /// </summary>
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        /// <summary>
        /// Meter view runs an engine and returns at once. Normal view scans exactly one range per
        /// call, so the measurement loop must call this once for each range in turn.
        /// </summary>
        protected override void OnAcquisition()
        {
            if ((ViewMode)_viewMode.Value == ViewMode.Meter)
            {
                // Result processing reads this flag, so normal-view result handling stays off
                // while the meter is running.
                _isMeterRunning = true;
                if (_isT2Enabled)
                {
                    _monSpecEngine.Execute();
                }
                else
                {
                    _freqScanEngine.StartTuneListen();
                    _freqScanEngine.Execute();
                }
                return;
            }

            _isMeterRunning = false;
            // The range is read before the counter is incremented. It is the range this call will
            // scan.
            FreqScan.RangeParameters rangeParameter = (FreqScan.RangeParameters)_macParam.RangeParameterArray[_rangeCounter.Value];

            IEnumParameter genericSignalInput = _dataDictionary.SafeGet<IEnumParameter>("RF Input Port");
            // The port value is written while both parameters are enabled, and both are disabled
            // again afterwards. The enabled state seen elsewhere is therefore unchanged.
            if (!genericSignalInput.Enabled)
            {
                _rfSignalInput.Enabled = true; 
                genericSignalInput.Enabled = true;
                genericSignalInput.Value = rangeParameter.SignalInput;
                _rfSignalInput.Enabled = false;
                genericSignalInput.Enabled = false;
            }
            else
            {
                genericSignalInput.Value = rangeParameter.SignalInput;
            }

            // Scan status bits are cleared only at the start of a pass, when the counter is 0, or
            // after an aborted scan. Within a pass, bits from earlier ranges are kept.
            if ((_scanHasAborted) || _rangeCounter.Value == 0)
            {
                scanStatusBit.Clear();
            }

            // Incrementing first and then using counter minus one keeps the engine on the range
            // read above. For example, counter 0 scans range 0 and leaves counter at 1.
            _rangeCounter.Value++;
            _freqScanEngine.IndexToExecute = _rangeCounter.Value - 1;
            _freqScanEngine.AverageCounter = _measSM.AverageCounter;
            _freqScanEngine.AverageState = _measSM.AverageState;

            if (!_acqStatusNotifier.SweepingState)
            {
                _acqStatusNotifier.SweepingState = true;
            }
            _freqScanEngine.Execute();
            _skipCGBreakCheck = false;
            // After the last range the counter wraps to 0. For example, with 3 ranges, reaching 3
            // resets it so the next call starts at range 0.
            if (_rangeCounter.Value >= _rangeNumber.Value)
            {
                _rangeCounter.Value = 0;
                // On the final averaging pass, for example AverageCounter 9 with AverageNumber 10,
                // a single scan or a search or measure sequence skips the break check. No pause is
                // then raised before a range that will not run.
                if (_measSM.AverageCounter == AverageNumber.Value - 1)
                {
                    if (ContinuousMode.Value == false || (ScanSequence)_scanSequence.Value == ScanSequence.SSearch
                        || (ScanSequence)_scanSequence.Value == ScanSequence.SSMeasure)
                    {
                       _skipCGBreakCheck = true;
                    }
                }
            }

            if (!_skipCGBreakCheck)
            {
                IIntParameter ampCorGourpNum = base.DataDictionary.SafeGet<IIntParameter>("AmpcorGroupRangeNum");
                // The counter now points at the next range to scan, or at 0 after a wrap. The
                // group-break test therefore pauses before that range starts.
                if (((FreqScan.RangeParameters)_macParam.RangeParameterArray[_rangeCounter.Value]).IsAmpCorGroupBreak)
                {
                    ampCorGourpNum.Value = ((FreqScan.RangeParameters)_macParam.RangeParameterArray[_rangeCounter.Value]).AmpCorRangeNum;
                    // This flag lets DoWorkAfterPaused tell this automatic pause apart from a
                    // user-triggered one.
                    _isAcgPaused = true;
                    _sweepControlFactory.DoPauseResume(true);
                }
            }
        }

        /// <summary>
        /// The dirty marker is set only when the meter dirty marker is not already set. A hidden
        /// detector bar restarts through the bool overload without touching the meter dirty marker.
        /// </summary>
        public override void AbortAndRestart()
        {
            // Set meter dirty marker flag true so that RPG operation before marker is drawn will get the latest meter result.
            if (!_meterDirtyMkr.Value)
            {
                _dirtyMarker.Value = true;
            }

            if (!_detectorBarVisible.Value)
            {
                AbortAndRestart(false);
            }
            else
            {
                // When the detector bar is shown, the meter result is marked dirty and the base
                // restart is used directly.
                _meterDirtyMkr.Value = true;
                base.AbortAndRestart(false);
            }
        }

        protected override void OnIdle()
        {
            base.OnIdle();
            // A non-continuous bargraph in meter view with the monitor-spectrum engine stops that
            // engine when the measurement goes idle.
            if ((ViewMode)_viewMode.Value == ViewMode.Meter && _isT2Enabled && !_bargraphCont.Value)
            {
                _monSpecEngine.Abort();
            }
        }

        protected override void OnSignalInputChanged(object sender, EventArgs e)
        {
            // While a scan is running the change is ignored entirely, including the base handler.
            // Max hold and markers are reset only once the scan has stopped.
            if (!_isScanStopped.Value)
            {
                return;
            }
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;

            base.OnSignalInputChanged(sender, e);
        }

        /// <summary>
        /// Each baseband IQ handler below does the same unconditionally: reset max hold, mark both
        /// markers dirty, then call the base handler.
        /// </summary>
        protected override void OnBbiqSignalInputChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqSignalInputChanged(sender, e);
        }
        protected override void OnBbiqIZChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqIZChanged(sender, e);
        }
        protected override void OnBbiqQZChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqQZChanged(sender, e);
        }
        protected override void OnBbiqIConfigChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqIConfigChanged(sender, e);
        }
        protected override void OnBbiqQConfigChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqQConfigChanged(sender, e);
        }
        protected override void OnBbiqISkewChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqISkewChanged(sender, e);
        }
        protected override void OnBbiqQSkewChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqQSkewChanged(sender, e);
        }
        protected override void OnBbiqIExtGainChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqIExtGainChanged(sender, e);
        }
        protected override void OnBbiqQExtGainChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqQExtGainChanged(sender, e);
        }
        protected override void OnBbiqRefZChanged(object sender, EventArgs e)
        {
            ResetMaxHoldTime();
            _dirtyMarker.Value = true;
            _meterDirtyMkr.Value = true;
            base.OnBbiqRefZChanged(sender, e);
        }

        /// <summary>
        /// This empty override means no exit work runs after result processing in this class.
        /// </summary>
        protected override void ExitProcessResults()
        {
        }

        protected override void OnProcessResults()
        {
            // Nothing is processed while an autorange is in progress.
            if(_autorangeMode != AutorangeMode.AutoRangeNone)
            {
                return;
            }

            // The lock on SyncRoot keeps result fields stable while other code that takes the same
            // lock reads them.
            lock (this.SyncRoot)
            {
                if ((ViewMode)_viewMode.Value == ViewMode.Meter)
                {
                    if (!_isT2Enabled)
                    {
                        ProcessStatusBits(_freqScanEngine.StatusBits, _statusBitsManager);
                        ArraySegmentEx<float>[] resultTrace = _freqScanEngine.ResultTrace;
                        // -999 is the sentinel for "no detector result". The autorange tests below
                        // skip any step when it is still -999.
                        double detectorResult = -999d;

                        // A measure time of 1 or less, or an unsettling acquisition, takes the
                        // result straight from the swept engine. The per-point reduction below is
                        // skipped and the valid-bucket count is reset.
                        if (_measTime.Value <= 1 || _isUnsettlingAcq)
                        {
                            GetMeterResultFromSweptEngine(resultTrace, ref detectorResult);
                            _prevNumValidBucket = 0;
                            if (_isUnsettlingAcq)
                            {
                                // An unsettling acquisition forces one more acquisition before its
                                // result is trusted.
                                base.AbortAndRestart();
                                _isUnsettlingAcq = false;
                            }
                        }
                        else
                        {
                            // For each enabled bargraph, the valid points of its mapped trace are
                            // reduced into the accumulator. Min detectors keep the smallest point
                            // and all others the largest. For example, points -40, -35 and -50
                            // with a peak detector starting at -999 give -35.
                            for (int i = 0; i < TRACE_NUM; ++i)
                            {
                                if (!_bargraphState[i].Value)
                                {
                                    continue;
                                }

                                if (!_bargraphUpdate[i].Value)
                                {
                                    // A bargraph that is not updating has its readings reset to
                                    // -1000 with no peak frequency, and it does not contribute to
                                    // detectorResult.
                                    _maxDetPower[i].Value = -1000d;
                                    _maxDetPowerFreq[i].Value = Double.NaN;
                                    _currDetPower[i].Value = -1000d;
                                    continue;
                                }

                                if (_freqScanEngine.NumValidPoints == 0)
                                {
                                    continue;
                                }

                                for (int j = 0; j < _freqScanEngine.NumValidPoints; ++j)
                                {
                                    if (_bargraphDet[i].Value == Detector.Min)
                                    {
                                        _finalMeterResult[i] = _finalMeterResult[i] > resultTrace[_bargraphDetMapping[i].Value][j] ?
                                                               resultTrace[_bargraphDetMapping[i].Value][j] : _finalMeterResult[i];
                                    }
                                    else
                                    {
                                        _finalMeterResult[i] = _finalMeterResult[i] < resultTrace[_bargraphDetMapping[i].Value][j] ?
                                                               resultTrace[_bargraphDetMapping[i].Value][j] : _finalMeterResult[i];
                                    }
                                }

                                _currDetPower[i].Value = _finalMeterResult[i];

                                if (_perMHzState.Value)
                                {
                                    _currDetPower[i].Value =
                                        PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, _currDetPower[i].Value);
                                }

                                // The peak and its frequency are recorded from the value after any
                                // per-MHz conversion. The peak is only raised, never lowered.
                                if (_maxDetPower[i].Value < _currDetPower[i].Value)
                                {
                                    _maxDetPower[i].Value = _currDetPower[i].Value;
                                    _maxDetPowerFreq[i].Value = _centerFreqUi.Value;
                                }

                                // A NaN peak fails every comparison above, so this check seeds it
                                // from the current value.
                                if (Double.IsNaN(_maxDetPower[i].Value) || _currDetPower[i].Value > _maxDetPower[i].Value)
                                {
                                    _maxDetPower[i].Value = _currDetPower[i].Value;
                                }

                                // detectorResult becomes the largest current value across all
                                // enabled bargraphs. It is the level autorange works on.
                                if (_currDetPower[i].Value > detectorResult)
                                {
                                    detectorResult = _currDetPower[i].Value;
                                }

                                // The accumulator is reseeded so the next call starts fresh. It
                                // uses 999 for Min detectors so any real point is lower, and -999
                                // for others so any point is higher.
                                if (_bargraphDet[i].Value == Detector.Min)
                                {
                                    _finalMeterResult[i] = 999d;
                                }
                                else
                                {
                                    _finalMeterResult[i] = -999d;
                                }
                            }
                        }

                        // Autorange steps run only without overload. Attenuation is never raised
                        // here.
                        if (!_isMeterOverload)
                        {
                            _attenCounter = 0;
                            if (_meterAutoRange.Value)
                            {
                                // The attenuation floor is 10 dB when minimum attenuation is on,
                                // otherwise 0.
                                double defaultMinAtten = _meterMinAtten.Value ? 10 : 0;
                                // For the first _autorangeUpPeakWaitRound readings, only the
                                // highest level seen is recorded as the reference peak.
                                if (detectorResult != -999d && _autorangeUpPeakCounter < _autorangeUpPeakWaitRound)
                                {
                                    _autorangeUpPeak = Math.Max(_autorangeUpPeak, detectorResult);
                                    ++_autorangeUpPeakCounter;
                                    if (!_bargraphCont.Value)
                                    {
                                        AbortAndRestart();
                                    }
                                }
                                else if (detectorResult != -999d && detectorResult < _autorangeUpPeak - 15d && _atten.Value > defaultMinAtten)
                                {
                                    if (_noOverloadCounter >= _overloadWaitRound - 1)
                                    {
                                        // The 10 dB step is clamped to the floor. For example, 15
                                        // dB with a 10 dB floor goes to 10, and 30 dB goes to 20.
                                        if ((_atten.Value - 10d) < defaultMinAtten)
                                        {
                                            _atten.Value = defaultMinAtten;
                                        }
                                        else
                                        {
                                            _atten.Value = _atten.Value - 10d;
                                        }
                                        // The rest of the state after a step is set only by this
                                        // method; what reads _resetNoOverCounter is not in this
                                        // code.
                                        _resetNoOverCounter = true;
                                        _emiDetInitialSettlingMode = false;
                                        if (!_bargraphCont.Value)
                                        {
                                            AbortAndRestart();
                                        }
                                    }
                                    else
                                    {
                                        ++_noOverloadCounter;
                                        if (!_bargraphCont.Value)
                                        {
                                            _resetNoOverCounter = false;
                                            AbortAndRestart();
                                        }
                                    }
                                }
                                else if (detectorResult != -999d && detectorResult < _autorangeUpPeak - 25d &&
                                         _meterAutoPreamp.Value && _atten.Value == defaultMinAtten && !_preampState.Value)
                                {
                                    if (_noOverloadCounter >= _overloadWaitRound - 1)
                                    {
                                        // The preamp band is chosen for the current center
                                        // frequency before the preamp is switched on.
                                        _preampBand.Value = GetAutoPreamp(_centFreq.Value);
                                        _resetNoOverCounter = true;
                                        _preampState.Value = true;
                                        _emiDetInitialSettlingMode = false;
                                        if (!_bargraphCont.Value)
                                        {
                                            AbortAndRestart();
                                        }
                                    }
                                    else
                                    {
                                        ++_noOverloadCounter;
                                        if (!_bargraphCont.Value)
                                        {
                                            _resetNoOverCounter = false;
                                            AbortAndRestart();
                                        }
                                    }
                                }
                                else
                                {
                                    // No step applied means the range has settled, so any waiter
                                    // on the meter exit event is released.
                                    _meterWaitMeasExit.Set();
                                }
                            }
                        }
                        // With manual ranging there is nothing to settle, and the exit event is
                        // released after every result.
                        if (!_meterAutoRange.Value)
                        {
                            _meterWaitMeasExit.Set();
                        }
                        _meterDirtyMkr.Value = false;
                        _isProcessingRPG = false;
                        if (!(_emiDetInitialSettlingMode) && _bargraphCont.Value)
                        {
                            // Second part of two-pass process for EMI detectors.  This sets the atten on the first pass,
                            // too, but the UCL does not hook that.
                            _emiDetInitialSettlingMode = true;
                            base.AbortAndRestart(true);
                        }
                    }
                    else
                    {
                        ProcessStatusBits(_monSpecEngine.StatusBits, _statusBitsManager);
                        // The monitor-spectrum engine and its preselector filter are retuned to
                        // the current center frequency on each result.
                        _monSpecEngine.CenterFrequency = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        _monSpecEngine.RFPresel_FilterTuningFrequency = _monSpecEngine.CenterFrequency;
                        SetupAnalogDemod();
                        bool isOverload = GetMeterResultFromMonSpecEng();

                        // Autorange for this engine is skipped when the reading reports overload.
                        // Manual ranging releases the exit event at once.
                        if (_meterAutoRange.Value)
                        {
                            if (isOverload == false)
                            {
                                ProcessMonSpecEngAutorange();
                            }
                        }
                        else
                        {
                            _meterWaitMeasExit.Set();
                        }
                        ResultsUpdated = true;
                        _meterDirtyMkr.Value = false;
                        EventHelper.SafeInvokeEvent(this.ResultsChanged, this, EventArgs.Empty);

                        // Returning here skips the normal-view handling below.
                        return;
                    }
                }
                else if (!_isMeterRunning)
                {
                    // An immediate pause leaves the shown results untouched.
                    if (_isImmPaused)
                    {
                        return;
                    }
                    SetScanStatusBits(_freqScanEngine.StatusBits);
                    // Only the newly scanned part of the trace is updated, so each range's data
                    // appears as it completes.
                    UpdateDataTracePartial(false);
                    ResultsUpdated = true;
                    EventHelper.SafeInvokeEvent(this.ResultsChanged, this, EventArgs.Empty);
                    _mamMarkerStateFactory.CheckMarkerFullZoom();
                    // The averaging count at this result is recorded for later comparison.
                    _lastAveragingNumber = _measSM.AverageCounter;
                }
            }
        }

        protected override void DoWorkAfterPaused()
        {
            base.DoWorkAfterPaused();
            IBooleanParameter ampCorGroupBreak = base.DataDictionary.SafeGet<IBooleanParameter>("IsAmpcorGroupBreak");

            // The group-break parameter is raised only for the automatic pause set in
            // OnAcquisition, not for a user-triggered pause. The flag is cleared so the parameter
            // is raised once per break.
            if (!_isPauseTriggered.Value && _isAcgPaused)
            {
                _isAcgPaused = false;
                ampCorGroupBreak.Value = true;
            }
           
        }

        protected override void DoWorkAfterResumed()
        {
            base.DoWorkAfterResumed();
            IBooleanParameter ampCorGroupBreak = base.DataDictionary.SafeGet<IBooleanParameter>("IsAmpcorGroupBreak");

             // Any resume clears the group-break parameter, whichever kind of pause preceded it.
             ampCorGroupBreak.Value = false;
        }

        protected override void OnDone()
        {
            base.OnDone();

            // With block data transfer on in normal view, once the latest data covers all range
            // points, this waits for the trace to finish. It blocks until _traceScanDone is
            // signaled.
            if ((ViewMode)_viewMode.Value == ViewMode.Normal
                && (ESUBwccBlockDataTrans)_blockDataTrans.Value == ESUBwccBlockDataTrans.On
                && LatestNewDataLength == _totalRangePoints.Value)
            {
               _traceScanDone.WaitOne();
            }

            // In a continuous single scan that reaches its final average, the Measuring status bit
            // is cleared and set again.
            if ((ScanSequence)_scanSequence.Value == ScanSequence.SScan
                && _scanCont.Value && !_isScanStopped.Value && _measSM.AverageCounter == AverageNumber.Value)
            {
                _messageService.ClearStatusBit(StatusOperation.Measuring);
                _messageService.SetStatusBit(StatusOperation.Measuring);
            }

            int executedIndex = _freqScanEngine.IndexToExecute;
            // After an aborted scan has run its last range, and this is not the final chunk,
            // averaging state is saved and the scan restarts without initialization. Waiters on
            // the exit event are released and the abort flag is cleared.
            if ((ViewMode)_viewMode.Value == ViewMode.Normal
                && executedIndex == _freqScanEngine.RangeParametersArray.Count - 1 && _scanHasAborted &&
                 IsNotFinalScanChunk())
                {
                     SaveAverageCounter();
                     DoAbortRestartWithoutInit();
                     _waitMeasExit.Set();

                    _scanHasAborted = false;
                }
        }

        protected override void OnMeasOff()
        {
            base.OnMeasOff();
            // A pending internal-preamp warning is cleared when the measurement turns off.
            if (_internalPreampWarning.Value)
            {
                EmiInternalPreampWarningDepInfo.ClearPreampWarning(_internalPreampWarning,
                                                                   EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(
                                                                    EmiInternalPreampWarningDepInfo.GetPreampMinFreq(base.DataDictionary)));
            }

            // EMI receiver is re-enabled here. ExitMeasOff then runs ValidateMeasGlobals, which
            // disables it again in time-domain scans, so these two calls must run in that order.
            _emcStandard.Members[EmcStandard.EmiReceiver].Enabled = true;
        }

        protected override void ExitMeasOff()
        {
            base.ExitMeasOff();
            ValidateMeasGlobals();
            // The warning is raised again if the preamp is on and the center frequency is below
            // the preamp's minimum frequency.
            if (_preampState.Value)
            {
                double preampMinFreq = EmiInternalPreampWarningDepInfo.GetPreampMinFreq(base.DataDictionary);

                if (_centerFreqUi.Value < preampMinFreq)
                {
                    EmiInternalPreampWarningDepInfo.SetPreampWarning(_internalPreampWarning,
                                                                     EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(
                                                                      preampMinFreq));
                }
            }
        }

        /// <summary>
        /// Time-domain scans disable the EMI receiver standard and give it a message explaining
        /// why. Other scan types leave its state as it is.
        /// </summary>
        protected virtual void ValidateMeasGlobals()
        {
            if ((ScanType)_scanType.Value == ScanType.TimeDomain)
            {
                _emcStandard.Members[EmcStandard.EmiReceiver].Enabled = false;
                _emcStandard.GetEnumMemberInfo(EmcStandard.EmiReceiver).DisabledErrorMessage =
                    _resources.GetMessage("EMIReceiver.FunctionNotAvailableInTimeDomain");
            }
        }

        /// <summary>
        /// A repeat call returns at once because of the _disposed flag. Engines are disposed only
        /// on an explicit dispose, but the engine fields are nulled on every first call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_freqScanEngine != null)
                {
                    _freqScanEngine.Dispose();
                }

                if (_mamEngine != null)
                {
                    _mamEngine.Dispose();
                }

                if (_monSpecEngine != null)
                {
                    _monSpecEngine.Dispose();
                }
            }

            _freqScanEngine = null;
            _mamEngine = null;
            _monSpecEngine = null;

            // The base class is disposed before the flag is set, so a failure there leaves this
            // object marked as not yet disposed.
            base.Dispose(disposing);

            _disposed = true;
        }
    }
}
