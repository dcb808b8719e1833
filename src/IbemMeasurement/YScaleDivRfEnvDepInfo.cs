/*
 * Resets the Y per-division value of the RF view to 10 when Y auto scaling is on and either
 * "DoYAutoScale_RF" is true or the change came from YAutoScalingRfEnvDepInfo.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class YScaleDivRfEnvDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(YAutoScalingRfEnvDepInfo), typeof(DoYAutoScaleDepInfo) };

      private IRelativeAmplitudeParameter m_YScaleDiv;
      private IBooleanParameter m_YAutoScaling;
      private IBooleanParameter m_DoYAutoScale;

      public YScaleDivRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF"), data, m_superiors)
      {
         m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
         m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
         m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
      }

      public override void Adjust()
      {
        base.Adjust();

        bool doAutoScale = false;

        if (m_DoYAutoScale.Value)
         {
            doAutoScale = true;
         }

        // The instigator is only consulted when DoYAutoScale_RF is false; a missing instigator
        // then ends the adjust with nothing changed.
        if (!doAutoScale)
        {
            if (_dependencyResolver.Instigator == null) return;
            string className = _dependencyResolver.Instigator.Name;
            if (className == typeof(YAutoScalingRfEnvDepInfo).Name)
            {
               doAutoScale = true;
            }
        }

         // Both conditions must hold: a due auto scale with auto scaling off changes nothing.
         if (doAutoScale && m_YAutoScaling.Value)
         {
            m_YScaleDiv.Value = 10;
         }
      }
   }
}
