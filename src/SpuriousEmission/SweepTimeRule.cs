/*
 * Quantizes sweep times to multiples of (points - 1) / 15e6 seconds, with at least one point
 * interval.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Globalization;

    public class SweepTimeRule
    {
        #region public methods/properties

        /// <summary>
        /// calculates the quantized sweeptime given a pts, and upper Max
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static double CalcQuantizedSweepTime(double candidate, int pts, double max)
        {
            double val = 0.0;
            var stqm = GetSTQM(pts);

            var divd = candidate / stqm;
            int div = (int)divd;
            double rem = divd - div;
            // sm is a tolerance that grows with the multiple count; a remainder under it counts as
            // already on the grid, so the candidate is kept.
            double sm = div / (10000000.0);

            if (rem < sm) 
            {
                val = candidate;
            }
            else
            {
                // Example: 16 points give an STQM of 1e-6; 2.5e-6 has remainder 0.5, so it rounds
                // up to 3e-6, or back to 2e-6 if 3e-6 exceeds max. A candidate of 0 has div and sm
                // 0, so it becomes one STQM.
                long quot = (long)(candidate / stqm);
                quot++;
                val = quot * stqm;
                if (val > max)
                {
                    quot--;
                    val = quot * stqm;
                }
            }

            // round to 12 decimals
            string rounded = val.ToString("F12", CultureInfo.InvariantCulture);
            val = double.Parse(rounded, CultureInfo.InvariantCulture);

            return val;
        }

        public static double GetSTQM(int pts)
        {
            return Math.Max(1, pts - 1) / 15e6;
        }

        #endregion
    }
}
