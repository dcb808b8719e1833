/*
 * Builds the IF-path parameters of the timing measurement: info bandwidth, IF filter type, IF gain
 * settings, IF flatness, pre-ADC filter bandwidth and a knob-rate frequency. It reads limits and
 * bandwidth sets from the platform hashtable in the data dictionary. Info BW, filter type and
 * gain-auto reuse a parameter already stored under an "IQCommon_" key when one exists, and give it
 * a new key. Otherwise they create their own with defaults. The pre-ADC filter default and the
 * knob-rate range and default are derived from info BW, so info BW must be settled first.
 */
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.EtcTiming.Enums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.Collections;
using System.ComponentModel;
using BriroDor.MAC.MiscEnums;


namespace BriroDor.Measurements.EtcTiming.StateFactories
{
    //************* State Factory Root  **************************************
    //****** This factory defines the states (i.e., parameters) ********************
    //****** These will be part of the publicly exposed device model ***********      
    [DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        /// <summary>
        /// Knob ticks per revolution, applied only to a newly created info BW parameter.
        /// </summary>
        private const int m_RpgRate = 24;

        /// <summary>
        /// Platform values are cast directly, so a missing key or a value of another type throws
        /// during construction.
        /// </summary>
        private Hashtable m_Platform; //  Hardware specific




        private IFrequencyParameter m_InfoBw;

        private IEnumParameter m_IFFilterType; // Gaussian or Flattop
        private IEnumParameter m_IFGain; // Autorange, High, Low
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGainHW;
        private IBooleanParameter m_IFGainMeasBar;
        private IEnumParameter m_IFFlatnessOnOff; // Used for graph display; ON or OFF

        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private IFrequencyParameter m_PreAdcFilterBw;

        private IFrequencyParameter m_FreqRpg;


        #region constructor

        public StateFactoryIF(IDataDictionary data)
            : base("StateFactoryIF")
        {
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");

            double minFreq = (double)m_Platform["FreqMin"];
            double maxFreq = (double)m_Platform["FreqMax"];

            // RBW/SMP
            m_InfoBw = data.SafeGetIfExists<IFrequencyParameter>("IQCommon_InfoBw");
            // One provider serves as step, knob and entry quantizer, so every way of changing info
            // BW snaps to the same explicit bandwidth list from "RbwSetTenPercent". It is built
            // before the branch so both paths share it.
            ExplicitSequenceProvider rbwOneTenSeqProvider = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_Platform["RbwSetTenPercent"]));
            if (m_InfoBw != null)
            {
                // Setting Key changes the shared object itself, so any other holder of this
                // parameter sees the new key. Its range, default and value are left as they were.
                m_InfoBw.Key = "TIM_InfoBw";
                m_InfoBw.StepProvider = rbwOneTenSeqProvider;
                m_InfoBw.RpgProvider = rbwOneTenSeqProvider;
                m_InfoBw.EntryQuantizer = rbwOneTenSeqProvider;
            }
            else
            {
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = "TIM_InfoBw";
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = "Info BW";
                m_InfoBw.FormattedValue = "1.0000 kHz";
                // Upper limit comes from the platform's "MaxIFBW", and the lower limit is 10 Hz.
                m_InfoBw.MaxValue = (double)m_Platform["MaxIFBW"];
                m_InfoBw.MinValue = 10;
                m_InfoBw.StepProvider = rbwOneTenSeqProvider;
                m_InfoBw.RpgProvider = rbwOneTenSeqProvider;
                m_InfoBw.EntryQuantizer = rbwOneTenSeqProvider;
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
                // Default is 1e7 Hz, i.e. 10 MHz.
                m_InfoBw.DefaultValue = 1e7;
                m_InfoBw.Value = m_InfoBw.DefaultValue;
                m_InfoBw.SaveRecallType = SaveRecallType.DataSetSim;
            }


