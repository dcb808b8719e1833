/*
 * Static helpers for automatic Y scaling. CalculateRange turns a trace's extremes into a span.
 * CalculateScaleDiv picks the smallest allowed per-division step whose ten divisions cover that
 * span. CalculateRefValue places the reference value from the reference-position setting.
 * CheckIfAdjustNeeded decides whether to recompute at all. YScaleDivEvmDepInfo calls range, check,
 * division and reference in that order, since the reference uses the new division.
 */
using System;
using System.Linq;


namespace BriroDor.Measurements.QpskEvm
{
    using BriroDor.Measurements.WcdmaEnums;
    using global::Common.DR;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    public class YAutoScalingUtilities
    {
        /// <summary>
        /// Mantissas scaled by powers of ten, giving 0.1, 0.15, 0.2 … 0.75, 1, 1.5 and so on.
        /// </summary>
        private static readonly double[] PossibleYScaleDivs = { 1, 1.5, 2, 3, 5, 7.5 };

        /// <summary>
        /// Interpolates linearly from bottom to top by the current position. When the current
        /// position equals the default the result is always 0. If the default casts to 5 and the
        /// current value to 10, a division of 2 gives bottom -10, top 10 and a reference of -10.
        /// </summary>
        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos)
        {
            int refPos = 10 - (int)(yScaleRefPos.DefaultValue);
            int barRefPos = 10 - (int)(yScaleRefPos.Value);
            double bottom = -(refPos * scaleDiv);
            double top = (10 - refPos) * scaleDiv;
            double refValue;

            refValue = (bottom * (10 - barRefPos) + top * barRefPos) / 10;

            return refValue;
        }

        /// <summary>
        /// Takes the larger absolute extreme and doubles it unless the reference sits at the
        /// bottom. Min -3 and max 2 give 3 at Bottom, else 6. An empty trace leaves the extremes at
        /// ±double.MaxValue, so the result is MaxValue or, when doubled, infinity.
        /// </summary>
        public static double CalculateRange(IListParameter traceVec, IEnumParameter refPos)
        {
            double min = YAutoScalingUtilities.GetMinimumOnListValue(traceVec.Value);
            double max = YAutoScalingUtilities.GetMaximumOnListValue(traceVec.Value);
            double range = max;
            if (Math.Abs(min) > Math.Abs(max))
            {
                max = Math.Abs(min);
            }
            else
            {
                max = Math.Abs(max);
            }


            if (refPos.Value.Equals(YRefPosition.Bottom))
            {
                range = max;
            }
            else
            {
                range = max * 2;
            }
            return range;
        }

        /// <summary>
        /// Range 12: the 0.1 decade tops out at 7.5 and 1 covers only 10, so 1.5 (covering 15)
        /// wins. Zero or negative ranges return 0.1. Infinite or NaN ranges stop past the 1e11
        /// bound and return about 7.5e11.
        /// </summary>
        public static double CalculateScaleDiv(double range)
        {
            var scaleDigits = PossibleYScaleDivs.Count();
            double div = 1;
            bool foundCloser = false;
            double possibleDiv = 0.1;
            while (!foundCloser && div <= 100000000000)
            {
                for (int i = 0; !foundCloser && i < scaleDigits; i++)
                {
                    div = PossibleYScaleDivs[i] * possibleDiv;
                    if (range <= div * 10)
                    {
                        foundCloser = true;
                    }
                }
                possibleDiv *= 10;
            }
            return div;
        }

        /// <summary>
        /// With a division of 2, ranges of 25 or 1.5 trigger adjustment and 10 does not. An
        /// instigator of type YAutoScalingDepInfo always forces it.
        /// </summary>
        public static bool CheckIfAdjustNeeded(IDependencyResolver dr, double range, IDoubleParameter yScaleDiv)
        {
            bool yAutoScalingSet = dr.Instigator is YAutoScalingDepInfo;
            bool traceLargerThanScale = range > yScaleDiv.Value * 10;
            bool traceSmallerThanScale = range < yScaleDiv.Value;
            bool result = yAutoScalingSet || traceLargerThanScale || traceSmallerThanScale;

            return result;
        }

        /// <summary>
        /// An empty list returns double.MinValue.
        /// </summary>
        public static double GetMaximumOnListValue(ListValue listValueTrace)
        {
            double maxVal = double.MinValue;

            for (int ind = 0, tot = listValueTrace.Length; ind < tot; ind++)
            {
                maxVal = Math.Max(maxVal, Convert.ToDouble(listValueTrace[ind]));
            }
            return maxVal;
        }

        /// <summary>
        /// An empty list returns double.MaxValue.
        /// </summary>
        public static double GetMinimumOnListValue(ListValue listValueTrace)
        {

            double minVal = double.MaxValue;

            for (int ind = 0, tot = listValueTrace.Length; ind < tot; ind++)
            {
                minVal = Math.Min(minVal, Convert.ToDouble(listValueTrace[ind]));
            }
            return minVal;
        }

        /// <summary>
        /// Starts at zero, so an empty list returns 0.
        /// </summary>
        public static double GetAbsMaximumOnListValue(ListValue listValueTrace)
        {
            double maxVal = 0;

            for (int ind = 0, tot = listValueTrace.Length; ind < tot; ind++)
            {
                maxVal = Math.Max(maxVal, Math.Abs(Convert.ToDouble(listValueTrace[ind])));
            }
            return maxVal;
        }

        /// <summary>
        /// An empty list returns double.MaxValue.
        /// </summary>
        public static double GetAbsMinimumOnListValue(ListValue listValueTrace)
        {

            double minVal = double.MaxValue;

            for (int ind = 0, tot = listValueTrace.Length; ind < tot; ind++)
            {
                minVal = Math.Min(minVal, Math.Abs(Convert.ToDouble(listValueTrace[ind])));
            }
            return minVal;
        }
    }
}
