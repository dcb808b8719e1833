/*
 * Sets the X scale per division to one tenth of the used capture time while auto scaling is on. It
 * re-runs when auto scaling or the capture time changes.
 */
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class XScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        readonly IDoubleParameter m_xScaleDiv;
        readonly IBooleanParameter m_xAutoScaling;
        readonly ITimeParameter m_SweepTime;



        public XScaleDivRfEnvDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("LPS_XScalePerDiv_RfEnv"), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>("LPS_XScalePerDiv_RfEnv");
            m_xAutoScaling = data.SafeGet<IBooleanParameter>("LPS_XAutoScale_RfEnv");
            m_SweepTime = data.SafeGet<ITimeParameter>("LPS_Used_CaptureTime");

        }

        public override void Adjust()
        {
            if (m_xAutoScaling.Value)
            {
                double zone0 = 0;
                double zone2 = m_SweepTime.Value;

                // Ten divisions span from 0 to the capture time. Example: 20 ms gives 2 ms per
                // division. With auto scaling off, the value is left as the user set it.
                m_xScaleDiv.Value = (zone2 - zone0) / 10;
            }
        }

        private static Type[] m_superiors = new Type[] { typeof(XAutoScalingRfEnvDepInfo), typeof(UsedCaptureTimeDepInfo) };
    }
}