            m_IFFilterType = data.SafeGetIfExists<IEnumParameter>("IQCommon_IFFilterType");
            if (m_IFFilterType != null)
            {
                m_IFFilterType.Key = "TIM_IFFilterType";
                // A shared filter type keeps its own members but is reset to Gaussian on every
                // construction.
                m_IFFilterType.DefaultValue = RBWType.Gaussian;
                m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            }
            else
            {
                m_IFFilterType = new EnumParameter<RBWType>();
                m_IFFilterType.Key = "TIM_IFFilterType";
                m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian, "Gaussian", "GAUSsian", 0));
                m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, "Flattop", "FLATtop", 1));
                m_IFFilterType.DefaultValue = RBWType.Gaussian;
                m_IFFilterType.Value = RBWType.Gaussian;
                m_IFFilterType.SaveRecallType = SaveRecallType.DataSetSim;
            }

            // IF gain is always created here, with three choices, and starts at Autorange.
            m_IFGain = new EnumParameter<eIFGain>();
            m_IFGain.Key = "TIM_IFGain";
            m_IFGain.Members.Add(new EnumMemberInfo(eIFGain.Autorange, "Autorange", "AUTOrange", 0));
            m_IFGain.Members.Add(new EnumMemberInfo(eIFGain.High, "High", "HIGH", 1));
            m_IFGain.Members.Add(new EnumMemberInfo(eIFGain.Low, "Low", "LOW", 2));
            m_IFGain.DefaultValue = eIFGain.Autorange;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallType.DataSetSim;

            m_IFGainAuto = data.SafeGetIfExists<IBooleanParameter>("IQCommon_IFGainAuto");
            if (m_IFGainAuto != null)
            {
                // A shared gain-auto parameter is only re-keyed, and its default and value stay as
                // found.
                m_IFGainAuto.Key = "IFGainAuto";
            }
            else
            {
                m_IFGainAuto = new BooleanParameter();
                m_IFGainAuto.Key = "IFGainAuto";
                m_IFGainAuto.DefaultValue = true;
                m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
                m_IFGainAuto.SaveRecallType = SaveRecallType.DataSetSim;
            }

            m_IFGainHW = new BooleanParameter();
            m_IFGainHW.Key = "TIM_IFGainHW";
            m_IFGainHW.DefaultValue = false;
            m_IFGainHW.Value = m_IFGainHW.DefaultValue;
            m_IFGainHW.SaveRecallType = SaveRecallType.DataSetSim;

            // This i placed next to the color bar on the display
            m_IFGainMeasBar = new BooleanParameter();
            m_IFGainMeasBar.Key = "IFGain";
            // Copies the hardware flag's default (false) once. The two parameters are not linked
            // afterward.
            m_IFGainMeasBar.DefaultValue = m_IFGainHW.DefaultValue;
            m_IFGainMeasBar.Value = m_IFGainMeasBar.DefaultValue;
            m_IFGainMeasBar.SaveRecallType = SaveRecallType.DataSetSim;

            m_IFFlatnessOnOff = new EnumParameter<OnOff>();
            m_IFFlatnessOnOff.Key = "TIM_IFFlatnessOnOff";
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = OnOff.On;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallType.DataSetSim;


            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = "TIM_PreAdcFilterBw";
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)m_Platform["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2.5e3;
            // Derived from info BW's default. With a newly created info BW, 1.25 × 1e7 gives
            // 1.25e7 Hz.
            m_PreAdcFilterBw.DefaultValue = 1.25 * m_InfoBw.DefaultValue;
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallType.DataSetSim;

            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = "TIM_PreAdcFilterBwOnOff";
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = false;	
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallType.DataSetSim;

            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = "FreqRpg";
            // Copies info BW's limits at construction time. These are not updated if info BW
            // changes later.
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            // One twentieth of the current info BW value; a value of 1e7 gives 500 kHz. This
            // parameter gets no SaveRecallType.
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20;


            // Runs after all parameters exist.
            Initialize();
        }
        #endregion region constructor

        #region Initialization

        private void Initialize()
        {
            string node = "[:SENSe]:TIMing";
            SetupScpiCommand(node);

        } // end of initialize
        #endregion Initialization

        #region commands

        protected void SetupScpiCommand(string node)
        {
        } // end of SetupScpiFunctioN
        #endregion

    }
}
