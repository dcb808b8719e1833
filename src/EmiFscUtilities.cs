using BriroDor.Measurements.FrequencyScan;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary> Utility methods for EMI Pre-selector (FSC) mode</summary>
	public static class EmiFscUtilities
	{
		/// <summary>
		/// Get the next enabled range.
		/// </summary>
		/// <param name="curSelectedRange">The number of current selected range </param>
		/// <param name="rangeState">The boolean array parameters, which was deemed
		/// as enable state of range setting </param>
		/// <returns>next enabled range numbers</returns>
		public static int GetNextEnabledRange(int curSelectedRange, IBooleanParameterArray rangeState)
		{
			// The result is the start value plus the offset to the first enabled range, so it can
			// go past numberOfRanges - 1 after a wrap and is not reduced back into range here.
			int newSelectedRange = curSelectedRange;
			int addNumber = 0;
			// At most numberOfRanges entries are checked, so if every range is disabled the loop
			// ends and curSelectedRange comes back unchanged.
			for (int i = 0; i < RangeParameterStateFactory.numberOfRanges; i++)
			{
				// Wraps the probe index back to zero once it runs past the last range, so the
				// search goes round in a circle.
				if (curSelectedRange + addNumber > (RangeParameterStateFactory.numberOfRanges - 1))
				{
					addNumber -= RangeParameterStateFactory.numberOfRanges;
				}

				// The current range itself is checked first.
				if (rangeState[curSelectedRange + addNumber].Value)
				{
					// Adds one past the enabled index found, so when the current range is enabled
					// the result is curSelectedRange + 1.
					newSelectedRange += addNumber + 1;
					break;
				}
				else
				{
					addNumber++;
				}
			}

		    return newSelectedRange;
		}
	}
}
