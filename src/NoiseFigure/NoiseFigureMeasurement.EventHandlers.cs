/*
 * Event handlers and helpers of the noise figure measurement. They react to parameter, hardware
 * and state-recall events, mostly by refreshing derived frequency lists, traces or calibration
 * state and then restarting the measurement through NFAbortAndRestart or AbortAndRestart.
 * Calibration and preselector (YTF) optimisation share the m_CalInProgress, m_OptPreselInProgress
 * and dialog cancel flags: the stepping handler reads them, and the cancel helpers clear them and
 * hide the progress bars. Preset and state recall come in begin/end pairs. The begin handler
 * deactivates the calculator's upper/lower resolver and marks auto-scaling as recalling, and the
 * end handler undoes both.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    using System;
    using System.Collections;
    using System.Threading.Tasks;
    using Keysight.Ccl.Api.UI;
    using BriroDor.Application;
    using BriroDor.MAC;
    using BriroDor.Serialize;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.Data;
    using CCLApi = Keysight.Ccl.Api;
    
    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
    {
        private void EventHandleCalSizeChange(object sender, EventArgs e)
        {
            // Passes false for forceResize, so the calibration object is asked for a non-forced
            // resize to the current calibration point count.
            ResizeCalData(this.m_NumCalPoints.Value, false);
        }
        
        public void ResizeCalData(int points, bool forceResize = true)
        {
            this.m_Calibration.ResizeCalData(points, forceResize);
        }
        
        private void EventHandleAbortAndRestart(object sender, EventArgs e)
        {
            // Whether a running calibration is aborted as part of the restart depends on
            // m_AbortCalInAbortAndRestart, which CalTypeValueChanged can clear for a moment.
            NFAbortAndRestart(this.m_AbortCalInAbortAndRestart);
        }
        
        private void EventHandleMeasValidChanged(object sender, EventArgs e)
        {
            if (this._measSM != null)
            {
                // An invalid measurement makes the state machine skip initiate. The abort signal
                // that follows makes the new setting apply on the next pass.
                this._measSM.SkipInitiate = !this.m_MeasValid.Value;
                this._measSM.SignalAbortMeas();
            }
        }
        
        private void EventHandleRfFixedFrequencyChanged(object sender, EventArgs e)
        {
            // updates lists only in continuous fixed frequency mode
            if (this._measSM.ContinuousMode && this.IsFixedMode())
            {
                // All three single-entry lists are rebuilt while holding DataObject.SyncRoot.
                // Other code that locks the same object therefore sees them change together.
                lock (DataObject.SyncRoot)
                {
                    double[] measFrequency = new double[1];
                    double[] displayFrequency = new double[1];
                    double[] rfFreq = new double[1];
                    // The measured frequency depends on the setup. With a system downconverter it
                    // is the system IF fixed frequency; with a Mechanical DUT and no downconverter
                    // it is the fixed frequency itself; otherwise it is the IF fixed frequency.
                    if (this.m_SystDownConv.Value)
                    {
                        measFrequency[0] = NoiseFigureFunctions.GetSysIFFixedFreq(this.DataDictionary).Value;
                    }
                    else if ((DUTTypes)this.m_DUT.Value == DUTTypes.Mechanical && !this.m_SystDownConv.Value)
                    {
                        measFrequency[0] = NoiseFigureFunctions.GetCurrentFixedFrequency(this.DataDictionary).Value;
                    }
                    else
                    {
                        measFrequency[0] = NoiseFigureFunctions.GetCurrentIFFixedFreq(this.DataDictionary).Value;
                    }

                    // The display list always shows the fixed frequency, whichever measured
                    // frequency was chosen above.
                    displayFrequency[0] = NoiseFigureFunctions.GetCurrentFixedFrequency(this.DataDictionary).Value;
                    rfFreq[0] = this.m_RFFixedFrequency.Value;

                    this.m_RFFrequencyList.Value = new ListValue(rfFreq);
                    this.m_MeasFrequencyList.Value = new ListValue(measFrequency);
                    this.m_DisplayFrequencyList.Value = new ListValue(displayFrequency);

                    this.CheckCalStatus();
                }
            }

            // The restart runs on every call, including single-sweep or swept mode where the lists
            // above are left as they are.
            this.NFAbortAndRestart(true);            
        }
        
        private void EventHandleUserFrequencyListChanged(object sender, EventArgs e)
        {
            DUTTypes dut = (DUTTypes)this.m_DUT.Value;
            
            // Converter DUTs use their own frequency list, handled by
            // EventHandleConverterUserFrequencyListChanged, so a change to the ordinary list is
            // ignored here.
            if (dut == DUTTypes.Converter)
            {
                return;
            }
            
            this.DoUserFreqListChanged();
        }
        
        private void EventHandleConverterUserFrequencyListChanged(object sender, EventArgs e)
        {
            
            // updates lists only when converter DUT is selected
            DUTTypes dut = (DUTTypes)this.m_DUT.Value;
            // Mirror of EventHandleUserFrequencyListChanged: only the converter list reacts when a
            // converter DUT is selected.
            if (dut != DUTTypes.Converter)
            {
                return;
            }

            this.DoUserFreqListChanged();
        }
        
        private void DoUserFreqListChanged()
        {
            // The table position limit is refreshed in every frequency mode. The getters and the
            // restart below run only in List mode.
            this.UpdateTablePositionMaxValue();

            if ((NoiseFigureEnums.FreqMode)this.m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                // The span, stop, start, centre and fixed-frequency getters are called in this
                // order against the data dictionary. Their return values are not kept here.
                NoiseFigureFunctions.GetCurrentSpan(this.DataDictionary);
                NoiseFigureFunctions.GetCurrentStopFrequency(this.DataDictionary);
                NoiseFigureFunctions.GetCurrentStartFrequency(this.DataDictionary);
                NoiseFigureFunctions.GetCurrentCF(this.DataDictionary);
                NoiseFigureFunctions.GetCurrentFixedFrequency(this.DataDictionary);

                this.NFAbortAndRestart(true);
            }
        }
        
        private void EventHandleDataTypeTraceChanged(object sender, EventArgs e)
        {            
            // The sender is the trace data-type parameter that changed, and its value picks which
            // result array to show.
            IEnumParameter dummy = (IEnumParameter)sender;
            NFTraceDataType traceType = (NFTraceDataType)dummy.Value;
            int traceIndex = 0;

            // Trace 1 is index 0 and Trace 2 is index 1 of m_TraceArray; any other selection falls
            // back to index 0.
            if ((NoiseFigureEnums.MarkerTraceEnum)this.m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Trace2)
            {
                traceIndex = 1;
            }
            
            // single sweep update
            if (!this._measSM.ContinuousMode)
            {
                // Any status other than Uncal shows corrected arrays. In both branches gain comes
                // from the corrected array and Y-factor from the uncorrected one.
                if ((NoiseFigureEnums.CalStatus)this.m_CalStatus.Value != NoiseFigureEnums.CalStatus.Uncal)
                {
                    switch (traceType)
                    {
                        case NFTraceDataType.NOISEFIGURE:
                            double[] nfig = (double[])this.m_Results.GetCorrectedNFIGArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(nfig);
                            break;
                        case NFTraceDataType.ABSOLUTE_TEMP:
                            double[] nfac = (double[])this.m_Results.GetCorrectedNFACArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(nfac);
                            break;
                        case NFTraceDataType.GAIN:
                            double[] gain = (double[])this.m_Results.GetCorrectedGAINArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(gain);
                            break;
                        case NFTraceDataType.EFFECTIVE_TEMP:
                            double[] teff = (double[])this.m_Results.GetCorrectedTEFFArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(teff);
                            break;
                        case NFTraceDataType.YFACTOR:
                            double[] yfac = (double[])this.m_Results.GetUncorrectedYFACArray().ToArray();
                            this.m_TraceArray[traceIndex].Value =new SAListValue<double>(yfac);
                            break;
                        case NFTraceDataType.NFPHOT:
                            double[] nfphot = (double[])this.m_Results.GetCorrectedPHOTArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(nfphot);
                            break;
                        case NFTraceDataType.NFPCOL:
                            double[] pcol = (double[])this.m_Results.GetCorrectedPCOLArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(pcol);
                            break;
                    }
                }
                else
                {
                    // Uncalibrated branch: the same data types read from the uncorrected result
                    // arrays, except gain.
                    switch (traceType)
                    {
                        case NFTraceDataType.NOISEFIGURE:
                            double[] nfig = (double[])this.m_Results.GetUncorrectedNFIGArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(nfig);
                            break;
                        case NFTraceDataType.ABSOLUTE_TEMP:
                            double[] nfac = (double[])this.m_Results.GetUncorrectedNFACArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(nfac);
                            break;
                        case NFTraceDataType.GAIN:
                            double[] gain = (double[])this.m_Results.GetCorrectedGAINArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(gain);
                            break;
                        case NFTraceDataType.EFFECTIVE_TEMP:
                            double[] teff = (double[])this.m_Results.GetUncorrectedTEFFArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(teff);
                            break;
                        case NFTraceDataType.YFACTOR:
                            double[] yfac = (double[])this.m_Results.GetUncorrectedYFACArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(yfac);
                            break;
                        case NFTraceDataType.NFPHOT:
                            double[] nfphot = (double[])this.m_Results.GetUncorrectedPHOTArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(nfphot);
                            break;
                        case NFTraceDataType.NFPCOL:
                            double[] pcol = (double[])this.m_Results.GetUncorrectedPCOLArray().ToArray();
                            this.m_TraceArray[traceIndex].Value = new SAListValue<double>(pcol);
                            break;
                    }
                }
            }

            this.NFAbortAndRestart(true);
        }
        
        private void EventHandleTemperatureReadComplete(object sender, EventArgs e)
        {
            Agilent.SAPhysics.SweptBuckets.CompleteEventArgs args = (Agilent.SAPhysics.SweptBuckets.CompleteEventArgs)e;

            double temp = args.Temperature;

            // A reading of exactly 0 or a detached smart noise source leaves SNSTColdValue
            // unchanged. The wait handle is still set, so a thread blocked on it is released on
            // every path.
            if (temp == 0 || !this.m_SNS.SNSAttached)
            {                
                this.m_WaitForTempReadEvent.Set();
                return;
            } 

            // Converts the Celsius reading to kelvin, e.g. 23.0 becomes 296.15.
            this.m_SNS.SNSTColdValue = args.Temperature + 273.15;
            
            this.m_WaitForTempReadEvent.Set();
        }
        
        private void EventHandleUsbNoiseSourceAdapterFailed(object sender, EventArgs e)
        {
            // Reported with the inconsistent-unit SCPI status number.
            this.m_MessageService.PostErrorMsg(CCLApi.ScpiStatusNumber.Error_Inconsistent_Unit, "Please check USB noise source adapter connection.");
        }
        
        private void StripChartViewEnabledValueChanged(object send, EventArgs e)
        {
            if (this.IsStripChartViewEnabled())
            {
                 // The meter result grammar is built on a thread-pool task that is not awaited, so
                 // this handler returns before the build finishes.
                 Task.Factory.StartNew(() => { this.CreateMeterResultGrammar(this.m_ScpiTree); }); 
            }
        }
        
        /// <summary>
        /// Runs on each YTF step reported by the MAC. It advances or cancels whichever operation
        /// (user calibration or preselector optimisation) owns the stepping.
        /// </summary>
        private void EventHandleMacYtfStepped(object sender, EventArgs e)
        {
            if (this.m_CalInProgress)
            {
                // A cancel requested from the dialog stops YTF stepping, restarts the measurement
                // and then clears the request, so later steps take the progress path.
                if (this.m_DialogHelper.CancalUserCal)
                {
                    this.CancelYtfOpt();

                    this.EventHandleAbortAndRestart(this, EventArgs.Empty);
                    this.m_DialogHelper.CancalUserCal = false;
                }
                else
                {
                   this.m_DialogHelper.FireStepProgressBarEvent();
                }                
            }

            if (this.m_OptPreselInProgress)
            {                
                    // Same as the calibration case, except here the cancel flag is cleared before
                    // the restart rather than after.
                    if (this.m_DialogHelper.CancalOptPresel)
                    {
                        this.CancelYtfOpt();
                        this.m_DialogHelper.CancalOptPresel = false;
                        this.EventHandleAbortAndRestart(this, EventArgs.Empty);
                    }
                    else
                    {
                        this.m_DialogHelper.FireStepProgressBarEvent();
                    }                 
            }

            // Steps that arrive with neither calibration nor optimisation running are stopped.
            if (!this.m_CalInProgress && !this.m_OptPreselInProgress)
            {
                this.CancelYtfOpt();
            }
        }


        private void EventHandleAutoScalingChanged(object sender, EventArgs e)
        {
            // Auto-scaling is applied only while the state machine is in MEASURING; in any other
            // state the change waits for a later trigger.
            if (this._measSM.CurState == BriroDor.StateMachine.MeasStateMachine.MeasState.MEASURING)
            {
                this.m_AutoScalingHandler.Execute();
            }
        }
        
        private void EventHandleAverageStateChanged(object sender, EventArgs e)
        {
            // While m_ReadingMeterResultFlag is set, average-state changes do not restart the
            // measurement. OnPresetted clears the flag.
            if (this.m_ReadingMeterResultFlag)
            {
                return;
            }
            
            this.EventHandleAbortAndRestart(sender, e);
        }
        
        public void DoFrequencyModeChanged()
        {
            // The calibration status is rechecked only in continuous mode and not during a state
            // recall.
            if (this._measSM.ContinuousMode && !this._parentApp.IsStateRecalling)
            {
                this.CheckCalStatus();                                               
            }

            if (this.IsFixedMode())
            {
                // Entering fixed mode resets the set-point arm counter to 0.
                this.m_SetPointArmCounter = 0;
            }
            this.NFAbortAndRestart(true);
        }
        
        private void EventHandleRbwValueChanged(object sender, EventArgs e)
        {
            // With auto RBW on, RBW writes come from AdjustRbwWithMeasFreq and cause no restart
            // here; only a manual RBW change restarts.
            if (!this.m_AutoRbw.Value)
            {
                this.NFAbortAndRestart(true);
            }
        }
        
        private void EventHandleSwpTimeValueChanged(object sender, EventArgs e)
        {
            if (!this.m_AutoSweepTime.Value)
            {
                // A manual sweep time change during a calibration with the pre-cal average state
                // set is ignored.
                if (this.m_CalInProgress && this.m_PreCalAverageState)
                {
                    return;
                }
                
                // Once a manual calibration has completed, manual sweep time changes no longer
                // restart the measurement.
                if (!this.m_ManualCalCompleted)
                {
                    this.NFAbortAndRestart(true);
                }
            }
            else
            {
                // With auto sweep time the new value is only pushed to the MAC, without a restart.
                this.m_MacMeas.SweepTime = this.m_SweepTime.Value;
            }
        }
        
        private void EventHandleSweepPointsChanged(object sender, EventArgs e)
        {
            // The table position limit is updated before the restart so the restarted sweep sees
            // the new point count.
            this.UpdateTablePositionMaxValue();
            this.EventHandleAbortAndRestart(sender, e);
        }
        
        private void EventHandleMechAttenChanged(object sender, EventArgs e)
        {
            // No restart during calibration. CancelCalibration restores the attenuator before
            // clearing m_CalInProgress, so that write does not restart through this handler if the
            // event fires during the assignment.
            if (!this.m_CalInProgress)
            {
                this.NFAbortAndRestart(true);
            }
        }
        
        private void EventHandleDutChanged(object sender, EventArgs e)
        {
            // The restart comes first; the table position limit is then refreshed only in List
            // mode.
            this.NFAbortAndRestart(true);

            if ((NoiseFigureEnums.FreqMode)this.m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                this.UpdateTablePositionMaxValue();
            }
        }
        
        private void DiagDataAcqParamGroupUpdateDiagAcqData(object sender, EventArgs e)
        {
            DiagAcqEventArgs args = (DiagAcqEventArgs)e;

            // The diagnostic acquisition's physics source location, location type, simulation type
            // and noise-source-on file name are copied into the MAC before a plain
            // AbortAndRestart.
            this.m_MacMeas.PhysicsLocationType = args.PhysicsSourceLocationType;
            this.m_MacMeas.PhysicsSourceLocation = args.PhysicsSourceLocation;
            this.m_MacMeas.PhysicsSimulationType = args.SimulationType;
            this.m_MacMeas.NoiseSourceOnSimFile = this.m_diagDataAcqParamGroup.SourceOnFileName.Value;

            this.AbortAndRestart();
        }
        
        private void EventHandlerYTFValuesComplete(object sender, EventArgs e)
        {             
            // Copies the MAC's finished preselector table into the YTF frequency and value
            // parameters. These are the values CancelYtfOpt later writes back to the MAC.
            this.m_YTFFrequencies.Value = new ListValue(this.m_MacMeas.PreselectorYTFTableFreqs.ToArray(typeof(double)));
            this.m_YTFValues.Value = new ListValue(this.m_MacMeas.PreselectorYTFTableValues.ToArray(typeof(double)));
            // All three optimisation flags (local, MAC and SCPI) are cleared together, matching
            // CancelYtfOpt.
            this.m_OptPreselInProgress = false;
            this.m_MacMeas.OptPreselInProgress = false;
            this.m_ScpiOptPres = false;
            this.m_DialogHelper.FireHideProgressBarEvent(NoiseFigureEnums.NFProgressBarType.OptPreselProgressBar);
        }
        
        private void KillCalAndYtfOptimize(bool abortCal = true)
        {
            // abort ongoing ytf optimize
            if (this.m_OptPreselInProgress)
            {
                // YTF optimisation is always cancelled if running. Calibration is cancelled only
                // when abortCal is true.
                this.CancelYtfOpt();
            }

            // abort ongoing cal
            if (this.m_CalInProgress & abortCal)
            {
                // Manual calibration goes through CancelManualCal, which calls CancelCalibration
                // and also restores continuous mode and restarts.
                if (this.m_ManualCal.Value)
                {
                    this.CancelManualCal();
                }
                else
                {
                    this.CancelCalibration();
                }
            }
        }
        
        private void CancelCalibration()
        {
            // Undoes what a running calibration changed: it clears the Calibrating status bit,
            // restores the pre-cal attenuation and the sweep controls, and marks the user
            // calibration invalid.
            this.m_MessageService.ClearStatusBit(StatusOperation.Calibrating);
            
            this.m_MechAtten.Value = this.m_MechAttenPrior2Cal;

            // Apply Cal is forced On and then disabled, so the user cannot switch it while no
            // valid user calibration exists.
            this.m_ApplyCal.Value = OnOffValue.On;
            this.m_ApplyCal.Enabled = false;

            this.RestoreSweepControlSettings();

            this.m_CalInProgress = false;
            this.m_Calibration.UserCalValid = false;
            this.m_ScpiCal = false;

            this.m_DialogHelper.FireHideProgressBarEvent();

            // Replaces the calibration data after the cancel. 299 is the argument the shown calls
            // always pass.
            this.m_Calibration.NewCalData(299);
        }
        
        private void CancelManualCal()
        {
            // Manual mode is switched off both in the parameters and in the MAC before the
            // calibration is cancelled.
            this.m_ManualCal.Value = false;
            this.m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualOff;
            this.m_MacMeas.ManualMode = NoiseFigureMac.NFManualMode.MANUAL_OFF;

            this.m_AllowManualModeCompMessage = true;

            this.CancelCalibration();

            // The continuous mode saved in m_PriorContMode is restored only after
            // CancelCalibration, and the restart follows that restore.
            IBooleanParameter contMode = this.DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");
            contMode.Value = this.m_PriorContMode;
            this.AbortAndRestart();
        }
        
        private void CancelManualMeas()
        {
            // Same sequence as CancelManualCal but for a manual measurement, so no calibration
            // state is touched.
            this.m_ManualMeas.Value = false;
            this.m_ManualMeasInProgress = false;
            this.m_ManualStatus.Value = NoiseFigureEnums.NFManualMode.ManualOff;
            this.m_MacMeas.ManualMode = NoiseFigureMac.NFManualMode.MANUAL_OFF;
            this.m_AllowManualModeCompMessage = true;

            IBooleanParameter contMode = this.DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");
            contMode.Value = this.m_PriorContMode;

            this.m_DialogHelper.FireHideProgressBarEvent();

            this.AbortAndRestart();
        }
        
        private void CancelYtfOpt()
        {            
            // The flags are cleared before the MAC abort. A YTF step that arrives afterwards then
            // finds neither operation in progress and takes the plain cancel path in
            // EventHandleMacYtfStepped.
            this.m_OptimisePreselectorPending.Value = false;
            this.m_OptPreselInProgress = false;
            this.m_MacMeas.OptPreselInProgress = false;
            this.m_ScpiOptPres = false;

            this.m_DialogHelper.FireHideProgressBarEvent();

            this.m_MacMeas.AbortOptimizePreselector();

            // If a completed YTF table exists in the parameters, a copy is written back to the MAC
            // after the abort. With an empty table, the MAC table is left as the abort leaves it.
            if (this.m_YTFValues.Value.ToArray().Length != 0)
            {
                ArrayList oldPreselTableValues =  new ArrayList();
                oldPreselTableValues.AddRange(this.m_YTFValues.Value.ToArray());
                this.m_MacMeas.PreselectorYTFTableValues = new ArrayList(oldPreselTableValues);
            } 
        }
        
        private void StoreRefTrace()
        {
        }
        
        protected override void OnPresetted(object sender, EventArgs e)
        {
            // Base preset handling runs first; the measurement-specific defaults below are then
            // applied on top of it.
            base.OnPresetted(sender, e);
            
            if (this.m_AutoScalingHandler != null)
            {
                // Ends the recalling state that OnPresetting set on the auto-scaling handler.
                this.m_AutoScalingHandler.IsRecalling = false;
            }

            // When m_PreampRange is below m_PreampLowBandMaxFreq, the internal preamp is forced
            // off and disabled. Otherwise it is enabled and defaults on unless a USB preamp is
            // connected.
            if (this.m_PreampRange < this.m_PreampLowBandMaxFreq)
            {
                this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value = false;
                this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Enabled = false;
            }
            else
            {
                this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value = !this.m_UsbPAConnected.Value;
                this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Enabled = true;
            }

            // The smart-source TCold mode, and with the new uncertainty calculation the Auto noise
            // source choice, are enabled only for an attached source whose preference is Smart.
            if (this.m_SNS.SNSAttached && this.m_SNS.NoiseSourcePreference == NoiseFigureEnums.NFNoiseSourceType.Smart)
            {
                this.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode).Enabled = true;

               if (this.m_EnableNewUncertCalc.Value)
                {
                    IEnumParameter eNewUncertCalcNoiseSource = this.DataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
                    eNewUncertCalcNoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].Enabled = true;
                }
            }

            IBooleanParameter usbPreampConnectedState = this.DataDictionary.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            // The Auto external-preamp uncertainty choice is enabled only when a USB preamp is
            // connected and the new uncertainty calculation is on.
            if (usbPreampConnectedState.Value && this.m_EnableNewUncertCalc.Value)
            {               
                IEnumParameter eUsbPreampState = this.DataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);                
                eUsbPreampState.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].Enabled = true;
            }

            // Basic calibration can be chosen only while the internal calibration is valid.
            this.m_CalType.Members[CalType.Basic].Enabled = NoiseFigureFunctions.IsInternalCalValid(this.DataDictionary);

            this.m_Calibration.UserCalValid = false;

            this.m_ReadingMeterResultFlag = false;
            this.m_NoiseFigureFrequencyResolver.Resolve();

            if (this.m_Calculator != null)
            {
                // Reactivates the resolver that OnPresetting deactivated, then lets the calculator
                // apply its own preset.
                this.m_Calculator.SweepParameters.UpperLowerResolver.Active = true;
                this.m_Calculator.OnPresetted();
            }
        }
        
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            if (this.m_AutoScalingHandler != null)
            {
                // Marks auto-scaling as recalling while the preset runs; OnPresetted clears it.
                this.m_AutoScalingHandler.IsRecalling = true;
            }

            // All three frequency-context members and the DSB up-conversion sideband are
            // re-enabled, so preset can select any of them.
            this.m_FrequencyContext.Members[FrequencyContext.InputFrequency].Enabled = true;
            this.m_FrequencyContext.Members[FrequencyContext.OutputFrequency].Enabled = true;
            this.m_FrequencyContext.Members[FrequencyContext.LoFrequency].Enabled = true;

            this.DataDictionary.SafeGet<IEnumParameter>("UpConvSideband").Members[SideBandTypes.Dsb].Enabled = true;

            if (this.m_Calculator != null)
            {
                this.m_Calculator.SweepParameters.UpperLowerResolver.Active = false;
            }
        }
        
        private void ApplyCalValueChanged(object sender, EventArgs e)
        {
            // The calibration status is updated on every change. The restart is skipped while
            // calibrating so the calibration sweep is not disturbed.
            m_Calibration.UpdateCalStatus();
            if (!m_CalInProgress)
                AbortAndRestart();
        }
        
        private void CalTypeValueChanged(object sender, EventArgs e)
        {
            // Basic calibration disables Apply Cal and clears the user-cal uncal bit. It also
            // reports an error when a system downconverter is on.
            if ((CalType)this.m_CalType.Value == CalType.Basic)
            {
                this.m_ApplyCal.Enabled = false;

                this.m_MessageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCal);
                if (this.m_SystDownConv.Value)
                {
                    this.m_MessageService.PostErrorMsg(CCLApi.ScpiStatusNumber.Error_121, NoiseFigureResources.InternalCalwithSystemConverter);
                }
            }

            this.m_Calibration.UpdateCalStatus();

            // Result checking on restart is requested for every calibration type except User.
            bool reCheckResult = ((CalType)this.m_CalType.Value != CalType.User);
            bool savedABrtFlag = this.m_AbortCalInAbortAndRestart;

            // Switching to User while a calibration runs clears m_AbortCalInAbortAndRestart for
            // this restart only, so the calibration in progress is not aborted.
            if (this.m_CalInProgress && (CalType)this.m_CalType.Value == CalType.User)
            {
                m_AbortCalInAbortAndRestart = false;
            }

            this.NFAbortAndRestart(reCheckResult);

            // The saved flag is restored after the restart, whatever value it held before.
            this.m_AbortCalInAbortAndRestart = savedABrtFlag;           
        }
        
        private void EventHandleSystDownConv(object sender, EventArgs e)
        {
            if ((CalType)this.m_CalType.Value == CalType.Basic)
            {
                this.m_MessageService.PostErrorMsg(CCLApi.ScpiStatusNumber.Error_121, NoiseFigureResources.InternalCalwithSystemConverter);
            }

            // The abort-cal flag decides whether a running calibration is cancelled. A running YTF
            // optimisation is always cancelled.
            this.KillCalAndYtfOptimize(this.m_AbortCalInAbortAndRestart);
            this.AbortAndRestart();
        }
        
        private void EventHandleIsSNSChanged(object sender, EventArgs e)
        {
            // Changes are ignored while this measurement is not the active one.
            if (!this.IsActive)
            {
                return;
            }

            this.UpdateSNSAttached();
      
            this.UpdateNoiseSourceState(false);            
        }
        
        private void UpdateSNSAttached()
        {
            try
            {
                // The attached state is copied from m_ThreadSNSAttached. A detached source returns
                // here with no restart.
                this.m_SNS.SNSAttached = this.m_ThreadSNSAttached.Value;

                if (!this.m_SNS.SNSAttached)
                {
                    return;
                }

                // When the source change calls for recalibration, the calibration data is reset
                // and Apply Cal is forced On and disabled, as in CancelCalibration.
                bool recalCal = this.m_SNS.DoSNSChanged();

                if (recalCal)
                {
                    this.m_Calibration.NewCalData(299);

                    this.m_ApplyCal.Value = OnOffValue.On;
                    this.m_ApplyCal.Enabled = false;
                }
               
                this.NFAbortAndRestart(true);
            }
            catch (Exception ex)
            {
                // Exceptions are reported through DebugAssert and not rethrown, so the event
                // source never sees them.
                BriroDor.Utils.AssertUtil.DebugAssert("NoiseFigureMeasurement", false, "UpdateSNSAttached()", "Caught excpetion", ex);
            }
        }
        
        private void DownconvSidebandValueChanged(object sender, EventArgs e)
        {
            // A sender that is not an enum parameter is ignored; DSB selection only posts an
            // advisory and does not restart.
            IEnumParameter downconvSideband = sender as IEnumParameter;
            if (downconvSideband != null)
            {
                if ((SideBandTypes)downconvSideband.Value == SideBandTypes.Dsb)
                {
                    this.m_MessageService.PostAdvisoryMsg(NoiseFigureResources.DSBMeasHelp);
                }
            }
        }
        
        private void UsbPreampConnectionChanged(object sender, EventArgs e)
        {
            // Connection changes seen while the calibration is checking the signal path do not
            // restart the measurement.
            if (this.m_Calibration.CheckingSignalPath)
            {
                return;
            }
            
            this.EventHandleAbortAndRestart(sender, e);
        }
        
        // updates noise source state and restarts the measurement
        private void EventHandleNoiseSourceStateChanged(object sender, EventArgs eventArgs)
        {
            // The noise source state is updated before the restart so the restarted sweep uses it.
            this.UpdateNoiseSourceState(false);

            this.EventHandleAbortAndRestart(sender, eventArgs);
        }
        
        protected override void OnStateRecalling(object sender, EventArgs e)
        {
            base.OnStateRecalling(sender, e);

            if (this.m_Calculator != null)
            {
                // While a state is being recalled the resolver is inactive and auto-scaling is
                // flagged as recalling. OnStateRecalled undoes both.
                this.m_Calculator.SweepParameters.UpperLowerResolver.Active = false;
            }

            if (this.m_AutoScalingHandler != null)
            {
                this.m_AutoScalingHandler.IsRecalling = true;
            }
        }
        
        protected override void OnStateRecalled(object sender, EventArgs e)
        {
            base.OnStateRecalled(sender, e);

            if (this.m_Calculator != null)
            {
                this.m_Calculator.SweepParameters.UpperLowerResolver.Active = true;
            }
            
            if (this.m_AutoScalingHandler != null)
            {
                this.m_AutoScalingHandler.IsRecalling = false;
            }            
        }
        
        #region ON_RECALLED
        public void OnRecalled(object sender, EventArgs e)
        {
            // Finishes a recall: the calibration reloads its recalled data and the external LO
            // leaves recall mode and re-establishes its connections. Power-on persistents are then
            // marked changed and saved.
            this.m_Calibration.OnCalDataRecalled();

            this.m_ExtLOController.IsRecalling = false;
            this.m_ExtLOController.SetRecallConnections();
            
            this.m_PonPersistentChange = true;
            ((ApplicationBase)this._parentApp).SavePowerOnPersistents();
        }
        
        public void OnCalDataRecalled(BriroDor.Serialize.IDataSerializer sender, int index)
        {
            // Both arguments are null; EventHandleAbortAndRestart does not use its arguments.
            this.EventHandleAbortAndRestart(null, null);
        }
        #endregion

        #region GET_SET

        /// <summary>
        /// this method needs to be called AFTER updatemeasfreqlist
        /// </summary>
        /// <returns/>                
        protected override bool IsACFrequencyLowerThan10MHz()
        {
            // Only the first and last entries are checked. The result is true when either is below
            // 10 MHz, e.g. [5e6, 20e6] gives true, and an empty list gives false.
            if (this.m_MeasFrequencyList.Value.Length > 0)
            {
                if ((double)this.m_MeasFrequencyList.Value[0] >= 10E06
                && (double)this.m_MeasFrequencyList.Value[this.m_MeasFrequencyList.Value.Length - 1] >= 10E06)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        
        public double GetCalTCold()
        {
            // NaN signals that no user calibration is applied, so there is no cold temperature to
            // report.
            if (this.m_Calibration.UserCalApplied)
            {
                return this.m_Calibration.CalTCold;
            }

            return double.NaN;
        }
        
        private double GetLossCompValue(bool useBeforeTable, double freq)
        {
            double returnMe = 0;
            int pointCount = 0;
            double[] listFreqTable, listValueTable;
            // Selects the loss table before or after the DUT. Frequencies are searched in
            // ascending order and must pair index by index with the values.
            if (useBeforeTable == true)
            {
                pointCount = this.m_LossBeforeDUTFrequencies.Value.Length;
                listFreqTable = (double[])this.m_LossBeforeDUTFrequencies.Value.ToArray();
                listValueTable = (double[])this.m_LossBeforeDUTValues.Value.ToArray();
            }
            else
            {
                pointCount = this.m_LossAfterDUTFrequencies.Value.Length;
                listFreqTable = (double[])this.m_LossAfterDUTFrequencies.Value.ToArray();
                listValueTable = (double[])this.m_LossAfterDUTValues.Value.ToArray();
            }
            int previousIndex = 0;
            int followingIndex = 1;
            // followingIndex ends at the first entry above freq, or at pointCount. For freqs [1e9,
            // 2e9, 3e9] and freq 2.5e9 it stops at 2, so previousIndex is 1.
            while (followingIndex < pointCount && listFreqTable[followingIndex] <= freq)
            {
                // including when followingIndex == pointCount, so next time when we search below array index,
                // we will be exceed the bounds of either array, and the outer loop will exit
                followingIndex++;
            }
            // decrement by one restores a valid array index
            previousIndex = followingIndex - 1;

            // scenario: single freq list; freq is less than freq[0]
            if (followingIndex <= 1 && freq < listFreqTable[previousIndex])
            {
                // Below the first table frequency the first value is used without extrapolation,
                // e.g. freq 0.5e9 gives value[0].
                returnMe = listValueTable[0];
            }
            // scenario: freq == freq[i]
            else if (listFreqTable[previousIndex] == freq)
            {
               returnMe = listValueTable[previousIndex];
            } 
                // scenario: freq > freq[N-1]
            else if (followingIndex >= pointCount)
            {
                // Above the last table frequency the last value is held, e.g. freq 4e9 with three
                // points gives value[2]. A single-point table always returns value[0].
                returnMe = listValueTable[pointCount - 1];
            }
            // scenario: freq[i] < freq < freq[i+1]
            else if ((previousIndex != followingIndex))
            {
                double previousValue = listValueTable[previousIndex];
                double followingValue = listValueTable[followingIndex];
                // Between two points the value is interpolated, e.g. 2.5e9 between 2e9 and 3e9
                // lies halfway between value[1] and value[2] if Interpolate is linear.
                returnMe = NoiseFigureFunctions.Interpolate(
                    listFreqTable[previousIndex], previousValue,
                    listFreqTable[followingIndex], followingValue,
                    freq);
            }
            return returnMe;
        }
        
        /// <summary>
        /// Adjusts the RBW value when auto RBW is on
        /// </summary>
        /// <param name="measFreq">The measurement frequency</param>
        private void AdjustRbwWithMeasFreq(double measFreq)
        {
            // adjusts rbw when auto rbw on
            if (this.m_AutoRbw.Value)
            {
                // The auto RBW is previewed for the measured frequency and written only when it
                // differs. This avoids a change event when the value is already correct.
                double autoRbw = NoiseFigureFunctions.PreviewRbw(true, this.m_ResolutionBW, measFreq);
                if (this.m_ResolutionBW.Value != autoRbw)
                {
                    // m_RBWAutoAdjusting is set only around the write, so code that reads it can
                    // tell an automatic RBW change from a user one.
                    m_RBWAutoAdjusting = true;
                    this.m_ResolutionBW.Value = autoRbw;
                    this.m_MacMeas.ResolutionBW = this.m_ResolutionBW.Value;
                    m_RBWAutoAdjusting = false;
                }
            }

            // adjusts swp time when
            //   calibrating &
            //   sweep average state is on &
            //   swp time was auto before cal
            if (this.m_CalInProgress && this.m_SweepAverageState.Value
                && this.m_PreCalAutoSweepTime)
            {
                // Sweep time becomes 64000 divided by RBW, times the average count. For example,
                // RBW 4e6 with 10 averages gives 64000 / 4e6 * 10 = 0.16.
                this.m_SweepTime.Value = 64000d / this.m_ResolutionBW.Value *
                                              this.m_SweepAverageNumber.Value;
            }
        }
        #endregion
    }
}
