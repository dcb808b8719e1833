/*
 * Steps a scale-per-division value in tenths below 1.0 and in whole units from 1.0 up, carrying
 * leftover steps across 1.0.
 */
using System;
using System.Linq;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    [System.ComponentModel.DesignerCategory("")]
    public class ScalePerDivisionRpgProvider : INumericStepProvider<double>
    {
        #region INumericStepProvider<double> Members

        public double GetNextValue(double curVal, int stepCount)
        {          
            if (stepCount > 0)
            {                
                if (curVal < 1.0)
                {

                    // Rounded count of 0.1 steps left before 1.0; 0.7 gives 3, so two steps give
                    // 0.9.
                    if (Math.Round(10 * (1.0 - curVal)) >= stepCount)
                    {
                        // Since curScale is <1.0 increments are handed in .1 increments
                        return curVal + 0.1 * stepCount;
                    }
                    else
                    {
                        // 0.7 with five steps spends three reaching 1.0, then two whole units,
                        // returning 3.
                        return (stepCount + 1) - (Math.Round(10 * (1.0 - curVal)));
                    }
                }

                else
                    return (Math.Floor(curVal) + stepCount);
            }
            else
            {
                if (curVal > 1.0)
                {
                    // Ceiling makes 2.5 down one give 2; past 1.0 each step counts 0.1, so 2 down
                    // three gives 0.8.
                    if (Math.Ceiling(curVal) + stepCount > 0.0)                    
                        return ( Math.Ceiling(curVal) + stepCount);
                    else
                        // this case value will range from .1-.9, so use 0.1 increments
                        return (1.0 + 0.1*(Math.Ceiling(curVal) + stepCount - 1.0));   
                }
                else
                    // Since curScale is <1.0 increments are handed in .1 increments
                    return curVal + 0.1 * stepCount;
            }
        }

        #endregion
    }
}
