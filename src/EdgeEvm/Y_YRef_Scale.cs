/*
 * Computes axis settings for trace displays. YScaleUtil derives a per-division Y value from the
 * trace extremes, rounds it to a ladder of tidy steps, and then derives the Y reference value for
 * a chosen reference position. XScaleUtil derives the X division and reference from the trace
 * length. CalcScaleRefValue takes yDiv as an input, so the division must be computed before the
 * reference. The coupling rule sets the range: BottomZero spans 0 to the maximum, CenterZero spans
 * plus or minus the absolute maximum, and any other rule spans the minimum to the maximum.
 */
using System;
using System.Linq;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class YScaleUtil
    {
        /// <summary>
        /// Doubles the raw value (divides it by 0.5), then rounds it up to the nearest step m×10^k,
        /// with m taken from 0.1, 0.15, 0.2, 0.25, 0.3, 0.5 and 0.75. Example: 0.37 doubles to
        /// 0.74, and the first step at or above that is 0.75; 3 doubles to 6, which gives 7.5.
        /// </summary>
        public static double RoundDivValue(double divValue)
        {
            // NaN, for example from 0/0 when numOfDivs and the span are both zero, falls back to
            // 1.
            if (Double.IsNaN(divValue)) return 1;
            double valueTen = 1;
            // Values at or above 1e10 are clamped to 1e10 without being doubled, which also
            // catches positive infinity.
            if (divValue >= Math.Pow(10, 10)) return Math.Pow(10, 10);

            double divValueTen = divValue / 0.5;
            // A raw value at or below 0.05, including zero, negatives and negative infinity,
            // returns the floor of 0.1.
            if (divValueTen <= 0.1) return 0.1;

            int i;
            // Each pass tries the seven mantissas at the current decade, smallest first, then
            // multiplies valueTen by 10; the first step not below the doubled value is returned.
            for (i = 1; i < 12; i++)
            {
                double temp = 0.1 * valueTen;
                if (temp >= divValueTen)
                    return 0.1 * valueTen;

                temp = 0.15 * valueTen;
                if (temp >= divValueTen)
                    return 0.15 * valueTen;

                temp = 0.2 * valueTen;
                if (temp >= divValueTen)
                    return 0.2 * valueTen;

                temp = 0.25 * valueTen;
                if (temp >= divValueTen)
                    return 0.25 * valueTen;

                temp = 0.3 * valueTen;
                if (temp >= divValueTen)
                    return 0.3 * valueTen;

                temp = 0.5 * valueTen;
                if (temp >= divValueTen)
                    return 0.5 * valueTen;

                temp = 0.75 * valueTen;
                if (temp >= divValueTen)
                    return 0.75 * valueTen;

                valueTen *= 10;
            }

            return 1; // This can't be reached
        }

        /// <summary>
        /// Example for CenterZero with an absolute maximum of 2.3 over 10 divisions: 4.6/10 = 0.46,
        /// which doubles to 0.92 and rounds up to 1.
        /// </summary>
        public static double CalcScaleDivValue(YScalingCouplingRuleType couplingRule, Keysight.Ccl.Api.UI.ListValue trace, double numOfDivs)
        {
            double Value;

            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                // BottomZero pins the lower edge at 0, so only the maximum sets the span.
                double min = 0;
                double max = MathUtil.GetMaximumOnListValue(trace);

                // A numOfDivs of 0 makes this Infinity, which is clamped to 1e10, or NaN, which
                // returns 1, rather than throwing.
                Value = RoundDivValue((max - min) / numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                double max = MathUtil.GetAbsMaximumOnListValue(trace);

                // Doubling the absolute maximum covers the range from -max to +max, centred on
                // zero.
                Value = RoundDivValue((max * 2) / numOfDivs);
            }
            else
            {
                // Any rule other than the two above spans the trace's own minimum to its maximum.
                double min = MathUtil.GetMinimumOnListValue(trace);
                double max = MathUtil.GetMaximumOnListValue(trace);

                Value = RoundDivValue((max - min) / numOfDivs);
            }

            return Value;
        }

        // [JIRA-44]After changed any parameter related to EVM measurement, there are sometimes calculation error on Y div value.
        public static double CalcScaleDivValue(YScalingCouplingRuleType couplingRule, Keysight.Ccl.Api.UI.ListValue trace1, Keysight.Ccl.Api.UI.ListValue trace2, double numOfDivs)
        {
            double Value;

            if (couplingRule == YScalingCouplingRuleType.BottomZero)
            {
                double min = 0;
                double maxTrace1 = MathUtil.GetMaximumOnListValue(trace1);
                double maxTrace2 = MathUtil.GetMaximumOnListValue(trace2);
                double max = Math.Max(maxTrace1, maxTrace2);
                Value = RoundDivValue((max - min) / numOfDivs);
            }
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
            {
                double maxTrace1 = MathUtil.GetAbsMaximumOnListValue(trace1);
                double maxTrace2 = MathUtil.GetAbsMaximumOnListValue(trace2);
                double max = Math.Max(maxTrace1, maxTrace2);

                Value = RoundDivValue((max * 2) / numOfDivs);
            }
            else
            {
                double minTrace1 = MathUtil.GetMinimumOnListValue(trace1);
                double maxTrace1 = MathUtil.GetMaximumOnListValue(trace1);

                double minTrace2 = MathUtil.GetMinimumOnListValue(trace2);
                double maxTrace2 = MathUtil.GetMaximumOnListValue(trace2);

                double min = Math.Min(minTrace1, minTrace2);
                double max = Math.Max(maxTrace1, maxTrace2);

                Value = RoundDivValue((max - min) / numOfDivs);
            }

            return Value;
        }

        /// <summary>
        /// Dispatches on the coupling rule; only the min-max branch reads refPosDefault and the
        /// trace.
        /// </summary>
        public static double CalcScaleRefValue(YScalingCouplingRuleType couplingRule, YRefPositionIQ refPos, YRefPositionIQ refPosDefault, double yDiv, double numOfDivs, Keysight.Ccl.Api.UI.ListValue trace)
        {
            double Value;
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
                Value = CalcScaleRefValueBottomZero(refPos, yDiv, numOfDivs);
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
                Value = CalcScaleRefValueCenterZero(refPos, yDiv, numOfDivs);
            else
                Value = CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, trace);

            return Value;
        }

        /// <summary>
        /// Reads the trace extremes and defers to the numeric overload.
        /// </summary>
        public static double CalcScaleRefValueMinMax(
            YRefPositionIQ refPos, YRefPositionIQ refPosDefault, double yDiv, double numOfDivs, Keysight.Ccl.Api.UI.ListValue trace)
        {
            double min = MathUtil.GetMinimumOnListValue(trace);
            double max = MathUtil.GetMaximumOnListValue(trace);
            return CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, min, max);
        }
        // [JIRA-44]After changed any parameter related to EVM measurement, there are sometimes calculation error on Y div value.
        public static double CalcScaleRefValue(YScalingCouplingRuleType couplingRule, YRefPositionIQ refPos, YRefPositionIQ refPosDefault, double yDiv, double numOfDivs, Keysight.Ccl.Api.UI.ListValue trace1, Keysight.Ccl.Api.UI.ListValue trace2)
        {
            double Value;
            if (couplingRule == YScalingCouplingRuleType.BottomZero)
                Value = CalcScaleRefValueBottomZero(refPos, yDiv, numOfDivs);
            else if (couplingRule == YScalingCouplingRuleType.CenterZero)
                Value = CalcScaleRefValueCenterZero(refPos, yDiv, numOfDivs);
            else
                Value = CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, trace1, trace2);
            return Value;
        }

        /// <summary>
        /// Combines both traces' extremes into one min and max before running the shared numeric
        /// calculation.
        /// </summary>
        public static double CalcScaleRefValueMinMax(
            YRefPositionIQ refPos, YRefPositionIQ refPosDefault, double yDiv, double numOfDivs, Keysight.Ccl.Api.UI.ListValue trace1, Keysight.Ccl.Api.UI.ListValue trace2)
        {
            double minTrace1 = MathUtil.GetMinimumOnListValue(trace1);
            double maxTrace1 = MathUtil.GetMaximumOnListValue(trace1);
            double minTrace2 = MathUtil.GetMinimumOnListValue(trace2);
            double maxTrace2 = MathUtil.GetMaximumOnListValue(trace2);
            double min = Math.Min(minTrace1, minTrace2);
            double max = Math.Max(maxTrace1, maxTrace2);
            return CalcScaleRefValueMinMax(refPos, refPosDefault, yDiv, numOfDivs, min, max);
        }

        /// <summary>
        /// Returns the axis value at refPos after anchoring the data at refPosDefault: Top pins
        /// yMax to the top edge, Center pins the midpoint to the centre, and Bottom pins yMin to
        /// the bottom edge. The other edges are offset by yDiv×numOfDivs, or half of that. Example:
        /// yMin -1, yMax 3, yDiv 0.5, 10 divisions, default Bottom gives 4 at Top, 1.5 at Center
        /// and -1 at Bottom.
        /// </summary>
        public static double CalcScaleRefValueMinMax(
            YRefPositionIQ refPos, YRefPositionIQ refPosDefault, double yDiv, double numOfDivs, double yMin, double yMax)
        {
            double Value;

            // Any refPos, or refPosDefault, that is not Top or Center is handled as Bottom.
            if (refPos == YRefPositionIQ.Top)
            {
                if (refPosDefault == YRefPositionIQ.Top)
                    Value = yMax;
                else if (refPosDefault == YRefPositionIQ.Center)
                    Value = (yMax + yMin) / 2 + (yDiv * (numOfDivs / 2));
                else/* refPosDefault == YRefPositionIQ.Bottom */
                    Value = yMin + (yDiv * (numOfDivs));
            }
            else if (refPos == YRefPositionIQ.Center)
            {
                if (refPosDefault == YRefPositionIQ.Top)
                    Value = yMax - (yDiv * (numOfDivs / 2));
                else if (refPosDefault == YRefPositionIQ.Center)
                    Value = (yMax + yMin) / 2;
                else/* refPosDefault == YRefPositionIQ.Bottom */
                    Value = yMin + (yDiv * (numOfDivs / 2));
            }
            else /* refPos == YRefPositionIQ.Bottom */
            {
                if (refPosDefault == YRefPositionIQ.Top)
                    Value = yMax - (yDiv * (numOfDivs));
                else if (refPosDefault == YRefPositionIQ.Center)
                    Value = (yMax + yMin) / 2 - (yDiv * (numOfDivs / 2));
                else/* refPosDefault == YRefPositionIQ.Bottom */
                    Value = yMin;
            }
            return Value;
        }

        /// <summary>
        /// Uses the same table as CalcScaleRefValueMinMax, but the anchor (yMax, yMin or their
        /// midpoint) is rounded up to a whole number before the division offset is added; Ceiling
        /// moves negatives toward zero, so -1.5 becomes -1. Example: yMax 2.3, refPos Center,
        /// default Top, yDiv 0.5, 10 divisions gives 3 - 2.5 = 0.5.
        /// </summary>
        public static double CalcScaleRefValueMinMaxWithCeiling(
            YRefPositionIQ refPos, YRefPositionIQ refPosDefault, double yDiv, double numOfDivs, double yMin, double yMax)
        {
            double Value;

            if (refPos == YRefPositionIQ.Top)
            {
                if (refPosDefault == YRefPositionIQ.Top)
                    Value = Math.Ceiling(yMax);
                else if (refPosDefault == YRefPositionIQ.Center)
                    Value = Math.Ceiling((yMax + yMin) / 2) + (yDiv * (numOfDivs / 2));
                else/* refPosDefault == YRefPositionIQ.Bottom */
                    Value = Math.Ceiling(yMin) + (yDiv * (numOfDivs));
            }
            else if (refPos == YRefPositionIQ.Center)
            {
                if (refPosDefault == YRefPositionIQ.Top)
                    Value = Math.Ceiling(yMax) - (yDiv * (numOfDivs / 2));
                else if (refPosDefault == YRefPositionIQ.Center)
                    Value = Math.Ceiling((yMax + yMin) / 2);
                else/* refPosDefault == YRefPositionIQ.Bottom */
                    Value = Math.Ceiling(yMin) + (yDiv * (numOfDivs / 2));
            }
            else /* refPos == YRefPositionIQ.Bottom */
            {
                if (refPosDefault == YRefPositionIQ.Top)
                    Value = Math.Ceiling(yMax) - (yDiv * (numOfDivs));
                else if (refPosDefault == YRefPositionIQ.Center)
                    Value = Math.Ceiling((yMax + yMin) / 2) - (yDiv * (numOfDivs / 2));
                else/* refPosDefault == YRefPositionIQ.Bottom */
                    Value = Math.Ceiling(yMin);
            }
            return Value;
        }

        /// <summary>
        /// With the bottom edge at 0, Top reads yDiv×numOfDivs and Center half of that; for
        /// example, yDiv 2 over 10 divisions gives 20, 10 or 0. Any refPos other than Top or Center
        /// gives 0.
        /// </summary>
        public static double CalcScaleRefValueBottomZero(YRefPositionIQ refPos, double yDiv, double numOfDivs)
        {
            double Value;
            if (refPos == YRefPositionIQ.Top)
                Value = yDiv * numOfDivs;
            else if (refPos == YRefPositionIQ.Center)
                Value = yDiv * numOfDivs / 2;
            else
                Value = 0;

            return Value;
        }

        /// <summary>
        /// With zero at the middle, Top reads +yDiv×numOfDivs/2 and Bottom its negative; for
        /// example, yDiv 1 over 8 divisions gives 4, 0 or -4.
        /// </summary>
        public static double CalcScaleRefValueCenterZero(YRefPositionIQ refPos, double yDiv, double numOfDivs)
        {
            double Value;
            if (refPos == YRefPositionIQ.Top)
                Value = yDiv * numOfDivs / 2;
            else if (refPos == YRefPositionIQ.Center)
                Value = 0;
            else
                Value = -yDiv * numOfDivs / 2;
            return Value;
        }
    }

    public class XScaleUtil
    {
        /// <summary>
        /// The X axis spans sample indices from xMin to traceLength-1; for example, length 101,
        /// xMin 0 and 10 divisions give 10 per division. The int numOfDivs is promoted to double,
        /// so 0 yields Infinity or NaN instead of an exception.
        /// </summary>
        public static double AdjustDivValue(int traceLength, double xMin, int numOfDivs)
        {
            double xMax = traceLength - 1;
            double scaleDiv = (xMax - xMin) / numOfDivs;
            return scaleDiv;
        }

        /// <summary>
        /// Left is index 0, Right is the last index traceLength-1, and Center is traceLength/2.0
        /// (101 gives 50.5). Any other position leaves the value at 0.
        /// </summary>
        public static double AdjustRefValue(int traceLength, XRefPositionIQ xScaleRefPos)
        {
            double scaleRefVal = 0.0;

            if (xScaleRefPos == XRefPositionIQ.Left)
            {
                // value range = 0;
                scaleRefVal = 0;
            }
            else if (xScaleRefPos == XRefPositionIQ.Center)
            {
                scaleRefVal = traceLength / 2.0;
            }
            else if (xScaleRefPos == XRefPositionIQ.Right)
            {
                // value range = traceLength-1;
                scaleRefVal = traceLength - 1;
            }

            return scaleRefVal;
        }
    }
}
