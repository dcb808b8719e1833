/*
 * Declares the settings of the "MeasSetup" state group and binds most of them to SCPI commands.
 * The constructor first gives each parameter object its key, limits, step sizes, default and
 * current value, and then registers command strings for them. The LO mapping from the platform
 * database sets the bounds and default of the phase-noise option. Keys are literals except the
 * bandwidth key, which comes from NameStrings.SetupInfoBw. Most of the literal keys equal
 * constants in NameStrings, so a key changed in one place must be changed in the other.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
	[DesignerCategory("")]
	public class MeasSetupStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Each parameter object is created here with no settings. InitializeDataObjects fills it
		/// in and SetScpis binds it, and the factory holds it for its whole lifetime.
		/// </summary>
		private IEnumParameter m_EVMRef = new EnumParameter<EVMRefEnum>(false, null);
		private IIntParameter m_NumDemodSymbols = new IntParameter();
		private IFrequencyParameter m_SymbolRate = new FrequencyParameter();
		private IBooleanParameter m_SymbolRateState = new BooleanParameter();
		private IBooleanParameter m_MirrorSpecFlag = new BooleanParameter();
		private IBooleanParameter m_EqualizationFlag = new BooleanParameter();
		private IBooleanParameter m_PNPhaseChangeFlag = new BooleanParameter();
		private IEnumParameter m_Accuracy = new EnumParameter<AccuracyEnum>(false, null);
		private IBooleanParameter m_OutofBandFilteringFlag = new BooleanParameter();
		private IRelativeAmplitudeParameter m_MERLimit = new RelativeAmplitudeParameter();
		private IBooleanParameter m_MERLimitState = new BooleanParameter();
		/// <summary>
		/// m_SIRef uses the same EVMRefEnum type as m_EVMRef, so it takes the same RMS and MAX
		/// values.
		/// </summary>
		private IEnumParameter m_SIRef = new EnumParameter<EVMRefEnum>(false, null);
		private IBooleanParameter m_IfGainAutoMan = new BooleanParameter();
		private IBooleanParameter m_IfGainOnOff = new BooleanParameter();
		private IIntParameter m_PhNoiseOpt = new IntParameter();
		private IFrequencyParameter m_InfoBw = new FrequencyParameter();

		/// <summary>
		/// Order matters: InitializeDataObjects gives the parameters their keys and enum members
		/// before SetScpis binds them to command strings. The base constructor receives the group
		/// name "MeasSetup".
		/// </summary>
		public MeasSetupStateFactory(IDataDictionary data)
			: base("MeasSetup")
		{
			InitializeDataObjects(data);
			SetScpis();

		}


		private void InitializeDataObjects(IDataDictionary data)
		{
			// Of this table, only the "LOMapping" entry is read below.
			Hashtable platformDatabase = data.SafeGet< Hashtable>("PlatformDatabase");

			// EVM Ref State
			m_EVMRef.Key = "EVMRef";
			// Members are added in the order of their index argument, 0 then 1. The third string
			// is written in SCPI mixed case, and for the same MAX value it is "MAXimum" here but
			// "MAX" in m_SIRef.
			m_EVMRef.Members.Add(new EnumMemberInfo(EVMRefEnum.RMS, "RMS", "RMS", 0, true, true));
			m_EVMRef.Members.Add(new EnumMemberInfo(EVMRefEnum.MAX, "Max", "MAXimum", 1, true, true));
			m_EVMRef.DefaultValue = EVMRefEnum.RMS;
			m_EVMRef.Value = m_EVMRef.DefaultValue;
			m_EVMRef.SaveRecallType = StateSaveRecallTypes.Meas;

			//Symbols 
			m_NumDemodSymbols.Key = "NumDemodSymbols";
			m_NumDemodSymbols.DisplayName = "Demod Frame Number";

			// The frame count runs from 4 to 30 and starts at its minimum of 4. RpgProvider steps
			// it by 1 and StepProvider by 5.
			m_NumDemodSymbols.MinValue = 4;
			m_NumDemodSymbols.MaxValue = 30;
			m_NumDemodSymbols.DefaultValue = 4;
			m_NumDemodSymbols.Value = m_NumDemodSymbols.DefaultValue;
            m_NumDemodSymbols.RpgProvider = new ConstantStepProvider(1);
			m_NumDemodSymbols.StepProvider = new ConstantStepProvider(5);

			// Symbol Rate
			m_SymbolRate.Key = "SymbolRate";
			m_SymbolRate.FormatString = "{0:A7} Hz";
			m_SymbolRate.DisplayName = "Clock Rate";

			// Traced: Floor(6.8039999) is 6 and Ceiling(8.31600001) is 9, so the accepted range is
			// 6e6 to 9e6 Hz. The default of 7.56e6 lies inside that range.
			m_SymbolRate.MinValue = System.Math.Floor(6.80400 -0.0000001) * 1e6;
            m_SymbolRate.MaxValue = System.Math.Ceiling(8.316 + 0.00000001) * 1e6;
			m_SymbolRate.DefaultValue = 7.56e6;
			m_SymbolRate.Value = m_SymbolRate.DefaultValue;
            m_SymbolRate.RpgProvider = new ConstantStepProvider(1);
			m_SymbolRate.StepProvider = new ConstantStepProvider(5);
			m_SymbolRate.SaveRecallType = StateSaveRecallTypes.Meas;

			//Sym Rate State
			m_SymbolRateState.Key = "SymbolRateState";
			m_SymbolRateState.DisplayName = "Clock Rate State";
			// The state starts true. SetScpis exposes it through the ":CLKRate:AUTO" command, next
			// to the clock rate itself.
			m_SymbolRateState.DefaultValue = true;
			m_SymbolRateState.Value = m_SymbolRateState.DefaultValue;
			m_SymbolRateState.SaveRecallType = StateSaveRecallTypes.Meas;

			// Mirror Spectrum
			m_MirrorSpecFlag.Key = "MirrorSpecFlag";
			m_MirrorSpecFlag.DisplayName = "MirrorSpecFlag";
			m_MirrorSpecFlag.DefaultValue = false;
			m_MirrorSpecFlag.Value = m_MirrorSpecFlag.DefaultValue;
			m_MirrorSpecFlag.SaveRecallType = StateSaveRecallTypes.Meas;

			// Equalization Flag
			m_EqualizationFlag.Key = "EqualizationFlag";
			m_EqualizationFlag.DisplayName = "EqualizationFlag";
			m_EqualizationFlag.DefaultValue = false;
			m_EqualizationFlag.Value = m_EqualizationFlag.DefaultValue;
			m_EqualizationFlag.SaveRecallType = StateSaveRecallTypes.Meas;


			// PN Phase Change Flag
			m_PNPhaseChangeFlag.Key = "PNPhaseChangeFlag";
			m_PNPhaseChangeFlag.DisplayName = "PNPhaseChangeFlag";
			m_PNPhaseChangeFlag.DefaultValue = true;
			m_PNPhaseChangeFlag.Value = m_PNPhaseChangeFlag.DefaultValue;
			m_PNPhaseChangeFlag.SaveRecallType = StateSaveRecallTypes.Meas;

			// Accuracy
			m_Accuracy.Key = "Accuracy";
			m_Accuracy.Members.Add(new EnumMemberInfo(AccuracyEnum.Normal, "Normal", "NORMal", 0, true, true));
			m_Accuracy.Members.Add(new EnumMemberInfo(AccuracyEnum.High, "High", "HIGH", 1, true, true));
			m_Accuracy.DefaultValue = AccuracyEnum.Normal;
			m_Accuracy.Value = m_Accuracy.DefaultValue;
			m_Accuracy.SaveRecallType = StateSaveRecallTypes.Meas;


			// Out of Band Filtering Flag
			m_OutofBandFilteringFlag.Key = "OutofBandFilteringFlag";
			m_OutofBandFilteringFlag.DisplayName = "OutofBandFilteringFlag";
			m_OutofBandFilteringFlag.DefaultValue = false;
			m_OutofBandFilteringFlag.Value = m_OutofBandFilteringFlag.DefaultValue;
			m_OutofBandFilteringFlag.SaveRecallType = StateSaveRecallTypes.Meas;

			// MER Limit
			m_MERLimit.Key = "MERLimit";
			m_MERLimit.DisplayName = "MER Limit";
			// The MER limit runs from 0 to 50 and starts at 32. The "{0:F1}" format gives one
			// decimal, so the default shows as "32.0dB". RpgProvider steps it by 0.5 and
			// StepProvider by 1.
			m_MERLimit.MinValue = 0;
			m_MERLimit.MaxValue = 50;
			m_MERLimit.DefaultValue = 32; // default value
			m_MERLimit.Value = m_MERLimit.DefaultValue;    // current value
            m_MERLimit.RpgProvider = new ConstantStepProvider(0.5);
            m_MERLimit.StepProvider = new ConstantStepProvider(1);
			m_MERLimit.FormatString = "{0:F1}dB";
			m_MERLimit.Accuracy = AccuracyFactory.Fixed(1);
			m_MERLimit.SaveRecallType = StateSaveRecallTypes.Meas;

			// MER Limit state
			m_MERLimitState.Key = "MERLimitState";
			m_MERLimitState.DisplayName = "MER Limit State";
			m_MERLimitState.DefaultValue = true;
			m_MERLimitState.Value = m_MERLimitState.DefaultValue;
			m_MERLimitState.SaveRecallType = StateSaveRecallTypes.Meas;

			//SI Ref State
			m_SIRef.Key = "SIRef";
			m_SIRef.Members.Add(new EnumMemberInfo(EVMRefEnum.RMS, "RMS", "RMS", 0, true, true));
			m_SIRef.Members.Add(new EnumMemberInfo(EVMRefEnum.MAX, "Max", "MAX", 1, true, true));
			// SIRef starts at MAX, whereas EVMRef starts at RMS, even though both use the same
			// enum.
			m_SIRef.DefaultValue = EVMRefEnum.MAX;
			m_SIRef.Value = m_SIRef.DefaultValue;
			m_SIRef.SaveRecallType = StateSaveRecallTypes.Meas;

			// If Auto/Man
			m_IfGainAutoMan.Key = "IFGainAuto";
			// The keys "IFGainAuto" and "IFGain" are literals with no matching constant in
			// NameStrings. Auto mode starts on and the gain starts off.
			m_IfGainAutoMan.DefaultValue = true;
			m_IfGainAutoMan.Value = m_IfGainAutoMan.DefaultValue;
			m_IfGainAutoMan.SaveRecallType = StateSaveRecallTypes.Meas;

			// If On/OFf
			m_IfGainOnOff.Key = "IFGain";
			m_IfGainOnOff.DefaultValue = false;
			m_IfGainOnOff.Value = m_IfGainOnOff.DefaultValue;
			m_IfGainOnOff.SaveRecallType = StateSaveRecallTypes.Meas;


			// Phase Noise optimization
			ILoMapping loMapping = platformDatabase["LOMapping"] as ILoMapping;
			m_PhNoiseOpt.Key = "Phase Noise Opt";
			// The range is 1 to 5 when the LO mapping reports spur avoidance, and 1 to 3
			// otherwise.
			m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
			m_PhNoiseOpt.MinValue = 1;
			// The default comes from the LO mapping's rule, with 2 as the argument. The current
			// value starts at that default, as a preset leaves it.
			m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);
			m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;


			// Measurement Bandwidth
			m_InfoBw.Key = NameStrings.SetupInfoBw;
			// The minimum is 1e6 Hz. The default of 7.56e6 equals the clock-rate default.
			m_InfoBw.MinValue = 1e6;
			m_InfoBw.DefaultValue = 7.56e6;
			m_InfoBw.Value = m_InfoBw.DefaultValue;
			m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
			m_InfoBw.RpgTicksPerRevolution = 24;
		}

		/// <summary>
		/// In SCPI, a bracketed node is optional, so each command works with or without the
		/// ":SENSe" prefix. Eleven parameters are bound unconditionally, and the phase-noise option
		/// is bound only under the condition below.
		/// </summary>
		private void SetScpis()
		{			

			// Symbols
			this.SetScpiCommand(m_NumDemodSymbols, "[:SENSe]:EVM:DFRames");

			// EVM Ref 
			this.SetScpiCommand(m_EVMRef, "[:SENSe]:EVM:CMODe");

			// Equalization
			this.SetScpiCommand(m_EqualizationFlag, "[:SENSe]:EVM:EQUalization:STATe");

			// PN Phase Change
			this.SetScpiCommand(m_PNPhaseChangeFlag, "[:SENSe]:EVM:PNPChange:STATe");

			// Symbol Rate
			this.SetScpiCommand(m_SymbolRate, "[:SENSe]:EVM:CLKRate");

			// Symbol Rate State
			this.SetScpiCommand(m_SymbolRateState, "[:SENSe]:EVM:CLKRate:AUTO");

			// Accuracy
			this.SetScpiCommand(m_Accuracy, "[:SENSe]:EVM:ACCuracy");

			// Out of Band Filtering
			this.SetScpiCommand(m_OutofBandFilteringFlag, "[:SENSe]:EVM:OBFiltering");

			// MER Limit
			this.SetScpiCommand(m_MERLimit, "[:SENSe]:EVM:MERLimit");
			// MER Limit AUTO
			this.SetScpiCommand(m_MERLimitState, "[:SENSe]:EVM:MERLimit:AUTO");

			//SI Ref
			this.SetScpiCommand(m_SIRef, "[:SENSe]:EVM:SIReference");

			// Phase Noise Opt.
			if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
			{
				// The availability check runs once, when the factory is built. The command is
				// registered only if phase-noise optimization was available, or available for
				// upgrade, at that moment.
				this.SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:EVM:FREQuency:SYNThesis[:STATe]");
			}			



		}
	}
}
