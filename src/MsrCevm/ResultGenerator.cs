using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.Msr;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Handles generation of results pieces for Carrier EVM: Arrays - but you know there will be more, so might as well make a special class
    /// </summary>
    internal class ResultGenerator
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Instrument's data dictionary</param>
        /// <param name="mac">MsrCevmMac</param>
        /// <param name="statusBitManager">Manager the status bits are set on</param>
        public ResultGenerator(IDataDictionary data, MsrCevmMac mac, IMeasurementStatusBitsManager statusBitManager)
        {
            _data = data;
            _mac = mac;
            _statusBitManager = statusBitManager;
            ResultArraySegment = new ArraySegmentEx<double>();
        }
        #endregion
        #region internal members
        /// <summary>
        /// Results to be publised. Will be filled as the method is called.
        /// </summary>
        public ArraySegmentEx<double> ResultArraySegment
        { get; set; }
        
        /// <summary>
        /// Executes the generation of the results.
        /// </summary>
        public void Execute()
        {
            // Holds the results of one carrier only; it is cleared after each carrier is copied
            // out. The capacity of 59 matches the largest per-format result count, so the list
            // does not regrow.
            List<double> results = new List<double>(59);
            // One entry per configured carrier: the start offset of that carrier's results in the
            // flat result array, or NaN when the carrier is not measured.
            List<double> resultIndexes = new List<double>();
            // One entry per configured carrier: its error status bits as a double, or 0 when the
            // carrier is not measured or reports no status.
            List<double> resultStatusList = new List<double>();

            Hashtable statusBitsTable = _mac.StatusBits;
            // The status bits table is owned by the MAC and reused on every run. Clearing it first
            // keeps flags from an earlier run from being reported again.
            statusBitsTable.Clear();

            // Only carriers that were measured have an output entry. The outputs are in carrier
            // order, so they are consumed with a separate counter rather than the carrier index.
            int numberOfCarriers = _mac.BebopOutputList.Count;
            int numberOfCarriersMeasured = 0;
            int numberOfResults = 0;

            int numberofChannels = _data.SafeGet<IIntParameter>("NumOfCarriers").Value;
            IBooleanParameterArray isCarrierMeasured = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            IEnumParameterArray carrierRadioFormatArray = _data.SafeGet<IEnumParameterArray>("CarrierRadioFormat");

            // Results are written straight into the inner array behind the segment. The segment is
            // resized to the true count once all carriers are done.
            double[] innerArray = ResultArraySegment.InnerArray();
            int innerLowerBound = ResultArraySegment.InnerLowerBound;
            var deviceType = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

            // The loop runs over the configured number of carriers, not the number of outputs.
            // Unmeasured carriers still get placeholder entries, so the index and status lists
            // stay aligned with carrier numbers.
            for (int carrierIndex = 0; carrierIndex < numberofChannels; carrierIndex++)
            {
                MsrRadioFormat format = (MsrRadioFormat)carrierRadioFormatArray[carrierIndex].Value;

                if (isCarrierMeasured[carrierIndex].Value && format != MsrRadioFormat.None)
                {
                    // Stops when more carriers are marked as measured than outputs exist. Carriers
                    // after that point get no index or status entry at all.
                    if (numberOfCarriersMeasured >= numberOfCarriers)
                        break;

                    Hashtable bebopOutput = _mac.BebopOutputList[numberOfCarriersMeasured];
                    // The offset is recorded before the results are added. For example, if carrier
                    // 0 adds 5 results, carrier 1 starts at offset 5.
                    resultIndexes.Add(numberOfResults);
                    switch (format)
                    {
                        case MsrRadioFormat.LteFdd:
                            // The BTS device uses the downlink (or forward) key set. Any other
                            // device uses the uplink (or reverse) key set.
                            if (deviceType == RadioDevice.BTS)
                                GetLteFddDlResults(carrierIndex, results, bebopOutput);
                            else
                                GetLteFddUlResults(results, bebopOutput);
                            break;
                        case MsrRadioFormat.WCDMA:
                            if (deviceType == RadioDevice.BTS)
                                GetWcdmaDlResults(carrierIndex, results, bebopOutput);
                            else
                                GetWcdmaUlResults(carrierIndex, results, bebopOutput);
                            break;
                        case MsrRadioFormat.GSM:
                            GetGsmResults(results, bebopOutput);
                            break;
                        case MsrRadioFormat.Cdma2k:
                            GetCdma2kResults(results, bebopOutput);
                            break;
                        case MsrRadioFormat.Evdo:
                            if (deviceType == RadioDevice.BTS)
                                GetEvdoFwdResults(results, bebopOutput);
                            else
                                GetEvdoRevResults(results, bebopOutput);
                            break;
                        case MsrRadioFormat.LteTdd:
                            if (deviceType == RadioDevice.BTS)
                                GetLteTddDlResults(carrierIndex, results, bebopOutput);
                            else
                                GetLteTddUlResults(results, bebopOutput);
                            break;
                        case MsrRadioFormat.TDSCDMA:
                            GetTdscdmaResults(carrierIndex, results, bebopOutput);
                            break;
                    }

                    // Runs once per measured carrier, so each measured carrier adds exactly one
                    // status entry.
                    CheckErrorStatus(bebopOutput, resultStatusList, statusBitsTable);

                    //SCPI is going to read this out directly
                    results.CopyTo(innerArray, innerLowerBound + numberOfResults);
                    // Advancing by the count of selected results keeps the carriers packed with no
                    // gaps. The offsets recorded in the index list depend on this.
                    numberOfResults += results.Count;

                    // The list is shared across carriers. Without clearing it, the results of the
                    // previous carrier would be copied again at the next offset.
                    results.Clear();

                    numberOfCarriersMeasured++;
                }
                else
                {
                    resultIndexes.Add(double.NaN);
                    resultStatusList.Add(0);
                }
            }
            // Set once, after all carriers, so a flag raised by any carrier is kept in the table.
            _statusBitManager.SetStatusBits(statusBitsTable);

            //All the channels measured so far
            ResultArraySegment.Resize(numberOfResults);

            // The index and status lists are published together with the results, so a remote
            // reader can split the flat results by carrier.
            _data.SafeGet<IListParameter>("ResultIndexes").Value = new ListValue(resultIndexes.ToArray());

            _data.SafeGet<SAListParameter<double>>("ScalarResults").Value = ListValueUtil.GetSAListValue(ResultArraySegment);

            _data.SafeGet<IListParameter>("ErrorStatus").Value = new ListValue(resultStatusList.ToArray());

            if (_mac.DiagTraceEnabled)
            {
                _data.SafeGet<IStringParameter>("DiagTrace").Value = _mac.GetDiagTrace();
            }
        }
        #endregion
        #region private members
        private IDataDictionary _data;
        private MsrCevmMac _mac;
		private IMeasurementStatusBitsManager _statusBitManager;

        private void CheckErrorStatus(Hashtable bebopOutput, List<double> list, Hashtable statusBitsTable)
        {
            //Check CarrierErrorStatus
            if (bebopOutput.ContainsKey("CarrierErrorStatus"))
            {
                // The cast assumes the entry is a boxed ErrorStatusBits value. The status list
                // stores the raw bits as a double.
                ErrorStatusBits errorBits = (ErrorStatusBits)bebopOutput["CarrierErrorStatus"];
                list.Add(System.Convert.ToDouble(errorBits));
                
                //Sync Status
                if ((errorBits & ErrorStatusBits.BURST_TRACE_MISSING) > 0)
                    statusBitsTable[BriroDor.Types.StatusQuestionableIntegritySignal.SyncError] = System.String.Empty;
                //Demod Status
                if ((errorBits & ErrorStatusBits.TOO_MANY_BAD_SUBCARRIER) > 0)
                    statusBitsTable[BriroDor.Types.StatusQuestionableIntegritySignal.DemodError] = System.String.Empty;
                //SearchBurstNotFound
                if ((errorBits & ErrorStatusBits.GSM_BURST_SEARCH_FAIL) > 0)
                    statusBitsTable[BriroDor.Types.StatusQuestionableIntegritySignal.BurstNotFound] = System.String.Empty;
                
                // Several bits can be set at once. Each bit that is set adds its own flag, and a
                // repeated flag only overwrites the same key.
                if ((errorBits & ErrorStatusBits.ADC_OVER_RANGE) > 0)
                    statusBitsTable[BriroDor.Types.StatusQuestionableIntegrity.ADCOverRange] = System.String.Empty;
            }
            else
                list.Add(0);
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetLteFddDlResults(int carrierIndex, List<double> results, Hashtable bebopOutput)
        {
            // The selection list has one boolean per key, in the same order as the keys array
            // below. Keys and selections are matched by position.
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("LteFddResultSelectionList");

            // The 256QAM key is last. Set256QamResult finds it by name, so reordering the keys is
            // allowed only if the selection list is reordered the same way.
            String[] keys = { "fofdmEVM" /*EVM*/, "lteReportedEvmSymTimeAdj" /*EVMTimeOffset*/, "fofdmEVMPk" /*EVMPK*/, "fofdmEVMPkIdx" /*EVMPKIndex*/, "fofdmEVMSubcarPkIdx" /*EVMPKSubCarIndex*/, "fofdmDataEVM" /*PDSCH_EVM*/, 
				"lte3gppPxschQpskEVM" /*PDSCH_EVM_QPSK*/, "lte3gppPxschQam16EVM" /*PDSCH_EVM_16QAM*/, "lte3gppPxschQam64EVM" /*PDSCH_EVM_64QAM*/, "fofdmPilotEVM" /*PilotEVM*/, "lteRSTP" /*RSPowerTotal*/, "lteOSTP" /*RSPowerUnused*/, 
				"fofdmFreqErr" /*FrequencyError*/, "fofdmSyncCorr" /*SyncCorrelationError*/, "lteSyncType" /*SyncType*/, "fofdmCPE" /*CPE*/, "fofdmSymClkErr" /*SamplingClockError*/, "fofdmPreDemodStart" /*PreRepeatedBursts*/,
                "fofdmIQOffset" /*IQOffset*/, "fofdmIQGainImb" /*IQImbalance*/, "fofdmIQQuadErr" /*QuadratureError*/, "fofdmIQTimingSkew" /*TimingSkew*/, "lteDetCpLengthMode" /*CyclicPrefixLength*/, "lteDetCellId" /*CellID*/, 
				"lteDetCellIdGroup" /*CellGroupID*/, "ltePilotPRS" /*PSS*/, "lteRSRP" /*RSRP*/, "lteRSRQ" /*RSRQ*/, "lteRSSI" /*RSSI*/, "ltePowerInTimeDomain" /*Burst Power*/, "lte3gppPxschQam256EVM" /*PDSCH_EVM_256QAM*/, };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
            // Must run after FillResultList, because it overwrites a result that FillResultList
            // has already placed.
            Set256QamResult(carrierIndex, "LteFddFormatParamSet", MsrKeyStrings.LteFddParamSet, results, resultSelectionList, keys);
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetLteFddUlResults(List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("LteFddUlResultSelectionList");

            String[] keys = { "fofdmEVM" /*EVM*/, "lteReportedEvmSymTimeAdj" /*EVMTimeOffset*/, "fofdmEVMPk" /*EVMPK*/, "fofdmEVMPkIdx" /*EVMPKIndex*/, "fofdmEVMSubcarPkIdx" /*EVMPKSubCarIndex*/, "fofdmDataEVM" /*PDSCH_EVM*/, 
				"lte3gppPxschQpskEVM" /*PDSCH_EVM_QPSK*/, "lte3gppPxschQam16EVM" /*PDSCH_EVM_16QAM*/, "lte3gppPxschQam64EVM" /*PDSCH_EVM_64QAM*/, "fofdmPilotEVM" /*PilotEVM*/, "lteRSTP" /*RSPowerTotal*/, "lteOSTP" /*RSPowerUnused*/, 
				"fofdmFreqErr" /*FrequencyError*/, "fofdmSyncCorr" /*SyncCorrelationError*/, "lteSyncType" /*SyncType*/, "fofdmCPE" /*CPE*/, "fofdmSymClkErr" /*SamplingClockError*/, "fofdmPreDemodStart" /*PreRepeatedBursts*/,
                "fofdmIQOffset" /*IQOffset*/, "fofdmIQGainImb" /*IQImbalance*/, "fofdmIQQuadErr" /*QuadratureError*/, "fofdmIQTimingSkew" /*TimingSkew*/, "lteDetCpLengthMode" /*CyclicPrefixLength*/, 
				"ltePowerInTimeDomain" /*BurstPower*/, "InBandEmissionPassFail" /*InBandEmissionPassFail*/, "InBandEmissionMargin" /*InBandEmissionMargin*/, "InBandEmissionSlot" /*InBandEmissionSlotIndex*/, "InBandEmissionRB" /*InBandEmissionRBIndex*/, 
				"SpectralFlatnessPassFail" /*SpectralFlatnessPassFail*/, "SpectralFlatnessMargin" /*SpectralFlatnessMargin*/, "SpectralFlatnessSlot" /*SpectralFlatnessSlotIndex*/, "SpectralFlatnessSC" /*SpectralFlatnessSCIndex*/, };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetGsmResults(List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("GsmResultSelectionList");

            // Keys are matched to the selection list by position, so the order here must follow
            // the order of GsmResultSelectionList.
            String[] keys = { "SresEvm95th" /*EVM95Percent*/, "SresEvmRms" /*EVM*/, "SresEvmRmsMax" /*EVMRMSMax*/, "SresEvmPeak" /*PeakEVM*/, "SresEvmPeakMax" /*PeakEVMMax*/, "SresEvmPeakSym" /*PeakEVMSym*/, "SresMagErr" /*AmpError*/, "SresMagErrMax" /*AmpErrMax*/, 
				"SresPhaseErrRms" /*PhaseErrorRMS*/, "SresPhaseErrRmsMax" /*PhaseErrorRMSMax*/, "SresFreqErr" /*FreqError*/, "SresFreqErrMax" /*FreqErrMax*/, "SresIqOffset" /*IQOffset*/, "SresAmpDroop" /*AmpDroop*/, "SresT0Offset" /*T0Offset*/, 
				"SresAMPMOffset" /*AMPMOffset*/, "SresTsc" /*TSC*/, "SresModSchemeNum" /*ModulationSchemeNumber*/, "SresIqOffsetMax" /*IQOffsetMax*/, "SresPhaseErrPeak" /*PhaseErrorPeak*/, "SresPhaseErrPeakMax" /*PhaseErrorPeakMax*/,  };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetWcdmaDlResults(int carrierIndex, List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("WcdmaResultSelectionList");

            String[] keys = { "globalRmsEVM" /*AverageRmsEVM*/, "globalPeakEVM" /*PeakEvm*/, "globalRmsMagnitudeError" /*AverageMagError*/, "globalRmsPhaseError" /*AveragePhaseError*/, "globalIQOffset" /*IQOffset*/, "globalRmsFrequencyError" /*AverageFreqError*/, 
				"globalRho" /*AverageRho*/, "peakCdeValue" /*PeakCde*/, "peakCdeCodeIndex" /*PeakCdeIndex*/, "numActiveChannels" /*NumberOfActiveCode*/, "timeOffset" /*TimeOffset*/, "PilotPowerSr" /*PilotPower*/, "totalPowerInThisSlotInDBm" /*PowerPerCode*/,
				"firstPcgIndex"/*FirstSlotNumber*/, "3gppDownlinkPrimaryScramblingCodeNoDetected" /*ScramblingCode*/, "Average64QAMRcde" /*HS64QAMPowerDiff*/, "Peak64QAMRcde" /*HS64QAMPowerDiffPeak*/, "PeakSlotRmsEvm" /*PeakRmsEvm*/,
                "AverageIQGainImbalance" /*AverageIQGainImbalance*/, "PeakIQGainImbalance" /*PeakIQGainImbalance*/, "AverageIQQuadError" /*AverageIQQuadError*/, "PeakIQQuadError" /*PeakIQQuadError*/,  };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
            IListParameterArray slotRmsEvmArray = _data.SafeGet<IListParameterArray>("WcdmaSlotRmsEvmArray");
            // The cast expects a double array. A missing entry yields null, and the result then
            // depends on ListValue.
            slotRmsEvmArray[carrierIndex].Value = new ListValue((double[])bebopOutput["SlotRmsEvmVr"]);
            IListParameterArray slotFreqErrArray = _data.SafeGet<IListParameterArray>("WcdmaSlotFreqErrArray");
            slotFreqErrArray[carrierIndex].Value = new ListValue((double[])bebopOutput["SlotFreqErrVr"]);
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetWcdmaUlResults(int carrierIndex, List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("WcdmaUlResultSelectionList");

            String[] keys = { "globalRmsEVM" /*AverageRmsEVM*/, "globalPeakEVM" /*PeakEvm*/, "globalRmsMagnitudeError" /*AverageMagError*/, "globalRmsPhaseError" /*AveragePhaseError*/, "globalIQOffset" /*IQOffset*/, "globalRmsFrequencyError" /*AverageFreqError*/, 
				"globalRho" /*AverageRho*/, "peakCdeValue" /*PeakCde*/, "peakCdeCodeIndex" /*PeakCdeIndex*/, "numActiveChannels" /*NumberOfActiveCode*/, "timeOffset" /*TimeOffset*/, "totalPowerInThisSlotInDBm" /*PowerPerCode*/, "firstPcgIndex"/*FirstSlotNumber*/,
				"DpcchSlotFormat" /*ULSlotFormat*/, "PrachPreambleSignatureSr" /*ULPrachPreamble*/, "PeakRCDE" /*PeakRCDE*/, "PeakRCDESymbolRate" /*PeakRCDESymbolRate*/, "PeakRCDEChannelNumber" /*PeakRCDEChannelNumber*/, "PeakRCDEChannelIQ" /*PeakRCDEChannelIQ*/, "PeakSlotRmsEvm" /*PeakRmsEvm*/,
                "AverageIQGainImbalance" /*AverageIQGainImbalance*/, "PeakIQGainImbalance" /*PeakIQGainImbalance*/, "AverageIQQuadError" /*AverageIQQuadError*/, "PeakIQQuadError" /*PeakIQQuadError*/,  };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
            IListParameterArray slotRmsEvmArray = _data.SafeGet<IListParameterArray>("WcdmaSlotRmsEvmArray");
            slotRmsEvmArray[carrierIndex].Value = new ListValue((double[])bebopOutput["SlotRmsEvmVr"]);
            IListParameterArray slotFreqErrArray = _data.SafeGet<IListParameterArray>("WcdmaSlotFreqErrArray");
            slotFreqErrArray[carrierIndex].Value = new ListValue((double[])bebopOutput["SlotFreqErrVr"]);
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetCdma2kResults(List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("Cdma2kResultSelectionList");

            String[] keys = { "globalRmsEVM" /*AverageRmsEVM*/, "globalPeakEVM" /*PeakEvm*/, "globalRmsMagnitudeError" /*AverageMagError*/, "globalRmsPhaseError" /*AveragePhaseError*/, "globalIQOffset" /*IQOffset*/, "globalRmsFrequencyError" /*AverageFreqError*/, 
				"globalRho" /*AverageRho*/, "peakCdeValue" /*PeakCde*/, "peakCdeCodeIndex" /*PeakCdeIndex*/, "numActiveChannels" /*NumberOfActiveCode*/, "timeOffset" /*TimeOffset*/,  };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
        }

        private void GetEvdoFwdResults(List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("EvdoFwdResultSelectionList");

            String[] keys = { "PilotRmsEvm" /*PilotRmsEvm*/, "PilotPkEvm" /*PilotPkEvm*/, "PilotMagErr" /*PilotMagErr*/, "PilotPhaseErr" /*PilotPhaseErr*/, "PilotIqOffset" /*PilotIqOffset*/, "PilotFreqErr" /*PilotFreqErr*/, 
				"PilotRho" /*PilotRho*/, "PilotNumOfActiveChs" /*PilotNumOfActiveChs*/, "PilotTimeOffset" /*PilotTimeOffset*/, "MacRmsEvm" /*MacRmsEvm*/, "MacPkEvm" /*MacPkEvm*/, "MacMagErr" /*MacMagErr*/, "MacPhaseErr" /*MacPhaseErr*/, 
				"MacIqOffset" /*MacIqOffset*/, "MacFreqErr" /*MacFreqErr*/, "MacRho" /*MacRho*/, "MacNumOfActiveChs" /*MacNumOfActiveChs*/, "MacTimeOffset" /*MacTimeOffset*/, "DataRmsEvm" /*DataRmsEvm*/, "DataPkEvm" /*DataPkEvm*/, "DataMagErr" /*DataMagErr*/,
                "DataPhaseErr" /*DataPhaseErr*/, "DataIqOffset" /*DataIqOffset*/, "DataFreqErr" /*DataFreqErr*/, "DataRho" /*DataRho*/, "DataNumOfActiveChs" /*DataNumOfActiveChs*/, "DataTimeOffset" /*DataTimeOffset*/,
                "PreambleRmsEvm" /*PreambleRmsEvm*/, "PreamblePkEvm" /*PreamblePkEvm*/, "PreambleMagErr" /*PreambleMagErr*/, "PreamblePhaseErr" /*PreamblePhaseErr*/, "PreambleIqOffset" /*PreambleIqOffset*/, "PreambleFreqErr" /*PreambleFreqErr*/, 
                "PreambleRho" /*PreambleRho*/, "PreambleNumOfActiveChs" /*PreambleNumOfActiveChs*/, "PreambleTimeOffset" /*PreambleTimeOffset*/,
                "Overall1RmsEvm" /*Overall1RmsEvm*/, "Overall1PkEvm" /*Overall1PkEvm*/, "Overall1MagErr" /*Overall1MagErr*/, "Overall1PhaseErr" /*Overall1PhaseErr*/, "Overall1IqOffset" /*Overall1IqOffset*/, "Overall1FreqErr" /*Overall1FreqErr*/, "Overall1Rho" /*Overall1Rho*/,
                "Overall2RmsEvm" /*Overall2RmsEvm*/, "Overall2PkEvm" /*Overall2PkEvm*/, "Overall2MagErr" /*Overall2MagErr*/, "Overall2PhaseErr" /*Overall2PhaseErr*/, "Overall2IqOffset" /*Overall2IqOffset*/, "Overall2FreqErr" /*Overall2FreqErr*/, "Overall2Rho" /*Overall2Rho*/,
                "PilotNumOfActiveChs"/*PilotNumOfActiveChs*/, "MacNumOfActiveChs"/*MacNumOfActiveChs*/, "DataNumOfActiveChs"/*DataNumOfActiveChs*/,
                "EVDOPreambleLengthFound" /*EVDOPreambleLengthFound*/, "EVDOPreambleIndexFound" /*EVDOPreambleIndexFound*/,
                "MaxMacInactivePower" /*MaxMacInactivePower*/, "MaxDataActivePower" /*MaxDataActivePower*/, "MinDataActivePower" /*MinDataActivePower*/, "firstPcgIndex" /*FirstSlotNumber*/, };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
        }

        private void GetEvdoRevResults(List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("EvdoRevResultSelectionList");

            String[] keys = { "RmsEvm" /*RmsEvm*/, "PkEvm" /*PkEvm*/, "MagErr" /*MagErr*/, "PhaseErr" /*PhaseErr*/, "IqOffset" /*IqOffset*/, "FreqErr" /*FreqErr*/, 
				"Rho" /*Rho*/, "PeakCde" /*PeakCde*/, "PeakCdeCodeIndexIq" /*PeakCdeIndex*/, "NumOfActiveChs" /*NumOfActiveChs*/, "TimeOffset" /*TimeOffset*/, "MaxInactiveChannelCDP" /*MaxInactiveChannelCDP*/, 
				"RRIRelativePower" /*RRIRelativePower*/, "DRCRelativePower" /*DRCRelativePower*/, "ACKRelativePower" /*ACKRelativePower*/, "DataRelativePower" /*DataRelativePower*/, "Dummy"/*MacDataRelativePower*/, 
				"Dummy"/*MacMACRelativePower*/, "AuxPilotRelativePower" /*AuxPilotRelativePower*/, "FirstSlotNumber" /*FirstSlotNumber*/, "TotalPower" /*TotalPower*/, "DSCRelativePower" /*DSCRelativePower*/,  };

            FillResultList(results, bebopOutput, resultSelectionList, keys);
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetLteTddDlResults(int carrierIndex, List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("LteTddDlResultSelectionList");

            String[] keys = { "fofdmEVM" /*EVM*/, "lteReportedEvmSymTimeAdj" /*EVMTimeOffset*/, "fofdmEVMPk" /*EVMPK*/, "fofdmEVMPkIdx" /*EVMPKIndex*/, "fofdmEVMSubcarPkIdx" /*EVMPKSubCarIndex*/, "fofdmDataEVM" /*PDSCH_EVM*/, 
				"lte3gppPxschQpskEVM" /*PDSCH_EVM_QPSK*/, "lte3gppPxschQam16EVM" /*PDSCH_EVM_16QAM*/, "lte3gppPxschQam64EVM" /*PDSCH_EVM_64QAM*/, "fofdmPilotEVM" /*PilotEVM*/, "lteRSTP" /*RSPowerTotal*/, "lteOSTP" /*RSPowerUnused*/, 
				"fofdmFreqErr" /*FrequencyError*/, "fofdmSyncCorr" /*SyncCorrelationError*/, "lteSyncType" /*SyncType*/, "fofdmCPE" /*CPE*/, "fofdmSymClkErr" /*SamplingClockError*/, "fofdmPreDemodStart" /*PreRepeatedBursts*/,
                "fofdmIQOffset" /*IQOffset*/, "fofdmIQGainImb" /*IQImbalance*/, "fofdmIQQuadErr" /*QuadratureError*/, "fofdmIQTimingSkew" /*TimingSkew*/, "lteDetCpLengthMode" /*CyclicPrefixLength*/, "lteDetCellId" /*CellID*/, 
				"lteDetCellIdGroup" /*CellGroupID*/, "ltePilotPRS" /*PSS*/, "lteRSRP" /*RSRP*/, "lteRSRQ" /*RSRQ*/, "lteRSSI" /*RSSI*/, "ltePowerInTimeDomain" /*Burst Power*/, "lte3gppPxschQam256EVM" /*PDSCH_EVM_256QAM*/, };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
            Set256QamResult(carrierIndex, "LteTddFormatParamSet", MsrKeyStrings.LteTddParamSet, results, resultSelectionList, keys);
        }

        private void Set256QamResult(int carrierIndex, String formatParameterSetArrayName, String[] formatParameterSetName, List<double> results, IListParameter resultSelectionList, String[] keys)
        {
            // Finds the selection index of the 256QAM key. This assumes the key is present in
            // keys.
            int keyIndex = Array.IndexOf(keys, "lte3gppPxschQam256EVM");
            bool lte3gppPxschQam256EVM = (bool)resultSelectionList.Value[keyIndex];

            if (!lte3gppPxschQam256EVM) return;

            // When HOM is enabled, the measured 256QAM value is kept. Otherwise it is replaced
            // with NaN.
            if (IsHomEnabled(carrierIndex, formatParameterSetArrayName, formatParameterSetName)) return;

            // The position within the packed results equals the number of selected keys that come
            // before it. For example, if the selections are true, false, true and the key is
            // third, the value is at results[1].
            results[NumberOfTrueUntilIndexInArray(resultSelectionList, keyIndex)] = double.NaN;
        }

        private bool IsHomEnabled(int carrierIndex, String formatParameterSetArrayName, String[] formatParameterSetName)
        {
            IEnumParameterArray formatParamSetArray = _data.SafeGet<IEnumParameterArray>(formatParameterSetArrayName);
            MsrFormatParamSet formatParamSet = (MsrFormatParamSet)formatParamSetArray[carrierIndex].Value;
            // The enum value of the format parameter set indexes the array of names. The lookup
            // relies on the enum order matching the order of that array.
            DataDictionary parameterSet = _data[formatParameterSetName[(int)formatParamSet]] as DataDictionary;
            return parameterSet.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;
        }

        private int NumberOfTrueUntilIndexInArray(IListParameter listParameter, int index)
        {
            int numTrue = 0;
            // Counts entries below the index only, so the result is the zero-based slot of that
            // index within the packed selected results.
            for (int i = 0; i < index; i++)
            {
                bool x = (bool)listParameter.Value[i];
                if (x)
                    numTrue++;
            }

            return numTrue;
        }

        /// <summary>
        /// Returns results
        /// </summary>
        private void GetLteTddUlResults(List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("LteTddUlResultSelectionList");

            String[] keys = { "fofdmEVM" /*EVM*/, "lteReportedEvmSymTimeAdj" /*EVMTimeOffset*/, "fofdmEVMPk" /*EVMPK*/, "fofdmEVMPkIdx" /*EVMPKIndex*/, "fofdmEVMSubcarPkIdx" /*EVMPKSubCarIndex*/, "fofdmDataEVM" /*PDSCH_EVM*/, 
				"lte3gppPxschQpskEVM" /*PDSCH_EVM_QPSK*/, "lte3gppPxschQam16EVM" /*PDSCH_EVM_16QAM*/, "lte3gppPxschQam64EVM" /*PDSCH_EVM_64QAM*/, "fofdmPilotEVM" /*PilotEVM*/, "lteRSTP" /*RSPowerTotal*/, "lteOSTP" /*RSPowerUnused*/, 
				"fofdmFreqErr" /*FrequencyError*/, "fofdmSyncCorr" /*SyncCorrelationError*/, "lteSyncType" /*SyncType*/, "fofdmCPE" /*CPE*/, "fofdmSymClkErr" /*SamplingClockError*/, "fofdmPreDemodStart" /*PreRepeatedBursts*/,
                "fofdmIQOffset" /*IQOffset*/, "fofdmIQGainImb" /*IQImbalance*/, "fofdmIQQuadErr" /*QuadratureError*/, "fofdmIQTimingSkew" /*TimingSkew*/, "lteDetCpLengthMode" /*CyclicPrefixLength*/, 
				"ltePowerInTimeDomain" /*BurstPower*/, "InBandEmissionPassFail" /*InBandEmissionPassFail*/, "InBandEmissionMargin" /*InBandEmissionMargin*/, "InBandEmissionSlot" /*InBandEmissionSlotIndex*/, "InBandEmissionRB" /*InBandEmissionRBIndex*/, 
				"SpectralFlatnessPassFail" /*SpectralFlatnessPassFail*/, "SpectralFlatnessMargin" /*SpectralFlatnessMargin*/, "SpectralFlatnessSlot" /*SpectralFlatnessSlotIndex*/, "SpectralFlatnessSC" /*SpectralFlatnessSCIndex*/, };

            FillResultList(results, bebopOutput, resultSelectionList, keys); 
        }

        private void GetTdscdmaResults(int carrierIndex, List<double> results, Hashtable bebopOutput)
        {
            IListParameter resultSelectionList = _data.SafeGet<IListParameter>("TdscdmaResultSelectionList");

            String[] keys = { 	"Rho Avg"/*Rho Avg*/, "Rho Max"/*Rho Max*/,
                                "RMS EVM Avg"/*RMS EVM Avg*/, "RMS EVM Max"/*RMS EVM Max*/, 
                                "Peak EVM Avg"/*Peak EVM Avg*/, "Peak EVM Max"/*Peak EVM Max*/, 
                                "Mag Error Avg"/*Mag Error Avg*/, "Mag Error Max"/*Mag Error Max*/, 
                                "Peak Mag Error Avg"/*Peak Mag Error Avg*/, "Peak Mag Error Max"/*Peak Mag Error Max*/, 
                                "Phase Error Avg"/*Phase Error Avg*/, "Phase Error Max"/*Phase Error Max*/, 
                                "Peak Phase Error Avg"/*Peak Phase Error Avg*/, "Peak Phase Error Max"/*Peak Phase Error Max*/,  
                                "Peak Cde Avg"/*Peak Cde Avg*/, "Peak Cde Max"/*Peak Cde Max*/, 
                                "Peak Active Cde Avg"/*Peak Active Cde Avg*/, "Peak Active Cde Max"/*Peak Active Cde Max*/, 
                                "Frequency Error Avg"/*Frequency Error Avg*/, "Frequency Error Max"/*Frequency Error Max*/, 
                                "I/Q Offset Avg"/*I/Q Offset Avg*/, "I/Q Offset Max"/*I/Q Offset Max*/, 
                                "Quad Error Avg"/*Quad Error Avg*/, "Quad Error Max"/*Quad Error Max*/, 
                                "Gain Imbalance Avg"/*Gain Imbalance Avg*/, "Gain Imbalance Max"/*Gain Imbalance Max*/, 
                                "Time Offset Avg"/*Time Offset Avg*/, "Time Offset Max"/*Time Offset Max*/, 
                                "Peak Cde Pos Code Length"/*Peak Cde Pos Code Length*/, "Peak Cde Pos Code Index"/*Peak Cde Pos Code Index*/,
                                "Peak Active Cde Pos Code Length"/*Peak Active Cde Pos Code Length*/, "Peak Active Cde Pos Code Index"/*Peak Active Cde Pos Code Index*/,
                                "Number Of Active Channels"/*Number Of Active Channels*/, "Total Data Power"/*Total Data Power*/
                            };

            FillResultList(results, bebopOutput, resultSelectionList, keys);
        }

        private static void FillResultList(List<double> results, Hashtable bebopOutput, IListParameter resultSelectionList, String[] keys)
        {
            int i;
            // The length of the default value sets how many keys are checked. A key at a position
            // past that length is never read.
            int count = resultSelectionList.DefaultValue.Length;

            for (i = 0; i < count; i++)
            {
                bool b;

                // A current value shorter than the default falls back to the previous value, then
                // to the default, one position at a time.
                if (i < resultSelectionList.Value.Length)
                {
                    b = (bool)resultSelectionList.Value[i];
                }
                else if (i < resultSelectionList.PreviousValue.Length)
                {
                    b = (bool)resultSelectionList.PreviousValue[i];
                }
                else
                {
                    b = (bool)resultSelectionList.DefaultValue[i];
                }

                if (b)
                {
                    double val = Double.NaN;

                    // A missing key gives null from the Hashtable, so it is published as NaN
                    // instead of throwing.
                    object result = bebopOutput[keys[i]];

                    if (result != null)
                        val = Convert.ToDouble(result);

                    // A value is added only for a selected key, so the results hold the selected
                    // keys in key order with no gaps.
                    results.Add(val);
                }
            }
        }
        #endregion

    }

}
