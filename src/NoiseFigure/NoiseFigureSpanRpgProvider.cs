/*
 * Changes a span by 0.5% of its current value per knob tick and never returns less than 10; for
 * example, 1e6 with 2 ticks gives 1.01e6.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	public class NoiseFigureSpanRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
		public NoiseFigureSpanRpgProvider()
		{
		}

		public double GetNextValue(double curVal, int numTicks)
		{
			double delta = curVal / 200.0;
			double val = curVal + numTicks * delta;
			if (val < 10) val = 10;
			return val;
		}
	}
}
