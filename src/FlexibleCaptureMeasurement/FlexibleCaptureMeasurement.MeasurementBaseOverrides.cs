/*
 * Runs a list-sequenced capture through the base measurement lifecycle by driving a MAC
 * measurement object and a shared sequence descriptor. ConstructRelationWithMac must run before
 * any lifecycle step: it creates or reuses both objects, links them, and hands the same sequence
 * to the remote result manager. OnSetup rebuilds the sequence from flat per-acquisition and
 * per-analysis-step parameter arrays while holding the data object's lock, then sends settings to
 * the MAC unless a critical error was found. The shared flag m_HasCriticalError is set in OnSetup
 * and can only be raised further in OnPostSetup; it gates OnReady and OnAcquisition and triggers a
 * MAC abort. Event handlers then publish status bits, pass/fail results and RF envelope traces,
 * and they track the first failing acquisition and step.
 */
using System;
using System.Diagnostics;

using Keysight.SA.Data;

using Keysight.Ccl.Api;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.StateMachine;

using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    #region FlexibleCaptureMeasurement class
    /// <summary>
    /// FlexibleCaptureMeasurement class
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        #region APEX Physics
        /// <summary>
        /// construct MAC measurement based on application name
        /// </summary>
        /// <param name="appName">application name to create MAC measurement instance</param>
        public void ConstructRelationWithMac(string appName, System.Reflection.Assembly assembly)
        {
            // The physics service's host name becomes the MAC measurement's data source location
            // below.
            IPhysicsRequestFactories Physics = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            MAC.MacFactory factory = MacMetaFactory.Create();
            // The MAC measurement is created only on the first call and reused afterwards. Its
            // capacity is FlexCapConstants.MAX_NUM_OF_ACQUISITIONS, and the cast requires the
            // factory to return a ListSequencerMac.
            if (null == m_macMeas)
            {
                m_macMeas = (ListSequencerMac)factory.CreateMeasurement("BriroDor.MAC.ListSequencerMac", appName, assembly, FlexCapConstants.MAX_NUM_OF_ACQUISITIONS);
            }
            // Links the MAC measurement to the base class's array manager observer, the same
            // observer the sequence descriptor receives below.
            m_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            m_macMeas.DataSourceLocation = Physics.HostName;
            //set platform db
            m_macMeas.PlatformDatabase = _platformDatabase;
            // Initialization is called only after the data source location and platform database
            // have been assigned.
            m_macMeas.Initialize(null);

            // The sequence is built once from the MAC's variables. The abort handler is attached
            // inside this null check, so repeated calls do not subscribe it twice.
            if (null == m_Sequence)
            {
                m_Sequence = new BriroDor.MAC.Sequencer.SequenceDescriptor(base.ArrayManagerObserver, m_macMeas.Variables);
                m_Sequence.Aborted += new EventHandler(OnSequenceAborted);
            }
            // Every call resets the sequence before the MAC measurement and the remote result
            // manager are pointed at it.
            m_Sequence.Reset();
            m_macMeas.Sequence = m_Sequence;

            // The remote result manager reads from the same sequence instance that the MAC
            // measurement runs.
            m_RemoteResultManager.Sequence = m_Sequence;

            // The diagnostic acquisition group is recreated on each call and attached to the SCPI
            // extender under this measurement's SCPI name.
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
            m_diagDataAcqParamGroup.ConnectScpi(this.ScpiExtender);

            // Each diagnostic setting is written twice: first through the plain property here,
            // then through the matching parameter's Value below.
            m_diagDataAcqParamGroup.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.NotApplicable;
            m_diagDataAcqParamGroup.PhysicsSourceLocation = "PSA1";
            m_diagDataAcqParamGroup.SimulationType = BriroDor.MAC.PhysicsEnums.SimulationType.None_real_measurements;
            m_diagDataAcqParamGroup.SignalInput = Types.SignalInput.Available_RF_In;

            m_diagDataAcqParamGroup.PhysicsSourceLocationTypeEnum.Value = BriroDor.MAC.PhysicsEnums.LocationType.NotApplicable;
            m_diagDataAcqParamGroup.LanSourceLocation.Value = "PSA1";
            m_diagDataAcqParamGroup.SimulationTypeEnum.Value = BriroDor.MAC.PhysicsEnums.SimulationType.None_real_measurements;
            m_diagDataAcqParamGroup.SignalInputEnum.Value = Types.SignalInput.Available_RF_In;
        }

        /// <summary>
        /// catch and handle the sequence abort event
        /// </summary>
        /// <param name="sender">the object instance that issued the event</param>
        /// <param name="e">The EventArgs instance containing event data</param>
        void OnSequenceAborted(object sender, EventArgs e)
        {
            // Forwards an abort raised by the sequence to this measurement's own Abort.
            Abort();
        }
        #endregion // APEX Physics

        #region Overridden MeasurementBase Methods
        /// <summary>
        /// overrident Dispose to Dispose physics objects
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The MAC measurement and the sequence are disposed only when disposing is true. The
            // fields are nulled on both paths.
            if (disposing)
            {
                if (null != m_macMeas)
                {
                    m_macMeas.Dispose();
                }

                if (null != m_Sequence)
                {
                    // The handler is detached before the sequence is disposed, so the sequence no
                    // longer refers to this measurement.
                    m_Sequence.Aborted -= new EventHandler(OnSequenceAborted);
                    m_Sequence.Dispose();
                }
            }

            // get rid of these guys
            m_macMeas = null;
            m_Sequence = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Overrident OnAppPresetted for Presetting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnAppPresetted(object sender, EventArgs e)
        {
            base.OnAppPresetted(sender, e);

            // Clears the per-acquisition configuration-set selections after a preset.
            // ConstructSequence then finds no entries and assigns no configuration set until new
            // selections are made.
            m_AcqConfigureSelection.Clear();
        }

        /// <summary>
        /// Overrident OnSetup
        /// </summary>
        protected override void OnSetup()
        {
            // Start time for the elapsed-time trace written at the end of OnAcquisition.
            m_DiagTimer = DateTime.Now;  //for Diag9999 usage
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnSetup() Start", "LSEQ Time Stamp");

            // Holding DataObject.SyncRoot keeps the sequence rebuild, the error checks and the MAC
            // setup inside one locked section, so other holders of that lock never see a partly
            // built sequence.
            lock (DataObject.SyncRoot)
            {
                // construct the sequence object
                ConstructSequence();

                // The verify helpers return true when no error is found, so their results are
                // negated. A critical error blocks cooperation construction and MAC setup. A
                // general error is only recorded.
                m_HasCriticalError = !FlexCapCommonFunctions.verifyErrorsToAbort(m_Sequence);
                m_HasGeneralError = !FlexCapCommonFunctions.verifyCommonErrors(m_Sequence);
                
                // let's go...
                if (!m_HasCriticalError)
                {
                    m_Sequence.ConstructCooperation();
                }

                if (!m_HasCriticalError)
                {
                    // send the MAC parameters to the MAC class, so system knows what to do
                    SetParametersToMac();

                    // let's go...
                    m_macMeas.SetupAllParameters = true;
                    // SetupAllParameters is set to true before every Setup call.
                    m_macMeas.Setup();
                }
                
                // The operation-mode-changed flag is cleared after every setup, even when a
                // critical error stopped it.
                m_SequenceOpModeChanged = false;                
            }

            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnSetup() Complete", "LSEQ Time Stamp");
        }

        /// <summary>
        /// Overrident OnReady
        /// </summary>
        protected override void OnReady()
        {
            // A critical error from OnSetup or OnPostSetup skips all readiness work and aborts the
            // MAC measurement instead.
            if (!m_HasCriticalError)
            {
                // Waits for pending auto alignments unless auto alignment is off. Alignment is
                // then disallowed until AbortMacMeas or OnMacCompleted allows it again.
                if (AutoAlignType.AutoAlignNone != (AutoAlignType)m_AutoAlignType.Value)
                {
                    IAlignmentService Alignment = InstrumentServiceProvider.GetService<IAlignmentService>();
                    Alignment.WaitForAutoAlignments();
                }
                AutoAlignAllowed = false;

                // Copies the preparing state from the data dictionary entry. AbortMacMeas and
                // OnProcessResults later clear it.
                m_PreparingStatus.Value = base.DataDictionary.SafeGet<IBooleanParameter>("List Seq Init Preparing State").Value;

                m_macMeas.DoReadyForAcquisition();            
            }
            else
                AbortMacMeas();
        }

        /// <summary>
        /// Overrident OnAcquisition
        /// </summary>
        protected override void OnAcquisition()
        {
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnAcquisition() Start", "LSEQ Time Stamp");

            // With a critical error no acquisition runs, and only the trace lines are written.
            if (!m_HasCriticalError)
                m_macMeas.Execute();

            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnAcquisition() Complete", "LSEQ Time Stamp");
            // Logs the milliseconds since OnSetup stored m_DiagTimer. For example, a setup started
            // 250 ms earlier logs 250.
            Trace.WriteLineIf(DiagHelper.ElapsTimeEnabled, String.Format(": [Application] Application Initial time is {0}", (DateTime.Now - m_DiagTimer).TotalMilliseconds), "LSEQ Time Stamp");
        }

        /// <summary>
        /// Abort MAC Measurement
        /// </summary>
        private void AbortMacMeas()
        {
            // Shared abort path used by OnReady, OnPostSetup and OnAbort. It stops the MAC
            // measurement, allows auto alignment again, yields the thread and clears the preparing
            // state.
            m_macMeas.Abort();
            AutoAlignAllowed = true;
            // Sleep(0) gives up the rest of the current time slice.
            System.Threading.Thread.Sleep(0);
            m_PreparingStatus.Value = false;
        }

        /// <summary>
        /// handle MAC AnalysisStepCompletedEvent. Flag the SAM manager results as updated for the active step
        /// </summary>
        void OnAnalysisStepCompleted(object sender, EventArgs e)
        {
            AnalysisStepCompletedEventArgs args = e as AnalysisStepCompletedEventArgs;

            // Only completions for the currently selected acquisition and step flag the results as
            // updated. For example, with active acquisition 2 and step 3, an event for acquisition
            // 2 step 1 is ignored.
            if ((args.AcquisitionNumber == m_AcqActive.Value) && (args.AnalysisStepNumber == m_AnalysisStepActive.Value))
            {
                m_SAMManager.ResultsUpdated = true;
            }
        }

        /// <summary>
        /// handle MAC ResetBufferEvent.
        /// </summary>
        private void OnResetBuffer(object sender, EventArgs e)
        {
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnResetBuffer() Start", "LSEQ Time Stamp");

            // Both the float and the double array managers drop their segments before the observer
            // raises its allocate-segments event.
            GetArrayManager<float>().ClearSegments();
            GetArrayManager<double>().ClearSegments();

            base.ArrayManagerObserver.RaiseAllocateArraySegmentsEvent();

            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnResetBuffer() Complete", "LSEQ Time Stamp");
        }

        /// <summary>
        /// Handle MAC PostSetup event
        /// Abort on critical error; otherwise update the actual mechanical attenuation and IF gain
        /// </summary>
        void OnPostSetup(object sender, System.EventArgs e)
        {
            PostSetupEventArgs PostSetupResult = (PostSetupEventArgs)e;
            // Both flags only accumulate: once set by OnSetup or an earlier event, they stay set.
            // A failed preview setting makes the error critical; a failed automatic RF level
            // setting makes it general.
            m_HasCriticalError = m_HasCriticalError || !(PostSetupResult.PreviewSettingPassed);
            m_HasGeneralError = m_HasGeneralError || !(PostSetupResult.AutoSetRFLevelPassed);

            // On a critical error, UI results are published before the abort, so status bits and
            // pass/fail reflect the failed setup.
            if (m_HasCriticalError)
            {
                UpdateUIResults();
                AbortMacMeas();
            }
            else
            {
                // Without a critical error, the mechanical attenuation and IF gain the MAC
                // actually applied are copied into the displayed parameters.
                m_ActualMechAtten.Value = m_macMeas.MechAttenuation;
                m_ActualIfGain.Value = m_macMeas.ListSeqIFGain;
            }
        }

        /// <summary>
        /// Handle MAC Completed event
        /// </summary>
        void OnMacCompleted(object sender, System.EventArgs e)
        {
            // Signals completion to the state machine, then allows the auto alignment that OnReady
            // disallowed.
            SignalMeasControlEv(MeasControlEv.Completed);
            AutoAlignAllowed = true;
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// FlexibleCapture specific message posting
        /// </summary>
        void PostMacSettingsConflictMessage(string errMsg, int acqNumber, int stepNumber)
        {
            // The suffix depends on which numbers are known. Acquisition 0 posts the message
            // alone. Acquisition 3 with step 0 appends buildErrorString(3). Acquisition 3 with
            // step 2 appends buildErrorString(3, 2). A negative acquisition, or a negative step
            // with a positive acquisition, posts nothing.
            if (acqNumber == 0)  //for error with unknown acq number
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict_221, errMsg);
            }
            else if (acqNumber > 0 && stepNumber == 0)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict_221, errMsg + FlexCapCommonFunctions.buildErrorString(acqNumber));
            }
            else if (acqNumber > 0 && stepNumber > 0)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict_221, errMsg + FlexCapCommonFunctions.buildErrorString(acqNumber, stepNumber));
            }
        }
        #endregion

        #region FlexibleCapture processing
        /// <summary>
        /// Fills m_SequenceFetchResult and the three-entry m_FirstFailErrorInfo with the first
        /// failing acquisition number, its step number and that step's measurement bitmap.
        /// </summary>
        private void GetFirstFailOrError()
        {   
            // When the sequence did not fail and is complete, all three entries and the fetch
            // result hold the pass/fail value cast to int.
            if ((m_Sequence.SequencePassFail != BriroDor.MAC.MeasurementResult.Fail) &&
                (m_Sequence.SequenceIntegrity == BriroDor.MAC.IntegrityResult.Complete))
            {
                m_SequenceFetchResult.Value = (int) m_Sequence.SequencePassFail;
                m_FirstFailErrorInfo[0] = m_SequenceFetchResult.Value;
                m_FirstFailErrorInfo[1] = m_SequenceFetchResult.Value;
                m_FirstFailErrorInfo[2] = m_SequenceFetchResult.Value;
            }
            else
            {
                Boolean isFailFound = false;
                int firstFailAcq = 0;
                int firstFailStep = 0;
                int firstFailBitmap = 0;

                // Acquisitions are scanned in order. The first one that is incomplete or failed is
                // searched for its first step that is incomplete or failed.
                for (firstFailAcq = 0; firstFailAcq < m_NumberOfAcq.Value; firstFailAcq++)
                {
                    BriroDor.MAC.Sequencer.AcquisitionDescriptor checkAcq = m_Sequence.Acquisition(firstFailAcq);
                                        
                    if ((checkAcq.AcquisitionIntegrity != IntegrityResult.Complete) || 
                        (checkAcq.AcquisitionPassFail == MeasurementResult.Fail))
                    {
                        for (firstFailStep = 0; firstFailStep < m_NumberOfAnalysisSteps[firstFailAcq].Value; firstFailStep++)
                        {
                            BriroDor.MAC.Sequencer.AnalysisStepDescriptor checkStep = m_Sequence.Acquisition(firstFailAcq).LogicalAnalysisStep(firstFailStep);

                            if ((checkStep.AnalysisStepIntegrity != IntegrityResult.Complete) || 
                                (checkStep.AnalysisStepPassFail == MeasurementResult.Fail))
                            {
                                //Get the analysis bitmap based on the reference number
                                int seqarg = FlexCapCommonFunctions.ComputeAnalysisStepReference(firstFailAcq+1, firstFailStep+1);
                                // The bitmap index comes from ComputeAnalysisStepReference, called
                                // with 1-based acquisition and step numbers.
                                firstFailBitmap = m_AnalysisStepMeasBitMap[seqarg].Value;
                                isFailFound = true;
                                break;
                            }
                        }
                        // The outer scan stops at the first flagged acquisition. If none of its
                        // steps is flagged, isFailFound stays false.
                        break;
                    }
                }

                // Stored numbers are 1-based. For example, a failure found at acquisition index 1,
                // step index 0 stores 2, 1 and that step's bitmap.
                if (isFailFound)
                {
                    m_SequenceFetchResult.Value = firstFailAcq + 1;
                    m_FirstFailErrorInfo[0] = firstFailAcq + 1;
                    m_FirstFailErrorInfo[1] = firstFailStep + 1;
                    m_FirstFailErrorInfo[2] = firstFailBitmap;
                }
                else
                {
                    // Without a located failure, acquisition 1, step 1 and the first analysis
                    // step's bitmap are stored.
                    m_SequenceFetchResult.Value = 1;
                    m_FirstFailErrorInfo[0] = 1;
                    m_FirstFailErrorInfo[1] = 1;
                    m_FirstFailErrorInfo[2] = m_AnalysisStepMeasBitMap[0].Value;
                }
            }
        }
        #endregion // FlexibleCapture processing

        #region Overridden MeasurementBase Methods
        /// <summary>
        /// Overidden OnProcessResults 
        /// </summary>
        protected override void OnProcessResults()
        {
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnProcessResults() Start", "LSEQ Time Stamp");

            // The diagnostic sleep from "DiagSleepTime" is applied only when the sequence analyzer
            // license check passes.
            bool SALicense = BriroDor.MAC.Utilities.CheckSequenceAnalyzerLicense(SequenceAnalyzerType.ListSequencer);

            if (SALicense)
            {
                int sleepMilliseconds = base.DataDictionary.SafeGet<IIntParameter>("DiagSleepTime").Value;
                System.Threading.Thread.Sleep(sleepMilliseconds);
            }

            // List sequencer mode publishes UI results. Any other mode fills the slow IQ result
            // arrays instead.
            if (ListSequencerOperationMode.ListSequencer == (ListSequencerOperationMode)m_SeqAnalyzerOpMode.Value)
            {
                UpdateUIResults();
            }
            else
            {
                #region SlowIQ analysis results            
                m_SlowIQAcqNumber.Value = m_macMeas.SlowIQAcqNumber;
                for (int acq = 0; acq < m_SlowIQAcqNumber.Value; acq++)
                {
                    // The sample rate is the reciprocal of the acquisition's actual sample
                    // interval. For example, an interval of 0.5 gives a rate of 2.
                    m_SlowIQActualSampleRate[acq] = 1 / m_Sequence.Acquisition(acq).ActualSampleInterval;
                    m_SlowIQAcqPoints[acq] = m_Sequence.Acquisition(acq).AcquisitionPoints;                    
                }

                // After filling, both arrays are trimmed to the slow IQ acquisition count.
                m_SlowIQActualSampleRate.Resize(m_SlowIQAcqNumber.Value);
                m_SlowIQAcqPoints.Resize(m_SlowIQAcqNumber.Value);
                m_SlowIQStatus.Value = FlexCapEnums.FlexCapSlowIQStatus.DONE;
                #endregion
            }

            // The mode always returns to list sequencer after processing, so a slow IQ run covers
            // only one pass.
            m_SeqAnalyzerOpMode.Value = ListSequencerOperationMode.ListSequencer;  // changed back LSEQ mode for next run
            m_PreparingStatus.Value = false;

            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnProcessResults() Complete", "LSEQ Time Stamp");
        }

        /// <summary>
        /// Fetch RF Envelope data (raw data, max/min hold) from mac measurement and push the results to RFEnvelopeResultManager
        /// </summary>
        private void UpdateRFEnvelope()
        {  
            // Runs only when the RF envelope manager is enabled. The active step's bitmap must
            // contain the RF envelope bit for trace data to be pushed; otherwise raw envelope data
            // is disabled.
            if (m_RFEnvelopeResultManager.Enabled)
            {
                if ((m_AnalysisStepActiveMeasBitMap.Value & (int)BriroDor.Types.ListSequencerMeasBitMap.MeasureRFEnvelope) != 0)
                {
                    // Takes the envelope measurement of the active acquisition and step. It
                    // supplies the X and Y arrays plus three scalar results: RMS, average and
                    // peak-to-average.
                    MeasurementDescriptorBase envelopMeasurement = m_Sequence.GetMeasurement(m_AcqActive.Value, m_AnalysisStepActive.Value, BriroDor.Types.ListSequencerMeasBitMap.MeasureRFEnvelope);
                    m_RFEnvelopeResultManager.UpdateRFEnvelopeTraceData(
                        envelopMeasurement.GetMeasurementResultArray((int)BriroDor.MAC.Sequencer.RFEnvelopeResultPage.X_AXIS_VALUE),
                        envelopMeasurement.GetMeasurementResultArray((int)BriroDor.MAC.Sequencer.RFEnvelopeResultPage.Y_AXIS_VALUE),
                        envelopMeasurement.GetMeasurementResult((int)BriroDor.MAC.Sequencer.RFEnvelopeScalarResultPage.RF_RMS),
                        envelopMeasurement.GetMeasurementResult((int)BriroDor.MAC.Sequencer.RFEnvelopeScalarResultPage.RF_AVERAGE),
                        envelopMeasurement.GetMeasurementResult((int)BriroDor.MAC.Sequencer.RFEnvelopeScalarResultPage.RF_PEAK_TO_AVERAGE)
                    );                       
                }
                else
                {
                    m_RFEnvelopeResultManager.DisableRFEnvelopRawData();
                }
            }                
        }

        /// <summary>
        /// Abort and Restart Measurement
        /// </summary>
        /// <param name="forceRestart">the flag of force restart. "True" meaning force restart; Otherwise, "false"</param>
        public override void AbortAndRestart(bool forceRestart)
        {
            // Nothing happens while the application is recalling a sequence. Otherwise the
            // max-hold and min-hold traces are reset before the restart, so they do not carry over
            // from the previous run.
            if (!ParentApplication.IsSequenceRecalling)
            {
                m_RFEnvelopeResultManager.ResetMaxHoldTrace();
                m_RFEnvelopeResultManager.ResetMinHoldTrace();

                // kick off the MAC Meas state machine
                base.AbortAndRestart(forceRestart);
            }
        }

        /// <summary>
        /// Update LseqStatusBits and sequence pass/fail result
        /// </summary>
        private void UpdateUIResults()
        {   
            // Status bits from the MAC measurement are applied before pass/fail and envelope data
            // are refreshed, and the results are then flagged as updated.
            _statusBitsManager.SetStatusBitsWithCustomMessage(m_macMeas.StatusBits);

            m_SeqPassFail.Value = m_Sequence.SequencePassFail;

            //Fetch RFEnvelope data and update RFEnvelopeManager  
            UpdateRFEnvelope();
            m_SAMManager.ResultsUpdated = true;        
        }
        
        /// <summary>
        /// Handle Abort measurement
        /// </summary>
        /// <param name="lastState">last state before abort</param>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnAbort() Start", "LSEQ Time Stamp");
            // After an abort, -1 marks every fetch entry, which keeps them apart from the 1-based
            // values set by GetFirstFailOrError.
            m_FirstFailErrorInfo[0] = -1;
            m_FirstFailErrorInfo[1] = -1;
            m_FirstFailErrorInfo[2] = -1;
            m_SequenceFetchResult.Value = -1;

            AbortMacMeas();
            // The MAC is aborted before the read/fetch-all result array is reset.
            m_MeasReadFetchAllResults.ResetArray();

            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] OnAbort() Complete", "LSEQ Time Stamp");
        }

        /// <summary>
        /// Waiting to check if SAMManager has acquired results of measurement based on acq number (starts from 1)
        /// </summary>
        /// <param name="acqNumber">Acquisition number (starts from 1)</param>
        /// <param name="stepNumber">Analysis step number, or -1 to check the acquisition only</param>
        /// <returns>Returns true if any result of Analysis Step has found; otherwise, returns "false"</returns>
        private bool AsyncWaitForResults(int acqNumber, int stepNumber = -1)
        {            
            bool retVal = false;
            bool instHasResult = false;

            // A stepNumber of -1 checks only whether the acquisition exists. Any other value
            // checks that specific analysis step.
            if (stepNumber == -1)
            {
                instHasResult = FlexCapCommonFunctions.CheckAcqExist(acqNumber);
            }
            else
            {
                instHasResult = FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber);
            }

            if (instHasResult)
            {
                // acqNumber is 1-based, so the sequence is indexed with acqNumber - 1.
                AcquisitionDescriptor currAcq = m_Sequence.Acquisition(acqNumber - 1);
                if (currAcq != null)
                {
                    // Blocks until this acquisition has results, then follows cooperation to the
                    // last cooperated acquisition. If that acquisition is the sequence's final
                    // one, it also waits for the whole measurement. For example, in a
                    // 4-acquisition sequence where acquisition 3 cooperates into 4, asking for 3
                    // ends in WaitMeasureDone.
                    currAcq.WaitForResults();

                    currAcq = FlexCapCommonFunctions.GetLastCooperatedAcquisition(m_Sequence, currAcq);
                    if (m_Sequence.NumberOfAcquisitions == currAcq.AcquisitionNumber)
                    {
                        WaitMeasureDone();
                    }
                    retVal = true;
                }
            }
            return retVal;
        }
        #endregion

        #region internal functions
        /// <summary>
        /// Rebuilds the sequence from the parameter arrays. Each acquisition gets a descriptor, an
        /// optional configuration set and its slice of the flat analysis-step arrays. Per-standard
        /// flags record which radio standards are present.
        /// </summary>
        private void ConstructSequence()
        {
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] ConstructSequence() Start", "LSEQ Time Stamp");

            int currAnalysisStep = 0;
          
            // All radio-standard flags are cleared first. The loop below can only set them.
            m_HasGsmMeas = m_HasWcdmaMeas = m_HasCdma2kMeas = m_HasEvdoMeas = m_HasLteMeas = m_HasLteTddMeas = m_HasTdscdmaMeas = m_hasWlanMeas = m_HasBluetoothMeas = false;
        
            m_Sequence.Reset();

            //configuration set shared by cooperated acquisitions
            ModeInterfaceBase cooperationConfigurationSet = null;
                       
            // m_NumberOfAcq.Value sets how many acquisitions are built.
            for (int acq = 0; acq < m_NumberOfAcq.Value; acq++)
            {
                ListSequencerInstrumentGain instrumentGain = ListSequencerInstrumentGain.None;
                double electronicAtten = 0;
                bool MPAdapterPreamp = false;
                // The per-acquisition gain, electronic attenuation and preamp values are used
                // unless RF input power ranging is available and OPTIMIZED_MEMORY is set. In that
                // case the fixed values Low, -20 and false are used.
                if (!BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
                {
                    instrumentGain = (ListSequencerInstrumentGain)m_AcqInstrumentGainEnum[acq].Value;
                    electronicAtten = m_AcqElectronicAtten[acq].Value;
                    MPAdapterPreamp = m_AcqMPAdapterPreamp[acq].Value;
                }
                else //define a safe setting for standard MAC LSEQ
                {
                    instrumentGain = ListSequencerInstrumentGain.Low;
                    electronicAtten = -20;
                    MPAdapterPreamp = false;
                }


                #region Configuration set
                ModeInterfaceBase acqConfigurationSet = null;
                // Selections are keyed by 1-based acquisition number. A set is used only when both
                // the selection and the named configuration set exist.
                if ((m_AcqConfigureSelection.ContainsKey(acq + 1) == true) && (m_ConfigureSets.ContainsKey(m_AcqConfigureSelection[acq + 1]) == true))
                {
                    acqConfigurationSet = m_ConfigureSets[m_AcqConfigureSelection[acq + 1]].MacInterface;

                    // A configuration set whose interface name differs from the one for this
                    // acquisition's radio standard triggers a warning and is dropped.
                    if (acqConfigurationSet.Name != BriroDor.MAC.Sequencer.ModeInterfaceBase.GetRadioStdInterfaceName((ListSequencerRadioStandard)m_AcqRadioStandard[acq].Value))
                    {
                        //[Spontaneous Message] Force to unassign configuration set if configuration and radio standard selection are mismatched
                        _messageServiceRef.PostWarningMsg(ScpiStatusNumber.SettingsConflict_221, "Configuration is not supported in radio standard " + m_AcqRadioStandard[acq].Value + FlexCapCommonFunctions.buildErrorString(acq + 1));
                        acqConfigurationSet = null;
                    }
                }

                //Configuration cooperation
                if ((ListSequencerCooperationType)m_AcqCooperationType[acq].Value != ListSequencerCooperationType.Independent)
                {
                    // A CooperateReceive acquisition stores its set for later acquisitions. Any
                    // other non-independent type takes the stored set in place of its own. For
                    // example, if acquisition 1 receives with set A, a cooperating acquisition 2
                    // uses A. The stored set is not cleared between acquisitions.
                    if ((ListSequencerCooperationType)m_AcqCooperationType[acq].Value == ListSequencerCooperationType.CooperateReceive)
                        cooperationConfigurationSet = acqConfigurationSet;
                    else
                        acqConfigurationSet = cooperationConfigurationSet;
                }
                #endregion //Configuration set

                // The descriptor is built with the 1-based acquisition number and the radio band
                // for that number. The argument after trigger delay is always 0.
                AcquisitionDescriptor newAcquisition = AcquisitionDescriptorFactory.NewAcquisition(
                    m_Sequence,
                    acq + 1,
                    FlexCapCommonFunctions.GetRadioBand(acq + 1),
                    (ListSequencerRadioStandard)m_AcqRadioStandard[acq].Value,
                    (RadioDevice)m_AcqDevice[acq].Value,
                    m_AcqFrequency[acq].Value,
                    m_AcqAvgNumber[acq].Value,
                    m_AcqPeakPower[acq].Value,
                    instrumentGain,
                    electronicAtten,
                    m_AcqTransitionTime[acq].Value,
                    m_AcqDuration[acq].Value,
                    (ListSequencerTriggerInput)m_AcqInputTrigger[acq].Value,
                    m_AcqTriggerLevel[acq].Value,
                    m_AcqTriggerDelay[acq].Value,
                    0,
                    (ListSequencerTriggerOutput)m_AcqOutputTrigger[acq].Value,
                    m_SlowIQAcqIFBW[acq].Value,
                    m_SlowIQAcqSampleInterval[acq].Value,
                    m_SlowIQAcqDecimationFactor[acq].Value,
                    (MultiportAdapterInputPort)m_AcqMPAdapterInputport[acq].Value,
                    MPAdapterPreamp,
                    (ListSequencerCooperationType)m_AcqCooperationType[acq].Value,
                    (BriroDor.Types.RfInputPort)m_AcqSignalInputPort[acq].Value,
                    acqConfigurationSet
                );

                //- Add analysis steps for the acquisition
                int AnalysisBitmapComboOR = 0;  //map for checking radio standard, as long as one of analysis steps selects the measurement, the radio standard has been selected
                
                // Analysis step parameters sit in one flat array for all acquisitions, and
                // acqReferenceNum is this acquisition's start offset. For example, step counts of
                // 2 and 3 use indices 0–1 for the first acquisition and 2–4 for the second.
                int acqReferenceNum = currAnalysisStep;
                int logicalStepNumber = 1;
                for (int i = acqReferenceNum; i < m_AnalysisStepsReference[acq].Value + acqReferenceNum; i++)
                {
                    // Logical step numbers restart at 1 for each acquisition, while the array
                    // index keeps running.
                    AnalysisStepDescriptor step1 = new AnalysisStepDescriptor
                    (
                        newAcquisition,
                        m_AnalysisStepMeasBitMap[i].Value,
                        logicalStepNumber,
                        m_AnalysisStepOffset[i].Value,
                        m_AnalysisStepInterval[i].Value,
                        m_AnalysisStepExpPower[i].Value
                    );
                    newAcquisition.AddAnalysisStep(step1);

                    // One step selecting a measurement is enough for its bit to appear in the
                    // combined bitmap.
                    AnalysisBitmapComboOR |= m_AnalysisStepMeasBitMap[i].Value;  //collecting analysis measurements for checking if existence of radio standard

                    logicalStepNumber++;
                }
                // Moves the offset past this acquisition's steps, so the next acquisition starts
                // on its own slice.
                currAnalysisStep += m_AnalysisStepsReference[acq].Value; //update Analysis Step parameter array index

                m_Sequence.AddAcquisition(newAcquisition);

                // measured is true when the combined bitmap has any bit outside the mask
                // 0x0018000F. For example, 0x00000001 gives false and 0x00000010 gives true.
                bool measured = ((AnalysisBitmapComboOR & ~0x0018000F) != 0);   //checking if existence of radio standard

                // The |= updates keep a flag set once any acquisition of that standard has a
                // measurement.
                switch ((ListSequencerRadioStandard)m_AcqRadioStandard[acq].Value)
                {
                    // SlowIQ acquisitions set no standard flag.
                    case ListSequencerRadioStandard.SlowIQ:
                        break;
                    case ListSequencerRadioStandard.GSM:
                    case ListSequencerRadioStandard.EDGE:
                        m_HasGsmMeas |= measured;
                        break;
                    case ListSequencerRadioStandard.Cdma2k:
                        m_HasCdma2kMeas |= measured;
                        break;
                    case ListSequencerRadioStandard.EVDO:
                        m_HasEvdoMeas |= measured;
                        break;
                    case ListSequencerRadioStandard.WCDMA:
                        m_HasWcdmaMeas |= measured;
                        break;
                    case ListSequencerRadioStandard.LTE_FDD:
                        // LTE FDD, LTE TDD and WLAN set their flags whenever an acquisition uses
                        // that standard, whatever the value of measured.
                        m_HasLteMeas = true;
                        break;
                    case ListSequencerRadioStandard.LTE_TDD:
                        m_HasLteTddMeas = true;
                        break;
                    case ListSequencerRadioStandard.TDSCDMA:
                        m_HasTdscdmaMeas |= measured;
                        break;
                    case ListSequencerRadioStandard.WLAN:
                        m_hasWlanMeas = true;
                        break;
                    case ListSequencerRadioStandard.Bluetooth:
                        m_HasBluetoothMeas |= measured;
                        break;
                    default:
                        break;
                }
            }

            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] ConstructSequence() Complete", "LSEQ Time Stamp");
        }
        #endregion
    }//public class FlexibleCaptureMeasurement
    #endregion //FlexibleCaptureMeasurement class
}
