/*
 * Builds the IF-path parameters for the in-band spurious measurement and registers their remote
 * commands. The constructor reads the active IF database from the shared data dictionary and sets
 * up the resolution bandwidth first. It reuses the shared "IQCommon_InfoBw" parameter when present
 * and otherwise creates its own. The parameters for filter shape, IF gain, IF flatness, pre-ADC
 * filter bandwidth and RPG come next. The last two take their defaults and ranges from the
 * resolution bandwidth, so it must stay first. SCPI registration runs last, because it needs the
 * gain parameters to exist.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.GpsaEngine;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    [DesignerCategory("")] // required to avoid this class being used by any GUI design tools.
    public class StateFactoryIF : StateFactoryBase
    {
        public StateFactoryIF(IDataDictionary data, IbspMeasurement theMeas)
            : base("StateFactoryIF")
        {
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double lowFreq = (Double)m_ActiveIFDB.PDB["FreqMin"];
            double highFreq = (Double)m_ActiveIFDB.PDB["FreqMax"];

            // retrieve the class that is for BBIQ measurements
            m_InfoBw = data["IQCommon_InfoBw"] as IFrequencyParameter;
            // create step size provider and PPD sequence structure
            double[] StepSeq = InfoBwUtils.ExtendSequenceForBBIQ(
                (double[]) m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            // The one provider object serves as the step provider, the RPG provider and the entry
            // quantizer, so stepping, knob turns and typed entries all land on the same explicit
            // sequence.
            ExplicitSequenceProvider myStepProvide = new ExplicitSequenceProvider(new ExplicitSequence(StepSeq));

            // A new parameter gets its own range, format and RPG rate. A shared one found in the
            // dictionary is changed in place, but only its key and display name are set.
            if (m_InfoBw == null)
            {
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = "InfoBw";
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayName = "Res BW";
                m_InfoBw.FormattedValue = "1.0000 kHz";
                m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
                m_InfoBw.MinValue = 10;
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
            }
            else
            {
                m_InfoBw.Key = "InfoBw";
                m_InfoBw.DisplayName = "Res BW";
            }
            // In both branches the value and the default end up at 3 MHz, and the later defaults
            // derive from this.
            m_InfoBw.Value = m_InfoBw.DefaultValue = 3000000;
           
            // The explicit sequence is used only when no arbitrary sample rate is active.
            // Otherwise stepping uses the SixPPD sequence and the knob uses the Rpg24PPD one, and
            // with no quantizer a typed value is kept as entered.
            if (IFPathStateHelpers.IsArbitrarySampleRateActive(data) == false)
            {
                m_InfoBw.StepProvider = myStepProvide;
                m_InfoBw.RpgProvider = myStepProvide;
                m_InfoBw.EntryQuantizer = myStepProvide;
            }
            else
            {
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null;
            }

            // FLAT vs Gauss
            m_IFFilterType = new EnumParameter<RBWType>(false);
            // The key is a literal display-style string, not a NameStringIF constant.
            m_IFFilterType.Key = "Resolution Bandwidth Shape";
            // The two members are ordered 0 for flattop and 1 for Gaussian, and the default is
            // Gaussian.
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop,
                                                          SoftpanelResources.Flattop, "FLATtop", 0, true, true));
            m_IFFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian,
                                                          SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));
            m_IFFilterType.DefaultValue = RBWType.Gaussian;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = 22;

            // IF Gain Auto
            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = 22;

            // IF Gain On/Off
            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = 22;
            
            // IF Flatness On/Off
            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false);
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.Off, "Off", "OFF", 0, true, true));
            m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(OnOff.On, "On", "ON", 1, true, true));
            m_IFFlatnessOnOff.DefaultValue = OnOff.On;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = 22;

            // Preadc Filter
            // analog broadband IF BW filter
            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)m_ActiveIFDB.PDB["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500;
            // The default is 1.25 times the resolution bandwidth default, capped at MaxIFBW. For
            // example, 1.25 × 3,000,000 gives 3.75 MHz unless MaxIFBW is lower. Moving this above
            // the resolution bandwidth setup would use a different default.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25 * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = 22;

            // On/Off
            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = 22;

            // Rather than NOT requesting the RPG values but then needing to request the MaxValue and MinValue separate
            // from the RPG value, this will just use the inforBW's Max and Min values.
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = NameStringIF.FreqRpg;
            // The range is copied as plain numbers when this runs, so later changes to the
            // resolution bandwidth range do not reach this parameter.
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            // For example, 3,000,000 / 20 gives a default of 150,000 Hz.
            m_FreqRpg.DefaultValue = m_InfoBw.Value/20;

            // Register scpi commands 
            SetupScpiCommand(theMeas.ScpiName);
        }

        /// <summary>
        /// Builds a path from the measurement's node. For a node "X", the gain auto command becomes
        /// "[:SENSe]:X:IF:GAIN:AUTO[:STATe]". Only the two gain parameters are registered here, and
        /// only when IF gain is available. Otherwise no commands are registered.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            string scpiPath = "[:SENSe]:" + measNode;

            if (IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(m_IFGainAuto, scpiPath + ":IF:GAIN:AUTO[:STATe]", true, true);
                SetScpiCommand(m_IFGain, scpiPath + ":IF:GAIN[:STATe]", true, true);
            }
        }

        // IF Stuff
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGain;
        private IEnumParameter m_IFFlatnessOnOff;

        // Preadc stuff
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;

        // Active ibp database
        private ActiveIFDatabase m_ActiveIFDB; 
        private IFrequencyParameter m_FreqRpg;

        /// <summary>
        /// This is static, so it is set before any constructor runs and is shared by all instances.
        /// It is used only when a new resolution bandwidth parameter is created.
        /// </summary>
        static private int m_RpgRate = 24;
    }

    [DesignerCategory("")] // required to avoid this class being used by any GUI design tools.
    public class NameStringIF
    {
        /// <summary>
        /// The value matches the "InfoBw" key that the constructor sets as a literal.
        /// </summary>
        public const string InfoBw = "InfoBw";
        public const string IFGainForScpi = "FGainForScpi";
        public const string IFFlatnessOnOff = "IFFlatnessOnOff";
        public const string PreAdcFilterBw = "PreAdcFilterBw";
        public const string PreAdcFilterBwOnOff = "PreAdcFilterBwOnOff";
        public const string FreqRpg = "FreqRpg";
    }
}
