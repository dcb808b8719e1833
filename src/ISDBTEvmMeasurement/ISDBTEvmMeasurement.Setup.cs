/*
 * Sets up an ISDB-T EVM measurement and collects its results. It binds the averaging parameters to
 * SCPI commands and builds the MAC measurement object, its IQ acquisition handler, an optional
 * auto-attenuator and a setup assistant. It also registers the serializers for results, channel
 * plan, capture buffer and TMM settings. On each setup, OnSetup resets per-run buffers and flags
 * and may run auto-attenuation. It then pushes trigger and other parameters to the MAC, runs the
 * setup assistant, and finally calls the MAC's own Setup. OnSetup relies on m_macMeas,
 * m_setupAssistant and m_AutoAtten, which are created in ConstructRelationWithMac.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GpsaTypes ;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Agilent.SAPhysics;
using Keysight.NativeMemory.Arrays;
using BriroDor.Serialize;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
	///<summary>
	/// Handler Class for the ISDBT Evm Measurement.
	/// 
	/// Each measurement supplies its own version of IMeasurementHandler which serves two primary functions:
	/// <ol> 
	/// <li>Describes the measurement -- i.e. what operations is composed of, what results to publish, and other settings.</li>
	/// <li>Serves as a factory class for all the different types of objects that comprise the measurement.</li>
	/// </ol>
	///
	/// </summary>
	public partial class ISDBTEvmMeasurement: MeasurementBase, IIQCaptureMeasurement
	{
		/// <summary>
		/// Measurement Dependent Function:
		/// 
		/// Collects the scalar results of this measurement from the data dictionary into a single list.
		/// </summary>
		public SAListValue<double> UpdateScalarResults()
		{

			// Each key must name a parameter of the requested type in the data dictionary, because
			// every value is read below with no null check.
			IDoubleParameter evm = DataDictionary.SafeGet<IDoubleParameter>("EVM");
			IDoubleParameter evmpk = DataDictionary.SafeGet<IDoubleParameter>("EVMpk");
			IIntParameter evmpkpos = DataDictionary.SafeGet<IIntParameter>("EVMpkPos");
			IDoubleParameter mer = DataDictionary.SafeGet<IDoubleParameter>("MER");
			IDoubleParameter merpk = DataDictionary.SafeGet<IDoubleParameter>("MERpk");
			IIntParameter merpkpos = DataDictionary.SafeGet<IIntParameter>("MERpkPos");
			IDoubleParameter magerms = DataDictionary.SafeGet<IDoubleParameter>("MagErms");
			IDoubleParameter magepk = DataDictionary.SafeGet<IDoubleParameter>("MagEpk");
			IIntParameter magepkpos = DataDictionary.SafeGet<IIntParameter>("MagEpkPos");
			IDoubleParameter perms = DataDictionary.SafeGet<IDoubleParameter>("PErms");
			IDoubleParameter pepk = DataDictionary.SafeGet<IDoubleParameter>("PEpk");
			IIntParameter pepkpos = DataDictionary.SafeGet<IIntParameter>("PEpkPos");
			IDoubleParameter frqerr = DataDictionary.SafeGet<IDoubleParameter>("FrequencyError");
			IDoubleParameter clkerr = DataDictionary.SafeGet<IDoubleParameter>("ClockError");
			IDoubleParameter evmvsdata = DataDictionary.SafeGet<IDoubleParameter>("EVMvsData");
			IDoubleParameter evmvspilot = DataDictionary.SafeGet<IDoubleParameter>("EVMvsPilot");
			IDoubleParameter evmvstmcc = DataDictionary.SafeGet<IDoubleParameter>("EVMvsTMCC");
			IDoubleParameter evmvsac1 = DataDictionary.SafeGet<IDoubleParameter>("EVMvsAC1");
			IDoubleParameter evmvsac2 = DataDictionary.SafeGet<IDoubleParameter>("EVMvsAC2");
			IDoubleParameter mervsdata = DataDictionary.SafeGet<IDoubleParameter>("MERvsData");
			IDoubleParameter mervspilot = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilot");
			IDoubleParameter mervstmcc = DataDictionary.SafeGet<IDoubleParameter>("MERvsTMCC");
			IDoubleParameter mervsac1 = DataDictionary.SafeGet<IDoubleParameter>("MERvsAC1");
			IDoubleParameter mervsac2 = DataDictionary.SafeGet<IDoubleParameter>("MERvsAC2");
			// The residual amplitude extremes come as a value/position pair, each fetched
			// separately: a double sub-carrier figure and an integer position.
			IDoubleParameter respavsfreqmaxsubcf = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
			IIntParameter respavsfreqmaxpos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
			IDoubleParameter respavsfreqminsubcf = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
			IIntParameter respavsfreqminpos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");
			IDoubleParameter qe = DataDictionary.SafeGet<IDoubleParameter>("QE");
			IDoubleParameter aidb = DataDictionary.SafeGet<IDoubleParameter>("AIdB");
			IDoubleParameter chanPwr = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");

			// The array order, not the fetch order, fixes each result's index in the returned
			// list. QE and AIdB follow frequency error (index 12), and channel power and clock
			// error come last (indexes 29 and 30), giving 31 values. The integer peak positions
			// are widened to double here.
			double[] results = {
				evm.Value, evmpk.Value, evmpkpos.Value, mer.Value, merpk.Value, merpkpos.Value,
				magerms.Value, magepk.Value, magepkpos.Value, perms.Value, pepk.Value, pepkpos.Value,
				frqerr.Value, qe.Value, aidb.Value, respavsfreqmaxsubcf .Value, respavsfreqmaxpos.Value,
				respavsfreqminsubcf.Value, respavsfreqminpos.Value, evmvsdata.Value, evmvspilot.Value,
				evmvstmcc.Value, evmvsac1.Value,
				evmvsac2.Value,
				mervsdata.Value, mervspilot.Value,
				mervstmcc.Value, mervsac1.Value, mervsac2.Value,chanPwr.Value,clkerr.Value
			};
			return new SAListValue<double>(results);
		}
		/// <summary>
		/// Binds the average mode, state and count to their SCPI command and query strings; mode
		/// defaults to Repeat and state to off. The average counter, set-point count and set-point
		/// counter get save/recall types but null SCPI strings, so no command text is attached to
		/// them here.
		/// </summary>
		private void InitializeComponent()
		{

            _averageMode.SaveRecallType = SaveRecallType.Int;
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");

            _averageState.SaveRecallType = SaveRecallType.Int;
            _averageState.DefaultValue = false;
            _averageState.Value = false;
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");

            _averageNumber.SaveRecallType = SaveRecallType.Int;
            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");

            _averageCounter.SaveRecallType = SaveRecallType.Integer_machine_dependent;
            this.ScpiExtender.SetScpiCommand(_averageCounter, null);
            this.ScpiExtender.SetScpiQuery(_averageCounter, null);

            _numSetPoints.SaveRecallType = SaveRecallType.Int;
            this.ScpiExtender.SetScpiCommand(_numSetPoints, null);
            this.ScpiExtender.SetScpiQuery(_numSetPoints, null);

            _setPointCounter.SaveRecallType = SaveRecallType.Integer_machine_dependent;
            this.ScpiExtender.SetScpiCommand(_setPointCounter, null);
            this.ScpiExtender.SetScpiQuery(_setPointCounter, null);
		}
		/// <summary>
		/// Measurement Dependent Function:
		/// 
		/// Relates the analysis measurement with its corresponding MAC objects.
		/// </summary>
		/// <param name="appName">The application name.</param>
		public void ConstructRelationWithMac(string appName)
		{
			// One factory instance creates both the mediator measurement and the synchronized IQ
			// acquisition engine for the given application name.
			MacFactory factory = MacMetaFactory.Create();
			IPhysicsRequestFactories physics = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			
			// This step is to create a MAC mediator object which is responsible for managing multiple MACs in one measurement
			m_macMeas = (ISDBTEvmMac)factory.CreateMeasurement("BriroDor.MAC.ISDBTEvmMac", appName, "MeasScience");
			// Results produced by the mediator are reported to this measurement's array manager
			// observer, and OnMacCompleted runs when the MAC raises Completed.
			m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
			m_macMeas.Completed += OnMacCompleted;
			// The sync engine can come back null, so the observer hookup below and CreateAutoAtten
			// both test it before use.
			m_CommonIqAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience",physics.HostName);
			if (m_CommonIqAcq != null)
			{
				m_CommonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
				}
			// Must follow the sync engine creation, because the attenuator is built on
			// m_CommonIqAcq and is left null without it.
			m_AutoAtten = CreateAutoAtten();
			// A second IQAcqHandler, separate from m_CommonIqAcq, is created here and handed to
			// the mediator in Initialize; it gets the same observer.
			IMac mac = new BriroDor.MAC.IQAcqHandler(physics.HostName );
			((IQAcqHandler)mac).AddParentArrayManagerObserver(this.ArrayManagerObserver);
			// The server is assigned before Initialize so it is in place when the mediator is
			// initialized with its handler.
			m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			m_macMeas.Initialize(mac);

			// The assistant wraps this measurement and the mediator; OnSetup calls Run on it after
			// parameters reach the MAC.
			m_setupAssistant = new SetupAssistant (this, m_macMeas);

			m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			// Amplitude correction uses the mediator's AmpcorHandler, so it must come after
			// Initialize.
			AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_macMeas.AmpcorHandler, MeasConfig, null);
			AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);
		}
		/// <summary>
		/// Create a AutoAttenuator object
		/// </summary>
		/// <returns></returns>
		AutoAttenuator CreateAutoAtten()
		{
			// Returns null when no sync engine exists and also clears m_IsAutoAtten.
			// DoAutoAttenation tests that flag, so it never touches the missing attenuator.
			AutoAttenuator attenuator = null;
			if (m_CommonIqAcq != null)
			{
				attenuator = new AutoAttenuator(m_CommonIqAcq, DataDictionary);
			}
			else
			{
				m_IsAutoAtten = false;
			}
			return attenuator;
		}

		void ConstructMeasResult()
		{
			// Data dictionary keys whose values are written with each results record by the
			// serializer below.
			string[] keywordsArrayRead = new string[]
			{
				"Center Frequency",
				"TotalAtten",
				"Electrical Atten Bypass",
				"Electrical Atten",
				"Electrical Atten Auto",
				"Electrical Atten State",
				"Mechanical Atten",
				"Mechanical Atten Auto",
				"IFGain",
				"IFGainAuto",
				"Internal Preamp",
				"Internal Preamp Band",
				"Internal Preamp Mode",
				"PreampHighBandGainDb",
				"PreampLowBandGainDb",
				"TriggerSource",
				"Video Trigger Delay",
				"Video Trigger Delay State",
				"Video Trigger Level",
				"Video Trigger Slope",
				"Line Trigger Delay",
				"Line Trigger Delay State",
				"Line Trigger Level",
				"Line Trigger Slope",
				"External1 Trigger Delay",
				"External1 Trigger Delay State",
				"External1 Trigger Level",
				"External1 Trigger Slope",
				"External2 Trigger Delay",
				"External2 Trigger Delay State",
				"External2 Trigger Level",
				"External2 Trigger Slope",
				"RFBurst Trigger Delay",
				"RFBurst Trigger Delay State",
				"RFBurst Trigger Level Abs",
				"RFBurst Trigger Level Rel",
				"RFBurst Trigger Level Type",
				"RFBurst Trigger Slope",
				"Periodic Timer Offset",
				"Periodic Timer Period",
				"Periodic Timer Sync Source",
				"Periodic Timer Trigger Delay",
				"Periodic Timer Trigger Delay State",
				"Automatic Trigger Time",
				"Automatic Trigger Time State",
				"Trigger Holdoff",
				"Trigger Holdoff State",
				"Average Number",
				"Average State",
				"Average Mode",
				"Radio Std",
				"Radio BW",
				"Mode",
				"GI",
				"Segment Num",
				"PartialReception",
				"Layer A Segment Count",
				"Layer A Mod Type",
				"Layer B Segment Count",
				"Layer B Mod Type",
				"Layer C Mod Type",
				"Layer A Segment Count Tsb",
				"Layer A Mod Type Tsb",
				"Layer B Segment Count Tsb",
				"Layer B Mod Type Tsb",
				"Center Sub-channel",
				"TMCCState",
				"MirrorSpectrum",
				"ClockRate",
				"ClockRateeState",
				"NumDemodSymbols",
				"OutofBandFilteringFlag",
				"BlindEqualizationFlag"
			};
			// The serializer shares SyncRoot with the measurement and is tagged with the
			// application's SCPI name and "EVM".
			m_xsb = new ISDBTEvmMeasResultSerializer(
				SyncRoot, keywordsArrayRead, (Keysight.SA.Data.DataDictionary)this.DataDictionary, this, this.ParentApplication.ApplicationInfo.ScpiName, "EVM");

			// Add our dataserializers to the base measurement to attach them to DataType.DataRecord
			this.DataSerializers.Add(DataContainerType.MeasurementResults, m_xsb);
		}
		void CreateChanTableSerializer()
		{
			// Registers a channel-plan serializer over the same data dictionary under the
			// ChanPlanEntry container type.
			m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
			this.DataSerializers.Add(DataContainerType.ChanPlanEntry, m_ChanPlanSerializer);
		}
		void CreateSerializerForCaptureBuffer()
		{
			// Only a parent application that implements IIQCaptureApplication gets a
			// capture-buffer serializer; otherwise nothing is registered for CaptureBuffer.
			IIQCaptureApplication app = this.ParentApplication as IIQCaptureApplication;
			if (app != null)
			{
				CaptureBufferSerializerBase serializer ;
				serializer = new CaptureBufferSerializerBase(this.ParentApplication.ApplicationInfo.ScpiName, app, "DataFloat");
				this.DataSerializers.Add(DataContainerType.CaptureBuffer, serializer);
			}
		}
		void CreateSerializerForTmmDemodSettings()
		{
			// Keys for the TMM demodulation settings; the "Vector-" entries hold
			// per-super-segment, per-layer or per-segment lists.
			string[] keywordsArrayRead = new string[]
				{
					"Mode",
					"Segment Num",
					"Guard Interval",
					"SuperSeg Num",
					"TypeA Num",
					"Vector-SuperSeg Type",
					"Vector-Seg Num Per SuperSeg",
					"Vector-Center SubChannel",
					"Vector-Center Frequency Difference",
					"Vector-Seg Num Per Layer",
					"Vector-Modulation Per Layer",
					"Vector-Partial Reception",
					"Vector-Modulation Per Seg"
				};

			m_TmmConfigSerializer = new ISDBTmmConfigSerializer(this, keywordsArrayRead, (Keysight.SA.Data.DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "EVM");

			// Add our dataserializers to the base measurement to attach them to DataType.TMMConfig for gsp file supporting VSA TMM files
			this.DataSerializers.Add(DataContainerType.TMMConfig, m_TmmConfigSerializer);
		}
		/////////////////////////////////////////////////////////////////////////
		/// OnSetup method
		/////////////////////////////////////////////////////////////////////////
		protected override void OnSetup()
		{
			// Cleared at the start of each setup so the acquisition of the new run is tracked from
			// scratch.
			m_AcqCompleted = false;

			// A single one-element NaN list is assigned to every invalid-result entry, so stale
			// values from the previous run show as NaN.
			SAListValue<float> NanValue = new SAListValue<float>(new float[] { float.NaN });

			for (int i = 0; i < m_InvalidResults.Value.Count; ++i)
			{
				m_InvalidResults[i].Value = NanValue;
			}
			// The equalization advisory is posted only when the impulse response view is shown and
			// BlindEqualizationFlag is false. It is cleared in every other case, so it never
			// outlives a view change.
			if (m_messageService != null)
			{
				if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ImpulseResp))
				{
					if (DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value)
					{
						m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
					}
					else
					{
						m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
					}
				}
				else
				{
					m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
				}
			}

			// A finished Y-axis normalize adjustment is re-armed to Wait when normalization is
			// still on, so the adjustment is made again for this run.
			if (DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Done) && DataDictionary.SafeGet<IBooleanParameter>("NormalizeState").Value)
			{
				DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.Wait;
			}

			// The twelve 33-element work buffers are reallocated on every setup, discarding values
			// accumulated in the previous run.
			MERvsSuperSeg_tmp = new float[33];
			MERvsSuperSegAvg_tmp = new float[33];
			MagEvsSuperSegAvg_tmp = new float[33];
			PEvsSuperSegAvg_tmp = new float[33];
			MERvsSegment_tmp = new float[33];
			MERvsSegmentAvg_tmp = new float[33];
			MagEvsSegmentAvg_tmp = new float[33];
			PEvsSegmentAvg_tmp = new float[33];
			MERvsLayer_tmp = new float[33];
			MERvsLayerAvg_tmp = new float[33];
			MagEvsLayerAvg_tmp = new float[33];
			PEvsLayerAvg_tmp = new float[33];

			IBooleanParameter MERAutoScaleOnce = DataDictionary.SafeGet<IBooleanParameter>("MERAutoScaleOnceFlag");
			IBooleanParameter AmpCarrAutoScaleOnce = DataDictionary.SafeGet<IBooleanParameter>("AmpCarrAutoScaleOnceFlag");
			IBooleanParameter PhaseCarrAutoScaleOnce = DataDictionary.SafeGet<IBooleanParameter>("PhaseCarrAutoScaleOnceFlag");
			IBooleanParameter GDCarrAutoScaleOnce = DataDictionary.SafeGet<IBooleanParameter>("GDCarrAutoScaleOnceFlag");
			IBooleanParameter AmpTimeAutoScaleOnce = DataDictionary.SafeGet<IBooleanParameter>("AmpTimeAutoScaleOnceFlag");
			// All five auto-scale-once flags are set at each setup, so each affected display
			// rescales once after the new run.
			MERAutoScaleOnce.Value = true;
			AmpCarrAutoScaleOnce.Value = true;
			PhaseCarrAutoScaleOnce.Value = true;
			GDCarrAutoScaleOnce.Value = true;
			AmpTimeAutoScaleOnce.Value = true;


			InputOutputUtility.SetOutputValues(m_data, m_macMeas);

			IBooleanParameter preampState = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			// The decision combines platform data, electronic attenuator availability and state,
			// the enforce flag, the pre-adjust method, preamp state and m_IsAutoAtten.
			bool doAutoAtten = AttenParamFactory.AutoAttenRequired(m_platformDB, m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value, preampState.Value, m_IsAutoAtten);
			if (doAutoAtten)
			{
				AttenCombinationType  attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
				// Runs before the enforce flag is cleared, so the check inside DoAutoAttenation
				// still sees it as set.
				DoAutoAttenation(attCombType);
				//set enforceState  false after one time attenuation 
				m_EnforceAutoAtten.Value = false;
				// With auto-attenuation, the trigger setup also gets the peak power held in
				// m_AttenAndMaxPower; without it, the overload at 362 is used.
				TriggerUtils.SetMacParameters(m_macMeas, this.DataDictionary, m_AttenAndMaxPower.PeakPower);
			}
			else
			{
				TriggerUtils.SetMacParameters(m_macMeas, this.DataDictionary);
			}
			// Order matters: parameters reach the MAC first, then the assistant's operations run,
			// and only then does the MAC perform its own Setup.
			SetupParametersToMac();
			m_setupAssistant.Run();

			m_macMeas.Setup();
		}
		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
			if (m_IsAutoAtten)
			{
				// Softkey values are copied into the attenuator under the shared data lock, so
				// they are read together as one consistent set.
				lock (Keysight.SA.Data.DataObject.SyncRoot)
				{
					m_AutoAtten.CentFreq = m_CenterFreq.Value;
					m_AutoAtten.MAttenInitValue = m_MechAtten.Value;
					m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;
					m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();
					m_AutoAtten.IfGainHigh = m_IfGainOnOff.Value;
				}
				//The following are Non Softkey Parameters
				m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
				// These fixed settings set up a peak-power search on IQ pairs over an 8 MHz IF
				// bandwidth, with a 0.01 s acquisition and decimation 4.
				m_AutoAtten.PowerSearchMode = PowerSearchModeType.modePEAK;
				m_AutoAtten.IfBw = 8.0E+6;
				m_AutoAtten.IqAcqTime = 0.01;
				m_AutoAtten.AttenCombination = attCombType;
				m_AutoAtten.IsDitherOn = false;
				m_AutoAtten.ExtAttenValue = 0.0;
				m_AutoAtten.IsPartialCalc = false;
				m_AutoAtten.VideoDecimation = 4;
				
				// Operate runs outside the lock; its result is kept in m_AttenAndMaxPower, which
				// OnSetup later reads for the peak power.
				m_AttenAndMaxPower = m_AutoAtten.Operate();
				lock (Keysight.SA.Data.DataObject.SyncRoot)
				{
					// The computed attenuations are written back only when a pre-adjust method is
					// selected or the enforce flag is set; otherwise the auto-calculated values
					// stay unchanged.
					if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.None) || m_EnforceAutoAtten.Value)
					{
						m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
						m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
					}
				}
			}
		}

		/// <summary>
		/// Returns the preamp gain value only when both the selection and preamp parameters exist;
		/// otherwise it returns 0.0, so the attenuator sees no external gain.
		/// </summary>
		double GetExtGainValue()
		{
			if (m_extGainValueSelection != null)
			{
				if (m_extGainPreamp == null)
				{
					return 0.0;
				}
				else
				{
					return (double)m_extGainPreamp.Value;
				}
			}
			else
			{
				return 0.0;
			}
		}

	}
}
