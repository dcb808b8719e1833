using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.Msr;
using BriroDor.Types;
using Keysight.SA.Data;
using FreqErrorTolRange = BriroDor.Measurements.EvdoEnums.FreqErrorTolRange;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Prepares the acquisition and the calc engine of a GSM/EDGE carrier.
    /// </summary>
    internal class CarrierSetupHelperGsm : CarrierSetupHelperBase
    {
        // 5 ms holds one TDMA frame of 4.615 ms with margin; the EDGE EVM measurement acquires a
        // GSM carrier for its auto attenuation over 5 ms at a 2.5 MHz IF bandwidth.
        private const double AcquisitionTime = 5e-3;
        private const double IfBandwidth = 2.5e6;

        public CarrierSetupHelperGsm(IDataDictionary data, MsrCevmMac mac)
            : base(data, mac, MsrBopConfiguration.GSM)
        {
        }

        public override void GetSettings(int carrierIndex, out AcqConfigBase acqConfig, out CalcEngineBase calcEngine)
        {
            // The carrier's format parameter set picks both the parameter dictionary and the
            // cache slot, as for the other formats.
            IEnumParameterArray formatParamSetArray = _data.SafeGet<IEnumParameterArray>(MsrKeyStrings.GsmFormatParamSet);
            int setIndex = (int)(MsrFormatParamSet)formatParamSetArray[carrierIndex].Value;
            DataDictionary paramSet = _data[MsrKeyStrings.GsmParamSet[setIndex]] as DataDictionary;

            double centerFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value
                + _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset")[carrierIndex].Value;
            int averageNumber = GetAverageNumber("GsmAverageState", "GsmAverageNumber");

            double triggerDelay = 0;
            if (_data.SafeGet<IBooleanParameter>("Trigger Delay State").Value)
            {
                triggerDelay = _data.SafeGet<ITimeParameter>("Trigger Delay").Value;
            }

            // No phase noise option is named for the GSM parameter set (MsrCevmEdgeEvmStateFactory),
            // so the LO mode is left to the acquisition's default.
            IQAcqConfig iqAcqConfig = new IQAcqConfig();
            iqAcqConfig.CenterFrequency = centerFreq;
            iqAcqConfig.AcquisitionTime = AcquisitionTime;
            iqAcqConfig.IFBW = IfBandwidth;
            iqAcqConfig.IFGain = DetermineIFGain(paramSet, centerFreq, IfBandwidth);
            iqAcqConfig.RunNumber = averageNumber;
            iqAcqConfig.TriggerDelay = triggerDelay;
            iqAcqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);
            acqConfig = iqAcqConfig;

            BebopParameterDataWrapper wrapper = this.ParameterDataCache[setIndex];
            if (this.ParameterDataInvalidFlags[setIndex])
            {
                if ((wrapper.ParameterData == null) || (wrapper.Count == 0))
                {
                    wrapper.CreateParameterData();
                }

                this.SetupGsmParameter(paramSet, wrapper);
                wrapper["samplingFrequency"] = this._mac.GetSamplingFrequency(iqAcqConfig);
                this.ParameterDataInvalidFlags[setIndex] = false;
            }

            Hashtable outputData = CreateBebopOutputData(MsrBopConfiguration.GSM);
            outputData.Add("CarrierErrorStatus", ErrorStatusBits.NONE);

            calcEngine = new BebopCalcEngine
            {
                AverageNumber = averageNumber,
                RunNumber = averageNumber,
                BopConfiguration = MsrBopConfiguration.GSM,
                ThreadOutputDataKey = MsrBopConfiguration.GSM,
                ParameterData = wrapper.ParameterData,
                CalcEngineOutputData = outputData
            };
        }

        /// <summary>
        /// Copies the GSM/EDGE demodulation settings of the parameter set into the engine
        /// parameter table, worked out as the EDGE EVM measurement works them out for its engine.
        /// </summary>
        private void SetupGsmParameter(IDataDictionary data, IDictionary table)
        {
            GsmBurstSyncType burstSync = (GsmBurstSyncType)data.SafeGet<IEnumParameter>("Burst Sync").Value;

            // No time slot is named for the parameter set, so the slot sync takes the mode of time
            // slot off.
            int slotSyncMode;
            int manualSymbolDelay;
            int manualSlotIndex;
            GsmCommonUtilities.DetermineSlotSyncMode(burstSync, false, 0, out slotSyncMode, out manualSymbolDelay, out manualSlotIndex);
            table["SlotSyncMode"] = slotSyncMode;
            table["ManualSymbolDelay"] = manualSymbolDelay;
            table["ManualSlotIndex"] = manualSlotIndex;

            table["CompensateDroop"] = data.SafeGet<IBooleanParameter>("DroopComp").Value;
            table["FreqEstMethodInTscSyncBlock"] = GsmCommonUtilities.DetermineFreqEstMethodInTscSyncBlock(
                (FreqErrorTolRange)data.SafeGet<IEnumParameter>("FreqErrorTolRange").Value);
            table["CompensatePolarTimeSkew"] = GsmCommonUtilities.DetermineCompensatePolarTimeSkew(
                burstSync, data.SafeGet<IBooleanParameter>("PolarModAlign").Value);
        }

        /// <summary>
        /// The GSM results the result generator reads, zeroed until the engine fills them.
        /// </summary>
        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            Hashtable outputData = new Hashtable();
            outputData.Add("SresEvm95th", 0.0);
            outputData.Add("SresEvmRms", 0.0);
            outputData.Add("SresEvmRmsMax", 0.0);
            outputData.Add("SresEvmPeak", 0.0);
            outputData.Add("SresEvmPeakMax", 0.0);
            outputData.Add("SresEvmPeakSym", 0.0);
            outputData.Add("SresMagErr", 0.0);
            outputData.Add("SresMagErrMax", 0.0);
            outputData.Add("SresPhaseErrRms", 0.0);
            outputData.Add("SresPhaseErrRmsMax", 0.0);
            outputData.Add("SresFreqErr", 0.0);
            outputData.Add("SresFreqErrMax", 0.0);
            outputData.Add("SresIqOffset", 0.0);
            outputData.Add("SresAmpDroop", 0.0);
            outputData.Add("SresT0Offset", 0.0);
            outputData.Add("SresAMPMOffset", 0.0);
            outputData.Add("SresTsc", 0.0);
            outputData.Add("SresModSchemeNum", 0.0);
            outputData.Add("SresIqOffsetMax", 0.0);
            outputData.Add("SresPhaseErrPeak", 0.0);
            outputData.Add("SresPhaseErrPeakMax", 0.0);
            return outputData;
        }
    }
}
