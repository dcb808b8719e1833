/*
 * Doubles or halves the code length once per step, returning currentValue times 2^stepCount with
 * no bounds, so 16 with -2 steps gives 4.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Data;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using BriroDor.Data;
using System;

namespace BriroDor.Measurements
{
    public class WalshCodeLengthStepProvider : INumericSequenceProvider
    {
        public WalshCodeLengthStepProvider() { }

        public double GetNextValue(double currentValue, int stepCount)
        {
            return currentValue * Math.Pow(2.0, stepCount);
        }
    }
}
