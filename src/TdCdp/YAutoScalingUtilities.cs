/*
 * Computes Y-axis scale settings from a trace's values. CalculateRange finds the trace's span.
 * CalculateScaleDiv or CalculateCdpScaleDiv turns that span into a per-division step from a
 * 1-2-5-8 series. CalculateRefValue or CalculateCdpRefValue then places the reference level for
 * the chosen reference position. The Check methods tell a caller whether the current division or
 * reference still fits the trace, and they return true whenever the resolver's instigator is an
 * AutoSwitchDepInfo.
 */
namespace BriroDor.Measurements.TdCdp
{
    using System;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using global::Common.DR;
    using BriroDor.Types;

    public class YAutoScalingUtilities
    {
        /// <summary>
        /// The scale-div searches multiply these by 0.1, 1, 10 and so on, so the steps run 0.1,
        /// 0.2, 0.5, 0.8, 1, 2, and up.
        /// </summary>
        private static readonly double[] PossibleYScaleDivs = new double[] { 1, 2, 5, 8 };

        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos, SAListParameter<double> traceVec)
        {
            // Held at Center, this selects the Center arm in each branch below, which puts the
            // trace midpoint on the middle of the 10-division grid. With min -40, max -10 and a
            // division of 5, Top gives 0, Center -25 and Bottom -50.
            YRefPosition yScaleRefPosValue = YRefPosition.Center;

            YRefPosition refPos = (YRefPosition)yScaleRefPos.Value;

            double min = GetMinimumOnListValue(traceVec.Value);
            double max = GetMaximumOnListValue(traceVec.Value);
            double refLevel;

            int numberOfDivisions = 10;
            if (refPos == YRefPosition.Top)
            {
                if (yScaleRefPosValue == YRefPosition.Top)
                    refLevel = max;
                else if (yScaleRefPosValue == YRefPosition.Center)
                {
                    refLevel = ((max + min) / 2) + (scaleDiv * (numberOfDivisions / 2));
                }
                else
                    refLevel = min + (scaleDiv * numberOfDivisions);
            }
            else if (refPos == YRefPosition.Center)
            {
                if (yScaleRefPosValue == YRefPosition.Top)
                    refLevel = max - (scaleDiv * (numberOfDivisions / 2));
                else if (yScaleRefPosValue == YRefPosition.Center)
                    refLevel = (max + min) / 2;
                else
                    refLevel = min + (scaleDiv * (numberOfDivisions / 2));
            }
            else
            {
                if (yScaleRefPosValue == YRefPosition.Top)
                    refLevel = max - (scaleDiv * numberOfDivisions);
                else if (yScaleRefPosValue == YRefPosition.Center)
                    refLevel = ((max + min) / 2) - (scaleDiv * (numberOfDivisions / 2));
                else
                    refLevel = min;
            }

            return refLevel;
        }

        public static double CalculateCdpRefValue(double scaleDiv, IEnumParameter yScaleRefPos, SAListParameter<double> traceVec)
        {
            //CDP Y Max changes to negative to visualize 0dB higher than the curve.
            YRefPosition refPos = (YRefPosition)yScaleRefPos.Value;
            double min = GetMinimumOnListValue(traceVec.Value);
            double max = GetMaximumOnListValue(traceVec.Value);
            double refLevel;

            // Top puts the reference one division above the maximum, Center four divisions above
            // the minimum, and Bottom one below the minimum. With min -50, max -10 and a division
            // of 5 these give -5, -30 and -55.
            if (refPos == YRefPosition.Top)
                refLevel = max + scaleDiv;
            else if (refPos == YRefPosition.Center)
                refLevel = min + (4 * scaleDiv);
            else
                refLevel = min - scaleDiv;
            return refLevel;
        }

        public static double CalculateRange(SAListParameter<double> traceVec, IEnumParameter refPos)
        {
            double min = GetMinimumOnListValue(traceVec.Value);
            double max = GetMaximumOnListValue(traceVec.Value);

            // An empty list gives double.MinValue - double.MaxValue, which is negative infinity.
            return max - min;
        }

        public static double CalculateRange(SAListParameter<double> traceVec, IEnumParameter refPos, out double min, out double max)
        {
            min = GetMinimumOnListValue(traceVec.Value);
            max = GetMaximumOnListValue(traceVec.Value);

            return max - min;
        }

        public static double CalculateScaleDiv(double range)
        {
            bool foundIt = false;
            double resultingScaleDiv = 1.0;
            double multiplierFactor = .1;

            // Tries candidates in ascending order and stops at the first whose 7 divisions cover
            // the range. Range 30 fails up to 2 (2 × 7 = 14) and stops at 5 (35). A NaN range, or
            // one beyond every candidate, returns the last one tried, about 8e11.
            while ((foundIt == false) && (resultingScaleDiv <= 100000000000))
            {
                for (int n = 0; (foundIt == false) && (n < PossibleYScaleDivs.Length); n++)
                {
                    resultingScaleDiv = PossibleYScaleDivs[n] * multiplierFactor;
                    if (range <= resultingScaleDiv * 7)
                    {
                        foundIt = true;
                    }
                }
                multiplierFactor *= 10;
            }

            return resultingScaleDiv;
        }

