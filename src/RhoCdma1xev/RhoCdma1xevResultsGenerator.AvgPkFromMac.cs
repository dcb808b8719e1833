/*
 * Turns one measured slot from the measurement object into the generator's averaged and peak-held
 * results. CalcResultAvgPk is the entry point for each measurement. It checks whether the slot's
 * active flag matches the selected slot type and whether the slot was measured. If so,
 * CopyResultsFromMacForAvgPk snapshots the slot's scalars and traces into m_Tmp and trace fields,
 * and then either the running RMS/peak-hold update or the first-slot initialization runs. If not,
 * defaults are restored when nothing has been averaged yet, and the average counter is lowered by
 * one according to the repeat mode.
 */
using System;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Measurement;
using BriroDor.Measurements.RhoCdma1xev;
using BriroDor.Vsa.Data;
using BriroDor.Vsa.Measurement;
using Keysight.SA.Data;


namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// 1xEV-DO Modulation (Rho) generator code
    /// </summary>
    public partial class RhoCdma1xevResultsGenerator
    {
        #region Private Util Methods

        /// <summary>
        /// Copy Results From the Mac Object to the Temporary Variables for post processing Avg and PkHold averaging
        /// </summary>
        private void CopyResultsFromMacForAvgPk()
        {
            // Pilot ---------------------------------------------------
            m_TmpAvgEvmRmsPilot = m_MacMeas.PilotGlobalRmsEvmSr;
            // Each scalar here is a plain assignment that overwrites the previous slot's value, so
            // the m_Tmp fields only ever describe the most recent measured slot, not an
            // accumulation.
            m_TmpAvgEvmPeakPilot = m_MacMeas.PilotGlobalPeakEvmSr;
            m_TmpAvgMagErrorPilot = m_MacMeas.PilotGlobalMagErrorSr;
            m_TmpAvgPhaseErrorPilot = m_MacMeas.PilotGlobalPhaseErrorSr;
            m_TmpAvgIqOffsetPilot = m_MacMeas.PilotGlobalIqOffsetSr;
            m_TmpAvgFrequencyErrorPilot = m_MacMeas.PilotFrequenceErrorSr;
            m_TmpAvgRhoNumeratorPilot = m_MacMeas.PilotGlobalRhoNumeratorSr;
            m_TmpAvgRhoDenominatorPilot = m_MacMeas.PilotGlobalRhoDenominatorSr;

            // Only the pilot section copies a time offset; its average and peak-hold accumulators
            // are zeroed in InitTempResults rather than here.
            m_TmpAvgTimeOffsetPilot = m_MacMeas.PilotTimeOffsetSr;

            // A zero denominator would make the ratio infinite or NaN (0/0 gives NaN in double
            // arithmetic), so the ratio is set to negative infinity instead, which compares below
            // every finite double.
            if (m_TmpAvgRhoDenominatorPilot == 0)
            {
                m_TmpPkHoldRhoPilot = Double.NegativeInfinity;
            }
            else
            {
                // For example, a numerator of 0.95 with a denominator of 1.0 gives a peak-hold rho
                // of 0.95; the numerator and denominator are also kept separately in the m_TmpAvg
                // fields.
                m_TmpPkHoldRhoPilot = m_TmpAvgRhoNumeratorPilot / m_TmpAvgRhoDenominatorPilot;
            }

            // The peak CDE is copied together with its denominator, code index, level and axis so
            // that all of them describe the same slot.
            m_TmpAvgPkCdePilot = m_MacMeas.PilotPeakCdeSr;
            m_TmpAvgPkCdeDenominatorPilot = m_MacMeas.PilotCdeDenominatorSr;
            m_TmpAvgPkCdeCodeIndexPilot = m_MacMeas.PilotPeakCdeCodeIndexSr;
            m_TmpAvgPkCdeCodeLevelPilot = m_MacMeas.PilotPeakCdeCodeLevelSr;
            m_TmpAvgPkCdeCodeAxisPilot = m_MacMeas.PilotPeakCdeAxis;

            // dsplen is a scratch length reused by every trace block below; each block reassigns
            // it before use, so no value leaks between traces.
            int dsplen = 0;
            // A null source trace clears the local copy to null, so a later reader sees "no trace"
            // for this slot rather than the previous slot's data.
            if (m_MacMeas.Pilot_ICDEForAverageVr == null)
            {
                m_CdeITraceForAveragePilot = null;
            }
            else
            {
                dsplen = m_MacMeas.Pilot_ICDEForAverageVr.Length;
                // The existing buffer is reused when its length matches. For example, with a
                // 64-point buffer and a 64-point source, nothing is allocated, while a 128-point
                // source replaces it with a new double[128].
                if (m_CdeITraceForAveragePilot == null || m_CdeITraceForAveragePilot.Length != dsplen)
                {
                    m_CdeITraceForAveragePilot = new double[dsplen];
                }
                // Copying into a buffer this class owns, instead of keeping the source reference,
                // means the trace holds its values even if the measurement object later changes
                // its own arrays.
                MathUtilities.CopyArrayToArray(m_MacMeas.Pilot_ICDEForAverageVr, m_CdeITraceForAveragePilot, typeof(double));
            }

            // The Q-axis CDE trace follows the same null, resize and copy rule as the I-axis trace
            // above.
            if (m_MacMeas.Pilot_QCDEForAverageVr == null)
            {
                m_CdeQTraceForAveragePilot = null;
            }
            else
            {
                dsplen = m_MacMeas.Pilot_QCDEForAverageVr.Length;
                if (m_CdeQTraceForAveragePilot == null || m_CdeQTraceForAveragePilot.Length != dsplen)
                {
                    m_CdeQTraceForAveragePilot = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Pilot_QCDEForAverageVr, m_CdeQTraceForAveragePilot, typeof(double));
            }

            // The maximum channel timing and phase offsets are copied as they are; by their names,
            // they are in nanoseconds and radians.
            m_TmpAvgMaxChTimingOffsetPilot = m_MacMeas.PilotMaxChTimingOffsetInNSecSr;
            m_TmpAvgMaxChPhaseOffsetPilot = m_MacMeas.PilotMaxChPhaseOffsetInRadSr;

            // MAC ---------------------------------------------------
            m_TmpAvgEvmRmsMac = m_MacMeas.MacGlobalRmsEvmSr;
            // The MAC section repeats the pilot pattern, with two differences: no time offset is
            // copied, and code-domain power traces plus their active flags are copied in addition
            // to the CDE traces.
            m_TmpAvgEvmPeakMac = m_MacMeas.MacGlobalPeakEvmSr;
            m_TmpAvgMagErrorMac = m_MacMeas.MacGlobalMagErrorSr;
            m_TmpAvgPhaseErrorMac = m_MacMeas.MacGlobalPhaseErrorSr;
            m_TmpAvgIqOffsetMac = m_MacMeas.MacGlobalIqOffsetSr;
            m_TmpAvgFrequencyErrorMac = m_MacMeas.MacFrequenceErrorSr;
            m_TmpAvgRhoNumeratorMac = m_MacMeas.MacGlobalRhoNumeratorSr;
            m_TmpAvgRhoDenominatorMac = m_MacMeas.MacGlobalRhoDenominatorSr;
            // Same zero-denominator guard as the pilot: an undefined MAC rho becomes negative
            // infinity instead of a division result.
            if (m_TmpAvgRhoDenominatorMac == 0)
            {
                m_TmpPkHoldRhoMac = Double.NegativeInfinity;
            }
            else
            {
                m_TmpPkHoldRhoMac = m_TmpAvgRhoNumeratorMac / m_TmpAvgRhoDenominatorMac;
            }

            // The MAC peak CDE fields are assigned in a different order from the pilot's, but each
            // is an independent assignment, so order does not matter.
            m_TmpAvgPkCdeMac = m_MacMeas.MacPeakCdeSr;
            m_TmpAvgPkCdeCodeIndexMac = m_MacMeas.MacPeakCdeCodeIndexSr;
            m_TmpAvgPkCdeCodeLevelMac = m_MacMeas.MacPeakCdeCodeLevelSr;
            m_TmpAvgPkCdeCodeAxisMac = m_MacMeas.MacPeakCdeAxisSr;
            m_TmpAvgPkCdeDenominatorMac = m_MacMeas.MacCdeDenominatorSr;

            // MAC CDE traces: a null source clears the copy, a length mismatch reallocates it, and
            // the values are then copied in.
            if (m_MacMeas.Mac_ICDEForAverageVr == null)
            {
                m_CdeITraceForAverageMac = null;
            }
            else
            {
                dsplen = m_MacMeas.Mac_ICDEForAverageVr.Length;
                if (m_CdeITraceForAverageMac == null || m_CdeITraceForAverageMac.Length != dsplen)
                {
                    m_CdeITraceForAverageMac = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Mac_ICDEForAverageVr, m_CdeITraceForAverageMac, typeof(double));
            }

            if (m_MacMeas.Mac_QCDEForAverageVr == null)
            {
                m_CdeQTraceForAverageMac = null;
            }
            else
            {
                dsplen = m_MacMeas.Mac_QCDEForAverageVr.Length;
                if (m_CdeQTraceForAverageMac == null || m_CdeQTraceForAverageMac.Length != dsplen)
                {
                    m_CdeQTraceForAverageMac = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Mac_QCDEForAverageVr, m_CdeQTraceForAverageMac, typeof(double));
            }

            if (m_MacMeas.Mac_ICDPForAverageVr == null)
            {
                m_CdpITraceForAverageMac = null;
            }
            else
            {
                dsplen = m_MacMeas.Mac_ICDPForAverageVr.Length;
                if (m_CdpITraceForAverageMac == null || m_CdpITraceForAverageMac.Length != dsplen)
                {
                    m_CdpITraceForAverageMac = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Mac_ICDPForAverageVr, m_CdpITraceForAverageMac, typeof(double));
            }

            if (m_MacMeas.Mac_QCDPForAverageVr == null)
            {
                m_CdpQTraceForAverageMac = null;
            }
            else
            {
                dsplen = m_MacMeas.Mac_QCDPForAverageVr.Length;
                if (m_CdpQTraceForAverageMac == null || m_CdpQTraceForAverageMac.Length != dsplen)
                {
                    m_CdpQTraceForAverageMac = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Mac_QCDPForAverageVr, m_CdpQTraceForAverageMac, typeof(double));
            }

            // The active-flag traces are bool arrays, so both the allocation and the element type
            // passed to CopyArrayToArray switch to bool; the length check still keeps each flag
            // array resized to its source.
            if (m_MacMeas.Mac_ICDPActiveForAverageVr == null)
            {
                m_CdpIActiveTraceForAverageMac = null;
            }
            else
            {
                dsplen = m_MacMeas.Mac_ICDPActiveForAverageVr.Length;
                if (m_CdpIActiveTraceForAverageMac == null || m_CdpIActiveTraceForAverageMac.Length != dsplen)
                {
                    m_CdpIActiveTraceForAverageMac = new bool[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Mac_ICDPActiveForAverageVr, m_CdpIActiveTraceForAverageMac, typeof(bool));
            }

            // The Q-axis active flags mirror the I-axis handling directly above.
            if (m_MacMeas.Mac_QCDPActiveForAverageVr == null)
            {
                m_CdpQActiveTraceForAverageMac = null;
            }
            else
            {
                dsplen = m_MacMeas.Mac_QCDPActiveForAverageVr.Length;
                if (m_CdpQActiveTraceForAverageMac == null || m_CdpQActiveTraceForAverageMac.Length != dsplen)
                {
                    m_CdpQActiveTraceForAverageMac = new bool[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Mac_QCDPActiveForAverageVr, m_CdpQActiveTraceForAverageMac, typeof(bool));
            }

            // The MAC maximum channel offsets close the MAC section, matching the pilot's last two
            // assignments.
            m_TmpAvgMaxChTimingOffsetMac = m_MacMeas.MacMaxChTimingOffsetInNSecSr;
            m_TmpAvgMaxChPhaseOffsetMac = m_MacMeas.MacMaxChPhaseOffsetInRadSr;

            // DATA ---------------------------------------------------
            m_TmpAvgEvmRmsData = m_MacMeas.DataGlobalRmsEvmSr;
            // The data section has the same shape as the MAC section: scalars, a guarded rho
            // ratio, peak CDE fields, and I/Q CDE and CDP traces with active flags.
            m_TmpAvgEvmPeakData = m_MacMeas.DataGlobalPeakEvmSr;
            m_TmpAvgMagErrorData = m_MacMeas.DataGlobalMagErrorSr;
            m_TmpAvgPhaseErrorData = m_MacMeas.DataGlobalPhaseErrorSr;
            m_TmpAvgIqOffsetData = m_MacMeas.DataGlobalIqOffsetSr;
            m_TmpAvgFrequencyErrorData = m_MacMeas.DataFrequenceErrorSr;
            m_TmpAvgRhoNumeratorData = m_MacMeas.DataGlobalRhoNumeratorSr;
            m_TmpAvgRhoDenominatorData = m_MacMeas.DataGlobalRhoDenominatorSr;

            // An undefined data rho (zero denominator) is marked as negative infinity, as in the
            // other sections.
            if (m_TmpAvgRhoDenominatorData == 0)
            {
                m_TmpPkHoldRhoData = Double.NegativeInfinity;
            }
            else
            {
                m_TmpPkHoldRhoData = m_TmpAvgRhoNumeratorData / m_TmpAvgRhoDenominatorData;
            }

            m_TmpAvgPkCdeData = m_MacMeas.DataPeakCdeSr;
            m_TmpAvgPkCdeDenominatorData = m_MacMeas.DataCdeDenominatorSr;
            m_TmpAvgPkCdeCodeIndexData = m_MacMeas.DataPeakCdeCodeIndexSr;
            m_TmpAvgPkCdeCodeLevelData = m_MacMeas.DataPeakCdeCodeLevelSr;
            m_TmpAvgPkCdeCodeAxisData = m_MacMeas.DataPeakCdeAxisSr;

            // Data CDE traces are copied under the same null and resize rule.
            if (m_MacMeas.Data_ICDEForAverageVr == null)
            {
                m_CdeITraceForAverageData = null;
            }
            else
            {
                dsplen = m_MacMeas.Data_ICDEForAverageVr.Length;
                if (m_CdeITraceForAverageData == null || m_CdeITraceForAverageData.Length != dsplen)
                {
                    m_CdeITraceForAverageData = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Data_ICDEForAverageVr, m_CdeITraceForAverageData, typeof(double));
            }

            if (m_MacMeas.Data_QCDEForAverageVr == null)
            {
                m_CdeQTraceForAverageData = null;
            }
            else
            {
                dsplen = m_MacMeas.Data_QCDEForAverageVr.Length;
                if (m_CdeQTraceForAverageData == null || m_CdeQTraceForAverageData.Length != dsplen)
                {
                    m_CdeQTraceForAverageData = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Data_QCDEForAverageVr, m_CdeQTraceForAverageData, typeof(double));
            }

            // Data CDP traces are copied under the same null and resize rule.
            if (m_MacMeas.Data_ICDPForAverageVr == null)
            {
                m_CdpITraceForAverageData = null;
            }
            else
            {
                dsplen = m_MacMeas.Data_ICDPForAverageVr.Length;
                if (m_CdpITraceForAverageData == null || m_CdpITraceForAverageData.Length != dsplen)
                {
                    m_CdpITraceForAverageData = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Data_ICDPForAverageVr, m_CdpITraceForAverageData, typeof(double));
            }

            if (m_MacMeas.Data_QCDPForAverageVr == null)
            {
                m_CdpQTraceForAverageData = null;
            }
            else
            {
                dsplen = m_MacMeas.Data_QCDPForAverageVr.Length;
                if (m_CdpQTraceForAverageData == null || m_CdpQTraceForAverageData.Length != dsplen)
                {
                    m_CdpQTraceForAverageData = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Data_QCDPForAverageVr, m_CdpQTraceForAverageData, typeof(double));
            }

            // Data active flags are copied as bool arrays, as in the MAC section.
            if (m_MacMeas.Data_ICDPActiveForAverageVr == null)
            {
                m_CdpIActiveTraceForAverageData = null;
            }
            else
            {
                dsplen = m_MacMeas.Data_ICDPActiveForAverageVr.Length;
                if (m_CdpIActiveTraceForAverageData == null || m_CdpIActiveTraceForAverageData.Length != dsplen)
                {
                    m_CdpIActiveTraceForAverageData = new bool[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Data_ICDPActiveForAverageVr, m_CdpIActiveTraceForAverageData, typeof(bool));
            }

            if (m_MacMeas.Data_QCDPActiveForAverageVr == null)
            {
                m_CdpQActiveTraceForAverageData = null;
            }
            else
            {
                dsplen = m_MacMeas.Data_QCDPActiveForAverageVr.Length;
                if (m_CdpQActiveTraceForAverageData == null || m_CdpQActiveTraceForAverageData.Length != dsplen)
                {
                    m_CdpQActiveTraceForAverageData = new bool[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Data_QCDPActiveForAverageVr, m_CdpQActiveTraceForAverageData, typeof(bool));
            }

            // The data maximum channel offsets finish the data section.
            m_TmpAvgMaxChTimingOffsetData = m_MacMeas.DataMaxChTimingOffsetInNSecSr;
            m_TmpAvgMaxChPhaseOffsetData = m_MacMeas.DataMaxChPhaseOffsetInRadSr;

            // Preamble ---------------------------------------------------
            m_TmpAvgEvmRmsPreamble = m_MacMeas.PreambleGlobalRmsEvmSr;
            // The preamble section copies the scalar set and the CDE traces but has no CDP or
            // active-flag traces and no CDE denominator assignment.
            m_TmpAvgEvmPeakPreamble = m_MacMeas.PreambleGlobalPeakEvmSr;
            m_TmpAvgMagErrorPreamble = m_MacMeas.PreambleGlobalMagErrorSr;
            m_TmpAvgPhaseErrorPreamble = m_MacMeas.PreambleGlobalPhaseErrorSr;
            m_TmpAvgIqOffsetPreamble = m_MacMeas.PreambleGlobalIqOffsetSr;
            m_TmpAvgFrequencyErrorPreamble = m_MacMeas.PreambleFrequenceErrorSr;
            m_TmpAvgRhoNumeratorPreamble = m_MacMeas.PreambleGlobalRhoNumeratorSr;
            m_TmpAvgRhoDenominatorPreamble = m_MacMeas.PreambleGlobalRhoDenominatorSr;

            // Same zero-denominator guard for the preamble rho.
            if (m_TmpAvgRhoDenominatorPreamble == 0)
            {
                m_TmpPkHoldRhoPreamble = Double.NegativeInfinity;
            }
            else
            {
                m_TmpPkHoldRhoPreamble = m_TmpAvgRhoNumeratorPreamble / m_TmpAvgRhoDenominatorPreamble;
            }

            m_TmpAvgPkCdePreamble = m_MacMeas.PreamblePeakCdeSr;
            m_TmpAvgPkCdeCodeIndexPreamble = m_MacMeas.PreamblePeakCdeCodeIndexSr;
            m_TmpAvgPkCdeCodeLevelPreamble = m_MacMeas.PreamblePeakCdeCodeLevelSr;
            m_TmpAvgPkCdeCodeAxisPreamble = m_MacMeas.PreamblePeakCdeAxis;

            // Preamble CDE traces are copied under the same null and resize rule.
            if (m_MacMeas.Preamble_ICDEForAverageVr == null)
            {
                m_CdeITraceForAveragePreamble = null;
            }
            else
            {
                dsplen = m_MacMeas.Preamble_ICDEForAverageVr.Length;
                if (m_CdeITraceForAveragePreamble == null || m_CdeITraceForAveragePreamble.Length != dsplen)
                {
                    m_CdeITraceForAveragePreamble = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Preamble_ICDEForAverageVr, m_CdeITraceForAveragePreamble, typeof(double));
            }

            if (m_MacMeas.Preamble_QCDEForAverageVr == null)
            {
                m_CdeQTraceForAveragePreamble = null;
            }
            else
            {
                dsplen = m_MacMeas.Preamble_QCDEForAverageVr.Length;
                if (m_CdeQTraceForAveragePreamble == null || m_CdeQTraceForAveragePreamble.Length != dsplen)
                {
                    m_CdeQTraceForAveragePreamble = new double[dsplen];
                }
                MathUtilities.CopyArrayToArray(m_MacMeas.Preamble_QCDEForAverageVr, m_CdeQTraceForAveragePreamble, typeof(double));
            }

            // The preamble maximum channel offsets end the per-channel sections.
            m_TmpAvgMaxChTimingOffsetPreamble = m_MacMeas.PreambleMaxChTimingOffsetInNSecSr;
            m_TmpAvgMaxChPhaseOffsetPreamble = m_MacMeas.PreambleMaxChPhaseOffsetInRadSr;

            // Overall 1 ---------------------------------------------------
            m_TmpAvgEvmRmsAll1 = m_MacMeas.Overall1GlobalRmsEvmSr;
            // The Overall 1 section carries only scalar modulation results and the rho pair, with
            // no CDE or trace data.
            m_TmpAvgEvmPeakAll1 = m_MacMeas.Overall1GlobalPeakEvmSr;
            m_TmpAvgMagErrorAll1 = m_MacMeas.Overall1GlobalMagErrorSr;
            m_TmpAvgPhaseErrorAll1 = m_MacMeas.Overall1GlobalPhaseErrorSr;
            m_TmpAvgIqOffsetAll1 = m_MacMeas.Overall1GlobalIqOffsetSr;
            m_TmpAvgFrequencyErrorAll1 = m_MacMeas.Overall1FrequenceErrorSr;
            m_TmpAvgRhoNumeratorAll1 = m_MacMeas.Overall1GlobalRhoNumeratorSr;
            m_TmpAvgRhoDenominatorAll1 = m_MacMeas.Overall1GlobalRhoDenominatorSr;
            // An undefined Overall 1 rho becomes negative infinity, as for the per-channel
            // sections.
            if (m_TmpAvgRhoDenominatorAll1 == 0)
            {
                m_TmpPkHoldRhoAll1 = Double.NegativeInfinity;
            }
            else
            {
                m_TmpPkHoldRhoAll1 = m_TmpAvgRhoNumeratorAll1 / m_TmpAvgRhoDenominatorAll1;
            }

            // Overall 2 ---------------------------------------------------
            m_TmpAvgEvmRmsAll2 = m_MacMeas.Overall2GlobalRmsEvmSr;
            // Overall 2 mirrors Overall 1: scalars and the rho pair only.
            m_TmpAvgEvmPeakAll2 = m_MacMeas.Overall2GlobalPeakEvmSr;
            m_TmpAvgMagErrorAll2 = m_MacMeas.Overall2GlobalMagErrorSr;
            m_TmpAvgPhaseErrorAll2 = m_MacMeas.Overall2GlobalPhaseErrorSr;
            m_TmpAvgIqOffsetAll2 = m_MacMeas.Overall2GlobalIqOffsetSr;
            m_TmpAvgFrequencyErrorAll2 = m_MacMeas.Overall2FrequenceErrorSr;
            m_TmpAvgRhoNumeratorAll2 = m_MacMeas.Overall2GlobalRhoNumeratorSr;
            m_TmpAvgRhoDenominatorAll2 = m_MacMeas.Overall2GlobalRhoDenominatorSr;
            // Same zero-denominator guard for Overall 2.
            if (m_TmpAvgRhoDenominatorAll2 == 0)
            {
                m_TmpPkHoldRhoAll2 = Double.NegativeInfinity;
            }
            else
            {
                m_TmpPkHoldRhoAll2 = m_TmpAvgRhoNumeratorAll2 / m_TmpAvgRhoDenominatorAll2;
            }

            // MAC Max Inactive Power ---------------------------------------------------
            m_TmpAvgMaxMacInactivePower = m_MacMeas.MacMaxInactivePowerSr;
            // The largest inactive MAC code-domain power is kept with its own denominator and with
            // the level, index and axis that locate it.
            m_TmpAvgMaxMacCdPowerDenominator = m_MacMeas.MacIrefCDPowerSr;
            m_TmpAvgMaxMacInactiveLevel = m_MacMeas.MacMaxInactivePowerLevelSr;
            m_TmpAvgMaxMacInactiveIndex = m_MacMeas.MacMaxInactivePowerIndexSr;
            m_TmpAvgMaxMacInactiveAxis = m_MacMeas.MacMaxInactivePowerAxisSr;

            // DATA Max Active Power ---------------------------------------------------
            m_TmpAvgMaxDataCdPowerDenominator = m_MacMeas.DataIrefCDPowerSr;
            // The largest active data code-domain power has its own denominator copied alongside
            // its level, index and axis.
            m_TmpAvgMaxDataActivePower = m_MacMeas.DataMaxActivePowerSr;
            m_TmpAvgMaxDataActiveLevel = m_MacMeas.DataMaxActivePowerLevelSr;
            m_TmpAvgMaxDataActiveIndex = m_MacMeas.DataMaxActivePowerIndexSr;
            m_TmpAvgMaxDataActiveAxis = m_MacMeas.DataMaxActivePowerAxisSr;

            // DATA Min Active Power ---------------------------------------------------
            m_TmpAvgMinDataActivePower = m_MacMeas.DataMinActivePowerSr;
            // The smallest active data power is copied without a denominator assignment of its own
            // in this block.
            m_TmpAvgMinDataActiveLevel = m_MacMeas.DataMinActivePowerLevelSr;
            m_TmpAvgMinDataActiveIndex = m_MacMeas.DataMinActivePowerIndexSr;
            m_TmpAvgMinDataActiveAxis = m_MacMeas.DataMinActivePowerAxisSr;

            // Latest Results
            m_TmpLatestNumActiveChPilot = m_MacMeas.PilotNumActiveChSr;
            // These counts are latest-only values rather than averaged ones; CalcResultAvgPk
            // publishes them straight to the on-screen results after each usable slot.
            m_TmpLatestNumActiveChMac = m_MacMeas.MacNumActiveChSr;
            m_TmpLatestNumActiveChData = m_MacMeas.DataNumActiveChSr;
            m_TmpLatestPreambleLen = m_MacMeas.PreambleLengthSr;
            m_TmpLatestPreambleMacIndex = m_MacMeas.PreambleIndexSr;
            m_TmpLatestNumActiveChPreamble = m_MacMeas.PreambleNumActiveChSr;
        }

        /// <summary>
        /// Initialize All the Scalar Results to default values.
        /// These default values are put on the screen during Repeat/Average execution before the Calc completes
        /// </summary>
        private void InitLatestScalarResults()
        {
            // int.MinValue is the "no result yet" value for each latest-only integer result.
            m_sresLatestNumActiveCh_pilot.Value = int.MinValue;
            m_sresLatestNumActiveCh_MAC.Value = int.MinValue;
            m_sresLatestNumActiveCh_data.Value = int.MinValue;
            m_sresLatestPreambleLen.Value = int.MinValue;
            m_sresLatestPreambleMacIndex.Value = int.MinValue;
            m_sresLatestNumActiveCh_preamble.Value = int.MinValue;
        }

        /// <summary>
        /// Resets every rho accumulator pair to numerator 0 and denominator 1 and zeroes the pilot
        /// time-offset average and peak hold. With this start, a quotient of any pair is 0/1 = 0
        /// instead of 0/0, which would be NaN.
        /// </summary>
        private void InitTempResults()
        {
            // Each channel and each overall result gets its own numerator and denominator pair,
            // all reset the same way.
            m_avgRhoNumerator_Pilot = 0.0;
            m_avgRhoDenominator_Pilot = 1.0;
            m_avgRhoNumerator_MAC = 0.0;
            m_avgRhoDenominator_MAC = 1.0;
            m_avgRhoNumerator_Data = 0.0;
            m_avgRhoDenominator_Data = 1.0;
            m_avgRhoNumerator_Preamble = 0.0;
            m_avgRhoDenominator_Preamble = 1.0;
            m_avgRhoNumerator_Overall1 = 0.0;
            m_avgRhoDenominator_Overall1 = 1.0;
            m_avgRhoNumerator_Overall2 = 0.0;
            m_avgRhoDenominator_Overall2 = 1.0;
            // The pilot time offset is the only non-rho quantity reset here, both for its average
            // and for its peak hold.
            m_avgTimeOffset_pilot = 0.0;
            m_peakHoldTimeOffset_pilot = 0.0;
        }

        /// <summary>
        /// Update the Results for AVG and PkHold averaging - called after every mmt
        /// </summary>
        private void CalcResultAvgPk()
        {
            // If it's a data slot and the data slot is selected then it is active
            bool activeSlot = false;

            // m_MeasSlotType holds a raw value that is cast to MeasSlotTypeEnum; only the Active
            // choice sets activeSlot.
            if ((MeasSlotTypeEnum)m_MeasSlotType.Value == MeasSlotTypeEnum.Active)
            {
                activeSlot = true;
            }

            // if SlotActive from DSP given by State machine is true and its corresponding measurement 
            // MeasSlotType == DATA then the slot is data slot
            bool isDataSlot = false;
            // The slot qualifies when the measurement object's SlotActive flag equals activeSlot.
            // For example, with Active selected, only slots reported active qualify; with any
            // other selection, only slots reported inactive qualify.
            if (m_MacMeas.SlotActive == activeSlot)
            {
                isDataSlot = true;
            }
            // if slot is measured then the corresponding variables should have real data
            bool isMeasured = m_MacMeas.SlotMeasured;
            // Both conditions are needed: a slot of the wrong type or one that was not measured
            // skips every copy and update and goes to the counter branch below.
            if (isDataSlot && isMeasured)
            {
                // Flag that at least one slot has been averaged
                m_AveragedAtLeastOneTime = true;

                // If counter was at average number then we hit our mark
                if (!m_ExpMetAverageNumber)
                {
                    // The flag is set the first time the counter equals the requested average
                    // number on a usable slot. Once set here, nothing in this method clears it,
                    // and it stops further counter decrements in Average mode.
                    if (m_averageCounter.Value == m_averageNumber.Value)
                    {
                        m_ExpMetAverageNumber = true;
                    }
                }

                // Copy the Scalar results from the slot for post processing
                CopyResultsFromMacForAvgPk();

                // Calculate the AVG / PkHold Results from Post processing
                //
                if (m_averageState.Value && m_averageCounter.Value > 1)
                {
                    // The copy above runs first, so the m_Tmp fields hold this slot's values when
                    // these calls run. The current count is passed in; for example, a counter of 3
                    // updates the running results as the third contribution.
                    int tmpCountAve = m_averageCounter.Value;
                    // The RMS-average and peak-hold updates both receive activeSlot, so the same
                    // slot-type choice governs both.
                    ScalerResultsRmsAverage(tmpCountAve, activeSlot);
                    ScalerResultsPkHoldAverage(tmpCountAve, activeSlot);
                }
                else
                {
                    // When averaging is off or this is the first counted slot (counter 1 or less),
                    // the results are initialized from this slot alone instead of being combined
                    // with earlier ones.
                    InitScalerResultsRmsAverage(activeSlot);
                    InitScalerResultsPkHoldAverage(activeSlot);
                }

                // The pilot and MAC channel counts are published for every usable slot, whatever
                // the slot type.
                m_sresLatestNumActiveCh_pilot.Value = m_TmpLatestNumActiveChPilot;
                m_sresLatestNumActiveCh_MAC.Value = m_TmpLatestNumActiveChMac;

                // The data and preamble latest results are only published for active slots;
                // otherwise they keep their previous values or the int.MinValue defaults.
                if (activeSlot)
                {
                    m_sresLatestNumActiveCh_data.Value = m_TmpLatestNumActiveChData;
                    m_sresLatestPreambleLen.Value = m_TmpLatestPreambleLen;
                    m_sresLatestPreambleMacIndex.Value = m_TmpLatestPreambleMacIndex;
                    m_sresLatestNumActiveCh_preamble.Value = m_TmpLatestNumActiveChPreamble;
                }
            }
            else  // if it's not a data slot and not measured then find existing data slot results from previous arm or early pass
            {
                // if it's the first time reset the results to their defaults.
                //      m_AveragedAtLeastOneTime will remain false
                if (!m_AveragedAtLeastOneTime)
                {
                    // If no slot has qualified yet, both the latest-only results and the
                    // averaged/peak-hold results go back to their defaults, so nothing stale is
                    // shown before the first usable slot.
                    InitLatestScalarResults();
                    ResetAvgPkScalerResults();
                }

                // This mode is Granular averaging and its AVG or PkHold type
                // we decrement down on slot measurements
                if (m_averageMode.Value == ExpRepeatParameter.ExpRepeat.Average)
                {
                    // Only count down the average counter if we haven't met our criteria
                    if (!m_ExpMetAverageNumber)
                    {
                        // In Average mode the counter is only lowered while the target count has
                        // not been met; once m_ExpMetAverageNumber is true, unusable slots leave
                        // it unchanged, while the branch below lowers it on every unusable slot.
                        m_averageCounter.Value--;
                    }
                }
                else // granular burst arm sweeper
                {
                    // decrement since if doesn't care about wether we've met it before
                    m_averageCounter.Value--;
                }
            }
        }
        #endregion
    }
}
