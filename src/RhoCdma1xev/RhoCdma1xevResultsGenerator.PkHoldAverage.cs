/*
 * Folds each capture's temporary metric values (the m_TmpAvg… and m_TmpPkHold… fields) into
 * running held scalar results. Each result is combined with its own previous value through the
 * Averaging helpers, with avgCount as the count. Pilot and MAC groups are always updated. Data,
 * active-power, preamble and All1/All2 groups are updated only for an active slot, and are
 * otherwise overwritten with sentinel values. The pilot time offset is computed once and copied
 * into every other group. Code-domain error and active-power results go through paired absolute
 * and relative accumulators, then a guard and a switch on m_MeasType choose how they are reported.
 */
using System;

using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa;
using BriroDor.MAC;
using static BriroDor.MAC.Utilities;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {
        /// <summary>
        /// Reads the temporary fields as they stand when called, so they must already hold the
        /// current capture's values. avgCount is passed unchanged to every non-preamble Averaging
        /// call; the preamble group uses m_avgNumForPreamble instead. measSlotTypeIsActive picks
        /// between updating the data-related groups and resetting them. m_MeasType is read
        /// separately in each switch, but nothing in this method changes it, so all results in one
        /// call are reported the same way.
        /// </summary>
        private void ScalerResultsPkHoldAverage(int avgCount, bool measSlotTypeIsActive)
        {

            #region --- Peak Hold All ---

            // Each result's own Value is passed back in as the previous value, so the result
            // object itself carries the history between calls. The Maximum mode is used for the
            // error-type metrics in this group (EVM, magnitude, phase, IQ offset). Rho below uses
            // Minimum instead.
            m_sresPkHoldEvmRms_pilot.Value = Averaging.DoAverage(m_TmpAvgEvmRmsPilot, m_sresPkHoldEvmRms_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldEvmPeak_pilot.Value = Averaging.DoAverage(m_TmpAvgEvmPeakPilot, m_sresPkHoldEvmPeak_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldMagError_pilot.Value = Averaging.DoAverage(m_TmpAvgMagErrorPilot, m_sresPkHoldMagError_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldPhaseError_pilot.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorPilot, m_sresPkHoldPhaseError_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldIqOffset_pilot.Value = Averaging.DoAverage(m_TmpAvgIqOffsetPilot, m_sresPkHoldIqOffset_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            // Frequency error goes through DoAbsAverage with AbsMax rather than DoAverage with
            // Maximum, so the sign of the value is handled differently from the other metrics in
            // this group.
            m_sresPkHoldFrequencyError_pilot.Value = Averaging.DoAbsAverage(m_TmpAvgFrequencyErrorPilot, m_sresPkHoldFrequencyError_pilot.Value, avgCount, Averaging.AverageType.AbsMax);
            // Rho is the only metric in the group combined with the Minimum mode. The temporary
            // field here is the m_TmpPkHold… one, not the m_TmpAvg… one used by the other metrics.
            m_sresPkHoldRho_pilot.Value = Averaging.DoAverage(m_TmpPkHoldRhoPilot, m_sresPkHoldRho_pilot.Value, avgCount, Averaging.AverageType.Minimum);
            // The held time offset lives in its own field, not only in the result object. That
            // field is the previous value for the next call, and it is the single source copied
            // into the MAC, data, preamble, All1 and All2 time offsets below. This line must
            // therefore run before any of those copies.
            m_peakHoldTimeOffset_pilot = Averaging.DoAbsAverage(m_TmpAvgTimeOffsetPilot, m_peakHoldTimeOffset_pilot, avgCount, Averaging.AverageType.AbsMax);
            // Publishes the held pilot time offset. Later groups read m_peakHoldTimeOffset_pilot
            // directly rather than this result.
            m_sresPkHoldTimeOffset_pilot.Value = m_peakHoldTimeOffset_pilot;

            // A NaN maximum-channel timing offset skips the update entirely, so the held value
            // from earlier captures stays as it was instead of being combined with NaN.
            if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPilot))
            {
                m_sresPkHoldMaxChTimingOffset_pilot.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetPilot, m_sresPkHoldMaxChTimingOffset_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            }

            // Same NaN rule as the timing offset: a NaN capture leaves the held phase offset
            // unchanged.
            if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPilot))
            {
                m_sresPkHoldMaxChPhaseOffset_pilot.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetPilot, m_sresPkHoldMaxChPhaseOffset_pilot.Value, avgCount, Averaging.AverageType.Maximum);
            }

            // The absolute accumulator receives the raw peak code-domain error together with its
            // code level, index and axis. The first argument true is the flag the maximum-style
            // sections pass; the Min active-power section passes false.
            m_AccPkHoldAbsPkCdePilot.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdePilot, m_TmpAvgPkCdeCodeLevelPilot, m_TmpAvgPkCdeCodeIndexPilot, m_TmpAvgPkCdeCodeAxisPilot);
            // The relative accumulator receives the same peak divided by the capture's
            // denominator, with the same level, index and axis. For example, a peak of 0.002 over
            // a denominator of 0.04 gives 0.05. Both accumulators are updated on every call
            // whatever m_MeasType is, so either can be reported later.
            m_AccPkHoldRelPkCdePilot.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdePilot / m_TmpAvgPkCdeDenominatorPilot, m_TmpAvgPkCdeCodeLevelPilot, m_TmpAvgPkCdeCodeIndexPilot, m_TmpAvgPkCdeCodeAxisPilot);

            // The sentinel branch is taken when the absolute held power is zero or negative, or
            // the relative one is negative. Either condition alone replaces all four outputs, even
            // if the other accumulator holds a usable value.
            if (m_AccPkHoldAbsPkCdePilot.power <= 0d || m_AccPkHoldRelPkCdePilot.power < 0)
            {
                // Negative infinity marks the power as having no value. int.MinValue does the same
                // for the three integer code fields, so a reader can tell the whole set is
                // invalid.
                m_sresPkHoldPkCDE_pilot.Value = double.NegativeInfinity;
                m_sresPkHoldPkCDECodeIndex_pilot.Value = int.MinValue;
                m_sresPkHoldPkCDECodeLevel_pilot.Value = int.MinValue;
                m_sresPkHoldPkCDECodeAxis_pilot.Value = int.MinValue;
            }
            else
            {
                // The reporting mode chooses both the accumulator and the conversion. The absolute
                // modes read the Abs accumulator and the relative modes read the Rel accumulator.
                // Index, level and axis always come from the same accumulator as the power, so
                // they describe the same code.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        // Linear absolute power is the held accumulator value scaled by
                        // m_CoefficientVoltSqrToMilliW. The accumulator itself stays in its
                        // original unit.
                        m_sresPkHoldPkCDE_pilot.Value = m_AccPkHoldAbsPkCdePilot.power * m_CoefficientVoltSqrToMilliW;
                        m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldAbsPkCdePilot.index;
                        m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldAbsPkCdePilot.level;
                        m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldAbsPkCdePilot.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        // Log absolute power converts the held accumulator value with
                        // TranslateVoltSqrToDb using the one-argument form. The relative branch
                        // uses the form with a second argument.
                        m_sresPkHoldPkCDE_pilot.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdePilot.power);
                        m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldAbsPkCdePilot.index;
                        m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldAbsPkCdePilot.level;
                        m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldAbsPkCdePilot.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        // Linear relative power is the held ratio itself, with no scaling.
                        m_sresPkHoldPkCDE_pilot.Value = m_AccPkHoldRelPkCdePilot.power;
                        m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldRelPkCdePilot.index;
                        m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldRelPkCdePilot.level;
                        m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldRelPkCdePilot.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        // The default label shares this branch, so any m_MeasType value outside
                        // the four named cases is reported as relative log. The extra true
                        // argument is what distinguishes this conversion from the absolute-log
                        // one.
                        m_sresPkHoldPkCDE_pilot.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdePilot.power, true);
                        m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldRelPkCdePilot.index;
                        m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldRelPkCdePilot.level;
                        m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldRelPkCdePilot.phase;
                        break;
                }
            }
            #endregion

            #region --- RMS EVM Scalar All Data, EVM Scalar All Preamble, EVM Scalar All1, EVM Scalar All2, ACP Scalar All1, ACP Scalar All2, Scalar IQ Imbalance All, Scalar IQ Origin Offset All, TX Power Scalar Data, MAX MAC Tx Power Scalar, PKTxPower, MAX MAC Inactive Tx Power Scalar, and PK CDE Scalar ---

            // For MAC Metrics
            m_sresPkHoldEvmRms_MAC.Value = Averaging.DoAverage(m_TmpAvgEvmRmsMac, m_sresPkHoldEvmRms_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            // MAC metrics follow the same pattern and modes as the pilot group above, with MAC
            // temporaries in place of pilot ones, and are updated whatever the slot type.
            m_sresPkHoldEvmPeak_MAC.Value = Averaging.DoAverage(m_TmpAvgEvmPeakMac, m_sresPkHoldEvmPeak_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldMagError_MAC.Value = Averaging.DoAverage(m_TmpAvgMagErrorMac, m_sresPkHoldMagError_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldPhaseError_MAC.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorMac, m_sresPkHoldPhaseError_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldIqOffset_MAC.Value = Averaging.DoAverage(m_TmpAvgIqOffsetMac, m_sresPkHoldIqOffset_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            m_sresPkHoldFrequencyError_MAC.Value = Averaging.DoAbsAverage(m_TmpAvgFrequencyErrorMac, m_sresPkHoldFrequencyError_MAC.Value, avgCount, Averaging.AverageType.AbsMax);
            m_sresPkHoldRho_MAC.Value = Averaging.DoAverage(m_TmpPkHoldRhoMac, m_sresPkHoldRho_MAC.Value, avgCount, Averaging.AverageType.Minimum);
            // The MAC time offset is not averaged on its own; it copies the held pilot time offset
            // computed at the top of the method.
            m_sresPkHoldTimeOffset_MAC.Value = m_peakHoldTimeOffset_pilot;

            // As for pilot, a NaN MAC channel offset leaves the held value untouched for this
            // capture.
            if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetMac))
            {
                m_sresPkHoldMaxChTimingOffset_MAC.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetMac, m_sresPkHoldMaxChTimingOffset_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            }

            if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetMac))
            {
                m_sresPkHoldMaxChPhaseOffset_MAC.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetMac, m_sresPkHoldMaxChPhaseOffset_MAC.Value, avgCount, Averaging.AverageType.Maximum);
            }

            // The inactive-power pair is updated before the MAC code-domain error pair. The two
            // pairs share no state, so their order does not matter.
            m_AccPkHoldAbsMaxMacInactivePower.UpdateCdpResultMaxMin(true, m_TmpAvgMaxMacInactivePower, m_TmpAvgMaxMacInactiveLevel, m_TmpAvgMaxMacInactiveIndex, m_TmpAvgMaxMacInactiveAxis);
            // The relative inactive power is the capture's maximum inactive power divided by
            // m_TmpAvgMaxMacCdPowerDenominator, not by the code-domain error denominator used in
            // the other sections.
            m_AccPkHoldRelMaxMacInactivePower.UpdateCdpResultMaxMin(true, m_TmpAvgMaxMacInactivePower / m_TmpAvgMaxMacCdPowerDenominator, m_TmpAvgMaxMacInactiveLevel, m_TmpAvgMaxMacInactiveIndex, m_TmpAvgMaxMacInactiveAxis);

            // Same guard as the code-domain error sections: a non-positive absolute or negative
            // relative held power turns all four outputs into sentinels.
            if (m_AccPkHoldAbsMaxMacInactivePower.power <= 0d || m_AccPkHoldRelMaxMacInactivePower.power < 0d)
            {
                m_sresPkHoldMaxMacInactivePower.Value = double.NegativeInfinity;
                m_sresPkHoldMaxMacInactiveIndex.Value = int.MinValue;
                m_sresPkHoldMaxMacInactiveLevel.Value = int.MinValue;
                m_sresPkHoldMaxMacInactiveAxis.Value = int.MinValue;
            }
            else
            {
                // Same mode selection as for pilot: linear absolute is scaled by the coefficient,
                // log values go through TranslateVoltSqrToDb, and default falls to relative log.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresPkHoldMaxMacInactivePower.Value = m_AccPkHoldAbsMaxMacInactivePower.power * m_CoefficientVoltSqrToMilliW;
                        m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldAbsMaxMacInactivePower.index;
                        m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldAbsMaxMacInactivePower.level;
                        m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldAbsMaxMacInactivePower.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresPkHoldMaxMacInactivePower.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsMaxMacInactivePower.power);
                        m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldAbsMaxMacInactivePower.index;
                        m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldAbsMaxMacInactivePower.level;
                        m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldAbsMaxMacInactivePower.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresPkHoldMaxMacInactivePower.Value = m_AccPkHoldRelMaxMacInactivePower.power;
                        m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldRelMaxMacInactivePower.index;
                        m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldRelMaxMacInactivePower.level;
                        m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldRelMaxMacInactivePower.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        m_sresPkHoldMaxMacInactivePower.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelMaxMacInactivePower.power, true);
                        m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldRelMaxMacInactivePower.index;
                        m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldRelMaxMacInactivePower.level;
                        m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldRelMaxMacInactivePower.phase;
                        break;
                }
            }

            // MAC peak code-domain error uses its own pair of accumulators and its own
            // denominator, so its held value is independent of the pilot one.
            m_AccPkHoldAbsPkCdeMac.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdeMac, m_TmpAvgPkCdeCodeLevelMac, m_TmpAvgPkCdeCodeIndexMac, m_TmpAvgPkCdeCodeAxisMac);
            m_AccPkHoldRelPkCdeMac.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdeMac / m_TmpAvgPkCdeDenominatorMac, m_TmpAvgPkCdeCodeLevelMac, m_TmpAvgPkCdeCodeIndexMac, m_TmpAvgPkCdeCodeAxisMac);

            // Guard and sentinels as above, applied to the MAC code-domain error outputs.
            if (m_AccPkHoldAbsPkCdeMac.power <= 0d || m_AccPkHoldRelPkCdeMac.power < 0)
            {
                m_sresPkHoldPkCDE_MAC.Value = double.NegativeInfinity;
                m_sresPkHoldPkCDECodeIndex_MAC.Value = int.MinValue;
                m_sresPkHoldPkCDECodeLevel_MAC.Value = int.MinValue;
                m_sresPkHoldPkCDECodeAxis_MAC.Value = int.MinValue;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresPkHoldPkCDE_MAC.Value = m_AccPkHoldAbsPkCdeMac.power * m_CoefficientVoltSqrToMilliW;
                        m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldAbsPkCdeMac.index;
                        m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldAbsPkCdeMac.level;
                        m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldAbsPkCdeMac.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresPkHoldPkCDE_MAC.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdeMac.power);
                        m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldAbsPkCdeMac.index;
                        m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldAbsPkCdeMac.level;
                        m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldAbsPkCdeMac.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresPkHoldPkCDE_MAC.Value = m_AccPkHoldRelPkCdeMac.power;
                        m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldRelPkCdeMac.index;
                        m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldRelPkCdeMac.level;
                        m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldRelPkCdeMac.phase;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        m_sresPkHoldPkCDE_MAC.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdeMac.power, true);
                        m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldRelPkCdeMac.index;
                        m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldRelPkCdeMac.level;
                        m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldRelPkCdeMac.phase;
                        break;
                }
            }

            // For Active 
            if (measSlotTypeIsActive)
            {
                // The data group, active-power results, preamble group and All1/All2 groups are
                // only combined on an active slot. On an idle slot the else branch at the end
                // overwrites them instead.
                m_sresPkHoldEvmRms_data.Value = Averaging.DoAverage(m_TmpAvgEvmRmsData, m_sresPkHoldEvmRms_data.Value, avgCount, Averaging.AverageType.Maximum);
                m_sresPkHoldEvmPeak_data.Value = Averaging.DoAverage(m_TmpAvgEvmPeakData, m_sresPkHoldEvmPeak_data.Value, avgCount, Averaging.AverageType.Maximum);
                m_sresPkHoldMagError_data.Value = Averaging.DoAverage(m_TmpAvgMagErrorData, m_sresPkHoldMagError_data.Value, avgCount, Averaging.AverageType.Maximum);
                m_sresPkHoldPhaseError_data.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorData, m_sresPkHoldPhaseError_data.Value, avgCount, Averaging.AverageType.Maximum);
                m_sresPkHoldIqOffset_data.Value = Averaging.DoAverage(m_TmpAvgIqOffsetData, m_sresPkHoldIqOffset_data.Value, avgCount, Averaging.AverageType.Maximum);
                m_sresPkHoldFrequencyError_data.Value = Averaging.DoAbsAverage(m_TmpAvgFrequencyErrorData, m_sresPkHoldFrequencyError_data.Value, avgCount, Averaging.AverageType.AbsMax);
                m_sresPkHoldRho_data.Value = Averaging.DoAverage(m_TmpPkHoldRhoData, m_sresPkHoldRho_data.Value, avgCount, Averaging.AverageType.Minimum);
                // The data time offset also copies the held pilot time offset.
                m_sresPkHoldTimeOffset_data.Value = m_peakHoldTimeOffset_pilot;

                // A NaN data channel offset leaves the held value unchanged, as for pilot and MAC.
                if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetData))
                {
                    m_sresPkHoldMaxChTimingOffset_data.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetData, m_sresPkHoldMaxChTimingOffset_data.Value, avgCount, Averaging.AverageType.Maximum);
                }

                if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetData))
                {
                    m_sresPkHoldMaxChPhaseOffset_data.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetData, m_sresPkHoldMaxChPhaseOffset_data.Value, avgCount, Averaging.AverageType.Maximum);
                }

                // The data peak code-domain error uses its own accumulators and
                // m_TmpAvgPkCdeDenominatorData for the ratio.
                m_AccPkHoldAbsPkCdeData.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdeData, m_TmpAvgPkCdeCodeLevelData, m_TmpAvgPkCdeCodeIndexData, m_TmpAvgPkCdeCodeAxisData);
                m_AccPkHoldRelPkCdeData.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdeData / m_TmpAvgPkCdeDenominatorData, m_TmpAvgPkCdeCodeLevelData, m_TmpAvgPkCdeCodeIndexData, m_TmpAvgPkCdeCodeAxisData);

                // Guard and sentinels as in the pilot section, applied to the data outputs.
                if (m_AccPkHoldAbsPkCdeData.power <= 0d || m_AccPkHoldRelPkCdeData.power < 0)
                {
                    m_sresPkHoldPkCDE_data.Value = double.NegativeInfinity;
                    m_sresPkHoldPkCDECodeIndex_data.Value = int.MinValue;
                    m_sresPkHoldPkCDECodeLevel_data.Value = int.MinValue;
                    m_sresPkHoldPkCDECodeAxis_data.Value = int.MinValue;
                }
                else
                {
                    switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                    {
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                            m_sresPkHoldPkCDE_data.Value = m_AccPkHoldAbsPkCdeData.power * m_CoefficientVoltSqrToMilliW;
                            m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldAbsPkCdeData.index;
                            m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldAbsPkCdeData.level;
                            m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldAbsPkCdeData.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                            m_sresPkHoldPkCDE_data.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdeData.power);
                            m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldAbsPkCdeData.index;
                            m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldAbsPkCdeData.level;
                            m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldAbsPkCdeData.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                            m_sresPkHoldPkCDE_data.Value = m_AccPkHoldRelPkCdeData.power;
                            m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldRelPkCdeData.index;
                            m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldRelPkCdeData.level;
                            m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldRelPkCdeData.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        default:
                            m_sresPkHoldPkCDE_data.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdeData.power, true);
                            m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldRelPkCdeData.index;
                            m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldRelPkCdeData.level;
                            m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldRelPkCdeData.phase;
                            break;
                    }
                }

                // Max MAC Active Tx Power
                m_AccPkHoldAbsMaxDataActivePower.UpdateCdpResultMaxMin(true, m_TmpAvgMaxDataActivePower, m_TmpAvgMaxDataActiveLevel, m_TmpAvgMaxDataActiveIndex, m_TmpAvgMaxDataActiveAxis);
                // The relative maximum active power divides by m_TmpAvgMaxDataCdPowerDenominator.
                // That same denominator is reused by the Min section below, so both ratios share
                // one reference.
                m_AccPkHoldRelMaxDataActivePower.UpdateCdpResultMaxMin(true, m_TmpAvgMaxDataActivePower / m_TmpAvgMaxDataCdPowerDenominator, m_TmpAvgMaxDataActiveLevel, m_TmpAvgMaxDataActiveIndex, m_TmpAvgMaxDataActiveAxis);

                // A non-positive absolute or negative relative held maximum turns the power into
                // negative infinity and the three code fields into int.MinValue.
                if (m_AccPkHoldAbsMaxDataActivePower.power <= 0d || m_AccPkHoldRelMaxDataActivePower.power < 0d)
                {
                    m_sresPkHoldMaxDataActivePower.Value = double.NegativeInfinity;
                    m_sresPkHoldMaxDataActiveIndex.Value = int.MinValue;
                    m_sresPkHoldMaxDataActiveLevel.Value = int.MinValue;
                    m_sresPkHoldMaxDataActiveAxis.Value = int.MinValue;
                }
                else
                {
                    // The absolute modes report the Abs accumulator and the relative modes report
                    // the Rel one, with the same unit handling as the other sections.
                    switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                    {
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                            m_sresPkHoldMaxDataActivePower.Value = m_AccPkHoldAbsMaxDataActivePower.power * m_CoefficientVoltSqrToMilliW;
                            m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldAbsMaxDataActivePower.index;
                            m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldAbsMaxDataActivePower.level;
                            m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldAbsMaxDataActivePower.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                            m_sresPkHoldMaxDataActivePower.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsMaxDataActivePower.power);
                            m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldAbsMaxDataActivePower.index;
                            m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldAbsMaxDataActivePower.level;
                            m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldAbsMaxDataActivePower.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                            m_sresPkHoldMaxDataActivePower.Value = m_AccPkHoldRelMaxDataActivePower.power;
                            m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldRelMaxDataActivePower.index;
                            m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldRelMaxDataActivePower.level;
                            m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldRelMaxDataActivePower.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        default:
                            m_sresPkHoldMaxDataActivePower.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelMaxDataActivePower.power, true);
                            m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldRelMaxDataActivePower.index;
                            m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldRelMaxDataActivePower.level;
                            m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldRelMaxDataActivePower.phase;
                            break;
                    }
                }

                // Min MAC Active Tx Power
                m_AccPkHoldAbsMinDataActivePower.UpdateCdpResultMaxMin(false, m_TmpAvgMinDataActivePower, m_TmpAvgMinDataActiveLevel, m_TmpAvgMinDataActiveIndex, m_TmpAvgMinDataActiveAxis);
                // The Min section passes false where every other section passes true, and its
                // relative value uses the Max section's denominator. For example, a minimum of
                // 0.001 over a denominator of 0.04 gives 0.025.
                m_AccPkHoldRelMinDataActivePower.UpdateCdpResultMaxMin(false, m_TmpAvgMinDataActivePower / m_TmpAvgMaxDataCdPowerDenominator, m_TmpAvgMinDataActiveLevel, m_TmpAvgMinDataActiveIndex, m_TmpAvgMinDataActiveAxis);

                // The same guard applies to the minimum. A held absolute minimum of zero or below
                // replaces all four outputs with sentinels.
                if (m_AccPkHoldAbsMinDataActivePower.power <= 0d || m_AccPkHoldRelMinDataActivePower.power < 0d)
                {
                    m_sresPkHoldMinDataActivePower.Value = double.NegativeInfinity;
                    m_sresPkHoldMinDataActiveIndex.Value = int.MinValue;
                    m_sresPkHoldMinDataActiveLevel.Value = int.MinValue;
                    m_sresPkHoldMinDataActiveAxis.Value = int.MinValue;
                }
                else
                {
                    // Unit selection matches the Max section, reading from the Min accumulators.
                    switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                    {
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                            m_sresPkHoldMinDataActivePower.Value = m_AccPkHoldAbsMinDataActivePower.power * m_CoefficientVoltSqrToMilliW;
                            m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldAbsMinDataActivePower.index;
                            m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldAbsMinDataActivePower.level;
                            m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldAbsMinDataActivePower.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                            m_sresPkHoldMinDataActivePower.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsMinDataActivePower.power);
                            m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldAbsMinDataActivePower.index;
                            m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldAbsMinDataActivePower.level;
                            m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldAbsMinDataActivePower.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                            m_sresPkHoldMinDataActivePower.Value = m_AccPkHoldRelMinDataActivePower.power;
                            m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldRelMinDataActivePower.index;
                            m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldRelMinDataActivePower.level;
                            m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldRelMinDataActivePower.phase;
                            break;
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        default:
                            m_sresPkHoldMinDataActivePower.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelMinDataActivePower.power, true);
                            m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldRelMinDataActivePower.index;
                            m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldRelMinDataActivePower.level;
                            m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldRelMinDataActivePower.phase;
                            break;
                    }
                }

                // For Preamble
                if ((bool)m_MacMeas.Variables["PreambleMeasured"].Value)
                {
                    // 1.) Reset when interval = 1, otherwise average with avgCount
                    if (m_avgNumForPreamble == 1)
                    {
                        // When m_avgNumForPreamble is 1, every preamble result is set straight
                        // from the current capture with no Averaging call. This drops whatever was
                        // held before, so the preamble hold starts over independently of avgCount.
                        m_sresPkHoldEvmRms_preamble.Value = m_TmpAvgEvmRmsPreamble;
                        m_sresPkHoldEvmPeak_preamble.Value = m_TmpAvgEvmPeakPreamble;
                        m_sresPkHoldMagError_preamble.Value = m_TmpAvgMagErrorPreamble;
                        m_sresPkHoldPhaseError_preamble.Value = m_TmpAvgPhaseErrorPreamble;
                        m_sresPkHoldIqOffset_preamble.Value = m_TmpAvgIqOffsetPreamble;
                        m_sresPkHoldFrequencyError_preamble.Value = m_TmpAvgFrequencyErrorPreamble;
                        m_sresPkHoldRho_preamble.Value = m_TmpPkHoldRhoPreamble;
                        // Even in the reset branch, the preamble time offset copies the held pilot
                        // time offset rather than a preamble-specific value.
                        m_sresPkHoldTimeOffset_preamble.Value = m_peakHoldTimeOffset_pilot;

                        // A NaN here skips the assignment, so on a reset capture the result keeps
                        // whatever value it already held.
                        if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPreamble))
                        {
                            m_sresPkHoldMaxChTimingOffset_preamble.Value = m_TmpAvgMaxChTimingOffsetPreamble;
                        }

                        if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPreamble))
                        {
                            m_sresPkHoldMaxChPhaseOffset_preamble.Value = m_TmpAvgMaxChPhaseOffsetPreamble;
                        }

                        // The accumulators are overwritten field by field instead of going through
                        // UpdateCdpResultMaxMin, so no earlier peak survives the reset.
                        m_AccPkHoldAbsPkCdePreamble.power = m_TmpAvgPkCdePreamble;
                        m_AccPkHoldAbsPkCdePreamble.level = m_TmpAvgPkCdeCodeLevelPreamble;
                        m_AccPkHoldAbsPkCdePreamble.index = m_TmpAvgPkCdeCodeIndexPreamble;
                        m_AccPkHoldAbsPkCdePreamble.phase = m_TmpAvgPkCdeCodeAxisPreamble;

                        // The relative preamble accumulator stores the current peak divided by
                        // m_tmpAvgPkCDEDenominator_preamble, again without comparing to an earlier
                        // value.
                        m_AccPkHoldRelPkCdePreamble.power = m_TmpAvgPkCdePreamble / m_tmpAvgPkCDEDenominator_preamble;
                        m_AccPkHoldRelPkCdePreamble.level = m_TmpAvgPkCdeCodeLevelPreamble;
                        m_AccPkHoldRelPkCdePreamble.index = m_TmpAvgPkCdeCodeIndexPreamble;
                        m_AccPkHoldRelPkCdePreamble.phase = m_TmpAvgPkCdeCodeAxisPreamble;

                        #region --- Peak CDE Scalar PreAmble ---
                        // The guard runs on the freshly assigned accumulators. A zero or negative
                        // current peak therefore produces sentinels immediately on a reset
                        // capture.
                        if (m_AccPkHoldAbsPkCdePreamble.power <= 0d || m_AccPkHoldRelPkCdePreamble.power < 0d)
                        {
                            m_sresPkHoldPkCDE_preamble.Value = double.NegativeInfinity;
                            m_sresPkHoldPkCDECodeIndex_preamble.Value = int.MinValue;
                            m_sresPkHoldPkCDECodeLevel_preamble.Value = int.MinValue;
                            m_sresPkHoldPkCDECodeAxis_preamble.Value = int.MinValue;
                        }
                        else
                        {
                            // Unit selection is identical to the other sections and reads from the
                            // preamble accumulators just assigned.
                            switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                            {
                                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                                    m_sresPkHoldPkCDE_preamble.Value = m_AccPkHoldAbsPkCdePreamble.power * m_CoefficientVoltSqrToMilliW;
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldAbsPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldAbsPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldAbsPkCdePreamble.phase;
                                    break;
                                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                                    m_sresPkHoldPkCDE_preamble.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdePreamble.power);
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldAbsPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldAbsPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldAbsPkCdePreamble.phase;
                                    break;
                                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                                    m_sresPkHoldPkCDE_preamble.Value = m_AccPkHoldRelPkCdePreamble.power;
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldRelPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldRelPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldRelPkCdePreamble.phase;
                                    break;
                                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                                default:
                                    m_sresPkHoldPkCDE_preamble.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdePreamble.power, true);
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldRelPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldRelPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldRelPkCdePreamble.phase;
                                    break;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // 2.) Keep Averaging
                        m_sresPkHoldEvmRms_preamble.Value = Averaging.DoAverage(m_TmpAvgEvmRmsPreamble, m_sresPkHoldEvmRms_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        // After the reset capture, preamble results are combined with their held
                        // values like the other groups. The count passed is m_avgNumForPreamble
                        // rather than avgCount.
                        m_sresPkHoldEvmPeak_preamble.Value = Averaging.DoAverage(m_TmpAvgEvmPeakPreamble, m_sresPkHoldEvmPeak_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        m_sresPkHoldMagError_preamble.Value = Averaging.DoAverage(m_TmpAvgMagErrorPreamble, m_sresPkHoldMagError_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        m_sresPkHoldPhaseError_preamble.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorPreamble, m_sresPkHoldPhaseError_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        m_sresPkHoldIqOffset_preamble.Value = Averaging.DoAverage(m_TmpAvgIqOffsetPreamble, m_sresPkHoldIqOffset_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        m_sresPkHoldFrequencyError_preamble.Value = Averaging.DoAbsAverage(m_TmpAvgFrequencyErrorPreamble, m_sresPkHoldFrequencyError_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.AbsMax);
                        m_sresPkHoldRho_preamble.Value = Averaging.DoAverage(m_TmpPkHoldRhoPreamble, m_sresPkHoldRho_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Minimum);
                        // As in every group, the preamble time offset is the held pilot time
                        // offset, not a preamble measurement.
                        m_sresPkHoldTimeOffset_preamble.Value = m_peakHoldTimeOffset_pilot;

                        // A NaN preamble channel offset leaves the held value unchanged, as in the
                        // other groups.
                        if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPreamble))
                        {
                            m_sresPkHoldMaxChTimingOffset_preamble.Value = Averaging.DoAverage(m_TmpAvgMaxChTimingOffsetPreamble, m_sresPkHoldMaxChTimingOffset_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        }

                        if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPreamble))
                        {
                            m_sresPkHoldMaxChPhaseOffset_preamble.Value = Averaging.DoAverage(m_TmpAvgMaxChPhaseOffsetPreamble, m_sresPkHoldMaxChPhaseOffset_preamble.Value, m_avgNumForPreamble, Averaging.AverageType.Maximum);
                        }

                        // From the second preamble capture on, the accumulators are combined
                        // through UpdateCdpResultMaxMin instead of being overwritten.
                        m_AccPkHoldAbsPkCdePreamble.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdePreamble, m_TmpAvgPkCdeCodeLevelPreamble, m_TmpAvgPkCdeCodeIndexPreamble, m_TmpAvgPkCdeCodeAxisPreamble);
                        m_AccPkHoldRelPkCdePreamble.UpdateCdpResultMaxMin(true, m_TmpAvgPkCdePreamble / m_tmpAvgPkCDEDenominator_preamble, m_TmpAvgPkCdeCodeLevelPreamble, m_TmpAvgPkCdeCodeIndexPreamble, m_TmpAvgPkCdeCodeAxisPreamble);

                        #region --- Peak CDE Scalar PreAmble ---
                        // Guard and sentinels as in the other sections, now applied to the
                        // combined preamble accumulators.
                        if (m_AccPkHoldAbsPkCdePreamble.power <= 0d || m_AccPkHoldRelPkCdePreamble.power < 0d)
                        {
                            m_sresPkHoldPkCDE_preamble.Value = double.NegativeInfinity;
                            m_sresPkHoldPkCDECodeIndex_preamble.Value = int.MinValue;
                            m_sresPkHoldPkCDECodeLevel_preamble.Value = int.MinValue;
                            m_sresPkHoldPkCDECodeAxis_preamble.Value = int.MinValue;
                        }
                        else
                        {
                            // Unit selection matches the reset branch, so the reported preamble
                            // value is in the same unit whether or not this capture reset the
                            // hold.
                            switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                            {
                                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                                    m_sresPkHoldPkCDE_preamble.Value = m_AccPkHoldAbsPkCdePreamble.power * m_CoefficientVoltSqrToMilliW;
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldAbsPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldAbsPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldAbsPkCdePreamble.phase;
                                    break;
                                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                                    m_sresPkHoldPkCDE_preamble.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdePreamble.power);
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldAbsPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldAbsPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldAbsPkCdePreamble.phase;
                                    break;
                                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                                    m_sresPkHoldPkCDE_preamble.Value = m_AccPkHoldRelPkCdePreamble.power;
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldRelPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldRelPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldRelPkCdePreamble.phase;
                                    break;
                                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                                default:
                                    m_sresPkHoldPkCDE_preamble.Value = Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdePreamble.power, true);
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldRelPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldRelPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldRelPkCdePreamble.phase;
                                    break;
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // 3.) Preamble Not Measured, reset preamble metrics when avgNumForPreamble = 0
                    if (m_avgNumForPreamble == 0)
                    {
                        // When the preamble is not measured and m_avgNumForPreamble is not 0, this
                        // block is skipped. The preamble results then keep their held values
                        // unchanged for this capture.
                        m_sresPkHoldEvmRms_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldEvmPeak_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldMagError_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldPhaseError_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldIqOffset_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldFrequencyError_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldRho_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldTimeOffset_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldMaxChTimingOffset_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldMaxChPhaseOffset_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldPkCDE_preamble.Value = double.NegativeInfinity;
                        m_sresPkHoldPkCDECodeIndex_preamble.Value = int.MinValue;
                        m_sresPkHoldPkCDECodeLevel_preamble.Value = int.MinValue;
                    }
                }

                #region --- Scalar ALL1 ---
                // All1 and All2 are combined only when m_RhoOverallState is On, and only inside
                // the active-slot branch.
                if (m_RhoOverallState.Value == OnOffValue.On)
                {
                    // All1 metrics use avgCount and the same modes as the pilot group: Maximum for
                    // the error metrics, AbsMax for frequency error and Minimum for rho.
                    m_sresPkHoldEvmRms_all1.Value = Averaging.DoAverage(m_TmpAvgEvmRmsAll1, m_sresPkHoldEvmRms_all1.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldEvmPeak_all1.Value = Averaging.DoAverage(m_TmpAvgEvmPeakAll1, m_sresPkHoldEvmPeak_all1.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldMagError_all1.Value = Averaging.DoAverage(m_TmpAvgMagErrorAll1, m_sresPkHoldMagError_all1.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldPhaseError_all1.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorAll1, m_sresPkHoldPhaseError_all1.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldIqOffset_all1.Value = Averaging.DoAverage(m_TmpAvgIqOffsetAll1, m_sresPkHoldIqOffset_all1.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldFrequencyError_all1.Value = Averaging.DoAbsAverage(m_TmpAvgFrequencyErrorAll1, m_sresPkHoldFrequencyError_all1.Value, avgCount, Averaging.AverageType.AbsMax);
                    m_sresPkHoldRho_all1.Value = Averaging.DoAverage(m_TmpPkHoldRhoAll1, m_sresPkHoldRho_all1.Value, avgCount, Averaging.AverageType.Minimum);
                    // The All1 time offset copies the held pilot time offset.
                    m_sresPkHoldTimeOffset_all1.Value = m_peakHoldTimeOffset_pilot;

                    // All2 repeats the All1 pattern with its own temporaries, so the two groups
                    // hold independent values.
                    m_sresPkHoldEvmRms_all2.Value = Averaging.DoAverage(m_TmpAvgEvmRmsAll2, m_sresPkHoldEvmRms_all2.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldEvmPeak_all2.Value = Averaging.DoAverage(m_TmpAvgEvmPeakAll2, m_sresPkHoldEvmPeak_all2.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldMagError_all2.Value = Averaging.DoAverage(m_TmpAvgMagErrorAll2, m_sresPkHoldMagError_all2.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldPhaseError_all2.Value = Averaging.DoAverage(m_TmpAvgPhaseErrorAll2, m_sresPkHoldPhaseError_all2.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldIqOffset_all2.Value = Averaging.DoAverage(m_TmpAvgIqOffsetAll2, m_sresPkHoldIqOffset_all2.Value, avgCount, Averaging.AverageType.Maximum);
                    m_sresPkHoldFrequencyError_all2.Value = Averaging.DoAbsAverage(m_TmpAvgFrequencyErrorAll2, m_sresPkHoldFrequencyError_all2.Value, avgCount, Averaging.AverageType.AbsMax);
                    m_sresPkHoldRho_all2.Value = Averaging.DoAverage(m_TmpPkHoldRhoAll2, m_sresPkHoldRho_all2.Value, avgCount, Averaging.AverageType.Minimum);
                    // The All2 time offset also copies the held pilot time offset.
                    m_sresPkHoldTimeOffset_all2.Value = m_peakHoldTimeOffset_pilot;
                }
                else
                {
                    // Set Data All1 Scalars to negative infinity when OverAll State is Off
                    m_sresPkHoldEvmRms_all1.Value = double.NegativeInfinity;
                    // Overwriting with negative infinity also replaces the held value. When the
                    // state returns to On, the next DoAverage call receives negative infinity as
                    // its previous value.
                    m_sresPkHoldEvmPeak_all1.Value = double.NegativeInfinity;
                    m_sresPkHoldMagError_all1.Value = double.NegativeInfinity;
                    m_sresPkHoldPhaseError_all1.Value = double.NegativeInfinity;
                    m_sresPkHoldIqOffset_all1.Value = double.NegativeInfinity;
                    m_sresPkHoldFrequencyError_all1.Value = double.NegativeInfinity;
                    m_sresPkHoldRho_all1.Value = double.NegativeInfinity;
                    m_sresPkHoldTimeOffset_all1.Value = double.NegativeInfinity;

                    // Set Data All2 Scalars to negative infinity when OverAll State is Off
                    m_sresPkHoldEvmRms_all2.Value = double.NegativeInfinity;
                    // All2 is cleared together with All1, so both always switch between held
                    // values and sentinels at the same time.
                    m_sresPkHoldEvmPeak_all2.Value = double.NegativeInfinity;
                    m_sresPkHoldMagError_all2.Value = double.NegativeInfinity;
                    m_sresPkHoldPhaseError_all2.Value = double.NegativeInfinity;
                    m_sresPkHoldIqOffset_all2.Value = double.NegativeInfinity;
                    m_sresPkHoldFrequencyError_all2.Value = double.NegativeInfinity;
                    m_sresPkHoldRho_all2.Value = double.NegativeInfinity;
                    m_sresPkHoldTimeOffset_all2.Value = double.NegativeInfinity;
                }
                #endregion
            }
            else
            {
                // Set Data Scalars to negative infinity when Slot Type is Idle
                m_sresPkHoldEvmRms_data.Value = double.NegativeInfinity;
                // An idle slot overwrites the held data results, so the next active slot's
                // Averaging calls start from negative infinity as the previous value. The Max and
                // Min active-power results and their accumulators are not touched in this branch.
                m_sresPkHoldEvmPeak_data.Value = double.NegativeInfinity;
                m_sresPkHoldMagError_data.Value = double.NegativeInfinity;
                m_sresPkHoldPhaseError_data.Value = double.NegativeInfinity;
                m_sresPkHoldIqOffset_data.Value = double.NegativeInfinity;
                m_sresPkHoldFrequencyError_data.Value = double.NegativeInfinity;
                m_sresPkHoldRho_data.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_data.Value = double.NegativeInfinity;
                m_sresPkHoldMaxChPhaseOffset_data.Value = double.NegativeInfinity;
                m_sresPkHoldMaxChTimingOffset_data.Value = double.NegativeInfinity;
                m_sresPkHoldPkCDE_data.Value = double.NegativeInfinity;
                // Integer code fields use int.MinValue as their sentinel, matching the guard
                // branches above.
                m_sresPkHoldPkCDECodeIndex_data.Value = int.MinValue;
                m_sresPkHoldPkCDECodeLevel_data.Value = int.MinValue;

                // Set Preamble Scalars to negative infinity when Slot Type is Idle
                m_sresPkHoldEvmRms_preamble.Value = double.NegativeInfinity;
                // Preamble results are cleared on an idle slot whatever PreambleMeasured or
                // m_avgNumForPreamble hold.
                m_sresPkHoldEvmPeak_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldMagError_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldPhaseError_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldIqOffset_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldFrequencyError_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldRho_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldMaxChTimingOffset_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldMaxChPhaseOffset_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldPkCDE_preamble.Value = double.NegativeInfinity;
                m_sresPkHoldPkCDECodeIndex_preamble.Value = int.MinValue;
                m_sresPkHoldPkCDECodeLevel_preamble.Value = int.MinValue;

                // Set All1 Scalars to negative infinity when Slot Type is Idle
                m_sresPkHoldEvmRms_all1.Value = double.NegativeInfinity;
                // All1 is cleared on an idle slot whatever m_RhoOverallState is.
                m_sresPkHoldEvmPeak_all1.Value = double.NegativeInfinity;
                m_sresPkHoldMagError_all1.Value = double.NegativeInfinity;
                m_sresPkHoldPhaseError_all1.Value = double.NegativeInfinity;
                m_sresPkHoldIqOffset_all1.Value = double.NegativeInfinity;
                m_sresPkHoldFrequencyError_all1.Value = double.NegativeInfinity;
                m_sresPkHoldRho_all1.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_all1.Value = double.NegativeInfinity;

                // Set All2 Scalars to negative infinity when Slot Type is Idle
                m_sresPkHoldEvmRms_all2.Value = double.NegativeInfinity;
                // All2 is cleared on an idle slot as well, so on an idle slot only the pilot and
                // MAC groups keep accumulating.
                m_sresPkHoldEvmPeak_all2.Value = double.NegativeInfinity;
                m_sresPkHoldMagError_all2.Value = double.NegativeInfinity;
                m_sresPkHoldPhaseError_all2.Value = double.NegativeInfinity;
                m_sresPkHoldIqOffset_all2.Value = double.NegativeInfinity;
                m_sresPkHoldFrequencyError_all2.Value = double.NegativeInfinity;
                m_sresPkHoldRho_all2.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_all2.Value = double.NegativeInfinity;
            }
            #endregion
        }
    }
} 
 // BriroDor.Measurements.RhoCdma1xev
