/*
 * Builds, for an LTE-Advanced EVM measurement, the acquisition settings and the Bebop
 * calculation-engine parameter sets for each component carrier. The constructor fills one
 * LteBebopSetupHelper, which every later call reuses for any carrier.
 * GetCompCarrierConfigAggregatedBW reads global and per-carrier values from the data dictionary.
 * From them it derives capture time, center frequency, IF bandwidth, trigger delay and
 * attenuation, and it trims the capture to the IQ memory limit. It then refills the per-carrier
 * Bebop caches when they are marked invalid and hands back that carrier's cached engine.
 * UpdateCalcEngineLteAdvParameters re-runs the helper for recomputation requests without building
 * a new acquisition, which is why the helper's properties are reassigned before every Execute.
 */
namespace BriroDor.Measurements.LteAdvEvm
{
	#region Using Directives
	using System;
	using System.Linq;
	using System.Collections;
	using BriroDor.PlatformDatabase;
	using BriroDor.Application;
	using BriroDor.Measurements.VSA;
	using BriroDor.Utils;
	using BriroDor.Types;
	using Keysight.SA.Data;
	using BriroDor.Instrument;
	using BriroDor.InstInterfaces;
	using BriroDor.MAC;
	using BriroDor.MAC.Msr;
	using BriroDor.MAC.PhysicsEnums;
	using BriroDor.Physics;
	using Keysight.Ccl.Api.UI.Scpi;
	using BriroDor.Dsp;
	using BriroDor.BackusDsp;
	using BriroDor.Measurements.LteAdvEvmCommon;
	using BriroDor.MAC.LteAdv;
    using BriroDor.Measurements.Lte;
    using SpectrumOrderType = BriroDor.Measurements.LteAdvEvmCommon.SpectrumOrderType;
    #endregion

	/// <summary>
	/// LTE variant of the carrier setup helper; the per-carrier caches, engines and valid flags it
	/// indexes by carrier ID come from CarrierSetupHelperBase.
	/// </summary>
	internal class CarrierSetupHelperLte : CarrierSetupHelperBase
	{
        /// <summary>
        /// Configuration passed to the base constructor; the engines returned by
        /// GetCompCarrierConfigAggregatedBW are also stamped with this BebopNrMsr value.
        /// </summary>
        private const MsrBopConfiguration BEBOP_CONFIG = MsrBopConfiguration.BebopNrMsr;
        private const MsrBopConfiguration BEBOP_CONFIG_HARDBOP = MsrBopConfiguration.HardBop;

        /// <summary>
        /// Single helper shared by all carriers, so properties such as IsDownlink and
        /// IsInvertSpectrum must be set for the current carrier before each Execute call.
        /// </summary>
        private LteBebopSetupHelper m_lteBebopSetupHelper = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="meas"></param>
        /// <param name="mac"></param>
        public CarrierSetupHelperLte(IDataDictionary data, LteAdvEvmMeasurement meas, LteAdvEvmMac mac, ViewCCConfig[] viewCCCfgs, bool isTdd
            ) :
			base(data, meas, mac, viewCCCfgs, BEBOP_CONFIG)
		{
			//Initialize members
			_isTDD = isTdd;

            // Acquisition mode and carrier count are snapshotted into the settings here; both are
            // read again and reassigned on the helper before each cache rebuild in
            // GetCompCarrierConfigAggregatedBW.
            LteAdvAcquisitionMode curAcquisitionMethod = _data.SafeGetValue<LteAdvAcquisitionMode>(NameStringLteAdvEvm.LTEAdvAcquisitionMode);
            LteBebopSetupHelperSettings s = new LteBebopSetupHelperSettings();
            s.IsTdd = isTdd;
            s.IsDciDetectEnabled = false;//not supported in SMU
            s.IsPuschDecodeEnabled = false;//not supported in SMU
            s.IsLteAdv = true;
            s.IsDlDecodeEnabled = true;//always true for SMU in order to keep the DL decoder alive during UL capture
            s.IsUlDecodeEnabled = true;//always true for SMU in order to keep the UL decoder alive during DL capture
            s.AcquisitionMethod = curAcquisitionMethod;
            
            // Taken from the setup-time carrier count, which also bounds the carrier loop in
            // UpdateCalcEngineLteAdvParameters.
            s.NumCarriers = _data.SafeGet<IIntParameter>(NameStringLteAdvEvm.NumberOfCarriersAtSetup).Value;
            m_lteBebopSetupHelper = new LteBebopSetupHelper(s);
		}

