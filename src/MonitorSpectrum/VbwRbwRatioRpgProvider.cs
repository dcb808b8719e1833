using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Application.ResourceCatalog;
using available = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Provides the RPG implementation for the VBW RBW ratio parameter,
    /// stepping through a fixed table of ratio values.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class VbwRbwRatioRpgProvider : INumericSequenceProvider<double>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VbwRbwRatioRpgProvider() : base()
        {
        }

        static readonly double[] vbwRbwTable = 
            {   1.0E-6, 3.0E-6, 1.0E-5, 3.0E-5, 0.0001, 0.0003,
                0.001, 0.003, 0.01, 0.03, 0.1, 0.3,
                1.0, 3.0, 10.0, 30.0, 100.0, 300.0,
                1000.0,3000.0, 10000.0, 30000.0, 
                100000.0, 300000.0, 1000000.0, 
                3000000.0, 1.0E7, 3.0E7, 1.0E8
            };
               
        /// <summary>
        /// Called by the VBW RBW ratio parameter, for the RPG provider 
        /// configuration. 
        /// </summary>
        /// <param name="currentValue">current VbwRbwRatio value </param>
        /// <param name="numTicks">numTicks</param>
        /// <returns>next VbwRbwRatio value </returns>
        public double GetNextValue(double currentValue, int numTicks)
        {
            // Finds the first table entry that is not below currentValue. For 1.5 that is index
            // 13, the entry 3.0.
            int rpgValue = 0;

            //this loop is for adjusting the parameters to the closest value above the tabled values
            while (rpgValue < vbwRbwTable.Length && currentValue > vbwRbwTable[rpgValue])
            {
                rpgValue++;
            }

            // The result is then offset by the tick count. For 1.5, one tick up gives index 13
            // (3.0) and one tick down gives index 12 (1.0).
            rpgValue = rpgValue + numTicks;

            if (numTicks >= 0)
            {
                // Moving up from a value between entries subtracts one because the search already
                // landed on the next larger entry.
                if (rpgValue - numTicks == vbwRbwTable.Length || currentValue < vbwRbwTable[rpgValue - numTicks])
                    rpgValue = rpgValue - 1;
                if (rpgValue >= vbwRbwTable.Length)
                {
                    // The index is clamped to the ends of the table, so the result stays between
                    // 1e-6 and 1e8.
                    rpgValue = vbwRbwTable.Length - 1;
                }
            }
            else
            {
                if (rpgValue < 0)
                {
                    rpgValue = 0;
                }
            }

            // The result is always a table value, so a value between entries snaps onto the table.
            currentValue = vbwRbwTable[rpgValue];
            return currentValue;
        }
    }
}
