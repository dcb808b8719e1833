/*
 * Switches Y autoscale off for the RF display when scale per division or reference level changes.
 * Adjust checks whether the resolver's instigator is one of those two nodes and, if it is, clears
 * YAutoScale_RF.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_YAutoScaleRfEnv;
        private static Type[] m_superiors = new Type[]
        {
            typeof(YScaleDivRfEnvDepInfo),
		    typeof(YScaleRefLevelRfEnvDepInfo),
        };

        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("YAutoScale_RF"),
                    data, m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (_dependencyResolver.Instigator != null)
            {
                string stInstigator = _dependencyResolver.Instigator.Name;
                // Compares the instigator's Name with the names of the two types; any other
                // instigator, or none, leaves autoscale as it is.
                if ((stInstigator == typeof(YScaleDivRfEnvDepInfo).Name) ||
                    (stInstigator == typeof(YScaleRefLevelRfEnvDepInfo).Name))
                {
                    m_YAutoScaleRfEnv.Value = false;
                }
            }
        }
    }
}
