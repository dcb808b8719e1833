/*
 * Sets up the LTE-Advanced power-versus-time measurement as one shared class plus FDD and TDD
 * subclasses. The subclasses pick the setup MAC, the common-mode-setup state factory and the
 * IQ-restart dependency. The shared class binds LTE-Advanced parameters from the data dictionary,
 * registers dependency infos and fills in preset information bandwidths. Setup, acquisition and
 * result processing run only when the carrier configuration is valid. The same validity test
 * drives the measurement-error status bit that Start sets and Stop clears. m_ignoreLastBurstFound
 * is written during result processing and read later by the BTS transient-period change handler.
 */
namespace BriroDor.Measurements.LtePvT
{
	using System;
	using BriroDor.Application;
	using BriroDor.GpsaEngine;
	using BriroDor.GpsaTypes;
	using BriroDor.InstInterfaces;
	using BriroDor.InternalSource;
	using BriroDor.Measurements.LteAdvCommon;
	using BriroDor.Measurements.Misc;
	using BriroDor.MAC;
	using BriroDor.Types;
	using BriroDor.Utils;
	using global::Common.DR;
	using Keysight.SA.Data;
	using Keysight.SA.Hooks;
	using Keysight.SA.InstConfInterfaces;
	using Xsa.Measurement.Core;

	/// <summary>
	/// FDD variant: the base constructor sets IsTDD to true, and this constructor sets it back to
	/// false after the base runs.
	/// </summary>
	public class FddLteAdvPvTMeasurement : LteAdvPvTMeasurement
	{
		public FddLteAdvPvTMeasurement(IApplication app, IMeasConfig measConfig) :
			base(app, measConfig)
		{
			IsTDD = false;
			IsAdv = true;
		}

		protected override void CreateConcreteSetupMac(bool isAutoAttenEquipped, IMacSyncEngine commonIQAcq)
		{
			// Built with the same auto-attenuation, front-end gain and power-ranging operations
			// that the TDD variant passes to its own setup MAC.
			m_setupMac = new FddLteAdvSetupMac(this, m_macMeas, isAutoAttenEquipped, commonIQAcq, m_autoAttenMop, DataDictionary,
				_parentApp, m_autoFeGainMop, m_autoPowerRangingMop);
		}

		protected override void AddSpecificStateFactories(StateFactoryManager factoryManager)
		{
			base.AddSpecificStateFactories(factoryManager);

			// Unlike the TDD factory, this one also gets ConnectBWCCScpi on the data dictionary
			// before it is registered.
			StateFactoryFddLteAdvCommonModeSetup factory = new StateFactoryFddLteAdvCommonModeSetup(_dataDictionary);
			factory.ConnectBWCCScpi(_dataDictionary);
			factoryManager.Add(factory, true);
		}

		protected override void InitializeSpecificDR(IDataDictionary data)
		{
			base.InitializeSpecificDR(data);

			// The shared helper is called with the same arguments as in the TDD variant, so both
			// duplex modes register the same predefined-parameter dependencies.
			TddLteAdvPredefinedParamsDependencyHelper.AddPredefinedParamsDependencyInfo(_dependencyResolver, data, true);

			//Only switch IQ measurements for Duplexing and LTE Generation
			_dependencyResolver.Add(new FddLteAdvIQRestartDepInfo(this, data));
		}
	}


	/// <summary>
	/// TDD variant: it differs from the FDD one only in its setup MAC, its mode-setup factory and
	/// its IQ-restart dependency info.
	/// </summary>
	public class TddLteAdvPvTMeasurement : LteAdvPvTMeasurement
	{
		public TddLteAdvPvTMeasurement(IApplication app, IMeasConfig measConfig) :
			base(app, measConfig)
		{
			IsTDD = true;
			IsAdv = true;
		}

