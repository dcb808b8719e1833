using Common.DR;
using Keysight.SA.Data;
using Agilent.TMFramework;


namespace BriroDor.Measurements.PowerStep
{
	/// <summary>
	/// Turning X auto scaling on or off, or a change in a parent, resets the X reference and refits
	/// the scale to the capture time.
	/// </summary>
	public class XAutoScalingDepInfo : AutoSwitchDepInfo
	{
		public XAutoScalingDepInfo(
			BriroDor.InstInterfaces.IDataDictionary dictionary,
			string xRefValueParamKey,
			string xScalePerDivParamKey,
			string xAutoScalingParamKey,
			string captureTimeParamKey,
			string[] parentNames,
            string DepInfoName)
			: 
			base((IBooleanParameter)dictionary[xAutoScalingParamKey], parentNames, DepInfoName)
		{
			m_xRefValue = (IDoubleParameter)dictionary[xRefValueParamKey];
			m_xScaleDiv = (IDoubleParameter)dictionary[xScalePerDivParamKey];
			m_captureTime = (IDoubleParameter)dictionary[captureTimeParamKey];
		}

		/// <summary>
		/// Called when this dependency is handled for the first time in a transaction. When in a nested paramter set
		/// this method is still called, only once per transaction.
		/// Resets the x reference value and sets the x scale based on capture time
		/// </summary>
		public override void FirstChange()
		{
            double xMin = 0.0;
			double xMax = m_captureTime.Value;

                // The reference goes back to its default whatever the switch value is, so it is
                // never taken from the capture time here.
                m_xRefValue.Value = m_xRefValue.DefaultValue;

			//make sure that the graph is divided evenly over the capture time
            m_xScaleDiv.Value = (xMax - xMin) / 10.0;
		}

		// declare field variables
		private readonly IDoubleParameter m_xRefValue;
		private readonly IDoubleParameter m_xScaleDiv;
		private readonly IDoubleParameter m_captureTime;
	}
}
