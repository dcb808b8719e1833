/*
 * Exposes per-acquisition and per-analysis-step setup of the flexible capture measurement as
 * single-value and list commands and queries. List commands walk a ListValue and forward each
 * element to the single-item command with a 1-based acquisition or step number, with
 * m_RestartPendingState raised before the loop and lowered after it. List queries size an array
 * from the current acquisition or step count and fill it by ref through the matching single-item
 * query. Analysis-step values live in four flat arrays indexed by
 * FlexCapCommonFunctions.ComputeAnalysisStepReference, once CheckAnalysisStepExist accepts the
 * pair. m_NumberOfAcq and m_NumberOfAnalysisSteps bound the loops, batch commands spread one list
 * over every step of every acquisition, and a last group keeps slow IQ settings per acquisition.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;

using Agilent.Common.MemoryManager;
using Agilent.Physics;
using BriroDor.Application;

using BriroDor.Data;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Hooks;
using Keysight.SA.Physics;
using Keysight.NativeMemory;

using BriroDor.Graph;
using EDL = BriroDor.Graph.EntityDrawingLibrary;
using BriroDor.Vsa.Interfaces;

using ECL = BriroDor.Vsa.Interfaces.EntityContainmentLibrary;
using TOL = BriroDor.Vsa.Interfaces.ToleranceLibrary;

using BriroDor.Licensing;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Writes one trigger delay per acquisition: element i goes to acquisition i + 1, so a list
        /// of three values sets acquisitions 1, 2 and 3. The list length, not m_NumberOfAcq,
        /// decides how many calls are made, so extra elements are handled by whatever the
        /// single-acquisition command does with that number.
        /// </summary>
        private void AcquisitionSetupInputTriggerDelayListCommand(ListValue inputTriggerDelayList)
        {
            // Raised before the first element and lowered after the last, so the flag stays set
            // across the whole series of per-acquisition writes instead of toggling once per
            // element.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < inputTriggerDelayList.Length; i++)
            {
                AcquisitionSetupInputTriggerDelayCommand(i + 1, (double)inputTriggerDelayList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Sizes the reply from the current acquisition count, so with m_NumberOfAcq at 0 the
        /// result is an empty list. Each slot is filled by ref through the single-acquisition
        /// query, so any default that query writes appears unchanged in the list.
        /// </summary>
        private ListValue AcquisitionSetupInputTriggerDelayListQuery()
        {
            double[] InputTriggerDLYList = new double[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupInputTriggerDelayQuery(i + 1, ref InputTriggerDLYList[i]);
            }
            return new SAListValue(InputTriggerDLYList);
        }

        /// <summary>
        /// Same pattern as the trigger delay list. Each element is cast to
        /// ListSequencerTriggerOutput and forwarded with its 1-based acquisition number.
        /// </summary>
        private void AcquisitionSetupOutputTriggerTypeListCommand(ListValue outputTriggerTypeList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < outputTriggerTypeList.Length; i++)
            {
                AcquisitionSetupOutputTriggerTypeCommand(i + 1, (ListSequencerTriggerOutput)outputTriggerTypeList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Reports one trigger output type per active acquisition, in acquisition order, starting
        /// at acquisition 1.
        /// </summary>
        private ListValue AcquisitionSetupOutputTriggerTypeListQuery()
        {
            ListSequencerTriggerOutput[] outputTriggerTypeList = new ListSequencerTriggerOutput[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupOutputTriggerTypeQuery(i + 1, ref outputTriggerTypeList[i]);
            }
            return new SAListValue(outputTriggerTypeList);
        }

        /// <summary>
        /// Forwards each element as a double to AcquisitionSetupElecAttenCommand. Element i goes to
        /// acquisition i + 1, and the restart flag brackets the loop as in the other list commands.
        /// </summary>
        private void AcquisitionSetupElecAttenListCommand(ListValue elecAttenList)
        {
            m_RestartPendingState.Value = true;
            for (int i = 0; i < elecAttenList.Length; i++)
            {
                AcquisitionSetupElecAttenCommand(i + 1, (double)elecAttenList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Array length follows m_NumberOfAcq, so the reply always has one entry per active
        /// acquisition, whatever length the last list command had.
        /// </summary>
        private ListValue AcquisitionSetupElecAttenListQuery()
        {
            double[] elecAttenList = new double[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupElecAttenQuery(i + 1, ref elecAttenList[i]);
            }
            return new SAListValue(elecAttenList);
        }

        /****** Multiport Adapter *******/
        private void AcquisitionSetupMPAdapterInputListCommand(ListValue mpaInputList)
        {
            // Elements are cast to MultiportAdapterInputPort and applied to acquisitions 1 through
            // the list length. The restart flag is held for the whole loop, as in the other list
            // commands.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < mpaInputList.Length; i++)
            {
                AcquisitionSetupMPAdapterInputCommand(i + 1, (MultiportAdapterInputPort)mpaInputList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Reads the adapter input of each active acquisition, in order, through the
        /// single-acquisition query.
        /// </summary>
        private ListValue AcquisitionSetupMPAdapterInputListQuery()
        {
            MultiportAdapterInputPort[] MPAInputList = new MultiportAdapterInputPort[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupMPAdapterInputQuery(i + 1, ref MPAInputList[i]);
            }
            return new SAListValue(MPAInputList);
        }

        private void AcquisitionSetupMPAdapterGainListCommand(ListValue mpaGainList)
        {
            // Each element is cast to bool, so the list carries one boolean per acquisition, in
            // acquisition order.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < mpaGainList.Length; i++)
            {
                AcquisitionSetupMPAdapterGainCommand(i + 1, (bool)mpaGainList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Unfilled slots of a bool array start as false, so any acquisition the single query
        /// leaves untouched reads as false.
        /// </summary>
        private ListValue AcquisitionSetupMPAdapterGainListQuery()
        {
            bool[] MPAGainList = new bool[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupMPAdapterGainQuery(i + 1, ref MPAGainList[i]);
            }
            return new SAListValue(MPAGainList);
        }

        private void AcquisitionSetupCooperationTypeListCommand(ListValue cooperationTypeList)
        {
            // Each element is cast to ListSequencerCooperationType and sent to acquisition i + 1.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < cooperationTypeList.Length; i++)
            {
                AcquisitionSetupCooperationTypeCommand(i + 1, (ListSequencerCooperationType)cooperationTypeList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// One cooperation type per active acquisition, in order, filled through the
        /// single-acquisition query.
        /// </summary>
        private ListValue AcquisitionSetupCooperationTypeListQuery()
        {
            ListSequencerCooperationType[] cooperationTypeList = new ListSequencerCooperationType[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupCooperationTypeQuery(i + 1, ref cooperationTypeList[i]);
            }
            return new SAListValue(cooperationTypeList);
        }

        private void AcquisitionSetupSignalInputListCommand(ListValue signalInputList)
        {
            // Each element is cast to RfInputPort and applied to acquisition i + 1.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < signalInputList.Length; i++)
            {
                AcquisitionSetupSignalInputCommand(i + 1, (RfInputPort)signalInputList[i]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Reports the RF input of each active acquisition, sized from m_NumberOfAcq.
        /// </summary>
        private ListValue AcquisitionSetupSignalInputListQuery()
        {
            RfInputPort[] signalInputList = new RfInputPort[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                AcquisitionSetupSignalInputQuery(i + 1, ref signalInputList[i]);
            }
            return new SAListValue(signalInputList);
        }

        private void AcquisitionSetupAnalysisStepNumListCommand(ListValue analysisStepNumList)
        {
            // Element i becomes the step count of acquisition i + 1, set through
            // NumberAnalysisStepsCmd. These counts bound every step loop in this class, so
            // changing them changes which steps the per-step commands accept and how batch lists
            // are spread.
            m_RestartPendingState.Value = true;
            for (int i = 0; i < analysisStepNumList.Length; i++)
            {
                NumberAnalysisStepsCmd(i + 1, (int)analysisStepNumList[i]);
            }
            m_RestartPendingState.Value = false;

        }

        /// <summary>
        /// Each count comes from NumberAnalysisStepsQuery, so its -999 fallback would appear in any
        /// slot that query rejects.
        /// </summary>
        private ListValue AcquisitionSetupAnalysisStepNumListQuery()
        {
            int[] analysisStepNumList = new int[m_NumberOfAcq.Value];

            for (int i = 0; i < m_NumberOfAcq.Value; i++)
            {
                NumberAnalysisStepsQuery(i + 1, ref analysisStepNumList[i]);
            }
            return new SAListValue(analysisStepNumList);
        }

        /// <summary>
        /// Stores one step's offset. A pair rejected by CheckAnalysisStepExist is dropped without a
        /// write. Otherwise the pair maps to one flat index shared by all four step arrays, so the
        /// offset, interval, bitmap and expected power of a step sit at the same position.
        /// </summary>
        private void AnalysisStepSetupOffsetCommand(int acqNumber, int stepNumber, double offset)
        {
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            m_AnalysisStepOffset[commandReference].Value = offset;

        }

        private void AnalysisStepSetupOffsetQuery(int acqNumber, int stepNumber, ref double offset)
        {
            // Seeded before the existence check, so a rejected pair reads back as -1. List queries
            // built on this method then carry -1 in that slot.
            offset = -1;
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            offset = m_AnalysisStepOffset[commandReference].Value;
        }

        /// <summary>
        /// Same existence check and flat index as the offset command, writing
        /// m_AnalysisStepInterval instead.
        /// </summary>
        private void AnalysisStepSetupIntervalCommand(int acqNumber, int stepNumber, double interval)
        {
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            m_AnalysisStepInterval[commandReference].Value = interval;

        }


        private void AnalysisStepSetupIntervalQuery(int acqNumber, int stepNumber, ref double interval)
        {
            // A rejected pair reads back as -1, as in the offset query.
            interval = -1;
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            interval = m_AnalysisStepInterval[commandReference].Value;
        }

        /// <summary>
        /// Validates in two stages. The step must exist, and then the bitmap must suit the radio
        /// standard stored for the acquisition. A bitmap that fails the second check posts a
        /// SettingsConflict error naming the bitmap, the standard and the acquisition text, and
        /// leaves the stored bitmap unchanged.
        /// </summary>
        private void AnalysisStepSetupMeasBitmapCommand(int acqNumber, int stepNumber, int measBitmap)
        {
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            // The radio standard is held per acquisition at index acqNumber - 1, so every step of
            // one acquisition is checked against the same standard.
            ListSequencerRadioStandard radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[acqNumber - 1].Value;
            if (!FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(radioStandard, measBitmap))
            {
                string errorStr = "Measurement Bitmap " + measBitmap + " not available in Radio Standard " + radioStandard + FlexCapCommonFunctions.buildErrorString(acqNumber);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorStr);
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            m_AnalysisStepMeasBitMap[commandReference].Value = measBitmap;
        }

        private void AnalysisStepSetupMeasBitmapQuery(int acqNumber, int stepNumber, ref int measBitmap)
        {
            // A missing step reads as -1, a value callers can tell apart from a stored bitmap only
            // if stored bitmaps are never negative.
            measBitmap = -1;
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            measBitmap = m_AnalysisStepMeasBitMap[commandReference].Value;
        }

        /// <summary>
        /// Writes expected power at the step's flat index after the same existence check. The value
        /// itself is not range-checked here.
        /// </summary>
        private void AnalysisStepSetupExpectedPowerCommand(int acqNumber, int stepNumber, double expectedPower)
        {
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            m_AnalysisStepExpPower[commandReference].Value = expectedPower;

        }

        private void AnalysisStepSetupExpectedPowerQuery(int acqNumber, int stepNumber, ref double expectedPower)
        {
            // A rejected pair yields -1.
            expectedPower = -1;
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            expectedPower = m_AnalysisStepExpPower[commandReference].Value;
        }

        /// <summary>
        /// Spreads one list over all steps of all acquisitions in order, starting at acquisition 1
        /// step 1. A shorter list wraps around: with values [a, b] and acquisitions holding 2 and 1
        /// steps, the steps receive a, b, a. A longer list is refused by
        /// checkAnalysisStepListLength before any write.
        /// </summary>
        private void AnalysisStepBatchSetupOffsetListCommand(ListValue offsetList)
        {
            int offsetListIndex = 0;
            // The length check runs before the restart flag is raised, so a refused list leaves
            // both the flag and every step untouched.
            if (!checkAnalysisStepListLength(offsetList))
            {
                return;
            }
            m_RestartPendingState.Value = true;
            for (int acqCount = 0; acqCount < m_NumberOfAcq.Value; acqCount++)
            {
                for (int stepCount = 0; stepCount < m_NumberOfAnalysisSteps[acqCount].Value; stepCount++)
                {
                    // The index only reaches the list length by stepping one past the end, so a
                    // single subtraction brings it back to 0 and restarts the list.
                    if (offsetListIndex >= offsetList.Length)
                    {
                        offsetListIndex -= offsetList.Length;
                    }
                    AnalysisStepSetupOffsetCommand(acqCount + 1, stepCount + 1, (double)offsetList[offsetListIndex]);
                    offsetListIndex++;
                }
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Reads the flat arrays from index 0 up to the total given by GetTotalAnalysisSteps
        /// instead of walking acquisition and step numbers. The order is therefore the order of the
        /// flat indexes.
        /// </summary>
        private SAListValue<double> AnalysisStepBatchSetupOffsetListQuery()
        {
            int totalAnalysisSteps = FlexCapCommonFunctions.GetTotalAnalysisSteps();
            double[] offsetList = new double[totalAnalysisSteps];
            for (int analysisStepCount = 0; analysisStepCount < totalAnalysisSteps; analysisStepCount++)
            {
                offsetList[analysisStepCount] = m_AnalysisStepOffset[analysisStepCount].Value;
            }
            return new SAListValue<double>(offsetList);
        }

        /// <summary>
        /// Same wrap-around spread as the offset batch, applied to intervals. For example, one
        /// value of 5 with three steps in total sets all three steps to 5.
        /// </summary>
        private void AnalysisStepBatchSetupIntervalListCommand(ListValue intervalList)
        {
            int intervalListIndex = 0;
            if (!checkAnalysisStepListLength(intervalList))
            {
                return;
            }
            m_RestartPendingState.Value = true;
            for (int acqCount = 0; acqCount < m_NumberOfAcq.Value; acqCount++)
            {
                for (int stepCount = 0; stepCount < m_NumberOfAnalysisSteps[acqCount].Value; stepCount++)
                {
                    if (intervalListIndex >= intervalList.Length)
                    {
                        intervalListIndex -= intervalList.Length;
                    }
                    AnalysisStepSetupIntervalCommand(acqCount + 1, stepCount + 1, (double)intervalList[intervalListIndex]);
                    intervalListIndex++;
                }
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Flat read of m_AnalysisStepInterval over the total step count, like the offset batch
        /// query.
        /// </summary>
        private SAListValue<double> AnalysisStepBatchSetupIntervalListQuery()
        {
            int totalAnalysisSteps = FlexCapCommonFunctions.GetTotalAnalysisSteps();
            double[] intervalList = new double[totalAnalysisSteps];
            for (int analysisStepCount = 0; analysisStepCount < totalAnalysisSteps; analysisStepCount++)
            {
                intervalList[analysisStepCount] = m_AnalysisStepInterval[analysisStepCount].Value;
            }
            return new SAListValue<double>(intervalList);
        }

        /// <summary>
        /// Same spread for bitmaps. Each write goes through AnalysisStepSetupMeasBitmapCommand, so
        /// a value that does not fit an acquisition's radio standard posts an error for that step,
        /// and the loop goes on to the next step.
        /// </summary>
        private void AnalysisStepBatchSetupMeasBitmapListCommand(ListValue measBitmapList)
        {
            int measBitmapIndex = 0;
            if (!checkAnalysisStepListLength(measBitmapList))
            {
                return;
            }
            m_RestartPendingState.Value = true;
            for (int acqCount = 0; acqCount < m_NumberOfAcq.Value; acqCount++)
            {
                for (int stepCount = 0; stepCount < m_NumberOfAnalysisSteps[acqCount].Value; stepCount++)
                {
                    if (measBitmapIndex >= measBitmapList.Length)
                    {
                        measBitmapIndex -= measBitmapList.Length;
                    }
                    AnalysisStepSetupMeasBitmapCommand(acqCount + 1, stepCount + 1, (int)measBitmapList[measBitmapIndex]);
                    measBitmapIndex++;
                }
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Returns the bitmaps by flat index over the total step count.
        /// </summary>
        private SAListValue<int> AnalysisStepBatchSetupMeasBitmapListQuery()
        {
            int totalAnalysisSteps = FlexCapCommonFunctions.GetTotalAnalysisSteps();
            int[] measBitmapList = new int[totalAnalysisSteps];
            for (int analysisStepCount = 0; analysisStepCount < totalAnalysisSteps; analysisStepCount++)
            {
                measBitmapList[analysisStepCount] = m_AnalysisStepMeasBitMap[analysisStepCount].Value;
            }
            return new SAListValue<int>(measBitmapList);
        }

        /// <summary>
        /// Same wrap-around spread for expected power across every step of every acquisition.
        /// </summary>
        private void AnalysisStepBatchSetupExpectedPowerListCommand(ListValue expectedPowerList)
        {
            int expectedPowerListIndex = 0;
            if (!checkAnalysisStepListLength(expectedPowerList))
            {
                return;
            }
            m_RestartPendingState.Value = true;
            for (int acqCount = 0; acqCount < m_NumberOfAcq.Value; acqCount++)
            {
                for (int stepCount = 0; stepCount < m_NumberOfAnalysisSteps[acqCount].Value; stepCount++)
                {
                    if (expectedPowerListIndex >= expectedPowerList.Length)
                    {
                        expectedPowerListIndex -= expectedPowerList.Length;
                    }
                    AnalysisStepSetupExpectedPowerCommand(acqCount + 1, stepCount + 1, (double)expectedPowerList[expectedPowerListIndex]);
                    expectedPowerListIndex++;
                }
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Flat read of expected power over the total step count.
        /// </summary>
        private SAListValue<double> AnalysisStepBatchSetupExpectedPowerListQuery()
        {
            int totalAnalysisSteps = FlexCapCommonFunctions.GetTotalAnalysisSteps();
            double[] expectedPowerList = new double[totalAnalysisSteps];
            for (int analysisStepCount = 0; analysisStepCount < totalAnalysisSteps; analysisStepCount++)
            {
                expectedPowerList[analysisStepCount] = m_AnalysisStepExpPower[analysisStepCount].Value;
            }
            return new SAListValue<double>(expectedPowerList);
        }

        /// <summary>
        /// Accepts any list no longer than the total step count across acquisitions. A longer list
        /// posts a SettingsConflict error and returns false, and every batch command then returns
        /// before touching the restart flag or any step.
        /// </summary>
        private bool checkAnalysisStepListLength(ListValue analysisStepList)
        {
            int totalAnalysisSteps = FlexCapCommonFunctions.GetTotalAnalysisSteps();

            if (analysisStepList.Length > totalAnalysisSteps)
            {
                string errorStr = "Analysis Step List Length exceeds the number of Analysis steps";
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorStr);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the offsets of one acquisition, with element i going to step i + 1. No up-front
        /// length check is made. Each element relies on the per-step command to drop steps that do
        /// not exist, so a list longer than the step count writes only the existing steps.
        /// </summary>
        private void AnalysisStepSetupOffsetListCommand(int acqNumber, ListValue offsetList)
        {
            m_RestartPendingState.Value = true;
            for (int stepCount = 0; stepCount < offsetList.Length; stepCount++)
            {
                AnalysisStepSetupOffsetCommand(acqNumber, stepCount + 1, (double)offsetList[stepCount]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Returns an empty list for an acquisition rejected by CheckAcqExist. Otherwise the array
        /// length is that acquisition's step count, read at index acqNumber - 1.
        /// </summary>
        private SAListValue<double> AnalysisStepSetupOffsetListQuery(int acqNumber)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return new SAListValue<double>(new double[0]);
            }
            double[] analysisStepsOffsetList = new double[m_NumberOfAnalysisSteps[acqNumber - 1].Value];

            for (int i = 0; i < analysisStepsOffsetList.Length; i++)
            {
                AnalysisStepSetupOffsetQuery(acqNumber, i + 1, ref analysisStepsOffsetList[i]);
            }
            return new SAListValue<double>(analysisStepsOffsetList);
        }

        /// <summary>
        /// Per-acquisition interval list. Element i goes to step i + 1, and the per-step existence
        /// check drops elements past the step count.
        /// </summary>
        private void AnalysisStepSetupIntervalListCommand(int acqNumber, ListValue intervalList)
        {
            m_RestartPendingState.Value = true;
            for (int stepCount = 0; stepCount < intervalList.Length; stepCount++)
            {
                AnalysisStepSetupIntervalCommand(acqNumber, stepCount + 1, (double)intervalList[stepCount]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Empty for an unknown acquisition. Otherwise there is one interval per step, filled
        /// through the single-step query.
        /// </summary>
        private SAListValue<double> AnalysisStepSetupIntervalListQuery(int acqNumber)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return new SAListValue<double>(new double[0]);
            }
            double[] analysisStepsIntervalList = new double[m_NumberOfAnalysisSteps[acqNumber - 1].Value];

            for (int i = 0; i < analysisStepsIntervalList.Length; i++)
            {
                AnalysisStepSetupIntervalQuery(acqNumber, i + 1, ref analysisStepsIntervalList[i]);
            }
            return new SAListValue<double>(analysisStepsIntervalList);
        }

        /// <summary>
        /// Each element passes the same radio-standard check as a single bitmap write. A mismatch
        /// posts an error for that step only, and the remaining elements are still applied.
        /// </summary>
        private void AnalysisStepSetupMeasBitmapListCommand(int acqNumber, ListValue measBitmapList)
        {
            m_RestartPendingState.Value = true;
            for (int stepCount = 0; stepCount < measBitmapList.Length; stepCount++)
            {
                AnalysisStepSetupMeasBitmapCommand(acqNumber, stepCount + 1, (int)measBitmapList[stepCount]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Empty for an unknown acquisition. Otherwise each step's bitmap is read in step order.
        /// </summary>
        private SAListValue<int> AnalysisStepSetupMeasBitmapListQuery(int acqNumber)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return new SAListValue<int>(new int[0]);
            }
            int[] analysisStepsMeasBitmapList = new int[m_NumberOfAnalysisSteps[acqNumber - 1].Value];

            for (int i = 0; i < analysisStepsMeasBitmapList.Length; i++)
            {
                AnalysisStepSetupMeasBitmapQuery(acqNumber, i + 1, ref analysisStepsMeasBitmapList[i]);
            }
            return new SAListValue<int>(analysisStepsMeasBitmapList);
        }

        /// <summary>
        /// Element i sets the expected power of step i + 1 in the given acquisition.
        /// </summary>
        private void AnalysisStepSetupExpectedPowerListCommand(int acqNumber, ListValue expectedPowerList)
        {
            m_RestartPendingState.Value = true;
            for (int stepCount = 0; stepCount < expectedPowerList.Length; stepCount++)
            {
                AnalysisStepSetupExpectedPowerCommand(acqNumber, stepCount + 1, (double)expectedPowerList[stepCount]);
            }
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Empty for an unknown acquisition. Otherwise one expected power per step.
        /// </summary>
        private SAListValue<double> AnalysisStepSetupExpectedPowerListQuery(int acqNumber)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return new SAListValue<double>(new double[0]);
            }
            double[] analysisStepsExpectedPowerList = new double[m_NumberOfAnalysisSteps[acqNumber - 1].Value];

            for (int i = 0; i < analysisStepsExpectedPowerList.Length; i++)
            {
                AnalysisStepSetupExpectedPowerQuery(acqNumber, i + 1, ref analysisStepsExpectedPowerList[i]);
            }
            return new SAListValue<double>(analysisStepsExpectedPowerList);
        }


        /// <summary>
        /// Sets the step count of one acquisition at index acqNumber - 1. An acquisition rejected
        /// by CheckAcqExist is ignored, and the count itself is not range-checked here.
        /// </summary>
        public void NumberAnalysisStepsCmd(int acqNumber, int numberAnalysisSteps)
        {
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return;
            }
            m_NumberOfAnalysisSteps[acqNumber - 1].Value = numberAnalysisSteps;

        }

        public void NumberAnalysisStepsQuery(int acqNumber, ref int numberAnalysisSteps)
        {
            // -999 marks an acquisition rejected by CheckAcqExist and is left in place when the
            // check fails.
            numberAnalysisSteps = -999;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                return;
            }
            numberAnalysisSteps = m_NumberOfAnalysisSteps[acqNumber - 1].Value;
        }

        /// <summary>
        /// Public entry that raises the restart flag around the full setup and reports failures
        /// through the message service rather than by throwing.
        /// </summary>
        public void AnalysisStepSetupCmd(int acqNumber, int stepNumber, double offset, double interval, int measBitmap, double expectedPower)
        {
            m_RestartPendingState.Value = true;
            AnalysisStepSetupCmd(acqNumber, stepNumber, offset, interval, measBitmap, expectedPower, false);
            m_RestartPendingState.Value = false;
        }
        /// <summary>
        /// Checks the acquisition, then the step, then the bitmap against the acquisition's radio
        /// standard, and writes all four values only after every check passes, so a rejected call
        /// changes nothing. With throwException set, each failure raises InvalidOperationException
        /// with the same text that would otherwise be posted as SettingsConflict.
        /// </summary>
        public void AnalysisStepSetupCmd(int acqNumber, int stepNumber, double offset, double interval, int measBitmap, double expectedPower, bool throwException)
        {
            if (acqNumber > m_NumberOfAcq.Value)
            {
                string errorStr = "Acquisition " + acqNumber + " not exist";

                if (throwException)
                {
                    throw new InvalidOperationException(errorStr);
                }
                else
                {
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorStr);
                }
                return;
            }

            // Indexes m_NumberOfAnalysisSteps with acqNumber - 1, so it depends on the acquisition
            // check above having passed first.
            if (stepNumber > m_NumberOfAnalysisSteps[acqNumber - 1].Value)
            {
                string errorStr = "Acquisition " + acqNumber + " Analysis step " + stepNumber + " not exist";
                if (throwException)
                {
                    throw new InvalidOperationException(errorStr);
                }
                else
                {
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorStr);
                }
                return;
            }

            var radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[acqNumber - 1].Value;

            if (!FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(radioStandard, measBitmap))
            {
                string errorStr = "Measurement Bitmap " + measBitmap + " not available in Radio Standard " + radioStandard + FlexCapCommonFunctions.buildErrorString(acqNumber);
                if (throwException)
                {
                    throw new InvalidOperationException(errorStr);
                }
                else
                {
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errorStr);
                }
                return;
            }

            // One flat index serves all four writes, keeping the four values of a step aligned
            // across the arrays.
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);
            m_AnalysisStepOffset[commandReference].Value = offset;
            m_AnalysisStepInterval[commandReference].Value = interval;
            m_AnalysisStepMeasBitMap[commandReference].Value = measBitmap;
            m_AnalysisStepExpPower[commandReference].Value = expectedPower;
        }

        /// <summary>
        /// A rejected pair yields 0 in all four outputs here, unlike the single-value queries,
        /// which fall back to -1.
        /// </summary>
        public void AnalysisStepSetupQuery(int acqNumber, int stepNumber, ref double offset, ref double interval, ref int measBitmap, ref double expectedPower)
        {
            if (!FlexCapCommonFunctions.CheckAnalysisStepExist(acqNumber, stepNumber))
            {
                offset = 0;
                interval = 0;
                measBitmap = 0;
                expectedPower = 0;
                return;
            }
            int commandReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqNumber, stepNumber);

            offset = m_AnalysisStepOffset[commandReference].Value;
            interval = m_AnalysisStepInterval[commandReference].Value;
            measBitmap = m_AnalysisStepMeasBitMap[commandReference].Value;
            expectedPower = m_AnalysisStepExpPower[commandReference].Value;
        }

        /****** SlowIQ Mode Commands *******/

        private void SlowIQActualSampleRateQuery(int acqNumber, ref double acqSampleRate)
        {
            // Bounded by m_SlowIQAcqNumber, a count kept apart from m_NumberOfAcq. A number above
            // it posts DataOutOfRange and reports a rate of 0.
            if (acqNumber > m_SlowIQAcqNumber.Value)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.DataOutOfRange, "Acquisition not exist.");
                acqSampleRate = 0;
                return;
            }
            // Read straight from an array element without .Value, unlike the setup fields in this
            // class.
            acqSampleRate = m_SlowIQActualSampleRate[acqNumber - 1];
        }
        private void SlowIQAcqPointsQuery(int acqNumber, ref int acqIQPoints)
        {
            // Same bound as the sample-rate query. An acquisition out of range reports -1 points
            // after posting DataOutOfRange.
            if (acqNumber > m_SlowIQAcqNumber.Value)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.DataOutOfRange, "Acquisition not exist.");
                acqIQPoints = -1;
                return;
            }
            // The stored point count is cast to int, which drops any fractional part.
            acqIQPoints = (int)m_SlowIQAcqPoints[acqNumber - 1];
        }
        private void SlowIQAcquisitionIFBWCommand(int acqNumber, double acqIFBW)
        {
            // Indexes with acqNumber - 1 and makes no range check here, so the caller must pass a
            // number from 1 upward that fits m_SlowIQAcqIFBW.
            m_SlowIQAcqIFBW[acqNumber - 1].Value = acqIFBW;
        }

        private void SlowIQAcquisitionIFBWQuery(int acqNumber, ref double acqIFBW)
        {
            acqIFBW = m_SlowIQAcqIFBW[acqNumber - 1].Value;
        }

        /// <summary>
        /// Writes every slot up to MAX_NUM_OF_ACQUISITIONS, not only the acquisitions in use, so
        /// acquisitions enabled later already hold this IFBW until they are set on their own.
        /// </summary>
        private void SlowIQAllIFBWCommand(double acqIFBW)
        {
            m_RestartPendingState.Value = true;
            for (int acqCount = 0; acqCount < FlexCapConstants.MAX_NUM_OF_ACQUISITIONS; acqCount++)
            {
                m_SlowIQAcqIFBW[acqCount].Value = acqIFBW;
            }
            m_RestartPendingState.Value = false;
        }

        private void SlowIQAcquisitionSampleIntervalCommand(int acqNumber, double acqSampleInterval)
        {
            // Same unchecked acqNumber - 1 indexing as the IFBW command.
            m_SlowIQAcqSampleInterval[acqNumber - 1].Value = acqSampleInterval;
        }

        private void SlowIQAcquisitionSampleIntervalQuery(int acqNumber, ref double acqSampleInterval)
        {
            acqSampleInterval = m_SlowIQAcqSampleInterval[acqNumber - 1].Value;
        }

        /// <summary>
        /// Fills all MAX_NUM_OF_ACQUISITIONS slots with one sample interval, with the restart flag
        /// held for the whole loop.
        /// </summary>
        private void SlowIQAllSampleIntervalCommand(double acqSampleInterval)
        {
            m_RestartPendingState.Value = true;
            for (int acqCount = 0; acqCount < FlexCapConstants.MAX_NUM_OF_ACQUISITIONS; acqCount++)
            {
                m_SlowIQAcqSampleInterval[acqCount].Value = acqSampleInterval;
            }
            m_RestartPendingState.Value = false;
        }
    }
}
