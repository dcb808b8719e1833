/*
 * Builds the measurement sequence for a multi-burst WLAN capture from the per-burst acquisition
 * settings and the TXP, SEM and EVM enable flags. Per-burst values live in parameter arrays laid
 * out in three blocks of N entries: the main capture, a capture shifted up in frequency and a
 * capture shifted down. The method mirrors each burst into the two shifted blocks and fills flat
 * analysis-step tables for the chosen measurements. It then walks those tables in order, creating
 * one acquisition per capture with its contiguous run of analysis steps and appending each to
 * m_Sequence. Last, it rebuilds the list of combined SEM descriptors, one per burst.
 */
using System;
using BriroDor.Graph;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.StateMachine;
using Agilent.Ccl.Api;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.MacUtilities;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using Keysight.SA.Data;
using siggen = BriroDor.InternalSource; // ErrataSIGHNE00001956

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    partial class FlexibleCaptureMeasurement
    {
        #region Construct Sequence
        /// <summary>
        /// Expects m_NumberOfBursts and the first N entries of each per-burst m_Acq* parameter to
        /// be set. The m_Acq* arrays are indexed up to 3N-1. The step tables are indexed up to 5N-1
        /// when all three measurements are on, so they must be at least that long.
        /// </summary>
        void ConstructSequence()
        {
            // Running cursor into the flat analysis-step tables. Each acquisition reads the next
            // m_AnalysisStepsReference[acq] entries from here, and the cursor then moves past
            // them.
            int analysisStepIndex = 0;

            // Both containers are emptied first, so a repeated call rebuilds the sequence instead
            // of appending to the previous one.
            m_WLANCombinedSEMMeasList.Clear();
            m_Sequence.Reset();
            // With N = 0 every per-burst loop is skipped, m_NumberOfAcq becomes 0 and no
            // acquisitions or SEM descriptors are created, provided at least one measurement is
            // enabled.
            int numberOfBursts = m_NumberOfBursts.Value;

            // prepare T&W
            double[] acqPrefixTime = new double[ numberOfBursts * 3];
            // Local tables use the same three-block layout: slot i is burst i's main capture, N+i
            // its up-shifted capture and 2N+i its down-shifted capture.
            double[] acqDuration = new double[numberOfBursts * 3];
            double[] acqTriggerDelay = new double[numberOfBursts * 3];

            // Seeds the first N slots from the parameters. The duration and delay slots are
            // overwritten in the next loop, so the values passed to the descriptors come from
            // there.
            for (int acqIndex = 0; acqIndex < numberOfBursts; acqIndex++)
            {
                acqPrefixTime[acqIndex] = m_AcqPrefixTime[acqIndex].Value;
                acqDuration[acqIndex] = m_AcqDuration[acqIndex].Value;
                acqTriggerDelay[acqIndex] = m_AcqTriggerDelay[acqIndex].Value;
            }

            // Runs whatever measurements are enabled, so slots N..3N-1 of the shared parameter
            // arrays are rewritten on every call, even when only N acquisitions are later built.
            for (int acqIndex = 0; acqIndex < numberOfBursts; acqIndex++)
            {
                m_AcqRadioStandard[numberOfBursts + acqIndex].Value = m_AcqRadioStandard[acqIndex].Value;
                m_AcqRadioStandard[2 * numberOfBursts + acqIndex].Value = m_AcqRadioStandard[acqIndex].Value;

                // The two shifted captures sit symmetrically around the burst frequency. For
                // example, a burst at f with offset d gives slot N+i = f+d and slot 2N+i = f-d,
                // and getFreqOffset picks d from the burst's radio standard.
                m_AcqFrequency[numberOfBursts + acqIndex].Value = m_AcqFrequency[acqIndex].Value + getFreqOffset((ListSequencerRadioStandard)m_AcqRadioStandard[acqIndex].Value);
                m_AcqFrequency[2 * numberOfBursts + acqIndex].Value = m_AcqFrequency[acqIndex].Value - getFreqOffset((ListSequencerRadioStandard)m_AcqRadioStandard[acqIndex].Value);

                m_AcqPeakPower[numberOfBursts + acqIndex].Value = m_AcqPeakPower[acqIndex].Value;
                m_AcqPeakPower[2 * numberOfBursts + acqIndex].Value = m_AcqPeakPower[acqIndex].Value;

                m_AcqExpectedPower[numberOfBursts + acqIndex].Value = m_AcqExpectedPower[acqIndex].Value;
                m_AcqExpectedPower[2 * numberOfBursts + acqIndex].Value = m_AcqExpectedPower[acqIndex].Value;

                m_AcqTransitionTime[numberOfBursts + acqIndex].Value = m_AcqTransitionTime[acqIndex].Value;
                m_AcqTransitionTime[2 * numberOfBursts + acqIndex].Value = m_AcqTransitionTime[acqIndex].Value;

                m_AcqInputTrigger[numberOfBursts + acqIndex].Value = m_AcqInputTrigger[acqIndex].Value;
                m_AcqInputTrigger[2 * numberOfBursts + acqIndex].Value = m_AcqInputTrigger[acqIndex].Value;

                //capture is absolute, adding transient time
                //calculation of the acquisition duration is in time domain after removal transaction time
                acqDuration[acqIndex] = m_AcqDuration[acqIndex].Value + m_AcqPrefixTime[acqIndex].Value + m_AcqPrefixTime[acqIndex].Value;
                // The main capture carries the prefix on both sides of the burst, while each
                // shifted capture carries it once. For example, duration 100 and prefix 10 give
                // 120 for slot i and 110 for slots N+i and 2N+i.
                acqDuration[numberOfBursts + acqIndex] = m_AcqDuration[acqIndex].Value + m_AcqPrefixTime[acqIndex].Value;
                acqDuration[2 * numberOfBursts + acqIndex] = m_AcqDuration[acqIndex].Value + m_AcqPrefixTime[acqIndex].Value;

                m_AcqTriggerLevel[numberOfBursts + acqIndex].Value = m_AcqTriggerLevel[acqIndex].Value;
                m_AcqTriggerLevel[2 * numberOfBursts + acqIndex].Value = m_AcqTriggerLevel[acqIndex].Value;

                // Each capture's trigger delay is moved earlier by the prefix so recording starts
                // one prefix before the burst. For example, delay 50 and prefix 10 give 40 in all
                // three slots.
                acqTriggerDelay[acqIndex] = m_AcqTriggerDelay[acqIndex].Value - m_AcqPrefixTime[acqIndex].Value;
                acqTriggerDelay[numberOfBursts + acqIndex] = m_AcqTriggerDelay[acqIndex].Value - m_AcqPrefixTime[acqIndex].Value;
                acqTriggerDelay[2 * numberOfBursts + acqIndex] = m_AcqTriggerDelay[acqIndex].Value - m_AcqPrefixTime[acqIndex].Value;
            }

            // The three flags are read by name from the data dictionary on every call and decide
            // which of the branches below fills the step tables.
            Keysight.SA.Data.IBooleanParameter txpEnabled = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("TXP Enable");
            Keysight.SA.Data.IBooleanParameter semEnabled = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("SEM Enable");
            Keysight.SA.Data.IBooleanParameter evmEnabled = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("EVM Enable");

            bool txp = txpEnabled.Value;
            bool sem = semEnabled.Value;
            bool evm = evmEnabled.Value;

            //SEM = True
            if (sem == true)
            {
                //TXP, SEM, EVM = True
                if (txp == true)
                {
                    // All three enabled: each burst's main capture holds three steps, and each
                    // shifted capture holds one SEM step.
                    if (evm == true)
                    {
                        int analysisSteps = 3;
                        // These record each measurement's position inside a burst's step group on
                        // the main capture.
                        m_TxpAnalysisStepIndex = 0;
                        m_SEMAnalysisStepIndex = 1;
                        m_EVMAnalysisStepIndex = 2;

                        for (int index = 0; index < numberOfBursts; ++index)
                        {
                            //IQ Capture: Data acquisition when every meas is made using a single IQ capture
                            //Analysis steps on first capture
                            m_AnalysisStepsReference[index].Value = analysisSteps;   //Number of steps belonging to this capture
                            // Shifted captures always carry exactly one step, which is what lets
                            // their steps sit one per slot after the main groups.
                            m_AnalysisStepsReference[numberOfBursts + index].Value = 1;
                            m_AnalysisStepsReference[2 * numberOfBursts + index].Value = 1;

                            // Burst i's main-capture group occupies steps 3i, 3i+1 and 3i+2, in
                            // the order TXP, SEM, EVM, matching the indices set above.
                            m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.IEEE80211XG;              //TXP
                            m_AnalysisStepMeasBitMap[index * analysisSteps + 1].Value = (int)MacMeas.WLANCombinedSEM;      //SEM

                            m_AnalysisStepMeasBitMap[index * analysisSteps + 2].Value = (int)MacMeas.WLANEVM;              //EVM

                            //Analysis steps on second capture
                            m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + index].Value = (int)MacMeas.WLANCombinedSEM;
                            // Shifted-capture steps follow all main groups: step 3N+i for the
                            // up-shifted capture and 4N+i for the down-shifted one. This matches
                            // the order in which the creation loop consumes steps, acquisition by
                            // acquisition.
                            m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + numberOfBursts + index].Value = (int)MacMeas.WLANCombinedSEM;

                            //all relative to this particular capture
                            m_AnalysisStepOffset[index * analysisSteps].Value = m_AcqPrefixTime[index].Value;       //TXP
                            // TXP and SEM skip the leading prefix and cover only the burst
                            // duration inside the main capture.
                            m_AnalysisStepOffset[index * analysisSteps + 1].Value = m_AcqPrefixTime[index].Value;   //SEM

                            // EVM starts at the capture start instead of after the prefix.
                            m_AnalysisStepOffset[index * analysisSteps + 2].Value = 0;                              //EVM

                            // On a shifted capture of length duration + prefix, offset prefix with
                            // interval duration makes the window end exactly at the capture end.
                            m_AnalysisStepOffset[numberOfBursts * analysisSteps + index].Value = m_AcqPrefixTime[index].Value;
                            m_AnalysisStepOffset[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqPrefixTime[index].Value;

                            m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqDuration[index].Value;       //TXP
                            m_AnalysisStepInterval[index * analysisSteps + 1].Value = m_AcqDuration[index].Value;   //SEM

                            // The EVM window spans prefix + duration + prefix, which equals the
                            // main capture length built into acqDuration[i].
                            m_AnalysisStepInterval[index * analysisSteps + 2].Value = m_AcqPrefixTime[index].Value + m_AcqDuration[index].Value + m_AcqPrefixTime[index].Value;  //EVM

                            m_AnalysisStepInterval[numberOfBursts * analysisSteps + index].Value = m_AcqDuration[index].Value;
                            m_AnalysisStepInterval[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqDuration[index].Value;

                            // Every step on every capture of burst i uses burst i's expected
                            // power.
                            m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;       //TXP
                            m_AnalysisStepExpPower[index * analysisSteps + 1].Value = m_AcqExpectedPower[index].Value;   //SEM

                            m_AnalysisStepExpPower[index * analysisSteps + 2].Value = m_AcqExpectedPower[index].Value;   //EVM

                            m_AnalysisStepExpPower[numberOfBursts * analysisSteps + index].Value = m_AcqExpectedPower[index].Value;
                            m_AnalysisStepExpPower[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqExpectedPower[index].Value;
                        }
                        // Three captures per burst: main, up-shifted and down-shifted.
                        m_NumberOfAcq.Value = numberOfBursts * 3;
                    }
                    //TXP, SEM = True; EVM = false
                    else
                    {
                        // Same layout with two steps per main group: burst i uses steps 2i and
                        // 2i+1, and the shifted captures use 2N+i and 3N+i. EVM index 2 lies
                        // outside the two-step group.
                        int analysisSteps = 2;
                        m_TxpAnalysisStepIndex = 0;
                        m_SEMAnalysisStepIndex = 1;
                        m_EVMAnalysisStepIndex = 2;

                        for (int index = 0; index < numberOfBursts; ++index)
                        {
                            //IQ Capture: Data acquisition when every meas is made using a single IQ capture
                            //Analysis steps on first capture
                            m_AnalysisStepsReference[index].Value = analysisSteps;   //Number of steps belonging to this capture
                            m_AnalysisStepsReference[numberOfBursts + index].Value = 1;
                            m_AnalysisStepsReference[2 * numberOfBursts + index].Value = 1;

                            // TXP then SEM, at positions 0 and 1 as set above.
                            m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.IEEE80211XG;              //TXP
                            m_AnalysisStepMeasBitMap[index * analysisSteps + 1].Value = (int)MacMeas.WLANCombinedSEM;      //SEM


                            //Analysis steps on second capture
                            m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + index].Value = (int)MacMeas.WLANCombinedSEM;
                            // Shifted-capture SEM steps start at 2N here because the main groups
                            // take 2N slots.
                            m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + numberOfBursts + index].Value = (int)MacMeas.WLANCombinedSEM;

                            //all relative to this particular capture
                            m_AnalysisStepOffset[index * analysisSteps].Value = m_AcqPrefixTime[index].Value;       //TXP
                            m_AnalysisStepOffset[index * analysisSteps + 1].Value = m_AcqPrefixTime[index].Value;  //SEM


                            m_AnalysisStepOffset[numberOfBursts * analysisSteps + index].Value = m_AcqPrefixTime[index].Value;
                            m_AnalysisStepOffset[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqPrefixTime[index].Value;

                            m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqDuration[index].Value;       //TXP
                            m_AnalysisStepInterval[index * analysisSteps + 1].Value = m_AcqDuration[index].Value;  //SEM

                            m_AnalysisStepInterval[numberOfBursts * analysisSteps + index].Value = m_AcqDuration[index].Value;
                            m_AnalysisStepInterval[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqDuration[index].Value;

                            m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;       //TXP
                            m_AnalysisStepExpPower[index * analysisSteps + 1].Value = m_AcqExpectedPower[index].Value;   //SEM


                            m_AnalysisStepExpPower[numberOfBursts * analysisSteps + index].Value = m_AcqExpectedPower[index].Value;
                            m_AnalysisStepExpPower[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqExpectedPower[index].Value;
                        }
                        // The shifted captures are built here as well, since SEM is enabled.
                        m_NumberOfAcq.Value = numberOfBursts * 3;
                    }
                }
                //SEM and EVM = true, TXP = false
                else if (evm == true)
                {
                    // SEM and EVM only: SEM comes first at position 0 and EVM second. TXP gets
                    // index 2, outside the two-step group.
                    int analysisSteps = 2;
                    m_TxpAnalysisStepIndex = 2;
                    m_SEMAnalysisStepIndex = 0;
                    m_EVMAnalysisStepIndex = 1;

                    for (int index = 0; index < numberOfBursts; ++index)
                    {
                        //IQ Capture: Data acquisition when every meas is made using a single IQ capture
                        //Analysis steps on first capture
                        m_AnalysisStepsReference[index].Value = analysisSteps;   //Number of steps belonging to this capture
                        m_AnalysisStepsReference[numberOfBursts + index].Value = 1;
                        m_AnalysisStepsReference[2 * numberOfBursts + index].Value = 1;

                        m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.WLANCombinedSEM;      //SEM
                        // EVM on the main capture, using the whole-capture window set below.
                        m_AnalysisStepMeasBitMap[index * analysisSteps + 1].Value = (int)MacMeas.WLANEVM;

                        //Analysis steps on second capture
                        m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + index].Value = (int)MacMeas.WLANCombinedSEM;
                        m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + numberOfBursts + index].Value = (int)MacMeas.WLANCombinedSEM;

                        //all relative to this particular capture
                        m_AnalysisStepOffset[index * analysisSteps].Value = m_AcqPrefixTime[index].Value;       //SEM
                        // EVM reads from the capture start, as in the three-measurement case.
                        m_AnalysisStepOffset[index * analysisSteps + 1].Value = 0;

                        m_AnalysisStepOffset[numberOfBursts * analysisSteps + index].Value = m_AcqPrefixTime[index].Value;
                        m_AnalysisStepOffset[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqPrefixTime[index].Value;

                        m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqDuration[index].Value;       //SEM
                        m_AnalysisStepInterval[index * analysisSteps + 1].Value = m_AcqPrefixTime[index].Value + m_AcqDuration[index].Value + m_AcqPrefixTime[index].Value;   //EVM

                        m_AnalysisStepInterval[numberOfBursts * analysisSteps + index].Value = m_AcqDuration[index].Value;
                        m_AnalysisStepInterval[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqDuration[index].Value;

                        m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;       //SEM
                        m_AnalysisStepExpPower[index * analysisSteps + 1].Value = m_AcqExpectedPower[index].Value;   //EVM

                        m_AnalysisStepExpPower[numberOfBursts * analysisSteps + index].Value = m_AcqExpectedPower[index].Value;
                        m_AnalysisStepExpPower[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqExpectedPower[index].Value;
                    }
                    m_NumberOfAcq.Value = numberOfBursts * 3;
                }
                //SEM = true, TXP, EVM = false
                else
                {
                    // SEM alone: one step per main capture at index i, followed by the
                    // shifted-capture steps at N+i and 2N+i.
                    int analysisSteps = 1;
                    m_TxpAnalysisStepIndex = 2;
                    m_SEMAnalysisStepIndex = 0;
                    m_EVMAnalysisStepIndex = 1;

                    for (int index = 0; index < numberOfBursts; ++index)
                    {
                        //IQ Capture: Data acquisition when every meas is made using a single IQ capture
                        //Analysis steps on first capture
                        m_AnalysisStepsReference[index].Value = analysisSteps;   //Number of steps belonging to this capture
                        m_AnalysisStepsReference[numberOfBursts + index].Value = 1;
                        m_AnalysisStepsReference[2 * numberOfBursts + index].Value = 1;

                        m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.WLANCombinedSEM;      //SEM

                        //Analysis steps on second capture
                        m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + index].Value = (int)MacMeas.WLANCombinedSEM;
                        // With one step per main group, the up-shifted steps start at N and the
                        // down-shifted steps at 2N.
                        m_AnalysisStepMeasBitMap[numberOfBursts * analysisSteps + numberOfBursts + index].Value = (int)MacMeas.WLANCombinedSEM;

                        //all relative to this particular capture
                        m_AnalysisStepOffset[index * analysisSteps].Value = m_AcqPrefixTime[index].Value;       //SEM

                        m_AnalysisStepOffset[numberOfBursts * analysisSteps + index].Value = m_AcqPrefixTime[index].Value;
                        m_AnalysisStepOffset[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqPrefixTime[index].Value;

                        m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqDuration[index].Value;       //SEM

                        m_AnalysisStepInterval[numberOfBursts * analysisSteps + index].Value = m_AcqDuration[index].Value;
                        m_AnalysisStepInterval[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqDuration[index].Value;

                        m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;       //SEM


                        m_AnalysisStepExpPower[numberOfBursts * analysisSteps + index].Value = m_AcqExpectedPower[index].Value;
                        m_AnalysisStepExpPower[numberOfBursts * analysisSteps + numberOfBursts + index].Value = m_AcqExpectedPower[index].Value;
                    }
                    // SEM needs all three captures per burst, even when it is the only
                    // measurement.
                    m_NumberOfAcq.Value = numberOfBursts * 3;
                }
            }
            //SEM = false, TXP and EVM = true
            else if (txp == true)
            {
                // Without SEM there are no shifted captures, so only the main block of
                // m_AnalysisStepsReference is filled and read.
                if (evm == true)
                {
                    int analysisSteps = 2;
                    m_TxpAnalysisStepIndex = 0;
                    m_SEMAnalysisStepIndex = 2;
                    m_EVMAnalysisStepIndex = 1;

                    for (int index = 0; index < numberOfBursts; ++index)
                    {
                        // TXP and EVM share each main capture: TXP at step 2i and EVM at 2i+1. SEM
                        // index 2 is outside the group.
                        m_AnalysisStepsReference[index].Value = analysisSteps;
                        //Analysis step on first capture
                        m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.IEEE80211XG;              //TXP
                        m_AnalysisStepMeasBitMap[index * analysisSteps + 1].Value = (int)MacMeas.WLANEVM;              //EVM
                        //all relative to this particular capture
                        m_AnalysisStepOffset[index * analysisSteps].Value = m_AcqPrefixTime[index].Value;       //TXP
                        m_AnalysisStepOffset[index * analysisSteps + 1].Value = 0;

                        m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqDuration[index].Value;       //TXP
                        // The EVM window covers the whole main capture, which is prefix + duration
                        // + prefix long.
                        m_AnalysisStepInterval[index * analysisSteps + 1].Value = m_AcqPrefixTime[index].Value + m_AcqDuration[index].Value + m_AcqPrefixTime[index].Value;  //EVM

                        m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;       //TXP
                        m_AnalysisStepExpPower[index * analysisSteps + 1].Value = m_AcqExpectedPower[index].Value;   //EVM
                    }
                    // Only the N main captures are built, so the shifted slots mirrored earlier do
                    // not reach any acquisition.
                    m_NumberOfAcq.Value = numberOfBursts;
                }
                else
                {
                    // TXP alone: one step per burst, at index i.
                    int analysisSteps = 1;
                    m_TxpAnalysisStepIndex = 0;
                    m_SEMAnalysisStepIndex = 1;
                    m_EVMAnalysisStepIndex = 2;

                    for (int index = 0; index < numberOfBursts; ++index)
                    {
                        m_AnalysisStepsReference[index].Value = analysisSteps;
                        //Analysis step on first capture
                        m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.IEEE80211XG;              //TXP
                        //all relative to this particular capture
                        m_AnalysisStepOffset[index * analysisSteps].Value = m_AcqPrefixTime[index].Value;       //TXP

                        m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqDuration[index].Value;       //TXP

                        m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;       //TXP
                    }
                    // One capture per burst.
                    m_NumberOfAcq.Value = numberOfBursts;
                }
            }
            //EVM = true, TXP and SEM = false
            else if (evm == true)
            {
                // EVM alone: its single step sits at position 0, and the TXP and SEM indices point
                // past it.
                int analysisSteps = 1;
                m_TxpAnalysisStepIndex = 1;
                m_SEMAnalysisStepIndex = 2;
                m_EVMAnalysisStepIndex = 0;

                for (int index = 0; index < numberOfBursts; ++index)
                {
                    m_AnalysisStepsReference[index].Value = analysisSteps;
                    //Analysis step on first capture
                    m_AnalysisStepMeasBitMap[index * analysisSteps].Value = (int)MacMeas.WLANEVM;              //EVM
                    //all relative to this particular capture
                    m_AnalysisStepOffset[index * analysisSteps].Value = 0;

                    // The EVM window spans the full main capture.
                    m_AnalysisStepInterval[index * analysisSteps].Value = m_AcqPrefixTime[index].Value + m_AcqDuration[index].Value + m_AcqPrefixTime[index].Value;  //EVM

                    m_AnalysisStepExpPower[index * analysisSteps].Value = m_AcqExpectedPower[index].Value;   //EVM
                }
                // One capture per burst.
                m_NumberOfAcq.Value = numberOfBursts;
            }
            else
            {
                // No measurement selected: posts a settings-conflict error and aborts to the
                // Waiting state. This branch does not assign m_NumberOfAcq, and execution
                // continues into the loops below.
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "At least one measurement should be selected");
                OnAbort(MeasStateMachine.MeasState.Waiting);
            }
            
            //Create acquisitions
            for (int acqIndex = 0; acqIndex < m_NumberOfAcq.Value; acqIndex++)
            {
                // Acquisitions are numbered from 1. Each setting is read at slot acqIndex of the
                // three-block layout. Gain, electronic attenuation, IF bandwidth, sample interval
                // and decimation are not mirrored by this method, so the shifted captures use
                // whatever their slots already hold.
                WLANAcquisitionDescriptor acqDesc = AcquisitionDescriptorFactory.NewAcquisition(m_Sequence, acqIndex + 1, (ListSequencerRadioStandard)m_AcqRadioStandard[acqIndex].Value,
                    m_AcqFrequency[acqIndex].Value, 1, m_AcqPeakPower[acqIndex].Value, m_AcqExpectedPower[acqIndex].Value, (ListSequencerInstrumentGain)m_AcqInstrumentGainEnum[acqIndex].Value,
                    m_AcqElectronicAtten[acqIndex].Value, m_AcqTransitionTime[acqIndex].Value, acqDuration[acqIndex], (ListSequencerTriggerInput)m_AcqInputTrigger[acqIndex].Value,
                    m_AcqTriggerLevel[acqIndex].Value, acqTriggerDelay[acqIndex], 0, m_SlowIQAcqIFBW[acqIndex].Value, m_SlowIQAcqSampleInterval[acqIndex].Value,
                    m_SlowIQAcqDecimationFactor[acqIndex].Value);
                //Create Analysis Steps
                for (int asIndex = analysisStepIndex;
                asIndex < m_AnalysisStepsReference[acqIndex].Value + analysisStepIndex; ++asIndex)
                {
                    // Step numbers restart at 1 within each acquisition. For example, with all
                    // three enabled and N = 2, acquisition 0 takes steps 0–2 (numbered 1–3),
                    // acquisition 1 takes steps 3–5, acquisitions 2 and 3 take steps 6 and 7, and
                    // acquisitions 4 and 5 take steps 8 and 9.
                    WLANAnalysisStepDescriptor analysisStepDesc =
                    new WLANAnalysisStepDescriptor(acqDesc, (Int32)m_AnalysisStepMeasBitMap[asIndex].Value,
                    asIndex - analysisStepIndex + 1, Convert.ToDouble(m_AnalysisStepOffset[asIndex].Value),
                    Convert.ToDouble(m_AnalysisStepInterval[asIndex].Value), Convert.ToDouble(m_AnalysisStepExpPower[asIndex].Value));
                    // Steps are attached in table order, so their order inside the acquisition
                    // follows the positions set in the branches above.
                    acqDesc.AddAnalysisStep(analysisStepDesc);
                }
                // The cursor moves only after the inner loop, because the loop bounds depend on
                // its value at the start of this acquisition.
                analysisStepIndex += m_AnalysisStepsReference[acqIndex].Value;
                // The acquisition is appended after all its steps are attached, so the sequence
                // order matches acquisition numbering.
                m_Sequence.AddAcquisition(acqDesc);
            }

            // One combined SEM descriptor is built per burst from the burst's own frequency in
            // slot i, whether or not SEM is enabled. The list order follows burst order.
            for (int asIndex = 0; asIndex < numberOfBursts; asIndex++)
            {
                // The radio standard selects which standard's SEM object the descriptor wraps.
                switch ((ListSequencerRadioStandard)m_AcqRadioStandard[asIndex].Value)
                {
                    case ListSequencerRadioStandard.OFDM20:
                    {
                        // OFDM20 uses the WLAN11AG SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLAN11AG.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    case ListSequencerRadioStandard.DSSS:
                    {
                        // DSSS uses the WLAN11BG SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLAN11BG.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    case ListSequencerRadioStandard.OFDM:
                    {
                        // OFDM uses the WLANDSSSOFDM SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLANDSSSOFDM.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    case ListSequencerRadioStandard.N20M:
                    {
                        // N20M uses the WLAN11N20M SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLAN11N20M.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    case ListSequencerRadioStandard.N40M:
                    {
                        // N40M uses the WLAN11N40M SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLAN11N40M.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    case ListSequencerRadioStandard.W11AC20M:
                    {
                        // W11AC20M uses the WLAN11AC20M SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLAN11AC20M.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    case ListSequencerRadioStandard.W11AC40M:
                    {
                        // W11AC40M uses the WLAN11AC40M SEM object.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                m_macMeas.WLAN11AC40M.SEM, m_platformDB,
                                                                m_AcqFrequency[asIndex].Value));

                        break;
                    }
                    default:
                    {
                        // Standards without their own case fall back to the WLAN11AG SEM object,
                        // the same one used for OFDM20.
                        m_WLANCombinedSEMMeasList.Add(new WLANCombinedSEMMeasurementDescriptor(ArrayManagerObserver,
                                                                    m_macMeas.WLAN11AG.SEM, m_platformDB,
                                                                    m_AcqFrequency[asIndex].Value));
                        break;
                    }
                }
            }             
        }
        #endregion
    }
}
