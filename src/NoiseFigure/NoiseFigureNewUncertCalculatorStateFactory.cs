/*
 * Builds the parameter set for a noise figure uncertainty calculator by extending a base factory
 * and overriding the values it reports for the detected instrument. The constructor first adjusts
 * parameters that the base already created, then creates and configures every added parameter in
 * turn. Each added parameter gets a key, display name, default, current value, range, save/recall
 * category and, for most, a SCPI command path. The protected overrides and the private NFE helper
 * return fixed constants chosen by testing the runtime type of the instrument database held in the
 * base. The same helper also supplies a constructor default, so those type checks run during
 * construction as well.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using System.ComponentModel;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays; 

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// The empty designer category keeps the Windows Forms designer from treating this class as a
    /// designable component. Every field is created in the constructor and is never reassigned
    /// elsewhere in this class.
    /// </summary>
    [DesignerCategory("")]
    public class NoiseFigureNewUncertCalculatorStateFactory : NoiseFigureUncertaintyCalculatorStateFactory
    {
        /// <summary>
        /// The automate-settings switch, created off by default and bound to the PARameter:AUTO
        /// SCPI path.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_UncertaintyCalcAutomateSettings;
        /// <summary>
        /// The center frequency used by the calculator, in hertz. Unlike its sibling frequencies it
        /// is never given a SCPI command.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_UncertaintyClacCenterFreq;
        /// <summary>
        /// The frequency the uncertainty result is computed for, in hertz, with a 10 kHz floor and
        /// no upper limit set here.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_UncertaintyCalcSelectedFreq; 
        /// <summary>
        /// Option lists for the DUT type, noise source, instrument and external preamp. Each starts
        /// at its declared default.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_UncertaintyCalcDut;
        private Keysight.SA.Data.IEnumParameter m_UncertaintyCalcNoiseSource;
        private Keysight.SA.Data.IEnumParameter m_UncertaintyCalcInstrument;
        private Keysight.SA.Data.IEnumParameter m_UncertaintyCalcExtPreamp;

        /// <summary>
        /// The frequencies at which noise source and instrument data are looked up. Both accept 0
        /// to 325 GHz and start at 1.505 GHz.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_UncertaintyCalcNoiseSourceFreq;
        private Keysight.SA.Data.IFrequencyParameter m_UncertaintyCalcInstrumentFreq;

        /// <summary>
        /// Spec style and distribution choices for the DUT input and output match. All four start
        /// at Fixed.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_DutInputMatchSpecStyle;
        private Keysight.SA.Data.IEnumParameter m_DutInputMatchDist;
        private Keysight.SA.Data.IEnumParameter m_DutOutputMatchSpecStyle;
        private Keysight.SA.Data.IEnumParameter m_DutOutputMatchDist;

        /// <summary>
        /// Noise source match choices. They default to Maximum spec style with a Rayleigh
        /// distribution.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_NSMatchSpecStyle;
        private Keysight.SA.Data.IEnumParameter m_NSMatchDist;

        /// <summary>
        /// Instrument match choices and the instrument NFE improvement. All three start disabled.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_InstMatchSpecStyle;
        private Keysight.SA.Data.IEnumParameter m_InstMatchDist;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_InstrNfeImprovement;

        /// <summary>
        /// External preamp figures. Every one starts disabled, and NaN is refused for all of them.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ExtPreampNF;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ExtPreampGain;
        private Keysight.SA.Data.IDoubleParameter m_ExtPreampMatch;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_ExtPreampNfe;
        private Keysight.SA.Data.IEnumParameter m_ExtPreampMatchSpecStyle;
        private Keysight.SA.Data.IEnumParameter m_ExtPreampMatchDist;

        /// <summary>
        /// Single uncertainty values, in dB, for the internal-cal and uncal cases. Both start at
        /// 0.2, and their SCPI paths are registered with the extra false argument.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_IntCalUncertainty;
        private Keysight.SA.Data.IDoubleParameter m_UnCalUncertainty;

        /// <summary>
        /// Per-point uncertainty traces for the user-cal, internal-cal and uncal cases. They are
        /// saved with the measurement rather than with the setup.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> m_UserCalUncertTrace;
        private Keysight.SA.Data.SAListParameter<float> m_IntCalUncertTrace;
        private Keysight.SA.Data.SAListParameter<float> m_UnCalUncertTrace;


        
        /// <summary>
        /// The sweep definition: which quantity is swept, its lower and upper bounds and the point
        /// count. m_SweepParam is the only parameter in this class saved as Setup.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_SweepParamType;
        private Keysight.SA.Data.IDoubleParameter m_SweepParam;
        private Keysight.SA.Data.IDoubleParameter m_SweepLower;
        private Keysight.SA.Data.IDoubleParameter m_SweepUpper;
        private Keysight.SA.Data.IIntParameter m_SweepPoints;

        /// <summary>
        /// Lower bounds for the DUT noise figure, gain, input match and output match. Each defaults
        /// to 1.5 and has no effective range limit.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_DutNFLower;
        private Keysight.SA.Data.IDoubleParameter m_DutGainLower;
        private Keysight.SA.Data.IDoubleParameter m_DutInputMatchLower;
        private Keysight.SA.Data.IDoubleParameter m_DutOutputMatchLower;

        /// <summary>
        /// Upper bounds matching the lower bounds above. Each defaults to 4.5.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_DutNFUpper;
        private Keysight.SA.Data.IDoubleParameter m_DutGainUpper;
        private Keysight.SA.Data.IDoubleParameter m_DutInputMatchUpper;
        private Keysight.SA.Data.IDoubleParameter m_DutOutputMatchUpper;

        /// <summary>
        /// Flags that turn off the DUT rule for the noise figure, gain, input match and output
        /// match. All start false and have no display name or SCPI command.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_TurnOffDutNFRule;
        private Keysight.SA.Data.IBooleanParameter m_TurnOffDutGainRule;
        private Keysight.SA.Data.IBooleanParameter m_TurnOffDutInputMatchRule;
        private Keysight.SA.Data.IBooleanParameter m_TurnOffDutOutputMatchRule;

        /// <summary>
        /// Visibility flags for the three uncertainty traces. All start true, so every trace is
        /// shown by default.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_ShowUserCalTrace;
        private Keysight.SA.Data.IBooleanParameter m_ShowUncalTrace; 
        private Keysight.SA.Data.IBooleanParameter m_ShowIntCalTrace;

        /// <summary>
        /// The base constructor runs before this body. The instrument database type checks later in
        /// this body, through GetInstNfeImprovement, therefore see the base's state. The data
        /// dictionary is used only to build the knob and step providers for the frequency
        /// parameters.
        /// </summary>
        public NoiseFigureNewUncertCalculatorStateFactory(IDataDictionary data, InstrumentNoiseFigureDatabase instNFDatabase) : base(instNFDatabase)
        {
            // This runs before any new parameter is built. It only touches parameters that the
            // base constructor has already created.
            ModifyBaseParameters();

            
            // The pattern repeated below is: construct, set display and enable properties, assign
            // a default, copy that default into Value, then register SCPI. Value is set explicitly
            // because assigning DefaultValue alone is not relied on to initialise it.
            m_UncertaintyCalcDut = new EnumParameter<NoiseFigureEnums.UncertaintyCalcDut>(true, null);
            m_UncertaintyCalcDut.CustomerVisible = true;
            m_UncertaintyCalcDut.DefaultValue = NoiseFigureEnums.UncertaintyCalcDut.Amplifier;
            m_UncertaintyCalcDut.DisabledErrorMessage = "";
            m_UncertaintyCalcDut.DisplayName = "DUT";
            m_UncertaintyCalcDut.Enabled = true;
            m_UncertaintyCalcDut.Key = NameStrings.UncertaintyCalcDut;
            m_UncertaintyCalcDut.SaveRecallType = RecallType.NonSetup;
            m_UncertaintyCalcDut.Value = m_UncertaintyCalcDut.DefaultValue;
            SetScpiCommand(m_UncertaintyCalcDut, ":CALCulate:UNCertainty:DUT");
            
            // The noise source selection starts at Manual.
            m_UncertaintyCalcNoiseSource = new EnumParameter<NoiseFigureEnums.UncertaintyCalcNoiseSource>(true, null);
            m_UncertaintyCalcNoiseSource.CustomerVisible = true;
            m_UncertaintyCalcNoiseSource.DefaultValue = NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual;
            m_UncertaintyCalcNoiseSource.DisabledErrorMessage = "";
            m_UncertaintyCalcNoiseSource.DisplayName = "Noise Source";
            m_UncertaintyCalcNoiseSource.Enabled = true;
            m_UncertaintyCalcNoiseSource.Key = NameStrings.UncertaintyCalcNoiseSource;
            m_UncertaintyCalcNoiseSource.SaveRecallType = RecallType.NonSetup;
            m_UncertaintyCalcNoiseSource.Value = m_UncertaintyCalcNoiseSource.DefaultValue;
            // The Auto member of the noise source option list starts disabled. It can only be
            // chosen once something re-enables it.
            m_UncertaintyCalcNoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].DefaultEnableState = false;
            SetScpiCommand(m_UncertaintyCalcNoiseSource, ":CALCulate:UNCertainty:SOURce");

            // The instrument selection is the one option list here whose default is Auto.
            m_UncertaintyCalcInstrument = new EnumParameter<NoiseFigureEnums.UncertaintyCalcInstrument>(true, null);
            m_UncertaintyCalcInstrument.CustomerVisible = true;
            m_UncertaintyCalcInstrument.DefaultValue = NoiseFigureEnums.UncertaintyCalcInstrument.Auto;
            m_UncertaintyCalcInstrument.DisabledErrorMessage = "";
            m_UncertaintyCalcInstrument.DisplayName = "Instrument";
            m_UncertaintyCalcInstrument.Enabled = true;
            m_UncertaintyCalcInstrument.Key = NameStrings.UncertaintyCalcInstrument;
            m_UncertaintyCalcInstrument.SaveRecallType = RecallType.NonSetup;
            m_UncertaintyCalcInstrument.Value = m_UncertaintyCalcInstrument.DefaultValue;
            SetScpiCommand(m_UncertaintyCalcInstrument, ":CALCulate:UNCertainty:INSTrument");

            // This option list has no DisplayName assignment, unlike the other option lists in the
            // constructor.
            m_UncertaintyCalcExtPreamp = new EnumParameter<NoiseFigureEnums.UncertaintyCalcExtPreamp>(true, null);
            m_UncertaintyCalcExtPreamp.CustomerVisible = true;
            m_UncertaintyCalcExtPreamp.DefaultValue = NoiseFigureEnums.UncertaintyCalcExtPreamp.None;
            m_UncertaintyCalcExtPreamp.DisabledErrorMessage = "";
            m_UncertaintyCalcExtPreamp.Enabled = true;
            m_UncertaintyCalcExtPreamp.Key = NameStrings.UncertaintyCalcExtPreamp;
            m_UncertaintyCalcExtPreamp.SaveRecallType = RecallType.NonSetup;
            m_UncertaintyCalcExtPreamp.Value = m_UncertaintyCalcExtPreamp.DefaultValue;
            // Auto starts disabled for the external preamp. The attached message is what the user
            // sees on picking it while disabled; the resource name ties it to the absence of a USB
            // preamp.
            m_UncertaintyCalcExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].DefaultEnableState = false;
            m_UncertaintyCalcExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].DisabledErrorMessage = SoftpanelResources.AutoNotAvailableWhenNoUsbPreamp;
            SetScpiCommand(m_UncertaintyCalcExtPreamp, ":CALCulate:UNCertainty:EXTernal:PREamp");

            // NFE improvement is shown in the relative amplitude format with three fixed decimals.
            // It is bounded to 0 through 100 and starts disabled, so it can be displayed but not
            // edited until it is enabled elsewhere.
            m_InstrNfeImprovement = new RelativeAmplitudeParameter();
            m_InstrNfeImprovement.Accuracy = AccuracyFactory.Fixed(3);
            m_InstrNfeImprovement.Key = NameStrings.UncertaintyCalcInstrNfeImprovement;
            m_InstrNfeImprovement.CustomerVisible = true;
            m_InstrNfeImprovement.DisabledErrorMessage = "";
            m_InstrNfeImprovement.DisplayName = "NFE Improvement";
            m_InstrNfeImprovement.DefaultEnableState = false;
            // The default depends on the instrument. GetInstNfeImprovement gives 10.0 for the Mxa,
            // Pxa and Uxa database types and 9.0 for any other.
            m_InstrNfeImprovement.DefaultValue = GetInstNfeImprovement();
            m_InstrNfeImprovement.SaveRecallType = RecallType.NonSetup;
            // NaN is accepted, so a missing improvement value can be stored without failing the
            // range check.
            m_InstrNfeImprovement.NanAllowed = true;
            m_InstrNfeImprovement.MinValue = 0;
            m_InstrNfeImprovement.MaxValue = 100;
            m_InstrNfeImprovement.Value = (double)m_InstrNfeImprovement.DefaultValue;
            m_InstrNfeImprovement.FormattedValue = "0.20";
            m_InstrNfeImprovement.Enabled = false;
            // The knob moves the value by 0.01 and the step keys by 0.1. For example, three
            // step-key presses up from 9.0 give 9.3.
            m_InstrNfeImprovement.RpgProvider = new LinearSequenceProvider(0.01);
            m_InstrNfeImprovement.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_InstrNfeImprovement, ":CALCulate:UNCertainty:INSTrument:NFE[:IMPRovement]");

            // The noise source lookup frequency is in hertz. The default of 1505000000 is 1.505
            // GHz, and the maximum of 325000000000 is 325 GHz.
            m_UncertaintyCalcNoiseSourceFreq = new FrequencyParameter();
            m_UncertaintyCalcNoiseSourceFreq.Key = NameStrings.UncertaintyCalcNoiseSourceFreq;
            m_UncertaintyCalcNoiseSourceFreq.FormattedValue = "10.000000000 MHz";
            m_UncertaintyCalcNoiseSourceFreq.DisplayName = "Noise Source Freq";
            m_UncertaintyCalcNoiseSourceFreq.MinValue = 0;
            // The upper limit is given as a literal. It is implicitly converted to the property's
            // type, which is why no suffix is needed.
            m_UncertaintyCalcNoiseSourceFreq.MaxValue = 325000000000;
            m_UncertaintyCalcNoiseSourceFreq.DefaultValue = 1505000000;
            m_UncertaintyCalcNoiseSourceFreq.Value = (double)m_UncertaintyCalcNoiseSourceFreq.DefaultValue;
            m_UncertaintyCalcNoiseSourceFreq.AllowReentrantCalls = true;
            // The knob and step providers receive the shared data dictionary, so their increments
            // come from measurement state rather than from fixed steps like the linear providers
            // used elsewhere.
            m_UncertaintyCalcNoiseSourceFreq.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
            m_UncertaintyCalcNoiseSourceFreq.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
            m_UncertaintyCalcNoiseSourceFreq.SaveRecallType = RecallType.NonSetup;
            SetScpiCommand(m_UncertaintyCalcNoiseSourceFreq, ":CALCulate:UNCertainty:SOURce:FREQuency");

            m_UncertaintyCalcInstrumentFreq = new FrequencyParameter();
            m_UncertaintyCalcInstrumentFreq.Key = NameStrings.UncertaintyCalcInstrumentFreq;
            m_UncertaintyCalcInstrumentFreq.FormattedValue = "10.000000000 MHz";
            m_UncertaintyCalcInstrumentFreq.DisplayName = "Instrument Freq";
            m_UncertaintyCalcInstrumentFreq.MinValue = 0;
            m_UncertaintyCalcInstrumentFreq.MaxValue = 325000000000;
            m_UncertaintyCalcInstrumentFreq.DefaultValue = 1505000000;
            m_UncertaintyCalcInstrumentFreq.Value = (double)m_UncertaintyCalcInstrumentFreq.DefaultValue;
            m_UncertaintyCalcInstrumentFreq.AllowReentrantCalls = true;
            m_UncertaintyCalcInstrumentFreq.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
            m_UncertaintyCalcInstrumentFreq.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
            m_UncertaintyCalcInstrumentFreq.SaveRecallType = RecallType.NonSetup;
            SetScpiCommand(m_UncertaintyCalcInstrumentFreq, ":CALCulate:UNCertainty:INSTrument:FREQuency");

            // The selected frequency formats with the {0:A13}Hz pattern and has a floor of 10 kHz.
            // No maximum is assigned here, so the upper limit is whatever FrequencyParameter
            // starts with.
            m_UncertaintyCalcSelectedFreq = new FrequencyParameter();
            m_UncertaintyCalcSelectedFreq.Key = NameStrings.UncertaintyCalcSelectedFreq;
            m_UncertaintyCalcSelectedFreq.FormattedValue = "10.000000000 MHz";
            m_UncertaintyCalcSelectedFreq.FormatString = "{0:A13}Hz";
            m_UncertaintyCalcSelectedFreq.DisplayName = "Selected Freq";
            // 10000 Hz is the lowest frequency that can be selected. Values below it are rejected
            // by the parameter's range check.
            m_UncertaintyCalcSelectedFreq.MinValue = 10000;
            m_UncertaintyCalcSelectedFreq.DefaultValue = 1505000000;
            m_UncertaintyCalcSelectedFreq.Value = (double)m_UncertaintyCalcSelectedFreq.DefaultValue;
            m_UncertaintyCalcSelectedFreq.AllowReentrantCalls = true;
            m_UncertaintyCalcSelectedFreq.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
            m_UncertaintyCalcSelectedFreq.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
            m_UncertaintyCalcSelectedFreq.SaveRecallType = RecallType.NonSetup;
            SetScpiCommand(m_UncertaintyCalcSelectedFreq, ":CALCulate:UNCertainty:PARameter:FREQuency:SELected");

            // The center frequency shares the selected frequency's format and 10 kHz floor. It
            // also gets the same data-driven knob and step providers.
            m_UncertaintyClacCenterFreq = new FrequencyParameter();
            m_UncertaintyClacCenterFreq.Key = NameStrings.UncertaintyCalcCenterFreq;
            m_UncertaintyClacCenterFreq.FormattedValue = "10.000000000 MHz";
            m_UncertaintyClacCenterFreq.FormatString = "{0:A13}Hz";
            m_UncertaintyClacCenterFreq.DisplayName = "Center Freq";
            m_UncertaintyClacCenterFreq.MinValue = 10000;
            m_UncertaintyClacCenterFreq.DefaultValue = 1505000000;
            // The starting value is copied from the noise source frequency's default rather than
            // this parameter's own. Both are 1.505 GHz here, so they only diverge if one of those
            // defaults is changed.
            m_UncertaintyClacCenterFreq.Value = (double)m_UncertaintyCalcNoiseSourceFreq.DefaultValue;	
            m_UncertaintyClacCenterFreq.AllowReentrantCalls = true;
            m_UncertaintyClacCenterFreq.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
            m_UncertaintyClacCenterFreq.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
            m_UncertaintyClacCenterFreq.SaveRecallType = RecallType.NonSetup;


            // The automate-settings switch carries only a key, defaults and a display name. It has
            // no enable state or customer visibility set here.
            m_UncertaintyCalcAutomateSettings = new BooleanParameter();
            m_UncertaintyCalcAutomateSettings.Key = NameStrings.UncertaintyCalcAutomateSettings;
            m_UncertaintyCalcAutomateSettings.DefaultValue = false;
            m_UncertaintyCalcAutomateSettings.Value = false;
            m_UncertaintyCalcAutomateSettings.SaveRecallType = RecallType.NonSetup;
            m_UncertaintyCalcAutomateSettings.DisplayName = "Automate Settings";
            SetScpiCommand(m_UncertaintyCalcAutomateSettings, ":CALCulate:UNCertainty:PARameter:AUTO");

            // The DUT input distribution display name embeds the gamma symbol from NFUnicode. The
            // same construction is used for every match-related name below.
            m_DutInputMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            m_DutInputMatchDist.CustomerVisible = true;
            m_DutInputMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            m_DutInputMatchDist.DisabledErrorMessage = "";
            m_DutInputMatchDist.DisplayName = "DUT Input " + NFUnicode.Gamma + " Distribution";
            m_DutInputMatchDist.Enabled = true;
            m_DutInputMatchDist.Key = NameStrings.UncertaintyCalcDutInputMatchDist;
            m_DutInputMatchDist.SaveRecallType = RecallType.NonSetup;
            m_DutInputMatchDist.Value = m_DutInputMatchDist.DefaultValue;
            SetScpiCommand(m_DutInputMatchDist, ":CALCulate:UNCertainty:DUT:MATCh[:INPut]:DISTribution");

            m_DutOutputMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            m_DutOutputMatchDist.CustomerVisible = true;
            m_DutOutputMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            m_DutOutputMatchDist.DisabledErrorMessage = "";
            m_DutOutputMatchDist.DisplayName = "DUT Output " + NFUnicode.Gamma + " Distribution";
            m_DutOutputMatchDist.Enabled = true;
            m_DutOutputMatchDist.Key = NameStrings.UncertaintyCalcDutOutputMatchDist;
            m_DutOutputMatchDist.SaveRecallType = RecallType.NonSetup;
            m_DutOutputMatchDist.Value = m_DutOutputMatchDist.DefaultValue;
            SetScpiCommand(m_DutOutputMatchDist, ":CALCulate:UNCertainty:DUT:MATCh:OUTPut:DISTribution");

            // The DUT match spec styles default to Fixed. The noise source, instrument and preamp
            // spec styles below each use their own default.
            m_DutInputMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            m_DutInputMatchSpecStyle.CustomerVisible = true;
            m_DutInputMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            m_DutInputMatchSpecStyle.DisabledErrorMessage = "";
            m_DutInputMatchSpecStyle.DisplayName = "DUT Input " + NFUnicode.Gamma + " Spec Style";
            m_DutInputMatchSpecStyle.Enabled = true;
            m_DutInputMatchSpecStyle.Key = NameStrings.UncertaintyCalcDutInputMatchSpecStyle;
            m_DutInputMatchSpecStyle.SaveRecallType = RecallType.NonSetup;
            m_DutInputMatchSpecStyle.Value = m_DutInputMatchSpecStyle.DefaultValue;
            SetScpiCommand(m_DutInputMatchSpecStyle, ":CALCulate:UNCertainty:DUT:MATCh[:INPut]:SPEC:STYLe");

            m_DutOutputMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            m_DutOutputMatchSpecStyle.CustomerVisible = true;
            m_DutOutputMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            m_DutOutputMatchSpecStyle.DisabledErrorMessage = "";
            m_DutOutputMatchSpecStyle.DisplayName = "DUT Output " + NFUnicode.Gamma + " Spec Style";
            m_DutOutputMatchSpecStyle.Enabled = true;
            m_DutOutputMatchSpecStyle.Key = NameStrings.UncertaintyCalcDutOutputMatchSpecStyle;
            m_DutOutputMatchSpecStyle.SaveRecallType = RecallType.NonSetup;
            m_DutOutputMatchSpecStyle.Value = m_DutOutputMatchSpecStyle.DefaultValue;
            SetScpiCommand(m_DutOutputMatchSpecStyle, ":CALCulate:UNCertainty:DUT:MATCh:OUTPut:SPEC:STYLe");

            // The noise source match distribution defaults to Rayleigh. It shares this default
            // with the instrument match distribution, whereas the DUT and preamp distributions
            // default to Fixed.
            m_NSMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            m_NSMatchDist.CustomerVisible = true;
            m_NSMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            m_NSMatchDist.DisabledErrorMessage = "";
            m_NSMatchDist.DisplayName = "NS " + NFUnicode.Gamma + " Distribution";
            m_NSMatchDist.Enabled = true;
            m_NSMatchDist.Key = NameStrings.UncertaintyCalcNoiseSourceMatchDistribution;
            m_NSMatchDist.SaveRecallType = RecallType.NonSetup;
            m_NSMatchDist.Value = m_NSMatchDist.DefaultValue;
            SetScpiCommand(m_NSMatchDist, ":CALCulate:UNCertainty:SOURce:MATCh:DISTribution");

            // The noise source match spec style defaults to Maximum.
            m_NSMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            m_NSMatchSpecStyle.CustomerVisible = true;
            m_NSMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Maximum;
            m_NSMatchSpecStyle.DisabledErrorMessage = "";
            m_NSMatchSpecStyle.DisplayName = "NS " + NFUnicode.Gamma + " Spec Style";
            m_NSMatchSpecStyle.Enabled = true;
            m_NSMatchSpecStyle.Key = NameStrings.UncertaintyCalcNoiseSourceMatchSpecStyle;
            m_NSMatchSpecStyle.SaveRecallType = RecallType.NonSetup;
            m_NSMatchSpecStyle.Value = m_NSMatchSpecStyle.DefaultValue;
            SetScpiCommand(m_NSMatchSpecStyle, ":CALCulate:UNCertainty:SOURce:MATCh:SPEC:STYLe");

            // The instrument match spec style starts at NinetyFivePercent and is disabled. Both
            // DefaultEnableState and Enabled are cleared, so it stays greyed out after a reset to
            // defaults as well.
            m_InstMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            m_InstMatchSpecStyle.CustomerVisible = true;
            m_InstMatchSpecStyle.DefaultEnableState = false;
            m_InstMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent;
            m_InstMatchSpecStyle.DisabledErrorMessage = "";
            m_InstMatchSpecStyle.DisplayName = "Inst " + NFUnicode.Gamma + " Spec Style";
            m_InstMatchSpecStyle.Key = NameStrings.UncertaintyCalcInstMatchSpecSytle;
            m_InstMatchSpecStyle.SaveRecallType = RecallType.NonSetup;
            m_InstMatchSpecStyle.Value = m_InstMatchSpecStyle.DefaultValue;
            // Enabled is cleared after Value is set. The value assignment therefore happens while
            // the parameter is still in its constructed enable state.
            m_InstMatchSpecStyle.Enabled = false;
            SetScpiCommand(m_InstMatchSpecStyle, ":CALCulate:UNCertainty:INSTrument:MATCh[:INPut]:SPEC:STYLe");

            // The instrument match distribution is disabled in the same two ways as the spec style
            // above, and starts at Rayleigh.
            m_InstMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            m_InstMatchDist.CustomerVisible = true;
            m_InstMatchDist.DefaultEnableState = false;
            m_InstMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            m_InstMatchDist.DisabledErrorMessage = "";
            m_InstMatchDist.DisplayName = "Inst " + NFUnicode.Gamma + " Distribution";
            m_InstMatchDist.Key = NameStrings.UncertaintyCalcInstMatchDist;
            m_InstMatchDist.SaveRecallType = RecallType.NonSetup;
            m_InstMatchDist.Value = m_InstMatchDist.DefaultValue;
            m_InstMatchDist.Enabled = false;
            SetScpiCommand(m_InstMatchDist, ":CALCulate:UNCertainty:INSTrument:MATCh[:INPut]:DISTribution");

            // The internal-cal uncertainty is shown with three decimals and a dB suffix. It may be
            // any non-negative value up to Double.MaxValue, or NaN.
            m_IntCalUncertainty = new DoubleParameter();
            m_IntCalUncertainty.Accuracy = AccuracyFactory.Fixed(3);
            m_IntCalUncertainty.Key = NameStrings.IntCalUncertainty;
            m_IntCalUncertainty.DisplayName = "Internal Cal Uncertainty";
            m_IntCalUncertainty.CustomerVisible = true;
            m_IntCalUncertainty.DisabledErrorMessage = "";
            m_IntCalUncertainty.DefaultValue = 0.2; 
            m_IntCalUncertainty.SaveRecallType = RecallType.NonSetup;
            // NaN is allowed so a result that has not been computed can be held without breaking
            // the 0 minimum.
            m_IntCalUncertainty.NanAllowed = true;
            m_IntCalUncertainty.MinValue = 0;
            m_IntCalUncertainty.MaxValue = Double.MaxValue;
            m_IntCalUncertainty.Value = (double)m_IntCalUncertainty.DefaultValue;
            m_IntCalUncertainty.FormatString = "{0:F3}";
            m_IntCalUncertainty.FormattedValue = "0.200";
            m_IntCalUncertainty.FormattedValueSuffix = "dB";
            // This result value and the uncal value below pass false as the third SCPI argument.
            // The trace arrays and the user RSS value also pass false, while the settable inputs
            // use the two-argument form.
            SetScpiCommand(m_IntCalUncertainty, ":CALCulate:UNCertainty:INTernal", false);

            // The uncal uncertainty mirrors the internal-cal value: 0.2 dB default, a non-negative
            // range, NaN allowed and three-decimal formatting.
            m_UnCalUncertainty = new DoubleParameter();
            m_UnCalUncertainty.Accuracy = AccuracyFactory.Fixed(3);
            m_UnCalUncertainty.Key = NameStrings.UnCalUncertainty;
            m_UnCalUncertainty.DisplayName = "UnCal Uncertainty";
            m_UnCalUncertainty.CustomerVisible = true;
            m_UnCalUncertainty.DisabledErrorMessage = "";
            m_UnCalUncertainty.DefaultValue = 0.2; 
            m_UnCalUncertainty.SaveRecallType = RecallType.NonSetup;
            m_UnCalUncertainty.NanAllowed = true;
            m_UnCalUncertainty.MinValue = 0;
            m_UnCalUncertainty.MaxValue = Double.MaxValue;
            m_UnCalUncertainty.Value = (double)m_UnCalUncertainty.DefaultValue;
            m_UnCalUncertainty.FormatString = "{0:F3}";
            m_UnCalUncertainty.FormattedValue = "0.200";
            m_UnCalUncertainty.FormattedValueSuffix = "dB";
            SetScpiCommand(m_UnCalUncertainty, ":CALCulate:UNCertainty:UNCal", false);

            // The sweep value has an unbounded range, from Double.MinValue to Double.MaxValue. It
            // is the only parameter here with neither a SCPI command nor a knob or step provider.
            m_SweepParam = new DoubleParameter();
            m_SweepParam.Accuracy = AccuracyFactory.Fixed(5);
            m_SweepParam.Key = NameStrings.UncertaintyCalcSweepValue;
            m_SweepParam.DisplayName = "UncertCalcSweepParam";
            m_SweepParam.CustomerVisible = true;
            m_SweepParam.DisabledErrorMessage = "";
            m_SweepParam.DefaultValue = 0.2;
            // Setup recall means this value is restored with instrument setups. The other
            // calculator parameters use NonSetup, and the traces use Measurement.
            m_SweepParam.SaveRecallType = RecallType.Setup;
            m_SweepParam.NanAllowed = true;
            m_SweepParam.MinValue = Double.MinValue;
            m_SweepParam.MaxValue = Double.MaxValue;
            m_SweepParam.Value = (double)m_SweepParam.DefaultValue;

            // The lower sweep bound defaults to 1.5 and the upper bound to 4.5. Each is limited to
            // ±9.9e37 and moves by 0.001 per knob click and 0.01 per step key.
            m_SweepLower = new DoubleParameter();
            m_SweepLower.Accuracy = AccuracyFactory.Fixed(5);
            m_SweepLower.Key = NameStrings.UncertaintyCalcSweepParamLower;
            m_SweepLower.DisplayName = "Lower";
            m_SweepLower.CustomerVisible = true;
            m_SweepLower.DisabledErrorMessage = "";
            m_SweepLower.DefaultValue = 1.5;
            m_SweepLower.SaveRecallType = RecallType.NonSetup;
            m_SweepLower.NanAllowed = true;
            // The ±9.9e37 limits are narrower than the Double.MinValue and Double.MaxValue range
            // used for the DUT bounds.
            m_SweepLower.MinValue = (-9.9e37);
            m_SweepLower.MaxValue = 9.9e37;
            m_SweepLower.Value = (double)m_SweepLower.DefaultValue;            
            m_SweepLower.FormatString = "{0:F3}";
            m_SweepLower.RpgProvider = new LinearSequenceProvider(0.001);
            m_SweepLower.StepProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_SweepLower, ":CALCulate:UNCertainty:SWEep:STARt");

            m_SweepUpper = new DoubleParameter();
            m_SweepUpper.Accuracy = AccuracyFactory.Fixed(5);
            m_SweepUpper.Key = NameStrings.UncertaintyCalcSweepParamUpper;
            m_SweepUpper.DisplayName = "Upper";
            m_SweepUpper.CustomerVisible = true;
            m_SweepUpper.DisabledErrorMessage = "";
            m_SweepUpper.DefaultValue = 4.5;
            m_SweepUpper.SaveRecallType = RecallType.NonSetup;
            m_SweepUpper.NanAllowed = true;
            m_SweepUpper.MinValue = (-9.9e37);
            m_SweepUpper.MaxValue = 9.9e37;
            m_SweepUpper.Value = (double)m_SweepUpper.DefaultValue;
            m_SweepUpper.FormatString = "{0:F3}";
            m_SweepUpper.RpgProvider = new LinearSequenceProvider(0.001);
            m_SweepUpper.StepProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_SweepUpper, ":CALCulate:UNCertainty:SWEep:STOP");

            // The sweep point count is an integer from 2 to 501 and defaults to 15. The minimum of
            // 2 keeps at least a start point and a stop point.
            m_SweepPoints = new IntParameter();
            m_SweepPoints.Key = NameStrings.UncertaintyCalcSweepPoints;
            m_SweepPoints.DisplayName = "Sweep Points";
            m_SweepPoints.CustomerVisible = true;
            m_SweepPoints.DisabledErrorMessage = "";
            m_SweepPoints.DefaultValue = 15;
            m_SweepPoints.SaveRecallType = RecallType.NonSetup;
            // A value outside 2 through 501 is rejected by the parameter's range check instead of
            // reaching the sweep.
            m_SweepPoints.MinValue = 2;
            m_SweepPoints.MaxValue = 501;
            m_SweepPoints.Value = (int)m_SweepPoints.DefaultValue;
            SetScpiCommand(m_SweepPoints, ":CALCulate:UNCertainty:SWEep:POINts");
         
            // The swept quantity defaults to DutNF. The option list type holds the alternatives
            // that the sweep can vary.
            m_SweepParamType = new EnumParameter<NoiseFigureEnums.UncertaintyCalcSweepParamType>(true, null);
            m_SweepParamType.CustomerVisible = true;
            m_SweepParamType.DefaultValue = NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF;
            m_SweepParamType.DisabledErrorMessage = "";
            m_SweepParamType.DisplayName = "Sweep Parameter";
            m_SweepParamType.Enabled = true;
            m_SweepParamType.Key = NameStrings.UncertaintyCalcSweepParamType;
            m_SweepParamType.SaveRecallType = RecallType.NonSetup;
            m_SweepParamType.Value = m_SweepParamType.DefaultValue;
            SetScpiCommand(m_SweepParamType, ":CALCulate:UNCertainty:SWEep:PARameter");

            // Each DUT quantity has a Lower and Upper pair: 1.5 and 4.5 by default, five-digit
            // accuracy and three-decimal display. These pairs have no SCPI command, unlike
            // m_SweepLower and m_SweepUpper.
            m_DutNFLower = new DoubleParameter();
            m_DutNFLower.Accuracy = AccuracyFactory.Fixed(5);
            m_DutNFLower.Key = NameStrings.UncertaintyCalcDutNFLower;
            m_DutNFLower.DisplayName = "Lower";
            m_DutNFLower.CustomerVisible = true;
            m_DutNFLower.DisabledErrorMessage = "";
            m_DutNFLower.DefaultValue = 1.5;
            m_DutNFLower.SaveRecallType = RecallType.NonSetup;
            m_DutNFLower.NanAllowed = true;
            // Double.MinValue is the most negative double, so the lower limit is effectively open.
            // NaN is also permitted.
            m_DutNFLower.MinValue = Double.MinValue;
            m_DutNFLower.MaxValue = Double.MaxValue;
            m_DutNFLower.Value = (double)m_DutNFLower.DefaultValue;
            m_DutNFLower.FormatString = "{0:F3}";

            m_DutNFUpper = new DoubleParameter();
            m_DutNFUpper.Accuracy = AccuracyFactory.Fixed(5);
            m_DutNFUpper.Key = NameStrings.UncertaintyCalcDutNFUpper;
            m_DutNFUpper.DisplayName = "Upper";
            m_DutNFUpper.CustomerVisible = true;
            m_DutNFUpper.DisabledErrorMessage = "";
            m_DutNFUpper.DefaultValue = 4.5;
            m_DutNFUpper.SaveRecallType = RecallType.NonSetup;
            m_DutNFUpper.NanAllowed = true;
            m_DutNFUpper.MinValue = Double.MinValue;
            m_DutNFUpper.MaxValue = Double.MaxValue;
            m_DutNFUpper.Value = (double)m_DutNFUpper.DefaultValue;
            m_DutNFUpper.FormatString = "{0:F3}";

            // The DUT gain bounds follow the same template as the noise figure bounds, including
            // the 1.5 and 4.5 defaults.
            m_DutGainLower = new DoubleParameter();
            m_DutGainLower.Accuracy = AccuracyFactory.Fixed(5);
            m_DutGainLower.Key = NameStrings.UncertaintyCalcDutGainLower;
            m_DutGainLower.DisplayName = "Lower";
            m_DutGainLower.CustomerVisible = true;
            m_DutGainLower.DisabledErrorMessage = "";
            m_DutGainLower.DefaultValue = 1.5;
            m_DutGainLower.SaveRecallType = RecallType.NonSetup;
            m_DutGainLower.NanAllowed = true;
            m_DutGainLower.MinValue = Double.MinValue;
            m_DutGainLower.MaxValue = Double.MaxValue;
            m_DutGainLower.Value = (double)m_DutGainLower.DefaultValue;
            m_DutGainLower.FormatString = "{0:F3}";

            m_DutGainUpper = new DoubleParameter();
            m_DutGainUpper.Accuracy = AccuracyFactory.Fixed(5);
            m_DutGainUpper.Key = NameStrings.UncertaintyCalcDutGainUpper;
            m_DutGainUpper.DisplayName = "Upper";
            m_DutGainUpper.CustomerVisible = true;
            m_DutGainUpper.DisabledErrorMessage = "";
            m_DutGainUpper.DefaultValue = 4.5;
            m_DutGainUpper.SaveRecallType = RecallType.NonSetup;
            m_DutGainUpper.NanAllowed = true;
            m_DutGainUpper.MinValue = Double.MinValue;
            m_DutGainUpper.MaxValue = Double.MaxValue;
            m_DutGainUpper.Value = (double)m_DutGainUpper.DefaultValue;
            m_DutGainUpper.FormatString = "{0:F3}";

            // The DUT input match bounds follow the same template and defaults.
            m_DutInputMatchLower = new DoubleParameter();
            m_DutInputMatchLower.Accuracy = AccuracyFactory.Fixed(5);
            m_DutInputMatchLower.Key = NameStrings.UncertaintyCalcDutInputMatchLower;
            m_DutInputMatchLower.DisplayName = "Lower";
            m_DutInputMatchLower.CustomerVisible = true;
            m_DutInputMatchLower.DisabledErrorMessage = "";
            m_DutInputMatchLower.DefaultValue = 1.5;
            m_DutInputMatchLower.SaveRecallType = RecallType.NonSetup;
            m_DutInputMatchLower.NanAllowed = true;
            m_DutInputMatchLower.MinValue = Double.MinValue;
            m_DutInputMatchLower.MaxValue = Double.MaxValue;
            m_DutInputMatchLower.Value = (double)m_DutInputMatchLower.DefaultValue;
            m_DutInputMatchLower.FormatString = "{0:F3}";

            m_DutInputMatchUpper = new DoubleParameter();
            m_DutInputMatchUpper.Accuracy = AccuracyFactory.Fixed(5);
            m_DutInputMatchUpper.Key = NameStrings.UncertaintyCalcDutInputMatchUpper;
            m_DutInputMatchUpper.DisplayName = "Upper";
            m_DutInputMatchUpper.CustomerVisible = true;
            m_DutInputMatchUpper.DisabledErrorMessage = "";
            m_DutInputMatchUpper.DefaultValue = 4.5;
            m_DutInputMatchUpper.SaveRecallType = RecallType.NonSetup;
            m_DutInputMatchUpper.NanAllowed = true;
            m_DutInputMatchUpper.MinValue = Double.MinValue;
            m_DutInputMatchUpper.MaxValue = Double.MaxValue;
            m_DutInputMatchUpper.Value = (double)m_DutInputMatchUpper.DefaultValue;
            m_DutInputMatchUpper.FormatString = "{0:F3}";

            // The DUT output match bounds complete the four Lower and Upper pairs. Each pair
            // shares the display names "Lower" and "Upper", so only their keys tell them apart.
            m_DutOutputMatchLower = new DoubleParameter();
            m_DutOutputMatchLower.Accuracy = AccuracyFactory.Fixed(5);
            m_DutOutputMatchLower.Key = NameStrings.UncertaintyCalcDutOutputMatchLower;
            m_DutOutputMatchLower.DisplayName = "Lower";
            m_DutOutputMatchLower.CustomerVisible = true;
            m_DutOutputMatchLower.DisabledErrorMessage = "";
            m_DutOutputMatchLower.DefaultValue = 1.5;
            m_DutOutputMatchLower.SaveRecallType = RecallType.NonSetup;
            m_DutOutputMatchLower.NanAllowed = true;
            m_DutOutputMatchLower.MinValue = Double.MinValue;
            m_DutOutputMatchLower.MaxValue = Double.MaxValue;
            m_DutOutputMatchLower.Value = (double)m_DutOutputMatchLower.DefaultValue;
            m_DutOutputMatchLower.FormatString = "{0:F3}";

            m_DutOutputMatchUpper = new DoubleParameter();
            m_DutOutputMatchUpper.Accuracy = AccuracyFactory.Fixed(5);
            m_DutOutputMatchUpper.Key = NameStrings.UncertaintyCalcDutOutputMatchUpper;
            m_DutOutputMatchUpper.DisplayName = "Upper";
            m_DutOutputMatchUpper.CustomerVisible = true;
            m_DutOutputMatchUpper.DisabledErrorMessage = "";
            m_DutOutputMatchUpper.DefaultValue = 4.5;
            m_DutOutputMatchUpper.SaveRecallType = RecallType.NonSetup;
            m_DutOutputMatchUpper.NanAllowed = true;
            m_DutOutputMatchUpper.MinValue = Double.MinValue;
            m_DutOutputMatchUpper.MaxValue = Double.MaxValue;
            m_DutOutputMatchUpper.Value = (double)m_DutOutputMatchUpper.DefaultValue;
            m_DutOutputMatchUpper.FormatString = "{0:F3}";
            // Each turn-off flag is bare: a key, false as both default and value, and NonSetup
            // recall. None has a display name or SCPI command.
            m_TurnOffDutNFRule = new BooleanParameter();
            m_TurnOffDutNFRule.Key = NameStrings.UncertaintyCalcTurnOffDutNFRule;
            m_TurnOffDutNFRule.DefaultValue = false;
            m_TurnOffDutNFRule.Value = false;
            m_TurnOffDutNFRule.SaveRecallType = RecallType.NonSetup;

            m_TurnOffDutGainRule = new BooleanParameter();
            m_TurnOffDutGainRule.Key = NameStrings.UncertaintyCalcTurnOffDutGainRule;
            m_TurnOffDutGainRule.DefaultValue = false;
            m_TurnOffDutGainRule.Value = false;
            m_TurnOffDutGainRule.SaveRecallType = RecallType.NonSetup;

            m_TurnOffDutInputMatchRule = new BooleanParameter();
            m_TurnOffDutInputMatchRule.Key = NameStrings.UncertaintyCalcTurnOffDutInputMatchRule;
            m_TurnOffDutInputMatchRule.DefaultValue = false;
            m_TurnOffDutInputMatchRule.Value = false;
            m_TurnOffDutInputMatchRule.SaveRecallType = RecallType.NonSetup;

            m_TurnOffDutOutputMatchRule = new BooleanParameter();
            m_TurnOffDutOutputMatchRule.Key = NameStrings.UncertaintyCalcTurnOffDutOutputMatchRule;
            m_TurnOffDutOutputMatchRule.DefaultValue = false;
            m_TurnOffDutOutputMatchRule.Value = false;
            m_TurnOffDutOutputMatchRule.SaveRecallType = RecallType.NonSetup;

            

            // The three trace parameters hold lists of floats and are exposed as SCPI arrays under
            // SWEep:ARRay.
            m_UserCalUncertTrace = new SAListParameter<float>();
            m_UserCalUncertTrace.Key = NameStrings.UncertaintyCalcUserCalUncertaintyTrace;
            m_UserCalUncertTrace.SaveRecallType = RecallType.Measurement;
            // The default list holds a single zero. Every trace therefore has one point rather
            // than being empty before any result is written.
            m_UserCalUncertTrace.DefaultValue = new SAListValue<float>(new float[] { 0 });
            m_UserCalUncertTrace.Value = m_UserCalUncertTrace.DefaultValue;
            SetScpiCommand(m_UserCalUncertTrace, ":CALCulate:UNCertainty:SWEep:ARRay:USER", false);

            m_IntCalUncertTrace = new SAListParameter<float>();
            m_IntCalUncertTrace.Key = NameStrings.UncertaintyCalcIntCalUncertaintyTrace;
            m_IntCalUncertTrace.SaveRecallType = RecallType.Measurement;
            m_IntCalUncertTrace.DefaultValue = new SAListValue<float>(new float[] { 0 });
            m_IntCalUncertTrace.Value = m_IntCalUncertTrace.DefaultValue;
            SetScpiCommand(m_IntCalUncertTrace, ":CALCulate:UNCertainty:SWEep:ARRay:INTernal", false);

            m_UnCalUncertTrace = new SAListParameter<float>();
            m_UnCalUncertTrace.Key = NameStrings.UncertaintyCalcUnCalUncertaintyTrace;
            m_UnCalUncertTrace.SaveRecallType = RecallType.Measurement;
            m_UnCalUncertTrace.DefaultValue = new SAListValue<float>(new float[] { 0 });
            m_UnCalUncertTrace.Value = m_UnCalUncertTrace.DefaultValue;
            SetScpiCommand(m_UnCalUncertTrace, ":CALCulate:UNCertainty:SWEep:ARRay:UNCal", false);

            
            
            // The show flags for the user-cal, internal-cal and uncal traces are bare booleans
            // that default to true.
            m_ShowUserCalTrace = new BooleanParameter();
            m_ShowUserCalTrace.Key = NameStrings.UncertaintyCalcShowUserCalTrace;
            m_ShowUserCalTrace.DefaultValue = true;
            m_ShowUserCalTrace.Value = true;
            m_ShowUserCalTrace.SaveRecallType = RecallType.NonSetup;
                        
            m_ShowIntCalTrace = new BooleanParameter();
            m_ShowIntCalTrace.Key = NameStrings.UncertaintyCalcShowIntCalTrace;
            m_ShowIntCalTrace.DefaultValue = true;
            m_ShowIntCalTrace.Value = true;
            m_ShowIntCalTrace.SaveRecallType = RecallType.NonSetup;

            m_ShowUncalTrace = new BooleanParameter();
            m_ShowUncalTrace.Key = NameStrings.UncertaintyCalcShowUncalTrace;
            m_ShowUncalTrace.DefaultValue = true;
            m_ShowUncalTrace.Value = true; 
            m_ShowUncalTrace.SaveRecallType = RecallType.NonSetup;

            // The external preamp NF is in the relative amplitude format. It is bounded 0 to 100,
            // defaults to 3.5, and moves 0.1 per knob click or 1 per step key.
            m_ExtPreampNF = new RelativeAmplitudeParameter();
            m_ExtPreampNF.Accuracy = AccuracyFactory.Fixed(3);
            m_ExtPreampNF.Key = NameStrings.UncertaintyCalcExtPreampNF;
            m_ExtPreampNF.DisplayName = "Ext PA NF";
            m_ExtPreampNF.CustomerVisible = true;
            m_ExtPreampNF.DisabledErrorMessage = "";
            m_ExtPreampNF.DefaultValue = 3.5; 
            m_ExtPreampNF.SaveRecallType = RecallType.NonSetup;
            m_ExtPreampNF.NanAllowed = false;
            m_ExtPreampNF.MinValue = 0;
            m_ExtPreampNF.MaxValue = 100;
            m_ExtPreampNF.Value = (double)m_ExtPreampNF.DefaultValue;
            m_ExtPreampNF.FormattedValue = "3.500";
            m_ExtPreampNF.DefaultEnableState = false;
            m_ExtPreampNF.Enabled = false;
            m_ExtPreampNF.RpgProvider = new LinearSequenceProvider(0.1);
            m_ExtPreampNF.StepProvider = new LinearSequenceProvider(1);
            SetScpiCommand(m_ExtPreampNF, ":CALCulate:UNCertainty:EXTernal:PREamp:NFIGure");

            // The external preamp gain allows negative values down to -100. It defaults to 21.0
            // and uses the same 0.1 and 1 increments as the NF.
            m_ExtPreampGain = new RelativeAmplitudeParameter();
            m_ExtPreampGain.Accuracy = AccuracyFactory.Fixed(3);
            m_ExtPreampGain.Key = NameStrings.UncertaintyCalcExtPreampGain;
            m_ExtPreampGain.DisplayName = "Ext PA Gain";
            m_ExtPreampGain.CustomerVisible = true;
            m_ExtPreampGain.DisabledErrorMessage = "";
            m_ExtPreampGain.DefaultValue = 21.0; 
            m_ExtPreampGain.SaveRecallType = RecallType.NonSetup;
            m_ExtPreampGain.NanAllowed = false;
            m_ExtPreampGain.MinValue = -100;
            m_ExtPreampGain.MaxValue = 100;
            m_ExtPreampGain.Value = (double)m_ExtPreampGain.DefaultValue;
            m_ExtPreampGain.FormattedValue = "21.000";
            m_ExtPreampGain.DefaultEnableState = false;
            m_ExtPreampGain.Enabled = false;
            m_ExtPreampGain.RpgProvider = new LinearSequenceProvider(0.1);
            m_ExtPreampGain.StepProvider = new LinearSequenceProvider(1);
            SetScpiCommand(m_ExtPreampGain, ":CALCulate:UNCertainty:EXTernal:PREamp:GAIN");

            // The external preamp match is a plain double rather than a relative amplitude. It
            // defaults to 1.3 within ±100 and moves 0.001 per knob click or 0.01 per step key.
            m_ExtPreampMatch = new DoubleParameter();
            m_ExtPreampMatch.Accuracy = AccuracyFactory.Fixed(3);
            m_ExtPreampMatch.Key = NameStrings.UncertaintyCalcExtPreampInputMatch;
            m_ExtPreampMatch.DisplayName = "Ext PA Match";
            m_ExtPreampMatch.CustomerVisible = true;
            m_ExtPreampMatch.DisabledErrorMessage = "";
            m_ExtPreampMatch.DefaultValue = 1.3; 
            m_ExtPreampMatch.SaveRecallType = RecallType.NonSetup;
            m_ExtPreampMatch.NanAllowed = false; 
            m_ExtPreampMatch.MinValue = -100;
            m_ExtPreampMatch.MaxValue = 100;
            m_ExtPreampMatch.Value = (double) m_ExtPreampMatch.DefaultValue;
            m_ExtPreampMatch.FormatString = "{0:F3}";
            m_ExtPreampMatch.FormattedValue = "1.300";
            m_ExtPreampMatch.DefaultEnableState = false;
            m_ExtPreampMatch.Enabled = false;
            m_ExtPreampMatch.RpgProvider = new LinearSequenceProvider(0.001);
            m_ExtPreampMatch.StepProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_ExtPreampMatch, ":CALCulate:UNCertainty:EXTernal:PREamp:MATCh");

            // The external preamp NFE improvement defaults to 12.0 within 0 to 100. Its knob and
            // step increments match those of the instrument NFE improvement.
            m_ExtPreampNfe = new RelativeAmplitudeParameter();
            m_ExtPreampNfe.Accuracy = AccuracyFactory.Fixed(3);
            m_ExtPreampNfe.Key = NameStrings.UncertaintyCalcExtPreampNfeImprv;
            m_ExtPreampNfe.CustomerVisible = true;
            m_ExtPreampNfe.DisabledErrorMessage = "";
            m_ExtPreampNfe.DisplayName = "Ext PA NFE Imprv";
            m_ExtPreampNfe.DefaultEnableState = false;
            m_ExtPreampNfe.DefaultValue = 12.0;
            m_ExtPreampNfe.SaveRecallType = RecallType.NonSetup;
            m_ExtPreampNfe.NanAllowed = false;
            m_ExtPreampNfe.MinValue = 0;
            m_ExtPreampNfe.MaxValue = 100;
            m_ExtPreampNfe.Value = (double)m_ExtPreampNfe.DefaultValue;
            m_ExtPreampNfe.FormattedValue = "0.20";
            m_ExtPreampNfe.DefaultEnableState = false;
            m_ExtPreampNfe.Enabled = false;
            m_ExtPreampNfe.RpgProvider = new LinearSequenceProvider(0.01);
            m_ExtPreampNfe.StepProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_ExtPreampNfe, ":CALCulate:UNCertainty:EXTernal:PREamp:NFE[:IMPRovement]");

            // The preamp match distribution is first set Enabled, then disabled after its value is
            // assigned. Its final state is disabled, both now and after a default reset.
            m_ExtPreampMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            m_ExtPreampMatchDist.CustomerVisible = true;
            m_ExtPreampMatchDist.DefaultEnableState = false;
            m_ExtPreampMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            m_ExtPreampMatchDist.DisabledErrorMessage = "";
            m_ExtPreampMatchDist.DisplayName = "Ext PA " + NFUnicode.Gamma + " Dist";
            m_ExtPreampMatchDist.Enabled = true;
            m_ExtPreampMatchDist.Key = NameStrings.UncertaintyCalcExtPreampMatchDist;
            m_ExtPreampMatchDist.SaveRecallType = RecallType.NonSetup;
            m_ExtPreampMatchDist.Value = m_ExtPreampMatchDist.DefaultValue;
            m_ExtPreampMatchDist.DefaultEnableState = false;
            m_ExtPreampMatchDist.Enabled = false;
            SetScpiCommand(m_ExtPreampMatchDist, ":CALCulate:UNCertainty:EXTernal:PREamp:MATCh:DISTribution");

            // The preamp match spec style follows the same enable sequence as the distribution,
            // ending disabled, and defaults to Fixed.
            m_ExtPreampMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            m_ExtPreampMatchSpecStyle.CustomerVisible = true;
            m_ExtPreampMatchSpecStyle.DefaultEnableState = false;
            m_ExtPreampMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            m_ExtPreampMatchSpecStyle.DisabledErrorMessage = "";
            m_ExtPreampMatchSpecStyle.DisplayName = "Ext PA " + NFUnicode.Gamma + " Spec Style";
            m_ExtPreampMatchSpecStyle.Enabled = true;
            m_ExtPreampMatchSpecStyle.Key = NameStrings.UncertaintyCalcExtPreampMatchSpecStyle;
            m_ExtPreampMatchSpecStyle.SaveRecallType = RecallType.NonSetup;
            m_ExtPreampMatchSpecStyle.Value = m_ExtPreampMatchSpecStyle.DefaultValue;
            m_ExtPreampMatchSpecStyle.DefaultEnableState = false;
            m_ExtPreampMatchSpecStyle.Enabled = false;
            SetScpiCommand(m_ExtPreampMatchSpecStyle, ":CALCulate:UNCertainty:EXTernal:PREamp:MATCh:SPEC:STYLe");

        }//Constructor



        /// <summary>
        /// Adjusts inherited parameters before the constructor adds its own. It sets accuracy, NaN
        /// acceptance, enable state and starting display text.
        /// </summary>
        private void ModifyBaseParameters()
        {
            // One Fixed(3) accuracy object is shared by several base parameters. The RSS parameter
            // at the end gets its own instance.
            var uncertFixedAccuracy3 = AccuracyFactory.Fixed(3);

            // The DUT noise figure and gain accept NaN and are given three-decimal starting text
            // of 3.000 and 20.000.
            m_DUTNoiseFigure.NanAllowed = true;
            m_DUTNoiseFigure.Accuracy = uncertFixedAccuracy3;
            m_DUTNoiseFigure.FormattedValue = "3.000";

            m_DUTGain.NanAllowed = true;
            m_DUTGain.Accuracy = uncertFixedAccuracy3;
            m_DUTGain.FormattedValue = "20.000";

            m_ENRUncertainty.Accuracy = uncertFixedAccuracy3; 
            m_ENRUncertainty.FormattedValue = "0.200";

            // The instrument noise figure is disabled both now and on reset, and gets a floor of
            // 0. Its value is not user-entered while disabled.
            m_InstrNoiseFigure.Enabled = false; 
            m_InstrNoiseFigure.DefaultEnableState = false; 
            m_InstrNoiseFigure.MinValue = 0;
            m_InstrNoiseFigure.Accuracy = uncertFixedAccuracy3; 
            m_InstrNoiseFigure.NanAllowed = true;

            m_InstrNoiseFigureUncertainty.Accuracy = uncertFixedAccuracy3;
            m_InstrNoiseFigureUncertainty.DefaultEnableState = false;
            m_InstrNoiseFigureUncertainty.Enabled = false; 
            m_InstrNoiseFigureUncertainty.NanAllowed = true;

            m_InstrGainUncertainty.Enabled = false;
            m_InstrGainUncertainty.DefaultEnableState = false;
            m_InstrGainUncertainty.Accuracy = uncertFixedAccuracy3;
            m_InstrGainUncertainty.FormattedValue = "0.070";
            m_InstrGainUncertainty.NanAllowed = true;

            // The instrument input match is disabled and allows NaN. Its accuracy is left as the
            // base set it.
            m_InstrInputMatch.DefaultEnableState = false; 
            m_InstrInputMatch.Enabled = false;
            m_InstrInputMatch.NanAllowed = true;

            // The RSS uncertainty gets three-decimal formatting and starting text of 0.200.
            m_RssNoiseFigureUncertainty.Accuracy = AccuracyFactory.Fixed(3);
            m_RssNoiseFigureUncertainty.FormatString = "{0:F3}";
            m_RssNoiseFigureUncertainty.FormattedValue = "0.200";
        }

        /// <summary>
        /// Replaces the base's SCPI registration for the combined uncertainty result. The RSS
        /// parameter is exposed under both the USER path and the RSS alias, so either query reaches
        /// the same value.
        /// </summary>
        protected override void AddUncertaintyScpi()
        {
            // The primary path is :CALCulate:UNCertainty:USER. The alias added next is an
            // alternate name for that same parameter.
            SetScpiCommand(m_RssNoiseFigureUncertainty, ":CALCulate:UNCertainty:USER", false);
            SetScpiCommandAlias(m_RssNoiseFigureUncertainty, ":CALCulate:UNCertainty:RSS", false);
        }
        /// <summary>
        /// Returns a fixed instrument noise figure for the detected instrument database type. The
        /// first matching branch wins, so if one of these types derives from another, reordering
        /// the checks changes the result.
        /// </summary>
        protected override double GetInstrumentNF()
        {
            double instNFVal;
            // The Pxa, Pxa 50 GHz, Exa 50 GHz and Uxa database types all share one value.
            if (m_InstNFDatabase is PxaInstNFDatabase ||
                m_InstNFDatabase is Pxa50GHzInstNFDatabase ||
                m_InstNFDatabase is Exa50GHzInstNFDatabase ||
                m_InstNFDatabase is UxaInstNFDatabase)
            {
                // Used for each of the four types matched above.
                instNFVal = 10.154;
            }
            else if (m_InstNFDatabase is Cxa7GHzInstNFDatabase)
            {
                // Value for the Cxa 7 GHz database.
                instNFVal = 11.309;
            }
            else if (m_InstNFDatabase is Cxa26GHzInstNFDatabase)
            {
                // The Cxa 26 GHz and M9393 databases return the same 12.854.
                instNFVal = 12.854;
            }
            else if (m_InstNFDatabase is ExaInstNFDatabase)
            {
                // The plain Exa type is tested after the Exa 50 GHz type. An Exa 50 GHz database
                // never reaches this branch.
                instNFVal = 13.252;
            }
            else if (m_InstNFDatabase is Uxa50GHzInstNFDatabase)
            {
                // The Uxa 50 GHz type is tested after the plain Uxa type in the first condition.
                // It reaches this branch only if it is not also a UxaInstNFDatabase.
                instNFVal = 9.905;
            }
            else if (m_InstNFDatabase is M9393InstNFDatabase)
            {
                // The M9393 value, equal to the Cxa 26 GHz value.
                instNFVal = 12.854;
            }
            else if (m_InstNFDatabase is M9391InstNFDatabase)
            {
                // The M9391 value.
                instNFVal = 9.656;
            }
            else if (m_InstNFDatabase is M9421InstNFDatabase)
            {
                // The M9421 value, the lowest of the listed constants.
                instNFVal = 8.937;
            }
            else
            {
                // The fallback for any other database type, including the Mxa type, which this
                // method does not test.
                instNFVal = 9.703;
            }
            // A value is assigned on every path, so the method never falls through without one.
            return instNFVal;
        }
        /// <summary>
        /// Returns the instrument input match as a fixed constant per database type. For Pxa and
        /// for Exa or Mxa databases, the constant also depends on whether the platform's nominal
        /// stop frequency is below 4 GHz.
        /// </summary>
        protected override double GetInstMatch()
        {
            double instMatch;

            // The platform settings are fetched through the system data service each time this
            // method is called.
            var dataDictionary = InstrumentServiceProvider.GetService<ISystemDataService>().DataDictionary;
            // The platform database is read as a Hashtable from the data dictionary under the
            // PlatformDatabase key.
            Hashtable hashTable = dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // This lookup runs for every instrument type, even those that ignore it. A missing key
            // makes the Hashtable return null, and unboxing null to double throws. A boxed value
            // that is not a double throws an invalid cast.
            double sweepStop = (double)hashTable["StopDefaultNominal"];

            // The 50 GHz Exa and Pxa types are checked before the plain Pxa and Exa branches. They
            // receive 1.393 whatever the stop frequency.
            if (m_InstNFDatabase is Exa50GHzInstNFDatabase ||
                m_InstNFDatabase is Pxa50GHzInstNFDatabase)
            {
                instMatch = 1.393;
            }
            else if (m_InstNFDatabase is PxaInstNFDatabase)
            {
                // Pxa default match. For example, a stop of 26.5e9 Hz keeps 1.680, while 3.6e9 Hz
                // falls under the 4e9 threshold and gives 1.710.
                instMatch = 1.680;
                // The comparison is strict, so a stop of exactly 4e9 Hz keeps the higher-frequency
                // value.
                if (sweepStop < 4e9)
                {
                    instMatch = 1.710;
                }
            }
            else if (m_InstNFDatabase is ExaInstNFDatabase ||
                     m_InstNFDatabase is MxaInstNFDatabase)
            {
                // Exa and Mxa share 1.770, or 1.800 when the nominal stop is below 4 GHz.
                instMatch = 1.770;
                if (sweepStop < 4e9)
                {
                    instMatch = 1.800;
                }
            }
            else if ( m_InstNFDatabase is UxaInstNFDatabase)
            {
                // The Uxa value, tested before Uxa 50 GHz. A type matching both would get 1.560.
                instMatch = 1.560;
            }
            else if (m_InstNFDatabase is Uxa50GHzInstNFDatabase)
            {
                instMatch = 1.400;
            }
            else if (m_InstNFDatabase is Cxa7GHzInstNFDatabase)
            {
                instMatch = 1.640;
            }
            else if (m_InstNFDatabase is M9393InstNFDatabase)
            {
                instMatch = 2.580;
            }
            else if (m_InstNFDatabase is M9391InstNFDatabase)
            {
                instMatch = 1.41;
            }
            else if (m_InstNFDatabase is M9421InstNFDatabase)
            {
                instMatch = 1.55;
            }
            else 
            {
                // The fallback for database types not listed, such as the Cxa 26 GHz type, which
                // this method does not test.
                instMatch = 1.66;
            }

            return instMatch;
        }

        /// <summary>
        /// Only the three modular database types get their own gain uncertainty. Every other type
        /// defers to the base implementation.
        /// </summary>
        protected override double GetInstrumentGainUncertainty()
        {
            double ret;
            // M9393 returns 0.1, M9391 returns 0.21 and M9421 returns 0.13.
            if (m_InstNFDatabase is M9393InstNFDatabase)
            {
                ret = 0.1;
            }
            else if (m_InstNFDatabase is M9391InstNFDatabase)
            {
                ret = 0.21;
            }
            else if (m_InstNFDatabase is M9421InstNFDatabase)
            {
                ret = 0.13;
            }
            else
            {
                // For any type not matched above, the result is whatever the base computes.
                ret = base.GetInstrumentGainUncertainty();
            }
            return ret;
        }
        /// <summary>
        /// Gives the default NFE improvement used when the constructor builds
        /// m_InstrNfeImprovement. Because it reads m_InstNFDatabase, it depends on the base
        /// constructor having run first.
        /// </summary>
        private double GetInstNfeImprovement()
        {
            double nfeImprovement;
            // The Mxa, Pxa and Uxa types share the higher value. The 50 GHz variants match only if
            // they are also one of these three types.
            if (m_InstNFDatabase is MxaInstNFDatabase ||
                    m_InstNFDatabase is PxaInstNFDatabase ||
                    m_InstNFDatabase is UxaInstNFDatabase)
            {
                nfeImprovement = 10.0;
            }
            else
            {
                // Every other database type, including Exa, Cxa and the modular ones, gets 9.0.
                nfeImprovement = 9.0;
            }
            return nfeImprovement;
        }
    }
}
