/*
 * Passes the y autoscaling switch, the scale-per-division parameter and that parameter's default
 * value to the base, with YAutoScalingRfEnvDepInfo as the type.
 */
using Keysight.SA.Data;
using Agilent.TMFramework;
using Common.DR;


namespace BriroDor.Measurements.PowerStep
{
	public class YScaleDivRfEnvDepInfo : SetDoubleDefaultDepInfo
	{
		public YScaleDivRfEnvDepInfo
			(IBooleanParameter	  yAutoScaling,
			 IDoubleParameter     yScaleDiv
			)
		: base
			(yAutoScaling,
			 yScaleDiv,
			((IDoubleParameter)yScaleDiv).DefaultValue,
			typeof(YAutoScalingRfEnvDepInfo)
			)
		{ }


	}
}
