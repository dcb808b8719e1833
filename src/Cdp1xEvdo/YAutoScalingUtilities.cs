#region Using Directives

using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

#endregion

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Stateless helpers for Y auto-scaling on a ten-division screen: choose a scale per division,
    /// choose a reference value, and decide when either needs readjusting.
    /// </summary>
    public class YAutoScalingUtilities
    {
        /// <summary>
        /// Candidate mantissas. CalculateScaleDiv multiplies them by powers of ten, so a scale per
        /// division is always one of 1 to 9 times a power of ten.
        /// </summary>
        private static readonly double[] PossibleYScaleDivs = new double[9]{1, 
                                    2, 
                                    3, 
                                    4, 
                                    5, 
                                    6, 
                                    7, 
                                    8, 
                                    9};

        /// <summary>
        /// Returns the reference value that places the trace on screen for the selected reference
        /// position. For example, with min 2, max 8, scaleDiv 1 and the reference at Top, the
        /// result is 5 + 5 = 10.
        /// </summary>
        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos, ListValue traceVec)
        {
            // Fixed at Center, so the trace is always centred on the midpoint of its min and max,
            // whatever the reference position.
            YRefPosition top = YRefPosition.Center;
            YRefPosition refPos = (YRefPosition)yScaleRefPos.Value;
            // An empty trace leaves min at double.MaxValue and max at double.MinValue, and the
            // result then follows from those extremes.
            double traceMin = GetMinimumOnListValue(traceVec);
            double traceMax = GetMaximumOnListValue(traceVec);
            double result; // This will be Y Scale Ref, what we return
            int divisions = 10;

            if (refPos == YRefPosition.Top)
            {
                if (top == YRefPosition.Top)
                {
                    result = traceMax;
                }
                else if (top == YRefPosition.Center)
                {
                    result = (traceMax + traceMin) / 2 + scaleDiv * (divisions / 2.0);
                }
                else
                {
                    result = traceMin + scaleDiv * divisions;
                }
            }
            else if (refPos == YRefPosition.Center)
            {
                if (top == YRefPosition.Top)
                {
                    result = traceMax - scaleDiv * (divisions / 2.0);
                }
                else if (top == YRefPosition.Center)
                {
                    result = (traceMax + traceMin) / 2;
                }
                else
                {
                    result = traceMin + scaleDiv * (divisions / 2.0);
                }
            }
            else//bottom
            {
                if (top == YRefPosition.Top)
                {
                    result = traceMax - scaleDiv * divisions;
                }
                else if (top == YRefPosition.Center)
                {
                    result = (traceMax + traceMin) / 2 - scaleDiv * (divisions / 2.0);
                }
                else
                {
                    result = traceMin;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns max minus min over the trace. The refPos argument is not read. An empty trace
        /// gives a large negative range.
        /// </summary>
        public static double CalculateRange(ListValue traceVec, IEnumParameter refPos, out double min, out double max)
        {
            min = GetMinimumOnListValue(traceVec);
            max = GetMaximumOnListValue(traceVec);
            return max - min;
        }

        /// <summary>
        /// Picks the smallest candidate from 1e-6 upward whose nine divisions cover the range. For
        /// example, a range of 25 gives 3, because 9 × 2 = 18 is too small and 9 × 3 = 27 covers
        /// it. A zero or negative range gives 1e-6.
        /// </summary>
        public static double CalculateScaleDiv(double range)
        {
            bool isFound = false;
            double scaleDiv = 1;
            double tenPower = 0.000001;
            const double MAX_VALUE = 1*1e+11;
            // The search stops once a whole decade has been tried past 1e11. A range larger than
            // that returns the last candidate tried, even though it does not cover the range.
            while(!isFound && scaleDiv <= MAX_VALUE)
            {
                for(int i = 0; !isFound && i < PossibleYScaleDivs.Length; i++)
                {
                    scaleDiv = PossibleYScaleDivs[i] * tenPower;
                    if (range <= scaleDiv * 9)
                    {
                        isFound = true;//search finishes, this is greater or equal than signal range
                    }
                }
                tenPower = tenPower * 10;//try next scale per division
            }
            return scaleDiv;
        }

        /// <summary>
        /// Generic function to find the max of a listValue
        /// </summary>
        /// <param name="listValueTrace">trace list value</param>
        /// <returns>max value</returns>
        private static double GetMaximumOnListValue (ListValue listValueTrace)
        {
            // Starts at double.MinValue, so an empty trace returns double.MinValue.
            double max = double.MinValue;
            int length = listValueTrace.Length;
            for (int i = 0; i < length; i++)
            {
                max = Math.Max(max, Convert.ToDouble(listValueTrace[i]));   
            }
            return max;
        }

        /// <summary>
        /// Generic function to find the min of a listValue
        /// </summary>
        /// <param name="listValueTrace">list value</param>
        /// <returns>min value</returns>
        private static double GetMinimumOnListValue (ListValue listValueTrace)
        {
            // Starts at double.MaxValue, so an empty trace returns double.MaxValue.
            double min = double.MaxValue;
            int length = listValueTrace.Length;
            for (int i = 0; i < length; i++)
            {
                min = Math.Min(min, Convert.ToDouble(listValueTrace[i]));
            }
            return min;
        }

        /// <summary>
        /// Using the current values to calculate if a Y Scale Div 
        /// adjustment is needed.
        /// To trigger a scaling readjustment, the YScaleDiv is changed 
        /// slightly to be more consistent with the data,
        /// i.e., if the signal range is greater than 
        /// YScaleDiv*9,
        /// YScaleDiv value is being increased. Conversely, if the signal 
        /// range is smaller than YScaleDiv*5,
        /// YScaleDiv value is being decreased. The logic being used
        /// is to keep the significant data (except spikes, if any) 
        /// always within the screen
        ///  as much spaces are filled but never goes off-screen as well.
        /// As the data keeps changing (signal drifts), the YScaleDiv
        /// will be readjusted automatically but staying within the above checking criteria.
        /// </summary>
        /// <param name="range">This is data range</param>
        /// <param name="yScaleDiv">This is current Y Scale Div</param>
        /// <returns>If adjustment should be made</returns>
        public static bool CheckIfDivAdjustNeeded(double range, double yScaleDiv)
        {
            // The range is kept between 5 and 9 divisions. Inside that band no change is
            // requested, which stops the scale from flickering as the data drifts.
            bool higherEdge = (range > yScaleDiv * 9);
            bool lowerEdge = (range < yScaleDiv * 5);
            return higherEdge || lowerEdge;
        }

        /// <summary>
        /// Need to consider if the Y Scale Ref adjustment is needed
        /// </summary>
        public static bool CheckIfRefAdjustNeeded(double min, double max, double yScaleDiv, double yScaleRef, YRefPosition yScaleRefPos)
        {
            bool result;
            if (yScaleRefPos == YRefPosition.Top)
            {
                result = (min < yScaleRef - yScaleDiv * 9.5 || max > yScaleRef - yScaleDiv * 0.5);
            }
            else if (yScaleRefPos == YRefPosition.Center)
            {
                result = (min < yScaleRef - yScaleDiv * 4.5 || max > yScaleRef + yScaleDiv *4.5);
            }
            else //bottom
            {
                result = (min < yScaleRef + yScaleDiv * 0.5 || max > yScaleRef + yScaleDiv * 9.5);
            }
            return result;
        }
    } //class YAutoScalingUtilities
}
