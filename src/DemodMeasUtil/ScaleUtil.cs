/*
 * Computes axis scaling for trace plots. For the Y axis it produces a per-division value and a
 * reference value. For the X axis it produces the same two values in sample-index units.
 * CalcScaleDivValue takes the span of one or two traces, using extremes read through
 * WcdmaCommonUtil, divides it by the division count, and snaps the result to a fixed ladder of
 * steps with RoundDivValue. The resulting yDiv is then an input to CalcScaleRefValue, so the
 * division value must be computed before the reference value. Each coupling rule (BottomZero,
 * CenterZero, MinMax) has its own reference formula. Every method is static and no state is shared
 * between calls.
 */
namespace BriroDor.Measurements.DemodMeasUtil
{
    using System;
    using BriroDor.Measurements.WcdmaEnums;
    using Keysight.Ccl.Api.UI;

    public class YScaleUtil
    {
        // the definition of max and min value of Y Scale/Div
        // here must follow the same definition in SCPI
        public const double Y_DIV_VALUE_DEFAULT = 1.0;
        /// <summary>
        /// Lower clamp for the division value, and also the first rung of the step ladder in
        /// RoundDivValue.
        /// </summary>
        public const double Y_DIV_VALUE_DEF_MIN = 0.1;
        /// <summary>
        /// Upper clamp for the division value. Any input at or above it returns this value
        /// unchanged.
        /// </summary>
        public const double Y_DIV_VALUE_DEF_MAX = 1e10;
        /// <summary>
        /// RoundDivValue divides the raw value by this before searching, so the chosen step is at
        /// least about 5.3% larger than the raw span per division.
        /// </summary>
        public const double Y_SCALE_NORMALIZE_MARGIN = 0.95;

        /// <summary>
        /// Snaps a raw per-division value to the next step at or above it. Steps are 0.1, 0.15,
        /// 0.2, 0.25, 0.3, 0.5 and 0.75 times a power of ten. For example, 2.0 becomes a target of
        /// about 2.105. Every step at base 1 is too small, and at base 10 the values 1.0, 1.5 and
        /// 2.0 are too small, so it returns 2.5.
        /// </summary>
        public static double RoundDivValue(double divValue)
        {
            // A NaN input, such as a 0/0 span from the callers, falls back to the default of 1.0.
            if (double.IsNaN(divValue))
            {
                return Y_DIV_VALUE_DEFAULT;
            }

            // Zero, negative values and negative infinity all clamp to the minimum here, so the
            // ladder search only ever sees positive targets.
            if (divValue <= Y_DIV_VALUE_DEF_MIN)
            {
                return Y_DIV_VALUE_DEF_MIN;
            }

            if (divValue >= Y_DIV_VALUE_DEF_MAX)
            {
                return Y_DIV_VALUE_DEF_MAX;
            }

            double scaleBase = 1.0;
            // Raising the target leaves headroom, so the trace does not sit exactly on the edge
            // gridline. An input of 0.72 becomes about 0.758, which skips 0.75 and yields 1.0.
            double targetDivValue = divValue / Y_SCALE_NORMALIZE_MARGIN; //// allow the error of normalization

            // Eleven passes cover bases 1 through 1e10. Within a pass the candidates are checked
            // in ascending order, so the first match is the smallest step that fits.
            for (int i = 1; i < 12; i++)
            {
                if (Y_DIV_VALUE_DEF_MIN * scaleBase >= targetDivValue)
                {
                    return Y_DIV_VALUE_DEF_MIN * scaleBase;
                }

                if (0.15 * scaleBase >= targetDivValue)
                {
                    return 0.15 * scaleBase;
                }

                if (0.2 * scaleBase >= targetDivValue)
                {
                    return 0.2 * scaleBase;
                }

                if (0.25 * scaleBase >= targetDivValue)
                {
                    return 0.25 * scaleBase;
                }

                if (0.3 * scaleBase >= targetDivValue)
                {
                    return 0.3 * scaleBase;
                }

                if (0.5 * scaleBase >= targetDivValue)
                {
                    return 0.5 * scaleBase;
                }

                if (0.75 * scaleBase >= targetDivValue)
                {
                    return 0.75 * scaleBase;
                }

                // After 0.75 × base, the next candidate is 0.1 × (10 × base), which equals 1.0 ×
                // base. This keeps the ladder continuous across decades.
                scaleBase *= 10;
            }
            
            // Reached only when no step up to 0.75e10 covers the target. The default is returned
            // in that case.
            return Y_DIV_VALUE_DEFAULT;
        }

