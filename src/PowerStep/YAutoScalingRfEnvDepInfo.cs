using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;
using Common.DR;

namespace BriroDor.Measurements.PowerStep
{
	/// <summary>
	/// Y auto scaling rule for the envelope view; it is re-run when the scale or reference rules
	/// change.
	/// </summary>
	public class YAutoScalingRfEnvDepInfo : AutoSwitchDepInfo
	{
		public YAutoScalingRfEnvDepInfo
			(IDoubleParameter	   yRefValue,
			 IDoubleParameter	   yScaleDiv,
			 IEnumParameter		   yRefPos,
			 IBooleanParameter	   yAutoScaling,
			 IDoubleParameter       yMax
			)

			: base
			(
			 yAutoScaling,
			  //WasChanged events for these classes will cause autoscale logic here to run
			 new Type[] {typeof(YScaleDivRfEnvDepInfo), typeof(YRefValueRfEnvDepInfo)}
			)
		{
			m_yRefValue = yRefValue;
			m_yScaleDiv = yScaleDiv;
			m_yRefPos = yRefPos;
			m_yAutoScaling = yAutoScaling;
			m_yMax = yMax;
		}

		/// <summary>
		/// Called when this dependency is handled for the first time in a transaction. When in a nested paramter set
		/// this method is still called, only once per transaction.
		/// if yautoscale is true then adjust graph's y label setting based on max of output trace
		/// </summary>
		public override void FirstChange()
		{
			// The reference is set two default divisions above the trace maximum, then floored to
			// a multiple of the default scale. For example, a maximum of -7.3 with a scale of 10
			// gives 12.7, which floors to 10.
			if (m_yAutoScaling.Value)
			{
				//for integer scale
                double refValue = m_yMax.Value + 2 * m_yScaleDiv.DefaultValue;
                // to calculate ref value's multiple of scale value

                refValue = Math.Floor(refValue / m_yScaleDiv.DefaultValue) * m_yScaleDiv.DefaultValue;
                 
                m_yRefValue.Value = refValue;

				// The scale is always reset to its default so it matches the multiple used for the
				// reference.
				m_yScaleDiv.Value = m_yScaleDiv.DefaultValue;

			}
		}

		// declare field variables
		private readonly IDoubleParameter	m_yRefValue;
		private readonly IDoubleParameter	m_yScaleDiv;
		private readonly IEnumParameter	    m_yRefPos;
		private readonly IBooleanParameter	m_yAutoScaling;
		private readonly IDoubleParameter   m_yMax;
	}
}
