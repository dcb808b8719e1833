/*
 * Sets up the user-preset parameters for an external LO source in noise figure mode. The
 * constructor calls InitializeComponent, which gives each parameter its default, range, formatting
 * and SCPI command and query.
 */
using System;
using System.ComponentModel;
using Agilent.TMFramework;
using BriroDor.InstInterfaces;
using BriroDor.InstConfInterfaces;
using Agilent.TMFrameworkInternal;
using BriroDor.Data;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	public class NoiseFigureExtLOSetupStateFactory : StateFactoryBase
	{
		public NoiseFigureExtLOSetupStateFactory(IDataDictionary dd)
			: base("NoiseFigureExtLOSetupStateFactory")
		{
			this.InitializeComponent();
		}

		private ITimeParameter			m_SettlingTime;

		/// <summary>
		/// Both default to 1 and accept whole numbers from 1 to 2e10.
		/// </summary>
		private IDoubleParameter		m_MultiplierNumerator;
		private IDoubleParameter		m_MultiplierDenominator;

		private IFrequencyParameter		m_LOMinFreq;
		private IFrequencyParameter		m_LOMaxFreq;

		private IStringParameter		m_SourceName;
		private IStringParameter		m_SourceAddress;

		private IEnumParameter			m_CommandSet;

        private IStringParameter        m_PowerPrefix;
        private IStringParameter        m_PowerSuffix;
		private IStringParameter        m_FreqPrefix;
		private IStringParameter		m_FreqSuffix;
		private IStringParameter		m_AuxiliaryCommand;

        /// <summary>
        /// Hidden flag, default false, saved with ClearOrRecall instead of UserPreset like the
        /// rest.
        /// </summary>
        private IBooleanParameter       m_SourceConnectionValid;

		private void InitializeComponent()
		{
			EngineeringFormatter frequencyFormatter = new EngineeringFormatter();
			EngineeringFormatter advancedFormatter = new EngineeringFormatter();
			EngineeringFormatter basicFormatter = new EngineeringFormatter();
			this.m_SourceAddress = new StringParameter();
			this.m_SettlingTime = new TimeParameter();
			this.m_MultiplierNumerator = new DoubleParameter();
			this.m_MultiplierDenominator = new DoubleParameter();
			this.m_LOMinFreq = new FrequencyParameter();
			this.m_LOMaxFreq = new FrequencyParameter();
			this.m_SourceName = new StringParameter();
			this.m_CommandSet = new EnumParameter<NoiseFigureEnums.CommandSet>(true, null);
			this.m_PowerPrefix = new StringParameter();
			this.m_PowerSuffix = new StringParameter();
			this.m_FreqPrefix = new StringParameter();
			this.m_FreqSuffix = new StringParameter();
			this.m_AuxiliaryCommand = new StringParameter();
            this.m_SourceConnectionValid = new BooleanParameter();
			// 
			// m_SourceAddress
			// 
			this.m_SourceAddress.CustomerVisible = true;
			this.m_SourceAddress.DisabledErrorMessage = "";
			this.m_SourceAddress.DisplayName = "Source Address";
			this.m_SourceAddress.FormatProvider = frequencyFormatter;
			this.m_SourceAddress.FormattedValue = "";
			this.m_SourceAddress.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_SourceAddress.Key = NameStrings.SourceAddress;
			this._scpiExtender.SetScpiCommand(this.m_SourceAddress, ":SYSTem:COMMunicate:LAN:SOURce:EXTernal:IP");
			this._scpiExtender.SetScpiQuery(this.m_SourceAddress, ":SYSTem:COMMunicate:LAN:SOURce:EXTernal:IP");
			this.m_SourceAddress.TrimWhitespace = true;
			this.m_SettlingTime.CustomerVisible = true;
			this.m_SettlingTime.DefaultValue = 0.1;
			this.m_SettlingTime.DisabledErrorMessage = "";
			this.m_SettlingTime.DisplayName = NoiseFigureResources.SettlingTimeKeyTitle;
			this.m_SettlingTime.DynamicMax = null;
			this.m_SettlingTime.DynamicMin = null;
			this.m_SettlingTime.EntryQuantizer = null;
			this.m_SettlingTime.FormatProvider = advancedFormatter;
			this.m_SettlingTime.FormatString = "{0:A3}s";
			this.m_SettlingTime.FormattedValue = "100 ms";
			this.m_SettlingTime.MaxValue = 1;
			this.m_SettlingTime.MinValue = 0;
			this.m_SettlingTime.NanAllowed = false;
			this.m_SettlingTime.RpgProvider = null;
			this.m_SettlingTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this._scpiExtender.SetScpiCommand(this.m_SettlingTime,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:SETTling[:TIME]");
			this._scpiExtender.SetScpiQuery(this.m_SettlingTime,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:SETTling[:TIME]");
			this.m_SettlingTime.Value = 0.1;
			this.m_SettlingTime.Key = NameStrings.LOSettlingTime;
			this.m_SettlingTime.RpgProvider = new LinearSequenceProvider(0.01);
			this.m_SettlingTime.StepProvider = new SixPPDStepProvider();
			// 
			// numerator
			// 
			this.m_MultiplierNumerator.CustomerVisible = true;
			this.m_MultiplierNumerator.DefaultValue = 1;
			this.m_MultiplierNumerator.DisabledErrorMessage = "";
			this.m_MultiplierNumerator.DisplayName = NoiseFigureResources.MultiplierNumeratorKeyTitle1 + " " + NoiseFigureResources.MultiplierNumeratorKeyTitle2;
			this.m_MultiplierNumerator.EntryQuantizer = null;
			this.m_MultiplierNumerator.Accuracy = AccuracyFactory.Fixed(0);
			this.m_MultiplierNumerator.FormatProvider = advancedFormatter;
			this.m_MultiplierNumerator.FormatString = "{0:F0}";
			this.m_MultiplierNumerator.FormattedValue = "1";
			this.m_MultiplierNumerator.MaxValue = 20000000000;
			this.m_MultiplierNumerator.MinValue = 1;
			this.m_MultiplierNumerator.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this._scpiExtender.SetScpiCommand(this.m_MultiplierNumerator,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MULTiplier:NUMerator");
			this._scpiExtender.SetScpiQuery(this.m_MultiplierNumerator,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MULTiplier:NUMerator");
			this.m_MultiplierNumerator.Value = 1;
			this.m_MultiplierNumerator.Key = NameStrings.MultiplierNumerator;
			this.m_MultiplierNumerator.RpgProvider = new LinearSequenceProvider(1);
			this.m_MultiplierNumerator.StepProvider = new LinearSequenceProvider(10);
			// 
			// denominator
			// 
			this.m_MultiplierDenominator.CustomerVisible = true;
			this.m_MultiplierDenominator.DefaultValue = 1;
			this.m_MultiplierDenominator.DisabledErrorMessage = "";
			this.m_MultiplierDenominator.DisplayName = NoiseFigureResources.MultiplierDenominatorKeyTitle1 + " " + NoiseFigureResources.MultiplierDenominatorKeyTitle2;
			this.m_MultiplierDenominator.EntryQuantizer = null;
			this.m_MultiplierDenominator.Accuracy = AccuracyFactory.Fixed(0);
			this.m_MultiplierDenominator.FormatProvider = advancedFormatter;
			this.m_MultiplierDenominator.FormatString = "{0:F0}";
			this.m_MultiplierDenominator.FormattedValue = "1";
			this.m_MultiplierDenominator.MaxValue = 20000000000;
			this.m_MultiplierDenominator.MinValue = 1;
			this.m_MultiplierDenominator.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this._scpiExtender.SetScpiCommand(this.m_MultiplierDenominator,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MULTiplier:DENominator");
			this._scpiExtender.SetScpiQuery(this.m_MultiplierDenominator,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MULTiplier:DENominator");
			this.m_MultiplierDenominator.Value = 1;
			this.m_MultiplierDenominator.Key = NameStrings.MultiplierDenominator;
			this.m_MultiplierDenominator.RpgProvider = new LinearSequenceProvider(1);
			this.m_MultiplierDenominator.StepProvider = new LinearSequenceProvider(10);
			//
			// LOMinFreq
			//
			this.m_LOMinFreq.Accuracy = AccuracyFactory.Fixed(12);
			this.m_LOMinFreq.CustomerVisible = true;
			this.m_LOMinFreq.DefaultValue = 1e+007;
			this.m_LOMinFreq.DisabledErrorMessage = "";
			this.m_LOMinFreq.DisplayName = NoiseFigureResources.MinFreqKeyTitle;
			this.m_LOMinFreq.DynamicMax = null;
			this.m_LOMinFreq.DynamicMin = null;
			this.m_LOMinFreq.EntryQuantizer = null;
			this.m_LOMinFreq.FormatProvider = advancedFormatter;
			this.m_LOMinFreq.FormatString = "{0:A13}Hz";
			this.m_LOMinFreq.FormattedValue = "10.00000000 MHz";
			this.m_LOMinFreq.MaxValue = 324999999999.0;
			this.m_LOMinFreq.MinValue = 1;
			this.m_LOMinFreq.NanAllowed = false;
			this.m_LOMinFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this._scpiExtender.SetScpiCommand(this.m_LOMinFreq,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MINimum[:FREQuency]");
			this._scpiExtender.SetScpiQuery(this.m_LOMinFreq,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MINimum[:FREQuency]");
			this.m_LOMinFreq.Value = 1e+007;
			this.m_LOMinFreq.Key = NameStrings.LOMinFreq;
			this.m_LOMinFreq.RpgProvider = new LinearSequenceProvider(10.0e6);
			this.m_LOMinFreq.StepProvider = new LinearSequenceProvider(100.0e6);

			//
			// LOMaxFreq
			//
			this.m_LOMaxFreq.CustomerVisible = true;
			this.m_LOMaxFreq.DefaultValue = 1e+007;
			this.m_LOMaxFreq.DisabledErrorMessage = "";
			this.m_LOMaxFreq.DisplayName = NoiseFigureResources.MaxFreqKeyTitle;
			this.m_LOMaxFreq.DynamicMax = null;
			this.m_LOMaxFreq.DynamicMin = null;
			this.m_LOMaxFreq.EntryQuantizer = null;
			this.m_LOMaxFreq.FormatProvider = advancedFormatter;
			this.m_LOMaxFreq.FormatString = "{0:A13}Hz";
			this.m_LOMaxFreq.FormattedValue = "10.00000000 MHz";
			this.m_LOMaxFreq.MaxValue = 325000000000.0;
			this.m_LOMaxFreq.MinValue = 2;
			this.m_LOMaxFreq.NanAllowed = false;
			this.m_LOMaxFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this._scpiExtender.SetScpiCommand(this.m_LOMaxFreq,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MAXimum[:FREQuency]");
			this._scpiExtender.SetScpiQuery(this.m_LOMaxFreq,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:MAXimum[:FREQuency]");
			this.m_LOMaxFreq.Value = 1e+007;
			this.m_LOMaxFreq.Key = NameStrings.LOMaxFreq;
			this.m_LOMaxFreq.RpgProvider = new LinearSequenceProvider(10.0e6);
			this.m_LOMaxFreq.StepProvider = new LinearSequenceProvider(100.0e6);
			// 
			// SourceName
			// 
			this.m_SourceName.CustomerVisible = false;
			this.m_SourceName.DisabledErrorMessage = "";
			this.m_SourceName.DisplayName = "";
			this.m_SourceName.FormatProvider = basicFormatter;
			this.m_SourceName.FormattedValue = "";
			this.m_SourceName.MaximumLength = 6;
			this.m_SourceName.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_SourceName.Key = NameStrings.SourceName;
			this._scpiExtender.SetScpiCommand(this.m_SourceName, null);
			this._scpiExtender.SetScpiQuery(this.m_SourceName, null);
			this.m_SourceName.TrimWhitespace = true;
			// 
			// CommandSet
			// 
			this.m_CommandSet.CustomerVisible = true;
			this.m_CommandSet.DefaultValue = NoiseFigureEnums.CommandSet.SCPI;
			this.m_CommandSet.DisabledErrorMessage = "";
			this.m_CommandSet.DisplayName = NoiseFigureResources.CommandSet;
			this.m_CommandSet.Key = NameStrings.CommandSet;
			this.m_CommandSet.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_CommandSet.Value = NoiseFigureEnums.CommandSet.SCPI;
			this._scpiExtender.SetScpiCommand(this.m_CommandSet,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:TYPE");
			this._scpiExtender.SetScpiQuery(this.m_CommandSet,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:TYPE");
			this._scpiExtender.SetScpiAlias(this.m_CommandSet, ":SYSTem:CONFigure:LOSCillator:TYPE", true, true);
			this._scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(this.m_CommandSet);	
        	// PowerPrefix
			this.m_PowerPrefix.CustomerVisible = true;
			this.m_PowerPrefix.DefaultValue = "POW";
			this.m_PowerPrefix.DisabledErrorMessage = "";
			this.m_PowerPrefix.DisplayName = NoiseFigureResources.PowerPrefix;
			this.m_PowerPrefix.Key = NameStrings.PowerPrefix;
			this.m_PowerPrefix.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_PowerPrefix.Value = "POW";
			this._scpiExtender.SetScpiCommand(this.m_PowerPrefix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:POWer:PREFix");
			this._scpiExtender.SetScpiQuery(this.m_PowerPrefix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:POWer:PREFix");
			this._scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(this.m_PowerPrefix);

			// PowerSuffix
			this.m_PowerSuffix.CustomerVisible = true;
			this.m_PowerSuffix.DefaultValue = "DBM";
			this.m_PowerSuffix.DisabledErrorMessage = "";
			this.m_PowerSuffix.DisplayName = NoiseFigureResources.PowerSuffix;
			this.m_PowerSuffix.Key = NameStrings.PowerSuffix;
			this.m_PowerSuffix.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_PowerSuffix.Value = "DBM";
			this._scpiExtender.SetScpiCommand(this.m_PowerSuffix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:POWer:SUFFix");
			this._scpiExtender.SetScpiQuery(this.m_PowerSuffix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:POWer:SUFFix");
			this._scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(this.m_PowerSuffix);
		    // FreqPrefix
			this.m_FreqPrefix.CustomerVisible = true;
			this.m_FreqPrefix.DefaultValue = "FREQ";
			this.m_FreqPrefix.DisabledErrorMessage = "";
			this.m_FreqPrefix.DisplayName = NoiseFigureResources.FreqPrefix;
			this.m_FreqPrefix.Key = NameStrings.FreqPrefix;
			this.m_FreqPrefix.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_FreqPrefix.Value = "FREQ";
			this._scpiExtender.SetScpiCommand(this.m_FreqPrefix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:FREQuency:PREFix");
			this._scpiExtender.SetScpiQuery(this.m_FreqPrefix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:FREQuency:PREFix");
			this._scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(this.m_FreqPrefix);


			// FreqSuffix
			this.m_FreqSuffix.CustomerVisible = true;
			this.m_FreqSuffix.DefaultValue = "HZ";
			this.m_FreqSuffix.DisabledErrorMessage = "";
			this.m_FreqSuffix.DisplayName = NoiseFigureResources.FreqSuffix;
			this.m_FreqSuffix.Key = NameStrings.FreqSuffix;
			this.m_FreqSuffix.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_FreqSuffix.Value = "HZ";
			this._scpiExtender.SetScpiCommand(this.m_FreqSuffix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:FREQuency:SUFFix");
			this._scpiExtender.SetScpiQuery(this.m_FreqSuffix,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:FREQuency:SUFFix");
			this._scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(this.m_FreqSuffix);
			//	Aux String
			this.m_AuxiliaryCommand.CustomerVisible = true;
			this.m_AuxiliaryCommand.DefaultValue = "OUTP:STAT ON";
			this.m_AuxiliaryCommand.DisabledErrorMessage = "";
			this.m_AuxiliaryCommand.DisplayName = NoiseFigureResources.Auxiliary;
			this.m_AuxiliaryCommand.Key = NameStrings.Auxiliary;
			this.m_AuxiliaryCommand.SaveRecallType = Keysight.SA.Data.SaveRecallType.UserPreset;
			this.m_AuxiliaryCommand.Value = "OUTP:STAT ON";
			this._scpiExtender.SetScpiCommand(this.m_AuxiliaryCommand,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:AUXiliary");
			this._scpiExtender.SetScpiQuery(this.m_AuxiliaryCommand,
				"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:COMMand:AUXiliary");
			this._scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(this.m_AuxiliaryCommand);			
			// SourceConnectionValid
			this.m_SourceConnectionValid.CustomerVisible = false;
			this.m_SourceConnectionValid.DefaultValue = false;
			this.m_SourceConnectionValid.Key = NameStrings.SourceConnectionValid;
            this.m_SourceConnectionValid.SaveRecallType = Keysight.SA.Data.SaveRecallType.ClearOrRecall;
            this.m_SourceConnectionValid.Value = false;		
					
	    }
	}
}
