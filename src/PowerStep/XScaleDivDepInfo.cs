using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.TMFramework;
using Common.DR;


namespace BriroDor.Measurements.PowerStep
{
	/// <summary>
	/// Refits the X scale in Adjust, so a scale the user types is overwritten while auto scaling is
	/// on.
	/// </summary>
	public class XScaleDivDepInfo : DataObjDepInfo
	{
		public XScaleDivDepInfo(BriroDor.InstInterfaces.IDataDictionary dictionary, 
						    string xScalePerDivParamKey,
							string xAutoScalingParamKey,
						    string captureTimeParamKey,
						    string[] parentNames,
                            string DepInfoName)
			: base((IDoubleParameter) dictionary[xScalePerDivParamKey], parentNames, DepInfoName)
		{
			m_xScaleDiv = (IDoubleParameter)dictionary[xScalePerDivParamKey];
			m_xAutoScaling = (IBooleanParameter)dictionary[xAutoScalingParamKey];
			m_captureTime = (IDoubleParameter)dictionary[captureTimeParamKey];
		}

		/// <summary>
		/// Adjust() is called BOTH
		///        before FirstChange is called, AND
		///        after all calls to FistChange are made on the participants
		///        So if you have written a method that isn't interprettartion specific this becomes
		///        the significant difference between Adjust() and FirstChange()
		/// if xautoscale is true then adjust graph's x label setting based on capture time
		/// </summary>
		public override void Adjust()
		{
			if (m_xAutoScaling.Value)
			{
                double xMin = 0.0;
				double xMax = m_captureTime.Value;
				// Same rule as the capture time rule: capture time / 10 per division.
				m_xScaleDiv.Value = (xMax - xMin) / 10.0; 
			}
		}

		// declare field variables
		private readonly IDoubleParameter m_xScaleDiv;
		private readonly IBooleanParameter m_xAutoScaling;
		private readonly IDoubleParameter m_captureTime;
	}
}
