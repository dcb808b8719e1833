/*
 * Maps an uncertainty distribution to a multiplier through a table built once in the static
 * constructor. A spec style of Fixed skips the table entirely and returns 1.0, whatever the
 * distribution.
 */
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Interfaces;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public static class NFUncertCalcDistFactorTable
    {
        private static readonly Dictionary<NoiseFigureEnums.UncertCalcDistribution, double> _table;

        static NFUncertCalcDistFactorTable()
        {
            _table = new Dictionary<NoiseFigureEnums.UncertCalcDistribution, double>();
            _table.Add(NoiseFigureEnums.UncertCalcDistribution.Fixed, 1.0);
            _table.Add(NoiseFigureEnums.UncertCalcDistribution.Rayleigh, 0.5778);
            _table.Add(NoiseFigureEnums.UncertCalcDistribution.Uniform, 0.7071);
        }

        public static double GetDistributionFactor(NoiseFigureEnums.UncertCalcSpecStyle specStyle, NoiseFigureEnums.UncertCalcDistribution dist)
        {
            if (specStyle == NoiseFigureEnums.UncertCalcSpecStyle.Fixed)
            {
                return 1.0;
            }
            else
            {
                // Only Fixed, Rayleigh and Uniform are keys, so any other distribution value
                // throws KeyNotFoundException from the indexer.
                return _table[dist];
            }
        }
    }
}