        /// <summary>
        /// Get CC acquisition configuration and calculation engine with aggregated bandwidth.
        /// AcqConfig is in case we could detect the CC alignment
        /// </summary>
        /// <param name="ccID"></param>
        /// <param name="outAcqConfig"></param>
        /// <param name="outCalcEngine"></param>
        public override void GetCompCarrierConfigAggregatedBW(int ccID, out IQAcqConfigWithAtten outAcqConfig,
                out BebopCalcEngineLteAdv outCalcEngine)
        {
            // Checked only in debug builds; ccID indexes the per-carrier parameter sets, caches
            // and engines below, so a larger value would fail at those lookups instead.
            AssertUtil.DebugAssert("LteAdvCevm.MacSetupHelper", ccID < 5, "Illegal component carrier ID!");
            double refFreq = _data.SafeGet<IFrequencyParameter>(NameStringLteAdvEvm.CarrierRefFreq).Value;
            IFrequencyParameterArray CCFrequencyOffsetArray = _data.SafeGet<IFrequencyParameterArray>(NameStringLteAdvEvm.CCFrequencyOffsetArray);

            // Aggregated bandwidth is used as IF bandwidth only when the mode is not Sequenced,
            // where one capture centered on the reference frequency covers all carriers.
            double aggregatedBW = _data.SafeGetValue<double>(NameStringLteAdvEvm.LTEAdvAggregatedBW);
            LteAdvAcquisitionMode curAcquisitionMethod = _data.SafeGetValue<LteAdvAcquisitionMode>(NameStringLteAdvEvm.LTEAdvAcquisitionMode);

            IEnumParameterArray cevmSpectrumOrder = _data.SafeGet<IEnumParameterArray>(NameString.SpectrumOrderArray);
            DataDictionary localParamSet = _data.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccID]);
            //Get local UE average parameters
            IBooleanParameter averageEnable = _data.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            // With averaging off the run and average counts collapse to 1, and the same value
            // later feeds acqConfig.RunNumber and the engine's AverageNumber and RunNumber.
            int numberOfAverages = averageEnable.Value ? _data.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages").Value : 1;
            AvgType averageType = (AvgType)(int)(_data.SafeGet<IEnumParameter>(NameStringNewMeas.AvgType).Value);
            AvgMode averageMode = (AvgMode)(int)(_data.SafeGet<IEnumParameter>(NameStringNewMeas.AvgMode).Value);

            // Cached per-carrier containers; they are refilled by the helper only while
            // CacheValidFlags[ccID] is false, otherwise their previous contents are reused.
            BebopParameterDataWrapper bopParamSaved = BebopParamCache[ccID];
            Hashtable nonBopParamSaved = NonBebopParamCache[ccID];

