/*
 * Holds the event-driven parts of the TdEvm measurement. External gain handlers restart it only
 * when the changed gain is the selected one. View and diagnostic-source handlers check settings or
 * switch the data source, and reprocess handlers signal a Reprocess event. UpdateMeasReadFetchData
 * maps a result index to a list, replacing missing or negative-infinity entries with NaN. The
 * class also copies the last IQ acquisition into the application's capture buffer while paused,
 * refreshes microwave path settings on swap-in, and re-checks parameter availability when the
 * subscribed license handler reports a change.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.AppCommon;
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.TdEvm
{
    // ========================================================================
    /// <summary>
    /// Time Domain EVM measurement.
    /// </summary>
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IIQCaptureMeasurement
    {
        #region Event Handlers
        #region Properties

        /// <summary>
        /// Returns the gain named by the selection parameter, or 0 when the selection or the chosen
        /// parameter is null. Any selection other than Preamp or BTS falls through to the MS gain.
        /// </summary>
        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    return m_extGainPreamp == null ? 0 : m_extGainPreamp.Value;
                }
                else
                    if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
                    {
                        return m_extGainBts == null ? 0 : m_extGainBts.Value;
                    }
                    else // ExtGain.MS
                    {
                        return m_extGainMs == null ? 0 : m_extGainMs.Value;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Subscribes only when the selection exists, which lets the three handlers below read
        /// m_extGainValueSelection without a null check. Calling this twice would subscribe each
        /// handler twice.
        /// </summary>
        private void InitializeExtGainEvents()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
                }
                if (m_extGainMs != null)
                {
                    m_extGainMs.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
                }
                if (m_extGainBts != null)
                {
                    m_extGainBts.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
                }
            }
        }

        /// <summary>
        /// A change to a gain that is not currently selected leaves the measurement running, since
        /// GetExtGainValue would not return that gain.
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
            {
                this.AbortAndRestart();
            }
        }

        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.MS)
            {
                this.AbortAndRestart();
            }
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
            {
                this.AbortAndRestart();
            }
        }

        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            this.AbortAndRestart();
        }

        /// <summary>
        /// Posts a settings-conflict error when the CDP view is chosen with a DwPTS or UpPTS
        /// analysis timeslot. It then returns before the clear, so the message stays up; any other
        /// combination clears the message line. Nothing happens without a message service.
        /// </summary>
        private void ViewSwitchValuechanged(object sender, EventArgs e)
        {
            if (m_messageService != null)
            {
                if (((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeslot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS)
                    || ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTimeslot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS))
                {
                    if ((ViewSelect)m_viewSwitch.Value == ViewSelect.CDPView)
                    {
                        m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView), ResourceCatalog.files.Common.CommonResources.AnalysisLengthOutofRangeForDwPTSUpPTSinCDPView);
                        return;
                    }
                }
                m_messageService.ClearMsgLine();
            }
        }

        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // The new source is copied before the restart, so the restarted acquisition uses the
            // updated location and simulation type.
            UpdateDiagAcqData();
            AbortAndRestart();
        }

        private void UpdateDiagAcqData()
        {
            this.m_macMeas.DataSourceLocationType = m_diagAcqParamsEvents.PhysicsSourceLocationType;
            this.m_macMeas.DataSourceLocation = m_diagAcqParamsEvents.PhysicsSourceLocation;
            this.m_macMeas.DataSourceSimulationType = m_diagAcqParamsEvents.SimulationType;
            // The MAC measurement is always updated; the common IQ acquisition gets the same three
            // values by variable name only when it exists.
            if (this.m_commonIQAcq != null)
            {
                this.m_commonIQAcq.Variables["DataSourceLocation"].Value = m_diagAcqParamsEvents.PhysicsSourceLocation;
                this.m_commonIQAcq.Variables["DataSourceLocationType"].Value = m_diagAcqParamsEvents.PhysicsSourceLocationType;
                this.m_commonIQAcq.Variables["DataSourceSimulationType"].Value = m_diagAcqParamsEvents.SimulationType;
            }
        }

        /// <summary>
        /// Reprocesses without setting m_needReprocess; RestartCalculateAndProcessResults differs
        /// only by setting that flag first.
        /// </summary>
        private void RestartProcessResults(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Reprocess);
        }

        private void RestartCalculateAndProcessResults(object sender, EventArgs e)
        {
            this.m_needReprocess = true;
            SignalMeasControlEv(MeasControlEv.Reprocess);
        }

        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Touching the minimum-clip attenuation option forces auto attenuation on before
            // restarting with the true argument.
            this.m_enforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }

        /// <summary>
        /// Builds one result list for each index from 0 to 20, and returns a single NaN for larger
        /// indices. Index 0 is the IQ trace, 1 is a fixed array of 34 scalars and 17 is the time
        /// offset array. The other indices come from m_resultsVectors, falling back to
        /// m_invalidResults.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index < 21)
            {
                if (index == 0) // iq vector  0
                {
                    SAListValue<float> data = m_iqTraceVector.Value;

                    // A null or empty trace is replaced by a one-element NaN list.
                    if (data == null || data.Length == 0)
                    {
                        data = new SAListValue<float>(new float[] { float.NaN });
                    }
                    return data;
                }
                else
                {
                    if (index == 17) //TimeOffsetResultsArray 2d
                    {
                        ListValue sarray = m_resultsVectors[17].Value;

                        // The output length comes from readFetchTimeOffsetArray, not from the
                        // result. Example: with 5 results and a 10-slot array, slots 5 to 9 are
                        // NaN, as are any negative-infinity entries.
                        for (int i = 0; i < readFetchTimeOffsetArray.Length; i++)
                        {
                            if (i >= sarray.Length || (double)sarray[i] == Double.NegativeInfinity)
                            {
                                readFetchTimeOffsetArray[i] = Double.NaN;
                            }
                            else
                            {
                                readFetchTimeOffsetArray[i] = (double)sarray[i];
                            }
                        }

                        SAListValue<double> data = new SAListValue<double>(readFetchTimeOffsetArray);
                        return data;
                    }
                    else
                    {
                        if (index != 1)
                        {
                            SAListValue<double> data = m_resultsVectors[index].Value;
                            // Only the first element decides validity. An empty vector or a
                            // leading negative infinity returns the matching invalid-result entry
                            // instead.
                            if (data.Length == 0 || (double)data[0] == Double.NegativeInfinity)
                            {
                                return m_invalidResults[index].Value;
                            }
                            return data;
                        }
                        else
                        {
                            //index = 1, 1d, 34 measured values.

                            SAListValue<double> sarray = m_resultsVectors[1].Value;
                            // Always fills 34 slots of readFetchScalarArray. Example: a 30-value
                            // result leaves slots 30 to 33 as NaN.
                            for (int i = 0; i < 34; i++)
                            {
                                if (i >= sarray.Length || (double)sarray[i] == Double.NegativeInfinity)
                                {
                                    readFetchScalarArray[i] = Double.NaN; //invalid
                                }
                                else
                                {
                                    readFetchScalarArray[i] = (double)sarray[i];
                                }
                            }

                            SAListValue<double> data = new SAListValue<double>(readFetchScalarArray);
                            return data;
                        }
                    }
                }
            }
            else
            {
                return new SAListValue<double>(new double[] { Double.NaN }); //invalid
            }
        }

        #endregion
        #endregion

        #region Public Members
        #region IEvmMeasurement Implementations
        /// <summary>
        /// Exposes the class's ScpiExtender through the IEvmMeasurement interface.
        /// </summary>
        ScpiExtender IEvmMeasurement.ScpiExtender
        {
            get
            {
                return ScpiExtender;
            }
        }
        #endregion

        #region YAutoScaling
        public event EventHandler YAutoScalingRequested;
        #endregion

        #region XAutoScaling
        public event EventHandler XAutoScalingRequested;
        #endregion

        #region Capture to File
        public void StoreRawdataToCaptureBuffer()
        {
            // The measurement stays paused during the copy, and every exit path resumes it. The
            // early exits are: no IQ-capture application, no acquisition table, or a missing
            // DataFloat or ActualAcquisitionPoints key.
            Pause();

            IIQCaptureApplication iqCaptureApp = ParentApplication as IIQCaptureApplication;
            if (iqCaptureApp == null)
            {
                Resume();
                return;
            }

            if (m_macMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }

            // The table is handed over before the key check, so the capture application receives
            // it even when the copy is skipped.
            iqCaptureApp.IQDataTable = m_macMeas.IQAcquisitionTable;
            if (!m_macMeas.IQAcquisitionTable.Contains("DataFloat") || !m_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints"))
            {
                Resume();
                return;
            }

            float[] trigDataInNonVBC = m_macMeas.IQAcquisitionTable["DataFloat"] as float[];
            int actualAcqPt = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];
            // The copy needs two floats per acquisition point, and a shorter array skips it.
            // Example: 1000 points need at least 2000 floats.
            if (trigDataInNonVBC != null && trigDataInNonVBC.Length >= (actualAcqPt * 2))
            {
                // The buffer is created on first use and resized on every call. Then the DataFloat
                // entry in IQDataTable is replaced by the native buffer.
                if (iqCaptureApp.CaptureBuffer == null)
                {
                    iqCaptureApp.CaptureBuffer = new SingleArray(actualAcqPt * 2);
                }
                iqCaptureApp.CaptureBuffer.Resize(actualAcqPt * 2);

                NativeArray.CopyFrom(iqCaptureApp.CaptureBuffer, trigDataInNonVBC, 0, 0, actualAcqPt * 2, false);
                iqCaptureApp.IQDataTable["DataFloat"] = iqCaptureApp.CaptureBuffer;
            }

            Resume();
        }
        #endregion
        #endregion

        #region Protected Members
        protected override void SwappedIn()
        {
            // After the base swap-in, valid microwave path settings are refreshed from the
            // Microwave Path Implemented table in the data dictionary.
            base.SwappedIn();
            Hashtable implemIndex = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implemIndex);
        }

        private void SetupForLicenseStatus()
        {
            // Applies availability once right away, then subscribes so that later license changes
            // re-run the same update.
            UpdateParametersAvailability();
            BriroDor.Measurements.DemodMeasUtil.TdscdmaCommonUtil.SubscribeToLicenseHandler(TdscdmaLicense_StateChanged);
        }

        void UpdateParametersAvailability()
        {
            BriroDor.Measurements.DemodMeasUtil.TdscdmaCommonUtil.SetEnableOfMEQParameter(_dataDictionary);
        }

        void TdscdmaLicense_StateChanged(object sender, EventArgs e)
        {
            UpdateParametersAvailability();
        }
        #endregion
    }
}
