/*
 * Builds, for one LTE FDD carrier of a multi-carrier EVM measurement, the IQ acquisition settings
 * and the calc engine that will analyse that capture. GetSettings reads the carrier's format
 * parameter set and the shared frequency, trigger and radio settings from the data dictionary. It
 * rebuilds the cached parameter data for that set only while the set's invalid flag is raised. It
 * then sizes the capture from the result length and analysis boundary, widens it by a margin, and
 * moves the trigger earlier by the same margin. Cache entries and flags are indexed by parameter
 * set number, so carriers that use the same set share one entry. CreateBebopOutputData separately
 * builds a default-filled output table.
 */
using System;
using System.Collections;

using BriroDor.Hooks;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.Msr;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Carrier setup helper for LTE FDD; it relies on the base class for the shared data
    /// dictionary, the MAC and the per-set parameter cache and invalid flags.
    /// </summary>
    internal class CarrierSetupHelperLteFdd : CarrierSetupHelperBase
    {
        #region Member Variables

        /// <summary>
        /// Capture margin in seconds (50 µs), applied before and after the nominal capture window
        /// when the sync type does not select PRACH.
        /// </summary>
        private const double CAPTURETIME_MARGIN = 50e-6;

        /// <summary>
        /// Longer capture margin in seconds (0.18 ms), used when the cached sync type selects
        /// PRACH.
        /// </summary>
        private const double CAPTURETIME_MARGIN_FDD_PRACH = 0.18e-3;

        #endregion

        #region Public Functions

        /// <summary>
        /// The base receives LTE_ADV when the LTE-Advanced FDD license is present and LTE
        /// otherwise; GetSettings makes the same choice again for the calc engine.
        /// </summary>
        public CarrierSetupHelperLteFdd(IDataDictionary data, MsrCevmMac mac)
            : base(data, mac, MsrLicenseUtil.IsLteAdvFddLicensed ? MsrBopConfiguration.LTE_ADV : MsrBopConfiguration.LTE)
        {
        }

        /// <summary>
        /// Produces both outputs for one carrier: the acquisition is built first, because the
        /// sampling frequency it implies must be written into the parameter data before the calc
        /// engine is handed that data.
        /// </summary>
        public override void GetSettings(int carrierIndex, out AcqConfigBase acqConfigBase, out CalcEngineBase calcEngineBase)
        {
            //Retrieve parameters needed to configure the acq and meas
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            IFrequencyParameterArray carrierOffsets = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
            IEnumParameterArray lteFddFormatParamSetArray = _data.SafeGet<IEnumParameterArray>("LteFddFormatParamSet");
            // The carrier's format parameter set number selects both the dictionary key of its LTE
            // FDD parameter set and its slot in the parameter cache and invalid flags.
            MsrFormatParamSet setNum = (MsrFormatParamSet)lteFddFormatParamSetArray[carrierIndex].Value;
            int setNumInt = (int)setNum;
            DataDictionary lteParamSet = _data[MsrKeyStrings.LteFddParamSet[setNumInt]] as DataDictionary;
            double carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            // The same count later serves as both the acquisition run number and the calc engine's
            // average and run numbers.
            int averageCount = GetAverageNumber("LteFddAverageState", "LteFddAverageCount");

            //Set up the bebop parameter data based on SCPI parameters
            LteBebopSetupHelperSettings settings = new LteBebopSetupHelperSettings();

            // DCI detection and PUSCH decoding are both switched off for this measurement.
            settings.IsDciDetectEnabled = false;
            settings.IsPuschDecodeEnabled = false;

            settings.IsTdd = false;
            settings.IsLteAdv = MsrLicenseUtil.IsLteAdvFddLicensed;

            //Determine if uplink or downlink options are to be applied
            RadioDevice radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            SpectrumOrderType spectrumOrder = (SpectrumOrderType)_data.SafeGet<IEnumParameter>("Spectrum").Value;

            //Create the Lte BEBOP Setup Helper. This static setup helper was designed to be used by the Pxtx setup helper (LTE intergration into PXT).
            //However, since it captures most of the streamable related settings, CEVM has taken it to be used here as well.
            LteBebopSetupHelper bebopSetupHelper = new LteBebopSetupHelper(settings);
            // Only a BTS radio device is analysed as downlink; every other device is treated as
            // uplink.
            bebopSetupHelper.IsDownlink = radioDevice == RadioDevice.BTS;
            bebopSetupHelper.IsInvertSpectrum = spectrumOrder == SpectrumOrderType.Invert;

            MsrBopConfiguration bopConfiguration = MsrLicenseUtil.IsLteAdvFddLicensed ? MsrBopConfiguration.LTE_ADV : MsrBopConfiguration.LTE;
            BebopParameterDataWrapper cachedBebopParameterData = this.ParameterDataCache[setNumInt];
            // Setup runs only while the set is flagged invalid; the flag is cleared further down,
            // after the sampling frequency is stored, so a call that stops in between leaves the
            // set to be rebuilt next time.
            if (this.ParameterDataInvalidFlags[setNumInt])
            {
                //If the parameter data wrapper does not have a full parameter data structure, then create the default parameter data structure.
                if (cachedBebopParameterData.ParameterData == null || cachedBebopParameterData.Count == 0)
                {
                    cachedBebopParameterData.CreateParameterData();
                }

                bebopSetupHelper.Execute(lteParamSet, cachedBebopParameterData);
            }

            // The sync type comes from the cached parameter data, which reflects the last setup
            // run for this set; a value of 5 selects the longer PRACH margin.
            bool isLteUlPrach = ((int)cachedBebopParameterData["lteSyncType"] == 5);
            // Capture margin needs to add to captureTime AND compensate in TriggerDelay for ExtTrig and HwTrig
            double captureMargin = GetCaptureMargin(isLteUlPrach);
            //Configure the acquisition
            IQAcqConfig acqConfig = new IQAcqConfig();

            // Each carrier is tuned to the common reference plus its own offset, e.g. 2.14 GHz + 5
            // MHz gives a 2.145 GHz center.
            acqConfig.CenterFrequency = carrierRefFreq + carrierOffsets[carrierIndex].Value;
            // The margin is added twice, once before and once after the window; e.g. a 15 ms
            // window with the 50 µs margin gives 15.1 ms.
            acqConfig.AcquisitionTime = GetCaptureTime(lteParamSet) + captureMargin * 2;
            acqConfig.IFBW = lteParamSet.SafeGet<IFrequencyParameter>("InfoBw").Value;
            acqConfig.RunNumber = averageCount;
            double triggerOffset = _mac.TriggerDelay;
            // Offset resulting trigger
            if (_mac.TriggerSource != Types.TriggerSource.FreeRun)
            {
                // With a hardware or external trigger the record starts one margin early, so the
                // nominal start lies one margin into the capture; free run keeps the delay
                // unchanged. The calc engine gets the same margin later to compensate.
                triggerOffset -= captureMargin;
            }
            acqConfig.TriggerDelay = triggerOffset;
            ILoMapping loMapping = (ILoMapping)platformDatabase["LOMapping"];

            // The LO mode comes from the platform LO mapping, keyed by the set's phase noise
            // option for LTE.
            acqConfig.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(lteParamSet.SafeGet<IIntParameter>("PhNoiseOpt").Value,
                                                                            AcquisitionTech.Lte, 0.0, double.NaN,
                                                                            PNOMappingTable.Default));

            // Decimation is forced to 1 in manual mode, so samples arrive at the rate the MAC
            // reports for this configuration.
            acqConfig.VideoDecimation = 1;
            acqConfig.VideoDecimationMode = BriroDor.MAC.PhysicsEnums.AutoManual.Manual;

            acqConfig.IFGain = 0;
            acqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);

            // This runs only after the acquisition is fully configured, because the sampling
            // frequency is derived from the finished acquisition config and the calc engines need
            // it.
            if (this.ParameterDataInvalidFlags[setNumInt])
            {
                //This needs to be requested as we will need to configure the Reference and Estimation engines with the correct sampling frequency.
                cachedBebopParameterData["fofdmSmpFreq"] = this._mac.GetSamplingFrequency(acqConfig);
                this.ParameterDataInvalidFlags[setNumInt] = false;
            }

            //Create the offline output data area
            Hashtable calcEngineOutputData = new Hashtable();
            // Result table for the calc engine; each key is seeded with a default of the type
            // later stored there (0.0 for measured values, 0 for indices and detected modes).
            calcEngineOutputData.Add("fofdmFreqErr", 0.0);
            calcEngineOutputData.Add("fofdmIOffset", 0.0);
            calcEngineOutputData.Add("fofdmQOffset", 0.0);
            calcEngineOutputData.Add("fofdmIQOffset", 0.0);
            calcEngineOutputData.Add("fofdmSyncCorr", 0.0);
            calcEngineOutputData.Add("fofdmCPE", 0.0);
            calcEngineOutputData.Add("fofdmSymClkErr", 0.0);
            calcEngineOutputData.Add("fofdmIQGainImb", 0.0);
            calcEngineOutputData.Add("fofdmIQQuadErr", 0.0);
            calcEngineOutputData.Add("fofdmIQTimingSkew", 0.0);
            calcEngineOutputData.Add("fofdmEVM", 0.0);
            calcEngineOutputData.Add("fofdmEVMPk", 0.0);
            calcEngineOutputData.Add("fofdmEVMPkIdx", 0);
            calcEngineOutputData.Add("fofdmEVMSubcarPkIdx", 0);
            calcEngineOutputData.Add("fofdmDataEVM", 0.0);
            calcEngineOutputData.Add("fofdmPilotEVM", 0.0);
            calcEngineOutputData.Add("lte3gppPxschQpskEVM", 0.0);
            calcEngineOutputData.Add("lte3gppPxschQam16EVM", 0.0);
            calcEngineOutputData.Add("lte3gppPxschQam64EVM", 0.0);
            calcEngineOutputData.Add("lte3gppPxschQam256EVM", 0.0);
            calcEngineOutputData.Add("lteDetCpLengthMode", 0);
            calcEngineOutputData.Add("lteReportedEvmSymTimeAdj", 0);
            calcEngineOutputData.Add("lteDetCellIdGroup", 0);
            calcEngineOutputData.Add("lteDetCellId", 0);

            calcEngineOutputData.Add("lteRSTP", 0.0);
            calcEngineOutputData.Add("lteOSTP", 0.0);
            calcEngineOutputData.Add("lteRSRP", 0.0);
            calcEngineOutputData.Add("lteRSRQ", 0.0);
            calcEngineOutputData.Add("lteRSSI", 0.0);
            calcEngineOutputData.Add("fofdmPreDemodStart", 0.0);
            calcEngineOutputData.Add("ltePilotPRS", 0.0);
            calcEngineOutputData.Add("lteSyncType", 0.0);
            calcEngineOutputData.Add("ltePowerInTimeDomain", 0.0);
            // Pass/fail entries start at 1, while margins and locations start at zero.
            calcEngineOutputData.Add("InBandEmissionPassFail", 1);
            calcEngineOutputData.Add("InBandEmissionMargin", 0.0);
            calcEngineOutputData.Add("InBandEmissionSlot", 0);
            calcEngineOutputData.Add("InBandEmissionRB", 0);

            calcEngineOutputData.Add("SpectralFlatnessPassFail", 1);
            calcEngineOutputData.Add("SpectralFlatnessMargin", 0.0);
            calcEngineOutputData.Add("SpectralFlatnessSlot", 0);
            calcEngineOutputData.Add("SpectralFlatnessSC", 0);
            // The carrier's error status starts with no bits set.
            calcEngineOutputData.Add("CarrierErrorStatus", ErrorStatusBits.None);
            //Create the Lte BEBOP Calc Engine. 
            BebopCalcEngineLteFdd bebopCalcEngine = new BebopCalcEngineLteFdd();
            // The calc engine receives the parameter data of this set's cache entry, including the
            // sampling frequency written above.
            bebopCalcEngine.ParameterData = cachedBebopParameterData.ParameterData;
            bebopCalcEngine.CalcEngineOutputData = calcEngineOutputData;
            bebopCalcEngine.BopConfiguration = bopConfiguration;
            // The BOP configuration also serves as the key under which the engine's thread output
            // data is stored.
            bebopCalcEngine.ThreadOutputDataKey = bopConfiguration;
            bebopCalcEngine.AverageNumber = averageCount;
            bebopCalcEngine.RunNumber = averageCount;
            bebopCalcEngine.TriggerSource = _mac.TriggerSource;
            bebopCalcEngine.CaptureMargin = captureMargin;
            // The highest resource block index is taken from the carrier's parameter set.
            bebopCalcEngine.MaxRbIndex = lteParamSet.SafeGet<IIntParameter>("MaxRbIndex").Value;
          
            //These two are the final output products of the class
            acqConfigBase = acqConfig;
            calcEngineBase = bebopCalcEngine;
        }
        /// <summary>
        /// Retrieves capture time in seconds.
        /// </summary>
        /// <param name="data">Parameter set that holds the result length, radio device and analysis boundary.</param>
        /// <returns>Capture time in seconds.</returns>
        private double GetCaptureTime(IDataDictionary data)
        {
            // Each unit of result length counts as 0.5 ms, e.g. 20 units give 10 ms before any
            // boundary allowance.
            int resLen = data.SafeGet<IIntParameter>("DemodLTEResLen").Value;
            double effectiveResLength = (Convert.ToDouble(resLen) * 5e-4);

            RadioDevice radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

            // Any non-BTS device adds a flat 10 ms, whatever the analysis boundary.
            if (radioDevice != RadioDevice.BTS)
            {
                effectiveResLength += 0.01;
            }
            else
            {
                // For BTS the allowance depends on the boundary: frame or slot adds 10 ms, half
                // frame 5 ms and subframe 1 ms; any other value adds nothing. E.g. 20 units with a
                // subframe boundary give 10 + 1 = 11 ms.
                switch ((LteAnalysisBound)data.SafeGet<IEnumParameter>("DemodLTEAnalysisBoundary").Value)
                {
                    case LteAnalysisBound.Frame:
                    case LteAnalysisBound.Slot:
                        effectiveResLength += 0.01;
                        break;
                    case LteAnalysisBound.HalfFrame:
                        effectiveResLength += 0.005;
                        break;
                    case LteAnalysisBound.SubFrame:
                        effectiveResLength += 0.001;
                        break;
                };
            }
            return effectiveResLength;
        }

        /// <summary>
        /// Returns the 0.18 ms PRACH margin when the flag is set and the 50 µs default otherwise.
        /// </summary>
        private double GetCaptureMargin(bool isLteUlPrach)
        {
            double captureMargin = CAPTURETIME_MARGIN;
            if (isLteUlPrach)
            {
                captureMargin = CAPTURETIME_MARGIN_FDD_PRACH;
            }
            return captureMargin;
        }

                /// <summary>
                /// Returns a new table of default results; besides the scalar keys it seeds slot
                /// index, sector and result length keys, and vector keys set to null that stay null
                /// until results are stored there.
                /// </summary>
                public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            Hashtable offlineOutputData = new Hashtable();
            offlineOutputData.Add("fofdmFreqErr", 0.0);
            offlineOutputData.Add("fofdmIQOffset", 0.0);
            offlineOutputData.Add("fofdmIOffset", 0.0);
            offlineOutputData.Add("fofdmQOffset", 0.0);
            offlineOutputData.Add("fofdmSyncCorr", 0.0);
            offlineOutputData.Add("fofdmCPE", 0.0);
            offlineOutputData.Add("fofdmSymClkErr", 0.0);
            offlineOutputData.Add("fofdmIQGainImb", 0.0);
            offlineOutputData.Add("fofdmIQQuadErr", 0.0);
            offlineOutputData.Add("fofdmIQTimingSkew", 0.0);
            offlineOutputData.Add("fofdmEVM", 0.0);
            offlineOutputData.Add("fofdmEVMPk", 0.0);
            offlineOutputData.Add("fofdmEVMPkIdx", 0);
            offlineOutputData.Add("fofdmEVMSubcarPkIdx", 0);
            offlineOutputData.Add("fofdmDataEVM", 0.0);
            offlineOutputData.Add("fofdmPilotEVM", 0.0);
            offlineOutputData.Add("lte3gppPxschQpskEVM", 0.0);
            offlineOutputData.Add("lte3gppPxschQam16EVM", 0.0);
            offlineOutputData.Add("lte3gppPxschQam64EVM", 0.0);
            offlineOutputData.Add("lte3gppPxschQam256EVM", 0.0);
            offlineOutputData.Add("lteDetCpLengthMode", 0);
            offlineOutputData.Add("lteReportedEvmSymTimeAdj", 0);
            offlineOutputData.Add("lteDetCellIdGroup", 0);
            offlineOutputData.Add("lteDetCellId", 0);
            offlineOutputData.Add("lteRSTP", 0.0);
            offlineOutputData.Add("lteOSTP", 0.0);
            offlineOutputData.Add("lteRSRP", 0.0);
            offlineOutputData.Add("lteRSRQ", 0.0);
            offlineOutputData.Add("lteRSSI", 0.0);
            offlineOutputData.Add("ltePowerInTimeDomain", 0.0);
            offlineOutputData.Add("fofdmPreDemodStart", 0.0);
            offlineOutputData.Add("fofdmMeasIntOut", 0);
            offlineOutputData.Add("lteAnalysisStartSlotIdx", 0);
            offlineOutputData.Add("lteDetCellIdSector", 0);
            offlineOutputData.Add("lteDetResLenInSlots", 0);
            offlineOutputData.Add("lteEqFreqPerSlotV2D", null);
            offlineOutputData.Add("lteInbandEmissionsPwrPerRBLayer0V", null);
            offlineOutputData.Add("lteInbandEmissionsTestLimitPerRBLayer0V", null);
            offlineOutputData.Add("lteChanTypePerRBLayer0V", null);
            offlineOutputData.Add("lteSpectrumFlatnessTestLimitV", null);

            return offlineOutputData;
        }

        #endregion Public Functions
    }
}
