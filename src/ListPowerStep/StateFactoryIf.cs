/*
 * Builds the IF and bandwidth settings for the list power step measurement and binds them to SCPI
 * commands under the LPSTep node. The constructor reads limits and step tables from the platform
 * database in the data dictionary. Where the dictionary already holds a matching IQCommon
 * parameter, that object is adopted and given a local key; otherwise a new one is created with
 * local defaults. Only after every field is assigned does the constructor call Initialize, which
 * registers the commands and aliases, because the registration reads each field.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MAC.PhysicsEnums;
using System.Resources;
using BriroDor.MAC.MiscEnums;
using BriroDor.Data;

namespace BriroDor.Measurements.ListPowerStep {
    #region StateFactoryIF
    /// <summary>
    /// Holds the parameter objects for this step. The base class is named "StateFactoryIF", and the
    /// inherited SetScpiCommand and _scpiExtender attach the commands.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase {
        // Parameters
        private IFrequencyParameter m_InfoBw;
        private IFrequencyParameter m_videoBw;
        private IEnumParameter m_IFFilterType;
        private IEnumParameter m_IFGain;
        private IBooleanParameter m_IFGainHW;
        private IBooleanParameter m_IFGainMeasBar;
        private IBooleanParameter m_IFGainAuto;
        private IEnumParameter m_IFFlatnessOnOff;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private IFrequencyParameter m_FreqRpg;

        public StateFactoryIF(IDataDictionary data)
            : base("StateFactoryIF") {
            // Both casts throw if the entry is missing or of another type. The double unboxing
            // below also needs the stored values to be boxed doubles.
            Hashtable platformDatabase = (Hashtable)data["PlatformDatabase"];
            
            double freqMin = (double)platformDatabase["FreqMin"];
            double freqMax = (double)platformDatabase["FreqMax"];

            // InfoBW
            m_InfoBw = data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw");
            double[] rbwSet = (double[])platformDatabase["RbwSetTenPercent"];
            ExplicitSequence<double> rbwSeq = new ExplicitSequence<double>(rbwSet);
            ExplicitSequenceProvider<double> rbwSeqProv = new ExplicitSequenceProvider<double>(rbwSeq);
            // A null result means no shared instance exists, so a local one is created. In the
            // else branch the shared object is kept, but its Key is overwritten with the local
            // name.
            if (m_InfoBw == null) {
                m_InfoBw = new FrequencyParameter();

                #region EnumParameter Creation
                m_InfoBw.Key = "LPS_InfoBw";
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = SoftpanelResources.InfoBw;
                m_InfoBw.FormattedValue = "1.0000 kHz";
                // The upper limit depends on the platform database, while the lower limit is fixed
                // at 10 Hz.
                m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(platformDatabase, true, false);
                m_InfoBw.MinValue = 10;
                InfoBwUtils.SetRpgStepQuantizer(m_InfoBw, platformDatabase);
                // m_RpgRate is a static field initialised to 24 before any constructor runs, so it
                // already holds its value here.
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
                m_InfoBw.DefaultValue = 100e3;
                m_InfoBw.Value = m_InfoBw.DefaultValue;
                m_InfoBw.SaveRecallType = SaveRecallTypes.None;
                #endregion
           }
            else {
                // An adopted InfoBw keeps its own limits and default, but its step quantizer is
                // reset from this platform's database.
                m_InfoBw.Key = "LPS_InfoBw";
                InfoBwUtils.SetRpgStepQuantizer(m_InfoBw, platformDatabase);
            }

            // Video BW
            double[] vbwSeq1 = { 1, 3, 100, 300, 1e3, 3e3, 10e3, 30e3, 100e3, 300e3, 1e6, 3e6, 8e6, 50e6 };
            // The platform table supplies both the entry quantizer and the knob steps. The fixed
            // list above is used only for step keys, so the two step paths can land on different
            // values.
            double[] vbwSeq2 = (double[])platformDatabase["VbwSetRpgTenPercent"];
            ExplicitSequence<double> vbwQSeq = new ExplicitSequence<double>(vbwSeq2);
            ExplicitSequenceProvider<double> vbwQProv = new ExplicitSequenceProvider<double>(vbwQSeq);
            // The video bandwidth is always created here and never taken from the dictionary,
            // within fixed limits of 1 Hz to 50 MHz.
            m_videoBw = new FrequencyParameter();
            #region EnumParameter Creation

            m_videoBw.CustomerVisible = true;
            m_videoBw.DisabledErrorMessage = "";
            m_videoBw.DisplayName = "VBW";
            m_videoBw.DynamicMax = null;
            m_videoBw.DynamicMin = null;
            m_videoBw.EntryQuantizer = vbwQProv;
            m_videoBw.FormatString = "{0:A5}Hz";
            m_videoBw.Key = "Video Bandwidth";
            m_videoBw.MaxValue = 50e6;
            m_videoBw.MinValue = 1;
            m_videoBw.NanAllowed = false;
            m_videoBw.RpgProvider = new PredefinedStepProvider(vbwSeq2);
            m_videoBw.StepProvider = new PredefinedStepProvider(vbwSeq1);
            m_videoBw.SaveRecallType = SaveRecallTypes.None;
            m_videoBw.DefaultValue = 1e6;
            m_videoBw.Value = m_videoBw.DefaultValue;
            #endregion

            // IF Filter Type IF
            m_IFFilterType = data.SafeGet<IEnumParameter>("IQCommon_IFFilterType");
            // A new filter type offers Gaussian at index 0 and Flattop at index 1.
            if (m_IFFilterType == null) {
                m_IFFilterType = new EnumParameter<RBWType>(false);
                m_IFFilterType.Key = "LPS_IFFilterType";
                m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian, SoftpanelResources.Gaussian, "GAUSsian", 0, true, true));
                m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, SoftpanelResources.Flattop, "FLATtop", 1, true, true));
                m_IFFilterType.DefaultValue = RBWType.Gaussian;
                m_IFFilterType.Value = RBWType.Gaussian;
                m_IFFilterType.SaveRecallType = SaveRecallTypes.None;
            }
            else {
                // A shared filter type is reset to Gaussian, so any earlier selection is discarded
                // when this factory is built.
                m_IFFilterType.Key = "LPS_IFFilterType";
                m_IFFilterType.DefaultValue = RBWType.Gaussian;
                m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            }
            // The display name is set after the branch, so it applies to both the new and the
            // adopted object.
            m_IFFilterType.DisplayName = SoftpanelResources.FilterType;

            // IF Gain                                                
            m_IFGain = new EnumParameter<eIFGain>(false);

            #region EnumParameter Creation
            // The three IF gain choices take indexes 0 to 2, with Autorange as the default.
            m_IFGain.Key = "LPS_IFGain";
            m_IFGain.DisplayName = SoftpanelResources.IfGain;
            m_IFGain.Members.Add(new EnumMemberInfo(eIFGain.Autorange, "Autorange", "AUTOrange", 0, true, true));
            m_IFGain.Members.Add(new EnumMemberInfo(eIFGain.High, "High", "HIGH", 1, true, true));
            m_IFGain.Members.Add(new EnumMemberInfo(eIFGain.Low, "Low", "LOW", 2, true, true));
            m_IFGain.DefaultValue = eIFGain.Autorange;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallTypes.None;
            #endregion
            // The auto flag is adopted from the dictionary when present. In both cases its key
            // becomes "IFGainAuto", and the display name after the branch overrides any shared
            // name.
            m_IFGainAuto = data.SafeGet<IBooleanParameter>("IQCommon_IFGainAuto");
            if (m_IFGainAuto == null) {
                m_IFGainAuto = new BooleanParameter();
                m_IFGainAuto.Key = "IFGainAuto";
                m_IFGainAuto.DefaultValue = true;
                m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
                m_IFGainAuto.SaveRecallType = SaveRecallTypes.None;
            }
            else {
                m_IFGainAuto.Key = "IFGainAuto";
            }
            m_IFGainAuto.DisplayName = "IF Gain Auto";

            // Hardware if gain value
            m_IFGainHW = new BooleanParameter();
            m_IFGainHW.Key = "LPS_IFGainHW";
            #region BooleanParameter Creation
            m_IFGainHW.DefaultValue = true;
            m_IFGainHW.Value = m_IFGainHW.DefaultValue;
            m_IFGainHW.SaveRecallType = SaveRecallTypes.None;
            #endregion
            // The GUI bound IF Gain On/Off parameter
            m_IFGainMeasBar = new BooleanParameter();
            m_IFGainMeasBar.Key = "IFGain";
            #region BooleanParameter Creation
            // The GUI copy takes the hardware flag's default (true) only once, at construction.
            // Nothing in this class keeps the two in step afterwards.
            m_IFGainMeasBar.DefaultValue = m_IFGainHW.DefaultValue;
            m_IFGainMeasBar.Value = m_IFGainMeasBar.DefaultValue;
            m_IFGainMeasBar.SaveRecallType = SaveRecallTypes.None;
            #endregion

            // Flatness is an Off/On enum with index 0 for Off and 1 for On, and it defaults to On.
            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false);

            #region EnumParameter Creation
            m_IFFlatnessOnOff.Key = "LPS_IFFlatnessOnOff";
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = OnOff.On;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallTypes.None;
            #endregion

            #region PreAdc filter related parameters
            m_PreAdcFilterBw = new FrequencyParameter();
            #region FrequencyParameter Creation
            m_PreAdcFilterBw.Key = "LPS_PreAdcFilterBw";
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            // The upper bound comes from the database entry "MaxIFBW", and the lower bound is
            // fixed at 2500 Hz.
            m_PreAdcFilterBw.MaxValue = (double)platformDatabase["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500;
            // The default is 1.25 times the InfoBw default. For a newly created InfoBw that is
            // 1.25 × 100 kHz = 125 kHz. With an adopted InfoBw it follows that object's default
            // instead, so InfoBw must be assigned before this line.
            m_PreAdcFilterBw.DefaultValue = 1.25 * m_InfoBw.DefaultValue;
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallTypes.None;
            #endregion

            //  On/Off of the Pre-ADC flatness correction filter
            m_PreAdcFilterBwOnOff = new BooleanParameter();
            #region FrequencyParameter Creation
            m_PreAdcFilterBwOnOff.Key = "LPS_PreAdcFilterBwOnOff";
            // The pre-ADC filter switch starts off.
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = false;
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallTypes.None;
            #endregion
            #endregion
            //  hidden frequency parameter for encoder tuning of frequency
            m_FreqRpg = new FrequencyParameter();
            #region FrequencyParameter Creation
            m_FreqRpg.Key = "FreqRpg";
            // The limits are copied once from InfoBw, so later changes to InfoBw's range do not
            // reach this parameter.
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            // The default is one twentieth of InfoBw's current value. For example, a value of 100
            // kHz gives 5 kHz.
            m_FreqRpg.DefaultValue = m_InfoBw.Value/20;
            #endregion

            // do spinelist setups here
            Initialize();
        }

        /// <summary>
        /// Called from the constructor once all parameter fields are set, since every registration
        /// reads them.
        /// </summary>
        private void Initialize() {
            // setup the scpi command here
            string mode = "[:SENSe]:LPSTep";
            SetupScpiCommand(mode);
        }

        /// <summary>
        /// Each path is the node plus a suffix. With "[:SENSe]:LPSTep", the InfoBw command becomes
        /// "[:SENSe]:LPSTep:BANDwidth[:RESolution]".
        /// </summary>
        protected void SetupScpiCommand(string node) {
            SetScpiCommand(m_InfoBw, node + ":BANDwidth[:RESolution]", true, true);
            
            // Video BW
            SetScpiCommand(m_videoBw, node + ":BANDwidth:VIDeo", true, true);

            // IF Related

            // IF filter type 
            SetScpiCommand(m_IFFilterType, node + ":BANDwidth:SHAPe", true, true);

            // IF gain
            SetScpiCommand(m_IFGain, node + ":IF:GAIN[:STATe]", true, true);

            // IF gain auto
            SetScpiCommand(m_IFGainAuto, node + ":IF:GAIN:AUTO[:STATe]", true, true);

            // add the scpi alias
            _scpiExtender.SetScpiAlias(m_InfoBw, node + ":BWIDth[:RESolution]", true, true);

            // Aliases map BWIDth spellings to the same objects, so either keyword reaches one
            // parameter.
            _scpiExtender.SetScpiAlias(m_videoBw, node + ":BWIDth:VIDeo", true, true);

            // The filter type answers to its main SHAPe command plus three aliases, including the
            // RESolution:TYPE forms under both BANDwidth and BWIDth.
            _scpiExtender.SetScpiAlias(m_IFFilterType, node + ":BWIDth:SHAPe", true, true);
            _scpiExtender.SetScpiAlias(m_IFFilterType, node + ":BANDwidth[:RESolution]:TYPE", true, true);   // BANDwidth:RESolution:TYPE
            _scpiExtender.SetScpiAlias(m_IFFilterType, node + ":BWIDth[:RESolution]:TYPE", true, true);

        }
        /// <summary>
        /// These are the knob ticks per revolution given to InfoBw. Because the field is static,
        /// all instances share one value.
        /// </summary>
        static int m_RpgRate = 24;
    }
    #endregion

}
