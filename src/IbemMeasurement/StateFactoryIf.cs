/*
 * Sets up the IF-related parameters for the IBEM measurement: resolution bandwidth (InfoBw), IF
 * gain and its auto flag, IF flatness, the pre-ADC filter bandwidth and its on/off flag, and a
 * frequency knob step. The constructor pulls the ActiveIFDatabase from the data dictionary. Its
 * PDB table supplies the RBW sequence and the maximum IF bandwidth. The InfoBw parameter is reused
 * from the dictionary when one is there, and otherwise created. Its value then drives the pre-ADC
 * filter default and the knob step range, so it must be set up first. SCPI commands are bound
 * last, and only for IF gain. NameStringIF holds the keys.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Graph.DrawEngine.Wpf;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary> factory for creating InfoBw, IFGainAuto, IFGain, IF flatness, pre-ADC filter and frequency RPG states
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        #region constructors

        /// <summary> default constructor:construct state factory using default names, values,scpi
        /// types, customer visibility, etc.
        /// </summary>
        /// <param name="data">data dictionary</param>
        /// <param name="theMeas">the measurement</param>
        public StateFactoryIF(IDataDictionary data, IbemMeasurement theMeas)
            : base("StateFactoryIF")
        {
            // SafeGet fetches the active IF database under "ActiveIFDB". Its PDB table is read by
            // key for the RBW set and the maximum IF bandwidth.
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double min = (double)m_ActiveIFDB.PDB["FreqMin"];
            double max = (double)m_ActiveIFDB.PDB["FreqMax"];

            // Info Bandwidth
            m_InfoBw = data["IQCommon_InfoBw"] as IFrequencyParameter;

            // The step list starts from the PDB "RbwSetTenPercent" array and is extended with a
            // six-points-per-decade sequence. One ExplicitSequenceProvider is built from it so
            // that step, knob and entry quantizing can share it.
            double[] infoBwArray = InfoBwUtils.ExtendSequenceForBBIQ(
                (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"],
                m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            ExplicitSequenceProvider ibemStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(infoBwArray));

            // The as cast yields null when the stored object is not an IFrequencyParameter. In
            // that case a new parameter is built, with a 10 Hz minimum, a database-derived maximum
            // and m_RpgRate knob ticks.
            if (m_InfoBw == null)
            {
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = "Res BW";
                m_InfoBw.FormattedValue = "1.0000 kHz";
                m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
                m_InfoBw.MinValue = 10;
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
            }
            else
            {
                // The existing parameter object is reused rather than replaced. Only its Key and
                // DisplayName are set here, and its range and knob rate are left as they were.
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.DisplayName = "Res BW"; //Set to DisplayName here to maintain the Properties ordering
            }

            // Both branches end with value and default forced to 3e6, which is 3 MHz. This
            // overrides the "1.0000 kHz" formatted value set when a new parameter is created.
            m_InfoBw.Value = m_InfoBw.DefaultValue = 3e6;

            // Without an arbitrary sample rate, stepping, the knob and typed entries all snap to
            // the explicit RBW list. With one, steps use six points per decade, the knob uses 24
            // points per decade, and entries are not quantized.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
            {
                m_InfoBw.StepProvider = ibemStepProvider;
                m_InfoBw.RpgProvider = ibemStepProvider;
                m_InfoBw.EntryQuantizer = ibemStepProvider;
            }
            else
            {
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null;
            }

            // IF Gain Auto
            m_IFGainAuto = new BooleanParameter();
            // IF gain auto and IF gain are both off by default. They are saved with user
            // preferences.
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = StateSaveRecall.StateSaveUserPref;

            // IF Gain
            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = StateSaveRecall.StateSaveUserPref;

            // IF flatness correction on/off
            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false, null);
            // The members map the display text "Off"/"On" to the SCPI tokens "OFF"/"ON" with
            // ordinals 0 and 1. Flatness correction defaults to On.
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = StateSaveRecall.StateSaveUserPref;

            // pre-ADC filter BW
            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            // The maximum must be set before the default, because the default is clamped to it.
            m_PreAdcFilterBw.MaxValue = (double)m_ActiveIFDB.PDB["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500;
            // The default is 1.25 times the InfoBw default, capped at the database MaxIFBW. With
            // InfoBw at 3e6, that gives 3.75 MHz unless MaxIFBW is lower. The "1.875 MHz"
            // formatted value set above is then overwritten by this default.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = StateSaveRecall.StateSaveUserPref;

            // pre-ADC filter BW on/off
            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = StateSaveRecall.StateSaveUserPref;

            // The knob-step parameter copies InfoBw's range and takes one twentieth of its current
            // value as its default: 3e6 / 20 = 150 kHz. It therefore depends on InfoBw already
            // being set up.
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = NameStringIF.FreqRpg;
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20;
            //Scpi Command and Parameters relative to a Hardware perspective
            SetupScpiCommand(theMeas.ScpiName);
        }
        #endregion

        /// <summary>
        /// The path is "[:SENSe]:" followed by the measurement node. For node N, the gain-auto
        /// command becomes "[:SENSe]:N:IF:GAIN:AUTO[:STATe]". Neither command is bound when
        /// IoUtils.IFGainIsAvailable is false, and the other IF parameters get no SCPI command
        /// here.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            string str;
            str = "[:SENSe]:" + measNode;

            //Setup IF related scpi commands
            if (IoUtils.IFGainIsAvailable)
            {
                this.SetScpiCommand(m_IFGainAuto, str + ":IF:GAIN:AUTO[:STATe]", true, true);
                this.SetScpiCommand(m_IFGain, str + ":IF:GAIN[:STATe]", true, true);
            }
        }
        #region instance variables

        IFrequencyParameter m_InfoBw;
        IBooleanParameter m_IFGainAuto;
        IBooleanParameter m_IFGain;
        IEnumParameter m_IFFlatnessOnOff;
        IFrequencyParameter m_PreAdcFilterBw;
        IBooleanParameter m_PreAdcFilterBwOnOff;
        private ActiveIFDatabase m_ActiveIFDB;
        private IFrequencyParameter m_FreqRpg;
        /// <summary>
        /// The 24 ticks per revolution are applied only to an InfoBw parameter created in the
        /// constructor, not to one reused from the dictionary.
        /// </summary>
        private static int m_RpgRate = 24;
        #endregion
    }
    #region Description/Constant string definitions
    /// <summary> Names for the IF parameters defined in StateFactoryIF
    /// </summary>
    [DesignerCategory("")]
    public class NameStringIF
    {
        /// <summary>
        /// </summary>
        public const string InfoBw = "InfoBw";

        public const string IFGainForScpi = "FGainForScpi";

        /// <summary>
        /// </summary>
        public const string IFFlatnessOnOff = "IFFlatnessOnOff";

        /// <summary>
        /// PreAdcFilterBw, PreAdcFilterBwOnOff and FreqRpg are used as the Key of the matching
        /// parameters built in StateFactoryIF.
        /// </summary>
        public const string PreAdcFilterBw = "PreAdcFilterBw";

        /// <summary> Enables use of the pre-ADC filter
        /// </summary>
        public const string PreAdcFilterBwOnOff = "PreAdcFilterBwOnOff";
        public const string FreqRpg = "FreqRpg";
    }
    #endregion Description/Constant string definitions
}
