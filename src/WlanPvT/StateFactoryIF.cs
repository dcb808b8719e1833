/*
 * Builds the IF-related parameters of the PvT measurement from limits and bandwidth sequences held
 * in the active IF database. The constructor fills in each parameter's key, range, default and
 * save-recall mode, and only then registers SCPI commands for some of them. Several defaults and
 * limits are taken from the digital IF bandwidth parameter, so that parameter must be set up
 * first.
 */
using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Physics;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Agilent.TMFramework;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using OnOff = BriroDor.MAC.MiscEnums.OnOff;

namespace BriroDor.Measurements.WlanPvT
{
	[System.ComponentModel.DesignerCategoryAttribute("")]
	public class StateFactoryIF : StateFactoryBase
	{
		private IFrequencyParameter m_InfoBw;
		private IEnumParameter m_IFFilterType;
		private IBooleanParameter m_IFGainAuto;
		private IBooleanParameter m_IFGain;
		private IEnumParameter m_IFFlatnessOnOff;

		private IFrequencyParameter m_PreAdcFilterBw;
		private IBooleanParameter m_PreAdcFilterBwOnOff;

		private ActiveIFDatabase m_ActiveIFDB;

        private IFrequencyParameter m_FreqRpg;

		public StateFactoryIF(IDataDictionary data, WlanPvTMeasurement theMeas) : base("StateFactoryIF")
		{

            // The data dictionary must already hold an ActiveIFDB entry whose PDB supplies
            // FreqMin, FreqMax, RbwSetTenPercent and MaxIFBW. The explicit casts require double
            // values, and a double array for the bandwidth set.
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            double freqMin = (double)m_ActiveIFDB.PDB["FreqMin"];
            double freqMax = (double)m_ActiveIFDB.PDB["FreqMax"];

            // Info BW - Digital Window IF BW

            m_InfoBw = new FrequencyParameter();
            // The bandwidth set is extended by InfoBwUtils.ExtendSequenceForBBIQ, then wrapped in
            // a single ExplicitSequenceProvider that can act as the step source, the knob source
            // and the entry quantizer.
            double[] IFBRSequence = (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"];
            double[] newIFBRPPDSequence = InfoBwUtils.ExtendSequenceForBBIQ(IFBRSequence, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            ExplicitSequenceProvider IFBRPPD = new ExplicitSequenceProvider(new ExplicitSequence(newIFBRPPDSequence));
                        
            m_InfoBw = new FrequencyParameter();
            m_InfoBw.Key = NameStringIF.InfoBw;
            m_InfoBw.FormatString = "{0:A5}Hz";
            m_InfoBw.DisplayName = "Digital IF BW";
            m_InfoBw.FormattedValue = "1.0000 kHz";
            m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            m_InfoBw.MinValue = 1000;
            // m_RpgRate is a static field that is initialized to 24 before any instance exists, so
            // the knob always gets 24 ticks per revolution here.
            m_InfoBw.RpgTicksPerRevolution = m_RpgRate;

            // Without an arbitrary sample rate, steps, knob turns and typed entries all snap to
            // the extended explicit list. With one, steps and knob turns follow the SixPPD and
            // Rpg24PPD sequences, and the null quantizer lets any value from 1 kHz to the database
            // maximum stand. Both branches start at 25 MHz.
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
            {
                m_InfoBw.Value = m_InfoBw.DefaultValue = 25.0E6;
                m_InfoBw.StepProvider = IFBRPPD;
                m_InfoBw.RpgProvider = IFBRPPD;
                m_InfoBw.EntryQuantizer = IFBRPPD;
            }
            else
            {
                m_InfoBw.Value = m_InfoBw.DefaultValue = 25.0E6;
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null;
            }

            m_IFFilterType = new EnumParameter < RBWType >(false, null);
            m_IFFilterType.Key = NameStringIF.IFFilterShape;
            {
                m_IFFilterType.Members.Add(new EnumMemberInfo(
                    RBWType.FLATtop,
                    BriroDor.Application.ResourceCatalog.SoftpanelResources.Flattop,
                        "FLATtop", // SCPI string format
                        0,
                        true,
                        true));
                m_IFFilterType.Members.Add(new EnumMemberInfo(
                     RBWType.GAUSsian,
                    BriroDor.Application.ResourceCatalog.SoftpanelResources.Gaussian,
                        "GAUSsian", // SCPI string format
                        1,
                        true,
                        true));
            }
            // 25e6;20M BW use gaussian filter, in order to get better performance.
            m_IFFilterType.DefaultValue = RBWType.GAUSsian;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;
            m_IFFilterType.SaveRecallType = SaveRecallType.SCPI;

            m_IFGainAuto = new BooleanParameter();
            m_IFGainAuto.Key = "IFGainAuto";
            m_IFGainAuto.DefaultValue = false;
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue;
            m_IFGainAuto.SaveRecallType = SaveRecallType.SCPI;

            m_IFGain = new BooleanParameter();
            m_IFGain.Key = "IFGain";
            m_IFGain.DefaultValue = false;
            m_IFGain.Value = m_IFGain.DefaultValue;
            m_IFGain.SaveRecallType = SaveRecallType.SCPI;

            m_IFFlatnessOnOff = new EnumParameter<OnOff>(false, null);
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            {
                m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(
                     OnOff.OFF,
                    "Off",
                        "OFF",
                        0,
                        true,
                        true));
                m_IFFlatnessOnOff.Members.Add(new EnumMemberInfo(
                    OnOff.ON,
                    "On",
                    "ON",
                    1,
                    true,
                    true));
            }
            // IF flatness starts ON, while both gain switches and the pre-ADC filter switch start
            // false.
            m_IFFlatnessOnOff.DefaultValue = OnOff.ON;
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue;
            m_IFFlatnessOnOff.SaveRecallType = SaveRecallType.SCPI;


            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = "1.875 MHz";
            m_PreAdcFilterBw.MaxValue = (double)(m_ActiveIFDB.PDB["MaxIFBW"]);
            m_PreAdcFilterBw.MinValue = 2500;
            // Example: the 25 MHz digital IF default times 1.25 gives 31.25 MHz, which is kept
            // unless the database MaxIFBW is smaller. This line must stay after the digital IF
            // default is set.
            m_PreAdcFilterBw.DefaultValue = Math.Min(1.25d * m_InfoBw.DefaultValue, m_PreAdcFilterBw.MaxValue);
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = SaveRecallType.SCPI;


            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = m_PreAdcFilterBwOnOff.DefaultValue;
            m_PreAdcFilterBwOnOff.SaveRecallType = SaveRecallType.SCPI;

            // Rpg value for frequency tuning.
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = NameStringIF.FreqRpg;
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            // The knob step defaults to one twentieth of the digital IF bandwidth, 25 MHz / 20 =
            // 1.25 MHz, and shares that parameter's limits.
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20.0;



			// SCPI registration runs last because it is handed the parameter fields, and they must
			// all exist by then.
			SetupScpiCommand(theMeas.ScpiName);
		}



        /// <summary>
        /// Every command is built from "[:SENSe]:" plus the measurement node. The digital IF
        /// bandwidth gets a primary path and two aliases, BWIDth and IFBW, and the filter shape
        /// gets a primary path and one alias. The pre-ADC filter, flatness and knob-step parameters
        /// get no command here.
        /// </summary>
        protected void SetupScpiCommand(string measNode)
        {
            // Info BW
            string strScpiParameter = "[:SENSe]:" + measNode;
            SetScpiCommand(m_InfoBw, strScpiParameter + ":BANDwidth[:RESolution]", true, true);
            SetScpiCommandAlias(m_InfoBw, strScpiParameter + ":BWIDth[:RESolution]", true, true);
            SetScpiCommandAlias(m_InfoBw, strScpiParameter + ":IFBW", true, true);
            SetScpiCommand(m_IFFilterType, strScpiParameter + ":BANDwidth[:RESolution]:TYPE", true, true);
            SetScpiCommandAlias(m_IFFilterType, strScpiParameter + ":BWIDth[:RESolution]:TYPE", true, true);

			// The two gain switches get commands only when IoUtils.IFGainIsAvailable is true;
			// otherwise they keep their defaults and have no SCPI path.
			if (IoUtils.IFGainIsAvailable)
			{
				SetScpiCommand(m_IFGainAuto, strScpiParameter + ":IF:GAIN:AUTO[:STATe]", true, true);
				SetScpiCommand(m_IFGain, strScpiParameter + ":IF:GAIN[:STATe]", true, true);
			}
        }


        private static int m_RpgRate = 24;

    }
}
