using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
	/// <summary>
	/// compute the six point per decade steps for the whole frequency span
	/// attention the total number of points will be numPts=6.0*Math.Log10( stopFreq / startFreq ) + 1
	/// </summary>
	public class SixPPDStepProvider : IStepProvider
	{
		/// <summary>
		/// provide the next step value based on the current value
		/// </summary>
		public double NextStepValue(double currentValue)
		{
			// currentValue must be positive. The ratio to the decade start is rounded: 100 takes
			// case 1 and gives 220, 270 gives 320, and 570 (ratio 6) jumps to 1000.
			double lowerDecadeBoundary = System.Math.Floor(System.Math.Log10(currentValue));
			double lowerDecade = System.Math.Pow(10, lowerDecadeBoundary);
			switch ((int)(currentValue / lowerDecade + .5))
			{
				case 1:
					return lowerDecade * decadeFractions[2];
				case 2:
				case 3:
				case 4:
				case 5:
					return currentValue + 1 * (lowerDecade / 2);
				default:
					return 10 * lowerDecade;
			}
		}
		static double[] decadeFractions = { 1, 1.5, 2.2, 3.3, 4.6, 6.8, 10 };
	}
}
