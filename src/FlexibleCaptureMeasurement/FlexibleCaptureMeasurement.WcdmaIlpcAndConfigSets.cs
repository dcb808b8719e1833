/*
 * Builds and reads back a flexible-capture list sequence, mostly for WCDMA inner-loop power
 * control tests. The ILPC setup splits a requested run of power steps into one or more
 * acquisitions, each with its own peak power, trigger and duration. It also gives every step an
 * expected power, an offset, an interval and a measurement bitmap. The multiple-steps setup writes
 * a uniform ramp of steps into one existing acquisition. Acquisition settings are arrays indexed
 * from zero, while step settings are indexed through ComputeAnalysisStepReference with one-based
 * acquisition and step numbers. Named configuration sets are keyed by radio standard and name, and
 * the result fetch walks the configured acquisition and step counts.
 */
using System;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

using System.Collections.Generic;

using BriroDor.MAC;
using BriroDor.MAC.Sequencer;

using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Instrument = BriroDor.Application.InstrumentBase;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Fills acquisitions from acqStart onward so that stepCount steps of stepSize dB follow
        /// the chosen pattern, either replacing all acquisitions or adding after the existing ones.
        /// m_RestartPendingState is raised at the start and lowered only when the method reaches
        /// its end, so each early return leaves it set.
        /// </summary>
        private void WcdmaILPCSetupCommand(double frequency,	
                                            double peakPower,
                                            int stepCount,
                                            double stepSize,
                                            double stepInterval,
                                            FlexCapEnums.FlexCapILPCPattern pattern,
                                            bool fastPower,
                                            bool append)
        {
            // Floor for the lowest expected power in the split cases; whenever the computed
            // minimum falls below it, -70 is used instead.
            double minPower = -70;
            double expPower = 0;
            // This starting value is always overwritten by the fastPower branch below.
            double transitionTime = 300e-6;
            int acqStart = 0;
            m_RestartPendingState.Value = true;

            if (!m_WcdmaMode.Available)
            {
                string errorMsg = "Radio Standard " + BriroDor.Types.ListSequencerRadioStandard.Wcdma + " not available";
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorMsg);
                return;
            }
            // When appending, steps already held by every existing acquisition count toward the
            // limit. For example, 30 existing steps plus stepCount 20 gives 50, which is compared
            // with MAX_NUM_OF_ANALYSIS_STEPS. Without append, only the new steps count, because
            // the existing acquisitions are replaced.
            int totalAnalysisSteps = 0;
            if (append == true)
            {
                for (int i = 0; i < m_NumberOfAcq.Value; i++)
                {
                    totalAnalysisSteps += m_NumberOfAnalysisSteps[i].Value;
                }
            }
            totalAnalysisSteps += stepCount;
            if (totalAnalysisSteps > FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS)
            {
                string errorMsg = "Total analysis step reaches its limitation";
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, errorMsg);
                return;
            }

            // Clears the power limit checks and lets RF levels be set automatically from each
            // acquisition's peak power, with no peak margin and a 2 dB minimum SNR margin.
            DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Upper Limit State").Value = false;
            DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Lower Limit State").Value = false;
            DataDictionary.SafeGet<IBooleanParameter>("Auto Set RF Levels").Value = true;
            DataDictionary.SafeGet<IEnumParameter>("Auto Set Rf Level Rules").Value = (ListSequencerAutoRfLevelRules)ListSequencerAutoRfLevelRules.PeakPower;
            DataDictionary.SafeGet<IDoubleParameter>("Peak Power Margin").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("Min SNR Margin").Value = 2.0;

            // Fast power mode allows 300 µs for each acquisition's transition, and EVM mode allows
            // 500 µs. The choice feeds both the acquisition duration and the cap on each
            // acquisition's last step interval.
            if (fastPower == true)
            {
                transitionTime = 300e-6;
            }
            else
            {
                transitionTime = 500e-6;
            }

            // Fast mode measures power only. Otherwise each step runs an RMS EVM demodulation,
            // with the digital IF bandwidth set to 5 MHz.
            int measBitMap = (int) BriroDor.Types.ListSequencerMeasBitMap.Power;
            if (fastPower == false)
            {
                measBitMap = (int) BriroDor.Types.ListSequencerMeasBitMap.DemodulationRMSevm;
                DataDictionary.SafeGet<IFrequencyParameter>("Basic IQ Data Digital IF BW").Value = 5e6;
            }
            // Appending starts the new acquisitions right after the current last one; otherwise
            // they start at index 0 and overwrite from the beginning.
            if (append)
            {
                acqStart = m_NumberOfAcq.Value;
            }
            else
            {
                acqStart = 0;
            }
            
            // A swing of up to 45 dB fits one acquisition. For example, peak 24 dBm with 30 steps
            // of 1 dB gives 30 ≤ 45, so all 30 steps share an expected power of 24 - 30 - 2 = -8
            // dBm.
            if (pattern == FlexCapEnums.FlexCapILPCPattern.UP_THEN_DOWN)
            {
                if (stepCount * stepSize <= 45)
                {
                    m_NumberOfAcq.Value = acqStart + 1;
                    m_NumberOfAnalysisSteps[acqStart].Value = stepCount;	
                    m_AcqPeakPower[acqStart].Value = peakPower + 0;
                    expPower = peakPower - stepCount * stepSize - 2;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 1, j + 1); 					
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                }
                else
                {
                    // Wider swings use two acquisitions. The first takes 60% of the steps near the
                    // peak, and the second takes the rest at the minimum power.
                    m_NumberOfAcq.Value = acqStart + 2;
                    // Worked example: peak 24, 60 steps of 1 dB gives minPower -38, which is at
                    // least -70. The first acquisition gets floor(36) = 36 steps and the second
                    // gets 24.
                    minPower = peakPower - stepCount * stepSize - 2;
                    if (minPower >= -70)
                    {
                        m_NumberOfAnalysisSteps[acqStart].Value = (int)Math.Floor(stepCount * 0.6);
                        m_NumberOfAnalysisSteps[acqStart + 1].Value = stepCount - m_NumberOfAnalysisSteps[acqStart].Value;
                    }
                    else
                    {
                        // Below the floor, the first acquisition's share comes from the
                        // peak-to-floor range instead. For example, peak 24 with 100 steps of 1 dB
                        // gives (24 + 70) × 0.6 = 56.4, so the split is 56 and 44 steps.
                        minPower = -70;
                        m_NumberOfAnalysisSteps[acqStart].Value = (int)Math.Floor((peakPower - minPower) * 0.6 / stepSize);
                        m_NumberOfAnalysisSteps[acqStart + 1].Value = stepCount - m_NumberOfAnalysisSteps[acqStart].Value;
                    }
                    m_AcqPeakPower[acqStart].Value = peakPower + 0;
                    // The second acquisition's peak sits 3 dB above the power reached after the
                    // first acquisition's steps. The first acquisition's steps expect 3 dB below
                    // that point. With 36 steps of 1 dB from 24, that gives -9 and -15 dBm.
                    m_AcqPeakPower[acqStart + 1].Value = peakPower - m_NumberOfAnalysisSteps[acqStart].Value * stepSize + 3;
                    expPower = peakPower - m_NumberOfAnalysisSteps[acqStart].Value * stepSize - 3;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 1, j + 1);
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 1].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 2, j + 1);
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                }
            }
            else if (pattern == FlexCapEnums.FlexCapILPCPattern.UP)
            {
                // The up pattern uses the same single-acquisition rule and expected-power formula
                // as up-then-down when the swing is within 45 dB.
                if (stepCount * stepSize <= 45)
                {
                    m_NumberOfAcq.Value = acqStart + 1;
                    m_NumberOfAnalysisSteps[acqStart].Value = stepCount;	
                    m_AcqPeakPower[acqStart].Value = peakPower + 0;
                    expPower = peakPower - stepCount * stepSize - 2;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 1, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                }
                else
                {
                    // Larger up swings use three acquisitions. The first covers a 20 dB band and
                    // the second a 25 dB band, each with a fixed peak power, and the third takes
                    // the remaining steps at the requested peak.
                    m_NumberOfAcq.Value = acqStart + 3;
                    minPower = peakPower - stepCount * stepSize - 2;
                    if (minPower < -70)
                    {
                        minPower = -70;
                    }
                    // The step counts for the bands come from truncating division. With 1 dB steps
                    // that is 20 and 25 steps; with 3 dB steps it is 6 and 8. The third
                    // acquisition gets whatever remains of stepCount.
                    m_NumberOfAnalysisSteps[acqStart].Value = (int)(20 / stepSize);
                    m_NumberOfAnalysisSteps[acqStart + 1].Value = (int)(25 / stepSize);
                    m_NumberOfAnalysisSteps[acqStart + 2].Value = stepCount - m_NumberOfAnalysisSteps[acqStart].Value - m_NumberOfAnalysisSteps[acqStart + 1].Value;
                    m_AcqPeakPower[acqStart].Value = -30;
                    m_AcqPeakPower[acqStart + 1].Value = -2;
                    m_AcqPeakPower[acqStart + 2].Value = peakPower + 0;
                    // Expected powers climb band by band: minPower, then minPower + 17, then
                    // minPower + 42. For example, peak 24 with 60 steps of 1 dB gives -38, -21 and
                    // 4 dBm.
                    expPower = minPower;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 1, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower + 20 - 3;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 1].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 2, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower + 20 + 25 - 3;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 2].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 3, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                }
            }
            else if (pattern == FlexCapEnums.FlexCapILPCPattern.DOWN_THEN_UP)
            {
                // Down-then-up only reaches half its total travel below the peak, so the
                // single-acquisition limit doubles to 90. For example, 80 steps of 1 dB from 24
                // expects 24 - 40 - 2 = -18 dBm.
                if (stepCount * stepSize <= 90)
                {
                    m_NumberOfAcq.Value = acqStart + 1;
                    m_NumberOfAnalysisSteps[acqStart].Value = stepCount;	
                    m_AcqPeakPower[acqStart].Value = peakPower + 0;
                    expPower = peakPower - stepCount * stepSize / 2 - 2;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 1, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                }
                else
                {
                    // Larger runs use five acquisitions. The first two cover the downward half,
                    // split 60/40 as in up-then-down. The last three cover the upward half using
                    // the 20 dB, 25 dB and remainder bands of the up pattern.
                    minPower = peakPower - stepCount * stepSize / 2 - 2;
                    if (minPower >= -70)
                    {
                        m_NumberOfAcq.Value = acqStart + 5;
                        // Worked example: peak 24, 120 steps of 1 dB gives minPower -38. The
                        // counts become floor(36) = 36, floor(60) - 36 = 24, 20, 25 and 120 - 105
                        // = 15.
                        m_NumberOfAnalysisSteps[acqStart].Value = (int)Math.Floor(stepCount * 0.6 / 2);
                        m_NumberOfAnalysisSteps[acqStart + 1].Value = (int)Math.Floor((double)stepCount / 2) - m_NumberOfAnalysisSteps[acqStart].Value;
                        m_NumberOfAnalysisSteps[acqStart + 2].Value = (int)(20 / stepSize);
                        m_NumberOfAnalysisSteps[acqStart + 3].Value = (int)(25 / stepSize);
                        m_NumberOfAnalysisSteps[acqStart + 4].Value = stepCount - m_NumberOfAnalysisSteps[acqStart].Value - m_NumberOfAnalysisSteps[acqStart + 1].Value - m_NumberOfAnalysisSteps[acqStart + 2].Value - m_NumberOfAnalysisSteps[acqStart + 3].Value;
                    }
                    else
                    {
                        minPower = -70;
                        m_NumberOfAcq.Value = acqStart + 5;
                        // Below the floor, the first count comes from the peak-to-floor range. The
                        // second count still completes floor(stepCount / 2) for the downward half,
                        // so an odd stepCount such as 121 leaves its extra step to the fifth
                        // acquisition.
                        m_NumberOfAnalysisSteps[acqStart].Value = (int)Math.Floor((peakPower - minPower) * 0.6 / stepSize);
                        m_NumberOfAnalysisSteps[acqStart + 1].Value = (int)Math.Floor((double)stepCount / 2) - m_NumberOfAnalysisSteps[acqStart].Value;
                        m_NumberOfAnalysisSteps[acqStart + 2].Value = (int)(20 / stepSize);
                        m_NumberOfAnalysisSteps[acqStart + 3].Value = (int)(25 / stepSize);
                        m_NumberOfAnalysisSteps[acqStart + 4].Value = stepCount - m_NumberOfAnalysisSteps[acqStart].Value - m_NumberOfAnalysisSteps[acqStart + 1].Value - m_NumberOfAnalysisSteps[acqStart + 2].Value - m_NumberOfAnalysisSteps[acqStart + 3].Value;
                    }
                    // Peaks for the 120-step example are 24, -9, -27, -2 and 24. The expected
                    // powers that follow are -15, -38, -38, -21 and 4 dBm.
                    m_AcqPeakPower[acqStart].Value = peakPower + 0;
                    m_AcqPeakPower[acqStart + 1].Value = peakPower - m_NumberOfAnalysisSteps[acqStart].Value * stepSize + 3;
                    m_AcqPeakPower[acqStart + 2].Value = -27;
                    m_AcqPeakPower[acqStart + 3].Value = -2;
                    m_AcqPeakPower[acqStart + 4].Value = peakPower + 0;
                    expPower = peakPower - m_NumberOfAnalysisSteps[acqStart].Value * stepSize - 3;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 1, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 1].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 2, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 2].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 3, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower + 20 - 3;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 3].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 4, j + 1);						
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                    expPower = minPower + 20 + 25 - 3;
                    for (int j = 0; j < m_NumberOfAnalysisSteps[acqStart + 4].Value; j++)
                    {
                        int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqStart + 5, j + 1);
                        m_AnalysisStepExpPower[analysisStepReference].Value = expPower;
                    }
                }
            }
            // A fresh sequence starts its first acquisition on the digital input trigger with a
            // 266.67 µs delay. An appended block starts untriggered with no delay.
            if (append)
            {
                m_AcqInputTrigger[acqStart].Value = BriroDor.Types.ListSequencerTriggerInput.Ignore;
                m_AcqTriggerDelay[acqStart].Value = 0;
            }
            else
            {
                m_AcqInputTrigger[acqStart].Value = BriroDor.Types.ListSequencerTriggerInput.DigitalIn;
                m_AcqTriggerDelay[acqStart].Value = 266.67e-6;
            }
            // Every later acquisition in the new block ignores the input trigger.
            for (int i = acqStart + 1; i < m_NumberOfAcq.Value; i++)
            {
                m_AcqInputTrigger[i].Value = BriroDor.Types.ListSequencerTriggerInput.Ignore;
            }
            for (int i = acqStart; i < m_NumberOfAcq.Value; i++)
            {
                m_AcqRadioStandard[i].Value = BriroDor.Types.ListSequencerRadioStandard.Wcdma;
                m_AcqDevice[i].Value = BriroDor.Types.RadioDevice.Mobile;
                m_AcqFrequency[i].Value = frequency;			
                m_AcqTransitionTime[i].Value = transitionTime;
                // Each step occupies one WCDMA slot of 666.667 µs, and the transition time is
                // taken out of the total. For example, 30 steps in fast mode last 30 × 666.667 µs
                // - 300 µs ≈ 19.7 ms.
                m_AcqDuration[i].Value = m_NumberOfAnalysisSteps[i].Value * 666.667e-6 - transitionTime;
            }
            for (int i = acqStart; i < m_NumberOfAcq.Value; i++)
            {
                for (int j = 0; j < m_NumberOfAnalysisSteps[i].Value; j++)
                {
                    int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(i + 1, j + 1);
                    m_AnalysisStepMeasBitMap[analysisStepReference].Value = measBitMap;
                    // Each step starts 25 µs into its slot, so step j of an acquisition is offset
                    // by 666.667 µs × j + 25 µs from the acquisition start.
                    m_AnalysisStepOffset[analysisStepReference].Value = 666.667e-6 * j + 25e-6;
                    if (j == m_NumberOfAnalysisSteps[i].Value - 1)
                    {
                        // The last step of each acquisition must end before the next transition.
                        // Its interval is capped at 666.667 - 25 - 300 - 1 = 340.667 µs in fast
                        // mode, or 140.667 µs in EVM mode, or stepInterval if that is smaller.
                        m_AnalysisStepInterval[analysisStepReference].Value = 666.667e-6 - 25e-6 - transitionTime - 1e-6;
                        if (m_AnalysisStepInterval[analysisStepReference].Value > stepInterval)
                        {
                            m_AnalysisStepInterval[analysisStepReference].Value = stepInterval;
                        }
                    }
                    else
                    {
                        m_AnalysisStepInterval[analysisStepReference].Value = stepInterval;
                    }
                }
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Writes analysisStepNumber evenly spaced steps with a linear expected-power ramp into the
        /// one-based acquisition acqIndex. The steps either replace its existing steps or are added
        /// after them.
        /// </summary>
        private void MultipleStepsSetupCommand(int acqIndex,
                                                int analysisStepNumber,
                                                double analysisOffset,
                                                double analysisInterval,
                                                double stepSeperation,
                                                double startPower,
                                                double powerStep,
                                                int measBitMap,
                                                bool append)
        {
            m_RestartPendingState.Value = true;
            BriroDor.Types.ListSequencerRadioStandard currentRadioStandard;
            int totalAnalysisSteps = 0;
            int originalValue = 0;

            // Only the upper bound of acqIndex is checked here, against the current number of
            // acquisitions.
            if (acqIndex > m_NumberOfAcq.Value)
            {
                string errorMsg = "Acquisition " + acqIndex + " not exist";
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorMsg);
                return;
            }
            // The acquisition's radio standard must support the requested measurement bitmap,
            // otherwise nothing is changed.
            currentRadioStandard = (BriroDor.Types.ListSequencerRadioStandard)m_AcqRadioStandard[acqIndex - 1].Value;
            if (FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(currentRadioStandard, measBitMap) == false)
            {
                string errorMsg = "Measurement Bitmap " + measBitMap + " not available in Radio Standard " + currentRadioStandard + FlexCapCommonFunctions.buildErrorString(acqIndex);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorMsg);
                return;
            }
            // Appending counts every existing step. Replacing counts only the acquisitions before
            // acqIndex, because the target's old steps are discarded. For example, counts 10, 5
            // and 8 with acqIndex 2 give 10 before the new steps are added.
            if (append)
            {
                for (int i = 0; i < m_NumberOfAcq.Value; i++)
                {
                    totalAnalysisSteps += m_NumberOfAnalysisSteps[i].Value;
                }
            }
            else
            {
                for (int i = 0; i < m_NumberOfAcq.Value; i++)
                {
                    if (i == acqIndex - 1)
                    {
                        break;
                    }
                    totalAnalysisSteps += m_NumberOfAnalysisSteps[i].Value;
                }
            }
            totalAnalysisSteps += analysisStepNumber;
            if (totalAnalysisSteps > FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS)
            {
                string errorMsg = "Total analysis step reaches its limitation";
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, errorMsg);
                return;
            }

            // The old count is kept so that appended steps are numbered after it. For example, 10
            // existing steps plus 5 appended become steps 11 to 15.
            originalValue = m_NumberOfAnalysisSteps[acqIndex - 1].Value;
            if (append)
            {
                m_NumberOfAnalysisSteps[acqIndex - 1].Value += analysisStepNumber;
            }
            else
            {
                m_NumberOfAnalysisSteps[acqIndex - 1].Value = analysisStepNumber;
            }

            for (int i = 0; i < analysisStepNumber; i++)
            {
                int analysisStepReference = 0; 				
                if (append)
                {
                    analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqIndex, i + 1 + originalValue); 					
                }
                else
                {
                    analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqIndex, i + 1);
                }
                // Offsets and expected powers are counted from the first new step even when
                // appending. For example, start -10 dBm with a 1 dB step gives -10, -9, -8 dBm.
                m_AnalysisStepOffset[analysisStepReference].Value = analysisOffset + i * stepSeperation;
                m_AnalysisStepInterval[analysisStepReference].Value = analysisInterval;
                m_AnalysisStepMeasBitMap[analysisStepReference].Value = measBitMap;
                m_AnalysisStepExpPower[analysisStepReference].Value = startPower + i * powerStep;
            }

            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Selects a saved configuration set for the one-based acquisition acqNumber. The set is
        /// found by combining that acquisition's radio standard with the trimmed name.
        /// </summary>
        private void ConfigurationsetSetupCommand(int acqNumber, string configName)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return;
            }
            // Only cooperative and sequencing-only acquisitions may take a configuration set; any
            // other cooperation type is rejected with a settings conflict.
            if ((BriroDor.Types.ListSequencerCooperationType)m_AcqCooperationType[acqNumber - 1].Value != BriroDor.Types.ListSequencerCooperationType.Cooperative &&
                (BriroDor.Types.ListSequencerCooperationType)m_AcqCooperationType[acqNumber - 1].Value != BriroDor.Types.ListSequencerCooperationType.SequencingOnly)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, 
                    "Cooperation type: " + (BriroDor.Types.ListSequencerCooperationType)m_AcqCooperationType[acqNumber - 1].Value + "is not allowed to set configuration.");
                return;
            }
            string tempConfigName = configName.Trim();

            // A blank or whitespace-only name removes the acquisition's selection instead of
            // selecting a set.
            if (string.IsNullOrEmpty(tempConfigName))
            {
                m_AcqConfigureSelection.Remove(acqNumber);
                return;
            }
            // This key must match the format used when saving, otherwise a saved set is never
            // found. Only sets already saved under this acquisition's radio standard can be
            // selected.
            string configureSetKey = String.Format("FORMAT:{0}, CONFIG:{1}", m_AcqRadioStandard[acqNumber - 1].Value, tempConfigName);
            if (m_ConfigureSets.ContainsKey(configureSetKey) == true)
            {
                // Replaces an earlier selection for the same acquisition rather than adding a
                // duplicate key.
                if (m_AcqConfigureSelection.ContainsKey(acqNumber) == true)
                {
                    m_AcqConfigureSelection[acqNumber] = configureSetKey;
                }
                else
                {
                    m_AcqConfigureSelection.Add(acqNumber, configureSetKey);
                }
            }
            else
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, tempConfigName + " is not supported in radio standard " + m_AcqRadioStandard[acqNumber - 1].Value + FlexCapCommonFunctions.buildErrorString(acqNumber));
                return;
            }
        }

        /// <summary>
        /// Returns the name part of the acquisition's selected set. It returns an empty string when
        /// the acquisition check fails, nothing is selected, or the selected key is no longer among
        /// the saved sets.
        /// </summary>
        private void ConfigurationsetSetupQuery(int acqNumber, ref string configname)
        {
            configname = "";
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return;
            }
            if (m_AcqConfigureSelection.ContainsKey(acqNumber) && m_ConfigureSets.ContainsKey(m_AcqConfigureSelection[acqNumber]))
            {
                // Splitting a key such as "FORMAT:Wlan, CONFIG:Name" on colons gives "FORMAT",
                // "Wlan, CONFIG" and "Name", so the third item is the configuration name.
                string[] items = m_AcqConfigureSelection[acqNumber].Split(":".ToCharArray());
                if (items != null)
                {
                    configname = items[2];
                }
            }
        }

        /// <summary>
        /// Creates or reuses a named configuration set for a WLAN or Bluetooth standard and pushes
        /// its settings to the sequencer.
        /// </summary>
        private void ConfigurationsetSaveCommand(BriroDor.Types.ListSequencerRadioStandard radioStandard,
                                                 string configName)
        {
			// Only WLAN and Bluetooth accept configuration sets here; every other standard is
			// rejected before the name is examined.
			if (radioStandard != BriroDor.Types.ListSequencerRadioStandard.Wlan &&
				radioStandard != BriroDor.Types.ListSequencerRadioStandard.Bluetooth)
			{
				string errorMsg = "Radio Standard " + radioStandard + " not supported";
				_messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorMsg);
				return;
			}
            string name = configName.Trim();
            if (String.IsNullOrEmpty(name))
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "configName can not be null or empty!");
                return;
            }

            // Rejects the save when the application mode for the requested standard is not
            // available.
            if ((radioStandard == BriroDor.Types.ListSequencerRadioStandard.Gsm && !m_GsmMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.EdgeGsm && !m_GsmMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.Wcdma && !m_WcdmaMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.Cdma2K && !m_Cdma2KMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.Evdo && !m_EvdoMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.LteFdd && !m_LteFddMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.LteTdd && !m_LteTddMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.Wlan && !m_wlanMode.Available) ||
                (radioStandard == BriroDor.Types.ListSequencerRadioStandard.Bluetooth && !m_BluetoothMode.Available) ||
				(radioStandard == BriroDor.Types.ListSequencerRadioStandard.TdScdma && !m_TdscdmaMode.Available))
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Radio Standard " + radioStandard + " not loaded");
                return;
            }
            FlexCapLeasedModeBase radiomode = null;

			string configureSetKey = String.Format("FORMAT:{0}, CONFIG:{1}", radioStandard, name);

			// Saving under an existing key reuses that mode object. Otherwise a new WLAN or
			// Bluetooth mode is created, attached to this measurement and stored under the key.
			if (m_ConfigureSets.ContainsKey(configureSetKey))
			{
				radiomode = m_ConfigureSets[configureSetKey];
			}
			else
			{
				switch (radioStandard)
				{
					case BriroDor.Types.ListSequencerRadioStandard.Wlan:
						radiomode = new FlexCapWlanMode(new WlanInterface());
						break;
					case BriroDor.Types.ListSequencerRadioStandard.Bluetooth:
						radiomode = new FlexCapBluetoothMode(new BluetoothInterface());
						break;
					default:
						AssertUtil.DebugAssert("Not Supported radio standard");
						break;
				}

                radiomode.UpdateApplication(this);	
				m_ConfigureSets.Add(configureSetKey, radiomode);
			}

            // The set is passed to SyncUpAppSharingTable before SetupToMac is called on it, and
            // this runs for both reused and new sets.
            SyncUpAppSharingTable(radiomode);	
 
            radiomode.SetupToMac();
        }

        /// <summary>
        /// Both collections are cleared together, so no acquisition keeps a selection that points
        /// at a removed set.
        /// </summary>
        private void ConfigurationsetClearCommand()
        {
            m_ConfigureSets.Clear();
            m_AcqConfigureSelection.Clear();
        }

        /// <summary>
        /// Builds a flat result list. The first value is the total step count, followed by one
        /// value per step in acquisition-then-step order. For example, acquisitions with 3 and 2
        /// steps yield six values.
        /// </summary>
        private SAListValue MeasReadFetchWcdmaILPCResutlsCommand()
        {
            int totalAnalysisSteps = FlexCapCommonFunctions.GetTotalAnalysisSteps();
            // The shared result buffer is emptied first so values from an earlier fetch do not
            // remain.
            m_MeasReadFetchAllResults.ResetArray();
            m_MeasReadFetchAllResults.Add((float)totalAnalysisSteps);
            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                for (int j = 0; j < m_NumberOfAnalysisSteps[i].Value; j++)
                {
                    int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(i + 1, j + 1);
                    // A step with the power bit reports average power, even if the EVM bit is also
                    // set. Otherwise it reports RMS EVM when that bit is set, or NaN when neither
                    // bit is set, so every step keeps its position in the list.
                    if ((m_AnalysisStepMeasBitMap[analysisStepReference].Value & (int)ListSequencerMeasBitMap.Power) == (int)ListSequencerMeasBitMap.Power)
                    {
                        MeasurementDescriptorBase powerMeasurement = m_Sequence.GetMeasurement(i + 1, j + 1, ListSequencerMeasBitMap.Power);
                        m_MeasReadFetchAllResults.Add((float)powerMeasurement.GetMeasurementResult(LowPowerMeasurementResultType.AveragePower));
                    }
                    else if ((m_AnalysisStepMeasBitMap[analysisStepReference].Value & (int)ListSequencerMeasBitMap.DemodulationRMSevm) == (int)ListSequencerMeasBitMap.DemodulationRMSevm)
                    {
                        MeasurementDescriptorBase demodMeasurement = m_Sequence.GetMeasurement(i + 1, j + 1, ListSequencerMeasBitMap.DemodulationRMSevm);
                        m_MeasReadFetchAllResults.Add((float)demodMeasurement.GetMeasurementResult(GpsaDemodResultType.EvmRms));
                    }
                    else
                    {
                        m_MeasReadFetchAllResults.Add(float.NaN);
                    }
                }
            }
            return BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_MeasReadFetchAllResults);
        }
    }
}
