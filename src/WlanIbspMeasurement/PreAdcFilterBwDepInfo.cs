/*
 * Derives the pre-ADC filter bandwidth from its on/off switch, the filter shape and InfoBw, all
 * read from the data dictionary. The InfoBw, shape and on/off nodes are its superiors.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC;
using BriroDor.Dsp;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_IFBW;
        IEnumParameter m_IFBWType;
        IFrequencyParameter m_PreAdcFilterBw;
        IBooleanParameter m_PreAdcFilterBwOnOff;
        Hashtable m_Platform;
        private static Type[] m_superiors = new Type[] { typeof(InfoBWDepInfo), typeof(InfoBWTypeDepInfo), typeof(PreAdcFilterOnOffDepInfo) };
        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            if (!m_PreAdcFilterBwOnOff.Value)
            {
                // When the filter is switched off, the bandwidth is pinned to 10000000 whatever
                // InfoBw is.
                m_PreAdcFilterBw.Value = 10000000;
            }
            else
            {
                if ((RBWType)m_IFBWType.Value == RBWType.Gaussian_10)
                {
                    // Gaussian_10 gets 2.5 times InfoBw, so an InfoBw of 8 MHz gives 20 MHz.
                    m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
                }
                else
                {
                    // Any other shape gets 1.25 times InfoBw, so an InfoBw of 8 MHz gives 10 MHz.
                    m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
                }
            }
        }
    }
}
