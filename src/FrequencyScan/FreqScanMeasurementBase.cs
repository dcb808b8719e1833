/*
 * Runs meter autoranging from monitor-engine power readings and reads detector and bargraph powers
 * out of the monitor and swept engines. It also maps bargraph detectors onto engine detector slots
 * and reduces long traces to DECIMATED_TRACE_POINT points. CalculateDetectorMap sets _numDetectors
 * and _bargraphDetMapping. ProcessMonSpecEngAutorange and GetMeterResultFromSweptEngine read those
 * back, along with the _currDetPower and _maxDetPower values that the result readers fill.
 * InitializeDecimatedGroupIndex writes _decGroupLastIndex, which InitializeDecimatedTraceX and the
 * partial decimation path consume, so group indices must be in place before decimated x values are
 * built. The decimation paths publish their segment arrays as SAListValue parameters once the
 * arrays are filled.
 */
#region ===== Usings =====

using System;
using System.Collections;
using System.Collections.Specialized;

using Agilent.Common.MemoryManager;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;

using Keysight.SA.Data;

#endregion ===== Usings =====

namespace BriroDor.Measurements.FrequencyScan
{
    public partial class FreqScanMeasurement
    {
        #region ===== Tune and Take Measurement =====
        /// <summary>
        /// Makes one autorange decision per monitor-engine result. The first
        /// _autorangeUpPeakWaitRound readings only raise _autorangeUpPeak. After that, a reading
        /// more than 15 below the peak lowers attenuation by 10 toward the floor. A reading more
        /// than 25 below the peak, with attenuation already at the floor, turns on the preamp when
        /// auto preamp is allowed. Each change waits until _noOverloadCounter has reached
        /// _overloadWaitRound - 1. When no branch applies, _meterWaitMeasExit is signalled; in
        /// single-shot mode the other paths call AbortAndRestart instead to get another reading.
        /// </summary>
        private void ProcessMonSpecEngAutorange()
        {
            // we don't need to do anything if we could not switch on preamp because it is at its limit.
            if (_isMeterOverload == true)
            {
                return;
            }

            // read the power from the engine and find the max of the enabled detector
            double maxCurrPwr = -999;
            // Only the first _numDetectors entries are scanned, as counted by
            // CalculateDetectorMap. NaN entries fail the > test and are skipped. So if every entry
            // is NaN or at most -999, maxCurrPwr stays at the -999 marker, and only the final else
            // branch can be taken.
            for (int i = 0; i < _numDetectors; i++)
            {
                if (_currDetPower[i].Value > maxCurrPwr)
                {
                    maxCurrPwr = _currDetPower[i].Value;
                }
            }

            // Floor for attenuation: 10 when _meterMinAtten is on, else 0. The step-down clamps to
            // it; with a floor of 10, an attenuation of 15 becomes 10 rather than 5, while 30
            // becomes 20.
            double minAtten = _meterMinAtten.Value == true ? 10 : 0;

            // Peak gathering comes first: while _autorangeUpPeakCounter is below the wait count,
            // no attenuation or preamp change is made, even if the power has already dropped. With
            // a wait count of 3, the first three valid readings only feed the peak.
            if (maxCurrPwr != -999 && _autorangeUpPeakCounter < _autorangeUpPeakWaitRound)
            {
                // if we have read the MonEngine result and we are still waiting for the 
                // autorange peak, we update our autorange peak.
                _autorangeUpPeak = Math.Max(_autorangeUpPeak, maxCurrPwr);
                ++_autorangeUpPeakCounter;

                // If we are not doing continuous measurement, we have to re-run the 
                // measurement.
                if (_bargraphCont.Value == false)
                {
                    AbortAndRestart();
                }
            }
            else if (maxCurrPwr != -999 && maxCurrPwr < _autorangeUpPeak - 15
                    && _atten.Value > minAtten)
            {
                // If the power drops more than 15 below the peak, we can reduce attenuation
                // (preamp could be on and don't know it.)
                if (_noOverloadCounter >= _overloadWaitRound - 1)
                {
                    // Step down by 10 but not past the floor: with floor 0 and attenuation 5, 5 -
                    // 10 is below 0, so attenuation becomes 0.
                    if (_atten.Value - 10 < minAtten)
                    {
                        _atten.Value = minAtten;
                    }
                    else
                    {
                        _atten.Value = _atten.Value - 10;
                    }

                    // Only reset the counter if we really changed something.
                    _resetNoOverCounter = true;

                    if (_bargraphCont.Value == false)
                    {
                        // Wait between each autorange if we are not in continuous mode. 
                        AbortAndRestart();
                    }
                }
                else
                {
                    // No change yet, so one more quiet round is counted. With _overloadWaitRound
                    // of 3 and the counter starting at 0, the test fails at 0 and 1. The change
                    // happens on the third qualifying reading, when the counter has reached 2.
                    ++_noOverloadCounter;
                    if (_bargraphCont.Value == false)
                    {
                        // Wait for the next round to read the next result, we don't want
                        // to change anything here. 
                        _resetNoOverCounter = false;
                        AbortAndRestart();
                    }
                }
            }
            else if (maxCurrPwr != -999 
                    && maxCurrPwr < _autorangeUpPeak - 25
                    && _meterAutoPreamp.Value == true && _atten.Value == minAtten
                    && _preampState.Value == false)
            {
                // If the power drops more than 25 below the peak and the attenuation is
                // already at its minimum, we turn on preamp.
                if (_noOverloadCounter >= _overloadWaitRound - 1)
                {
                    // Reached only with attenuation equal to the floor. Any reading more than 25
                    // below the peak is also more than 15 below it, so the attenuation branch
                    // takes it while attenuation is still above the floor. The preamp band is
                    // chosen from the current center frequency before the preamp is switched on.
                    _preampBand.Value = GetAutoPreamp(_centFreq.Value);
                    // Only reset the counter if we really changed something.
                    _resetNoOverCounter = true;
                    _preampState.Value = true;

                    if (_bargraphCont.Value == false)
                    {
                        AbortAndRestart();
                    }
                }
                else
                {
                    // Same quiet-round counting as in the attenuation branch: the preamp is
                    // switched only once the counter has reached _overloadWaitRound - 1.
                    ++_noOverloadCounter;
                    if (_bargraphCont.Value == false)
                    {
                        // Wait for the next round to read the next result, we don't want
                        // to change anything here. 
                        _resetNoOverCounter = false;
                        AbortAndRestart();
                    }
                }
            }
            else
            {
                // otherwise, we can let the normal autorange sequence go.
                _meterWaitMeasExit.Set();
            }
        }

