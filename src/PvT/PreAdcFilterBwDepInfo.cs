/*
 * Derives the pre-ADC filter bandwidth PVT_PreAdcFilterBw from the on/off switch, the IF filter
 * type and the info bandwidth.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Adjusts the RegisterFilterBW which is the PVT_PreAdcFilterBw
    /// </summary>
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Recomputed after the info bandwidth, the IF filter type or the pre-ADC on/off switch changes.
        /// </summary>
        static Type[] m_superiors = new Type[]{ typeof(InfoBWDepInfo), typeof(InfoBWTypeDepInfo), typeof(PreAdcFilterOnOffDepInfo)};

        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw"), data, m_superiors)
        {
            // Fetched by name with SafeGet; the bandwidth parameter is the same one handed to the
            // base.
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            // With the switch off, the bandwidth is fixed at 10 MHz whatever the filter type or
            // info bandwidth.
            if (!m_PreAdcFilterBwOnOff.Value)
            {
                m_PreAdcFilterBw.Value = 10.0E+06;
                return; // Pre Filter state set to OFF
            }

            // Gaussian uses 2.5 times the info bandwidth, and any other type uses 1.25 times.
            // Example: an info bandwidth of 1 MHz gives 2.5 MHz for gaussian and 1.25 MHz for
            // flattop.
            if ((RBWType)m_IFBWType.Value == RBWType.gaussian)
            {
                m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
            }
            else
            {
                m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
            }
        }

        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFBWType;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private Hashtable m_Platform;
    }
}
