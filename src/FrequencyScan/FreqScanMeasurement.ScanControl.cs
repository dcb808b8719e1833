using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Agilent.Common.MemoryManager;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.FreqScan;
using BriroDor.GPSA.Rules;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Messaging;
using BriroDor.Types;
using BriroDor.Vsa;
using Agilent.SAPhysics.ExternalMixing;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstConfiguration;
using BriroDor.Utils;
using BriroDor.MacUtilities;
using BriroDor.GPSA;
using BriroDor.UI;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.FrequencyScan
{
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        #region properties

        public bool SkipTraceReset
		{
			set
			{
				_skipTraceReset = value;
			}
		}

		public bool SingleScanCompleted
		{
			get
			{
				return _singleScanCompleted;
			}
			set
			{
				_singleScanCompleted = value;
			}
		}

		public bool EMIDetInitialSettlingMode
		{
			set
			{
				_emiDetInitialSettlingMode = value;
			}
		}

		public bool IsProcessingRPG
		{
			get
			{
				return _isProcessingRPG;
			}
			set
			{
				_isProcessingRPG = value;
			}
		}

		public bool IsRPGInitiated
		{
			get
			{
				return _isRPGInitiated;
			}
			set
			{
				_isRPGInitiated = value;
			}
		}

		public bool IsPhysicsCFMatchUI
		{
			get
			{
				return _isPhysicsCfMatchUi;
			}
			set
			{
				_isPhysicsCfMatchUi = value;
			}
		}

        public double[] FinalResult
		{
			get
			{
				return _finalResult;
			}
			set
			{
				_finalResult = value;
			}
		}

        public RangeParameters RangeParams
        {
            get
            {
                return _rangeParameters;
            }
        }
        
        public System.Collections.ArrayList AmpcorGroupRangeParamsArray
		{
			get
			{
				return _acgRangeParamsArray;
			}
			set
			{
				_acgRangeParamsArray = value;
			}
		}

        public System.Collections.ArrayList RangeParamsArray
        {
            get
            {
                return _rangeParamsArray;
            }
        }
        
        public int AttenCounter
		{
			get
			{
				return _attenCounter;
			}
			set
			{
				_attenCounter = value;
			}
		}

        public bool IsMacOverload
        {
            get
            {
                return _isMeterOverload;
            }
            set
            {
                _isMeterOverload = value;
            }
        }

        public bool SpanPerPointTooLargeMsgSet
		{
			get
			{
				return _spanPerPointTooLargeMsgSet;
			}
			set
			{
				_spanPerPointTooLargeMsgSet = value;
			}
		}

        public bool IsPendingFscMeterUpdate
		{
			get
			{
				return _isPendingFscMeterUpdate;
			}
			set
			{
				_isPendingFscMeterUpdate = value;
			}
		}

		public ArraySegmentEx<float>[] TraceSegmentArray
		{
			get
			{
				return _traceSegmentArray;
			}
			set
			{
				_traceSegmentArray = value;
			}
		}

		#endregion

        /// <summary>
        /// Restore all default detectors in all three sections on the EMI (now FSC) meas.
        /// </summary>
        /// <remarks> 
        /// The need to restore all defaults came about because a SCREEN CAPTURE failure was discovered while testing the fix.
        /// We discovered that a dependent detector always needed to be changed even though the master was still at its default "PK+".
        /// Because of that the SCREEN CAPTURE in the DETECTORS section would change only the trace detector to Normal and not the Meter detector.  
        /// Then the screen capture would try to set the Meter det to Normal which doesn't work because it is dependent on the trace detector. 
        /// At that time Meter can also be set to normal, but Trace and MAM then disable so you cannot set the values. 
        /// Setting the master back to PK+ enables all the dependent detectors and we can then set them all back to defaults. 
        /// </remarks>
        public void RestoreDefaultDetectors()
        {
            // Deferring resolution lets all three detector groups be re-enabled and reset before
            // any coupling rule runs, so a dependent detector is never judged against a
            // half-restored master.
            DependencyResolver.DeferResolve();
            // The meter and trace detectors are enabled before values are written, because a
            // disabled dependent detector cannot take its default value.
            DetectorCoupling.ModifyEnableState(_bargraphDet, true);
            DetectorCoupling.EnableDetectorMamMembers(_mamDetType);  //enable all MAM detector buttons
            DetectorCoupling.ModifyEnableState(_traceDetector, true);

            // Both DefaultValue and Value are set, so a later preset or screen capture and the
            // current state agree on the same detector.
            for (int i = 0; i < 3; i++)
            {
                _bargraphDet[i].DefaultValue = (Detector)DetectorCoupling.DefaultMeterDetector[i];
                _bargraphDet[i].Value = (Detector)DetectorCoupling.DefaultMeterDetector[i];
            }
                //these default values were stored in EmiMeasurementImpl.cs when the dlbehaviors were DEPENDENT
                //but should be ok now since default values still persist here apparently and the dependency was 
                //reset to being IndependentUIDynamicData only so updating would be ok.

            for (int i = 0; i < 3; i++)
            {
                // Only the MAM default is set here; its current value is left to the coupling that
                // runs when Resolve is called.
                _mamDetType[i].DefaultValue = EmiSignalListStateFactory.DEFAULT_MAM_DETECTOR[i];
            }

            for (int i = 0; i < 3; i++)
            {
                _traceDetector[i].DefaultValue = (Detector)DetectorCoupling.DefaultTraceDetector[i];
                _traceDetector[i].Value = (Detector)DetectorCoupling.DefaultTraceDetector[i];
            }

            // Resolve must follow every assignment above; calling it earlier would apply coupling
            // to a mix of old and new detectors.
            DependencyResolver.Resolve();
        }

        /// <summary>
        /// Update result trace holder point count, range start/stop, and step size. 
        /// Refreshes the std deviation and max hold amptd value.
        /// </summary>
        /// <param name="forceUpdate">If this is true, this will call SetupMacSweptParameters on the SigDisplayServer.
        /// This forces the deviation trace to refresh after restarting a suspended sweep.</param>
        public void UpdateScanTableToResultHolder(bool forceUpdate = false)
        {
            // forceUpdate bypasses the staleness check, so a resumed sweep can refresh its
            // deviation trace even when the scan table has not changed.
            if (forceUpdate || IsResultTraceHolderStale())
            {
                SetupMacParam.Instance.SetupMacSweptParameters();
                UpdateTraceX();
                UpdateResultTraceHolder();
                // Decimation groups are rebuilt over the whole X array, from index 0 to Length -
                // 1, after the X values and holder are refreshed.
                InitializeDecimatedGroupIndex(this._traceXArraySeg, 0, _traceXArraySeg.Length - 1);
            }
        }

        private bool IsResultTraceHolderStale()
        {
            // The holder is stale if the total point count, the lowest start, the highest stop or
            // any step size differs from the scan table; a null or empty range array also counts
            // as stale.
            return
                _totalRangePoints.Value != RangeUtilities.GetScanTableTotalPoints(_dataDictionary) ||
                (ResultTraceHolder.RangeStartFreq == null
                    || ResultTraceHolder.RangeStartFreq.Length == 0
                    || ResultTraceHolder.RangeStartFreq[0] != this.GetScanTableLowestFreq())
                || (ResultTraceHolder.RangeStopFreq == null
                    || ResultTraceHolder.RangeStopFreq.Length == 0
                    || ResultTraceHolder.RangeStopFreq[ResultTraceHolder.RangeStopFreq.Length - 1] != this.GetScanTableHighestFreq())
                || IsStepSizeStale();
        }


        private bool IsStepSizeStale()
        {
            // A step-size array whose length differs from the number of turned-on ranges cannot be
            // compared element by element, so it is treated as stale at once.
            if (ResultTraceHolder.RangeStepSize == null
                    || ResultTraceHolder.RangeStepSize.Length == 0
                    || ResultTraceHolder.RangeStepSize.Length != RangeUtilities.GetTurnedOnRanges(_dataDictionary).Count)
                return true;

            var rangeStep = _dataDictionary.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStep);
            // bStale here actually accumulates "all steps match": it starts true and stays true
            // only while each holder step equals its range step, and the method returns its
            // negation.
            bool bStale = true;
            int i = 0;
            // The holder step array is indexed densely by i, while the range step is indexed by
            // the range number a, so range numbers 0, 2 and 5 map to holder entries 0, 1 and 2.
            foreach (int a in RangeUtilities.GetTurnedOnRanges(_dataDictionary))
            {
                bStale = bStale && ResultTraceHolder.RangeStepSize[i] == rangeStep[a].Value;
                i++;
            }
            return !bStale;
        }

        public double GetScanTableLowestFreq()
        {
            // Ranges are scanned in index order, so this is the start of the first turned-on
            // range; -1 means no range is on.
            for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
            {
                if (_rangeState[i].Value)
                    return _rangeStart[i].Value;
            }

            return -1;
        }

        public double GetScanTableHighestFreq()
        {
            // Scanned from the last range down, so this is the stop of the highest-numbered
            // turned-on range; -1 means no range is on.
            for (int i = RangeParameterStateFactory.numberOfRanges - 1; i >= 0; i--)
            {
                if (_rangeState[i].Value)
                    return _rangeStop[i].Value;
            }

            return -1;
        }

        public void PauseScan()
        {
            // In immediate-pause mode only a flag is raised here, and the actual stop happens
            // where the flag is read.
            if (this.IsImmediatePause())
            {
                _immPauseTriggered = true;
            }
            else
            {
                Pause();
            }
        }

        public void ResumeScan()
        {
            // A stopped scan is not resumed, and in that case _isPauseTriggered is left unchanged.
            if (_isScanStopped.Value)
            {
                return;
            }

            if (this.IsImmediatePause())
            {
                var abortFreq = _traceXArraySeg[_abortIndex];
                int rangeNum = GetRangeNumber(_abortIndex, this._freqScanEngine.IndexToExecute);

                // A range aborted mid-pause gets its backed-up parameters restored, and autorange
                // is turned off before the scan restarts.
                if (_rangeHasAborted)
                {
                    _freqScanEngine.RangeParametersArray[rangeNum] = _backupRangeParam;
                    _rangeHasAborted = false;
                    _autorangeMode = AutorangeMode.Off;
                }

                // The center frequency is clamped up to the first X value before it is compared
                // with the abort frequency.
                if (_centerFreqUi.Value < _traceXArraySeg[0])     //if center freq before start abs freq, bring it up
                {
                    _centerFreqUi.Value = _traceXArraySeg[0];
                }
                // If the center lies below the abort point, resuming restarts at the bucket
                // nearest the center instead, and the decimation indexes are reset to match.
                if (_centerFreqUi.Value < abortFreq)     //if center freq not close to current abs freq we reset to index where freq nearest to center
                {
                    _abortIndex = FindBucketNumber(_centerFreqUi.Value, 0);//find the bucket close to center freq and resume from there
                    ResetDecIndexForResume(_abortIndex);
                }

                _isImmPaused = false;
                // The index offset returned here may differ from _abortIndex, so the annotation
                // uses this offset rather than _abortIndex.
                int newIndexOffset = ConfigResumeSettings(_abortIndex, 0);  //this refreshes meter to begin at _abortIndex (or _abortIndex offset for RBW<100Hz cases)
                UpdateUiAnnot(newIndexOffset, true);  //now update annotation prior to as sweep restatring may re-update annotation overriding it
                _skipInitialization = true;
                SetPausedSCPIBit(false);
                                
                // With continuous bargraph on, all meters are aborted and restarted so that
                // aborted ranges do not keep stale meter results.
                if (_bargraphCont.Value)     // refresh all meters  // if bargraph not refreshed, those aborted ranges would show incorrect result.  the magic 4ms bit is covered here
                {                                
                    AbortAndRestart(true);
                }
                else
                {
                    SignalInitiateMeas();      // Needed for the sweep detectors case; harmless for the meter detectors case.
                }
            }
            else
            {
                Resume();
            }
            // The pause request is cleared for both the immediate-pause path and the normal resume
            // path.
            _isPauseTriggered.Value = false;
        }

        /// <summary>
        /// Resets the partial decimation indexes of all traces to 0.
        /// </summary>
        public void ResetDecimationIndex()
		{
			for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
			{
				_partialDecStartIndex[i] = 0;
				_partialDecLength[i] = 0;
				_partialDecStartIndexOfNextGroup[i] = 0;
				_partialDecGroupIndex[i] = 0;
			}
		}

		public void ClearTraceData(int traceNum)
		{
			// Y data is only rebuilt when the measurement is prepared; the valid point count below
			// is updated in either case.
			if (IsPrepared)
			{
				// Array is uninitialized when the measurement is not prepared, and resizing it resets the value.
				// If resize occurs before array size is setup in MeasurementStartedEvent, update FreqList will
				// reset the array to null, and mess up the backup copy in EmiMeasurementImpl; causing confusion
				// and possibly exception down the line.
				_traceYArraySeg.Resize(_totalRangePoints.Value);
                // To be consistent with the starting value of Sweep Trace when the mchine is freshly powered up.
                for (int i = 0; i < _totalRangePoints.Value; i++)
                {
                    // -1000 is the same floor that ResetMaxHoldTime uses for detector power.
                    _traceYArraySeg[i] = -1000.0f;
                }

			    // The backing segment, the list parameter and the decimated copy are all refreshed
			    // from the same cleared Y array.
			    _traceYArraySeg.CopyTo(_traceSegmentArray[traceNum]);
				_spectrumTraceArray[traceNum].Value = ListValueUtil.GetSAListValue(_traceYArraySeg);
				DecimateIfNeeded(traceNum, _traceXArraySeg, _traceYArraySeg);
			}

			_resultTraceHolder.ValidTotalNumberOfPoints = _totalRangePoints.Value;
		    ResultDrawn = false;		
		}
        public void TurnOnGraphDirtyMarker()
        {
            _dirtyMarker.Value = true;
            // This flag stops the graph dirty marker from being cleared elsewhere.
            _dontClearGraphDirtyMarker = true;
        }
		public void TurnOnMeterDirtyMarker()
		{
			_meterDirtyMkr.Value = true;
		}
		public void ResetMaxHoldTime()
		{    
			for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
			{
				_maxDetPower[i].Value = -1000.0;
				_maxDetPowerFreq[i].Value = Double.NaN;
			}
		}
		public void CheckIfMeasUncalOrSweepRateUnavailable()
		{
			bool measUncal = false;
			bool rateUnavaible = false;
			double maxStep, calSweepTime;

            var preselStateParam = _dataDictionary.SafeGet<IBooleanParameter>("EMIPreselectorState");
            var portParam = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.RangeInput);
            var external = _dataDictionary.SafeGet<MixerSetup>("MixerSetup"); //"Mixer Setup"
            // One sweep-time rule instance is reused for every range and trace checked below.
            var calc = new SweepTimeRule(_prf, default(Utils.DataSource.LocationType), false);

			// Only swept scans can be uncalibrated or too fast; any other scan type clears both
			// flags.
			if ((_scanType.Value as ScanType?) == ScanType.Swept)
			{
				for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
				{
					if (_rangeState[i].Value)
					{
						calSweepTime = 0;
						for (int j = 0; j < FreqScanMeasurement.TRACE_NUM; j++) //trace updates
						{
							if (_traceUpdate[j].Value)
							{
                                // Span, RBW, a VBW of 10 x RBW, the point count and the trace's
                                // detector give the sweep time; the worst case over all traces
                                // updating is kept.
                                double sweepTime = calc.CalcSweptAcqSweepTime(_rangeStart[i].Value, _rangeStop[i].Value,
                                    _rangeRbwx[i].Value, _rangeRbwx[i].Value * 10, _rangeScanPoints[i].Value,
                                    _traceDetector[j].Value, SwpTimeAutoRule.Auto, GateMethod.Video, false, 0, GateControl.Off,
                                    LOMode.Analog, preselStateParam.Value, (RFPreselBandLock)this._rfPreselBandLock.Value,
                                    (RFSignalInput)this._rfSignalInput.Value, (RfInputPort)portParam[i].Value, external, true);

								calSweepTime= Math.Max(calSweepTime, sweepTime);
							}
						}
						// maxStep is the step size at the maximum point count; for example, a 30
						// MHz span with a maximum of 10000 points gives 3 kHz.
						maxStep = (_rangeStop[i].Value - _rangeStart[i].Value) / _rangeScanPoints[i].MaxValue;

						// In auto scan-time mode, a required time above the allowed maximum makes
						// the rate unavailable, and the range loop stops.
						if (_rangeScanTimeMode[i].Value && calSweepTime > _rangeScanTime[i].MaxValue)
						{
							rateUnavaible = true;
							break;
						}
						else if ((!_rangeScanTimeMode[i].Value && _rangeScanTime[i].Value < calSweepTime) 
							|| _rangeStepSize[i].Value < maxStep) 
						{
							measUncal = true;
						}

					}// if (bRangeOn)
				}// for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)

				// Sweep-rate-unavailable takes priority, and the two flags are never set together.
				if (rateUnavaible)
				{
					ClearMeasUncal();
					SetSweepRateUnavailable();
				}
				else
				{
					ClearSweepRateUnavailable();
                    if (measUncal)
					    SetMeasUncal();
                    else
					    ClearMeasUncal();
				}
			}
			else
			{
				ClearSweepRateUnavailable();
				ClearMeasUncal();
			}	
		}


        public bool QueryContinuousModeChange(int suffix)
        {
            // Suffix 1 refers to the bargraph (meter) continuous state; any other suffix refers to
            // the scan.
            if (suffix == 1)
                return _bargraphCont.Value;
            else
                return _scanCont.Value;
        }
        public void HandleContinuousModeChange(Boolean state, int suffix)
        {
            // In bargraph view both suffixes are honored; in scan view only suffix 2 changes
            // anything.
            if ((ViewMode)_viewMode.Value == ViewMode.Bargraph)
            {
                if (suffix == 1)
                {
                    _bargraphCont.Value = state;
                   
                }
                else
                {
                    // A restart is requested only when the continuous state actually changes.
                    if (_scanCont.Value != state)
                    {
                        this.SweepControlStateFactory.AbortAndRestartBySCPI = true;
                    }
                    _scanCont.Value = state;

                    // In parallel sequence, changing scan continuity also triggers the sequence by
                    // start.
                    if (((ScanSequence)_scanSequence.Value) == ScanSequence.Parallel)
                    {
                        _seqTriggerByStart.Value = true;
                    }
                }
            }
            else if (suffix == 2)
            {
                if (_scanCont.Value != state)
                {
                    this.SweepControlStateFactory.AbortAndRestartBySCPI = true;
                }

                _scanCont.Value = state;
            }
        }
        public void ResetWaitMeasExit()
        {
            _waitMeasExit.Reset();
        }
        public void HandleInitImmediateScpi(int suffix)
        {
            // INIT for the meter only restarts in bargraph view; in scan view it reports that a
            // measurement is running.
            if ((suffix == 1) && ((ViewMode)this._viewMode.Value == ViewMode.Bargraph))
            {
                _meterWaitMeasExit.Reset();
                TurnOnMeterDirtyMarker();
                AbortAndRestart(true);
            }
            else if ((suffix == 1) && ((ViewMode)this._viewMode.Value == ViewMode.Scan))
            {
            _messageService.PostErrorMsg(ScpiStatusNumber.EXEC_MEASUREMENT_RUNNING, _resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
            else if (suffix == 2)
            {
                AmpcorGroupUtil.CloseBreakMessage(this.DataDictionary,false,true); //closes prompt and removes images / tones

                //No matter what, this will most likely update the titlebar and should be done properly from trace and meter to update attenuation text 
                _seqTriggerByStart.Value = true; //this was set to true to avoid noise floor extrapolation before as well.
                this.SweepControlStateFactory.AbortAndRestartBySCPI = true;
                this.SweepControlStateFactory.DoAbortAndRestart(false);
            }
        }

        public void HandleAbortScpi()
        {
            bool wasBreakPromptActive = AmpcorGroupUtil.CloseBreakMessage(DataDictionary,false,true);
            // A direct Abort is used only in bargraph view and when there is no immediate pause;
            // otherwise the result task and sweep are aborted by hand.
            if ((((ViewMode)_viewMode.Value == ViewMode.Bargraph)) && (!_isImmPaused))
            {
                Abort();
            }
            else
            {//Stand-alone result task would never be cancelled since it has a looping mechanism and requires a go-stop trigger. 
                // When a break prompt was open, the abort only closes the prompt.
                if (!wasBreakPromptActive)
                {//need to abort sweep manually here since scan table is aborted as well (case: freq scan table with step fscan enabled) and Abort() dial would realize this request
                    _resultStateFactory.AbortResultTask(); 
                    _sweepControlFactory.DoAbortRestartUI(doTracesReset: true);//1st bool is to do graphic trace reset
                }
            }
        }

        public void HandlePauseScpi()
        {
            _isPauseTriggered.Value = true;
        }

        public void HandleResumeScpi()
        {
            bool wasBreakPromptActive = AmpcorGroupUtil.CloseBreakMessage(DataDictionary,true, true);
            // An open break prompt absorbs the resume, so the sweep is resumed only when no prompt
            // was shown.
            if (!wasBreakPromptActive) //if view is in meter mode and clicking resume button (with image warning prompt) than just hide prompt
            {
                this.SweepControlStateFactory.DoPauseResume(false);
            }
        }


        public void SingleMeas()
        {
            _scanCont.Value = false;
        }

        public void ContMeas()
        {
            _scanCont.Value = true;
        }

        public ListValue UpdateMeasReadFetchData(int index)
        {
            _unit.Value = _yAxisUnit.Value;
            if (index == 1)
            {
                SAListParameter<int> Sigtrace = _dataDictionary.SafeGet<SAListParameter<int>>("Signal List Trace");
                SAListParameter<double> det1 = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Det1 Amptd");
                SAListParameter<double> det2 = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Det2 Amptd");
                SAListParameter<double> det3 = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Det3 Amptd");
                SAListParameter<bool> unit = _dataDictionary.SafeGet<SAListParameter<bool>>("Signal List Det Amptd Use Antenna Unit");
                SAListParameter<double> delta1 = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Det1 Delta");
                SAListParameter<double> delta2 = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Det2 Delta");
                SAListParameter<double> delta3 = _dataDictionary.SafeGet<SAListParameter<double>>("Signal List Det3 Delta");
                var lastAntennaUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Last Antenna Y Axis Unit");
                var lastNoAntennaUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Last Non-Antenna Y Axis Unit");
                // Layout: the signal count, then 9 values per signal (index, trace, frequency,
                // three detector amplitudes, three limit deltas); for example, 3 signals give 28
                // values.
                double[] measReadFetch = new double[(1 + 9 * (_numberOfSignal.Value))];
                measReadFetch[0] = _numberOfSignal.Value;
                for (int intcount = 0; intcount < _numberOfSignal.Value; intcount++)
                {
                    measReadFetch[9 * intcount + 1] = intcount + 1;
                    // Trace numbers are stored zero-based and reported one-based.
                    measReadFetch[9 * intcount + 2] = Sigtrace.Value[intcount] + 1;
                    measReadFetch[9 * intcount + 3] = _freqList.Value[intcount];
                    // The last antenna or non-antenna unit is chosen per signal, and
                    // that unit is used for the limit deltas of this signal.
                    IAmplitudeUnitParameter signalUnit;
                    if (unit.Value[intcount])
                    {
                        signalUnit = lastAntennaUnit;
                    }
                    else
                    {
                        signalUnit = lastNoAntennaUnit;
                    }
                    measReadFetch[9 * intcount + 4] = YAxisConversion.ConvertFromDbm(det1.Value[intcount], this._yAxisUnit, this._impedance);
                    measReadFetch[9 * intcount + 5] = YAxisConversion.ConvertFromDbm(det2.Value[intcount], this._yAxisUnit, this._impedance);
                    measReadFetch[9 * intcount + 6] = YAxisConversion.ConvertFromDbm(det3.Value[intcount], this._yAxisUnit, this._impedance);
                    measReadFetch[9 * intcount + 7] = GetLimitDelta(delta1.Value[intcount], signalUnit);
                    measReadFetch[9 * intcount + 8] = GetLimitDelta(delta2.Value[intcount], signalUnit);
                    measReadFetch[9 * intcount + 9] = GetLimitDelta(delta3.Value[intcount], signalUnit);
                }
                return new ListValue(measReadFetch);
            }
            else if (index == 2)
            {
                ListValue FreqScanTrace1 = _spectrumTraceArray[0].Value;
                // Trace fetches interleave X and Y, so N points give 2N values; Y is converted
                // from dBm to the current Y-axis unit.
                double[] measReadFetch = new double[FreqScanTrace1.Length * 2];
                for (int intcount = 0; intcount < FreqScanTrace1.Length; intcount++)
                {
                    measReadFetch[2 * intcount] = _traceX.Value[intcount];
                    measReadFetch[2 * intcount + 1] = YAxisConversion.ConvertFromDbm((float)FreqScanTrace1[intcount], this._yAxisUnit, this._impedance);
                }
                return new ListValue(measReadFetch);
            }
            else if (index == 3)
            {
                ListValue FreqScanTrace2 = _spectrumTraceArray[1].Value;
                double[] measReadFetch = new double[FreqScanTrace2.Length * 2];
                for (int intcount = 0; intcount < FreqScanTrace2.Length; intcount++)
                {
                    measReadFetch[2 * intcount] = _traceX.Value[intcount];
                    measReadFetch[2 * intcount + 1] = YAxisConversion.ConvertFromDbm((float)FreqScanTrace2[intcount], this._yAxisUnit, this._impedance);
                }
                return new ListValue(measReadFetch);
            }
            else if (index == 4)
            {
                ListValue FreqScanTrace3 = _spectrumTraceArray[2].Value;
                double[] measReadFetch = new double[FreqScanTrace3.Length * 2];
                for (int intcount = 0; intcount < FreqScanTrace3.Length; intcount++)
                {
                    measReadFetch[2 * intcount] = _traceX.Value[intcount];
                    measReadFetch[2 * intcount + 1] = YAxisConversion.ConvertFromDbm((float)FreqScanTrace3[intcount], this._yAxisUnit, this._impedance);
                }
                return new ListValue(measReadFetch);
            }
            // Indexes other than 1 to 4 return null.
            return null;
        }
		public void DisableSkipInitiate()
		{
			_measSM.SkipInitiate = false;
		}
		public void SkipInitiate()
		{
			_measSM.SkipInitiate = true;
		}
		public void SignalInitiateMeas()
		{
		    SignalMeasControlEv(MeasControlEv.Meas_Init);
		}

		/// <summary>
		/// Takes care of things that cannot be caught by properties bindings and persistence xml file.
		/// </summary>
		public void PostPreset()
		{
			ISAResourceManagerFactory saResMgrFactory;

            // After preset, the log-percent, PPM auto-step, scan-point and scan-time controls are
            // disabled for every range.
            for (int i = 0; i < BriroDor.Measurements.FrequencyScan.RangeParameterStateFactory.numberOfRanges; i++)
			{

				_rangeLogPercent[i].Enabled = false;
				_rangeAutoStepMode[i].GetEnumMemberInfo(RangeAutoStepMode.PPM).Enabled = false;
                _rangeScanPoints[i].Enabled = false;
                _rangeScanPointsMode[i].Enabled = false;
                _rangeScanTime[i].Enabled = false;
                _rangeScanTimeMode[i].Enabled = false;
            }


			_isScanStopped.Value = true;
			_isFMStopped.Value = true;
			_isRemeasStopped.Value = true;
			_mamWindow.Value = false;
			
			_signalListDataHandler.TraceRescan();
            InitializeDefaultResultArray();
			
			// The holder point counts are reset to a fixed 16167 until the scan table is applied
			// again.
			_resultTraceHolder.ValidTotalNumberOfPoints = DEFAULT_POINT;
			_resultTraceHolder.TotalNumberOfPoints = DEFAULT_POINT;
			_resultTraceHolder.TraceState = null;

			ResultDrawn = false;

            for (int i = 0; i < BriroDor.Measurements.FrequencyScan.RangeParameterStateFactory.numberOfRanges; i++)
			{
				// Range start defaults come from a static array and stop defaults from the factory
				// instance.
				_rangeStart[i].Value = BriroDor.Measurements.FrequencyScan.RangeParameterStateFactory.DefaultRangeStartFrequencyArray[i];
				_rangeStop[i].Value = this._rangeParameterStateFactory.DefaultRangeStopFrequencyArray[i];
			}

			saResMgrFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			// The resource manager is fetched again here because error messages such as the
			// running-measurement message read _resources.
			_resources = saResMgrFactory.GetResourceManager("EMIReceiver");

			_resetNoOverCounter = true;
			IBooleanParameter ecm = _dataDictionary.SafeGet<IBooleanParameter>("Emi Couple Meters To Selected Signal");
			IIntParameter selsig = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
			IBooleanParameter sfm = _dataDictionary.SafeGet<IBooleanParameter>("Selected Freq Match Meters");
			// Meters are recoupled to the selected signal only when signals exist; Selected Signal
			// is one-based, hence the -1.
			if (this._numberOfSignal.Value != 0 && ecm.Value)
			{
				_centerFreqUi.Value = this._freqList.Value[selsig.Value-1];
				sfm.Value = true;
			}

			AmpcorGroupUtil.CloseBreakMessage(DataDictionary,false,true); //closes prompt and removes images / tones

		}
    }
}