        // the return value means if the current and the wheel range algorithm is overload
        private bool GetMeterResultFromMonSpecEng()
        {
            // Reads detector and bargraph powers from trace 1 of the monitor engine; fewer than 7
            // values counts as incomplete. Values for enabled bargraphs sit one after another from
            // index 0. A disabled bargraph consumes no slot and gets NaN for both current and max.
            // An infinite value at the read position marks an overload and stops the detector
            // loop; entries after it keep their previous values. Current power is converted per
            // MHz from the RBW when that mode is on. Max powers only grow, starting from NaN.
            bool isOverload = false;

            // check if the result is complete
            if (_monSpecEngine.TraceResults[1].Length >= 7)
            {
                int pos = 0;
                // calculate current detector
                for (int i = 0; i < DETECTOR_NUM; i++)
                {
                    if (double.IsInfinity(_monSpecEngine.TraceResults[1][pos]))
                    {
                        isOverload = true;
                        break;
                    }

                    // Example: with bargraphs 0 and 2 enabled, bargraph 0 reads index 0 and
                    // bargraph 2 reads index 1, because pos did not advance for the disabled
                    // bargraph 1.
                    if (_bargraphState[i].Value)
                    {
                        // assign the current value
                        _currDetPower[i].Value = _monSpecEngine.TraceResults[1][pos++];
                        if (_perMHzState.Value)
                        {
                            _currDetPower[i].Value =
                                PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value, _currDetPower[i].Value);
                        }

                        // assign the max value
                        if (double.IsNaN(_maxDetPower[i].Value) ||
                            _currDetPower[i].Value > _maxDetPower[i].Value)
                        {
                            _maxDetPower[i].Value = _currDetPower[i].Value;
                        }
                    }
                    else
                    {
                        _currDetPower[i].Value = double.NaN;
                        _maxDetPower[i].Value = double.NaN;
                    }
                }
                // in case one or more of the results turn out as NaN, make sure we start 
                // on the correct index for the bargraphs.
                pos = 3;
                // Bar values: for each bargraph, the slot DETECTOR_NUM positions before pos
                // decides the source. If that slot is infinite, the bar value is read from pos and
                // pos advances. Otherwise the bar copies the detector's current and max values,
                // and pos stays put. An infinite value at pos itself ends the loop.
                for (int i = 0; i < DETECTOR_NUM; i++)
                {
                    if (double.IsInfinity(_monSpecEngine.TraceResults[1][pos]))
                    {
                        break;
                    }

                    if (double.IsInfinity(_monSpecEngine.TraceResults[1][pos - DETECTOR_NUM]))
                    {
                        if (_bargraphState[i].Value)
                        {
                            _currBarPower[i].Value = _monSpecEngine.TraceResults[1][pos++];
                            if (double.IsNaN(_maxBarPower[i].Value) ||
                                _currBarPower[i].Value > _maxBarPower[i].Value)
                            {
                                _maxBarPower[i].Value = _currBarPower[i].Value;
                            }
                        }
                        else
                        {
                            _currBarPower[i].Value = double.NaN;
                            _maxBarPower[i].Value = double.NaN;
                        }
                    }
                    else
                    {
                        if (_bargraphState[i].Value)
                        {
                            _currBarPower[i].Value = _currDetPower[i].Value;
                            _maxBarPower[i].Value = _maxDetPower[i].Value;
                            if (double.IsNaN(_maxBarPower[i].Value) ||
                                _currBarPower[i].Value > _maxBarPower[i].Value)
                            {
                                _maxBarPower[i].Value = _currBarPower[i].Value;
                            }
                        }
                        else
                        {
                            _currBarPower[i].Value = double.NaN;
                            _maxBarPower[i].Value = double.NaN;
                        }
                    }
                }
            }
            else
            {
                // Incomplete result: only the current powers of the first three bargraphs are
                // cleared to NaN. Held maxima are kept, and the method reports no overload.
                for (int i = 0; i < 3; i++)
                {
                    _currDetPower[i].Value = double.NaN;
                    _currBarPower[i].Value = double.NaN;
                }
            }

