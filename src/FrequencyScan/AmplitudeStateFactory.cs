/*
 * Builds the amplitude and Y-axis parameters for a measurement node: reference level and offset,
 * scale per division, mechanical attenuation and its step size, internal preamp state and band,
 * and several auxiliary values. Limits and hardware capabilities come from the platform database,
 * and display SCPI paths embed the node name. The reference level and offset take their stepping
 * from the scale-per-division parameter's key, and the attenuation providers share the attenuation
 * step-size parameter. Two nested providers compute knob steps for a value driven by another
 * parameter and for the scale per division.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.FrequencyScan
{
	[System.ComponentModel.DesignerCategory("")]
	public class AmplitudeStateFactory : StateFactoryBase
	{
		private IAmplitudeParameter		m_yRefValue;
		private IAmplitudeParameter		m_maxRefValue;
		private IAmplitudeParameter		m_maxMixerLevel;
		private IAmplitudeParameter		m_yRefValueUI;
		private IRelativeAmplitudeParameter	m_attenStep;
		private IRelativeAmplitudeParameter	m_mechanicalAtten;
		private IRelativeAmplitudeParameter	m_yScalePerDiv;
		private IRelativeAmplitudeParameter		m_refLevelOffset;		
		private IRelativeAmplitudeParameter		_refLevelOffsetUI;
		private IBooleanParameter		m_refLevelOffsetState;
		private ScaleTypeEnumParam      m_yScaleType;
        private IBooleanParameter		m_internalPreampState;
        private IEnumParameter		    m_internalPreampBand;
        private IBooleanParameter		m_internalPreampWarning;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

		/// <summary>
		/// Constructor 
		/// </summary>
		public AmplitudeStateFactory(IDataDictionary data, string MeasNode) : base(MeasNode + "AmptdYScaleStateFactory")
		{
			// get the platform database
			Hashtable gpsaDb = data.SafeGet<Hashtable>("PlatformDatabase");
            // The catalog must be loaded before the attenuation parameter below reads its disabled
            // message.
            factory = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

			// Y RefValue parameter
			m_yRefValue = new AmplitudeParameter();
			// Unit and impedance come from the shared dictionary, while the value is held
			// internally in dBm.
			m_yRefValue.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			m_yRefValue.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
			m_yRefValue.DefaultValue = m_yRefValue.Value = 0.0;

			m_yRefValue.DisplayName = "Reference Level";
			m_yRefValue.FormatString = "{0:A5}dBm";	
			m_yRefValue.Accuracy = AccuracyFactory.Fixed(2);
			m_yRefValue.InternalUnit = AntennaAmplitudeUnit.dBm;	
	
			m_yRefValue.Key = "ReferenceLevel";
			// Stored range is -170 to 100 dBm in the internal unit.
			m_yRefValue.MinValue = -170.0;
			m_yRefValue.MaxValue = 100.0;
			m_yRefValue.NanAllowed = false;
			m_yRefValue.SaveRecallType = SaveRecallType.State;
			m_yRefValue.RpgTicksPerRevolution = 24;
			// Knob and step providers receive the key of m_yScalePerDiv, so reference-level
			// stepping is tied to that parameter through the dictionary.
			m_yRefValue.RpgProvider = new RefValueRpgProvider(data, "YScalePerDiv");
			m_yRefValue.StepProvider = new RefValueStepProvider(data, "YScalePerDiv");

			SetScpiCommand(m_yRefValue, "DISPlay:" + MeasNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:RLEVel");

            // MaxReferenceLevel parameter
            m_maxRefValue = new AmplitudeParameter();
            m_maxRefValue.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_maxRefValue.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            // Holds a value under a shared name key, with no range, SCPI binding or save type set
            // here.
            m_maxRefValue.DefaultValue = m_maxRefValue.Value = 0.0;
            m_maxRefValue.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_maxRefValue.Key = NameStrings.MaxReferenceLevel;

            // Max mixer level
            m_maxMixerLevel = new AmplitudeParameter();
            m_maxMixerLevel.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            // Fixed at -10 dBm by default. It has no amplitude-unit parameter, unlike the
            // reference levels.
            m_maxMixerLevel.DefaultValue = m_maxMixerLevel.Value = -10.0;
            m_maxMixerLevel.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_maxMixerLevel.Key = "Max Mixer Level";

			// step size
			m_attenStep = new RelativeAmplitudeParameter();
			m_attenStep.Key = "Mechanical Atten Step Size";
			// The platform database must hold this entry as a boxed double, or the unboxing cast
			// throws. This parameter is built before the attenuation, whose providers take it.
			m_attenStep.Value = m_attenStep.DefaultValue =
				(double)gpsaDb["MechAttenStepSize"];
			m_attenStep.SaveRecallType = SaveRecallType.None;	// not savable parameter

			// Mechanical attenuation
			m_mechanicalAtten = new RelativeAmplitudeParameter();
			m_mechanicalAtten.Key = "Mechanical Atten";
			m_mechanicalAtten.DisplayName = "Atten (Meters)";
			m_mechanicalAtten.FormatString = "{0:F0} dB";			
			m_mechanicalAtten.Accuracy = AccuracyFactory.Fixed(0);
			m_mechanicalAtten.MinValue = 0.0;
			// The upper bound comes from the platform's maximum mechanical attenuation. The
			// default comes from AttenParamFactory.
			m_mechanicalAtten.MaxValue = (double)gpsaDb["MaxMechAttenuation"];
			m_mechanicalAtten.Value = m_mechanicalAtten.DefaultValue =
				AttenParamFactory.GetMechAttenDefaultValue();
			m_mechanicalAtten.RpgTicksPerRevolution = 24;
			// Entry quantization, step keys and knob all receive the step-size parameter object
			// itself, not a copied number.
			m_mechanicalAtten.EntryQuantizer = new MechAttenQuantizationProvider(m_attenStep);
			m_mechanicalAtten.StepProvider = new MechAttenStepProvider(this.m_attenStep);
			m_mechanicalAtten.RpgProvider = new MechAttenRpgProvider(this.m_attenStep);
			m_mechanicalAtten.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_mechanicalAtten, "[:SENSe]:POWer[:RF]:ATTenuation");
			// The same parameter also answers to the INPut attenuation path.
			SetScpiCommandAlias(m_mechanicalAtten, ":INPut:ATTenuation");

			// Display section: Scale Per Div parameter
			m_yScalePerDiv = new RelativeAmplitudeParameter();
            m_yScalePerDiv.DisplayName = Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
			m_yScalePerDiv.FormatString = "{0:F2}dB";
			m_yScalePerDiv.Accuracy = AccuracyFactory.Fixed(1);
			m_yScalePerDiv.Key = "YScalePerDiv";			
			// Scale per division is limited to 0.1 to 20 dB, defaulting to 10 dB per division.
			m_yScalePerDiv.MinValue = 0.1;
			m_yScalePerDiv.MaxValue = 20.0;
			m_yScalePerDiv.NanAllowed = false;
			m_yScalePerDiv.SaveRecallType = SaveRecallType.State;
			m_yScalePerDiv.Value = m_yScalePerDiv.DefaultValue = 10.0;
			m_yScalePerDiv.RpgTicksPerRevolution = 24;
			// The knob uses the nested provider below. The step keys use a separate provider.
			m_yScalePerDiv.RpgProvider = new ScalePerDivisionRpgProvider();
			m_yScalePerDiv.StepProvider = new ThreePPDStepProvider();

			SetScpiCommand(m_yScalePerDiv, "DISPlay:" + MeasNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:PDIVision");


			m_refLevelOffset = new RelativeAmplitudeParameter();
			m_refLevelOffset.Key = "ReferenceLevelOffset";
            m_refLevelOffset.DisplayName = "Ref Offset";
			m_refLevelOffset.Accuracy = AccuracyFactory.Fixed(2);
            m_refLevelOffset.FormatString = "{0:F2} dB";
			// The offset is limited to plus or minus 327.6 dB and steps like the reference level.
			m_refLevelOffset.MaxValue = 327.6;
			m_refLevelOffset.MinValue = -327.6;
			m_refLevelOffset.RpgTicksPerRevolution = 24;
			m_refLevelOffset.RpgProvider = new RefValueRpgProvider(data, "YScalePerDiv");
			m_refLevelOffset.StepProvider = new RefValueStepProvider(data,"YScalePerDiv");
			m_refLevelOffset.Value = m_refLevelOffset.DefaultValue = 0;
			SetScpiCommand(m_refLevelOffset, "DISPlay:" + MeasNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:RLEVel:OFFSet");

			// Offset on/off is a separate SCPI-bound boolean, independent of the offset value.
			m_refLevelOffsetState = new BooleanParameter();
			m_refLevelOffsetState.Key = "ReferenceLevelOffsetState";
			m_refLevelOffsetState.DefaultValue = false;
			m_refLevelOffsetState.Value = m_refLevelOffsetState.DefaultValue;
			SetScpiCommand(m_refLevelOffsetState, "DISPlay:" + MeasNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:RLEVel:OFFSet:STATe");

			// Key-only companion with no range or SCPI binding.
			_refLevelOffsetUI = new RelativeAmplitudeParameter(); 
			_refLevelOffsetUI.Key = "ReferenceLevelOffsetUI";
			_refLevelOffsetUI.DefaultValue = 0;
			_refLevelOffsetUI.Value = 0;

			// Reference level UI
			m_yRefValueUI = new AmplitudeParameter();
			m_yRefValueUI.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			m_yRefValueUI.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
			m_yRefValueUI.DefaultValue = m_yRefValueUI.Value = 0.0;
			m_yRefValueUI.InternalUnit = AntennaAmplitudeUnit.dBm;	
	
			m_yRefValueUI.Key = NameStrings.YReferenceLevelUI;
			m_yRefValueUI.MaxValue = 100.0;
			m_yRefValueUI.MinValue = -170.0;

			// y scale type
			m_yScaleType = new ScaleTypeEnumParam();
			m_yScaleType.Key = "Y Scale Type";			
			m_yScaleType.DefaultValue = ScaleType.Log;
			m_yScaleType.Value = m_yScaleType.DefaultValue;

            // Internal Preamp On/off and preamp band parameters
            double preampMaxFreq = (double)gpsaDb["PreampMaxFreq"];
            // A zero PreampMaxFreq means no preamp, so both preamp parameters start disabled and
            // stay disabled by default.
            bool preampAvailable = preampMaxFreq != 0;
            m_internalPreampState = new BooleanParameter();
            m_internalPreampState.Key = "Internal Preamp";
            m_internalPreampState.Value = m_internalPreampState.DefaultValue = false;
            m_internalPreampState.DefaultEnableState = m_internalPreampState.Enabled = preampAvailable;
            m_internalPreampState.SaveRecallType = SaveRecallType.State;
            // English message shown when a disabled preamp parameter is edited.
            m_internalPreampState.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                CommonResources.ErrorInvalidForConfigMessageId);
            SetScpiCommand(m_internalPreampState, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");

            m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue = PreampBand.Low;
            m_internalPreampBand.DefaultEnableState = m_internalPreampBand.Enabled = preampAvailable;
            m_internalPreampBand.SaveRecallType = SaveRecallType.State;
            m_internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                CommonResources.ErrorInvalidForConfigMessageId);
            SetScpiCommand(m_internalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");

            // Preamp warning message parameter
            m_internalPreampWarning = new BooleanParameter();
            m_internalPreampWarning.Key = "InternalPreampWarning";
            m_internalPreampWarning.DefaultValue = false;
            m_internalPreampWarning.Value = m_internalPreampWarning.DefaultValue;
            // Warning flag excluded from save and recall.
            m_internalPreampWarning.SaveRecallType = SaveRecallType.None;
        }

		/// <summary>
		/// Steps by the value of another parameter times a multiplier, at least 0.1 per step
		/// </summary>
		[System.ComponentModel.DesignerCategory("")]
		public class RefLevelRpgProvider : INumericStepProvider
		{
			/// <summary>
			/// Multiplier and dictionary key are fixed at construction. The parameter is looked up
			/// again on each step.
			/// </summary>
			private double			m_multiplier;
			private IParameter		m_param;
			private string			m_key;
			private IDataDictionary	m_data;

			public RefLevelRpgProvider(IDataDictionary data, string key, double multiplier)
			{
				m_multiplier = multiplier;
				m_data = data;
				m_key = key;
			}

			public double GetNextValue(double curVal, int stepCount)
			{
				// The lookup is repeated on every call, so the step follows the other parameter's
				// current value. It throws if the key resolves to null.
				m_param = m_data.SafeGet<IParameter>(m_key);
				if (m_param == null)
				{
					throw new Exception("Parameter one passed in contained invalid null value");
				}
				// Step is value times multiplier, with a floor of 0.1. Value 10 and multiplier 0.1
				// give a step of 1, so curVal 5 with two steps gives 7. Value 0.5 gives 0.05, so
				// 0.1 per step is used.
				if ((double)m_param.Value * m_multiplier > 0.1)
				{
					return curVal + stepCount * (double)m_param.Value * m_multiplier;
				}
				return curVal + stepCount * 0.1;
			}
		}

		/// <summary>
		/// Steps the scale per division by 0.1 below 1 and by 1 above
		/// </summary>
		[System.ComponentModel.DesignerCategory("")]
		public class ScalePerDivisionRpgProvider : INumericStepProvider
		{
			public ScalePerDivisionRpgProvider()
			{
			}

			public double GetNextValue(double curVal, int stepCount)
			{
				// Upward steps move by 0.1 below 1 and by whole units from 1 upward.
				if (stepCount > 0)
				{
					if (curVal < 1.0)
					{
						// number of 0.1 steps left up to 1
						double stepsToOne = System.Math.Round(10.0 * (1.0 - curVal));
						if (stepsToOne >= stepCount)
						{
							return curVal + 0.1 * stepCount;
						}
						// The rest of the steps go past 1 in whole units. From 0.8 with five
						// steps, two reach 1 and three more give 4.
						return stepCount + 1 - stepsToOne;
					}
					// From 1 or above, the fractional part is dropped first: 3.4 with one step
					// gives 4.
					return System.Math.Floor(curVal) + stepCount;
				}

				if (curVal > 1.0)
				{
					// Downward steps round up first, so 3.4 with one step down gives 3.
					double target = System.Math.Ceiling(curVal) + stepCount;
					if (target > 0.0)
					{
						return target;
					}
					// A target of 1 or below continues in 0.1 steps under 1. From 2 with three
					// steps down, the target is -1, which gives 0.8.
					return 1.0 + 0.1 * (target - 1.0);
				}
				// At or below 1, each step moves by 0.1 in either direction, with no clamping
				// here.
				return curVal + 0.1 * stepCount;
			}
		}
	}
}
