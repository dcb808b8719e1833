/*
 * Holds a two-level lookup from distribution, then spec style, to a scaling factor, built once in
 * the static constructor. Rayleigh and Uniform each get an inner table with six spec-style
 * entries. The Fixed distribution has no entry and is answered directly with 1.0 before any
 * lookup. Some Uniform factors are computed from square roots rather than written as literals.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Interfaces;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public static class NFUncertCalcSpecStyleFactorTable
    {
        /// <summary>
        /// Not marked readonly, but assigned only in the static constructor shown here.
        /// </summary>
        private static Dictionary<NoiseFigureEnums.UncertCalcDistribution,
            Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double>> _table;

        static NFUncertCalcSpecStyleFactorTable()
        {
            _table = new Dictionary<NoiseFigureEnums.UncertCalcDistribution,
                Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double>>();

            Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double> twoStatesRThreeStatesHTable = new Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double>();
            // Fixed maps to 1 in both inner tables. NinetyFivePercent is also 1 for Rayleigh, and
            // Maximum is 1 for Uniform.
            twoStatesRThreeStatesHTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Fixed, 1);
            twoStatesRThreeStatesHTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Mean, 1.953);
            twoStatesRThreeStatesHTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Median, 2.079);
            twoStatesRThreeStatesHTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.EightyPercent, 1.269);
            twoStatesRThreeStatesHTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent, 1);
            twoStatesRThreeStatesHTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Maximum, 0.712);

            _table.Add(NoiseFigureEnums.UncertCalcDistribution.Rayleigh, twoStatesRThreeStatesHTable);

            Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double> twoStatesUnifThreeStatesJTable = new Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double>();
            twoStatesUnifThreeStatesJTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Fixed, 1);
            twoStatesUnifThreeStatesJTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Mean, 1.5);
            // These expressions evaluate to about 1.414 (2/√2), 1.118 (5/(2√5)) and 1.026
            // (√(20/19)).
            twoStatesUnifThreeStatesJTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Median, 2.0 / Math.Sqrt(2));
            twoStatesUnifThreeStatesJTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.EightyPercent, 5.0 / (2 * Math.Sqrt(5)));
            twoStatesUnifThreeStatesJTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent, Math.Sqrt(20.0 / 19));
            twoStatesUnifThreeStatesJTable.Add(NoiseFigureEnums.UncertCalcSpecStyle.Maximum, 1.0);

            _table.Add(NoiseFigureEnums.UncertCalcDistribution.Uniform, twoStatesUnifThreeStatesJTable);
        }

        /// <summary>
        /// The distribution is looked up first, then the style. A distribution other than Fixed,
        /// Rayleigh or Uniform, or a style missing from the inner table, throws
        /// KeyNotFoundException. For example, Uniform with Mean returns 1.5, and Fixed with any
        /// style returns 1.0.
        /// </summary>
        public static double GetSpecStyleFactor(NoiseFigureEnums.UncertCalcSpecStyle specStyle, NoiseFigureEnums.UncertCalcDistribution dist)
        {
            if (dist == NoiseFigureEnums.UncertCalcDistribution.Fixed)
            {
                return 1.0;
            }
            Dictionary<NoiseFigureEnums.UncertCalcSpecStyle, double> styleTable = _table[dist];
            return styleTable[specStyle];
        }
    }
}
