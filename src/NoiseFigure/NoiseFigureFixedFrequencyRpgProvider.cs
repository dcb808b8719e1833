/*
 * Turns knob ticks into a new fixed-frequency value and uses only the sign of the tick count.
 * Below a magnitude of 1000 it moves by 1. Above that it moves by a ten-thousandth of the next
 * power of 1000, or by a tenth when the value sits exactly on such a power.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	class NoiseFigureFixedFrequencyRpgProvider : INumericStepProvider, INumericStepProvider<double>
	{
		public NoiseFigureFixedFrequencyRpgProvider(): base()
		{
		}

		public double GetNextValue(double curVal, int numTicks)
		{
			if (Math.Abs(curVal) < 1000)
			{
				if (numTicks < 0)
				{
					return curVal - 1;
				}
				else
				{
					return curVal + 1;
				}
			}

			// For example, 5000 steps by 1e6/10000 = 100, and exactly 1e6 steps by 1e5.
			for (long next = 1000; next < long.MaxValue; next *= 1000)
			{
				if (Math.Abs(curVal) == next)
				{
					if (numTicks < 0)
					{
						return curVal - (next / 10);
					}
					else
					{
						return curVal + (next / 10);
					}
				}
				if (Math.Abs(curVal) < next)
				{
					if (numTicks < 0)
					{
						return curVal - (next / 10000);
					}
					else
					{
						return curVal + (next / 10000);
					}
				}
			}

			return curVal + 1;
		}
	}
}
