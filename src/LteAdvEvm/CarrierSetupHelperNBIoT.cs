/*
 * Builds the acquisition settings and calculation engine for one NB-IoT component carrier in an
 * LTE-Advanced EVM measurement. GetCompCarrierConfigAggregatedBW reads carrier and instrument
 * settings from the shared data dictionary and picks the capture bandwidth, centre frequency,
 * trigger delay and attenuation. When the carrier's cache flag is clear, it rebuilds that
 * carrier's cached demodulation parameters through the NB-IoT setup helper and asks the MAC for
 * the sampling rate and IF bandwidth it will really use. It then hands the carrier's cached
 * parameter tables to the per-carrier calculation engine, resets the engine's output table and
 * fills in the averaging and trigger settings. The trace-state hooks and the trace group update
 * pass straight to the base class.
 */
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.Lte;
using BriroDor.MAC.LteAdv;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.MAC.PhysicsEnums;
using SpectrumOrderType = BriroDor.Measurements.LteAdvEvmCommon.SpectrumOrderType;

namespace BriroDor.Measurements.LteAdvEvm
{
    class CarrierSetupHelperNBIoT : CarrierSetupHelperBase
    {
        /// <summary>
        /// Every calculation engine set up here is tagged with this single configuration, both as
        /// its configuration and as its output data key.
        /// </summary>
        private const MsrBopConfiguration BEBOP_CONFIG = MsrBopConfiguration.LteNBIoTFOfdm;
        /// <summary>
        /// One helper is shared by all carriers; its link, spectrum, operating-mode and port
        /// settings are overwritten before each Execute, so it keeps no per-carrier state.
        /// </summary>
        NBIoTBebopSetupHelper _nbIoTBebopSetupHelper;

        public CarrierSetupHelperNBIoT(IDataDictionary data, LteAdvEvmMeasurement meas, LteAdvEvmMac mac, ViewCCConfig[] viewCCCfgs
        ) : base(data, meas, mac, viewCCCfgs, BEBOP_CONFIG)
        {
            _nbIoTBebopSetupHelper = new NBIoTBebopSetupHelper(null);
        }

        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
        {
            return new Hashtable();

        }
        /// <summary>
        /// Gives a new engine its first output table: each F-OFDM result key holds 0.0, and the two
        /// peak-index keys hold the integer 0.
        /// </summary>
        private Hashtable CreateCommonFOfdmBebopOutputdata()
        {
            Hashtable outputData = new Hashtable();

            outputData.Add("fofdmFreqErr", 0.0);
            outputData.Add("fofdmIQOffset", 0.0);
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
            outputData.Add("fofdmPreDemodStart", 0.0);

            return outputData;
        }

        /// <summary>
        /// Returns the acquisition settings and the configured calculation engine for carrier ccID.
        /// The carrier's cached parameters are rebuilt only while CacheValidFlags[ccID] is false,
        /// and the flag is set only after the actual sampling rate has been stored. The frequency
        /// offset, the engine settings and the trace state are refreshed on every call.
        /// </summary>
        public override void GetCompCarrierConfigAggregatedBW(int ccID, out IQAcqConfigWithAtten outAcqConfig, out BebopCalcEngineLteAdv outCalcEngine)
        {
            AssertUtil.DebugAssert("LteAdvCevm.MacSetupHelper", ccID < 5, "Illegal component carrier ID!", "");

            double refFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
            IFrequencyParameterArray freqOffsetArray = _data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
            double aggrBW = _data.SafeGetValue<double>("LteAdvEvmAggregatedBW");
            LteAdvAcquisitionMode acqMode = _data.SafeGetValue<LteAdvAcquisitionMode>("LteAdvAcquisitionMode");
            IEnumParameterArray mirrorSpArray = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray");
            DataDictionary paramSet = _data.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccID]);

