/*
 * Turns one slot's measurement vectors from m_MacMeas into result arrays and list parameters, then
 * reshapes them for display. SetSlotTraceResults copies the EVM, magnitude error, phase error and
 * decision-point vectors for the pilot, MAC, data, preamble and two overall groups. Vectors that
 * are too short become NaN fill, and the raw CDP vectors, active flags and reference powers are
 * saved in fields. SetDisplayResults later runs PreparedCDPVector, which combines I/Q pairs,
 * reorders and scales those saved vectors, and then publishes the traces of the channel chosen in
 * m_DisplayChType. For one slot, SetSlotTraceResults has to run before SetDisplayResults, because
 * the CDP fields and reference powers are state the two share.
 */
using System;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.FrameworkPresentation;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;



namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {
        
        /// <summary>
        /// Fills every per-group result for the current slot in a fixed pattern. Each group gets
        /// five trace copies with minimum lengths, then a CDP vector and an active-flag vector that
        /// must match an exact length, then its reference power and active channel list. The CDP
        /// and flag arrays are only stored here; PostProcessCDPTrace and
        /// PostProcessCDPActiveFlagTrace turn them into display traces later.
        /// </summary>
        private void SetSlotTraceResults()
        {
            // The descrambled IQ trace is published as soon as it holds at least 4096 values;
            // anything shorter is replaced by 4096 NaNs.
            PutDoubleResultToListArrayManager(m_vresDescrambledIqTrace, m_DescrambledIqTraceV, m_MacMeas.DescrambledIqTrace, 4096);

            // The CDP and active-flag vectors hold two entries per code. PostProcessCDPTrace sums
            // each pair when the IQ-combined bar is on, so every expected CDP length below is a
            // code count times this factor.
            int channel = 2;
            // The error traces need at least 2048 values and the decision-point traces at least
            // 4096; a shorter vector is published as that many NaNs.
            PutDoubleResultToListArrayManager(m_vresEvm_pilot, m_EvmPilot, m_MacMeas.PilotGlobalEVMV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMagErr_pilot, m_MagErrPilot, m_MacMeas.PilotGlobalMagnitudeErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresPhaseErr_pilot, m_PhaseErrPilot, m_MacMeas.PilotGlobalPhaseErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMeasIQ_pilot, m_MeasIqPilot, m_MacMeas.PilotGlobalDecisionPointV, 2 * 2048);
            PutDoubleResultToListArrayManager(m_vresMeasDscrmblIQ_pilot, m_MeasDscrmblIqPilot, m_MacMeas.PilotGlobalDescrambledDecisionPointV, 2 * 2048);
            // The pilot CDP vector must hold exactly 64 entries (32 × 2); any other length stores
            // 64 NaNs instead.
            int invalidLen = 32 * channel;
            PutCDPResultsToArray(ref m_CdpVPilot, m_MacMeas.PilotCDPV, invalidLen);
            PutActiveFlagResutsToArray(ref m_CdpActivePilot, m_MacMeas.PilotCdpActiveV, invalidLen);
            // This reference power is saved for PostProcessCDPTrace, which divides by it when the
            // measurement type is relative.
            m_slotCDPRefPower_Pilot = (double)m_MacMeas.PilotCDPVRefPower;
            // The active channel list is accepted only when it has at least 7 entries; a shorter
            // list is published as 7 NaNs.
            PutActChListResutsToListParameter(m_vresActCh_pilot, m_ActChPilot, m_MacMeas.PilotActChListV, m_MacMeas.PilotCDPVRefPower, m_MacMeas.PilotCDEVRefPower, 7);


            PutDoubleResultToListArrayManager(m_vresEvm_MAC, m_EvmMac, m_MacMeas.MacGlobalEVMV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMagErr_MAC, m_MagErrMac, m_MacMeas.MacGlobalMagnitudeErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresPhaseErr_MAC, m_PhaseErrMac, m_MacMeas.MacGlobalPhaseErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMeasIQ_MAC, m_MeasIqMac, m_MacMeas.MacGlobalDecisionPointV, 2 * 2048);
            PutDoubleResultToListArrayManager(m_vresMeasDscrmblIQ_MAC, m_MeasDscrmblIqMac, m_MacMeas.MacGlobalDescrambledDecisionPointV, 2 * 2048);
            // The MAC group expects 128 CDP entries, or 256 entries for SpreadingRate1NR and
            // SpreadingRate3.
            invalidLen = 64 * channel;
            if (m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate1NR || m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate3)
                invalidLen = 128 * channel;
            PutCDPResultsToArray(ref m_CdpVMac, m_MacMeas.MacCDPV, invalidLen);
            PutActiveFlagResutsToArray(ref m_CdpActiveMac, m_MacMeas.MacCdpActiveV, invalidLen);
            m_slotCDPRefPower_MAC = (double)m_MacMeas.MacCDPVRefPower;
            PutActChListResutsToListParameter(m_vresActCh_MAC, m_ActChMac, m_MacMeas.MacActChListV, m_MacMeas.MacCDPVRefPower, m_MacMeas.MacCDEVRefPower, 7);


            PutDoubleResultToListArrayManager(m_vresEvm_data, m_EvmData, m_MacMeas.DataGlobalEVMV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMagErr_data, m_MagErrData, m_MacMeas.DataGlobalMagnitudeErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresPhaseErr_data, m_PhaseErrData, m_MacMeas.DataGlobalPhaseErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMeasIQ_data, m_MeasIqData, m_MacMeas.DataGlobalDecisionPointV, 2 * 2048);
            PutDoubleResultToListArrayManager(m_vresMeasDscrmblIQ_data, m_MeasDscrmblIqData, m_MacMeas.DataGlobalDescrambledDecisionPointV, 2 * 2048);
            // The data group always expects 32 CDP entries (16 × 2).
            invalidLen = 16 * channel;
            PutCDPResultsToArray(ref m_CdpVData, m_MacMeas.DataCDPV, invalidLen);
            PutActiveFlagResutsToArray(ref m_CdpActiveData, m_MacMeas.DataCdpActiveV, invalidLen);
            m_slotCDPRefPower_Data = (double)m_MacMeas.DataCDPVRefPower;
            PutActChListResutsToListParameter(m_vresActCh_data, m_ActChData, m_MacMeas.DataActChListV, m_MacMeas.DataCDPVRefPower, m_MacMeas.DataCDEVRefPower, 7);


            PutDoubleResultToListArrayManager(m_vresEvm_preamble, m_EvmPreamble, m_MacMeas.PreambleGlobalEVMV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMagErr_preamble, m_MagErrPreamble, m_MacMeas.PreambleGlobalMagnitudeErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresPhaseErr_preamble, m_PhaseErrPreamble, m_MacMeas.PreambleGlobalPhaseErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMeasIQ_preamble, m_MeasIqPreamble, m_MacMeas.PreambleGlobalDecisionPointV, 2 * 2048);
            PutDoubleResultToListArrayManager(m_vresMeasDscrmblIQ_preamble, m_MeasDscrmblIqPreamble, m_MacMeas.PreambleGlobalDescrambledDecisionPointV, 2 * 2048);
            // The preamble length depends on the spreading rate: 64 entries by default, 128 for
            // SpreadingRate1NR and 256 for SpreadingRate3. This differs from the MAC rule above,
            // where both rates give 256.
            invalidLen = 32 * channel;
            if (m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate1NR)
                invalidLen = 64 * channel;
            else
                if (m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate3)
                    invalidLen = 128 * channel;
            PutCDPResultsToArray(ref m_CdpVPreamble, m_MacMeas.PreambleCDPV, invalidLen);
            PutActiveFlagResutsToArray(ref m_CdpActivePreamble, m_MacMeas.PreambleCdpActiveV, invalidLen);
            m_slotCDPRefPower_Preamble = (double)m_MacMeas.PreambleCDPVRefPower;
            PutActChListResutsToListParameter(m_vresActCh_preamble, m_ActChPreamble, m_MacMeas.PreambleActChListV, m_MacMeas.PreambleCDPVRefPower, m_MacMeas.PreambleCDEVRefPower, 7);

            // The two overall groups only get the five trace copies. Their CDP data is set to
            // fixed placeholders below, and PreparedCDPVector does not process it.
            PutDoubleResultToListArrayManager(m_vresEvm_all1, m_EvmAll1, m_MacMeas.Overall1GlobalEVMV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMagErr_all1, m_MagErrAll1, m_MacMeas.Overall1GlobalMagnitudeErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresPhaseErr_all1, m_PhaseErrAll1, m_MacMeas.Overall1GlobalPhaseErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMeasIQ_all1, m_MeasIqAll1, m_MacMeas.Overall1GlobalDecisionPointV, 2 * 2048);
            PutDoubleResultToListArrayManager(m_vresMeasDscrmblIQ_all1, m_MeasDscrmblIqAll1, m_MacMeas.Overall1GlobalDescrambledDecisionPointV, 2 * 2048);

            PutDoubleResultToListArrayManager(m_vresEvm_all2, m_EvmAll2, m_MacMeas.Overall2GlobalEVMV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMagErr_all2, m_MagErrAll2, m_MacMeas.Overall2GlobalMagnitudeErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresPhaseErr_all2, m_PhaseErrAll2, m_MacMeas.Overall2GlobalPhaseErrorV, 2 * 1024);
            PutDoubleResultToListArrayManager(m_vresMeasIQ_all2, m_MeasIqAll2, m_MacMeas.Overall2GlobalDecisionPointV, 2 * 2048);
            PutDoubleResultToListArrayManager(m_vresMeasDscrmblIQ_all2, m_MeasDscrmblIqAll2, m_MacMeas.Overall2GlobalDescrambledDecisionPointV, 2 * 2048);

            // The overall CDP array is reused when it already has 64 entries and is reallocated
            // otherwise. It is then filled with NaN on every slot, so the overall CDP view never
            // shows measured values.
            if (m_CdpVOverall == null || m_CdpVOverall.Length != 64)
                m_CdpVOverall = new double[64];
            for (int k = 0; k < 64; k++)
            {
                m_CdpVOverall[k] = Double.NaN;
            }
            // The overall active flags and active channel list are emptied rather than filled with
            // NaN, so these results have zero length for every slot.
            m_CdpActiveOverall = new double[0];
            m_ActChOverall.Resize(0);
        }

        /// <summary>
        /// Copies the four traces of the selected channel group into the shared burst results. The
        /// descrambled decision points are not among them. A display type that matches no case
        /// leaves the burst results as they were from the previous slot.
        /// </summary>
        private void SetSCPIResutsForOneSlot()
        {
            switch (m_DisplayChType.Value)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    m_vresEvmTraceBurst.Value = ListValueUtil.GetSAListValue(m_EvmPilot);
                    m_vresMagErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_MagErrPilot);
                    m_vresPhaseErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_PhaseErrPilot);
                    m_vresDecPntsTraceBurst.Value = ListValueUtil.GetSAListValue(m_MeasIqPilot);
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    m_vresEvmTraceBurst.Value = ListValueUtil.GetSAListValue(m_EvmMac);
                    m_vresMagErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_MagErrMac);
                    m_vresPhaseErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_PhaseErrMac);
                    m_vresDecPntsTraceBurst.Value = ListValueUtil.GetSAListValue(m_MeasIqMac);
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    m_vresEvmTraceBurst.Value = ListValueUtil.GetSAListValue(m_EvmData);
                    m_vresMagErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_MagErrData);
                    m_vresPhaseErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_PhaseErrData);
                    m_vresDecPntsTraceBurst.Value = ListValueUtil.GetSAListValue(m_MeasIqData);
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    m_vresEvmTraceBurst.Value = ListValueUtil.GetSAListValue(m_EvmPreamble);
                    m_vresMagErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_MagErrPreamble);
                    m_vresPhaseErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_PhaseErrPreamble);
                    m_vresDecPntsTraceBurst.Value = ListValueUtil.GetSAListValue(m_MeasIqPreamble);
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
                    m_vresEvmTraceBurst.Value = ListValueUtil.GetSAListValue(m_EvmAll1);
                    m_vresMagErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_MagErrAll1);
                    m_vresPhaseErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_PhaseErrAll1);
                    m_vresDecPntsTraceBurst.Value = ListValueUtil.GetSAListValue(m_MeasIqAll1);
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
                    m_vresEvmTraceBurst.Value = ListValueUtil.GetSAListValue(m_EvmAll2);
                    m_vresMagErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_MagErrAll2);
                    m_vresPhaseErrTraceBurst.Value = ListValueUtil.GetSAListValue(m_PhaseErrAll2);
                    m_vresDecPntsTraceBurst.Value = ListValueUtil.GetSAListValue(m_MeasIqAll2);
                    break;


            }
        }
        /// <summary>
        /// post-processes and packs the CDP trace
        /// </summary>
        /// <param name="list">output list to receive the CDP trace</param>
        /// <param name="cdpV">non-post-processed CDP vector (from the MAC engine result)</param>
        /// <param name="dstV">output list to receive the CDP trace</param>
        /// <param name="refPower">refPower for converting to relative</param>
        private void PostProcessCDPTrace(IListParameter list, Double[] cdpV, ArraySegmentEx<double> dstV, double refPower)
        {
            // A null vector returns without assigning list, so the list parameter keeps whatever
            // it held before.
            if (cdpV == null)
            {
                return;
            }
            // The input must not be empty, because cdpV[0] is read below without a length check.
            int len = cdpV.Length;
            bool combineIQ = m_IQCombinedBar.Value == OnOffValue.ON;
            if (combineIQ)
                len = len / 2;
            dstV.Resize(len);
            // NaN in the first entry is treated as marking the whole vector invalid, which is how
            // PutCDPResultsToArray fills it. The output is then all NaN at the already halved
            // length, and the reordering and unit conversion below are skipped.
            if (Double.IsNaN(cdpV[0]))
            {
                for (int j = 0; j < len; j++)
                    dstV[j] = Double.NaN;
                list.Value = ListValueUtil.GetSAListValue(dstV);
                return;
            }


            if (combineIQ)
            {
                for (int i = 0; i < len; i++)
                {
                    dstV[i] = cdpV[2 * i] + cdpV[2 * i + 1];
                }
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    dstV[i] = (cdpV[i]);
                }
            }

            if (m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.BitReverse)
            {
                // From here on the segment returned by BitReversedouble is used, so the unit
                // conversion and the published list both work on that result, not on the segment
                // passed in.
                dstV = BitReversedouble(dstV, 1, combineIQ);
            }

            // The unit conversion runs after reordering and after the pairs are summed, so
            // relative results compare the summed power with refPower.
            TransformCDPVByMeasType(dstV, refPower);


            list.Value = ListValueUtil.GetSAListValue(dstV);
        }

        /// <summary>
        /// post-processes and packs the CDP active flag trace
        /// </summary>
        /// <param name="list">output list to receive the CDP trace</param>
        /// <param name="cdpFlagV">non-post-processed CDP falg vector (from the MAC engine result)</param>
        /// <param name="dstV">output list to receive the CDP trace</param>
        private void PostProcessCDPActiveFlagTrace(IListParameter list, Double[] cdpFlagV, ArraySegmentEx<double> dstV)
        {
            // Unlike PostProcessCDPTrace, an empty flag vector also returns early, leaving the
            // list parameter unchanged.
            if ((cdpFlagV == null) || (cdpFlagV.Length == 0))
            {
                return;
            }
            int len = cdpFlagV.Length;
            bool combineIQ = m_IQCombinedBar.Value == OnOffValue.ON;
            if (combineIQ)
                len = len / 2;
            dstV.Resize(len);
            // As with the CDP trace, NaN in the first entry marks the whole flag vector invalid
            // and publishes all NaN.
            if (Double.IsNaN(cdpFlagV[0]))
            {
                for (int j = 0; j < len; j++)
                    dstV[j] = Double.NaN;
                list.Value = ListValueUtil.GetSAListValue(dstV);
                return;
            }

            if (combineIQ)
            {
                for (int i = 0; i < len; i++)
                {
                    // A combined code counts as active when either of its two flags is at least
                    // 0.5. For example, (0.0, 1.0) gives 1.0 and (0.2, 0.3) gives 0.0.
                    if (cdpFlagV[2 * i] < 0.5 && cdpFlagV[2 * i + 1] < 0.5)
                        dstV[i] = 0.0;
                    else
                        dstV[i] = 1.0;
                }
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    // Without combining, the raw flag values are copied unchanged, with no 0.5
                    // threshold.
                    dstV[i] = (cdpFlagV[i]);
                }
            }

            // The flags go through the same bit-reverse step as the CDP trace, so the flag and
            // power traces stay in the same code order.
            if (m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.BitReverse)
            {
                dstV = BitReversedouble(dstV, 1, combineIQ);
            }
            list.Value = ListValueUtil.GetSAListValue(dstV);
        }

        /// <summary>
        /// tranform the CDP ranking to slected type
        /// </summary>
        /// <param name="cdpV">CDP ranking to process</param>
        private void TransformCDPVByMeasType(ArraySegmentEx<double> cdpV, double refPower)
        {
            // Converts the values in place according to m_MeasType, overwriting the linear powers.
            // A measurement type that matches no case leaves the values untouched.
            int len = cdpV.Length;
            int i = 0;
            // This input-dependent coefficient is used only by the two logarithmic cases.
            double coefficientVoltSq = IoUtils.GetVoltsSqToDbmForInput();
            switch (m_MeasType.Value)
            {
                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                    for (i = 0; i < len; i++)
                    {
                        // The absolute linear view uses the separate field
                        // m_CoefficientVoltSqrToMilliW, not the coefficient read above.
                        cdpV[i] = cdpV[i] * m_CoefficientVoltSqrToMilliW;
                    }
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                    for (i = 0; i < len; i++)
                    {
                        cdpV[i] = MAC.Utilities.TranslateVoltSqrToDb(cdpV[i], false, 0, coefficientVoltSq);
                    }
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                    for (i = 0; i < len; i++)
                    {
                        // Each code's power is divided by the slot reference power. A zero
                        // refPower gives infinity or NaN under double arithmetic rather than an
                        // exception.
                        cdpV[i] = cdpV[i] / refPower;
                    }
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    for (i = 0; i < len; i++)
                    {
                        // The ratio is formed first and then passed with the flag set to true,
                        // whereas the absolute log case passes false.
                        cdpV[i] = MAC.Utilities.TranslateVoltSqrToDb(cdpV[i] / refPower, true, 0, coefficientVoltSq);
                    }
                    break;
            }
        }


        /// <summary>
        /// Client the list value trace and put the data into ListArrayManager
        /// </summary>
        private void PutDoubleResultToListArrayManager(IListParameter list, ArraySegmentEx<double> doubleArray, IList<float> floatArray, int invalidLen)
        {
            // The debug check expects the source to be shorter than the segment's capacity; Resize
            // below relies on the needed length fitting.
            BriroDor.Utils.AssertUtil.DebugAssert("RhoCdma1xevResultsGenerator", floatArray.Count < doubleArray.MaxLength, "PutDoubleResultToListArrayManager", "");

            // invalidLen is a minimum, not an exact length. With invalidLen 2048, a 2048-value
            // vector is copied as is, while 1000 values are replaced by 2048 NaNs.
            if (floatArray.Count >= invalidLen)
            {
                doubleArray.Resize(floatArray.Count);
                for (int i = 0; i < floatArray.Count; i++)
                {
                    doubleArray[i] = (double)floatArray[i];
                }

            }
            else
            {
                doubleArray.Resize(invalidLen);
                for (int i = 0; i < invalidLen; i++)
                {
                    doubleArray[i] = Double.NaN;
                }

            }

            list.Value = ListValueUtil.GetSAListValue(doubleArray);
        }

        /// <summary>
        /// Client the list value trace and put the data into ArrayManager
        /// dB -> dBm,    :Voltsq2-> Watts
        /// </summary>
        private void PutChipPowerResultToListArrayManager(IListParameter list, ArraySegmentEx<double> doubleArray, ArraySegmentEx<double> doubleInWArray, ArraySegmentEx<float> floatArray, int invalidLen)
        {
            // Produces two outputs from one vector. doubleArray receives dB values converted with
            // the input coefficient, and doubleInWArray receives the raw values. Only the dB array
            // is published to list; the raw array stays for callers that read it directly.
            BriroDor.Utils.AssertUtil.DebugAssert("RhoCdma1xevResultsGenerator", floatArray.Length < doubleArray.MaxLength, "PutDoubleResultToListArrayManager", "");
            double dbmInput = IoUtils.GetVoltsSqToDbmForInput();

            // As in PutDoubleResultToListArrayManager, a vector shorter than invalidLen fills both
            // outputs with invalidLen NaNs.
            if (floatArray.Length >= invalidLen)
            {
                doubleArray.Resize(floatArray.Length);
                doubleInWArray.Resize(floatArray.Length);
                for (int i = 0; i < floatArray.Length; i++)
                {
                    doubleArray[i] = MAC.Utilities.TranslateVoltSqrToDb(floatArray[i], false, 0, dbmInput);
                    doubleInWArray[i] = (double)floatArray[i];
                }
            }
            else
            {
                doubleArray.Resize(invalidLen);
                doubleInWArray.Resize(invalidLen);
                for (int i = 0; i < invalidLen; i++)
                {
                    doubleArray[i] = Double.NaN;
                    doubleInWArray[i] = Double.NaN;
                }

            }

            list.Value = ListValueUtil.GetSAListValue(doubleArray);
        }

        /// <summary>
        /// put active channel list to listparameter.
        /// </summary>
        private void PutActChListResutsToListParameter(IListParameter list, ArraySegmentEx<double> dstV, Double[] macV, double cdpRef, double cdeRef, int invalidLen)
        {
            // macV must not be null, since its length is read directly.
            int len = (int)macV.Length;
            if (invalidLen > len)
            {
                dstV.Resize(invalidLen);
                for (int i = 0; i < invalidLen; i++)
                {
                    dstV[i] = double.NaN;
                }
            }
            else
            {
                dstV.Resize(len);
                for (int i = 0; i < len; i++)
                {
                    dstV[i] = (double)macV[i];
                }
                // UpdataTraceForActChList runs only on a real list, with both the CDP and CDE
                // reference powers; the NaN fill above skips it.
                UpdataTraceForActChList(dstV, cdpRef, cdeRef);
            }
            list.Value = ListValueUtil.GetSAListValue(dstV);
        }
        /// <summary>
        /// Copies a list value into the segment, or empties the segment when the list is empty or
        /// its first value is NaN. An invalid trace therefore has length 0 here, not a run of NaNs.
        /// </summary>
        private void PutListToListArrayManager(ListValue listValueTrace, ArraySegmentEx<double> doubleArray)
        {
            int length = listValueTrace.Length;
            if (length == 0 || Double.IsNaN((double)(listValueTrace[0])))
            {
                length = 0;
            }
            doubleArray.Resize(length);
            for (int i = 0; i < length; i++)
            {
                doubleArray[i] = (double)Convert.ToDouble(listValueTrace[i]);
            }
        }

        /// <summary>
        /// The copy happens only on an exact length match; any other length, longer or shorter,
        /// becomes invalidLen NaNs. The target is passed by ref so a new array can replace it, and
        /// an array that already has the needed length is reused.
        /// </summary>
        private void PutCDPResultsToArray(ref Double[] cdpV, Double[] macV, int invalidLen)
        {
            int len = (int)macV.Length;
            if (len == invalidLen)
            {
                if ((cdpV == null) || (cdpV.Length != len))
                {
                    cdpV = new double[len];
                }
                MathUtilities.CopyArrayToArray(macV, cdpV, typeof(double));

            }
            else
            {
                if ((cdpV == null) || (cdpV.Length != invalidLen))
                {
                    cdpV = new double[invalidLen];
                }
                for (int i = 0; i < invalidLen; i++)
                {
                    cdpV[i] = Double.NaN;
                }
            }
        }

        /// <summary>
        /// Works like PutCDPResultsToArray but takes integer flags, which are copied into a double
        /// array so the flag trace can hold NaN.
        /// </summary>
        private void PutActiveFlagResutsToArray(ref Double[] dstV, int[] macV, int invalidLen)
        {
            int len = (int)macV.Length;
            if (invalidLen == len)
            {
                if ((dstV == null) || (dstV.Length != len))
                {
                    dstV = new double[len];
                }
                MathUtilities.CopyArrayToArray(macV, dstV, typeof(double));
            }
            else
            {
                if ((dstV == null) || (dstV.Length != invalidLen))
                {
                    dstV = new double[invalidLen];
                }
                for (int i = 0; i < invalidLen; i++)
                {
                    dstV[i] = Double.NaN;
                }
            }

        }
    
            /// <summary>
            /// Builds the displayed results for the slot saved by SetSlotTraceResults. It
            /// post-processes all four CDP groups, publishes the burst traces, then runs the
            /// selected channel's own display routines and records how many codes the CDP view
            /// shows. The IQ, mean power and waveform results that follow are the same for every
            /// channel type.
            /// </summary>
            private void SetDisplayResults()
        {
            // Stays at 32 if the display type matches no case.
            int cdpDisplayLen = 32;
            PreparedCDPVector();
            SetSCPIResutsForOneSlot();
            switch (m_DisplayChType.Value)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    SetDispSres_pilot();
                    SetDispTrace_pilot();
                    cdpDisplayLen = 32;    // 64 walsh code but half of them are inactive
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    SetDispSres_MAC();
                    SetDispTrace_MAC();
                    // SpreadingRate1 lowers the MAC view to 64 codes; every other rate keeps 128.
                    cdpDisplayLen = 128;   // 128 walsh code but half of them are inactive
                    if (m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate1)
                        cdpDisplayLen = 64;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    SetDispSres_data();
                    SetDispTrace_data();
                    cdpDisplayLen = 16;    // 32 walsh code but half of them are inactive
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    SetDispSres_preamble();
                    SetDispTrace_preamble();
                    // The preamble view follows the same spreading-rate rule as its expected
                    // length in SetSlotTraceResults: 32, 64 for SpreadingRate1NR, 128 for
                    // SpreadingRate3.
                    cdpDisplayLen = 32;
                    if (m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate1NR)
                        cdpDisplayLen = 64;
                    else
                        if (m_SubType.Value == Enum_RhoCdma1xev_Meas_SpreadingRate.SpreadingRate3)
                            cdpDisplayLen = 128;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
                    SetDispSres_all1();
                    SetDispTrace_all1();
                    cdpDisplayLen = 32;    // 64 walsh code but half of them are inactive
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
                    SetDispSres_all2();
                    SetDispTrace_all2();
                    cdpDisplayLen = 32;    // 64 walsh code but half of them are inactive
                    break;
            }
            // The IQ trace is read after the channel-specific routines above have run, and it
            // becomes empty if the trace is empty or starts with NaN.
            PutListToListArrayManager(m_vresIqDispTrace.Value, m_IqTrace);

            UpdateTraceForIQPolar();

            // The mean power is computed from m_ChipPowerTraceInWv, the raw per-chip array rather
            // than the dB trace.
            m_sresMeanPower.Value = CalculateMeanPower(m_ChipPowerTraceInWv);

            int length = m_IqTrace.Length;
            // The waveform is resized to the IQ trace's length each time, so an invalid IQ trace
            // gives an empty waveform.
            m_IqWaveformTraceV.Resize(length);
            for (int i = 0; i < length; i++)
            {
                // MacMeas.RmsMagDescrambledChipsSr should not be 0. At least, should be 1.
                m_IqWaveformTraceV[i] = m_IqTrace[i] * m_MacMeas.RmsMagDescrambledChipsSr;
            }
            m_vresIqWaveformTrace.Value = ListValueUtil.GetSAListValue(m_IqWaveformTraceV);

            // The code-count choice above is passed here to size the displayed CDP trace.
            UpdataCodeDomainPowerTrace_disp(cdpDisplayLen);
            UpdataTraceForActChList_disp();
        }

        /// <summary>
        /// Prepares the CDP power and active-flag traces for pilot, MAC, data and preamble,
        /// whichever channel is displayed, so each per-group list parameter stays current. The
        /// overall groups are not included.
        /// </summary>
        private void PreparedCDPVector()
        {
            PostProcessCDPTrace(m_vresSlotCDP_pilot, m_CdpVPilot, m_PreparedcdpVPilot, m_slotCDPRefPower_Pilot);
            PostProcessCDPActiveFlagTrace(m_vresSlotCdpActive_pilot, m_CdpActivePilot, m_PreparedcdpActivePilot);
            PostProcessCDPTrace(m_vresSlotCDP_MAC, m_CdpVMac, m_PreparedcdpVMac, m_slotCDPRefPower_MAC);
            PostProcessCDPActiveFlagTrace(m_vresSlotCdpActive_MAC, m_CdpActiveMac, m_PreparedcdpActiveMac);
            PostProcessCDPTrace(m_vresSlotCDP_data, m_CdpVData, m_PreparedcdpVData, m_slotCDPRefPower_Data);
            PostProcessCDPActiveFlagTrace(m_vresSlotCdpActive_data, m_CdpActiveData, m_PreparedcdpActiveData);
            PostProcessCDPTrace(m_vresSlotCDP_preamble, m_CdpVPreamble, m_PreparedcdpVPreamble, m_slotCDPRefPower_Preamble);
            PostProcessCDPActiveFlagTrace(m_vresSlotCdpActive_preamble, m_CdpActivePreamble, m_PreparedcdpActivePreamble);

        }


    }
}
