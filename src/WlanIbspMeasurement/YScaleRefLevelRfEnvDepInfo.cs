/*
 * Picks the RF reference level during an autoscale, using the same trigger as the
 * scale-per-division node: YAutoScale_RF must be on, and either DoYAutoScale_RF is set or the
 * autoscale node instigated the change. The level comes from DetectedPeakPowerLevelRFBurstRel. The
 * code finds the 10-wide band that holds the peak and places the reference one step above that
 * band's top.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Dsp;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_YScaleRefLevel;
        IEnumParameter m_YScaleRefPos;
        IRelativeAmplitudeParameter m_YScaleDiv;
        IBooleanParameter m_YAutoScaling;
        IDoubleParameter m_MaxCurPwr;
        IBooleanParameter m_DoYAutoScale;

        private static Type[] m_superiors = new Type[] {
            typeof(YScaleRefPosRfEnvDepInfo),
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo),
        };
		
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("ReferenceLevel_RF"),
                data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("ReferenceLevel_RF");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition_RF");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
            m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        public override void Adjust()
        {
            base.Adjust();

            bool bDoAutoscale = false;

            // As in the scale-per-division node, a pending request counts whatever the instigator.
            if (m_DoYAutoScale.Value)
            {
                bDoAutoscale = true;
            }
            else if (_dependencyResolver.Instigator != null)
            {
                string stInstigator = _dependencyResolver.Instigator.Name;
                if (stInstigator == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    bDoAutoscale = true;
                }
            }

            if (bDoAutoscale && m_YAutoScaling.Value)
            {
                double TestVal = 50;
                bool bPassed   = false;
                double maxPwr  = m_MaxCurPwr.Value;

                // Readings beyond ±500 skip the search and restore the parameter's default
                // reference level.
                if (Math.Abs(maxPwr) > 500)
                {
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                    return;
                }
                
                // Steps by 10 from 50 toward the peak until the 10-wide band [TestVal-10, TestVal)
                // holds the peak.
                do
                {
                    double minTest = TestVal - 10;
					
                    // The band includes its lower end, so a peak of exactly 40 lands in [40, 50).
                    if ((maxPwr < TestVal) &&
                        (maxPwr >= minTest))
                    {
                        bPassed = true;
                    }
                    else if (maxPwr >= TestVal)
                    {
                        TestVal += 10;
                    }
                    else
                    {
                        TestVal -= 10;
                    }
                } while (!bPassed);
				
                // give a bit of extra room
                TestVal += 10;

                // A peak of -23.4 walks 50, 40 and so on down to -20, where [-30, -20) holds it,
                // so the level becomes -10. A peak of 57 stops at 60 and gives 70.
                m_YScaleRefLevel.Value = TestVal;
            }
		}
	}
}
