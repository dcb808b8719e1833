/*
 * Wires the flexible capture measurement to its parameters, result managers, leased measurements
 * and remote fetch queries. GetObjectReference caches sequencer, slow IQ, LBER pattern, trigger
 * holdoff and restart-pending parameters from DataDictionary into fields. InitialiseResultDisplay
 * builds the result managers and the hidden helper parameters. The leased-measurement methods
 * subscribe to other measurements' AbortAndRestartFired events and restart this measurement when a
 * leased measurement from a radio standard in the current configuration asks for it, marking
 * cached results dirty. UpdateMeasReadFetchData maps a fetch type to a builder, and most builders
 * fill the shared buffer m_MeasReadFetchAllResults from the acquisition and step held in fields.
 * InitialLegacyModeInterface must run before UpdateLegacyModeInterface, and
 * InitialiseResultDisplay must run before a leased restart can arrive.
 */
#region Using
using System;
using System.Collections.Generic;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using Keysight.SA.Hooks;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.MAC;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;
using Keysight.SA.Data;
#endregion

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// FlexibleCaptureMeasurement class
    /// </summary>
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Gets the object reference.
        /// </summary>
        private void GetObjectReference()
        {
            //sequencer
            m_NumberOfAcq = DataDictionary.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
            // Each lookup is keyed by a string literal, so a key must match the registered
            // parameter name and type exactly. The Acq and AnalysisStep fields below use array
            // parameter types, while the active-acquisition and active-step indexes are scalar
            // IIntParameter values.
            m_AcqActive = DataDictionary.SafeGet<IIntParameter>("List Seq Acq Active");
            m_AnalysisStepsReference = DataDictionary.SafeGet<IIntParameterArray>("List Seq Analysis Steps Reference");
            m_AcqAvgNumber = DataDictionary.SafeGet<IIntParameterArray>("List Seq Acq Avg Number");
            m_AcqRadioStandard = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Radio Standard");
            m_AcqBand = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Band");
            m_AcqDevice = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Device");
            m_AcqChannel = DataDictionary.SafeGet<IIntParameterArray>("List Seq Acq Channel");
            m_AcqFrequency = DataDictionary.SafeGet<IFrequencyParameterArray>("List Seq Acq Frequency");
            m_AcqPeakPower = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Peak Power");
            // The gain enum and electronic attenuation arrays are looked up only when RF input
            // power ranging is unavailable or OPTIMIZED_MEMORY is false. In every other case both
            // fields are null, so any code that reads them must check for null first.
            if (!IoUtils.RFInputPowerRangingAvailable || FlexCapConstants.OPTIMIZED_MEMORY == false)
            {
                m_AcqInstrumentGainEnum = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Inst Gain Enum");
                m_AcqElectronicAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("List Seq Acq Elec Atten");
            }
            else
            {
                // The fields are set to null explicitly, so calling GetObjectReference again drops
                // any reference that an earlier call obtained under the other branch.
                m_AcqInstrumentGainEnum = null;
                m_AcqElectronicAtten = null;
            }
            m_AcqTransitionTime = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Transition Time");
            m_AcqDuration = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Duration");
            m_AcqInputTrigger = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Input Trigger");
            m_AcqTriggerLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Acq Trigger Level");
            m_AcqTriggerDelay = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Acq Trigger Delay");
            m_AcqOutputTrigger = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Output Trigger");
            m_AcqMPAdapterInputport = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Multiport Adapter Input Port");
            // This uses the same condition as the gain and attenuation block above. The multiport
            // adapter preamp array is therefore present or null in step with those two fields.
            if (!IoUtils.RFInputPowerRangingAvailable || FlexCapConstants.OPTIMIZED_MEMORY == false)
            {
                m_AcqMPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameterArray>("List Seq Acq Multiport Adapter Preamp");
            }
            else
            {
                m_AcqMPAdapterPreamp = null;
            }
            
            m_AcqCooperationType = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Cooperation Type");
	    m_AcqSignalInputPort = DataDictionary.SafeGet<IEnumParameterArray>("List Seq Acq Signal Input Port");
            m_NumberOfAnalysisSteps = DataDictionary.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
            m_AnalysisStepActive = DataDictionary.SafeGet<IIntParameter>("List Seq Analysis Step Active");
            m_AnalysisStepOffset = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Analysis Step Offset");
            m_AnalysisStepInterval = DataDictionary.SafeGet<ITimeParameterArray>("List Seq Analysis Step Interval");
            m_AnalysisStepMeasBitMap = DataDictionary.SafeGet<IIntParameterArray>("List Seq Analysis Step Meas Bit Map");
            m_AnalysisStepExpPower = DataDictionary.SafeGet<IAmplitudeParameterArray>("List Seq Analysis Step Expected Power");
            m_AnalysisStepActiveMeasBitMap = DataDictionary.SafeGet<IIntParameter>("List Seq Analysis Step Active Meas Bit Map");
            m_SeqAnalyzerOpMode = DataDictionary.SafeGet<IEnumParameter>("SeqAnalyzerOpMode");
            m_SlowIQStatus = DataDictionary.SafeGet<IEnumParameter>("SlowIQStatus");
            m_SlowIQAcqNumber = DataDictionary.SafeGet<IIntParameter>("SlowIQAcqNumber");
            m_SlowIQStoringPath = DataDictionary.SafeGet<IStringParameter>("SlowIQStoringPath");
            // The GSM and EDGE pattern bits are fetched as SAListParameterArray<bool>, while the
            // WCDMA and TD-SCDMA pattern bits are fetched as IBooleanParameterArray. The type
            // argument of SafeGet has to match how each parameter is registered.
            m_GsmLBerPatternBits = DataDictionary.SafeGet<SAListParameterArray<bool>>("Gsm LBER Pattern Bits");
            m_EdgeLBerPatternBits = DataDictionary.SafeGet<SAListParameterArray<bool>>("Edge LBER Pattern Bits");
            m_WcdmaLBerPatternBits = DataDictionary.SafeGet<IBooleanParameterArray>("Wcdma LBER Pattern Bits");
            m_TdscdmaLBerPatternBits = DataDictionary.SafeGet<IBooleanParameterArray>("Tdscdma LBER Pattern Bits");
            m_SimulationState = DataDictionary.SafeGet<IEnumParameter>("Simulation State");
            //for result remote retrieval
            FlexCapCommonFunctions.UpdateObjectReference(DataDictionary, this);
            m_SeqPassFail = DataDictionary.SafeGet<IDoubleParameter>("SequencePassFail");
            m_SlowIQAcqIFBW = DataDictionary.SafeGet<IFrequencyParameterArray>("SlowIQAcqIFBW");
            m_SlowIQAcqDecimationFactor = DataDictionary.SafeGet<IIntParameterArray>("SlowIQAcqDecimationFactor");
            m_SlowIQAcqSampleInterval = DataDictionary.SafeGet<ITimeParameterArray>("SlowIQAcqSampleInterval");
            m_ActualMechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("List Seq Actual Mech Atten");
            m_ActualIfGain = DataDictionary.SafeGet<IEnumParameter>("List Seq Actual IF Gain");
	        m_IncludeSource = DataDictionary.SafeGet<IEnumParameter>("Include Source");
            // Auto Align Type comes from the instrument-wide system data service instead of this
            // measurement's DataDictionary. The `as` cast leaves the field null if that entry is
            // not an IEnumParameter.
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            m_AutoAlignType = systemDataService["Auto Align Type"] as IEnumParameter;
            
          //  Trigger Holdoff
            m_trigHoldoffState = DataDictionary.SafeGet<IBooleanParameter>("List Seq Trig Holdoff State");
            m_trigHoldoffType = DataDictionary.SafeGet<IEnumParameter>("List Seq Trig Holdoff Type");
            m_trigHoldoffTime = DataDictionary.SafeGet<ITimeParameter>("List Seq Trig Holdoff Time");
            
            // Restart Pending
            m_RestartPendingState = DataDictionary.SafeGet<IBooleanParameter>("Restart Pending State");
        }

        /// <summary>
        /// Initialises the results display.
        /// </summary>
        private void InitialiseResultDisplay()
        {
            //use SMAManager for result generator
            m_SAMManager = new SAMManager(DataDictionary);
            // With SequencedResults set, the result table is organised by sequence position, and
            // the two header strings label its first two columns as acquisition and step.
            m_SAMManager.SequencedResults = true;
            m_SAMManager.Column1HeaderString = "Acquisition";
            m_SAMManager.Column2HeaderString = "Step";
            // Remote result manager
            m_RemoteResultManager = new FlexCapRemoteResultManager();
            // AddRemoteResultsInfo registers every result family with m_RemoteResultManager, so it
            // must run after the manager is created on the line above.
            AddRemoteResultsInfo();
            // The RF envelope manager receives the current values of the three trace fields. Those
            // fields must already refer to their traces before InitialiseResultDisplay runs.
            m_RFEnvelopeResultManager = new FlexCapRFEnvelopeResultManager(DataDictionary, m_RFEnvelopeTrace, m_RFEnvelopeMaxHoldTrace, m_RFEnvelopeMinHoldTrace);
            m_UpdateDisplayResult = DataDictionary.SafeGet<IBooleanParameter>("UpdateDisplayResult");
            // The update flag starts true so the first display pass refreshes.
            // OnLeasedMeasurementAbortAndRestart sets it true again whenever it triggers a
            // restart.
            m_UpdateDisplayResult.Value = true;
            m_DisplayResults = DataDictionary.SafeGet<IBooleanParameter>("Display Results");
            m_PreparingStatus = DataDictionary.SafeGet<IBooleanParameter>("Preparing Status");
            // m_TrueParameter and m_FalseParameter are fixed constants: hidden from the customer,
            // disabled, and with their value equal to their default.
            m_TrueParameter = new BooleanParameter();
            m_TrueParameter.CustomerVisible = false;
            m_TrueParameter.DefaultValue = true;
            m_TrueParameter.Key = "TrueParameter";
            m_TrueParameter.Value = true;
            m_TrueParameter.Enabled = false;
            m_FalseParameter = new BooleanParameter();
            m_FalseParameter.CustomerVisible = false;
            m_FalseParameter.DefaultValue = false;
            m_FalseParameter.Key = "FalseParameter";
            m_FalseParameter.Value = false;
            m_FalseParameter.Enabled = false;
            // The pass/fail parameter is hidden and starts true like m_TrueParameter. Unlike the
            // two constants, it is not disabled.
            m_PassFailResultParamter = new BooleanParameter();
            m_PassFailResultParamter.CustomerVisible = false;
            m_PassFailResultParamter.DefaultValue = true;
            m_PassFailResultParamter.Key = "TrueParameter";
            m_PassFailResultParamter.Value = true;
            // m_SequenceFetchResult starts at -1. The PASS_FAIL_SEQUENCE fetch returns its current
            // value as a single float, so -1 is what comes back until something assigns it.
            m_SequenceFetchResult = new IntParameter();
            m_SequenceFetchResult.CustomerVisible = false;
            m_SequenceFetchResult.DefaultValue = -1;
            m_SequenceFetchResult.Key = "SequenceFetchResult";
            m_SequenceFetchResult.Value = m_SequenceFetchResult.DefaultValue;
        }

        /// <summary>
        /// Initial events
        /// </summary>
        private void InitializeEvents()
        {
        }
        #region result query
        /// <summary>
        /// Add Remote Results Info
        /// </summary>
        private void AddRemoteResultsInfo()
        {
            // Each call registers one family of remotely fetchable results with the manager passed
            // in. LTE modulation accuracy is registered twice, once under "LTE FDD Mode" and once
            // under "LTE TDD Mode".
            AddBasicTransmitPowerRemoteResultsInfo(m_RemoteResultManager);
            AddBasicPhaseFreqErrorRemoteResultsInfo(m_RemoteResultManager);
	        AddBasicDiscretePAvTRemoteResultsInfo(m_RemoteResultManager);
            AddBasicIqDataRemoteResultsInfo(m_RemoteResultManager);
            AddGmskPferRemoteResultsInfo(m_RemoteResultManager);
            AddEdgeEvmRemoteResultsInfo(m_RemoteResultManager);
            AddPvtRemoteResultsInfo(m_RemoteResultManager);
            AddLteTddPvtRemoteResultInfo(m_RemoteResultManager);
            AddOrfsRemoteResultsInfo(m_RemoteResultManager);
            AddQPSKEVMRemoteResultsInfo(m_RemoteResultManager);
            AddCdma2kModAccRemoteResultsInfo(m_RemoteResultManager);
            Add1xEvdoModAccRemoteResultsInfo(m_RemoteResultManager);
            AddWcdmaModAccRemoteResultsInfo(m_RemoteResultManager);
            AddLteModAccRemoteResultsInfo("LTE FDD Mode", m_RemoteResultManager);
            AddLteModAccRemoteResultsInfo("LTE TDD Mode", m_RemoteResultManager);
            AddTdscdmaModAccRemoteResultsInfo(m_RemoteResultManager);
            AddWcdmaCdpRemoteResultsInfo(m_RemoteResultManager);
            AddPhaseDisconRemoteResultsInfo(m_RemoteResultManager);
            AddObwRemoteResultsInfo(m_RemoteResultManager);
            AddAcpRemoteResultsInfo(m_RemoteResultManager);
            AddSemRemoteResultsInfo(m_RemoteResultManager);
            AddLoopbackBerRemoteResultsInfo(m_RemoteResultManager);
            AddTdscdmaCdpRemoteResultsInfo(m_RemoteResultManager);
	    AddTdscdmaPvtRemoteResultInfo(m_RemoteResultManager);
            AddWlanModAccRemoteResultsInfo(m_RemoteResultManager);
            AddWlanSwitchMimoEvmRemoteResultsInfo(m_RemoteResultManager);
            AddBluetoothAcpRemoteResultsInfo(m_RemoteResultManager);
            AddBluetoothModAccRemoteResultsInfo(m_RemoteResultManager);
            AddBluetoothIbemRemoteResultsInfo(m_RemoteResultManager);
            AddBluetoothIbspRemoteResultsInfo(m_RemoteResultManager);
	        AddBasicEVMRemoteResultsInfo(m_RemoteResultManager);
	        AddBasicPSDRemoteResultsInfo(m_RemoteResultManager);
        }
        #endregion
        #region leased meas
        /// <summary>
        /// connect with available leased measurement
        /// </summary>
        public void ConnectLeasedMeas(List<IMeasurement> availableMeasLst)
        {
            // An empty list returns at once, and a null list throws on Count. Every element is
            // cast directly to MeasurementBase, so an IMeasurement of any other class throws
            // InvalidCastException.
            if (availableMeasLst.Count == 0)
            {
                return;
            }
            foreach (IMeasurement availableMeas in availableMeasLst)
            {
                MeasurementBase availableMeasurementBase = (MeasurementBase)availableMeas;
                // Each call adds another subscription. Connecting the same measurement twice
                // therefore runs OnLeasedMeasurementAbortAndRestart twice per event, until
                // DisconnectLeasedMeas is called the same number of times.
                availableMeasurementBase.AbortAndRestartFired += OnLeasedMeasurementAbortAndRestart;
            }

        }

        /// <summary>
        /// disconnect with available leased measurement
        /// </summary>
        public void DisconnectLeasedMeas(List<IMeasurement> availableMeasLst)
        {
            if (availableMeasLst.Count == 0)
            {
                return;
            }
            foreach (IMeasurement availableMeas in availableMeasLst)
            {
                MeasurementBase availableMeasurementBase = (MeasurementBase)availableMeas;
                // Removing a handler that is not subscribed is a no-op for C# events.
                // Disconnecting a list that was never connected therefore does nothing harmful.
                availableMeasurementBase.AbortAndRestartFired -= OnLeasedMeasurementAbortAndRestart;
            }

        }

        /// <summary>
        /// Abort and Restart the meausrement when a leased measurement
        /// requests an abort and restart.
        /// </summary>
        /// <param name="sender">Leased measurement.</param>
        /// <param name="e">RestartEventArg</param>
        private void OnLeasedMeasurementAbortAndRestart(object sender, EventArgs e)
        {
            // The handler requires the sender to be a MeasurementBase. With any other sender, `as`
            // yields null and the later mb.IsActive access throws NullReferenceException.
            MeasurementBase mb = sender as MeasurementBase;
            AssertUtil.DebugAssert("SequenceAnalyzer", mb != null, string.Empty, string.Empty);
            // The event args must be a RestartEventArg or this cast throws InvalidCastException.
            // Its ForceRestart flag is passed unchanged to AbortAndRestart.
            bool forceRestart = ((RestartEventArg)e).ForceRestart;
            // The handler reacts only when the leased measurement is not itself active. It also
            // requires that measurement's application to be in this configuration set and no
            // sharing-table sync to be in progress. UpdateLegacyModeInterface clears
            // m_IsSyncupSharingTable, which lets later restarts through.
            if (mb.IsActive == false)
            {
                if (LeasedMeasAvailable(mb)
                    && m_IsSyncupSharingTable == false)
                {
                    // Marking the data dirty makes every later UpdateMeasReadFetchData call post
                    // "Sequence is changed" and return an empty list until the marker is cleared
                    // again.
                    _dirtyMarker.Value = true;
                    
                    //set the display results state to update
                    m_UpdateDisplayResult.Value = true;
                    AbortAndRestart(forceRestart);

                }
            }
        }

        /// <summary>
        /// check leased meas is availabe in our config set
        /// </summary>
        public bool LeasedMeasAvailable(MeasurementBase leasedMeas)
        {
            // The result is true only when the leased measurement's ParentApplication.Name equals
            // one of the fixed names and the matching m_Has flag is set. For example, a
            // measurement from "GSM" with m_HasGsmMeas false gives false. String == is an ordinal,
            // case-sensitive comparison, so "gsm" never matches.
            bool lAvailable = false;
            if ((leasedMeas.ParentApplication.Name == "WCDMA" && m_HasWcdmaMeas)
                || (leasedMeas.ParentApplication.Name == "GSM" && m_HasGsmMeas)
                || (leasedMeas.ParentApplication.Name == "Cdma2k" && m_HasCdma2kMeas)
                || (leasedMeas.ParentApplication.Name == "Cdma1xev" && m_HasEvdoMeas)
                || (leasedMeas.ParentApplication.Name == NameStrings.ModeLTE && m_HasLteMeas)
                || (leasedMeas.ParentApplication.Name == NameStrings.ModeLTE_TDD && m_HasLteTddMeas)
                || (leasedMeas.ParentApplication.Name == "TD-SCDMA" && m_HasTdscdmaMeas)
                || (leasedMeas.ParentApplication.Name == "WLAN" && m_hasWlanMeas)
                || (leasedMeas.ParentApplication.Name == "Bluetooth" && m_HasBluetoothMeas)
                )
            {
                lAvailable = true;
            }

            return lAvailable;
        }
        #endregion
        #region for backward compatible
        /// <summary>
        /// Initials the legacy mode interface.
        /// </summary>
        public void InitialLegacyModeInterface()
        {
            // Creates one wrapper per radio standard from the matching m_macMeas member, and the
            // GSM wrapper also receives the platform database. UpdateLegacyModeInterface calls
            // UpdateApplication on every one of these fields, so this method must run first.
            m_GsmMode = new FlexCapGsmMode(m_macMeas.GsmEdge, _platformDatabase);
            m_Cdma2KMode = new FlexCapCdma2KMode(m_macMeas.Cdma2k);
            m_EvdoMode = new FlexCapEvdoMode(m_macMeas.Evdo);
            m_WcdmaMode = new FlexCapWcdmaMode(m_macMeas.Wcdma);
            m_LteFddMode = new FlexCapLteFddMode(m_macMeas.LteFdd);
            m_LteTddMode = new FlexCapLteTddMode(m_macMeas.LteTdd);
            m_TdscdmaMode = new FlexCapTdscdmaMode(m_macMeas.Tdscdma);
            m_wlanMode = new FlexCapWlanMode(m_macMeas.Wlan);
            m_BluetoothMode = new FlexCapBluetoothMode(m_macMeas.Bluetooth);
            // Both configuration dictionaries are replaced with new empty ones. A repeated call
            // therefore discards any configure-set entries and acquisition selections recorded
            // earlier.
            m_ConfigureSets = new Dictionary<string, FlexCapLeasedModeBase>();
            m_AcqConfigureSelection = new Dictionary<int, string>();
        }

        /// <summary>
        /// Updates legacy mode interface
        /// </summary>
        private void UpdateLegacyModeInterface()
        {
            // The sync flag is cleared before the modes are updated.
            // OnLeasedMeasurementAbortAndRestart ignores leased restarts while this flag is true.
            m_IsSyncupSharingTable = false;
            // Each mode wrapper receives this measurement through UpdateApplication, in a fixed
            // order from GSM through Bluetooth.
            m_GsmMode.UpdateApplication(this);
            m_Cdma2KMode.UpdateApplication(this);
            m_EvdoMode.UpdateApplication(this);
            m_WcdmaMode.UpdateApplication(this);
            m_LteFddMode.UpdateApplication(this);
            m_LteTddMode.UpdateApplication(this);
            m_TdscdmaMode.UpdateApplication(this);
            m_wlanMode.UpdateApplication(this);
            m_BluetoothMode.UpdateApplication(this);
        }
        #endregion
        /// <summary>
        /// called when fetch meas read results
        /// </summary>
        /// <param name="index">fetch type</param>
        /// <returns>list value of results</returns>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // The dirty check comes before any fetch type is decoded. Every query, even one with
            // an unknown index, gets the data-corrupt-or-stale error and an empty byte list while
            // the sequence is marked changed.
            if (_dirtyMarker.Value == true)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ExecutionErrorDataCorruptOrStale, "Sequence is changed.");
                return new SAListValue<byte>(new byte[] { });
            }
            // The integer is cast to FetchType without a range check. A value that matches no case
            // falls through to the default branch and returns an empty float list.
            FetchType type = (FetchType)index;
            switch (type)
            {
                case FetchType.ALL:
                    {
                        return MeasReadFetchAllResults();
                    }
                case FetchType.PASS_FAIL_SEQUENCE:
                    {
                        // GetFirstFailOrError runs before the value is read, so the single float
                        // returned here comes from m_SequenceFetchResult as that call leaves it.
                        GetFirstFailOrError();
                        return new SAListValue(new float[] { ((IParameter<int>)m_SequenceFetchResult).Value });
                    }
                case FetchType.FIRST_ERROR_FAIL:
                    {
                        // The same refresh runs here, and the first three elements of
                        // m_FirstFailErrorInfo are returned as floats, so that array must hold at
                        // least three entries.
                        GetFirstFailOrError();
                        return new SAListValue(new float[] { m_FirstFailErrorInfo[0], m_FirstFailErrorInfo[1], m_FirstFailErrorInfo[2]});
                    }
                // This case and most of the cases below take their arguments from
                // m_MeasReadFetchAcqNumber and m_MeasReadFetchStepNumber. Those fields must be set
                // before UpdateMeasReadFetchData is called.
                case FetchType.ACQ_SPECIFIED:
                    {
                        return MeasReadFetchAcqResults(m_MeasReadFetchAcqNumber);
                    }
                case FetchType.ACQ_AND_STEP_SPECIFIED:
                    {
                        return MeasReadFetchAcqAndStepResults(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.BASICIQ_I_PART_BINARY:
                    {
                        return MeasReadFetchBasicIQBinaryResutls(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber, true);
                    }
                case FetchType.BASICIQ_Q_PART_BINARY:
                    {
                        return MeasReadFetchBasicIQBinaryResutls(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber, false);
                    }
                case FetchType.ACTUAL_AVERAGE_NUM:
                    {
                        return MeasReadFetchAcqAndStepAverageNum(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.LTE_INBAND_EMISSION:
                    {
                        return MeasReadFetchLteInbandEmission(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);

                    }
                case FetchType.LTE_SPECTRUM_FLATNESS_TRACE:
                    {
                        return MeasReadFetchLteSpectrumFlatnessTrace(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.LTE_SPECTRUM_FLATNESS_RIPPLE:
                    {
                        return MeasReadFetchLteSpectrumFlatnessRipple(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.LTE_INBAND_EMISSION_MARGIN:
                    {
                        return MeasReadFetchLteInbandEmissionMargin(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.LTE_DETECTED_SLOT_NUM:
                    {
                        return MeasReadFetchLteDetectedSlotNum(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.LTETDD_PVT_TRACE:
                    {
                        return MeasReadFetchLteTddPvtTrace(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.LTE_TIMINGOFFSETPERANT_TRACE:
                    {
                        return MeasReadFetchLteTimingOffsetPerAntennaTrace(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.EPVT_UPPER_MARGIN:
                    {
                        return MeasReadFetchEPvtUpperMargin(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.EPVT_UPPER_MARGIN_TIME:
                    {
                        return MeasReadFetchEPvtUpperMarginTime(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
		        case FetchType.EPVT_LOWER_MARGIN:
                    {
                        return MeasReadFetchEPvtLowerMargin(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.EPVT_LOWER_MARGIN_TIME:
                    {
                        return MeasReadFetchEPvtLowerMarginTime(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
		        case FetchType.EPVT_USEFUL_UPPER_MARGIN:
                    {
                        return MeasReadFetchEPvtUsefulUpperMargin(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.EPVT_USEFUL_UPPER_MARGIN_TIME:
                    {
                        return MeasReadFetchEPvtUsefulUpperMarginTime(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
		        case FetchType.EPVT_USEFUL_LOWER_MARGIN:
                    {
                        return MeasReadFetchEPvtUsefulLowerMargin(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.EPVT_USEFUL_LOWER_MARGIN_TIME:
                    {
                        return MeasReadFetchEPvtUsefulLowerMarginTime(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.TDSCDMA_PVT_TRACE:
                    {
                        return MeasReadFetchTDPvtTrace(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                case FetchType.TDSCDMA_PVT_UPPER_LIMIT:
                    {
                        return MeasReadFetchTDPvtUpperLimit(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                // SPECIFIED_RESULT also reads m_MeasReadFetchMeasBitmap and
                // m_MeasReadFetchResultString, so those two fields must be set along with the
                // acquisition and step numbers.
                case FetchType.SPECIFIED_RESULT:
                    {
                        return MeasReadFetchAcqAndStepSpecifiedResults(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber, m_MeasReadFetchMeasBitmap, m_MeasReadFetchResultString);
                    }
                // The WCDMA ILPC fetch is the only case besides ALL and the pass/fail cases that
                // takes no acquisition or step arguments.
                case FetchType.WCDMA_ILPC:
                    {
                        return MeasReadFetchWcdmaILPCResutlsCommand();
                    }
	            case FetchType.WLAN_FLATNESS_TRACE:
                    {
                        return MeasReadFetchWlanFlatnessTrace(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
		        case FetchType.WLAN_SEM_TRACE:
                    {
                        return MeasReadFetchWlanSemTrace(m_MeasReadFetchAcqNumber, m_MeasReadFetchStepNumber);
                    }
                default:
                    {
                        return new SAListValue(new float[] { });
                    }
            }
        }

        /// <summary>
        /// Fetches Binary IQ Results
        /// </summary>
        /// <param name="acqNumber">Acquisition Number</param>
        /// <param name="stepNumber">Step Number</param>
        /// <param name="is_I_Amp">I Value Amplitude</param>
        /// <returns>SA list value of results</returns>
        private SAListValue MeasReadFetchBasicIQBinaryResutls(int acqNumber, int stepNumber, bool is_I_Amp)
        {
            // The array starts empty, so a missing BasicIQ measurement at that acquisition and
            // step returns an empty byte list rather than failing.
            byte[] iqByteArray = new byte[] { };
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.BasicIQ, new ListSequencerRadioStandard[] { }))
            {
                MeasurementDescriptorBase descriptor = m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.BasicIQ);
                // Result 0 holds the sample count, and NaN is treated as zero samples, which gives
                // an empty byte array. Each float takes 4 bytes, so a count of 3 gives a 12-byte
                // array, with sample i stored at byte offset 4*i.
                double iqLen = descriptor.GetMeasurementResult(0);
                if (double.IsNaN(iqLen))
                {
                    iqLen = 0.0;
                }
                iqByteArray = new byte[(int)iqLen * 4];
                float[] iqArray = null;
                if (is_I_Amp)
                {
                    iqArray = descriptor.GetMeasurementResultArray(1);
                }
                else
                {
                    iqArray = descriptor.GetMeasurementResultArray(2);
                }
                for (int i = 0; i < iqLen; i++)
                {
                    // BitConverter writes each float in the machine's native byte order, and that
                    // order is what the caller receives in the byte list.
                    BitConverter.GetBytes(iqArray[i]).CopyTo(iqByteArray, i * 4);
                }
            }
            return new SAListValue<byte>(iqByteArray);
        }
        /// <summary>
        /// Fetches Acquisition Results
        /// </summary>
        /// <param name="acqNumber">Acquisition Number</param>
        /// <returns>SA list value of results</returns>
        private SAListValue MeasReadFetchAcqResults(int acqNumber)
        {
            // m_MeasReadFetchAllResults is a buffer shared by several fetch builders. ResetArray
            // clears whatever the previous fetch left in it, and an acquisition that does not
            // exist leaves it empty.
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckAcqExist(acqNumber))
            {
                try
                {
                    // Two header entries are written first: -1 as a placeholder for the total
                    // length, which the finally block replaces, and then 1.
                    m_MeasReadFetchAllResults.Add(-1);
                    m_MeasReadFetchAllResults.Add(1);
                    m_RemoteResultManager.GetAcquisitionRemoteResults(acqNumber, m_MeasReadFetchAllResults);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // An ArgumentOutOfRangeException raised while collecting results is reported
                    // as an out-of-memory execution error with "Results truncated". The entries
                    // already added are still returned.
                    _messageServiceRef.PostErrorMsg(ScpiStatusNumber.ExecutionErrorOutOfMemory, "Results truncated");
                }
                finally
                {
                    // This runs whether or not truncation occurred and stores the final entry
                    // count, header included, in slot 0. For example, 2 header entries plus 10
                    // results gives 12.
                    m_MeasReadFetchAllResults[0] = (m_MeasReadFetchAllResults.Length);
                }
            }
            return m_MeasReadFetchAllResults.GetSAListValue<float>();
        }

        /// <summary>
        /// Fetches LTE Detected Slot Number Results
        /// </summary>
        /// <param name="acqNumber">Acquisition Number</param>
        /// <param name="stepNumber">Step Number</param>
        /// <returns>SA list value of results</returns>
        private SAListValue MeasReadFetchLteDetectedSlotNum(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.LteModAccuracy, new ListSequencerRadioStandard[] { ListSequencerRadioStandard.lte, ListSequencerRadioStandard.lte_tdd }))
            {
                // CheckMeasurementExist is called only for the LTE FDD and LTE TDD radio
                // standards. The descriptor found for LteModAccuracy is then used as an
                // LteEvmMeasDescriptorBase.
                LteEvmMeasDescriptorBase descriptor = m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.LteModAccuracy) as LteEvmMeasDescriptorBase;
                float detectedSlotNum = (float)descriptor.GetMeasurementResult((int)FlexCapEvmResultsIndex.DetectedSlotNumber);
                // Only the single slot number is returned, with no length header. When no LTE
                // modulation accuracy measurement exists, the result is an empty list.
                m_MeasReadFetchAllResults.Add(detectedSlotNum);
            }
            return m_MeasReadFetchAllResults.GetSAListValue<float>();
        }
        /// <summary>
        /// Fetches Inband Emission Results
        /// </summary>
        /// <param name="acqNumber">Acquisition Number</param>
        /// <param name="stepNumber">Step Number</param>
        /// <returns>SA list value of results</returns>
        private SAListValue MeasReadFetchLteInbandEmission(int acqNumber, int stepNumber)
        {
            m_MeasReadFetchAllResults.ResetArray();
            if (FlexCapCommonFunctions.CheckMeasurementExist(acqNumber, stepNumber, ListSequencerMeasBitMap.LteModAccuracy, new ListSequencerRadioStandard[] { ListSequencerRadioStandard.lte, ListSequencerRadioStandard.lte_tdd }))
            {
                LteEvmMeasDescriptorBase descriptor = m_Sequence.GetMeasurement(acqNumber, stepNumber, ListSequencerMeasBitMap.LteModAccuracy) as LteEvmMeasDescriptorBase;
                float worstMargin = (float)descriptor.GetMeasurementResult((int)FlexCapEvmResultsIndex.BandWorstMargin);
                float[] inbandEmissionArray = descriptor.GetMeasurementResultArray((int)FlexCapEvmResultsIndex.IBE);
                double actualRBNum = descriptor.GetMeasurementResult((int)FlexCapEvmResultsIndex.ActualRbNum);
                // The output layout is [total length, worst band margin, actual RB count, in-band
                // emission values]. Slot 0 starts as the -1 placeholder and is overwritten once
                // the copy is done.
                m_MeasReadFetchAllResults.Add(-1);
                m_MeasReadFetchAllResults.Add(worstMargin);
                m_MeasReadFetchAllResults.Add((float)actualRBNum);
                // The current buffer Length, which is 3 after the header, is passed together with
                // MaxSupportedNumberofRB when the in-band emission array is copied in.
                m_MeasReadFetchAllResults.CopyFrom(inbandEmissionArray, 0, m_MeasReadFetchAllResults.Length, descriptor.MaxSupportedNumberofRB, true);
                // Slot 0 receives the final entry count, including the three header entries, so
                // the caller can tell how many values follow.
                m_MeasReadFetchAllResults[0] = (m_MeasReadFetchAllResults.Length);
            }
            return m_MeasReadFetchAllResults.GetSAListValue<float>();
        }
    }
}
