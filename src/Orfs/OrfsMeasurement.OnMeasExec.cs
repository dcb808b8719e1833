/*
 * Runs the setup, acquisition and result stages of the ORFS measurement by driving the MAC engine
 * m_macMeas and a separate zero-span engine. OnSetup resets the per-run flags and decides whether
 * a demod pass is needed; OnAcquisition reads those flags on each cycle to choose demod, the
 * zero-span carrier power step or the main execute. OnProcessResults and the two event handlers
 * share m_lockObj, so final and partial result updates never run at the same time. Total power and
 * the multi-carrier BTS class are recomputed from the per-carrier power arrays on every final
 * result.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using BriroDor.MAC;
using BriroDor.Measurements.Orfs;
using BriroDor.InternalSource;
using BriroDor.Utils;

using BriroDor.Graph.DrawEngine;

using MeasMethod = BriroDor.MAC.Orfs.MeasMethod;
using MeasType = BriroDor.MAC.Orfs.MeasType;

namespace BriroDor.Measurements.Orfs {
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    public partial class OrfsMeasurement : MeasurementBase {
        protected override void OnSetup() {
            // Each flag is written only when its value actually differs.
            if (m_isDataReady.Value) {
                m_isDataReady.Value = false;
            }

            if (m_partialUpdate.Value) {
                m_partialUpdate.Value = false;
            }

            m_aborted = false;
            if (!m_yRefUpdate.Value) {
                m_yRefUpdate.Value = true;
            }
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);

            // the amplitude ranging, feRanging and powerRanging must be
            // done in OnSetup before MAC engine gets configured
            if (BriroDor.Utils.IoUtils.HwRxCFreqAndPwrRangeSettable()) {
                // if fe ranging is auto or hold, do specific ranging
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off) {
                    // With gain mode Off only attenuation is auto-ranged; Manual does nothing, and
                    // any other mode runs power ranging and front-end gain ranging where the
                    // hardware offers them.
                    AutoAtten();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual) {
                    if (IoUtils.RFInputPowerRangingAvailable) {
                        AutoPowerRanging();
                    }
                    if (IoUtils.AutoFeGainAvailable()) {
                        AutoFeGain();
                    }
                }
            }

            m_previousTriggerLevel = -999.0;
            TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_peakPowerHolder.Value);

            // External, camera, frame timer and video triggers use Normal sync, and any other
            // non-Auto source uses RF amplitude. Under Auto, Line, Frame and Image sync sources
            // give Normal, None gives None, and anything else gives RF amplitude.
            switch (m_triggerSource.Value) {
            case TriggerSource.ExternalRearTTL:
            case TriggerSource.ExternalRearTTL2:
            case TriggerSource.ExternalFrontDSub:
            case TriggerSource.ExternalFrontSMA:
            case TriggerSource.ExternalFrontDSub2:
            case TriggerSource.ExternalRearTTLEnhanced:
            case TriggerSource.Camera:
            case TriggerSource.FrameTimer:
            case TriggerSource.Video:
                m_burstSyncType.Value = GsmBurstSyncType.Normal;
                break;
            case TriggerSource.Auto:
                switch ((PeriodTrigSyncSource)m_periodicTimerSyncSource.Value) {
                case PeriodTrigSyncSource.Line:
                case PeriodTrigSyncSource.Frame:
                case PeriodTrigSyncSource.Image:
                    m_burstSyncType.Value = GsmBurstSyncType.Normal;
                    break;
                case PeriodTrigSyncSource.None:
                    m_burstSyncType.Value = GsmBurstSyncType.None;
                    break;
                default:
                    m_burstSyncType.Value = GsmBurstSyncType.RFAmplitude;
                    break;
                }
                break;
            default:
                m_burstSyncType.Value = GsmBurstSyncType.RFAmplitude;

                break;
            }
            // A demod pass is needed only for an Auto trigger with no periodic sync source, which
            // is the same case that set the burst sync type to None above.
            if ((m_triggerSource.Value == TriggerSource.Auto) &&
                ((PeriodTrigSyncSource)m_periodicTimerSyncSource.Value == PeriodTrigSyncSource.None)) {
                m_demodNotRequiredOrCompleted = false;
            }
            else {
                m_demodNotRequiredOrCompleted = true;
            }

            if (m_demodNotRequiredOrCompleted == false) {
                // The parameter resets and the setup assistant run under the global data lock, and
                // they must all finish before m_macMeas.Setup() is called.
                lock (Keysight.SA.Data.DataObject.SyncRoot) {
                    // Must call these before m_setupAssistantMac.Run()
                    ResetInterModFeqParameters();
                    SetTestLimitExceptionMode();
                    ResetOffsetParameters();

                    ResetMacParametersOnSetup();
                    m_setupAssistantMac.Run();
                }
                m_macMeas.Setup();
            }

            // The zero-span engine gets its trigger parameters on every setup, whether or not a
            // demod pass is needed.
            TriggerUtils.SetMacParameters(m_zeroSpanEngine, DataDictionary, m_peakPowerHolder.Value);

            // Zero-span carrier power meas will be done after demod completed
            m_zeroSpanCarrierPowerMeasCompleted = false;
            m_zeroSpanCarrierPowerMeasAverageCounter = 1;
            // With averaging on, the carrier power is averaged over m_orfsAverageBursts readings;
            // otherwise one reading is taken.
            if (m_orfsAverageState.Value) {
                m_zeroSpanCarrierPowerMeasAverageNumber = m_orfsAverageBursts.Value;

            }
            else {
                m_zeroSpanCarrierPowerMeasAverageNumber = 1;
            }
            m_zeroSpanAverageCarrierPower = 0.0;
            m_zeroSpanMultiCarrierIndex = 1;
            m_progressCounterForZeroSpanCarrierPowerMeas = 0;

            // Clears every slot up to the maximum carrier count, not only the carriers currently
            // in use.
            for (int i = 0; i < m_numOfCarriers.MaxValue; ++i) {
                m_inputIsGmsk[i] = false;
            }

            if (IsSweptAndSwitching()) {
                m_isRefPowerMeasuredForSweptSwitching = false;
            }
            else {
                m_isRefPowerMeasuredForSweptSwitching = true;
            }

            m_isActualRefCarrierValid.Value = false;
            m_isActualTransRefCarrierValid.Value = false;
            m_bandInfoList = null;
            m_freqExcepModeList = null;
            m_freqExcepModeListForScpiIndex13 = null;

            // The blank zero-span carrier power measurement is enabled only for the swept method
            // with the transient type.
            if ((MeasMethod)m_measMethod.Value == MeasMethod.Swept && (MeasType)m_measType.Value == MeasType.Transient) {
                m_zeroSpanCarrierPowerBlankMeas = true;
            }
            else {
                m_zeroSpanCarrierPowerBlankMeas = false;
            }
        }

        protected override void OnReady() {
        }

        protected override void OnAcquisition() {
            if (m_aborted) {
                return;
            }

            // With T0 detection on every cycle under an Auto trigger and no sync source, demod
            // runs on every acquisition, even after an earlier demod has finished.
            if (((T0Detect)m_t0Detect.Value == T0Detect.EveryMeasCycle) &&
            (m_triggerSource.Value == TriggerSource.Auto) &&
            ((PeriodTrigSyncSource)m_periodicTimerSyncSource.Value == PeriodTrigSyncSource.None)) {
                m_macMeas.ExecuteDemod();
            }
            else if (m_zeroSpanCarrierPowerMeasCompleted && m_demodNotRequiredOrCompleted) {

                // Both prerequisite steps are done, so the main measurement runs.
                m_macMeas.Execute();
            }
            else if (m_demodNotRequiredOrCompleted) {
                // Demod is done or not needed, but the zero-span carrier power step is still
                // pending, so the demod-completed handler is called directly to move on to it.
                OnDemodCompleted(this, EventArgs.Empty);
            }
            else {
                m_macMeas.ExecuteDemod();
            }
        }

        protected override void OnProcessResults() {
            _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);

            // Holds the same lock as the partial-update handlers, so no intermediate update can
            // overwrite these final results.
            lock (m_lockObj) {
                UpdateMCBtsClassInfo();

                // The true argument marks these as final results; the partial-update handler
                // passes false. The Multi method has only a final-result path.
                switch ((MeasMethod)m_measMethod.Value) {
                case MeasMethod.Multi:
                    // Process the final ORFS result
                    ProcessMultiOffsetResults();
                    break;

                case MeasMethod.Single:
                    // Process the final ORFS result
                    ProcessSingleOffsetResults(true);
                    break;

                case MeasMethod.Swept:
                    ProcessSweptResults(true);
                    break;
                }
                ProcessCarrierInfoResults();

                // MAC engine is parameter driven.  The results it puts in result manager are also in parameter form.
                // It is important that the analysis results between the parameter and results are always same.
                // For GSM 90 comp., "_measWhenLimitFailIsTotal" specifies how limit fail should affect the over all meas results.
                //                   for example, if HSW is bad, should the over all meas be considered pass or fail
                // Only modulation and ORFS analysis choose the fail bit of "_measWhenLimitFailIsTotal == false", that is,
                //     modulation's and ORFS's over all meas fail doesn't include limit fail
                // In other modulation-based measurements, over all fail includes limit fail 
                IBooleanParameter limitFailIncludesAll = (IBooleanParameter)DataDictionary.SafeGet("Calculate Climits Fail");
                // Stores the inverse of the pass/fail-total setting.
                limitFailIncludesAll.Value = !m_passFailTotal.Value;
                if (m_isDataReady.Value == false) {
                    m_isDataReady.Value = true;
                }
            }

            // Cleared after the lock is released, once every result parameter has been written.
            _dirtyMarker.Value = false;

        }

        private void UpdateMCBtsClassInfo() {
            IEnumParameter actualMCBtsClass = m_data.SafeGet<IEnumParameter>("ActualMCBtsClass");
            IAmplitudeParameter totalPower = m_data.SafeGet<IAmplitudeParameter>("Total Power");

            // The class is first derived from the total power, then replaced by the user-selected
            // class when auto-detection is off.
            totalPower.Value = CalculateTotalPower();
            actualMCBtsClass.Value = GsmCommonUtilities.GetMultiCarrierBtsClass(totalPower.Value);

            if (m_data.SafeGet<IBooleanParameter>("MCBtsClassAutoDet").Value == false) {
                actualMCBtsClass.Value = (m_data.SafeGet<IEnumParameter>("MCBtsClass")).Value;
            }
        }

        private double CalculateTotalPower() {
            double pow = 0.0;
            float offset = (float)IoUtils.GetVoltsSqToDbmForInput();


            // Adds only carriers flagged as present, in linear units. The offset is subtracted
            // before conversion and added back afterwards, so it cancels out. For example, two
            // present carriers of equal power P give 10*log10(2) + P, about P + 3.01 dB, for any
            // offset.
            for (int i = 0; i < m_numOfCarriers.Value; i++) {
                if ((YesNoType)m_carrierPwrPresentArray[i].Value == YesNoType.Yes) {
                    pow += Math.Pow(10.0, (m_carrPowerArray[i].Value - offset) / 10.0);
                }
            }
            // The sum and logarithm are taken in float precision. If no carrier is flagged
            // present, pow stays 0 and Log10(0) makes the result negative infinity.
            return (10.0f * (float)Math.Log10(pow) + offset);
        }

        private void OnPartialUpdate(object source, EventArgs args) {
            lock (m_lockObj) {
                
                // Refreshes the progress percentage and the intermediate trace for the swept and
                // single methods only, then raises the partial-update flag that OnSetup clears at
                // the start of each run.
                m_orfsAveragePercentage.Value = m_macMeas.AveragePercentage;
                
                if ((MeasMethod)m_measMethod.Value == MeasMethod.Swept) {
                    ProcessSweptResults(false);
                }
                
                if ((MeasMethod)m_measMethod.Value == MeasMethod.Single) {
                    ProcessSingleOffsetResults(false);
                }

                m_partialUpdate.Value = true;
            }
        }

        private void OnAvgCounterUpdated(object source, EventArgs args) {
            lock (m_lockObj) {
                
                // Only the averaging progress changes here, and no result arrays are reprocessed.
                m_orfsAveragePercentage.Value = m_macMeas.AveragePercentage;

                m_partialUpdate.Value = true;
            }
        }
        
    }
}
