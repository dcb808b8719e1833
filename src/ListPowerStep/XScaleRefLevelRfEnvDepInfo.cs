/*
 * Places the X reference level at the start, middle or end of the used capture time, following the
 * reference position, while auto scaling is on. It is triggered by changes to the reference
 * position, the auto scaling flag or the capture time. Nothing is done when there is no
 * instigator. With auto scaling off, the user's reference level is kept.
 */
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class XScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IDoubleParameter m_xScaleRefLevel;
        readonly IEnumParameter m_xScaleRefPos;
        readonly IBooleanParameter m_xAutoScaling;
        readonly ITimeParameter m_SweepTime;

        public XScaleRefLevelRfEnvDepInfo( BriroDor.InstInterfaces.IDataDictionary data )
            : base( data.SafeGet<IDoubleParameter>( "LPS_XRefLevel_RfEnv" ), data, m_superiors )
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>( "LPS_XRefLevel_RfEnv" );
            m_xScaleRefPos = data.SafeGet<IEnumParameter>("LPS_XRefPosition_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("LPS_XAutoScale_RfEnv");
            m_SweepTime = data.SafeGet<ITimeParameter>( "LPS_Used_CaptureTime" );

        }

        public override void Adjust()
        {
            if ( _dependencyResolver.Instigator == null )
                return;

            string instigatorName = _dependencyResolver.Instigator.Name;

            if ( m_xAutoScaling.Value )
            {
                // The three zones are the start, midpoint and end of the capture window.
                double zone0 = 0;
                double zone1 = m_SweepTime.Value / 2;
                double zone2 = m_SweepTime.Value;

                int scaleRefPos = (int)m_xScaleRefPos.Value;

                double newRefPos = 0.0;
                // Example: with 20 ms of capture, center gives 10 ms, right gives 20 ms, and left
                // or any unlisted position gives 0.
                switch ( (BriroDor.Types.XRefPositionIQ)m_xScaleRefPos.Value )
                {
                case BriroDor.Types.XRefPositionIQ.CenterOfAcquisition:
                    newRefPos = zone1;
                    break;
                case BriroDor.Types.XRefPositionIQ.RightOfAcquistion:
                    newRefPos = zone2;
                    break;
                case BriroDor.Types.XRefPositionIQ.LeftOfAcquisition:
                default:
                    newRefPos = zone0;
                    break;
                }
                m_xScaleRefLevel.Value = newRefPos;
            }
        }

        private static Type[] m_superiors = new Type[] { typeof( XScaleRefPosRfEnvDepInfo ), typeof( XAutoScalingRfEnvDepInfo), typeof(UsedCaptureTimeDepInfo)  };
    }
}
