/*
 * Sets the pre-ADC filter bandwidth as a multiple of Info BW. With the on/off switch false, the
 * factor is always 2.5. With it true, Gaussian uses 2.5 and any other shape uses 1.25. For
 * example, 1 MHz flattop with the switch on gives 1.25 MHz. Info BW, filter type and the on/off
 * dependency are listed as superiors.
 */
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Keysight.Ccl.Api.UI;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Sets the pre-ADC filter width from Info BW and filter shape, after its superiors have run.
    /// </summary>
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        public PreAdcFilterBwDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(NameStringIF.PreAdcFilterBw), data, m_superiors)
        {
            m_InfoBw = data.SafeGet<IFrequencyParameter>("Info BW");
            m_InfoBwType = data.SafeGet<IEnumParameter>("Filter Type");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>(NameStringIF.PreAdcFilterBw);
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>(NameStringIF.PreAdcFilterBwOnOff);
            m_PlatformDB = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            // The off case returns early with the Gaussian factor, so filter shape only matters
            // while the switch is on.
            if (!m_PreAdcFilterBwOnOff.Value)
            {
                m_PreAdcFilterBw.Value = 2.5 * m_InfoBw.Value;
                return;
            }
            if ((PhysicsEnums.RBWType)m_InfoBwType.Value == PhysicsEnums.RBWType.Gaussian)
            {
                m_PreAdcFilterBw.Value = 2.5 * m_InfoBw.Value;
            }
            else
            {
                m_PreAdcFilterBw.Value = 1.25 * m_InfoBw.Value;
            }
        }
        private static Type[] m_superiors = new Type[]
        { 
            typeof(InfoBwDepInfo),
            typeof(InfoBwTypeDepInfo),
            typeof(PreAdcFilterOnOffDepInfo),
        };
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_InfoBwType;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private Hashtable m_PlatformDB;
    }
}
