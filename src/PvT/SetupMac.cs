/*
 * Translates measurement and application data-dictionary parameters into settings on a
 * power-versus-time MAC engine for WiMAX OFDMA, GMSK and EDGE modes. The constructor decides which
 * auto-ranging helpers to build from the two shared acquisition engines and the platform's
 * capabilities, then caches parameter references once. SetMacOnSetup is the per-setup entry point.
 * It first runs auto attenuation, RF power ranging or front-end gain as the gain mode asks; these
 * update the shared peak power and attenuator or gain parameters. Then, under the shared data
 * lock, it copies trigger, burst sync, capture time, IF, burst detect, diagnostic source and
 * attenuator settings into the engine. ReleaseResources frees whichever helpers were built.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Physics;
using BriroDor.MAC;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.PvT
{
	/// <summary>
	/// Holds cached parameter references for one measurement mode and pushes them into one MAC
	/// engine. The GMSK and EDGE paths cast that engine to GmskEdgePvT throughout, so for those
	/// modes the engine passed to the constructor must be of that type.
	/// </summary>
	public class SetupMac
	{
		#region SetupPub

		/// <summary>
		/// Overwritten by the constructor. It selects which mode-specific parameters are bound and
		/// which branch each Setup method takes.
		/// </summary>
		private MeasMode m_MeasMode = MeasMode.WiMAXOFDMA;
		private const int  m_NumOfRegions = 26;

		/// <summary>
		/// Engine that receives every setting. All Setup methods write to it, and SetMacOnSetup
		/// asks it to both find and acquire bursts.
		/// </summary>
		private MAC.PvT m_MacMeas;
		private IBooleanParameter m_MPAdapterPreamp;
		/// <summary>
		/// Auto-ranging enable flag. The constructor forces it false when either acquisition engine
		/// is missing, and it is passed to the helpers that decide whether attenuation or power
		/// ranging must run.
		/// </summary>
		private IBooleanParameter m_isAutoRangingEnabled; 

		/// <summary>
		/// Peak power shared between steps. The attenuator, front-end gain and power ranging
		/// helpers write it, and SetMacOnSetup then hands its value to the trigger setup.
		/// </summary>
		private IDoubleParameter m_peakPowerHolder;

		// common autoranging engine that is passed from the parent measurement.
		private IMacSyncEngine m_CommonSweptAcq;
		/// <summary>
		/// IQ acquisition engine. The power ranging helper uses it, and so does the attenuator when
		/// the platform LO cannot sweep.
		/// </summary>
		private IMacSyncEngine m_CommonIqAcq;
		private AutoAttenuator m_AutoAttenMop;
		private IRelativeAmplitudeParameter m_FeGain;
		private IEnumParameter m_FeGainMode;
		private AutoFeGain m_AutoFeGainMop;
		/// <summary>
		/// Result of the last front-end gain run. Its gain, preamp state and peak power are copied
		/// into parameters right after each run.
		/// </summary>
		private AutoFeGain.AutoRangeResults m_AutoRangeResults;
		private AutoPowerRanging m_autoPowerRangingMop;

		private IDataDictionary m_data;
		private IDataDictionary m_appData;
		private IFrequencyParameter m_CenterFrequency;
		private IFrequencyParameter m_InfoBw;

		/// <summary>
		/// Bound only in WiMAX OFDMA mode. The WiMAX capture-time setup multiplies it by the number
		/// of captured frames.
		/// </summary>
		private ITimeParameter m_FrameTime;
		/// <summary>
		/// Set only for GMSK and EDGE and stays 0 in other modes. It is the unit of GSM capture
		/// time and the expected burst slot time.
		/// </summary>
		private double m_SlotTime;

		private IRelativeAmplitudeParameter m_ElecAtten;
		private IRelativeAmplitudeParameter m_MechAtten;
		private IDoubleParameter m_AutoCalcElecAtten;
		private IDoubleParameter m_AutoCalcMechAtten;
		private IBooleanParameter m_ElecAttenAvailable;
		private IBooleanParameter m_ElecAttenOnOff;
		private IBooleanParameter m_ElecAttenBypass;
		private IRelativeAmplitudeParameter m_TotalAttenuation;
		/// <summary>
		/// One-shot request. When set it forces automatic attenuation or power ranging, and
		/// AutoAtten and AutoPowerRanging clear it after their run.
		/// </summary>
		private IBooleanParameter m_EnforceAutoAtten;
		private IRelativeAmplitudeParameter m_PeakToMeanRatio;
		private IEnumParameter m_PreAdjustAtten;
		private IEnumParameter m_OptAttenMinClip;
		protected IBooleanParameter m_InternalPreampOnOff; 
		private IRelativeAmplitudeParameter m_extGainPreamp;
		private IRelativeAmplitudeParameter m_extGainMS;
		private IRelativeAmplitudeParameter m_extGainBTS;
		private IEnumParameter m_extGainValueSelection;
		/// <summary>
		/// GSM mask reference power type. It is bound only for GMSK and EDGE and is checked when
		/// selective burst sync is chosen.
		/// </summary>
		private IEnumParameter m_maskRefPwrType;
		private IEnumParameter m_modScheme;
		private IBooleanParameter m_modSchemeAuto;
		private IEnumParameter m_modSchemeHsr;
		private IBooleanParameter m_modSchemeHsrAuto;
		/// <summary>
		/// Manual method used when a modulation scheme is not auto. Its Test value turns on every
		/// demodulation flag for the burst type instead of just the chosen scheme.
		/// </summary>
		private IEnumParameter m_manualMethod;
		private IDoubleParameter m_tanAqpskAlpha;
		private IEnumParameter m_aqpskAutoDet;
		private IBooleanParameter m_gsmCarrierBpfFilterAuto;
		private IEnumParameter m_gsmCarrierBpfFilter;
		private IIntParameter m_numOfCarriers;
		private IIntParameter m_refCarrier;
		private IFrequencyParameterArray m_carrierIntervalArray;
		private IEnumParameterArray m_carrierPwrPresentArray;
		private IEnumParameter m_hsrPulseShapeFilter;
		private IEnumParameter m_nsrPulseShapeFilter;
		private IListParameter m_udefCoeffsNsrList;
		/// <summary>
		/// Tail-bit strings for each normal and HSR scheme. Each passes through
		/// ArrangeTailBitsStrings, with a length specific to that scheme, before it reaches the
		/// engine.
		/// </summary>
		private IStringParameter m_normal16qamTailBits1;
		private IStringParameter m_normal16qamTailBits2;
		private IStringParameter m_normal32qamTailBits1;
		private IStringParameter m_normal32qamTailBits2;
		private IStringParameter m_hsrQpskTailBits1;
		private IStringParameter m_hsrQpskTailBits2;
		private IStringParameter m_hsr16qamTailBits1;
		private IStringParameter m_hsr16qamTailBits2;
		private IStringParameter m_hsr32qamTailBits1;
		private IStringParameter m_hsr32qamTailBits2;

		/// <summary>
		/// Order matters here. The engines and data dictionary are stored first, then the helpers
		/// are built, and m_appData must be assigned before BindModeSpecificData, which reads
		/// peak-to-mean ratio and WiMAX frame duration from it.
		/// </summary>
		public		SetupMac(MeasMode measMode, MAC.PvT macMeas,
			IMacSyncEngine autoRangingEngineSwept, IMacSyncEngine autoRangingEngineIq,
			IDataDictionary data, IApplication parentApp)
		{
			m_MeasMode = measMode;
			m_MacMeas = macMeas;
			m_CommonSweptAcq = autoRangingEngineSwept;
			m_CommonIqAcq = autoRangingEngineIq;
			m_data = data;
			// Fetched before the engine check so that it can be switched off below when
			// auto-ranging cannot run.
			m_isAutoRangingEnabled = m_data.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

			// Instantiate the Auto Attenuator MOP
			if(m_CommonSweptAcq != null && m_CommonIqAcq != null)
			{
				// FE gain and RF power ranging objects are created when available; the attenuator
				// only when RF power ranging is not. The attenuator uses the IQ engine unless the platform
				// LO can sweep.
				if (IoUtils.AutoFeGainAvailable())
				{
					// Front-end gain ranging uses the swept engine and may exist alongside either
					// of the helpers below.
					m_AutoFeGainMop = new AutoFeGain(m_CommonSweptAcq, m_data);
					AssertUtil.DebugAssert("Unable to create " + "m_AutoFeGainMop" + " in " + "PvtMeas" + ".", m_AutoFeGainMop != null);
				}
				if (IoUtils.RFInputPowerRangingAvailable)
				{
					// Power ranging uses the IQ engine. When it is available, no attenuator helper
					// is built, so DoAutoAttenuation has nothing to run.
					m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIqAcq, m_data);
					AssertUtil.DebugAssert("Unable to create " + "m_autoPowerRangingMop" + " in " + "PvtMeas" + ".", m_autoPowerRangingMop != null);
				}
				else
				{
					// LOCanSweep is read with a direct cast, so the platform database must hold
					// that entry whenever RF power ranging is unavailable.
					Hashtable platformDatabase = m_data["PlatformDatabase"] as System.Collections.Hashtable;
					bool isSweptLoSupport = (bool)platformDatabase["LOCanSweep"];
					if (!isSweptLoSupport)
					{
						// Without a sweepable LO the attenuator works from the IQ engine. With
						// one, it uses the swept engine instead.
						m_AutoAttenMop = new AutoAttenuator(m_CommonIqAcq, m_data);
						AssertUtil.DebugAssert("Unable to create " + "m_AutoAttenMop" + " in " + "PvtMeas" + ".", m_AutoAttenMop != null);
					}
					else
					{
						m_AutoAttenMop = new AutoAttenuator(m_CommonSweptAcq, m_data);
						AssertUtil.DebugAssert("Unable to create " + "m_AutoAttenMop" + " in " + "PvtMeas" + ".", m_AutoAttenMop != null);
					}
				}
			}
			else
			{
				// Without both engines no helper objects are created, so auto-ranging is reported
				// as disabled to every later decision.
				m_isAutoRangingEnabled.Value = false;
			}

			// Get commonly used mode independent parameter references
			if(parentApp != null)
			{
				// Without a parent application m_appData stays null.
				m_appData = parentApp.DataDictionary;
			}
			// BindData caches the parameters common to all modes. BindModeSpecificData then binds
			// only those that m_MeasMode needs.
			BindData();
			BindModeSpecificData();
		}

		/// <summary>
		/// Common Measurement Parameters
		/// </summary>
		private void BindData()
		{
			// SafeGet runs once here, and the references are reused on every setup by the
			// auto-ranging helpers and SetupAttenParameters.
			m_CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_InfoBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");

			m_MechAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			m_AutoCalcMechAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
			m_ElecAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			m_AutoCalcElecAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
			m_ElecAttenAvailable = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
			m_ElecAttenOnOff = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
			m_ElecAttenBypass = m_data.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
			m_FeGain = m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
			m_FeGainMode = m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
			m_MPAdapterPreamp = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Multiport Adapter Preamp");

			m_TotalAttenuation = m_data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
			m_InternalPreampOnOff = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
			m_EnforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

			// The same parameter later receives each helper's measured peak power.
			m_peakPowerHolder = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

			m_PreAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

			// Also fills the external gain references read by GetExtGainValue.
			GetReferenceOfExtGains();

		}

		/// <summary>
		/// Mode specific parameters
		/// </summary>
		private void BindModeSpecificData()
		{
			// Read with as-casts, so a missing or differently typed entry leaves the field null.
			// DoAutoAttenuation skips its work when the peak-to-mean ratio is null.
			m_PeakToMeanRatio = m_appData["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
			m_OptAttenMinClip = m_appData["Optimize Mechanical Atten Range"] as IEnumParameter;
			
			// WiMAX binds only frame duration, from the application dictionary. GMSK and EDGE bind
			// the slot time and the full set of modulation, carrier, filter and tail-bit
			// parameters from the measurement dictionary. Any other mode binds nothing here.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_FrameTime = m_appData.SafeBind("WimaxOfdmaFrameDuration", typeof(ITimeParameter)) as ITimeParameter;
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// Fixed slot time that serves as the GSM capture unit. For example, 4 captured
					// frames give a requested capture time of about 0.0023077.
					m_SlotTime = 0.000576923076923077;
					m_maskRefPwrType = m_data.SafeBind("PvT_MaskRefPowerType",
						typeof(IEnumParameter)) as IEnumParameter;
					m_modScheme = m_data.SafeBind("ModScheme", typeof(IEnumParameter)) as IEnumParameter;
					m_modSchemeAuto = m_data.SafeBind("ModSchemeAuto", typeof(IBooleanParameter)) as IBooleanParameter;
					m_modSchemeHsr = m_data.SafeBind("ModSchemeHsr", 
						typeof(IEnumParameter)) as IEnumParameter;
					m_modSchemeHsrAuto = m_data.SafeBind("ModSchemeHsrAuto", typeof(IBooleanParameter)) as IBooleanParameter;

					m_manualMethod = m_data.SafeBind("ManualMethod", 
						typeof(IEnumParameter)) as IEnumParameter; 
					m_tanAqpskAlpha =  m_data.SafeBind("TanAqpskAlpha", 
						typeof(IDoubleParameter)) as IDoubleParameter;
					m_aqpskAutoDet =  m_data.SafeBind("AqpskAutoDet", 
						typeof(IEnumParameter)) as IEnumParameter;
					// These direct casts throw on an entry of another type, while the as-casts
					// above yield null instead.
					m_gsmCarrierBpfFilter = (IEnumParameter)m_data.SafeBind("CarrierBandpassFilter", 
						typeof(IEnumParameter));
					m_gsmCarrierBpfFilterAuto = (IBooleanParameter)m_data.SafeBind(
						"CarrierBandpassFilterAuto", 
						typeof(IBooleanParameter));

					m_numOfCarriers =  (IIntParameter)m_data.SafeBind("NumOfCarriers", 
						typeof(IIntParameter));
					m_refCarrier =  (IIntParameter)m_data.SafeBind("RefCarrier",
						typeof(IIntParameter));
					m_carrierIntervalArray =  (IFrequencyParameterArray)m_data.SafeBind("CarrierIntervalArray", 
						typeof(IFrequencyParameterArray));
					m_carrierPwrPresentArray =  (IEnumParameterArray)m_data.SafeBind("CarrierPwrPresentArray", 
						typeof(IEnumParameterArray));

					m_hsrPulseShapeFilter = m_data.SafeBind("HsrPulseShapeFilter",
						typeof(IEnumParameter)) as IEnumParameter;
					m_nsrPulseShapeFilter = m_data.SafeBind("NsrPulseShapeFilter",
						typeof(IEnumParameter)) as IEnumParameter;
					m_udefCoeffsNsrList = m_data.SafeBind("UdefFilterCoeffsList", 
						typeof(IListParameter)) as IListParameter;
					m_normal16qamTailBits1 = (IStringParameter)m_data.SafeBind("Normal16qamTailBits1", 
						typeof(IStringParameter));
					m_normal16qamTailBits2 = (IStringParameter)m_data.SafeBind("Normal16qamTailBits2", 
						typeof(IStringParameter));
					m_normal32qamTailBits1 = (IStringParameter)m_data.SafeBind("Normal32qamTailBits1", 
						typeof(IStringParameter));
					m_normal32qamTailBits2 = (IStringParameter)m_data.SafeBind("Normal32qamTailBits2", 
						typeof(IStringParameter));
					m_hsrQpskTailBits1 = (IStringParameter)m_data.SafeBind("HsrQpskTailBits1", 
						typeof(IStringParameter));
					m_hsrQpskTailBits2 = (IStringParameter)m_data.SafeBind("HsrQpskTailBits2", 
						typeof(IStringParameter));
					m_hsr16qamTailBits1 = (IStringParameter)m_data.SafeBind("Hsr16qamTailBits1", 
						typeof(IStringParameter));
					m_hsr16qamTailBits2 = (IStringParameter)m_data.SafeBind("Hsr16qamTailBits2", 
						typeof(IStringParameter));
					m_hsr32qamTailBits1 = (IStringParameter)m_data.SafeBind("Hsr32qamTailBits1", 
						typeof(IStringParameter));
					m_hsr32qamTailBits2 = (IStringParameter)m_data.SafeBind("Hsr32qamTailBits2", 
						typeof(IStringParameter));
					break;
			}
		}

		/// <summary>		
		/// This function sets MAC engine parameters 		
		/// </summary>		
		public void SetMacOnSetup()
		{
			// Send outputs to physics
			InputOutputUtility.SetOutputValues(m_appData, m_MacMeas);

			// Auto-ranging runs only when the hardware receiver frequency and power range can be
			// set. It runs before the locked block because its results, peak power and attenuator
			// or gain values, feed the settings copied there.
			if(IoUtils.HwRxCFreqAndPwrRangeSettable())
			{
					// perform autoatten
					if(((ManualAutoOff)m_FeGainMode.Value) == ManualAutoOff.ManualAutoAtten )
					{
					    AutoAtten();
					}
					// perform autofegain and/or power ranging
					else if(((ManualAutoOff)m_FeGainMode.Value) != ManualAutoOff.ManualUserSpecify)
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
			}

			// Everything below reads and writes shared parameters, so it runs under the
			// data-object lock as one step.
			lock (DataObject.SyncRoot)
			{
				// Every setup asks the engine to both find bursts and acquire.
				m_MacMeas.StepsToExecute = MAC.PvT1xev.StepsToExecuteType.FindAndAcquire;

				// Gets the peak power the auto-ranging step just stored, or the previous value
				// when none ran.
				TriggerUtils.SetMacParameters(m_MacMeas, m_data, m_peakPowerHolder.Value);

				// SetupBurstSyncType must run before SetupAcquisitionTime, because the GSM
				// capture-time code branches on the BurstSync value written here.
				SetupBurstSyncType();
				SetupAcquisitionTime();
				SetupOtherParameters();
				SetupIFBwParameters();
				SetupBurstDetectParams();
				SetupDiagAcqParams();
				// Attenuator settings go last so they carry any values the auto-ranging step
				// changed.
				SetupAttenParameters();
			}

		}

		/// <summary>
		/// Releases only the helpers the constructor built. Each may be null, depending on the
		/// engines and the platform's capabilities.
		/// </summary>
		public void ReleaseResources()
		{
			if (m_AutoAttenMop != null)
				m_AutoAttenMop.ReleaseResources();
			if (m_AutoFeGainMop != null)
				m_AutoFeGainMop.ReleaseResources();
			if (m_autoPowerRangingMop != null)
			{
				m_autoPowerRangingMop.ReleaseResources();
			}
		}
		#region IfBw

		/// <summary>
		/// GMSK and EDGE always use manual IF automation, while other modes take it from
		/// IFPathStateHelpers. Bandwidth, filter shape, flatness and pre-ADC filter bandwidth are
		/// then copied from PVT_ parameters by direct cast.
		/// </summary>
		private void SetupIFBwParameters()
		{
			if(m_MeasMode == MeasMode.GMSK || m_MeasMode == MeasMode.EDGE)  
			{
				m_MacMeas.IFTypeAuto = MAC.MiscEnums.IFAutomationType.Manual; 
			}
			else 
			{
                m_MacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(m_data, true);
			}
			    
			m_MacMeas.IFBW = ((IFrequencyParameter)m_data["PVT_InfoBw"]).Value;
			m_MacMeas.FilterShape = (BriroDor.MAC.PhysicsEnums.RBWType)(((IEnumParameter)m_data["PVT_IFFilterType"]).Value);
			m_MacMeas.TimeCorrections = (MAC.MiscEnums.OnOff)(((IEnumParameter)m_data["PVT_IFFlatnessOnOff"]).Value);
			m_MacMeas.PreFilterBW = ((IFrequencyParameter)m_data["PVT_PreAdcFilterBw"]).Value;
		}

		#endregion

		#region DiagSetupAcq
		/// <summary>
		/// Copies the diagnostic data source location type, location and simulation type to the
		/// engine. When the swept engine is present it gets the same three values, so both acquire
		/// from one source. The IQ engine is not updated here.
		/// </summary>
		private void SetupDiagAcqParams()
		{
			m_MacMeas.DataSourceLocationType = (BriroDor.MAC.PhysicsEnums.LocationType)(((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceLocationType]).Value);
			m_MacMeas.DataSourceLocation = ((IStringParameter)m_data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
			m_MacMeas.DataSourceSimulationType = (BriroDor.MAC.PhysicsEnums.SimulationType)(((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value);

			if (m_CommonSweptAcq != null)
			{
				m_CommonSweptAcq.Variables["DataSourceLocationType"].Value = (BriroDor.MAC.PhysicsEnums.LocationType)(((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceLocationType]).Value);
				m_CommonSweptAcq.Variables["DataSourceLocation"].Value = ((IStringParameter)m_data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
				m_CommonSweptAcq.Variables["DataSourceSimulationType"].Value = (BriroDor.MAC.PhysicsEnums.SimulationType)(((IEnumParameter)m_data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value);
			}
		}
		#endregion

		#region AttenSetup

		/// <summary>
		/// Perform Auto atten. Set m_AutoCalcElecAtten and m_AutoCalcMechAtten, and 
		/// use in future
		/// </summary>
		private void AutoAtten()
		{
		    // AttenParamFactory decides whether a run is needed. It uses the platform database,
		    // electrical attenuator availability and state, the enforce flag, the pre-adjust
		    // method, the internal preamp and the auto-ranging flag.
		    bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(
                m_data["PlatformDatabase"] as Hashtable,
			    m_ElecAttenAvailable.Value,
			    m_ElecAttenOnOff.Value,
			    m_EnforceAutoAtten.Value,
			    (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                m_InternalPreampOnOff.Value,
                m_isAutoRangingEnabled.Value);

			if(autoAttenRequired)
			{
				// The combination type is derived from the attenuator availability and state, the
				// enforce flag and the pre-adjust method only.
				AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(
				    m_ElecAttenAvailable.Value, 
				    m_ElecAttenOnOff.Value, 
				    m_EnforceAutoAtten.Value, 
				    (PreAdjustAttenMethod)m_PreAdjustAtten.Value);

				DoAutoAttenuation(attCombType);
				// Cleared after the run so an enforced request causes a single pass.
				// DoAutoAttenuation still sees it set while it runs.
				m_EnforceAutoAtten.Value = false;
			}
		}

		/// <summary>
		/// Do the actual AutoAttenuation calculation and assignment of attenuator values.
		/// </summary>
		/// <param name="attCombType">Atten Combination Type</param>
		private void DoAutoAttenuation(AttenCombinationType attCombType)
		{
			// Returns with nothing changed when no attenuator helper exists or the peak-to-mean
			// ratio was not bound.
			if(m_AutoAttenMop == null || m_PeakToMeanRatio == null)
			{
				return;
			}

			// copy over result from AutoAttenuation to GUI attenuator variables
			AutoAttenuator.AttenAndMaxPowerValueResult attenResult;
			// Setup reads shared parameters under the lock. Operate runs outside it, and the
			// results are written back under a second lock.
			lock(DataObject.SyncRoot)
			{
				m_AutoAttenMop.GeneralSetup(
					m_MeasMode, 
					m_CenterFrequency.Value,
					m_MechAtten.Value,
					m_PeakToMeanRatio.Value,
					m_data.SafeGet<IBooleanParameter>("IFGain").Value,
					InputOutputUtility.GetExtGainValue(m_data, true),
					m_InfoBw.Value);
			}
			attenResult = m_AutoAttenMop.Operate();
			lock (DataObject.SyncRoot)
			{
				// Calculated attenuation is stored only when a pre-adjust method is set or auto
				// attenuation is enforced. Otherwise the previous calculated values stay.
				if (!((PreAdjustAttenMethod)(m_PreAdjustAtten.Value)).Equals(PreAdjustAttenMethod.None)
					|| m_EnforceAutoAtten.Value)
				{
					m_AutoCalcElecAtten.Value = attenResult.EAttenValue;
					m_AutoCalcMechAtten.Value = attenResult.MAttenValue;					
				}
			}

			// Peak power is kept in every case, for the trigger setup that follows in
			// SetMacOnSetup.
			m_peakPowerHolder.Value = attenResult.PeakPower;
		}

		/// <summary>
		/// Sets up the front-end gain helper from centre frequency, IF gain, external gain and
		/// information bandwidth, then runs it outside the lock. It writes the chosen front-end
		/// gain, multiport adapter preamp state and peak power back to their parameters. With no
		/// helper it raises a debug assertion and returns.
		/// </summary>
		protected void AutoFeGain()
		{
			if(m_AutoFeGainMop == null)
			{
				AssertUtil.DebugAssert("Unable to create " + "m_AutoFeGainMop" + ".", m_AutoFeGainMop != null);
				return;
			}

			lock(DataObject.SyncRoot)
			{
				m_AutoFeGainMop.GeneralSetup(
					m_MeasMode, 
					m_CenterFrequency.Value,
					m_data.SafeGet<IBooleanParameter>("IFGain").Value,
					InputOutputUtility.GetExtGainValue(m_data, true),
					m_InfoBw.Value);
			}
			m_AutoRangeResults = m_AutoFeGainMop.Operate();

			bool autorangeStatus = m_AutoRangeResults.RangeSuccess;
			m_FeGain.Value = m_AutoRangeResults.FeGain;
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
			m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
		}

		/// <summary>
		/// Copies the current attenuator, gain and preamp parameters to the engine after any
		/// auto-ranging has updated them.
		/// </summary>
		private void SetupAttenParameters()
		{
			m_MacMeas.MechAttenuation = m_MechAtten.Value;
			m_MacMeas.ElecAttBypass = m_ElecAttenBypass.Value;
			m_MacMeas.ElecAttenuation = m_ElecAtten.Value;
			m_MacMeas.FeGain = m_FeGain.Value;
			m_MacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

			IBooleanParameter intPreampOn = (IBooleanParameter) m_data["Internal Preamp"];
			IEnumParameter intPreampBand = (IEnumParameter) m_data["Internal Preamp Band"];

            // Preamp mode is Band1 or Band2 only when the internal preamp is on and its band is
            // one of those. Any other band, or the preamp off, gives Off.
            if (intPreampOn.Value)
            {
                switch ((PreampBand)intPreampBand.Value)
                {
                    case PreampBand.Band1:
                        {
                            m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Band1;
                            break;
                        }
                    case PreampBand.Band2:
                        {
                            m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Band2;
                            break;
                        }
                    default:
                        {
                            m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
                            break;
                        }
                }
            }
            else
            {
                m_MacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
            }

			// External gain is sent as negative external attenuation. For example, an external
			// gain of 10 is sent as -10.
			m_MacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, true);
		}

		private void AutoPowerRanging()
		{
			// The decision needs fewer inputs than auto attenuation: the platform database, the
			// enforce flag, the pre-adjust method and the auto-ranging flag.
			bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(
				m_data["PlatformDatabase"] as Hashtable,
				m_EnforceAutoAtten.Value,
				(PreAdjustAttenMethod)m_PreAdjustAtten.Value,
				m_isAutoRangingEnabled.Value);

			if (autoPowerRangingRequired)
			{
				DoPowerRanging();
				// Cleared so that an enforced request triggers a single ranging run.
				m_EnforceAutoAtten.Value = false;
			}
		}

		/// <summary>
		/// Seeds the helper with RangeInDbm as its starting peak power and with IF gain off, then
		/// runs it. The measured peak power is stored both as the calculated RF input power range
		/// and in the shared peak power holder.
		/// </summary>
		private void DoPowerRanging()
		{
			lock (DataObject.SyncRoot)
			{
				m_autoPowerRangingMop.GeneralSetup(m_MeasMode,
								m_CenterFrequency.Value,
								false, //if gain
								m_InfoBw.Value);
				m_autoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
			}
			AutoPowerRanging.AutoRangeResults results = m_autoPowerRangingMop.Operate();

			IDoubleParameter calcRfInputPower = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			calcRfInputPower.Value = results.PeakPower;
			m_peakPowerHolder.Value = results.PeakPower;
		}
		#endregion

		#region BurstSyncParams

		/// <summary>
		/// WiMAX, and any mode not listed, copies PvT_BurstSync straight into the engine by integer
		/// cast. GMSK and EDGE also set EDGE Evolution licence flags, reset estimated carrier power
		/// mode, and map the GSM sync type.
		/// </summary>
		private void SetupBurstSyncType()
		{
			switch(m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_MacMeas.BurstSync = (MAC.PvT.BurstSyncType)((IEnumParameter)(m_data.SafeBind("PvT_BurstSync",
					typeof(IEnumParameter)) as IEnumParameter)).Value;
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					bool isEdgeEvo = false;
					bool isEdgeEvoOsc = false;
					if (m_appData != null)
					{
						// Each licence flag defaults to false when the application data, the
						// platform database or its entry is missing.
						Hashtable platformDatabase = m_appData.SafeGet<Hashtable>("PlatformDatabase");
						if (platformDatabase != null && platformDatabase["EdgeEvoLicense"] != null)
							isEdgeEvo = (bool)platformDatabase["EdgeEvoLicense"];
						if (platformDatabase != null && platformDatabase["EdgeEvoOscLicense"] != null)
							isEdgeEvoOsc = (bool)platformDatabase["EdgeEvoOscLicense"];
					}
					((GmskEdgePvT)m_MacMeas).IsEdgeEvo = isEdgeEvo;
					((GmskEdgePvT)m_MacMeas).IsEdgeEvoOsc = isEdgeEvoOsc;

					((GmskEdgePvT)m_MacMeas).IsEstimatedCarrierPwrMode = false;
					// Normal and Slot map directly, and every other GSM sync type, including
					// training sequence, becomes Selective. Each path sets the time slot, and Slot
					// also sets the slot length.
					switch((GsmBurstSyncType)((IEnumParameter)(m_data.SafeBind("Burst Sync", 
						typeof(IEnumParameter)) as IEnumParameter)).Value)
					{
						case GsmBurstSyncType.Normal: 
						{
							m_MacMeas.BurstSync = BriroDor.MAC.PvT.BurstSyncType.Normal;
							SetupTimeSlot();
							break;
						}
						case GsmBurstSyncType.Slot:
						{
							m_MacMeas.BurstSync = BriroDor.MAC.PvT.BurstSyncType.Slot;
							SetupTimeSlot();
							SetupTimeSlotLength();
							break;
						}
						default:
						{
							m_MacMeas.BurstSync = BriroDor.MAC.PvT.BurstSyncType.Selective;

							// Selective sync with Est Pk and Est Avg results in measured carrier power that is averaged
							// across estimated burst power, not measured burst power.
							if ((GsmMaskRefPowerType)m_maskRefPwrType.Value == GsmMaskRefPowerType.Avg)
							{
								((GmskEdgePvT)m_MacMeas).IsEstimatedCarrierPwrMode = true;
							}
							SetupTimeSlot();
							break;
						}
					}		
					break;
				default:
					m_MacMeas.BurstSync = (MAC.PvT.BurstSyncType)((IEnumParameter)(m_data.SafeBind("PvT_BurstSync",
						typeof(IEnumParameter)) as IEnumParameter)).Value;
					break;
			}
		}

		/// <summary>
		/// Copies the chosen time slot, and whether slot selection is on, to the GSM engine.
		/// </summary>
		private void SetupTimeSlot()
		{
			((GmskEdgePvT)m_MacMeas).TimeSlot = (m_data.SafeBind("TimeSlot",
				typeof(IIntParameter)) as IIntParameter).Value;
			((GmskEdgePvT)m_MacMeas).TimeSlotStateOn = (m_data.SafeBind("TimeSlotStateOn",
				typeof(IBooleanParameter)) as IBooleanParameter).Value;
		}

		/// <summary>
		/// Slot length is needed only for Slot sync, so only that branch calls this.
		/// </summary>
		private void SetupTimeSlotLength()
		{
			GsmTimeSlotLength timeSlotLen = (GsmTimeSlotLength)((IEnumParameter)(m_data.SafeBind("PvT_TimeSlotLength",
				typeof(IEnumParameter)) as IEnumParameter)).Value;
			((GmskEdgePvT)m_MacMeas).TimeslotLength = timeSlotLen;
		}

		#endregion

		#region AcqTimeParams

		/// <summary>
		/// Modes other than WiMAX, GMSK and EDGE leave the capture times unchanged.
		/// </summary>
		private void SetupAcquisitionTime()
		{
			switch(m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					SetupAcquisitionTimeWiMAXOFDMA();
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					SetupAcquisitionTimeGsm();
					break;
			}
		}

		/// <summary>
		/// The requested capture is the frame count times the frame duration, and one extra frame
		/// is added at the end. For example, 3 frames of 0.005 give 0.015 requested and 0.005
		/// trailing.
		/// </summary>
		private void SetupAcquisitionTimeWiMAXOFDMA()
		{
			int ncf = (m_data.SafeBind("PvT_CaptureNumFrames",
				typeof(IIntParameter)) as IIntParameter).Value;
			double dmt = (m_data.SafeBind("PvT_DisplayMarginTime",
				typeof(ITimeParameter)) as ITimeParameter).Value;
			double extraHT = (m_data.SafeBind("PvT_ExtraHeadingCaptureTime",
				typeof(ITimeParameter)) as ITimeParameter).Value;

			m_MacMeas.RequestedCaptureTime = ncf * m_FrameTime.Value;
			m_MacMeas.DisplayMarginTime = dmt;
			m_MacMeas.ExtraHeadingCaptureTime = extraHT;
			m_MacMeas.ExtraTrailingCaptureTime = m_FrameTime.Value;
		}

		/// <summary>
		/// GSM capture length is the frame count times the slot time. A trigger or RF sync delay
		/// widens the heading or the trailing margin.
		/// </summary>
		private void SetupAcquisitionTimeGsm()
		{
			int ncf = (m_data.SafeBind("PvT_CaptureNumFrames",
				typeof(IIntParameter)) as IIntParameter).Value;
			double dmt = (m_data.SafeBind("PvT_DisplayMarginTime",
				typeof(ITimeParameter)) as ITimeParameter).Value;
			double extraHT = (m_data.SafeBind("PvT_ExtraHeadingCaptureTime",
				typeof(ITimeParameter)) as ITimeParameter).Value;
			double slotMarginTime = (m_data.SafeBind("PvT_SlotMarginTime",
				typeof(ITimeParameter)) as ITimeParameter).Value;
			((GmskEdgePvT)m_MacMeas).SlotMarginTime = slotMarginTime;

			

			double absVal = 0;
			bool neg = false;
			// Slot sync uses the trigger delay only when its state is on. Other sync types always
			// use RFSyncDelay, which is also passed to the engine with its sign.
			if(m_MacMeas.BurstSync == MAC.PvT.BurstSyncType.Slot)
			{
				bool holdoffState = (m_data.SafeBind("Trigger Delay State", 
					typeof(IBooleanParameter)) as IBooleanParameter).Value;
				if(holdoffState)
				{
					double val = (m_data.SafeBind("Trigger Delay", 
						typeof(ITimeParameter)) as ITimeParameter).Value;

					double temp = val;
					if(temp < 0)
					{
						temp = -1.0 * temp;
						neg = true;
					}
					absVal = temp;
				}
			}
			else
			{
				double val = (m_data.SafeBind("RFSyncDelay", 
					typeof(ITimeParameter)) as ITimeParameter).Value;
				double temp = val;
				if(temp < 0)
				{
					temp = -1.0 * temp;
					neg = true;
				}
				((GmskEdgePvT)m_MacMeas).RfSyncDelay = val;
				absVal = temp;
			}	

			m_MacMeas.DisplayMarginTime = dmt;
			m_MacMeas.RequestedCaptureTime = ncf * m_SlotTime;
			// A negative delay lengthens the heading margin by its size, and a positive one
			// lengthens the trailing margin instead. A zero or unused delay changes neither.
			if(neg)
			{
				m_MacMeas.ExtraHeadingCaptureTime = extraHT + absVal;
			}
			else
			{
				m_MacMeas.ExtraHeadingCaptureTime = extraHT;
			}
			if(neg)
			{
				// The expression reduces to one slot time minus twice the display margin. With
				// slot 0.000577, margin 0.0001 and delay ±0.00005, a negative delay gives trailing
				// 0.000377 and heading extraHT + 0.00005, while a positive delay gives trailing
				// 0.000427.
				m_MacMeas.ExtraTrailingCaptureTime = 2.0*m_SlotTime - 2.0*dmt - m_SlotTime;
			}
			else
			{
				m_MacMeas.ExtraTrailingCaptureTime = 2.0*m_SlotTime - 2.0*dmt - m_SlotTime + absVal;
			}
		}
		#endregion

		#region OtherParams

		/// <summary>
		/// This functions sets the MAC engine variables that are not directly mapped from Gui, 
		/// such as PreselectorOffset, etc.
		/// </summary>
		private void SetupOtherParameters()
		{
			m_MacMeas.CenterFrequency = ((IFrequencyParameter)(IFrequencyParameter)m_data
				["Center Frequency"]).Value;


			// Video decimation mode follows the auto flag, and the decimation value is sent in
			// either case.
			if(((IBooleanParameter)(m_data.SafeBind("PVT_HWVideoDecimationAuto",
				typeof(IBooleanParameter)) as IBooleanParameter)).Value == true)
				m_MacMeas.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Auto;
			else
				m_MacMeas.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Manual;

			m_MacMeas.VideoDecimation = ((IIntParameter)(IIntParameter)m_data
				["PVT_HWVideoDecimation"]).Value;

			m_MacMeas.PointsInResultTrace = ((IIntParameter)(IIntParameter)m_data
				["PVT_PointsInResultTrace"]).Value;

			IBooleanParameter ifGain = m_data.SafeBind("IFGain",
				typeof(IBooleanParameter)) as IBooleanParameter;
			// IF gain on is sent as 10 and off as 0.
			if(ifGain.Value == true)
			{
				m_MacMeas.IFGain = 10;
			}
			else
			{
				m_MacMeas.IFGain = 0;
			}
			
			m_MacMeas.PreSelectorOffset = (double)((IFrequencyParameter)(IFrequencyParameter)m_data
				["Preselector Adjust"]).Value;	//UI must pass unit value

			// MicrowavePathStateUtility works out preselector use and low-band switch bypass from
			// the data dictionary.
			m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
			m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

			if(((IBooleanParameter)(IBooleanParameter)m_data
				["PVT_AdcDither"]).Value == true)
				m_MacMeas.ADCDither = MAC.PhysicsEnums.AdcDither.On;
			else
				m_MacMeas.ADCDither = MAC.PhysicsEnums.AdcDither.Off;

			switch(m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					GsmCarrierBandpassFilter bpfType 
						= (GsmCarrierBandpassFilter)m_gsmCarrierBpfFilter.Value;
					// Only GMSK and EDGE touch the multicarrier filter. It is on for any carrier
					// bandpass setting other than Off.
					if(bpfType == GsmCarrierBandpassFilter.Off)
					{
						m_MacMeas.MultiCarrierFilterState = false;
					}
					else
					{
						m_MacMeas.MultiCarrierFilterState = true;
					}
					break;
			}
		}

		#endregion

		#region BurstDetectParams

		/// <summary>
		/// Sets burst detection thresholds, expected burst widths, trigger holdoff, averaging and
		/// time reference. For GMSK and EDGE it then sets demodulation slot flags, selective sync
		/// flags, pulse shape filters and code word length.
		/// </summary>
		private void SetupBurstDetectParams()
		{
			switch(m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_MacMeas.ThresholdLevel = (m_data.SafeBind("PvT_ThresholdLvl", 
						typeof(IDoubleParameter)) as IDoubleParameter).Value;
					// A threshold type other than Abs or Rel leaves IsThresholdLevelAbs as it was.
					switch((AbsRelType) (m_data.SafeBind("PvT_ThresholdType", 
						typeof(IEnumParameter)) as IEnumParameter).Value)
					{
						case AbsRelType.Abs :
							m_MacMeas.IsThresholdLevelAbs = true;
							break;
						case AbsRelType.Rel :
							m_MacMeas.IsThresholdLevelAbs = false;
							break;
					}
					m_MacMeas.NoiseFloor = (m_data.SafeBind("PvT_NoiseFloor",
						typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value;
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					((GmskEdgePvT)m_MacMeas).BurstSearchThreshold
						= (m_data.SafeBind("BurstSearchThreshold",
							typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter).Value;

					((GmskEdgePvT)m_MacMeas).BurstSearchAmplitudeDelta = m_data.SafeGetValue<double>("PvT_BurstSearchAmplitudeDelta");
					// The GSM noise floor is reduced by the external gain, while WiMAX sends it
					// unchanged.
					m_MacMeas.NoiseFloor
						= (m_data.SafeBind("PvT_NoiseFloor",
							typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value - 
							InputOutputUtility.GetExtGainValue(m_data, true);
					break;
			}
			m_MacMeas.TimeRefOffset = (m_data.SafeBind("PvT_TimeRefOffset",
				typeof(ITimeParameter)) as ITimeParameter).Value;

			m_MacMeas.BurstSlopeThreshold = (m_data["PvT_BurstSlopeThreshold"] as IDoubleParameter).Value;
			m_MacMeas.BurstSlopeDetectPeriod = (m_data["PvT_BurstSlopeDetectPeriod"] as ITimeParameter).Value;

			// The radio device selects the WiMAX burst width below and later indexes the time
			// reference array.
			IEnumParameter<RadioDevice> radioDevice 
				= m_data.SafeBind("Radio Device",
				typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;

			switch(m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_MacMeas.AlwaysCalcSlope = true;
					int ncf = (m_data.SafeBind("PvT_CaptureNumFrames",
						typeof(IIntParameter)) as IIntParameter).Value;
					m_MacMeas.MaxNumOfBurstsToFind = ncf;

					double framedur = (m_appData.SafeBind("WimaxOfdmaFrameDuration",
						typeof(ITimeParameter)) as ITimeParameter).Value;
					// The downlink ratio is scaled by 0.01, so a value of 60 becomes 0.6.
					double downlink = (m_appData.SafeBind("WimaxOfdmaDownlinkRatio",
						typeof(IDoubleParameter)) as IDoubleParameter).Value * 0.01;
					m_MacMeas.ExpectedBurstSlotTime = framedur;

					double burstWidth =0;
			
					// BTS bursts last the downlink share of the frame and MS bursts the rest; any
					// other device leaves the width 0. For example, a 0.005 frame with ratio 60
					// gives 0.003 for BTS and 0.002 for MS, and the maximum allowed is 1.1 times
					// that.
					switch (radioDevice.Value)
					{
						case RadioDevice.BTS:
							burstWidth = framedur * downlink;
							break;
						case RadioDevice.MS:
							burstWidth = framedur * (1 - downlink);
							break;
					}
					m_MacMeas.ExpectedBurstWidthTime = burstWidth;
					m_MacMeas.MaxAllowedBurstWidthTime = 1.1*burstWidth;
					// The shortest accepted burst is one OFDMA symbol, computed by
					// GetOneSymbolDuration.
					m_MacMeas.MinAllowedBurstWidthTime = GetOneSymbolDuration();

					var triggerHoldoffState = ((IBooleanParameter) (m_appData.SafeBind("Trigger Holdoff State",
						typeof(IBooleanParameter)) as IBooleanParameter)).Value;

				    var triggerHoldoffTime = 0.00001; // 10 us following calibration sequence measurement time
					if(triggerHoldoffState)
					{
						triggerHoldoffTime = (m_appData.SafeBind("Trigger Holdoff",
							typeof(ITimeParameter)) as ITimeParameter).Value;
					}
					m_MacMeas.TriggerHoldoff = triggerHoldoffTime;
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					bool triggerHoldoffState2 = (m_data.SafeBind("Trigger Holdoff State",
											typeof(IBooleanParameter)) as IBooleanParameter).Value;
					// GSM uses a holdoff of 0 when its state is off, unlike the WiMAX default
					// above.
					double triggerHoldoffTime2 = 0;
					if (triggerHoldoffState2)
					{
						triggerHoldoffTime2 = (m_data.SafeBind("Trigger Holdoff",
							typeof(ITimeParameter)) as ITimeParameter).Value;
					}
					m_MacMeas.TriggerHoldoff = triggerHoldoffTime2;

					m_MacMeas.AlwaysCalcSlope = true;
					int ncfri = (m_data.SafeBind("PvT_CaptureNumFrames",
						typeof(IIntParameter)) as IIntParameter).Value;
					m_MacMeas.MaxNumOfBurstsToFind = ncfri;
					m_MacMeas.ExpectedBurstSlotTime = m_SlotTime;

					GsmBurstType gbt = (GsmBurstType)((IEnumParameter)(m_data.SafeBind("BurstType", 
						typeof(IEnumParameter)) as IEnumParameter)).Value;
					//note that if "track", 2nd burst is input as "Hsr"
					((GmskEdgePvT)m_MacMeas).BurstType = gbt;
					//but the burst width should use the "Normal" width
					if((int)gbt > (int)GsmBurstType.Access) gbt = GsmBurstType.Normal;
					// BurstTimes is indexed by the enum's integer value, so its order must match
					// GsmBurstType. Types beyond Access were already replaced by Normal.
					int gbi = (int)gbt;

					double bw = (GsmDefs.BurstTimes[gbi]).Time;
					double tol = (GsmDefs.BurstTimes[gbi]).Tolerance;
					m_MacMeas.ExpectedBurstWidthTime = bw;								// make this a guess.
					// The accepted width is the table time plus or minus its tolerance.
					m_MacMeas.MaxAllowedBurstWidthTime = bw + tol;
					m_MacMeas.MinAllowedBurstWidthTime = bw - tol;

					break;
			}

			IExpRepeatParameter expRepeat 
				= m_data.SafeBind("Average Mode",
				typeof(IExpRepeatParameter)) as IExpRepeatParameter;
			var whichPressed = expRepeat.Value;
			// Only Repeat sets the repeat flag; any other averaging mode clears it.
			if(whichPressed == Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Repeat)
			{
				m_MacMeas.AverageModeRepeat = true;
			}
			else
			{
				m_MacMeas.AverageModeRepeat = false;
			}

			m_MacMeas.AverageState = (m_data.SafeBind("Average State",
				typeof(IBooleanParameter)) as IBooleanParameter).Value;
			m_MacMeas.AverageCounter = (m_data.SafeBind("Average Counter",
				typeof(IIntParameter)) as IIntParameter).Value;

			// The time reference array holds one entry per radio device, indexed by the device's
			// integer value.
			m_MacMeas.TimeRef = (Keysight.SA.Data.TimeRefType)((IEnumParameterArray)(m_data.SafeBind("PvT_TimeRefArray", 
				typeof(IEnumParameterArray)) as IEnumParameterArray))[(int)radioDevice.Value].Value;

			#region coarse sync parameters
			if(m_MeasMode == MeasMode.GMSK || m_MeasMode == MeasMode.EDGE)
			{
				GsmBurstSyncType syncType = (GsmBurstSyncType)((IEnumParameter)(m_data.SafeBind("Burst Sync",
					typeof(IEnumParameter)) as IEnumParameter)).Value;
				// Training-sequence sync also sends the TSC, carrier and burst alignment settings.
				if(syncType == GsmBurstSyncType.TrainingSeq)
				{
					SetupGmskDemodBurstDetectParams();
				}


				// The engine's own mode mirrors GMSK or EDGE.
				if(m_MeasMode == MeasMode.GMSK)
				{
					((GmskEdgePvT)m_MacMeas).MeasMode = GmskEdgePvT.MeasModeEnum.Gmsk;
				}
				else if(m_MeasMode == MeasMode.EDGE)
				{
					((GmskEdgePvT)m_MacMeas).MeasMode = GmskEdgePvT.MeasModeEnum.Edge;
				}

				((GmskEdgePvT)m_MacMeas).TailBitsNB16QAM_1 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits1.Value.ToString(), 12);
				((GmskEdgePvT)m_MacMeas).TailBitsNB16QAM_2 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits2.Value.ToString(), 12);
				((GmskEdgePvT)m_MacMeas).TailBitsNB32QAM_1 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits1.Value.ToString(), 15);
				((GmskEdgePvT)m_MacMeas).TailBitsNB32QAM_2 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits2.Value.ToString(), 15);
				((GmskEdgePvT)m_MacMeas).TailBitsHBQPSK_1 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits1.Value.ToString(), 8);
				((GmskEdgePvT)m_MacMeas).TailBitsHBQPSK_2 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits2.Value.ToString(), 8);
				((GmskEdgePvT)m_MacMeas).TailBitsHB16QAM_1 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits1.Value.ToString(), 16);
				((GmskEdgePvT)m_MacMeas).TailBitsHB16QAM_2 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits2.Value.ToString(), 16);
				((GmskEdgePvT)m_MacMeas).TailBitsHB32QAM_1 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits1.Value.ToString(), 20);
				((GmskEdgePvT)m_MacMeas).TailBitsHB32QAM_2 = 
					GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits2.Value.ToString(), 20);

				// The high symbol rate flag is set only for Hsr bursts, not for NBcch.
				IEnumParameter burstType = m_data["BurstType"] as IEnumParameter;
				((GmskEdgePvT)m_MacMeas).HighSymbolRateModeFlag = ((GsmBurstType)burstType.Value 
					== GsmBurstType.Hsr) ? true : false;

				bool isSelectiveSyncEnabled = false;

				((GmskEdgePvT)m_MacMeas).ModSchemeAuto = m_modSchemeAuto.Value;

				// Selective sync counts as enabled when either the normal or the HSR scheme is
				// manual. With both on auto, the manual method is turned off.
				if(m_modSchemeAuto.Value && m_modSchemeHsrAuto.Value)
				{
					((GmskEdgePvT)m_MacMeas).ManualMethodStateOn = false;
				}
				else
				{
					isSelectiveSyncEnabled = true;
					((GmskEdgePvT)m_MacMeas).ManualMethodStateOn = true;
				}

				((GmskEdgePvT)m_MacMeas).ManualMethod 
					= (GsmManualMethod) m_manualMethod.Value;
				((GmskEdgePvT)m_MacMeas).ManualModSchemeForNormal
					= GsmLimitMask.GetBurstMode(GsmBurstType.Normal, (GsmModSchemeType)m_modScheme.Value,
						(GsmHsrModSchemeType)m_modSchemeHsr.Value);
				((GmskEdgePvT)m_MacMeas).ManualModSchemeForHsr
					= GsmLimitMask.GetBurstMode(GsmBurstType.Hsr, (GsmModSchemeType)m_modScheme.Value,
						(GsmHsrModSchemeType)m_modSchemeHsr.Value);

				#region demod slot decision
				// Every demodulation flag is cleared first and then set per burst type. NBcch
				// enables both the normal and the HSR flags.
				if(isSelectiveSyncEnabled == true)
				{
					((GmskEdgePvT)m_MacMeas).DemodEdgeNb8PskSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeNb16QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeNb32QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeHbQpskSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeHb16QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeHb32QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmNormalSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmNormalVamos1SlotFlag = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmAccessSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmSyncSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodOscDLSlot = false;

					// The Test method enables every normal or HSR scheme for the burst type.
					// Otherwise only the chosen normal scheme is enabled, and an unlisted scheme
					// enables none.
					if(((GsmManualMethod)m_manualMethod.Value) == GsmManualMethod.Test)
					{
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Normal
							|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
						{
							((GmskEdgePvT)m_MacMeas).DemodGsmNormalSlot = true;
							((GmskEdgePvT)m_MacMeas).DemodGsmNormalVamos1SlotFlag = true;
							((GmskEdgePvT)m_MacMeas).DemodEdgeNb8PskSlot = true;
							((GmskEdgePvT)m_MacMeas).DemodEdgeNb16QamSlot = true;
							((GmskEdgePvT)m_MacMeas).DemodEdgeNb32QamSlot = true;
							((GmskEdgePvT)m_MacMeas).DemodOscDLSlot = true;
						}
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Access)
						{
							((GmskEdgePvT)m_MacMeas).DemodGsmAccessSlot = true;
						}
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Sync)
						{
							((GmskEdgePvT)m_MacMeas).DemodGsmSyncSlot = true;
						}
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Hsr
							|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
						{
							((GmskEdgePvT)m_MacMeas).DemodEdgeHbQpskSlot = true;
							((GmskEdgePvT)m_MacMeas).DemodEdgeHb16QamSlot = true;
							((GmskEdgePvT)m_MacMeas).DemodEdgeHb32QamSlot = true;
						}
					}
					else
					{
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Normal
							|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
						{
							GsmModSchemeType modScheme = (GsmModSchemeType)m_modScheme.Value;
							switch(modScheme)
							{
								case GsmModSchemeType.Gmsk:
									((GmskEdgePvT)m_MacMeas).DemodGsmNormalSlot = true;
									((GmskEdgePvT)m_MacMeas).DemodGsmNormalVamos1SlotFlag = true;
									break;
								case GsmModSchemeType.Nb8Psk:
									((GmskEdgePvT)m_MacMeas).DemodEdgeNb8PskSlot = true;
									break;
								case GsmModSchemeType.Nb16Qam:
									((GmskEdgePvT)m_MacMeas).DemodEdgeNb16QamSlot = true;
									break;
								case GsmModSchemeType.Nb32Qam:
									((GmskEdgePvT)m_MacMeas).DemodEdgeNb32QamSlot = true;
									break;
								case GsmModSchemeType.Osc:
									((GmskEdgePvT)m_MacMeas).DemodOscDLSlot = true;
									break;
							}
						}
					}
					// These Access, Sync and HSR checks run after either branch. For HSR and NBcch
					// they add the chosen HSR scheme, with Qpsk used for any unlisted value.
					if(((GsmBurstType)burstType.Value) == GsmBurstType.Access)
					{
						((GmskEdgePvT)m_MacMeas).DemodGsmAccessSlot = true;
					}
					if(((GsmBurstType)burstType.Value) == GsmBurstType.Sync)
					{
						((GmskEdgePvT)m_MacMeas).DemodGsmSyncSlot = true;
					}
					if(((GsmBurstType)burstType.Value) == GsmBurstType.Hsr
						|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
					{
						GsmHsrModSchemeType hsrModScheme = (GsmHsrModSchemeType)m_modSchemeHsr.Value;
						switch(hsrModScheme)
						{
							case GsmHsrModSchemeType.SixteenQam:
								((GmskEdgePvT)m_MacMeas).DemodEdgeHb16QamSlot = true;
								break;
							case GsmHsrModSchemeType.ThirtyTwoQam:
								((GmskEdgePvT)m_MacMeas).DemodEdgeHb32QamSlot = true;
								break;
							case GsmHsrModSchemeType.Qpsk:
							default:
								((GmskEdgePvT)m_MacMeas).DemodEdgeHbQpskSlot = true;
								break;
						}
					}
				}
				else
				{
					((GmskEdgePvT)m_MacMeas).DemodEdgeNb8PskSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeNb16QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeNb32QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeHbQpskSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeHb16QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodEdgeHb32QamSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodOscDLSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmNormalSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmNormalVamos1SlotFlag = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmAccessSlot = false;
					((GmskEdgePvT)m_MacMeas).DemodGsmSyncSlot = false;
					// With both schemes on auto, all normal and HSR flags for the burst type are
					// set. Access and Sync bursts use the GMSK normal slot flag.
					if(((GsmBurstType)burstType.Value) == GsmBurstType.Normal
						|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
					{
						((GmskEdgePvT)m_MacMeas).DemodEdgeNb8PskSlot = true;
						((GmskEdgePvT)m_MacMeas).DemodEdgeNb16QamSlot = true;
						((GmskEdgePvT)m_MacMeas).DemodEdgeNb32QamSlot = true;
						((GmskEdgePvT)m_MacMeas).DemodGsmNormalSlot = true;
						((GmskEdgePvT)m_MacMeas).DemodGsmNormalVamos1SlotFlag = true;
						((GmskEdgePvT)m_MacMeas).DemodOscDLSlot = true;
					}

					if(((GsmBurstType)burstType.Value) == GsmBurstType.Hsr
						|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
					{
						((GmskEdgePvT)m_MacMeas).DemodEdgeHbQpskSlot = true;
						((GmskEdgePvT)m_MacMeas).DemodEdgeHb16QamSlot = true;
						((GmskEdgePvT)m_MacMeas).DemodEdgeHb32QamSlot = true;
					}

					// GMSK Access/Sync only 
					if(((GsmBurstType)burstType.Value) == GsmBurstType.Access
					   || ((GsmBurstType)burstType.Value) == GsmBurstType.Sync)
					{
						((GmskEdgePvT)m_MacMeas).DemodGsmNormalSlot = true;
					}
				}

				#endregion

				#region selective sync slot flags

				((GmskEdgePvT)m_MacMeas).SelectiveSyncForTscSyncFlag = false;

				// The per-scheme TSC selective sync flags are set only with training-sequence
				// sync, a manual scheme and the Test method. In every other case only the master
				// flag is cleared.
				if(syncType == GsmBurstSyncType.TrainingSeq)
				{
					if(isSelectiveSyncEnabled == true && 
						((GsmManualMethod)m_manualMethod.Value) == GsmManualMethod.Test)
					{
						((GmskEdgePvT)m_MacMeas).SelectiveSyncForTscSyncFlag = true;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNbGmskSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb8PskSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb16QamSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb32QamSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHbQpskSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHb16QamSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHb32QamSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNbOscDLSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectSyncGmskSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncTsc_selectAccessGmskSlotFlag = false;
						((GmskEdgePvT)m_MacMeas).SSyncNonTsc_selectNsrOscDlFlag = false;

						if(((GsmBurstType)burstType.Value) == GsmBurstType.Normal
							|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
						{
							// An auto normal scheme selects every normal scheme, and a manual one
							// selects only the chosen scheme.
							if(m_modSchemeAuto.Value)
							{
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNbGmskSlotFlag = true;
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb8PskSlotFlag = true;
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb16QamSlotFlag = true;
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb32QamSlotFlag = true;
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNbOscDLSlotFlag = true;
							}
							else
							{
								GsmModSchemeType modScheme = (GsmModSchemeType)m_modScheme.Value;
								switch(modScheme)
								{
									case GsmModSchemeType.Gmsk:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNbGmskSlotFlag = true;
										break;
									case GsmModSchemeType.Nb8Psk:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb8PskSlotFlag = true;
										break;
									case GsmModSchemeType.Nb16Qam:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb16QamSlotFlag = true;
										break;
									case GsmModSchemeType.Nb32Qam:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNb32QamSlotFlag = true;
										break;
									case GsmModSchemeType.Osc:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectNbOscDLSlotFlag = true;
										break;
								}
							}

						}

						if(((GsmBurstType)burstType.Value) == GsmBurstType.Hsr
							|| ((GsmBurstType)burstType.Value) == GsmBurstType.NBcch)
						{
							// The same rule applies to HSR bursts, using the HSR auto flag.
							if(m_modSchemeHsrAuto.Value)
							{
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHbQpskSlotFlag = true;
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHb16QamSlotFlag = true;
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHb32QamSlotFlag = true;
							}
							else
							{
								GsmHsrModSchemeType hsrModScheme = (GsmHsrModSchemeType)m_modSchemeHsr.Value;
								switch(hsrModScheme)
								{
									case GsmHsrModSchemeType.Qpsk:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHbQpskSlotFlag = true;
										break;
									case GsmHsrModSchemeType.SixteenQam:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHb16QamSlotFlag = true;
										break;
									case GsmHsrModSchemeType.ThirtyTwoQam:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectHb32QamSlotFlag = true;
										break;
								}
							}
						}

						// GMSK Access/Sync for selective sync only
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Access)
						{
							// Access and Sync bursts are selected only for an auto scheme or a
							// manual GMSK scheme. Other schemes leave the flag false.
							if(m_modSchemeAuto.Value)
							{
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectAccessGmskSlotFlag = true;
							}
							else
							{
								GsmModSchemeType modType = (GsmModSchemeType)m_modScheme.Value;
								switch(modType)
								{
									case GsmModSchemeType.Gmsk:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectAccessGmskSlotFlag = true;
										break;
									case GsmModSchemeType.Nb8Psk:
									case GsmModSchemeType.Nb16Qam:
									case GsmModSchemeType.Nb32Qam:
										break;
								}
							}
						}
						if(((GsmBurstType)burstType.Value) == GsmBurstType.Sync)
						{
							if(m_modSchemeAuto.Value)
							{
								((GmskEdgePvT)m_MacMeas).SSyncTsc_selectSyncGmskSlotFlag = true;
							}
							else
							{
								GsmModSchemeType modType = (GsmModSchemeType)m_modScheme.Value;
								switch(modType)
								{
									case GsmModSchemeType.Gmsk:
										((GmskEdgePvT)m_MacMeas).SSyncTsc_selectSyncGmskSlotFlag = true;
										break;
									case GsmModSchemeType.Nb8Psk:
									case GsmModSchemeType.Nb16Qam:
									case GsmModSchemeType.Nb32Qam:
										break;
								}
							}
						}
					}
				}
				#endregion

				#region Selective sync and NSR parameters
				((GmskEdgePvT)m_MacMeas).SelectiveSyncForNonTscSyncFlag = false;

				#region NSR
				// The Edge filter sends 0, and the user-defined filter sends 1 along with its
				// coefficients. Any other value leaves the engine's filter setting unchanged.
				GsmNsrPulseShapeFilter nsrTypes = 
					(GsmNsrPulseShapeFilter)m_nsrPulseShapeFilter.Value;
				switch(nsrTypes)
				{
					case GsmNsrPulseShapeFilter.Edge:
						((GmskEdgePvT)m_MacMeas).NsrPulseShapeFilter = 0;
						break;
					case GsmNsrPulseShapeFilter.UserDefined:
						((GmskEdgePvT)m_MacMeas).NsrPulseShapeFilter = 1;
						int dim1NSR = m_udefCoeffsNsrList.Value.Length;
						// The engine's coefficient array is reused when its length matches the
						// list and reallocated otherwise. Each double is then narrowed to float.
						if (((GmskEdgePvT)m_MacMeas).UserDefinedFilterCoefNsrV == null || ((GmskEdgePvT)m_MacMeas).UserDefinedFilterCoefNsrV.Length != dim1NSR)
						{
							((GmskEdgePvT)m_MacMeas).UserDefinedFilterCoefNsrV = new float[m_udefCoeffsNsrList.Value.Length];
						}
						float[] dest_arr1NSR = ((GmskEdgePvT)m_MacMeas).UserDefinedFilterCoefNsrV;
						Keysight.Ccl.Api.UI.ListValue src_arrNSR = m_udefCoeffsNsrList.Value;
						for (int num = 0; num < dim1NSR; num++)
						{
							double temp = (double)src_arrNSR[num];
							float temp2 = (float)temp;
							dest_arr1NSR[num] = temp2; 
						}
						break;
				}
				#endregion

				#region HSR
				// HSR filters map to 0 through 4 in the listed order. Hann and any unlisted value
				// give 0.
				switch((GsmHsrPulseShapeFilter)m_hsrPulseShapeFilter.Value)
				{
					case GsmHsrPulseShapeFilter.VarHann:
						((GmskEdgePvT)m_MacMeas).HsrPulseShapeFilter = 1;
						break;
					case GsmHsrPulseShapeFilter.RaisedCos:
						((GmskEdgePvT)m_MacMeas).HsrPulseShapeFilter = 2;
						break;
					case GsmHsrPulseShapeFilter.Mod2:
						((GmskEdgePvT)m_MacMeas).HsrPulseShapeFilter = 3;
						break;
					case GsmHsrPulseShapeFilter.ConvRaisedCos:
						((GmskEdgePvT)m_MacMeas).HsrPulseShapeFilter = 4;
						break;
					case GsmHsrPulseShapeFilter.Hann:
					default:
						((GmskEdgePvT)m_MacMeas).HsrPulseShapeFilter = 0;
						break;
				}
				#endregion

				// Code word length defaults to 3 and changes only for Normal or Slot sync. HSR
				// bursts use 2, 4 or 5 by HSR scheme, and other bursts use 1 to 5 by normal
				// scheme. An unlisted scheme keeps 3.
				int CWL = 3;
				if(syncType == GsmBurstSyncType.Normal || syncType == GsmBurstSyncType.Slot)
				{
					if(((GsmBurstType)burstType.Value) == GsmBurstType.Hsr)
					{
						switch((GsmHsrModSchemeType)m_modSchemeHsr.Value)
						{
							case GsmHsrModSchemeType.Qpsk:
								CWL = 2; break;
							case GsmHsrModSchemeType.SixteenQam:
								CWL = 4; break;
							case GsmHsrModSchemeType.ThirtyTwoQam:
								CWL = 5; break;
						}
					}
					else
					{
						switch((GsmModSchemeType)m_modScheme.Value)
						{
							case GsmModSchemeType.Gmsk:
								CWL = 1; break;
							case GsmModSchemeType.Osc:
								CWL = 2; break;
							case GsmModSchemeType.Nb8Psk:
								CWL = 3; break;
							case GsmModSchemeType.Nb16Qam:
								CWL = 4; break;
							case GsmModSchemeType.Nb32Qam:
								CWL = 5; break;
						}
					}
				}

				((GmskEdgePvT)m_MacMeas).CodeWordLength = CWL;
				#endregion

				((GmskEdgePvT)m_MacMeas).TanAqpskAlpha = m_tanAqpskAlpha.Value;

				((GmskEdgePvT)m_MacMeas).AqpskAutoDet = (GsmIncludeExclude) m_aqpskAutoDet.Value;

				// A manual Osc scheme forces AQPSK auto-detect to Exclude, overriding the value
				// copied just before.
				if(!(m_modSchemeAuto.Value) &&
					(GsmModSchemeType)(m_modScheme.Value) == GsmModSchemeType.Osc)
				{
					((GmskEdgePvT)m_MacMeas).AqpskAutoDet = GsmIncludeExclude.Exclude;
				}
			}

			#endregion

		}


		/// <summary>
		/// Copies the TSC, carrier and burst alignment settings for training-sequence sync. The
		/// cast requires a GmskEdgePvT engine.
		/// </summary>
		private void SetupGmskDemodBurstDetectParams()
		{
			GmskEdgePvT gmsk = (GmskEdgePvT)m_MacMeas;


			gmsk.TscStateAutoDet = (m_data.SafeBind("TSCStateAutoDet", 
				typeof(IBooleanParameter)) as IBooleanParameter).Value;
			gmsk.Carrier = (GsmCarrier)(m_data.SafeBind("Carrier", 
				typeof(IEnumParameter)) as IEnumParameter).Value;
			gmsk.BurstAlign = (GsmBurstAlign)(m_data.SafeBind("BurstAlign", 
				typeof(IEnumParameter)) as IEnumParameter).Value;
			// The carrier bandpass filter is forced Off here, whatever the CarrierBandpassFilter
			// parameter holds.
			gmsk.CarrierBandpassFilter = GsmCarrierBandpassFilter.Off;

			gmsk.Tsc = (m_data.SafeBind("TSC",
				typeof(IIntParameter)) as IIntParameter).Value;
			gmsk.TscStateAutoDet = (m_data.SafeBind("TSCStateAutoDet", 
				typeof(IBooleanParameter)) as IBooleanParameter).Value;
		}

		#endregion

		#region GetReferenceOfExtGain

		/// <summary>
		/// Each reference is fetched with an as-cast and may be null. GetExtGainValue then treats a
		/// null reference as 0.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			m_extGainPreamp = m_data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
			m_extGainMS = m_data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
			m_extGainBTS = m_data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
			m_extGainValueSelection = m_data["ExternalGainValueSelection"] as IEnumParameter;
		}

		/// <summary>
		/// Returns the preamp gain for GlobalGainPreamp, the BTS gain for BTSGain, and the MS gain
		/// for any other selection. A null selection, or a null chosen gain, gives 0.
		/// </summary>
		private double GetExtGainValue()
		{
			if (m_extGainValueSelection != null)
			{
				if ((ExtGain)m_extGainValueSelection.Value == ExtGain.GlobalGainPreamp)
				{
					return m_extGainPreamp == null ? (double)0 : m_extGainPreamp.Value;
				}
				else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTSGain)
				{
					return m_extGainBTS == null ? (double)0 : m_extGainBTS.Value;
				}
				else
				{
					return m_extGainMS == null ? (double)0 : m_extGainMS.Value;
				}
			}
			return (double)0;
		}
		#endregion

		#region OneSymDuration
		/// <summary>
		/// Symbol duration is (1 + guard fraction) divided by the nominal bandwidth times the
		/// bandwidth ratio over the FFT size. For example, bandwidth 10e6, ratio 1/1, FFT size 1000
		/// and guard 1/4 give 10000 and a duration of 0.000125.
		/// </summary>
		private double GetOneSymbolDuration()
		{
			double nominalBW = (m_appData.SafeBind("WimaxOfdmaNominalBW", typeof(IFrequencyParameter))
				as IFrequencyParameter).Value;

			// Both fractions are two-element lists holding the numerator then the denominator.
			int bwRatioNomo = System.Convert.ToInt32(
				((m_appData.SafeBind("WimaxOfdmaBwRatioFraction", typeof(IListParameter))
				as IListParameter).Value)[0]);
			int bwRatioDenomo = System.Convert.ToInt32(
				((m_appData.SafeBind("WimaxOfdmaBwRatioFraction", typeof(IListParameter))
				as IListParameter).Value)[1]);
			// Both parts are cast to double before dividing, so a ratio such as 1/4 gives 0.25
			// rather than integer 0.
			double ratio = (double)bwRatioNomo/(double)bwRatioDenomo;

			double guardIntervalNomo = System.Convert.ToInt32(
				((m_appData.SafeBind("WimaxOfdmaGuardIntervalFraction", typeof(IListParameter))
				as IListParameter).Value)[0]);
			int guardIntervalDenomo = System.Convert.ToInt32(
				((m_appData.SafeBind("WimaxOfdmaGuardIntervalFraction", typeof(IListParameter))
				as IListParameter).Value)[1]);
			double guardInterval = (double)guardIntervalNomo/(double)guardIntervalDenomo;

			int fftSize = (m_appData.SafeBind("WimaxOfdmaFFTSize", typeof(IIntParameter))
				as IIntParameter).Value;

			double samplingFreq = nominalBW * ratio/fftSize;

			double oneSymDuration = (1.0 + guardInterval) / samplingFreq;
			return oneSymDuration;
		}
		#endregion

		#endregion SetupPub
	}
}
