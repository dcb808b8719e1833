using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common;
using Common.DR;

using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.DataAnalysis;

using BriroDor.Vsa;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.BackusDsp;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.Hooks;
using BriroDor.Physics;
using BriroDor.Common;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// Wlan Flexible Capture measurement
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement
    {
        /// <summary>
        /// Sync the Acq Setup Base Capability to AcqSetup Shadow parameter
        /// </summary>
        /// <param name="acqIndex">Index of Acq, start from 0</param>
        private void SyncAcqSetupToShadow(int acqIndex)
        {
            // Clip at LR(1.028GHz) while Alibi(GR0CalPath) supports down to 700MHz  - SW Projects ID #327
            m_AcqRadioStandardShadow[acqIndex].Value = ((ListSequencerRadioStandard)m_AcqRadioStandard[acqIndex].Value < ListSequencerRadioStandard.ListSequencerRadioStandardLogRangeGR) ? ListSequencerRadioStandard.ListSequencerRadioStandardLogRangeGR : (ListSequencerRadioStandard)m_AcqRadioStandard[acqIndex].Value;
            // Every other field is copied to its shadow unchanged. Only the radio standard above
            // is clamped to a lower bound.
            m_AcqFrequencyShadow[acqIndex].Value = m_AcqFrequency[acqIndex].Value;
            m_AcqPeakPowerShadow[acqIndex].Value = m_AcqPeakPower[acqIndex].Value;
            m_AcqExpectedPowerShadow[acqIndex].Value = m_AcqExpectedPower[acqIndex].Value;
            m_AcqPrefixTimeShadow[acqIndex].Value = m_AcqPrefixTime[acqIndex].Value;
            m_AcqTransitionTimeShadow[acqIndex].Value = m_AcqTransitionTime[acqIndex].Value;
            m_AcqDurationShadow[acqIndex].Value = m_AcqDuration[acqIndex].Value;
            m_AcqInputTriggerShadow[acqIndex].Value = m_AcqInputTrigger[acqIndex].Value;
            m_AcqTriggerLevelShadow[acqIndex].Value = m_AcqTriggerLevel[acqIndex].Value;
            m_AcqTriggerDelayShadow[acqIndex].Value = m_AcqTriggerDelay[acqIndex].Value;
        }

        /// <summary>
        /// Command the SACM to obtain all the Acquisition Setup from the measurement to the Sequencer
        /// </summary>
        /// <param name="acqIndex">Acquisition index</param>
        /// <param name="radioStandard">reference: radio standard type for this acquisition</param>
        /// <param name="frequency">reference: Center Frequency for the acquisition</param>
        /// <param name="peakPower">reference: peak power for the acquisition - not used</param>
        /// <param name="prefixTime">reference: prefix time to throw it away before measuring the burst</param>
        /// <param name="transitionTime">reference: (last)transition time - not used</param>
        /// <param name="duration">reference: duration of the burst</param>
        /// <param name="inputTrigger">reference: Input Trigger to start the burst capture</param>
        /// <param name="inputTriggerLevel">reference: Input Trigger level</param>
        /// <param name="inputTriggerDelay">reference: Input Trigger Delay - not used</param>
        public void AcquisitionSetupQuery(int acqIndex,
                                          ref ListSequencerRadioStandard radioStandard,
                                          ref double frequency,
                                          ref double peakPower,
                                          ref double expectedPower,
                                          ref double prefixTime,
                                          ref double transitionTime,
                                          ref double duration,
                                          ref ListSequencerTriggerInput inputTrigger,
                                          ref double inputTriggerLevel,
                                          ref double inputTriggerDelay)
        {
            // Acquisition numbers arrive 1-based, so an index equal to the burst count is still
            // accepted and maps to the last array slot. Only indexes above the count are rejected.
            if (acqIndex > m_NumberOfBursts.Value)
            {
                // Every out parameter gets a neutral value before the error is posted, so the
                // caller never gets back stale values it passed in by reference.
                radioStandard = ListSequencerRadioStandard.long_list_sequencer_undefined;
                frequency = 0.0;
                peakPower = 0.0;
                expectedPower = 0.0;
                prefixTime = 0.0;
                transitionTime = 0.0;
                duration = 0.0;
                inputTrigger = BriroDor.Types.ListSequencerTriggerInput.long_list_sequencer_untriggered;
                inputTriggerLevel = 0.0;
                inputTriggerDelay = 0.0;    // reset delay on error

                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquisition " + acqIndex + " not exist");
                return;
            }

            // Convert to the 0-based array slot only after the range check, because the check
            // compares against a 1-based count. For example, acquisition 3 reads slot 2.
            acqIndex--; // ACM Parameter index start from 0

            radioStandard = (ListSequencerRadioStandard)(m_AcqRadioStandard[acqIndex].Value);
            frequency = m_AcqFrequency[acqIndex].Value;
            peakPower = m_AcqPeakPower[acqIndex].Value;
            expectedPower = m_AcqExpectedPower[acqIndex].Value;
            prefixTime = m_AcqPrefixTime[acqIndex].Value;
            transitionTime = m_AcqTransitionTime[acqIndex].Value;
            duration = m_AcqDuration[acqIndex].Value;
            inputTrigger = (BriroDor.Types.ListSequencerTriggerInput)(m_AcqInputTrigger[acqIndex].Value);
            inputTriggerLevel = m_AcqTriggerLevel[acqIndex].Value;
            inputTriggerDelay = m_AcqTriggerDelay[acqIndex].Value;
        }

        /// <summary>
        /// Command to set the number of analysis step
        /// </summary>
        /// <param name="acqIndex">acquisition index</param>
        /// <param name="numberAnalysisSteps">The number of analysis step</param>
        public void NumberAnalysisStepsCmd(int acqIndex, int numberAnalysisSteps)
        {
            // This checks against the acquisition count, while AcquisitionSetupQuery checks
            // against the burst count.
            if (acqIndex > m_NumberOfAcq.Value)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquisition " + acqIndex + " not exist");
                return;
            }

            // The stored slot is acqIndex - 1, so acquisition 1 writes slot 0.
            m_NumberOfAnalysisSteps[acqIndex - 1].Value = numberAnalysisSteps; // ACM Parameter index start from 0
        }

        /// <summary>
        /// Query the number of analysis steps for an acquisition
        /// </summary>
        /// <param name="acqIndex">Acquisition index</param>
        /// <param name="numberAnalysisSteps">Number of analysis steps</param>
        public void NumberAnalysisStepsQuery(int acqIndex, ref int numberAnalysisSteps)
        {
            if (acqIndex > m_NumberOfAcq.Value)
            {
                // A value of -999 marks a missing acquisition, because a real step count is never
                // negative.
                numberAnalysisSteps = -999;
                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquisition " + acqIndex + " not exist");
                return;
            }

            numberAnalysisSteps = m_NumberOfAnalysisSteps[acqIndex - 1].Value; // ACM Parameter index start from 0
        }

        /// <summary>
        /// Command the SACM to Setup the Analysis steps
        /// </summary>
        /// <param name="acquisitionIndex">index of acquisition</param>
        /// <param name="analysisStepIndex">index of analysis step</param>
        /// <param name="offset">Analysis offset time [s]</param>
        /// <param name="interval">Analysis interval time [s]</param>
        /// <param name="measBitmap">measurement proxy bitmap</param>
        /// <param name="expectedPower">expected power for the analysis step, only used for Absolute EVM</param>
        public void AnalysisStepSetupCmd(int acquisitionIndex, int analysisStepIndex, double offset, double interval, int measBitmap, double expectedPower)
        {
            // The remote-command path posts errors to the message queue and returns quietly
            // instead of throwing.
            AnalysisStepSetupCmd(acquisitionIndex, analysisStepIndex, offset, interval, measBitmap, expectedPower, false);
        }

        /// <summary>
        /// With throwException true, each failure raises InvalidOperationException instead of
        /// posting a SCPI error. The checks and messages are the same in both modes.
        /// </summary>
        public void AnalysisStepSetupCmd(int acquisitionIndex, int analysisStepIndex, double offset, double interval, int measBitmap, double expectedPower, bool throwException)
        {
            if (acquisitionIndex > m_NumberOfAcq.Value)
            {
                string message =  "Acquisition " + acquisitionIndex + " not exist";
                // The exception and the posted error carry the same message text, so both callers
                // see identical wording.
                if (throwException)
                {
                    throw new InvalidOperationException(message);
                }
                else
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, message);
                    return;
                }
            }

            // The step limit is read from this acquisition's own step count, so this check depends
            // on the acquisition check above having passed first.
            if (analysisStepIndex > m_NumberOfAnalysisSteps[acquisitionIndex - 1].Value)
            {
                string message = "Acquisition " + acquisitionIndex + " Analysis step " + analysisStepIndex + " not exist";
                if (throwException)
                {
                    throw new InvalidOperationException(message);
                }
                else
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, message);
                    return;
                }
            }

            // The measurement bitmap is validated against the radio standard already stored for
            // this acquisition. Set the radio standard before the analysis steps, or valid bitmaps
            // will be refused.
            ListSequencerRadioStandard radioStandard = (ListSequencerRadioStandard)(m_AcqRadioStandard[acquisitionIndex - 1].Value);
            if (FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(radioStandard, measBitmap) == false)
            {
                string message = "Measurement Bitmap " + measBitmap + " not available in Radio Standard " + radioStandard + 
                        FlexCapCommonFunctions.buildErrorString(acquisitionIndex);
                if (throwException)
                {
                    throw new InvalidOperationException(message);
                }
                else
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, message);
                    return;
                }
            }
            
            // Analysis-step arrays are flat, and the helper turns the 1-based acquisition and step
            // pair into one slot index. Pass it the 1-based values, not 0-based ones.
            int index = FlexCapCommonFunctions.ComputeAnalysisStepReference(acquisitionIndex, analysisStepIndex);

            // All four fields are written only after every check has passed, so a rejected command
            // leaves the stored step unchanged.
            m_AnalysisStepOffset[index].Value = offset;
            m_AnalysisStepInterval[index].Value = interval;
            m_AnalysisStepMeasBitMap[index].Value = measBitmap;
            m_AnalysisStepExpPower[index].Value = expectedPower;
        }

        /// <summary>
        /// Query the Analysis steps
        /// </summary>
        /// <param name="acquisitionIndex">index of acquisition</param>
        /// <param name="analysisStepIndex">index of analysis step</param>
        /// <param name="offset">reference: Analysis offset time [s]</param>
        /// <param name="interval">reference: Analysis interval time [s]</param>
        /// <param name="measBitmap">reference: measurement proxy bitmap</param>
        /// <param name="expectedPower">reference: expected power for the analysis step, only used for Absolute EVM</param>
        public void AnalysisStepSetupQuery(int acquisitionIndex, int analysisStepIndex, ref double offset, ref double interval, ref int measBitmap, ref double expectedPower)
        {
            if (acquisitionIndex > m_NumberOfAcq.Value)
            {
                // The outputs are cleared to zero on error so a failed query returns a defined
                // result.
                offset = 0.0;
                interval = 0.0;
                measBitmap = 0;
                expectedPower = 0.0;
                        
                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquisition " + acquisitionIndex + " not exist");
                return;
            }

            // The step check follows the acquisition check because it indexes the step-count array
            // with acquisitionIndex - 1.
            if (analysisStepIndex > m_NumberOfAnalysisSteps[acquisitionIndex - 1].Value)
            {
                offset = 0.0;
                interval = 0.0;
                measBitmap = 0;
                expectedPower = 0.0;

                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquisition " + acquisitionIndex + " Analysis step " + analysisStepIndex + " not exist");
                return;
            }

            int index = FlexCapCommonFunctions.ComputeAnalysisStepReference(acquisitionIndex, analysisStepIndex);

            offset = m_AnalysisStepOffset[index].Value;
            interval = m_AnalysisStepInterval[index].Value;
            measBitmap = m_AnalysisStepMeasBitMap[index].Value;
            expectedPower = m_AnalysisStepExpPower[index].Value;
        }

        /// <summary>
        /// Command the SACM to specify which results to retrieve
        /// </summary>
        /// <param name="acqNumber">Which acquisition number to retrieve</param>
        /// <param name="stepNumber">Which analysis step number to retrieve</param>
        private void ResultsSpecifyCommand(int acqNumber, int stepNumber)
        {
            // This only records which acquisition and step later reads or fetches return. It does
            // no range check.
            m_MeasReadFetchAcqNumber.Value = acqNumber;
            m_MeasReadFetchStepNumber.Value = stepNumber;
        }
        /// <summary>
        /// Query the SACM to obtain the currently specified measurement results
        /// </summary>
        /// <param name="acqNumber">Which acquisition number was specified to measure</param>
        /// <param name="stepNumber">Which analysis step number was specified to measure</param>
        private void ResultsSpecifyQuery(ref int acqNumber, ref int stepNumber)
        {
            acqNumber = m_MeasReadFetchAcqNumber.Value;
            stepNumber = m_MeasReadFetchStepNumber.Value;
        }

        /// <summary>
        /// Command the SACM to query the Slow IQ Actual Sample Rate
        /// </summary>
        /// <param name="acqSampleRate">the actual sample rate of an Acquisition</param>
        private void SlowIQActualSampleRateQuery(int acqNumber, ref double acqSampleRate)
        {
            // Slow IQ queries are bounded by their own acquisition count, not by m_NumberOfAcq.
            if (acqNumber > m_SlowIQAcqNumber.Value)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.DATA_OUT_OF_RANGE, "Acquisition not exist.");

                // A sample rate of 0.0 marks a missing acquisition.
                acqSampleRate = 0.0;
            }
            else
            {
                // This reads a plain array element, not a parameter's Value.
                acqSampleRate = m_SlowIQActualSampleRate[acqNumber - 1];
            }
        }

        /// <summary>
        /// Command the SACM to query the Slow IQ Points
        /// </summary>
        /// <param name="acqIQPoints">the Slow IQ points of an Acquisition</param>
        private void SlowIQAcqPointsQuery(int acqNumber, ref int acqIQPoints)
        {
            if (acqNumber > m_SlowIQAcqNumber.Value)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.DATA_OUT_OF_RANGE, "Acquisition not exist.");

                // A point count of -1 marks a missing acquisition, since a real point count is
                // never negative.
                acqIQPoints = -1;
            }
            else
            {
                // The stored point count is narrowed to int for the query result.
                acqIQPoints = (int)m_SlowIQAcqPoints[acqNumber - 1];
            }
        }

        /// <summary>
        /// Command the SACM to set an IF/BW for a specific acquisition
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="acqIFBW">IF/BW to set for this Acquisition</param>
        private void SlowIQAcquisitionIFBWCommand(int acqNumber, double acqIFBW)
        {
            // This setter does no range check. acqNumber must be from 1 to the slot count, or the
            // array access throws.
            m_SlowIQAcqIFBW[acqNumber - 1].Value = acqIFBW;
        }

        /// <summary>
        /// Command the SACM to query the IF/BW setting for a specific acquisition
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="acqIFBW">IF/BW used for this Acquisition</param>
        private void SlowIQAcquisitionIFBWQuery(int acqNumber, ref double acqIFBW)
        {
            // acqNumber is 1-based and has no range check here.
            acqIFBW = m_SlowIQAcqIFBW[acqNumber - 1].Value;
        }

        /// <summary>
        /// Command the SACM to set IF/BW for all Slow IQ measurements
        /// </summary>
        /// <param name="acqIFBW">IF/BW to set for all Slow IQ measurements</param>
        private void SlowIQAllIFBWCommand(double acqIFBW)
        {
            // Every one of the 135 slots is written, whatever the current number of acquisitions,
            // so acquisitions added later already carry this value.
            for (int i = 0; i < 135; i++)
            {
                m_SlowIQAcqIFBW[i].Value = acqIFBW;
            }
        }

        /// <summary>
        /// Command the SACM to set a sample interval for a specific acquisition IF/BW
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="acqSampleInterval">Sample interval to set for this Acquisition</param>
        private void SlowIQAcquisitionSampleIntervalCommand(int acqNumber, double acqSampleInterval)
        {
            // acqNumber is 1-based and has no range check here.
            m_SlowIQAcqSampleInterval[acqNumber - 1].Value = acqSampleInterval;
        }

        /// <summary>
        /// Command the SACM to query the sample interval setting for a specific acquisition IF/BW 
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="acqSampleInterval">Sample interval used for this Acquisition</param>
        private void SlowIQAcquisitionSampleIntervalQuery(int acqNumber, ref double acqSampleInterval)
        {
            // acqNumber is 1-based and has no range check here.
            acqSampleInterval = m_SlowIQAcqSampleInterval[acqNumber - 1].Value;
        }

        /// <summary>
        /// Command the SACM to set the sample interval for all Slow IQ measurements
        /// </summary>
        /// <param name="acqSampleInterval">Sample interval to set for all Slow IQ measurements</param>
        private void SlowIQAllSampleIntervalCommand(double acqSampleInterval)
        {
            // All 135 slots are written, just as for IF/BW.
            for (int i = 0; i < 135; i++)
            {
                m_SlowIQAcqSampleInterval[i].Value = acqSampleInterval;
            }
        }

        /// <summary>
        /// Command the SACM to set the decimation factor for a specific acquisition
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="acqDFactor">Decimation Factor to set for this Acquisition</param>
        private void SlowIQAcquisitionDFactorCommand(int acqNumber, int acqDFactor)
        {
            // acqNumber is 1-based and has no range check here.
            m_SlowIQAcqDecimationFactor[acqNumber - 1].Value = acqDFactor;
        }

        /// <summary>
        /// query the SACM for the decimation factor for a specific acquisition
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="acqDFactor">Decimation Factor used for this Acquisition</param>
        private void SlowIQAcquisitionDFactorQuery(int acqNumber, ref int acqDFactor)
        {
            // acqNumber is 1-based and has no range check here.
            acqDFactor = m_SlowIQAcqDecimationFactor[acqNumber - 1].Value;
        }

        /// <summary>
        /// Command the SACM to set the decimation factor for all Slow IQ measurements
        /// </summary>
        /// <param name="acqDFactor">Decimation Factor to set for all Slow IQ measurements</param>
        private void SlowIQAllDFactorCommand(int acqDFactor)
        {
            // All 135 slots get the same decimation factor.
            for (int i = 0; i < 135; i++)
            {
                m_SlowIQAcqDecimationFactor[i].Value = acqDFactor;
            }
        }

        /// <summary>
        /// Command to Diagnostic State for all Time stamp measurements
        /// </summary>
        /// <param name="state">Diagnostic Time Stamp Enable(ON)/Diagnostic Time Stamp Disable(OFF)to set for all Time stamp Capture measurements</param>
        private void DiagnosticTimeStampCommand(bool state)
        {
            // One flag covers all timestamp captures; there is no per-acquisition setting.
            this.TimeStampEnabled = state;
        }

        /// <summary>
        /// Query to Diagnostic State for all Time stamp measurements
        /// </summary>
        /// <param name="state">Diagnostic Time Stamp Enable(ON)/Diagnostic Time Stamp Disable(OFF) state used for all Time stamp Capture measurements</param>
        private void DiagnosticTimeStampQuery(ref bool state)
        {
            state = this.TimeStampEnabled;
        }

        /// <summary>
        /// Query the SACM for the Diagnostic of acquisition center frequency for a specific acquisition
        /// </summary>
        /// <param name="acqNumber">Acquisition instance #</param>
        /// <param name="frequency">acquisition center frequency used for this Acquisition</param>
        private void DiagnosticAcqFrequencyQuery(int acqNumber, ref double frequency)
        {
            // This reads the requested frequency setting, with 1-based indexing and no range
            // check.
            frequency = m_AcqFrequency[acqNumber - 1].Value;
        }

        /// <summary>
        /// This returns the input gain that the sequence reports for a 1-based acquisition number.
        /// It returns -1.0 and posts an error when the number is above the acquisition count.
        /// </summary>
        private void ActualAcqInstrumentGainQuery(int acqNumber, ref double actualAcqInstrumentGain)
        {
            if (acqNumber > m_NumberOfAcq.Value)
            {
                actualAcqInstrumentGain = -1.0;
                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquisition " + acqNumber + " not exist");
                return;
            }

            // The sequence's Acquisition accessor takes a 0-based index.
            actualAcqInstrumentGain = m_Sequence.Acquisition(acqNumber - 1).InputGain;
        }

        /// <summary>
        /// Creates all the state factories used by this measurement
        /// </summary>
        private void CreateStateFactories()
        {
            // Create the state factory manager and then add the factories
            StateFactoryManager fm = new StateFactoryManager(_dataDictionary, ScpiExtender);

            // Add the scope parameter state factory
            fm.Add(new FlexCapParameterStateFactory(this._dataDictionary, (ApplicationBase)this.ParentApplication, base.ScpiName), true);

            // SCOPE-SENSE STATE FACTORY
            fm.Add(new FlexCapSenseStateFactory(this._dataDictionary), true);

            // Add FlexCap CALC state factory
            fm.Add(new FlexCapCalcStateFactory(), true);
        }

        /// <summary>
        /// Initialize the Dependency resolver
        /// </summary>
        private void InitializeDR()
        {
            // Dependency rules run under the same lock as the data objects, so rule evaluation and
            // parameter writes do not interleave.
            this.DependencyResolver.StateLock = DataObject.SyncRoot;
            List<Type> sequencerDepinfoTypes = new List<Type>();

            // Rules are registered in order here, and Init at the end runs only after every rule
            // has been added.
            this._dependencyResolver.Add(new AppContinuousModDepInfo(this._dataDictionary));

            // Add Amplitude Correction Dependencies
            AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);

            // ACM Dependency
            this._dependencyResolver.Add(new NumberOfBurstDepInfo(this._dataDictionary));
            // Each per-acquisition array parameter has its own rule, so a change to any element of
            // that array reaches the sequencer.
            this._dependencyResolver.Add(new AcqRadioStandardArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqFrequencyArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqPeakPowerArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqPrefixTimeArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqTransitionTimeArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqDurationArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqInputTriggerArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqTriggerLevelArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AcqTriggerDelayArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new SeqMechAttenDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AutoSetRfLevelsDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AutoSetRfLevelRulesDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new GeneralAutoSetRfLevelsDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MinSnrMarginDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new PeakPowerMarginDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MaxMixerLevelDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TriggerTimeoutDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TriggerTimeoutStateDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AbortOnLimitFailDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AbortOnErrorDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new RfBurstTrigSlopeDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new VideoTrigSlopeDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new Ext1TrigLevelDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new Ext1TrigSlopeDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new Ext2TrigLevelDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new Ext2TrigSlopeDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TrigGlitchMaskTypeDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TrigGlitchMaskTimeDepInfo(this._dataDictionary));
            // Add Force IF Gain using list seq function
            this._dependencyResolver.Add(new IfGainDepInfo(this._dataDictionary));

            this._dependencyResolver.Add(new InitPreparingStateDepInfo(this._dataDictionary));

            this._dependencyResolver.Add(new TxPowerEnableDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxPowerStopBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxPowerStartBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxPowerBurstStateDepInfo(this._dataDictionary));

            this._dependencyResolver.Add(new SEMEnableDepInfo(this._dataDictionary));

            this._dependencyResolver.Add(new TOSpecStopBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TOSpecStartBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputBurstStateDepInfo(this._dataDictionary));

            this._dependencyResolver.Add(new EVMEnableDepInfo(this._dataDictionary));

            this._dependencyResolver.Add(new ModStartBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ModStopBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ModBurstStateDepInfo(this._dataDictionary));
 
            // Add Shadow PArameter sync DependencyInfo
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Frequency Shadow",
                                                                 "List Seq Acq Frequency",
                                                                 "AcqFrequencyShadowDepInfo"));
            // Each shadow array is kept in step with its source array by name. The name strings
            // must match the parameter names in the data dictionary exactly.
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Radio Standard Shadow",
                                                                 "List Seq Acq Radio Standard",
                                                                 "AcqRadioStandardShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Expected Power Shadow",
                                                                 "List Seq Expected Power",
                                                                 "AcqExpectedPowerShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Peak Power Shadow",
                                                                 "List Seq Peak Power",
                                                                 "AcqPeakPowerShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Prefix Time Shadow",
                                                                 "List Seq Acq Prefix Time",
                                                                 "AcqPrefixTimeShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Duration Shadow",
                                                                 "List Seq Acq Duration",
                                                                 "AcqDurationShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Transition Time Shadow",
                                                                 "List Seq Acq Transition Time",
                                                                 "AcqTransitionTimeShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Trigger Delay Shadow",
                                                                 "List Seq Acq Trigger Delay",
                                                                 "AcqTriggerDelayShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Input Trigger Shadow",
                                                                 "List Seq Acq Input Trigger",
                                                                 "AcqInputTriggerShadowDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySyncDepInfo(this._dataDictionary,
                                                                 "List Seq Acq Trigger Level Shadow",
                                                                 "List Seq Acq Trigger Level",
                                                                 "AcqTriggerLevelShadowDepInfo"));
            // Every type listed here can trigger the abort-and-restart rule below. A new
            // sequencer-affecting rule must be added both to the resolver and to this list.
            sequencerDepinfoTypes.Add(typeof(SeqMechAttenDepInfo));
            sequencerDepinfoTypes.Add(typeof(AutoSetRfLevelsDepInfo));
            sequencerDepinfoTypes.Add(typeof(AutoSetRfLevelRulesDepInfo));
            sequencerDepinfoTypes.Add(typeof(MinSnrMarginDepInfo));
            sequencerDepinfoTypes.Add(typeof(PeakPowerMarginDepInfo));
            sequencerDepinfoTypes.Add(typeof(MaxMixerLevelDepInfo));
            sequencerDepinfoTypes.Add(typeof(TriggerTimeoutDepInfo));
            sequencerDepinfoTypes.Add(typeof(TriggerTimeoutStateDepInfo));
            sequencerDepinfoTypes.Add(typeof(AbortOnLimitFailDepInfo));
            sequencerDepinfoTypes.Add(typeof(AbortOnErrorDepInfo));
            sequencerDepinfoTypes.Add(typeof(RfBurstTrigSlopeDepInfo));
            sequencerDepinfoTypes.Add(typeof(VideoTrigSlopeDepInfo));
            sequencerDepinfoTypes.Add(typeof(Ext1TrigLevelDepInfo));
            sequencerDepinfoTypes.Add(typeof(Ext1TrigSlopeDepInfo));
            sequencerDepinfoTypes.Add(typeof(Ext2TrigLevelDepInfo));
            sequencerDepinfoTypes.Add(typeof(Ext2TrigSlopeDepInfo));
            sequencerDepinfoTypes.Add(typeof(TrigGlitchMaskTypeDepInfo));
            sequencerDepinfoTypes.Add(typeof(TrigGlitchMaskTimeDepInfo));
            sequencerDepinfoTypes.Add(typeof(IfGainDepInfo));
            sequencerDepinfoTypes.Add(typeof(InitPreparingStateDepInfo));
            sequencerDepinfoTypes.Add(typeof(NumberOfBurstDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqRadioStandardArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqFrequencyArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqPeakPowerArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqTransitionTimeArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqPrefixTimeArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqDurationArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqInputTriggerArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqTriggerLevelArrayDepInfo));
            sequencerDepinfoTypes.Add(typeof(AcqTriggerDelayArrayDepInfo));
            // Only the enable rules are listed for the Tx power, SEM and EVM groups. Their burst
            // start, stop and state rules are registered but cannot trigger an abort and restart.
            sequencerDepinfoTypes.Add(typeof(TxPowerEnableDepInfo));
            sequencerDepinfoTypes.Add(typeof(SEMEnableDepInfo));
            sequencerDepinfoTypes.Add(typeof(EVMEnableDepInfo));

            // Set this DepInfo for all Sequencer State DepInfo dependency
            this._dependencyResolver.Add(new SeqAnAbortAndRestartDepInfo(this, sequencerDepinfoTypes.ToArray()));

    
            // Init is called after all rules, including the abort-and-restart rule, have been
            // added.
            this._dependencyResolver.Init();
        }
    }
}
