//**********************************************************************************
// GPSA amplitude parameter factory classes
//
//	custom classes for GPSAMeasurement
//**********************************************************************************

using System;
using System.Collections;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.GPSA
{
	/// <summary>
	/// Amplitude parameter factory to create parameters in GPSA
	/// </summary>
	[DesignerCategoryAttribute("")]  
	public class AmplitudeParamFactory : BriroDor.Measurements.SharedAmplitudeStateFactory
	{
		private IAmplitudeParameter _refLevel;
		private IAmplitudeParameter _heatLimitedMaxRefLevel;
		private IRelativeAmplitudeParameter _elecAttenuation;
		private IRelativeAmplitudeParameter _mechAttenuation;
		private IRelativeAmplitudeParameter _secondInputAtten;
		private IRelativeAmplitudeParameter _totalAttenuation;
		private IRelativeAmplitudeParameter _totalAttenMechElec;
		private IRelativeAmplitudeParameter _totalAttenuationTo50;
		private IRelativeAmplitudeParameter _FeGain;
		private IEnumParameter _FeGainMode;
		private IBooleanParameter _mechAttenAuto;
		private IBooleanParameter _savedMechAttenAuto;
		private IRelativeAmplitudeParameter _attenStep;
		private AttenStepEnumParam _attenStepEnum;
		private IRelativeAmplitudeParameter _mechAttenOffset;

		private IBooleanParameter _elecAttenOn;
		private BriroDor.Measurements.ScaleTypeEnumParam _yScaleType;
		
		private IBooleanParameter _scpiPreampOn;				//'SCPI pream on
		private BriroDor.Measurements.PreampBandEnumParam _scpiPreampBand;			//preamp band low/high
		private PreampModeEnumParam _preampMode;				//preamp mode
		private IFrequencyParameter _preampMaxFreq;				//Preamp max freq 
		private IAmplitudeParameter _maxMixerLevel;				//max mixer level
		private IEnumParameter _maxMixerLevelRule;			// max mixer level rule manual or auto down
		private IFrequencyParameter _preselectorAdjust;				//preselector adjust in GPSA only GPS) 
		private IEnumParameter _preselectorSelect;				//preselector S/Tune select/
		private IBooleanParameter _internalPreampWarning;		//when preamp on, and ref level is "best dynamic range" enabled, and value is checked
		private IBooleanParameter _tenDbStepOnly;				//when link to RB, constrain the step to be 10dBm.
		private ImmediateAction _autoLevel;
		private IIntParameter _numberOfDivisions;
		private IAmplitudeParameter _rfInputPowerRange;
		private IRelativeAmplitudeParameter _MixerLevelOffset;
		
		private static int _attenRpgRate = 24;
		[DesignerCategoryAttribute("")]  
		public class AttenSetProvider : INumericQuantizationProvider<double>
		{
			IDataDictionary _data;
			/// <summary>
			/// construct this provider for a given measurement
			/// </summary>
			/// <param name="state">state containing validation parameters</param>

			public AttenSetProvider(IDataDictionary state)
			{
				_data = state;
			}
			#region INumericQuantizationProvider<double> Members

			/// <summary>
			/// Typed entries are snapped to the current mechanical step size. For example, 7 dB
			/// with a 2 dB step becomes 8 dB.
			/// </summary>
			public double AdjustValue(double candidate)
			{
				IRelativeAmplitudeParameter atten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
				return AdjustAttenVal(candidate, (int)atten.Value);
			}

			#endregion
		}

		[DesignerCategoryAttribute("")]  
		public class AttenStepProvider : INumericStepProvider<double>
		{
			IDataDictionary _data;
			/// <summary>
			/// construct this provider for a given measurement
			/// </summary>
			/// <param name="state">state containing validation parameters</param>

			public AttenStepProvider(IDataDictionary state)
			{
				_data = state;
			}
			#region INumericStepProvider<double> Members

			/// <summary>
			/// One key press moves by exactly one step of the current mechanical step size, read
			/// from state at call time.
			/// </summary>
			public double GetNextValue(double curVal, int stepCount)
			{
				IRelativeAmplitudeParameter atten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
				double value;
				if(stepCount < 0)
				{
					// A step down that would land below 6 dB is refused and the current value is
					// kept. For example, from 10 dB with a 10 dB step, the result would be 0, so
					// it stays at 10. Unlike the knob provider, there is no partial move to 6.
					if(curVal - atten.Value< 6)
					{
						value = curVal;	//FFT RMS 903XA not support 0dB atten
					}
					else 
					{

						value = curVal - atten.Value;
					}
				}
				else 
				{
					value = curVal + atten.Value;
				}
				// Both directions end in AdjustAttenVal, so the result is always a multiple of the
				// step or zero.
				value = AdjustAttenVal(value, (int)atten.Value);
				return value;
			}

			#endregion
		}
		//MX270780 - GPSA and VTA behaviors for attenuation
		[DesignerCategoryAttribute("")]  
		public class AttenRpgProvider : INumericStepProvider<double>
		{
			IDataDictionary _data;
			/// <summary>
			/// construct this provider for a given measurement
			/// </summary>
			/// <param name="state">state containing validation parameters</param>

			public AttenRpgProvider(IDataDictionary state)
			{
				_data = state;
			}


			#region INumericStepProvider<double> Members
			/// <summary>
			/// A knob turn moves by numTicks whole steps at once, for example -8 ticks * 2 dB = -16
			/// dB. The result is then snapped by AdjustAttenVal.
			/// </summary>
			public double GetNextValue(double curVal, int numTicks)
			{
				IRelativeAmplitudeParameter atten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");	
				double value;
				// The step size is read from the same state key on every call, so a change to the
				// step parameter takes effect on the next knob turn without rebuilding this
				// provider.
				double attenStepsize = (double)_data.SafeGet<IDataObject>("Mechanical Atten Step Size").Value;
				double attenDelta = numTicks * attenStepsize;

				if(attenDelta < 0)
				{
					// Turning down never goes below 6 dB. From 20 dB with a -16 dB delta, the
					// result stops at 6, not 4. A value already at or below 6 is left where it is
					// rather than raised.
					if(curVal + attenDelta <= 6)
					{
						if (curVal <= 6)
						{
							value = curVal;	//FFT RMS 903XA not supported 0dB attenuation
						}
						else 
						{
							value = 6;
						}
					}
					else 
					{
						value = curVal + attenDelta;
					}
				}
				else 
				{
					value = curVal + attenDelta;
				}
				value = AdjustAttenVal(value, (int)atten.Value);
				return value;
			}
			#endregion		
		}

		/// <summary>
		/// These values are the allowed Y-axis division counts, used to quantize NumberOfDivisions.
		/// </summary>
		public static readonly double[] RatioTable = 
			new[] {6.0, 8, 10,12,16,20};
		private static int _maxMixerLevelRpgRate = 24;
		public AmplitudeParamFactory(GPSAMeasurement gpsaMeas, IDataDictionary state, IApplication parent)			//AMREF_CHANGE: add gpsa explicit reference
			: base(state, parent, null, "YRefValue", "Y Scale Type", null)				//modified at Revision 63
		{
			//*********CAUTION**************
			//We have a generic factory for amp params since it may encapsulate many 
			//func factories, but its class/state keys should be GPSA-specific.
			//*********CAUTION**************
			
			//  Set up defaults in the state up here


			Hashtable platformDb = state.SafeGet<Hashtable>("PlatformDatabase");

			//-- VTA reference level (offset)
			_refLevelUI.DisplayName = "Reference Level";	

			// Reentrant calls are allowed because setting the reference level can trigger a
			// measurement update that sets it again.
			_refLevelUI.AllowReentrantCalls = true;			// Required to avoid a measurement infinite loop
			// The upper limit comes from the platform database, so it differs per instrument. The
			// lower limit is fixed at -170.
			_refLevelUI.MaxValue = (double)platformDb["MaxRefLevel"];
			_refLevelUI.MinValue = -170.0;
			_refLevel = new AmplitudeParameter();
			_refLevel.Key = "ReferenceLevel";				//GPSA key for ref level
			_refLevel.DefaultValue = 0;

			_heatLimitedMaxRefLevel = new AmplitudeParameter();    // this is required for adding 80PT MAX REF LEVEL
			_heatLimitedMaxRefLevel.AmplitudeUnit = state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			_heatLimitedMaxRefLevel.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");
			_heatLimitedMaxRefLevel.Key = "MaxRefLevel_HeatLimited";		// key for ref level
			_heatLimitedMaxRefLevel.DisplayName = "Max Ref Level HeatLmited";

			_heatLimitedMaxRefLevel.Accuracy = AccuracyFactory.Fixed(2);
			_heatLimitedMaxRefLevel.FormatString = "{0:F2}dBm";
			_heatLimitedMaxRefLevel.DefaultValue = (double)platformDb["MaxRefLevel"];
			_heatLimitedMaxRefLevel.Value = _heatLimitedMaxRefLevel.DefaultValue;

			// When the external RF input key is absent, min, max and default collapse to the
			// platform MaxRefLevel. This makes the heat-limited level a fixed value.
			if(platformDb["MaxRefLevel_ExtRFIinput"] != null)
			{
				_heatLimitedMaxRefLevel.MaxValue = (double)platformDb["MaxRefLevel_ExtRFIO"];
				_heatLimitedMaxRefLevel.MinValue = (double)platformDb["MaxRefLevel_ExtRFIinput"];
			}
			else
			{
				_heatLimitedMaxRefLevel.MinValue = _heatLimitedMaxRefLevel.MaxValue = _heatLimitedMaxRefLevel.DefaultValue;
				
			}

			

			_mechAttenuation = new RelativeAmplitudeParameter();
			_mechAttenuation.Key = "Mechanical Atten";
			_mechAttenuation.DisplayName = "Input Mech Atten";
			_mechAttenuation.Accuracy = AccuracyFactory.Fixed(0);        // REQ from SA team, see  MIMS -962
			_mechAttenuation.FormatString = "{0:F0}dB";
			_mechAttenuation.MaxValue = (double)platformDb["MaxMechAttenuation"];
			_mechAttenuation.MinValue = (double)0;
			_mechAttenuation.EntryQuantizer = new AttenSetProvider(state);
			_mechAttenuation.StepProvider = new AttenStepProvider(state);
			_mechAttenuation.RpgProvider = new AttenRpgProvider(state);
			// The knob rate is shared with electronic attenuation, so both move at the same number
			// of ticks per revolution.
			_mechAttenuation.RpgTicksPerRevolution = _attenRpgRate;
			_mechAttenuation.DefaultValue = BriroDor.Measurements.AttenParamFactory.GetMechAttenDefaultValue();

			_mechAttenAuto = new BooleanParameter();
			_mechAttenAuto.Key = "Mechanical Atten Auto";
			_mechAttenAuto.DefaultValue = true;

			_savedMechAttenAuto = new BooleanParameter();
			_savedMechAttenAuto.Key = "SavedMechAttenAuto";
			_savedMechAttenAuto.DefaultValue = true;

			_attenStep = new RelativeAmplitudeParameter();
			_attenStep.Key = "Mechanical Atten Step Size";
			// The platform step size chooses between two layouts. A 2 dB platform allows steps of
			// 2 or 10 dB. Any other platform fixes the step at 10 dB and disables it.
			double attenStepsize =  (double)platformDb["MechAttenStepSize"];
			if(attenStepsize == 2)
			{
				double[] attenSeq = new[] {2.0, 10};
				ExplicitSequence seq = new ExplicitSequence(attenSeq);
				ExplicitSequenceProvider seqProv = new ExplicitSequenceProvider(seq);

				_attenStep.DisplayName = "Mech Atten Step";
				_mechAttenuation.Accuracy = AccuracyFactory.Fixed(0);
				_attenStep.FormatString = "{0:F0}dB";
				_attenStep.DefaultValue = 2;
				_attenStep.Value = _attenStep.DefaultValue;
				_attenStep.MaxValue = 10;
				_attenStep.MinValue = 2;
				// Entry is limited to the explicit sequence, so only 2 or 10 can be set, matching
				// the Min/Max above.
				_attenStep.EntryQuantizer = seqProv;
			}
			else
			{
				_attenStep.DisplayName = "N/A";
				_attenStep.DefaultValue = 10;
				_attenStep.Value = 10;
				_attenStep.MaxValue = 10;
				_attenStep.MinValue = 10;
				_attenStep.Enabled = false;
				_attenStep.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NotAvailableNow);
				_attenStep.SaveRecallType = SaveRecallType.All;
			}
			_attenStepEnum = new AttenStepEnumParam();
			_attenStepEnum.Key = "MechanicalAttenStepEnum";	
			// The enum default follows the same platform step size test, so it agrees with
			// _attenStep's default.
			if(attenStepsize == 2)
			{
				_attenStepEnum.DefaultValue = AttenStepSelect.Two;
			}
			else
			{
				_attenStepEnum.DefaultValue = AttenStepSelect.Ten;
			}

			_mechAttenOffset = new RelativeAmplitudeParameter();
			_mechAttenOffset.Key = "LegacyAttOffset";
			_mechAttenOffset.DisplayName = "Mech Atten Offset";
			_mechAttenOffset.Accuracy = AccuracyFactory.Fixed(0);        // REQ from SA team, see  MIMS -962
			_mechAttenOffset.FormatString = "{0:F0}dB";
			_mechAttenOffset.MaxValue = (double)platformDb["MaxMechAttenuation"];
			_mechAttenOffset.MinValue = (double)0;
			_mechAttenOffset.DefaultValue = 0;

			_FeGain = new RelativeAmplitudeParameter();
			_FeGain.Key = "FrontEnd Gain";
			_FeGain.DisplayName = "FeGain";
			_FeGain.Accuracy = AccuracyFactory.Fixed(0);	
			_FeGain.FormatString = "{0:F0}dB";
			_FeGain.MaxValue = (double)platformDb["MaxFeGain"];
		    _FeGain.MinValue = (double)platformDb["MinFeGain"];
			_FeGain.DefaultValue = 0;
			_FeGain.Value = _FeGain.DefaultValue;
			// Both gain and gain mode use the same hardware availability check as their default
			// enable state, so they are enabled or disabled together.
			_FeGain.DefaultEnableState = IoUtils.FeGainAvailable();
			_FeGain.Enabled = this._FeGain.DefaultEnableState;

			_FeGainMode = new EnumParameter<ManualAutoOff>(true);
			_FeGainMode.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.FrIfIsMade);
			_FeGainMode.Key = "FrontEnd Gain Mode";
			// Auto is the default only where auto front-end gain or RF input power ranging exists.
			// Otherwise the mode starts Off.
			_FeGainMode.DefaultValue = (IoUtils.AutoFeGainAvailable() || IoUtils.RFInputPowerRangingAvailable) ? ManualAutoOff.Auto : ManualAutoOff.Off;
			_FeGainMode.Value = _FeGainMode.DefaultValue;
			_FeGainMode.DefaultEnableState = IoUtils.FeGainAvailable();
			_FeGainMode.Enabled = this._FeGainMode.DefaultEnableState;
		
			_elecAttenOn = new BooleanParameter();
			_elecAttenOn.Key = "Electrical Atten State";
			_elecAttenOn.DefaultValue = false;
			_elecAttenOn.AllowReentrantCalls = true;                // Required to avoid a measurement infinite loop
			_elecAttenOn.DisabledErrorMessage = "Electronic attenuator unavailable in current state";

			_elecAttenuation = new RelativeAmplitudeParameter();
			_elecAttenuation.Key = "Electrical Atten";
			_elecAttenuation.DisplayName = "Elec Atten";
			_elecAttenuation.Accuracy = AccuracyFactory.Fixed(0);
			_elecAttenuation.FormatString = "{0:F0}dB";
			// Electronic attenuation runs from 0 to 24 dB in 1 dB steps, for both keys and knob.
			_elecAttenuation.MaxValue = 24;
			_elecAttenuation.MinValue = (double)0;
			_elecAttenuation.Accuracy = AccuracyFactory.Fixed(0);
			_elecAttenuation.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.FrEatIfUnavail);
			_elecAttenuation.StepProvider = new LinearSequenceProvider(1);
			_elecAttenuation.RpgProvider = new LinearSequenceProvider(1);
			_elecAttenuation.RpgTicksPerRevolution = _attenRpgRate;
			_elecAttenuation.DefaultValue = 0;

			bool isRfInput2Avail = InputOutputUtility.IsRfInput2AvailableSupportedByMeas(state);
			AttenDatabaseMgr attenMgr = new AttenDatabaseMgr(state);
			IAttenDatabase attenData = attenMgr.SecondInputAttenDb;

			_secondInputAtten = new RelativeAmplitudeParameter();
			_secondInputAtten.Key = "SecondInputAtten";
			_secondInputAtten.DisplayName = "Full Range Atten";
			_secondInputAtten.Accuracy = AccuracyFactory.Fixed( 0 );
			_secondInputAtten.FormatString = "{0:F0}dB";
			_secondInputAtten.MaxValue = attenData.MaxAtten;
			_secondInputAtten.MinValue = attenData.MinAtten;
			_secondInputAtten.EntryQuantizer = new Measurements.SecondAttenSetProvider();
			_secondInputAtten.StepProvider = new SecondAttenSequenceProvider( SecondAttenSetProvider.Atten2Table );
			_secondInputAtten.RpgProvider = new SecondAttenSequenceProvider( SecondAttenSetProvider.Atten2Table );
			_secondInputAtten.RpgTicksPerRevolution = 8;
			// Full range attenuation starts at its maximum. It is enabled only when RF input 2 is
			// supported by this measurement and the attenuation database reports it as available.
			_secondInputAtten.DefaultValue = _secondInputAtten.MaxValue;
			_secondInputAtten.DefaultEnableState = _secondInputAtten.Enabled = isRfInput2Avail && attenData.Available;  // See the catalog for RFMmWave Attenuation Availability
			_secondInputAtten.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NovaRfInput2Avail);

			//Total Atten mech elec and Total Atten .
			_totalAttenMechElec = new RelativeAmplitudeParameter();
			_totalAttenMechElec.Key = "TotalAttenMechElec";
			_totalAttenMechElec.Accuracy = AccuracyFactory.Fixed(0);
			_totalAttenMechElec.FormatString = "{0:F0}dB";
			// These limits are sums of the component limits, so mechanical and electronic
			// attenuation must be built before this point.
			_totalAttenMechElec.MaxValue = _mechAttenuation.MaxValue + _elecAttenuation.MaxValue;
			_totalAttenMechElec.MinValue = _mechAttenuation.MinValue + _elecAttenuation.MinValue;
			_totalAttenMechElec.DefaultValue = _mechAttenuation.DefaultValue + _elecAttenuation.DefaultValue;
			_totalAttenMechElec.SaveRecallType = SaveRecallType.All;
			
			_totalAttenuation = new RelativeAmplitudeParameter();
			_totalAttenuation.Key = "TotalAtten";
			_totalAttenuation.Accuracy = AccuracyFactory.Fixed(0);
			_totalAttenuation.FormatString = "{0:F0}dB";
			_totalAttenuation.MaxValue = _totalAttenMechElec.MaxValue + _secondInputAtten.MaxValue;
			_totalAttenuation.MinValue = _totalAttenMechElec.MinValue + _secondInputAtten.MinValue;
			// The default counts mechanical and electronic attenuation only. The second input
			// attenuation is excluded here, though its range is included in Min/Max.
			_totalAttenuation.DefaultValue = _mechAttenuation.DefaultValue + _elecAttenuation.DefaultValue;		//00068103 - removed second atten aplitude, because CW tracking generator is below spec, so do not control it at this time
			_totalAttenuation.SaveRecallType = SaveRecallType.All;


			
			_totalAttenuationTo50 = new RelativeAmplitudeParameter();
			_totalAttenuationTo50.Key = "TotalAttenTo50";
			_totalAttenuationTo50.Accuracy = AccuracyFactory.Fixed(0);
			_totalAttenuationTo50.FormatString = "{0:F0}dB";
			_totalAttenuationTo50.MaxValue = _totalAttenMechElec.MaxValue + _secondInputAtten.MaxValue;
			_totalAttenuationTo50.MinValue = _totalAttenMechElec.MinValue + _secondInputAtten.MinValue;
			// This total includes the second input attenuation default, unlike TotalAtten.
			_totalAttenuationTo50.DefaultValue = _mechAttenuation.DefaultValue + _elecAttenuation.DefaultValue + _secondInputAtten.DefaultValue;
			_totalAttenuation.SaveRecallType = SaveRecallType.All;
			
			//Scpi YScaleType
			_yScaleType = new BriroDor.Measurements.ScaleTypeEnumParam();
			_yScaleType.Key = "Y Scale Type";
			// Log scale is set here as both default and value, not taken from the shared Y scale
			// type.
			_yScaleType.DefaultValue = ScaleType.Log;	//Don't use shared YScale Type, because  GPSA state instantiation is after this - issue: when load state, it would reset the value to its initial value
			_yScaleType.Value = _yScaleType.DefaultValue;	//51630  Mid-Int 2: Linear YScale is not enabled in GPSA

			//MX Scpi preamp max freq
			_preampMaxFreq = new FrequencyParameter();
			_preampMaxFreq.Key = "PreampMaxFreq";
			_preampMaxFreq.FormatString = "{0:A4}Hz";
			_preampMaxFreq.Value = _preampMaxFreq.DefaultValue = (double)platformDb["PreampMaxFreq"];    //SCPI  mims151
			_preampMaxFreq.SaveRecallType = SaveRecallType.All;

			// A platform preamp max frequency of 0 disables preamp state, band and mode together.
			// Each gets the not-available message.
			bool enablePreamp = _preampMaxFreq.Value != 0;					//51693 when maxfreq=0, disable preamp
			

			//make scpi pre amp on
			_scpiPreampOn = new BooleanParameter();
			_scpiPreampOn.Key = "Internal Preamp";
			_scpiPreampOn.DefaultValue = false;
			if (!enablePreamp)
			{
				_scpiPreampOn.Enabled = false;
				_scpiPreampOn.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NotAvailableNow);
			}
			else
			{
				_scpiPreampOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.IntPreampPreset);
			}

			//make scpi preamp band
			_scpiPreampBand = new BriroDor.Measurements.PreampBandEnumParam();
			_scpiPreampBand.Key = "Internal Preamp Band";
			_scpiPreampBand.DefaultValue = PreampBand.Low;
			if (!enablePreamp)
			{
				_scpiPreampBand.Enabled = false;
				_scpiPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NotAvailableNow);
			}
			else
			{
				_scpiPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.IntPreampPreset);
			}
			//Mx68205 add scpi preamp mode control
			_preampMode = new PreampModeEnumParam();
			_preampMode.Key = "Internal Preamp Mode";
			_preampMode.DefaultValue = Keysight.SA.Data.PreampMode.LowBand;
			if (!enablePreamp)
			{
				_preampMode.Enabled = false;
				_preampMode.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NotAvailableNow);
			}
			//mx314299 upper hoa  Max Mixer Level (Scpi)
			_maxMixerLevel = new AmplitudeParameter();
			_maxMixerLevel.AmplitudeUnit = state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			_maxMixerLevel.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");
			_maxMixerLevel.Key = "Max Mixer Level";
			_maxMixerLevel.DisplayName = "Max Mixer Level";
			_maxMixerLevel.Accuracy = AccuracyFactory.Fixed(2);
			_maxMixerLevel.FormatString = "{0:F2}dBm";
			_maxMixerLevel.DefaultValue = -10;
			_maxMixerLevel.Value = _maxMixerLevel.DefaultValue;
			_maxMixerLevel.MaxValue = 0;
			_maxMixerLevel.MinValue = -50.0;
			// Keys step the max mixer level in 10 dB, while the knob moves 1 dB at a time, within
			// -50 to 0 dBm.
			_maxMixerLevel.StepProvider = new LinearSequenceProvider(10);
			_maxMixerLevel.RpgProvider = new LinearSequenceProvider(1);
			_maxMixerLevel.RpgTicksPerRevolution = _maxMixerLevelRpgRate;

			//MX314299 max mixer level rule
			_maxMixerLevelRule = new EnumParameter<MaxMixerLevelRule>(true);
			_maxMixerLevelRule.Key = "Max Mixer Level Rule";
			_maxMixerLevelRule.Value = MaxMixerLevelRule.Auto;
			_maxMixerLevelRule.DisplayName = "Max Mixer Lvl Rule";
			_maxMixerLevelRule.DefaultValue = MaxMixerLevelRule.Auto;

			// Preselector adjust is taken from state if already present. It may be null, so only a
			// non-null value gets its message.
			_preselectorAdjust = state["Preselector Adjust"] as IFrequencyParameter;
			if(_preselectorAdjust != null)
			{
				_preselectorAdjust.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PsaPresetMode);
			}
			//MX314300 preselector type
			_preselectorSelect = new PreselectorTypeEnumParam();
			_preselectorSelect.Key = "Preselector Select";
			_preselectorSelect.DefaultValue = PreselectorType.Speed;
			_preselectorSelect.Value = PreselectorType.Speed;
			// Reentrant calls are allowed here, as for reference level and electronic attenuation
			// state.
			_preselectorSelect.AllowReentrantCalls = true;
			_preselectorSelect.Enabled = true;		

			//51633 add checkbox for disabling BDR when preamp is on
			_internalPreampWarning = new BooleanParameter();
			_internalPreampWarning.Key = "InternalPreampWarning";
			_internalPreampWarning.DefaultValue = false;
			_internalPreampWarning.Value = _internalPreampWarning.DefaultValue;
			_internalPreampWarning.SaveRecallType = SaveRecallType.All;

			//mims112400, allow step size ten db only
			_tenDbStepOnly = new BooleanParameter();
			_tenDbStepOnly.Key = "TenDbStepOnly";
			_tenDbStepOnly.DefaultValue = false;
			_tenDbStepOnly.Value = _tenDbStepOnly.DefaultValue;
			_tenDbStepOnly.SaveRecallType = SaveRecallType.All;

			//scpi no of divisionos
			_numberOfDivisions = new IntParameter();
			_numberOfDivisions.Key = "NumberOfDivisions";
			_numberOfDivisions.DisplayName = "Number Of Divisions";
			_numberOfDivisions.DefaultValue = 10;
			_numberOfDivisions.Value = 10;
			// Entry is quantized to the RatioTable values 6, 8, 10, 12, 16 and 20. The 6 to 20
			// limits match the ends of that table.
			_numberOfDivisions.MinValue = 6;
			_numberOfDivisions.MaxValue = 20;
			ExplicitSequence numOfDivRatios = new ExplicitSequence(RatioTable);
			_numberOfDivisions.EntryQuantizer = new ExplicitSequenceProvider(numOfDivRatios);
			//AutoLevel - Immediate Action parameter, used to invoke  Do Autolevel Command
			_autoLevel = new ImmediateAction();
			// The immediate action calls back into the measurement that owns this factory, so
			// gpsaMeas must not be null.
			_autoLevel.CallbackDelegate = new Action(gpsaMeas.DoAutoLevel);
			DataDictionary.Add("AutoLevel", _autoLevel);

			//MX: 43141 RF input Power Range for VSA Meas Factory
			_rfInputPowerRange = new AmplitudeParameter();
			_rfInputPowerRange.Key = "RangeInDbm";
			_rfInputPowerRange.DisplayName = "RF Range Value";
			_rfInputPowerRange.MinValue = -100; 
			_rfInputPowerRange.MaxValue = 100;
			_rfInputPowerRange.DefaultValue = 0;
			_rfInputPowerRange.Value = _rfInputPowerRange.DefaultValue;
			// Keys and knob use the same provider, with arguments 2 and 1 respectively. Typed
			// values are rounded with a ceiling quantizer.
			_rfInputPowerRange.StepProvider = new RfInputPowerRangStepProvider(state, 2);
			_rfInputPowerRange.RpgProvider = new RfInputPowerRangStepProvider(state, 1);
			_rfInputPowerRange.EntryQuantizer = new CeilingQuantizer();
			_rfInputPowerRange.SaveRecallType = (SaveRecallType)22;
			_rfInputPowerRange.FormatString = "{0:F0}dBm";
			_rfInputPowerRange.FormattedValue = "20.000 dBm";
			_rfInputPowerRange.Enabled = true;
			_rfInputPowerRange.CustomerVisible = true;

			//MX:43141 RF input Power Range Mixer Level offset parameter. Used to store offset value.
			//Use RMS KOFFSet = 1. So it is data only.
			IRelativeAmplitudeParameter globalOffset = new RelativeAmplitudeParameter();
			// This unit value is only used as the 1 dB step for the mixer level offset below.
			globalOffset.Value = 1;
			_MixerLevelOffset = new RelativeAmplitudeParameter();
			_MixerLevelOffset.Accuracy = new FixedAccuracy(0);
			_MixerLevelOffset.DefaultValue = 0;;
			_MixerLevelOffset.FormatString = "{0:F0}dB";
			_MixerLevelOffset.MaxValue = 30;
			_MixerLevelOffset.Key = "Mixer Level Offset";
			_MixerLevelOffset.MinValue = -34;
			_MixerLevelOffset.Value = _MixerLevelOffset.DefaultValue;
			// The offset moves 1 dB per key press or knob tick, within -34 to 30 dB, with no entry
			// quantizer.
			_MixerLevelOffset.StepProvider = new LinearSequenceProvider(globalOffset.Value);
			_MixerLevelOffset.RpgProvider = new LinearSequenceProvider(globalOffset.Value);
			_MixerLevelOffset.EntryQuantizer = null;
			_MixerLevelOffset.SaveRecallType = (SaveRecallType)22;

			// This must run last, after every parameter has its initial value and limits, so the
			// SCPI binding sees them.
			ConnectScpi(isRfInput2Avail);	// have to do it here because we need the initial values to post bad limits, etc.

		}

		/// <summary>
		/// Connect up things to the ScpiExtender object
		/// </summary>
		private void ConnectScpi(bool isRfInput2Avail)
		{
			ScpiExtender scpi = _scpiExtender;

			// With no SCPI extender, none of the commands are bound, and the parameters work from
			// the front panel only.
			if(scpi != null)
			{
				//FeGain-Scpi command when query mode,for both GPSA and VTA, scpi query cmd the same, scpi control cmd is the same
				scpi.SetScpiCommand(_FeGain, ScpiStrings.ServPowFeGain);			//00063296 get fegain from server
				scpi.SetScpiQuery(_FeGain, ScpiStrings.ServPowFeGain);

				scpi.SetScpiCommand(_FeGainMode, ScpiStrings.ServPowFeGainMode);
				scpi.SetScpiQuery(_FeGainMode, ScpiStrings.ServPowFeGainMode);

				//attenuation-Scpi command when query mode,for both GPSA and VTA, scpi query cmd the same, scpi control cmd is the same
				scpi.SetScpiCommand(_mechAttenuation, "[:SENSe]:POWer[:RF]:ATTenuation");
				scpi.SetScpiQuery(_mechAttenuation, "[:SENSe]:POWer[:RF]:ATTenuation");

				scpi.SetScpiCommand(_mechAttenAuto, "[:SENSe]:POWer[:RF]:ATTenuation:AUTO");
				scpi.SetScpiQuery(_mechAttenAuto, "[:SENSe]:POWer[:RF]:ATTenuation:AUTO");

				scpi.SetScpiCommand(_attenStep, "[:SENSe]:POWer[:RF]:ATTenuation:STEP[:INCRement]");
				scpi.SetScpiQuery(_attenStep, "[:SENSe]:POWer[:RF]:ATTenuation:STEP[:INCRement]");

				scpi.SetScpiCommand(_elecAttenOn, "[:SENSe]:POWer[:RF]:EATTenuation:STATe");
				scpi.SetScpiQuery(_elecAttenOn, "[:SENSe]:POWer[:RF]:EATTenuation:STATe");

				scpi.SetScpiCommand(_elecAttenuation, "[:SENSe]:POWer[:RF]:EATTenuation");
				scpi.SetScpiQuery(_elecAttenuation, "[:SENSe]:POWer[:RF]:EATTenuation");

				//YScale
				string scpiCmdPrefix = "DISPlay:WINDow:TRACe:Y[:SCALe]:SPACing";
				scpi.SetScpiCommand(_yScaleType, scpiCmdPrefix);
				scpi.SetScpiQuery(_yScaleType, scpiCmdPrefix);


				//preamp - Scpi control command prefix & query for Pre Amp State, Preamp Band
				scpi.SetScpiCommand(_scpiPreampOn, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");
				scpi.SetScpiQuery(_scpiPreampOn, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");

				scpi.SetScpiCommand(_scpiPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");
				scpi.SetScpiQuery(_scpiPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");
				
				//mx314299 ref level - Scpi control command prefix & query for max mixer level
				scpi.SetScpiCommand(_maxMixerLevel, "[:SENSe]:POWer[:RF]:MIXer:RANGe[:UPPer]");
				scpi.SetScpiQuery(_maxMixerLevel, "[:SENSe]:POWer[:RF]:MIXer:RANGe[:UPPer]");

				//mx314299 ref level - Scpi control command prefix & query for max mixer level rule
				scpi.SetScpiCommand(_maxMixerLevelRule, "[:SENSe]:POWer[:RF]:MIXer:RULEs");
				scpi.SetScpiQuery(_maxMixerLevelRule, "[:SENSe]:POWer[:RF]:MIXer:RULEs");

				//preselector tuning scpi
				scpi.SetScpiCommand(_preselectorSelect, "[:SENSe]:POWer[:RF]:PADJust:PRESelector");
				scpi.SetScpiQuery(_preselectorSelect, "[:SENSe]:POWer[:RF]:PADJust:PRESelector");
				

				
				//no of division
				scpi.SetScpiCommand(_numberOfDivisions, "DISPlay:WINDow:TRACe:Y[:SCALe]:NDIVision");
				scpi.SetScpiQuery(_numberOfDivisions, "DISPlay:WINDow:TRACe:Y[:SCALe]:NDIVision");

				scpi.SetScpiCommand(_mechAttenOffset, ":DIAGnostic:SAPi:MAOFfset");
				scpi.SetScpiQuery(_mechAttenOffset, ":DIAGnostic:SAPi:MAOFfset");
				
				// The Autolevel scpi is not available in FFT RMS. In that case, use the diagnostic autolevel
				string autoLevelScpiBase;
				// The sense autolevel command is used only when the AUTOLEVEL feature is enabled.
				// Otherwise the diagnostic autolevel command is bound to the same action.
				if(BriroDor.Types.UnsupportedFeature.Enabled("AUTOLEVEL"))
				{
					autoLevelScpiBase = "[:SENSe]:POWer[:RF]:ALEVel";
				}
				else
				{
					autoLevelScpiBase = ":DIAGnostic:ALEVel";			//00065433 UnSupported Feature -  Diag Autolevel
				}
				scpi.SetImmediateActionCommand(_autoLevel, autoLevelScpiBase);

				// Full range attenuation gets a SCPI command only when RF input 2 is supported,
				// matching its enable state in the constructor.
				if (isRfInput2Avail)
				{
					

					scpi.SetScpiCommand(_secondInputAtten, "[:SENSe]:POWer[:RF]:FRATten");
					scpi.SetScpiQuery(_secondInputAtten, "[:SENSe]:POWer[:RF]:FRATten");
				}

				//MX: 43141 RF Range - In RMS bE, RF Range Control for VSA mode
				if(IoUtils.RFInputPowerRangingAvailable)
				{
					scpi.SetScpiCommand(_rfInputPowerRange, ScpiStrings.SensPowRfRange);
					scpi.SetScpiQuery(_rfInputPowerRange, ScpiStrings.SensPowRfRange);

					scpi.SetScpiCommand(_MixerLevelOffset, ScpiStrings.SensPowRfRangeMixOffset);
					scpi.SetScpiQuery(_MixerLevelOffset, ScpiStrings.SensPowRfRangeMixOffset);
				}
			}
		}

		/// <summary>
		/// Round an attenuation candidate up to a multiple of the attenuation step
		/// </summary>
		/// <param name="candidate">requested attenuation</param>
		/// <param name="attenStep">attenuation step size</param>
		public static double AdjustAttenVal(double candidate, int attenStep)
		{
			// Zero is returned untouched, so a request for 0 dB is never rounded up to one step.
			// attenStep must be non-zero, because the modulo below divides by it.
			if(candidate == 0)
			{
				return candidate;
			}
			// The 0.4 dB allowance means values just above a whole dB round down, not up. For
			// example, 8.4 becomes 8.0, ceiling gives 8, and with a 2 dB step that stays 8. A
			// value of 7.3 becomes 6.9, ceiling gives 7, the remainder is 1, so the result is 8.
			candidate -= 0.4;
			candidate = Math.Ceiling(candidate);
			// The remainder is taken on the whole-dB value. Any positive remainder moves the
			// result up to the next multiple of the step. For example, 10.5 with a 10 dB step
			// becomes 11, then 20. A negative candidate gives a remainder of zero or less and is
			// returned after the ceiling only.
			float remainder = (int)candidate % attenStep;
			if(remainder > 0)
			{
				// The truncating divide plus one gives the next multiple above. For example, 11 /
				// 10 gives 1 step, so the result is 2 * 10 = 20.
				int steps = (int)(candidate / attenStep);
				return attenStep * (steps + 1);
			}
			return candidate;
		}

		/// <summary>
		///ref level parameter
		/// </summary>
		public IAmplitudeParameter RefLevel
		{
			get { return _refLevel; }
		}
		public IRelativeAmplitudeParameter FeGain
		{
			get { return _FeGain; }
		}
		public IEnumParameter FeGainMode
		{
			get { return _FeGainMode; }
		}
		/// <summary>
		///atten parameter
		/// </summary>
		public IRelativeAmplitudeParameter ElecAttenuation
		{
			get { return _elecAttenuation; }
		}

		public IRelativeAmplitudeParameter MechAttenuation
		{

			get { return _mechAttenuation; }
		}
		/// <summary>
		///total attenuation parameter
		/// </summary>
		public IRelativeAmplitudeParameter TotalAttenuation
		{
			get { return _totalAttenuation; }
		}

		public IBooleanParameter MechAttenAuto
		{
			get { return _mechAttenAuto; }
		}

		public IRelativeAmplitudeParameter AttenStep
		{
			get { return _attenStep; }
		}
		public AttenStepEnumParam AttenStepEnum
		{
			get { return _attenStepEnum; }
		}
		public IRelativeAmplitudeParameter MechAttenOffset
		{
			get { return _mechAttenOffset; }
		}
		/// <summary>
		///electronic atten on
		/// </summary>
		public IBooleanParameter ElecAttenOn
		{
			get { return _elecAttenOn; }
		}

		public PreampModeEnumParam PreampMode
		{
			get { return _preampMode; }
		}
		/// <summary>
		///Max Mixer Level
		/// </summary>
		public IAmplitudeParameter MaxMixerLevel
		{
			get { return _maxMixerLevel; }
		}
		public BriroDor.Measurements.ScaleTypeEnumParam YScaleType
		{
			get { return _yScaleType; }
		}
		/// <summary>
		///Preselector Adjust  ( not avaliable in VSA assuming it simply goes away
		/// </summary>
		public IFrequencyParameter PreselectorAdjust
		{
			get { return _preselectorAdjust; }
			set { _preselectorAdjust = value; }
		}

		/// <summary>
		///MX: 43141 RMS RF Input Power Range
		/// </summary>
		public IAmplitudeParameter RfInputPowerRange
		{
			
			get { return _rfInputPowerRange; }
		}

		/// <summary>
		///MX: 43141 RMS. RfInput Power Range Mixer level offset parameter
		/// </summary>
		public IRelativeAmplitudeParameter MixerLevelOffset
		{
			get { return _MixerLevelOffset; }
		}
	}
}
