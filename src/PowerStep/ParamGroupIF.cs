/*
 * Builds the IF parameter group: seven parameters, each with a key, limits and a default. It then
 * registers SCPI commands for some of them and marks five for regular save and recall. The
 * constructor reads a "PlatformDatabase" Hashtable from the data dictionary and uses its MaxIFBW
 * entry to set the upper bound of the pre-ADC filter bandwidth. NameStringIF supplies the keys for
 * three of the parameters. ConnectScpi and ConnectRecall act on whatever parameter objects the
 * fields hold at the time they are called, so they depend on the constructor having filled every
 * field first.
 */
using System;
using System.Collections;
using BriroDor.AppCommon;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Physics;
using BriroDor.SmiTools;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Keys of the IF parameters
    /// </summary>
    [CLSCompliant(false)]
    public class NameStringIF
    {
        /// <summary>
        /// These strings contain spaces and are used verbatim as parameter keys, so editing one
        /// changes the Key of the parameter built from it.
        /// </summary>
        public static readonly string IFHighGainDB = "IF HighGain dB";
        public static readonly string IFFlatnessOnOff = "IF Flatness OnOff";
        public static readonly string PreAdcFilterBw = "Pre ADC Filter BW";
        public static readonly string PreAdcFilterBwOnOff = "Pre ADC FilterBwO nOff";
    }

    /// <summary>
    /// Collect up the basic parameters, IF, adc and digital downconverter
    /// </summary>
	[CLSCompliant(false)]
    public class ParamGroupIF : DataGroup
    { 

        public ParamGroupIF(IDataDictionary data)
            : base("IFGroup")
        {

            // The result must hold a MaxIFBW entry, because the pre-ADC filter bound below needs
            // it.
            m_platformDb = data.SafeGet<Hashtable>("PlatformDatabase");

            // IMP Bandwidth
            m_infoBw = new FrequencyParameter();
            m_infoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_infoBw.Key = "Info BW";
            m_infoBw.FormatString = "{0:A6}Hz";
            m_infoBw.DisplayName = SoftpanelResources.InfoBw;
            m_infoBw.FormattedValue = "1.000000 kHz";
            m_infoBw.MaxValue = (double)8e6;
            m_infoBw.MinValue = (double)100e3;
            // The quantizer is set up from the data dictionary first, and the tick rate (24 per
            // revolution, held in a static shared by all instances) is then set on the same
            // parameter.
            InfoBwUtils.SetRpgStepQuantizer(m_infoBw, data);
            m_infoBw.RpgTicksPerRevolution = m_rpgRate;
            // The default is 8e6 × 0.75 = 6 MHz, which lies inside the allowed range of 100 kHz to
            // 8 MHz.
            m_infoBw.DefaultValue = (8e6) * 0.75;
            m_infoBw.Value = m_infoBw.DefaultValue;

            // IF Filter Shape
            m_ifFilterShape = new EnumParameter<RBWType>();
            m_ifFilterShape.Key = "Filter Type";
            // In the SCPI token the uppercase letters mark the short form, so both "GAUS" and
            // "GAUSSIAN" are accepted; the 0 and 1 give the order of the two members.
            m_ifFilterShape.Members.Add(new EnumMemberInfo(RBWType.Gaussian, SoftpanelResources.Gaussian, "GAUSsian", 0, true, true));
            m_ifFilterShape.Members.Add(new EnumMemberInfo(RBWType.FlatTop, SoftpanelResources.Flattop, "FLATtop", 1, true, true));
            m_ifFilterShape.DefaultValue = RBWType.FlatTop; 
            m_ifFilterShape.Value = m_ifFilterShape.DefaultValue;


            // IF Gain
            m_ifGain = new BooleanParameter();
            m_ifGain.Key = "IFGain";
            m_ifGain.DefaultValue = false;
            m_ifGain.Value = m_ifGain.DefaultValue;

            // IF Gain Auto
            m_ifGainAuto = new BooleanParameter();
            m_ifGainAuto.Key = "IFGainAuto";
            m_ifGainAuto.DefaultValue = false;
            m_ifGainAuto.Value = m_ifGainAuto.DefaultValue;

            // IF Flatness 
            m_ifFlatnessOnOff = new EnumParameter<OnOff>();
            m_ifFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            m_ifFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0, true, true));
            m_ifFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1, true, true));
            m_ifFlatnessOnOff.DefaultValue = OnOff.On;
            m_ifFlatnessOnOff.Value = m_ifFlatnessOnOff.DefaultValue;

            m_preAdcFilterBw = new FrequencyParameter();
            m_preAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_preAdcFilterBw.FormatString = "{0:A5}Hz";
            m_preAdcFilterBw.FormattedValue = "1.875 MHz";
            // Hashtable returns null for a missing key, and unboxing null into double throws. A
            // stored value that is not a boxed double also fails the cast. As an example, a
            // MaxIFBW of 4e6 gives a maximum of 4e6 × 2.5 = 10 MHz.
            m_preAdcFilterBw.MaxValue = ((double)(m_platformDb["MaxIFBW"])) * 2.5;
            m_preAdcFilterBw.MinValue = 2500.0;
            // This line depends on the info BW default set above: 1.25 × 6 MHz = 7.5 MHz. Moving
            // it before that block would read an unset default.
            m_preAdcFilterBw.DefaultValue = 1.25 * m_infoBw.DefaultValue;
            m_preAdcFilterBw.Value = m_preAdcFilterBw.DefaultValue;

            m_preAdcFilterBwOnOff = new BooleanParameter();
            m_preAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_preAdcFilterBwOnOff.DefaultValue = false;
            m_preAdcFilterBwOnOff.Value = m_preAdcFilterBwOnOff.DefaultValue;
        }

        /// <summary>
        /// Connect SCPI
        /// </summary>
        public override void ConnectScpi(ScpiExtender scpi)
        {
            // Bracketed nodes are optional in SCPI, so ":PCON:BAND 1e6" reaches the same parameter
            // as ":SENS:PCON:BAND:RES 1e6".
            string subPath = "[:SENSe]:PCONtrol";

            // A command and a query on the same path let a client both set the value and read it
            // back.
            scpi.SetScpiCommand(m_infoBw, subPath + ":BANDwidth[:RESolution]");
            scpi.SetScpiQuery(m_infoBw, subPath + ":BANDwidth[:RESolution]");
            scpi.SetScpiAlias(m_infoBw, subPath + ":BWIDth[:RESolution]", true, true); // FOR backwards compatibility only, this alias is deprecated
 
            scpi.SetScpiCommand(m_ifFilterShape, subPath + ":BANDwidth[:RESolution]:TYPE");
            scpi.SetScpiQuery(m_ifFilterShape, subPath + ":BANDwidth[:RESolution]:TYPE");
            scpi.SetScpiAlias(m_ifFilterShape, subPath + ":BWIDth[:RESolution]:TYPE", true, true); // FOR backwards compatibility only, this alias is deprecated

            // When IF gain is not available, both gain parameters still exist with their default
            // of false, but no SCPI path reaches them.
            if (IoUtils.IFGainIsAvailable)
            {
                scpi.SetScpiCommand(m_ifGain, subPath + ":IF:GAIN[:STATe]");
                scpi.SetScpiQuery(m_ifGain, subPath + ":IF:GAIN[:STATe]");

                scpi.SetScpiCommand(m_ifGainAuto, subPath + ":IF:GAIN:AUTO[:STATe]");
                scpi.SetScpiQuery(m_ifGainAuto, subPath + ":IF:GAIN:AUTO[:STATe]");
            }
        }

        /// <summary>
        /// Flatness and the pre-ADC filter on/off switch get no save/recall type here; only the
        /// five parameters listed are marked Regular.
        /// </summary>
        public override void ConnectRecall()
        {
            m_infoBw.SaveRecallType = IdDataSaveRecallType.Regular;
            m_ifFilterShape.SaveRecallType = IdDataSaveRecallType.Regular;
            m_ifGain.SaveRecallType = IdDataSaveRecallType.Regular;
            m_ifGainAuto.SaveRecallType = IdDataSaveRecallType.Regular;
            m_preAdcFilterBw.SaveRecallType = IdDataSaveRecallType.Regular;
        }

        /// <summary>
        /// Each setter replaces the whole parameter object held in the field; it does not copy a
        /// value into the existing object.
        /// </summary>
        public IFrequencyParameter InfoBw
        {
            get { return m_infoBw; }
            set { m_infoBw = value; }
        }

        public IEnumParameter IfFilterShape
        {
            get { return m_ifFilterShape; }
            set { m_ifFilterShape = value; }
        }

        public IFrequencyParameter PreAdcFilterBw
        {
            get { return m_preAdcFilterBw; }
            set { m_preAdcFilterBw = value; }
        }

        public IBooleanParameter PreAdcFilterBwOnOff
        {
            get { return m_preAdcFilterBwOnOff; }
            set { m_preAdcFilterBwOnOff = value; }
        }

        public IEnumParameter IfFlatnessOnOff
        {
            get { return m_ifFlatnessOnOff; }
            set { m_ifFlatnessOnOff = value; }
        }

        public IBooleanParameter IfGain
        {
            get { return m_ifGain; }
            set { m_ifGain = value; }
        }

        public IBooleanParameter IfGainAuto
        {
            get { return m_ifGainAuto; }
            set { m_ifGainAuto = value; }
        }

        /// <summary>
        /// Static, so every instance shares it. It is used as the info BW's ticks per knob
        /// revolution.
        /// </summary>
        private static int m_rpgRate = 24;
        private IFrequencyParameter m_infoBw;
        private IEnumParameter m_ifFilterShape;
        private IBooleanParameter m_ifGain;
        private IBooleanParameter m_ifGainAuto;
        private IEnumParameter m_ifFlatnessOnOff;
        private IFrequencyParameter m_preAdcFilterBw;
        private IBooleanParameter m_preAdcFilterBwOnOff;

        /// <summary>
        /// Only the constructor reads this table, for MaxIFBW.
        /// </summary>
        private Hashtable m_platformDb;
    }
}
