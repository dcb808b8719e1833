using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.WcdmaDemodCommon;
using Keysight.SA.Data;
using BriroDor.Measurements.Msr;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.PlatformDatabase;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.WcdmaEnums;
using MeasCore;
using BriroDor.Types;
using BriroDor.MAC.PhysicsEnums;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.MsrCevm
{
    class CarrierSetupHelperWcdma : CarrierSetupHelperBase
    {
        private const double WcdmaSlotDuration = 0.0006666666666666666;
        private const double WcdmaChannelBandwidth = 6e+06;

        private TestModelWcdma _testModelWcdma;

        public CarrierSetupHelperWcdma(IDataDictionary data, MsrCevmMac mac,
                                       MsrBopConfiguration bopConfiguration)
            : base(data, mac, bopConfiguration)
        {
        }

        //---------------------------------------------------
        // Get acquisition configuration and calc engine for WCDMA
        public override void GetSettings(int carrierIndex,
                                         out AcqConfigBase acqConfig, 
                                         out CalcEngineBase calcEngine)
        {
            bool isBts = IsBts();
             
            //---------------------------------------------------------
            // Setup common
            //---------------------------------------------------------
            var platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

            var wcdmaFormatParamSetArray = _data.SafeGet<IEnumParameterArray>("WcdmaFormatParamSet");
            // The carrier index selects which format parameter set this carrier uses, and the
            // set's integer value indexes both the parameter dictionaries and the cache.
            MsrFormatParamSet wcdmaFormatParamSet = (MsrFormatParamSet)wcdmaFormatParamSetArray[carrierIndex].Value;
            int wcdmaFormatParamSetIndex = (int)wcdmaFormatParamSet;
            DataDictionary wcdmaFplDic = _data[MsrKeyStrings.WcdmaParamSet[wcdmaFormatParamSetIndex]]
                as DataDictionary;
            _testModelWcdma = wcdmaFplDic.SafeGet<TestModelWcdma>("this.TestModelWcdma instance");

            int decimationFactor = 2;

            //Parameter
            BebopParameterDataWrapper table = ParameterDataCache[wcdmaFormatParamSetIndex];

            // The parameter table is cached per format parameter set and only rebuilt when that
            // set is flagged invalid; carriers sharing a set share one table.
            if (ParameterDataInvalidFlags[wcdmaFormatParamSetIndex])
            {
                //Note:
                //We update only the WCDMA parameter for each carrier setting, because BebopParameterDataWrapper cannot
                //reset the parameter from the table except for the "last set" has containment. 
                //Only after the user modify FPL, this setting will be available/updated. (Other is not expected)
                //For common chip rate setting, we created the same dictionary base on the carrier 0 from chip rate array
                //when the calculation start.

                //Create ParameterData at first.
                if (table.ParameterData == null || table.Count == 0)
                {
                    // The table must exist before SetupWcdmaParameter writes to it; an empty table
                    // is treated the same as a missing one.
                    table.CreateParameterData();
                }

                //Set WCDMA param
                SetupWcdmaParameter(wcdmaFplDic, table);
            }


            //---------------------------------------------------------
            // Setup acqConfig
            //---------------------------------------------------------
            //Note: Since Sync EVM (Burst EVM with b0 = FALSE) mode is added,
            //   CevmMac.OnQueryIQAcqConfigRequirements(ref configArray, dataDictionary); is not used and we need to 
            //   calculate Aquisition Time here.

            int totalNumSlots = (int)table["totalNumSlots"];
            // Read for both radio devices, but only used for handset signals, since the BTS branch
            // below ignores it.
            DemodSyncTypeMs syncTypeMs = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(wcdmaFplDic, "Sync Type for MS");

            //AcqTime
            double minAcqTime;
            // Base-station signals and handset signals other than PRACH preamble are sized by slot
            // count; PRACH preamble is sized by preamble length instead.
            if (isBts || syncTypeMs != DemodSyncTypeMs.PRACH_PREAMBLE)
            {
                // Each slot of 2/3 ms is padded by 4 extra slots, e.g. 15 slots give (15 + 4) *
                // 0.6667 ms, about 12.67 ms of capture.
                minAcqTime = (totalNumSlots + 4) * WcdmaSlotDuration;

                //IF Detection at First
                AnalysisModeEnum analysisMode = (AnalysisModeEnum)table["analysisMode"];
                if (analysisMode == AnalysisModeEnum.START_SLOT)
                {
                    // Start-slot analysis needs the signal to contain the requested slot, so a
                    // further 10 ms is captured before demodulation can search for it.
                    minAcqTime += 10.0E-3;
                }
            }
            else
            {
                // PRACH_PREAMBLE Sync EVM
                var signalChipRate = wcdmaFplDic.SafeGet<IFrequencyParameter>("Chip Rate").
                    Value;
                // A chip rate of zero would make this duration infinite, so the Chip Rate
                // parameter must be positive here.
                var chipDurationInSecs = 1.0 / (double)signalChipRate;
                const int maxPreamble = 16; // Correspond to the LOA string
                // The capture must hold up to 16 preambles of 256 chips each; at 3.84 Mcps this
                // gives 4096 / 3.84e6, about 1.07 ms.
                var scramblingCodeDurationInSecs = 256 * maxPreamble * chipDurationInSecs;

                // Four slots of margin are added to the preamble span, as in the slot-based branch
                // above.
                minAcqTime = scramblingCodeDurationInSecs + 4 * WcdmaSlotDuration;
            }


            //IF gain detection
            double frequency =
                _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value +
                _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset")[carrierIndex].Value;

            // The IF gain depends on the carrier's absolute frequency, the reference plus this
            // carrier's offset.
            double rfLevel = DetermineIFGain(wcdmaFplDic, frequency, WcdmaChannelBandwidth);

            //LO mode
            var pNODatarow = ((ILoMapping)platformDatabase["LOMapping"]).Mapping(
                wcdmaFplDic.SafeGet<IIntParameter>("Phase Noise Opt").Value,
                AcquisitionTech.WCDMA, 0.0, double.NaN);
            LOMode lOMode = MacEnumConverter.ToMacEnum(pNODatarow);

            //AVG
            int averageNumber = GetAverageNumber("WcdmaAverageState", "WcdmaAverageNumber");

            //Trigger Delay
            double aTriggerDelay = 0.0;
            if (_data.SafeGet<IBooleanParameter>("Trigger Delay State").Value)
            {
                aTriggerDelay = _data.SafeGet<ITimeParameter>("Trigger Delay").Value;
            }

            //Create acqCondig
            var aIQAcqConfig = new IQAcqConfig();

            aIQAcqConfig.CenterFrequency = frequency;
            aIQAcqConfig.IFBW = WcdmaChannelBandwidth;
            aIQAcqConfig.IFGain = rfLevel;

            aIQAcqConfig.LOMode = lOMode;
            // The 50 us added here pairs with the 50 us taken off the trigger delay below, so the
            // capture starts earlier and still covers the same span after the trigger.
            aIQAcqConfig.AcquisitionTime = minAcqTime + 50.0E-6;

            //In order to update 'AverageNumber', the Force Update(kUpdateAverageCount = 0x00000001)
            //needs to be set when Setting Setup is called
            //Note: Now condition is IFHWAveraging and TotalNumberOfSamplesToAverage > 0
            aIQAcqConfig.RunNumber = averageNumber;

            aIQAcqConfig.VideoDecimation = decimationFactor;
            aIQAcqConfig.VideoDecimationMode = AutoManual.Off;
            // This can go negative when trigger delay is off, which makes the capture start 50 us
            // before the trigger.
            aIQAcqConfig.TriggerDelay = aTriggerDelay - 50.0E-6;
            aIQAcqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);
            //---------------------------------------------------------
            acqConfig = aIQAcqConfig;

            //Update
            if (ParameterDataInvalidFlags[wcdmaFormatParamSetIndex])
            {
                //Once acqCondig is created, you can get the samplingFrequency
                //And it should be updated only when IF input path setting was updated.
                //But with current spec, it should always be re-calculate when acqConfig settings are
                //updated.
                table["samplingFrequency"] = _mac.GetSamplingFrequency(aIQAcqConfig);
                // The flag is cleared only after the sampling frequency is stored, so the table is
                // rebuilt and resampled together the next time the format set changes.
                ParameterDataInvalidFlags[wcdmaFormatParamSetIndex] = false;
            }


            //---------------------------------------------------------
            // Setup calcEngine
            //---------------------------------------------------------
            //Bebop sync mode
            MsrBopConfiguration skelBopMode;
            if (isBts)
            {
                // Base stations always use the BS transmit configuration regardless of sync type.
                skelBopMode = MsrBopConfiguration.WCDMABsTx;    // FV14-15: Updated for new Demod outputs as WCDMABsTx;
            }
            else
            {
                // For handsets, only PRACH preamble sync selects the sync EVM configuration.
                if (IsSyncEvm(wcdmaFplDic))
                {
                    skelBopMode = MsrBopConfiguration.WCDMAMsSyncEvm;
                }
                else
                {
                    skelBopMode = MsrBopConfiguration.WCDMAMsTx;    // FV14-15: Updated for new Demod outputs as 		
                                                                    // WCDMAMSTx
                }
            }

            //Create data table for output data
            //- We should get the output hash table key from CalcEngine.OutputDataKeyNames[0].DictionaryKey
            //- This output from FG CevmMacBebopProcess is per Layer.
            //- Also each output hash items should be initialized even if it will be overwrote in calcEngine thread. 
            var outputData = new Hashtable();
            // Every output key is given an initial value here because the calc engine thread
            // overwrites entries rather than adding them.
            outputData.Add("globalRmsEVM", 0.0);     //FV14-15: Updated globalRmsEvm to globalRmsEVM
            outputData.Add("globalPeakEVM", 0.0);		//FV14-15: Updated Peak EVM
            outputData.Add("globalRmsMagnitudeError", 0.0);
            outputData.Add("globalRmsPhaseError", 0.0);
            outputData.Add("globalIQOffset", 0.0);
            outputData.Add("globalRmsFrequencyError", 0.0);
            outputData.Add("globalRho", 0.0);
            outputData.Add("peakCdeValue", 0.0);
            outputData.Add("peakCdeCodeIndex", 0.0);
            outputData.Add("numActiveChannels", 0.0);
            outputData.Add("timeOffset", 0.0);
            outputData.Add("PilotPowerSr", 0.0);
            outputData.Add("totalPowerInThisSlotInDBm", 0.0);
            outputData.Add("firstPcgIndex", 0.0);

            outputData.Add("3gppDownlinkPrimaryScramblingCodeNoDetected", 0);
            outputData.Add("PeakSlotRmsEvm", 0.0);
            outputData.Add("AverageIQGainImbalance", 0.0);
            outputData.Add("PeakIQGainImbalance", 0.0);
            outputData.Add("AverageIQQuadError", 0.0);
            outputData.Add("PeakIQQuadError", 0.0);
            outputData.Add("Average64QAMRcde", 0.0);
            outputData.Add("Peak64QAMRcde", 0.0);
            outputData.Add("DpcchSlotFormat", 0.0);
            outputData.Add("PrachPreambleSignatureSr", 0.0);
            outputData.Add("PeakRCDE", 0.0);
            outputData.Add("PeakRCDESymbolRate", 0.0);
            outputData.Add("PeakRCDEChannelNumber", 0.0);
            outputData.Add("PeakRCDEChannelIQ", 0.0);
            // Per-slot arrays are sized from totalNumSlots, so they must be created after that
            // value is read from the table.
            outputData.Add("SlotRmsEvmVr", new double[totalNumSlots]);
            outputData.Add("SlotFreqErrVr", new double[totalNumSlots]);
            outputData.Add("CarrierErrorStatus", ErrorStatusBits.none);

            //Now I believe all bebop output hold by Octave can be defined with hashtable.
            var cEngine = new BebopCalcEngineWcdma();
            cEngine.AverageNumber = averageNumber;
            cEngine.BopConfiguration = skelBopMode;
            cEngine.CalcEngineOutputData = outputData;
            // The engine holds the cached table itself, so later edits to the table reach this
            // engine too.
            cEngine.ParameterData = table.ParameterData;

            // RunNumber mirrors AverageNumber and the acquisition's RunNumber.
            cEngine.RunNumber = averageNumber;
            cEngine.ThreadOutputDataKey = skelBopMode;

            //Search type for msr common process
            if (isBts)
            {
                //WCDMA Downlink
                DemodSyncTypeBs syncTypeBs = (DemodSyncTypeBs)DDUtil.ExtractEnumVal(wcdmaFplDic,
                                                                                    "Sync Type for BTS");
                //Handle "Active Set Threshold Auto" is OFF when sync is
                //in STTD mode (in DispCelStatus =TRUE)
                if (syncTypeBs == DemodSyncTypeBs.STTD)
                {
                    
                    // STTD sync is also forced to one slot in the parameter table and mapped to
                    // two-antenna CPICH sync.
                    cEngine.SttdMode = true;
                }
                else
                {
                    cEngine.SttdMode = false;
                }
            }
            else
            {
                //WCDMA Uplink
                cEngine.SttdMode = false;
            }


            //Setup parameter to cEngine
            cEngine.MeasOffset = DDUtil.ExtractIntVal(wcdmaFplDic, "Meas Offset");
            // This is the slot count read from the table before acquisition time was computed, so
            // both use the same number.
            cEngine.TotalSlots = totalNumSlots;
            cEngine.SignalChipRate = DDUtil.ExtractDoubleVal(wcdmaFplDic, "Chip Rate");
            cEngine.ScrambleCodeType = (int)DDUtil.ExtractEnumVal(wcdmaFplDic, "Scramble Code Type");
            cEngine.ScrambleCodeAuto = DDUtil.ExtractBoolVal(wcdmaFplDic, "Primary Scramble Code Auto");

            //Done
            calcEngine = cEngine;
        }
        //---------------------------------------------------
        // Setup the Bebop parameter table for Wcdma
        //---------------------------------------------------
        private void SetupWcdmaParameter(IDataDictionary data, IDictionary table)
        {
            bool isBts = IsBts();

            //Licensed features
            bool hsdpaEnabled = MsrLicenseUtil.IsHsdpaLicensed &
                                DDUtil.ExtractBoolVal(data, "Hsdpa Enable");     //(#27649 Check 427/405 license supported)
            // Both checks use non-short-circuit '&', so the parameter is read even when the
            // license is absent.
            bool ehspaEnabled = MsrLicenseUtil.IsHspaPlusLicensed &
                                DDUtil.ExtractBoolVal(data, "Hspa Plus Enable");

            table["enableHSDPAFeatures"] = hsdpaEnabled;
            if (hsdpaEnabled)
            {
                // HSPA+ features are only enabled on top of HSDPA; without HSDPA they are always
                // off.
                table["enableEHSPAFeatures"] = ehspaEnabled;
            }
            else
            {
                table["enableEHSPAFeatures"] = false;
            }
            // Slot-by-slot frequency compensation stays on only for handset signals without HSDPA.
            if (isBts)
            {
                //In BTS, we want Calc Engine to perform symbol rate frequency estimation for each symbol rate to
                //demodulate. This means we don't need slot-by-slot frequency compensation.
                table["disableSlotBySlotFreqCompen"] = true;
            }
            else if (hsdpaEnabled)
            {
                //In MS HSDPA mode, we want Calc Engine to compute symbol rate frequency estimate using preambles
                //of the HS-DPCCH. This means we don't need slot-by-slot frequency compensation.

                table["disableSlotBySlotFreqCompen"] = true;
            }
            else
            {
                table["disableSlotBySlotFreqCompen"] = false;
            }

            
            if (isBts)
            {
                // WCDMA Downlink
                SetupWcdmaDownlinkParameter(data, table, hsdpaEnabled, ehspaEnabled);
            }
            else
            {
                // WCDMA Uplink
                SetupWcdmaUplinkParameter(data, table, hsdpaEnabled);
            }

            // Other parameter
            table["alpha"] = (float)DDUtil.ExtractDoubleVal(data, "Alpha");
            // The table flag is the inverse of the RRC Filter setting: filter on means the receive
            // filter is not skipped.
            table["skipRxFilter"] = !DDUtil.ExtractBoolVal(data, "RRC Filter");
            table["codeWordLength"] = 2;

            table["enableDemodOnlyMode"] = false;

            table["enableMultiChannelTimingCompensation"] =
                (TimingEstimationType)DDUtil.ExtractEnumVal(data, "Timing Estimation") ==
                TimingEstimationType.CHANNEL;

            table["compensateIQImpairments"] = DDUtil.ExtractBoolVal(data, "EVM Min by IQ Imbalance");
            table["estimateIQImpairments"] = true;

            table["evmIncludingIQOffset"] = DDUtil.ExtractBoolVal(data, "EVM Result I/Q Offset Limit");

            table["iqVectorRatio"] = 1.0f;
            table["signalChipRate"] = (float)DDUtil.ExtractDoubleVal(data, "Chip Rate");

            var spectrumVal = (SpectrumOrderType)(_data.SafeGet<IEnumParameter>("Spectrum").Value);
            // Spectral inversion is taken from the shared measurement data, not from the
            // per-format dictionary.
            table["spectralInversion"] = spectrumVal == SpectrumOrderType.Invert;
            // note, irrelevant to MDV demod

            table["useMultiChannelEstimator"] = DDUtil.ExtractBoolVal(data, "Multi Channel Estimator");
            bool isSyncStartSlot = DDUtil.ExtractBoolVal(data, "Sync Start Slot State");
            AnalysisModeEnum analysisMode = isSyncStartSlot ?
                        AnalysisModeEnum.START_SLOT :
                        AnalysisModeEnum.ADAPTIVE_SYNC;

            // The analysis mode is stored as an int; GetSettings casts it back to size the
            // acquisition time.
            table["analysisMode"] = (int)analysisMode;
            // note, these are out of alphabetical order in Spectral tables
            if (isSyncStartSlot)
            {
                // The desired slot is only written in start-slot mode; otherwise any earlier value
                // remains in the table.
                table["desiredSlotIndex"] = DDUtil.ExtractIntVal(data, "Sync Start Slot");
            }

            table["multiCarrierFilter"] = true;
            table["adaptiveSyncConfig"] = (int)SyncSymbolBasedOptions.allSymbols;

            table["HSDPAConstellationVersion"] = (int)HSDPAConstellationVersionOptions.notDecoded;
            table["derivedSpecFlag"] = false;
            table["leastSignificantBitFirst"] = false;
            table["mAryModemPhaseOffset"] = 0.0;
            
            
            table["pnOffset"] = 0;  // Old value 10

            table["useClientCodeWords"] = false;

            // Not used in svc
            if (!isBts)
            {
                table["evmOffsetInChips"] = 0;
                // A length of -1 together with offset 0 is only set for handsets; base-station
                // tables do not get these keys.
                table["evmLengthInChips"] = -1;
            }           
        }

        private void SetupWcdmaDownlinkParameter(IDataDictionary data, IDictionary table, bool hsdpaEnabled,
                                                 bool hspaPlusEnabled)
        {
            // Range over which to search for active codes - should be 9, but
            // pattenSearchType is currently = 2, so minimumCodeLevel should be set to 
            // code level 2
            int pattenSearchType = 2;
            // The minimum code level follows the pattern search type, which is also passed to the
            // test model lookups below so both agree.
            table["minimumCodeLevel"] = pattenSearchType;
            table["codeLevelForPkCDE"] = 8;

            table["maximumCodeLevel"] = 9;

            //--------------------------
            // Scramble Code
            //--------------------------
            int autoAndScrCode = (int)DDUtil.ExtractEnumVal(data, "Scramble Code Type") * 8192 +
                                 DDUtil.ExtractIntVal(data, "Primary Scramble Code") * 16 +
                                 DDUtil.ExtractIntVal(data, "Scramble Code Offset");
            table["3gppDownlinkPrimaryScramblingCodeNumber"] = autoAndScrCode;
            table["scramblerAutoDetectionFlag"] = DDUtil.ExtractBoolVal(data, "Primary Scramble Code Auto");

            //--------------------------
            // DP(T)X
            //--------------------------
            if (DDUtil.ExtractBoolVal(data, "DTX/Burst Detect"))
            {
                table["powerBurst"] = 1;
                table["IorQBurst"] = (int) AutoOffOnOptions.on;
            }
            else
            {
                table["powerBurst"] = 0;
                table["IorQBurst"] = (int) AutoOffOnOptions.off;
            }

            table["suppressSCHFlag"] = true;

            //--------------------------
            // Sync
            //--------------------------
            DemodSyncTypeBs syncTypeBs = (DemodSyncTypeBs)DDUtil.ExtractEnumVal(data, "Sync Type for BTS");
            // STTD maps to two-antenna CPICH, so STTD also takes the CPICH branches for syncConfig
            // and fineTimingFlag.
            NextBopSyncModeDownlinkType skelSyncType =
                SyncTypeIdForMacDownlink(syncTypeBs);
            table["syncModeSelection"] = (int)skelSyncType;
            table["syncWithInvertedSCH"] = true;
            table["txDiversityMode"] = (int) TxDiversityMode.none;

            // SCCPCH sync code info.
            // We set SCCPCH sync code/code level always, because
            // 'syncModeSelection' has a possibility to be changed from symbol
            // based to SCCPCH
            table["SCCPCHCodeIndex"] = DDUtil.ExtractIntVal(data, "S-CCPCH Sync Code Number");
            table["SCCPCHCodeLevel"] = WcdmaCommonUtil.GetCodeLevel(
                DDUtil.ExtractIntVal(data, "S-CCPCH Sync Symbol Rate"));

            // Symbol based sync code info.
            if (syncTypeBs == DemodSyncTypeBs.SYMBOL_BASED)
            {
                // Symbol-based sync keys are only written for that sync type.
                table["symbolBasedSyncCodeLevel"] = WcdmaCommonUtil.GetCodeLevel(
                    DDUtil.ExtractIntVal(data, "Synchronization Symbol Rate"));
                table["symbolBasedSyncCodeIndex"] = DDUtil.ExtractIntVal(data, "Synchronization Code Number");
            }

            // Note that for CPICH, SCH and TSTD-SCH, sync is independant of slot number.
            // Hence we don't need to search for the slot to sync on, like in demod.
            // We only either enable, or disable, there looking for sync on all possible slots.

            if (skelSyncType == NextBopSyncModeDownlinkType.cpichOneAntenna || 
                skelSyncType == NextBopSyncModeDownlinkType.cpichTwoAntenna)
            {
                // Sync type = CPICH
                table["syncConfig"] = (int)AdvancedSyncSearchStateOptions.Off;
            }
            else
            {
                // Sync type = SCH or SCCPCH or Symbol Based
                table["syncConfig"] = (int)AdvancedSyncSearchStateOptions.On;
            }

            // Fine Timing
            // For CPICH, firstSlotToProcess must be 0 Else, for SCH/SCCPCH/SymbolBased/T-SCH,
            // firstSlotToProcess is 0 or another slot number (we go for slot 0 now)

            if (skelSyncType == NextBopSyncModeDownlinkType.cpichOneAntenna ||
                skelSyncType == NextBopSyncModeDownlinkType.cpichTwoAntenna) // CPICH sync
            {
                // Fine timing is only taken from the user for CPICH sync; every other sync type
                // forces it off.
                table["fineTimingFlag"] = DDUtil.ExtractBoolVal(data, "fineTimingFlag");
            }
            else
            {
                table["fineTimingFlag"] = false;
            }

            // Channel Configuration
            TestModelWcdmaBsType chCfgType = (TestModelWcdmaBsType)DDUtil.ExtractEnumVal(data, "Symbol Boundary BTS");

            // Normal channel configuration detects active channels from the signal; any other
            // configuration supplies them from the test model.
            if (chCfgType == TestModelWcdmaBsType.BS_NORMAL)
            {
                // BS_NORMAL
                if (DDUtil.ExtractBoolVal(data, "Active Set Threshold Auto"))
                {
                    table["activeIDMode"] = (int)ActiveModFormatIDModeEnum.OFF;
                    //MEASUREDPERSLOT;
                }
                else
                {
                    table["activeIDMode"] = (int)ActiveModFormatIDModeEnum.THRESHOLD;
                    table["activeIDPowerThresholdInDB"] = (float)DDUtil.ExtractDoubleVal(data, "Active Set Threshold");
                }
                table["modFormatIDMode"] = (int)ActiveModFormatIDModeEnum.OFF;
            }
            else
            {
                float[] activeFlagUserEntryV, modFormatUserEntryV;
                if (chCfgType == TestModelWcdmaBsType.Custom)
                {
                    activeFlagUserEntryV = _testModelWcdma.GetCustomActiveFlagUserEntryV(true, pattenSearchType);
                    modFormatUserEntryV = _testModelWcdma.GetCustomModFormatUserEntryV(true, pattenSearchType);
                }
                else
                {
                    activeFlagUserEntryV = _testModelWcdma.GetStandardActiveFlagUserEntryV(chCfgType, pattenSearchType);
                    modFormatUserEntryV = _testModelWcdma.GetStandardModFormatUserEntryV(chCfgType, pattenSearchType);
                }

                // Set the Active channel and mod format from test model variable
                table["activeIDMode"] = (int)ActiveModFormatIDModeEnum.USER_ENTRY;
                table["modFormatIDMode"] = (int)ActiveModFormatIDModeEnum.USER_ENTRY;

                // The user entry vectors are only copied when both hold at least 1020 entries;
                // otherwise the table keeps its previous vectors while the mode is still set to
                // user entry.
                if (activeFlagUserEntryV != null && activeFlagUserEntryV.Length >= 1020
                    && modFormatUserEntryV != null && modFormatUserEntryV.Length >= 1020)
                {
                    // An existing 1020-entry array in the table is reused and overwritten in place
                    // rather than replaced.
                    float[] activeFlagUserEntry = table["activeFlagUserEntryV"] as float[];
                    if (activeFlagUserEntry == null || activeFlagUserEntry.Length != 1020)
                    {
                        activeFlagUserEntry = new float[1020];
                    }
                    float[] modFormatUserEntry = table["modFormatUserEntryV"] as float[];
                    if (modFormatUserEntry == null || modFormatUserEntry.Length != 1020)
                    {
                        modFormatUserEntry = new float[1020];
                    }

                    Array.Copy(activeFlagUserEntryV, activeFlagUserEntry, 1020);
                    Array.Copy(modFormatUserEntryV, modFormatUserEntry, 1020);

                    table["activeFlagUserEntryV"] = activeFlagUserEntry;
                    table["modFormatUserEntryV"] = modFormatUserEntry;
                }
            }

            // Frames
            // We need this special case for STTC
            if (syncTypeBs == DemodSyncTypeBs.STTD)
            {
                // If we are in the STTD mode, we will override with 1 slot.
                table["totalNumSlots"] = 1;
            }
            else
            {
                table["totalNumSlots"] = GetTotalNumSlots(data);
            }
        }

        private void SetupWcdmaUplinkParameter(IDataDictionary data, IDictionary table, bool hsdpaEnabled)
        {
            // Minimmum required code level for uplink is defined by HSUPA measurement and SF_16_INDEX.
            int minimumCodeLevelForUplink;
            if (hsdpaEnabled)
            {
                // HSDPA on the uplink lowers the minimum code level from 2 to 1.
                minimumCodeLevelForUplink = 1; // Required by BASIC/WCDMA/1.6 
            }
            else
            {
                minimumCodeLevelForUplink = 2;
            }

            table["minimumCodeLevel"] = minimumCodeLevelForUplink;
            table["codeLevelForPkCDE"] = 2;

            //The HE6410B doesn't support SF512
            table["maximumCodeLevel"] = 8;

            //--------------------------
            // Scramble Code
            //--------------------------
            table["3gppUplinkLongScramblingCodeNumber"] = DDUtil.ExtractIntVal(data, "Scramble Code");

            // Changed inversion of ternary conditional operators to simplify
            // code.
            table["calculateEVMWithoutHeadAndTail"] =
                ((TransientType)DDUtil.ExtractEnumVal(data, "Transient Period Exclude") ==
                 TransientType.Exclude);
            FrequencyToleranceRangeType bebopSetfreqrange = (FrequencyToleranceRangeType)(DDUtil.ExtractEnumVal(data, "Frequency Error Tolerance Range"));
            // Pre-frequency estimation is only asked for when the frequency error tolerance range
            // is wide.
            table["doPreFrequencyEstimationFlag"] = bebopSetfreqrange == FrequencyToleranceRangeType.WIDE;

            // PRACH
            DemodSyncTypeMs syncType = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(data, "Sync Type for MS");
            if (syncType == DemodSyncTypeMs.PRACH_MESSAGE ||
                syncType == DemodSyncTypeMs.PRACH_PREAMBLE)
            {
                if(DDUtil.ExtractBoolVal(data, "Preamble Signature Auto"))
                {
                    // When auto is on, 16 is written in place of a user-chosen signature.
                    table["preambleSignature"] = 16;
                }
                else
                {
                    table["preambleSignature"] = DDUtil.ExtractIntVal(data, "Preamble Signature");
                }
            }

            //--------------------------
            // Sync
            //--------------------------
            SlotFormatType syncSlotFormat = (SlotFormatType)DDUtil.ExtractEnumVal(data, "Slot Format");
            // The slot format text is "0" for any sync type other than DPCCH or PRACH message, and
            // for DPCCH auto.
            table["syncSlotFormat"] = GetSlotFormatInText(syncType, syncSlotFormat);
            
            table["syncModeSelection"] = (int)SyncTypeIdForMacUplink(syncType, syncSlotFormat);

            // The DTX/Burst Detect setting is stored as 1 or 0.
            table["HSDPCCHBurst"] = DDUtil.ExtractBoolVal(data, "DTX/Burst Detect") ? 1 : 0;

            if (syncType == DemodSyncTypeMs.EDPCCH)
            {
                //Bebop Syncmode seems not set by EDPCCH.
                table["symbolBasedSyncCodeLevel"] = 8;
                table["symbolBasedSyncCodeIndex"] = 1;
            }

            table["syncConfig"] = (int)AdvancedSyncSearchStateOptions.On;

            //
            // Parameters fineTimingFlag, initialCodePhase, and syncAmpThresholdInDB
            // are not supported in Uplink demod.
            table["fineTimingFlag"] = false;

            // Channel Configuration
            TestModelWcdmaMsType chCfgType = (TestModelWcdmaMsType)DDUtil.ExtractEnumVal(data, "Symbol Boundary MS");

            if (chCfgType == TestModelWcdmaMsType.MS_NORMAL)
            {
                // MS_NORMAL
                if (DDUtil.ExtractBoolVal(data, "Active Set Threshold Auto"))
                {
                    table["activeIDMode"] = (int)ActiveModFormatIDModeEnum.OFF; //MEASUREDPERSLOT;
                }
                else
                {
                    table["activeIDMode"] = (int)ActiveModFormatIDModeEnum.THRESHOLD;//USE_POWER_THRESHOLD;
                    //New v store method with 64bit double
                    table["activeIDPowerThresholdInDB"] = (float)DDUtil.ExtractDoubleVal(data, "Active Set Threshold");
                }
                //MS always OFF
                table["modFormatIDMode"] = (int)ActiveModFormatIDModeEnum.OFF;      //MEASUREDPERSLOT;
            }
            else
            {
                // User entry is set even when the test model vector is too short; then the old
                // vector and modFormatIDMode stay in the table.
                table["activeIDMode"] = (int)ActiveModFormatIDModeEnum.USER_ENTRY;
                float[] activeFlagUserEntryV = _testModelWcdma.GetCustomActiveFlagUserEntryV(false, minimumCodeLevelForUplink);
                if (activeFlagUserEntryV != null && activeFlagUserEntryV.Length >= 1020)
                {
                    float[] activeFlagUserEntry = table["activeFlagUserEntryV"] as float[];
                    if (activeFlagUserEntry == null || activeFlagUserEntry.Length != 1020)
                    {
                        activeFlagUserEntry = new float[1020];
                    }

                    Array.Copy(activeFlagUserEntryV, activeFlagUserEntry, 1020);
                    table["activeFlagUserEntryV"] = activeFlagUserEntry;

                    table["modFormatIDMode"] = (int)ActiveModFormatIDModeEnum.OFF; //MEASUREDPERSLOT;
                }
            }
            // Frames
            table["totalNumSlots"] = IsSyncEvm(data) ? 1 : GetTotalNumSlots(data);
        }

        private bool IsBts()
        {
            // Every radio device other than BTS is treated as a handset.
            return _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value == RadioDevice.BTS;
        }

        private bool IsSyncEvm(IDataDictionary fplDic)
        {
            DemodSyncTypeMs syncType = (DemodSyncTypeMs)(fplDic.SafeGet<IEnumParameter>("Sync Type for MS").Value);
            return DemodSyncTypeMs.PRACH_PREAMBLE == syncType;
        }

        private int GetTotalNumSlots(IDataDictionary data)
        {
            // Intervals below 0.2 or at 2.0 and above give 1 slot; 0.2 up to 1.0 gives 3; 1.0 up
            // to 2.0 gives 15.
            double frameCaptureInterval = DDUtil.ExtractDoubleVal(data, "Frame Capture Interval");

            int demodSlotsCount = 1;

            if (frameCaptureInterval < 0.2)
            {
                demodSlotsCount = 1;
            }
            else if (frameCaptureInterval >= 0.2 &&
                frameCaptureInterval < 1.0)
            {
                demodSlotsCount = 3;
            }
            else if (frameCaptureInterval >= 1.0 &&
                frameCaptureInterval < 2.0)
            {
                demodSlotsCount = 15;
            }
            else
            {
                demodSlotsCount = 1;
            }

            return demodSlotsCount;
        }

        private NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(DemodSyncTypeBs syncType)
        {
            // STTD shares the two-antenna CPICH mode, and any unlisted sync type falls back to
            // one-antenna CPICH.
            switch (syncType)
            {
                case DemodSyncTypeBs.CPICH_A1:
                    return NextBopSyncModeDownlinkType.cpichOneAntenna;
                case DemodSyncTypeBs.CPICH_A2:
                case DemodSyncTypeBs.STTD:
                    return NextBopSyncModeDownlinkType.cpichTwoAntenna;
                case DemodSyncTypeBs.SCH:
                    return NextBopSyncModeDownlinkType.sch;
                case DemodSyncTypeBs.SYMBOL_BASED:
                    return NextBopSyncModeDownlinkType.symbolBased;
                case DemodSyncTypeBs.TSTD_SCH_A1:
                    return NextBopSyncModeDownlinkType.tstdOne;
                case DemodSyncTypeBs.TSTD_SCH_A2:
                    return NextBopSyncModeDownlinkType.tstdTwo;
                default:
                    return NextBopSyncModeDownlinkType.cpichOneAntenna;
            }
        }

        private string GetSlotFormatInText(DemodSyncTypeMs syncTypeMs, SlotFormatType slotFormatId)
        {
            string slotFormatTxt = "0";

            switch (syncTypeMs)
            {
                case DemodSyncTypeMs.DPCCH:
                    switch (slotFormatId)
                    {
                        case SlotFormatType.SLOT_FORMAT_AUTO:
                            break;
                        case SlotFormatType.SLOT_FORMAT0:
                            slotFormatTxt = "0";
                            break;
                        case SlotFormatType.SLOT_FORMAT1:
                            slotFormatTxt = "1";
                            break;
                        case SlotFormatType.SLOT_FORMAT2:
                            slotFormatTxt = "2";
                            break;
                        case SlotFormatType.SLOT_FORMAT3:
                            slotFormatTxt = "3";
                            break;
                        case SlotFormatType.SLOT_FORMAT4:
                            slotFormatTxt = "4";
                            break;
                        case SlotFormatType.SLOT_FORMAT5:
                            slotFormatTxt = "5";
                            break;
                        default:
                            // Only DPCCH with an unlisted slot format throws; other sync types
                            // never reach this switch.
                            throw new Exception("WcdmaRho:GetSlotFormatInText(): Unexpected syncTypeMs.");
                    }
                    break;
                case DemodSyncTypeMs.PRACH_MESSAGE:
                    slotFormatTxt = "1";
                    break;
                default:
                    break;
            }
            return slotFormatTxt;
        }
        
        private NextBopSyncModeUplinkType SyncTypeIdForMacUplink(DemodSyncTypeMs syncType, SlotFormatType slotFormat)
        {
            switch (syncType)
            {
                case DemodSyncTypeMs.DPCCH:
                    // DPCCH auto slot format gets automatic sync; any fixed format uses the pilot
                    // fixed-slot mode.
                    return (slotFormat == SlotFormatType.SLOT_FORMAT_AUTO) ?
                        NextBopSyncModeUplinkType.Auto : NextBopSyncModeUplinkType.PilotFixedSlot;
                case DemodSyncTypeMs.PRACH_MESSAGE:
                    return NextBopSyncModeUplinkType.PrachMessage;
                case DemodSyncTypeMs.EDPCCH:
                    return NextBopSyncModeUplinkType.EdpcchFixedSlot;
                case DemodSyncTypeMs.PRACH_PREAMBLE:
                    return NextBopSyncModeUplinkType.PrachPreamble;
                default:
                    return NextBopSyncModeUplinkType.PilotFixedSlot;
            }
        }  

        /// <summary>
        /// One output table is prepared for each averaging index from 0 to 15, all with the same
        /// keys; array outputs start as null and are filled by the engine.
        /// </summary>
        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            // But instead of client provided key, prepare for all common
            // keys to use in the WISP flow. Reflect for custom keys added
            // in the WISP flow.

            Hashtable commonOutputByAveIndex = new Hashtable();
            for (var aveIndex = 0; aveIndex < 16; aveIndex++)
            {
                //aveIndex should be 0 to 15
                var outData = new Hashtable();
                outData.Add("globalRmsEVM", 0.0);
                outData.Add("globalPeakEVM", 0.0);
                outData.Add("globalRmsMagnitudeError", 0.0);
                outData.Add("globalRmsPhaseError", 0.0);
                outData.Add("globalIQOffset", 0.0);
                outData.Add("globalRmsFrequencyError", 0.0);
                outData.Add("globalRho", 0.0);
                outData.Add("peakCdeValue", 0.0f);
                outData.Add("peakCdeCodeIndex", 0);
                outData.Add("numActiveChannels", 0);
                outData.Add("timeOffset", 0.0);
                outData.Add("normalizedCDPV", null);
                outData.Add("totalPowerInThisSlotInDBm", 0.0f);
                outData.Add("firstPcgIndex", 0);

                outData.Add("3gppDownlinkPrimaryScramblingCodeNoDetected", (int)0);
                outData.Add("activeChannelListV", null);
                outData.Add("relativeCDEV", null);
                outData.Add("modFormatListV", null);
                outData.Add("syncSlotFormatUsed", 0);
                outData.Add("detectedPreambleSignature", 0);
                outData.Add("totalPowerFullLengthInDBm", 0.0f);
                
                outData.Add("globalGainImbalance", 0.0);
                outData.Add("globalQuadratureError", 0.0);

                commonOutputByAveIndex[aveIndex] = outData;
            }
            return commonOutputByAveIndex;
        }
    }
}
