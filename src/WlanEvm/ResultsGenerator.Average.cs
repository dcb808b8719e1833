/*
 * Turns the analyzer's per-acquisition table of scalar modulation results into the published WLAN
 * EVM result parameters, either averaged or copied straight through. Average first picks the
 * center frequency for each segment and converts the time offset. It then takes one of two paths.
 * When averaging is on, it folds the new scalars into m_avgTable, and also into m_avgTableBackup
 * when Utilities.IsTwo80 holds, then hands m_avgTable to SetScalerResults, which writes it into
 * m_data by key. Otherwise every Max/Avg pair receives the same single-acquisition value. The two
 * tables hold one running set per segment and are swapped entry by entry when m_segmentUpdate is
 * set.
 */
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFramework.InstrumentIO;
using Keysight.SA.Data;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Publishes a table of averaged scalars by matching each key to a parameter in m_data and
        /// writing the value in place. It also refreshes the three peak-index fields, which are
        /// kept outside m_data.
        /// </summary>
        internal void SetScalerResults(Dictionary<string, double> avgTable)
        {
            foreach (KeyValuePair<string, double> item in avgTable)
            {
                // Keys with no parameter in m_data are ignored, and parameters that are neither
                // double nor int are left unchanged.
                if (m_data.Contains(item.Key))
                {
                    if (m_data[item.Key] is IDoubleParameter)
                    {
                        m_data.SafeGet<IDoubleParameter>(item.Key).Value = item.Value;
                    }
                    else if (m_data[item.Key] is IIntParameter)
                    {
                        // The cast truncates toward zero, so a stored average of 3.9 becomes 3.
                        m_data.SafeGet<IIntParameter>(item.Key).Value = (int)item.Value;
                    }
                }
            }

            // The Dictionary indexer throws KeyNotFoundException on a missing key, so avgTable
            // must contain all three peak-index entries.
            m_peakEvmIndex = (int)avgTable[NameStrings.PeakEvmIndex];
            m_peakMagErrorIndex = (int)avgTable[NameStrings.PeakMagErrorIndex];
            m_peakPhaseErrorIndex = (int)avgTable[NameStrings.PeakPhaseErrorIndex];
        }

        /// <summary>
        /// Averaging is on and countercomp is false: results come from the running tables and the
        /// method returns early. Otherwise every parameter is overwritten with the current
        /// acquisition's values. Time offset is written before the split, so it is always the
        /// current, unaveraged value.
        /// </summary>
        protected virtual void Average()
        {
            double segm1CenterFrequency;
            double segm2CenterFrequency;

            // Without IsTwo80 there is one carrier, so both segment frequencies equal
            // m_centerFrequency.
            if (!Utilities.IsTwo80(m_radioStd))
            {
                segm1CenterFrequency = m_centerFrequency.Value;
                segm2CenterFrequency = m_centerFrequency.Value;
            }
            else
            {
                // segm1CenterFrequency always ends up as the frequency of the segment selected by
                // m_segmentNumber. For example, selecting segment 2 makes it m_segment2Frequency.
                // It is the value used for the primary table and for the ppm conversions below.
                if ((SegmentType)m_segmentNumber.Value == SegmentType.SEGM1)
                {
                    segm1CenterFrequency = m_segment1Frequency.Value;
                    segm2CenterFrequency = m_segment2Frequency.Value;
                }
                else
                {
                    segm1CenterFrequency = m_segment2Frequency.Value;
                    segm2CenterFrequency = m_segment1Frequency.Value;
                }
            }

            // time offset
            m_timeOffset.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModTimingError2];
            // The NotPerformed sentinel is left unscaled so it can still be recognised downstream.
            if (m_timeOffset.Value != ModScalerResultsTableFactory.NotPerformed)
            {
                // For example, 2.5e-7 seconds becomes 0.25.
                m_timeOffset.Value = m_timeOffset.Value * 1e+6; // to ussec
            }
            else
            {
                m_timeOffset.Value = ModScalerResultsTableFactory.NotPerformed;
            }

            // True when a reprocess runs in single mode after the average count has already
            // reached its target. In that case the averaging branch is skipped and raw results are
            // shown instead.
            bool countercomp = (m_reProcess && !m_meas.ContinuousMode.Value && m_averageCounter.Value >= m_averageNumber.Value);

            // average results
            if (m_averageState.Value &&  !countercomp)
            {
                if (m_segmentUpdate)
                {
                    // The keys are copied into a list first, because assigning through the indexer
                    // while enumerating the live Keys collection can invalidate the enumerator.
                    foreach (string key in new List<string>(m_avgTable.Keys))
                    {
                        if (!m_avgTableBackup.ContainsKey(key))
                        {
                            // If the tables differ in keys, swapping stops at the first missing
                            // key, so entries visited before it remain swapped.
                            AssertUtil.DebugAssert(@"WLAN EVM results generetor: avgTable and avgTableBackup do not match", false, "", "", null);
                            break;
                        }
                        double oldValue = m_avgTable[key];
                        m_avgTable[key] = m_avgTableBackup[key];
                        m_avgTableBackup[key] = oldValue;
                    }

                    // When only the segment changed and averaging already finished, the swapped
                    // table holds the other segment's completed average. It is published without
                    // folding in the current acquisition.
                    if (m_segmentOnly && (m_averageCounter.Value == m_averageNumber.Value) && !m_meas.IsCounterSurpassed)
                    {
                        SetScalerResults(m_avgTable);
                        return;
                    }
                }

                bool updateAverage = false;
                bool updateAverage2 = false;

                if (!Utilities.IsTwo80(m_radioStd))
                {
                    // When the averaging helper raises updateAverage, the counter is pinned at
                    // m_averageNumber.
                    AverageScalerResults(m_macMeas.ModScalerReslutsTable, m_avgTable, segm1CenterFrequency, out updateAverage);
                    if (updateAverage) m_averageCounter.Value = m_averageNumber.Value;
                }
                else
                {
                    AverageScalerResults(m_macMeas.ModScalerReslutsTable, m_avgTable, segm1CenterFrequency, out updateAverage);
                    // The second segment accumulates into m_avgTableBackup at its own center
                    // frequency, keeping the two segments' running results apart.
                    AverageScalerResults(m_macMeas.ModScalerReslutsTableSegm2, m_avgTableBackup, segm2CenterFrequency, out updateAverage2);
                    if (updateAverage && updateAverage2)
                        m_averageCounter.Value = m_averageNumber.Value; // only update count if both segments are recevied
                }

                // Whatever path ran above, the displayed results are always those of m_avgTable.
                SetScalerResults(m_avgTable);

                return;
            }

            // rms evm(dB)
            m_rmsEvmMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsEvm];
            // In the non-averaged path each Max and Avg pair receives the same value from this one
            // acquisition. With IsTwo80, only the primary table ModScalerReslutsTable is read
            // here.
            m_rmsEvmAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsEvm];

            // peak evm(dB)
            m_peakEvmMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakEvm];
            m_peakEvmAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakEvm];

            // peak evm index
            m_maxPeakEvmIndex.Value = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakEvmIndex];
            // The field is kept in step with the parameter, as SetScalerResults does in the
            // averaged path.
            m_peakEvmIndex = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakEvmIndex];

            // pilot evm(dB)
            m_pilotEvmMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPilotEvm];
            m_pilotEvmAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPilotEvm];

            // data evm(dB)
            m_dataEvmMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModDataEvm];
            m_dataEvmAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModDataEvm];

            m_CPEAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModCPEErrSpl];
            m_CPEMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModCPEErrSpl];

            m_CPEAvg_Deg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModCPEErrDeg];
            m_CPEMax_Deg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModCPEErrDeg];

            // These parameters are written only in HE trigger-based mode; in other modes they keep
            // whatever values they held before.
            if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED)
            {
                // Avg in-band emissions
                m_AvgInBandEmissionMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModAvgInBandEmission];
                m_AvgInBandEmissionAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModAvgInBandEmission];

                // Max in-band emissions
                m_MaxInBandEmissionMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModMaxInBandEmission];
                m_MaxInBandEmissionAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModMaxInBandEmission];

                // MaxInBand Emission Indices
                m_MaxInBandEmissionSymbolIdx.Value = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModMaxInBandEmissionSymbolIdx];
                m_MaxInBandEmissionRuIdx.Value = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModMaxInBandEmissionRuIdx];
            }

            // freq error(Hz)
            m_freqErrorMaxHz.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModFreqError];
            // Converts Hz to ppm of the selected segment's center frequency. For example, 2400 Hz
            // at 2.4e9 Hz gives 2400 / 2.4e9 * 1e6 = 1 ppm. When the error was not performed, or
            // the input port is RF2, APP_INVALID is reported instead.
            if (m_freqErrorMaxHz.Value != ModScalerResultsTableFactory.NotPerformed && IoUtils.InputPortValue != SignalInput.RF2)
            {
                m_freqErrorMaxPpm.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModFreqError] / segm1CenterFrequency * 1e+6;
            }
            else
            {
                m_freqErrorMaxPpm.Value = Constants.APP_INVALID;
            }

            // freq error(Hz)
            m_freqErrorAvgHz.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModFreqError];
            // Same conversion and rules as the Max value, from the same table entry.
            if ((m_freqErrorAvgHz.Value != ModScalerResultsTableFactory.NotPerformed) && IoUtils.InputPortValue != SignalInput.RF2)
            {
                m_freqErrorAvgPpm.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModFreqError] / segm1CenterFrequency * 1e+6;
            }
            else
            {
                m_freqErrorAvgPpm.Value = Constants.APP_INVALID;
            }

            // clock error
            m_clockErrorMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModClockError];
            m_clockErrorAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModClockError];

            // iq offset
            m_iqOffsetMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModIqOffset];
            m_iqOffsetAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModIqOffset];

            // gain imb
            m_gainImbalanceMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModGainImbalance];
            m_gainImbalanceAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModGainImbalance];

            // quad error
            m_quadrErrorMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModQuadError];
            m_quadrErrorAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModQuadError];

            // avg burst power
            m_avgBurstPowerMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModAvgBurstPower];
            m_avgBurstPowerAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModAvgBurstPower];

            // peak burst power
            m_peakBurstPowerMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakBurstPower];
            m_peakBurstPowerAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakBurstPower];

            // peak to avg
            m_peakToAvgRatioMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakToAvgRatio];
            m_peakToAvgRatioAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakToAvgRatio];

            // rms evm(%)
            m_rmsEvmMaxByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsEvmByPercent];
            m_rmsEvmAvgByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsEvmByPercent];

            // peak evm(%)
            m_peakEvmMaxByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakEvmByPercent];
            m_peakEvmAvgByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakEvmByPercent];

            // pliot evm(%)
            m_pilotEvmMaxByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPilotEvmByPercent];
            m_pilotEvmAvgByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPilotEvmByPercent];

            // data evm(%)
            m_dataEvmMaxByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModDataEvmByPercent];
            m_dataEvmAvgByPercent.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModDataEvmByPercent];

            // iq timing skew
            m_iqTimingSkewMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModTimingError];
            m_iqTimingSkewAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModTimingError];

            // chip peak evm
            m_chipPeakEvmMax.Value = m_macMeas.ModScalerReslutsTable[SEM_OFFSET_NUMBER_TWO80M];
            m_chipPeakEvmAvg.Value = m_macMeas.ModScalerReslutsTable[SEM_OFFSET_NUMBER_TWO80M];

            // rms magnitude error(%)
            m_rmsMagErrorMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsMagError];
            m_rmsMagErrorAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsMagError];

            // peak magnitude error(%)
            m_peakMagErrorMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakMagError];
            m_peakMagErrorAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakMagError];

            // peak magnitude error index
            m_maxPeakMagErrorIndex.Value = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakMagErrorIndex];
            m_peakMagErrorIndex = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakMagErrorIndex];

            // rms phase error
            m_rmsPhaseErrorMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsPhaseError];
            m_rmsPhaseErrorAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModRmsPhaseError];

            // peak phase error
            m_peakPhaseErrorMax.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakPhaseError];
            m_peakPhaseErrorAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakPhaseError];

            // peak phase error index
            m_maxPeakPhaseErrorIndex.Value = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakPhaseErrorIndex];
            m_peakPhaseErrorIndex = (int)m_macMeas.ModScalerReslutsTable[WlanEvmMac.ModPeakPhaseErrorIndex];

            // carrier supp.(%)
            m_carrSupprMin.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.CarrierSuppression];
            // Carrier suppression fills a Min/Avg pair instead of Max/Avg, with both set to the
            // same raw value.
            m_carrSupprAvg.Value = m_macMeas.ModScalerReslutsTable[WlanEvmMac.CarrierSuppression];
        }
    }
}