            return isOverload;
        }

        // the most recent index of that the engine process
        private void GetMeterResultFromSweptEngine(ArraySegmentEx<float>[] traceResults, ref double maxObservedCurrPwr)
        {
            // Handles each enabled bargraph with updates on and at least one valid point. The
            // highest point from _prevNumValidBucket through the newest valid index becomes the
            // current power. It raises the held max when exceeded, with _centerFreqUi recorded as
            // that max's frequency, and lifts the caller's maxObservedCurrPwr through the ref
            // argument. Disabled bargraphs are left untouched. Enabled ones without updates or
            // with no valid points are reset to -1000.
            for (int i = 0; i < TRACE_NUM; i++)
            {
                // The new points since the last update are compared for the max; NumValidPoints of 0
                // leaves no valid index, which is why the update is skipped in that case.
                int newestValidIndex = _freqScanEngine.NumValidPoints - 1;
                // The trace is chosen through _bargraphDetMapping before the enabled check, so the
                // mapping must hold a valid index into traceResults for every bargraph, not only
                // enabled ones.
                ArraySegmentEx<float> trace = traceResults[_bargraphDetMapping[i].Value];
                if (_bargraphState[i].Value)
                {
                    if (_bargraphUpdate[i].Value && (_freqScanEngine.NumValidPoints != 0))
                    {
                        // assign the max value
                        double newPointsPower = Math.Max(trace[newestValidIndex],
                            FindCurrentPower(trace, _prevNumValidBucket, newestValidIndex));
                        // Example: with the max at -1000 after a reset, a new reading of -60
                        // replaces it and stores the current center frequency.
                        if (_maxDetPower[i].Value < newPointsPower)
                        {
                            _maxDetPower[i].Value = newPointsPower;
                            _maxDetPowerFreq[i].Value = _centerFreqUi.Value;
                        }
                        // assign the current value
                        _currDetPower[i].Value = FindCurrentPower(trace,
                        _prevNumValidBucket, newestValidIndex);
                        if (_currDetPower[i].Value > maxObservedCurrPwr)
                        {
                            maxObservedCurrPwr = _currDetPower[i].Value;
                        }
                    }
                    else
                    {
                        _maxDetPower[i].Value = -1000;
                        _maxDetPowerFreq[i].Value = Double.NaN;
                        _currDetPower[i].Value = -1000;
                    }
                }
            }
        }

        // start is inclusive, ValidPoint is inclusive.
        private double FindCurrentPower(ArraySegmentEx<float> trace, int start, int ValidPoint)
        {
            // Returns the largest value in trace from start through ValidPoint. min holds the
            // running maximum and starts at Double.MinValue, which is also what comes back when
            // start is greater than ValidPoint. Example: values 3, 7, 5 at indices 2 to 4, with
            // start 2 and ValidPoint 4, give 7.
            double min = Double.MinValue;
            for (int i = start; i < ValidPoint + 1; i++)
            {
                if (trace[i] > min)
                {
                    min = trace[i];
                }
            }
            return min;
        }