            // Sync code sent to the capture-margin lookup: PSS=1, RS=2, PUCCH=3, SRS=4, PRACH=5;
            // an uplink value not listed keeps the default 1.
            int syncType = 1;
            bool isDownlink = _data.SafeGetValue<LteLinkType>(NameStringLteAdvEvm.LTEDemodLTELinkType) == LteLinkType.Downlink;
            if (isDownlink)
            {
                switch ((LteCevmDlSyncType)localParamSet.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.LTEDlSyncType).Value)
                {
                    case LteCevmDlSyncType.PSS:
                        syncType = 1;
                        break;
                    case LteCevmDlSyncType.RS:
                        syncType = 2;
                        break;
                }
            }
            else
            {
                switch ((LteCevmUlSyncType)localParamSet.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.LTEUlSyncType).Value)
                {
                    case LteCevmUlSyncType.RS:
                        syncType = 2;
                        break;
                    case LteCevmUlSyncType.PUCCH:
                        syncType = 3;
                        break;
                    case LteCevmUlSyncType.SRS:
                        syncType = 4;
                        break;
                    case LteCevmUlSyncType.PRACH:
                        syncType = 5;
                        break;
                    default:
                        break;
                }
            }
            // Only PRACH sync (code 5) selects the alternative margin; every other sync code gets
            // the same margin.
            double captureMargin = MacSetupCommonHelper.GetCaptureMargin(syncType == 5);

            IQAcqConfigWithAtten acqConfig = new IQAcqConfigWithAtten();
            // The margin is added on both sides of the slot capture time, e.g. a base time t with
            // margin m gives t + 2m seconds.
            double slotCaptureTime = MacSetupCommonHelper.LteGetCaptureTime(localParamSet, _isTDD) + 2 * captureMargin;
            double patternSearchMinTime = slotCaptureTime + 0.0005; //Min time (in second) for the Bebop pattern search is one extra slot

            acqConfig.AcquisitionTime = slotCaptureTime;

            // Sequenced mode tunes to each carrier in turn, so the capture uses the carrier's own
            // bandwidth at reference frequency plus its offset; otherwise one wideband capture
            // sits at the reference frequency.
            if (curAcquisitionMethod == LteAdvAcquisitionMode.Sequenced)
            {
                acqConfig.IFBW = localParamSet.SafeGet<IFrequencyParameter>(NameStringLteAdvEvm.InfoBw).Value;
                acqConfig.CenterFrequency = refFreq + CCFrequencyOffsetArray[ccID].Value;
            }
            else
            {
                acqConfig.IFBW = aggregatedBW;
                acqConfig.CenterFrequency = refFreq;
            }
            acqConfig.RunNumber = numberOfAverages;

            // With a real trigger the capture is started one margin earlier so the leading margin
            // precedes the triggered point, e.g. delay 0.001 s and margin 0.0001 s gives 0.0009 s;
            // free-run keeps the delay unchanged.
            double triggerPos = _mac.TriggerDelay;
            if (_mac.TriggerSource != TriggerSource.FreeRun)
            {
                triggerPos -= captureMargin;
            }
            acqConfig.TriggerDelay = triggerPos;

            Hashtable t_LTEParameters = _data.SafeGet<Hashtable>(NameString.PlatformDatabase);
            ILoMapping LOMapping = (ILoMapping)t_LTEParameters[NameString.PlatformDatabase_LOMapping];
            // The phase-noise option of this carrier's parameter set is mapped through the
            // platform LO mapping table and converted to the MAC LO mode enum.
            acqConfig.LOMode = MacEnumConverter.ToMacEnum(LOMapping.Mapping(localParamSet.SafeGet<IIntParameter>(NameString.PlatformDatabase_PhNoiseOpt).Value, AcquisitionTech.SA,
                0, double.NaN, PNOMappingTable.DEFAULT));

            // Fixed: VIRTUAL/ADC gets different setting. No user input
            acqConfig.VideoDecimation = 1;

            // Decimation is pinned to 1 in manual mode so the capture is not further decimated by
            // automatic selection.
            acqConfig.VideoDecimationMode = AutoManual.Manual;

            IEnumParameter preAdjustAttenParam = _data.SafeGet<IEnumParameter>(NameString.PreAdjustAtten);
            bool rangeInDbmTouched = _data.SafeGetValue<bool>(NameString.IsRangeInDbmTouched);
            // Attenuation source, first match wins: manual pre-adjust with a user-touched range
            // uses stored IF gain and attenuators; otherwise autorange results are used, and if
            // there are none, the stored attenuators with IF gain 0.
            if (((PreAdjustAttenMethod)preAdjustAttenParam.Value == PreAdjustAttenMethod.Manual) && rangeInDbmTouched)
            {
                acqConfig.IFGain = _data.SafeGet<IRelativeAmplitudeParameter>(LteAdvEvmNameStrings.IfGainValue).Value;
                if (!_data.SafeGet<IBooleanParameter>(NameString.ElecAttenBypass).Value)
                {
                    acqConfig.ElecAttenuation = _data.SafeGet<IDoubleParameter>(NameString.ElecAtten).Value;
                }
                else
                {
                    acqConfig.ElecAttenuation = 0;
                }
                acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>(NameString.MechAtten).Value;
            }
            else if (curAcquisitionMethod == LteAdvAcquisitionMode.Sequenced)
            {
                acqConfig.IFGain = 0;
				
                // For sequenced mode, if preAdjAtten is switched to Auto, result of autorange will be used.
                // But if using DB IFGain may be sqaushed
                if (_meas._autoRangeValues.Count > 1)
                {
                    // One autorange entry per carrier: take this carrier's pair (Item1 electrical,
                    // Item2 mechanical); with a single entry every carrier shares entry 0.
                    acqConfig.ElecAttenuation = _meas._autoRangeValues[ccID].Item1;
                    acqConfig.MechAttenuation = _meas._autoRangeValues[ccID].Item2;
                }
                else if (_meas._autoRangeValues.Count == 1)
                {
                    acqConfig.ElecAttenuation = _meas._autoRangeValues[0].Item1;
                    acqConfig.MechAttenuation = _meas._autoRangeValues[0].Item2;
                }
                else
                {
                    if (!_data.SafeGet<IBooleanParameter>(NameString.ElecAttenBypass).Value)
                    {
                        acqConfig.ElecAttenuation = _data.SafeGet<IDoubleParameter>(NameString.ElecAtten).Value;
                    }
                    else
                    {
                        acqConfig.ElecAttenuation = 0;
                    }
                    acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>(NameString.MechAtten).Value;
                }
            }
            else
            {
                // In the wideband case all carriers share one capture, so both the single-entry
                // and multi-entry autorange cases read entry 0.
                acqConfig.IFGain = 0;

                if (_meas._autoRangeValues.Count > 1)
                {
                    acqConfig.ElecAttenuation = _meas._autoRangeValues[0].Item1;
                    acqConfig.MechAttenuation = _meas._autoRangeValues[0].Item2;
                }
                else if (_meas._autoRangeValues.Count == 1)
                {
                    acqConfig.ElecAttenuation = _meas._autoRangeValues[0].Item1;
                    acqConfig.MechAttenuation = _meas._autoRangeValues[0].Item2;
                }
                else
                {
                    // With no autorange results the stored attenuator settings are used; a
                    // bypassed electrical attenuator is recorded as 0.
                    if (!_data.SafeGet<IBooleanParameter>(NameString.ElecAttenBypass).Value)
                    {
                        acqConfig.ElecAttenuation = _data.SafeGet<IDoubleParameter>(NameString.ElecAtten).Value;
                    }
                    else
                    {
                        acqConfig.ElecAttenuation = 0;
                    }
                    acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>(NameString.MechAtten).Value;
                }
            }   // else from "if (preAdjustAttenParam.Value == PreAdjustAttenMethod.Manual)"
          
            // IF path automation is chosen without the low-loss option before the hardware setting
            // is resolved.
            acqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false /*no low loss*/); 
            
            // Asks the MAC what the hardware would actually deliver for this request; the actual
            // sampling rate drives the memory check below.
            RealAcqSetting s = _mac.GetRealSetting(acqConfig);

            // Defaults guard a zero sampling rate: the interval stays 1 and the point count
            // computes to 0, so no truncation happens.
            double sampleInterval = 1;
            double nativeCaptureTime = 0;
            double sampleRate = s.ActualSamplingFrequency;
            if (sampleRate != 0)
            {
                sampleInterval = IFBwUtilities.GetSampleInterval(sampleRate);
            }

            // Points needed are time times actual sample rate, e.g. 0.012 s at 30.72e6 samples/s
            // needs 368,640 points.
            double captureTimePoints = acqConfig.AcquisitionTime * sampleRate;

            // When the capture exceeds the IQ point limit, an insufficient-memory error is posted
            // and capture and analysis length are cut to fit.
            if (captureTimePoints > IoUtils.MaxIQPoints)
            {
                _meas.MessageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.INSUFFICIENT_MEMORY,
                    "Memory limit caused Data Acquisition to be truncated");

                //Data acquisition that is truncated by memory limitation could cause FFT or other calc engine error which later caused measurement not completed
                nativeCaptureTime = ((IoUtils.MaxIQPoints) - 2) * sampleInterval;   // Save 1 alignment point, SC FFT0 will give index out of bounds

                // Set the AcquisitionTime to the native capture time rounded to an integer number of slots
                if( nativeCaptureTime >= patternSearchMinTime)
                {
                    // Whole half-millisecond slots that fit beyond the minimum, e.g. native time
                    // 0.0122 s and minimum 0.0105 s give (0.0017/0.0005) = 3, a capture of 0.012 s
                    // and a result length of 4.
                    int numSymbols = (int)((nativeCaptureTime - patternSearchMinTime) / 0.0005);
                    acqConfig.AcquisitionTime = patternSearchMinTime + numSymbols * 0.0005;

                    // Update resultLength parameter to limit analysis to fit within captured data, if needed
                    localParamSet.SafeGet<IIntParameter>(NameString.PlatformDatabase_ResultLength).Value = numSymbols + 1;
                }
                else
                {
                    // Not enough memory available to capture even one slot's worth of data, force slot analysis mode
                    localParamSet.SafeGet<IBooleanParameter>(NameString.PlatformDatabase_LocalTwoFrameAnalysisEnabled).Value = !_isTDD;
                    // Too little memory for even the pattern-search minimum: two-frame analysis is
                    // enabled only for FDD, downlink analyzes per slot, uplink per frame, with a
                    // single result.
                    localParamSet.SafeGet<IEnumParameter>(NameString.PlatformDatabase_AnalysisBoundary).Value =
                        isDownlink ? LteAnalysisBound.Slot : LteAnalysisBound.Frame;
                    localParamSet.SafeGet<IIntParameter>(NameString.PlatformDatabase_ResultLength).Value = 1;

                    acqConfig.AcquisitionTime = nativeCaptureTime;
                }
            }

            // create a new Bebop data dictionary if the cache is invalid, or the parameter has changed in a way that's not in the cache
            if (!CacheValidFlags[ccID])
            {
                // The wrapper gets a new parameter dictionary only when it has none or it is
                // empty; otherwise the helper writes into the existing one.
                if ((bopParamSaved.ParameterData == null) || (bopParamSaved.Count == 0))
                {
                    bopParamSaved.CreateParameterData();
                }

                // All carrier-specific helper inputs are refreshed before Execute because the
                // single helper instance may last have been set up for another carrier.
                m_lteBebopSetupHelper.IsDownlink = (LteLinkType)_data.SafeGet<IEnumParameter>(NameStringLteAdvEvm.LTEDemodLTELinkType).Value == LteLinkType.Downlink;
                m_lteBebopSetupHelper.AcquisitionMethod = _data.SafeGetValue<LteAdvAcquisitionMode>(NameStringLteAdvEvm.LTEAdvAcquisitionMode);
                m_lteBebopSetupHelper.NumCarriers = _data.SafeGet<IIntParameter>(NameStringLteAdvEvm.NumberOfCarriersAtSetup).Value;
                m_lteBebopSetupHelper.IsInvertSpectrum = ((SpectrumOrderType)cevmSpectrumOrder[ccID].Value == SpectrumOrderType.Invert);
                m_lteBebopSetupHelper.IsProtFrameAlignSelected = _mac.TriggerSource == TriggerSource.LTEXCCFSD;
                // Fills this carrier's Bebop parameter dictionary from its local parameter set
                // using the inputs just assigned.
                m_lteBebopSetupHelper.Execute(localParamSet, bopParamSaved);

                // move the sparse vector over to the bebop wrapper
                MoveUserEnabledV(ccID, bopParamSaved);
            }

            // Written on every call, cached or not: a sequenced capture is already tuned to the
            // carrier, so its offset is 0; a wideband capture needs the carrier offset and the
            // center frequency to find the carrier.
            if (curAcquisitionMethod == LteAdvAcquisitionMode.Sequenced)
            {
                bopParamSaved["lteCarrierFreqOffset"] = 0.0;
            }
            else
            {
                bopParamSaved["lteCarrierFreqOffset"] = CCFrequencyOffsetArray[ccID].Value;
                bopParamSaved["lteCarrierFreqCenter"] = refFreq;
            }
            // Reassigned after the memory check, which may have changed AcquisitionTime but not
            // the run count.
            acqConfig.RunNumber = numberOfAverages;

            // Real settings are resolved again from the final, possibly truncated, request and
            // stored in the caches; setting the flag means later calls skip the rebuild and reuse
            // these values while it stays true.
            if (!CacheValidFlags[ccID])
            {
                s = _mac.GetRealSetting(acqConfig);
                bopParamSaved["fofdmSmpFreq"] = s.ActualSamplingFrequency;
                nonBopParamSaved["ActualIFBW"] = s.ActualIFBW;

                CacheValidFlags[ccID] = true;
            }

            outAcqConfig = acqConfig;

            // The engine object per carrier is reused; its parameter references are reassigned
            // each call so it sees the current cache contents.
            outCalcEngine = BebopCalcEngines[ccID];
            outCalcEngine.ParameterData = bopParamSaved.ParameterData; //Definitely need to do this every time to pick up any changes to parameters
            outCalcEngine.NonBebopParameterData = nonBopParamSaved;

            // Output table is created on first use and cleared afterwards so results from a
            // previous run are not read as new ones.
            if (outCalcEngine.CalcEngineOutputData == null)
            {
                Hashtable bopOutData = new Hashtable();
                outCalcEngine.CalcEngineOutputData = bopOutData;
            }
            else
            {
                outCalcEngine.CalcEngineOutputData.Clear();
            }

            outCalcEngine.BopConfiguration = MsrBopConfiguration.BebopNrMsr;
            outCalcEngine.ThreadOutputDataKey = MsrBopConfiguration.BebopNrMsr;
            outCalcEngine.AverageNumber = numberOfAverages;
            outCalcEngine.AverageMode = (int)averageMode;
            outCalcEngine.AverageType = (int)averageType;
            outCalcEngine.RunNumber = numberOfAverages;
            outCalcEngine.TriggerSource = _mac.TriggerSource;
            outCalcEngine.CaptureMargin = captureMargin;
            outCalcEngine.MaxRbIndex = localParamSet.SafeGet<IIntParameter>(NameString.MaxRbIndex).Value;
            outCalcEngine.TimeScaleFactor = localParamSet.SafeGet<IDoubleParameter>(NameString.PlatformDatabase_DLTETimeScaleFactor).Value;
            outCalcEngine.IsMaster = false; // Will be set by AcquisitionManager

            // Allocation state is read fresh on each call from the carrier's parameter set,
            // independent of the cache flag.
            outCalcEngine.IsAllocated = localParamSet.SafeGetValue<bool>(NameStringLteAdvEvm.CarrierAllocated);
            // Trace state is cleared, rebuilt and the auto-to-manual vector copy refreshed for
            // this carrier after the engine is configured; the overrides below just forward to the
            // base class.
            ClearTraceState(ccID);
            UpdateTraceState(ccID);
            UpdateCopyAutoToManualVectorsCached(ccID);
        }

        /// <summary>
        /// Keeps the user-enabled vector out of the Bebop parameter data by moving it, key spelling
        /// as written, into the carrier's non-Bebop cache; if the key is absent nothing changes.
        /// </summary>
        protected override void MoveUserEnabledV(int ccID, BebopParameterDataWrapper wrapper)
        {
            //move the user enabled V from the Bebop wrapper to the nonbebop wrapper in the cache
            if (wrapper.ParameterData.ContainsKey("LocalLteUserEnbaledV"))
            {
                NonBebopParamCache[ccID]["LocalLteUserEnbaledV"] = wrapper["LocalLteUserEnbaledV"];
                wrapper.ParameterData.Remove("LocalLteUserEnbaledV");
            }
        }

        /// <summary>
        /// Returns a fresh table with every output key the calculation thread writes, scalars as
        /// boxed double or int zero and vector outputs as null; the bopConfiguration argument does
        /// not change the contents.
        /// </summary>
        public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
		{
			//Initialize output data that is calculated in the thread		
			Hashtable bopOutData = new Hashtable();

			// Bebop calculation related
			bopOutData.Add("fofdmFreqErr", (double)0);
			bopOutData.Add("fofdmIQOffset", (double)0);
			bopOutData.Add("fofdmIOffset", (double)0);
			bopOutData.Add("fofdmQOffset", (double)0);
			bopOutData.Add("fofdmSyncCorr", (double)0);
			bopOutData.Add("fofdmCPE", (double)0);
			bopOutData.Add("fofdmSymClkErr", (double)0);
			bopOutData.Add("fofdmIQGainImb", (double)0);
			bopOutData.Add("fofdmIQQuadErr", (double)0);
			bopOutData.Add("fofdmIQTimingSkew", (double)0);
			bopOutData.Add("fofdmEVM", (double)0);
			bopOutData.Add("fofdmEVMPk", (double)0);
			// Index and mode outputs are boxed as int, not double, so readers must unbox them with
			// the matching type.
			bopOutData.Add("fofdmEVMPkIdx", (int)0);
			bopOutData.Add("fofdmEVMSubcarPkIdx", (int)0);
			bopOutData.Add("fofdmDataEVM", (double)0);
			bopOutData.Add("fofdmPilotEVM", (double)0);
			bopOutData.Add("lte3gppPxschQpskEVM", (double)0);
			bopOutData.Add("lte3gppPxschQam16EVM", (double)0);
			bopOutData.Add("lte3gppPxschQam64EVM", (double)0);
			bopOutData.Add("lte3gppPxschQam256EVM", (double)0);
			bopOutData.Add("lteDetCpLengthMode", (int)0);
			bopOutData.Add("lteReportedEvmSymTimeAdj", (int)0);
			bopOutData.Add("lteDetCellIdGroup", (int)0);
			bopOutData.Add("lteDetCellId", (int)0);
			bopOutData.Add("lteRSTP", (double)0);
			bopOutData.Add("lteOSTP", (double)0);
			bopOutData.Add("lteRSRP", (double)0);
			bopOutData.Add("lteRSRQ", (double)0);
			bopOutData.Add("lteRSSI", (double)0);
			bopOutData.Add("ltePowerInTimeDomain", (double)0);
			bopOutData.Add("fofdmPreDemodStart", (double)0);
			bopOutData.Add("fofdmMeasIntOut", (int)0);
			// Measureing interval data output
            bopOutData.Add("lteAnalysisStartSlotIdx", (int)0);
            bopOutData.Add("lteDetCellIdSector", (int)0);
			bopOutData.Add("lteDetResLenInSlots", (int)0);
			// Vector results start as null until the calculation fills them.
			bopOutData.Add("lteEqFreqPerSlotV2D", null);
			bopOutData.Add("lteInbandEmissionsPwrPerRBLayer0V", null);
			bopOutData.Add("lteInbandEmissionsTestLimitPerRBLayer0V", null);
			bopOutData.Add("lteChanTypePerRBLayer0V", null);
			bopOutData.Add("lteSpectrumFlatnessTestLimitV", null);
			bopOutData.Add("fofdmEqFreqV", null);
			bopOutData.Add("lteAveragedSpectrumRippleV", null);
			bopOutData.Add("lteAveInbandEmissionsTestLimitPerRBLayer0V", null);
			bopOutData.Add("lteAveInbandEmissionsPwrPerRBLayer0V", null);
			// MIMO outputs
			bopOutData.Add("lteActiveNumPerRBLayer0V", null);

			return bopOutData;
		}

        /// <summary>
        /// Handles a recomputation request by re-running the Bebop helper on cached parameter data
        /// without building a new acquisition configuration.
        /// </summary>
        public override void UpdateCalcEngineLteAdvParameters(RecomputationRequest rr)
        {
            // A carrier number equal to the cross-carrier flag alone names no single carrier, so
            // nothing is updated.
            if (rr.CCNumber == LteAdvActiveCarrier.CrossCC)
            {
                // now we are in LTE_CEVM, UpdateCalcEngineLteAdvParameters() is the first
                // interface to be invoked by outside caller to pass the ccnum info. After
                // here, future use of cc id won't involves cross CC anymore. But if there
                // exists such info in some non-thread-safe functions, you need to modify those code
                return;
            }
            // Cross-carrier is a bit flag combined with the carrier number; XOR clears it only
            // because this branch runs when the bit is set.
            bool cccRecompute = (rr.CCNumber & LteAdvActiveCarrier.CrossCC) > 0;
            if(cccRecompute)
            {
                // we made use of the crossCC bit to pass info to here, but after here,
                // nobody needs to know the cross CC bit
                rr.CCNumber = rr.CCNumber ^ LteAdvActiveCarrier.CrossCC;
            }

            // The carrier index is clamped to MAX_COMPONENT_CARRIER-1 so an out-of-range index
            // maps to the last carrier instead of overrunning the per-carrier arrays.
            int ccID = rr.CCIndex; // get the cc index
            if(ccID > LteAdvEvmMeasurement.MAX_COMPONENT_CARRIER-1) ccID = LteAdvEvmMeasurement.MAX_COMPONENT_CARRIER-1;

            IEnumParameterArray cevmSpectrumOrder = _data.SafeGet<IEnumParameterArray>(NameString.SpectrumOrderArray);
            // get the local parameter dictionary from the global one
            DataDictionary localParamSet = _data.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccID]);
            // Per-carrier measure switches; in the wideband branch a carrier is refreshed only if
            // switched on and below the setup carrier count.
            IBooleanParameterArray measCarrierArray = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            int numComponentCarriers = _data.SafeGet<IIntParameter>(NameStringLteAdvEvm.NumberOfCarriersAtSetup).Value;
            LteAdvAcquisitionMode curAcquisitionMethod = _data.SafeGetValue<LteAdvAcquisitionMode>(NameStringLteAdvEvm.LTEAdvAcquisitionMode);

            #region run no retune algorithm here
            BebopParameterDataWrapper bopParamSaved = null;
            // Sequenced mode refreshes only the requested carrier; the other mode refreshes every
            // measured carrier because they share one capture. Neither path checks or sets
            // CacheValidFlags, so Execute always runs here.
            if (curAcquisitionMethod == LteAdvAcquisitionMode.Sequenced)
            {
                bopParamSaved = BebopParamCache[ccID];
                if ((bopParamSaved.ParameterData == null) || (bopParamSaved.Count == 0))
                {
                    bopParamSaved.CreateParameterData();
                }
                // Non-allocated symbol inclusion is converted from the carrier's include setting
                // and set here before Execute.
                m_lteBebopSetupHelper.NonAllocSymInclude = LteBebopSetupHelper.ConvLteIncludeToBool(localParamSet, NameString.PlatformDatabase_NonAllocInclude);
                m_lteBebopSetupHelper.IsDownlink = (LteLinkType)_data.SafeGet<IEnumParameter>(NameStringLteAdvEvm.LTEDemodLTELinkType).Value == LteLinkType.Downlink;
                m_lteBebopSetupHelper.IsInvertSpectrum = ((SpectrumOrderType)cevmSpectrumOrder[ccID].Value == SpectrumOrderType.Invert);
                m_lteBebopSetupHelper.IsProtFrameAlignSelected = _mac.TriggerSource == TriggerSource.LTEXCCFSD;
                m_lteBebopSetupHelper.AcquisitionMethod = LteAdvAcquisitionMode.Sequenced;
                m_lteBebopSetupHelper.Execute(localParamSet, bopParamSaved);
                MoveUserEnabledV(ccID, bopParamSaved);

                BebopCalcEngineLteAdv calcEngine = BebopCalcEngines[ccID];
                // IsAllocated is not refreshed on this path; the wideband loop below does refresh
                // it per carrier.
                calcEngine.ParameterData = bopParamSaved.ParameterData; //Definitely need to do this every time to pick up any changes to parameters
            }
            else
            {
                for (int numCC = 0; numCC < LteAdvEvmMeasurement.MAX_COMPONENT_CARRIER; numCC++)
                {
                    if (measCarrierArray[numCC].Value && (numCC < numComponentCarriers))
                    {
                        bopParamSaved = BebopParamCache[numCC];
                        // The local parameter set is re-read for each carrier in the loop,
                        // replacing the one fetched for the requested index above.
                        localParamSet = _data.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[numCC]);
                        if ((bopParamSaved.ParameterData == null) || (bopParamSaved.Count == 0))
                        {
                            bopParamSaved.CreateParameterData();
                        }
                        m_lteBebopSetupHelper.NonAllocSymInclude = LteBebopSetupHelper.ConvLteIncludeToBool(localParamSet, NameString.PlatformDatabase_NonAllocInclude);
                        m_lteBebopSetupHelper.IsDownlink = (LteLinkType)_data.SafeGet<IEnumParameter>(NameStringLteAdvEvm.LTEDemodLTELinkType).Value == LteLinkType.Downlink;
                        m_lteBebopSetupHelper.IsInvertSpectrum = ((SpectrumOrderType)cevmSpectrumOrder[numCC].Value == SpectrumOrderType.Invert);
                        m_lteBebopSetupHelper.IsProtFrameAlignSelected = _mac.TriggerSource == TriggerSource.LTEXCCFSD;
                        // The helper is set to Synchronous here regardless of the exact
                        // non-sequenced mode that was read.
                        m_lteBebopSetupHelper.AcquisitionMethod = LteAdvAcquisitionMode.Synchronous;
                        m_lteBebopSetupHelper.Execute(localParamSet, bopParamSaved);
                        MoveUserEnabledV(numCC, bopParamSaved);

                        BebopCalcEngineLteAdv calcEngine = BebopCalcEngines[numCC];
                        calcEngine.ParameterData = bopParamSaved.ParameterData; //Definitely need to do this every time to pick up any changes to parameters
                        
                        // Allocation state is copied to each refreshed carrier's engine.
                        calcEngine.IsAllocated = localParamSet.SafeGetValue<bool>(NameStringLteAdvEvm.CarrierAllocated);
                    }
                }
            }
            #endregion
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
