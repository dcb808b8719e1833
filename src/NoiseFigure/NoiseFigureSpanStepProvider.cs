/*
 * Moves a span one entry along the CommonPPDSequence.threePPD sequence at resolution 1.0 and never
 * returns less than 10.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	public class NoiseFigureSpanStepProvider : INumericStepProvider, INumericStepProvider<double>, INumericSequenceProvider, INumericSequenceProvider<double>
	{
		private static readonly double resolution = 1.0;

		public NoiseFigureSpanStepProvider()
		{
		}

		public double GetNextValue(double curVal, int stepCount)
		{
			// Only the sign of stepCount matters, and a count of zero steps up.
			StepDirection theDirection = (stepCount >= 0) ? StepDirection.Up : StepDirection.Down;

			double val = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, theDirection);
			if (val < 10) val = 10;
			return val;
		}
	}
}
