using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Application.ResourceCatalog;
using available = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

using BriroDor.Measurements;


namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Provides the RPG implementation for the Span RBW ratio parameter,
    /// stepping through a fixed table of ratio values.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpanRbwRatioRpgProvider : INumericSequenceProvider<double>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SpanRbwRatioRpgProvider() : base()
        {
        }

        static readonly double[] spanRbwTable = { 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000 };
        /// <summary>
        /// Called by the Span Rbw ratio parameter, for the RPG provider 
        /// configuration. 
        /// </summary>
        /// <param name="curVal">current SpanRbwRatio value </param>
        /// <param name="numTicks">numTicks</param>
        /// <returns>next SpanRbwRatio value </returns>
        public double GetNextValue(double curVal, int numTicks)
        {
            // Finds the first entry that is not below curVal. For the default of 106 that is index
            // 6, the entry 200.
            int rpgValue = 0;

            //this loop is for adjusting the parameters to the closest value above the tabled values
            while (rpgValue <= spanRbwTable.Length && curVal > spanRbwTable[rpgValue])
            {
                rpgValue++;
            }

            // For 106, one tick up gives index 6 (200) and one tick down gives index 5 (100).
            rpgValue = rpgValue + numTicks;

            if (numTicks >= 0)
            {
                // Moving up subtracts one when the search already landed on the next larger
                // entry.
                if (curVal < spanRbwTable[rpgValue - numTicks])
                {
                    rpgValue = rpgValue - 1;
                }
                if (rpgValue >= spanRbwTable.Length)
                {
                    // The index is clamped to the ends of the table, so the result stays between 2
                    // and 10000, matching the parameter limits.
                    rpgValue = spanRbwTable.Length - 1;
                }
            }
            else
            {
                if (rpgValue < 0)
                {
                    rpgValue = 0;
                }
            }


            curVal = spanRbwTable[rpgValue];
            return curVal;
        }
    }
}
