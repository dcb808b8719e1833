/*
 * Computes an automatic Y-axis reference value and scale per division from a set of traces. The
 * public method finds the overall maximum and minimum across every trace, takes the reference
 * level offset (zero when absent), and passes these to the private calculation. That calculation
 * rounds the top of the graph up in steps of 10, then lowers the top and widens the divisions
 * until ten divisions reach the minimum. It then decides whether the reference value must move,
 * writes the new scale and reference into the supplied parameters, and returns whether either
 * changed.
 */
using Keysight.SA.Data;
using System;
using System.Collections.Generic;

namespace BriroDor.Measurements.ChannelPower
{
    public class YAutoScalingUtilities
    {
        public static bool CalculateRefValAndScaleDiv(IDoubleParameter currentRefVal, IDoubleParameter newRefVal,
                IDoubleParameter currentScaleDiv, IDoubleParameter newScaleDiv,
                IDoubleParameter refLevelOffset, List<SAListValue<float>> traceList, int refPosition, bool isFirstAutoScaling)
        {
            // get max and min value from all traces
            double yMax = Double.MinValue;
            double yMin = Double.MaxValue;
            foreach (var trace in traceList)
            {
                double maxVal;
                double minVal;

                FindMinMaxValue(trace, out maxVal, out minVal);

                yMax = Math.Max(yMax, maxVal);
                yMin = Math.Min(yMin, minVal);
            }

            double offset = 0.0;
            if (refLevelOffset != null)
                offset = refLevelOffset.Value;

            return CalculateRefValAndScaleDiv(currentRefVal, currentScaleDiv, yMax, yMin, refPosition, offset, newScaleDiv, newRefVal, isFirstAutoScaling);
        }

        private static bool CalculateRefValAndScaleDiv(IDoubleParameter currentRefVal, IDoubleParameter currentScaleDiv,
            double yMax, double yMin, int refPosition, double refLevelOffset, IDoubleParameter newScaleDiv, IDoubleParameter newRefVal, bool isFirstAutoScaling)
        {
            // This is the lowest allowed top of the graph, -30 shifted by the offset; an offset of
            // 10 makes it -20.
            double KReferenceLevelLowLimit = -30.0 + refLevelOffset;
            const int KNumOfDivisionInGraph = 10;

            Boolean isChanged = false;
            double ExistingValue = currentRefVal.Value;


            double UpperLimit = yMax + 20.0;
            double Unit = 10.0;
            // For yMax -37, UpperLimit is -17 and Refval is -10. Because -10 is more than 5 above
            // -17, UpperLimit becomes -20; a gap of 5 or less would keep Refval.
            double Refval = Math.Ceiling(UpperLimit / Unit) * Unit; ;
            if (Refval < KReferenceLevelLowLimit)
            {
                UpperLimit = KReferenceLevelLowLimit;
            }
            else if (Refval - UpperLimit > 5.0)
            {
                UpperLimit = Refval - Unit;
            }
            else
            {
                UpperLimit = Refval;
            }

            double temp_referenceLevel = 20.0;
            // If ten divisions below the top still sit above yMin, the top is lowered in steps of
            // 5 while it stays more than 5 above yMax and not below the low limit. Continuing the
            // example with yMin -150, the top goes -20, -25, -30 and temp_referenceLevel goes 20,
            // 15, 10.
            if (UpperLimit - KNumOfDivisionInGraph * Unit > yMin)
            {
                double dRefLv = 5;
                while (UpperLimit - KNumOfDivisionInGraph * Unit > yMin && (UpperLimit - dRefLv > yMax + 5.0 && UpperLimit - dRefLv >= KReferenceLevelLowLimit))
                {
                    UpperLimit = UpperLimit - dRefLv;
                    temp_referenceLevel = temp_referenceLevel - dRefLv;
                }

                double dScaleDiv = 5;
                // Each division is then widened in steps of 5, within the scale maximum, until the
                // graph reaches yMin; in the example, 15 gives a bottom of -180 and stops.
                while (UpperLimit - KNumOfDivisionInGraph * Unit > yMin && (Unit + dScaleDiv <= currentScaleDiv.MaxValue))
                {
                    Unit += dScaleDiv;
                }
            }

            // The reference value is the top minus refPosition divisions, so a top of -30, Unit 15
            // and refPosition 1 give -45.
            double newCalcRefLovel = UpperLimit - refPosition * Unit;
            // This is true when the current reference value is a whole multiple of 5, such as -30
            // but not -32.
            Boolean isIntegerTimesOffsetCalibratorLevel = Math.Floor(ExistingValue / 5.0) == ExistingValue / 5.0 ? true : false;

            // The reference value moves on the first autoscale, when the current value is not a
            // multiple of 5, or when the new value lies outside max(1, temp_referenceLevel - 1) of
            // it; temp 10 gives a tolerance of 9.
            if ((newCalcRefLovel < ExistingValue - Math.Max(1.0, temp_referenceLevel - 1.0) || newCalcRefLovel > ExistingValue + Math.Max(1.0, temp_referenceLevel - 1.0)) || (!isIntegerTimesOffsetCalibratorLevel) || isFirstAutoScaling)
            {
                isChanged = true;
                ExistingValue = newCalcRefLovel;
            }

            // A new scale counts as a change even when the reference value is kept.
            if (Unit != currentScaleDiv.Value)
            {
                isChanged = true;
            }

            newScaleDiv.Value = Unit;
            // double.Equals treats NaN as equal to NaN, so a NaN reference is not written, while
            // the scale always is.
            if (!ExistingValue.Equals(Double.NaN))
            {
                newRefVal.Value = ExistingValue;
            }

            return isChanged;
        }

        /// <summary>
        /// For an empty trace, max stays Double.MinValue and min stays Double.MaxValue, so that
        /// trace cannot move the overall extremes.
        /// </summary>
        private static void FindMinMaxValue(SAListValue<float> refArray, out double maxVal, out double minVal)
        {
            maxVal = Double.MinValue;
            minVal = Double.MaxValue;

            for (int i = 0; i < refArray.Length; i++)
            {
                maxVal = Math.Max(maxVal, refArray[i]);
                minVal = Math.Min(minVal, refArray[i]);
            }
        }
    }
}
