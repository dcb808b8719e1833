using Keysight.SA.Data;
using Agilent.TMFramework;
using Common.DR;

namespace BriroDor.Measurements.PowerStep
{
	/// <summary>
	/// With X auto scaling on, spreads the capture time over ten divisions starting at zero.
	/// </summary>
	public class CaptureTimeDepInfo : DataObjDepInfo
	{
		public CaptureTimeDepInfo(BriroDor.InstInterfaces.IDataDictionary dictionary, 
			string xScalePerDivParamKey,
			string xAutoScalingParamKey,
			string captureTimeParamKey,
            string DepInfoName )
			: base((IDoubleParameter)dictionary[captureTimeParamKey], null, DepInfoName)
		{
			m_xScaleDiv = (IDoubleParameter)dictionary[xScalePerDivParamKey];
			m_xAutoScaling = (IBooleanParameter)dictionary[xAutoScalingParamKey];
			m_captureTime = (IDoubleParameter)dictionary[captureTimeParamKey];
		}

		/// <summary>
		/// Called when this dependency is handled for the first time in a transaction. When in a nested paramter set
		/// this method is still called, only once per transaction.
		/// if xautoscale is true then adjust graph's x label setting based on capture time
		/// </summary>
		public override void FirstChange()
		{
            if (m_xAutoScaling.Value)
            {
                double xMin = 0.0;
                double xMax = m_captureTime.Value;
                // Ten divisions from 0 to the capture time. For example, 5 ms gives 0.5 ms per
                // division. A zero capture time gives a zero scale.
                m_xScaleDiv.Value = (xMax - xMin) / 10.0;
            }
		}

		// declare field variables
		private readonly IDoubleParameter m_xScaleDiv;
		private readonly IBooleanParameter m_xAutoScaling;
		private readonly IDoubleParameter m_captureTime;
	}
}
