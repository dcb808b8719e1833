/*
 * After the base adjust, turns Y auto scaling of the RF view off when the Y per-division or Y
 * reference level resolver instigated the change; other instigators, or none, leave it unchanged.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(YScaleDivRfEnvDepInfo), typeof(YScaleRefLevelRfEnvDepInfo) };

      private IBooleanParameter m_YAutoScaleRfEnv;

      public YAutoScalingRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameter>("YAutoScale_RF"), data, m_superiors)
      {
         m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
      }

      public override void Adjust()
      {
         base.Adjust();
         if (_dependencyResolver.Instigator == null) return;
         string className = _dependencyResolver.Instigator.Name;
         // Matched by simple type name, as in the X auto scaling resolver.
         if (className == typeof(YScaleDivRfEnvDepInfo).Name || className == typeof(YScaleRefLevelRfEnvDepInfo).Name)
         {
            m_YAutoScaleRfEnv.Value = false;
         }
      }
   }
}
