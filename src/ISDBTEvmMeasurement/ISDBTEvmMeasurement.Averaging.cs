/*
 * Turns one measurement pass's unaveraged ISDB-T results into the displayed results. The
 * unaveraged inputs come from the ...NAvg parameters in DataDictionary and the m_...NAvg fields.
 * When averaging is on with a count above one, each value is folded into a running average held in
 * class fields (the *_tmp and *_Avg members). dB quantities are converted to linear units before
 * averaging and back afterwards; otherwise the pass values are copied straight through. In both
 * cases the amplitude-vs-frequency trace can be normalized against the stored reference trace, EVM
 * values and peak-to-peak spreads are derived, and the arrays are published to m_ResultsVectors
 * and the list parameters. The accumulators persist between calls, so each averaged pass builds on
 * what earlier passes left together with _averageCounter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.Instrument.Shared.Utils;
using Agilent.SAPhysics;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public partial class ISDBTEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region Averaging
        /// <summary>
        /// Expects the NAvg inputs and arrays to be filled for the current pass before it runs. The
        /// averaged loops index the *_tmp arrays and the displayed arrays with the NAvg array
        /// lengths, so those must be at least as long.
        /// </summary>
        private void Average()
        {
            // Set only in the averaged path, once m_AmpvsFreqV_Avg has been overwritten with its
            // difference from the reference trace. It tells the end of the method to restore the
            // running average from m_CurrentCFRTrace after publishing.
            bool ampNormalized = false;
            // Each parameter is looked up once. Plain names receive displayed results and NAvg
            // names hold this pass's unaveraged inputs. MERNAvg is read only in the unaveraged
            // branch, because the averaged MER is derived from the averaged EVM instead.
            IDoubleParameter ChannelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            IDoubleParameter ChannelPowerNAvg = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            IDoubleParameter MER = DataDictionary.SafeGet<IDoubleParameter>("MER");
            IDoubleParameter MERNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERNAvg");
            IDoubleParameter EVM = DataDictionary.SafeGet<IDoubleParameter>("EVM");
            IDoubleParameter EVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMNAvg");
            IDoubleParameter MERvsData = DataDictionary.SafeGet<IDoubleParameter>("MERvsData");
            IDoubleParameter MERvsDataNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsDataNAvg");
            IDoubleParameter MERvsPilot = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilot");
            IDoubleParameter MERvsPilotNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilotNAvg");
            IDoubleParameter MERvsTMCC = DataDictionary.SafeGet<IDoubleParameter>("MERvsTMCC");
            IDoubleParameter MERvsTMCCNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsTMCCNAvg");
            IDoubleParameter MERvsAC1 = DataDictionary.SafeGet<IDoubleParameter>("MERvsAC1");
            IDoubleParameter MERvsAC1NAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsAC1NAvg");
            IDoubleParameter MERvsAC2 = DataDictionary.SafeGet<IDoubleParameter>("MERvsAC2");
            IDoubleParameter MERvsAC2NAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsAC2NAvg");
            // The EVMvs* parameters have no NAvg partner: both branches derive them from the
            // matching MER values near the end of the method.
            IDoubleParameter EVMvsData = DataDictionary.SafeGet<IDoubleParameter>("EVMvsData");
            IDoubleParameter EVMvsPilot = DataDictionary.SafeGet<IDoubleParameter>("EVMvsPilot");
            IDoubleParameter EVMvsTMCC = DataDictionary.SafeGet<IDoubleParameter>("EVMvsTMCC");
            IDoubleParameter EVMvsAC1 = DataDictionary.SafeGet<IDoubleParameter>("EVMvsAC1");
            IDoubleParameter EVMvsAC2 = DataDictionary.SafeGet<IDoubleParameter>("EVMvsAC2");
            IDoubleParameter DataMagE = DataDictionary.SafeGet<IDoubleParameter>("DataMagE");
            IDoubleParameter DataMagENAvg = DataDictionary.SafeGet<IDoubleParameter>("DataMagENAvg");
            IDoubleParameter DataPhaseE = DataDictionary.SafeGet<IDoubleParameter>("DataPhaseE");
            IDoubleParameter DataPhaseNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataPhaseNAvg");
            IDoubleParameter FrequencyError = DataDictionary.SafeGet<IDoubleParameter>("FrequencyError");
            IDoubleParameter FrequencyErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("FrequencyErrorNAvg");
            IDoubleParameter ClockError = DataDictionary.SafeGet<IDoubleParameter>("ClockError");
            IDoubleParameter ClockErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("ClockErrorNAvg");
            IDoubleParameter QE = DataDictionary.SafeGet<IDoubleParameter>("QE");
            IDoubleParameter QENAvg = DataDictionary.SafeGet<IDoubleParameter>("QENAvg");
            IDoubleParameter AIdB = DataDictionary.SafeGet<IDoubleParameter>("AIdB");
            IDoubleParameter AIdBNAvg = DataDictionary.SafeGet<IDoubleParameter>("AIdBNAvg");
            IDoubleParameter MagErms = DataDictionary.SafeGet<IDoubleParameter>("MagErms");
            IDoubleParameter MagErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("MagErmsNAvg");
            IDoubleParameter PErms = DataDictionary.SafeGet<IDoubleParameter>("PErms");
            IDoubleParameter PErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("PErmsNAvg");

            // Check if Avg is required
            if ((_averageState.Value) && _averageNumber.Value > 1)
            {
                // Do average for MERvsSuperSegment
                for (int SuperSegmentIndex = 0; SuperSegmentIndex < m_MERvsSuperSegNAvg.Length; SuperSegmentIndex++)
                {
                    // Avoid average if either value is NaN
                    if (!float.IsNaN(m_MERvsSuperSegNAvg[SuperSegmentIndex]))
                    {
                        // Convert dB in scalar so that they can be averaged
                        MERvsSuperSeg_tmp[SuperSegmentIndex] = (float)Math.Pow(10, m_MERvsSuperSegNAvg[SuperSegmentIndex] / 10);

                        // Average in scalar
                        MERvsSuperSegAvg_tmp[SuperSegmentIndex] = (float)Averaging.DoAverage(MERvsSuperSeg_tmp[SuperSegmentIndex], MERvsSuperSegAvg_tmp[SuperSegmentIndex], _averageCounter.Value, Averaging.AverageType.Scalar);

                        // Convert into dB again
                        m_MERvsSuperSeg[SuperSegmentIndex] = 10 * (float)Math.Log10(MERvsSuperSegAvg_tmp[SuperSegmentIndex]);
                    }
                }
                // In the MER loop above, a NaN entry leaves both its linear accumulator and its
                // displayed dB value as earlier passes left them. Magnitude and phase error per
                // super segment are averaged in their own units without dB conversion. The return
                // value is unused, and m_MagEvsSuperSeg, passed as the average array, is what gets
                // published below.
                Averaging.DoAverage(m_MagEvsSuperSegNAvg, m_MagEvsSuperSeg, _averageCounter.Value, Averaging.AverageType.Scalar);
                Averaging.DoAverage(m_PEvsSuperSegNAvg, m_PEvsSuperSeg, _averageCounter.Value, Averaging.AverageType.Scalar);

                // Do average for MERvsSegment
                for (int SegmentIndex = 0; SegmentIndex < m_MERvsSegmentNAvg.Length; SegmentIndex++)
                {
                    // Avoid average if either value is NaN
                    if (!float.IsNaN(m_MERvsSegmentNAvg[SegmentIndex]))
                    {
                        // Convert dB in scalar so that they can be averaged
                        MERvsSegment_tmp[SegmentIndex] = (float)Math.Pow(10, m_MERvsSegmentNAvg[SegmentIndex] / 10);

                        // Average in scalar
                        MERvsSegmentAvg_tmp[SegmentIndex] = (float)Averaging.DoAverage(MERvsSegment_tmp[SegmentIndex], MERvsSegmentAvg_tmp[SegmentIndex], _averageCounter.Value, Averaging.AverageType.Scalar);

                        // Convert into dB again
                        m_MERvsSegment[SegmentIndex] = 10 * (float)Math.Log10(MERvsSegmentAvg_tmp[SegmentIndex]);
                    }
                }
                // Per-segment values follow the same pattern: MER goes through the linear detour,
                // while MagE and PE are averaged as they stand.
                Averaging.DoAverage(m_MagEvsSegmentNAvg, m_MagEvsSegment, _averageCounter.Value, Averaging.AverageType.Scalar);
                Averaging.DoAverage(m_PEvsSegmentNAvg, m_PEvsSegment, _averageCounter.Value, Averaging.AverageType.Scalar);

                // Do average for MERvsLayer
                for (int LayerIndex = 0; LayerIndex < m_MERvsLayerNAvg.Length; LayerIndex++)
                {
                    // Avoid average if either value is NaN
                    if (!float.IsNaN(m_MERvsLayerNAvg[LayerIndex]))
                    {
                        // Convert dB in scalar so that they can be averaged
                        MERvsLayer_tmp[LayerIndex] = (float)Math.Pow(10, m_MERvsLayerNAvg[LayerIndex] / 10);

                        // Average in scalar
                        MERvsLayerAvg_tmp[LayerIndex] = (float)Averaging.DoAverage(MERvsLayer_tmp[LayerIndex], MERvsLayerAvg_tmp[LayerIndex], _averageCounter.Value, Averaging.AverageType.Scalar);

                        // Convert into dB again
                        m_MERvsLayer[LayerIndex] = 10 * (float)Math.Log10(MERvsLayerAvg_tmp[LayerIndex]);
                    }
                }
                // Per-layer values are handled the same way as segments and super segments.
                Averaging.DoAverage(m_MagEvsLayerNAvg, m_MagEvsLayer, _averageCounter.Value, Averaging.AverageType.Scalar);
                Averaging.DoAverage(m_PEvsLayerNAvg, m_PEvsLayer, _averageCounter.Value, Averaging.AverageType.Scalar);

                // A NaN channel power skips the update, so ChannelPower keeps its last displayed
                // value and powerSumAvg is not changed.
                if (!double.IsNaN(ChannelPowerNAvg.Value))
                {
                    // dBm becomes linear power by removing the VOLTS_SQ_TO_0DBM_FOR_50OHM offset
                    // and dividing by 10, then it is scaled by the IQ sample count. With an input
                    // 10 dB above the offset, the linear power is 10, and with 1000 samples
                    // powerSum is 10000.
                    powerSum = Math.Pow(10, (ChannelPowerNAvg.Value - VOLTS_SQ_TO_0DBM_FOR_50OHM) / 10) * this.m_IqRawData.Length;
                    powerSumAvg = Averaging.DoAverage(powerSum, powerSumAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    // Dividing by this pass's sample count undoes the scaling, and adding the
                    // offset returns dBm. When every pass has the same length, the result is the
                    // linear-power mean expressed in dBm.
                    ChannelPower.Value = 10 * Math.Log10(powerSumAvg / this.m_IqRawData.Length) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
                }

                if (!double.IsNaN(EVMNAvg.Value))
                {
                    // EVM is averaged as a percentage, and MER follows from that average rather
                    // than being averaged on its own. An averaged EVM of 1% gives -20·log10(0.01)
                    // = 40 dB, and 0.1% gives 60 dB.
                    EVMAvg_tmp = Averaging.DoAverage(EVMNAvg.Value, EVMAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    EVM.Value = EVMAvg_tmp;
                    MER.Value = -20 * Math.Log10(EVM.Value / 100);
                }
                if (!double.IsNaN(MERvsDataNAvg.Value))
                {
                    // MER per signal class is averaged in linear power. For example, 20 dB becomes
                    // 10^2 = 100 and 30 dB becomes 1000. An equal mix of those two is 550, about
                    // 27.4 dB, rather than the 25 dB a plain mean of dB values would give.
                    MERvsData_tmp = Math.Pow(10, MERvsDataNAvg.Value / 10);
                    MERvsDataAvg_tmp = Averaging.DoAverage(MERvsData_tmp, MERvsDataAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    MERvsData.Value = 10 * Math.Log10(MERvsDataAvg_tmp);
                }
                if (!double.IsNaN(MERvsPilotNAvg.Value))
                {
                    MERvsPilot_tmp = Math.Pow(10, MERvsPilotNAvg.Value / 10);
                    MERvsPilotAvg_tmp = Averaging.DoAverage(MERvsPilot_tmp, MERvsPilotAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    MERvsPilot.Value = 10 * Math.Log10(MERvsPilotAvg_tmp);
                }
                if (!double.IsNaN(MERvsTMCCNAvg.Value))
                {
                    MERvsTMCC_tmp = Math.Pow(10, MERvsTMCCNAvg.Value / 10);
                    MERvsTMCCAvg_tmp = Averaging.DoAverage(MERvsTMCC_tmp, MERvsTMCCAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    MERvsTMCC.Value = 10 * Math.Log10(MERvsTMCCAvg_tmp);
                }
                if (!double.IsNaN(MERvsAC1NAvg.Value))
                {
                    MERvsAC1_tmp = Math.Pow(10, MERvsAC1NAvg.Value / 10);
                    MERvsAC1Avg_tmp = Averaging.DoAverage(MERvsAC1_tmp, MERvsAC1Avg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    MERvsAC1.Value = 10 * Math.Log10(MERvsAC1Avg_tmp);
                }
                if (!double.IsNaN(MERvsAC2NAvg.Value))
                {
                    MERvsAC2_tmp = Math.Pow(10, MERvsAC2NAvg.Value / 10);
                    MERvsAC2Avg_tmp = Averaging.DoAverage(MERvsAC2_tmp, MERvsAC2Avg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    MERvsAC2.Value = 10 * Math.Log10(MERvsAC2Avg_tmp);
                }

                // Data magnitude and phase error, frequency error, clock error and QE are averaged
                // in their own units with no conversion. Each one is skipped on NaN, like the MER
                // values.
                if (!double.IsNaN(DataMagENAvg.Value))
                {
                    DataMagEAvg_tmp = Averaging.DoAverage(DataMagENAvg.Value, DataMagEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    DataMagE.Value = DataMagEAvg_tmp;
                }
                if (!double.IsNaN(DataPhaseNAvg.Value))
                {
                    DataPhaseEAvg_tmp = Averaging.DoAverage(DataPhaseNAvg.Value, DataPhaseEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    DataPhaseE.Value = DataPhaseEAvg_tmp;
                }
                if (!double.IsNaN(FrequencyErrorNAvg.Value))
                {
                    FreqErrAvg_tmp = Averaging.DoAverage(FrequencyErrorNAvg.Value, FreqErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    FrequencyError.Value = FreqErrAvg_tmp;
                }
                if (!double.IsNaN(ClockErrorNAvg.Value))
                {
                    ClockErrAvg_tmp = Averaging.DoAverage(ClockErrorNAvg.Value, ClockErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    ClockError.Value = ClockErrAvg_tmp;
                }
                if (!double.IsNaN(QENAvg.Value))
                {
                    QEAvg_tmp = Averaging.DoAverage(QENAvg.Value, QEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    QE.Value = QEAvg_tmp;
                }
                if (!double.IsNaN(AIdBNAvg.Value))
                {
                    // AIdB is divided by 20, not 10, so it is averaged as an amplitude ratio
                    // rather than a power ratio. 6 dB becomes about 2.0, and the result returns to
                    // dB as 20·log10 of the averaged ratio.
                    AIDB_tmp = Math.Pow(10, AIdBNAvg.Value / 20);
                    AIdBAvg_tmp = Averaging.DoAverage(AIDB_tmp, AIdBAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    AIdB.Value = 20 * Math.Log10(AIdBAvg_tmp);
                }
                if (!double.IsNaN(MagErmsNAvg.Value))
                {
                    MagErrAvg_tmp = Averaging.DoAverage(MagErmsNAvg.Value, MagErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    MagErms.Value = MagErrAvg_tmp;
                }
                if (!double.IsNaN(PErmsNAvg.Value))
                {
                    PhaseErrAvg_tmp = Averaging.DoAverage(PErmsNAvg.Value, PhaseErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    PErms.Value = PhaseErrAvg_tmp;
                }

                // When m_MERvsCarrier is null, this whole block is skipped. The *_Avg traces then
                // keep their previous contents, and those contents are still used for the
                // peak-to-peak values and published below.
                if (m_MERvsCarrier != null)
                {
                    // Carrier MER is not averaged directly. EVM per carrier is averaged in percent
                    // and MER is derived from it, matching the scalar EVM/MER pair above.
                    Averaging.DoAverage(m_EVMvsCarrier, m_EVMvsCarrier_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);

                    // Convert to MER dB
                    for (int i = 0; i < m_EVMvsCarrier_Avg.Length; i++)
                    {
                        // Example: an averaged carrier EVM of 2% gives -20·log10(0.02), about 34
                        // dB.
                        m_MERvsCarrier_Avg[i] = -20f * (float)Math.Log10(m_EVMvsCarrier_Avg[i] / 100d);
                    }
                    // Amplitude, phase, group delay and impulse response are averaged before any
                    // normalization, so the running amplitude average stays in unnormalized units.
                    Averaging.DoAverage(m_AmpvsFreqV, m_AmpvsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_PhasevsFreqV, m_PhasevsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_GDvsFreqV, m_GDvsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_ChannelImpulseResp, m_ChannelImpulseResp_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);

                    // Normalization shows the averaged amplitude relative to m_PreviousCFRTrace,
                    // the stored reference that is published as RefAmptd. m_CurrentCFRTrace keeps
                    // the unnormalized values; it is published as CurrentAmptd and used to restore
                    // the running average.
                    if (m_NormalizeState.Value == true)
                    {
                        if (m_RefTraceExistFlag.Value == true)
                        {
                            // These seeds let the first element set both extremes.
                            float refMin = float.MaxValue;              // Biggest floating-point value
                            float refMax = float.MinValue;              // Lowest  floating-point value

                            for (int i = 0; i < m_AmpvsFreqV_Avg.Length; i++)
                            {
                                // The unnormalized value is saved first, because the next step
                                // overwrites the average with its difference from the reference.
                                m_CurrentCFRTrace[i] = m_AmpvsFreqV_Avg[i];
                                m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV_Avg[i] - m_PreviousCFRTrace[i];
                                if (m_AmpvsFreqV_Avg[i] > refMax)
                                {
                                    refMax = m_AmpvsFreqV_Avg[i];
                                }
                                if (m_AmpvsFreqV_Avg[i] < refMin)
                                {
                                    refMin = m_AmpvsFreqV_Avg[i];
                                }
                            }
                            // m_AmpvsFreqV_Avg now holds normalized values. The peak-to-peak scan
                            // and the Ampt result below both see them until the restore at the
                            // end.
                            ampNormalized = true;

                            // The Y reference is recentred only while the flag is Wait, and the
                            // flag then moves to On. A single request therefore recentres once,
                            // and later passes leave the axis alone. Example: a normalized trace
                            // spanning -2 to 4 gives a reference of 1.
                            if (DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Wait))
                            {
                                // Set the normalize Y reference value to the middle of the normalized trace
                                DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValueReg").Value = (refMax + refMin) / 2;

                                DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.On;
                            }
                        }
                        else
                        {
                            // If the ref trace doesn't exist, copy m_AmpvsFreqV_Avg in the mCurrentCFRTrace and turn off the Normalize state button
                            m_AmpvsFreqV_Avg.CopyTo(this.m_CurrentCFRTrace);
                            // Turning normalization off sends the next pass down the unnormalized
                            // path, so this error is posted once rather than on every pass.
                            this.m_NormalizeState.Value = false;
                            m_messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, "Store reference trace before turning on Normalize");
                        }
                    }
                    else
                    {
                        // Copy the current amplitude vs frequency trace into the current CFR trace
                        m_AmpvsFreqV_Avg.CopyTo(this.m_CurrentCFRTrace);
                    }
                }
            }
            else                    // Use Non Averaged Values
            {
                // Save data only
                for (int SuperSegmentIndex = 0; SuperSegmentIndex < m_MERvsSuperSegNAvg.Length; SuperSegmentIndex++)
                {
                    // In the unaveraged path, the MER array length also bounds the MagE and PE
                    // copies. All three super segment arrays must therefore be at least as long as
                    // m_MERvsSuperSegNAvg; the segment and layer loops below work the same way.
                    m_MERvsSuperSeg[SuperSegmentIndex] = m_MERvsSuperSegNAvg[SuperSegmentIndex];
                    m_MagEvsSuperSeg[SuperSegmentIndex] = m_MagEvsSuperSegNAvg[SuperSegmentIndex];
                    m_PEvsSuperSeg[SuperSegmentIndex] = m_PEvsSuperSegNAvg[SuperSegmentIndex];
                }
                for (int SegmentIndex = 0; SegmentIndex < m_MERvsSegmentNAvg.Length; SegmentIndex++)
                {
                    m_MERvsSegment[SegmentIndex] = m_MERvsSegmentNAvg[SegmentIndex];
                    m_MagEvsSegment[SegmentIndex] = m_MagEvsSegmentNAvg[SegmentIndex];
                    m_PEvsSegment[SegmentIndex] = m_PEvsSegmentNAvg[SegmentIndex];
                }
                for (int LayerIndex = 0; LayerIndex < m_MERvsLayerNAvg.Length; LayerIndex++)
                {
                    m_MERvsLayer[LayerIndex] = m_MERvsLayerNAvg[LayerIndex];
                    m_MagEvsLayer[LayerIndex] = m_MagEvsLayerNAvg[LayerIndex];
                    m_PEvsLayer[LayerIndex] = m_PEvsLayerNAvg[LayerIndex];
                }
                // The running accumulators are not reset here, so they keep whatever the last
                // averaged pass left in them.
                MER.Value = MERNAvg.Value;
                MERvsData.Value = MERvsDataNAvg.Value;
                MERvsPilot.Value = MERvsPilotNAvg.Value;
                MERvsTMCC.Value = MERvsTMCCNAvg.Value;
                MERvsAC1.Value = MERvsAC1NAvg.Value;
                MERvsAC2.Value = MERvsAC2NAvg.Value;

                EVM.Value = EVMNAvg.Value;
                DataMagE.Value = DataMagENAvg.Value;
                DataPhaseE.Value = DataPhaseNAvg.Value;
                FrequencyError.Value = FrequencyErrorNAvg.Value;
                ClockError.Value = ClockErrorNAvg.Value;
                QE.Value = QENAvg.Value;
                AIdB.Value = AIdBNAvg.Value;
                MagErms.Value = MagErmsNAvg.Value;
                PErms.Value = PErmsNAvg.Value;
                // ChannelPower passes through in dBm, without the sample-count scaling used when
                // averaging.
                ChannelPower.Value = ChannelPowerNAvg.Value;
                // The length of m_MERvsCarrier bounds the copies of the EVM, MER and phase traces,
                // so those arrays must be at least as long.
                for (int i = 0; i < m_MERvsCarrier.Length; i++)
                {
                    m_EVMvsCarrier_Avg[i] = m_EVMvsCarrier[i];
                    m_MERvsCarrier_Avg[i] = m_MERvsCarrier[i];
                    m_PhasevsFreqV_Avg[i] = m_PhasevsFreqV[i];
                }

                // This is the same normalization as the averaged path, but computed from this
                // pass's m_AmpvsFreqV. ampNormalized stays false because every unaveraged pass
                // rebuilds m_AmpvsFreqV_Avg from m_AmpvsFreqV, so nothing has to be restored.
                if (m_NormalizeState.Value == true)
                {
                    if (m_RefTraceExistFlag.Value == true)
                    {
                        float refMin = float.MaxValue;              // Biggest floating-point value
                        float refMax = float.MinValue;              // Lowest  floating-point value

                        for (int i = 0; i < m_MERvsCarrier.Length; i++)
                        {
                            m_CurrentCFRTrace[i] = m_AmpvsFreqV[i];
                            m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV[i] - m_PreviousCFRTrace[i];
                            if (m_AmpvsFreqV_Avg[i] > refMax)
                            {
                                refMax = m_AmpvsFreqV_Avg[i];
                            }
                            if (m_AmpvsFreqV_Avg[i] < refMin)
                            {
                                refMin = m_AmpvsFreqV_Avg[i];
                            }
                        }

                        if (DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Wait))
                        {
                            // Set the normalize Y reference value to the middle of the normalized trace
                            DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValueReg").Value = (refMax + refMin) / 2;

                            DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.On;
                        }
                    }
                    else
                    {
                        // If the ref trace doesn't exist, copy m_AmpvsFreqV in the mCurrentCFRTrace and turn off the Normalize state button
                        for (int i = 0; i < m_MERvsCarrier.Length; i++)
                        {
                            m_CurrentCFRTrace[i] = m_AmpvsFreqV[i];
                            m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV[i];
                        }
                        this.m_NormalizeState.Value = false;
                        m_messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, "Store reference trace before turning on Normalize");
                    }
                }
                else
                {
                    // Copy the current amplitude vs frequency trace into the current CFR trace
                    for (int i = 0; i < m_MERvsCarrier.Length; i++)
                    {
                        // Without normalization, the displayed amplitude and the current trace
                        // both hold this pass's values.
                        m_CurrentCFRTrace[i] = m_AmpvsFreqV[i];
                        m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV[i];
                    }
                }

                // Group delay and impulse response are copied using their own lengths, which need
                // not equal the carrier count.
                for (int i = 0; i < m_GDvsFreqV.Length; i++)
                {
                    m_GDvsFreqV_Avg[i] = m_GDvsFreqV[i];
                }

                for (int i = 0; i < m_ChannelImpulseResp.Length; i++)
                {
                    m_ChannelImpulseResp_Avg[i] = m_ChannelImpulseResp[i];
                }
            }
            // Published in both branches. After an averaged pass these arrays hold running values;
            // after an unaveraged one they hold this pass's values.
            this.m_MERvsSuperSegmentV.Value = ListValueUtil.GetSAListValue(m_MERvsSuperSeg);
            this.m_MagEvsSuperSegmentV.Value = ListValueUtil.GetSAListValue(m_MagEvsSuperSeg);
            this.m_PEvsSuperSegmentV.Value = ListValueUtil.GetSAListValue(m_PEvsSuperSeg);
            this.m_MERvsSegmentV.Value = ListValueUtil.GetSAListValue(m_MERvsSegment);
            this.m_MagEvsSegmentV.Value = ListValueUtil.GetSAListValue(m_MagEvsSegment);
            this.m_PEvsSegmentV.Value = ListValueUtil.GetSAListValue(m_PEvsSegment);
            this.m_MERvsLayerV.Value = ListValueUtil.GetSAListValue(m_MERvsLayer);
            this.m_MagEvsLayerV.Value = ListValueUtil.GetSAListValue(m_MagEvsLayer);
            this.m_PEvsLayerV.Value = ListValueUtil.GetSAListValue(m_PEvsLayer);

            // Calculate Error Vector Parameters
            EVMvsData.Value = 1 / Math.Pow(10, MERvsData.Value / 20) * 100;
            // EVM in percent is derived from MER in dB as 100/10^(MER/20). 40 dB gives 1%, and 30
            // dB gives about 3.16%. A NaN MER yields a NaN EVM.
            EVMvsPilot.Value = 1 / Math.Pow(10, MERvsPilot.Value / 20) * 100;
            EVMvsTMCC.Value = 1 / Math.Pow(10, MERvsTMCC.Value / 20) * 100;
            EVMvsAC1.Value = 1 / Math.Pow(10, MERvsAC1.Value / 20) * 100;
            EVMvsAC2.Value = 1 / Math.Pow(10, MERvsAC2.Value / 20) * 100;

            // Calculate Peak to peak Freq Response, Group delay and Phase parameters
            double maxAmptd = double.MinValue;
            // These seeds let the first scanned point set both extremes. If a trace has no points,
            // the extremes keep their seeds.
            double minAmptd = double.MaxValue;
            double maxPhase = double.MinValue;
            double minPhase = double.MaxValue;
            double maxGDelay = double.MinValue;
            double minGDelay = double.MaxValue;

            // The amplitude trace length also bounds the phase scan, so m_PhasevsFreqV_Avg must be
            // at least as long. When normalization was applied, the amplitude values scanned here
            // are the normalized ones.
            int length = m_AmpvsFreqV_Avg.Length;
            for (int Index = 0; Index < length; Index++)
            {
                double tempAmptdValue = m_AmpvsFreqV_Avg[Index];
                if (maxAmptd < tempAmptdValue)
                {
                    maxAmptd = tempAmptdValue;
                }
                if (minAmptd > tempAmptdValue)
                {
                    minAmptd = tempAmptdValue;
                }
                double tempPhaseValue = m_PhasevsFreqV_Avg[Index];
                if (maxPhase < tempPhaseValue)
                {
                    maxPhase = tempPhaseValue;
                }
                if (minPhase > tempPhaseValue)
                {
                    minPhase = tempPhaseValue;
                }
            }

            // Start monitoring the group delay after the time of the "aperture" (end of the previous symbol) 
            length = m_GDvsFreqV_Avg.Length;
            // m_apertureForGD is a percentage of the trace. The count is rounded up and made odd
            // so that (n-1)/2 points are dropped at each end. For 1000 points, 2.5 gives 25, so 12
            // points are skipped at each end and indices 12 to 987 are scanned. A value of 2 gives
            // 20, made 21, so 10 are skipped; 0 gives 1, and nothing is skipped.
            int numberOfGroupDelayPointsToIgnore = (int)Math.Ceiling(m_apertureForGD.Value / 100 * length);
            if (numberOfGroupDelayPointsToIgnore % 2 == 0)
            {
                numberOfGroupDelayPointsToIgnore++;
            }
            int GDelayStart = (numberOfGroupDelayPointsToIgnore - 1) / 2;

            for (int Index = 0; Index < length; Index++)
            {
                // If GDelayStart reaches half the length, no point qualifies, and the group delay
                // extremes keep their seeds.
                if (Index >= GDelayStart && Index < (length - GDelayStart))
                {
                    double tempGDelayValue = m_GDvsFreqV_Avg[Index];
                    if (maxGDelay < tempGDelayValue)
                    {
                        maxGDelay = tempGDelayValue;
                    }
                    if (minGDelay > tempGDelayValue)
                    {
                        minGDelay = tempGDelayValue;
                    }
                }
            }

            IDoubleParameter peakToPeakAmptdVsFreq = DataDictionary.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq");
            // Each spread is the maximum minus the minimum over the scanned points, in the units
            // of its trace.
            peakToPeakAmptdVsFreq.Value = maxAmptd - minAmptd;
            IDoubleParameter peakToPeakPhaseVsFreq = DataDictionary.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq");
            peakToPeakPhaseVsFreq.Value = maxPhase - minPhase;
            IDoubleParameter peakToPeakGroupDelayVsFreq = DataDictionary.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq");
            peakToPeakGroupDelayVsFreq.Value = maxGDelay - minGDelay;

            // The traces go into fixed slots of m_ResultsVectors, so these indices must match the
            // order in which those vectors are arranged.
            SAListParameter<float> MER1 = m_ResultsVectors[3];
            SAListParameter<float> Ampt = m_ResultsVectors[4];
            SAListParameter<float> Phase = m_ResultsVectors[5];
            SAListParameter<float> GDelay = m_ResultsVectors[6];
            SAListParameter<float> Impulse = m_ResultsVectors[7];
            SAListParameter<float> EVM1 = m_ResultsVectors[21];
            SAListParameter<float> RefAmptd = m_ResultsVectors[36];
            SAListParameter<float> CurrentAmptd = m_ResultsVectors[35];

            // A trace is published only when its array exists; a null array leaves that result
            // vector unchanged.
            if (m_EVMvsCarrier_Avg != null)
            {
                EVM1.Value = ListValueUtil.GetSAListValue(m_EVMvsCarrier_Avg);
            }
            if (m_MERvsCarrier_Avg != null)
            {
                MER1.Value = ListValueUtil.GetSAListValue(m_MERvsCarrier_Avg);
            }
            if (m_AmpvsFreqV_Avg != null)
            {
                Ampt.Value = ListValueUtil.GetSAListValue(m_AmpvsFreqV_Avg);
            }
            // The un-normalized running average is put back so the next pass averages like with like.
            if (ampNormalized)
            {
                // Only the averaged path sets ampNormalized. The copy runs after Ampt and the
                // peak-to-peak amplitude have used the normalized values, so the next DoAverage
                // receives unnormalized data.
                for (int i = 0; i < m_AmpvsFreqV_Avg.Length; i++)
                {
                    m_AmpvsFreqV_Avg[i] = m_CurrentCFRTrace[i];
                }
            }
            if (m_PreviousCFRTrace != null)
            {
                // RefAmptd shows the stored reference, and CurrentAmptd shows the unnormalized
                // amplitude from this pass or from the running average.
                RefAmptd.Value = ListValueUtil.GetSAListValue(m_PreviousCFRTrace);
            }
            if (m_CurrentCFRTrace != null)
            {
                CurrentAmptd.Value = ListValueUtil.GetSAListValue(m_CurrentCFRTrace);
            }
            if (m_PhasevsFreqV_Avg != null)
            {
                Phase.Value = ListValueUtil.GetSAListValue(m_PhasevsFreqV_Avg);
            }
            if (m_GDvsFreqV_Avg != null)
            {
                GDelay.Value = ListValueUtil.GetSAListValue(m_GDvsFreqV_Avg);
            }
            if (m_ChannelImpulseResp_Avg != null)
            {
                Impulse.Value = ListValueUtil.GetSAListValue(m_ChannelImpulseResp_Avg);
            }

        }
        #endregion
    }
}
