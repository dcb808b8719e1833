/*
 * Supplies the arithmetic behind y-axis auto scaling: finding trace extremes, choosing a
 * 1-1.5-2-3-5-7.5 step per division so that ten divisions cover the data, testing whether the
 * division or reference still fits, and computing a new reference level. Every member is static
 * and keeps no state. YScaleDivCDPDepInfo calls CalculateRange first, then CheckIfAdjustNeeded and
 * CalculateScaleDiv for the division, then CheckIfRefAdjustNeeded and the trace overload of
 * CalculateRefValue for the reference.
 */
using System;
using System.ComponentModel;
using BriroDor.Vsa;
using Keysight.SA.Data;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
	public class YAutoScalingUtilities
	{
        /// <summary>
        /// Step mantissas that CalculateScaleDiv tries in ascending order within each decade; this
        /// order decides which step wins.
        /// </summary>
        static readonly double[] PossibleYScaleDivs = { 1, 1.5, 2, 3, 5, 7.5 };

        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos)
        {
            // Example: default 5, current 3, div 2 gives offset 5 and position 7, so low is −10
            // and high is 10, and the result is (−10×3 + 10×7)/10 = 4, which equals 2×(5−3).
            int referenceLevelOffset = 10 - (int)yScaleRefPos.DefaultValue;
            int currentReferencePosition = 10 - (int)yScaleRefPos.Value;
            double lowestPossibleLevel = -referenceLevelOffset * scaleDiv;
            double highestPossibleLevel = (10 - referenceLevelOffset) * scaleDiv;
            double retVal = (lowestPossibleLevel * (10 - currentReferencePosition) + highestPossibleLevel * currentReferencePosition) / 10.0;
            return retVal;
        }

        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos, IListParameter traceVec)
        {
            // A null, empty or NaN-led trace yields 0 instead of reading extremes from nothing.
            if (traceVec.Value == null || traceVec.Value.Length == 0 || double.IsNaN((double)traceVec.Value[0]))
            {
                return 0.0;
            }

            // Fixed at Center, so only the middle branch of each outer case can run. The trace
            // midpoint lands at the reference for Center, five divisions below it for Bottom, and
            // five divisions above it otherwise.
            YRefPosition AutoRefYScale = YRefPosition.Center;
            YRefPosition yscaleRef = (YRefPosition)yScaleRefPos.Value;
            double min = GetMinimumOnListValue(traceVec);
            double maxRef = GetMaximumOnListValue(traceVec);
            double refTemp;                  // reference level  

            int DIVisioni = 10;
            // DIVisioni / 2 is integer division and gives 5. Only the minimum is floored at −100,
            // and the maximum is used as is. Example: min −150, max −20 and a Center position give
            // (−20 + −100)/2 = −60.
            min = min < -100.0 ? -100.0 : min;

            // value is calculated based on trace min/max
            if (yscaleRef == YRefPosition.Bottom)
            {
                if (AutoRefYScale == YRefPosition.Bottom)
                {
                    refTemp = maxRef;
                }
                else if (AutoRefYScale == YRefPosition.Center)
                {
                    refTemp = ((maxRef + min) / 2) + (scaleDiv * (DIVisioni / 2));
                }
                else
                {
                    refTemp = min + (scaleDiv * DIVisioni);
                }
            }
            else if (yscaleRef == YRefPosition.Center)
            {
                if (AutoRefYScale == YRefPosition.Bottom)
                {
                    refTemp = maxRef - (scaleDiv * (DIVisioni / 2));
                }
                else if (AutoRefYScale == YRefPosition.Center)
                {
                    refTemp = (maxRef + min) / 2;
                }
                else
                {
                    refTemp = min + (scaleDiv * (DIVisioni / 2));
                }
            }
            else
            {
                if (AutoRefYScale == YRefPosition.Bottom)
                {
                    refTemp = maxRef - (scaleDiv * DIVisioni);
                }
                else if (AutoRefYScale == YRefPosition.Center)
                {
                    refTemp = ((maxRef + min) / 2) - (scaleDiv * (DIVisioni / 2));
                }
                else
                {
                    refTemp = min;
                }
            }
            return refTemp;
        }

        public static double CalculateRange(IListParameter traceVec, IEnumParameter refPos)
		{
            // A null, empty or NaN-led trace reports a default range of 10.
            if (traceVec.Value == null || traceVec.Value.Length == 0 || double.IsNaN((double)traceVec.Value[0]))
			{
				return 10;
			}

			double min = GetMinimumOnListValue(traceVec);
			double max = GetMaximumOnListValue(traceVec);
			double range = max;

			// Takes the larger magnitude of the two extremes. With Bottom that magnitude is the
			// range; otherwise it is doubled to span both sides. Example: min −30 and max 10 give
			// 30, or 60 when the position is not Bottom.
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

        public static double CalculateRange(IListParameter traceVec, IEnumParameter refPos, out double min, out double max)
		{
            // For null, empty or NaN-led input the outs are set to 0 and 10, so callers still get
            // a consistent range of 10. Otherwise the range is max − min.
            if (traceVec.Value == null || traceVec.Value.Length == 0 || double.IsNaN((double)traceVec.Value[0]))
			{
                min = 0.0;
                max = 10.0;
				return 10;
			}

			min = GetMinimumOnListValue(traceVec);
			max = GetMaximumOnListValue(traceVec);
			double range = max - min;

			return range;
		}
			
		public static double CalculateScaleDiv(double range)
		{
			bool bFound = false;
            double scaleDiv = 1;
			double order = 1e-6;
            // Walks decades upward from 1e-6, tries each step in PossibleYScaleDivs, and returns
            // the first step whose ten divisions reach the range. Example: range 37 fails 1, 1.5,
            // 2 and 3 at order 1 and stops at 5. A range of zero or less returns 1e-6. NaN or
            // ranges above 7.5e12 never match, so the loop runs past 1e11 and returns 7.5e11.
            while (!bFound && scaleDiv <= 1e+11)
			{
                for (int idx = 0; !bFound && idx < PossibleYScaleDivs.Length; idx++)
				{
					scaleDiv = PossibleYScaleDivs[idx] * order;
					if (range <= scaleDiv * 10)
					{
						bFound = true;
					}
				}
				order *= 10;
			}
			return scaleDiv;
		}

		public static bool CheckIfAdjustNeeded(global::Common.DR.IDependencyResolver dr, double range, IDoubleParameter yScaleDiv)
		{
            // True when auto scaling itself instigated the pass, or when the range exceeds ten
            // divisions or fills fewer than two. Example: div 5 keeps ranges from 10 to 50, while
            // 60 or 8 trigger readjustment.
            bool autoScaleChanged = dr.Instigator is YAutoScalingDepInfo;
            bool tooLarge = range > yScaleDiv.Value * 10;
            bool tooSmall = range < yScaleDiv.Value * 2;

            bool retVal = autoScaleChanged || tooLarge || tooSmall;

            return retVal;
		}

		public static bool CheckIfRefAdjustNeeded(global::Common.DR.IDependencyResolver dr, double min, double max, double yScaleDiv, double yScaleRef, YRefPosition yScaleRefPos)
		{
            bool autoScaleChanged = dr.Instigator is YAutoScalingDepInfo;
            bool refTooHigh;
            // The trace must lie within a window that leaves half a division of margin. For Bottom
            // the window runs from ref − 9.5 div to ref − 0.5 div, for Center it is ref ± 4.5 div,
            // and otherwise it runs from ref + 0.5 div to ref + 9.5 div. A point outside on either
            // side sets the flag. Example: Center, ref −10 and div 5 accept −32.5 to 12.5.
            if (yScaleRefPos == YRefPosition.Bottom)
            {
                refTooHigh = min < yScaleRef - 9.5 * yScaleDiv || max > yScaleRef - .5 * yScaleDiv;
            }
            else if (yScaleRefPos == YRefPosition.Center)
            {
                refTooHigh = min < yScaleRef - 4.5 * yScaleDiv || max > yScaleRef + 4.5 * yScaleDiv;
            }
            else
            {
                refTooHigh = min < yScaleRef + .5 * yScaleDiv || max > yScaleRef + 9.5 * yScaleDiv;
            }

            bool retVal = autoScaleChanged || refTooHigh;

            return retVal;
		}

		/// <summary>
		/// Gets maximum value on supplied trace
		/// </summary>
		/// <param name="listValueTrace">Trace</param>
		/// <returns>Maximum value</returns>
		public static double GetMaximumOnListValue(IListParameter listValueTrace)
		{
			// Starts from the most negative finite double, so an empty trace returns
			// double.MinValue. Math.Max yields NaN once any element is NaN.
			double max = double.MinValue;
            int noOfValues = listValueTrace.Value.Length;
		    for (int i = 0; i < noOfValues; i++)
			{
                max = Math.Max(max, (double)listValueTrace.Value[i]);
			}
			return max;
		}

		public static double GetMinimumOnListValue(IListParameter listValueTrace)
		{
            // Mirrors the maximum: empty input returns double.MaxValue, and a NaN element makes
            // the result NaN.
            double min = double.MaxValue;
            int noOfValues = listValueTrace.Value.Length;
            for (int i = 0; i < noOfValues; i++)
			{
                min = Math.Min(min, (double)listValueTrace.Value[i]);
			}

			return min;
		}

        public static double GetAbsMaximumOnListValue(ListValue listValueTrace)
        {
            double max = 0.0;
            int noOfValues = listValueTrace.Length;
            for (int i = 0; i < noOfValues; i++)
            {
                max = Math.Max(max, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }
            return max;
        }

        public static double GetAbsMinimumOnListValue(ListValue listValueTrace)
        {
            // Empty input returns double.MaxValue, since there is no magnitude to take the minimum
            // of.
            double min = double.MaxValue;
            int noOfValues = listValueTrace.Length;
            for (int i = 0; i < noOfValues; i++)
            {
                min = Math.Min(min, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }
            return min;
        }

	}
}
