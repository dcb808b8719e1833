/*
 * Builds the IF-section settings of a power-versus-time measurement as UI parameters and binds
 * some of them to SCPI commands. The constructor reads the platform database hashtable from the
 * measurement's data dictionary. It uses that table's limits and bandwidth list to configure the
 * two bandwidth parameters. It gives every parameter a key, a default, a current value and a
 * save/recall rule, then calls SetupScpiCommand with the measurement's SCPI node. The NameStringIF
 * constants supply most of the keys by which other code finds these parameters.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.PvT1xev
{
    [DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        /// <summary>
        /// Knob ticks per full revolution applied to the information bandwidth; it is static, so
        /// all instances share it.
        /// </summary>
        static private int m_RpgRate = 24;

        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGain;
        private IEnumParameter m_IFGainForScpi;
        private IEnumParameter m_IFFlatnessOnOff;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;

        /// <summary>
        /// Platform capability table read in the constructor; the (double) casts throw if
        /// NarrowIFBwMax or MaxIFBW is absent or is not a boxed double.
        /// </summary>
        private Hashtable m_Platform;

        public StateFactoryIF(IDataDictionary data, PvTMeasurement theMeas)
            : base("StateFactoryIF")
        {
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");

            m_InfoBw = new FrequencyParameter();
            m_InfoBw.MaxValue = (double)m_Platform["NarrowIFBwMax"];

            m_InfoBw.DefaultValue = 1.5e6;
            m_InfoBw.Key = NameStringIF.InfoBw;
            m_InfoBw.FormatString = "{0:A5}Hz";
            m_InfoBw.DisplayName = SoftpanelResources.InfoBw;
            m_InfoBw.FormattedValue = "1.0000 kHz";

            m_InfoBw.MinValue = 1000;
            // One explicit sequence built from the platform's RbwSetTenPercent table serves as
            // step provider, knob provider and entry quantizer, so stepping, turning the knob and
            // typing all land on the same set of bandwidth values.
            ExplicitSequenceProvider infoBwSequence = new ExplicitSequenceProvider(new ExplicitSequence((Double[])m_Platform["RbwSetTenPercent"]));
            m_InfoBw.StepProvider = infoBwSequence;
            m_InfoBw.RpgProvider = infoBwSequence;
            m_InfoBw.EntryQuantizer = infoBwSequence;
            m_InfoBw.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            m_InfoBw.RpgTicksPerRevolution = m_RpgRate;

            // The current value is assigned from the default only after the range, sequence and
            // accuracy have been configured.
            m_InfoBw.Value = m_InfoBw.DefaultValue;

            // Only saved/recalled for normal measurement operation
            m_InfoBw.SaveRecallType = SaveRecallType.DuringAnyMeasurement;

            m_IFFilterType = new EnumParameter<RBWType>(false, null);
            m_IFFilterType.Key = NameStringIF.IFFilterShape;
            // Flattop and Gaussian are the only shapes added; FLATtop and GAUSsian are the SCPI
            // parameter forms, whose upper-case letters give the short form.
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian, SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));
            m_IFFilterType.DefaultValue = RBWType.Flattop;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = SaveRecallType.DuringAnyMeasurement;

            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = SaveRecallType.DuringAnyMeasurement;

            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallType.DuringAnyMeasurement;

            m_IFGainForScpi = new EnumParameter<IFGain>(true, null);
            m_IFGainForScpi.Key = NameStringIF.IFGainForScpi;
            m_IFGainForScpi.DefaultValue = IFGain.LowGain;
            m_IFGainForScpi.Value = m_IFGainForScpi.DefaultValue;
            // The SCPI-facing gain enum is never saved or recalled, while the other IF parameters
            // here save and recall during any measurement.
            m_IFGainForScpi.SaveRecallType = SaveRecallType.Never;


            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false, null);
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, OnOff.Off.ToString(), "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, OnOff.On.ToString(), "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallType.DuringAnyMeasurement; 

            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)m_Platform["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500;
            // The default is 1.25 times the information bandwidth default, capped by the platform
            // maximum: 1.25 × 1.5e6 = 1.875e6 Hz, which matches the formatted text above unless
            // MaxIFBW is smaller.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallType.DuringAnyMeasurement;

            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallType.DuringAnyMeasurement;

            // SCPI registration runs last, after every parameter it refers to has been created.
            SetupScpiCommand(theMeas.ScpiName);
        }

        /// <summary>
        /// Registers SCPI paths under [:SENSe]:&lt;node&gt;. With a node named X, the bandwidth
        /// command becomes [:SENSe]:X:BANDwidth[:RESolution], and the BWIDth alias reaches the same
        /// parameter. The flatness and pre-ADC filter parameters get no command here.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            string ifSpec = "[:SENSe]:" + measNode;

            base.SetScpiCommand(m_InfoBw, ifSpec + ":BANDwidth[:RESolution]", true, true);
            base.SetScpiCommandAlias(m_InfoBw, ifSpec + ":BWIDth[:RESolution]", true, true); 

            // The two gain commands are registered only when IoUtils reports IF gain as available;
            // otherwise neither gain parameter gets a SCPI path.
            if (IoUtils.IFGainIsAvailable)
            {
                base.SetScpiCommand(m_IFGainAuto, ifSpec + ":IF:GAIN:AUTO[:STATe]", true, true);
                base.SetScpiCommand(m_IFGainForScpi, ifSpec + ":IF:GAIN[:STATe]", true, true);
            }

            base.SetScpiCommand(m_IFFilterType, ifSpec + ":BANDwidth[:RESolution]:TYPE", true, true);
            base.SetScpiCommandAlias(m_IFFilterType, ifSpec + ":BWIDth[:RESolution]:TYPE", true, true);
        }
    }

    /// <summary>
    /// Dictionary keys for the IF parameters, all with a PVT_ prefix; the IF gain auto and IF gain
    /// parameters use inline literal keys instead.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringIF
    {
        public const string InfoBw = "PVT_InfoBw";
        public const string IFFilterShape = "PVT_IFFilterType";
        public const string IFGainForScpi = "PVT_IFGainForScpi";
        public const string IFFlatnessOnOff = "PVT_IFFlatnessOnOff";
        public const string PreAdcFilterBw = "PVT_PreAdcFilterBw";
        public const string PreAdcFilterBwOnOff = "PVT_PreAdcFilterBwOnOff";
    }
}
