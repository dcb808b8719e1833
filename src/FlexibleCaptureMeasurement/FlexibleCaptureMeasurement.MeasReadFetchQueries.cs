using BriroDor.Application;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using System.Drawing;
    using Keysight.SA.Data;
    using SA.Application;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;

    public partial class FlexibleCaptureMeasurement : MeasurementBase,
        ISAMMeasurement,
        BriroDor.InstInterfaces.IFlexCaptureMeasurement,
        BriroDor.InstInterfaces.IDataContainer
    {

        // FlexibleCaptureMeasurement

        #region IFlexibleCaptureMeasurement Members

        #region Query
        /// <summary>
        /// Reads current normal measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <returns>List of FloatValue object containing
        /// Waiting For Trigger, Synchronized, In Tolerance, Type, First detected slot,
        /// unused, ACP Upper Margin, Unused, Unused, ACP3 Lower Margin,
        /// Occupied Bandwidth, NPR Transmit Power, EIRP, Spurious Margin, Unused,
        /// Transmit Signal State, EIRP Upper Margin, Unused, EIRP Useful Upper Margin, 	
        /// EIRP Lower Margin, Unused, EIRP Useful Lower Margin, Measurement Time</returns>
        private ListValue OnReadNormalQuery(int index)
        {
            return ReadCommand(index);
        }

        /// <summary>
        /// Measures and reads current normal measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <returns>List of FloatValue object containing
        /// Waiting For Trigger, Synchronized, In Tolerance, Type, First detected slot,
        /// unused, ACP Upper Margin, Unused, Unused, ACP3 Lower Margin,
        /// Occupied Bandwidth, NPR Transmit Power, EIRP, Spurious Margin, Unused,
        /// Transmit Signal State, EIRP Upper Margin, Unused, EIRP Useful Upper Margin, 	
        /// EIRP Lower Margin, Unused, EIRP Useful Lower Margin, Measurement Time</returns>
        private ListValue OnMeasureNormalQuery(int index)
        {
            return MeasCommand(index);
        }

        /// <summary>
        /// Fetches current normal measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <returns>List of FloatValue object containing
        /// Waiting For Trigger, Synchronized, In Tolerance, Type, First detected slot,
        /// unused, ACP Upper Margin, Unused, Unused, ACP3 Lower Margin,
        /// Occupied Bandwidth, NPR Transmit Power, EIRP, Spurious Margin, Unused,
        /// Transmit Signal State, EIRP Upper Margin, Unused, EIRP Useful Upper Margin, 	
        /// EIRP Lower Margin, Unused, EIRP Useful Lower Margin, Measurement Time</returns>
        private ListValue OnFetchNormalQuery(int index)
        {
            return FetchCommand(index);
        }
        /// <summary>
        /// Reads current cdma Ilpc measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <returns>List of FloatValue object containing
        /// Waiting For Trigger, Synchronized, Max Close Power, Max Close Power Time, Min Close Power, Min Close Power Time</returns>
        private ListValue OnReadWcdmaIlpcQuery(int index)
        {
            if (index != 1)
            {
                // Only index 1 is served; any other index yields an empty list rather than an
                // error, so a remote query with a bad index returns no values.
                return new ListValue(new float[0]);
            }
            else
            {
                // The fixed fetch type selects the inner-loop power control result set; the
                // caller's index is not passed on once it has been checked to be 1.
                return ReadCommand((int)FetchType.FLEXCAP_FETCH_IPLC);
            }
        }

        /// <summary>
        /// Measures and reads current cdma Ilpc measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <returns>List of FloatValue object containing
        /// Waiting For Trigger, Synchronized, Max Close Power, Max Close Power Time, Min Close Power, Min Close Power Time</returns>
        private ListValue OnMeasureWcdmaIlpcQuery(int index)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                return MeasCommand((int)FetchType.FLEXCAP_FETCH_IPLC);
            }
        }

        /// <summary>
        /// Fetches current CDMA Ilpc measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <returns>List of FloatValue object containing
        /// Waiting For Trigger, Synchronized, Max Close Power, Max Close Power Time, Min Close Power, Min Close Power Time</returns>
        private ListValue OnFetchWcdmaIlpcQuery(int index)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                return FetchCommand((int)FetchType.FLEXCAP_FETCH_IPLC);
            }
        }

        /// <summary>
        /// Reads current measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <param name="acqNumber"></param>
        /// <param name="stepNumber"></param>
        /// <param name="fetchType"></param>
        /// <returns>List of FloatValue object containing a selection of 
        /// Waiting For Trigger, Synchronized, In Tolerance, Type, First detected slot,
        /// unused, ACP Upper Margin, Intermodulation Products Upper Margin,  Tx2 Upper Margin, ACP3 Lower Margin, 
        /// Orthogonality Factor, NPR Transmit Power, EIRP, Spurious Margin, Unused, 
        /// Transmit Signal State, EIRP Upper Margin, In-Band Spurious Margin , EIRP Useful Upper Margin, 	
        /// EIRP Lower Margin, 2ACLR, EIRP Useful Lower Margin, Measurement Time</returns>
        private ListValue OnReadAcqAndStepQuery(int index, int acqNumber, int stepNumber, FetchType fetchType)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // The acquisition and step numbers go into shared fields rather than parameters,
                // so they must be set before ReadCommand runs, and they stay set for any later
                // read, measure or fetch that does not overwrite them.
                m_MeasReadFetchAcqNumber = acqNumber;
                m_MeasReadFetchStepNumber = stepNumber;
                return ReadCommand((int)fetchType);
            }
        }

        /// <summary>
        /// Measures and reads current measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <param name="acqNumber"></param>
        /// <param name="stepNumber"></param>
        /// <param name="fetchType"></param>
        /// <returns>List of FloatValue object containing a selection of 
        /// Waiting For Trigger, Synchronized, In Tolerance, Type, First detected slot,
        /// unused, ACP Upper Margin, Intermodulation Products Upper Margin,  Tx2 Upper Margin, ACP3 Lower Margin, 
        /// Orthogonality Factor, NPR Transmit Power, EIRP, Spurious Margin, Unused, 
        /// Transmit Signal State, EIRP Upper Margin, In-Band Spurious Margin , EIRP Useful Upper Margin, 	
        /// EIRP Lower Margin, 2ACLR, EIRP Useful Lower Margin, Measurement Time</returns>
        private ListValue OnMeasureAcqAndStepQuery(int index, int acqNumber, int stepNumber, FetchType fetchType)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // Same ordering rule as the read path: the shared acquisition and step fields must
                // hold the requested values before MeasCommand starts.
                m_MeasReadFetchAcqNumber = acqNumber;
                m_MeasReadFetchStepNumber = stepNumber;
                return MeasCommand((int)fetchType);
            }
        }

        /// <summary>
        /// Fetches current measurement results
        /// </summary>
        /// <param name="index">1</param>
        /// <param name="acqNumber"></param>
        /// <param name="stepNumber"></param>
        /// <param name="fetchType"></param>
        /// <returns>List of FloatValue object containing a selection of 
        /// Waiting For Trigger, Synchronized, In Tolerance, Type, First detected slot,
        /// unused, ACP Upper Margin, Intermodulation Products Upper Margin,  Tx2 Upper Margin, ACP3 Lower Margin, 
        /// Orthogonality Factor, NPR Transmit Power, EIRP, Spurious Margin, Unused, 
        /// Transmit Signal State, EIRP Upper Margin, In-Band Spurious Margin , EIRP Useful Upper Margin, 	
        /// EIRP Lower Margin, 2ACLR, EIRP Useful Lower Margin, Measurement Time</returns>
        private ListValue OnFetchAcqAndStepQuery(int index, int acqNumber, int stepNumber, FetchType fetchType)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // Same ordering rule as the read path: the shared acquisition and step fields must
                // hold the requested values before FetchCommand runs.
                m_MeasReadFetchAcqNumber = acqNumber;
                m_MeasReadFetchStepNumber = stepNumber;
                return FetchCommand((int)fetchType);
            }
        }

        /// <summary>
        /// Reads current all retrieved analysis steps results
        /// </summary>
        /// <param name="index"></param>
        /// <param name="acqNumber"></param>
        private ListValue OnReadAcqQuery(int index, int acqNumber)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // Only the acquisition number is stored here; the step number keeps whatever an
                // earlier per-step query left in it.
                m_MeasReadFetchAcqNumber = acqNumber;
                return ReadCommand((int)FetchType.FLEXCAP_FETCH_RESULTS_ALL);
            }
        }

        /// <summary>
        /// Measures and reads current all retrieved analysis steps results
        /// </summary>
        /// <param name="index"></param>
        /// <param name="acqNumber"></param>
        private ListValue OnMeasureAcqQuery(int index, int acqNumber)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                m_MeasReadFetchAcqNumber = acqNumber;
                return MeasCommand((int)FetchType.FLEXCAP_FETCH_RESULTS_ALL);
            }
        }

        /// <summary>
        /// Fetches current all retrieved analysis steps results
        /// </summary>
        /// <param name="index"></param>
        /// <param name="acqNumber"></param>
        private ListValue OnFetchAcqQuery(int index, int acqNumber)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                m_MeasReadFetchAcqNumber = acqNumber;
                return FetchCommand((int)FetchType.FLEXCAP_FETCH_RESULTS_ALL);
            }
        }

        /// <summary>
        /// Fetches current specified results
        /// </summary>
        /// <param name="index"></param>
        /// <param name="acqNumber"></param>
        /// <param name="stepNumber"></param>
        /// <param name="measbitmap"></param>
        /// <param name="result"></param>
        private ListValue OnFetchSpecifiedResultQuery(int index, int acqNumber, int stepNumber, ListSequencerMeasBitMap measbitmap, string result)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // All four shared fields (acquisition, step, bitmap and result name) must be set
                // before the fetch, because the specified-result fetch type reads them from the
                // fields and not from arguments.
                m_MeasReadFetchAcqNumber = acqNumber;
                m_MeasReadFetchStepNumber = stepNumber;
                m_MeasReadFetchMeasBitmap = measbitmap;
                m_MeasReadFetchResultString = result;
                return FetchCommand((int)FetchType.FLEXCAP_FETCH_SPECIFIED_RESULT);
            }
        }

        /// <summary>
        /// Reads current specified results
        /// </summary>
        /// <param name="index"></param>
        /// <param name="acqNumber"></param>
        /// <param name="stepNumber"></param>
        /// <param name="measbitmap"></param>
        /// <param name="result"></param>
        private ListValue OnReadSpecifiedResultQuery(int index, int acqNumber, int stepNumber, ListSequencerMeasBitMap measbitmap, string result)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // All four shared fields must be set before ReadCommand; a later query that sets
                // only some of them leaves the rest as they were here.
                m_MeasReadFetchAcqNumber = acqNumber;
                m_MeasReadFetchStepNumber = stepNumber;
                m_MeasReadFetchMeasBitmap = measbitmap;
                m_MeasReadFetchResultString = result;
                return ReadCommand((int)FetchType.FLEXCAP_FETCH_SPECIFIED_RESULT);
            }
        }

        /// <summary>
        /// Measures current specified results
        /// </summary>
        /// <param name="index"></param>
        /// <param name="acqNumber"></param>
        /// <param name="stepNumber"></param>
        /// <param name="measbitmap"></param>
        /// <param name="result"></param>
        private ListValue OnMeasSpecifiedResultQuery(int index, int acqNumber, int stepNumber, ListSequencerMeasBitMap measbitmap, string result)
        {
            if (index != 1)
            {
                return new ListValue(new float[0]);
            }
            else
            {
                // All four shared fields must be set before MeasCommand; a later query that sets
                // only some of them leaves the rest as they were here.
                m_MeasReadFetchAcqNumber = acqNumber;
                m_MeasReadFetchStepNumber = stepNumber;
                m_MeasReadFetchMeasBitmap = measbitmap;
                m_MeasReadFetchResultString = result;
                return MeasCommand((int)FetchType.FLEXCAP_FETCH_SPECIFIED_RESULT);
            }
        }

        /// <summary>
        /// Waits for the whole acquisition, then returns its results; if the wait reports failure,
        /// the caller gets an empty float list instead of an exception.
        /// </summary>
        private SAListValue AsynchFetchAcqResultsQuery(int acqNumber)
        {
            // A step number of -1 is passed to the wait here, since this query covers the whole
            // acquisition rather than a single step.
            if (!AsyncWaitForResults(acqNumber, -1))
            {
                return new SAListValue<float>(new float[0]);
            }
            else
            {
                return MeasReadFetchAcqResults(acqNumber);
            }
        }

        /// <summary>
        /// Shared wait-then-fetch path for per-step queries: the delegate runs only after the wait
        /// succeeds, and a failed wait yields an empty float list.
        /// </summary>
        private SAListValue AsynchFetchAcqAndStepResultsCommonQuery(int acqNumber, int stepNumber, AsyncFetchAcqAndStepResultsDelegate query)
        {
            if (!AsyncWaitForResults(acqNumber, stepNumber))
            {
                return new SAListValue<float>(new float[0]);
            }
            else
            {
                return query(acqNumber, stepNumber);
            }
        }

        /// <summary>
        /// Each wrapper below only picks which per-step result reader runs after the shared wait.
        /// </summary>
        private SAListValue AsynchFetchAcqAndStepResultsQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchAcqAndStepResults);
        }

        private SAListValue AsynchFetchLteInbandEmissionResultsQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteInbandEmission);
        }
        private SAListValue AsynchFetchLteSpectrumFlatnessTraceQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteSpectrumFlatnessTrace);
        }

        private SAListValue AsynchFetchLteSpectrumFlatnessRippleQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteSpectrumFlatnessRipple);
        }

        private SAListValue AsynchFetchLteTimingOffsetPerAntennaTraceQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteTimingOffsetPerAntennaTrace);
        }

        private SAListValue AsynchFetchLteInbandEmissionMarginResultsQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteInbandEmissionMargin);
        }

        private SAListValue AsynchFetchLteDetectedSlotNumResultsQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteDetectedSlotNum);
        }

        private SAListValue AsynchFetchLteTddPvtTraceResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchLteTddPvtTrace);
        }

        private SAListValue AsynchFetchEPvtUpperMarginResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtUpperMargin);
        }

        private SAListValue AsynchFetchEPvtUpperMarginTimeResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtUpperMarginTime);
        }
        
        private SAListValue AsynchFetchEPvtLowerMarginResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtLowerMargin);
        }

        private SAListValue AsynchFetchEPvtLowerMarginTimeResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtLowerMarginTime);
        }
        private SAListValue AsynchFetchEPvtUsefulUpperMarginResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtUsefulUpperMargin);
        }

        private SAListValue AsynchFetchEPvtUsefulUpperMarginTimeResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtUsefulUpperMarginTime);
        }

        private SAListValue AsynchFetchEPvtUsefulLowerMarginResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtUsefulLowerMargin);
        }

        private SAListValue AsynchFetchEPvtUsefulLowerMarginTimeResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchEPvtUsefulLowerMarginTime);
        }

        private SAListValue AsynchFetchTDPvtTraceResultQuery(int acqNumber, int stepNumber)
        {
            return AsynchFetchAcqAndStepResultsCommonQuery(acqNumber, stepNumber, MeasReadFetchTDPvtTrace);
        }

        /// <summary>
        /// Unlike the other wait paths, this one returns an empty double list on a failed wait,
        /// matching the double element type of specified results.
        /// </summary>
        private SAListValue AsynchFetchAcqAndStepSpecifiedResultsQuery(int acqNumber, int stepNumber, ListSequencerMeasBitMap measBitmap, string resultName)
        {
            if (!AsyncWaitForResults(acqNumber, stepNumber))
            {
                return new SAListValue<double>(new double[0]);
            }
            else
            {
                return MeasReadFetchAcqAndStepSpecifiedResults(acqNumber, stepNumber, measBitmap, resultName);
            }
        }
        
        /// <summary>
        /// Reports whether an acquisition's results are ready without waiting. It reports false
        /// when the acquisition does not exist or has no descriptor.
        /// </summary>
        private void AsynchFetchAcquisitionResultsStateQuery(int acqNumber, ref bool resultState)
        {
            // This is cleared first so that every early exit leaves a defined false.
            resultState = false;
            if (FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                // The sequence is indexed from zero while acquisition numbers start at 1, so
                // acquisition 1 is at index 0.
                AcquisitionDescriptor tempAcqDescriptor = m_Sequence.Acquisition(acqNumber - 1);
                if (tempAcqDescriptor != null)
                {
                    resultState = tempAcqDescriptor.ResultAvailable;
                }
            }
        }
        #endregion     
        
        #region Command
        /// <summary>
        /// Configures the specified acquisition
        /// </summary>
        /// <param name="acqNumber"></param>
        /// <param name="radioStandard"></param>
        /// <param name="radioBand"></param>
        /// <param name="radioDevice"></param>
        /// <param name="frequency"></param>
        /// <param name="averageNumber"></param>
        /// <param name="peakPower"></param>
        /// <param name="instrumentGain"></param>
        /// <param name="transitionTime"></param>
        /// <param name="duration"></param>
        /// <param name="inputTrigger"></param>
        /// <param name="inputTriggerLevel"></param>
        /// <param name="inputTriggerDelay"></param>
        /// <param name="outputTrigger"></param>
        /// <param name="elecAtten"></param>
        /// <param name="mpAdapterInputPort"></param>
        /// <param name="mpAdapterInputPreamp"></param>
        /// <param name="cooperationType"></param>
        /// <param name="acqSignalInputPort"></param>
        private void AcquisitionSetupCmd(int acqNumber,
            ListSequencerRadioStandard radioStandard,
            ListSequencerRadioBand radioBand,
            RadioDevice radioDevice,
            double frequency,
            int averageNumber,
            double peakPower,
            ListSequencerInstrumentGain instrumentGain,
            double transitionTime,
            double duration,
            ListSequencerTriggerInput inputTrigger,
            double inputTriggerLevel,
            double inputTriggerDelay,
            ListSequencerTriggerOutput outputTrigger,
            double elecAtten,
            MultiportAdapterInputPort mpAdapterInputPort,
            bool mpAdapterInputPreamp,
            ListSequencerCooperationType cooperationType,
            RfInputPort acqSignalInputPort)
        {
            // Restart in the calling function
            m_RestartPendingState.Value = true;
            // This private entry point passes false, so validation failures are posted as SCPI
            // errors instead of being thrown.
            AcquisitionSetupCmd(acqNumber, radioStandard, radioBand, radioDevice, frequency, averageNumber, peakPower, instrumentGain,
                transitionTime, duration, inputTrigger, inputTriggerLevel, inputTriggerDelay, outputTrigger, elecAtten, mpAdapterInputPort,
                mpAdapterInputPreamp, cooperationType, acqSignalInputPort, false);
            // The restart-pending flag is raised only for the duration of the inner call and is
            // cleared again afterwards.
            m_RestartPendingState.Value = false;
        }

        /// <summary>
        /// Applies a full acquisition setup after checking that the acquisition exists, that the
        /// standard is loaded, that the band fits the standard, and that every step's measurement
        /// bitmap fits the standard. The first check that fails stops the method before any field
        /// is written, so a rejected setup changes nothing.
        /// </summary>
        public void AcquisitionSetupCmd(int acqNumber,
            ListSequencerRadioStandard radioStandard,
            ListSequencerRadioBand radioBand,
            RadioDevice radioDevice,
            double frequency,
            int averageNumber,
            double peakPower,
            ListSequencerInstrumentGain instrumentGain,
            double transitionTime,
            double duration,
            ListSequencerTriggerInput inputTrigger,
            double inputTriggerLevel,
            double inputTriggerDelay,
            ListSequencerTriggerOutput outputTrigger,
            double elecAtten,
            MultiportAdapterInputPort mpAdapterInputPort,
            bool mpAdapterInputPreamp,
            ListSequencerCooperationType cooperationType,
            RfInputPort acqSignalInputPort,
            bool throwException)
        {
            // CSWR.2.4.1.2.40 Acquisition Setup
            if (acqNumber > m_NumberOfAcq.Value)
            {
                // Only the upper bound is checked here; an acquisition number below 1 is not
                // caught at this point and would give a negative array index further down.
                string mssg = "Acquisition " + acqNumber + " not exist";
                // With throwException set, the exception replaces the posted error; otherwise the
                // error is posted and the method returns without changes.
                if (throwException) throw new InvalidOperationException(mssg);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                return;
            }

            // Each listed standard requires its mode to be loaded, and both GSM variants depend on
            // the same GSM mode. Standards not listed, such as GeneralModulation, always pass this
            // check.
            if (((radioStandard == ListSequencerRadioStandard.GsmEdge) && (!m_GsmMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.GsmEdgeEvolution) && (!m_GsmMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Wcdma) && (!m_WcdmaMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Cdma2K) && (!m_Cdma2KMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Evdo) && (!m_EvdoMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.LteFdd) && (!m_LteFddMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.LteTdd) && (!m_LteTddMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Tdscdma) && (!m_TdscdmaMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Wlan) && (!m_wlanMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Bluetooth) && (!m_BluetoothMode.Available)))
            {
                string mssg = "Radio Standard " + radioStandard + " not loaded" + FlexCapCommonFunctions.buildErrorString(acqNumber);
                if (throwException) throw new InvalidOperationException(mssg);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                return;
            }

            // The band is checked against the new standard before anything is stored, so a
            // mismatched pair never reaches the fields.
            if (!FlexCapCommonFunctions.CheckBandAndRadioStandard(radioStandard, radioBand))
            {
                string mssg = "Radio Band " + radioBand + " not available in Radio Standard " + radioStandard + FlexCapCommonFunctions.buildErrorString(acqNumber);
                if (throwException) throw new InvalidOperationException(mssg);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                return;
            }

            int stepMeasBitmap = 1;
            // This returns the flat index of step 1 for this acquisition; its steps follow one
            // another from there, so step i is at index + i.
            int index = FlexCapCommonFunctions.ComputeAnalysisStepReference((acqNumber), 1);
            // The steps already configured must all be valid under the new standard. With zero
            // steps, this check always passes.
            for (int i = 0; i < m_NumberOfAnalysisSteps[acqNumber - 1].Value; i++)
            {
                stepMeasBitmap = m_AnalysisStepMeasBitMap[index + i].Value;
                if (!FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(radioStandard, stepMeasBitmap))
                {
                    string mssg = "Measurement Bitmap " + stepMeasBitmap + " not available in Radio Standard " + radioStandard + FlexCapCommonFunctions.buildErrorString(acqNumber);
                    if (throwException) throw new InvalidOperationException(mssg);
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                    return;
                }
            }

            int arrayIndex = acqNumber - 1;
            m_AcqRadioStandard[arrayIndex].Value = radioStandard;
            // The band is stored through a helper rather than a field, and the query reads it back
            // through the matching getter.
            FlexCapCommonFunctions.SetRadioBand(acqNumber, radioBand);
            m_AcqDevice[arrayIndex].Value = radioDevice;
            // The frequency argument has two meanings. With DefinedByFrequency it is stored as a
            // frequency; otherwise it is a channel number, truncated to int (for example 1234.7 is
            // stored as 1234). Only the field selected by the band is written, and the other keeps
            // its old value.
            if (radioBand == ListSequencerRadioBand.DefinedByFrequency)
            {
                m_AcqFrequency[arrayIndex].Value = frequency;
            }
            else
            {
                m_AcqChannel[arrayIndex].Value = (int)frequency;
            }
            m_AcqAvgNumber[arrayIndex].Value = averageNumber;
            m_AcqPeakPower[arrayIndex].Value = peakPower;
            // When power ranging is available in optimized-memory builds, gain and electronic
            // attenuation are not stored at all, and the query reports fixed defaults in their
            // place.
            if (!BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                m_AcqInstrumentGainEnum[arrayIndex].Value = instrumentGain;
                m_AcqElectronicAtten[arrayIndex].Value = elecAtten;
            }
            m_AcqTransitionTime[arrayIndex].Value = transitionTime;
            m_AcqDuration[arrayIndex].Value = duration;
            m_AcqInputTrigger[arrayIndex].Value = inputTrigger;
            m_AcqTriggerLevel[arrayIndex].Value = inputTriggerLevel;
            m_AcqTriggerDelay[arrayIndex].Value = inputTriggerDelay;
            m_AcqOutputTrigger[arrayIndex].Value = outputTrigger;
            m_AcqMPAdapterInputport[arrayIndex].Value = mpAdapterInputPort;
            // The preamp setting follows the same rule as gain: it is skipped when power ranging
            // is available in optimized-memory builds.
            if (!BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                m_AcqMPAdapterPreamp[arrayIndex].Value = mpAdapterInputPreamp;
            }
            // Any cooperation type other than the switched MIMO type is stored directly. The MIMO
            // type is stored only when the switch check passes; if it fails, the previous value is
            // kept with no error from this method.
            if (cooperationType != ListSequencerCooperationType.FLEXCAP_MIMO_2RX_1RX_1RX)
            {
                m_AcqCooperationType[arrayIndex].Value = cooperationType;
            }
            else if (cooperationType == ListSequencerCooperationType.FLEXCAP_MIMO_2RX_1RX_1RX
                && FlexCapCommonFunctions.CheckSwitchMimoAvailable(true))
            {
                m_AcqCooperationType[arrayIndex].Value = cooperationType;
            }

            // The input port is stored only if the helper accepts it for this acquisition;
            // otherwise the old port stays in place.
            if (FlexCapCommonFunctions.CheckAcqRfInputType(arrayIndex, acqSignalInputPort, true))
            {
                m_AcqSignalInputPort[arrayIndex].Value = acqSignalInputPort;
            }
        }
        
        /// <summary>
        /// Gets the configuration of the specified acquisition
        /// </summary>
        /// <param name="acqNumber"></param>
        /// <param name="radioStandard"></param>
        /// <param name="radioBand"></param>
        /// <param name="radioDevice"></param>
        /// <param name="frequency"></param>
        /// <param name="averageNumber"></param>
        /// <param name="peakPower"></param>
        /// <param name="instrumentGain"></param>
        /// <param name="transitionTime"></param>
        /// <param name="duration"></param>
        /// <param name="inputTrigger"></param>
        /// <param name="inputTriggerLevel"></param>
        /// <param name="inputTriggerDelay"></param>
        /// <param name="outputTrigger"></param>
        /// <param name="elecAtten"></param>
        /// <param name="mpAdapterInputPort"></param>
        /// <param name="mpAdapterInputPreamp"></param>
        /// <param name="cooperationType"></param>
        /// <param name="acqSignalInputPort"></param>
        public void AcquisitionSetupQuery(int acqNumber,
            ref ListSequencerRadioStandard radioStandard,
            ref ListSequencerRadioBand radioBand,
            ref RadioDevice radioDevice,
            ref double frequency,
            ref int averageNumber,
            ref double peakPower,
            ref ListSequencerInstrumentGain instrumentGain,
            ref double transitionTime,
            ref double duration,
            ref ListSequencerTriggerInput inputTrigger,
            ref double inputTriggerLevel,
            ref double inputTriggerDelay,
            ref ListSequencerTriggerOutput outputTrigger,
            ref double elecAtten,
            ref MultiportAdapterInputPort mpAdapterInputPort,
            ref bool mpAdapterInputPreamp,
            ref ListSequencerCooperationType cooperationType,
            ref RfInputPort acqSignalInputPort)
        {
            // For an acquisition that does not exist, placeholder values are returned and an error
            // is posted. elecAtten, cooperationType and acqSignalInputPort are left exactly as the
            // caller passed them.
            if (acqNumber > m_NumberOfAcq.Value)
            {
                radioStandard = ListSequencerRadioStandard.GeneralModulation;
                radioBand = ListSequencerRadioBand.DefinedByFrequency;
                radioDevice = RadioDevice.BTS;
                frequency = 0.0F;
                averageNumber = 0;
                peakPower = 0.0F;
                instrumentGain = ListSequencerInstrumentGain.FLEXCAP_INSTRUMENT_GAIN_AUTO;
                transitionTime = 0.0f;
                duration = 0.0f;
                inputTrigger = ListSequencerTriggerInput.FLEXCAP_TRIGGER_IMMEDIATE;
                inputTriggerLevel = 0.0f;
                inputTriggerDelay = 0.0f;
                outputTrigger = ListSequencerTriggerOutput.FLEXCAP_TRIGGER_OUT_NONE;
                mpAdapterInputPort = MultiportAdapterInputPort.FLEXCAP_MPADAPTER_INPUTPORT_NONE;
                mpAdapterInputPreamp = false;
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, "Acquisition " + acqNumber + " not exist");
                return;
            }
            int arrayIndex = acqNumber - 1;
            radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[arrayIndex].Value;
            // The band comes from the same helper the setup uses, so the frequency-or-channel
            // choice below matches how the value was stored.
            radioBand = FlexCapCommonFunctions.GetRadioBand(acqNumber);
            radioDevice = (RadioDevice)m_AcqDevice[arrayIndex].Value;
            if (radioBand == ListSequencerRadioBand.DefinedByFrequency)
            {
                frequency = m_AcqFrequency[arrayIndex].Value;
            }
            else
            {
                // A band other than DefinedByFrequency returns the channel number, widened to
                // double, in the frequency argument.
                frequency = m_AcqChannel[arrayIndex].Value;
            }
            averageNumber = m_AcqAvgNumber[arrayIndex].Value;
            peakPower = m_AcqPeakPower[arrayIndex].Value;
            if (!BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable || !FlexCapConstants.OPTIMIZED_MEMORY)
            {
                instrumentGain = (ListSequencerInstrumentGain)m_AcqInstrumentGainEnum[arrayIndex].Value;
                elecAtten = m_AcqElectronicAtten[arrayIndex].Value;
                mpAdapterInputPreamp = m_AcqMPAdapterPreamp[arrayIndex].Value;
            }
            else
            {
                // These fixed values mirror the branch in which setup skips storing gain,
                // attenuation and preamp. They are reported defaults, not stored state.
                instrumentGain = ListSequencerInstrumentGain.FLEXCAP_INSTRUMENT_GAIN_AUTO;
                elecAtten = -20;
                mpAdapterInputPreamp = false;
            }
            transitionTime = m_AcqTransitionTime[arrayIndex].Value;
            duration = m_AcqDuration[arrayIndex].Value;
            inputTrigger = (ListSequencerTriggerInput)m_AcqInputTrigger[arrayIndex].Value;
            inputTriggerLevel = m_AcqTriggerLevel[arrayIndex].Value;
            inputTriggerDelay = m_AcqTriggerDelay[arrayIndex].Value;
            outputTrigger = (ListSequencerTriggerOutput)m_AcqOutputTrigger[arrayIndex].Value;
            mpAdapterInputPort = (MultiportAdapterInputPort)m_AcqMPAdapterInputport[arrayIndex].Value;
            cooperationType = (ListSequencerCooperationType)m_AcqCooperationType[arrayIndex].Value;
            acqSignalInputPort = (RfInputPort)m_AcqSignalInputPort[arrayIndex].Value;
        }

        /// <summary>
        /// Configures the specified acquisition
        /// </summary>
        /// <param name="acqNumber"></param>
        /// <param name="radioStandard"></param>
        private void AcquisitionSetupRadioStandardCommand(int acqNumber,
            ListSequencerRadioStandard radioStandard)
        {
            // Unlike the full setup, this relies on the helper's existence check, which also
            // guards the array index below.
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;

            // This is the same standard-loaded rule as the full setup, but it posts an error and
            // never throws.
            if (((radioStandard == ListSequencerRadioStandard.GsmEdge) && (!m_GsmMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.GsmEdgeEvolution) && (!m_GsmMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Wcdma) && (!m_WcdmaMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Cdma2K) && (!m_Cdma2KMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Evdo) && (!m_EvdoMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.LteFdd) && (!m_LteFddMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.LteTdd) && (!m_LteTddMode.Available)) ||
                    ((radioStandard == ListSequencerRadioStandard.Tdscdma) && (!m_TdscdmaMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Wlan) && (!m_wlanMode.Available)) ||
                ((radioStandard == ListSequencerRadioStandard.Bluetooth) && (!m_BluetoothMode.Available)))
            {
                string mssg = "Radio Standard " + radioStandard + " not loaded" + FlexCapCommonFunctions.buildErrorString(acqNumber);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                return;
            }

            // The band already stored for this acquisition has to fit the new standard, since only
            // the standard changes here.
            ListSequencerRadioBand radioBand = FlexCapCommonFunctions.GetRadioBand(acqNumber);
            if (!FlexCapCommonFunctions.CheckBandAndRadioStandard(radioStandard, radioBand))
            {
                string mssg = "Radio Band " + radioBand + " not available in Radio Standard " + radioStandard + FlexCapCommonFunctions.buildErrorString(acqNumber);
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                return;
            }

            int stepMeasBitmap = 1;
            int index = FlexCapCommonFunctions.ComputeAnalysisStepReference((acqNumber), 1);
            // Every existing step's measurement bitmap must fit the new standard; a single
            // mismatch rejects the whole change.
            for (int i = 0; i < m_NumberOfAnalysisSteps[acqNumber - 1].Value; i++)
            {
                stepMeasBitmap = m_AnalysisStepMeasBitMap[index + i].Value;
                if (!FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(radioStandard, stepMeasBitmap))
                {
                    string mssg = "Measurement Bitmap " + stepMeasBitmap +
                        " not available in Radio Standard " + radioStandard +
                        FlexCapCommonFunctions.buildErrorString(acqNumber);
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ScpiSettingConflict, mssg);
                    return;
                }
            }

            // The radio standard is written only after all checks pass, so a rejected change
            // leaves it unchanged.
            m_AcqRadioStandard[acqNumber - 1].Value = radioStandard;
        }

        /// <summary>
        /// Gets the configuration of the specified acquisition
        /// </summary>
        /// <param name="acqNumber"></param>
        /// <param name="radioStandard"></param>
        private void AcquisitionSetupRadioStandardQuery(int acqNumber, ref ListSequencerRadioStandard radioStandard)
        {
            // The default is set before the existence check, so a missing acquisition reports
            // GeneralModulation.
            radioStandard = ListSequencerRadioStandard.GeneralModulation;
            if (!FlexCapCommonFunctions.CheckAcqExist(acqNumber)) return;
            radioStandard = (ListSequencerRadioStandard)m_AcqRadioStandard[acqNumber - 1].Value;
        }

        #endregion
        #endregion
    }
}