		protected override void CreateConcreteSetupMac(bool isAutoAttenEquipped, IMacSyncEngine commonIQAcq)
		{
			m_setupMac = new TddLteAdvSetupMac(this, m_macMeas, isAutoAttenEquipped, commonIQAcq, m_autoAttenMop, DataDictionary,
				_parentApp, m_autoFeGainMop, m_autoPowerRangingMop);
		}

		protected override void AddSpecificStateFactories(StateFactoryManager factoryManager)
		{
			base.AddSpecificStateFactories(factoryManager);

			factoryManager.Add(new StateFactoryTddLteAdvCommonModeSetup(_dataDictionary), true);
		}

		protected override void InitializeSpecificDR(IDataDictionary data)
		{
			base.InitializeSpecificDR(data);

			TddLteAdvPredefinedParamsDependencyHelper.AddPredefinedParamsDependencyInfo(_dependencyResolver, data, true);

			//Only switch IQ measurements for Duplexing and LTE Generation
			_dependencyResolver.Add(new TddLteAdvIQRestartDepInfo(this, data));
		}
	}

	/// <summary>
	/// Shared LTE-Advanced power-versus-time behaviour for both duplex modes, with carrier-validity
	/// gating layered over the LTE measurement base.
	/// </summary>
	public class LteAdvPvTMeasurement : LtePvTMeasurement
	{
		/// <summary>
		/// UE off-power default in dB. BindSpecificDataObjects presets it, and
		/// RestoreMiscParametersAfterRadioStdChanged writes it back.
		/// </summary>
		const double m_ueOffPowerDef = -48.5;

		//advanced lte specific parameters
		private IEnumParameter _linkType;
		private IEnumParameter _currentComponentCarrier;
		private IIntParameter _numComponentCarriers;
		private IBooleanParameterArray _measureCarrierArray;
		private IEnumParameter _offPowerMeasRule;
		private ITimeParameter _btsTransientPeriod;

		public LteAdvPvTMeasurement(IApplication app, IMeasConfig measConfig) :
			base(app, measConfig)
		{
			IsTDD = true;
			IsAdv = true;
		}

		/// <summary>
		/// Caches the carrier-selection parameters used by the validity checks and seeds fixed
		/// defaults, which OnPresetted later recomputes from link type and carrier.
		/// </summary>
		protected override void BindSpecificDataObjects(IDataDictionary data)
		{
			base.BindSpecificDataObjects(data);
			_linkType = base.DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
			_currentComponentCarrier = base.DataDictionary.SafeGet<IEnumParameter>("Current Component Carrier");
			_numComponentCarriers = base.DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
			_measureCarrierArray = base.DataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");

			var actualRfFreq = base.DataDictionary.SafeGet<IFrequencyParameter>("Actual RF Center Frequency");
			actualRfFreq.DefaultValue = 1e9;
			actualRfFreq.Value = 1e9;

			// 4515000 equals the value SetRadioStdDependentPresetValues picks for the default
			// bandwidth case with arbitrary sample rate, reverse link and fewer than two active
			// carriers.
			var infoBandwidth = data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw");
			infoBandwidth.DefaultValue = 4515000;
			infoBandwidth.Value = 4515000;

			// Each off-power parameter gets both its default and its current value, so a preset
			// and the present state agree.
			var btsOffPower = data.SafeGet<IDoubleParameter>("PvT_BTSOffPower");
			btsOffPower.DefaultValue = -83;
			btsOffPower.Value = btsOffPower.DefaultValue;
			var ueOffPower = data.SafeGet<IDoubleParameter>("PvT_UEOffPower");
			ueOffPower.DefaultValue = m_ueOffPowerDef;
			ueOffPower.Value = ueOffPower.DefaultValue;

			_offPowerMeasRule = base.DataDictionary.SafeGet<IEnumParameter>("PvT_Fast70usRMSPowerState");
		}

