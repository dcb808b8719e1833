/*
 * Derives LPS_PreAdcFilterBw from the IF bandwidth, the filter type and the on/off switch. It
 * re-runs when any of its three superiors changes.
 */
using System;
using SAMParameterNameString = BriroDor.MAC.ParameterNameString;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using RBWType = BriroDor.MAC.PhysicsEnums.RBWType;

namespace BriroDor.Measurements.ListPowerStep
{
    using SAMParameterNameString = BriroDor.MAC.ParameterNameString;
    public class PreAdcFilterBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IFrequencyParameter m_IFBW;
        private IEnumParameter m_IFBWType;

        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;

        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("LPS_PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("LPS_InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("LPS_IFFilterType");

            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("LPS_PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("LPS_PreAdcFilterBwOnOff");
        }

        public override void Adjust()
        {
            // When the switch is off, the bandwidth is pinned to 1e+07, whatever the IF settings
            // are.
            if (m_PreAdcFilterBwOnOff.Value == false)
            {
                m_PreAdcFilterBw.Value = 1e+07;
				
            }
            else
            {

                // Gaussian uses 2.5 times the IF bandwidth and every other type uses 1.25 times.
                // Example: an IF bandwidth of 1e6 gives 2.5e6 or 1.25e6.
                if ((RBWType)m_IFBWType.Value == RBWType.Gaussian)
                {
                    m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
                    return;

                }
                else
                {
                    m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
                    return;
                }
            }
        }

        private static Type[] m_superiors = new Type[] { typeof(InfoBWDepInfo), typeof(InfoBWTypeDepInfo), typeof(PreAdcFilterOnOffDepInfo) };
    }

}
