/*
 * Builds and configures, in one constructor pass, the setup parameters of a disturbance
 * measurement: click correction, rate and count settings, limit choices and levels, frequency,
 * mechanical attenuation, table display, duration and terminal type. Platform facts (frequency
 * bounds, attenuator maximum and single-attenuator flag) come from a hashtable in the page data
 * dictionary, and a shared attenuator step-size parameter from the same dictionary feeds the
 * attenuator providers. Each parameter gets a key, range, default and save/recall category, and
 * most get a SCPI path built from the measurement node name. The parameters are kept in private
 * fields; ConnectScpi adds nothing.
 */
namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    using System.ComponentModel;
    using System.Collections;
    using BriroDor.Application;
    using BriroDor.Common;
    using BriroDor.Data;
    using BriroDor.Instrument;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
	using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Graph;

    /// <summary>
    /// Hides the class from the component designer, as on the other providers in this namespace.
    /// </summary>
    [DesignerCategoryAttribute("")]

    public class MeasSetupStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Click correction in dB, limited to -100..100 and defaulting to 0.
        /// </summary>
        private IRelativeAmplitudeParameter m_correction;
        private IDoubleParameter m_clickRateLq;
        private IBooleanParameter m_displaySetupTable;
        private IBooleanParameter m_clickRateLqState;
        private IEnumParameter m_clickRateLqType;
        private IEnumParameter m_factorF;
        private IDoubleParameter m_clickLimit;
        private IBooleanParameter m_clickLimitState;
        private IBooleanParameter m_limitState;
        /// <summary>
        /// Default-on flag that, unlike the other limit settings, gets neither a save/recall
        /// category nor a SCPI path here.
        /// </summary>
        private IBooleanParameter m_savedlimitState;
        private IEnumParameter m_limitSelection;
        private IEnumParameter m_freqRange;
        private IEnumParameter m_TerminalType;
        private IAmplitudeParameter m_cisprLimit;
        private IAmplitudeParameter m_userLimit;
        private IAmplitudeParameter m_limit;
        /// <summary>
        /// Limit level built without a display name or SCPI path; it starts at the CISPR limit
        /// default.
        /// </summary>
        private IAmplitudeParameter m_lqLimit;
        private IFrequencyParameter m_freq;
        private IBooleanParameter m_mechAttenAuto;
        private IRelativeAmplitudeParameter m_mechAtten;
        private IRelativeAmplitudeParameter m_mechAttenStep;
        private IIntParameter m_hours;
        private IIntParameter m_minutes;
        private IIntParameter m_seconds;
        private IDataDictionary m_data;
        /// <summary>
        /// Node name that prefixes every SCPI path below and, with a suffix, names this state
        /// factory.
        /// </summary>
        private string m_measNode;
        /// <summary>
        /// Resource manager for "EMIReceiver", obtained through the service provider at
        /// construction.
        /// </summary>
        private ISAResourceManager m_resources;
		private ISAResourceManagerFactory factory;
        /// <summary>
        /// Platform database read from the data dictionary; its entries are unboxed with casts, so
        /// each must hold exactly the cast type.
        /// </summary>
        private Hashtable m_platform;
        protected IApplication m_parent;
      
       
        /// <summary>
        /// Initializes a new instance of the MeasSetupStateFactory class.
        /// </summary>
        /// <param name="data">The page level data dictionary to use for this state factory.</param>
        /// <param name="measNode">The name of the state factory, used to namespace the internal
        /// state names to avoid conflict.</param>
        public MeasSetupStateFactory(IDataDictionary data, string measNode, IApplication parent): base(measNode + "MeasSetupStateFactory")
        {
            // The dictionary must be stored before the platform and step-size lookups below.
            this.m_data = data;
            this.m_measNode = measNode;
			factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			// The factory comes from the instrument service provider, so construction needs that
			// service registered.
			m_resources = factory.GetResourceManager("EMIReceiver");
            m_parent = parent;
          
            // The platform table must be loaded before the frequency bounds and attenuator
            // settings read from it.
            m_platform = m_data.SafeGet<Hashtable>("PlatformDatabase");

            // Fetched early because the attenuator's step, knob and entry-rounding providers are
            // all built from it.
            m_mechAttenStep = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
                      
            double freqMin;
            double freqMax;
            
            // Unboxing casts: a missing key gives null and throws, and a value stored as any type
            // other than double throws an invalid cast.
            freqMin = (double)m_platform["FreqMin"];
            freqMax = (double)m_platform["FreqMax"];

            //correction parameter
            m_correction = new RelativeAmplitudeParameter();
            m_correction.Key = NameStrings.Correction;
            m_correction.DisplayName = "Click Correction";
            m_correction.FormatString = "{0:F2} dB";
            m_correction.MinValue = -100;
            m_correction.MaxValue = 100;
            // The chained assignment sets the default first and gives the value that same 0.
            m_correction.Value = m_correction.DefaultValue = 0;
            // At 24 ticks per revolution and 0.01 per knob step, a full turn moves the correction
            // by 0.24 dB, while step keys move it by 1 dB.
            m_correction.RpgTicksPerRevolution = 24;
            m_correction.StepProvider = new LinearSequenceProvider(1);
            m_correction.RpgProvider = new LinearSequenceProvider(0.01);
            m_correction.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(m_correction, "[:SENSe]:" + m_measNode + ":CLICk:CORRection");

            ////clickRate
            this.m_clickRateLq = new DoubleParameter();
            this.m_clickRateLq.Key = NameStrings.ClickRateLq;
            this.m_clickRateLq.DisplayName = "Click Rate";
            this.m_clickRateLq.SaveRecallType = SaveRecallType.OtherData;
            this.m_clickRateLq.MinValue = 0;
            this.m_clickRateLq.MaxValue = 1000.00;            
            this.m_clickRateLq.FormatString = "{0:F2}";
            this.m_clickRateLq.Value = this.m_clickRateLq.DefaultValue = 0;
            // 48 ticks per revolution at a step of 1, so one knob turn spans 48 of the 0..1000
            // range.
            this.m_clickRateLq.RpgTicksPerRevolution = 48;
            this.m_clickRateLq.StepProvider = new LinearSequenceProvider(1);
            this.m_clickRateLq.RpgProvider = new LinearSequenceProvider(1);
            SetScpiCommand(this.m_clickRateLq, "[:SENSe]:" + m_measNode + ":CRATe");

            
            this.m_clickRateLqType = new EnumParameter<ClickRateLqType>(true, null);
            this.m_clickRateLqType.Key = NameStrings.ClickRateLqType;
            // Only the default is set here; the type starts at Measure through its default.
            this.m_clickRateLqType.DefaultValue = ClickRateLqType.Measure;
            this.m_clickRateLqType.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_clickRateLqType, "[:SENSe]:" + m_measNode + ":CRATe:TYPe");

            // The on/off state defaults to on and is saved with other data but gets no SCPI path
            // here.
            this.m_clickRateLqState = new BooleanParameter();
            this.m_clickRateLqState.Key = NameStrings.ClickRateLqState;
            this.m_clickRateLqState.DefaultValue = true;
            this.m_clickRateLqState.SaveRecallType = SaveRecallType.OtherData;
            

            this.m_factorF = new EnumParameter<Factorf>(true, null);
            // Factor starts off, for both value and default.
            this.m_factorF.Value = this.m_factorF.DefaultValue = Factorf.OFF;
            this.m_factorF.Key = NameStrings.Factorf;
            this.m_factorF.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_factorF, "[:SENSe]:" + m_measNode + ":CRATe:FACTor");

            ////clickLimit
            this.m_clickLimit = new DoubleParameter();
            this.m_clickLimit.Key = NameStrings.ClickLimit;
            this.m_clickLimit.DisplayName = "Click Count";
            this.m_clickLimit.SaveRecallType = SaveRecallType.OtherData;
            this.m_clickLimit.MinValue = 1;
            this.m_clickLimit.MaxValue = 1000;
            this.m_clickLimit.FormatString = "{0:F2}";
            // Click count defaults to 40 within 1..1000, moving by 1 per key press or knob tick.
            this.m_clickLimit.Value = this.m_clickLimit.DefaultValue = 40;
            this.m_clickLimit.RpgTicksPerRevolution = 48;
            this.m_clickLimit.StepProvider = new LinearSequenceProvider(1);
            this.m_clickLimit.RpgProvider = new LinearSequenceProvider(1);                       
            SetScpiCommand(this.m_clickLimit, "[:SENSe]:" + m_measNode + ":CLICk:COUNt");
                        
            this.m_clickLimitState = new BooleanParameter();
            this.m_clickLimitState.Key = NameStrings.ClickLimitState;
            // Click count checking starts disabled.
            this.m_clickLimitState.DefaultValue = false;           
            this.m_clickLimitState.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_clickLimitState, "[:SENSe]:" + m_measNode + ":CLICk:COUNt:STATe");                    
    
            this.m_limitState = new BooleanParameter();
            this.m_limitState.Key = NameStrings.LimitState;
            this.m_limitState.DefaultValue = true;
            this.m_limitState.SaveRecallType = SaveRecallType.OtherData;
            // The limit-state flag is reached through the LIMit:AUTO SCPI node and defaults to
            // true.
            SetScpiCommand(this.m_limitState, ":CALCulate:" + m_measNode + ":LIMit:AUTO");

            this.m_savedlimitState = new BooleanParameter();
            this.m_savedlimitState.Key = NameStrings.SavedLimitState;
            this.m_savedlimitState.DefaultValue = true;

            this.m_limitSelection = new EnumParameter<LimitSelection>(true, null);
            // CISPR is the initial limit source.
            this.m_limitSelection.Value = this.m_limitSelection.DefaultValue = LimitSelection.Cispr;
            this.m_limitSelection.Key = NameStrings.LimitSelection;
            this.m_limitSelection.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_limitSelection, ":CALCulate:" + measNode + ":LIMit:SELection");

            this.m_cisprLimit = new AmplitudeParameter();
            // Limit levels follow the page Y-axis unit and impedance parameters, so they are shown
            // in the current amplitude unit.
            this.m_cisprLimit.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            this.m_cisprLimit.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            this.m_cisprLimit.Key = NameStrings.CisprLimit;
            this.m_cisprLimit.DisplayName = "Limit";
            this.m_cisprLimit.MaxValue = 50;
            this.m_cisprLimit.MinValue = -100;
            this.m_cisprLimit.Accuracy = AccuracyFactory.Fixed(2);
            // Default CISPR limit of -40.99 within -100..50, kept to two decimals.
            this.m_cisprLimit.Value = this.m_cisprLimit.DefaultValue = -40.99;

            SetScpiCommand(m_cisprLimit, ":CALCulate:" + measNode + ":LIMit:CISPr", false, true);

            ////Freqrange
            this.m_freqRange = new EnumParameter<FrequencyRange>(true, null);
            // The 150 kHz range matches the manual frequency default below.
            this.m_freqRange.Value = this.m_freqRange.DefaultValue = FrequencyRange.F150KHZ;
            this.m_freqRange.Key = NameStrings.FrequencyRange;
            this.m_freqRange.DisplayName = "Frequency";
            this.m_freqRange.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_freqRange, "[:SENSe]:" + measNode + ":FREQuency");

            this.m_freq = new FrequencyParameter();
            this.m_freq.FormatString = "{0:A13}Hz";
            this.m_freq.Key = NameStrings.Frequency;
            this.m_freq.DisplayName = "Manual Freq";
            this.m_freq.Accuracy = AccuracyFactory.Complex(12, 0);
            // Manual frequency bounds come straight from the platform table, so they vary by
            // instrument.
            this.m_freq.MaxValue = freqMax;
            this.m_freq.MinValue = freqMin;
            
            // Both value and default are 150 kHz, assigned after the platform bounds are set.
            this.m_freq.Value = this.m_freq.DefaultValue = 150e3;
            // Key steps and knob steps use separate providers, each given the data dictionary and
            // parent application.
            this.m_freq.StepProvider = new CFStepProvider(m_data, m_parent);
            this.m_freq.RpgProvider = new DANCFRpgProvider(m_data, m_parent); 
            this.m_freq.RpgTicksPerRevolution = 48;
            SetScpiCommand(this.m_freq, "[:SENSe]:" + measNode + ":FREQuency:MANual");
           
            // Mechanical attenuation Auto state
            this.m_mechAttenAuto = new BooleanParameter();
            this.m_mechAttenAuto.Key = NameStrings.AttenuationState;
            // Reentrant calls are blocked on the auto flag but allowed on the attenuation value
            // itself.
            this.m_mechAttenAuto.AllowReentrantCalls = false;
            this.m_mechAttenAuto.CustomerVisible = true;
            this.m_mechAttenAuto.DefaultValue = true;
            this.m_mechAttenAuto.DisabledErrorMessage = "";
            this.m_mechAttenAuto.DisplayName = "";
            this.m_mechAttenAuto.FormatProvider = null;
            this.m_mechAttenAuto.FormattedValue = "On";
            this.m_mechAttenAuto.SaveRecallType = SaveRecallType.OtherData;
            this.m_mechAttenAuto.DefaultValue = true;
            // Value starts from the default, so auto attenuation is on.
            this.m_mechAttenAuto.Value = m_mechAttenAuto.DefaultValue;
            // Wrap-around is enabled on this on/off flag.
            this.m_mechAttenAuto.WrapAround = true;
            SetScpiCommand(this.m_mechAttenAuto, "[:SENSe]:" + measNode + ":POWer[:RF]:ATTenuation:AUTO");

            // Mechanical attenuation
            this.m_mechAtten = new RelativeAmplitudeParameter();
            this.m_mechAtten.AllowReentrantCalls = true;
            this.m_mechAtten.Key = NameStrings.Attenuation;
            this.m_mechAtten.CustomerVisible = true;
            // The licence-based default set here is replaced by 42 later in this constructor.
            this.m_mechAtten.DefaultValue = GetMechAttenDefaultValue();
            this.m_mechAtten.DisabledErrorMessage = "";
            // Single-attenuator platforms label the control "Atten", others "Mech Atten"; the flag
            // must be stored as a bool.
            if ((bool)m_platform["SingleAttenuator"])
            {
                this.m_mechAtten.DisplayName = "Atten";
            }
            else
            {
                this.m_mechAtten.DisplayName = "Mech Atten";
            }
            this.m_mechAtten.DynamicMax = null;
            this.m_mechAtten.DynamicMin = null;
            this.m_mechAtten.EntryQuantizer = null;
            this.m_mechAtten.FormatString = "{0:F0}dB";
            this.m_mechAtten.Accuracy = AccuracyFactory.Fixed(0);
            // The upper bound comes from the platform table, the lower bound is 0 dB.
            this.m_mechAtten.MaxValue = (double)m_platform["MaxMechAttenuation"];
            this.m_mechAtten.MinValue = 0;
            this.m_mechAtten.NanAllowed = false;
            // Step keys, knob and typed-entry rounding all share the same step-size parameter
            // object.
            this.m_mechAtten.StepProvider = new MechAttenStepProvider(m_mechAttenStep);
            this.m_mechAtten.RpgProvider = new MechAttenRpgProvider(m_mechAttenStep);
            this.m_mechAtten.EntryQuantizer = new MechAttenQuantizationProvider(m_mechAttenStep);
            this.m_mechAtten.SaveRecallType = SaveRecallType.OtherData;

            // Sets both value and default to 42 dB, overriding the 10 or 6 dB from
            // GetMechAttenDefaultValue.
            this.m_mechAtten.Value = m_mechAtten.DefaultValue = 42;
            SetScpiCommand(this.m_mechAtten, "[:SENSe]:" + measNode + ":POWer[:RF]:ATTenuation");

            this.m_displaySetupTable = new BooleanParameter();
            this.m_displaySetupTable.Key = NameStrings.DisplaySetupTable;
            // Setup table display starts on.
            this.m_displaySetupTable.Value = this.m_displaySetupTable.DefaultValue = true;
            this.m_displaySetupTable.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_displaySetupTable, "CALCulate:" + m_measNode + ":TABLe:DISPlay");

            //Hours
            this.m_hours = new IntParameter();
            this.m_hours.Key = NameStrings.Hours;
            this.m_hours.DisplayName = "Hours";
            this.m_hours.SaveRecallType = SaveRecallType.OtherData;
            this.m_hours.MinValue = 0;
            // Hours range 0..2, with minutes and seconds 0..59 each, so the longest duration is 2
            // h 59 min 59 s, or 10 799 s; nothing here checks the three fields together.
            this.m_hours.MaxValue = 2;
            this.m_hours.Value = this.m_hours.DefaultValue = 0;
            this.m_hours.RpgTicksPerRevolution = 48;
            this.m_hours.StepProvider = new LinearSequenceProvider(1);
            this.m_hours.RpgProvider = new LinearSequenceProvider(1);
            SetScpiCommand(this.m_hours, "[:SENSe]:" + m_measNode + ":DURation:HOURs");
            
            //Minutes
            this.m_minutes = new IntParameter();
            this.m_minutes.Key = NameStrings.Minutes;
            this.m_minutes.DisplayName = "Minutes";
            this.m_minutes.SaveRecallType = SaveRecallType.OtherData;
            this.m_minutes.MinValue = 0;
            this.m_minutes.MaxValue = 59;
            // Default duration is 0 h 5 min 0 s, i.e. 300 s.
            this.m_minutes.Value = this.m_minutes.DefaultValue = 5;
            this.m_minutes.RpgTicksPerRevolution = 48;
            this.m_minutes.StepProvider = new LinearSequenceProvider(1);
            this.m_minutes.RpgProvider = new LinearSequenceProvider(1);
            SetScpiCommand(this.m_minutes, "[:SENSe]:" + m_measNode + ":DURation:MINutes");
            
            //Seconds
            this.m_seconds = new IntParameter();
            this.m_seconds.Key = NameStrings.Seconds;
            this.m_seconds.DisplayName = "Seconds";
            this.m_seconds.SaveRecallType = SaveRecallType.OtherData;
            this.m_seconds.MinValue = 0;
            this.m_seconds.MaxValue = 59;
            this.m_seconds.Value = this.m_seconds.DefaultValue = 0;
            this.m_seconds.RpgTicksPerRevolution = 48;
            this.m_seconds.StepProvider = new LinearSequenceProvider(1);
            this.m_seconds.RpgProvider = new LinearSequenceProvider(1);
            SetScpiCommand(m_seconds, "[:SENSe]:" + m_measNode + ":DURation:SEConds");

            ////TerminalType
            this.m_TerminalType = new EnumParameter<TerminalType>(true, null);
            // Mains is the initial terminal type; its SCPI node sits under the CISPR limit.
            this.m_TerminalType.Value = this.m_TerminalType.DefaultValue = TerminalType.Mains;
            this.m_TerminalType.Key = NameStrings.TerminalType;
            this.m_TerminalType.SaveRecallType = SaveRecallType.OtherData;
            SetScpiCommand(this.m_TerminalType, ":CALCulate:" + measNode + ":LIMit:CISPr:TERMinal");
            
            
            //User Defined Limit            
            this.m_userLimit = new AmplitudeParameter();
            // Shares the unit and impedance parameters with the CISPR limit.
            this.m_userLimit.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            this.m_userLimit.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            this.m_userLimit.Key = NameStrings.UserLimit;
            this.m_userLimit.DisplayName = "User Defined Limit";
            this.m_userLimit.MaxValue = 50;
            this.m_userLimit.MinValue = -100;
            this.m_userLimit.Accuracy = AccuracyFactory.Fixed(2);
            // Step keys change the user limit by 1.0 and knob ticks by 0.1.
            this.m_userLimit.StepProvider = new ConstantStepProvider(1.0);
            this.m_userLimit.RpgProvider = new ConstantStepProvider(0.1);
            // User limit defaults to -46.99, 6 dB below the CISPR default of -40.99.
            this.m_userLimit.Value = this.m_userLimit.DefaultValue = -46.99;
            SetScpiCommand(m_userLimit, ":CALCulate:" + measNode + ":LIMit:USER", false, true);


            this.m_limit = new AmplitudeParameter();
            this.m_limit.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            this.m_limit.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            this.m_limit.Key = NameStrings.Limit;
            this.m_limit.DisplayName = "Limit";
            this.m_limit.Accuracy = AccuracyFactory.Fixed(2);
            this.m_limit.StepProvider = new ConstantStepProvider(1.0);
            this.m_limit.RpgProvider = new ConstantStepProvider(0.1);
            this.m_limit.MaxValue = 50;
            this.m_limit.MinValue = -100;
            // Copies the CISPR default number at construction; later CISPR changes do not flow
            // here through this line.
            this.m_limit.Value = this.m_limit.DefaultValue = m_cisprLimit.DefaultValue;
            SetScpiCommand(this.m_limit, ":CALCulate:" + measNode + ":LIMit");
            
            //LQLimit
            this.m_lqLimit = new AmplitudeParameter();
            this.m_lqLimit.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            this.m_lqLimit.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            this.m_lqLimit.Key = NameStrings.LqLimit;
            this.m_lqLimit.MaxValue = 50;
            this.m_lqLimit.MinValue = -100;
            // Starts at the CISPR default of -40.99 and, unlike the other limit levels, gets no
            // step providers or accuracy setting.
            this.m_lqLimit.Value = this.m_lqLimit.DefaultValue = m_cisprLimit.DefaultValue;
        }
        /// <summary>
        /// Returns the default Mech atten value for this platform.
        /// </summary>
        /// <returns></returns>
        public static double GetMechAttenDefaultValue()
        {
            // 10 dB unless the RFIO feature is licensed, in which case 6 dB.
            double value = 10;
            if (LicenseUtil.IsFeatureLicensed("RFIO"))
            {
                value = 6;
            }
            return value;
        }

        /// <summary>
        /// Has an empty body; SCPI paths are attached in the constructor through SetScpiCommand.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
        }
	}
}