        /// <summary>
        /// Builds the ordered list of distinct detectors for the engine and maps each bargraph to
        /// its slot. ListDictionary keeps insertion order and unique keys, so _detectors[i] is the
        /// i-th key added. Every bargraph whose detector equals that key gets _bargraphDetMapping =
        /// i. Bargraphs whose detector is not in the list keep their earlier mapping. Outside the
        /// single-detector path, Peak leads when present, then Norm and Vid in the cases tested
        /// below, then the remaining detectors.
        /// </summary>
        private void CalculateDetectorMap()
        {
            IEnumParameter analogOutMode = _dataDictionary.SafeGet<IEnumParameter>("Analog Out");
            // Any demod other than AM, or analog out not Off, selects the single-detector path.
            // Only bargraph 0's detector is taken, whether enabled or not, so _numDetectors is 1.
            // Only bargraphs sharing that detector are mapped, all to slot 0.
            if (_demodType.Value != DemodType.AM || analogOutMode.Value != AnalogOutMode.Off)
            {
                ListDictionary maxDetListAnalog = new ListDictionary();
                for (int i = 0; i < DETECTOR_NUM; i++)
                {
                    if (i == 0)
                    {
                        Detector value = _bargraphDet[i].Value;
                        maxDetListAnalog[value] = true;
                    }
                }
                _numDetectors = maxDetListAnalog.Count;

                IDictionaryEnumerator maxDetListEnumerator = maxDetListAnalog.GetEnumerator();
                for (int i = 0; maxDetListEnumerator.MoveNext(); i++)
                {
                    Detector det = (Detector)maxDetListEnumerator.Key;
                    _detectors[i] = det;
                    for (int j = 0; j < DETECTOR_NUM; j++)
                    {
                        Detector bargraphDetector = _bargraphDet[j].Value;
                        if (bargraphDetector == det)
                        {
                            _bargraphDetMapping[j].Value = i;
                        }
                    }
                }
                return;
            }
            // If the _numDetectors is equal to 2, we have to calculate 3rd detector for all 
            // the 4 accuracy level logics
            ListDictionary detectorList = new ListDictionary();
            // Only enabled bargraphs count, and duplicates collapse: enabled bargraphs on Peak,
            // Peak and Vid give the list Peak, Vid and _numDetectors 2. With no bargraph enabled
            // the list is empty and _numDetectors becomes 0. In that case neither _detectors nor
            // any mapping is written further down.
            for (int i = 0; i < DETECTOR_NUM; i++)
            {
                if (_bargraphState[i].Value)
                {
                    Detector value = _bargraphDet[i].Value;
                    detectorList[value] = true;
                }
            }
            _numDetectors = detectorList.Count;

            IDictionaryEnumerator detectorListEnumerator = detectorList.GetEnumerator();
            ListDictionary maxDetList = new ListDictionary();
            bool isDetPeakAve = false, isDetVid = false, isDetNorm = false, isDetNegPeak = false;
            while (detectorListEnumerator.MoveNext())
            {
                if ((Detector)detectorListEnumerator.Key == Detector.Peak)
                {
                    isDetPeakAve = true;
                }
                if ((Detector)detectorListEnumerator.Key == Detector.Norm)
                {
                    isDetNorm = true;
                }
                if ((Detector)detectorListEnumerator.Key == Detector.Vid)
                {
                    isDetVid = true;
                }
                if ((Detector)detectorListEnumerator.Key == Detector.NPeak)
                {
                    isDetNegPeak = true;
                }
            }

            // special cases for 2+3 and 3+3 accuracy level logics
            if (_numDetectors == 2 && isDetNegPeak && !_isT2Enabled && (isDetVid || isDetPeakAve) && _rbwx.Value == 75e3)
            {
                // Example: enabled bargraphs on NPeak and Peak, with T2 off and _rbwx at 75e3, set
                // the Norm flag. Norm is then put into the engine list even though no bargraph
                // uses it.
                isDetNorm = true;
                _numDetectors = 3;  //so that we can pick 3 detectors later when we run out of these 4 detectors. 
            }

            // Continuing that example: Peak is added, then Norm because the count is 3 with Norm
            // set. The loop then adds NPeak while skipping Peak, Norm and Vid, giving _detectors
            // Peak, Norm, NPeak. The Peak bargraph maps to slot 0 and the NPeak bargraph to slot
            // 2. With only Peak and Norm enabled and no Vid, the inner test fails, and the loop
            // adds Norm after Peak.
            if (isDetPeakAve)
            {
                Detector requiredDetector = Detector.Peak;
                maxDetList[requiredDetector] = true;
                if ((_numDetectors == 3 && isDetNorm) || isDetVid)
                {
                    if (isDetNorm)
                    {
                        maxDetList[Detector.Norm] = true;
                    }
                    if (isDetVid)
                    {
                        maxDetList[Detector.Vid] = true;
                    }
                }
                IDictionaryEnumerator tmpdetectorListEnumerator = detectorList.GetEnumerator();
                while (tmpdetectorListEnumerator.MoveNext())
                {
                    if ((_numDetectors == 3 && isDetNorm) || isDetVid)
                    {
                        if ((Detector)tmpdetectorListEnumerator.Key != Detector.Peak &&
                            (Detector)tmpdetectorListEnumerator.Key != Detector.Norm &&
                            (Detector)tmpdetectorListEnumerator.Key != Detector.Vid)
                        {
                            Detector value = (Detector)tmpdetectorListEnumerator.Key;
                            maxDetList[value] = true;
                        }
                    }
                    else
                    {
                        if ((Detector)tmpdetectorListEnumerator.Key != Detector.Peak)
                        {
                            Detector value = (Detector)tmpdetectorListEnumerator.Key;
                            maxDetList[value] = true;
                        }
                    }
                }

                IDictionaryEnumerator maxDetListEnumerator = maxDetList.GetEnumerator();
                for (int i = 0; maxDetListEnumerator.MoveNext(); i++)
                {
                    Detector det = (Detector)maxDetListEnumerator.Key;
                    _detectors[i] = det;
                    for (int j = 0; j < DETECTOR_NUM; j++)
                    {
                        Detector bargraphDetector = _bargraphDet[j].Value;
                        if (bargraphDetector == det)
                        {
                            _bargraphDetMapping[j].Value = i;
                        }
                    }
                }
                return;
            }
            // No Peak, so Norm and Vid lead. The lead test here uses _numDetectors >= 2 while the
            // loop below uses == 3. So with two detectors, Norm is placed first here and then met
            // again in the loop.
            if ((_numDetectors >= 2 && isDetNorm) || isDetVid)
            {
                if (isDetNorm)
                {
                    maxDetList[Detector.Norm] = true;
                }
                if (isDetVid)
                {
                    maxDetList[Detector.Vid] = true;
                }
            }
            IDictionaryEnumerator tmpdetectorListEnumeratorNoPeakAve = detectorList.GetEnumerator();
            while (tmpdetectorListEnumeratorNoPeakAve.MoveNext())
            {
                if ((_numDetectors == 3 && isDetNorm) || isDetVid)
                {
                    if ((Detector)tmpdetectorListEnumeratorNoPeakAve.Key != Detector.Norm &&
                        (Detector)tmpdetectorListEnumeratorNoPeakAve.Key != Detector.Vid)
                    {
                        Detector value = (Detector)tmpdetectorListEnumeratorNoPeakAve.Key;
                        maxDetList[value] = true;
                    }
                }
                else
                {
                    // Assigning an existing key through the indexer updates its value in place, so
                    // Norm stays first. Enabled Norm and NPeak give _detectors Norm, NPeak
                    // whatever their bargraph order.
                    Detector value = (Detector)tmpdetectorListEnumeratorNoPeakAve.Key;
                    maxDetList[value] = true;
                }
            }

            // Slots follow maxDetList order. With a single enabled detector such as Norm, the lead
            // test fails, and the loop alone adds it at slot 0.
            IDictionaryEnumerator maxDetListEnumeratorNoPeakAve = maxDetList.GetEnumerator();
            for (int i = 0; maxDetListEnumeratorNoPeakAve.MoveNext(); i++)
            {
                Detector det = (Detector)maxDetListEnumeratorNoPeakAve.Key;
                _detectors[i] = det;
                for (int j = 0; j < DETECTOR_NUM; j++)
                {
                    Detector bargraphDetector = _bargraphDet[j].Value;
                    if (bargraphDetector == det)
                    {
                        _bargraphDetMapping[j].Value = i;
                    }
                }
            }
        }

