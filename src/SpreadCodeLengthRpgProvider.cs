/*
 * Moves a spread code length along the fixed table 1, 2, 4, 8, 16 by numTicks positions, clamping
 * at both ends.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Data;

namespace BriroDor.Measurements
{
    public class SpreadCodeLengthRpgProvider : INumericSequenceProvider
    {
        static readonly double[] rbwTable = { 1, 2, 4, 8, 16 };

        public SpreadCodeLengthRpgProvider() { }

        public double GetNextValue(double currentValue, int numTicks)
        {
            int i = 0;
            // currentValue must equal one of the table entries exactly for this search to stop.
            for (; currentValue != rbwTable[i]; i++) { }
            int delta = i + numTicks;

            if (numTicks >= 0)
            {
                // Example: 4 is at index 2, and +5 gives 7, which is clamped to index 4 and
                // returns 16.
                if (delta >= rbwTable.Length)
                {
                    delta = rbwTable.Length - 1;
                }
            }
            else
            {
                if (delta < 0)
                {
                    delta = 0;
                }
            }
            return rbwTable[delta];
        }
    }
}
