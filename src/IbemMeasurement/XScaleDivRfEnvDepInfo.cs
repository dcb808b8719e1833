/*
 * While X auto scaling is on, recomputes the X per-division value of the RF envelope view from the
 * display time; with auto scaling off the value is left as set.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class XScaleDivRfEnvDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(XAutoScalingRfEnvDepInfo), typeof(DisplayTimeDepInfo)};
      private readonly IDoubleParameter m_xScaleDiv;
      private readonly IBooleanParameter m_xAutoScaling;
      private readonly ITimeParameter m_ActualAcqTime;

      public XScaleDivRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IDoubleParameter>("XScalePerDivision"), data, m_superiors)
      {
         m_xScaleDiv = data.SafeGet<IDoubleParameter>("XScalePerDivision");
         m_xAutoScaling = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
         m_ActualAcqTime = data.SafeGet<ITimeParameter>("DisplayTime");
      }

      public override void Adjust()
      {
         if (m_xAutoScaling.Value)
         {
            double absXLabelAtLeftEdge = 0.0;
            double absXLabelAtRightEdge = m_ActualAcqTime.Value;
            // The axis runs from 0 to DisplayTime over ten divisions. A display time of 0.002
            // gives 0.0002 per division.
            m_xScaleDiv.Value = (absXLabelAtRightEdge - absXLabelAtLeftEdge) / 10;
         }
      }
   }
}