		/// <summary>
		/// _offPowerMeasRule is assigned in BindSpecificDataObjects, so that method must have run
		/// before this one or the subscription fails.
		/// </summary>
		protected override void InitializeEvents()
		{
			base.InitializeEvents();

			_offPowerMeasRule.ValueChanged += DoAbortAndRestart;

			_btsTransientPeriod = base.DataDictionary.SafeGet<ITimeParameter>("PvT_BTSTransientPeriod");
			// A change to the BTS transient period only restarts the measurement when
			// m_ignoreLastBurstFound is set; see LimitsForAutoTimingOff_ValueChanged.
			_btsTransientPeriod.ValueChanged += LimitsForAutoTimingOff_ValueChanged;
		}

		/// <summary>
		/// Registers the LTE-Advanced setup factory and the shared-carrier-parameters factory
		/// without calling the base implementation. The subclasses call this first and then add
		/// their own mode-setup factory.
		/// </summary>
		protected override void AddSpecificStateFactories(StateFactoryManager factoryManager)
		{
			factoryManager.Add(new StateFactoryMeasSetupLteAdv(base.DataDictionary), true);

			LteAdvSharedCarrierParamsStateFactory factoryAdv = new LteAdvSharedCarrierParamsStateFactory(this, false, false);
			factoryManager.Add(factoryAdv, true);
		}

		protected override void InitializeIFGainDR(IDataDictionary data)
		{
			var actualRfFreq = data.SafeGet<IFrequencyParameter>("Actual RF Center Frequency");
			var infoBandwidth = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
			var preampParam = data.SafeGet<IBooleanParameter>("Internal Preamp");
			var totalAttenParam = data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

			var automan = data.SafeGet<IBooleanParameter>("IFGainAuto");
			var ifGain = data.SafeGet<IBooleanParameter>("IFGain");
			_dependencyResolver.Add(new IfGainAutoManDepInfo(automan));
			// The IF gain state depends on attenuation, preamp, actual RF centre frequency and the
			// PVT_InfoBw parameter.
			_dependencyResolver.Add(new IfGainStateDepInfo(ifGain, automan, totalAttenParam, preampParam, actualRfFreq, infoBandwidth));
		}

		/// <summary>
		/// Replaces the base bandwidth dependencies with the LTE-Advanced superior set for
		/// information bandwidth, plus bandwidth-type and pre-ADC filter dependencies.
		/// </summary>
		protected override void InitializeBWDR(IDataDictionary data)
		{
			_dependencyResolver.Add(new InfoBWDepInfo(data, InfoBWDepInfo.m_superiorsLteAdv, true));
			_dependencyResolver.Add(new InfoBWTypeDepInfo(data));
			_dependencyResolver.Add(new PreAdcFilterBwDepInfo(data));
			_dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(data));
		}

		/// <summary>
		/// Registers carrier, allocation, bandwidth and multi-carrier dependencies, plus the
		/// auto-timing and 70 us RMS trace rules that take this measurement as a second argument.
		/// </summary>
		protected override void InitializeSpecificDR(IDataDictionary data)
		{
			_dependencyResolver.Add(new LinkTypeDepInfo(data));
			_dependencyResolver.Add(new NumberOfComponentCarriersDepInfo(data));
			_dependencyResolver.Add(new SelectedComponentCarrierDepInfo(data));
			_dependencyResolver.Add(new CarrierRefFrequencyDepInfo(data));
			_dependencyResolver.Add(new ComponentCarrierFreqOffsetDepInfo(data));
			_dependencyResolver.Add(new CarrierAllocationDepInfo(data));
			_dependencyResolver.Add(new AllocationBreakPointDepInfo(data));
			_dependencyResolver.Add(new DemodLteBWDepInfo(data));
			_dependencyResolver.Add(new MultiCarrierArrayDepInfo(data));
			_dependencyResolver.Add(new ActiveCCNumberDepInfo(data));
			_dependencyResolver.Add(new LteAdvCurrentCCDepInfo(data, this));
			_dependencyResolver.Add(new LteAdvMultiCarrerActualCFDepInfo(data));
			_dependencyResolver.Add(new LteAdvMultiCarrerActualInfoBwDepInfo(data));
			_dependencyResolver.Add(new LteAdvPvtIbwAutoDepInfo(data));
			_dependencyResolver.Add(new AutoTimingAdjustDepInfo(data, this));
			_dependencyResolver.Add(new RMS70usTraceStateDepInfo(data, this));
		}

