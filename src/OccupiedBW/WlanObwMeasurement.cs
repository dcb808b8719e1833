/*
 * WLAN occupied bandwidth measurement built on ObwMeasurement. Preset values come from a
 * per-standard hashtable chosen by the WLAN radio standard; span and OBW limit are overridden from
 * that table when it has them. When the platform LO cannot sweep (tunable CLO), trigger creation
 * is customized, and on NX90xxx or P90xxx families the holdoff and gate defaults are fixed.
 * Changing the radio standard sets the peak-to-mean ratio, and the mode-setup radio-standard
 * dependency is registered before the base resolver setup.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Physics;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Graph;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.OccupiedBW
{
	/// <summary>
	/// This is the WLAN implementation of Occupied Bandwidth Measurement. 
	/// </summary>

	public class WlanObwMeasurement : ObwMeasurement
	{
		public WlanObwMeasurement(IApplication parent, IMeasConfig measConfig) : base(parent,measConfig, MeasMode.WLAN)
		{
			// Amplitude correction is bound to WLAN mode only when the configuration supports it;
			// otherwise m_ampcorEnabledMeasMode keeps its inherited value.
			if(measConfig.SupportAmpcor)
			{
				m_ampcorEnabledMeasMode = MeasMode.WLAN;
			}
		}

        protected override void SetRadioStdDependentPresetValues(Hashtable radioStdHash)
        {
			// A null table, which GetRadioStdPresetTable returns for an unlisted standard or a
			// missing radio standard parameter, skips every preset change, including the base
			// ones.
			if (radioStdHash == null)
                return;

			// set the default values
            base.SetRadioStdDependentPresetValues(radioStdHash);

			// get modal information/parameters from the radioStdHash
			object presetValue;
			// Hashtable indexing gives null for a missing key, so each default is replaced only
			// when the table has an entry. A present entry must be a boxed double, or the cast
			// throws.
			presetValue = radioStdHash["OBW.Span"];
			if (presetValue != null) Span.DefaultValue = (double)presetValue;

			presetValue = radioStdHash["OBW.Limit"];
			if (presetValue != null) m_OBWLimit.DefaultValue = (double)presetValue;
		}

		protected override void SetModeDependentDefaultValue()
		{
			// m_radioStdDefaultSettings was defined as generic OBW and wlan defaults are not supported by OBW design guide
			// "ObwDefaultSettings" interface is not useable, so directly get radiostandard hashtable
			m_radioStdDefaultSettings = new RadioStandardOnObw(); 
			ModePresetValuesOnObw.SetWlanDefaultValues(DataDictionary);
		}

		protected override Hashtable GetRadioStdPresetTable()
		{
			if (m_radioStandard == null)
				return null;

			// Each WLAN standard maps to its own table, except OFDM 802.11j, which reuses the
			// 802.11a/g table.
			switch ((WLANRadioStandard)m_radioStandard.Value)
			{
				case WLANRadioStandard.WLNA11ag:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ag;

				case WLANRadioStandard.WLNB11b:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11bg;

				case WLANRadioStandard.WLNN20MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11n20M;

				case WLANRadioStandard.WLNN40MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11n40M;
                // OFDM802.11j added
                case WLANRadioStandard.WLNOFDM80211j:
                    return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ag;
				case WLANRadioStandard.WLNAC20MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ac20M;

				case WLANRadioStandard.WLNAC40MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ac40M;

				case WLANRadioStandard.WLNAC80MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ac80M;

				case WLANRadioStandard.WLNAC160MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ac160M;

				case WLANRadioStandard.WLNAX20MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ax20M;

				case WLANRadioStandard.WLNAX40MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ax40M;

				case WLANRadioStandard.WLNAX80MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ax80M;

				case WLANRadioStandard.WLNAX160MHz:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ax160M;

				case WLANRadioStandard.WLNAH1:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ah1M;

				case WLANRadioStandard.WLNAH2:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ah2M;

				case WLANRadioStandard.WLNAH4:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ah4M;

				case WLANRadioStandard.WLNAH8:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ah8M;

				case WLANRadioStandard.WLNAH16:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11ah16M;

				case WLANRadioStandard.WLNAP10:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11p10M;

				case WLANRadioStandard.WLNAP5:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11p5M;

				case WLANRadioStandard.WLNAY6:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11af6M;

				case WLANRadioStandard.WLNAY7:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11af7M;

				case WLANRadioStandard.WLNAY8:
					return m_radioStdDefaultSettings.RadioStdHashtableWLAN11af8M;

				// Unlisted standards get null, so SetRadioStdDependentPresetValues returns without
				// changes.
				default:
                    return null;
			}
		}

		// The method is overridden to handle the Trigger Hold off setting on tuneable CLO
		protected override void CreateTriggerParams(StateFactoryManager factoryManager)
		{
			// LOCanSweep false marks a tunable CLO. The platform database entry must exist and
			// hold a bool, or the unboxing cast throws.
			bool loCanSweep = (bool)m_platformDB["LOCanSweep"];
			// For a tunable CLO, the trigger factory is built here instead of by the base. It has
			// gate and holdoff-type support, video and relative RF burst triggers, and no TV
			// trigger, and is followed by its own TriggerParamEvents over the same dictionary.
			if(loCanSweep == false)
			{
				// This is a case of Tunable CLO
				factoryManager.Add(new TriggerParamFactory(
					gateSupport: true,
					dict: DataDictionary,
					measNode: ScpiName,
					useVideoTrigger: true,
					useRfBurstLevelRelative: true,
					supportsBBIQ: MeasConfig.SupportBBIQ,
					defaultTrigSource: new TriggerSource[1],
					defaultTimerSyncSource: PeriodTrigSyncSource.TimerTrigger,
					defaultAutoTrigState: false,
					supportTriggerHoldoffType: true,
					supportsTvTrigger: false), true);
				_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
			}
			else
			{
				base.CreateTriggerParams(factoryManager);
			}
			ISystemApplication systemApplication = InstrumentServiceProvider.GetService<ISystemApplication>();
			ProductFamilyEnum productFamily = systemApplication.ProductFamily;
			
			// The holdoff defaults below apply only when both conditions hold: an NX90xxx or
			// P90xxx family and a tunable CLO.
			if ((productFamily == ProductFamilyEnum.NX90xxx) || (productFamily == ProductFamilyEnum.P90xxx))
			{
				if(loCanSweep == false)
				{
					// Trigger hold off type is 2u for tunable CLO
					IEnumParameter trigHoldOffTypeParam = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");
					// Both the default and the current value are set, so a preset and the present
					// state agree on the 2 µs holdoff type and the 2.0e-6 s holdoff.
					trigHoldOffTypeParam.DefaultValue = TriggerHoldoffType.mSec2u;
					trigHoldOffTypeParam.Value = TriggerHoldoffType.mSec2u;

					//fixed 2uS setting
					ITimeParameter trigHoldOffParam = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
					trigHoldOffParam.DefaultValue = 2.0e-6;
					trigHoldOffParam.Value = 2.0e-6;
				}
			}
		}

		// The method is overridden to handle the Gate settings on tuneable CLO
		protected override void CreateStateFactories(StateFactoryManager factoryManager)
		{
			// The base factories run first, so the gate parameters exist before their defaults are
			// rewritten.
			base.CreateStateFactories(factoryManager);

			ISystemApplication systemApplication = InstrumentServiceProvider.GetService<ISystemApplication>();
			ProductFamilyEnum productFamily = systemApplication.ProductFamily;
			bool loCanSweep = (bool)m_platformDB["LOCanSweep"];

			if ((productFamily == ProductFamilyEnum.NX90xxx) || (productFamily == ProductFamilyEnum.P90xxx))
			{
				if(loCanSweep == false)
				{
					// Setting default so that Status registry can touch these parameters properly
					ITimeParameter gateDelayParam = DataDictionary.SafeGet<ITimeParameter>("GateDelay");
					// For NX90xxx or P90xxx with a tunable CLO, gate delay defaults to 36 µs, gate
					// length to 32 µs and gate source to RF burst, each copied into Value at once.
					gateDelayParam.DefaultValue = 36.0e-6;
					gateDelayParam.Value = gateDelayParam.DefaultValue;

					ITimeParameter gateLength = DataDictionary.SafeGet<ITimeParameter>("GateLength");
					gateLength.DefaultValue = 32.0e-6;
					gateLength.Value = gateLength.DefaultValue;

					IEnumParameter gateSource = DataDictionary.SafeGet<IEnumParameter>("GateSource");
					gateSource.DefaultValue = TriggerSource.RFBurst;
					gateSource.Value = gateSource.DefaultValue;
				}
			}
		}

		public override void RadioStandard_ValueChanged(object sender, System.EventArgs e)
		{
			base.RadioStandard_ValueChanged(sender, e);

			// 802.11b gets a peak-to-mean ratio of 2.0 and every other standard gets 10.0. The
			// base handler runs first, so this value overrides anything it set.
			if ((WLANRadioStandard)m_radioStandard.Value == WLANRadioStandard.WLNB11b)
			{
				m_PeakToMeanRatio.Value = 2.0;
			}
			else
			{
				m_PeakToMeanRatio.Value = 10.0;
			}
		}

		protected override void AddRadioDeviceRestrictDepInfos()
		{
			// Do nothing. The MM2.0 part is done in InitDependencyResolver(). 
		}

		protected override void SetRadioDevicePresetValue()
		{
			// Do nothing. The MM2.0  part is done in InitDependencyResolver().
		}


		protected override void InitDependencyResolver()
		{
			// WlanModeSetupRadioStdDepInfo is added before the base setup, so it is registered
			// ahead of the dependency infos the base adds.
			_dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(_dataDictionary));
			base.InitDependencyResolver();
		}
	}
}
