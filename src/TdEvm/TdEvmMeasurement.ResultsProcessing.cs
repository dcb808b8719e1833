/*
 * Publishes the results of the analysis object m_macMeas as list and scalar parameters after each
 * acquisition. OnReady resets every running average to a sentinel while the average counter is
 * zero. OnProcessResults holds m_lock and works only once an acquisition has completed. It first
 * pushes the current settings into m_macMeas and reprocesses if that was requested; after a fresh
 * acquisition it also adjusts RF burst relative triggering, updates status bits and averages
 * passing results. It then copies every trace and scalar out through the Put helpers, which turn
 * int, bool, float or double arrays into double lists and keep missing values marked as negative
 * infinity. The averaged and integer scalars are packed into response1Array by the fixed index
 * layout listed in CreateResultsListParameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Graph;
using Agilent.Common.MemoryManager;
using BriroDor.Graph.DrawEngine;
using BriroDor.GpsaTypes;
using BriroDor.MAC;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Measurements.Misc;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Vsa.Assets;
using Keysight.SA.Data;
using Tm = Agilent.Tm;
namespace BriroDor.Measurements.TdEvm
{
    /// <summary> This is the measurement object </summary>
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IIQCaptureMeasurement
    {
        /// <summary>
        /// Runs only while the average counter is zero, so a new averaging sequence starts from
        /// sentinels and an ongoing one keeps its running values. Doubles start at negative
        /// infinity. Integers start at Int32.MinValue, which CreateResultsListParameters maps to
        /// negative infinity, so a result that has not yet been averaged reads as missing.
        /// </summary>
        protected override void OnReady()
        {
            // Set scalar results to initial values 
            if (_averageCounter.Value == 0)
            {
                // temporary averaging values
                m_tmpRhoAvg = Double.NegativeInfinity;
                m_tmpRhoMax = Double.NegativeInfinity;
                m_tmpRmsEvmAvg = Double.NegativeInfinity;
                m_tmpRmsEvmMax = Double.NegativeInfinity;
                m_tmpPeakEvmAvg = Double.NegativeInfinity;
                m_tmpPeakEvmMax = Double.NegativeInfinity;
                m_tmpMagErrorAvg = Double.NegativeInfinity;
                m_tmpMagErrorMax = Double.NegativeInfinity;
                m_tmpPeakMagErrorAvg = Double.NegativeInfinity;
                m_tmpPeakMagErrorMax = Double.NegativeInfinity;
                m_tmpPhaseErrorAvg = Double.NegativeInfinity;
                m_tmpPhaseErrorMax = Double.NegativeInfinity;
                m_tmpPeakPhaseErrorAvg = Double.NegativeInfinity;
                m_tmpPeakPhaseErrorMax = Double.NegativeInfinity;
                m_tmpPeakCdeAvg = Double.NegativeInfinity;
                m_tmpPeakCdeMax = Double.NegativeInfinity;
                m_tmpPeakActiveCdeAvg = Double.NegativeInfinity;
                m_tmpPeakActiveCdeMax = Double.NegativeInfinity;
                m_tmpFreqErrorAvg = Double.NegativeInfinity;
                m_tmpFreqErrorMax = Double.NegativeInfinity;
                m_tmpIqOffsetAvg = Double.NegativeInfinity;
                m_tmpIqOffsetMax = Double.NegativeInfinity;
                m_tmpQuadErrorAvg = Double.NegativeInfinity;
                m_tmpQuadErrorMax = Double.NegativeInfinity;
                m_tmpGainImbalanceAvg = Double.NegativeInfinity;
                m_tmpGainImbalanceMax = Double.NegativeInfinity;
                m_tmpTimeOffsetAvg = Double.NegativeInfinity;
                m_tmpTimeOffsetMax = Double.NegativeInfinity;
                // Integers have no infinity, so the code-position temporaries use Int32.MinValue
                // as their "no value yet" sentinel.
                m_tmpPeakCdePosCodeLength = Int32.MinValue;
                m_tmpPeakCdePosCodeIndex = Int32.MinValue;
                m_tmpPeakActiveCdePosCodeLength = Int32.MinValue;
                m_tmpPeakActiveCdePosCodeIndex = Int32.MinValue;

                // averaging values
                m_rhoAvg.Value = Double.NegativeInfinity;
                m_rhoMax.Value = Double.NegativeInfinity;
                m_rmsEvmAvg.Value = Double.NegativeInfinity;
                m_rmsEvmMax.Value = Double.NegativeInfinity;
                m_peakEvmAvg.Value = Double.NegativeInfinity;
                m_peakEvmMax.Value = Double.NegativeInfinity;
                m_magErrorAvg.Value = Double.NegativeInfinity;
                m_magErrorMax.Value = Double.NegativeInfinity;
                m_peakMagErrorAvg.Value = Double.NegativeInfinity;
                m_peakMagErrorMax.Value = Double.NegativeInfinity;
                m_phaseErrorAvg.Value = Double.NegativeInfinity;
                m_phaseErrorMax.Value = Double.NegativeInfinity;
                m_peakPhaseErrorAvg.Value = Double.NegativeInfinity;
                m_peakPhaseErrorMax.Value = Double.NegativeInfinity;
                m_peakCdeAvg.Value = Double.NegativeInfinity;
                m_peakCdeMax.Value = Double.NegativeInfinity;
                m_peakActiveCdeAvg.Value = Double.NegativeInfinity;
                m_peakActiveCdeMax.Value = Double.NegativeInfinity;
                m_freqErrorAvg.Value = Double.NegativeInfinity;
                m_freqErrorMax.Value = Double.NegativeInfinity;
                m_iqOffsetAvg.Value = Double.NegativeInfinity;
                m_iqOffsetMax.Value = Double.NegativeInfinity;
                m_quadErrorAvg.Value = Double.NegativeInfinity;
                m_quadErrorMax.Value = Double.NegativeInfinity;
                m_gainImbalanceAvg.Value = Double.NegativeInfinity;
                m_gainImbalanceMax.Value = Double.NegativeInfinity;
                m_timeOffsetAvg.Value = Double.NegativeInfinity;
                m_timeOffsetMax.Value = Double.NegativeInfinity;
                // The published integer positions use the same Int32.MinValue sentinel, which
                // CreateResultsListParameters checks at indexes 28 to 31.
                m_peakCdePosCodeLength.Value = Int32.MinValue;
                m_peakCdePosCodeIndex.Value = Int32.MinValue;
                m_peakActiveCdePosCodeLength.Value = Int32.MinValue;
                m_peakActiveCdePosCodeIndex.Value = Int32.MinValue;
            }
        }

        /// <summary>
        /// Order matters here. Reprocessing comes first so that everything published reflects the
        /// current settings. Status bits are set before averaging, and list and scalar publishing
        /// follows. _dirtyMarker is cleared after the lock is released, even when no acquisition
        /// has completed yet.
        /// </summary>
        protected override void OnProcessResults()
        {
            // m_acqCompleted, m_needReprocess and m_justDidAcq are read and cleared only inside
            // this lock, so each flag is consumed by exactly one pass.
            lock (m_lock)
            {
                if (m_acqCompleted)
                {
                    // Every setting is copied into m_macMeas before ReprocessResults so the new
                    // analysis uses the present values. The flag is cleared afterwards, so one
                    // request causes exactly one reprocess.
                    if (m_needReprocess)
                    {
                        m_macMeas.AnalysisSubFrame = m_analysisSubframe.Value;
                        // The timeslot setting is not passed straight through; it goes through
                        // ConvertTimeSlot first.
                        m_macMeas.TdTimeSlot = ConvertTimeSlot(m_analysisTimeslot.Value);
                        m_macMeas.Normalize = m_normalize.Value;
                        m_macMeas.Interpolation = m_interpolation.Value;
                        m_macMeas.IQPointsOffset = m_chipOffset.Value;
                        m_macMeas.IQPoints = m_iqChips.Value;
                        m_macMeas.IQRotation = m_fortyfiveDegRot.Value;
                        m_macMeas.IQBackTrace = m_fullVector.Value;
                        m_macMeas.SpreadCodeLen = m_spreadCodeLength.Value;
                        m_macMeas.CodeChannel = m_codeChannel.Value;

                        m_macMeas.ReprocessResults();
                        m_needReprocess = false;
                    }

                    // Clearing m_justDidAcq first means a later pass without a new acquisition,
                    // such as a settings-only reprocess, republishes results without averaging the
                    // same data twice.
                    if (m_justDidAcq)
                    {
                        m_justDidAcq = false;
                        //If Start from RF burst, looking for RF burst
                        AdjustRfBurstRel();

                        if (m_triggerRefErrorFlag)
                        {
                            // Removing any existing TimingError entry before Add makes the "No
                            // Trigger Ref" message replace whatever message the analysis attached
                            // to that bit.
                            if (m_macMeas.StatusBits.ContainsKey(Types.StatusQuestionableIntegritySignal.TimingError))
                            {
                                m_macMeas.StatusBits.Remove(Types.StatusQuestionableIntegritySignal.TimingError);
                            }

                            m_macMeas.StatusBits.Add(Types.StatusQuestionableIntegritySignal.TimingError, "No Trigger Ref");
                        }

                        // Runs after the trigger-reference entry is added, so that message is
                        // included in the status bits handed on.
                        _statusBitsManager.SetStatusBitsWithCustomMessage(m_macMeas.StatusBits);

                        // Only acquisitions that the analysis marks as passing feed the averages;
                        // a failing one leaves the running averages unchanged but its traces are
                        // still published below.
                        if (m_macMeas.PassFail)
                        {
                            Average();
                        }
                    }

                    // These three run on every pass after a completed acquisition, including
                    // settings-only reprocesses. Pass/fail and auto-scaling therefore always see
                    // the freshly written lists.
                    CreateResultsListParameters();
                    PassFail();
                    DoFireAutoScalingEvent();
                }
            }

            // Cleared outside the lock and even when no acquisition has completed, so the marker
            // does not stay set while waiting for data.
            _dirtyMarker.Value = false;
        }

        /// <summary>
        /// Copies each trace and scalar from m_macMeas into its parameter. Helpers that take an
        /// ArraySegmentEx resize the given segment in place. Helpers that take a ref double[]
        /// replace the cached array only when the length changes, so the field keeps the buffer for
        /// the next pass.
        /// </summary>
        private void CreateResultsListParameters()
        {
            //IQ in Raw
            m_iqTraceVector.Value = ListValueUtil.CopyAndGetSAListValue(m_macMeas.IqRawData, m_IqRawDataArray);

            // The filtered subframe is a float segment, widened into the double segment
            // m_FilteredSubFrameArray; negative infinity is kept.
            PutDoubleResultToListArrayManager(m_filterdSubframeVector, m_FilteredSubFrameArray, m_macMeas.CalculatedFilteredSubFrameV);

            PutFloatResultToComplexListArrayManager(m_unnormalizedIqPolarVector, m_UnnormalizedIQPolarArray, m_macMeas.CalculatedUnnormalizedITraceV, m_macMeas.CalculatedUnnormalizedQTraceV);

            PutFloatResultToComplexListArrayManager(m_normalizedIqPolarVector, m_NormalizedIQPolarArray, m_macMeas.CalculatedNormalizedITraceV, m_macMeas.CalculatedNormalizedQTraceV);

            PutDoubleResultToListArrayManager(m_capturedRf, m_CapturedRFArray, m_macMeas.CalculatedIQDataMagSqrLogV);

            // Passing the field by ref lets the helper swap in a new array when the length changes
            // and keep it for later calls.
            PutDoubleResultToList(m_totalPowerVector, ref soaTotalPwrArray, m_macMeas.CalculatedTotalPwrV);

            PutDoubleResultToList(m_midamblePowerVector, ref soaMidPwrArray, m_macMeas.CalculatedMidPwrV);

            PutDoubleResultToList(m_dataPower2Vector, ref soaDataRPwrArray, m_macMeas.CalculatedRHDatPwrV);

            PutDoubleResultToList(m_dataPower1Vector, ref soaDataLPwrArray, m_macMeas.CalculatedLHDatPwrV);

            PutDoubleResultToList(m_timeOffsetVector, ref soaTimingArray, m_macMeas.CalculatedTimeOffsetV);

            // Active slot flags arrive as integers and are published as doubles; an Int32.MinValue
            // entry becomes negative infinity.
            PutIntResultToList(m_timeSlotActiveFlagVector, ref soaSlotActiveFlagArray, m_macMeas.CalculatedActiveSlotFlagV);

            // Table 
            PutDoubleResultToListArrayManager(m_magErrorVector, m_MagErrorTraceDouble, m_macMeas.GlobalMagnitudeErrorV);

            // Like the magnitude error above, the phase error and EVM traces are float segments
            // widened into reusable double segments.
            PutDoubleResultToListArrayManager(m_phaseErrorVector, m_PhaseErrorTraceDouble, m_macMeas.GlobalPhaseErrorV);

            PutDoubleResultToListArrayManager(m_evmVector, m_EvmTraceDouble, m_macMeas.GlobalEVMV);

            PutDoubleResultToListArrayManager(m_iPolarVector, m_IPolarTraceArray, m_macMeas.CalculatedITrace);

            PutDoubleResultToListArrayManager(m_qPolarVector, m_QPolarTraceArray, m_macMeas.CalculatedQTrace);

            // Set to data length 0 and clear if vector traces are not turned on
            if (m_fullVector.Value)
            {
                PutDoubleResultToListArrayManager(m_iFullPolarVector, m_IFullPolarTraceArray, m_macMeas.CalculatedIFullTrace);

                PutDoubleResultToListArrayManager(m_qFullPolarVector, m_QFullPolarTraceArray, m_macMeas.CalculatedQFullTrace);
            }
            else
            {
                // With full vectors off, both lists are set to length zero rather than left
                // holding traces from an earlier pass.
                m_iFullPolarVector.Value = new SAListValue<double>(new double[0]);
                m_qFullPolarVector.Value = new SAListValue<double>(new double[0]);
            }

            // Put doubles into calculatedDispCdpArray and then assign
            PutDoubleResultToList(m_displayCdpVector, ref calculatedDispCdpArray, m_macMeas.CalculatedDispCDP);


            // Put bools into calculatedDispActFlagArray and then assign
            PutBoolResultToList(m_displayCdActiveFlagVector, ref calculatedDispActFlagArray, m_macMeas.CalculatedDispActFlag);


            // Put ints into calculatedCodeBarWidthArray and then assign
            PutIntResultToList(m_displayCdpBarWidthVector, ref calculatedCodeBarWidthArray, m_macMeas.CalculatedCodeBarWidth);

            //Code Domain
            PutIntResultToList(m_channelListCodeLevelVector, ref m_ChannelListCodeLevelArray, m_macMeas.CalculatedChannelListCodeLevelV);

            // The code index list uses the same int conversion, so Int32.MinValue entries read as
            // negative infinity.
            PutIntResultToList(m_channelListCodeIndexVector, ref m_ChannelListCodeIndexArray, m_macMeas.CalculatedChannelListCodeIndexV);

            PutDoubleResultToList(m_channelListCdpInDbmVector, ref m_ChannelListCdpInDbmArray, m_macMeas.CalculatedChannelListCdpInDbmV);

            PutDoubleResultToList(m_channelListCdpInDbVector, ref m_ChannelListCdpInDbArray, m_macMeas.CalculatedChannelListCdpInDbV);

            PutDoubleResultToList(m_channelListCdeInDbVector, ref m_ChannelListCdeInDbArray, m_macMeas.CalculatedChannelListCdeInDbV);


            // The midamble shift is a double array, copied element by element into the cached
            // buffer.
            PutDoubleResultToList(m_cdpMidambleShiftVector, ref m_MidambleShiftArray, m_macMeas.CalculatedMidambleShift);

            // Phase shifts arrive as floats and are widened to doubles; NaN entries stay NaN.
            PutFloatResultToList(m_phaseShiftVector, ref m_phaseShiftArray, m_macMeas.PhaseShiftV);

            PutFloatResultToList(m_channelPhaseShiftVector, ref m_ChannelListPhaseShiftArray, m_macMeas.CalculatedPhaseShiftV);

            //Results
            m_cdpInDbm.Value = m_macMeas.CalculatedCdpIndBm;
            // These scalars are copied as they are; the integer ones among them are checked for
            // Int32.MinValue when response1Array is filled.
            m_cdpInDb.Value = m_macMeas.CalculatedCdpIndB;
            m_cdeInDbm.Value = m_macMeas.CalculatedCdeIndBm;
            m_cdeInDb.Value = m_macMeas.CalculatedCdeIndB;
            // This count may be Int32.MinValue, which is turned into negative infinity at index
            // 32.
            m_numberOfActiveChannels.Value = m_macMeas.CalculatedNumOfActiveChannel;
            m_totalDataPower.Value = m_macMeas.CalculatedTotalPower;
            m_peakActiveCde.Value = m_macMeas.CalculatedValueOfPeakActiveCDE;
            m_lengthPeakActiveCde.Value = m_macMeas.CalculatedLevelOfPeakActiveCDE;
            m_noPeakActiveCde.Value = m_macMeas.CalculatedNoOfPeakActiveCDE;
            m_peakCde.Value = m_macMeas.CalculatedValueOfPeakCDE;
            m_lengthPeakCde.Value = m_macMeas.CalculatedLevelOfPeakCDE;
            m_noPeakCde.Value = m_macMeas.CalculatedNoOfPeakCDE;
            m_noUser.Value = m_macMeas.CalculatedNumUser;
            /* Here is the possible scalar results:
                [0] = Rho Average
                [1] = Rho Max
                [2] = RMS EVM Average
                [3] = RMS EVM Max
                [4] = Peak EVM Average
                [5] = Peak EVM Max
                [6] = Magnitude Error Average
                [7] = Magnitude Error Max
                [8] = Peak Magnitude Error Average
                [9] = Peak Magnitude Error Max
                [10] = Phase Error Average
                [11] = Phase Error Max
                [12] = Peak Phase Error Average
                [13] = Peak Phase Error Max
                [14] = Peak CDE Average
                [15] = Peak CDE Max
                [16] = Peak Active CDE Average
                [17] = Peak Active CDE Max
                [18] = Freq Error Avg
                [19] = Freq Error Max
                [20] = I/Q Offset Avg
                [21] = I/Q Offset Max
                [22] = Quad Error Avg
                [23] = Quad Error Max
                [24] = Gain Imbalance Avg
                [25] = Gain Imbalance Max
                [26] = Time Offset Avg
                [27] = Time Offset Max
                [28] = Peak CDE Pos Code Length
                [29] = Peak CDE Pos Code Index
                [30] = Peak Active CDE Pos Code Length
                [31] = Peak Active CDE Pos Code Index
                [32] = Number of Active Channels
                [33] = Total Data Power
                [34] = two nums removed
                [35] = CDP in dBm
                [36] = CDP in dB
                [37] = CDE in dBm
                [38] = CDE in dB
                [39] = Peak Active CDE
                [40] = Length of Peak Active CDE
                [41] = Num of Peak Active CDE 
                [42] = Peak CDE 
                [43] = Length of Peak CDE 
                [44] = Num of Peak CDE 
                [45] = Num Users
            * */

            m_acturalAcqPoints.Value = m_macMeas.ActualAcquisitionPoints;
            // The actual acquisition time, sample interval and IF bandwidth are taken from the
            // analysis after processing. They are not packed into response1Array.
            m_acturalAcqTime.Value = m_macMeas.ActualAcqTime;
            m_acturalSampleInterval.Value = m_macMeas.SampleInterval;
            m_acturalIfbw.Value = m_macMeas.ActualIFBw;

            // Indexes 0 to 27 copy the averaged doubles unchanged, so a value still at its OnReady
            // sentinel of negative infinity is published as such.
            response1Array[0] = m_rhoAvg.Value;
            response1Array[1] = m_rhoMax.Value;
            response1Array[2] = m_rmsEvmAvg.Value;
            response1Array[3] = m_rmsEvmMax.Value;
            response1Array[4] = m_peakEvmAvg.Value;
            response1Array[5] = m_peakEvmMax.Value;
            response1Array[6] = m_magErrorAvg.Value;
            response1Array[7] = m_magErrorMax.Value;
            response1Array[8] = m_peakMagErrorAvg.Value;
            response1Array[9] = m_peakMagErrorMax.Value;
            response1Array[10] = m_phaseErrorAvg.Value;
            response1Array[11] = m_phaseErrorMax.Value;
            response1Array[12] = m_peakPhaseErrorAvg.Value;
            response1Array[13] = m_peakPhaseErrorMax.Value;
            response1Array[14] = m_peakCdeAvg.Value;
            response1Array[15] = m_peakCdeMax.Value;
            response1Array[16] = m_peakActiveCdeAvg.Value;
            response1Array[17] = m_peakActiveCdeMax.Value;
            response1Array[18] = m_freqErrorAvg.Value;
            response1Array[19] = m_freqErrorMax.Value;
            response1Array[20] = m_iqOffsetAvg.Value;
            response1Array[21] = m_iqOffsetMax.Value;
            response1Array[22] = m_quadErrorAvg.Value;
            response1Array[23] = m_quadErrorMax.Value;
            response1Array[24] = m_gainImbalanceAvg.Value;
            response1Array[25] = m_gainImbalanceMax.Value;
            response1Array[26] = m_timeOffsetAvg.Value;
            response1Array[27] = m_timeOffsetMax.Value;
            // Each integer result goes through the same test: Int32.MinValue becomes negative
            // infinity, and any other value is widened exactly. For example, a code length of 16
            // becomes 16.0.
            if (m_peakCdePosCodeLength.Value == Int32.MinValue)
            {
                //-inf is the marker that instructs the scpi api to interpret this value as NaN
                response1Array[28] = Double.NegativeInfinity;
            }
            else
            {
                // Only reached when a real position has been averaged, so the integer is stored as
                // an ordinary double.
                response1Array[28] = m_peakCdePosCodeLength.Value;
            }
            if (m_peakCdePosCodeIndex.Value == Int32.MinValue)
            {
                response1Array[29] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[29] = m_peakCdePosCodeIndex.Value;
            }
            if (m_peakActiveCdePosCodeLength.Value == Int32.MinValue)
            {
                response1Array[30] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[30] = m_peakActiveCdePosCodeLength.Value;
            }
            if (m_peakActiveCdePosCodeIndex.Value == Int32.MinValue)
            {
                response1Array[31] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[31] = m_peakActiveCdePosCodeIndex.Value;
            }
            // The active channel count follows the same sentinel rule as the code positions above
            // it.
            if (m_numberOfActiveChannels.Value == Int32.MinValue)
            {
                response1Array[32] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[32] = m_numberOfActiveChannels.Value;
            }
            // Total data power is a double and is copied unchanged; index 34 is not assigned in
            // this method.
            response1Array[33] = m_totalDataPower.Value;
            response1Array[35] = m_cdpInDbm.Value;
            response1Array[36] = m_cdpInDb.Value;
            response1Array[37] = m_cdeInDbm.Value;
            response1Array[38] = m_cdeInDb.Value;
            response1Array[39] = m_peakActiveCde.Value;
            // Length, count and user number fields at indexes 40, 41, 43, 44 and 45 use the
            // Int32.MinValue rule. The peak values at 39 and 42 are doubles and are copied
            // directly.
            if (m_lengthPeakActiveCde.Value == Int32.MinValue)
            {
                response1Array[40] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[40] = m_lengthPeakActiveCde.Value;
            }
            if (m_noPeakActiveCde.Value == Int32.MinValue)
            {
                response1Array[41] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[41] = m_noPeakActiveCde.Value;
            }
            response1Array[42] = m_peakCde.Value;
            if (m_lengthPeakCde.Value == Int32.MinValue)
            {
                response1Array[43] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[43] = m_lengthPeakCde.Value;
            }
            if (m_noPeakCde.Value == Int32.MinValue)
            {
                response1Array[44] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[44] = m_noPeakCde.Value;
            }
            if (m_noUser.Value == Int32.MinValue)
            {
                response1Array[45] = Double.NegativeInfinity;
            }
            else
            {
                response1Array[45] = m_noUser.Value;
            }
            // The whole scalar set is published as one list built from response1Array, in the
            // index order shown above.
            m_scalarResults.Value = new SAListValue<double>(response1Array);

            // Parameter Flags results (not list results)
            PutIntResultToList(m_codeLengthVector, ref m_CodeLengthArray, m_macMeas.CalculatedCodeLength);

            // Active channel flags become 1.0 for active and 0.0 for inactive.
            PutBoolResultToList(m_channelActiveFlagVector, ref m_ChannelActiveFlagArray, m_macMeas.CalculatedActiveCdFlag);

            // Unnormalized CDP
            PutDoubleResultToList(m_unnormalizedCdpVector, ref m_UnnormalizedCDPArray, m_macMeas.CalculatedUnnormalizeCDP);

            // Normalized CDP
            PutDoubleResultToList(m_normalizedCdpVector, ref m_NormalizedCDPArray, m_macMeas.CalculatedNormalizeCDP);

            // Normalized CDE
            PutDoubleResultToList(m_normalizedCDEVector, ref m_NormalizedCDEArray, m_macMeas.CalculatedNormalizeCDE);
        }

        /// <summary>
        /// A null source publishes an empty list and replaces the cached array with an empty one.
        /// Otherwise the cached array is reused when its length matches and reallocated when it
        /// does not. Each Int32.MinValue entry becomes negative infinity, so {4, Int32.MinValue} is
        /// published as {4.0, negative infinity}.
        /// </summary>
        private void PutIntResultToList(SAListParameter<double> list, ref double[] doubleArray, int[] intArray)
        {
            if (intArray == null)
            {
                doubleArray = new double[0];
                list.Value = new SAListValue<double>(doubleArray);
                return;
            }

            // A length check rather than a capacity check is needed because the whole array is
            // published, so it must match the source exactly.
            if ((null == doubleArray) || (doubleArray.Length != intArray.Length))
            {
                doubleArray = new double[intArray.Length];
            }

            for (int i = 0; i < intArray.Length; ++i)
            {
                if (intArray[i] == Int32.MinValue)
                {
                    doubleArray[i] = Double.NegativeInfinity;
                }
                else
                {
                    doubleArray[i] = intArray[i];
                }
            }

            list.Value = new SAListValue<double>(doubleArray);
        }

        /// <summary>
        /// Booleans map to 1.0 and 0.0; for example {true, false, true} is published as {1.0, 0.0,
        /// 1.0}. Null input publishes an empty list, and a cached array of the right length is
        /// reused.
        /// </summary>
        private void PutBoolResultToList(SAListParameter<double> list, ref double[] doubleArray, bool[] boolArray)
        {
            if (boolArray == null)
            {
                doubleArray = new double[0];
                list.Value = new SAListValue<double>(doubleArray);
                return;
            }

            if ((null == doubleArray) || (doubleArray.Length != boolArray.Length))
            {
                doubleArray = new double[boolArray.Length];
            }

            for (int i = 0; i < boolArray.Length; ++i)
            {
                if (boolArray[i])
                {
                    doubleArray[i] = 1.0;
                }
                else
                {
                    doubleArray[i] = 0.0;
                }
            }

            list.Value = new SAListValue<double>(doubleArray);
        }

        /// <summary>
        /// Floats are widened to doubles and NaN is carried through as NaN. Widening exposes float
        /// precision; for example 0.1f becomes about 0.100000001490116. Null input publishes an
        /// empty list.
        /// </summary>
        private void PutFloatResultToList(SAListParameter<double> list, ref double[] doubleArray, float[] floatSrcArray)
        {
            if (floatSrcArray == null)
            {
                doubleArray = new double[0];
                list.Value = new SAListValue<double>(doubleArray);
                return;
            }

            if ((null == doubleArray) || (doubleArray.Length != floatSrcArray.Length))
            {
                doubleArray = new double[floatSrcArray.Length];
            }

            for (int x = 0; x < floatSrcArray.Length; ++x)
            {
                if (Single.IsNaN(floatSrcArray[x]))
                {
                    doubleArray[x] = Double.NaN;
                }
                else
                {
                    doubleArray[x] = floatSrcArray[x];
                }        
            }

            list.Value = new SAListValue<double>(doubleArray);
        }

        /// <summary>
        /// Copies element by element into the cached buffer rather than publishing the source array
        /// itself, so the list holds this class's own array. Null input publishes an empty list.
        /// </summary>
        private void PutDoubleResultToList(SAListParameter<double> list, ref double[] doubleArray, double[] doubleSrcArray)
        {
            if (doubleSrcArray == null)
            {
                doubleArray = new double[0];
                list.Value = new SAListValue<double>(doubleArray);
                return;
            }
            if ((null == doubleArray) || (doubleArray.Length != doubleSrcArray.Length))
            {
                doubleArray = new double[doubleSrcArray.Length];
            }
            for (int x = 0; x < doubleSrcArray.Length; ++x)
            {
                doubleArray[x] = doubleSrcArray[x];
            }
            list.Value = new SAListValue<double>(doubleArray);
        }

        // Cannot have a ref to an array segment, so the segment passed in is resized
        // to match the source size before it is filled.
        private void PutFloatResultToComplexListArrayManager(SAListParameter<double> list, ArraySegmentEx<double> doubleArray, Agilent.Common.MemoryManager.ArraySegmentEx<float> floatSrcIArray, Agilent.Common.MemoryManager.ArraySegmentEx<float> floatSrcQArray)
        {
            int minArrayLength;
            if (floatSrcIArray.Length <= floatSrcQArray.Length)
            {
                minArrayLength = floatSrcIArray.Length;
            }
            else
            {
                minArrayLength = floatSrcQArray.Length;
            }

            doubleArray.Resize(minArrayLength * 2);

            for (int x = 0; x < minArrayLength; ++x)
            {
                // Negative infinity is mapped explicitly so missing points stay marked; every
                // other value is widened from float.
                if (floatSrcIArray[x] == Single.NegativeInfinity) 
                {
                     doubleArray[2 * x] = Double.NegativeInfinity;
                }
                else
                {
                     doubleArray[2 * x] = floatSrcIArray[x];
                }

                if (floatSrcQArray[x] == Single.NegativeInfinity)      
                {
                     doubleArray[2 * x + 1] = Double.NegativeInfinity;
                }
                else
                {
                     doubleArray[2 * x + 1] = floatSrcQArray[x];
                }
            }
            // The list is built from the resized segment, so its length is twice the pair count.
            list.Value = ListValueUtil.GetSAListValue(doubleArray);
        }

        /// <summary>
        /// Resizes the reusable segment to the source length and widens each float to double,
        /// keeping negative infinity as negative infinity. An empty source gives an empty list.
        /// </summary>
        private void PutDoubleResultToListArrayManager(SAListParameter<double> list, ArraySegmentEx<double> doubleArray, ArraySegmentEx<float> floatArray)
        {
            doubleArray.Resize(floatArray.Length);
            for (int x = 0; x < floatArray.Length; ++x)
            {
                if (floatArray[x] == Single.NegativeInfinity) 
                {
                    doubleArray[x] = Double.NegativeInfinity;
                }
                else
                {
                    doubleArray[x] = floatArray[x];
                }
            }
            list.Value = ListValueUtil.GetSAListValue(doubleArray);
        }

        /// <summary>
        /// Acts only when the trigger source is RF burst relative and the platform database reports
        /// that this trigger is not available. In that case the captured raw I/Q is handed to
        /// TriggerUtils so the burst can be found in software.
        /// </summary>
        private void AdjustRfBurstRel()
        {
            if (TriggerUtils.IsRfBurstRel(DataDictionary))
            {
                // The platform database is taken from the data dictionary as a Hashtable. Its
                // "RFBurst Trigger Rel Available" entry is unboxed to bool on the next line.
                Hashtable platformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;
                if ((bool)platformDatabase["RFBurst Trigger Rel Available"] == false)
                {
                    // get points for peak search
                    int numberOfPoints = (int)(m_macMeas.SampleRate * PEAK_SEARCH_PERIOD_IN_SEC);
                    // The point count is the sample rate multiplied by PEAK_SEARCH_PERIOD_IN_SEC,
                    // truncated to an integer. For example, at 10,000,000 samples per second a
                    // period of 0.001 s gives 10,000 points to search in IqRawData.
                    TriggerUtils.AdjustRfBurstRel(m_macMeas, DataDictionary, m_macMeas.IqRawData, numberOfPoints, true);
                }
            }
        }
    }
}
