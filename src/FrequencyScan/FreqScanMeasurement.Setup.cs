using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.StateMachine;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;
using MeasStateMachine = BriroDor.StateMachine.MeasStateMachine;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Summary description for FreqScanMeasurement.
    /// handles the meter, bar graph, freq scan, and zero span display of the signal analyzer
    /// </summary>
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        /// <summary>
        /// This handles the calculations and setting up the MAC parameters
        /// </summary> 
        protected override void OnSetup()
        {
            lock(_stateLock)
            {
                if (_immPauseTriggered)
                {
                    // This runs inside the state lock, so the pause or resume is applied before
                    // any engine parameter below is reset.
                    DoImmPauseResume(_isImmPaused);     // stop here if we are in the imm pause state
                }

                // These scan flags are reset on every setup, whichever view mode is active.
                _slowScan           = false;
                _triggerNmrReadySum = true;
                _scanOverload       = false;

                if((ViewMode)_viewMode.Value == ViewMode.NormalView)
                {
                    _measSM.AverageState = false;
                    _prevNumValidBucket  = 0;

                    // reset overload flag and counter
                    _isMeterOverload     = false;
                    // Overload status bits are cleared before a new meter run, so a status left
                    // from the previous run is not reported again.
                    ClearScanStatusBits();
                    // The no-overload counter keeps its value across setups unless a reset was
                    // requested, so the count can carry over successive runs.
                    if (_resetNoOverCounter)
                    {
                        _noOverloadCounter = 0;
                    }

                    //Calculate the maximum # of rounds to wait for waiting overload status
                    if (_measTime.Value < 0.1)
                    {
                        _overloadWaitRound = 20;
                        // In continuous bar graph mode the autorange-up peak wait is longer: 20
                        // rounds for short measurement times and 10 otherwise. Single mode always
                        // waits 1 round.
                        _autorangeUpPeakWaitRound = _bargraphCont.Value ? 20 : 1;
                    }
                    else if (_measTime.Value > 5)
                    {
                        _overloadWaitRound = 1;
                        _autorangeUpPeakWaitRound = _bargraphCont.Value ? 10 : 1;
                    }
                    else
                    {
                        // Integer division by the measurement time, floored at 3 rounds. For
                        // example, 0.5 s gives 3/0.5 = 6 rounds, while 2 s gives 1.5, which is
                        // truncated to 1 and then raised to the floor of 3. Together with the
                        // branches above, the wait count falls from 20 below 0.1 s to 1 above 5 s.
                        _overloadWaitRound = (int)(3 / _measTime.Value) > 3 ? (int)(3 / _measTime.Value) : 3;
                        _autorangeUpPeakWaitRound = _bargraphCont.Value ? 10 : 1;
                    }
                    // Without T2 the frequency scan engine drives the meters. With T2 the MonSpec
                    // engine is set up in its place.
                    if (!_isT2Enabled)
                    {
                        _freqScanEngine.ScanMode = FreqScan.ScanType.ZeroSpanScan;     // need this set even for Bar Graph (meters) and MAM/CW/RF preselector engines
                        _freqScanEngine.Span = 0;  // used in Spectrum to determine max possible rbw, useless in MAC
                        _freqScanEngine.CenterFrequency = _centFreq.Value;
                        _freqScanEngine.MechanicalAttenuation = _atten.Value;

                        SetSweepTimeAndPt();
                        // Only when initial settling is off and the measurement time is over 0.1 s
                        // is this short unsettled acquisition set, with sweep time 1 and 10
                        // points. The flag below marks that the next acquisition is an unsettled
                        // one.
                        if (!_emiDetInitialSettlingMode && _measTime.Value > 0.1)
                        {
                            //On short meas time, it could do the additional SweepTimeAndPt() with unsettled IQ configuration
                            //And it causes the trace decimation happen, by the twice of #points increasing.
                            _freqScanEngine.SweepTime = 1;
                            _freqScanEngine.DataAmount = 10;
                            _isUnsettlingAcq = true;
                        }

                        //VVV  - these provide the frequency domain filter (except the 300kHz EMC filter)
                        _freqScanEngine.UncompensatedRBW = _rbw.Value;
                        _freqScanEngine.EmcStandard = (BriroDor.Types.EmcStandard)(_emcStandard.Value);
                        // A change in the RBW multiplier value since the last setup forces the EMI
                        // detectors back into initial settling mode. This must be checked before
                        // _prevRbwx is updated further down.
                        if (_prevRbwx != _rbwx.Value)
                        {
                            _emiDetInitialSettlingMode = true;
                        }
                        _freqScanEngine.ResolutionBW = _rbwx.Value;     // This is used to compute the actual bandwidth of the CISPR analog detectors
                        _freqScanEngine.ResolutionBWType = "Gaussian";  // "Flattop7" also acceptable

                        // The detector map must be calculated before it is read, because
                        // _numDetectors and _detectors are used right after it.
                        CalculateDetectorMap();

                        // At least one simultaneous trace is always requested, even when no
                        // detector is counted.
                        _freqScanEngine.SimultaneousTraces = _numDetectors < 1 ? 1 : _numDetectors;
                        _freqScanEngine.DetectorMode = SetDetectorType(_detectors[0]);    //always active
                        _freqScanEngine.Detector2Mode = SetDetectorType(_detectors[1]);    //always active
                        _freqScanEngine.Detector3Mode = SetDetectorType(_detectors[2]);    //always active

                        // Each meter result is seeded with the extreme value on the opposite side:
                        // 999 for Peak detectors and -999 for all others. This way the first real
                        // reading replaces it, whatever comparison is applied.
                        for (int indexSetResult = 0; indexSetResult < DETECTOR_NUM; indexSetResult++)
                        {
                            if (_bargraphDet[indexSetResult].Value == Detector.Peak)
                            {
                                _finalMeterResult[indexSetResult] = 999;
                            }
                            else
                            {
                                _finalMeterResult[indexSetResult] = -999;
                            }
                        }

                        //note: some of these might be meaningless in zero span - they are for spectrum display
                        _freqScanEngine.VideoBW = 10 * _rbwx.Value;  // Used to calculate zero span display bandwidth
                        _freqScanEngine.VideoBW2 = 10 * _rbwx.Value;  // Used to calculate zero span display bandwidth
                        _freqScanEngine.VideoBW3 = 10 * _rbwx.Value;  // Used to calculate zero span display bandwidth
                        _freqScanEngine.VbwAvgType = AverageType.Noise;
                        _freqScanEngine.VbwAvgType2 = AverageType.Noise;
                        _freqScanEngine.VbwAvgType3 = AverageType.Noise;
                        _freqScanEngine.PreSelectorOffset = _preselAdjust.Value;

                        if (_phNoiseOpt != null)
                        {
                            _freqScanEngine.PhaseNoiseOpt = _phNoiseOpt.Value;
                        }

                        // RPG processing is only flagged when the knob started the change and the
                        // detectors are not re-settling. IsRPGInitiated is cleared later in this
                        // normal-view branch.
                        if (IsRPGInitiated&&!_emiDetInitialSettlingMode)
                        {
                            _isProcessingRPG = true;
                        }
                        _freqScanEngine.EMIDetInitialSettlingMode = _emiDetInitialSettlingMode;

                        // The current RBW multiplier is stored so the next setup can detect a
                        // change.
                        _prevRbwx = _rbwx.Value;

                        _freqScanEngine.PreAmpMode = EnumMappingUtils.SetPreampMode(_preampState.Value, (PreampBand)_preampBand.Value);
                        _freqScanEngine.SetupOnly = _setupOnly.Value;

                        // Trigger and MAC parameters must be set before the setup assistant runs
                        // and before the engine Setup call.
                        TriggerUtils.SetMacParameters(_freqScanEngine, DataDictionary, _peakPowerHolder);

                        _setupAssistant.Run();
                        _freqScanEngine.Setup();
                        SetupAnalogDemod();
                    }
                    else
                    {
                        _monSpecEngine.CenterFrequency = _centFreq.Value;
                        _monSpecEngine.MechanicalAttenuation = _atten.Value;
                        // MonSpec Sweep Time is initially set to a #define value.
                        // However, because the detectors require time to charge and discharge to correctly measure peak, average and rms,
                        // the sweep time MUST be set to the Measurement Time specified by the user.
                        _monSpecEngine.SweepTime = DataDictionary.SafeGet<ITimeParameter>(BriroDor.Names.MeasTime).Value;
                        _monSpecEngine.MeasurementContinuousMode = _bargraphCont.Value;

                        //VVV  - these provide the frequency domain filter (except the 300kHz EMC filter)
                        _monSpecEngine.UncompensatedRBW = _rbw.Value;
                        _monSpecEngine.EmcStandard = (BriroDor.Types.EmcStandard)(_emcStandard.Value);
                        _monSpecEngine.ResolutionBWType = "Gaussian";  // "Flattop7" also acceptable
                        // The detector count must be calculated before span and RBW are chosen,
                        // and before the detector indexes are read below.
                        CalculateNumDetectors();
                        _monSpecEngine.ResolutionBW = _rbw.Value;     // This is used to compute the actual bandwidth of the CISPR analog detectors
                        //Flexible mode changes don't seem to work if you change span within sweep to be above/below the flex threshold

                        //should reduce amount of span forcing in MonSpec setupassistant
                        SetSpanAndSpectrumRbw();

                        //multiple traces can get confusing in conjunction with emc detectors system and the 8 pole filter
                        //CISPR mode but conditionals can still control the EMI detectors since EMC standard is defined even in 89601b mode
                        _monSpecEngine.SimultaneousTraces = 2;

                        //This will be overridden in setup assistant with count of enabled detectors
                        _monSpecEngine.NumDetectors = 0;

                        // A repeat count of 1 gives a single measurement. A count of -1 repeats
                        // without limit in continuous mode.
                        if (!_bargraphCont.Value)
                        {
                            _monSpecEngine.MeasRepeatCount = 1;
                        }
                        else
                        {
                            // It will speed up the settling time if using infinite measurement.
                            // The measurement time was set to 500 ms at least previously,
                            // and will be back.
                            _monSpecEngine.MeasRepeatCount = -1;
                        }

                        // temporary engine for measurement filter testing
                        _monSpecEngine.RFPresel_FilterTuningFrequency = _monSpecEngine.CenterFrequency;
                        // The preselector band lock is derived from the same center frequency that
                        // the filter is tuned to.
                        _monSpecEngine.RFPresel_BandLock = FftBucketProviderEmcTime.GetBandLock(_monSpecEngine.CenterFrequency);

                        _monSpecEngine.UsePrefilter = true;

                        //Toggle dtectors on or off.
                        for (int i = 0; i < DETECTOR_NUM; i++)
                        {
                            // The count starts from 0, set above, and adds one for each enabled
                            // bar graph detector.
                            if (_bargraphState[i].Value)
                            {
                                _monSpecEngine.NumDetectors++;
                            }
                        }

                        // When every detector is off, one detector is still kept so the engine has
                        // something to run.
                        if (_monSpecEngine.NumDetectors < 1)
                        {
                            _monSpecEngine.NumDetectors = 1;
                        }

                        // _activeDetectorIdx maps engine detector slots to bar graph detector
                        // indexes, so the order of the slots follows the enabled detectors.
                        _monSpecEngine.DetectorMode = SetDetectorType(_bargraphDet[_activeDetectorIdx[0]].Value);    //set to indivdual and overidden to all peak
                        _monSpecEngine.Detector2Mode = SetDetectorType(_bargraphDet[_activeDetectorIdx[1]].Value);    //set to indivdual and overidden to all peak
                        _monSpecEngine.Detector3Mode = SetDetectorType(_bargraphDet[_activeDetectorIdx[2]].Value);    //set to indivdual and overidden to all peak; this will lead to an LO step

                        //note: some of these might be meaningless in zero span - they are for spectrum display
                        _monSpecEngine.VideoBW = 10 * _rbwx.Value;  // Used to calculate zero span display bandwidth
                        _monSpecEngine.VideoBW2 = 10 * _rbwx.Value;  // Used to calculate zero span display bandwidth
                        _monSpecEngine.VideoBW3 = 10 * _rbwx.Value;  // Used to calculate zero span display bandwidth
                        _monSpecEngine.VbwAvgType = AverageType.Noise;
                        _monSpecEngine.VbwAvgType2 = AverageType.Noise;
                        _monSpecEngine.VbwAvgType3 = AverageType.Noise;


                        _monSpecEngine.PreSelectorOffset = _preselAdjust.Value;

                        if (_phNoiseOpt != null)
                        {
                            _monSpecEngine.PhaseNoiseOpt = _phNoiseOpt.Value;
                        }

                        _monSpecEngine.PreAmpMode = EnumMappingUtils.SetPreampMode(_preampState.Value, (PreampBand)_preampBand.Value);
                        _monSpecEngine.SetupOnly = _setupOnly.Value;

                        TriggerUtils.SetMacParameters(_monSpecEngine, DataDictionary, _peakPowerHolder);
                        SetupAnalogDemod();

                        // The AM demod type needs the raw video on analog out. Every other type
                        // uses baseband output.
                        if ((DemodType)_demodType.Value == DemodType.AnalogAM) // Need RAW data for AM DemodType
                            _monSpecEngine.SAInputOutputs.AnalogOut = AnalogOutMode.RawVideo;
                        else
                            _monSpecEngine.SAInputOutputs.AnalogOut = AnalogOutMode.BasebandOutput;

                        // This overrides the phase noise option assigned just above, so T2 meters
                        // always use option 2 whatever the user selected.
                        _monSpecEngine.PhaseNoiseOpt = 2; // force low phase noise for better T2 meter measurement accuracy
      
                        // check if Noise Corrections is enabled before setting NoiseCorrections 
                        if (DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections") != null)
                        {
                            // The parameter is read again after the null check, and only the On
                            // state enables noise corrections.
                            _monSpecEngine.NoiseCorrections = DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections").Value.Equals(OnOffValue.On);
                        }

                        _setupAssistantMonSpec.Run();
                        _monSpecEngine.Setup();
                    }

                    // done accessing RPG params
                    IsRPGInitiated = false;
                }
                else//use agilent zero span
                {
                    //Get the MEM parameters and process only GPSA parameters sent by the MEM
                    DoAutorange(_autorangeMode);
                    // In the scan view, setup first runs autorange and clears the ADC and
                    // preselector over-range status bits.
                    _firstTimeMeters = true;
                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.ADCOverRange);
                    _messageService.ClearStatusBit(StatusQuestionableIntegrity.RFPreselectorOverRange);
                    _dontClearGraphDirtyMarker = false;  // reset
                    _dataDictionary.SafeGet<IBooleanParameter>("Continuous Mode").Value = _scanCont.Value;

                    // When initialization is skipped, the average count from the abort is restored
                    // and all range, abort and trace state is left as it is.
                    if (_skipInitialization)
                    {
                        //Reset the average counter to zero on the next SafeExecute call for all traces
                        _measSM.AverageCounter = _averageCountAtAbort;
                    }
                    else
                    {
                        //Turns average back on to 0 (which is /5)
                        _measSM.AverageState = true;
                        // The block below resets every range, abort and averaging index, so the
                        // scan restarts from range 0.
                        _avgCounterSurpassed = false;

                        //Helper for the top level state to tell it that averaging is just starting over
                        _destIndex = 0;

                        //Sets abort index to zero, so we don't run the complete range we aborted on,
                        //just the valid measured ranges
                        _abortIndex = 0;

                        _rangeCounter.Value = 0;
                        //This index is for freqScan state.
                        _prevIndexExecute = -1;

                        _scanHasAborted = false;
                        _rangeHasAborted = false;
                        _averageCountAtAbort = 0;
                        // MaxValue ensures the first frequency compared by autorange never matches
                        // the last one.
                        _lastAutorngFreq = double.MaxValue;
                        _measSM.AverageCounter = 0;
                        _immPauseTriggered = false;
                        _isImmPaused = false;

                        //Initializes to zero so current autorange freq comparison will
                        //be valid
                        _autorangeMode = AutorangeMode.None;

                        // The minimum-attenuation tracker starts at MaxValue, so the first range
                        // always lowers it.
                        _scanAttenMin.Value = double.MaxValue;

                        //Set the number of ranges that describes the current
                        //sweep parameters

                        _freqScanEngine.PercentOverlap = (int)(TimeDomainScanType)_tdsScanType.Value == (int)TimeDomainScanType.FullBandwidth ? 87.5 : 66;

                        //Set scan step time (dwell time) control
                        _freqScanEngine.StepTimeControl = (BriroDor.Types.StepTimeControl)_stepTimeControl.Value;

                        // The totals and the range array are taken from the same _macParam
                        // snapshot, so the engine and the local copies agree.
                        _totalRangePoints.Value = _macParam.TotalPoints;
                        _totalRangeTime.Value = _macParam.TotalRangeTime;
                        _rangeNumber.Value = _macParam.RangeNumber;

                        _freqScanEngine.RangeParametersArray = _macParam.RangeParameterArray;
                        _acgRangeParamsArray = _macParam.AmpCorGroupRangeParamsArray;

                        _rangeParamsArray = _macParam.RangeParameterArray;

                        _freqScanEngine.EmcStandard = (EmcStandard)_emcStandard.Value;
                        _freqScanEngine.PreSelectorOffset = _preselAdjust.Value;
                        _freqScanEngine.IndexToExecute = 0;

                        if (_phNoiseOpt != null)
                        {
                            _freqScanEngine.PhaseNoiseOpt = _phNoiseOpt.Value;
                        }

                        TriggerUtils.SetMacParameters(_freqScanEngine, DataDictionary, _peakPowerHolder);

                        // The trace X axis and result holder must be updated before the decimation
                        // reset and the trace reset, which depend on the new point count.
                        UpdateTraceX();
                        UpdateResultTraceHolder();
                        ResetDecimationIndex();

                        // A pending skip of the trace reset is used once: the last averaging
                        // number is restored and the flag is cleared.
                        if (_skipTraceReset)
                        {
                            _measSM.AverageCounter = _lastAveragingNumber;
                            _skipTraceReset = false;
                        }
                        else
                        {
                            DoTraceReset();
                        }

                        SetMacRfPreselParams();
                    }
                    // The scan mode is applied on both paths, whether or not initialization was
                    // skipped.
                    _freqScanEngine.ScanMode = MapScanMode((ScanType)_scanType.Value);
                    _skipInitialization = false;
                    _setupAssistant.Run();
                    _freqScanEngine.Setup();

                    // The ampcor handler is copied to the result holder only after engine Setup.
                    _freqScanEngine.AmpcorHandler.SetTo(_resultTraceHolder.AmpcorHandler);
                }

                // SetupOnly applies to a single setup pass, so it is cleared on every exit from
                // the lock.
                _setupOnly.Value = false;
            }
        }

        /// <summary>
        /// RBW, VBW Multiplier RPG setting
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            SetupExtGainStepRpgProviders("YScalePerDiv");  // Using Y ScalePerDiv to make extGain change as 10dB/20dB/... per stepped
        }

        /// <summary>
        /// Overridden to add code that sets the state based on the new parameters.
        /// Is typically called when the user changes a measurement parameter using the softkeys or GPSActiveX.
        /// </summary>
        public override void PrepareResources()
        {
            // The alignment handler is attached here and detached in ReleaseResources. The two
            // calls must stay paired, or the handler is registered more than once.
            base.PrepareResources();

            // Add alignment event
            var alignService = InstrumentServiceProvider.GetService<IAlignmentService>();
            alignService.AlignmentRequestEnqueued += AlignService_AlignmentRequestEnqueued;

            // Resizing traceSegmentArray
            for (int i = 0; i < TRACE_NUM; i++)
            {
                // All working segments are emptied first, so nothing from a previous activation
                // survives into this one.
                _traceSegmentArray[i].Resize(0);
                _previousTraceSegmentArray[i].Resize(0);
                _avgTraceSegmentArray[i].Resize(0);
                _tempTraceSegmentArray[i].Resize(0);
            }
            _traceXArraySeg.Resize(0);
            _traceYArraySeg.Resize(0);
            _srcArraySeg.Resize(0);
            _destArraySeg.Resize(0);

            // Setting SAListValue of trace to undo resizing
            _traceX.Value = ListValueUtil.GetSAListValue(_traceXArraySeg);
            for (int i = 0; i < TRACE_NUM; i++)
            {
                _spectrumTraceArray[i].Value = ListValueUtil.GetSAListValue(_traceYArraySeg);
            }

            // Retrieve previous results
            var fscPrevApp = ParentApplication as IEMIReceiverApp;
            // After a release the saved trace data is restored. Without a release the default
            // result arrays are built.
            if (_releaseResources)
            {
                // Release resources retrieving measurement results
                if (fscPrevApp.FSCTraceDataValid)
                {
                    // Only three traces are restored. This matches the three traces saved in
                    // ReleaseResources.
                    fscPrevApp.TraceXData.CopyTo(_traceXArraySeg);
                    _traceX.Value = ListValueUtil.GetSAListValue(_traceXArraySeg);

                    for (int i = 0; i < 3; i++)
                    {
                        fscPrevApp.TraceData[i].CopyTo(_traceSegmentArray[i]);
                        _spectrumTraceArray[i].Value = ListValueUtil.GetSAListValue(_traceSegmentArray[i]);
                        DecimateIfNeeded(i, _traceXArraySeg, _traceSegmentArray[i]);
                    }

                    // Fire the Results changed event
                    _resultTraceHolder.ValidTotalNumberOfPoints = _traceX.Value.Length;
                    // The valid point count must be set before ResultsChanged is raised, so
                    // listeners see the restored length.
                    EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);
                }
                else
                {
                    // When no valid saved data exists, the trace state is cleared and the signal
                    // list asks for a rescan.
                    _resultTraceHolder.TraceState = null;
                    _signalListDataHandler.TraceRescan();
                }
            }
            else
            {
                // No previous result - restart
                InitializeDefaultResultArray();
            }

            // Mark trace data valid
            fscPrevApp.FSCTraceDataValid = true;

            _freqScanEngine.Enabled = true;
            // The MonSpec engine is enabled only with T2. The other engines are always enabled.
            if (_isT2Enabled)
            {
                _monSpecEngine.Enabled = true;
            }
            _mamEngine.Enabled = true;

            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Releases resources in use. 
        /// Called when measurement is deselected.
        /// Release resources also called when NREADY Param value is TRUE.
        /// </summary>
        public override void ReleaseResources()
        {
            // Remove alignment event
            var alignService = InstrumentServiceProvider.GetService<IAlignmentService>();
            alignService.AlignmentRequestEnqueued -= AlignService_AlignmentRequestEnqueued;

            var fscPrevApp = ParentApplication as IEMIReceiverApp;
            // The traces are saved into the application before base release and before the
            // segments are resized to 0 below, because that resize discards the data.
            if (fscPrevApp.FSCTraceDataValid)
            {
                for (int i = 0; i < 3; i++) // spectrumTraceArray has data for the traces
                {
                    _spectrumTraceArray[i].Value = ListValueUtil.GetSAListValue(_traceSegmentArray[i]);
                    // New arrays sized to the current length are created on each save, so the
                    // saved copy does not share storage with the segments that are emptied next.
                    fscPrevApp.TraceData[i] = new SpannedArray<float>(_spectrumTraceArray[i].Value.Length);
                    ListValueUtil.Copy(_spectrumTraceArray[i].Value, ref fscPrevApp.TraceData[i]);
                }
                fscPrevApp.TraceXData = new SpannedArray<double>(_traceX.Value.Length);
                for (int i = 0; i < _traceX.Value.Length; i++)
                {
                    fscPrevApp.TraceXData[i] = _traceX.Value[i];
                }
            }

            // This flag makes the next PrepareResources restore the saved traces in place of the
            // defaults.
            _releaseResources = true;

            base.ReleaseResources();

            // reset trace arrays that were created by meas
            // method is to make memory space available for other tasks
            // needs to be called before instr state changes, like playtune below
            for (int i = 0; i < 3; i++)
            {
                _traceSegmentArray[i].Resize(0);
                _previousTraceSegmentArray[i].Resize(0);
                _tempTraceSegmentArray[i].Resize(0);
                _avgTraceSegmentArray[i].Resize(0);
            }
            _destArraySeg.Resize(0);
            _srcArraySeg.Resize(0);
            _traceXArraySeg.Resize(0);
            _traceYArraySeg.Resize(0);

            // Engines are null-checked here, unlike in PrepareResources, so a release can run even
            // if an engine was never created.
            if (_freqScanEngine != null)
            {
                _freqScanEngine.Enabled = false;
            }

            if (_mamEngine != null)
            {
                _mamEngine.Enabled = false;
            }

            if (_monSpecEngine != null)
            {
                _monSpecEngine.Enabled = false;
            }

            // The trace display setting is stored in the application so it can be restored after a
            // recall.
            fscPrevApp.TraceDisplayFreqScan = _traceDisplay;    // save for next time (after recall)
            ClearSweepRateUnavailable();
        }

        /// <summary>
        /// Called when State values are recalled from file.
        /// This allows for handling PROPAGATE parameters.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            base.RecallingState(data);

            // The recalling flag is set after base recall handling has run.
            _recalling.Value = true;
        }

        protected override void OnPausingChanged(object sender, EventArgs e)
        {
            if (_measSM != null)
            {
                // Pausing is ignored until the state machine exists.
                if (_isPausing.Value == true)
                {
                    _measSM.Pause();
                }
                else
                {
                    _measSM.Resume();
                }
            }
        }


        #region CLA event handlers
        /// <summary>
        /// Do the extra job with measurement, trigger parameters' sync, after preset.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            _signalListDataHandler.TraceRescan();
        }

        #endregion     // CLA event handlers


        private void AlignService_AlignmentRequestEnqueued(object sender, EventArgs e)
        {
            // Only T2 meters in the normal view react to alignment. They restart when the state
            // machine is not measuring and the bar graph is continuous.
            if ((_isT2Enabled) && ((ViewMode)_viewMode.Value == ViewMode.NormalView))
            { 
                if (_measSM.CurState != MeasStateMachine.MeasState.Measuring && _bargraphCont.Value)
                {
                    AbortAndRestart();
                }
            }
        }

        /// <summary>
        ///  Force restart to refresh scanning
        /// </summary>
        internal void ForceRestart(object source, EventArgs args)
        {
            AbortAndRestart();
        }


        /// <summary>
        /// Refresh peak power and maximum peak power when PerMHz state is changed.
        /// Power and maximum power are divided by PerMHz factor if PerMHz is On. Otherwise they are multiplied.
        /// NOTE: BWCC and EMI
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void PerMHzStateChanged(object sender, EventArgs e)
        {
            // Inactive measurements skip the adjustment.
            if (!IsActive)
            {
                return;
            }
            
            //It is being observed that there is a delay in updation of peak power and maximum peak power, in case of EMI 
            //Hence update it here
            PerMHzUtilities.PerMHzAdjustDetectorCurrentPowerAndMaxPower(_dataDictionary);
            // The detector powers are adjusted first, then the trace, then the MAM value.
            PerMHzAdjustTrace();
            PerMHzAdjustMamValue();
        }

        /// <summary>
        /// Abort and Restart in case of EXTGAINS - PREAMP change
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            //If external gains is OFF
            if ((ExtGain)_extGainValueSelection.Value == ExtGain.Off)
            {
                ResetMaxHoldTime(); //Not handled by trace provider

                //Abort and Restart
                AbortAndRestart();
            }
        }

        /// <summary>
        /// Abort and Restart in case of EXTGAINS - MS change
        /// </summary>
        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            //If external gains is MOD SCATTERING
            if ((ExtGain)_extGainValueSelection.Value == ExtGain.ModScattering)
            {
                ResetMaxHoldTime(); //Not handled by trace provider

                //Abort and Restart
                AbortAndRestart();
            }
        }

        /// <summary>
        /// Abort and Restart in case of EXTGAINS - BTS change
        /// </summary>
        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            //If external gains is BTS CAL
            if ((ExtGain)_extGainValueSelection.Value == ExtGain.BtsMitigation)
            {
                ResetMaxHoldTime(); //Not handled by trace provider

                //Abort and Restart
                AbortAndRestart();
            }
        }

        #region Preselector Adjust

        /// <summary>
        /// Abort and Restart in case of Preselector Adjust change
        /// </summary>
        private void PreselAdjust_ValueChanged(object sender, EventArgs e)
        {
            // The max hold time is reset before the restart.
            ResetMaxHoldTime(); //Not handled by trace provider

            //Abort and Restart
            AbortAndRestart();
        }

        #endregion  //Preselector Adjust

    }
}
