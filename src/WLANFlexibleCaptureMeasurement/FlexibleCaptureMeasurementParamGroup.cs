/*
 * Serves list-sequencer results for a WLAN flexible capture measurement and links it to a MAC
 * measurement object. GetObjectReference binds the fields to data-dictionary parameters by name,
 * and ConstructRelationWithMac creates the MAC measurement, the sequence descriptor and the
 * diagnostic parameter group. The fetch methods share one float array, m_MeasReadFetchAllResults.
 * Each fetch clears it, writes a placeholder at element 0, appends results, and overwrites element
 * 0 with the final length. When m_SequenceParameterChanged is set, the fetch methods skip result
 * retrieval.
 */
using Ccl = Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement
    {
        #region LIST Sweep

        /// <summary>
        /// Looks up every parameter by its dictionary name and stores it in a field, so the fetch
        /// methods below can read values such as m_NumberOfAcq.Value and m_NumberOfAnalysisSteps[i]
        /// directly; it has to run before any of them.
        /// </summary>
        private void GetObjectReference()
        {
            // List Sweep
            m_NumberOfAcq = DataDictionary.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
            m_NumberOfBursts = DataDictionary.SafeGet<IIntParameter>("List Seq Number of Bursts");
            m_AnalysisStepsReference = DataDictionary.SafeGet<IIntParameterArray>("List Seq Analysis Steps Reference");
            m_AcqRadioStandard = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Radio Standard");
            m_AcqFrequency = DataDictionary.SafeGet<IFrequencyParameterArray>("List Seq Acq Frequency");
            m_AcqPeakPower = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Peak Power");
            m_AcqExpectedPower = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Expected Power");
            m_AcqElectronicAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("List Seq Acq Elec Atten");
            m_AcqInstrumentGainEnum = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Inst Gain Enum");
            m_AcqPrefixTime = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Prefix Time");
            m_AcqTransitionTime = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Transition Time");
            m_AcqDuration = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Duration");
            m_AcqInputTrigger = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Input Trigger");
            m_AcqTriggerLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Acq Trigger Level");
            m_AcqTriggerDelay = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Trigger Delay");
            // The Shadow entries are separate dictionary parameters from the live arrays above, so
            // binding one set does not bind the other.
            m_AcqRadioStandardShadow = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Radio Standard Shadow");
            m_AcqFrequencyShadow = DataDictionary.SafeGet<IFrequencyParameterArray>("List Seq Acq Frequency Shadow");
            m_AcqPeakPowerShadow = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Peak Power Shadow");
            m_AcqExpectedPowerShadow = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Expected Power Shadow");
            m_AcqPrefixTimeShadow = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Prefix Time Shadow");
            m_AcqTransitionTimeShadow = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Transition Time Shadow");
            m_AcqDurationShadow = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Duration Shadow");
            m_AcqInputTriggerShadow = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Input Trigger Shadow");
            m_AcqTriggerLevelShadow = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Acq Trigger Level Shadow");
            m_AcqTriggerDelayShadow = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Trigger Delay Shadow");
            // m_NumberOfAnalysisSteps holds one count per acquisition; the fetch methods index it
            // with acqNumber - 1 to check a requested step number.
            m_NumberOfAnalysisSteps = DataDictionary.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
            m_AnalysisStepOffset = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Analysis Step Offset");
            m_AnalysisStepInterval = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Analysis Step Interval");
            m_AnalysisStepMeasBitMap = DataDictionary.SafeGet<IIntParameterArray>("List Seq Analysis Step Meas Bit Map");
            m_AnalysisStepExpPower = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Analysis Step Expected Power");

            // List Fail Pass
            m_TxPowerFail = DataDictionary.SafeGet<IListParameter>("TxPower Fail");
            m_TXOutputFail = DataDictionary.SafeGet<IListParameter>("TXOutput Fail");
            m_EVMFail = DataDictionary.SafeGet<IListParameter>("EVM Fail");

            // List Meas Read Fetch
            m_MeasReadFetchAcqNumber = DataDictionary.SafeGet<IIntParameter>("MeasReadFetchAcquisitionNumber");
            m_MeasReadFetchStepNumber = DataDictionary.SafeGet<IIntParameter>("MeasReadFetchAnalysisStepNumber");
            m_MeasReadFetchMeasBitmap = DataDictionary.SafeGet<IIntParameter>("MeasReadFetchMeasBitmap");
            m_MeasReadFetchType = DataDictionary.SafeGet<IIntParameter>("MeasReadFetchBasicIQBinary");

            // List Result Retrieval
            m_SeqAnalyzerOpMode = DataDictionary.SafeGet<IEnumParameter>("SeqAnalyzerOpMode");

            // list more IQ
            m_SlowIQStatus = DataDictionary.SafeGet<IEnumParameter>("SlowIQStatus");
            m_SlowIQAcqNumber = DataDictionary.SafeGet<IIntParameter>("SlowIQAcqNumber");
            m_SlowIQStoringPath = DataDictionary.SafeGet<IStringParameter>("SlowIQStoringPath");
            m_SimulationState = DataDictionary.SafeGet<IEnumParameter>("Simulation State");

            // Lets the shared helper bind further references on this instance from the same
            // dictionary.
            FlexCapCommonFunctions.UpdateObjectReference(DataDictionary, this);
            m_SeqPassFail = DataDictionary.SafeGet<IDoubleParameter>("SequencePassFail");
            m_SlowIQAcqIFBW = DataDictionary.SafeGet<IFrequencyParameterArray>("SlowIQAcqIFBW");
            m_SlowIQAcqDecimationFactor = DataDictionary.SafeGet<IIntParameterArray>("SlowIQAcqDecimationFactor");
            m_SlowIQAcqSampleInterval = DataDictionary.SafeGet<ITimeParameterArray>("SlowIQAcqSampleInterval");

            // The Actual entries are bound beside the requested settings above, such as
            // m_AcqElectronicAtten, under different dictionary names.
            m_ActualMechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("List Seq Actual Mech Atten");
            m_ActualIfGain = DataDictionary.SafeGet<IEnumParameter>("List Seq Actual IF Gain");
            m_ActualAcqElectronicAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("List Seq Actual Acq Elec Atten");
            m_ActualPreampMode = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Actual Acq Preamp Mode");
        }

        private void InitializeEvents()
        {
        }

        /// <summary>
        /// Any index other than 1 returns an empty float list, so cases 2 and 3 produce the same
        /// result as an unknown index.
        /// </summary>
        private Ccl.ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 1:
                    return MeasReadFetchAllResults();
                case 2:
                case 3:
                default:
                    return new SAListValue(new float[] { });
            }
        }

        /// <summary>
        /// Fills the shared array for one acquisition (1-based) and returns it as a list value with
        /// the length header in element 0.
        /// </summary>
        private Ccl.ListValue MeasReadFetchAcqResults(int acqNumber)
        {
            bool isValid = false;
            // Only the upper bound is checked. With m_NumberOfAcq at 4, acquisition 5 takes the
            // error branch and acquisition 4 is fetched.
            if (acqNumber <= m_NumberOfAcq.Value)
            {
                isValid = true;
            }
            if (!isValid)
            {
                // Clearing the array here means the error reply carries no values left over from
                // an earlier fetch.
                m_MeasReadFetchAllResults.ResetArray();
                m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIStatus_SettingsConflict,
                    "Acquisition " + acqNumber + " not exist");
            }
            else
            {
                // If sequence parameter is changed without hitting RUN, do not retrieve measurement results.
                if (!m_SequenceParameterChanged)
                {
                    try
                    {
                        // Reset results array. 1 for header byte
                        m_MeasReadFetchAllResults.ResetArray();

                        // Write to header byte for endianess and floating point.
                        m_MeasReadFetchAllResults.Add(-1f);
                        // This 1f stays where it is, so the data from the remote result manager
                        // starts at element 2.
                        m_MeasReadFetchAllResults.Add(1f);

                        // The remote result manager appends the acquisition's results to the same
                        // array, filtered by the bitmap the caller stored in
                        // m_MeasReadFetchMeasBitmap.
                        m_RemoteResultManager.GetAcquisitionRemoteResults(acqNumber, m_MeasReadFetchAllResults, m_MeasReadFetchMeasBitmap.Value);
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        // The exception is caught, so the caller still receives the values
                        // appended before it was thrown, together with an error message.
                        m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIStatus_OutOfMemory,
                            "Results truncated");
                    }
                    finally
                    {
                        // Write into the header byte how long the result is.
                        m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
                    }
                }
            }
            // When m_SequenceParameterChanged is set, nothing above touches the array, so this
            // returns whatever the previous fetch left in it.
            return BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }

        /// <summary>
        /// Returns a one-element list with the actual average count of the given acquisition and
        /// step. It returns an empty list when the numbers are out of range or the sequence
        /// parameters changed.
        /// </summary>
        private Ccl.ListValue MeasReadFetchAcqAndStepAverageNum(int acqNumber, int stepNumber)
        {
            bool isValid = false;
            double[] returnArray = new double[] { };
            // Because && short-circuits, m_NumberOfAnalysisSteps is indexed only when the
            // acquisition number passed the first check. With 2 acquisitions, a request for
            // acquisition 3 never reaches index 2.
            if (acqNumber <= m_NumberOfAcq.Value &&
                stepNumber <= m_NumberOfAnalysisSteps[acqNumber - 1].Value)
            {
                isValid = true;
            }

            if (!isValid)
            {
                m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIStatus_SettingsConflict,
                    "Acquisition " + acqNumber + " Analysis step " + stepNumber + " not exist");
            }
            else
            {
                // If sequence parameter is changed without hitting RUN, do not retrieve measurement results.
                if (!m_SequenceParameterChanged)
                {
                    // The caller's 1-based acquisition and step numbers become the 0-based indexes
                    // that the sequence descriptor takes.
                    returnArray = new double[]{m_Sequence.Acquisition(acqNumber - 1).
                    LogicalAnalysisStep(stepNumber - 1).ActualAverageCount};
                }
            }
            // If neither branch filled returnArray, the empty array created at the top is
            // returned.
            return new SAListValue<double>(returnArray);
        }


        /// <summary>
        /// Works like MeasReadFetchAcqResults, but fetches one analysis step of one acquisition and
        /// uses the same range check as MeasReadFetchAcqAndStepAverageNum.
        /// </summary>
        private Ccl.ListValue MeasReadFetchAcqAndStepResults(int acqNumber, int stepNumber)
        {
            bool isValid = false;
            if (acqNumber <= m_NumberOfAcq.Value &&
                stepNumber <= m_NumberOfAnalysisSteps[acqNumber - 1].Value)
            {
                isValid = true;
            }

            if (!isValid)
            {
                m_MeasReadFetchAllResults.ResetArray();
                m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIStatus_SettingsConflict, 
                    "Acquisition " + acqNumber + " Analysis step " + stepNumber + " not exist");
            }
            else
            {
                // If sequence parameter is changed without hitting RUN, do not retrieve measurement results.
                if (!m_SequenceParameterChanged)
                {
                    try
                    {
                        // Reset results array. 1 for header byte
                        m_MeasReadFetchAllResults.ResetArray();

                        // Write to header byte for endianess and floating point.
                        m_MeasReadFetchAllResults.Add(-1f);
                        m_MeasReadFetchAllResults.Add(1f);

                        // The step results are appended after the -1f and 1f header, filtered by
                        // the same caller-set bitmap.
                        m_RemoteResultManager.GetAnalysisStepRemoteResults(acqNumber, stepNumber, m_MeasReadFetchAllResults, m_MeasReadFetchMeasBitmap.Value);
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIStatus_OutOfMemory,
                            "Results truncated");
                    }
                    finally
                    {
                        // Write into the header byte how long the result is.
                        m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;
                    }
                }
            }
            return BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }

        /// <summary>
        /// Builds one flat float array covering every burst: TX power, then EVM, then SEM values
        /// for burst 0, then the same for burst 1, and so on. Element 0 holds the total length.
        /// </summary>
        private Ccl.ListValue MeasReadFetchAllResults()
        {
            // If sequence parameter is changed without hitting RUN, do not retrieve measurement results.
            if (!m_SequenceParameterChanged)
            {
                try
                {
                    // Reset results array. 1 for header byte
                    m_MeasReadFetchAllResults.ResetArray();
                    // Only the length placeholder is written here. Unlike the per-acquisition
                    // fetches there is no 1f, so burst data starts at element 1.
                    m_MeasReadFetchAllResults.Add(-1f);

                    // With zero bursts the loop body never runs, and the result holds only element
                    // 0.
                    int itemCount = m_NumberOfBursts.Value;
                    int itemBitmap = 2;
                    int itemArrayIndex = 0;
                    // -999f is the value written for every result whose measurement descriptor is
                    // missing.
                    float resultRead = -999f;

                    // The order of these three arrays fixes the order of values in the output for
                    // each burst. The EVM array lists 19 results.
                    BriroDor.MAC.ListSequencerWLANTxPowerResults[] txPowerResults = new[]{
                        BriroDor.MAC.ListSequencerWLANTxPowerResults.Average,
                        BriroDor.MAC.ListSequencerWLANTxPowerResults.Peak,
                        BriroDor.MAC.ListSequencerWLANTxPowerResults.BurstWidth};
                    
                    BriroDor.MAC.ListSequencerWLANEVMResults[] evmResults = new[]{
                        BriroDor.MAC.ListSequencerWLANEVMResults.RmsData,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentRmsPilots,
                        BriroDor.MAC.ListSequencerWLANEVMResults.PeakData,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentPeakPilots,
                        BriroDor.MAC.ListSequencerWLANEVMResults.DataSnr,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentSnrDataMin,
                        BriroDor.MAC.ListSequencerWLANEVMResults.DataRms,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentRmsDataMax,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentRmsPilotsMax,
                        BriroDor.MAC.ListSequencerWLANEVMResults.DataPeak,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentPeakDataMax,
                        BriroDor.MAC.ListSequencerWLANEVMResults.IPhaseOffset,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentPeakPilotsMax,
                        BriroDor.MAC.ListSequencerWLANEVMResults.QPhaseOffset,
                        BriroDor.MAC.ListSequencerWLANEVMResults.FreqError,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentSnrPilotsMin,
                        BriroDor.MAC.ListSequencerWLANEVMResults.DataEvm,
                        BriroDor.MAC.ListSequencerWLANEVMResults.SymbolClockError,
                        BriroDor.MAC.ListSequencerWLANEVMResults.ComponentSnrMin};

                    // The SEM array lists 4 reference results and 7 results for each of masks M1
                    // to M6, 46 in all. Each burst therefore adds 3 + 19 + 46 = 68 values, and two
                    // bursts give a length of 1 + 136 = 137.
                    BriroDor.MAC.ListSequencerSemResults[] semResults = new[]{
                        BriroDor.MAC.ListSequencerSemResults.TotalPowerRef,
                        BriroDor.MAC.ListSequencerSemResults.PsdRef,
                        BriroDor.MAC.ListSequencerSemResults.PeakPowerRef,
                        BriroDor.MAC.ListSequencerSemResults.PeakFreqRef,
                        BriroDor.MAC.ListSequencerSemResults.M1AbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M1RelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M1MaxAbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M1MaxRelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M1MaxPowerFreq,
                        BriroDor.MAC.ListSequencerSemResults.M1Margin,
                        BriroDor.MAC.ListSequencerSemResults.M1MarginFreq,
                        BriroDor.MAC.ListSequencerSemResults.M2AbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M2RelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M2MaxAbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M2MaxRelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M2MaxPowerFreq,
                        BriroDor.MAC.ListSequencerSemResults.M2Margin,
                        BriroDor.MAC.ListSequencerSemResults.M2MarginFreq,
                        BriroDor.MAC.ListSequencerSemResults.M3AbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M3RelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M3MaxAbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M3MaxRelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M3MaxPowerFreq,
                        BriroDor.MAC.ListSequencerSemResults.M3Margin,
                        BriroDor.MAC.ListSequencerSemResults.M3MarginFreq,
                        BriroDor.MAC.ListSequencerSemResults.M4AbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M4RelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M4MaxAbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M4MaxRelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M4MaxPowerFreq,
                        BriroDor.MAC.ListSequencerSemResults.M4Margin,
                        BriroDor.MAC.ListSequencerSemResults.M4MarginFreq,
                        BriroDor.MAC.ListSequencerSemResults.M5AbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M5RelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M5MaxAbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M5MaxRelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M5MaxPowerFreq,
                        BriroDor.MAC.ListSequencerSemResults.M5Margin,
                        BriroDor.MAC.ListSequencerSemResults.M5MarginFreq,
                        BriroDor.MAC.ListSequencerSemResults.M6AbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M6RelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M6MaxAbsolutePower,
                        BriroDor.MAC.ListSequencerSemResults.M6MaxRelativePower,
                        BriroDor.MAC.ListSequencerSemResults.M6MaxPowerFreq,
                        BriroDor.MAC.ListSequencerSemResults.M6Margin,
                        BriroDor.MAC.ListSequencerSemResults.M6MarginFreq
                    };

                    for (int burstNum = 0; burstNum < itemCount; burstNum++)
                    {
                        BriroDor.Types.ListSequencerMeasBitMap bitmap = BriroDor.Types.ListSequencerMeasBitMap.TxPower;
                        // The same TX power analysis step index is used for every burst. Both it
                        // and burstNum are 0-based, and the +1 makes them the 1-based numbers that
                        // GetMeasurement is called with.
                        int analysisIndex = m_TxpAnalysisStepIndex;
                        itemArrayIndex = burstNum;
                        // desc can be null; the loop below then writes -999f for each TX power
                        // item instead of reading a result.
                        var desc = m_Sequence.GetMeasurement(itemArrayIndex + 1, analysisIndex + 1, bitmap);

                        foreach (var item in txPowerResults){
                            itemBitmap = (int)item;
                            // Read result if descriptor is not null.
                            if (desc != null){
                                // Each enum value, cast to int, selects one result from the
                                // descriptor, and that result is narrowed to float.
                                resultRead = (float)desc.GetMeasurementResult(itemBitmap, null);
                            }
                            m_MeasReadFetchAllResults.Add(resultRead);
                        }
                        // Resetting between groups keeps a value read in one group from being
                        // written again in the next group when that group's descriptor is null.
                        resultRead = -999f;

                        // Get EVM
                        bitmap = BriroDor.Types.ListSequencerMeasBitMap.Evm;
                        analysisIndex = m_EVMAnalysisStepIndex;
                        itemArrayIndex = burstNum;
                        // EVM results come from the analysis step given by m_EVMAnalysisStepIndex
                        // rather than the TX power step.
                        desc = m_Sequence.GetMeasurement(itemArrayIndex + 1, analysisIndex + 1, bitmap);
                        foreach (var item in evmResults)
                        {
                            itemBitmap = (int)item;
                            // Read result if descriptor is not null.
                            if (desc != null)
                            {
                                resultRead = (float)desc.GetMeasurementResult(itemBitmap, null);
                            }
                            m_MeasReadFetchAllResults.Add(resultRead);
                        }
                        resultRead = -999f;

                        // Get SEM
                        BriroDor.MAC.WLANCombinedSEMMeasurementDescriptor semDescriptor = null;
                        itemArrayIndex = burstNum;
                        // SEM descriptors come from m_WLANCombinedSEMMeasList rather than the
                        // sequence. If the list is shorter than the burst count, the remaining
                        // bursts get -999f for all 46 SEM values.
                        if (m_WLANCombinedSEMMeasList.Count > itemArrayIndex)
                        {
                            semDescriptor = m_WLANCombinedSEMMeasList[itemArrayIndex];
                        }
                        foreach (var item in semResults)
                        {
                            itemBitmap = (int)item;
                            // Read result if descriptor is not null.
                            if (semDescriptor != null)
                            {
                                resultRead = (float)semDescriptor.GetMeasurementResult(itemBitmap, null);
                            }
                            m_MeasReadFetchAllResults.Add(resultRead);
                        }
                        // Reset again so the next burst's TX power group starts from the sentinel.
                        resultRead = -999f;
                    }
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    // The values appended before the exception stay in the array and are returned
                    // with the corrected length.
                    m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIStatus_OutOfMemory,
                        "Results truncated");
                }
                finally
                {
                    // Write into the header byte how long the result is.
                    m_MeasReadFetchAllResults[0] = m_MeasReadFetchAllResults.Length;

                }
            }
            // If m_SequenceParameterChanged is set, the array is returned as the previous fetch
            // left it.
            return BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_MeasReadFetchAllResults);
        }

        #endregion

        #region DiagAcq

        /// <summary>
        /// Copies the new data source settings from the event onto the MAC measurement, then
        /// restarts the measurement.
        /// </summary>
        private void OnUpdateDiagAcqData(object sender, System.EventArgs e)
        {
            // This direct cast throws InvalidCastException if the handler receives any other
            // EventArgs type.
            DiagAcqEventArgs temp = (DiagAcqEventArgs)e;

            m_macMeas.DataSourceLocationType = temp.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = temp.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = temp.SimulationType;

            // Called only after all three source properties are set on m_macMeas.
            AbortAndRestart();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The base class allocates its segments first, then this method sizes the arrays owned
        /// here.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, System.EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);

            // This segment holds the shared fetch results, including the header values written by
            // the fetch methods.
            AllocSegment(m_MeasReadFetchAllResults, 102400);

            // for More IQ, allocate both Actual Sample Rate and Number of Points
            // query too expesnive to know how many sample points it would take 
            // works around scpi standard
            AllocSegment(m_SlowIQActualSampleRate, 135);
            AllocSegment(m_SlowIQAcqPoints, 135);
        }

        /// <summary>
        /// Creates the MAC measurement and the sequence descriptor, and shares that one descriptor
        /// with the remote result manager. It then creates the diagnostic acquisition parameter
        /// group and sets its starting values.
        /// </summary>
        public void ConstructRelationWithMac(string appName, System.Reflection.Assembly assembly)
        {
            BriroDor.InstInterfaces.IPhysicsRequestFactories factories =
                BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();

            BriroDor.MAC.MacFactory macFactory = BriroDor.MAC.MacMetaFactory.Create();

            // The measurement is created by type name and cast to WLANListSequencerMac; an object
            // of any other type makes the cast throw.
            m_macMeas = (BriroDor.MAC.WLANListSequencerMac)macFactory.CreateMeasurement("BriroDor.MAC.WLANListSequencerMac", appName, assembly);
            m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // The data source starts as the host name from the physics request factories.
            // OnUpdateDiagAcqData replaces it later.
            m_macMeas.DataSourceLocation = factories.HostName;
            m_macMeas.PlatformDatabase = m_platformDB;
            m_macMeas.Initialize(null);

            // The descriptor is created only once. Later calls reuse it but still reset it on the
            // next line.
            if (m_Sequence == null)
            {
                m_Sequence = new BriroDor.MAC.Sequencer.WLANSequenceDescriptor(ArrayManagerObserver, m_macMeas.Variables);
            }

            m_Sequence.Reset();
            m_macMeas.Sequence = m_Sequence;
            // m_macMeas and m_RemoteResultManager now refer to the same descriptor, so the fetch
            // methods read the results of the sequence the MAC measurement ran.
            m_RemoteResultManager.Sequence = m_Sequence;

            // Create the ParamGroup associated with More IQ and Diagnostic Mode,
            // and connect to the SCPI for for those modes
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
            // The group is created with this measurement's ScpiName and connected to the same SCPI
            // extender.
            m_diagDataAcqParamGroup.ConnectScpi(ScpiExtender);

            // Setup initial source state
            m_diagDataAcqParamGroup.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.New;
            // Each starting value is set twice, first through the group's properties and then
            // through its parameter objects below. The lines setting the parameter objects repeat
            // the same values.
            m_diagDataAcqParamGroup.PhysicsSourceLocation = "PSA1";

            m_diagDataAcqParamGroup.SimulationType = BriroDor.MAC.PhysicsEnums.SimulationType.Simulate;
            m_diagDataAcqParamGroup.SignalInput = Types.SignalInput.RF;
            m_diagDataAcqParamGroup.PhysicsSourceLocationTypeEnum.Value = BriroDor.MAC.PhysicsEnums.LocationType.New;
            m_diagDataAcqParamGroup.LanSourceLocation.Value = "PSA1";
            m_diagDataAcqParamGroup.SimulationTypeEnum.Value = BriroDor.MAC.PhysicsEnums.SimulationType.Simulate;
            m_diagDataAcqParamGroup.SignalInputEnum.Value = Types.SignalInput.RF;
        }



        /// <summary>
        /// Disposes the MAC measurement and the sequence only on an explicit dispose. Both fields
        /// are cleared in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This is the mechanism to call the Dispose method of the
                // measurement's data sources.
                if (m_macMeas != null)
                {
                    m_macMeas.Dispose();
                }

                if (m_Sequence != null)
                {
                    m_Sequence.Dispose();
                }
            }
            // Cleared even when disposing is false, so this object drops both references before
            // the base class runs its own dispose.
            m_macMeas = null;
            m_Sequence = null;
            base.Dispose(disposing);
        }

        #endregion
    }
}
