/*
 * Sets the RF environment X scale per division from the subcarrier count while X auto-scaling is
 * on. It depends on the auto-scale info and on SubCarrierCountDepInfo. FirstChange switches
 * auto-scaling off, so Adjust leaves the scale unchanged while auto stays off.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    internal class XScaleDivDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_XScaleDiv;

        static private System.Type[] m_superiors = new System.Type[] {
                                                                        typeof(XAutoScalingRfEnvDepInfo),
                                                                        typeof(SubCarrierCountDepInfo),
                                                                     };

        private IBooleanParameter m_XAutoScaling;
        private IIntParameter m_subCarrNum;
    
        public XScaleDivDepInfo( IDataDictionary data ) : base( data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv), data, m_superiors )
        {
            m_XScaleDiv = data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv);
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
                // The span is the count minus one, computed as a double, so ten divisions cover
                // it. For example, 53 gives 52 / 10 = 5.2 and 245 gives 24.4.
                var span = (double)m_subCarrNum.Value - 1;
                m_XScaleDiv.Value = span / (double)10.0;
            }
        }
    }
}
