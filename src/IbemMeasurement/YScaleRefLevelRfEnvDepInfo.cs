/*
 * Sets the Y reference level of the RF view from the detected peak power when Y auto scaling is on
 * and an auto scale is due, using the same due test as YScaleDivRfEnvDepInfo. The level is the
 * smallest multiple of 10 strictly above the power, plus one more step of 10. A power that is NaN
 * or beyond 500 in magnitude restores the parameter's default instead.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
   {
      static Type[] m_superiors = new Type[] { typeof(YScaleRefPosRfEnvDepInfo), typeof(YAutoScalingRfEnvDepInfo), typeof(DoYAutoScaleDepInfo) };

      private IDoubleParameter m_YScaleRefLevel;
      private IEnumParameter m_YScaleRefPos;
      private IRelativeAmplitudeParameter m_YScaleDiv;
      private IBooleanParameter m_YAutoScaling;
      private IDoubleParameter m_MaxCurPwr;
      private IBooleanParameter m_DoYAutoScale;

      public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IDoubleParameter>("ReferenceLevel_RF"), data, m_superiors)
      {
         m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("ReferenceLevel_RF");
         m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
         m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition_RF");
         m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
         m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
         // Peak power is read fresh in each Adjust that reaches the scaling step.
         m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

      }


      public override void Adjust()
      {
        base.Adjust();
         bool doAutoScale = false;

         if (m_DoYAutoScale.Value)
         {
            doAutoScale = true;
         }

         // The instigator matters only when DoYAutoScale_RF is false; a missing instigator then
         // returns before the power is read.
         if (!doAutoScale)
         {
            if (_dependencyResolver.Instigator == null) return;
            string className = _dependencyResolver.Instigator.Name;
            if (className == typeof(YAutoScalingRfEnvDepInfo).Name)
            {
               doAutoScale = true;
            }
         }

         if (doAutoScale && m_YAutoScaling.Value)
         {
            double yRefVal = 50;
            bool foundLevel = false;

            double thePower = m_MaxCurPwr.Value;

            //Take care of Max Hold with Pwr = 30000000000;
            if(double.IsNaN(thePower) || Math.Abs(thePower) > 5E2)
            {
               // A power of exactly 500 or -500 passes the check; -500 gives a level of -480.
               m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
               return;
            }
          
            // Starts at 50, raised in 10 dB steps while the power is at or above it, then walks down
            // in 10 dB steps until the power falls in [ref-10, ref). The bound
            // check above keeps the loop finite. Then one step is added for headroom. Example: -23
            // stops at ref -20 and gives -10.
            while (thePower >= yRefVal)
            {
                // Example: 57 raises the start from 50 to 60, the walk down finds 57 in [50, 60)
                // at once, and the result is 70. A power of exactly 50 also raises the start to 60
                // and gives 70.
                yRefVal = yRefVal + 10;
            }
            while (true)
            {
                double lowVal = yRefVal - 10;
                if (thePower < yRefVal && thePower >= lowVal)
                {
                    //We find it!
                    foundLevel = true;

                }
                else
                {
                        yRefVal = yRefVal - 10;
                }

                if (foundLevel == true)
                {
                    break;
                }
            }

            // The added step leaves the reference more than 10 and at most 20 above the power.
            yRefVal = yRefVal + 10;

            m_YScaleRefLevel.Value = yRefVal;
         }
      }
   }
}
