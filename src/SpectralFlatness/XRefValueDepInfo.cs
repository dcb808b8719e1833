/*
 * Sets the RF environment X reference value from the subcarrier count while X auto-scaling is on.
 * It depends on the auto-scale info and on SubCarrierCountDepInfo, so a change of radio standard
 * or OFDM standard out that alters the count moves the reference. FirstChange switches
 * auto-scaling off, so Adjust leaves the reference unchanged while auto stays off.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    internal class XRefValueDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_XRefValue;
        private IBooleanParameter m_XAutoScaling;
        private IIntParameter m_subCarrNum;

        static private System.Type[] m_superiors = new System.Type[] {
                                                                        typeof(XAutoScalingRfEnvDepInfo),
                                                                        typeof(SubCarrierCountDepInfo),
                                                                     };

        public XRefValueDepInfo( IDataDictionary data ) : base( data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel_RfEnv), data, m_superiors )
        {
            m_XRefValue = data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel_RfEnv);
            m_XAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            m_subCarrNum = data.SafeGet<IIntParameter>(NameStrings.SubCarrierCount);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            m_XAutoScaling.Value = false;
        }

        public override void Adjust()
        {
            if (m_XAutoScaling.Value) //Auto On
            {
                // The reference is the negative of half the subcarrier count. For example, 57
                // subcarriers place it at about -28, so the trace starts near the lowest
                // subcarrier index.
                m_XRefValue.Value = -(m_subCarrNum.Value / 2);
            }
        }
    }
}