        /// <summary>
        /// Seeds the max and min-max decimated traces for one trace number. A trace no longer than
        /// DECIMATED_TRACE_POINT is copied as is. A longer one gets outputs sized to
        /// DECIMATED_TRACE_POINT, x values taken from the group boundaries in _decGroupLastIndex,
        /// and y values set to -1000. All four arrays and the current _maxDecIndex are then
        /// published as list values.
        /// </summary>
        private void InitializeDecimatedResult(int traceNum
                                        , ArraySegmentEx<double> xArraySegment
                                        , ArraySegmentEx<float> yArraySegment)
        {
            if (xArraySegment.Length <= DECIMATED_TRACE_POINT)
            {
                xArraySegment.CopyTo(_maxDecTraceXSegArray[traceNum]);
                yArraySegment.CopyTo(_maxDecTraceYSegArray[traceNum]);
                xArraySegment.CopyTo(_minMaxDecTraceXSegArray[traceNum]);
                yArraySegment.CopyTo(_minMaxDecTraceYSegArray[traceNum]);
            }
            else
            {
                // Outputs are resized first because InitializeDecimatedTraceX writes exactly
                // DECIMATED_TRACE_POINT x values into them.
                _maxDecTraceXSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _maxDecTraceYSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _minMaxDecTraceXSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _minMaxDecTraceYSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);

                InitializeDecimatedTraceX(
                    xArraySegment,
                    _maxDecTraceXSegArray[traceNum]);
                // The min-max trace shares the max trace's x positions.
                _maxDecTraceXSegArray[traceNum].CopyTo(_minMaxDecTraceXSegArray[traceNum]);
                _maxDecTraceYSegArray[traceNum].Fill(-1000f);
                _minMaxDecTraceYSegArray[traceNum].Fill(-1000f);
            }
            _maxDecSpectrum[traceNum].Value = _maxDecTraceYSegArray[traceNum].GetSAListValue();
            _maxDecTraceX[traceNum].Value = _maxDecTraceXSegArray[traceNum].GetSAListValue();
            _minMaxDecSpectrum[traceNum].Value = _minMaxDecTraceYSegArray[traceNum].GetSAListValue();
            _minMaxDecTraceX[traceNum].Value = _minMaxDecTraceXSegArray[traceNum].GetSAListValue();

