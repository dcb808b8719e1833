using BriroDor.Types;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    public class YAutoScalingUtilities
    {
        #region Methods

        /// <summary>
        /// Calculates y-scale ref value.
        /// </summary>
        /// <param name="scaleDiv">Scale Div value.</param>
        /// <param name="yScaleRefPos">Ref Pos value</param>
        /// <returns>the appropriate y-scale ref value.</returns>
        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos)
        {
            // // The equations to get the y-scale-Ref are given by:
            // // top = -A * scaleDiv, bottom = (10 - A) * scaleDiv, yScaleRef = (top * (10 - b) + bottom * b)/10;
            // // denominator of 10 is to account for the 10 division on the trace.
            // // A is tracing the default y-scale reference position setting and B is tracing the new y-scale ref position setting.

            int a = 10 - (int)yScaleRefPos.DefaultValue;
            // Positions are counted from the top, so b = 0 puts the reference at the top line;
            // with scaleDiv 10, default position 10 and current 5, a = 0, b = 5, top = 0, bottom =
            // 100, result 50.
            int b = 10 - (int)yScaleRefPos.Value;

            double top = -a * scaleDiv;
            double bottom = (10 - a) * scaleDiv;

            // Linear interpolation between top and bottom across the 10 divisions; b = 0 gives
            // top, b = 10 gives bottom.
            double yScaleRefValue = (top * (10 - b) + bottom * b) / 10;

            return yScaleRefValue;
        }

        /// <summary>
        /// Calculates range.
        /// </summary>
        /// <param name="traceVec">Trace Vec value.</param>
        /// <param name="refPos">Ref Pos value.</param>
        /// <returns>the appropriate range.</returns>
        public static double CalculateRange(SAListParameter<float> traceVec, IEnumParameter refPos)
        {
            // Both scans walk the whole trace; an empty trace leaves min at double.MaxValue and
            // max at double.MinValue, so the range becomes double.MaxValue or infinity.
            double minValue = GetMinimumOnListValue((SAListValue<float>)traceVec.Value);
            double maxValue = GetMaximumOnListValue((SAListValue<float>)traceVec.Value);

            // This initial value is always overwritten below.
            double range = maxValue;

            // // range is based off the biggest of the abs val of max or min of traceVec.
            if (Math.Abs(minValue) > Math.Abs(maxValue))
            {
                maxValue = Math.Abs(minValue);
            }
            else
            {
                maxValue = Math.Abs(maxValue);
            }

            // // if refPos is at the bottom then the range is equal to max, otherwise is equal to double max.

            if (refPos.Value.Equals(YRefPosition.Bottom))
            {
                // refpos at the bottom -  range = max
                range = maxValue;
            }
            else
            {
                // refpos elsewhere -  range = max * 2
                range = maxValue * 2;
            }

            // Example: trace from -30 to 20 with reference not at the bottom gives 30 * 2 = 60.
            return range;
        }

        /// <summary>
        /// Calculates scale div.
        /// </summary>
        /// <param name="range">Range value.</param>
        /// <returns>the appropriate scale div.</returns>
        public static double CalculateScaleDiv(double range)
        {
            bool found = false;
            //which gets the multiply factor, to adjust the runtime range when it is either higher or lower.
            double scaleAdjustor = 1;
            double diff = 0.1;

            // Decades grow by 10 each outer pass starting at 0.1, so candidates run 0.1, 0.15, ...
            // 0.75, then 1, 1.5, ... up to 7.5e10 before the cap stops the search.
            while (!found && scaleAdjustor <= 100000000000)
            {
                for (int i = 0; !found && i < PossibleYScaleDivs.Length; i++)
                {
                    //Y轴value选出一个合适的值
                    scaleAdjustor = PossibleYScaleDivs[i] * diff;
                    // A div is accepted when the range fills between half and all of the 10
                    // divisions; range 60 matches 7.5 (50 to 75... wait 37.5 to 75) on the 1
                    // decade pass.
                    if (range <= (scaleAdjustor * 10) && range >= (scaleAdjustor * 5))
                    {
                        found = true;
                    }
                }

                diff *= 10;
            }

            // If nothing matched for a range beyond the cap, this returns the last candidate tried;
            // a range of zero, negative, tiny or not finite falls back to the smallest candidate.
            if (!found && !(range > PossibleYScaleDivs[0] && range < double.MaxValue))
            {
                scaleAdjustor = PossibleYScaleDivs[0] * 0.1;
            }

            return scaleAdjustor;
        }

        public static bool CheckIfAdjustNeeded(double range, IDoubleParameter yScaleDiv)
        {
            // Same 5 to 10 division window used by CalculateScaleDiv, so a div it picked never
            // triggers a further adjust for the same range.
            bool adjustNecessary = range > (yScaleDiv.Value) * 10;
            bool adjustOppSec = range < (yScaleDiv.Value) * 5;
            bool adjustNeeded = adjustNecessary || adjustOppSec;
            return adjustNeeded;
        }

        public static double GetMaximumOnListValue(SAListValue listValueTrace)
        {
            double max = double.MinValue;

            for (int i = 0, len = listValueTrace.Length; i < len; i++)
            {
                max = Math.Max(max, Convert.ToDouble(listValueTrace[i]));
            }

            return max;
        }

        public static double GetMinimumOnListValue(SAListValue listValueTrace)
        {
            double min = double.MaxValue;

            for (int i = 0, len = listValueTrace.Length; i < len; i++)
            {
                min = Math.Min(min, Convert.ToDouble(listValueTrace[i]));
            }

            return min;
        }

        public static double GetAbsMaximumOnListValue(SAListValue listValueTrace)
        {
            // Starting at 0 means an empty trace returns 0, while GetAbsMinimumOnListValue returns
            // double.MaxValue for an empty trace.
            double max = 0;

            for (int i = 0, len = listValueTrace.Length; i < len; i++)
            {
                max = Math.Max(max, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return max;
        }

        public static double GetAbsMinimumOnListValue(SAListValue listValueTrace)
        {
            double min = double.MaxValue;

            for (int i = 0, len = listValueTrace.Length; i < len; i++)
            {
                min = Math.Min(min, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }

            return min;
        }

        #endregion
        #region Fields

        private static readonly double[] PossibleYScaleDivs = { 1.0, 1.5, 2.0, 3.0, 5.0, 7.5 };

        #endregion
    }
}
