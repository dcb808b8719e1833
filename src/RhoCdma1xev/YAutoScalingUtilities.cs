/*
 * Static helpers that fit a ten-division y axis to a trace stored in a list parameter. A span from
 * CalculateRange can feed CalculateScaleDiv, which picks the smallest 1, 1.5, 2, 3, 5 or 7.5 times
 * a power of ten whose ten divisions cover it, and CalculateRefValue then places the reference
 * level for the chosen reference position. CheckIfAdjustNeeded and CheckIfRefAdjustNeeded test
 * whether an existing division or reference still suits the data. The min and max scans at the end
 * serve the range and reference methods, and no state is kept beyond the fixed mantissa table.
 */
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    public class YAutoScalingUtilities
    {
		/// <summary>
		/// Mantissas that CalculateScaleDiv tries within each decade, smallest first, giving
		/// divisions such as 1, 1.5, 2, 3, 5, 7.5, 10, 15 and so on.
		/// </summary>
		private static readonly double[] PossibleYScaleDivs = new[] { 1, 1.5, 2, 3, 5, 7.5 };

        /// <summary>
        /// Worked through, the expression below reduces to scaleDiv times the integer of
        /// DefaultValue minus the integer of Value. For example, scaleDiv 5 with a default of 2 and
        /// a current value of 0 gives 10, and equal default and current give 0.
        /// </summary>
        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos)
        {
            var yminDiv = 10 - (int)yScaleRefPos.DefaultValue;
            var ymaxDiv = 10 - (int)yScaleRefPos.Value;

            const int yDivMax = 10;

            // yRef calculation for minimum is (ymin-ymin_div)*division + yOffset,where yOffset = 0
            var yMin = -yminDiv * scaleDiv;
            // yRef calculation for maximum is (ymax+ymax_div)*division + yOffset,where yOffset = 0
            var yMax = (yDivMax - yminDiv) * scaleDiv;

            // yRef calculation for target ref position is:
            // yRef = [(ymin_div - ymax-div) * yRef(for Bottom) + (ymax_div-ymin_div) * yRef(for Top)] / (ymin_div - ymax_div) * 10
            var yRef = ((yMin * (yDivMax - ymaxDiv)) + (yMax * ymaxDiv)) / yDivMax;
            return yRef;
        }

        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos, IListParameter traceVec)
        {
            // Only a null list, an empty list or a NaN first sample fall back to 0. NaN samples
            // later in the list still reach the min and max scans.
            if (traceVec.Value == null || (traceVec.Value.Length == 0) || (double.IsNaN((double)traceVec.Value[0])))
            {
                return 0;
            }

            // autoRefPos is fixed at Center, so the result is the trace midpoint moved by half the
            // ten-division span: up 5 divisions for Bottom, unchanged for Center, and down 5 for
            // any other refPos.
            var autoRefPos = YRefPosition.Center;
            var refPos = (YRefPosition)(yScaleRefPos.Value);
            var yMinOfTrace = GetMinimumOnListValue(traceVec);
            var yMaxOfTrace = GetMaximumOnListValue(traceVec);
            double yRefAutomatic;
            const double calculateRefPoint = 10;

            // The trace minimum is floored at -100 before the midpoint is taken. With min -130,
            // max -20 and scaleDiv 10, the midpoint is -60, so Bottom returns -10, Center -60 and
            // any other position -110.
            yMinOfTrace = yMinOfTrace < -100 ? -100 : yMinOfTrace;
            if ((int)refPos == (int)YRefPosition.Bottom)
            {
                if (autoRefPos == YRefPosition.Bottom)
                {
                    yRefAutomatic = yMaxOfTrace;
                }
                else if (autoRefPos == YRefPosition.Center)
                {
                    yRefAutomatic = (yMaxOfTrace + yMinOfTrace) / 2 + scaleDiv * (calculateRefPoint / 2);
                }
                else
                {
                    yRefAutomatic = yMinOfTrace + scaleDiv * calculateRefPoint;
                }
            }
            else if (refPos == YRefPosition.Center)
            {
                if (autoRefPos == YRefPosition.Bottom)
                {
                    yRefAutomatic = yMaxOfTrace - scaleDiv * (calculateRefPoint / 2);
                }
                else if (autoRefPos == YRefPosition.Center)
                {
                    yRefAutomatic = (yMaxOfTrace + yMinOfTrace) / 2;
                }
                else
                {
                    yRefAutomatic = yMinOfTrace + scaleDiv * (calculateRefPoint / 2);
                }
            }
            else
            {
                if (autoRefPos == YRefPosition.Bottom)
                {
                    yRefAutomatic = yMaxOfTrace - scaleDiv * calculateRefPoint;
                }
                else if (autoRefPos == YRefPosition.Center)
                {
                    yRefAutomatic = (yMaxOfTrace + yMinOfTrace) / 2 - scaleDiv * (calculateRefPoint / 2);
                }
                else
                {
                    yRefAutomatic = yMinOfTrace;
                }
            }

            return yRefAutomatic;
        }

        public static double CalculateRange(IListParameter traceVec, IEnumParameter refPos)
        {
            if (traceVec.Value == null || (traceVec.Value.Length == 0) || (double.IsNaN((double)traceVec.Value[0])))
            {
                // With no usable trace a range of 10 is returned, which CalculateScaleDiv turns
                // into a division of 1.
                return 10;
            }

            var yMin = GetMinimumOnListValue(traceVec);
            var yMax = GetMaximumOnListValue(traceVec);
            var range = yMax;

            // The range comes from the larger magnitude of the two extremes, doubled unless refPos
            // is Bottom. For example, min -30 and max 12 give 30 at Bottom and 60 otherwise.
            if (Math.Abs(yMin) > Math.Abs(yMax))
            {
                yMax = Math.Abs(yMin);
            }
            else
            {
                yMax = Math.Abs(yMax);
            }

            if (refPos.Value.Equals(YRefPosition.Bottom))
            {
                range = yMax;
            }
            else
            {
                range = yMax * 2;
            }

            return range;
        }

        /// <summary>
        /// Unlike the other overload, this one ignores refPos and returns the plain span, max minus
        /// min, while also reporting both extremes. Unusable input reports 0 and 10, for a span of
        /// 10.
        /// </summary>
        public static double CalculateRange(IListParameter traceVec, IEnumParameter refPos, out double min, out double max)
        {
            if (traceVec.Value == null || (traceVec.Value.Length == 0) || (double.IsNaN((double)traceVec.Value[0])))
            {
                min = 0;
                max = 10;
                return 10;
            }
            else
            {
                min = GetMinimumOnListValue(traceVec);
                max = GetMaximumOnListValue(traceVec);
                return max - min;
            }
        }

        /// <summary>
        /// Walks decades upward from 1e-6 and, inside each decade, the mantissas in order, stopping
        /// at the first division whose ten divisions cover the range: 42 gives 5, 60 gives 7.5 and
        /// 80 gives 10. A range at or below 1e-5 gives 1e-6. If no candidate fits, for example with
        /// a NaN range, the loop ends once a tried division passes 1e11 and returns 7.5e11.
        /// </summary>
        public static double CalculateScaleDiv(double range)
        {
            var calculationFinished = false;
            double retDiv = 1;
            double currentDecade = 1e-6;
            while (!calculationFinished && retDiv <= 1e11)
            {
                for (int index = 0; !calculationFinished && index < PossibleYScaleDivs.Length; index++)
                {
                    retDiv = PossibleYScaleDivs[index] * currentDecade;
                    if (range <= retDiv * 10)
                    {
                        calculationFinished = true;
                    }
                }

                // The decade still grows after a match, but the outer loop then stops, so retDiv
                // keeps the matching value.
                currentDecade *= 10;
            }

            return retDiv;
        }

        /// <summary>
        /// The trace must sit at least half a division inside the ten-division window: Bottom
        /// checks ref-9.5 to ref-0.5 divisions, Center ref±4.5, and any other position ref+0.5 to
        /// ref+9.5. With Center, ref 0 and division 10, a max of 50 exceeds 45 and asks for
        /// adjustment.
        /// </summary>
        public static bool CheckIfRefAdjustNeeded(double min, double max, double yScaleDiv, double yScaleRef, YRefPosition yScaleRefPos)
        {
            bool adjNeeded = false;

            if (yScaleRefPos == YRefPosition.Bottom)
            {
                if (min < yScaleRef - 9.5 * yScaleDiv || max > yScaleRef - 0.5 * yScaleDiv)
                {
                    adjNeeded = true;
                }
            }
            else if (yScaleRefPos == YRefPosition.Center)
            {
                if (min < yScaleRef - 4.5 * yScaleDiv || max > yScaleRef + 4.5 * yScaleDiv)
                {
                    adjNeeded = true;
                }
            }
            else
            {
                if (min < yScaleRef + 0.5 * yScaleDiv || max > yScaleRef + 9.5 * yScaleDiv)
                {
                    adjNeeded = true;
                }
            }

            return adjNeeded;
        }

        public static double GetMaximumOnListValue(IListParameter listValueTrace)
        {
            // Starting from double.MinValue means an empty list returns double.MinValue. Value is
            // read without a null check, so callers screen it first, as the methods above do.
            double max = double.MinValue;
            var lengthArray = listValueTrace.Value.Length;
            for (var i = 0; i < lengthArray; i++)
            {
                max = Math.Max(max, (double)listValueTrace.Value[i]);
            }

            return max;
        }

        public static double GetMinimumOnListValue(IListParameter listValueTrace)
        {
            // An empty list returns double.MaxValue.
            var min = double.MaxValue;
            var lengthArray = listValueTrace.Value.Length;
            for (var i = 0; i < lengthArray; i++)
            {
                min = Math.Min(min, (double)listValueTrace.Value[i]);
            }

            return min;
        }

        public static double GetAbsMaximumOnListValue(Keysight.Ccl.Api.UI.ListValue listValueTrace)
        {
            double max = 0;
            var lengthArray = listValueTrace.Length;
            for (var i = 0; i < lengthArray; i++)
            {
                max = Math.Max(max, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return max;
        }

        public static double GetAbsMinimumOnListValue(Keysight.Ccl.Api.UI.ListValue listValueTrace)
        {
            // An empty list returns double.MaxValue.
            var min = double.MaxValue;
            var lengthArray = listValueTrace.Length;
            for (var i = 0; i < lengthArray; i++)
            {
                min = Math.Min(min, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return min;
        }

        /// <summary>
        /// Returns true when the range overflows ten divisions or fills fewer than two: with
        /// division 5, ranges of 60 and 8 ask for adjustment while 30 does not. Apart from its
        /// smallest and largest limits, a division chosen by CalculateScaleDiv leaves the range
        /// above 6 divisions, because neighbouring candidates differ by at most a factor of 5/3, so
        /// the result stays inside this band.
        /// </summary>
        public static bool CheckIfAdjustNeeded(double range, IDoubleParameter yScaleDiv)
        {
            var divAdjTooBig = range > yScaleDiv.Value * 10;
            var divAdjTooSmall = range < yScaleDiv.Value * 2;
            var adjNeeded = divAdjTooBig || divAdjTooSmall;
            return adjNeeded;
        }
    }
}
