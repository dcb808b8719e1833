/*
 * Sets X auto scaling of the RF envelope view from whichever resolver started the change: the X
 * reference level or per-division resolver turns it off, AcquisitionTimeDepInfo turns it on, and
 * any other instigator, or none, leaves it unchanged.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(XScaleDivRfEnvDepInfo), typeof(XScaleRefLevelRfEnvDepInfo) ,typeof(DisplayTimeDepInfo)};

      private IBooleanParameter m_XAutoScaleRfEnv;
      private ITimeParameter m_ActualAcqTime;

      public XAutoScalingRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv"), data, m_superiors)
      {
         m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
         m_ActualAcqTime = (ITimeParameter)_data["DisplayTime"];
      }

      public override void Adjust()
      {
         base.Adjust();

         if (_dependencyResolver.Instigator == null) return;
         string className = _dependencyResolver.Instigator.Name;

         // Instigators are matched by simple type name, so a class of the same name in another
         // namespace also matches.
         if (className == typeof(XScaleRefLevelRfEnvDepInfo).Name || className == typeof(XScaleDivRfEnvDepInfo).Name)
         {
            m_XAutoScaleRfEnv.Value = false;
         }

         if (className == typeof(AcquisitionTimeDepInfo).Name)
         {
            m_XAutoScaleRfEnv.Value = true;
         }
      }
   }
}