		protected override void OnSetup()
		{
			// Setup is skipped silently when the carrier configuration is invalid. In reverse link
			// that means no active carriers. In forward link it means the current carrier index is
			// past NumComponentCarriers, or that carrier's MeasureCarrier flag is off. The || test
			// short-circuits, so MeasureCarrier is only indexed when the index is in range.
			LteLinkType linkType = (LteLinkType)(_linkType.Value);
			if (linkType == LteLinkType.ReverseLink)
			{
				int currCC = LteAdvEntireCarrierInfo.NumberOfActiveCarriers;
				if (currCC < 1)
					return;
			}
			else   //FWD
			{
				//check if it is a valid carrier to be measured
				if ((((int)_currentComponentCarrier.Value) + 1 > _numComponentCarriers.Value) || !_measureCarrierArray[(int)_currentComponentCarrier.Value].Value)
					return;
			}

			base.OnSetup();
		}

		/// <summary>
		/// Applies the same carrier-validity gate as OnSetup, so acquisition does nothing for an
		/// invalid carrier.
		/// </summary>
		protected override void OnAcquisition()
		{
			LteLinkType linkType = (LteLinkType)(_linkType.Value);
			if (linkType == LteLinkType.ReverseLink)
			{
				int currCC = LteAdvEntireCarrierInfo.NumberOfActiveCarriers;
				if (currCC < 1)
					return;
			}
			else   //FWD
			{
				//check if it is a valid carrier to be measured
				if ((((int)_currentComponentCarrier.Value) + 1 > _numComponentCarriers.Value) || !_measureCarrierArray[(int)_currentComponentCarrier.Value].Value)
					return;
			}

			base.OnAcquisition();
		}

		//process results
		protected override void OnProcessResults()
		{
			//check if it is a valid carrier to be measured
			LteLinkType linkType = (LteLinkType)(_linkType.Value);
			// Same validity gate as OnSetup. Results are not processed, and m_ignoreLastBurstFound
			// is not updated, when the carrier is invalid.
			if (linkType == LteLinkType.ReverseLink)
			{
				int currCC = LteAdvEntireCarrierInfo.NumberOfActiveCarriers;
				if (currCC < 1)
					return;
			}
			else   //FWD
			{
				//check if it is a valid carrier to be measured
				if ((((int)_currentComponentCarrier.Value) + 1 > _numComponentCarriers.Value) || !_measureCarrierArray[(int)_currentComponentCarrier.Value].Value)
					return;
			}

			IBooleanParameter autoTiming = _dataDictionary.SafeGet<IBooleanParameter>("PvT_AutoTimingAdjust");
			// True only in reverse link with auto timing adjust off. The BTS transient-period
			// handler and the base processing read this flag.
			m_ignoreLastBurstFound = ((linkType == LteLinkType.ReverseLink) && !autoTiming.Value);

			base.OnProcessResults();
		}

