/*
 * Builds, for one LTE TDD carrier, the IQ acquisition settings and the calc engine that will
 * demodulate that capture. GetSettings reads the carrier's format parameter set, reference
 * frequency and averaging from the shared data dictionary. It runs the setup helper into the
 * cached parameter data for that format only while the format's invalid flag is set, then derives
 * the capture time and margin to configure the IQAcqConfig. Once the acquisition config is
 * complete, the sampling frequency is written back into the cache and the flag is cleared.
 * CreateBebopOutputData supplies a separate default output table keyed by result name.
 */
using System;
using System.Collections;

using Agilent.Physics;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.Msr;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Implements CarrierSetupHelper to handle LTE TDD data
    /// </summary>
    class CarrierSetupHelperLteTdd : CarrierSetupHelperBase
    {
        /// <summary>
        /// The base receives the accumulating PDSCH detect configuration when the LTE-Advanced TDD
        /// license is present, and the plain PDSCH one otherwise; GetSettings makes the same choice
        /// again for the calc engine, so both follow the license state.
        /// </summary>
        public CarrierSetupHelperLteTdd(IDataDictionary data, MsrCevmMac mac)
            : base(data, mac, MsrLicenseUtil.IsLteAdvTddLicensed ? MsrBopConfiguration.BebopLteTddDetectPDSCHAccum : MsrBopConfiguration.BebopLteTddDetectPDSCH)
        {
        }

        public override void GetSettings(int carrierIndex, out AcqConfigBase acqConfigBase, out CalcEngineBase calcEngineBase)
        {
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            IFrequencyParameterArray freqOffsetArray = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
            IEnumParameterArray formatArray = _data.SafeGet<IEnumParameterArray>("LteTddFormatParamSet");
            // The carrier's format parameter set is cast to an int that serves three lookups: the
            // format's own dictionary through MsrKeyStrings.LteTddParamSet, the parameter data
            // cache, and the invalid flags, all indexed by format rather than by carrier.
            MsrFormatParamSet dataFormat = (MsrFormatParamSet)formatArray[carrierIndex].Value;
            int dataFormatIndex = (int)dataFormat;
            DataDictionary data = _data[MsrKeyStrings.LteTddParamSet[dataFormatIndex]] as DataDictionary;
            double refFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            int numAvg = GetAverageNumber("LteTddAverageState", "LteTddAverageCount");

            LteBebopSetupHelperSettings setupSettings = new LteBebopSetupHelperSettings();
            // DCI detection and PUSCH decode are switched off for this analysis, while the TDD
            // flag and the LTE-Advanced license state are passed into the helper settings.
            setupSettings.IsDciDetectEnabled = false;
            setupSettings.IsPuschDecodeEnabled = false;
            setupSettings.IsTdd = true;
            setupSettings.IsLteAdv = MsrLicenseUtil.IsLteAdvTddLicensed;
			RadioDevice radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
			SpectrumOrderType spectrumOrder = (SpectrumOrderType)_data.SafeGet<IEnumParameter>("Spectrum").Value; //Invert causes us to not get the right power for OSTP

			LteBebopSetupHelper helper = new LteBebopSetupHelper(setupSettings);
			// Only a BTS radio device makes the analysis downlink; every other device value is
			// handed to the helper as uplink.
			helper.IsDownlink = radioDevice == RadioDevice.BTS;
			helper.IsInvertSpectrum = spectrumOrder == SpectrumOrderType.Invert;

            MsrBopConfiguration bopConfiguration = MsrLicenseUtil.IsLteAdvTddLicensed ? MsrBopConfiguration.BebopLteTddDetectPDSCHAccum : MsrBopConfiguration.BebopLteTddDetectPDSCH;
            BebopParameterDataWrapper bpdw = ParameterDataCache[dataFormatIndex];

            // The helper runs only while this format's cache entry is marked invalid; the
            // parameter data is created first if it is null or empty so Execute has a table to
            // fill.
            if (ParameterDataInvalidFlags[dataFormatIndex])
            {
                if (bpdw.ParameterData == null || bpdw.Count == 0)
                {
                    bpdw.CreateParameterData();
                }

                helper.Execute(data, bpdw);
            }

            // A cached sync type of 5 is passed as isLteUlPrach and picks the 0.18 ms margin
            // instead of 0.05 ms; when the helper did not run, this reads the values cached by an
            // earlier call.
            double captureMargin = GetCaptureMargin((int)bpdw["lteSyncType"] == 5);

            IQAcqConfig acqConfig = new IQAcqConfig();
            acqConfig.CenterFrequency = refFreq + freqOffsetArray[carrierIndex].Value;
            // The margin is added on both sides of the capture: 10 slots at a BTS Frame boundary
            // give 10 × 0.0005 + 0.01 = 0.015 s, plus 2 × 0.00005, for 0.0151 s in all.
            acqConfig.AcquisitionTime = GetCaptureTime(data) + (captureMargin * 2.0);
            acqConfig.IFBW = data.SafeGet<IFrequencyParameter>("InfoBw").Value;

            // The same average count is used as the acquisition run number and as the calc
            // engine's average and run numbers.
            acqConfig.RunNumber = numAvg;
            // For any trigger source other than Immediate, the delay is moved one margin earlier,
            // so the capture starts before the trigger point; a delay of 0 becomes -0.05 ms.
            double preTriggerDelay = _mac.TriggerDelay;
            if(_mac.TriggerSource != TriggerSource.Immediate)
                preTriggerDelay -= captureMargin;
            acqConfig.TriggerDelay = preTriggerDelay;

            ILoMapping loMapping = (ILoMapping)platformDatabase["LOMapping"];
            // The LO mode comes from the platform database's LO mapping, keyed by the format's
            // phase-noise option for OFDM acquisition with the LTE mapping table.
            acqConfig.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(data.SafeGet<IIntParameter>("PhNoiseOpt").Value, AcquisitionTech.TChanOFDM, 0.0, Double.NaN, PNOMappingTable.LTE));

            acqConfig.VideoDecimation = 1; // ?? should not be required in AMF hardware
            acqConfig.VideoDecimationMode = AutoManual.Manual;
            acqConfig.IFGain = 0.0; // ??? - not used by AMF. Should be moved to PostCorrection.State

            acqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);

            // The sampling frequency is read from the finished acquisition config, so it can only
            // be cached here. Clearing the flag makes later calls for this format skip both the
            // helper and this write until the flag is set again.
            if (ParameterDataInvalidFlags[dataFormatIndex])
            {
                bpdw["fofdmSmpFreq"] = _mac.GetSamplingFrequency(acqConfig);
                ParameterDataInvalidFlags[dataFormatIndex] = false;
            }

            // Each key is preset with the type the engine is expected to fill: most values are 0.0
            // doubles, index entries are int 0, the two pass/fail entries are 1, and the carrier
            // status starts as Normal.
            Hashtable outputData = new Hashtable();
            outputData.Add("fofdmFreqErr", 0.0);
            outputData.Add("fofdmIQOffset", 0.0);
            outputData.Add("fofdmIOffset", 0.0);
            outputData.Add("fofdmQOffset", 0.0);
            outputData.Add("fofdmSyncCorr", 0.0);
            outputData.Add("fofdmCPE", 0.0);
            outputData.Add("fofdmSymClkErr", 0.0);
            outputData.Add("fofdmIQGainImb", 0.0);
            outputData.Add("fofdmIQQuadErr", 0.0);
            outputData.Add("fofdmIQTimingSkew", 0.0);
            outputData.Add("fofdmEVM", 0.0);
            outputData.Add("fofdmEVMPk", 0.0);
            outputData.Add("fofdmEVMPkIdx", 0);
            outputData.Add("fofdmEVMSubcarPkIdx", 0);
            outputData.Add("fofdmDataEVM", 0.0);
            outputData.Add("fofdmPilotEVM", 0.0);
            outputData.Add("lte3gppPxschQpskEVM", 0.0);
            outputData.Add("lte3gppPxschQam16EVM", 0.0);
            outputData.Add("lte3gppPxschQam64EVM", 0.0);
            outputData.Add("lte3gppPxschQam256EVM", 0.0);
            outputData.Add("lteDetCpLengthMode", 0);
            outputData.Add("lteReportedEvmSymTimeAdj", 0);
            outputData.Add("lteDetCellIdGroup", 0);
            outputData.Add("lteDetCellId", 0);
            outputData.Add("lteRSTP", 0.0);
            outputData.Add("lteOSTP", 0.0);
            outputData.Add("lteRSRP", 0.0);
            outputData.Add("lteRSRQ", 0.0);
            outputData.Add("lteRSSI", 0.0);
            outputData.Add("fofdmPreDemodStart", 0.0);
            outputData.Add("ltePilotPRS", 0.0);
            outputData.Add("lteSyncType", 0.0);
            outputData.Add("ltePowerInTimeDomain", 0.0);
            outputData.Add("InBandEmissionPassFail", 1);
            outputData.Add("InBandEmissionMargin", 0.0);
            outputData.Add("InBandEmissionSlot", 0);
            outputData.Add("InBandEmissionRB", 0);
            outputData.Add("SpectralFlatnessPassFail", 1);
            outputData.Add("SpectralFlatnessMargin", 0.0);
            outputData.Add("SpectralFlatnessSlot", 0);
            outputData.Add("SpectralFlatnessSC", 0);
            outputData.Add("CarrierErrorStatus", ErrorStatusBits.Normal);

            // The engine receives the cached parameter data, the preset output table, and the same
            // BOP configuration as both its configuration and its thread output key. It is also
            // given the margin and trigger source used above for the acquisition.
            BebopCalcEngineLteTdd calcEngine = new BebopCalcEngineLteTdd();
            calcEngine.ParameterData = bpdw.ParameterData;
            calcEngine.CalcEngineOutputData = outputData;
            calcEngine.BopConfiguration = bopConfiguration;
            calcEngine.ThreadOutputDataKey = bopConfiguration;
            calcEngine.AverageNumber = numAvg;
            calcEngine.RunNumber = numAvg;
            calcEngine.TriggerSource = _mac.TriggerSource;
            calcEngine.CaptureMargin = captureMargin;
            calcEngine.MaxRbIndex = data.SafeGet<IIntParameter>("MaxRbIndex").Value;
            acqConfigBase = acqConfig;
            calcEngineBase = calcEngine;
        }

        /// <summary>
        /// Converts the observation length from slots to seconds at 0.5 ms per slot, then adds
        /// boundary time. For a BTS, Frame or Slot adds 10 ms, HalfFrame adds 5 ms, SubFrame adds 1
        /// ms, and any other value adds nothing; every other device adds 10 ms. The radio device is
        /// read from the format dictionary passed in.
        /// </summary>
        private double GetCaptureTime(IDataDictionary data)
        {
            int observationPeriod = data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            double slot = observationPeriod * 0.0005;

            RadioDevice radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            if (radioDevice == RadioDevice.BTS)
            {
                LteAnalysisBound analysisBound = (LteAnalysisBound)data.SafeGet<IEnumParameter>("DemodLTEAnalysisBoundary").Value;

                switch (analysisBound)
                {
                    case LteAnalysisBound.Frame:
                    case LteAnalysisBound.Slot:
                        slot += 0.01;
                        break;
                    case LteAnalysisBound.HalfFrame:
                        slot += 0.005;
                        break;
                    case LteAnalysisBound.SubFrame:
                        slot += 0.001;
                        break;
                }
            }
            else //UE
            {
                slot += 0.01;
            }
            return slot;
        }

        private const double CAPTURETIME_MARGIN = 5e-05; // 0.05 ms
        private const double CAPTURETIME_MARGIN_TDD_PRACH = 0.00018; // 0.18 ms

        /// <summary>
        /// Returns the wider PRACH margin only when the flag is true, otherwise the 0.05 ms
        /// default.
        /// </summary>
        private double GetCaptureMargin(bool isLteUlPrach)
        {
            double captureTimeMargin = CAPTURETIME_MARGIN;
            if (isLteUlPrach)
                captureTimeMargin = CAPTURETIME_MARGIN_TDD_PRACH;

            return captureTimeMargin;
        }

        /// <summary>
        /// Returns the same fresh table whatever bopConfiguration is passed. Scalars start at zero
        /// and the vector entries start as null. Unlike the table in GetSettings, it adds slot,
        /// sector, resource-length and vector keys and omits the in-band emission and spectral
        /// flatness entries.
        /// </summary>
        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            Hashtable outputData = new Hashtable();
            outputData.Add("fofdmFreqErr", 0.0);
            outputData.Add("fofdmIQOffset", 0.0);
            outputData.Add("fofdmIOffset", 0.0);
            outputData.Add("fofdmQOffset", 0.0);
            outputData.Add("fofdmSyncCorr", 0.0);
            outputData.Add("fofdmCPE", 0.0);
            outputData.Add("fofdmSymClkErr", 0.0);
            outputData.Add("fofdmIQGainImb", 0.0);
            outputData.Add("fofdmIQQuadErr", 0.0);
            outputData.Add("fofdmIQTimingSkew", 0.0);
            outputData.Add("fofdmEVM", 0.0);
            outputData.Add("fofdmEVMPk", 0.0);
            outputData.Add("fofdmEVMPkIdx", 0);
            outputData.Add("fofdmEVMSubcarPkIdx", 0);
            outputData.Add("fofdmDataEVM", 0.0);
            outputData.Add("fofdmPilotEVM", 0.0);
            outputData.Add("lte3gppPxschQpskEVM", 0.0);
            outputData.Add("lte3gppPxschQam16EVM", 0.0);
            outputData.Add("lte3gppPxschQam64EVM", 0.0);
            outputData.Add("lte3gppPxschQam256EVM", 0.0);
            outputData.Add("lteDetCpLengthMode", 0);
            outputData.Add("lteReportedEvmSymTimeAdj", 0);
            outputData.Add("lteDetCellIdGroup", 0);
            outputData.Add("lteDetCellId", 0);
            outputData.Add("lteRSTP", 0.0);
            outputData.Add("lteOSTP", 0.0);
            outputData.Add("lteRSRP", 0.0);
            outputData.Add("lteRSRQ", 0.0);
            outputData.Add("lteRSSI", 0.0);
            outputData.Add("ltePowerInTimeDomain", 0.0);
            outputData.Add("fofdmPreDemodStart", 0.0);
            outputData.Add("fofdmMeasIntOut", 0);
            outputData.Add("lteAnalysisStartSlotIdx", 0);
            outputData.Add("lteDetCellIdSector", 0);
            outputData.Add("lteDetResLenInSlots", 0);
            outputData.Add("lteEqFreqPerSlotV2D", null);
            outputData.Add("lteInbandEmissionsPwrPerRBLayer0V", null);
            outputData.Add("lteInbandEmissionsTestLimitPerRBLayer0V", null);
            outputData.Add("lteChanTypePerRBLayer0V", null);
            outputData.Add("lteSpectrumFlatnessTestLimitV", null);

            return outputData;
        }
    }
}
