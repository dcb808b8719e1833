/*
 * Derives PVT_HWVideoDecimation from the IF filter type and the info bandwidth, with InfoBWDepInfo
 * passed as its superior type. Adjust runs the base adjustment first, then picks 3, 4 or 1.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using InstrConf = BriroDor.InstConfInterfaces;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.PvT
{
    public class HWVideoDecimationDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter m_InfoBwType;
        private IIntParameter m_HWVideoDecimation;
        private IFrequencyParameter m_InfoBw;

        public HWVideoDecimationDepInfo(
            IDataDictionary data) :
            base(data.SafeGet<IIntParameter>("PVT_HWVideoDecimation"),
            data,
            new[] {typeof(InfoBWDepInfo)})
        {
            m_InfoBwType = data.SafeBind("PVT_IFFilterType", typeof (IEnumParameter)) as IEnumParameter;
            m_HWVideoDecimation = data.SafeBind("PVT_HWVideoDecimation", typeof(IIntParameter)) as IIntParameter;
            m_InfoBw = data.SafeBind("PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // The bandwidth test is exact equality, so only a narrow filter at exactly 5e6 gets 3.
            // A non-narrow filter at 5e6 reaches the next branch and gets 4.
            if ((PhysicsEnums.RBWType)m_InfoBwType.Value == PhysicsEnums.RBWType.Narrow && m_InfoBw.Value == 5e6)
            {
                m_HWVideoDecimation.Value = 3;
            }
            else if (m_InfoBw.Value >= 5.0e5)
            {
                // Any bandwidth of 5e5 or more ends here, for example 1e6 gives 4. A bandwidth of
                // 1e5 falls through to 1.
                m_HWVideoDecimation.Value = 4;
            }
            else
            {
                m_HWVideoDecimation.Value = 1;
            }
        }
    }
}