            _maxDecTraceXIndex[traceNum].Value = new SAListValue<int>(_maxDecIndex);
        }

        /// <summary>
        /// Writes two x values per group, the first two input points of the group, then moves to
        /// the next group one past _decGroupLastIndex[i]. Example: with _decGroupLastIndex starting
        /// 3, 7, the output begins x[0], x[1], x[4], x[5], x[8], x[9]. Reading currentStartIndex +
        /// 1 needs every group to start before the last input point. InitializeDecimatedGroupIndex
        /// keeps this by capping group ends at length - 3.
        /// </summary>
        private void InitializeDecimatedTraceX(ArraySegmentEx<double> xInput, ArraySegmentEx<double> xOutput)
        {
            int currentStartIndex = 0;
            for (int i = 0; i < DECIMATED_TRACE_POINT / 2; i++)
            {
                //get next start index
                int nextStartIndex = _decGroupLastIndex[i] + 1;

                //  the 'x' pos will be in the form of [xMin[startpoint], xMax[startpoint], 
                //                                      xMin[endpoint], xMax[endpoint], 
                //              0                        1                   2        3  
                //  startpoint = endpoint
                xOutput[i * 2] = xInput[currentStartIndex];
                xOutput[i * 2 + 1] = xInput[currentStartIndex + 1];

                // reset start to the next start index
                currentStartIndex = nextStartIndex;
            }
        }

        /// <summary>
        /// Decimates one trace's window between _startFreqTraceIndex and _stopFreqTraceIndex.
        /// Example: indices 100 to 499 give 400 points. If DECIMATED_TRACE_POINT is at least 400,
        /// the window is copied to the start of all four outputs, and _maxDecIndex[k] becomes 100 +
        /// k so each output point maps back to its source index. Otherwise the window goes through
        /// Decimate. Empty or mismatched input, or a window past the end of either array, returns
        /// with nothing changed.
        /// </summary>
        private void DecimateIfNeeded(int traceNum
                                    , ArraySegmentEx<double> xArraySegment
                                    , ArraySegmentEx<float> yArraySegment)
        {
            // Only decimate if x and y are finite
            if ((xArraySegment.Length == 0) ||
                (xArraySegment.Length != yArraySegment.Length))
            {
                return;
            }

            int datapoints = 0;
            int startIndex = _startFreqTraceIndex.Value;
            int stopIndex = _stopFreqTraceIndex.Value;
            datapoints = _stopFreqTraceIndex.Value - _startFreqTraceIndex.Value + 1;

            if ((startIndex + datapoints > xArraySegment.Length) ||
                (startIndex + datapoints > yArraySegment.Length))
            {
                return;
            }
            if (datapoints <= DECIMATED_TRACE_POINT)
            {
                xArraySegment.CopyTo(
                    _maxDecTraceXSegArray[traceNum],
                    startIndex,
                    0,
                    datapoints, true);
                yArraySegment.CopyTo(
                    _maxDecTraceYSegArray[traceNum],
                    startIndex,
                    0,
                    datapoints, true);
                xArraySegment.CopyTo(
                    _minMaxDecTraceXSegArray[traceNum],
                    startIndex,
                    0,
                    datapoints, true);
                yArraySegment.CopyTo(
                    _minMaxDecTraceYSegArray[traceNum],
                    startIndex,
                    0,
                    datapoints, true);

                int decimatedIndex = 0;
                for (int nonDecimatedIndex = startIndex;
                     nonDecimatedIndex <= stopIndex;
                     nonDecimatedIndex++)
                {
                    // _maxDecIndex must hold at least datapoints entries, one per copied point.
                    _maxDecIndex[decimatedIndex++] = nonDecimatedIndex;
                }
            }
            else
            {
                // Outputs are sized to exactly DECIMATED_TRACE_POINT before Decimate fills them.
                _maxDecTraceXSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _maxDecTraceYSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _minMaxDecTraceXSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _minMaxDecTraceYSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);

                Decimate(
                    xArraySegment,
                    yArraySegment,
                    _maxDecTraceXSegArray[traceNum],
                    _maxDecTraceYSegArray[traceNum],
                    _minMaxDecTraceXSegArray[traceNum],
                    _minMaxDecTraceYSegArray[traceNum],
                    startIndex,
                    datapoints);
            }

            CopyDecArraySegToListArray(traceNum);

            // Cleared only when output was produced, since both early returns leave it as it was.
            ResultDrawn = false;
        }

        /// <summary>
        /// Publishes the four decimated arrays and _maxDecIndex as list values. DecimateIfNeeded
        /// and DecimateIfNeededPartial call it after writing the arrays.
        /// </summary>
        private void CopyDecArraySegToListArray(int traceNum)
        {
            _maxDecSpectrum[traceNum].Value = _maxDecTraceYSegArray[traceNum].GetSAListValue();
            _maxDecTraceX[traceNum].Value = _maxDecTraceXSegArray[traceNum].GetSAListValue();
            _maxDecTraceXIndex[traceNum].Value = new SAListValue<int>(_maxDecIndex);
            _minMaxDecSpectrum[traceNum].Value = _minMaxDecTraceYSegArray[traceNum].GetSAListValue();
            _minMaxDecTraceX[traceNum].Value = _minMaxDecTraceXSegArray[traceNum].GetSAListValue();
        }

        /// <summary>
        /// Updates the decimated outputs for one trace's newly arrived span, given by
        /// _partialDecStartIndex and _partialDecLength. While the whole trace fits in
        /// DECIMATED_TRACE_POINT, the span is copied to the same positions in all four outputs,
        /// which are first resized to the input length if needed. Each of those points becomes its
        /// own group in _decGroupLastIndex and _maxDecIndex. Longer traces go through the partial
        /// form of Decimate.
        /// </summary>
        private void DecimateIfNeededPartial(int traceNum
            , ArraySegmentEx<double> xArraySegment
            , ArraySegmentEx<float> yArraySegment)
        {
            // Only decimate if x and y are finite
            if ((xArraySegment.Length == 0) ||
                (xArraySegment.Length != yArraySegment.Length))
            {
                return;
            }

            if (xArraySegment.Length <= DECIMATED_TRACE_POINT)
            {
                if (_maxDecTraceXSegArray[traceNum].Length != xArraySegment.Length)
                {
                    _maxDecTraceXSegArray[traceNum].Resize(xArraySegment.Length);
                }

                if (_maxDecTraceYSegArray[traceNum].Length != yArraySegment.Length)
                {
                    _maxDecTraceYSegArray[traceNum].Resize(yArraySegment.Length);
                }

                if (_minMaxDecTraceXSegArray[traceNum].Length != xArraySegment.Length)
                {
                    _minMaxDecTraceXSegArray[traceNum].Resize(xArraySegment.Length);
                }

                if (_minMaxDecTraceYSegArray[traceNum].Length != yArraySegment.Length)
                {
                    _minMaxDecTraceYSegArray[traceNum].Resize(yArraySegment.Length);
                }

                xArraySegment.CopyTo(
                    _maxDecTraceXSegArray[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecLength[traceNum]);
                yArraySegment.CopyTo(
                    _maxDecTraceYSegArray[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecLength[traceNum]);
                xArraySegment.CopyTo(
                    _minMaxDecTraceXSegArray[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecLength[traceNum]);
                yArraySegment.CopyTo(
                    _minMaxDecTraceYSegArray[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecStartIndex[traceNum],
                    _partialDecLength[traceNum]);

                //update the corresponding decimation groups and indexes
                for (int i = _partialDecStartIndex[traceNum];
                     i < _partialDecStartIndex[traceNum] + _partialDecLength[traceNum];
                     i++)
                {
                    _decGroupLastIndex[i] = i;
                    _maxDecIndex[i] = i;
                }
            }
            else
            {
                // Offset of the new data from the start of the group left open by the last call.
                // Example: if the next group starts at 120 and new data at 130 with length 20,
                // startIndex is 10, and Decimate is asked for 30 points starting at 120.
                int startIndex = _partialDecStartIndex[traceNum] - _partialDecStartIndexOfNextGroup[traceNum];
                _maxDecTraceXSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _maxDecTraceYSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _minMaxDecTraceXSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);
                _minMaxDecTraceYSegArray[traceNum].Resize(DECIMATED_TRACE_POINT);

                // Nothing to process: returns after the resize, without publishing.
                if (_partialDecLength[traceNum] + startIndex == 0)
                {
                    return;
                }
                // The group index and next-group start come back through out parameters into the
                // same per-trace fields, so the next partial call resumes where this one stopped.
                Decimate(
                    xArraySegment,
                    yArraySegment,
                    _maxDecTraceXSegArray[traceNum],
                    _maxDecTraceYSegArray[traceNum],
                    _minMaxDecTraceXSegArray[traceNum],
                    _minMaxDecTraceYSegArray[traceNum],
                    true,
                    _partialDecStartIndexOfNextGroup[traceNum],
                    _partialDecLength[traceNum] + startIndex,
                    _partialDecGroupIndex[traceNum],
                    out _partialDecGroupIndex[traceNum],
                    out _partialDecStartIndexOfNextGroup[traceNum]);
            }

            CopyDecArraySegToListArray(traceNum);
        }

        /// <summary>
        /// Whole-trace form: runs the full Decimate with the partial flag off and group index 0,
        /// and discards the group state it returns.
        /// </summary>
        private void Decimate(ArraySegmentEx<double> xPos
                              , ArraySegmentEx<float> yPos
                              , ArraySegmentEx<double> xPosOutput
                              , ArraySegmentEx<float> yPosOutput
                              , ArraySegmentEx<double> xMinMaxOutput
                              , ArraySegmentEx<float> yMinMaxOutput
                              , int startIndex
                              , int length)
        {
            int groupindex;
            int startIndexOfNextGroup;
            Decimate(
                 xPos,
                 yPos,
                 xPosOutput,
                 yPosOutput,
                 xMinMaxOutput,
                 yMinMaxOutput,
                 false,
                 startIndex,
                 length,
                 0,
                 out groupindex,
                 out startIndexOfNextGroup);
        }

        /// <summary>
        /// Lists the trace indices where the sweep ranges have a frequency gap. For each range
        /// after the first whose start lies above the previous range's stop, RangeAccPoints[i] - 1
        /// is added. Touching or overlapping ranges add nothing, and fewer than two ranges give an
        /// empty list. Example: RangeAccPoints 200, 500, with range 1 starting above range 0's
        /// stop, yields one break at 499.
        /// </summary>
        private void GetDecimationGroupBreakArray(out ArrayList arrayList)
        {
            arrayList = new ArrayList();
            if (_resultTraceHolder.RangeAccPoints.Length > 1)
            {
                for (int i = 1; i < _resultTraceHolder.RangeAccPoints.Length; i++)
                {
                    if (_resultTraceHolder.RangeStartFreq[i] >
                        _resultTraceHolder.RangeStopFreq[i - 1])
                    {
                        arrayList.Add(_resultTraceHolder.RangeAccPoints[i] - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Computes the DECIMATED_TRACE_POINT / 2 band-break frequencies over start to stop and
        /// finds the trace index of each. Frequencies at or below the first trace x clamp to 0;
        /// those at or above the last clamp to the last index. The rest go through
        /// FindBucketNumber, whose lookup starts one index before the previous result, but not
        /// below 0.
        /// </summary>
        private int[] GetBandBreakFreqIndex(double start, double stop, ScaleType scaleType)
        {
            int[] bandBreakFreqIndex = new int[DECIMATED_TRACE_POINT / 2];

            for (int i = 0; i < bandBreakFreqIndex.Length; i++)
            {
                double bandBreakFreq = EmiUtilities.GetBandBreakFreq(i,
                                                                     start,
                                                                     stop,
                                                                     DECIMATED_TRACE_POINT / 2,
                                                                     _scaleType.Value);

                if (bandBreakFreq <= _traceX.Value[0])
                {
                    bandBreakFreqIndex[i] = 0;
                }
                else if (bandBreakFreq >= _traceX.Value[_traceX.Value.Length - 1])
                {
                    bandBreakFreqIndex[i] = _traceX.Value.Length - 1;
                }
                else
                {
                    int startLookup = i > 0 ?
                        Math.Max(bandBreakFreqIndex[i - 1] - 1, 0) : 0;
                    bandBreakFreqIndex[i] = FindBucketNumber(bandBreakFreq, startLookup);
                }
            }

            return bandBreakFreqIndex;
        }

        /// <summary>
        /// Fills _decGroupLastIndex with the last input index of each decimation group. A trace no
        /// longer than DECIMATED_TRACE_POINT gets one group per point. A longer trace is cut at the
        /// band-break indices, with every group holding at least two points. Group edges are moved
        /// onto frequency gaps between ranges, and loop-set ends are capped at length - 3.
        /// </summary>
        private void InitializeDecimatedGroupIndex(ArraySegmentEx<double> xInput,
                                                   int startIndex,
                                                   int stopIndex)
        {
            if (xInput.Length <= DECIMATED_TRACE_POINT)
            {
                for (int i = 0; i < xInput.Length; i++)
                {
                    _decGroupLastIndex[i] = i;
                }
            }
            else
            {
                ArrayList decGroupBreak;
                GetDecimationGroupBreakArray(out decGroupBreak);

                int summationIndex = startIndex;
                int decGroupBreakIndex = 0;

                // Band breaks are spread between the x values at startIndex and stopIndex.
                double start = xInput[startIndex];
                double stop = xInput[stopIndex];

                int[] bandBreakFreqIndex = GetBandBreakFreqIndex(start, stop, _scaleType.Value);

                // need to save one spot in the result buffer for start frequency
                for (int i = 0; i < DECIMATED_TRACE_POINT / 2 - 1; i++)
                {
                    double theoryIndex = bandBreakFreqIndex[i];
                    int nextIndex = (int)Math.Ceiling(theoryIndex);

                    // Minimum group size of two: with summationIndex 10 and a break index of 11,
                    // nextIndex becomes 12. The group then spans 10 and 11 and ends at 11.
                    if ((nextIndex - summationIndex) <= 1)
                    {
                        nextIndex = summationIndex + 2;
                    }

                    // Force a group break if there should be one here and make the next 
                    // group not lose a point.
                    if (decGroupBreakIndex < decGroupBreak.Count &&
                        summationIndex < (int)decGroupBreak[decGroupBreakIndex])
                    {
                        // Only a break still ahead of the current start is considered. Example:
                        // break at 499 and summationIndex 480. A nextIndex of 499 is accepted and
                        // the break consumed. 498, or anything past 499 such as 505, is pulled to
                        // 499. Anything below 498 leaves the break pending for a later group.
                        int groupBreakPoint = (int)decGroupBreak[decGroupBreakIndex];
                        if (nextIndex == groupBreakPoint)
                        {
                            //group breakpoints are accurate
                            decGroupBreakIndex++;
                        }
                        else if (nextIndex == groupBreakPoint - 1 || nextIndex > groupBreakPoint)
                        {
                            //group breakpoints are wrong
                            nextIndex = groupBreakPoint;
                            decGroupBreakIndex++;
                        }
                    }

                    // the value we get from GetBandBreakFreq and find bucket number
                    // may exceed MAX_TRACE_LENGTH
                    if (nextIndex > xInput.Length - 2)
                    {
                        // Example: with 1000 input points nextIndex is held at 998, so the group
                        // ends at 997. The next group's second x value, index 999, still exists.
                        nextIndex = xInput.Length - 2;
                    }
                    _decGroupLastIndex[i] = nextIndex - 1;
                    summationIndex = nextIndex;
                }
            }
            // last one always points to the stop index
            _decGroupLastIndex[DECIMATED_TRACE_POINT / 2 - 1] =
                FindBucketNumber(xInput[stopIndex], 0);

            // Published after the final entry has been set from the stop frequency, which happens
            // in both branches.
            _maxDecTraceXGroupLastIndex.Value = new SAListValue<int>(_decGroupLastIndex);
        }

        #endregion ===== Tune and Take Measurement =====
    }
}
