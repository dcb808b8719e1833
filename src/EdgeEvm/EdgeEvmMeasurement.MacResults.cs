/*
 * Turns the outputs of a completed MAC measurement into this measurement's published traces and
 * scalar results, and runs the auto-attenuation, front-end-gain and power-ranging steps that come
 * before acquisition. After a run, OnMacCompleted records status bits and signals step completion.
 * UpdateModScheme then turns the MAC modulation string and TSC into numeric results, which the
 * pack methods write into fixed-index result lists in m_traceArray. The hold traces keep a
 * per-symbol running max or min across runs until a restarted cycle resets them. When no valid
 * result exists, the invalid-result methods fill the same traces and lists with -999 entries so
 * that every trace still carries a value. The three ranging paths each set up their operation
 * under DataObject.SyncRoot, run it outside the lock and store its peak power in
 * m_peakPowerHolder, so the path that ran last sets that value.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.EdgeEvm;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.GpsaTypes;

using BriroDor.Common;
using Agilent.SAPhysics;
using System.Security.Cryptography;
using BriroDor.MAC;
using BriroDor.Application.ResourceCatalog;
using DisplaySys = BriroDor.Vsa.DisplaySystem;
using System.Runtime.Serialization.Json;
using BriroDor.MAC.DIMacGeneratedData;
using Data = BriroDor.MAC.DIMacGeneratedData;
using Keysight.SA.Hooks;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// This is the main class for the Edge Evm measurement application.
    /// </summary>
    /// <include file='EdgeEvmMeasurementDocDoc.xml' path='EdgeEvmOverviewDocs/EdgeEvmMeasurementDoc[@path="EdgeEvm/EdgeEvmMeasurement"]/EdgeEvmMeasurementDoc/*'/>
    /// <termdef term='Measurement Burst'>A single burst of RF data acquired for processing by the measurement. The measurement will process a single measurement burst (possibly in multiple measurement SubBursts) for each measurement iteration.</termdef>
    /// <termdef term='Measurement SubBurst'>A block of time-contigious modulated symbols containing a single TSC. Each measurement burst may include one or more subbursts because the GSM/Edge standard allows sharing of the midamble between adjacent time slots, the midamble contains the TSC.</termdef>
    /// <term>Measurement Burst</term>
    /// <term>Measurement SubBurst</term>
    public partial class EdgeEvmMeasurement : MeasurementBase
    {
        #region result packing
        /// <summary>
        /// Writes the per-burst scalars in a fixed order, from index 0 (the 95th-percentile EVM) to
        /// index 20 (peak phase error max), so readers of BitStreamScalarResults depend on this
        /// layout. The buffer needs at least 22 entries, the same count PackInvalidScalarResults8
        /// clears. Indexes 16 and 17 come from UpdateModScheme, so that method should run before
        /// this one or the TSC and scheme number will be left over from an earlier burst.
        /// </summary>
        private void PackScalarResults8()
        {
            m_traceScalarResults8[0] = (double)m_sresEvm95th.Value;
            m_traceScalarResults8[1] = (double)m_sresEvmRms.Value;
            m_traceScalarResults8[2] = (double)m_sresEvmRmsMax.Value;
            m_traceScalarResults8[3] = (double)m_sresEvmPeak.Value;
            m_traceScalarResults8[4] = (double)m_sresEvmPeakMax.Value;
            m_traceScalarResults8[5] = (double)m_sresEvmPeakSym.Value;
            m_traceScalarResults8[6] = (double)m_sresMagErr.Value;
            m_traceScalarResults8[7] = (double)m_sresMagErrMax.Value;
            m_traceScalarResults8[8] = (double)m_sresPhaseErrRms.Value;
            m_traceScalarResults8[9] = (double)m_sresPhaseErrRmsMax.Value;
            m_traceScalarResults8[10] = (double)m_sresFreqErr.Value;
            m_traceScalarResults8[11] = (double)m_sresFreqErrMax.Value;
            m_traceScalarResults8[12] = (double)m_sresIqOffset.Value;
            m_traceScalarResults8[13] = (double)m_sresAmpDroop.Value;
            m_traceScalarResults8[14] = (double)m_sresT0Offset.Value;
            m_traceScalarResults8[15] = (double)m_sresAMPMOffset.Value;
            m_traceScalarResults8[16] = (double)m_sresTsc.Value;
            m_traceScalarResults8[17] = (double)m_sresModSchemeNum.Value;
            m_traceScalarResults8[18] = (double)m_sresIqOffsetMax.Value;
            m_traceScalarResults8[19] = (double)m_sresPhaseErrPeak.Value;
            m_traceScalarResults8[20] = (double)m_sresPhaseErrPeakMax.Value;
            // Index 21 gets no measured value and always holds -999, the same value the
            // invalid-result packer writes.
            m_traceScalarResults8[21] = -999;
            m_traceArray[(int)TraceName.BitStreamScalarResults].Value = new SAListValue<double>(m_traceScalarResults8);
        }
        /// <summary>
        /// Publishes the two AQPSK TSC values that UpdateModScheme derives. For any scheme other
        /// than NB AQPSK, or when the TSC is not positive, both entries stay -999.
        /// </summary>
        private void PackScalarResults24()
        {
            m_traceScalarResults24[0] = (double)m_sresAqpskTsc0.Value;
            m_traceScalarResults24[1] = (double)m_sresAqpskTsc1.Value;
            m_traceArray[(int)TraceName.BitStreamMidTsc].Value = new SAListValue<double>(m_traceScalarResults24);
        }
        #endregion

        #region NonResultParams
        /// <summary>
        /// update the IF non result params
        /// </summary>
        private void CopyMeasResultsFromMac()
        {
            // Each call passes a MAC output vector together with the member buffer of the matching
            // name and assigns the resulting list value to the trace of the same kind. The hold
            // traces are not touched here; UpdateMaxMinHoldTrace handles them.
            m_traceArray[(int)TraceName.ErrorVector].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolEvmVr, m_symbolEvmVr);
            m_traceArray[(int)TraceName.MagError].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolMagErrorVr, m_symbolMagErrorVr);
            m_traceArray[(int)TraceName.PhaseError].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.SymbolPhaseErrorVr, m_symbolPhaseErrorVr);
            m_traceArray[(int)TraceName.CorrectedIq].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.CorrectedIqVr, m_correctedIqVr);
            m_traceArray[(int)TraceName.CorrectedDerotatedIq].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.CorrectedDerotaedIqVr, m_correctedDerotatedIqVr);
            m_traceArray[(int)TraceName.BitStreamLinear].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsVr, m_demodBitsVr);
            m_traceArray[(int)TraceName.BitStreamEncodedBits].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsOsc0Vr, m_demodBitsOsc0Vr);
            m_traceArray[(int)TraceName.BitStreamEncodedBits2].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsOsc1Vr, m_demodBitsOsc1Vr);
            m_traceArray[(int)TraceName.BitStreamDataBits].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsPayLoadOsc0Vr, m_demodBitsPayLoadOsc0Vr);
            m_traceArray[(int)TraceName.BitStreamDataBits2].Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.DemodBitsPayLoadOsc1Vr, m_demodBitsPayLoadOsc1Vr);
            // GMSK results are drawn with 10 display points per symbol, and every other modulation
            // format with 1.
            if (GsmCommonUtilities.ModSchemeStrIsGMSK(m_macMeas.ModFormatStr))
                m_dispPointsPerSymbol.Value = 10;
            else
                m_dispPointsPerSymbol.Value = 1;
        }

        /// <summary>
        /// update the RF non result parmas
        /// </summary>
        private void UpdateModScheme()
        {
            // The AQPSK TSC entries are reset to -999 on every call, so they hold real values only
            // when the NB AQPSK case below overwrites them.
            m_sresTsc.Value = m_macMeas.TSC;
            m_sresAqpskTsc0.Value = -999;
            m_sresAqpskTsc1.Value = -999;
            m_sresModScheme.Value = m_macMeas.ModFormatStr;

            // Maps the MAC format string to the numeric scheme code packed at index 17. A string
            // that matches no case leaves m_sresModSchemeNum at its previous value, because there
            // is no default branch.
            switch (m_sresModScheme.Value)
            {
                case "NB GMSK":
                    m_sresModSchemeNum.Value = 0;
                    break;
                case "NB 8PSK":
                    m_sresModSchemeNum.Value = 1;
                    break;
                case "NB 16QAM":
                    m_sresModSchemeNum.Value = 2;
                    break;
                case "NB 32QAM":
                    m_sresModSchemeNum.Value = 3;
                    break;
                case "NB AQPSK":
                    m_sresModSchemeNum.Value = 10;
                    // For AQPSK the MAC TSC packs two values into one number. For example, 103150
                    // gives Tsc0 = floor(103.15 - 100) = 3 and Tsc1 = 103150 - 103*1000 = 150.
                    // Because 150 < 200, Tsc1 becomes 50. With 105250, Tsc0 is 5 and Tsc1 stays
                    // 250.
                    if (m_sresTsc.Value > 0)
                    {
                        m_sresAqpskTsc0.Value = Math.Floor(m_sresTsc.Value / 1000.0 - 100.0);
                        m_sresAqpskTsc1.Value = (m_sresTsc.Value - (100 + m_sresAqpskTsc0.Value) * 1000);
                        if (m_sresAqpskTsc1.Value < 200)
                            m_sresAqpskTsc1.Value = m_sresAqpskTsc1.Value - 100;
                    }
                    break;
                case "HB QPSK":
                    m_sresModSchemeNum.Value = 11;
                    break;
                case "HB 16QAM":
                    m_sresModSchemeNum.Value = 12;
                    break;
                case "HB 32QAM":
                    m_sresModSchemeNum.Value = 13;
                    break;
            }
        }

        /// <summary>
        /// Updates the per-symbol max-hold and min-hold traces for magnitude error, phase error and
        /// EVM. It compares each element of the current MAC vector with the stored hold value and
        /// keeps the larger (max) or smaller (min). Each hold trace is only updated and republished
        /// while its MaxHoldState or MinHoldState parameter is on.
        /// </summary>
        private void UpdateMaxMinHoldTrace()
        {
            IBooleanParameter maxHold = m_data.SafeGet<IBooleanParameter>("MaxHoldState");
            IBooleanParameter minHold = m_data.SafeGet<IBooleanParameter>("MinHoldState");
            // The hold buffers are resized to this burst's vector lengths before any comparison,
            // so each loop below indexes within range. On a restarted cycle this call also resets
            // the hold values.
            ArrangeArraySegments(m_macMeas.SymbolMagErrorVr.Length, m_macMeas.SymbolPhaseErrorVr.Length, m_macMeas.SymbolEvmVr.Length);
            if (maxHold.Value)
            {
                for(int i = 0; i < m_macMeas.SymbolMagErrorVr.Length; i++)
                {
                    // A stored max only moves upward, so the trace shows the largest magnitude
                    // error seen per symbol since the last reset.
                    if(m_magErrMaxHoldTrace[i] < m_macMeas.SymbolMagErrorVr[i])
                    {
                        m_magErrMaxHoldTrace[i] = m_macMeas.SymbolMagErrorVr[i];
                    }
                }
                m_traceArray[(int)TraceName.MagErrorMaximumHold].Value = ListValueUtil.GetSAListValue(m_magErrMaxHoldTrace);
            }
            if (minHold.Value)
            {
                for (int i = 0; i < m_macMeas.SymbolMagErrorVr.Length; i++)
                {
                    // A stored min only moves downward. Its starting value is the 0.0 that
                    // ArrangeArraySegments writes on a restarted cycle.
                    if (m_magErrMinHoldTrace[i] > m_macMeas.SymbolMagErrorVr[i])
                    {
                        m_magErrMinHoldTrace[i] = m_macMeas.SymbolMagErrorVr[i];
                    }
                }
                m_traceArray[(int)TraceName.MagErrorMinimumHold].Value = ListValueUtil.GetSAListValue(m_magErrMinHoldTrace);
            }
            if (maxHold.Value)
            {
                for (int i = 0; i < m_macMeas.SymbolPhaseErrorVr.Length; i++)
                {
                    if (m_phaseErrMaxHoldTrace[i] < m_macMeas.SymbolPhaseErrorVr[i])
                    {
                        m_phaseErrMaxHoldTrace[i] = m_macMeas.SymbolPhaseErrorVr[i];
                    }
                }
                m_traceArray[(int)TraceName.PhaseErrorMaximumHold].Value = ListValueUtil.GetSAListValue(m_phaseErrMaxHoldTrace);
            }
            if (minHold.Value)
            {
                for (int i = 0; i < m_macMeas.SymbolPhaseErrorVr.Length; i++)
                {
                    if (m_phaseErrMinHoldTrace[i] > m_macMeas.SymbolPhaseErrorVr[i])
                    {
                        m_phaseErrMinHoldTrace[i] = m_macMeas.SymbolPhaseErrorVr[i];
                    }
                }
                m_traceArray[(int)TraceName.PhaseErrorMinimumHold].Value = ListValueUtil.GetSAListValue(m_phaseErrMinHoldTrace);
            }
            if (maxHold.Value)
            {
                for (int i = 0; i < m_macMeas.SymbolEvmVr.Length; i++)
                {
                    // EVM max hold starts from 0.0 after a reset, so the first burst's values
                    // replace it wherever they are larger.
                    if (m_evmMaxHoldTrace[i] < m_macMeas.SymbolEvmVr[i])
                    {
                        m_evmMaxHoldTrace[i] = m_macMeas.SymbolEvmVr[i];
                    }
                }
                m_traceArray[(int)TraceName.ErrorVectorMaximumHold].Value = ListValueUtil.GetSAListValue(m_evmMaxHoldTrace);
            }
            if (minHold.Value)
            {
                for (int i = 0; i < m_macMeas.SymbolEvmVr.Length; i++)
                {
                    // EVM min hold starts from 999.0 after a reset, so the first burst's EVM
                    // values replace it wherever they are smaller.
                    if (m_evmMinHoldTrace[i] > m_macMeas.SymbolEvmVr[i])
                    {
                        m_evmMinHoldTrace[i] = m_macMeas.SymbolEvmVr[i];
                    }
                }
                m_traceArray[(int)TraceName.ErrorVectorMinimumHold].Value = ListValueUtil.GetSAListValue(m_evmMinHoldTrace);
            }
        }

        /// <summary>
        /// Sizes all six hold buffers to the lengths given, one pair for each error type, whether
        /// or not hold is switched on. When m_isRestartedCycle is set, it also writes fresh start
        /// values so that accumulation starts over.
        /// </summary>
        private void ArrangeArraySegments(int magErrLength, int phaseErrLength, int evmLength)
        {
            m_magErrMaxHoldTrace.Resize(magErrLength);
            m_magErrMinHoldTrace.Resize(magErrLength);
            m_phaseErrMaxHoldTrace.Resize(phaseErrLength);
            m_phaseErrMinHoldTrace.Resize(phaseErrLength);
            m_evmMaxHoldTrace.Resize(evmLength);
            m_evmMinHoldTrace.Resize(evmLength);

            if (m_isRestartedCycle)
            {
                for (int i = 0; i < magErrLength; i++)
                {
                    m_magErrMaxHoldTrace[i] = 0.0;
                    m_magErrMinHoldTrace[i] = 0.0;
                }
                for (int i = 0; i < phaseErrLength; i++)
                {
                    m_phaseErrMaxHoldTrace[i] = 0.0;
                    m_phaseErrMinHoldTrace[i] = 0.0;
                }
                for (int i = 0; i < evmLength; i++)
                {
                    m_evmMaxHoldTrace[i] = 0.0;
                    // Unlike the other five buffers, EVM min hold restarts at 999.0 rather than
                    // 0.0.
                    m_evmMinHoldTrace[i] = 999.0;
                }
            }
        }
        #endregion

        #region Method for processing and Acquisition
        /// <summary>
        /// method for responding the mac measurement completed event
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the argument of the event</param>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Status bits are pushed before the sync check, so they are reported even when the
            // result is dropped below.
            _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
            bool isHoppEn = m_freqHoppingOn.Value;
            // When the MAC failed to sync while frequency hopping is on, the handler returns
            // without marking acquisition as executed and without signalling StepComplete, so this
            // run does not count as a completed step.
            if (m_macMeas.IsSyncFailured && isHoppEn)
            {
                return;
            }
            m_isAcquisitionExecuted = true;
            // Marks acquisition as done and then tells the measurement control that the step is
            // complete. The flag is set before the signal so the next step sees it.
            SignalMeasControlEv(BriroDor.Application.MeasControlEv.StepComplete);
        }

        /// <summary>
        /// method for invoke the abortandrestart in the meas base
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the argument of the event</param>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            // Event handler that hands the event on to the base class restart logic.
            base.AbortAndRestart();
        }

        /// <summary>
        /// method for set the dirty marker to true
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the argument of the event</param>
        private void DirtyMarkerUpdate(object sender, EventArgs e)
        {
            // Event handler that flags the marker state as dirty by setting _dirtyMarker to true.
            _dirtyMarker.Value = true;
        }
        #endregion

        #region Scalar and Vector Result
        /// <summary>
        /// Fills every result list, vector trace and non-averaged scalar with invalid values. The
        /// three scalar packers, the vector traces and the TSC and scheme fields all get
        /// placeholders at the same time.
        /// </summary>
        private void GenerateInvalidScalarAndVectorResults()
        {
            PackInvalidScalarResults1();
            PackInvalidScalarResults8();
            PackInvalidScalarResults24();
            SetInvalidVectorResults();
            SetInvalidNonAverageResults();
        }

        private void PackInvalidScalarResults1()
        {
            // The summary list is treated as 15 entries, each set to -999.
            for (int i = 0; i < 15; i++) m_traceScalarResults1[i] = -999.0;
            m_traceArray[(int)TraceName.BitStreamSummaryScalarResults].Value = new SAListValue<double>(m_traceScalarResults1);
        }

        private void PackInvalidScalarResults8()
        {
            // Clears the same 22 slots that PackScalarResults8 fills, indexes 0 to 21.
            for (int i = 0; i < 22; i++) m_traceScalarResults8[i] = -999.0;
            m_traceArray[(int)TraceName.BitStreamScalarResults].Value = new SAListValue<double>(m_traceScalarResults8);
        }

        private void PackInvalidScalarResults24()
        {
            // Loops over the buffer's own length rather than a fixed count, so every AQPSK TSC
            // slot gets -999.
            int length = m_traceScalarResults24.Length;
            for (int i = 0; i < length; i++) m_traceScalarResults24[i] = -999.0;
            m_traceArray[(int)TraceName.BitStreamMidTsc].Value = new SAListValue<double>(m_traceScalarResults24);
        }

        private void SetInvalidVectorResults()
        {
            // Each invalid vector trace gets a one-entry list holding -999, and CorrectedIq gets a
            // two-entry list.
            double[] badValue = new double[1] { -999.0 };
            double[] badCorrectedValue = new double[2] { -999.0, -999.0 };

            m_traceArray[(int)TraceName.ErrorVector].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.MagError].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.PhaseError].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.CorrectedIq].Value = new SAListValue<double>(badCorrectedValue);
            m_traceArray[(int)TraceName.BitStreamLinear].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.CorrectedDerotatedIq].Value = new SAListValue<double>(badValue);

            m_traceArray[(int)TraceName.MagErrorMaximumHold].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.MagErrorMinimumHold].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.PhaseErrorMaximumHold].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.PhaseErrorMinimumHold].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.ErrorVectorMaximumHold].Value = new SAListValue<double>(badValue);
            m_traceArray[(int)TraceName.ErrorVectorMinimumHold].Value = new SAListValue<double>(badValue);

            // The fault list gets five entries and the pass/fail list seven, all set to 1, and
            // m_passFail is set to true.
            m_traceArray[(int)TraceName.FaultResults].Value = new SAListValue<double>(new double[] { 1, 1, 1, 1, 1 });
            m_traceArray[(int)TraceName.PassFailResults].Value = new SAListValue<double>(new double[] { 1, 1, 1, 1, 1, 1, 1 });
            m_passFail.Value = true;
        }

        private void SetInvalidNonAverageResults()
        {
            // TSC and scheme number get -999, and the midamble offset and length get 0. The scheme
            // string shows "---" instead of a format name.
            m_sresTsc.Value = -999;
            m_sresModSchemeNum.Value = -999;
            m_sresMidambleOffset.Value = 0;
            m_sresMidambleLength.Value = 0;
            m_sresModScheme.Value = "---";
        }
        #endregion

        #region Auto power Ranging

        /// <summary>
        /// auto attenuation
        /// </summary>
        private void AutoAtten()
        {
            // Runs auto attenuation only when AttenParamFactory reports it is needed for these
            // platform, attenuator, preamp and auto-ranging settings, and the input port is not
            // BBIQ.
            IBooleanParameter elecAttenAvail = base.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter elecAttenState = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(
                 m_platformDB,
                elecAttenAvail.Value,
                elecAttenState.Value,
                m_EnforceAutoAtten.Value,
                m_preAdjustAtten.Value,
                m_internalPreampOnOff.Value,
                m_isAutoRangingEnabled.Value);

            if (autoAttenRequired && IoUtils.InputPortValue != SignalInput.BBIQ)
            {

                // The attenuation combination type depends on whether an electrical attenuator is
                // available and enabled, plus the enforce and pre-adjust settings.
                MeasurementOperation.AttenCombinationType attenType = 
                    AttenParamFactory.GetAttenCombinationType(elecAttenAvail.Value,
                    elecAttenState.Value, m_EnforceAutoAtten.Value, m_preAdjustAtten.Value);
                DoAutoAttenation(attenType);
                // The enforce flag is cleared only after DoAutoAttenation has returned, because
                // that method reads it to decide whether to publish the computed attenuation
                // values.
                m_EnforceAutoAtten.Value = false;

                // Uses the peak power from the operation that just ran, so this overwrites any
                // value left by the other ranging paths.
                m_peakPowerHolder.Value = m_attenAndMaxPower.PeakPower;
            }
        }

        /// <summary>
        /// prepare to get auto attenuation
        /// </summary>
        /// <param name="attCombType"></param>
        private void DoAutoAttenation(MeasurementOperation.AttenCombinationType attCombType)
        {
            // Parameter values are read under DataObject.SyncRoot so the operation gets one
            // consistent snapshot. The lock is released before Operate runs, so the lock is not
            // held for the whole operation.
            lock (DataObject.SyncRoot)
            {
                IRelativeAmplitudeParameter mechAttenParam = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");

                double centerFreq = m_centerFrequency.Value;
                double attenInitValue = (double)mechAttenParam.Value;
                bool ifGainState = m_ifGainState.Value;
                double ampadj = InputOutputUtility.GetExtGainValue(base.DataDictionary, true);

                m_autoAttenMop.CentFreq = centerFreq;
                m_autoAttenMop.MAttenInitValue = attenInitValue;
                m_autoAttenMop.IfGainHigh = ifGainState;
                m_autoAttenMop.AmplitudeAdjustment = ampadj;
            }

            m_autoAttenMop.AcqDataType = MeasurementOperation.AcquisitionDataType.SweptBuckets;
            m_autoAttenMop.PowerSearchMode = MeasurementOperation.PowerSearchModeType.modePeakAVG;
            m_autoAttenMop.RangeType = MeasurementOperation.AttenRangeType.ADCClip;
            // The sweep, RBW, zero span, positive-peak detector and information bandwidth settings
            // are fixed for this measurement and do not follow user parameters.
            m_autoAttenMop.SweepTime = 4615384.615384616e-9;
            m_autoAttenMop.Rbw = 8e+6;
            m_autoAttenMop.Span = 0;
            m_autoAttenMop.DetectorMode = MAC.PhysicsEnums.DetectorMode.POS;
            m_autoAttenMop.InfoBw = 1.5e+6;

            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;
            // The peak-to-mean ratio is a fixed user-entry value of 3.5 rather than one computed
            // by the operation.
            m_autoAttenMop.PeakToMeanMode = MeasurementOperation.PeakToMeanType.UserEntry;
            m_autoAttenMop.PeakToMeanRatio = 3.5;
            m_attenAndMaxPower = m_autoAttenMop.Operate();

            lock (DataObject.SyncRoot)
            {
                // Computed electrical and mechanical attenuation values are written back only when
                // a pre-adjust method is selected or auto attenuation is being forced. Otherwise
                // the result is kept only in m_attenAndMaxPower.
                if (!m_preAdjustAtten.Value.Equals(PreAdjustAttenMethod.None) || m_EnforceAutoAtten.Value)
                {
                    IDoubleParameter elecAttenValueParam = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                    IDoubleParameter mechAttenValueParam = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

                    elecAttenValueParam.Value = m_attenAndMaxPower.EAttenValue;
                    mechAttenValueParam.Value = m_attenAndMaxPower.MAttenValue;
                }
            }
        }
        /// <summary>
        /// Runs the front-end-gain auto-ranging operation and applies its FE gain, preamp state and
        /// peak power to the measurement parameters.
        /// </summary>
        protected void AutoFeGain()
        {          
            // If the gain operation was never created, a debug assert fires and the method returns
            // without touching any gain parameter.
            if (m_AutoFeGainMop == null)
            {
                
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
                return;
            }
            lock (DataObject.SyncRoot)
            {
                double centFreq = m_centerFrequency.Value;
                bool ifGainIsHigh = m_ifGainState.Value;
                double ampadj = InputOutputUtility.GetExtGainValue(base.DataDictionary, true);
                // Center frequency, IF gain state and external gain are read under the shared lock
                // and passed with the fixed 1.5 MHz bandwidth used by the other ranging paths.
                m_AutoFeGainMop.GeneralSetup(MeasMode.EDGE, centFreq, ifGainIsHigh, ampadj, 1.5e+6);
            }                     
            // Operate runs outside the lock. Its results are applied without checking
            // RangeSuccess.
            m_AutoRangeResults = m_AutoFeGainMop.Operate();
            bool success = m_AutoRangeResults.RangeSuccess;                        
            m_FeGain.Value = m_AutoRangeResults.FeGain;
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
        }
        /// <summary>
        /// auto power ranging
        /// </summary>
        private void AutoPowerRanging()
        {
            // Power ranging runs only when AttenParamFactory decides it is needed for the platform
            // database, enforce flag, pre-adjust method and auto-ranging state.
            bool autoPowerRangingRequired =
                 AttenParamFactory.AutoPowerRangingRequired(
                 m_data["PlatformDatabase"] as Hashtable,
                 m_EnforceAutoAtten.Value,
                 m_preAdjustAtten.Value,
                 m_isAutoRangingEnabled.Value);

            if (autoPowerRangingRequired)
            {
                DoPowerRanging();
                // Clearing the enforce flag after ranging means a later call runs only if the
                // factory still asks for it on other grounds.
                m_EnforceAutoAtten.Value = false;
            }
        }

        ///<summary>
        ///Gets the peak power level by power ranging
        ///</summary>
        private void DoPowerRanging()
        {
            // Setup happens under the shared lock. The starting peak power comes from the
            // RangeInDbm parameter.
            lock (DataObject.SyncRoot)
            {
                double centFreq = m_centerFrequency.Value;
                // The false argument and the 1.5 MHz bandwidth are fixed here and do not come from
                // parameters.
                m_AutoPowerRangingMop.GeneralSetup(
                    MeasMode.EDGE, 
                    centFreq, 
                    false, 
                    1.5e+6);
                
                m_AutoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
            }
            MeasurementOperation.AutoPowerRanging.AutoRangeResults autoRangeRes = m_AutoPowerRangingMop.Operate();

            // The ranged peak power is published both to AutoCalcRFInputPowerRange and to
            // m_peakPowerHolder, which the other ranging paths also write.
            IDoubleParameter autoCalcRFInputPowerRangeParam = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcRFInputPowerRangeParam.Value = autoRangeRes.PeakPower;
            m_peakPowerHolder.Value = autoRangeRes.PeakPower;
        }
        #endregion
    }
}