            var avgEnable = _data.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            // With averaging off, one run is used. Both RunNumber values and the engine's
            // AverageNumber come from this count.
            int numAverages = avgEnable.Value ? _data.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages").Value : 1;
            AvgType lteAvgType = (AvgType)(int)_data.SafeGet<Keysight.SA.Data.IEnumParameter>(BriroDor.Measurements.VSA.NameStringNewMeas.AvgType).Value;
            AvgMode lteAvgMode = (AvgMode)(int)_data.SafeGet<Keysight.SA.Data.IEnumParameter>(BriroDor.Measurements.VSA.NameStringNewMeas.AvgMode).Value;

            var paramCache = BebopParamCache[ccID];
            var nonBebopCache = NonBebopParamCache[ccID];

            double captureMargin = MacSetupCommonHelper.GetCaptureMargin(false);

            IQAcqConfigWithAtten acqConfig = new IQAcqConfigWithAtten();
            // Pad capture duration with a safety margin.
            double captureTime = MacSetupCommonHelper.NBIoTGetCaptureTime(paramSet);
            // The margin pads both ends of the capture. For example, a 10 ms capture time with a 1
            // ms margin gives 12 ms.
            acqConfig.AcquisitionTime = captureTime + captureMargin * 2;
            // In sequenced mode each carrier is captured alone, at its own information bandwidth,
            // centred on the reference frequency plus that carrier's offset. Otherwise one capture
            // at the aggregated bandwidth, centred on the reference frequency, serves every
            // carrier.
            if (acqMode == LteAdvAcquisitionMode.Sequenced)
            {
                acqConfig.IFBW = paramSet.SafeGet<IFrequencyParameter>("InfoBw").Value;
                acqConfig.CenterFrequency = refFreq + freqOffsetArray[ccID].Value;
            }
            else
            {
                acqConfig.IFBW = aggrBW;
                acqConfig.CenterFrequency = refFreq;
            }
            acqConfig.RunNumber = numAverages;
            
            // Due to specified way of handling trigger delay from VSA.
            // adjust accordingly in Mac. NOTE, for EMDA.
            // vsa trigger delay = captureTime + captureMargin + MeasIntervalOffset + MeasurementInterval + MeasurementInterval/2 
            // no trigger = captureTime/2 = analogCaptureTime MeasurementInterval/2+MarginTime, MarginTime = captureMargin, no MeasurementInterval 
            // Free trigger = captureTime/2 = MeasurementInterval/2+MarginTime, MarginTime = captureMargin, MeasurementInterval, MeasIntervalOffset too.
            // Change from MeasurementInterval Based triggering to Trigger to capture based triggering.
            double triggerDelay = _mac.TriggerDelay;
            // The margin is taken off the MAC trigger delay only when a trigger source is set;
            // with no trigger, the delay passes through unchanged.
            if (_mac.TriggerSource != Types.TriggerSource.None)
            {
                triggerDelay -= captureMargin;
            }
            acqConfig.TriggerDelay = triggerDelay;

            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            ILoMapping loTable = (ILoMapping)platformDatabase["LOMapping"];
            acqConfig.LOMode = MacEnumConverter.ToMacEnum(loTable.Mapping(paramSet.SafeGet<IIntParameter>("PhNoiseOpt").Value,
                AcquisitionTech.DIQ));

            acqConfig.VideoDecimation = 1;
            acqConfig.VideoDecimationMode = AutoManual.Manual;

