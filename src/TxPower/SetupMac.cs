/*
 * Copies transmit power settings from a shared data dictionary into a TxPower measurement object
 * before an acquisition, optionally running auto attenuation, auto front-end gain or auto power
 * ranging first. The constructors look up parameters by name and cache them in fields.
 * SetMacOnSetup then calls SetupAutoAttenParams, which takes the DataObject.SyncRoot lock only
 * around setup and result steps, so the Operate calls run unlocked. After that it copies
 * measurement, acquisition, IF bandwidth and diagnostic source settings inside one lock. The
 * measurement mode chosen at construction decides whether external gain includes BTS/MS gain and
 * which peak-to-mean ratio auto attenuation uses.
 */
using System;
using System.Collections;
using BriroDor.BackusDsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.TxPower
{
    using TxPower = BriroDor.MAC.TxPower;
	/// <summary>
	/// SetMacOnSetup and ResetMacAcqTime need the TxPower object passed to one of the longer
	/// constructors; the data-only constructor caches parameters but sets no measurement object.
	/// </summary>
	public class SetupMac
	{
		protected TxPower m_MacMeas;
		private IMacSyncEngine m_AutoAttenEngine;

		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.001;
		protected IDataDictionary m_data;
		private Hashtable m_PlatformDB;
		private IFrequencyParameter m_CenterFrequency;
		protected IFrequencyParameter m_InfoBw;
		private IBooleanParameter m_InternalPreampOnOff;
		private IBooleanParameter m_EnforceAutoAtten;

		private AutoAttenuator m_AutoAttenMop;
		private IBooleanParameter m_ElecAttenAvailable;
		private IBooleanParameter m_ElecAttenBypass;
		private IBooleanParameter m_ElecAttenEnable;
		private IRelativeAmplitudeParameter m_ElecAtten;
		private IRelativeAmplitudeParameter m_MechAtten;
		private IBooleanParameter m_DoYAutoScale_RfEnv;

		private IRelativeAmplitudeParameter m_FeGain;
		private IEnumParameter m_FeGainMode;
		private AutoFeGain m_AutoFeGainMop;
		private AutoFeGain.AutoRangeResults m_AutoRangeResults;
		private AutoPowerRanging m_AutoPowerRangingMop;
		private AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;
		private IBooleanParameter m_MPAdapterPreamp;

		protected IEnumParameter m_MeasMethod;
		protected IBooleanParameter m_BurstWidthAutoMan;
		protected IAmplitudeParameter m_ThresholdLevel;
		protected IEnumParameter m_ThresholdLevelType;
		protected ITimeParameter m_BurstWidthUI;

		private AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;

		private IRelativeAmplitudeParameter m_PeakToMeanRatio;
		private IEnumParameter m_PreAdjustAtten;
		private IEnumParameter m_OptAttenMinClip;
		private IBooleanParameter m_IsAutoAttenEnabled;
		private IDoubleParameter m_AutoCalcElecAtten;
		private IDoubleParameter m_AutoCalcMechAtten;
		/// <summary>
		/// True only in EDGE and GMSK modes; it is passed to GetExtGainValue by auto attenuation
		/// and by the attenuation setup.
		/// </summary>
		protected bool m_useExtGainBtsMs;
		private MeasMode m_measMode;

		/// <summary>
		/// Uses SAMS mode and skips DoSetupMac, so the platform database, the ranging operations
		/// and the auto-attenuation parameters stay unset.
		/// </summary>
		public SetupMac(IDataDictionary data)
		{
            m_measMode = MeasMode.SAMS;
			m_data = data;
			CommonConstructor(data);
		}

		public SetupMac(
			TxPower macMeas,
			IMacSyncEngine autoAttenEngine,
			AutoAttenuator autoAttenMop,
			AutoFeGain autoFeGainMop,
			IDataDictionary data,
			AutoPowerRanging autoPowerRangingMop)
		{
            // SAMS is the mode when the caller does not give one.
            m_measMode = MeasMode.SAMS;
			DoSetupMac(macMeas, autoAttenEngine, autoAttenMop, autoFeGainMop, data, autoPowerRangingMop);
		}

		public SetupMac(
			TxPower macMeas,
			IMacSyncEngine autoAttenEngine,
			AutoAttenuator autoAttenMop,
			AutoFeGain autoFeGainMop,
			IDataDictionary data,
			MeasMode measMode,
			AutoPowerRanging autoPowerRangingMop)
		{
			m_measMode = measMode;
			DoSetupMac(macMeas, autoAttenEngine, autoAttenMop, autoFeGainMop, data, autoPowerRangingMop);
		}

		private void DoSetupMac(
			TxPower macMeas,
			IMacSyncEngine autoAttenEngine,
			AutoAttenuator autoAttenMop,
			AutoFeGain autoFeGainMop,
			IDataDictionary data,
			AutoPowerRanging autoPowerRangingMop)
		{
			m_MacMeas = macMeas;
			m_AutoAttenEngine = autoAttenEngine;

			// A null operation argument leaves its field unset. The method that needs it then
			// returns early, with a debug assert for front-end gain and power ranging.
			if (autoFeGainMop != null)
			{
				m_AutoFeGainMop = autoFeGainMop;
			}

			if (autoPowerRangingMop != null)
			{
				m_AutoPowerRangingMop = autoPowerRangingMop;
			}

			if (autoAttenMop != null)
			{
				m_AutoAttenMop = autoAttenMop;
			}

			m_data = data;
			// This is a direct cast, so an entry of any other type throws here.
			m_PlatformDB = (Hashtable) data["PlatformDatabase"];

		    switch (m_measMode)
		    {
		        case MeasMode.EDGE:
		        case MeasMode.GMSK:
		            m_useExtGainBtsMs = true;
		            break;
		        default:
		            m_useExtGainBtsMs = false;
		            break;
		    }

            m_DoYAutoScale_RfEnv = data.SafeGet<IBooleanParameter>("TXP_DoYAutoScale_RfEnv");
		    // These three use "as", so an entry of another type gives null instead of throwing.
		    m_PeakToMeanRatio = data["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            m_PreAdjustAtten = data["Pre-Adjust Atten"] as IEnumParameter;
            m_OptAttenMinClip = data["Optimize Mechanical Atten Range"] as IEnumParameter;
            m_IsAutoAttenEnabled = data.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            m_AutoCalcElecAtten = data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_AutoCalcMechAtten = data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            // Auto attenuation counts as enabled only when all three optional parameters were
            // found. The flag is later passed to AutoAttenRequired.
            if ((null == m_PeakToMeanRatio) ||
                (null == m_PreAdjustAtten) ||
                (null == m_OptAttenMinClip))
		    {
		        m_IsAutoAttenEnabled.Value = false;
		    }
		    else
		    {
                m_IsAutoAttenEnabled.Value = true;
		    }

		    CommonConstructor(data);
		}

		/// <summary>
		/// Shared by every constructor; it caches the parameters that the setup steps read later
		/// through fields.
		/// </summary>
		private void CommonConstructor(IDataDictionary data)
		{
			m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_InfoBw = data.SafeGet<IFrequencyParameter>("TXP_InfoBw");
			m_InternalPreampOnOff = data.SafeGet<IBooleanParameter>("Internal Preamp");
			m_EnforceAutoAtten = data.SafeGet<IBooleanParameter>(NameStringCommon.EnforceAutoAtten);

			m_ElecAtten = data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			m_ElecAttenBypass = data.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
			m_MechAtten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

            m_MeasMethod = data.SafeGet<IEnumParameter>("TXP_MeasMethod");
		    m_BurstWidthAutoMan = data.SafeGet<IBooleanParameter>("TXP_BurstWidthAuto");
            m_ThresholdLevel = data.SafeGet<IAmplitudeParameter>("TXP_ThresholdLevel");
		    m_ThresholdLevelType = data.SafeGet<IEnumParameter>("TXP_ThresholdType");
		    m_BurstWidthUI = data.SafeGet<ITimeParameter>("TXP_BurstWidth");

            m_ElecAttenAvailable = data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_ElecAttenEnable = data.SafeGet<IBooleanParameter>("Electrical Atten State");

            m_FeGain = data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
		}

		/// <summary>
		/// Ranging runs first so that attenuation, front-end gain and trigger settings reflect its
		/// results before the remaining settings are copied under the lock. The RF envelope Y
		/// auto-scale flag is cleared last.
		/// </summary>
		public void SetMacOnSetup()
		{
			SetupAutoAttenParams();

			//Critical Section
			lock (DataObject.SyncRoot)
			{
				SetupMeasParameter();
				SetupOtherParameters();
				SetupIfBwParameters();
				SetupDiagAcqParams();
			}

			m_DoYAutoScale_RfEnv.Value = false;
		}

		/// <summary>
		/// SetupAutoAttenParams and SetupOtherParameters both set the acquisition time again from
		/// TXP_SweepTime, so the next SetMacOnSetup replaces this value.
		/// </summary>
		public void ResetMacAcqTime(double acqTime)
		{
			m_MacMeas.AcquisitionTime = acqTime;
		}

		#region Sub SetMacOnSetup

		/// <summary>
		/// With the measured-bandwidth method, above-threshold is off, and the user burst width is
		/// copied only when burst width is set to manual. Any other method measures above
		/// threshold. Threshold level, threshold type and the auto/manual flag are copied in every
		/// case.
		/// </summary>
		protected virtual void SetupMeasParameter()
		{
			if (((MeasMethod) m_MeasMethod.Value) == MeasMethod.MeasBwidth)
			{
				m_MacMeas.MeasMethodIsAboveThreshold = false;

				if (!m_BurstWidthAutoMan.Value)
				{
					m_MacMeas.BurstWidthInput = m_BurstWidthUI.Value;
				}
			}
			else
			{
				m_MacMeas.MeasMethodIsAboveThreshold = true;
			}

			m_MacMeas.ThresholdLevel = m_ThresholdLevel.Value;

			// Any threshold type other than Absolute is sent as relative.
			if (((eThresholdType)m_ThresholdLevelType.Value) == eThresholdType.Absolute)
			{
				m_MacMeas.IsThresholdLevelAbs = true;
			}
			else
			{
				m_MacMeas.IsThresholdLevelAbs = false;
			}

			m_MacMeas.MeasuredBurstWidthAutoMan = m_BurstWidthAutoMan.Value;
		}

		protected virtual void SetupOtherParameters()
		{
			// Centre frequency is read again from the dictionary here rather than taken from the
			// cached field.
			m_MacMeas.CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;

			m_MacMeas.AcquisitionTime = ((ITimeParameter) m_data["TXP_SweepTime"]).Value;

			var ifGain = (IBooleanParameter) m_data["IFGain"];

			// The IF gain switch maps to 10.0 when on and 0.0 when off.
			if (ifGain.Value)
			{
				m_MacMeas.IFGain = 10.0;
			}
			else
			{
				m_MacMeas.IFGain = 0.0;
			}

			m_MacMeas.PreSelectorOffset = (double) ((IFrequencyParameter) m_data["Preselector Adjust"]).Value;

			if (((IBooleanParameter) m_data["TXP_AdcDither"]).Value)
			{
				m_MacMeas.ADCDither = PhysicsEnums.AdcDither.SET;
			}
			else
			{
				m_MacMeas.ADCDither = PhysicsEnums.AdcDither.OFF;
			}

            m_MacMeas.BbiqIRange = (BbiqGainRange)m_data.SafeGet<IEnumParameter>("BBIQ I Range").Value;
            m_MacMeas.BbiqQRange = (BbiqGainRange)m_data.SafeGet<IEnumParameter>("BBIQ Q Range").Value;
		}

		protected virtual void SetupIfBwParameters()
		{
			// The false argument is passed through to SetIfAutomationType unchanged.
			m_MacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, false);
			m_MacMeas.IFBW = ((IFrequencyParameter) m_data["TXP_InfoBw"]).Value;
			m_MacMeas.FilterShape = (PhysicsEnums.RBWType) ((IEnumParameter) m_data["TXP_IFFilterType"]).Value;
			m_MacMeas.TimeCorrections = (MAC.MiscEnums.OnOff) ((IEnumParameter) m_data["TXP_IFFlatnessOnOff"]).Value;
		}

		private void SetupDiagAcqParams()
		{
			m_MacMeas.DataSourceLocationType = (PhysicsEnums.LocationType) ((IEnumParameter) m_data[NameStringDiagAcq.PhysicsSourceLocationType]).Value;
			m_MacMeas.DataSourceLocation = ((IStringParameter) m_data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
			m_MacMeas.DataSourceSimulationType = (PhysicsEnums.SimulationType) ((IEnumParameter) m_data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value;

			// The auto-attenuation engine gets the same data source settings as the measurement,
			// but only when an engine was supplied.
			if (m_AutoAttenEngine != null)
			{
                m_AutoAttenEngine.Variables["DataSourceLocationType"].Value = (PhysicsEnums.LocationType)((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceLocationType]).Value;
                m_AutoAttenEngine.Variables["DataSourceLocation"].Value = ((IStringParameter)m_data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
                m_AutoAttenEngine.Variables["DataSourceSimulationType"].Value = (PhysicsEnums.SimulationType)((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value;
			}
		}

		/// <summary>
		/// Runs only when the hardware can set receiver frequency and power range. Front-end gain
		/// mode Auto may run auto attenuation, Manual reuses the stored detected peak, and any
		/// other mode runs power ranging and auto front-end gain where the hardware offers them.
		/// Otherwise the trigger setup gets the fixed value -999. Attenuation parameters are copied
		/// in every case.
		/// </summary>
		private void SetupAutoAttenParams()
		{
			// Output values are copied into the measurement before any ranging reads it.
			InputOutputUtility.SetOutputValues(m_data, m_MacMeas);

			m_MacMeas.AcquisitionTime = ((ITimeParameter) m_data["TXP_SweepTime"]).Value;
			
			if (IoUtils.HwRxCFreqAndPwrRangeSettable())
			{
				if (((ManualAutoOff) m_FeGainMode.Value) == ManualAutoOff.Auto)
				{
					bool shouldDoAutoAtten =
						AttenParamFactory.AutoAttenRequired(m_PlatformDB,
						                                    m_ElecAttenAvailable.Value,
						                                    m_ElecAttenEnable.Value,
						                                    m_EnforceAutoAtten.Value,
						                                    m_PreAdjustAtten != null ? (PreAdjustAttenMethod) m_PreAdjustAtten.Value : PreAdjustAttenMethod.None,
						                                    m_InternalPreampOnOff.Value,
                                                            m_IsAutoAttenEnabled.Value);

					if (shouldDoAutoAtten)
					{
						// The enforce flag is cleared after one forced pass, and the trigger is
						// set from the new peak power.
						DoAutoAttenation(m_measMode);
						m_EnforceAutoAtten.Value = false;
						TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_AttenAndMaxPower.PeakPower);
					}
					else
					{
						// Without a new auto-attenuation pass, the trigger uses the peak level
						// stored by an earlier detection.
						var pkPower = m_data.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
						TriggerUtils.SetMacParameters(m_MacMeas, m_data, pkPower);
					}
				}
					// User wants atten set to manual
				else if (((ManualAutoOff) m_FeGainMode.Value) == ManualAutoOff.Manual)
				{
					var pkPower = m_data.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
					TriggerUtils.SetMacParameters(m_MacMeas, m_data, pkPower);
				}
					// User wants front end gain set to Keep Range
				else
				{
					// When both power ranging and auto front-end gain run, trigger parameters are
					// set twice, last from the front-end gain result.
					if (IoUtils.RFInputPowerRangingAvailable)
					{
						AutoPowerRanging();
					}

					if (IoUtils.AutoFeGainAvailable())
					{
						AutoFeGain();
					}
				}

				// After AutoFeGain this holds the newly written gain. SetupAttenParameters copies
				// it again.
				m_MacMeas.FeGain = m_FeGain.Value;
			}
			else
			{
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, -999);
			}

            SetupAttenParameters();
		}

		/// <summary>
		/// Does nothing when no auto-attenuator was supplied. Setup runs under the lock, Operate
		/// runs outside it, and results are written back under the lock.
		/// </summary>
		private void DoAutoAttenation(MeasMode measMode)
		{
			if (m_AutoAttenMop == null)
			{
				return;
			}

			// Critical Section
			lock (DataObject.SyncRoot)
			{
				var ifGain = m_data.SafeGet<IBooleanParameter>("IFGain").Value;
				double peakToMeanRatio = m_PeakToMeanRatio.Value;
			    // The switch reads the m_measMode field, the same value the only caller passes.
			    // GMSK uses 0.1, EDGE uses 3.5, and every other mode uses the standard's
			    // peak-to-mean ratio parameter.
			    switch (m_measMode)
			    {
                    case MeasMode.GMSK:
                        peakToMeanRatio = 0.1;
                        break;
                    case MeasMode.EDGE:
                        peakToMeanRatio = 3.5;
                        break;
                    default:
                        peakToMeanRatio = m_PeakToMeanRatio.Value;
                        break;
			    }

			    m_AutoAttenMop.GeneralSetup(m_measMode,
											m_CenterFrequency.Value,
											m_MechAtten.Value,
											peakToMeanRatio,
											ifGain,
											InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs),
											m_InfoBw.Value);
			}

			m_AttenAndMaxPower = m_AutoAttenMop.Operate();

		    lock (DataObject.SyncRoot)
		    {
		        // The calculated electrical and mechanical attenuation values are published only
		        // when a pre-adjust method is selected or auto attenuation was forced.
		        if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.None) || m_EnforceAutoAtten.Value)
		        {
		            m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
		            m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
		        }
		    }
		}

		/// <summary>
		/// Acts only in Keep mode, where the caller in this class invokes it; other modes just set
		/// the trigger with -999. The computed gain and multiport adapter preamp state are written
		/// back to their dictionary parameters, so later setup steps and the UI see them.
		/// </summary>
		protected void AutoFeGain()
		{
			if ((ManualAutoOff) m_FeGainMode.Value == ManualAutoOff.Keep)
			{
				if (m_AutoFeGainMop == null)
				{
					AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);

					return;
				}

				// Critical Section
				lock (DataObject.SyncRoot)
				{
					m_AutoFeGainMop.GeneralSetup(m_measMode,
					                             m_CenterFrequency.Value,
					                             m_data.SafeGet<IBooleanParameter>("IFGain").Value,
					                             InputOutputUtility.GetExtGainValue(m_data, true),
					                             1500000);
				}


				m_AutoRangeResults = m_AutoFeGainMop.Operate();

				m_FeGain.Value = m_AutoRangeResults.FeGain;
				m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_AutoRangeResults.PeakPower);
			}
			else
			{
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, -999);
			}
		}

		/// <summary>
		/// Reads the enforce flag and the pre-adjust method fresh from the dictionary. When ranging
		/// is required, the forced flag is cleared after one pass and the trigger uses the ranged
		/// peak; otherwise it uses the stored detected peak.
		/// </summary>
		private void AutoPowerRanging()
		{
			var enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			var preAdjust = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			var shouldDoAutoPowerRanging = AttenParamFactory.AutoPowerRangingRequired(m_PlatformDB,
																					   enforceAutoAtten.Value,
																					   (PreAdjustAttenMethod)preAdjust.Value,
																					   true);

			if (shouldDoAutoPowerRanging)
			{
				DoPowerRanging();
				enforceAutoAtten.Value = false;
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_AutoPowerRangingResults.PeakPower);
			}
			else
			{
				var pkPower = m_data.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, pkPower);
			}
		}

		/// <summary>
		/// The ranging operation starts from the RangeInDbm value as its peak power. Its result is
		/// kept for the trigger setup and also published as AutoCalcRFInputPowerRange.
		/// </summary>
		private void DoPowerRanging()
		{
			var ifGain = m_data.SafeGet<IBooleanParameter>("IFGain").Value;

			if (m_AutoPowerRangingMop == null)
			{
				AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", m_AutoPowerRangingMop != null);

				return;
			}

			// Critical Section
			lock (DataObject.SyncRoot)
			{
				m_AutoPowerRangingMop.GeneralSetup(m_measMode,
												   m_CenterFrequency.Value,
												   ifGain,
												   m_InfoBw.Value);

				m_AutoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
			}

			var rangingResults = m_AutoPowerRangingMop.Operate();
			m_AutoPowerRangingResults = rangingResults;
            var autoCalcRFInputPowerRange = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
		    autoCalcRFInputPowerRange.Value = rangingResults.PeakPower;
		}

		/// <summary>
		/// Copies attenuation and front-end gain into the measurement. The second input attenuation
		/// is sent only while its parameter is enabled; otherwise the measurement keeps whatever
		/// value it had.
		/// </summary>
		private void SetupAttenParameters()
		{
			m_MacMeas.MechAttenuation = m_MechAtten.Value;
			m_MacMeas.ElecAttBypass = m_ElecAttenBypass.Value;
			m_MacMeas.ElecAttenuation = m_ElecAtten.Value;
			var secondInputAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
			if (secondInputAtten.Enabled)
			{
				m_MacMeas.SecondInputAttenuation = secondInputAtten.Value;
			}

			m_MacMeas.FeGain = m_FeGain.Value;
			m_MacMeas.FeGainMode = (ManualAutoOff) m_FeGainMode.Value;

			var internalPreamp = (IBooleanParameter) m_data["Internal Preamp"];
			var internalPreampBand = (IEnumParameter) m_data["Internal Preamp Band"];

			// Preamp bands OnLow and OnFull map to their physics modes. Any other band, or preamp
			// off, gives OFF.
			if (internalPreamp.Value)
			{
				switch ((PreampBand) internalPreampBand.Value)
				{
						case PreampBand.OnLow:
								m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.ON_LOW;
								break;

						case PreampBand.OnFull:
								m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.ON_FULL;
								break;

						default:
								m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.OFF;
								break;
				}
			}
			else
			{
						m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.OFF;
			}

            // External attenuation is the negated external gain after subtracting the reference
            // level offset. For example, gain 10 with offset 3 gives 7, so ExternalAtten is -7.
            // The offset is skipped when that entry is missing or of another type.
            var extGain = InputOutputUtility.GetExtGainValue(m_data, m_useExtGainBtsMs);
		    var RefLevelOffsetUI = m_data["ReferenceLevelOffsetUI"] as IRelativeAmplitudeParameter;
		    if (RefLevelOffsetUI != null)
		    {
		        extGain -= RefLevelOffsetUI.Value;
		    }

            m_MacMeas.ExternalAtten = -(extGain);
		}

		#endregion Sub SetMacOnSetup
	}
}
