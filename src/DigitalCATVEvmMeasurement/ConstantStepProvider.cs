using Keysight.Ccl.Api.UI;
using System;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
	/// <summary>
	/// provides steps of a constant size
	/// </summary>
	public class ConstantStepProvider : IStepProvider
	{
		public ConstantStepProvider(double constantStep)
		{
			m_ConstantStep = constantStep;
		}
		/// <summary>
		/// provides the next step value based on the current value
		/// </summary>
		public double NextStepValue(double currentValue)
		{
			// Snaps to the nearest multiple of the step, with halves rounding up: for step 10, 14
			// gives 10 and 15 gives 20. The step must be non-zero.
			return System.Math.Floor(currentValue / m_ConstantStep+ .5 ) * m_ConstantStep;
		}

		/// <summary>
		/// constant step - step span value
		/// </summary>
		public double m_ConstantStep;

	}
}
