/*
 * Turns per-range results from the frequency-scan engine into displayed traces, and handles pause
 * and autoranging by aborting and resuming the scan partway through. UpdateTraceX builds one
 * shared X array of frequencies from every range. It adds two filler points at each gap between
 * ranges. UpdateDataTracePartial copies each chunk of results into the trace buffers at
 * _destIndex, applies per-MHz scaling, max/min hold or voltage averaging, and then advances
 * _destIndex past the range. The step it uses matches the gap and shared-point layout of the X
 * array. Overload, down-range and immediate pause all go through AbortAndRestart.
 * ConfigResumeSettings then shrinks the current range to start at _abortIndex and keeps the
 * original in _backupRangeParam, which UpdateDataTracePartial restores once the range finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared.Utils;
using System.Drawing;
using static BriroDor.MAC.SpuriousEmission;

namespace BriroDor.Measurements.FrequencyScan
{
    using TraceType = BriroDor.Types.TraceType;
    using RangeParameters = BriroDor.MAC.FreqScan.RangeParameters;
    using RangeResults = BriroDor.MAC.FreqScan.RangeResults;
    /// <summary>
    /// FreqScanMeasurement partial implementation for Utility implementation
    /// 
    /// </summary>
    /// 

    // FreqScan MEAS subclass
    public partial class FreqScanMeasurement : MeasurementBase,
        IBWCC,
        IEMIMeasurement
    {

        /// <summary>
        /// Copies the chosen range's scan settings into the UI parameters. When attenAndPreampOnly
        /// is true, as after an autorange step, only attenuation, preamp and the minimum
        /// attenuation are refreshed.
        /// </summary>
        private void UpdateUiAnnot(int index, bool attenAndPreampOnly)
        {


            RangeParameters range = (RangeParameters)_freqScanEngine.RangeParametersArray[index];
            if (!attenAndPreampOnly)
            {
                _uiResBW.Value = range.ResolutionBW;
                _uiResBWMode.Value = range.ResolutionBWMode;

                // Per-point measurement time is sweep time spread over the point intervals; for
                // example, 0.1 s over 101 points gives 1 ms.
                _uiMeasTime.Value = range.SweepTime / (range.Points - 1);
                _uiMeasTimeMode.Value = range.MeasTimeMode;

                _uiStepSize.Value = range.StepSize;
                _uiStepSizeMode.Value = range.StepSizeMode;

                _uiScanPoints.Value = range.Points;
                _uiScanPointsMode.Value = range.ScanPointsMode;

                _uiScanTime.Value = range.SweepTime;
                _uiScanTimeMode.Value = range.ScanTimeMode;
            }

            _uiAtten.Value = range.MechAttenuation;
            _uiIntPreamp.Value = range.PreAmpMode != BriroDor.MAC.PhysicsEnums.PreAmpMode.Off;

            // Running minimum, so this value only ever drops across calls.
            _scanAttenMin.Value = Math.Min(range.MechAttenuation, _scanAttenMin.Value);
        }

        /// <summary>
        /// Clears decimation grouping over the whole X array. Each trace that is update-enabled, or
        /// every trace when _isResetViewTrace is set, then gets its raw and average buffers sized
        /// to _totalRangePoints and filled with -1000 before being republished.
        /// </summary>
        private void DoTraceReset()
        {

            // reset the DecX as well
            InitializeDecimatedGroupIndex(_traceXArraySeg, 0, _traceXArraySeg.Length - 1);
            //reset trace

            for (int i = 0; i < _traceSegmentArray.Length; i++)
            {
                // Traces that fail this test keep their old buffer contents and length.
                if (_traceUpdate[i].Value || _isResetViewTrace)
                {
                    // Initialize data for calucation of averaging
                    _traceSegmentArray[i].Resize(_totalRangePoints.Value);
                    _traceSegmentArray[i].Fill(-1000f);

                    _avgTraceSegmentArray[i].Resize(_totalRangePoints.Value);
                    _avgTraceSegmentArray[i].Fill(-1000f);

                    // The cleared trace is published before its decimated view is rebuilt from the
                    // same buffer.
                    _spectrumTraceArray[i].Value = _traceSegmentArray[i].GetSAListValue();

                    InitializeDecimatedResult(i, _traceXArraySeg, _traceSegmentArray[i]);
                }// if update is enabled
            }
        }

        /// <summary>
        /// update X axis array based on all the current range scan parameters
        /// </summary>
        private void UpdateTraceX()
        {
            // The buffer is oversized while the ranges are laid out, then trimmed to
            // _totalRangePoints at the end.
            _traceXArraySeg.Resize(MAX_TRACE_POINT); // reserve enough

            _traceXArraySeg.Fill(0);

            int traceIndex = 0;
            int totalPoints = 0;
            int pointCount = 0;

            // oldParam starts as the first range, so the first pass sees param == oldParam and
            // inserts no gap points. It is null only when there are no ranges, and then the loop
            // does not run.
            RangeParameters oldParam = (_macParam.RangeParameterArray.Count > 0) ? (RangeParameters)_macParam.RangeParameterArray[0] : null;
            foreach (RangeParameters param in _macParam.RangeParameterArray)
            {
                pointCount = 0;

                // Adjacent ranges share a frequency. For example, a range ending at 30 MHz
                // followed by one starting at 30 MHz writes 30 MHz once.
                int skipFirstPoint = 0; // TRUE if the first point of this range duplicates the last point of the previous range (compensate for this)
                if (traceIndex != 0 && param.StartFrequency == _traceXArraySeg[traceIndex - 1])
                {
                    skipFirstPoint = 1;
                }

                double stepSize; // in AUTO stepsize mode each range can have a different stepsize
                // In the other scan types the step comes from span over intervals; for example, 30
                // MHz to 1030 MHz with 1001 points gives 1 MHz.
                if (_scanType.Value == ScanType.Auto || _scanType.Value == ScanType.TimeDomain)
                {
                    stepSize = param.StepSize;
                }
                else
                {
                    stepSize = ((param.StopFrequency - param.StartFrequency) / (param.Points - 1));
                }
                // so that the scanX does not jump....


                if (_macParam.RangeParameterArray.Count > 1 && param != oldParam && param.StartFrequency > oldParam.StopFrequency)
                {
                    // A gap between ranges gets two filler X points: previous last value + 10 Hz
                    // and new start - 10 Hz. For example, 1 GHz then 2 GHz gives 1 GHz+10 and 2
                    // GHz-10. These are the two points UpdateDataTracePartial skips with
                    // _destIndex += 2.
                    _traceXArraySeg[traceIndex] = _traceXArraySeg[traceIndex - 1] + 10d;

                    _traceXArraySeg[traceIndex + 1] = param.StartFrequency - 10d;
                    traceIndex += 2;
                    totalPoints += 2;
                }



                // Log stepping: each point is the previous one times (1 + RangeLogPercent/100).
                // For example, 1% from 10 MHz gives 10.1 MHz, then 10.201 MHz, and so on.
                if (!param.StepAutoRules && param.StepSizeMode)
                {
                    if (skipFirstPoint == 0)
                    {
                        _traceXArraySeg[traceIndex] = param.StartFrequency;
                        traceIndex++;
                    }

                    // Start and stop take two of Points, so Points-2 log points are generated
                    // either way. For example, Points 5 gives start, three log points and stop, or
                    // three log points and stop when the start is shared.
                    int pointCounter = skipFirstPoint == 1 ? 1 : 2; // compensate only start point
                    for (int j = skipFirstPoint; j < (param.Points - pointCounter); j++)
                    {
                        _traceXArraySeg[traceIndex] = _traceXArraySeg[traceIndex - 1] + _traceXArraySeg[traceIndex - 1] * (param.RangeLogPercent / 100);
                        traceIndex++;
                        pointCount++;
                        // On reaching or passing the stop, the index steps back one so the exact
                        // StopFrequency written below replaces the overshooting value.
                        if (_traceXArraySeg[traceIndex - 1] >= param.StopFrequency)
                        {
                            traceIndex--;
                            pointCount--;
                            break;
                        }
                    }
                    _traceXArraySeg[traceIndex] = param.StopFrequency;
                    traceIndex++;
                    pointCount++;
                    // This branch sets the total to the absolute write position, which already
                    // includes earlier ranges and filler points.
                    totalPoints = traceIndex;
                    _totalRangePoints.Value = traceIndex;
                }
                else
                {
                    if (_scanType.Value == ScanType.Auto || _scanType.Value == ScanType.TimeDomain)
                    {
                        if (_stepTimeControl.Value == StepTimeControl.On)
                        {
                            stepSize = param.StepSize;
                            for (int j = skipFirstPoint; j < param.Points; j++)
                            {
                                // With skipFirstPoint 1, j starts at 1, so the shared start
                                // frequency is not written twice.
                                _traceXArraySeg[traceIndex] = param.StartFrequency + j * stepSize;

                                if (j == param.Points - 1)
                                {
                                    //to ensure the last xValue is exactly correct if steps round up
                                    _traceXArraySeg[traceIndex] = param.StopFrequency;
                                }

                                // The inner pin and the pin after the loop both write the stop
                                // frequency to the same slot.
                                traceIndex++;
                                pointCount++;
                            }

                            // Pinning the last point to StopFrequency absorbs rounding in start +
                            // j*step.
                            _traceXArraySeg[traceIndex - 1] = param.StopFrequency;

                        }
                        else
                        {
                            // Without step time control, the fill is the same linear fill, pinned
                            // only after the loop.
                            for (int j = skipFirstPoint; j < param.Points; j++)
                            {
                                _traceXArraySeg[traceIndex] = param.StartFrequency + j * stepSize;
                                traceIndex++;
                                pointCount++;
                            }

                            // Forces the exact stop value, as in the other linear branches.
                            _traceXArraySeg[traceIndex - 1] = param.StopFrequency;
                        }
                    }
                    else 
                    {

                        // Manual scan types use the span-derived step computed above.
                        for (int j = skipFirstPoint; j < param.Points; j++)
                        {
                            _traceXArraySeg[traceIndex] = param.StartFrequency + j * stepSize;

                            traceIndex++;
                            pointCount++;
                        }


                        // Forces the exact stop value over any rounding in start + j*step.
                        _traceXArraySeg[traceIndex - 1] = param.StopFrequency;
                    }


                    // pointCount covers only this range; the two gap filler points were already
                    // added to totalPoints above.
                    totalPoints += pointCount;
                    _totalRangePoints.Value = totalPoints;
                }
                oldParam = param;
            }
            // Trims the oversized buffer to the points actually laid out.
            _traceXArraySeg.Resize(_totalRangePoints.Value); // just in case


            // Publishes the finished X axis; _traceX.Value is what abort and resume index into.
            _traceX.Value = _traceXArraySeg.GetSAListValue();


        }

        // get the lowest number of valid points are available amount all the traces

        private Int32 GetValidPoint()
        {
            // Returns the valid-point count of the lowest-numbered trace that is both
            // update-enabled and on, or 0 when none is.
            Int32 validPoints = 0;
            for (int i = 0; i < TRACE_NUM; i++)
            {
                if (_traceUpdate[i].Value && _traceState[i].Value)
                {
                    validPoints = _validNumberOfPoints[i];

                    break;
                }
            }
            return validPoints;
        }


        /// <summary>
        /// Converts dB to linear amplitude with 10^(x/20); for example, -20 gives 0.1 and 0 gives
        /// 1. A -1000 fill value gives 10^-50, which becomes 0 as a Single.
        /// </summary>
        private void ConvertDbmToVoltage(ArraySegmentEx<Single> input, ArraySegmentEx<Single> output)
        {
            for (int i = 0; i < input.Length; i++)
            {
                double temp = Math.Pow(10, input[i] / 20.0);
                output[i] = (Single)temp;

            }
        }

        /// <summary>
        /// Inverse of the conversion above: 20*log10(v), so 0.1 gives -20. An input of 0 gives
        /// negative infinity.
        /// </summary>
        private void ConvertVoltageToDbm(ArraySegmentEx<Single> input, ArraySegmentEx<Single> output)
        {
            for (int i = 0; i < input.Length; i++)
            {
                output[i] = (Single)(20 * Math.Log10((Double)input[i]));

            }
        }


        /// <summary>
        /// Handles one chunk of engine results. The parameter is true while more sweeps or averages
        /// follow, per IsNotFinalScanChunk. When it is false, the range's data is committed:
        /// _destIndex advances, any backup range is restored, and end-of-sweep state is reset after
        /// the last range.
        /// </summary>
        private void UpdateDataTracePartial(Boolean isNotFinalScanChunk)
        {
            // Get Current RangeResult
            int rangeCount = _freqScanEngine.IndexToExecute;
            // EMI partial scans: when doBWCC is aborted while determining BWCC point for a range
            // we need to sync FreqScanMeasurement fields. This sync was probably accidentlly missed previously as
            // the ParameterChanged handler for BWCC had code to sync engine's range fields with measurements property. This
            // was later removed for BWCC in bg121 and was causing the abort handling code to break. The EMI experts said
            // it was there for a reason so since it doesn't affect the MonSpec Sweep, restore the sync here.
            if (rangeCount >= _freqScanEngine.RangeParametersArray.Count)
                return;

            // The execution index selects the parameters, but the results table is keyed by that
            // range's own RangeNumber.
            _rangeParameters = (RangeParameters)_freqScanEngine.RangeParametersArray[rangeCount];
            int rangeIndex = _rangeParameters.RangeNumber;

            RangeResults rangeResults = (RangeResults)_freqScanEngine.RangeResultsTable[rangeIndex];
            if (rangeResults == null)
                return;

            // A changed execution index means a new range has started, so its settings are shown
            // once. Slow-scan is flagged at 0.5 s or more per point; for example, 50 s over 101
            // points gives exactly 0.5 s.
            if (_prevIndexExecute != rangeCount)
            {
                //clear avg counter in the case of startover
                UpdateUiAnnot(rangeCount, false);
                if (_blockDataTrans.Value == ESUBwccBlockDataTrans.Off && _rangeParameters.SweepTime / (_rangeParameters.Points - 1) >= .5)
                    _slowScan = true;
            }

            // Stored so later chunks of the same range skip the annotation refresh.
            _prevIndexExecute = rangeCount;

            // doing Immediate Pause
            if (_immPauseTriggered)
            {
                // An immediate pause discards this chunk. It marks the pause, saves the average
                // count, moves the center frequency to the first unmeasured X and aborts; nothing
                // is copied into the traces.
                if (_detectorBarOn.Value)
                    _detectorBarVisible.Value = true;

                // update SCPI pause bit : 11 the bit
                SetPausedSCPIBit(true);
                //save average counter info
                SaveAverageCounter();

                // _abortIndex is the valid-point count from the previous chunk, so it indexes the
                // first point not yet measured.
                _centerFreqUi.Value = _traceXArraySeg[_abortIndex];
                _isImmPaused = true;

                AbortAndRestart();
                return;
            }

            // evaluate autoranging
            if (_rangeParameters.AutoAttenuationMode && _abortIndex < _traceX.Value.Length)
            {
                // Overload steps up at once. Down-ranging also requires the scan to have moved
                // more than GetAutorngDownMinFreq past the last autorange point; for example, a
                // last point of 100 MHz with a 30 MHz minimum means no down step before 130 MHz.
                // Either way the chunk is dropped and the range restarts without reinitializing.
                if (_scanOverload)
                {
                    _autorangeMode = AutorangeMode.Up;

                    DoAbortRestartWithoutInit();
                    return;
                }
                else if ((_traceX.Value[_abortIndex] - _lastAutorngFreq) > GetAutorngDownMinFreq(_rangeParameters) && PendingAutorangeDown(_rangeParameters))
                {
                    _autorangeMode = AutorangeMode.Down;
                    DoAbortRestartWithoutInit();
                    return;
                }
            }

            // idx is the 1-based sweep number handed to the averaging calls.
            int rangeTraceNumberOfPoints = rangeResults.ValidPoints;
            int idx = _measSM.AverageCounter + 1;
            // Maps each display trace to the engine result trace it draws from.
            int[] sourceTraceIndex = new int[3]{
                                        _rangeParameters.TraceMap,
                                        _rangeParameters.TraceMap2,
                                        _rangeParameters.TraceMap3,
                                   };

            for (int traceIdx = 0; traceIdx < TRACE_NUM; traceIdx++)
            {
                if (_traceUpdate[traceIdx].Value && _traceState[traceIdx].Value)
                {
                    int srcIndex = 0;

                    // Copy the data passed from the MAC engine to the trace destination location
                    _partialDecStartIndex[traceIdx] = _destIndex;
                    // Valid points run from 0 to the end of this chunk; for example, _destIndex
                    // 1001 plus 500 points gives 1501.
                    _validNumberOfPoints[traceIdx] = _destIndex + rangeTraceNumberOfPoints;
                    rangeResults.ResultTrace[sourceTraceIndex[traceIdx]].CopyTo(_traceSegmentArray[traceIdx], srcIndex, _destIndex, rangeTraceNumberOfPoints);


                    // per MHz
                    if (_perMHzState.Value)
                    {
                        // Per-MHz scaling uses the RBW of the range being executed and touches
                        // only the points just copied.
                        double binRes = ResultTraceHolder.RangeRBW[rangeCount];
                        PerMHzUtilities.ConvertToPerMHzValue(binRes, _traceSegmentArray[traceIdx], rangeTraceNumberOfPoints, _destIndex);
                    }

                    // when trace is NOT NormalTraceType, use Previous trace if required
                    if (_traceTypeArray[traceIdx].Value != TraceType.Normal)
                    {
                        // Hold and average traces need a previous-sweep buffer as long as the
                        // whole trace.
                        if (_previousTraceSegmentArray[traceIdx] == null || _previousTraceSegmentArray[traceIdx].Length != _traceSegmentArray[traceIdx].Length)
                        {
                            _previousTraceSegmentArray[traceIdx].Resize(_totalRangePoints.Value);
                        }
                        // The previous buffer is cleared when a new accumulation begins, so old
                        // sweeps do not leak into it. This happens at idx 0 while more sweeps
                        // follow, or at idx 1 on a final chunk.
                        if ((isNotFinalScanChunk && idx == 0) || (!isNotFinalScanChunk && idx == 1))
                        {
                            // Clear prev to avoid including info removed with Meas Bw.
                            _previousTraceSegmentArray[traceIdx].Clear();
                        }
                    }

                    // when trace avg, allocate memory
                    if (_traceTypeArray[traceIdx].Value == TraceType.Average)
                    {
                        // The average trace needs the saved-average and temp buffers at full
                        // length. When temp is already sized, the last saved full average is
                        // reloaded into previous so averaging continues from it.
                        if (_avgTraceSegmentArray[traceIdx] == null || _avgTraceSegmentArray[traceIdx].Length != _traceSegmentArray[traceIdx].Length)
                        {
                            _avgTraceSegmentArray[traceIdx].Resize(_totalRangePoints.Value);
                        }
                        if (_tempTraceSegmentArray[traceIdx] == null || _tempTraceSegmentArray[traceIdx].Length != _traceSegmentArray[traceIdx].Length)
                        {
                            _tempTraceSegmentArray[traceIdx].Resize(_totalRangePoints.Value);
                        }
                        else
                        {
                            // we will clear the previous trace if the numberOfPoints do not match
                            _avgTraceSegmentArray[traceIdx].CopyTo(_previousTraceSegmentArray[traceIdx]);
                        }
                    }

                    // Because the start index was set to _destIndex above, this length equals the
                    // chunk's point count.
                    _partialDecLength[traceIdx] = _validNumberOfPoints[traceIdx] - _partialDecStartIndex[traceIdx];
                    switch (_traceTypeArray[traceIdx].Value)
                    {
                        /********************* 0. normal *********************/
                        case TraceType.Normal:
                            // A normal trace shows the raw copied data.
                            _spectrumTraceArray[traceIdx].Value = _traceSegmentArray[traceIdx].GetSAListValue();
                            DecimateIfNeededPartial(traceIdx, _traceXArraySeg, _traceSegmentArray[traceIdx]);
                            break;

                        /********************* 2. Max Hold *********************/
                        case TraceType.MaximumHold:

                            // output max over sweeps unless the engine is in step mode
                            if (_freqScanEngine.ScanMode != BriroDor.MAC.FreqScan.ScanType.Step)
                            {
                                // Folds this sweep into the running maximum held in the previous
                                // buffer, publishes it, then copies it back so the raw buffer
                                // holds the hold result. In engine step mode, this trace is
                                // neither published nor decimated for the chunk.
                                Averaging.DoAverage(_traceSegmentArray[traceIdx],
                                    _previousTraceSegmentArray[traceIdx],
                                    idx,
                                    Averaging.AverageType.Maximum);

                                _spectrumTraceArray[traceIdx].Value = _previousTraceSegmentArray[traceIdx].GetSAListValue();
                                DecimateIfNeededPartial(traceIdx, _traceXArraySeg, _previousTraceSegmentArray[traceIdx]);

                                _previousTraceSegmentArray[traceIdx].CopyTo(_traceSegmentArray[traceIdx]);
                            }

                            break;

                        /********************* 3. Min Hold *********************/
                        case TraceType.MinimumHold:
                            // Same flow as max hold with a running minimum, applied in every scan
                            // mode.
                            Averaging.DoAverage(_traceSegmentArray[traceIdx],
                                _previousTraceSegmentArray[traceIdx],
                                idx,
                                Averaging.AverageType.Minimum);

                            _spectrumTraceArray[traceIdx].Value = _previousTraceSegmentArray[traceIdx].GetSAListValue();
                            DecimateIfNeededPartial(traceIdx, _traceXArraySeg, _previousTraceSegmentArray[traceIdx]);

                            _previousTraceSegmentArray[traceIdx].CopyTo(_traceSegmentArray[traceIdx]);
                            break;

                        /********************* 1. Voltage Avg *********************/
                        case TraceType.Average:

                            // Averaging is done on linear amplitude and not on dB. For example,
                            // -20 and -40 dB give 0.1 and 0.01, which average to 0.055, or about
                            // -25.2 dB rather than -30.
                            ConvertDbmToVoltage(_traceSegmentArray[traceIdx], _tempTraceSegmentArray[traceIdx]);

                            Averaging.DoAverage(_tempTraceSegmentArray[traceIdx],
                                _previousTraceSegmentArray[traceIdx],
                                _validNumberOfPoints[traceIdx],
                                idx,
                                Averaging.AverageType.Scalar);

                            // Save Voltage Average in the case of startover
                            if (!isNotFinalScanChunk)
                            {
                                // A snapshot of the linear average is kept only after a final
                                // chunk that fills the whole trace; it is the value reloaded into
                                // previous when a restart begins.
                                if (_validNumberOfPoints[traceIdx] == _totalRangePoints.Value)
                                    _previousTraceSegmentArray[traceIdx].CopyTo(_avgTraceSegmentArray[traceIdx]);
                            }
                            ConvertVoltageToDbm(_previousTraceSegmentArray[traceIdx], _tempTraceSegmentArray[traceIdx]);

                            _spectrumTraceArray[traceIdx].Value = _tempTraceSegmentArray[traceIdx].GetSAListValue();
                            DecimateIfNeededPartial(traceIdx, _traceXArraySeg, _tempTraceSegmentArray[traceIdx]);

                            if (!isNotFinalScanChunk)
                            {
                                // The raw buffer takes the averaged dB values only once the trace
                                // is complete.
                                if (_validNumberOfPoints[traceIdx] == _totalRangePoints.Value)
                                    _tempTraceSegmentArray[traceIdx].CopyTo(_traceSegmentArray[traceIdx]);
                            }
                            break;
                    }
                    // Points already handled, so the next chunk's partial decimation starts after
                    // them.
                    _partialDecStartIndex[traceIdx] = _validNumberOfPoints[traceIdx];

                    // Update ValidTotalNumberOfPoints for Result.Amplitude/Peak
                    if (_validNumberOfPoints[traceIdx] != 0 && (_resultDrawn || _validNumberOfPoints[traceIdx] >= _resultTraceHolder.ValidTotalNumberOfPoints))
                    {
                        // The result point count grows to the largest valid count seen, or
                        // restarts at the current count once results have been drawn.
                        ResultDrawn = false;
                        _resultTraceHolder.ValidTotalNumberOfPoints = _validNumberOfPoints[traceIdx];
                    }
                }
                else
                {
                    // Disabled or hidden traces are republished from their existing buffer.
                    _spectrumTraceArray[traceIdx].Value = _traceSegmentArray[traceIdx].GetSAListValue();
                }
            }
            // The first active trace's valid count becomes the resume point for pause and
            // autorange.
            LatestNewDataLength = GetValidPoint();
            _abortIndex = LatestNewDataLength;

            // checking if entire scan is done.

            if (!isNotFinalScanChunk)
            {
                // A shared stop/start point is stepped back by one so the next range overwrites
                // it, while a gap skips the two filler X points. For example, a 1001-point range
                // at 0 moves to 1000 when adjacent and 1003 after a gap, matching UpdateTraceX.
                if (_freqScanEngine.RangeParametersArray.Count > 0)
                {
                    if (rangeCount < _freqScanEngine.RangeParametersArray.Count - 1)//not last range
                    {
                        RangeParameters paramNext = (RangeParameters)_freqScanEngine.RangeParametersArray[rangeCount + 1];
                        if (_rangeParameters.StopFrequency == paramNext.StartFrequency)//no re-center adjacent ranges
                        {
                            _destIndex--;
                        }
                        else
                        {
                            _destIndex = _destIndex + 2;//2 points for re-center
                        }
                    }
                    _destIndex = _destIndex + rangeTraceNumberOfPoints;

                    #region restore backup after autorange for next range param to avoid circling
                    // After a range that was shrunk for autorange or pause, its original
                    // parameters go back into the engine. A contiguous next range that is also
                    // auto-attenuated starts with this range's attenuation, and its preamp when
                    // both are auto-preamp. Its own original is backed up and the scan restarts
                    // without initialization.
                    if (_rangeHasAborted)//check if scan has been aborted
                    {//restore backup settings
                        _freqScanEngine.RangeParametersArray[rangeCount] = _backupRangeParam;
                        _rangeHasAborted = false;

                        if (rangeCount < _freqScanEngine.RangeParametersArray.Count - 1)//not last range
                        {
                            RangeParameters paramNext = (RangeParameters)_freqScanEngine.RangeParametersArray[rangeCount + 1];//next range
                            if (paramNext.AutoAttenuationMode && _rangeParameters.AutoAttenuationMode)
                            {
                                if (paramNext.StartFrequency == _rangeParameters.StopFrequency)
                                {
                                    _backupRangeParam = (RangeParameters)paramNext.Clone();
                                    _rangeHasAborted = true;
                                    _scanHasAborted = true;

                                    paramNext.MechAttenuation = _rangeParameters.MechAttenuation;
                                    if (paramNext.AutoPreampMode && _rangeParameters.AutoPreampMode)
                                    {
                                        paramNext.PreAmpMode = _rangeParameters.PreAmpMode;
                                    }

                                    //restart from start
                                    DoAbortRestartWithoutInit();
                                }
                            }
                        }
                    }
                    #endregion

                    // The last range ends the sweep. Status bits are snapshotted, _destIndex and
                    // per-trace decimation state return to 0, and _prevIndexExecute is set to -1
                    // so the first range of the next sweep refreshes the annotation. The average
                    // counter then advances.
                    if (rangeCount == (_freqScanEngine.RangeParametersArray.Count - 1))
                    {
                        //Save the Status Buffer History for comparison when SubRange has ended.
                        scanPrevStatusBit = (Hashtable)scanStatusBit.Clone();

                        _destIndex = 0; // this is common to all traces, but _partialDecStartIndex is per trace, which will not be reset
                        _prevIndexExecute = -1;

                        // reset the variables for abortandrestart
                        for (int i = 0; i < 3; i++)
                        {
                            _partialDecStartIndex[i] = 0;
                            _partialDecLength[i] = 0;
                            _partialDecStartIndexOfNextGroup[i] = 0;
                            _partialDecGroupIndex[i] = 0;
                        }

                        //update avgCount avgState
                        _avgCounterSurpassed = (_measSM.AverageCounter == _measSM.AverageNumber);
                        // Whether the counter had already reached AverageNumber is recorded before
                        // this increment; SaveAverageCounter relies on it.
                        _measSM.AverageCounter = _measSM.AverageCounter + 1;

                        if (!_dontClearGraphDirtyMarker)
                        {
                            _dirtyMarker.Value = false;
                        }

                        if (_setScanSingleWhenDone)
                        {
                            ContinuousMode.Value = false;
                            _setScanSingleWhenDone = false;
                        }

                        //indicates that the range is done
                        _acqStatusNotifier.SweepingState = false;
                    }
                }
                // the event for last range, stop data trace, try just this for now, will not update in data trace, but in average trace
                _abortIndex = _destIndex;
            }

            // Raised once when new data goes beyond StartIndex with block transfer off, then
            // disarmed.
            if (_triggerNmrReadySum && _blockDataTrans.Value == ESUBwccBlockDataTrans.Off && LatestNewDataLength > StartIndex)
            {
                _messageService.SetStatusBit(BriroDor.Types.StatusOperation.NmrReadySum);
                _triggerNmrReadySum = false;
            }
        }

        /// <summary>
        /// True only when the pause mode is Immediate and a pause has been triggered.
        /// </summary>
        private Boolean IsImmediatePause()
        {
            IEnumParameter pause = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanPauseResume);
            return ((BriroDor.Types.ScanPauseResume)pause.Value == BriroDor.Types.ScanPauseResume.Immediate) && _isPauseTriggered.Value;
        }

        /// <summary>
        /// Finds the first range, starting at rangeIndex, whose end index reaches traceIndex, and
        /// falls back to 0 when none does. For example, end indices 1000 and 2003 with traceIndex
        /// 1500 give 1.
        /// </summary>
        private int GetRangeNumber(int traceIndex, int rangeIndex)
        {
            int coutRange = _freqScanEngine.RangeParametersArray.Count;
            for (int i = rangeIndex; i < coutRange; i++)
            {
                if (traceIndex <= GetRangeParameters(i).RangeEndPointIndex)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Rewrites the range containing abortIndex so the engine resumes from that point. The
        /// backup is taken only on the first abort of a range, so repeated aborts always scale from
        /// the original parameters.
        /// </summary>
        private int ConfigResumeSettings(int abortIndex, int rangeIndex)
        {
            int rangeCount = GetRangeNumber(abortIndex, rangeIndex);
            RangeParameters range = GetRangeParameters(rangeCount);

            // initialize backRangeParam if it is not set yet
            if (!_rangeHasAborted)
            {
                _backupRangeParam = (BriroDor.MAC.FreqScan.RangeParameters)range.Clone();
                _rangeHasAborted = true;
                _scanHasAborted = true;
            }

            //make sure the abort index is within backup range, then use it as update index
            if (abortIndex >= _backupRangeParam.RangeEndPointIndex)
            {
                // Keeps the resume point inside the original range, at least one point before its
                // end.
                abortIndex = _backupRangeParam.RangeEndPointIndex - 1;
            }

            //adjust start frequency to abort point
            while (_traceX.Value[abortIndex] < _backupRangeParam.StartFrequency)
            {
                // Walks past the gap filler points that lie below the range's original start.
                abortIndex++;
            }

            //adjust dest Index
            _destIndex = abortIndex;

            // for partial updates
            range.StartFrequency = _traceX.Value[abortIndex];
            //Update number of points
            range.Points = range.RangeEndPointIndex - abortIndex + 1;
            // Sweep time is scaled by the share of points left. For example, resuming with 401 of
            // 1001 points over 10 s gives about 4.006 s. The cast avoids integer division.
            range.SweepTime = (double)range.Points / _backupRangeParam.Points * _backupRangeParam.SweepTime;

            // adjust the subrange count
            range.SubrangeCount = _macParam.GetSubrangeCount(rangeCount, range.Points); ;

            // The range counter parameter follows the range being resumed.
            _rangeCounter.Value = rangeCount;

            return rangeCount;
        }

        /// <summary>
        /// True in free-run continuous mode, and otherwise true until the average counter reaches
        /// the average number; for example, 3 of 10 gives true and 10 of 10 gives false.
        /// </summary>
        private Boolean IsNotFinalScanChunk()
        {
            if (_scanSequence.Value == ScanSequence.Free && ContinuousMode.Value)
                return true;

            if (_averageCounter.Value >= _averageNumber.Value)
                return false;

            return true;
        }

        private void DoImmPauseResume(Boolean isPause)
        {
            // Restores the average count saved when the pause aborted the scan.
            _measSM.AverageCounter = _averageCountAtAbort;

            if (isPause)
            {
                // A pause shows the splash view and takes continuous mode from the bargraph
                // setting.
                _viewMode.Value = BriroDor.Types.ViewMode.Splash;
                ContinuousMode.Value = _bargraphCont.Value;
            }                
            else
            {
                // Resume shows data again with the scan's continuous setting, turns averaging on
                // and clears the pause flag.
                _detectorBarVisible.Value = false;
                _viewMode.Value = BriroDor.Types.ViewMode.Data;
                ContinuousMode.Value = _scanCont.Value;
                _measSM.AverageState = true;
                _immPauseTriggered = false;
            
            }
        }

        /// <summary>
        /// Applies one autorange step to the range being resumed and then clears the mode.
        /// Autoranging uses 10 dB attenuation steps and the preamp.
        /// </summary>
        private void DoAutorange(AutorangeMode autorangeMode)
        {
            if (autorangeMode == AutorangeMode.None)
                return;

            // ConfigResumeSettings must be called before _lastAutorngFreq is set
            _rangeCounter.Value = _freqScanEngine.IndexToExecute;
            int rangeCount = ConfigResumeSettings(_abortIndex, _freqScanEngine.IndexToExecute);
            RangeParameters range = GetRangeParameters(rangeCount);
            // Going up first turns an auto preamp from Low or High to Off, and only raises
            // attenuation when the preamp is already off or manual.
            if (_autorangeMode == AutorangeMode.Up) //see if need to up range
            {
                //if preamp is set to low or high, turn it off first and not go up on attenuation
                if(_backupRangeParam.AutoPreampMode && (range.PreAmpMode == BriroDor.MAC.PhysicsEnums.PreAmpMode.Low || range.PreAmpMode == BriroDor.MAC.PhysicsEnums.PreAmpMode.High))
                {
                    range.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Off;
                }
                else
                {
                    // up attenuation
                    range.MechAttenuation += 10d;
                }

            }
            else if (_autorangeMode == AutorangeMode.Down)//see if need to down range
            {
                // Going down lowers attenuation while it is above the minimum; at the minimum, an
                // auto preamp that is off is switched on in the band chosen from the original stop
                // frequency, through _rangeParameters.
                if (PendingAttenAutorngDown(range))
                {
                    // down attenuation
                    range.MechAttenuation -= 10d;
                }
                else
                {
                    // down preamp
                    if (_backupRangeParam.AutoPreampMode && (range.PreAmpMode == BriroDor.MAC.PhysicsEnums.PreAmpMode.Off))
                    {
                        PreampBand preamp = GetAutoPreamp(_backupRangeParam.StopFrequency);
                        _rangeParameters.PreAmpMode = EnumMappingUtils.SetPreampMode(true, preamp);
                    }
                }
            }
            // Recorded so the next down step waits until the scan moves far enough past this
            // frequency.
            _lastAutorngFreq = _traceX.Value[_abortIndex];

            UpdateUiAnnot(rangeCount, true);

            //turn off autorange
            _autorangeMode = AutorangeMode.None;
        }

        /// <summary>
        /// Frequencies above the platform's low-band maximum use the high band; equal or lower uses
        /// the low band.
        /// </summary>
        private PreampBand GetAutoPreamp(double freq)
        {
            double lowBandMaxFreq = _platformDatabase.SafeGet<double>("PreampLowBandMaxFreq");
            if (freq > lowBandMaxFreq)
                return PreampBand.High;
            else
                return PreampBand.Low;
        }

        /// <summary>
        /// Returns null for an index at or past the count.
        /// </summary>
        private RangeParameters GetRangeParameters(int rangeCount)
        {
            if (rangeCount >= _freqScanEngine.RangeParametersArray.Count)
                return null;

            return (RangeParameters)_freqScanEngine.RangeParametersArray[rangeCount];
        }

        private void DoAbortRestartWithoutInit()
        {
            // Set before the restart so it runs without reinitializing.
            _skipInitialization = true;
            AbortAndRestart();
        }

        private Boolean PendingAutorangeDown(RangeParameters rangeParameter)
        {
            // A down step is possible while attenuation can drop or a preamp can still be switched
            // on.
            return PendingAttenAutorngDown(rangeParameter) || PendingPreampAutorngDown(rangeParameter);
        }

        private Boolean PendingAttenAutorngDown(RangeParameters rangeParameter)
        {
            // Minimum attenuation is 10 dB when _meterMinAtten is set, otherwise 0.
            return rangeParameter.MechAttenuation > GetMinAtten();
        }

        private Boolean PendingPreampAutorngDown(RangeParameters rangeParameter)
        {
            // preamp OFF does not work when Atten is turned OFF
            return ((rangeParameter.MechAttenuation <= GetMinAtten()) && rangeParameter.AutoPreampMode && rangeParameter.PreAmpMode == BriroDor.MAC.PhysicsEnums.PreAmpMode.Off);
        }


        /// <summary>
        /// Bucket sweeping applies to Swept scans and to Auto scans when T2 is off.
        /// </summary>
        private bool IsSweptBucketSweeping()
        {
            if (_scanType.Value == ScanType.Swept)
                return true;
            if (_scanType.Value == ScanType.Auto && !_isT2Enabled)
                return true;
            return false;
        }

        private Double GetAutorngDownMinFreq(RangeParameters rangeParameter)
        {
            // Default spacing is 30 MHz, or 2 MHz for bucket-swept ranges stopping at or below 30
            // MHz. It is tripled when the next down step is a preamp change, giving 90 MHz or 6
            // MHz.
            double autorngDownMinFreq = 3e7;

            // When bucket sweeping a range that stops at or below 30 MHz, use a smaller minimum frequency
            if (IsSweptBucketSweeping() && rangeParameter.StopFrequency <= 3e7)
            {
                autorngDownMinFreq = 2.0E6;
            }

            // when down using preamp, don't do it when step size is close to preamp auto/off dip region
            if (PendingPreampAutorngDown(rangeParameter))
                return 3d * autorngDownMinFreq;

            return autorngDownMinFreq;
        }

        private Double GetMinAtten()
        {
            return _meterMinAtten.Value ? 10d : 0;
        }

        private void SaveAverageCounter()
        {
            // A counter that has already wrapped past the average number is one behind during a
            // subrange, so one is added back.
            if (_avgCounterSurpassed) // trying to determine wheter or not the final avg was reached
                _averageCountAtAbort = _measSM.AverageCounter + 1;  // in subrange update avgCounter will not be incremented yet
            else
                _averageCountAtAbort = _measSM.AverageCounter;
        }

        // reset the decimation index so that the pause/resume can have proper Dec Data
        private void ResetDecIndexForResume(Int32 index)
        {
            // Traces shorter than the decimated length have no groups to reset.
            if (_traceX.Value.Length < DECIMATED_TRACE_POINT)
                return;
            if (index == 0)
            {
                ResetDecimationIndex();
                return;
            }


            // Picks the first decimation group whose last X index covers the resume index, or
            // group 0 when none does. For example, group ends 9, 19 and 29 with index 15 give
            // group 1 and a next-group start of 20.
            Int32 groupIndex = 0;
            // see where the given index belongs in the decimatedTrac eindex
            for (Int32 i = 0; i < DECIMATED_TRACE_POINT / 2; i++)
            {
                if (index <= _maxDecTraceXGroupLastIndex.Value[i])
                {
                    groupIndex = i;
                    break;
                }
            }

            // Every trace resumes decimation from the same group.
            for (int j = 0; j < TRACE_NUM; j++)
            {
                _partialDecGroupIndex[j] = groupIndex;
                _partialDecStartIndexOfNextGroup[j] = _maxDecTraceXGroupLastIndex.Value[groupIndex] + 1;
            }
        }

        private void SetSweepTimeAndPt()
        {

            // Times up to 1 s in continuous mode merge several points per sweep. For example, 0.3
            // s gives a scale of 33, a 9.9 s sweep and a data amount of 33.
            if (_measTime.Value <= 1.0)
            {
                if (ContinuousMode.Value)// sweep in a loop, a few sweeps average will be used to reduce sweep data rate.
                {
                    int speedScale = (int)(10d / _measTime.Value);
                    _freqScanEngine.SweepTime = speedScale * _measTime.Value;
                    _freqScanEngine.DataAmount = speedScale;
                }
                else//Single sweep, individual point data output
                {
                    _freqScanEngine.SweepTime = _measTime.Value;
                    _freqScanEngine.DataAmount = 1;
                }
            }
            else // In this case sweep times are derived from manual entry, there could be a short lag time in AvgTrace convergence when sweeping with interval
            {
                // Longer times use 1000 data units per second up to 10 s and 100 per second above
                // that; for example, 2.5 s gives 2500 and 20 s gives 2000.
                if (_measTime.Value <= 10d)
                {
                    _freqScanEngine.SweepTime = _measTime.Value;
                    _freqScanEngine.DataAmount = (int)(_measTime.Value * 1000d);
                }
                else
                {
                    _freqScanEngine.SweepTime = _measTime.Value;
                    _freqScanEngine.DataAmount = (int)(_measTime.Value * 100d);
                }
            }
        }

        /// <summary>
        /// Call this when the _bargraphState has changed 
        /// </summary>
        private void CalculateNumDetectors()
        {
            // Packs the indices of enabled bargraph detectors to the front of _activeDetectorIdx.
            // For example, states on, off, on give 0 and 2 with a count of 2; later slots keep
            // their old values.
            Int32 count = 0;
            for (Int32 i = 0; i < _bargraphState.Size; i++)
            {
                if (_bargraphState[i].Value)
                    _activeDetectorIdx[count++] = i;
            }

            _numDetectors = count;
        }

        private void SetSpanAndSpectrumRbw()
        {
            // The span follows the meter RBW, the IF RBW follows that span, and its 3 dB
            // equivalent becomes the FFT spectrum RBW.
            _monSpecEngine.Span = EmiMonSpecUtilites.GetMaxSpanForMetersRbw(_monSpecEngine.ResolutionBW);
            double ifRbw = 0;

            double noiseBw;
            // set IF RBW to the value we want to display
            EmiMonSpecUtilites.GetIfRbw(_monSpecEngine.Span, out ifRbw, out noiseBw);
            _monSpecEngine.FFTSpectrumRBW = EmiMonSpecUtilites.GetIf3dbRbw(ifRbw);
        }

    }
}
