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
			// currentValue must be positive. The next value is the first decade fraction above the
			// ratio to the decade start: 100 gives 150, 150 gives 220, and 570 gives 680.
			double lowerDecadeBoundary = System.Math.Floor(System.Math.Log10(currentValue));
			double lowerDecade = System.Math.Pow(10, lowerDecadeBoundary);
			foreach (double fraction in decadeFractions)
				if (lowerDecade * fraction > currentValue * (1 + 1e-9))
					return lowerDecade * fraction;
			return 10 * lowerDecade;
		}
		static double[] decadeFractions = { 1, 1.5, 2.2, 3.3, 4.6, 6.8, 10 };
	}
}
