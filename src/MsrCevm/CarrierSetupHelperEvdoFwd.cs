using System;
using System.Collections;
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.EVDO;
using BriroDor.MAC.MiscEnums;
using BriroDor.Measurements.Msr;
using BriroDor.PlatformDatabase;
using BriroDor.Measurements.EvdoEnums;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    ///
    /// The helper class to get setup information for a carrier. It is mainly used
    /// in set up states.
    /// </summary>
    internal class CarrierSetupHelperEvdoFwd : CarrierSetupHelperBase
    {
        private const double SAMPLE_FREQUENCY = 1500000.0;
        // One forward-link slot: 2048 chips at 1.2288 Mcps, 1/600 s.
        private const double SlotLengthEvdoFwd = 2048 / 1228800.0;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public CarrierSetupHelperEvdoFwd(BriroDor.InstInterfaces.IDataDictionary data, MsrCevmMac mac)
            : base(data, mac, MsrBopConfiguration.EVDO_Fwd)
        {
        }

        /// <summary>
        /// Get the settings for a given aribtrary carrier index
        /// </summary>
        /// <param name="carrierIndex"></param>
        /// <param name="acqConfig"></param>
        /// <param name="calcEngine"></param>
        public override void GetSettings(int carrierIndex, out AcqConfigBase acqConfig, out CalcEngineBase calcEngine)
        {
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

            // Parameters on sheet
            IFrequencyParameterArray carrierFreqOffset = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset"); //new supported in G
            IEnumParameterArray      evdoFormatParamSetArray   = _data.SafeGet<IEnumParameterArray>("EvdoFormatParamSet");

            MsrFormatParamSet formatParamSetValue = (MsrFormatParamSet)((IDataObject)evdoFormatParamSetArray[carrierIndex]).Value;
            int               formatParamSetIndex = (int)formatParamSetValue;

            // The chosen format parameter set selects which parameter dictionary feeds everything
            // below; a null here fails at the first SafeGet on paramArrayDict.
            DataDictionary paramArrayDict = _data[MsrKeyStrings.EvdoParamSet[formatParamSetIndex]] as DataDictionary;

            double carrierRefFreq = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("CarrierRefFreq").Value;

            IQAcqConfig iqConfig = new IQAcqConfig();

            // The centre frequency is the shared reference plus the per-carrier offset, so
            // carrierIndex must be valid for both the offset array and the format parameter set
            // array.
            iqConfig.CenterFrequency = carrierRefFreq + carrierFreqOffset[carrierIndex].Value;

            iqConfig.AcquisitionTime = GetAcquisitionTime(paramArrayDict);

            iqConfig.IFBW = SAMPLE_FREQUENCY;

            //The actual number of average -- this is effectively the number of sub-acqusitions.
            int averageNumber = GetAverageNumber("EvdoAverageState", "EvdoAverageNumber");
            //The capture interval is the segment size used in EVDO to perform segmented averaging.
            int captureInterval = paramArrayDict.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval").Value;
            //The run number is generally how many sub-acquisitions we need to take per trigger.
            int runNumber = ((averageNumber - 1) / captureInterval) + 1;
            iqConfig.RunNumber = runNumber;

            // base "IFGain" on the most relevant parameters - we won't know the exact value it'll get only for the selected single carrier
            // but creating values for just this one element of the list does not (and shouldn't) shorten it
            // so this just creates the first value in the array of IFGains that are sent to the card
            double atten = DetermineIFGain(paramArrayDict, iqConfig.CenterFrequency, iqConfig.IFBW);
            // Only this carrier's gain is computed; the value is set on this configuration and
            // does not shorten the list of gains kept for all carriers.
            iqConfig.IFGain = atten;

            //base dither on the other portion
            bool dither = true;
            SignalInput input = (SignalInput)((IDataObject)(IoUtils.InputPort)).Value;
            if (input != SignalInput.Baseband)
            {
                // Dither is the inverse of the IF gain parameter for RF inputs; for the baseband
                // input dither stays on regardless of that setting.
                dither = !paramArrayDict.SafeGet<IBooleanParameter>(IFGainKeyName).Value;
            }
            iqConfig.AdcDither = (dither ? AdcDither.ditherOn : AdcDither.ditherOff);

            iqConfig.VideoDecimation                     = 2;
            iqConfig.VideoDecimationMode                 = AutoManual.manual;
            iqConfig.IFTypeAuto                          = IFAutomationType.autoBest;
            iqConfig.ArbitrarySampleRate                 = false;

            double triggerDelay = _mac.TriggerDelay;
            if (_mac.TriggerSource != TriggerSource.Free)
            {
                //This is because of a hardware quirk with later triggered acquisitions.
                const double kAcquisitionDelay = 5e-05;
                // The delay can become negative when the configured trigger delay is below this
                // amount; nothing here clamps it.
                triggerDelay -= kAcquisitionDelay;
            }

            iqConfig.TriggerDelay = triggerDelay;

            ILoMapping loMap = (ILoMapping)platformDatabase["LOMapping"];
            int PNOValue = paramArrayDict.SafeGet<IIntParameter>("Phase Noise Opt").Value;
            // The LO mode is looked up from the phase-noise option for IQ acquisition using the
            // nominal mapping table.
            iqConfig.LOMode =  MacEnumConverter.ToMacEnum(loMap.Mapping(PNOValue, AcquisitionTech.IQ, 0.0, double.NaN, PNOMappingTable.Nominal));

            BebopParameterDataWrapper parameterData = ParameterDataCache[formatParamSetIndex];
            // Parameter data is cached per format parameter set and rebuilt only while its invalid
            // flag is set; a setting change that does not raise the flag leaves the old table in
            // use.
            if(ParameterDataInvalidFlags[formatParamSetIndex])
            {
                //If we don't get a reference to the parameter data, create some space for it (We don't have to do this because the dictionary itself
                //to store it is created at the start.
                if(parameterData.ParameterData == null || parameterData.Count == 0) {
                    parameterData.CreateParameterData();
                }

                CreateEvdoHashtable(paramArrayDict, parameterData);
                // Sampling frequency comes from the finished iqConfig, so it must be set after
                // IFBW, decimation and sample-rate settings above.
                parameterData["samplingFrequency"] = _mac.GetSamplingFrequency(iqConfig);
                // Cleared only after the table is fully rebuilt, so an exception during the
                // rebuild leaves the flag set and the next call retries.
                ParameterDataInvalidFlags[formatParamSetIndex] = false;
            }

            Hashtable calcEngineOutputData = new Hashtable();
            
            //output data
            CreateCalcEngineOutputSub(calcEngineOutputData, "Pilot");
            CreateCalcEngineOutputSub(calcEngineOutputData, "Mac");
            CreateCalcEngineOutputSub(calcEngineOutputData, "Data");
            CreateCalcEngineOutputSub(calcEngineOutputData, "Preamble");
            // The overall tables leave out the active-channel count and time offset, which are
            // kept only per channel type.
            CreateCalcEngineOutputSub(calcEngineOutputData, "Overall1", false);
            CreateCalcEngineOutputSub(calcEngineOutputData, "Overall2", false);
            
            calcEngineOutputData.Add("EVDOPreambleIndexFound", 0.0);
            calcEngineOutputData.Add("EVDOPreambleLengthFound", 0.0);
            calcEngineOutputData.Add("firstPcgIndex", 0.0);
            calcEngineOutputData.Add("MaxMacInactivePower", 0.0);
            calcEngineOutputData.Add("MaxDataActivePower", 0.0);
            calcEngineOutputData.Add("MinDataActivePower", 0.0);
            
            BebopCalcEngineEvdoFwd calculationEngine = new BebopCalcEngineEvdoFwd();
            calculationEngine.ParameterData         = parameterData.ParameterData;
            calculationEngine.CalcEngineOutputData  = calcEngineOutputData;
            calculationEngine.BopConfiguration      = MsrBopConfiguration.EVDO_Fwd;
            calculationEngine.ThreadOutputDataKey   = MsrBopConfiguration.EVDO_Fwd;
            // The per-run average number and the total are kept apart so the engine can relate
            // sub-acquisitions per trigger to the full requested average.
            calculationEngine.AverageNumber         = runNumber;
            calculationEngine.TotalAverageNumber    = averageNumber;
            calculationEngine.RunNumber             = runNumber;
            calculationEngine.TriggerSource         = _mac.TriggerSource;

            SetEvdoCalcEngineParams(calculationEngine, paramArrayDict);

            acqConfig = iqConfig;
            calcEngine = calculationEngine;
        }

        /// <summary>
        /// Create hashtable [EVDO]
        /// </summary>
        /// <param name="data"></param>
        /// <param name="table"></param>
        private void CreateEvdoHashtable(BriroDor.InstInterfaces.IDataDictionary data, IDictionary table)
        {
            //FrequencyParameter
            Keysight.SA.Data.IFrequencyParameter csr = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RhoCdma1xev_Meas_Chip Rate");
            table["signalChipRate"] = (float)csr.Value;

            //Spectral Inversion
            bool table_TraceMode3GPP2SpecInv = true;
            SpectrumOrderType showSpecInv = (SpectrumOrderType)((IDataObject)_data.SafeGet<IEnumParameter>("Spectrum")).Value;
            if (showSpecInv == SpectrumOrderType.Invert)
            {
                // Spectral inversion is sent as true for normal order and false only when Invert
                // is selected, so the table value is the opposite of the user setting.
                table_TraceMode3GPP2SpecInv = false;
            }
            table["spectralInversion"] = table_TraceMode3GPP2SpecInv;

            //BooleanParameter
            IBooleanParameter msInclude = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_EVM Result I/Q Offset");
            table["evmIncludingIQOffset"] = msInclude.Value;

            int ActivePilotMode = 0;
            IBooleanParameter activeIdMode = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Active Set Ch State");
            if (!activeIdMode.Value)
                ActivePilotMode = 2;
            table["activeIDMode"] = ActivePilotMode;

            IIntParameter midOfSegment = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_PN Offset");
            table["pnOffset"] = midOfSegment.Value;

            //IntParameter
            IIntParameter preambleLength = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Preamble Length");
            table["EVDOPreambleLength"] = preambleLength.Value;

            IBooleanParameter preambleLengthState = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Preamble Length State");
            table["EVDOPreambleAutoDetect"] = preambleLengthState.Value;

            //DownSubtype
            IEnumParameter phyttypeParameter = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Physical Layer SubType");
            PhysicalLayerSubType downSubType = (PhysicalLayerSubType)((IDataObject)phyttypeParameter).Value;
            int table_DownSubType = 0;            //0 = subtype0/1, 2 = subtype2, 3 = subtype3
            switch (downSubType)
            {
                case PhysicalLayerSubType.SubType01: table_DownSubType = 0; break;
                case PhysicalLayerSubType.SubType2: table_DownSubType = 2; break;
                case PhysicalLayerSubType.SubType3: table_DownSubType = 3; break;
                // An unlisted subtype leaves 0, the value also used for subtypes 0 and 1.
                default: break;
            }
            table["EVDODownSubtype"] = table_DownSubType;

            IIntParameter totalNumSlots = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval");
            // The same capture interval that sets the acquisition length and run number is also
            // passed as the slot count, so all three stay consistent.
            table["totalNumSlots"] = totalNumSlots.Value;

            IDoubleParameter filterAlpha = data.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Filter Alpha");
            table["alpha"] = (float)filterAlpha.Value;

            //Analysis Mode
            int table_AnalysisMode = 0;
            int    desireSlotIndex = 0;
            IBooleanParameter syncSlot = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Sync Start Slot State");
            if (syncSlot.Value)
            {
                table_AnalysisMode = 1;
                // The desired slot index is read only with sync slot on; otherwise 0 is sent with
                // analysis mode 0.
                desireSlotIndex = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Sync Start Slot").Value;
            }
            table["analysisMode"] = table_AnalysisMode;
            table["desiredSlotIndex"] = desireSlotIndex;
            table["burstSelection"] = "Pilot";

            //This is a largely retrofitted from the original hashtable implementation.
            //It creates a boolean array which is used to send the state-code word to the card, but because MSA does not
            //deal with state codes, it sends this array as full of zeros.
            table["stateCodeWordBitV"] = new bool[1];
        }

        /// <summary>
        ///
        /// Set the input parameters that will be passed to CalcEngine [EVDO]
        ///
        /// </summary>
        private void SetEvdoCalcEngineParams(BebopCalcEngineEvdoFwd calcEngine, BriroDor.InstInterfaces.IDataDictionary data)
        {
            IEnumParameter macPosParm = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_MacPosition");
            MacPosition macPosition = (MacPosition)((IDataObject)macPosParm).Value;
            int halfslotFlag = 0;
            switch (macPosition)
            {
                case MacPosition.FULL: halfslotFlag = 0; break;
                case MacPosition.FIR: halfslotFlag = 1; break;
                case MacPosition.SEC: halfslotFlag = 2; break;
                // Any other position falls back to 0, the full-slot value.
                default: break;
            }
            calcEngine.HalfslotFlag = halfslotFlag;

            int modSchemeMode = 0;
            int modSchemeType = 0;
            IEnumParameter dataModScheme = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Data Mod Scheme");
            if ((DataModScheme)((IDataObject)dataModScheme).Value != DataModScheme.Auto)
            {
                // Mode 9 marks a manually chosen modulation; with Auto both mode and type stay 0,
                // and an unlisted scheme sends mode 9 with type 0.
                modSchemeMode = 9;
                switch ((DataModScheme)((IDataObject)dataModScheme).Value)
                {
                    case DataModScheme.QPSK: modSchemeType = 20;
                        break;

                    case DataModScheme.OPSK: modSchemeType = 22;
                        break;

                    case DataModScheme.QAM: modSchemeType = 32;
                        break;

                    case DataModScheme.QAM64: modSchemeType = 34;
                        break;

                    default: break;
                }
            }
            calcEngine.ModFormatIDMode = modSchemeMode;
            calcEngine.ModFormatType = modSchemeType;

            bool ActiveAutoMan = false;
            IEnumParameter dataChanAuto = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Active Data Chan");
            if ((ActiveDataChan)((IDataObject)dataChanAuto).Value == ActiveDataChan.Auto)
            {
                ActiveAutoMan = true;
            }
            calcEngine.ActiveAutoMan = ActiveAutoMan;

            IBooleanParameter overallOnOff = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Rho Overall State");
            calcEngine.OverallOnOff = overallOnOff.Value;

            // This reads the same active-set channel state used for activeIDMode in the parameter
            // table, so both views of that setting change together.
            IBooleanParameter threholdSettingMode = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Active Set Ch State");
            calcEngine.ActiveIDThresholdSettingMode = threholdSettingMode.Value;

            IRelativeAmplitudeParameter activeIDPowerThresholdInDB = data.SafeGet<IRelativeAmplitudeParameter>("RhoCdma1xev_Meas_Active Set Ch");
            calcEngine.ActiveIDPowerThresholdInDB = (float)activeIDPowerThresholdInDB.Value;

            IEnumParameter dataThresholdSettingMode = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Timing Estination");
            TimingEstimation timing = (TimingEstimation)((IDataObject)dataThresholdSettingMode).Value;
            bool onOff = false;
            if (timing == TimingEstimation.Channel)
            {
                onOff = true;
            }
            calcEngine.EnableMultiChannelTimingCompensation = onOff;

            IRelativeAmplitudeParameter idlSlotTh = data.SafeGet<IRelativeAmplitudeParameter>("RhoCdma1xev_Meas_Idl Slot Th");
            calcEngine.RhoIdleSlotThreshold = (float)idlSlotTh.Value;

            IEnumParameter dataMeasSlotType = data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Slot Type");
            BriroDor.MAC.EVDO.MeasSlotType dataMeasSlotTypeMS = BriroDor.MAC.EVDO.MeasSlotType.Traffic;
            if ((BriroDor.Measurements.EvdoEnums.MeasSlotType)((IDataObject)dataMeasSlotType).Value == BriroDor.Measurements.EvdoEnums.MeasSlotType.Idle)
                dataMeasSlotTypeMS = BriroDor.MAC.EVDO.MeasSlotType.Idle;

            calcEngine.MeasSlotTypeActive = dataMeasSlotTypeMS;

            IBooleanParameter paramEstPreamble = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Result Preamble");
            calcEngine.PreambleInclude = paramEstPreamble.Value;

            IBooleanParameter dataPilotEstPreamble = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Multi Channel Estimator");
            calcEngine.UseMultiChannelEstimator = dataPilotEstPreamble.Value;

            IEnumParameter measTypeSampling= data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            bool measTypeLog = false;
            bool measTypeRel = false;
            switch ((MeasType)((IDataObject)measTypeSampling).Value)
            {
                case MeasType.AbsoluteLinear: 
                    measTypeLog = false;
                    measTypeRel = false;
                    break;

                case MeasType.AbsoluteLog: 
                    measTypeLog = true;
                    measTypeRel = false;
                    break;

                case MeasType.RelativeLinear: 
                    measTypeLog = false;
                    measTypeRel = true;
                    break;

                //Default case (RelativeLog)
                default: 
                    measTypeLog = true;
                    measTypeRel = true;
                    break;
            }
            calcEngine.MeasTypeLog = measTypeLog;
            calcEngine.MeasTypeRel = measTypeRel;
        }

        /// <summary>
        /// Get the acquisition time [EVDO]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private double GetAcquisitionTime(BriroDor.InstInterfaces.IDataDictionary data)
        {
            int captureInterval = data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval").Value; //(full result segment)
            // Four slots are added on top of the capture interval, so a capture interval of 16
            // gives 20 slot lengths before the sync-slot or minimum adjustments.
            double acquisitionTimeD = (double)(captureInterval + 4) * SlotLengthEvdoFwd;

            IBooleanParameter syncSlot = data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Sync Start Slot State");
            if (syncSlot.Value)
            {
                acquisitionTimeD += 0.02666666666666667;
            }
            else
            {
                // This is stated in the feature design sheets, to get correct desired slot results the number of slots have to be 6 or greater
                // sync slot off with capture interval of < 6 is not a use case for development or validation (this was done in EVDO Rev0)
                if (captureInterval < 6)
                    acquisitionTimeD = 0.016666666666666666;
            }

            // This matches the kAcquisitionDelay subtracted from the trigger delay in GetSettings
            // for triggered sources; the capture is lengthened by the same amount. It is added
            // even in free-run, where no delay is subtracted.
            double trigger_delay = 5e-05;
            acquisitionTimeD += trigger_delay;

            return acquisitionTimeD;
        }

        /// <summary>
        /// Create the EVDO BEBOP output data
        /// </summary>
        /// <param name="table"></param>
        private void CreateEvdoBebopOutputDataSub(ref Hashtable table, bool addNacAndTo = true)
        {
            table.Add("globalRmsEVM", 0.0);
            table.Add("globalPeakEVM", 0.0);
            table.Add("globalRmsMagnitudeError", 0.0);
            table.Add("globalRmsPhaseError", 0.0);
            table.Add("globalIQOffset", 0.0);
            table.Add("globalRmsFrequencyError", 0.0);
            table.Add("globalRhoNumerator", 0.0);
            table.Add("globalRhoDenominator", 0.0);
            if (addNacAndTo)
            {
                // Pilot, Mac and data tables get a channel count; the two overall tables pass
                // false and omit it.
                table.Add("numActiveChannels", (int)0);
            }
        }

        /// <summary>
        /// Create the calc engine output data. ([EVDO])
        /// </summary>
        /// <param name="table"></param>
        /// <param name="prefix"></param>
        private void CreateCalcEngineOutputSub(Hashtable table, string prefix, bool addNacAndTo = true)
        {
            table.Add(prefix + "RmsEvm", 0.0);
            table.Add(prefix + "PkEvm", 0.0);
            table.Add(prefix + "MagErr", 0.0);
            table.Add(prefix + "PhaseErr", 0.0);
            table.Add(prefix + "IqOffset", 0.0);
            table.Add(prefix + "FreqErr", 0.0);
            table.Add(prefix + "Rho", 0.0);
            if (addNacAndTo)
            {
                table.Add(prefix + "NumOfActiveChs", 0.0);
                table.Add(prefix + "TimeOffset", 0.0);
            }
        }

        public override System.Collections.Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            Hashtable retVal = new Hashtable();
            Hashtable pilotData = new Hashtable();
            // This is stored as an int while timeOffset is a double; readers must unbox with the
            // matching type.
            pilotData.Add("firstPcgIndex", 0); //The pilot shouldn't get this 0 or it could cause later graph issues. Moved into other.
            pilotData.Add("timeOffset", (double)0.0);
            CreateEvdoBebopOutputDataSub(ref pilotData);
            // The key names here differ from the calc engine output keys built in GetSettings, so
            // each side must be read with its own names.
            retVal.Add("OutputPilot", pilotData);

            Hashtable macdata = new Hashtable();
            CreateEvdoBebopOutputDataSub(ref macdata);
            retVal.Add("OutputMac", macdata);

            Hashtable datadata = new Hashtable();
            datadata.Add("EVDOPreambleIndexFound", 0);
            datadata.Add("EVDOPreambleLengthFound", 0);
            CreateEvdoBebopOutputDataSub(ref datadata);
            retVal.Add("OutputDataWop", datadata);

            // View data domain M2049A FWD Specific [Added to support support the fwd light firmware works.]
            Hashtable preambledata = new Hashtable();
            CreateEvdoBebopOutputDataSub(ref preambledata);
            retVal.Add("OutputDataWp", preambledata);

            Hashtable detectorData = new Hashtable();
            CreateEvdoBebopOutputDataSub(ref detectorData);
            retVal.Add("OutputPreamble", detectorData);

            Hashtable overall1Data = new Hashtable();
            CreateEvdoBebopOutputDataSub(ref overall1Data, false);
            retVal.Add("OutputAll1", overall1Data);

            Hashtable overall2Data = new Hashtable();
            CreateEvdoBebopOutputDataSub(ref overall2Data, false);
            retVal.Add("OutputAll2", overall2Data);

            retVal.Add("CarrierErrorStatus", BriroDor.MAC.Msr.ErrorStatusBits.ERROR_NONE);

            return retVal;
        }
    }
}
