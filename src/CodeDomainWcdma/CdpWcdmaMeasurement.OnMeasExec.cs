using System;
using BriroDor.MAC;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.WcdmaEnums;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.MacUtilities;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;

using ResourceCatalog = BriroDor.Application.ResourceCatalog;
using BriroDor.Application;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Main class for the WCDMA Code Domain Power (CDP) measurement, Code Domain
    /// 
    /// This partial file contains the measurement execution methods. 
    /// </summary>
    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region onsetup
        /// <summary>
        /// The abort flag is cleared and the restart cycle is marked at every setup, so the first
        /// valid result after setup raises the restart notification.
        /// </summary>
        protected override void OnSetup()
        {
            //Default
            m_isAborted = false;
            m_isRestartedCycle = true;

            // Set output parameters.
            InputOutputUtility.SetOutputValues(_dataDictionary, m_macMeas);

            // This is only for tinyIQ and BBIQ
            // For SCPI DE, use auto power ranging
            // For UI DE, read the trigger and power ranging cache from localrv
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // With front-end gain off, attenuation is set automatically; manual mode uses the
                // detected peak-relative trigger level; any other mode uses auto ranging and auto
                // gain where the hardware supports them.
                if (m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    AutoAtten();
                }
                else if (m_FeGainMode.Value == ManualAutoOff.Manual)
                {
                    // Manual Power Range please see W48
                    double triggerrelative = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                    TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, triggerrelative);
                }
                else
                {
                    if (IoUtils.RFInputPowerRangingAvailable && !IoUtils.AutoFeGainAvailable())
                    {
                        AutoPowerRanging();
                    }

                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                }
            }
            else
            {
                // The trigger is configured with the invalid constant in place of a detected peak
                // level.
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, INVALID_SCALAR_RESULT_VALUE);
            }

            if (IsModeParameterChanged())
            {
                SetupModeParameterWithMac();

                // The device type is changed only after the mode parameters have been pushed to
                // the MAC.
                m_macMeas.ChangeDeviceType();
            }

            SetupParametersToMac();
            m_macMeas.DemodExecutionMode = DemodExecutionModeType.Long;

            m_setupAssistant.Run();
            m_macMeas.Setup();

            // Snapshots are taken after setup so the consistency check in result processing
            // compares against what was actually sent to the MAC.
            TakeSnapShotModeParameterGroup();
            TakeSnapShotPostprocessParamGroup();
        }

        bool CheckIQDataValid()
        {
            // Data length should include more pre-sample points than code/symbol

            int numberOfSlots = CalculateUtil.GetTotalNumSlots(m_captureIntervalScpi.Value);
            // Example: at 2 samples per chip, 15 slots needs (15+1)*2560*2 = 81920 points,
            // assuming 2560 chips per slot; the extra slot covers pre-sample data.
            double samplesPerChip = m_macMeas.SampleRateSr / m_chipRate.Value;
            int TraceKpts = (int)((numberOfSlots + 1) * NUM_OF_CHIPS_IN_SLOT * samplesPerChip);
            if (m_macMeas.ActualAcquisitionPointsSr < TraceKpts)
            {
                DisplayInputNotAvailableErrorMessage();
                return false;
            }

            return true;
        }

        private bool CheckResultValid()
        {
            if (IsLongMode())
            {
                // Long mode is judged by the demod bits and needs at least 5 of them; otherwise it
                // needs the full 512-entry code domain power vector.
                ArraySegmentEx<float> demodBits = m_macMeas.DemodBitsVr;
                if (demodBits == null || demodBits.Length < 5)
                {
                    return false;
                }
            }
            else
            {
                double[] CodeDomainPowerbuff = m_macMeas.CodeDomainPowerVr;
                if (CodeDomainPowerbuff == null || CodeDomainPowerbuff.Length < 512)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Perform a single acquisition.  Note, this is splitted process
        /// 
        /// First measurement is performed using the long version followed by the normal version.
        /// This is to determine the post-process parameters (modulation type and number of slots)
        /// to determine if a second and last measurement is needed.  This determination is made
        /// using the IsPostprocessParamGroupConsistent method.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_macMeas.DemodExecutionMode = DemodExecutionModeType.Long;
            m_macMeas.Execute();
        }

        /// <summary>
        /// Results processing.  Note that this is splitted processing
        /// The goal of this processing is to be able to "hide" that the measurement
        /// is executed twice.  The one exception is the no input available message which
        /// is displayed if there is not sufficient data.  This error message is
        /// displayed before the second measurement.
        /// </summary>
        protected override void OnProcessResults()
        {
            // The lock keeps result state from being read or changed while it is only partly
            // updated.
            lock (m_lockValue)
            {
                // The result starts as invalid so every early return leaves it invalid and
                // ExitProcessResults marks it dirty.
                m_isResultValid = false;

                if (m_isAborted)
                {
                    return;
                }

                if (!CheckIQDataValid())
                {
                    // Only short input clears the shown results; other failures keep the previous
                    // results on screen.
                    SetInvalidMeasurementResults();
                    return;
                }
                if (!CheckResultValid())
                {
                    return;
                }
                bool flagCalculate = true;
                // The measurement is rerun in quick mode until the post-process parameters match
                // the snapshot, and each pass takes a new snapshot. The abort check inside the
                // loop is the only way out if they never match.
                while (!IsPostprocessParamGroupConsistent())
                {
                    SetupParametersToMac();
                    TakeSnapShotPostprocessParamGroup();
                    m_macMeas.DemodExecutionMode = DemodExecutionModeType.Quick;
                    m_macMeas.Execute();
                    // Only the last pass decides whether results are copied.
                    flagCalculate = m_macMeas.IsPassOnPostProcess;
                    if (m_isAborted)
                    {
                        return;
                    }
                }

                if (!flagCalculate)
                {
                    return;
                }

                CopyMeasResultsFromMac();
                UpdateMacParametersByResult();

                var calcClimitsFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
                if (!(calcClimitsFail is null))
                {
                    calcClimitsFail.Value = false;
                }

                if (TraceUpdataDepInfoOnChangedEvent != null)
                {
                    TraceUpdataDepInfoOnChangedEvent(this, null);
                }
                if (m_isRestartedCycle && RestartedDepInfoOnChangedEvent != null)
                {
                    RestartedDepInfoOnChangedEvent(this, null);
                }

                // The restart notification is sent only for the first valid result after setup.
                m_isRestartedCycle = false;

                m_isResultValid = true;
            }

        }

        /// <summary>
        /// Exit result processing
        /// </summary>
        protected override void ExitProcessResults()
        {
            base.ExitProcessResults();

            if(m_isResultValid)
            {
                _dirtyMarker.Value = false;
            }
            else
            {
                _dirtyMarker.Value = true;
            }

            SetStatusForUpdate();
        }

        /// <summary>
        /// Notification that the measurement is to be aborted.
        /// </summary>
        /// <param name="lastState">lastState of state machine</param>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            // The flag is set before the MAC abort so that result processing, which checks it,
            // stops early.
            m_isAborted = true;
            m_macMeas.Abort();
        }

        private void UpdateMacParametersByResult()
        {
            if (TriggerUtils.IsRfBurstRel(DataDictionary))
            {
                // The segment length is one millisecond of samples; for example, 1e6 samples per
                // second gives 1000.
                int segLength = (int)(m_macMeas.SampleRateSr * 0.001);
                TriggerUtils.AdjustRfBurstRel(m_macMeas, DataDictionary, m_macMeas.IqRawDataVr, segLength, true);
            }
        }
        #endregion

        #region helper methods
        /// <summary>
        /// Display the input not available error message.
        /// </summary>
        private void DisplayInputNotAvailableErrorMessage()
        {
            if (m_messageService != null)
            {
                m_messageService.PostErrorMsg(
                    Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError,
                    ApplicationResourceHelper.GetMessage(
                    ResourceCatalog.files.Common.CommonResources.ds_127_InputNotAvailable));
            }
        }

        private void OnMacCompleted(object sender, EventArgs args)
        {
            _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);

            SignalMeasControlEv(MeasControlEv.MeasCompleted);
        }

        /// <summary>
        /// Performs auto couple action.
        /// </summary>
        /// <param name="option"><see cref="CoupleType"/></param>
        public override void DoAutoCouple(CoupleType option)
        {
            bool isauto = option == CoupleType.Auto;

            // Resolving is held back until every coupled value is set, so dependencies resolve
            // once over the final state.
            DependencyResolver.DeferResolve();

            _centerFrequencyStepAuto.Value = isauto;
            _ifGainAutoMan.Value = isauto;

            // Timing
            m_tDpchAuto.Value = isauto;

            // Spac thresd
            m_activeSetThresholdAuto.Value = isauto;

            // Mod Scheme
            if (isauto)
            {
                m_modScheme.Value = DemodModSchemeType.Auto;
                m_symbolBoundaryBs.Value = TestModelWcdmaBsType.Auto;
                m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Auto;
            }
            else
            {
                // Turning coupling off puts fixed manual choices in place rather than keeping the
                // earlier values.
                m_modScheme.Value = DemodModSchemeType.QPSK;
                m_symbolBoundaryBs.Value = TestModelWcdmaBsType.TM1w16DpchwSccpch;
                m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Custom;
            }

            DependencyResolver.Resolve();

            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            if (messageService != null)
            {
                if (isauto)
                {
                    // Setting autocouple will cancel any coupled parameters manually set
                    messageService.PostAdvisoryMsg(
                        ApplicationResourceHelper.GetMessage(
                        ResourceCatalog.files.Common.CommonResources.ds_9_Autocoupled));
                }
                else
                {
                    messageService.ClearMsgLine();
                }
            }
        }
        #endregion


    }
}
