using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Agilent.TMFramework;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.TMFrameworkInternal;
#if APP_INSTRUMENTCONFIG_INTERNAL
using Keysight.SA.Hooks;
using Keysight.Dca.Hooks;
#endif
namespace BriroDor.Measurements.NoiseFigure
{
    [DesignerCategory("")] // prevents DataDictionaryDesigner
    public class NoiseFigureSysLOSetupStateFactory : StateFactoryBase
    {
        private ITimeParameter m_SettlingTime;
        private IDoubleParameter m_MultiplierNumerator;
        private IDoubleParameter m_MultiplierDenominator;
        private IFrequencyParameter m_LOMinFreq;
        private IFrequencyParameter m_LOMaxFreq;
        private IStringParameter m_SourceName;
        private IEnumParameter m_CommandSet;
        private IStringParameter m_PowerPrefix;
        private IStringParameter m_PowerSuffix;
        private IStringParameter m_FreqPrefix;
        private IStringParameter m_FreqSuffix;
        private IStringParameter m_AuxiliaryCommand;
        private IBooleanParameter m_SourceConnectionValid;

        private void InitializeComponent()
        {
            EngineeringFormatter engineeringFormatter1 = new EngineeringFormatter();
            EngineeringFormatter engineeringFormatter2 = new EngineeringFormatter();
            EngineeringFormatter engineeringFormatter3 = new EngineeringFormatter();
            this.m_SettlingTime = new Keysight.SA.Data.TimeParameter();
            this.m_MultiplierNumerator = new Keysight.SA.Data.DoubleParameter();
            this.m_MultiplierDenominator = new Keysight.SA.Data.DoubleParameter();
            this.m_LOMinFreq = new Keysight.SA.Data.FrequencyParameter();
            this.m_LOMaxFreq = new Keysight.SA.Data.FrequencyParameter();
            this.m_SourceName = new Keysight.SA.Data.StringParameter();
            this.m_CommandSet = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.CommandSet>();
            this.m_PowerPrefix = new Keysight.SA.Data.StringParameter();
            this.m_PowerSuffix = new Keysight.SA.Data.StringParameter();
            this.m_FreqPrefix = new Keysight.SA.Data.StringParameter();
            this.m_FreqSuffix = new Keysight.SA.Data.StringParameter();
            this.m_AuxiliaryCommand = new Keysight.SA.Data.StringParameter();
            this.m_SourceConnectionValid = new Keysight.SA.Data.BooleanParameter();
            // 
            // m_SettlingTime
            // 
            this.m_SettlingTime.CustomerVisible = true;
            this.m_SettlingTime.DefaultValue = 0.1;
            this.m_SettlingTime.DisabledErrorMessage = "";
            this.m_SettlingTime.DisplayName = NoiseFigureResources.SettlingTimeKeyTitle;
            this.m_SettlingTime.DynamicMax = null;
            this.m_SettlingTime.DynamicMin = null;
            this.m_SettlingTime.EntryQuantizer = null;
            this.m_SettlingTime.FormatProvider = engineeringFormatter2;
            this.m_SettlingTime.FormatString = "{0:A3}s";
            this.m_SettlingTime.FormattedValue = "100 ms";
            this.m_SettlingTime.MaxValue = 1E+00;
            this.m_SettlingTime.MinValue = 0E+00;
            this.m_SettlingTime.NanAllowed = false;
            this.m_SettlingTime.RpgProvider = null;
            this.m_SettlingTime.SaveRecallType = SaveRecallType.CoreAndApp;
            this._scpiExtender.SetScpiCommand(this.m_SettlingTime, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:SETTling[:TIME]");
            this._scpiExtender.SetScpiQuery(this.m_SettlingTime, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:SETTling[:TIME]");
            this.m_SettlingTime.Value = 0.1;

            this.m_SettlingTime.Key = NameStrings.SysLOSettlingTime;
            this.m_SettlingTime.RpgProvider = new LinearSequenceProvider(0.010);
            this.m_SettlingTime.StepProvider = new SixPPDStepProvider();

            // 
            // m_MultiplierNumerator
            // 
            this.m_MultiplierNumerator.CustomerVisible = true;
            this.m_MultiplierNumerator.DefaultValue = (double)1;
            this.m_MultiplierNumerator.DisabledErrorMessage = "";
            this.m_MultiplierNumerator.DisplayName = NoiseFigureResources.MultiplierNumeratorKeyTitle1 + " " + NoiseFigureResources.MultiplierNumeratorKeyTitle2;
            this.m_MultiplierNumerator.EntryQuantizer = null;
            this.m_MultiplierNumerator.Accuracy = AccuracyFactory.Fixed(0);
            this.m_MultiplierNumerator.FormatProvider = engineeringFormatter2;
            this.m_MultiplierNumerator.FormatString = "{0:F0}";
            this.m_MultiplierNumerator.FormattedValue = "1"; ;
            this.m_MultiplierNumerator.MaxValue = 20E+9;
            this.m_MultiplierNumerator.MinValue = 1;
            this.m_MultiplierNumerator.SaveRecallType = SaveRecallType.CoreAndApp;
            this._scpiExtender.SetScpiCommand(this.m_MultiplierNumerator, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MULTiplier:NUMerator");
            this._scpiExtender.SetScpiQuery(this.m_MultiplierNumerator, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MULTiplier:NUMerator");
            this.m_MultiplierNumerator.Value = (double)1;
            this.m_MultiplierNumerator.Key = NameStrings.SysMultiplierNumerator;

            this.m_MultiplierNumerator.RpgProvider = new LinearSequenceProvider((double)1);
            this.m_MultiplierNumerator.StepProvider = new LinearSequenceProvider((double)10);

            // 
            // m_MultiplierDenominator
            // 
            this.m_MultiplierDenominator.CustomerVisible = true;
            this.m_MultiplierDenominator.DefaultValue = (double)1;
            this.m_MultiplierDenominator.DisabledErrorMessage = "";
            this.m_MultiplierDenominator.DisplayName = NoiseFigureResources.MultiplierDenominatorKeyTitle1 + " " + NoiseFigureResources.MultiplierDenominatorKeyTitle2;
            this.m_MultiplierDenominator.EntryQuantizer = null;
            this.m_MultiplierDenominator.Accuracy = AccuracyFactory.Fixed(0);
            this.m_MultiplierDenominator.FormatProvider = engineeringFormatter2;
            this.m_MultiplierDenominator.FormatString = "{0:F0}";
            this.m_MultiplierDenominator.FormattedValue = "1"; ;
            this.m_MultiplierDenominator.MaxValue = 20E+9;
            this.m_MultiplierDenominator.MinValue = 1;
            this.m_MultiplierDenominator.SaveRecallType = SaveRecallType.CoreAndApp;
            this._scpiExtender.SetScpiCommand(this.m_MultiplierDenominator, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MULTiplier:DENominator");
            this._scpiExtender.SetScpiQuery(this.m_MultiplierDenominator, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MULTiplier:DENominator");
            this.m_MultiplierDenominator.Value = (double)1;

            this.m_MultiplierDenominator.Key = NameStrings.SysMultiplierDenominator;
            this.m_MultiplierDenominator.RpgProvider = new LinearSequenceProvider((double)1);
            this.m_MultiplierDenominator.StepProvider = new LinearSequenceProvider((double)10);

            //
            // m_LOMinFreq
            //
            this.m_LOMinFreq.Accuracy = AccuracyFactory.Fixed(12);
            this.m_LOMinFreq.CustomerVisible = true;
            this.m_LOMinFreq.DefaultValue = 10E+6;
            this.m_LOMinFreq.DisabledErrorMessage = "";
            this.m_LOMinFreq.DisplayName = NoiseFigureResources.MinFreqKeyTitle;
            this.m_LOMinFreq.DynamicMax = null;
            this.m_LOMinFreq.DynamicMin = null;
            this.m_LOMinFreq.EntryQuantizer = null;
            this.m_LOMinFreq.FormatProvider = engineeringFormatter2;
            this.m_LOMinFreq.FormatString = "{0:A13}Hz";
            this.m_LOMinFreq.FormattedValue = "10.00000000 MHz";
            this.m_LOMinFreq.MaxValue = 325e9 - 1;
            this.m_LOMinFreq.MinValue = 1E+00;
            this.m_LOMinFreq.NanAllowed = false;
            this.m_LOMinFreq.SaveRecallType = SaveRecallType.CoreAndApp;
            this._scpiExtender.SetScpiCommand(this.m_LOMinFreq, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MINimum[:FREQuency]");
            this._scpiExtender.SetScpiQuery(this.m_LOMinFreq, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MINimum[:FREQuency]");
            this.m_LOMinFreq.Value = 10E+6;

            this.m_LOMinFreq.Key = NameStrings.SysLOMinFreq;
            this.m_LOMinFreq.RpgProvider = new LinearSequenceProvider((double)10E+6);
            this.m_LOMinFreq.StepProvider = new LinearSequenceProvider((double)100E+6);

            // 
            // m_LOMaxFreq
            // 
            this.m_LOMaxFreq.CustomerVisible = true;
            this.m_LOMaxFreq.DefaultValue = 10E+6;
            this.m_LOMaxFreq.DisabledErrorMessage = "";
            this.m_LOMaxFreq.DisplayName = NoiseFigureResources.MaxFreqKeyTitle;
            this.m_LOMaxFreq.DynamicMax = null;
            this.m_LOMaxFreq.DynamicMin = null;
            this.m_LOMaxFreq.EntryQuantizer = null;
            this.m_LOMaxFreq.FormatProvider = engineeringFormatter2;
            this.m_LOMaxFreq.FormatString = "{0:A13}Hz";
            this.m_LOMaxFreq.FormattedValue = "10.00000000 MHz";
            this.m_LOMaxFreq.MaxValue = 325E9;
            this.m_LOMaxFreq.MinValue = 2E+00;
            this.m_LOMaxFreq.NanAllowed = false;
            this.m_LOMaxFreq.SaveRecallType = SaveRecallType.CoreAndApp;
            this._scpiExtender.SetScpiCommand(this.m_LOMaxFreq, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MAXimum[:FREQuency]");
            this._scpiExtender.SetScpiQuery(this.m_LOMaxFreq, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:MAXimum[:FREQuency]");
            this.m_LOMaxFreq.Value = 10E+6;

            this.m_LOMaxFreq.Key = NameStrings.SysLOMaxFreq;
            this.m_LOMaxFreq.RpgProvider = new LinearSequenceProvider((double)10E+6);
            this.m_LOMaxFreq.StepProvider = new LinearSequenceProvider((double)100E+6);

            // 
            // m_SourceName
            // 
            this.m_SourceName.CustomerVisible = false;
            this.m_SourceName.DisabledErrorMessage = "";
            this.m_SourceName.DisplayName = "";
            this.m_SourceName.FormatProvider = engineeringFormatter3;
            this.m_SourceName.FormattedValue = "";
            this.m_SourceName.MaximumLength = 6;
            this.m_SourceName.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_SourceName.Key = NameStrings.SysLOPrefix + NameStrings.SourceName;
            this.m_SourceName.TrimWhitespace = true;

            // 
            // m_CommandSet
            // 
            this.m_CommandSet.CustomerVisible = true;
            this.m_CommandSet.DefaultValue = NoiseFigureEnums.CommandSet.SCPI;
            this.m_CommandSet.DisabledErrorMessage = "";
            this.m_CommandSet.DisplayName = NoiseFigureResources.CommandSet;
            this.m_CommandSet.Key = NameStrings.SysCommandSet;
            this.m_CommandSet.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_CommandSet.Value = NoiseFigureEnums.CommandSet.SCPI;
            this._scpiExtender.SetScpiCommand(this.m_CommandSet, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:TYPE");
            this._scpiExtender.SetScpiQuery(this.m_CommandSet, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:TYPE");
            // 
            // m_PowerPrefix
            // 
            this.m_PowerPrefix.CustomerVisible = true;
            this.m_PowerPrefix.DefaultValue = "POW";
            this.m_PowerPrefix.DisabledErrorMessage = "";
            this.m_PowerPrefix.DisplayName = NoiseFigureResources.PowerPrefix;
            this.m_PowerPrefix.Key = NameStrings.SysPowerPrefix;
            this.m_PowerPrefix.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_PowerPrefix.Value = "POW";
            this._scpiExtender.SetScpiCommand(this.m_PowerPrefix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:POWer:PREFix");
            this._scpiExtender.SetScpiQuery(this.m_PowerPrefix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:POWer:PREFix");

            // 
            // m_PowerSuffix
            // 
            this.m_PowerSuffix.CustomerVisible = true;
            this.m_PowerSuffix.DefaultValue = "DBM";
            this.m_PowerSuffix.DisabledErrorMessage = "";
            this.m_PowerSuffix.DisplayName = NoiseFigureResources.PowerSuffix;
            this.m_PowerSuffix.Key = NameStrings.SysPowerSuffix;
            this.m_PowerSuffix.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_PowerSuffix.Value = "DBM";
            this._scpiExtender.SetScpiCommand(this.m_PowerSuffix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:POWer:SUFFix");
            this._scpiExtender.SetScpiQuery(this.m_PowerSuffix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:POWer:SUFFix");

            // 
            // m_FreqPrefix
            // 
            this.m_FreqPrefix.CustomerVisible = true;
            this.m_FreqPrefix.DefaultValue = "FREQ";
            this.m_FreqPrefix.DisabledErrorMessage = "";
            this.m_FreqPrefix.DisplayName = NoiseFigureResources.FreqPrefix;
            this.m_FreqPrefix.Key = NameStrings.SysFreqPrefix;
            this.m_FreqPrefix.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_FreqPrefix.Value = "FREQ";
            this._scpiExtender.SetScpiCommand(this.m_FreqPrefix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:FREQuency:PREFix");
            this._scpiExtender.SetScpiQuery(this.m_FreqPrefix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:FREQuency:PREFix");

            // 
            // m_FreqSuffix
            // 
            this.m_FreqSuffix.CustomerVisible = true;
            this.m_FreqSuffix.DefaultValue = "HZ";
            this.m_FreqSuffix.DisabledErrorMessage = "";
            this.m_FreqSuffix.DisplayName = NoiseFigureResources.FreqSuffix;
            this.m_FreqSuffix.Key = NameStrings.SysFreqSuffix;
            this.m_FreqSuffix.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_FreqSuffix.Value = "HZ";
            this._scpiExtender.SetScpiCommand(this.m_FreqSuffix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:FREQuency:SUFFix");
            this._scpiExtender.SetScpiQuery(this.m_FreqSuffix, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:FREQuency:SUFFix");

            // 
            // m_AuxiliaryCommand
            // 
            this.m_AuxiliaryCommand.CustomerVisible = true;
            this.m_AuxiliaryCommand.DefaultValue = "OUTP:STAT ON";
            this.m_AuxiliaryCommand.DisabledErrorMessage = "";
            this.m_AuxiliaryCommand.DisplayName = NoiseFigureResources.Auxiliary;
            this.m_AuxiliaryCommand.Key = NameStrings.SysAuxiliary;
            this.m_AuxiliaryCommand.SaveRecallType = SaveRecallType.CoreAndApp;
            this.m_AuxiliaryCommand.Value = "OUTP:STAT ON";
            this._scpiExtender.SetScpiCommand(this.m_AuxiliaryCommand, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:AUXiliary");
            this._scpiExtender.SetScpiQuery(this.m_AuxiliaryCommand, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:COMMand:AUXiliary");

            // 
            // m_SourceConnectionValid
            // 
            this.m_SourceConnectionValid.CustomerVisible = false;
            this.m_SourceConnectionValid.DefaultValue = false;
            this.m_SourceConnectionValid.Key = NameStrings.SysLOConnectionValid;
            this.m_SourceConnectionValid.SaveRecallType = SaveRecallType.Core;
            this.m_SourceConnectionValid.Value = false;
        }

        public NoiseFigureSysLOSetupStateFactory(IDataDictionary dd)
            : base("NoiseFiugreSysLOSetupStateFactory")
        {
            InitializeComponent();
            
        }
    }
}
