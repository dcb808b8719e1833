/*
 * While X auto scaling is on, places the X reference value of the RF envelope view at the left
 * edge, center or right edge of the 0 to DisplayTime axis, as chosen by the reference position
 * parameter.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(XScaleRefPosRfEnvDepInfo), typeof(XAutoScalingRfEnvDepInfo), typeof(DisplayTimeDepInfo) };
      private readonly IDoubleParameter m_xScaleRefLevel;
      private readonly IEnumParameter m_xScaleRefPos;
      private readonly IBooleanParameter m_xAutoScaling;
      private readonly ITimeParameter m_ActualAcqTime;

      public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IDoubleParameter>("XReferenceValue"), data, m_superiors)
      {
         m_xScaleRefLevel = data.SafeGet<IDoubleParameter>("XReferenceValue");
         m_xScaleRefPos = data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
         m_xAutoScaling = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
         m_ActualAcqTime = data.SafeGet<ITimeParameter>("DisplayTime");
      }

      public override void Adjust()
      {
         // Without an instigator nothing is recomputed, even with auto scaling on.
         if (_dependencyResolver.Instigator == null) return;
         string className = _dependencyResolver.Instigator.Name;

         if (m_xAutoScaling.Value)
         {
            double absXLabelAtLeftEdge = 0.0;
            double absXLabelAtCenter = m_ActualAcqTime.Value / 2.0;
            double absXLabelAtRightEdge = m_ActualAcqTime.Value;

            int xScaleReferencePosition = (int)m_xScaleRefPos.Value;
            double xlevel = 0.0;
            // A position matching none of the three cases leaves xlevel at 0, the left edge.
            // Example: DisplayTime 0.004 gives 0, 0.002 or 0.004 for Left, Center and Right.
            switch ((XRefPosition)m_xScaleRefPos.Value)
            {
               case XRefPosition.Left:
                  xlevel = absXLabelAtLeftEdge;
                  break;
               case XRefPosition.Center:
                  xlevel = absXLabelAtCenter;
                  break;
               case XRefPosition.Right:
                  xlevel = absXLabelAtRightEdge;
                  break;
            }
            m_xScaleRefLevel.Value = xlevel;
         }
      }
   }
}
