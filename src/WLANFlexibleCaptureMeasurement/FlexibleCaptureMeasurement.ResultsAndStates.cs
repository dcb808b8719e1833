/*
 * Wires the flexible capture measurement's state-machine hooks to a list-sequencer MAC measurement
 * and turns the sequence's results into display text and pass/fail flags. OnSetup rebuilds and
 * verifies the sequence only when needed, then pushes settings to the MAC. OnReady, OnAcquisition
 * and the event handlers drive the MAC and switch AutoAlignAllowed off and on around it. Display
 * entries are MeasurementInfo objects whose Appendix object array tells the result and pass/fail
 * handlers which descriptor to query. The per-burst fail lists and the first-fail search read the
 * same pass/fail values, and the search treats 1.0 as the value to stop at.
 */
namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    using System;
    using Keysight.NativeMemory.Arrays;
    using Keysight.Ccl.Api;
    using BriroDor.Vsa;
    using BriroDor.Graph;
    using BriroDor.Vsa.Interfaces;
    using BriroDor.Vsa.Measurement;
    using BriroDor.MAC.Sequencer;
    using BriroDor.InstInterfaces;
    using Keysight.Ccl.Api.UI;

    using Keysight.SA.Data;
    using BriroDor.StateMachine;
    using BriroDor.Application;

    using BriroDor.Types;
    using BriroDor.MAC;
    using BriroDor.Physics;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.InternalSource;
    using BriroDor.Vsa.LTE.UI.ObjectModel;

    /// <summary>
    /// The Swept SA flexible capture measurement
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement
    {
        #region Register Modulation Information

        /// <summary>
        /// Add Burst modulation results into display data base.
        /// </summary>
        /// <param name="burstNum"></param>
        /// <param name="index"></param>
        /// <param name="measName"></param>
        /// <param name="unit"></param>        
        private void AddModMeasInfo(SAMManager manager, int burstNum, int index, string measName, string unit)
        {
            // The category shown is one-based while burstNum is zero-based, so burstNum 0 is
            // listed under "Burst1".
            MeasurementInfo modMeasInfo = new MeasurementInfo("Burst" + (burstNum + 1).ToString(), measName);
            // The whole category hangs off the shared "SEM Enable" flag, while each burst is
            // switched on or off by its own element of the burst state array, indexed by the same
            // zero-based burstNum.
            modMeasInfo.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>("SEM Enable");
            modMeasInfo.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray")[burstNum];

            // Appendix layout read by GetMeasurementResult: type, result id, pass/fail id (null
            // here, since only a text result is registered), burst index, then analysis step
            // index, fixed at 2 for this entry.
            modMeasInfo.Appendix = new object[] { ListSequencerMeasBitMap.ListSequencerMeasBitMap_TxPower, 
                ListSequencerWLANTxPowerResults.ListSequencerWLANTxPowerResults_AveragePower, null, burstNum, 2};
            modMeasInfo.UpdateResultHandler = new UpdateDisplayTextHandler(GetMeasurementResult);

            // The info is added to the m_manager field; the manager argument is not what receives
            // it.
            m_manager.AddMeasInfo(modMeasInfo);
        }

        private MeasurementInfo GetMeasurementInfo(String categoryName, String itemName,
                                                                                   IBooleanParameter catEnable,
                                                                                   IBooleanParameter itemEnable,
                                                                                   IBooleanParameter passFailEnable,
                                                                                   UpdateDisplayTextHandler measNameDelegate,
                                                                                   UpdateDisplayTextHandler resultDelegate,
                                                                                   UpdateDisplayPassFailHandler passFailDelegate,
                                                                                   String[] refreshKeys,
                                                                                   object appendix)
        {
            // Builds one display entry; the handler, appendix and refresh-key setters run only for
            // non-null arguments, so a null leaves whatever default MeasurementInfo already holds.
            MeasurementInfo info = new MeasurementInfo(categoryName, itemName);

            info.CategoryEnableData = catEnable;
            info.MeasEnableData = itemEnable;
            info.PassFailEnableData = passFailEnable;
            // Every entry built here points at the same m_PassFailResultParamter object, so a
            // pass/fail handler writing to info.PassFailResultData changes the value seen through
            // all of them.
            info.PassFailResultData = m_PassFailResultParamter;

            if (measNameDelegate != null)
                info.UpdateMeasNameHandler = measNameDelegate;

            if (resultDelegate != null)
                info.UpdateResultHandler = resultDelegate;

            if (passFailDelegate != null)
                info.UpdatePassFailHandler = passFailDelegate;

            if (appendix != null)
                info.Appendix = appendix;

            if (refreshKeys != null)
                info.RefreshSummaryDisplayKeys = refreshKeys;

            return info;
        }

        // The appendix given item by item: measurement type, result id, pass/fail result id, burst
        // index and analysis step index, in the layout that the result handlers read.
        private MeasurementInfo GetMeasurementInfo(String categoryName, String itemName,
                                                   IBooleanParameter catEnable,
                                                   IBooleanParameter itemEnable,
                                                   IBooleanParameter passFailEnable,
                                                   UpdateDisplayTextHandler measNameDelegate,
                                                   UpdateDisplayTextHandler resultDelegate,
                                                   UpdateDisplayPassFailHandler passFailDelegate,
                                                   String[] refreshKeys,
                                                   ListSequencerMeasBitMap measType, object resultId, object passFailResultId,
                                                   int burstIndex, int analysisStepIndex)
        {
            // Packs the five appendix items in the order the handlers unpack them; any change of
            // order here must be matched in every Get...Result handler below.
            return GetMeasurementInfo(categoryName, itemName, catEnable, itemEnable, passFailEnable, measNameDelegate,
                resultDelegate, passFailDelegate, refreshKeys,
                new object[] { measType, resultId, passFailResultId, burstIndex, analysisStepIndex });
        }

        /// <summary>
        /// Delegate method to update Result; returns a string.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string GetMeasurementResult(MeasurementInfo info)
        {
            // Only slots 0, 1, 3 and 4 are read; the pass/fail id in slot 2 is ignored for text
            // results.
            object[] modMeasIndex = (object[])info.Appendix;
            ListSequencerMeasBitMap measType = (ListSequencerMeasBitMap)modMeasIndex[0];
            int resultId = (int)modMeasIndex[1];
            int burstNum = (int)modMeasIndex[3];
            int analysisStepIndex = (int)modMeasIndex[4];

            string resultStr = null;

            MeasurementDescriptorBase measurement;
            // The appendix holds zero-based indices while the sequence is addressed one-based, so
            // burst 0 at step 2 becomes GetMeasurement(1, 3, type).
            measurement = m_Sequence.GetMeasurement(burstNum + 1, analysisStepIndex + 1, measType);
            if (measurement != null)
            {
                // A null return means no descriptor exists for that acquisition, step and type,
                // and the display gets no text.
                resultStr = measurement.GetFormattedMeasurementResult(resultId, null);
            }

            return resultStr;
        }

        private string GetCombinedSEMMeasurementResult(MeasurementInfo info)
        {
            object[] modMeasIndex = (object[])info.Appendix;
            ListSequencerMeasBitMap measType = (ListSequencerMeasBitMap)modMeasIndex[0];
            int resultId = (int)modMeasIndex[1];
            // For combined SEM entries slot 3 is a position in m_WLANCombinedSEMMeasList rather
            // than a burst number, and it is not shifted to one-based.
            int semMeasIndex = (int)modMeasIndex[3];
            int analysisStepIndex = (int)modMeasIndex[4];

            string resultStr = null;

            WLANCombinedSEMMeasurementDescriptor measurement = null;

            // The count check turns an index past the end of the list into a null result instead
            // of an exception.
            if (m_WLANCombinedSEMMeasList.Count > semMeasIndex)
            {
                measurement = m_WLANCombinedSEMMeasList[semMeasIndex];
            }

            if (measurement != null)
            {
                resultStr = measurement.GetFormattedMeasurementResult(resultId, null);
            }

            return resultStr;
        }

        private bool GetPassFailResult(MeasurementInfo info)
        {
            // A sixth appendix slot, when present, is a measurement sub type passed through to the
            // descriptor; five-slot appendices query with a null sub type.
            object[] modMeasIndex = (object[])info.Appendix;
            int length = modMeasIndex.Length;
            ListSequencerMeasBitMap measType = (ListSequencerMeasBitMap)modMeasIndex[0];
            int fpResultId = (int)modMeasIndex[2];
            int burstNum = (int)modMeasIndex[3];
            int analysisStepIndex = (int)modMeasIndex[4];
            object measSubType = null;
            if (length > 5)
            {
                measSubType = modMeasIndex[5];
            }

            // -1.0 doubles as the "no descriptor found" value, so a missing measurement takes the
            // same path as a result of -1.0.
            double result = -1.0;
            bool measComplete = true;

            MeasurementDescriptorBase measurement;
            measurement = m_Sequence.GetMeasurement(burstNum + 1, analysisStepIndex + 1, measType);
            if (measurement != null)
            {
                result = measurement.GetMeasurementResult(fpResultId, measSubType);
            }

            // Three outcomes: -1.0 clears the shared pass/fail parameter and returns true; exactly
            // 1.0 returns false and leaves the parameter alone; any other value returns true.
            if (result == -1.0)
            {
                info.PassFailResultData.Value = false;
                measComplete = true;
            }
            else if (result == 1.0)
            {
                measComplete = false;
            }
            else
            {
                measComplete = true;
            }
            return measComplete;
        }

        private bool GetCombinedSEMPassFailResult(MeasurementInfo info)
        {
            object[] modMeasIndex = (object[])info.Appendix;
            int length = modMeasIndex.Length;
            ListSequencerMeasBitMap measType = (ListSequencerMeasBitMap)modMeasIndex[0];
            int fpResultId = (int)modMeasIndex[2];
            int semMeasIndex = (int)modMeasIndex[3];
            int analysisStepIndex = (int)modMeasIndex[4];
            object measSubType = null;
            if (length > 5)
            {
                measSubType = modMeasIndex[5];
            }

            double result = -1.0;
            bool measComplete = true;

            WLANCombinedSEMMeasurementDescriptor measurement = null;
            // Same bounds check as the text handler: an SEM index beyond the list leaves the
            // result at -1.0, which clears the pass/fail parameter.
            if (m_WLANCombinedSEMMeasList.Count > semMeasIndex)
            {
                measurement = m_WLANCombinedSEMMeasList[semMeasIndex];
            }

            if (measurement != null)
            {
                result = measurement.GetMeasurementResult(fpResultId, measSubType);
            }

            // Mapping is identical to GetPassFailResult, so the two handlers behave the same for
            // sequence and combined SEM entries.
            if (result == -1.0)
            {
                info.PassFailResultData.Value = false;
                measComplete = true;
            }
            else if (result == 1.0)
            {
                measComplete = false;
            }
            else
            {
                measComplete = true;
            }
            return measComplete;
        }

        /// <summary>
        /// Indices arrive zero-based and are shifted to one-based for the lookup, as in the display
        /// handlers.
        /// </summary>
        private bool GetOverallPassFail(int acquisitionNumber, int analysisStepNumber, ListSequencerMeasBitMap measurementType, int passFailIndex)
        {
            bool passFail = true;
            double result = -1.0;

            MeasurementDescriptorBase measurement = m_Sequence.GetMeasurement(acquisitionNumber + 1, analysisStepNumber + 1, measurementType);
            if (measurement != null)
            {
                result = measurement.GetMeasurementResult(passFailIndex, null);
            }

            // Returns true only for a result of exactly 1.0; a missing descriptor (-1.0) or any
            // other value gives false. For example, 0.0 gives false and 1.0 gives true.
            if (result == -1.0)
            {
                passFail = false;
            }
            else if (result == 1.0)
            {
                passFail = true;
            }
            else
            {
                passFail = false;
            }

            return passFail;
        }

        private bool GetCombinedSEMOverallPassFail(int acquisitionIndex, int passFailIndex)
        {
            double result = -1.0;
            bool passFail = true;
            WLANCombinedSEMMeasurementDescriptor measurement = null;

            // acquisitionIndex selects a combined SEM list entry directly; a list shorter than the
            // index yields false.
            if (m_WLANCombinedSEMMeasList.Count > acquisitionIndex)
            {
                measurement = m_WLANCombinedSEMMeasList[acquisitionIndex];
            }

            if (measurement != null)
            {
                result = measurement.GetMeasurementResult(passFailIndex, null);
            }

            if (result == -1.0)
            {
                passFail = false;
            }
            else if (result == 1.0)
            {
                passFail = true;
            }
            else
            {
                passFail = false;
            }

            return passFail;
        }
        #endregion

        #region Override methods from IMeasurement

        protected override void OnSetup()
        {
            // The sequence is rebuilt when its parameters changed or when the previous setup left
            // errors, because m_SequenceVerifyRequired is set from the error flags further down.
            bool sequenceConstructed = (m_SequenceParameterChanged || m_SequenceVerifyRequired);

            // Rebuilding, verification and the MAC parameter push all run while
            // DataObject.SyncRoot is held.
            lock (DataObject.SyncRoot)
            {
                if (sequenceConstructed)
                {
                    ConstructSequence();

                    // The verify helpers return true when the sequence is acceptable, hence the
                    // negation; a critical error later makes OnAcquisition abort instead of
                    // executing.
                    m_HasCriticalError = !FlexCapCommonFunctions.verifyErrorsToAbort(m_Sequence);
                    m_HasGeneralError = !FlexCapCommonFunctions.verifyCommonErrors(m_Sequence);
                }

                SetParametersToMac();

                // A full MAC setup is requested only after a rebuild or an operation-mode change;
                // OnPostSetup copies the actual hardware settings back only in that case.
                m_macMeas.SetupAllParameters = sequenceConstructed || m_SequenceOpModeChanged;
                m_macMeas.Setup();

                // While either error flag is set, the next OnSetup rebuilds and re-verifies even
                // if no parameter changed; once both are clear, setup goes back to pushing
                // parameters only.
                m_SequenceVerifyRequired = m_HasCriticalError || m_HasGeneralError;
                m_SequenceParameterChanged = false;
                m_SequenceOpModeChanged = false;
            }
            // The flag is set to true immediately before it is tested, so the display setup
            // follows the MAC setup here.
            m_UpdateDisplayResult.Value = true;
            if (m_UpdateDisplayResult.Value)
            {
                SetupDisplayResult();
            }
        }

        protected override void OnReady()
        {
            // Auto alignment stays blocked from this point until AbortMacMeas or OnMacCompleted
            // turns it back on.
            AutoAlignAllowed = false;
            m_macMeas.DoReadyForAcquisition();
        }

        protected override void OnAcquisition()
        {
            // With a critical error the MAC is never executed; aborting instead still restores
            // AutoAlignAllowed.
            if (!m_HasCriticalError)
            {
                m_macMeas.Execute();
            }
            else
            {
                AbortMacMeas();
            }
        }

        private void AbortMacMeas()
        {
            m_macMeas.Abort();
            AutoAlignAllowed = true;
            // Sleep(0) gives up the rest of the time slice so other ready threads can run after
            // the abort.
            System.Threading.Thread.Sleep(0);
        }

        private void OnAnalysisStepCompleted(object sender, EventArgs e)
        {
        }

        private void OnResetBuffer(object sender, EventArgs e)
        {
            // Both the float and the double segment pools are emptied before the allocation event
            // is raised, so listeners allocate into cleared managers.
            GetArrayManager<float>().ClearSegments();
            GetArrayManager<double>().ClearSegments();
            ArrayManagerObserver.RaiseAllocateArraySegmentsEvent();
        }

        private void OnPostSetup(object sender, EventArgs e)
        {
            PostSetupEventArgs setupEventArgs = (PostSetupEventArgs)e;
            // Errors are only ORed in here; they are cleared when OnSetup re-verifies a rebuilt
            // sequence.
            m_HasCriticalError = m_HasCriticalError || !setupEventArgs.PreviewSettingPassed;
            m_HasGeneralError = m_HasGeneralError || !setupEventArgs.AutoSetRFLevelPassed;

            if (m_HasCriticalError)
            {
                // On a critical error the display is refreshed before the abort, so the pass/fail
                // lists reflect the failed setup.
                UpdateUIResults();

                AbortMacMeas();
            }
            else if (m_macMeas.SetupAllParameters)
            {
                // m_ActualMechAtten stores the mech attenuation that will be used for the acquisition
                m_ActualMechAtten.Value = m_macMeas.MechAttenuation;

                // m_ActualIFGain stores the IF gain that will be used for the acquisition
                m_ActualIfGain.Value = m_macMeas.ListSeqIFGain;

                // The loop assumes this array has at least m_NumberOfAcq entries, as do
                // m_ActualPreampMode and m_ActualAcqElectronicAtten.
                ListSequenceAcquisitionInfo[] lseqAcquisitionInfo = m_macMeas.ListSequenceAcquisitionInfo;

                for (int i = 0; i < m_NumberOfAcq.Value; i++)
                {
                    // m_ActualPreampMode stores the preamp mode that will be used for the corresponding acquisition
                    m_ActualPreampMode[i].Value = lseqAcquisitionInfo[i].PreAmpMode;

                    // m_ActualAcqElectronicAtten stores the preamp attenuation that will be used for the corresponding acquisition
                    m_ActualAcqElectronicAtten[i].Value = lseqAcquisitionInfo[i].ElecAttenuation;
                }
            }
        }

        private void OnMacCompleted(object sender, EventArgs e)
        {
            // Since processing won't complete the acquisition ev for this measurement and will is a non-acquiring mode,
            // We will complete it now.
            SignalMeasControlEv(MeasControlEv.Acquisition_Completed);

            // Re-enables the auto alignment that OnReady blocked for the run.
            AutoAlignAllowed = true;

            System.Threading.Thread.Sleep(0);
        }

        private void PostMacSettingsConflictMessage(string errMsg, int acqNumber, int stepNumber)
        {
            // acqNumber 0 posts the bare message; acquisition 2 with step 0 appends
            // buildErrorString(2); acquisition 2 with step 3 appends buildErrorString(2, 3). A
            // negative acqNumber, or a positive one with a negative step, posts nothing.
            if (acqNumber == 0)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errMsg);
            }
            else if (acqNumber > 0 && stepNumber == 0)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errMsg + FlexCapCommonFunctions.buildErrorString(acqNumber));
            }
            else if (acqNumber > 0 && stepNumber > 0)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errMsg + FlexCapCommonFunctions.buildErrorString(acqNumber, stepNumber));
            }

        }

        private void GetFirstFailOrError()
        {
            // Search results are only updated while the sequence parameters are unchanged;
            // otherwise the previous first-fail information is left as is.
            if (m_SequenceParameterChanged == false)
            {
                // Acquisition / AnalysisStep return the first failed or errored - the SI/NI or there are no issues at all
                if ((m_Sequence.SequencePassFail != 1) && (m_Sequence.SequenceIntegrity == IntegrityResult.ListSequence_Fine))
                {
                    // When the sequence is not 1 and its integrity is fine, all three entries
                    // receive the same sequence-level pass/fail value.
                    m_SequenceFetchResult.Value = (int)m_Sequence.SequencePassFail;
                    m_FirstFailErrorInfo[0] = m_SequenceFetchResult.Value;
                    m_FirstFailErrorInfo[1] = m_SequenceFetchResult.Value;
                    m_FirstFailErrorInfo[2] = m_SequenceFetchResult.Value;                   
                }
                else
                {
                    bool foundfirstFail = false;
                    int acqNumber = 0;
                    int aStepNum = 0;
                    int meausType = 0; // Fetch Dummy Data
                    // Scans in order and stops at the first acquisition whose integrity is not
                    // fine or whose pass/fail is 1.0, then at its first such analysis step.
                    for (acqNumber = 0; acqNumber < m_NumberOfAcq.Value; acqNumber++)
                    {
                        AcquisitionDescriptor acquisition = m_Sequence.Acquisition(acqNumber);

                        if (acquisition.AcquisitionIntegrity != IntegrityResult.ListSequence_Fine ||
                            acquisition.AcquisitionPassFail == 1.0)
                        {
                            for (aStepNum = 0; aStepNum < m_NumberOfAnalysisSteps[acqNumber].Value; aStepNum++)
                            {
                                AnalysisStepDescriptor analysisStep = m_Sequence.Acquisition(acqNumber).LogicalAnalysisStep(aStepNum);
                                if (analysisStep.AnalysisStepIntegrity != IntegrityResult.ListSequence_Fine ||
                                    analysisStep.AnalysisStepPassFail == 1.0)
                                {
                                    // The step reference is built from one-based numbers and
                                    // indexes the per-step measurement bitmap; for example,
                                    // acquisition index 1 with step index 2 becomes reference (2,
                                    // 3).
                                    int analysisStepIndex = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber + 1, aStepNum + 1);
                                    meausType = m_AnalysisStepMeasBitMap[analysisStepIndex].Value;
                                    foundfirstFail = true;
                                    break;
                                }
                            }
                            // The outer loop ends at the first flagged acquisition even if none of
                            // its steps is flagged; foundfirstFail then stays false and the 1,1
                            // default below is reported.
                            break;
                        }
                    }

                    if (foundfirstFail == true)
                    {
                        // Example: a failure at acquisition index 1, step index 2 gives fetch
                        // result 2 and info {2, 3, bitmap of that step}.
                        m_SequenceFetchResult.Value = acqNumber + 1;
                        m_FirstFailErrorInfo[0] = acqNumber + 1;
                        m_FirstFailErrorInfo[1] = aStepNum + 1;
                        m_FirstFailErrorInfo[2] = meausType;
                    }
                    else
                    {
                        // nothing failed, so SQI 1,1 is reported
                        m_SequenceFetchResult.Value = 1;
                        m_FirstFailErrorInfo[0] = 1;
                        m_FirstFailErrorInfo[1] = 1;
                        m_FirstFailErrorInfo[2] = m_AnalysisStepMeasBitMap[0].Value;
                    }
                }
            }
	}

        protected override void OnProcessResults()
        {
            // In Analyze mode the UI lists are refreshed; any other mode is handled as a slow IQ
            // capture whose per-acquisition rates and point counts are published instead.
            if ((ListSequencerOperationMode)m_SeqAnalyzerOpMode.Value == ListSequencerOperationMode.Analyze)
            {
                UpdateUIResults();
            }
            else
            {
                m_SlowIQAcqNumber.Value = m_macMeas.SlowIQAcqNumber;

                for (int i = 0; i < m_SlowIQAcqNumber.Value; i++)
                {
                    // The rate is the reciprocal of the sample interval, so an interval of 0.5e-6
                    // gives 2e6. The writes come before the resizes, so both arrays must already
                    // hold at least m_SlowIQAcqNumber entries.
                    m_SlowIQActualSampleRate[i] = 1.0 / m_Sequence.Acquisition(i).ActualSampleInterval;
                    m_SlowIQAcqPoints[i] = m_Sequence.Acquisition(i).AcquisitionPoints;
                }

                // Resizing to the acquisition count drops any entries left over from a longer
                // earlier capture.
                m_SlowIQActualSampleRate.Resize(m_SlowIQAcqNumber.Value);
                m_SlowIQAcqPoints.Resize(m_SlowIQAcqNumber.Value);

                m_SlowIQStatus.Value = FlexCapEnums.FlexCapSlowIQStatus.DONE;
            }

            // The mode is reset to Analyze after every pass, so a slow IQ capture is handled only
            // once unless the mode is set again.
            m_SeqAnalyzerOpMode.Value = ListSequencerOperationMode.Analyze;
        }

        #region Abort Methods

        public override void AbortAndRestart(bool forceRestart)
        {
            // While the parent application is recalling a sequence, abort-and-restart requests are
            // ignored instead of being passed to the base class.
            if (!this.ParentApplication.IsSequenceRecalling)
            {
                base.AbortAndRestart(forceRestart);
            }
        }

        private void UpdateUIResults()
        {
            _statusBitsManager.SetStatusBitsWithCustomMessage(m_macMeas.StatusBits);
            m_SeqPassFail.Value = m_Sequence.SequencePassFail;

            // Tells the display manager that new results exist, so its entries' handlers are
            // queried again.
            m_manager.ResultsUpdated = true;

            int lseqNumberOfBursts = m_NumberOfBursts.Value;
            // Update TxPowerFail dataDictionary;
            bool[] txPowerFailList = new bool[45];
            bool[] evmFailList = new bool[45];
            bool[] txOutputPowerFailList = new bool[45];

            for (int i = 0; i < 45; i++)
            {
                txPowerFailList[i] = false;
                evmFailList[i] = false;
                txOutputPowerFailList[i] = false;
            }

            for (int acqNumber = 0; acqNumber < lseqNumberOfBursts; acqNumber++)
            {
                // TxPower
                txPowerFailList[acqNumber] = GetOverallPassFail(acqNumber, m_TxpAnalysisStepIndex, ListSequencerMeasBitMap.ListSequencerMeasBitMap_TxPower, 2);

                // EVM
                evmFailList[acqNumber] = GetOverallPassFail(acqNumber, m_EVMAnalysisStepIndex, ListSequencerMeasBitMap.ListSequencerMeasBitMap_EVM, 19);

                // Combined SEM
                txOutputPowerFailList[acqNumber] = GetCombinedSEMOverallPassFail(acqNumber, 0);
            }

            m_TxPowerFail.Value = new Keysight.Ccl.Api.UI.ListValue(txPowerFailList);
            m_EVMFail.Value = new Keysight.Ccl.Api.UI.ListValue(evmFailList);
            m_TXOutputFail.Value = new Keysight.Ccl.Api.UI.ListValue(txOutputPowerFailList);
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // -1 in all first-fail slots and in the fetch result marks that no valid result exists
            // after an abort.
            m_FirstFailErrorInfo[0] = -1;
            m_FirstFailErrorInfo[1] = -1;
            m_FirstFailErrorInfo[2] = -1;
            m_SequenceFetchResult.Value = -1;

            // Stops the MAC and re-enables auto alignment before the fetch results are reset.
            AbortMacMeas();

            //reset data array and then allocate array segment
            m_MeasReadFetchAllResults.ResetArray();
        }

        #endregion
        #endregion
    }
}
