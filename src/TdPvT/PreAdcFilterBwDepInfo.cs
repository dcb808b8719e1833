/*
 * Derives the pre-ADC filter bandwidth from the on/off switch, the IF filter type and the
 * information bandwidth, and all three are listed as superiors so that any of them re-runs Adjust.
 * With the switch off, the bandwidth is set to a fixed 10,000,000. With the switch on, it is 2.5
 * times the information bandwidth for the GSM/EDGE filter type and 1.25 times it for every other
 * type. The value is overwritten on each run, so an entry made by hand does not survive the next
 * adjustment.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class PreAdcFilterBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        IFrequencyParameter m_ifbw;
        IEnumParameter m_ifbwType;
        IFrequencyParameter m_preAdcFilterBw;
        IBooleanParameter m_preAdcFilterBwOnOff;
        public PreAdcFilterBwDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw"), data, m_superiors)
        {
            m_ifbw = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_ifbwType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_preAdcFilterBw = data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw");
            m_preAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff");
        }

        public override void Adjust()
        {
            // The switch is checked first, so the filter type and bandwidth matter only when the
            // filter is on.
            if (!m_preAdcFilterBwOnOff.Value)
            {
                m_preAdcFilterBw.Value = 10000000.0;
            }
            else if ((ChannelFilterType)m_ifbwType.Value == ChannelFilterType.GSMEDGE)
            {
                // For example, an information bandwidth of 200,000 gives 500,000 here.
                m_preAdcFilterBw.Value = 2.5 * m_ifbw.Value;
            }
            else
            {
                // For example, an information bandwidth of 1,000,000 gives 1,250,000 here.
                m_preAdcFilterBw.Value = 1.25 * m_ifbw.Value;
            }
        }

        private static System.Type[] m_superiors = new System.Type[] { typeof(InfoBWDepInfo), typeof(InfoBwTypeDepInfo), typeof(PreAdcFilterOnOffDepInfo) };
    }
}
