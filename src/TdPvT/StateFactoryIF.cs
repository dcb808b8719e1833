/*
 * Creates the IF settings of the PvT measurement: information bandwidth, IF filter shape, IF gain
 * auto and state, IF flatness, and the pre-ADC filter bandwidth with its on/off switch. The
 * constructor reads the platform table first, because the pre-ADC bandwidth limit comes from it.
 * It then gives each parameter a key and a default, sets its value to that default, and marks it
 * to be ignored by save/recall. Last, SetupScpiCommand binds SCPI commands, but only for the two
 * IF gain parameters.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using BriroDor.FPGA;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.MAC;
namespace BriroDor.Measurements.TdPvT
{
	[DesignerCategory("")]
	public class StateFactoryIF : StateFactoryBase
	{
		public StateFactoryIF (IDataDictionary data, TdscdmaPvTMeasurement theMeas)
			: base ("StateFactoryIF")
		{
			 m_platform = data.SafeGet<Hashtable> ("PlatformDatabase");

			m_infoBw = new FrequencyParameter();
			(m_infoBw as ISetting).Key = NameStringIF.InfoBw;
			m_infoBw.DefaultValue = 1.5e6;
			m_infoBw.Value = m_infoBw.DefaultValue;
			(m_infoBw as ISetting).SaveRecallType = SaveRecallType.Ignored;

			// The Gaussian menu entry maps to NormalRbw with SCPI text "GAUSsian" and index 1.
			// Flattop has index 0.
			m_ifFilterType = new EnumParameter<BriroDor.MAC.PhysicsEnums.RBWType>(false, null);
			(m_ifFilterType as ISetting).Key = NameStringIF.IFFilterShape;
			(m_ifFilterType as EnumParameter<BriroDor.MAC.PhysicsEnums.RBWType>).Members.Add(new EnumMemberInfo(BriroDor.MAC.PhysicsEnums.RBWType.Flattop, SoftpanelResources.Flattop, "FLATtop", 0, true, true));
			(m_ifFilterType as EnumParameter<BriroDor.MAC.PhysicsEnums.RBWType>).Members.Add(new EnumMemberInfo(BriroDor.MAC.PhysicsEnums.RBWType.NormalRbw, SoftpanelResources.Gaussian, "GAUSsian", 1, true, true));
			m_ifFilterType.DefaultValue = BriroDor.MAC.PhysicsEnums.RBWType.NormalRbw;
			m_ifFilterType.Value = m_ifFilterType.DefaultValue;
			(m_ifFilterType as ISetting).SaveRecallType = SaveRecallType.Ignored;

			m_ifGainAuto = new BooleanParameter();
			(m_ifGainAuto as ISetting).Key = "IFGainAuto";
			m_ifGainAuto.DefaultValue = false;
			m_ifGainAuto.Value = m_ifGainAuto.DefaultValue;
			(m_ifGainAuto as ISetting).SaveRecallType = SaveRecallType.Ignored;

			m_ifGain = new BooleanParameter();
			(m_ifGain as ISetting).Key = "IFGain";
			m_ifGain.DefaultValue = false;
			m_ifGain.Value = m_ifGain.DefaultValue;
			(m_ifGain as ISetting).SaveRecallType = SaveRecallType.Ignored;

			m_ifFlatnessOnOff = new EnumParameter<BriroDor.MAC.MiscEnums.OnOff>(false, null);
			(m_ifFlatnessOnOff as ISetting).Key = NameStringIF.IFFlatnessOnOff;
			(m_ifFlatnessOnOff as EnumParameter<BriroDor.MAC.MiscEnums.OnOff>).Members.Add(new EnumMemberInfo(BriroDor.MAC.MiscEnums.OnOff.Off, "Off", "OFF", 0, true, true));
			(m_ifFlatnessOnOff as EnumParameter<BriroDor.MAC.MiscEnums.OnOff>).Members.Add(new EnumMemberInfo(BriroDor.MAC.MiscEnums.OnOff.On, "On", "ON", 1, true, true));
			m_ifFlatnessOnOff.DefaultValue = BriroDor.MAC.MiscEnums.OnOff.On;
			m_ifFlatnessOnOff.Value = m_ifFlatnessOnOff.DefaultValue;
			(m_ifFlatnessOnOff as ISetting).SaveRecallType = SaveRecallType.Ignored;

			m_preAdcFilterBw = new FrequencyParameter();
			(m_preAdcFilterBw as ISetting).Key = NameStringIF.PreAdcFilterBw;
			m_preAdcFilterBw.FormatString = "{0:A5}Hz";
			m_preAdcFilterBw.FormattedValue = "1.875 MHz";
			m_preAdcFilterBw.MaxValue = (double)m_platform["MaxIFBW"];
            m_preAdcFilterBw.MinValue = 2.5e3;
			m_preAdcFilterBw.DefaultValue = Math.Min (1.25 * m_infoBw.DefaultValue, m_preAdcFilterBw.MaxValue);
			m_preAdcFilterBw.Value = m_preAdcFilterBw.DefaultValue;
			(m_preAdcFilterBw as ISetting).SaveRecallType = SaveRecallType.Ignored;
			
			m_preAdcFilterBwOnOff = new BooleanParameter();
			(m_preAdcFilterBwOnOff as ISetting).Key = NameStringIF.PreAdcFilterBwOnOff;
			m_preAdcFilterBwOnOff.DefaultValue = false;
			m_preAdcFilterBwOnOff.Value = m_preAdcFilterBwOnOff.DefaultValue;
			(m_preAdcFilterBwOnOff as ISetting).SaveRecallType = SaveRecallType.Ignored;

			SetupScpiCommand(theMeas.ScpiName);
		}

		/// <summary>
		/// The group is "[:SENSe]:" plus the node, so SENSe is optional. For a node "XYZ", auto
		/// gain becomes "[:SENSe]:XYZ:IF:GAIN:AUTO[:STATe]". The other IF parameters get no SCPI
		/// binding here.
		/// </summary>
		protected void SetupScpiCommand(string measNode)
		{
			string group = "[:SENSe]" + ":" + measNode;

			// On hardware without IF gain, the two gain parameters exist but have no SCPI
			// commands.
			if (BriroDor.Utils.IoUtils.IFGainIsAvailable == true)
			{
				SetScpiCommand(m_ifGainAuto, group + ":" + "IF:GAIN:AUTO[:STATe]", true, true);
				SetScpiCommand(m_ifGain, group + ":" + "IF:GAIN[:STATe]", true, true);
			}
		}

		private IFrequencyParameter m_infoBw;
		private IEnumParameter m_ifFilterType;
		private IBooleanParameter m_ifGainAuto;
		private IBooleanParameter m_ifGain;
		private IEnumParameter m_ifFlatnessOnOff;
		private IFrequencyParameter m_preAdcFilterBw;
		private IBooleanParameter m_preAdcFilterBwOnOff;
		Hashtable m_platform;		// To look up the platform
	}
}
