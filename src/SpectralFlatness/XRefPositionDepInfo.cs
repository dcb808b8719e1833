/*
 * Forces the RF environment X reference position to Left while X auto-scaling is on. It depends on
 * the auto-scale info. FirstChange switches auto-scaling off, so once it has run, the Left
 * override in Adjust no longer applies until auto is turned back on.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class XRefPositionDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_XAutoScaling;
        private IEnumParameter m_XRefPos;

        static private System.Type[] m_superiors = new System.Type[] {
                                                                        typeof(XAutoScalingRfEnvDepInfo),
                                                                     };

        public XRefPositionDepInfo( IDataDictionary data ) : base( data.SafeGet<IEnumParameter>(NameStrings.XRefPosition_RfEnv), data, m_superiors )
        {
            m_XAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            m_XRefPos = data.SafeGet<IEnumParameter>(NameStrings.XRefPosition_RfEnv);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            m_XAutoScaling.Value = false;
        }
        
        public override void Adjust()
        {
            base.Adjust();

            // With auto off, the reference position is left at whatever value it already has.
            if (m_XAutoScaling.Value) // Auto On
            {
                m_XRefPos.Value = XRefPositionIQ.Left;
            }
        }
    }
}
