using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.MAC.EVDO;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public partial class ResultsGenerator
    {
        // this function is to clear all result buffer.
        private void ClearResults()
        {
            // Negative infinity for doubles and int.MinValue for integers mark results as not yet
            // measured.
            m_sresAvgRmsEvm.Value = double.NegativeInfinity;
            m_sresPeakPeakEvm.Value = double.NegativeInfinity;
            m_sresAvgRmsMagError.Value = double.NegativeInfinity;
            m_sresAvgRmsPhaseError.Value = double.NegativeInfinity;
            m_sresAvgIqOffset.Value = double.NegativeInfinity;
            m_sresAvgFrequencyError.Value = double.NegativeInfinity;
            m_sresAvgRho.Value = double.NegativeInfinity;
            m_sresPeakPeakCde.Value = double.NegativeInfinity;
            m_sresPeakPeakCdeCodeIndexIq.Value = int.MinValue;
            m_sresAvgActiveChannels.Value = int.MinValue;
            m_sresAvgTimeOffset.Value = double.NegativeInfinity;
            m_sresPeakMaxInactivePower.Value = double.NegativeInfinity;
            m_sresAvgRRIRelPower.Value = double.NegativeInfinity;
            m_sresAvgDRCRelPower.Value = double.NegativeInfinity;
            m_sresAvgACKRelPower.Value = double.NegativeInfinity;
            m_sresAvgDataRelPower.Value = double.NegativeInfinity;
            m_sresAvgAuxPilotRelPower.Value = double.NegativeInfinity;
            m_sresFirstSlotIndex.Value = int.MinValue;
            m_sresAvgTotalPower.Value = double.NegativeInfinity;
            m_sresAvgDSCRelPower.Value = double.NegativeInfinity;
            m_sresAvgPeakEvm.Value = double.NegativeInfinity;
            m_sresAvgPeakCde.Value = double.NegativeInfinity;
            m_sresAvgPeakCdeCodeIndexIq.Value = int.MinValue;
            m_sresAvgMaxInactivePower.Value = double.NegativeInfinity;
            m_sresAvgPilotPower.Value = double.NegativeInfinity;
            m_sresAvgRRIPower.Value = double.NegativeInfinity;
            m_sresAvgDRCPower.Value = double.NegativeInfinity;
            m_sresAvgACKPower.Value = double.NegativeInfinity;
            m_sresAvgDataPower.Value = double.NegativeInfinity;
            m_sresAvgAuxPilotPower.Value = double.NegativeInfinity;
            m_sresAvgRRIPilotPower.Value = double.NegativeInfinity;
            m_sresAvgDSCPower.Value = double.NegativeInfinity;

            // Peak Window
            m_sresPeakRmsEvm.Value = double.NegativeInfinity;
            m_sresPeakRmsMagError.Value = double.NegativeInfinity;
            m_sresPeakRmsPhaseError.Value = double.NegativeInfinity;
            m_sresPeakIqOffset.Value = double.NegativeInfinity;
            m_sresPeakFrequencyError.Value = double.NegativeInfinity;
            m_sresPeakRho.Value = double.NegativeInfinity;
            m_sresPeakPeakCdeCodeLevel.Value = int.MinValue;
            m_sresPeakPeakCdeCodeIndex.Value = int.MinValue;
            m_sresPeakPeakCdeCodeIq.Value = int.MinValue;
            m_sresPeakActiveChannels.Value = int.MinValue;
            m_sresPeakTimeOffset.Value = double.NegativeInfinity;
            m_sresPeakMaxInactiveCodeLevel.Value = int.MinValue;
            m_sresPeakMaxInactiveCodeIndex.Value = int.MinValue;
            m_sresPeakMaxInactiveCodeIq.Value = int.MinValue;
            m_sresPeakPilotPower.Value = double.NegativeInfinity;
            m_sresPeakRRIPower.Value = double.NegativeInfinity;
            m_sresPeakRRIRelPower.Value = double.NegativeInfinity;
            m_sresPeakDRCPower.Value = double.NegativeInfinity;
            m_sresPeakDRCRelPower.Value = double.NegativeInfinity;
            m_sresPeakACKPower.Value = double.NegativeInfinity;
            m_sresPeakACKRelPower.Value = double.NegativeInfinity;
            m_sresPeakDataPower.Value = double.NegativeInfinity;
            m_sresPeakDataRelPower.Value = double.NegativeInfinity;
            m_sresPeakAuxPilotPower.Value = double.NegativeInfinity;
            m_sresPeakAuxPilotRelPower.Value = double.NegativeInfinity;
            m_sresPeakTotalPower.Value = double.NegativeInfinity;
            m_sresPeakRRIPilotPower.Value = double.NegativeInfinity;
            m_sresPeakDSCPower.Value = double.NegativeInfinity;
            m_sresPeakDSCRelPower.Value = double.NegativeInfinity;
            // The info string is reset to the same "---" that ResetAverage uses.
            m_sresDataInfoStr.Value = "---";

            m_PassFail.Value = false;

            // Clearing scalars also replaces every trace with NaN placeholders, so no stale trace
            // remains after a clear.
            GenInvalidTraces();
        }

        private void GenInvalidTraces()
        {
            // A single NaN is shared as the source for the one-point invalid traces.
            double[] dTmp = new double[] { double.NaN };
            // Each NaN list keeps the element count its consumer expects: 22 here, 13 for
            // pass/fail, 6 for active channels, 31 for average and peak metrics, and 12 for
            // meas-offset metrics.
            m_ScalarResults1.Value = new SAListValue<double>(
                new double[] 
                { 
                    double.NaN, double.NaN, double.NaN, double.NaN, 
                    double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
                    double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
                    double.NaN, double.NaN, double.NaN, double.NaN, double.NaN,
                    double.NaN, double.NaN, double.NaN
                });

            m_vresEvmTrace.Value = new SAListValue<double>(dTmp);
            m_vresMagErrTrace.Value = new SAListValue<double>(dTmp);
            m_vresPhaseErrTrace.Value = new SAListValue<double>(dTmp);
            // The IQ trace is interleaved, so its invalid form is one NaN I,Q pair.
            m_vresIqTrace.Value = new SAListValue<double>(new double[] { double.NaN, double.NaN });
            m_vresPassFailTrace.Value = new SAListValue<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN });
            m_vresActiveChannel.Value = new SAListValue<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN });

            // Single Slot View
            m_vresSingleSlotCdpVector.Value = new SAListValue<double>(dTmp);
            m_vresSingleSlotSymbolWidth.Value = new SAListValue<double>(dTmp);
            m_vresSingleSlotSymbolRate.Value = new SAListValue<double>(dTmp);
            m_vresSingleSlotActiveStates.Value = new SAListValue<double>(dTmp);

            m_vresAvgMetrics.Value = new SAListValue<double>(new double[]
			{
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN
			});
            m_vresPeakMetrics.Value = new SAListValue<double>(new double[]
			{
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN
			});
            m_vresMeasOffsetMetrics.Value = new SAListValue<double>(new double[]
			{
                double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN
			});

            m_vresActiveChannelDisp.Value = new SAListValue<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN });

            // Vectors for IQ Diagram
            m_IPolarVector.Value = new SAListValue<double>(dTmp);
            m_QPolarVector.Value = new SAListValue<double>(dTmp);
            m_IFullPolarVector.Value = new SAListValue<double>(dTmp);
            m_QFullPolarVector.Value = new SAListValue<double>(dTmp);

            m_vresPassFailTraceMeasOffset.Value = new SAListValue<double>(new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN });
        }

        private void FireAutoScalingEvent()
        {
            // The event is raised with no arguments, and only when something has subscribed.
            if (YAutoScalingRequested != null)
            {
                YAutoScalingRequested(this, null);
            }
        }

        // This function updates the instrument's RELATIVE RF burst
        // trigger delay so that a change in the instrument's absolute
        // RF burst trigger delay has no affect on the measurement data.
        private void UpdateRelRfBurstTrig()
        {
            // The relative trigger is only adjusted when relative RF burst triggering is in use.
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
                // This throws if the platform database or its key is absent, because the unboxing
                // cast below needs a stored Boolean.
                Hashtable PlatformDatabase = m_data.SafeGet("PlatformDatabase") as Hashtable;
                Boolean v83ModePlatform = (Boolean)PlatformDatabase["RFBurst Trigger Rel Available"];

                // The adjustment is only made here on platforms where the relative RF burst
                // trigger is not available.
                if (v83ModePlatform == false)
                {
                    // This is the number of samples in 1 ms. At 2,000,000 samples per second it
                    // gives 2000, truncated toward zero.
                    int vMacMeasDataLength = (int)(m_MacMeas.SampleRateSr * 0.001);
                    TriggerUtils.AdjustRfBurstRel(m_MacMeas, m_data, m_MacMeas.IqRawDataVr, vMacMeasDataLength, true);
                }
            }
        }

        // this function is to clear all average/peak-factor buffer.
        private void ResetAverage()
        {
            // The average and peak accumulators restart at 0 so that the next acquisition starts a
            // new averaging run.
            m_avgRmsEvm = m_peakRmsEvm = 0.0;
            m_avgPeakEvm = m_peakPeakEvm = 0.0;
            m_avgRmsMagError = m_peakRmsMagError = 0.0;
            m_avgRmsPhaseError = m_peakRmsPhaseError = 0.0;
            m_avgIqOffset = m_peakIqOffset = 0.0;
            m_avgFrequencyError = m_peakFrequencyError = 0.0;
            m_avgRho = m_peakRho = 0.0;
            m_avgPeakCde = m_peakPeakCde = 0.0;
            m_peakPeakCdeCodeLevel = 0;
            m_peakPeakCdeCodeIndex = 0;
            m_peakPeakCdeCodeIq = 0;
            m_avgNumActiveChannels = m_peakNumActiveChannels = 0;
            m_avgTimeOffset = m_peakTimeOffset = 0.0;
            m_peakMaxInactiveChanPower = 0.0;
            m_peakMaxInactiveChanCodeLevel = 0;
            m_peakMaxInactiveChanCodeIndex = 0;
            m_peakMaxInactiveChanCodeIq = 0;
            m_peakPilotPower = 0.0;
            m_peakRRIPower = 0.0;
            m_peakRRIRelativePower = 0.0;
            m_peakDRCPower = 0.0;
            m_peakDRCRelativePower = 0.0;
            m_peakACKPower = 0.0;
            m_peakACKRelativePower = 0.0;
            m_peakDataPower = 0.0;
            m_peakDataRelativePower = 0.0;
            m_peakAuxPilotPower = 0.0;
            m_peakAuxPilotRelativePower = 0.0;
            m_peakDSCPower = 0.0;

            m_pDataInfoStr = "---";
            // The displayed string is cleared along with the internal copy so that the two stay in
            // step.
            m_sresDataInfoStr.Value = "---";
        }

        /// <summary>
        /// * This function is called at the end of snoop cycle for normal Full range case.
        /// * The purpose of this function is to find out if re-calculation of EVM
        ///   measurment is required by LastLook Parameters. 
        /// </summary>
        private bool IsReCalcRequiredByMac()
        {
            // A change to any of the three last-look parameters (code order, I/Q combined or meas
            // offset) means results must be recalculated. TakeSnapshotValueForReCalc must capture
            // the same three.
            if (m_CodeOrderLastLook.Value != m_CodeOrder.Value)
            {
                return true;
            }
            if (m_IQCombinedLastLook.Value != m_IQCombined.Value)
            {
                return true;
            }
            if (m_MeasOffsetLastLook.Value != m_MeasOffset.Value)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// * This function is part of the recovery procedure of 
        ///   taking the snapshot of parameters used for calculation. 
        /// </summary>
        private void TakeSnapshotValueForReCalc()
        {
            // These snapshots are the baseline IsReCalcRequiredByMac compares against. They must
            // be taken after the values used for the calculation are set.
            m_CodeOrderLastLook.Value    = (Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value;
            m_IQCombinedLastLook.Value   = (OnOffValue)m_IQCombined.Value;
            m_MeasOffsetLastLook.Value   = (double)m_MeasOffset.Value;

        }

        /// <summary>
        /// * This function sets all the MAC parameter for re-calculation. 
        /// </summary>
        private void SetupRecalcParametersForMac()
        {
            // Only Block_0F_1F selects the 0F-first order. Every other value falls back to
            // Block1F_Block0F.
            if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Block_0F_1F)
            {
                m_MacMeas.DispCodeOrder = CodeOrder.Block0F_Block1F;
            }
            else
            {
                m_MacMeas.DispCodeOrder = CodeOrder.Block1F_Block0F;
            }
            m_MacMeas.IQCombined = ((OnOffValue)(m_IQCombined.Value) == OnOffValue.On) ? true : false;
            // The offset is narrowed to float for the MAC measurement.
            m_MacMeas.MeasOffset = (float)m_MeasOffset.Value;
        }

        // Initialize the initial trace for Inactive Chip Power trace calculation.
        private void InitializeInactiveChipTrace()
        {
            float tempInitialValue = 0;
            // The buffer holds 2048 points and is zeroed before any inactive chip power is
            // accumulated.
            int size = 2048;
            this.m_inactiveChipTrace.Resize(size);
            // initialization.
            for (int i = 0; i < size; ++i)
            {
                this.m_inactiveChipTrace[i] = tempInitialValue;
            }
        }

        /// <summary>
        /// Hides the code for extracting Meas Offset results and traces for the valid case. 
        /// </summary>
        private void CalcMeasOffsetMetricsValid()
        {
            // MeasOffset is in slots, and BebopTraces holds one entry per half slot. For example,
            // 1.5 maps to index 3; fractions below a half slot are truncated.
            int measOffsetIndex = (int)(((double)m_MeasOffset.Value) * 2.0);
            int gdpLength = m_MacMeas.BebopTraces[measOffsetIndex].GlobalDecisionPointV.Length;

            m_iqTrace.Resize(gdpLength);
            m_MacMeas.BebopTraces[measOffsetIndex].GlobalDecisionPointV.CopyTo(m_iqTrace);

            m_vresIqTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_iqTrace, m_iqTrace_Copy);

            // The polar vectors are built from m_iqTrace after it is filled for this offset. They
            // must follow the copy above.
            UpdateTraceForIQPolar(m_iqTrace);

            m_sresMeasOffsetRho.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalRho;
            m_sresMeasOffsetRmsEvm.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalRmsEVM;
            m_sresMeasOffsetPeakEvm.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalPeakEVM;
            m_sresMeasOffsetPeakCde.Value = MathUtilities.LinearPowerToDb(m_MacMeas.BebopTraces[measOffsetIndex].PeakCdeValue);
            m_sresMeasOffsetPeakCdeCodeLevel.Value = (int)m_MacMeas.BebopTraces[measOffsetIndex].PeakCdeCodeLevel;
            m_sresMeasOffsetPeakCdeCodeIndex.Value = (int)m_MacMeas.BebopTraces[measOffsetIndex].PeakCdeCodeIndex;
            m_sresMeasOffsetPeakCdeIqPart.Value = (int)m_MacMeas.BebopTraces[measOffsetIndex].PeakCdeIQPart;
            // The combined index is derived from level, index and I/Q part, so those three must be
            // assigned first.
            m_sresMeasOffsetPeakCdeCodeIndexIq.Value = convertPkCDECodeIndexToIndexWithIq(m_sresMeasOffsetPeakCdeCodeLevel.Value, m_sresMeasOffsetPeakCdeCodeIndex.Value, m_sresMeasOffsetPeakCdeIqPart.Value);
            m_sresMeasOffsetMagError.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalRmsMagnitudeError;
            m_sresMeasOffsetPhaseError.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalRmsPhaseError;
            m_sresMeasOffsetFreqError.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalRmsFrequencyError;
            m_sresMeasOffsetIqOffset.Value = m_MacMeas.BebopTraces[measOffsetIndex].GlobalIQOffset;
            m_sresMeasOffsetNumOfActiveChannels.Value = (int)m_MacMeas.BebopTraces[measOffsetIndex].NumActiveChannels;
            // In free-run there is no trigger to measure against, so the time offset is reported
            // as negative infinity, the invalid marker.
            if ((TriggerSource)m_TriggerSource.Value != TriggerSource.FreeRun)
            {
                m_sresMeasOffsetTimeOffset.Value = (double)CalcAdjustedTimeOffset(m_MacMeas.TimeOffset);
            }
            else
            {
                m_sresMeasOffsetTimeOffset.Value = double.NegativeInfinity;
            }
            // Total power is taken in V² for the chosen half slot and then converted to dBm for
            // display.
            double totalPowerInVSqrValue = getSlotTotalPwrInVSqr(measOffsetIndex);
            m_sresMeasOffsetTotalPower.Value = Utilities.TranslateVoltSqrToDb(totalPowerInVSqrValue); // dBm
            // FirstPcgIndex counts half slots, so dividing by 2 gives a slot number. An odd index
            // rounds down, so 7 gives 3.
            m_sresFirstSlotIndex.Value = m_MacMeas.BebopTraces[measOffsetIndex].FirstPcgIndex / 2;
        }

        /// <summary>
        /// Hides the code for extracting Meas Offset results and traces for the invalid case. 
        /// </summary>
        private void CalcMeasOffsetMetricsInvalid()
        {
            // Despite its name, NAN holds negative infinity, the same invalid marker ClearResults
            // uses for doubles. Integer results use -999 here instead of int.MinValue.
            double NAN = double.NegativeInfinity;
            int NA = -999;

            m_sresMeasOffsetRho.Value = NAN;
            m_sresMeasOffsetRmsEvm.Value = NAN;
            m_sresMeasOffsetPeakEvm.Value = NAN;
            m_sresMeasOffsetFreqError.Value = NAN;
            m_sresMeasOffsetMagError.Value = NAN;
            m_sresMeasOffsetPhaseError.Value = NAN;
            m_sresMeasOffsetIqOffset.Value = NAN;
            m_sresMeasOffsetTimeOffset.Value = NAN;
            m_sresMeasOffsetPeakCde.Value = NAN;
            m_sresMeasOffsetPeakCdeCodeLevel.Value = NA;
            m_sresMeasOffsetPeakCdeCodeIndex.Value = NA;
            m_sresMeasOffsetPeakCdeIqPart.Value = NA;
            m_sresMeasOffsetPeakCdeCodeIndexIq.Value = NA;
            m_sresMeasOffsetTotalPower.Value = NAN;
            // The active channel count is reported as 0, not as an invalid marker.
            m_sresMeasOffsetNumOfActiveChannels.Value = 0;
            m_sresFirstSlotIndex.Value = NA;
        }

        private void UpdateTraceForIQPolar(ArraySegmentEx<float> iqTrace)
        {
            CalculatePartialTrace(iqTrace, m_iqTraceInterpolatedPartial);
            NormalizeIqTrace(m_iqTraceInterpolatedPartial, m_iPartialTrace, m_qPartialTrace);

            m_IPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iPartialTrace, m_iPartialTrace_Copy);
            m_QPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_qPartialTrace, m_qPartialTrace_Copy);

            // The partial trace is always rebuilt. The full trace is only interpolated when it is
            // shown, which avoids filtering the whole capture.
            if ((OnOffValue)m_FullVector.Value == OnOffValue.On)
            {
                CalculateFullTrace(iqTrace, m_iqTraceInterpolatedFull);
                NormalizeIqTrace(m_iqTraceInterpolatedFull, m_iFullTrace, m_qFullTrace);
                m_IFullPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iFullTrace, m_iFullTrace_Copy);
                m_QFullPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_qFullTrace, m_qFullTrace_Copy);
            }
            else
            {
                // When the full vector is off, each full-trace list is set to one zero-valued
                // point rather than the NaN used for invalid traces.
                m_IFullPolarVector.Value = new SAListValue<double>(new double[1]);
                m_QFullPolarVector.Value = new SAListValue<double>(new double[1]);
            }
        }

        /// <summary>
        /// It will extract the I/Q chips under review based on the offset and Iq chips given. If interpolation is on,
        /// the calculated points will be interpolated down to the full sample rate.
        /// </summary>
        /// <param name="iqTrace"></param>
        ///<param name="iqTraceInterpolated"></param>
        private void CalculatePartialTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> iqTraceInterpolated)
        {
            int iqTraceLengthAtOneSampleRate = iqTrace.Length / 2;

            // "offsetChipPoints" denotes the starting chip that will be used for calculation.
            int offsetChipPoints;
            // "length" denotes the number of chips from "offsetChipPoints" to be used for calculation.
            int length;
            if ((OnOffValue)m_Interpolation.Value == OnOffValue.On)
            {
                // With interpolation on, every chip becomes 8 points, so the offset and length are
                // scaled by 8. With 100 chips, the offset is clamped to at most 799 and the length
                // to at most 800 minus the offset.
                offsetChipPoints = ((int) m_ChipOffset.Value * 8);
                length = ((int) m_IqChips.Value * 8);
                // Adjust the value to make sure that calculation will not exceed the Trace range.
                offsetChipPoints =
                    System.Math.Max(0, System.Math.Min(offsetChipPoints,
                                    iqTraceLengthAtOneSampleRate * 8 - 1));
                length = System.Math.Min(length,
                                            iqTraceLengthAtOneSampleRate * 8 - offsetChipPoints);
            }
            else
            {
                // Without interpolation, the trace is interleaved I,Q with one pair per chip. With
                // 100 chips, the offset is clamped to 0..99 and the length to 100 minus the
                // offset.
                offsetChipPoints = (int)m_ChipOffset.Value;
                length = (int)m_IqChips.Value;
                // Adjust the value to make sure that calculation will not exceed the Trace range.
                offsetChipPoints = System.Math.Max(0, System.Math.Min(offsetChipPoints, iqTraceLengthAtOneSampleRate - 1));
                length = System.Math.Min(length, iqTraceLengthAtOneSampleRate - offsetChipPoints);
            }

            // Resize the Interpolated Trace size according to the calculated length. 
            int numOfPointForTracing = length * 2;
            // This size is only the final one in the non-interpolated branch. InterpolatedTrace
            // resizes the buffer again itself.
            iqTraceInterpolated.Resize(numOfPointForTracing);

            if ((OnOffValue)m_Interpolation.Value == OnOffValue.On)
            {
                InterpolatedTrace( iqTrace, offsetChipPoints, length, iqTraceInterpolated);
            }
            else
            {
                // No interpolation of the points.
                for (int j = offsetChipPoints; j < offsetChipPoints + length; j++)
                {
                    iqTraceInterpolated[(j - offsetChipPoints) * 2] = iqTrace[j * 2];
                    iqTraceInterpolated[(j - offsetChipPoints) * 2 + 1] = iqTrace[j * 2 + 1];
                }
            }

            // The rotation runs after extraction or interpolation, so the normalisation that
            // follows works on rotated points.
            RotateConstellation(((OnOffValue) m_FortyfiveDegRot.Value) == OnOffValue.On, iqTraceInterpolated);
        }

        /// <summary>
        /// It will take the I/Q Trace under review and put them into another trace with a length set by user
        /// and the available trace length. If interpolation is on, the calculated points will be interpolated 
        /// down to the full sample rate.
        /// </summary>
        /// <param name="iqTrace"></param>
        /// <param name="iqTraceInterpolated"></param>
        private void CalculateFullTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> iqTraceInterpolated)
        {
            int iqTraceLengthAtOneSampleRate = iqTrace.Length / 2;

            // "offsetChipPoints" denotes the starting chip that will be used for calculation.
            int offsetChipPoints = 0;
            // "length" denotes the number of chips from "offsetChipPoints" to be used for calculation.
            int length;
            if ((OnOffValue)m_Interpolation.Value == OnOffValue.On)
            {
                // The full trace starts at chip 0. InterpolatedTrace stops at the end of the
                // interpolated data, so it keeps all 8 * (N - 1) + 1 points.
                length = iqTraceLengthAtOneSampleRate * 8;
            }
            else
            {
                length = iqTraceLengthAtOneSampleRate;
            }

            // Resize the Generated Trace size according to the calculated length. 
            int numOfPointForTracing = length * 2;
            iqTraceInterpolated.Resize(numOfPointForTracing);

            if ((OnOffValue)m_Interpolation.Value == OnOffValue.On)
            {
                InterpolatedTrace(iqTrace, offsetChipPoints, length, iqTraceInterpolated);
            }
            else
            {
                // Without interpolation the trace is copied as is. The buffer was sized above to
                // the same number of floats.
                iqTrace.CopyTo(iqTraceInterpolated);
            }

            RotateConstellation(((OnOffValue)m_FortyfiveDegRot.Value) == OnOffValue.On, iqTraceInterpolated);
        }

        private void InterpolatedTrace(ArraySegmentEx<float> iqTrace, int outputOffsetPoints, int outputLengthPoints, ArraySegmentEx<float> iqTraceInterpolated)
        {
            // "N" is the number of chips under calculation at 1 sample per chip rate.
            // The available trace may be not long enough for the requested length. 
            int N = iqTrace.Length / 2;

            if (N >= 1)
            {
                // "calculationLength" denotes the length of interpolated trace for calculation. its length will be
                // equal or longer than the requested length. 
                int calculationLength = (8 * (N - 1)) + 1;

                // This resize replaces the size the caller set. The buffer always holds the whole
                // interpolated trace first and is cut down afterwards.
                iqTraceInterpolated.Resize(2 * calculationLength);

                for (int i = 0; i < calculationLength; i++)
                {
                    double accumulativeIOutputValue = 0.0;
                    double accumulativeQOutputValue = 0.0;
                    // "currentWorkingPoint" denotes the sample number of currently being worked at 1 sample/chip.
                    int currentWorkingPoint = i / 8;
                    // "interpolationOffset" denotes the impulse filter's offset number used for interpolation.
                    int interpolationOffset = i - (currentWorkingPoint * 8);

                    int start;
                    int end;
                    // Near the start, the window is clipped so currentWorkingPoint + j never goes
                    // below chip 0. Near the end, it is clipped so it never passes chip N - 1. For
                    // N = 100 and chip 96, the taps run from -5 to 3.
                    if (currentWorkingPoint < 5)
                    {
                        start = -currentWorkingPoint;
                        end = 6;
                    }
                    else if (currentWorkingPoint > (N - 6 - 1))
                    {
                        start = -5;
                        end = N - currentWorkingPoint - 1;
                    }
                    else
                    {
                        start = -5;
                        end = 6;
                    }

                    for (int j = start; j <= end; j++)
                    {
                        // Each output point is a weighted sum of up to 12 neighbouring chips, taps
                        // j = -5..6. The filter index steps by 8 per chip and is centred by
                        // numOfSingleSideImpulseData. For example, i = 83 gives chip 10, phase 3,
                        // and taps at 3 - 8j + numOfSingleSideImpulseData.
                        double impulseValue = m_ImpulseResponse[interpolationOffset - j * 8 + numOfSingleSideImpulseData];
                        float outputIValue = iqTrace[(currentWorkingPoint + j) * 2];
                        float outputQValue = iqTrace[(currentWorkingPoint + j) * 2 + 1];
                        accumulativeIOutputValue += outputIValue * impulseValue;
                        accumulativeQOutputValue += outputQValue * impulseValue;
                    }
                    iqTraceInterpolated[i * 2] = (float)accumulativeIOutputValue;
                    iqTraceInterpolated[i * 2 + 1] = (float)accumulativeQOutputValue;
                }

                // This method will return the trace with a length that is set by user and available trace length. 
                int pointsForTracing = calculationLength;
                if (outputOffsetPoints >= 0)
                {
                    pointsForTracing = 0;
                    // The shift is in place. The source index j is never behind the destination
                    // index, so moving forward never overwrites a point before it is read.
                    for (int j = outputOffsetPoints; j < outputOffsetPoints + outputLengthPoints && j < calculationLength; j++)
                    {
                        iqTraceInterpolated[(j - outputOffsetPoints) * 2] = iqTraceInterpolated[j * 2];
                        iqTraceInterpolated[(j - outputOffsetPoints) * 2 + 1] = iqTraceInterpolated[j * 2 + 1];
                        pointsForTracing++;
                    }
                }

                iqTraceInterpolated.Resize(2 * pointsForTracing);
            }
            else
            {
                // With no chips there is nothing to filter, so the output is emptied and not
                // indexed.
                iqTraceInterpolated.Resize(0);
            }
        }

        /// <summary>
        /// This function will calculate the impulse response of the interpolation filter.
        /// </summary>
        private double[] GetImpulseResponse()
        {
            // "stepSize" gives 8 points per unit, starting at -6.
            double stepSize = 1.0/8.0;
            // The filter is sampled at 8 points per unit from -6 upward, that is, sinc(i / 8 - 6)
            // with roll-off m_Alpha. The step is added repeatedly, so later points carry
            // accumulated rounding.
            double currentValue = -6.0;
            for (int i = 0; i < numOfImpulseData; i++)
            {
                ret[i] = MathUtilities.sinc(currentValue, m_Alpha.Value);
                currentValue += stepSize;
            }
            return ret;
        }
    }
}