        /// <summary>
        /// Derives the raw span for one trace from the coupling rule and divides it by numOfDivs
        /// before rounding. BottomZero spans from 0 up to the trace maximum, so an all-negative
        /// trace gives a negative span that clamps to the minimum step. For example, a maximum of 8
        /// over 10 divisions gives 0.8, which rounds to 1.0. A numOfDivs of zero yields infinity
        /// (clamped to the maximum) or NaN (the default).
        /// </summary>
        public static double CalcScaleDivValue(YScalingCouplingRuleType couplingRule, ListValue trace, double numOfDivs)
        {
            double result;
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                double yMin = 0;
                double yMax = WcdmaCommonUtil.GetMaximumOnListValue(trace);
                result = RoundDivValue((yMax - yMin) / numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                double absMax = WcdmaCommonUtil.GetAbsMaximumOnListValue(trace);
                // Uses twice the largest magnitude so that both +absMax and -absMax fit around a
                // zero center line.
                result = RoundDivValue((absMax * 2) / numOfDivs);
            }
            else // couplingRule == YScalingCouplingRuleType.MinMax
            {
                double yMin = WcdmaCommonUtil.GetMinimumOnListValue(trace);
                double yMax = WcdmaCommonUtil.GetMaximumOnListValue(trace);
                result = RoundDivValue((yMax - yMin) / numOfDivs);
            }

            return result;
        }

        /// <summary>
        /// Same rules as the single-trace overload, but takes the widest extremes across both
        /// traces, so one shared scale fits both.
        /// </summary>
        public static double CalcScaleDivValue(YScalingCouplingRuleType couplingRule, ListValue trace1, ListValue trace2, double numOfDivs)
        {
            double result;
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                double yMin = 0;
                double maxYValue1 = WcdmaCommonUtil.GetMaximumOnListValue(trace1);
                double maxYValue2 = WcdmaCommonUtil.GetMaximumOnListValue(trace2);
                double yMax = Math.Max(maxYValue1, maxYValue2);
                result = RoundDivValue((yMax - yMin) / numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                double absMax1 = WcdmaCommonUtil.GetAbsMaximumOnListValue(trace1);
                double absMax2 = WcdmaCommonUtil.GetAbsMaximumOnListValue(trace2);
                double absMax = Math.Max(absMax1, absMax2);
                result = RoundDivValue((absMax * 2) / numOfDivs);
            }
            else // couplingRule == YScalingCouplingRuleType.MinMax
            {
                double minYValue1 = WcdmaCommonUtil.GetMinimumOnListValue(trace1);
                double maxYValue1 = WcdmaCommonUtil.GetMaximumOnListValue(trace1);
                double minYValue2 = WcdmaCommonUtil.GetMinimumOnListValue(trace2);
                double maxYValue2 = WcdmaCommonUtil.GetMaximumOnListValue(trace2);

                double yMin = Math.Min(minYValue1, minYValue2);
                double yMax = Math.Max(maxYValue1, maxYValue2);
                result = RoundDivValue((yMax - yMin) / numOfDivs);
            }

            return result;
        }

        /// <summary>
        /// Dispatches to the reference-value formula for the coupling rule. refPosDefault only
        /// matters for MinMax, because the other two rules pin zero to a fixed gridline. yDiv is
        /// expected to be the rounded division value, not the raw span.
        /// </summary>
        public static double CalcScaleRefValue(YScalingCouplingRuleType couplingRule,
                                               YRefPosition refPos,
                                               YRefPosition refPosDefault,
                                               double yDiv,
                                               double numOfDivs,
                                               ListValue trace)
        {
            double result; //// ref value
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                result = YScaleUtil.CalcScaleRefValueBottomZero(refPos, yDiv, numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                result = YScaleUtil.CalcScaleRefValueCenterZero(refPos, yDiv, numOfDivs);
            }
            else // couplingRule == YScalingCouplingRuleType.MinMax
            {
                result = YScaleUtil.CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, trace);
            }

            return result;
        }

        /// <summary>
        /// Reads the trace's minimum and maximum and delegates to the numeric MinMax overload.
        /// </summary>
        public static double CalcScaleRefValueMinMax(YRefPosition refPos,
                                                     YRefPosition refPosDefault,
                                                     double yDiv,
                                                     double numOfDivs,
                                                     ListValue trace)
        {
            double yMin = WcdmaCommonUtil.GetMinimumOnListValue(trace);
            double yMax = WcdmaCommonUtil.GetMaximumOnListValue(trace);

            double result = YScaleUtil.CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, yMin, yMax);

