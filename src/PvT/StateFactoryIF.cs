/*
 * Builds the IF-path parameters of the power-versus-time measurement and binds them to SCPI
 * commands. The constructor reads platform limits from the data dictionary and sets defaults,
 * limits and save and recall behavior per measurement mode. It then calls SetupScpiCommand once
 * for the main node and once more for an optional alias. NameStringIF lists the keys that most of
 * these parameters use.
 */
using System;
using System.ComponentModel;
using System.Collections;

using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.PvT
{
    [DesignerCategory("")]
    public class StateFactoryIF : StateFactoryBase
    {
        /// <summary>
        /// Mode decides which of these parameters are registered, and m_IFGainForScpi is only
        /// created in WiMAX mode.
        /// </summary>
        private IFrequencyParameter m_InfoBw = null;
        private IEnumParameter m_IFFilterType = null;
        private IBooleanParameter m_IFGainAuto = null;
        private IBooleanParameter m_IFGain = null;
        private IEnumParameter m_IFGainForScpi = null;
        private IEnumParameter m_IFFlatnessOnOff = null;
        private IFrequencyParameter m_PreAdcFilterBw = null;
        private IBooleanParameter m_PreAdcFilterBwOnOff = null;

        /// <summary>
        /// This knob rate is shared by all instances and applied to InfoBw as its ticks per
        /// revolution.
        /// </summary>
        private static int m_RpgRate = 24;

        /// <summary>
        /// The platform table comes from the "PlatformDatabase" entry and supplies the frequency
        /// and IF bandwidth limits.
        /// </summary>
        private Hashtable m_Platform = null;
        private MeasMode m_MeasMode;

        /// <summary>
        /// The data dictionary must have a Hashtable under "PlatformDatabase" that holds doubles
        /// for "FreqMin", "FreqMax" and "MaxIFBW", or the casts throw.
        /// </summary>
        public StateFactoryIF(IDataDictionary data, PvTMeasurement theMeas, string aliasNode = null) : base("StateFactoryIF")
        {
            m_MeasMode = theMeas.m_MeasMode;

            m_Platform = (Hashtable)(data["PlatformDatabase"]);
            double minFreq = (Double)(m_Platform["FreqMin"]);
            double maxFreq = (Double)(m_Platform["FreqMax"]);

            // InfoBW
            m_InfoBw = new FrequencyParameter();
            // WiMAX caps the platform maximum at 40 MHz, so a platform maximum of 160 MHz gives 40
            // MHz; LTE calls GetMaxInfoBW with a different first flag.
            switch (m_MeasMode)
            {
                case MeasMode.WiMAXOFDMA:
                    m_InfoBw.DefaultValue = (double)1e+007;
                    m_InfoBw.MaxValue = Math.Min(InfoBwUtils.GetMaxInfoBW(m_Platform, true, false), (double)(40 * 1e6));
                    break;
                case MeasMode.LTE:
                case MeasMode.LTETDD:
                    // This is 510 kHz, far below the 10 MHz default used by the other modes.
                    m_InfoBw.DefaultValue = (double)0.51*1e+006;
                    m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform, false, false );
                    break;
                default:
                    m_InfoBw.DefaultValue = (double)1e+007;
                    m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform, true, false);
                    break;
            }
            m_InfoBw.Key = "PVT_InfoBw";
            m_InfoBw.FormatString = "{0:A5}Hz";
            m_InfoBw.DisplayName = SoftpanelResources.InfoBw;
            m_InfoBw.FormattedValue = "1.0000 kHz";
            m_InfoBw.MinValue = (double)1e+003;
            // The knob step quantizer comes from the data dictionary, and the minimum is fixed at
            // 1 kHz.
            InfoBwUtils.SetRpgStepQuantizer(m_InfoBw, data);
            m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
            // Value takes the default only after the limits are set, so it starts inside the
            // mode's range.
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.SaveRecallType = SaveRecallType.Instrument;

            // IFFilterType
            m_IFFilterType = new EnumParameter<RBWType>();

            m_IFFilterType.Key = "PVT_IFFilterType";
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.FLATtop, SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.GAUSsian, SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));

            // DefaultValue of PVT is changed to Gaussian from Flattop
            switch (m_MeasMode)
            {
                case MeasMode.LTE:
                case MeasMode.LTETDD:
                    m_IFFilterType.DefaultValue = RBWType.GAUSsian;
                    break;
                default:
                    m_IFFilterType.DefaultValue = RBWType.FLATtop;
                    break;
            }
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = SaveRecallType.Instrument;

            // IFGain Auto
            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            // Modes other than WiMAX and LTE leave DefaultValue untouched, so they get
            // BooleanParameter's own default.
            switch (m_MeasMode)
            {
                case MeasMode.WiMAXOFDMA:
                    m_IFGainAuto.DefaultValue = true;
                        break;
                case MeasMode.LTE:
                case MeasMode.LTETDD:
                        m_IFGainAuto.DefaultValue = false;
                    break;
                default:
                    break;
            }
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = SaveRecallType.Instrument;

            // IFGain No Auto
            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallType.Instrument;

            // IFGain ForSCPI
            switch( m_MeasMode)
            {
                case MeasMode.WiMAXOFDMA:
                    m_IFGainForScpi = new EnumParameter<IFGain>(true);
                    m_IFGainForScpi.Key = "PVT_IFGainForScpi";
                    m_IFGainForScpi.DefaultValue = IFGain.LowGain;
                    m_IFGainForScpi.Value = m_IFGainForScpi.DefaultValue;
                    // With SaveRecallType None this value is left out of save and recall, unlike
                    // the other IF parameters.
                    m_IFGainForScpi.SaveRecallType = SaveRecallType.None;
                    break;
                 default:
                    // Do Nothing!
                    break;
            }
            
            // IFFlatness
            m_IFFlatnessOnOff = new EnumParameter<OnOff>();

            m_IFFlatnessOnOff.Key = "PVT_IFFlatnessOnOff";
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.OFF, "Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.ON, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.ON;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallType.Instrument;

            // PreAdcFilterBw
            m_PreAdcFilterBw = new FrequencyParameter();

            m_PreAdcFilterBw.Key = "PVT_PreAdcFilterBw";
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)m_Platform["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500.0;
            // The default is 1.25 times the InfoBw default, capped at MaxIFBW, so it must run
            // after InfoBw is set: 10 MHz gives 12.5 MHz, and LTE's 510 kHz gives 637.5 kHz.
            m_PreAdcFilterBw.DefaultValue = System.Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallType.Instrument;

            //PreAdcFilterOnOff
            m_PreAdcFilterBwOnOff = new BooleanParameter();

            m_PreAdcFilterBwOnOff.Key = "PVT_PreAdcFilterBwOnOff";
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallType.Instrument;

            // A non-null alias registers the same parameters under a second SCPI node.
            SetupScpiCommand(theMeas.ScpiName);
            if( aliasNode != null ) SetupScpiCommand(aliasNode);
        }

        /// <summary>
        /// Prefixes the node with "[:SENSe]:", so "PVTime" gives
        /// "[:SENSe]:PVTime:BANDwidth[:RESolution]", and BWIDth works as an alias of BANDwidth.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            // SetScpiCommand
            String NodeName = "[:SENSe]:" + measNode;

            SetScpiCommand(m_InfoBw, NodeName + ":BANDwidth[:RESolution]");
            SetScpiCommandAlias(m_InfoBw, NodeName + ":BWIDth[:RESolution]");

            // The IF gain commands are bound only when IoUtils reports that IF gain is available.
            if (IoUtils.IFGainIsAvailable) {
                SetScpiCommand(m_IFGainAuto, NodeName + ":IF:GAIN:AUTO[:STATe]" );
            }

            // Only WiMAX, LTE and LTETDD get the main filter-type command; other modes get only
            // the alias below.
            switch( m_MeasMode)
            {
                case MeasMode.WiMAXOFDMA:
                    if (IoUtils.IFGainIsAvailable) {
                        SetScpiCommand( m_IFGainForScpi, NodeName + ":IF:GAIN[:STATe]" );
                    }
                    SetScpiCommand(m_IFFilterType, NodeName + ":BANDwidth[:RESolution]:TYPE" );
                    break;
                case MeasMode.LTE:
                case MeasMode.LTETDD:
                    if (IoUtils.IFGainIsAvailable)
                    {
                        // LTE binds the boolean IFGain to the gain state, while WiMAX binds the
                        // enum m_IFGainForScpi.
                        SetScpiCommand( m_IFGain, NodeName + ":IF:GAIN[:STATe]"); ;
                    }
                    SetScpiCommand( m_IFFilterType, NodeName + ":BANDwidth[:RESolution]:TYPE" );
                    break;
            }

            // The filter-type alias is bound in every mode, including those with no main
            // filter-type command.
            SetScpiCommandAlias(m_IFFilterType, NodeName + ":BWIDth[:RESolution]:TYPE");
        }
    }

    /// <summary>
    /// Holds keys that match parameters built above; IFFilterShape maps to "PVT_IFFilterType", and
    /// there are no constants for the "IFGainAuto" and "IFGain" keys.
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

    };
}