            IEnumParameter preAdjAttenVal = _data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool rangeInDbmTouched = _data.SafeGetValue<bool>("IsRangeInDbmTouched");
            // The user's IF gain and attenuation are used only when pre-adjust leaves the
            // attenuation alone and the range has been set in dBm. In every other case the IF gain
            // is 0 and the attenuation comes from the auto-range results.
            if ((PreAdjustAttenMethod)preAdjAttenVal.Value == PreAdjustAttenMethod.NoAttenChange && rangeInDbmTouched)
            {
                acqConfig.IFGain = _data.SafeGet<IRelativeAmplitudeParameter>(LteAdvEvmNameStrings.IfGainValue).Value;
                if (!_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value)
                {
                    acqConfig.ElecAttenuation = _data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                }
                else
                {
                    acqConfig.ElecAttenuation = 0.0;
                }
                acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
            }
            else if (acqMode == LteAdvAcquisitionMode.Sequenced)
            {
                acqConfig.IFGain = 0;

                // In sequenced mode, with more than one auto-range result, each carrier uses its
                // own entry, indexed by ccID.
                if (_meas._autoRangeValues.Count > 1)
                {
                    var refRange = _meas._autoRangeValues[ccID];
                    acqConfig.ElecAttenuation = refRange.Item1;
                    acqConfig.MechAttenuation = refRange.Item2;
                }
                else if (_meas._autoRangeValues.Count == 1) // if only one item then N203x+FR1 will get confused.
                {
                    var refRange = _meas._autoRangeValues[0];
                    acqConfig.ElecAttenuation = refRange.Item1;
                    acqConfig.MechAttenuation = refRange.Item2;
                }
                else
                {
                    if (!_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value)
                    {
                        acqConfig.ElecAttenuation = _data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                    }
                    else
                    {
                        acqConfig.ElecAttenuation = 0.0;
                    }
                    acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                }
            }
            else
            {
                acqConfig.IFGain = 0;

                // Outside sequenced mode, the first auto-range result is used whether there is one
                // result or several.
                if (_meas._autoRangeValues.Count > 1)
                {
                    var refRange = _meas._autoRangeValues[0];
                    acqConfig.ElecAttenuation = refRange.Item1;
                    acqConfig.MechAttenuation = refRange.Item2;
                }
                else if (_meas._autoRangeValues.Count == 1)// if only one item then N203x+FR1 will get confused.
                {
                    var refRange = _meas._autoRangeValues[0];
                    acqConfig.ElecAttenuation = refRange.Item1;
                    acqConfig.MechAttenuation = refRange.Item2;
                }
                else
                {
                    if (!_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value)
                    {
                        acqConfig.ElecAttenuation = _data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                    }
                    else
                    {
                        acqConfig.ElecAttenuation = 0.0;
                    }
                    acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                }
            }

