/*
 * Drives the noise figure measurement around each sweep. When set points finish, it advances the
 * sweep-average count and the manual-mode hot/cold status. Before each run it copies frequency,
 * ENR, loss, calibration and noise-source settings into the MAC engine. It also handles abort,
 * restart and measurement-off by releasing waiting events, clearing traces and stopping
 * calibration or preselector optimization. Manual measurement and manual calibration toggle
 * m_ManualStatus between hot and cold and set m_WaitManualModeCompEvent so waiting code can go on.
 * SCPI entry points set flags such as m_ScpiCal, m_ScpiMeas and m_AcceptContScpi before calling
 * the same operations the UI uses. AddScpi builds the command tree, with some branches added only
 * under a license or feature flag.
 */
using System;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Messaging;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Hooks;
using MeasStateMachine = BriroDor.StateMachine.MeasStateMachine;
using NFManualMode = BriroDor.MAC.NoiseFigureMac.NFManualMode;

namespace BriroDor.Measurements.NoiseFigure
{
    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
    {
        #region ProcessMeasDone

        /// <summary>
        /// Reads _measSM.SetPointCounter to decide where a sweep stands. The first branch covers
        /// averaging with more than one average in single mode. The second branch covers everything
        /// else, including continuous mode and averaging that is off or set to one.
        /// </summary>
        private void OnMeasDone()
        {
            // An average number of 1, or continuous mode, falls to the else branch even with
            // averaging on; that branch still counts averages once per full set of set points.
            if (m_SweepAverageState.Value && !_measSM.ContinuousMode && m_SweepAverageNumber.Value > 1)
            {
                //Sweep Averaging ON
                int remainder = 0;
                // The remainder is zero only after a whole pass over the frequency list. For
                // example, with 5 frequencies, counters 5, 10 and 15 qualify, so the average
                // counter steps once per sweep rather than once per point.
                Math.DivRem(_measSM.SetPointCounter, m_MeasFrequencyList.Value.Length, out remainder);
                if (remainder == 0)
                {
                    // Below the target count, each finished sweep is counted. When the counter
                    // already equals the target, this sweep is the last one and the manual run can
                    // finish.
                    if (m_SweepAverageCounter.Value != m_SweepAverageNumber.Value)
                    {
                        // In manual measurement, each sweep toggles the hot/cold status. The
                        // average counter advances, and stored manual powers are cleared, only
                        // when the MAC engine reports valid results; otherwise the same average is
                        // repeated.
                        if (m_ManualMeas.Value && m_ManualMeasInProgress)
                        {
                            UpdateManualMeasStatus();

                            if (m_MacMeas.ResultsValid)
                            {
                                m_SweepAverageCounter.Value++;
                                m_MacMeas.ClearManualPowers();
                            }
                        }
                        else
                        {
                            // In an automatic sweep the count advances unconditionally, then the
                            // display is rescaled and, if continuous peak search is on, markers
                            // are moved to the peak.
                            m_SweepAverageCounter.Value++;
                            m_AutoScalingHandler.Execute();
                            if (m_ContinuousPkSearch.Value)
                            {
                                m_MarkerDataHandler.PeakSearch();
                            }
                        }
                    }
                    else
                    {
                        // On the last average, valid results force the status off and finish the
                        // manual run; invalid results only toggle the status for another pass. In
                        // both cases the wait event is set so a thread blocked on manual-mode
                        // completion resumes.
                        if (m_ManualMeas.Value && m_ManualMeasInProgress)
                        {
                            if (m_MacMeas.ResultsValid)
                            {
                                UpdateManualMeasStatus(true);
                                DoManualMeasDone();
                            }
                            else
                            {
                                UpdateManualMeasStatus();
                            }
                            m_WaitManualModeCompEvent.Set();
                        }
                    }
                }
            }
            else
            {
                //Sweep Averaging OFF
                if (_measSM.SetPointCounter % NumSetPoints.Value == 0 && !m_ManualMeasInProgress && m_SweepAverageState.Value)
                {
                    // The counter stops at m_SweepAverageNumber, so it never exceeds the target.
                    // This branch counts over NumSetPoints, not the frequency list length used
                    // above.
                    if (m_SweepAverageCounter.Value != m_SweepAverageNumber.Value)
                    {
                        m_SweepAverageCounter.Value++;
                    }
                }

                // Without averaging, a manual run splits the set points in half. At the midpoint
                // the status toggles, for example counter 3 when NumSetPoints is 6, or 3 when it
                // is 7 because of integer division. At a full multiple the run finishes.
                // Continuous mode does neither.
                if (m_ManualMeas.Value && m_ManualMeasInProgress && (_measSM.SetPointCounter % NumSetPoints.Value == NumSetPoints.Value / 2))
                {
                    if (!_measSM.ContinuousMode)
                    {
                        UpdateManualMeasStatus();
                        m_WaitManualModeCompEvent.Set();
                    }
                }
                else if (m_ManualMeas.Value && m_ManualMeasInProgress && (_measSM.SetPointCounter % NumSetPoints.Value == 0))
                {
                    if (!_measSM.ContinuousMode)
                    {
                        UpdateManualMeasStatus(true);
                        DoManualMeasDone();
                        m_WaitManualModeCompEvent.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Finishes a manual measurement. The completion message is skipped when
        /// m_AllowManualModeCompMessage is false, and the flag is then set back to true, so a
        /// suppression covers only one completion. The manual flags, MAC manual mode and
        /// ResultsValid are cleared so the next manual run starts from a clean state.
        /// </summary>
        private void DoManualMeasDone()
        {
            m_AutoScalingHandler.Execute();
            if (m_AllowManualModeCompMessage)
            {
                m_DialogHelper.FireShowManualModeCompletedMessageEvent();
            }
            m_AllowManualModeCompMessage = true;
            m_ManualMeas.Value = false;
            m_ManualMeasInProgress = false;
            m_MacMeas.ManualMode = NFManualMode.None;
            m_MacMeas.ResultsValid = false;
            m_DialogHelper.FireHideProgressBarEvent();
        }

        #endregion ProcessMeasDone

        #region ExitOnMeasIdle

        /// <summary>
        /// Entering idle clears the abort flag and resets the temperature-read event, so a later
        /// wait on it blocks until it is set again.
        /// </summary>
        protected override void OnIdle()
        {
            m_Aborted = false;
            m_WaitForTempReadEvent.Reset();
        }

        /// <summary>
        /// The abort flag is cleared on leaving idle too, so a new run never starts with m_Aborted
        /// still true from an earlier Abort.
        /// </summary>
        protected override void ExitIdle()
        {
            m_Aborted = false;
            base.ExitIdle();
        }

        #endregion ExitOnMeasIdle

        /// <summary>
        /// Stops calibration and preselector optimization and hides all three progress bars before
        /// the base class handles measurement-off.
        /// </summary>
        protected override void OnMeasOff()
        {
            if (!ContinuousMode.Value)
            {
                //When the MeasOff procedure is triggered, manually set the dirty marker so that
                //the next sweep will clear the previous markers before drawing new ones
                _dirtyMarker.Value = true;
            }

            KillCalAndYtfOptimize(true);

            m_DialogHelper.FireHideProgressBarEvent(NoiseFigureEnums.NFProgressBarType.OptPreselProgressBar);
            m_DialogHelper.FireHideProgressBarEvent(NoiseFigureEnums.NFProgressBarType.UserCalProgressBar);
            m_DialogHelper.FireHideProgressBarEvent(NoiseFigureEnums.NFProgressBarType.ManualModeProgressBar);

            base.OnMeasOff();
        }

        /// <summary>
        /// Under SyncRoot the table position goes back to 1, and each trace whose update state is
        /// on gets a fresh list with one empty point per measurement frequency. The MAC engine is
        /// aborted after the lock is released.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            lock (SyncRoot)
            {
                int arraySize = m_MeasFrequencyList.Value.Length;

                m_TablePosition.Value = 1;
                //reseting the data table
                double[] doubleArray = new double[arraySize];
                // Negative infinity marks every point as having no result. For example, 11
                // frequencies give 11 such points.
                for (int i = 0; i < arraySize; ++i)
                {
                    doubleArray[i] = Double.NegativeInfinity;
                }

                for (int i = 0; i < TRACE_NUM; i++)
                {
                    if (m_TraceUpdateStateArray[i].Value)
                    {
                        m_TraceArray[i].Value = new SAListValue<double>(doubleArray);
                    }
                }
            }
            ((MacEngineBase)m_MacMeas).Abort();
        }

        /// <summary>
        /// Handles the MAC completion event. It clears the Sweeping operation status bit, then
        /// signals Stop to the measurement control so the sweep is treated as done.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Clear the Sweeping bit of the Operation Status
            m_MessageService.ClearStatusBit(StatusOperation.Sweeping);
            // On Mac Complete the Measurement is done
            SignalMeasControlEv(MeasControlEv.Stop);
        }

        /// <summary>
        /// m_Aborted is set before the wait events are released, so any thread woken by them can
        /// already see the abort. In fixed mode with the strip chart view, the meter event is also
        /// set and the reading counter is pushed to the trace point count. Calibration,
        /// optimization and the MAC engine are stopped before the base abort.
        /// </summary>
        public override void Abort()
        {
            m_Aborted = true;
            m_ReferenceTrace.Ready = false;
            m_WaitForMeasCompleteEvent.Set();
            m_WaitForTempReadEvent.Set();
            m_WaitManualModeCompEvent.Set();
            if (IsFixedMode() && IsStripChartViewEnabled())
            {
                m_WaitForMeterMeasCompleteEvent.Set();
                m_ReadingMeterResultCounter = POINTS_IN_METER_VIEW_TRACE;
            }
            lock (SyncRoot)
            {
                m_TablePosition.Value = 1;
            }
            KillCalAndYtfOptimize(true);
            ((MacEngineBase)m_MacMeas).Abort();
            base.Abort();
        }

        /// <summary>
        /// Marks markers dirty and flags the abort. It kills calibration and manual measurement,
        /// asks for the average counter to be reset, and only then restarts through the base class.
        /// Calibration interpolation is reset after the restart call.
        /// </summary>
        public override void AbortAndRestart(bool forceRestart)
        {
            _dirtyMarker.Value = true;
            m_Aborted = true;
            m_ReferenceTrace.Ready = false;
            KillInProgressOperations(true);
            m_ResetAverageCounter = true;

            base.AbortAndRestart(forceRestart);
            m_Calibration.ResetInterpolation();
        }

        /// <summary>
        /// Always kills in-progress work. The restart happens only when manual calibration has not
        /// completed and m_AbortCalInAbortAndRestart is set; otherwise the measurement is left as
        /// it is.
        /// </summary>
        public void NFAbortAndRestart(bool killUserCal = true)
        {
            KillInProgressOperations(killUserCal);
            if ((!m_ManualCalCompleted) && (m_AbortCalInAbortAndRestart))
            {
                AbortAndRestart();
            }
        }

        /// <summary>
        /// Resets the completion events so that later waits block until this restart's sweep sets
        /// them again. A paused state machine is aborted to idle first. The base call always
        /// receives true, whatever killInProgressOperations was.
        /// </summary>
        public void SynchAbortAndRestart(bool killInProgressOperations)
        {
            if (killInProgressOperations)
            {
                KillInProgressOperations(true);
            }

            m_WaitForMeasCompleteEvent.Reset();
            if (IsFixedMode() && IsStripChartViewEnabled())
            {
                m_WaitForMeterMeasCompleteEvent.Reset();
            }
            m_ResetAverageCounter = true;

            if( ( MeasStateMachine.MeasState.Paused == _measSM.CurState ) )
            {
                // Need to call Abort to move SM to idle state.
                _measSM.Abort();                
            }
            base.SynchAbortAndRestart(true);
        }

        /// <summary>
        /// abortCal is passed on to the calibration and YTF kill. Manual measurement is cancelled
        /// only if one is running.
        /// </summary>
        private void KillInProgressOperations(bool abortCal = true)
        {
            KillCalAndYtfOptimize(abortCal);
            if (m_ManualMeasInProgress)
            {
                CancelManualMeas();
            }
        }

        #region set
        /// <summary>
        /// Pushes every setting the MAC engine needs for the next sweep. The first entry of the
        /// measurement frequency list is the centre frequency, so the list must hold at least one
        /// value, or indexing it throws. The manual mode, noise-source state and setup assistant
        /// run last, after all other values are set.
        /// </summary>
        private void SetParametersToMac()
        {
            double calEnrFreq = 0;
            double measEnrFreq = 0;
            double measFreq1 = ((double[])m_MeasFrequencyList.Value.ToArray())[0];

            m_MacMeas.CenterFrequency = measFreq1;

            if (m_CalInProgress)
            {
                // The calibration ENR is looked up only while calibrating; otherwise calEnrFreq
                // stays 0 and is not used for the loss after the DUT below.
                calEnrFreq = NoiseFigureFunctions.GetEnrFreq(DataDictionary, 0, true);
                m_MacMeas.CalENRValue = (float)m_ENR.GetENR(calEnrFreq, m_MeasValid.Value);
            }

            // The measurement ENR is always looked up. Its frequency is also the lookup frequency
            // for table-based loss before the DUT.
            measEnrFreq = NoiseFigureFunctions.GetEnrFreq(DataDictionary, 0, false);
            m_MacMeas.MeasENRValue = (float)m_ENR.GetENR(true, measEnrFreq, m_MeasValid.Value);
            AdjustRbwWithMeasFreq(measFreq1);

            // With system downconversion, the first IF frequency replaces the measurement
            // frequency for user calibration data and for the loss-after-DUT table lookup.
            double correctionFreq = measFreq1;
            if (m_SystDownConv.Value)
            {
                correctionFreq = ((double[])m_IFFrequencyList.Value.ToArray())[0];
            }
            SetCalToMac(correctionFreq, measFreq1);

            InputOutputUtility.SetOutputValues(DataDictionary, m_MacMeas);
            // A PC instrument uses a single data point; otherwise SWEEP_POINTS are requested.
            m_MacMeas.DataAmount = m_IsPcInst ? 1 : SWEEP_POINTS;
            m_MacMeas.SweepTime = m_SweepTime.Value;
            m_MacMeas.ResolutionBW = m_ResolutionBW.Value;
            m_MacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.Normal;

            m_MacMeas.PreampOnOff = m_InternalPreampOnOff.Value;
            m_MacMeas.PreAmpLowBandMaxFreq = m_PreampLowBandMaxFreq;
            m_MacMeas.Attenuation = m_MechAtten.Value;
            m_MacMeas.LOMode = NoiseFigureFunctions.GetLOModeFromPlatformDb(m_PlatformDB);

            // An internal calibration type turns on both the noise-correction flag and the
            // internal-calibration flag; any other type turns both off.
            bool CalDataPrecence = m_CalType.Value == CalType.Internal;
            m_MacMeas.NoiseCorrections = CalDataPrecence;
            m_MacMeas.InteralCal = CalDataPrecence;

            // A Smart preference selects the primary source; any other preference selects the
            // secondary.
            m_MacMeas.SourcePreference = (m_SNS.NoiseSourcePreference == NoiseFigureEnums.NFNoiseSourceType.Smart) ?
                Agilent.SAPhysics.NoiseSource.NoiseSourceType.Primary : Agilent.SAPhysics.NoiseSource.NoiseSourceType.Secondary;
            m_MacMeas.NoiseSourceSettlingTime = m_SNS.NoiseSourceSettlingTime;

            // Loss values in dB are converted to linear factors. With loss compensation off the
            // factor is 1.0, the linear value of 0 dB, and the loss temperature below is sent as
            // 0.
            if (m_LossBeforeDUTMode.Value == LossCompMode.TableBased)
            {
                m_MacMeas.LossBeforeDUTValue = NoiseFigureFunctions.DbmToMWatt(GetLossCompValue(true, measEnrFreq));
            }
            else if (m_LossBeforeDUTMode.Value == LossCompMode.Fixed)
            {
                m_MacMeas.LossBeforeDUTValue = NoiseFigureFunctions.DbmToMWatt(m_LossBeforeDUTFixedValue.Value);
            }
            else
            {
                m_MacMeas.LossBeforeDUTValue = 1.0;
            }

            if (m_LossBeforeDUTMode.Value == LossCompMode.Fixed || m_LossBeforeDUTMode.Value == LossCompMode.TableBased)
            {
                m_MacMeas.LossBeforeDUTTemperature = m_LossBeforeDUTTemperature.Value;
            }
            else
            {
                m_MacMeas.LossBeforeDUTTemperature = 0;
            }

            // Loss after the DUT is looked up at correctionFreq, which is the IF frequency under
            // downconversion. Loss before the DUT uses the measurement ENR frequency.
            if (m_LossAfterDUTMode.Value == LossCompMode.TableBased)
            {
                m_MacMeas.LossAfterDUTValue = NoiseFigureFunctions.DbmToMWatt(GetLossCompValue(false, correctionFreq));
            }
            else if (m_LossAfterDUTMode.Value == LossCompMode.Fixed)
            {
                m_MacMeas.LossAfterDUTValue = NoiseFigureFunctions.DbmToMWatt(m_LossAfterDUTFixedValue.Value);
            }
            else
            {
                m_MacMeas.LossAfterDUTValue = 1.0;
            }

            if (m_LossAfterDUTMode.Value == LossCompMode.TableBased || m_LossAfterDUTMode.Value == LossCompMode.Fixed)
            {
                m_MacMeas.LossAfterDUTTemperature = m_LossAfterDUTTemperature.Value;
            }
            else
            {
                m_MacMeas.LossAfterDUTTemperature = 0;
            }

            m_MacMeas.MeasValid = m_MeasValid.Value;
            m_MacMeas.CalInProgress = m_CalInProgress;
            m_MacMeas.OptPreselInProgress = m_OptPreselInProgress;

            // Internal calibration is always corrected. A valid user calibration follows the Apply
            // Cal setting. Without one, Apply Cal is forced off and disabled, and the UserCal
            // uncalibrated status bit is cleared, so this method also changes user-visible
            // parameters.
            bool doCorrection = false;
            if (m_CalType.Value == CalType.Internal)
            {
                doCorrection = true;
            }
            else
            {
                if (m_Calibration.UserCalValid)
                {
                    // Mac only needs to know if correction is on or off, therefore if meas is uncalibrated,
                    // then we have to reset the cal type and tell mac not to apply correction.
                    doCorrection = m_ApplyCal.Value == OnOffValue.On;
                }
                else
                {
                    m_ApplyCal.Value = OnOffValue.Off;
                    m_ApplyCal.Enabled = false;
                    doCorrection = false;
                    m_MessageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCal);
                }
            }

            m_MacMeas.Corrected = doCorrection;
            // The cold temperature of the calibration is sent only when correction is on.
            if (doCorrection)
            {
                m_MacMeas.CalTcold = m_Calibration.CalTCold;
            }
            m_MacMeas.PreSelectorExistState = m_PreselHwExist;          // PreselExist

            //ManualMode
            SetManualModeToMac();
            SetNoiseSourceStateToMac();
            m_SetupAssistant.Run();
        }

        private void SetNoiseSourceStateToMac()
        {
            //ManualModeState
            m_MacMeas.NoiseSourceState = GetManualNoiseSourceState();
        }

        /// <summary>
        /// Maps the user's noise-source setting to the MAC state; Normal and any unlisted value
        /// give NSNormal.
        /// </summary>
        private NSState GetManualNoiseSourceState()
        {
            NSState nsState = NSState.NSNormal;
            switch (m_NoiseSourceState.Value)
            {
                case NoiseFigureEnums.NoiseSourceState.On:
                    nsState = NSState.NSOn;
                    break;

                case NoiseFigureEnums.NoiseSourceState.Off:
                    nsState = NSState.NSOff;
                    break;

                case NoiseFigureEnums.NoiseSourceState.Normal:
                    nsState = NSState.NSNormal;
                    break;

                default:
                   nsState = NSState.NSNormal;
                    break;
            }

            return nsState;
        }

        /// <summary>
        /// Hot and cold map to their MAC manual modes; Off and any other value give None.
        /// </summary>
        private void SetManualModeToMac()
        {
            switch (m_ManualStatus.Value)
            {
                case NoiseFigureEnums.NFManualMode.ManualPCold:
                    m_MacMeas.ManualMode = NFManualMode.ManualPc;
                    break;
                case NoiseFigureEnums.NFManualMode.ManualPHot:
                    m_MacMeas.ManualMode = NFManualMode.ManualPh;
                    break;
                case NoiseFigureEnums.NFManualMode.ManualOff:
                    m_MacMeas.ManualMode = NFManualMode.None;
                    break;

                default:
                    m_MacMeas.ManualMode = NFManualMode.None;
                    break;
            }
        }

        /// <summary>
        /// User calibration data is sent only when a user calibration is applied and the
        /// calibration type is not internal. calfreq may be the IF frequency rather than measFreq.
        /// </summary>
        private void SetCalToMac(double calfreq, double measFreq)
        {
            if (m_Calibration.UserCalApplied && m_CalType.Value != CalType.Internal)
            {
                m_Calibration.SetCalDataToMac(calfreq, measFreq);
            }
        }
        #endregion set

        private void DoUserTColdFromSNS()
        {
            m_UserTColdFromSNSParam.Value = true;
        }

        #region ManualMeasOperations

        /// <summary>
        /// Does nothing without a MAC engine or when the source is left in Normal. turnOff sends
        /// NSOff whatever the user's choice; otherwise the mapped manual state is sent to the
        /// source type chosen from the Smart preference.
        /// </summary>
        private void UpdateNoiseSourceState(bool turnOff = false)
        {
            if (m_MacMeas != null)
            {
                if (m_NoiseSourceState.Value != NoiseFigureEnums.NoiseSourceState.Normal)
                {
                    var nsType = (m_SNS.NoiseSourcePreference == NoiseFigureEnums.NFNoiseSourceType.Smart) ?
                        Agilent.SAPhysics.NoiseSource.NoiseSourceType.Primary : Agilent.SAPhysics.NoiseSource.NoiseSourceType.Secondary;
                    var nsState = turnOff ? NSState.NSOff : GetManualNoiseSourceState();
                    m_MacMeas.UpdateNoiseSourceState(nsType, nsState);
                }
            }
        }

        /// <summary>
        /// Proceeds only when CheckCalConditions returns 1. Any running calibration or preselector
        /// optimization is killed before a non-manual calibration starts.
        /// </summary>
        public void DoCalibrateNow()
        {
            int calSetPointRequired = m_Calibration.CheckCalConditions();

            if (calSetPointRequired != 1)
            {
                return;
            }
            KillCalAndYtfOptimize(true);
            m_Calibration.DoCalibration(false, false);
        }

        /// <summary>
        /// Unlike DoCalibrateNow, this stops only on -1, so a result of 0 still starts a manual
        /// calibration. The continuous setting is saved in m_PriorContMode and forced to single
        /// mode, stored manual powers are cleared, and the calibration begins in the hot state.
        /// </summary>
        public void DoManualCalNow()
        {
            if (m_ManualCal.Value == false)
            {
                m_ManualCal.Value = true;
            }

            int calSetPointRequired = m_Calibration.CheckCalConditions();

            if (calSetPointRequired == -1)
            {
                return;
            }

            var contModeParam = DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");
            m_PriorContMode = contModeParam.Value;
            contModeParam.Value = false;

            m_MacMeas.ClearManualPowers();
            m_Calibration.DoCalibration(false, true);
            m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualPHot;
        }

        /// <summary>
        /// The progress bar is shown before the validity check, so it is raised even when an
        /// invalid measurement returns early with the manual flags cleared.
        /// </summary>
        public void DoManualMeas(bool isScpi)
        {
            m_DialogHelper.FireSetProgressBarEvent(NoiseFigureEnums.NFProgressBarType.ManualModeProgressBar);
            m_MacMeas.ClearManualPowers();

            if (m_MeasValid.Value == false)
            {
                m_ManualMeas.Value = false;
                m_ManualMeasInProgress = false;
                return;
            }

            // The prior continuous setting is saved and the measurement is forced to single mode,
            // so the manual sequence runs sweep by sweep.
            var contModeParam = DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");
            m_PriorContMode = contModeParam.Value;
            contModeParam.Value = false;

            // Abort() puts the state machine in idle before the manual flags are set; the assert
            // checks that.
            Abort();
            AssertUtil.DebugAssert("Manual Meas", _measSM.CurState == MeasStateMachine.MeasState.Idle, "State Machine is not in Idle state after Abort() is called.");
            m_ManualMeas.Value = true;
            m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualPHot;

            if (isScpi)
            {
                m_ScpiMeas = true;
                m_AcceptContScpi = true;
            }

            // false skips KillInProgressOperations, so the manual state set just above is not
            // cancelled by the restart.
            SynchAbortAndRestart(false);
        }

        /// <summary>
        /// forceToOff always gives Off. Otherwise hot and cold swap, and Off stays Off.
        /// </summary>
        private void UpdateManualMeasStatus(bool forceToOff = false)
        {
            if (forceToOff)
            {
                m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualOff;
            }
            else if (m_ManualStatus.Value == NoiseFigureEnums.NFManualMode.ManualPHot)
            {
                m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualPCold;
            }
            else if (m_ManualStatus.Value == NoiseFigureEnums.NFManualMode.ManualPCold)
            {
                m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualPHot;
            }
        }

        #endregion ManualMeasOperations

        #region Scpi ManualModeOperations

        /// <summary>
        /// Returns without any effect when the measurement is not valid. Otherwise it marks the
        /// calibration as SCPI-driven before the shared manual calibration path.
        /// </summary>
        private void DoScpiManualCal()
        {
            if (m_MeasValid.Value == false)
            {
                return;
            }
            m_ManualCal.Value = true;
            m_ScpiCal = true;
            m_AcceptContScpi = true;
            DoManualCalNow();
        }

        /// <summary>
        /// Ignored while a manual-mode message is displayed, as well as when the measurement is not
        /// valid.
        /// </summary>
        private void DoScpiManualMeas()
        {
            if (m_MeasValid.Value == false)
            {
                return;
            }

            if (m_ManualMessageDisplayed)
            {
                return;
            }

            DoManualMeas(true);
        }

        /// <summary>
        /// Does nothing when the measurement is invalid or no manual step is active. It waits for
        /// the message form to load, clears powers, closes the form, then cancels manual
        /// measurement and manual calibration; both can run if both flags are set.
        /// </summary>
        private void DoScpiManualModeAbort()
        {
            if (m_MeasValid.Value == false)
            {
                return;
            }

            if (m_ManualStatus.Value == NoiseFigureEnums.NFManualMode.ManualOff)
            {
                return; //nothing to abort
            }

            // If the MessageForm is not yet loaded, then you cannot abort it.
            m_DialogHelper.WaitManualModeMsgFormLoaded();
            m_MacMeas.ClearManualPowers();

            AbortScpiManualMode();

            if (m_ManualMeas.Value)
            {
                CancelManualMeas();
            }

            if (m_ManualCal.Value)
            {
                CancelManualCal();
            }
        }

        private void AbortScpiManualMode()
        {
            // Abort logic is based on the message form being shown and closed
            // due to message mismatches when performing manual mode cals and measurements
            // it is possible that multiple messages are in the form and the abort mechanism
            // needs to be called multiple times
            m_DialogHelper.FireManualModeAbortEvent();
            // Keeps firing the abort event every 500 ms timeout until the form reports closed,
            // because several queued messages may each need an abort. There is no retry limit.
            while (m_DialogHelper.WaitManualModeMsgFormClosed(500) == false)
            {
                m_DialogHelper.FireManualModeAbortEvent();
            }
            m_ManualMessageDisplayed = false;
        }

        private void DoScpiDelUserCal()
        {
            // The flag makes DeleteUserCal delete without showing the confirmation dialog.
            m_ScpiDeleteUserCal = true;
            DoDeleteUserCal();
        }

        #endregion Scpi ManualModeOperations

        #region OptimisePresel

        /// <summary>
        /// Sets the pending flag before the restart so the restarted run can see it. Only in single
        /// mode is a measurement also initiated here.
        /// </summary>
        public void DoOptimisePreselector()
        {
            m_OptimisePreselectorPending.Value = true;
            AbortAndRestart();
            if (!_measSM.ContinuousMode)
            {
                _measSM.SignalInitiateMeas();
            }
        }

        #endregion OptimisePresel

        #region UserCal

        /// <summary>
        /// The pending flag is set first. With an invalid measurement the delete runs at once;
        /// otherwise a restart is requested. In single mode a measurement is then initiated.
        /// </summary>
        public void DoDeleteUserCal()
        {
            m_DeleteUserCalPending.Value = true;
            //If meas is not valid, no point doing an AbortAndRestart because the cal table will not get populated
            if (m_MeasValid.Value == false)
            {
                DeleteUserCal();
            }
            else
            {
                AbortAndRestart();
            }
            if (!_measSM.ContinuousMode)
            {
                _measSM.SignalInitiateMeas();
            }
        }

        /// <summary>
        /// Remote control or a SCPI request deletes without asking; otherwise only an OK in the
        /// dialog deletes. The pending flag is cleared whichever way it goes, and
        /// m_ScpiDeleteUserCal is left as it was.
        /// </summary>
        private void DeleteUserCal()
        {
            bool doDelete = false;

            if (m_GPIBService.IsRemote || m_ScpiDeleteUserCal)
            {
                doDelete = true;
            }
            else
            {
                NFDialogResult result = m_DialogHelper.FireShowDelUserCalMsgEvent();
                doDelete = result == NFDialogResult.OK ? true : false;
            }

            m_DeleteUserCalPending.Value = false;
            if (doDelete)
            {
                m_Calibration.DeleteUserCal();
                //this restart repopulates the cal table to 0. Keep this restart after the make old cal invalid
                AbortAndRestart();
            }
        }

        #endregion UserCal
        private void DoScpiAllTracesOn()
        {
            NoiseFigureFunctions.AllTracesOn(DataDictionary);
        }

        public void DoDeleteLimit()
        {
            var pSpindex = DataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            int selectedLine = NoiseFigureFunctions.IsWpfPresentation() ? pSpindex.Value : pSpindex.Value + 1;
            m_LimitScpiShim.DeleteLimit(selectedLine);
        }

        public void DoDeleteAllLimits()
        {
            m_LimitScpiShim.DeleteAllLimits();
        }

        #region Scpi

        /// <summary>
        /// A measurement without a validator skips validation.
        /// </summary>
        public void ValidateMeasurement()
        {
            if (m_MeasValidator != null)
            {
                m_MeasValidator.Validate();
            }
        }

        /// <summary>
        /// Stores the tree and adds the custom grammars, then removes five correction nodes before
        /// the generators are added. Manual-mode grammar and the MCON frequency generator need the
        /// 2FP license; the uncertainty generator needs m_EnableNewUncertCalc.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            if (_viewAdapter != null)
            {
                _viewAdapter.AddScpi(theTree);
            }

            m_ScpiTree = theTree;
            CreateTraceGrammar(theTree);
            CreateCalibrateNowGrammar(theTree);
            // Condition Scpi on license
            if (m_2FPLicensed.Value)
            {
                CreateManualModeGrammar();
            }
            AddDUTLOFreqModeScpi(theTree);
            AddDUTLOFreqAndOffsetScpi(theTree);
            CreateOptPreselGrammar(theTree);
            CreateScreenScpis(theTree);
            theTree.RemoveNode(":SENSe:CORRection:BTS");
            theTree.RemoveNode(":SENSe:CORRection:IMPedance");
            theTree.RemoveNode(":SENSe:CORRection:MS");
            theTree.RemoveNode(":SENSe:CORRection:OFFset");
            theTree.RemoveNode(":SENSe:CORRection:SA");
            NoiseFigureScpiGeneratorManager.Add(new FreqScpiGenerator(DataDictionary), theTree);
            NoiseFigureScpiGeneratorManager.Add(new AmplitudeBwccScpiGenerator(DataDictionary), theTree);
            NoiseFigureScpiGeneratorManager.Add(new TraceDataTypeScpiGenerator(DataDictionary), theTree);
            NoiseFigureScpiGeneratorManager.Add(new LimitScpiGenerator(DataDictionary, this), theTree);
            NoiseFigureScpiGeneratorManager.Add(new FreqListCountScpiGenerator(DataDictionary), theTree);
            NoiseFigureScpiGeneratorManager.Add(new LossTableScpiGenerator(DataDictionary), theTree);
            NoiseFigureScpiGeneratorManager.Add(new ENRTableScpiGenerator(DataDictionary,this), theTree);
            if (m_2FPLicensed.Value)
            {
                NoiseFigureScpiGeneratorManager.Add(new MCONFreqScpiGenerator(DataDictionary), theTree);
            }
            NoiseFigureScpiGeneratorManager.Add(new ExtLOControlBWCCScpiGenerator(DataDictionary), theTree);
            NoiseFigureScpiGeneratorManager.Add(new UserFreqListScpiGenerator(DataDictionary), theTree);
            if (m_EnableNewUncertCalc.Value)
            {
                NoiseFigureScpiGeneratorManager.Add(new NewUncertCalcScpiGenerator(DataDictionary, m_Calculator), theTree);
            }
        }

        public void DoOverlappedCalNow(OverlappedOperationEvent oe)
        {
            // The event is set before any check, so it is signalled even when the method returns
            // early below.
            oe.Set();
            int calSetPointRequired = m_Calibration.CheckCalConditions();

            if (m_SignalPathConfig != null)
            {
                // A signal path error ends the call silently, without starting a calibration.
                SignalPathError sigPathError = m_SignalPathConfig.VerifySignalPath();
                if (sigPathError != SignalPathError.NoError)
                {
                    return;
                }
            }

            // A calibration starts only when the conditions return 1 and none is already running.
            if (calSetPointRequired == 1)
            {
                if (!m_CalInProgress)
                {
                    m_ScpiCal = true;
                    // An internal type is switched to OpenSource, because user calibration data
                    // reaches the MAC engine only for non-internal types (see SetCalToMac).
                    if (m_CalType.Value == CalType.Internal)
                    {
                        m_CalType.Value = CalType.OpenSource;
                    }
                    m_Calibration.DoSyncUserCalibration();
            
                    // Restarts without killing in-progress operations, so the calibration just
                    // started is kept.
                    SynchAbortAndRestart(false);
                }
            }
        }

        #endregion Scpi
    }
}