		/// <summary>
		/// Chooses the information bandwidth for the current radio standard, then forces IBW auto
		/// and auto timing adjust on. Nothing changes when m_radioStd is null.
		/// </summary>
		protected override void SetRadioStdDependentPresetValues()
		{
			// For this product family the first switch applies nominal bandwidths and ignores link
			// type, sample-rate mode and trigger settings.
			bool isSxx70200A = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.VSG;

			if (m_radioStd == null)
				return;

			bool isArbitrarySampleRate = false;
			if (IFPathStateHelpers.IsArbitrarySampleRateActive(_dataDictionary))
				isArbitrarySampleRate = true;

			// This flag is only true when fewer than two carriers are active. It only matters in
			// the arbitrary-sample-rate, reverse-link branches, where it picks the lower value.
			bool isReverseLink = LteAdvEntireCarrierInfo.NumberOfActiveCarriers < 2;

			if (isSxx70200A)
			{
				switch ((LteBWType)m_radioStd.Value)
				{
					case LteBWType.BW1_4MHz:
						m_infoBw.Value = 1400000;
						break;
					case LteBWType.BW3MHz:
						m_infoBw.Value = 3000000;
						break;
					// The default case covers every bandwidth value without its own case, and it
					// sets 5 MHz.
					default:
						m_infoBw.Value = 5000000;
						break;
					case LteBWType.BW10MHz:
						m_infoBw.Value = 10000000;
						break;
					case LteBWType.BW15MHz:
						m_infoBw.Value = 15000000;
						break;
					case LteBWType.BW20MHz:
						m_infoBw.Value = 20000000;
						break;
				}
			}
			else
			{
				switch ((LteBWType)m_radioStd.Value)
				{
					// Multi-carrier presets never call RestoreMiscParametersAfterRadioStdChanged,
					// so the UE off power is not reset here. With the internal radio device, the
					// trigger is forced to periodic with a holdoff.
					case LteBWType.BWMultiCarrier:
						// Worked example: arbitrary sample rate and reverse link with one active
						// carrier gives 180000; with two or more carriers it gives 200000; forward
						// link gives 180000. Without arbitrary sample rate the value is always
						// 200000.
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 180000 : 200000;
							else
								m_infoBw.Value = 180000;
						}
						else
							m_infoBw.Value = 200000;

						// Internal radio device only: trigger source becomes Periodic if it is not
						// already, holdoff is set to RFBURST_BELOW_HOLDOFF and turned on, and the
						// holdoff type becomes TriggerHoldoff.
						IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
						if (radioDevice.Value == RadioDevice.Internal)
						{
							IEnumParameter<TriggerSource> trigParam = _dataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
							if (trigParam.Value != TriggerSource.Periodic)
								TriggerUtils.SetAllTrigSrcValues(trigParam, TriggerSource.Periodic, TriggerSource.Periodic);

							ITimeParameter measIntervalParam = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
							measIntervalParam.Value = StateFactoryLteModeSetup.RFBURST_BELOW_HOLDOFF;

							IBooleanParameter measIntervalStateParam = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");
							measIntervalStateParam.Value = true;

							IEnumParameter measIntervalTypeParam = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");
							measIntervalTypeParam.Value = TriggerHoldoffType.TriggerHoldoff;
						}
						break;
					case LteBWType.BW1_4MHz://1.4M
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 1095000 : 1400000;
							else
								m_infoBw.Value = 1080000;
						}
						else
							m_infoBw.Value = 1500000;

						RestoreMiscParametersAfterRadioStdChanged();
						break;
					case LteBWType.BW3MHz: //3M
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 2715000 : 3000000;
							else
								m_infoBw.Value = 2700000;
						}
						else
							m_infoBw.Value = 3000000;

