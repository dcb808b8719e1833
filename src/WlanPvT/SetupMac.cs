/*
 * Configures one power-versus-time WLAN acquisition from the measurement's parameter dictionary
 * before it runs. The constructor keeps at most one ranging helper: automatic front-end gain if
 * the hardware has it, otherwise power ranging if one was supplied, otherwise the auto-attenuator
 * when it is equipped. It then binds the dictionary parameters it reuses. SetMacOnSetup runs the
 * ranging step chosen by the front-end gain mode, which writes back gains, attenuations and a peak
 * power. Then, holding DataObject.SyncRoot, it copies timing, IF, trigger, diagnostic, attenuation
 * and ramp settings into the PvTWlan object.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanPvT
{
	public class SetupMac
	{
		private WlanPvTMeasurement m_WlanPvTMeasurement;

		private PvTWlan m_MacMeas;

		private IMacSyncEngine m_CommonIQAcq;

		private AutoAttenuator m_AutoAttenMop;

		private IDataDictionary m_data;

		private IDataDictionary m_appData;

		private IFrequencyParameter m_CenterFrequency;

		private IFrequencyParameter m_InfoBw;

		private bool m_IsAutoAttenEquipped;

		private IRelativeAmplitudeParameter m_ElecAtten;

		private IRelativeAmplitudeParameter m_MechAtten;

		private IDoubleParameter m_AutoCalcElecAtten;

		private IDoubleParameter m_AutoCalcMechAtten;

		private IBooleanParameter m_ElecAttenAvailable;

		private IBooleanParameter m_ElecAttenOnOff;

		private IBooleanParameter m_ElecAttenBypass;

		private IRelativeAmplitudeParameter m_TotalAttenuation;

		private IBooleanParameter m_EnforceAutoAtten;

		private IRelativeAmplitudeParameter m_PeakToMeanRatio;

		private IEnumParameter m_PreAdjustAtten;

		private IEnumParameter m_OptAttenMinClip;

		protected IBooleanParameter m_InternalPreampOnOff;

		protected AutoFeGain m_AutoFeGainMop;

		protected IRelativeAmplitudeParameter m_FeGain;

		protected IEnumParameter m_FeGainMode;

		protected AutoFeGain.AutoRangeResults m_AutoRangeResults;

		protected IBooleanParameter m_MPAdapterPreamp;

		private IRelativeAmplitudeParameter m_extGainPreamp;

		private IRelativeAmplitudeParameter m_extGainMS;

		private IRelativeAmplitudeParameter m_extGainBTS;

		private IEnumParameter m_extGainValueSelection;

		private IAmplitudeParameter m_peakPowerHolder;

		private IIntParameter m_PointsInResultTrace;

		private IRelativeAmplitudeParameter m_UpStartLevel;

		private IRelativeAmplitudeParameter m_UpEndLevel;

		private IRelativeAmplitudeParameter m_DownStartLevel;

		private IRelativeAmplitudeParameter m_DownEndLevel;

		private ITimeParameter m_burstTime;

		private ITimeParameter m_rampTimeLength;

		private IBooleanParameter m_PvtEnhancedState;

		protected AutoPowerRanging m_AutoPowerRangingMop;

		protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;

		protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults1;

		protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults2;

		protected IRelativeAmplitudeParameter m_MixerLevelOffset;

		/// <summary>
		/// IQ acquisition time in seconds (10 ms), shared by auto-attenuation, automatic front-end
		/// gain and power ranging.
		/// </summary>
		private double m_FrameTimeTD = 0.01;

		public SetupMac(IMeasurement theMeas, PvTWlan macMeas, bool autoAttenEquipped, IMacSyncEngine autoAttenEngine, AutoAttenuator autoAttenMop, AutoFeGain fegainMop, IDataDictionary data, IApplication parentApp, AutoPowerRanging autoPowerRangingMop = null)
		{
			m_WlanPvTMeasurement = (WlanPvTMeasurement)theMeas;
			m_MacMeas = macMeas;
			// Only one ranging path gets its helper. In the first two branches
			// m_IsAutoAttenEquipped stays false and m_CommonIQAcq stays null, so trigger setup
			// uses the fixed peak value and the engine is never updated.
			if (IoUtils.AutoFeGainAvailable())
			{
				m_AutoFeGainMop = fegainMop;
			}
			else if (autoPowerRangingMop != null)
			{
				m_AutoPowerRangingMop = autoPowerRangingMop;
			}
			else
			{
				m_IsAutoAttenEquipped = autoAttenEquipped;
				if (m_IsAutoAttenEquipped)
				{
					m_CommonIQAcq = autoAttenEngine;
					m_AutoAttenMop = autoAttenMop;
				}
			}
			m_data = data;
			if (parentApp != null)
			{
				m_appData = parentApp.DataDictionary;
			}
			// BindModeSpecificData must run after BindData, because its peak-to-mean binding from
			// the application dictionary replaces the one taken from the measurement dictionary.
			BindData();
			BindModeSpecificData();
		}

		private void BindData()
		{
			// These references are bound once at construction and read on every setup, so their
			// current values are used each time rather than values copied here.
			m_CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_InfoBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
			m_MechAtten = DicUtil.SafeBind(m_data, "Mechanical Atten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
			m_AutoCalcMechAtten = (DicUtil.SafeBind(m_data, "AutoCalcMechAttenValue", typeof(IDoubleParameter)) as IDoubleParameter);
			m_ElecAtten = (DicUtil.SafeBind(m_data, "Electrical Atten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter);
			m_AutoCalcElecAtten = (DicUtil.SafeBind(m_data, "AutoCalcElecAttenValue", typeof(IDoubleParameter)) as IDoubleParameter);
			m_ElecAttenAvailable = (DicUtil.SafeBind(m_data, "ElecAttenuationAvailable", typeof(IBooleanParameter)) as IBooleanParameter);
			m_ElecAttenOnOff = (DicUtil.SafeBind(m_data, "Electrical Atten State", typeof(IBooleanParameter)) as IBooleanParameter);
			m_ElecAttenBypass = (DicUtil.SafeBind(m_data, "Electrical Atten Bypass", typeof(IBooleanParameter)) as IBooleanParameter);
			m_FeGain = (DicUtil.SafeBind(m_data, "FrontEnd Gain", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter);
			m_FeGainMode = (DicUtil.SafeBind(m_data, "FrontEnd Gain Mode", typeof(IEnumParameter)) as IEnumParameter);
			m_MPAdapterPreamp = (DicUtil.SafeBind(m_data, "Multiport Adapter Preamp", typeof(IBooleanParameter)) as IBooleanParameter);
			m_MixerLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
			m_PeakToMeanRatio = m_data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			m_TotalAttenuation = (DicUtil.SafeBind(m_data, "TotalAtten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter);
			m_InternalPreampOnOff = (DicUtil.SafeBind(m_data, "Internal Preamp", typeof(IBooleanParameter)) as IBooleanParameter);
			m_EnforceAutoAtten = (DicUtil.SafeBind(m_data, "_EnforceAutoAtten", typeof(IBooleanParameter)) as IBooleanParameter);
			m_peakPowerHolder = (DicUtil.SafeBind(m_data, "PVT_MaxPwrInLastAcqOrAutoAtten", typeof(IAmplitudeParameter)) as IAmplitudeParameter);
			m_PreAdjustAtten = (DicUtil.SafeBind(m_data, "Pre-Adjust Atten", typeof(IEnumParameter)) as IEnumParameter);
			m_PointsInResultTrace = m_data.SafeGet<IIntParameter>("PvT_PointsInResultTrace");
			m_burstTime = m_data.SafeGet<ITimeParameter>("PvT_BurstTime");
			m_rampTimeLength = m_data.SafeGet<ITimeParameter>("PvT_RampTimeLength");
			GetReferenceOfExtGains();
		}

		private void BindModeSpecificData()
		{
			m_OptAttenMinClip = DicUtil.SafeBind(m_appData, "Optimize Mechanical Atten Range", typeof(IEnumParameter)) as IEnumParameter;
			m_PeakToMeanRatio = (DicUtil.SafeBind(m_appData, "Peak To Mean Ratio For Standard", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter);
		}

		public void SetMacOnSetup()
		{
			// Off runs auto-attenuation. Any mode other than Off or Manual runs power ranging and
			// then automatic front-end gain, each only where the hardware offers it. Manual runs
			// neither and keeps the user's values.
			if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
			{
				AutoAtten();
			}
			else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual)
			{
				if (IoUtils.RFInputPowerRangingAvailable)
				{
					AutoPowerRanging();
				}
				if (IoUtils.AutoFeGainAvailable())
				{
					AutoFeGain();
				}
			}
			// The ranging steps above must come first: they write the peak power, front-end gain
			// and power-range results that the trigger and attenuation steps below read.
			lock (DataObject.SyncRoot)
			{
				SetupAcquisitionTime();
				SetupOtherParameters();
				SetupIFBwParameters();
				SetMacTriggerParams();
				SetupDiagAcqParams();
				SetupAttenParameters();
				SetupWlanParameters();
			}
		}

		private void SetupAcquisitionTime()
		{
			m_MacMeas.RequestedCaptureTime = m_burstTime.Value;
			m_MacMeas.BurstTime = m_burstTime.Value;
			m_MacMeas.RampTimeLength = m_rampTimeLength.Value;
			// Half the ramp length is shown on each side; for example, a 2 µs ramp gives a 1 µs
			// display margin.
			m_MacMeas.DisplayMarginTime = m_rampTimeLength.Value / 2.0;
			m_MacMeas.ExtraTrailingCaptureTime = 0.0;
			if (m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.ExternalFront) || m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.ExternalRear))
			{
				m_MacMeas.ExtraHeadingCaptureTime = 0.0;
			}
			else
			{
				m_MacMeas.ExtraHeadingCaptureTime = 0.0;
			}
		}

		private void SetupOtherParameters()
		{
			m_MacMeas.CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			m_MacMeas.PointsInResultTrace = m_PointsInResultTrace.DefaultValue;
			// The boolean IF gain switch becomes a gain in dB: 10 when on, 0 when off.
			if ((DicUtil.SafeBind(m_data, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value)
			{
				m_MacMeas.IFGain = 10.0;
			}
			else
			{
				m_MacMeas.IFGain = 0.0;
			}
			m_MacMeas.PreSelectorOffset = (double)m_data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
			m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
			m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);
			if (m_data.SafeGet<IBooleanParameter>("PVT_AdcDither").Value)
			{
				m_MacMeas.ADCDither = AdcDither.On;
			}
			else
			{
				m_MacMeas.ADCDither = AdcDither.Off;
			}
		}

		private void SetupIFBwParameters()
		{
			if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
			{
				m_MacMeas.ArbitrarySampleRate = true;
			}
			m_MacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, true);
			m_MacMeas.IFBW = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw").Value;
			m_MacMeas.FilterShape = (RBWType)m_data.SafeGet<IEnumParameter>("PVT_IFFilterType").Value;
			m_MacMeas.TimeCorrections = (OnOff)m_data.SafeGet<IEnumParameter>("PVT_IFFlatnessOnOff").Value;
			m_MacMeas.PreFilterBW = m_data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw").Value;
		}

		private void SetMacTriggerParams()
		{
			// The peak power from the last ranging run is used only on the auto-attenuation path.
			// Otherwise a fixed -999.0 is passed in its place.
			if (m_IsAutoAttenEquipped)
			{
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_peakPowerHolder.Value);
			}
			else
			{
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, -999.0);
			}
		}

		private void SetupDiagAcqParams()
		{
			m_MacMeas.DataSourceLocationType = (LocationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
			m_MacMeas.DataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
			m_MacMeas.DataSourceSimulationType = (SimulationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
			// The sync engine is set only when auto-attenuation is equipped. It gets the same
			// data-source location, path and simulation type as the measurement, so both read from
			// the same source.
			if (m_CommonIQAcq != null)
			{
				m_CommonIQAcq.Variables["DataSourceLocationType"].Value = (LocationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType).Value;
				m_CommonIQAcq.Variables["DataSourceLocation"].Value = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
				m_CommonIQAcq.Variables["DataSourceSimulationType"].Value = (SimulationType)m_data.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceSimulationType).Value;
			}
		}

		private void AutoAtten()
		{
			// The platform database and the attenuation switches decide whether a new search is
			// needed at all. When it is not, the stored mechanical and electrical attenuations are
			// used unchanged.
			bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase"), m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value, m_InternalPreampOnOff.Value, m_IsAutoAttenEquipped);
			if (autoAttenRequired)
			{
				// The combination type is computed before the enforce flag is cleared, since that
				// flag is one of its inputs. Clearing it means a forced request is used up by this
				// run.
				AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
				m_EnforceAutoAtten.Value = false;
				DoAutoAttenuation(attCombType);
			}
		}

		private void DoAutoAttenuation(AttenCombinationType attCombType)
		{
			// This returns with no result written when no attenuator helper or peak-to-mean
			// parameter was bound. The stored peak power then stays as it was.
			if (m_AutoAttenMop == null || m_PeakToMeanRatio == null)
			{
				return;
			}
			m_AutoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
			m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
			m_AutoAttenMop.CentFreq = m_CenterFrequency.Value;
			// The search uses a fixed 25 MHz IF bandwidth for the IQ capture, while the
			// information bandwidth is passed separately.
			m_AutoAttenMop.IfBw = 2.5E+07;
			m_AutoAttenMop.IqAcqTime = m_FrameTimeTD;
			m_AutoAttenMop.MAttenInitValue = m_MechAtten.Value;
			m_AutoAttenMop.IfGainHigh = (DicUtil.SafeBind(m_data, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value;
			m_AutoAttenMop.InfoBw = m_InfoBw.Value;
			m_AutoAttenMop.AttenCombination = attCombType;
			m_AutoAttenMop.IsDitherOn = false;
			m_AutoAttenMop.IsPartialCalc = false;
			m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
			m_AutoAttenMop.PeakToMeanRatio = m_PeakToMeanRatio.Value;
			// External gain is passed as an amplitude adjustment, so the search works on levels at
			// the device rather than at the analyzer input.
			m_AutoAttenMop.AmplitudeAdjustment = GetExtGainValue();
			AutoAttenuator.AttenAndMaxPowerValueResult attenAndMaxPowerValueResult = m_AutoAttenMop.Operate();
			// The computed attenuations go into the auto-calculated parameters, not into the
			// mechanical and electrical values that SetupAttenParameters copies. The peak power is
			// later read by the trigger setup.
			m_AutoCalcElecAtten.Value = attenAndMaxPowerValueResult.EAttenValue;
			m_AutoCalcMechAtten.Value = attenAndMaxPowerValueResult.MAttenValue;
			m_peakPowerHolder.Value = attenAndMaxPowerValueResult.PeakPower;
		}

		private void SetupAttenParameters()
		{
			m_MacMeas.MechAttenuation = m_MechAtten.Value;
			m_MacMeas.ElecAttBypass = m_ElecAttenBypass.Value;
			m_MacMeas.ElecAttenuation = m_ElecAtten.Value;
			m_MacMeas.FeGain = m_FeGain.Value;
			m_MacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
			// The power range is copied only after a power-ranging run has produced one. Until
			// then the measurement keeps whatever range it already has.
			if (m_AutoPowerRangingResults.RFInputPowerRange != null)
			{
				m_MacMeas.RFInputPowerRange = m_AutoPowerRangingResults.RFInputPowerRange;
			}
			IBooleanParameter booleanParameter = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
			IEnumParameter enumParameter = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
			// External gain becomes a negative external attenuation. For example, 20 dB of preamp
			// gain gives -20 dB.
			m_MacMeas.ExternalAtten = -GetExtGainValue();
		}

		protected void AutoFeGain()
		{
			if (m_AutoFeGainMop == null)
			{
				AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
				return;
			}
			// The helper is configured while holding the shared data lock, but Operate runs after
			// the lock is released.
			lock (DataObject.SyncRoot)
			{
				m_AutoFeGainMop.CentFreq = m_CenterFrequency.Value;
				m_AutoFeGainMop.IfGainHigh = false;
				m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
				m_AutoFeGainMop.IfBw = m_InfoBw.Value;
				m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
				m_AutoFeGainMop.IqAcqTime = m_FrameTimeTD;
			}
			m_AutoRangeResults = m_AutoFeGainMop.Operate();
			_ = m_AutoRangeResults.RangeSuccess;
			// The result is written back into the front-end gain, multiport-adapter preamp and
			// peak power parameters. SetupAttenParameters then copies the front-end gain into the
			// measurement.
			m_FeGain.Value = m_AutoRangeResults.FeGain;
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
			m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
		}

		private void AutoPowerRanging()
		{
			IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			IEnumParameter preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			// When ranging is not needed, the peak power holder is refreshed from the last power
			// ranging result, once one exists.
			bool powerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase"), enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, isAutoRangingEnabled: true);
			if (powerRangingRequired)
			{
				DoPowerRanging();
				// The enforce flag is cleared after ranging, so a forced request is used up by
				// this run.
				enforceAutoAtten.Value = false;
			}
			else if (m_AutoPowerRangingResults.RFInputPowerRange != null)
			{
				m_peakPowerHolder.Value = m_AutoPowerRangingResults.PeakPower;
			}
		}

		private void DoPowerRanging()
		{
			if (m_AutoPowerRangingMop == null)
			{
				AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", m_AutoPowerRangingMop != null);
				return;
			}
			lock (DataObject.SyncRoot)
			{
				// Ranging uses the same center frequency, information bandwidth and acquisition
				// time as the other paths. It starts from the value stored under "RangeInDbm" as
				// its peak power.
				m_AutoPowerRangingMop.GeneralSetup(MeasMode.WLAN, m_CenterFrequency.Value, ifGainHigh: false, m_InfoBw.Value);
				m_AutoPowerRangingMop.AcquisitionTime = m_FrameTimeTD;
				m_AutoPowerRangingMop.IfTypeAuto = IFAutomationType.Arbitrary_Filter;
				m_AutoPowerRangingMop.PeakPower = DDUtil.ExtractDoubleVal(m_data, "RangeInDbm");
			}
			AutoPowerRanging.AutoRangeResults autoRangeResults = m_AutoPowerRangingMop.Operate();
			// The results are kept so that later setups can apply the RF input power range and
			// reuse the peak power when no new ranging is needed.
			m_AutoPowerRangingResults = autoRangeResults;
			m_peakPowerHolder.Value = autoRangeResults.PeakPower;
			IDoubleParameter autoCalcRFInputPowerRange = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			// The measured peak power is also published as the auto-calculated RF input power
			// range.
			autoCalcRFInputPowerRange.Value = autoRangeResults.PeakPower;
		}

		private void SetupWlanParameters()
		{
			// Ramp levels and the enhancement flag are looked up by name on every setup, unlike
			// the fields bound at construction.
			m_UpStartLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_UpStartLevel");
			m_MacMeas.UpStartLevel = m_UpStartLevel.Value;
			m_UpEndLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_UpEndLevel");
			m_MacMeas.UpEndLevel = m_UpEndLevel.Value;
			m_DownStartLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_DownStartLevel");
			m_MacMeas.DownStartLevel = m_DownStartLevel.Value;
			m_DownEndLevel = m_data.SafeGet<IRelativeAmplitudeParameter>("PvT_DownEndLevel");
			m_MacMeas.DownEndLevel = m_DownEndLevel.Value;
			// 1/11 × 1e-6 seconds is about 90.9 ns.
			m_MacMeas.WinTimeLen = 1.0 / 11.0 * 1E-06;
			m_PvtEnhancedState = m_data.SafeGet<IBooleanParameter>("Pvt_Enhancement");
			m_MacMeas.PvtEnhancedState = m_PvtEnhancedState.Value;
		}

		private void GetReferenceOfExtGains()
		{
			m_extGainPreamp = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
			m_extGainMS = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
			m_extGainBTS = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
			m_extGainValueSelection = m_data.SafeGet<IEnumParameter>("ExternalGainValueSelection");
		}

		/// <summary>
		/// Returns the gain of the selected external device in dB, or 0.0 when no selector or
		/// matching parameter is bound. Preamp and BTS pick their own parameters. Any other
		/// selection falls through to the MS gain, so a selection of MS with 15 dB returns 15.
		/// </summary>
		private double GetExtGainValue()
		{
			if (m_extGainValueSelection != null)
			{
				if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
				{
					if (m_extGainPreamp == null)
					{
						return 0.0;
					}
					return m_extGainPreamp.Value;
				}
				if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
				{
					if (m_extGainBTS == null)
					{
						return 0.0;
					}
					return m_extGainBTS.Value;
				}
				if (m_extGainMS == null)
				{
					return 0.0;
				}
				return m_extGainMS.Value;
			}
			return 0.0;
		}
	}
}