            //Set if detection type if requried on a per measurement basis for optimization sake
            acqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data);

            BebopCalcEngineNBIoT calcEngine;

            if (!CacheValidFlags[ccID])
            {
                // Parameter storage is created only when it is missing or empty, so a rebuild
                // reuses the existing table.
                if (paramCache.ParameterData == null || paramCache.Count == 0)
                {
                    paramCache.CreateParameterData();
                }

                _nbIoTBebopSetupHelper.IsDownlink = (LteLinkType)_data.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.DownLink;
                _nbIoTBebopSetupHelper.IsInvertSpectrum = (SpectrumOrderType)mirrorSpArray[ccID].Value == SpectrumOrderType.Invert;
                _nbIoTBebopSetupHelper.ModeOfOperations = (ModeOfOperationsType)_data.SafeGet<IEnumParameterArray>("ModeOfOperationsArray")[ccID].Value;
                // For a downlink carrier, the CRS port count comes from the antenna setting of the
                // reference carrier that this carrier names, not from its own parameter set.
                if (_nbIoTBebopSetupHelper.IsDownlink)//only for dl nbiot
                {
                    var refCc = (LteAdvComponentCarrier)paramSet.SafeGet<IEnumParameter>("DemodNBIoT_ReferenceCC").Value;
                    var refCcParamSet = _data.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[(int)refCc]);
                    _nbIoTBebopSetupHelper.NBIoTNumCrsPorts = (LteNumTxAntenna)refCcParamSet.SafeGet<IEnumParameter>("DemodLTENumTxAntenna").Value;
                }
                _nbIoTBebopSetupHelper.AcquisitionMethod = acqMode == LteAdvAcquisitionMode.Sequenced ? LteAdvAcquisitionMode.Sequenced : LteAdvAcquisitionMode.Synchronous;
                _nbIoTBebopSetupHelper.Execute(paramSet, paramCache);
                MoveUserEnabledV(ccID, paramCache); // must call after Execute()
            }

            // The offset key is written on every call, even when the cache is valid, so a change
            // of acquisition mode takes effect without a rebuild. In sequenced mode the capture is
            // already centred on the carrier, so the offset is 0. Only the synchronous path writes
            // the centre frequency.
            if (acqMode == LteAdvAcquisitionMode.Sequenced)
            {
                paramCache["lteCarrierFreqOffset"] = 0.0;
                _nbIoTBebopSetupHelper.AcquisitionMethod = LteAdvAcquisitionMode.Sequenced;
            }
            else
            {
                paramCache["lteCarrierFreqOffset"] = freqOffsetArray[ccID].Value;
                paramCache["lteCarrierFreqCenter"] = refFreq;
                _nbIoTBebopSetupHelper.AcquisitionMethod = LteAdvAcquisitionMode.Synchronous;
            }
            acqConfig.RunNumber = numAverages;

            // The MAC reports the sampling rate and IF bandwidth it will really use for these
            // settings, and both are cached. Setting the flag here, after both cache steps, keeps
            // the next call from rebuilding the cache.
            if (!CacheValidFlags[ccID])
            {
                RealAcqSetting realAcq = new RealAcqSetting();
                realAcq = _mac.GetRealSetting(acqConfig);

                paramCache["fofdmSmpFreq"] = realAcq.ActualSamplingFrequency;
                nonBebopCache["ActualIFBW"] = realAcq.ActualIFBW;
                CacheValidFlags[ccID] = true;
            }

            // The cast assumes the base class filled BebopCalcEngines[ccID] with an NB-IoT engine.
            calcEngine = (BebopCalcEngineNBIoT)BebopCalcEngines[ccID];
            calcEngine.ParameterData = paramCache.ParameterData;
            calcEngine.NonBebopParameterData = nonBebopCache;

            // The zeroed result template is built only for a new engine; an existing engine has
            // its output table emptied instead.
            if (calcEngine.CalcEngineOutputData == null)
            {
                Hashtable h = CreateCommonFOfdmBebopOutputdata();
                           
                calcEngine.CalcEngineOutputData = h;
            }
            else
            {
                calcEngine.CalcEngineOutputData.Clear();
            }

            calcEngine.BopConfiguration = BEBOP_CONFIG;
            calcEngine.ThreadOutputDataKey = BEBOP_CONFIG;
            calcEngine.AverageNumber = numAverages;
            calcEngine.AverageMode = (int)lteAvgMode;
            calcEngine.AverageType = (int)lteAvgType;
            calcEngine.RunNumber = numAverages;
            calcEngine.TriggerSource = _mac.TriggerSource;
            calcEngine.CaptureMargin = captureMargin;
            calcEngine.MaxRbIndex = paramSet.SafeGet<IIntParameter>("MaxRbIndex").Value;
            calcEngine.TimeScaleFactor = paramSet.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            // Each NB-IoT carrier engine is marked as not the master.
            calcEngine.IsMaster = false;
            calcEngine.IsAllocated = paramSet.SafeGetValue<bool>("DemodLTECarrierAllocated");

            // The trace state is cleared before it is updated for this carrier, and the
            // auto-to-manual vector copy runs last.
            ClearTraceState(ccID);
            UpdateTraceState(ccID);
            UpdateCopyAutoToManualVectorsCached(ccID);

            outAcqConfig = acqConfig;
            outCalcEngine = calcEngine;

        }

        /// <summary>
        /// Does nothing for NB-IoT, so the call after Execute leaves the parameter cache unchanged.
        /// </summary>
        protected override void MoveUserEnabledV(int ccID, BebopParameterDataWrapper wrapper)
        {

        }

        public override void UpdateCalcEngineLteAdvParameters(RecomputationRequest rr)
        {

        }

        public override void ClearTraceState(int ccID)
        {
            base.ClearTraceState(ccID);
        }
        public override void UpdateTraceState(int ccID)
        {
            base.UpdateTraceState(ccID);
        }
        public override void UpdateCopyAutoToManualVectorsCached(int ccID)
        {
            base.UpdateCopyAutoToManualVectorsCached(ccID);
        }

        public override void UpdateTraceGroup()
        {
            base.UpdateTraceGroup();
        }
    }
}
