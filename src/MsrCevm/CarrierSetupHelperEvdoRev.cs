/*
 * Builds the acquisition setup and the EV-DO reverse-link calc engine for one carrier of a
 * multi-carrier measurement. GetSettings reads the carrier's frequency offset and format selection
 * from the shared data dictionary, then picks the matching per-format parameter dictionary. From
 * it, it fills an IQAcqConfig with center frequency, acquisition time, IF gain, dither, trigger
 * delay and LO mode. It rebuilds the cached parameter data for that format only while the base
 * class flags it invalid, doing so through CreateEvdoHashtable. It then creates a
 * BebopCalcEngineEvdoRev with a default-filled output table and copies the remaining settings onto
 * it with SetEvdoCalcEngineParams. CreateBebopOutputData builds a per-slot result table whose slot
 * count matches the TotalNumSlots given to the engine.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.EvdoEnums;
using BriroDor.Measurements.Msr;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utils;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.MsrCevm
{
	/// <summary>
	/// Class for configuring carrier to measure in Evdo Rev mode.
	/// </summary>
	internal class CarrierSetupHelperEvdoRev : CarrierSetupHelperBase
	{
		//default values
		private const double SAMPLE_FREQUENCY = 1.5e6;
		/// <summary>
		/// Used both as the calc engine's TotalNumSlots and as the number of per-slot tables in
		/// CreateBebopOutputData, so the two stay in step through this one constant.
		/// </summary>
		private const int TOTAL_NUM_SLOTS = 2;

		///<summary>
		/// Constructor
		///</summary>
		public CarrierSetupHelperEvdoRev(IDataDictionary data, MsrCevmMac mac) :
			base(data, mac, MsrBopConfiguration.EvdoRevAnalysis)
		{
		}

		/// <summary>
		/// calculate settings for acquisition and calcEngine and write them to passed members.
		/// </summary>
		public override void
			GetSettings(int carrierIndex, out AcqConfigBase acqConfig,
						out CalcEngineBase calcEngine)
		{
			Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

            // obtain Frequency Offset
            IFrequencyParameterArray carrierFreqOffsetArry = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");

            //carrier format acquisition With BCCH
            IEnumParameterArray carrierFormatParmSets 
                = _data.SafeGet<IEnumParameterArray>("EvdoFormatParamSet");
		    // The integer value of this carrier's format enum indexes both the EvdoParamSet key
		    // list and the ParameterDataCache / ParameterDataInvalidFlags arrays, so carriers
		    // sharing a format share one cached parameter set.
		    var evdoFormat = (MsrFormatParamSet)((IDataObject)carrierFormatParmSets[carrierIndex]).Value;
            int dataSetIdx =(int) evdoFormat;
            DataDictionary evdoDataDictionary =
                _data[MsrKeyStrings.EvdoParamSet[dataSetIdx]] as DataDictionary;

			double centerFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;

			// Acquisition setup
			IQAcqConfig iqAcqConfig = new IQAcqConfig();
			// Center frequency is the common reference plus this carrier's own offset, e.g. 1.0
			// GHz + 1.25 MHz gives 1.00125 GHz.
			iqAcqConfig.CenterFrequency = centerFreq + carrierFreqOffsetArry[carrierIndex].Value;
			iqAcqConfig.AcquisitionTime = GetAcquisitionTime(evdoDataDictionary);
			iqAcqConfig.IFBW = SAMPLE_FREQUENCY;

		    // The same count becomes the acquisition RunNumber and both AverageNumber and
		    // RunNumber of the calc engine.
		    int avgNum = GetAverageNumber("EvdoAverageState", "EvdoAverageNumber");
			iqAcqConfig.RunNumber = avgNum;

			double ifGain = DetermineIFGain(evdoDataDictionary, iqAcqConfig.CenterFrequency, iqAcqConfig.IFBW);
			iqAcqConfig.IFGain = ifGain;
			// Dither stays on unless the input is not Baseband and the per-format IF gain boolean
			// is true; e.g. an RF input with IF gain on gives AdcDither.Off.
			bool ifGainState = true;
            SignalInput input = (SignalInput)((IDataObject)IoUtils.InputPort).Value;
            if (input != SignalInput.Baseband &&
				evdoDataDictionary.SafeGet<IBooleanParameter>(IFGainKeyName).Value)
			{
				ifGainState = false;
			}
			iqAcqConfig.AdcDither = ifGainState ? PhysicsEnums.AdcDither.On : PhysicsEnums.AdcDither.Off;
			// Decimation, IF type and sample-rate choices feed _mac.GetSamplingFrequency below,
			// but the stored "samplingFrequency" only refreshes when the parameter data is
			// rebuilt.
			iqAcqConfig.VideoDecimation = 2;
			iqAcqConfig.VideoDecimationMode = PhysicsEnums.AutoManual.Manual;
			iqAcqConfig.IFTypeAuto = MiscEnums.IFAutomationType.Manual;
			iqAcqConfig.ArbitrarySampleRate = false;
			double triggerDelay = _mac.TriggerDelay;
			// When a trigger source other than Free is set, 50 µs is taken off the delay, e.g. 1
			// ms becomes 0.95 ms; free run keeps the delay unchanged.
			if (_mac.TriggerSource != global::BriroDor.Types.TriggerSource.Free)
			{
				triggerDelay -= (50.0 / 1000000.0); // 50us offset
			}
			iqAcqConfig.TriggerDelay = triggerDelay;
			// Get LO mapping: PNO
            ILoMapping mapping = (ILoMapping)platformDatabase["LOMapping"];
			// The LO mode comes from the platform LO mapping, keyed by the per-format "Phase Noise
			// Opt" integer and the Evdo technology with the standard table, and is then converted
			// to the MAC enum.
			iqAcqConfig.LOMode = MacEnumConverter.ToMacEnum(mapping.Mapping(
				((IParameter<int>)evdoDataDictionary.SafeGet<IIntParameter>("Phase Noise Opt")).Value,
				AcquisitionTech.Evdo,
                0.0, double.NaN, PNOMappingTable.Standard));
			
			// Get Parameter Data from cache.
		    BebopParameterDataWrapper parameterData = ParameterDataCache[dataSetIdx];
			// parameter is invalid, need to create one
			if (ParameterDataInvalidFlags[dataSetIdx])
			{
				// Do it if it is first time. But not every time.
				if (parameterData.ParameterData == null || parameterData.Count == 0)
				{
					// The parameter data object is created only when it is missing or empty;
					// otherwise CreateEvdoHashtable overwrites its existing entries in place.
					parameterData.CreateParameterData();
				}
				CreateEvdoHashtable(evdoDataDictionary, parameterData);
				parameterData["samplingFrequency"] = _mac.GetSamplingFrequency(iqAcqConfig);

				// The flag is cleared only after the table and sampling frequency are written, so
				// later calls reuse the cache until the base class marks it invalid again.
				ParameterDataInvalidFlags[dataSetIdx] = false;
			}

			// Output table preseeded with zero, false, "---" or NaN defaults; Hashtable.Add throws
			// on a duplicate key, so each key may appear only once here.
			Hashtable calcEngineInput = new Hashtable();
			calcEngineInput.Add("RmsEvm", 0.0);
			calcEngineInput.Add("PkEvm", 0.0);
			calcEngineInput.Add("MagErr", 0.0);
			calcEngineInput.Add("PhaseErr", 0.0);
			calcEngineInput.Add("IqOffset", 0.0);
			calcEngineInput.Add("FreqErr", 0.0);
			calcEngineInput.Add("Rho", 0.0);
			calcEngineInput.Add("PeakCde", 0.0);
			calcEngineInput.Add("PeakCdeCodeIndexIq", 0);
			calcEngineInput.Add("NumOfActiveChs", 0.0);
			calcEngineInput.Add("TimeOffset", 0.0);
			calcEngineInput.Add("MaxInactiveChannelCDP", 0.0);
			calcEngineInput.Add("NumeratorRRI", 0.0);
			calcEngineInput.Add("DenominatorRRI", 0.0);
			calcEngineInput.Add("RRIRelativePower", 0.0);
			calcEngineInput.Add("NumeratorPilot", 0.0);
			calcEngineInput.Add("DenominatorPilot", 0.0);
			calcEngineInput.Add("NumeratorRRIPilot", 0.0);
			calcEngineInput.Add("DenominatorRRIPilot", 0.0);
			calcEngineInput.Add("NumeratorDRC", 0.0);
			calcEngineInput.Add("DenominatorDRC", 0.0);
			calcEngineInput.Add("DRCRelativePower", 0.0);
			calcEngineInput.Add("NumeratorACK", 0.0);
			calcEngineInput.Add("DenominatorACK", 0.0);
			calcEngineInput.Add("ACKRelativePower", 0.0);
			calcEngineInput.Add("NumeratorDSC", 0.0);
			calcEngineInput.Add("DenominatorDSC", 0.0);
			calcEngineInput.Add("DSCRelativePower", 0.0);
			calcEngineInput.Add("NumeratorData", 0.0);
			calcEngineInput.Add("DenominatorData", 0.0);
			calcEngineInput.Add("DataRelativePower", 0.0);
			calcEngineInput.Add("NumeratorAuxPilot", 0.0);
			calcEngineInput.Add("DenominatorAuxPilot", 0.0);
			calcEngineInput.Add("AuxPilotRelativePower", 0.0);
			calcEngineInput.Add("FirstSlotNumber", 0);
			calcEngineInput.Add("TotalPower", 0.0);
			calcEngineInput.Add("TmpW42IActive", false);
			calcEngineInput.Add("TmpW42QActive", false);
			calcEngineInput.Add("TmpW21IQActive", false);
			calcEngineInput.Add("TmpDataInfoStr", "---");
			calcEngineInput.Add("TmpDataChannelPowerCalcValid", false);
			calcEngineInput.Add("Dummy", double.NaN);

			BebopCalcEngineEvdoRev evdoCalcEngine = new BebopCalcEngineEvdoRev();
			evdoCalcEngine.ParameterData = parameterData.ParameterData;
			evdoCalcEngine.CalcEngineOutputData = calcEngineInput;
			evdoCalcEngine.BopConfiguration = MsrBopConfiguration.EvdoRevAnalysis;
			evdoCalcEngine.ThreadOutputDataKey = MsrBopConfiguration.EvdoRevAnalysis;
			evdoCalcEngine.AverageNumber = avgNum;
			evdoCalcEngine.RunNumber = avgNum;
			evdoCalcEngine.TriggerSource = _mac.TriggerSource;

			// Called after the base properties are set; it adds the per-format channel and code
			// settings.
			SetEvdoCalcEngineParams(evdoCalcEngine, evdoDataDictionary);

			acqConfig = iqAcqConfig;
			calcEngine = evdoCalcEngine;
		}

		/// <summary>
		/// Name of BooleanParameter for IF Gain
		/// </summary>
		protected override string IFGainKeyName
		{
			// Also read directly in GetSettings to decide ADC dither.
			get { return "RLRhoCdma1xev_Meas_IFGain"; }
		}

		/// <summary>
		/// Name of BooleanParameter for IF Gain auto
		/// </summary>
		protected override string IFGainAutoKeyName
		{
			get { return "RLRhoCdma1xev_Meas_IFGainAuto"; }
		}

		/// <summary>
		/// Writes the analysis settings into the cached parameter table using the indexer, which
		/// replaces existing keys instead of throwing on repeat rebuilds.
		/// </summary>
		private void CreateEvdoHashtable(IDataDictionary data, IDictionary table)
		{
			PhysicalLayerSubType subType =
				(PhysicalLayerSubType)((IDataObject)data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Physical Layer SubType")).Value;
			IFrequencyParameter chipRate = data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Chip Rate");
			table["signalChipRate"] = (float)chipRate.Value;

			// Max code level
			table["codeLevelForPkCDE"] = GetMaxCodeLevel(subType);

			bool spectrumState = true;
            // Read from the outer _data, not from the per-format argument; spectralInversion is
            // stored true for any setting except Invert, which stores false.
            if ((SpectrumOrderType)((IDataObject)_data.SafeGet<IEnumParameter>("Spectrum")).Value == SpectrumOrderType.Invert)
			{
				spectrumState = false;
			}
			table["spectralInversion"] = spectrumState;

			// Analysis Mode & desire slot number
			int analysisMode = 0;
			int desiredSlotIndex = 0;
			// With sync start slot enabled, analysisMode is 1 and the chosen slot index is passed;
			// otherwise both stay 0.
			if (data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Sync Start Slt State").Value)
			{
				analysisMode = 1;
				desiredSlotIndex = data.SafeGet<IIntParameter>("RLRhoCdma1xev_Meas_Sync Start Slt").Value;
			}
			table["analysisMode"] = analysisMode;
			table["desiredSlotIndex"] = desiredSlotIndex;

			table["useMultiChannelEstimator"] = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Multi Channel Estimator").Value;

			// Timing estimation
			bool multiChannelTC = false;
            // Multi-channel timing compensation is enabled only for the Channel timing estimation
            // choice.
            if ((TimingEstimation)((IDataObject)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Timing Estimation")).Value == TimingEstimation.Channel)
			{
				multiChannelTC = true;
			}
			table["enableMultiChannelTimingCompensation"] = multiChannelTC;

			// Frequency Tolerance Range
			bool doPreFreqEstFlag = false;
			int syncCfg = 1;
			// Narrow gives no pre-estimate with syncConfig 2, Normal gives no pre-estimate with 1,
			// and Wide gives a pre-estimate with 1; any other value keeps the false/1 defaults,
			// same as Normal.
			switch ((FreqErrorTolRange)((IDataObject)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range")).Value)
			{
				case FreqErrorTolRange.Narrow:
					doPreFreqEstFlag = false;
					syncCfg = 2;
					break;
				case FreqErrorTolRange.Normal:
					doPreFreqEstFlag = false;
					syncCfg = 1;
					break;
				case FreqErrorTolRange.Wide:
					doPreFreqEstFlag = true;
					syncCfg = 1;
					break;
			}
			table["doPreFrequencyEstimationFlag"] = doPreFreqEstFlag;
			table["syncConfig"] = syncCfg;

			// Sync mode Selection
			int syncMode = 0;
			// Sync mode 4 is chosen only for subtypes other than SubType01 whose sync type is
			// AuxPilot; SubType01 always gets 0.
			if ((subType != PhysicalLayerSubType.SubType01) &&
                (SyncType)((IDataObject)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type")).Value == SyncType.AuxPilot)
			{
				syncMode = 4;
			}
			table["syncModeSelection"] = syncMode;

			table["evmIncludingIQOffset"] = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_EVM Result I/Q Offset").Value;

			IDoubleParameter filterAlpha = data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Filter Alpha");
			table["alpha"] = (float)filterAlpha.Value;

			// A one-element array, left false.
			table["stateCodeWordBitV"] = new bool[1];
		}

		/// <summary>
		/// Copies the per-format channel, code-level, threshold and long-code-mask settings onto
		/// the calc engine.
		/// </summary>
		private void SetEvdoCalcEngineParams(BebopCalcEngineEvdoRev calcEngine, IDataDictionary data)
		{
			// Enum read from the dictionary, cast through AvgSlots to its integer value.
			calcEngine.AvgSlots = (int)(AvgSlots)((IDataObject)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots")).Value;

			PhysicalLayerSubType subType =
				(PhysicalLayerSubType)((IDataObject)data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Physical Layer SubType")).Value;
			int evdoUpSubtype = 0;
			// SubType01 maps to 0, SubType2 to 2 and SubType3 to 3; any other value leaves 0.
			switch (subType)
			{
				case PhysicalLayerSubType.SubType01:
					evdoUpSubtype = 0;
					break;
				case PhysicalLayerSubType.SubType2:
					evdoUpSubtype = 2;
					break;
				case PhysicalLayerSubType.SubType3:
					evdoUpSubtype = 3;
					break;
			}

			calcEngine.EvdoUpSubtype = evdoUpSubtype;
			calcEngine.MaximumCodeLevel = GetMaxCodeLevel(subType);
			calcEngine.MinimumCodeLevel = GetMinCodeLevel(subType);
			// The double masks are truncated to long before being packed into the 84-entry bit
			// vector.
			calcEngine.EVDOUpLongCodeMaskBV = GetLongCodeMaskBV((long)data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_I Long Code Mask").Value,
				(long)data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Q Long Code Mask").Value);
            calcEngine.ActiveCodeChan = (int)(ActiveCodeChan)((IDataObject)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan")).Value;
			calcEngine.ActiveIDThresholdSettingMode = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Active Set Th State").Value;
			calcEngine.ActiveIDPowerThresholdInDB = (float)data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active Set Th").Value;
			calcEngine.TotalNumSlots = TOTAL_NUM_SLOTS;
			calcEngine.PilotRRIChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Pilot/RRI Chan").Value;
			calcEngine.DRCChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_DRC Chan").Value;
			calcEngine.ACKChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_ACK Chan").Value;
			calcEngine.DataChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Data Chan").Value;
			calcEngine.RRIChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_RRI Chan").Value;

			calcEngine.ACKDSCChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_ACK/DSC Chan").Value;
			calcEngine.AuxPilotChan = data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Aux-Pilot Chan").Value;

            // Stored as the raw integer value of the enum.
            calcEngine.DataChanST23 = (int)((IDataObject)data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3")).Value;
		}

		///<summary>
		/// Create output table for bebop.
		///</summary>
		public override Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration)
		{
			Hashtable outputData = new Hashtable();
			// Create table for CalcEngine.OutputDataCde
			Hashtable[] outputDataCdeList = new Hashtable[TOTAL_NUM_SLOTS];
			for (int i = 0; i < outputDataCdeList.Length; i++)
			{
				outputDataCdeList[i] = new Hashtable();
				outputDataCdeList[i].Add("globalRmsEVM", 0.0);
				outputDataCdeList[i].Add("globalPeakEVM", 0.0);
				outputDataCdeList[i].Add("globalRmsMagnitudeError", 0.0);
				outputDataCdeList[i].Add("globalRmsPhaseError", 0.0);
				outputDataCdeList[i].Add("globalIQOffset", 0.0);
				outputDataCdeList[i].Add("globalRmsFrequencyError", 0.0);
				outputDataCdeList[i].Add("globalRho", 0.0);
				outputDataCdeList[i].Add("peakCdeCodeIndex", 0);
				outputDataCdeList[i].Add("peakCdeCodeLevel", 0);
				outputDataCdeList[i].Add("peakCdeIQPart", 0);
				outputDataCdeList[i].Add("peakCdeValue", 0.0f);
				outputDataCdeList[i].Add("numActiveChannels", 0);
				outputDataCdeList[i].Add("timeOffset", 0.0);
				outputDataCdeList[i].Add("totalPowerInThisSlotInDBm", 0.0f);
				outputDataCdeList[i].Add("firstPcgIndex", 0);
			}
			outputData.Add("OutputDataCde", outputDataCdeList);
			// Create table for CalcEngine.OutputDataCau
			Hashtable outputDataCau = new Hashtable();
			outputData.Add("OutputDataCau", outputDataCau);
			return outputData;
		}

		/// <summary>
		/// Returns minimun Acquisition Time for the given Physical layer subtype
		/// </summary>
		/// <param name="data">IDataParam</param>
		/// <returns>Acquisition Time</returns>
		private double GetAcquisitionTime(IDataDictionary data)
		{
			// Acquisition time	
			double acquisitionTime = 1.0 / 60.0;			
            // Base time is 1/60 s (about 16.667 ms); sync start slot adds 80/3000 s (about 26.667
            // ms), so with it enabled the total is about 43.383 ms and without it about 16.717 ms
            // after the 50 µs below.
            if (data.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Sync Start Slt State").Value) 
			{
				acquisitionTime += 80.0 / 3000.0;
			}
			// additional offset always applied so that the DSP can complete its processing
			acquisitionTime += 50e-6;
			return acquisitionTime;
		}

		private int GetMaxCodeLevel(PhysicalLayerSubType subtype)
		{
			// The default label shares the SubType2/SubType3 branch, so any subtype other than
			// SubType01 gets 5, while SubType01 gets 4.
			switch (subtype)
			{
				case PhysicalLayerSubType.SubType01:
					return 4;
				default:
				case PhysicalLayerSubType.SubType2:
				case PhysicalLayerSubType.SubType3:
					return 5;
			}
		}

		private int GetMinCodeLevel(PhysicalLayerSubType subtype)
		{
			// As with the maximum, any subtype other than SubType01 falls to the shared branch and
			// gets 1; SubType01 gets 2.
			switch (subtype)
			{
				case PhysicalLayerSubType.SubType01:
					return 2;
				default:
				case PhysicalLayerSubType.SubType2:
				case PhysicalLayerSubType.SubType3:
					return 1;
			}
		}

		private bool[] GetLongCodeMaskBV(long mshI, long mshQ)
		{
			// The mask starts at bit 41 and moves down one bit per pass over 42 passes, so bits
			// above 41 are ignored.
			long mask = (long)0x1 << 41;
			bool[] longCodeMaskBV = new bool[84];
			int idx = 0;

			for (int i = 0; i < 42; i++)
			{
				bool stateI = false;
				if ((mshI & mask) != 0)
				{
					stateI = true;
				}
				longCodeMaskBV[idx++] = stateI;

				bool stateQ = false;
				if ((mshQ & mask) != 0)
				{
					stateQ = true;
				}
				longCodeMaskBV[idx++] = stateQ;

				mask >>= 1;
			}
			return longCodeMaskBV;
		}		
	}
}
