/*
 * Steps an offset resolution bandwidth through a table from the platform database, moving one
 * table entry per knob tick. The table is chosen from the offset filter type and bandwidth
 * parameters on each call, so a filter change takes effect at the next step.
 */
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace BriroDor.Measurements.Acpr
{
    public class OffsetRbwRpgProvider : INumericStepProvider<double>, INumericStepProvider, INumericSequenceProvider<double>, INumericSequenceProvider
    {
        private readonly Hashtable _platformDatabase;
        private readonly IEnumParameter _offsetFilterType;
        private readonly IEnumParameter _offsetFilterBw;

        public OffsetRbwRpgProvider(
            IEnumParameter offsetFilterType,
            IEnumParameter offsetFilterBw,
            Hashtable platformDb)
        {
            this._offsetFilterType = offsetFilterType;
            this._offsetFilterBw = offsetFilterBw;
            _platformDatabase = platformDb;
        }

        public double GetNextValue(double currentValue, int numTicks)
        {
            // If any dependency is missing, the value is returned unchanged rather than stepped.
            if (this._platformDatabase == null || this._offsetFilterType == null || this._offsetFilterBw == null)
                return currentValue;
            // This default table is replaced by the six-dB table only for a Fourier filter with -6
            // dB bandwidth, and by the flattop table for a Flattop filter. The chosen key must map
            // to a non-empty double array.
            double[] numArray = (double[])this._platformDatabase["RbwSetTenPercent"];
            if ((FilterType)this._offsetFilterType.Value == FilterType.FourierBandwidth && (FilterBW)this._offsetFilterBw.Value == FilterBW.Minus6dB)
                numArray = (double[])this._platformDatabase["RbwSixdBTable"];
            else if ((FilterType)this._offsetFilterType.Value == FilterType.Flattop)
                numArray = (double[])this._platformDatabase["RbwFlattopTable"];
            int index;
            // The current value is matched to a table entry within 1e-6. With no match, the
            // nearest table entry is used.
            for (index = 0; index < numArray.Length && Math.Abs(currentValue - numArray[index]) > 1E-06; ++index)
            {
            }
            if (index == numArray.Length)
            {
                index = 0;
                // Ties keep the earlier entry because the comparison is strict.
                for (int i = 1; i < numArray.Length; ++i)
                {
                    if (Math.Abs(currentValue - numArray[i]) < Math.Abs(currentValue - numArray[index]))
                        index = i;
                }
            }
            // The result is clamped to the table ends. With a table {1, 2, 3}, current 2.5 is
            // nearest index 1 (the tie with 3 keeps 1). Then +5 ticks gives 6, which is clamped to
            // index 2 and returns 3.
            int num = index + numTicks;
            if (numTicks >= 0)
            {
                if (num >= numArray.Length)
                    num = numArray.Length - 1;
            }
            else if (num < 0)
                num = 0;
            return numArray[num];
        }
    }
}
