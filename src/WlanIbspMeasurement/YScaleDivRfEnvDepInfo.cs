/*
 * Resets the RF scale per division to 10 during an autoscale. The reset happens only while
 * YAutoScale_RF is on, and only when the DoYAutoScale_RF request is set or the autoscale node
 * itself instigated this adjustment.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Dsp;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        IRelativeAmplitudeParameter m_YScaleDiv;
        IBooleanParameter m_YAutoScaling;
        IBooleanParameter m_DoYAutoScale;

        private static Type[] m_superiors = new Type[] {
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo),
        };

        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF"),
                data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
        }

        public override void Adjust()
        {
            base.Adjust();

            bool bDoAutoscale = false;

            // A pending DoYAutoScale_RF request counts whatever instigated the change.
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
            // For example, DoYAutoScale_RF true with YAutoScale_RF false leaves the scale
            // unchanged; both true sets it to 10.
            if (bDoAutoscale && m_YAutoScaling.Value)
            {
                m_YScaleDiv.Value = 10;
            }
		}
	}
}