            return result;
        }

        /// <summary>
        /// Two-trace form of CalcScaleRefValue. Only the MinMax branch looks at the traces.
        /// </summary>
        public static double CalcScaleRefValue(YScalingCouplingRuleType couplingRule,
                                               YRefPosition refPos,
                                               YRefPosition refPosDefault,
                                               double yDiv,
                                               double numOfDivs,
                                               ListValue trace1,
                                               ListValue trace2)
        {
            double result; //// ref value
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                result = YScaleUtil.CalcScaleRefValueBottomZero(refPos, yDiv, numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                result = YScaleUtil.CalcScaleRefValueCenterZero(refPos, yDiv, numOfDivs);
            }
            else // couplingRule == YScalingCouplingRuleType.MinMax
            {
                result = YScaleUtil.CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, trace1, trace2);
            }

            return result;
        }

        /// <summary>
        /// Merges the extremes of both traces into one yMin and yMax, then delegates to the numeric
        /// overload, so both traces share one reference.
        /// </summary>
        public static double CalcScaleRefValueMinMax(YRefPosition refPos,
                                                     YRefPosition refPosDefault,
                                                     double yDiv,
                                                     double numOfDivs,
                                                     ListValue trace1,
                                                     ListValue trace2)
        {
            double minYValueTr1 = WcdmaCommonUtil.GetMinimumOnListValue(trace1);
            double maxYValueTr1 = WcdmaCommonUtil.GetMaximumOnListValue(trace1);
            double minYValueTr2 = WcdmaCommonUtil.GetMinimumOnListValue(trace2);
            double maxYValueTr2 = WcdmaCommonUtil.GetMaximumOnListValue(trace2);

            double yMin = Math.Min(minYValueTr1, minYValueTr2);
            double yMax = Math.Max(maxYValueTr1, maxYValueTr2);

            double result = YScaleUtil.CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, yMin, yMax);

            return result;
        }

        /// <summary>
        /// Returns the Y value shown at the refPos gridline, with the data anchored at
        /// refPosDefault. When default is Top, yMax sits on the top line. When default is Center,
        /// the data midpoint sits on the center line. When default is Bottom, yMin sits on the
        /// bottom line. The screen spans yDiv × numOfDivs. Example: yMin -3, yMax 5, yDiv 1, 10
        /// divisions, default Center, refPos Top gives 1 + 5 = 6, so the screen runs from 6 down to
        /// -4.
        /// </summary>
        public static double CalcScaleRefValueMinMax(YRefPosition refPos,
                                                     YRefPosition refPosDefault,
                                                     double yDiv,
                                                     double numOfDivs,
                                                     double yMin,
                                                     double yMax)
        {

            double result;
            // When refPos equals refPosDefault, the result is just the anchored data value.
            // Otherwise it is shifted by half or all of the screen span.
            if (refPos == YRefPosition.Top)
            {
                if (refPosDefault == YRefPosition.Top)
                {
                    result = yMax;
                }
                else if (refPosDefault == YRefPosition.Center)
                {
                    result = ((yMax + yMin) / 2) + (yDiv * (numOfDivs / 2));
                }
                else //// refPosDefault == YRefPosition.Bottom:
                {
                    result = yMin + (yDiv * numOfDivs);
                }
            }
            else if (refPos == YRefPosition.Center)
            {
                if (refPosDefault == YRefPosition.Top)
                {
                    // With yMax on the top line, the center line lies half the screen span below
                    // it.
                    result = yMax - (yDiv * (numOfDivs / 2));
                }
                else if (refPosDefault == YRefPosition.Center)
                {
                    result = ((yMax + yMin) / 2);
                }
                else //// refPosDefault == YRefPosition.Bottom:
                {
                    result = yMin + (yDiv * (numOfDivs / 2));
                }
            }
            else // refPos == YRefPosition.Bottom:
            {
                if (refPosDefault == YRefPosition.Top)
                {
                    // With yMax on the top line, the bottom line lies the full screen span below
                    // it.
                    result = yMax - (yDiv * numOfDivs);
                }
                else if (refPosDefault == YRefPosition.Center)
                {
                    result = ((yMax + yMin) / 2) - (yDiv * (numOfDivs / 2));
                }
                else //// refPosDefault == YRefPosition.Bottom:
                {
                    result = yMin;
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same table as CalcScaleRefValueMinMax, but the anchor value (yMax, yMin or
        /// their midpoint) is rounded up to an integer before the offset is applied. Example: yMax
        /// 4.2, default Top, refPos Bottom, yDiv 1, 10 divisions gives 5 - 10 = -5.
        /// </summary>
        public static double CalcScaleRefValueMinMaxWithCeiling(YRefPosition refPos,
                                                     YRefPosition refPosDefault,
                                                     double yDiv,
                                                     double numOfDivs,
                                                     double yMin,
                                                     double yMax)
        {

            double result;
            if (refPos == YRefPosition.Top)
            {
                if (refPosDefault == YRefPosition.Top)
                {
                    result = Math.Ceiling(yMax);
                }
                else if (refPosDefault == YRefPosition.Center)
                {
                    // Only the midpoint is rounded. The half-span offset added to it keeps its
                    // fractional part.
                    result = Math.Ceiling((yMax + yMin) / 2) + (yDiv * (numOfDivs / 2));
                }
                else //// refPosDefault == YRefPosition.Bottom:
                {
                    result = Math.Ceiling(yMin) + (yDiv * numOfDivs);
                }
            }
            else if (refPos == YRefPosition.Center)
            {
                if (refPosDefault == YRefPosition.Top)
                {
                    result = Math.Ceiling(yMax) - (yDiv * (numOfDivs / 2));
                }
                else if (refPosDefault == YRefPosition.Center)
                {
                    result = Math.Ceiling((yMax + yMin) / 2);
                }
                else //// refPosDefault == YRefPosition.Bottom:
                {
                    result = Math.Ceiling(yMin) + (yDiv * (numOfDivs / 2));
                }
            }
            else // refPos == YRefPosition.Bottom:
            {
                if (refPosDefault == YRefPosition.Top)
                {
                    result = Math.Ceiling(yMax) - (yDiv * numOfDivs);
                }
                else if (refPosDefault == YRefPosition.Center)
                {
                    result = Math.Ceiling((yMax + yMin) / 2) - (yDiv * (numOfDivs / 2));
                }
                else //// refPosDefault == YRefPosition.Bottom:
                {
                    result = Math.Ceiling(yMin);
                }
            }

            return result;
        }

        /// <summary>
        /// Zero sits on the bottom gridline, so the value at refPos is a whole number of division
        /// steps above zero. Example: yDiv 1 over 10 divisions gives Top 10, Center 5, Bottom 0.
        /// Any refPos other than Top or Center is treated as Bottom.
        /// </summary>
        public static double CalcScaleRefValueBottomZero(YRefPosition refPos,
                                                double yDiv,
                                                double numOfDivs)
        {
            double result;
            if (refPos == YRefPosition.Top)
            {
                result = yDiv * numOfDivs;
            }
            else if (refPos == YRefPosition.Center)
            {
                result = yDiv * numOfDivs / 2;
            }
            else
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Zero sits on the center gridline, so Top and Bottom are plus and minus half the screen
        /// span. With yDiv 1 over 10 divisions these are 5 and -5.
        /// </summary>
        public static double CalcScaleRefValueCenterZero(YRefPosition refPos,
                                                double yDiv,
                                                double numOfDivs)
        {
            double result;
            if (refPos == YRefPosition.Top)
            {
                result = yDiv * numOfDivs / 2;
            }
            else if (refPos == YRefPosition.Center)
            {
                result = 0;
            }
            else
            {
                result = -1 * (yDiv * numOfDivs) / 2;
            }

            return result;
        }
    }

    /// <summary>
    /// X-axis helpers that work in sample-index units, where a trace of N points spans indices 0
    /// through N - 1.
    /// </summary>
    public class XScaleUtil
    {
        /// <summary>
        /// Spreads the index range from xMin to the last index across numOfDivs. Example: 101
        /// points from 0 over 10 divisions gives 10 per division. The numerator is a double, so a
        /// numOfDivs of zero produces infinity or NaN rather than throwing.
        /// </summary>
        public static double AdjustDivValue(int traceLength, double xMin, int numOfDivs)
        {
            double xMax = (double)(traceLength - 1);
            var divValue = (xMax - xMin) / numOfDivs;
            return divValue;
        }

        /// <summary>
        /// Gives the index shown at the chosen reference gridline. Center uses traceLength / 2,
        /// while Right uses the last index, so 101 points give 50.5 and 100 respectively. Any other
        /// enum value leaves the result at 0.
        /// </summary>
        public static double AdjustRefValue(int traceLength, XRefPosition xScaleRefPos)
        {
            var refValue = 0d;
            if (xScaleRefPos == XRefPosition.Left)
            {
                refValue = 0;
            }
            else if (xScaleRefPos == XRefPosition.Center)
            {
                refValue = (double)traceLength / 2.0;
            }
            else if (xScaleRefPos == XRefPosition.Right)
            {
                refValue = traceLength - 1;
            }

            return refValue;
        }
    }
}