        public static double CalculateCdpScaleDiv(double range)
        {
            bool foundIt = false;
            double resultingScaleDiv = 1.0;
            double multiplierFactor = .1;

            while ((foundIt == false) && (resultingScaleDiv <= 100000000000))
            {
                for (int n = 0; (foundIt == false) && (n < PossibleYScaleDivs.Length); n++)
                {
                    resultingScaleDiv = PossibleYScaleDivs[n] * multiplierFactor;
                    // Allows 8 divisions instead of 7, so range 36 gives 5 here (40) where
                    // CalculateScaleDiv gives 8 (5 × 7 = 35 < 36).
                    if (range <= resultingScaleDiv * 8)
                    {
                        foundIt = true;
                    }
                }
                multiplierFactor *= 10;
            }

            return resultingScaleDiv;
        }

        public static bool CheckIfAdjustNeeded(IDependencyResolver dr, double range, double yScaleDiv)
        {
            // Besides the auto-switch trigger, a division is kept only while the range spans 5 to
            // 9 divisions. With a division of 5, ranges 25 through 45 pass and 50 asks for a new
            // scale.
            return ((dr.Instigator is AutoSwitchDepInfo) || (range > (yScaleDiv * 9.0)) || (range < (yScaleDiv * 5.0)));
        }

        public static bool CheckCdpIfAdjustNeeded(IDependencyResolver dr, double range, double yScaleDiv)
        {
            return ((dr.Instigator is AutoSwitchDepInfo) || (range > (yScaleDiv * 9.0)) || (range < (yScaleDiv * 5.0)));
        }

        public static bool CheckIfRefAdjustNeeded(IDependencyResolver dr, double min, double max, double yScaleDiv, double yScaleRef, YRefPosition yScaleRefPos)
        {
            // Each position sets a band the trace must stay inside, with half a division clear at
            // the grid edge. Top needs ref - 9.5 div ≤ min and max ≤ ref - 0.5 div. Center needs
            // both within ±4.5 div of ref. Any other position needs them between ref + 0.5 div and
            // ref + 9.5 div.
            return (dr.Instigator is AutoSwitchDepInfo || ((yScaleRefPos == YRefPosition.Top) && ((min < (yScaleRef - (9.5 * yScaleDiv))) || (max > (yScaleRef - (1 * 0.5 * yScaleDiv))))) || ((yScaleRefPos == YRefPosition.Center) && ((min < (yScaleRef - (4.5 * yScaleDiv))) || (max > (yScaleRef + (4.5 * yScaleDiv))))) || ((yScaleRefPos != YRefPosition.Top) && (yScaleRefPos != YRefPosition.Center) && ((min < (yScaleRef + (1 * 0.5 * yScaleDiv))) || (max > (yScaleRef + (9.5 * yScaleDiv))))));
        }

        /// <summary>
        /// The CDP bands are 4.5 divisions tall. Top keeps the trace between ref - 5 div and ref -
        /// 0.5 div, Center between ref and ref + 4.5 div, and any other position between ref + 5
        /// div and ref + 9.5 div.
        /// </summary>
        public static bool CheckCdpIfRefAdjustNeeded(IDependencyResolver dr, double min, double max, double yScaleDiv, double yScaleRef, YRefPosition yScaleRefPos)
        {
            //CDP Y Max changes to negative to visualize 0dB higher than the curve.
            return (dr.Instigator is AutoSwitchDepInfo || ((yScaleRefPos == YRefPosition.Top) && ((min < (yScaleRef - (5 * yScaleDiv))) || (max > (yScaleRef - (1 * 0.5 * yScaleDiv))))) || ((yScaleRefPos == YRefPosition.Center) && ((min < (yScaleRef)) || (max > (yScaleRef + (4.5 * yScaleDiv))))) || ((yScaleRefPos != YRefPosition.Top) && (yScaleRefPos != YRefPosition.Center) && ((min < (yScaleRef + (5 * yScaleDiv))) || (max > (yScaleRef + (9.5 * yScaleDiv))))));
        }

        private static double GetMaximumOnListValue(ListValue listValueTrace)
        {
            // An empty list returns the double.MinValue seed, and a NaN point makes the result NaN
            // through Math.Max.
            double max = double.MinValue;

            int l = listValueTrace.Length;
            for (int i = 0; i < l; i++)
            {
                max = Math.Max(max, Convert.ToDouble(listValueTrace[i]));
            }

            return max;
        }

        private static double GetMinimumOnListValue(ListValue listValueTrace)
        {
            // An empty list returns double.MaxValue, and a NaN point makes the result NaN.
            double min = double.MaxValue;

            int l = listValueTrace.Length;
            for (int i = 0; i < l; i++)
            {
                min = Math.Min(min, Convert.ToDouble(listValueTrace[i]));
            }

            return min;
        }

        private static double GetAbsMaximumOnListValue(ListValue listValueTrace)
        {
            // The magnitude scan starts at 0, so an empty list returns 0.
            double absMax = 0;

            int l = listValueTrace.Length;
            for (int i = 0; i < l; i++)
            {
                absMax = Math.Max(absMax, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return absMax;
        }

        private static double GetAbsMinimumOnListValue(ListValue listValueTrace)
        {
            // Starts at double.MaxValue, which is also the result for an empty list.
            double absMin = double.MaxValue;

            int l = listValueTrace.Length;
            for (int i = 0; i < l; i++)
            {
                absMin = Math.Min(absMin, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }
            return absMin;
        }

    }
}
