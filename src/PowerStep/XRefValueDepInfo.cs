/*
 * While x autoscaling is on, derives the x reference value from the capture time and the integer
 * value of the reference-position enum. The result is half the capture time multiplied by that
 * integer, starting from 0. With autoscaling off, Adjust leaves the value unchanged.
 */
using Keysight.SA.Data;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Agilent.TMFramework;
using BriroDor.MAC;


namespace BriroDor.Measurements.PowerStep
{
	public class XRefValueDepInfo : DataObjDepInfo
	{
        public XRefValueDepInfo(
			BriroDor.InstInterfaces.IDataDictionary dictionary,
            string xRefValueParamKey,
            string xRefPosParamKey,
            string xAutoScalingParamKey,
            string captureTimeParamKey,
            string[] parentNames,
            string DepInfoName)
			: base((IDoubleParameter)dictionary[xRefValueParamKey], parentNames, DepInfoName)
		{
			m_xRefValue = (IDoubleParameter)dictionary[xRefValueParamKey];
			m_xRefPos = (IEnumParameter)dictionary[xRefPosParamKey];
			m_xAutoScaling = (IBooleanParameter)dictionary[xAutoScalingParamKey];
			m_captureTime = (IDoubleParameter)dictionary[captureTimeParamKey];


		}

        public override void Adjust()
        {
            if(m_xAutoScaling.Value)
            {
                double xMin = 0.0;
                double xMax = m_captureTime.Value;
                int tempPos = (int)m_xRefPos.Value;
                // The result is (capture / 2) × position integer. For example, a 10 ms capture
                // gives 0 for position 0, 5 ms for 1 and 10 ms for 2.
                m_xRefValue.Value = xMin + ((xMax / 2.0) * tempPos);
            }
        }

		private readonly IDoubleParameter m_xRefValue;
		private readonly IEnumParameter m_xRefPos;
		private readonly IBooleanParameter m_xAutoScaling;
		private readonly IDoubleParameter m_captureTime;
		
	}
}