						RestoreMiscParametersAfterRadioStdChanged();
						break;
					default://5M
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 4515000 : 5000000;
							else
								m_infoBw.Value = 4500000;
						}
						else
							m_infoBw.Value = 5000000;

						RestoreMiscParametersAfterRadioStdChanged();
						break;
					// Worked example: arbitrary sample rate, forward link gives 9000000; reverse
					// link with one active carrier gives 9015000, and with two or more it gives
					// 10000000. Without arbitrary sample rate it gives 10000000.
					case LteBWType.BW10MHz:
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 9015000 : 10000000;
							else
								m_infoBw.Value = 9000000;
						}
						else
							m_infoBw.Value = 10000000;

						RestoreMiscParametersAfterRadioStdChanged();
						break;
					// Without arbitrary sample rate, both this case and the 20 MHz case set
					// 25000000.
					case LteBWType.BW15MHz:
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 13515000 : 15000000;
							else
								m_infoBw.Value = 13500000;
						}
						else
							m_infoBw.Value = 25000000;

						RestoreMiscParametersAfterRadioStdChanged();
						break;
					case LteBWType.BW20MHz:
						if (isArbitrarySampleRate)
						{
							if ((LteLinkType)_linkType.Value == LteLinkType.ReverseLink)
								m_infoBw.Value = isReverseLink ? 18015000 : 20000000;
							else
								m_infoBw.Value = 18000000;
						}
						else
							m_infoBw.Value = 25000000;

						RestoreMiscParametersAfterRadioStdChanged();
						break;
				}
			}
			// This runs after every radio-standard branch, so any radio-standard preset turns IBW
			// auto and auto timing adjust back on.
			IBooleanParameter bp=_dataDictionary.SafeGet<IBooleanParameter>("PvT_IbwAutoMan");
			bp.Value=true;
			IBooleanParameter at=_dataDictionary.SafeGet<IBooleanParameter>("PvT_AutoTimingAdjust");
			at.Value=true;
		}

		/// <summary>
		/// Undoes the multi-carrier trigger setup when a single-carrier bandwidth is chosen. With
		/// the internal radio device it sets External1 triggering with a sync-delayed holdoff. The
		/// UE off power is always reset to its default.
		/// </summary>
		private void RestoreMiscParametersAfterRadioStdChanged()
		{
			IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			if (radioDevice.Value == RadioDevice.Internal)
			{
				IEnumParameter<TriggerSource> trigParam = _dataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
				TriggerUtils.SetAllTrigSrcValues(trigParam, TriggerSource.External1, TriggerSource.External1);

				ITimeParameter measIntervalParam = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
				measIntervalParam.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;

				IEnumParameter measIntervalTypeParam = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");
				measIntervalTypeParam.Value = TriggerHoldoffType.DelayAfterSync;
			}

            // Runs whatever the radio device is, so a single-carrier preset always restores the UE
            // off power.
            m_msOffPower.Value = m_ueOffPowerDef;
		}

		/// <summary>
		/// Once the base start has run, the status bit is set or cleared to match the current
		/// carrier configuration.
		/// </summary>
		public override void Start()
		{
			base.Start();
			ShowHideMessage();
		}

		/// <summary>
		/// After the base preset, actual RF centre frequency and IQCommon_InfoBw are recalculated
		/// from link type and current carrier. This replaces the fixed values seeded in
		/// BindSpecificDataObjects.
		/// </summary>
		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);
			IEnumParameter<LteLinkType> linkParam = base.DataDictionary.SafeGet<IEnumParameter<LteLinkType>>("DemodLTELinkType");
			IEnumParameter ccParam = base.DataDictionary.SafeGet<IEnumParameter>("Current Component Carrier");

			IFrequencyParameter actRfCf = base.DataDictionary.SafeGet<IFrequencyParameter>("Actual RF Center Frequency");
			actRfCf.Value = LteAdvMultiCarrerActualCFDepInfo.CalcRFCF(linkParam.Value == LteLinkType.ReverseLink, (int)ccParam.Value);

			IFrequencyParameter infoBandwidth = base.DataDictionary.SafeGet<IFrequencyParameter>("IQCommon_InfoBw");
			infoBandwidth.Value = LteAdvMultiCarrerActualInfoBwDepInfo.CalcRFBW(linkParam.Value == LteLinkType.ReverseLink, (int)ccParam.Value);
		}

		/// <summary>
		/// Normally sets the measurement-error status bit when the carrier check used by OnSetup
		/// fails, clears it otherwise, and marks the display dirty. With forceHide it only clears
		/// the bit, and only when the check fails, so it removes a message that an earlier call
		/// would have set.
		/// </summary>
		public void ShowHideMessage(bool forceHide = false)
		{
			IEnumParameter<LteLinkType> linkParam = base.DataDictionary.SafeGet<IEnumParameter<LteLinkType>>("DemodLTELinkType");
			IEnumParameter ccParam = base.DataDictionary.SafeGet<IEnumParameter>("Current Component Carrier");
			IIntParameter numCCParam = base.DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
			IBooleanParameterArray measureCarrierArray = base.DataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");

			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			if (!forceHide)
			{
				if (linkParam.Value == LteLinkType.ReverseLink)
				{
					//check if it is a valid carrier to be measured
					int currCC = LteAdvEntireCarrierInfo.NumberOfActiveCarriers;
					if (currCC < 1)
					{
                        messageService.SetStatusBit(StatusQuestionableIntegrity.MeasurementError, "Invalid carrier settings.");
					}
					else
                        messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError, "Invalid carrier settings.");

				}
				else
				{
					//check if it is a valid carrier to be measured
					if ((((int)ccParam.Value) + 1 > numCCParam.Value) || !measureCarrierArray[(int)ccParam.Value].Value)
					{
                        // Example: current carrier index 2 with NumComponentCarriers of 2 gives 3
                        // > 2, so the error is shown; MeasureCarrier is not read in that case.
                        messageService.SetStatusBit(StatusQuestionableIntegrity.MeasurementError, "Invalid carrier settings.");
					}
					else
                        messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError, "Invalid carrier settings.");
				}
				//schedule display update

				IBooleanParameter dirtyMarker = base.DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
				// Setting DirtyMarker schedules a display update. The forceHide path never sets
				// it.
				dirtyMarker.Value = true;
			}
			else
			{
				// Mirrors the show path but only ever clears the bit, and leaves the display
				// marker alone.
				if (linkParam.Value == LteLinkType.ReverseLink)
				{
					//check if it is a valid carrier to be measured
					int currCC = LteAdvEntireCarrierInfo.NumberOfActiveCarriers;
					if (currCC < 1)
						messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError, "Invalid carrier settings.");

				}
				else
				{
					//check if it is a valid carrier to be measured
					if ((((int)ccParam.Value) + 1 > numCCParam.Value) || !measureCarrierArray[(int)ccParam.Value].Value)
						messageService.ClearStatusBit(StatusQuestionableIntegrity.MeasurementError, "Invalid carrier settings.");
				}
			}
		}

		/// <summary>
		/// Stopping clears any invalid-carrier message left by Start or by earlier checks.
		/// </summary>
		public override void Stop()
		{
			base.Stop();
			ShowHideMessage(true);
		}

		/// <summary>
		/// Adds radio-device restriction dependencies for DemodLTELinkType, passing ReverseLink and
		/// ForwardLink to the factory in that order.
		/// </summary>
		protected override void AddRadioDeviceRestrictDepInfos()
		{
			base.AddRadioDeviceRestrictDepInfos();
			RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver, "DemodLTELinkType", LteLinkType.ReverseLink, LteLinkType.ForwardLink);
		}

		/// <summary>
		/// Presets DemodLTELinkType through the same factory with the same argument order that
		/// AddRadioDeviceRestrictDepInfos uses.
		/// </summary>
		protected override void SetRadioDevicePresetValue()
		{
			base.SetRadioDevicePresetValue();

			RadioDeviceRestrictDepFactory.SetPresetValue(this, "DemodLTELinkType", LteLinkType.ReverseLink, LteLinkType.ForwardLink);
		}

		/// <summary>
		/// The flag comes from the most recent processed result, so a transient-period change
		/// before any processing, or while auto timing is on, does not restart.
		/// </summary>
		private void LimitsForAutoTimingOff_ValueChanged(object sender, EventArgs e)
		{
			if (m_ignoreLastBurstFound)
				AbortAndRestart();
		}
	}
}
